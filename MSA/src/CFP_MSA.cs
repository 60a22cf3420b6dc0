/*
 * Builds a tabbed Windows Forms page for a CFP module from a configuration file and reads or
 * writes the device through the eDriver library. On first load, the config's component and
 * function strings (each split on '#') decide which of three tabs to build. These are a module
 * tab, a network-lane tab and an MSA table tab, holding DOM panels, Ctrl_FAWS groups, PRBS
 * controls and the table control. Whenever the base control's I2C address or comm frame changes,
 * the new value is pushed into those children, and a checkbox change in a Ctrl_FAWS group is
 * written straight to the device. The refresh and auto-update buttons read the groups and DOM
 * panels in a fixed order that stops at the first result other than 1, which the code treats as
 * success.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Utility;
using DOM;
using eDriver_IO;
using MSA_Table_128Word;
using Control_FAWS_new;

namespace MSA
{
    #region MSA CFP Page

    public partial class CFP_MSA : TWControl.TWControl
    {
        /// <summary>
        /// Raw component and function strings copied from the config; both must be non-empty for
        /// any tab to be built.
        /// </summary>
        private String str_frm_component = "";
        private String str_frm_function = "";
        /// <summary>
        /// Tab host, filled into the page only by CFP_MSA_Load; each Create method adds its own
        /// TabPage to it.
        /// </summary>
        private TabControl Tab = new TabControl();
        private TabPage Tp_Mod = new TabPage();
        private TabPage Tp_Lanes = new TabPage();
        private TabPage Tp_MSA_Table = new TabPage();

        private Panel Pl_Top = new Panel();
        private Panel Pl_Visual1 = new Panel();
        private Panel Pl_Visual2 = new Panel();

        private Panel Pl_Mod = new Panel();
        /// <summary>
        /// Each lane tab pairs a DOM panel with a PRBS control; the two change handlers below keep
        /// their address and frame in step with the page.
        /// </summary>
        private DOM_new Dom_Mod = new DOM_new();
        PRBS PRBS_Host = new PRBS();

        private Panel Pl_Lanes = new Panel();
        private DOM_new Dom_Lanes = new DOM_new();
        PRBS PRBS_Lanes = new PRBS();

        private Panel Pl_MSA_Table = new Panel();
        /// <summary>
        /// Table control; this page sets only its location, source path, NVR and zoom flags and
        /// busy events, and never reads it itself.
        /// </summary>
        private MSA_Table_128Word.MSA_Table_128Word Mt = new MSA_Table_128Word.MSA_Table_128Word();

        private Button Bt_Refresh_MSA = new Button();
        /// <summary>
        /// The text of this button also holds the auto-update state: "Stop Auto Update" keeps the
        /// loop in Autoupdating running.
        /// </summary>
        private Button Bt_Auto_Update = new Button();

        /// <summary>
        /// Stays null unless CreateFunc builds a module Ctrl_FAWS workbook; the I2C handler
        /// null-checks it before use.
        /// </summary>
        private Control_FAWS_new.Normal[] Cf_Mod = null;

        /// <summary>
        /// Host-lane and network-lane groups; CreatePRBS copies its column layout from element 0 of
        /// the matching array.
        /// </summary>
        private Control_FAWS_new.MultiLanes[] Cf_Host_Lanes = null;
        private Control_FAWS_new.MultiLanes[] Cf_Lanes = null;

        byte[] ByteArr_Read;

        /// <summary>
        /// Makes CFP_MSA_Load build the UI only once; it is cleared only after the config file
        /// reads successfully, so a failed read lets a later Load try again.
        /// </summary>
        private bool bl_first_load = true;



        public CFP_MSA()
        {
            InitializeComponent();
            this.BackColor = Color.White;


            // Double-buffered user painting that redraws on resize, which avoids flicker when the
            // tab contents are relaid out.
            this.SetStyle(
            ControlStyles.UserPaint |
            ControlStyles.ResizeRedraw | 
            ControlStyles.Selectable |
            ControlStyles.SupportsTransparentBackColor |
            ControlStyles.AllPaintingInWmPaint |
            ControlStyles.OptimizedDoubleBuffer, true);

            // Hooking the base events here means any later change of the global address or frame
            // reaches the children built in Load.
            this.I2CChanged += new I2CAddrChangedEvent(CFP_MSA_I2CChanged);
            this.CommFrameChanged += new CommFrameChangedEvent(CFP_MSA_CommFrameChanged);
        }

        /// <summary>
        /// Sets the global-address flag on each DOM, PRBS and table child and copies I2C_Addr into
        /// it; the Ctrl_FAWS groups instead get their per-item address strings rewritten.
        /// </summary>
        void CFP_MSA_I2CChanged()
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
                    // Every address slot of each group is overwritten with the same global value,
                    // in a "0x" hex form that Convert.ToInt32(s, 16) parses back; for I2C_Addr 160
                    // each slot becomes "0xA0".
                    string[] sArray_Func = new string[Cf_Lanes[i].I2CAddr.Length];
                    for (int j = 0; j < sArray_Func.Length; j++)
                    {
                        sArray_Func[j] = "0x" + Convert.ToString(this.I2C_Addr, 16).ToUpper();
                    }
                    Cf_Lanes[i].I2CAddr = sArray_Func;
                }
            }
            if (Cf_Mod != null)
            {
                for (int i = 0; i < Cf_Mod.Length; i++)
                {
                    string[] sArray_Func = new string[Cf_Mod[i].I2CAddr.Length];
                    for (int j = 0; j < sArray_Func.Length; j++)
                    {
                        sArray_Func[j] = "0x" + Convert.ToString(this.I2C_Addr, 16).ToUpper();
                    }
                    Cf_Mod[i].I2CAddr = sArray_Func;
                }
            }
            if (PRBS_Host != null)
            {
                PRBS_Host.bl_use_global_i2c_addr = true;
                PRBS_Host.I2C_Addr = this.I2C_Addr;
            }
            if (PRBS_Lanes != null)
            {
                PRBS_Lanes.bl_use_global_i2c_addr = true;
                PRBS_Lanes.I2C_Addr = this.I2C_Addr;
            }
            if (Mt != null)
            {
                Mt.bl_use_global_i2c_addr = true;
                Mt.I2C_Addr = this.I2C_Addr;
            }
        }
        /// <summary>
        /// Only the DOM panels, PRBS controls and table get the frame here; the Ctrl_FAWS write
        /// handlers use Comm_Frame themselves when bl_use_global_comm_frame is set.
        /// </summary>
        void CFP_MSA_CommFrameChanged()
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
            if (PRBS_Host != null)
            {
                PRBS_Host.bl_use_global_comm_frame = true;
                PRBS_Host.Comm_Frame = this.Comm_Frame;
            }
            if (PRBS_Lanes != null)
            {
                PRBS_Lanes.bl_use_global_comm_frame = true;
                PRBS_Lanes.Comm_Frame = this.Comm_Frame;
            }
            if (Mt != null)
            {
                Mt.bl_use_global_comm_frame = true;
                Mt.Comm_Frame = this.Comm_Frame;
            }
        }

        #region MSAPage_Ref
        /// <summary>
        /// Reads all Ctrl_FAWS groups, then the module DOM, then the lane DOM, passing on the first
        /// code other than 1; for example, a Ctrl_FAWS failure returns its code and no DOM is read.
        /// </summary>
        private int MSA_RefreshPage()
        {
            int ret = 0;
            ret = Read_Ctrl_FAWS();
            if (ret == 1)
            {
                ret = Read_Mod_DOM();
                if (ret == 1)
                {
                    ret = Read_Lanes_DOM();
                }
            }
            return ret;
        }
        #endregion
        #region Page_Loaded
        private void CFP_MSA_Load(object sender, EventArgs e)
        {
            if (bl_first_load)
            {
                this.BackColor = Color.White;

                // The config read also fills the static component and function strings used next;
                // nothing is built unless it returns 1.
                if (Cls_ReadCFPMSAXmlFile.Read_MSA_Config_ini() == 1)
                {
                    str_frm_component = Cls_ReadCFPMSAXmlFile.Str_MSA_Component;
                    str_frm_function = Cls_ReadCFPMSAXmlFile.Str_MSA_Function;

                    if (str_frm_component != "" && str_frm_function != "")
                    {
                        // Component entries are used by position: index 0 titles the module tab, 1
                        // the network-lane tab and 2 the table tab, so naming a later part needs
                        // every earlier position present.
                        String[] sArrary_Compo = str_frm_component.Split('#');
                        String[] sArray_Func = str_frm_function.Split('#');

                        String str_Ctrl_Mod = "";

                        String str_Ctrl_Host = "";
                        String str_Ctrl_Lanes = "";
                        String str_PRBS = "";
                        String str_MSA_Mt = "";
                        // Sorts function entries by substring or first letter, and one entry can
                        // land in several groups; "Host Mod" would go to both the module and host
                        // strings. Each entry must be non-empty, since its first character is
                        // indexed.
                        for (int i = 0; i < sArray_Func.Length; i++)
                        {
                            if (sArray_Func[i].IndexOf("Mod") != -1)
                            {
                                str_Ctrl_Mod += sArray_Func[i] + "#";
                            }
                            if (sArray_Func[i][0] == 'H')
                            {
                                str_Ctrl_Host += sArray_Func[i] + "#";
                            }
                            if (sArray_Func[i][0] == 'L')
                            {
                                str_Ctrl_Lanes += sArray_Func[i] + "#";
                            }
                            if (sArray_Func[i][0] == 'P')
                            {
                                str_PRBS += sArray_Func[i] + "#";
                            }
                            if (sArray_Func[i].IndexOf("MSA") != -1)
                            {
                                str_MSA_Mt += sArray_Func[i] + "#";
                            }
                        }

                        // Stripping the trailing '#' lets an empty group compare equal to "" in
                        // the tests below.
                        str_Ctrl_Mod = str_Ctrl_Mod.TrimEnd('#');
                        str_Ctrl_Host = str_Ctrl_Host.TrimEnd('#');
                        str_Ctrl_Lanes = str_Ctrl_Lanes.TrimEnd('#');
                        str_PRBS = str_PRBS.TrimEnd('#');
                        str_MSA_Mt = str_MSA_Mt.TrimEnd('#');

                        Tab.Font = new Font("Tahoma", 8f, FontStyle.Bold);
                        Tab.Dock = DockStyle.Fill;
                        this.Controls.Add(Tab);
                        // Wired before any tab is added, so the button visibility follows each tab
                        // the Create methods select.
                        Tab.SelectedIndexChanged += new EventHandler(Tab_SelectedIndexChanged);


                        // Host entries are built only through the module tab, so without a
                        // "Module" component they are ignored.
                        if ((str_frm_component.IndexOf("Module") != -1) && (str_Ctrl_Mod != ""))
                        {
                            CreateModPart(sArrary_Compo[0].Trim(), str_Ctrl_Mod, str_PRBS, str_Ctrl_Host);
                        }

                        // The IndexOf match is case-sensitive, so the component string must spell
                        // "NetWork Lane" exactly this way.
                        if ((str_frm_component.IndexOf("NetWork Lane") != -1)
                            && (str_Ctrl_Lanes != ""))
                        {
                            CreateLanesPart(sArrary_Compo[1].Trim(), str_Ctrl_Lanes, str_PRBS);
                        }

                        if ((str_frm_component.IndexOf("MSA Table") != -1) && (str_MSA_Mt != ""))
                        {
                            CreateMSATable(sArrary_Compo[2].Trim(), str_MSA_Mt);   
                        }
                    }

                    //Create top
                    Pl_Visual2.Dock = DockStyle.Bottom;
                    Pl_Visual2.BackColor = SystemColors.Control;
                    Pl_Visual2.Height = 5;
                    // The 22-pixel button bar sits between two 5-pixel spacers at the bottom, and
                    // the Fill-docked tab control takes the space that remains.
                    this.Controls.Add(Pl_Visual2);

                    Pl_Top.Dock = DockStyle.Bottom;
                    Pl_Top.BackColor = SystemColors.Control;
                    Pl_Top.Height = 22;
                    this.Controls.Add(Pl_Top);

                    Bt_Refresh_MSA.BackColor = System.Drawing.Color.White;
                    Bt_Refresh_MSA.ForeColor = Color.Black;
                    Bt_Refresh_MSA.Text = "Refresh MSA Info";
                    Bt_Refresh_MSA.Font = new Font("Tahoma", 8f);
                    Bt_Refresh_MSA.Width = 115;
                    Bt_Refresh_MSA.Dock = DockStyle.Right;
                    Pl_Top.Controls.Add(Bt_Refresh_MSA);
                    Bt_Refresh_MSA.Click += new EventHandler(Bt_Refresh_MSA_Click);

                    Bt_Auto_Update.BackColor = System.Drawing.Color.White;
                    // Bt_Auto_Update_Click and Autoupdating compare this text literally, so
                    // changing the label breaks the start/stop toggle.
                    Bt_Auto_Update.Text = "Start Auto Update";
                    Bt_Auto_Update.Font = new Font("Tahoma", 8f);
                    Bt_Auto_Update.Width = 115;
                    Bt_Auto_Update.Dock = DockStyle.Right;
                    Pl_Top.Controls.Add(Bt_Auto_Update);
                    Bt_Auto_Update.Click += new EventHandler(Bt_Auto_Update_Click);

                    Bt_Auto_Update.Visible = true;

                    Pl_Visual1.Dock = DockStyle.Bottom;
                    Pl_Visual1.BackColor = SystemColors.Control;
                    Pl_Visual1.Height = 5;
                    this.Controls.Add(Pl_Visual1);

                    // Each Create call selected its own new tab, leaving the last one selected;
                    // this returns the view to the first tab.
                    Tab.SelectedIndex = 0;

                    bl_first_load = false;
                }
            }
        }
        #endregion
        #region Tab_Changed
        /// <summary>
        /// Tabs whose title contains "Table" hide both buttons, since refresh and auto-update read
        /// only DOM and Ctrl_FAWS parts and never the table control.
        /// </summary>
        void Tab_SelectedIndexChanged(object sender, EventArgs e)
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
        #endregion
        #region Auto Update
        private void Bt_Auto_Update_Click(object sender, EventArgs e)
        {
            if (Bt_Auto_Update.Text == "Start Auto Update")
            {
                this.Doing("Auto Updating");
                Bt_Auto_Update.Text = "Stop Auto Update";
                // Autoupdating runs on the calling UI thread and returns once a read fails or the
                // label is no longer "Stop Auto Update"; the else branch below is what resets the
                // label.
                Autoupdating();
                this.Done();
            }
            else
            {
                Bt_Auto_Update.Text = "Start Auto Update";
            }
        }
        #endregion
        #region PageRefresh_Clicked
        private void Bt_Refresh_MSA_Click(object sender, EventArgs e)
        {
            this.Doing("Refreshing");
            // The result code is discarded; the page is only wrapped in the base busy indicator.
            MSA_RefreshPage();
            this.Done();
        }
        #endregion
        #region Check Box Change
        /// <summary>
        /// info is comma-separated: hex I2C address, hex comm frame, two value fields and a decimal
        /// device number. The address and frame from info are replaced by the page's global values
        /// when the inherited flags are set.
        /// </summary>
        void Cf_Mod_CheckedChanged(string info)
        {
            string[] sArray_Info = info.Split(',');

            int _i2c_addr = Convert.ToInt32(sArray_Info[0].Trim(), 16);
            if (bl_use_global_i2c_addr)
            {
                _i2c_addr = I2C_Addr;
            }
            int _i2c_frame = Convert.ToInt32(sArray_Info[1].Trim(), 16);
            if (bl_use_global_comm_frame)
            {
                _i2c_frame = Comm_Frame;
            }
            // The two value fields are rejoined with their comma, and each character becomes its
            // character code. For "12,1" that gives the four bytes 0x31, 0x32, 0x2C, 0x31, and a
            // character above 255 throws.
            String str_byte = sArray_Info[2] + "," + sArray_Info[3];
            byte[] bArray_Value = new byte[str_byte.Length];
            for (int i = 0; i < bArray_Value.Length; i++)
            {
                bArray_Value[i] = Convert.ToByte(str_byte[i]);
            }
            int int_Dev = Convert.ToInt32(sArray_Info[4].Trim());
            // The inherited ByteArr_Error is passed out with its current length; ErrorcodeControl
            // then reports the driver's result under the "Set Ctrl_FAWS:" label.
            int ret = Cls_edriver_msa_dll.Edriver_Msa_Set_Control_Alrm(_i2c_addr, _i2c_frame, 1, int_Dev, bArray_Value, out ByteArr_Error, ByteArr_Error.Length);
            ErrorcodeControl("Set Ctrl_FAWS:", ret, ByteArr_Error);
            return;
        }
        /// <summary>
        /// Same path as Cf_Mod_CheckedChanged; CreateFunc wires both the host-lane and network-lane
        /// groups to this handler.
        /// </summary>
        void Cf_Lanes_CheckedChanged(string info)
        {
            string[] sArray_Info = info.Split(',');

            int _i2c_addr = Convert.ToInt32(sArray_Info[0].Trim(), 16);
            if (bl_use_global_i2c_addr)
            {
                _i2c_addr = I2C_Addr;
            }
            int _i2c_frame = Convert.ToInt32(sArray_Info[1].Trim(), 16);
            if (bl_use_global_comm_frame)
            {
                _i2c_frame = Comm_Frame;
            }
            String str_byte = sArray_Info[2] + "," + sArray_Info[3];
            byte[] bArray_Value = new byte[str_byte.Length];
            for (int i = 0; i < bArray_Value.Length; i++)
            {
                bArray_Value[i] = Convert.ToByte(str_byte[i]);
            }
            int int_Dev = Convert.ToInt32(sArray_Info[4].Trim());
            int ret = Cls_edriver_msa_dll.Edriver_Msa_Set_Control_Alrm(_i2c_addr, _i2c_frame, 1, int_Dev, bArray_Value, out ByteArr_Error, ByteArr_Error.Length);
            ErrorcodeControl("Set Ctrl_FAWS:", ret, ByteArr_Error);
            return;
        }
        #endregion

        //Create Part
        #region Create_CFP_MSA_Func
        void CreatePRBS(string func_info)
        {

        }
        #endregion

        #region Create_CFP_MSA_Parts
        /// <summary>
        /// The module tab holds the module DOM and controls, the host-lane controls and the host
        /// PRBS; info is the tab title.
        /// </summary>
        void CreateModPart(String info, String func_info, String prbs_info, String host_info)
        {
            CreateTab(Tp_Mod, Pl_Mod, info);
            // Host entries are appended to the module entries so they are built on the module
            // panel; an empty host string leaves a trailing '#' that CreateFunc drops.
            CreateFunc(Pl_Mod, Dom_Mod, func_info + "#" + host_info);
            // Must run after CreateFunc, because the Cf_Host_Lanes reference is taken at this call
            // and CreatePRBS reads its column layout.
            CreatePRBS(PRBS_Host, Tp_Mod, prbs_info, "Host", Cf_Host_Lanes);
        }

        /// <summary>
        /// The network-lane tab holds the lane DOM, the lane controls and the network PRBS.
        /// </summary>
        void CreateLanesPart(String info, String func_info, String prbs_info)
        {
            CreateTab(Tp_Lanes, Pl_Lanes, info);
            CreateFunc(Pl_Lanes, Dom_Lanes, func_info);
            CreatePRBS(PRBS_Lanes, Tp_Lanes, prbs_info, "Network", Cf_Lanes);
        }

        /// <summary>
        /// The tab title is the text before the first "---" in info; the new tab is selected and
        /// gets an auto-scrolling panel that fills it.
        /// </summary>
        void CreateTab(TabPage Tp, Panel Pl, String info)
        {
            string[] separator = { "---" };
            Tp.BackColor = Color.White;
            Tp.ForeColor = Color.Black;
            Tp.Text = info.Split(separator, StringSplitOptions.RemoveEmptyEntries)[0].Trim();
            Tab.TabPages.Add(Tp);
            Tab.SelectedTab = Tp;

            Pl.AutoScroll = true;
            Pl.BackColor = Color.White;
            Pl.Dock = DockStyle.Fill;
            Tp.Controls.Add(Pl);
        }

        /// <summary>
        /// Each entry names a DOM or a Ctrl_FAWS workbook ("Host..." for host lanes, "...Lane..."
        /// for network lanes, else module) followed by the part's settings.
        /// </summary>
        void CreateFunc(Panel Pl, DOM_new Dom, String func_info)
        {
            string[] separator = { "---" };
            String[] sArray_Func = func_info.Split(new char[] { '#' }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < sArray_Func.Length; i++)
            {
                String[] sArray_Set = sArray_Func[i].Split(separator, StringSplitOptions.RemoveEmptyEntries);
                // ReadXml loads the static Cls_ReadCFPMSAXmlFile fields that the branches below
                // read, so they must be used before the next ReadXml; an entry whose file fails to
                // load is skipped.
                if (Cls_ReadCFPMSAXmlFile.ReadXml(sArray_Set[0].Trim()) != 1)
                {
                    continue;
                }
                // The tests run in order: "DOM" anywhere wins, then a leading 'H' marks host
                // lanes, then "Lane" marks network lanes, and anything else is a module workbook.
                if (sArray_Set[0].IndexOf("DOM") != -1)
                {
                    Cls_Utility.CreateDOM(Dom, Pl, sArray_Set, Cls_ReadCFPMSAXmlFile.Str_DOM_Name, Cls_ReadCFPMSAXmlFile.Int_DOM_Channel_Num, Cls_ReadCFPMSAXmlFile.Str_DOM_TH_Addr, Cls_ReadCFPMSAXmlFile.Str_DOM_Val_Addr, Cls_ReadCFPMSAXmlFile.Str_DOM_Attrib, Cls_ReadCFPMSAXmlFile.Str_DOM_Dev, Cls_ReadCFPMSAXmlFile.Str_DOM_Comm_Frame);
                }
                else if (sArray_Set[0][0] == 'H')
                {
                    // A later matching entry reassigns the field, so the I2C update, reads and
                    // PRBS layout use only the last group of each kind.
                    Cf_Host_Lanes = Normal.Create<MultiLanes>(Cls_ReadCFPMSAXmlFile.Str_Ctrl_FAWS_Title, Cls_ReadCFPMSAXmlFile.Str_Ctrl_FAWS_Item_Location, Cls_ReadCFPMSAXmlFile.Str_Ctrl_FAWS_Item_Name, Cls_ReadCFPMSAXmlFile.Str_Ctrl_FAWS_Item_Dev, Cls_ReadCFPMSAXmlFile.Str_Ctrl_FAWS_Item_Comm_Frame, Cls_ReadCFPMSAXmlFile.Str_Ctrl_FAWS_Item_Addr, Cls_ReadCFPMSAXmlFile.Str_Ctrl_FAWS_Item_Bit, Cls_ReadCFPMSAXmlFile.Str_Ctrl_FAWS_Item_Init_Value, Cls_ReadCFPMSAXmlFile.Str_Ctrl_FAWS_Item_Type, Cls_ReadCFPMSAXmlFile.Str_Ctrl_FAWS_Item_Num, Cls_ReadCFPMSAXmlFile.Str_Ctrl_FAWS_Item_Des_Multi);
                    Cls_Utility.AddCf(Cf_Host_Lanes, Pl, sArray_Set, Cf_Lanes_CheckedChanged);
                }
                else if (sArray_Set[0].IndexOf("Lane") != -1)
                {
                    Cf_Lanes = Normal.Create<MultiLanes>(Cls_ReadCFPMSAXmlFile.Str_Ctrl_FAWS_Title, Cls_ReadCFPMSAXmlFile.Str_Ctrl_FAWS_Item_Location, Cls_ReadCFPMSAXmlFile.Str_Ctrl_FAWS_Item_Name, Cls_ReadCFPMSAXmlFile.Str_Ctrl_FAWS_Item_Dev, Cls_ReadCFPMSAXmlFile.Str_Ctrl_FAWS_Item_Comm_Frame, Cls_ReadCFPMSAXmlFile.Str_Ctrl_FAWS_Item_Addr, Cls_ReadCFPMSAXmlFile.Str_Ctrl_FAWS_Item_Bit, Cls_ReadCFPMSAXmlFile.Str_Ctrl_FAWS_Item_Init_Value, Cls_ReadCFPMSAXmlFile.Str_Ctrl_FAWS_Item_Type, Cls_ReadCFPMSAXmlFile.Str_Ctrl_FAWS_Item_Num, Cls_ReadCFPMSAXmlFile.Str_Ctrl_FAWS_Item_Des_Multi);
                    Cls_Utility.AddCf(Cf_Lanes, Pl, sArray_Set, Cf_Lanes_CheckedChanged);
                }
                else
                {
                    Cf_Mod = Normal.Create<Normal>(Cls_ReadCFPMSAXmlFile.Str_Ctrl_FAWS_Title, Cls_ReadCFPMSAXmlFile.Str_Ctrl_FAWS_Item_Location, Cls_ReadCFPMSAXmlFile.Str_Ctrl_FAWS_Item_Name, Cls_ReadCFPMSAXmlFile.Str_Ctrl_FAWS_Item_Dev, Cls_ReadCFPMSAXmlFile.Str_Ctrl_FAWS_Item_Comm_Frame, Cls_ReadCFPMSAXmlFile.Str_Ctrl_FAWS_Item_Addr, Cls_ReadCFPMSAXmlFile.Str_Ctrl_FAWS_Item_Bit, Cls_ReadCFPMSAXmlFile.Str_Ctrl_FAWS_Item_Init_Value, Cls_ReadCFPMSAXmlFile.Str_Ctrl_FAWS_Item_Type, Cls_ReadCFPMSAXmlFile.Str_Ctrl_FAWS_Item_Num, Cls_ReadCFPMSAXmlFile.Str_Ctrl_FAWS_Item_Des_Multi);
                    Cls_Utility.AddCf(Cf_Mod, Pl, sArray_Set, Cf_Mod_CheckedChanged);
                }
            }
        }

        /// <summary>
        /// The PRBS entry naming host or network ("prbs xml---size mode---w,h---type---active
        /// lanes---..."), laid out under the lanes of its tab.
        /// </summary>
        void CreatePRBS(PRBS Prbs, TabPage Tp, String prbs_info, String host_or_network, MultiLanes[] Cf)
        {
            string[] separator = { "---" };
            foreach (String str_func in prbs_info.Split(new char[] { '#' }, StringSplitOptions.RemoveEmptyEntries))
            {
                String[] sArray_Set = str_func.Split(separator, StringSplitOptions.RemoveEmptyEntries);
                // Only entries naming this tab's side ("Host" or "Network", any case) are used; if
                // several match, the last one's settings win.
                if (sArray_Set[0].IndexOf(host_or_network, StringComparison.OrdinalIgnoreCase) == -1)
                {
                    continue;
                }
                Prbs.HostOrNetwork = host_or_network;
                Prbs.Title = host_or_network + " Lane PRBS";
                // Column counts come from the first lane control, keeping the PRBS columns aligned
                // with the lanes above it; without lanes the PRBS keeps its own defaults.
                if ((Cf != null) && (Cf[0] != null))
                {
                    Prbs.Init_Col_Num = Cf[0].Int_Init_Col_Num;
                    Prbs.Col_Num = Cf[0].Int_Col_Num;
                }
                Prbs.Str_SizeMode = sArray_Set[1].Trim();
                // Any size mode other than "Auto" needs a "width,height" third field, for example
                // "300,120".
                if (sArray_Set[1].Trim() != "Auto")
                {
                    Prbs.Size_Control = new Size(Convert.ToInt32(sArray_Set[2].Trim().Split(',')[0]), Convert.ToInt32(sArray_Set[2].Trim().Split(',')[1]));
                }
                // Settings are applied even when the PRBS file fails to load, but the control is
                // added to the tab only on success.
                if (Cls_ReadCFPMSAXmlFile.ReadXml(sArray_Set[0].Trim()) == 1)
                {
                    Prbs.Active_Col_Num = Cls_ReadCFPMSAXmlFile.Int_PRBS_Lane;
                    Prbs.Pattern = Cls_ReadCFPMSAXmlFile.Str_Pattern;
                    Prbs.EN = Cls_ReadCFPMSAXmlFile.Str_EN;
                    Prbs.ERRC = Cls_ReadCFPMSAXmlFile.Str_ERRC;
                    Prbs.BitCount = Cls_ReadCFPMSAXmlFile.Str_BitCount;
                    Prbs.Dock = DockStyle.Bottom;
                    Tp.Controls.Add(Prbs);
                }
            }
        }
        #endregion

        #region Create_CFP_MSA_Table
        /// <summary>
        /// Builds the table tab from the first MSA entry only; a title taken before "---" labels
        /// the tab, as in CreateTab.
        /// </summary>
        void CreateMSATable(String info, String func_info)
        {
            String[] sArray_Func = func_info.Split('#');

            string[] separator = { "---" };
            Tp_MSA_Table.BackColor = Color.White;
            Tp_MSA_Table.ForeColor = Color.Black;
            Tp_MSA_Table.Text = info.Split(separator, StringSplitOptions.RemoveEmptyEntries)[0].Trim();
            Tab.TabPages.Add(Tp_MSA_Table);
            Tab.SelectedTab = Tp_MSA_Table;


            Pl_MSA_Table.AutoScroll = true;
            Pl_MSA_Table.BackColor = Color.White;
            Pl_MSA_Table.Dock = DockStyle.Fill;
            Tp_MSA_Table.Controls.Add(Pl_MSA_Table);

            // Split keeps empty fields so positions stay fixed, and field 1 is the "x,y" location;
            // the entry needs at least two fields.
            String[] sArrary_Mt = sArray_Func[0].Split(separator, StringSplitOptions.None);

#region Mt
            #region Origin

            // The table's busy notices are forwarded to the page's own Doing/Done indicator.
            Mt.IsDoing += new DoingEvent(Mt_IsDoing);
            Mt.IsDone += new DoneEvent(Mt_IsDone);

            Mt.Str_Source_Path = GlobalPaths.MSAFolderFullPath;
            Mt.Is_NVR = true;
            Mt.Need_Zoom = false;

            // An empty field or "0,0" leaves the control at its default location.
            if ((sArrary_Mt[1].Trim() != "") && (sArrary_Mt[1].Trim() != "0,0"))
            {
                Mt.Location = new System.Drawing.Point(Convert.ToInt32(sArrary_Mt[1].Trim().Split(',')[0]), Convert.ToInt32(sArrary_Mt[1].Trim().Split(',')[1]));
            }
            Pl_MSA_Table.Controls.Add(Mt);
            #endregion
#endregion
        }
        #endregion

        #region AllDone Sub
        private void Mt_IsDone()
        {
            this.Done();
        }
        private void Mt_IsDoing(string text)
        {
            this.Doing(text);
        }
        #endregion

        #region Read to Display
        #region Read_CtrlFAWS
        /// <summary>
        /// Reads module, then host-lane, then network-lane groups, stopping at the first code other
        /// than 1.
        /// </summary>
        int Read_Ctrl_FAWS()
        {
            int ret = 0;
            ret = Read_Mod_Ctrl_FAWS();
            if (ret == 1)
            {
                ret = Read_Host_Ctrl_FAWS();
                if (ret == 1)
                {
                    ret = Read_Lanes_Ctrl_FAWS();
                }
            }
            return ret;
        }
        int Read_Mod_Ctrl_FAWS()
        {
            // Passes the page itself along with the group to the shared reader and returns its
            // code unchanged.
            return Cls_Utility.ReadCfValues(this, Cf_Mod);
        }
        int Read_Host_Ctrl_FAWS()
        {
            return Cls_Utility.ReadCfValues(this, Cf_Host_Lanes);
        }
        int Read_Lanes_Ctrl_FAWS()
        {
            return Cls_Utility.ReadCfValues(this, Cf_Lanes);
        }
        #endregion
        #region Read_DOM
        /// <summary>
        /// Returns GetDOM's code unchanged, so 1 means success for the refresh chain.
        /// </summary>
        int Read_Mod_DOM()
        {
            int ret = 0;
            ret = Dom_Mod.GetDOM();
            return ret;
        }
        int Read_Lanes_DOM()
        {
            int ret = 0;
            ret = Dom_Lanes.GetDOM();
            return ret;
        }
        #endregion
        #region Auto_Update
        /// <summary>
        /// Each pass reads module DOM, module Ctrl_FAWS, lane DOM and lane Ctrl_FAWS, each under
        /// its own busy label; host-lane groups are read only by the refresh button. Any failure
        /// resets the label, which ends the loop after that pass.
        /// </summary>
        private void Autoupdating()
        {
            int ret;
            do
            {
                this.Doing("DOM");
                ret = Read_Mod_DOM();
                this.Done();
                if (ret == 1)
                {
                    this.Doing("Ctrl_FAWS");
                    ret = Read_Mod_Ctrl_FAWS();
                    this.Done();
                    if (ret == 1)
                    {
                        this.Doing("DOM");
                        ret = Read_Lanes_DOM();
                        this.Done();
                        if (ret == 1)
                        {
                            this.Doing("Ctrl_FAWS");
                            ret = Read_Lanes_Ctrl_FAWS();
                            this.Done();
                            if (ret != 1)
                            {
                                Bt_Auto_Update.Text = "Start Auto Update";
                            }
                        }
                        else
                        {
                            Bt_Auto_Update.Text = "Start Auto Update";
                        }
                    }
                    else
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
        #endregion
        #endregion
        #region Designr
        #region Dispose
        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container; the base Dispose handles the rest of the control.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
        #region Designer 支援的程式碼

        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 此為設計工具支援所需的方法 - 請勿使用程式碼編輯器修改
        /// 這個方法的內容。
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // CFP_MSA
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Name = "CFP_MSA";
            this.Size = new System.Drawing.Size(800, 660);
            this.Load += new System.EventHandler(this.CFP_MSA_Load);
            this.ResumeLayout(false);

        }
        #endregion
        #endregion
    }
    #endregion

    #region Cls

    #region Cls_Interface
    /// <summary>
    /// Factory that hands the page to its host as the base TWControl type.
    /// </summary>
    class Cls_Interface
    {
        static public TWControl.TWControl Create()
        {
            CFP_MSA cf = new CFP_MSA();
            return ((TWControl.TWControl)cf);
        }
    }
    #endregion
    #endregion
}
