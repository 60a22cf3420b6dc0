/*
 * Builds, on first load, a tabbed SFP+ MSA view from configuration text, then reads module values
 * on demand. Load reads the form, component and function strings from Cls_ReadSFPMSAXmlFile and
 * sorts the '#'-separated function entries into groups. It then calls CreateModPart (DOM grid plus
 * Ctrl_FAWS controls) and CreateMSATable (byte table) to fill the tabs. The bottom bar's buttons
 * drive MSA_RefreshPage or the Autoupdating loop, which both read DOM first and Ctrl_FAWS only
 * after a DOM read returns 1. I2C-address and comm-frame change events from the base control push
 * the new values into the Ctrl_FAWS controls and the DOM control.
 */
#pragma warning disable IDE1006, CS0219
#region Using Directives

using System;
using System.Windows.Forms;
using System.Threading;
using System.Drawing;
using TWControl;
using eDriver_IO;
using MSA_Table_256Byte;
using MSA_Table_128Word;
using DOM;
using Control_FAWS_new;
using Utility;


#endregion

namespace MSA
{
    public partial class SFP_PLUS_MSA : TWControl.TWControl
    {
        /// <summary>
        /// Ticks every 3000 ms once Load sets it up; its Tick handler stops it and resets the
        /// auto-update button after the first failed read.
        /// </summary>
        private System.Windows.Forms.Timer timer_autoupdate = new System.Windows.Forms.Timer();

        private byte[] ByteArr_Read;

        /// <summary>
        /// Filled by CreateCtrlFAWS; stays null when no module part is built, which the I2C handler
        /// checks before rewriting addresses.
        /// </summary>
        Control_FAWS_new.Normal[] Cf_Ctrl_FAWS = null;



        /// <summary>
        /// Raw configuration strings copied in Load; the info string holds "title---width,height",
        /// and the other two hold '#'-separated entries.
        /// </summary>
        string str_frm_info = "";
        string str_frm_component = "";
        string str_frm_function = "";
        Panel Pl_Top = new Panel();
        Panel Pl_Visual1 = new Panel();
        TabControl Tab = new TabControl();
        TabPage Tp_MSA = new TabPage();
        TabPage Tp_MSA_Table = new TabPage();
        GroupBox Grb_DOM = new GroupBox();
        Panel Pl_DOM = new Panel();
        DOM_Bar Dom_bar = new DOM_Bar();
        DOM_new Dom_Mod = new DOM_new();
        GroupBox Grb_Ctrl_FAWS = new GroupBox();
        Panel Pl_Ctrl = new Panel();
        GroupBox Grb_Wavelength = new GroupBox();
        Panel Pl_Wavelength = new Panel();
        WavelengthControl wavelength = new WavelengthControl();
        Button Bt_Refresh_MSA = new Button();
        Button Bt_Auto_Update = new Button();
        /// <summary>
        /// Table settings copied into Mt by InitializeTableParameters before Mt is added to its
        /// panel; pageSelectByteIndex is byte offset 0x7F (127).
        /// </summary>
        private int SfpPlusA2h01TabIndex = 3;
        private int SfpPlusA2h02TabIndex = 4;
        private int SfpPlusA2h03HTabIndex = 5;
        private int pageSelectByteIndex = 0x7f;

        /// <summary>
        /// Stays true until Load builds everything, and is cleared only when the config read
        /// succeeds and the info string is non-empty, so a failed load is retried on the next Load.
        /// </summary>
        bool bl_first_load = true;
        private GroupBox Grb_Tunning = new GroupBox();
        private Panel Pl_Tunning = new Panel();
        private Panel Pl_MSA_Table = new Panel();
        private MSA_Table_256Byte.MSA_Table_256Byte Mt = new MSA_Table_256Byte.MSA_Table_256Byte();

        public SFP_PLUS_MSA()
        {
            InitializeComponent();
            this.BackColor = System.Drawing.Color.White;
            // Double buffering and user paint are turned on together so the form redraws without
            // flicker on resize.
            base.SetStyle(ControlStyles.UserPaint
                | ControlStyles.ResizeRedraw
                | ControlStyles.Selectable
                | ControlStyles.SupportsTransparentBackColor
                | ControlStyles.AllPaintingInWmPaint
                | ControlStyles.OptimizedDoubleBuffer
                , true);

            // Subscribing here, not in Load, means address and comm-frame changes are handled even
            // before the first Load.
            this.I2CChanged += new I2CAddrChangedEvent(SFP_PLUS_MSA_I2CChanged);
            this.CommFrameChanged += new CommFrameChangedEvent(SFP_PLUS_MSA_CommFrameChanged);
        }

        #region Event handling
        /// <summary>
        /// Gives every Ctrl_FAWS control the control's current I2C address in each of its address
        /// slots. For example, I2C_Addr 162 becomes "0xA2", and a control with three slots gets
        /// three copies of it.
        /// </summary>
        void SFP_PLUS_MSA_I2CChanged()
        {
            //Ctrl_FAWS
            if (this.Cf_Ctrl_FAWS != null)
            {
                for (int i = 0; i < this.Cf_Ctrl_FAWS.Length; i++)
                {
                    // The new array keeps the old slot count, so each control's number of
                    // addresses is unchanged.
                    string[] temp_addr = new string[this.Cf_Ctrl_FAWS[i].I2CAddr.Length];
                    for (int int_temp = 0; int_temp < temp_addr.Length; int_temp++)
                    {
                        temp_addr[int_temp] = "0x" + Convert.ToString(this.I2C_Addr, 16).ToUpper();
                    }

                    this.Cf_Ctrl_FAWS[i].I2CAddr = temp_addr;
                }
            }
        }

        /// <summary>
        /// Puts the DOM control into global-comm-frame mode and gives it the new frame value.
        /// </summary>
        void SFP_PLUS_MSA_CommFrameChanged()
        {
            if (Dom_Mod != null)
            {
                Dom_Mod.bl_use_global_comm_frame = true;
                Dom_Mod.Comm_Frame = this.Comm_Frame;
            }
        }

        /// <summary>
        /// The button text doubles as the run flag: "Start Auto Update" starts the loop, and any
        /// other text sets it back, which ends the loop's while test.
        /// </summary>
        private void Bt_Auto_Update_Click(object sender, EventArgs e)
        {
            if (Bt_Auto_Update.Text == "Start Auto Update")
            {
                Doing("Auto Updating");
                Bt_Auto_Update.Text = "Stop Auto Update";
                // Runs synchronously and returns only once the button text is no longer "Stop Auto
                // Update", so Done is reached only after the loop ends.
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
            MSA_RefreshPage();
            Done();
        }
        #endregion

        /// <summary>
        /// Returns 1 when every read succeeded. Ctrl_FAWS is read only when the DOM read returned
        /// 1, and a null Dom_Mod counts as success.
        /// </summary>
        private int MSA_RefreshPage()
        {
            int int_ret = 0;
            if (Dom_Mod != null)
            {
                int_ret = Read_Mod_DOM();
            }
            else
            {
                int_ret = 1;
            }

            if (int_ret == 1)
            {
                int_ret = Read_Mod_Ctrl_FAWS();
            }

            return int_ret;
        }

        private void SFP_PLUS_MSA_Load(object sender, EventArgs e)
        {
            if (bl_first_load)
            {
                timer_autoupdate.Interval = 3000;
                timer_autoupdate.Tick += new System.EventHandler(timer_autoupdate_Tick);

                this.BackColor = System.Drawing.Color.White;

                // Read_MSA_Config_ini must return 1; otherwise no controls are built and
                // bl_first_load stays true.
                if (Cls_ReadSFPMSAXmlFile.Read_MSA_Config_ini() == 1)
                {
                    str_frm_info = Cls_ReadSFPMSAXmlFile.Str_MSA_Info;
                    str_frm_component = Cls_ReadSFPMSAXmlFile.Str_MSA_Component;
                    str_frm_function = Cls_ReadSFPMSAXmlFile.Str_MSA_Function;

                    if (str_frm_info != "")
                    {
                        string[] spliter = { "---" };
                        // Needs at least one "---" separator, because index 1 is read next. For
                        // example, "MSA Info---800,600" sets the title "MSA Info" and a size of
                        // 800x600. A blank or "0,0" size keeps the current size.
                        string[] info_Array = str_frm_info.Split(spliter, StringSplitOptions.None);
                        this.Text = info_Array[0].Trim();
                        if (info_Array[1].Trim() != "" && info_Array[1].Trim() != "0,0")
                        {
                            int int_x = Convert.ToInt32(info_Array[1].Trim().Split(',')[0]);
                            this.Size = new Size(int_x, Convert.ToInt32(info_Array[1].Trim().Split(',')[1]));
                        }
                        
                        this.AutoScroll = true;
                        this.BackColor = System.Drawing.Color.White;

                        if (str_frm_component != "" && str_frm_function != "")
                        {
                            string[] component_Array = str_frm_component.Split('#');
                            string[] function_Array = str_frm_function.Split('#');

                            string str_func_Mod = "";
                            string str_func_Tunning = "";
                            string str_func_Cntrl = "";
                            string str_func_MSATable = "";

                            // Each function entry is tested against all four rules, so one entry
                            // can join several groups. Entries containing "Mod" or "MSA" in any
                            // case are matched by substring, while 'L' and 'C' are matched only as
                            // the first character.
                            for (int int_i = 0; int_i < function_Array.Length; int_i++)
                            {
                                if (function_Array[int_i].IndexOf("Mod", System.StringComparison.OrdinalIgnoreCase) != -1)
                                {
                                    str_func_Mod = str_func_Mod + function_Array[int_i] + "#";
                                }

                                if (function_Array[int_i][0] == 'L')
                                {
                                    str_func_Tunning = str_func_Tunning + function_Array[int_i] + "#";
                                }


                                if (function_Array[int_i][0] == 'C')
                                {
                                    str_func_Cntrl = str_func_Cntrl + function_Array[int_i] + "#";
                                }


                                if (function_Array[int_i].IndexOf("MSA", System.StringComparison.OrdinalIgnoreCase) != -1)
                                {
                                    str_func_MSATable = str_func_MSATable + function_Array[int_i] + "#";
                                }
                            }

                            // Strips the trailing separator added after each appended entry; for
                            // example, "A#B#" becomes "A#B".
                            str_func_Mod = str_func_Mod.TrimEnd('#');
                            str_func_Tunning = str_func_Tunning.TrimEnd('#');
                            str_func_Cntrl = str_func_Cntrl.TrimEnd('#');
                            str_func_MSATable = str_func_MSATable.TrimEnd('#');

                            //Tab
                            Tab.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
                            Tab.Dock = DockStyle.Fill;
                            // Tab is added before the two bottom panels. Because WinForms docks
                            // later-added controls first, Pl_Visual1 ends up at the very bottom,
                            // Pl_Top above it, and Tab fills what remains.
                            this.Controls.Add(Tab);
                            Tab.SelectedIndexChanged += new EventHandler(Tab_SelectedIndexChanged);

                            // Each part is built only when the component string names it and its
                            // function group is non-empty. The module part takes component entry
                            // 0, the tuning part entry 1, and the MSA table the last entry.
                            if ((str_frm_component.IndexOf("Module", System.StringComparison.OrdinalIgnoreCase) != -1) && str_func_Mod != "") CreateModPart(component_Array[0].Trim(), str_func_Mod);

                            // CreateTunning receives the group of entries starting with 'C', not
                            // the 'L' group.
                            if ((str_frm_component.IndexOf("Tunning", System.StringComparison.OrdinalIgnoreCase) != -1) && str_func_Cntrl != "") CreateTunning(component_Array[1].Trim(), str_func_Cntrl);

                            if ((str_frm_component.IndexOf("MSA Table", System.StringComparison.OrdinalIgnoreCase) != -1) && str_func_MSATable != "") CreateMSATable(component_Array[component_Array.Length - 1].Trim(), str_func_MSATable);

                        }

                        //操作区
                        Pl_Top.Dock = DockStyle.Bottom;
                        Pl_Top.BackColor = System.Drawing.SystemColors.Control;
                        Pl_Top.Height = 22;
                        // Bottom strip 22 pixels high that holds the refresh and auto-update
                        // buttons.
                        this.Controls.Add(Pl_Top);

                        Bt_Refresh_MSA.BackColor = System.Drawing.Color.White;
                        Bt_Refresh_MSA.Text = "Refresh MSA Info";
                        Bt_Refresh_MSA.Font = new Font("Tahoma", 8F);
                        Bt_Refresh_MSA.Width = 115;
                        // Both buttons dock Right, so the one added later sits to the left of the
                        // one added earlier.
                        Bt_Refresh_MSA.Dock = DockStyle.Right;
                        Pl_Top.Controls.Add(Bt_Refresh_MSA);
                        Bt_Refresh_MSA.Click += new System.EventHandler(Bt_Refresh_MSA_Click);

                        Bt_Auto_Update.BackColor = System.Drawing.Color.White;
                        Bt_Auto_Update.Text = "Start Auto Update";
                        Bt_Auto_Update.Font = new Font("Tahoma", 8F);
                        Bt_Auto_Update.Width = 115;
                        Bt_Auto_Update.Dock = DockStyle.Right;
                        Pl_Top.Controls.Add(Bt_Auto_Update);
                        Bt_Auto_Update.Click += new System.EventHandler(Bt_Auto_Update_Click);
                        Bt_Auto_Update.Visible = true;

                        Pl_Visual1.Dock = DockStyle.Bottom;
                        Pl_Visual1.BackColor = System.Drawing.SystemColors.Control;
                        Pl_Visual1.Height = 5;
                        this.Controls.Add(Pl_Visual1);

                        // CreateModPart and CreateMSATable each select their own page as they add
                        // it, so the first tab is reselected here once both are built.
                        Tab.SelectedIndex = 0;

                        bl_first_load = false;
                    }
                }
            }
        }

        /// <summary>
        /// Expects info as "title---x,y---height". The title comes from the first non-empty field
        /// and the height from field 2, so a missing third field throws.
        /// </summary>
        private void CreateTunning(string info, string func_info)
        {
            string[] spliter = { "---" };

            Grb_Tunning.BackColor = System.Drawing.Color.White;
            Grb_Tunning.Font = new Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            Grb_Tunning.ForeColor = System.Drawing.Color.Black;
            Grb_Tunning.Text = info.Split(spliter, StringSplitOptions.RemoveEmptyEntries)[0].Trim();
            Grb_Tunning.Height = Convert.ToInt32(info.Split(spliter, StringSplitOptions.None)[2].Trim());
            if (info.Split(spliter, StringSplitOptions.None)[1].Trim() != "" && info.Split(spliter, StringSplitOptions.None)[1].Trim() != "0,0")
            {
                string[] splitLocation = info.Split(spliter, StringSplitOptions.None)[1].Trim().Split(',');
                Grb_Tunning.Location = new Point(Convert.ToInt32(splitLocation[0]), Convert.ToInt32(splitLocation[1]));
            }

            // Docked to the bottom of the DOM and Ctrl_FAWS page, below any top-docked groups.
            Grb_Tunning.Dock = DockStyle.Bottom;
            this.Tp_MSA.Controls.Add(Grb_Tunning);

            Pl_Tunning.AutoScroll = true;
            Pl_Tunning.Dock = DockStyle.Fill;
            Grb_Tunning.Controls.Add(Pl_Tunning);
        }

        /// <summary>
        /// Adds the MSA table page and hosts Mt in it. Field 1 of the first function entry, split
        /// on "---", is an optional "x,y" location, where blank or "0,0" leaves the default.
        /// </summary>
        private void CreateMSATable(string info, string func_info)
        {
            string[] func_component_Array = func_info.Split('#');
            string[] spliter = { "---" };
            // In customer GUI mode, a static flag on MSA_Table_256Byte is set before the table is
            // configured, so it applies to every instance of that class.
            if (TWControl.TWControl.IsGUICustomerMode)
            {
                MSA_Table_256Byte.MSA_Table_256Byte.ignoreRightForm = true;
            }

            Tp_MSA_Table.BackColor = System.Drawing.Color.White;
            Tp_MSA_Table.ForeColor = System.Drawing.Color.Black;
            Tp_MSA_Table.Text = info.Split(spliter, StringSplitOptions.RemoveEmptyEntries)[0].Trim();
            this.Tab.TabPages.Add(Tp_MSA_Table);

            this.Tab.SelectedTab = Tp_MSA_Table;

            Pl_MSA_Table.AutoScroll = true;
            Pl_MSA_Table.BackColor = System.Drawing.Color.White;
            Pl_MSA_Table.Dock = DockStyle.Fill;
            this.Tp_MSA_Table.Controls.Add(Pl_MSA_Table);

            string[] location_Array = func_component_Array[0].Split(spliter, StringSplitOptions.None);

            //Retrieve the DoingEvent
            ((TWControl.TWControl)Mt).IsDoing += new TWControl.TWControl.DoingEvent(Mt_IsDoing);
            
            //Retrieve the DoneEvent 
            ((TWControl.TWControl)Mt).IsDone += new TWControl.TWControl.DoneEvent(Mt_IsDone);

            Mt.Str_Source_Path = Utility.GlobalPaths.MSAFolderFullPath;
            Mt.Bl_Is_RightDocked = false;
            Mt.Need_Zoom = false;
            Mt.Bl_Multi_I2C = true;

            if (location_Array[1].Trim() != "" && location_Array[1].Trim() != "0,0")
            {
                int int_temp = Convert.ToInt32(location_Array[1].Trim().Split(',')[0]);
                Mt.Location = new Point(int_temp, Convert.ToInt32(location_Array[1].Trim().Split(',')[1]));
            }

            Mt.connectedModule = TWControl.TWControl.Module.AOC;

            // Table indices and the page-select byte are copied before Mt joins the panel.
            InitializeTableParameters();
            this.Pl_MSA_Table.Controls.Add(Mt);
        }

        /// <summary>
        /// Hides the refresh and auto-update buttons on any tab whose title contains "Table", since
        /// they read only DOM and Ctrl_FAWS and not the byte table.
        /// </summary>
        private void Tab_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (Tab.SelectedTab.Text.IndexOf("Table") == -1)
            {
                Bt_Refresh_MSA.Visible = true;
                Bt_Auto_Update.Visible = true;
            }
            else
            {
                Bt_Refresh_MSA.Visible = false;
                Bt_Auto_Update.Visible = false;
            }

        }

        /// <summary>
        /// Builds the "DOM and Ctrl_FAWS" page. A DOM group is sized from info fields 0 (title) and
        /// 2 (height), and the Ctrl_FAWS controls are built from the same function string
        /// afterwards.
        /// </summary>
        private void CreateModPart(string info, string func_info)
        {
            string[] func_component_Array = func_info.Split('#');
            string[] spliter = { "---" };

            Tp_MSA.BackColor = System.Drawing.Color.White;
            Tp_MSA.ForeColor = System.Drawing.Color.Black;
            Tp_MSA.Text = "DOM and Ctrl_FAWS";
            this.Tab.TabPages.Add(Tp_MSA);

            this.Tab.SelectedTab = Tp_MSA;



            Grb_DOM.BackColor = System.Drawing.Color.White;
            Grb_DOM.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            Grb_DOM.ForeColor = System.Drawing.Color.Black;
            Grb_DOM.Text = info.Split(spliter, StringSplitOptions.RemoveEmptyEntries)[0].Trim();
            Grb_DOM.Height = Convert.ToInt32(info.Split(spliter, StringSplitOptions.None)[2].Trim());
            Grb_DOM.Width = 150;
            Grb_DOM.Dock = DockStyle.Top;
            this.Tp_MSA.Controls.Add(Grb_DOM);

            Pl_DOM.AutoScroll = true;
            Pl_DOM.Dock = DockStyle.Fill;
            Grb_DOM.Controls.Add(Pl_DOM);

            // Split with RemoveEmptyEntries, so an empty field moves later fields down. Expected
            // order: 0 XML key, 1 size mode, 2 "w,h" size, 3 type, 4 rows, 5 columns, and an
            // optional 6 "x,y" location.
            string[] location_Array = func_component_Array[0].Split(spliter, StringSplitOptions.RemoveEmptyEntries);

            Dom_Mod.Ft_Control = new Font("Tahoma", 7F);
            Dom_Mod.int_cell_width = 46;
            Dom_Mod.int_name_width = 90;
            Dom_Mod.Size_Control = new Size(Convert.ToInt32(location_Array[2].Trim().Split(',')[0]), Convert.ToInt32(location_Array[2].Trim().Split(',')[1]));
            Dom_Mod.Str_SizeMode = location_Array[1].Trim();
            Dom_Mod.Str_Type = location_Array[3].Trim();
            Dom_Mod.AddrType = "Page";
            Dom_Mod.Init_Row_Num = Convert.ToInt32(location_Array[4].Trim());
            Dom_Mod.Init_Col_Num = Convert.ToInt32(location_Array[5].Trim());
            

            // Location is applied only when field 6 exists and is neither blank nor "0,0".
            if (location_Array.Length > 6 && location_Array[6].Trim() != "" && location_Array[6].Trim() != "0,0")
            {
                int int_temp = Convert.ToInt32(location_Array[6].Trim().Split(',')[0]);
                Dom_Mod.Location = new Point(int_temp, Convert.ToInt32(location_Array[6].Trim().Split(',')[1]));
            }

            // The DOM grid is configured from XML and added to the panel only when ReadXml returns
            // 1; otherwise the group stays empty, but Ctrl_FAWS is still built.
            if (Cls_ReadSFPMSAXmlFile.ReadXml(location_Array[0].Trim()) == 1)
            {
                Dom_Mod.DOM_Name = Cls_ReadSFPMSAXmlFile.Str_DOM_Name;
                Dom_Mod.Col_Num = Cls_ReadSFPMSAXmlFile.Int_DOM_Channel_Num;
                Dom_Mod.Str_DOM_TH_Addr = Cls_ReadSFPMSAXmlFile.Str_DOM_TH_Addr;
                Dom_Mod.Str_DOM_Val_Addr = Cls_ReadSFPMSAXmlFile.Str_DOM_Val_Addr;
                Dom_Mod.Str_DOM_Attrib = Cls_ReadSFPMSAXmlFile.Str_DOM_Attrib;
                Dom_Mod.Str_DOM_Dev = Cls_ReadSFPMSAXmlFile.Str_DOM_Dev;
                Dom_Mod.Str_DOM_Comm_Frame = Cls_ReadSFPMSAXmlFile.Str_DOM_Comm_Frame;
                Pl_DOM.Controls.Add(Dom_Mod);

                // The same location is set again once the control is inside Pl_DOM.
                if (location_Array.Length > 6 && location_Array[6].Trim() != "" && location_Array[6].Trim() != "0,0")
                {
                    int int_temp = Convert.ToInt32(location_Array[6].Trim().Split(',')[0]);
                    Dom_Mod.Location = new Point(int_temp, Convert.ToInt32(location_Array[6].Trim().Split(',')[1]));
                }
            }
            // Runs after the DOM group is added to Tp_MSA, so the Ctrl_FAWS group comes later in
            // that page's control order.
            CreateCtrlFAWS(info, func_info);
        }

        //Control-FAWS
        private void CreateCtrlFAWS(string info, string func_info)
        {
            // Cls_Utility builds the controls inside Tp_MSA, Grb_Ctrl_FAWS and Pl_Ctrl from the
            // function string, wires their check events to Cf_Ctrl_FAWS_CheckedChanged, and
            // returns the array kept for later reads and address updates.
            Cf_Ctrl_FAWS = Cls_Utility.CreateCtrlFAWS(Tp_MSA, Grb_Ctrl_FAWS, Pl_Ctrl, func_info, Cf_Ctrl_FAWS_CheckedChanged);
        }

        public int Read_Mod_Ctrl_FAWS()
        {
            // Result follows the same convention as the DOM read: 1 lets the auto-update loop go
            // on, and anything else stops it.
            return Cls_Utility.ReadCfValues(this, Cf_Ctrl_FAWS);
        }

        /// <summary>
        /// Expects info as five comma-separated fields: hex slave address, hex frequency, two data
        /// fields, and a decimal length. For example, "A2,64,6E,01,2" gives slave 162, frequency
        /// 100, and data text "6E,01".
        /// </summary>
        void Cf_Ctrl_FAWS_CheckedChanged(string info)
        {
            string[] infoArr = info.Split(',');
            int int_slaveadd = Convert.ToInt32(infoArr[0].Trim(), 16);
            int int_freq = Convert.ToInt32(infoArr[1].Trim(), 16);
            // The global comm frame overrides the frequency from the control whenever
            // bl_use_global_comm_frame is set.
            if (this.bl_use_global_comm_frame) int_freq = this.Comm_Frame;
            string str_data = infoArr[2] + "," + infoArr[3];
            // Each character of the rejoined data text becomes one byte holding its character
            // code. For example, "6E,01" gives five bytes: 54, 69, 44, 48 and 49.
            byte[] mBt_Data = new byte[str_data.Length];
            for (int int_temp = 0; int_temp < mBt_Data.Length; int_temp++)
            {
                mBt_Data[int_temp] = Convert.ToByte(str_data[int_temp]);
            }

            int int_length = Convert.ToInt32(infoArr[4].Trim());

            // The third argument is fixed at 0x01. Error bytes come back through the inherited
            // ByteArr_Error buffer, whose current length is passed as its size.
            int int_ret = Cls_edriver_msa_dll.Edriver_Msa_Set_Control_Alrm(int_slaveadd, int_freq, 0x01, int_length, mBt_Data, out ByteArr_Error, ByteArr_Error.Length);

            // Shows the driver's return code and error bytes under the label "Set Ctrl_FAWS:".
            this.ErrorcodeControl("Set Ctrl_FAWS:", int_ret, ByteArr_Error);
        }

        //Wavelength
        private void CreateWavelength(string info, string func_info)
        {
            string[] func_component_Array = func_info.Split('#');
            string[] spliter = { "---" };

            Grb_Wavelength.BackColor = System.Drawing.Color.White;
            Grb_Wavelength.Font = new Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            Grb_Wavelength.ForeColor = System.Drawing.Color.Black;
            Grb_Wavelength.Text = info.Split(spliter, StringSplitOptions.RemoveEmptyEntries)[0].Trim();
            Grb_Wavelength.Height = Convert.ToInt32(info.Split(spliter, StringSplitOptions.None)[2].Trim());
            Grb_Wavelength.Dock = DockStyle.Top;
            this.Tp_MSA.Controls.Add(Grb_Wavelength);

            Pl_Wavelength.AutoScroll = true;
            Pl_Wavelength.Dock = DockStyle.Fill;
            Grb_Wavelength.Controls.Add(Pl_Wavelength);

            if (Cls_ReadSFPMSAXmlFile.ReadXml(func_component_Array[0].Split(spliter, StringSplitOptions.RemoveEmptyEntries)[0].Trim()) == 1)
            {
                wavelength.Location = new Point(2, 0);
                Pl_Wavelength.Controls.Add(wavelength);
                wavelength.InitializeInfo = Cls_ReadSFPMSAXmlFile.Str_Tuning;
            }
        }

        private void Mt_IsDone()
        {
            Done();
        }

        private void Mt_IsDoing(string text)
        {
            Doing(text);
        }

        /// <summary>
        /// DOM
        /// </summary>
        public int Read_Mod_DOM()
        {
            int int_ret = 0;

            int_ret = Dom_Mod.GetDOM();

            return int_ret;
        }

        /// <summary>
        /// timer
        /// </summary>
        private void timer_autoupdate_Tick(object sender, EventArgs e)
        {
            int int_ret = 0;
            Doing("DOM");
            int_ret = Read_Mod_DOM();
            Done();
            if (int_ret == 1)
            {
                Doing("Ctrl_FAWS");
                int_ret = Read_Mod_Ctrl_FAWS();
                Done();
                if (int_ret != 1)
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
        /// Repeats a DOM then Ctrl_FAWS read cycle for as long as the button reads "Stop Auto
        /// Update". A non-1 result from either read resets the text, which ends the loop after that
        /// pass.
        /// </summary>
        private void Autoupdating()
        {
            int int_ret = 0;
            do
            {
                Doing("DOM");
                // A null Dom_Mod counts as a successful DOM read, so Ctrl_FAWS is still polled,
                // matching MSA_RefreshPage.
                if (Dom_Mod != null)
                    int_ret = Read_Mod_DOM();
                else int_ret = 1;
                Done();
                if (int_ret == 1)
                {
                    Doing("Ctrl_FAWS");
                    int_ret = Read_Mod_Ctrl_FAWS();
                    Done();
                    if (int_ret != 1)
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
        /// Copies this control's A2h tab indices (3, 4, 5) and the page-select byte offset 0x7F
        /// into Mt.
        /// </summary>
        private void InitializeTableParameters()
        {
            Mt.SfpPlusA2h01TabIndex = SfpPlusA2h01TabIndex;
            Mt.SfpPlusA2h02TabIndex = SfpPlusA2h02TabIndex;
            Mt.SfpPlusA2h03HTabIndex = SfpPlusA2h03HTabIndex;
            Mt.pageSelectByteIndex = pageSelectByteIndex;
        }

    }

}
