/*
 * Lays out the whole table control for a scale factor f: every size, offset and font comes from
 * the shared int_* base dimensions multiplied by f. Sections are stacked top to bottom in order:
 * the Info group, the comp buffer group, the scrolling table panel, and the control group. Each
 * table tab then gets its own panel, with a title, a symbol, a vertical group tab strip, a
 * horizontal tab strip, header labels, data cells and buttons. Many controls are placed from
 * another control's Right, Left or Bottom, so that control must be sized first. LoadChecksumTable
 * runs last.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using WeifenLuo.WinFormsUI.Docking;
using TWControl;
using Utility;
using Module_Setup;
using Table_Mapping;

/// <summary>
/// MSA_Table_256Byte
/// </summary>
namespace MSA_Table_256Byte
{
    public partial class MSA_Table_256Byte : TWControl.TWControl
    {
        /// <summary>
        /// 辦理字型、尺寸改變
        /// </summary>
        /// <param name="f"></param>
        private void ResizeTables(float f)
        {


            // Two height formulas are chosen here and again for Pl_Table. Adjacent cells overlap
            // by 2 pixels, so the grid spans (rows-1)*(h*f-2)+h*f. For example, 16 rows at base
            // height 20 and f=1 give 15*18+20 = 290 pixels.
            if (int_row == 16)
            {
                // Width follows the same overlap rule for columns of int_cell_byte cells each. For
                // example, 16 columns, base width 10, int_cell_byte 2 and f=1 give 15*18+20 = 290,
                // plus the row-label width and 5. This branch leaves out int_ver_tab_width.
                this.Size = new Size(Convert.ToInt32(((int_column - 1) * (int_base_width * f * int_cell_byte - 2) + int_base_width * f * int_cell_byte + int_ver_lb_width * f + 5)), Convert.ToInt32((int_row - 1) * (int_base_height * f - 2) + int_base_height * f + int_hor_tab_height * f + int_hor_lb_height * f + int_title_height * f + (int_title_height_comp * f + 12) + int_control_base_height * f + 10 + (int_info_base_height * f * int_info_item_num + 12)));
            }
            else
            {
                // Adds the vertical tab width and doubles the whole table block (grid, tab strip,
                // labels, title, control row and 10). The comp buffer and Info heights are then
                // added once.
                this.Size = new Size(Convert.ToInt32(((int_column - 1) * (int_base_width * f * int_cell_byte - 2) + int_base_width * f * int_cell_byte + int_ver_tab_width * f + int_ver_lb_width * f + 5)), Convert.ToInt32(((int_row - 1) * (int_base_height * f - 2) + int_base_height * f + int_hor_tab_height * f + int_hor_lb_height * f + int_title_height * f + int_control_base_height * f + 10) * 2 + (int_title_height_comp * f + 12) + (int_info_base_height * f * int_info_item_num + 12)));
            }

          
            ///Info
            this.Grb_Info.Size = new Size(Convert.ToInt32(this.Width - 5), Convert.ToInt32(int_info_base_height * f * (int_info_item_num - 1) + 15));
            // The Info group spans the control's width less 5 and has room for int_info_item_num-1
            // rows plus 15 pixels.
            this.Grb_Info.Location = new Point(2, 0);
                      
      
            // The rows laid out below can be taller than this panel's height; AutoScroll then
            // shows a scroll bar instead of clipping them.
            this.Pl_Info.Size = new Size(Convert.ToInt32(Grb_Info.Width - 5), Convert.ToInt32(int_info_base_height * f * (int_info_item_num - 1)));
            Pl_Info.AutoScroll = true;
            this.Pl_Info.Location = new Point(2, 10);

     
            Size Int_Info_lb_item_size = new Size(Convert.ToInt32(int_info_lb_width * f), Convert.ToInt32(int_info_lb_height * f));
            // Text box width is whatever is left of the panel after the label and one control-base
            // width.
            Size Int_Info_tb_item_size = new Size(Convert.ToInt32(Pl_Info.Width - int_info_lb_width * f - int_control_base_width * f * 1), Convert.ToInt32(int_control_base_height * f));
            Size Int_Info_control_item_size = new Size(Convert.ToInt32(int_control_base_width * f), Convert.ToInt32(int_control_base_height * f));

            // pos holds the bottom edge of the previous Info row, so each next row starts directly
            // under it.
            int pos = 0;
#region 1
            //1
            this.Lb_PN.Font = this.ft;
            this.Lb_PN.Size = Int_Info_lb_item_size;
            this.Tb_PN.Size = Int_Info_tb_item_size;
            this.Tb_PN.Font = this.ft;
            // The first row sits at y=0, and each control is chained from the previous one's Right
            // edge.
            this.Tb_PN.Location = new Point(this.Lb_PN.Right, 0);
            this.Bt_Read_PN.Font = this.ft;
            this.Bt_Read_PN.Size = Int_Info_control_item_size;
            this.Bt_Read_PN.Location = new Point(this.Tb_PN.Right, 0);
            this.Bt_Set_PN.Font = this.ft;
            this.Bt_Set_PN.Size = Int_Info_control_item_size;
            this.Bt_Set_PN.Location = new Point(this.Bt_Read_PN.Right, 0);


            // Every control in a row shares one height, so the Read button's Bottom serves as the
            // row's bottom.
            pos = this.Bt_Read_PN.Bottom;
#endregion

#region 2
            //2
            this.Lb_SN.Font = this.ft;
            this.Lb_SN.Size = Int_Info_lb_item_size;
            this.Lb_SN.Location = new Point(0, pos);
            this.Tb_SN.Size = Int_Info_tb_item_size;
            this.Tb_SN.Font = this.ft;
            this.Tb_SN.Location = new Point(this.Lb_SN.Right, pos);
            this.Bt_Read_SN.Font = this.ft;
            this.Bt_Read_SN.Size = Int_Info_control_item_size;
            this.Bt_Read_SN.Location = new Point(this.Tb_SN.Right, pos);
            this.Bt_Set_SN.Font = this.ft;
            this.Bt_Set_SN.Size = Int_Info_control_item_size;
            this.Bt_Set_SN.Location = new Point(this.Bt_Read_SN.Right, pos);

            pos = this.Bt_Read_SN.Bottom;
#endregion

#region 3
            //3
            this.Lb_FW.Font = this.ft;
            this.Lb_FW.Size = Int_Info_lb_item_size;
            this.Lb_FW.Location = new Point(0, pos);
            this.Tb_FW.Size = Int_Info_tb_item_size;
            this.Tb_FW.Font = this.ft;
            this.Tb_FW.Location = new Point(this.Lb_FW.Right, pos);
            this.Bt_Read_FW.Font = this.ft;
            this.Bt_Read_FW.Size = Int_Info_control_item_size;
            // The FW row has only a Read button, so it is shorter on the right than the two rows
            // above.
            this.Bt_Read_FW.Location = new Point(this.Tb_FW.Right, pos);

            pos = this.Bt_Read_FW.Bottom;
            #endregion

            //設定 comp buffer
            Grb_Comp_Buf.Size = new Size(Convert.ToInt32(this.Width - 5), Convert.ToInt32(int_title_height_comp * f + 12));
            // Placed at Grb_Info.Bottom, so the Info group must already have its final size.
            Grb_Comp_Buf.Location = new Point(2, Grb_Info.Bottom);
            
            this.Chk_Comp_Buf.Font = ft1;
            this.Chk_Comp_Buf.Size = new Size(Convert.ToInt32(int_title_chk_width * f), Convert.ToInt32(int_title_height_comp * f));
            this.Chk_Comp_Buf.Location = new Point(5, 10);

            this.Bt_View_Comp_Buf.Font = ft1;
            Bt_View_Comp_Buf.Size = new Size(Convert.ToInt32(int_title_bt_width * f), Convert.ToInt32(int_title_height_comp * f));
            // Right-aligned: the View button ends 5 pixels inside the group, and the Set button is
            // placed immediately to its left.
            Bt_View_Comp_Buf.Location = new Point(Convert.ToInt32(Grb_Comp_Buf.Width - 5) - Bt_View_Comp_Buf.Width, 10);

            this.Bt_Set_Comp_Buf.Font = ft1;
            Bt_Set_Comp_Buf.Size = new Size(Convert.ToInt32(int_title_bt_width * f), Convert.ToInt32(int_title_height_comp * f));
            Bt_Set_Comp_Buf.Location = new Point(this.Bt_View_Comp_Buf.Left - this.Bt_Set_Comp_Buf.Width, 10);
          
            //Table


            Pl_Table.AutoScroll = true;
            // Matches the branch used for this.Size, but with 2 pixels of slack instead of 10 and
            // without the comp buffer and Info heights.
            if (int_row == 16)
            {
                Pl_Table.Size = new Size(Convert.ToInt32((this.Width - 5)), Convert.ToInt32((int_row - 1) * (int_base_height * f - 2) + int_base_height * f + int_hor_tab_height * f + int_hor_lb_height * f + int_title_height * f + int_control_base_height * f + 2));
            }
            else
            {                
                Pl_Table.Size = new Size(Convert.ToInt32((this.Width - 5)), Convert.ToInt32(((int_row - 1) * (int_base_height * f - 2) + int_base_height * f + int_hor_tab_height * f + int_hor_lb_height * f + int_title_height * f + int_control_base_height * f + 2) * 2));
            }
            // The table panel starts right under the comp buffer group; its tab panels scroll
            // inside it.
            Pl_Table.Location = new Point(2, Grb_Comp_Buf.Bottom);
         

            

            ///control
            this.Grb_Control.Size = new Size(Convert.ToInt32(this.Width - 5), Convert.ToInt32(int_info_base_height * f + 10));
            // The control group starts 5 pixels above the table panel's bottom, so the two overlap
            // slightly.
            this.Grb_Control.Location = new Point(2, Pl_Table.Bottom - 5);

     
            this.Pl_Control.Size = new Size(Convert.ToInt32(this.Width - 5-5), Convert.ToInt32(int_info_base_height * f));
            Pl_Control.AutoScroll = true;
            this.Pl_Control.Location = new Point(2, 5);

            // Per-tab layout: each of the Int_MSA_Table_Tab_Num tab panels and its child controls
            // are sized and placed here.
            for (int j = 0; j < Int_MSA_Table_Tab_Num; j++)
            {
               
                #region Pl_Tables
                this.Pl_Tables[j].Size = new Size(Pl_Table.Width, Convert.ToInt32((int_row - 1) * (int_base_height * f - 2) + int_base_height * f + int_hor_tab_height * f + int_hor_lb_height * f + int_title_height * f + int_control_base_height * f));               
                // Tab panels are stacked with a 5-pixel gap. For example, at a height of 400, tab
                // 0 is at y=0 and tab 1 is at y=405.
                this.Pl_Tables[j].Location = new Point(0, (this.Pl_Tables[j].Height + 5) * j);
                #endregion

                #region Table Name          
                Lb_Part_Index[j].Size = new Size(Pl_Tables[j].Width, Convert.ToInt32(int_title_height * f ));
                // A new bold Font is built from ft1 on every resize, giving the title the same
                // face and size in bold.
                Lb_Part_Index[j].Font = new Font(ft1.Name, ft1.Size, FontStyle.Bold);
                Lb_Part_Index[j].Location = new Point(0, 0);
                #endregion

                #region Pb_Simbol
                this.Pb_Simbol[j].SizeMode = PictureBoxSizeMode.Zoom;
                this.Pb_Simbol[j].Size = new Size(Convert.ToInt32(int_ver_tab_width * f), Convert.ToInt32(int_hor_tab_height * f));
                // The symbol occupies the corner just below the title, one vertical-tab width wide
                // and one horizontal-tab height tall.
                this.Pb_Simbol[j].Image = Properties.Resources.table_simbol;
                this.Pb_Simbol[j].Location = new Point(0, Convert.ToInt32(int_title_height * f));
                #endregion

                #region Table_Group
                this.Tab_Table_Group[j].Alignment = TabAlignment.Left;
                this.Tab_Table_Group[j].Appearance = TabAppearance.Normal;
                // With OwnerDrawFixed, the TabControl raises DrawItem for each header instead of
                // drawing the text itself.
                this.Tab_Table_Group[j].DrawMode = TabDrawMode.OwnerDrawFixed;
                this.Tab_Table_Group[j].SizeMode = TabSizeMode.Fixed;
                // Name holds the tab index j as text.
                this.Tab_Table_Group[j].Name = j.ToString();
                this.Tab_Table_Group[j].ShowToolTips = true;
                this.Tab_Table_Group[j].Font = this.ft;
                this.Tab_Table_Group[j].Size = new Size(Convert.ToInt32(int_ver_tab_width * f), Convert.ToInt32((int_row - 1) * (int_base_height * f - 2) + int_base_height * f + int_hor_lb_height * f));
                
                this.Tab_Table_Group[j].Location = new Point(0, this.Pb_Simbol[j].Bottom);
                // With Alignment Left, ItemSize.Width runs along the vertical strip, so the strip
                // height (less 5) is split evenly among the groups. For example, a height of 300
                // and 4 groups give 295/4 = 73 by integer division. A group count of zero would
                // throw.
                this.Tab_Table_Group[j].ItemSize = new Size((Tab_Table_Group[j].Height - 5) / Int_MSA_Table_Table_Group_Num, Tab_Table_Group[j].Width);//修改每個Item 的Size
                #endregion

                #region Horizontal
                this.Tab_Tables[j].Name = j.ToString();
                this.Tab_Tables[j].ShowToolTips = true;
                this.Tab_Tables[j].Font = this.ft;
                // Width covers the row-label column plus all data columns, using the same 2-pixel
                // overlap as the cells.
                this.Tab_Tables[j].Size = new Size(Convert.ToInt32((int_column - 1) * (int_base_width *int_cell_byte * f - 2) + int_base_width * f * int_cell_byte + int_ver_lb_width * f), Convert.ToInt32(int_hor_tab_height * f));
                // The horizontal tab strip shares its top edge with the symbol picture.
                this.Tab_Tables[j].Location = new Point(0, this.Pb_Simbol[j].Top);

                this.Pb_Visual[j].Size = new Size(Convert.ToInt32(int_ver_lb_width * f), Convert.ToInt32(int_hor_lb_height * f));
                
                // Fills the corner right of the group strip and below the horizontal tabs, above
                // the row labels.
                this.Pb_Visual[j].Location = new Point(Tab_Table_Group[j].Right, Tab_Tables[j].Bottom);
                #endregion

                #region control
                #region Button

                this.Bt_Clear[j].Size = new Size(Convert.ToInt32(int_control_base_width * f), Convert.ToInt32(int_control_base_height * f));
                this.Bt_Clear[j].Font = this.ft;
                // The button row is built right to left: Clear sits at the panel's right edge
                // below the group strip, and each later control is placed from an earlier one's
                // Left edge.
                Bt_Clear[j].Location = new Point(Pl_Tables[j].Width - Bt_Clear[j].Width,Tab_Table_Group[j].Bottom);

                this.Bt_Save[j].Size = new Size(Convert.ToInt32(int_control_base_width * f), Convert.ToInt32(int_control_base_height * f));
                
                this.Bt_Save[j].Font = this.ft;               
                Bt_Save[j].Location = new Point(Bt_Clear[j].Left - this.Bt_Save[j].Width, Bt_Clear[j].Top);

                this.Bt_Write[j].Size = new System.Drawing.Size(Convert.ToInt32(int_control_base_width * f), Convert.ToInt32(int_control_base_height * f));
                this.Bt_Write[j].Font = this.ft;                
                Bt_Write[j].Location = new Point(Bt_Clear[j].Left - this.Bt_Write[j].Width, Bt_Save[j].Top);

                this.Bt_Read[j].Size = new Size(Convert.ToInt32(int_control_base_width * f), Convert.ToInt32(int_control_base_height * f));
                this.Bt_Read[j].Font = this.ft;
                Bt_Read[j].Location = new Point(Bt_Write[j].Left - this.Bt_Read[j].Width, Bt_Write[j].Top);

                this.Rb_DEC[j].Size = new Size(Convert.ToInt32(int_control_base_width * f), Convert.ToInt32(int_control_base_height * f));
                this.Rb_DEC[j].Font = this.ft;
                // A 10-pixel gap separates the radio buttons from the action buttons.
                Rb_DEC[j].Location = new Point(Bt_Read[j].Left - this.Rb_DEC[j].Width - 10, Bt_Read[j].Top);

                this.Rb_ASC[j].Size = new Size(Convert.ToInt32(int_control_base_width * f), Convert.ToInt32(int_control_base_height * f));
                this.Rb_ASC[j].Font = this.ft;
                Rb_ASC[j].Location = new Point(Rb_DEC[j].Left - this.Rb_ASC[j].Width, Rb_DEC[j].Top);

                this.Rb_HEX[j].Size = new Size(Convert.ToInt32(int_control_base_width * f), Convert.ToInt32(int_control_base_height * f));
                this.Rb_HEX[j].Font = this.ft;
                Rb_HEX[j].Location = new Point(Rb_ASC[j].Left - this.Rb_HEX[j].Width, Rb_ASC[j].Top);
                #endregion

                #endregion
            }

            for (int j = 0; j < Int_MSA_Table_Tab_Num; j++)
            {
                // GetLength(1) is the number of column headers kept for each tab.
                for (int i = 0; i < Lb_Horizontal.GetLength(1); i++)
                {
                    #region Lb_Horizontal

                    Lb_Horizontal[j,i].Size = new Size(Convert.ToInt32(int_base_width * int_cell_byte * f), Convert.ToInt32(int_hor_lb_height * f));
                    // x = label width + (cell width - 2) * i, so headers line up with the data
                    // columns. For example, with a label width of 40, base width 10, int_cell_byte
                    // 2 and f=1, column 3 starts at 40+18*3 = 94.
                    Lb_Horizontal[j, i].Location = new Point(Convert.ToInt32(int_ver_lb_width * f + (int_base_width * f * int_cell_byte - 2) * i), this.Pb_Simbol[j].Bottom);                                                            
                    Lb_Horizontal[j, i].Font = this.ft;                    

                    #endregion

                }

                for (int i = 0; i < Lb_Vertical.GetLength(1); i++)
                {
                    #region Lb_Vertical

                    Lb_Vertical[j, i].Size = new Size(Convert.ToInt32(int_ver_lb_width * f), Convert.ToInt32(int_base_height * f));
                    // Row labels start below the title, the horizontal tab strip and the column
                    // headers, and step down by the cell height less 2 pixels.
                    Lb_Vertical[j, i].Location = new Point(0, Convert.ToInt32(int_hor_lb_height * f + int_hor_tab_height * f + int_title_height * f + (int_base_height * f - 2) * (i+0)));                    
                    Lb_Vertical[j, i].Font = this.ft;                    

                    #endregion

                }

                #region Tb_Data

                // Tb_Data[j] is a rows-by-columns array of text boxes. It uses the same offsets as
                // the header and row labels, so each cell sits under its column header and beside
                // its row label.
                for (int h = 0; h < this.Tb_Data[j].GetLength(0); h++)
                    for (int i = 0; i < this.Tb_Data[j].GetLength(1); i++)
                    {
                        this.Tb_Data[j][h, i].Size = new Size(Convert.ToInt32(int_base_width * int_cell_byte * f), Convert.ToInt32(int_base_height * f));
                        this.Tb_Data[j][h, i].Location = new Point(Convert.ToInt32(int_ver_lb_width * f + (int_base_width * int_cell_byte * f - 2) * i), Convert.ToInt32(int_hor_lb_height * f + int_hor_tab_height * f + int_title_height * f + (int_base_height * f - 2) * h));

                        // A single-line TextBox takes its height from its font; Multiline lets the
                        // height set just above take effect.
                        this.Tb_Data[j][h, i].Multiline = true;
                        this.Tb_Data[j][h, i].TextAlign = HorizontalAlignment.Center;
                        // Data cells use ft2, while the labels and buttons use ft.
                        this.Tb_Data[j][h, i].Font = ft2;
                    }
                #endregion

            }

            // Only the font of each group tab page is updated; the tab pages size themselves from
            // their TabControl.
            for (int k = 0; k < this.Int_MSA_Table_Tab_Num; k++)
            {
                for (int i = 0; i < Int_MSA_Table_Table_Group_Num; i++)
                {
                    Tp_Group[k,i].Font =ft;
                }
            }


            #region Button
            this.Bt_Zoom.Font = this.ft;
            // The bottom buttons have a fixed 120*f width and match the Info buttons' height. They
            // are chained leftward from the right edge of Pl_Control.
            this.Bt_Zoom.Size = new Size(Convert.ToInt32(120 * f), Int_Info_control_item_size.Height);
            this.Bt_Zoom.Location = new Point(this.Pl_Control.Width - Bt_Zoom.Width,0);

            this.Bt_Config_Tables.Font = this.ft;
            this.Bt_Config_Tables.Size = new Size(Convert.ToInt32(120 * f), Int_Info_control_item_size.Height);
            this.Bt_Config_Tables.Location = new Point(this.Bt_Zoom.Left - Bt_Config_Tables.Width, 0);

            this.Bt_Module_Setup.Font = this.ft;
            this.Bt_Module_Setup.Size = new Size(Convert.ToInt32(120 * f), Int_Info_control_item_size.Height);
            this.Bt_Module_Setup.Location = new Point(this.Bt_Config_Tables.Left -Bt_Module_Setup.Width, 0);

            this.Bt_Trigger_Flash.Font = this.ft;
            this.Bt_Trigger_Flash.Size = new Size(Convert.ToInt32(90 * f), Int_Info_control_item_size.Height);
            // Trigger Flash is narrower (90*f), and its y comes from the FW Read button's bottom
            // plus 5 rather than 0.
            this.Bt_Trigger_Flash.Location = new Point(this.Bt_Module_Setup.Left - Bt_Trigger_Flash.Width, Bt_Read_FW.Bottom + 5 );
            #endregion
            // Runs only after every control has its final size, position and font.
            LoadChecksumTable();
        }

    }
}
