namespace Import_Export
{
    partial class Import_Export
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Import_Export));
            this.Pl_Step1_Import = new System.Windows.Forms.Panel();
            this.Listb_Import_Func = new System.Windows.Forms.ListBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.Bt_Back = new System.Windows.Forms.Button();
            this.Lb_Import_Path = new System.Windows.Forms.Label();
            this.Pl_Step2_Import = new System.Windows.Forms.Panel();
            this.Lb_Import_Selected_Xml = new System.Windows.Forms.Label();
            this.Bt_Browse_Import = new System.Windows.Forms.Button();
            this.Tb_Import_Path = new System.Windows.Forms.TextBox();
            this.Lb_Selected_Import_Func_Des = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.Lb_Selected_Import_Func = new System.Windows.Forms.Label();
            this.Grb_Description_Export = new System.Windows.Forms.GroupBox();
            this.label10 = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.Rb_Import = new System.Windows.Forms.RadioButton();
            this.label1 = new System.Windows.Forms.Label();
            this.Pl_Main = new System.Windows.Forms.Panel();
            this.Grb_Description_Import = new System.Windows.Forms.GroupBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.Rb_Export = new System.Windows.Forms.RadioButton();
            this.Bt_Cancel = new System.Windows.Forms.Button();
            this.Bt_Next = new System.Windows.Forms.Button();
            this.Pl_Step2_Export = new System.Windows.Forms.Panel();
            this.Bt_Export_Select_Xml = new System.Windows.Forms.Button();
            this.Lb_Export_Selected_Xml = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.Bt_Browse_Export_Export = new System.Windows.Forms.Button();
            this.Tb_Export_Export_Path = new System.Windows.Forms.TextBox();
            this.Lb_Selected_Export_Func = new System.Windows.Forms.Label();
            this.Pl_Step1_Export = new System.Windows.Forms.Panel();
            this.Listb_Export_Func = new System.Windows.Forms.ListBox();
            this.label13 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.Pl_Step1_Import.SuspendLayout();
            this.Pl_Step2_Import.SuspendLayout();
            this.Grb_Description_Export.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.Pl_Main.SuspendLayout();
            this.Grb_Description_Import.SuspendLayout();
            this.Pl_Step2_Export.SuspendLayout();
            this.Pl_Step1_Export.SuspendLayout();
            this.SuspendLayout();
            // 
            // Pl_Step1_Import
            // 
            this.Pl_Step1_Import.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.Pl_Step1_Import.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.Pl_Step1_Import.Controls.Add(this.Listb_Import_Func);
            this.Pl_Step1_Import.Controls.Add(this.label4);
            this.Pl_Step1_Import.Controls.Add(this.label6);
            this.Pl_Step1_Import.Location = new System.Drawing.Point(122, 1);
            this.Pl_Step1_Import.Name = "Pl_Step1_Import";
            this.Pl_Step1_Import.Size = new System.Drawing.Size(433, 193);
            this.Pl_Step1_Import.TabIndex = 16;
            // 
            // Listb_Import_Func
            // 
            this.Listb_Import_Func.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.Listb_Import_Func.BackColor = System.Drawing.Color.White;
            this.Listb_Import_Func.FormattingEnabled = true;
            this.Listb_Import_Func.Items.AddRange(new object[] {
            "Set up new product.",
            "Import xml files. "});
            this.Listb_Import_Func.Location = new System.Drawing.Point(6, 22);
            this.Listb_Import_Func.Name = "Listb_Import_Func";
            this.Listb_Import_Func.Size = new System.Drawing.Size(416, 160);
            this.Listb_Import_Func.TabIndex = 13;
            this.Listb_Import_Func.SelectedIndexChanged += new System.EventHandler(this.Listb_Import_Func_SelectedIndexChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.Location = new System.Drawing.Point(54, 4);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(329, 13);
            this.label4.TabIndex = 12;
            this.label4.Text = "Import Action needs to restart GUI to apply new settings";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(5, 4);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(39, 13);
            this.label6.TabIndex = 9;
            this.label6.Text = "Import:";
            // 
            // Bt_Back
            // 
            this.Bt_Back.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.Bt_Back.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Bt_Back.Location = new System.Drawing.Point(323, 196);
            this.Bt_Back.Name = "Bt_Back";
            this.Bt_Back.Size = new System.Drawing.Size(75, 26);
            this.Bt_Back.TabIndex = 12;
            this.Bt_Back.Text = "<Back";
            this.Bt_Back.UseVisualStyleBackColor = true;
            this.Bt_Back.Click += new System.EventHandler(this.Bt_Back_Click);
            // 
            // Lb_Import_Path
            // 
            this.Lb_Import_Path.AutoSize = true;
            this.Lb_Import_Path.Location = new System.Drawing.Point(3, 92);
            this.Lb_Import_Path.Name = "Lb_Import_Path";
            this.Lb_Import_Path.Size = new System.Drawing.Size(0, 13);
            this.Lb_Import_Path.TabIndex = 16;
            // 
            // Pl_Step2_Import
            // 
            this.Pl_Step2_Import.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.Pl_Step2_Import.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.Pl_Step2_Import.Controls.Add(this.Lb_Import_Selected_Xml);
            this.Pl_Step2_Import.Controls.Add(this.Lb_Import_Path);
            this.Pl_Step2_Import.Controls.Add(this.Bt_Browse_Import);
            this.Pl_Step2_Import.Controls.Add(this.Tb_Import_Path);
            this.Pl_Step2_Import.Controls.Add(this.Lb_Selected_Import_Func_Des);
            this.Pl_Step2_Import.Controls.Add(this.label5);
            this.Pl_Step2_Import.Controls.Add(this.Lb_Selected_Import_Func);
            this.Pl_Step2_Import.Location = new System.Drawing.Point(122, 1);
            this.Pl_Step2_Import.Name = "Pl_Step2_Import";
            this.Pl_Step2_Import.Size = new System.Drawing.Size(433, 193);
            this.Pl_Step2_Import.TabIndex = 17;
            // 
            // Lb_Import_Selected_Xml
            // 
            this.Lb_Import_Selected_Xml.AutoSize = true;
            this.Lb_Import_Selected_Xml.Location = new System.Drawing.Point(3, 91);
            this.Lb_Import_Selected_Xml.Name = "Lb_Import_Selected_Xml";
            this.Lb_Import_Selected_Xml.Size = new System.Drawing.Size(95, 13);
            this.Lb_Import_Selected_Xml.TabIndex = 17;
            this.Lb_Import_Selected_Xml.Text = "0 files are selected";
            // 
            // Bt_Browse_Import
            // 
            this.Bt_Browse_Import.AutoSize = true;
            this.Bt_Browse_Import.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Bt_Browse_Import.Location = new System.Drawing.Point(400, 63);
            this.Bt_Browse_Import.Name = "Bt_Browse_Import";
            this.Bt_Browse_Import.Size = new System.Drawing.Size(26, 23);
            this.Bt_Browse_Import.TabIndex = 15;
            this.Bt_Browse_Import.Text = "...";
            this.Bt_Browse_Import.UseVisualStyleBackColor = true;
            this.Bt_Browse_Import.Click += new System.EventHandler(this.Bt_Browse_Import_Click);
            // 
            // Tb_Import_Path
            // 
            this.Tb_Import_Path.BackColor = System.Drawing.Color.White;
            this.Tb_Import_Path.Location = new System.Drawing.Point(6, 64);
            this.Tb_Import_Path.Name = "Tb_Import_Path";
            this.Tb_Import_Path.ReadOnly = true;
            this.Tb_Import_Path.Size = new System.Drawing.Size(390, 20);
            this.Tb_Import_Path.TabIndex = 14;
            // 
            // Lb_Selected_Import_Func_Des
            // 
            this.Lb_Selected_Import_Func_Des.AutoSize = true;
            this.Lb_Selected_Import_Func_Des.Location = new System.Drawing.Point(3, 44);
            this.Lb_Selected_Import_Func_Des.Name = "Lb_Selected_Import_Func_Des";
            this.Lb_Selected_Import_Func_Des.Size = new System.Drawing.Size(81, 13);
            this.Lb_Selected_Import_Func_Des.TabIndex = 13;
            this.Lb_Selected_Import_Func_Des.Text = "Select a folder :";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.Location = new System.Drawing.Point(3, 24);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(328, 13);
            this.label5.TabIndex = 12;
            this.label5.Text = "Import action needs to restart GUI to apply new settings";
            // 
            // Lb_Selected_Import_Func
            // 
            this.Lb_Selected_Import_Func.AutoSize = true;
            this.Lb_Selected_Import_Func.Location = new System.Drawing.Point(3, 4);
            this.Lb_Selected_Import_Func.Name = "Lb_Selected_Import_Func";
            this.Lb_Selected_Import_Func.Size = new System.Drawing.Size(82, 13);
            this.Lb_Selected_Import_Func.TabIndex = 9;
            this.Lb_Selected_Import_Func.Text = "Function Name:";
            // 
            // Grb_Description_Export
            // 
            this.Grb_Description_Export.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.Grb_Description_Export.Controls.Add(this.label10);
            this.Grb_Description_Export.Location = new System.Drawing.Point(8, 75);
            this.Grb_Description_Export.Name = "Grb_Description_Export";
            this.Grb_Description_Export.Size = new System.Drawing.Size(415, 106);
            this.Grb_Description_Export.TabIndex = 13;
            this.Grb_Description_Export.TabStop = false;
            this.Grb_Description_Export.Text = "Description";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(6, 17);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(276, 13);
            this.label10.TabIndex = 10;
            this.label10.Text = "Export files from GUI for backup or use in other programs.";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)));
            this.pictureBox1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(0, 0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(116, 225);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox1.TabIndex = 11;
            this.pictureBox1.TabStop = false;
            // 
            // Rb_Import
            // 
            this.Rb_Import.AutoSize = true;
            this.Rb_Import.Location = new System.Drawing.Point(8, 29);
            this.Rb_Import.Name = "Rb_Import";
            this.Rb_Import.Size = new System.Drawing.Size(54, 17);
            this.Rb_Import.TabIndex = 8;
            this.Rb_Import.TabStop = true;
            this.Rb_Import.Text = "Import";
            this.Rb_Import.UseVisualStyleBackColor = true;
            this.Rb_Import.CheckedChanged += new System.EventHandler(this.Rb_Import_CheckedChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(5, 4);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(146, 13);
            this.label1.TabIndex = 9;
            this.label1.Text = "Choose an action to perform: ";
            // 
            // Pl_Main
            // 
            this.Pl_Main.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.Pl_Main.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.Pl_Main.Controls.Add(this.Grb_Description_Import);
            this.Pl_Main.Controls.Add(this.Grb_Description_Export);
            this.Pl_Main.Controls.Add(this.label2);
            this.Pl_Main.Controls.Add(this.Rb_Export);
            this.Pl_Main.Controls.Add(this.label1);
            this.Pl_Main.Controls.Add(this.Rb_Import);
            this.Pl_Main.Location = new System.Drawing.Point(122, 1);
            this.Pl_Main.Name = "Pl_Main";
            this.Pl_Main.Size = new System.Drawing.Size(433, 193);
            this.Pl_Main.TabIndex = 15;
            // 
            // Grb_Description_Import
            // 
            this.Grb_Description_Import.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.Grb_Description_Import.Controls.Add(this.label3);
            this.Grb_Description_Import.Location = new System.Drawing.Point(8, 75);
            this.Grb_Description_Import.Name = "Grb_Description_Import";
            this.Grb_Description_Import.Size = new System.Drawing.Size(415, 106);
            this.Grb_Description_Import.TabIndex = 10;
            this.Grb_Description_Import.TabStop = false;
            this.Grb_Description_Import.Text = "Description";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(6, 17);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(274, 65);
            this.label3.TabIndex = 10;
            this.label3.Text = "Import extern folders or files that support functions below:\r\n\r\n    1. Set up new product, apply new product setting.\r\n\r\n    2. Import xml files for updating";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(83, 31);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(328, 13);
            this.label2.TabIndex = 12;
            this.label2.Text = "Import action needs to restart GUI to apply new settings";
            // 
            // Rb_Export
            // 
            this.Rb_Export.AutoSize = true;
            this.Rb_Export.Location = new System.Drawing.Point(8, 52);
            this.Rb_Export.Name = "Rb_Export";
            this.Rb_Export.Size = new System.Drawing.Size(55, 17);
            this.Rb_Export.TabIndex = 11;
            this.Rb_Export.TabStop = true;
            this.Rb_Export.Text = "Export";
            this.Rb_Export.UseVisualStyleBackColor = true;
            this.Rb_Export.CheckedChanged += new System.EventHandler(this.Rb_Export_CheckedChanged);
            // 
            // Bt_Cancel
            // 
            this.Bt_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.Bt_Cancel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Bt_Cancel.Location = new System.Drawing.Point(480, 196);
            this.Bt_Cancel.Name = "Bt_Cancel";
            this.Bt_Cancel.Size = new System.Drawing.Size(75, 26);
            this.Bt_Cancel.TabIndex = 14;
            this.Bt_Cancel.Text = "Cancel";
            this.Bt_Cancel.UseVisualStyleBackColor = true;
            this.Bt_Cancel.Click += new System.EventHandler(this.Bt_Cancel_Click);
            // 
            // Bt_Next
            // 
            this.Bt_Next.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.Bt_Next.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Bt_Next.Location = new System.Drawing.Point(399, 196);
            this.Bt_Next.Name = "Bt_Next";
            this.Bt_Next.Size = new System.Drawing.Size(75, 26);
            this.Bt_Next.TabIndex = 13;
            this.Bt_Next.Text = "Next>";
            this.Bt_Next.UseVisualStyleBackColor = true;
            this.Bt_Next.Click += new System.EventHandler(this.Bt_Next_Click);
            // 
            // Pl_Step2_Export
            // 
            this.Pl_Step2_Export.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.Pl_Step2_Export.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.Pl_Step2_Export.Controls.Add(this.Bt_Export_Select_Xml);
            this.Pl_Step2_Export.Controls.Add(this.Lb_Export_Selected_Xml);
            this.Pl_Step2_Export.Controls.Add(this.label12);
            this.Pl_Step2_Export.Controls.Add(this.Bt_Browse_Export_Export);
            this.Pl_Step2_Export.Controls.Add(this.Tb_Export_Export_Path);
            this.Pl_Step2_Export.Controls.Add(this.Lb_Selected_Export_Func);
            this.Pl_Step2_Export.Location = new System.Drawing.Point(122, 1);
            this.Pl_Step2_Export.Name = "Pl_Step2_Export";
            this.Pl_Step2_Export.Size = new System.Drawing.Size(433, 193);
            this.Pl_Step2_Export.TabIndex = 18;
            // 
            // Bt_Export_Select_Xml
            // 
            this.Bt_Export_Select_Xml.AutoSize = true;
            this.Bt_Export_Select_Xml.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Bt_Export_Select_Xml.Location = new System.Drawing.Point(358, 29);
            this.Bt_Export_Select_Xml.Name = "Bt_Export_Select_Xml";
            this.Bt_Export_Select_Xml.Size = new System.Drawing.Size(67, 23);
            this.Bt_Export_Select_Xml.TabIndex = 23;
            this.Bt_Export_Select_Xml.Text = "Select Xml";
            this.Bt_Export_Select_Xml.UseVisualStyleBackColor = true;
            this.Bt_Export_Select_Xml.Click += new System.EventHandler(this.Bt_Export_Select_Xml_Click);
            // 
            // Lb_Export_Selected_Xml
            // 
            this.Lb_Export_Selected_Xml.AutoSize = true;
            this.Lb_Export_Selected_Xml.Location = new System.Drawing.Point(6, 34);
            this.Lb_Export_Selected_Xml.Name = "Lb_Export_Selected_Xml";
            this.Lb_Export_Selected_Xml.Size = new System.Drawing.Size(85, 13);
            this.Lb_Export_Selected_Xml.TabIndex = 22;
            this.Lb_Export_Selected_Xml.Text = "Select 0 Xml File";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(5, 64);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(52, 13);
            this.label12.TabIndex = 21;
            this.label12.Text = "Export to:";
            // 
            // Bt_Browse_Export_Export
            // 
            this.Bt_Browse_Export_Export.AutoSize = true;
            this.Bt_Browse_Export_Export.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Bt_Browse_Export_Export.Location = new System.Drawing.Point(399, 93);
            this.Bt_Browse_Export_Export.Name = "Bt_Browse_Export_Export";
            this.Bt_Browse_Export_Export.Size = new System.Drawing.Size(26, 23);
            this.Bt_Browse_Export_Export.TabIndex = 19;
            this.Bt_Browse_Export_Export.Text = "...";
            this.Bt_Browse_Export_Export.UseVisualStyleBackColor = true;
            this.Bt_Browse_Export_Export.Click += new System.EventHandler(this.Bt_Browse_Export_Export_Click);
            // 
            // Tb_Export_Export_Path
            // 
            this.Tb_Export_Export_Path.BackColor = System.Drawing.Color.White;
            this.Tb_Export_Export_Path.Location = new System.Drawing.Point(5, 94);
            this.Tb_Export_Export_Path.Name = "Tb_Export_Export_Path";
            this.Tb_Export_Export_Path.ReadOnly = true;
            this.Tb_Export_Export_Path.Size = new System.Drawing.Size(390, 20);
            this.Tb_Export_Export_Path.TabIndex = 18;
            // 
            // Lb_Selected_Export_Func
            // 
            this.Lb_Selected_Export_Func.AutoSize = true;
            this.Lb_Selected_Export_Func.Location = new System.Drawing.Point(5, 4);
            this.Lb_Selected_Export_Func.Name = "Lb_Selected_Export_Func";
            this.Lb_Selected_Export_Func.Size = new System.Drawing.Size(79, 13);
            this.Lb_Selected_Export_Func.TabIndex = 9;
            this.Lb_Selected_Export_Func.Text = "Function Name";
            // 
            // Pl_Step1_Export
            // 
            this.Pl_Step1_Export.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.Pl_Step1_Export.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.Pl_Step1_Export.Controls.Add(this.Listb_Export_Func);
            this.Pl_Step1_Export.Controls.Add(this.label13);
            this.Pl_Step1_Export.Controls.Add(this.label14);
            this.Pl_Step1_Export.Location = new System.Drawing.Point(122, 1);
            this.Pl_Step1_Export.Name = "Pl_Step1_Export";
            this.Pl_Step1_Export.Size = new System.Drawing.Size(433, 193);
            this.Pl_Step1_Export.TabIndex = 19;
            // 
            // Listb_Export_Func
            // 
            this.Listb_Export_Func.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.Listb_Export_Func.BackColor = System.Drawing.Color.White;
            this.Listb_Export_Func.FormattingEnabled = true;
            this.Listb_Export_Func.Items.AddRange(new object[] {
            "Export product setting.",
            "Export xml files"});
            this.Listb_Export_Func.Location = new System.Drawing.Point(6, 22);
            this.Listb_Export_Func.Name = "Listb_Export_Func";
            this.Listb_Export_Func.Size = new System.Drawing.Size(416, 160);
            this.Listb_Export_Func.TabIndex = 13;
            this.Listb_Export_Func.SelectedIndexChanged += new System.EventHandler(this.Listb_Export_Func_SelectedIndexChanged);
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label13.Location = new System.Drawing.Point(54, 4);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(0, 13);
            this.label13.TabIndex = 12;
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(5, 4);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(40, 13);
            this.label14.TabIndex = 9;
            this.label14.Text = "Export:";
            // 
            // Import_Export
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.Pl_Main);
            this.Controls.Add(this.Pl_Step2_Import);
            this.Controls.Add(this.Pl_Step2_Export);
            this.Controls.Add(this.Pl_Step1_Export);
            this.Controls.Add(this.Pl_Step1_Import);
            this.Controls.Add(this.Bt_Back);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.Bt_Cancel);
            this.Controls.Add(this.Bt_Next);
            this.Name = "Import_Export";
            this.Size = new System.Drawing.Size(560, 225);
            this.Load += new System.EventHandler(this.Import_Export_Load);
            this.Pl_Step1_Import.ResumeLayout(false);
            this.Pl_Step1_Import.PerformLayout();
            this.Pl_Step2_Import.ResumeLayout(false);
            this.Pl_Step2_Import.PerformLayout();
            this.Grb_Description_Export.ResumeLayout(false);
            this.Grb_Description_Export.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.Pl_Main.ResumeLayout(false);
            this.Pl_Main.PerformLayout();
            this.Grb_Description_Import.ResumeLayout(false);
            this.Grb_Description_Import.PerformLayout();
            this.Pl_Step2_Export.ResumeLayout(false);
            this.Pl_Step2_Export.PerformLayout();
            this.Pl_Step1_Export.ResumeLayout(false);
            this.Pl_Step1_Export.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel Pl_Step1_Import;
        private System.Windows.Forms.ListBox Listb_Import_Func;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Button Bt_Back;
        private System.Windows.Forms.Label Lb_Import_Path;
        private System.Windows.Forms.Panel Pl_Step2_Import;
        private System.Windows.Forms.Button Bt_Browse_Import;
        private System.Windows.Forms.TextBox Tb_Import_Path;
        private System.Windows.Forms.Label Lb_Selected_Import_Func_Des;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label Lb_Selected_Import_Func;
        private System.Windows.Forms.GroupBox Grb_Description_Export;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.RadioButton Rb_Import;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Panel Pl_Main;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.RadioButton Rb_Export;
        private System.Windows.Forms.GroupBox Grb_Description_Import;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button Bt_Cancel;
        private System.Windows.Forms.Button Bt_Next;
        private System.Windows.Forms.Panel Pl_Step2_Export;
        private System.Windows.Forms.Button Bt_Browse_Export_Export;
        private System.Windows.Forms.Panel Pl_Step1_Export;
        private System.Windows.Forms.ListBox Listb_Export_Func;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Button Bt_Export_Select_Xml;
        private System.Windows.Forms.Label Lb_Export_Selected_Xml;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.TextBox Tb_Export_Export_Path;
        private System.Windows.Forms.Label Lb_Selected_Export_Func;
        private System.Windows.Forms.Label Lb_Import_Selected_Xml;
    }
}
