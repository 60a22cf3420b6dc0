/*
 * Main window of a Windows Forms workbench that hosts plug-in user controls in docked tabs and a
 * right-hand panel, and links them to a hardware driver. Startup runs in order: the constructor,
 * then Load, which reads several ini files and builds the status bar and navigation bar, then
 * Shown, which restores the saved dock layout, initializes the driver and loads the visible forms.
 * Plug-in controls are loaded by reflection from DLLs named after each form. The chosen MDIO port
 * and device, or the chosen I2C address, is pushed into every loaded control. USB plug events from
 * WMI re-run the driver setup. On closing, the form saves its settings, its ini file and its dock
 * layout.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;
using System.IO;
using System.Diagnostics;
using System.Reflection;
using System.Management;
using Utility;
using System.Runtime.InteropServices;
using TWControl;
using eDriver_IO;


namespace Transceiver_Workbench_Customer
{
    /// <summary>
    /// Uses the form both as MDI container and as host of the dockPanel1 docking surface. Fields
    /// marked public are read and written by the hosted forms and controls through their MainFrm
    /// reference.
    /// </summary>
    public class MainForm : Form
    {
        #region ImportDll

        /// <summary>
        /// Win32 P/Invoke declaration; the return attribute marshals the native BOOL as a managed
        /// bool.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "SetForegroundWindow")]
        [return : MarshalAs(UnmanagedType.Bool)]
        private static extern bool SetForegroundWindow(IntPtr hWnd);

        #endregion

        #region Public Varible Declaration
        /// <summary>
        /// When true, the port/dev/I2C selections on the status bar are pushed into every loaded
        /// control and the navigation pane. The last entry of the main-form ini can set it to
        /// false.
        /// </summary>
        public bool Bl_Global_Control = true;
        /// <summary>
        /// Not read or written anywhere in this form.
        /// </summary>
        public bool Bl_Is_Repeating;
        public string ReleaseNo = "1.0.0";
        public string GUI_Version = "1.0.0.0";

        /// <summary>
        /// Read from the fourth "---" field of the Form Info line of the main-form ini. When false,
        /// FormClosing skips saving the layout, the window state and the settings.
        /// </summary>
        public bool Bl_IsSaveLayout = true;

        /// <summary>
        /// Value that ModifyPWMode copies into the ENPW property of every hosted control. Load
        /// resets it to false.
        /// </summary>
        public bool Bl_EN_PW;
        public bool Bl_Restart;

        /// <summary>
        /// Port and device packed into one integer by ModifyCommFrame. For example, port 0x1F and
        /// dev 0x1 give 0x001F0001, which is 2031617.
        /// </summary>
        public int int_comm_frame;
        /// <summary>
        /// These are the starting values. When the matching settings exist, UseMDIOInterface and
        /// UseI2CInterface replace them with the defaults from the status-bar combo boxes.
        /// </summary>
        public int int_port = 0x1F;
        public int int_dev = 0x1;
        public int int_i2c = 0xA0;
        #endregion

        #region Private Varible Declaration
        /// <summary>
        /// Device count returned by Check_Device_Num. It is 0 when the driver query fails.
        /// </summary>
        int int_device_num = 1;
        /// <summary>
        /// Address reported by the multiple-USB selection window through mut_AddressIsSet.
        /// </summary>
        int int_selected_address;

        /// <summary>
        /// Each holds "min:max:default" in decimal, taken from the main-form ini. An empty string
        /// means the interface is not configured, so no combo box is built and the ini is not
        /// rewritten on close.
        /// </summary>
        private string str_port_setting = "";
        private string str_dev_setting = "";
        private string str_i2c_setting = "";

        /// <summary>
        /// The navigation pane is a separate window. Several handlers move it to the screen
        /// position of the navigation bar's top-right corner.
        /// </summary>
        private NavigationPane Np = new NavigationPane();
        /// <summary>
        /// Parallel arrays with the same length: entry i of Tss is the separator placed before
        /// button i on Ts_Navi.
        /// </summary>
        private ToolStripButton[] Tsb_Navi_Control;
        private ToolStripSeparator[] Tss;

        /// <summary>
        /// Shared 200-byte error buffer for the driver calls. Each call receives it as an out
        /// argument, so the call can replace the array.
        /// </summary>
        private byte[] ByteArr_Error = new byte[200];
        private ToolStripComboBox Tsc_Port;
        private ToolStripComboBox Tsc_Dev;
        private ToolStripComboBox Tsc_I2C;
        /// <summary>
        /// Path of the dock layout XML: the lib folder plus "&lt;ProductName&gt;.config", set in
        /// the constructor.
        /// </summary>
        private string str_dockpanel_config_path = "";
        public  string str_protocal = "";
        bool bl_need_check_eui = true;

        /// <summary>
        /// USB watcher. Load registers USBEventHandler on it for both arrival and removal.
        /// </summary>
        public USB Usb_detec = new USB();
        /// <summary>
        /// Message text built on the WMI event thread and read later by SetText on the UI thread.
        /// </summary>
        string str_msg_usb_detect = "";
        /// <summary>
        /// The last right-docked and tab-docked forms created, by layout restore or by a navigation
        /// click.
        /// </summary>
        Form_AutoHideRightDocked frm1;
        Form_TabDocked frm2;

        /// <summary>
        /// Lets MainForm_Load run its setup only on the first Load event.
        /// </summary>
        private bool bl_first_load = true;
        /// <summary>
        /// Set when this form launches the calculator or the memory-map viewer. FormClosing uses
        /// them to decide whether to kill processes with those names.
        /// </summary>
        private bool bl_mmv_opened = false;
        private bool bl_calc_opened = false;

        /// <summary>
        /// Index into StrArr_Form_Configuration. It advances each time the layout deserializer
        /// accepts a form, so restored forms take saved titles in order.
        /// </summary>
        int int_frm_count = 0;
        private DeserializeDockContent m_deserializeDockContent;

        /// <summary>
        /// Delegates called with BeginInvoke from the WMI event thread. Their targets then marshal
        /// to the UI thread with Control.Invoke.
        /// </summary>
        private delegate void dlg_usb_detect_msgbox();
        private dlg_usb_detect_msgbox usb_detect_msgbox;

        private delegate void dlg_usb_detect_recheckinfo();
        private dlg_usb_detect_recheckinfo usb_detect_recheckinfo;

        /// <summary>
        /// Comma-separated list of context-menu entries, read from the main-form ini and written
        /// back on close.
        /// </summary>
        private string Str_Contextmenu_Function = "";
        /// <summary>
        /// Set at the start of FormClosing so that pane activation changes during teardown do not
        /// load controls.
        /// </summary>
        private bool bl_closing = false;

        /// <summary>
        /// Form titles from the saved form_configuration setting, split on commas. They are
        /// consumed in order while the dock layout is restored.
        /// </summary>
        private String[] StrArr_Form_Configuration;

        #endregion

        #region interface being done
        /// <summary>
        /// A marker file stands in for this flag, so it survives restarts. Reading it checks
        /// whether the file exists. Assigning true creates the log folder and writes the file;
        /// assigning false does nothing.
        /// </summary>
        private bool isDone
        {
            get
            {
                return File.Exists(Utility.GlobalPaths.StreamsExeRunCompletedFileFullPath);
            }
            set
            {
                if (value)
                {
                    // The folder must exist before WriteAllText, because that call does not create
                    // directories.
                    Directory.CreateDirectory(Utility.GlobalPaths.LogFolderFullPath);
                    File.WriteAllText(Utility.GlobalPaths.StreamsExeRunCompletedFileFullPath, "StreamsDeleted = true");
                }
            }
        }
        #endregion interface being done


        #region Main Form User Interface Creation

        /// <summary>
        /// DeleteAllStreamsFromApplicationFolder runs before InitializeComponent, so no window
        /// exists yet; only its message box shows. Exceptions from it and from the GlobalPaths call
        /// are swallowed, so startup goes on either way.
        /// </summary>
        public MainForm()
        {
            //do this before doing anything else.
            try { DeleteAllStreamsFromApplicationFolder(); }//not allowed to do anything if files exist, so delete them right away
            catch (Exception) { }

            InitializeComponent();
            // Customer mode is a static flag shared with the control library. AddContextMenu
            // checks it and returns early while it is set.
            TWControl.TWControl.IsGUICustomerMode = true;
            try { GlobalPaths.ExecuteStaticConstructor(); }
            catch (Exception) { }


            // Double buffering and painting everything in WM_PAINT reduce flicker when the dock
            // panel redraws.
            this.SetStyle(ControlStyles.UserPaint |
                            ControlStyles.ResizeRedraw |
                            ControlStyles.Selectable |
                            ControlStyles.SupportsTransparentBackColor |
                            ControlStyles.AllPaintingInWmPaint |
                            ControlStyles.OptimizedDoubleBuffer, true);
            IsMdiContainer = true;
            

          

            // Every handler is wired here except Load, which InitializeComponent wires. Shown then
            // runs after Load has built the navigation buttons that layout restore depends on.
            this.SizeChanged += new EventHandler(MainForm_SizeChanged);
            this.VisibleChanged += new EventHandler(MainForm_VisibleChanged);
            this.LocationChanged += new EventHandler(MainForm_LocationChanged);
            this.DragEnter += new DragEventHandler(MainForm_DragEnter);
            this.DragLeave += new EventHandler(MainForm_DragLeave);
            this.FormClosing += new FormClosingEventHandler(MainForm_FormClosing);
            this.Shown += new EventHandler(MainForm_Shown);
            this.Activated += new EventHandler(MainForm_Activated);
            str_dockpanel_config_path = Path.Combine(GlobalPaths.LibFolderFullPath, 
                String.Format("{0}.config", Application.ProductName));
            // One handler serves all context-menu items and dispatches on the text of the clicked
            // item.
            RightClickMenu.ItemClicked += new ToolStripItemClickedEventHandler(RightClickMenu_ItemClicked);

           
           
        }

        /// <summary>
        /// One-time setup: it runs the configured executable and blocks until it ends. If Start
        /// throws, the marker is not written, so the next launch tries again.
        /// </summary>
        void DeleteAllStreamsFromApplicationFolder()
        {
            
            // isDone reads the marker file. Once it exists, every later start skips this block.
            if (!isDone)
            {
                MessageBox.Show("Configuring the application for the first time will take a few seconds", "", MessageBoxButtons.OK);
                Process p = new Process();
                p.StartInfo.FileName = GlobalPaths.StreamsExeFileFullPath;
                p.StartInfo.Arguments = "-s -d *.*";
                p.Start();
                // WaitForExit blocks the thread until the external process ends, so the marker is
                // written only after it has finished.
                p.WaitForExit();
                isDone = true;
            }

        }

        private void MainForm_Activated(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// bl_first_load keeps this setup to a single pass even if Load is raised again.
        /// </summary>
        private void MainForm_Load(object sender, System.EventArgs e)
        {
            if (bl_first_load)
            {
                this.Cursor = Cursors.WaitCursor;
                this.Tsl_Status.Text = "Loading......";
                this.GUI_Version = Application.ProductVersion.ToString();
              
                // The same handler is passed for both arrival and removal. USBEventHandler tells
                // them apart by the WMI event class name.
                this.Usb_detec.AddUSBEventWatcher(new EventArrivedEventHandler(USBEventHandler),
                                               new EventArrivedEventHandler(USBEventHandler),
                                               TimeSpan.FromSeconds(3));
                this.usb_detect_msgbox = new dlg_usb_detect_msgbox(usb_detect_msgbox_show);
                this.usb_detect_recheckinfo = new dlg_usb_detect_recheckinfo(usb_detect_recheckinfo_action);

                Ts_Navi.OverflowButton.BackColor = Color.SteelBlue;
                Ts_Navi.OverflowButton.ForeColor = Color.White;
                Ts_Navi.OverflowButton.Font = new Font("Tahoma", 9, FontStyle.Bold);

                // A zero saved width or height means no size was ever stored, so the window opens
                // maximized. The non-short-circuit | evaluates both tests, which has no side
                // effect here.
                if ((Transceiver_Workbench_Customer.Properties.Settings.Default.mainform_height == 0) |
                    (Transceiver_Workbench_Customer.Properties.Settings.Default.mainform_width == 0))
                {
                    this.WindowState = FormWindowState.Maximized;
                }
                else if (Transceiver_Workbench_Customer.Properties.Settings.Default.mainformstate == "max")
                {
                    this.WindowState = FormWindowState.Maximized;
                }
                else if (Transceiver_Workbench_Customer.Properties.Settings.Default.mainformstate == "normal")
                {
                    this.Width = Transceiver_Workbench_Customer.Properties.Settings.Default.mainform_width;
                    this.Height = Transceiver_Workbench_Customer.Properties.Settings.Default.mainform_height;
                }


                Bl_EN_PW = false;

                // Order matters. The main-form ini supplies the port/dev/I2C settings and the
                // driver config supplies str_protocal; Gen_StatusBar needs both. Read_User_ini
                // builds the title from Tsl_Product, which Read_Config_ini fills.
                Read_MainForm_Config_ini();
                Read_Config_ini();
                Read_User_ini();

                Gen_StatusBar();

                // Gen_NavigationPane sets the colors of Tsb_Navi, which AddNaviButtons copies. The
                // buttons must exist before Shown restores the layout, because the deserializer
                // matches titles against them.
                Gen_NavigationPane();
                Read_Navi_Config_ini();

                // HideNavi starts with the pane hidden and the vertical buttons on the bar
                // visible.
                HideNavi();
                AddContextMenu();

                this.bl_first_load = false;
                this.Tsl_Status.Text = "Done";
            }
        }

        /// <summary>
        /// Runs after Load. It restores the saved docked forms, initializes the driver, loads the
        /// visible forms and then pushes the global addressing into them.
        /// </summary>
        private void MainForm_Shown(object sender, EventArgs e)
        {
            this.Tsl_Status.Text = "Loading......";

            // A layout is restored only if a saved layout file exists, which is not the case on
            // the very first run.
            if (File.Exists(this.str_dockpanel_config_path))
            {
                string str = Properties.Settings.Default.form_configuration;
                str = "MSA Table,MSA";
                
                if (str != "")
                {
                    if ((str.Length <= 9) || (str.Substring(0, 9) != "MSA Table"))
                    {
                        //add MSA Table since we need it to show MSA2 banner
                        str = "MSA Table," + Transceiver_Workbench_Customer.Properties.Settings.Default.form_configuration;
                    }

                    // Titles come from the saved setting in the order they were written on close,
                    // which matches the order LoadFromXml asks for contents.
                    this.StrArr_Form_Configuration = Transceiver_Workbench_Customer.Properties.Settings.Default.form_configuration.Split(',');//read last time form configuration

                    this.LoadFormFromXml();
                    // Every restored pane gets activation handlers, so a form that was restored
                    // empty loads its controls the first time its pane becomes active.
                    for (int i = 0; i < this.dockPanel1.Panes.Count; i++)
                    {

                        this.dockPanel1.Panes[i].IsActivatedChanged += new EventHandler(Pane_IsActivatedChanged);
                        this.dockPanel1.Panes[i].IsActiveDocumentPaneChanged += new EventHandler(Pane_IsActiveDocumentPaneChanged);
                    }
                }

            }

            // Init_Edriver returns 1 only when all six driver configuration steps succeed. The
            // connection version and the device check need the driver.
            if (this.Init_Edriver() == 1)
            {
                LoadInitData();
                if (bl_need_check_eui)
                {
                    CheckDeviceNum();
                }

            }

            // Hooks MouseHover on the child controls of the navigation bar, so hovering brings the
            // main window to the front.
            ControlActivate(Ts_Navi);
 
            // Only the active content of each pane loads now. The others load lazily through
            // Pane_IsActivatedChanged.
            LoadActivateForm();
                
            // Forms loaded by LoadActivateForm got the values current at load time. This pass
            // makes them match the status-bar selection.
            if (this.Bl_Global_Control)
            {
                if (this.str_protocal.IndexOf("MDIO", StringComparison.OrdinalIgnoreCase) != -1)
                {
                    ModifyCommFrame();
                }

                else if (this.str_protocal.IndexOf("I2C", StringComparison.OrdinalIgnoreCase) != -1)
                {
                    ModifyI2CAddr();
                }
            }

          
            // Every right-docked form is forced back to a visible DockRight state, whatever state
            // the layout file held.
            if (this.dockPanel1.Contents != null)
            {

                // Contents is matched by type-name substring, not by the is operator.
                for (int i = 0; i < this.dockPanel1.Contents.Count; i++)
                {
                    if (this.dockPanel1.Contents[i].GetType().ToString().IndexOf("Form_AutoHideRightDocked") != -1)
                    {
                        Form_AutoHideRightDocked frm = (Form_AutoHideRightDocked)dockPanel1.Contents[i];
                        frm.DockState = DockState.DockRight;
                        frm.DockAreas = DockAreas.DockRight;
                        frm.DockState = DockState.DockRight;
                        frm.IsHidden = false;
                    }
                }

            }

           


            Tsl_Status.Text = "Ready";
            this.Cursor = Cursors.Default;



            MSA.MSA msa1 = new MSA.MSA();
            msa1.MSARefreshPage();


        }
        #endregion  Main Form User Interface Creation

        #region Form Event
        private void Pane_IsActiveDocumentPaneChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Raised by each pane when its activation changes. Any exception from loading shows in a
        /// message box rather than escaping the event.
        /// </summary>
        void Pane_IsActivatedChanged(object sender, EventArgs e)
        {
            try
            {

                if (!bl_closing)
                {
                    DockPane dp = (DockPane)sender;
                    LoadUnshownForm(dp);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }



        }

        /// <summary>
        /// Lazy loader: a form is filled only while its Bl_BeShown flag is false. Both loaders set
        /// the flag once a control is present, so later activations skip it.
        /// </summary>
        public void LoadUnshownForm(DockPane dp)
        {
            if (dp != null && dp.ActiveContent != null)
            {
                // Contents with an empty tab text are skipped.
                if (dp.ActiveContent.DockHandler.TabText != "")
                {
                    if (dp.ActiveContent.GetType().ToString().IndexOf("Form_AutoHideRightDocked") != -1)
                    {
                        Form_AutoHideRightDocked f = (Form_AutoHideRightDocked)dp.ActiveContent;
                        if (!f.Bl_BeShown)
                        {
                            // Isdoing and Isdone step the status progress bar around the load and
                            // pump messages while they do.
                            this.Isdoing("Loading");
                            LoadRightForm(f);
                            this.Isdone();
                        }

                    }

                    else if (dp.ActiveContent.GetType().ToString().IndexOf("Form_TabDocked") != -1)
                    {
                        Form_TabDocked f = (Form_TabDocked)dp.ActiveContent;
                        if (!f.Bl_BeShown)
                        {
                            this.Isdoing("Loading");
                            LoadForm(f);
                            this.Isdone();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Closing sequence: re-dock the right forms, end the helper processes, rewrite the
        /// main-form ini, close the navigation pane, then save the layout and window settings.
        /// </summary>
        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Later activation changes do nothing once this is set, because
            // Pane_IsActivatedChanged checks it.
            this.bl_closing = true;
            if (this.dockPanel1.Contents != null)
            {

                for (int i = 0; i < this.dockPanel1.Contents.Count; i++)
                {
                    if (this.dockPanel1.Contents[i].GetType().ToString().IndexOf("Form_AutoHideRightDocked") != -1)
                    {
                        Form_AutoHideRightDocked frm = (Form_AutoHideRightDocked)dockPanel1.Contents[i];
                        // DockAreas is widened before DockState is set and then narrowed again, so
                        // each right-docked form is recorded as DockRight when the layout is saved
                        // below.
                        frm.DockAreas = DockAreas.Float | DockAreas.DockRight;
                        frm.DockState = DockState.DockRight;
                        frm.DockAreas = DockAreas.DockRight;
                        frm.DockState = DockState.DockRight;
                    }
                }

            }

            // One snapshot of the process list serves the calculator, viewer and MSA checks below.
            Process[] P_Arr = Process.GetProcesses();
            if (bl_calc_opened)
            {
                try
                {
                    // Every process whose trimmed lower-case name is "calc" is killed, not only
                    // the one this form started.
                    foreach (Process p in P_Arr)
                    {
                        if (p.ProcessName.ToLower().Trim() == "calc")
                        {

                            p.Kill();
                           
                        }
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
            }

            if (bl_mmv_opened)
            {
                try
                {
                    foreach (Process p in P_Arr)
                    {
                        // This name test is case-sensitive, unlike the calculator test.
                        if (p.ProcessName.Trim() == "MemMapViewer")
                        {

                            p.Kill();


                        }
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
            }


            // The MDIO block rewrites the ini only when both MDIO settings exist. Reading with
            // OpenOrCreate recreates the file empty if it was missing.
            if ((this.str_protocal.IndexOf("MDIO", StringComparison.OrdinalIgnoreCase) != -1)
                    && (str_port_setting != "") && (str_dev_setting != ""))
            {
                string str2 = GlobalPaths.MainFormIniFileFullPath;
                FileStream stream = new FileStream(str2, FileMode.OpenOrCreate, FileAccess.Read);
                StreamReader reader = new StreamReader(stream);
                string str = reader.ReadToEnd();
                reader.Close();
                File.Delete(str2);
                stream = new FileStream(str2, FileMode.OpenOrCreate, FileAccess.Write);
                StreamWriter writer = new StreamWriter(stream);


                // The layout here puts each value at the line Read_MainForm_Config_ini reads:
                // index 7 is Form Info, whose fourth "---" field is Bl_IsSaveLayout; index 11 is
                // the context menu; 13 and 14 are Port and Dev; 16 is i2C; 18 follows the Global
                // Control header.
                str = "//GUI Name\r\nTransceiver_Workbench_Eng\r\n" +
                        "//GUI Version\r\n" +
                         Application.ProductVersion.ToString() +
                        "\r\n//Customer/Eng Version\r\nEng\r\n" +
                        "//Form Info(Title---SizeMode---Size---SaveSettings)\r\nTransceiver Workbench Eng---Max---0,0---" +
                        Bl_IsSaveLayout.ToString() +
                        "\r\n//Need Check Multiple EUI\r\n" +
                        this.bl_need_check_eui.ToString()  +
                        "\r\n//Context Menu\r\n" +
                         Str_Contextmenu_Function +
                        "\r\n//MDIO Setting (min[dec]: max[dec]:default[dec])\r\nPort---" +
                         str_port_setting +
                        "\r\nDev---" +
                         str_dev_setting +
                        "\r\n//I2C Setting (min[dec]: max[dec]:default[dec])\r\ni2C---" +
                         str_i2c_setting +
                        "\r\n//Open Global I2C/MDIO Control\r\n" + Bl_Global_Control.ToString();

                writer.WriteLine(str);

                writer.Flush();
                writer.Close();
               
            }
            // Same file rewrite for the I2C protocol. It needs only the I2C setting, and it writes
            // the same text as the MDIO block.
            if ((this.str_protocal.IndexOf("I2C", StringComparison.OrdinalIgnoreCase) != -1)
                     && (str_i2c_setting != ""))
            {

                string str2 = GlobalPaths.MainFormIniFileFullPath;
                FileStream stream = new FileStream(str2, FileMode.OpenOrCreate, FileAccess.Read);
                StreamReader reader = new StreamReader(stream);
                string str = reader.ReadToEnd();
                reader.Close();
                File.Delete(str2);
                stream = new FileStream(str2, FileMode.OpenOrCreate, FileAccess.Write);
                StreamWriter writer = new StreamWriter(stream);


                str = "//GUI Name\r\nTransceiver_Workbench_Eng\r\n" +
                        "//GUI Version\r\n" +
                         Application.ProductVersion.ToString() +
                        "\r\n//Customer/Eng Version\r\nEng\r\n" +
                        "//Form Info(Title---SizeMode---Size---SaveSettings)\r\nTransceiver Workbench Eng---Max---0,0---" +
                        Bl_IsSaveLayout.ToString() +
                        "\r\n//Need Check Multiple EUI\r\n" +
                        this.bl_need_check_eui.ToString()  +
                        "\r\n//Context Menu\r\n" +
                         Str_Contextmenu_Function +
                        "\r\n//MDIO Setting (min[dec]: max[dec]:default[dec])\r\nPort---" +
                         str_port_setting +
                        "\r\nDev---" +
                         str_dev_setting +
                        "\r\n//I2C Setting (min[dec]: max[dec]:default[dec])\r\ni2C---" +
                         str_i2c_setting +
                        "\r\n//Open Global I2C/MDIO Control\r\n" + Bl_Global_Control.ToString();

                writer.WriteLine(str);

                writer.Flush();
                writer.Close();

            }

            if (this.Np != null)
            {
                Np.Close();
            }

            // Nothing below runs when layout saving is disabled, including the window-state save
            // and Settings.Save.
            if (Bl_IsSaveLayout)
            {
                string str_layout_config = "";
                // The tab texts are saved in Contents order. On the next start,
                // GetContentFromPersistString reads them back by position.
                for (int i = 0; i < this.dockPanel1.Contents.Count; i++)
                {
                    str_layout_config += this.dockPanel1.Contents[i].DockHandler.TabText + ",";
                }

                try
                {
                    foreach (Process p in P_Arr)
                    {
                        // A running process named "MSA" adds "MSA" to the saved list. The list
                        // stops at the first match.
                        if (p.ProcessName.Trim() == "MSA")
                        {
                            str_layout_config += "MSA,";
                            break;
                        }
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }

                // Example: tabs "A" and "B" plus MSA give "A,B,MSA," and then "A,B,MSA". An empty
                // result keeps the previous saved value.
                str_layout_config = str_layout_config.TrimEnd(new char[] { ',' });
                if (str_layout_config != "")
                {
                    Transceiver_Workbench_Customer.Properties.Settings.Default.form_configuration = str_layout_config;
                }
                // Written after the titles are collected, so the form order in the XML matches the
                // title list.
                dockPanel1.SaveAsXml(this.str_dockpanel_config_path);

                if (this.WindowState == FormWindowState.Maximized)
                {
                    Transceiver_Workbench_Customer.Properties.Settings.Default.mainformstate = "max";
                }
                else if (this.WindowState == FormWindowState.Minimized)
                {
                    // A minimized window is stored as "max", so the next start never opens
                    // minimized.
                    Transceiver_Workbench_Customer.Properties.Settings.Default.mainformstate = "max";
                }
                else
                {
                    Transceiver_Workbench_Customer.Properties.Settings.Default.mainformstate = "normal";
                    Transceiver_Workbench_Customer.Properties.Settings.Default.mainform_width = this.Width;
                    Transceiver_Workbench_Customer.Properties.Settings.Default.mainform_height = this.Height;
                }



                Transceiver_Workbench_Customer.Properties.Settings.Default.Save();

            }
        }


        /// <summary>
        /// The three handlers below each pin the navigation pane to the screen coordinates of the
        /// top-right corner of Ts_Navi. That way the separate window follows the main form.
        /// </summary>
        private void MainForm_DragLeave(object sender, EventArgs e)
        {
            this.Np.Location = new Point(this.PointToScreen(new Point(this.Ts_Navi.Right, this.Ts_Navi.Top)).X,
                this.PointToScreen(new Point(this.Ts_Navi.Right, this.Ts_Navi.Top)).Y);

        }

        private void MainForm_DragEnter(object sender, DragEventArgs e)
        {
            this.Np.Location = new Point(this.PointToScreen(new Point(this.Ts_Navi.Right, this.Ts_Navi.Top)).X,
                this.PointToScreen(new Point(this.Ts_Navi.Right, this.Ts_Navi.Top)).Y);
        }

        private void MainForm_LocationChanged(object sender, EventArgs e)
        {
            this.Np.Location = new Point(this.PointToScreen(new Point(this.Ts_Navi.Right, this.Ts_Navi.Top)).X,
                this.PointToScreen(new Point(this.Ts_Navi.Right, this.Ts_Navi.Top)).Y);
        }

        /// <summary>
        /// Tsb_L_R.Name holds the pane state: "Hide" means the pane is hidden. The pane comes back
        /// with the form only if it was displayed before.
        /// </summary>
        private void MainForm_VisibleChanged(object sender, EventArgs e)
        {
            if (this.Visible)
            {
                if (Tsb_L_R.Name != "Hide")
                {
                    this.Np.Show();

                }
            }
            else
            {
                this.Np.Hide();
            }
        }
        /// <summary>
        /// The pane stays as tall as the dock panel. Buttons that moved into the overflow menu are
        /// recolored wheat on black so they stay readable there.
        /// </summary>
        private void MainForm_SizeChanged(object sender, EventArgs e)
        {
            if (Np != null)
            {
                Np.Np_Height = this.dockPanel1.Height;
            }
            if (Ts_Navi != null && Tsb_Navi_Control != null)
            {
                for (int index = 0; index < this.Tsb_Navi_Control.Length; index++)
                {
                    if (Tsb_Navi_Control[index].IsOnOverflow)
                    {
                        Tsb_Navi_Control[index].BackColor = Color.Wheat;
                        Tsb_Navi_Control[index].ForeColor = Color.Black;
                    }
                    else
                    {
                        Tsb_Navi_Control[index].BackColor = Tsb_Navi.BackColor;
                        Tsb_Navi_Control[index].ForeColor = Tsb_Navi.ForeColor;
                    }
                }
            }
        }

        #endregion  Form Event

        #region Main Form Gui Setting

        private int Read_MainForm_Config_ini()
        {
            string str = GlobalPaths.MainFormIniFileFullPath;
            if (File.Exists(str))
            {
                // The settings are cleared first, so a file without those lines leaves MDIO and
                // I2C unconfigured.
                str_i2c_setting = "";
                str_dev_setting = "";
                str_port_setting = "";
                FileStream stream = new FileStream(str, FileMode.OpenOrCreate, FileAccess.Read);
                StreamReader reader = new StreamReader(stream);
                reader.BaseStream.Seek(0L, SeekOrigin.Begin);
                int num = 0;
                while (reader.Peek() > -1)
                {
                    string str3 = reader.ReadLine().Trim();
                    // The first pass reads two lines, header 0 and name 1, to keep num equal to
                    // the count of lines read.
                    if (num == 0)
                    {
                        str3 = reader.ReadLine().Trim();
                        num++;
                    }
                    string[] strArray1;
                    string[] strArray;
                    if (num == 6)
                    {
                        str3 = reader.ReadLine().Trim();
                        strArray1 = new string[] { "---" };
                        strArray = str3.Split(strArray1, StringSplitOptions.RemoveEmptyEntries);
                        if (strArray[3].Trim() == "False")
                        {
                            Bl_IsSaveLayout = false;
                        }
                        else if (strArray[3].Trim() == "True")
                        {
                            Bl_IsSaveLayout = true;
                        }
                        num++;
                    }


                    if (num == 10)
                    {
                        str3 = reader.ReadLine().Trim();
                        Str_Contextmenu_Function = str3;
                        num++;
                    }
                    if (num == 12)
                    {
                        str3 = reader.ReadLine().Trim();
                        strArray1 = new string[] { "---" };
                        strArray = str3.Split(strArray1, StringSplitOptions.RemoveEmptyEntries);
                      
                        str_port_setting = strArray[1].Trim();
                        num++;


                        str3 = reader.ReadLine().Trim();
                        strArray = str3.Split(strArray1, StringSplitOptions.RemoveEmptyEntries);

                        str_dev_setting = strArray[1].Trim();
                        num++;

                    }

                    if (num == 15)
                    {
                        
                        
                        str3 = reader.ReadLine().Trim();
                        strArray1 = new string[] { "---" };
                        strArray = str3.Split(strArray1, StringSplitOptions.RemoveEmptyEntries);

                        str_i2c_setting = strArray[1].Trim();
                        num++;


                    }

                    // Matched by text rather than position. The value line is treated as true when
                    // it contains "true" in any case, and false otherwise.
                    if (str3 == "//Open Global I2C/MDIO Control")
                    {
                        str3 = reader.ReadLine().Trim();
                        if (str3.Trim().IndexOf("true", StringComparison.OrdinalIgnoreCase) != -1)
                        {
                            this.Bl_Global_Control = true;
                        }
                        else
                        {
                            this.Bl_Global_Control = false;
                        }
                        num++;

                    }


                    num++;
                }
                reader.Close();
                stream.Close();
                // Returns 1 when the file was read and 0 when it is missing. In that case a
                // message is shown and the settings keep their values.
                return 1;
            }
            MessageBox.Show(str + "can not be loaded,\r\nplease check if it does not exist or is used by other program.", "Load Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            return 0;
        }

        /// <summary>
        /// Any protocol without "MDIO" is treated as I2C. The matching Use method then adds the
        /// address combo boxes if the settings exist.
        /// </summary>
        private void Gen_StatusBar()
        {
            Ts.BackColor = Color.SteelBlue;
            Ts.ForeColor = Color.White;
            if (str_protocal.IndexOf("MDIO", StringComparison.OrdinalIgnoreCase) != -1)
            {
                this.Tsl_Interface.Text = "Module Interface: MDIO";
                this.UseMDIOInterface();
            }
            else
            {
                this.Tsl_Interface.Text = "Module Interface: I2C";
                this.UseI2CInterface();
            }

        }

        /// <summary>
        /// The combo items are hex strings, so they are parsed in base 16. For example, "1F"
        /// becomes 31. The new value reaches the controls only while global control is on.
        /// </summary>
        private void Tsc_Dev_SelectedIndexChanged(object sender, EventArgs e)
        {
            ToolStripComboBox Tsc = (ToolStripComboBox)sender;

            this.int_dev = Convert.ToInt32(Tsc.SelectedItem.ToString(), 16);

            if (Bl_Global_Control)
            {
                ModifyCommFrame();
            }

        }

        private void Tsc_Port_SelectedIndexChanged(object sender, EventArgs e)
        {
            ToolStripComboBox Tsc = (ToolStripComboBox)sender;

            this.int_port = Convert.ToInt32(Tsc.SelectedItem.ToString(), 16);

            if (Bl_Global_Control)
            {
                ModifyCommFrame();
            }

        }

        private void Tsc_I2C_SelectedIndexChanged(object sender, EventArgs e)
        {
            ToolStripComboBox Tsc = (ToolStripComboBox)sender;

            this.int_i2c = Convert.ToInt32(Tsc.SelectedItem.ToString(), 16);

            if (Bl_Global_Control)
            {
                ModifyI2CAddr();
            }

        }

        /// <summary>
        /// The port and dev are joined as two 4-digit upper-case hex strings and parsed back. Port
        /// 0x1F and dev 0x1 give "001F0001", which is 0x1F0001 or 2031617: the port sits in the
        /// high 16 bits while both values fit in four digits.
        /// </summary>
        private void ModifyCommFrame()
        {
            if (Bl_Global_Control)
            {
                int_comm_frame = Convert.ToInt32(Convert.ToString(int_port, 16).ToUpper().PadLeft(4, '0') + Convert.ToString(int_dev, 16).ToUpper().PadLeft(4, '0'), 16);
                if (Np != null)
                {
                    Np.bl_use_global_comm_frame = true;
                    Np.Int_Comm_Frame = int_comm_frame;
                }

                // Each hosted control in every docked form gets the frame, the raw settings and
                // the separate port/dev values. A control that is not a TWControl fails the cast,
                // and the failure shows as a message box.
                for (int i = 0; i < this.dockPanel1.Contents.Count; i++)
                {
                    if (this.dockPanel1.Contents[i].GetType().ToString().IndexOf("Form_AutoHideRightDocked") != -1)
                    {
                        Form_AutoHideRightDocked frm = (Form_AutoHideRightDocked)this.dockPanel1.Contents[i];



                        foreach (Control control in frm.Controls)
                        {
                            try
                            {
                                TWControl.TWControl tc = (TWControl.TWControl)control;
                                tc.bl_use_global_comm_frame = true;
                                tc.Comm_Frame = int_comm_frame;
                                tc.str_dev_setting = str_dev_setting;
                                tc.str_port_setting = str_port_setting;
                                tc.Default_Port = int_port;
                                tc.Default_Dev = int_dev;
                            }
                            catch (Exception ex)
                            {
                                MessageBox.Show(ex.Message);
                            }

                        }
                    }
                    else if (this.dockPanel1.Contents[i].GetType().ToString().IndexOf("Form_TabDocked") != -1)
                    {
                        Form_TabDocked frm2 = (Form_TabDocked)this.dockPanel1.Contents[i];

                        foreach (Control control in frm2.Controls)
                        {
                            try
                            {
                                TWControl.TWControl tc = (TWControl.TWControl)control;
                                tc.bl_use_global_comm_frame = true;
                                tc.Comm_Frame = int_comm_frame;
                                tc.str_dev_setting = str_dev_setting;
                                tc.str_port_setting = str_port_setting;
                                tc.Default_Port = int_port;
                                tc.Default_Dev = int_dev;
                            }
                            catch (Exception ex)
                            {
                                MessageBox.Show(ex.Message);
                            }

                        }

                    }
                }
            }

        }

        /// <summary>
        /// Like ModifyCommFrame, for the I2C address: it enables global I2C on the navigation pane
        /// and on every hosted control, then gives each the address and the range setting.
        /// </summary>
        private void ModifyI2CAddr()
        {
            if (Bl_Global_Control)
            {
                if (Np != null)
                {
                    Np.bl_use_global_i2c = true;
                    Np.Int_I2C = int_i2c;

                }
                for (int i = 0; i < this.dockPanel1.Contents.Count; i++)
                {
                    if (this.dockPanel1.Contents[i].GetType().ToString().IndexOf("Form_AutoHideRightDocked") != -1)
                    {
                        Form_AutoHideRightDocked frm = (Form_AutoHideRightDocked)this.dockPanel1.Contents[i];
                        foreach (Control control in frm.Controls)
                        {
                            try
                            {
                                TWControl.TWControl tc = (TWControl.TWControl)control;
                                tc.bl_use_global_i2c_addr = true;
                                tc.str_i2c_setting = str_i2c_setting;
                                tc.I2C_Addr = int_i2c;
                            }
                            catch (Exception ex)
                            {
                                MessageBox.Show(ex.Message);
                            }

                        }
                    }
                    else if (this.dockPanel1.Contents[i].GetType().ToString().IndexOf("Form_TabDocked") != -1)
                    {
                        Form_TabDocked frm2 = (Form_TabDocked)this.dockPanel1.Contents[i];
                        foreach (Control control in frm2.Controls)
                        {

                            TWControl.TWControl tc = (TWControl.TWControl)control;
                            tc.bl_use_global_i2c_addr = true;
                            tc.str_i2c_setting = str_i2c_setting;
                            tc.I2C_Addr = int_i2c;


                        }

                    }
                }
            }
        }

        /// <summary>
        /// Copies Bl_EN_PW into every hosted control in all docked forms. It does not check
        /// Bl_Global_Control.
        /// </summary>
        public void ModifyPWMode()
        {
            for (int i = 0; i < this.dockPanel1.Contents.Count; i++)
            {
                if (this.dockPanel1.Contents[i].GetType().ToString().IndexOf("Form_AutoHideRightDocked") != -1)
                {
                    Form_AutoHideRightDocked frm = (Form_AutoHideRightDocked)this.dockPanel1.Contents[i];
                    foreach (Control control in frm.Controls)
                    {
                        try
                        {
                            TWControl.TWControl tc = (TWControl.TWControl)control;
                            tc.ENPW = Bl_EN_PW;
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show(ex.Message);
                        }

                    }
                }
                else if (this.dockPanel1.Contents[i].GetType().ToString().IndexOf("Form_TabDocked") != -1)
                {
                    Form_TabDocked frm2 = (Form_TabDocked)this.dockPanel1.Contents[i];
                    foreach (Control control in frm2.Controls)
                    {
                        try
                        {
                            TWControl.TWControl tc = (TWControl.TWControl)control;
                            tc.ENPW = Bl_EN_PW;
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show(ex.Message);
                        }

                    }

                }
            }
        }
        public void ModifyRecordMode(bool value)
        {
        }

        private int Read_Config_ini()
        {
            string str = GlobalPaths.EdriverConfigFileFullPath;
            if (File.Exists(str))
            {
                FileStream stream = new FileStream(str, FileMode.OpenOrCreate, FileAccess.Read);
                StreamReader reader = new StreamReader(stream);
                reader.BaseStream.Seek(0L, SeekOrigin.Begin);
                int num = 0;
                string str3 = "";
                while (reader.Peek() > -1)
                {
                    str3 = reader.ReadLine();
                    string[] strArray;
                    if (num == 0)
                    {
                        strArray = str3.Split(' ');
                        // Appends the product to the current title. Read_User_ini then replaces
                        // the whole title, using Tsl_Product set here.
                        this.Text = this.Text + " " + strArray[2].Trim();
                        this.Tsl_Product.Text = strArray[2].Trim();
                    }
                    if (num == 3)
                    {
                        strArray = str3.Split(' ');
                        if (strArray[2].Trim().IndexOf("EUI", StringComparison.OrdinalIgnoreCase) != -1)
                        {
                            this.bl_need_check_eui = true;
                        }
                        else
                        {
                            this.bl_need_check_eui = false;
                        }
                    }
                    if (num == 6)
                    {
                        strArray = str3.Split(' ');
                        this.str_protocal = strArray[2].Trim();
                    }
                    num++;
                }
                reader.Close();
                stream.Close();
                return 1;
            }
            MessageBox.Show(str + "can not be loaded,\r\nplease check if it does not exist or is used by other program.", "Load Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            return 0;
        }

        private int Read_User_ini()
        {
            string str = GlobalPaths.EdriverUserFileFullPath;
            if (File.Exists(str))
            {
                FileStream stream = new FileStream(str, FileMode.OpenOrCreate, FileAccess.Read);
                StreamReader reader = new StreamReader(stream);
                reader.BaseStream.Seek(0L, SeekOrigin.Begin);
                int num = 0;
                string str3 = "";
                while (reader.Peek() > -1)
                {
                    str3 = reader.ReadLine();
                    if (num == 1)
                    {
                        string[] strArray = str3.Split(' ');
                        if (strArray[1].Trim().IndexOf("ENABLE", StringComparison.OrdinalIgnoreCase) != -1)
                        {
                            this.Text = "Transceiver Workbench™ Customer " + Application.ProductVersion.ToString() + " " +
                                this.Tsl_Product.Text.Trim() + " ( Simulation Mode )";
                        }
                        else
                        {
                            this.Text = "Transceiver Workbench™ Customer " + Application.ProductVersion.ToString() + " " +
                                this.Tsl_Product.Text.Trim();
                        }
                    }
                    num++;
                }
                reader.Close();
                stream.Close();
                return 1;
            }
            MessageBox.Show(str + "can not be loaded,\r\nplease check if it does not exist or is used by other program.", "Load Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            return 0;
        }

        /// <summary>
        /// Tsb_L_R.Name is set to "Hide" as the starting state. The navigation pane raises clicks
        /// and hovers through the same handlers as the bar buttons, so both paths open forms the
        /// same way.
        /// </summary>
        private void Gen_NavigationPane()
        {
            Tsb_L_R.Name = "Hide";
            Tsb_L_R.ToolTipText = "Display";
            Tsb_L_R.MouseHover += new EventHandler(Tsb_L_R_MouseHover);
            Tsb_L_R.MouseLeave += new EventHandler(Tsb_L_R_MouseLeave);
            Tsb_L_R.MouseDown += new MouseEventHandler(Tsb_L_R_MouseDown);
            Tsb_L_R.MouseUp += new MouseEventHandler(Tsb_L_R_MouseUp);
            Tsb_L_R.Click += new EventHandler(Tsb_L_R_Click);

            Tsb_Navi.BackColor = Color.SteelBlue;
            Tsb_Navi.ForeColor = Color.White;
            Tsb_Navi.Font = new Font("Tahoma", 12, FontStyle.Bold);
            Tsb_Navi.Size = new Size(30, 200);
            // The title button only shows text and is not clickable.
            Tsb_Navi.Enabled = false;

            if (Np != null)
            {
                // Gives the pane a reference back to this form.
                Np.MainFrm_Navi = this;
                Np.Np_Height = this.dockPanel1.Height;
                Np.BtClicked += new NavigationPane.ClickEvent(Bt_Navi_Click);
                Np.BtHovered += new NavigationPane.HoverEvent(Bt_Navi_MouseHover);
                Np.BtLeaved += new NavigationPane.HoverEvent(Bt_Navi_MouseLeave);
            }
        }

        private int Read_Navi_Config_ini()
        {
            string str = Path.Combine(GlobalPaths.DataFolderFullPath, GlobalPaths.NaviIniFilePath);
            if (File.Exists(str))
            {
                FileStream stream = new FileStream(str, FileMode.OpenOrCreate, FileAccess.Read);
                StreamReader reader = new StreamReader(stream);
                reader.BaseStream.Seek(0L, SeekOrigin.Begin);
                int num = 0;
                while (reader.Peek() > -1)
                {
                    string str3 = reader.ReadLine().Trim();
                    if (num == 8)
                    {
                        str3 = reader.ReadLine().Trim();
                        AddNaviButtons(str3);
                        num++;
                    }
                    num++;
                }
                return 1;
            }
            MessageBox.Show(str + "can not be loaded,\r\nplease check if it does not exist or is used by other program.", "Load Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            return 0;
        }


        /// <summary>
        /// add button into navigation bar and navigation panel.
        /// </summary>
        /// <param name="info">form name</param>
        private void AddNaviButtons(string info)
        {
            if (info != "")
            {
                // Each name becomes one separator and one vertical button. Name and Text both hold
                // the trimmed entry, which Bt_Navi_Click later turns into a library name.
                string[] strArray = info.Split(',');
                this.Tsb_Navi_Control = new ToolStripButton[strArray.Length];
                this.Tss = new ToolStripSeparator[strArray.Length];
                for (int i = 0; i < this.Tsb_Navi_Control.Length; i++)
                {
                    this.Tss[i] = new ToolStripSeparator();
                    this.Tss[i].AutoSize = true;
                    this.Tss[i].BackColor = Color.SteelBlue;
                    this.Tss[i].ForeColor = Color.White;
                    this.Ts_Navi.Items.Add(this.Tss[i]);
                    this.Tsb_Navi_Control[i] = new ToolStripButton();
                    this.Tsb_Navi_Control[i].AutoSize = true;
                    this.Tsb_Navi_Control[i].DisplayStyle = ToolStripItemDisplayStyle.Text;
                    this.Tsb_Navi_Control[i].Text = strArray[i].Trim();
                    this.Tsb_Navi_Control[i].Name = strArray[i].Trim();
                    this.Tsb_Navi_Control[i].BackColor = Tsb_Navi.BackColor;
                    this.Tsb_Navi_Control[i].ForeColor = Tsb_Navi.ForeColor;
                    this.Tsb_Navi_Control[i].Font = new Font("Tahoma", 9, FontStyle.Bold);
                    this.Tsb_Navi_Control[i].TextDirection = ToolStripTextDirection.Vertical270;
                    this.Ts_Navi.Items.Add(this.Tsb_Navi_Control[i]);
                    // Overflow placement depends on layout, so a button that already landed in the
                    // overflow menu gets the overflow colors at once.
                    if (this.Tsb_Navi_Control[i].IsOnOverflow)
                    {
                        this.Tsb_Navi_Control[i].BackColor = Color.Wheat;
                        this.Tsb_Navi_Control[i].ForeColor = Color.Black;
                    }
                    this.Tsb_Navi_Control[i].VisibleChanged += new EventHandler(Bt_Navi_VisibleChanged);
                    this.Tsb_Navi_Control[i].Click += new EventHandler(Bt_Navi_Click);
                    this.Tsb_Navi_Control[i].MouseHover += new EventHandler(Bt_Navi_MouseHover);
                    this.Tsb_Navi_Control[i].MouseLeave += new EventHandler(Bt_Navi_MouseLeave);
                }
            }
        }


        /// <summary>
        /// Reapplies the overflow colors when a bar button becomes visible again, for example after
        /// HideNavi.
        /// </summary>
        private void Bt_Navi_VisibleChanged(object sender, EventArgs e)
        {




            if (sender.GetType().ToString().IndexOf("StripButton") != -1)
            {
                ToolStripButton tsb = (ToolStripButton)sender;

                if (tsb.Visible)
                {
                    if (tsb.IsOnOverflow)
                    {
                        tsb.BackColor = Color.Wheat;
                        tsb.ForeColor = Color.Black;
                    }
                }
            }





        }
        /// <summary>
        /// Senders are either bar buttons, checked by a type-name substring, or plain buttons
        /// raised by the navigation pane. Bar buttons in the overflow menu return to wheat on
        /// black; others return to white text.
        /// </summary>
        private void Bt_Navi_MouseLeave(object sender, EventArgs e)
        {
            if (sender.GetType().ToString().IndexOf("StripButton") != -1)
            {
                ToolStripButton tsb = (ToolStripButton)sender;

                if (tsb.IsOnOverflow)
                {
                    tsb.BackColor = Color.Wheat;
                    tsb.ForeColor = Color.Black;
                }
                else
                {
                    tsb.ForeColor = Color.White;
                }
            }
            else
            {
                Button bt = (Button)sender;
                bt.ForeColor = Color.White;

            }



        }
        /// <summary>
        /// On hover, overflow buttons invert to steel blue on white; other buttons only change
        /// their text color.
        /// </summary>
        private void Bt_Navi_MouseHover(object sender, EventArgs e)
        {
            if (sender.GetType().ToString().IndexOf("StripButton") != -1)
            {
                ToolStripButton tsb = (ToolStripButton)sender;

                if (tsb.IsOnOverflow)
                {
                    tsb.BackColor = Color.White;
                    tsb.ForeColor = Color.SteelBlue;
                }

                else
                {
                    tsb.ForeColor = Color.SteelBlue;
                }
            }
            else
            {
                Button bt = (Button)sender;
                bt.ForeColor = Color.SteelBlue;

            }
        }

        /// <summary>
        /// navigation panel button click event. 
        /// if current form is already opened, return; 
        /// else laod a new form based on the button name.
        /// </summary>
        /// <param name="sender">button click sender</param>
        /// <param name="e">event information</param>
        private void Bt_Navi_Click(object sender, EventArgs e)
        {
            string str = "";
            if (sender.GetType().ToString().IndexOf("StripButton") != -1)
            {
                ToolStripButton tsb = (ToolStripButton)sender;
                str = tsb.Name;
            }
            else
            {
                Button bt = (Button)sender;
                str = bt.Name;
            }
            // The pane is hidden before the duplicate check, so it also closes when the form is
            // already open.
            HideNavi();

            bool flag = false;
            // A form counts as open when a docked content's TabText equals the button name. Button
            // names and tab titles both use spaces, so "MSA Table" matches an open "MSA Table"
            // tab.
            for (int i = 0; i < this.dockPanel1.Contents.Count; i++)
            {
                if (this.dockPanel1.Contents[i].DockHandler.TabText == str)
                {
                    MessageBox.Show(str.Trim() + " is already opened!", "Information", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    flag = true;
                    break;
                }

            }


            if (!flag)
            {
                Isdoing("Loading");
                frm2 = new Form_TabDocked();
                // Spaces become underscores for the library name. For example, "MSA Table" loads
                // MSA_Table.dll, namespace MSA_Table, class Cls_Interface.
                frm2 = LoadnewForm(frm2, str.Replace(' ', '_'));

                if (frm2 != null)
                {
                    frm2.MainFrm = this;

                    frm2.Show(this.dockPanel1);
                }
                this.Isdone();
                
            }

            // Runs after a new form is added or an existing one is found, so every hosted control,
            // old or new, gets the current addressing.
            if (Bl_Global_Control)
            {
                if (this.str_protocal.IndexOf("MDIO", StringComparison.OrdinalIgnoreCase) != -1)
                {
                    this.ModifyCommFrame();

                }
                else if (this.str_protocal.IndexOf("I2C", StringComparison.OrdinalIgnoreCase) != -1)
                {
                    this.ModifyI2CAddr();

                }
            }

        }

        /// <summary>
        /// Hides the pane window and sets the toggle to its "Hide" state. The vertical buttons on
        /// the bar show instead, so the form list is always reachable one way or the other.
        /// </summary>
        public void HideNavi()
        {
            if (Np != null)
            {
                Np.Hide();

                Tsb_L_R.Name = "Hide";
                Tsb_L_R.ToolTipText = "Display";
                Tsb_L_R.Image = Transceiver_Workbench_Customer.Properties.Resources.right;
                if (Tsb_Navi_Control != null)
                {
                    for (int i = 0; i < this.Tsb_Navi_Control.Length; i++)
                    {
                        this.Tsb_Navi_Control[i].Visible = true;
                        this.Tss[i].Visible = true;
                    }
                }
            }
        }

        /// <summary>
        /// Mirror of HideNavi: it shows the pane at the corner of the bar and hides the bar buttons
        /// and separators, which the pane stands in for.
        /// </summary>
        private void DisplayNavi()
        {
            if (Np != null)
            {
                Np.Show();

                Tsb_L_R.Name = "Display";
                Tsb_L_R.ToolTipText = "Hide";
                Tsb_L_R.Image = Transceiver_Workbench_Customer.Properties.Resources.left;

                Np.Location = new Point(this.PointToScreen(new Point(this.Ts_Navi.Right, this.Ts_Navi.Top)).X,
                    this.PointToScreen(new Point(this.Ts_Navi.Right, this.Ts_Navi.Top)).Y);

                if (Tsb_Navi_Control != null)
                {
                    for (int i = 0; i < this.Tsb_Navi_Control.Length; i++)
                    {
                        this.Tsb_Navi_Control[i].Visible = false;
                        this.Tss[i].Visible = false;
                    }
                }
            }


        }

        /// <summary>
        /// Application.Restart starts a new instance. Killing the current process right after ends
        /// this one without waiting for the normal shutdown.
        /// </summary>
        public void Restart()
        {
            Application.ExitThread();
            Application.Exit();
            Application.Restart();

            Process.GetCurrentProcess().Kill();//Exit the current process

        }
        #endregion Main Form Gui Setting

        #region Docked Form Configuration

        /// <summary>
        /// restores the docked forms from the saved layout file.
        /// </summary>
        private void LoadFormFromXml()
        {

            // Restore runs only after the saved titles are loaded. The counter is reset so titles
            // are again matched from the first entry.
            if (this.StrArr_Form_Configuration != null)
            {
                this.int_frm_count = 0;
                this.m_deserializeDockContent = new DeserializeDockContent(GetContentFromPersistString);
                this.dockPanel1.LoadFromXml(this.str_dockpanel_config_path, this.m_deserializeDockContent);


            }


        }
        /// <summary>
        ///  is invoked when loading configuration xml file.
        /// </summary>
        /// <param name="persistString">stores form information,like form name(type),docked area.</param>
        /// <returns>return a container</returns>
        private IDockContent GetContentFromPersistString(String persistString)
        {
            // Callback for dockPanel1.LoadFromXml, called once per saved content with its type
            // name. Nothing is created before the navigation buttons exist, and every failure path
            // returns null after any message.
            bool flag = false;

            try
            {
                if (this.Tsb_Navi_Control != null)
                {
                    // Right-docked forms are always accepted and take the next saved title, with
                    // underscores shown as spaces.
                    if (persistString == typeof(Form_AutoHideRightDocked).ToString())
                    {

                        this.frm1 = new Form_AutoHideRightDocked();
                        if (this.StrArr_Form_Configuration[this.int_frm_count] != "" && this.StrArr_Form_Configuration[this.int_frm_count] != null)
                        {
                            this.StrArr_Form_Configuration[this.int_frm_count] = this.StrArr_Form_Configuration[this.int_frm_count].TrimEnd();
                            string str = this.StrArr_Form_Configuration[this.int_frm_count];
                            this.frm1.Text = str.Replace('_', ' ');
                        }

                        int_frm_count++;

                        this.frm1.MainFrm = this;

                        return this.frm1;
                    }

                    else if (this.int_frm_count < this.StrArr_Form_Configuration.Length)
                    {
                        if (persistString == typeof(Form_TabDocked).ToString())
                        {
                            this.frm2 = new Form_TabDocked();
                            if (this.StrArr_Form_Configuration[this.int_frm_count] != "" && this.StrArr_Form_Configuration[this.int_frm_count] != null)
                            {
                                this.StrArr_Form_Configuration[this.int_frm_count] = this.StrArr_Form_Configuration[this.int_frm_count].TrimEnd();
                                string str = this.StrArr_Form_Configuration[this.int_frm_count];
                                this.frm2.Text = str.Replace('_', ' ');
                            }

                            for (int i = 0; i < this.Tsb_Navi_Control.Length; i++)
                            {
                                if (this.Tsb_Navi_Control[i].Text == this.frm2.Text)
                                {
                                    flag = true;
                                    break;
                                }
                            }

                            if (flag)
                            {
                                int_frm_count++;
                                this.frm2.MainFrm = this;
                                return this.frm2;
                            }
                            else
                            {
                                return null;
                            }

                        }
                        else
                        {
                            return null;
                        }
                    }
                    else
                    {
                        return null;
                    }

                }
                else
                {
                    return null;

                }

            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
                return null;
            }
        }

        /// <summary>
        /// Fills the visible content of each pane at startup; Pane_IsActivatedChanged loads the
        /// rest when they are activated.
        /// </summary>
        private void LoadActivateForm()
        {
            for (int i = 0; i < this.dockPanel1.Panes.Count; i++)
            {
                if (dockPanel1.Panes[i].ActiveContent != null)
                {

                    if (dockPanel1.Panes[i].ActiveContent.GetType().ToString().IndexOf("Form_AutoHideRightDocked") != -1)
                    {
                        Form_AutoHideRightDocked f = (Form_AutoHideRightDocked)dockPanel1.Panes[i].ActiveContent;
                        if (!f.Bl_BeShown)
                        {
                            this.Isdoing("Loading");
                            this.LoadRightForm(f);
                            this.Isdone();
                        }

                    }

                    else if (dockPanel1.Panes[i].ActiveContent.GetType().ToString().IndexOf("Form_TabDocked") != -1)
                    {
                        Form_TabDocked f = (Form_TabDocked)dockPanel1.Panes[i].ActiveContent;
                        if (!f.Bl_BeShown)
                        {
                            this.Isdoing("Loading");
                            this.LoadForm(f);
                            this.Isdone();
                        }
                    }




                }
            }
        }
        
        /// <summary>
        /// load the user control named by the frame title from its dll and place it on the content of the frame.
        /// </summary>
        /// <param name="frm">an empty frame,which is used to contain the indicated user control.</param>
        public void LoadForm(Form_TabDocked frm)
        {
            // A placeholder control is created first. Invoke's return value replaces it when the
            // load succeeds.
            TWControl.TWControl tc = new TWControl.TWControl();
            object[] paraArray = { tc };

            // Underscores and spaces are normalized both ways. The title uses spaces and frmText
            // uses underscores, which names the library, namespace and type.
            String frmText = frm.Text.Replace(' ', '_');
            frm.Text = frmText.Replace('_', ' ');


            frm.ShowIcon = true;
            frm.Icon = Transceiver_Workbench_Customer.Properties.Resources.form_icon;

            try
            {
                // Existing controls are removed before loading, so a repeated load does not stack
                // controls.
                frm.Controls.Clear();
                tc.ENPW = false;
                tc = (TWControl.TWControl)Invoke(frmText + ".dll", frmText, "Cls_Interface", "Create", paraArray);
                frm.BackColor = Color.White;
                // Only one addressing value is set: the comm frame for MDIO, or the I2C address
                // when an I2C range is configured.
                if (this.str_protocal.IndexOf("MDIO", StringComparison.OrdinalIgnoreCase) != -1)
                {
                    tc.Comm_Frame = this.int_comm_frame;

                }
                else if (this.str_protocal.IndexOf("I2C", StringComparison.OrdinalIgnoreCase) != -1
                    && str_i2c_setting != "")
                {
                    tc.I2C_Addr = this.int_i2c;
                }
                tc.Dock = DockStyle.Fill;

                // The control's busy and done events drive the main status bar through
                // TWControl_IsDoing and TWControl_IsDone.
                tc.IsDoing += new TWControl.TWControl.DoingEvent(TWControl_IsDoing);
                tc.IsDone += new TWControl.TWControl.DoneEvent(TWControl_IsDone);

                frm.Controls.Add(tc);
                frm.Bl_BeShown = true;
            }
            catch (Exception e)
            {
                // After a failure, Bl_BeShown tells whether the form holds any control. An empty
                // form stays false, so activating its pane later tries the load again.
                if (frm.Controls.Count != 0)
                {
                    frm.Bl_BeShown = true;

                }
                else
                {
                    frm.Bl_BeShown = false;
                }
                MessageBox.Show(e.Message);

            }


        }

        private void TWControl_IsDone()
        {
           
            this.Isdone();//in mainform.cs
        }

     
        private void TWControl_IsDoing(string text)
        {
            Isdoing(text);//in mainform.cs
        }
        /// <summary>
        /// load the user controls listed in the frame's ini file and place them on the content of the frame.
        /// </summary>
        /// <param name="frm">an empty frame,which is used to contain the indicated user controls.</param>
        public void LoadRightForm(Form_AutoHideRightDocked frm)
        {
            String frmText = frm.Text.Replace(' ', '_');

            frm.ShowIcon = true;
            frm.Icon = Transceiver_Workbench_Customer.Properties.Resources.form_icon;

            String FilePath1 = Path.GetDirectoryName(Application.ExecutablePath) + "\\" + frmText + "\\" + frmText + ".ini";
            if (File.Exists(FilePath1))
            {
                FileStream fs = new FileStream(FilePath1, FileMode.OpenOrCreate, FileAccess.Read);
                StreamReader sr = new StreamReader(fs);
                sr.BaseStream.Seek(0, SeekOrigin.Begin);


                int int_tmp = 0;
                string str_file_content = "";
                while (sr.Peek() > -1)
                {
                    string str_tmp = sr.ReadLine().Trim();
                    if (int_tmp == 6)
                    {
                        while (sr.Peek() > -1)
                        {
                            str_tmp = sr.ReadLine().Trim();
                            if (str_tmp.IndexOf("//") == -1)
                            {
                                str_file_content += str_tmp + "#";
                            }
                            else
                            {
                                str_tmp = sr.ReadLine().Trim();
                                str_file_content = str_tmp;
                            }
                        }
                        str_file_content = str_file_content.TrimEnd(new char[] { '#' });
                    }

                    int_tmp++;


                }

                sr.Close();
                sr.Dispose();
                fs.Close();
                fs.Dispose();
                frm.Controls.Clear();
                // Each entry is "library---x,y". For example, "Ctrl_A---10,20" loads Ctrl_A.dll at
                // (10,20) and names the control "10,20".
                string[] strArray_conf = str_file_content.Split(new char[] { '#' });
                string[] strArray1 = null;

                for (int i = 0; i < strArray_conf.Length; i++)
                {
                    string[] strArray = { "---" };
                    strArray1 = strArray_conf[i].Split(strArray, StringSplitOptions.RemoveEmptyEntries);
                    string dllName = strArray1[0].TrimEnd();
                    string locationInfo = strArray1[1].TrimEnd();

                    TWControl.TWControl tc = new TWControl.TWControl();
                    object[] paraArray = { tc };
                    // Each entry is loaded independently, so one bad library leaves the controls
                    // already added in place.
                    try
                    {
                        tc = (TWControl.TWControl)Invoke(dllName + ".dll", dllName, "Cls_Interface", "Create", paraArray);
                        frm.BackColor = Color.White;
                        tc.Location = new Point(Convert.ToInt32(locationInfo.Split(',')[0]),
                        Convert.ToInt32(locationInfo.Split(',')[1]));
                        tc.Name = tc.Location.X.ToString() + "," + tc.Location.Y.ToString();
                        if (this.str_protocal.IndexOf("MDIO", StringComparison.OrdinalIgnoreCase) != -1)
                        {
                            tc.Comm_Frame = this.int_comm_frame;

                        }
                        else if (this.str_protocal.IndexOf("I2C", StringComparison.OrdinalIgnoreCase) != -1
                            && str_i2c_setting != "")
                        {
                            tc.I2C_Addr = this.int_i2c;
                        }

                        tc.IsDoing += new TWControl.TWControl.DoingEvent(TWControl_IsDoing);//control event
                        tc.IsDone += new TWControl.TWControl.DoneEvent(TWControl_IsDone);//control event


                        tc.ENPW = false;
                        frm.Controls.Add(tc);
                        // Controls are placed at absolute positions, so scrolling keeps the ones
                        // outside the visible area reachable.
                        frm.AutoScroll = true;
                        frm.Bl_BeShown = true;
                    }
                    catch (Exception e)
                    {
                        if (frm.Controls.Count != 0)
                        {
                            frm.Bl_BeShown = true;

                        }
                        else
                        {
                            frm.Bl_BeShown = false;
                        }
                        MessageBox.Show(e.Message);

                    }




                }

            }

        }

        /// <summary>
        /// load a new user control, which the main_frm loads for the 1st time.
        /// Invoke the dll named after the indicated name to create the user control.
        /// </summary>
        /// <param name="frm">a new frame</param>
        /// <param name="name">new user control name</param>
        /// <returns>return a new frame which contains user control named by indicated name.</returns>
        public Form_TabDocked LoadnewForm(Form_TabDocked frm, string name)
        {

            if (name != null && name != "")
            {
                name = name.TrimEnd();
                TWControl.TWControl tc = new TWControl.TWControl();
                object[] paraArray = { tc };

                string frmText = name;
                frm.Text = frmText.Replace('_', ' ');

                frm.ShowIcon = true;
                frm.Icon = Transceiver_Workbench_Customer.Properties.Resources.form_icon;

                try
                {
                    frm.Controls.Clear();
                    tc = (TWControl.TWControl)Invoke(name + ".dll", name, "Cls_Interface", "Create", paraArray);
                    frm.BackColor = Color.White;
                    if (this.str_protocal.IndexOf("MDIO", StringComparison.OrdinalIgnoreCase) != -1)
                    {
                        tc.Comm_Frame = this.int_comm_frame;

                    }
                    else if (this.str_protocal.IndexOf("I2C", StringComparison.OrdinalIgnoreCase) != -1
                        && str_i2c_setting != "")
                    {
                        tc.I2C_Addr = this.int_i2c;
                    }
                    tc.ENPW = false;
                    tc.Dock = DockStyle.Fill;

                    tc.IsDoing += new TWControl.TWControl.DoingEvent(TWControl_IsDoing);
                    tc.IsDone += new TWControl.TWControl.DoneEvent(TWControl_IsDone);

                    frm.Controls.Add(tc);
                    frm.Bl_BeShown = true;
                }
                catch (Exception e)
                {
                    if (frm.Controls.Count != 0)
                    {
                        frm.Bl_BeShown = true;

                    }
                    else
                    {
                        frm.Bl_BeShown = false;
                    }
                    MessageBox.Show(e.Message);

                }

            }

            return frm;
        }
        #endregion  Docked Form Configuration

        #region USB Detection
        /// <summary>
        /// Both methods below run on a pool thread through the delegates' BeginInvoke, then marshal
        /// the UI work to the form's thread with Control.Invoke.
        /// </summary>
        private void usb_detect_msgbox_show()
        {
            this.Invoke(new MethodInvoker(SetText));
        }
        private void usb_detect_recheckinfo_action()
        {
            this.Invoke(new MethodInvoker(RecheckInfo));
        }
        /// <summary>
        /// Runs on the UI thread. After a successful driver re-init, the connection text and title
        /// are refreshed asynchronously and the device count is checked if needed.
        /// </summary>
        private void usb_plugin_reinit()
        {
            if (this.Init_Edriver() == 1)
            {
                usb_detect_recheckinfo.BeginInvoke(null, null);
                if (bl_need_check_eui)
                {
                    CheckDeviceNum();
                }
            }
        }

        /// <summary>
        /// Runs on the WMI event thread, not the UI thread. Creation and deletion events are told
        /// apart by class name, and only devices whose Dependent path contains the fixed "2086"
        /// marker are handled.
        /// </summary>
        void USBEventHandler(object sender, EventArrivedEventArgs e)
        {
            string id;

            if (e.NewEvent.ClassPath.ClassName == "__InstanceCreationEvent")
            {
                foreach (USBControllerDevice device in USB.WhoUSBControllerDevice(e))
                {
                    if (device.Dependent.IndexOf("2086") != -1)
                    {
                        try
                        {
                            // The third "\"-separated segment of the Dependent path is split on
                            // "&" to get the product and id parts. If the path is shorter, the
                            // catch below reports the raw path instead.
                            string productID = device.Dependent.Split('\\')[2].Split('&')[0].Trim();
                            id = device.Dependent.Split('\\')[2].Split('&')[1].Trim();
                            string version = "VERSION_" + device.Dependent.Split('\\')[4].Trim();
                            str_msg_usb_detect = "USB Plug-In：" + DateTime.Now + "\r\n" + productID + "\r\n" + id + "\r\n";
                            usb_detect_msgbox.BeginInvoke(null, null);
                            // A plug-in re-initializes the driver synchronously on the UI thread.
                            // The message box is shown asynchronously beside it.
                            this.Invoke(new MethodInvoker(usb_plugin_reinit));

                        }
                        catch
                        {
                            str_msg_usb_detect = "USB Plug-In：" + DateTime.Now + "\r\nDependent：" + device.Dependent;
                            usb_detect_msgbox.BeginInvoke(null, null);
                            this.Invoke(new MethodInvoker(usb_plugin_reinit));
                        }
                    }
                }
            }
            if (e.NewEvent.ClassPath.ClassName == "__InstanceDeletionEvent")
            {
                foreach (USBControllerDevice device in USB.WhoUSBControllerDevice(e))
                {
                    if (device.Dependent.IndexOf("2086") != -1)
                    {
                        try
                        {
                            string productID = device.Dependent.Split('\\')[2].Split('&')[0].Trim();
                            id = device.Dependent.Split('\\')[2].Split('&')[1].Trim();
                            string version = "VERSION_" + device.Dependent.Split('\\')[4].Trim();
                            str_msg_usb_detect = "USB Plug-Out：" + DateTime.Now + "\r\n" + productID + "\r\n" + id + "\r\n";
                            usb_detect_msgbox.BeginInvoke(null, null);
                            // A removal only refreshes the connection text and title; the driver
                            // is not re-initialized.
                            usb_detect_recheckinfo.BeginInvoke(null, null);
                        }
                        catch
                        {
                            str_msg_usb_detect = "USB Plug-Out：" + DateTime.Now + "\r\nDependent：" + device.Dependent;
                            usb_detect_msgbox.BeginInvoke(null, null);
                            usb_detect_recheckinfo.BeginInvoke(null, null);
                        }
                    }

                }
            }
        }
        private void SetText()
        {
            MessageBox.Show(str_msg_usb_detect, "Finisar USB Device Detection", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }
        /// <summary>
        /// Re-reading the user ini rebuilds the title, so a change to or from simulation mode shows
        /// up.
        /// </summary>
        private void RecheckInfo()
        {
            this.ReadConnVersion();
            this.Read_User_ini();

        }
        #endregion

        #region Right Click Menu Setting
        /// <summary>
        /// Returns at once while the shared customer-mode flag is set, which the constructor does.
        /// Otherwise it adds a disabled calculator entry and then one entry per comma-separated
        /// name from the ini.
        /// </summary>
        private void AddContextMenu()
        {
            if (TWControl.TWControl.IsGUICustomerMode==true)
            {
                return;            
            }
            RightClickMenu.Items.Add("Window Calculator");
            RightClickMenu.Items[0].Enabled = false;
            if (Str_Contextmenu_Function != "")
            {
                string[] strArray;
                strArray = Str_Contextmenu_Function.Split(',');
                for (int i = 0; i < strArray.Length; i++)
                {
                    RightClickMenu.Items.Add(strArray[i].Trim());
                }
            }
        }

        /// <summary>
        /// Dispatches on the item text: "Calculator" in any case, "MemMapViewer" case-sensitive,
        /// and any other text is loaded as a control library.
        /// </summary>
        private void RightClickMenu_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            string str = e.ClickedItem.Text.Trim();
            if (str.IndexOf("Calculator", StringComparison.OrdinalIgnoreCase) != -1)
            {
                // The calculator is looked up next to the executable, not on the system path.
                string FilePath = System.IO.Path.GetDirectoryName(Application.ExecutablePath) + "\\calc.exe";
                if (File.Exists(FilePath))
                {
                    try
                    {
                        Process.Start(FilePath);
                        bl_calc_opened = true;


                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message);
                    }
                }
                else
                {
                    MessageBox.Show("Can't find \" calc.exe \"!", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);   
                    return;
                }
            }
            else if (str.IndexOf("MemMapViewer") != -1)
            {
                string FilePath = System.IO.Path.GetDirectoryName(Application.ExecutablePath) + "\\MemMapViewer.exe";
                if (File.Exists(FilePath))
                {
                    Process myProcess = new Process();
                    try
                    {

                        Process.Start(FilePath);
                        // The Exited handler is attached to the current process object, whose
                        // events xc_Exited handles.
                        myProcess = Process.GetCurrentProcess();
                        myProcess.Exited += new EventHandler(xc_Exited);

                        bl_mmv_opened = true;
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message);
                    }
                }
                else
                {
                    MessageBox.Show("Can't find \" MemMapViewer.exe \"!", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

            }
            else
            {
                Form frm = new Form();
                frm.Icon = Transceiver_Workbench_Customer.Properties.Resources.form_icon;
                // Item text becomes the library name with spaces turned into underscores, as for
                // the docked forms. The control is shown in a plain floating window rather than in
                // the dock panel.
                str = str.Replace(' ', '_');

                TWControl.TWControl tc = new TWControl.TWControl();
                object[] paraArray = { tc };

                try
                {
                    tc = (TWControl.TWControl)Invoke(str + ".dll", str, "Cls_Interface", "Create", paraArray);
                    // This control gets a mode-change handler, so the main form re-initializes the
                    // driver when the simulation mode changes.
                    if (str == "Simulation_Configuration")
                    {
                        Simulation_Configuration.Simulation_Configuration sc = (Simulation_Configuration.Simulation_Configuration)tc;
                        sc.ModeSet += new Simulation_Configuration.Simulation_Configuration.ModeSetEvent(sc_ModeSet);

                    }

                    tc.str_dev_setting = str_dev_setting;
                    tc.str_port_setting = str_port_setting;
                    tc.str_i2c_setting = str_i2c_setting;
                    if (this.str_protocal.IndexOf("MDIO", StringComparison.OrdinalIgnoreCase) != -1)
                    {
                        tc.Comm_Frame = this.int_comm_frame;

                    }
                    else if (this.str_protocal.IndexOf("I2C", StringComparison.OrdinalIgnoreCase) != -1
                        && str_i2c_setting != "")
                    {
                        tc.I2C_Addr = this.int_i2c;
                    }
                    frm.Text = str + " (" + tc.ProductVersion + ")";
                    frm.BackColor = Color.WhiteSmoke;
                    tc.Location = new Point(2, 0);
                    // The window is 12 pixels wider and 40 taller than the control to leave room
                    // for borders and caption. The anchors then let the control resize with the
                    // window.
                    frm.Size = new Size(tc.Width + 12, tc.Height + 40);
                    tc.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top | AnchorStyles.Bottom;
                    frm.Controls.Add(tc);
                    frm.Show();
                    // The default port and device are assigned after the window is shown.
                    tc.Default_Port = int_port;
                    tc.Default_Dev = int_dev;






                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
                

            }
        }

        /// <summary>
        /// Re-initializes the driver and rebuilds the title after the simulation mode changes, with
        /// a wait cursor meanwhile.
        /// </summary>
        private void sc_ModeSet()
        {
            this.Cursor = Cursors.WaitCursor;
            this.Init_Edriver();
            this.Read_User_ini();
            this.Cursor = Cursors.Default;
        }

        private void xc_Exited(object sender, EventArgs e)
        {
            bl_mmv_opened = false;
        }


        /// <summary>
        /// invoke dll functions to do something in .Net Application, load dll from dictionary "lib", if that path cannot be built then it loads it from the startup dictionary
        /// </summary>
        /// <param name="lpFileName">file name</param>
        /// <param name="Namespace">name space</param>
        /// <param name="ClassName">class name</param>
        /// <param name="lpProcName">function name</param>
        /// <param name="ObjArray_Parameter">function parameter</param>
        /// <returns></returns>
        private object Invoke(string lpFileName, string Namespace, string ClassName, string lpProcName, object[] ObjArray_Parameter)
        {
            try
            {
                string str;
                try
                {
                    str = Path.Combine(GlobalPaths.LibFolderFullPath, lpFileName);


                }
                catch (Exception)
                {
                    str = Path.Combine(GlobalPaths.AppStartupFullPath, lpFileName);
                }

               

                // Assembly load failures and other exceptions except NullReferenceException reach
                // the caller's catch block.
                Assembly assemb = Assembly.LoadFrom(str);
                Type[] typeArray = assemb.GetTypes();
                foreach (Type type in typeArray)
                {
                    if ((type.Namespace == Namespace) && (type.Name == ClassName))
                    {
                        MethodInfo[] methodInfoArray = type.GetMethods();
                        MethodInfo methodInfo = type.GetMethod(lpProcName);
                        string str_tmp = "";
                        for (int i = 0; i < methodInfoArray.Length; i++)
                        {
                            str_tmp += methodInfoArray[i].ToString();
                        }
                        str_tmp = str_tmp.Trim();
                        if (methodInfo != null)
                        {

                            Object obj = Activator.CreateInstance(type);
                            // Callers cast the result to TWControl. If no matching type is found,
                            // the method returns a boxed 0, the cast fails and the caller's catch
                            // shows the error.
                            Object result = methodInfo.Invoke(obj, null);

                            return result;



                        }
                        else
                        {
                            MessageBox.Show(" Load DLL Error !");
                        }
                    }
                }

            }
            catch (NullReferenceException e)
            {
                MessageBox.Show(e.Message);

            }

            return 0;
        }


        #endregion Right Click Menu Setting

        #region eDriver
        /// <summary>
        /// Manual re-init from the Init button. It refreshes the connection text and title even if
        /// initialization failed, and counts devices only on success.
        /// </summary>
        private void Tsb_Init_Click(object sender, EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;
            int int_stat = 0;
            int_stat = this.Init_Edriver();
            this.ReadConnVersion();
            this.Read_User_ini();
            if ((int_stat == 1) && (bl_need_check_eui))
            {
                CheckDeviceNum();
            }
            this.Cursor = Cursors.Default;
        }
        /// <summary>
        /// Configures six driver modules in a fixed order, each only if the one before returned 1.
        /// The first failure shows its error and sets the connection label red. The return value is
        /// the status of the last step attempted.
        /// </summary>
        public int Init_Edriver()
        {
            string str = "";
            int num = 0;

            num = eDriver_IO.Cls_edriver_msa_dll.Edriver_MSA_Config(out this.ByteArr_Error, this.ByteArr_Error.Length);
            str = "eDriver_MSA_Config: ";
            ErrorcodeControl(str, num, ByteArr_Error);
            if (num == 1)
            {
                num = eDriver_IO.Cls_edriver_mem_dll.Edriver_Mem_Config(out this.ByteArr_Error, this.ByteArr_Error.Length);
                str = "eDriver_Mem_Config: ";
                ErrorcodeControl(str, num, ByteArr_Error);
                if (num == 1)
                {
                    num = eDriver_IO.Cls_edriver_security_dll.Edriver_Security_Config(out this.ByteArr_Error, this.ByteArr_Error.Length);
                    str = "eDriver_Security_Config";
                    ErrorcodeControl(str, num, ByteArr_Error);
                    if (num == 1)
                    {
                        num = eDriver_IO.Cls_edriver_module_setup_dll.Edriver_Module_Setup_Config(out this.ByteArr_Error, this.ByteArr_Error.Length);
                        str = "eDriver_Module_Setup_Config ";
                        ErrorcodeControl(str, num, ByteArr_Error);
                        if (num == 1)
                        {
                            num = eDriver_IO.Cls_eui.Eui_Config(out this.ByteArr_Error, this.ByteArr_Error.Length);
                            str = "eDriver_Eui_Config";
                            ErrorcodeControl(str, num, ByteArr_Error);
                            if (num == 1)
                            {
                                num = eDriver_IO.Cls_edriverdll.Edriver_Config(out this.ByteArr_Error, this.ByteArr_Error.Length);
                                str = "eDriver_Config: ";
                                ErrorcodeControl(str, num, ByteArr_Error);
                                if (num != 1)
                                {
                                    // If the final step's error text contains "match" in any case,
                                    // the application is asked to exit. Application.Exit returns,
                                    // so the label below is still set.
                                    if (ErrorMessage(ByteArr_Error).IndexOf("match", StringComparison.OrdinalIgnoreCase) != -1)
                                    {
                                        Application.Exit();
                                    }

                                    this.Tsl_Conn.Text = "No Connection / Init Error";
                                    this.Tsl_Conn.ForeColor = Color.Red;
                                }
                            }
                            else
                            {

                                this.Tsl_Conn.Text = "No Connection / Init Error";
                                this.Tsl_Conn.ForeColor = Color.Red;
                            }
                        }
                        else
                        {

                            this.Tsl_Conn.Text = "No Connection / Init Error";
                            this.Tsl_Conn.ForeColor = Color.Red;
                        }
                    }
                    else
                    {

                        this.Tsl_Conn.Text = "No Connection / Init Error";
                        this.Tsl_Conn.ForeColor = Color.Red;
                    }
                }
                else
                {

                    this.Tsl_Conn.Text = "No Connection / Init Error";
                    this.Tsl_Conn.ForeColor = Color.Red;
                }
            }
            else
            {

                this.Tsl_Conn.Text = "No Connection / Init Error";
                this.Tsl_Conn.ForeColor = Color.Red;
            }







            return num;
        }

        /// <summary>
        /// Reads the connection version after a successful init, then focuses the navigation bar.
        /// </summary>
        private void LoadInitData()
        {
            ReadConnVersion();//read USB version information; on failure the connection label shows the error.

            this.Ts_Navi.Focus();
        }

        /// <summary>
        /// Asks the driver for its connection version in a 50-byte buffer. Only bytes above 32 are
        /// kept, so spaces, control characters and zero padding are dropped: "V 1.2" followed by
        /// zeros becomes "V1.2".
        /// </summary>
        public void ReadConnVersion()
        {
            string str_return = "";
            byte[] ByteArr_Return = new byte[50];
            int int_stat = eDriver_IO.Cls_edriverdll.Edriver_Conn_Version(out ByteArr_Return, ByteArr_Return.Length, out ByteArr_Error, ByteArr_Error.Length);
            if (int_stat == 1)
            {
                for (int i = 0; i < ByteArr_Return.Length; i++)
                {
                    // The threshold is strict, so the space character (32) is dropped as well.
                    if (Convert.ToInt32(ByteArr_Return[i]) > 32)
                    {
                        str_return += Convert.ToChar(ByteArr_Return[i]).ToString();
                    }

                }
                this.Tsl_Conn.ForeColor = System.Drawing.Color.White;
                this.Tsl_Conn.Text = str_return;
            }
            else
            {
                str_return = ErrorMessage(ByteArr_Error);
                this.Tsl_Conn.ForeColor = System.Drawing.Color.Red;
                this.Tsl_Conn.Text = str_return;
            }

        }
        /// <summary>
        /// Check whether more than one EVB is connected to Computer.If not,the original address setting of MDIO or I2C is still kept.
        /// Otherwise, a dialog will show up to let user select the address when communicating to specific EVB
        /// </summary>
        private void CheckDeviceNum()
        {
            // Count of attached devices from Check_Device_Num. With one device, or none, nothing
            // is asked and the current addressing stays.
            int_device_num = Check_Device_Num();
            if (int_device_num > 1)
            {
                DialogResult result = MessageBox.Show(
               "Multiple USB Devices have been detected! Do you want to select?\r\nClick 'Ok' to select, Click 'Cancel' to skip, use default setting", "Multiple USB Devices",
               MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk);
                if (result == DialogResult.OK)
                {
                    Multiple_USB_Tool.Form1 mut = new Multiple_USB_Tool.Form1();
                    mut.AddressIsSet += new Multiple_USB_Tool.Form1.AddressIsSetEvent(mut_AddressIsSet);
                    // The selection window is shown modeless and kept on top. Its choice arrives
                    // later through the AddressIsSet event.
                    mut.Show();
                    mut.TopMost = true;

                }
            }
        }

        /// <summary>
        /// Stores only the chosen address; nothing else in the form reads it.
        /// </summary>
        void mut_AddressIsSet(int As)
        {
            int_selected_address = As;
        }

        /// <summary>
        /// Check the Device number connected.
        /// Return a value if no error happens during checking, otherwise return 0.
        /// </summary>
        /// <returns></returns>
        private int Check_Device_Num()
        {
            byte[] byteArr = new byte[1];
            int deviceNum = 0;
            int intStat = eDriver_IO.Cls_eui.Eui_Usb_Ini(out byteArr, byteArr.Length, out ByteArr_Error, ByteArr_Error.Length);
            ErrorcodeControl("Check Device Number: ", intStat, ByteArr_Error);
            if (intStat == 1)
            {
                deviceNum = Convert.ToInt32(byteArr[0]);
            }


            return deviceNum;
        }

       /// <summary>
       /// Sets the status progress bar directly. A value outside its Minimum and Maximum throws.
       /// </summary>
       private void SetTspValue(int value)
        {
            this.Tsp_Status.Value = value;
        }
        /// <summary>
        /// Adds the Dev and Port combo boxes and their labels to the status strip, but only when
        /// both MDIO settings are present.
        /// </summary>
        private void UseMDIOInterface()
        {
            if (this.Ts != null
                && this.str_port_setting != ""
                && this.str_dev_setting != "")
            {

                this.Tsc_Dev = new ToolStripComboBox();
                this.Tsc_Dev.AutoSize = false;
                this.Tsc_Dev.Size = new System.Drawing.Size(50, 21);
                this.Tsc_Dev.BackColor = Color.White;
                this.Tsc_Dev.ForeColor = Color.Black;
                this.Tsc_Dev.Font = new Font("Tahoma", 8.0f);
                this.Tsc_Dev.Overflow = ToolStripItemOverflow.AsNeeded;
                this.Tsc_Dev.Margin = new System.Windows.Forms.Padding(0, 1, 5, 2);
                this.Tsc_Dev.Alignment = ToolStripItemAlignment.Right;
                this.Tsc_Dev.DropDownStyle = ComboBoxStyle.DropDownList;
                // The designer puts 11 items in Ts, so index 11 follows them. Right-aligned items
                // are laid out from the right edge in collection order, so each combo is inserted
                // before its label and reads as "Port [ ] Dev [ ]" from left to right.
                this.Ts.Items.Insert(11, this.Tsc_Dev);


                ToolStripLabel Tsl_Dev = new ToolStripLabel();
                Tsl_Dev.AutoSize = true;
                Tsl_Dev.Text = "Dev";
                Tsl_Dev.ForeColor = Color.White;
                Tsl_Dev.Font = new Font("Tahoma", 8.0f);
                Tsl_Dev.Overflow = ToolStripItemOverflow.AsNeeded;
                Tsl_Dev.Margin = new System.Windows.Forms.Padding(5, 1, 0, 2);
                Tsl_Dev.Alignment = ToolStripItemAlignment.Right;
                this.Ts.Items.Insert(12, Tsl_Dev);




                this.Tsc_Port = new ToolStripComboBox();
                this.Tsc_Port.AutoSize = false;
                this.Tsc_Port.Size = new System.Drawing.Size(50, 21);
                this.Tsc_Port.BackColor = Color.White;
                this.Tsc_Port.ForeColor = Color.Black;
                this.Tsc_Port.Font = new Font("Tahoma", 8.0f);
                this.Tsc_Port.Overflow = ToolStripItemOverflow.AsNeeded;
                this.Tsc_Port.Margin = new System.Windows.Forms.Padding(0, 1, 5, 2);
                this.Tsc_Port.Alignment = ToolStripItemAlignment.Right;
                this.Tsc_Port.DropDownStyle = ComboBoxStyle.DropDownList;
                this.Ts.Items.Insert(13, this.Tsc_Port);


                ToolStripLabel Tsl_Port = new ToolStripLabel();
                Tsl_Port.AutoSize = true;
                Tsl_Port.Text = "Port";
                Tsl_Port.ForeColor = Color.White;
                Tsl_Port.Font = new Font("Tahoma", 8.0f);
                Tsl_Port.Overflow = ToolStripItemOverflow.AsNeeded;
                Tsl_Port.Margin = new System.Windows.Forms.Padding(5, 1, 0, 2);
                Tsl_Port.Alignment = ToolStripItemAlignment.Right;
                this.Ts.Items.Insert(14, Tsl_Port);


                // The range is decimal "min:max:default" and the items are upper-case hex. For
                // example, "0:31:31" gives "0" to "1F" with "1F" selected.
                string[] str_tmp = this.str_port_setting.Split(':');
                for (int i = Convert.ToInt32(str_tmp[0].Trim()); i < Convert.ToInt32(str_tmp[1].Trim()) + 1; i++)
                {
                    this.Tsc_Port.Items.Add(Convert.ToString(i, 16).ToUpper());

                }
                // The handler is attached before the default is selected. Selecting it fires the
                // handler, which sets int_port and, while global control is on, updates the comm
                // frame.
                this.Tsc_Port.SelectedIndexChanged += new EventHandler(Tsc_Port_SelectedIndexChanged);
                this.Tsc_Port.SelectedItem = Convert.ToString(Convert.ToInt32(str_tmp[2].Trim()), 16).ToUpper(); ;

                str_tmp = this.str_dev_setting.Split(':');
                for (int i = Convert.ToInt32(str_tmp[0].Trim()); i < Convert.ToInt32(str_tmp[1].Trim()) + 1; i++)
                {
                    this.Tsc_Dev.Items.Add(Convert.ToString(i, 16).ToUpper());
                }
                this.Tsc_Dev.SelectedIndexChanged += new EventHandler(Tsc_Dev_SelectedIndexChanged);
                this.Tsc_Dev.SelectedItem = Convert.ToString(Convert.ToInt32(str_tmp[2].Trim()), 16).ToUpper();


                // int_port and int_dev are set again here, so both are current when the comm frame
                // is built below.
                this.int_port = Convert.ToInt32(Tsc_Port.SelectedItem.ToString(), 16);
                this.int_dev = Convert.ToInt32(Tsc_Dev.SelectedItem.ToString(), 16);
                if (Bl_Global_Control)
                {
                    ModifyCommFrame();
                }

            }

        }

        /// <summary>
        /// Same pattern for I2C, with one combo box and its label inserted after the designer
        /// items. For example, "160:162:160" gives A0, A1, A2 with A0 selected, so int_i2c becomes
        /// 0xA0.
        /// </summary>
        private void UseI2CInterface()
        {
            if (this.Ts != null && str_i2c_setting != "")
            {
                this.Tsc_I2C = new ToolStripComboBox();
                this.Tsc_I2C.AutoSize = false;
                this.Tsc_I2C.Size = new System.Drawing.Size(50, 21);
                this.Tsc_I2C.BackColor = Color.White;
                this.Tsc_I2C.ForeColor = Color.Black;
                this.Tsc_I2C.Font = new Font("Tahoma", 8.0f);
                this.Tsc_I2C.Overflow = ToolStripItemOverflow.AsNeeded;
                this.Tsc_I2C.Margin = new System.Windows.Forms.Padding(0, 1, 5, 2);
                this.Tsc_I2C.DropDownStyle = ComboBoxStyle.DropDownList;
                this.Tsc_I2C.Alignment = ToolStripItemAlignment.Right;
                this.Ts.Items.Insert(11, this.Tsc_I2C);

                ToolStripLabel Tsl_I2C = new ToolStripLabel();
                Tsl_I2C.AutoSize = true;
                Tsl_I2C.Text = "I2C Addr";
                Tsl_I2C.ForeColor = Color.White;
                Tsl_I2C.Font = new Font("Tahoma", 8.0f);
                Tsl_I2C.Overflow = ToolStripItemOverflow.AsNeeded;
                Tsl_I2C.Margin = new System.Windows.Forms.Padding(5, 1, 0, 2);
                Tsl_I2C.Alignment = ToolStripItemAlignment.Right;
                this.Ts.Items.Insert(12, Tsl_I2C);



                string[] str_tmp = this.str_i2c_setting.Split(':');
                for (int i = Convert.ToInt32(str_tmp[0].Trim()); i < Convert.ToInt32(str_tmp[1].Trim()) + 1; i++)
                {
                    this.Tsc_I2C.Items.Add(Convert.ToString(i, 16).ToUpper());
                }
                this.Tsc_I2C.SelectedIndexChanged += new EventHandler(Tsc_I2C_SelectedIndexChanged);
                this.Tsc_I2C.SelectedItem = Convert.ToString(Convert.ToInt32(str_tmp[2].Trim()), 16).ToUpper();

                this.int_i2c = Convert.ToInt32(Tsc_I2C.SelectedItem.ToString(), 16); ;
                if (Bl_Global_Control)
                {
                    ModifyI2CAddr();
                }

            }
        }

        #endregion eDriver

        #region Action On StatusBar
        /// <summary>
        /// Both progress helpers step the bar toward a target, pumping window messages 5000 times
        /// per step. The wait grows with the bar's range, and other events can run during it.
        /// </summary>
        public void IsDoing(string name)
        {
            this.Cursor = Cursors.WaitCursor;
            this.Tsl_Status.Text = name + "...";
            // The bar stops at half its range. With the default Maximum of 100 it climbs from 0 to
            // 50 and stays there until IsDone.
            while (this.Tsp_Status.Value < (this.Tsp_Status.Maximum / 2))
            {
                this.Tsp_Status.Value++;
                for (int i = 0; i < 5000; i++)
                {
                    Application.DoEvents();
                }

            }

        }
        /// <summary>
        /// Sets the label and restores the cursor without touching the progress bar.
        /// </summary>
        public void IsPause(string name)
        {
            this.Cursor = Cursors.Default;
            this.Tsl_Status.Text = name;
        }
        /// <summary>
        /// Fills the bar to Maximum, then snaps it back to Minimum and shows "Ready".
        /// </summary>
        public void IsDone()
        {
            while (this.Tsp_Status.Value < this.Tsp_Status.Maximum)
            {
                this.Tsp_Status.Value++;
                for (int i = 0; i < 5000; i++)
                {
                    Application.DoEvents();
                }

            }
            this.Tsp_Status.Value = this.Tsp_Status.Minimum;
            this.Tsl_Status.Text = "Ready";
            this.Cursor = Cursors.Default;
        }
        #endregion Action On StatusBar


        #region Navigation panel - small button on navigation bar setting
       

        /// <summary>
        /// Walks all child controls recursively and hooks MouseHover to bring the main window to
        /// the front.
        /// </summary>
        private void ControlActivate(Control sender)
        {

            foreach (Control cs in sender.Controls)
            {
                cs.MouseHover += new EventHandler(inside_control_MouseHover);
                if (cs.Controls != null)
                {
                    ControlActivate(cs);
                }
            }
        }
        private void inside_control_MouseHover(object sender, EventArgs e)
        {
            this.Activate();
        }
        /// <summary>
        /// On release, the arrow image matches the state: the right arrow while the pane is hidden,
        /// the left arrow while it is displayed.
        /// </summary>
        private void Tsb_L_R_MouseUp(object sender, MouseEventArgs e)
        {
            if (Tsb_L_R.Name == "Hide")
            {
                Tsb_L_R.Image = Transceiver_Workbench_Customer.Properties.Resources.right;
                Tsb_L_R.BackColor = System.Drawing.Color.SteelBlue;

            }
            else
            {
                Tsb_L_R.Image = Transceiver_Workbench_Customer.Properties.Resources.left;
                Tsb_L_R.BackColor = System.Drawing.Color.SteelBlue;

            }
        }

        private void Tsb_L_R_MouseDown(object sender, MouseEventArgs e)
        {
        }

        private void Tsb_L_R_MouseLeave(object sender, EventArgs e)
        {
        }

        private void Tsb_L_R_MouseHover(object sender, EventArgs e)
        {
            this.Activate();
        }

        /// <summary>
        /// The button's Name is the state: "Hide" means the pane is hidden, so a click displays it,
        /// and the other way round.
        /// </summary>
        private void Tsb_L_R_Click(object sender, EventArgs e)
        {



            if (Tsb_L_R.Name == "Hide")
            {
                this.DisplayNavi();
            }
            else
            {
                this.HideNavi();
            }
            this.Focus();
        }
        #endregion Navigation panel - small button on navigation bar setting

        #region Error Code
        /// <summary>
        /// A status of 1 means success, and any other value shows the decoded error text.
        /// </summary>
        private void ErrorcodeControl(string message, int i, byte[] error)
        {
            if (i != 1)
            {
                MessageBox.Show(message + " " + ErrorMessage(error), "Message", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
            }
        }
        /// <summary>
        /// Each byte becomes one character by its code point, so bytes above 127 map to Latin-1
        /// characters. The loop stops after appending the first zero byte, and two spaces are added
        /// to the end.
        /// </summary>
        private string ErrorMessage(byte[] error)
        {
            string str = "";
            for (int i = 0; i < error.Length; i++)
            {
                str += char.ConvertFromUtf32(Convert.ToInt32(error[i].ToString()));
                if (str[i] == '\0')
                {
                    break;
                }
            }
            str += "  ";
            return str;
        }
        #endregion  error code

        #region Loading Status
        /// <summary>
        /// Same progress behavior as IsDoing and IsDone. The loaders and the TWControl events use
        /// these lowercase-d versions.
        /// </summary>
        public void Isdoing(string text)
        {
            this.Cursor = Cursors.WaitCursor;
            this.Tsl_Status.Text = text + "...";
            while (this.Tsp_Status.Value < (this.Tsp_Status.Maximum / 2))
            {
                this.Tsp_Status.Value++;
                for (int i = 0; i < 5000; i++)
                {
                    Application.DoEvents();
                }

            }

        }
        /// <summary>
        /// Completes the bar, resets it to Minimum, shows "Ready" and restores the cursor. Every
        /// Isdoing call in this form is followed by a call here.
        /// </summary>
        public void Isdone()
        {

            while (this.Tsp_Status.Value < this.Tsp_Status.Maximum)
            {
                this.Tsp_Status.Value++;
                for (int i = 0; i < 5000; i++)
                {
                    Application.DoEvents();
                }

            }
            this.Tsp_Status.Value = this.Tsp_Status.Minimum;
            this.Tsl_Status.Text = "Ready";
            this.Cursor = Cursors.Default;
        }
        #endregion Loading Status

        #region Windows Form Designer generated code

        /// <summary>
        /// Container for designer components; here it owns RightClickMenu.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Bottom status strip. Its 11 designer items fix the insertion index of 11 that the
        /// Use*Interface methods rely on.
        /// </summary>
        public System.Windows.Forms.ToolStrip Ts;
        public System.Windows.Forms.ToolStripProgressBar Tsp_Status;
        public System.Windows.Forms.ToolStripLabel Tsl_Status;
        public System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        /// <summary>
        /// Connection label: white version text on success, red error text on failure.
        /// </summary>
        public System.Windows.Forms.ToolStripLabel Tsl_Conn;
        public System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        public System.Windows.Forms.ToolStripLabel Tsl_Product;
        public System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripLabel Tsl_Interface;
        public System.Windows.Forms.ToolStripButton Tsb_Refresh;
        public System.Windows.Forms.ToolStrip Ts_Navi;
        /// <summary>
        /// Toggle for the navigation pane. Its Name property holds the "Hide"/"Display" state that
        /// several handlers test.
        /// </summary>
        public System.Windows.Forms.ToolStripButton Tsb_L_R;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripButton Tsb_Navi;
        /// <summary>
        /// Docking surface that holds every hosted form. Its right-click menu is RightClickMenu.
        /// </summary>
        public WeifenLuo.WinFormsUI.Docking.DockPanel dockPanel1;
        public System.Windows.Forms.ToolStripButton Tsb_Init;
        public System.Windows.Forms.ContextMenuStrip RightClickMenu;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;

        /// <summary>
        /// Standard designer dispose: disposes the component container, then the base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer-built layout. The dock panel, navigation bar and status strip are added in that
        /// order; Windows Forms docks controls in reverse z-order, so the Fill panel takes the
        /// space left after the bottom strip and the 25-pixel left bar.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            WeifenLuo.WinFormsUI.Docking.DockPanelSkin dockPanelSkin1 = new WeifenLuo.WinFormsUI.Docking.DockPanelSkin();
            WeifenLuo.WinFormsUI.Docking.AutoHideStripSkin autoHideStripSkin1 = new WeifenLuo.WinFormsUI.Docking.AutoHideStripSkin();
            WeifenLuo.WinFormsUI.Docking.DockPanelGradient dockPanelGradient1 = new WeifenLuo.WinFormsUI.Docking.DockPanelGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient1 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            WeifenLuo.WinFormsUI.Docking.DockPaneStripSkin dockPaneStripSkin1 = new WeifenLuo.WinFormsUI.Docking.DockPaneStripSkin();
            WeifenLuo.WinFormsUI.Docking.DockPaneStripGradient dockPaneStripGradient1 = new WeifenLuo.WinFormsUI.Docking.DockPaneStripGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient2 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            WeifenLuo.WinFormsUI.Docking.DockPanelGradient dockPanelGradient2 = new WeifenLuo.WinFormsUI.Docking.DockPanelGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient3 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            WeifenLuo.WinFormsUI.Docking.DockPaneStripToolWindowGradient dockPaneStripToolWindowGradient1 = new WeifenLuo.WinFormsUI.Docking.DockPaneStripToolWindowGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient4 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient5 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            WeifenLuo.WinFormsUI.Docking.DockPanelGradient dockPanelGradient3 = new WeifenLuo.WinFormsUI.Docking.DockPanelGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient6 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient7 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            this.Ts = new System.Windows.Forms.ToolStrip();
            this.Tsp_Status = new System.Windows.Forms.ToolStripProgressBar();
            this.Tsl_Status = new System.Windows.Forms.ToolStripLabel();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.Tsl_Conn = new System.Windows.Forms.ToolStripLabel();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.Tsl_Product = new System.Windows.Forms.ToolStripLabel();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.Tsl_Interface = new System.Windows.Forms.ToolStripLabel();
            this.Tsb_Refresh = new System.Windows.Forms.ToolStripButton();
            this.Tsb_Init = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.Ts_Navi = new System.Windows.Forms.ToolStrip();
            this.Tsb_L_R = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.Tsb_Navi = new System.Windows.Forms.ToolStripButton();
            this.RightClickMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.dockPanel1 = new WeifenLuo.WinFormsUI.Docking.DockPanel();
            this.Ts.SuspendLayout();
            this.Ts_Navi.SuspendLayout();
            this.SuspendLayout();
            // 
            // Ts
            // 
            this.Ts.BackColor = System.Drawing.Color.SteelBlue;
            this.Ts.CanOverflow = false;
            this.Ts.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.Ts.Font = new System.Drawing.Font("Tahoma", 7F);
            this.Ts.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Tsp_Status,
            this.Tsl_Status,
            this.toolStripSeparator1,
            this.Tsl_Conn,
            this.toolStripSeparator2,
            this.Tsl_Product,
            this.toolStripSeparator3,
            this.Tsl_Interface,
            this.Tsb_Refresh,
            this.Tsb_Init,
            this.toolStripSeparator5});
            this.Ts.Location = new System.Drawing.Point(0, 706);
            this.Ts.Name = "Ts";
            this.Ts.Size = new System.Drawing.Size(1192, 25);
            this.Ts.TabIndex = 3;
            this.Ts.Text = "toolStrip1";
            // 
            // Tsp_Status
            // 
            this.Tsp_Status.AutoSize = false;
            this.Tsp_Status.Name = "Tsp_Status";
            this.Tsp_Status.Size = new System.Drawing.Size(100, 15);
            // 
            // Tsl_Status
            // 
            this.Tsl_Status.AutoSize = false;
            this.Tsl_Status.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Tsl_Status.ForeColor = System.Drawing.Color.White;
            this.Tsl_Status.Name = "Tsl_Status";
            this.Tsl_Status.Size = new System.Drawing.Size(75, 22);
            this.Tsl_Status.Text = "Ready";
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // Tsl_Conn
            // 
            this.Tsl_Conn.AutoSize = false;
            this.Tsl_Conn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Tsl_Conn.ForeColor = System.Drawing.Color.Red;
            this.Tsl_Conn.Name = "Tsl_Conn";
            this.Tsl_Conn.Size = new System.Drawing.Size(250, 22);
            this.Tsl_Conn.Text = "No Connection";
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // Tsl_Product
            // 
            this.Tsl_Product.AutoSize = false;
            this.Tsl_Product.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Tsl_Product.ForeColor = System.Drawing.Color.White;
            this.Tsl_Product.Name = "Tsl_Product";
            this.Tsl_Product.Size = new System.Drawing.Size(110, 22);
            this.Tsl_Product.Text = "Product";
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 25);
            // 
            // Tsl_Interface
            // 
            this.Tsl_Interface.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Tsl_Interface.ForeColor = System.Drawing.Color.White;
            this.Tsl_Interface.Margin = new System.Windows.Forms.Padding(15, 1, 10, 2);
            this.Tsl_Interface.Name = "Tsl_Interface";
            this.Tsl_Interface.Size = new System.Drawing.Size(89, 22);
            this.Tsl_Interface.Text = "Module Interface";
            this.Tsl_Interface.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // Tsb_Refresh
            // 
            this.Tsb_Refresh.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.Tsb_Refresh.AutoSize = false;
            this.Tsb_Refresh.BackColor = System.Drawing.Color.White;
            this.Tsb_Refresh.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.Tsb_Refresh.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Tsb_Refresh.ForeColor = System.Drawing.Color.Black;
            this.Tsb_Refresh.Image = ((System.Drawing.Image)(resources.GetObject("Tsb_Refresh.Image")));
            this.Tsb_Refresh.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.Tsb_Refresh.Margin = new System.Windows.Forms.Padding(5, 1, 10, 2);
            this.Tsb_Refresh.Name = "Tsb_Refresh";
            this.Tsb_Refresh.Size = new System.Drawing.Size(85, 20);
            this.Tsb_Refresh.Text = "Refresh All";
            this.Tsb_Refresh.TextDirection = System.Windows.Forms.ToolStripTextDirection.Horizontal;
            this.Tsb_Refresh.Visible = false;
            // 
            // Tsb_Init
            // 
            this.Tsb_Init.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.Tsb_Init.AutoSize = false;
            this.Tsb_Init.AutoToolTip = false;
            this.Tsb_Init.BackColor = System.Drawing.Color.White;
            this.Tsb_Init.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.Tsb_Init.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Tsb_Init.ForeColor = System.Drawing.Color.Black;
            this.Tsb_Init.Image = ((System.Drawing.Image)(resources.GetObject("Tsb_Init.Image")));
            this.Tsb_Init.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.Tsb_Init.Margin = new System.Windows.Forms.Padding(0, 1, 10, 2);
            this.Tsb_Init.Name = "Tsb_Init";
            this.Tsb_Init.Size = new System.Drawing.Size(40, 20);
            this.Tsb_Init.Text = "Init";
            this.Tsb_Init.TextDirection = System.Windows.Forms.ToolStripTextDirection.Horizontal;
            this.Tsb_Init.Click += new System.EventHandler(this.Tsb_Init_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(6, 25);
            // 
            // Ts_Navi
            // 
            this.Ts_Navi.AutoSize = false;
            this.Ts_Navi.BackColor = System.Drawing.Color.SteelBlue;
            this.Ts_Navi.Dock = System.Windows.Forms.DockStyle.Left;
            this.Ts_Navi.Font = new System.Drawing.Font("Tahoma", 7F);
            this.Ts_Navi.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.Ts_Navi.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Tsb_L_R,
            this.toolStripSeparator4,
            this.Tsb_Navi});
            this.Ts_Navi.Location = new System.Drawing.Point(0, 0);
            this.Ts_Navi.Name = "Ts_Navi";
            this.Ts_Navi.Size = new System.Drawing.Size(25, 706);
            this.Ts_Navi.TabIndex = 17;
            this.Ts_Navi.Text = "toolStrip1";
            // 
            // Tsb_L_R
            // 
            this.Tsb_L_R.AutoSize = false;
            this.Tsb_L_R.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.Tsb_L_R.Image = Transceiver_Workbench_Customer.Properties.Resources.right;
            this.Tsb_L_R.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.Tsb_L_R.Name = "Tsb_L_R";
            this.Tsb_L_R.Size = new System.Drawing.Size(30, 18);
            this.Tsb_L_R.Text = "toolStripButton3";
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(23, 6);
            // 
            // Tsb_Navi
            // 
            this.Tsb_Navi.AutoSize = false;
            this.Tsb_Navi.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.Tsb_Navi.Font = new System.Drawing.Font("Tahoma", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Tsb_Navi.ForeColor = System.Drawing.Color.White;
            this.Tsb_Navi.Image = ((System.Drawing.Image)(resources.GetObject("Tsb_Navi.Image")));
            this.Tsb_Navi.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.Tsb_Navi.Name = "Tsb_Navi";
            this.Tsb_Navi.Size = new System.Drawing.Size(28, 170);
            this.Tsb_Navi.Text = "Navigation Pane";
            this.Tsb_Navi.TextDirection = System.Windows.Forms.ToolStripTextDirection.Vertical270;
            // 
            // RightClickMenu
            // 
            this.RightClickMenu.Name = "RightClickMenu";
            this.RightClickMenu.Size = new System.Drawing.Size(61, 4);
            // 
            // dockPanel1
            // 
            this.dockPanel1.ActiveAutoHideContent = null;
            this.dockPanel1.BackColor = System.Drawing.Color.SteelBlue;
            this.dockPanel1.BackgroundImage = Transceiver_Workbench_Customer.Properties.Resources.Finisar_wallpaper2_1280x800;
            this.dockPanel1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.dockPanel1.ContextMenuStrip = this.RightClickMenu;
            this.dockPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dockPanel1.DockBackColor = System.Drawing.Color.Transparent;
            this.dockPanel1.Location = new System.Drawing.Point(25, 0);
            this.dockPanel1.Name = "dockPanel1";
            this.dockPanel1.Size = new System.Drawing.Size(1167, 706);
            dockPanelGradient1.EndColor = System.Drawing.SystemColors.ControlLight;
            dockPanelGradient1.StartColor = System.Drawing.SystemColors.ControlLight;
            autoHideStripSkin1.DockStripGradient = dockPanelGradient1;
            tabGradient1.EndColor = System.Drawing.SystemColors.Control;
            tabGradient1.StartColor = System.Drawing.SystemColors.Control;
            tabGradient1.TextColor = System.Drawing.SystemColors.ControlDarkDark;
            autoHideStripSkin1.TabGradient = tabGradient1;
            autoHideStripSkin1.TextFont = new System.Drawing.Font("Tahoma", 8.25F);
            dockPanelSkin1.AutoHideStripSkin = autoHideStripSkin1;
            tabGradient2.EndColor = System.Drawing.SystemColors.ControlLightLight;
            tabGradient2.StartColor = System.Drawing.SystemColors.ControlLightLight;
            tabGradient2.TextColor = System.Drawing.SystemColors.ControlText;
            dockPaneStripGradient1.ActiveTabGradient = tabGradient2;
            dockPanelGradient2.EndColor = System.Drawing.SystemColors.Control;
            dockPanelGradient2.StartColor = System.Drawing.SystemColors.Control;
            dockPaneStripGradient1.DockStripGradient = dockPanelGradient2;
            tabGradient3.EndColor = System.Drawing.SystemColors.ControlLight;
            tabGradient3.StartColor = System.Drawing.SystemColors.ControlLight;
            tabGradient3.TextColor = System.Drawing.SystemColors.ControlText;
            dockPaneStripGradient1.InactiveTabGradient = tabGradient3;
            dockPaneStripSkin1.DocumentGradient = dockPaneStripGradient1;
            dockPaneStripSkin1.TextFont = new System.Drawing.Font("Tahoma", 8.25F);
            tabGradient4.EndColor = System.Drawing.SystemColors.ActiveCaption;
            tabGradient4.LinearGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            tabGradient4.StartColor = System.Drawing.SystemColors.GradientActiveCaption;
            tabGradient4.TextColor = System.Drawing.SystemColors.ActiveCaptionText;
            dockPaneStripToolWindowGradient1.ActiveCaptionGradient = tabGradient4;
            tabGradient5.EndColor = System.Drawing.SystemColors.Control;
            tabGradient5.StartColor = System.Drawing.SystemColors.Control;
            tabGradient5.TextColor = System.Drawing.SystemColors.ControlText;
            dockPaneStripToolWindowGradient1.ActiveTabGradient = tabGradient5;
            dockPanelGradient3.EndColor = System.Drawing.SystemColors.ControlLight;
            dockPanelGradient3.StartColor = System.Drawing.SystemColors.ControlLight;
            dockPaneStripToolWindowGradient1.DockStripGradient = dockPanelGradient3;
            tabGradient6.EndColor = System.Drawing.SystemColors.InactiveCaption;
            tabGradient6.LinearGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            tabGradient6.StartColor = System.Drawing.SystemColors.GradientInactiveCaption;
            tabGradient6.TextColor = System.Drawing.SystemColors.InactiveCaptionText;
            dockPaneStripToolWindowGradient1.InactiveCaptionGradient = tabGradient6;
            tabGradient7.EndColor = System.Drawing.Color.Transparent;
            tabGradient7.StartColor = System.Drawing.Color.Transparent;
            tabGradient7.TextColor = System.Drawing.SystemColors.ControlDarkDark;
            dockPaneStripToolWindowGradient1.InactiveTabGradient = tabGradient7;
            dockPaneStripSkin1.ToolWindowGradient = dockPaneStripToolWindowGradient1;
            dockPanelSkin1.DockPaneStripSkin = dockPaneStripSkin1;
            this.dockPanel1.Theme = new DockPanelTheme(dockPanelSkin1);
            this.dockPanel1.TabIndex = 20;
            // 
            // MainForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(1192, 731);
            this.Controls.Add(this.dockPanel1);
            this.Controls.Add(this.Ts_Navi);
            this.Controls.Add(this.Ts);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.IsMdiContainer = true;
            this.Name = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Transceiver Workbench Eng";
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.Ts.ResumeLayout(false);
            this.Ts.PerformLayout();
            this.Ts_Navi.ResumeLayout(false);
            this.Ts_Navi.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion


    }
}
