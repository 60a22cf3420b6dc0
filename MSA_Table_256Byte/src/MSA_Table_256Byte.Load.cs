/*
 * Builds the whole control's interface the first time its Load event fires. It sets layout metrics
 * and fonts, sizes the control from its row, column and zoom settings, and stacks group boxes and
 * panels from top to bottom, each placed at the previous one's Bottom. The table part comes from
 * CreateMSATable, CreateTabpage, CreateGroup and CreateBuffer, called in that order, and then
 * CreateInfo runs. Configuration read through Cls_ReadTableXmlFile is copied into the Str_ fields
 * and applied by HandleTableInfo, HandleConfigInfo and HandleInfo. Outside customer mode, a
 * '#'-separated checksum description adds a checksum group with one row of editors per entry and
 * grows the control to fit it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using Microsoft.Win32.SafeHandles;
using TWControl;

namespace MSA_Table_256Byte
{
    public partial class MSA_Table_256Byte : TWControl.TWControl
    {
        #region Form-UI Event
        /// <summary>
        /// Does its work only while bl_first_load is true, and clears that flag at the end, so
        /// later Load events leave the built controls alone. When the control is right-docked in
        /// customer mode it returns before building anything, and the flag stays set.
        /// </summary>
        private void MSA_Table_256Byte_Load(object sender, System.EventArgs e)
        {
            if (this.bl_first_load)
            {
                #region title layout
                // Metrics and fonts are assigned only in the undocked case. A right-docked control
                // outside customer mode goes on with whatever values these fields already hold.
                if (this.Bl_Is_RightDocked == false)
                {
                    // These are base pixel sizes at zoom 1. Most sizes below multiply them by
                    // flt_zoom_factor and round the result with Convert.ToInt32.
                    this.int_title_height_comp = 22;
                    this.int_title_chk_width = 90;
                    this.int_title_bt_width = 150;
                    this.int_title_height = 22;
                    this.int_hor_tab_height = 22;
                    this.int_ver_tab_width = 25;
                    this.int_hor_lb_height = 20;
                    this.int_ver_lb_width = 40;
                    this.int_base_height = 20;
                    this.int_base_width = 40;
                    this.int_control_base_height = 22;
                    this.int_control_base_width = 55;
                    this.int_info_base_height = 22;
                    this.int_info_lb_width = 90;
                    this.int_info_lb_height = 22;
                    this.int_checksum_width = 85;
                    this.int_checksum_height =22;

                    // Every font is Tahoma 8 except ft2, which is 9. The compare buffer controls
                    // use ft1 and the checksum area uses ft.
                    this.ft_base = new Font("Tahoma", 8);
                    this.ft1_base = new Font("Tahoma", 8);
                    this.ft2_base = new Font("Tahoma", 8);
                    this.ft = new Font("Tahoma", 8);
                    this.ft1 = new Font("Tahoma", 8);
                    this.ft2 = new Font("Tahoma", 9);

                }
                else if (TWControl.TWControl.IsGUICustomerMode == true)
                {
                    // Nothing is built in this case and bl_first_load stays true, so a later Load
                    // repeats this check.
                    return;
                }
                #endregion
                #region constructure
                // With 16 rows the height covers one table block. Any other row count counts that
                // block twice and adds the vertical tab width to the width.
                if (int_row == 16)
                {
                    // Each of the first column-1 cells takes base width × zoom × bytes per cell,
                    // minus 2, so neighbouring cells overlap by 2 pixels; the last cell takes its
                    // full width, then come the row-label column and 5. With zoom 1, 16 columns
                    // and one byte per cell: 15*(40-2)+40+40+5 = 655. The height stacks rows (also
                    // overlapping by 2), tab strip, column labels, title, compare group, control
                    // strip and info group. With 3 info items: 270+20+22+20+22+34+22+10+78 = 498.
                    base.Size = new Size(
                        Convert.ToInt32(
                    (this.int_column - 1) * (this.int_base_width * this.flt_zoom_factor * this.int_cell_byte - 2) +
                    this.int_base_width * this.flt_zoom_factor * this.int_cell_byte +
                    this.int_ver_lb_width * this.flt_zoom_factor + 5),
                    Convert.ToInt32(
                    (this.int_row - 1) * (this.int_base_height * this.flt_zoom_factor - 2) +
                    this.int_base_height * this.flt_zoom_factor +
                    this.int_hor_tab_height * this.flt_zoom_factor +
                    this.int_hor_lb_height * this.flt_zoom_factor +
                    this.int_title_height * this.flt_zoom_factor +
                    (this.int_title_height_comp * this.flt_zoom_factor + 12) +
                    this.int_control_base_height * this.flt_zoom_factor + 10 +
                    (this.int_info_base_height * this.flt_zoom_factor * this.int_info_item_num + 12)));
                }
                else
                {
                    // With the same settings the width is 655+25 = 680. The block from the rows
                    // through the control strip is doubled: 2*(270+20+22+20+22+22+10) = 772.
                    // Adding 34 for the compare group and 78 for 3 info items gives 884.
                    base.Size = new Size(
                    Convert.ToInt32(
                    (this.int_column - 1) * (this.int_base_width * this.flt_zoom_factor * this.int_cell_byte - 2) +
                    this.int_base_width * this.flt_zoom_factor * this.int_cell_byte +
                    this.int_ver_tab_width * this.flt_zoom_factor +
                    this.int_ver_lb_width * this.flt_zoom_factor + 5),
                    Convert.ToInt32(
                    (this.int_title_height_comp * this.flt_zoom_factor + 12) +
                    ((this.int_row - 1) * (this.int_base_height * this.flt_zoom_factor - 2) +
                    this.int_base_height * this.flt_zoom_factor +
                    this.int_hor_tab_height * this.flt_zoom_factor +
                    this.int_hor_lb_height * this.flt_zoom_factor +
                    this.int_title_height * this.flt_zoom_factor +
                    this.int_control_base_height * this.flt_zoom_factor + 10) * 2+ 
                    (this.int_info_base_height * this.flt_zoom_factor * this.int_info_item_num + 12)));
                }
                this.BackColor = System.Drawing.Color.White;

                #region Pl_Info
                // The info group sits at y 0 and spans the control's width minus 5. Its height
                // allows one item fewer than int_info_item_num, plus 15; for example 22*2+15 = 59
                // for 3 items at zoom 1.
                this.Grb_Info.BackColor = System.Drawing.Color.White;
                this.Grb_Info.Text = "";
                this.Grb_Info.Size = new System.Drawing.Size(Convert.ToInt32(base.Width - 5), Convert.ToInt32(
                            this.int_info_base_height * this.flt_zoom_factor * (this.int_info_item_num - 1) + 15));
                this.Grb_Info.Location = new Point(2, 0);
                base.Controls.Add(this.Grb_Info);

                // The inner panel starts 10 pixels down inside the group and has the same item
                // height without the 15-pixel margin. AutoScroll lets items past that height
                // scroll.
                this.Pl_Info.BackColor = System.Drawing.Color.White;
                this.Pl_Info.Size = new System.Drawing.Size(Convert.ToInt32(this.Grb_Info.Width - 5), Convert.ToInt32(
                            this.int_info_base_height * this.flt_zoom_factor * (this.int_info_item_num - 1) ));
                this.Pl_Info.AutoScroll = true;
                this.Pl_Info.Location = new Point(2, 10);
                this.Grb_Info.Controls.Add(this.Pl_Info);
                #endregion

                #region Compare Buffer
                // The compare group goes directly under the info group. Its height is the compare
                // row height plus 12, which leaves room for the check box placed 10 pixels down.
                this.Grb_Comp_Buf.BackColor = System.Drawing.Color.White;
                this.Grb_Comp_Buf.Text = "";
                this.Grb_Comp_Buf.Size = new System.Drawing.Size(Convert.ToInt32(base.Width - 5), Convert.ToInt32(
                    this.int_title_height_comp*this.flt_zoom_factor + 12));
                this.Grb_Comp_Buf.Location = new Point(2,this.Grb_Info.Bottom);
                base.Controls.Add(this.Grb_Comp_Buf);

                // Chk_Comp_Buf is not created here, only styled, placed at 5,10 inside its group,
                // and given its Click handler.
                this.Chk_Comp_Buf.BackColor = System.Drawing.Color.White;
                this.Chk_Comp_Buf.Font = ft1;
                this.Chk_Comp_Buf.Text = "Compare";
                this.Chk_Comp_Buf.Size = new Size(
                    Convert.ToInt32(this.int_title_chk_width * this.flt_zoom_factor),
                    Convert.ToInt32(this.int_title_height_comp * this.flt_zoom_factor));              
                this.Chk_Comp_Buf.Location = new Point(5, 10);
                this.Grb_Comp_Buf.Controls.Add(this.Chk_Comp_Buf);
                this.Chk_Comp_Buf.Click += new System.EventHandler(this.Chk_Comp_Buf_Click);

                // The two compare buffer buttons are created here as new Button instances.
                this.Bt_View_Comp_Buf= new Button();
                this.Bt_View_Comp_Buf.BackColor = System.Drawing.Color.White;
                this.Bt_View_Comp_Buf.Font = ft1;
                this.Bt_View_Comp_Buf.Text = "View Compare Buffer";
                this.Bt_View_Comp_Buf.Size = new Size(
                    Convert.ToInt32(this.int_title_bt_width * this.flt_zoom_factor - 0),
                    Convert.ToInt32(this.int_title_height_comp * this.flt_zoom_factor));
                // The view button is right-aligned: x is the group's width minus 5 minus the
                // button's width. With a 650-wide group at zoom 1, the 150-wide button starts at
                // 495.
                this.Bt_View_Comp_Buf.Location = new Point(Convert.ToInt32(this.Grb_Comp_Buf.Width - 5) - Bt_View_Comp_Buf.Width, 10);
                this.Grb_Comp_Buf.Controls.Add(this.Bt_View_Comp_Buf);
                this.Bt_View_Comp_Buf.Click += new System.EventHandler(Bt_View_Comp_Buf_Click);
                this.Bt_View_Comp_Buf.MouseHover += new System.EventHandler(Bt_View_Comp_Buf_MouseHover);
                this.Bt_View_Comp_Buf.MouseLeave += new System.EventHandler(Bt_View_Comp_Buf_MouseLeave);

                this.Bt_Set_Comp_Buf = new Button();
                this.Bt_Set_Comp_Buf.BackColor = System.Drawing.Color.White;
                this.Bt_Set_Comp_Buf.Font = ft1;
                this.Bt_Set_Comp_Buf.Text = "Set Compare Buffer";
                this.Bt_Set_Comp_Buf.Size = new Size(
                    Convert.ToInt32(this.int_title_bt_width * this.flt_zoom_factor-0),
                    Convert.ToInt32(this.int_title_height_comp * this.flt_zoom_factor));
                // The set button sits flush to the left of the view button, so the view button
                // must be positioned first. In the same example it starts at 495-150 = 345.
                this.Bt_Set_Comp_Buf.Location = new Point(Bt_View_Comp_Buf.Left - Bt_Set_Comp_Buf.Width, 10);
                this.Grb_Comp_Buf.Controls.Add(this.Bt_Set_Comp_Buf);
                this.Bt_Set_Comp_Buf.Click += new System.EventHandler(Bt_Set_Comp_Buf_Click);
                this.Bt_Set_Comp_Buf.MouseHover += new System.EventHandler(Bt_Set_Comp_Buf_MouseHover);
                this.Bt_Set_Comp_Buf.MouseLeave += new System.EventHandler(Bt_Set_Comp_Buf_MouseLeave);

                #endregion

                #region Pl_Table
                this.Pl_Table.BackColor = System.Drawing.Color.White;
                this.Pl_Table.AutoScroll = true;
                // This uses the same 16-row split as the control size: the table block plus 2,
                // doubled for other row counts. At zoom 1 that is 270+20+22+20+22+22+2 = 378 for
                // 16 rows, or 756 otherwise.
                if (int_row == 16)
                {
                    this.Pl_Table.Size = new Size(Convert.ToInt32(
                        base.Width - 5), Convert.ToInt32(
                        (this.int_row - 1) * (this.int_base_height * this.flt_zoom_factor - 2) +
                        this.int_base_height * this.flt_zoom_factor +
                        this.int_hor_tab_height * this.flt_zoom_factor +
                        this.int_hor_lb_height * this.flt_zoom_factor +
                        this.int_title_height * this.flt_zoom_factor +
                        this.int_control_base_height * this.flt_zoom_factor + 2));
                }
                else
                {
                    this.Pl_Table.Size = new Size(Convert.ToInt32(
                        base.Width - 5), Convert.ToInt32(
                        ((this.int_row - 1) * (this.int_base_height * this.flt_zoom_factor - 2) +
                        this.int_base_height * this.flt_zoom_factor +
                        this.int_hor_tab_height * this.flt_zoom_factor +
                        this.int_hor_lb_height * this.flt_zoom_factor +
                        this.int_title_height * this.flt_zoom_factor +
                        this.int_control_base_height * this.flt_zoom_factor + 2)*2));
                }
                // The table panel sits under the compare group. The control group below is placed
                // from this panel's Bottom, so this panel must be sized and placed before it.
                this.Pl_Table.Location = new Point(2, this.Grb_Comp_Buf.Bottom);
                base.Controls.Add(this.Pl_Table);
                #endregion

                #region Dynamic Construct Table
                // These four are called in this fixed order with the tab count, then the row,
                // column, cell byte and group counts. They run after Pl_Table is added and before
                // HandleConfigInfo, which receives the same tab and group counts.
                CreateMSATable(Int_MSA_Table_Tab_Num);
                CreateTabpage(Int_MSA_Table_Tab_Num, int_row, int_column, int_cell_byte);
                CreateGroup(Int_MSA_Table_Tab_Num, Int_MSA_Table_Table_Group_Num);
                CreateBuffer(Int_MSA_Table_Tab_Num, Int_MSA_Table_Table_Group_Num);
                #endregion

                #region Control
                // A new control group box is made on each build. It overlaps the table panel's
                // bottom edge by 5 pixels and is one info row plus 10 pixels high.
                this.Grb_Control = new System.Windows.Forms.GroupBox();
                this.Grb_Control.BackColor = System.Drawing.Color.White;
                this.Grb_Control.Text = "";
                this.Grb_Control.Size = new System.Drawing.Size(Convert.ToInt32(base.Width - 5), Convert.ToInt32(
                    int_info_base_height * this.flt_zoom_factor + 10));
                this.Grb_Control.Location = new Point(2, Pl_Table.Bottom - 5);
                base.Controls.Add(this.Grb_Control);

                // The inner panel is 10 pixels narrower than the control, starts 5 pixels down,
                // and is one info row high.
                this.Pl_Control.BackColor = System.Drawing.Color.White;
                this.Pl_Control.Size = new System.Drawing.Size(Convert.ToInt32(base.Width - 10), Convert.ToInt32(
                    int_info_base_height * this.flt_zoom_factor));
                this.Pl_Control.AutoScroll = true;
                this.Pl_Control.Location = new Point(2, 5);
                this.Grb_Control.Controls.Add(this.Pl_Control);
                #endregion

                #region CreateInfo
                // CreateInfo runs after every group is placed and before the configuration is read
                // and handled below.
                CreateInfo();
                #endregion

                #region initial-table-value
                // The table, info and checksum reads all use the key "MSA". Only a return value of
                // 1 is treated as success.
                string str_temp_key = "MSA";
                int int_result;
                int_result=Cls_ReadTableXmlFile.ReadXml(Str_Source_Path, str_temp_key);
                if(int_result==1)
                {
                    // On success, the table-level values are copied from the reader's static
                    // fields into this control's fields.
                    Str_MSA_Table_Dev = Cls_ReadTableXmlFile.Str_Table_Dev;
                    Str_MSA_Table_Comm_Frame = Cls_ReadTableXmlFile.Str_Table_Comm_Frame;
                    Str_MSA_Table_Init_Addr = Cls_ReadTableXmlFile.Str_Table_Addr;
                    Str_MSA_Table_Data_Length = Cls_ReadTableXmlFile.Str_Table_Data_Length;
                    Str_MSA_Table_Data_Format = Cls_ReadTableXmlFile.Str_Table_Data_Format;
                    Str_MSA_Table_Name=Cls_ReadTableXmlFile.Str_Table_Name;
                    Str_MSA_Table_Des = Cls_ReadTableXmlFile.Str_Table_Description;
                    Str_MSA_Table_Delay = Cls_ReadTableXmlFile.Str_Table_Delay;
                    int int_result2;
                    // Info values come from a second read. When it does not return 1, the
                    // Str_Info_ fields keep their earlier values, yet the three handlers below
                    // still run.
                    int_result2 = Cls_ReadTableXmlFile.ReadXml2(Str_Source_Path, str_temp_key);
                    if (int_result2 == 1)
                    {
                        #region read and handle info
                        Str_Info_Name = Cls_ReadTableXmlFile.Str_Info_Name;
                        Str_Info_Dev = Cls_ReadTableXmlFile.Str_Info_Dev;
                        Str_Info_Comm_Frame = Cls_ReadTableXmlFile.Str_Info_Comm_Frame;
                        Str_Info_Attri = Cls_ReadTableXmlFile.Str_Info_Attri;
                        Str_Info_Addr = Cls_ReadTableXmlFile.Str_Info_Addr;
                        Str_Info_Data_Format = Cls_ReadTableXmlFile.Str_Info_Data_Format;
                        Str_Info_Data_Length = Cls_ReadTableXmlFile.Str_Info_Data_Length;
                        Str_Info_Delay = Cls_ReadTableXmlFile.Str_Info_Delay;
                        #endregion
                    }
                    // Any exception from these handlers is caught whatever its type. The handlers
                    // after the one that threw are skipped, one warning box is shown, and loading
                    // goes on to the checksum part.
                    try
                    {
                        #region Handle Table-Info
                        HandleTableInfo();
                        #endregion

                        #region HandleTable-Config
                        // HandleConfigInfo gets StrArr_MSA_Table_Config together with the same tab
                        // and group counts used to build the table.
                        HandleConfigInfo(Int_MSA_Table_Tab_Num, Int_MSA_Table_Table_Group_Num, StrArr_MSA_Table_Config);
                        #endregion

                        #region HandleInfo
                        HandleInfo();
                        #endregion
                    }
                    catch
                    {
                        MessageBox.Show("Load Table Configuration Error\r\nPlease Check if '\\MSA_Config.ini' matches '\\MSAl_Table.xml' ", "Load Warning", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                }
                #endregion

                #region Checksum
                // The checksum UI is built only outside customer mode. If ReadChecksum does not
                // return 1, or the string is null or empty, no checksum group is added and the
                // control keeps the size computed above.
                if (TWControl.TWControl.IsGUICustomerMode == false)
                {
                    int int_result3;
                    // Unlike ReadXml and ReadXml2, ReadChecksum is called with the key only, not
                    // the source path.
                    int_result3 = Cls_ReadTableXmlFile.ReadChecksum(str_temp_key);
                    if (int_result3 == 1)
                    {
                        Str_Checksum = Cls_ReadTableXmlFile.Str_Checksum;
                        if (Str_Checksum != null && Str_Checksum != "")
                        {
                            #region panel
                            string[] StrArr_CHECKSUMINFO_Seg;
                            // There is one checksum entry per '#' segment; for example "A#B" gives
                            // 2 entries and so 2 rows.
                            StrArr_CHECKSUMINFO_Seg = (Str_Checksum).Split('#');
                            int int_checksum_num;
                            int_checksum_num = StrArr_CHECKSUMINFO_Seg.Length;

                            Grb_Checksum.BackColor = Color.White;
                            Grb_Checksum.Text = "Checksum (HEX)";
                            Grb_Checksum.ForeColor = Color.Black;                            
                            Grb_Checksum.Font = new Font(this.ft1.Name, this.ft1.Size, FontStyle.Bold);
                            // The height fits a header row, the entries and one more row for the
                            // buttons. With 2 entries at zoom 1: 22*(2+2)+20 = 108.
                            Grb_Checksum.Size = new Size(Convert.ToInt32(base.Width - 5), Convert.ToInt32(
                                this.int_info_base_height * this.flt_zoom_factor * (int_checksum_num+2) + 20 ));
                            // The checksum group is placed under the control group. The control is
                            // then resized so its height ends exactly at this group's bottom,
                            // which replaces the height computed earlier.
                            Grb_Checksum.Location = new Point(2, Grb_Control.Bottom);
                            base.Controls.Add(Grb_Checksum);
                            Grb_Checksum.BringToFront();

                            if (int_row == 16)
                            {
                                // The width formula repeats the earlier one for the same row case,
                                // so only the height changes.
                                base.Size = new Size(
                    Convert.ToInt32(
                (this.int_column - 1) * (this.int_base_width * this.flt_zoom_factor * this.int_cell_byte - 2) +
                this.int_base_width * this.flt_zoom_factor * this.int_cell_byte +
                this.int_ver_lb_width * this.flt_zoom_factor + 5),
                Grb_Checksum.Top + Grb_Checksum.Height);
                            }
                            else
                            {
                                base.Size = new Size(Convert.ToInt32(
                (this.int_column - 1) * (this.int_base_width * this.flt_zoom_factor * this.int_cell_byte - 2) +
                this.int_base_width * this.flt_zoom_factor * this.int_cell_byte +
                this.int_ver_tab_width * this.flt_zoom_factor +
                this.int_ver_lb_width * this.flt_zoom_factor + 5),
                Grb_Checksum.Top + Grb_Checksum.Height);
                 
                            }
                            #endregion

                            #region CheckBox All
                            // The header check box at 5,15 is created here, and its Bottom sets
                            // where the first entry row starts.
                            Chk_Checksum_All = new CheckBox();
                            Chk_Checksum_All.BackColor = Color.White;
                            Chk_Checksum_All.Font = ft;
                            Chk_Checksum_All.Text = "Name";
                            Chk_Checksum_All.Size = new Size(
                                            Convert.ToInt32(this.int_checksum_width * this.flt_zoom_factor),
                                            Convert.ToInt32(this.int_checksum_height * this.flt_zoom_factor));
                            Chk_Checksum_All.Location = new Point(5, 15);
                            Grb_Checksum.Controls.Add(Chk_Checksum_All);
                            Chk_Checksum_All.Click += new System.EventHandler(Chk_Checksum_All_Click);

                            //Label Title
                            Label Lb_Checksum_Title;
                            // int_left holds the Right edge of the last header, and each next
                            // label starts 2 pixels after it. The header widths 85, 85, 85, 40 and
                            // 38 match the row widths below, so at zoom 1 Start_Addr starts at 92,
                            // the same x as the first address box.
                            int int_left;
                            int_left = Chk_Checksum_All.Right ;

                            //o   Start Address
                            Lb_Checksum_Title = new Label();
                            Lb_Checksum_Title = new Label();
                            Lb_Checksum_Title.BackColor = Color.White;
                            Lb_Checksum_Title.TextAlign = System.Drawing.ContentAlignment.TopCenter;
                            Lb_Checksum_Title.Text = "Start_Addr";
                            Lb_Checksum_Title.Font = ft;                                     
                            Lb_Checksum_Title.Size = new Size(
                                                                Convert.ToInt32(this.int_checksum_width * this.flt_zoom_factor),
                                                                Convert.ToInt32(this.int_checksum_height * this.flt_zoom_factor));
                            // Header labels sit at y 18, three pixels below the header check box,
                            // and are centered at the top.
                            Lb_Checksum_Title.Location = new Point(int_left + 2, 18);
                            Grb_Checksum.Controls.Add(Lb_Checksum_Title);

                            //o   End Address
                            int_left = Lb_Checksum_Title.Right;
                            Lb_Checksum_Title = new Label();
                            Lb_Checksum_Title.BackColor = Color.White;
                            Lb_Checksum_Title.TextAlign = System.Drawing.ContentAlignment.TopCenter;
                            Lb_Checksum_Title.Text = "End_Addr";
                            Lb_Checksum_Title.Font = ft;
                            Lb_Checksum_Title.Size = new Size(
                                                                Convert.ToInt32(this.int_checksum_width * this.flt_zoom_factor),
                                                                Convert.ToInt32(this.int_checksum_height * this.flt_zoom_factor));
                            Lb_Checksum_Title.Location = new Point(int_left + 2, 18);
                            Grb_Checksum.Controls.Add(Lb_Checksum_Title);

                            //o   Checksum Address
                            int_left = Lb_Checksum_Title.Right;
                            Lb_Checksum_Title = new Label();
                            Lb_Checksum_Title.BackColor = Color.White;
                            Lb_Checksum_Title.TextAlign = System.Drawing.ContentAlignment.TopCenter;
                            Lb_Checksum_Title.Text = "Checksum_Addr";
                            Lb_Checksum_Title.Font = ft;
                            Lb_Checksum_Title.Size = new Size(
                                                                Convert.ToInt32(this.int_checksum_width * this.flt_zoom_factor),
                                                                Convert.ToInt32(this.int_checksum_height * this.flt_zoom_factor));
                            Lb_Checksum_Title.Location = new Point(int_left + 2, 18);
                            Grb_Checksum.Controls.Add(Lb_Checksum_Title);

                            //o   Value
                            int_left = Lb_Checksum_Title.Right;
                            Lb_Checksum_Title = new Label();
                            Lb_Checksum_Title.BackColor = Color.White;
                            Lb_Checksum_Title.TextAlign = System.Drawing.ContentAlignment.TopCenter;
                            Lb_Checksum_Title.Text = "Value";
                            Lb_Checksum_Title.Font = ft;
                            Lb_Checksum_Title.Size = new Size(
                                                                Convert.ToInt32(40 * this.flt_zoom_factor),
                                                                Convert.ToInt32(this.int_checksum_height * this.flt_zoom_factor));
                            Lb_Checksum_Title.Location = new Point(int_left + 2, 18);
                            Grb_Checksum.Controls.Add(Lb_Checksum_Title);

                            //o   Status Address
                            int_left = Lb_Checksum_Title.Right;
                            Lb_Checksum_Title = new Label();
                            Lb_Checksum_Title.BackColor = Color.White;
                            Lb_Checksum_Title.TextAlign = System.Drawing.ContentAlignment.TopCenter;
                            Lb_Checksum_Title.Text = "Status";
                            Lb_Checksum_Title.Font = ft;
                            Lb_Checksum_Title.Size = new Size(
                                                                Convert.ToInt32(38 * this.flt_zoom_factor),
                                                                Convert.ToInt32(this.int_checksum_height * this.flt_zoom_factor));
                            Lb_Checksum_Title.Location = new Point(int_left + 2, 18);
                            Grb_Checksum.Controls.Add(Lb_Checksum_Title);


                            // This gray 205x85 note label is right-aligned at the top of the
                            // group. It shows how an I2C page and offset, or an MDIO address, maps
                            // to the four hex digits typed into the address boxes.
                            Lb_Checksum_Title = new Label();
                            Lb_Checksum_Title.BackColor = Color.Gainsboro;
                            Lb_Checksum_Title.ForeColor = Color.Black;
                            Lb_Checksum_Title.Font = ft;
                            Lb_Checksum_Title.Size = new Size(Convert.ToInt32(205 * this.flt_zoom_factor),
                                                                Convert.ToInt32(85 * this.flt_zoom_factor));
                            Lb_Checksum_Title.Location = new Point(Grb_Checksum.Width - 5 - Lb_Checksum_Title.Width, 18);
                            Lb_Checksum_Title.Text = "Note: \r\n   I2C:   (MSA) page:offset = 0x01:0x7E\r\n             (GUI)  input = 017E\r\n\r\n   MDIO:(MSA)  addr = 0x807E\r\n             (GUI)  input = 807E";
                            Grb_Checksum.Controls.Add(Lb_Checksum_Title);
                            #endregion
                            #region CheckBox Ans Label
                            // Each entry is split on "---" with empty pieces dropped. Fields 0, 1,
                            // 3, 4 and 5 are used, so every entry must yield at least six pieces
                            // or the indexing throws, and no try block covers this loop.
                            String[] ArrStr_Empty = new String[] { "---" };
                            String[] ArrStr_Seg;
                            // Every array is sized to the entry count, so index i means the same
                            // entry in all six arrays.
                            Chk_Checksum = new CheckBox[int_checksum_num];
                            Tb_Addr_Init  = new TextBox[int_checksum_num];
                            Tb_Addr_End = new TextBox[int_checksum_num];
                            Tb_Addr_Checksum = new TextBox[int_checksum_num];
                            Tb_Checksum = new TextBox[int_checksum_num];
                            Pb_Checksum = new PictureBox[int_checksum_num];
                            for (int int_i = 0; int_i < int_checksum_num; int_i++)
                            {
                                ArrStr_Seg = StrArr_CHECKSUMINFO_Seg[int_i].Split(ArrStr_Empty, StringSplitOptions.RemoveEmptyEntries);

                                #region Chk_Checkusm
                                this.Chk_Checksum[int_i] = new CheckBox();
                                this.Chk_Checksum[int_i].BackColor = Color.White;
                                this.Chk_Checksum[int_i].Font = ft;
                                // The check box Text is the entry's first field. Its Name packs
                                // fields 1, 3, 4 and 5 into labelled lines.
                                this.Chk_Checksum[int_i].Text = ArrStr_Seg[0].Trim();
                                this.Chk_Checksum[int_i].Name = ("i2c_addr:" + ArrStr_Seg[1].Trim()) +
                                                                ("\r\naddr_ini:"+ArrStr_Seg[3].Trim())+
                                                                ("\r\naddr_end:"+ArrStr_Seg[4].Trim())+
                                                                ("\r\nchecksum_location:"+ArrStr_Seg[5].Trim());
                           
                                this.Chk_Checksum[int_i].Size = new Size(Convert.ToInt32(
                                                            this.int_checksum_width * this.flt_zoom_factor ),
                                                             Convert.ToInt32(this.int_checksum_height * this.flt_zoom_factor ));
                                // Rows step by int_info_base_height without zoom and start at the
                                // header's Bottom. With the header at y 15 and 22 high, rows start
                                // at 37, 59 and 81.
                                this.Chk_Checksum[int_i].Location = new Point(5, Chk_Checksum_All.Bottom + int_i * int_info_base_height );
                                this.Grb_Checksum.Controls.Add(this.Chk_Checksum[int_i]);
                                // Each row's check box gets hover, leave and click handlers, which
                                // are shared by all rows.
                                this.Chk_Checksum[int_i].MouseHover += new System.EventHandler(Chk_Checksum_MouseHover);
                                this.Chk_Checksum[int_i].MouseLeave += new System.EventHandler(Chk_Checksum_MouseLeave);
                                this.Chk_Checksum[int_i].Click += new System.EventHandler(Chk_Checksum_Click);
                                this.Chk_Checksum[int_i].BringToFront();
                                #endregion
                                #region TextBox-Addr_Init
                                this.Tb_Addr_Init[int_i] = new TextBox();
                                // The address boxes start disabled. Casing is forced to upper, and
                                // Tb_Checksum_KeyPress handles every key typed into them.
                                this.Tb_Addr_Init[int_i].Enabled = false;
                                this.Tb_Addr_Init[int_i].CharacterCasing = CharacterCasing.Upper;
                                this.Tb_Addr_Init[int_i].TextAlign = HorizontalAlignment.Center;                                
                                this.Tb_Addr_Init[int_i].BackColor = Color.White;
                                this.Tb_Addr_Init[int_i].Font = ft;
                               
                                // Only the text after the first 'x' is kept, so "0x017E" shows as
                                // 017E. A field with no 'x' makes element [1] throw.
                                this.Tb_Addr_Init[int_i].Text = ArrStr_Seg[3].Trim().Split('x')[1];
                                
                                this.Tb_Addr_Init[int_i].Size = new Size(Convert.ToInt32(
                                                            this.int_checksum_width * this.flt_zoom_factor ),
                                                         Convert.ToInt32(this.int_checksum_height * this.flt_zoom_factor ));
                                this.Tb_Addr_Init[int_i].Location = new Point(Chk_Checksum[int_i].Right+2, Chk_Checksum[int_i].Top);
                                this.Grb_Checksum.Controls.Add(this.Tb_Addr_Init[int_i]);
                                this.Tb_Addr_Init[int_i].KeyPress +=new KeyPressEventHandler(Tb_Checksum_KeyPress);
                                this.Tb_Addr_Init[int_i].BringToFront();
                                #endregion
                                #region TextBox-Addr_End
                                this.Tb_Addr_End[int_i] = new TextBox();
                                this.Tb_Addr_End[int_i].Enabled = false;
                                this.Tb_Addr_End[int_i].CharacterCasing = CharacterCasing.Upper;
                                this.Tb_Addr_End[int_i].TextAlign = HorizontalAlignment.Center;
                                this.Tb_Addr_End[int_i].BackColor = Color.White;
                                this.Tb_Addr_End[int_i].Font = ft;

                                // The end address uses field 4 with the same 'x' split as the
                                // start address.
                                this.Tb_Addr_End[int_i].Text = ArrStr_Seg[4].Trim().Split('x')[1];

                                this.Tb_Addr_End[int_i].Size = new Size(Convert.ToInt32(
                                                            this.int_checksum_width * this.flt_zoom_factor ),
                                                         Convert.ToInt32(this.int_checksum_height * this.flt_zoom_factor ));
                                this.Tb_Addr_End[int_i].Location = new Point(Tb_Addr_Init[int_i].Right + 2, Tb_Addr_Init[int_i].Top);
                                this.Grb_Checksum.Controls.Add(this.Tb_Addr_End[int_i]);
                                this.Tb_Addr_End[int_i].KeyPress += new KeyPressEventHandler(Tb_Checksum_KeyPress);
                                this.Tb_Addr_End[int_i].BringToFront();
                                #endregion
                                #region TextBox-Addr_Checksum
                                this.Tb_Addr_Checksum[int_i] = new TextBox();
                                this.Tb_Addr_Checksum[int_i].Enabled = false;
                                this.Tb_Addr_Checksum[int_i].CharacterCasing = CharacterCasing.Upper;
                                this.Tb_Addr_Checksum[int_i].TextAlign = HorizontalAlignment.Center;
                                this.Tb_Addr_Checksum[int_i].BackColor = Color.White;
                                this.Tb_Addr_Checksum[int_i].Font = ft;
                                // The checksum address uses field 5, split the same way.
                                this.Tb_Addr_Checksum[int_i].Text = ArrStr_Seg[5].Trim().Split('x')[1];

                                this.Tb_Addr_Checksum[int_i].Size = new Size(Convert.ToInt32(
                                                            this.int_checksum_width * this.flt_zoom_factor ),
                                                         Convert.ToInt32(this.int_checksum_height * this.flt_zoom_factor ));
                                this.Tb_Addr_Checksum[int_i].Location = new Point(Tb_Addr_End[int_i].Right + 2, Tb_Addr_End[int_i].Top);
                                this.Grb_Checksum.Controls.Add(this.Tb_Addr_Checksum[int_i]);
                                this.Tb_Addr_Checksum[int_i].KeyPress += new KeyPressEventHandler(Tb_Checksum_KeyPress);
                                this.Tb_Addr_Checksum[int_i].BringToFront();
                                #endregion
                                #region TextBox-Checksum
                                this.Tb_Checksum[int_i] = new TextBox();
                                // The value box is read-only rather than disabled and starts
                                // empty. Its Name holds the whole trimmed entry text.
                                this.Tb_Checksum[int_i].ReadOnly = true;
                                this.Tb_Checksum[int_i].CharacterCasing = CharacterCasing.Upper;
                                this.Tb_Checksum[int_i].TextAlign = HorizontalAlignment.Center;
                                this.Tb_Checksum[int_i].BackColor = Color.Lavender;
                                this.Tb_Checksum[int_i].Font = ft;
                                this.Tb_Checksum[int_i].Text = "";
                                this.Tb_Checksum[int_i].Name = StrArr_CHECKSUMINFO_Seg[int_i].Trim();
                                this.Tb_Checksum[int_i].Size = new Size(Convert.ToInt32(
                                                            40 * this.flt_zoom_factor),
                                                         Convert.ToInt32(this.int_checksum_height * this.flt_zoom_factor));
                                this.Tb_Checksum[int_i].Location = new Point(Tb_Addr_Checksum[int_i].Right + 2, Tb_Addr_Checksum[int_i].Top);
                                this.Grb_Checksum.Controls.Add(this.Tb_Checksum[int_i]);
                                this.Tb_Checksum[int_i].KeyPress += new KeyPressEventHandler(Tb_Checksum_KeyPress);
                                this.Tb_Checksum[int_i].BringToFront();
                                #endregion
                                #region Pb_Checksum
                                // Each row gets a 38x15 picture box at zoom 1 that centers its
                                // image, aligned with the row's Top.
                                this.Pb_Checksum[int_i] = new PictureBox();
                                this.Pb_Checksum[int_i].BackColor = Color.White;                                
                                this.Pb_Checksum[int_i].Size = new Size(Convert.ToInt32(
                                                            38 * this.flt_zoom_factor),
                                                         Convert.ToInt32(15 * this.flt_zoom_factor));
                                this.Pb_Checksum[int_i].SizeMode = PictureBoxSizeMode.CenterImage;
                                this.Pb_Checksum[int_i].Location = new Point(Tb_Checksum[int_i].Right+2, Tb_Addr_Checksum[int_i].Top);
                                this.Grb_Checksum.Controls.Add(this.Pb_Checksum[int_i]);
                                this.Pb_Checksum[int_i].BringToFront();
                                #endregion
                            }
                            #endregion

                            #region Button-Clear
                            // Clear, Update and Calculate are not created here. They form a
                            // bottom-right row in which each button is placed left of the one
                            // before, so Clear must be placed first. Their width comes from
                            // int_checksum_bt_width, which this method does not set.
                            Bt_Clear_Checksum.BackColor = Color.White;
                            Bt_Clear_Checksum.Font = ft;
                            Bt_Clear_Checksum.Size = new Size(Convert.ToInt32(
                                this.int_checksum_bt_width * this.flt_zoom_factor ),
                                Convert.ToInt32(this.int_info_base_height * this.flt_zoom_factor));
                            Bt_Clear_Checksum.Text = "Clear";
                            // For example, a group height of 108 and a button height of 22 give y
                            // = 108-22-2 = 84.
                            Bt_Clear_Checksum.Location = new Point(Grb_Checksum.Width - 5 - Bt_Clear_Checksum.Width, 
                                                                    Grb_Checksum.Height - Bt_Clear_Checksum.Height-2);
                            Grb_Checksum.Controls.Add(Bt_Clear_Checksum);
                            Bt_Clear_Checksum.Click += new System.EventHandler(Bt_Clear_Checksum_Click);
                            Bt_Clear_Checksum.BringToFront();
                            #endregion
                            #region Button-Update
                            Bt_Update.BackColor = Color.White;
                            Bt_Update.Font = ft;
                            Bt_Update.Size = new Size(Convert.ToInt32(
                                this.int_checksum_bt_width * this.flt_zoom_factor ),
                                Convert.ToInt32(this.int_info_base_height * this.flt_zoom_factor));
                            Bt_Update.Text = "Set Selected Checksum";
                            
                            // Update starts at Clear's Left minus its own width, so the two
                            // buttons touch without a gap.
                            Bt_Update.Location = new Point(Bt_Clear_Checksum.Left - Bt_Update.Width,
                                                                    Grb_Checksum.Height - Bt_Update.Height - 2);
                            Grb_Checksum.Controls.Add(Bt_Update);
                            
                            Bt_Update.Click += new System.EventHandler(Bt_Update_Click);
                            #endregion
                            #region Button-Calculate
                            Bt_Calculate.BackColor = Color.White;
                            Bt_Calculate.Font = ft;
                            Bt_Calculate.Size = new Size(Convert.ToInt32(
                                this.int_checksum_bt_width * this.flt_zoom_factor),
                                Convert.ToInt32(this.int_info_base_height * this.flt_zoom_factor));
                            Bt_Calculate.Text = "Calculate Selected Checksum";
                           
                            // Calculate goes left of Update in the same way, completing the row
                            // from right to left.
                            Bt_Calculate.Location = new Point(Bt_Update.Left - Bt_Calculate.Width, 
                                                                Grb_Checksum.Height - Bt_Calculate.Height - 2);
                                                                
                            Grb_Checksum.Controls.Add(Bt_Calculate);
                            Bt_Calculate.Click += new System.EventHandler(this.Bt_Calculate_Click);

                            #endregion

                            #region Checksum Mode
                            // The mode label is the field this.Lb_Checksum_Title, not the local
                            // label of the same name used above. Its 75x22 size and position
                            // ignore zoom.
                            this.Lb_Checksum_Title = new Label();
                            this.Lb_Checksum_Title.BackColor = Color.White;
                            this.Lb_Checksum_Title.Text = "Update Mode";
                            this.Lb_Checksum_Title.Font = ft;
                            this.Lb_Checksum_Title.Size = new Size(75, 22);
                            // The label's y of height-23 puts it 4 pixels below the combo box at
                            // height-27; with height 108 these are 85 and 81.
                            this.Lb_Checksum_Title.Location = new Point(3, Grb_Checksum.Height - 22-5+4);
                            Grb_Checksum.Controls.Add(this.Lb_Checksum_Title);

                            Cmb_Checksum_Mode.BackColor = Color.White;
                            Cmb_Checksum_Mode.Font = ft;
                            Cmb_Checksum_Mode.DropDownStyle =ComboBoxStyle.DropDownList;

                            Cmb_Checksum_Mode.Items.Add("Manual");
                            Cmb_Checksum_Mode.Items.Add("Auto");
                            // The mode starts on Manual. SelectionChangeCommitted fires only when
                            // the user commits a selection, so setting the index here raises no
                            // handler.
                            Cmb_Checksum_Mode.SelectedIndex = 0;
                            Cmb_Checksum_Mode.Size = new Size(65, 22);
                            Cmb_Checksum_Mode.Location = new Point( this.Lb_Checksum_Title.Right, 
                                                                    Grb_Checksum.Height - 22-5);
                            Cmb_Checksum_Mode.SelectionChangeCommitted += new System.EventHandler(this.Cmb_Checksum_Mode_SelectionChangeCommitted);
                            Grb_Checksum.Controls.Add(Cmb_Checksum_Mode);

                            #endregion
                        }

                    }
                }
                #endregion
    
                // The flag is cleared only after a full build, so the controls and handlers above
                // are created and wired just once.
                this.bl_first_load = false;
               
            }
        }

    }
}
#endregion
#endregion
