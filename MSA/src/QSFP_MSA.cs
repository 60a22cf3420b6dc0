/*
 * Builds a QSFP MSA monitoring control from configuration strings read on first load: module and
 * lane DOM and Ctrl_FAWS parts, an Rx pre-emphasis and amplitude part, and a 256-byte MSA table on
 * its own tab. Cls_ReadQSFPMSAXmlFile exposes the result of its last ReadXml call through static
 * properties, so each part copies them straight after its own read. Refresh and auto-update read
 * the parts in a fixed chain (module DOM, module Ctrl_FAWS, lane DOM, lane Ctrl_FAWS, Rx control)
 * and stop at the first step that does not return 1. Global I2C address and comm frame changes
 * from the base control are pushed into the child parts. Ctrl_FAWS checkbox callbacks send their
 * command through the eDriver MSA library.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Xml;
using eDriver_IO;
using Control_FAWS_new;

namespace MSA
{
    public partial class QSFP_MSA : TWControl.TWControl
    {
        #region Const,Variables and Constructors

        //String Value to save information
        string str_frm_info = "";
        /// <summary>
        /// Component text split on '#' by position: index 0 module, 1 lanes, 2 Rx, 3 MSA table.
        /// </summary>
        string str_frm_component = "";
        /// <summary>
        /// Function entries joined by '#', each holding a workbook name and settings separated by
        /// "---".
        /// </summary>
        string str_frm_function = "";
        byte[] ByteArr_Read;

        //Child controls
        private Panel Pl_Top = new Panel();
        private Panel Pl_Visual1 = new Panel();
        
        
        //TabControl Tab 
        private TabControl Tab = new TabControl();
        /// <summary>
        /// Shared tab page that both the module part and the lanes part are built into.
        /// </summary>
        private TabPage Tp_MSA = new TabPage();
        private TabPage Tp_MSA_Table = new TabPage();
        
        //Module Function
        private GroupBox Grb_Mod = new GroupBox();
        private Panel Pl_Mod = new Panel();
        //GroupBox: GBDOM
        private DOM.DOM_new Dom_Mod = new DOM.DOM_new();
        /// <summary>
        /// Holds the array from the last Ctrl_FAWS entry built by CreateModPart, and that array is
        /// what the I2C handler and Read_Mod_Ctrl_FAWS work on.
        /// </summary>
        private Control_FAWS_new.Normal[] Cf_Mod;

        //Lane Function
        private GroupBox Grb_Lanes = new GroupBox();
        private Panel Pl_Lanes = new Panel();
        //GroupBox Lanes
        private DOM.DOM_new Dom_Lanes = new DOM.DOM_new();
        /// <summary>
        /// Same as Cf_Mod but for lanes, built as MultiLanes by CreateLanesPart.
        /// </summary>
        private Control_FAWS_new.MultiLanes[] Cf_Lanes;

        //Rx 
        private GroupBox Grb_Rx_Control = new GroupBox();
        private Panel Pl_Rx_Control = new Panel();
        private DOM.Pre_Emp_Amp Pea = new DOM.Pre_Emp_Amp();

        //Refresh Button
        private Button Bt_Refresh_MSA = new Button();

        //Auto Update Button
        private Button Bt_Auto_Update = new Button();

        //Page Control
        private Panel Pl_MSA_Table = new Panel();
        /// <summary>
        /// The MSA table control; its Doing and Done notices are forwarded to this control's own.
        /// </summary>
        MSA_Table_256Byte.MSA_Table_256Byte Mt = new MSA_Table_256Byte.MSA_Table_256Byte();

        /// <summary>
        /// Cleared only after a non-empty info string has been processed, so a failed config read
        /// lets the next Load try again.
        /// </summary>
        bool bl_first_load = true;

        //Constructor
        public QSFP_MSA()
        {
            InitializeComponent();

            // Set here and again in Load, which keeps the control white before and after the
            // config is applied.
            this.BackColor = Color.White;

            // Double buffering with all painting in WM_PAINT avoids flicker as the many child
            // parts redraw.
            SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.Selectable |
                    ControlStyles.SupportsTransparentBackColor | ControlStyles.AllPaintingInWmPaint |
                    ControlStyles.OptimizedDoubleBuffer, true);

            #region "Global I2C Change"
            // The base control raises this when the global I2C address changes; the handler copies
            // it into each part.
            I2CChanged += new I2CAddrChangedEvent(QSFP_MSA_I2CChanged);
            #endregion

            #region "Global Comm Frame Change"
            CommFrameChanged += new CommFrameChangedEvent(QSFP_MSA_CommFrameChanged);
            #endregion
        }


        #endregion

        #region "Functions from Global Control"

        #region "Global I2C"

        /// <summary>
        /// The DOM parts, Pea and Mt get a flag plus the numeric address. The Ctrl_FAWS arrays take
        /// the address as text, one string per item. Comm frame for those arrays is not pushed,
        /// because their callbacks read the global value at send time.
        /// </summary>
        private void QSFP_MSA_I2CChanged()
        {
            if (Dom_Mod != null)
            {
                Dom_Mod.bl_use_global_i2c_addr = true;
                Dom_Mod.I2C_Addr = I2C_Addr;
            }
            
            if (Dom_Lanes != null)
            {
                Dom_Lanes.bl_use_global_i2c_addr = true;
                Dom_Lanes.I2C_Addr = I2C_Addr;
            }

            // The arrays are null until a Ctrl_FAWS workbook has been read, so the guard covers
            // parts left out by the config.
            if (Cf_Lanes != null)
            {
                for (int i = 0; i < Cf_Lanes.Length; i++)
                {
                    string[] I2CAddr = new string[Cf_Lanes[i].I2CAddr.Length];
                    for (int j = 0; j < I2CAddr.Length; j++)
                    {
                        // For example, I2C_Addr 160 becomes "0xA0"; every slot of the item's array
                        // gets the same text.
                        I2CAddr[j] = "0x" + Convert.ToString(I2C_Addr, 16).ToUpper();
                    }
                    Cf_Lanes[i].I2CAddr = I2CAddr;
                }
            }
            
            if (Cf_Mod != null)
            {
                for (int i = 0; i < Cf_Mod.Length; i++)
                {
                    string[] I2CAddr = new string[Cf_Mod[i].I2CAddr.Length];
                    for (int j = 0; j < I2CAddr.Length; j++)
                    {
                        I2CAddr[j] = "0x" + Convert.ToString(I2C_Addr, 16).ToUpper();
                    }
                    Cf_Mod[i].I2CAddr = I2CAddr;
                }
            }

            if (Pea != null)
            {
                Pea.bl_use_global_i2c_addr = true;
                Pea.I2C_Addr = I2C_Addr;
            }

            if (Mt != null)
            {
                Mt.bl_use_global_i2c_addr = true;
                Mt.I2C_Addr = I2C_Addr;
            }
        }
        #endregion

        #region "Global CommFrame"
        /// <summary>
        /// Unlike the I2C handler, this leaves Cf_Mod and Cf_Lanes alone; their CheckedChanged
        /// callbacks use Comm_Frame directly when bl_use_global_comm_frame is set.
        /// </summary>
        private void QSFP_MSA_CommFrameChanged()
        {
            if (Dom_Mod != null)
            {
                Dom_Mod.bl_use_global_comm_frame = true;
                Dom_Mod.Comm_Frame = Comm_Frame;
            }
            if (Dom_Lanes != null)
            {
                Dom_Lanes.bl_use_global_comm_frame = true;
                Dom_Lanes.Comm_Frame = Comm_Frame;
            }
            
            if (Pea != null)
            {
                Pea.bl_use_global_comm_frame = true;
                Pea.Comm_Frame = Comm_Frame;
            }

            if (Mt != null)
            {
                Mt.bl_use_global_comm_frame = true;
                Mt.Comm_Frame = Comm_Frame;
            }
        }

        #endregion

        #endregion 
        
        #region "Bt_Auto_Update"

        /// <summary>
        /// The button caption doubles as the running state: Autoupdating loops while it reads "Stop
        /// Auto Update", and a second click changes it back, which ends the loop.
        /// </summary>
        private void Bt_Auto_Update_Click(object sender, EventArgs e)
        {
            if (Bt_Auto_Update.Text == "Start Auto Update")
            {
                Doing("Auto Updating");
                Bt_Auto_Update.Text = "Stop Auto Update";
                Autoupdating();
                // Reached only after the loop ends, so the single Doing notice covers the whole
                // auto-update session.
                Done();
            }
            else
            {
                Bt_Auto_Update.Text = "Start Auto Update";
            }
        }

        #endregion

        #region "Bt_Refresh_MSA"

        private void Bt_Refresh_MSA_Click(object sender, EventArgs e)
        {
            Doing("Refreshing");
            MSA_RefreshPage();
            Done();
        }

        #endregion

        #region "Refresh All Information"

        //Refresh the page and get all values
        int MSA_RefreshPage()
        {
            // Each step must return 1 for the next to run. The returned value is that of the last
            // step tried, so any value other than 1 tells which kind of read failed.
            int flag = 0;

            //Read Module DOM
            flag = Read_Mod_DOM();
            if (flag == 1)
            {
                flag = Read_Mod_Ctrl_FAWS();
                if (flag == 1)
                {
                    flag = Read_Lanes_DOM();
                    if (flag == 1)
                    {
                        flag = Read_Lanes_Ctrl_FAWS();
                        if (flag == 1)
                        {
                            flag = Read_Rx_Control();
                        }
                    }
                }
            }

            return flag;
        }
        #endregion

        #region "QSFP_MSA_Load"

        /// <summary>
        /// Builds every part once from the config. The info string is "name---width,height"; for
        /// example "QSFP---600,400" sets Text to "QSFP" and Size to 600 by 400, while an empty size
        /// or "0,0" keeps the designer size.
        /// </summary>
        private void QSFP_MSA_Load(object sender, EventArgs e)
        {
            if (bl_first_load)
            {
                this.BackColor = Color.White;

                int flag;
                // A return value of 1 is the only case in which the static Str_MSA_* properties
                // are used.
                flag = Cls_ReadQSFPMSAXmlFile.Read_MSA_Config_ini();
                if (flag == 1)
                {
                    str_frm_info = Cls_ReadQSFPMSAXmlFile.Str_MSA_Info;
                    str_frm_component = Cls_ReadQSFPMSAXmlFile.Str_MSA_Component;
                    str_frm_function = Cls_ReadQSFPMSAXmlFile.Str_MSA_Function;

                    if (str_frm_info != "")
                    {
                        string[] split = { "---" };
                        string[] str_arr_tmp = str_frm_info.Split(split, StringSplitOptions.RemoveEmptyEntries);

                        //Name of the control
                        this.Text = str_arr_tmp[0].Trim();

                        //Size = WidthMax[Depends on the maximum width among all controls],Height
                        if (str_arr_tmp[1].Trim() != "" && str_arr_tmp[1].Trim() != "0,0")
                        {
                            int int_width = Convert.ToInt32(str_arr_tmp[1].Trim().Split(',')[0]);
                            this.Size = new Size(int_width, Convert.ToInt32(str_arr_tmp[1].Trim().Split(',')[1]));
                        }

                        this.AutoScroll = true;
                        this.BackColor = Color.White;

                        if (str_frm_component != "" && str_frm_function != "")
                        {
                            string[] str_arr_fun; string[] str_arr_com;

                            // Component indexes are positional, so a part whose keyword appears in
                            // the component text needs its entry at the fixed index read below.
                            str_arr_com = str_frm_component.Split('#');
                            str_arr_fun = str_frm_function.Split('#');

                            string str_fun_mod = ""; string str_fun_lan = "";
                            string str_fun_rx = "";
                            
                            string str_fun_msa = "";

                            // One entry can land in several groups. For example, "Mod_DOM---..."
                            // goes to the module group and, because it starts with 'L' only if it
                            // does, not to lanes. Each entry must be non-empty, since its first
                            // character is read.
                            for (int i = 0; i < str_arr_fun.Length; i++)
                            {
                                // Matched anywhere in the entry and ignoring case, unlike the lane
                                // and Rx tests, which check the first character case-sensitively.
                                if (str_arr_fun[i].IndexOf("Mod", StringComparison.OrdinalIgnoreCase) != -1)
                                {
                                    str_fun_mod = str_fun_mod + str_arr_fun[i] + "#";
                                }
                                if (str_arr_fun[i][0] == 'L') //Channel functions
                                {
                                    str_fun_lan = str_fun_lan + str_arr_fun[i] + "#";
                                }
                                if (str_arr_fun[i][0] == 'R') //RX functions
                                {
                                    str_fun_rx = str_fun_rx + str_arr_fun[i] + "#";
                                }

                                if (str_arr_fun[i].IndexOf("MSA", StringComparison.OrdinalIgnoreCase) != -1)
                                {
                                    str_fun_msa = str_fun_msa + str_arr_fun[i] + "#";
                                }
                            }

                            // Removes the separator added after the last entry so the later
                            // Split('#') yields no empty tail.
                            str_fun_mod = str_fun_mod.TrimEnd('#');
                            str_fun_lan = str_fun_lan.TrimEnd('#');
                            str_fun_rx = str_fun_rx.TrimEnd('#');
                            
                            str_fun_msa = str_fun_msa.TrimEnd('#');


                            //new TabControl
                            Tab.Font = new Font("Tahoma", 8, FontStyle.Bold);
                            Tab.Dock = DockStyle.Fill;
                            // Added first with Fill, so the bottom-docked panels added later take
                            // their space before the tabs fill the rest.
                            this.Controls.Add(Tab);
                            // Subscribed before any tab page is added, so selecting the table tab
                            // in CreateMSATable already toggles the buttons.
                            Tab.SelectedIndexChanged += new EventHandler(Tab_SelectedIndexChanged);

                            //Implement Lane functions
                            //Lane Function
                            if (str_frm_component.IndexOf("Lane", StringComparison.OrdinalIgnoreCase) != -1 && str_fun_lan != "")
                            {
                                // Lanes are built before the module part, and the module group is
                                // then sent to the back so it docks above the lanes.
                                CreateLanesPart(str_arr_com[1].Trim(), str_fun_lan);
                            }

                            //Implement Ctrl_FAWS functions
                            if (str_frm_component.IndexOf("Module", StringComparison.OrdinalIgnoreCase) != -1 && str_fun_mod != "")
                            {
                                CreateModPart(str_arr_com[0].Trim(), str_fun_mod);
                            }

                            //Implement Pre-Emphasis and Amplitude Control part
                            if (str_frm_component.IndexOf("Rx", StringComparison.OrdinalIgnoreCase) != -1 && str_fun_rx != "")
                            {
                                CreatePreEAmp(str_arr_com[2].Trim(), str_fun_rx);
                            }

                            if (str_frm_component.IndexOf("MSA Table", StringComparison.OrdinalIgnoreCase) != -1 && str_fun_msa != "")
                            {
                                // Selects the table tab as a side effect; the SelectedIndex reset
                                // at the end of Load undoes that.
                                CreateMSATable(str_arr_com[3].Trim(), str_fun_msa);
                            }
                        }

                        // Bottom strip holding the refresh and auto-update buttons, both docked
                        // right inside it.
                        Pl_Top.Dock = DockStyle.Bottom;
                        Pl_Top.BackColor = SystemColors.Control;
                        Pl_Top.Height = 22;
                        this.Controls.Add(Pl_Top);

                        //Bt_Refresh_MSA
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

                        // Returns to the first tab after CreateMSATable selected the table. When
                        // the index changes, this also raises the event that makes the buttons
                        // visible again.
                        Tab.SelectedIndex = 0;
                        bl_first_load = false; 
                    }
                }
            }
        }

        #endregion

        #region "Tab Event"

        private void Tab_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A tab whose caption contains "Table" (case-sensitive) hides both buttons, since the
            // table control runs its own reads through Mt_IsDoing and Mt_IsDone.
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

        #region control_rp_adapter_Checkedchanged

        /// <summary>
        /// Each function entry names a DOM or a Ctrl_FAWS workbook, followed by the part's
        /// settings; a workbook that can't be read leaves its part out.
        /// </summary>
        private void CreateModPart(string info, string func_info)
        {
            // Separator between a function entry's workbook name and its settings; the workbook
            // name is always element 0.
            string[] str_arr_p = { "---" };

            string[] str_arr_func_info = func_info.Split('#');

            Cls_Utility.CreatePart(Tab, Tp_MSA, Grb_Mod, Pl_Mod, info);

            // Docked first, so the module part stays above the lanes part built before it.
            Grb_Mod.SendToBack();

            for (int i = 0; i < str_arr_func_info.Length; i++)
            {
                string[] str_arr_func_list = str_arr_func_info[i].Split(str_arr_p, StringSplitOptions.RemoveEmptyEntries);

                // ReadXml fills the shared static properties read in the branches below, so they
                // must be used before the next ReadXml call.
                if (Cls_ReadQSFPMSAXmlFile.ReadXml(str_arr_func_list[0].Trim()) != 1)
                {
                    continue;
                }

                // A workbook name containing "DOM" (any case) builds the DOM part, and any other
                // name is taken as a Ctrl_FAWS workbook.
                if (str_arr_func_list[0].IndexOf("DOM", StringComparison.OrdinalIgnoreCase) != -1)
                {
                    Cls_Utility.CreateDOM(Dom_Mod, Pl_Mod, str_arr_func_list, Cls_ReadQSFPMSAXmlFile.Str_DOM_Name, Cls_ReadQSFPMSAXmlFile.Int_DOM_Channel_Num, Cls_ReadQSFPMSAXmlFile.Str_DOM_TH_Addr, Cls_ReadQSFPMSAXmlFile.Str_DOM_Val_Addr, Cls_ReadQSFPMSAXmlFile.Str_DOM_Attrib, Cls_ReadQSFPMSAXmlFile.Str_DOM_Dev, Cls_ReadQSFPMSAXmlFile.Str_DOM_Comm_Frame);
                }
                else
                {
                    // Replaces Cf_Mod on each Ctrl_FAWS entry.
                    Cf_Mod = Normal.Create<Normal>(Cls_ReadQSFPMSAXmlFile.Str_Ctrl_FAWS_Title, Cls_ReadQSFPMSAXmlFile.Str_Ctrl_FAWS_Item_Location, Cls_ReadQSFPMSAXmlFile.Str_Ctrl_FAWS_Item_Name, Cls_ReadQSFPMSAXmlFile.Str_Ctrl_FAWS_Item_Dev, Cls_ReadQSFPMSAXmlFile.Str_Ctrl_FAWS_Item_Comm_Frame, Cls_ReadQSFPMSAXmlFile.Str_Ctrl_FAWS_Item_Addr, Cls_ReadQSFPMSAXmlFile.Str_Ctrl_FAWS_Item_Bit, Cls_ReadQSFPMSAXmlFile.Str_Ctrl_FAWS_Item_Init_Value, Cls_ReadQSFPMSAXmlFile.Str_Ctrl_FAWS_Item_Type, Cls_ReadQSFPMSAXmlFile.Str_Ctrl_FAWS_Item_Num, Cls_ReadQSFPMSAXmlFile.Str_Ctrl_FAWS_Item_Des_Multi);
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
            // Same parsing as CreateModPart, but the DOM goes into Dom_Lanes and Ctrl_FAWS items
            // are created as MultiLanes.
            string[] str_arr_p = { "---" };

            string[] str_arr_func_info = func_info.Split('#');

            Cls_Utility.CreatePart(Tab, Tp_MSA, Grb_Lanes, Pl_Lanes, info);

            for (int i = 0; i < str_arr_func_info.Length; i++)
            {
                string[] str_arr_func_list = str_arr_func_info[i].Split(str_arr_p, StringSplitOptions.RemoveEmptyEntries);

                if (Cls_ReadQSFPMSAXmlFile.ReadXml(str_arr_func_list[0].Trim()) != 1)
                {
                    continue;
                }

                if (str_arr_func_list[0].IndexOf("DOM", StringComparison.OrdinalIgnoreCase) != -1)
                {
                    Cls_Utility.CreateDOM(Dom_Lanes, Pl_Lanes, str_arr_func_list, Cls_ReadQSFPMSAXmlFile.Str_DOM_Name, Cls_ReadQSFPMSAXmlFile.Int_DOM_Channel_Num, Cls_ReadQSFPMSAXmlFile.Str_DOM_TH_Addr, Cls_ReadQSFPMSAXmlFile.Str_DOM_Val_Addr, Cls_ReadQSFPMSAXmlFile.Str_DOM_Attrib, Cls_ReadQSFPMSAXmlFile.Str_DOM_Dev, Cls_ReadQSFPMSAXmlFile.Str_DOM_Comm_Frame);
                }
                else
                {
                    // Replaces Cf_Lanes on each Ctrl_FAWS entry.
                    Cf_Lanes = Normal.Create<MultiLanes>(Cls_ReadQSFPMSAXmlFile.Str_Ctrl_FAWS_Title, Cls_ReadQSFPMSAXmlFile.Str_Ctrl_FAWS_Item_Location, Cls_ReadQSFPMSAXmlFile.Str_Ctrl_FAWS_Item_Name, Cls_ReadQSFPMSAXmlFile.Str_Ctrl_FAWS_Item_Dev, Cls_ReadQSFPMSAXmlFile.Str_Ctrl_FAWS_Item_Comm_Frame, Cls_ReadQSFPMSAXmlFile.Str_Ctrl_FAWS_Item_Addr, Cls_ReadQSFPMSAXmlFile.Str_Ctrl_FAWS_Item_Bit, Cls_ReadQSFPMSAXmlFile.Str_Ctrl_FAWS_Item_Init_Value, Cls_ReadQSFPMSAXmlFile.Str_Ctrl_FAWS_Item_Type, Cls_ReadQSFPMSAXmlFile.Str_Ctrl_FAWS_Item_Num, Cls_ReadQSFPMSAXmlFile.Str_Ctrl_FAWS_Item_Des_Multi);
                    Cls_Utility.AddCf(Cf_Lanes, Pl_Lanes, str_arr_func_list, Cf_Lanes_CheckedChanged);
                }
            }
        }

        /// <summary>
        /// The info text is comma-separated: hex address, hex comm frame, two command fields and a
        /// decimal delay. For example, "A0,1,86,03,10" gives address 160, frame 1, command text
        /// "86,03" and a delay of 10.
        /// </summary>
        void Cf_Mod_CheckedChanged(string info)
        {
            string[] str_arr_tmp = info.Split(',');

            int int_addr = Convert.ToInt32(str_arr_tmp[0].Trim(), 16); 
            // The global address and frame flags of this control override the per-item values from
            // the workbook.
            if (bl_use_global_i2c_addr)
            {
                int_addr = I2C_Addr;
            }
            
            int int_comm_frame = Convert.ToInt32(str_arr_tmp[1].Trim(), 16);
            if (bl_use_global_comm_frame)
            {
                int_comm_frame = Comm_Frame;
            }
            
            // The two command fields are rejoined with their comma, because the comma itself is
            // part of the command text.
            string str_arr_cmd = str_arr_tmp[2] + "," + str_arr_tmp[3];
            byte[] ByteArr_Cmd = new byte[str_arr_cmd.Length];
            for (int i = 0; i < ByteArr_Cmd.Length; i++)
            {
                // Each character becomes its character code, so "86,03" is sent as the five bytes
                // 56, 54, 44, 48, 51. Convert.ToByte throws OverflowException on a character above
                // 255.
                ByteArr_Cmd[i] = Convert.ToByte( str_arr_cmd[i]);
            }

            int int_cmd_delay = Convert.ToInt32(str_arr_tmp[4].Trim());

            // The third argument is passed as 1. The error buffer is filled by the call, and
            // ErrorcodeControl reports the returned flag together with it.
            int flag = Cls_edriver_msa_dll.Edriver_Msa_Set_Control_Alrm(
                        int_addr, int_comm_frame, 1, int_cmd_delay,
                        ByteArr_Cmd, out ByteArr_Error, ByteArr_Error.Length);
            ErrorcodeControl("Set Ctrl_FAWS:", flag, ByteArr_Error);
        }

        /// <summary>
        /// Parses and sends exactly as Cf_Mod_CheckedChanged does; the two differ only in which
        /// part's items raise them.
        /// </summary>
        void Cf_Lanes_CheckedChanged(string info)
        {
            string[] str_arr_tmp = info.Split(',');

            int int_addr = Convert.ToInt32(str_arr_tmp[0].Trim(), 16);
            if (bl_use_global_i2c_addr)
            {
                int_addr = I2C_Addr;
            }

            int int_comm_frame = Convert.ToInt32(str_arr_tmp[1].Trim(), 16);
            if (bl_use_global_comm_frame)
            {
                int_comm_frame = Comm_Frame;
            }

            string str_arr_cmd = str_arr_tmp[2] + "," + str_arr_tmp[3];
            byte[] ByteArr_Cmd = new byte[str_arr_cmd.Length];
            for (int i = 0; i < ByteArr_Cmd.Length; i++)
            {
                ByteArr_Cmd[i] = Convert.ToByte(str_arr_cmd[i]);
            }

            int int_cmd_delay = Convert.ToInt32(str_arr_tmp[4].Trim());

            int flag = Cls_edriver_msa_dll.Edriver_Msa_Set_Control_Alrm(
                        int_addr, int_comm_frame, 1, int_cmd_delay,
                        ByteArr_Cmd, out ByteArr_Error, ByteArr_Error.Length);
            ErrorcodeControl("Set Ctrl_FAWS:", flag, ByteArr_Error);
        }
        #endregion 

        #region "Create MSA Table Part"

        /// <summary>
        /// Info is "title---...---height" (element 2 is the group height). Only the first function
        /// entry is used: workbook, size mode, "w,h" size, type, rows, columns and an optional
        /// "x,y" location.
        /// </summary>
        private void CreatePreEAmp(string info, string func_info)
        {
            string[] func_arr = func_info.Split('#');

            string[] _split = { "---" };

            Grb_Rx_Control.BackColor = Color.White;
            Grb_Rx_Control.Font = new Font("Tahoma", 8, FontStyle.Bold);
            Grb_Rx_Control.ForeColor = Color.Black;
            Grb_Rx_Control.Text = info.Split(_split, StringSplitOptions.RemoveEmptyEntries)[0].Trim();
            Grb_Rx_Control.Height = Convert.ToInt32(info.Split(_split, StringSplitOptions.RemoveEmptyEntries)[2].Trim());
            // Bottom-docked on the shared tab page, below the module and lanes groups.
            Grb_Rx_Control.Dock = DockStyle.Bottom;
            Tp_MSA.Controls.Add(Grb_Rx_Control);

            Pl_Rx_Control.AutoScroll = true;
            Pl_Rx_Control.Dock = DockStyle.Fill;
            Grb_Rx_Control.Controls.Add(Pl_Rx_Control);

            string[] func_arr_para = func_arr[0].Split(_split, StringSplitOptions.RemoveEmptyEntries);

            Pea.int_name_width = 90;
            Pea.int_cell_width = 46;

            Pea.Str_SizeMode = func_arr_para[1].Trim();
            // Any mode other than "Auto" needs element 2 to be a "width,height" pair.
            if (func_arr_para[1].Trim() != "Auto")
            {
                Pea.Size_Control = new Size(Convert.ToInt32(func_arr_para[2].Trim().Split(',')[0]),
                                            Convert.ToInt32(func_arr_para[2].Trim().Split(',')[1]));
            }

            Pea.Str_Type = func_arr_para[3].Trim();

            Pea.AddrType = "Page";

            Pea.Init_Row_Num = Convert.ToInt32(func_arr_para[4].Trim());
            Pea.Init_Col_Num = Convert.ToInt32(func_arr_para[5].Trim());
            if (func_arr_para[6].Trim() != "" && func_arr_para[6].Trim() != "0,0")
            {
                Pea.Location = new Point(Convert.ToInt32(func_arr_para[6].Trim().Split(',')[0]),
                                         Convert.ToInt32(func_arr_para[6].Trim().Split(',')[1]));
            }

            // Layout settings above are applied even when the workbook fails to load. Only a
            // successful read fills in the addresses and adds Pea to the panel.
            int flag = Cls_ReadQSFPMSAXmlFile.ReadXml(func_arr_para[0].Trim());
            if (flag == 1)
            {
                Pea.Str_Name = Cls_ReadQSFPMSAXmlFile.Str_Rx_Control_Name;
                Pea.Col_Num = Cls_ReadQSFPMSAXmlFile.Int_Rx_Control_Channel_Num;
                Pea.Str_Addr = Cls_ReadQSFPMSAXmlFile.Str_Rx_Control_Addr;
                Pea.Str_DataFormat = Cls_ReadQSFPMSAXmlFile.Str_Rx_Control_DataFormat;
                Pea.Str_DataLength = Cls_ReadQSFPMSAXmlFile.Str_Rx_Control_DataLength;
                Pea.Str_MSB = Cls_ReadQSFPMSAXmlFile.Str_Rx_Control_MSB;
                Pea.Str_LSB = Cls_ReadQSFPMSAXmlFile.Str_Rx_Control_LSB;
                Pea.Str_Dev = Cls_ReadQSFPMSAXmlFile.Str_Rx_Control_Dev;
                Pea.Str_Comm_Frame = Cls_ReadQSFPMSAXmlFile.Str_Rx_Control_Comm_Frame;
                Pea.Str_Delay = Cls_ReadQSFPMSAXmlFile.Str_Rx_Control_Delay;
                
                Pl_Rx_Control.Controls.Add(Pea);
                // Location is set again after Pea joins the panel, so the position from element 6
                // holds once the control has a parent.
                if (func_arr_para[6].Trim() != "" && func_arr_para[6].Trim() != "0,0")
                {
                    Pea.Location = new Point(Convert.ToInt32(func_arr_para[6].Trim().Split(',')[0]),
                                             Convert.ToInt32(func_arr_para[6].Trim().Split(',')[1]));
                }
            }  
        }

        /// <summary>
        /// Only the first function entry is used; its element 1 is an optional "x,y" location,
        /// where an empty value or "0,0" leaves the default position.
        /// </summary>
        private void CreateMSATable(string info, string func_info)
        {
            string[] func_arr = func_info.Split('#');

            string[] _split = { "---" };

            Tp_MSA_Table.BackColor = Color.White;
            Tp_MSA_Table.ForeColor = Color.Black;
            Tp_MSA_Table.Text = info.Split(_split, StringSplitOptions.RemoveEmptyEntries)[0].Trim();

            Tab.TabPages.Add(Tp_MSA_Table);
            // Selecting it raises Tab_SelectedIndexChanged, which hides the refresh buttons until
            // Load moves back to the first tab.
            Tab.SelectedTab = Tp_MSA_Table;

            Pl_MSA_Table.AutoScroll = true;
            Pl_MSA_Table.BackColor = Color.White;
            Pl_MSA_Table.Dock = DockStyle.Fill;
            Tp_MSA_Table.Controls.Add(Pl_MSA_Table);

            string[] func_arr_para = func_arr[0].Split(_split, StringSplitOptions.RemoveEmptyEntries);

            Mt.IsDoing += new DoingEvent(Mt_IsDoing);
            Mt.IsDone += new DoneEvent(Mt_IsDone);
            //Xml source from global path variable
            Mt.Str_Source_Path = Utility.GlobalPaths.MSAFolderFullPath;
 
            // The table is placed at a fixed location rather than docked, with no NVR view and no
            // zooming.
            Mt.Bl_Is_RightDocked = false;
            Mt.Is_NVR = false;
            Mt.Need_Zoom = false;

            if (func_arr_para[1].Trim() != "" && func_arr_para[1].Trim() != "0,0")
            {
                Mt.Location = new Point(Convert.ToInt32(func_arr_para[1].Trim().Split(',')[0]),
                                         Convert.ToInt32(func_arr_para[1].Trim().Split(',')[1]));
            }

            Pl_MSA_Table.Controls.Add(Mt);
        }

        private void Mt_IsDone()
        {
            Done();
        }

        private void Mt_IsDoing(string text)
        {
            Doing(text);
        }


        #endregion

        #region "Read DOM"
        /// <summary>
        /// ReadCfValues is given this control as well as the array; a null Cf_Mod is passed through
        /// as-is when no module Ctrl_FAWS workbook was loaded.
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
        /// Returns the DOM part's own status, where 1 lets MSA_RefreshPage and Autoupdating
        /// continue to the next step.
        /// </summary>
        public int Read_Mod_DOM()
        {
            int flag = 0;

            flag = Dom_Mod.GetDOM();

            return flag;
        }

        public int Read_Lanes_DOM()
        {
            int flag = 0;

            flag = Dom_Lanes.GetDOM();

            return flag;
        }
        #endregion

        #region "Read Rx_Control"

        /// <summary>
        /// Returns 0 when Pea is null, which counts as a failed step in the refresh chain.
        /// </summary>
        public int Read_Rx_Control()
        {
            int flag = 0;
            if (Pea != null)
            {
                flag = Pea.GetValue();
            }

            return flag;
        }

        #endregion

        #region "Auto Update"
        /// <summary>
        /// Runs on the UI thread until the button text changes back. The loop ends when a read
        /// step fails or the text is reset by the Stop click, which is taken while the host
        /// processes messages at each Doing notice.
        /// </summary>
        void Autoupdating()
        {
            // Each step is wrapped in its own Doing and Done pair, and any failure in the first
            // four steps resets the caption, which ends the loop after this pass.
            int int_flag = 0;
            do
            {
                Doing("DOM");
                int_flag = Read_Mod_DOM();
                Done();

                if (int_flag == 1)
                {
                    Doing("Ctrl_FAWS");
                    int_flag = Read_Mod_Ctrl_FAWS();
                    Done();

                    if (int_flag == 1)
                    {
                        Doing("DOM");
                        int_flag = Read_Lanes_DOM();
                        Done();

                        if (int_flag == 1)
                        {
                            Doing("Ctrl_FAWS");
                            int_flag = Read_Lanes_Ctrl_FAWS();
                            Done();

                            if (int_flag == 1)
                            {
                                Doing("Pre-E and Amp");
                                // A non-1 result here does not change the caption, so the loop
                                // goes on to the next pass.
                                int_flag = Read_Rx_Control();
                                Done();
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

        #region "Dispose"

        /// <summary>
        /// Releases the designer container when disposing; the child parts are disposed by the base
        /// control through its Controls collection.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Component Designer generated code
        /// <summary>
        /// Designer container released in Dispose when it is not null.
        /// </summary>
        private IContainer components;

        /// <summary>
        /// Hooks Load, so the config-driven build in QSFP_MSA_Load happens once the control is
        /// shown rather than in the constructor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;

            this.Name = "QSFP_MSA";

            this.Load += new System.EventHandler(this.QSFP_MSA_Load);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
