/*
 * Shows monitored readings as a grid of labels: a name per row, a value cell per lane or module
 * column, and four threshold cells per row, each grid in a scrolling panel below a header strip.
 * On first Load the panels are sized, LoadMatrix builds the labels, LoadMonitorItems enables the
 * configured cells and LoadTooltip stores address text in each label's Name for hover display.
 * GetDOM reads each row's thresholds, then its values, through Cls_edriver_msa_dll, and DisplayTh
 * and DisplayVal write the replies and color each value by its threshold band. Configuration lists
 * are comma-separated and indexed by row, and the label arrays exist only after Load.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using TWControl;
using eDriver_IO;

namespace DOM
{
    /// <summary>
    /// Lays out three grids side by side that scroll together: the name column at the left, the
    /// value matrix in the middle and the threshold matrix at the right. Lb_Title_Name, the column
    /// headers in Pl_Title_Value and the threshold title labels form the strip across the top.
    /// </summary>
    public class DOM_new : TWControl.TWControl
    {
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// The four threshold titles in column order. Its Length sets how many threshold cells each
        /// row has, and the same position indexes ClrArr_Th_Brg, so the two arrays must stay the
        /// same length; the value-coloring code also hardcodes four per row as row * 4.
        /// </summary>
        private string[] StrArr_Title_Th = {"L-Alrm","L-Wrn","H-Wrn","H-Alrm"};
        /// <summary>
        /// One label per matrix row in Pl_Name; its Name later holds the joined address text of the
        /// row's enabled value cells.
        /// </summary>
        private Label[] LbArr_Name;
        private Label[] LbArr_Title_Th;
        /// <summary>
        /// Threshold cells, row-major with four per row: the cell for row r and title i sits at r *
        /// 4 + i, so row 2's H-Wrn is index 10.
        /// </summary>
        private Label[] LbArr_Th;
        /// <summary>
        /// Column headers in Pl_Title_Value, one per value column, reading Mod or LaneN.
        /// </summary>
        private Label[] LbArr_Title_Value;
        /// <summary>
        /// Value cells, row-major by the column count LoadMatrix received: row r, column c sits at
        /// c + r * column. With 12 columns, row 1 column 3 is index 15.
        /// </summary>
        private Label[] LbArr_Value;
        /// <summary>
        /// Pl_Name holds the names, Pl_Th the thresholds, Pl_Title_Value the column headers and
        /// Pl_Value the values; Pl_Value's scroll position drives the other three.
        /// </summary>
        private Panel Pl_Name = new Panel();
        private Panel Pl_Th = new Panel();
        private Panel Pl_Title_Value = new Panel();
        private Panel Pl_Value = new Panel();
        private Label Lb_Title_Name = new Label();

        /// <summary>
        /// Set for each row by GetValue to whether that row's attribute contains MSA_HEX, then read
        /// by DisplayVal; true makes DisplayVal show the reply upper-cased without threshold
        /// coloring.
        /// </summary>
        public bool Bl_IsHex;
        /// <summary>
        /// Only "Module" and "Lanes" give header text in LoadMatrix; "Module" also narrows
        /// Pl_Title_Value and Pl_Value by leaving out the 18-pixel allowance.
        /// </summary>
        public string Str_Type = "Lanes";
        /// <summary>
        /// With "Auto" the control size is computed from the cell sizes and initial counts in
        /// DOM_new_Load; any other value uses Size_Control.
        /// </summary>
        public string Str_SizeMode = "Auto";
       public Size Size_Control = new Size(832, 300);
        /// <summary>
        /// Font given to every label the control creates.
        /// </summary>
        public Font Ft_Control = new System.Drawing.Font("Tahoma", 8F);
        
        /// <summary>
        /// Visible rows and columns the panels are sized for. If fewer rows are configured,
        /// LoadMatrix still builds int_init_row_num rows, leaving the extras blank and disabled.
        /// </summary>
        private int int_init_row_num = 8;
        private int int_init_col_num = 12;
        /// <summary>
        /// Number of configured rows, recomputed from DOM_Name; it drives the per-row loops in the
        /// read and address code.
        /// </summary>
        private int int_row_num = 3;
        /// <summary>
        /// Number of value columns LoadMatrix creates per row.
        /// </summary>
        private int int_col_num = 12;
        /// <summary>
        /// Columns per row that GetValue reads; LoadMonitorItems overwrites it with the
        /// value-address count divided by the row count.
        /// </summary>
        private int int_active_col_num = 4;

        /// <summary>
        /// Backing field for AddrType. "Table" keeps addresses as given; any other value parses
        /// each address as a two-character page followed by a two-character offset.
        /// </summary>
        private string str_addr_type = "Table";
        /// <summary>
        /// Comma-separated row names; the number of non-empty entries becomes int_row_num, so the
        /// default gives three rows.
        /// </summary>
        public string Str_DOM_Name = "RX_Pwr,TX_Bias,TX_Pwr";
        /// <summary>
        /// Comma-separated lists: Str_DOM_Attrib has one attribute per row, Str_DOM_Dev one
        /// hexadecimal device address per row, Str_DOM_Comm_Frame one hexadecimal frame value per
        /// row, Str_DOM_TH_Addr four threshold addresses per row in row order, and Str_DOM_Val_Addr
        /// the value addresses in column-major order, so row r and column c use entry c * rows + r.
        /// </summary>
        public string Str_DOM_Attrib = "";
        public string Str_DOM_Dev = "";
        public string Str_DOM_Comm_Frame = "";
        public string Str_DOM_TH_Addr = "";
        public string Str_DOM_Val_Addr = "";
        /// <summary>
        /// Cell size in pixels. Neighbouring cells are placed int_cell_width - 2 and
        /// int_cell_height - 2 apart, so with the defaults a 50-pixel cell steps 48 pixels and
        /// adjacent single-line borders overlap.
        /// </summary>
        public int int_cell_height = 18;
        public int int_cell_width = 50;
        /// <summary>
        /// Width of the name column and its header.
        /// </summary>
        public int int_name_width = 95;
        /// <summary>
        /// Background per threshold title, in StrArr_Title_Th order; a value cell in a warning or
        /// alarm band copies the matching threshold cell's colors.
        /// </summary>
        private Color[] ClrArr_Th_Brg = { Color.MidnightBlue, Color.DodgerBlue, Color.FromArgb(255, 192, 128), Color.FromArgb(255, 138, 128) };
        /// <summary>
        /// Text colors chosen by title index / 2: titles 0 and 1 get White, titles 2 and 3 get
        /// Black.
        /// </summary>
        private Color[] ClrArr_Th_Txt = { Color.White, Color.Black };

        /// <summary>
        /// Reply buffers filled by the driver calls in GetTh and GetValue and decoded by DisplayTh
        /// and DisplayVal right after each call, one row at a time.
        /// </summary>
        private byte[] ByteArry_Read_Th;
        private byte[] ByteArry_Read_Value;

        /// <summary>
        /// Lets DOM_new_Load build the layout only once; later Load events do nothing.
        /// </summary>
        private bool bl_first_load = true;

        /// <summary>
        /// Chooses the lane header numbering: true gives Lane0, Lane1, and so on; false gives
        /// Lane1, Lane2, and so on.
        /// </summary>
        public bool isLaneZeroBased = true;


        /// <summary>
        /// Sets up painting and hooks the handlers; the panels and labels themselves are created
        /// later, in DOM_new_Load, after the public configuration has been assigned.
        /// </summary>
        public DOM_new()
        {
            InitializeComponent();
            
            // User painting with optimized double buffering, redrawing on every resize.
            SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.Selectable
                | ControlStyles.SupportsTransparentBackColor | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer
                , true);
            
            this.Disposed += new EventHandler(DOM_new_Disposed);

            // When the inherited I2C address changes, DOM_new_I2CChanged rewrites each enabled
            // cell's address text with the new address.
            this.I2CChanged += new I2CAddrChangedEvent(DOM_new_I2CChanged);
        }

        /// <summary>
        /// Rebuilds the Name text of threshold cells, value cells and row labels using I2C_Addr
        /// instead of the per-row Str_DOM_Dev entries that LoadTooltip used. It indexes LbArr_Th,
        /// LbArr_Value and LbArr_Name, so the control must already have loaded, and it reads four
        /// threshold addresses per configured row and one value address per cell, so shorter lists
        /// throw IndexOutOfRangeException.
        /// </summary>
        private void DOM_new_I2CChanged()
        {
            // Formats the address as uppercase hexadecimal with a 0x prefix: 160 becomes "a0" from
            // Convert.ToString, then "0xA0".
            string i2c_addr = "0x" + Convert.ToString(I2C_Addr, 16).ToUpper();

            // Empty entries are dropped, so a doubled comma does not take an address slot.
            string[] Str_DOM_TH_Addr_Arr = Str_DOM_TH_Addr.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
            string[] Str_DOM_Val_Addr_Arr = Str_DOM_Val_Addr.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);

            string dom_addr_page;
            string dom_addr_offset;

            if ((Str_DOM_TH_Addr_Arr.Length / 5) <= int_row_num)
            {
                int total_count = 0;
                for (int j = 0; j < int_row_num; j++)
                {
                    for (int i = 0; i < StrArr_Title_Th.Length; i++)
                    {
                        // total_count advances for every threshold cell, so each cell stays
                        // matched to its own address slot, as in LoadTooltip.
                        if (LbArr_Th[i + j * StrArr_Title_Th.Length].Enabled)
                        {
                            // Only enabled cells are renamed. LoadTooltip disabled the cells whose
                            // address was "non" and LoadMatrix left rows past the named ones
                            // disabled, so in table mode Enabled plays the role of the "non" test.
                            if (AddrType == "Table")
                            {
                                LbArr_Th[i + j * StrArr_Title_Th.Length].Name = "i2c: " + i2c_addr + ", addr: " + Str_DOM_TH_Addr_Arr[total_count].Trim();
                            }
                            else
                            {
                                // The "non" test compares the trimmed text, so a padded " non"
                                // does not reach the page parse.
                                if (Str_DOM_TH_Addr_Arr[total_count].Trim() != "non")
                                {
                                    // Page/offset form takes the text after the first 'x' and
                                    // splits its first four characters: "0x1234" gives page "12"
                                    // and offset "34". An address with no 'x' or fewer than four
                                    // characters after it throws.
                                    dom_addr_page = Str_DOM_TH_Addr_Arr[total_count].Split('x')[1].Substring(0, 2);
                                    dom_addr_offset = Str_DOM_TH_Addr_Arr[total_count].Split('x')[1].Substring(2, 2);

                                    LbArr_Th[i + j * StrArr_Title_Th.Length].Name = "i2c: " + i2c_addr + ", page: 0x" + dom_addr_page + ", offset: 0x" + dom_addr_offset;
                                }
                            }

                        }

                        total_count++;
                    }
                }

                // Value addresses are consumed column by column, rows inner, matching the
                // column-major order of Str_DOM_Val_Addr; count advances for disabled cells too,
                // so each cell keeps its own slot. With 3 rows, column 1 row 2 uses entry 1 * 3 +
                // 2 = 5.
                int count = 0;
                for (int j = 0; j < int_col_num; j++)
                {
                    for (int i = 0; i < int_row_num; i++)
                    {
                        if (LbArr_Value[j + i * int_col_num].Enabled)
                        {
                            if (str_addr_type == "Table")
                            {
                                LbArr_Value[j + i * int_col_num].Name = "i2c: " + i2c_addr + ", addr: " + Str_DOM_Val_Addr_Arr[count];
                            }
                            else
                            {
                                dom_addr_page = Str_DOM_Val_Addr_Arr[count].Split('x')[1].Substring(0, 2);
                                dom_addr_offset = Str_DOM_Val_Addr_Arr[count].Split('x')[1].Substring(2, 2);

                                LbArr_Value[j + i * int_col_num].Name = "i2c: " + i2c_addr + ", page: 0x" + dom_addr_page + ", offset: 0x" + dom_addr_offset;
                            }
                        }

                        count++;
                    }
                }

                // Each row label's Name becomes the enabled value cells' text joined with CRLF, so
                // hovering a row name lists all the addresses read for that row.
                string Str_DOM_Val_Addr_Whole = "";
                for (int j = 0; j < int_row_num; j++)
                {
                    for (int i = 0; i < int_col_num; i++)
                    {
                        if (LbArr_Value[i + j * int_col_num].Enabled)
                        {
                            Str_DOM_Val_Addr_Whole = Str_DOM_Val_Addr_Whole + LbArr_Value[i + j * int_col_num].Name + "\r\n";
                        }
                        else
                        {
                            Str_DOM_Val_Addr_Whole = (Str_DOM_Val_Addr_Whole == null) ? "" : Str_DOM_Val_Addr_Whole;
                        }
                    }
                    // Removes the trailing line break: "a\r\nb\r\n" becomes "a\r\nb\r" after the
                    // first TrimEnd and "a\r\nb" after the second.
                    LbArr_Name[j].Name = Str_DOM_Val_Addr_Whole.TrimEnd('\n').TrimEnd('\r');
                    Str_DOM_Val_Addr_Whole = "";
                }
            }
        }

        private void DOM_new_Disposed(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Address notation for Str_DOM_TH_Addr and Str_DOM_Val_Addr, stored in str_addr_type;
        /// comparisons are exact and case-sensitive, so only "Table" selects plain addresses.
        /// </summary>
        [Browsable(true), CategoryAttribute("PreEmp_Amp"), DescriptionAttribute("AddrType: TableOffset or Page:Offset ")]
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
         #region DOM_new
         /// <summary>
         /// Header style for the value columns. Setting "Module" also forces int_init_col_num to 1;
         /// setting another value afterwards leaves it at 1.
         /// </summary>
         [Browsable(true)]
         [Category("DOM_new"),
         Description("Type: Module or Lanes")]
         public string DOM_Type
         {
             get
             {
                 return Str_Type;
             }
             set
             {
                 Str_Type = value;
                 if (Str_Type == "Module")
                 {
                     int_init_col_num = 1;
                 }
             }
         }

         /// <summary>
         /// Row names; assigning a non-empty list also sets int_row_num, while assigning "" keeps
         /// the previous row count.
         /// </summary>
         [Browsable(true)]
         [Category("DOM_new"),
         Description("Name")]
         public string DOM_Name
         {
             get
             {
                 return Str_DOM_Name;
             }
             set
             {
                 Str_DOM_Name = value;
                 // Counts non-empty comma entries: "RX_Pwr,,TX_Pwr" gives 2.
                 if(Str_DOM_Name != "")
                    int_row_num = Str_DOM_Name.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Length;
             }
         }

        /// <summary>
        /// Rows the panels are sized for and the minimum rows LoadMatrix builds; it only takes
        /// effect if set before the first Load.
        /// </summary>
        [Browsable(true),
        Category("DOM_new"),
        Description("Init Row Num")]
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

        /// <summary>
        /// Columns the value panel is sized for; comparing Col_Num with it decides whether the
        /// threshold side anchors to the right.
        /// </summary>
        [Browsable(true),
        Category("DOM_new"),
        Description("Init Column Num")]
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
        /// Configured row count; DOM_Name recomputes it from the names whenever they are non-empty,
        /// including at first Load.
        /// </summary>
        [Browsable(true),
        Category("DOM_new"),
        Description("Row Num")]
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

        /// <summary>
        /// Value columns created per row and the row stride of LbArr_Value.
        /// </summary>
        [Browsable(true),
        Category("DOM_new"),
        Description("Column Num")]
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
        /// Columns read per row by GetValue; replaced at load by LoadMonitorItems whenever both
        /// address lists are set.
        /// </summary>
        [Browsable(true),
        Category("DOM_new"),
        Description("Active Column Num")]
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
        #endregion

        /// <summary>
        /// Builds the whole layout on the first Load only. Order matters: Lb_Title_Name is placed
        /// first because the other panels are positioned from its edges, Pl_Value before Pl_Th
        /// because Pl_Th starts at Pl_Value.Right, and LoadMatrix before LoadMonitorItems and
        /// LoadTooltip because those fill the labels it creates.
        /// </summary>
        private void DOM_new_Load(object sender, EventArgs e)
        {
            if (bl_first_load)
            {
                // Reassigns the name list to itself so the DOM_Name setter recomputes int_row_num
                // even when Str_DOM_Name was set directly through the public field.
                DOM_Name = Str_DOM_Name;

                if (Str_SizeMode == "Auto")
                {
                    // Width is the name column plus (cell width - 2) per visible value and
                    // threshold column, plus 2 and 18; height is the header plus (cell height - 2)
                    // per visible row, plus 2 and 18. With the defaults: 95 + 48 * (12 + 4) + 20 =
                    // 883 by 18 + 16 * 8 + 20 = 166.
                    this.Size = new Size(int_name_width + (int_cell_width - 2) * (int_init_col_num + StrArr_Title_Th.Length) + 2 + 18,
                                         int_cell_height + int_init_row_num * (int_cell_height - 2) + 2 + 18);
                }
                else
                {
                    this.Size = Size_Control;
                }

                this.BackColor = Color.White;
                
                #region Load_Name
                Lb_Title_Name.Size = new System.Drawing.Size(int_name_width, int_cell_height);
                Lb_Title_Name.Location = new System.Drawing.Point(0, 0);
                Lb_Title_Name.Anchor = AnchorStyles.Top | AnchorStyles.Left;
                Lb_Title_Name.BackColor = Color.Gainsboro;
                Lb_Title_Name.Font = Ft_Control;
                Lb_Title_Name.ForeColor = Color.Black;
                Lb_Title_Name.Text = "Name";
                Lb_Title_Name.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
                this.Controls.Add(Lb_Title_Name);

                // The name panel is 18 pixels wider than its labels and exactly as tall as the
                // stacked rows: 16 * 8 + 2 = 130 with the defaults.
                Pl_Name.Size = new Size((int_name_width) + 18, (int_cell_height - 2) * int_init_row_num + 2);
                Pl_Name.AutoScroll = true;
                Pl_Name.Location = new System.Drawing.Point(0, Lb_Title_Name.Bottom);
                Pl_Name.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
                Pl_Name.BackColor = Color.White;
                this.Controls.Add(Pl_Name);

                Pl_Name.Scroll += new ScrollEventHandler(Pl_Name_Scroll);
                #endregion

                #region Load_Value_Title
                // In module mode the header panel gets no extra 18 pixels, so it is exactly as
                // wide as its columns; in lane mode it is 18 wider.
                if (Str_Type == "Module")
                {
                    Pl_Title_Value.Size = new Size((int_cell_width - 2) * int_init_col_num + 2, int_cell_height + 18 );
                }
                else
                {
                    Pl_Title_Value.Size = new Size((int_cell_width - 2) * int_init_col_num + 18 + 2, int_cell_height + 18);
                }

                Pl_Title_Value.AutoScroll = true;
                // Shifted 2 pixels left so the header panel overlaps the name header's right
                // border, as the cells overlap each other.
                Pl_Title_Value.Location = new System.Drawing.Point(Lb_Title_Name.Right - 2, Lb_Title_Name.Top);
                Pl_Title_Value.BackColor = Color.White;
                this.Controls.Add(Pl_Title_Value);

                Pl_Title_Value.Scroll += new ScrollEventHandler(Pl_Title_Value_Scroll);
                #endregion

                #region Load_Value
                // When there are more columns than fit (int_col_num > int_init_col_num) the value
                // panel is 18 pixels taller, and in module mode the header panel also anchors
                // right so it stretches with the control.
                if (Str_Type == "Module")
                {
                    if (int_col_num <= int_init_col_num)
                    {
                        Pl_Title_Value.Anchor = AnchorStyles.Top | AnchorStyles.Left;
                        Pl_Value.Size = new Size((int_cell_width - 2) * int_init_col_num + 2, (int_cell_height - 2) * int_init_row_num + 2);
                    }
                    else if (int_col_num > int_init_col_num)
                    {
                        Pl_Title_Value.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
                        Pl_Value.Size = new Size((int_cell_width - 2) * int_init_col_num + 2, (int_cell_height - 2) * int_init_row_num + 18 + 2);
                    }
                }
                else
                {
                    if (int_col_num <= int_init_col_num)
                    {
                        Pl_Value.Size = new Size((int_cell_width - 2) * int_init_col_num + 2 + 18, (int_cell_height - 2) * int_init_row_num + 2);
                    }
                    else if (int_col_num > int_init_col_num)
                    {
                        Pl_Value.Size = new Size((int_cell_width - 2) * int_init_col_num + 2 + 18, (int_cell_height - 2) * int_init_row_num + 2 + 18);
                    }
                }

                Pl_Value.AutoScroll = true;
                // Placed under the header panel's left edge and below the name header, so value
                // columns line up with their headers.
                Pl_Value.Location = new System.Drawing.Point(Pl_Title_Value.Left, Lb_Title_Name.Bottom);
                Pl_Value.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
                Pl_Value.BackColor = Color.White;
                this.Controls.Add(Pl_Value);
                // Pl_Title_Value is cell height + 18 tall but Pl_Value starts one cell height
                // down, so they overlap by 18 pixels; BringToFront puts the value panel on top
                // there.
                Pl_Value.BringToFront();

                Pl_Value.Scroll += new ScrollEventHandler(Pl_Value_Scroll);
                #endregion

                #region Load_Threshold_Title
                LbArr_Title_Th = new Label[StrArr_Title_Th.Length];
                for (int i = 0; i < StrArr_Title_Th.Length; i++)
                {
                    LbArr_Title_Th[i] = new Label();
                    LbArr_Title_Th[i].Size = new System.Drawing.Size(int_cell_width, int_cell_height);
                    // Threshold titles sit directly on the control, starting at the header panel's
                    // right edge and stepping cell width - 2 pixels.
                    LbArr_Title_Th[i].Location = new System.Drawing.Point(Pl_Title_Value.Right + i * (int_cell_width - 2), 0);

                    // When columns overflow, titles anchor right so they stay with the
                    // right-anchored threshold panel as the control resizes.
                    if (int_col_num <= int_init_col_num)
                    {
                        LbArr_Title_Th[i].Anchor = AnchorStyles.Top | AnchorStyles.Left;
                    }
                    else
                    {
                        LbArr_Title_Th[i].Anchor = AnchorStyles.Top | AnchorStyles.Right;
                    }

                    LbArr_Title_Th[i].BackColor = Color.Gainsboro;
                    LbArr_Title_Th[i].Font = Ft_Control;
                    LbArr_Title_Th[i].ForeColor = Color.Black;
                    LbArr_Title_Th[i].Text = StrArr_Title_Th[i].Trim();
                    LbArr_Title_Th[i].TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
                    this.Controls.Add(LbArr_Title_Th[i]);
                }
                #endregion

                #region Load_Threshold
                // Sized for all four threshold columns plus 18 pixels, and as tall as the visible
                // rows.
                Pl_Th.Size = new Size((int_cell_width - 2) * StrArr_Title_Th.Length + 2 + 18, (int_cell_height - 2) * int_init_row_num + 2);
                Pl_Th.AutoScroll = true;
                Pl_Th.Location = new System.Drawing.Point(Pl_Value.Right, Lb_Title_Name.Bottom);
                if (int_col_num <= int_init_col_num)
                {
                    Pl_Th.Anchor = AnchorStyles.Top | AnchorStyles.Left;
                }
                else
                {
                    Pl_Th.Anchor = AnchorStyles.Top | AnchorStyles.Right;
                }
                Pl_Th.BackColor = Color.White;
                this.Controls.Add(Pl_Th);
                Pl_Th.BringToFront();

                Pl_Th.Scroll += new ScrollEventHandler(Pl_Th_Scroll);
                #endregion

                // Builds at least int_init_row_num rows so the visible area is filled: with 3
                // configured rows and 8 initial rows, 8 rows of labels are created and rows 3 to 7
                // stay blank and disabled.
                if (int_row_num <= int_init_row_num)
                {
                    LoadMatrix(int_init_row_num, int_col_num);
                }
                else if (int_row_num > int_init_row_num)
                {
                    LoadMatrix(int_row_num, int_col_num);
                }
 
                // Cells are enabled and given address text only when both address lists are set;
                // otherwise every cell stays disabled and blank. Both calls get int_row_num, not
                // the built row count, so padding rows are left alone.
                if (Str_DOM_TH_Addr != "" && Str_DOM_Val_Addr != "")
                {
                    LoadMonitorItems(Str_DOM_Val_Addr, Str_DOM_Name, int_row_num, int_col_num);
                    LoadTooltip(Str_DOM_Dev, Str_DOM_TH_Addr, Str_DOM_Val_Addr, int_row_num, int_col_num);
                }

                // The control itself anchors right when columns overflow, matching the threshold
                // panel and titles.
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

 
        /// <summary>
        /// Pins Pl_Th's vertical position to Pl_Value's. Because it also handles Pl_Th's own Scroll
        /// event, scrolling the threshold panel directly is put back to the value panel's position,
        /// leaving Pl_Value as the single source of position.
        /// </summary>
        private void Pl_Th_Scroll(object sender, ScrollEventArgs e)
        {
            Pl_Th.VerticalScroll.Value = Pl_Value.VerticalScroll.Value;
        }

        /// <summary>
        /// Same rule horizontally for the header panel, so headers stay aligned with the value
        /// columns beneath them.
        /// </summary>
        private void Pl_Title_Value_Scroll(object sender, ScrollEventArgs e)
        {
            Pl_Title_Value.HorizontalScroll.Value = Pl_Value.HorizontalScroll.Value;
        }

        /// <summary>
        /// Forwards a value-panel scroll: vertical movement to the name and threshold panels,
        /// horizontal movement to the header panel.
        /// </summary>
        private void Pl_Value_Scroll(object sender, ScrollEventArgs e)
        {
            if (e.ScrollOrientation == ScrollOrientation.VerticalScroll)
            {
                Pl_Name_Scroll(Pl_Name, e);
                Pl_Th_Scroll(Pl_Th, e);
            }
            else
            {
                Pl_Title_Value_Scroll(Pl_Title_Value, e);
            }
        }

        /// <summary>
        /// Keeps the name column at the value panel's vertical position, whether triggered by its
        /// own Scroll event or forwarded from Pl_Value_Scroll.
        /// </summary>
        private void Pl_Name_Scroll(object sender, ScrollEventArgs e)
        {
            Pl_Name.VerticalScroll.Value = Pl_Value.VerticalScroll.Value;
        }
        
        /// <summary>
        /// Creates labels for a row by column grid: per row a name label and four threshold labels,
        /// then per column a header and one value label per row. Every cell starts blank and
        /// disabled; LoadMonitorItems and LoadTooltip enable the configured ones. Nothing is built
        /// if either count is zero, leaving the arrays null for the later code that indexes them.
        /// </summary>
        private void LoadMatrix(int row, int column)
        {
            if ((row != 0) && (column != 0))
            {
                LbArr_Name = new Label[row];
                LbArr_Th = new Label[(row * StrArr_Title_Th.Length)];

                for (int j = 0; j < row; j++)
                {
                    LbArr_Name[j] = new Label();
                    LbArr_Name[j].Size = new System.Drawing.Size(int_name_width, int_cell_height);
                    // Rows step cell height - 2 pixels, 16 with the defaults, so row 3 starts at y
                    // = 48.
                    LbArr_Name[j].Location = new System.Drawing.Point(0, j * (int_cell_height - 2));
                    LbArr_Name[j].Anchor = AnchorStyles.Top | AnchorStyles.Left;
                    LbArr_Name[j].BackColor = Color.White;
                    LbArr_Name[j].Font = Ft_Control;
                    LbArr_Name[j].ForeColor = Color.Black;
                    LbArr_Name[j].Text = "";
                    LbArr_Name[j].TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
                    LbArr_Name[j].BorderStyle = BorderStyle.FixedSingle;
                    Pl_Name.Controls.Add(LbArr_Name[j]);
                    LbArr_Name[j].BringToFront();
                    LbArr_Name[j].Enabled = false;
                    // Name and threshold labels show their Name text through the hover and click
                    // handlers; value labels get no such handlers.
                    LbArr_Name[j].MouseHover += new EventHandler(Lb_MouseHover);
                    LbArr_Name[j].MouseLeave += new EventHandler(Lb_MouseLeave);
                    LbArr_Name[j].Click += new EventHandler(Lb_Click);
                    LbArr_Name[j].MouseMove += new MouseEventHandler(Lb_MouseMove);
                    

                    // Initiall enabled is false, when load config file will change it into true
                    for (int i = 0; i < StrArr_Title_Th.Length; i++)
                    {
                        LbArr_Th[(j * StrArr_Title_Th.Length) + i] = new Label();
                        LbArr_Th[(j * StrArr_Title_Th.Length) + i].Size = new System.Drawing.Size(int_cell_width, int_cell_height);
                        LbArr_Th[(j * StrArr_Title_Th.Length) + i].Location = new System.Drawing.Point(i  * (int_cell_width - 2), j * (int_cell_height - 2));
                        LbArr_Th[(j * StrArr_Title_Th.Length) + i].BackColor = ClrArr_Th_Brg[i];
                        LbArr_Th[(j * StrArr_Title_Th.Length) + i].Font = Ft_Control;
                        LbArr_Th[(j * StrArr_Title_Th.Length) + i].ForeColor = ClrArr_Th_Txt[i/2];
                        LbArr_Th[(j * StrArr_Title_Th.Length) + i].Text = "";
                        LbArr_Th[(j * StrArr_Title_Th.Length) + i].TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
                        LbArr_Th[(j * StrArr_Title_Th.Length) + i].BorderStyle = BorderStyle.FixedSingle;
                        Pl_Th.Controls.Add(LbArr_Th[(j * StrArr_Title_Th.Length) + i]);
                        LbArr_Th[(j * StrArr_Title_Th.Length) + i].BringToFront();
                        LbArr_Th[(j * StrArr_Title_Th.Length) + i].Enabled = false;
                        LbArr_Th[(j * StrArr_Title_Th.Length) + i].MouseHover += new EventHandler(Lb_MouseHover);
                        LbArr_Th[(j * StrArr_Title_Th.Length) + i].MouseLeave += new EventHandler(Lb_MouseLeave);
                        LbArr_Th[(j * StrArr_Title_Th.Length) + i].Click += new EventHandler(Lb_Click);
                        LbArr_Th[(j * StrArr_Title_Th.Length) + i].MouseMove += new MouseEventHandler(Lb_MouseMove);
                    }
                }

                LbArr_Title_Value = new Label[(column)];
                // Sized by the column argument, while DisplayVal indexes with int_col_num as the
                // row stride; the two agree because DOM_new_Load passes int_col_num.
                LbArr_Value = new Label[(row * column)];

                for (int x = 0; x < column; x++)
                {
                    LbArr_Title_Value[x] = new Label();
                    LbArr_Title_Value[x].Size = new System.Drawing.Size(int_cell_width, int_cell_height);
                    LbArr_Title_Value[x].Location = new System.Drawing.Point(x * (int_cell_width - 2), 0);
                    LbArr_Title_Value[x].Anchor = AnchorStyles.Top | AnchorStyles.Left;
                    LbArr_Title_Value[x].BackColor = System.Drawing.Color.Gainsboro;
                    LbArr_Title_Value[x].Font = Ft_Control;
                    LbArr_Title_Value[x].ForeColor = System.Drawing.Color.Black;
                    if (Str_Type == "Module")
                    {
                        LbArr_Title_Value[x].Text = "Mod";
                    }
                    else if (Str_Type == "Lanes")
                    {
                        // Lane headers count from 0 or 1 depending on isLaneZeroBased: column 2
                        // reads Lane2 or Lane3. Any Str_Type other than Module or Lanes leaves the
                        // header text empty.
                        LbArr_Title_Value[x].Text = "Lane"+ (isLaneZeroBased ? x.ToString() : (x+1).ToString());
                    }
                    LbArr_Title_Value[x].TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
                    Pl_Title_Value.Controls.Add(LbArr_Title_Value[x]);

                    for (int y = 0; y < row; y++)
                    {
                        LbArr_Value[x + (y * column)] = new Label();
                        LbArr_Value[x + (y * column)].Size = new System.Drawing.Size(int_cell_width, int_cell_height);
                        LbArr_Value[x + (y * column)].Font = Ft_Control;
                        // Value cells are placed by column and row inside Pl_Value, so they scroll
                        // with it.
                        LbArr_Value[x + (y * column)].Location = new System.Drawing.Point(x * (int_cell_width - 2), y * (int_cell_height - 2));
                        LbArr_Value[x + (y * column)].Anchor = AnchorStyles.Top | AnchorStyles.Left;
                        LbArr_Value[x + (y * column)].Text = "";
                        LbArr_Value[x + (y * column)].TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
                        LbArr_Value[x + (y * column)].BorderStyle = BorderStyle.FixedSingle;
                        Pl_Value.Controls.Add(LbArr_Value[x + (y * column)]);
                        LbArr_Value[x + (y * column)].BringToFront();
                        LbArr_Value[x + (y * column)].Enabled = false;
                    }
                }
            }
        }

    
        private void Lb_MouseMove(object sender, MouseEventArgs e)
        {
        }

        /// <summary>
        /// Click and hover both pass the label's Name text to tt.SetToolTip; leaving the label sets
        /// it to an empty string.
        /// </summary>
        private void Lb_Click(object sender, EventArgs e)
        {
            Label LB = (Label)sender;
            tt.SetToolTip(LB, LB.Name);
        }

        private void Lb_MouseLeave(object sender, EventArgs e)
        {
            Label LB = (Label)sender;
            tt.SetToolTip(LB, "");
        }

        private void Lb_MouseHover(object sender, EventArgs e)
        {
            Label LB = (Label)sender;
            tt.SetToolTip(LB, LB.Name);
        }

        /// <summary>
        /// Enables the configured part of the grid: for each named row, the name label, the first
        /// Active_Col_Num value cells with text DATA, and all four threshold cells with placeholder
        /// -000.00; the remaining value cells in that row turn grey and disabled. If there are more
        /// names than built rows nothing is changed.
        /// </summary>
        private void LoadMonitorItems(string val_addr, string names, int row, int column)
        {
            string[] Str_Column_Arr;
            string[] Str_Column_Arr_Newer;
            string[] Str_Row_Arr;

            Str_Column_Arr = new string[1];
            Str_Column_Arr[0] = ",";

            // Split without dropping empty entries, so every comma counts toward the address total
            // used for Active_Col_Num.
            Str_Column_Arr_Newer = val_addr.Split(new char[] { ',' });
            Str_Row_Arr = names.Trim().Split(Str_Column_Arr, StringSplitOptions.RemoveEmptyEntries);

            // Integer division of address count by name count: 12 addresses over 3 names gives 4
            // active columns, and 13 would still give 4.
            Active_Col_Num = Convert.ToInt32(Str_Column_Arr_Newer.Length / Str_Row_Arr.Length);

            if (Str_Row_Arr.Length <= row)
            {
                for (int i = 0; i < row; i++)
                {
                    if (i < Str_Row_Arr.Length)
                    {
                        LbArr_Name[i].Text = Str_Row_Arr[i];
                        LbArr_Name[i].BackColor = System.Drawing.Color.White;
                        LbArr_Name[i].Enabled = true;

                        for (int j = 0; j < column; j++)
                        {
                            if (j < Active_Col_Num)
                            {
                                LbArr_Value[j + (i * column)].Text = "DATA";
                                LbArr_Value[j + (i * column)].BackColor = System.Drawing.Color.White;
                                LbArr_Value[j + (i * column)].Enabled = true;
                            }
                            else
                            {
                                LbArr_Value[j + (i * column)].Text = "";
                                LbArr_Value[j + (i * column)].BackColor = System.Drawing.Color.Gainsboro;
                                LbArr_Value[j + (i * column)].Enabled = false;
                            }
                        }

                        for (int j = 0; j < StrArr_Title_Th.Length; j++)
                        {
                            // Threshold cells are all enabled here; LoadTooltip runs next and
                            // disables those whose address is "non".
                            LbArr_Th[j + (i * StrArr_Title_Th.Length)].Text = "-000.00";
                            LbArr_Th[j + (i * StrArr_Title_Th.Length)].Enabled = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Stores address text in the Name of each threshold cell, value cell and row label, using
        /// the row's entry of dev as the device part, and sets the threshold tooltips directly. It
        /// disables threshold cells whose address is "non", so it must run after LoadMonitorItems,
        /// which enables them all. Needs one dev entry per row and four threshold addresses per
        /// row.
        /// </summary>
        private void LoadTooltip(string dev, string th_addr, string val_addr, int row, int column)
        {
            string[] Str_Column_Arr;
            string[] Str_Row_Arr_Addr;
            string[] Str_Column_Arr_Newer;

            Str_Column_Arr = new string[1];
            Str_Column_Arr[0] = ",";

            // Not trimmed, so a space after a comma in the device list appears in the address
            // text.
            string[] Str_Row_Arr_Dev = dev.Split(new char[] { ',' });
            Str_Row_Arr_Addr = th_addr.Split(Str_Column_Arr, StringSplitOptions.RemoveEmptyEntries);

            string dom_addr_page;
            string dom_addr_offset;
            
            if (Str_Row_Arr_Addr.Length/5 <= row)
            {
                int total_count = 0;
                for (int j = 0; j < row; j++)
                {
                    for (int i = 0; i < StrArr_Title_Th.Length; i++)
                    {
                        // Trimmed comparison, so " non" also counts as no address; such cells are
                        // cleared, greyed and disabled, and DisplayTh and the coloring in
                        // DisplayVal then skip them.
                        if (Str_Row_Arr_Addr[total_count].Trim() == "non")
                        {
                            LbArr_Th[i + (j * StrArr_Title_Th.Length)].Text = "";
                            LbArr_Th[i + (j * StrArr_Title_Th.Length)].BackColor = Color.Gainsboro;
                            LbArr_Th[i + (j * StrArr_Title_Th.Length)].Enabled = false;
                        }
                        else
                        {
                            if (AddrType == "Table")
                            {
                                LbArr_Th[i + (j * StrArr_Title_Th.Length)].Name = "i2c: " + Str_Row_Arr_Dev[j] + ", addr: " + Str_Row_Arr_Addr[total_count].Trim();
                                tt.SetToolTip(LbArr_Th[i + (j * StrArr_Title_Th.Length)], "i2c: " + Str_Row_Arr_Dev[j] + ", addr: " + Str_Row_Arr_Addr[total_count].Trim());
                            }
                            else
                            {
                                // Same page/offset split as DOM_new_I2CChanged: the two characters
                                // after the 'x' are the page and the next two the offset.
                                dom_addr_page = Str_Row_Arr_Addr[total_count].Split('x')[1].Substring(0, 2);
                                dom_addr_offset = Str_Row_Arr_Addr[total_count].Split('x')[1].Substring(2, 2);

                                LbArr_Th[i + (j * StrArr_Title_Th.Length)].Name = "i2c: " + Str_Row_Arr_Dev[j] + ", page: 0x" + dom_addr_page + ", offset: 0x" + dom_addr_offset;
                                tt.SetToolTip(LbArr_Th[i + (j * StrArr_Title_Th.Length)], "i2c: " + Str_Row_Arr_Dev[j] + ", page: 0x" + dom_addr_page + ", offset: 0x" + dom_addr_offset);
                            }
                        }

                        total_count++;
                    }
                }
            }

            // Value addresses are read from the Str_DOM_Val_Addr field, which DOM_new_Load also
            // passes as val_addr; empty entries are dropped here.
            Str_Column_Arr_Newer = Str_DOM_Val_Addr.Split(Str_Column_Arr, StringSplitOptions.RemoveEmptyEntries);
            
            int count = 0;
            // Column-major walk matching the address list; only cells LoadMonitorItems enabled get
            // a Name, but count advances for every cell. With 3 rows and 4 active columns out of
            // 12, columns 4 and up are disabled, so entries 12 and beyond are never read.
            for (int j = 0; j < column; j++)
            {
                for (int i = 0; i < row; i++)
                {
                    if (LbArr_Value[j + (i * column)].Enabled)
                    {
                        if (str_addr_type == "Table")
                        {
                            LbArr_Value[j + (i * column)].Name = "i2c: " + Str_Row_Arr_Dev[i] + ", addr: " + Str_Column_Arr_Newer[count];
                        }
                        else
                        {
                            dom_addr_page = Str_Column_Arr_Newer[count].Split('x')[1].Substring(0, 2);
                            dom_addr_offset = Str_Column_Arr_Newer[count].Split('x')[1].Substring(2, 2);

                            LbArr_Value[j + (i * column)].Name = "i2c: " + Str_Row_Arr_Dev[i] + ", page: 0x" + dom_addr_page + ", offset: 0x" + dom_addr_offset;
                        }
                    }

                    count++;
                }
            }

            // Collects each row's enabled value-cell addresses into the row label's Name, one per
            // line, as DOM_new_I2CChanged does after an address change.
            string Str_Row_Name = "";
            for (int j = 0; j < row; j++)
            {
                for (int i = 0; i < column; i++)
                {
                    if (LbArr_Value[i + (j * column)].Enabled)
                    {
                        Str_Row_Name = Str_Row_Name + LbArr_Value[i + (j * column)].Name + "\r\n";
                    }
                    else
                    {
                        Str_Row_Name = (Str_Row_Name == null) ? "" : Str_Row_Name;
                    }
                }
                LbArr_Name[j].Name = Str_Row_Name.TrimEnd('\n').TrimEnd('\r');
                Str_Row_Name = "";
            }
        }

        /// <summary>
        /// Reads all thresholds and then all values. Values are read only when GetTh returns 1, and
        /// the result is GetValue's status in that case, otherwise GetTh's. With an empty threshold
        /// list GetTh returns 0, so no values are read.
        /// </summary>
        public int GetDOM()
        {
            int error_cat = 0;
            error_cat = GetTh();

            if (error_cat == 1)
            {
                error_cat = GetValue();
            }
            return error_cat;
        }

        private void GetTh_old()
        {
        }

        /// <summary>
        /// For each group of four threshold addresses, builds one request of four addresses plus
        /// the row's attribute, sends it with the row's device address and frame, and displays the
        /// reply with DisplayTh. Stops at the first call that does not return 1 and returns that
        /// status; otherwise returns the last call's status, or 0 when no call was made.
        /// </summary>
        private int GetTh()
        {
            int iRet = 0;
            int row_count = 0;
            string Str_TX = "";

            string[] Str_DOM_Dev_Arr = Str_DOM_Dev.Split(new char[] { ',' });
            string[] Str_Comm_Frame_Arr = Str_DOM_Comm_Frame.Split(new char[] { ',' });
            string[] Str_DOM_TH_Addr_Arr = Array.ConvertAll<string, string>(Str_DOM_TH_Addr.Split(new char[] { ',' }), delegate(string s) { return s.Trim(); });
            string[] Str_DOM_Attrib_Arr = Str_DOM_Attrib.Split(new char[] { ',' });

            // Rows come from the address count, not int_row_num: 12 addresses give 3 rows, and a
            // trailing group of fewer than four is ignored.
            for (int row = 0; row < (Str_DOM_TH_Addr_Arr.Length / StrArr_Title_Th.Length); row++)
            {
                #region Address process
                //(a)If the whole row adress is not "non", using the 1st threshold address as read address;
                //(b)But if the 1st threshold address is "non", using the 2nd to replace the 1st t.a.;
                //(c)Like the step b, using 3rd if 2nd is "non", using 4th if 3rd is "non";
                //because the read DOM API require the row address singlely, not need all the threshold address.
                string temp_addr = "";
                row_count = 0;
                Str_TX = "";

                // Worked case: 0x10, non, 0x12, 0x13 with attribute A gives temp_addr 0x10 and the
                // request 0x10,0x10,0x12,0x13,A. If all four are "non", temp_addr stays empty.
                if (Str_DOM_TH_Addr_Arr[row * StrArr_Title_Th.Length] != "non")
                {
                    temp_addr = Str_DOM_TH_Addr_Arr[row * StrArr_Title_Th.Length];
                }
                else if (Str_DOM_TH_Addr_Arr[row * StrArr_Title_Th.Length + 1] != "non")
                {
                    temp_addr = Str_DOM_TH_Addr_Arr[row * StrArr_Title_Th.Length + 1];
                }
                else if (Str_DOM_TH_Addr_Arr[row * StrArr_Title_Th.Length + 2] != "non")
                {
                    temp_addr = Str_DOM_TH_Addr_Arr[row * StrArr_Title_Th.Length + 2];
                }
                else if (Str_DOM_TH_Addr_Arr[row * StrArr_Title_Th.Length + 3] != "non")
                {
                    temp_addr = Str_DOM_TH_Addr_Arr[row * StrArr_Title_Th.Length + 3];
                }
                //form the address
                if (Str_DOM_TH_Addr_Arr[row * StrArr_Title_Th.Length] != "non")
                {
                    Str_TX = Str_TX + Str_DOM_TH_Addr_Arr[row * StrArr_Title_Th.Length] + ",";
                    row_count++;
                }
                else
                {
                    Str_TX = Str_TX + temp_addr + ",";
                    row_count++;
                }
                if (Str_DOM_TH_Addr_Arr[row * StrArr_Title_Th.Length + 1] != "non")
                {
                    Str_TX = Str_TX + Str_DOM_TH_Addr_Arr[row * StrArr_Title_Th.Length + 1] + ",";
                    row_count++;
                }
                else
                {
                    Str_TX = Str_TX + temp_addr + ",";
                    row_count++;
                }
                if (Str_DOM_TH_Addr_Arr[row * StrArr_Title_Th.Length + 2] != "non")
                {
                    Str_TX = Str_TX + Str_DOM_TH_Addr_Arr[row * StrArr_Title_Th.Length + 2] + ",";
                    row_count++;
                }
                else
                {
                    Str_TX = Str_TX + temp_addr + ",";
                    row_count++;
                }
                if (Str_DOM_TH_Addr_Arr[row * StrArr_Title_Th.Length + 3] != "non")
                {
                    Str_TX = Str_TX + Str_DOM_TH_Addr_Arr[row * StrArr_Title_Th.Length + 3] + ",";
                    row_count++;
                }
                else
                {
                    Str_TX = Str_TX + temp_addr + ",";
                    row_count++;
                }
                // The attribute is added only when at least one address is present. With all four
                // "non" the string is ",,,," which trims to empty.
                if (Str_TX.TrimEnd(new char[] { ',' }) != "")
                {
                    Str_TX = Str_TX + Str_DOM_Attrib_Arr[row] + ",";
                }

                Str_TX = Str_TX.TrimEnd(new char[] { ',' });
                #endregion

                //Get Device Address
                Int32 ui = Convert.ToInt32(Str_DOM_Dev_Arr[row].Trim(), 16);
                // The row's device entry is parsed even when the inherited global address replaces
                // it, so a malformed entry still throws FormatException. Convert.ToInt32 with base
                // 16 accepts an optional 0x prefix.
                if (bl_use_global_i2c_addr)
                {
                    ui = I2C_Addr;
                }
                int dev_addr = ui;

                //Get Comm_Frame
                Int32 mi = Convert.ToInt32(Str_Comm_Frame_Arr[row].Trim(), 16);
                // Same rule for the frame value: the row's entry is parsed first, then replaced
                // when the global frame flag is set.
                if (bl_use_global_comm_frame)
                {
                    mi = Comm_Frame;
                }
                int frame = mi;
                
                // Rows with no usable address send nothing, leaving iRet from the previous row and
                // that row's threshold text unchanged.
                if (Str_TX.TrimEnd(new char[] { ',' }) != "")
                {

                    // The request is passed as the string's characters, one byte each;
                    // Convert.ToByte(char) throws OverflowException for characters above 255.
                    byte[] reg_addr = new byte[Str_TX.Length];
                    for (int i = 0; i < Str_TX.Length; i++)
                    {
                        reg_addr[i] = Convert.ToByte(Str_TX[i]);
                    }

                    // Allocated so its Length, 250, can be passed as the reply size; as an out
                    // argument, the array the call returns replaces it.
                    ByteArry_Read_Th = new byte[250];
                    // row_count is 4 on every path, so the count argument is fields / 5: four
                    // addresses plus an attribute give 1, while an empty attribute leaves 4 fields
                    // after trimming and gives 0.
                    iRet = Cls_edriver_msa_dll.Edriver_DOM_MSA(dev_addr, frame, (Str_TX.Trim().Split(new char[] { ',' }).Length / (row_count + 1)), reg_addr, out ByteArry_Read_Th, ByteArry_Read_Th.Length, out ByteArr_Error, ByteArr_Error.Length);
                    
                    // ErrorcodeControl receives every status, including success, before the loop
                    // decides whether to stop.
                    ErrorcodeControl("DOM Threshold", iRet, ByteArr_Error);
                    
                    if (iRet != 1)
                    {
                        break;
                    }
                    DisplayTh(row);   
                }
            }
            return iRet;
        }

        private void DisplayTh_old(int row)
        {
        }

        /// <summary>
        /// Turns the reply buffer into text, one character per byte, splits it at commas and writes
        /// the first four fields into the row's threshold cells in title order, upper-cased.
        /// Disabled cells are blanked instead.
        /// </summary>
        private void DisplayTh(int row)
        {
            string Str_RX = "";

            for (int i = 0; i < ByteArry_Read_Th.Length; i++)
            {
                Str_RX += Convert.ToChar(ByteArry_Read_Th[i]).ToString();
            }
            
            string[] Str_DOM_Th_Arr = Str_RX.Trim().Split(new char[] { ',' });

            int Alram_Warning_Index = 0;

            for (int i = 0; i < StrArr_Title_Th.Length; i++)
            {
                // The index would skip every fifth field (indexes 4, 9, and so on), but with four
                // titles it only takes 0, 1, 2 and 3, so the skip is never reached here.
                if (Alram_Warning_Index != 0 && Alram_Warning_Index % 5 == 4)
                {
                    Alram_Warning_Index++;
                }

                    if (LbArr_Th[i + (row * StrArr_Title_Th.Length)].Enabled)
                    {
                        LbArr_Th[i + (row * StrArr_Title_Th.Length)].Text = Str_DOM_Th_Arr[Alram_Warning_Index].Trim().ToUpper();
                    }
                    else
                    {
                        LbArr_Th[i + (row * StrArr_Title_Th.Length)].Text = "";
                    }

                Alram_Warning_Index++;
            }
        }

        private void GetValue_old()
        {
        }

        private int GetValue_old2()
        {
            int iRet = 0;
            string Str_TX = "";

            string[] Str_DOM_Dev_Arr = Str_DOM_Dev.Split(new char[] { ',' });
            string[] Str_Comm_Frame_Arr = Str_DOM_Comm_Frame.Split(new char[] { ',' });
            string[] Str_DOM_Val_Addr_Arr = Str_DOM_Val_Addr.Split(new char[] { ',' });
            string[] Str_DOM_Attrib_Arr = Str_DOM_Attrib.Split(new char[] { ',' });

            for (int row = 0; row < int_row_num; row++)
            {
                for (int col = 0; col < Active_Col_Num; col++)
                {
                    if (Str_DOM_Attrib_Arr[row].IndexOf("MSA_HEX") != -1)
                    {
                        Bl_IsHex = true;
                    }
                    else
                    {
                        Bl_IsHex = false;
                    }

                    Str_TX = Str_DOM_Val_Addr_Arr[(col * int_row_num) + row] + "," + Str_DOM_Attrib_Arr[row] + ",";
                    Str_TX = Str_TX.TrimEnd(new char[] { ',' });

                    byte[] reg_addr = new byte[Str_TX.Length];
                    for (int i = 0; i < Str_TX.Length; i++)
                    {
                        reg_addr[i] = Convert.ToByte(Str_TX[i]);
                    }

                    //Get Device Address
                    Int32 ui = Convert.ToInt32(Str_DOM_Dev_Arr[row].Trim(), 16);
                    if (bl_use_global_i2c_addr)
                    {
                        ui = I2C_Addr;
                    }
                    int dev_addr = ui;

                    //Get Comm_Frame
                    Int32 mi = Convert.ToInt32(Str_Comm_Frame_Arr[row], 16);
                    if (bl_use_global_comm_frame)
                    {
                        mi = Comm_Frame;
                    }
                    int frame = mi;

                    ByteArry_Read_Value = new byte[(Str_TX.Split(new char[] { ',' }).Length) * 20];

                    iRet = Cls_edriver_msa_dll.Edriver_DOM_Value(dev_addr, frame, (Str_TX.Split(new char[] { ',' }).Length) / 2, reg_addr, out ByteArry_Read_Value, ByteArry_Read_Value.Length, out ByteArr_Error, ByteArr_Error.Length);
                    
                    ErrorcodeControl("DOM Value", iRet, ByteArr_Error);
                    if (iRet != 1)
                    {
                        break;
                    }
                    DisplayVal(row);
                }

                if (iRet != 1)
                {
                    break;
                }
            }

            return iRet;
        }

        /// <summary>
        /// For each configured row, builds one request holding each active column's value address
        /// followed by the row's attribute, sends it with the row's device address and frame, and
        /// lets DisplayVal write the reply into that row. Stops at the first status other than 1.
        /// </summary>
        private int GetValue()
        {
            int iRet = 0;
            string Str_TX = "";

            string[] Str_DOM_Dev_Arr = Str_DOM_Dev.Split(new char[] { ',' });
            string[] Str_Comm_Frame_Arr = Str_DOM_Comm_Frame.Split(new char[] { ',' });
            string[] Str_DOM_Val_Addr_Arr = Str_DOM_Val_Addr.Split(new char[] { ',' });
            string[] Str_DOM_Attrib_Arr = Str_DOM_Attrib.Split(new char[] { ',' });

            for (int row = 0; row < int_row_num; row++)
            {
                // Case-sensitive substring test; DisplayVal reads Bl_IsHex right after this row's
                // call.
                if (Str_DOM_Attrib_Arr[row].IndexOf("MSA_HEX") != -1)
                {
                    Bl_IsHex = true;
                }
                else
                {
                    Bl_IsHex = false;
                }

                //Get Device Address
                Int32 ui = Convert.ToInt32(Str_DOM_Dev_Arr[row].Trim(), 16);
                // As in GetTh, the row's device entry is parsed even when the global I2C address
                // takes its place.
                if (bl_use_global_i2c_addr)
                {
                    ui = I2C_Addr;
                }
                int dev_addr = ui;

                //Get Comm_Frame
                Int32 mi = Convert.ToInt32(Str_Comm_Frame_Arr[row].Trim(), 16);
                if (bl_use_global_comm_frame)
                {
                    mi = Comm_Frame;
                }
                int frame = mi;

                /* To get all address*/
                Str_TX = "";
                // Active column c of row r uses value address c * int_row_num + r, the
                // column-major layout. With 3 rows and 4 active columns, row 1 reads entries 1, 4,
                // 7 and 10, giving a1,A,a4,A,a7,A,a10,A for attribute A.
                for (int col = 0; col < Active_Col_Num; col++)
                {
                    Str_TX = Str_TX + Str_DOM_Val_Addr_Arr[(col * int_row_num) + row] + "," + Str_DOM_Attrib_Arr[row] + ",";
                }

                // Drops the final comma; with an empty attribute it also drops the empty field
                // after the last address, so "a1,,a4,," becomes "a1,,a4".
                Str_TX = Str_TX.TrimEnd(new char[] { ',' });
            
                byte[] reg_addr = new byte[Str_TX.Length];
                for (int i = 0; i < Str_TX.Length; i++)
                {
                    reg_addr[i] = Convert.ToByte(Str_TX[i]);
                }

                // Reply buffer of 20 bytes per field: the 8 fields of the example above allow 160
                // bytes.
                ByteArry_Read_Value = new byte[(Str_TX.Split(new char[] { ',' }).Length) * 20];
                         
                // The count argument is fields / 2, one per address and attribute pair: 8 fields
                // give 4. With an empty attribute, "a1,,a4" has 3 fields and gives 1.
                iRet = Cls_edriver_msa_dll.Edriver_DOM_Value(dev_addr, frame, (Str_TX.Split(new char[] { ',' }).Length) / 2, reg_addr, out ByteArry_Read_Value, ByteArry_Read_Value.Length, out ByteArr_Error, ByteArr_Error.Length);
                    
                ErrorcodeControl("DOM Value", iRet, ByteArr_Error);
                if (iRet != 1)
                {
                    break;
                }
                DisplayVal(row);
            }

            // The returned status is the last driver call's status, or 1 when there are no rows.
            iRet = (int_row_num > 0) ? iRet : 1;
            return iRet;
        }

        private void DisplayVal_old(int row, int column)
        {
        }

        private void DisplayVal_old2(int row, int column)
        {
            string Str_RX;

            if (Bl_IsHex != true)
            {
                Str_RX = "";
                for (int i = 0; i < ByteArry_Read_Value.Length; i++)
                {
                    Str_RX += Convert.ToChar(ByteArry_Read_Value[i]).ToString();
                }

                string[] Str_Row_Arr_Val_New = Str_RX.Trim().Split(new char[] { ',' });

                if (LbArr_Value[row * int_col_num + column].Enabled)
                {
                    LbArr_Value[row * int_col_num + column].Text = Str_Row_Arr_Val_New[0].Trim();

                    #region Change the background according to thresold value
                    if (LbArr_Th[row * 4 + 0].Enabled && Convert.ToDouble(LbArr_Value[row * int_col_num + column].Text.Trim()) < Convert.ToDouble(LbArr_Th[row * 4 + 0].Text.Trim()))
                    {
                        LbArr_Value[row * int_col_num + column].BackColor = LbArr_Th[row * 4 + 0].BackColor;
                        LbArr_Value[row * int_col_num + column].ForeColor = LbArr_Th[row * 4 + 0].ForeColor;
                    }
                    else if (LbArr_Th[row * 4 + 0].Enabled && LbArr_Th[row * 4 + 1].Enabled && Convert.ToDouble(LbArr_Value[row * int_col_num + column].Text.Trim()) < Convert.ToDouble(LbArr_Th[row * 4 + 1].Text.Trim()) &&
                        Convert.ToDouble(LbArr_Value[row * int_col_num + column].Text.Trim()) > Convert.ToDouble(LbArr_Th[row * 4 + 0].Text.Trim()))
                    {
                        LbArr_Value[row * int_col_num + column].BackColor = LbArr_Th[row * 4 + 1].BackColor;
                        LbArr_Value[row * int_col_num + column].ForeColor = LbArr_Th[row * 4 + 1].ForeColor;
                    }
                    else if (LbArr_Th[row * 4 + 1].Enabled && LbArr_Th[row * 4 + 2].Enabled && Convert.ToDouble(LbArr_Value[row * int_col_num + column].Text.Trim()) < Convert.ToDouble(LbArr_Th[row * 4 + 2].Text.Trim()) &&
                            Convert.ToDouble(LbArr_Value[row * int_col_num + column].Text.Trim()) > Convert.ToDouble(LbArr_Th[row * 4 + 1].Text.Trim()))
                    {
                        LbArr_Value[row * int_col_num + column].BackColor = Color.White;
                        LbArr_Value[row * int_col_num + column].ForeColor = Color.Black;
                    }
                    else if (LbArr_Th[row * 4 + 3].Enabled && LbArr_Th[row * 4 + 2].Enabled && Convert.ToDouble(LbArr_Value[row * int_col_num + column].Text.Trim()) < Convert.ToDouble(LbArr_Th[row * 4 + 3].Text.Trim()) &&
                            Convert.ToDouble(LbArr_Value[row * int_col_num + column].Text.Trim()) > Convert.ToDouble(LbArr_Th[row * 4 + 2].Text.Trim()))
                    {
                        LbArr_Value[row * int_col_num + column].BackColor = LbArr_Th[row * 4 + 2].BackColor;
                        LbArr_Value[row * int_col_num + column].ForeColor = LbArr_Th[row * 4 + 2].ForeColor;
                    }
                    else if (LbArr_Th[row * 4 + 3].Enabled && Convert.ToDouble(LbArr_Value[row * int_col_num + column].Text.Trim()) > Convert.ToDouble(LbArr_Th[row * 4 + 3].Text.Trim()))
                    {
                        LbArr_Value[row * int_col_num + column].BackColor = LbArr_Th[row * 4 + 3].BackColor;
                        LbArr_Value[row * int_col_num + column].ForeColor = LbArr_Th[row * 4 + 3].ForeColor;
                    }
                    #endregion
                }
                else
                {
                    column++;
                }
            }
            else
            {
                string Str_RX1 = "";
                for (int i = 0; i < ByteArry_Read_Value.Length; i++)
                {
                    Str_RX1 += Convert.ToChar(ByteArry_Read_Value[i]).ToString();
                }

                string[] Str_Row_Arr_Val_New1 = Str_RX1.Trim().Split(new char[] { ',' });
                if (LbArr_Value[row * int_col_num + column].Enabled)
                {
                    LbArr_Value[row * int_col_num + column].Text = Str_Row_Arr_Val_New1[0].Trim().ToUpper();
                }
                else
                {
                    column++;
                }
            }
        }

        /// <summary>
        /// Writes one reply into the given row. Non-hex rows take field j * 2 of the comma-split
        /// reply for column j and color each value by where it falls among the row's thresholds;
        /// hex rows only get upper-cased text.
        /// </summary>
        private void DisplayVal(int row)
        {
            string Str_RX;
            string[] Str_Row_Arr_Val_New;
            
            if (Bl_IsHex != true)
            {
                Str_RX = "";
                for (int i = 0; i < ByteArry_Read_Value.Length; i++)
                {
                    Str_RX += Convert.ToChar(ByteArry_Read_Value[i]).ToString();
                }

                Str_Row_Arr_Val_New = Str_RX.Trim().Split(new char[] { ',' });
                for (int j = 0; j < int_col_num; j++)
                {
                    if (LbArr_Value[row * int_col_num + j].Enabled)
                    {
                        // Column j reads field j * 2: columns 0, 1 and 2 take fields 0, 2 and 4.
                        LbArr_Value[row * int_col_num + j].Text = Str_Row_Arr_Val_New[(j * 2)].Trim();
                    
                        #region Change the background according to thresold value
                        if (LbArr_Th[row * 4 + 0].Enabled && Convert.ToDouble(LbArr_Value[row * int_col_num + j].Text.Trim()) < Convert.ToDouble(LbArr_Th[row * 4 + 0].Text.Trim()))
                        {
                            LbArr_Value[row * int_col_num + j].BackColor = LbArr_Th[row * 4 + 0].BackColor;
                            LbArr_Value[row * int_col_num + j].ForeColor = LbArr_Th[row * 4 + 0].ForeColor;
                        }
                        else if (LbArr_Th[row * 4 + 0].Enabled && LbArr_Th[row * 4 + 1].Enabled && Convert.ToDouble(LbArr_Value[row * int_col_num + j].Text.Trim()) < Convert.ToDouble(LbArr_Th[row * 4 + 1].Text.Trim()) &&
                            Convert.ToDouble(LbArr_Value[row * int_col_num + j].Text.Trim()) > Convert.ToDouble(LbArr_Th[row * 4 + 0].Text.Trim()))
                        {
                            // Between low alarm and low warning: takes the low-warning colors.
                            LbArr_Value[row * int_col_num + j].BackColor = LbArr_Th[row * 4 + 1].BackColor;
                            LbArr_Value[row * int_col_num + j].ForeColor = LbArr_Th[row * 4 + 1].ForeColor;
                        }
                        else if (LbArr_Th[row * 4 + 1].Enabled && LbArr_Th[row * 4 + 2].Enabled && Convert.ToDouble(LbArr_Value[row * int_col_num + j].Text.Trim()) < Convert.ToDouble(LbArr_Th[row * 4 + 2].Text.Trim()) &&
                                Convert.ToDouble(LbArr_Value[row * int_col_num + j].Text.Trim()) > Convert.ToDouble(LbArr_Th[row * 4 + 1].Text.Trim()))
                        {
                            // Between the two warnings: white background, black text.
                            LbArr_Value[row * int_col_num + j].BackColor = Color.White;
                            LbArr_Value[row * int_col_num + j].ForeColor = Color.Black;
                        }
                        else if (LbArr_Th[row * 4 + 3].Enabled && LbArr_Th[row * 4 + 2].Enabled && Convert.ToDouble(LbArr_Value[row * int_col_num + j].Text.Trim()) < Convert.ToDouble(LbArr_Th[row * 4 + 3].Text.Trim()) &&
                                Convert.ToDouble(LbArr_Value[row * int_col_num + j].Text.Trim()) > Convert.ToDouble(LbArr_Th[row * 4 + 2].Text.Trim()))
                        {
                            // Between high warning and high alarm: takes the high-warning colors.
                            // For thresholds -10, -8, 2 and 4, a value of 3 lands here.
                            LbArr_Value[row * int_col_num + j].BackColor = LbArr_Th[row * 4 + 2].BackColor;
                            LbArr_Value[row * int_col_num + j].ForeColor = LbArr_Th[row * 4 + 2].ForeColor;
                        }
                        else if (LbArr_Th[row * 4 + 3].Enabled && Convert.ToDouble(LbArr_Value[row * int_col_num + j].Text.Trim()) > Convert.ToDouble(LbArr_Th[row * 4 + 3].Text.Trim()))
                        {
                            // Above the high alarm: takes the high-alarm colors.
                            LbArr_Value[row * int_col_num + j].BackColor = LbArr_Th[row * 4 + 3].BackColor;
                            LbArr_Value[row * int_col_num + j].ForeColor = LbArr_Th[row * 4 + 3].ForeColor;
                        }
                        else
                        {
                            // Anything else, such as -8 exactly at the low-warning threshold, or a
                            // value whose bounding thresholds are disabled, is shown as normal.
                            LbArr_Value[row * int_col_num + j].BackColor = Color.White;
                            LbArr_Value[row * int_col_num + j].ForeColor = Color.Black;
                        }
                        #endregion
                    }
                    else
                    {
                        j++;
                    }
                }
            }
            else
            {
                // Hex rows: the reply is decoded for each column, and column j shows field j * 2
                // upper-cased with no threshold coloring.
                for (int j = 0; j < int_col_num; j++)
                {
                    string Str_RX1 = "";
                    for (int i = 0; i < ByteArry_Read_Value.Length; i++)
                    {
                        Str_RX1 += Convert.ToChar(ByteArry_Read_Value[i]).ToString();
                    }

                    Str_Row_Arr_Val_New = Str_RX1.Trim().Split(new char[] { ',' });
                    if (LbArr_Value[row * int_col_num + j].Enabled)
                    {
                        LbArr_Value[row * int_col_num + j].Text = Str_Row_Arr_Val_New[(j * 2)].Trim().ToUpper();
                    }
                    else
                    {
                        j++;
                    }
                }
            }
        }

        #region Component Designer generated code

        /// <summary>
        /// Releases the designer container's components, then the base control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Only sets scaling and margin and hooks DOM_new_Load to Load; all child controls are
        /// created in that handler.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // DOM_new
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Margin = new System.Windows.Forms.Padding(5);
            this.Name = "DOM_new";
            this.Load += new System.EventHandler(this.DOM_new_Load);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
