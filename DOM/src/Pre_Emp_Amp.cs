/*
 * Builds a grid of drop-down lists, with one row per comma-separated name and one column per lane
 * or module, in which each enabled cell picks the value of a bit field at a register address
 * handled through Cls_edriver_mem_dll. On first load the control sizes itself, adds a name panel
 * and a value panel, and builds the label and cell matrix. It then enables the cells in use and
 * gives each one a tooltip text, an Info descriptor and one choice per possible field value.
 * Per-cell settings come from parallel comma lists ordered column by column, so entry j * rows + i
 * belongs to row i of column j. GetValue reads each active cell and selects the value it gets
 * back, committing a selection writes that value through SetValue, and an I2C address change
 * rebuilds the tooltip texts with the new address.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using eDriver_IO;
using TWControl;
using System.ComponentModel;
using System.Reflection;

namespace DOM
{
    public partial class Pre_Emp_Amp : TWControl.TWControl
    {
        //Variable initialization area
        private byte[] Byte_Error = new byte[200];
        /// <summary>
        /// Filled by GetValue's read call with format times length bytes and then decoded by
        /// DisplayVal. The field is shared, so DisplayVal has to run right after the read it
        /// belongs to.
        /// </summary>
        private byte[] ByteArr_Read_Value;
        /// <summary>
        /// Rebuilt by each SetValue call from the hex value string, with the most significant byte
        /// first.
        /// </summary>
        private byte[] ByteArr_Write_Value;

        /// <summary>
        /// One label per grid row in the name panel. Its Name holds the row's tooltip text, built
        /// from the Names of that row's enabled cells.
        /// </summary>
        private Label[] LbArr_Name;
        private Label[] LbArr_Title_Value;
        /// <summary>
        /// Row-major cell array: the cell in row i and column j sits at j + i * column count, as in
        /// every loop here.
        /// </summary>
        private newComboBox[] CmbArr_Set;

        public int Int_Comm_Frame;

        Panel Pl_Name = new Panel();
        Panel Pl_Value = new Panel();

        /// <summary>
        /// "Module" gives every column the title "Mod" and, through the Type setter, forces one
        /// initial column. "Lanes" titles the columns Lane0, Lane1 and so on.
        /// </summary>
        public string Str_Type = "Lanes";
        /// <summary>
        /// "Auto" sizes the control from the initial cell counts on first load; any other value
        /// uses Size_Control as it stands.
        /// </summary>
        public string Str_SizeMode = "Auto";
        public Size Size_Control = new Size(820, 300);

        /// <summary>
        /// The initial row and column counts set the visible area used for sizing, while
        /// int_row_num and int_col_num set the real grid, which may be larger.
        /// </summary>
        int int_init_row_num = 2;
        int int_init_col_num = 12;
        int int_row_num = 2;
        int int_col_num = 12;
        /// <summary>
        /// Number of columns that get settings. LoadMonitorItems recomputes it as address count
        /// divided by name count, and GetValue uses it as its column limit.
        /// </summary>
        int int_active_col_num = 4;

        public Font Ft_Control = new Font("Tahoma", 8);

        /// <summary>
        /// "Table" shows each address as written in tooltips; any other value reads the address as
        /// "0x" followed by two page digits and two offset digits.
        /// </summary>
        string str_addr_type = "Table";

        public int Int_I2C_Addr = 0xa0;
        public string Str_Name = "Rx Pre-E,TX_Pwr";
        /// <summary>
        /// Comma lists with one entry per cell, ordered column by column: with two names, entries 0
        /// and 1 are rows 0 and 1 of the first column and entries 2 and 3 are those of the second.
        /// Device address, comm frame and address are parsed as hex; format, length, MSB, LSB and
        /// delay are parsed as decimal.
        /// </summary>
        public string Str_Addr = "";
        public string Str_DataFormat = "";
        public string Str_DataLength = "";
        public string Str_MSB = "";
        public string Str_LSB = "";

        public string Str_Dev = "";
        public string Str_Comm_Frame = "";
        public string Str_Delay = "";

        /// <summary>
        /// Neighboring cells are placed (size - 2) apart, so their borders overlap by two pixels.
        /// This spacing recurs in every size and location formula below.
        /// </summary>
        int int_cell_height = 24;
        public int int_cell_width = 50;
        public int int_name_width = 95;

        // Struct TYPE:   Normal   Enable   Out_of_Range   Error
        private Color[] ClrArr_Th_Brg = new Color[] 
        {
            Color.MidnightBlue, 
            Color.DodgerBlue, 
            Color.FromArgb(255, 192, 128), 
            Color.FromArgb(255, 138, 128)
        };
        private Color[] ClrArr_Th_Txt = new Color[]
        {
            Color.White,
            Color.Black
        };

        /// <summary>
        /// Lets the Load handler build the panels and matrix only once, even if Load fires again.
        /// </summary>
        private bool bl_first_load = true;
        public bool isLaneZeroBased = true;

        /// <summary>
        /// Turns on user-painted, double-buffered drawing and hooks the I2C address change, so that
        /// tooltip texts follow the current address.
        /// </summary>
        public Pre_Emp_Amp()
        {
            InitializeComponent();

            base.SetStyle(ControlStyles.UserPaint
                | ControlStyles.ResizeRedraw
                | ControlStyles.Selectable
                | ControlStyles.SupportsTransparentBackColor
                | ControlStyles.AllPaintingInWmPaint
                | ControlStyles.OptimizedDoubleBuffer,
                true);

            this.Disposed += new EventHandler(Pre_Emp_Amp_Disposed);

            //事件註冊
            this.I2CChanged += new TWControl.TWControl.I2CAddrChangedEvent(Pre_Emp_Amp_I2CChanged);
        }

        /// <summary>
        /// Rebuilds the Name text of every enabled cell and of each row label, using the control's
        /// current I2C_Addr in place of the per-cell device addresses. It indexes CmbArr_Set and
        /// LbArr_Name directly, so LoadMatrix and LoadMonitorItems must already have run.
        /// </summary>
        void Pre_Emp_Amp_I2CChanged()
        {
            // Formats the address as upper-case hex, so 0xa0 becomes "0xA0".
            string str_i2c_addr = "0x" + Convert.ToString(this.I2C_Addr, 16).ToUpper();

            string[] str_arr_split = new string[] { "," };
            string[] str_arr_addr = Str_Addr.Split(str_arr_split, StringSplitOptions.RemoveEmptyEntries);
            string[] str_arr_format = Str_DataFormat.Split(',');
            string[] str_arr_length = Str_DataLength.Split(',');
            string[] str_arr_msb = Str_MSB.Split(str_arr_split, StringSplitOptions.RemoveEmptyEntries);
            string[] str_arr_lsb = Str_LSB.Split(str_arr_split, StringSplitOptions.RemoveEmptyEntries);

            int arr_index = 0;

            // With two rows or fewer, this uses the same column-by-column walk as LoadTooltip.
            // arr_index advances for every cell, enabled or not, so list entry j * rows + i lands
            // on row i, column j.
            if (this.int_row_num <= 2)
            {
                for (int j = 0; j < this.int_col_num; j++)
                {
                    for (int i = 0; i < this.int_row_num; i++)
                    {
                        if (this.CmbArr_Set[j + i * this.int_col_num].Enabled == true)
                        {
                            if(AddrType == "Table")
                                this.CmbArr_Set[j + i * this.int_col_num].Name = "i2c: " + str_i2c_addr + ", addr: " + str_arr_addr[arr_index] + ", msb: " + str_arr_msb[arr_index] + ", lsb: " + str_arr_lsb[arr_index];
                            else
                            {
                                // In Page:Offset mode the text after 'x' is cut into two-digit
                                // parts, so "0x1083" gives page 0x10 and offset 0x83. An address
                                // with no 'x', or with fewer than four digits after it, throws
                                // here.
                                var temp1 = str_arr_addr[arr_index].Trim().Split('x')[1].Substring(0, 2);//Page
                                var temp2 = str_arr_addr[arr_index].Trim().Split('x')[1].Substring(2, 2);//Offset
                                this.CmbArr_Set[j + i * this.int_col_num].Name = "i2c: " + str_i2c_addr + ", page: 0x" + temp1 + ", offset: 0x" + temp2  + ", msb: " + str_arr_msb[arr_index] + ", lsb: " + str_arr_lsb[arr_index];
                            }
                        }
                        arr_index = arr_index + 1;
                    }
                }

                // Each row label's Name becomes the Names of that row's enabled cells, each
                // followed by a line break. The label hover and click handlers show this text.
                for (int i = 0; i < this.int_row_num; i++)
                {
                    string temp = "";
                    for (int j = 0; j < this.int_col_num; j++)
                    {
                        if (this.CmbArr_Set[j + i * this.int_col_num].Enabled == true)
                        {
                            temp = temp + this.CmbArr_Set[j + i * this.int_col_num].Name + "\r\n";
                        }
                        else
                        {
                            temp = temp + "";
                        }
                    }
                    this.LbArr_Name[i].Name = temp;
                }
            }
            else
            {
                // With more than two rows, the flat lists are first copied into row-by-column
                // tables using the same column-by-column index, i + j * rows.
                string[,] str_2d_addr = new string[this.int_row_num, this.int_col_num];
                string[,] str_2d_format = new string[this.int_row_num, this.int_col_num];
                string[,] str_2d_length = new string[this.int_row_num, this.int_col_num];
                string[,] str_2d_msb = new string[this.int_row_num, this.int_col_num];
                string[,] str_2d_lsb = new string[this.int_row_num, this.int_col_num];

                // Number of columns filled per row: 12 addresses over 3 rows gives 4 columns.
                // Table cells beyond that stay null.
                int int_half_length = ((str_arr_addr.Length) / this.int_row_num);

                for (int i = 0; i < this.int_row_num; i++)
                {
                    for (int j = 0; j < int_half_length; j++)
                    {
                        str_2d_addr[i, j] = str_arr_addr[i + j * this.int_row_num];
                        str_2d_msb[i, j] = str_arr_msb[i + j * this.int_row_num];
                        str_2d_lsb[i, j] = str_arr_lsb[i + j * this.int_row_num];
                        str_2d_format[i, j] = str_arr_format[i + j * this.int_row_num];
                        str_2d_length[i, j] = str_arr_length[i + j * this.int_row_num];
                    }
                }

                // Builds each enabled cell's Name from the tables, with the same Table and
                // Page:Offset formats as the branch above.
                for (int i = 0; i < this.int_row_num; i++)
                {
                    for (int j = 0; j < this.int_col_num; j++)
                    {
                        if (this.CmbArr_Set[j + i * this.int_col_num].Enabled == true)
                        {
                            if (AddrType == "Table")
                                this.CmbArr_Set[j + i * this.int_col_num].Name = "i2c: " + str_i2c_addr + ", addr: " + str_2d_addr[i, j] + ", msb: " + str_2d_msb[i, j] + ", lsb: " + str_2d_lsb[i, j];
                            else
                            {
                                var temp1 = str_2d_addr[i, j].Trim().Split('x')[1].Substring(0, 2);//Page
                                var temp2 = str_2d_addr[i, j].Trim().Split('x')[1].Substring(2, 2);//Offset
                                this.CmbArr_Set[j + i * this.int_col_num].Name = "i2c: " + str_i2c_addr + ", page: 0x" + temp1 + ", offset: 0x" + temp2 + ", msb: " + str_2d_msb[i, j] + ", lsb: " + str_2d_lsb[i, j];
                            }
                        }
                        arr_index = arr_index + 1;
                    }
                }

                for (int i = 0; i < this.int_row_num; i++)
                {
                    string temp = "";
                    for (int j = 0; j < this.int_col_num; j++)
                    {
                        if (this.CmbArr_Set[j + i * this.int_col_num].Enabled == true)
                        {
                            temp = temp + this.CmbArr_Set[j + i * this.int_col_num].Name + "\r\n";
                        }
                        else
                        {
                            temp = temp + "";
                        }
                    }
                    this.LbArr_Name[i].Name = temp;
                }
            }
        }

        private void Pre_Emp_Amp_Disposed(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Any value other than "Table" selects the page and offset tooltip format in LoadTooltip
        /// and in the I2C change handler.
        /// </summary>
        [DescriptionAttribute("AddrType: TableOffset or Page:Offset ")]
        [CategoryAttribute("PreEmp_Amp")]
        [Browsable(true)]
        public string AddrType
        {
            get
            {
                return this.str_addr_type;
            }
            set
            {
                this.str_addr_type = value;
            }
        }

        /// <summary>
        /// Setting "Module" forces the initial column count to 1. Other values leave the count as
        /// it is, so the order of property assignments matters.
        /// </summary>
        [DescriptionAttribute("Type: Module or Lanes")]
        [CategoryAttribute("PreEmp_Amp")]
        [Browsable(true)]
        public string Type
        {
            get
            {
                return this.Str_Type;
            }
            set
            {
                this.Str_Type = value;
                if (this.Str_Type == "Module")
                {
                    this.int_init_col_num = 1;
                }
            }
        }

        /// <summary>
        /// Setting Names recounts the rows from the non-empty comma entries, so "Rx Pre-E,TX_Pwr"
        /// gives 2 rows. An empty string keeps the previous row count.
        /// </summary>
        [DescriptionAttribute("Names")]
        [CategoryAttribute("PreEmp_Amp")]
        [Browsable(true)]
        public string Names
        {
            get
            {
                return this.Str_Name;
            }
            set
            {
                this.Str_Name = value;

                if(this.Str_Name != "")
                {
                    this.int_row_num = this.Str_Name.Trim().Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Length;
                }
            }
        }

        [DescriptionAttribute("Init Row Num")]
        [CategoryAttribute("PreEmp_Amp")]
        [Browsable(true)]
        public int Init_Row_Num
        {
            get
            {
                return this.int_init_row_num;
            }
            set
            {
                this.int_init_row_num = value;
            }
        }

        [DescriptionAttribute("Init Column Num")]
        [CategoryAttribute("PreEmp_Amp")]
        [Browsable(true)]
        public int Init_Col_Num
        {
            get
            {
                return this.int_init_col_num;
            }
            set
            {
                this.int_init_col_num = value;
            }
        }

        [DescriptionAttribute("Row Num")]
        [CategoryAttribute("PreEmp_Amp")]
        [Browsable(true)]
        public int Row_Num
        {
            get
            {
                return this.int_row_num;
            }
            set
            {
                this.int_row_num = value;
            }
        }

        [DescriptionAttribute("Column Num")]
        [CategoryAttribute("PreEmp_Amp")]
        [Browsable(true)]
        public int Col_Num
        {
            get
            {
                return this.int_col_num;
            }
            set
            {
                this.int_col_num = value;
            }
        }

        [DescriptionAttribute("Active Column Num")]
        [CategoryAttribute("PreEmp_Amp")]
        [Browsable(true)]
        public int Active_Col_Num
        {
            get
            {
                return this.int_active_col_num;
            }
            set
            {
                this.int_active_col_num = value;
            }
        }

        /// <summary>
        /// On first load, sizes the control, adds both panels, builds the matrix and then fills it;
        /// the steps depend on this order.
        /// </summary>
        private void Pre_Emp_Amp_Load(object sender, EventArgs e)
        {
            if (this.bl_first_load == true)
            {
                // Reassigning through the setter recomputes int_row_num from whatever name list
                // was set before loading.
                this.Names = this.Str_Name;

                if (this.Str_SizeMode == "Auto")
                {
                    // With the defaults, width is 95 + 48 * 12 + 2 + 18 = 691 and height is 2 * 22
                    // + 24 + 2 + 18 = 88.
                    this.Size = new Size(this.int_name_width + (this.int_cell_width - 2) * this.int_init_col_num + 2 + 18, this.int_init_row_num * (this.int_cell_height - 2) + this.int_cell_height + 2 + 18);
                }
                else
                {
                    this.Size = this.Size_Control;
                }

                //********** For dynamic adding control *******************
                //Setting pl_name 
                this.BackColor = Color.White;
                // Tall enough for the title strip plus the initial rows. The anchor lets it
                // stretch vertically with the control.
                Pl_Name.Size = new System.Drawing.Size(this.int_name_width + 18, (this.int_cell_height - 2) * this.int_init_row_num + 2 + int_cell_height);
                Pl_Name.Location = new System.Drawing.Point(0, 0);
                Pl_Name.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
                Pl_Name.BackColor = Color.White;
                this.Controls.Add(this.Pl_Name);
                Pl_Name.Scroll += new ScrollEventHandler(Pl_Name_Scroll);

                //Setting Pl_Value
                if (Str_Type == "Module")
                {
                    // For modules the width is fixed to the initial columns, and the height gains
                    // 18 pixels only when more columns exist than fit.
                    if (this.int_col_num <= this.int_init_col_num)
                    {
                        Pl_Value.Size = new System.Drawing.Size((this.int_cell_width - 2) * this.int_init_col_num + 2, (this.int_cell_height - 2) * this.int_init_row_num + 2 + int_cell_height);
                    }
                    else if (this.int_col_num > this.int_init_col_num)
                    {
                        Pl_Value.Size = new System.Drawing.Size((this.int_cell_width - 2) * this.int_init_col_num + 2, (this.int_cell_height - 2) * this.int_init_row_num + 18 + 2 + int_cell_height);
                    }
                }
                else
                {
                    // For lanes the width always includes the 18-pixel margin, and the height
                    // gains it when more columns exist than fit.
                    if (this.int_col_num <= this.int_init_col_num)
                    {
                        Pl_Value.Size = new System.Drawing.Size((this.int_cell_width - 2) * this.int_init_col_num + 2 + 18, (this.int_cell_height - 2) * this.int_init_row_num + 2 + int_cell_height);
                    }
                    else if (this.int_col_num > this.int_init_col_num)
                    {
                        Pl_Value.Size = new System.Drawing.Size((this.int_cell_width - 2) * this.int_init_col_num + 2 + 18, (this.int_cell_height - 2) * this.int_init_row_num + 2 + 18 + int_cell_height);
                    }
                }

                // Placed two pixels left of the name column's edge, so the panels overlap like
                // neighboring cells. BringToFront keeps the value panel above the name panel where
                // they meet.
                Pl_Value.Location = new System.Drawing.Point(this.int_name_width - 2, 0);
                Pl_Value.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
                Pl_Value.BackColor = Color.White;
                this.Controls.Add(this.Pl_Value);
                Pl_Value.BringToFront();
                Pl_Value.Scroll += new ScrollEventHandler(Pl_Value_Scroll);

                // The matrix always gets at least the initial number of rows. With the defaults
                // and one name there are two label rows, and the unused one stays blank and
                // disabled.
                if (this.int_row_num <= this.int_init_row_num)
                {
                    this.LoadMatrix(this.int_init_row_num, this.int_col_num);
                }
                else if (this.int_row_num > this.int_init_row_num)
                {
                    this.LoadMatrix(this.int_row_num, this.int_col_num);
                }

                // Cells are enabled and described only when an address list is given.
                // LoadMonitorItems must run first, because LoadTooltip fills only cells that are
                // enabled.
                if (Str_Addr != "")
                {
                    this.LoadMonitorItems(Str_Addr, Str_Name, int_row_num, int_col_num);
                    this.LoadTooltip(Str_Dev, Str_Comm_Frame, Str_Addr, Str_DataFormat, Str_DataLength, Str_MSB, Str_LSB, Str_Delay, int_row_num, int_col_num);
                }
                
                // A grid whose columns all fit stays pinned top-left; a wider one is pinned
                // top-right.
                if (this.int_col_num <= this.int_init_col_num)
                {
                    this.Anchor = AnchorStyles.Top | AnchorStyles.Left;
                }
                else
                {
                    this.Anchor = AnchorStyles.Top | AnchorStyles.Right;
                }

                this.bl_first_load = false;
            }
        }

        private void Pl_Title_Value_Scroll(object sender, ScrollEventArgs e)
        {
        }

        /// <summary>
        /// Only vertical scrolling is mirrored to the name panel, which keeps the name labels level
        /// with their cell rows.
        /// </summary>
        private void Pl_Value_Scroll(object sender, ScrollEventArgs e)
        {
            if (e.ScrollOrientation == ScrollOrientation.VerticalScroll)
            {
                Pl_Name_Scroll(Pl_Name, e);
            }
        }

        /// <summary>
        /// Always copies the value panel's position, so the name panel follows the value panel even
        /// when the name panel itself is scrolled.
        /// </summary>
        private void Pl_Name_Scroll(object sender, ScrollEventArgs e)
        {
            Pl_Name.VerticalScroll.Value = Pl_Value.VerticalScroll.Value;
        }

        /// <summary>
        /// Creates the row labels in the name panel, then for each column a title label and that
        /// column's cells, all starting disabled. Nothing is created when row or column is zero.
        /// </summary>
        private void LoadMatrix(int row, int column)
        {
            if (row != 0 && column != 0)
            {
                LbArr_Name = new Label[row];
                for (int i = 0; i < row; i++)
                {
                    LbArr_Name[i] = new Label();
                    LbArr_Name[i].Size = new Size(this.int_name_width, this.int_cell_height);
                    // Rows start below the title strip (cell_height - 8), so with the defaults
                    // they sit at 16, 38, 60 and so on, level with the cells.
                    LbArr_Name[i].Location = new Point(0, this.int_cell_height - 8 + i * (this.int_cell_height - 2));
                    LbArr_Name[i].Anchor = AnchorStyles.Top | AnchorStyles.Left;
                    LbArr_Name[i].BackColor = Color.White;
                    LbArr_Name[i].Font = this.Ft_Control;
                    LbArr_Name[i].ForeColor = Color.Black;
                    LbArr_Name[i].Text = "";
                    LbArr_Name[i].TextAlign = ContentAlignment.MiddleLeft;
                    Pl_Name.Controls.Add(LbArr_Name[i]);
                    LbArr_Name[i].BringToFront();
                    LbArr_Name[i].Enabled = false;
                    LbArr_Name[i].MouseHover += new EventHandler(Lb_MouseHover);
                    LbArr_Name[i].MouseLeave += new EventHandler(Lb_MouseLeave);
                    LbArr_Name[i].Click += new EventHandler(Lb_Click);
                    LbArr_Name[i].MouseMove += new MouseEventHandler(Lb_MouseMove);
                }

                LbArr_Title_Value = new Label[column];
                CmbArr_Set = new newComboBox[row * column];

                for(int j = 0; j < column; j++)
                {
                    LbArr_Title_Value[j] = new Label();
                    LbArr_Title_Value[j].Size = new Size(this.int_cell_width, this.int_cell_height - 8);
                    LbArr_Title_Value[j].Location = new Point(j * (this.int_cell_width - 2), 0);
                    LbArr_Title_Value[j].Anchor = AnchorStyles.Top | AnchorStyles.Left;
                    LbArr_Title_Value[j].BackColor = Color.White;
                    LbArr_Title_Value[j].Font = new Font("Tahoma", 7);
                    LbArr_Title_Value[j].ForeColor = Color.Black;

                    if (this.Str_Type == "Module")
                    {
                        LbArr_Title_Value[j].Text = "Mod";
                    }
                    else if(this.Str_Type == "Lanes")
                    {
                        
                        // Titles count from 0 when isLaneZeroBased is true and from 1 otherwise.
                        // Any Type other than "Module" or "Lanes" leaves the title blank.
                        LbArr_Title_Value[j].Text = "Lane" + (isLaneZeroBased ? j.ToString() : (j+1).ToString());
                    }
                    LbArr_Title_Value[j].TextAlign = ContentAlignment.MiddleCenter;
                    Pl_Value.Controls.Add(LbArr_Title_Value[j]);

                    //*************** For register control *******************                    
                    for (int i = 0; i < row; i++)
                    {
                        CmbArr_Set[j + i * column] = new newComboBox();
                        CmbArr_Set[j + i * column].Size = new Size(this.int_cell_width - 4, this.int_cell_height);
                        CmbArr_Set[j + i * column].Font = this.Ft_Control;
                        // Cells start at the title's bottom, which is 16 with the defaults, and
                        // step down 22 pixels per row.
                        CmbArr_Set[j + i * column].Location = new Point(j * (this.int_cell_width - 2), LbArr_Title_Value[j].Bottom + i * (this.int_cell_height - 2));
                        CmbArr_Set[j + i * column].Anchor = AnchorStyles.Top | AnchorStyles.Left;
                        CmbArr_Set[j + i * column].DropDownStyle = ComboBoxStyle.DropDownList;
                        Pl_Value.Controls.Add(CmbArr_Set[j + i * column]);
                        CmbArr_Set[j + i * column].SelectionChangeCommitted += new EventHandler(Cmb_SelectionChangeCommitted);
                        // Stays disabled until LoadMonitorItems enables the active cells, so
                        // SelectionChangeCommitted comes only from cells whose Info has been
                        // filled.
                        CmbArr_Set[j + i * column].Enabled = false;
                    }
                }//End for
            }
        }

        void Lb_MouseMove(object sender, MouseEventArgs e)
        {
        }

        /// <summary>
        /// Items hold decimal text, so the selection is parsed as decimal and passed on as hex.
        /// Choosing "12" sends "c", which SetValue pads and writes as the byte 0x0C; the write
        /// result is dropped here.
        /// </summary>
        void Cmb_SelectionChangeCommitted(object sender, EventArgs e)
        {
            newComboBox tb = (newComboBox)sender;

            this.SetValue(tb.Info, Convert.ToString(Convert.ToInt32((tb.SelectedItem.ToString())), 16));
        }

        void Lb_Click(object sender, EventArgs e)
        {
            Label lb = (Label)sender;

            // The label's Name carries the row text built by LoadTooltip or by the I2C change
            // handler.
            tt.SetToolTip(lb, lb.Name);
        }

        void Lb_MouseLeave(object sender, EventArgs e)
        {
        }

        void Lb_MouseHover(object sender, EventArgs e)
        {
            Label lb = (Label)sender;

            tt.SetToolTip(lb, lb.Name);
        }

        /// <summary>
        /// Enables the name label and the first Active_Col_Num cells of each named row, and greys
        /// and disables the rest of that row. Nothing happens when there are more names than rows.
        /// </summary>
        private void LoadMonitorItems(string val_addr, string names, int row, int column)
        {
            string[] str_arr_split = new string[] { "," };
            string[] str_arr_addr = val_addr.Split(',');
            string[] str_arr_name = names.Trim().Split(str_arr_split, StringSplitOptions.RemoveEmptyEntries);
            // Columns in use equal address entries divided by names, rounded down, so 8 addresses
            // with 2 names give 4. Empty entries count here, because this split keeps them.
            this.Active_Col_Num = Convert.ToInt32(str_arr_addr.Length / str_arr_name.Length);

            if (str_arr_name.Length <= row)
            {
                for (int i = 0; i < row; i++)
                {
                    if (i < str_arr_name.Length)
                    {
                        this.LbArr_Name[i].Text = str_arr_name[i];
                        this.LbArr_Name[i].BackColor = Color.White;
                        this.LbArr_Name[i].Enabled = true;

                        for (int j = 0; j < column; j++)
                        {
                            if (j < this.Active_Col_Num)
                            {
                                this.CmbArr_Set[j + i * column].BackColor = Color.White;
                                this.CmbArr_Set[j + i * column].Enabled = true;
                            }
                            else
                            {
                                this.CmbArr_Set[j + i * column].BackColor = Color.Gainsboro;
                                this.CmbArr_Set[j + i * column].Enabled = false;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// For each enabled cell, builds its tooltip Name, its Info descriptor and its choice list
        /// from entry j * row + i of the parallel lists, then builds the row label texts. Every
        /// list needs an entry at the highest enabled index.
        /// </summary>
        private void LoadTooltip(string dev, string comm_frame, string val_addr, string format, string length, string msb, string lsb, string delay, int row, int column)
        {
            string[] str_arr_split = new string[] { "," };
            string[] str_arr_dev = dev.Split(',');
            string[] str_arr_comm_frame = comm_frame.Split(',');
            string[] str_arr_addr = val_addr.Split(str_arr_split, StringSplitOptions.RemoveEmptyEntries);
            string[] str_arr_format = format.Split(',');
            string[] str_arr_length = length.Split(',');
            string[] str_arr_msb = msb.Split(str_arr_split, StringSplitOptions.RemoveEmptyEntries);
            string[] str_arr_lsb = lsb.Split(str_arr_split, StringSplitOptions.RemoveEmptyEntries);
            string[] str_arr_delay = delay.Split(',');
            int arr_index = 0;

            if (row != 0)
            {
                for (int j = 0; j < column; j++)
                {
                    for (int i = 0; i < row; i++)
                    {
                        if (this.CmbArr_Set[j + i * column].Enabled == true)
                        {
                            // Table mode shows the per-cell device address; the I2C change handler
                            // later swaps in the control's address.
                            if (AddrType == "Table")
                                this.CmbArr_Set[j + i * column].Name = "i2c: " + str_arr_dev[arr_index] + ", addr: " + str_arr_addr[arr_index] + ", msb: " + str_arr_msb[arr_index] + ", lsb: " + str_arr_lsb[arr_index];
                            else
                            {
                                var temp1 = str_arr_addr[arr_index].Trim().Split('x')[1].Substring(0, 2);//Page
                                var temp2 = str_arr_addr[arr_index].Trim().Split('x')[1].Substring(2, 2);//Offset
                                this.CmbArr_Set[j + i * column].Name = "i2c: " + str_arr_dev[arr_index] + ", page: 0x" + temp1 + ", offset: 0x" + temp2 + ", msb: " + str_arr_msb[arr_index] + ", lsb: " + str_arr_lsb[arr_index];
                            }
                            // Info keeps eight fields in the order dev, comm frame, addr, format,
                            // length, MSB, LSB, delay. SetValue reads them by position, so both
                            // places must change together.
                            this.CmbArr_Set[j + i * column].Info = str_arr_dev[arr_index]
                                 + "," + str_arr_comm_frame[arr_index]
                                 + "," + str_arr_addr[arr_index]
                                 + "," + str_arr_format[arr_index]
                                 + "," + str_arr_length[arr_index]
                                 + "," + str_arr_msb[arr_index]
                                 + "," + str_arr_lsb[arr_index]
                                 + "," + str_arr_delay[arr_index];
                           
                            // Adds one choice per value of the bit field: MSB 3 and LSB 0 give 4
                            // bits and the choices "0" to "15". Item k stands for value k, which
                            // DisplayVal relies on when it selects by index.
                            for (int k = 0; k < Math.Pow(2, Convert.ToInt32(str_arr_msb[arr_index]) - Convert.ToInt32(str_arr_lsb[arr_index]) + 1); k++)
                            {
                                this.CmbArr_Set[j + i * column].Items.Add(k.ToString());
                            }
                            this.CmbArr_Set[j + i * column].SelectedIndex = 0;
                        }
                        arr_index = arr_index + 1;
                    }//End for i
                }//End for j

                for (int i = 0; i < row; i++)
                {
                    string temp = "";
                    for (int j = 0; j < column; j++)
                    {
                        if (this.CmbArr_Set[j + i * column].Enabled == true)
                        {
                            temp = temp + this.CmbArr_Set[j + i * column].Name + "\r\n";
                        }
                        else
                        {
                            temp = temp + "";
                        }
                    }
                    this.LbArr_Name[i].Name = temp;
                }
            }
        }

        /// <summary>
        /// Reads every active cell, row by row, and shows each value. It stops at the first result
        /// other than 1 and returns that result, or returns 0 when there are no rows or Str_Dev is
        /// empty.
        /// </summary>
        public int GetValue()
        {
            int int_result = 0;
             
             if (this.int_row_num != 0 && this.Str_Dev != "")
            {
                string[] str_arr_dev = this.Str_Dev.Split(',');
                string[] str_arr_comm_frame = this.Str_Comm_Frame.Split(',');
                string[] str_arr_addr = this.Str_Addr.Split(',');
                string[] str_arr_format = this.Str_DataFormat.Split(',');
                string[] str_arr_length = this.Str_DataLength.Split(',');
                string[] str_arr_msb = this.Str_MSB.Split(',');
                string[] str_arr_lsb = this.Str_LSB.Split(',');
                string[] str_arr_delay = this.Str_Delay.Split(',');

                for (int i = 0; i < this.int_row_num; i++)
                {
                     for (int j = 0; j < this.Active_Col_Num; j++)
                    {
                        // Entries are taken at j * rows + i, the same column-by-column order as
                        // LoadTooltip. When bl_use_global_i2c_addr is set, the control's I2C_Addr
                        // replaces the listed device address; bl_use_global_comm_frame does the
                        // same for the comm frame.
                        int int_i2c_addr = Convert.ToInt32(str_arr_dev[j * this.int_row_num + i], 16);
                        if (bl_use_global_i2c_addr == true) int_i2c_addr = this.I2C_Addr;

                        int int_comm_frame = Convert.ToInt32(str_arr_comm_frame[j * this.int_row_num + i], 16);
                        if (bl_use_global_comm_frame == true) int_comm_frame = this.Comm_Frame;


                        int int_addr = Convert.ToInt32(str_arr_addr[j * this.int_row_num + i], 16);
                        int int_format = Convert.ToInt32(str_arr_format[j * this.int_row_num + i]);
                        int int_length = Convert.ToInt32(str_arr_length[j * this.int_row_num + i]);
                        int int_msb = Convert.ToInt32(str_arr_msb[j * this.int_row_num + i]);
                        int int_bit_num = Convert.ToInt32(str_arr_msb[j * this.int_row_num + i]) - Convert.ToInt32(str_arr_lsb[j * this.int_row_num + i]) + 1;
                        int int_delay = Convert.ToInt32(str_arr_delay[j * this.int_row_num + i]);

                        //Targeted address size: Length * Format(BYTE)
                        this.ByteArr_Read_Value = new byte[int_format * int_length];

                        // The buffer is sized before the call so its length, format times length
                        // bytes, can be passed next to the out argument. Byte_Error is passed the
                        // same way and then handed to ErrorcodeControl.
                        int_result = Cls_edriver_mem_dll.Edriver_Mem_Read(int_i2c_addr, int_comm_frame, int_addr, int_length, int_format, int_msb, int_bit_num, int_delay,out ByteArr_Read_Value, ByteArr_Read_Value.Length, out Byte_Error, Byte_Error.Length);
                        base.ErrorcodeControl("Value", int_result, Byte_Error);

                        // Only a result of 1 shows the value and goes on to the next cell; any
                        // other result ends both loops.
                        if (int_result == 1)
                        {
                            this.DisplayVal(i, j);
                        }
                        else
                        {
                            break;
                        }
                    }

                    if (int_result != 1)
                        break;
                }
            }
            return int_result;
        }

        /// <summary>
        /// Decodes the bytes from the last read and selects the matching choice in the given cell.
        /// </summary>
        private void DisplayVal(int row, int column)
        {
            long int_val = 0;
          
            for (int i = 0; i < this.ByteArr_Read_Value.Length; i++)
            {
                // The bytes are combined with the first one as the most significant, the same
                // order SetValue writes. One byte of 7 gives 7, and {1, 2} gives 0x0102.
                int_val = (int_val << 8) | this.ByteArr_Read_Value[i];
            }
            // Indexes with the grid's full column count, matching the row-major layout built by
            // LoadMatrix.
            if (CmbArr_Set[row * this.int_col_num +column].Enabled == true)
            {
                // A value beyond the list clears the selection: a 2-bit cell has 4 choices, so a
                // read of 5 leaves nothing selected.
                if (int_val < CmbArr_Set[row * this.int_col_num + column].Items.Count)
                {
                    CmbArr_Set[row * this.int_col_num + column].SelectedIndex = (int)int_val;
                }
                else
                {
                    CmbArr_Set[row * this.int_col_num + column].SelectedItem = null;
                }
            }
        }

        /// <summary>
        /// Parses a cell's Info descriptor, turns the hex value into format times length bytes and
        /// writes them. It returns the write result after passing it to ErrorcodeControl.
        /// </summary>
        private int SetValue(string info, string value)
        {
            int int_result = 0;
            string[] str_arr_info = info.Split(',');
            string str_dev = str_arr_info[0].Trim();
            string str_comm_frame = str_arr_info[1].Trim();
            string str_addr = str_arr_info[2].Trim();
            string str_format = str_arr_info[3].Trim();
            string str_length = str_arr_info[4].Trim();
            string str_msb = str_arr_info[5].Trim();
            string str_lsb = str_arr_info[6].Trim();
            string str_delay = str_arr_info[7].Trim();

            int int_i2c_addr = Convert.ToInt32(str_dev, 16);
                if (bl_use_global_i2c_addr == true) int_i2c_addr = this.I2C_Addr;
            int int_addr = Convert.ToInt32(str_addr, 16);

            int int_comm_frame = Convert.ToInt32(str_comm_frame, 16);
            if (bl_use_global_comm_frame == true) int_comm_frame = this.Comm_Frame;

            int int_format = Convert.ToInt32(str_format);
            int int_length = Convert.ToInt32(str_length);
            int int_msb = Convert.ToInt32(str_msb);

            int int_bit_num = Convert.ToInt32(str_msb) - Convert.ToInt32(str_lsb) + 1;
            int int_delay = Convert.ToInt32(str_delay);

            this.ByteArr_Write_Value = new byte[int_format * int_length];
            // Padded to two hex digits per byte, so with format 2 and length 1, "1a3" becomes
            // "01a3" and then the bytes 0x01 and 0xA3, most significant first.
            value = value.PadLeft(2 * int_format * int_length, '0');

            for (int i = 0; i < this.ByteArr_Write_Value.Length; i++)
            {
                this.ByteArr_Write_Value[i] = Convert.ToByte(Convert.ToInt32(value.Substring(2 * i, 2), 16));
            }

            int_result = Cls_edriver_mem_dll.Edriver_Mem_Write(int_i2c_addr, int_comm_frame, int_addr, int_length, int_format, int_msb, int_bit_num, int_delay,ByteArr_Write_Value, out Byte_Error, Byte_Error.Length);
            base.ErrorcodeControl("Value", int_result, Byte_Error);

            return int_result;
        }
    }

    /// <summary>
    /// A ComboBox that carries a cell's comma-separated descriptor in Info. LoadTooltip sets it and
    /// the selection handler passes it to SetValue.
    /// </summary>
    public class newComboBox : ComboBox
    {
        string str_info = "";

        public string Info
        {
            get
            {
                return this.str_info;
            }
            set
            {
                this.str_info = value;
            }
        }
    }
}
