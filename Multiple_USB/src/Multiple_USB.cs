/*
 * Implements a WinForms control that lists USB devices through several driver modules, lets the
 * user pick one in a grid, and directs every module to that device's address. Load configures each
 * module with DllConfig. ReadUSBNum then gets the device count, ReadUSBDevice reads a
 * comma-and-colon text list, and AddDeviceInfo fills the grid and tries to reselect the device
 * whose Product ID and serial number were saved in application settings. Checkbox clicks go to
 * Select_Device, which fixes selected_address. Set pushes that address to every module in a fixed
 * order and saves the choice, and the Set button then raises AddressIsSet.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using eDriver_IO;
using TWControl;

namespace Multiple_USB
{
    public partial class Multiple_USB : TWControl.TWControl
    {
        Label lb;
        DataGridView dgv;
        TabControl tab;
        Label lb_device_properties;
        /// <summary>
        /// Verify, Reset and Set act on selected_address and are enabled only while a row is
        /// checked; Refresh is never disabled.
        /// </summary>
        Button bt_verify, bt_reset, bt_set,bt_refresh;

        /// <summary>
        /// ByteArr_Num is a one-byte reply buffer, so the device count read from it lies in 0 to
        /// 255; ByteArr_Devices is reallocated in ReadUSBNum at 100 bytes per device.
        /// </summary>
        byte[] ByteArr_Num = new byte[1], ByteArr_Devices;
        private int device_num;
        /// <summary>
        /// Raw colon-separated record per device, indexed like the grid rows; field 0 becomes
        /// selected_address, field 4 is the Product ID and field 6 the serial number.
        /// </summary>
        string[] device_info;
        /// <summary>
        /// selected_index is the grid row whose record Set saves; selected_address is field 0 of a
        /// record parsed as an integer, and it is passed to every verify, reset and select call.
        /// </summary>
        int selected_index, selected_address;
        /// <summary>
        /// Set only when DllConfig does not return 1 and nothing here clears it, so the device
        /// calls in verify, reset, Set and refresh are skipped for the life of the control.
        /// </summary>
        bool bl_comm_fail;

        /// <summary>
        /// Product ID and serial number of the device last set, or matched against settings during
        /// enumeration; empty when there is none, and written back to settings on dispose.
        /// </summary>
        string str_current_pid = "", str_current_sn = "";

        /// <summary>
        /// True while Load or a refresh runs, which suppresses the confirmation box that Set would
        /// otherwise show for an automatic selection.
        /// </summary>
        private bool bl_first_load = true;


        public Multiple_USB()
        {
            InitializeComponent();
            // Hooks Disposed so the current PID and serial are written to settings when the
            // control goes away.
            this.Disposed += Multiple_USB_Disposed;
        }

        private void Multiple_USB_Disposed(object sender, EventArgs e)
        {
            // When the last enumeration matched no saved device and no Set followed, AddDeviceInfo
            // has cleared these values, so empty strings are saved here.
            global::Multiple_USB.Properties.Settings.Default.PID = str_current_pid;
            global::Multiple_USB.Properties.Settings.Default.SN = str_current_sn;
            global::Multiple_USB.Properties.Settings.Default.Save();
        }

        private void Multiple_USB_Load(object sender, EventArgs e)
        {
            // Doing and Done bracket the whole load, including every driver call made below.
            Doing("Loading");

            #region"=========== Controls ==========="

            // Controls are built in code and stacked top to bottom, each placed 5 pixels below the
            // previous control's Bottom, so changing one height shifts everything under it.
            lb = new Label();
            lb.Text = "Select Device";
            lb.Font = new Font("Tahoma", 9);
            lb.BackColor = Color.White;
            lb.AutoSize = true;
            lb.Location = new Point(0, 5);
            this.Controls.Add(lb);

            dgv = new DataGridView();
            dgv.Size = new Size(500, 110);
            dgv.BackgroundColor = Color.White;
            dgv.BorderStyle = BorderStyle.Fixed3D;
            dgv.Location = new Point(0, lb.Bottom + 5);
            this.Controls.Add(dgv);


            tab = new TabControl();
            tab.Size = new Size(500, 120);
            tab.Font = new Font("Tahoma", 9);
            tab.Location = new Point(0, dgv.Bottom + 5);
            this.Controls.Add(tab);

            TabPage tb_0 = new TabPage();
            tb_0.Text = "Device Properties";
            tb_0.BackColor = Color.White;
            tab.TabPages.Add(tb_0);

            lb_device_properties = new Label();
            lb_device_properties.Text = "No Device Found!";
            lb_device_properties.Font = new Font("Tahoma", 9);
            lb_device_properties.BackColor = Color.LightSteelBlue;
            // Sized from the tab page's size at this point, leaving a 5-pixel margin on each side.
            lb_device_properties.Size = new Size(tb_0.Width - 10, tb_0.Height - 10);
            lb_device_properties.BorderStyle = BorderStyle.Fixed3D;
            lb_device_properties.Location = new Point(5, 5);
            tb_0.Controls.Add(lb_device_properties);

            bt_verify = new Button();
            bt_verify.Size = new Size(50, 25);
            bt_verify.Text = "Verify";
            bt_verify.BackColor = Color.White;
            bt_verify.Font = new Font("Tahoma", 9);
            // The three action buttons sit in a row 5 pixels apart below the tab control.
            bt_verify.Location = new Point(5, tab.Bottom + 5);
            this.Controls.Add(bt_verify);
            bt_verify.Click += bt_verify_Click;

            bt_reset = new Button();
            bt_reset.Size = new Size(50, 25);
            bt_reset.Text = "Reset";
            bt_reset.BackColor = Color.White;
            bt_reset.Font = new Font("Tahoma", 9);
            bt_reset.Location = new Point(bt_verify.Right + 5, tab.Bottom + 5);
            this.Controls.Add(bt_reset);
            bt_reset.Click += bt_reset_Click;

            bt_set = new Button();
            bt_set.Size = new Size(50, 25);
            bt_set.Text = "Set";
            bt_set.BackColor = Color.White;
            bt_set.Font = new Font("Tahoma", 9);
            bt_set.Location = new Point(bt_reset.Right + 5, tab.Bottom + 5);
            this.Controls.Add(bt_set);
            bt_set.Click += bt_set_Click;

            bt_refresh = new Button();
            bt_refresh.Size = new Size(60, 25);
            bt_refresh.Text = "Refresh";
            bt_refresh.BackColor = Color.White;
            bt_refresh.Font = new Font("Tahoma", 9);
            // Right-aligned to the tab: with a 500-pixel tab, x is 435 and the 60-pixel button
            // ends at 495.
            bt_refresh.Location = new Point(tab.Width - 65, tab.Bottom + 5);
            this.Controls.Add(bt_refresh);
            bt_refresh.Click += bt_refresh_Click;
            #endregion

            // The columns must exist before ReadUSBNum, because AddDeviceInfo sets RowCount and
            // writes cells 1 to 3.
            Initialize_DateGridView();

            // Enumeration runs only when every module configured; otherwise bl_comm_fail blocks
            // later device calls and device_num stays zero, so the zero-device branch below runs.
            if (DllConfig() == 1)
                ReadUSBNum();
            else
                bl_comm_fail = true;

            // With several devices, no row is checked and the buttons stay off unless
            // AddDeviceInfo left str_current_pid and str_current_sn non-empty after matching the
            // saved values; that row is then checked and selected, and Set is applied again.
            if (device_num > 1)
            {
                bt_verify.Enabled = false;
                bt_reset.Enabled = false;
                bt_set.Enabled = false;
                ShowProperties(selected_index);
                if (str_current_pid != "" && str_current_sn != "")
                {
                    dgv.Rows[selected_index].Cells[0].Value = true;
                    Select_Device(selected_index, true);
                    bt_verify.Enabled = true;
                    bt_reset.Enabled = true;
                    bt_set.Enabled = true;
                    Set();
                }
            }
            else if (device_num == 1)
            {
                // One device is always checked and set automatically; AddDeviceInfo has already
                // pointed selected_index and selected_address at it.
                dgv.Rows[0].Cells[0].Value = true;
                Select_Device(selected_index, true);
                ShowProperties(selected_index);
                bt_verify.Enabled = true;
                bt_reset.Enabled = true;
                bt_set.Enabled = true;
                Set();
            }
            else if (device_num == 0)
            {
                // Also reached when enumeration failed, because ReadUSBNum resets device_num to
                // zero before its first call.
                lb_device_properties.Text = "No Device Found!";
                bt_verify.Enabled = false;
                bt_reset.Enabled = false;
                bt_set.Enabled = false;
                dgv.RowCount = 0;
            }

            // Fits the control to the grid width and the button row; the anchors are assigned only
            // after this resize, so their edge distances come from the final layout.
            this.Size = new Size(dgv.Width, bt_set.Bottom + 5);
            this.BackColor = Color.White;
            dgv.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            tab.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            bt_refresh.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            bt_reset.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            bt_set.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            bt_verify.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;

            Done();
            // Cleared only after the automatic Set, so Set calls from later button clicks show
            // their confirmation.
            bl_first_load = false;
        }

        /// <summary>
        /// Configures six driver modules in a fixed order, each tried only when the previous call
        /// returned 1, and returns the last result, so 1 means all of them succeeded. Only a
        /// failure of the final Edriver_Config is checked for a message containing "match".
        /// </summary>
        public int DllConfig()
        {
            string data = "";
            int result = 0;

            // ByteArr_Error is reused as the message buffer for every call; each message goes to
            // ErrorcodeControl before the next call overwrites it.
            result = Cls_edriver_msa_dll.Edriver_MSA_Config(out ByteArr_Error, ByteArr_Error.Length);
            data = "eDriver_MSA_Config: ";
            ErrorcodeControl(data, result, ByteArr_Error);

            if (result == 1)
            {
                result = Cls_edriver_mem_dll.Edriver_Mem_Config(out ByteArr_Error, ByteArr_Error.Length);
                data = "eDriver_Mem_Config: ";
                ErrorcodeControl(data, result, ByteArr_Error);

                if (result == 1)
                {
                    result = Cls_edriver_security_dll.Edriver_Security_Config(out ByteArr_Error, ByteArr_Error.Length);
                    data = "eDriver_Security_Config";
                    ErrorcodeControl(data, result, ByteArr_Error);

                    if (result == 1)
                    {
                        result = Cls_edriver_module_setup_dll.Edriver_Module_Setup_Config(out ByteArr_Error, ByteArr_Error.Length);
                        data = "eDriver_Module_Setup_Config ";
                        ErrorcodeControl(data, result, ByteArr_Error);

                        if (result == 1)
                        {
                            result = Cls_eui.Eui_Config(out ByteArr_Error, ByteArr_Error.Length);
                            data = "eDriver_Eui_Config";
                            ErrorcodeControl(data, result, ByteArr_Error);

                            if (result == 1)
                            {
                                result = Cls_edriverdll.Edriver_Config(out ByteArr_Error, ByteArr_Error.Length);
                                data = "eDriver_Config: ";
                                ErrorcodeControl(data, result, ByteArr_Error);

                                //-------------校验-------------
                                if (result != 1)
                                {
                                    if (ErrorMessage(ByteArr_Error).IndexOf("match") != -1) // 版本不匹配报错退出，不让程序继续下去
                                    {
                                        Application.Exit();
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Builds four columns: an editable checkbox selector of fixed size, two read-only index
        /// and address columns sized to their headers, and a 270-pixel read-only device-name
        /// column.
        /// </summary>
        private void Initialize_DateGridView()
        {
            string[] headers = { "Select", "USB Index", "USB Address", "Device Name" };
            for (int i = 0; i < headers.Length; i++)
            {
                if (i == 0)
                {
                    DataGridViewCheckBoxColumn co = new DataGridViewCheckBoxColumn();
                    co.HeaderText = headers[i].Trim();
                    co.Name = headers[0].Trim();
                    dgv.Columns.Add(co);
                    co.SortMode = DataGridViewColumnSortMode.NotSortable;
                    co.AutoSizeMode = DataGridViewAutoSizeColumnMode.ColumnHeader;
                    co.Resizable = DataGridViewTriState.False;
                    co.ReadOnly = false;
                }
                else if (i == 1 || i == 2)
                {
                    DataGridViewTextBoxColumn co = new DataGridViewTextBoxColumn();
                    co.HeaderText = headers[i].Trim();
                    co.Name = headers[0].Trim();
                    dgv.Columns.Add(co);
                    co.SortMode = DataGridViewColumnSortMode.NotSortable;
                    co.AutoSizeMode = DataGridViewAutoSizeColumnMode.ColumnHeader;
                    co.ReadOnly = true;
                }
                else if (i == 3)
                {
                    DataGridViewTextBoxColumn co = new DataGridViewTextBoxColumn();
                    co.HeaderText = headers[i].Trim();
                    co.Name = headers[0].Trim();
                    dgv.Columns.Add(co);
                    co.SortMode = DataGridViewColumnSortMode.NotSortable;
                    co.Width = 270;
                    co.MinimumWidth = 50;
                    co.ReadOnly = true;
                }
            }
            dgv.AllowUserToOrderColumns = false;
            // Single full-row selection with no user-added or reordered rows keeps grid row
            // indexes aligned with device_info.
            dgv.MultiSelect = false;
            dgv.SelectionMode = DataGridViewSelectionMode.FullRowSelect;

            dgv.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
            dgv.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Raised;
            dgv.ColumnHeadersDefaultCellStyle.Font = new Font("Tahoma", 9);
            dgv.AllowUserToAddRows = false;
            dgv.AllowUserToResizeRows = false;
            dgv.RowHeadersVisible = false;
            dgv.AllowUserToOrderColumns = false;
            // CellContentClick handles the checkbox; CellClick on any cell only shows that row's
            // properties and does not select the device.
            dgv.CellContentClick += dgv_CellContentClick;
            dgv.CellClick += dgv_CellClick;
        }

        private void dgv_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            int rowIndex = e.RowIndex;
            // A negative row index comes from a header click, which is ignored.
            if (rowIndex < 0)
                return;
            ShowProperties(rowIndex);
        }

        /// <summary>
        /// Shows fields 3 to 6 of the row's record and requires at least seven colon-separated
        /// fields; a null or empty record leaves the previous text in place.
        /// </summary>
        private void ShowProperties(int index)
        {
            if (device_info != null && device_info[index] != null && device_info[index] != "")
            {
                lb_device_properties.Text =
                    "\r\nVendor ID............... " + device_info[index].Split(':')[3].Trim() +
                    "\r\nProduct ID.............. " + device_info[index].Split(':')[4].Trim() +
                    "\r\nManufacturer Info..... " + device_info[index].Split(':')[5].Trim() +
                    "\r\nSerial Number.......... " + device_info[index].Split(':')[6].Trim();
            }
        }

        private void dgv_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            int rowIndex = e.RowIndex;
            int colIndex = e.ColumnIndex;
            if (rowIndex < 0 || colIndex < 0)
                return;

            // The checkbox column is recognised by the type name of its cell type.
            if (dgv.Columns[colIndex].CellType.ToString().IndexOf("CheckBox") != -1)
            {
                // EditedFormattedValue is read because, during a content click, the checkbox's new
                // state is not yet committed to Value.
                bool value = Convert.ToBoolean(dgv.Rows[rowIndex].Cells[colIndex].EditedFormattedValue);
                if (!dgv.Rows[rowIndex].ReadOnly)
                {
                    // Unchecking still reaches Select_Device, which disables the buttons but
                    // leaves selected_address unchanged.
                    selected_index = rowIndex;
                    Select_Device(selected_index, value);
                }
            }
        }


        /// <summary>
        /// Copies the checkbox state to the three action buttons. When the box is checked, it
        /// parses field 0 of the record as selected_address and unchecks every other row, so the
        /// checkboxes act as a single choice. For example, a record beginning "3 :" gives address
        /// 3.
        /// </summary>
        private void Select_Device(int index, bool value)
        {
            bt_verify.Enabled = value;
            bt_reset.Enabled = value;
            bt_set.Enabled = value;

            if (value)
            {
                if (device_info != null && device_info[index] != null && device_info[index] != "")
                {
                    selected_address = Convert.ToInt32(device_info[index].Split(':')[0].Trim());
                }

                for (int i = 0; i < dgv.RowCount; i++)
                {
                    if (i != index)
                    {
                        DataGridViewCell cell = dgv.Rows[i].Cells[0];
                        cell.Value = false;
                    }
                }
            }
        }

        /// <summary>
        /// Asks six modules in turn for the USB device count, each only after the previous call
        /// succeeded. A final success with a nonzero count sizes device_info and a buffer of 100
        /// bytes per device (3 devices give 300 bytes), then reads the list.
        /// </summary>
        private void ReadUSBNum()
        {
            // Reset so that a failure anywhere in the chain leaves callers on their zero-device
            // branch.
            device_num = 0;
            int result = Cls_eui.Eui_Usb_Ini(out ByteArr_Num, ByteArr_Num.Length, out ByteArr_Error, ByteArr_Error.Length);
            ErrorcodeControl("Read USB Num(eui): ", result, ByteArr_Error);
            if (result == 1)
            {
                // Each module overwrites the same ByteArr_Num, so only the count from the last
                // call is used.
                result = Cls_edriverdll.Edriver_Eui_Usb_Ini(out ByteArr_Num, ByteArr_Num.Length, out ByteArr_Error, ByteArr_Error.Length);
                ErrorcodeControl("Read USB Num(edriverdll): ", result, ByteArr_Error);
                if (result == 1)
                {
                    result = Cls_edriver_mem_dll.Edriver_Mem_Eui_Usb_Ini(out ByteArr_Num, ByteArr_Num.Length, out ByteArr_Error, ByteArr_Error.Length);
                    ErrorcodeControl("Read USB Num(edriver_mem_dll): ", result, ByteArr_Error);
                    if (result == 1)
                    {
                        result = Cls_edriver_module_setup_dll.Module_Setup_Eui_Usb_Ini(out ByteArr_Num, ByteArr_Num.Length, out ByteArr_Error, ByteArr_Error.Length);
                        ErrorcodeControl("Read USB Num(edriver_module_setup_dll): ", result, ByteArr_Error);
                        if (result == 1)
                        {
                            result = Cls_edriver_msa_dll.Edriver_Msa_Eui_Usb_Ini(out ByteArr_Num, ByteArr_Num.Length, out ByteArr_Error, ByteArr_Error.Length);
                            ErrorcodeControl("Read USB Num(edriver_msa_dll): ", result, ByteArr_Error);
                            if (result == 1)
                            {
                                result = Cls_edriver_security_dll.Edriver_Security__Eui_Usb_Ini(out ByteArr_Num, ByteArr_Num.Length, out ByteArr_Error, ByteArr_Error.Length);
                                ErrorcodeControl("Read USB Num(edriver_security_dll): ", result, ByteArr_Error);
                                if (result == 1)
                                {
                                    device_num = Convert.ToInt32(ByteArr_Num[0]);
                                    if (device_num > 0)
                                    {
                                        device_info = new string[device_num];
                                        ByteArr_Devices = new byte[device_num * 100];
                                        ReadUSBDevice();
                                    }
                                    else
                                    {
                                        bt_verify.Enabled = false;
                                        bt_reset.Enabled = false;
                                        bt_set.Enabled = false;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                // A failed first call leaves the zero-device state set above and disables Set.
                bt_set.Enabled = false;
            }
        }

        /// <summary>
        /// Fetches the device list as bytes, drops every zero byte wherever it occurs, maps each
        /// remaining byte to one character, and splits the text on commas into one record per
        /// device. device_num is zeroed first and restored only by AddDeviceInfo, so a failed read
        /// leaves zero devices even though device_info was already sized.
        /// </summary>
        private void ReadUSBDevice()
        {
            device_num = 0;
            int result = Cls_eui.Eui_Usb_Devices(out ByteArr_Devices, ByteArr_Devices.Length, out ByteArr_Error, ByteArr_Error.Length);
            ErrorcodeControl("Read USB Devices: ", result, ByteArr_Error);
            if (result == 1)
            {
                string readbuffer = "";
                for (int i = 0; i < ByteArr_Devices.Length; i++)
                {
                    if (ByteArr_Devices[i] != Convert.ToByte(0))
                    {
                        // Convert.ToChar maps each byte to the character with the same code, one
                        // character per byte.
                        readbuffer += Convert.ToChar(ByteArr_Devices[i]).ToString();
                    }
                }
                // With an empty reply, device_info stays the array of nulls from ReadUSBNum and
                // device_num stays zero, so no grid row is accessed.
                if (readbuffer != "")
                {
                    device_info = readbuffer.Split(',');
                    AddDeviceInfo(device_info);
                }
            }
        }

        /// <summary>
        /// Rebuilds the grid from the records: the row count and device_num follow the record
        /// count, and rows alternate between two colours. Each record must have at least seven
        /// colon-separated fields. It clears the current PID and serial, resets selected_index to
        /// 0, then looks for records whose PID (field 4) and serial (field 6) equal the saved
        /// settings.
        /// </summary>
        private void AddDeviceInfo(string[] info)
        {
            device_num = info.Length;
            dgv.RowCount = info.Length;

            Color[] cls_color = { Color.LightSteelBlue, Color.White };
            bool check_err = false;
            int pid_count = 0;
            str_current_pid = "";
            str_current_sn = "";
            selected_index = 0;
            for (int i = 0; i < dgv.RowCount; i++)
            {
                dgv.Rows[i].DefaultCellStyle.BackColor = cls_color[i % 2];

                string[] elements = info[i].Split(':');
                string index = elements[0].Trim();
                string address = elements[1].Trim();
                string name = elements[2].Trim();
                string vid = elements[3].Trim();
                string pid = elements[4].Trim();
                string bcd = elements[5].Trim();
                string sn = elements[6].Trim();

                // The first match becomes the selection; a later match clears it and shows the
                // warning only if none has been shown yet in this pass.
                if (pid == global::Multiple_USB.Properties.Settings.Default.PID &&
                    sn == global::Multiple_USB.Properties.Settings.Default.SN)
                {
                    if (pid_count == 0)
                    {
                        pid_count++;
                        str_current_pid = pid;
                        str_current_sn = sn;
                        selected_index = i;
                        // The address comes from field 0, the value shown in the USB Index column,
                        // not from field 1 shown as USB Address.
                        selected_address = Convert.ToInt32(info[i].Split(':')[0].Trim());
                    }
                    else if (!check_err)
                    {
                        pid_count = 0;
                        str_current_pid = "";
                        str_current_sn = "";
                        MessageBox.Show(
                            "More than one device have the same Product ID and Serial Number,\r\nCan't apply setting stored last time ,please check and configure new setting! ",
                            "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        check_err = true;
                    }
                }

                dgv.Rows[i].Cells[1].Value = index;
                dgv.Rows[i].Cells[2].Value = address;
                dgv.Rows[i].Cells[2].Style.BackColor = Color.LightGray;
                dgv.Rows[i].Cells[2].Style.ForeColor = Color.Gray;
                dgv.Rows[i].Cells[3].Value = name;
            }
            // A lone device is always the selection, whether or not it matched the saved values.
            if (info.Length == 1)
            {
                selected_index = 0;
                selected_address = Convert.ToInt32(info[0].Split(':')[0].Trim());
            }
        }

        private void bt_verify_Click(object sender, EventArgs e)
        {
            // Verify and reset act on selected_address directly and do nothing when configuration
            // failed.
            if (!bl_comm_fail)
            {
                int result = Cls_eui.Eui_Usb_Verify(selected_address, out ByteArr_Error, ByteArr_Error.Length);
                ErrorcodeControl("Verify Device: ", result, ByteArr_Error);
            }
        }

        private void bt_reset_Click(object sender, EventArgs e)
        {
            if (!bl_comm_fail)
            {
                int result = Cls_eui.Eui_Usb_Reset(selected_address, out ByteArr_Error, ByteArr_Error.Length);
                ErrorcodeControl("Reset Device: ", result, ByteArr_Error);
            }
        }

        private void bt_set_Click(object sender, EventArgs e)
        {
            // AddressIsSet is raised with the address only when every module accepted it.
            if (Set() == 1)
            {
                if (AddressIsSet != null)
                    AddressIsSet(selected_address);
            }
        }

        /// <summary>
        /// Pushes selected_address to six modules in order, stopping at the first result other than
        /// 1, and returns that result, or -1 when configuration failed. On full success it shows a
        /// confirmation unless bl_first_load is set, then reads the PID and serial from
        /// device_info[selected_index] and saves them to settings at once.
        /// </summary>
        private int Set()
        {
            int result = -1;
            if (!bl_comm_fail)
            {
                result = Cls_eui.Eui_Usb_Select_EN(selected_address, out ByteArr_Error, ByteArr_Error.Length);
                ErrorcodeControl("Set Device(eui): ", result, ByteArr_Error);
                if (result == 1)
                {
                    result = Cls_edriverdll.Edriver_Eui_Usb_Select_EN(selected_address, out ByteArr_Error, ByteArr_Error.Length);
                    ErrorcodeControl("Set Device(eDriverdll): ", result, ByteArr_Error);
                    if (result == 1)
                    {
                        result = Cls_edriver_mem_dll.Edriver_Mem_Eui_Usb_Select_EN(selected_address, out ByteArr_Error, ByteArr_Error.Length);
                        ErrorcodeControl("Set Device(edriver_mem_dll): ", result, ByteArr_Error);
                        if (result == 1)
                        {
                            result = Cls_edriver_module_setup_dll.Module_Setup_Eui_Usb_Select_EN(selected_address, out ByteArr_Error, ByteArr_Error.Length);
                            ErrorcodeControl("Set Device(edriver_module_setup_dll): ", result, ByteArr_Error);
                            if (result == 1)
                            {
                                result = Cls_edriver_msa_dll.Edriver_Msa_Eui_Usb_Select_EN(selected_address, out ByteArr_Error, ByteArr_Error.Length);
                                ErrorcodeControl("Set Device(edriver_msa_dll): ", result, ByteArr_Error);
                                if (result == 1)
                                {
                                    result = Cls_edriver_security_dll.Edriver_Security_Eui_Usb_Select_EN(selected_address, out ByteArr_Error, ByteArr_Error.Length);
                                    ErrorcodeControl("Set Device(edriver_security_dll): ", result, ByteArr_Error);
                                    if (result == 1)
                                    {
                                        if (!bl_first_load)
                                        {
                                            MessageBox.Show("Set Device, USB Index: " + selected_address);
                                        }
                                        // Relies on selected_index naming the row whose address
                                        // was just set; Select_Device calls from the grid and
                                        // AddDeviceInfo update the two together.
                                        string[] info_arr = device_info[selected_index].Split(':');
                                        str_current_pid = info_arr[4].Trim();
                                        str_current_sn = info_arr[6].Trim();
                                        global::Multiple_USB.Properties.Settings.Default.PID = str_current_pid;
                                        global::Multiple_USB.Properties.Settings.Default.SN = str_current_sn;
                                        global::Multiple_USB.Properties.Settings.Default.Save();
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Re-enumerates using the same branches as Load, bracketed by Doing and Done;
        /// bl_first_load is raised so an automatic Set shows no confirmation.
        /// </summary>
        void bt_refresh_Click(object sender, EventArgs e)
        {
            bl_first_load = true;

            Doing("Refreshing");

            if (!bl_comm_fail)
            {
                // Clearing the rows and the properties text first means a failed enumeration
                // leaves an empty grid.
                dgv.RowCount = 0;
                lb_device_properties.Text = "No Device Found!";
                ReadUSBNum();

                if (device_num > 1)
                {
                    bt_verify.Enabled = false;
                    bt_reset.Enabled = false;
                    bt_set.Enabled = false;
                    ShowProperties(selected_index);
                    if (str_current_pid != "" && str_current_sn != "")
                    {
                        dgv.Rows[selected_index].Cells[0].Value = true;
                        Select_Device(selected_index, true);
                        bt_verify.Enabled = true;
                        bt_reset.Enabled = true;
                        bt_set.Enabled = true;
                        Set();
                    }
                }
                else if (device_num == 1)
                {
                    dgv.Rows[0].Cells[0].Value = true;
                    Select_Device(selected_index, true);
                    ShowProperties(selected_index);
                    bt_verify.Enabled = true;
                    bt_reset.Enabled = true;
                    bt_set.Enabled = true;
                    Set();
                }
                else if (device_num == 0)
                {
                    lb_device_properties.Text = "No Device Found!";
                    bt_verify.Enabled = false;
                    bt_reset.Enabled = false;
                    bt_set.Enabled = false;
                    dgv.RowCount = 0;
                }
            }

            Done();

            bl_first_load = false;
        }

        /// <summary>
        /// Performs the same refresh without Doing and Done, and can be called from outside the
        /// control.
        /// </summary>
        public void RefreshStatus()
        {
            bl_first_load = true;

            if (!bl_comm_fail)
            {
                dgv.RowCount = 0;
                lb_device_properties.Text = "No Device Found!";
                ReadUSBNum();

                if (device_num > 1)
                {
                    bt_verify.Enabled = false;
                    bt_reset.Enabled = false;
                    bt_set.Enabled = false;
                    ShowProperties(selected_index);
                    if (str_current_pid != "" && str_current_sn != "")
                    {
                        dgv.Rows[selected_index].Cells[0].Value = true;
                        Select_Device(selected_index, true);
                        bt_verify.Enabled = true;
                        bt_reset.Enabled = true;
                        bt_set.Enabled = true;
                        Set();
                    }
                }
                else if (device_num == 1)
                {
                    dgv.Rows[0].Cells[0].Value = true;
                    Select_Device(selected_index, true);
                    ShowProperties(selected_index);
                    bt_verify.Enabled = true;
                    bt_reset.Enabled = true;
                    bt_set.Enabled = true;
                    Set();
                }
                else if (device_num == 0)
                {
                    lb_device_properties.Text = "No Device Found!";
                    bt_verify.Enabled = false;
                    bt_reset.Enabled = false;
                    bt_set.Enabled = false;
                    dgv.RowCount = 0;
                }
            }

            bl_first_load = false;
        }

        /// <summary>
        /// Raised from bt_set_Click with the address that every module has just accepted.
        /// </summary>
        public event AddressIsSetEvent AddressIsSet;

        public event IsSetEvent IsSet;

        public delegate void AddressIsSetEvent(int As);
        public delegate void IsSetEvent(int index, int address);
    }
}
