/*
 * A TWControl page that, on its first load, reads the MSA configuration and sorts the
 * '#'-separated function entries into Module, Lanes, Rx and MSA-table groups. From these it builds
 * a tab control through Cls_Utility, plus a bottom bar with Refresh and Auto Update buttons. Reads
 * run as a fixed chain (module DOM, module Ctrl_FAWS, lanes DOM, lanes Ctrl_FAWS, Rx control) that
 * stops at the first code other than 1. Ticking a Ctrl_FAWS box writes it through the driver.
 * Changes to the page's I2C address or communication frame are pushed down into the child
 * controls.
 */
using System;
using DOM;
using System.Windows.Forms;
using System.Drawing;
using MSA_Table_256Byte;
using TWControl;
using Control_FAWS_new;
using Utility;

namespace MSA
{
    public partial class TOPAZ_MSA : TWControl.TWControl
    {
        byte[] ByteArr_Read;
        /// <summary>
        /// Module and lane check-box groups. They stay null until a Ctrl_FAWS workbook for their
        /// part is read, and ReadCfValues and the address handler allow for that.
        /// </summary>
        Control_FAWS_new.Normal[] Cf_Mod;
        MultiLanes[] Cf_Lanes;

        /// <summary>
        /// The Rx control is created only when an Rx function entry exists, so each user of it
        /// checks for null.
        /// </summary>
        Pre_Emp_Amp Pea;
        private System.ComponentModel.IContainer components;
        Timer timer_autoupdate = new Timer();

        //definition frame component
        string str_frm_info = "";
        /// <summary>
        /// The raw configuration strings. Info is "title---w,h". Component lists the part titles in
        /// the order module, lanes, Rx, with the MSA table last. Function lists the workbook
        /// entries that are sorted into parts at load.
        /// </summary>
        string str_frm_component = "";
        string str_frm_function = "";

        /// <summary>
        /// Pl_Top carries the two buttons and Pl_Visual1 is a 5 px strip; both dock to the bottom
        /// edge of the page.
        /// </summary>
        Panel Pl_Top = new Panel();
        Panel Pl_Visual1 = new Panel();
        TabControl Tab = new TabControl();
        /// <summary>
        /// Tp_MSA is shared by the module, lanes and Rx parts, while Tp_MSA_Table holds only the
        /// MSA table control.
        /// </summary>
        TabPage Tp_MSA = new TabPage();
        TabPage Tp_MSA_Table = new TabPage();

        GroupBox Grb_Mod = new GroupBox();
        Panel Pl_Mod = new Panel();
        DOM_new Dom_Mod = new DOM_new();

        GroupBox Grb_Lanes = new GroupBox();
        Panel Pl_Lanes = new Panel();
        DOM_new Dom_Lanes = new DOM_new();

        GroupBox Grb_Rx_Control = new GroupBox();
        Panel Pl_Rx_Control = new Panel();
        Button Bt_Refresh_MSA = new Button();
        Button Bt_Auto_Update = new Button();

        Panel Pl_MSA_Table = new Panel();
        MSA_Table_256Byte.MSA_Table_256Byte Mt = new MSA_Table_256Byte.MSA_Table_256Byte();
        /// <summary>
        /// Stops the build in Load from running a second time. It stays true when the configuration
        /// or its info line is missing, so a later Load tries again.
        /// </summary>
        private bool bl_first_load = true;

        #region PUBLIC
        public TOPAZ_MSA()
            : base()
        {
            this.InitializeComponent();
            this.BackColor = Color.White;
            // OptimizedDoubleBuffer together with AllPaintingInWmPaint draws through an off-screen
            // buffer, which WinForms uses to reduce flicker on redraw.
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.Selectable | ControlStyles.SupportsTransparentBackColor | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);

            //捕捉I2AAddrChanged事件
            this.I2CChanged += new TWControl.TWControl.I2CAddrChangedEvent(TOPAZ_MSA_I2CChanged);
            //捕捉CommFrameChanged事件
            this.CommFrameChanged += new TWControl.TWControl.CommFrameChangedEvent(TOPAZ_MSA_CommFrameChanged);
        }

        // 修改I2CAddr时，还要修改各子控件中的I2CAddr值.
        private void TOPAZ_MSA_I2CChanged()
        {
            if (this.Dom_Mod != null)
            {
                // The DOM, Rx and table controls each get the global-address flag along with the
                // page's address.
                this.Dom_Mod.bl_use_global_i2c_addr = true;
                this.Dom_Mod.I2C_Addr = this.I2C_Addr;
            }

            if (this.Dom_Lanes != null)
            {
                this.Dom_Lanes.bl_use_global_i2c_addr = true;
                this.Dom_Lanes.I2C_Addr = this.I2C_Addr;
            }

            if (this.Cf_Lanes != null)
            {
                for (int i = 0; i < this.Cf_Lanes.Length; i++)
                {
                    // Ctrl_FAWS groups have no such flag, so their per-entry address strings are
                    // rewritten instead; ReadCfValues parses these as hex. For example, address
                    // 160 becomes "0xA0".
                    string[] t_str_i2c = new string[this.Cf_Lanes[i].I2CAddr.Length];

                    for (int j = 0; j < t_str_i2c.Length; j++)
                        t_str_i2c[j] = "0x" + Convert.ToString(this.I2C_Addr, 16).ToUpper();

                    this.Cf_Lanes[i].I2CAddr = t_str_i2c;
                }
            }

            if (this.Cf_Mod != null)
            {
                for (int i = 0; i < this.Cf_Mod.Length; i++)
                {
                    string[] t_str_i2c = new string[this.Cf_Mod[i].I2CAddr.Length];

                    for (int j = 0; j < t_str_i2c.Length; j++)
                        t_str_i2c[j] = "0x" + Convert.ToString(this.I2C_Addr, 16).ToUpper();

                    this.Cf_Mod[i].I2CAddr = t_str_i2c;
                }
            }

            if (this.Pea != null)
            {
                this.Pea.bl_use_global_i2c_addr = true;
                this.Pea.I2C_Addr = this.I2C_Addr;
            }
           
            if (this.Mt != null)
            {
                this.Mt.bl_use_global_i2c_addr = true;
                this.Mt.I2C_Addr = this.I2C_Addr;
            }
        }
        // 修改Comm_Frame时，还要修改各子控件中的Comm_Frame值.
        private void TOPAZ_MSA_CommFrameChanged()
        {
            // The Ctrl_FAWS groups aren't updated here, because ReadCfValues and the check-box
            // handlers read the page's bl_use_global_comm_frame and Comm_Frame directly.
            if (this.Dom_Mod != null)
            {
                this.Dom_Mod.bl_use_global_comm_frame = true;
                this.Dom_Mod.Comm_Frame = this.Comm_Frame;
            }

            if (this.Dom_Lanes != null)
            {
                this.Dom_Lanes.bl_use_global_comm_frame = true;
                this.Dom_Lanes.Comm_Frame = this.Comm_Frame;
            }

            if (this.Pea != null)
            {
                this.Pea.bl_use_global_comm_frame = true;
                this.Pea.Comm_Frame = this.Comm_Frame;
            }
            
            if (this.Mt != null)
            {
                this.Mt.bl_use_global_comm_frame = true;
                this.Mt.Comm_Frame = this.Comm_Frame;
            }
        }
        private void Bt_Auto_Update_Click(object sender, EventArgs e)
        {
            // The first branch returns to Done only once Autoupdating has returned, that is after
            // a read fails or the text no longer reads "Stop Auto Update". The other branch only
            // sets the text back.
            if (Bt_Auto_Update.Text == "Start Auto Update") 
            {
                this.Doing("Auto Updating");
                Bt_Auto_Update.Text = "Stop Auto Update";
                this.Autoupdating(); //Bt_Auto_Update.Text的值作为包装函数AutoUpdating函数循环退出的标记
                this.Done();
            }
            else
            {
                Bt_Auto_Update.Text = "Start Auto Update";
            }
        }
        private void Bt_Refresh_MSA_Click(object sender, EventArgs e)
        {
            this.Doing("Refreshing");
            this.MSA_RefreshPage();
            this.Done();
        }

        /// <summary>
        /// Runs the chain once; each step runs only if the one before it returned 1, and the last
        /// code reached is returned. When no Rx control exists the result is 0, since
        /// Read_Rx_Control then keeps its initial 0.
        /// </summary>
        private int MSA_RefreshPage()
        {
            int ret = 0;
            ret = Read_Mod_DOM();
            if (ret == 1)
            {
                ret = Read_Mod_Ctrl_FAWS();

                if (ret == 1)
                {
                    ret = Read_Lanes_DOM();

                    if (ret == 1)
                    {
                        ret = Read_Lanes_Ctrl_FAWS();

                        if (ret == 1)
                        {
                            ret = Read_Rx_Control();
                        }
                    }
                }
            }
            return ret;
        }

        private void TOPAZ_MSA_Load(object sender, EventArgs e)
        {            //以下语句是以前没有wrapper要移给wrapper做，所以要防止process不发生load，但是wrapper做变量赋值
            if (this.bl_first_load)
            {
                this.timer_autoupdate.Interval = 7000; //Timer间隔, 单位毫秒
                this.timer_autoupdate.Tick += new System.EventHandler(timer_autoupdate_Tick);

                this.BackColor = Color.White;
                    // Read_MSA_Config_ini fills the reader's static strings. With any result other
                    // than 1, nothing is built and bl_first_load stays true.
                    if (Cls_ReadTOPAZMSAXmlFile.Read_MSA_Config_ini() == 1)
                {
                    str_frm_info = Cls_ReadTOPAZMSAXmlFile.Str_MSA_Info;

                    str_frm_component = Cls_ReadTOPAZMSAXmlFile.Str_MSA_Component;
                    str_frm_function = Cls_ReadTOPAZMSAXmlFile.Str_MSA_Function;

                    if (str_frm_info != "")
                    {
                        string[] commaDelimiter = new string[] { "---" };

                        // info[0] is the page title and info[1] an optional "w,h" size; an empty
                        // or "0,0" size keeps the current one. The split keeps empty fields, so
                        // the size always sits at index 1.
                        string[] info = str_frm_info.Split(commaDelimiter, StringSplitOptions.None);
                        this.Text = info[0].Trim();

                        if (info[1].Trim() != "" && info[1].Trim() != "0,0")
                            this.Size = new Size(Convert.ToInt32(info[1].Trim().Split(',')[0]), Convert.ToInt32(info[1].Trim().Split(',')[1]));

                        this.AutoScroll = true;
                        this.BackColor = Color.White;

                        if (str_frm_component != "" && str_frm_function != "")
                        {
                            // Component titles are taken by position: [0] module, [1] lanes, [2]
                            // Rx, and the last one for the MSA table. The list therefore has to
                            // keep that order.
                            string[] str_comp = str_frm_component.Split('#'); ;

                            string[] str_func = str_frm_function.Split('#');

                            string Mod_Func = "";
                            string Lane_Func = "";
                            string Rx_Func = "";
                            string MSA_Func = "";

                            //Aries相同Function可有多項，因此要parse
                            for (int i = 0; i < str_func.Length; i++)
                            {
                                // An entry joins every group whose test it passes: it contains
                                // "Mod", it starts with 'L', it starts with 'R', or it contains
                                // "MSA". The first-character tests are case-sensitive, and an
                                // entry containing both "Mod" and "MSA" lands in both the module
                                // and table groups.
                                if (str_func[i].IndexOf("Mod", StringComparison.OrdinalIgnoreCase) != -1) //后台全部是Mod，而右键显示Module: 2014 Jul 07
                                    Mod_Func = Mod_Func + str_func[i] + "#";

                                if (str_func[i][0] == 'L')
                                    Lane_Func = Lane_Func + str_func[i] + "#";

                                if (str_func[i][0] == 'R')
                                    Rx_Func = Rx_Func + str_func[i] + "#";

                                if (str_func[i].IndexOf("MSA", StringComparison.OrdinalIgnoreCase) != -1)
                                    MSA_Func = MSA_Func + str_func[i] + "#";
                            }

                            // Each group is rejoined with '#' so that the Create methods can split
                            // it again. A group left empty keeps its part from being built.
                            Mod_Func = Mod_Func.TrimEnd('#');
                            Lane_Func = Lane_Func.TrimEnd('#');
                            Rx_Func = Rx_Func.TrimEnd('#');
                            MSA_Func = MSA_Func.TrimEnd('#');

                            //建立Tab+PageControls
                            Tab.Font = new Font("Tahoma", 8, FontStyle.Bold);
                            Tab.Dock = DockStyle.Fill;
                            this.Controls.Add(Tab);

                            //註冊Tab改變時的方法                   
                            Tab.SelectedIndexChanged += new EventHandler(Tab_SelectedIndexChanged);

                            // A part is built only when the component string names it (a
                            // case-insensitive substring test) and its group has entries. Lanes is
                            // built before Module, and the MSA table is built last.
                            if (str_frm_component.IndexOf("Lane", StringComparison.OrdinalIgnoreCase) != -1 && Lane_Func != "")
                            {
                                CreateLanesPart(str_comp[1].Trim(), Lane_Func);
                            }
                            
                            if (str_frm_component.IndexOf("Module", StringComparison.OrdinalIgnoreCase) != -1 && Mod_Func != "")
                            {
                                CreateModPart(str_comp[0].Trim(), Mod_Func);
                            }

                            if (str_frm_component.IndexOf("Rx", StringComparison.OrdinalIgnoreCase) != -1 && Rx_Func != "")
                            {
                                CreatePreEAmp(str_comp[2].Trim(), Rx_Func);
                            }

                            if (str_frm_component.IndexOf("MSA Table", StringComparison.OrdinalIgnoreCase) != -1 && MSA_Func != "")
                            {
                                CreateMSATable(str_comp[str_comp.Length - 1].Trim(), MSA_Func);
                            }
                            
                        }

                        //region//Add Panel and Buttons ...

                        //Dock the Panel to the Bottom of the Form.
                        this.Pl_Top.Dock = DockStyle.Bottom;
                        this.Pl_Top.BackColor = SystemColors.Control;
                        this.Pl_Top.Height = 22;
                        this.Controls.Add(Pl_Top);

                        //Create and add the Button to the Panel.
                        Bt_Refresh_MSA.BackColor = Color.White;
                        Bt_Refresh_MSA.Text = "Refresh MSA Info";
                        Bt_Refresh_MSA.Font = new Font("Tahoma", 8);
                        Bt_Refresh_MSA.Width = 115;
                        Bt_Refresh_MSA.Dock = DockStyle.Right;
                        this.Pl_Top.Controls.Add(Bt_Refresh_MSA);

                        //Register the EventHandler for the Button.
                        Bt_Refresh_MSA.Click += new EventHandler(Bt_Refresh_MSA_Click);

                        //Create and add the Button to the Panel.
                        Bt_Auto_Update.BackColor = Color.White;
                        Bt_Auto_Update.Text = "Start Auto Update";
                        Bt_Auto_Update.Font = new Font("Tahoma", 8);
                        Bt_Auto_Update.Width = 115;
                        Bt_Auto_Update.Dock = DockStyle.Right;
                        this.Pl_Top.Controls.Add(Bt_Auto_Update);

                        //Register the EventHandler for the Button.
                        Bt_Auto_Update.Click += new EventHandler(Bt_Auto_Update_Click);
                        Bt_Auto_Update.Visible = true;

                        //Dock the Panel to the Bottom of the Form.
                        this.Pl_Visual1.Dock = DockStyle.Bottom;
                        this.Pl_Visual1.BackColor = SystemColors.Control;
                        this.Pl_Visual1.Height = 5;
                        this.Controls.Add(Pl_Visual1);

                        // Selecting the first tab again undoes CreateMSATable's choice of the
                        // table tab, so the page opens on the first tab; the change event also
                        // sets the buttons' visibility.
                        Tab.SelectedIndex = 0;

                        //endregion
                        this.bl_first_load = false;
                    }
                }
            }
        }

        void Tab_SelectedIndexChanged(object sender, EventArgs e)
        {            
            // The Refresh and Auto Update buttons drive only the DOM/Ctrl_FAWS reads, so any tab
            // whose text contains "Table" (case-sensitive) hides them.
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

        #region EVENT METHOD
        /// <summary>
        /// Each function entry names a DOM or a Ctrl_FAWS workbook, followed by the part's
        /// settings; a workbook that can't be read leaves its part out.
        /// </summary>
        private void CreateModPart(string info, string func_info)
        {
            string[] str_arr_p = { "---" };

            string[] str_arr_func_info = func_info.Split('#');

            // The group box is docked even if none of the workbooks can be read, which leaves an
            // empty part.
            Cls_Utility.CreatePart(Tab, Tp_MSA, Grb_Mod, Pl_Mod, info);

            // Docked first, so the module part stays above the lanes part built before it.
            Grb_Mod.SendToBack();

            for (int i = 0; i < str_arr_func_info.Length; i++)
            {
                string[] str_arr_func_list = str_arr_func_info[i].Split(str_arr_p, StringSplitOptions.RemoveEmptyEntries);

                // ReadXml refills the reader's static fields, so each part must be built from them
                // before the next entry is read. A failed read skips only that entry.
                if (Cls_ReadTOPAZMSAXmlFile.ReadXml(str_arr_func_list[0].Trim()) != 1)
                {
                    continue;
                }

                // A first field containing "DOM" builds the DOM, and any other workbook that reads
                // is taken as Ctrl_FAWS. A later Ctrl_FAWS workbook replaces Cf_Mod, while the
                // earlier groups stay on the panel.
                if (str_arr_func_list[0].IndexOf("DOM", StringComparison.OrdinalIgnoreCase) != -1)
                {
                    Cls_Utility.CreateDOM(Dom_Mod, Pl_Mod, str_arr_func_list, Cls_ReadTOPAZMSAXmlFile.Str_DOM_Name, Cls_ReadTOPAZMSAXmlFile.Int_DOM_Channel_Num, Cls_ReadTOPAZMSAXmlFile.Str_DOM_TH_Addr, Cls_ReadTOPAZMSAXmlFile.Str_DOM_Val_Addr, Cls_ReadTOPAZMSAXmlFile.Str_DOM_Attrib, Cls_ReadTOPAZMSAXmlFile.Str_DOM_Dev, Cls_ReadTOPAZMSAXmlFile.Str_DOM_Comm_Frame);
                }
                else
                {
                    Cf_Mod = Normal.Create<Normal>(Cls_ReadTOPAZMSAXmlFile.Str_Ctrl_FAWS_Title, Cls_ReadTOPAZMSAXmlFile.Str_Ctrl_FAWS_Item_Location, Cls_ReadTOPAZMSAXmlFile.Str_Ctrl_FAWS_Item_Name, Cls_ReadTOPAZMSAXmlFile.Str_Ctrl_FAWS_Item_Dev, Cls_ReadTOPAZMSAXmlFile.Str_Ctrl_FAWS_Item_Comm_Frame, Cls_ReadTOPAZMSAXmlFile.Str_Ctrl_FAWS_Item_Addr, Cls_ReadTOPAZMSAXmlFile.Str_Ctrl_FAWS_Item_Bit, Cls_ReadTOPAZMSAXmlFile.Str_Ctrl_FAWS_Item_Init_Value, Cls_ReadTOPAZMSAXmlFile.Str_Ctrl_FAWS_Item_Type, Cls_ReadTOPAZMSAXmlFile.Str_Ctrl_FAWS_Item_Num, Cls_ReadTOPAZMSAXmlFile.Str_Ctrl_FAWS_Item_Des_Multi);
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

            // Lanes is built before Module, so its group box is the first one docked into the
            // shared tab.
            Cls_Utility.CreatePart(Tab, Tp_MSA, Grb_Lanes, Pl_Lanes, info);

            for (int i = 0; i < str_arr_func_info.Length; i++)
            {
                string[] str_arr_func_list = str_arr_func_info[i].Split(str_arr_p, StringSplitOptions.RemoveEmptyEntries);

                if (Cls_ReadTOPAZMSAXmlFile.ReadXml(str_arr_func_list[0].Trim()) != 1)
                {
                    continue;
                }

                if (str_arr_func_list[0].IndexOf("DOM", StringComparison.OrdinalIgnoreCase) != -1)
                {
                    Cls_Utility.CreateDOM(Dom_Lanes, Pl_Lanes, str_arr_func_list, Cls_ReadTOPAZMSAXmlFile.Str_DOM_Name, Cls_ReadTOPAZMSAXmlFile.Int_DOM_Channel_Num, Cls_ReadTOPAZMSAXmlFile.Str_DOM_TH_Addr, Cls_ReadTOPAZMSAXmlFile.Str_DOM_Val_Addr, Cls_ReadTOPAZMSAXmlFile.Str_DOM_Attrib, Cls_ReadTOPAZMSAXmlFile.Str_DOM_Dev, Cls_ReadTOPAZMSAXmlFile.Str_DOM_Comm_Frame);
                }
                else
                {
                    // Lane groups are created as MultiLanes, so AddCf gives them the initial lane
                    // count from field 5.
                    Cf_Lanes = Normal.Create<MultiLanes>(Cls_ReadTOPAZMSAXmlFile.Str_Ctrl_FAWS_Title, Cls_ReadTOPAZMSAXmlFile.Str_Ctrl_FAWS_Item_Location, Cls_ReadTOPAZMSAXmlFile.Str_Ctrl_FAWS_Item_Name, Cls_ReadTOPAZMSAXmlFile.Str_Ctrl_FAWS_Item_Dev, Cls_ReadTOPAZMSAXmlFile.Str_Ctrl_FAWS_Item_Comm_Frame, Cls_ReadTOPAZMSAXmlFile.Str_Ctrl_FAWS_Item_Addr, Cls_ReadTOPAZMSAXmlFile.Str_Ctrl_FAWS_Item_Bit, Cls_ReadTOPAZMSAXmlFile.Str_Ctrl_FAWS_Item_Init_Value, Cls_ReadTOPAZMSAXmlFile.Str_Ctrl_FAWS_Item_Type, Cls_ReadTOPAZMSAXmlFile.Str_Ctrl_FAWS_Item_Num, Cls_ReadTOPAZMSAXmlFile.Str_Ctrl_FAWS_Item_Des_Multi);
                    Cls_Utility.AddCf(Cf_Lanes, Pl_Lanes, str_arr_func_list, Cf_Lanes_CheckedChanged);
                }
            }
        }

        /// <summary>
        /// DOM側邊可點選各項設定內容
        /// </summary>
        private void Cf_Mod_CheckedChanged(string info)
        {
            // info is "i2c,frame,addr,bit,length": the first two fields are hex and the last is
            // decimal. When the page's global flags are set, its own address and frame replace the
            // ones carried by the box.
            string[] content_arr = info.Split(',');

            int I2CAdd = Convert.ToInt32(content_arr[0].Trim(), 16);
            if (this.bl_use_global_i2c_addr)
            {
                I2CAdd = this.I2C_Addr;
            }
            int R_W = Convert.ToInt32(content_arr[1].Trim(), 16);
            if (this.bl_use_global_comm_frame)
            {
                R_W = this.Comm_Frame;
            }

            // Address and bit are sent as text, one byte per character, just as ReadCfValues sends
            // them; for example "80,1" becomes four bytes.
            string value = content_arr[2] + "," + content_arr[3];
            byte[] valuef = new byte[value.Length];
            for (int i = 0; i < valuef.Length; i++)
            {
                valuef[i] = Convert.ToByte(value[i]);
            }
            int Value_Length = Convert.ToInt32(content_arr[4].Trim());

            // The driver's error bytes replace the page's ByteArr_Error, and ErrorcodeControl
            // receives the code whatever its value.
            int ret = eDriver_IO.Cls_edriver_msa_dll.Edriver_Msa_Set_Control_Alrm(I2CAdd, R_W, 1, Value_Length, valuef, out ByteArr_Error, ByteArr_Error.Length);

            base.ErrorcodeControl("Set Ctrl_FAWS:", ret, ByteArr_Error);
        }

        /// <summary>
        /// Lanes側邊可點選各項設定內容
        /// </summary>
        private void Cf_Lanes_CheckedChanged(string info)
        {
            // Follows the same steps as Cf_Mod_CheckedChanged, for the lane groups.
            string[] content_arr = info.Split(',');

            int I2CAdd = Convert.ToInt32(content_arr[0].Trim(), 16);
            if (this.bl_use_global_i2c_addr)
            {
                I2CAdd = this.I2C_Addr;
            }
            int R_W = Convert.ToInt32(content_arr[1].Trim(), 16);
            if (this.bl_use_global_comm_frame)
            {
                R_W = this.Comm_Frame;
            }
            string value = content_arr[2] + "," + content_arr[3];
            byte[] valuef = new byte[value.Length];
            for (int i = 0; i < valuef.Length; i++)
            {
                valuef[i] = Convert.ToByte(value[i]);
            }
            int Value_Length = Convert.ToInt32(content_arr[4].Trim());

            int ret = eDriver_IO.Cls_edriver_msa_dll.Edriver_Msa_Set_Control_Alrm(I2CAdd, R_W, 1, Value_Length, valuef, out ByteArr_Error, ByteArr_Error.Length);

            base.ErrorcodeControl("Set Ctrl_FAWS:", ret, ByteArr_Error);
        }
        #endregion

        #region PRIVATE METHODS
        /// <summary>
        /// 創造Rx控制元件
        /// </summary>
        private void CreatePreEAmp(string info, string func_info)
        {
            string[] func = func_info.Split('#');
            string[] commaDelimiter = new string[] { "---" };

            this.Grb_Rx_Control.BackColor = Color.White;
            this.Grb_Rx_Control.Font = new Font("Tahoma", 8, FontStyle.Bold);
            this.Grb_Rx_Control.ForeColor = Color.Black;
            // info has the CreatePart layout "title---x,y---height", but this box docks to the
            // bottom of the shared tab instead of the top.
            this.Grb_Rx_Control.Text = info.Split(commaDelimiter, StringSplitOptions.RemoveEmptyEntries)[0].Trim();
            this.Grb_Rx_Control.Height = Convert.ToInt32(info.Split(commaDelimiter, StringSplitOptions.None)[2].Trim());
            this.Grb_Rx_Control.Dock = DockStyle.Bottom;
            this.Tp_MSA.Controls.Add(Grb_Rx_Control);

            this.Pl_Rx_Control.AutoScroll = true;
            this.Pl_Rx_Control.Dock = DockStyle.Fill;
            this.Grb_Rx_Control.Controls.Add(Pl_Rx_Control);

            // Only the first Rx entry is used. Its fields follow the DOM layout: xml, size mode,
            // "w,h", type, rows, columns and "x,y".
            string[] general = func[0].Split(commaDelimiter, StringSplitOptions.RemoveEmptyEntries);

            this.Pea = new Pre_Emp_Amp();
            this.Pea.int_name_width = 90;
            this.Pea.int_cell_width = 46;

            this.Pea.Str_SizeMode = general[1].Trim();
            if (general[1].Trim() != "Auto")
                this.Pea.Size_Control = new Size(Convert.ToInt32(general[2].Trim().Split(',')[0]), Convert.ToInt32(general[2].Trim().Split(',')[1]));

            this.Pea.Str_Type = general[3].Trim();
            this.Pea.AddrType = "Page";
            this.Pea.Init_Row_Num = Convert.ToInt32(general[4].Trim());
            this.Pea.Init_Col_Num = Convert.ToInt32(general[5].Trim());
            // The location is set here and again after the control joins the panel; a missing,
            // empty or "0,0" field leaves it as it is.
            if (general.Length > 6 && general[6].Trim() != "" && general[6].Trim() != "0,0")
                this.Pea.Location = new Point(Convert.ToInt32(general[6].Trim().Split(',')[0]), Convert.ToInt32(general[6].Trim().Split(',')[1]));


            // If the workbook can't be read, Pea still exists but stays off the panel, and
            // Read_Rx_Control still calls GetValue on it.
            if (Cls_ReadTOPAZMSAXmlFile.ReadXml(general[0].Trim()) == 1)
            {
                this.Pea.Names = Cls_ReadTOPAZMSAXmlFile.Str_Rx_Control_Name;
                this.Pea.Col_Num = Cls_ReadTOPAZMSAXmlFile.Int_Rx_Control_Channel_Num;
                this.Pea.Str_Addr = Cls_ReadTOPAZMSAXmlFile.Str_Rx_Control_Addr;
                this.Pea.Str_DataFormat = Cls_ReadTOPAZMSAXmlFile.Str_Rx_Control_DataFormat;
                this.Pea.Str_DataLength = Cls_ReadTOPAZMSAXmlFile.Str_Rx_Control_DataLength;
                this.Pea.Str_MSB = Cls_ReadTOPAZMSAXmlFile.Str_Rx_Control_MSB;
                this.Pea.Str_LSB = Cls_ReadTOPAZMSAXmlFile.Str_Rx_Control_LSB;
                this.Pea.Str_Dev = Cls_ReadTOPAZMSAXmlFile.Str_Rx_Control_Dev;
                this.Pea.Str_Comm_Frame = Cls_ReadTOPAZMSAXmlFile.Str_Rx_Control_Comm_Frame;
                this.Pea.Str_Delay = Cls_ReadTOPAZMSAXmlFile.Str_Rx_Control_Delay;

                this.Pl_Rx_Control.Controls.Add(Pea);

                if (general.Length > 6 && general[6].Trim() != "" && general[6].Trim() != "0,0")
                    this.Pea.Location = new Point(Convert.ToInt32(general[6].Trim().Split(',')[0]), Convert.ToInt32(general[6].Trim().Split(',')[1]));
            }
        }

        /// <summary>
        /// 創造MSA Table
        /// </summary>
        private void CreateMSATable(string info, string func_info)
        {
            string[] func = func_info.Split('#');
            string[] commaDelimiter = new string[] { "---" };

            this.Tp_MSA_Table.BackColor = Color.White;
            this.Tp_MSA_Table.ForeColor = Color.Black;
            // Only the tab title comes from info. This tab is added after Tp_MSA, because the
            // table is built last.
            this.Tp_MSA_Table.Text = info.Split(commaDelimiter, StringSplitOptions.RemoveEmptyEntries)[0].Trim();
            this.Tab.TabPages.Add(this.Tp_MSA_Table);
            this.Tab.SelectedTab = this.Tp_MSA_Table; //確保Mt控件加入時候，Tp_MSA_Table為可視狀

            this.Pl_MSA_Table.AutoScroll = true;
            this.Pl_MSA_Table.BackColor = Color.White;
            this.Pl_MSA_Table.Dock = DockStyle.Fill;

            this.Tp_MSA_Table.Controls.Add(Pl_MSA_Table);

            //將MSA_Table里的组件添加到集成组件
            string[] general = func[0].Split(commaDelimiter, StringSplitOptions.None);
            ((TWControl.TWControl)this.Mt).IsDoing += new DoingEvent(Mt_IsDoing);
            ((TWControl.TWControl)this.Mt).IsDone += new DoneEvent(Mt_IsDone);

            this.Mt.Str_Source_Path = GlobalPaths.MSAFolderFullPath;
            this.Mt.Bl_Is_RightDocked = false;
            this.Mt.Need_Zoom = false;
            if (general[1].Trim() != "" && general[1].Trim() != "0,0")
                this.Mt.Location = new Point(Convert.ToInt32(general[1].Trim().Split(',')[0]), Convert.ToInt32(general[1].Trim().Split(',')[1]));

            this.Pl_MSA_Table.Controls.Add(this.Mt);
        }
        
        //以下两个方法是为了Mt控件的Waiting
        void Mt_IsDone()
        {
            this.Done();
        }

        void Mt_IsDoing(string text)
        {
            this.Doing(text);
        }       

        public int Read_Mod_Ctrl_FAWS()
        {
            // ReadCfValues returns 1 for a null array, so a page without that part still passes
            // this step of the chain.
            return Cls_Utility.ReadCfValues(this, Cf_Mod);
        }

        public int Read_Lanes_Ctrl_FAWS()
        {
            return Cls_Utility.ReadCfValues(this, Cf_Lanes);
        }

        /// <summary>
        /// 讀取DOM MOD
        /// </summary>
        public int Read_Mod_DOM()
        {
            int ret = 0;

            // Dom_Mod is created with the page, so GetDOM is called even when no module DOM
            // workbook was read.
            ret = this.Dom_Mod.GetDOM();

            return ret;
        }

        /// <summary>
        /// 讀取DOM Lanes
        /// </summary>
        public int Read_Lanes_DOM()
        {
            int ret = 0;

            ret = this.Dom_Lanes.GetDOM();

            return ret;
        }

        /// <summary>
        /// Rx Control
        /// </summary>
        public int Read_Rx_Control()
        {
            int ret = 0;

            // Returns 0 when no Rx control exists, so MSA_RefreshPage then reports 0.
            if (this.Pea != null)
                ret = this.Pea.GetValue();

            return ret;
        }
        /// <summary>
        /// Tick事件
        /// </summary>       
        private void timer_autoupdate_Tick(object sender, EventArgs e)
        {
            // Runs the same chain as MSA_RefreshPage, showing busy status for each step. A failure
            // in any step before the Rx read sets the button text back and stops the timer.
            int ret = 0;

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

                        if (ret == 1)
                        {
                            this.Doing("Pre-E and Amp");
                            ret = Read_Rx_Control();
                            this.Done();
                        }
                        else
                        {
                            this.Bt_Auto_Update.Text = "Start Auto Update";
                            this.timer_autoupdate.Stop();
                        }
                    }
                    else
                    {
                        this.Bt_Auto_Update.Text = "Start Auto Update";
                        this.timer_autoupdate.Stop();
                    }
                }
                else
                {
                    this.Bt_Auto_Update.Text = "Start Auto Update";
                    this.timer_autoupdate.Stop();
                }
            }
            else
            {
                this.Bt_Auto_Update.Text = "Start Auto Update";
                this.timer_autoupdate.Stop();
            }
        }
        
        /// <summary>
        /// 自動更新所有DOM/MSA資訊
        /// </summary>
        private void Autoupdating()
        {
            int ret = 0;

            // Each pass runs the full chain, with the next pass starting straight away and no
            // delay. A failing step sets the button text back, which ends the loop once that pass
            // has finished.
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

                            if (ret == 1)
                            {
                                this.Doing("Pre-E and Amp");
                                ret = Read_Rx_Control();
                                this.Done();
                            }
                            else
                            {
                                this.Bt_Auto_Update.Text = "Start Auto Update";
                            }
                        }
                        else
                        {
                            this.Bt_Auto_Update.Text = "Start Auto Update";
                        }
                    }
                    else
                    {
                        this.Bt_Auto_Update.Text = "Start Auto Update";
                    }
                }
                else
                {
                    this.Bt_Auto_Update.Text = "Start Auto Update";
                }
            } while (Bt_Auto_Update.Text == "Stop Auto Update");
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Only hooks Load, which is where the page is actually built.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Name = "TOPAZ_MSA";
            this.Load += new System.EventHandler(this.TOPAZ_MSA_Load);
            this.ResumeLayout(false);
        }
    }
}
