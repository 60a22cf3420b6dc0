/*
 * Builds an always-on-top, borderless side pane that shows product and version information,
 * host-connection settings and a column of function buttons. NavigationPane_Load lays the controls
 * out from top to bottom. It reads the product XML and the navigation ini, then wires the menu.
 * RefreshInfo runs each time the pane becomes visible and on Refresh; it reads the XML again and
 * refills settings, versions and module registers through the eDriver DLL wrappers. Changing the
 * host connection rewrites the eDriver config file and re-initialises the driver through
 * MainFrm_Navi. Button clicks and hovers are passed on through the public events.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;
using System.Management;
using System.IO;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Runtime.InteropServices;
using eDriver_IO;
using Simulation_Configuration;
using Utility;

namespace Transceiver_Workbench_Customer
{
    public class NavigationPane : Form
    {
        #region Variables

        /// <summary>
        /// Owning main form. Load reads int_comm_frame from it without a null check, so it must be
        /// assigned before the pane is first shown.
        /// </summary>
        public MainForm MainFrm_Navi = null;

        private MenuStrip Ms = new MenuStrip();
        private PictureBox Pb_Logo = new PictureBox();
        private GroupBox Grb_Product_Info = new GroupBox();
        private GroupBox Grb_TW_Version_Info = new GroupBox();
        private Label[] Lb_Product_Info = null;
        private Label[] Lb_TW_Version_Info = null;
        private Button Bt_Refresh_Navi = new Button();
        private GroupBox Grb_Setting = new GroupBox();
        private ComboBox[] Cmb_Setting = null;
        private Button[] Bt_Control_Buttons = null;
        private Button Bt_Save_Restart = new Button();
        /// <summary>
        /// Raw product list from the navigation XML. Entries are separated by '#' and each entry's
        /// fields by "///". GetModuleInfo reads it.
        /// </summary>
        private string Str_Pro_Info = "";
        /// <summary>
        /// Host-connection value as last read from the config file by GetSetting. The rewrite
        /// handlers search for "= " plus this text and replace it.
        /// </summary>
        private string Str_Connection = "";
        /// <summary>
        /// Comma-joined product names built by ReadInfoConfig; LoadInfo makes one label row per
        /// name.
        /// </summary>
        private string Str_Product_Name = "";

        /// <summary>
        /// When true, GetModuleInfo sends Int_Comm_Frame instead of the comm frame parsed from the
        /// XML.
        /// </summary>
        public bool bl_use_global_comm_frame = false;
        public int Int_Comm_Frame = 0;
        public int Int_I2C = 0xA0;
        public bool bl_use_global_i2c = false;

        /// <summary>
        /// Receives the module-info bytes from Edriver_Msa_Module_Info. GetModuleInfo sizes it
        /// before the call.
        /// </summary>
        private byte[] ByteArr_Mod_Info = null;
        private byte[] ByteArr_Eui_Version = null;
        private byte[] ByteArr_Con_Version = null;
        /// <summary>
        /// Shared 200-byte buffer that the DLL calls fill with error text; ErrorMessage turns it
        /// into a string.
        /// </summary>
        private byte[] ByteArr_Error = new byte[200];
        /// <summary>
        /// Height applied in Load and by the Np_Height setter; zero leaves the form's current
        /// height.
        /// </summary>
        private int int_height = 200;

        private System.ComponentModel.IContainer components = null;

        #endregion

        /// <summary>
        /// Sets up the pane as a topmost form. Whenever it becomes visible its information is
        /// refreshed, closing it can trigger a GUI restart, and hovering over it activates it.
        /// </summary>
        public NavigationPane()
        {
            InitializeComponent();

            TopMost = true;
            this.DoubleBuffered = true;
            this.ResizeRedraw = true;
            this.VisibleChanged += new EventHandler(NavigationPane_VisibleChanged);
            this.FormClosed += new FormClosedEventHandler(NavigationPane_FormClosed);
            this.MouseHover += new EventHandler(NavigationPane_MouseHover);
        }

        /// <summary>
        /// Activates the pane when the pointer rests on it, so it takes focus without a click.
        /// </summary>
        private void NavigationPane_MouseHover(object sender, EventArgs e)
        {
            this.Activate();
        }

        /// <summary>
        /// Closing the pane is how a requested restart happens. ie_LoadFolder sets Bl_Restart and
        /// then closes the pane. The flag is cleared after Restart so a later close does not
        /// restart again.
        /// </summary>
        private void NavigationPane_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (MainFrm_Navi.Bl_Restart == true)//是否自动重启GUI
            {
                MainFrm_Navi.Restart();
                MainFrm_Navi.Bl_Restart = false;
            }
        }

        /// <summary>
        /// Each time the pane is shown, module, version and setting data are read again, so the
        /// display matches the current hardware and config.
        /// </summary>
        private void NavigationPane_VisibleChanged(object sender, EventArgs e)
        {
            if (this.Visible == true)
            {
                this.RefreshInfo();
            }

        }

        #region page contrl load

        /// <summary>
        /// Stacks the controls vertically, placing each one at the Bottom of the one above. Each
        /// group is filled before the next group is placed, because LoadInfo and the other loaders
        /// resize their group's Height. LoadSetting must run before Read_Navi_Config_ini, which
        /// writes into the Cmb_Setting array that LoadSetting creates.
        /// </summary>
        private void NavigationPane_Load(object sender, EventArgs e)
        {
            this.Width = 150;

            if (int_height != 0)
            {
                this.Height = int_height;
            }

            // The main form's comm frame is only used by GetModuleInfo when
            // bl_use_global_comm_frame is set.
            this.Int_Comm_Frame = this.MainFrm_Navi.int_comm_frame;

            Ms.Height = 25;
            Ms.BackColor = System.Drawing.Color.SteelBlue;
            Ms.Location = new Point(0, 0);
            this.Controls.Add(Ms);

            // Sized from the starting width of 150. Because of the left/right anchor it stretches
            // when Read_Navi_Config_ini later sets Width from the ini.
            Pb_Logo.Size = new Size(this.Width - 10, 40);
            Pb_Logo.Image = Properties.Resources.fnsrlogo;
            Pb_Logo.Location = new Point(5, Ms.Bottom);
            Pb_Logo.SizeMode = PictureBoxSizeMode.CenterImage;
            this.Controls.Add(Pb_Logo);
            Pb_Logo.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;

            Grb_Product_Info.Size = new Size(this.Width - 10, 100);
            Grb_Product_Info.Text = "Product Info";
            Grb_Product_Info.Font = new Font("Tahoma", 8F, FontStyle.Bold);
            Grb_Product_Info.BackColor = Color.White;
            Grb_Product_Info.ForeColor = Color.Black;
            Grb_Product_Info.Location = new Point(5, Pb_Logo.Bottom);
            this.Controls.Add(Grb_Product_Info);
            Grb_Product_Info.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;
            // Fills Str_Product_Name, which LoadInfo on the next line turns into label rows; if
            // the XML read fails the group keeps no rows.
            ReadInfoConfig();//Read the config for product infomation
            LoadInfo();//Load Product Infomation

            Grb_TW_Version_Info.Size = new Size(this.Width - 10, 100);
            Grb_TW_Version_Info.Text = "TW_Version Info";
            Grb_TW_Version_Info.Font = new Font("Tahoma", 8F, FontStyle.Bold);
            Grb_TW_Version_Info.BackColor = Color.White;
            Grb_TW_Version_Info.ForeColor = Color.Black;
            Grb_TW_Version_Info.Location = new Point(5, Grb_Product_Info.Bottom);
            this.Controls.Add(Grb_TW_Version_Info);
            Grb_TW_Version_Info.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;
            LoadTWVersionInfo();

            Bt_Refresh_Navi.Text = "Refresh";
            Bt_Refresh_Navi.Font = new Font("Tahoma", 8F);
            Bt_Refresh_Navi.BackColor = Color.White;
            Bt_Refresh_Navi.Size = new Size(100, 22);
            Bt_Refresh_Navi.Location = new Point(92, Grb_TW_Version_Info.Bottom + 2);
            this.Controls.Add(Bt_Refresh_Navi);
            Bt_Refresh_Navi.Click += new EventHandler(Bt_Refresh_Navi_Click);

            Grb_Setting.Size = new Size(this.Width - 10, 100);
            Grb_Setting.Text = "Setting";
            Grb_Setting.Font = new Font("Tahoma", 8F, FontStyle.Bold);
            Grb_Setting.BackColor = Color.White;
            Grb_Setting.ForeColor = Color.Black;
            Grb_Setting.Location = new Point(5, Bt_Refresh_Navi.Bottom);
            this.Controls.Add(Grb_Setting);
            Grb_Setting.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;
            LoadSetting();

            // Sets the final form width, can replace the host-connection choices, and adds the
            // function buttons docked to the bottom edge.
            Read_Navi_Config_ini();

            //创建菜单
            LoadMenuFunctions();

            // Runs last so that every control created above, including the function buttons, gets
            // the hover-to-activate handler.
            ControlActivate(this);
        }

        /// <summary>
        /// Builds the File, Tool and About menu entries, each 50 by 25 pixels with white text on
        /// the steel-blue strip.
        /// </summary>
        private void LoadMenuFunctions()
        {
            //新建项
            ToolStripMenuItem tsm1 = new ToolStripMenuItem("File");
            Ms.Items.Add(tsm1);
            tsm1.DropDownItems.Add("Import and Export");
            tsm1.AutoSize = false;
            tsm1.Size = new Size(50, 25);
            tsm1.Font = new Font("Tahoma", 8F);
            tsm1.ForeColor = Color.White;
            tsm1.DropDownItems[0].Click += new EventHandler(Menu_ImportExport_Click);


            ToolStripMenuItem tsm2 = new ToolStripMenuItem("Tool");
            tsm2.DropDownItems.Add("Multiple USB Tool");
            Ms.Items.Add(tsm2);
            tsm2.AutoSize = false;
            tsm2.Size = new Size(50, 25);
            tsm2.Font = new Font("Tahoma", 8F);
            tsm2.ForeColor = Color.White;
            tsm2.DropDownItems[0].Click += new EventHandler(Menu_Tool_MultiUSB_Click);


            // About is added as a plain item after File and Tool, which is why it is addressed as
            // Items[2] below.
            this.Ms.Items.Add("&About");
            this.Ms.Items[2].AutoSize = false;
            this.Ms.Items[2].Size = new Size(50, 25);
            this.Ms.Items[2].Font = new Font("Tahoma", 8F);
            this.Ms.Items[2].ForeColor = Color.White;
            this.Ms.Items[2].Click += new EventHandler(Menu_About_Click);
        }

        /// <summary>
        /// Opens the import/export tool on top and hides the pane. The tool's LoadFolder event
        /// leads to ie_LoadFolder, which can restart the GUI.
        /// </summary>
        private void Menu_ImportExport_Click(object sender, EventArgs e)
        {
            Import_Export_Tool.Form1 Form_ImExport = new Import_Export_Tool.Form1();
            Form_ImExport.Show();
            Form_ImExport.TopMost = true;
            Form_ImExport.LoadFolder += new Import_Export_Tool.Form1.LoadFolderEvent(ie_LoadFolder);
            if (MainFrm_Navi != null)
            {
                MainFrm_Navi.HideNavi();
            }
        }

        /// <summary>
        /// Opens the multiple-USB tool. Its AddressIsSet event passes the chosen I2C address to
        /// mu_AddressIsSet.
        /// </summary>
        private void Menu_Tool_MultiUSB_Click(object sender, EventArgs e)
        {
            Multiple_USB_Tool.Form1 Form_MultiUSB = new Multiple_USB_Tool.Form1();
            Form_MultiUSB.AddressIsSet += new Multiple_USB_Tool.Form1.AddressIsSetEvent(mu_AddressIsSet);
            Form_MultiUSB.Show();
            Form_MultiUSB.TopMost = true;
            if (MainFrm_Navi != null)
            {
                MainFrm_Navi.HideNavi();
            }
        }

        /// <summary>
        /// Posts the new I2C address to the top-level window titled "MSA". The struct carries the
        /// address in param1, zero in param2 and a type of 1. FindWindow returns zero when no such
        /// window exists.
        /// </summary>
        private void mu_AddressIsSet(int As)
        {
            //Update the Address of I2C
            ParamTransfer param;
            param.param1 = As;
            param.param2 = 0;
            param.type = 1;
            IntPtr mi = (IntPtr)FindWindow(null, "MSA");
            int a = PostMessage(int.Parse(mi.ToString()), WM_COPYDATA, 0, ref param);
        }

        /// <summary>
        /// Opens the records/repeat tool and links its record and repeat modes to the main form.
        /// When the tool closes, the main form is activated again.
        /// </summary>
        private void Menu_Tool_Records_Click(object sender, EventArgs e)
        {
            Records_Repeat_Tool.Form1 Form_RecRep = new Records_Repeat_Tool.Form1();
            Form_RecRep.Show();
            Form_RecRep.SetRecordMode += new Records_Repeat_Tool.Form1.RecordEvent(rrt_SetRecordMode);
            Form_RecRep.SetRepeatMode += new Records_Repeat_Tool.Form1.RepeatEvent(rrt_SetRepeatMode);
            Form_RecRep.FormClosed += new FormClosedEventHandler(rrt_FormClosed);
            if (MainFrm_Navi != null)
            {
                MainFrm_Navi.HideNavi();
            }
        }

        private void Menu_About_Click(object sender, EventArgs e)
        {
            About Form_About = new About();
            Form_About.Show();
            if (MainFrm_Navi != null)
            {
                MainFrm_Navi.HideNavi();
            }
        }

        /// <summary>
        /// If the user chooses OK, the restart flag is set and the pane is closed;
        /// NavigationPane_FormClosed then performs the restart. Cancel leaves the restart to the
        /// user.
        /// </summary>
        private void ie_LoadFolder()
        {
            if (MessageBox.Show("Load succeed!\r\nPlease restart GUI to apply new setting!\r\nClick 'OK' to auto-restart, Click 'Cancel' to restart later manually.",
                        "Information", MessageBoxButtons.OKCancel, MessageBoxIcon.Information) == DialogResult.OK)
            {
                MainFrm_Navi.Bl_Restart = true;
                this.Close();
            }
        }

        /// <summary>
        /// This method and the rrt_Is* methods after it pass a status to the main form's status
        /// display, and do nothing when no main form is attached.
        /// </summary>
        private void rrt_IsDone()
        {
            if (MainFrm_Navi != null)
            {
                this.MainFrm_Navi.IsDone();
            }
        }

        private void rrt_IsSaving()
        {
            if (MainFrm_Navi != null)
            {
                this.MainFrm_Navi.IsDoing("Saving");
            }
        }

        private void rrt_IsPause()
        {
            if (MainFrm_Navi != null)
            {
                this.MainFrm_Navi.IsPause("Pause");
            }
        }

        private void rrt_IsRunning()
        {
            if (MainFrm_Navi != null)
            {
                this.MainFrm_Navi.IsDoing("Runing");
            }
        }

        private void rrt_SetRepeatMode(bool value)
        {
            this.MainFrm_Navi.Bl_Is_Repeating = value;
        }

        private void rrt_IsLoading()
        {
            if (MainFrm_Navi != null)
            {
                this.MainFrm_Navi.IsDoing("Loading");
            }
        }

        /// <summary>
        /// Sequential layout of three ints, sent by reference as lParam in mu_AddressIsSet. The
        /// receiving window reads the fields in this order.
        /// </summary>
        public struct ParamTransfer
        {
            public int param1;
            public int param2;
            public int type;
        }

        [DllImport("User32.dll", EntryPoint = "PostMessage")]
        public static extern int PostMessage(int hWnd, uint Msg, int wParam, ref ParamTransfer lParam);

        [DllImport("User32.dll", EntryPoint = "FindWindow")]
        private static extern int FindWindow(string lpClassName, string lpWindowName);
        /// <summary>
        /// Message id used by mu_AddressIsSet when posting the address.
        /// </summary>
        private const int WM_COPYDATA = 0x004A;

        private void rrt_SetRecordMode(bool value)
        {
            if (MainFrm_Navi != null)
            {
                this.MainFrm_Navi.ModifyRecordMode(value);
            }
        }

        private void rrt_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (MainFrm_Navi != null)
            {
                this.MainFrm_Navi.Activate();
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Scans the navigation ini for two marker lines and reads the line after each. Under the
        /// form-info marker the next line is split on "---". Field 1 is the pane width and an
        /// optional field 2 is a comma list of host-connection choices. For example
        /// "Navi---180---EUI, PARALLEL" gives Width 180 and two choices. Under the function marker
        /// the next line lists the button names. It returns 1 when the file exists; otherwise it
        /// shows an error and returns 0.
        /// </summary>
        private int Read_Navi_Config_ini()
        {
            string inifilePath = Path.Combine(GlobalPaths.DataFolderFullPath, GlobalPaths.NaviIniFilePath);
            if (File.Exists(inifilePath))
            {
                FileStream stream = new FileStream(inifilePath, FileMode.OpenOrCreate, FileAccess.Read);
                StreamReader reader = new StreamReader(stream);
                reader.BaseStream.Seek(0, SeekOrigin.Begin);
                while (reader.Peek() > -1)
                {
                    String temp = reader.ReadLine().Trim();
                    if (temp == "//Form Info(Name---Width)")
                    {
                        temp = reader.ReadLine().Trim();
                        string[] signals1 = { "---" };
                        // Throws if the line has no second field or if that field is not an
                        // integer.
                        this.Width = Convert.ToInt32(temp.Split(signals1, StringSplitOptions.RemoveEmptyEntries)[1]);
                        if (temp.Split(signals1, StringSplitOptions.RemoveEmptyEntries).Length > 2
                            && temp.Split(signals1, StringSplitOptions.RemoveEmptyEntries)[2] != null
                            && temp.Split(signals1, StringSplitOptions.RemoveEmptyEntries)[2] != "")
                        {
                            string[] lists = temp.Split(signals1, StringSplitOptions.RemoveEmptyEntries)[2].Split(',');
                            // Replaces the four defaults that LoadSetting put in the
                            // host-connection box with the ini's list, trimming each entry.
                            this.Cmb_Setting[2].Items.Clear();//ComboBox Host control
                            for (int i = 0; i < lists.Length; i++)
                            {
                                this.Cmb_Setting[2].Items.Add(lists[i].Trim());
                            }
                        }
                    }
                    else if (temp == "//Function Collection")
                    {
                        temp = reader.ReadLine().Trim();
                        AddNaviButtons(temp);
                    }
                }
                return 1;
            }
            else
            {
                MessageBox.Show(inifilePath + "can not be loaded,\r\n" + "please check if it does not exist or is used by other program.", "Load Error",
                                              MessageBoxButtons.OK, MessageBoxIcon.Error);
                return 0;
            }
        }

        /// <summary>
        /// Creates one flat steel-blue button per comma-separated name, using the trimmed name as
        /// both Name and Text. Each button is 30 pixels high and docked to the bottom edge. Each
        /// button's events are sent to the shared handlers below, which raise the public events
        /// with the button as sender. Subscribers can therefore tell the buttons apart by Name.
        /// </summary>
        private void AddNaviButtons(string info)
        {
            string[] fun_names1 = info.Split(',');
            if (fun_names1.Length == 0)
            {
                return;
            }
            else
            {
                // Replaces the array reference; any buttons already added to Controls stay on the
                // form.
                this.Bt_Control_Buttons = new Button[fun_names1.Length];
                for (int i = 0; i < fun_names1.Length; i++)
                {
                    this.Bt_Control_Buttons[i] = new Button();
                    this.Bt_Control_Buttons[i].Name = fun_names1[i].Trim();
                    this.Bt_Control_Buttons[i].Text = fun_names1[i].Trim();
                    this.Bt_Control_Buttons[i].Font = new System.Drawing.Font("Tahoma", 9F, FontStyle.Bold);
                    this.Bt_Control_Buttons[i].BackColor = System.Drawing.Color.SteelBlue;
                    this.Bt_Control_Buttons[i].ForeColor = Color.White;
                    this.Bt_Control_Buttons[i].FlatStyle = FlatStyle.Flat;
                    this.Bt_Control_Buttons[i].FlatAppearance.BorderSize = 1;
                    this.Bt_Control_Buttons[i].FlatAppearance.BorderColor = Color.White;
                    this.Bt_Control_Buttons[i].FlatAppearance.CheckedBackColor = Color.SteelBlue;
                    this.Bt_Control_Buttons[i].FlatAppearance.MouseDownBackColor = Color.Orange;
                    this.Bt_Control_Buttons[i].FlatAppearance.MouseOverBackColor = Color.Orange;
                    this.Bt_Control_Buttons[i].MouseHover += new EventHandler(Bt_Control_MouseHover);
                    this.Bt_Control_Buttons[i].MouseLeave += new EventHandler(Bt_Control_MouseLeave);
                    this.Bt_Control_Buttons[i].Height = 30;
                    this.Bt_Control_Buttons[i].Dock = DockStyle.Bottom;
                    this.Controls.Add(this.Bt_Control_Buttons[i]);
                    this.Bt_Control_Buttons[i].Click += new EventHandler(Bt_Control_Click);
                }
            }
        }

        /// <summary>
        /// Raises BtLeaved with the hovered button as sender, and only when something has
        /// subscribed.
        /// </summary>
        private void Bt_Control_MouseLeave(object sender, EventArgs e)
        {
            if (BtLeaved != null)
            {
                BtLeaved(sender, e);
            }
        }

        private void Bt_Control_MouseHover(object sender, EventArgs e)
        {
            if (BtHovered != null)
            {
                BtHovered(sender, e);
            }
        }

        /// <summary>
        /// Passes the click to BtClicked subscribers unchanged; with no subscriber the click does
        /// nothing.
        /// </summary>
        private void Bt_Control_Click(object sender, EventArgs e)
        {
            if (BtClicked != null)
            {
                BtClicked(sender, e);
            }
        }

        /// <summary>
        /// Collects the first "///" field of each '#'-separated product entry and joins them with
        /// commas. For example "SN///..#PN///.." gives "SN,PN". Empty entries, such as one after a
        /// trailing '#', are skipped, and the last comma is trimmed.
        /// </summary>
        private void ReadInfoConfig()
        {
            if (Cls_ReadNaviXmlFile.ReadXml() == 1)
            {
                //Load Product Info
                string[] signals2 = { "///" };
                this.Str_Product_Name = "";
                string[] product_lists = Cls_ReadNaviXmlFile.Str_Pro_Info.Split(new char[] { '#' });
                for (int i = 0; i < product_lists.Length; i++)
                {
                    if (product_lists[i] != "")
                    {
                        this.Str_Product_Name = this.Str_Product_Name + product_lists[i].Split(signals2, StringSplitOptions.RemoveEmptyEntries)[0].Trim() + ",";
                    }
                }
                this.Str_Product_Name = this.Str_Product_Name.TrimEnd(',');
            }
        }

        /// <summary>
        /// Load the information
        /// </summary>
        private void LoadInfo()
        {
            // Each product gets a bold title label at x 2, named "title" plus the product, and a
            // value label at x 100, named after the product and starting as "Unknown". Rows are 20
            // pixels apart from y 15, so three products sit at 15, 35 and 55 and the group height
            // becomes 75. GetModuleInfo relies on the "title" prefix to pick out only the value
            // labels.
            if (this.Str_Product_Name != "")
            {
                this.Grb_Product_Info.Controls.Clear();

                //load product info name
                string[] product_lists = this.Str_Product_Name.Split(new char[] { ',' });
                this.Lb_Product_Info = new Label[product_lists.Length];
                for (int i = 0; i < product_lists.Length; i++)
                {
                    Label lb = new Label();
                    lb.Text = product_lists[i];
                    lb.Name = "title" + lb.Text;
                    lb.AutoSize = true;
                    lb.Font = new Font("Tahoma", 8F, FontStyle.Bold);
                    lb.Location = new Point(2, 15 + 20 * i);
                    this.Grb_Product_Info.Controls.Add(lb);

                    this.Lb_Product_Info[i] = new Label();
                    this.Lb_Product_Info[i].Text = "Unknown";
                    this.Lb_Product_Info[i].Name = lb.Text;
                    this.Lb_Product_Info[i].AutoSize = true;
                    this.Lb_Product_Info[i].Font = new Font("Tahoma", 8F);
                    this.Lb_Product_Info[i].Location = new Point(100, 15 + 20 * i);
                    this.Lb_Product_Info[i].ForeColor = Color.SteelBlue;
                    this.Grb_Product_Info.Controls.Add(this.Lb_Product_Info[i]);
                }
                this.Grb_Product_Info.Height = 15 + 20 * product_lists.Length;

            }
        }

        /// <summary>
        /// Builds the same title/value pairs for three fixed rows, giving a height of 15 + 20 × 3 =
        /// 75. GetVerInfo finds each value label by these row names, so a renamed row would no
        /// longer be filled.
        /// </summary>
        private void LoadTWVersionInfo()
        {
            this.Grb_TW_Version_Info.Controls.Clear();
            //load TW version info name
            string[] TW_Version_lists = { "Package No", "GUI Version", "Edriver Version" };
            this.Lb_TW_Version_Info = new Label[TW_Version_lists.Length];
            for (int i = 0; i < TW_Version_lists.Length; i++)
            {
                Label lb = new Label();
                lb.Text = TW_Version_lists[i];
                lb.Name = "title" + lb.Text;
                lb.AutoSize = true;
                lb.Font = new Font("Tahoma", 8F, FontStyle.Bold);
                lb.Location = new Point(2, 15 + 20 * i);
                Grb_TW_Version_Info.Controls.Add(lb);

                this.Lb_TW_Version_Info[i] = new Label();
                this.Lb_TW_Version_Info[i].Text = "Unknown";
                this.Lb_TW_Version_Info[i].Name = lb.Text;
                this.Lb_TW_Version_Info[i].AutoSize = true;
                this.Lb_TW_Version_Info[i].Font = new Font("Tahoma", 8F);
                this.Lb_TW_Version_Info[i].Location = new Point(100, 15 + 20 * i);
                this.Lb_TW_Version_Info[i].ForeColor = Color.SteelBlue;
                this.Grb_TW_Version_Info.Controls.Add(this.Lb_TW_Version_Info[i]);
            }
            Grb_TW_Version_Info.Height = 15 + 20 * TW_Version_lists.Length;
        }

        /// <summary>
        /// Builds three setting rows 40 pixels apart, each a label with a 180-pixel combo box just
        /// below it. Index 2 is the host-connection box used by the other methods. The height is 15
        /// + 40 × 3 + 25 = 160, leaving room for the save button.
        /// </summary>
        private void LoadSetting()
        {
            this.Grb_Setting.Controls.Clear();

            string[] settings = { "Product", "Eval Board", "Host Connection" };
            Cmb_Setting = new ComboBox[settings.Length];
            for (int i = 0; i < settings.Length; i++)
            {
                Label lb = new Label();
                lb.Text = settings[i];
                lb.Name = "title" + lb.Text;
                lb.AutoSize = true;
                lb.Font = new Font("Tahoma", 8F, FontStyle.Bold);
                lb.Location = new Point(2, 15 + 40 * i);
                this.Grb_Setting.Controls.Add(lb);

                Cmb_Setting[i] = new ComboBox();
                Cmb_Setting[i].BackColor = Color.White;
                Cmb_Setting[i].Font = new Font("Tahoma", 8F);
                Cmb_Setting[i].Size = new Size(180, 22);
                Cmb_Setting[i].Location = new Point(2, lb.Bottom);
                Grb_Setting.Controls.Add(Cmb_Setting[i]);
            }
            // On a freshly created box the count is zero, so these four defaults are added.
            // Read_Navi_Config_ini, which runs after this, can replace them.
            if (Cmb_Setting[2].Items.Count == 0)
            {
                Cmb_Setting[2].Items.Add("EUI");
                Cmb_Setting[2].Items.Add("PARALLEL");
                Cmb_Setting[2].Items.Add("CALMEVAN_EVAL_USB");
                Cmb_Setting[2].Items.Add("FINTEST_XMLRPC");
            }

            // Only a user's committed choice rewrites the config; the Text changes made by
            // GetSetting do not raise this event.
            Cmb_Setting[2].SelectionChangeCommitted += new EventHandler(Host_Connection_SelectionChangeCommitted);

            Bt_Save_Restart.Text = "Save And Restart";
            Bt_Save_Restart.Font = new Font("Tahoma", 8F);
            Bt_Save_Restart.BackColor = Color.White;
            Bt_Save_Restart.Size = new Size(100, 22);
            Bt_Save_Restart.Location = new Point(85, Cmb_Setting[Cmb_Setting.Length - 1].Bottom + 5);
            Grb_Setting.Controls.Add(Bt_Save_Restart);
            Bt_Save_Restart.Click += new EventHandler(Bt_Save_Restart_Click);
            // The save button starts hidden; its handler writes the config in the same way as a
            // host-connection change.
            Bt_Save_Restart.Visible = false;

            Grb_Setting.Height = 15 + 40 * settings.Length + 25;

        }

        /// <summary>
        /// Reads the whole eDriver config, deletes the file and writes it back with every "= old"
        /// value changed to the chosen connection. It then re-initialises the driver and, on
        /// success, reads the connection version again. Finally GetSetting re-reads the file, which
        /// also updates Str_Connection for the next change.
        /// </summary>
        private void Host_Connection_SelectionChangeCommitted(object sender, EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;
            string outputDir1 = Path.GetDirectoryName(Application.ExecutablePath);
            FileStream stream = new FileStream(GlobalPaths.EdriverConfigFileFullPath, FileMode.OpenOrCreate, FileAccess.Read);
            StreamReader reader = new StreamReader(stream);
            string temp = reader.ReadToEnd();
            reader.Close();
            File.Delete(GlobalPaths.EdriverConfigFileFullPath);
            stream = new FileStream(GlobalPaths.EdriverConfigFileFullPath, FileMode.OpenOrCreate, FileAccess.Write);
            StreamWriter writer = new StreamWriter(stream);
            temp = temp.Replace("= " + this.Str_Connection, "= " + this.Cmb_Setting[2].SelectedItem.ToString());
            // Removes the trailing line break so that WriteLine's own terminator does not add a
            // blank line on every rewrite.
            temp = temp.TrimEnd('\n');
            temp = temp.TrimEnd('\r');
            writer.WriteLine(temp);
            writer.Flush();
            writer.Close();

            if (MainFrm_Navi != null)
            {
                if (this.MainFrm_Navi.Init_Edriver() == 1)
                {
                    this.MainFrm_Navi.ReadConnVersion();
                }
            }

            GetSetting();
            this.Cursor = Cursors.Default;
        }

        private void Bt_Refresh_Navi_Click(object sender, EventArgs e)
        {
            RefreshInfo();
        }

        #endregion

        #region Info

        //Read the config for product infomation and TW_Version information
        public void RefreshInfo()
        {
            if (this.MainFrm_Navi != null)
            {
                this.MainFrm_Navi.IsDoing("Reading");
            }

            if (Cls_ReadNaviXmlFile.ReadXml() == 1)
            {
                this.Str_Pro_Info = Cls_ReadNaviXmlFile.Str_Pro_Info;

                GetSetting();//Setting
                GetVerInfo();//TW Version info
                GetModuleInfo();
            }

            if (this.MainFrm_Navi != null)
            {
                this.MainFrm_Navi.IsDone();
            }
        }

        /// <summary>
        /// Builds the register list that the DLL reads from the '#'-separated product entries. The
        /// third "///" field of each entry is split on "---" and the parts are appended with
        /// commas. The read length and comm frame come from the first entry's second field, parsed
        /// as hex: "20---A0" gives 32 and 160. Each entry must have at least three "///" fields. On
        /// success the reply fills the value labels in order; on failure they show "Unknown" and an
        /// error box appears.
        /// </summary>
        public void GetModuleInfo()
        {
            if (this.Str_Pro_Info != "")
            {
                string Str_Mod_Info_Address = "";
                int Mod_Info_Length = 0;
                int Comm_Frame = 0;
                string[] product_lists = this.Str_Pro_Info.Split(new char[] { '#' });
                for (int i = 0; i < product_lists.Length; i++)
                {
                    string[] signals1 = { "///" };
                    string[] signals2 = { "---" };
                    string Str_Add = product_lists[i].Split(signals1, StringSplitOptions.RemoveEmptyEntries)[2];
                    string[] lists = Str_Add.Split(signals2, StringSplitOptions.RemoveEmptyEntries);
                    for (int q = 0; q < lists.Length; q++)
                    {
                        Str_Mod_Info_Address = Str_Mod_Info_Address + lists[q].Trim() + ",";
                    }
                }
                string[] signals3 = { "///" };
                string[] signals4 = { "---" };
                string[] gg = product_lists[0].Split(signals3, StringSplitOptions.RemoveEmptyEntries)[1].Split(signals4, StringSplitOptions.RemoveEmptyEntries);
                Mod_Info_Length = Convert.ToInt32(gg[0].Trim(), 16);
                Comm_Frame = Convert.ToInt32(gg[1].Trim(), 16);

                if (this.bl_use_global_comm_frame == true)
                {
                    Comm_Frame = this.Int_Comm_Frame;
                }

                Str_Mod_Info_Address = Str_Mod_Info_Address.TrimEnd(',');
                // Allows 10 bytes per three address items, using integer division. Six items give
                // 20 bytes, and seven still give 20.
                this.ByteArr_Mod_Info = new byte[Str_Mod_Info_Address.Split(',').Length / 3 * 10];
                // The address string is passed as one byte per character; a character above 255
                // makes Convert.ToByte throw.
                byte[] Value_Mode_info = new byte[Str_Mod_Info_Address.Length];

                for (int i = 0; i < Str_Mod_Info_Address.Length; i++)
                {
                    Value_Mode_info[i] = Convert.ToByte(Str_Mod_Info_Address[i]);
                }

                int result = 0;
                result = Cls_edriver_msa_dll.Edriver_Msa_Module_Info(Mod_Info_Length, Comm_Frame, product_lists.Length, Value_Mode_info,
                                                                 out this.ByteArr_Mod_Info, this.ByteArr_Mod_Info.Length,
                                                                 out this.ByteArr_Error, this.ByteArr_Error.Length);
                if (result == 1)
                {
                    string readout = "";
                    try
                    {
                        for (int i = 0; i < this.ByteArr_Mod_Info.Length; i++)
                        {
                            // Zero bytes are dropped, so padding after the text does not reach the
                            // comma split.
                            if (this.ByteArr_Mod_Info[i] != Convert.ToByte(0))
                            {
                                readout += Convert.ToChar(this.ByteArr_Mod_Info[i]).ToString();
                            }
                        }

                        string[] Mod_Info_Temp = readout.Trim().Split(',');
                        int j = 0;
                        // Value labels are filled in collection order, which is the order LoadInfo
                        // added them. If the reply has fewer fields, the index exception is caught
                        // and the remaining labels keep their old text.
                        foreach (Control c in this.Grb_Product_Info.Controls)
                        {
                            if (c.Name.IndexOf("title") == -1)
                            {
                                Label lb = (Label)c;
                                lb.Text = "";
                                lb.Text = Mod_Info_Temp[j];
                                j++;
                            }
                        }
                    }
                    catch
                    {
                    }
                }
                else
                {
                    foreach (Control c in this.Grb_Product_Info.Controls)
                    {
                        if (c.Name.IndexOf("title") == -1)
                        {
                            Label lb = (Label)c;
                            lb.Text = "Unknown";
                        }
                    }
                    ErrorcodeControl("Module Info ", result, this.ByteArr_Error);
                }
            }
        }

        /// <summary>
        /// Reads the eDriver version into the version group and the connection version into the
        /// main form's status label. Only bytes above 32 are kept, which drops padding, control
        /// characters and spaces. The GUI version and package number come from MainFrm_Navi, which
        /// must be set.
        /// </summary>
        public void GetVerInfo()
        {
            string readouts = "";

            //Get the Edriver version
            this.ByteArr_Eui_Version = new byte[30];
            int result = Cls_edriverdll.Version(out this.ByteArr_Eui_Version, this.ByteArr_Eui_Version.Length);

            for (int i = 0; i < this.ByteArr_Eui_Version.Length; i++)
            {
                if(Convert.ToInt32(this.ByteArr_Eui_Version[i]) >32)
                {
                    readouts += Convert.ToChar(this.ByteArr_Eui_Version[i]).ToString();
                }
            }
            // Rows are matched by the Name that LoadTWVersionInfo gave each value label; title
            // labels are skipped by their "title" prefix.
            foreach (Control c in this.Grb_TW_Version_Info.Controls)
            {
                if (c.Name.IndexOf("title") == -1)
                {
                    if (c.Name.IndexOf("Edriver Version") != -1)
                    {
                        Label label_Edriver_Version = (Label)c;
                        if (result == 1)
                        {
                            label_Edriver_Version.Text = readouts;
                        }
                        else
                        {
                            readouts = ErrorMessage(this.ByteArr_Error);
                            // On failure the label shows the error text minus its first 15
                            // characters, and is left empty when the text is no longer than that.
                            label_Edriver_Version.Text = readouts.Substring(Math.Min(15, readouts.Length));                            
                        }
                    }
                    else if (c.Name.IndexOf("GUI Version") != -1)
                    {
                        Label label_GUI_Version = (Label)c;
                        label_GUI_Version.Text = this.MainFrm_Navi.GUI_Version;
                    }
                    else if (c.Name.IndexOf("Package No") != -1)
                    {
                        Label label_Package_No = (Label)c;
                        label_Package_No.Text = this.MainFrm_Navi.ReleaseNo;
                    }
                }
            }


            // The connection version reply is 50 bytes and, unlike the version call, also fills
            // the shared error buffer.
            this.ByteArr_Con_Version = new byte[50];
            result = Cls_edriverdll.Edriver_Conn_Version(out this.ByteArr_Con_Version, this.ByteArr_Con_Version.Length,
                out this.ByteArr_Error, this.ByteArr_Error.Length);
            readouts = "";

            for (int i = 0; i < this.ByteArr_Con_Version.Length; i++)
            {
                if(Convert.ToInt32(this.ByteArr_Con_Version[i]) >32 )
                {
                    readouts += Convert.ToChar(this.ByteArr_Con_Version[i]).ToString();
                }
            }
            // The status label on the main form turns white on success and red with the error text
            // on failure.
            if (result == 1)
            {
                this.MainFrm_Navi.Tsl_Conn.ForeColor = Color.White;
                this.MainFrm_Navi.Tsl_Conn.Text = readouts;
            }
            else
            {
                readouts = ErrorMessage(this.ByteArr_Error);
                this.MainFrm_Navi.Tsl_Conn.ForeColor = Color.Red;
                this.MainFrm_Navi.Tsl_Conn.Text = readouts;
            }
        }

        public void GetSetting()
        {
            FileStream stream = new FileStream(GlobalPaths.EdriverConfigFileFullPath, FileMode.OpenOrCreate, FileAccess.Read);
            StreamReader reader = new StreamReader(stream);
            reader.BaseStream.Seek(0, SeekOrigin.Begin);
            int i = 0;
            while (reader.Peek() > -1)
            {
                string temp = reader.ReadLine();
                char[] signals1 = { '=' };
                char[] signals2 = { '#' };
                string[] getvalue = temp.Split(signals2)[0].Split(signals1);
                if (i == 0)
                {
                    this.Cmb_Setting[0].Text = getvalue[1].Trim();
                }
                else if (i == 2)
                {
                    this.Cmb_Setting[1].Text = getvalue[1].Trim();
                }
                else if (i == 3)
                {
                    this.Cmb_Setting[2].Text = getvalue[1].Trim();
                    // Remembers the value written in the file so that the rewrite handlers can
                    // find and replace it.
                    this.Str_Connection = this.Cmb_Setting[2].Text;
                }
                i++;
            }
            reader.Close();
        }

        /// <summary>
        /// Writes the chosen connection into the config in the same way as the selection handler.
        /// It truncates with FileMode.Create instead of deleting, then re-initialises the driver
        /// and re-reads the settings.
        /// </summary>
        private void Bt_Save_Restart_Click(object sender, EventArgs e)
        {
            string outputDir1 = Path.GetDirectoryName(Application.ExecutablePath);
            FileStream stream = new FileStream(GlobalPaths.EdriverConfigFileFullPath, FileMode.OpenOrCreate, FileAccess.Read);
            StreamReader reader = new StreamReader(stream);
            string temp = reader.ReadToEnd();
            reader.Close();
            stream = new FileStream(GlobalPaths.EdriverConfigFileFullPath, FileMode.Create, FileAccess.Write);
            StreamWriter writer = new StreamWriter(stream);
            temp = temp.Replace("= " + this.Str_Connection, "= " + this.Cmb_Setting[2].SelectedItem.ToString());
            writer.WriteLine(temp);
            writer.Flush();
            writer.Close();

            if (MainFrm_Navi != null)
            {
                if (this.MainFrm_Navi.Init_Edriver() == 1)
                {
                    this.MainFrm_Navi.ReadConnVersion();
                }
            }

            GetSetting();
        }

        #endregion

        #region others
        /// <summary>
        /// 遍历所有的控件 并且为每个控件添加相应的事件
        /// </summary>
        /// <param name="sender"></param>
        private void ControlActivate(Control sender)
        {
            foreach (Control senders in sender.Controls)
            {
                senders.MouseHover += new EventHandler(inside_control_MouseHover);
                if (senders.Controls != null)
                {
                    ControlActivate(senders);
                }
            }
        }

        private void inside_control_MouseHover(object sender, EventArgs e)
        {
            this.Activate();
        }

        public delegate void ClickEvent(object sender, EventArgs e);
        public delegate void HoverEvent(object sender, EventArgs e);
        public delegate void LeaveEvent(object sender, EventArgs e);

        /// <summary>
        /// Setting a nonzero value resizes the pane at once; zero is stored and leaves the current
        /// height.
        /// </summary>
        [Description("Np Height"), Category("Navigation Pane"), Browsable(true)]
        public int Np_Height
        {
            get
            {
                return int_height;
            }
            set
            {
                int_height = value;
                if (int_height != 0)
                {
                    this.Height = int_height;
                }
            }
        }

        public event ClickEvent BtClicked;
        public event HoverEvent BtHovered;
        public event HoverEvent BtLeaved;

        /// <summary>
        /// Shows the error text in a message box for any result other than 1, the success code; a
        /// result of 1 shows nothing.
        /// </summary>
        private void ErrorcodeControl(string message, int i, byte[] error)
        {
            if (i != 1)
            {
                MessageBox.Show(message + " " + ErrorMessage(error), "Message", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
                return;
            }
        }

        /// <summary>
        /// Converts the error buffer one byte per character, so result[i] matches error[i]. It
        /// stops once a zero byte has been appended, which means the zero is included in the
        /// string. For example bytes 'E','r',0 give "Er\0" followed by two spaces. With no zero
        /// byte all 200 bytes are converted. Two spaces are always appended.
        /// </summary>
        private string ErrorMessage(byte[] error)
        {
            string result = "";
            for (int i = 0; i < error.Length; i++)
            {
                result += char.ConvertFromUtf32((Convert.ToInt32(error[i].ToString())));
                if (result[i] == 0)
                {
                    break;
                }
            }
            result += "  ";
            return result;
        }

        #endregion

        /// <summary>
        /// Disposes the designer component container if one was created; the controls added at run
        /// time are disposed through the form's Controls collection by the base call.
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
        /// Makes the form borderless with no auto-scaling and wires NavigationPane_Load, so all the
        /// run-time layout happens on first show.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NavigationPane));
            this.SuspendLayout();
            // 
            // NavigationPane
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(292, 266);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "NavigationPane";
            this.Text = "NavigationPane";
            this.Load += new System.EventHandler(this.NavigationPane_Load);
            this.ResumeLayout(false);
        }

    }
}
