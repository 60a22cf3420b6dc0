namespace Module_Setup
{
    partial class Module_Setup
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

        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Module_Setup));
            this.bt_load_ok = new System.Windows.Forms.Button();
            this.bt_save_ok = new System.Windows.Forms.Button();
            this.bt_load_browse = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.tb_loadpath = new System.Windows.Forms.TextBox();
            this.bt_save_browse = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.tb_savepath = new System.Windows.Forms.TextBox();
            this.cmbbox_image = new System.Windows.Forms.ComboBox();
            this.lbl_data_type = new System.Windows.Forms.Label();
            this.lbl_load_file = new System.Windows.Forms.Label();
            this.tb_load_path_bl = new System.Windows.Forms.TextBox();
            this.btn_load_browse_bl = new System.Windows.Forms.Button();
            this.btn_load_ok_bl = new System.Windows.Forms.Button();
            this.lbl_module_data = new System.Windows.Forms.Label();
            this.cmbbox_data = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.dataGridView_BL_Info = new System.Windows.Forms.DataGridView();
            this.chkbox_autofill = new System.Windows.Forms.CheckBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.label4 = new System.Windows.Forms.Label();
            this.progressBar_bl = new System.Windows.Forms.ProgressBar();
            this.tb_counter = new System.Windows.Forms.TextBox();
            this.lbl_sts = new System.Windows.Forms.Label();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.listBox1 = new System.Windows.Forms.ListBox();
            this.label10 = new System.Windows.Forms.Label();
            this.tb_overwrite = new System.Windows.Forms.TextBox();
            this.bt_overwrite_browse = new System.Windows.Forms.Button();
            this.bt_overwrite_save = new System.Windows.Forms.Button();
            this.bt_save_csv_config = new System.Windows.Forms.Button();
            this.Chk_Log = new System.Windows.Forms.CheckBox();
            this.label9 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.tb_csv_time = new System.Windows.Forms.TextBox();
            this.bt_clear_log = new System.Windows.Forms.Button();
            this.bt_show_log = new System.Windows.Forms.Button();
            this.Bt_MemMap_Browse = new System.Windows.Forms.Button();
            this.label7 = new System.Windows.Forms.Label();
            this.tb_memmap = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.tb_save_csv_path = new System.Windows.Forms.TextBox();
            this.bt_save_csv_browse = new System.Windows.Forms.Button();
            this.bt_save_csv_ok = new System.Windows.Forms.Button();
            this.label6 = new System.Windows.Forms.Label();
            this.tb_load_csv_path = new System.Windows.Forms.TextBox();
            this.bt_load_csv_browse = new System.Windows.Forms.Button();
            this.bt_load_csv_ok = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView_BL_Info)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.SuspendLayout();
            // 
            // bt_load_ok
            // 
            this.bt_load_ok.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.bt_load_ok.AutoSize = true;
            this.bt_load_ok.BackColor = System.Drawing.Color.White;
            this.bt_load_ok.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bt_load_ok.Location = new System.Drawing.Point(496, 45);
            this.bt_load_ok.Margin = new System.Windows.Forms.Padding(3, 3, 16, 3);
            this.bt_load_ok.Name = "bt_load_ok";
            this.bt_load_ok.Size = new System.Drawing.Size(64, 23);
            this.bt_load_ok.TabIndex = 44;
            this.bt_load_ok.Text = "Load";
            this.bt_load_ok.UseVisualStyleBackColor = false;
            this.bt_load_ok.Click += new System.EventHandler(this.bt_load_ok_Click);
            // 
            // bt_save_ok
            // 
            this.bt_save_ok.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.bt_save_ok.AutoSize = true;
            this.bt_save_ok.BackColor = System.Drawing.Color.White;
            this.bt_save_ok.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bt_save_ok.Location = new System.Drawing.Point(496, 18);
            this.bt_save_ok.Margin = new System.Windows.Forms.Padding(3, 3, 16, 3);
            this.bt_save_ok.Name = "bt_save_ok";
            this.bt_save_ok.Size = new System.Drawing.Size(64, 23);
            this.bt_save_ok.TabIndex = 43;
            this.bt_save_ok.Text = "Save";
            this.bt_save_ok.UseVisualStyleBackColor = false;
            this.bt_save_ok.Click += new System.EventHandler(this.bt_save_ok_Click);
            // 
            // bt_load_browse
            // 
            this.bt_load_browse.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.bt_load_browse.AutoSize = true;
            this.bt_load_browse.BackColor = System.Drawing.Color.White;
            this.bt_load_browse.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bt_load_browse.Location = new System.Drawing.Point(429, 45);
            this.bt_load_browse.Name = "bt_load_browse";
            this.bt_load_browse.Size = new System.Drawing.Size(64, 23);
            this.bt_load_browse.TabIndex = 42;
            this.bt_load_browse.Text = "Browse...";
            this.bt_load_browse.UseVisualStyleBackColor = false;
            this.bt_load_browse.Click += new System.EventHandler(this.bt_load_browse_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.WhiteSmoke;
            this.label1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(6, 50);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(103, 13);
            this.label1.TabIndex = 41;
            this.label1.Text = "Load from File (.txt)";
            // 
            // tb_loadpath
            // 
            this.tb_loadpath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_loadpath.BackColor = System.Drawing.Color.White;
            this.tb_loadpath.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tb_loadpath.Location = new System.Drawing.Point(126, 46);
            this.tb_loadpath.Name = "tb_loadpath";
            this.tb_loadpath.ReadOnly = true;
            this.tb_loadpath.Size = new System.Drawing.Size(300, 21);
            this.tb_loadpath.TabIndex = 40;
            // 
            // bt_save_browse
            // 
            this.bt_save_browse.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.bt_save_browse.AutoSize = true;
            this.bt_save_browse.BackColor = System.Drawing.Color.White;
            this.bt_save_browse.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bt_save_browse.Location = new System.Drawing.Point(429, 18);
            this.bt_save_browse.Name = "bt_save_browse";
            this.bt_save_browse.Size = new System.Drawing.Size(64, 23);
            this.bt_save_browse.TabIndex = 39;
            this.bt_save_browse.Text = "Browse...";
            this.bt_save_browse.UseVisualStyleBackColor = false;
            this.bt_save_browse.Click += new System.EventHandler(this.bt_save_browse_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.BackColor = System.Drawing.Color.WhiteSmoke;
            this.label2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(6, 23);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(92, 13);
            this.label2.TabIndex = 38;
            this.label2.Text = "Save to File (.txt)";
            // 
            // tb_savepath
            // 
            this.tb_savepath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_savepath.BackColor = System.Drawing.Color.White;
            this.tb_savepath.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tb_savepath.Location = new System.Drawing.Point(126, 19);
            this.tb_savepath.Name = "tb_savepath";
            this.tb_savepath.ReadOnly = true;
            this.tb_savepath.Size = new System.Drawing.Size(300, 21);
            this.tb_savepath.TabIndex = 37;
            // 
            // cmbbox_image
            // 
            this.cmbbox_image.BackColor = System.Drawing.Color.White;
            this.cmbbox_image.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmbbox_image.FormattingEnabled = true;
            this.cmbbox_image.Location = new System.Drawing.Point(126, 24);
            this.cmbbox_image.Name = "cmbbox_image";
            this.cmbbox_image.Size = new System.Drawing.Size(111, 21);
            this.cmbbox_image.TabIndex = 46;
            // 
            // lbl_data_type
            // 
            this.lbl_data_type.AutoSize = true;
            this.lbl_data_type.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_data_type.Location = new System.Drawing.Point(6, 28);
            this.lbl_data_type.Name = "lbl_data_type";
            this.lbl_data_type.Size = new System.Drawing.Size(37, 13);
            this.lbl_data_type.TabIndex = 47;
            this.lbl_data_type.Text = "Image";
            // 
            // lbl_load_file
            // 
            this.lbl_load_file.AutoSize = true;
            this.lbl_load_file.BackColor = System.Drawing.Color.Ivory;
            this.lbl_load_file.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_load_file.Location = new System.Drawing.Point(6, 56);
            this.lbl_load_file.Name = "lbl_load_file";
            this.lbl_load_file.Size = new System.Drawing.Size(111, 13);
            this.lbl_load_file.TabIndex = 48;
            this.lbl_load_file.Text = "Bootloader File (.hex)";
            // 
            // tb_load_path_bl
            // 
            this.tb_load_path_bl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_load_path_bl.BackColor = System.Drawing.Color.White;
            this.tb_load_path_bl.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tb_load_path_bl.Location = new System.Drawing.Point(126, 52);
            this.tb_load_path_bl.Name = "tb_load_path_bl";
            this.tb_load_path_bl.ReadOnly = true;
            this.tb_load_path_bl.Size = new System.Drawing.Size(300, 21);
            this.tb_load_path_bl.TabIndex = 49;
            // 
            // btn_load_browse_bl
            // 
            this.btn_load_browse_bl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_load_browse_bl.AutoSize = true;
            this.btn_load_browse_bl.BackColor = System.Drawing.Color.White;
            this.btn_load_browse_bl.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btn_load_browse_bl.Location = new System.Drawing.Point(429, 51);
            this.btn_load_browse_bl.Name = "btn_load_browse_bl";
            this.btn_load_browse_bl.Size = new System.Drawing.Size(64, 23);
            this.btn_load_browse_bl.TabIndex = 50;
            this.btn_load_browse_bl.Text = "Browse...";
            this.btn_load_browse_bl.UseVisualStyleBackColor = false;
            this.btn_load_browse_bl.Click += new System.EventHandler(this.btn_load_browse_bl_Click);
            // 
            // btn_load_ok_bl
            // 
            this.btn_load_ok_bl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_load_ok_bl.AutoSize = true;
            this.btn_load_ok_bl.BackColor = System.Drawing.Color.White;
            this.btn_load_ok_bl.Cursor = System.Windows.Forms.Cursors.Default;
            this.btn_load_ok_bl.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btn_load_ok_bl.Location = new System.Drawing.Point(496, 51);
            this.btn_load_ok_bl.Margin = new System.Windows.Forms.Padding(3, 3, 16, 3);
            this.btn_load_ok_bl.Name = "btn_load_ok_bl";
            this.btn_load_ok_bl.Size = new System.Drawing.Size(64, 23);
            this.btn_load_ok_bl.TabIndex = 51;
            this.btn_load_ok_bl.Text = "Load";
            this.btn_load_ok_bl.UseVisualStyleBackColor = false;
            this.btn_load_ok_bl.Click += new System.EventHandler(this.btn_load_ok_bl_Click);
            // 
            // lbl_module_data
            // 
            this.lbl_module_data.AutoSize = true;
            this.lbl_module_data.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_module_data.Location = new System.Drawing.Point(15, 9);
            this.lbl_module_data.Name = "lbl_module_data";
            this.lbl_module_data.Size = new System.Drawing.Size(0, 13);
            this.lbl_module_data.TabIndex = 54;
            // 
            // cmbbox_data
            // 
            this.cmbbox_data.BackColor = System.Drawing.Color.White;
            this.cmbbox_data.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmbbox_data.FormattingEnabled = true;
            this.cmbbox_data.Location = new System.Drawing.Point(314, 24);
            this.cmbbox_data.Name = "cmbbox_data";
            this.cmbbox_data.Size = new System.Drawing.Size(104, 21);
            this.cmbbox_data.TabIndex = 55;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(267, 28);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(38, 13);
            this.label3.TabIndex = 56;
            this.label3.Text = "Config";
            // 
            // dataGridView_BL_Info
            // 
            this.dataGridView_BL_Info.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.dataGridView_BL_Info.BackgroundColor = System.Drawing.Color.White;
            this.dataGridView_BL_Info.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.dataGridView_BL_Info.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView_BL_Info.Location = new System.Drawing.Point(7, 80);
            this.dataGridView_BL_Info.Margin = new System.Windows.Forms.Padding(3, 3, 16, 16);
            this.dataGridView_BL_Info.Name = "dataGridView_BL_Info";
            this.dataGridView_BL_Info.RowHeadersVisible = false;
            this.dataGridView_BL_Info.RowHeadersWidth = 4;
            this.dataGridView_BL_Info.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dataGridView_BL_Info.RowsDefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridView_BL_Info.Size = new System.Drawing.Size(549, 296);
            this.dataGridView_BL_Info.TabIndex = 59;
            // 
            // chkbox_autofill
            // 
            this.chkbox_autofill.AutoSize = true;
            this.chkbox_autofill.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkbox_autofill.Location = new System.Drawing.Point(424, 26);
            this.chkbox_autofill.Name = "chkbox_autofill";
            this.chkbox_autofill.Size = new System.Drawing.Size(132, 17);
            this.chkbox_autofill.TabIndex = 60;
            this.chkbox_autofill.Text = "Image-Config Auto Fill";
            this.chkbox_autofill.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.BackColor = System.Drawing.Color.WhiteSmoke;
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.tb_savepath);
            this.groupBox1.Controls.Add(this.bt_save_browse);
            this.groupBox1.Controls.Add(this.bt_save_ok);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.tb_loadpath);
            this.groupBox1.Controls.Add(this.bt_load_browse);
            this.groupBox1.Controls.Add(this.bt_load_ok);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox1.ForeColor = System.Drawing.Color.Black;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(564, 75);
            this.groupBox1.TabIndex = 61;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Save/Load Set up File (TXT)";
            // 
            // groupBox2
            // 
            this.groupBox2.BackColor = System.Drawing.Color.Ivory;
            this.groupBox2.Controls.Add(this.label4);
            this.groupBox2.Controls.Add(this.progressBar_bl);
            this.groupBox2.Controls.Add(this.tb_counter);
            this.groupBox2.Controls.Add(this.lbl_sts);
            this.groupBox2.Controls.Add(this.lbl_data_type);
            this.groupBox2.Controls.Add(this.lbl_load_file);
            this.groupBox2.Controls.Add(this.dataGridView_BL_Info);
            this.groupBox2.Controls.Add(this.chkbox_autofill);
            this.groupBox2.Controls.Add(this.cmbbox_image);
            this.groupBox2.Controls.Add(this.btn_load_ok_bl);
            this.groupBox2.Controls.Add(this.label3);
            this.groupBox2.Controls.Add(this.btn_load_browse_bl);
            this.groupBox2.Controls.Add(this.cmbbox_data);
            this.groupBox2.Controls.Add(this.tb_load_path_bl);
            this.groupBox2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox2.ForeColor = System.Drawing.Color.Black;
            this.groupBox2.Location = new System.Drawing.Point(0, 225);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(564, 411);
            this.groupBox2.TabIndex = 62;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Boot Loader Function";
            // 
            // label4
            // 
            this.label4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.label4.AutoSize = true;
            this.label4.BackColor = System.Drawing.Color.White;
            this.label4.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.Location = new System.Drawing.Point(514, 384);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(42, 13);
            this.label4.TabIndex = 64;
            this.label4.Text = "Second";
            // 
            // progressBar_bl
            // 
            this.progressBar_bl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.progressBar_bl.Location = new System.Drawing.Point(6, 382);
            this.progressBar_bl.Name = "progressBar_bl";
            this.progressBar_bl.Size = new System.Drawing.Size(132, 19);
            this.progressBar_bl.TabIndex = 63;
            // 
            // tb_counter
            // 
            this.tb_counter.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_counter.BackColor = System.Drawing.Color.White;
            this.tb_counter.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tb_counter.Location = new System.Drawing.Point(458, 381);
            this.tb_counter.Name = "tb_counter";
            this.tb_counter.Size = new System.Drawing.Size(50, 21);
            this.tb_counter.TabIndex = 62;
            // 
            // lbl_sts
            // 
            this.lbl_sts.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lbl_sts.AutoSize = true;
            this.lbl_sts.BackColor = System.Drawing.Color.Transparent;
            this.lbl_sts.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_sts.Location = new System.Drawing.Point(144, 384);
            this.lbl_sts.Name = "lbl_sts";
            this.lbl_sts.Size = new System.Drawing.Size(112, 13);
            this.lbl_sts.TabIndex = 61;
            this.lbl_sts.Text = "Bootloader Status Bar";
            // 
            // groupBox3
            // 
            this.groupBox3.BackColor = System.Drawing.Color.AliceBlue;
            this.groupBox3.Controls.Add(this.listBox1);
            this.groupBox3.Controls.Add(this.label10);
            this.groupBox3.Controls.Add(this.tb_overwrite);
            this.groupBox3.Controls.Add(this.bt_overwrite_browse);
            this.groupBox3.Controls.Add(this.bt_overwrite_save);
            this.groupBox3.Controls.Add(this.bt_save_csv_config);
            this.groupBox3.Controls.Add(this.Chk_Log);
            this.groupBox3.Controls.Add(this.label9);
            this.groupBox3.Controls.Add(this.label8);
            this.groupBox3.Controls.Add(this.tb_csv_time);
            this.groupBox3.Controls.Add(this.bt_clear_log);
            this.groupBox3.Controls.Add(this.bt_show_log);
            this.groupBox3.Controls.Add(this.Bt_MemMap_Browse);
            this.groupBox3.Controls.Add(this.label7);
            this.groupBox3.Controls.Add(this.tb_memmap);
            this.groupBox3.Controls.Add(this.label5);
            this.groupBox3.Controls.Add(this.tb_save_csv_path);
            this.groupBox3.Controls.Add(this.bt_save_csv_browse);
            this.groupBox3.Controls.Add(this.bt_save_csv_ok);
            this.groupBox3.Controls.Add(this.label6);
            this.groupBox3.Controls.Add(this.tb_load_csv_path);
            this.groupBox3.Controls.Add(this.bt_load_csv_browse);
            this.groupBox3.Controls.Add(this.bt_load_csv_ok);
            this.groupBox3.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox3.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox3.ForeColor = System.Drawing.Color.Black;
            this.groupBox3.Location = new System.Drawing.Point(0, 75);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(564, 150);
            this.groupBox3.TabIndex = 63;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Save/Load Set up File (CSV)";
            // 
            // listBox1
            // 
            this.listBox1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.listBox1.FormattingEnabled = true;
            this.listBox1.Location = new System.Drawing.Point(6, 150);
            this.listBox1.Name = "listBox1";
            this.listBox1.Size = new System.Drawing.Size(551, 199);
            this.listBox1.TabIndex = 49;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.BackColor = System.Drawing.Color.AliceBlue;
            this.label10.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label10.Location = new System.Drawing.Point(6, 74);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(120, 13);
            this.label10.TabIndex = 71;
            this.label10.Text = "Save to Exist File (.csv)";
            // 
            // tb_overwrite
            // 
            this.tb_overwrite.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_overwrite.BackColor = System.Drawing.Color.White;
            this.tb_overwrite.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tb_overwrite.Location = new System.Drawing.Point(126, 70);
            this.tb_overwrite.Name = "tb_overwrite";
            this.tb_overwrite.ReadOnly = true;
            this.tb_overwrite.Size = new System.Drawing.Size(300, 21);
            this.tb_overwrite.TabIndex = 70;
            // 
            // bt_overwrite_browse
            // 
            this.bt_overwrite_browse.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.bt_overwrite_browse.AutoSize = true;
            this.bt_overwrite_browse.BackColor = System.Drawing.Color.White;
            this.bt_overwrite_browse.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bt_overwrite_browse.Location = new System.Drawing.Point(429, 69);
            this.bt_overwrite_browse.Name = "bt_overwrite_browse";
            this.bt_overwrite_browse.Size = new System.Drawing.Size(64, 23);
            this.bt_overwrite_browse.TabIndex = 72;
            this.bt_overwrite_browse.Text = "Browse...";
            this.bt_overwrite_browse.UseVisualStyleBackColor = false;
            this.bt_overwrite_browse.Click += new System.EventHandler(this.bt_overwrite_browse_Click);
            // 
            // bt_overwrite_save
            // 
            this.bt_overwrite_save.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.bt_overwrite_save.AutoSize = true;
            this.bt_overwrite_save.BackColor = System.Drawing.Color.White;
            this.bt_overwrite_save.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bt_overwrite_save.Location = new System.Drawing.Point(496, 69);
            this.bt_overwrite_save.Margin = new System.Windows.Forms.Padding(3, 3, 16, 3);
            this.bt_overwrite_save.Name = "bt_overwrite_save";
            this.bt_overwrite_save.Size = new System.Drawing.Size(64, 23);
            this.bt_overwrite_save.TabIndex = 73;
            this.bt_overwrite_save.Text = "Save";
            this.bt_overwrite_save.UseVisualStyleBackColor = false;
            this.bt_overwrite_save.Click += new System.EventHandler(this.bt_overwrite_save_Click);
            // 
            // bt_save_csv_config
            // 
            this.bt_save_csv_config.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.bt_save_csv_config.AutoSize = true;
            this.bt_save_csv_config.BackColor = System.Drawing.Color.White;
            this.bt_save_csv_config.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bt_save_csv_config.Location = new System.Drawing.Point(429, 95);
            this.bt_save_csv_config.Name = "bt_save_csv_config";
            this.bt_save_csv_config.Size = new System.Drawing.Size(64, 23);
            this.bt_save_csv_config.TabIndex = 69;
            this.bt_save_csv_config.Text = "Config";
            this.bt_save_csv_config.UseVisualStyleBackColor = false;
            this.bt_save_csv_config.Click += new System.EventHandler(this.bt_save_csv_config_Click);
            // 
            // Chk_Log
            // 
            this.Chk_Log.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.Chk_Log.AutoSize = true;
            this.Chk_Log.Checked = true;
            this.Chk_Log.CheckState = System.Windows.Forms.CheckState.Checked;
            this.Chk_Log.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Chk_Log.Location = new System.Drawing.Point(348, 124);
            this.Chk_Log.Name = "Chk_Log";
            this.Chk_Log.Size = new System.Drawing.Size(78, 17);
            this.Chk_Log.TabIndex = 68;
            this.Chk_Log.Text = "Enable Log";
            this.Chk_Log.UseVisualStyleBackColor = true;
            this.Chk_Log.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.BackColor = System.Drawing.Color.AliceBlue;
            this.label9.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label9.Location = new System.Drawing.Point(6, 157);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(29, 13);
            this.label9.TabIndex = 67;
            this.label9.Text = "Time";
            this.label9.Visible = false;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.BackColor = System.Drawing.Color.AliceBlue;
            this.label8.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label8.Location = new System.Drawing.Point(89, 157);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(42, 13);
            this.label8.TabIndex = 66;
            this.label8.Text = "Second";
            this.label8.Visible = false;
            // 
            // tb_csv_time
            // 
            this.tb_csv_time.BackColor = System.Drawing.Color.White;
            this.tb_csv_time.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tb_csv_time.Location = new System.Drawing.Point(36, 154);
            this.tb_csv_time.Name = "tb_csv_time";
            this.tb_csv_time.Size = new System.Drawing.Size(50, 21);
            this.tb_csv_time.TabIndex = 65;
            this.tb_csv_time.Visible = false;
            // 
            // bt_clear_log
            // 
            this.bt_clear_log.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.bt_clear_log.AutoSize = true;
            this.bt_clear_log.BackColor = System.Drawing.Color.White;
            this.bt_clear_log.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bt_clear_log.Location = new System.Drawing.Point(496, 121);
            this.bt_clear_log.Name = "bt_clear_log";
            this.bt_clear_log.Size = new System.Drawing.Size(64, 23);
            this.bt_clear_log.TabIndex = 52;
            this.bt_clear_log.Text = "Clear Log";
            this.bt_clear_log.UseVisualStyleBackColor = false;
            this.bt_clear_log.Click += new System.EventHandler(this.bt_clear_log_Click);
            // 
            // bt_show_log
            // 
            this.bt_show_log.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.bt_show_log.AutoSize = true;
            this.bt_show_log.BackColor = System.Drawing.Color.White;
            this.bt_show_log.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bt_show_log.Location = new System.Drawing.Point(429, 121);
            this.bt_show_log.Name = "bt_show_log";
            this.bt_show_log.Size = new System.Drawing.Size(64, 23);
            this.bt_show_log.TabIndex = 51;
            this.bt_show_log.Text = "Show Log";
            this.bt_show_log.UseVisualStyleBackColor = false;
            this.bt_show_log.Click += new System.EventHandler(this.bt_show_log_Click);
            // 
            // Bt_MemMap_Browse
            // 
            this.Bt_MemMap_Browse.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.Bt_MemMap_Browse.AutoSize = true;
            this.Bt_MemMap_Browse.BackColor = System.Drawing.Color.White;
            this.Bt_MemMap_Browse.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Bt_MemMap_Browse.Location = new System.Drawing.Point(496, 17);
            this.Bt_MemMap_Browse.Name = "Bt_MemMap_Browse";
            this.Bt_MemMap_Browse.Size = new System.Drawing.Size(64, 23);
            this.Bt_MemMap_Browse.TabIndex = 48;
            this.Bt_MemMap_Browse.Text = "Browse...";
            this.Bt_MemMap_Browse.UseVisualStyleBackColor = false;
            this.Bt_MemMap_Browse.Click += new System.EventHandler(this.Bt_MemMap_Browse_Click);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.BackColor = System.Drawing.Color.AliceBlue;
            this.label7.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label7.Location = new System.Drawing.Point(6, 21);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(208, 14);
            this.label7.TabIndex = 47;
            this.label7.Text = "Select Memmap (.txt) File As Source";
            // 
            // tb_memmap
            // 
            this.tb_memmap.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_memmap.BackColor = System.Drawing.Color.White;
            this.tb_memmap.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tb_memmap.Location = new System.Drawing.Point(215, 17);
            this.tb_memmap.Name = "tb_memmap";
            this.tb_memmap.ReadOnly = true;
            this.tb_memmap.Size = new System.Drawing.Size(278, 22);
            this.tb_memmap.TabIndex = 46;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.BackColor = System.Drawing.Color.AliceBlue;
            this.label5.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.Location = new System.Drawing.Point(6, 100);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(114, 13);
            this.label5.TabIndex = 38;
            this.label5.Text = "Create New File (.csv)";
            // 
            // tb_save_csv_path
            // 
            this.tb_save_csv_path.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_save_csv_path.BackColor = System.Drawing.Color.White;
            this.tb_save_csv_path.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tb_save_csv_path.Location = new System.Drawing.Point(126, 96);
            this.tb_save_csv_path.Name = "tb_save_csv_path";
            this.tb_save_csv_path.ReadOnly = true;
            this.tb_save_csv_path.Size = new System.Drawing.Size(232, 21);
            this.tb_save_csv_path.TabIndex = 37;
            // 
            // bt_save_csv_browse
            // 
            this.bt_save_csv_browse.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.bt_save_csv_browse.AutoSize = true;
            this.bt_save_csv_browse.BackColor = System.Drawing.Color.White;
            this.bt_save_csv_browse.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bt_save_csv_browse.Location = new System.Drawing.Point(362, 95);
            this.bt_save_csv_browse.Name = "bt_save_csv_browse";
            this.bt_save_csv_browse.Size = new System.Drawing.Size(64, 23);
            this.bt_save_csv_browse.TabIndex = 39;
            this.bt_save_csv_browse.Text = "Browse...";
            this.bt_save_csv_browse.UseVisualStyleBackColor = false;
            this.bt_save_csv_browse.Click += new System.EventHandler(this.bt_save_csv_browse_Click);
            // 
            // bt_save_csv_ok
            // 
            this.bt_save_csv_ok.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.bt_save_csv_ok.AutoSize = true;
            this.bt_save_csv_ok.BackColor = System.Drawing.Color.White;
            this.bt_save_csv_ok.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bt_save_csv_ok.Location = new System.Drawing.Point(496, 95);
            this.bt_save_csv_ok.Margin = new System.Windows.Forms.Padding(3, 3, 16, 3);
            this.bt_save_csv_ok.Name = "bt_save_csv_ok";
            this.bt_save_csv_ok.Size = new System.Drawing.Size(64, 23);
            this.bt_save_csv_ok.TabIndex = 43;
            this.bt_save_csv_ok.Text = "Save";
            this.bt_save_csv_ok.UseVisualStyleBackColor = false;
            this.bt_save_csv_ok.Click += new System.EventHandler(this.bt_save_csv_ok_Click);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.BackColor = System.Drawing.Color.AliceBlue;
            this.label6.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label6.Location = new System.Drawing.Point(6, 48);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(105, 13);
            this.label6.TabIndex = 41;
            this.label6.Text = "Load from File (.csv)";
            // 
            // tb_load_csv_path
            // 
            this.tb_load_csv_path.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_load_csv_path.BackColor = System.Drawing.Color.White;
            this.tb_load_csv_path.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tb_load_csv_path.Location = new System.Drawing.Point(126, 44);
            this.tb_load_csv_path.Name = "tb_load_csv_path";
            this.tb_load_csv_path.ReadOnly = true;
            this.tb_load_csv_path.Size = new System.Drawing.Size(300, 21);
            this.tb_load_csv_path.TabIndex = 40;
            // 
            // bt_load_csv_browse
            // 
            this.bt_load_csv_browse.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.bt_load_csv_browse.AutoSize = true;
            this.bt_load_csv_browse.BackColor = System.Drawing.Color.White;
            this.bt_load_csv_browse.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bt_load_csv_browse.Location = new System.Drawing.Point(429, 43);
            this.bt_load_csv_browse.Name = "bt_load_csv_browse";
            this.bt_load_csv_browse.Size = new System.Drawing.Size(64, 23);
            this.bt_load_csv_browse.TabIndex = 42;
            this.bt_load_csv_browse.Text = "Browse...";
            this.bt_load_csv_browse.UseVisualStyleBackColor = false;
            this.bt_load_csv_browse.Click += new System.EventHandler(this.bt_load_csv_browse_Click);
            // 
            // bt_load_csv_ok
            // 
            this.bt_load_csv_ok.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.bt_load_csv_ok.AutoSize = true;
            this.bt_load_csv_ok.BackColor = System.Drawing.Color.White;
            this.bt_load_csv_ok.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bt_load_csv_ok.Location = new System.Drawing.Point(496, 43);
            this.bt_load_csv_ok.Margin = new System.Windows.Forms.Padding(3, 3, 16, 3);
            this.bt_load_csv_ok.Name = "bt_load_csv_ok";
            this.bt_load_csv_ok.Size = new System.Drawing.Size(64, 23);
            this.bt_load_csv_ok.TabIndex = 44;
            this.bt_load_csv_ok.Text = "Load";
            this.bt_load_csv_ok.UseVisualStyleBackColor = false;
            this.bt_load_csv_ok.Click += new System.EventHandler(this.bt_load_csv_ok_Click);
            // 
            // Module_Setup
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.BackColor = System.Drawing.Color.White;
            this.CausesValidation = false;
            this.ClientSize = new System.Drawing.Size(564, 636);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.lbl_module_data);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "Module_Setup";
            this.Text = " Module Setup";
            this.Load += new System.EventHandler(this.Module_Setup_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView_BL_Info)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.Button bt_load_ok;
        private System.Windows.Forms.Button bt_save_ok;
        private System.Windows.Forms.Button bt_load_browse;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox tb_loadpath;
        private System.Windows.Forms.Button bt_save_browse;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox tb_savepath;
        private System.Windows.Forms.ComboBox cmbbox_image;
        private System.Windows.Forms.Label lbl_data_type;
        private System.Windows.Forms.Label lbl_load_file;
        private System.Windows.Forms.TextBox tb_load_path_bl;
        private System.Windows.Forms.Button btn_load_browse_bl;
        private System.Windows.Forms.Button btn_load_ok_bl;
        private System.Windows.Forms.Label lbl_module_data;
        private System.Windows.Forms.ComboBox cmbbox_data;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.DataGridView dataGridView_BL_Info;
        private System.Windows.Forms.CheckBox chkbox_autofill;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label lbl_sts;
        private System.Windows.Forms.TextBox tb_counter;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ProgressBar progressBar_bl;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox tb_load_csv_path;
        private System.Windows.Forms.Button bt_load_csv_browse;
        private System.Windows.Forms.Button bt_load_csv_ok;
        private System.Windows.Forms.Button Bt_MemMap_Browse;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox tb_memmap;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox tb_save_csv_path;
        private System.Windows.Forms.Button bt_save_csv_browse;
        private System.Windows.Forms.Button bt_save_csv_ok;
        private System.Windows.Forms.ListBox listBox1;
        private System.Windows.Forms.Button bt_clear_log;
        private System.Windows.Forms.Button bt_show_log;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox tb_csv_time;
        private System.Windows.Forms.CheckBox Chk_Log;
        private System.Windows.Forms.Button bt_save_csv_config;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.TextBox tb_overwrite;
        private System.Windows.Forms.Button bt_overwrite_browse;
        private System.Windows.Forms.Button bt_overwrite_save;
    }
}
