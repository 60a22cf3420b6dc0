/*
 * Builds an XFP MSA page at run time from configuration strings and ties its controls to the
 * host's shared I2C address and comm frame. On first load it reads the config, sizes the control,
 * sorts the '#'-separated function entries into module, tuning and MSA table groups, and builds a
 * part for each group present, plus a bottom bar with Refresh and Auto Update buttons. A refresh
 * reads the DOM block first and reads the Ctrl_FAWS items only if that read returned 1. Auto
 * update repeats the same pair until a read fails or the user stops it. A changed Ctrl_FAWS item
 * is sent through Cls_edriver_msa_dll, and base-class I2C or comm frame changes are copied into
 * the DOM and Ctrl_FAWS controls.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using TWControl;
using DOM;
using MSA_Table_256Byte;
using MSA_Table_128Word;
using Control_FAWS_new;
using Utility;
using eDriver_IO;

namespace MSA
{
    public partial class XFP_MSA : TWControl.TWControl
    {
        /// <summary>
        /// Polling timer set to 7000 ms in the load handler; its Tick runs the same
        /// DOM-then-Ctrl_FAWS read pair as the auto update loop, and stops itself on the first
        /// failed read.
        /// </summary>
        Timer timer_autoupdate = new Timer();
        byte[] ByteArr_Read;
        /// <summary>
        /// Raw form info, component list and function list copied from Cls_ReadXFPMSAXmlFile after
        /// a successful config read; the load handler parses all three.
        /// </summary>
        string str_frm_info = "";
        string str_frm_component = "";
        string str_frm_function = "";
        Panel Pl_Top = new Panel();
        Panel Pl_Visual1 = new Panel();
        TabControl Tab = new TabControl();
        TabPage Tp_MSA = new TabPage();
        TabPage Tp_MSA_Table = new TabPage();
        Panel Pl_MSA_Table = new Panel();
        /// <summary>
        /// MSA table editor placed on the table tab by CreateMSATable; its busy notices are
        /// forwarded to the base Doing/Done.
        /// </summary>
        MSA_Table_256Byte.MSA_Table_256Byte Mt = new MSA_Table_256Byte.MSA_Table_256Byte();

        GroupBox Grb_Mod = new GroupBox();
        Panel Pl_Mod = new Panel();
        DOM_new Dom_Mod = new DOM_new();

        GroupBox Grb_Tunning = new GroupBox();
        Panel Pl_Tunning = new Panel();
        

        /// <summary>
        /// Ctrl_FAWS controls built in CreateModPart; a later Ctrl_FAWS entry replaces the array,
        /// so the last one built is the one that refresh and I2C updates act on.
        /// </summary>
        Control_FAWS_new.Normal[] Cf_Mod;   
        Button Bt_Refresh_MSA = new Button();
        Button Bt_Auto_Update = new Button();
        /// <summary>
        /// Cleared only after a config with non-empty form info has been built, so a failed config
        /// read lets a later Load try again.
        /// </summary>
        bool bl_first_load = true;

        public XFP_MSA()
        {
            InitializeComponent();
            this.BackColor = Color.White;
            // User painting with double buffering reduces flicker when the page is resized or
            // redrawn.
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.Selectable | ControlStyles.SupportsTransparentBackColor | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            // The base class raises these when the shared I2C address or comm frame changes, and
            // the handlers push the new values into the child controls.
            base.I2CChanged += new I2CAddrChangedEvent(XFP_MSA_I2CChanged);
            base.CommFrameChanged += new CommFrameChangedEvent(XFP_MSA_CommFrameChanged);
        }

        void XFP_MSA_I2CChanged()
        {
            if (Dom_Mod != null)
            {
                // The flag makes the DOM control use the shared address instead of the one from
                // its workbook.
                Dom_Mod.bl_use_global_i2c_addr = true;
                Dom_Mod.I2C_Addr = base.I2C_Addr;
            }
            if (Cf_Mod != null)
            {
                for (int i = 0; i < Cf_Mod.Length; i++)
                {
                    string[] arr_i2c_addr = new string[Cf_Mod[i].I2CAddr.Length];
                    for (int j = 0; j < arr_i2c_addr.Length; j++)
                    {
                        // Every address slot of every Ctrl_FAWS control gets the same shared
                        // address in uppercase hex, e.g. 160 becomes "0xA0".
                        arr_i2c_addr[j] = ("0x" + Convert.ToString(base.I2C_Addr, 16).ToUpper()); 
                    }
                    Cf_Mod[i].I2CAddr = arr_i2c_addr;
                }
            }
        }

        void XFP_MSA_CommFrameChanged()
        {
            if (Dom_Mod != null)
            { 
                Dom_Mod.bl_use_global_comm_frame = true;
                Dom_Mod.Comm_Frame = base.Comm_Frame;
            }
        }

        void Bt_Auto_Update_Click(object sender, EventArgs e)
        {
            // The button text doubles as the run state: "Start Auto Update" means idle and "Stop
            // Auto Update" means the loop below is running.
            if (Bt_Auto_Update.Text == "Start Auto Update")
            {
                base.Doing("Auto Updating");

                Bt_Auto_Update.Text = "Stop Auto Update";

                // Runs synchronously inside this click handler; a second click lands in the else
                // branch, and the text change it makes ends the loop.
                Autoupdating();              
                base.Done();
            }
            else
            {
                // Changing the text is the stop signal the Autoupdating loop tests on each pass.
                Bt_Auto_Update.Text = "Start Auto Update";
            }
        }

        void Bt_Refresh_MSA_Click(object sender, EventArgs e)
        {
            base.Doing("Refreshing");
            MSA_RefreshPage();
            base.Done();
        }

        int MSA_RefreshPage()
        {
            int intResult = 0;
            // GetDOM returning 1 is taken as success; the Ctrl_FAWS read is skipped otherwise, so
            // the result is 1 only when both reads succeed.
            intResult = Read_Mod_DOM();
            if (intResult == 1)
            {
                intResult = Read_Mod_Ctrl_FAWS();
            }
            return intResult;
        }

        private void XFP_MSA_Load(object sender, EventArgs e)
        {

            if (bl_first_load)
            {
                timer_autoupdate.Interval = 7000;
                timer_autoupdate.Tick += new EventHandler(timer_autoupdate_Tick);
                this.BackColor = Color.White;

                // Everything below, including the bottom button bar, is built only when the config
                // reads with result 1 and the form info is not empty.
                if (Cls_ReadXFPMSAXmlFile.Read_MSA_Config_ini() == 1)
                {
                    str_frm_info = Cls_ReadXFPMSAXmlFile.Str_MSA_Info;
                    str_frm_component = Cls_ReadXFPMSAXmlFile.Str_MSA_Component;
                    str_frm_function = Cls_ReadXFPMSAXmlFile.Str_MSA_Function;

                    if (str_frm_info != "")
                    {
                        #region set from
                        string[] sep = { "---" };

                        // The form info needs at least two "---" fields, a name and then a size.
                        string[] arr_str_form_info_temp = str_frm_info.Split(sep, StringSplitOptions.None);
                        /*
                         arr_str_form_info[0]=Name
                         arr_str_form_info[1]=width,height
                         */

                        Text = arr_str_form_info_temp[0].Trim();
                        // An empty size or "0,0" keeps the current size; "800,600" becomes width
                        // 800 and height 600.
                        if (arr_str_form_info_temp[1].Trim() != "" && arr_str_form_info_temp[1].Trim() != "0,0")
                        {
                            string[] sep_size = { "," };
                            string[] strs_size = arr_str_form_info_temp[1].Trim().Split(sep_size, StringSplitOptions.None);
                            int ix = Convert.ToInt32(strs_size[0]);
                            Size = new System.Drawing.Size(ix, Convert.ToInt32(strs_size[1]));
                        }
                        AutoScroll = true;
                        BackColor = System.Drawing.Color.White;
                        #endregion

                        #region create tab
                        if (str_frm_component != "" && str_frm_function != "")
                        {
                            string[] sep_sub = { "#" };
                            string[] arr_str_frm_component_temp = str_frm_component.Split(sep_sub, StringSplitOptions.None);
                            string[] arr_str_frm_func_info_temp = str_frm_function.Split(sep_sub, StringSplitOptions.None);

                            string str_Func_Mod = "";
                            string str_Func_Layer = "";
                            string str_Func_Tunning = "";
                            string str_Func_MSA = "";

                            for (int i = 0; i < arr_str_frm_func_info_temp.Length; i++)
                            {
                                // An entry joins every group it matches, so one entry can feed
                                // more than one part, e.g. "Mod MSA..." lands in both the module
                                // and the MSA lists.
                                if (arr_str_frm_func_info_temp[i].IndexOf("Mod", StringComparison.OrdinalIgnoreCase) != -1)
                                {
                                    str_Func_Mod = str_Func_Mod + arr_str_frm_func_info_temp[i] + "#";
                                }
                                // Layer and tuning entries are picked by their first character,
                                // which is case-sensitive, unlike the Mod and MSA substring
                                // checks.
                                if (arr_str_frm_func_info_temp[i][0] == 'L')
                                {
                                    str_Func_Layer = str_Func_Layer + arr_str_frm_func_info_temp[i] + "#";
                                }
                                if (arr_str_frm_func_info_temp[i][0] == 'T')
                                {
                                    str_Func_Tunning = str_Func_Tunning + arr_str_frm_func_info_temp[i] + "#";
                                }
                                if (arr_str_frm_func_info_temp[i].IndexOf("MSA", StringComparison.OrdinalIgnoreCase) != -1)
                                {
                                    str_Func_MSA = str_Func_MSA + arr_str_frm_func_info_temp[i] + "#";
                                }
                            }

                            // Dropping the trailing '#' leaves each group as a '#'-joined list
                            // that the Create methods split again.
                            str_Func_Mod = str_Func_Mod.TrimEnd('#');
                            str_Func_Layer = str_Func_Layer.TrimEnd('#');
                            str_Func_Tunning = str_Func_Tunning.TrimEnd('#');
                            str_Func_MSA = str_Func_MSA.TrimEnd('#');

                            Tab.Font = new Font("Tahoma", 8f, FontStyle.Bold);
                            Tab.Dock = DockStyle.Fill;
                            Controls.Add(Tab);
                            Tab.SelectedIndexChanged += new EventHandler(Tab_SelectedIndexChanged);

                            // The component list is positional: the module part takes the first
                            // '#' field, tuning the second, and the MSA table the last.
                            if ((str_frm_component.IndexOf("Module", StringComparison.OrdinalIgnoreCase) != -1) && (str_Func_Mod != ""))
                            {
                                CreateModPart(arr_str_frm_component_temp[0].Trim(), str_Func_Mod);
                            }                            

                            if ((str_frm_component.IndexOf("Tunning", StringComparison.OrdinalIgnoreCase) != -1) && (str_Func_Tunning != ""))
                            {
                                CreateTunning(arr_str_frm_component_temp[1].Trim(), str_Func_Tunning);
                            }

                            if ((str_frm_component.IndexOf("MSA Table", StringComparison.OrdinalIgnoreCase) != -1) && (str_Func_MSA != ""))
                            {
                                CreateMSATable(arr_str_frm_component_temp[arr_str_frm_component_temp.Length - 1].Trim(), str_Func_MSA);
                            }
                        }
                        #endregion

                        // The bottom bar and the 5-pixel spacer are docked at the bottom, and the
                        // Fill-docked tab takes the space they leave.
                        Pl_Top.Dock = DockStyle.Bottom;
                        Pl_Top.BackColor = SystemColors.Control;
                        Pl_Top.Height = 22;
                        Controls.Add(Pl_Top);

                        Bt_Refresh_MSA.BackColor = Color.White;
                        Bt_Refresh_MSA.Text = "Refresh MSA Info";
                        Bt_Refresh_MSA.Font = new Font("Tahoma", 8f);
                        Bt_Refresh_MSA.Width = 115;
                        Bt_Refresh_MSA.Dock = DockStyle.Right;
                        Pl_Top.Controls.Add(Bt_Refresh_MSA);
                        Bt_Refresh_MSA.Click += new EventHandler(Bt_Refresh_MSA_Click);

                        Bt_Auto_Update.BackColor = Color.White;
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
                        Controls.Add(Pl_Visual1);

                        // CreateMSATable selects the table page; switching back to the first page
                        // reruns Tab_SelectedIndexChanged, which sets the button visibility for
                        // that page.
                        Tab.SelectedIndex = 0;
                        bl_first_load = false;
				    }
                }
            }
        }

        void Tab_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The case-sensitive "Table" match in the tab title decides visibility; the refresh
            // buttons are hidden only on the table tab, which has its own editor.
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
            // Each '#' entry is split on "---" with empty fields removed; field 0 is the workbook
            // name, and the rest go to the DOM or Ctrl_FAWS builder.
            string[] str_arr_p = { "---" };

            string[] str_arr_func_info = func_info.Split('#');

            // Sets up the module tab page, group box and panel from the component info before any
            // DOM or Ctrl_FAWS control is placed in Pl_Mod.
            Cls_Utility.CreatePart(Tab, Tp_MSA, Grb_Mod, Pl_Mod, info);

            for (int i = 0; i < str_arr_func_info.Length; i++)
            {
                string[] str_arr_func_list = str_arr_func_info[i].Split(str_arr_p, StringSplitOptions.RemoveEmptyEntries);

                // ReadXml fills the static Str_/Int_ properties read on the next lines, so it must
                // run first for each entry.
                if (Cls_ReadXFPMSAXmlFile.ReadXml(str_arr_func_list[0].Trim()) != 1)
                {
                    continue;
                }

                // A workbook name containing "DOM" in any case builds the DOM block, and any other
                // name builds a Ctrl_FAWS group.
                if (str_arr_func_list[0].IndexOf("DOM", StringComparison.OrdinalIgnoreCase) != -1)
                {
                    Cls_Utility.CreateDOM(Dom_Mod, Pl_Mod, str_arr_func_list, Cls_ReadXFPMSAXmlFile.Str_DOM_Name, Cls_ReadXFPMSAXmlFile.Int_DOM_Channel_Num, Cls_ReadXFPMSAXmlFile.Str_DOM_TH_Addr, Cls_ReadXFPMSAXmlFile.Str_DOM_Val_Addr, Cls_ReadXFPMSAXmlFile.Str_DOM_Attrib, Cls_ReadXFPMSAXmlFile.Str_DOM_Dev, Cls_ReadXFPMSAXmlFile.Str_DOM_Comm_Frame);
                }
                else
                {
                    Cf_Mod = Normal.Create<Normal>(Cls_ReadXFPMSAXmlFile.Str_Ctrl_FAWS_Title, Cls_ReadXFPMSAXmlFile.Str_Ctrl_FAWS_Item_Location, Cls_ReadXFPMSAXmlFile.Str_Ctrl_FAWS_Item_Name, Cls_ReadXFPMSAXmlFile.Str_Ctrl_FAWS_Item_Dev, Cls_ReadXFPMSAXmlFile.Str_Ctrl_FAWS_Item_Comm_Frame, Cls_ReadXFPMSAXmlFile.Str_Ctrl_FAWS_Item_Addr, Cls_ReadXFPMSAXmlFile.Str_Ctrl_FAWS_Item_Bit, Cls_ReadXFPMSAXmlFile.Str_Ctrl_FAWS_Item_Init_Value, Cls_ReadXFPMSAXmlFile.Str_Ctrl_FAWS_Item_Type, Cls_ReadXFPMSAXmlFile.Str_Ctrl_FAWS_Item_Num, Cls_ReadXFPMSAXmlFile.Str_Ctrl_FAWS_Item_Des_Multi);
                    // Cf_Mod_CheckedChanged is passed as the callback for item changes in these
                    // controls.
                    Cls_Utility.AddCf(Cf_Mod, Pl_Mod, str_arr_func_list, Cf_Mod_CheckedChanged);
                }
            }
        }

        void Cf_Mod_CheckedChanged(string info)
        {
            // The Ctrl_FAWS control reports its change as one comma-separated string of five
            // fields.
            string[] arr_val = info.Split(',');//I2C Addr,Comm frame,reg_addr,val_data,Ctrl_Code
            /*
            arr_val[0]=I2C Addr
            arr_val[1]=Comm frame
            arr_val[2]=reg_addr
            arr_val[3]=val_data
            arr_val[4]=Ctrl_Code
            */

            int i2_val = Convert.ToInt32(arr_val[0].Trim(), 16);//I2C Addr
            // The address and comm frame from the string apply only when the base class is not
            // forcing the shared values.
            if (bl_use_global_i2c_addr) i2_val = I2C_Addr;

            int comm_frame = Convert.ToInt32(arr_val[1].Trim(), 16);//Comm frame
            if (bl_use_global_comm_frame) comm_frame = Comm_Frame;

            int rec = 0;
            // Register address and value stay text; each character's code becomes one byte, e.g.
            // "0x10,5" gives 6 bytes.
            string reg_val = arr_val[2] + "," + arr_val[3];//reg addr + value
            byte[] reg_val_byte_arr = new byte[reg_val.Length];
            for (int i = 0; i < reg_val_byte_arr.Length; i++)
            {
                reg_val_byte_arr[i] = Convert.ToByte(reg_val[i]);
            }
            int Ctrl_Code = Convert.ToInt32(arr_val[4].Trim());

            // Control code and register bytes go to the driver, and the returned code and error
            // buffer are passed to ErrorcodeControl for reporting.
            rec = Cls_edriver_msa_dll.Edriver_Msa_Set_Control_Alrm(i2_val, comm_frame, 1, Ctrl_Code, reg_val_byte_arr, out ByteArr_Error, ByteArr_Error.Length);
            ErrorcodeControl("Set Ctrl_FAWS:", rec, ByteArr_Error);
        }

        void CreateTunning(string info, string func_info)
        {
            string[] arr_func_info_sub = func_info.Split('#');

            string[] sep = { "---" };
            
            Grb_Tunning.BackColor = Color.White;
            Grb_Tunning.Font = new Font("Tahoma", 8f, FontStyle.Bold);
            Grb_Tunning.ForeColor = Color.Black;
            Grb_Tunning.Text = info.Split(sep, StringSplitOptions.RemoveEmptyEntries)[0].Trim();
            // Info fields split on "---": 0 is the title (taken with empty fields removed), 1 an
            // optional "x,y" location, and 2 the height in pixels.
            Grb_Tunning.Height = Convert.ToInt32(info.Split(sep, StringSplitOptions.None)[2].Trim());

            if (info.Split(sep, StringSplitOptions.None)[1].Trim() != "" && info.Split(sep, StringSplitOptions.None)[1].Trim() != "0,0")
            {
                string[] s1 = info.Split(sep, StringSplitOptions.None)[1].Trim().Split(',');
                Grb_Tunning.Location = new Point(Convert.ToInt32(s1[0]), Convert.ToInt32(s1[1]));
            }

            // The box is docked at the bottom of the module page and keeps the height from the
            // info.
            Grb_Tunning.Dock = DockStyle.Bottom;
            Tp_MSA.Controls.Add(Grb_Tunning);

            Pl_Tunning.AutoScroll = true;
            Pl_Tunning.Dock = DockStyle.Fill;
            Grb_Tunning.Controls.Add(Pl_Tunning);

            // The wavelength control fills the scrolling panel inside the tuning group box.
            WavelengthControl tunning_o = new WavelengthControl();

            tunning_o.Location = new Point(0, 0);
            tunning_o.Dock = DockStyle.Fill;

            Pl_Tunning.Controls.Add(tunning_o);
        }

        /// <summary>
        /// The table tab; the first table entry's second field is its "x,y" location.
        /// </summary>
        void CreateMSATable(string info, string func_info)
        {
            string[] sep = { "---" };
            // Only the first '#' entry of the MSA function list is used for the table.
            string[] arr_func = func_info.Split('#')[0].Split(sep, StringSplitOptions.None);

            Tp_MSA_Table.BackColor = Color.White;
            Tp_MSA_Table.ForeColor = Color.Black;
            Tp_MSA_Table.Text = info.Split(sep, StringSplitOptions.RemoveEmptyEntries)[0].Trim();
            Tab.TabPages.Add(Tp_MSA_Table);
            // Selecting the new page here fires Tab_SelectedIndexChanged, which hides the refresh
            // buttons until another tab is chosen.
            Tab.SelectedTab = Tp_MSA_Table;

            Pl_MSA_Table.AutoScroll = true;
            Pl_MSA_Table.BackColor = Color.White;
            Pl_MSA_Table.Dock = DockStyle.Fill;
            Tp_MSA_Table.Controls.Add(Pl_MSA_Table);

            // The editor's busy notices are routed to the base status so table operations report
            // like the page's own reads.
            Mt.IsDoing += new DoingEvent(Mt_IsDoing);
            Mt.IsDone += new DoneEvent(Mt_IsDone);
            Mt.Str_Source_Path = GlobalPaths.MSAFolderFullPath;
            Mt.Bl_Is_RightDocked = false;
            Mt.Need_Zoom = false;
            // An empty location or "0,0" leaves the editor at its default position.
            if (arr_func[1].Trim() != "" && arr_func[1].Trim() != "0,0")
            {
                Mt.Location = new Point(Convert.ToInt32(arr_func[1].Trim().Split(',')[0]), Convert.ToInt32(arr_func[1].Trim().Split(',')[1]));
            }
            Pl_MSA_Table.Controls.Add(Mt);
        }

        void Mt_IsDone() 
        {
            base.Done();
        }
        
        void Mt_IsDoing(string text)
        {
            base.Doing(text);
        }
 
        public int Read_Mod_Ctrl_FAWS()
        {
            // Cls_Utility.ReadCfValues reads the device values into Cf_Mod; callers treat 1 as
            // success.
            return Cls_Utility.ReadCfValues(this, Cf_Mod);
        }

        public int Read_Mod_DOM()
        { 
            int intResult = 0;

            intResult = Dom_Mod.GetDOM();
            return intResult;
        }

        /// <summary>
        /// Always returns 0.
        /// </summary>
        public int Read_Rx_Control()
        { 
            int intResult = 0;

            return intResult;
        }

        void timer_autoupdate_Tick(object sender, EventArgs e)
        {
            int intResult = 0;

            // Each read is wrapped in its own Doing/Done pair so the status names the block being
            // read.
            base.Doing("DOM");
            intResult = Read_Mod_DOM();
            base.Done();
            if (intResult == 1)
            {
                base.Doing("Ctrl_FAWS");
                intResult = Read_Mod_Ctrl_FAWS();
                base.Done();
                if (intResult != 1)
                {
                    Bt_Auto_Update.Text = "Start Auto Update";
                    timer_autoupdate.Stop();
                }
            }
            else
            {
                // A failed DOM read stops the timer and resets the button without trying the
                // Ctrl_FAWS read.
                Bt_Auto_Update.Text = "Start Auto Update";
                timer_autoupdate.Stop();
            }
        }

        private void Autoupdating()
        {
            int intResult = 0;

            // The loop keeps going as long as the button reads "Stop Auto Update". A failed read
            // or the Stop click, taken while the host processes messages at each Doing notice,
            // changes that text and ends it.
            do
            {
                base.Doing("DOM");
                intResult = Read_Mod_DOM();
                base.Done();
                if (intResult == 1)
                {
                    base.Doing("Ctrl_FAWS");
                    intResult = Read_Mod_Ctrl_FAWS();
                    base.Done();
                    if (intResult != 1)
                    {
                        // Resetting the text on a failed read is what makes the while test false
                        // and ends the loop.
                        Bt_Auto_Update.Text = "Start Auto Update";
                    }
                }
                else
                {
                    Bt_Auto_Update.Text = "Start Auto Update";
                }
            }
            while (Bt_Auto_Update.Text == "Stop Auto Update");
        }
    }
}
