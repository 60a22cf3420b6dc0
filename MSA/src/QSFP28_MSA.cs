/*
 * Builds a QSFP28 monitoring page from configuration on first Load and then reads and writes the
 * module through its child components. The layout comes from '#'-separated component and function
 * strings, which the Create methods turn into module and lane DOM and Ctrl_FAWS parts, a
 * channel-controls grid and an MSA table tab. The refresh button and a 3-second timer read the
 * parts back in a chain that stops at the first read not returning 1. Ctrl_FAWS check-box changes
 * are written to the driver by the CheckedChanged handlers. The control's global I2C address and
 * communication frame are copied into the children whenever the base class raises I2CChanged or
 * CommFrameChanged.
 */
using System;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using Control_FAWS_new;
using DOM;
using MSA_Table_128Word;
using MSA_Table_256Byte;
using TWControl;

namespace MSA
{
    public partial class QSFP28_MSA : TWControl.TWControl
    {
        #region Declaration

        /// <summary>
        /// Stay null until a Ctrl_FAWS workbook is read in CreateModPart or CreateLanesPart; each
        /// such entry replaces the array, so only the controls from the last entry are kept here.
        /// </summary>
        private Control_FAWS_new.Normal[] Cf_Mod;
        private Control_FAWS_new.MultiLanes[] Cf_Lanes;

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Raw strings from the MSA config: info is "title---width,height", while component and
        /// function are '#'-separated lists that QSFP28_MSA_Load splits and routes.
        /// </summary>
        private string str_frm_info = "";
        private string str_frm_component = "";
        private string str_frm_function = "";
        /// <summary>
        /// Bottom strip holding the two buttons; Pl_Visual1 is a thin spacer docked below the tab
        /// control as well.
        /// </summary>
        private Panel Pl_Top = new Panel();
        private Panel Pl_Visual1 = new Panel();

        private TabControl Tab = new TabControl();
        private TabPage Tp_MSA = new TabPage();
        private TabPage Tp_MSA_Table = new TabPage();
        
        /// <summary>
        /// Drives periodic reads; its interval and Tick handler are set up in QSFP28_MSA_Load, not
        /// here.
        /// </summary>
        private Timer timer_autoupdate = new Timer();

        private GroupBox Grb_Mod = new GroupBox();
        private Panel Pl_Mod = new Panel();
        private DOM.DOM_new Dom_Mod = new DOM.DOM_new();

        private GroupBox Grb_Lanes = new GroupBox();
        private Panel Pl_Lanes = new Panel();
        private DOM.DOM_new Dom_Lanes = new DOM.DOM_new();

        private GroupBox Grb_Ch_Control = new GroupBox();
        private Panel Pl_Ch_Control = new Panel();
        private DOM.ChannelControls ChControls = new DOM.ChannelControls();

        int page00TabIndex = 1; //Page 00h of MSA Table
        int page01TabIndex = 2; //Page 01h of MSA Table
        int page02TabIndex = 3; //Page 02h of MSA Table
        int page03TabIndex = 4; //Page 03h of MSA Table
        /// <summary>
        /// Passed unchanged to the MSA table along with the four page tab indices in
        /// InitializeTableParameters.
        /// </summary>
        int pageSelectByteIndex = 127;

        private GroupBox Grb_Rx_Control = new GroupBox();
        private Panel Pl_Rx_Control = new Panel();

        private Button Bt_Refresh_MSA = new Button();
        private Button Bt_Auto_Update = new Button();

        private Panel Pl_MSA_Table = new Panel();

        /// <summary>
        /// The MSA table is created eagerly, so the I2C and comm-frame handlers can update it even
        /// when no table tab is configured.
        /// </summary>
        MSA_Table_256Byte.MSA_Table_256Byte Mt = new MSA_Table_256Byte.MSA_Table_256Byte();

        private byte[] ByteArr_Read;

        /// <summary>
        /// Cleared only after a config with non-empty info has been applied, so later Load events
        /// do not rebuild the tabs and buttons.
        /// </summary>
        private bool bl_first_load = true;

        #endregion

        #region QSFP28_MSA

        public QSFP28_MSA()
        {
            InitializeComponent();

            BackColor = Color.White;
            // Owner drawing with double buffering reduces flicker while the child parts are docked
            // and redrawn.
            SetStyle(ControlStyles.UserPaint |
            ControlStyles.ResizeRedraw |
            ControlStyles.Selectable |
            ControlStyles.SupportsTransparentBackColor |
            ControlStyles.AllPaintingInWmPaint |
            ControlStyles.OptimizedDoubleBuffer, true);

            // Both handlers only copy values into children, so they are harmless before Load has
            // built the parts.
            this.I2CChanged += new I2CAddrChangedEvent(QSFP28_MSA_I2CChanged);
            
            this.CommFrameChanged += new CommFrameChangedEvent(QSFP28_MSA_CommFrameChanged);
        }

        #endregion

        #region Load

        #region Load
        /// <summary>
        /// Pushes the control's I2C address into every child and sets each child's global-address
        /// flag, so later reads use this address instead of the one from its own workbook.
        /// </summary>
        void QSFP28_MSA_I2CChanged()
        {
            if (Dom_Mod != null)
            {
                Dom_Mod.bl_use_global_i2c_addr = true;
                Dom_Mod.I2C_Addr = this.I2C_Addr;
            }

            if (Dom_Lanes != null)
            {
                Dom_Lanes.bl_use_global_i2c_addr = true;
                Dom_Lanes.I2C_Addr = this.I2C_Addr;
            }

            if (Cf_Lanes != null)
            {
                for (int i = 0; i < Cf_Lanes.Length; i++)
                {
                    // Ctrl_FAWS controls take addresses as hex strings, one per item; every slot
                    // is overwritten with the same global address.
                    string[] int_arr_faws_global_var = new string[Cf_Lanes[i].I2CAddr.Length];

                    for (int j = 0; j < int_arr_faws_global_var.Length; j++)
                    {
                        // For example, an I2C_Addr of 160 becomes "0xA0".
                        int_arr_faws_global_var[j] = "0x" + Convert.ToString(this.I2C_Addr, 16).ToUpper();
                    }

                    Cf_Lanes[i].I2CAddr = int_arr_faws_global_var;

                }
            }

            if (Cf_Mod != null)
            {
                for (int i = 0; i < Cf_Mod.Length; i++)
                {
                    string[] int_arr_faws_global_var = new string[Cf_Mod[i].I2CAddr.Length];

                    for (int j = 0; j < int_arr_faws_global_var.Length; j++)
                    {
                        int_arr_faws_global_var[j] = "0x" + Convert.ToString(this.I2C_Addr, 16).ToUpper();
                    }

                    Cf_Mod[i].I2CAddr = int_arr_faws_global_var;

                }
            }

            // ChControls and Mt are field-initialised, so these null checks only matter if the
            // fields are cleared elsewhere.
            if (ChControls != null)
            {
                ChControls.bl_use_global_i2c_addr = true;
                ChControls.I2C_Addr = this.I2C_Addr;
            }
            
            if (Mt != null)
            {
                Mt.bl_use_global_i2c_addr = true;
                Mt.I2C_Addr = this.I2C_Addr;
            }
        }

        /// <summary>
        /// Ctrl_FAWS arrays are not updated here; their write handlers read
        /// bl_use_global_comm_frame and Comm_Frame when each write happens.
        /// </summary>
        void QSFP28_MSA_CommFrameChanged()
        {
            if (Dom_Mod != null)
            {
                Dom_Mod.bl_use_global_comm_frame = true;
                Dom_Mod.Comm_Frame = this.Comm_Frame;
            }

            if (Dom_Lanes != null)
            {
                Dom_Lanes.bl_use_global_comm_frame = true;
                Dom_Lanes.Comm_Frame = this.Comm_Frame;
            }

            if (ChControls != null)
            {
                ChControls.bl_use_global_comm_frame = true;
                ChControls.Comm_Frame = this.Comm_Frame;
            }

            if (Mt != null)
            {
                Mt.bl_use_global_comm_frame = true;
                Mt.Comm_Frame = this.Comm_Frame;
            }
        }
        #endregion

        /// <summary>
        /// The button text doubles as the timer state, so the text and timer.Start/Stop must change
        /// together.
        /// </summary>
        private void Bt_Auto_Update_Click(object sender, EventArgs e)
        {
            if (Bt_Auto_Update.Text == "Start Auto Update")
            {
                this.Doing("Auto Updating");

                Bt_Auto_Update.Text = "Stop Auto Update";

                // The first tick fires one full interval after Start, 3000 ms as set in
                // QSFP28_MSA_Load.
                timer_autoupdate.Start();

                this.Done();
            }
            else
            {
                timer_autoupdate.Stop();

                Bt_Auto_Update.Text = "Start Auto Update";
            }
        }

        /// <summary>
        /// Public so callers outside the control can trigger a full refresh with the Doing/Done
        /// status wrapper.
        /// </summary>
        public void Bt_Refresh_MSA_Click(object sender, EventArgs e)
        {
            // In GUI test mode the button runs the unit test instead of talking to hardware,
            // matching the "Test MSA Info" label set at load.
            if (IsGUITestMode)
            {
                MSA_UnitTest test = new MSA_UnitTest();
                test.UnitTest1();
                MessageBox.Show(string.Format("Test completed!"), "Message", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
                return;
            }
            this.Doing("Refreshing");
            MSARefreshPage();
            this.Done();
        }
        /// <summary>
        /// Returns 1 only if all five reads return 1; otherwise it returns the first result that
        /// was not 1, and the reads after it are skipped.
        /// </summary>
        public int MSARefreshPage()
        {
            int tmp_cnt = 0;

            // Module Ctrl_FAWS is read before module DOM here, the reverse of the timer's order.
            tmp_cnt = Read_Mod_Ctrl_FAWS();

            if (tmp_cnt == 1)
                tmp_cnt = Read_Mod_DOM();
            if (tmp_cnt == 1)
                tmp_cnt = Read_Lanes_DOM();
            if (tmp_cnt == 1)
                tmp_cnt = Read_Lanes_Ctrl_FAWS();
            if (tmp_cnt == 1)
                tmp_cnt = Read_Channel_Controls();

            return tmp_cnt;
        }

        #region QSFP28_MSA_Load
        /// <summary>
        /// Runs its build only while bl_first_load is set and Read_MSA_Config_ini returns 1; if
        /// either fails nothing is built and the flag stays set.
        /// </summary>
        private void QSFP28_MSA_Load(object sender, EventArgs e)
        {
            if (bl_first_load)
            {
                // A 3-second poll; the handler is attached here so the timer does nothing until
                // this Load runs.
                timer_autoupdate.Interval = 3000;
                timer_autoupdate.Tick += new EventHandler(timer_autoupdate_Tick);
                
                this.BackColor = Color.White;

                if (Cls_ReadQSFP28MSAXmlFile.Read_MSA_Config_ini() == 1)
                {
                    str_frm_info = Cls_ReadQSFP28MSAXmlFile.Str_MSA_Info;
                    str_frm_component = Cls_ReadQSFP28MSAXmlFile.Str_MSA_Component;
                    str_frm_function = Cls_ReadQSFP28MSAXmlFile.Str_MSA_Function;
                    
                    if (str_frm_info != "")
                    {
                        // Info holds "title---width,height"; an info string with no "---" leaves
                        // only index 0 and the size lookup below throws.
                        string[] str_arr_info_separate = str_frm_info.Split(new string[] { "---" }, StringSplitOptions.None);

                        this.Text = str_arr_info_separate[0].Trim();

                        // An empty size or "0,0" keeps the current control size; otherwise
                        // "800,600" gives an 800 by 600 control.
                        if (str_arr_info_separate[1].Trim() != "" && str_arr_info_separate[1].Trim() != "0,0")
                        {
                            this.Size = new Size(Convert.ToInt32(str_arr_info_separate[1].Trim().Split(',')[0]), Convert.ToInt32(str_arr_info_separate[1].Trim().Split(',')[1]));
                        }

                        this.AutoScroll = true;

                        this.BackColor = Color.White;

                        // Without both component and function strings no tab is created, but the
                        // bottom buttons are still added.
                        if (str_frm_component != "" && str_frm_function != "")
                        {
                            // Component entries are used by position: 0 module, 1 lanes, 2 channel
                            // controls, 3 MSA table, so the config must keep that order.
                            string[] str_arr_component = str_frm_component.Split('#');

                            string[] str_arr_function = str_frm_function.Split('#');

                            string str_Mod = "";
                            string str_Lanes = "";
                            string str_Ch_Controls = "";
                            string str_Rx_Controls = "";
                            string str_MSA_Table = "";

                            // Routes each function entry by its text; one entry can land in
                            // several buckets, e.g. "Mod_MSA_DOM" goes to both module and MSA
                            // table.
                            for (int i = 0; i < str_arr_function.Length; i++)
                            {
                                if (str_arr_function[i].IndexOf("Mod", StringComparison.OrdinalIgnoreCase) != -1)
                                {
                                    str_Mod = str_Mod + str_arr_function[i] + "#";
                                }
                                
                                // Indexing [0] needs every function entry to be non-empty, so the
                                // function string must have no empty "##" gaps or trailing '#'.
                                if (str_arr_function[i][0] == 'L')
                                {
                                    str_Lanes = str_Lanes + str_arr_function[i] + "#";
                                }

                                if (str_arr_function[i].Contains("Channel_Controls"))
                                {
                                    str_Ch_Controls = str_Ch_Controls + str_arr_function[i] + "#";
                                }

                                if (str_arr_function[i][0] == 'R')
                                {
                                    str_Rx_Controls = str_Rx_Controls + str_arr_function[i] + "#";
                                }

                                // Matches case-insensitively, so any entry containing "msa" is
                                // sent to the table.
                                if (str_arr_function[i].IndexOf("MSA", StringComparison.OrdinalIgnoreCase) != -1)
                                {
                                    str_MSA_Table = str_MSA_Table + str_arr_function[i] + "#";
                                }
                            }

                            // Each bucket was built with a trailing '#', removed here so a later
                            // Split('#') yields no empty last entry.
                            str_Mod = str_Mod.TrimEnd('#');

                            str_Lanes = str_Lanes.TrimEnd('#');

                            str_Ch_Controls = str_Ch_Controls.TrimEnd('#');

                            str_Rx_Controls = str_Rx_Controls.TrimEnd('#');

                            str_MSA_Table = str_MSA_Table.TrimEnd('#');

                            Tab.Font = new Font("Tahoma", 8, FontStyle.Bold);
                            Tab.Dock = DockStyle.Fill;
                            
                            this.Controls.Add(Tab);

                            Tab.SelectedIndexChanged += new EventHandler(Tab_SelectedIndexChanged);

                            // Each part is built only when the component string names it and at
                            // least one function entry was routed to it.
                            if (str_frm_component.IndexOf("Lane", StringComparison.OrdinalIgnoreCase) != -1 &&
                                str_Lanes != "")
                            {
                                // Lanes are created before the module; CreateModPart then sends
                                // its group box to the back so the module still docks first.
                                CreateLanesPart(str_arr_component[1].Trim(), str_Lanes);
                            }

                            if (str_frm_component.IndexOf("Module", StringComparison.OrdinalIgnoreCase) != -1 &&
                                str_Mod != "")
                            {
                                CreateModPart(str_arr_component[0].Trim(), str_Mod);
                            }

                            if (str_frm_component.IndexOf("Controls", StringComparison.OrdinalIgnoreCase) != -1 &&
                                str_Ch_Controls != "")
                            {
                                // The channel-controls group docks to the bottom of the same MSA
                                // tab page as the module and lanes parts.
                                CreateChannelControls(str_arr_component[2].Trim(), str_Ch_Controls); //Create Channel Controls
                            }

                            if (str_frm_component.IndexOf("MSA Table", StringComparison.OrdinalIgnoreCase) != -1 &&
                                str_MSA_Table != "")
                            {
                                // Builds its own tab page, separate from the MSA page holding the
                                // other parts.
                                CreateMSATable(str_arr_component[3].Trim(), str_MSA_Table);
                            }
                        }

                        //Bottom Button Part

                        Pl_Top.Dock = DockStyle.Bottom;
                        Pl_Top.BackColor = SystemColors.Control;
                        Pl_Top.Height = 22;
                        this.Controls.Add(Pl_Top);

                        Bt_Refresh_MSA.BackColor = Color.White;
                        Bt_Refresh_MSA.Text = "Refresh MSA Info";

                        // In GUI test mode the click handler runs a unit test, so the label is
                        // changed to match.
                        if (this.IsGUITestMode)
                        {
                            Bt_Refresh_MSA.Text = "Test MSA Info";
                        }

                        Bt_Refresh_MSA.Font = new Font("Tahoma", 8);
                        Bt_Refresh_MSA.Width = 115;
                        Bt_Refresh_MSA.Dock = DockStyle.Right;
                        Pl_Top.Controls.Add(Bt_Refresh_MSA);
                        // The two buttons dock right in add order, so the later-added auto-update
                        // button ends up nearest the right edge.
                        Bt_Refresh_MSA.Click += new EventHandler(Bt_Refresh_MSA_Click);

                        Bt_Auto_Update.BackColor = Color.White;
                        Bt_Auto_Update.Text = "Start Auto Update";
                        Bt_Auto_Update.Font = new Font("Tahoma", 8);
                        Bt_Auto_Update.Width = 115;
                        Bt_Auto_Update.Dock = DockStyle.Right;
                        Pl_Top.Controls.Add(Bt_Auto_Update);
                        Bt_Auto_Update.Click += new EventHandler(Bt_Auto_Update_Click);
                        Bt_Auto_Update.Visible = true;

                        Pl_Visual1.Dock = DockStyle.Bottom;
                        Pl_Visual1.BackColor = SystemColors.Control;
                        Pl_Visual1.Height = 5;
                        this.Controls.Add(Pl_Visual1);

                        // CreateMSATable selects the table tab; resetting to index 0 shows the
                        // first page and, if the selection changes, runs Tab_SelectedIndexChanged
                        // to set button visibility.
                        Tab.SelectedIndex = 0;
                        bl_first_load = false;
                    }
                }
            }
        }

        #endregion
        #endregion

        /// <summary>
        /// Hides both buttons on any tab whose title contains "Table", since the MSA table raises
        /// its own Doing/Done events instead.
        /// </summary>
        private void Tab_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Matching is case-sensitive, so a table tab must be titled with "Table" for the
            // buttons to hide.
            if (Tab.SelectedTab.Text.IndexOf("Table") == -1)
            {
                this.Bt_Refresh_MSA.Visible = true;
                this.Bt_Auto_Update.Visible = true;
            }
            else
            {
                this.Bt_Refresh_MSA.Visible = false;
                this.Bt_Auto_Update.Visible = false;
            }
        }

        #region Create Parts

        #region Create Module
        /// <summary>
        /// Each function entry names a DOM or a Ctrl_FAWS workbook, followed by the part's
        /// settings; a workbook that can't be read leaves its part out.
        /// </summary>
        private void CreateModPart(string info, string func_info)
        {
            // Each function entry is "workbook---setting---setting..."; empty pieces are dropped,
            // so positions shift when a setting is left blank.
            string[] str_arr_p = { "---" };

            string[] str_arr_func_info = func_info.Split('#');

            // Adds the module group and its panel to the MSA tab page using the title and settings
            // in info.
            Cls_Utility.CreatePart(Tab, Tp_MSA, Grb_Mod, Pl_Mod, info);

            // Docked first, so the module part stays above the lanes part built before it.
            Grb_Mod.SendToBack();

            for (int i = 0; i < str_arr_func_info.Length; i++)
            {
                // Element 0 is the workbook name; the whole list is passed on so CreateDOM or
                // AddCf can read the part's layout settings.
                string[] str_arr_func_list = str_arr_func_info[i].Split(str_arr_p, StringSplitOptions.RemoveEmptyEntries);

                // ReadXml loads the workbook into the static Cls_ReadQSFP28MSAXmlFile fields read
                // just below, so the create call must follow it directly.
                if (Cls_ReadQSFP28MSAXmlFile.ReadXml(str_arr_func_list[0].Trim()) != 1)
                {
                    continue;
                }

                // Any workbook name containing "dom", in any case, builds a DOM view; every other
                // name is treated as a Ctrl_FAWS sheet.
                if (str_arr_func_list[0].IndexOf("DOM", StringComparison.OrdinalIgnoreCase) != -1)
                {
                    Cls_Utility.CreateDOM(Dom_Mod, Pl_Mod, str_arr_func_list, Cls_ReadQSFP28MSAXmlFile.Str_DOM_Name, Cls_ReadQSFP28MSAXmlFile.Int_DOM_Channel_Num, Cls_ReadQSFP28MSAXmlFile.Str_DOM_TH_Addr, Cls_ReadQSFP28MSAXmlFile.Str_DOM_Val_Addr, Cls_ReadQSFP28MSAXmlFile.Str_DOM_Attrib, Cls_ReadQSFP28MSAXmlFile.Str_DOM_Dev, Cls_ReadQSFP28MSAXmlFile.Str_DOM_Comm_Frame);
                }
                else
                {
                    // Uses the Normal layout for module items, while CreateLanesPart uses
                    // MultiLanes for per-lane items.
                    Cf_Mod = Normal.Create<Normal>(Cls_ReadQSFP28MSAXmlFile.Str_Ctrl_FAWS_Title, Cls_ReadQSFP28MSAXmlFile.Str_Ctrl_FAWS_Item_Location, Cls_ReadQSFP28MSAXmlFile.Str_Ctrl_FAWS_Item_Name, Cls_ReadQSFP28MSAXmlFile.Str_Ctrl_FAWS_Item_Dev, Cls_ReadQSFP28MSAXmlFile.Str_Ctrl_FAWS_Item_Comm_Frame, Cls_ReadQSFP28MSAXmlFile.Str_Ctrl_FAWS_Item_Addr, Cls_ReadQSFP28MSAXmlFile.Str_Ctrl_FAWS_Item_Bit, Cls_ReadQSFP28MSAXmlFile.Str_Ctrl_FAWS_Item_Init_Value, Cls_ReadQSFP28MSAXmlFile.Str_Ctrl_FAWS_Item_Type, Cls_ReadQSFP28MSAXmlFile.Str_Ctrl_FAWS_Item_Num, Cls_ReadQSFP28MSAXmlFile.Str_Ctrl_FAWS_Item_Des_Multi);
                    Cls_Utility.AddCf(Cf_Mod, Pl_Mod, str_arr_func_list, Cf_Mod_CheckedChanged);
                }
            }
        }

        /// <summary>
        /// Writes one Ctrl_FAWS item when its check box changes; info is
        /// "addr,frame,data1,data2,count" with the first two in hex.
        /// </summary>
        private void Cf_Mod_CheckedChanged(string info)
        {
            // For example "A0,1,12,34,2" gives address 0xA0 (160), frame 1, data "12,34" and index
            // count 2.
            string[] arr_info = info.Split(',');
            int int_i2c_addr = Convert.ToInt32(arr_info[0].Trim(), 16);
            // The global I2C address and comm frame override the per-item values whenever their
            // flags are set.
            if (bl_use_global_i2c_addr)
                int_i2c_addr = this.I2C_Addr;//I2CAddr
            int int_faws_comm = Convert.ToInt32(arr_info[1].Trim(), 16);
            if (bl_use_global_comm_frame)
                int_faws_comm = this.Comm_Frame;//Comm_Frame
            // The two data fields are rejoined with their comma and sent as text, not as parsed
            // numbers.
            string str_data = arr_info[2] + "," + arr_info[3];
            // One byte per character, so "12,34" becomes five bytes.
            Byte[] bytes_write2Data = new byte[str_data.Length];
            for (int i = 0; i < bytes_write2Data.Length; i++)
            {
                // Convert.ToByte on a char gives its character code, e.g. '1' is 49 and ',' is 44,
                // and throws for codes above 255.
                bytes_write2Data[i] = Convert.ToByte(str_data[i]);
            }
            int int_index_count = Convert.ToInt32(arr_info[4].Trim());
            // The driver reports failures through its return value and the error buffer, which
            // ErrorcodeControl turns into a message.
            int intPTValue = eDriver_IO.Cls_edriver_msa_dll.Edriver_Msa_Set_Control_Alrm(int_i2c_addr, int_faws_comm, 1, int_index_count, bytes_write2Data, out ByteArr_Error, ByteArr_Error.Length);

            ErrorcodeControl("Set Ctrl_FAWS:", intPTValue, ByteArr_Error);
        }
        #endregion

        #region Create Lanes
        /// <summary>
        /// Each function entry names a DOM or a Ctrl_FAWS workbook, followed by the part's
        /// settings; a workbook that can't be read leaves its part out.
        /// </summary>
        private void CreateLanesPart(string info, string func_info)
        {
            string[] str_arr_p = { "---" };

            string[] str_arr_func_info = func_info.Split('#');

            // No SendToBack here, so the lanes group keeps its add order and docks after the
            // module group.
            Cls_Utility.CreatePart(Tab, Tp_MSA, Grb_Lanes, Pl_Lanes, info);

            for (int i = 0; i < str_arr_func_info.Length; i++)
            {
                string[] str_arr_func_list = str_arr_func_info[i].Split(str_arr_p, StringSplitOptions.RemoveEmptyEntries);

                if (Cls_ReadQSFP28MSAXmlFile.ReadXml(str_arr_func_list[0].Trim()) != 1)
                {
                    continue;
                }

                if (str_arr_func_list[0].IndexOf("DOM", StringComparison.OrdinalIgnoreCase) != -1)
                {
                    Cls_Utility.CreateDOM(Dom_Lanes, Pl_Lanes, str_arr_func_list, Cls_ReadQSFP28MSAXmlFile.Str_DOM_Name, Cls_ReadQSFP28MSAXmlFile.Int_DOM_Channel_Num, Cls_ReadQSFP28MSAXmlFile.Str_DOM_TH_Addr, Cls_ReadQSFP28MSAXmlFile.Str_DOM_Val_Addr, Cls_ReadQSFP28MSAXmlFile.Str_DOM_Attrib, Cls_ReadQSFP28MSAXmlFile.Str_DOM_Dev, Cls_ReadQSFP28MSAXmlFile.Str_DOM_Comm_Frame);
                }
                else
                {
                    // MultiLanes arranges items per lane; the array is assigned to Cf_Lanes so the
                    // I2C handler and refreshes can reach it.
                    Cf_Lanes = Normal.Create<MultiLanes>(Cls_ReadQSFP28MSAXmlFile.Str_Ctrl_FAWS_Title, Cls_ReadQSFP28MSAXmlFile.Str_Ctrl_FAWS_Item_Location, Cls_ReadQSFP28MSAXmlFile.Str_Ctrl_FAWS_Item_Name, Cls_ReadQSFP28MSAXmlFile.Str_Ctrl_FAWS_Item_Dev, Cls_ReadQSFP28MSAXmlFile.Str_Ctrl_FAWS_Item_Comm_Frame, Cls_ReadQSFP28MSAXmlFile.Str_Ctrl_FAWS_Item_Addr, Cls_ReadQSFP28MSAXmlFile.Str_Ctrl_FAWS_Item_Bit, Cls_ReadQSFP28MSAXmlFile.Str_Ctrl_FAWS_Item_Init_Value, Cls_ReadQSFP28MSAXmlFile.Str_Ctrl_FAWS_Item_Type, Cls_ReadQSFP28MSAXmlFile.Str_Ctrl_FAWS_Item_Num, Cls_ReadQSFP28MSAXmlFile.Str_Ctrl_FAWS_Item_Des_Multi);
                    Cls_Utility.AddCf(Cf_Lanes, Pl_Lanes, str_arr_func_list, Cf_Lanes_CheckedChanged);
                }
            }
        }

        /// <summary>
        /// Same write path as Cf_Mod_CheckedChanged: "addr,frame,data1,data2,count", with global
        /// I2C and frame values winning when their flags are set.
        /// </summary>
        private void Cf_Lanes_CheckedChanged(string info)
        {
            string[] arr_info = info.Split(',');
            int int_i2c_addr = Convert.ToInt32(arr_info[0].Trim(), 16);
            if (bl_use_global_i2c_addr)
                int_i2c_addr = this.I2C_Addr;//I2CAddr
            int int_faws_comm = Convert.ToInt32(arr_info[1].Trim(), 16);
            if (bl_use_global_comm_frame)
                int_faws_comm = this.Comm_Frame;//Comm_Frame
            string str_data = arr_info[2] + "," + arr_info[3];
            Byte[] bytes_write2Data = new byte[str_data.Length];
            for (int i = 0; i < bytes_write2Data.Length; i++)
            {
                bytes_write2Data[i] = Convert.ToByte(str_data[i]);
            }
            int int_index_count = Convert.ToInt32(arr_info[4].Trim());
            int intPTValue = eDriver_IO.Cls_edriver_msa_dll.Edriver_Msa_Set_Control_Alrm(int_i2c_addr, int_faws_comm, 1, int_index_count, bytes_write2Data, out ByteArr_Error, ByteArr_Error.Length);
            ErrorcodeControl("Set Ctrl_FAWS:", intPTValue, ByteArr_Error);
        }
        #endregion

        #region Create Channel Controls
        /// <summary>
        /// Builds one ChannelControls grid from only the first routed function entry; later
        /// Channel_Controls entries are not used.
        /// </summary>
        void CreateChannelControls(string info, string func_info)
        {
            string[] str_arr_p = { "---" };

            string[] str_arr_func_info = func_info.Split('#');

            this.Grb_Ch_Control.BackColor = Color.White;

            Grb_Ch_Control.Font = new Font("Tahoma", 8, FontStyle.Bold);

            Grb_Ch_Control.ForeColor = Color.Black;

            // Info is "title---?---height"; the title comes from the first non-empty piece.
            Grb_Ch_Control.Text = info.Split(str_arr_p, StringSplitOptions.RemoveEmptyEntries)[0].Trim();

            // Split with None keeps empty pieces, so the height is always the third "---" field
            // even when the second is blank.
            Grb_Ch_Control.Height = Convert.ToInt32(info.Split(str_arr_p, StringSplitOptions.None)[2].Trim());

            Grb_Ch_Control.Dock = DockStyle.Bottom;
            Tp_MSA.Controls.Add(Grb_Ch_Control);

            Pl_Ch_Control.AutoScroll = true;
            Pl_Ch_Control.Dock = DockStyle.Fill;
            Grb_Ch_Control.Controls.Add(Pl_Ch_Control);

            {
                // Settings by position: 0 workbook, 1 size mode, 2 "w,h" size, 3 type, 4 initial
                // rows, 5 initial columns, 6 optional "x,y" location.
                string[] str_arr_func_list = str_arr_func_info[0].Split(str_arr_p, StringSplitOptions.RemoveEmptyEntries);

                ChControls.isLaneZeroBased = false;
                ChControls.int_name_width = 90;
                ChControls.int_cell_width = 46;
                ChControls.Str_SizeMode = str_arr_func_list[1].Trim();
                // With size mode "Auto" the grid sizes itself and the size field is not parsed,
                // though it must still be present to keep the later positions.
                if (str_arr_func_list[1].Trim() != "Auto")
                {
                    ChControls.Size_Control = new Size(Convert.ToInt32(str_arr_func_list[2].Trim().Split(',')[0]), Convert.ToInt32(str_arr_func_list[2].Trim().Split(',')[1]));
                }
                ChControls.Str_Type = str_arr_func_list[3].Trim();
                ChControls.AddrType = "Page";
                // Rows and columns must be integer text; otherwise Convert.ToInt32 throws and the
                // rest of Load stops.
                ChControls.Init_Row_Num = Convert.ToInt32(str_arr_func_list[4].Trim());
                ChControls.Init_Col_Num = Convert.ToInt32(str_arr_func_list[5].Trim());

                // An empty or "0,0" location keeps the default position.
                if (str_arr_func_list.Length > 6 && str_arr_func_list[6].Trim() != "" && str_arr_func_list[6].Trim() != "0,0")
                {
                    ChControls.Location = new Point(Convert.ToInt32(str_arr_func_list[6].Trim().Split(',')[0]), Convert.ToInt32(str_arr_func_list[6].Trim().Split(',')[1]));
                }

               
                {
                    // The grid is added to the panel only when its workbook reads; otherwise the
                    // group box stays empty.
                    if (Cls_ReadQSFP28MSAXmlFile.ReadXml(str_arr_func_list[0].Trim()) == 1)
                    {
                        ChControls.Str_Name = Cls_ReadQSFP28MSAXmlFile.Str_Ch_Control_Name;
                        ChControls.Col_Num = Cls_ReadQSFP28MSAXmlFile.Int_Ch_Control_Channel_Num;
                        ChControls.Str_Addr = Cls_ReadQSFP28MSAXmlFile.Str_Ch_Control_Addr;

                        ChControls.Str_DataFormat = Cls_ReadQSFP28MSAXmlFile.Str_Ch_Control_DataFormat;
                        ChControls.Str_DataLength = Cls_ReadQSFP28MSAXmlFile.Str_Ch_Control_DataLength;
                        ChControls.Str_MSB = Cls_ReadQSFP28MSAXmlFile.Str_Ch_Control_MSB;
                        ChControls.Str_LSB = Cls_ReadQSFP28MSAXmlFile.Str_Ch_Control_LSB;

                        ChControls.Str_Dev = Cls_ReadQSFP28MSAXmlFile.Str_Ch_Control_Dev;
                        ChControls.Str_Comm_Frame = Cls_ReadQSFP28MSAXmlFile.Str_Ch_Control_Comm_Frame;
                        ChControls.Str_Delay = Cls_ReadQSFP28MSAXmlFile.Str_Ch_Control_Delay;
                        ChControls.Str_NominalMin = Cls_ReadQSFP28MSAXmlFile.Str_Ch_Control_NominalMin;
                        ChControls.Str_NominalMax = Cls_ReadQSFP28MSAXmlFile.Str_Ch_Control_NominalMax;
                        // The location is set again after the grid is added to its panel, so the
                        // configured position is the one the grid ends up with.
                        Pl_Ch_Control.Controls.Add(ChControls);

                        if (str_arr_func_list.Length > 6 && str_arr_func_list[6].Trim() != "" && str_arr_func_list[6].Trim() != "0,0")
                        {
                            ChControls.Location = new Point(Convert.ToInt32(str_arr_func_list[6].Trim().Split(',')[0]), Convert.ToInt32(str_arr_func_list[6].Trim().Split(',')[1]));
                        }
                    }
                }
            }
        }
        #endregion


        #region Create MSA Table
        /// <summary>
        /// Adds a separate tab page hosting the shared MSA table control Mt and configures it for a
        /// QSFP28 module.
        /// </summary>
        private void CreateMSATable(string info, string func_info)
        {
            string[] str_arr_p = { "---" };

            string[] str_arr_func_info = func_info.Split('#');

            this.Tp_MSA_Table.BackColor = Color.White;

            Tp_MSA_Table.ForeColor = Color.Black;

            Tp_MSA_Table.Text = info.Split(str_arr_p, StringSplitOptions.RemoveEmptyEntries)[0].Trim();

            Tab.TabPages.Add(Tp_MSA_Table);
            // Selecting the table tab here runs the visibility handler; QSFP28_MSA_Load later
            // resets the selection to index 0.
            Tab.SelectedTab = Tp_MSA_Table;

            Pl_MSA_Table.AutoScroll = true;
            Pl_MSA_Table.BackColor = Color.White;
            Pl_MSA_Table.Dock = DockStyle.Fill;
            Tp_MSA_Table.Controls.Add(Pl_MSA_Table);

            // Split with None keeps blank fields, so position 1 stays the location even when other
            // fields are empty.
            string[] str_arr_func_list = str_arr_func_info[0].Split(str_arr_p, StringSplitOptions.None);

            // Forward the table's progress events to this control's own Doing/Done status.
            Mt.IsDoing += new DoingEvent(Mt_IsDoing);
            Mt.IsDone += new DoneEvent(Mt_IsDone);

            // The table loads its files from the shared MSA folder rather than from the function
            // entry.
            Mt.Str_Source_Path = Utility.GlobalPaths.MSAFolderFullPath;
            Mt.Bl_Is_RightDocked = false;
            Mt.Is_NVR = false;
            Mt.Need_Zoom = false; //If after modifying MSA program, it does not zoom correctly, put this true
            // Empty or "0,0" leaves the table at its default location; "10,20" places it at x 10,
            // y 20.
            if (str_arr_func_list[1].Trim() != "" && str_arr_func_list[1].Trim() != "0,0")
            {
                Mt.Location = new Point(Convert.ToInt32(str_arr_func_list[1].Trim().Split(',')[0]), Convert.ToInt32(str_arr_func_list[1].Trim().Split(',')[1]));
            }
            Mt.connectedModule = TWControl.TWControl.Module.QSFP28;
            // The page tab indices and page-select byte index must be passed before the table is
            // added to the panel.
            InitializeTableParameters();

            Pl_MSA_Table.Controls.Add(Mt);
        }
        #endregion
        #endregion

        #region Visible
        /// <summary>
        /// Lets the table's busy state appear in the same status display as refreshes.
        /// </summary>
        void Mt_IsDone()
        {
            this.Done();
        }

        void Mt_IsDoing(string text)
        {
            this.Doing(text);
        }

        #endregion

        #region Read Part

        #region Read Module 
        /// <summary>
        /// Returns ReadCfValues' result for the module Ctrl_FAWS items; 1 means success for the
        /// refresh and timer chains.
        /// </summary>
        public int Read_Mod_Ctrl_FAWS()
        {
            return Cls_Utility.ReadCfValues(this, Cf_Mod);
        }

        /// <summary>
        /// Dom_Mod exists even when no module DOM was configured, so this call runs against
        /// whatever CreateDOM set up, or its defaults.
        /// </summary>
        public int Read_Mod_DOM()
        {
            int int_faws_result = 0;

            int_faws_result = Dom_Mod.GetDOM();

            return int_faws_result;
        }
        #endregion

        #region Read Lanes
        public int Read_Lanes_Ctrl_FAWS()
        {
            return Cls_Utility.ReadCfValues(this, Cf_Lanes);
        }

        public int Read_Lanes_DOM()
        {
            int int_faws_result = 0;

            int_faws_result = Dom_Lanes.GetDOM();

            return int_faws_result;
        }
        #endregion

        #region Read Channel Controls&&RX_Control
        /// <summary>
        /// Returns 0 only if ChControls is null; otherwise the grid's GetValue result.
        /// </summary>
        public int Read_Channel_Controls()
        {
            int int_faws_result = 0;

            if (ChControls != null)
            {
                int_faws_result = ChControls.GetValue();
            }

            return int_faws_result;
        }
        #endregion
        #endregion

        #region Input
        /// <summary>
        /// Reads module DOM, module Ctrl_FAWS, lanes DOM, lanes Ctrl_FAWS, then channel controls,
        /// each wrapped in Doing/Done.
        /// </summary>
        private void timer_autoupdate_Tick(object sender, EventArgs e)
        {
            int tmp_result = 0;

            // Each read has its own Doing/Done pair so the status names the step in progress.
            this.Doing("DOM");

            tmp_result = Read_Mod_DOM();

            this.Done();

            // A result other than 1 from any of the first four reads stops the timer and resets
            // the button text, so polling does not keep hitting a failing module.
            if (tmp_result == 1)
            {
                this.Doing("Ctrl_FAWS");

                tmp_result = Read_Mod_Ctrl_FAWS();

                this.Done();

                if (tmp_result == 1)
                {
                    this.Doing("DOM");

                    tmp_result = Read_Lanes_DOM();

                    this.Done();

                    if (tmp_result == 1)
                    {
                        this.Doing("Ctrl_FAWS");

                        tmp_result = Read_Lanes_Ctrl_FAWS();

                        this.Done();

                        if (tmp_result == 1)
                        {
                            this.Doing("Channel_Controls");

                            tmp_result = Read_Channel_Controls();

                            this.Done();
                        }
                        else
                        {
                            Bt_Auto_Update.Text = "Start Auto Update";

                            timer_autoupdate.Stop();
                        }
                    }
                    else
                    {
                        Bt_Auto_Update.Text = "Start Auto Update";

                        timer_autoupdate.Stop();
                    }
                }
                else
                {
                    Bt_Auto_Update.Text = "Start Auto Update";

                    timer_autoupdate.Stop();
                }
            }
            else
            {
                Bt_Auto_Update.Text = "Start Auto Update";

                timer_autoupdate.Stop();
            }
        }
        #endregion

        /// <summary>
        /// Copies the QSFP28 page layout into the table: MSA pages 00h to 03h map to tab indices 1
        /// to 4, plus the page-select byte index.
        /// </summary>
        private void InitializeTableParameters()
        {
            Mt.QSFP28Page00TabIndex = page00TabIndex;
            Mt.QSFP28Page01TabIndex = page01TabIndex;
            Mt.QSFP28Page02TabIndex = page02TabIndex;
            Mt.QSFP28Page03TabIndex = page03TabIndex;
            Mt.pageSelectByteIndex = pageSelectByteIndex;
        }

        /// <summary>
        /// The timer is created in a field initializer, not in components, so it has to be stopped
        /// and disposed here.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Stopping first ensures no further Tick runs against controls that are being
                // disposed.
                timer_autoupdate.Stop();
                timer_autoupdate.Dispose();
            }
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Only sets the name and scaling and hooks Load; all child controls are built later in
        /// QSFP28_MSA_Load from the config.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleMode = AutoScaleMode.Inherit;
            this.Name = "QSFP28_MSA";
            this.Load += new EventHandler(this.QSFP28_MSA_Load);
            this.ResumeLayout(false);
        }
    }
}
