/*
 * A form that saves module memory to files and loads files back into the module for up to two I2C
 * device addresses, one row of controls per address. The caller fills the public table arrays,
 * paths and flags before showing the form. The Load event picks the two addresses from the device
 * table, shows the known paths, and then calls HandleInfo to build, per address, a hex string of
 * six-byte records plus a record count. The Ok buttons call ControlFunction1 or ControlFunction2,
 * which decode that string to bytes, call the driver for that address and frame, and raise the
 * progress events around the call.
 */
#region Using Directives
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using eDriver_IO;
#endregion

namespace Module_Setup
{
	public partial class MultiI2C_Module_Setup : Form
	{
        #region 定义全局变量
        /// <summary>
        /// Slot 0 holds the first address in Str_Table_Dev and slot 1 the first entry that differs
        /// from it, both parsed from hex in the Load event; slot 1 stays 0 if every entry is the
        /// same.
        /// </summary>
        public int[] Int_I2C_Addr = new int[2];
        /// <summary>
        /// Frame value passed to the driver with the matching address; the Load event sets both
        /// slots to 0, or to Int_Default_Frame when that is not -1.
        /// </summary>
        public int[] Int_Comm_Frame = new int[2];
        /// <summary>
        /// -1 means no default was supplied, so both frames stay 0.
        /// </summary>
        public int Int_Default_Frame = -1;
        /// <summary>
        /// Passed as an out argument to the driver, so after each call it is whatever array the
        /// driver returned; the length passed with it is read before the call.
        /// </summary>
        private byte[] ByteArr_Error = new byte[300];

        /// <summary>
        /// Parallel to Str_Table_Init_Addr, Str_Table_Data_Format and Str_Table_Data_Length: row i
        /// of each describes the same table entry, and HandleInfo and GetIni index all four with
        /// the same i.
        /// </summary>
        public string[] Str_Table_Dev;
        public string[] Str_Table_Init_Addr;
        public string[] Str_Table_Data_Format;
        public string[] Str_Table_Data_Length;
        /// <summary>
        /// Each row is split on "---"; field 1 is the save flag and field 2 the load flag, where an
        /// integer value of 1 turns the flag on for row i of the other tables.
        /// </summary>
        public string[] StrArr_Table_Save_Load_Config;
        /// <summary>
        /// Number of records added to the matching ini string; the decode loop reads 6 bytes per
        /// record, so each count must match the number of 12-digit records in its string.
        /// </summary>
        private int savenum1 = 0;
        private int loadnum1 = 0;
        private int savenum2 = 0;
        private int loadnum2 = 0;

        /// <summary>
        /// Read only by the Load event, so it must be set before the form is shown; false hides
        /// both load rows.
        /// </summary>
        public bool Bl_Can_Load = true;
        /// <summary>
        /// Set only by HandleInfo; while false, ControlFunction1 and ControlFunction2 show the
        /// table-mapping warning and do nothing else, not even raising the events.
        /// </summary>
        private bool bl_handle_done = false;
        /// <summary>
        /// Concatenated hex records built by HandleInfo for address 1; the load, address 2 and save
        /// variants below follow the same layout.
        /// </summary>
        private string saveini1 = "";
        /// <summary>
        /// Public so the caller can preset it; the Load event shows it only if the file exists, and
        /// the Ok button overwrites it with the text box contents.
        /// </summary>
        public string savepath1 = "";
        private string loadini1 = "";
        public string loadpath1 = "";
        private string saveini2 = "";
        public string savepath2 = "";
        private string loadini2 = "";
        public string loadpath2 = "";

        #region Save|Load 操作进度相关委托和事件
        /// <summary>
        /// Both delegates take no arguments; subscribers learn only that an operation started or
        /// ended.
        /// </summary>
        public delegate void DoingEvent();
        public delegate void DoneEvent();
        private event DoingEvent Is_Savingevent;
        /// <summary>
        /// The public events wrap private backing events through explicit add and remove accessors,
        /// so only this class can raise them; Is_Saving fires before a save, Is_Loading before a
        /// load, and Is_Done after either.
        /// </summary>
        public event DoingEvent Is_Saving
        {
            add { Is_Savingevent += value; }
            remove { Is_Savingevent -= value; }
        }
        private event DoingEvent Is_Loadingevent;
        public event DoingEvent Is_Loading
        {
            add { Is_Loadingevent += value; }
            remove { Is_Loadingevent -= value; }
        }
        private event DoneEvent Is_Doneevent;
        public event DoneEvent Is_Done
        {
            add { Is_Doneevent += value; }
            remove { Is_Doneevent -= value; }
        }
        #endregion
        #endregion
        /// <summary>
        /// The designer already sets AutoSize and GrowAndShrink; the constructor sets them again
        /// after InitializeComponent and attaches the closing handler.
        /// </summary>
        public MultiI2C_Module_Setup()
		{
			//
			// The InitializeComponent() call is required for Windows Forms designer support.
			//
			InitializeComponent();
			
            this.AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.FormClosing += new FormClosingEventHandler(this.MultiI2C_Module_Setup_FormClosing);

      
        }
        #region 设置属性是否为用户模式下的模组表属性
        /// <summary>
        /// Write-only; the value is used only at the moment it is set, so setting it after the Load
        /// event can make load controls visible again even when Bl_Can_Load hid them.
        /// </summary>
        public bool IsMSATable
        {
            set
            {
              
                // Load controls are hidden only when both the argument and the customer-mode flag
                // of TWControl.TWControl are true; any other combination shows all eight load
                // controls.
                if (value && TWControl.TWControl.IsGUICustomerMode)
                {
                    label1.Visible = false;
                    label3.Visible = false;

                    tb_loadpath1.Visible = false;
                    tb_loadpath2.Visible = false;

                    bt_load_browse1.Visible = false;
                    bt_load_browse2.Visible = false;

                    bt_load_ok1.Visible = false;
                    bt_load_ok2.Visible = false;

                }
                else
                {
                    label1.Visible = true;
                    label3.Visible = true;

                    tb_loadpath1.Visible = true;
                    tb_loadpath2.Visible = true;

                    bt_load_browse1.Visible = true;
                    bt_load_browse2.Visible = true;

                    bt_load_ok1.Visible = true;
                    bt_load_ok2.Visible = true;
                }
            } 
        }
        #endregion
        #region 类事件
        /// <summary>
        /// Attached in the constructor, but the body is empty, so closing proceeds with no extra
        /// work.
        /// </summary>
        private void MultiI2C_Module_Setup_FormClosing(object sender, FormClosingEventArgs e)
        {
         
        }
        #endregion
        #region 窗体事件
        #region Save|Load界面窗体加载事件
        /// <summary>
        /// Order matters: the addresses must be chosen before HandleInfo runs, because HandleInfo
        /// sorts table rows by comparing them to Int_I2C_Addr.
        /// </summary>
        private void MultiI2C_Module_Setup_Load(object sender, EventArgs e)
        {
            #region 初始化界面
            // Hides the label, path box, Browse button and Ok button of both load rows, leaving
            // only the save rows usable.
            if (!Bl_Can_Load)
            {
                label1.Visible = false;
                tb_loadpath1.Visible = false;
                bt_load_browse1.Visible = false;
                bt_load_ok1.Visible = false;

                label3.Visible = false;
                tb_loadpath2.Visible = false;
                bt_load_browse2.Visible = false;
                bt_load_ok2.Visible = false;
            }

            // When the device table is null, both addresses stay 0 and the labels keep their
            // designer text; HandleInfo then decides whether the form is usable.
            if (Str_Table_Dev != null)
            {
                // The table entry is read as hex, so for example "0x50" or "50" both give 80.
                Int_I2C_Addr[0] = System.Convert.ToInt32(Str_Table_Dev[0], 16);
                Int_Comm_Frame[0] = 0;
                if (Int_Default_Frame != -1)
                {
                    Int_Comm_Frame[0] = Int_Default_Frame;
                }
                Lb_I2C1.Text = Str_Table_Dev[0];
                // Stops at the first entry whose text differs from entry 0; the comparison is on
                // the raw strings, so the second address is the first differently written entry.
                for (int i = 0; i < Str_Table_Dev.Length; i++)
                {
                    if (Str_Table_Dev[i] != Str_Table_Dev[0])
                    {
                        Int_I2C_Addr[1] = System.Convert.ToInt32(Str_Table_Dev[i], 16);
                        Int_Comm_Frame[1] = 0;
                        if (Int_Default_Frame != -1)
                        {
                            Int_Comm_Frame[1] = Int_Default_Frame;
                        }
                        Lb_I2C2.Text = Str_Table_Dev[i];
                        break;
                    }
                }
            }

            #region 显示界面
            // A preset path is shown only if the file is already on disk; otherwise the box is
            // cleared, although the field itself keeps its value.
            if (File.Exists(savepath1))
            {
                tb_savepath1.Text = savepath1;
            }
            else
            {
                tb_savepath1.Text = "";
            }
            if (File.Exists(loadpath1))
            {
                tb_loadpath1.Text = loadpath1;
            }
            else
            {
                tb_loadpath1.Text = "";
            }
            if (File.Exists(savepath2))
            {
                tb_savepath2.Text = savepath2;
            }
            else
            {
                tb_savepath2.Text = "";
            }
            if (File.Exists(loadpath2))
            {
                tb_loadpath2.Text = loadpath2;
            }
            else
            {
                tb_loadpath2.Text = "";
            }
            #endregion
            #endregion

            #region 处理模组表信息
            // Runs on every Load event, and the ini strings and counts are appended to rather than
            // reset.
            HandleInfo();
            #endregion
        }
        #endregion

        #region 1|2 Save|Load 按钮事件
        /// <summary>
        /// Browse and Ok handlers for rows 1 and 2 pass the row number to shared helpers or call
        /// the matching ControlFunction.
        /// </summary>
        private void bt_save_browse1_Click(object sender, EventArgs e)
        {
            browse_files_save_click(1);
        }
        private void bt_load_browse1_Click(object sender, EventArgs e)
        {
            browse_files_load_click(1);
        }

        /// <summary>
        /// The path in the text box wins over any earlier value; if the file is missing the user
        /// may create an empty one, and if they cancel, ControlFunction1 still runs but finds no
        /// file and makes no driver call.
        /// </summary>
        private void bt_save_ok1_Click(object sender, EventArgs e)
        {
            savepath1 = tb_savepath1.Text;
            if (File.Exists(savepath1) == false) 
            {
                //创建文件
                if (MessageBox.Show("The file you have selected does not exist, do you want to create it?", "Save To", MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1) == DialogResult.OK)
                {
                    // FileMode.Create makes an empty file (or truncates one) just so the
                    // File.Exists check before the driver call passes.
                    FileStream file = new FileStream(savepath1, FileMode.Create);
                    file.Close();
                }
            }
            // "Download" is the case name ControlFunction1 uses for saving to file.
            ControlFunction1("Download");
        }

        /// <summary>
        /// Unlike saving, loading stops here when the file is missing, so ControlFunction1 is
        /// reached only with an existing path.
        /// </summary>
        private void bt_load_ok1_Click(object sender, EventArgs e)
        {
            loadpath1 = tb_loadpath1.Text;
            if (File.Exists(loadpath1) == false)
            {
                MessageBox.Show("The file you have selected does not exist, please re-select file?", "Load From...");
                return;
            }
            ControlFunction1("Load");
        }
        private void bt_save_browse2_Click(object sender, EventArgs e)
        {
            browse_files_save_click(2);
        }
        private void bt_load_browse2_Click(object sender, EventArgs e)
        {
            browse_files_load_click(2);
        }

        /// <summary>
        /// Same flow as row 1, but works on savepath2 and ControlFunction2, which uses the second
        /// address and frame.
        /// </summary>
        private void bt_save_ok2_Click(object sender, EventArgs e)
        {
            savepath2 = tb_savepath2.Text;
            if (File.Exists(savepath2) == false )
            {
                //创建文件
                 if (MessageBox.Show("The file you have selected does not exist, do you want to create it?", "Save To", MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1) == DialogResult.OK)
                {
                    FileStream file = new FileStream(savepath2, FileMode.Create);
                    file.Close();
                }
            }
            ControlFunction2("Download");
        }

        private void bt_load_ok2_Click(object sender, EventArgs e)
        {
            loadpath2 = tb_loadpath2.Text;
            if (File.Exists(loadpath2) == false)
            {
                MessageBox.Show("The file you have selected does not exist, please re-select file?", "Load From...");
                return;
            }
            ControlFunction2("Load");
        }
        #endregion
        #endregion

        #region 函数
        #region 文件夹浏览
        //文件浏览按钮 Save
        private void browse_files_save_click(int browse_button_number)
        {
            // Opens a save dialog starting at the stored path of the chosen row; only numbers 1
            // and 2 are accepted, any other number shows a message and returns before the dialog
            // opens.
            SaveFileDialog s = new SaveFileDialog();
            s.RestoreDirectory = true;
            s.AddExtension = true;
            s.Filter = "Text Files(*.txt)|*.txt|All Files(*.*)|*.*";
            if (browse_button_number == 1)
            {
                s.FileName = savepath1;
            }
            else if (browse_button_number == 2)
            {
                s.FileName = savepath2;
            }
            else
            {
                MessageBox.Show("wrong browse button number clicked!");
                return;
            }
            // CreatePrompt makes the dialog itself ask before accepting a name that does not exist
            // yet.
            s.CreatePrompt = true;
            s.ShowDialog();
            if (savepath1 != "" && File.Exists(savepath1) == false)
            {
                FileStream fs = new FileStream(savepath1, FileMode.CreateNew, FileAccess.ReadWrite);
                fs.Close();
            }
            // The text box receives whatever FileName holds after the dialog closes; the savepath
            // field is updated only when the Ok button copies the box back.
            if (browse_button_number == 1)
            {
                tb_savepath1.Text = s.FileName;
            }
            else if (browse_button_number == 2)
            {
                tb_savepath2.Text = s.FileName;
            }
        }
        //文件浏览按钮 Load
        private void browse_files_load_click(int browse_button_number)
        {
            // Load counterpart of the save browse helper; here a confirmed choice updates both the
            // loadpath field and the text box at once.
            OpenFileDialog o = new OpenFileDialog();
            o.RestoreDirectory = true;
            o.AddExtension = true;
            o.Filter = "Text Files(*.txt)|*.txt|All Files(*.*)|*.*";
            if (browse_button_number == 1)
            {
                o.FileName = loadpath1;
            }
            else if (browse_button_number == 2)
            {
                o.FileName = loadpath2;
            }
            else
            {
                MessageBox.Show("wrong browse button number clicked!");
                return;
            }

            // Nothing changes unless the user ends the dialog with OK.
            if (o.ShowDialog(this) == DialogResult.OK)   //如果窗口选定什么打开文件，就做下两个操作。
            {
                if (File.Exists(o.FileName) == false)
                {
                    if (MessageBox.Show("The file you have selected does not exist, do you want to create it?", "Save To", MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1) == DialogResult.OK)
                    {
                        FileStream file = new FileStream(o.FileName, FileMode.Create);
                        file.Close();
                    }
                    else
                    {
                        o.ShowDialog();
                    }
                }
                // Assigns the path chosen in the first dialog whether or not the file was created.
                if (browse_button_number == 1)
                {

                    loadpath1 = o.FileName;
                    tb_loadpath1.Text = o.FileName;
                }
                else if (browse_button_number == 2)
                {

                    loadpath2 = o.FileName;
                    tb_loadpath2.Text = o.FileName;
                }
            }
        }
        #endregion
        #region Save|Load 操作功能
        /// <summary>
        /// Runs a save ("Download") or load ("Load") for the first address. It decodes the record
        /// string into 6 bytes per record, then calls the driver with address, frame, a 0 argument,
        /// the record count, the record bytes, the path in the system default encoding and the
        /// error buffer. Any other type string matches no case and does nothing.
        /// </summary>
        private void ControlFunction1(string type)
        {
            string message = "";

            // HandleInfo must have finished without an exception; otherwise the records may be
            // incomplete.
            if (bl_handle_done)
            {
                switch (type)
                {
                    #region 存信息
                    case "Download":
                        //锁定按键
                        if (this.Is_Savingevent != null)
                        {
                            this.Is_Savingevent();
                        }
                        //也考虑到为空情况
                        if (saveini1 != null && saveini1 != "")
                        {
                            char[] c = saveini1.ToCharArray();
                            byte[] bb = new byte[6 * savenum1];

                            // Each byte comes from two consecutive hex digits, so the string must
                            // hold at least 12 digits per record or indexing past its end throws.
                            for (int t = 0; t < 6 * savenum1; t++)
                            {
                                // With saveini1 = "0000001A0201", digits
                                // "00","00","00","1A","02","01" give bytes 0, 0, 0, 26, 2, 1.
                                bb[t] = byte.Parse(c[2 * t].ToString() + c[2 * t + 1].ToString(), System.Globalization.NumberStyles.HexNumber);
                            }

                            // The wait cursor and disabled Browse button cover only the driver
                            // call; both are restored even when the file turned out not to exist.
                            if (savepath1 != "" && savepath1 != null)
                            {
                                bt_save_browse1.Enabled = false;
                                this.Cursor = Cursors.WaitCursor;
                                if (File.Exists(savepath1))
                                {
                                    // The driver copies module memory to the file for the listed
                                    // records; a return value of 1 counts as success, anything
                                    // else is reported by ErrorcodeControl.
                                    int ss = Cls_edriver_mem_dll.Edriver_Mem_Copy_To_File(Int_I2C_Addr[0], Int_Comm_Frame[0], 0, savenum1, bb, Encoding.Default.GetBytes(savepath1), out ByteArr_Error, ByteArr_Error.Length);
                                    message = "Save to File ";
                                    ErrorcodeControl(message, ss, ByteArr_Error);
                                }
                                bt_save_browse1.Enabled = true;
                                this.Cursor = Cursors.Default;
                            }
                            else
                            {
                                MessageBox.Show("No file is selected for saving !", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            }
                        }
                        else
                        {
                            MessageBox.Show("Init Info is Wrong, please do 'Table Mapping' again!", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        }
                        //解除按键锁定
                        if (this.Is_Doneevent != null)
                        {
                            // Raised on every path through this case, including the warnings, so
                            // subscribers that locked controls on Is_Saving always get the
                            // matching release.
                            this.Is_Doneevent();
                        }
                        break;
                    #endregion
                    #region 载入信息
                    // Mirrors the save case with the load records and the driver routine that
                    // writes file contents into the module.
                    case "Load":
                        //锁定按键
                        if (this.Is_Loadingevent != null)
                        {
                            this.Is_Loadingevent();
                        }

                        if (loadini1 != null && loadini1 != "")
                        {
                            char[] c = loadini1.ToCharArray();
                            byte[] bb = new byte[6 * loadnum1];

                            for (int t = 0; t < 6 * loadnum1; t++)
                            {
                                bb[t] = byte.Parse(c[2 * t].ToString() + c[2 * t + 1].ToString(), System.Globalization.NumberStyles.HexNumber);
                            }

                            if (loadpath1 != "" && loadpath1 != null)
                            {
                                bt_load_browse1.Enabled = false;
                                this.Cursor = Cursors.WaitCursor;
                                if (File.Exists(loadpath1))
                                {
                                    // Uses loadnum1 and the load record bytes, which can differ
                                    // from the save set when the config table enables rows
                                    // separately.
                                    int ss = Cls_edriver_mem_dll.Edriver_Load_EEPROM_From_File(Int_I2C_Addr[0], Int_Comm_Frame[0], 0, loadnum1, bb, Encoding.Default.GetBytes(loadpath1), out ByteArr_Error, ByteArr_Error.Length);
                                    message = "Load to Module ";
                                    ErrorcodeControl(message, ss, ByteArr_Error);
                                }
                                bt_load_browse1.Enabled = true;
                                this.Cursor = Cursors.Default;
                            }
                            else
                            {
                                MessageBox.Show("No file is selected for loading !", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            }
                        }
                        else
                        {
                            MessageBox.Show("Init Info is Wrong, please do 'Table Mapping' again!", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        }

                        //解除按键锁定
                        if (this.Is_Doneevent != null)
                        {
                            this.Is_Doneevent();
                        }
                        break;
                    #endregion
                }
            }
            else
            {
                MessageBox.Show("Init Info is Wrong, please do 'Table Mapping' again!", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }
        /// <summary>
        /// Same logic as ControlFunction1, but for slot 1 of the address and frame arrays and the
        /// second set of strings, counts and paths.
        /// </summary>
        private void ControlFunction2(string type)
        {
            string message = "";

            if (bl_handle_done)
            {
                switch (type)
                {
                    #region 存信息
                    case "Download":
                        //锁定按键
                        if (this.Is_Savingevent != null)
                        {
                            this.Is_Savingevent();
                        }
                        //也考虑到为空情况
                        if (saveini2 != null && saveini2 != "")
                        {
                            char[] c = saveini2.ToCharArray();
                            byte[] bb = new byte[6 * savenum2];

                            for (int t = 0; t < 6 * savenum2; t++)
                            {
                                bb[t] = byte.Parse(c[2 * t].ToString() + c[2 * t + 1].ToString(), System.Globalization.NumberStyles.HexNumber);
                            }

                            if (savepath2 != "" && savepath2 != null)
                            {
                                bt_save_browse2.Enabled = false;
                                this.Cursor = Cursors.WaitCursor;
                                if (File.Exists(savepath2))
                                {
                                    // Int_I2C_Addr[1] is 0 unless the Load event found a second,
                                    // differently written device entry.
                                    int ss = Cls_edriver_mem_dll.Edriver_Mem_Copy_To_File(Int_I2C_Addr[1], Int_Comm_Frame[1], 0, savenum2, bb, Encoding.Default.GetBytes(savepath2), out ByteArr_Error, ByteArr_Error.Length);
                                    message = "Save to File ";
                                    ErrorcodeControl(message, ss, ByteArr_Error);

                                }
                                bt_save_browse2.Enabled = true;
                                this.Cursor = Cursors.Default;

                            }
                            else
                            {
                                MessageBox.Show("No file is selected for saving !", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            }

                        }
                        else
                        {
                            MessageBox.Show("Init Info is Wrong, please do 'Table Mapping' again!", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        }
                        //解除按键锁定
                        if (this.Is_Doneevent != null)
                        {
                            this.Is_Doneevent();
                        }
                        break;
                    #endregion
                    #region 载入信息
                    case "Load":
                        //锁定按键
                        if (this.Is_Loadingevent != null)
                        {
                            this.Is_Loadingevent();
                        }

                        if (loadini2 != null && loadini2 != "")
                        {
                            char[] c = loadini2.ToCharArray();
                            byte[] bb = new byte[6 * loadnum2];

                            for (int t = 0; t < 6 * loadnum2; t++)
                            {
                                bb[t] = byte.Parse(c[2 * t].ToString() + c[2 * t + 1].ToString(), System.Globalization.NumberStyles.HexNumber);
                            }

                            if (loadpath2 != "" && loadpath2 != null)
                            {
                                bt_load_browse2.Enabled = false;
                                this.Cursor = Cursors.WaitCursor;
                                if (File.Exists(loadpath2))
                                {
                                    int ss = Cls_edriver_mem_dll.Edriver_Load_EEPROM_From_File(Int_I2C_Addr[1], Int_Comm_Frame[1], 0, loadnum2, bb, Encoding.Default.GetBytes(loadpath2), out ByteArr_Error, ByteArr_Error.Length);
                                    message = "Load to Module ";
                                    ErrorcodeControl(message, ss, ByteArr_Error);

                                }
                                bt_load_browse2.Enabled = true;
                                this.Cursor = Cursors.Default;

                            }
                            else
                            {
                                MessageBox.Show("No file is selected for loading !", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            }
                        }
                        else
                        {
                            MessageBox.Show("Init Info is Wrong, please do 'Table Mapping' again!", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        }
                        //解除按键锁定
                        if (this.Is_Doneevent != null)
                        {
                            this.Is_Doneevent();
                        }
                        break;
                    #endregion
                }
            }
            else
            {
                MessageBox.Show("Init Info is Wrong, please do 'Table Mapping' again!", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }
        /// <summary>
        /// Sets Enabled on the direct children of the given control only; controls nested inside
        /// those children keep their own state.
        /// </summary>
        private void Waiting(Control con, bool flag)
        {
            foreach (Control c in con.Controls)
            {
                c.Enabled = flag;
            }
        }
        /// <summary>
        /// Only a return code of 1 is silent; any other value shows the caller's prefix followed by
        /// the text the driver wrote into the error buffer.
        /// </summary>
        private void ErrorcodeControl(string message, int i, byte[] error)
        {
            if (i != 1)
            {
                MessageBox.Show(message + " " + ErrorMessage(error), "Message", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
            }
        }
        #endregion
        #region 错误解析
        /// <summary>
        /// Turns the driver's error buffer into text, one character per byte, stopping at the first
        /// zero byte.
        /// </summary>
        private string ErrorMessage(byte[] error)
        {
            int i;
            string temp = "";
            for (i = 0; i < error.Length; i++)
            {
                // Each byte value 0 to 255 becomes the character with that code point, so the
                // string grows by exactly one character per byte and temp[i] is the one just
                // added.
                temp += char.ConvertFromUtf32(System.Convert.ToInt32(error[i].ToString()));
                // The zero is added before the check, so it stays in the result; bytes
                // 'E','r','r',0 give "Err" plus a NUL character, then two spaces.
                if (temp[i] == 0)
                {
                    break;
                }
            }
            temp += "  ";
            return temp;
        }
        #endregion
        #region 处理Init信息
        /// <summary>
        /// Builds the save and load record strings for both addresses from the tables. With a
        /// config table, each row is added to save and/or load lists by its flags and sorted by
        /// parsed address; without one, every row goes to both lists, sorted by whether its text
        /// equals the first device entry. Any exception, such as a null table, a short row or
        /// unparsable text, sets bl_handle_done to false, leaving rows already added in place.
        /// </summary>
        private void HandleInfo()
        {
            try
            {
                if (StrArr_Table_Save_Load_Config != null)
                {

                    for (int i = 0; i < StrArr_Table_Save_Load_Config.Length; i++)
                    {
                        string[] splitflag = new string[] { "---" };
                        // RemoveEmptyEntries drops empty pieces, so a row needs at least three
                        // non-empty fields or temp[2] throws and the whole method falls into the
                        // catch.
                        string[] temp = StrArr_Table_Save_Load_Config[i].Split(splitflag, StringSplitOptions.RemoveEmptyEntries);

                        // Only a save flag of exactly 1 adds the row to a save list.
                        if (System.Convert.ToInt32(temp[1]) == 1)
                        {
                            // Rows whose address matches neither slot are skipped; a row with
                            // address 0 also matches Int_I2C_Addr[1] when no second device was
                            // found.
                            if (System.Convert.ToInt32(Str_Table_Dev[i], 16) == Int_I2C_Addr[0])
                            {
                                savenum1++;
                                saveini1 = saveini1 + GetIni(i);
                            }
                            else if (System.Convert.ToInt32(Str_Table_Dev[i], 16) == Int_I2C_Addr[1])
                            {
                                savenum2++;
                                saveini2 = saveini2 + GetIni(i);
                            }
                        }
                        // The load flag is checked on its own, so one row can be in both the save
                        // and the load list.
                        if (System.Convert.ToInt32(temp[2]) == 1)
                        {
                            if (System.Convert.ToInt32(Str_Table_Dev[i], 16) == Int_I2C_Addr[0])
                            {
                                loadnum1++;
                                loadini1 = loadini1 + GetIni(i);
                            }
                            else if (System.Convert.ToInt32(Str_Table_Dev[i], 16) == Int_I2C_Addr[1])
                            {
                                loadnum2++;
                                loadini2 = loadini2 + GetIni(i);
                            }
                        }
                    }
                    // Set only after every row is processed; any exception before this point
                    // leaves it false.
                    bl_handle_done = true;

                }
                else
                {
                    // Without a config table the grouping is by exact string match with entry 0,
                    // the same rule the Load event used to pick the second address.
                    string DEV1 = Str_Table_Dev[0];//第一个I2C地址作为第一个Module Dev的I2C通讯地址
                    for (int i = 0; i < Str_Table_Dev.Length; i++)
                    {


                        // Every row lands in exactly one of the two slots, always in both its save
                        // and its load list.
                        if (Str_Table_Dev[i] == DEV1)//写到第1个Module Dev或者第2个Module Dev
                        {
                            savenum1++;
                            saveini1 = saveini1 + GetIni(i);
                            loadnum1++;
                            loadini1 = loadini1 + GetIni(i);
                        }
                        else
                        {
                            savenum2++;
                            saveini2 = saveini2 + GetIni(i);
                            loadnum2++;
                            loadini2 = loadini2 + GetIni(i);
                        }
                    }
                    bl_handle_done = true;
                }
            }
            catch
            {
                // Leaves the form in the state where both Ok paths only show the table-mapping
                // warning.
                bl_handle_done = false;
            }
        }
        /// <summary>
        /// Builds one record as hex digits: the part of the init address after 'x' padded on the
        /// left with zeros to 8 digits, then the part of the data length after 'x', then the data
        /// format padded to 2 digits.
        /// </summary>
        private string GetIni(int index)
        {
            string temp = "";
            // The text must contain an 'x', as in a "0x" prefix; without one, index 1 does not
            // exist and the exception ends HandleInfo.
            string center = Str_Table_Init_Addr[index].Split(new char[] { 'x' })[1];
            center = center.PadLeft(8, '0');
            // With init address "0x1A", length "0x02" and format "1" the record is "0000001A" +
            // "02" + "01" = "0000001A0201", 12 digits or 6 bytes as the decoders expect.
            temp = center + Str_Table_Data_Length[index].Split(new char[] { 'x' })[1] + Str_Table_Data_Format[index].PadLeft(2, '0');
            return temp;
        }
        #endregion
        #endregion
    }
}
