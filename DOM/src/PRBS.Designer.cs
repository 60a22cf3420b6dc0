namespace DOM
{
    partial class PRBS
    {
        /// <summary>
        /// 設計工具所需的變數。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清除任何使用中的資源。
        /// </summary>
        /// <param name="disposing">如果應該處置 Managed 資源則為 true，否則為 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 元件設計工具產生的程式碼

        /// <summary>
        /// 此為設計工具支援所需的方法 - 請勿使用程式碼編輯器修改
        /// 這個方法中的內容。
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.Pl_Fill = new System.Windows.Forms.Panel();
            this.Lb_BER = new System.Windows.Forms.Label();
            this.Lb_EERC = new System.Windows.Forms.Label();
            this.panel3 = new System.Windows.Forms.Panel();
            this.Chk_Tx_EN = new System.Windows.Forms.CheckBox();
            this.Chk_Rx_EN = new System.Windows.Forms.CheckBox();
            this.Cmb_Tx_Gen = new System.Windows.Forms.ComboBox();
            this.Lb_Tx_Chk = new System.Windows.Forms.Label();
            this.Cmb_Rx_Gen = new System.Windows.Forms.ComboBox();
            this.Lb_Rx_Gen = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.Tb_PBC = new System.Windows.Forms.TextBox();
            this.Bt_Clear = new System.Windows.Forms.Button();
            this.Bt_Read = new System.Windows.Forms.Button();
            this.Lb_PBC = new System.Windows.Forms.Label();
            this.groupBox1.SuspendLayout();
            this.Pl_Fill.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.Pl_Fill);
            this.groupBox1.Controls.Add(this.panel3);
            this.groupBox1.Controls.Add(this.panel1);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox1.ForeColor = System.Drawing.Color.Black;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(751, 95);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "PRBS";
            // 
            // Pl_Fill
            // 
            this.Pl_Fill.AutoScroll = true;
            this.Pl_Fill.BackColor = System.Drawing.Color.White;
            this.Pl_Fill.Controls.Add(this.Lb_BER);
            this.Pl_Fill.Controls.Add(this.Lb_EERC);
            this.Pl_Fill.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Pl_Fill.Location = new System.Drawing.Point(3, 17);
            this.Pl_Fill.Name = "Pl_Fill";
            this.Pl_Fill.Size = new System.Drawing.Size(554, 50);
            this.Pl_Fill.TabIndex = 3;
            // 
            // Lb_BER
            // 
            this.Lb_BER.BackColor = System.Drawing.Color.White;
            this.Lb_BER.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Lb_BER.Location = new System.Drawing.Point(3, 20);
            this.Lb_BER.Name = "Lb_BER";
            this.Lb_BER.Size = new System.Drawing.Size(100, 19);
            this.Lb_BER.TabIndex = 3;
            this.Lb_BER.Text = "BER";
            this.Lb_BER.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // Lb_EERC
            // 
            this.Lb_EERC.BackColor = System.Drawing.Color.White;
            this.Lb_EERC.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Lb_EERC.Location = new System.Drawing.Point(3, 0);
            this.Lb_EERC.Name = "Lb_EERC";
            this.Lb_EERC.Size = new System.Drawing.Size(100, 19);
            this.Lb_EERC.TabIndex = 2;
            this.Lb_EERC.Text = "Error Count";
            this.Lb_EERC.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panel3
            // 
            this.panel3.BackColor = System.Drawing.Color.White;
            this.panel3.Controls.Add(this.Chk_Tx_EN);
            this.panel3.Controls.Add(this.Chk_Rx_EN);
            this.panel3.Controls.Add(this.Cmb_Tx_Gen);
            this.panel3.Controls.Add(this.Lb_Tx_Chk);
            this.panel3.Controls.Add(this.Cmb_Rx_Gen);
            this.panel3.Controls.Add(this.Lb_Rx_Gen);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel3.Location = new System.Drawing.Point(3, 67);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(554, 25);
            this.panel3.TabIndex = 4;
            // 
            // Chk_Tx_EN
            // 
            this.Chk_Tx_EN.AutoSize = true;
            this.Chk_Tx_EN.Location = new System.Drawing.Point(414, 5);
            this.Chk_Tx_EN.Name = "Chk_Tx_EN";
            this.Chk_Tx_EN.Size = new System.Drawing.Size(39, 17);
            this.Chk_Tx_EN.TabIndex = 6;
            this.Chk_Tx_EN.Text = "EN";
            this.Chk_Tx_EN.UseVisualStyleBackColor = true;
            // 
            // Chk_Rx_EN
            // 
            this.Chk_Rx_EN.AutoSize = true;
            this.Chk_Rx_EN.Location = new System.Drawing.Point(187, 5);
            this.Chk_Rx_EN.Name = "Chk_Rx_EN";
            this.Chk_Rx_EN.Size = new System.Drawing.Size(39, 17);
            this.Chk_Rx_EN.TabIndex = 5;
            this.Chk_Rx_EN.Text = "EN";
            this.Chk_Rx_EN.UseVisualStyleBackColor = true;
            // 
            // Cmb_Tx_Gen
            // 
            this.Cmb_Tx_Gen.BackColor = System.Drawing.Color.White;
            this.Cmb_Tx_Gen.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.Cmb_Tx_Gen.FormattingEnabled = true;
            this.Cmb_Tx_Gen.Location = new System.Drawing.Point(332, 2);
            this.Cmb_Tx_Gen.Name = "Cmb_Tx_Gen";
            this.Cmb_Tx_Gen.Size = new System.Drawing.Size(77, 21);
            this.Cmb_Tx_Gen.TabIndex = 4;
            // 
            // Lb_Tx_Chk
            // 
            this.Lb_Tx_Chk.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Lb_Tx_Chk.Location = new System.Drawing.Point(231, 6);
            this.Lb_Tx_Chk.Name = "Lb_Tx_Chk";
            this.Lb_Tx_Chk.Size = new System.Drawing.Size(100, 13);
            this.Lb_Tx_Chk.TabIndex = 3;
            this.Lb_Tx_Chk.Text = "TX PRBS Checker";
            // 
            // Cmb_Rx_Gen
            // 
            this.Cmb_Rx_Gen.BackColor = System.Drawing.Color.White;
            this.Cmb_Rx_Gen.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.Cmb_Rx_Gen.FormattingEnabled = true;
            this.Cmb_Rx_Gen.Location = new System.Drawing.Point(105, 2);
            this.Cmb_Rx_Gen.Name = "Cmb_Rx_Gen";
            this.Cmb_Rx_Gen.Size = new System.Drawing.Size(77, 21);
            this.Cmb_Rx_Gen.TabIndex = 2;
            // 
            // Lb_Rx_Gen
            // 
            this.Lb_Rx_Gen.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Lb_Rx_Gen.Location = new System.Drawing.Point(3, 5);
            this.Lb_Rx_Gen.Name = "Lb_Rx_Gen";
            this.Lb_Rx_Gen.Size = new System.Drawing.Size(100, 13);
            this.Lb_Rx_Gen.TabIndex = 1;
            this.Lb_Rx_Gen.Text = "RX PRBS Generator";
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.White;
            this.panel1.Controls.Add(this.Tb_PBC);
            this.panel1.Controls.Add(this.Bt_Clear);
            this.panel1.Controls.Add(this.Bt_Read);
            this.panel1.Controls.Add(this.Lb_PBC);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel1.Location = new System.Drawing.Point(557, 17);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(191, 75);
            this.panel1.TabIndex = 2;
            // 
            // Tb_PBC
            // 
            this.Tb_PBC.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.Tb_PBC.BackColor = System.Drawing.Color.White;
            this.Tb_PBC.Location = new System.Drawing.Point(93, 15);
            this.Tb_PBC.Name = "Tb_PBC";
            this.Tb_PBC.ReadOnly = true;
            this.Tb_PBC.Size = new System.Drawing.Size(95, 21);
            this.Tb_PBC.TabIndex = 5;
            // 
            // Bt_Clear
            // 
            this.Bt_Clear.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.Bt_Clear.AutoSize = true;
            this.Bt_Clear.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Bt_Clear.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Bt_Clear.Location = new System.Drawing.Point(144, 50);
            this.Bt_Clear.Name = "Bt_Clear";
            this.Bt_Clear.Size = new System.Drawing.Size(42, 23);
            this.Bt_Clear.TabIndex = 4;
            this.Bt_Clear.Text = "Clear";
            this.Bt_Clear.UseVisualStyleBackColor = true;
            this.Bt_Clear.Click += new System.EventHandler(this.Bt_Clear_Click);
            // 
            // Bt_Read
            // 
            this.Bt_Read.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.Bt_Read.AutoSize = true;
            this.Bt_Read.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Bt_Read.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Bt_Read.Location = new System.Drawing.Point(93, 50);
            this.Bt_Read.Name = "Bt_Read";
            this.Bt_Read.Size = new System.Drawing.Size(42, 23);
            this.Bt_Read.TabIndex = 3;
            this.Bt_Read.Text = "Read";
            this.Bt_Read.UseVisualStyleBackColor = true;
            this.Bt_Read.Click += new System.EventHandler(this.Bt_Read_Click);
            // 
            // Lb_PBC
            // 
            this.Lb_PBC.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.Lb_PBC.AutoSize = true;
            this.Lb_PBC.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Lb_PBC.Location = new System.Drawing.Point(7, 18);
            this.Lb_PBC.Name = "Lb_PBC";
            this.Lb_PBC.Size = new System.Drawing.Size(83, 13);
            this.Lb_PBC.TabIndex = 2;
            this.Lb_PBC.Text = "PRBS BIT Count";
            // 
            // PRBS
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.groupBox1);
            this.Name = "PRBS";
            this.Size = new System.Drawing.Size(751, 95);
            this.groupBox1.ResumeLayout(false);
            this.Pl_Fill.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Panel Pl_Fill;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.TextBox Tb_PBC;
        private System.Windows.Forms.Button Bt_Clear;
        private System.Windows.Forms.Button Bt_Read;
        private System.Windows.Forms.Label Lb_PBC;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.ComboBox Cmb_Rx_Gen;
        private System.Windows.Forms.Label Lb_Rx_Gen;
        private System.Windows.Forms.CheckBox Chk_Rx_EN;
        private System.Windows.Forms.ComboBox Cmb_Tx_Gen;
        private System.Windows.Forms.Label Lb_Tx_Chk;
        private System.Windows.Forms.CheckBox Chk_Tx_EN;
        private System.Windows.Forms.Label Lb_BER;
        private System.Windows.Forms.Label Lb_EERC;
    }
}
