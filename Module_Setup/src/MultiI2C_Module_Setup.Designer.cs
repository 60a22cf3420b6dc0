namespace Module_Setup
{
	partial class MultiI2C_Module_Setup
	{
		/// <summary>
		/// Designer variable used to keep track of non-visual components.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Disposing resources.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MultiI2C_Module_Setup));
			this.bt_load_ok1 = new System.Windows.Forms.Button();
			this.bt_save_ok1 = new System.Windows.Forms.Button();
			this.bt_load_browse1 = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.tb_loadpath1 = new System.Windows.Forms.TextBox();
			this.bt_save_browse1 = new System.Windows.Forms.Button();
			this.label2 = new System.Windows.Forms.Label();
			this.tb_savepath1 = new System.Windows.Forms.TextBox();
			this.bt_load_ok2 = new System.Windows.Forms.Button();
			this.bt_save_ok2 = new System.Windows.Forms.Button();
			this.bt_load_browse2 = new System.Windows.Forms.Button();
			this.label3 = new System.Windows.Forms.Label();
			this.tb_loadpath2 = new System.Windows.Forms.TextBox();
			this.bt_save_browse2 = new System.Windows.Forms.Button();
			this.label4 = new System.Windows.Forms.Label();
			this.tb_savepath2 = new System.Windows.Forms.TextBox();
			this.Lb_I2C1 = new System.Windows.Forms.Label();
			this.Lb_I2C2 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// bt_load_ok1
			// 
			this.bt_load_ok1.AutoSize = true;
			this.bt_load_ok1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bt_load_ok1.Location = new System.Drawing.Point(485, 56);
			this.bt_load_ok1.Name = "bt_load_ok1";
			this.bt_load_ok1.Size = new System.Drawing.Size(45, 23);
			this.bt_load_ok1.TabIndex = 52;
			this.bt_load_ok1.Text = "Ok";
			this.bt_load_ok1.UseVisualStyleBackColor = true;
			this.bt_load_ok1.Click += new System.EventHandler(this.bt_load_ok1_Click);
			// 
			// bt_save_ok1
			// 
			this.bt_save_ok1.AutoSize = true;
			this.bt_save_ok1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bt_save_ok1.Location = new System.Drawing.Point(485, 30);
			this.bt_save_ok1.Name = "bt_save_ok1";
			this.bt_save_ok1.Size = new System.Drawing.Size(45, 23);
			this.bt_save_ok1.TabIndex = 51;
			this.bt_save_ok1.Text = "Ok";
			this.bt_save_ok1.UseVisualStyleBackColor = true;
			this.bt_save_ok1.Click += new System.EventHandler(this.bt_save_ok1_Click);
			// 
			// bt_load_browse1
			// 
			this.bt_load_browse1.AutoSize = true;
			this.bt_load_browse1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bt_load_browse1.Location = new System.Drawing.Point(417, 56);
			this.bt_load_browse1.Name = "bt_load_browse1";
			this.bt_load_browse1.Size = new System.Drawing.Size(64, 23);
			this.bt_load_browse1.TabIndex = 50;
			this.bt_load_browse1.Text = "Browse...";
			this.bt_load_browse1.UseVisualStyleBackColor = true;
			this.bt_load_browse1.Click += new System.EventHandler(this.bt_load_browse1_Click);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.BackColor = System.Drawing.Color.White;
			this.label1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label1.Location = new System.Drawing.Point(8, 61);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(74, 13);
			this.label1.TabIndex = 49;
			this.label1.Text = "Load from File";
			// 
			// tb_loadpath1
			// 
			this.tb_loadpath1.BackColor = System.Drawing.Color.White;
			this.tb_loadpath1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.tb_loadpath1.Location = new System.Drawing.Point(84, 57);
			this.tb_loadpath1.Name = "tb_loadpath1";
			this.tb_loadpath1.Size = new System.Drawing.Size(328, 21);
			this.tb_loadpath1.TabIndex = 48;
			// 
			// bt_save_browse1
			// 
			this.bt_save_browse1.AutoSize = true;
			this.bt_save_browse1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bt_save_browse1.Location = new System.Drawing.Point(417, 30);
			this.bt_save_browse1.Name = "bt_save_browse1";
			this.bt_save_browse1.Size = new System.Drawing.Size(64, 23);
			this.bt_save_browse1.TabIndex = 47;
			this.bt_save_browse1.Text = "Browse...";
			this.bt_save_browse1.UseVisualStyleBackColor = true;
			this.bt_save_browse1.Click += new System.EventHandler(this.bt_save_browse1_Click);
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.BackColor = System.Drawing.Color.White;
			this.label2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label2.Location = new System.Drawing.Point(8, 35);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(63, 13);
			this.label2.TabIndex = 46;
			this.label2.Text = "Save to File";
			// 
			// tb_savepath1
			// 
			this.tb_savepath1.BackColor = System.Drawing.Color.White;
			this.tb_savepath1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.tb_savepath1.Location = new System.Drawing.Point(84, 31);
			this.tb_savepath1.Name = "tb_savepath1";
			this.tb_savepath1.Size = new System.Drawing.Size(328, 21);
			this.tb_savepath1.TabIndex = 45;
			// 
			// bt_load_ok2
			// 
			this.bt_load_ok2.AutoSize = true;
			this.bt_load_ok2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bt_load_ok2.Location = new System.Drawing.Point(485, 134);
			this.bt_load_ok2.Name = "bt_load_ok2";
			this.bt_load_ok2.Size = new System.Drawing.Size(45, 23);
			this.bt_load_ok2.TabIndex = 60;
			this.bt_load_ok2.Text = "Ok";
			this.bt_load_ok2.UseVisualStyleBackColor = true;
			this.bt_load_ok2.Click += new System.EventHandler(this.bt_load_ok2_Click);
			// 
			// bt_save_ok2
			// 
			this.bt_save_ok2.AutoSize = true;
			this.bt_save_ok2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bt_save_ok2.Location = new System.Drawing.Point(485, 108);
			this.bt_save_ok2.Name = "bt_save_ok2";
			this.bt_save_ok2.Size = new System.Drawing.Size(45, 23);
			this.bt_save_ok2.TabIndex = 59;
			this.bt_save_ok2.Text = "Ok";
			this.bt_save_ok2.UseVisualStyleBackColor = true;
			this.bt_save_ok2.Click += new System.EventHandler(this.bt_save_ok2_Click);
			// 
			// bt_load_browse2
			// 
			this.bt_load_browse2.AutoSize = true;
			this.bt_load_browse2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bt_load_browse2.Location = new System.Drawing.Point(417, 134);
			this.bt_load_browse2.Name = "bt_load_browse2";
			this.bt_load_browse2.Size = new System.Drawing.Size(64, 23);
			this.bt_load_browse2.TabIndex = 58;
			this.bt_load_browse2.Text = "Browse...";
			this.bt_load_browse2.UseVisualStyleBackColor = true;
			this.bt_load_browse2.Click += new System.EventHandler(this.bt_load_browse2_Click);
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.BackColor = System.Drawing.Color.White;
			this.label3.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label3.Location = new System.Drawing.Point(9, 139);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(74, 13);
			this.label3.TabIndex = 57;
			this.label3.Text = "Load from File";
			// 
			// tb_loadpath2
			// 
			this.tb_loadpath2.BackColor = System.Drawing.Color.White;
			this.tb_loadpath2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.tb_loadpath2.Location = new System.Drawing.Point(84, 135);
			this.tb_loadpath2.Name = "tb_loadpath2";
			this.tb_loadpath2.Size = new System.Drawing.Size(328, 21);
			this.tb_loadpath2.TabIndex = 56;
			// 
			// bt_save_browse2
			// 
			this.bt_save_browse2.AutoSize = true;
			this.bt_save_browse2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bt_save_browse2.Location = new System.Drawing.Point(417, 108);
			this.bt_save_browse2.Name = "bt_save_browse2";
			this.bt_save_browse2.Size = new System.Drawing.Size(64, 23);
			this.bt_save_browse2.TabIndex = 55;
			this.bt_save_browse2.Text = "Browse...";
			this.bt_save_browse2.UseVisualStyleBackColor = true;
			this.bt_save_browse2.Click += new System.EventHandler(this.bt_save_browse2_Click);
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.BackColor = System.Drawing.Color.White;
			this.label4.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label4.Location = new System.Drawing.Point(9, 113);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(63, 13);
			this.label4.TabIndex = 54;
			this.label4.Text = "Save to File";
			// 
			// tb_savepath2
			// 
			this.tb_savepath2.BackColor = System.Drawing.Color.White;
			this.tb_savepath2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.tb_savepath2.Location = new System.Drawing.Point(84, 109);
			this.tb_savepath2.Name = "tb_savepath2";
			this.tb_savepath2.Size = new System.Drawing.Size(328, 21);
			this.tb_savepath2.TabIndex = 53;
			// 
			// Lb_I2C1
			// 
			this.Lb_I2C1.AutoSize = true;
			this.Lb_I2C1.BackColor = System.Drawing.Color.White;
			this.Lb_I2C1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Lb_I2C1.Location = new System.Drawing.Point(1, 9);
			this.Lb_I2C1.Name = "Lb_I2C1";
			this.Lb_I2C1.Size = new System.Drawing.Size(66, 13);
			this.Lb_I2C1.TabIndex = 61;
			this.Lb_I2C1.Text = "I2C Addr1:";
			// 
			// Lb_I2C2
			// 
			this.Lb_I2C2.AutoSize = true;
			this.Lb_I2C2.BackColor = System.Drawing.Color.White;
			this.Lb_I2C2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Lb_I2C2.Location = new System.Drawing.Point(1, 87);
			this.Lb_I2C2.Name = "Lb_I2C2";
			this.Lb_I2C2.Size = new System.Drawing.Size(66, 13);
			this.Lb_I2C2.TabIndex = 62;
			this.Lb_I2C2.Text = "I2C Addr2:";
			// 
			// MultiI2C_Module_Setup
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.AutoSize = true;
			this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.BackColor = System.Drawing.Color.White;
			this.ClientSize = new System.Drawing.Size(538, 164);
			this.Controls.Add(this.Lb_I2C2);
			this.Controls.Add(this.Lb_I2C1);
			this.Controls.Add(this.bt_load_ok2);
			this.Controls.Add(this.bt_save_ok2);
			this.Controls.Add(this.bt_load_browse2);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.tb_loadpath2);
			this.Controls.Add(this.bt_save_browse2);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.tb_savepath2);
			this.Controls.Add(this.bt_load_ok1);
			this.Controls.Add(this.bt_save_ok1);
			this.Controls.Add(this.bt_load_browse1);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.tb_loadpath1);
			this.Controls.Add(this.bt_save_browse1);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.tb_savepath1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "MultiI2C_Module_Setup";
			this.Text = "MultiI2C_Module_Setup";
			this.Load += new System.EventHandler(this.MultiI2C_Module_Setup_Load);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private System.Windows.Forms.Button bt_load_ok1;
		private System.Windows.Forms.Button bt_save_ok1;
		private System.Windows.Forms.Button bt_load_browse1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox tb_loadpath1;
		private System.Windows.Forms.Button bt_save_browse1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox tb_savepath1;
		private System.Windows.Forms.Button bt_load_ok2;
		private System.Windows.Forms.Button bt_save_ok2;
		private System.Windows.Forms.Button bt_load_browse2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.TextBox tb_loadpath2;
		private System.Windows.Forms.Button bt_save_browse2;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.TextBox tb_savepath2;
		private System.Windows.Forms.Label Lb_I2C1;
		private System.Windows.Forms.Label Lb_I2C2;
	}
}
