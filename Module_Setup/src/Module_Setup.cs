/*
 * Runs three jobs for one module. The first saves module memory to a text setup file, or loads
 * such a file back, through the driver library. The second loads and saves CSV setup files through
 * a memory-map CSV helper. The third runs a bootloader update on a background thread. Callers must
 * set the public table arrays, paths, I2C address and comm frame before the form loads, because
 * Module_Setup_Load calls HandleInfo, which turns the tables into the hex init strings and counts
 * that ControlFunction later sends. The bootloader run starts a progress BackgroundWorker, a
 * seconds-counter thread and a worker thread, and errorHandle and thread_abort stop all three. The
 * CSV actions share one Cls_Memmap_CSV instance, which is replaced whenever a new memmap, source
 * CSV or overwrite target is picked.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using System.IO;
using FileIO;
using eDriver_IO;
using MapDef_MemMap_IO;
using CSV_IO;
using System.Text;
using System.Diagnostics;
using Utility;
using System.Security.Principal;
namespace Module_Setup
{
    public partial class Module_Setup : Form
    {
        /// <summary>
        /// Error text buffer handed to each driver call together with its current Length, and
        /// returned through out. ErrorMessage reads it up to the first zero byte.
        /// </summary>
        private byte[] ByteArr_Error = new byte[300];
        /// <summary>
        /// Receives the bootloader information block. executeBootLoaderFunctions decodes it as
        /// ASCII and splits it on ':' and ',' into name/value pairs.
        /// </summary>
        private byte[] Display_Data = new byte[1024];
        /// <summary>
        /// Count of table rows flagged for saving. Each row adds 6 bytes (12 hex characters) to the
        /// init buffer that ControlFunction builds.
        /// </summary>
        private int savenum = 0;
        /// <summary>
        /// Count of table rows flagged for loading, with the same 6-bytes-per-row layout as
        /// savenum.
        /// </summary>
        private int loadnum = 0;
        /// <summary>
        /// Set to true only when HandleInfo finishes without an exception. ControlFunction refuses
        /// both save and load while it is false.
        /// </summary>
        private bool bl_handle_done = false;
        /// <summary>
        /// Concatenation of the GetIni strings for every row marked for saving, in table order.
        /// </summary>
        private string saveini = "";
        /// <summary>
        /// Set by the caller before the form loads. It is shown in the text box only if the file
        /// exists, and the browse button replaces it.
        /// </summary>
        public string savepath = "";
        /// <summary>
        /// Concatenation of the GetIni strings for every row marked for loading.
        /// </summary>
        private string loadini = "";
        public string loadpath = "";
        /// <summary>
        /// When true, Int_I2C_Addr replaces every device address taken from the table or from the
        /// bootloader XML definitions.
        /// </summary>
        public bool Bl_USE_Global_I2C = false;
        public int Int_I2C_Addr = 0;
        /// <summary>
        /// Passed unchanged as the frame argument to every driver call and to the CSV helper.
        /// </summary>
        public int Int_Comm_Frame = 0;
        /// <summary>
        /// Return value of Edriver_Fw_Config, taken once when the form loads. The bootloader thread
        /// stops before any device access if it is negative.
        /// </summary>
        public int result_config;
        /// <summary>
        /// Copied from the image combo box on the UI thread by getBootLoaderFormData, so the
        /// bootloader thread never reads the combo box itself.
        /// </summary>
        private string image_name = string.Empty;
        private string data_name = string.Empty;
        /// <summary>
        /// Set only when the hex browse dialog returns OK with an existing file.
        /// getBootLoaderFormData rejects a run while it is empty.
        /// </summary>
        public string bl_load_path = "";
        /// <summary>
        /// Drives the progress bar during a bootloader run; it is cancelled cooperatively by
        /// thread_abort.
        /// </summary>
        private BackgroundWorker worker;
        /// <summary>
        /// Updates the seconds counter during a bootloader run; only Thread.Abort in thread_abort
        /// ends it.
        /// </summary>
        private Thread counter_thread;
        /// <summary>
        /// Runs executeBootLoaderFunctions so the driver calls do not block the UI thread.
        /// </summary>
        private Thread bl_thread;
        /// <summary>
        /// One-byte zero buffer passed to errorHandle when no driver error text applies, so
        /// ErrorMessage stops after its first byte.
        /// </summary>
        private byte[] empty_error;
        /// <summary>
        /// When false, Module_Setup_Load hides the row for loading from a text file.
        /// </summary>
        public bool Bl_Can_Load = true;
        /// <summary>
        /// Only element 0 is read: a hex device address string for the save/load driver calls.
        /// </summary>
        public string[] Str_Table_Dev;
        /// <summary>
        /// Parallel to Str_Table_Data_Format and Str_Table_Data_Length; GetIni reads the same index
        /// from all three.
        /// </summary>
        public string[] Str_Table_Init_Addr;
        public string[] Str_Table_Data_Format;
        public string[] Str_Table_Data_Length;
        /// <summary>
        /// Each entry is split on "---". Field 1 equal to 1 puts the row in the save set, and field
        /// 2 equal to 1 puts it in the load set. When this is null, every row is used for both.
        /// </summary>
        public string[] StrArr_Table_Save_Load_Config;

        private string loadmemmappath = "";
        /// <summary>
        /// True only after Cls_ReadMemMapFile.LoadMemMapFile returned 1. The CSV load and overwrite
        /// actions hand the memmap path to the helper only then.
        /// </summary>
        private bool bl_loadmemmap = false;
        /// <summary>
        /// Shared CSV helper. Picking a new memmap, source CSV or overwrite target replaces it,
        /// which also drops its mapping state.
        /// </summary>
        private CSV_IO.Cls_Memmap_CSV cls_mem_csv;
        private string savecsvpath = "";
        private string loadcsvpath = "";
        /// <summary>
        /// Items to write to a new CSV file. Set from outside this class, and bt_save_csv_ok_Click
        /// requires it to be non-null and non-empty.
        /// </summary>
        public List<string> Lst_Config;
        private string saveoverwritepath = "";
        /// <summary>
        /// Backs HasBootLoader; IsMSATable reads it again to restore the form height.
        /// </summary>
        private bool bl_hasbootloader = true;
        public Module_Setup()
        {
            // Must run first, because every following line uses controls created by
            // InitializeComponent.
            InitializeComponent();

            this.BackColor = Color.White;

            // Subscribed here rather than in the designer. Closing the form stops any bootloader
            // workers and closes the memmap file.
            FormClosing += new FormClosingEventHandler(Module_Setup_FormClosing);
            cls_mem_csv = new CSV_IO.Cls_Memmap_CSV();
            // The designer starts Chk_Log checked, so logging in the helper starts enabled.
            cls_mem_csv.Bl_Enable_Log = Chk_Log.Checked;
            // 150 is the collapsed height of the CSV group. The log list box sits below it and
            // only shows when the group grows to 355.
            groupBox3.Height = 150;
            listBox1.Items.Clear();
            // The Click handler does the real log toggling; the designer's CheckedChanged handler
            // has an empty body.
            Chk_Log.Click += new EventHandler(Chk_Log_Click);

            if (TWControl.TWControl.IsGUICustomerMode)
            {
                CustomerModeGUIModifications();
            }

        }

        /// <summary>
        /// Hides the bootloader group, the CSV group and the load-from-text row, leaving only
        /// saving to a text file. The caption "Save/Load Set up File (TXT)" becomes "Save Set up
        /// File (TXT)". Exceptions are swallowed, so a failure partway leaves the controls hidden
        /// up to that point.
        /// </summary>
        private void CustomerModeGUIModifications()
        {
            try
            {
                groupBox2.Visible = false;
                groupBox3.Visible = false;
                label1.Visible = false;
                tb_loadpath.Visible = false;
                bt_load_browse.Visible = false;
                bt_load_ok.Visible = false;

                string strText = groupBox1.Text;
                groupBox1.Text = strText.Replace("/Load", "");
            }
            catch (Exception)
            {
                //Could be text replacement issues. Ignore.
            }
        }

        /// <summary>
        /// Keeps the log buttons and the helper's Bl_Enable_Log in step with the checkbox.
        /// Unchecking also collapses the group to 150 so the log list is hidden.
        /// </summary>
        private void Chk_Log_Click(object sender, EventArgs e)
        {
            if (Chk_Log.Checked)
            {
                // Both branches reset the caption to "Show Log", because the height set here no
                // longer matches a "Hide Log" caption from an earlier expand.
                bt_show_log.Text = "Show Log";
                bt_clear_log.Enabled = true;
                bt_show_log.Enabled = true;

                if (cls_mem_csv != null)
                {
                    cls_mem_csv.Bl_Enable_Log = true;
                }
            }
            else
            {
                bt_show_log.Text = "Show Log";
                bt_clear_log.Enabled = false;
                bt_show_log.Enabled = false;
                groupBox3.Height = 150;

                if (cls_mem_csv != null)
                {
                    cls_mem_csv.Bl_Enable_Log = false;
                }
            }

        }

        /// <summary>
        /// Setting this resizes the whole form: 537 when true and 106 when false. Setting it again
        /// reapplies the height even if the value has not changed.
        /// </summary>
        public bool HasBootLoader
        {
            get
            {
                return bl_hasbootloader;
            }

            set
            {
                bl_hasbootloader = value;

                if (bl_hasbootloader)
                {
                    this.Height = 537;
                }
                else
                {
                    this.Height = 106;
                }
            }
        }

        /// <summary>
        /// Write-only. True shrinks the text group to 75 and the form to 90. False sets the group
        /// to 79 and reassigns HasBootLoader to its stored value, so the form returns to the height
        /// that flag selects.
        /// </summary>
        public bool IsMSATable
        {
            set
            {
                if (value)
                {
                    groupBox1.Height = 75;
                    this.Height = 90;
                }
                else
                {
                    groupBox1.Height = 79;
                    HasBootLoader = bl_hasbootloader;
                }
            }
        }

        /// <summary>
        /// Load-time setup. This runs after the caller has set the public fields, because
        /// HandleInfo reads the table arrays here.
        /// </summary>
        private void Module_Setup_Load(object sender, EventArgs e)
        {
            // Hides the same four load controls that the customer-mode setup hides.
            if (!Bl_Can_Load)
            {
                label1.Visible = false;
                tb_loadpath.Visible = false;
                bt_load_browse.Visible = false;
                bt_load_ok.Visible = false;
            }
            // A preset path is shown only if the file already exists; otherwise the box is cleared
            // while savepath keeps its value.
            if (File.Exists(savepath))
            {
                tb_savepath.Text = savepath;
            }
            else
            {
                tb_savepath.Text = "";
            }
            if (File.Exists(loadpath))
            {
                tb_loadpath.Text = loadpath;
            }
            else
            {
                tb_loadpath.Text = "";
            }

            // Builds saveini/loadini and the counts. HandleBootLoaderInfo then fills both combo
            // boxes from the bootloader XML.
            HandleInfo();
            HandleBootLoaderInfo();
            // Called once here; the bootloader thread only checks the stored result.
            result_config = Cls_edriver_fw_dll.Edriver_Fw_Config(out ByteArr_Error, ByteArr_Error.Length);
            dataGridView_BL_Info.ColumnCount = 2;
            dataGridView_BL_Info.Columns[0].Name = "Name";
            dataGridView_BL_Info.Columns[1].Name = "Value";
            // With the designer width of 549, the Name column gets 549/2 - 30 = 244 pixels, and
            // Value gets at least 274 pixels and fills the rest.
            dataGridView_BL_Info.Columns[0].Width = (dataGridView_BL_Info.Size.Width / 2) - 30;
            dataGridView_BL_Info.Columns[1].MinimumWidth = (dataGridView_BL_Info.Size.Width / 2);
            dataGridView_BL_Info.Columns[1].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            // Attached after the combo boxes are filled, so filling them cannot trigger the
            // auto-fill pairing.
            cmbbox_data.SelectedIndexChanged += new EventHandler(cmbbox_data_SelectedIndexChanged);
            cmbbox_image.SelectedIndexChanged += new EventHandler(cmbbox_image_SelectedIndexChanged);
            // The checkbox has no handler of its own; the two combo handlers read it each time.
            chkbox_autofill.Checked = true;

            if (!btn_load_ok_bl.Enabled)
            {
                btn_load_ok_bl.Enabled = true;
            }
        }

        /// <summary>
        /// Picks the text file that the Download action writes to.
        /// </summary>
        private void bt_save_browse_Click(object sender, EventArgs e)
        {
            SaveFileDialog mysave = new SaveFileDialog();
            mysave.InitialDirectory = GlobalPaths.LogFolderFullPath;
            mysave.RestoreDirectory = true;
            mysave.FileName = savepath;
            mysave.AddExtension = true;
            mysave.Filter = @"Text Files(*.txt)|*.txt|All Files(*.*)|*.*";
            mysave.CreatePrompt = true;
            // The dialog result is not checked; whatever FileName holds afterwards becomes
            // savepath.
            mysave.ShowDialog();
           
            savepath = mysave.FileName;
            if (savepath != "")
            {
                // Creates an empty file at once, because ControlFunction only calls the driver
                // when File.Exists(savepath) is true.
                if (!File.Exists(savepath))
                {
                    FileStream file = new FileStream(savepath, FileMode.CreateNew, FileAccess.ReadWrite);
                    file.Close();
                }
            }
            tb_savepath.Text = mysave.FileName;
        }

        /// <summary>
        /// Picks the bootloader hex file. A path is accepted only when the dialog returns OK and
        /// the file exists.
        /// </summary>
        private void btn_load_browse_bl_Click(object sender, EventArgs e)
        {
            OpenFileDialog myload = new OpenFileDialog();
            myload.InitialDirectory = AppDomain.CurrentDomain.BaseDirectory;
            myload.RestoreDirectory = true;
            myload.FileName = loadpath;
            myload.AddExtension = true;
            myload.Filter = @"Hex Files(*.hex)|*.hex|All Files(*.*)|*.*";

            if (myload.ShowDialog(this) == DialogResult.OK)
            {
                if (File.Exists(myload.FileName))
                {
                    bl_load_path = myload.FileName;
                    tb_load_path_bl.Text = myload.FileName;
                }
            }
        }

        /// <summary>
        /// Picks the text file for the Load action. As with the hex picker, nothing changes unless
        /// the dialog returns OK on an existing file.
        /// </summary>
        private void bt_load_browse_Click(object sender, EventArgs e)
        {
            OpenFileDialog myload = new OpenFileDialog();
            myload.InitialDirectory = AppDomain.CurrentDomain.BaseDirectory;
            myload.RestoreDirectory = true;
            myload.FileName = loadpath;
            myload.AddExtension = true;
            myload.Filter = @"Text Files(*.txt)|*.txt|All Files(*.*)|*.*";

            if (myload.ShowDialog(this) == DialogResult.OK)
            {
                if (File.Exists(myload.FileName))
                {
                    loadpath = myload.FileName;
                    tb_loadpath.Text = myload.FileName;
                }
            }
        }

        private void bt_save_ok_Click(object sender, EventArgs e)
        {
            ControlFunction("Download");
        }

        private void bt_load_ok_Click(object sender, EventArgs e)
        {
            ControlFunction("Load");
        }

        /// <summary>
        /// Runs the text-file Download ("Download") or Load ("Load") synchronously on the UI
        /// thread. It raises Is_Saving or Is_Loading first and Is_Done last, even after a warning.
        /// Any other string does nothing.
        /// </summary>
        private void ControlFunction(string type)
        {
            string Str_periodstring = "";
            if (bl_handle_done == true)
            {

                switch (type)
                {

                    case "Download":
                        if (Is_Saving != null)
                        {
                            Is_Saving();
                        }
                        // The init string is turned into bytes two hex characters at a time, 6
                        // bytes per flagged row. For savenum 2, the first 24 characters become 12
                        // bytes, so "000001008002" yields 00 00 01 00 80 02.
                        if (saveini != null && saveini != "")
                        {
                            string Str_ini = saveini;
                            char[] ini_arr = Str_ini.ToCharArray();
                            byte[] ini = new byte[6 * savenum];
                            for (int i = 0; i < 6 * savenum; i++)
                            {
                                ini[i] = byte.Parse(ini_arr[2 * i].ToString() + ini_arr[2 * i + 1].ToString(), System.Globalization.NumberStyles.HexNumber);
                            }
                            if (savepath != "" && savepath != null)
                            {
                                // The browse button is disabled and the wait cursor shown only
                                // while the driver call runs, and both are restored whether or not
                                // the file existed.
                                bt_save_browse.Enabled = false;
                                this.Cursor = Cursors.WaitCursor;

                                if (File.Exists(savepath))
                                {
                                    // Base-16 Convert.ToInt32 accepts an optional "0x" prefix, so
                                    // "0xA0" and "A0" both give 160.
                                    int addr = System.Convert.ToInt32(Str_Table_Dev[0].Trim(), 16);
                                    if (Bl_USE_Global_I2C == true)
                                    {
                                        addr = Int_I2C_Addr;
                                    }

                                    // The path reaches the driver in the system code page. A return
                                    // other than 1 is reported through ErrorcodeControl.
                                    int result = Cls_edriver_mem_dll.Edriver_Mem_Copy_To_File(addr, Int_Comm_Frame, 0, savenum, ini, System.Text.Encoding.Default.GetBytes(savepath), out ByteArr_Error, ByteArr_Error.Length);
                                    Str_periodstring = "Save to File ";
                                    // Shows a message only when the driver result is not 1.
                                    this.ErrorcodeControl(Str_periodstring, result, ByteArr_Error);
                                }
                                bt_save_browse.Enabled = true;
                                this.Cursor = Cursors.Default;
                            }
                            else
                            {
                                // Reached when savepath is empty; a set path whose file is missing
                                // skips the call without a message.
                                MessageBox.Show("No file is selected for saving !", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            }

                        }
                        else
                        {
                            MessageBox.Show("Init Info is Wrong, please do 'Table Mapping' again!", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                        if (Is_Done != null)
                        {
                            Is_Done();
                        }
                        break;

                    case "Load":
                        if (Is_Loading != null)
                        {
                            Is_Loading();
                        }
                        if (loadini != null && loadini != "")
                        {
                            // Same hex-to-byte conversion as the save branch, using loadini and
                            // loadnum.
                            string Str_ini = loadini;
                            char[] ini_arr = Str_ini.ToCharArray();
                            byte[] ini = new byte[6 * loadnum];
                            for (int i = 0; i < 6 * loadnum; i++)
                            {
                                ini[i] = byte.Parse(ini_arr[2 * i].ToString() + ini_arr[2 * i + 1].ToString(), System.Globalization.NumberStyles.HexNumber);
                            }
                            if (loadpath != "" && loadpath != null)
                            {
                                bt_load_browse.Enabled = false;
                                this.Cursor = Cursors.WaitCursor;

                                // The file must exist here as well; otherwise the call is skipped
                                // without a message.
                                if (File.Exists(loadpath))
                                {
                                    int addr = System.Convert.ToInt32(Str_Table_Dev[0].Trim(), 16);
                                    if (Bl_USE_Global_I2C == true)
                                    {
                                        addr = Int_I2C_Addr;
                                    }

                                    int result = Cls_edriver_mem_dll.Edriver_Load_EEPROM_From_File(addr, Int_Comm_Frame, 0, loadnum, ini, System.Text.Encoding.Default.GetBytes(loadpath), out ByteArr_Error, ByteArr_Error.Length);
                                    Str_periodstring = "Load to Module ";
                                    this.ErrorcodeControl(Str_periodstring, result, ByteArr_Error);
                                }
                                bt_load_browse.Enabled = true;
                                this.Cursor = Cursors.Default;
                            }
                            else
                            {
                                MessageBox.Show("No file is selected for loading !", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            }
                        }
                        else
                        {
                            MessageBox.Show("Init Info is Wrong, please do 'Table Mapping' again!", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                        if (Is_Done != null)
                        {
                            Is_Done();
                        }
                        break;

                    default:
                        break;
                }
            }
            else
            {
                // When HandleInfo failed, neither Is_Loading/Is_Saving nor Is_Done is raised.
                MessageBox.Show("Init Info is Wrong, please do 'Table Mapping' again!", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                

            }
        }

        /// <summary>
        /// Sets Enabled on the direct children of con only; nested controls are left as they are.
        /// </summary>
        private void Waiting(Control con, bool flag)
        {
            foreach (Control cons in con.Controls)
                cons.Enabled = flag;
        }

        /// <summary>
        /// The driver libraries report success as 1, so any other value, including 0 and negatives,
        /// shows the decoded error text.
        /// </summary>
        private void ErrorcodeControl(String message, int i, byte[] error)
        {
            if (i != 1)
            {
                MessageBox.Show(message + " " + ErrorMessage(error) , "Message", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
            }
        }

        /// <summary>
        /// Builds one char per byte until it has added the first zero byte, then appends two
        /// spaces. Bytes 'E','r','r',0,'x' give "Err\0  ". If no zero byte appears, every byte is
        /// used.
        /// </summary>
        private string ErrorMessage(byte[] error)
        {
            int i;
            string error_message = "";
            for (i = 0; i < error.Length; i++)
            {
                error_message = error_message + (Char)System.Convert.ToInt32(error[i].ToString());
                // The string grows by exactly one char per byte, so index i is the char just
                // appended.
                if (error_message[i] == (char)0x00)
                {
                    break;
                }
            }
            error_message = error_message + "  ";

            return error_message;
        }

        /// <summary>
        /// Fills savenum/saveini and loadnum/loadini from the table. Any exception, such as a
        /// missing field, a non-numeric flag or a null array, leaves bl_handle_done false. The
        /// counts are added to the current field values, so this expects to run once per form.
        /// </summary>
        private void HandleInfo()
        {
            try
            {
                int i = 0;
                if (StrArr_Table_Save_Load_Config != null)
                {
                    for (i = 0; i < StrArr_Table_Save_Load_Config.Length; i++)
                    {
                        string[] SpiltString = new string[] { "---" };
                        // For "Row A---1---0", RemoveEmptyEntries gives ["Row A","1","0"], so the
                        // row is saved but not loaded.
                        string[] tem = StrArr_Table_Save_Load_Config[i].Split(SpiltString, StringSplitOptions.RemoveEmptyEntries);
                        if (System.Convert.ToInt32(tem[1]) == 1)
                        {
                            savenum++;
                            saveini = saveini + GetIni(i);
                        }
                        if (System.Convert.ToInt32(tem[2]) == 1)
                        {
                            loadnum++;
                            loadini = loadini + GetIni(i);
                        }
                    }
                    bl_handle_done = true;
                }
                else
                {
                    // Without a config table, every row indexed by Str_Table_Init_Addr goes into
                    // both the save and load sets.
                    for (i = 0; i < Str_Table_Init_Addr.Length; i++)
                    {
                        savenum++;
                        saveini = saveini + GetIni(i);
                        loadnum++;
                        loadini = loadini + GetIni(i);
                    }
                    bl_handle_done = true;
                }
            }
            catch
            {
                bl_handle_done = false;
            }
        }

        /// <summary>
        /// Builds one 12-hex-character entry: an 8-digit address, the length as given, and a
        /// 2-digit format. Address "0x100", length "0x80" and format "2" give "00000100" + "80" +
        /// "02" = "000001008002". A length that is not two hex digits shifts every later byte that
        /// ControlFunction parses.
        /// </summary>
        private string GetIni(int index)
        {
            string ini = "";

            string initaddr = "0x0000";
            string length = "0x80";
            string format = "2";

            // Only the text after the first 'x' is kept, so "0x100" becomes "100" before padding.
            if (Str_Table_Init_Addr[index].IndexOf('x') != -1)
            {
                initaddr = Str_Table_Init_Addr[index].Split(new char[] { 'x' })[1].PadLeft(8, '0');
            }
            else
            {
                initaddr = Str_Table_Init_Addr[index].Trim().PadLeft(8, '0');
            }

            if (Str_Table_Data_Length[index].IndexOf('x') != -1)
            {
                length = Str_Table_Data_Length[index].Split(new char[] { 'x' })[1];
            }
            else
            {
                length = Str_Table_Data_Length[index];
            }

            if (Str_Table_Data_Format[index].IndexOf('x') != -1)
            {
                format = Str_Table_Data_Format[index].Split(new char[] { 'x' })[1].PadLeft(2, '0');
            }
            else
            {
                format = Str_Table_Data_Format[index].PadLeft(2, '0');
            }

            ini = initaddr + length + format;

            return ini;
        }

        /// <summary>
        /// Raised on the UI thread just before a text-file save. Is_Done follows after both kinds
        /// of action.
        /// </summary>
        public event DoingEvent Is_Saving;
        public event DoingEvent Is_Loading;
        public event DoneEvent Is_Done;

        public delegate void DoingEvent();
        public delegate void DoneEvent();

        /// <summary>
        /// Cls_ReadBootLoaderXmlFile.ReadXml fills the static image, config, info and enable data
        /// that the bootloader thread later reads. Only the trimmed keys are shown in the combo
        /// boxes.
        /// </summary>
        private void HandleBootLoaderInfo()
        {
            Cls_ReadBootLoaderXmlFile.ReadXml();
            foreach (KeyValuePair<string, string> temp_kvp in Cls_ReadBootLoaderXmlFile.image_ht)
            {
                cmbbox_image.Items.Add(temp_kvp.Key.Trim());
            }
            foreach (KeyValuePair<string, string> temp_kvp in Cls_ReadBootLoaderXmlFile.config_ht)
            {
                cmbbox_data.Items.Add(temp_kvp.Key.Trim());
            }
        }

        /// <summary>
        /// Auto-fill pairing. The text from the last underscore onward is reused, so "CONFIG_A"
        /// gives "_A" and selects "IMAGE_A" if that item exists. The image handler then looks for
        /// "CONFIG_A", which is already selected, so the index does not change again.
        /// </summary>
        private void cmbbox_data_SelectedIndexChanged(object sender, EventArgs e)
        {
            string data_name1 = (string)cmbbox_data.SelectedItem;
            if (chkbox_autofill.Checked == true)
            {
                if (data_name1.Length >= 2)
                {
                    string temp_image_name = "IMAGE" + data_name1.Substring(data_name1.LastIndexOf("_"));
                    foreach (string temp in cmbbox_image.Items)
                    {
                        if (temp == temp_image_name)
                        {
                            cmbbox_image.SelectedItem = temp;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Mirror of the data handler: "IMAGE_A" selects "CONFIG_A" when it is listed.
        /// </summary>
        private void cmbbox_image_SelectedIndexChanged(object sender, EventArgs e)
        {
            string image_name1 = (string)cmbbox_image.SelectedItem;
            if (chkbox_autofill.Checked == true)
            {
                if (image_name1.Length >= 2)
                {
                    string temp_data_name = "CONFIG" + image_name1.Substring(image_name1.LastIndexOf("_"));
                    foreach (string temp in cmbbox_data.Items)
                    {
                        if (temp == temp_data_name)
                        {
                            cmbbox_data.SelectedItem = temp;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sends progress values 0 to 99 every 300 ms and then starts over, so one sweep takes 30
        /// seconds. It repeats until CancelAsync sets CancellationPending, which is checked before
        /// each step.
        /// </summary>
        private void startCounting(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker ThisWorker = (BackgroundWorker)sender;
            while (true)
            {
                if (worker.CancellationPending == true)
                {
                    return;
                }
                for (int i = 0; i < 100; i++)
                {
                    if (worker.CancellationPending == true)
                    {
                        break;
                    }
                    // ReportProgress raises ProgressChanged on the thread that created the worker,
                    // here the UI thread, so the progress bar can be set directly.
                    ThisWorker.ReportProgress(i);
                    Thread.Sleep(300);
                }
            }
        }

        private void worker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Values 0 to 99 stay inside the ProgressBar's default 0 to 100 range.
            this.progressBar_bl.Value = e.ProgressPercentage;
        }

        private void worker_ProgressCompleted(object sender, RunWorkerCompletedEventArgs e)
        {

        }

        private delegate void displayCounterDelegate(int i);

        /// <summary>
        /// Runs on the UI thread through Invoke from startCounter.
        /// </summary>
        private void displayCounter(int i)
        {
            this.tb_counter.Text = i.ToString();
        }

        /// <summary>
        /// Shows whole seconds since the run started, counting up from 1. The loop never exits on
        /// its own; thread_abort ends it with Thread.Abort.
        /// </summary>
        private void startCounter()
        {
            int counter = 0;
            while (true)
            {
                // Invoke blocks this thread until the UI thread has updated the text box.
                tb_counter.Invoke(new displayCounterDelegate(displayCounter), ++counter);
                Thread.Sleep(1000);
            }
        }

        /// <summary>
        /// Starts a bootloader run. It clears the info grid, checks the selections, disables the
        /// Load button, and starts fresh worker instances when none exist yet or all earlier ones
        /// have finished. The button is enabled again through errorHandle when the run ends.
        /// </summary>
        private void btn_load_ok_bl_Click(object sender, EventArgs e)
        {
            this.Cursor = Cursors.AppStarting;
            this.Cursor = Cursors.Default;
            this.dataGridView_BL_Info.Rows.Clear();
            // On failure a warning has already been shown and the button stays enabled.
            int ret = getBootLoaderFormData();
            if (ret == -1)
            {
                return;
            }

            btn_load_ok_bl.Enabled = false;
            if ((worker == null && counter_thread == null && bl_thread == null) || (!worker.IsBusy && !counter_thread.IsAlive && !bl_thread.IsAlive))
            {
                worker = new BackgroundWorker();
                worker.WorkerReportsProgress = true;
                worker.WorkerSupportsCancellation = true;
                worker.DoWork += new DoWorkEventHandler(startCounting);
                worker.ProgressChanged += new ProgressChangedEventHandler(worker_ProgressChanged);
                worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(worker_ProgressCompleted);
                counter_thread = new Thread(new ThreadStart(startCounter));
                counter_thread.IsBackground = true;
                bl_thread = new Thread(new ThreadStart(executeBootLoaderFunctions));
                bl_thread.IsBackground = true;
                worker.RunWorkerAsync();
                counter_thread.Start();
                bl_thread.Start();
            }
            else
            {
                MessageBox.Show("Some of threads are still running, would not be able to restart and create new instances of thread,please check that!", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Returns -1 after warning about the first missing item (image, config, then hex file) and
        /// 1 when all are present. It copies the trimmed combo selections into fields so the
        /// bootloader thread does not touch the combo boxes.
        /// </summary>
        private int getBootLoaderFormData()
        {
            if (this.cmbbox_image.SelectedItem != null)
            {
                image_name = this.cmbbox_image.SelectedItem.ToString().Trim();
            }
            else
            {
                MessageBox.Show("Image name should be selected in the Image combobox!", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return -1;
            }
            if (this.cmbbox_data.SelectedItem != null)
            {
                data_name = this.cmbbox_data.SelectedItem.ToString().Trim();
            }
            else
            {
                MessageBox.Show("Data name should be selected in the Data combobox!", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return -1;
            }

            if ((bl_load_path == string.Empty) || (this.tb_load_path_bl.Text == string.Empty))
            {
                MessageBox.Show("Bootloader hex file is not selected!", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return -1;
            }
            return 1;
        }

        private delegate void displayStatusDelegate(string status);

        /// <summary>
        /// Single exit path for a bootloader run, called from the worker thread. A non-empty
        /// message updates the status label and shows a box with the decoded driver error. It then
        /// zeroes the progress bar, re-enables Load while the bootloader thread is alive, and calls
        /// thread_abort.
        /// </summary>
        private void errorHandle(string errMesg, byte[] edriver_err)
        {
            if (errMesg != "")
            {
                // Invoke marshals the label update to the UI thread; the MessageBox is shown from
                // the calling thread.
                lbl_sts.Invoke(new displayStatusDelegate(displayStatus), errMesg);
                MessageBox.Show(errMesg + " " + ErrorMessage(edriver_err), "Message", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
            }
            if (worker != null && worker.IsBusy)
            {
                worker.ReportProgress(0);
            }
            if (bl_thread != null && bl_thread.IsAlive)
            {
                // When called from the bootloader thread, that thread is alive, so this is how the
                // Load button comes back after every run.
                btn_load_ok_bl.Invoke(new enableLoadDelegate(enableLoad));
            }
            // Called on the bootloader thread, this aborts that same thread. Nothing after
            // errorHandle in the caller runs, and the catch there ignores the
            // ThreadAbortException.
            thread_abort();
        }

        /// <summary>
        /// Stops all three workers. The worker is only asked to cancel, and it notices within one
        /// 300 ms step. The bootloader thread is aborted last, because aborting the current thread
        /// ends execution at once.
        /// </summary>
        private void thread_abort()
        {
            if (worker != null && worker.IsBusy)
            {
                worker.CancelAsync();
            }
            if (counter_thread != null && counter_thread.IsAlive)
            {
                counter_thread.Abort();
            }
            if (bl_thread != null && bl_thread.IsAlive)
            {
                bl_thread.Abort();
            }
        }

        private void displayStatus(string status)
        {
            this.lbl_sts.Text = status;
        }

        private delegate void displayBLInfoDelegate(string row);

        /// <summary>
        /// Adds one grid row from "name,value" and then recolours every row: even rows Gainsboro,
        /// odd rows White. Turning off AllowUserToAddRows removes the blank entry row.
        /// </summary>
        private void displayBLInfo(string info)
        {
            string[] row = info.Split(new char[]{','});
            this.dataGridView_BL_Info.Rows.Add(row);
            Color[] gray_white_colors = new Color[2]{Color.Gainsboro,Color.White};
            for(int i=0 ;i<this.dataGridView_BL_Info.RowCount;i++)
            {
                dataGridView_BL_Info.Rows[i].DefaultCellStyle.BackColor = gray_white_colors[(i%2)];
            }
            dataGridView_BL_Info.AllowUserToAddRows = false;
        }

        private delegate void enableLoadDelegate();

        /// <summary>
        /// Invoked through btn_load_ok_bl so the button is changed on the UI thread.
        /// </summary>
        private void enableLoad()
        {
            btn_load_ok_bl.Enabled = true;
        }

        /// <summary>
        /// Reports the final status; the text from the last driver call is appended.
        /// </summary>
        private void statusDisplay(string message, byte[] error)
        {
            lbl_sts.Invoke(new displayStatusDelegate(displayStatus), message);
            MessageBox.Show(message + " " + ErrorMessage(error), "Message", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
        }

        /// <summary>
        /// Bootloader sequence, run on bl_thread. It checks the stored config result, reads the
        /// driver version, enables bootloader mode, reads and shows the info block, updates the
        /// image, then updates the config. Each failure goes through errorHandle, which ends this
        /// thread.
        /// </summary>
        private void executeBootLoaderFunctions()
        {
            byte[] sw_version = new byte[64];
            int ret1 = 0, ret2 = 0, ret3 = 0, ret4 = 0;
            string status = string.Empty;
            empty_error = new byte[1];
            try
            {
                BootLoader_Enable bl_en = Cls_ReadBootLoaderXmlFile.bl_en;
                string image_info_str = Cls_ReadBootLoaderXmlFile.image_ht[image_name];
                if (image_info_str == string.Empty)
                {
                    errorHandle("The selected image definition cannot be found in the bootloader.xml!", this.ByteArr_Error);
                    return;
                }
                // Each definition is "device,memory,size"; the first two fields start with a
                // two-character prefix that Substring(2) drops. "0xA0,0x1000,256" gives 160, 4096
                // and 256.
                string[] image_info = image_info_str.Split(new char[] { ',' });
                int image_device_addr = System.Convert.ToInt32(image_info[0].Substring(2), 16);
                if (Bl_USE_Global_I2C == true)
                {
                    image_device_addr = Int_I2C_Addr;
                }
                int image_memory_addr = System.Convert.ToInt32(image_info[1].Substring(2), 16);
                int image_data_size = System.Convert.ToInt32(image_info[2]);
                string data_info_str = Cls_ReadBootLoaderXmlFile.config_ht[data_name];
                if (data_info_str == string.Empty)
                {
                    errorHandle("The selected data definition cannot be found in the bootloader.xml!", this.ByteArr_Error);
                    return;
                }
                string[] data_info = data_info_str.Split(new char[] { ',' });
                // Only the config definition's field count is checked; the image definition is
                // indexed without a length check.
                if (data_info.Length != 3)
                {
                    errorHandle("The data info array does not contain three elements!", this.ByteArr_Error);
                    return;
                }
                int data_device_addr = System.Convert.ToInt32(data_info[0].Substring(2), 16);
                if (Bl_USE_Global_I2C == true)
                {
                    data_device_addr = Int_I2C_Addr;
                }
                int data_memory_addr = System.Convert.ToInt32(data_info[1].Substring(2), 16);
                int data_data_size = System.Convert.ToInt32(data_info[2]);
                // The fixed key "information" gives the address, memory address and length of the
                // block read by Edriver_Fw_Bootloader_Info.
                string display_info_str = Cls_ReadBootLoaderXmlFile.info_ht["information"];
                string[] display_info = display_info_str.Split(new char[] { ',' });
                if (display_info.Length != 3)
                {
                    errorHandle("The data info array does not contain three elements!", this.ByteArr_Error);
                    return;
                }
                int display_info_addr = System.Convert.ToInt32(display_info[0].Substring(2), 16);
                if (Bl_USE_Global_I2C == true)
                {
                    display_info_addr = Int_I2C_Addr;
                }
                int display_info_memory_addr = System.Convert.ToInt32(display_info[1].Substring(2), 16);
                int display_info_length = System.Convert.ToInt32(display_info[2]);

                // The config result is checked here, after all the XML parsing, so parsing
                // problems are reported first.
                if(result_config < 0)
                {
                    errorHandle("dll_edriver_fw_config: Fail!", ByteArr_Error);
                    return;
                }

                status = "Start to config product...";
                lbl_sts.Invoke(new displayStatusDelegate(displayStatus), status);
                ret1 = Cls_edriver_fw_dll.Edriver_Fw_Version(sw_version);
                if (ret1 < 0)
                {
                    errorHandle("Reading dll_edriver_fw_version failed!", ByteArr_Error);
                    return;
                }
                // The whole 64-byte buffer is decoded, including any zero bytes after the version
                // text.
                status = "dll_edriver_fw_version:" + System.Text.Encoding.ASCII.GetString(sw_version);
                lbl_sts.Invoke(new displayStatusDelegate(displayStatus), status);

                if (bl_en == null)
                {
                    errorHandle("Enable information is null!", ByteArr_Error);
                    return;
                }

                int device_addr =  (int)bl_en.DevAddr;
                if (Bl_USE_Global_I2C == true)
                {
                    device_addr = Int_I2C_Addr;
                }

                status = "Start to enable bootloader mode...";
                lbl_sts.Invoke(new displayStatusDelegate(displayStatus), status);                
                ret2 = Cls_edriver_fw_dll.Edriver_Fw_BootLoader_En(device_addr, Int_Comm_Frame, (int)bl_en.MemAddr, (int)bl_en.DataLength, (int)bl_en.DataFormat, 15, 16, (int)bl_en.Delay, bl_en.DataValue, out ByteArr_Error, ByteArr_Error.Length);

                // Enabling and reading info must return more than 0. The update calls below fail
                // only when negative.
                if (ret2 <= 0)
                {
                    errorHandle("Bootloader: Enable Bootloader Mode Failed!", ByteArr_Error);
                    return;
                }

                status = "Start to read bootloader infomation...";
                lbl_sts.Invoke(new displayStatusDelegate(displayStatus), status);       
                ret3 = Cls_edriver_fw_dll.Edriver_Fw_Bootloader_Info(display_info_addr, Int_Comm_Frame, display_info_length, out this.Display_Data, this.Display_Data.Length, out ByteArr_Error, ByteArr_Error.Length);

                if (ret3 <= 0)
                {
                    errorHandle("Bootloader: Read Bootloader Information Failed!", ByteArr_Error);
                    return;
                }
                else
                {
                    string info_string = System.Text.Encoding.ASCII.GetString(Display_Data);
                    char[] dummy = { ':', ',' };
                    // "FW:1.2,HW:A" splits into ["FW","1.2","HW","A"], giving rows "FW,1.2" and
                    // "HW,A". With an odd element count, the last element is dropped by the
                    // integer division.
                    string[] info_arr = info_string.Split(dummy);
                    for (int i = 0; i < info_arr.Length / 2; i++)
                    {
                        string single_info_for_display = info_arr[i * 2].Trim() + "," + info_arr[i * 2 + 1].Trim();
                        // Each row is added through Invoke, because the grid belongs to the UI
                        // thread.
                        dataGridView_BL_Info.Invoke(new displayBLInfoDelegate(displayBLInfo), single_info_for_display);
                    }
                }

                // Lists every missing piece in one message. The empty error buffer keeps driver
                // text out of it.
                if (image_name == string.Empty || image_info_str == string.Empty || data_name == string.Empty || data_info_str == string.Empty)
                {
                    StringBuilder temp_sb = new StringBuilder();
                    if (image_name == string.Empty)
                    {
                        temp_sb.AppendLine("Bootloader Update Function image type is not defined in the bootloader.xml!");
                    }
                    if (image_info_str == string.Empty)
                    {
                        temp_sb.AppendLine("Bootloader Update Function image information is not defined in the bootloader.xml!");
                    }
                    if (data_name == string.Empty)
                    {
                        temp_sb.AppendLine("Bootloader Update Function config type is not defined in the bootloader.xml!");
                    }
                    if (data_info_str == string.Empty)
                    {
                        temp_sb.AppendLine("Bootloader Update Function config information is not defined in the bootloader.xml!");
                    }
                    if (temp_sb.Length != 0)
                    {
                        errorHandle(temp_sb.ToString(), this.empty_error);
                    }
                    return;
                }
                status = "Start bootloader image update process...";
                lbl_sts.Invoke(new displayStatusDelegate(displayStatus), status);        

                // A name such as "IMAGE_A&B" means several images. The part after the last
                // underscore, "A&B", is split into "IMAGE_A" and "IMAGE_B", which are updated in
                // order and stop at the first negative result.
                if (image_name.Contains("&"))
                {
                    string image_type = string.Empty;
                    string image_x = image_name.Substring(image_name.LastIndexOf("_") + 1);
                    string[] image_type_array = image_x.Split('&');
                    foreach (string temp_x in image_type_array)
                    {
                        image_type = "IMAGE_" + temp_x;
                        ret4 = Cls_edriver_fw_dll.Edriver_Fw_Bootloader_Update(image_device_addr, Int_Comm_Frame, image_data_size, System.Text.Encoding.ASCII.GetBytes(image_type), System.Text.Encoding.Default.GetBytes(bl_load_path), out ByteArr_Error, ByteArr_Error.Length);
                        if (ret4 < 0)
                        {
                            break;
                        }
                    }
                }
                else
                {
                    // A single image is requested by its full selected name, with the hex file
                    // path in the system code page.
                    ret4 = Cls_edriver_fw_dll.Edriver_Fw_Bootloader_Update(image_device_addr, Int_Comm_Frame, image_data_size, System.Text.Encoding.ASCII.GetBytes(image_name), System.Text.Encoding.Default.GetBytes(bl_load_path), out ByteArr_Error, ByteArr_Error.Length);
                }
                // For the multi-image case, ret4 holds the result of the last image tried.
                if (ret4 < 0)
                {
                    errorHandle("Bootloader: Loading image file process failed!",ByteArr_Error);
                    return;
                }

                status = "Start bootloader config update process...";
                lbl_sts.Invoke(new displayStatusDelegate(displayStatus), status);  

                // Same '&' expansion for configs, giving "CONFIG_" names and using the config
                // device address and size.
                if (data_name.Contains("&"))
                {
                    string config_type = string.Empty;
                    string config_x = data_name.Substring(data_name.LastIndexOf("_") + 1);
                    string[] config_type_array = config_x.Split('&');
                    foreach (string temp_name in config_type_array)
                    {
                        config_type = "CONFIG_" + temp_name;
                        ret4 = Cls_edriver_fw_dll.Edriver_Fw_Bootloader_Update(data_device_addr, Int_Comm_Frame, data_data_size, System.Text.Encoding.ASCII.GetBytes(config_type), System.Text.Encoding.Default.GetBytes(bl_load_path), out ByteArr_Error, ByteArr_Error.Length);
                        if (ret4 < 0)
                        {
                            break;
                        }
                    }
                }
                else
                {
                    ret4 = Cls_edriver_fw_dll.Edriver_Fw_Bootloader_Update(data_device_addr, Int_Comm_Frame, data_data_size, System.Text.Encoding.ASCII.GetBytes(data_name), System.Text.Encoding.Default.GetBytes(bl_load_path), out ByteArr_Error, ByteArr_Error.Length);
                }                
                if (ret4 < 0)
                {
                    errorHandle("Bootloader: Loading Config Data Process Failed!", ByteArr_Error);
                    return;
                }
                status = "Bootloader processes complete successfully!";
                // Success is reported with the last driver text appended. The empty-message
                // errorHandle then resets progress, re-enables Load and ends the workers.
                statusDisplay(status, ByteArr_Error);  
                errorHandle("", empty_error);
            }
            catch (Exception ex)
            {
                // Aborts are the normal way this thread ends, so only other exceptions are
                // reported.
                if (!(ex is ThreadAbortException))
                {
                    errorHandle("Bootloader process failed: " + ex.Message, empty_error);
                }
            }
            finally
            {
                // Runs thread_abort on every exit, so the counter thread and the worker stop even
                // when an exception occurred.
                thread_abort();
            }
            
        }

        /// <summary>
        /// Stops any running bootloader workers and closes the memory-map file opened by
        /// Bt_MemMap_Browse_Click before the form goes away.
        /// </summary>
        private void Module_Setup_FormClosing(object sender, FormClosingEventArgs e)
        {
            empty_error = new byte[1];
            thread_abort();
            Cls_ReadMemMapFile.CloseMemMapFile();
        }

        private void btn_clr_log_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Loads a memory-map text file as the source for CSV mapping. On success the CSV helper is
        /// replaced with its mapping flag cleared, so the next CSV load or overwrite maps addresses
        /// again.
        /// </summary>
        private void Bt_MemMap_Browse_Click(object sender, EventArgs e)
        {
            OpenFileDialog mysave = new OpenFileDialog();
            mysave.InitialDirectory = Utility.GlobalPaths.TxtMemMapFolderFullPath;
            mysave.RestoreDirectory = true;
            mysave.FileName = loadmemmappath;
            mysave.AddExtension = true;
            mysave.Filter = @"TXT Files(*.txt)|*.txt|All Files(*.*)|*.*";
            if (mysave.ShowDialog(this) == DialogResult.OK)
            {
                // Cleared before the load attempt, so a failed or missing file leaves the CSV
                // actions working without a memmap path.
                bl_loadmemmap = false;
                if (File.Exists(mysave.FileName))
                {
                    loadmemmappath = mysave.FileName;
                    tb_memmap.Text = mysave.FileName;
                    if (Cls_ReadMemMapFile.LoadMemMapFile(loadmemmappath) == 1)
                    {
                        bl_loadmemmap = true;
                        cls_mem_csv = new Cls_Memmap_CSV();
                        cls_mem_csv.Bl_Enable_Log = Chk_Log.Checked;
                        cls_mem_csv.bl_mapping_done = false;
                    }
                    else
                    {
                        // The file is closed when the load result is not 1, before the error box
                        // is shown.
                        Cls_ReadMemMapFile.CloseMemMapFile();
                        MessageBox.Show(loadmemmappath +" can not be loaded,\r\nplease check if it does not exist or is used by other program.", "Load Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                else
                {
                    loadmemmappath = "";
                    tb_memmap.Text = "";

                }
            }

        }

        /// <summary>
        /// Picks the CSV setup file to load. A new helper is created for each picked file, so its
        /// address mapping is read again on the next load.
        /// </summary>
        private void bt_load_csv_browse_Click(object sender, EventArgs e)
        {
            OpenFileDialog myload = new OpenFileDialog();
            myload.InitialDirectory = Utility.GlobalPaths.CSVSetupFolderFullPath;
            myload.RestoreDirectory = true;
            myload.FileName = loadcsvpath;
            myload.AddExtension = true;
            myload.Filter = @"CSV (Comma delimited) (*.csv)|*.csv|All Files(*.*)|*.*";
            if (myload.ShowDialog(this) == DialogResult.OK)
            {
                if (File.Exists(myload.FileName))
                {
                    loadcsvpath = myload.FileName;
                    tb_load_csv_path.Text = myload.FileName;
                    cls_mem_csv = new Cls_Memmap_CSV();
                    cls_mem_csv.Bl_Enable_Log = Chk_Log.Checked;
                    cls_mem_csv.bl_mapping_done = false;
                }
            }
            

        }

        /// <summary>
        /// Loads a CSV setup file into the module. The helper gets the memmap path (or ""), the log
        /// list box, the I2C address and the frame. ReadFile mapping runs only while
        /// bl_mapping_done is false, then LoadCSVSetUpFile runs. Each step's outcome is written to
        /// the log list.
        /// </summary>
        private void bt_load_csv_ok_Click(object sender, EventArgs e)
        {
            try
            {

                if (this.bl_loadmemmap == true)
                {
                    cls_mem_csv.sMemMapFilePath = loadmemmappath;
                }
                else
                {
                    cls_mem_csv.sMemMapFilePath = "";
                }

                if (Chk_Log.Checked)
                {
                    groupBox3.Height = 355;
                    bt_show_log.Text = "Hide Log";
                }

                // The helper writes its own log lines into this list box.
                cls_mem_csv.lstb = listBox1;
                tb_csv_time.Text = "";

                cls_mem_csv.I2C_Addr = Int_I2C_Addr;
                cls_mem_csv.Comm_Frame = Int_Comm_Frame;

                this.Cursor = Cursors.AppStarting;
                Stopwatch stopWatch = new Stopwatch();
                stopWatch.Start();


                // A timestamp line marks the start of each run in the log.
                listBox1.Items.Add(System.DateTime.Now.ToString());

                int ret = 0;


                if (!cls_mem_csv.bl_mapping_done)
                {
                    ret = cls_mem_csv.ReadFile(loadcsvpath);
                    if (ret==1)
                    {
                        cls_mem_csv.bl_mapping_done = true;
                    }
                }
                else //Mapping already done once. No need to map again UNLESS new memory map file is loaded.
                {
                    ret = 1;
                }

                if (ret == 1)
                {                    
                    // Runs only after mapping succeeded now or earlier; 1 means success.
                    ret = cls_mem_csv.LoadCSVSetUpFile();
                    if (ret == 1)
                    {
                        listBox1.Items.Add("Load Set Up File Succeeds !");
                        listBox1.SelectedIndex = listBox1.Items.Count - 1;
                    }
                    else
                    {
                        listBox1.Items.Add("Load Set Up File Failed !");
                        listBox1.SelectedIndex = listBox1.Items.Count - 1;
                    }
                }
                else
                {
                    listBox1.Items.Add("Mapping Address Failed !");
                    listBox1.SelectedIndex = listBox1.Items.Count - 1;
                }

                stopWatch.Stop();
                // Integer division shows whole seconds, so 2500 ms shows "2". The time box is
                // hidden in the designer.
                tb_csv_time.Text = (stopWatch.ElapsedMilliseconds / 1000).ToString();

                this.Cursor = Cursors.Default;

            }
            catch (Exception ex)
            {
                // Any exception restores the cursor and shows only the exception message; the log
                // shows no outcome line.
                this.Cursor = Cursors.Default;
                MessageBox.Show(ex.Message);
            }
        }

        private void bt_clear_log_Click(object sender, EventArgs e)
        {
            listBox1.Items.Clear();
        }

        /// <summary>
        /// Toggles the log area by the button caption: "Show Log" expands the group to 355,
        /// anything else collapses it to 150.
        /// </summary>
        private void bt_show_log_Click(object sender, EventArgs e)
        {
            if (bt_show_log.Text == "Show Log")
            {
                bt_show_log.Text = "Hide Log";
                groupBox3.Height = 355;
            }
            else
            {
                bt_show_log.Text = "Show Log";
                groupBox3.Height = 150;
            }

        }

        private void checkBox1_CheckedChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Opens the memory-map item list as a separate, non-modal window and hands it this form
        /// and the loaded memmap entries. A warning from ShowMemMapList is shown after the window
        /// opens.
        /// </summary>
        private void bt_save_csv_config_Click(object sender, EventArgs e)
        {
            // Checks the stored path, not bl_loadmemmap, so a file that exists but failed to load
            // still passes.
            if (!File.Exists(loadmemmappath))
            {
                MessageBox.Show("Please load Memory Map file first then try again.","Warning",MessageBoxButtons.OK,MessageBoxIcon.Warning);
                return;
            }
            if (cls_mem_csv != null)
            {
                string message = cls_mem_csv.ShowMemMapList();
                Show_Memmap memlist = new Show_Memmap();
                memlist.toplevel = this;
                memlist.Lst_Load_Items = Cls_ReadMemMapFile.Lst_MemMap;
                memlist.Show();
                if (message != "")
                {
                    MessageBox.Show(message, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
        }

        /// <summary>
        /// Picks the new CSV file to create. As with the text picker, an empty file is created at
        /// once so the File.Exists check in bt_save_csv_ok_Click passes.
        /// </summary>
        private void bt_save_csv_browse_Click(object sender, EventArgs e)
        {
            SaveFileDialog mysave = new SaveFileDialog();
            mysave.InitialDirectory = Utility.GlobalPaths.CSVSetupFolderFullPath;
            mysave.RestoreDirectory = true;
            mysave.FileName = savecsvpath;
            mysave.AddExtension = true;
            mysave.Filter = @"CSV (Comma delimited) (*.csv)|*.csv|All Files(*.*)|*.*";
            mysave.CreatePrompt = true;
            mysave.ShowDialog();

            savecsvpath = mysave.FileName;
            if (savecsvpath != "")
            {
                if (!File.Exists(savecsvpath))
                {
                    FileStream file = new FileStream(savecsvpath, FileMode.CreateNew, FileAccess.ReadWrite);
                    file.Close();
                }
            }
            tb_save_csv_path.Text = mysave.FileName;
        }

        /// <summary>
        /// Writes a new CSV setup file from Lst_Config. It needs a helper, an existing target file
        /// and at least one configured item. Unlike the load and overwrite actions, it sets no
        /// memmap path and runs no ReadFile mapping.
        /// </summary>
        private void bt_save_csv_ok_Click(object sender, EventArgs e)
        {
            try
            {
                if (cls_mem_csv != null)
                {
                    if (File.Exists(savecsvpath))
                    {
                        if (Lst_Config!=null && Lst_Config.Count>0)
                        {
                            if (Chk_Log.Checked)
                            {
                                groupBox3.Height = 355;
                                bt_show_log.Text = "Hide Log";
                            }

                            cls_mem_csv.lstb = listBox1;
                            tb_csv_time.Text = "";

                            cls_mem_csv.I2C_Addr = Int_I2C_Addr;
                            cls_mem_csv.Comm_Frame = Int_Comm_Frame;

                            this.Cursor = Cursors.AppStarting;
                            Stopwatch stopWatch = new Stopwatch();
                            stopWatch.Start();
                            
                            listBox1.Items.Add(System.DateTime.Now.ToString());
                            
                            // The helper gets the same list instance, not a copy, so later changes
                            // to Lst_Config reach it too.
                            cls_mem_csv.Lst_Config = this.Lst_Config;
                            int ret = cls_mem_csv.SaveCSVSetupFile_Config(savecsvpath);
                            if (ret==1)
                            {
                                listBox1.Items.Add("Save Set Up File Succeeds !");
                                listBox1.SelectedIndex = listBox1.Items.Count - 1;
                            }
                            else
                            {
                                listBox1.Items.Add("Save Set Up File Failed !");
                                listBox1.SelectedIndex = listBox1.Items.Count - 1;
                            }
                            stopWatch.Stop();
                            tb_csv_time.Text = (stopWatch.ElapsedMilliseconds / 1000).ToString();
                            this.Cursor = Cursors.Default;
                        }
                        else
                        {
                            MessageBox.Show("Please configure items to save then try again.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                    }
                    else
                    {
                        MessageBox.Show("Please select file to save then try again.","Warning",MessageBoxButtons.OK,MessageBoxIcon.Warning);
                    }
                }
            }
            catch (Exception ex)
            {
                this.Cursor = Cursors.Default;
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Picks an existing CSV file to overwrite; a name that does not exist is rejected with a
        /// warning. A fresh helper is created for each accepted file.
        /// </summary>
        private void bt_overwrite_browse_Click(object sender, EventArgs e)
        {
            SaveFileDialog mysave = new SaveFileDialog();
            mysave.InitialDirectory = Utility.GlobalPaths.CSVSetupFolderFullPath;
            mysave.RestoreDirectory = true;
            mysave.FileName = saveoverwritepath;
            mysave.AddExtension = true;
            mysave.Filter = @"CSV (Comma delimited) (*.csv)|*.csv|All Files(*.*)|*.*";
            mysave.CreatePrompt = true;
            
            if(mysave.ShowDialog()==DialogResult.OK)
            {
                if (!File.Exists(mysave.FileName))
                {
                    MessageBox.Show("Please select an existed csv file!", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                tb_overwrite.Text = mysave.FileName;
                saveoverwritepath = mysave.FileName;
                cls_mem_csv = new Cls_Memmap_CSV();
                cls_mem_csv.Bl_Enable_Log = Chk_Log.Checked;

            }


        }

        /// <summary>
        /// Same flow as bt_load_csv_ok_Click, but the target file itself is mapped with ReadFile.
        /// SaveCSVSetupFile_Data then writes the data back into that same file.
        /// </summary>
        private void bt_overwrite_save_Click(object sender, EventArgs e)
        {
            try
            {

                if (this.bl_loadmemmap == true)
                {
                    cls_mem_csv.sMemMapFilePath = loadmemmappath;
                }
                else
                {
                    cls_mem_csv.sMemMapFilePath = "";
                }

                if (Chk_Log.Checked)
                {
                    groupBox3.Height = 355;
                    bt_show_log.Text = "Hide Log";
                }

                cls_mem_csv.lstb = listBox1;
                tb_csv_time.Text = "";

                cls_mem_csv.I2C_Addr = Int_I2C_Addr;
                cls_mem_csv.Comm_Frame = Int_Comm_Frame;

                this.Cursor = Cursors.AppStarting;
                Stopwatch stopWatch = new Stopwatch();
                stopWatch.Start();


                listBox1.Items.Add(System.DateTime.Now.ToString());

                int ret = 0;


                // bl_mapping_done carries over between clicks on the same helper, so only a new
                // overwrite target, source CSV or memmap causes mapping to run again.
                if (!cls_mem_csv.bl_mapping_done)
                {
                    ret = cls_mem_csv.ReadFile(saveoverwritepath);
                    if (ret == 1)
                    {
                        cls_mem_csv.bl_mapping_done = true;
                    }
                }
                else //Mapping already done once. No need to map again UNLESS new memory map file is loaded.
                {
                    ret = 1;
                }

                if (ret == 1)
                {
                    ret = cls_mem_csv.SaveCSVSetupFile_Data(saveoverwritepath);
                    if (ret == 1)
                    {
                        listBox1.Items.Add("OverWrite Set Up File Succeeds !");
                        listBox1.SelectedIndex = listBox1.Items.Count - 1;
                    }
                    else
                    {
                        listBox1.Items.Add("OverWrite Set Up File Failed !");
                        listBox1.SelectedIndex = listBox1.Items.Count - 1;
                    }
                }
                else
                {
                    listBox1.Items.Add("Mapping Address Failed !");
                    listBox1.SelectedIndex = listBox1.Items.Count - 1;
                }

                stopWatch.Stop();
                // Elapsed time in whole seconds, as in the CSV load action.
                tb_csv_time.Text = (stopWatch.ElapsedMilliseconds / 1000).ToString();

                this.Cursor = Cursors.Default;

            }
            catch (Exception ex)
            {
                this.Cursor = Cursors.Default;
                MessageBox.Show(ex.Message);
            }
        }

    }

}
