/*
 * A WinForms user control that draws one horizontal row of small picture-box cells next to a
 * description label, with each cell styled as an LED or a checkbox by the comma-separated Items
 * string. On its first Load it parses Items, builds the cells, then the label, then applies styles
 * and initial values, then sizes itself and moves to a grid position taken from Control_Location.
 * The Values and IO_Info properties push comma- or bar-separated data into the cells in order.
 * Clicking a checkbox cell raises CheckedChanged with that cell's IO info and current value. The
 * description label has an owner-drawn tooltip that uses its own font and colour.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ctrl_alm
{
    public partial class Ctrl_VALRERO_H_M_new : UserControl
    {
        
        #region Public Valirable
        /// <summary>
        /// Width of the description label, counted in cell widths, so the default 7 with 12-pixel
        /// cells gives an 84-pixel label; in "L" layout the cells are also shifted right by this
        /// many widths.
        /// </summary>
        public int Int_Des_Multi = 7;
        #endregion

        #region Private Valirable
        /// <summary>
        /// One cell per Items entry, created on first Load; it stays null until then.
        /// </summary>
        private Ctrl_VALRERO_PictureBox[] Pb_Control;
        private Label Lb_Des = new Label();
        private ToolTip tt = new ToolTip();
        /// <summary>
        /// Number of cells whose initial value is not "2", which is also how many entries the
        /// Values string must supply.
        /// </summary>
        private int int_signi_num;
        /// <summary>
        /// Count of empty cell widths left before the first cell.
        /// </summary>
        private int int_start_space_unit = 0;

        /// <summary>
        /// Items split on commas; stays null until Items is given a non-empty string.
        /// </summary>
        private string[] strarr_item;

        private bool bl_active = true;
        private string str_items = "0,1";
        
        /// <summary>
        /// "R" puts the label to the right of the cells and "L" to the left; any other value leaves
        /// the cells and label at their default location.
        /// </summary>
        private string str_des_loc = "R";
        private string str_des = "Description";
        private Color clr_des_back = Color.White;
        private string str_item_init_value = "0,0";
        private string str_item_value = "0,0";
        private string str_io_info = "";

        public Font ft_des = new Font("Tahoma", 8);
        private Color clr_des_fore = Color.Black;

        private bool bl_auto_resize=false;
        private Font ft_tt = new Font("Tahoma", 12, FontStyle.Bold);
        private Color clr_tt = Color.Black;

        private string str_des_tooltip = "Tooltip Text";

        /// <summary>
        /// Cell size, used as the layout unit for cells, label height, auto-size height and the
        /// grid position.
        /// </summary>
        public Size size_pb = new Size(12 , 18);
        /// <summary>
        /// Size used when Auto_Resize is turned off; (0,0) means none is stored.
        /// </summary>
        private Size size_fixed_size = new Size(0, 0);
        /// <summary>
        /// Grid position: X is the row and Y the column (see Control_Location).
        /// </summary>
        private Point poi_control = new Point(0,0);
        /// <summary>
        /// Per-axis multipliers for the grid position; if either is zero, Control_Location leaves
        /// Location alone.
        /// </summary>
        private Point poi_refer = new Point (8,1);
        /// <summary>
        /// Makes the building steps in Load run only once.
        /// </summary>
        private bool bl_first_load = true;
        #endregion

        public Ctrl_VALRERO_H_M_new()
        {
            InitializeComponent();

            // Repaint on every resize and draw through an off-screen buffer to reduce flicker.
            this.ResizeRedraw = true;
            this.DoubleBuffered = true;

            // The tooltip is not in the components container, so the designer's Dispose does not
            // release it; this handler does.
            this.Disposed += new EventHandler(Ctrl_VALRERO_H_M_new_Disposed);

            tt.Popup += new PopupEventHandler(tt_Popup);
            tt.Draw += new DrawToolTipEventHandler(tt_Draw);
            // With OwnerDraw on, the tooltip raises Draw (tt_Draw), and tt_Popup sets its size
            // first.
            tt.OwnerDraw = true;

            // Setting AutomaticDelay resets the other delays, so the explicit InitialDelay and
            // AutoPopDelay must come after it.
            tt.AutomaticDelay = 500;
            tt.InitialDelay = 500; //stop at 500 ms for tolltip show
            tt.AutoPopDelay = 20000;//Normal Freeze at  tooltip regular show time
        }
        void Ctrl_VALRERO_H_M_new_Disposed(object sender, EventArgs e)
        {
            tt.Dispose();
        }
        private void Ctrl_VALRERO_H_M_new_Load(object sender, EventArgs e)
        {
            if (bl_first_load)
            {
                // Going through the Items setter re-splits str_items, whether it holds the default
                // "0,1" or a value set at design time.
                Items = str_items;

                if (strarr_item != null)
                {
                    // Cells must exist before the label, because "R" layout places the label at
                    // the last cell's Right edge.
                    CreatePb(strarr_item.Length, int_start_space_unit, Int_Des_Multi, str_des_loc);
                    CreateDes(Int_Des_Multi, str_des_loc, str_des);

                    InitPbStyle(strarr_item);
                    SetPbInitValue(str_item_init_value);
                }

                // Auto-resize is forced on here, whatever was set before, so the size fits the
                // cells and label just built.
                Auto_Resize = true;
                // Re-applying the stored position turns it into pixels now that the cell size and
                // reference multipliers are set.
                Control_Location = poi_control;

                bl_first_load = false;
            }
            
        }

        #region Public Property
        [Browsable(true)]
        [Category("Control_VALRERO_H_M_new")]
        [Description("Control is active or inactive, inactive--> checkbox doesn't work")]
        public bool Active
        {
            get { return bl_active; }
            set 
            {
                bl_active = value;
                // Before the cells exist, only the flag is stored.
                ActivePb(bl_active);
            }
        }
        [Browsable(true)]
        [Category("Control_VALRERO_H_M_new")]
        [Description("Control is AutoSize or not")]
        public bool Auto_Resize
        {
            get { return bl_auto_resize; }
            set 
            { 
                bl_auto_resize = value;

                // Turning it on sizes to the content at once; turning it off uses the stored fixed
                // size, or switches back on when that size is (0,0).
                if (bl_auto_resize)
                {
                    AutoReSize();
                }
                else if (!bl_auto_resize)
                {
                    if (size_fixed_size != new Size(0,0))
                    {
                        SetSize(size_fixed_size);
                    }
                    else
                    {
                        Auto_Resize = true;
                    }
                }
            }
        }
        [Browsable(true)]
        [Category("Control_VALRERO_H_M_new")]
        [Description("Components numbers: 1,1 --> means 1 LED and 1 CheckBox")]
        public string Items
        {
            get { return str_items; }
            set 
            {
                str_items = value;
                // An empty string keeps the previous split array. Example: "0,1,1" gives three
                // cells (LED, checkbox, checkbox).
                if (str_items != "")
                {
                    strarr_item = str_items.Split(',');
                }
            }
        }
        [Browsable(true)]
        [Category("Control_VALRERO_H_M_new")]
        [Description("Description")]
        public string Description
        {
            get { return str_des; }
            set
            {
                str_des = value;

                // The label object exists from construction, so its text can be set before it is
                // added on Load.
                Lb_Des.Text = str_des;
            }
        }
        [Browsable(true)]
        [Category("Control_VALRERO_H_M_new")]
        [Description("Description Location")]
        public string Des_Location
        {
            get { return str_des_loc; }
            set
            {
                // Read only when Load builds the layout, so later changes do not move anything.
                str_des_loc = value;
            }
        }
        [Browsable(true)]
        [Category("Control_VALRERO_H_M_new")]
        [Description("Description Font")]
        public Font Des_Font
        {
            get { return ft_des; }
            set
            {
                ft_des = value;

                Lb_Des.Font = ft_des;
            }
        }
        [Browsable(true)]
        [Category("Control_VALRERO_H_M_new")]
        [Description("Description Forecolor")]
        public Color Des_ForeColor
        {
            get { return clr_des_fore; }
            set
            {
                clr_des_fore = value;

                Lb_Des.ForeColor = clr_des_fore;
            }
        }
        [Browsable(true)]
        [Category("Control_VALRERO_H_M_new")]
        [Description("Description Backcolor")]
        public Color Des_BackColor
        {
            get { return clr_des_back; }
            set
            {
                clr_des_back = value;

                Lb_Des.BackColor = clr_des_back;
            }
        }
        [Browsable(true)]
        [Category("Control_VALRERO_H_M_new")]
        [Description("Description Tooltip")]
        public string Des_Tooltip
        {
            get { return str_des_tooltip; }
            set { str_des_tooltip = value;
            // The tooltip text is also stored as the label's Name; the tooltip itself is refreshed
            // from str_des_tooltip on hover and click.
            Lb_Des.Name = str_des_tooltip;
            }
        }
        [Browsable(true)]
        [Category("Control_VALRERO_H_M_new")]
        [Description("Components Init Value")]
        public string Init_Value
        {
            get { return str_item_init_value; }
            // Read only during the first Load.
            set { str_item_init_value = value; }
        }
        [Browsable(true)]
        [Category("Control_VALRERO_H_M_new")]
        [Description("Components Value")]
        public string Values
        {
            get { return str_item_value; }
            set
            {
                str_item_value = value;

                if (str_item_value != null)
                {
                    // Every cell whose initial value is "2" is skipped, so entries map only to the
                    // other cells.
                    SetPbValue(str_item_value);
                }
            }
        }
        [Browsable(true)]
        [Category("Control_VALRERO_H_M_new")]
        [Description("Control TooltipText Color ")]
        public Color Tooltip_Color
        {
            get { return clr_tt; }
            set { clr_tt = value; }
        }
        [Browsable(true)]
        [Category("Control_VALRERO_H_M_new")]
        [Description("Control TooltipText Font ")]
        public Font Tooltip_Font
        {
            get { return ft_tt; }
            set { ft_tt = value; }
        }
        [Browsable(true)]
        [Category("Control_VALRERO_H_M_new")]
        [Description("Pb Size")]
        public Size Pb_Size
        {
            get { return size_pb; }
            // Only layout and positions computed after the change use the new size.
            set { size_pb = value; }

        }
        [Browsable(true)]
        [Category("Control_VALRERO_H_M_new")]
        [Description("Control Location")]
        public Point Control_Location
        {
            get { return poi_control; }
            set 
            { 
                poi_control=value;

                if ((poi_refer.X!=0) && (poi_refer.Y!=0))
                {
                    // Cell sizes less 2 pixels act as the grid step. Example: position (2,3),
                    // reference (8,1), cells 12x18 gives x = 3*8*10 = 240 and y = 2*1*16 = 32.
                    this.Location = new Point(poi_control.Y* poi_refer.X*(size_pb.Width-2), poi_control.X * poi_refer.Y * (size_pb.Height-2));
                }
            }
        }
        [Browsable(true)]
        [Category("Control_VALRERO_H_M_new")]
        [Description("Reference Location")]
        public Point Refer_Location
        {
            get { return poi_refer; }
            set
            {
                poi_refer = value;
            }
        }
        [Browsable(true)]
        [Category("Control_VALRERO_H_M_new")]
        [Description("Signi Num")]
        public int Signi_Num
        {
            // Stays 0 until SetPbInitValue runs with a matching number of values.
            get {return int_signi_num;}
        }
        [Browsable(true)]
        [Category("Control_VALRERO_H_M_new")]
        [Description("IO Info")]
        public string IO_Info
        {
            // Write-only; the text is split on '|' with one entry per cell, and it is ignored when
            // the count differs.
            set
            {
                str_io_info = value;

                SetIOInfo(str_io_info);
            }
        }
        #endregion

        #region Set ToolTip For Description
        void tt_Draw(object sender, DrawToolTipEventArgs e)
        {
            string str = e.ToolTipText;

            SolidBrush br =new SolidBrush(clr_tt);

            e.DrawBackground();
            e.DrawBorder();
            // Text is drawn at the tooltip's top-left corner with the chosen font and colour.
            e.Graphics.DrawString(str, ft_tt, br, (PointF)e.Bounds.Location);
        }

        void tt_Popup(object sender, PopupEventArgs e)
        {
            Graphics g = this.CreateGraphics();
            Control c = e.AssociatedControl;
            string s = tt.GetToolTip(e.AssociatedControl);

            // The size is measured with the tooltip font, so the larger bold text fits; the
            // default size would be based on the system font.
            e.ToolTipSize = new Size(Convert.ToInt32(g.MeasureString(s, ft_tt).Width), Convert.ToInt32(g.MeasureString(s, ft_tt).Height));
        }
        #endregion

        #region Event section
        /// <summary>
        /// Receives "IO_Info,Cur_Value" for the clicked cell.
        /// </summary>
        public delegate void CheckedChangedEvent(string info);
        public event CheckedChangedEvent CheckedChanged;

        void Pb_Click(object sender, EventArgs e)
        {
            Ctrl_VALRERO_PictureBox sel_pb=(sender as Ctrl_VALRERO_PictureBox);

            //Get New Status
            if (CheckedChanged != null)
            {
                // Only checkbox cells are subscribed (InitPbStyle). Example: IO_Info "A" and
                // Cur_Value "1" give "A,1", using whatever value the cell reports at that moment.
                CheckedChanged(sel_pb.IO_Info + "," + sel_pb.Cur_Value);   
            }
        }        
        #endregion

        #region Functions
        private void CreatePb(int num, int start, int des_multi, string des_loc)
        {
            // With zero items no array is made and Pb_Control stays null.
            if (num != 0)
            {
                Pb_Control = new Ctrl_VALRERO_PictureBox[num];

                for (int i = 0; i < Pb_Control.Length; i++)
                {
                    Pb_Control[i] = new Ctrl_VALRERO_PictureBox();
                    Pb_Control[i].Size = size_pb;
                    Pb_Control[i].BackColor = Color.White;
                    Pb_Control[i].BorderStyle = BorderStyle.None;
                    Pb_Control[i].SizeMode = PictureBoxSizeMode.CenterImage;

                    if (des_loc == "R")
                    {
                        // Example with no leading space and 12-pixel cells: cell 2 sits at x = 24.
                        Pb_Control[i].Location = new Point((start + i) * size_pb.Width, 0);
                    }
                    else if (des_loc == "L")
                    {
                        // Cells start after the label's width. Example: des_multi 7, cell 2 gives
                        // (7+0+2)*12 = 108, leaving 0-83 for the label.
                        Pb_Control[i].Location = new Point((des_multi + start + i) * size_pb.Width, 0);
                    }
                    

                    Pb_Control[i].Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left);

                    // The label is added after all cells.
                    this.Controls.Add(Pb_Control[i]);
                }
            }  
        }
        private void CreateDes(int des_multi,string des_loc,string des)
        {
            //Set Des Controls Fixed size
            Lb_Des.Size = new Size(des_multi * size_pb.Width, size_pb.Height);
            Lb_Des.BackColor = clr_des_back;
            Lb_Des.TextAlign = ContentAlignment.MiddleLeft;
            Lb_Des.Text = des;

            if ((Pb_Control==null)||(Pb_Control.Length==0))
            {
                Lb_Des.Location = new Point(0,0);
            }
            else if (str_des_loc == "R")
            {
                // Example: two 12-pixel cells from x = 0 end at 24, so the label starts there.
                Lb_Des.Location = new Point(Pb_Control[Pb_Control.Length-1].Right, 0);
            }
            else if (str_des_loc == "L")
            {
                Lb_Des.Location = new Point(0,0);
            }

            Lb_Des.Font = ft_des;

            Lb_Des.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left);

            this.Controls.Add(Lb_Des);

            //Add Tool Tip Event
            tt.SetToolTip(this.Lb_Des, str_des_tooltip);
            // The tooltip text is cleared on leave and restored on hover or click, so it can show
            // again on the next hover.
            Lb_Des.MouseHover += new EventHandler(Lb_Des_MouseHover);
            Lb_Des.MouseLeave += new EventHandler(Lb_Des_MouseLeave);
            Lb_Des.Click += new EventHandler(Lb_Des_Click);
            Lb_Des.MouseMove += new MouseEventHandler(Lb_Des_MouseMove);
        }
        void Lb_Des_MouseMove(object sender, MouseEventArgs e)
        {
        }
        private void Lb_Des_MouseLeave(object sender, EventArgs e)
        {
            // An empty tooltip string hides the tooltip.
            tt.SetToolTip(this.Lb_Des, "");
        }

        private void Lb_Des_Click(object sender, EventArgs e)
        {
            tt.SetToolTip(this.Lb_Des, str_des_tooltip);
        }

        private void Lb_Des_MouseHover(object sender, EventArgs e)
        {
            tt.SetToolTip(this.Lb_Des, str_des_tooltip);
        }

        //Set Load Init Style For PictureBoxes
        private void InitPbStyle(string[] item)
        {
            // Styles are applied only when the cell count matches the item count; entries other
            // than "0" or "1" get no style and no click handler.
            if ((Pb_Control != null) && (item != null) && (Pb_Control.Length == item.Length))
            {
                for (int i = 0; i < Pb_Control.Length; i++)
                {
                    if (item[i].Trim() == "0")//LED
                    {
                        Pb_Control[i].Style = "LED";
                    }
                    else if (item[i].Trim() == "1")//CheckBox
                    {
                        Pb_Control[i].Style = "Check";
                        Pb_Control[i].Click += new EventHandler(Pb_Click);                        
                    }
                }
            }
        }
        private void SetPbInitValue(string init_value)
        {
            if (Pb_Control != null)
            {
                //Check Value And PictrueBox Relation
                if (init_value.Split(',').Length == Pb_Control.Length)
                {
                    //Set Init Value
                    int_signi_num = 0;
                    string[] split_value = init_value.Split(',');
                    for (int i = 0; i < split_value.Length; i++)
                    {
                        Pb_Control[i].Init_Value = split_value[i];

                        //Singi_Num
                        if (split_value[i]!="2")
                        {
                            // Example: "0,2,1" gives a count of 2, and cell 1 will be skipped by
                            // Values.
                            int_signi_num++; 
                        }
                    }                    
                }
            }
            
        }
        private void SetPbValue(string value)
        {
            string[] split_value = value.Split(',');

            int k = 0;

            if (Pb_Control != null)
            {
                for (int i = 0; i < Pb_Control.Length; i++)
                {
                    // k moves only through the non-"2" cells. Example: init "0,2,1" with Values
                    // "1,0" sets cell 0 to "1" and cell 2 to "0"; if Values has too few entries,
                    // split_value[k] throws IndexOutOfRangeException.
                    if (Pb_Control[i].Init_Value != "2")
                    {
                        Pb_Control[i].Cur_Value = split_value[k];
                        k++;
                    }
                }
            }
        }
        private void SetDes(string des)
        {
            Lb_Des.Text = des;
        }
        private void SetIOInfo(string info)
        {
            string[] split_value = info.Split('|');

            int k = 0;

            if ((Pb_Control != null) && (split_value.Length==Pb_Control.Length))
            {
                for (int i = 0; i < Pb_Control.Length; i++)
                {
                    // k always equals i here, because every cell is assigned.
                    Pb_Control[i].IO_Info = split_value[k];
                    k++;
                    
                }
            }
        }
        private void ActivePb(bool value)
        {
            if (Pb_Control != null)
            {
                for (int i = 0; i < Pb_Control.Length; i++)
                {
                    // Applies the same state to every cell.
                    Pb_Control[i].Active = value;
                }
            }
        }    
        private void SetSize(Size fixedsize)
        {
            // Applied only while auto-resize is off.
            if (!bl_auto_resize)
            {
                this.Size = fixedsize;
            }
        }
        private void AutoReSize()
        {
            if ((Pb_Control != null) && (bl_auto_resize))
            {
                // The width becomes the farther right edge of the last cell or the label, and the
                // height is one cell.
                if (Pb_Control[Pb_Control.Length - 1].Right > Lb_Des.Right)//Compare with Description Size
                {
                    // Example "L" layout with two cells: the last cell's Right is (7+1)*12+12 =
                    // 108, past the label's 84, so the width is 108.
                    this.Size = new Size(Pb_Control[Pb_Control.Length - 1].Right, size_pb.Height);//Magic Number
                }
                else
                {
                    this.Size = new Size(Lb_Des.Right, size_pb.Height);//Magic Number
                }

            }
        }
        #endregion
    }
}
