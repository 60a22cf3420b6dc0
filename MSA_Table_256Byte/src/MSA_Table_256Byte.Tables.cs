/*
 * Builds the WinForms layout of a memory table editor and fills it from configuration strings:
 * each page gets a panel with a title, a vertical group tab strip, a horizontal table tab strip,
 * row and column header labels, a grid of text boxes, and Read/Write/Clear buttons with
 * HEX/ASC/DEC radio buttons. Every size comes from the int_ base fields scaled by flt_zoom_factor,
 * and neighbouring cells overlap by 2 px. Controls keep their page index as text in Name, so
 * shared handlers can find the page that fired. Configuration strings split on "---" give
 * per-table records, per-page/group configs and string buffers, which LoadBuffer copies into the
 * grid when a tab changes. CreateMSATable must run before CreateTabpage and CreateGroup, and
 * CreateBuffer before HandleConfigInfo, because each later step uses arrays the earlier one fills.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using WeifenLuo.WinFormsUI.Docking;
using Table_Mapping;
using Module_Setup;

using TWControl;

namespace MSA_Table_256Byte
{
    public partial class MSA_Table_256Byte:TWControl.TWControl
    {
        /// <summary>
        /// The setter only rebuilds the three fonts from their base fonts; controls already built
        /// keep their size until they are built again. For example, a base size of 9 with a factor
        /// of 1.5 gives 13.5 pt Tahoma. A factor of zero or less gives a size the Font constructor
        /// rejects with ArgumentException.
        /// </summary>
        [Category("MSA Tables"),Description("Zoom Factor"),Browsable(true)]
        public float Zoom_Factor
        {
            get
            {
                return flt_zoom_factor;
            }
            set 
            {
                flt_zoom_factor = value;
                float flt = ft_base.Size * flt_zoom_factor;
                ft = new Font("Tahoma",flt);
                flt = ft1_base.Size * flt_zoom_factor;
                ft1 = new Font("Tahoma",flt);
                flt = ft2_base.Size * flt_zoom_factor;
                ft2 = new Font("Tahoma",flt);
            }
        }
        /// <summary>
        /// Width is column cells, each overlapping the next by 2 px, plus the row-label and
        /// group-tab widths and 5 px. With 16 columns, base width 20, zoom 1 and 1 byte per cell,
        /// the cells take 15 * 18 + 20 = 290 px.
        /// </summary>
        [Category("MSA Tables"),Description("Base Size"),Browsable(true)]
        public Size Base_Size
        {
            get 
            {
                // For 16 rows, row - row / int_base_row cells are spaced by (height - 2) and two
                // full cell heights are added. With int_base_row 16 that is 15 spaced rows, as in
                // CreateMSATable, plus one extra full height.
                if(int_row == 16)
                {
                    return new Size(
                    Convert.ToInt32(
                    (int_column - 1) * (int_base_width * flt_zoom_factor * int_cell_byte - 2) 
                    + int_base_width * flt_zoom_factor * int_cell_byte + int_ver_tab_width * flt_zoom_factor + int_ver_lb_width * flt_zoom_factor
                    + 5),
                    Convert.ToInt32(
                    (int_row - int_row / int_base_row) * (int_base_height * flt_zoom_factor - 2) + int_base_height * flt_zoom_factor * 2 
                    + int_hor_tab_height * flt_zoom_factor + int_hor_lb_height * flt_zoom_factor + int_title_height * flt_zoom_factor 
                    + int_control_base_height * flt_zoom_factor + 5
                    + int_info_base_height * flt_zoom_factor * int_info_item_num + 35)
                    );
                }
                else
                {
                    // For any other row count, the whole page height is doubled before the info
                    // rows and the final 35 px are added.
                    return new Size(
                    Convert.ToInt32(
                    (int_column - 1) * (int_base_width * flt_zoom_factor * int_cell_byte - 2) 
                    + int_base_width * flt_zoom_factor * int_cell_byte + int_ver_tab_width * flt_zoom_factor + int_ver_lb_width * flt_zoom_factor
                    + 5),
                    Convert.ToInt32(
                   ((int_row - int_row / int_base_row) * (int_base_height * flt_zoom_factor - 2) + int_base_height * flt_zoom_factor * 2 
                    + int_hor_tab_height * flt_zoom_factor + int_hor_lb_height * flt_zoom_factor + int_title_height * flt_zoom_factor 
                    + int_control_base_height * flt_zoom_factor + 5) * 2
                    + int_info_base_height * flt_zoom_factor * int_info_item_num + 35)
                    );
                }
            }
        }
        /// <summary>
        /// Changes the column header text in CreateTabpage and which branch CreateBuffer takes.
        /// Setting it after the headers are built does not relabel them.
        /// </summary>
        [Category("MSA Tables"),Description("if Table is NVR Table (word style)"),Browsable(true)]
        public bool Is_NVR
        {
            get 
            {
                return bl_is_nvr;
            }
            set
            {
                bl_is_nvr = value;
            }
        }
        /// <summary>
        /// Takes effect at once, because the setter also shows or hides Bt_Zoom.
        /// </summary>
        [Category("MSA Tables"),Description("if need Zoom In/Out Button "),Browsable(true)]
        public bool Need_Zoom
        {
            get
            {
                return bl_need_zoom;
            }
            set
            {
                bl_need_zoom = value;
                Bt_Zoom.Visible = bl_need_zoom;
            }
        }
        /// <summary>
        /// Allocates one of each per-page control array with tab_num entries and builds page i
        /// inside its own panel in Pl_Table. The later builders, handlers and LoadBuffer index
        /// these arrays by the page number held in each control's Name.
        /// </summary>
        private void CreateMSATable(int tab_num)
        {
            Lb_Part_Index = new Label[tab_num];
            Tab_Tables = new TabControl[tab_num];
            Tab_Table_Group = new TabControl[tab_num];
            Pl_Tables = new Panel[tab_num];
            Pb_Simbol = new PictureBox[tab_num];
            Pb_Visual = new PictureBox[tab_num];
            Rb_HEX = new RadioButton[tab_num];
            Rb_ASC = new RadioButton[tab_num];
            Rb_DEC = new RadioButton[tab_num];
            Bt_Read = new Button[tab_num];
            Bt_Write = new Button[tab_num];
            Bt_Save = new Button[tab_num];
            Bt_Clear = new Button[tab_num];
            for(int i = 0;i < tab_num;i++)
            {
                Pl_Tables[i] = new Panel();
                // Panel height is the cell grid, with each row after the first adding (height -
                // 2), plus the table tab strip, the header row, the title and the button row.
                Pl_Tables[i].Size = new Size(Pl_Table.Width,Convert.ToInt32((int_row - 1) * (int_base_height * flt_zoom_factor - 2) + int_base_height * flt_zoom_factor + int_hor_tab_height * flt_zoom_factor + int_hor_lb_height * flt_zoom_factor + int_title_height * flt_zoom_factor + int_control_base_height * flt_zoom_factor));
                Pl_Tables[i].BackColor = System.Drawing.Color.Gainsboro;
                // Panels stack downward with a 5 px gap, e.g. a 300 px panel puts page 2 at y =
                // 610.
                Pl_Tables[i].Location = new Point(0,(Pl_Tables[i].Height + 5) * i);
                Pl_Table.Controls.Add(Pl_Tables[i]);
                //1
                Lb_Part_Index[i] = new Label();
                // Title bar across the full panel width, in a bold copy of ft1.
                Lb_Part_Index[i].BackColor = System.Drawing.Color.Gainsboro;
                Lb_Part_Index[i].Text = "Page";
                Lb_Part_Index[i].TextAlign = ContentAlignment.MiddleLeft;
                Lb_Part_Index[i].Size = new Size(Pl_Tables[i].Width,Convert.ToInt32(int_title_height * flt_zoom_factor));
                Lb_Part_Index[i].Font = new Font(ft1.Name,ft1.Size,FontStyle.Bold);
                Lb_Part_Index[i].Location = new Point(0,0);
                Pl_Tables[i].Controls.Add(Lb_Part_Index[i]);
                //2
                Pb_Simbol[i] = new PictureBox();
                Pb_Simbol[i].BackColor = Color.White; 
                Pb_Simbol[i].SizeMode = PictureBoxSizeMode.Zoom; 
                Pb_Simbol[i].Size = new Size(Convert.ToInt32(int_ver_tab_width * flt_zoom_factor),Convert.ToInt32(int_hor_tab_height * flt_zoom_factor));
                // The symbol picture marks the corner slot where the table tab strip starts, and
                // it begins hidden.
                Pb_Simbol[i].Image = Properties.Resources.table_simbol;
                Pb_Simbol[i].Location = new Point(0,Convert.ToInt32(int_title_height * flt_zoom_factor));
                Pl_Tables[i].Controls.Add(Pb_Simbol[i]);
                Pb_Simbol[i].Visible = false;
                //3
                Tab_Table_Group[i] = new TabControl();
                Tab_Table_Group[i].Alignment = TabAlignment.Left;
                Tab_Table_Group[i].Appearance = TabAppearance.Normal;
                // OwnerDrawFixed leaves the tab drawing to the DrawItem handler attached below.
                Tab_Table_Group[i].DrawMode = TabDrawMode.OwnerDrawFixed;
                Tab_Table_Group[i].SizeMode = TabSizeMode.Fixed;
                // The page index in Name is how Tab_Table_Group_SelectedIndexChanged and
                // LoadBuffer find which page's arrays to use.
                Tab_Table_Group[i].Name = i.ToString();
                Tab_Table_Group[i].ShowToolTips = true;
                Tab_Table_Group[i].Font = ft;
                // Same height as the cell grid plus the header row, so the group tabs run along
                // the left edge of the cells.
                Tab_Table_Group[i].Size = new Size(Convert.ToInt32(int_ver_tab_width * flt_zoom_factor),Convert.ToInt32((int_row - 1) * (int_base_height * flt_zoom_factor - 2) + int_base_height * flt_zoom_factor + int_hor_lb_height * flt_zoom_factor));
                Tab_Table_Group[i].Location = new Point(0,Pb_Simbol[i].Bottom);
                // With left-aligned tabs, ItemSize.Width sets the tab length along the side, so
                // the height minus 5 is shared evenly among the groups, e.g. 405 px with 4 groups
                // gives 100 px per tab.
                Tab_Table_Group[i].ItemSize = new Size((Tab_Table_Group[i].Height - 5) / Int_MSA_Table_Table_Group_Num,Tab_Table_Group[i].Width);
                Pl_Tables[i].Controls.Add(Tab_Table_Group[i]);
                Tab_Table_Group[i].SelectedIndexChanged += new EventHandler(Tab_Table_Group_SelectedIndexChanged);
                Tab_Table_Group[i].DrawItem += new DrawItemEventHandler(Tab_Table_Group_DrawItem);
                Tab_Table_Group[i].Visible = false;
                //4
                Tab_Tables[i] = new TabControl(); 
                Tab_Tables[i].Name = i.ToString();
                Tab_Tables[i].ShowToolTips = true;
                Tab_Tables[i].Font = ft;
                // Spans the full grid width plus the row-label column, and its height is only the
                // tab strip, so the cells drawn later sit just below it.
                Tab_Tables[i].Size = new Size(Convert.ToInt32((int_column - 1) * (int_base_width * int_cell_byte * flt_zoom_factor - 2) + int_base_width * flt_zoom_factor * int_cell_byte + int_ver_lb_width * flt_zoom_factor),Convert.ToInt32(int_hor_tab_height * flt_zoom_factor));
                // Placed at the symbol picture's top, so the tab strip covers the corner slot
                // while the symbol stays hidden.
                Tab_Tables[i].Location = new Point(0,Pb_Simbol[i].Top);
                Pl_Tables[i].Controls.Add(Tab_Tables[i]);
                Tab_Tables[i].SelectedIndexChanged += new EventHandler(Tab_Tables_SelectedIndexChanged);
                //5
                Pb_Visual[i] = new PictureBox();
                Pb_Visual[i].Size = new Size(Convert.ToInt32(int_ver_lb_width * flt_zoom_factor),Convert.ToInt32(int_hor_lb_height * flt_zoom_factor));
                Pb_Visual[i].Location = new Point(Tab_Table_Group[i].Right,Tab_Tables[i].Bottom);
                Pb_Visual[i].BorderStyle = BorderStyle.None;
                Pb_Visual[i].BackColor = System.Drawing.Color.Gainsboro;
                Pl_Tables[i].Controls.Add(Pb_Visual[i]);
                Pb_Visual[i].Visible = false;
                //6
                Bt_Clear[i] = new Button();
                Bt_Clear[i].Size = new Size(Convert.ToInt32(int_control_base_width * flt_zoom_factor),Convert.ToInt32(int_control_base_height * flt_zoom_factor));
                Bt_Clear[i].Text = "Clear";
                Bt_Clear[i].Name = i.ToString();
                Bt_Clear[i].BackColor = Color.White; 
                Bt_Clear[i].ForeColor = Color.Black; 
                Bt_Clear[i].Font = ft;
                // The buttons are laid out right to left from the panel's right edge, on the row
                // below the group strip.
                Bt_Clear[i].Location = new Point(Pl_Tables[i].Width - Bt_Clear[i].Width,Tab_Table_Group[i].Bottom);
                Pl_Tables[i].Controls.Add(Bt_Clear[i]);
                Bt_Clear[i].Click += new EventHandler(Bt_Clear_Click);
                Bt_Clear[i].MouseHover += new EventHandler(Bt_Clear_MouseHover);
                Bt_Clear[i].MouseLeave += new EventHandler(Bt_Clear_MouseLeave);
                //7
                Bt_Save[i] = new Button();
                Bt_Save[i].Size = new Size(Convert.ToInt32(int_control_base_width * flt_zoom_factor),Convert.ToInt32(int_control_base_height * flt_zoom_factor));
                Bt_Save[i].Text = "Save";
                Bt_Save[i].Name = i.ToString();
                Bt_Save[i].BackColor = Color.White; 
                Bt_Save[i].ForeColor = Color.Black; 
                Bt_Save[i].Font = ft;
                // Save takes the slot left of Clear and stays hidden.
                Bt_Save[i].Location = new Point(Bt_Clear[i].Left - Bt_Save[i].Width,Bt_Clear[i].Top);
                Pl_Tables[i].Controls.Add(Bt_Save[i]);
                Bt_Save[i].Visible = false;
                //8
                Bt_Write[i] = new Button();
                Bt_Write[i].Size = new Size(Convert.ToInt32(int_control_base_width * flt_zoom_factor),Convert.ToInt32(int_control_base_height * flt_zoom_factor));
                Bt_Write[i].Text = "Write";
                Bt_Write[i].Name = i.ToString();
                Bt_Write[i].BackColor = Color.White; 
                Bt_Write[i].ForeColor = Color.Black; 
                Bt_Write[i].Font = ft;
                // Write is placed at Bt_Clear.Left, not beside Save, so it takes the same slot as
                // the hidden Save button.
                Bt_Write[i].Location = new Point(Bt_Clear[i].Left - Bt_Write[i].Width,Bt_Save[i].Top);
                Pl_Tables[i].Controls.Add(Bt_Write[i]);
                Bt_Write[i].Click += new EventHandler(Bt_Write_Click);
                Bt_Write[i].MouseHover += new EventHandler(Bt_Write_MouseHover);
                Bt_Write[i].MouseLeave += new EventHandler(Bt_Write_MouseLeave);
                //9
                Bt_Read[i] = new Button();
                Bt_Read[i].Size = new Size(Convert.ToInt32(int_control_base_width * flt_zoom_factor),Convert.ToInt32(int_control_base_height * flt_zoom_factor));
                Bt_Read[i].Text = "Read";
                Bt_Read[i].Name = i.ToString();
                Bt_Read[i].BackColor = Color.White; 
                Bt_Read[i].ForeColor = Color.Black; 
                Bt_Read[i].Font = ft;
                // Read goes left of Write, and the radio buttons continue leftward from it after a
                // 10 px gap.
                Bt_Read[i].Location = new Point(Bt_Write[i].Left - Bt_Read[i].Width,Bt_Write[i].Top);
                Pl_Tables[i].Controls.Add(Bt_Read[i]);
                Bt_Read[i].Click += new EventHandler(Bt_Read_Click);
                Bt_Read[i].MouseHover += new EventHandler(Bt_Read_MouseHover);
                Bt_Read[i].MouseLeave += new EventHandler(Bt_Read_MouseLeave);
                //10
                Rb_DEC[i] = new RadioButton();
                Rb_DEC[i].Size = new Size(Convert.ToInt32(int_control_base_width * flt_zoom_factor),Convert.ToInt32(int_control_base_height * flt_zoom_factor));
                Rb_DEC[i].BackColor = System.Drawing.Color.Gainsboro;
                Rb_DEC[i].Font = ft;
                Rb_DEC[i].Text = "DEC";
                Rb_DEC[i].Name = i.ToString();
                Rb_DEC[i].Location = new Point(Bt_Read[i].Left - Rb_DEC[i].Width - 10,Bt_Read[i].Top);
                Rb_DEC[i].Checked = false;
                Pl_Tables[i].Controls.Add(Rb_DEC[i]);
                Rb_DEC[i].Click += new EventHandler(Rb_DEC_Click);
                //11
                Rb_ASC[i] = new RadioButton();
                Rb_ASC[i].Size = new Size(Convert.ToInt32(int_control_base_width * flt_zoom_factor),Convert.ToInt32(int_control_base_height * flt_zoom_factor));
                Rb_ASC[i].BackColor = System.Drawing.Color.Gainsboro;
                Rb_ASC[i].Text = "ASC";
                Rb_ASC[i].Name = i.ToString();
                Rb_ASC[i].Font = ft;
                Rb_ASC[i].Location = new Point(Rb_DEC[i].Left - Rb_ASC[i].Width,Rb_DEC[i].Top);
                Rb_ASC[i].Checked = false;
                Pl_Tables[i].Controls.Add(Rb_ASC[i]);
                Rb_ASC[i].Click += new EventHandler(Rb_ASC_Click);
                //12
                Rb_HEX[i] = new RadioButton();
                Rb_HEX[i].Size = new Size(Convert.ToInt32(int_control_base_width * flt_zoom_factor),Convert.ToInt32(int_control_base_height * flt_zoom_factor));
                Rb_HEX[i].BackColor = System.Drawing.Color.Gainsboro;
                Rb_HEX[i].Text = "HEX";
                Rb_HEX[i].Name = i.ToString();
                Rb_HEX[i].Font = ft;
                Rb_HEX[i].Location = new Point(Rb_ASC[i].Left - Rb_HEX[i].Width,Rb_ASC[i].Top);
                // HEX is the only option checked at build time, so HEX is the starting display
                // format.
                Rb_HEX[i].Checked = true;
                Pl_Tables[i].Controls.Add(Rb_HEX[i]);
                Rb_HEX[i].Click += new EventHandler(Rb_HEX_Click);
            }
        }
        /// <summary>
        /// Builds the headers and the cell grid for each page. Array sizes come from row and
        /// column, while the text box sizes, offsets and MaxLength use the int_ fields, so callers
        /// should pass values that match those fields.
        /// </summary>
        private void CreateTabpage(int tab_num,int row,int column,int cellbyte)
        {
            Lb_Horizontal = new Label[tab_num,column];
            Lb_Vertical = new Label[tab_num,row];
            // Jagged by page: each page gets its own [row, column] grid of text boxes.
            Tb_Data = new TextBox[tab_num][,];
            //Handle HORIZONTAL Label                                      
            for(int i = 0;i < tab_num;i++)
            {
                Tb_Data[i] = new TextBox[row,column];
                for(int j = 0;j < Lb_Horizontal.GetLength(1);j++)
                {
                    Lb_Horizontal[i,j] = new Label();
                    Lb_Horizontal[i,j].Size = new Size(Convert.ToInt32(int_base_width * int_cell_byte * flt_zoom_factor),Convert.ToInt32(int_hor_lb_height * flt_zoom_factor));
                    // Column headers sit just below the table tab strip (Pb_Simbol.Bottom),
                    // starting after the row-label column, and each step overlaps the previous one
                    // by 2 px.
                    Lb_Horizontal[i,j].Location = new Point(Convert.ToInt32(int_ver_lb_width * flt_zoom_factor + j * (int_base_width * flt_zoom_factor * int_cell_byte - 2)),Pb_Simbol[i].Bottom);
                    Lb_Horizontal[i,j].BackColor = System.Drawing.Color.Gainsboro;
                    Lb_Horizontal[i,j].Font = ft;
                    // Headers count bytes in hex: with 2 bytes per cell, column 5 reads "A". For
                    // an NVR table they count cells instead, so the same column reads "5".
                    if(!bl_is_nvr)
                    {
                        Lb_Horizontal[i,j].Text = Convert.ToString((int_cell_byte * j),16).ToUpper();
                    }
                    else
                    {
                        Lb_Horizontal[i,j].Text = Convert.ToString((j),16).ToUpper();
                    }
                    Lb_Horizontal[i,j].TextAlign = ContentAlignment.MiddleCenter;
                    Pl_Tables[i].Controls.Add(Lb_Horizontal[i,j]);
                }
                //Handle VERTICAL Label   
                for(int j = 0;j < Lb_Vertical.GetLength(1);j++)
                {
                    Lb_Vertical[i,j] = new Label();
                    Lb_Vertical[i,j].Size = new Size(Convert.ToInt32(int_ver_lb_width * flt_zoom_factor),Convert.ToInt32(int_base_height * flt_zoom_factor));
                    Lb_Vertical[i,j].Location = new Point(0,Convert.ToInt32(int_hor_lb_height * flt_zoom_factor + int_hor_tab_height * flt_zoom_factor + int_title_height * flt_zoom_factor + (int_base_height * flt_zoom_factor - 2) * j));
                    Lb_Vertical[i,j].BackColor = System.Drawing.Color.Gainsboro;
                    Lb_Vertical[i,j].Font = ft;
                    // Only a 16-row table gets row labels, the row index in hex followed by "0":
                    // row 10 reads "A0". Other row counts leave the labels blank.
                    if(int_row == 16)
                        Lb_Vertical[i,j].Text = Convert.ToString(j,16).ToUpper() + "0";
                    else
                        Lb_Vertical[i,j].Text = "";
                    Lb_Vertical[i,j].TextAlign = ContentAlignment.MiddleCenter;
                    Pl_Tables[i].Controls.Add(Lb_Vertical[i,j]);
                }
                //Handle TABLEDATA TextBox   
                for(int j = 0;j < Tb_Data[i].GetLength(0);j++)
                {
                    for(int k = 0;k < Tb_Data[i].GetLength(1);k++)
                    {
                        Tb_Data[i][j,k] = new TextBox();
                        // The name "page,row,column" identifies the cell to the shared KeyPress
                        // handler, e.g. "0,3,15".
                        Tb_Data[i][j,k].Name = i.ToString() + "," + j.ToString() + "," + k.ToString();
                        Tb_Data[i][j,k].Size = new Size(Convert.ToInt32(int_base_width * int_cell_byte * flt_zoom_factor), Convert.ToInt32(int_base_height * flt_zoom_factor));
                        // Uses the same x steps as the column headers and the same y steps as the
                        // row labels, so each text box lines up with both.
                        Tb_Data[i][j,k].Location = new Point(Convert.ToInt32(int_ver_lb_width * flt_zoom_factor + k * (int_base_width * int_cell_byte * flt_zoom_factor - 2)),Convert.ToInt32(int_hor_lb_height * flt_zoom_factor + int_hor_tab_height * flt_zoom_factor + int_title_height * flt_zoom_factor + (int_base_height * flt_zoom_factor - 2) * j));
                        Tb_Data[i][j,k].Text = "";
                        Tb_Data[i][j,k].Font = ft2;
                        Tb_Data[i][j,k].Multiline = true;
                        Tb_Data[i][j,k].TextAlign = HorizontalAlignment.Center;
                        // Allows two characters per byte, e.g. 4 characters for a 2-byte cell.
                        Tb_Data[i][j,k].MaxLength = 2 * int_cell_byte;
                        Tb_Data[i][j,k].CharacterCasing = CharacterCasing.Upper;
                        Pl_Tables[i].Controls.Add(Tb_Data[i][j,k]);
                        // Keeps each text box in front of the panel's other controls, which also
                        // decides whose edge shows where neighbours overlap by 2 px.
                        Tb_Data[i][j,k].BringToFront();
                        Tb_Data[i][j,k].KeyPress += new KeyPressEventHandler(Tb_Data_KeyPress);
                    }
                }
            }
        }
        /// <summary>
        /// Needs Tab_Table_Group from CreateMSATable. Adds group_num pages to every page's group
        /// strip, each titled with its index and with tooltip "Group" plus that index.
        /// </summary>
        private void CreateGroup(int tab_num,int group_num)
        {
            Tp_Group = new TabPage[tab_num,group_num];
            for(int i = 0;i < tab_num;i++)
            {
                for(int j = 0;j < group_num;j++)
                {
                    Tp_Group[i,j] = new TabPage();
                    Tp_Group[i,j].BackColor = System.Drawing.Color.White;
                    Tp_Group[i,j].Text = j.ToString();
                    Tp_Group[i,j].ToolTipText = "Group" + j.ToString();
                    Tp_Group[i,j].Font = ft;
                    Tab_Table_Group[i].TabPages.Add(Tp_Group[i,j]);
                }
            }
        }
        private void Tab_Table_Group_SelectedIndexChanged(object sender,EventArgs e)
        {
            TabControl tab = (TabControl)sender;
            // The tab control's Name holds its page index as text, so the first index is parsed
            // from it. SelectedIndex is the group. A group with no part_config entry passes null
            // to LoadTab. Mono raises this event already when CreateGroup adds the first group,
            // before HandleConfigInfo has built part_config; that selection loads nothing.
            if(part_config != null)
            LoadTab(Convert.ToInt32(tab.Name.Trim()),tab.SelectedIndex,part_config[Convert.ToInt32(tab.Name.Trim()),tab.SelectedIndex]);
        }
        /// <summary>
        /// Switching tables resets the page to HEX. A 16-row table then reloads its active cells,
        /// any other size goes through LorHTable, and both end in LoadBuffer. When bl_tab_clear is
        /// set only the HEX reset happens.
        /// </summary>
        private void Tab_Tables_SelectedIndexChanged(object sender,EventArgs e)    
        {
            TabControl tab = (TabControl)sender;
            // A strip with no pages has no table to load, so nothing runs.
            if(tab.TabPages.Count > 0)
            {
                Rb_HEX[Convert.ToInt32(tab.Name.Trim())].Checked = true;
                if(!bl_tab_clear)
                {
                    if(int_row == 16)
                    {
                        LoadActiveCells(tab);
                        LoadBuffer(tab);
                    }
                    else
                    {
                        LorHTable(sender);
                        LoadBuffer(tab);
                    }
                }
            }
        }
        /// <summary>
        /// Allocates only the outer [page, group] arrays; each entry stays null until
        /// HandleConfigInfo sizes it. LoadBuffer skips null entries, so groups with no config show
        /// nothing.
        /// </summary>
        private void CreateBuffer(int tab_num,int group_num)
        {
            if(!bl_is_nvr)
            {
                StrArr_Read_Buffer = new string[tab_num,group_num][,];
                StrArr_Read_Compare_Buffer = new string[tab_num,group_num][,];
            }
            else
            {
                StrArr_Read_Buffer = new string[tab_num,group_num][,];
                StrArr_Read_Compare_Buffer = new string[tab_num,group_num][,];
            }
        }
        /// <summary>
        /// Turns the parallel "---"-separated property lists into one record per table, joining the
        /// i-th entries of name, device, frame, address, format, length, description and delay in
        /// that order.
        /// </summary>
        private void HandleTableInfo()
        {
            string[] sarr_split = new String[]{"---"};
            // The number of names sets the record count, so every other list needs at least that
            // many entries or the indexing below throws IndexOutOfRangeException.
            int array_num = Str_MSA_Table_Name.Split(sarr_split,StringSplitOptions.RemoveEmptyEntries).Length;
            // RemoveEmptyEntries drops empty fields, so "a------b" gives two entries and any later
            // entry moves up one slot.
            string[] sarr_dev = Str_MSA_Table_Dev.Split(sarr_split,StringSplitOptions.RemoveEmptyEntries);
            string[] sarr_comm_frame = Str_MSA_Table_Comm_Frame.Split(sarr_split,StringSplitOptions.RemoveEmptyEntries);
            string[] sarr_init_add = Str_MSA_Table_Init_Addr.Split(sarr_split,StringSplitOptions.RemoveEmptyEntries);
            string[] sarr_data_format = Str_MSA_Table_Data_Format.Split(sarr_split,StringSplitOptions.RemoveEmptyEntries);
            string[] sarr_data_length = Str_MSA_Table_Data_Length.Split(sarr_split,StringSplitOptions.RemoveEmptyEntries);
            string[] sarr_name = Str_MSA_Table_Name.Split(sarr_split,StringSplitOptions.RemoveEmptyEntries);
            string[] sarr_des = Str_MSA_Table_Des.Split(sarr_split,StringSplitOptions.RemoveEmptyEntries);
            string[] sarr_delay = Str_MSA_Table_Delay.Split(sarr_split,StringSplitOptions.RemoveEmptyEntries);
            table_info_config = new string[array_num];
            for(int i = 0;i < array_num;i++)
            {
                table_info_config[i] = sarr_name[i] + "---" + sarr_dev[i] + "---"  + sarr_comm_frame[i] + "---"
                    + sarr_init_add[i] + "---" + sarr_data_format[i] + "---" + sarr_data_length[i] + "---" 
                    + sarr_des[i] + "---" + sarr_delay[i];
            }
        }
        /// <summary>
        /// Fills part_config[page, group] from entries shaped "P:G...---name1,name2,...", allocates
        /// one empty-string buffer row per named table, then loads group 0 of every page.
        /// </summary>
        private void HandleConfigInfo(int tab_num,int group_num,string[] table_config)
        {
            string[] sarr_split = new String[]{"---"};
            part_config = new string[tab_num,group_num];
            // Only the outer array is created here.
            Tp_Tables = new TabPage[tab_num][];
            if(table_config != null)
            {
                for(int i = 0;i < table_config.Length;i++)
                {
                    // Only the characters at positions 0 and 2 are read, so each index is a single
                    // digit: "1:3:..." gives page 1, group 3. A non-digit there makes
                    // Convert.ToInt32 throw FormatException.
                    int tab_index = Convert.ToInt32((table_config[i].Trim()[0]).ToString());
                    int group_index = Convert.ToInt32(table_config[i].Trim()[2].ToString());
                    // Entries whose page or group is outside the allocated range are ignored. A
                    // repeated page and group replaces the earlier entry and its buffers.
                    if(tab_index < part_config.GetLength(0) && group_index < part_config.GetLength(1))
                    {
                        part_config[tab_index,group_index] = table_config[i].Trim();
                        // The text after the first "---" is split on commas, and its count sets
                        // how many tables the group holds: "0:0:2---A,B" gives 2.
                        int tables_num = table_config[i].Trim().Split(sarr_split,StringSplitOptions.RemoveEmptyEntries)[1].Split(new char[]{','}).Length;
                        // Each table keeps a flat row * column array, which LoadBuffer indexes as
                        // row * int_column + column.
                        StrArr_Read_Buffer[tab_index,group_index] = new string[tables_num,int_row * int_column];
                        StrArr_Read_Compare_Buffer[tab_index,group_index] = new string[tables_num,int_row * int_column];
                        for(int j = 0;j < tables_num;j++)
                        {
                            for(int k = 0;k < int_row * int_column;k++)
                            {
                                // Cells start as "" rather than null, so the Trim in LoadBuffer
                                // works before any read has filled them.
                                StrArr_Read_Buffer[tab_index,group_index][j,k] = "";
                                StrArr_Read_Compare_Buffer[tab_index,group_index][j,k] = "";
                            }
                        }
                    }
                }
            }
            else
            {
                // With no config, every table name goes into page 0, group 0. part_config[0,0]
                // starts null, and C# concatenation treats null as "", so the first append works.
                string[] arr_t = Str_MSA_Table_Name.Split(sarr_split,StringSplitOptions.RemoveEmptyEntries);
                for(int i = 0;i < arr_t.Length;i++)
                {
                    part_config[0,0] = part_config[0,0] + arr_t[i] + ",";
                }
                part_config[0,0] = part_config[0,0].TrimEnd(new char[]{','});
                // Builds the same shape that the parsing branch reads: names "A---B" become
                // "0:0:2---A,B".
                part_config[0,0] = "0:0:" + arr_t.Length + "---" + part_config[0,0];
                int tables_num = part_config[0,0].Trim().Split(sarr_split,StringSplitOptions.RemoveEmptyEntries)[1].Split(new char[]{','}).Length;
                StrArr_Read_Buffer[0,0] = new string[tables_num,int_row * int_column];
                StrArr_Read_Compare_Buffer[0,0] = new string[tables_num,int_row * int_column];
                for(int j = 0;j < tables_num;j++)
                {
                    for(int k = 0;k < int_row * int_column;k++)
                    {
                        StrArr_Read_Buffer[0,0][j,k] = "";
                        StrArr_Read_Compare_Buffer[0,0][j,k] = "";
                    }
                }
            }
            // Shows group 0 of each page. Pages that have no group-0 entry pass null to LoadTab.
            for(int i = 0;i < tab_num;i++)
            {
                LoadTab(i,0,part_config[i,0]);
            }
        }
        /// <summary>
        /// Copies the selected table of the selected group into page's grid, reading from the
        /// compare buffer when bl_open_compare_buffer is set and from the read buffer otherwise.
        /// </summary>
        private void LoadBuffer(TabControl tab)
        {
            int tab_index = Convert.ToInt32(tab.Name.Trim());
            int group_index = 0;
            int table_index = 0;
            // A page with no group tabs keeps group and table 0 but loads nothing.
            if(Tab_Table_Group[tab_index].TabPages.Count > 0)
            {
                group_index = Tab_Table_Group[tab_index].SelectedIndex;
                table_index = tab.SelectedIndex;
                if(!bl_open_compare_buffer)
                {
                    if(StrArr_Read_Buffer[tab_index,group_index] != null)
                    {
                        for(int i = 0;i < Tb_Data[tab_index].GetLength(0);i++)
                        {
                            for(int j = 0;j < Tb_Data[tab_index].GetLength(1);j++)
                            {
                                if(Tb_Data[tab_index][i,j].Enabled)
                                {
                                    // Cell (i, j) reads flat index i * int_column + j: with 16
                                    // columns, row 2 column 3 is index 35. Enabled cells also get
                                    // their background reset to white.
                                    Tb_Data[tab_index][i,j].Text = StrArr_Read_Buffer[tab_index,group_index][table_index,i * int_column + j].Trim();
                                    Tb_Data[tab_index][i,j].BackColor = Color.White;
                                }
                                else
                                {
                                    // Disabled cells are blanked in normal mode. In compare mode
                                    // the branch below leaves them unchanged.
                                    Tb_Data[tab_index][i,j].Text = "";
                                }
                            }
                        }
                    }
                }
                else
                {
                    if(StrArr_Read_Compare_Buffer[tab_index,group_index] != null)
                    {
                        for(int i = 0;i < Tb_Data[tab_index].GetLength(0);i++)
                        {
                            for(int j = 0;j < Tb_Data[tab_index].GetLength(1);j++)
                            {
                                if(Tb_Data[tab_index][i,j].Enabled)
                                {
                                    Tb_Data[tab_index][i,j].Text = StrArr_Read_Compare_Buffer[tab_index,group_index][table_index,i * int_column + j].Trim();
                                    Tb_Data[tab_index][i,j].BackColor = Color.White;
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
