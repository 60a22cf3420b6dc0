/*
 * A WinForms grid control that shows one drop-down per monitor item (row) and lane (column), and
 * reads and writes each cell's value through Cls_edriver_mem_dll. Its settings arrive as
 * comma-separated strings (addresses, formats, lengths, MSB/LSB, delays, nominal ranges) listed
 * lane by lane. On the first Load it sizes two side-by-side panels and builds the label and combo
 * grid. It then enables the cells covered by the address list, and gives each enabled combo a
 * tooltip name, an Info record and its range of values. GetValue reads the active cells and
 * selects the matching items, while a committed user choice writes the chosen value back through
 * SetValue.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using eDriver_IO;

namespace DOM
{
    /// <summary>
    /// Rows are monitor items and columns are lanes, and each cell is a drop-down list of allowed
    /// whole numbers.
    /// </summary>
    public class ChannelControls:TWControl.TWControl
    {
        /// <summary>
        /// Holds the bytes of the latest read. GetValue fills it for one cell and DisplayVal
        /// decodes it right after, before the next read replaces it.
        /// </summary>
        private byte[] ByteArr_Read_Value;
        /// <summary>
        /// Bytes built by SetValue from the hex value before each write, most significant first.
        /// </summary>
        private byte[] ByteArr_Write_Value;
        /// <summary>
        /// Error buffer of 200 bytes. Its length is passed to every read and write call, and its
        /// content then goes to ErrorcodeControl.
        /// </summary>
        private byte[] Byte_Error = new byte[200];

        /// <summary>
        /// One name label per grid row, with at least int_init_row_num of them. Each label's Name
        /// holds the tooltip text joined from its row's enabled combos.
        /// </summary>
        private Label[] LbArr_Name;
        /// <summary>
        /// One title label per column, drawn above that column's combos in the value panel.
        /// </summary>
        private Label[] LbArr_Title_Value;
        /// <summary>
        /// Combos are stored row by row: the cell in row r and column c sits at index c + r *
        /// column count. The configuration lists, by contrast, are ordered lane by lane.
        /// </summary>
        private newComboBox[] CmbArr_Set;
        private Panel Pl_Name = new Panel();
        private Panel Pl_Value = new Panel();

        /// <summary>
        /// Compared with "Module" and "Lanes". It picks the title text and how the value panel is
        /// sized.
        /// </summary>
        public string Str_Type = "Lanes";
        /// <summary>
        /// "Auto" makes Load compute the control size from the cell dimensions; any other value
        /// uses Size_Control as given.
        /// </summary>
        public string Str_SizeMode = "Auto";
        public Size Size_Control = new Size(820, 300);
        /// <summary>
        /// Initial visible grid size, used to size the panels. The grid is built with at least this
        /// many rows even when there are fewer names.
        /// </summary>
        private int int_init_row_num = 2;
        private int int_init_col_num = 12;

        /// <summary>
        /// Actual number of item rows, recomputed from the name list by the Names setter.
        /// </summary>
        private int int_row_num = 2;
        private int int_col_num = 12;
        /// <summary>
        /// Lanes enabled per row. LoadMonitorItems sets it to the address count divided by the name
        /// count, and GetValue uses it as its lane loop bound.
        /// </summary>
        private int int_active_col_num = 4;
        public Font Ft_Control = new Font("Tahoma", 8);
        /// <summary>
        /// Any value other than "Table" makes the address parsing expect a page and offset form
        /// such as "0x1080".
        /// </summary>
        private string str_addr_type = "Table";

        public int Int_I2C_Addr = 0xA0;
        /// <summary>
        /// Comma-separated row names; their count sets the number of rows.
        /// </summary>
        public string Str_Name = "Rx Pre-E,TX_Pwr";
        /// <summary>
        /// These lists hold one entry per cell, ordered lane by lane: all rows of lane 0, then all
        /// rows of lane 1. So entry j * rows + i belongs to row i and lane j.
        /// </summary>
        public string Str_Addr = "";
        public string Str_DataFormat = "";
        public string Str_DataLength = "";
        public string Str_MSB = "";
        public string Str_LSB = "";
        public string Str_Dev = "";
        public string Str_Comm_Frame = "";
        public string Str_Delay = "";
        public string Str_NominalMin = "";
        public string Str_NominalMax = "";

        /// <summary>
        /// Cells are placed at a pitch two pixels smaller than their size, so neighbouring cells
        /// overlap by two pixels and share a border.
        /// </summary>
        private int int_cell_height = 24;
        public int int_cell_width = 50;

        public int int_name_width = 95;

        public int Int_Comm_Frame;

        private Color[] ClrArr_Th_Brg = { Color.MidnightBlue, Color.DodgerBlue, Color.FromArgb(255, 192, 128), Color.FromArgb(255, 138, 128) };
        private Color[] ClrArr_Th_Txt = { Color.White, Color.Black };

        private new System.ComponentModel.IContainer components = null;

        #region
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("ChannelControls")]
        [System.ComponentModel.Description("AddrType: TableOffset or Page:Offset ")]
        public string AddrType
        {
            get
            {
                return str_addr_type;
            }
            set
            {
                str_addr_type = value;
            }
        }
        [System.ComponentModel.Description("Type: Module or Lanes")]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("ChannelControls")]
        public string Type
        {
            get
            {
                return Str_Type;
            }
            set
            {
                Str_Type = value;
                // For "Module" only the count of initially visible columns drops to 1, and
                // int_col_num stays as it was. Setting another type afterwards does not restore
                // the old count.
                if (Str_Type == "Module")
                {
                    int_init_col_num = 1;
                }
            }
        }
        [System.ComponentModel.Description("Names")]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("ChannelControls")]
        public string Names
        {
            get
            {
                return Str_Name;
            }
            set
            {
                Str_Name = value;
                // An empty name list leaves the row count unchanged. Otherwise empty entries are
                // dropped, so "A,,B" counts as 2 rows.
                if (Str_Name != "")
                {
                    int_row_num = Str_Name.Split(new char[1] { ',' }, StringSplitOptions.RemoveEmptyEntries).Length;
                }
            }
        }
        [System.ComponentModel.Description("Init Row Num")]
        [System.ComponentModel.Category("ChannelControls")]
        [System.ComponentModel.Browsable(true)]
        public int Init_Row_Num
        {
            get
            {
                return int_init_row_num;
            }
            set
            {
                int_init_row_num = value;
            }
        }
        [System.ComponentModel.Description("Init Column Num")]
        [System.ComponentModel.Category("ChannelControls")]
        [System.ComponentModel.Browsable(true)]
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
        [System.ComponentModel.Description("Row Num")]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("ChannelControls")]
        public int Row_Num
        {
            get
            {
                return int_row_num;
            }
            set
            {
                int_row_num = value;
            }
        }
        [System.ComponentModel.Description("Column Num")]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("ChannelControls")]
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
        [System.ComponentModel.Description("Active Column Num")]
        [System.ComponentModel.Category("ChannelControls")]
        [System.ComponentModel.Browsable(true)]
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

        /// <summary>
        /// Guards Load so the panels and grid are built only once, even if the Load event fires
        /// again.
        /// </summary>
        private bool bl_first_load = true;
        /// <summary>
        /// When true, lane titles start at Lane0; when false, they start at Lane1.
        /// </summary>
        public bool isLaneZeroBased = true;
        /// <summary>
        /// When false, the column title labels stay blank.
        /// </summary>
        public bool displayLabelTitle = true;
        #endregion

        public ChannelControls()
        {
            InitializeComponent();

            // Turns on user painting with double buffering, plus a full redraw whenever the
            // control is resized.
            this.SetStyle(ControlStyles.UserPaint |
                ControlStyles.ResizeRedraw |
                ControlStyles.Selectable |
                ControlStyles.SupportsTransparentBackColor |
                ControlStyles.AllPaintingInWmPaint |
                ControlStyles.OptimizedDoubleBuffer, true);

            this.Disposed += new EventHandler(ChannelControls_Disposed);
            // The I2CChanged handler rebuilds the tooltip names with the new address. It indexes
            // CmbArr_Set and LbArr_Name, which exist only after Load has built the grid.
            I2CChanged += new I2CAddrChangedEvent(ChannelControls_I2CChanged);
        }

        void ChannelControls_I2CChanged()
        {
            // The address is shown in uppercase hex with a 0x prefix, so 160 becomes "0xA0" and 80
            // becomes "0x50".
            string str_i2c_addr = "0x" + Convert.ToString(I2C_Addr, 16).ToUpper();

            string[] StrArr_Addr;
            string[] StrArr_Format;
            string[] StrArr_Length;
            string[] StrArr_Msb;
            string[] StrArr_Lsb;
            string[] StrArr_NominalMin;
            string[] StrArr_NominalMax;

            int int_temp;
            int i;
            int j;

            string str_file;
            string str_name;

            // The address, MSB and LSB lists drop empty entries while the format and length lists
            // keep them. Their indexes therefore line up only when the source strings have no
            // empty entries.
            StrArr_Addr = Str_Addr.Split(new string[1] { "," }, StringSplitOptions.RemoveEmptyEntries);
            StrArr_Format = Str_DataFormat.Split(new char[1] { ',' });
            StrArr_Length = Str_DataLength.Split(new char[1] { ',' });
            StrArr_Msb = Str_MSB.Split(new string[1] { "," }, StringSplitOptions.RemoveEmptyEntries);
            StrArr_Lsb = Str_LSB.Split(new string[1] { "," }, StringSplitOptions.RemoveEmptyEntries);
            StrArr_NominalMin = Str_NominalMin.Split(new string[1] { "," }, StringSplitOptions.RemoveEmptyEntries);
            StrArr_NominalMax = Str_NominalMax.Split(new string[1] { "," }, StringSplitOptions.RemoveEmptyEntries);

            int_temp = 0;

            // With up to two rows, the flat lists are walked lane by lane with a running index,
            // the same order LoadTooltip uses.
            if (int_row_num <= 2)
            {
                for (i = 0; i < int_col_num; i++)
                {
                    for (j = 0; j < int_row_num; j++)
                    {
                        // Disabled cells are skipped, but int_temp still advances below so that
                        // each cell keeps its own list slot.
                        if (CmbArr_Set[i + j * int_col_num].Enabled)
                        {
                            if (AddrType == "Table")
                            {

                                CmbArr_Set[i + j * int_col_num].Name = "i2c: " + str_i2c_addr + ", addr: "
                                                                      + StrArr_Addr[int_temp]
                                                                      + ", msb: " + StrArr_Msb[int_temp]
                                                                      + ", lsb: " + StrArr_Lsb[int_temp];
                            }
                            else
                            {
                                // Takes the text after 'x' and splits its first four characters
                                // into page and offset. For example, "0x1080" gives page 10 and
                                // offset 80. A value without 'x', or with fewer than four
                                // characters after it, throws here.
                                str_file = StrArr_Addr[int_temp].Trim().Split(new char[1] { 'x' })[1].Substring(0, 2);
                                str_name = StrArr_Addr[int_temp].Trim().Split(new char[1] { 'x' })[1].Substring(2, 2);

                                CmbArr_Set[i + j * int_col_num].Name = "i2c: " + str_i2c_addr + ", page: 0x"
                                                                                      + str_file
                                                                                      + ", offset: 0x"
                                                                                      + str_name
                                                                                      + ", msb: " + StrArr_Msb[int_temp]
                                                                                      + ", lsb: " + StrArr_Lsb[int_temp];
                            }
                        }
                        int_temp++;
                    }
                }

                // Each row label gets the names of its enabled combos, one per line. Lb_MouseHover
                // and Lb_Click show this text as the tooltip.
                for (i = 0; i < int_row_num; i++)
                {
                    str_name = "";
                    for (j = 0; j < int_col_num; j++)
                    {
                        if (CmbArr_Set[j + i * int_col_num].Enabled)
                        {
                            str_name += CmbArr_Set[j + i * int_col_num].Name + "\r\n";
                        }
                        else
                        {
                            str_name = str_name ?? "";
                        }
                    }
                    LbArr_Name[i].Name = str_name;
                }
            }
            else
            {
                #region
                // With more rows, the flat lists are first regrouped into row-by-lane tables. Only
                // the address, MSB and LSB tables are read from afterwards.
                string[,] StrArr_Addr2 = new string[int_row_num, int_col_num];
                string[,] StrArr_Format2 = new string[int_row_num, int_col_num];
                string[,] StrArr_Length2 = new string[int_row_num, int_col_num];
                string[,] StrArr_Msb2 = new string[int_row_num, int_col_num];
                string[,] StrArr_Lsb2 = new string[int_row_num, int_col_num];
                // The lists are lane-major here too, as in LoadTooltip and GetValue: entry
                // i + j * rows belongs to row i and lane j. Only address count / rows lanes are
                // filled, and the rest stay null.
                int int_half_length = StrArr_Addr.Length / int_row_num;
                for (i = 0; i < int_row_num; i++)
                {
                    for (j = 0; j < int_half_length; j++)
                    {
                        StrArr_Addr2[i, j] = StrArr_Addr[i + j * int_row_num];
                        StrArr_Format2[i, j] = StrArr_Format[i + j * int_row_num];
                        StrArr_Length2[i, j] = StrArr_Length[i + j * int_row_num];
                        StrArr_Msb2[i, j] = StrArr_Msb[i + j * int_row_num];
                        StrArr_Lsb2[i, j] = StrArr_Lsb[i + j * int_row_num];
                    }
                }

                for (i = 0; i < int_row_num; i++)
                {
                    for (j = 0; j < int_col_num; j++)
                    {
                        if (CmbArr_Set[j + i * int_col_num].Enabled)
                        {
                            // In Table mode a null slot is concatenated as empty text. The page
                            // form skips null slots instead, so those combos keep their previous
                            // name.
                            if (AddrType == "Table")
                            {
                                CmbArr_Set[j + i * int_col_num].Name = "i2c: " + str_i2c_addr + ", addr: "
                                                                      + StrArr_Addr2[i, j]
                                                                      + ", msb: " + StrArr_Msb2[i, j]
                                                                      + ", lsb: " + StrArr_Lsb2[i, j];
                            }
                            else if (StrArr_Addr2[i, j] != null)
                            {
                                str_file = StrArr_Addr2[i, j].Trim().Split(new char[1] { 'x' })[1].Substring(0, 2);
                                str_name = StrArr_Addr2[i, j].Trim().Split(new char[1] { 'x' })[1].Substring(2, 2);

                                CmbArr_Set[j + i * int_col_num].Name = "i2c: " + str_i2c_addr + ", page: 0x"
                                                                                      + str_file
                                                                                      + ", offset: 0x"
                                                                                      + str_name
                                                                                      + ", msb: " + StrArr_Msb2[i, j]
                                                                                      + ", lsb: " + StrArr_Lsb2[i, j];
                            }
                        }
                        int_temp++;
                    }
                }

                // Rebuilds the row label tooltips from the renamed combos, as in the branch for
                // two rows or fewer.
                for (i = 0; i < int_row_num; i++)
                {
                    str_name = "";
                    for (j = 0; j < int_col_num; j++)
                    {
                        if (CmbArr_Set[j + i * int_col_num].Enabled)
                        {
                            str_name += CmbArr_Set[j + i * int_col_num].Name + "\r\n";
                        }
                        else
                        {
                            str_name = str_name ?? "";
                        }
                    }
                    LbArr_Name[i].Name = str_name;
                }
                #endregion
            }
        }

        private void ChannelControls_Disposed(object sender, EventArgs e)
        {
        }

        private void ChannelControls_Load(object sender, EventArgs e)
        {
            if (bl_first_load)
            {
                // Assigning the name list again runs the Names setter, so int_row_num matches the
                // final names. For example, "Rx Pre-E,TX_Pwr" gives 2 rows.
                Names = Str_Name;

                //控件大小
                if (Str_SizeMode == "Auto")
                {
                    // With the defaults, the width is 95 + 48 * 12 + 2 + 18 = 691 pixels and the
                    // height is 2 * 22 + 24 + 2 + 18 = 88 pixels.
                    this.Size = new Size(int_name_width + (int_cell_width - 2) * int_init_col_num + 2 + 18, int_init_row_num * (int_cell_height - 2) + int_cell_height + 2 + 18);
                }
                else
                {
                    this.Size = Size_Control;
                }
                this.BackColor = Color.White;

                // The name panel is tall enough for the title row plus the initial rows, at the
                // same 22-pixel row pitch as the combos.
                Pl_Name.Size = new Size(int_name_width + 18, (int_cell_height - 2) * int_init_row_num + 2 + int_cell_height);
                Pl_Name.Location = new Point(0, 0);
                Pl_Name.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
                Pl_Name.BackColor = Color.White;
                this.Controls.Add(Pl_Name);
                Pl_Name.Scroll += new ScrollEventHandler(Pl_Name_Scroll);

                // Module panels get no extra width and gain 18 pixels of height only when there
                // are more columns than initially shown. The Lanes branch always adds 18 pixels of
                // width and adds the same extra height for surplus columns.
                if (Str_Type == "Module")
                {

                    if (int_col_num <= int_init_col_num)
                    {
                        Pl_Value.Size = new Size((int_cell_width - 2) * int_init_col_num + 2, (int_cell_height - 2) * int_init_row_num + 2 + int_cell_height);
                    }
                    else if (int_col_num > int_init_col_num)
                    {
                        Pl_Value.Size = new Size((int_cell_width - 2) * int_init_col_num + 2, (int_cell_height - 2) * int_init_row_num + 18 + 2 + int_cell_height);
                    }
                }
                else
                {
                    if (int_col_num <= int_init_col_num)
                    {
                        Pl_Value.Size = new Size((int_cell_width - 2) * int_init_col_num + 2 + 18, (int_cell_height - 2) * int_init_row_num + 2 + int_cell_height);
                    }
                    else if (int_col_num > int_init_col_num)
                    {
                        Pl_Value.Size = new Size((int_cell_width - 2) * int_init_col_num + 2 + 18, (int_cell_height - 2) * int_init_row_num + 2 + 18 + int_cell_height);
                    }
                }
                // Starts two pixels left of the end of the name column so both panels share a
                // border. BringToFront below makes the value panel draw over the name panel.
                Pl_Value.Location = new Point(int_name_width - 2, 0);
                Pl_Value.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
                Pl_Value.BackColor = Color.White;
                this.Controls.Add(Pl_Value);
                Pl_Value.BringToFront();
                // The value panel's scroll handler is what keeps the name panel in step with it.
                Pl_Value.Scroll += new ScrollEventHandler(Pl_Value_Scroll);

                //Load Matrix
                if (int_row_num <= int_init_row_num)
                {
                    LoadMatrix(int_init_row_num, int_col_num);
                }
                else if (int_row_num > int_init_row_num)
                {
                    LoadMatrix(int_row_num, int_col_num);
                }

                // LoadMonitorItems must run before LoadTooltip, because LoadTooltip fills only the
                // combos that LoadMonitorItems has enabled.
                if (Str_Addr != "")
                {
                    LoadMonitorItems(Str_Addr, Str_Name, int_row_num, int_col_num);
                    LoadTooltip(Str_Dev, Str_Comm_Frame, Str_Addr, Str_DataFormat, Str_DataLength, Str_MSB, Str_LSB, Str_Delay, Str_NominalMin,Str_NominalMax, int_row_num, int_col_num);
                }

                // With more columns than the initial visible count, the control anchors to the
                // right instead of the left.
                if (int_col_num <= int_init_col_num)
                {
                    this.Anchor = AnchorStyles.Top | AnchorStyles.Left;
                }
                else
                {
                    this.Anchor = AnchorStyles.Top | AnchorStyles.Right;
                }

                bl_first_load = false;
            }
        }

        private void Pl_Title_Value_Scroll(object sender, ScrollEventArgs e)
        {
        }

        /// <summary>
        /// Only vertical scrolls of the value panel are forwarded, so the row names stay beside
        /// their combos.
        /// </summary>
        private void Pl_Value_Scroll(object sender, ScrollEventArgs e)
        {
            if (e.ScrollOrientation == ScrollOrientation.VerticalScroll)
            {
                Pl_Name_Scroll(Pl_Name, e);
            }
        }

        private void Pl_Name_Scroll(object sender, ScrollEventArgs e)
        {
            // Any scroll of the name panel also snaps it back to the value panel's position, so
            // the two can't drift apart.
            Pl_Name.VerticalScroll.Value = Pl_Value.VerticalScroll.Value;
        }

        private void LoadMatrix(int row, int column)
        {
            // A zero row or column count builds nothing and leaves the arrays null, so later
            // indexing of them would fail.
            if (row != 0 && column != 0)
            {
                LbArr_Name = new Label[row];
                for (int i = 0; i < row; i++)
                {
                    LbArr_Name[i] = new Label();
                    LbArr_Name[i].Size = new Size(int_name_width, int_cell_height);
                    // Labels start at the bottom of the 16-pixel title row and step by 22 pixels,
                    // matching the combo rows. For example, row 1 sits at 16 + 22 = 38.
                    LbArr_Name[i].Location = new Point(0, int_cell_height - 8 + i * (int_cell_height - 2));
                    LbArr_Name[i].Anchor = AnchorStyles.Top | AnchorStyles.Left;
                    LbArr_Name[i].BackColor = Color.White;
                    LbArr_Name[i].Font = Ft_Control;
                    LbArr_Name[i].ForeColor = Color.Black;
                    LbArr_Name[i].Text = "";
                    LbArr_Name[i].TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
                    Pl_Name.Controls.Add(LbArr_Name[i]);
                    LbArr_Name[i].BringToFront();
                    // Labels start disabled; LoadMonitorItems enables the ones that receive a
                    // name.
                    LbArr_Name[i].Enabled = false;
                    // Hover and click show the label's Name as its tooltip, and leaving the label
                    // clears it.
                    LbArr_Name[i].MouseHover += new EventHandler(Lb_MouseHover);
                    LbArr_Name[i].MouseLeave += new EventHandler(Lb_MouseLeave);
                    LbArr_Name[i].Click += new EventHandler(Lb_Click);
                    LbArr_Name[i].MouseMove += new MouseEventHandler(Lb_MouseMove);
                }

                LbArr_Title_Value = new Label[column];
                CmbArr_Set = new newComboBox[row * column];
                for (int j = 0; j < column; j++)
                {
                    LbArr_Title_Value[j] = new Label();
                    LbArr_Title_Value[j].Size = new Size(int_cell_width, int_cell_height - 8);
                    // Titles step by the cell width minus two, the same pitch as the combos below
                    // them.
                    LbArr_Title_Value[j].Location = new Point(j * (int_cell_width - 2), 0);
                    LbArr_Title_Value[j].Anchor = AnchorStyles.Top| AnchorStyles.Left;
                    LbArr_Title_Value[j].BackColor = Color.White;
                    LbArr_Title_Value[j].Font = new Font("Tahoma", 7);
                    LbArr_Title_Value[j].ForeColor = Color.Black;
                    if (displayLabelTitle)
                    {
                        if (Str_Type == "Module")
                        {
                            LbArr_Title_Value[j].Text = "Mod";
                        }
                        else if (Str_Type == "Lanes")
                        {
                            // For example, the third column reads "Lane2" when zero-based and
                            // "Lane3" otherwise.
                            LbArr_Title_Value[j].Text = "Lane" + (isLaneZeroBased ? j.ToString() : (j + 1).ToString());
                        }
                    }
                    
                    LbArr_Title_Value[j].TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
                    Pl_Value.Controls.Add(LbArr_Title_Value[j]);

                    for (int k = 0; k < row; k++)
                    {
                        // Row k, column j lands at j + k * column, the row-major layout that
                        // DisplayVal also uses.
                        CmbArr_Set[j + k * column] = new newComboBox();
                        CmbArr_Set[j + k * column].Size = new Size(int_cell_width - 4, int_cell_height);
                        CmbArr_Set[j + k * column].Font = Ft_Control;
                        CmbArr_Set[j + k * column].Location = new Point(j * (int_cell_width - 2), LbArr_Title_Value[j].Bottom + k * (int_cell_height - 2));
                        CmbArr_Set[j + k * column].Anchor = AnchorStyles.Top | AnchorStyles.Left;
                        // DropDownList lets the user pick only the listed values and never type
                        // one in.
                        CmbArr_Set[j + k * column].DropDownStyle = ComboBoxStyle.DropDownList;
                        Pl_Value.Controls.Add(CmbArr_Set[j + k * column]);
                        // Only a choice committed by the user triggers a write. Setting
                        // SelectedIndex in code does not raise this event.
                        CmbArr_Set[j + k * column].SelectionChangeCommitted += new EventHandler(Cmb_SelectionChangeCommitted);
                        // Each combo stays disabled until LoadMonitorItems enables the active
                        // lanes.
                        CmbArr_Set[j + k * column].Enabled = false;
                    }
                }
            }
        }

        private void Lb_MouseMove(object sender, MouseEventArgs e)
        {
        }

        private void Cmb_SelectionChangeCommitted(object sender, EventArgs e)
        {
            newComboBox CMB_Sender = (newComboBox)sender;
            // The item text is a decimal number and is converted to hex for SetValue, so "10"
            // becomes "a". The target register comes from the combo's Info record, which
            // LoadTooltip fills.
            SetValue(CMB_Sender.Info, Convert.ToString(Convert.ToInt32(CMB_Sender.SelectedItem.ToString()), 16));
        }

        private void Lb_Click(object sender, EventArgs e)
        {
            Label lb = (Label)sender;
            // Does the same as hover, so a click shows the tooltip again.
            tt.SetToolTip(lb, lb.Name);
        }

        private void Lb_MouseLeave(object sender, EventArgs e)
        {
            Label lb = (Label)sender;
            // Setting empty text hides the tooltip.
            tt.SetToolTip(lb, "");
        }

        private void Lb_MouseHover(object sender, EventArgs e)
        {
            Label lb = (Label)sender;
            tt.SetToolTip(lb, lb.Name);
        }

        private void LoadMonitorItems(string val_addr, string names, int row, int column)
        {
            string[] values;
            string[] MonitorItems;
            int i, j;

            // Addresses are split without dropping empty entries, unlike the names on the next
            // line.
            values = val_addr.Trim().Split(new char[1]{','});
            MonitorItems = names.Trim().Split(new string[1]{","}, StringSplitOptions.RemoveEmptyEntries);
            // Integer division gives the lanes per row. For example, 8 addresses for 2 names give
            // 4 active lanes, and 7 addresses would give 3.
            Active_Col_Num = Convert.ToInt32(values.Length / MonitorItems.Length);

            // If there are more names than grid rows, no row or combo is enabled at all.
            if (MonitorItems.Length <= row)
            {
                for (i = 0; i < row; i++)
                {
                    if (i < MonitorItems.Length)
                    {
                        // Rows beyond the name count keep their blank, disabled labels.
                        LbArr_Name[i].Text = MonitorItems[i];
                        LbArr_Name[i].BackColor = Color.White;
                        LbArr_Name[i].Enabled = true;
                        for (j = 0; j < column; j++)
                        {
                            // Lanes beyond the active count turn grey and disabled, so
                            // LoadTooltip, the tooltip names and DisplayVal all skip them.
                            if (j < Active_Col_Num)
                            {
                                CmbArr_Set[j + i * column].BackColor = Color.White;
                                CmbArr_Set[j + i * column].Enabled = true;
                            }
                            else
                            {
                                CmbArr_Set[j + i * column].BackColor = Color.Gainsboro;
                                CmbArr_Set[j + i * column].Enabled = false;
                            }
                        }
                    }
                }
            }
        }

        private void LoadTooltip(string dev, string comm_frame, string val_addr, string format, string length, string msb, string lsb, string delay, string nominalMin, string nominalMax, int row, int column)
        {
            //CMB Contact Info
            string[] StrArr_Dev;
            string[] StrArr_Comm_Frame;
            string[] StrArr_Addr;
            string[] StrArr_Format;
            string[] StrArr_Length;
            string[] StrArr_Msb;
            string[] StrArr_Lsb;
            string[] StrArr_Delay;
            string[] StrArr_NominalMin;
            string[] StrArr_NominalMax;

            int int_temp;
            int i;
            int j;
            int k;
            string str_file;
            string str_name;

            int num;
            string str_item;

            // The device, frame, format, length, delay and range lists keep empty entries, while
            // the address, MSB and LSB lists drop them. The lists line up by index only when no
            // entry is empty.
            StrArr_Dev = dev.Split(new char[1]{','});
            StrArr_Comm_Frame = comm_frame.Split(new char[1] { ',' });
            StrArr_Addr = val_addr.Split(new string[1] { "," }, StringSplitOptions.RemoveEmptyEntries);
            StrArr_Format = format.Split(new char[1] { ',' });
            StrArr_Length = length.Split(new char[1] { ',' });
            StrArr_Msb = msb.Split(new string[1] { "," }, StringSplitOptions.RemoveEmptyEntries);
            StrArr_Lsb = lsb.Split(new string[1] { "," }, StringSplitOptions.RemoveEmptyEntries);
            StrArr_Delay = delay.Split(new char[1] { ',' });
            StrArr_NominalMin = nominalMin.Split(new char[1] { ',' });
            StrArr_NominalMax = nominalMax.Split(new char[1] { ',' });

            int_temp = 0;

            if (row != 0)
            {
                // Walks lane by lane with a running index, so the cell in row j and lane i uses
                // list entry i * row + j, the order the settings strings follow.
                for (i = 0; i < column; i++)
                {
                    for (j = 0; j < row; j++)
                    {
                        if (CmbArr_Set[i + j * column].Enabled)
                        {
                        // The tooltip name shows the device address from the list, not the global
                        // address that ChannelControls_I2CChanged later writes in.
                        if (AddrType == "Table")
                        {

                            CmbArr_Set[i + j * column].Name = "i2c: " + StrArr_Dev[int_temp]
                                                                  + ", addr: " + StrArr_Addr[int_temp]
                                                                  + ", msb: " + StrArr_Msb[int_temp]
                                                                  + ", lsb: " + StrArr_Lsb[int_temp];
                        }
                        else
                        {
                            str_file = StrArr_Addr[int_temp].Trim().Split(new char[1] { 'x' })[1].Substring(0, 2);
                            str_name = StrArr_Addr[int_temp].Trim().Split(new char[1] { 'x' })[1].Substring(2, 2);

                            CmbArr_Set[i + j * column].Name = "i2c: " + StrArr_Dev[int_temp]
                                                                  + ", page: 0x" + str_file
                                                                  + ", offset: 0x" + str_name
                                                                  + ", msb: " + StrArr_Msb[int_temp]
                                                                  + ", lsb: " + StrArr_Lsb[int_temp];
                        }


                            // Info packs eight fields (device, frame, address, format, length,
                            // MSB, LSB, delay) in the order SetValue splits them back out.
                            CmbArr_Set[i + j * column].Info = StrArr_Dev[int_temp] + "," + StrArr_Comm_Frame[int_temp] + "," + StrArr_Addr[int_temp] + "," +
                                                              StrArr_Format[int_temp] + "," + StrArr_Length[int_temp] + "," +
                                                              StrArr_Msb[int_temp] + "," + StrArr_Lsb[int_temp] + "," + StrArr_Delay[int_temp];

                            // The items are the whole numbers from the nominal minimum to the
                            // maximum, inclusive. For example, 0 and 7 give eight items, "0" to
                            // "7".
                            for (num = Convert.ToInt32(StrArr_NominalMin[int_temp]); num <= Convert.ToInt32(StrArr_NominalMax[int_temp]); num++)
                            {
                              CmbArr_Set[i + j * column].Items.Add(num.ToString());
                            }
                            // Selects the first item. This does not cause a write, because
                            // SelectionChangeCommitted fires only for user choices.
                            CmbArr_Set[i + j * column].SelectedIndex = 0;
                        }
                        // Advances for disabled cells too, so every cell keeps its own slot in the
                        // lists.
                        int_temp++;
                    }
                }

                // Builds each row label's tooltip from its enabled combos' names, one per line.
                for (k = 0; k < row; k++)
                {
                    str_item = "";
                    for (int l = 0; l < column; l++)
                    {
                        if (CmbArr_Set[l + k * column].Enabled)
                        {
                            str_item += CmbArr_Set[l + k * column].Name + "\r\n";
                        }
                        else
                        {
                            str_item = str_item ?? "";
                        }
                    }
                    LbArr_Name[k].Name = str_item;
                }
            }
        }

        /// <summary>
        /// Reads each active cell in turn, row by row, and shows the result in its combo. Returns
        /// the last driver code, or 0 when no read happens.
        /// </summary>
        public int GetValue()
        {
            int int_error = 0;
            // Returns 0 without reading when there are no rows or no device list.
            if (int_row_num != 0 && Str_Dev != "")
            {
                string[] StrArr_Dev = Str_Dev.Split(new char[1] { ',' });
                string[] StrArr_Comm_Frame = Str_Comm_Frame.Split(new char[1] { ',' });
                string[] StrArr_Addr = Str_Addr.Split(new char[1] { ',' });
                string[] StrArr_Format = Str_DataFormat.Split(new char[1] { ',' });
                string[] StrArr_DataLength = Str_DataLength.Split(new char[1] { ',' });
                string[] StrArr_MSB = Str_MSB.Split(new char[1] { ',' });
                string[] StrArr_LSB = Str_LSB.Split(new char[1] { ',' });
                string[] StrArr_Delay = Str_Delay.Split(new char[1] { ',' });

                int i, j, int_devaddr, int_commframe, int_offset, int_collentgh, int_dataformat, int_pmsb, int_datalength, int_delay;

                for (i = 0; i < int_row_num; i++)
                {
                    // Only the first Active_Col_Num lanes are read.
                    for (j = 0; j < Active_Col_Num; j++)
                    {
                        // The device, frame and address fields are parsed as hex. Format, length,
                        // MSB, LSB and delay are parsed as decimal.
                        int_devaddr = Convert.ToInt32(StrArr_Dev[j * int_row_num + i], 16);
                        // When the global flag is set, I2C_Addr replaces each cell's device
                        // address. Comm_Frame below does the same for the frame.
                        if (bl_use_global_i2c_addr)
                        {
                          int_devaddr = I2C_Addr;
                        }


                        int_commframe = Convert.ToInt32(StrArr_Comm_Frame[j * int_row_num+ i], 16);
                        if (bl_use_global_comm_frame)
                        {
                          int_commframe = Comm_Frame;
                        }


                        int_offset = Convert.ToInt32(StrArr_Addr[j*int_row_num + i],16);

                        int_collentgh = Convert.ToInt32(StrArr_Format[j*int_row_num + i]);
                        int_dataformat = Convert.ToInt32(StrArr_DataLength[j*int_row_num + i]);
                        int_pmsb = Convert.ToInt32(StrArr_MSB[j*int_row_num + i]);
                        // Bit width from MSB down to LSB inclusive. For example, MSB 7 and LSB 0
                        // give 8.
                        int_datalength = (Convert.ToInt32(StrArr_MSB[j*int_row_num + i])) - (Convert.ToInt32(StrArr_LSB[j*int_row_num + i])) + 1;
                        int_delay = Convert.ToInt32(StrArr_Delay[j*int_row_num + i]);

                        // The buffer holds format times length bytes, and its length is passed
                        // along with it.
                        ByteArr_Read_Value = new byte[int_collentgh * int_dataformat];
                        int_error = Cls_edriver_mem_dll.Edriver_Mem_Read(int_devaddr, int_commframe, int_offset, int_dataformat, int_collentgh,
                                                             int_pmsb, int_datalength, int_delay, out ByteArr_Read_Value, ByteArr_Read_Value.Length,
                                                             out Byte_Error, Byte_Error.Length);
                        ErrorcodeControl("Value", int_error, Byte_Error);
                        // Any result other than 1 stops both loops. Cells after the failing read
                        // keep their old selection, and that code is returned.
                        if (int_error != 1)
                        {
                            break;
                        }
                        // Shows the value just read before the next read replaces the buffer.
                        DisplayVal(i, j);
                    }
                    if (int_error != 1)
                    {
                        break;
                    }
                }
            }
            return int_error;
        }

        /// <summary>
        /// Combines the bytes most significant first, as SetValue writes them. For example, bytes
        /// {1, 2} give 0x0102, which is 258. That number is used as an item index, so it matches the shown value
        /// when the list starts at 0.
        /// </summary>
        private void DisplayVal(int row, int column)
        {
            int num;
            long int_reg = 0;

            // Each step shifts the total left by one byte. For example, {0, 5} gives 0 * 256 + 5 =
            // 5.
            for (num = 0; num < ByteArr_Read_Value.Length; num++)
            {
                int_reg = int_reg * 256 + ByteArr_Read_Value[num];
            }
            // Uses the same row-major index as LoadMatrix. Disabled cells are left unchanged.
            if (CmbArr_Set[row * int_col_num + column].Enabled)
            {
                if (int_reg < CmbArr_Set[row * int_col_num + column].Items.Count)
                {
                    CmbArr_Set[row * int_col_num + column].SelectedIndex = (int)int_reg;
                }
                else
                {
                    // A value beyond the item list clears the selection. For example, 9 with eight
                    // items leaves the combo blank.
                    CmbArr_Set[row * int_col_num + column].SelectedItem = null;
                }
            }
            else
            {
                column++;
            }
        }

        /// <summary>
        /// Writes one cell. info is the eight-field Info record from LoadTooltip, and value is a
        /// hex string. Returns the driver's code after passing it to ErrorcodeControl.
        /// </summary>
        private int SetValue(string info, string value)
        {
            int int_error = 0;
            int int_devaddr, int_commframe, int_offset, int_collentgh, int_dataformat, int_pmsb, int_datalength, int_delay;
            
            // info must have at least eight comma-separated fields, or the indexing below throws.
            string[] _StrArr_Info = info.Split(new char[1]{','});

            string str_dev = _StrArr_Info[0].Trim();
            string str_comm_frame = _StrArr_Info[1].Trim();
            string str_addr = _StrArr_Info[2].Trim();
            string str_format = _StrArr_Info[3].Trim();
            string str_length = _StrArr_Info[4].Trim();
            string str_pmsb = _StrArr_Info[5].Trim();
            string str_lsb = _StrArr_Info[6].Trim();
            string str_delay = _StrArr_Info[7].Trim();

            int_devaddr = Convert.ToInt32(str_dev, 16);
            // When the global flag is set, I2C_Addr replaces the device address from info.
            // Comm_Frame below does the same for the frame.
            if (bl_use_global_i2c_addr)
            {
              int_devaddr = I2C_Addr;
            }


            int_offset = Convert.ToInt32(str_addr, 16);
            int_commframe = Convert.ToInt32(str_comm_frame, 16);
            if (bl_use_global_comm_frame)
            {
              int_commframe = Comm_Frame;
            }


            int_collentgh = Convert.ToInt32(str_format);
            int_dataformat = Convert.ToInt32(str_length);
            int_pmsb = Convert.ToInt32(str_pmsb);
            // Bit width from MSB down to LSB inclusive, computed the same way as in GetValue.
            int_datalength = (Convert.ToInt32(str_pmsb)) - (Convert.ToInt32(str_lsb)) + 1;
            int_delay = Convert.ToInt32(str_delay);

            // The byte count is format times length, the same size GetValue reads.
            ByteArr_Write_Value = new byte[int_collentgh * int_dataformat];
            // Pads to two hex digits per byte, so "a" with 2 bytes becomes "000a" and is written
            // as {0x00, 0x0A}. A longer value is not cut down, and only its leading digit pairs
            // are written.
            value = value.PadLeft(2*int_collentgh * int_dataformat,'0');
            
            for (int i = 0; i < ByteArr_Write_Value.Length; i++)
            {
              ByteArr_Write_Value[i] = (byte)(Convert.ToInt32(value.Substring(i*2,2),16));
            }
            // Uses the same argument order as the read in GetValue: the length field fourth and
            // the format field fifth.
            int_error = Cls_edriver_mem_dll.Edriver_Mem_Write(int_devaddr, int_commframe, int_offset, int_dataformat, int_collentgh,
                                                 int_pmsb, int_datalength, int_delay, ByteArr_Write_Value,
                                                 out Byte_Error, Byte_Error.Length);
            ErrorcodeControl("Value", int_error, Byte_Error);
            return int_error;
        }
        
        protected override void Dispose(bool disposing)
        {
            // Disposes the local components container only when it exists and disposal is
            // explicit, then lets the base control clean up.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            

            base.Dispose(disposing);
        }
        
        /// <summary>
        /// Hooks ChannelControls_Load, which builds the panels and grid when the control first
        /// loads.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // Pre_Emp_Amp
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Name = "Pre_Emp_Amp";
            this.Load += new System.EventHandler(this.ChannelControls_Load);
            this.ResumeLayout(false);

        }
    }
}
