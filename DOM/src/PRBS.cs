/*
 * Shows and drives PRBS test state for a row of lanes: per-lane error counts and bit error ratios
 * in a two-row grid, a total bit count, an Rx and a Tx pattern choice, and an enable checkbox for
 * each side. The designer strings Pattern, EN, ERRC and BitCount carry register addresses. The
 * first Load parses them into combo items and into tooltip text stored in the controls' Name
 * properties, then LoadMatrix builds the grid. The Read button runs Read, which chains driver
 * calls and stops at the first result other than 1; RefreshPRBS then turns the ASCII replies into
 * cell text. Combo commits and checkbox clicks each write one setting, and roll the UI back when
 * the driver reports failure.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DOM
{
    public partial class PRBS : TWControl.TWControl
    {
        /// <summary>
        /// Two '|'-separated halves, Rx first and Tx second. Each half is 'group-values': the group
        /// is comma-separated address and bit fields, and the values are comma-separated
        /// 'code:label' pairs. Because '-', ',' and ':' act as separators, a label containing any
        /// of them would be split apart.
        /// </summary>
        private String str_pattern = "";
        /// <summary>
        /// Two '-'-separated parts, Rx then Tx. In each part, comma fields 1 and 2 are the hex
        /// address and the bit; field 0 is not read.
        /// </summary>
        private String str_en = "";
        /// <summary>
        /// Comma-separated hex register addresses, one per error-count entry; Read packs each
        /// address into two bytes.
        /// </summary>
        private String str_errc = "";
        /// <summary>
        /// Hex address whose first four digits after the '0x' prefix become the last two bytes of
        /// every entry Read sends to Edriver_Prbs_Ini.
        /// </summary>
        private String str_bitcount = "";
        /// <summary>
        /// Driver reply buffers, reallocated on each Read. The error count and BER buffers get 12
        /// bytes per active lane and the bit count buffer gets 20 bytes; RefreshPRBS reads them as
        /// ASCII text.
        /// </summary>
        private byte[] ByteArr_ReadEERC;
        private byte[] ByteArr_ReadBER;
        private byte[] ByteArr_ReadPBC;

        /// <summary>
        /// Code strings from the 'code:label' pairs with a trailing 'b' removed, kept in the same
        /// order as the combo items.
        /// </summary>
        private String[] strarr_rx_gen_value;
        private String[] strarr_tx_chk_value;
        /// <summary>
        /// The ERRC addresses, split on commas at load.
        /// </summary>
        private String[] strarr_errc;

        public String Str_Type = "Lanes";
        /// <summary>
        /// Only 'Auto' changes behaviour: the first Load then derives the size from the cell
        /// metrics and Init_Col_Num. Any other value uses Size_Control.
        /// </summary>
        public String Str_SizeMode = "Fixed";
        public System.Drawing.Size Size_Control = new Size(775, 85);
        /// <summary>
        /// The first count only sizes the control in Auto mode. The second is how many cells
        /// LoadMatrix builds per row. The third is how many lanes are read, shown and left enabled;
        /// it must not exceed the second, since RefreshPRBS indexes that many cells.
        /// </summary>
        int int_init_col_num = 10;
        int int_col_num = 10;
        int int_active_col_num = 10;

        /// <summary>
        /// Cell metrics in pixels, used by both the Auto size formula and LoadMatrix.
        /// </summary>
        private Font Ft_Control = new Font("Tahoma", 8f);
        private int int_cell_height = 21;

        private int int_cell_width = 75;

        private int int_name_width = 95;

        /// <summary>
        /// Two rows of cells, one cell per column: row 0 holds error counts and row 1 holds BER.
        /// Null until LoadMatrix runs with a non-zero count.
        /// </summary>
        private TextBox[][] TbArr_PRBS;

        /// <summary>
        /// Wires the label, checkbox, combo and button handlers and turns on double-buffered user
        /// painting. The grid and the parsed settings wait for Load, so the property values set on
        /// the instance by its host are in place by then.
        /// </summary>
        public PRBS()
        {
            InitializeComponent();

            // All labels share one set of tooltip handlers that show the label's Name, which Load
            // overwrites with register address text.
            Lb_BER.Click += new EventHandler(Lb_Click);
            Lb_BER.MouseHover += new EventHandler(Lb_MouseHover);
            Lb_BER.MouseLeave += new EventHandler(Lb_MouseLeave);
            Lb_EERC.Click += new EventHandler(Lb_Click);
            Lb_EERC.MouseHover += new EventHandler(Lb_MouseHover);
            Lb_EERC.MouseLeave += new EventHandler(Lb_MouseLeave);
            Lb_PBC.Click += new EventHandler(Lb_Click);
            Lb_PBC.MouseHover += new EventHandler(Lb_MouseHover);
            Lb_PBC.MouseLeave += new EventHandler(Lb_MouseLeave);
            Lb_Rx_Gen.Click += new EventHandler(Lb_Click);
            Lb_Rx_Gen.MouseHover += new EventHandler(Lb_MouseHover);
            Lb_Rx_Gen.MouseLeave += new EventHandler(Lb_MouseLeave);
            Lb_Tx_Chk.Click += new EventHandler(Lb_Click);
            Lb_Tx_Chk.MouseHover += new EventHandler(Lb_MouseHover);
            Lb_Tx_Chk.MouseLeave += new EventHandler(Lb_MouseLeave);
            // Click fires only on user action, so when Read sets Checked from the device it does
            // not trigger a write back.
            Chk_Rx_EN.Click += new EventHandler(Chk_Rx_EN_Click);
            Chk_Rx_EN.MouseHover += new EventHandler(Chk_MouseHover);
            Chk_Rx_EN.MouseLeave += new EventHandler(Chk_MouseLeave);
            Chk_Tx_EN.Click += new EventHandler(Chk_Tx_EN_Click);
            Chk_Tx_EN.MouseHover += new EventHandler(Chk_MouseHover);
            Chk_Tx_EN.MouseLeave += new EventHandler(Chk_MouseLeave);
            // SelectionChangeCommitted likewise fires only on a user choice, not when Read sets
            // SelectedIndex.
            Cmb_Rx_Gen.SelectionChangeCommitted += new EventHandler(Cmb_Rx_Gen_SelectionChangeCommitted);
            Cmb_Tx_Gen.SelectionChangeCommitted += new EventHandler(Cmb_Tx_Gen_SelectionChangeCommitted);
            Bt_Read.BackColor = System.Drawing.Color.White;
            Bt_Read.Click += new EventHandler(Bt_Read_Click);
            Bt_Clear.BackColor = System.Drawing.Color.White;
            Bt_Clear.Click += new EventHandler(Bt_Clear_Click);

            // Double buffering with all painting in WM_PAINT reduces flicker when the control
            // redraws on resize.
            SetStyle(
               ControlStyles.UserPaint |
               ControlStyles.ResizeRedraw |
               ControlStyles.Selectable |
               ControlStyles.SupportsTransparentBackColor |
               ControlStyles.AllPaintingInWmPaint |
               ControlStyles.OptimizedDoubleBuffer, true);

            // Load does the one-time parsing and grid build; the Disposed and I2CChanged handlers
            // have empty bodies.
            Load += new EventHandler(PRBS_Load);
            Disposed += new EventHandler(PRBS_Disposed);
            I2CChanged += new I2CAddrChangedEvent(PRBS_I2CChanged);
        }

        void PRBS_I2CChanged()
        {
        }

        #region Static

        #region Stactic Functions
        void PRBS_Disposed(object sender, EventArgs e)
        {
        }

        void PRBS_Load(object sender, EventArgs e)
        {
            // Bl_First_Load guards this block so parsing and grid creation happen once. It is
            // cleared at the end, so property changes after the first Load are not reapplied.
            if (Bl_First_Load)
            {
                if (Str_SizeMode == "Auto")
                {
                    // With the default metrics (name 95, cell 75, height 21, 10 columns) this
                    // gives a width of 95 + 73*10 + 2 + 18 = 845 and a height of 2*19 + 2 + 18 =
                    // 58 pixels.
                    this.Size = new Size((int_name_width) + (int_cell_width - 2) * int_init_col_num + 2 + 18, 2 * (int_cell_height - 2) + 2 + 18);
                }
                else
                {
                    this.Size = Size_Control;
                }
                BackColor = Color.White;

                if (str_pattern != "")
                {
                    Cmb_Rx_Gen.Items.Clear();
                    Cmb_Tx_Gen.Items.Clear();
                    // The group is the text before '-' in the Rx half and the values are the text
                    // after it. The group needs at least three comma fields, which feed the
                    // tooltip as the address and two bit fields.
                    String[] strarr_group = str_pattern.Split('|')[0].Split('-')[0].Split(',');
                    String[] strarr_valid_val = str_pattern.Split('|')[0].Split('-')[1].Split(',');
                    Lb_Rx_Gen.Name = "Addr : " + strarr_group[0] + " , Bit : " + strarr_group[1] + "," + strarr_group[2];
                    strarr_rx_gen_value = new String[strarr_valid_val.Length];
                    for (int i = 0; i < strarr_valid_val.Length; i++)
                    {
                        // An entry ' 01b : Label ' becomes combo item 'Label' with stored code
                        // '01'. The item's position is the index SetRxPattern writes and the index
                        // Read compares against.
                        String[] strarr = strarr_valid_val[i].Trim().Split(':');
                        Cmb_Rx_Gen.Items.Add(strarr[1].Trim());
                        strarr_rx_gen_value[i] = strarr[0].Trim().TrimEnd('b');
                    }

                    // The same parsing, applied to the Tx half after '|'.
                    strarr_group = str_pattern.Split('|')[1].Split('-')[0].Split(',');
                    strarr_valid_val = str_pattern.Split('|')[1].Split('-')[1].Split(',');
                    Lb_Tx_Chk.Name = "Addr : " + strarr_group[0] + " , Bit : " + strarr_group[1] + "," + strarr_group[2];
                    strarr_tx_chk_value = new String[strarr_valid_val.Length];
                    for (int i = 0; i < strarr_valid_val.Length; i++)
                    {
                        String[] strarr = strarr_valid_val[i].Trim().Split(':');
                        Cmb_Tx_Gen.Items.Add(strarr[1].Trim());
                        strarr_tx_chk_value[i] = strarr[0].Trim().TrimEnd('b');
                    }
                }

                if (str_en != "")
                {
                    // Only fields 1 and 2 of each part go into the checkbox tooltip text.
                    String[] strarr = str_en.Split('-');
                    Chk_Rx_EN.Name = "Addr : " + strarr[0].Split(',')[1] + " , Bit : " + strarr[0].Split(',')[2];
                    Chk_Tx_EN.Name = "Addr : " + strarr[1].Split(',')[1] + " , Bit : " + strarr[1].Split(',')[2];
                }
                if (str_errc != "")
                {
                    // Lb_EERC's tooltip shows the whole ERRC string after Trim.
                    strarr_errc = str_errc.Split(',');
                    Lb_EERC.Name = "Addr :" + str_errc.Trim();
                }
                if (str_bitcount != "")
                {
                    Lb_PBC.Name = "Addr :" + str_bitcount;
                }
                // Built after parsing; cells beyond Active_Col_Num are created disabled.
                LoadMatrix(int_col_num);
                Bl_First_Load = false;
            }
        }
        #endregion

        #region PPT
        [Category("PRBS")]
        [Description("Title")]
        [Browsable(true)]
        public String Title
        {
            // Write-only: sets the group box caption.
            set
            {
                groupBox1.Text = value;
            }
        }

        /// <summary>
        /// Read only by the Auto size formula in the first Load.
        /// </summary>
        [Category("PRBS")]
        [Description("Init Column Num")]
        [Browsable(true)]
        public int Init_Col_Num
        {
            get
            {
                return int_init_col_num;
            }
            set
            {
                int_init_col_num = value;
            }
        }

        /// <summary>
        /// Used once, when the first Load builds the grid; later changes do not add or remove
        /// cells.
        /// </summary>
        [Category("PRBS")]
        [Description("Column Num")]
        [Browsable(true)]
        public int Col_Num
        {
            get
            {
                return int_col_num;
            }
            set
            {
                int_col_num = value;
            }
        }

        /// <summary>
        /// Sizes the Read buffers and is passed to Edriver_Prbs_Ini as the lane count. It also sets
        /// how many cells are enabled and how many RefreshPRBS fills.
        /// </summary>
        [Category("PRBS")]
        [Description("Active Column Num")]
        [Browsable(true)]
        public int Active_Col_Num
        {
            get
            {
                return int_active_col_num;
            }
            set
            {
                int_active_col_num = value;
            }
        }

        [Category("PRBS")]
        [Description("Pattern")]
        [Browsable(true)]
        public String Pattern
        {
            get
            {
                return str_pattern;
            }
            set
            {
                str_pattern = value;
            }
        }

        [Category("PRBS")]
        [Description("EN Info")]
        [Browsable(true)]
        public String EN
        {
            get
            {
                return str_en;
            }
            set
            {
                str_en = value;
            }
        }

        [Category("PRBS")]
        [Description("Error Count")]
        [Browsable(true)]
        public String ERRC
        {
            get
            {
                return str_errc;
            }
            set
            {
                str_errc = value;
            }
        }

        [Category("PRBS")]
        [Description("BitCount Info")]
        [Browsable(true)]
        public String BitCount
        {
            get
            {
                return str_bitcount;
            }
            set
            {
                str_bitcount = value;
            }
        }
        [Category("PRBS")]
        [Description("BitCount Info")]
        [Browsable(true)]
        public String HostOrNetwork
        {
            // Any value other than "Host" swaps the captions to Rx checker and Tx generator.
            set
            {
                if (value == "Host")
                {
                    Lb_Rx_Gen.Text = "RX PRBS Generator";
                    Lb_Tx_Chk.Text = "TX PRBS Checker";
                }
                else
                {
                    Lb_Rx_Gen.Text = "RX PRBS Checker";
                    Lb_Tx_Chk.Text = "TX PRBS Generator";
                }
            }
        }
        #endregion

        #region Load Matrix
        /// <summary>
        /// Cells start at x = 90 and step 69 pixels across and 19 pixels down. Each cell is 21
        /// pixels high, so the borders of neighbouring rows overlap. For example, row 1, column 2
        /// sits at (228, 19). A column count of 0 builds nothing.
        /// </summary>
        private void LoadMatrix(int column)
        {
            if (column != 0)
            {
                TbArr_PRBS = new TextBox[2][];

                for (int R = 0; R < 2; R++)
                {
                    TbArr_PRBS[R] = new TextBox[column];
                    for (int i = 0; i < column; i++)
                    {
                        TbArr_PRBS[R][i] = new TextBox();
                        TbArr_PRBS[R][i].ReadOnly = true;
                        TbArr_PRBS[R][i].TextAlign = HorizontalAlignment.Center;
                        TbArr_PRBS[R][i].Size = new System.Drawing.Size(int_cell_width - 6, int_cell_height);
                        TbArr_PRBS[R][i].Font = Ft_Control;
                        TbArr_PRBS[R][i].Location = new Point((int_name_width - 5) + i * (int_cell_width - 6), (R) * (int_cell_height - 2));
                        Pl_Fill.Controls.Add(TbArr_PRBS[R][i]);
                        // Columns at or past Active_Col_Num stay disabled and keep the default
                        // back colour; active columns are set to white.
                        if (i >= int_active_col_num)
                        {
                            TbArr_PRBS[R][i].Enabled = false;
                        }
                        else
                        {
                            TbArr_PRBS[R][i].BackColor = System.Drawing.Color.White;
                        }

                    }
                }
                // The row labels span the 95-pixel name area, and the cells start 5 pixels inside
                // it. The labels are sent to the back so the cells' left edges draw over them.
                Lb_EERC.BackColor = System.Drawing.Color.White;
                Lb_EERC.Size = new Size(int_name_width, int_cell_height);
                Lb_EERC.Location = new Point(0, TbArr_PRBS[0][0].Top);
                Lb_EERC.SendToBack();

                Lb_BER.BackColor = System.Drawing.Color.White;
                Lb_BER.Size = new Size(int_name_width, int_cell_height);
                Lb_BER.Location = new Point(0, TbArr_PRBS[1][0].Top);
                Lb_BER.SendToBack();
            }

        }
        #endregion

        #region Read
        /// <summary>
        /// Returns 1 when the chain of driver calls ends in success and 0 otherwise; the grid is
        /// refreshed only on 1. 0xA0 is the default I2C address, replaced by I2C_Addr when
        /// bl_use_global_i2c_addr is set. Comm_Frame replaces the frame value 0 in the same way.
        /// </summary>
        private int Read()
        {
            int ADDR_I2C_WRITE = 0xA0;
            int int_comm = 0;

            if (bl_use_global_i2c_addr)
            {
                ADDR_I2C_WRITE = I2C_Addr;
            }

            if (bl_use_global_comm_frame)
            {
                int_comm = Comm_Frame;
            }

            ByteArr_ReadEERC = new byte[12 * int_active_col_num];
            ByteArr_ReadBER = new byte[12 * int_active_col_num];
            String str_tmp;
            // TrimStart('0') followed by TrimStart('x') strips a '0x' prefix: '0x1234' becomes
            // 'x1234', then '1234'. Without the prefix, leading zeros are stripped too. At least
            // four hex digits must remain for the Substring calls.
            String str_bitcount_value = str_bitcount.TrimStart('0').TrimStart('x');
            String[] strarr = str_errc.Split(',');

            // Four bytes per error-count address: its high and low bytes, then the high and low
            // bytes of the bit-count address, repeated in every group. For example, ERRC '0x1234'
            // with BitCount '0x5678' gives 12 34 56 78.
            byte[] ByteArr_tmp = new byte[strarr.Length * 4];
            for (int i = 0; i < strarr.Length; i++)
            {
                strarr[i] = strarr[i].TrimStart('0').TrimStart('x');
                ByteArr_tmp[4 * i] = System.Convert.ToByte(System.Convert.ToInt32(strarr[i].Substring(0, 2), 16));
                ByteArr_tmp[4 * i + 1] = System.Convert.ToByte(System.Convert.ToInt32(strarr[i].Substring(2, 2), 16));
                ByteArr_tmp[4 * i + 2] = System.Convert.ToByte(System.Convert.ToInt32(str_bitcount_value.Substring(0, 2), 16));
                ByteArr_tmp[4 * i + 3] = System.Convert.ToByte(System.Convert.ToInt32(str_bitcount_value.Substring(2, 2), 16));
            }

            // Each following step runs only if the one before returned 1. ErrorcodeControl
            // receives a label, the result and the error buffer after every call.
            int int_opcode = eDriver_IO.Cls_edriver_msa_dll.Edriver_Prbs_Ini(int_active_col_num, ByteArr_tmp, out ByteArr_Error, ByteArr_Error.Length);
            str_tmp = "";
            str_tmp = "PRBS_INI: ";
            ErrorcodeControl(str_tmp, int_opcode, ByteArr_Error);

            ByteArr_ReadPBC = new byte[20];
            if (int_opcode == 1)
            {
                int_opcode = eDriver_IO.Cls_edriver_msa_dll.Edriver_Get_Prbs_Bit_Count(ADDR_I2C_WRITE, int_comm, out ByteArr_ReadPBC, ByteArr_ReadPBC.Length, out ByteArr_Error, ByteArr_Error.Length);
                str_tmp = "PRBS_Bit_Count: ";
                ErrorcodeControl(str_tmp, int_opcode, ByteArr_Error);

                if (int_opcode == 1)
                {
                    int_opcode = eDriver_IO.Cls_edriver_msa_dll.Edriver_Get_Prbs_Error_Count(ADDR_I2C_WRITE, int_comm, out ByteArr_ReadEERC, ByteArr_ReadEERC.Length, out ByteArr_Error, ByteArr_Error.Length);
                    str_tmp = "PRBS_Error_Count: ";
                    ErrorcodeControl(str_tmp, int_opcode, ByteArr_Error);
                    if (int_opcode == 1)
                    {
                        int_opcode = eDriver_IO.Cls_edriver_msa_dll.Edriver_Get_Prbs_Ber(ADDR_I2C_WRITE, int_comm, out ByteArr_ReadBER, ByteArr_ReadBER.Length, out ByteArr_Error, ByteArr_Error.Length);
                        str_tmp = "PRBS_BER: ";
                        ErrorcodeControl(str_tmp, int_opcode, ByteArr_Error);
                    }
                }
            }

            // The enable and pattern reads return their state in arr_out[1].
            byte[] arr_out = new byte[15];
            // Each later call overwrites int_opcode, so from here on the refresh and the return
            // value follow the last call made. A failed Rx read followed by a successful Tx read
            // still counts as success.
            if (int_opcode == 1)
            {
                if (str_en != "")
                {
                    strarr = str_en.Split('-')[0].Split(',');
                    int int_g_ado = System.Convert.ToInt32(strarr[1].TrimStart('0').TrimStart('x'), 16);
                    int int_g_bit = System.Convert.ToInt32(strarr[2]);
                    // The count passed is the number of comma fields minus two.
                    int int_g_val_num = strarr.Length - 2;
                    int_opcode = eDriver_IO.Cls_edriver_msa_dll.Edriver_Get_En_Prbs(ADDR_I2C_WRITE, int_comm, int_g_ado, int_g_bit, int_g_val_num, out arr_out, arr_out.Length, out ByteArr_Error, ByteArr_Error.Length);
                    str_tmp = "PRBS_EN: ";
                    ErrorcodeControl(str_tmp, int_opcode, ByteArr_Error);

                    if (int_opcode == 1)
                    {
                        // Any non-zero value checks the box.
                        int int_index = (int)(arr_out[1]);
                        if (int_index == 0)
                        {
                            Chk_Rx_EN.Checked = false;
                        }
                        else
                        {
                            Chk_Rx_EN.Checked = true;
                        }
                    }

                    strarr = str_en.Split('-')[1].Split(',');
                    int_g_ado = System.Convert.ToInt32(strarr[1].TrimStart('0').TrimStart('x'), 16);
                    int_g_bit = System.Convert.ToInt32(strarr[2]);
                    int_g_val_num = strarr.Length - 2;
                    int_opcode = eDriver_IO.Cls_edriver_msa_dll.Edriver_Get_En_Prbs(ADDR_I2C_WRITE, int_comm, int_g_ado, int_g_bit, int_g_val_num, out arr_out, arr_out.Length, out ByteArr_Error, ByteArr_Error.Length);
                    str_tmp = "PRBS_EN: ";
                    ErrorcodeControl(str_tmp, int_opcode, ByteArr_Error);

                    if (int_opcode == 1)
                    {
                        int int_index = (int)(arr_out[1]);
                        if (int_index == 0)
                        {
                            Chk_Tx_EN.Checked = false;
                        }
                        else
                        {
                            Chk_Tx_EN.Checked = true;
                        }
                    }
                }

                if (str_pattern != "")
                {
                    strarr = str_pattern.Split('|')[0].Split('-')[0].Split(',');
                    int int_g_ado = System.Convert.ToInt32(strarr[0].TrimStart('0').TrimStart('x'), 16);
                    int int_g_bit = System.Convert.ToInt32(strarr[1]);
                    // Here the count is the number of group fields minus one; for a three-field
                    // group it is 2.
                    int int_g_val_num = strarr.Length - 1;
                    int_opcode = eDriver_IO.Cls_edriver_msa_dll.Edriver_Get_Prbs_Pattern(ADDR_I2C_WRITE, int_comm, int_g_ado, int_g_bit, int_g_val_num, out arr_out, arr_out.Length, out ByteArr_Error, ByteArr_Error.Length);
                    str_tmp = "PRBS_PATTERN: ";
                    ErrorcodeControl(str_tmp, int_opcode, ByteArr_Error);

                    if (int_opcode == 1)
                    {
                        int int_index = (int)(arr_out[1]);
                        // An index beyond the combo items clears the selection rather than
                        // throwing.
                        if (int_index < Cmb_Rx_Gen.Items.Count)
                        {
                            Cmb_Rx_Gen.SelectedIndex = int_index;
                        }
                        else
                        {
                            Cmb_Rx_Gen.SelectedItem = null;
                        }
                    }

                    strarr = str_pattern.Split('|')[1].Split('-')[0].Split(',');
                    int_g_ado = System.Convert.ToInt32(strarr[0].TrimStart('0').TrimStart('x'), 16);
                    int_g_bit = System.Convert.ToInt32(strarr[1]);
                    int_g_val_num = strarr.Length - 1;
                    int_opcode = eDriver_IO.Cls_edriver_msa_dll.Edriver_Get_Prbs_Pattern(ADDR_I2C_WRITE, int_comm, int_g_ado, int_g_bit, int_g_val_num, out arr_out, arr_out.Length, out ByteArr_Error, ByteArr_Error.Length);
                    str_tmp = "PRBS_PATTERN: ";
                    ErrorcodeControl(str_tmp, int_opcode, ByteArr_Error);

                    if (int_opcode == 1)
                    {
                        int int_index = (int)(arr_out[1]);
                        if (int_index < Cmb_Tx_Gen.Items.Count)
                        {
                            Cmb_Tx_Gen.SelectedIndex = int_index;
                        }
                        else
                        {
                            Cmb_Tx_Gen.SelectedItem = null;
                        }
                    }
                }
            }
            // If EN and Pattern are both empty, this tests the result of the BER call.
            if (int_opcode == 1)
            {
                RefreshPRBS();
            }
            else
            {
                return 0;
            }
            return 1;
        }

        /// <summary>
        /// Needs the three reply buffers allocated by Read; they are null before the first Read.
        /// Each byte becomes one character, so a reply of '5,0,12,' yields '5,0,12' after trimming
        /// and then the cells '5', '0' and '12'.
        /// </summary>
        public void RefreshPRBS()
        {
            String strtmp = "";

            for (int i = 0; i < ByteArr_ReadPBC.Length; i++)
            {
                strtmp += Convert.ToChar(Convert.ToInt32(ByteArr_ReadPBC[i])).ToString();
            }
            strtmp = strtmp.TrimEnd((char)44); //Remove End , character

            String strtmp2 = "";
            for (int i = 0; i < ByteArr_ReadEERC.Length; i++)
            {
                strtmp2 += Convert.ToChar(Convert.ToInt32(ByteArr_ReadEERC[i])).ToString();
            }
            strtmp2 = strtmp2.TrimEnd((char)44); //Remove End , character
            String[] strarr = strtmp2.Split((char)44);  //Use , to Split String
            String strtmp3 = "";
            for (int i = 0; i < ByteArr_ReadBER.Length; i++)
            {
                strtmp3 += Convert.ToChar(Convert.ToInt32(ByteArr_ReadBER[i])).ToString();
            }
            strtmp3 = strtmp3.TrimEnd((char)44); //Remove End , character
            String[] strarr2 = strtmp3.Split((char)44);  //Use , to Split String
            // If either reply has fewer entries than Active_Col_Num, the grid keeps its old text,
            // but the bit count box is still updated.
            if (strarr.Length >= Active_Col_Num && strarr2.Length >= Active_Col_Num)
            {
                for (int i = 0; i < Active_Col_Num; i++)
                {
                    TbArr_PRBS[0][i].Text = strarr[i].Trim();
                    TbArr_PRBS[1][i].Text = strarr2[i].Trim();
                }
            }
            Tb_PBC.Text = strtmp.Trim();
        }

        /// <summary>
        /// Writes the Rx combo's SelectedIndex as the pattern value. Convert.ToInt32 with base 16
        /// accepts the address with or without '0x'. On failure the combo text is emptied.
        /// </summary>
        private void SetRxPattern()
        {
            int ADDR_I2C_WRITE = 0xA0;
            int int_comm = 0;

            if (bl_use_global_i2c_addr)
            {
                ADDR_I2C_WRITE = I2C_Addr;
            }

            if (bl_use_global_comm_frame)
            {
                int_comm = Comm_Frame;
            }

            // The group sits before '-' in the Rx half; fields 0 and 1 are the address and the
            // bit.
            String[] strarr = str_pattern.Split('|')[0].Split('-')[0].Split(',');
            int int_g_ado = System.Convert.ToInt32(strarr[0].Trim(), 16);
            int int_g_bit = System.Convert.ToInt32(strarr[1]);
            int int_g_val_num = strarr.Length - 1;
            int int_opcode = eDriver_IO.Cls_edriver_msa_dll.Edriver_Set_Prbs_Pattern(ADDR_I2C_WRITE, int_comm, int_g_ado, int_g_bit, int_g_val_num, Cmb_Rx_Gen.SelectedIndex, out ByteArr_Error, ByteArr_Error.Length);
            ErrorcodeControl("Set Rx Pattern ", int_opcode, ByteArr_Error);
            if (int_opcode != 1)
                Cmb_Rx_Gen.Text = "";

        }

        /// <summary>
        /// Same as SetRxPattern, using the Tx half after '|' and Cmb_Tx_Gen.
        /// </summary>
        private void SetTxPattern()
        {
            int ADDR_I2C_WRITE = 0xA0;
            int int_comm = 0;

            if (bl_use_global_i2c_addr)
            {
                ADDR_I2C_WRITE = I2C_Addr;
            }

            if (bl_use_global_comm_frame)
            {
                int_comm = Comm_Frame;
            }

            String[] strarr = str_pattern.Split('|')[1].Split('-')[0].Split(',');
            int int_g_ado = System.Convert.ToInt32(strarr[0].Trim(), 16);
            int int_g_bit = System.Convert.ToInt32(strarr[1]);
            int int_g_val_num = strarr.Length - 1;
            int int_opcode = eDriver_IO.Cls_edriver_msa_dll.Edriver_Set_Prbs_Pattern(ADDR_I2C_WRITE, int_comm, int_g_ado, int_g_bit, int_g_val_num, Cmb_Tx_Gen.SelectedIndex, out ByteArr_Error, ByteArr_Error.Length);
            ErrorcodeControl("Set Tx Pattern ", int_opcode, ByteArr_Error);
            if (int_opcode != 1)
                Cmb_Tx_Gen.Text = "";
        }

        /// <summary>
        /// Writes 1 or 0 to a single bit taken from the Rx part of EN. Click has already toggled
        /// Checked, so the box shows the requested state. On a result other than 1, the box is
        /// flipped back to its previous state.
        /// </summary>
        private void Rx_EN()
        {
            int ADDR_I2C_WRITE = 0xA0;
            int int_comm = 0;

            if (bl_use_global_i2c_addr)
            {
                ADDR_I2C_WRITE = I2C_Addr;
            }

            if (bl_use_global_comm_frame)
            {
                int_comm = Comm_Frame;
            }

            String[] strarr = str_en.Split('-');
            int int_g_ado = System.Convert.ToInt32(strarr[0].Split(',')[1].Trim(), 16);
            int int_g_bit = System.Convert.ToInt32(strarr[0].Split(',')[2]);
            int int_g_val_num = 1;
            int int_g_val;

            if (Chk_Rx_EN.Checked)
            {
                int_g_val = 1;
            }
            else
            {
                int_g_val = 0;
            }
            int int_opcode = eDriver_IO.Cls_edriver_msa_dll.Edriver_En_Prbs(ADDR_I2C_WRITE, int_comm, int_g_ado, int_g_bit, int_g_val_num, int_g_val, out ByteArr_Error, ByteArr_Error.Length);
            ErrorcodeControl("EN Rx PRBS ", int_opcode, ByteArr_Error);

            if (int_opcode != 1)
            {
                if (int_g_val == 1)
                {
                    Chk_Rx_EN.Checked = false;
                }
                else
                {
                    Chk_Rx_EN.Checked = true;
                }
            }
        }

        /// <summary>
        /// Same as Rx_EN, using the Tx part of EN and Chk_Tx_EN.
        /// </summary>
        private void Tx_Chk()
        {
            int ADDR_I2C_WRITE = 0xA0;
            int int_comm = 0;

            if (bl_use_global_i2c_addr)
            {
                ADDR_I2C_WRITE = I2C_Addr;
            }

            if (bl_use_global_comm_frame)
            {
                int_comm = Comm_Frame;
            }

            String[] strarr = str_en.Split('-');
            int int_g_ado = System.Convert.ToInt32(strarr[1].Split(',')[1].Trim(), 16);
            int int_g_bit = System.Convert.ToInt32(strarr[1].Split(',')[2]);
            int int_g_val_num = 1;
            int int_g_val;

            if (Chk_Tx_EN.Checked)
            {
                int_g_val = 1;
            }
            else
            {
                int_g_val = 0;
            }
            int int_opcode = eDriver_IO.Cls_edriver_msa_dll.Edriver_En_Prbs(ADDR_I2C_WRITE, int_comm, int_g_ado, int_g_bit, int_g_val_num, int_g_val, out ByteArr_Error, ByteArr_Error.Length);
            ErrorcodeControl("EN Tx PRBS ", int_opcode, ByteArr_Error);

            if (int_opcode != 1)
            {
                if (int_g_val == 1)
                {
                    Chk_Tx_EN.Checked = false;
                }
                else
                {
                    Chk_Tx_EN.Checked = true;
                }
            }
        }
        #endregion
       
        #endregion

        #region Control Event

        /// <summary>
        /// A committed combo choice is written to the device at once; there is no separate apply
        /// step.
        /// </summary>
        private void Cmb_Tx_Gen_SelectionChangeCommitted(object sender, EventArgs e)
        {
            SetTxPattern();
        }

        private void Cmb_Rx_Gen_SelectionChangeCommitted(object sender, EventArgs e)
        {
            SetRxPattern();
        }

        private void Lb_MouseLeave(object sender, EventArgs e)
        {
            // The cast assumes only labels are wired to these handlers, which matches the
            // constructor.
            Label lb = (Label)sender;
            tt.SetToolTip(lb, "");
        }

        private void Lb_MouseHover(object sender, EventArgs e)
        {
            Label lb = (Label)sender;
            // Shows the address text that Load stored in Name.
            tt.SetToolTip(lb, lb.Name);
        }
        #endregion

        private void Lb_Click(object sender, EventArgs e)
        {
            Label lb = (Label)sender;
            tt.SetToolTip(lb, lb.Name);
        }

        private void Chk_Tx_EN_Click(object sender, EventArgs e)
        {
            Tx_Chk();
        }

        private void Chk_MouseLeave(object sender, EventArgs e)
        {
            CheckBox chk = (CheckBox)sender;
            tt.SetToolTip(chk, "");
        }

        private void Chk_MouseHover(object sender, EventArgs e)
        {
            CheckBox chk = (CheckBox)sender;
            tt.SetToolTip(chk, chk.Name);
        }

        private void Chk_Rx_EN_Click(object sender, EventArgs e)
        {
            Rx_EN();
        }

        /// <summary>
        /// Clears every cell across the full Col_Num width, disabled cells included; needs the grid
        /// built by Load.
        /// </summary>
        private void Bt_Clear_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < 2; i++)
            {
                for (int j = 0; j < TbArr_PRBS[i].Length; j++)
                {
                    TbArr_PRBS[i][j].Text = "";
                }
            }
            Tb_PBC.Text = "";
        }

        /// <summary>
        /// Failures are reported through the ErrorcodeControl calls inside Read.
        /// </summary>
        private void Bt_Read_Click(object sender, EventArgs e)
        {
            Read();
        }

        /// <summary>
        /// Sizes the tooltip to the text as measured in ft_tt, the same font tt_Draw draws with, so
        /// the text fits.
        /// </summary>
        private void tt_Popup(object sender, PopupEventArgs e)
        {
            Graphics g = this.CreateGraphics();
            Control ctrl = e.AssociatedControl;
            String str = tt.GetToolTip(e.AssociatedControl);
            e.ToolTipSize = new Size(System.Convert.ToInt32(g.MeasureString(str, ft_tt).Width), System.Convert.ToInt32(g.MeasureString(str, ft_tt).Height));
        }

        /// <summary>
        /// Draws the default background and border, then the text in clr_tt at the top-left of the
        /// bounds.
        /// </summary>
        private void tt_Draw(object sender, DrawToolTipEventArgs e)
        {
            String s = e.ToolTipText;
            SolidBrush b = new SolidBrush(clr_tt);
            e.DrawBackground();
            e.DrawBorder();
            e.Graphics.DrawString(s, ft_tt, b, e.Bounds.Location);
        }
    }
}
