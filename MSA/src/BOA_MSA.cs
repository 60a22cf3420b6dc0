/*
 * A Windows Forms page that builds its parts the first time it loads: module, lanes, Rx
 * pre-emphasis/amplitude, PRBS and an MSA table, all from a configuration read through
 * Cls_ReadBOAMSAXmlFile. Each part is built from the static fields that the reader fills on each
 * ReadXml call, so every call is read at once, before the next one replaces them. After building,
 * the Refresh button runs one read pass over the parts and the Auto Update button repeats such
 * passes; a pass stops at the first part that does not return 1. Changes to the inherited I2C
 * address or communication frame are copied into every child part through the two event handlers.
 */
using System;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using eDriver_IO;
using Control_FAWS_new;
using MSA_Table_256Byte;
using MSA_Table_128Word;
using DOM;
using TWControl;
using Utility;

namespace MSA
{
    public partial class BOA_MSA : TWControl.TWControl
    {
        #region MSA Define
        // 整體區域
        Panel Pl_Top = new Panel();
        /// <summary>
        /// Thin spacer docked at the bottom below the button bar, giving a 5-pixel gap.
        /// </summary>
        Panel Pl_Visual1 = new Panel();
        TabControl Tab = new TabControl();
        /// <summary>
        /// Shared page that the module, lanes, Rx control and PRBS parts all dock into; the MSA
        /// table gets its own page.
        /// </summary>
        TabPage Tp_MSA = new TabPage();
        TabPage Tp_MSA_Table = new TabPage();
        Panel Pl_MSA_Table = new Panel();
        /// <summary>
        /// Receives the two-byte readback in Cf_Lanes_CheckedChanged; it is replaced by a new array
        /// on each call.
        /// </summary>
        private byte[] ByteArr_Read;

        // Module DOM
        GroupBox Grb_Mod = new GroupBox();
        Panel Pl_Mod = new Panel();
        /// <summary>
        /// Filled by Cls_Utility.CreateDOM for each DOM entry in the module function list; read by
        /// Read_Mod_DOM.
        /// </summary>
        DOM_new Dom_Mod = new DOM_new();

        // Lanes DOM
        GroupBox Grb_Lanes = new GroupBox();
        Panel Pl_Lanes = new Panel();
        DOM_new Dom_Lanes = new DOM_new();

        // FAWS CTRL
        Normal[] Cf_Mod;
        /// <summary>
        /// Null until a non-DOM lanes entry is built; CreatePRBS reads its first element for the
        /// PRBS column counts.
        /// </summary>
        MultiLanes[] Cf_Lanes;

        // PRBS CTRL
        GroupBox Grb_Rx_Control = new GroupBox();
        GroupBox Grb_PRBS = new GroupBox();
        Panel Pl_Rx_Control = new Panel();
        /// <summary>
        /// Only placed on the page when its config entry carries a location; its address and frame
        /// are still updated by the change handlers.
        /// </summary>
        PRBS PRBS_Lanes = new PRBS();

        // Rx Pre-emp & Amp
        DOM.Pre_Emp_Amp Pea = new DOM.Pre_Emp_Amp();

        // MSA TABLE
        MSA_Table_256Byte.MSA_Table_256Byte Mt = new MSA_Table_256Byte.MSA_Table_256Byte();

        // Initialize
        string str_frm_info = "", str_frm_component = "", str_frm_function = "";

        // Others
        bool bl_first_load = true;

        // Refresh Information
        Button Bt_Refresh_MSA = new Button();
        /// <summary>
        /// Its Text doubles as the run flag of the auto-update loop: "Stop Auto Update" keeps the
        /// loop going and any other text ends it.
        /// </summary>
        Button Bt_Auto_Update = new Button(); 
        #endregion

        /// <summary>
        /// Wires the inherited address and frame change events so later changes reach the child
        /// parts; the parts themselves are built later, in BOA_MSA_Load.
        /// </summary>
        public BOA_MSA()
        {
            InitializeComponent();
            this.BackColor = Color.White;//BackColor背景顏色
            // The flags switch to double-buffered, fully user-painted drawing, and allow a
            // transparent background.
            this.SetStyle(ControlStyles.AllPaintingInWmPaint  //消除元件物件閃爍現象
                 | ControlStyles.Selectable
                 | ControlStyles.OptimizedDoubleBuffer
                 | ControlStyles.ResizeRedraw
                 | ControlStyles.UserPaint
                 | ControlStyles.SupportsTransparentBackColor, true);  //必須有這個屬性透明圖片才不會有殘影
            this.I2CChanged += new I2CAddrChangedEvent(BOA_MSA_I2CChanged);
            this.CommFrameChanged += new CommFrameChangedEvent(BOA_MSA_CommFrameChanged);
        }

        /// <summary>
        /// Makes each child part use this control's I2C address instead of its own configured one.
        /// Each part is checked for null because Cf_Lanes and Cf_Mod stay null until a Ctrl_FAWS
        /// entry is built.
        /// </summary>
        private void BOA_MSA_I2CChanged()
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

            if (PRBS_Lanes != null)
            {
                PRBS_Lanes.bl_use_global_i2c_addr = true;
                PRBS_Lanes.I2C_Addr = this.I2C_Addr;
            }

            if (Cf_Lanes != null)
            {
                for (int i = 0; i < Cf_Lanes.Length; i++)
                {
                    // One string per existing address slot, all set to the same global address, so
                    // the array length of each item is kept.
                    String[] str_addr = new String[Cf_Lanes[i].I2CAddr.Length];
                    for (int j = 0; j < str_addr.Length; j++)
                    {
                        // Written as uppercase hex with a 0x prefix; for example an address of 160
                        // gives "a0", so the text becomes "0xA0".
                        str_addr[j] = "0x" + Convert.ToString(this.I2C_Addr, 16).ToUpper(); ;
                    }
                    Cf_Lanes[i].I2CAddr = str_addr;
                }
            }

            if (Cf_Mod != null)
            {
                for (int i = 0; i < Cf_Mod.Length; i++)
                {
                    String[] str_addr = new String[Cf_Mod[i].I2CAddr.Length];
                    for (int j = 0; j < str_addr.Length; j++)
                    {
                        str_addr[j] = "0x" + Convert.ToString(this.I2C_Addr, 16).ToUpper();
                    }
                    Cf_Mod[i].I2CAddr = str_addr;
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
        /// Same propagation as for the address, but only for the DOM, PRBS, Rx and table parts. The
        /// Ctrl_FAWS arrays are not touched here; their click handlers substitute Comm_Frame when
        /// the inherited global-frame flag is set.
        /// </summary>
        private void BOA_MSA_CommFrameChanged()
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

            if (PRBS_Lanes != null)
            {
                PRBS_Lanes.bl_use_global_comm_frame = true;
                PRBS_Lanes.Comm_Frame = this.Comm_Frame;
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
        /// <summary>
        /// Toggles on the button text. Starting runs the loop synchronously inside this click, and
        /// Done is only reached after the loop ends. Clicking while the text reads "Stop Auto
        /// Update" only resets the text, and the loop checks that text at the end of each pass.
        /// </summary>
        private void Bt_Auto_Update_Click(object sender, EventArgs e)
        {
            if (Bt_Auto_Update.Text == "Start Auto Update")
            {
                base.Doing("Auto Updating");
                Bt_Auto_Update.Text = "Stop Auto Update";
                Autoupdating();
                base.Done();
            }
            else
            {
                Bt_Auto_Update.Text = "Start Auto Update";
            }
        }
        public void Bt_Refresh_MSA_Click(object sender, EventArgs e)
        {
            base.Doing("Refreshing");
            MSARefreshPage();
            base.Done();
        }
        /// <summary>
        /// One read pass in this order: module Ctrl_FAWS, module DOM, lanes DOM, lanes Ctrl_FAWS,
        /// Rx control. A part that was never built counts as success (1). The next step only runs
        /// while the code is 1. The return value is the code of the last step that decided it.
        /// </summary>
        private int MSARefreshPage()
        {
            int return_code = 0;
            if (Cf_Mod != null)
            {
                return_code = this.Read_Mod_Ctrl_FAWS();
            }
            else
            {
                return_code = 1;
            }

            if (return_code == 1)
            {
                if (Dom_Mod != null)
                {
                    return_code = this.Read_Mod_DOM();
                }
                else
                {
                    return_code = 1;
                }

                if (return_code == 1)
                {
                    if (Dom_Lanes != null)
                    {
                        return_code = this.Read_Lanes_DOM();
                    }
                    else
                    {
                        return_code = 1;
                    }

                    if (return_code == 1)
                    {
                        if (Cf_Lanes != null)
                        {
                            return_code = this.Read_Lanes_Ctrl_FAWS();
                        }
                        else
                        {
                            return_code = 1;
                        }

                        // If the Rx part exists, its result becomes the page result; if it is
                        // null, the code stays 1 from the previous step.
                        if (return_code == 1)
                        {
                            if (Pea != null)
                            {
                                return_code = this.Read_Rx_Control();
                            }
                        }
                        else
                        {
                            return_code = 1;
                        }
                    }
                }
            }
            return return_code;
        }
        /// <summary>
        /// Builds the page once. bl_first_load is cleared only at the end of the success path, so
        /// if the config cannot be read or the info string is empty, nothing is built and the next
        /// Load event tries again.
        /// </summary>
        private void BOA_MSA_Load(object sender, EventArgs e)
        {
            if (this.bl_first_load == true)
            {
                this.BackColor = Color.White;//BackColor背景顏色
                if (Cls_ReadBOAMSAXmlFile.Read_MSA_Config_ini() == 1)
                {
                    this.str_frm_info = Cls_ReadBOAMSAXmlFile.Str_MSA_Info;
                    this.str_frm_component = Cls_ReadBOAMSAXmlFile.Str_MSA_Component;
                    this.str_frm_function = Cls_ReadBOAMSAXmlFile.Str_MSA_Function;

                    if (str_frm_info != "")
                    {
                        string[] frm_aray = { "---" };
                        // The info string is "title---w,h"; if no "---" is present, index 1 does
                        // not exist and the access throws.
                        string[] frm_info_array = str_frm_info.Split(frm_aray, StringSplitOptions.None);
                        this.Text = frm_info_array[0].Trim();
                        // A size of "0,0" or an empty size keeps the current size; otherwise
                        // "600,400" becomes a 600 by 400 control.
                        if (frm_info_array[1].Trim() != "" && frm_info_array[1].Trim() != "0,0")
                        {
                            char[] chr = { ',' };
                            this.Size = new Size(Convert.ToInt32(frm_info_array[1].Trim().Split(chr)[0]), Convert.ToInt32(frm_info_array[1].Trim().Split(chr)[1]));
                        }
                        this.AutoScroll = true;
                        this.BackColor = Color.White;//BackColor背景顏色

                        if (this.str_frm_component != "" && this.str_frm_function != "")
                        {
                            // Component names are taken by position: 0 module, 1 lanes, 2 PRBS, 3
                            // Rx control, 4 MSA table. The config must list them in that order for
                            // each part to get its own title.
                            string[] com_aray = str_frm_component.Split('#');//現在有幾個part, Module、Lanes...
                            string[] func_aray = str_frm_function.Split('#');//每個part裡面有哪些項目
                            string func_Mod_info = "", func_Lanes_info = "", func_PRBS_info = "", func_Rx_Control = "", func_MSA_Table = "";

                            // Sorts each function entry into the lists of the parts it matches.
                            // The tests are independent, so one entry can join several lists; for
                            // example, an entry starting with 'L' that also contains "Mod" goes to
                            // both lanes and module. An empty entry throws on the [0] index.
                            for (int i = 0; i < func_aray.Length; i++)
                            {
                                if (func_aray[i].IndexOf("Mod", StringComparison.OrdinalIgnoreCase) != -1)
                                {
                                    func_Mod_info += func_aray[i] + "#";  //Includes函式判斷某字串是否包含某字元iIndexOf=-1 表示 找不到
                                }
                                if (func_aray[i][0] == 'L')
                                {
                                    func_Lanes_info += func_aray[i] + "#";
                                }
                                if (func_aray[i][0] == 'R')
                                {
                                    func_Rx_Control += func_aray[i] + "#";
                                }
                                if (func_aray[i].IndexOf("MSA", StringComparison.OrdinalIgnoreCase) != -1)
                                {
                                    func_MSA_Table += func_aray[i] + "#";
                                }
                                if (func_aray[i].IndexOf("PRBS", StringComparison.OrdinalIgnoreCase) != -1)
                                {
                                    func_PRBS_info += func_aray[i] + "#";
                                }
                            }
                            // Removes the trailing separator added after the last entry, so that a
                            // later split on '#' gives no empty item at the end.
                            func_Mod_info = func_Mod_info.TrimEnd(new char[] { '#' });
                            func_Lanes_info = func_Lanes_info.TrimEnd(new char[] { '#' });
                            func_Rx_Control = func_Rx_Control.TrimEnd(new char[] { '#' });
                            func_MSA_Table = func_MSA_Table.TrimEnd(new char[] { '#' });
                            func_PRBS_info = func_PRBS_info.TrimEnd(new char[] { '#' });

                            // Settings
                            Tab.Font = new Font("Tahoma", 8, FontStyle.Bold);
                            Tab.Dock = DockStyle.Fill;
                            this.Controls.Add(Tab);
                            // Subscribed before any page is added, so adding and selecting the MSA
                            // table page below already switches the button visibility.
                            Tab.SelectedIndexChanged += new EventHandler(Tab_SelectedIndexChanged);

                            // A part is built only when its name appears in the component string
                            // and at least one function entry was sorted into it. Lanes is built
                            // before the module part, and CreateModPart re-orders the module
                            // group; Rx comes before PRBS. PRBS needs Cf_Lanes, which the lanes
                            // part has already built.
                            if (str_frm_component.IndexOf("Lane", StringComparison.OrdinalIgnoreCase) != -1 && func_Lanes_info != "")
                            {
                                CreateLanesPart(com_aray[1].Trim(), func_Lanes_info);
                            }
                            if (str_frm_component.IndexOf("Module", StringComparison.OrdinalIgnoreCase) != -1 && func_Mod_info != "")
                            {
                                CreateModPart(com_aray[0].Trim(), func_Mod_info);
                            }
                            if (str_frm_component.IndexOf("Rx", StringComparison.OrdinalIgnoreCase) != -1 && func_Rx_Control != "")
                            {
                                CreatePreEAmp(com_aray[3].Trim(), func_Rx_Control);
                            }
                            if (str_frm_component.IndexOf("PRBS", StringComparison.OrdinalIgnoreCase) != -1 && func_PRBS_info != "")
                            {
                                CreatePRBS(com_aray[2].Trim(), func_PRBS_info);
                            }
                            if (str_frm_component.IndexOf("MSA Table", StringComparison.OrdinalIgnoreCase) != -1 && func_MSA_Table != "")
                            {
                                CreateMSATable(com_aray[4].Trim(), func_MSA_Table);
                            }
                        }
                        // Top Panel
                        Pl_Top.Dock = DockStyle.Bottom;
                        Pl_Top.BackColor = SystemColors.Control;
                        Pl_Top.Height = 22;
                        this.Controls.Add(Pl_Top);
                        Bt_Refresh_MSA.BackColor = Color.White;//BackColor背景顏色
                        Bt_Refresh_MSA.Text = "Refresh MSA Info";
                        Bt_Refresh_MSA.Font = new Font("Tahoma", 8);
                        Bt_Refresh_MSA.Width = 115;
                        Bt_Refresh_MSA.Dock = DockStyle.Right;
                        Pl_Top.Controls.Add(Bt_Refresh_MSA);
                        Bt_Refresh_MSA.Click += new System.EventHandler(this.Bt_Refresh_MSA_Click);
                        Bt_Auto_Update.BackColor = Color.White;//BackColor背景顏色
                        Bt_Auto_Update.Text = "Start Auto Update";
                        Bt_Auto_Update.Font = new Font("Tahoma", 8);
                        Bt_Auto_Update.Width = 115;
                        Bt_Auto_Update.Dock = DockStyle.Right;
                        Pl_Top.Controls.Add(Bt_Auto_Update);
                        Bt_Auto_Update.Click += new System.EventHandler(this.Bt_Auto_Update_Click);
                        Bt_Auto_Update.Visible = true;
                        // Visible Panel
                        Pl_Visual1.Dock = DockStyle.Bottom;
                        Pl_Visual1.BackColor = SystemColors.Control;
                        Pl_Visual1.Height = 5;
                        this.Controls.Add(Pl_Visual1);

                        // Goes back to the first page. If CreateMSATable had selected the table
                        // page, this raises SelectedIndexChanged and shows the buttons again.
                        Tab.SelectedIndex = 0;
                        this.bl_first_load = false;
                    }
                }
            }
        }
        /// <summary>
        /// Hides Refresh and Auto Update on any page whose title contains "Table" (case-sensitive),
        /// since the MSA table page handles its own reads.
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
        /// Each function entry names a DOM or a Ctrl_FAWS workbook, followed by the part's
        /// settings; a workbook that can't be read leaves its part out.
        /// </summary>
        private void CreateModPart(string info, string func_info)
        {
            // Function entries use the "---" separator between fields; field 0 is the workbook
            // name that ReadXml loads.
            string[] str_arr_p = { "---" };

            string[] str_arr_func_info = func_info.Split('#');

            Cls_Utility.CreatePart(Tab, Tp_MSA, Grb_Mod, Pl_Mod, info);

            // Docked first, so the module part stays above the lanes part built before it.
            Grb_Mod.SendToBack();

            for (int i = 0; i < str_arr_func_info.Length; i++)
            {
                string[] str_arr_func_list = str_arr_func_info[i].Split(str_arr_p, StringSplitOptions.RemoveEmptyEntries);

                // ReadXml fills static fields of Cls_ReadBOAMSAXmlFile; the part is built from
                // them right after. An entry is skipped when the result is not 1.
                if (Cls_ReadBOAMSAXmlFile.ReadXml(str_arr_func_list[0].Trim()) != 1)
                {
                    continue;
                }

                // A workbook name containing "DOM" (any case) becomes DOM rows; any other name is
                // taken as a Ctrl_FAWS workbook.
                if (str_arr_func_list[0].IndexOf("DOM", StringComparison.OrdinalIgnoreCase) != -1)
                {
                    Cls_Utility.CreateDOM(Dom_Mod, Pl_Mod, str_arr_func_list, Cls_ReadBOAMSAXmlFile.Str_DOM_Name, Cls_ReadBOAMSAXmlFile.Int_DOM_Channel_Num, Cls_ReadBOAMSAXmlFile.Str_DOM_TH_Addr, Cls_ReadBOAMSAXmlFile.Str_DOM_Val_Addr, Cls_ReadBOAMSAXmlFile.Str_DOM_Attrib, Cls_ReadBOAMSAXmlFile.Str_DOM_Dev, Cls_ReadBOAMSAXmlFile.Str_DOM_Comm_Frame);
                }
                else
                {
                    // Each non-DOM entry replaces Cf_Mod, so after the loop the field holds the
                    // array of the last such entry.
                    Cf_Mod = Normal.Create<Normal>(Cls_ReadBOAMSAXmlFile.Str_Ctrl_FAWS_Title, Cls_ReadBOAMSAXmlFile.Str_Ctrl_FAWS_Item_Location, Cls_ReadBOAMSAXmlFile.Str_Ctrl_FAWS_Item_Name, Cls_ReadBOAMSAXmlFile.Str_Ctrl_FAWS_Item_Dev, Cls_ReadBOAMSAXmlFile.Str_Ctrl_FAWS_Item_Comm_Frame, Cls_ReadBOAMSAXmlFile.Str_Ctrl_FAWS_Item_Addr, Cls_ReadBOAMSAXmlFile.Str_Ctrl_FAWS_Item_Bit, Cls_ReadBOAMSAXmlFile.Str_Ctrl_FAWS_Item_Init_Value, Cls_ReadBOAMSAXmlFile.Str_Ctrl_FAWS_Item_Type, Cls_ReadBOAMSAXmlFile.Str_Ctrl_FAWS_Item_Num, Cls_ReadBOAMSAXmlFile.Str_Ctrl_FAWS_Item_Des_Multi);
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

            // Same parsing as CreateModPart; the Ctrl_FAWS items here are built as MultiLanes and
            // their clicks go to Cf_Lanes_CheckedChanged.
            string[] str_arr_func_info = func_info.Split('#');

            Cls_Utility.CreatePart(Tab, Tp_MSA, Grb_Lanes, Pl_Lanes, info);

            for (int i = 0; i < str_arr_func_info.Length; i++)
            {
                string[] str_arr_func_list = str_arr_func_info[i].Split(str_arr_p, StringSplitOptions.RemoveEmptyEntries);

                if (Cls_ReadBOAMSAXmlFile.ReadXml(str_arr_func_list[0].Trim()) != 1)
                {
                    continue;
                }

                if (str_arr_func_list[0].IndexOf("DOM", StringComparison.OrdinalIgnoreCase) != -1)
                {
                    Cls_Utility.CreateDOM(Dom_Lanes, Pl_Lanes, str_arr_func_list, Cls_ReadBOAMSAXmlFile.Str_DOM_Name, Cls_ReadBOAMSAXmlFile.Int_DOM_Channel_Num, Cls_ReadBOAMSAXmlFile.Str_DOM_TH_Addr, Cls_ReadBOAMSAXmlFile.Str_DOM_Val_Addr, Cls_ReadBOAMSAXmlFile.Str_DOM_Attrib, Cls_ReadBOAMSAXmlFile.Str_DOM_Dev, Cls_ReadBOAMSAXmlFile.Str_DOM_Comm_Frame);
                }
                else
                {
                    // Cf_Lanes is replaced by each non-DOM entry, as Cf_Mod is in the module part.
                    Cf_Lanes = Normal.Create<MultiLanes>(Cls_ReadBOAMSAXmlFile.Str_Ctrl_FAWS_Title, Cls_ReadBOAMSAXmlFile.Str_Ctrl_FAWS_Item_Location, Cls_ReadBOAMSAXmlFile.Str_Ctrl_FAWS_Item_Name, Cls_ReadBOAMSAXmlFile.Str_Ctrl_FAWS_Item_Dev, Cls_ReadBOAMSAXmlFile.Str_Ctrl_FAWS_Item_Comm_Frame, Cls_ReadBOAMSAXmlFile.Str_Ctrl_FAWS_Item_Addr, Cls_ReadBOAMSAXmlFile.Str_Ctrl_FAWS_Item_Bit, Cls_ReadBOAMSAXmlFile.Str_Ctrl_FAWS_Item_Init_Value, Cls_ReadBOAMSAXmlFile.Str_Ctrl_FAWS_Item_Type, Cls_ReadBOAMSAXmlFile.Str_Ctrl_FAWS_Item_Num, Cls_ReadBOAMSAXmlFile.Str_Ctrl_FAWS_Item_Des_Multi);
                    Cls_Utility.AddCf(Cf_Lanes, Pl_Lanes, str_arr_func_list, Cf_Lanes_CheckedChanged);
                }
            }
        }

        /// <summary>
        /// Writes one Ctrl_FAWS item, then reads it back. info is comma separated: hex I2C address,
        /// hex frame, two address fields, byte length. For example "A0,1,2,5,1" gives address 160,
        /// frame 1, address text "2,5" and length 1.
        /// </summary>
        private void Cf_Mod_CheckedChanged(string info)
        {
            #region eDriver
            char[] char_aray = { ',' };
            // Convert.ToInt32 with base 16 accepts an optional "0x" prefix; the parsed value is
            // then discarded if the global address flag is set.
            int int_addr = Convert.ToInt32(info.Split(char_aray)[0].Trim(), 16);
            if (bl_use_global_i2c_addr == true)
            {
                int_addr = this.I2C_Addr;
            }
            int int_frame = Convert.ToInt32(info.Split(char_aray)[1].Trim(), 16);
            if (bl_use_global_comm_frame == true)
            {
                int_frame = this.Comm_Frame;
            }
            // Fields 2 and 3 are joined back with a comma and sent as character codes: "2,5"
            // becomes bytes 50, 44, 53.
            string str_alm_addr = info.Split(char_aray)[2] + "," + info.Split(char_aray)[3];
            byte[] byte_addr_index = new byte[str_alm_addr.Length];
            for (int i = 0; i < byte_addr_index.Length; i++)
            {
                byte_addr_index[i] = Convert.ToByte(str_alm_addr[i]);
            }
            int int_byte_len = Convert.ToInt32(info.Split(char_aray)[4].Trim());
            int return_code = Cls_edriver_msa_dll.Edriver_Msa_Set_Control_Alrm(int_addr, int_frame, 1, int_byte_len, byte_addr_index, out ByteArr_Error, ByteArr_Error.Length);
            ErrorcodeControl("Set Ctrl_FAWS:", return_code, ByteArr_Error);

            // The readback only happens when the write returned a positive code.
            if (return_code > 0)
            {
                try
                {
                    byte_addr_index = new byte[str_alm_addr.Length];
                    for (int i = 0; i < byte_addr_index.Length; i++)
                    {
                        byte_addr_index[i] = Convert.ToByte(str_alm_addr[i]);
                    }
                    byte[] byte_read = new byte[2];
                    return_code = Cls_edriver_msa_dll.Edriver_Msa_Get_Control_Alrm(int_addr, int_frame, 1, byte_addr_index, out byte_read, byte_read.Length, out ByteArr_Error, ByteArr_Error.Length);
                    // The first returned byte is read as an ASCII digit: byte 49 ('1') becomes 1.
                    // A non-digit byte throws, and the empty catch then skips the value update.
                    int int_read_value = Convert.ToInt32(Convert.ToChar(byte_read[0]).ToString());
                    if (return_code > 0)
                    {
                        Cls_Utility.UpdateCfModValues(info, int_read_value, Cf_Mod);
                    }
                }
                catch (Exception)
                { }
            }
            #endregion
        }
        /// <summary>
        /// Same write-then-read sequence as Cf_Mod_CheckedChanged; the readback goes into the
        /// ByteArr_Read field and updates Cf_Lanes.
        /// </summary>
        private void Cf_Lanes_CheckedChanged(string info)
        {
            #region eDriver
            char[] char_aray = { ',' };
            int int_addr = Convert.ToInt32(info.Split(char_aray)[0].Trim(), 16);
            if (bl_use_global_i2c_addr == true)
            {
                int_addr = this.I2C_Addr;
            }
            int int_frame = Convert.ToInt32(info.Split(char_aray)[1].Trim(), 16);
            if (bl_use_global_comm_frame == true)
            {
                int_frame = this.Comm_Frame;
            }
            string str_alm_addr = info.Split(char_aray)[2] + "," + info.Split(char_aray)[3];
            byte[] byte_addr_index = new byte[str_alm_addr.Length];
            for (int i = 0; i < byte_addr_index.Length; i++)
            {
                byte_addr_index[i] = Convert.ToByte(str_alm_addr[i]);
            }
            int int_byte_len = Convert.ToInt32(info.Split(char_aray)[4].Trim());
            int return_code = Cls_edriver_msa_dll.Edriver_Msa_Set_Control_Alrm(int_addr, int_frame, 1, int_byte_len, byte_addr_index, out ByteArr_Error, ByteArr_Error.Length);
            ErrorcodeControl("Set Ctrl_FAWS:", return_code, ByteArr_Error);

            if (return_code > 0)
            {
                try
                {
                    byte_addr_index = new byte[str_alm_addr.Length];
                    for (int i = 0; i < byte_addr_index.Length; i++)
                    {
                        byte_addr_index[i] = Convert.ToByte(str_alm_addr[i]);
                    }
                    ByteArr_Read = new byte[2];
                    return_code = Cls_edriver_msa_dll.Edriver_Msa_Get_Control_Alrm(int_addr, int_frame, 1, byte_addr_index, out ByteArr_Read, ByteArr_Read.Length, out ByteArr_Error, ByteArr_Error.Length);
                    int int_read_value = Convert.ToInt32(Convert.ToChar(ByteArr_Read[0]).ToString());
                    if (return_code > 0)
                    {
                        Cls_Utility.UpdateCfLanesValues(info, int_read_value, Cf_Lanes);
                    }
                }
                catch (Exception)
                { }
            }
            #endregion
        }
        /// <summary>
        /// Builds the Rx control group from the first function entry only. Its fields are:
        /// workbook, size mode, "w,h" size, type, initial rows, initial columns and an optional
        /// "x,y" location.
        /// </summary>
        private void CreatePreEAmp(string info, string func_info)
        {
            string[] func_aray = func_info.Split('#');
            string[] frm_aray = { "---" };

            // Control     Pre_Emp_Amp
            this.Grb_Rx_Control.BackColor = Color.White;//BackColor背景顏色
            this.Grb_Rx_Control.Font = new Font("Tahoma", 8, FontStyle.Bold);
            this.Grb_Rx_Control.ForeColor = Color.Black;
            Grb_Rx_Control.Text = info.Split(frm_aray, StringSplitOptions.RemoveEmptyEntries)[0].Trim();
            // Split with None, so field 2 is the height even when field 1 is empty; for
            // "Rx---x---120" the group gets a height of 120.
            Grb_Rx_Control.Height = Convert.ToInt32(info.Split(frm_aray, StringSplitOptions.None)[2].Trim());
            Grb_Rx_Control.Dock = DockStyle.Bottom;
            Tp_MSA.Controls.Add(Grb_Rx_Control);
            this.Pl_Rx_Control.AutoScroll = true;
            this.Pl_Rx_Control.Dock = DockStyle.Fill;
            Grb_Rx_Control.Controls.Add(Pl_Rx_Control);
            string[] name_aray = func_aray[0].Split(frm_aray, StringSplitOptions.RemoveEmptyEntries);
            Pea.int_name_width = 90;
            Pea.int_cell_width = 46;
            Pea.Str_SizeMode = name_aray[1].Trim();
            // Any size mode other than "Auto" needs field 2 as "w,h"; with "Auto" that field is
            // not read.
            if (name_aray[1].Trim() != "Auto")
            {
                char[] char_aray = { ',' };
                Pea.Size_Control = new Size(Convert.ToInt32(name_aray[2].Trim().Split(char_aray)[0]), Convert.ToInt32(name_aray[2].Trim().Split(char_aray)[1]));
            }
            Pea.Str_Type = name_aray[3].Trim();
            Pea.AddrType = "Page";
            Pea.Init_Row_Num = Convert.ToInt32(name_aray[4].Trim());
            Pea.Init_Col_Num = Convert.ToInt32(name_aray[5].Trim());
            if (name_aray.Length > 6 && name_aray[6].Trim() != "" && name_aray[6].Trim() != "0,0")
            {
                char[] char_aray = { ',' };
                Pea.Location = new Point(Convert.ToInt32(name_aray[6].Trim().Split(char_aray)[0]), Convert.ToInt32(name_aray[6].Trim().Split(char_aray)[1]));
            }
            // Pea is only added to the panel when its workbook loads; otherwise the group box
            // stays empty.
            if (Cls_ReadBOAMSAXmlFile.ReadXml(name_aray[0].Trim()) == 1)
            {
                Pea.Str_Name = Cls_ReadBOAMSAXmlFile.Str_Rx_Control_Name;
                Pea.Col_Num = Cls_ReadBOAMSAXmlFile.Int_Rx_Control_Channel_Num;
                Pea.Str_Addr = Cls_ReadBOAMSAXmlFile.Str_Rx_Control_Addr;
                Pea.Str_DataFormat = Cls_ReadBOAMSAXmlFile.Str_Rx_Control_DataFormat;
                Pea.Str_DataLength = Cls_ReadBOAMSAXmlFile.Str_Rx_Control_DataLength;
                Pea.Str_MSB = Cls_ReadBOAMSAXmlFile.Str_Rx_Control_MSB;
                Pea.Str_LSB = Cls_ReadBOAMSAXmlFile.Str_Rx_Control_LSB;
                Pea.Str_Dev = Cls_ReadBOAMSAXmlFile.Str_Rx_Control_Dev;
                Pea.Str_Comm_Frame = Cls_ReadBOAMSAXmlFile.Str_Rx_Control_Comm_Frame;
                Pea.Str_Delay = Cls_ReadBOAMSAXmlFile.Str_Rx_Control_Delay;
                Pl_Rx_Control.Controls.Add(Pea);
                // The location is applied again after Pea joins the panel.
                if (name_aray.Length > 6 && name_aray[6].Trim() != "" && name_aray[6].Trim() != "0,0")
                {
                    char[] char_aray = { ',' };
                    Pea.Location = new Point(Convert.ToInt32(name_aray[6].Trim().Split(char_aray)[0]), Convert.ToInt32(name_aray[6].Trim().Split(char_aray)[1]));
                }
            }
        }
        /// <summary>
        /// Configures the PRBS block from the first PRBS function entry. Its column counts come
        /// from the first lanes Ctrl_FAWS item, so the lanes part must be built first.
        /// </summary>
        private void CreatePRBS(string info, string func_info)
        {
            string[] func_aray = func_info.Split('#');
            string[] frm_aray = { "---" };

            if (func_info != "")
            {
                if (Cf_Lanes != null)
                {
                    if (Cf_Lanes[0] != null)
                    {
                        this.PRBS_Lanes.HostOrNetwork = "Network";
                        PRBS_Lanes.Init_Col_Num = Cf_Lanes[0].Int_Init_Col_Num;
                        PRBS_Lanes.Col_Num = Cf_Lanes[0].Int_Col_Num;
                        this.PRBS_Lanes.Title = "NetWork Lane PRBS";
                    }
                }

                string[] name_aray = func_aray[0].Split(frm_aray, StringSplitOptions.RemoveEmptyEntries);
                PRBS_Lanes.Str_SizeMode = name_aray[1].Trim();
                if (name_aray[1].Trim() != "Auto")
                {
                    char[] char_aray = { ',' };
                    PRBS_Lanes.Size_Control = new Size(Convert.ToInt32(name_aray[2].Trim().Split(char_aray)[0]), Convert.ToInt32(name_aray[2].Trim().Split(char_aray)[1]));
                }
                // Field 4 sets the active column count but is replaced by Int_PRBS_Lane if the
                // workbook below loads; the entry needs at least five fields either way.
                if (name_aray[4].Trim() != "")
                {
                    this.PRBS_Lanes.Active_Col_Num = Convert.ToInt32(name_aray[4].Trim());
                }

                // This workbook is read through Cls_ReadCFPMSAXmlFile, not the BOA reader used by
                // the other parts.
                if (Cls_ReadCFPMSAXmlFile.ReadXml(name_aray[0]) == 1)
                {
                    this.PRBS_Lanes.Active_Col_Num = Cls_ReadCFPMSAXmlFile.Int_PRBS_Lane;
                    this.PRBS_Lanes.Pattern = Cls_ReadCFPMSAXmlFile.Str_Pattern;
                    this.PRBS_Lanes.EN = Cls_ReadCFPMSAXmlFile.Str_EN;
                    this.PRBS_Lanes.ERRC = Cls_ReadCFPMSAXmlFile.Str_ERRC;
                    this.PRBS_Lanes.BitCount = Cls_ReadCFPMSAXmlFile.Str_BitCount;
                }
                // A non-empty location field other than "0,0" is what places the block on the
                // page; the location value itself is not applied. A 5-pixel spacer is docked under
                // it.
                if (name_aray.Length > 6 && name_aray[6].Trim() != "" && name_aray[6].Trim() != "0,0")
                {
                    this.PRBS_Lanes.Dock = DockStyle.Bottom;
                    Tp_MSA.Controls.Add(PRBS_Lanes);
                    Panel Pl = new Panel();
                    Pl.Dock = DockStyle.Bottom;
                    Pl.Height = 5;
                    Tp_MSA.Controls.Add(Pl);
                }
            }
        }
        /// <summary>
        /// Adds the MSA table on its own page and selects that page, which hides the refresh
        /// buttons through Tab_SelectedIndexChanged. From the first table entry only field 1, an
        /// optional "x,y" location, is used.
        /// </summary>
        private void CreateMSATable(string info, string func_info)
        {
            string[] func_aray = func_info.Split('#');
            string[] frm_aray = { "---" };

            // Add a page
            Tp_MSA_Table.BackColor = Color.White;
            Tp_MSA_Table.ForeColor = Color.Black;
            Tp_MSA_Table.Text = info.Split(frm_aray, StringSplitOptions.RemoveEmptyEntries)[0].Trim();
            Tab.TabPages.Add(Tp_MSA_Table);
            Tab.SelectedTab = Tp_MSA_Table;
            Pl_MSA_Table.AutoScroll = true;
            Pl_MSA_Table.BackColor = Color.White;
            Pl_MSA_Table.Dock = DockStyle.Fill;
            Tp_MSA_Table.Controls.Add(Pl_MSA_Table);
            string[] name_aray = func_aray[0].Split(frm_aray, StringSplitOptions.None);
            // The table's busy and done notices are sent to the base Doing and Done, so it reports
            // progress like the rest of the page.
            Mt.IsDoing += new MSA_Table_256Byte.MSA_Table_256Byte.DoingEvent(Mt_IsDoing);
            Mt.IsDone += new MSA_Table_256Byte.MSA_Table_256Byte.DoneEvent(Mt_IsDone);
            Mt.Str_Source_Path = GlobalPaths.MSAFolderFullPath;
            Mt.Bl_Is_RightDocked = false;
            Mt.Need_Zoom = false;
            Mt.Bl_Multi_I2C = true;
            if (name_aray[1].Trim() != "" && name_aray[1].Trim() != "0,0")
            {
                char[] char_aray = { ',' };
                Mt.Location = new Point(Convert.ToInt32(name_aray[1].Trim().Split(char_aray)[0]), Convert.ToInt32(name_aray[1].Trim().Split(char_aray)[1]));
            }
            Pl_MSA_Table.Controls.Add(Mt);
        }
        private void Mt_IsDone()
        {
            base.Done();
        }
        private void Mt_IsDoing(string text)
        {
            base.Doing(text);
        }
        #region eDriver Module Control
        /// <summary>
        /// Delegates to Cls_Utility.ReadCfValues. As with the other reads, 1 is the success code
        /// that lets the next step of a read pass run.
        /// </summary>
        public int Read_Mod_Ctrl_FAWS()
        {
            return Cls_Utility.ReadCfValues(this, Cf_Mod);
        }

        public int Read_Lanes_Ctrl_FAWS()
        {
            return Cls_Utility.ReadCfValues(this, Cf_Lanes);
        }

        /// <summary>
        /// Called only when Dom_Mod is non-null; the result of GetDOM is returned unchanged.
        /// </summary>
        public int Read_Mod_DOM()
        {
            int return_code = 0;
            return_code = Dom_Mod.GetDOM();
            return return_code;
        }
        #endregion

        #region eDriver Lanes Control
        public int Read_Lanes_DOM()
        {
            int return_code = 0;
            return_code = Dom_Lanes.GetDOM();
            return return_code;
        }
        #endregion

        #region eDriver Read_Rx_Control
        /// <summary>
        /// Returns 0 when Pea is null; callers check for null first and use 1 instead.
        /// </summary>
        public int Read_Rx_Control()
        {
            int return_code = 0;
            if (this.Pea != null)
            {
                return_code = Pea.GetValue();
            }
            return return_code;
        }
        #endregion
        #region eDriver Auto Update
        /// <summary>
        /// Repeats read passes until the button text is no longer "Stop Auto Update". The order
        /// differs from MSARefreshPage: module DOM comes before module Ctrl_FAWS. Each step is
        /// wrapped in Doing and Done. A missing part counts as 1, and any other code resets the
        /// button text, which ends the loop after the current pass.
        /// </summary>
        private void Autoupdating()
        {
            int return_code = 0;
            do
            {
                //DOM
                base.Doing("DOM");
                if (Dom_Mod != null)
                {
                    return_code = Read_Mod_DOM();
                }
                else
                {
                    return_code = 1;
                }
                base.Done();

                if (return_code == 1)
                {
                    // Ctrl FAWS
                    base.Doing("Ctrl_FAWS");
                    if (Cf_Mod != null)
                    {
                        return_code = Read_Mod_Ctrl_FAWS();
                    }
                    else
                    {
                        return_code = 1;
                    }
                    base.Done();

                    if (return_code == 1)
                    {
                        // Lanes DOM
                        base.Doing("DOM");
                        if (Dom_Lanes != null)
                        {
                            return_code = Read_Lanes_DOM();
                        }
                        else
                        {
                            return_code = 1;
                        }
                        base.Done();
                        if (return_code == 1)
                        {
                            // Ctrl_FAWS
                            base.Doing("Ctrl_FAWS");
                            if (Cf_Lanes != null)
                            {
                                return_code = Read_Lanes_Ctrl_FAWS();
                            }
                            else
                            {
                                return_code = 1;
                            }
                            base.Done();
                            // The Rx control result is stored but not checked, so a failure there
                            // does not stop the loop.
                            if (return_code == 1)
                            {
                                // Pre-E and Amp
                                base.Doing("Pre-E and Amp");
                                if (Pea != null)
                                {
                                    return_code = Read_Rx_Control();
                                }
                                else
                                {
                                    return_code = 1;
                                }
                                base.Done();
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
                }
                else
                {
                    Bt_Auto_Update.Text = "Start Auto Update";
                }

            } while (Bt_Auto_Update.Text == "Stop Auto Update");
        }
        #endregion
    }
}
