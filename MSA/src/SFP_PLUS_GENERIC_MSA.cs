/*
 * A WinForms control that, on its first load, builds a tabbed view of an SFP+ module from settings
 * read by Cls_ReadSFPMSAXmlFile. Load splits the "#"-separated function list into per-part
 * strings, and the Create methods split their first entry further on "---" into name, size mode,
 * size, type, rows, columns and location. The Refresh button and a 3-second timer run the same
 * chain: DOM read, then Ctrl_FAWS read, then the power-on-hours bytes. A result other than 1 ends
 * the chain, and on the timer it also stops auto update. The base class's I2C-address and
 * comm-frame events push their values into the Ctrl_FAWS controls and the DOM control.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.Threading;
using MSA_Table_256Byte;
using DOM;
using Control_FAWS_new;
using TWControl;
using Utility;
using eDriver_IO;

namespace MSA
{
    public partial class SFP_PLUS_GENERIC_MSA : TWControl.TWControl
    {
        /// <summary>
        /// Reassigned on every ReadByteValue call; it holds the single byte returned by the driver
        /// read.
        /// </summary>
        byte[] ByteArr_Read;
        
        /// <summary>
        /// Filled by CreateModPart through CreateCtrlFAWS and null before that, which is why the
        /// I2C handler tests it first.
        /// </summary>
        private Control_FAWS_new.Normal[] Cf_Ctrl_FAWS;
        /// <summary>
        /// The Load handler sets its interval and Tick handler once. The auto-update button, a
        /// failed tick and Dispose stop it.
        /// </summary>
        private System.Windows.Forms.Timer timer_autoupdate = new System.Windows.Forms.Timer();

        /// <summary>
        /// Read from the ini: info holds "title --- width,height", while component and function
        /// hold "#"-separated entries that Load matches by keyword.
        /// </summary>
        String str_frm_info = "";
        String str_frm_component = "";
        String str_frm_function = "";
        Panel Pl_Top = new Panel();
        Panel Pl_Visual1 = new Panel();
        /// <summary>
        /// Holds the DOM page and the MSA table page; changing the selection shows or hides the
        /// bottom buttons.
        /// </summary>
        TabControl Tab = new TabControl();
        TabPage Tp_MSA = new TabPage();
        TabPage Tp_MSA_Table = new TabPage();
        /// <summary>
        /// Two rows of equal height: row 0 takes the DOM group and row 1 takes the channel-control
        /// group.
        /// </summary>
        TableLayoutPanel tableLayoutPanel1 = new TableLayoutPanel();
        GroupBox Grb_DOM = new GroupBox();
        Panel Pl_DOM = new Panel();
        DOM_Bar Dom_bar = new DOM_Bar();
        DOM_new Dom_Mod = new DOM_new();
        /// <summary>
        /// Added into Pl_DOM beside the DOM grid by AddTimeDisplayControl; RefreshPOHTime writes
        /// its label.
        /// </summary>
        DOM.TimeDisplayPOH pohDisplayControl = new DOM.TimeDisplayPOH();
        GroupBox Grb_Ctrl_FAWS = new GroupBox();
        Panel Pl_Ctrl = new Panel();
        GroupBox Grb_Wavelength = new GroupBox();
        Panel Pl_Wavelength = new Panel();
        DOM.WavelengthControl wavelength = new DOM.WavelengthControl();

        Button Bt_Refresh_MSA = new Button();
        Button Bt_Auto_Update = new Button();

        GroupBox Grb_Ch_Control = new GroupBox();
        Panel Pl_Ch_Control = new Panel();
        ChannelControls ChControls = new ChannelControls();

        //*********** Multi I2c Table ***********
        int SfpPlusA2h01TabIndex = 3;
        /// <summary>
        /// Together with the A2h01 index above, InitializeTableParameters copies these into the MSA
        /// table control.
        /// </summary>
        int SfpPlusA2h02TabIndex = 4;
        int SfpPlusA2h03HTabIndex = 5;
        /// <summary>
        /// Passed to the MSA table control as the offset of its page select byte.
        /// </summary>
        int pageSelectByteIndex = 127; // Default index of Page Select Byte

        /// <summary>
        /// Cleared only after the ini is read and its info string is non-empty. If that fails, a
        /// later Load tries the whole build again.
        /// </summary>
        bool bl_first_load = true;
        GroupBox Grb_Tunning = new GroupBox();
        Panel Pl_Tunning = new Panel();

        Panel Pl_MSA_Table = new Panel();
        MSA_Table_256Byte.MSA_Table_256Byte Mt = new MSA_Table_256Byte.MSA_Table_256Byte();
        System.Windows.Forms.Label timeLabel = new System.Windows.Forms.Label();
        GroupBox grbPOHTime = new GroupBox();
        Panel panelPOHTime = new Panel();

        /// <summary>
        /// Turns on double-buffered user painting and subscribes to the base class's I2C-address
        /// and comm-frame change events.
        /// </summary>
        public SFP_PLUS_GENERIC_MSA()
        {
            InitializeComponent();
            //init var
            this.BackColor = Color.White;
            // init. double buffer.
            SetStyle
            (
                ControlStyles.UserPaint |
                ControlStyles.AllPaintingInWmPaint |
                ControlStyles.OptimizedDoubleBuffer |
                ControlStyles.ResizeRedraw |
                ControlStyles.Selectable |
                ControlStyles.SupportsTransparentBackColor,
                true
            );

            // Both handlers may run before Load has built any parts, so each one checks its target
            // for null.
            this.I2CChanged += new I2CAddrChangedEvent(this.SFP_PLUS_GENERIC_MSA_I2CChanged);
            this.CommFrameChanged += new CommFrameChangedEvent(this.SFP_PLUS_GENERIC_MSA_CommFrameChanged);
        }
        /// <summary>
        /// Writes the base I2C address into every address slot of each Ctrl_FAWS control as "0x"
        /// plus uppercase hex. For example, 162 becomes "a2", then "A2", then "0xA2".
        /// </summary>
        private void SFP_PLUS_GENERIC_MSA_I2CChanged()
        {
            if (Cf_Ctrl_FAWS != null)
            {
                for (int n = 0; n < this.Cf_Ctrl_FAWS.Length; n++)
                {
                    // A new array of the same length replaces the old one, so the control keeps
                    // its number of address slots while every slot gets the same value.
                    String[] str_AddrArr_Control_Circuit = new String[(this.Cf_Ctrl_FAWS[n].I2CAddr.Length)];
                    for (int i = 0; i < str_AddrArr_Control_Circuit.Length; i++)
                    {
                        str_AddrArr_Control_Circuit[i] = "0x" + Convert.ToString(base.I2C_Addr, 16).ToUpper();
                    }
                    this.Cf_Ctrl_FAWS[n].I2CAddr = str_AddrArr_Control_Circuit;
                }
            }
        }
        /// <summary>
        /// Makes the DOM control use the shared comm frame and copies in the base class's current
        /// value.
        /// </summary>
        private void SFP_PLUS_GENERIC_MSA_CommFrameChanged()
        {
            if (Dom_Mod != null)
            {
                Dom_Mod.bl_use_global_comm_frame = true;
                Dom_Mod.Comm_Frame = this.Comm_Frame;
            }
        }

        /// <summary>
        /// The button text is the only record of whether auto update is running. Starting only arms
        /// the timer, so the first read comes at the first Tick, 3 seconds later.
        /// </summary>
        private void Bt_Auto_Update_Click(object sender, EventArgs e)
        {
            if (Bt_Auto_Update.Text == "Start Auto Update")
            {
                Doing("Auto Updating");
                Bt_Auto_Update.Text = "Stop Auto Update";
                timer_autoupdate.Start();
                Done();
            }
            else
            {
                timer_autoupdate.Stop();
                Bt_Auto_Update.Text = "Start Auto Update";
            }
        }
        /// <summary>
        /// Wraps one refresh pass in the inherited Doing/Done status calls; it ignores the pass's
        /// result.
        /// </summary>
        public void Bt_Refresh_MSA_Click(object sender, EventArgs e)
        {
            Doing("Refreshing");
            MSA_RefreshPage();
            Done();
        }

        /// <summary>
        /// Returns 1 only when every step succeeds. A step that returns anything else skips the
        /// later steps, so a DOM result of 0 skips the Ctrl_FAWS and POH reads and returns 0.
        /// </summary>
        private int MSA_RefreshPage()
        {
            int ret = 0;
            if (Dom_Mod != null) // DOM Module
            {
                ret = this.Read_Mod_DOM();
            }
            else
            {
                // With no DOM control the DOM step counts as passed, so the Ctrl_FAWS read still
                // runs.
                ret = 1;
            }

            if (ret == 1)
            {
                ret = this.Read_Mod_Ctrl_FAWS();
                if (ret == 1)
                {
                    // RefreshPOHTime returns nothing, so ret stays as the Ctrl_FAWS result.
                    this.RefreshPOHTime();
                }
            }

            return ret;
        }

        /// <summary>
        /// Load calls this after the Create methods have placed their groups into cells (0,0) and
        /// (0,1). It then sets up the two rows and puts the panel on the DOM tab page.
        /// </summary>
        private void CreateTableLayoutPanel()
        {
            tableLayoutPanel1.RowCount = 2;
            tableLayoutPanel1.ColumnCount = 1;
            tableLayoutPanel1.Dock = DockStyle.Fill;
            tableLayoutPanel1.AutoSize = true;
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            tableLayoutPanel1.PerformLayout();
            Tp_MSA.Controls.Add(tableLayoutPanel1);

        }

        private void SFP_PLUS_GENERIC_MSA_Load(object sender, EventArgs e)
        {
            if (bl_first_load)
            {
                // A 3000 ms interval, so auto update reads the module every 3 seconds.
                timer_autoupdate.Interval = 3000;
                timer_autoupdate.Tick += new EventHandler(this.timer_autoupdate_Tick);


                this.BackColor = Color.White;
                // Load .ini
                if (Cls_ReadSFPMSAXmlFile.Read_MSA_Config_ini() == 1)
                {
                    // Copied only when the ini read returns 1; if it fails, Load builds nothing.
                    str_frm_info = Cls_ReadSFPMSAXmlFile.Str_MSA_Info;
                    str_frm_component = Cls_ReadSFPMSAXmlFile.Str_MSA_Component;
                    str_frm_function = Cls_ReadSFPMSAXmlFile.Str_MSA_Function;
                    // With an empty info string no controls are built, and bl_first_load stays
                    // true.
                    if (str_frm_info != "")
                    {
                        String[] str_Split = { "---" };
                        // Splitting on "---" gives the title at [0] and "width,height" at [1]. For
                        // example, "SFP+ --- 800,600" sets Text to "SFP+" and Size to 800x600,
                        // while a blank or "0,0" size keeps the current size.
                        String[] str_sFrmInfo = str_frm_info.Split(str_Split, System.StringSplitOptions.None);
                        this.Text = str_sFrmInfo[0].Trim();

                        if ((str_sFrmInfo[1].Trim() != "") && (str_sFrmInfo[1].Trim() != "0,0"))
                        {
                            int wdt = Convert.ToInt32(str_sFrmInfo[1].Trim().Split(new char[] { ',' })[0]);
                            this.Size = new Size(wdt, Convert.ToInt32(str_sFrmInfo[1].Trim().Split(new char[] { ',' })[1]));
                        }
                        this.AutoScroll = true;
                        this.BackColor = Color.White;

                        // Both lists are needed to build the tab control; otherwise only the
                        // bottom button bar is added.
                        if ((str_frm_component != "") && (str_frm_function != ""))
                        {
                            String[] str_SplitFrmComponent = { "#" };
                            // For Lookup
                            String[] str_LUT_Component = str_frm_component.Split(str_SplitFrmComponent, System.StringSplitOptions.None);

                            String[] str_SplitFrmFunction = { "#" };
                            String[] str_LUT_Function = str_frm_function.Split(str_SplitFrmFunction, System.StringSplitOptions.None);
                            String str_FuncInfo_DOM = "";
                            String str_FuncInfo_Ctrl_FAWS = "";
                            String str_FuncInfo_Alm = "";
                            String str_FuncInfo_DOM_TH = "";
                            String str_FuncInfo_MSA_Table = "";
                            String str_FuncInfo_POHTimeFunc = "";

                            // Sorts each function entry into buckets by pattern, and one entry can
                            // land in several. "Mod" anywhere (any case) goes to DOM, a leading
                            // 'L' to alarms, a leading 'C' to Ctrl_FAWS, "Channel_Controls" to
                            // channel controls, "MSA" (any case) to the table, and "time" to POH.
                            // So "Channel_Controls..." also joins the Ctrl_FAWS bucket.
                            for (int i = 0; i < str_LUT_Function.Length; i++)
                            {
                                if (str_LUT_Function[i].IndexOf("Mod", StringComparison.OrdinalIgnoreCase) != -1)
                                {
                                    str_FuncInfo_DOM = str_FuncInfo_DOM + str_LUT_Function[i] + "#";
                                }

                                if (str_LUT_Function[i][0] == 'L')
                                {
                                    str_FuncInfo_Alm = str_FuncInfo_Alm + str_LUT_Function[i] + "#";
                                }

                                if (str_LUT_Function[i][0] == 'C')
                                {
                                    str_FuncInfo_Ctrl_FAWS = str_FuncInfo_Ctrl_FAWS + str_LUT_Function[i] + "#";
                                }
                                if (str_LUT_Function[i].Contains("Channel_Controls"))
                                {
                                    str_FuncInfo_DOM_TH = str_FuncInfo_DOM_TH + str_LUT_Function[i] + "#";
                                }
                                if (str_LUT_Function[i].IndexOf("MSA", StringComparison.OrdinalIgnoreCase) != -1)
                                {
                                    str_FuncInfo_MSA_Table = str_FuncInfo_MSA_Table + str_LUT_Function[i] + "#";
                                }
                                if (str_LUT_Function[i].Trim().ToLower().Contains("time"))
                                {
                                    str_FuncInfo_POHTimeFunc = str_FuncInfo_POHTimeFunc + str_LUT_Function[i] + "#";
                                }
                                
                            }

                            // Remove the last "#"
                            str_FuncInfo_DOM = str_FuncInfo_DOM.TrimEnd(new Char[] { '#' });
                            str_FuncInfo_Ctrl_FAWS = str_FuncInfo_Ctrl_FAWS.TrimEnd(new Char[] { '#' });
                            str_FuncInfo_Alm = str_FuncInfo_Alm.TrimEnd(new Char[] { '#' });
                            str_FuncInfo_DOM_TH = str_FuncInfo_DOM_TH.TrimEnd(new Char[] { '#' });
                            str_FuncInfo_MSA_Table = str_FuncInfo_MSA_Table.TrimEnd(new Char[] { '#' });
                            str_FuncInfo_POHTimeFunc = str_FuncInfo_POHTimeFunc.TrimEnd(new Char[] { '#' });

                            // Tab is docked to fill and added before the bottom panels.
                            Tab.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
                            Tab.Dock = DockStyle.Fill;
                            base.Controls.Add(Tab);

                            // Subscribed before any page is added, so the Create methods' tab
                            // selections already drive button visibility.
                            Tab.SelectedIndexChanged += new System.EventHandler(this.Tab_SelectedIndexChanged);

                            // Builds the DOM page from the first component entry and the DOM
                            // bucket. CreateModPart also builds the Ctrl_FAWS controls from that
                            // same bucket.
                            if ((str_frm_component.IndexOf("Module", StringComparison.OrdinalIgnoreCase) != -1) && !string.IsNullOrEmpty(str_FuncInfo_DOM))
                            {
                                CreateModPart(str_LUT_Component[0].Trim(), str_FuncInfo_DOM);
                            }

                            // The channel-control group uses the second component entry.
                            if (str_frm_component.IndexOf("Controls", StringComparison.OrdinalIgnoreCase) != -1 && !string.IsNullOrEmpty(str_FuncInfo_DOM_TH))
                            {
                                CreateChannelControls(str_LUT_Component[1].Trim(), str_FuncInfo_DOM_TH);
                            }

                            // The MSA table uses the last component entry, whatever the list's
                            // length.
                            if (str_frm_component.IndexOf("MSA Table", StringComparison.OrdinalIgnoreCase) != -1 && !string.IsNullOrEmpty(str_FuncInfo_MSA_Table))
                            {

                                CreateMSATable(str_LUT_Component[str_LUT_Component.Length - 1].Trim(), str_FuncInfo_MSA_Table);
                            }

                            // Its condition tests the MSA bucket, but the POH control is built
                            // from the third component entry and the "time" bucket. Any exception
                            // is written to the console so the rest of Load still runs.
                            if (str_frm_component.ToLower().Contains("table") && !string.IsNullOrEmpty(str_FuncInfo_MSA_Table))
                            {
                                try
                                {
                                    this.AddTimeDisplayControl(str_LUT_Component[2].Trim(), str_FuncInfo_POHTimeFunc);
                                }
                                catch (Exception ex)
                                {
                                    Console.WriteLine(ex.ToString());
                                }
                                
                            }
                            // Runs after the Create methods, which have already added their groups
                            // to the layout's cells.
                            CreateTableLayoutPanel();
                        }

                        //Group Selection 
                        Pl_Top.Dock = DockStyle.Bottom;
                        // A 22-pixel bar docked to the bottom that holds the two buttons, both
                        // docked to its right edge.
                        Pl_Top.BackColor = System.Drawing.SystemColors.Control;
                        Pl_Top.Height = 22;
                        base.Controls.Add(Pl_Top);

                        Bt_Refresh_MSA.BackColor = System.Drawing.Color.White;
                        Bt_Refresh_MSA.Text = "Refresh MSA Info";
                        Bt_Refresh_MSA.Font = new System.Drawing.Font("Tahoma", 8F);                      
                        Bt_Refresh_MSA.Width = 115;
                        Bt_Refresh_MSA.Dock = System.Windows.Forms.DockStyle.Right;
                        Pl_Top.Controls.Add(Bt_Refresh_MSA);
                        Bt_Refresh_MSA.Click += new System.EventHandler(this.Bt_Refresh_MSA_Click);

                        Bt_Auto_Update.BackColor = System.Drawing.Color.White;
                        Bt_Auto_Update.Text = "Start Auto Update";
                        Bt_Auto_Update.Font = new System.Drawing.Font("Tahoma", 8F);
                        Bt_Auto_Update.Width = 115;
                        Bt_Auto_Update.Dock = System.Windows.Forms.DockStyle.Right;
                        Pl_Top.Controls.Add(Bt_Auto_Update);
                        Bt_Auto_Update.Click += new System.EventHandler(this.Bt_Auto_Update_Click);
                        Bt_Auto_Update.Visible = true;

                        // A 5-pixel strip docked to the bottom, added after the button bar.
                        Pl_Visual1.Dock = DockStyle.Bottom;
                        Pl_Visual1.BackColor = System.Drawing.SystemColors.Control;
                        Pl_Visual1.Height = 5;
                        base.Controls.Add(Pl_Visual1);
                        // The Create methods change SelectedTab as they go, so this returns to the
                        // first page added, which is the DOM page when it was built.
                        Tab.SelectedIndex = 0;

                        // Reached only on the path where info was non-empty, so a second Load does
                        // not add controls and handlers again.
                        bl_first_load = false;
                    }
                }
            }
        }
        /// <summary>
        /// The info entry is "title --- ... --- height". The title comes from a split that drops
        /// empty parts, but the height comes from index [2] of a split that keeps them. Only the
        /// first "#" entry of func_info is read: [0] XML name, [1] size mode, [2] "w,h", [3] type,
        /// [4] rows, [5] columns and an optional [6] location "x,y". The group goes into row 1 of
        /// the layout.
        /// </summary>
        private void CreateChannelControls(String info, String func_info)
        {
            String[] str_SplitFuncInfo = { "#" };
            String[] str_FuncInfo = func_info.Split(str_SplitFuncInfo, System.StringSplitOptions.None);
            String[] str_SplitTable = { "---" };
            Grb_Ch_Control.BackColor = System.Drawing.Color.White;
            Grb_Ch_Control.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            Grb_Ch_Control.ForeColor = System.Drawing.Color.Black;
            Grb_Ch_Control.Text = info.Split(str_SplitTable, System.StringSplitOptions.RemoveEmptyEntries)[0].Trim();
            Grb_Ch_Control.Height = Convert.ToInt32(info.Split(str_SplitTable, System.StringSplitOptions.None)[2].Trim());
            Grb_Ch_Control.Dock = DockStyle.Fill;
            tableLayoutPanel1.Controls.Add(Grb_Ch_Control, 0, 1);

            Pl_Ch_Control.AutoScroll = true;
            Pl_Ch_Control.Dock = DockStyle.Fill;
            Grb_Ch_Control.Controls.Add(Pl_Ch_Control);
            String[] func_sInfo = str_FuncInfo[0].Split(str_SplitTable, System.StringSplitOptions.RemoveEmptyEntries);
            ChControls.displayLabelTitle = false;
            ChControls.int_name_width = 90;
            ChControls.int_cell_width = 46;
            ChControls.Str_SizeMode = func_sInfo[1].Trim();
            // A fixed size is parsed only when the mode is not "Auto", so [2] can be anything in
            // "Auto" mode.
            if (func_sInfo[1].Trim() != "Auto")
            {
                ChControls.Size_Control = new Size(Convert.ToInt32(func_sInfo[2].Trim().Split(new char[] { ',' })[0]), Convert.ToInt32(func_sInfo[2].Trim().Split(new char[] { ',' })[1]));
            }
            ChControls.Str_Type = func_sInfo[3].Trim();
            ChControls.AddrType = "Page";
            ChControls.Init_Row_Num = Convert.ToInt32(func_sInfo[4].Trim());
            ChControls.Init_Col_Num = Convert.ToInt32(func_sInfo[5].Trim());
            // The location is skipped when [6] is missing, blank or "0,0".
            if ((func_sInfo.Length > 6 && func_sInfo[6].Trim() != "") && (func_sInfo[6].Trim() != "0,0"))
            {
                ChControls.Location = new Point(Convert.ToInt32(func_sInfo[6].Trim().Split(new char[] { ',' })[0]), Convert.ToInt32(func_sInfo[6].Trim().Split(new char[] { ',' })[1]));
            }
            // ReadXml fills static properties that are copied only when it returns 1. On any other
            // result the control is set up but never added to the panel.
            if (Cls_ReadSFPMSAXmlFile.ReadXml(func_sInfo[0].Trim()) == 1)
            {
                ChControls.Str_Name = Cls_ReadSFPMSAXmlFile.Str_Ch_Control_Name;
                ChControls.Col_Num = Cls_ReadSFPMSAXmlFile.Int_Ch_Control_Channel_Num;
                ChControls.Str_Addr = Cls_ReadSFPMSAXmlFile.Str_Ch_Control_Addr;
                ChControls.Str_DataFormat = Cls_ReadSFPMSAXmlFile.Str_Ch_Control_DataFormat;
                ChControls.Str_DataLength = Cls_ReadSFPMSAXmlFile.Str_Ch_Control_DataLength;
                ChControls.Str_MSB = Cls_ReadSFPMSAXmlFile.Str_Ch_Control_MSB;
                ChControls.Str_LSB = Cls_ReadSFPMSAXmlFile.Str_Ch_Control_LSB;
                ChControls.Str_Dev = Cls_ReadSFPMSAXmlFile.Str_Ch_Control_Dev;
                ChControls.Str_Comm_Frame = Cls_ReadSFPMSAXmlFile.Str_Ch_Control_Comm_Frame;
                ChControls.Str_Delay = Cls_ReadSFPMSAXmlFile.Str_Ch_Control_Delay;
                ChControls.Str_NominalMin = Cls_ReadSFPMSAXmlFile.Str_Ch_Control_NominalMin;
                ChControls.Str_NominalMax = Cls_ReadSFPMSAXmlFile.Str_Ch_Control_NominalMax;
                this.Pl_Ch_Control.Controls.Add(ChControls);
                this.Pl_Ch_Control.AutoScroll = true;
                // The same location is set again once the control has been added to the panel.
                if (func_sInfo.Length > 6 && func_sInfo[6].Trim() != "" && func_sInfo[6].Trim() != "0,0")
                {
                    ChControls.Location = new Point(Convert.ToInt32(func_sInfo[6].Trim().Split(new char[] { ',' })[0]), Convert.ToInt32(func_sInfo[6].Trim().Split(new char[] { ',' })[1]));
                }
            }
        }
        /// <summary>
        /// Adds the table page and selects it. The title comes from the first non-empty "---" part
        /// of info, and an optional "x,y" location comes from [1] of the first function entry,
        /// counted with empty parts kept.
        /// </summary>
        private void CreateMSATable(String info, String func_info)
        {
            String[] str_SplitFuncInfo = { "#" };
            String[] str_FuncInfo = func_info.Split(str_SplitFuncInfo, System.StringSplitOptions.None);
            String[] str_SplitTable = { "---" };

            // ignoreRightForm is set through the class name, so in customer mode it applies to the
            // MSA table class as a whole, not just to Mt.
            if (TWControl.TWControl.IsGUICustomerMode)
            {
                MSA_Table_256Byte.MSA_Table_256Byte.ignoreRightForm = true;
            }
            
            Tp_MSA_Table.BackColor = System.Drawing.Color.White;
            Tp_MSA_Table.ForeColor = System.Drawing.Color.Black;
            Tp_MSA_Table.Text = info.Split(str_SplitTable, System.StringSplitOptions.RemoveEmptyEntries)[0].Trim();
            Tab.TabPages.Add(Tp_MSA_Table);
            Tab.SelectedTab = Tp_MSA_Table;        
            Pl_MSA_Table.AutoScroll = true;
            Pl_MSA_Table.BackColor = System.Drawing.Color.White;
            Pl_MSA_Table.Dock = DockStyle.Fill;
            Tp_MSA_Table.Controls.Add(Pl_MSA_Table);
            string[] sinfo = str_FuncInfo[0].Split(str_SplitTable, StringSplitOptions.None);
            // Forwards the table's busy and finished events to this control's status calls.
            Mt.IsDoing += new DoingEvent(Mt_IsDoing);
            Mt.IsDone += new DoneEvent(Mt_IsDone);
            Mt.Str_Source_Path = GlobalPaths.MSAFolderFullPath;

            Mt.Bl_Is_RightDocked = false;
            Mt.Need_Zoom = false;
            // Multi-I2C mode goes with the tab indices and page select byte that
            // InitializeTableParameters pushes just below.
            Mt.Bl_Multi_I2C = true;

            if (sinfo[1].Trim() != "" && sinfo[1].Trim() != "0,0")
            {
                Mt.Location = new Point(Convert.ToInt32(sinfo[1].Trim().Split(new char[] { ',' })[0]), Convert.ToInt32(sinfo[1].Trim().Split(new char[] { ',' })[1]));
            }
            Mt.connectedModule = TWControl.TWControl.Module.SFP_PLUS_GENERIC;
            InitializeTableParameters();
            Pl_MSA_Table.Controls.Add(Mt);
        }

        /// <summary>
        /// The buttons show only while the selected tab's title lacks "Table" (a case-sensitive
        /// match). The fixed title "DOM and Ctrl_FAWS" shows them; a table title from the config
        /// that contains "Table" hides them.
        /// </summary>
        private void Tab_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (Tab.SelectedTab.Text.IndexOf("Table") == -1)
            {
                //Refresh Used for DOM Page Only
                Bt_Refresh_MSA.Visible = true;
                Bt_Auto_Update.Visible = true;
            }
            else
            {
                //For MSA Table without Refresh.
                Bt_Refresh_MSA.Visible = false;
                Bt_Auto_Update.Visible = false;
            }
        }

        /// <summary>
        /// Adds the DOM tab with a fixed title and builds the DOM group in row 0. Its info and
        /// func_info have the same layout as in CreateChannelControls, except that the DOM size is
        /// parsed from [2] whatever the size mode, so [2] must hold "w,h" even in "Auto" mode.
        /// </summary>
        private void CreateModPart(String info, String func_info)
        {
            String[] str_SplitFuncInfo = { "#" };
            String[] str_FuncInfo = func_info.Split(str_SplitFuncInfo, System.StringSplitOptions.None);
            
            String[] str_SplitTable = { "---" };
            Tp_MSA.BackColor = System.Drawing.Color.White;
            Tp_MSA.ForeColor = System.Drawing.Color.Black;
            Tp_MSA.Text = "DOM and Ctrl_FAWS";
            Tab.TabPages.Add(Tp_MSA);
            Tab.SelectedTab = Tp_MSA;
            Grb_DOM.BackColor = System.Drawing.Color.White;
            Grb_DOM.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            Grb_DOM.ForeColor = System.Drawing.Color.Black;
            Grb_DOM.Text = info.Split(str_SplitTable, System.StringSplitOptions.RemoveEmptyEntries)[0].Trim();
            Grb_DOM.Height = Convert.ToInt32(info.Split(str_SplitTable, System.StringSplitOptions.None)[2].Trim());
            Grb_DOM.Width = 150;
            Grb_DOM.Dock = DockStyle.Fill;
            tableLayoutPanel1.Controls.Add(Grb_DOM, 0, 0);

            Pl_DOM.AutoScroll = true;

            Pl_DOM.Dock = DockStyle.Fill;
            Grb_DOM.Controls.Add(Pl_DOM);

            String[] func_sInfo = str_FuncInfo[0].Split(str_SplitTable, System.StringSplitOptions.RemoveEmptyEntries);
            //parameter setting
            #region DOM_Bar
            int DOM_cell_width = 46;
            #endregion
            #region DOM
            
            Dom_Mod.Ft_Control = new System.Drawing.Font("Tahoma", 7F);
            Dom_Mod.int_cell_width = DOM_cell_width;
            Dom_Mod.int_name_width = 100;
            Dom_Mod.Size_Control = new Size(Convert.ToInt32(func_sInfo[2].Trim().Split(new char[] { ',' })[0]), Convert.ToInt32(func_sInfo[2].Trim().Split(new char[] { ',' })[1]));
            Dom_Mod.Str_SizeMode = func_sInfo[1].Trim();
            Dom_Mod.Str_Type = func_sInfo[3].Trim();

            //here we set "Page" type
            Dom_Mod.AddrType = "Page";
            Dom_Mod.Init_Row_Num = Convert.ToInt32(func_sInfo[4].Trim());
            Dom_Mod.Init_Col_Num = Convert.ToInt32(func_sInfo[5].Trim());
            if ((func_sInfo.Length > 6 && func_sInfo[6].Trim() != "") && (func_sInfo[6].Trim() != "0,0"))
            {
                Dom_Mod.Location = new Point(Convert.ToInt32(func_sInfo[6].Trim().Split(new char[] { ',' })[0]), Convert.ToInt32(func_sInfo[6].Trim().Split(new char[] { ',' })[1]));
            }
            // If ReadXml does not return 1, the DOM control is not added to the panel, yet the
            // Ctrl_FAWS controls are still built after this block.
            if (Cls_ReadSFPMSAXmlFile.ReadXml(func_sInfo[0].Trim()) == 1)
            {
                Dom_Mod.DOM_Name = Cls_ReadSFPMSAXmlFile.Str_DOM_Name;
                Dom_Mod.Col_Num = Cls_ReadSFPMSAXmlFile.Int_DOM_Channel_Num;
                Dom_Mod.Str_DOM_TH_Addr = Cls_ReadSFPMSAXmlFile.Str_DOM_TH_Addr;
                Dom_Mod.Str_DOM_Val_Addr = Cls_ReadSFPMSAXmlFile.Str_DOM_Val_Addr;
                Dom_Mod.Str_DOM_Attrib = Cls_ReadSFPMSAXmlFile.Str_DOM_Attrib;
                Dom_Mod.Str_DOM_Dev = Cls_ReadSFPMSAXmlFile.Str_DOM_Dev;
                Dom_Mod.Str_DOM_Comm_Frame = Cls_ReadSFPMSAXmlFile.Str_DOM_Comm_Frame;
                this.Pl_DOM.Controls.Add(Dom_Mod);
                if (func_sInfo.Length > 6 && func_sInfo[6].Trim() != "" && func_sInfo[6].Trim() != "0,0")
                {
                    Dom_Mod.Location = new Point(Convert.ToInt32(func_sInfo[6].Trim().Split(new char[] { ',' })[0]), Convert.ToInt32(func_sInfo[6].Trim().Split(new char[] { ',' })[1]));
                }
            }
#endregion
            // Receives the whole DOM bucket rather than the Ctrl_FAWS bucket that Load collects.
            CreateCtrlFAWS(info, func_info);

        }


        private void CreateCtrlFAWS(string info, string func_info)
        {
            // Cls_Utility builds the controls inside Tp_MSA, Grb_Ctrl_FAWS and Pl_Ctrl, hooks up
            // the checked callback, and returns the array that the I2C and read methods use.
            Cf_Ctrl_FAWS = Cls_Utility.CreateCtrlFAWS(Tp_MSA, Grb_Ctrl_FAWS, Pl_Ctrl, func_info, Cf_Ctrl_FAWS_CheckedChanged);
            // tableLayoutPanel1 fills the tab with the DOM and channel-control groups, so the
            // Ctrl_FAWS group sits under it rather than over it.
            Grb_Ctrl_FAWS.Dock = DockStyle.Bottom;
        }

        public int Read_Mod_Ctrl_FAWS()
        {
            // The refresh chain and the timer treat a return of 1 as success and stop on anything
            // else.
            return Cls_Utility.ReadCfValues(this, Cf_Ctrl_FAWS);
        }

        /// <summary>
        /// The info string is comma-separated: [0] I2C address in hex, [1] start address in hex,
        /// [2] and [3] joined again as the command, and [4] a decimal alarm number. For example,
        /// "A2,6E,3,1,7" gives address 162, start 110, command "3,1" and alarm 7.
        /// </summary>
        private void Cf_Ctrl_FAWS_CheckedChanged(String info)
        {
            String Cmd_Item;
            String Alm_Name;
            int error_code;

            String[] SplitInfo = info.Split(',');
            int int_i2c_addr_Dec = Convert.ToInt32((SplitInfo[0].Trim()), 16);
            int int_init_addr_Dec = Convert.ToInt32(SplitInfo[1].Trim(), 16);
            // This is the inherited flag: when set, the base class's Comm_Frame replaces the start
            // address parsed from info.
            if (bl_use_global_comm_frame)
            {
                int_init_addr_Dec = Comm_Frame;
            }
            Cmd_Item = SplitInfo[2] + "," + SplitInfo[3];
            // Each character becomes its character code, so "3,1" becomes the bytes 51, 44, 49. A
            // character above 255 makes Convert.ToByte throw an OverflowException.
            Byte[] ByteArr_Item = new Byte[Cmd_Item.Length];
            for (int i = 0; i < ByteArr_Item.Length; i++)
            {
                ByteArr_Item[i] = Convert.ToByte(Cmd_Item[i]);
            }
            Alm_Name = SplitInfo[4].Trim();
            // ByteArr_Error is the inherited error buffer, passed along with its length;
            // ErrorcodeControl then reports the result under the "Set Ctrl_FAWS:" label.
            error_code = Cls_edriver_msa_dll.Edriver_Msa_Set_Control_Alrm(int_i2c_addr_Dec, int_init_addr_Dec, 1,Convert.ToInt32(Alm_Name), ByteArr_Item ,out ByteArr_Error, ByteArr_Error.Length);
            this.ErrorcodeControl("Set Ctrl_FAWS:", error_code, ByteArr_Error);

        }

        /// <summary>
        /// Lets the MSA table's finished event end this control's status display.
        /// </summary>
        private void Mt_IsDone()
        {
            Done();
        }
        /// <summary>
        /// Passes the MSA table's status text on to this control's status display.
        /// </summary>
        private void Mt_IsDoing(string text)
        {
            Doing(text);
        }

        /// <summary>
        /// Returns whatever GetDOM returns; callers treat 1 as success.
        /// </summary>
        public int Read_Mod_DOM()
        {
            int ret = 0;
            ret = Dom_Mod.GetDOM();
            return ret;
        }
        /// <summary>
        /// Runs the same chain as MSA_RefreshPage, with a separate status message for each step,
        /// and does not check Dom_Mod for null. A failed step stops the timer and resets the button
        /// text, so the next click starts auto update again.
        /// </summary>
        private void timer_autoupdate_Tick(object sender, EventArgs e)
        {
            int ret = 0;
            Doing("DOM");
            ret = this.Read_Mod_DOM();
            Done();
            if (ret == 1)
            {
                Doing("Ctrl_FAWS");
                ret = this.Read_Mod_Ctrl_FAWS();
                Done();
                if (ret == 1)
                {
                    this.RefreshPOHTime();
                }
                else
                {
                    this.Bt_Auto_Update.Text = "Start Auto Update";
                    timer_autoupdate.Stop();
                }

            }
            else
            {
                this.Bt_Auto_Update.Text = "Start Auto Update";
                timer_autoupdate.Stop();
            }


        }

        private void InitializeTableParameters()
        {

            // Copies the fixed values 3, 4, 5 and 127 into the table control.
            Mt.SfpPlusA2h01TabIndex = SfpPlusA2h01TabIndex;
            Mt.SfpPlusA2h02TabIndex = SfpPlusA2h02TabIndex;
            Mt.SfpPlusA2h03HTabIndex = SfpPlusA2h03HTabIndex;
            Mt.pageSelectByteIndex = pageSelectByteIndex;

        }

        /// <summary>
        /// Reads [1] size mode, [2] "w,h" and an optional [6] location from the first "time" entry.
        /// If no function entry contains "time", func_sInfo is empty and [1] throws. The caller's
        /// catch then logs it, and the control and its button handler are not added.
        /// </summary>
        private void AddTimeDisplayControl(string info, string func_info)
        {
            String[] str_SplitFuncInfo = { "#" };
            String[] str_FuncInfo = func_info.Split(str_SplitFuncInfo, System.StringSplitOptions.None);

            String[] str_SplitTable = { "---" };
            String[] func_sInfo = str_FuncInfo[0].Split(str_SplitTable, System.StringSplitOptions.RemoveEmptyEntries);

            if(func_sInfo[1].Trim() != "Auto")
            {
                 pohDisplayControl.Size = new Size(Convert.ToInt32(func_sInfo[2].Trim().Split(new char[] { ',' })[0]), Convert.ToInt32(func_sInfo[2].Trim().Split(new char[] { ',' })[1]));
            }

            if ((func_sInfo.Length > 6 && func_sInfo[6].Trim() != "") && (func_sInfo[6].Trim() != "0,0"))
            {
                pohDisplayControl.Location = new Point(Convert.ToInt32(func_sInfo[6].Trim().Split(new char[] { ',' })[0]), Convert.ToInt32(func_sInfo[6].Trim().Split(new char[] { ',' })[1]));
            }

            pohDisplayControl.btnUpdatePOHTime.Click += new EventHandler(btnUpdatePOHTime_Click);
            // Shares Pl_DOM with the DOM grid instead of having a group of its own.
            this.Pl_DOM.Controls.Add(pohDisplayControl);

        }

        /// <summary>
        /// Any exception from setting or repainting the label is dropped, so a failed display
        /// update leaves the label as it was.
        /// </summary>
        private void UpdateTimeDisplayLabel(string str)
        {
            try
            {
                pohDisplayControl.PohTimeLabelText = str;
                pohDisplayControl.Refresh();
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Manual POH refresh; exceptions are written to the console instead of reaching the UI
        /// thread.
        /// </summary>
        void btnUpdatePOHTime_Click(object sender, EventArgs e)
        {
            try
            {
                this.RefreshPOHTime();
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
            }
        }

        /// <summary>
        /// Reads bytes 253, 254 and 255 at the fixed device address 0xA2 (162), not the base
        /// I2C_Addr. A negative status on any read returns at once and leaves the label unchanged.
        /// An exception sets the label to "0".
        /// </summary>
        private void RefreshPOHTime()
        {

            try
            {
                int i2cAddrDec = 0xa2;
                int status = 0;
                //POH Reg 253 (MSB), 254, 255 (LSB)
                byte recordingMSB = this.ReadByteValue(i2cAddrDec, 253, out status);
                if (status < 0) return;
                byte recordingMID = this.ReadByteValue(i2cAddrDec, 254, out status);
                if (status < 0) return;
                byte recordingLSB = this.ReadByteValue(i2cAddrDec, 255, out status);
                if (status < 0) return;
                // For example, bytes 0x01, 0x02, 0x03 give 0x010203, which is shown as "66051".
                string str = ConvertToTime(recordingMSB, recordingMID, recordingLSB).ToString();
                this.UpdateTimeDisplayLabel(str);

            }
            catch (Exception ex)
            {

                Console.WriteLine(ex.ToString());
                UpdateTimeDisplayLabel("0");
            }

        }

        /// <summary>
        /// Reads one byte, from page 0 at init_addr, through the NVR read call. status is the
        /// driver's error code, which the caller treats as failed when negative. An exception gives
        /// a status of -1 and a byte of 0.
        /// </summary>
        private byte ReadByteValue(int i2c_addr, int init_addr, out int status)
        {
            try
            {
                int page_addr = 0;
                int device_addr = init_addr;
                int page_num = 1;
                int byte_num = 1;
                int slave_type = 8;
                int reset_time = 0;

                // Sized for one page of one byte, so index 0 is the only byte returned.
                ByteArr_Read = new byte[page_num * byte_num];

                int error_code = Cls_edriver_mem_dll.Edriver_Mem_Read_NVR(i2c_addr, page_addr, device_addr, page_num, byte_num, 7, slave_type, reset_time, out ByteArr_Read, ByteArr_Read.Length,
                    out ByteArr_Error, ByteArr_Error.Length);

                // Reports the result before returning, so a failure is shown even though the
                // caller only checks the status.
                this.ErrorcodeControl("Read Data:", error_code, ByteArr_Error);

                status = error_code;

                return ByteArr_Read[0];
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
                status = -1;
                return 0;
            }

        }

        /// <summary>
        /// Joins the bytes big-endian into a 24-bit count. The largest value, 0xFFFFFF (16777215),
        /// fits in an int, so there is no overflow.
        /// </summary>
        private int ConvertToTime(byte pohMSB, byte poh, byte pohLSB)
        {
            int time = (int)((pohMSB << 16) | (poh << 8) | pohLSB);


            return time;
        }


        #region Dispose Region

        /// <summary> 
        /// 清除任何使用中的資源。
        /// </summary> 
        /// <param name="disposing">如果應該處置 Managed 資源則為 true，否則為 false。</param> 
        protected override void Dispose(bool disposing)
        {
            // Stops the timer before disposing it so no Tick arrives for a control that is being
            // torn down.
            if (disposing)
            {
                timer_autoupdate.Stop();
                timer_autoupdate.Dispose();
            }
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion
        #region Component Designer 產生的程式碼

        /// <summary> 
        /// 此為設計工具支援所需的方法 - 請勿使用程式碼編輯器
        /// 修改這個方法的內容。
        /// </summary> 
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // SFP_MSA
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Margin = new System.Windows.Forms.Padding(5, 5, 5, 5);
            this.Name = "SFP_MSA";
            this.Load += new System.EventHandler(this.SFP_PLUS_GENERIC_MSA_Load);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Dispose checks it for null before disposing it.
        /// </summary>
        private System.ComponentModel.IContainer components;

        #endregion
    }
}
