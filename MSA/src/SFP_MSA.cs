/*
 * Builds, on first load, a tabbed SFP MSA view from text settings read by Cls_ReadSFPMSAXmlFile: a
 * page holding a DOM grid and Ctrl_FAWS indicators, and a page wrapping a 256-byte MSA table. The
 * settings are split on "---" into fields and on "#" into entries, and each entry is routed to a
 * builder by what its text contains. The refresh button reads DOM first and then Ctrl_FAWS, and
 * reads Ctrl_FAWS only when the DOM read returns 1. Auto update repeats that pair until a read
 * fails or the button is clicked again. I2C-address and comm-frame changes raised by the base
 * control are pushed down into the child controls.
 */
using System;
using System.Windows.Forms;

using Control_FAWS_new;
using System.Drawing;

using eDriver_IO;
using TWControl;
using MSA_Table_256Byte;

using Utility;

namespace MSA
{
    public partial class SFP_MSA : TWControl.TWControl
    {
        #region 變數
        byte[] ByteArr_Read;
        /// <summary>
        /// Filled by CreateCtrlFAWS. It stays null until Load has built the module page, so the I2C
        /// handler checks it before use.
        /// </summary>
        Normal[] Cf_Ctrl_FAWS;    //控制燈號顯示
                                    //Panel
        Timer timer_autoupdate = new Timer();
        /// <summary>
        /// Raw setting strings from Cls_ReadSFPMSAXmlFile, kept after Load. Info holds
        /// "title---w,h"; component and function hold '#'-separated entries.
        /// </summary>
        string str_frm_info = "";
        string str_frm_component = "";
        string str_frm_function = "";
        Panel Pl_Top = new Panel();
        Panel Pl_Visual1 = new Panel();
        TabControl Tab = new TabControl();
        TabPage Tp_MSA = new TabPage(); //DOM,Control & FAWS,Wavelength
        TabPage Tp_MSA_Table = new TabPage(); //SFF-8472
                                                //Module
        GroupBox Grb_DOM = new GroupBox();
        Panel Pl_DOM = new Panel();
        DOM.DOM_Bar Dom_bar = new DOM.DOM_Bar();
        DOM.DOM_new Dom_Mod = new DOM.DOM_new();
        GroupBox Grb_Ctrl_FAWS = new GroupBox();
        Panel Pl_Ctrl = new Panel();
        GroupBox Grb_Wavelength = new GroupBox();
        Panel Pl_Wavelength = new Panel();
        DOM.WavelengthControl wavelength = new DOM.WavelengthControl();
        //Tuning
        GroupBox Grb_Tunning = new GroupBox();
        Panel Pl_Tunning = new Panel();
        Panel Pl_MSA_Table = new Panel();
        /// <summary>
        /// Table control placed on the MSA table page. CreateMSATable configures it and hooks its
        /// busy events.
        /// </summary>
        MSA_Table_256Byte.MSA_Table_256Byte Mt = new MSA_Table_256Byte.MSA_Table_256Byte();
        //Button
        Button Bt_Refresh_MSA = new Button();
        Button Bt_Auto_Update = new Button();
        /// <summary>
        /// Handed unchanged to the table control in InitializeTableParameters, together with
        /// pageSelectByteIndex.
        /// </summary>
        Int32 SfpA2h01TabIndex = 3;
        Int32 SfpA2h02TabIndex = 4;
        Int32 SfpA2h03HTabIndex = 5;

        Int32 pageSelectByteIndex = 127;

        /// <summary>
        /// Cleared only after a successful build in Load, so the controls are built at most once.
        /// If the config read fails or the info string is empty, the flag stays true.
        /// </summary>
        bool bl_first_load = true;
        #endregion

        #region initial
        public SFP_MSA()
        {
            InitializeComponent();
            this.BackColor = Color.White;
            // Enables double-buffered user painting so the control redraws on resize without
            // flicker.
            this.SetStyle(System.Windows.Forms.ControlStyles.UserPaint | System.Windows.Forms.ControlStyles.ResizeRedraw | System.Windows.Forms.ControlStyles.Selectable | System.Windows.Forms.ControlStyles.SupportsTransparentBackColor | System.Windows.Forms.ControlStyles.AllPaintingInWmPaint | System.Windows.Forms.ControlStyles.OptimizedDoubleBuffer, true);

            // The base control raises these two events. The handlers forward the new address and
            // frame to the children created in Load.
            this.I2CChanged += new TWControl.TWControl.I2CAddrChangedEvent(SFP_MSA_I2CChanged);



            this.CommFrameChanged += SFP_MSA_CommFrameChanged;
        }

        /// <summary>
        /// Rewrites every I2C address slot of every Ctrl_FAWS indicator to the control's current
        /// address, keeping each array's length. For example, an I2C_Addr of 162 becomes "0xA2" in
        /// each slot.
        /// </summary>
        void SFP_MSA_I2CChanged()
        {
            if (Cf_Ctrl_FAWS != null)
            {
                for (int i = 0; i < Cf_Ctrl_FAWS.Length; i++)
                {
                    // A fresh array is assigned rather than edited in place, so the indicator's
                    // I2CAddr setter runs.
                    string[] str_arr_I2C_addr = new string[Cf_Ctrl_FAWS[i].I2CAddr.Length];
                    for (int j = 0; j < str_arr_I2C_addr.Length; j++)
                    {
                        str_arr_I2C_addr[j] = "0x" + Convert.ToString(this.I2C_Addr, 16).ToUpper();
                    }
                    Cf_Ctrl_FAWS[i].I2CAddr = str_arr_I2C_addr;
                }
            }
        }


        /// <summary>
        /// Switches the DOM control to use this control's frame instead of the frame from its own
        /// XML. Dom_Mod is created by a field initializer, so the null check does not skip the
        /// update here.
        /// </summary>
        void SFP_MSA_CommFrameChanged()
        {
            if(Dom_Mod!=null)
            {
                // The flag is set before the frame, so the DOM control is told to use the global
                // frame when the value arrives.
                Dom_Mod.bl_use_global_comm_frame = true;
                Dom_Mod.Comm_Frame = this.Comm_Frame;
            }
        }

        /// <summary>
        /// The button caption is the auto-update state. "Start" enters a blocking read loop; any
        /// other caption switches it back to "Start", which ends that loop on its next check.
        /// </summary>
        private void Bt_Auto_Update_Click(object sender, EventArgs e)
        {

            if (Bt_Auto_Update.Text == "Start Auto Update")
            {

                Doing("Auto Updating");
                Bt_Auto_Update.Text = "Stop Auto Update";
                // Returns only when the caption is no longer "Stop Auto Update", either after a
                // failed read or after a second click.
                Autoupdating();

                Done();
            }
            else
            {
                Bt_Auto_Update.Text = "Start Auto Update";
            }
        }

        public void Bt_Refresh_MSA_Click(object sender, EventArgs e)
        {
            Doing("Refreshing");
            this.MSA_RefreshPage();
            Done();
        }

        /// <summary>
        /// Returns 1 only when both reads succeed. A DOM result other than 1 is returned as is, and
        /// Ctrl_FAWS is then not read at all.
        /// </summary>
        private Int32 MSA_RefreshPage()
        {
            Int32 result = 0;
            if (Dom_Mod != null)
            {
                result = Read_Mod_DOM();
            }
            else
            {
                // With no DOM control, the DOM step counts as a success so that Ctrl_FAWS is still
                // read.
                result = 1;
            }

            if (result == 1)
            {
                result = Read_Mod_Ctrl_FAWS();
            }
            return result;
        }
        #endregion

        #region CreateObject
        /// <summary>
        /// Parses the info string as "title---w,h". For example, "SFP---800,600" sets the title to
        /// "SFP" and the size to 800x600; "0,0" or an empty size keeps the current size. It then
        /// builds the tab pages and the bottom button bar.
        /// </summary>
        private void SFP_MSA_Load(object sender, EventArgs e)
        {
            // Also guards the timer Tick subscription, so the handler is attached only during the
            // pass that builds the controls.
            if (bl_first_load == true)
            {
                // Tick period in milliseconds, so Tick reads DOM and Ctrl_FAWS every 7 seconds.
                timer_autoupdate.Interval = 7000;
                timer_autoupdate.Tick += new EventHandler(timer_autoupdate_Tick);

                this.BackColor = Color.White;
                if (Cls_ReadSFPMSAXmlFile.Read_MSA_Config_ini() == 1)
                {

                    str_frm_info = Cls_ReadSFPMSAXmlFile.Str_MSA_Info;
                    str_frm_component = Cls_ReadSFPMSAXmlFile.Str_MSA_Component;
                    str_frm_function = Cls_ReadSFPMSAXmlFile.Str_MSA_Function;

                    if (str_frm_info != "")
                    {
                        string[] seperator = { "---" };
                        // The info string needs at least two "---" fields, because the next lines
                        // index substr1[1].
                        string[] substr1 = str_frm_info.Split(seperator, StringSplitOptions.None);
                        this.Text = substr1[0].Trim();
                        if (substr1[1].Trim() != "" && substr1[1].Trim() != "0,0")
                        {
                            Int32 int_width = Convert.ToInt32(substr1[1].Trim().Split(',')[0]);
                            this.Size = new Size(int_width, Convert.ToInt32(substr1[1].Trim().Split(',')[1]));
                        }

                        this.AutoScroll = true;
                        this.BackColor = Color.White;

                        // Pages are built only when both the component and function strings are
                        // present. The buttons below are added either way.
                        if (str_frm_component != "" && str_frm_function != "")
                        {
                            // Component entries are used by position: [0] for the module part, [1]
                            // for tuning, and the last for the MSA table.
                            string[] str_arr_comp = str_frm_component.Split(new char[] { '#' });
                            string[] str_arr_func = str_frm_function.Split(new char[] { '#' });
                            string str_mod = "";
                            string str_laser = "";
                            string str_clock = "";
                            string str_tab = "";
                            // An entry can land in more than one group. For example, "CModMSA"
                            // matches "Mod", starts with 'C' and contains "MSA". Each group is
                            // rebuilt as a '#'-joined string and its trailing '#' is trimmed
                            // afterwards.
                            for (int i = 0; i < str_arr_func.Length; i++)
                            {
                                if (str_arr_func[i].IndexOf("Mod", StringComparison.OrdinalIgnoreCase) != -1)
                                {
                                    str_mod = str_mod + str_arr_func[i] + "#";
                                }
                                // Unlike the "Mod" and "MSA" tests, these match only the first
                                // character, and the match is case-sensitive.
                                if (str_arr_func[i][0] =='L')
                                {
                                    str_laser = str_laser + str_arr_func[i] + "#";
                                }
                                if (str_arr_func[i][0] =='C')
                                {
                                    str_clock = str_clock + str_arr_func[i] + "#";
                                }
                                if (str_arr_func[i].IndexOf("MSA", StringComparison.OrdinalIgnoreCase) != -1)
                                {
                                    str_tab = str_tab + str_arr_func[i] + "#";
                                }
                            }
                            str_mod = str_mod.TrimEnd('#');
                            str_laser = str_laser.TrimEnd('#');
                            str_clock = str_clock.TrimEnd('#');
                            str_tab = str_tab.TrimEnd('#');

                            Tab.Font = new Font("Tahoma", 8, FontStyle.Bold);
                            Tab.Dock = DockStyle.Fill;
                            this.Controls.Add(Tab);
                            // Subscribed before any page is added, so adding and selecting pages
                            // below already updates the button visibility.
                            Tab.SelectedIndexChanged += Tab_SelectedIndexChanged;

                            // Each part needs both its keyword in the component string and at
                            // least one matching function entry.
                            if (str_frm_component.IndexOf("Module", StringComparison.OrdinalIgnoreCase) != -1 && str_mod != "")
                            {
                                CreateModPart(str_arr_comp[0].Trim(), str_mod);
                            }

                            if (str_frm_component.IndexOf("Tunning", StringComparison.OrdinalIgnoreCase) != -1 && str_clock != "")
                            {
                                CreateTunning(str_arr_comp[1].Trim(), str_clock);
                            }

                            if (str_frm_component.IndexOf("MSA Table", StringComparison.OrdinalIgnoreCase) != -1 && str_tab != "")
                            {
                                // The last component entry is used, so the table still gets its
                                // settings when the tuning entry is absent.
                                CreateMSATable(str_arr_comp[str_arr_comp.Length - 1].Trim(), str_tab);
                            }

                        }

                        // The tab control fills whatever space the two bottom-docked panels leave:
                        // the 22-pixel button bar and the 5-pixel strip.
                        Pl_Top.Dock = DockStyle.Bottom;
                        Pl_Top.BackColor = SystemColors.Control;
                        Pl_Top.Height = 22;
                        this.Controls.Add(Pl_Top);

                        //Button
                        Bt_Refresh_MSA.BackColor = Color.White;
                        Bt_Refresh_MSA.Text = "Refresh MSA Info";
                        Bt_Refresh_MSA.Font = new Font("Tahoma", 8);
                        Bt_Refresh_MSA.Width = 115;
                        Bt_Refresh_MSA.Dock = DockStyle.Right;
                        Pl_Top.Controls.Add(Bt_Refresh_MSA);
                        Bt_Refresh_MSA.Click += new EventHandler(this.Bt_Refresh_MSA_Click);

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
                        // Each builder selected its own page as it was added. This resets the
                        // selection to the first page added.
                        Tab.SelectedIndex = 0;

                        // Set only inside the successful branch, so a load whose config read fails
                        // retries on the next load.
                        this.bl_first_load = false;
                    }
                }
            }
        }

        /// <summary>
        /// Splits info as "title---x,y---height". The group is then docked to the bottom of the
        /// module page, so Dock decides its placement.
        /// </summary>
        private void CreateTunning(string info, string func_info)
        {
            string[] arr_func_info = func_info.Split(new char[] { '#' });

            string[] seperator = { "---" };
            string[] substr = info.Split(seperator, StringSplitOptions.None);

            Grb_Tunning.BackColor = Color.White;
            Grb_Tunning.Font = new Font("Tahoma", 8, FontStyle.Bold);
            Grb_Tunning.ForeColor = Color.Black;
            Grb_Tunning.Text = substr[0].Trim();//info
            // Field [2] must be a decimal integer; Convert.ToInt32 throws on any other text.
            Grb_Tunning.Height = Convert.ToInt32(substr[2].Trim());
            if (substr[1].Trim() != "" && substr[1].Trim() != "0,0")
            {
                string[] parts = substr[1].Trim().Split(',');
                Grb_Tunning.Location = new Point(Convert.ToInt32(parts[0]), Convert.ToInt32(parts[1]));
            }
            Grb_Tunning.Dock = DockStyle.Bottom;
            Tp_MSA.Controls.Add(Grb_Tunning);

            Pl_Tunning.AutoScroll = true;
            Pl_Tunning.Dock = DockStyle.Fill;
            Grb_Tunning.Controls.Add(Pl_Tunning);
        }

        /// <summary>
        /// Creates the table page, titles it from the first non-empty "---" field of info, and sets
        /// up the table control before adding it to the panel.
        /// </summary>
        private void CreateMSATable(string info, string func_info)
        {
            string[] arr_func_info = func_info.Split(new char[] { '#' });
            string[] seperator = { "---" };
            // Static switch, so it affects every MSA_Table_256Byte instance, not only Mt.
            if (TWControl.TWControl.IsGUICustomerMode)
            {
                MSA_Table_256Byte.MSA_Table_256Byte.ignoreRightForm = true;
            }
            // Only the first table function entry is read, and field [1] of it is an optional
            // "x,y" location.
            string[] substr = arr_func_info[0].Split(seperator, StringSplitOptions.None);
            Tp_MSA_Table.BackColor = Color.White;
            Tp_MSA_Table.ForeColor = Color.Black;
            Tp_MSA_Table.Text = info.Split(seperator, StringSplitOptions.RemoveEmptyEntries)[0].Trim();
            Tab.TabPages.Add(Tp_MSA_Table);
            Tab.SelectedTab = Tp_MSA_Table;

            Pl_MSA_Table.AutoScroll = true;
            Pl_MSA_Table.BackColor = Color.White;
            Pl_MSA_Table.Dock = DockStyle.Fill;
            Tp_MSA_Table.Controls.Add(Pl_MSA_Table);

            // Forwards the table's busy and idle notices to this control's Doing and Done.
            Mt.IsDoing += new TWControl.TWControl.DoingEvent(Mt_IsDoing);
            Mt.IsDone += new TWControl.TWControl.DoneEvent(Mt_IsDone);

            Mt.Str_Source_Path = Utility.GlobalPaths.MSAFolderFullPath;

            Mt.Bl_Is_RightDocked = false;
            Mt.Need_Zoom = false;
            Mt.Bl_Multi_I2C = true;

            if (substr[1].Trim() != "" && substr[1].Trim() != "0,0")
                {
                    Mt.Location = new Point(Convert.ToInt32(substr[1].Trim().Split(',')[0]), Convert.ToInt32(substr[1].Trim().Split(',')[1]));
                }
            Mt.connectedModule = Module.MSA;

            // Tab indices and the page-select byte index are passed before the table is added to
            // the panel.
            InitializeTableParameters();

            Pl_MSA_Table.Controls.Add(Mt);


        }

        /// <summary>
        /// Buttons are hidden on any page whose title contains "Table". The table page title comes
        /// from config, so a title without that word keeps the buttons visible.
        /// </summary>
        private void Tab_SelectedIndexChanged(object sender,EventArgs e)
        {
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

        /// <summary>
        /// Builds the "DOM and Ctrl_FAWS" page. The DOM group takes its title from field [0] of
        /// info and its height from field [2]. The first module function entry is then split into
        /// DOM settings, and CreateCtrlFAWS adds the indicators to the same page.
        /// </summary>
        private void CreateModPart(string info, string func_info)
        {
            string[] arr_func_info = func_info.Split(new char[] { '#' });

            string[] seperator = { "---" };
            string[] substr1 = info.Split(seperator, StringSplitOptions.None);

            Tp_MSA.BackColor = Color.White;
            Tp_MSA.ForeColor = Color.Black;
            Tp_MSA.Text = "DOM and Ctrl_FAWS";
            Tab.TabPages.Add(Tp_MSA);
            Tab.SelectedTab = Tp_MSA;


            
            Grb_DOM.BackColor = Color.White;
            Grb_DOM.Font = new Font("Tahoma", 8, FontStyle.Bold);
            Grb_DOM.ForeColor = Color.Black;
            Grb_DOM.Text = substr1[0].Trim();//info
            Grb_DOM.Height = Convert.ToInt32(substr1[2].Trim());
            Grb_DOM.Width = 150;
            Grb_DOM.Dock = DockStyle.Top;
            Tp_MSA.Controls.Add(Grb_DOM);

            Pl_DOM.AutoScroll = true;
            Pl_DOM.Dock = DockStyle.Fill;
            Grb_DOM.Controls.Add(Pl_DOM);

            // Because RemoveEmptyEntries is used, an empty field shifts every later index. For
            // example, "X---M---300,200---T---5---1---10,20" gives file "X", size mode "M", size
            // 300x200, type "T", 5 rows, 1 column and location (10,20).
            string[] arr_dom_setting = arr_func_info[0].Split(seperator, StringSplitOptions.RemoveEmptyEntries);
            Dom_Mod.Ft_Control = new Font("Tahoma", 7);
            Dom_Mod.int_cell_width = 46;
            Dom_Mod.int_name_width = 90;

            Dom_Mod.Size_Control = new Size(Convert.ToInt32(arr_dom_setting[2].Trim().Split(',')[0]), Convert.ToInt32(arr_dom_setting[2].Trim().Split(',')[1]));
            Dom_Mod.Str_SizeMode = arr_dom_setting[1].Trim();
            Dom_Mod.Str_Type = arr_dom_setting[3].Trim();
            Dom_Mod.AddrType = "Page";
            Dom_Mod.Init_Row_Num = Convert.ToInt32(arr_dom_setting[4].Trim());
            Dom_Mod.Init_Col_Num = Convert.ToInt32(arr_dom_setting[5].Trim());
            // The location field is optional: it is used only when a seventh field exists and is
            // neither empty nor "0,0".
            if (arr_dom_setting.Length > 6 && arr_dom_setting[6].Trim() != "" && arr_dom_setting[6].Trim() != "0,0")
            {
                Dom_Mod.Location = new Point(Convert.ToInt32(arr_dom_setting[6].Trim().Split(',')[0]), Convert.ToInt32(arr_dom_setting[6].Trim().Split(',')[1]));
            }

            // The DOM control is added to the panel only when this XML read returns 1. The
            // Ctrl_FAWS indicators are built either way.
            if (Cls_ReadSFPMSAXmlFile.ReadXml(arr_dom_setting[0].Trim()) == 1)
            {
                //DOM設定
                Dom_Mod.DOM_Name = Cls_ReadSFPMSAXmlFile.Str_DOM_Name;
                Dom_Mod.Col_Num = Cls_ReadSFPMSAXmlFile.Int_DOM_Channel_Num;
                Dom_Mod.Str_DOM_TH_Addr = Cls_ReadSFPMSAXmlFile.Str_DOM_TH_Addr;
                Dom_Mod.Str_DOM_Val_Addr = Cls_ReadSFPMSAXmlFile.Str_DOM_Val_Addr;
                Dom_Mod.Str_DOM_Attrib = Cls_ReadSFPMSAXmlFile.Str_DOM_Attrib;
                Dom_Mod.Str_DOM_Dev = Cls_ReadSFPMSAXmlFile.Str_DOM_Dev;
                Dom_Mod.Str_DOM_Comm_Frame = Cls_ReadSFPMSAXmlFile.Str_DOM_Comm_Frame;

                // The location is applied again after the DOM control joins the panel, with the
                // same rule as the earlier assignment.
                Pl_DOM.Controls.Add(Dom_Mod);


                //Set DOM Location
                
                    if (arr_dom_setting.Length > 6 && arr_dom_setting[6].Trim() != "" && arr_dom_setting[6].Trim() != "0,0")
                    {
                        Dom_Mod.Location = new Point(Convert.ToInt32(arr_dom_setting[6].Trim().Split(',')[0]), Convert.ToInt32(arr_dom_setting[6].Trim().Split(',')[1]));
                    }
                
            }

            // Receives every module function entry, not just the first one used for DOM.
            CreateCtrlFAWS(info, func_info);
        }

        /// <summary>
        /// Cls_Utility builds the indicators inside Grb_Ctrl_FAWS and Pl_Ctrl on the module page
        /// and wires each one to the CheckedChanged handler. The returned array replaces any
        /// earlier one.
        /// </summary>
        private void CreateCtrlFAWS(string info, string func_info)
        {
            Cf_Ctrl_FAWS = Cls_Utility.CreateCtrlFAWS(Tp_MSA, Grb_Ctrl_FAWS, Pl_Ctrl, func_info, Cf_Ctrl_FAWS_CheckedChanged);
        }

        /// <summary>
        /// Cls_Utility reads the indicator values through this control. The callers treat a return
        /// of 1 as success.
        /// </summary>
        public int Read_Mod_Ctrl_FAWS()
        {
            return Cls_Utility.ReadCfValues(this, Cf_Ctrl_FAWS);
        }

        /// <summary>
        /// Expects "addr,frame,s1,s2,index", with addr and frame in hex. For example, "A2,1,1,0,3"
        /// gives address 0xA2, frame 1, state text "1,0" and index 3. It then writes that state
        /// through the MSA driver and reports the result.
        /// </summary>
        private void Cf_Ctrl_FAWS_CheckedChanged(string info)
        {
            string[] substr = info.Split(new char[] { ',' });
            Int32 int_Addr = Convert.ToInt32(substr[0].Trim(), 16);
            Int32 int_Frame = Convert.ToInt32(substr[1].Trim(), 16);
            // When the global-frame flag is set, the current Comm_Frame replaces the frame from
            // the indicator.
            if (this.bl_use_global_comm_frame)
            {
                int_Frame = this.Comm_Frame;
            }
            // Fields 2 and 3 are rejoined with their comma, and each character is sent as its
            // code. For example, "1,0" becomes bytes 0x31, 0x2C, 0x30.
            string str_state = substr[2] + "," + substr[3];
            byte[] ByteArr_State = new byte[str_state.Length];
            Int32 int_Index;
            for (int_Index = 0; int_Index < ByteArr_State.Length; int_Index++)
            {
                ByteArr_State[int_Index] = Convert.ToByte(str_state[int_Index]);
            }
            // The index field is decimal, unlike the address and frame fields.
            Int32 int_index = Convert.ToInt32(substr[4].Trim());
            // The driver fills ByteArr_Error, which ErrorcodeControl then reports under the "Set
            // Ctrl_FAWS:" label.
            Int32 int_result = eDriver_IO.Cls_edriver_msa_dll.Edriver_Msa_Set_Control_Alrm(int_Addr, int_Frame, 0x01, int_index, ByteArr_State, out ByteArr_Error, ByteArr_Error.Length);
            this.ErrorcodeControl("Set Ctrl_FAWS:", int_result, ByteArr_Error);
        }

        /// <summary>
        /// Builds a wavelength group on the module page. Its settings name an XML file; when that
        /// file reads successfully, its tuning text initializes the wavelength control.
        /// </summary>
        private void CreateWavelength(string info, string func_info)
        {
            string[] arr_func_info = func_info.Split(new char[] { '#' });

            string[] seperator = { "---" };
            string[] substr1 = info.Split(seperator, StringSplitOptions.None);

            Grb_Wavelength.BackColor = Color.White;
            Grb_Wavelength.Font = new Font("Tahoma", 8, FontStyle.Bold);
            Grb_Wavelength.ForeColor = Color.Black;
            Grb_Wavelength.Text = substr1[0].Trim();//info
            Grb_Wavelength.Height = Convert.ToInt32(substr1[2].Trim());
            Grb_Wavelength.Dock = DockStyle.Top;
            Tp_MSA.Controls.Add(Grb_Wavelength);

            Pl_Wavelength.AutoScroll = true;
            Pl_Wavelength.Dock = DockStyle.Fill;
            Grb_Wavelength.Controls.Add(Pl_Wavelength);


            if (Cls_ReadSFPMSAXmlFile.ReadXml(arr_func_info[0].Split(seperator, StringSplitOptions.RemoveEmptyEntries)[0].Trim()) == 1)
            {
                wavelength.Location = new Point(2, 0);
                Pl_Wavelength.Controls.Add(wavelength);
                // Set after the control joins the panel, as InitializeInfo from the XML read.
                wavelength.InitializeInfo = Cls_ReadSFPMSAXmlFile.Str_Tuning;
                
            }
        }
        #endregion

        #region Function
        private void Mt_IsDone()
        {
            this.Done();
        }

        private void Mt_IsDoing(string text)
        {
            this.Doing(text);
        }
        /// <summary>
        /// Returns whatever GetDOM returns. The callers continue to Ctrl_FAWS only on 1.
        /// </summary>
        public Int32 Read_Mod_DOM()
        {
            Int32 int_DOM_Result = 0;
            int_DOM_Result = Dom_Mod.GetDOM();
            return int_DOM_Result;
        }

        /// <summary>
        /// Runs one DOM read and one Ctrl_FAWS read. If either result is not 1, it stops the timer
        /// and resets the button caption, so one failure ends timed updates.
        /// </summary>
        private void timer_autoupdate_Tick(object sender, EventArgs e)
        {
            Int32 result = 0;
            this.Doing("DOM");
            result = Read_Mod_DOM();
            this.Done();
            
            if (result == 1)
            {
                this.Doing("Ctrl_FAWS");
                result = Read_Mod_Ctrl_FAWS();
                this.Done();
                
                if (result == 1)
                {
                    return;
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
        /// <summary>
        /// Loops DOM then Ctrl_FAWS reads on the calling thread. It stops when a read fails, which
        /// resets the caption, or when the caption is changed elsewhere.
        /// </summary>
        private void Autoupdating()
        {
            Int32 result = 0;
            do
            {
                this.Doing("DOM");
                if (Dom_Mod != null)
                {
                    result = Read_Mod_DOM();
                }
                else
                {
                    result = 1;
                }
                this.Done();

                // Ctrl_FAWS is read only after the DOM read succeeds, matching MSA_RefreshPage.
                if (result == 1)
                {
                    this.Doing("Ctrl_FAWS");
                    result = Read_Mod_Ctrl_FAWS();
                    this.Done();

                    if (result != 1)
                    {
                        Bt_Auto_Update.Text = "Start Auto Update";
                    }
                }
                else
                {
                    Bt_Auto_Update.Text = "Start Auto Update";
                }
            } while (Bt_Auto_Update.Text == "Stop Auto Update");
        }

        /// <summary>
        /// Copies the tab indices and the page-select byte index into the table control.
        /// CreateMSATable calls this before adding the control to its panel.
        /// </summary>
        private void InitializeTableParameters()
        {
            Mt.SfpPlusA2h01TabIndex = this.SfpA2h01TabIndex;
            Mt.SfpPlusA2h02TabIndex = this.SfpA2h02TabIndex;
            Mt.SfpPlusA2h03HTabIndex = this.SfpA2h03HTabIndex;

            Mt.pageSelectByteIndex = pageSelectByteIndex;
        }
        #endregion
    }
}
