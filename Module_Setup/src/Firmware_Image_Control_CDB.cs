/*
 * Controls a module's two firmware images, A and B, from a WinForms window: each button sends one
 * CDB command through fic_class.cdb_commmand, and after a successful run or commit it refreshes
 * the display by sending the status query built in query_image. The results come back in the
 * StatusCode, ResponseCode and ResponseMessage fields, which every command overwrites, and PayLoad
 * is a single array shared by all commands. On Load the form creates four LedBulb indicators,
 * places them in tlp_leds and hands itself to fic_class as FIC_form_highlevel. From then on, the
 * public text and LED colour properties let other code write into the log box, the two status
 * boxes and the LEDs.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Bulb;

namespace Module_Setup
{
    public class Firmware_Image_Control_CDB : Form
    {
        // LED instances
        private readonly LedBulb LedA_run   = new LedBulb();
        private readonly LedBulb LedB_run   = new LedBulb();
        private readonly LedBulb LedA_commit= new LedBulb();
        private readonly LedBulb LedB_commit= new LedBulb();

        // CDB fields
        public int  CommandCode;
        /// <summary>
        /// query_image sets this to 0 before sending; the run and commit handlers pass a literal 0
        /// instead.
        /// </summary>
        public int  PayLoadSize;
        public int  StatusCode;
        public int  ResponseCode;
        public string ResponseMessage;
        /// <summary>
        /// Starts as 120 bytes, but query_image replaces it with a two-byte array that stays in
        /// place, so later run and commit calls pass that smaller array.
        /// </summary>
        public byte[] PayLoad = new byte[120];

        // business logic
        private readonly Firmware_Image_Control_Class fic_class = new Firmware_Image_Control_Class();

        // backing fields for the public properties
        private string words_display;
        /// <summary>
        /// One backing field serves both textbox_image_A and textbox_image_B, so either getter
        /// returns whichever status text was set most recently.
        /// </summary>
        private string image_status_text;
        /// <summary>
        /// Shared by all four LED colour properties, so any getter returns the last colour set on
        /// any LED, not that LED's own colour.
        /// </summary>
        private Color  led_color_type;

        // UI controls
        private System.Windows.Forms.Button  Bt_query;
        private System.Windows.Forms.Button  Bt_run_image_A;
        private System.Windows.Forms.Button  Bt_run_image_B;
        private System.Windows.Forms.SplitContainer sc_status;
        private System.Windows.Forms.GroupBox  gb_fw_status;
        private System.Windows.Forms.TextBox   tb_image_A_status;
        private System.Windows.Forms.TextBox   tb_image_B_status;
        private System.Windows.Forms.Label     label1, label2, label3, label4, label5;
        private System.Windows.Forms.GroupBox  groupBox2;
        private System.Windows.Forms.RichTextBox rtb_reply_code;
        private System.Windows.Forms.Button  button1;
        private System.Windows.Forms.Button  bt_commit_image_B;
        private System.Windows.Forms.Button  bt_commit_image_A;
        private System.Windows.Forms.TableLayoutPanel tlp_leds;

        private System.ComponentModel.IContainer components = null;

        // ----------------------------------------------------------------
        public Firmware_Image_Control_CDB()
        {
            InitializeComponent();
            // Subscribed after InitializeComponent, so the handler can rely on tlp_leds already
            // existing when it adds the LEDs.
            this.Load += new EventHandler(Firmware_Image_Control_CDB_Load);
        }

        // ----------- event handlers -----------------
        private void Firmware_Image_Control_CDB_Load(object sender, EventArgs e)
        {
            // style & setup the four LEDs
            LedA_run.Size   = new Size(25, 25);
            // LightGray with On set to true is the neutral state; button1_Click returns all four
            // LEDs to it.
            LedA_run.Color  = Color.LightGray;
            LedA_run.Margin = new Padding(35,0,25,0);
            LedA_run.On     = true;
            LedA_run.Dock   = DockStyle.None;

            LedB_run.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            LedB_run.Size   = new Size(25, 25);
            LedB_run.Color  = Color.LightGray;
            LedB_run.On     = true;
            LedB_run.Margin = new Padding(40,0,25,0);
            LedB_run.Dock   = DockStyle.None;

            LedA_commit.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            LedA_commit.Size   = new Size(25, 25);
            LedA_commit.Color  = Color.LightGray;
            LedA_commit.Margin = new Padding(35,0,25,0);
            LedA_commit.On     = true;
            LedA_commit.Dock   = DockStyle.None;

            LedB_commit.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            LedB_commit.Size   = new Size(25, 25);
            LedB_commit.Color  = Color.LightGray;
            LedB_commit.Margin = new Padding(40,0,25,0);
            LedB_commit.On     = true;
            LedB_commit.Dock   = DockStyle.None;

            // Column 0 holds image A and column 1 image B; row 0 holds the running LEDs and row 1
            // the committed ones, matching the "A"/"B" and "Image Running:"/"Image Committed:"
            // labels. Row 2 already holds the two status text boxes.
            tlp_leds.Controls.Add(LedA_run,   0, 0);
            tlp_leds.Controls.Add(LedB_run,   1, 0);
            tlp_leds.Controls.Add(LedA_commit,0, 1);
            tlp_leds.Controls.Add(LedB_commit,1, 1);

            // Assigned on Load, so anything in fic_class that uses this form reference can only
            // rely on it once the form has loaded.
            fic_class.FIC_form_highlevel = this;
        }

        private void Bt_query_Click(object sender, EventArgs e)
        {
            // As in every handler here, this runs before any CDB command is sent.
            fic_class.set_user_password();
            query_image();
        }

        private void Bt_run_image_A_Click(object sender, EventArgs e)
        {
            fic_class.set_user_password();
            rtb_reply_code.AppendText("Run Image A... ...\n");

            int cmd = 0x13;                       // CDB 19

            // On a false return the handler logs nothing further and skips the status query;
            // StatusCode still holds whatever cdb_commmand wrote to it as an out argument.
            if (!fic_class.cdb_commmand(cmd,
                    0, PayLoad, out StatusCode, out ResponseCode, out ResponseMessage))
            {
                fic_class.communication_fail_state();
                return;
            }

            // Status 3 stops the sequence: the run LED turns red and no status query follows. The
            // commit handlers take the same branch but leave the LEDs unchanged.
            if (StatusCode == 3)
            {
                LedA_run_Color = Color.Red;
                rtb_reply_code.AppendText("Image A is not valid, execution aborted.\n");
                rtb_reply_code.AppendText("============\n");
                return;
            }

            rtb_reply_code.AppendText("Query image status...\n");
            query_image();
        }

        private void Bt_run_image_B_Click(object sender, EventArgs e)
        {
            fic_class.set_user_password();
            rtb_reply_code.AppendText("Run Image B... ...\n");

            int cmd = 0x14;                       // CDB 20

            if (!fic_class.cdb_commmand(cmd,
                    0, PayLoad, out StatusCode, out ResponseCode, out ResponseMessage))
            {
                fic_class.communication_fail_state();
                return;
            }

            if (StatusCode == 3)
            {
                LedB_run_Color = Color.Red;
                rtb_reply_code.AppendText("Image B is not valid, execution aborted.\n");
                rtb_reply_code.AppendText("============\n");
                return;
            }

            rtb_reply_code.AppendText("Query image status...\n");
            query_image();
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // Resets only the display; no CDB command is sent, and the PayLoad and status fields
            // keep their last values.
            rtb_reply_code.Text       = "";
            tb_image_A_status.Text    = "";
            tb_image_B_status.Text    = "";
            LedA_commit_Color         = Color.LightGray;
            LedB_commit_Color         = Color.LightGray;
            LedA_run_Color            = Color.LightGray;
            LedB_run_Color            = Color.LightGray;
        }

        private void bt_commit_image_A_Click(object sender, EventArgs e)
        {
            fic_class.set_user_password();
            rtb_reply_code.AppendText("Commit Image A... ...\n");

            int cmd = 0x18;                       // CDB 24

            if (!fic_class.cdb_commmand(cmd,
                    0, PayLoad, out StatusCode, out ResponseCode, out ResponseMessage))
            {
                fic_class.communication_fail_state();
                return;
            }

            if (StatusCode == 3)
            {
                rtb_reply_code.AppendText("Image A is not valid, execution aborted.\n");
                rtb_reply_code.AppendText("============\n");
                return;
            }

            rtb_reply_code.AppendText("Query image status...\n");
            query_image();
        }

        private void bt_commit_image_B_Click(object sender, EventArgs e)
        {
            fic_class.set_user_password();
            rtb_reply_code.AppendText("Commit Image B... ...\n");

            int cmd = 0x19;                       // CDB 25

            if (!fic_class.cdb_commmand(cmd,
                    0, PayLoad, out StatusCode, out ResponseCode, out ResponseMessage))
            {
                fic_class.communication_fail_state();
                return;
            }

            if (StatusCode == 3)
            {
                rtb_reply_code.AppendText("Image B is not valid, execution aborted.\n");
                rtb_reply_code.AppendText("============\n");
                return;
            }

            rtb_reply_code.AppendText("Query image status...\n");
            query_image();
        }

        /*------------------------------------------------------------
         * Queries the firmware image status
         *----------------------------------------------------------*/
        private void query_image()
        {
            tb_image_A_status.Text = "";
            tb_image_B_status.Text = "";
            // Blocks the UI thread for 100 ms, so the cleared text boxes are not repainted until
            // the query finishes.
            System.Threading.Thread.Sleep(100);
            PayLoadSize = 0;

            CommandCode = 0x1A;                  // CDB 26
            // The command carries the bytes 0x00, 0x01 even though PayLoadSize passed alongside
            // them is 0.
            PayLoad = new byte[2];
            PayLoad[0] = 0x00;
            PayLoad[1] = 0x01;

            if (!fic_class.cdb_commmand(CommandCode,
                    PayLoadSize, PayLoad, out StatusCode, out ResponseCode, out ResponseMessage))
            {
                fic_class.communication_fail_state();
                return;
            }

            // The payload is read only for a status other than 2, 3 or -1. For example, status 1
            // leads to cdb_read_payload, while status 3 skips it and goes straight to the
            // separator line.
            if (StatusCode != 2 && StatusCode != 3 && StatusCode != -1)
                fic_class.cdb_read_payload();

            rtb_reply_code.AppendText("==============\n");
        }

        /*---------------------------------------------------
         * Helper to pop up errors
         *-------------------------------------------------*/
        public void error_message_box(string error_message)
        {
            // MessageBox.Show is modal and blocks the caller until the user closes the box.
            MessageBox.Show(error_message);
        }

        /*-------------------------------------------------------------
         * Property wrappers
         *------------------------------------------------------------*/
        public string Richtextbox_text
        {
            // Appends instead of replacing, so the log grows with every set; the getter returns
            // only the last fragment, not the box's whole text.
            set { words_display = value; rtb_reply_code.AppendText(words_display); }
            get { return words_display; }
        }
        public string textbox_image_B { set { image_status_text = value; tb_image_B_status.Text = image_status_text; } get { return image_status_text; } }
        public string textbox_image_A { set { image_status_text = value; tb_image_A_status.Text = image_status_text; } get { return image_status_text; } }

        /// <summary>
        /// Each setter both records the colour and repaints its own LedBulb.
        /// </summary>
        public Color LedA_run_Color   { set { led_color_type = value; LedA_run.Color = led_color_type; } get { return led_color_type; } }
        public Color LedB_run_Color   { set { led_color_type = value; LedB_run.Color = led_color_type; } get { return led_color_type; } }
        public Color LedA_commit_Color{ set { led_color_type = value; LedA_commit.Color = led_color_type; } get { return led_color_type; } }
        public Color LedB_commit_Color{ set { led_color_type = value; LedB_commit.Color = led_color_type; } get { return led_color_type; } }

        /* ----------------  designer code ---------------- */
        protected override void Dispose(bool disposing)
        {
            // components is released only when disposing is true and it has been assigned.
            if (disposing && components != null) components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// The sizes fit together: sc_status is 635 wide, so with SplitterDistance 390 and
        /// SplitContainer's default 4-pixel splitter, groupBox2 gets 241. In tlp_leds, 26 of the
        /// 123 pixels go to the fixed third row, and the remaining 97 split 52/48, giving the LED
        /// rows about 50 and 47 pixels. The buttons are anchored bottom-right, so they follow that
        /// corner when the form is resized, while sc_status stretches on all sides.
        /// </summary>
        private void InitializeComponent()
        {
            this.Bt_query                  = new System.Windows.Forms.Button();
            this.Bt_run_image_A            = new System.Windows.Forms.Button();
            this.Bt_run_image_B            = new System.Windows.Forms.Button();
            this.sc_status                 = new System.Windows.Forms.SplitContainer();
            this.gb_fw_status              = new System.Windows.Forms.GroupBox();
            this.label5                    = new System.Windows.Forms.Label();
            this.tlp_leds                  = new System.Windows.Forms.TableLayoutPanel();
            this.tb_image_B_status         = new System.Windows.Forms.TextBox();
            this.tb_image_A_status         = new System.Windows.Forms.TextBox();
            this.label4                    = new System.Windows.Forms.Label();
            this.label3                    = new System.Windows.Forms.Label();
            this.label2                    = new System.Windows.Forms.Label();
            this.label1                    = new System.Windows.Forms.Label();
            this.groupBox2                 = new System.Windows.Forms.GroupBox();
            this.rtb_reply_code            = new System.Windows.Forms.RichTextBox();
            this.button1                   = new System.Windows.Forms.Button();
            this.bt_commit_image_B         = new System.Windows.Forms.Button();
            this.bt_commit_image_A         = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.sc_status)).BeginInit();
            this.sc_status.Panel1.SuspendLayout();
            this.sc_status.Panel2.SuspendLayout();
            this.sc_status.SuspendLayout();
            this.gb_fw_status.SuspendLayout();
            this.tlp_leds.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // Bt_query
            // 
            this.Bt_query.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.Bt_query.Location = new System.Drawing.Point(5, 201);
            this.Bt_query.Name = "Bt_query";
            this.Bt_query.Size = new System.Drawing.Size(94, 39);
            this.Bt_query.TabIndex = 0;
            this.Bt_query.Text = "Query";
            this.Bt_query.UseVisualStyleBackColor = true;
            this.Bt_query.Click += new System.EventHandler(this.Bt_query_Click);
            // 
            // Bt_run_image_A
            // 
            this.Bt_run_image_A.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.Bt_run_image_A.Location = new System.Drawing.Point(109, 201);
            this.Bt_run_image_A.Name = "Bt_run_image_A";
            this.Bt_run_image_A.Size = new System.Drawing.Size(94, 39);
            this.Bt_run_image_A.TabIndex = 1;
            this.Bt_run_image_A.Text = "Run Image A";
            this.Bt_run_image_A.UseVisualStyleBackColor = true;
            this.Bt_run_image_A.Click += new System.EventHandler(this.Bt_run_image_A_Click);
            // 
            // Bt_run_image_B
            // 
            this.Bt_run_image_B.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.Bt_run_image_B.Location = new System.Drawing.Point(218, 201);
            this.Bt_run_image_B.Name = "Bt_run_image_B";
            this.Bt_run_image_B.Size = new System.Drawing.Size(94, 39);
            this.Bt_run_image_B.TabIndex = 2;
            this.Bt_run_image_B.Text = "Run Image B";
            this.Bt_run_image_B.UseVisualStyleBackColor = true;
            this.Bt_run_image_B.Click += new System.EventHandler(this.Bt_run_image_B_Click);
            // 
            // sc_status
            // 
            this.sc_status.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.sc_status.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.sc_status.Location = new System.Drawing.Point(3, 5);
            this.sc_status.Name = "sc_status";
            // 
            // sc_status.Panel1
            // 
            this.sc_status.Panel1.Controls.Add(this.gb_fw_status);
            // 
            // sc_status.Panel2
            // 
            this.sc_status.Panel2.Controls.Add(this.groupBox2);
            this.sc_status.Size = new System.Drawing.Size(635, 190);
            this.sc_status.SplitterDistance = 390;
            this.sc_status.TabIndex = 3;
            // 
            // gb_fw_status
            // 
            this.gb_fw_status.Controls.Add(this.label5);
            this.gb_fw_status.Controls.Add(this.tlp_leds);
            this.gb_fw_status.Controls.Add(this.label4);
            this.gb_fw_status.Controls.Add(this.label3);
            this.gb_fw_status.Controls.Add(this.label2);
            this.gb_fw_status.Controls.Add(this.label1);
            this.gb_fw_status.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gb_fw_status.Location = new System.Drawing.Point(0, 0);
            this.gb_fw_status.Name = "gb_fw_status";
            this.gb_fw_status.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.gb_fw_status.Size = new System.Drawing.Size(390, 190);
            this.gb_fw_status.TabIndex = 0;
            this.gb_fw_status.TabStop = false;
            this.gb_fw_status.Text = "FW Image Status";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)0)); 
            this.label5.Location = new System.Drawing.Point(7, 160);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(89, 16);
            this.label5.TabIndex = 7;
            this.label5.Text = "Image Status:";
            // 
            // tlp_leds
            // 
            this.tlp_leds.ColumnCount = 2;
            this.tlp_leds.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlp_leds.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlp_leds.Controls.Add(this.tb_image_B_status, 1, 2);
            this.tlp_leds.Controls.Add(this.tb_image_A_status, 0, 2);
            this.tlp_leds.Location = new System.Drawing.Point(137, 61);
            this.tlp_leds.Name = "tlp_leds";
            this.tlp_leds.RowCount = 3;
            this.tlp_leds.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 52F));
            this.tlp_leds.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 48F));
            this.tlp_leds.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tlp_leds.Size = new System.Drawing.Size(233, 123);
            this.tlp_leds.TabIndex = 6;
            // 
            // tb_image_B_status
            // 
            this.tb_image_B_status.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tb_image_B_status.Location = new System.Drawing.Point(119, 99);
            this.tb_image_B_status.Name = "tb_image_B_status";
            this.tb_image_B_status.ReadOnly = true;
            this.tb_image_B_status.Size = new System.Drawing.Size(111, 20);
            this.tb_image_B_status.TabIndex = 2;
            // 
            // tb_image_A_status
            // 
            this.tb_image_A_status.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tb_image_A_status.Location = new System.Drawing.Point(3, 99);
            this.tb_image_A_status.Name = "tb_image_A_status";
            this.tb_image_A_status.ReadOnly = true;
            this.tb_image_A_status.Size = new System.Drawing.Size(110, 20);
            this.tb_image_A_status.TabIndex = 3;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)0));
            this.label4.Location = new System.Drawing.Point(299, 19);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(23, 24);
            this.label4.TabIndex = 5;
            this.label4.Text = "B";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)0));
            this.label3.Location = new System.Drawing.Point(176, 19);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(24, 24);
            this.label3.TabIndex = 4;
            this.label3.Text = "A";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)0));
            this.label2.Location = new System.Drawing.Point(3, 115);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(116, 16);
            this.label2.TabIndex = 1;
            this.label2.Text = "Image Committed:";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)0));
            this.label1.Location = new System.Drawing.Point(6, 61);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(101, 16);
            this.label1.TabIndex = 0;
            this.label1.Text = "Image Running:";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.rtb_reply_code);
            this.groupBox2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox2.Location = new System.Drawing.Point(0, 0);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(241, 190);
            this.groupBox2.TabIndex = 0;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "CDB Reply Code";
            // 
            // rtb_reply_code
            // 
            this.rtb_reply_code.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rtb_reply_code.Location = new System.Drawing.Point(3, 16);
            this.rtb_reply_code.Name = "rtb_reply_code";
            this.rtb_reply_code.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Vertical;
            this.rtb_reply_code.Size = new System.Drawing.Size(235, 171);
            this.rtb_reply_code.TabIndex = 0;
            this.rtb_reply_code.Text = "";
            // 
            // button1
            // 
            this.button1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.button1.Location = new System.Drawing.Point(541, 201);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(94, 39);
            this.button1.TabIndex = 4;
            this.button1.Text = "Clear Display";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // bt_commit_image_B
            // 
            this.bt_commit_image_B.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bt_commit_image_B.Location = new System.Drawing.Point(430, 201);
            this.bt_commit_image_B.Name = "bt_commit_image_B";
            this.bt_commit_image_B.Size = new System.Drawing.Size(94, 39);
            this.bt_commit_image_B.TabIndex = 6;
            this.bt_commit_image_B.Text = "Commit Image B";
            this.bt_commit_image_B.UseVisualStyleBackColor = true;
            this.bt_commit_image_B.Click += new System.EventHandler(this.bt_commit_image_B_Click);
            // 
            // bt_commit_image_A
            // 
            this.bt_commit_image_A.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bt_commit_image_A.Location = new System.Drawing.Point(321, 201);
            this.bt_commit_image_A.Name = "bt_commit_image_A";
            this.bt_commit_image_A.Size = new System.Drawing.Size(94, 39);
            this.bt_commit_image_A.TabIndex = 5;
            this.bt_commit_image_A.Text = "Commit Image A";
            this.bt_commit_image_A.UseVisualStyleBackColor = true;
            this.bt_commit_image_A.Click += new System.EventHandler(this.bt_commit_image_A_Click);
            // 
            // Firmware_Image_Control_CDB
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(637, 246);
            this.Controls.Add(this.bt_commit_image_B);
            this.Controls.Add(this.bt_commit_image_A);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.sc_status);
            this.Controls.Add(this.Bt_run_image_B);
            this.Controls.Add(this.Bt_run_image_A);
            this.Controls.Add(this.Bt_query);
            this.Name = "Firmware_Image_Control_CDB";
            this.Text = "Firmware Image Control";
            this.sc_status.Panel1.ResumeLayout(false);
            this.sc_status.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.sc_status)).EndInit();
            this.sc_status.ResumeLayout(false);
            this.gb_fw_status.ResumeLayout(false);
            this.gb_fw_status.PerformLayout();
            this.tlp_leds.ResumeLayout(false);
            this.tlp_leds.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
