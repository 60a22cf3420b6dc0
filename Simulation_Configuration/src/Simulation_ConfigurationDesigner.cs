/*
 * Lays out the panel: a top group holding the mode label and switch image, and a filling group for
 * file rows above a bottom strip with status text and two buttons. Also wires Load and both button
 * clicks.
 */
namespace Simulation_Configuration
{
    partial class Simulation_Configuration
    {
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.Grb_File = new System.Windows.Forms.GroupBox();
            this.Pl_Bottom = new System.Windows.Forms.Panel();
            this.Lb_Status = new System.Windows.Forms.Label();
            this.Bt_Back_To_Default_File = new System.Windows.Forms.Button();
            this.Bt_Apply = new System.Windows.Forms.Button();
            this.Grb_Top = new System.Windows.Forms.GroupBox();
            this.Pb_Switch = new System.Windows.Forms.PictureBox();
            this.label3 = new System.Windows.Forms.Label();
            this.Grb_File.SuspendLayout();
            this.Pl_Bottom.SuspendLayout();
            this.Grb_Top.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Pb_Switch)).BeginInit();
            this.SuspendLayout();
            // 
            // Grb_File
            // 
            this.Grb_File.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Grb_File.Controls.Add(this.Pl_Bottom);
            this.Grb_File.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Grb_File.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Grb_File.ForeColor = System.Drawing.Color.Black;
            this.Grb_File.Location = new System.Drawing.Point(0, 40);
            this.Grb_File.Name = "Grb_File";
            this.Grb_File.Size = new System.Drawing.Size(590, 134);
            this.Grb_File.TabIndex = 17;
            this.Grb_File.TabStop = false;
            this.Grb_File.Text = "Simulation File";
            // 
            // Pl_Bottom
            // 
            this.Pl_Bottom.BackColor = System.Drawing.Color.WhiteSmoke;
            this.Pl_Bottom.Controls.Add(this.Lb_Status);
            this.Pl_Bottom.Controls.Add(this.Bt_Back_To_Default_File);
            this.Pl_Bottom.Controls.Add(this.Bt_Apply);
            this.Pl_Bottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.Pl_Bottom.Location = new System.Drawing.Point(3, 106);
            this.Pl_Bottom.Name = "Pl_Bottom";
            this.Pl_Bottom.Size = new System.Drawing.Size(584, 25);
            this.Pl_Bottom.TabIndex = 19;
            // 
            // Lb_Status
            // 
            this.Lb_Status.AutoSize = true;
            this.Lb_Status.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Lb_Status.Location = new System.Drawing.Point(1, 6);
            this.Lb_Status.Name = "Lb_Status";
            this.Lb_Status.Size = new System.Drawing.Size(0, 13);
            this.Lb_Status.TabIndex = 16;
            // 
            // Bt_Back_To_Default_File
            // 
            this.Bt_Back_To_Default_File.BackColor = System.Drawing.Color.White;
            this.Bt_Back_To_Default_File.Dock = System.Windows.Forms.DockStyle.Right;
            this.Bt_Back_To_Default_File.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Bt_Back_To_Default_File.Location = new System.Drawing.Point(304, 0);
            this.Bt_Back_To_Default_File.Name = "Bt_Back_To_Default_File";
            this.Bt_Back_To_Default_File.Size = new System.Drawing.Size(140, 25);
            this.Bt_Back_To_Default_File.TabIndex = 6;
            this.Bt_Back_To_Default_File.Text = "Use Default Settings";
            this.Bt_Back_To_Default_File.UseVisualStyleBackColor = false;
            this.Bt_Back_To_Default_File.Click += new System.EventHandler(this.Bt_Back_To_Default_File_Click);
            // 
            // Bt_Apply
            // 
            this.Bt_Apply.BackColor = System.Drawing.Color.White;
            this.Bt_Apply.Dock = System.Windows.Forms.DockStyle.Right;
            this.Bt_Apply.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Bt_Apply.Location = new System.Drawing.Point(444, 0);
            this.Bt_Apply.Name = "Bt_Apply";
            this.Bt_Apply.Size = new System.Drawing.Size(140, 25);
            this.Bt_Apply.TabIndex = 15;
            this.Bt_Apply.Text = "Apply New Settings";
            this.Bt_Apply.UseVisualStyleBackColor = false;
            this.Bt_Apply.Click += new System.EventHandler(this.Bt_Apply_Click);
            // 
            // Grb_Top
            // 
            this.Grb_Top.Controls.Add(this.Pb_Switch);
            this.Grb_Top.Controls.Add(this.label3);
            this.Grb_Top.Dock = System.Windows.Forms.DockStyle.Top;
            this.Grb_Top.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Grb_Top.ForeColor = System.Drawing.Color.Black;
            this.Grb_Top.Location = new System.Drawing.Point(0, 0);
            this.Grb_Top.Name = "Grb_Top";
            this.Grb_Top.Size = new System.Drawing.Size(590, 40);
            this.Grb_Top.TabIndex = 16;
            this.Grb_Top.TabStop = false;
            // 
            // Pb_Switch
            // 
            this.Pb_Switch.Image = global::Simulation_Configuration.Properties.Resources.off;
            this.Pb_Switch.Location = new System.Drawing.Point(110, 12);
            this.Pb_Switch.Name = "Pb_Switch";
            this.Pb_Switch.Size = new System.Drawing.Size(60, 21);
            this.Pb_Switch.TabIndex = 9;
            this.Pb_Switch.TabStop = false;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(3, 16);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(101, 13);
            this.label3.TabIndex = 8;
            this.label3.Text = "Simulation Mode";
            // 
            // Simulation_Configuration
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.Controls.Add(this.Grb_File);
            this.Controls.Add(this.Grb_Top);
            this.Name = "Simulation_Configuration";
            this.Size = new System.Drawing.Size(590, 174);
            this.Load += new System.EventHandler(this.Simulation_Configuration_Load);
            this.Grb_File.ResumeLayout(false);
            this.Pl_Bottom.ResumeLayout(false);
            this.Pl_Bottom.PerformLayout();
            this.Grb_Top.ResumeLayout(false);
            this.Grb_Top.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Pb_Switch)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
