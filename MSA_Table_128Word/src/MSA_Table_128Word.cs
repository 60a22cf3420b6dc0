using System;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using System.Drawing;
using System.ComponentModel;
using eDriver_IO;
using MSA_Table_256Byte;
using System.Media;
using WeifenLuo.WinFormsUI.Docking;

namespace MSA_Table_128Word
{
    public partial class MSA_Table_128Word : TWControl.TWControl
    {
        #region variable
        //define delegate for zoom in/out
        public delegate void ZoomInEvent();
        /// <summary>
        /// Both zoom delegates take no arguments. ZoomIn is raised after ZoomInMode has resized and
        /// floated the control, and ZoomOut after ZoomOutMode has resized it and docked it on the
        /// right.
        /// </summary>
        public delegate void ZoomOutEvent();
        //define info
        public static string Str_Info_Name = "";
        /// <summary>
        /// The Str_Info_* strings are static, so every instance of this control shares them.
        /// ReadXml2 fills them, and HandleInfo splits each one on "---" and reads the same index
        /// from all of them.
        /// </summary>
        public static string Str_Info_Dev = "";
        public static string Str_Info_Comm_Frame = "";
        public static string Str_Info_Attri = "";
        public static string Str_Info_Addr = "";
        public static string Str_Info_Data_Format = "";
        public static string Str_Info_Data_Length = "";
        public static string Str_Info_Delay="";
        /// <summary>
        /// Str_Checksum holds '#'-separated checksum records whose "---" fields are used by
        /// position: 0 is the name, 1 the I2C address, 2 the comm frame, 3 to 5 the start, end and
        /// checksum addresses in "0x" form, and 6 to 10 the lengths and offsets passed to the
        /// driver calls.
        /// </summary>
        public static string Str_Checksum = "";
        //define path
        public string Str_Source_Path = "";
        //define zoom event
        private Point old_location = new Point(0, 0);

        /// <summary>
        /// With 16 columns and 8 rows one table is 128 cells. The buffers, the flat cell indexes
        /// and the format arrays all use int_row*int_column, so changing these values reshapes
        /// every grid and buffer together.
        /// </summary>
        private int int_column = 16;
        /// <summary>
        /// With int_cell_byte at 2, cells are 48 px wide at zoom 1, accept 4 hex digits, hold 4
        /// characters per cell in word mode, and use two slots per cell in ConvertFormat.
        /// </summary>
        private int int_cell_byte = 2; 
        private int int_row = 8;
        /// <summary>
        /// int_base_row is only used by Base_Size, where int_row - int_row/int_base_row gives 7 for
        /// 8 rows and 14 for 16 rows.
        /// </summary>
        private int int_base_row = 8;
        /// <summary>
        /// Every pixel size in the layout is multiplied by this factor. Only the Zoom_Factor setter
        /// changes it, to 1.2 on zoom in and back to 1 on zoom out.
        /// </summary>
        private float flt_zoom_factor = 1;
        /// <summary>
        /// Four info rows of int_info_base_height are reserved below the tables: part number,
        /// serial number, firmware and the button row.
        /// </summary>
        private int int_info_item_num = 4;

        /// <summary>
        /// bl_is_nvr selects word mode. Column headers then count words instead of bytes, reads go
        /// through LoadNVRDatatoTable with two bytes per cell, and ConvertFormat splits each cell
        /// into two byte halves.
        /// </summary>
        private bool bl_is_nvr = true; //NVR or not
        private bool bl_tab_clear = false;

        /// <summary>
        /// Need_Zoom copies this flag to Bt_Zoom.Visible, and CreateInfo applies it once more when
        /// the button is sized.
        /// </summary>
        private bool bl_need_zoom = true; // Zoom in/out  

        /// <summary>
        /// The two base fonts stay at size 8 and are the source for Zoom_Factor. ft is used for
        /// labels, buttons and tabs, ft1 for data cells and the compare controls, and both are
        /// replaced whenever the zoom factor is set.
        /// </summary>
        private Font ft_base = new System.Drawing.Font("Tahoma", 8);
        private Font ft1_base = new System.Drawing.Font("Tahoma", 8);
        private Font ft = new System.Drawing.Font("Tahoma", 8);
        private Font ft1 = new System.Drawing.Font("Tahoma", 8);

        /// <summary>
        /// All sizes below are pixel values at zoom 1. Every layout formula multiplies them by the
        /// zoom factor, while the 2 px overlap between neighboring cells and rows is subtracted
        /// unscaled.
        /// </summary>
        private int int_title_height_comp = 22;
        private int int_title_chk_width = 70;
        private int int_title_bt_width = 120;
        private int int_title_height = 16;
        private int int_hor_tab_height = 22;
        private int int_ver_tab_width = 25;
        private int int_hor_lb_height = 20;
        private int int_ver_lb_width = 24;
        private int int_base_height = 20;
        private int int_base_width = 24;
        private int int_control_base_height = 22;
        private int int_control_base_width = 55;
        private int int_info_base_height = 22;
        private int int_info_lb_width = 90;
        private int int_info_lb_height=18;
        private int int_checksum_width = 85;
        private int int_checksum_height = 22;

        /// <summary>
        /// Bt_Read_Click and ReadInfo write bl_read_success, and RefreshTable checks it between
        /// steps so that it stops after the first failed read.
        /// </summary>
        private bool bl_read_success = true;
        /// <summary>
        /// bl_first_load guards the Load handler so the controls are built once, even if Load is
        /// raised again.
        /// </summary>
        private bool bl_first_load = true;
        /// <summary>
        /// bl_open_compare_buffer follows the Compare check box and makes LoadBuffer show the
        /// compare buffer. bl_view_compare_buffer is set by View Compare Buffer and cleared again
        /// at the end of ViewCompareBuffer, by the part Read button and by the part Clear button.
        /// </summary>
        private bool bl_open_compare_buffer = false;
        private bool bl_view_compare_buffer = false;

        //define read and write buffer
        private byte[] ByteArr_Read;
        /// <summary>
        /// Every write path shares ByteArr_Write and reallocates it to the needed length before
        /// use, so no bytes carry over from one write to the next.
        /// </summary>
        private byte[] ByteArr_Write;
        //define buffer
        private string[,][,] StrArr_Read_Buffer;
        /// <summary>
        /// Both buffers are indexed [part, group] and then [table, cell], where cell is
        /// row*int_column + column. A [part, group] slot stays null until HandleConfigInfo
        /// allocates it for a configured entry.
        /// </summary>
        private string[,][,] StrArr_Read_Compare_Buffer;
        //page control array
        public string[] StrArr_MSA_Table_Config = null;
        /// <summary>
        /// The save/load config is only counted, by CheckIfMatch, against the number of table
        /// names.
        /// </summary>
        private string[] StrArr_Table_Save_Load_Config;

        public string Str_Save_MSA_Table_Path = "";//page save mapping

        /// <summary>
        /// Pl_Table holds the stacked part panels and scrolls when they do not fit its height.
        /// </summary>
        private Panel Pl_Table = new Panel();
        /// <summary>
        /// The arrays below are sized by the part count in CreateMSATable and indexed by part. Each
        /// control's Name holds that part index as text, so the shared handlers can find their
        /// part.
        /// </summary>
        private Label[] Lb_Part_Index;
        private TabControl[] Tab_Tables;
        private TabControl[] Tab_Table_Group; 
        private TabPage[,] Tp_Group;
        /// <summary>
        /// LoadTab rebuilds Tp_Tables per part, so its inner length follows the table list of the
        /// group currently selected in that part.
        /// </summary>
        private TabPage[][] Tp_Tables;
        private Panel[] Pl_Tables;
        private PictureBox[] Pb_Simbol;
        private PictureBox[] Pb_Visual;
        private Button[] Bt_Read;
        private Button[] Bt_Write;
        private Button[] Bt_Save;
        private Button[] Bt_Clear;
        private RadioButton[] Rb_HEX;
        private RadioButton[] Rb_ASC;
        private RadioButton[] Rb_DEC;
        /// <summary>
        /// Lb_Horizontal is [part, column] and Lb_Vertical is [part, row]. In the 8-row layout the
        /// vertical labels carry address digits that WriteSingleData reads back to build cell
        /// addresses.
        /// </summary>
        private Label[,] Lb_Horizontal; //horizental label
        private Label[,] Lb_Vertical; //vertical label

        /// <summary>
        /// The compare controls sit in one group box at the top of the control, above the table
        /// panel.
        /// </summary>
        private GroupBox Grb_Comp_Buf = new GroupBox();
        private Button Bt_Set_Comp_Buf = new Button();
        private Button Bt_View_Comp_Buf = new Button();
        private CheckBox Chk_Comp_Buf = new CheckBox();

        /// <summary>
        /// Tb_Data has one [row, column] grid per part. Each cell's Name "part,row,column" lets the
        /// shared Tb_Data_KeyPress handler locate it.
        /// </summary>
        private TextBox[][,] Tb_Data;

        /// <summary>
        /// The info text boxes keep their read and write parameters in their Name properties, which
        /// HandleInfo fills and SetInfo and ReadInfo split.
        /// </summary>
        private Panel Pl_Info = new Panel();
        private Label Lb_PN = new Label();
        private TextBox Tb_PN = new TextBox();
        private Button Bt_Read_PN = new Button();
        private Button Bt_Set_PN = new Button();
        private Label Lb_SN = new Label();
        private TextBox Tb_SN = new TextBox();
        private Button Bt_Read_SN = new Button();
        private Button Bt_Set_SN = new Button();
        private Label Lb_FW = new Label();
        private TextBox Tb_FW = new TextBox();
        private Button Bt_Read_FW = new Button();
        private Button Bt_Trigger_Flash = new Button();
        private Button Bt_Module_Setup = new Button();
        private Button Bt_Config_Tables = new Button();
        private Button Bt_Zoom = new Button();

        //checksum define
        private GroupBox Grb_Checksum = new GroupBox();
        private Panel Pl_Checksum = new Panel();
        private Label Lb_Checksum_Title = new Label();
        /// <summary>
        /// The checksum arrays are parallel: index i in each refers to the same '#' record of
        /// Str_Checksum. They stay null when no checksum records were loaded, and every checksum
        /// handler checks for that.
        /// </summary>
        private CheckBox[] Chk_Checksum;
        private CheckBox Chk_Checksum_All = new CheckBox();
        private TextBox[] Tb_Addr_Init;
        private TextBox[] Tb_Addr_End;
        private TextBox[] Tb_Addr_Checksum;
        private TextBox[] Tb_Checksum;
        private PictureBox[] Pb_Checksum;
        private Button Bt_Clear_Checksum = new Button();
        private Button Bt_Update = new Button();
        private Button Bt_Calculate = new Button();
        /// <summary>
        /// The mode box decides whether Set Selected Checksum writes the values as they stand
        /// (Manual) or calculates them first (Auto).
        /// </summary>
        private ComboBox Cmb_Checksum_Mode = new ComboBox();

        // module setup file properties
        public string Str_MSA_Table_Dev = "";
        public string Str_MSA_Table_Comm_Frame = "";
        public string Str_MSA_Table_Init_Addr = "";
        public string Str_MSA_Table_Data_Format = "";
        public string Str_MSA_Table_Data_Length = "";
        public string Str_MSA_Table_Name = "";
        public string Str_MSA_Table_Des = "";
        public string Str_MSA_Table_Delay = "";

        //table mapping
        private string[,] part_config=null;
        /// <summary>
        /// table_info_config holds one joined "---" string per table name. HandleTableInfo builds
        /// it, and GetTabpageInfo and GetTabpageTooltip search it by name.
        /// </summary>
        private string[] table_info_config=null;
        /// <summary>
        /// Two parts with four groups each give eight [part, group] slots for the buffers and
        /// part_config, and SetCompareBuffer reads all eight.
        /// </summary>
        private int Int_MSA_Table_Tab_Num = 2;
        private int Int_MSA_Table_Table_Group_Num = 4;

        private SaveFileDialog Sfd = new SaveFileDialog();

        #endregion

        #region function
        public MSA_Table_128Word()
        {
            InitializeComponent();
            // OptimizedDoubleBuffer with AllPaintingInWmPaint paints off-screen in one pass, which
            // reduces flicker when the many child controls are moved during zoom.
            SetStyle(ControlStyles.UserPaint |
                                ControlStyles.ResizeRedraw |
                                ControlStyles.Selectable |
                                ControlStyles.SupportsTransparentBackColor |
                                ControlStyles.AllPaintingInWmPaint |
                                ControlStyles.OptimizedDoubleBuffer,
                                true);
            Disposed += new EventHandler(MSA_Table_128Word_Disposed);

            // Subscribing to the base class I2CChanged event keeps the checksum boxes' tooltip
            // text in step with the global I2C address.
            I2CChanged += new TWControl.TWControl.I2CAddrChangedEvent(MSA_Table_128Word_I2CChanged);
        }

        /// <summary>
        /// Runs when the base class reports a new I2C address. It rebuilds each checksum box's text
        /// from its record, with the record's own address field replaced by the new address.
        /// </summary>
        private void MSA_Table_128Word_I2CChanged()
        {
            // The address is shown as "0x" plus uppercase hex. For example, 80 (0x50) gives
            // "0x50".
            string addr = "0x" + Convert.ToString(I2C_Addr, 16).ToUpper();
            // Chk_Checksum is only created when checksum records were loaded, so this check keeps
            // an address change that comes earlier from indexing a missing array.
            if (Str_Checksum != null && Str_Checksum != "" && Chk_Checksum!=null)
            {
                // Splitting the same Str_Checksum again gives the records in the order used when
                // the boxes were created, so index i still matches box i.
                string[] str_checksum = Str_Checksum.Split('#');
                int len = str_checksum.Length;
                string[] element;
                for (int i = 0; i < len; i++)
                {
                    element = str_checksum[i].Split(new string[1] { "---" }, StringSplitOptions.RemoveEmptyEntries);
                    // The checksum tooltips are rebuilt with the new global I2C address.
                    // Chk_Checksum must be in the same order as the '#' records of Str_Checksum.
                    Chk_Checksum[i].Name = "i2c_addr:" + addr+ "\r\naddr_ini:" + element[3].Trim() + "\r\naddr_end:" + element[4].Trim() + "\r\nchecksum_location:" + element[5].Trim();
                }
            }
 
        }

        //Dispose
        void MSA_Table_128Word_Disposed(object sender, EventArgs e)
        {
            
        }

        //Initial Tabpage
        private void MSA_Table_128Word_Load(object sender, EventArgs e)
        {

            #region Load All Items
           

            // Controls are built only once. Later Load events must not add a second set.
            if (bl_first_load)
            {

                #region Handle Size

                // A 16-row grid shows one table with fixed row labels 00..F0. Other row counts
                // stack Int_MSA_Table_Tab_Num parts, and the row labels come from each table's
                // address.
                if(int_row == 16)
                {
                    // Cells overlap by 2 px, so each extra column adds width*cell_byte - 2. At
                    // zoom 1 with 16 columns of 2 bytes, the width is 15*46 + 48 + 25 + 24 + 5 =
                    // 792.
                    Size = new Size(Convert.ToInt32((int_column - 1) * (int_base_width * flt_zoom_factor * int_cell_byte - 2f) + int_base_width * flt_zoom_factor * int_cell_byte + int_ver_tab_width * flt_zoom_factor + int_ver_lb_width * flt_zoom_factor + 5),
                                                Convert.ToInt32((int_row - 1) * (int_base_height * flt_zoom_factor - 2f) + int_base_height * flt_zoom_factor + int_hor_tab_height * flt_zoom_factor + int_hor_lb_height * flt_zoom_factor + int_title_height * flt_zoom_factor + int_title_height_comp * flt_zoom_factor + int_control_base_height * flt_zoom_factor + 15+int_info_base_height*flt_zoom_factor*int_info_item_num)); 
                }
                else
                {
                    // With 8 rows, all part panels are stacked. At zoom 1 each part needs 7*18 +
                    // 20 + 22 + 20 + 16 + 22 + 22 + 5 = 253. Two parts give 506, plus 4 info rows
                    // of 22 gives 594.
                    Size = new Size(Convert.ToInt32((int_column - 1) * (int_base_width * flt_zoom_factor * int_cell_byte - 2f) + int_base_width * flt_zoom_factor * int_cell_byte + int_ver_tab_width * flt_zoom_factor + int_ver_lb_width * flt_zoom_factor + 5),
                                                Convert.ToInt32(((int_row - 1) * (int_base_height * flt_zoom_factor - 2f) + int_base_height * flt_zoom_factor + int_hor_tab_height * flt_zoom_factor + int_hor_lb_height * flt_zoom_factor + int_title_height * flt_zoom_factor + int_title_height_comp * flt_zoom_factor + int_control_base_height * flt_zoom_factor + 5) * Int_MSA_Table_Tab_Num
                                                + int_info_base_height*flt_zoom_factor*int_info_item_num));
                }
                #endregion

                #region Compare_Buffer Load

                // AutoScroll lets the control scroll when its host is smaller than the Size
                // computed above.
                BackColor = Color.White;
                AutoScroll = true;

                Grb_Comp_Buf.BackColor = Color.White;
                Grb_Comp_Buf.Text = "";
                // The compare group is as wide as the control minus 5 px and, at zoom 1, 34 px
                // high (22 + 12).
                Grb_Comp_Buf.Size = new Size(Convert.ToInt32(Width - 5), Convert.ToInt32(int_title_height_comp * flt_zoom_factor + 12));
                Grb_Comp_Buf.Location = new Point(2, 0);
                Controls.Add(Grb_Comp_Buf);

                // The check box only sets bl_open_compare_buffer through its click handler. The
                // grid changes on the next LoadBuffer.
                Chk_Comp_Buf.BackColor = Color.White;
                Chk_Comp_Buf.Font = ft1;
                Chk_Comp_Buf.Text = "Compare";
                Chk_Comp_Buf.Size = new Size(Convert.ToInt32(int_title_chk_width * flt_zoom_factor), Convert.ToInt32(int_title_height_comp * flt_zoom_factor));
                Chk_Comp_Buf.Location = new Point(5, 8);
                Grb_Comp_Buf.Controls.Add(Chk_Comp_Buf);
                // Chk_Comp_Buf keeps its field-initialized instance, so this handler is attached
                // to the same object that ResizeTables later moves.
                Chk_Comp_Buf.Click += new EventHandler(Chk_Comp_Buf_Click);

                // A new button replaces the one from the field initializer, and the click handler
                // is attached to this new instance.
                Bt_View_Comp_Buf = new Button();
                Bt_View_Comp_Buf.BackColor = Color.White;
                Bt_View_Comp_Buf.Font = ft1;
                Bt_View_Comp_Buf.Text = "View Compare Buffer";
                Bt_View_Comp_Buf.Size = new Size(Convert.ToInt32(int_title_bt_width * flt_zoom_factor), Convert.ToInt32(int_title_height_comp * flt_zoom_factor));
                // The buttons are right-aligned inside the group. With a 792 px control the group
                // is 787 px wide, so View sits at x = 662, and Set, placed to its left, at x =
                // 542.
                Bt_View_Comp_Buf.Location = new Point(Convert.ToInt32(Grb_Comp_Buf.Width-5) - Bt_View_Comp_Buf.Width, 10);
                Grb_Comp_Buf.Controls.Add(Bt_View_Comp_Buf);
                Bt_View_Comp_Buf.Click += new EventHandler(Bt_View_Comp_Buf_Click);

                Bt_Set_Comp_Buf = new Button();
                Bt_Set_Comp_Buf.BackColor = Color.White;
                Bt_Set_Comp_Buf.Font = ft1;
                Bt_Set_Comp_Buf.Text = "Set Compare Buffer";
                Bt_Set_Comp_Buf.Size = new Size(Convert.ToInt32(int_title_bt_width * flt_zoom_factor), Convert.ToInt32(int_title_height_comp * flt_zoom_factor));
                Bt_Set_Comp_Buf.Location = new Point(Bt_View_Comp_Buf.Left - Bt_Set_Comp_Buf.Width, 10);
                Grb_Comp_Buf.Controls.Add(Bt_Set_Comp_Buf);
                Bt_Set_Comp_Buf.Click += new EventHandler(Bt_Set_Comp_Buf_Click);


                #endregion

                #region Table Load

                // The table panel holds every part panel and scrolls on its own when they do not
                // fit.
                Pl_Table.BackColor = Color.White;
                Pl_Table.AutoScroll = true;
                if(int_row == 16)
                {
                    // One 16-row part at zoom 1 is 15*18 + 20 + 22 + 20 + 16 + 22 + 5 = 375 px
                    // high. This height leaves out the compare header row that the control's Size
                    // includes.
                    Pl_Table.Size = new Size(Convert.ToInt32(Width - 5), Convert.ToInt32((int_row - 1) * (int_base_height * flt_zoom_factor - 2f) + int_base_height * flt_zoom_factor + int_hor_tab_height * flt_zoom_factor + int_hor_lb_height * flt_zoom_factor + int_title_height * flt_zoom_factor + int_control_base_height * flt_zoom_factor + 5));
                }
                else
                {
                    // For stacked 8-row parts each part takes 7*18 + 20 + 22 + 20 + 16 + 22 + 5 =
                    // 231 px, so two parts give 462.
                    Pl_Table.Size = new Size(Convert.ToInt32(Width - 5), Convert.ToInt32(((int_row - 1) * (int_base_height * flt_zoom_factor - 2f) + int_base_height * flt_zoom_factor + int_hor_tab_height * flt_zoom_factor + int_hor_lb_height * flt_zoom_factor + int_title_height * flt_zoom_factor + int_control_base_height * flt_zoom_factor + 5)*Int_MSA_Table_Tab_Num));
                }
                // At zoom 1 the table panel starts at y = 37, just below the 34 px compare group.
                Pl_Table.Location = new Point(2, Convert.ToInt32(int_title_height_comp * flt_zoom_factor + 15));
                // The panel is added before CreateMSATable runs, which sizes the part panels from
                // Pl_Table.Width.
                Controls.Add(Pl_Table);

                // CreateMSATable makes the part panels, symbol boxes and tab controls that
                // CreateTabpage positions its labels and cells against.
                CreateMSATable(Int_MSA_Table_Tab_Num);
                CreateTabpage(Int_MSA_Table_Tab_Num,int_row,int_column,int_cell_byte);
                // CreateGroup fills each part's left tab strip with the group pages whose indexes
                // select part_config entries.
                CreateGroup(Int_MSA_Table_Tab_Num,Int_MSA_Table_Table_Group_Num);
                // CreateBuffer must run before HandleConfigInfo, which writes the inner arrays
                // into the [part, group] slots made here.
                CreateBuffer(Int_MSA_Table_Tab_Num,Int_MSA_Table_Table_Group_Num);

                #endregion

                #region Managment Panel

                GroupBox Grb = new GroupBox();
                Grb.BackColor = Color.White;
                Grb.Text = "";
                Grb.Size = new Size(Convert.ToInt32(Width - 5), Convert.ToInt32(int_info_base_height * flt_zoom_factor * int_info_item_num + 12));
                // The info group starts 8 px above the table panel's bottom, so the two overlap
                // slightly.
                Grb.Location = new Point(2, Pl_Table.Bottom-8);
                Controls.Add(Grb);

                Pl_Info.BackColor = Color.White;
                // Pl_Info must be sized before CreateInfo runs, because CreateInfo derives the
                // width of the text boxes from Pl_Info.Width.
                Pl_Info.Size = new Size(Convert.ToInt32(Width - 10), Convert.ToInt32(int_info_base_height * flt_zoom_factor * int_info_item_num));
                Pl_Info.AutoScroll = true;
                Pl_Info.Location = new Point(2, 8);
                // The info panel sits 8 px inside the group box, below the group's top edge.
                Grb.Controls.Add(Pl_Info);

                // CreateInfo only builds and places controls. Their Name parameters come later
                // from HandleInfo, once the info XML has been read.
                CreateInfo();

                #endregion

                #region Handle if Xml and MSA_Config.ini exist
                //handle mapping
                if (Cls_ReadTableXmlFile.ReadXml(Str_Source_Path, "MSA") == 1)
                {
                    // Only a return of 1 counts as success. The eight lists are kept as raw
                    // "---"-joined strings and split later by HandleTableInfo and
                    // GetTabpageTooltip.
                    Str_MSA_Table_Dev = Cls_ReadTableXmlFile.Str_Table_Dev;
                    Str_MSA_Table_Comm_Frame = Cls_ReadTableXmlFile.Str_Table_Comm_Frame;
                    Str_MSA_Table_Init_Addr = Cls_ReadTableXmlFile.Str_Table_Addr;
                    Str_MSA_Table_Data_Length = Cls_ReadTableXmlFile.Str_Table_Data_Length;
                    Str_MSA_Table_Data_Format = Cls_ReadTableXmlFile.Str_Table_Data_Format;
                    Str_MSA_Table_Name = Cls_ReadTableXmlFile.Str_Table_Name;
                    Str_MSA_Table_Des = Cls_ReadTableXmlFile.Str_Table_Description;
                    Str_MSA_Table_Delay = Cls_ReadTableXmlFile.Str_Table_Delay;

                    // The config file is only read after the XML has loaded, because the config
                    // entries name tables defined there.
                    if (Cls_ReadTableXmlFile.Read_Table_Config_ini(Str_Source_Path, "MSA") == 1)
                    {
                        // Each '#' entry of the config describes one [part, group] slot, and
                        // HandleConfigInfo parses it.
                        StrArr_MSA_Table_Config = Cls_ReadTableXmlFile.Str_Table_Config.Split('#');
                        // The save/load config is kept for CheckIfMatch and is not otherwise used
                        // while loading.
                        StrArr_Table_Save_Load_Config = Cls_ReadTableXmlFile.Str_Table_Save_Load_Config.Split('#');

                        // When ReadXml2 does not return 1, the static info strings keep whatever
                        // they held before.
                        if (Cls_ReadTableXmlFile.ReadXml2(Str_Source_Path, "MSA") == 1)
                        {
                            Str_Info_Name = Cls_ReadTableXmlFile.Str_Info_Name;
                            Str_Info_Dev = Cls_ReadTableXmlFile.Str_Info_Dev;
                            Str_Info_Comm_Frame = Cls_ReadTableXmlFile.Str_Info_Comm_Frame;
                            Str_Info_Attri = Cls_ReadTableXmlFile.Str_Info_Attri;
                            Str_Info_Addr = Cls_ReadTableXmlFile.Str_Info_Addr;
                            Str_Info_Data_Format = Cls_ReadTableXmlFile.Str_Info_Data_Format;
                            Str_Info_Data_Length = Cls_ReadTableXmlFile.Str_Info_Data_Length;
                            Str_Info_Delay = Cls_ReadTableXmlFile.Str_Info_Delay;
                        }

                        // Any exception in these three steps skips the steps after it and shows
                        // the message, so a failure in HandleTableInfo leaves part_config null and
                        // the grids empty. An empty info string splits into no entries, so
                        // HandleInfo's index reads also end up here.
                        try
                        {
                            // HandleTableInfo must come first, since HandleConfigInfo calls
                            // LoadTab, which looks up table_info_config through GetTabpageInfo.
                            HandleTableInfo();
                            // This allocates the buffers for each configured slot and loads group
                            // 0 of every part into its grid.
                            HandleConfigInfo(Int_MSA_Table_Tab_Num,Int_MSA_Table_Table_Group_Num, StrArr_MSA_Table_Config);
                            // HandleInfo runs last, so the table grids are already loaded even if
                            // the info lists do not match.
                            HandleInfo();
                        }
                        catch
                        {
                            // One message covers every failure in the block, whether it came from
                            // the XML lists, the config entries or the info lists.
                            MessageBox.Show("Load Table Configuration Error\r\nPlease Check if '\\MSA_Config.ini' matches '\\MSAl_Table.xml' ", "Load Warning", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        }
                    }
                }
                #endregion

                #region Checksum

                // Checksum records are read separately from the table XML and the config, so the
                // checksum panel is built even when those did not load.
                if (Cls_ReadTableXmlFile.ReadChecksum("MSA") == 1)
                {
                    // The static Str_Checksum is also read by the I2C change handler, which
                    // rebuilds the tooltip text from it.
                    Str_Checksum = Cls_ReadTableXmlFile.Str_Checksum;
                    // A missing or empty checksum string leaves the panel unbuilt, and the control
                    // keeps the size computed at the top of Load.
                    if (Str_Checksum != null && Str_Checksum != "")
                    {
                        // Each '#' record becomes one checksum row, so total_num is also the
                        // length of every checksum control array.
                        string[] checksum_info = Str_Checksum.Split('#');
                        int total_num = checksum_info.Length;

                        Grb_Checksum.BackColor = Color.White;
                        Grb_Checksum.Text = "Checksum (HEX)";
                        Grb_Checksum.ForeColor = Color.Black;
                        // The group title uses a bold copy of ft1, so it follows the zoom factor
                        // in effect at load time.
                        Grb_Checksum.Font = new Font(ft1.Name, ft1.Size, FontStyle.Bold);
                        // The height leaves room for the header, one row per record and the button
                        // row.
                        Grb_Checksum.Size = new Size(Convert.ToInt32(Width - 5), Convert.ToInt32(int_info_base_height * flt_zoom_factor * (total_num + 2) + 22));
                        // The checksum group sits below the info group. The control is resized
                        // again to end at its bottom.
                        Grb_Checksum.Location = new Point(2, Grb.Bottom);
                        // The group is added after the info group, and BringToFront keeps it above
                        // any control it overlaps.
                        Controls.Add(Grb_Checksum);
                        Grb_Checksum.BringToFront();

                        // In the 16-row layout the width leaves out the vertical tab width.
                        if (int_row == 16)
                        {
                            Size = new Size(Convert.ToInt32((int_column - 1) * (int_base_width * flt_zoom_factor * int_cell_byte - 2f) + int_base_width * flt_zoom_factor * int_cell_byte + int_ver_lb_width * flt_zoom_factor + 5),
                                                                    Grb_Checksum.Top + Grb_Checksum.Height);
                        }
                        else
                        {
                            Size = new Size(Convert.ToInt32((int_column - 1) * (int_base_width * flt_zoom_factor * int_cell_byte - 2f) + int_base_width * flt_zoom_factor * int_cell_byte + int_ver_tab_width * flt_zoom_factor + int_ver_lb_width * flt_zoom_factor + 5),
                                                                     Grb_Checksum.Top + Grb_Checksum.Height);
                        }

                        // A fresh check box replaces the field-initialized one. Its Click sets
                        // every row to its state through Chk_Checksum_All_Click.
                        Chk_Checksum_All = new CheckBox();
                        Chk_Checksum_All.BackColor = Color.White;
                        Chk_Checksum_All.Font = ft;
                        Chk_Checksum_All.Text = "Name";
                        Chk_Checksum_All.Size = new Size(Convert.ToInt32(int_checksum_width * flt_zoom_factor), Convert.ToInt32(int_checksum_height * flt_zoom_factor));
                        // The check box doubles as the Name column header at the left of the
                        // header row.
                        Chk_Checksum_All.Location = new Point(5, 15);
                        Grb_Checksum.Controls.Add(Chk_Checksum_All);
                        Chk_Checksum_All.Click += new EventHandler(Chk_Checksum_All_Click);

                        // The header labels are laid out left to right from tps, each 2 px right
                        // of the previous one. Their widths (85, 85, 85, 85, 40, 38) match the row
                        // boxes, so each header stands above its column.
                        int tps = Chk_Checksum_All.Right;
                        Label lb = new Label();
                        lb = new Label();
                        lb.BackColor = Color.White;
                        lb.TextAlign = ContentAlignment.TopCenter;
                        lb.Text = "Start_Addr";
                        lb.Font = ft;
                        lb.Size = new Size(Convert.ToInt32(int_checksum_width * flt_zoom_factor), Convert.ToInt32(int_checksum_height * flt_zoom_factor));
                        lb.Location = new Point(tps + 2, 18);
                        Grb_Checksum.Controls.Add(lb);

                        tps = lb.Right;
                        lb = new Label();
                        lb.BackColor = Color.White;
                        lb.TextAlign = ContentAlignment.TopCenter;
                        lb.Text = "End_Addr";
                        lb.Font = ft;
                        lb.Size = new Size(Convert.ToInt32(int_checksum_width * flt_zoom_factor), Convert.ToInt32(int_checksum_height * flt_zoom_factor));
                        lb.Location = new Point(tps + 2, 18);
                        Grb_Checksum.Controls.Add(lb);

                        tps = lb.Right;
                        lb = new Label();
                        lb.BackColor = Color.White;
                        lb.TextAlign = ContentAlignment.TopCenter;
                        lb.Text = "Checksum_Addr";
                        lb.Font = ft;
                        lb.Size = new Size(Convert.ToInt32(int_checksum_width * flt_zoom_factor), Convert.ToInt32(int_checksum_height * flt_zoom_factor));
                        lb.Location = new Point(tps + 2, 18);
                        Grb_Checksum.Controls.Add(lb);

                        tps = lb.Right;
                        lb = new Label();
                        lb.BackColor = Color.White;
                        lb.TextAlign = ContentAlignment.TopCenter;
                        lb.Text = "Value";
                        lb.Font = ft;
                        // The Value and Status headers are narrower, 40 and 38 px, matching the
                        // value box and the status picture.
                        lb.Size = new Size(Convert.ToInt32(40 * flt_zoom_factor), Convert.ToInt32(int_checksum_height * flt_zoom_factor));
                        lb.Location = new Point(tps + 2, 18);
                        Grb_Checksum.Controls.Add(lb);

                        tps = lb.Right;
                        lb = new Label();
                        lb.BackColor = Color.White;
                        lb.TextAlign = ContentAlignment.TopCenter;
                        lb.Text = "Status";
                        lb.Font = ft;
                        lb.Size = new Size(Convert.ToInt32(38 * flt_zoom_factor), Convert.ToInt32(int_checksum_height * flt_zoom_factor));
                        lb.Location = new Point(tps + 2, 18);
                        Grb_Checksum.Controls.Add(lb);


                        // The note label is right-aligned in the group at 205 by 85 px. It shows
                        // how an address is typed into the boxes: four hex digits, with page and
                        // offset joined for I2C and the full address for MDIO.
                        lb = new Label();
                        lb.BackColor = Color.Gainsboro;
                        lb.ForeColor = Color.Black;
                        lb.Font = ft;
                        lb.Size = new Size(Convert.ToInt32(205 * flt_zoom_factor), Convert.ToInt32(85 * flt_zoom_factor));
                        lb.Location = new Point(Grb_Checksum.Width - 5 - lb.Width, 18);
                        lb.Text = "Note: \r\n   I2C:   (MSA) page:offset = 0x01:0x7E\r\n             (GUI)  input = 017E\r\n\r\n   MDIO:(MSA)  addr = 0x807E\r\n             (GUI)  input = 807E";
                        Grb_Checksum.Controls.Add(lb);

                        #region build checksum 

                        string[] sep = new string[1] { "---" };
                        // The six arrays are allocated together with one slot per record, so index
                        // i ties a check box, three address boxes, a value box and a status
                        // picture to record i.
                        Chk_Checksum = new CheckBox[total_num];
                        Tb_Addr_Init = new TextBox[total_num];
                        Tb_Addr_End = new TextBox[total_num];
                        Tb_Addr_Checksum = new TextBox[total_num];
                        Tb_Checksum = new TextBox[total_num];
                        Pb_Checksum = new PictureBox[total_num];

                        for (int i = 0; i < total_num; i++)
                        {
                            // RemoveEmptyEntries drops an empty field between two separators and
                            // shifts the fields after it, so every record needs all of its fields
                            // filled.
                            string[] str = checksum_info[i].Split(sep, StringSplitOptions.RemoveEmptyEntries);
                            Chk_Checksum[i] = new CheckBox();
                            Chk_Checksum[i].BackColor = Color.White;
                            Chk_Checksum[i].Font = ft;
                            // The row label is the record's first field, trimmed.
                            Chk_Checksum[i].Text = str[0].Trim();
                            // The tooltip text repeats the record's address fields. Fields 3 to 5
                            // must be "0x"-prefixed, because the address boxes take the part after
                            // 'x'.
                            Chk_Checksum[i].Name = "i2c_addr:" + str[1].Trim() + "\r\naddr_ini:" + str[3].Trim() + "\r\naddr_end:" + str[4].Trim() + "\r\nchecksum_location:" + str[5].Trim();
                            // Every row box has the same 85 by 22 px size at zoom 1 as the header
                            // labels above.
                            Chk_Checksum[i].Size = new Size(Convert.ToInt32(int_checksum_width * flt_zoom_factor), Convert.ToInt32(int_checksum_height * flt_zoom_factor));
                            // Rows are spaced by the unscaled info height, so rows do not stretch
                            // with zoom.
                            Chk_Checksum[i].Location = new Point(5, Chk_Checksum_All.Bottom + i * int_info_base_height);
                            Grb_Checksum.Controls.Add(Chk_Checksum[i]);
                            // Hover and leave update the tooltip text from the Name set above.
                            // Click also recounts the checked rows to update the all box.
                            Chk_Checksum[i].MouseHover += new EventHandler(Chk_Checksum_MouseHover);
                            Chk_Checksum[i].MouseLeave += new EventHandler(Chk_Checksum_MouseLeave);
                            Chk_Checksum[i].Click += new EventHandler(Chk_Checksum_Click);
                            // BringToFront keeps each row's controls above the note label, which
                            // covers the right part of the group.
                            Chk_Checksum[i].BringToFront();

                            Tb_Addr_Init[i] = new TextBox();
                            // The address boxes start disabled, so their text comes from the
                            // record. Their KeyPress handler applies the same hex filter as the
                            // value box.
                            Tb_Addr_Init[i].Enabled = false;
                            Tb_Addr_Init[i].CharacterCasing = CharacterCasing.Upper ;
                            Tb_Addr_Init[i].TextAlign = HorizontalAlignment.Center;
                            Tb_Addr_Init[i].BackColor = Color.White;
                            Tb_Addr_Init[i].Font = ft;
                            // Split('x')[1] requires the field to contain an 'x', as in "0x017E".
                            // Only the part after it is shown.
                            Tb_Addr_Init[i].Text = str[3].Trim().Split('x')[1];
                            // The boxes get the same size as the check box, so each row lines up
                            // under the headers.
                            Tb_Addr_Init[i].Size = new Size(Convert.ToInt32(int_checksum_width * flt_zoom_factor), Convert.ToInt32(int_checksum_height * flt_zoom_factor));
                            // Each box sits 2 px right of the previous one, on the row of its
                            // check box.
                            Tb_Addr_Init[i].Location = new Point(Chk_Checksum[i].Right + 2, Chk_Checksum[i].Top);
                            Grb_Checksum.Controls.Add(Tb_Addr_Init[i]);
                            Tb_Addr_Init[i].KeyPress += new KeyPressEventHandler(Tb_Checksum_KeyPress);
                            Tb_Addr_Init[i].BringToFront();

                            Tb_Addr_End[i] = new TextBox();
                            Tb_Addr_End[i].Enabled = false;
                            Tb_Addr_End[i].CharacterCasing = CharacterCasing.Upper;
                            Tb_Addr_End[i].TextAlign = HorizontalAlignment.Center;
                            Tb_Addr_End[i].BackColor = Color.White;
                            Tb_Addr_End[i].Font = ft;
                            Tb_Addr_End[i].Text = str[4].Trim().Split('x')[1];
                            Tb_Addr_End[i].Size = new Size(Convert.ToInt32(int_checksum_width * flt_zoom_factor), Convert.ToInt32(int_checksum_height * flt_zoom_factor));
                            Tb_Addr_End[i].Location = new Point(Tb_Addr_Init[i].Right + 2, Tb_Addr_Init[i].Top);
                            Grb_Checksum.Controls.Add(Tb_Addr_End[i]);
                            Tb_Addr_End[i].KeyPress += new KeyPressEventHandler(Tb_Checksum_KeyPress);
                            Tb_Addr_End[i].BringToFront();

                            Tb_Addr_Checksum[i] = new TextBox();
                            Tb_Addr_Checksum[i].Enabled = false;
                            Tb_Addr_Checksum[i].CharacterCasing = CharacterCasing.Upper;
                            Tb_Addr_Checksum[i].TextAlign = HorizontalAlignment.Center;
                            Tb_Addr_Checksum[i].BackColor = Color.White;
                            Tb_Addr_Checksum[i].Font = ft;
                            // The checksum address box drops the "0x" prefix the same way, and
                            // SetChecksum parses what remains as hex.
                            Tb_Addr_Checksum[i].Text = str[5].Trim().Split('x')[1];
                            Tb_Addr_Checksum[i].Size = new Size(Convert.ToInt32(int_checksum_width * flt_zoom_factor), Convert.ToInt32(int_checksum_height * flt_zoom_factor));
                            Tb_Addr_Checksum[i].Location = new Point(Tb_Addr_End[i].Right + 2, Tb_Addr_End[i].Top);
                            Grb_Checksum.Controls.Add(Tb_Addr_Checksum[i]);
                            Tb_Addr_Checksum[i].KeyPress += new KeyPressEventHandler(Tb_Checksum_KeyPress);
                            Tb_Addr_Checksum[i].BringToFront();

                            Tb_Checksum[i] = new TextBox();
                            // The value box starts empty on Lavender. CalculateChecksum fills it
                            // and colors it LightSalmon on a mismatch, and SetChecksum colors it
                            // Gold after a successful write.
                            Tb_Checksum[i].Enabled = false;
                            Tb_Checksum[i].CharacterCasing = CharacterCasing.Upper;
                            Tb_Checksum[i].TextAlign = HorizontalAlignment.Center;
                            Tb_Checksum[i].BackColor = Color.Lavender;
                            Tb_Checksum[i].Font = ft;
                            Tb_Checksum[i].Text = "";
                            // The whole checksum record is kept in Name. Fields 1, 2 and 6 to 10
                            // of it are read back when calculating and writing.
                            Tb_Checksum[i].Name = checksum_info[i].Trim();
                            Tb_Checksum[i].Size = new Size(Convert.ToInt32(40 * flt_zoom_factor), Convert.ToInt32(int_checksum_height * flt_zoom_factor));
                            Tb_Checksum[i].Location = new Point(Tb_Addr_Checksum[i].Right + 2, Tb_Addr_Checksum[i].Top);
                            Grb_Checksum.Controls.Add(Tb_Checksum[i]);
                            // The value box shares the hex key filter, which drops any key that is
                            // not a hex digit.
                            Tb_Checksum[i].KeyPress += new KeyPressEventHandler(Tb_Checksum_KeyPress);
                            Tb_Checksum[i].BringToFront() ;

                            // SetChecksum puts a Pass or Fail image in the status picture, and
                            // ClearStatus and the Clear button empty it.
                            Pb_Checksum[i] = new PictureBox();
                            Pb_Checksum[i].BackColor = Color.White;
                            Pb_Checksum[i].Size = new Size(Convert.ToInt32(38 * flt_zoom_factor), Convert.ToInt32(15 * flt_zoom_factor));
                            Pb_Checksum[i].SizeMode = PictureBoxSizeMode.CenterImage;
                            Pb_Checksum[i].Location = new Point(Tb_Checksum[i].Right + 2, Tb_Addr_Checksum[i].Top);
                            Grb_Checksum.Controls.Add(Pb_Checksum[i]);
                            Pb_Checksum[i].BringToFront();

                        }

                        #endregion

                        #region Button

                        // The three buttons are 155 px wide and line up right to left along the
                        // group's bottom edge: Clear, then Set Selected Checksum, then Calculate
                        // Selected Checksum.
                        Bt_Clear_Checksum.BackColor = Color.White;
                        Bt_Clear_Checksum.Font = ft;
                        Bt_Clear_Checksum.Size = new Size(Convert.ToInt32(155 * flt_zoom_factor), Convert.ToInt32(int_info_base_height * flt_zoom_factor));
                        Bt_Clear_Checksum.Text = "Clear";
                        // Clear is placed from the group's final height, so it stays at the bottom
                        // however many records there are.
                        Bt_Clear_Checksum.Location = new Point(Grb_Checksum.Width - 5 - Bt_Clear_Checksum.Width, Grb_Checksum.Height - Bt_Clear_Checksum.Height - 5);
                        Grb_Checksum.Controls.Add(Bt_Clear_Checksum);
                        Bt_Clear_Checksum.Click += new EventHandler(Bt_Clear_Checksum_Click);
                        Bt_Clear_Checksum.BringToFront();

                        Bt_Update.BackColor = Color.White;
                        Bt_Update.Font = ft;
                        Bt_Update.Size = new Size(Convert.ToInt32(155 * flt_zoom_factor), Convert.ToInt32(int_info_base_height * flt_zoom_factor));
                        Bt_Update.Text = "Set Selected Checksum";
                        // Set sits directly left of Clear, with no gap.
                        Bt_Update.Location = new Point(Bt_Clear_Checksum.Left - Bt_Update.Width, Grb_Checksum.Height - Bt_Update.Height - 5);
                        Grb_Checksum.Controls.Add(Bt_Update);
                        Bt_Update.Click += new EventHandler(Bt_Update_Click);

                        Bt_Calculate.BackColor = Color.White;
                        Bt_Calculate.Font = ft;
                        Bt_Calculate.Size = new Size(Convert.ToInt32(155 * flt_zoom_factor), Convert.ToInt32(int_info_base_height * flt_zoom_factor));
                        Bt_Calculate.Text = "Calculate Selected Checksum";
                        // Calculate is placed left of Set. Auto mode disables it, since Set then
                        // calculates first.
                        Bt_Calculate.Location = new Point(Bt_Update.Left - Bt_Calculate.Width, Grb_Checksum.Height - Bt_Calculate.Height - 5);
                        Grb_Checksum.Controls.Add(Bt_Calculate);
                        Bt_Calculate.Click += new EventHandler(Bt_Calculate_Click);

                        Lb_Checksum_Title = new Label();
                        Lb_Checksum_Title.BackColor = Color.White;
                        Lb_Checksum_Title.Text = "Update Mode";
                        Lb_Checksum_Title.Font = ft;
                        Lb_Checksum_Title.Size = new Size(75, 22);
                        // The label is placed 4 px lower than the combo box beside it, which lines
                        // up their text.
                        Lb_Checksum_Title.Location = new Point(3, Grb_Checksum.Height - 22 - 5 + 4);
                        Grb_Checksum.Controls.Add(Lb_Checksum_Title);

                        Cmb_Checksum_Mode.BackColor = Color.White;
                        Cmb_Checksum_Mode.Font = ft;
                        Cmb_Checksum_Mode.DropDownStyle = ComboBoxStyle.DropDownList;
                        // Manual is selected by default. SelectionChangeCommitted is raised only
                        // for user changes, so setting SelectedIndex here does not run the
                        // handler.
                        Cmb_Checksum_Mode.Items.Add("Manual");
                        Cmb_Checksum_Mode.Items.Add("Auto");
                        Cmb_Checksum_Mode.SelectedIndex = 0;
                        Cmb_Checksum_Mode.Size = new Size(65, 22);
                        Cmb_Checksum_Mode.Location = new Point(Lb_Checksum_Title.Right, Grb_Checksum.Height - 22 - 5);
                        // The handler switches Bt_Calculate on or off and clears the status of
                        // checked rows.
                        Cmb_Checksum_Mode.SelectionChangeCommitted += new EventHandler(Cmb_Checksum_Mode_SelectionChangeCommitted);
                        Grb_Checksum.Controls.Add(Cmb_Checksum_Mode);

                        #endregion

                    }

                }
                #endregion

                // The flag is cleared only after every step above has run.
                bl_first_load = false;              
            }
            #endregion
            
        }

        #region Zoom Function

        [Browsable(true), Category("MSA Tables"), Description("Zoom Factor")]
        public float Zoom_Factor
        {
            get
            {
                // The getter returns the stored factor without any layout work.
                return flt_zoom_factor;
            }
            set
            {
                
                // The setter stores any value it is given. A factor of 1.2 turns the size 8 base
                // fonts into 9.6.
                flt_zoom_factor = value ;
                float temp= ft_base.Size * flt_zoom_factor;
                // Only the fonts are rebuilt here. Controls keep their sizes until ResizeTables
                // runs with the new factor.
                ft = new Font("Tahoma", temp);

                temp = ft1_base.Size * flt_zoom_factor;
                // ft1 is rebuilt the same way from ft1_base, so cells and compare controls scale
                // with the labels.
                ft1 = new Font("Tahoma", temp);
            }
        }

        [Browsable(true), Category("MSA Tables"), Description("Base Size")]
        public Size Base_Size
        {
            get 
            {
                // Base_Size recomputes the size for the current factor without changing the
                // control. At zoom 1 with 8 rows it gives 792 by 595: (7*18 + 40 + 22 + 20 + 16 +
                // 22 + 5) * 2 + 88 + 5. With 16 rows the height is 470.
                if(int_row == 16)
                {
                     // The width is the same expression used everywhere: 15 steps of 46 px plus
                     // one 48 px cell, then the tab strip, the row labels and 5 px, which is 792
                     // at zoom 1.
                     return new Size(Convert.ToInt32((int_column - 1) * (int_base_width * flt_zoom_factor * int_cell_byte - 2f) + int_base_width * flt_zoom_factor * int_cell_byte + int_ver_tab_width * flt_zoom_factor + int_ver_lb_width * flt_zoom_factor + 5f),
                    Convert.ToInt32((int_row - int_row / int_base_row) * (int_base_height * flt_zoom_factor - 2f) + int_base_height * flt_zoom_factor * 2f + int_hor_tab_height * flt_zoom_factor + int_hor_lb_height * flt_zoom_factor + int_title_height * flt_zoom_factor + int_control_base_height * flt_zoom_factor + 5
                    + int_info_base_height * flt_zoom_factor * int_info_item_num + 5));
                }
                else
                {
                     return new Size(Convert.ToInt32((int_column - 1) * (int_base_width * flt_zoom_factor * int_cell_byte - 2f) + int_base_width * flt_zoom_factor * int_cell_byte + int_ver_tab_width * flt_zoom_factor + int_ver_lb_width * flt_zoom_factor + 5f),
                                                Convert.ToInt32(((int_row - int_row / int_base_row) * (int_base_height * flt_zoom_factor - 2f) + int_base_height * flt_zoom_factor * 2f + int_hor_tab_height * flt_zoom_factor + int_hor_lb_height * flt_zoom_factor + int_title_height * flt_zoom_factor + int_control_base_height * flt_zoom_factor + 5)*2
                                                + int_info_base_height * flt_zoom_factor * int_info_item_num+5)); 
                }              
           }
        }

        [Browsable(true), Category("MSA Tables"), Description("if Table is NVR Table (word style)")]
        public bool Is_NVR
        {
            get
            {
                // The getter only reports the flag. Changing it after Load does not rebuild the
                // column headers or the buffers.
                return bl_is_nvr;
            }
            set
            {
                // CreateTabpage reads bl_is_nvr to build the column headers, so it must be set
                // before Load for the headers to match. ConvertFormat and ReadPageData read it on
                // every call.
                bl_is_nvr = value;
            }
        }

        [Browsable(true), Category("MSA Tables"), Description("if need Zoom In/Out Button ")]
        public bool Need_Zoom
        {
            get
            {
                return bl_need_zoom;
            }
            set
            {
                bl_need_zoom = value;
                // Bt_Zoom exists from its field initializer, so this setter works both before and
                // after Load.
                Bt_Zoom.Visible = bl_need_zoom;
            }
        }

        #endregion
       
        #region TabControl

        private void CreateMSATable(int tab_num)
        {
            // Every per-part array is replaced, so calling this again drops the references to the
            // old controls.
            Lb_Part_Index = new Label[tab_num];
            Tab_Tables = new TabControl[tab_num];
            Tab_Table_Group = new TabControl[tab_num];
            

            Pl_Tables = new Panel[tab_num];
            Pb_Simbol = new PictureBox[tab_num];
            Pb_Visual = new PictureBox[tab_num];
           
            Rb_HEX = new RadioButton[tab_num];
            Rb_ASC = new RadioButton[tab_num];
            Rb_DEC = new RadioButton[tab_num];
            Bt_Read = new Button[tab_num];
            Bt_Write = new Button[tab_num];
            Bt_Save = new Button[tab_num];
            Bt_Clear = new Button[tab_num];

            for (int i = 0; i < tab_num; i++)
            {
                // Each part gets its own Gainsboro panel inside Pl_Table, holding its title, tab
                // strips, labels, cells and buttons.
                Pl_Tables[i] = new Panel();
                // At zoom 1 with 8 rows each part panel is 7*18 + 20 + 22 + 20 + 16 + 22 = 226 px
                // high, and the panels are stacked 2 px apart at y = 0 and 228.
                Pl_Tables[i].Size = new Size(Pl_Table.Width, Convert.ToInt32((int_row - 1) * (int_base_height * flt_zoom_factor - 2f) + int_base_height * flt_zoom_factor + int_hor_tab_height * flt_zoom_factor + int_hor_lb_height * flt_zoom_factor + int_title_height * flt_zoom_factor + int_control_base_height * flt_zoom_factor));
                Pl_Tables[i].BackColor = Color.Gainsboro;
                Pl_Tables[i].Location = new Point(0,(Pl_Tables[i].Height+2)*i);
                Pl_Table.Controls.Add(Pl_Tables[i]);

                Lb_Part_Index[i] = new Label();
                Lb_Part_Index[i].BackColor = Color.Gainsboro;
                // The part title counts from 0, so the labels read "MSA Part-0" and "MSA Part-1".
                Lb_Part_Index[i].Text = "MSA Part-"+i.ToString();
                Lb_Part_Index[i].TextAlign = ContentAlignment.MiddleLeft;
                Lb_Part_Index[i].Size = new Size(Pl_Tables[i].Width, Convert.ToInt32(int_title_height * flt_zoom_factor));
                // The title font is a bold copy of ft1 taken at creation time, and ResizeTables
                // rebuilds it after zoom.
                Lb_Part_Index[i].Font = new Font(ft1.Name, ft1.Size, FontStyle.Bold);
                Lb_Part_Index[i].Location = new Point(0, 0);
                Pl_Tables[i].Controls.Add(Lb_Part_Index[i]);

                Pb_Simbol[i] = new PictureBox();
                Pb_Simbol[i].BackColor = Color.White;
                Pb_Simbol[i].SizeMode = PictureBoxSizeMode.Zoom;
                Pb_Simbol[i].Size = new Size(Convert.ToInt32(int_ver_tab_width * flt_zoom_factor), Convert.ToInt32(int_hor_tab_height * flt_zoom_factor));
                // The symbol image comes from the project resources. ResizeTables assigns it again
                // after zoom.
                Pb_Simbol[i].Image = Properties.Resources.table_simbol;
                Pb_Simbol[i].Location = new Point(0, Convert.ToInt32(int_title_height * flt_zoom_factor));
                Pl_Tables[i].Controls.Add(Pb_Simbol[i]);
                // The symbol box is kept hidden but still placed, because the tab controls and
                // header labels are positioned from its bounds.
                Pb_Simbol[i].Visible = false;

                // The group strip stands to the left of the grid, with one tab per group.
                Tab_Table_Group[i] = new TabControl();
                Tab_Table_Group[i].Alignment = TabAlignment.Left;
                Tab_Table_Group[i].Appearance = TabAppearance.Normal;
                // OwnerDrawFixed with Fixed size mode makes Tab_Table_Group_DrawItem paint every
                // group tab at the same size.
                Tab_Table_Group[i].DrawMode = TabDrawMode.OwnerDrawFixed;
                Tab_Table_Group[i].SizeMode = TabSizeMode.Fixed;
                // The Name carries the part index, which Tab_Table_Group_SelectedIndexChanged
                // parses to find the part's row in part_config.
                Tab_Table_Group[i].Name = i.ToString();
                Tab_Table_Group[i].ShowToolTips = true;
                Tab_Table_Group[i].Font = ft;
                // With 8 rows at zoom 1 the group strip is 126 + 20 + 20 = 166 px high, so each of
                // the four tabs gets (166 - 5) / 4 = 40 px by integer division.
                Tab_Table_Group[i].Size = new Size(Convert.ToInt32(int_ver_tab_width * flt_zoom_factor), Convert.ToInt32((int_row - 1) * (int_base_height * flt_zoom_factor - 2f) + int_base_height * flt_zoom_factor + int_hor_lb_height * flt_zoom_factor));
                // The strip starts under the symbol box, level with the table tab strip.
                Tab_Table_Group[i].Location = new Point(0, Pb_Simbol[i].Bottom);
                // With tabs on the left, ItemSize width is the tab height. The control height
                // (minus 5) is shared among the group tabs.
                Tab_Table_Group[i].ItemSize = new Size((Tab_Table_Group[i].Height - 5) / Int_MSA_Table_Table_Group_Num, Tab_Table_Group[i].Width);
                Pl_Tables[i].Controls.Add(Tab_Table_Group[i]);
                // Switching groups reloads the table tabs from part_config through LoadTab.
                Tab_Table_Group[i].SelectedIndexChanged += new EventHandler(Tab_Table_Group_SelectedIndexChanged);
                Tab_Table_Group[i].DrawItem += new DrawItemEventHandler(Tab_Table_Group_DrawItem);
               
                // The table tab control has one tab per table name of the selected group, and its
                // Name also carries the part index.
                Tab_Tables[i] = new TabControl();
                Tab_Tables[i].Name = i.ToString();
                Tab_Tables[i].ShowToolTips = true;
                Tab_Tables[i].Font = ft;
                // The table tab control is only as high as its tab strip (22 px at zoom 1). Its
                // pages hold no controls, because the grid cells sit on the part panel below it.
                // Its width, 15*46 + 48 + 24 = 762 at zoom 1, spans the row labels and all
                // columns.
                Tab_Tables[i].Size = new Size(Convert.ToInt32((int_column - 1) * (int_base_width * int_cell_byte * flt_zoom_factor - 2f) + int_base_width * flt_zoom_factor * int_cell_byte + int_ver_lb_width * flt_zoom_factor), Convert.ToInt32(int_hor_tab_height * flt_zoom_factor));
                // The tab strip starts to the right of the symbol box, at the top of the grid
                // area.
                Tab_Tables[i].Location = new Point(Pb_Simbol[i].Right, Pb_Simbol[i].Top);
                Pl_Tables[i].Controls.Add(Tab_Tables[i]);
                // Switching tables reloads the enabled range or row labels and then the buffer
                // contents into the grid.
                Tab_Tables[i].SelectedIndexChanged += new EventHandler(Tab_Tables_SelectedIndexChanged);

                // Pb_Visual fills the corner between the row labels and the column headers.
                Pb_Visual[i] = new PictureBox();
                Pb_Visual[i].Size = new Size(Convert.ToInt32(int_ver_lb_width * flt_zoom_factor), Convert.ToInt32(int_hor_lb_height * flt_zoom_factor));
                Pb_Visual[i].Location = new Point(Tab_Table_Group[i].Right, Tab_Tables[i].Bottom);
                Pb_Visual[i].BorderStyle = BorderStyle.None;
                Pb_Visual[i].BackColor = Color.Gainsboro;
                Pl_Tables[i].Controls.Add(Pb_Visual[i]);

                Bt_Clear[i] = new Button();
                Bt_Clear[i].Size = new Size(Convert.ToInt32(int_control_base_width * flt_zoom_factor), Convert.ToInt32(int_control_base_height * flt_zoom_factor));
                Bt_Clear[i].Text = "Clear";
                // Each button's Name is the part index, which the shared click handlers parse.
                Bt_Clear[i].Name = i.ToString();
                Bt_Clear[i].BackColor = Color.White;
                Bt_Clear[i].ForeColor = Color.Black;
                Bt_Clear[i].Font = ft;
                // The buttons and radio buttons are placed right to left below the group strip,
                // each from the Left of the one before it.
                Bt_Clear[i].Location = new Point(Pl_Tables[i].Width - Bt_Clear[i].Width, Tab_Table_Group[i].Bottom);
                Pl_Tables[i].Controls.Add(Bt_Clear[i]);
                // Clear blanks the part's cells and resets the selected table's row in the read
                // buffer.
                Bt_Clear[i].Click += new EventHandler(Bt_Clear_Click);

                Bt_Save[i] = new Button();
                Bt_Save[i].Size = new Size(Convert.ToInt32(int_control_base_width * flt_zoom_factor), Convert.ToInt32(int_control_base_height * flt_zoom_factor));
                Bt_Save[i].Text = "Save";
                Bt_Save[i].Name = i.ToString();
                Bt_Save[i].BackColor = Color.White;
                Bt_Save[i].ForeColor = Color.Black;
                Bt_Save[i].Font = ft;
                Bt_Save[i].Location = new Point(Bt_Clear[i].Left - Bt_Save[i].Width, Bt_Clear[i].Top);
                Pl_Tables[i].Controls.Add(Bt_Save[i]);
                // Save stays hidden and has no click handler attached here.
                Bt_Save[i].Visible = false;

                Bt_Write[i] = new Button();
                Bt_Write[i].Size = new Size(Convert.ToInt32(int_control_base_width * flt_zoom_factor), Convert.ToInt32(int_control_base_height * flt_zoom_factor));
                Bt_Write[i].Text = "Write";
                Bt_Write[i].Name = i.ToString();
                Bt_Write[i].BackColor = Color.White;
                Bt_Write[i].ForeColor = Color.Black;
                Bt_Write[i].Font = ft;
                // Write takes the same slot as the hidden Save button, at Clear.Left minus its own
                // width.
                Bt_Write[i].Location = new Point(Bt_Clear[i].Left - Bt_Write[i].Width, Bt_Save[i].Top);
                Pl_Tables[i].Controls.Add(Bt_Write[i]);
                Bt_Write[i].Click += new EventHandler(Bt_Write_Click);

                Bt_Read[i] = new Button();
                Bt_Read[i].Size = new Size(Convert.ToInt32(int_control_base_width * flt_zoom_factor), Convert.ToInt32(int_control_base_height * flt_zoom_factor));
                Bt_Read[i].Text = "Read";
                Bt_Read[i].Name = i.ToString();
                Bt_Read[i].BackColor = Color.White;
                Bt_Read[i].ForeColor = Color.Black;
                Bt_Read[i].Font = ft;
                Bt_Read[i].Location = new Point(Bt_Write[i].Left - Bt_Read[i].Width, Bt_Write[i].Top);
                Pl_Tables[i].Controls.Add(Bt_Read[i]);
                // Read sits left of Write, and its handler switches the part back to HEX before
                // reading.
                Bt_Read[i].Click += new EventHandler(Bt_Read_Click);

                Rb_DEC[i] = new RadioButton();
                Rb_DEC[i].Size = new Size(Convert.ToInt32(int_control_base_width * flt_zoom_factor), Convert.ToInt32(int_control_base_height * flt_zoom_factor));
                Rb_DEC[i].BackColor = Color.Gainsboro;
                Rb_DEC[i].Font = ft;
                Rb_DEC[i].Text = "DEC";
                Rb_DEC[i].Name = i.ToString();
                // A 10 px gap separates the radio buttons from the Read button.
                Rb_DEC[i].Location = new Point(Bt_Read[i].Left - Rb_DEC[i].Width - 10, Bt_Read[i].Top);
                Rb_DEC[i].Checked = false;
                Pl_Tables[i].Controls.Add(Rb_DEC[i]);
                // DEC, ASC and HEX form one radio group per part, because each part panel is their
                // parent.
                Rb_DEC[i].Click += new EventHandler(Rb_DEC_Click);

                Rb_ASC[i] = new RadioButton();
                Rb_ASC[i].Size = new Size(Convert.ToInt32(int_control_base_width * flt_zoom_factor), Convert.ToInt32(int_control_base_height * flt_zoom_factor));
                Rb_ASC[i].BackColor = Color.Gainsboro;
                Rb_ASC[i].Text = "ASC";
                Rb_ASC[i].Name = i.ToString();
                Rb_ASC[i].Font = ft;
                Rb_ASC[i].Location = new Point(Rb_DEC[i].Left - Rb_ASC[i].Width, Rb_DEC[i].Top);
                Rb_ASC[i].Checked = false;
                Pl_Tables[i].Controls.Add(Rb_ASC[i]);
                Rb_ASC[i].Click += new EventHandler(Rb_ASC_Click);

                Rb_HEX[i] = new RadioButton();
                Rb_HEX[i].Size = new Size(Convert.ToInt32(int_control_base_width * flt_zoom_factor), Convert.ToInt32(int_control_base_height * flt_zoom_factor));
                Rb_HEX[i].BackColor = Color.Gainsboro;
                Rb_HEX[i].Text = "HEX";
                Rb_HEX[i].Name = i.ToString();
                Rb_HEX[i].Font = ft;
                Rb_HEX[i].Location = new Point(Rb_ASC[i].Left - Rb_HEX[i].Width, Rb_ASC[i].Top);
                // HEX is checked at start. Bt_Write_Click and Tb_Data_KeyPress write only while it
                // is checked.
                Rb_HEX[i].Checked = true;
                Pl_Tables[i].Controls.Add(Rb_HEX[i]);
                // Each radio handler parses the part from its Name, switches editing on or off,
                // and converts the shown buffer row.
                Rb_HEX[i].Click += new EventHandler(Rb_HEX_Click);
            }
        }

        private void CreateTabpage(int tab_num,int row,int column,int cellbyte)
        {
            // The label arrays take their shape from the part count and the row and column counts
            // passed in, which Load takes from int_row and int_column.
            Lb_Horizontal = new Label[tab_num,column];
            Lb_Vertical = new Label[tab_num, row];       
            // Only the outer per-part array is made here. Each part's [row, column] grid is
            // created in the loop below.
            Tb_Data = new TextBox[tab_num][,];

            for (int i = 0; i < tab_num; i++)
            {
                // Each part has its own row x column grid. The cell Name "part,row,col" is parsed
                // back by the key handler.
                Tb_Data[i] = new TextBox[row, column];

                // The column header loop runs over the column count taken from the second
                // dimension of Lb_Horizontal.
                for (int k = 0; k < Lb_Horizontal.GetLength(1); k++)
                {
                    Lb_Horizontal[i, k] = new Label();
                    Lb_Horizontal[i, k].Size = new Size(Convert.ToInt32(int_base_width * int_cell_byte * flt_zoom_factor), Convert.ToInt32(int_hor_lb_height * flt_zoom_factor));
                    // Cells are 48 px wide at zoom 1 but step by 46 px, so neighbors overlap by 2
                    // px. The first column starts at 24 + 25 = 49 and the second at 95.
                    Lb_Horizontal[i, k].Location = new Point(Convert.ToInt32(int_ver_lb_width * flt_zoom_factor + int_ver_tab_width * flt_zoom_factor + k * (int_base_width * flt_zoom_factor * int_cell_byte - 2f)), Pb_Simbol[i].Bottom);
                    Lb_Horizontal[i, k].BackColor = Color.Gainsboro;
                    Lb_Horizontal[i, k].Font = ft;

                    if (!bl_is_nvr)
                    {
                        // Column headers show the byte offset (k*cell_byte) in byte mode and the
                        // word index in NVR mode.
                        Lb_Horizontal[i, k].Text = Convert.ToString(int_cell_byte * k, 16).ToUpper();
                    }
                    else
                    {
                        Lb_Horizontal[i, k].Text = Convert.ToString(k, 16).ToUpper();
                    }
                    Lb_Horizontal[i, k].TextAlign = ContentAlignment.MiddleCenter;
                    Pl_Tables[i].Controls.Add(Lb_Horizontal[i, k]);

                }
                // One row label is made per grid row, placed in the column between the group strip
                // and the cells.
                for (int j = 0; j < Lb_Vertical.GetLength(1); j++)
                {
                    Lb_Vertical[i, j] = new Label();
                    Lb_Vertical[i, j].Size = new Size(Convert.ToInt32(int_ver_lb_width * flt_zoom_factor), Convert.ToInt32(int_base_height * flt_zoom_factor));
                    // Row labels start 58 px down at zoom 1 (20 + 22 + 16) and step by 18 px,
                    // overlapping like the cells.
                    Lb_Vertical[i, j].Location = new Point(Convert.ToInt32(int_ver_tab_width * flt_zoom_factor), Convert.ToInt32(int_hor_lb_height * flt_zoom_factor + int_hor_tab_height * flt_zoom_factor + int_title_height * flt_zoom_factor + (int_base_height * flt_zoom_factor - 2f) * j));
                    Lb_Vertical[i, j].BackColor = Color.Gainsboro;
                    Lb_Vertical[i, j].Font = ft;
                    if (int_row == 16)
                    {
                        // A 16-row grid gets fixed labels 00..F0. Otherwise labels are set per
                        // table from its address.
                        Lb_Vertical[i, j].Text = Convert.ToString(j, 16).ToUpper()+"0";
                    }
                    else
                    {
                        Lb_Vertical[i, j].Text = "";
                    }
                    Lb_Vertical[i, j].TextAlign = ContentAlignment.MiddleCenter;
                    Pl_Tables[i].Controls.Add(Lb_Vertical[i, j]);
                }

                // The cells are created row by row, with the same part index as their labels.
                for (int m = 0; m < Tb_Data[i].GetLength(0); m++)
                {
                    for (int n = 0; n < Tb_Data[i].GetLength(1); n++)
                    {
                        Tb_Data[i][m, n] = new TextBox();
                        // This Name format is split on ',' in Tb_Data_KeyPress, so the part, row
                        // and column numbers must not contain commas.
                        Tb_Data[i][m, n].Name = i.ToString() + "," + m.ToString() + "," + n.ToString();
                        Tb_Data[i][m, n].Size = new Size(Convert.ToInt32(int_base_width * int_cell_byte * flt_zoom_factor), Convert.ToInt32(int_base_height * flt_zoom_factor));
                        // Cell positions use the same offsets as the header and row labels, so
                        // cell [m, n] sits under header n and beside row label m.
                        Tb_Data[i][m, n].Location = new Point(Convert.ToInt32(int_ver_lb_width * flt_zoom_factor + int_ver_tab_width * flt_zoom_factor + n * (int_base_width * int_cell_byte * flt_zoom_factor - 2f)), Convert.ToInt32(int_hor_lb_height * flt_zoom_factor + int_hor_tab_height * flt_zoom_factor + int_title_height * flt_zoom_factor + (int_base_height * flt_zoom_factor - 2f) * m));
                        Tb_Data[i][m, n].Text = "";
                        Tb_Data[i][m, n].Font = ft1;
                        // Multiline lets the box take the height set above instead of a height
                        // fixed by its font.
                        Tb_Data[i][m, n].Multiline = true;
                        Tb_Data[i][m, n].TextAlign = HorizontalAlignment.Center;
                        // Each cell accepts two hex digits per byte of the cell.
                        Tb_Data[i][m, n].MaxLength = 2 * int_cell_byte;
                        Tb_Data[i][m, n].CharacterCasing = CharacterCasing.Upper;
                        Pl_Tables[i].Controls.Add(Tb_Data[i][m, n]);
                        // BringToFront keeps the overlapping cells above the labels on the same
                        // panel.
                        Tb_Data[i][m, n].BringToFront();
                        // Every cell shares Tb_Data_KeyPress, which finds the cell's part, row and
                        // column from the Name set above.
                        Tb_Data[i][m, n].KeyPress += new KeyPressEventHandler(Tb_Data_KeyPress);
                    }
                } 
            }
        }

        /// <summary>
        /// Fills each part's group strip with group_num pages and keeps them in Tp_Group so
        /// ResizeTables can update their fonts.
        /// </summary>
        private void CreateGroup(int tab_num, int group_num)
        {
            // Each part gets group_num group pages titled "0", "1" and so on. The group index is
            // the page index, which Tab_Table_Group_SelectedIndexChanged uses with part_config.
            Tp_Group = new TabPage[tab_num, group_num];
            for (int i=0;i<tab_num;i++)
            {
                for (int j = 0; j < group_num; j++)
                {
                    // The group pages stay empty, because the grid lives on the part panel, not
                    // inside the tab control.
                    Tp_Group[i, j] = new TabPage();
                    Tp_Group[i, j].BackColor = Color.White;
                    Tp_Group[i, j].Text = j.ToString();
                    Tp_Group[i, j].ToolTipText = "Group" + j.ToString();
                    Tp_Group[i, j].Font = ft;
                    // If adding the first page raises SelectedIndexChanged, the handler does
                    // nothing while part_config is still null.
                    Tab_Table_Group[i].TabPages.Add(Tp_Group[i, j]);
                }
               
            }
        }

        private void Tab_Table_Group_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The sender's Name is its part index, and SelectedIndex is the group. Together they
            // pick the config entry passed to LoadTab.
            TabControl tab1 = (TabControl)sender;
            if (part_config!=null)
            {
                // part_config stays null until a configuration loads. Until then, group switches
                // do nothing.
                LoadTab(Convert.ToInt32(tab1.Name.Trim()), tab1.SelectedIndex, part_config[Convert.ToInt32(tab1.Name.Trim()), tab1.SelectedIndex]);
            }
        }
           
        /// <summary>
        /// Both layouts end with LoadBuffer. They differ only in whether cell ranges or row labels
        /// follow the selected table.
        /// </summary>
        private void Tab_Tables_SelectedIndexChanged(object sender, EventArgs e)
        {
            TabControl tab = (TabControl)sender;
            // No reload while LoadTab is clearing the tabs, or when no tab page exists.
            if(tab.TabPages.Count>0 && !bl_tab_clear)
            {
                if(int_row == 16)
                {
                    LoadActiveCells(tab);
                    LoadBuffer(tab);
                }
                else
                {
                    LorHTable(sender);
                    LoadBuffer(tab);
                }
            }
            
        }

        /// <summary>
        /// Only the outer [part, group] arrays are made here, and every slot starts null.
        /// HandleConfigInfo allocates the inner [table, cell] arrays for configured slots, and
        /// LoadBuffer, ResetBuffer and ViewCompareBuffer skip the null ones.
        /// </summary>
        private void CreateBuffer( int tab_num,int group_num)
        {
           
             if (!bl_is_nvr)
             {
                 StrArr_Read_Buffer = new string[tab_num, group_num][,];
                 StrArr_Read_Compare_Buffer = new string[tab_num, group_num][,];
             }
             else
             {
                 StrArr_Read_Buffer = new string[tab_num, group_num][,];
                 StrArr_Read_Compare_Buffer = new string[tab_num, group_num][,];
             }
        }

        /// <summary>
        /// Builds table_info_config from the eight Str_MSA_Table_* lists, which must already hold
        /// the XML data.
        /// </summary>
        private void HandleTableInfo()
        {
            string[] sep = new string[1] { "---"};
            // A list shorter than the names throws inside the loop below. Both callers wrap this
            // method in a try block that shows a configuration error.
            int table_info_count = Str_MSA_Table_Name.Split(sep, StringSplitOptions.RemoveEmptyEntries).Length;
            // Splitting with RemoveEmptyEntries drops empty entries, so one empty value in a list
            // would shift its later entries against the names.
            string[] tbl_config_dev = Str_MSA_Table_Dev.Split(sep, StringSplitOptions.RemoveEmptyEntries);
            string[] tbl_config_commframe= Str_MSA_Table_Comm_Frame.Split(sep, StringSplitOptions.RemoveEmptyEntries);
            string[] tbl_config_initaddr= Str_MSA_Table_Init_Addr.Split(sep, StringSplitOptions.RemoveEmptyEntries);
            string[] tbl_config_format= Str_MSA_Table_Data_Format.Split(sep, StringSplitOptions.RemoveEmptyEntries);
            string[] tbl_config_length= Str_MSA_Table_Data_Length.Split(sep, StringSplitOptions.RemoveEmptyEntries);
            string[] tbl_config_name = Str_MSA_Table_Name.Split(sep, StringSplitOptions.RemoveEmptyEntries);
            string[] tbl_config_tooltip = Str_MSA_Table_Des.Split(sep, StringSplitOptions.RemoveEmptyEntries);
            string[] tbl_config_delay = Str_MSA_Table_Delay.Split(sep, StringSplitOptions.RemoveEmptyEntries);

            // The array is replaced on each call, so a reload from Tm_FormClosing drops tables
            // that are no longer named.
            table_info_config = new string[table_info_count];
            // All field lists are indexed by the name count. Each XML field must have at least as
            // many "---" entries as the names.
            for (int i = 0; i < table_info_count; i++)
            {
                // Each entry joins the per-table XML fields in a fixed order: 0 name, 1 dev, 2
                // comm frame, 3 init addr, 4 data format, 5 data length, 6 tooltip, 7 delay. Tab
                // page Names hold this string, and every attri[n] lookup relies on this order.
                table_info_config[i] = tbl_config_name[i] + "---" + tbl_config_dev[i] + "---" + 
                    tbl_config_commframe[i] + "---" + tbl_config_initaddr[i] + "---" + 
                    tbl_config_format[i] + "---" + tbl_config_length[i]+"---"+ tbl_config_tooltip[i]+"---"+tbl_config_delay[i];             
            }
        }

        /// <summary>
        /// Rebuilds the whole slot map. part_config and Tp_Tables are replaced on each call, and
        /// every configured slot gets fresh all-empty buffers, so earlier read data is dropped.
        /// </summary>
        private void HandleConfigInfo(int tab_num,int group_num, string[] table_config)
        {

            string[] sep = new string[1] {"---"};
            // A new part_config starts with every slot null, so a slot not named in table_config
            // stays unconfigured.
            part_config = new string[tab_num, group_num];
            Tp_Tables = new TabPage[tab_num][];

            // With a null table_config the loop is skipped, and every part then gets a null config
            // in LoadTab.
            if (table_config != null)
            {

                for (int i = 0; i < table_config.Length; i++)
                {
                    // A config entry starts with a one-digit part index at position 0 and a
                    // one-digit group index at position 2. Parts or groups of 10 and above cannot
                    // be expressed.
                    int part = Convert.ToInt32(table_config[i].Trim()[0].ToString());
                    int Group = Convert.ToInt32(table_config[i].Trim()[2].ToString());

                    // Entries whose part or group exceed the configured counts are silently
                    // ignored.
                    if (part < part_config.GetLength(0) && Group < part_config.GetLength(1))
                    {       
                        // Example entry "1,2,1---A,B" stands for part 1, group 2, flag 1 and
                        // tables A and B, so both buffers for slot [1, 2] become 2 by 128.
                        part_config[part, Group] = table_config[i].Trim();
                        // One buffer row is made per table name, each holding int_row*int_column
                        // cells. All cells start as "" so later Trim() and != "" checks never meet
                        // null.
                        int element_num = table_config[i].Trim().Split(sep, StringSplitOptions.RemoveEmptyEntries)[1].Split(',').Length;
                        // The compare buffer has the same shape as the read buffer, so views can
                        // switch between them cell for cell.
                        StrArr_Read_Buffer[part, Group] = new string[element_num,int_row*int_column];
                        StrArr_Read_Compare_Buffer[part, Group] = new string[element_num, int_row*int_column];
                        // A later entry for the same part and group replaces the earlier one and
                        // its buffers.
                        for (int j = 0; j < element_num; j++)
                        {
                            for (int k = 0; k < int_row * int_column; k++)
                            {
                                StrArr_Read_Buffer[part, Group][j, k] = "";
                                StrArr_Read_Compare_Buffer[part, Group][j, k] = "";
                            }
                        }
                    }
                }
            }

            for (int i = 0; i < tab_num; i++)
            {
                // Every part starts on group 0. A part without config for group 0 gets a null
                // config, and LoadTab then leaves its grid untouched.
                LoadTab(i,0,part_config[i,0]);
            }
        }

        #region operation for buffer
        /// <summary>
        /// The tab control's Name is its part index. Buffers are addressed by part, the selected
        /// group, and the selected table.
        /// </summary>
        private void LoadBuffer(TabControl tab)
        {
            // The tab control's Name gives the part, and that part's group strip gives the group.
            int tab_num = Convert.ToInt32(tab.Name.Trim());
            int group_num = 0;
            int table_index = 0;
            // With no group pages nothing is loaded, since the group SelectedIndex would not point
            // at a buffer slot.
            if (Tab_Table_Group[tab_num].TabPages.Count > 0)
            {
                // The selected table's index is also its row in the buffer, because ReadandSet and
                // LoadTab use the same table order.
                group_num = Tab_Table_Group[tab_num].SelectedIndex;
                table_index = tab.SelectedIndex;
                // With Compare checked the grid shows the compare buffer instead of the read
                // buffer. Disabled cells are left as they are in that case.
                if (!bl_open_compare_buffer)
                {
                    // An unconfigured slot has a null buffer, and the grid is then left unchanged.
                    if (StrArr_Read_Buffer[tab_num, group_num] != null)
                    {
                        for (int i = 0; i < Tb_Data[tab_num].GetLength(0); i++)
                        {
                            for (int j = 0; j < Tb_Data[tab_num].GetLength(1); j++)
                            {
                                if (Tb_Data[tab_num][i, j].Enabled)
                                {
                                    // Buffer cells are stored flat per table, row-major: index =
                                    // row*int_column + column.
                                    Tb_Data[tab_num][i, j].Text = StrArr_Read_Buffer[tab_num, group_num][table_index, i * int_column + j].Trim();
                                    // Loading resets the background to White, clearing the Gold
                                    // mark of a single-cell write.
                                    Tb_Data[tab_num][i, j].BackColor = Color.White;
                                }
                                else
                                {
                                    // In the read view disabled cells are blanked, so text from
                                    // another table does not stay outside the active range.
                                    Tb_Data[tab_num][i, j].Text = "";
                                }
                            }
                        }
                    }
                }
                else
                {
                    if (StrArr_Read_Compare_Buffer[tab_num, group_num] != null)
                    {
                        for (int i = 0; i < Tb_Data[tab_num].GetLength(0); i++)
                        {
                            for (int j = 0; j < Tb_Data[tab_num].GetLength(1); j++)
                            {
                                if (Tb_Data[tab_num][i, j].Enabled)
                                {
                                    Tb_Data[tab_num][i, j].Text = StrArr_Read_Compare_Buffer[tab_num, group_num][table_index, i * int_column + j].Trim();
                                    Tb_Data[tab_num][i, j].BackColor = Color.White;
                                }
                            }
                        }
                    }
                }
               
            }
           
        }

        /// <summary>
        /// Rebuilds one part's table tabs from a group's config entry, then loads the first table's
        /// cell range or row labels and its buffer into the grid.
        /// </summary>
        private void LoadTab(int part, int group, string config)
        {

            // The flag suppresses Tab_Tables_SelectedIndexChanged while the tabs are removed.
            // Otherwise the handler would try to load a page that is being discarded.
            bl_tab_clear = true;
            // The existing tab pages are removed before the new set is built.
            Tab_Tables[part].Controls.Clear();
            bl_tab_clear = false;

            // A null config leaves the part with no table tabs and its grid as it was.
            string[] sep = new string[1] { "---" };

            // The config string must have a character at index 4, the flag that the next check
            // reads.
            if (config != null)
            {

                // Position 4 of the config entry is a flag. "0" means this part/group has no
                // tables, and the grid is only blanked.
                if (config[4].ToString() != "0")
                {
                    // After the first "---" comes the comma-separated list of table names shown as
                    // tabs for this part/group.
                    config = config.Split(sep, StringSplitOptions.RemoveEmptyEntries)[1].Trim();
                    // Table names are separated by ',' and trimmed one by one. Each becomes a tab
                    // page in list order.
                    string[] g_tab = config.Split(',');
                    // The array for this part is replaced, so pages from the previous group are no
                    // longer referenced.
                    Tp_Tables[part] = new TabPage[g_tab.Length];

                    for (int i = 0; i < g_tab.Length; i++)
                    {
                        // The pages use ft, so their fonts follow the zoom factor in effect when
                        // they are created.
                        Tp_Tables[part][i] = new TabPage();
                        Tp_Tables[part][i].BackColor = Color.White;
                        Tp_Tables[part][i].Font = ft;
                        Tp_Tables[part][i].Text = g_tab[i].Trim();
                        // The page Name gets the table's joined info string, which
                        // LoadActiveCells, LorHTable, ReadPageData, WritePageData and
                        // WriteSingleData split into fields later.
                        Tp_Tables[part][i].Name = GetTabpageInfo(g_tab[i].Trim());
                        // The tooltip comes from the description list at the same position as the
                        // table's entry in table_info_config.
                        Tp_Tables[part][i].ToolTipText = GetTabpageTooltip(g_tab[i].Trim());
                        Tab_Tables[part].TabPages.Add(Tp_Tables[part][i]);  
                        
                    }

                    // Selecting page 0 may already raise Tab_Tables_SelectedIndexChanged. The
                    // calls below load the grid either way.
                    Tab_Tables[part].SelectedIndex = 0 ;

                    if(int_row == 16)
                    {
                        LoadActiveCells(Tab_Tables[part]);
                        // In the 16-row layout the cell range is set before the buffer is loaded,
                        // because LoadBuffer fills only enabled cells.
                        LoadBuffer(Tab_Tables[part]);
                    }
                    else
                    {
                        LorHTable(Tab_Tables[part]);
                        LoadBuffer(Tab_Tables[part]) ;
                    }
                   
                }
                else
                {
                    for (int i = 0; i < Tb_Data[part].GetLength(0); i++)
                    {
                        for (int j = 0; j < Tb_Data[part].GetLength(1); j++)
                        {
                            Tb_Data[part][i, j].Text = "";
                            // Blanked cells also get a White background, clearing any Gold or
                            // Silver left from the previous group.
                            Tb_Data[part][i, j].BackColor = Color.White;
                        }
                    }
                }
              
            }
        }

        /// <summary>
        /// Returns the joined info string of the first table whose trimmed name field equals name
        /// exactly. The match is case-sensitive, and with duplicate names the first one wins.
        /// </summary>
        private string GetTabpageInfo(string name)
        {
            string ret = "";
            // A name with no match returns "". Anything that later splits that Name and indexes
            // attri then has no fields to read.
            for (int i = 0; i < table_info_config.Length; i++)
            {
                string[] sep = new string[1]{"---"};
                // Each entry is split on every pass, and only field 0, the name, is compared.
                if (table_info_config[i].Split(sep, StringSplitOptions.RemoveEmptyEntries)[0].Trim() == name)
                {
                    ret = table_info_config[i].Trim();
                    break;
                }
                else
                {
                    // Each non-matching entry sets ret back to "", so the result is "" unless the
                    // loop breaks on a match.
                    ret = "";
                }
            }
            return ret;
        }

        /// <summary>
        /// Returns the description of the named table, searching table_info_config for the name and
        /// taking the description at the same index.
        /// </summary>
        private string GetTabpageTooltip(string name)
        {
            string ret = "";

            string[] sep = new string[1] { "---" };
            // The descriptions are split again on every call, so the current Str_MSA_Table_Des is
            // used each time.
            string[] tooltip = Str_MSA_Table_Des.Split(sep,StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < tooltip.Length; i++)
            {
                // The tooltip list and table_info_config are walked with the same index, so both
                // must list tables in the same order.
                if (table_info_config[i].Split(sep, StringSplitOptions.RemoveEmptyEntries)[0].Trim() == name)
                {
                    // The tooltip is trimmed. A name without a match returns "", which leaves the
                    // tab with no tooltip.
                    ret = tooltip[i].Trim();
                    break;
                }
                else
                {
                    ret = "";
                }
            }
            return ret;
        }

        /// <summary>
        /// In the 16-row layout, enables only the cells inside the selected table's address range
        /// and greys out the others. The 16 by 16 cells cover the 256 values of the address's low
        /// byte.
        /// </summary>
        private void LoadActiveCells(object sender)
        {
            TabControl tab = (TabControl)sender;
            // The part index comes from the tab control's Name, as in the other handlers.
            int Page_Num = Convert.ToInt32(tab.Name.Trim());
            // With no table tabs the cells keep their current Enabled state and colors.
            if (tab.TabCount > 0)
            {
                TabPage tabpage = tab.SelectedTab;
                string[] sep = new string[1] { "---" };
                // Fields 3 and 5 of the page Name are the initial address and the data length.
                string[] attri = tabpage.Name.Split(sep, StringSplitOptions.RemoveEmptyEntries);
                // Th is the low byte of the table's initial address and Ti is its data length in
                // cells, both hex. Only cells whose flat index i*int_column+j falls in [Th, Th+Ti)
                // are enabled. For example, addr "0x0110" and length "20" give Th=16 and Ti=32,
                // which enables indexes 16..47, rows 1 and 2.
                int Th = Convert.ToInt32(attri[3].Substring(attri[3].Length - 2, 2), 16);
                int Ti = Convert.ToInt32(attri[5].Trim(), 16);

                for (int i = 0; i < Tb_Data[Page_Num].GetLength(0); i++)
                {
                    for (int j = 0; j < Tb_Data[Page_Num].GetLength(1); j++)
                    {
                        // x is the flat index used by the buffers, row*int_column + column.
                        int x = i * int_column + j;
                        if (x >= Th && x < (Th + Ti))
                        {
                            // Cells inside the range are enabled and reset to White, which also
                            // clears any Gold mark.
                            Tb_Data[Page_Num][i, j].Enabled = true;
                            Tb_Data[Page_Num][i, j].BackColor = Color.White;
                        }
                        else
                        {            
                            // Disabled cells turn Silver. LoadBuffer, LoadFormatData,
                            // WritePageData and ViewCompareBuffer all skip cells that are not
                            // enabled.
                            Tb_Data[Page_Num][i, j].BackColor = Color.Silver;
                            Tb_Data[Page_Num][i, j].Enabled = false;
                        }      
                    }
                }
            }           
        }

        /// <summary>
        /// In the 8-row layout only the row labels change with the table, and cells keep their
        /// Enabled state. WriteSingleData later rebuilds each cell's address from these labels.
        /// </summary>
        private void LorHTable(object sender)
        {
            TabControl tab = (TabControl)sender;
            // The part index is parsed from the Name here and again inside the loop, giving the
            // same value both times.
            int Page_Num = Convert.ToInt32(tab.Name.Trim());
            if (int_row != 16)
            {
                // With no table tabs the row labels keep their previous text.
                if (tab.TabCount > 0)
                {
                    TabPage tabpage = tab.SelectedTab;
                    string[] sep = new string[1] { "---" };
                    // Field 3 of the page Name is the table's initial address, whose next-to-last
                    // character sets the first row label.
                    string[] attri = tabpage.Name.Split(sep, StringSplitOptions.RemoveEmptyEntries);

                    for (int i = 0; i < Lb_Vertical.GetLength(1); i++)
                    {
                        // Row labels start at the second-to-last character of the initial address,
                        // read as a decimal digit, so that character must be 0-9. For example,
                        // "0x0180" gives 8, and the labels become "80", "90", "A0" and so on.
                        Lb_Vertical[Convert.ToInt32(tab.Name), i].Text = Convert.ToString(Convert.ToInt32(attri[3].Substring(attri[3].Length - 2, 1)) + i, 16).ToUpper() + "0";
                    }                
                }
            }
        }

        #endregion
        #endregion
        
        #region Handle mapping

        /// <summary>
        /// Returns 1 when the counts match and 0 otherwise. Only a count mismatch shows the
        /// warning; an exception, for example when no save/load config was loaded, returns 0
        /// without a message.
        /// </summary>
        public int CheckIfMatch()
        {
            int bl = 0;
            string[] sep;

            try
            {
                // The names are split with RemoveEmptyEntries, the same way HandleTableInfo counts
                // them.
                sep = new string[] { "---" };
                // The mapping matches when the save/load config has one entry per table name. Any
                // exception also counts as no match.
                if (StrArr_Table_Save_Load_Config.Length == Str_MSA_Table_Name.Split(sep, StringSplitOptions.RemoveEmptyEntries).Length)
                {
                     bl = 1;
                 }
                else
                {
                    bl = 0;
                    // The message names the XML path under the executable's folder.
                    MessageBox.Show("Table Mapping does not match Xml File!\r\n Please check the Xml File or Click 'Table Mapping' to set up new table configuration.\r\nFile Path: " + Path.GetDirectoryName(Application.ExecutablePath) + "\\MSA_Part\\MSA_Table.xml", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                 }
            }
            catch
            {
                bl = 0;
            }

            return bl;
        }
        #endregion

        #region Managment Panel

        /// <summary>
        /// Builds the part number, serial number and firmware rows, each a label, a text box and
        /// buttons at the same three sizes, and stacks each row under the bottom of the one before.
        /// </summary>
        private void CreateInfo()
        {
            #region create initial panels

            // Labels are 90 by 18 px at zoom 1, a little lower than the 22 px text boxes and
            // buttons.
            Size ls = new Size(Convert.ToInt32(int_info_lb_width * flt_zoom_factor), Convert.ToInt32(int_info_lb_height * flt_zoom_factor));
            // The text box fills what is left of Pl_Info after the label and two buttons. At zoom
            // 1, with Pl_Info 782 px wide, that is 782 - 90 - 110 = 582.
            Size cs=new Size(Convert.ToInt32(Pl_Info.Width-int_info_lb_width*flt_zoom_factor-int_control_base_width*flt_zoom_factor*2), Convert.ToInt32(int_control_base_height*flt_zoom_factor));
            // All read and set buttons share the part-row button size of 55 by 22 px at zoom 1.
            Size bs = new Size(Convert.ToInt32(int_control_base_width * flt_zoom_factor), Convert.ToInt32(int_control_base_height * flt_zoom_factor));
            int dis = 0;

            #region part number

            Lb_PN = new Label();
            Lb_PN.BackColor = Color.White;
            Lb_PN.Text = "Part Number";
            Lb_PN.Font = ft;
            Lb_PN.Size = ls;
            Lb_PN.Location = new Point(0, 0);
            // Each row's controls are added to Pl_Info, so they scroll with it.
            Pl_Info.Controls.Add(Lb_PN);

            Tb_PN.Size = cs;
            Tb_PN.Font = ft;
            Tb_PN.BackColor = Color.White;
            Tb_PN.Location = new Point(Lb_PN.Right, 0);
            Pl_Info.Controls.Add(Tb_PN);
            Tb_PN.TextAlign = HorizontalAlignment.Center;

            Bt_Read_PN.BackColor = Color.White;
            Bt_Read_PN.Text = "Read";
            Bt_Read_PN.Font = ft;
            Bt_Read_PN.Size = bs;
            Bt_Read_PN.Location = new Point(Tb_PN.Right, 0);
            Pl_Info.Controls.Add(Bt_Read_PN);
            // Read uses the Name that HandleInfo builds, so it needs the info XML to have loaded.
            Bt_Read_PN.Click += new EventHandler(Bt_Read_PN_Click);


            Bt_Set_PN.BackColor = Color.White;
            Bt_Set_PN.Text = "Set";
            Bt_Set_PN.Font = ft;
            Bt_Set_PN.Size = bs;
            Bt_Set_PN.Location = new Point(Bt_Read_PN.Right, 0);
            Pl_Info.Controls.Add(Bt_Set_PN);
            // dis carries the bottom of the row just placed, so the next row starts directly under
            // it.
            dis = Bt_Read_PN.Bottom;
            Bt_Set_PN.Click += new EventHandler(Bt_Set_PN_Click);
            // The Set buttons start hidden, and SetInfo is only reached through them.
            Bt_Set_PN.Visible = false;

            #endregion

            #region serial number

            Lb_SN = new Label();
            Lb_SN.BackColor = Color.White;
            Lb_SN.Text = "Serial Number";
            Lb_SN.Font = ft;
            Lb_SN.Size = ls;
            Lb_SN.Location = new Point(0, dis);
            Pl_Info.Controls.Add(Lb_SN);

            Tb_SN.Size = cs;
            Tb_SN.Font = ft;
            Tb_SN.BackColor = Color.White;
            Tb_SN.Location = new Point(Lb_SN.Right, dis);
            Pl_Info.Controls.Add(Tb_SN);
            Tb_SN.TextAlign = HorizontalAlignment.Center;

            Bt_Read_SN.BackColor = Color.White;
            Bt_Read_SN.Text = "Read";
            Bt_Read_SN.Font = ft;
            Bt_Read_SN.Size = bs;
            Bt_Read_SN.Location = new Point(Tb_SN.Right, dis);
            Pl_Info.Controls.Add(Bt_Read_SN);
            // The serial row mirrors the part number row, with its own Name parameters from info
            // index 1.
            Bt_Read_SN.Click += new EventHandler(Bt_Read_SN_Click);

            Bt_Set_SN.BackColor = Color.White;
            Bt_Set_SN.Text = "Set";
            Bt_Set_SN.Font = ft;
            Bt_Set_SN.Size = bs;
            Bt_Set_SN.Location = new Point(Bt_Read_SN.Right, dis);
            Pl_Info.Controls.Add(Bt_Set_SN);
            dis = Bt_Read_SN.Bottom;
            Bt_Set_SN.Click += new EventHandler(Bt_Set_SN_Click);
            Bt_Set_SN.Visible = false;

            #endregion

            #region fw version

            Lb_FW = new Label();
            Lb_FW.BackColor = Color.White;
            Lb_FW.Text = "FW Version";
            Lb_FW.Font = ft;
            Lb_FW.Size = ls;
            Lb_FW.Location = new Point(0, dis);
            Pl_Info.Controls.Add(Lb_FW);

            Tb_FW.Size = cs;
            Tb_FW.Font = ft;
            Tb_FW.BackColor = Color.White;
            Tb_FW.Location = new Point(Lb_FW.Right, dis);
            Pl_Info.Controls.Add(Tb_FW); 
            Tb_FW.TextAlign = HorizontalAlignment.Center;

            Bt_Read_FW.BackColor = Color.White;
            Bt_Read_FW.Text = "Read";
            Bt_Read_FW.Font = ft;
            Bt_Read_FW.Size = bs;
            Bt_Read_FW.Location = new Point(Tb_FW.Right, dis);
            Pl_Info.Controls.Add(Bt_Read_FW);
            dis = Bt_Read_FW.Bottom;
            // The firmware row has no Set button, and its Read goes through ReadFWInfo.
            Bt_Read_FW.Click += new EventHandler(Bt_Read_FW_Click);

            #endregion

            #region Zoom In/Out Mode

            Bt_Zoom.BackColor = Color.White;
            // The button text is also the zoom state, which Bt_Zoom_Click compares against "Zoom
            // In".
            Bt_Zoom.Text = "Zoom In";
            Bt_Zoom.Font = ft;
            Bt_Zoom.Size = new Size(Convert.ToInt32(170 * flt_zoom_factor), bs.Height);
            // Bt_Zoom is placed at the right edge, 5 px below the firmware row.
            Bt_Zoom.Location = new Point(Pl_Info.Width - Bt_Zoom.Width, Bt_Read_FW.Bottom + 5);
            Bt_Zoom.Visible = bl_need_zoom;
            Bt_Zoom.Location = new Point(Pl_Info.Width - Bt_Zoom.Width, Bt_Read_FW.Bottom + 5);
            // The click handler switches between ZoomInMode and ZoomOutMode.
            Bt_Zoom.Click += new EventHandler(Bt_Zoom_Click);

            Bt_Config_Tables.BackColor = Color.White;
            Bt_Config_Tables.Text = "MSA Table Mapping";
            Bt_Config_Tables.Font = ft;
            Bt_Config_Tables.Size = new Size(Convert.ToInt32(170 * flt_zoom_factor), bs.Height);
            Bt_Config_Tables.Location = new Point(Pl_Info.Width - Bt_Config_Tables.Width, Bt_Read_FW.Bottom);
            Pl_Info.Controls.Add(Bt_Config_Tables);
            // Config Tables is placed left of Bt_Zoom, whether or not the zoom button is visible,
            // and Module Setup goes left of that.
            Bt_Config_Tables.Location = new Point(Bt_Zoom.Left - Bt_Config_Tables.Width, Bt_Read_FW.Bottom);
            Bt_Config_Tables.Click += new EventHandler(Bt_Config_Tables_Click);

            Bt_Module_Setup.BackColor = Color.White;
            Bt_Module_Setup.Text = "MSA Table Module Setup";
            Bt_Module_Setup.Font = ft;
            Bt_Module_Setup.Size = new Size(Convert.ToInt32(170 * flt_zoom_factor), bs.Height);
            Bt_Module_Setup.Location = new Point(Bt_Config_Tables.Left - Bt_Module_Setup.Width, Bt_Read_FW.Bottom);
            Pl_Info.Controls.Add(Bt_Module_Setup);
            Bt_Module_Setup.Location = new Point(Bt_Config_Tables.Left - Bt_Module_Setup.Width, Bt_Read_FW.Bottom);
            // The Module Setup handler disables the button until the setup form closes.
            Bt_Module_Setup.Click += new EventHandler(Bt_Module_Setup_Click);

            #endregion

            #region Flash Trigger

            // The flash button is sized and placed like the others. SetChecksum also calls its
            // click handler directly after a successful checksum write.
            Bt_Trigger_Flash.BackColor = Color.White;
            Bt_Trigger_Flash.Text = "Flash Trigger";
            Bt_Trigger_Flash.Font = ft;
            Bt_Trigger_Flash.Size = new Size(Convert.ToInt32(90 * flt_zoom_factor), bs.Height);
            Bt_Trigger_Flash.Location = new Point(Bt_Module_Setup.Left - Bt_Trigger_Flash.Width, Bt_Read_FW.Bottom + 5);
            // The handler reads the trigger entries from Cls_ReadTableXmlFile at click time, not
            // from a copy taken at load.
            Bt_Trigger_Flash.Click += new EventHandler(Bt_Trigger_Flash_Click);
            #endregion

            #endregion
        }

        /// <summary>
        /// Sends every entry of Cls_ReadTableXmlFile.StrArr_Flash_Trigger as a memory write, after
        /// an optional password step.
        /// </summary>
        private void Bt_Trigger_Flash_Click(object sender, EventArgs e)
        {
            // Nothing happens when the trigger list is missing or empty, or when its first entry
            // is empty.
            if (Cls_ReadTableXmlFile.StrArr_Flash_Trigger != null && Cls_ReadTableXmlFile.StrArr_Flash_Trigger.Length > 0 &&
                Cls_ReadTableXmlFile.StrArr_Flash_Trigger[0] != null && Cls_ReadTableXmlFile.StrArr_Flash_Trigger[0] != "")
            {
                string[] sep = new string[1] { "---" };
                int res = 0;

                // Bl_EN_PW comes from the base class. When it is false, res is set to 1 and the
                // writes go ahead.
                if (Bl_EN_PW)
                {
                    string[] element2 = Cls_ReadTableXmlFile.StrArr_Flash_Trigger[0].Split(sep, StringSplitOptions.RemoveEmptyEntries);
                    // The address and frame fields are hex. When the global flags are set, the
                    // base class values replace them.
                    int i2c_addr = Convert.ToInt32(element2[0].Trim(), 16);
                    if (bl_use_global_i2c_addr)
                    {
                        i2c_addr = base.I2C_Addr;
                    }
                    int comm_frame = Convert.ToInt32(element2[1].Trim(), 16);
                    if (bl_use_global_comm_frame)
                    {
                        comm_frame = Comm_Frame;
                    }
                    // The password is enabled once with the first trigger entry's address and
                    // frame before any trigger write is sent.
                    res = Cls_edriver_security_dll.Edriver_Finisar_Password_EN(i2c_addr, comm_frame, out ByteArr_Error, ByteArr_Error.Length);
                    // The password result decides whether any trigger entry is written.
                    ErrorcodeControl("Load Password:", res, ByteArr_Error);
                }
                else
                {
                    res = 1;
                }

                // With res other than 1 nothing is written and no message is shown beyond what
                // ErrorcodeControl does with the result.
                if (res == 1)
                {
                    // Entries are sent in array order. Each entry's fields are addr, frame, page,
                    // byte addr, start offset, bit offset, bit width, byte length and value, all
                    // separated by "---".
                    for (int k = 0; k < Cls_ReadTableXmlFile.StrArr_Flash_Trigger.Length; k++)
                    {
                        // Each entry is split on "---" independently, so entries may differ in
                        // address and frame.
                        string[] element = Cls_ReadTableXmlFile.StrArr_Flash_Trigger[k].Split(sep, StringSplitOptions.RemoveEmptyEntries);
                        int I2C_Addr = Convert.ToInt32(element[0].Trim(), 16);
                        if (bl_use_global_i2c_addr)
                        {
                            I2C_Addr = base.I2C_Addr;
                        }
                        int comm_frame = Convert.ToInt32(element[1].Trim(), 16);
                        if (bl_use_global_comm_frame)
                        {
                            comm_frame = Comm_Frame;
                        }
                        // Fields 0 to 2 are read as hex, while fields 3 to 7 are read as decimal.
                        int Page = Convert.ToInt32(element[2].Trim(), 16);
                        int StartOffset = Convert.ToInt32(element[4].Trim());
                        int ByteAddr = Convert.ToInt32(element[3].Trim());
                        int BitOffset = Convert.ToInt32(element[5].Trim());
                        int BitWidth = Convert.ToInt32(element[6].Trim());
                        // ByteLength comes from field 7 and is passed to the driver as it stands,
                        // separately from the buffer size, which follows BitWidth.
                        int ByteLength = Convert.ToInt32(element[7].Trim());
                        // The byte count is BitWidth rounded up to whole bytes. For example,
                        // BitWidth 12 gives 2 bytes.
                        if (BitWidth % 8 == 0)
                        {
                            ByteArr_Write = new byte[BitWidth / 8];
                        }
                        else
                        {
                            ByteArr_Write = new byte[BitWidth / 8 + 1];
                        }

                        // The hex value is left-padded to fill the byte buffer. For example, "A5"
                        // with 2 bytes becomes "00A5" and is written as 0x00, 0xA5.
                        string temp = element[8].Trim().PadLeft(ByteArr_Write.Length * 2,'0');

                        for (int a = 0; a < ByteArr_Write.Length; a++)
                        {
                            ByteArr_Write[a] = Convert.ToByte(Convert.ToInt32(temp.Substring(2 * a, 2), 16));
                        }

                        // The write uses the per-entry address and frame, which may differ from
                        // those used for the password step.
                        res = Cls_edriver_mem_dll.Edriver_Mem_Write(I2C_Addr, comm_frame, Page, StartOffset, ByteAddr, BitOffset, BitWidth, ByteLength, ByteArr_Write, out ByteArr_Error, ByteArr_Error.Length);

                        // Every result is passed to ErrorcodeControl with the "Write Data:" label
                        // before it is checked.
                        ErrorcodeControl("Write Data:", res, ByteArr_Error);
                        // Trigger writes stop at the first failure, and the done message is only
                        // shown when every write returned 1.
                        if (res != 1)
                        {
                            break;
                        }
                    }
                    if (res == 1)
                    {
                        // The message appears once, after the last entry, only when every write
                        // returned 1.
                        MessageBox.Show("Trigger Flash Done!", "Information", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                }
            }
        }

        /// <summary>
        /// Builds the Name strings that SetInfo and ReadInfo later split, from the static info
        /// lists loaded by ReadXml2.
        /// </summary>
        private void HandleInfo()
        {
            string[] sep = new string[1]{"---"};
            // info_name is used only for firmware records, where each record's name is appended as
            // its last field.
            string[] info_name = Str_Info_Name.Split(sep, StringSplitOptions.RemoveEmptyEntries);
            string[] info_dev = Str_Info_Dev.Split(sep, StringSplitOptions.RemoveEmptyEntries);
            string[] info_comm_frame = Str_Info_Comm_Frame.Split(sep, StringSplitOptions.RemoveEmptyEntries);
            string[] info_attri = Str_Info_Attri.Split(sep, StringSplitOptions.RemoveEmptyEntries);
            string[] info_addr = Str_Info_Addr.Split(sep, StringSplitOptions.RemoveEmptyEntries);
            string[] info_format = Str_Info_Data_Format.Split(sep, StringSplitOptions.RemoveEmptyEntries);
            string[] info_length = Str_Info_Data_Length.Split(sep, StringSplitOptions.RemoveEmptyEntries);
            string[] info_delay = Str_Info_Delay.Split(sep, StringSplitOptions.RemoveEmptyEntries);

            // Info entries are positional: index 0 feeds the part number and index 1 the serial
            // number. Each Name holds dev, comm frame, addr, format, length and delay joined by
            // "---".
            Tb_PN.Name = info_dev[0] + "---" + info_comm_frame[0] + "---" + info_addr[0] + "---" + info_format[0] + "---" + info_length[0] + "---" + info_delay[0];
            Tb_SN.Name = info_dev[1] + "---" + info_comm_frame[1] + "---" + info_addr[1] + "---" + info_format[1] + "---" + info_length[1] + "---" + info_delay[1];
            
            // With more than two info entries, every entry from index 2 on goes to the firmware
            // box as '#'-separated records with the name appended. With two or fewer, index 2 is
            // still read, so at least three entries are required.
            if (info_name.Length > 2)
            {
                for (int i = 2; i < info_name.Length; i++)
                    {
                        // Tb_FW.Name starts as the empty default Name, so the first record is
                        // appended to "", and the trailing '#' is cut afterwards.
                        Tb_FW.Name += (info_dev[i] + "---" + info_comm_frame[i] + "---" + info_addr[i] + "---" + info_format[i] + "---" + info_length[i] + "---" + info_delay[i]+"---"+info_name[i] + "#");
                    }
                // After the trim, ReadInfo splits the Name on '#' into one record per firmware
                // item.
                Tb_FW.Name = Tb_FW.Name.TrimEnd('#');
            }
            else
            {
                Tb_FW.Name = info_dev[2] + "---" + info_comm_frame[2] + "---" + info_addr[2] + "---" + info_format[2] + "---" + info_length[2] + "---" + info_delay[2];
            }    
        }

        /// <summary>
        /// With a single firmware record the box gets the plain text. With several it gets "name:
        /// text" items.
        /// </summary>
        private void Bt_Read_FW_Click(object sender, EventArgs e)
        {
            // The firmware read goes through ReadFWInfo, which clears the box first. The part
            // number and serial reads call ReadInfo directly.
            ReadFWInfo(Tb_FW);
        }

        private void Bt_Set_SN_Click(object sender, EventArgs e)
        {
            // Only the serial and part number can be set, and only through their hidden Set
            // buttons.
            SetInfo(Tb_SN);
        }

        private void Bt_Read_SN_Click(object sender, EventArgs e)
        {
            ReadInfo(Tb_SN);
        }

        private void Bt_Set_PN_Click(object sender, EventArgs e)
        {
            SetInfo(Tb_PN);
        }

        private void Bt_Read_PN_Click(object sender, EventArgs e)
        {
            ReadInfo(Tb_PN);
        }

        /// <summary>
        /// Writes the box text as character bytes to the location in the box's Name. Field 3 acts
        /// as bytes per character (1 or 2) and field 4 as the character count.
        /// </summary>
        private void SetInfo(TextBox tb)
        {
            int res = 0;
            // The Name is trimmed before splitting, so spaces around the whole string do not reach
            // the first or last field.
            string tag = tb.Name.Trim();
            string[] sep = new string[1] { "---" };
            string[] element;
           
            // A Name made of several '#' records, as the firmware box has, is not written.
            if (tag.Split('#').Length == 1)
            {
                // Fields 0 to 2 are hex and fields 3 to 5 decimal, matching ReadInfo.
                element = tag.Split(sep, StringSplitOptions.RemoveEmptyEntries);
                int I2C_Addr = Convert.ToInt32(element[0].Trim(), 16);
                if (bl_use_global_i2c_addr)
                {
                    I2C_Addr = base.I2C_Addr;
                }
                int comm_frame = Convert.ToInt32(element[1].Trim(), 16);
                if (bl_use_global_comm_frame)
                {
                    comm_frame = Comm_Frame;
                }
                int Page = Convert.ToInt32(element[2].Trim(), 16);
                int StartOffset = Convert.ToInt32(element[3]);
                int BitWidth = Convert.ToInt32(element[4]);
                int ByteLength = Convert.ToInt32(element[5]);
                // The text is trimmed, so leading or trailing spaces typed by the user are not
                // written.
                string data = tb.Text.Trim();
                // Empty text skips the whole write path and leaves res at 0.
                if (data != "")
                {
                    ByteArr_Write = new byte[BitWidth * StartOffset];
                    // With StartOffset 1 the text must be exactly BitWidth characters long. With
                    // StartOffset 2 every character is preceded by a space byte (32) and missing
                    // characters become two spaces. For example, BitWidth 16 and StartOffset 2
                    // give a 32-byte buffer.
                    if (StartOffset == 1 && data.Length != BitWidth)
                    {
                        MessageBox.Show("SN Text Length is " + data.Length.ToString() + " bytes, should be " + BitWidth.ToString() + "bytes defined in xml file.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    else
                    {
                        if (StartOffset == 2)
                        {
                            // The loop runs over character positions, half the buffer length,
                            // filling the pairs in order.
                            for (int j = 0; j < ByteArr_Write.Length / 2; j++)
                            {
                                if (j < data.Length)
                                {
                                    // With StartOffset 2, "AB" in a 4-character field gives the
                                    // bytes 32, 65, 32, 66, 32, 32, 32, 32.
                                    ByteArr_Write[j * 2] = 32;
                                    ByteArr_Write[j * 2 + 1] = Convert.ToByte(data[j]);
                                }
                                else
                                {
                                    ByteArr_Write[j * 2] = 32;
                                    ByteArr_Write[j * 2 + 1] = 32;
                                }
                            }
                        }
                        else
                        {
                            for (int j = 0; j < ByteArr_Write.Length; j++)
                            {
                                if (j < data.Length)
                                {
                                    // Convert.ToByte on a char throws for characters above 255, so
                                    // only single-byte characters can be written.
                                    ByteArr_Write[j] = Convert.ToByte(data[j]);
                                }
                                else
                                {
                                    // With StartOffset other than 2, text shorter than the buffer
                                    // is padded with spaces.
                                    ByteArr_Write[j] = 32;
                                }
                            }
                        }
                        if (Bl_EN_PW)
                        {
                            // The password is enabled before the info write only when Bl_EN_PW is
                            // set. Otherwise the write proceeds as if the password step succeeded.
                            res = Cls_edriver_security_dll.Edriver_Finisar_Password_EN(I2C_Addr, comm_frame, out ByteArr_Error, ByteArr_Error.Length);
                            // The password step uses the record's own address and frame, or the
                            // global ones when the flags are set.
                            ErrorcodeControl("Load Password:", res, ByteArr_Error);
                        }
                        else
                        {
                            res = 1;
                        }
                        if (res == 1)
                        {
                            // The info write length is the whole buffer in bits, with
                            // ByteArr_Write.Length*8 - 1 as the last bit index.
                            res = Cls_edriver_mem_dll.Edriver_Mem_Write(I2C_Addr, comm_frame, Page, BitWidth, StartOffset, ByteArr_Write.Length * 8 - 1, ByteArr_Write.Length * 8, ByteLength, ByteArr_Write, out ByteArr_Error, ByteArr_Error.Length);
                            // Every result is passed to ErrorcodeControl with the "Set Info "
                            // label before the success check.
                            ErrorcodeControl("Set Info ", res, ByteArr_Error);
                        }

                    }
                }
                // The success message appears only when the final write returned 1. Empty text
                // skips the write and the message.
                if (res == 1)
                {
                    MessageBox.Show("Set done!", "Information", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }

        }
        #endregion

        #region Read Info
        /// <summary>
        /// Reads the text at the address fields stored in the TextBox Name (the same fields SetInfo
        /// writes) and shows it. A Name of several '#'-joined records, each ending with its display
        /// name, shows every item as "name: text".
        /// </summary>
        private void ReadInfo(TextBox tb)
        {
            // ErrorCode keeps the result of the last record read, and it alone decides whether the
            // box is updated.
            int ErrorCode = 0;
            string str_text = "";
            string[] str_seps = { "---" };
            // A single-record Name splits into one element, so the same loop handles the part
            // number, serial and firmware boxes.
            string[] str_records = tb.Name.Trim().Split(new char[] { '#' });
            for (int r = 0; r < str_records.Length; r++)
            {
                string[] element = str_records[r].Split(str_seps, StringSplitOptions.RemoveEmptyEntries);
                // Each record may name its own address and frame, unless the global flags override
                // them.
                int I2C_Addr = Convert.ToInt32(element[0].Trim(), 16);
                if (bl_use_global_i2c_addr)
                {
                    I2C_Addr = base.I2C_Addr;
                }
                int comm_frame = Convert.ToInt32(element[1].Trim(), 16);
                if (bl_use_global_comm_frame)
                {
                    comm_frame = Comm_Frame;
                }
                int Page = Convert.ToInt32(element[2].Trim(), 16);
                int StartOffset = Convert.ToInt32(element[3]);
                int BitWidth = Convert.ToInt32(element[4]);
                int ByteLength = Convert.ToInt32(element[5]);
                // The buffer length follows the same rule as SetInfo, field 4 times field 3, so a
                // record that SetInfo wrote reads back with the same layout.
                ByteArr_Read = new byte[BitWidth * StartOffset];
                // The bit arguments cover the whole buffer: ByteArr_Read.Length*8 bits, with the
                // last bit index one less.
                ErrorCode = Cls_edriver_mem_dll.Edriver_Mem_Read(I2C_Addr, comm_frame, Page, BitWidth, StartOffset, ByteArr_Read.Length * 8 - 1, ByteArr_Read.Length * 8, ByteLength, out ByteArr_Read, ByteArr_Read.Length, out ByteArr_Error, ByteArr_Error.Length);
                ErrorcodeControl("Read Info ", ErrorCode, ByteArr_Error);
                if (ErrorCode != 1)
                {
                    // On the first failed record the loop stops. Because the box is only updated
                    // when the last result is 1, nothing from earlier records is shown.
                    break;
                }
                // With StartOffset 2 each character is the second byte of its pair, as SetInfo
                // writes it.
                string data = "";
                for (int i = StartOffset - 1; i < ByteArr_Read.Length; i += StartOffset)
                {
                    data += Convert.ToChar(ByteArr_Read[i]);
                }
                // Leading and trailing spaces and NUL bytes are removed, so the space padding that
                // SetInfo adds does not show.
                data = data.Trim(new char[] { ' ', '\0' });
                if (str_records.Length > 1)
                {
                    // For firmware records, field 6 is the name that HandleInfo appended. Items
                    // are joined with two spaces before the final Trim.
                    str_text += element[6].Trim() + ": " + data + "  ";
                }
                else
                {
                    str_text = data;
                }
            }
            // bl_read_success reflects the last record read, and RefreshTable checks it.
            bl_read_success = (ErrorCode == 1);
            if (ErrorCode == 1)
            {
                // The box text is only replaced after a full success, so a failed part number or
                // serial read leaves the old text.
                tb.Text = str_text.Trim();
            }
        }

        /// <summary>
        /// Clears the old text first, so a failed read does not leave the previous value showing.
        /// </summary>
        private void ReadFWInfo(TextBox tb)
        {
            // Clearing first means a failed firmware read leaves the box empty instead of stale.
            if (!string.IsNullOrEmpty(tb.Text))
            {
                tb.Text = string.Empty;
            }
            // ReadInfo sets bl_read_success, so RefreshTable sees the firmware result through it.
            ReadInfo(tb);
        }
        #endregion

        #region Table Data
        /// <summary>
        /// Reads one table, described by its tab page info (name---dev---frame---addr---bytes per
        /// cell---cell count (hex)---des---delay), into the compare buffer, one hex string per
        /// cell from the cell of its start address on.
        /// </summary>
        private int ReadData(int part, int group, int table, string tabInfo)
        {
            // The fields are split from the joined info string that GetTabpageInfo returns, in
            // HandleTableInfo order.
            string[] attri = tabInfo.Split(new string[] { "---" }, StringSplitOptions.RemoveEmptyEntries);
            // Field 1 is the device address and field 2 the comm frame, both hex, unless the
            // global values are in use.
            int I2C_Addr = Convert.ToInt32(attri[1].Trim(), 16);
            if (bl_use_global_i2c_addr)
            {
                I2C_Addr = base.I2C_Addr;
            }
            int comm_frame = Convert.ToInt32(attri[2].Trim(), 16);
            if (bl_use_global_comm_frame)
            {
                comm_frame = Comm_Frame;
            }
            // Mi is the table's initial address. StoreCells uses it again to find the first cell.
            int Mi = Convert.ToInt32(attri[3].Trim(), 16);
            int Page = Convert.ToInt32(attri[5].Trim(), 16);
            // Th, the bytes per cell, is decimal, while Page, the cell count, is hex. With length
            // "40" and format 2 the read is 128 bytes: 1024 bits, with 1023 as the last bit index.
            int Th = Convert.ToInt32(attri[4].Trim());
            // The delay field is decimal and is passed to the driver after the bit counts.
            int Delay = Convert.ToInt32(attri[7].Trim());
            ByteArr_Read = new byte[Page * Th];

            // The NVR read is used in both byte and word mode, the same call ReadPageData makes.
            int ret = Cls_edriver_mem_dll.Edriver_Mem_Read_NVR(I2C_Addr, comm_frame, Mi, Page, Th, Page * Th * 8 - 1,
                                                        Page * Th * 8, Delay, out ByteArr_Read, ByteArr_Read.Length,
                                                        out ByteArr_Error, ByteArr_Error.Length);
            // Every result goes to ErrorcodeControl with the "Read Data:" label.
            ErrorcodeControl("Read Data:", ret, ByteArr_Error);

            if (ret == 1)
            {
                // Only a successful read touches the compare buffer. Its row is the table's
                // position in the group list.
                StoreCells(StrArr_Read_Compare_Buffer[part, group], table, Mi, Th, ByteArr_Read);
            }
            // SetCompareBuffer stops at the first result other than 1 returned here.
            return ret;
        }

        /// <summary>
        /// Byte tables keep the bytes of each cell as hex, the cell size coming from the table's
        /// bytes per cell.
        /// </summary>
        private void LoadDatatoTable(int index, byte[] data)
        {
            // Field 3 is the start address in hex and field 4 the bytes per cell, so a table with
            // format 1 stores one byte per cell and one with format 2 stores two.
            string[] attri = Tab_Tables[index].SelectedTab.Name.Split(new string[] { "---" }, StringSplitOptions.RemoveEmptyEntries);
            StoreCells(StrArr_Read_Buffer[index, Tab_Table_Group[index].SelectedIndex], Tab_Tables[index].SelectedIndex, Convert.ToInt32(attri[3].Trim(), 16), Convert.ToInt32(attri[4].Trim()), data);
            // The grid is refreshed straight from the read buffer, unless the Compare box is
            // checked.
            LoadBuffer(Tab_Tables[index]);
        }

        /// <summary>
        /// NVR tables hold words: each cell keeps the 4 hex characters of two bytes.
        /// </summary>
        private void LoadNVRDatatoTable(int index, byte[] data)
        {
            string[] attri = Tab_Tables[index].SelectedTab.Name.Split(new string[] { "---" }, StringSplitOptions.RemoveEmptyEntries);
            // Word mode always groups int_cell_byte bytes (2) per cell, whatever the table's own
            // format field says.
            StoreCells(StrArr_Read_Buffer[index, Tab_Table_Group[index].SelectedIndex], Tab_Tables[index].SelectedIndex, Convert.ToInt32(attri[3].Trim(), 16), int_cell_byte, data);
            LoadBuffer(Tab_Tables[index]);
        }

        /// <summary>
        /// The 8x16 grid holds one table's 128 cells; a start address picks its cell modulo 128,
        /// so 0x8000 starts at cell 0 and 0x8010 at cell 16.
        /// </summary>
        private void StoreCells(string[,] buffer, int table, int addr, int cell_byte, byte[] data)
        {
            // first is the start cell. A table at 0x8070 starts at cell 112, so a 64-cell read
            // stores only 16 cells before reaching the end of the grid, and trailing bytes that do
            // not fill a whole cell are dropped.
            int first = addr % (int_row * int_column);
            // The loop stops at whichever comes first, the last whole cell of data or the last
            // cell of the grid.
            for (int i = 0; i < data.Length / cell_byte && first + i < int_row * int_column; i++)
            {
                string str = "";
                for (int j = 0; j < cell_byte; j++)
                {
                    // Bytes are formatted as uppercase two-digit hex, so a two-byte cell holding
                    // 0x12, 0xAB becomes "12AB".
                    str += data[i * cell_byte + j].ToString("X2");
                }
                // Cells before first and after the data keep their previous strings, "" if never
                // read.
                buffer[table, first + i] = str;
            }
        }
        #endregion

        #region new comment
        //tab group drawing
        private void Tab_Table_Group_DrawItem(object sender, DrawItemEventArgs e)
        {
            // Centering on both axes places the group number in the middle of each vertical tab.
            StringFormat sf = new StringFormat();
            sf.LineAlignment = StringAlignment.Center;
            sf.Alignment = StringAlignment.Center;
            TabControl tabControl = (TabControl)sender;
            SolidBrush forebrush = new SolidBrush(Color.White);
            // Every tab's background is filled white before any highlight is drawn.
            e.Graphics.FillRectangle(new SolidBrush(Color.White), tabControl.GetTabRect(e.Index));

            // The selected tab gets a 3 px orange bar along its left edge and a darker line at its
            // left border.
            if (e.Index == tabControl.SelectedIndex)
            {
                Rectangle r,r1;
                r1 = tabControl.GetTabRect(e.Index);
                r = new Rectangle(new Point(r1.X, tabControl.GetTabRect(e.Index).Y),
                    new Size(3, tabControl.GetTabRect(e.Index).Height));
                // The bar starts at the tab rectangle's left edge and spans its full height.
                e.Graphics.FillRectangle(new SolidBrush(Color.FromArgb(250, 180, 20)), r);

                e.Graphics.DrawLine(new Pen(new SolidBrush(Color.FromArgb(255, 90, 20))),
                    new Point(tabControl.GetTabRect(e.Index).X,
                        tabControl.GetTabRect(e.Index).Y),
                    new Point(tabControl.GetTabRect(e.Index).X,
                        tabControl.GetTabRect(e.Index).Y + tabControl.GetTabRect(e.Index).Height));
            }

            // The page text is centered in the item bounds using the system menu font, not the
            // control's font.
            e.Graphics.DrawString(tabControl.TabPages[e.Index].Text,
                SystemInformation.MenuFont,
                new SolidBrush(Color.Black),
                e.Bounds, sf);
        }

        //clear page
        private void Bt_Clear_Click(object sender, EventArgs e)
        {
            // Doing and Done are called as a pair around the work, as in the other button
            // handlers.
            Doing("Clearing");

            // Clearing switches back to the read view, so later format switches use the read
            // buffer.
            bl_view_compare_buffer = false;
            Button bt = (Button)sender;
            // The part index comes from the button Name set in CreateMSATable.
            int Page_Num = Convert.ToInt32(bt.Name.Trim());
            ClearPageData(Page_Num);

            Done();
        }

        //clear tabpage date
        private void ClearPageData(int index)
        {
            // All cells are blanked, but only enabled ones are recolored, so disabled cells stay
            // Silver.
            for (int i = 0; i < Tb_Data[index].GetLength(0); i++)
            {
                for (int j = 0; j < Tb_Data[index].GetLength(1); j++)
                {
                    Tb_Data[index][i, j].Text = "";
                    // Enabled cells lose any Gold mark from a single-cell write.
                    if (Tb_Data[index][i, j].Enabled)
                    {
                        Tb_Data[index][i, j].BackColor = Color.White;
                    }
                }

            }

            // Both strips must have pages, so the selected group and table indexes point at a real
            // buffer row.
            if (Tab_Table_Group[index].TabPages.Count > 0 && Tab_Tables[index].TabPages.Count > 0)
            {
                // Only the selected table's row in the read buffer is reset. The compare buffer
                // and the other tables keep their data.
                ResetBuffer(index,Tab_Table_Group[index].SelectedIndex,Tab_Tables[index].SelectedIndex);
            }
        }

        //reset buffer
        private void ResetBuffer(int tab_num,int group_num,int table_index)
        {

            // Both modes reset the same way: every cell of the table's row becomes "", the value
            // that LoadBuffer and ConvertFormat treat as unread.
            if (!bl_is_nvr)
            {
                if (StrArr_Read_Buffer[tab_num,group_num] != null)
                {
                    for (int j = 0; j < StrArr_Read_Buffer[tab_num, group_num].GetLength(1); j++)
                    {
                        // Cells are reset over the full row width, int_row*int_column entries,
                        // including those outside the table's range.
                        StrArr_Read_Buffer[tab_num, group_num][table_index, j] = "";
                    }
                }
            }
            else
            {
                if (StrArr_Read_Buffer[tab_num,group_num] != null)
                {
                    for (int j = 0; j < StrArr_Read_Buffer[tab_num,group_num].GetLength(1); j++)
                    {
                        StrArr_Read_Buffer[tab_num,group_num][table_index, j] = "";
                    }
                }
            }
        }

        //write
        private void Bt_Write_Click(object sender, EventArgs e)
        {
            // Doing and Done enclose the write, and the button is re-enabled just before Done.
            Doing("Writing");

            Button bt = (Button)sender;
            // The button is disabled during the write so it cannot be pressed again before the
            // write finishes.
            bt.Enabled = false;
            // The part index comes from the button Name.
            int Page_num = Convert.ToInt32(bt.Name.Trim());
            // Writing is only done in HEX view, because DEC and ASC text cannot be parsed back as
            // hex bytes.
            if (Rb_HEX[Page_num].Checked)
            {
                // WritePageData's result is not checked here. ErrorcodeControl has already
                // received it inside the call.
                WritePageData(Page_num);
            }
           
            bt.Enabled = true;

            Done();
        }


        //edit data in tabpage
        private void Tb_Data_KeyPress(object sender, KeyPressEventArgs e)
        {
            // The accepted set is the sixteen hex digits in both cases. CharacterCasing then shows
            // them uppercase.
            string data = "0123456789abcdefABCDEF";
            // Hex digits and backspace pass through unchanged. Any other key is swallowed, and
            // Enter additionally triggers a single-cell write.
            if (data.IndexOf(e.KeyChar.ToString()) == -1 && e.KeyChar != 8 || e.KeyChar == 13)
            {
                // The sender is the cell itself, and its Name gives the part, row and column.
                TextBox tb = (TextBox)sender;
                if (tb.Enabled)
                {
                    // Marking the key handled keeps it out of the box, so only hex digits and
                    // backspace can change the text.
                    e.Handled = true;
                    // The part index is the first number of the cell Name. A part with no table
                    // tabs has no selected tab, and the key is ignored after being marked handled.
                    TabPage selected_tab = Tab_Tables[Convert.ToInt32(tb.Name.Split(',')[0])].SelectedTab;
                    if (selected_tab == null)
                    {
                        return;
                    }
                    string[] sep = new string[1] { "---" };
                    // Field 4 of the page Name is the table's bytes per cell, which sets the
                    // required length.
                    string[] attri = selected_tab.Name.Split(sep, StringSplitOptions.RemoveEmptyEntries);

                    // Enter writes the single cell only while HEX is checked for the cell's part.
                    if (e.KeyChar == 13 && Rb_HEX[Convert.ToInt32(tb.Name.Split(',')[0])].Checked)
                    {
                        if (tb.Text != "")
                        {
                            // The entry must be exactly two hex digits per byte of the table's
                            // data format. For example, format 2 requires 4 characters.
                            if (tb.Text.Length != Convert.ToInt32(attri[4]) * 2)
                            {
                                // A wrong length shows the warning and writes nothing. The cell
                                // keeps its text for correction.
                                MessageBox.Show("Input should be" + Convert.ToInt32(attri[4]).ToString() + "byte!", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            }
                            else
                            {
                                // The three numbers of the cell Name give the part, row and column
                                // for WriteSingleData.
                                if (WriteSingleData(Convert.ToInt32(tb.Name.Split(',')[0]), Convert.ToInt32(tb.Name.Split(',')[1]), Convert.ToInt32(tb.Name.Split(',')[2])) == 1)
                                {
                                    // Gold marks a cell whose value was written successfully.
                                    tb.BackColor = Color.Gold;
                                }
                            }
                        }
                        else
                        {
                            // Pressing Enter on an empty cell only warns and does not write.
                            MessageBox.Show("Input is empty!", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                        }
                    }              
                    if (e.KeyChar == 8)
                    {
                        tb.BackColor = Color.White;
                    }
                }
            }
        }

        //write data
        private int WritePageData_old(int index)
        {
            // Writes enabled cells one at a time through WriteSingleData and stops at the first
            // result other than 1. Disabled cells count as 1.
            int ret = 0;

            for (int i = 0; i < Tb_Data[index].GetLength(0); i++)
            {
                for (int j = 0; j < Tb_Data[index].GetLength(1); j++)
                {
                    if (Tb_Data[index][i, j].Enabled)
                    {
                        // Each call recomputes the cell's address from the row label and column,
                        // so cells are written separately rather than as one block.
                        ret = WriteSingleData(index, i, j);
                        if (ret != 1)
                        {
                            break;
                        }
                    }
                    else
                    {
                        // Skipped cells set ret to 1, so a grid with no enabled cells returns 1.
                        ret = 1;
                    }
                }
                if (ret != 1)
                {
                    break;
                }
            }
   
            return ret;
        }

        /// <summary>
        /// Writes the selected table as one block from its initial address, taking the bytes from
        /// the enabled cells in row-major order.
        /// </summary>
        private int WritePageData(int index)
        {
            int ret = 0;
            // A part with no table tabs writes nothing and returns 0.
            if (Tab_Tables[index].TabCount > 0)
            {
                // The selected page's Name gives every parameter, so the write goes to the table
                // currently shown.
                TabPage tabpage = Tab_Tables[index].SelectedTab;
                string[] sep = new string[1] { "---" };
                string[] attri = tabpage.Name.Split(sep, StringSplitOptions.RemoveEmptyEntries);

                // The device address and frame are parsed as hex, and the global values replace
                // them when their flags are set.
                int I2C_Addr = Convert.ToInt32(attri[1].Trim(), 16);
                if (bl_use_global_i2c_addr)
                {
                    I2C_Addr = base.I2C_Addr;
                }
                int comm_frame = Convert.ToInt32(attri[2].Trim(), 16);
                if (bl_use_global_comm_frame)
                {
                    comm_frame = Comm_Frame;
                }

                // Field 5, the cell count, is hex, while field 4, the bytes per cell, is decimal.
                int Page = Convert.ToInt32(attri[5], 16);
                int Th = Convert.ToInt32(attri[4].Trim());
                // Ti is the table's initial address. It is passed as the start address of the
                // block write.
                int Ti = Convert.ToInt32(attri[3], 16);

                // Page here is the table length in cells (hex) and Th is the bytes per cell, so
                // the write covers Page*Th bytes. For example, Page=0x40 and Th=2 give a 128-byte
                // buffer, ByteLength=1024 bits and BitWidth=1023.
                int BitWidth = Page * Th * 8 - 1;
                // ByteLength is the byte count expressed in bits, and BitWidth is the last bit
                // index.
                int ByteLength = Page * Th * 8;
                // The delay field is decimal and goes to the driver after the bit counts.
                int Delay = Convert.ToInt32(attri[7].Trim());

                // The buffer holds exactly the table's bytes, whatever the number of enabled
                // cells.
                ByteArr_Write = new byte[Page * Th];
                String temp = "";

                // In the 8-row layout every cell stays enabled, so 128 cells of 4 characters give
                // 512. A table of 0x40 cells with 2 bytes each uses only the first 256 characters,
                // that is, the first 64 cells.
                for (int i = 0; i < Tb_Data[index].GetLength(0); i++)
                {
                    for (int j = 0; j < Tb_Data[index].GetLength(1); j++)
                    {
                        if (Tb_Data[index][i, j].Enabled)
                        {
                            // Each enabled cell is left-padded with '0' to two hex digits per
                            // byte, so short entries such as "A" are written as "000A" when a cell
                            // holds 2 bytes. The padded text stays in the box.
                            Tb_Data[index][i, j].Text = Tb_Data[index][i, j].Text.PadLeft(Convert.ToInt32(attri[4]) * 2,'0');
                            // Text from the enabled cells is appended in row order, then column
                            // order.
                            temp += Tb_Data[index][i, j].Text;
                           
                        }
                    }
                }

                // Bytes are taken two hex characters at a time from the concatenated enabled
                // cells. The enabled cells together must supply at least 2*Page*Th characters.
                for (int b = 0; b < ByteArr_Write.Length; b++)
                {
                    // Each byte takes the next two characters of the joined text, parsed as hex.
                    ByteArr_Write[b] = Convert.ToByte(Convert.ToInt32(temp.Trim().Substring(2 * b, 2), 16));
                }

                // The block write starts at the table's initial address and uses the same cell
                // count and cell size as the read.
                ret = Cls_edriver_mem_dll.Edriver_Mem_Write(I2C_Addr, comm_frame, Ti, Page, Th, BitWidth,
                                                            ByteLength, Delay, ByteArr_Write, out ByteArr_Error, ByteArr_Error.Length);

                // The result is passed to ErrorcodeControl and then returned to Bt_Write_Click.
                ErrorcodeControl("Write Data:", ret, ByteArr_Error);
            }
            return ret;
        }

        /// <summary>
        /// Writes one cell to its computed address as a one-cell block. It returns 0 without
        /// writing when the text length does not fit the format.
        /// </summary>
        private int WriteSingleData(int index, int row, int column)
        {
            int ret = 0;
            // A part with no table tabs writes nothing and returns 0.
            if (Tab_Tables[index].TabCount > 0)
            {
                TabPage tabpage = Tab_Tables[index].SelectedTab;
                string[] sep = new string[1] { "---" };
                string[] attri = tabpage.Name.Split(sep, StringSplitOptions.RemoveEmptyEntries);

                int I2C_Addr = Convert.ToInt32(attri[1].Trim(), 16);
                if (bl_use_global_i2c_addr)
                {
                    I2C_Addr = base.I2C_Addr;
                }
                int comm_frame = Convert.ToInt32(attri[2].Trim(), 16);
                if (bl_use_global_comm_frame)
                {
                    comm_frame = Comm_Frame;
                }

                // The cell address is built from the table's initial address with its last two hex
                // digits replaced by this row's label, plus the column index. For example, init
                // "0x0180", row label "90" and column 3 give 0x0190 + 3 = 0x193. Base-16 parsing
                // accepts the "0x" prefix kept from the initial address.
                int Mi = Convert.ToInt32(attri[3].Trim().Substring(0, attri[3].Trim().Length - 2).Trim() + Lb_Vertical[index, row].Text.Trim(), 16) + column;
                // Page is fixed at 1, so exactly one cell of Th bytes is written.
                int Page = 1;
                int Th = Convert.ToInt32(attri[4].Trim());
                // With Page 1 and format 2 the write is 2 bytes: ByteLength 16 bits and last bit
                // index 15.
                int BitWidth = Page * Th * 8 - 1;
                int ByteLength = Page * Th * 8;
                int Delay = Convert.ToInt32(attri[7].Trim());
                // The buffer is as long as one cell of the table's format.
                ByteArr_Write = new byte[Page * Th];
                if (Tb_Data[index][row, column].Text.Trim().Length != Convert.ToInt32(attri[4]) * 2)
                        {
                            // A wrong length shows a warning and leaves ret at 0, so the caller
                            // does not mark the cell Gold.
                            MessageBox.Show("Input should be  " + Convert.ToInt32(attri[4]).ToString() + "  byte!", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                        else if (Tb_Data[index][row, column].Text.Trim() != "")
                        {
                            for (int b = 0; b < ByteArr_Write.Length; b++)
                            {
                                // Each pair of hex characters becomes one byte in order, so "12AB"
                                // writes 0x12 and then 0xAB.
                                ByteArr_Write[b] = Convert.ToByte(Convert.ToInt32(Tb_Data[index][row, column].Text.Trim().Substring(2 * b, 2), 16));
                            }
                          
                            // The single write uses the same call as the block write, with Mi as
                            // the start address and Page 1.
                            ret = Cls_edriver_mem_dll.Edriver_Mem_Write(I2C_Addr, comm_frame, Mi, Page, Th, BitWidth,
                                                            ByteLength, Delay, ByteArr_Write, out ByteArr_Error, ByteArr_Error.Length);

                            ErrorcodeControl("Write Data:", ret, ByteArr_Error);
                        }
            }
            // The return value is 1 only when the driver call ran and reported success.
            return ret;
        }

        //read
        private void Bt_Read_Click(object sender, EventArgs e)
        {
            Doing("Reading");

            bl_view_compare_buffer = false;

            Button bt = (Button)sender;
            // The part index comes from the button Name set in CreateMSATable.
            int i = Convert.ToInt32(bt.Name.Trim());
            // Reads always return to HEX, because both buffers store hex strings.
            Rb_HEX[i].Checked = true;
            int ret = 0;
            // ReadPageData returns 0 when the part has no tables, which also counts as a failed
            // read.
            ret = ReadPageData(i);
            if (ret == 1)
            {
                // RefreshTable reads this flag before reading the next part.
                bl_read_success = true;
            }
            else
            {
                bl_read_success = false;
            }
            // Reading re-enables editing, which the ASC and DEC views turn off.
            TextBoxEditable(i, true);
            bt.Enabled = true;

            // Done pairs with the Doing call at the start of the handler.
            Done();
        }

        //read data
        private int ReadPageData(int index)
        {
            // Reads the selected table as one block from its initial address. On success it stores
            // the data in the read buffer and refreshes the grid.
            int ret = 0;
            // Both strips must have pages, because the buffer is chosen by the selected group and
            // table.
            if (Tab_Tables[index].TabCount > 0 && Tab_Table_Group[index].TabPages.Count > 0)
            {
                TabPage tabpage = Tab_Tables[index].SelectedTab;
                string[] sep = new string[1] { "---" };
                string[] attri = tabpage.Name.Split(sep, StringSplitOptions.RemoveEmptyEntries);

                int I2C_Addr = Convert.ToInt32(attri[1].Trim(), 16);
                if (bl_use_global_i2c_addr)
                {
                    I2C_Addr = base.I2C_Addr;
                }
                int comm_frame = Convert.ToInt32(attri[2].Trim(), 16);
                if (bl_use_global_comm_frame)
                {
                    comm_frame = Comm_Frame;
                }

                // Mi and Ti both take the table's initial address, which is the block start.
                int Mi = Convert.ToInt32(attri[3].Trim(), 16);
                // Ti is computed like Mi but only Mi is passed to the driver.
                int Ti = Convert.ToInt32(attri[3].Trim(), 16);
                // Field 5, the table length in cells, is parsed as hex.
                int Page = Convert.ToInt32(attri[5].Trim(), 16);
                int Th = Convert.ToInt32(attri[4].Trim());

                int BitWidth = Page * Th * 8 - 1;
                int ByteLength = Page * Th * 8;
                int Delay = Convert.ToInt32(attri[7].Trim());

                // The read covers Page*Th bytes, where Page is the cell count (hex) and Th is the
                // bytes per cell.
                ByteArr_Read = new byte[Page * Th];

                // Both byte and word mode read through the NVR call, and they differ only in how
                // the bytes are grouped into cells afterwards.
                ret = Cls_edriver_mem_dll.Edriver_Mem_Read_NVR(I2C_Addr, comm_frame, Mi, Page, Th, BitWidth,
                                                            ByteLength, Delay, out ByteArr_Read, ByteArr_Read.Length,
                                                            out ByteArr_Error, ByteArr_Error.Length);

                ErrorcodeControl("Read Data:", ret, ByteArr_Error);

                if (ret == 1)
                {
                    // Byte mode uses the table's own bytes per cell, and word mode always uses two
                    // bytes per cell.
                    if (!bl_is_nvr)
                    {
                        LoadDatatoTable(index, ByteArr_Read);
                    }
                    else
                    {
                        LoadNVRDatatoTable(index, ByteArr_Read);
                    }
                }
            }
            // The result goes back to Bt_Read_Click, which turns it into bl_read_success.
            return ret;
        }

        //swicth textbox edit
        private void TextBoxEditable(int index, bool value)
        {
            // The change applies to every cell of the part, enabled or not.
            for (int i = 0; i < Tb_Data[index].GetLength(0); i++)
            {
                for (int j = 0; j < Tb_Data[index].GetLength(1); j++)
                {
                    // In ASC and DEC views cells are read-only. Casing is left normal so ASCII
                    // text shows as stored.
                    Tb_Data[index][i, j].ReadOnly = !value;
                    // Upper casing comes back only with HEX, where typed hex digits are shown
                    // uppercase.
                    if (!value)
                    {
                        Tb_Data[index][i, j].CharacterCasing = CharacterCasing.Normal;
                    }
                    else
                    {
                        Tb_Data[index][i, j].CharacterCasing = CharacterCasing.Upper;
                    }
                }
            }

        }

        //change data format
        private void Rb_DEC_Click(object sender, EventArgs e)
        {

            RadioButton rb = (RadioButton)sender;
            int index = Convert.ToInt32(rb.Name.Trim());
            // The cells become read-only before conversion, so decimal or ASCII text cannot be
            // typed back.
            TextBoxEditable(index, false);

            // Nothing is converted while the part has no table or group pages, since the selected
            // indexes would not point at a buffer row.
            if (Tab_Tables[index].TabCount > 0 && Tab_Table_Group[index].TabPages.Count > 0)
            {
                if (bl_view_compare_buffer)
                {
                    ConvertFormat(index, StrArr_Read_Compare_Buffer, "D");
                }
                else
                {
                    ConvertFormat(index, StrArr_Read_Buffer, "D");
                }
            }
        }

        private void Rb_ASC_Click(object sender, EventArgs e)
        {

            RadioButton rb = (RadioButton)sender;
            int index = Convert.ToInt32(rb.Name.Trim());
            // ASC also makes the cells read-only, because the shown characters cannot be written
            // back as hex.
            TextBoxEditable(index, false);

            if (Tab_Tables[index].TabCount > 0 && Tab_Table_Group[index].TabPages.Count > 0)
            {
                if (bl_view_compare_buffer)
                {
                    ConvertFormat(index, StrArr_Read_Compare_Buffer, "A");
                }
                else
                {
                    ConvertFormat(index, StrArr_Read_Buffer, "A");
                }
            }

        }

        private void Rb_HEX_Click(object sender, EventArgs e)
        {

            RadioButton rb = (RadioButton)sender;
            int index = Convert.ToInt32(rb.Name.Trim());

            // HEX makes the cells editable again and restores upper casing.
            TextBoxEditable(index, true);

            if (Tab_Tables[index].TabCount > 0 && Tab_Table_Group[index].TabPages.Count > 0)
            {
                if (bl_view_compare_buffer)
                {
                    ConvertFormat(index, StrArr_Read_Compare_Buffer, "H");
                }
                else
                {
                    ConvertFormat(index, StrArr_Read_Buffer, "H");
                }
            }
        }
           
        //change data format
        private void ConvertFormat(int index, string[,][,] data, string format)
        {
            // The selected group and table of the part pick the buffer row. The result is a flat
            // string array that LoadFormatData or LoadFormatNVRData puts into the cells.
            string[] sep;

            #region if not word
            if (!bl_is_nvr)
            {
                // Byte mode keeps one slot per cell, 128 for 8 rows, and every slot starts as "".
                sep = new string[int_row * int_column];
                for (int i = 0; i < sep.Length; i++)
                {
                    sep[i] = "";
                }
                // The format letter is "H", "A" or "D", as passed by the three radio handlers.
                switch (format)
                {
                    case "H":
                        for (int i = 0; i < sep.Length; i++)
                        {
                            // An empty buffer entry leaves the slot "", so unread cells stay blank
                            // in every format.
                            if (data[index, Tab_Table_Group[index].SelectedIndex][Tab_Tables[index].SelectedIndex, i] != "")
                            {
                                // The hex view copies the stored strings unchanged.
                                sep[i] = data[index, Tab_Table_Group[index].SelectedIndex][Tab_Tables[index].SelectedIndex, i];
                            }
                        }
                        break;
                    case "A":
                        for (int i = 0; i < sep.Length; i++)
                        {
                            if (data[index, Tab_Table_Group[index].SelectedIndex][Tab_Tables[index].SelectedIndex, i] != "")
                            {
                                // In byte mode "41" shows as "A" in ASC and as "65" in DEC.
                                sep[i] = Convert.ToChar(Convert.ToInt32(data[index, Tab_Table_Group[index].SelectedIndex][Tab_Tables[index].SelectedIndex, i], 16)).ToString();
                            }
                        }
                        break;
                    case "D":
                        for (int i = 0; i < sep.Length; i++)
                        {
                            if (data[index, Tab_Table_Group[index].SelectedIndex][Tab_Tables[index].SelectedIndex, i] != "")
                            {
                                // DEC parses the whole cell string as one hex number, so a
                                // two-byte cell "0102" shows as "258".
                                sep[i] = Convert.ToInt32(data[index, Tab_Table_Group[index].SelectedIndex][Tab_Tables[index].SelectedIndex, i], 16).ToString();
                            }
                        }
                        break;
                }

                // LoadFormatData writes only enabled cells.
                LoadFormatData(index, sep);
            }
            #endregion
           
            #region if word
            else
            {
                // Word mode keeps two slots per cell, one per byte, so the array has 128 * 2 = 256
                // entries for 8 rows.
                sep = new string[int_row * int_column * int_cell_byte];
                for (int i = 0; i < sep.Length; i++)
                {
                    sep[i] = "";
                }

                switch (format)
                {
                    case "H":
                        // The loop runs over cells, i from 0 to 127 for 8 rows, and each cell
                        // string must hold at least 4 hex characters.
                        for (int i = 0; i < sep.Length / int_cell_byte; i++)
                        {
                            if (data[index, Tab_Table_Group[index].SelectedIndex][Tab_Tables[index].SelectedIndex, i] != "")
                            {
                                // In word mode each buffer entry is a 4-hex-digit word, split into
                                // high and low byte halves. For example, "1A2B" becomes "1A" and
                                // "2B".
                                sep[int_cell_byte * i] = data[index, Tab_Table_Group[index].SelectedIndex][Tab_Tables[index].SelectedIndex, i].Substring(0, 2);
                                sep[int_cell_byte * i + 1] = data[index, Tab_Table_Group[index].SelectedIndex][Tab_Tables[index].SelectedIndex, i].Substring(2, 2);
                            }
                        }
                        break;
                    case "A":
                        for (int i = 0; i < sep.Length / int_cell_byte; i++)
                        {
                            if (data[index, Tab_Table_Group[index].SelectedIndex][Tab_Tables[index].SelectedIndex, i] != "")
                            {
                                // Each byte of the word becomes its own character, so "4142" shows
                                // as "AB".
                                sep[int_cell_byte * i] = Convert.ToChar(Convert.ToInt32(data[index, Tab_Table_Group[index].SelectedIndex][Tab_Tables[index].SelectedIndex, i].Substring(0, 2), 16)).ToString();
                                // NUL bytes become "" so the joined cell text has no control
                                // character.
                                if (sep[int_cell_byte * i] == "\0")
                                {
                                    sep[int_cell_byte * i] = "";
                                }
                                sep[int_cell_byte * i + 1] = Convert.ToChar(Convert.ToInt32(data[index, Tab_Table_Group[index].SelectedIndex][Tab_Tables[index].SelectedIndex, i].Substring(2, 2), 16)).ToString();
                                if (sep[int_cell_byte * i + 1] == "\0")
                                {
                                    sep[int_cell_byte * i + 1] = "";
                                }
                            }
                        }
                        break;
                    case "D":
                        for (int i = 0; i < sep.Length / int_cell_byte; i++)
                        {
                            if (data[index, Tab_Table_Group[index].SelectedIndex][Tab_Tables[index].SelectedIndex, i] != "")
                            {
                                // The word's decimal value is padded to 4 digits and split in
                                // halves to reuse the two-slot layout. For example, 0x1234 is
                                // 4660, which becomes "46" and "60" and shows as "4660".
                                string temp = Convert.ToInt32(data[index, Tab_Table_Group[index].SelectedIndex][Tab_Tables[index].SelectedIndex, i], 16).ToString().PadLeft(4, '0');
                                // The decimal value is split into two 2-character halves. The
                                // padding to 4 digits makes Substring(2, 2) valid for small
                                // values.
                                sep[int_cell_byte * i] = temp.Substring(0, 2);
                                sep[int_cell_byte * i + 1] = temp.Substring(2, 2);
                            }
                        }
                        break;
                }

                // LoadFormatNVRData writes every cell, including disabled ones.
                LoadFormatNVRData(index, sep);
            }
            #endregion
        }

        //load data
        private void LoadFormatData(int index, string[] data)
        {
            // A null array leaves the grid unchanged.
            if (data != null)
            {
                for (int i = 0; i < Tb_Data[index].GetLength(0); i++)
                {
                    for (int j = 0; j < Tb_Data[index].GetLength(1); j++)
                    {
                        if (Tb_Data[index][i, j].Enabled)
                        {
                            // Cell [i, j] takes entry i*int_column + j, the same flat index the
                            // buffers use.
                            Tb_Data[index][i, j].Text = data[i * int_column + j];
                        }
                    }
                }
            }
        }

        //load NVR data
        private void LoadFormatNVRData(int index, string[] data)
        {

            // A null array leaves the grid unchanged.
            if (data != null)
            {
                for (int i = 0; i < Tb_Data[index].GetLength(0); i++)
                {
                    // In word mode cell [i, j] reads slot i*32 + j*2 and the slot after it, so row
                    // 1, column 3 uses slots 38 and 39.
                    for (int j = 0; j < Tb_Data[index].GetLength(1); j++)
                    {
                        // Each cell shows its two halves joined and trimmed.
                        Tb_Data[index][i, j].Text = (data[i * int_column * int_cell_byte + j * int_cell_byte] + data[i * int_column * int_cell_byte + j * int_cell_byte + 1]).Trim();
                    }
                }
            }

        }

        //zoom in and out
        private void Bt_Zoom_Click(object sender, EventArgs e)
        {
            // The zoom state is kept only in the button text, so the toggle depends on the exact
            // strings "Zoom In" and "Zoom Out".
            if (Bt_Zoom.Text == "Zoom In")
            {
                ZoomInMode();
                // The text changes after the resize, so the button shows the action its next click
                // will take.
                Bt_Zoom.Text = "Zoom Out";
            }
            else
            {
                // Zooming out runs whenever the text is anything other than "Zoom In".
                ZoomOutMode();
                Bt_Zoom.Text = "Zoom In";
            }
        }

        /// <summary>
        /// Listeners subscribe here, and ZoomInMode raises the event after the resize.
        /// </summary>
        public event ZoomInEvent ZoomIn;

        //zoom in
        private void ZoomInMode()
        {
            
            // Name must hold "x,y". The numbers are parsed into old_location before zooming.
            this.old_location = new Point(Convert.ToInt32(Name.Split(',')[0]), Convert.ToInt32(Name.Split(',')[1]));
            // The control is hidden while it is resized and redocked, then shown again.
            this.Hide();
            // Setting Zoom_Factor rebuilds ft and ft1 first, so ResizeTables picks up the larger
            // fonts. At 1.2 the control becomes 15*55.6 + 57.6 + 30 + 28.8 + 5 = 955 px wide for 8
            // rows.
            Zoom_Factor = Convert.ToSingle(1.2);
            this.ResizeTables(flt_zoom_factor);
            // Zooming in floats the hosting dock content, and zooming out docks it right again.
            DockContent dockContent = base.Parent as DockContent;
            if (dockContent != null)
            {
                // Allowing both float and right docking lets the same content switch between the
                // two states.
                dockContent.DockAreas = DockAreas.Float | DockAreas.DockRight;
                dockContent.DockState = DockState.Float;
            }
            // Handlers run while the control is still hidden, before Show.
            if (ZoomIn != null)
            {
                ZoomIn();
            }
            // Show runs last, after every layout change, so the control appears at its new size.
            this.Show();
            
        }

        //define zoom out event
        public event ZoomOutEvent ZoomOut;

        private void ZoomOutMode()
        {
           
            this.Hide();
            // Zooming out restores factor 1 and the base font size of 8.
            Zoom_Factor = 1f;
            this.ResizeTables(flt_zoom_factor);
            DockContent dockContent = base.Parent as DockContent;
            if (dockContent != null)
            {
                dockContent.DockAreas = DockAreas.Float | DockAreas.DockRight;
                // DockState DockRight puts the content back into the right dock area.
                dockContent.DockState = DockState.DockRight;
            }
            if (ZoomOut != null)
            {
                ZoomOut();
            }
            this.Show();
        }

        /// <summary>
        /// Repeats the Load geometry with factor f for the existing controls. It moves and resizes
        /// them without creating any, so it needs Load to have run.
        /// </summary>
        private void ResizeTables(float f)
        {
            if(int_row == 16)
            {
                // The formula matches the one in Load, for both the 8-row and the 16-row case.
                Size = new Size(Convert.ToInt32((int_column - 1) * (int_base_width * f * int_cell_byte - 2f) + int_base_width * f * int_cell_byte + int_ver_tab_width * f + int_ver_lb_width * f + 5f),
                                                Convert.ToInt32((int_row - 1) * (int_base_height * f - 2f) + int_base_height * f + int_hor_tab_height * f + int_hor_lb_height * f + int_title_height * f + int_title_height_comp * f + int_control_base_height * f + 15+int_info_base_height*f*int_info_item_num)); 
            }
            else
            {
                Size = new Size(Convert.ToInt32((int_column - 1) * (int_base_width * f * int_cell_byte - 2f) + int_base_width * f * int_cell_byte + int_ver_tab_width * f + int_ver_lb_width * f + 5f),
                                                Convert.ToInt32(((int_row - 1) * (int_base_height * f - 2f) + int_base_height * f + int_hor_tab_height * f + int_hor_lb_height * f + int_title_height * f + int_control_base_height * f + 5) * Int_MSA_Table_Tab_Num
                                                + int_info_base_height*f*int_info_item_num));

            }
               
            // The compare group is 3 px taller here than at load, 22*f + 15.
            Grb_Comp_Buf.Size = new Size(Convert.ToInt32(Width - 5), Convert.ToInt32(int_title_height_comp * f + 15));
            Grb_Comp_Buf.Location = new Point(2, 0);
            Chk_Comp_Buf.Font = ft1;
            Chk_Comp_Buf.Size = new Size(Convert.ToInt32(int_title_chk_width * f), Convert.ToInt32(int_title_height_comp * f));
            Chk_Comp_Buf.Location = new Point(5, 10);
            Bt_View_Comp_Buf.Font = ft1;
            Bt_View_Comp_Buf.Size = new Size(Convert.ToInt32(int_title_bt_width * f), Convert.ToInt32(int_title_height_comp * f));
            Bt_View_Comp_Buf.Location = new Point(Convert.ToInt32(Grb_Comp_Buf.Width-5) - Bt_View_Comp_Buf.Width, 10);
            Bt_Set_Comp_Buf.Font = ft1;
            Bt_Set_Comp_Buf.Size = new Size(Convert.ToInt32(int_title_bt_width * f), Convert.ToInt32(int_title_height_comp * f));
            Bt_Set_Comp_Buf.Location = new Point(Bt_View_Comp_Buf.Left-Bt_Set_Comp_Buf.Width, 10);


            // AutoScroll is set again, since the panel may now be smaller than its stacked parts.
            Pl_Table.AutoScroll = true;
            if(int_row == 16)
            {
                Pl_Table.Size = new Size(Convert.ToInt32(Width - 5), Convert.ToInt32((int_row - 1) * (int_base_height * f - 2f) + int_base_height * f + int_hor_tab_height * f + int_hor_lb_height * f + int_title_height * f + int_control_base_height * f + 5));
            }
            else
            {
                Pl_Table.Size = new Size(Convert.ToInt32(Width - 5), Convert.ToInt32(((int_row - 1) * (int_base_height * f - 2f) + int_base_height * f + int_hor_tab_height * f + int_hor_lb_height * f + int_title_height * f + int_control_base_height * f + 5)*Int_MSA_Table_Tab_Num));
            }
            Pl_Table.Location = new Point(2, Convert.ToInt32(int_title_height_comp * f + 15));
            // Pl_Info is placed 5 px under the table panel and resized directly.
            Pl_Info.Size = new Size(Convert.ToInt32(Width - 5),Convert.ToInt32(int_info_base_height*f*int_info_item_num+5));
            Pl_Info.AutoScroll = true;
            Pl_Info.Location = new Point(2, Pl_Table.Bottom + 5);
            
            for (int i = 0; i < Int_MSA_Table_Tab_Num; i++)
            {
                // Parts are spaced 5 px apart here, while initial creation uses 2 px.
                Pl_Tables[i].Size = new Size(Pl_Table.Width, Convert.ToInt32((int_row - 1) * (int_base_height * f - 2f) + int_base_height * f + int_hor_tab_height * f + int_hor_lb_height * f + int_title_height * f + int_control_base_height * f));
                Pl_Tables[i].Location = new Point(0, (Pl_Tables[i].Height + 5) * i);
                Lb_Part_Index[i].Size = new Size(Pl_Tables[i].Width, Convert.ToInt32(int_title_height * f));
                // The title font is rebuilt from the new ft1, so part titles scale with the zoom
                // factor.
                Lb_Part_Index[i].Font = new Font(ft1.Name, ft1.Size, FontStyle.Bold);
                Lb_Part_Index[i].Location = new Point(0, 0);

                Pb_Simbol[i].SizeMode = PictureBoxSizeMode.Zoom;
                Pb_Simbol[i].Size = new Size(Convert.ToInt32(int_ver_tab_width * f), Convert.ToInt32(int_hor_tab_height * f));
                // The same resource image is assigned again at the new size.
                Pb_Simbol[i].Image = Properties.Resources.table_simbol;
                Pb_Simbol[i].Location = new Point(0, Convert.ToInt32(int_title_height * f));

                Tab_Table_Group[i].Alignment = TabAlignment.Left;
                Tab_Table_Group[i].Appearance = TabAppearance.Normal;
                Tab_Table_Group[i].DrawMode = TabDrawMode.OwnerDrawFixed;
                Tab_Table_Group[i].SizeMode = TabSizeMode.Fixed;
                Tab_Table_Group[i].Name = i.ToString();
                Tab_Table_Group[i].ShowToolTips = true;
                Tab_Table_Group[i].Font = ft;
                Tab_Table_Group[i].Size = new Size(Convert.ToInt32(int_ver_tab_width * f), Convert.ToInt32((int_row - 1) * (int_base_height * f - 2f) + int_base_height * f + int_hor_lb_height * f));
                Tab_Table_Group[i].Location = new Point(0, Pb_Simbol[i].Bottom);
                // The group tab height is recomputed from the new strip height, so the four tabs
                // still fill it.
                Tab_Table_Group[i].ItemSize = new Size((Tab_Table_Group[i].Height - 5) / Int_MSA_Table_Table_Group_Num, Tab_Table_Group[i].Width);

                Tab_Tables[i].Name = i.ToString();
                Tab_Tables[i].ShowToolTips = true;
                Tab_Tables[i].Font = ft;
                // The table tab strip keeps its span over the row labels and all columns at the
                // new factor.
                Tab_Tables[i].Size = new Size(Convert.ToInt32((int_column - 1) * (int_base_width * int_cell_byte * f - 2f) + int_base_width * f * int_cell_byte + int_ver_lb_width * f), Convert.ToInt32(int_hor_tab_height * f));
                Tab_Tables[i].Location = new Point(Pb_Simbol[i].Right, Pb_Simbol[i].Top);

                Pb_Visual[i].Size = new Size(Convert.ToInt32(int_ver_lb_width * f), Convert.ToInt32(int_hor_lb_height * f));
                // The corner box follows the group strip and the table tab strip.
                Pb_Visual[i].Location = new Point(Tab_Table_Group[i].Right, Tab_Tables[i].Bottom);

                Bt_Clear[i].Size = new Size(Convert.ToInt32(int_control_base_width * f), Convert.ToInt32(int_control_base_height * f));
                Bt_Clear[i].Font = ft;
                // The part buttons are placed right to left again, from the new panel width.
                Bt_Clear[i].Location = new Point(Pl_Tables[i].Width - Bt_Clear[i].Width, Tab_Table_Group[i].Bottom);

                Bt_Save[i].Size = new Size(Convert.ToInt32(int_control_base_width * f), Convert.ToInt32(int_control_base_height * f));
                Bt_Save[i].Font = ft;
                Bt_Save[i].Location = new Point(Bt_Clear[i].Left - Bt_Save[i].Width, Bt_Clear[i].Top);

                Bt_Write[i].Size = new Size(Convert.ToInt32(int_control_base_width * f), Convert.ToInt32(int_control_base_height * f));
                Bt_Write[i].Font = ft;
                Bt_Write[i].Location = new Point(Bt_Clear[i].Left - Bt_Write[i].Width, Bt_Save[i].Top);

                Bt_Read[i].Size = new Size(Convert.ToInt32(int_control_base_width * f), Convert.ToInt32(int_control_base_height * f));
                Bt_Read[i].Font = ft;
                Bt_Read[i].Location = new Point(Bt_Write[i].Left - Bt_Read[i].Width, Bt_Write[i].Top);

                Rb_DEC[i].Size = new Size(Convert.ToInt32(int_control_base_width * f), Convert.ToInt32(int_control_base_height * f));
                Rb_DEC[i].Font = ft;
                Rb_DEC[i].Location = new Point(Bt_Read[i].Left - Rb_DEC[i].Width - 10, Bt_Read[i].Top);

                Rb_ASC[i].Size = new Size(Convert.ToInt32(int_control_base_width * f), Convert.ToInt32(int_control_base_height * f));
                Rb_ASC[i].Font = ft;
                Rb_ASC[i].Location = new Point(Rb_DEC[i].Left - Rb_ASC[i].Width, Rb_DEC[i].Top);

                Rb_HEX[i].Size = new Size(Convert.ToInt32(int_control_base_width * f), Convert.ToInt32(int_control_base_height * f));
                Rb_HEX[i].Font = ft;
                Rb_HEX[i].Location = new Point(Rb_ASC[i].Left - Rb_HEX[i].Width, Rb_ASC[i].Top);

            }

            // Labels and cells use the same offsets as in CreateTabpage, with f in place of the
            // zoom factor.
            for (int i = 0; i < Int_MSA_Table_Tab_Num; i++)
            {
                for (int j = 0; j < Lb_Horizontal.GetLength(1); j++)
                {
                    Lb_Horizontal[i, j].Size = new Size(Convert.ToInt32(int_base_width * int_cell_byte * f), Convert.ToInt32(int_hor_lb_height * f));
                    // The column headers keep their text and only move and resize.
                    Lb_Horizontal[i, j].Location = new Point(Convert.ToInt32(int_ver_lb_width * f + int_ver_tab_width * f + j * (int_base_width * f * int_cell_byte - 2f)), Pb_Simbol[i].Bottom);
                    Lb_Horizontal[i, j].Font = ft;
                }
                for (int j = 0; j < Lb_Vertical.GetLength(1); j++)
                {
                    Lb_Vertical[i, j].Size = new Size(Convert.ToInt32(int_ver_lb_width * f), Convert.ToInt32(int_base_height * f));
                    Lb_Vertical[i, j].Location = new Point(Convert.ToInt32(int_ver_tab_width * f), Convert.ToInt32(int_hor_lb_height * f + int_hor_tab_height * f + int_title_height * f + (int_base_height * f - 2f) * j));
                    Lb_Vertical[i, j].Font = ft;
                }

                for (int j = 0; j < Tb_Data[i].GetLength(0); j++)
                {
                    for (int k = 0; k < Tb_Data[i].GetLength(1); k++)
                    {
                        Tb_Data[i][j, k].Size = new Size(Convert.ToInt32(int_base_width * int_cell_byte * f), Convert.ToInt32(int_base_height * f));
                        // Each cell keeps its text, Name and Enabled state, and only its bounds
                        // and font change.
                        Tb_Data[i][j, k].Location = new Point(Convert.ToInt32(int_ver_lb_width * f + int_ver_tab_width * f + k * (int_base_width * int_cell_byte * f - 2f)), Convert.ToInt32(int_hor_lb_height * f + int_hor_tab_height * f + int_title_height * f + (int_base_height * f - 2f) * j));
                        Tb_Data[i][j, k].Multiline = true;
                        Tb_Data[i][j, k].TextAlign = HorizontalAlignment.Center;
                        Tb_Data[i][j, k].Font = ft1;
                    }
                }

            }

            for (int i = 0; i < Int_MSA_Table_Tab_Num; i++)
            {
                for (int j = 0; j < Int_MSA_Table_Table_Group_Num; j++)
                {
                    // The group page fonts follow ft.
                    Tp_Group[i, j].Font = ft; ;
                }
            }

            #region Managment Panel

            // The management panel sizes are recomputed from f the same way as in CreateInfo.
            Size ls = new Size(Convert.ToInt32(int_info_lb_width * f), Convert.ToInt32(int_info_lb_height * f));
            // The info text boxes are resized from Pl_Info's new width, as in CreateInfo.
            Size cs = new Size(Convert.ToInt32(Pl_Info.Width - int_info_lb_width * f - int_control_base_width * f * 2), Convert.ToInt32(int_control_base_height * f));
            Size bs = new Size(Convert.ToInt32(int_control_base_width * f), Convert.ToInt32(int_control_base_height * f));
            int dis = 0;

            #region part number

            Lb_PN.Font = ft;
            Lb_PN.Size = ls;
            Lb_PN.Location = new Point(0, 0);

            Tb_PN.Size = cs;
            Tb_PN.Font = ft;
            Tb_PN.Location = new Point(Lb_PN.Right, 0);

            Bt_Read_PN.Font = ft;
            Bt_Read_PN.Size = bs;
            Bt_Read_PN.Location = new Point(Tb_PN.Right, 0);

            Bt_Set_PN.Font = ft;
            Bt_Set_PN.Size = bs;
            Bt_Set_PN.Location = new Point(Bt_Read_PN.Right, 0);
            // dis carries the row bottom down, as in CreateInfo.
            dis = Bt_Read_PN.Bottom;

            #endregion

            #region serial number

            Lb_SN.Font = ft;
            Lb_SN.Size = ls;
            Lb_SN.Location = new Point(0, dis);

            Tb_SN.Size = cs;
            Tb_SN.Font = ft;
            Tb_SN.Location = new Point(Lb_SN.Right, dis);

            Bt_Read_SN.Font = ft;
            Bt_Read_SN.Size = bs;
            Bt_Read_SN.Location = new Point(Tb_SN.Right, dis);

            Bt_Set_SN.Font = ft;
            Bt_Set_SN.Size = bs;
            Bt_Set_SN.Location = new Point(Bt_Read_SN.Right, dis);
            dis = Bt_Read_SN.Bottom;

            #endregion

            #region fw version

            Lb_FW.Font = ft;
            Lb_FW.Size = ls;
            Lb_FW.Location = new Point(0, dis);

            Tb_FW.Size = cs;
            Tb_FW.Font = ft;
            Tb_FW.Location = new Point(Lb_FW.Right, dis); 

            Bt_Read_FW.Font = ft;
            Bt_Read_FW.Size = bs;
            Bt_Read_FW.Location = new Point(Tb_FW.Right, dis);
            dis = Bt_Read_FW.Bottom;

            #endregion

            #region Zoom In/Out Mode

            Bt_Zoom.Font = ft;
            // The three wide buttons here scale from 130 px.
            Bt_Zoom.Size = new Size(Convert.ToInt32(130 * f), bs.Height);
            Bt_Zoom.Location = new Point(Pl_Info.Width - Bt_Zoom.Width, Bt_Read_FW.Bottom + 5);
  
            Bt_Config_Tables.Font = ft;
            Bt_Config_Tables.Size = new Size(Convert.ToInt32(130 * f), bs.Height);
            // Config Tables follows Bt_Zoom to its left, 5 px below the firmware row.
            Bt_Config_Tables.Location = new Point(Bt_Zoom.Left - Bt_Config_Tables.Width, Bt_Read_FW.Bottom + 5);

            Bt_Module_Setup.Font = ft;
            Bt_Module_Setup.Size = new Size(Convert.ToInt32(130 * f), bs.Height);
            Bt_Module_Setup.Location = new Point(Bt_Config_Tables.Left - Bt_Module_Setup.Width, Bt_Read_FW.Bottom + 5);

            #endregion

            #region Flash Trigger

            Bt_Trigger_Flash.Font = ft;
            Bt_Trigger_Flash.Size = new Size(Convert.ToInt32(90 * f), bs.Height);
            // The flash button stays 90 px wide times f, left of Module Setup.
            Bt_Trigger_Flash.Location = new Point(Bt_Module_Setup.Left - Bt_Trigger_Flash.Width, Bt_Read_FW.Bottom + 5);
            #endregion

            #endregion
        }

        /// <summary>
        /// Opens the module setup form with the table lists from the XML and the save/load config,
        /// and disables the button until the form closes.
        /// </summary>
        private void Bt_Module_Setup_Click(object sender, EventArgs e)
        {
            // Doing and Done enclose opening the form, not the form's own work.
            Doing("Loading");

            string[] sep = new string[1] { "---" };

            Bt_Module_Setup.Enabled = false;
            // A new setup form is created on every click, once the button is enabled again.
            Module_Setup.Module_Setup ms = new Module_Setup.Module_Setup();
            // IsMSATable is set on the form before it is shown.
            ms.IsMSATable = true;

            if (Cls_ReadTableXmlFile.ReadXml(Str_Source_Path, "MSA") == 1)
            {
                // The device list and the address, format and length lists are handed over as
                // arrays split on "---".
                ms.Str_Table_Dev = Cls_ReadTableXmlFile.Str_Table_Dev.Split(sep, StringSplitOptions.RemoveEmptyEntries);
                // The first device entry gives the default address, and the global I2C address
                // replaces it when enabled.
                ms.Int_I2C_Addr = Convert.ToInt32(ms.Str_Table_Dev[0].Trim(), 16);
                if (bl_use_global_i2c_addr)
                {
                    ms.Bl_USE_Global_I2C = bl_use_global_i2c_addr;
                    ms.Int_I2C_Addr = I2C_Addr;
                }

                // Only the first comm frame entry is passed on, parsed as hex.
                ms.Int_Comm_Frame = Convert.ToInt32(Cls_ReadTableXmlFile.Str_Table_Comm_Frame.Split(sep, StringSplitOptions.RemoveEmptyEntries)[0], 16);
                if (bl_use_global_comm_frame)
                {
                    ms.Int_Comm_Frame = Comm_Frame;
                }

                // The form gets the raw per-table lists in XML order.
                ms.Str_Table_Init_Addr = Cls_ReadTableXmlFile.Str_Table_Addr.Split(sep, StringSplitOptions.RemoveEmptyEntries);
                ms.Str_Table_Data_Format = Cls_ReadTableXmlFile.Str_Table_Data_Format.Split(sep, StringSplitOptions.RemoveEmptyEntries);
                ms.Str_Table_Data_Length = Cls_ReadTableXmlFile.Str_Table_Data_Length.Split(sep, StringSplitOptions.RemoveEmptyEntries);

                if (Cls_ReadTableXmlFile.Read_Table_Config_ini(Str_Source_Path, "MSA") == 1)
                {
                    // An empty save/load config is not split, so the form keeps its own value for
                    // that property.
                    if(Cls_ReadTableXmlFile.Str_Table_Save_Load_Config != "")
                    ms.StrArr_Table_Save_Load_Config = Cls_ReadTableXmlFile.Str_Table_Save_Load_Config.Split('#');
                }
            }

            // Show is modeless, so the handlers are attached after the form is visible, and Done
            // runs at once while the form stays open.
            ms.Show();
            // The button stays disabled until the setup form closes.
            ms.FormClosing += new FormClosingEventHandler(Ms_FormClosing);
            // The form's saving, loading and done events are forwarded to Doing and Done through
            // the handlers below.
            ms.Is_Saving += new Module_Setup.Module_Setup.DoingEvent(Ms_Is_Saving);
            ms.Is_Loading += new Module_Setup.Module_Setup.DoingEvent(Ms_Is_Loading);
            ms.Is_Done += new Module_Setup.Module_Setup.DoneEvent(Ms_Is_Done);

            Done();
        }

        /// <summary>
        /// Ms_Is_Done, Ms_Is_Loading and Ms_Is_Saving forward the setup form's progress events to
        /// Done and Doing.
        /// </summary>
        private void Ms_Is_Done()
        {
            Done();
        }

        private void Ms_Is_Loading()
        {
            Doing("Loading");
        }

        private void Ms_Is_Saving()
        {
            Doing("Saving");
        }

        private void Ms_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing the form re-enables the button, whatever the form did.
            Bt_Module_Setup.Enabled = true;
        }

        /// <summary>
        /// Opens the table mapping form with the part and group counts, the XML lists and the
        /// current config. Tm_FormClosing reloads the tables when the form asks for it.
        /// </summary>
        private void Bt_Config_Tables_Click(object sender, EventArgs e)
        {
            Doing("Loading");
            
            // The button stays disabled until Tm_FormClosing runs.
            Bt_Config_Tables.Enabled = false;
            Table_Mapping.Table_Mapping ms = new Table_Mapping.Table_Mapping();
            // The type string tells the form which table set it edits.
            ms.Str_Type = "MSA";
            // The form receives the same part and group counts the control uses, so a mapping it
            // writes fits part_config.
            ms.Int_Table_Tab_Num = Int_MSA_Table_Tab_Num;
            ms.Int_Table_Table_Group_Num = Int_MSA_Table_Table_Group_Num;
            // The config path depends on whether the source path contains "Table".
            if(Str_Source_Path.IndexOf("Table") == -1)
            {
                ms.str_path = "\\MSA\\MSA_Config.ini";
            }
            else
            {
                ms.str_path = "\\MSA_Table\\MSA_Config.ini";
            }


            // The lists are read again from disk here, not taken from the control's fields.
            if (Cls_ReadTableXmlFile.ReadXml(Str_Source_Path, "MSA") == 1)
            {
                ms.Str_Table_Dev = Cls_ReadTableXmlFile.Str_Table_Dev;
                ms.Str_Table_Comm_Frame = Cls_ReadTableXmlFile.Str_Table_Comm_Frame;
                ms.Str_Table_Init_Addr = Cls_ReadTableXmlFile.Str_Table_Addr;
                ms.Str_Table_Data_Format = Cls_ReadTableXmlFile.Str_Table_Data_Format;
                ms.Str_Table_Data_Length = Cls_ReadTableXmlFile.Str_Table_Data_Length;
                ms.Str_Table_Name = Cls_ReadTableXmlFile.Str_Table_Name;
                ms.Str_Table_Des = Cls_ReadTableXmlFile.Str_Table_Description;
                ms.Str_Table_Delay = Cls_ReadTableXmlFile.Str_Table_Delay;
                if (Cls_ReadTableXmlFile.Read_Table_Config_ini(Str_Source_Path, "MSA") == 1)
                {
                    // Both config strings must be non-empty before either one is passed on.
                    if (Cls_ReadTableXmlFile.Str_Table_Config != "" && Cls_ReadTableXmlFile.Str_Table_Save_Load_Config != "")
                    {
                        ms.StrArr_Table_Config = Cls_ReadTableXmlFile.Str_Table_Config.Split('#');
                        ms.StrArr_Table_Save_Load_Config = Cls_ReadTableXmlFile.Str_Table_Save_Load_Config.Split('#');
                    }
                }
            }
   
            // The form is modeless, so Done runs right after it opens.
            ms.Show();
            // The closing handler is attached after Show and reads NeedReload from the sender.
            ms.FormClosing += new FormClosingEventHandler(Tm_FormClosing);

            Done();
        }

        private void Tm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The sender is the mapping form that is closing.
            Table_Mapping.Table_Mapping tm = (Table_Mapping.Table_Mapping)sender;
            Bt_Config_Tables.Enabled = true;
            // Tables are rebuilt only when the mapping form reports a change. Each part then goes
            // back to group 0.
            if (tm.NeedReload)
            {
                // Doing is paired with the Done at the end of this block.
                Doing("Loading");

                // The lists are read again from disk rather than taken from the form.
                if (Cls_ReadTableXmlFile.ReadXml(Str_Source_Path, "MSA") == 1)
                {
                    Str_MSA_Table_Dev = Cls_ReadTableXmlFile.Str_Table_Dev;
                    Str_MSA_Table_Comm_Frame = Cls_ReadTableXmlFile.Str_Table_Comm_Frame;
                    Str_MSA_Table_Init_Addr = Cls_ReadTableXmlFile.Str_Table_Addr;
                    Str_MSA_Table_Data_Length = Cls_ReadTableXmlFile.Str_Table_Data_Length;
                    Str_MSA_Table_Data_Format = Cls_ReadTableXmlFile.Str_Table_Data_Format;
                    Str_MSA_Table_Name = Cls_ReadTableXmlFile.Str_Table_Name;
                    Str_MSA_Table_Des = Cls_ReadTableXmlFile.Str_Table_Description;
                    Str_MSA_Table_Delay = Cls_ReadTableXmlFile.Str_Table_Delay;

                    if (Cls_ReadTableXmlFile.Read_Table_Config_ini(Str_Source_Path, "MSA") == 1)
                    {
                        // The config entries are split on '#' again and replace the previous
                        // entries.
                        StrArr_MSA_Table_Config = Cls_ReadTableXmlFile.Str_Table_Config.Split('#');
                        if (StrArr_MSA_Table_Config != null && StrArr_MSA_Table_Config.Length > 0)
                        {
                            try
                            {
                                HandleTableInfo();
                                // HandleConfigInfo replaces part_config and all buffers, so read
                                // and compare data from before the reload are lost. HandleInfo is
                                // not repeated.
                                HandleConfigInfo(Int_MSA_Table_Tab_Num, Int_MSA_Table_Table_Group_Num, StrArr_MSA_Table_Config);
                                for (int i = 0; i < Tab_Table_Group.Length; i++)
                                {
                                    // Setting index 0 raises SelectedIndexChanged only for parts
                                    // whose group was not already 0. HandleConfigInfo has already
                                    // loaded group 0 for each part.
                                    Tab_Table_Group[i].SelectedIndex = 0 ;
                                }
                            }
                            catch
                            {
                                // The message names the config and XML files under MSA_Part.
                                MessageBox.Show("Load Table Configuration Error\r\nPlease Check if '\\MSA_Part\\MSA_Config.ini' matches '\\MSA_Part\\MSA_Table.xml' ", "Load Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }

                        }
                    }
                }
                // Done is reached whether or not the reload succeeded.
                Done();

            }
        }

        private void Bt_View_Comp_Buf_Click(object sender, EventArgs e)
        {
            // The flag is set before the view is filled and cleared again at its end.
            bl_view_compare_buffer = true;
            ViewCompareBuffer();
        }

        private void Bt_Set_Comp_Buf_Click(object sender, EventArgs e)
        {
            Doing("Reading");

            // SetCompareBuffer returns 1 only when every slot read succeeded.
            int ret = SetCompareBuffer();
            if (ret != 1)
            {
                // On failure, the compare buffer keeps whatever the successful reads stored before
                // the stop.
                MessageBox.Show("Set Compare Buffer Failed!", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else
            {
                MessageBox.Show("Set Compare Buffer Done!", "Information", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

            }
            // Done pairs with the Doing at the start of the handler.
            Done();
            
        }

        private void Chk_Comp_Buf_Click(object sender, EventArgs e)
        {
            // The flag only affects the next LoadBuffer call, after a tab or group switch or a
            // read. The grid is not refreshed here.
            CheckBox CB = (CheckBox)sender;
            if (CB.Checked)
            {
                bl_open_compare_buffer = true;
            }
            else
            {
                bl_open_compare_buffer = false;
            }
        }

        /// <summary>
        /// With 2 parts and 4 groups, slots [0,0] to [0,3] are read first, then [1,0] to [1,3].
        /// </summary>
        private int SetCompareBuffer()
        {
            int ret = 0;

            for (int i = 0; i < Int_MSA_Table_Tab_Num; i++)
            {
                for (int j = 0; j < Int_MSA_Table_Table_Group_Num; j++)
                {
                    // All parts and groups are read in order, and the first non-1 result stops
                    // everything. A slot with no config returns 0 and ends the pass there.
                    ret=ReadandSet(i, j, part_config[i, j]);
                    // The inner break leaves the group loop, and the outer check then leaves the
                    // part loop.
                    if (ret != 1)
                    {
                        break;
                    }
                }
                if (ret != 1)
                {
                    break;
                }
            }

            return ret;
        }

        private int ReadandSet(int part_num, int group_num, string config)
        {

            // ret stays 0 for a null config, so an unconfigured slot counts as a failure.
            int ret = 0;
            string[] sep = new string[1] {"---"};
            string[] g_element;
            string[] g_tab;
            // The flag at index 4 of the config is read only for a non-null config.
            if (config != null)
            {

                // A slot flagged "0" has no tables and counts as success.
                if (config[4].ToString() != "0")
                {
                    // The table names after "---" become their joined info strings in the order
                    // the tabs are created, so table index i matches tab page i.
                    config = config.Split(sep, StringSplitOptions.RemoveEmptyEntries)[1].Trim();
                    g_element = config.Split(',');
                    g_tab = new string[g_element.Length];

                    for (int i = 0; i < g_element.Length; i++)
                    {
                        // A name with no match gives "", and ReadData then has no fields to index.
                        g_tab[i] = GetTabpageInfo(g_element[i].Trim());
                    }

                    if (int_row == 16)
                    {
                        for (int i = 0; i < g_tab.Length; i++)
                        {
                            // Each table is read into compare buffer row i, and the first failure
                            // ends this slot and is returned.
                            ret = ReadData(part_num, group_num, i, g_tab[i]);
                            if (ret != 1)
                            {
                                break;
                            }
                        }
                    }
                    else
                    {
                        for (int i = 0; i < g_tab.Length; i++)
                        {
                            ret = ReadData(part_num, group_num, i, g_tab[i]);
                            if (ret != 1)
                            {
                                break;
                            }
                        }

                    }
                }
                else
                {
                    ret = 1;
                }
            }

            // The result is 1 when every table read succeeded or the slot has no tables.
            return ret;
        }

        private void ViewCompareBuffer()
        {

            // Both arrays exist only after Load has built the grids and buffers.
            if (StrArr_Read_Compare_Buffer != null && Tb_Data != null)
            {
                for (int k = 0; k < Int_MSA_Table_Tab_Num; k++)
                {
                    // Parts with no selected group or table, or with no compare data for the
                    // selected group, are skipped.
                    if (Tab_Table_Group[k].SelectedIndex < 0 || Tab_Tables[k].SelectedIndex < 0 || StrArr_Read_Compare_Buffer[k, Tab_Table_Group[k].SelectedIndex] == null)
                    {
                        continue;
                    }
                    // Only the selected table of each part is shown, using the same flat index as
                    // LoadBuffer.
                    for (int i = 0; i < Tb_Data[k].GetLength(0); i++)
                    {
                        for (int j = 0; j < Tb_Data[k].GetLength(1); j++)
                        {
                            // Compare entries that are "" are skipped, so those cells keep their
                            // current text.
                            if (Tb_Data[k][i, j].Enabled && StrArr_Read_Compare_Buffer[k, Tab_Table_Group[k].SelectedIndex][Tab_Tables[k].SelectedIndex, i * int_column + j] != "")
                            {
                                // The compare text replaces the cell's text and resets the
                                // background to White.
                                Tb_Data[k][i, j].Text = StrArr_Read_Compare_Buffer[k, Tab_Table_Group[k].SelectedIndex][Tab_Tables[k].SelectedIndex, i * int_column + j];
                                Tb_Data[k][i, j].BackColor = Color.White;
                            }
                        }
                    }
                }
            }
            // The view flag is cleared at the end. Later format switches therefore work on the
            // read buffer unless View is pressed again.
            bl_view_compare_buffer = false;
        }

        #region checksum

        private void Bt_Clear_Checksum_Click(object sender, EventArgs e)
        {
            // Only checked rows are cleared: the value and status are emptied and the colors
            // reset, while the address text stays.
            Doing("Clearing");

            if (Chk_Checksum != null)
            {
                // The row arrays are parallel, so one index reaches every control of a row.
                for (int i = 0; i < Chk_Checksum.Length; i++)
                {
                    if (Chk_Checksum[i].Checked)
                    {
                        Tb_Addr_Init[i].BackColor = Color.White;
                        Tb_Addr_End[i].BackColor = Color.White;
                        Tb_Addr_Checksum[i].BackColor = Color.White;
                        Tb_Checksum[i].Text = "";
                        Tb_Checksum[i].BackColor = Color.Lavender;
                        // The status image is removed together with the value.
                        Pb_Checksum[i].Image = null;
                    }
                }
            }

            Done();
            
        }

        private void Chk_Checksum_All_Click(object sender, EventArgs e)
        {
            if (Chk_Checksum != null)
            {
                for (int i = 0; i < Chk_Checksum.Length; i++)
                {
                    // Setting Checked in code does not raise Click, so Chk_Checksum_Click does not
                    // run for each row here.
                    Chk_Checksum[i].Checked = Chk_Checksum_All.Checked;
                }
            }
        }

        private void Chk_Checksum_Click(object sender, EventArgs e)
        {
            int num = 0;            
            if (Chk_Checksum != null)
            {
                for (int i = 0; i < Chk_Checksum.Length; i++)
                {
                    if (Chk_Checksum[i].Checked)
                    {
                        num++;
                    }
                }
                // The "all" box follows the rows only when all or none are checked. Mixed states
                // leave it unchanged.
                if (num == Chk_Checksum.Length)
                {
                    Chk_Checksum_All.Checked = true;
                }
                else if (num == 0)
                {
                    Chk_Checksum_All.Checked = false;
                }
            }
            CheckBox chk = (CheckBox)sender;
            this.tt.SetToolTip(chk, chk.Name);
           
        }

        private void Chk_Checksum_MouseLeave(object sender, EventArgs e)
        {
            CheckBox chk = (CheckBox)sender;
            this.tt.SetToolTip(chk, "");
        }

        private void Chk_Checksum_MouseHover(object sender, EventArgs e)
        {
            CheckBox chk = (CheckBox)sender;
            this.tt.SetToolTip(chk, chk.Name);
        }

        private void Bt_Update_Click(object sender, EventArgs e)
        {
            int num = 0;

            // Doing and Done enclose both modes.
            Doing("Setting");

            // Manual writes the typed values. Auto writes only after every checked row calculates
            // successfully.
            if (Cmb_Checksum_Mode.SelectedItem.ToString() == "Manual")
            {
                // Status pictures of checked rows are cleared before a new write, so old Pass or
                // Fail images do not remain.
                ClearStatus();

                SetChecksum();
            }
            else
            {
                ClearStatus();
                
                // CalculateChecksum returns 1 only when every checked row calculated, and its
                // results replace the value boxes before SetChecksum writes them.
                num = CalculateChecksum();

                if (num == 1)
                {
                    // SetChecksum writes whatever the value boxes hold after the calculation.
                    SetChecksum();
                }
            }

            Done();
            
        }

        private void Bt_Calculate_Click(object sender, EventArgs e)
        {
            Doing("Calculating");

            // Only the calculation runs here, and nothing is written to the module.
            ClearStatus();
            CalculateChecksum();

            Done();

        }

        private void Tb_Checksum_KeyPress(object sender, KeyPressEventArgs e)
        {
            string data = "0123456789abcdefABCDEF";
            // Same key filter as the data cells. Only hex digits and backspace reach the box.
            if (data.IndexOf(e.KeyChar.ToString()) == -1 && e.KeyChar != 8 || e.KeyChar == 13)
            {
                TextBox tb = (TextBox)sender;
                // Every key that reaches this block is dropped from the box.
                e.Handled = true;
                if (e.KeyChar == 8)
                {
                    tb.BackColor = Color.White;
                }
            }
        }

        /// <summary>
        /// In Auto mode calculation happens inside Set, so the separate Calculate button is
        /// disabled.
        /// </summary>
        private void Cmb_Checksum_Mode_SelectionChangeCommitted(object sender, EventArgs e)
        {
            if (Cmb_Checksum_Mode.SelectedItem.ToString() == "Manual")
            {
                ClearStatus();
                // Switching modes also clears the status of checked rows.
                Bt_Calculate.Enabled = true;
            }
            else
            {
                ClearStatus();
                Bt_Calculate.Enabled = false;
            }       
        }

        /// <summary>
        /// For each checked row, asks the driver to compute the checksum over the start to end
        /// range and shows the result as hex in the value box. It returns 1 only if all checked
        /// rows succeeded.
        /// </summary>
        private int CalculateChecksum()
        {
            int ret = 0;            

            // With no row checked this returns 0. In Auto mode nothing is then written.
            if (Chk_Checksum != null)
            {
                for (int i = 0; i < Chk_Checksum.Length; i++)
                {
                    if (Chk_Checksum[i].Checked)
                    {
                        // All three address boxes must hold text.
                        if (Tb_Addr_Init[i].Text.Trim() != "" && Tb_Addr_End[i].Text.Trim() != "" && Tb_Addr_Checksum[i].Text.Trim() != "")
                        {
                            string[] sep = new string[1] { "---" };
                            // The record kept in the value box's Name gives the address, frame and
                            // lengths, in Str_Checksum field order.
                            string[] str = Tb_Checksum[i].Name.Trim().Split(sep, StringSplitOptions.RemoveEmptyEntries);

                            int I2C_Addr, comm_frame, Addr_Init, Addr_End, Page, BitWidth;
                            
                            I2C_Addr = Convert.ToInt32(str[1].Trim(), 16);
                            if (bl_use_global_i2c_addr)
                            {
                                I2C_Addr = base.I2C_Addr;
                            }
                            
                            comm_frame = Convert.ToInt32(str[2].Trim(), 16);
                            if (bl_use_global_comm_frame)
                            {
                                comm_frame = Comm_Frame;
                            }
                            
                            // The boxes hold hex without a prefix, so "017E" becomes 0x17E.
                            Addr_Init = Convert.ToInt32(Tb_Addr_Init[i].Text.Trim(), 16);
                            Addr_End = Convert.ToInt32(Tb_Addr_End[i].Text.Trim(), 16);
                            // Fields 6 and 7 are read as decimal.
                            Page = Convert.ToInt32(str[6].Trim());
                            BitWidth = Convert.ToInt32(str[7].Trim());

                            // The result buffer holds Page*BitWidth bytes, using fields 6 and 7 of
                            // the checksum record.
                            byte[] data = new byte[Page * BitWidth];

                            // The driver call gets the start and end addresses and Page, and fills
                            // data with the result.
                            ret = Cls_edriver_msa_dll.Edriver_MSA_Checksum_Cal(I2C_Addr, comm_frame, Addr_Init, Addr_End,
                                                                    Page, out data, data.Length ,out ByteArr_Error, ByteArr_Error.Length);

                            ErrorcodeControl("Calculate Checksum:", ret, ByteArr_Error);

                            if (ret == 1)
                            {
                                // A null result leaves the value box unchanged, but the row still
                                // counts as a success.
                                if (data != null)
                                {
                                    string temp = "";
                                    for (int j = 0; j < data.Length; j++)
                                    {
                                        // The result bytes are joined as uppercase hex, two
                                        // characters per byte.
                                        temp += data[j].ToString("X2");
                                    }
                                    // An existing value is compared to the new result before being
                                    // overwritten. A mismatch is marked salmon, so a typed
                                    // expected value can be checked against the module.
                                    if (Tb_Checksum[i].Text.Trim() != "")
                                    {
                                        // The comparison is exact, so a shorter typed value counts
                                        // as a mismatch.
                                        if (temp != Tb_Checksum[i].Text.Trim())
                                        {
                                            Tb_Checksum[i].BackColor = Color.LightSalmon;
                                        }
                                        else
                                        {
                                            Tb_Checksum[i].BackColor = Color.Lavender;
                                        }
                                    }
                                    // The calculated value always replaces the text, even after a
                                    // mismatch is marked.
                                    Tb_Checksum[i].Text = temp;
                                }
                                
                                // continue moves on to the next row with ret still 1.
                                continue;
                                
                            }
                            else
                            {
                                // A failed calculation sets 0 and stops at this row, and later
                                // checked rows keep their old values.
                                ret = 0;
                                break;
                            }
                        }
                        else
                        {
                            // A checked row with any empty address box stops the loop and returns
                            // 0. In Auto mode this prevents the write.
                            ret = 0;
                            // The warning appears once and names no row, and the rows after it are
                            // not calculated.
                            MessageBox.Show("Please input address !", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            break;
                        }
                 
                    }
                }

                
            }

            // With no checked rows, or with no checksum records, the result is 0.
            return ret;
        }
        
        /// <summary>
        /// For each checked row, writes the value box to the checksum address and reads it back to
        /// confirm. It ends with a flash trigger when the last processed row succeeded.
        /// </summary>
        private void SetChecksum()
        {
            if (Chk_Checksum != null)
            {
                // ret starts at 0, so with no checked rows the flash trigger does not run.
                int ret = 0 ;
                for (int i = 0; i < Chk_Checksum.Length; i++)
                {
                    if (Chk_Checksum[i].Checked)
                    {
                        // The checksum address box and the value box must both hold text.
                        // Otherwise a warning is shown and later rows are skipped.
                        if (Tb_Addr_Checksum[i].Text.Trim() != "" && Tb_Checksum[i].Text.Trim() != "")
                        {
                            string[] sep = new string[1] { "---" };
                            string[] str = Tb_Checksum[i].Name.Trim().Split(sep, StringSplitOptions.RemoveEmptyEntries);

                            int I2C_Addr, comm_frame, Addr_Checksum, Page, BitWidth, ByteAddr, BitOffset, ByteLength;
                            int ByteLength_Need;

                            I2C_Addr = Convert.ToInt32(str[1].Trim(), 16);
                            if (bl_use_global_i2c_addr)
                            {
                                I2C_Addr = base.I2C_Addr;
                            }
                            
                            comm_frame = Convert.ToInt32(str[2].Trim(), 16);
                            if (bl_use_global_comm_frame)
                            {
                                comm_frame = Comm_Frame;
                            }
                            
                            // The checksum address is taken from the box as hex, while fields 6 to
                            // 10 of the record are decimal.
                            Addr_Checksum = Convert.ToInt32(Tb_Addr_Checksum[i].Text.Trim(), 16);
                            Page = Convert.ToInt32(str[6].Trim());
                            BitWidth = Convert.ToInt32(str[7].Trim());
                            // Field 8 is used both as ByteAddr and as the top of the bit range.
                            ByteAddr = Convert.ToInt32(str[8].Trim());
                            // BitOffset becomes the inclusive bit count between str[8] and str[9].
                            // For example, 15 and 0 give 16 bits, which is 2 bytes.
                            BitOffset = Convert.ToInt32(str[8].Trim()) - Convert.ToInt32(str[9].Trim())+1;
                            // ByteLength, field 10, goes to the driver unchanged.
                            ByteLength = Convert.ToInt32(str[10].Trim());

                            if (BitOffset%8 == 0)
                            {
                                // The checksum byte count is the bit count rounded up to whole
                                // bytes.
                                ByteLength_Need = BitOffset/8;
                            }
                            else
                            {
                                ByteLength_Need = BitOffset / 8 +1;
                            }


                            // For fields 15 and 0 the array is 2 bytes, filled from the first 4
                            // hex characters of the value box.
                            byte[] arr_checksum = new byte[ByteLength_Need];

                            for (int j = 0; j < arr_checksum.Length; j++)
                            {
                                // The checksum text is read two hex characters per byte. It must
                                // hold at least 2*ByteLength_Need characters.
                                arr_checksum[j] = Convert.ToByte(Convert.ToInt32(Tb_Checksum[i].Text.Trim().Substring(2 * j,2),16));
                            
                            }
                            if (Bl_EN_PW)
                            {
                                // The password step uses the same address and frame as the write
                                // that follows.
                                ret = Cls_edriver_security_dll.Edriver_Finisar_Password_EN(I2C_Addr, comm_frame, out ByteArr_Error, ByteArr_Error.Length);
                                ErrorcodeControl("Load Password:", ret, ByteArr_Error);
                            }
                            else
                            {
                                ret = 1;
                            }
                            // The written value is read back right away with the same parameters.
                            // A success icon is shown only when the readback hex equals the box
                            // text.
                            ret = Cls_edriver_mem_dll.Edriver_Mem_Write(I2C_Addr, comm_frame, Addr_Checksum, BitWidth, Page, ByteAddr, BitOffset,
                                                            ByteLength, arr_checksum, out ByteArr_Error, ByteArr_Error.Length);

                            // Every write result goes to ErrorcodeControl with the "Write
                            // Checksum:" label.
                            ErrorcodeControl("Write Checksum:", ret, ByteArr_Error);

                            if (ret == 1)
                            {
                                // Gold marks a successful write, even before the readback check.
                                Tb_Checksum[i].BackColor = Color.Gold;

                                byte[] arr_checksum_read;
                                // The readback buffer uses the same rounded-up length as the
                                // write.
                                if (BitOffset % 8 == 0)
                                {
                                    arr_checksum_read = new byte[BitOffset / 8];
                                }
                                else
                                {
                                    arr_checksum_read = new byte[BitOffset / 8 + 1];
                                }


                                // The readback uses the same parameters as the write, so it covers
                                // the same bytes.
                                ret = Cls_edriver_mem_dll.Edriver_Mem_Read(I2C_Addr, comm_frame, Addr_Checksum, BitWidth, Page, ByteAddr, BitOffset,
                                                        ByteLength, out arr_checksum_read, arr_checksum_read.Length, out ByteArr_Error, ByteArr_Error.Length);

                                ErrorcodeControl("Read Checksum:", ret, ByteArr_Error);
                                
                                if (ret == 1)
                                {
                                    string str_checksum_read = "";
                                    for (int k = 0; k < arr_checksum_read.Length; k++)
                                    {
                                        // The readback is joined as uppercase hex, the same form
                                        // as the calculated value.
                                        str_checksum_read += arr_checksum_read[k].ToString("X2");
                                    }
                                    // Readback is formatted with "X2" uppercase. The box text is
                                    // also uppercase, because its casing is forced and calculated
                                    // values use "X2".
                                    if (str_checksum_read == Tb_Checksum[i].Text.Trim())
                                    {

                                        // Pass means the module holds exactly the value in the
                                        // box.
                                        Pb_Checksum[i].Image = Properties.Resources.Pass;
                                    }
                                    else
                                    {
                                        Pb_Checksum[i].Image = Properties.Resources.Fail;
                                        
                                        // A readback mismatch sets ret to 0, so the flash trigger
                                        // is skipped if this is the last checked row.
                                        ret = 0;
                                        MessageBox.Show("Set Checksum failed!\r\nSet data (" + Tb_Checksum[i].Text.Trim() + ") != Read data.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    }
                                }
                                
                                continue;
                                
                            }
                            else
                            {
                                // A failed write restores the neutral color and stops processing
                                // the remaining rows.
                                Tb_Checksum[i].BackColor = Color.Lavender;
                                break;
                            }
                        }
                        else
                        {
                            // The warning stops the loop, and ret keeps the result of the last row
                            // processed before it.
                            MessageBox.Show("Please input address and value!", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            break;
                        }
                    }
                }

                // ret holds the outcome of the last checked row processed. The flash trigger runs
                // automatically only when that outcome is 1.
                if (ret == 1)
                {
                    EventArgs arg = new EventArgs();
                    
                    // The flash handler is called directly with the button as sender and runs its
                    // own password step and writes.
                    Bt_Trigger_Flash_Click(Bt_Trigger_Flash,arg);
                }
            }
        }

        private void ClearStatus()
        {
            // Chk_Checksum and Pb_Checksum are created together with the same length, so the index
            // is valid for both.
            if (Pb_Checksum != null)
            {
                for (int i = 0; i < Pb_Checksum.Length; i++)
                {
                    // Only the status of checked rows is cleared.
                    if (Chk_Checksum[i].Checked)
                    {
                        Pb_Checksum[i].Image = null;
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// A public entry point that reads every part's table, then the firmware, part number and
        /// serial number, through the same handlers the buttons use.
        /// </summary>
        public void RefreshTable()
        {
            // The info handlers ignore their sender, so bt is passed only to fill the argument.
            Button bt = new Button();
            EventArgs e = new EventArgs();

            // Each part is read in turn, and reading stops after the first part that fails.
            for (int i = 0; i < Bt_Read.Length; i++)
            {
                // The flag is checked before the first part too, so a false value left by an
                // earlier read means no part is read.
                if (bl_read_success)
                {
                    bt = Bt_Read[i];
                    // Bt_Read_Click switches the part to HEX, reads it and updates
                    // bl_read_success.
                    Bt_Read_Click(bt, e);
                }
                else
                {
                    break;
                }
            }
            // The firmware, part number and serial reads follow only when every table read
            // succeeded.
            if (bl_read_success)
            {
                // Each info read updates bl_read_success through ReadInfo, so a failed firmware
                // read skips the part number and serial.
                Bt_Read_FW_Click(bt, e);
                if (bl_read_success)
                {
                    Bt_Read_PN_Click(bt, e);
                    if (bl_read_success)
                    {
                        Bt_Read_SN_Click(bt, e);
                    }
                }
            }

        }

        #endregion
    #endregion
    }
}
