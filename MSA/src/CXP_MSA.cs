/*
 * Builds a configurable MSA monitoring page inside a TWControl host. On first load it reads the
 * MSA config through Cls_ReadCXPMSAXmlFile and sends each '#'-separated function entry to the
 * module, lanes, Rx control and MSA table parts. It lays those parts out in a tab control above a
 * bottom bar with Refresh and Auto Update buttons. Cls_ReadCXPMSAXmlFile works as shared static
 * state: each ReadXml call fills its fields, and the creating method reads them right after. A
 * refresh reads module DOM, module Ctrl_FAWS, lanes DOM, lanes Ctrl_FAWS and Rx control in that
 * order, stopping at the first result other than 1, while two event handlers push the host's I2C
 * address and comm frame into the parts.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Xml.Serialization;
using System.Drawing;
using System.ComponentModel;
using System.Xml.XPath;
using TWControl;
using Utility;
using eDriver_IO;
using DOM;
using Control_FAWS_new;
using MSA_Table_128Word;
using MSA_Table_256Byte;

namespace MSA
{
    public partial class CXP_MSA : TWControl.TWControl
    {
        /// <summary>
        /// Raw config strings copied from Cls_ReadCXPMSAXmlFile on load: the page info
        /// ("title---w,h"), the '#'-separated component list and the '#'-separated function list.
        /// </summary>
        private string str_frm_info = "";
        private string str_frm_component = "";
        private string str_frm_function = "";
        private byte[] ByteArr_Read;

        /// <summary>
        /// Bottom bar, 22 pixels high, that holds the Refresh and Auto Update buttons.
        /// </summary>
        private Panel Pl_Top = new Panel();
        /// <summary>
        /// Plain 5-pixel strip docked to the bottom next to Pl_Top; it holds no controls.
        /// </summary>
        private Panel Pl_Visual1 = new Panel();

        private TabControl Tab = new TabControl();
        /// <summary>
        /// Tp_MSA hosts the module, lanes and Rx control groups; Tp_MSA_Table hosts only the MSA
        /// table control.
        /// </summary>
        private TabPage Tp_MSA = new TabPage();
        private TabPage Tp_MSA_Table = new TabPage();

        #region Own Component
        //Mod
        private GroupBox Grb_Mod = new GroupBox();
        private Panel Pl_Mod = new Panel();
        /// <summary>
        /// Null until a Ctrl_FAWS workbook for the module part is read. Each Ctrl_FAWS entry
        /// replaces the array, so reads and I2C updates reach the controls of the last such entry
        /// only.
        /// </summary>
        private Control_FAWS_new.Normal[] Cf_Mod;
        /// <summary>
        /// Module DOM display, filled by CreateDOM during load and read by Read_Mod_DOM.
        /// </summary>
        private DOM_new Dom_Mod = new DOM_new(); //Mod DOM control

        //Lanes
        private GroupBox Grb_Lanes = new GroupBox();
        private Panel Pl_Lanes = new Panel();
        /// <summary>
        /// Follows the same rule as Cf_Mod: null until a lanes Ctrl_FAWS workbook is read, then
        /// replaced by each such entry.
        /// </summary>
        private Control_FAWS_new.MultiLanes[] Cf_Lanes;
        private DOM_new Dom_Lanes = new DOM_new(); //Lanes DOM control

        //Rx_Control
        private GroupBox Grb_Rx_Control = new GroupBox();
        private Panel Pl_Rx_Control = new Panel();
        /// <summary>
        /// Rx control part, read last in every refresh pass.
        /// </summary>
        private Pre_Emp_Amp Pea = new Pre_Emp_Amp();

        //Refresh MSA
        private Button Bt_Refresh_MSA = new Button();
        /// <summary>
        /// Its Text doubles as the auto update state: "Stop Auto Update" means the loop in
        /// Autoupdating keeps running.
        /// </summary>
        private Button Bt_Auto_Update = new Button();

        //MSA Table
        private Panel Pl_MSA_Table = new Panel();
        /// <summary>
        /// MSA table control; neither refresh nor auto update reads it, and it reports its own busy
        /// state through IsDoing and IsDone.
        /// </summary>
        private MSA_Table_256Byte.MSA_Table_256Byte Mt = new MSA_Table_256Byte.MSA_Table_256Byte();
        #endregion
        /// <summary>
        /// Cleared only at the end of a successful build. A Load whose config read fails lets a
        /// later Load try again, while a successful build is never repeated.
        /// </summary>
        private bool bl_first_load = true;
        public CXP_MSA()
        {
            // InitializeComponent hooks Load, where all parts are built; the constructor itself
            // creates no part.
            InitializeComponent();
            this.BackColor = Color.White;
            SetStyle(ControlStyles.Selectable | ControlStyles.OptimizedDoubleBuffer | ControlStyles.SupportsTransparentBackColor | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.ResizeRedraw, true);
            this.I2CChanged += new I2CAddrChangedEvent(CXP_MSA_I2CChanged);
            this.CommFrameChanged += new CommFrameChangedEvent(CXP_MSA_CommFrameChanged);
        }
        /// <summary>
        /// Switches every part to the global I2C address: the DOM, Rx control and table controls
        /// each get the flag plus the numeric address.
        /// </summary>
        private void CXP_MSA_I2CChanged()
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
                    // Ctrl_FAWS controls hold one address string per item. Each string is
                    // overwritten with the host address in upper-case hex with a "0x" prefix,
                    // keeping the array length; for example, I2C_Addr 160 gives "0xA0".
                    string[] i2caddrs = new string[Cf_Lanes[i].I2CAddr.Length];
                    for (int j = 0; j < i2caddrs.Length; j++)
                    {
                        i2caddrs[j] = "0x" + Convert.ToString(this.I2C_Addr, 16).ToUpper();
                    }
                    this.Cf_Lanes[i].I2CAddr = i2caddrs;
                }
            }
            if (Cf_Mod != null)
            {
                for (int i = 0; i < Cf_Mod.Length; i++)
                {
                    string[] i2caddrs = new string[Cf_Mod[i].I2CAddr.Length];
                    for (int j = 0; j < i2caddrs.Length; j++)
                    {
                        i2caddrs[j] = "0x" + Convert.ToString(this.I2C_Addr, 16).ToUpper();
                    }
                    this.Cf_Mod[i].I2CAddr = i2caddrs;
                }
            }
            if (Pea != null)
            {
                Pea.bl_use_global_i2c_addr = true;
                Pea.I2C_Addr = this.I2C_Addr;
            }
            if (Mt != null)
            {
                Mt.bl_use_global_i2c_addr = true;
                Mt.I2C_Addr = this.I2C_Addr;
            }
        }
        /// <summary>
        /// Ctrl_FAWS arrays are not touched here; their change handlers substitute this.Comm_Frame
        /// themselves when bl_use_global_comm_frame is set.
        /// </summary>
        private void CXP_MSA_CommFrameChanged()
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
            if (Pea != null)
            {
                Pea.bl_use_global_comm_frame = true;
                Pea.Comm_Frame = this.Comm_Frame;
            }
            if (Mt != null)
            {
                Mt.bl_use_global_comm_frame = true;
                Mt.Comm_Frame = this.Comm_Frame;
            }
        }

        #region bt event
        /// <summary>
        /// Start runs Autoupdating inside this handler, so the handler returns only when the loop
        /// ends. The Stop branch just restores the text, and the loop's while test then ends it
        /// after the current pass.
        /// </summary>
        private void Bt_Auto_Update_Click(object sender, EventArgs e)
        {
            if (Bt_Auto_Update.Text == "Start Auto Update")
            {
                // This Doing/Done pair brackets the whole run, besides the per-step pairs inside
                // the loop.
                Doing("Auto Updating");
                Bt_Auto_Update.Text = "Stop Auto Update";
                Autoupdating();
                Done();
            }
            else
            {
                Bt_Auto_Update.Text = "Start Auto Update";
            }
        }

        private void Bt_Refresh_MSA_Click(object sender, EventArgs e)
        {
            // The result of the refresh is discarded here.
            Doing("Refreshing");
            MSA_RefreshPage();
            Done();
        }

        /// <summary>
        /// Reads every part once, each step only when the one before returned 1. The result is 1
        /// only if all five succeed; otherwise it is the first failing result, and later parts stay
        /// unread.
        /// </summary>
        private int MSA_RefreshPage()
        {
            int iRet = 0;
            iRet = Read_Mod_DOM();
            if (iRet == 1)
            {
                iRet = Read_Mod_Ctrl_FAWS();
                if (iRet == 1)
                {
                    iRet = Read_Lanes_DOM();
                    if (iRet == 1)
                    {
                        iRet = Read_Lanes_Ctrl_FAWS();
                        if (iRet == 1)
                        {
                            iRet = Read_Rx_Control();
                        }
                    }
                }
            }
            return iRet;
        }
        #endregion
        #region Create CXP_MSA
        /// <summary>
        /// Nothing is built unless Read_MSA_Config_ini returns 1 and the info string is non-empty.
        /// </summary>
        private void CXP_MSA_Load(object sender, EventArgs e)
        {
            if (bl_first_load)
            {
                this.BackColor = Color.White;
                int iret = Cls_ReadCXPMSAXmlFile.Read_MSA_Config_ini();
                if (iret == 1)
                {
                    str_frm_info = Cls_ReadCXPMSAXmlFile.Str_MSA_Info;
                    str_frm_component = Cls_ReadCXPMSAXmlFile.Str_MSA_Component;
                    str_frm_function = Cls_ReadCXPMSAXmlFile.Str_MSA_Function;
                    if (str_frm_info != "")
                    {
                        string[] ss1 = { "---" };
                        // Info must hold at least one "---", since info[1] is read. For example,
                        // "CXP MSA --- 800,600" sets the title to "CXP MSA" and the size to 800 by
                        // 600; an empty or "0,0" size keeps the current one.
                        string[] info = str_frm_info.Split(ss1, StringSplitOptions.None);
                        this.Text = info[0].Trim();
                        if (info[1].Trim() != "" && info[1].Trim() != "0,0")
                        {
                            int x = Convert.ToInt32(info[1].Trim().Split(',')[0]);
                            this.Size = new Size(x, Convert.ToInt32(info[1].Trim().Split(',')[1]));
                        }
                        this.AutoScroll = true;
                        this.BackColor = Color.White;
                        // Both lists are needed for any part to be built; without them only the
                        // button bar is added.
                        if (str_frm_component != "" && str_frm_function != "")
                        {
                            string[] str_components = str_frm_component.Split('#');
                            string[] str_functions = str_frm_function.Split('#');
                            string str_func_Mod = "";
                            string str_func_Lane = "";
                            string str_func_Rx = "";
                            string str_func_MSA_Table = "";
                            // An entry can feed several parts. It goes to the module part if it
                            // contains "Mod" anywhere, to lanes if its first character is 'L', to
                            // Rx if it starts with 'R', and to the table if it contains "MSA",
                            // with both searches case-insensitive. An entry such as
                            // "Lane_Mod_DOM.xml---..." goes to both module and lanes, and every
                            // entry must be non-empty because its first character is read.
                            for (int i = 0; i < str_functions.Length; i++)
                            {
                                if (str_functions[i].IndexOf("Mod", StringComparison.OrdinalIgnoreCase) != -1)
                                {
                                    str_func_Mod = str_func_Mod + str_functions[i] + "#";
                                }
                                if (str_functions[i][0] == 'L')
                                {
                                    str_func_Lane = str_func_Lane + str_functions[i] + "#";
                                }
                                if (str_functions[i][0] == 'R')
                                {
                                    str_func_Rx = str_func_Rx + str_functions[i] + "#";
                                }
                                if (str_functions[i].IndexOf("MSA", StringComparison.OrdinalIgnoreCase) != -1)
                                {
                                    str_func_MSA_Table = str_func_MSA_Table + str_functions[i] + "#";
                                }
                            }
                            // Drops the trailing '#' so the part builders' Split('#') yields no
                            // empty last entry.
                            str_func_Mod = str_func_Mod.TrimEnd('#');
                            str_func_Lane = str_func_Lane.TrimEnd('#');
                            str_func_Rx = str_func_Rx.TrimEnd('#');
                            str_func_MSA_Table = str_func_MSA_Table.TrimEnd('#');
                            //Create Tab
                            Tab.Font = new Font("Tahoma", 8, FontStyle.Bold);
                            Tab.Dock = DockStyle.Fill;
                            this.Controls.Add(Tab);
                            Tab.SelectedIndexChanged += new EventHandler(Tab_SelectedIndexChanged);
                            // The keyword is looked up anywhere in the component string, but each
                            // part takes its info by fixed position: 0 module, 1 lanes, 2 Rx, 3
                            // MSA table. The list must therefore hold enough '#'-separated fields
                            // for every part it names.
                            if (str_frm_component.IndexOf("Lane", StringComparison.OrdinalIgnoreCase) != -1)
                            {
                                if (str_func_Lane != "")
                                {
                                    // Lanes are built before the module part, which is why
                                    // CreateModPart sends its group to the back.
                                    CreateLanesPart(str_components[1].Trim(), str_func_Lane);
                                }
                            }
                            if (str_frm_component.IndexOf("Module", StringComparison.OrdinalIgnoreCase) != -1)
                            {
                                if (str_func_Mod != "")
                                {
                                    CreateModPart(str_components[0].Trim(), str_func_Mod);
                                }
                            }
                            if (str_frm_component.IndexOf("Rx", StringComparison.OrdinalIgnoreCase) != -1)
                            {
                                if (str_func_Rx != "")
                                {
                                    CreatePreEAmp(str_components[2].Trim(), str_func_Rx);
                                }
                            }
                            if (str_frm_component.IndexOf("MSA Table", StringComparison.OrdinalIgnoreCase) != -1)
                            {
                                if (str_func_MSA_Table != "")
                                {
                                    CreateMSATable(str_components[3].Trim(), str_func_MSA_Table);
                                }
                            }
                        }
                        // The bar and both buttons are added even when no part was created.
                        Pl_Top.Dock = DockStyle.Bottom;
                        Pl_Top.BackColor = SystemColors.Control;
                        Pl_Top.Height = 22;
                        this.Controls.Add(Pl_Top);
                        Bt_Refresh_MSA.BackColor = Color.White;
                        Bt_Refresh_MSA.Text = "Refresh MSA Info";
                        Bt_Refresh_MSA.Font = new Font("Tahoma", 8);
                        Bt_Refresh_MSA.Width = 115;
                        Bt_Refresh_MSA.Dock = DockStyle.Right;
                        Pl_Top.Controls.Add(Bt_Refresh_MSA);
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
                        // CreateMSATable selects the table page; this switches back to the first
                        // page. If that changes the selection, Tab_SelectedIndexChanged makes both
                        // buttons visible again.
                        Tab.SelectedIndex = 0;
                        bl_first_load = false;
                    }
                }
            }
        }

        /// <summary>
        /// Both buttons are hidden on any page whose title contains "Table" (case-sensitive match),
        /// since refresh and auto update read only the Tp_MSA parts.
        /// </summary>
        private void Tab_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (Tab.SelectedTab.Text.IndexOf("Table") != -1)
            {
                Bt_Refresh_MSA.Visible = false;
                Bt_Auto_Update.Visible = false;
            }
            else
            {
                Bt_Refresh_MSA.Visible = true;
                Bt_Auto_Update.Visible = true;
            }
        }

        /// <summary>
        /// Each function entry names a DOM or a Ctrl_FAWS workbook, followed by the part's
        /// settings; a workbook that can't be read leaves its part out.
        /// </summary>
        private void CreateModPart(string info, string func_info)
        {
            string[] str_arr_p = { "---" };

            string[] str_arr_func_info = func_info.Split('#');

            Cls_Utility.CreatePart(Tab, Tp_MSA, Grb_Mod, Pl_Mod, info);

            // Docked first, so the module part stays above the lanes part built before it.
            Grb_Mod.SendToBack();

            for (int i = 0; i < str_arr_func_info.Length; i++)
            {
                // RemoveEmptyEntries makes element 0 the workbook name even after a leading "---";
                // the remaining elements are the settings passed to CreateDOM or AddCf.
                string[] str_arr_func_list = str_arr_func_info[i].Split(str_arr_p, StringSplitOptions.RemoveEmptyEntries);

                // ReadXml fills Cls_ReadCXPMSAXmlFile's static fields, which the calls below read,
                // so this read must come first with no other ReadXml in between.
                if (Cls_ReadCXPMSAXmlFile.ReadXml(str_arr_func_list[0].Trim()) != 1)
                {
                    continue;
                }

                // A workbook name containing "DOM" builds the DOM display; any other name is taken
                // as Ctrl_FAWS.
                if (str_arr_func_list[0].IndexOf("DOM", StringComparison.OrdinalIgnoreCase) != -1)
                {
                    Cls_Utility.CreateDOM(Dom_Mod, Pl_Mod, str_arr_func_list, Cls_ReadCXPMSAXmlFile.Str_DOM_Name, Cls_ReadCXPMSAXmlFile.Int_DOM_Channel_Num, Cls_ReadCXPMSAXmlFile.Str_DOM_TH_Addr, Cls_ReadCXPMSAXmlFile.Str_DOM_Val_Addr, Cls_ReadCXPMSAXmlFile.Str_DOM_Attrib, Cls_ReadCXPMSAXmlFile.Str_DOM_Dev, Cls_ReadCXPMSAXmlFile.Str_DOM_Comm_Frame);
                }
                else
                {
                    Cf_Mod = Normal.Create<Normal>(Cls_ReadCXPMSAXmlFile.Str_Ctrl_FAWS_Title, Cls_ReadCXPMSAXmlFile.Str_Ctrl_FAWS_Item_Location, Cls_ReadCXPMSAXmlFile.Str_Ctrl_FAWS_Item_Name, Cls_ReadCXPMSAXmlFile.Str_Ctrl_FAWS_Item_Dev, Cls_ReadCXPMSAXmlFile.Str_Ctrl_FAWS_Item_Comm_Frame, Cls_ReadCXPMSAXmlFile.Str_Ctrl_FAWS_Item_Addr, Cls_ReadCXPMSAXmlFile.Str_Ctrl_FAWS_Item_Bit, Cls_ReadCXPMSAXmlFile.Str_Ctrl_FAWS_Item_Init_Value, Cls_ReadCXPMSAXmlFile.Str_Ctrl_FAWS_Item_Type, Cls_ReadCXPMSAXmlFile.Str_Ctrl_FAWS_Item_Num, Cls_ReadCXPMSAXmlFile.Str_Ctrl_FAWS_Item_Des_Multi);
                    // Cf_Mod_CheckedChanged becomes the items' change handler and sends each
                    // change through Edriver_Msa_Set_Control_Alrm.
                    Cls_Utility.AddCf(Cf_Mod, Pl_Mod, str_arr_func_list, Cf_Mod_CheckedChanged);
                }
            }
        }

        /// <summary>
        /// Each function entry names a DOM or a Ctrl_FAWS workbook, followed by the part's
        /// settings; a workbook that can't be read leaves its part out.
        /// </summary>
        private void CreateLanesPart(string info, string func_info)
        {
            string[] str_arr_p = { "---" };

            string[] str_arr_func_info = func_info.Split('#');

            Cls_Utility.CreatePart(Tab, Tp_MSA, Grb_Lanes, Pl_Lanes, info);

            for (int i = 0; i < str_arr_func_info.Length; i++)
            {
                string[] str_arr_func_list = str_arr_func_info[i].Split(str_arr_p, StringSplitOptions.RemoveEmptyEntries);

                // Follows the same static-field rule as CreateModPart: the read must directly
                // precede the CreateDOM or Create call that uses it.
                if (Cls_ReadCXPMSAXmlFile.ReadXml(str_arr_func_list[0].Trim()) != 1)
                {
                    continue;
                }

                if (str_arr_func_list[0].IndexOf("DOM", StringComparison.OrdinalIgnoreCase) != -1)
                {
                    Cls_Utility.CreateDOM(Dom_Lanes, Pl_Lanes, str_arr_func_list, Cls_ReadCXPMSAXmlFile.Str_DOM_Name, Cls_ReadCXPMSAXmlFile.Int_DOM_Channel_Num, Cls_ReadCXPMSAXmlFile.Str_DOM_TH_Addr, Cls_ReadCXPMSAXmlFile.Str_DOM_Val_Addr, Cls_ReadCXPMSAXmlFile.Str_DOM_Attrib, Cls_ReadCXPMSAXmlFile.Str_DOM_Dev, Cls_ReadCXPMSAXmlFile.Str_DOM_Comm_Frame);
                }
                else
                {
                    // Builds MultiLanes items; like Cf_Mod, Cf_Lanes is replaced by each Ctrl_FAWS
                    // entry.
                    Cf_Lanes = Normal.Create<MultiLanes>(Cls_ReadCXPMSAXmlFile.Str_Ctrl_FAWS_Title, Cls_ReadCXPMSAXmlFile.Str_Ctrl_FAWS_Item_Location, Cls_ReadCXPMSAXmlFile.Str_Ctrl_FAWS_Item_Name, Cls_ReadCXPMSAXmlFile.Str_Ctrl_FAWS_Item_Dev, Cls_ReadCXPMSAXmlFile.Str_Ctrl_FAWS_Item_Comm_Frame, Cls_ReadCXPMSAXmlFile.Str_Ctrl_FAWS_Item_Addr, Cls_ReadCXPMSAXmlFile.Str_Ctrl_FAWS_Item_Bit, Cls_ReadCXPMSAXmlFile.Str_Ctrl_FAWS_Item_Init_Value, Cls_ReadCXPMSAXmlFile.Str_Ctrl_FAWS_Item_Type, Cls_ReadCXPMSAXmlFile.Str_Ctrl_FAWS_Item_Num, Cls_ReadCXPMSAXmlFile.Str_Ctrl_FAWS_Item_Des_Multi);
                    Cls_Utility.AddCf(Cf_Lanes, Pl_Lanes, str_arr_func_list, Cf_Lanes_CheckedChanged);
                }
            }
        }

        /// <summary>
        /// Turns an item's comma-separated change string into an Edriver_Msa_Set_Control_Alrm call.
        /// Field 0 is a hex I2C address, field 1 a hex comm frame, fields 2 and 3 are rejoined with
        /// a comma and sent as character codes, and field 4 is a decimal count. For example,
        /// "A0,1,12,3,2" gives id 160, ic 1, bytes 0x31 0x32 0x2C 0x33 and ll 2.
        /// </summary>
        private void Cf_Mod_CheckedChanged(string info)
        {
            string[] sArr_info = info.Split(',');
            // Fields 0 and 1 are parsed even when the global flags override them, so they must
            // still be valid hex.
            int id = Convert.ToInt32(sArr_info[0].Trim(), 16);
            if (bl_use_global_i2c_addr)
            {
                id = this.I2C_Addr;
            }
            int ic = Convert.ToInt32(sArr_info[1].Trim(), 16);
            if (bl_use_global_comm_frame)
            {
                ic = this.Comm_Frame;
            }
            string str = sArr_info[2] + "," + sArr_info[3];
            Byte[] a = new Byte[str.Length];
            for (int j = 0; j < a.Length; j++)
            {
                // Convert.ToByte on a char takes its code, which must be below 256 or the
                // conversion throws.
                a[j] = Convert.ToByte(str[j]);
            }
            int ll = Convert.ToInt32(sArr_info[4].Trim());
            int iRet = Cls_edriver_msa_dll.Edriver_Msa_Set_Control_Alrm(id, ic, 1, ll, a, out ByteArr_Error, ByteArr_Error.Length);
            ErrorcodeControl("Set Ctrl_FAWS:", iRet, ByteArr_Error);
        }

        /// <summary>
        /// Parses and sends exactly as Cf_Mod_CheckedChanged does; a change to the field layout
        /// must be made in both.
        /// </summary>
        private void Cf_Lanes_CheckedChanged(string info)
        {
            string[] sArr_info = info.Split(',');
            int id = Convert.ToInt32(sArr_info[0].Trim(), 16);
            if (bl_use_global_i2c_addr)
            {
                id = this.I2C_Addr;
            }
            int ic = Convert.ToInt32(sArr_info[1].Trim(), 16);
            if (bl_use_global_comm_frame)
            {
                ic = this.Comm_Frame;
            }
            string str = sArr_info[2] + "," + sArr_info[3];
            Byte[] a = new Byte[str.Length];
            for (int j = 0; j < a.Length; j++)
            {
                a[j] = Convert.ToByte(str[j]);
            }
            int ll = Convert.ToInt32(sArr_info[4].Trim());
            int iRet = Cls_edriver_msa_dll.Edriver_Msa_Set_Control_Alrm(id, ic, 1, ll, a, out ByteArr_Error, ByteArr_Error.Length);
            ErrorcodeControl("Set Ctrl_FAWS:", iRet, ByteArr_Error);
        }

        /// <summary>
        /// Info is split on "---": the group title is the first non-empty field, and the group
        /// height is the third field counting empty ones. Only the first function entry is used.
        /// </summary>
        private void CreatePreEAmp(string info, string func_info)
        {
            string[] sArr_1 = func_info.Split('#');
            string[] ss1 = { "---" };
            Grb_Rx_Control.BackColor = Color.White;
            Grb_Rx_Control.Font = new Font("Tahoma", 8, FontStyle.Bold);
            Grb_Rx_Control.ForeColor = Color.Black;
            Grb_Rx_Control.Text = info.Split(ss1, StringSplitOptions.RemoveEmptyEntries)[0].Trim();
            Grb_Rx_Control.Height = Convert.ToInt32(info.Split(ss1, StringSplitOptions.None)[2].Trim());
            Grb_Rx_Control.Dock = DockStyle.Bottom;
            Tp_MSA.Controls.Add(Grb_Rx_Control);
            Pl_Rx_Control.AutoScroll = true;
            Pl_Rx_Control.Dock = DockStyle.Fill;
            Grb_Rx_Control.Controls.Add(Pl_Rx_Control);
            // With RemoveEmptyEntries an empty field shifts the later ones, so every field must be
            // filled. The fields are 0 workbook, 1 size mode, 2 "w,h" (read only when the mode is
            // not "Auto"), 3 type, 4 rows, 5 columns and 6 an optional "x,y" location.
            string[] ss_1 = sArr_1[0].Split(ss1, StringSplitOptions.RemoveEmptyEntries);
            Pea.int_name_width = 90;
            Pea.int_cell_width = 46;
            Pea.Str_SizeMode = ss_1[1].Trim();
            if (ss_1[1].Trim() != "Auto")
            {
                Pea.Size_Control = new Size(Convert.ToInt32(ss_1[2].Trim().Split(',')[0]), Convert.ToInt32(ss_1[2].Trim().Split(',')[1]));
            }
            Pea.Str_Type = ss_1[3].Trim();
            Pea.AddrType = "Page";
            Pea.Init_Row_Num = Convert.ToInt32(ss_1[4].Trim());
            Pea.Init_Col_Num = Convert.ToInt32(ss_1[5].Trim());
            if (ss_1.Length > 6 && ss_1[6].Trim() != "" && ss_1[6].Trim() != "0,0")
            {
                Pea.Location = new Point(Convert.ToInt32(ss_1[6].Trim().Split(',')[0]), Convert.ToInt32(ss_1[6].Trim().Split(',')[1]));
            }
            // If this read fails, Pea is never added to the panel, yet Read_Rx_Control still calls
            // its GetValue.
            int iRet = Cls_ReadCXPMSAXmlFile.ReadXml(ss_1[0].Trim());
            if (iRet == 1)
            {
                Pea.Str_Name = Cls_ReadCXPMSAXmlFile.Str_Rx_Control_Name;
                Pea.Col_Num = Cls_ReadCXPMSAXmlFile.Int_Rx_Control_Channel_Num;
                Pea.Str_Addr = Cls_ReadCXPMSAXmlFile.Str_Rx_Control_Addr;
                Pea.Str_DataFormat = Cls_ReadCXPMSAXmlFile.Str_Rx_Control_DataFormat;
                Pea.Str_DataLength = Cls_ReadCXPMSAXmlFile.Str_Rx_Control_DataLength;
                Pea.Str_MSB = Cls_ReadCXPMSAXmlFile.Str_Rx_Control_MSB;
                Pea.Str_LSB = Cls_ReadCXPMSAXmlFile.Str_Rx_Control_LSB;
                Pea.Str_Dev = Cls_ReadCXPMSAXmlFile.Str_Rx_Control_Dev;
                Pea.Str_Comm_Frame = Cls_ReadCXPMSAXmlFile.Str_Rx_Control_Comm_Frame;
                Pea.Str_Delay = Cls_ReadCXPMSAXmlFile.Str_Rx_Control_Delay;
                Pl_Rx_Control.Controls.Add(Pea);
                if (ss_1.Length > 6 && ss_1[6].Trim() != "" && ss_1[6].Trim() != "0,0")
                {
                    Pea.Location = new Point(Convert.ToInt32(ss_1[6].Trim().Split(',')[0]), Convert.ToInt32(ss_1[6].Trim().Split(',')[1]));
                }
            }
        }

        /// <summary>
        /// Only the first function entry is used. It is split with empty fields kept, so field 1 is
        /// always the "x,y" location; empty or "0,0" leaves the default location.
        /// </summary>
        private void CreateMSATable(string info, string func_info)
        {
            string[] sArr_1 = func_info.Split('#');
            string[] ss1 = { "---" };
            Tp_MSA_Table.BackColor = Color.White;
            Tp_MSA_Table.ForeColor = Color.Black;
            Tp_MSA_Table.Text = info.Split(ss1, StringSplitOptions.RemoveEmptyEntries)[0].Trim();
            Tab.TabPages.Add(Tp_MSA_Table);
            // This selection is undone at the end of Load, which switches back to page 0.
            Tab.SelectedTab = Tp_MSA_Table;
            Pl_MSA_Table.AutoScroll = true;
            Pl_MSA_Table.BackColor = Color.White;
            Pl_MSA_Table.Dock = DockStyle.Fill;
            Tp_MSA_Table.Controls.Add(Pl_MSA_Table);
            string[] ss_1 = sArr_1[0].Split(ss1, StringSplitOptions.None);
            // Table busy notices are forwarded to this control's Doing and Done, so they show like
            // the page's own.
            Mt.IsDoing += new DoingEvent(Mt_IsDoing);
            Mt.IsDone += new DoneEvent(Mt_IsDone);
            Mt.Str_Source_Path = Utility.GlobalPaths.MSAFolderFullPath;
            Mt.Bl_Is_RightDocked = false;
            Mt.Is_NVR = false;
            Mt.Need_Zoom = false;
            Mt.Bl_Multi_I2C = false;
            if (ss_1[1].Trim() != "" && ss_1[1].Trim() != "0,0")
            {
                Mt.Location = new Point(Convert.ToInt32(ss_1[1].Trim().Split(',')[0]), Convert.ToInt32(ss_1[1].Trim().Split(',')[1]));
            }
            Pl_MSA_Table.Controls.Add(Mt);
        }

        void Mt_IsDone()
        {
            Done();
        }

        void Mt_IsDoing(string text)
        {
            Doing(text);
        }

        #endregion

        #region Read Data Functions
        /// <summary>
        /// Each Read_ method returns its part's result, and only 1 lets the refresh chain continue.
        /// </summary>
        public int Read_Mod_Ctrl_FAWS()
        {
            return Cls_Utility.ReadCfValues(this, Cf_Mod);
        }

        public int Read_Lanes_Ctrl_FAWS()
        {
            return Cls_Utility.ReadCfValues(this, Cf_Lanes);
        }

        public int Read_Mod_DOM()
        {
            int iRet = 0;
            iRet = Dom_Mod.GetDOM();
            return iRet;
        }

        public int Read_Lanes_DOM()
        {
            int iRet = 0;
            iRet = Dom_Lanes.GetDOM();
            return iRet;
        }

        /// <summary>
        /// Returns 0 when Pea is null, which stops a refresh.
        /// </summary>
        public int Read_Rx_Control()
        {
            int iRet = 0;
            if (Pea != null)
            {
                iRet = Pea.GetValue();
            }
            return iRet;
        }
        #endregion
        /// <summary>
        /// Repeats the refresh chain with a Doing/Done pair around each read. A failing read among
        /// the first four resets the button text and leaves the loop. The Rx result is not checked,
        /// so otherwise the loop runs until the button text stops being "Stop Auto Update".
        /// </summary>
        private void Autoupdating()
        {
            int iRet = 0;
            do
            {
                Doing("DOM");
                iRet = Read_Mod_DOM();
                Done();
                if (iRet == 1)
                {
                    Doing("Ctrl_FAWS");
                    iRet = Read_Mod_Ctrl_FAWS();
                    Done();
                    if (iRet == 1)
                    {
                        Doing("DOM");
                        iRet = Read_Lanes_DOM();
                        Done();
                        if (iRet == 1)
                        {
                            Doing("Ctrl_FAWS");
                            iRet = Read_Lanes_Ctrl_FAWS();
                            Done();
                            if (iRet == 1)
                            {
                                Doing("Pre-E and Amp");
                                iRet = Read_Rx_Control();
                                Done();
                            }
                            else
                            {
                                // Restoring the text lets the next click start a new run instead
                                // of stopping one.
                                Bt_Auto_Update.Text = "Start Auto Update";
                                break;
                            }
                        }
                        else
                        {
                            Bt_Auto_Update.Text = "Start Auto Update";
                            break;
                        }
                    }
                    else
                    {
                        Bt_Auto_Update.Text = "Start Auto Update";
                        break;
                    }
                }
                else
                {
                    Bt_Auto_Update.Text = "Start Auto Update";
                    break;
                }
            } while (Bt_Auto_Update.Text == "Stop Auto Update");
        }
    }
}
