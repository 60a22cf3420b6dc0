/*
 * Builds and drives the table editor's tab pages, its info panel and its control buttons for a
 * memory-table view. Tab names come from a config string, and each page's Name holds the matching
 * record from table_info_config. LoadActiveCells and LorHTable later split that record on "---" to
 * enable cells or to label rows. HandleInfo must run before the Read or Set buttons are used: it
 * writes each info TextBox's Name as a "---"-joined address record, and ReadInfo and SetInfo parse
 * that record to call the memory driver. The shared ByteArr_Read, ByteArr_Write and ByteArr_Error
 * buffers are reassigned by each driver call. A result code of 1 is success.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using eDriver_IO;
using Utility;
using TWControl;
using Table_Mapping;

namespace MSA_Table_256Byte
{
    public partial class MSA_Table_256Byte : TWControl.TWControl
    {
        /// <summary>
        /// Rebuilds the tab strip for one part. It selects the first page and then loads that
        /// page's cells and buffer. If the fifth character of config is '0', it makes no pages and
        /// blanks every data cell of the part instead. A null config leaves the tab control empty
        /// after the clear.
        /// </summary>
        private void LoadTab(int part, int group, string config)
        {
            // bl_tab_clear is true only for the span of the Clear call and is reset straight after
            // it.
            bl_tab_clear = true;
            Tab_Tables[part].Controls.Clear();
            bl_tab_clear = false;

            char[] ch_seps = { ',' };
            string[] str_seps = { "---" };
            string[] str_arr1;
            int i, j;
            //load Tab_Tables name
            if (config != null)
            {

                // config must have at least five characters, and the text after its first "---"
                // must exist, or the index and Split lookups below throw.
                if (config[4].ToString() != "0")
                {
                    // Keeps only the second non-empty "---" piece, a comma-separated list of tab
                    // names. For example, "…---P0, P1" gives two pages, with the texts "P0" and
                    // "P1".
                    config = config.Split(str_seps, StringSplitOptions.RemoveEmptyEntries)[1].Trim();
                    str_arr1 = config.Split(ch_seps);
                    Tp_Tables[part] = new TabPage[str_arr1.Length];
                    for (i = 0; i < str_arr1.Length; i++)
                    {
                        Tp_Tables[part][i] = new TabPage();
                        Tp_Tables[part][i].BackColor = Color.White;
                        Tp_Tables[part][i].Font = ft;
                        Tp_Tables[part][i].Text = str_arr1[i].Trim();
                        // The Name gets the whole matching table_info_config record, or "" when no
                        // record matches. LoadActiveCells and LorHTable parse this Name.
                        Tp_Tables[part][i].Name = GetTabpageInfo(str_arr1[i].Trim());
                        Tp_Tables[part][i].ToolTipText = GetTabpageTooltip(str_arr1[i].Trim());
                        Tab_Tables[part].TabPages.Add(Tp_Tables[part][i]);
                    }
                    Tab_Tables[part].SelectedIndex = 0;
                    // A 16-row grid uses the page's address range to enable cells. Any other row
                    // count only relabels the row headers.
                    if (int_row == 16)
                    {
                        LoadActiveCells(Tab_Tables[part]);
                        LoadBuffer(Tab_Tables[part]);
                    }
                    else
                    {
                        LorHTable(Tab_Tables[part]);
                        LoadBuffer(Tab_Tables[part]);
                    }
                }
                else
                {
                    // With config[4] equal to '0' there are no tables for this part, so every cell
                    // is emptied and whitened, including any disabled cells.
                    for (i = 0; i < Tb_Data[part].GetLength(0); i++)
                    {
                        for (j = 0; j < Tb_Data[part].GetLength(1); j++)
                        {
                            Tb_Data[part][i, j].Text = "";
                            Tb_Data[part][i, j].BackColor = Color.White;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Does the same as the first overload, but lets the caller restore a chosen tab and skip
        /// the buffer load. selectedTabIndex must be less than the number of names in config, or
        /// setting SelectedIndex throws.
        /// </summary>
        private void LoadTab(int part, int group, string config, int selectedTabIndex, bool doLoadBuffer)
        {
            bl_tab_clear = true;
            Tab_Tables[part].Controls.Clear();
            bl_tab_clear = false;

            char[] ch_seps = { ',' };
            string[] str_seps = { "---" };
            string[] str_arr1;
            int i, j;
            //load Tab_Tables name
            if (config != null)
            {

                if (config[4].ToString() != "0")
                {
                    config = config.Split(str_seps, StringSplitOptions.RemoveEmptyEntries)[1].Trim();
                    str_arr1 = config.Split(ch_seps);
                    Tp_Tables[part] = new TabPage[str_arr1.Length];
                    for (i = 0; i < str_arr1.Length; i++)
                    {
                        Tp_Tables[part][i] = new TabPage();
                        Tp_Tables[part][i].BackColor = Color.White;
                        Tp_Tables[part][i].Font = ft;
                        Tp_Tables[part][i].Text = str_arr1[i].Trim();
                        Tp_Tables[part][i].Name = GetTabpageInfo(str_arr1[i].Trim());
                        Tp_Tables[part][i].ToolTipText = GetTabpageTooltip(str_arr1[i].Trim());
                        Tab_Tables[part].TabPages.Add(Tp_Tables[part][i]);
                    }
                    // The flag is also held true around this selection change, which the first
                    // overload leaves unflagged.
                    bl_tab_clear = true;
                    Tab_Tables[part].SelectedIndex = selectedTabIndex;
                    bl_tab_clear = false;
                    if (int_row == 16)
                    {
                        LoadActiveCells(Tab_Tables[part]);
                        // When doLoadBuffer is false, the cells get their enabled state or row
                        // labels, but no data is loaded into them.
                        if (doLoadBuffer)
                          LoadBuffer(Tab_Tables[part]);
                    }
                    else
                    {
                        LorHTable(Tab_Tables[part]);
                        if (doLoadBuffer)
                            LoadBuffer(Tab_Tables[part]);
                    }
                }
                else
                {
                    for (i = 0; i < Tb_Data[part].GetLength(0); i++)
                    {
                        for (j = 0; j < Tb_Data[part].GetLength(1); j++)
                        {
                            Tb_Data[part][i, j].Text = "";
                            Tb_Data[part][i, j].BackColor = Color.White;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Linear search of table_info_config for the first record whose leading "---" field equals
        /// name. It returns that whole record trimmed, so with duplicate names the earliest one
        /// wins. It returns "" when nothing matches or the array is empty.
        /// </summary>
        private string GetTabpageInfo(string name)
        {
            string str_tabpage_info = "";
            string[] str_seps = { "---" };
            for (int i = 0; i < table_info_config.Length; i++)
            {
                if (table_info_config[i].Split(str_seps, StringSplitOptions.RemoveEmptyEntries)[0].Trim() == name)
                {
                        str_tabpage_info = table_info_config[i].Trim();
                        break;
                }
                else
                {
                    str_tabpage_info = "";
                }
            }
            return str_tabpage_info;
        }
        /// <summary>
        /// Str_MSA_Table_Des is a "---"-joined list of descriptions that is paired with
        /// table_info_config by position. The i-th description is returned when the i-th record's
        /// first field equals name, and "" is returned otherwise. The loop length comes from the
        /// description count, so table_info_config needs at least as many records as there are
        /// descriptions.
        /// </summary>
        private string GetTabpageTooltip(string name)
        {
            string str_tab_tooltip= "";
            string[] str_seps = { "---" };
            string[] str_arr;

            str_arr = Str_MSA_Table_Des.Split(str_seps, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < str_arr.Length; i++)
            {
                if (table_info_config[i].Split(str_seps, StringSplitOptions.RemoveEmptyEntries)[0].Trim() == name)
                {
                    str_tab_tooltip = str_arr[i].Trim();
                    break;
                }
                else
                {
                    str_tab_tooltip = "";
                }
            }
            return str_tab_tooltip;
        }
        /// <summary>
        /// Enables only the cells inside the selected page's address window and greys out and
        /// disables the rest. The TabControl's Name must be the part index as a decimal integer.
        /// </summary>
        private void LoadActiveCells(object sender)
        {
            TabControl tab = (TabControl)(sender);
            int part_idx = Convert.ToInt32(tab.Name.Trim());
            if (tab.TabCount > 0)
            {
                TabPage page = tab.SelectedTab;
                int addr, cnt;
                string[] str_seps = { "---" };
                string[] str_arr;
                // Field 3 of the record supplies the start address and field 5 the cell count,
                // both as hex. A page whose Name is "" yields no fields, so the index throws and
                // the catch below reports it.
                str_arr = page.Name.Split(str_seps, StringSplitOptions.RemoveEmptyEntries);
                try
                {
                    // Only the last two hex digits of field 3 are used. A field ending in "80"
                    // gives addr = 0x80 = 128.
                    addr = Convert.ToInt32(str_arr[3].Substring(str_arr[3].Length - 2, 2), 16);
                    cnt = Convert.ToInt32(str_arr[5].Trim(), 16);
                    for (int i = 0; i < Tb_Data[part_idx].GetLength(0); i++)
                    {
                        for (int j = 0; j < Tb_Data[part_idx].GetLength(1); j++)
                        {
                            // Cells are numbered row by row. With int_column = 16, addr = 128 and
                            // cnt = 0x10 = 16, only row 8 (pos 128 to 143) stays enabled and
                            // white.
                            int pos = i * int_column + j;
                            if ((pos >= addr) && (pos < (addr + cnt)))
                            {
                                Tb_Data[part_idx][i, j].Enabled = true;
                                Tb_Data[part_idx][i, j].BackColor = Color.White;
                            }
                            else
                            {
                                Tb_Data[part_idx][i, j].BackColor = Color.Silver;
                                Tb_Data[part_idx][i, j].Enabled = false;
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    MessageBox.Show("Table Info Error : " + e.Message + "\r\n" + "Please check '...\\MSA_Part\\MSA_Table.xml' and '...\\MSA_Part\\MSA_Config.ini'.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
        }
        /// <summary>
        /// Relabels the row headers of grids that do not have 16 rows, so that each label shows the
        /// row's start address.
        /// </summary>
        private void LorHTable(object sender)
        {
            TabControl tab = (TabControl)(sender);
            int part_idx = Convert.ToInt32(tab.Name.Trim());
            if((int_row != 16)&&(tab.TabCount>0))       //All page, low page or high page(except A2h)
            {
                TabPage page = tab.SelectedTab;
                string[] str_seps = { "---" };
                string[] str_arr;
                str_arr = page.Name.Split(str_seps, StringSplitOptions.RemoveEmptyEntries);

                for (int i = 0; i < Lb_Vertical.GetLength(1); i++)
                {
                    // The second-to-last character of field 3 is parsed as a decimal digit, then i
                    // is added and the result is shown in hex with "0" appended. A field ending in
                    // "80" gives "80", "90" … and row 7 gives "F0". A letter in that position
                    // makes Convert throw, and this method has no catch.
                    Lb_Vertical[Convert.ToInt32(tab.Name), i].Text = Convert.ToString(Convert.ToInt32(str_arr[3].Substring(str_arr[3].Length - 2, 1)) + i, 16).ToUpper() + "0";
                }
            }
        }
        /// <summary>
        /// Returns 0 on every path.
        /// </summary>
        public int CheckIfMatch()
        {
            try
            {               
                return 0;
            }
            catch
            {
                return 0;
            }
        }
        /// <summary>
        /// Lays out the info rows (Vendor PN, SN and Rev) in Pl_Info, and the action buttons
        /// right-aligned in Pl_Control, scaling every size by flt_zoom_factor. Each handler is
        /// attached with +=, so a second call would make each click run its handler twice.
        /// </summary>
        private void CreateInfo()
        {
            Size size_lb = new Size(Convert.ToInt32(int_info_lb_width * flt_zoom_factor), Convert.ToInt32(int_info_lb_height * flt_zoom_factor));
            // The text box takes what is left of the panel width after one label and one button.
            // For example, a panel 600 wide, a label width of 100, a button width of 80 and a zoom
            // of 1 give a box 420 wide, so label, box and Read button fill the row exactly.
            Size size_tb = new Size(Convert.ToInt32(Pl_Info.Width - int_info_lb_width * flt_zoom_factor - int_control_base_width * flt_zoom_factor * 1.0f), Convert.ToInt32(int_control_base_height * flt_zoom_factor));
            Size size_bt = new Size(Convert.ToInt32(int_control_base_width * flt_zoom_factor), Convert.ToInt32(int_control_base_height * flt_zoom_factor));
            // Bt_Heigth first carries the y position of the next info row. From the Zoom button
            // on, it carries the x of the left edge that the next control in Pl_Control must sit
            // against.
            int Bt_Heigth = 0;

            Lb_PN = new Label();
            Lb_PN.BackColor = Color.White;
            Lb_PN.Text = "Vendor PN";
            Lb_PN.Font = ft;
            Lb_PN.Size = size_lb;
            Lb_PN.Location = new Point(0, 0);
            Pl_Info.Controls.Add(Lb_PN);

            Tb_PN.Size = size_tb;
            Tb_PN.Font = ft;
            Tb_PN.BackColor = Color.White;
            Tb_PN.Location = new Point(Lb_PN.Right, 0);
            Pl_Info.Controls.Add(Tb_PN);
            Tb_PN.TextAlign = HorizontalAlignment.Center;
            
            
            Bt_Read_PN.BackColor = Color.White;
            Bt_Read_PN.Text = "Read";
            Bt_Read_PN.Font = ft;
            Bt_Read_PN.Size = size_bt;
            Bt_Read_PN.Location = new Point(Tb_PN.Right, 0);
            Pl_Info.Controls.Add(Bt_Read_PN);
            Bt_Read_PN.Click += new EventHandler(Bt_Read_PN_Click);
            Bt_Read_PN.MouseHover +=new EventHandler(Bt_Read_PN_MouseHover);
            Bt_Read_PN.MouseLeave += new EventHandler(Bt_Read_PN_MouseLeave);
            
            
            Bt_Set_PN.BackColor = Color.White;
            Bt_Set_PN.Text = "Set";
            Bt_Set_PN.Font = ft;
            Bt_Set_PN.Size = size_bt;
            Bt_Set_PN.Location = new Point(Bt_Read_PN.Right, 0);
            Pl_Info.Controls.Add(Bt_Set_PN);
            // The next row starts at the bottom of this row's Read button.
            Bt_Heigth = Bt_Read_PN.Bottom;
            Bt_Set_PN.Click += new EventHandler(Bt_Set_PN_Click);
            // The Set buttons take up a place to the right of Read but are hidden, so they lie
            // past the computed row width.
            Bt_Set_PN.Visible = false;

            
            Lb_SN = new Label();
            Lb_SN.BackColor = Color.White;
            Lb_SN.Text = "Vendor SN";
            Lb_SN.Font = ft;
            Lb_SN.Size = size_lb;
            Lb_SN.Location = new Point(0, Bt_Heigth);
            Pl_Info.Controls.Add(Lb_SN);

            Tb_SN.Size = size_tb;
            Tb_SN.Font = ft;
            Tb_SN.BackColor = Color.White;
            Tb_SN.Location = new Point(Lb_SN.Right, Bt_Heigth);
            Pl_Info.Controls.Add(Tb_SN);
            Tb_SN.TextAlign = HorizontalAlignment.Center;

                       
            Bt_Read_SN.BackColor = Color.White;
            Bt_Read_SN.Text = "Read";
            Bt_Read_SN.Font = ft;
            Bt_Read_SN.Size = size_bt;
            Bt_Read_SN.Location = new Point(Tb_SN.Right, Bt_Heigth);
            Pl_Info.Controls.Add(Bt_Read_SN);
            Bt_Read_SN.Click += new EventHandler(Bt_Read_SN_Click);
            Bt_Read_SN.MouseHover += new EventHandler(Bt_Read_SN_MouseHover);
            Bt_Read_SN.MouseLeave +=new EventHandler(Bt_Read_SN_MouseLeave);

            
            Bt_Set_SN.BackColor = Color.White;
            Bt_Set_SN.Text = "Set";
            Bt_Set_SN.Font = ft;
            Bt_Set_SN.Size = size_bt;
            Bt_Set_SN.Location = new Point(Bt_Read_SN.Right, Bt_Heigth);
            Pl_Info.Controls.Add(Bt_Set_SN);
            Bt_Heigth = Bt_Read_SN.Bottom;
            Bt_Set_SN.Click += new EventHandler(Bt_Set_SN_Click);
            Bt_Set_SN.Visible = false;


            Lb_FW = new Label();
            Lb_FW.BackColor = Color.White;
            Lb_FW.Text = "Vendor Rev";
            Lb_FW.Font = ft;
            Lb_FW.Size = size_lb;
            Lb_FW.Location = new Point(0, Bt_Heigth);
            Pl_Info.Controls.Add(Lb_FW);

            Tb_FW.Size = size_tb;
            Tb_FW.BackColor = Color.White;
            Tb_FW.Font = ft;
            Tb_FW.Location = new Point(Lb_FW.Right, Bt_Heigth);
            Pl_Info.Controls.Add(Tb_FW);
            Tb_FW.TextAlign = HorizontalAlignment.Center;

            
            Bt_Read_FW.BackColor = Color.White;
            Bt_Read_FW.Text = "Read";
            Bt_Read_FW.Font = ft;
            Bt_Read_FW.Size = size_bt;
            Bt_Read_FW.Location = new Point(Tb_FW.Right, Bt_Heigth);
            Pl_Info.Controls.Add(Bt_Read_FW);
            Bt_Heigth = Bt_Read_FW.Bottom;
            Bt_Read_FW.Click += new EventHandler(Bt_Read_FW_Click);
            Bt_Read_FW.MouseHover += new EventHandler(Bt_Read_FW_MouseHover);
            Bt_Read_FW.MouseLeave += new EventHandler(Bt_Read_FW_MouseLeave);


            Bt_Zoom.BackColor = Color.White;
            Bt_Zoom.Text = "Zoom In";
            Bt_Zoom.Font = ft;
            Bt_Zoom.Size = new Size(Convert.ToInt32(120 * flt_zoom_factor), size_bt.Height);
            Bt_Zoom.Location = new Point(Pl_Control.Width - Bt_Zoom.Width, 0);
            // Without zoom, the right-to-left layout starts at the panel's right edge instead of
            // at the Zoom button's left edge.
            if (bl_need_zoom)
            {
                Pl_Control.Controls.Add(Bt_Zoom);
                Bt_Heigth = Bt_Zoom.Left;
            }
            else
            {
                Bt_Heigth = Pl_Control.Width;
            }
            Bt_Zoom.Location = new Point(Pl_Control.Width - Bt_Zoom.Width, 0);
            Bt_Zoom.Click += new EventHandler(Bt_Zoom_Click);
            Bt_Zoom.MouseHover += new EventHandler(Bt_Zoom_MouseHover);
            Bt_Zoom.MouseLeave += new EventHandler(Bt_Zoom_MouseLeave);

            Bt_Config_Tables.BackColor = Color.White;
            Bt_Config_Tables.Text = "Table Mapping";
            Bt_Config_Tables.Font = ft;
            Bt_Config_Tables.Size = new Size(Convert.ToInt32(120 * flt_zoom_factor), size_bt.Height);
            Bt_Config_Tables.Location = new Point(Bt_Heigth - Bt_Config_Tables.Width, 0);
            Bt_Config_Tables.Click += new EventHandler(Bt_Config_Tables_Click);
            // Customer mode leaves Table Mapping out of the panel, so Module Setup moves right to
            // take its place and only offers saving.
            if (IsGUICustomerMode)
            {
                Bt_Module_Setup.Text = "Save EEPROM";
            }
            else
            {
                Bt_Module_Setup.Text = "Save/Load EEPROM";
                Pl_Control.Controls.Add(Bt_Config_Tables);
                Bt_Heigth = Bt_Config_Tables.Left;
                
            }
            Bt_Config_Tables.Visible = true;
            Bt_Module_Setup.BackColor = Color.White;
            Bt_Module_Setup.Font = ft;
            Bt_Module_Setup.Size = new Size(Convert.ToInt32(120 * flt_zoom_factor), size_bt.Height);
            Pl_Control.Controls.Add(Bt_Module_Setup);
            Bt_Module_Setup.Location = new Point(Bt_Heigth - Bt_Module_Setup.Width, 0);
            Bt_Module_Setup.Click += new EventHandler(Bt_Module_Setup_Click);
            Bt_Module_Setup.MouseHover += new EventHandler(Bt_Module_Setup_MouseHover);
            Bt_Module_Setup.MouseLeave += new EventHandler(Bt_Module_Setup_MouseLeave);

            Bt_FwImage_Control.BackColor = Color.White;
            Bt_FwImage_Control.Text = "Firmware Image Control";
            Bt_FwImage_Control.Font = ft;
            Bt_FwImage_Control.Size = new Size(Convert.ToInt32(150 * flt_zoom_factor), size_bt.Height);
            // Placed directly left of Module Setup: Bt_Heigth minus Module Setup's width is Module
            // Setup's Left. It is added only outside customer mode.
            Bt_FwImage_Control.Location = new Point(Bt_Heigth - Bt_FwImage_Control.Width - Bt_Module_Setup.Width, 0);
            Bt_FwImage_Control.Click += new EventHandler(Bt_FwImage_Control_Click);
            if (!IsGUICustomerMode)
            {
                Pl_Control.Controls.Add(Bt_FwImage_Control);
            }

            



            Bt_Trigger_Flash.BackColor = Color.White;
            Bt_Trigger_Flash.Text = "Flash Trigger";
            Bt_Trigger_Flash.Font = ft;
            Bt_Trigger_Flash.Size = new Size(Convert.ToInt32(90 * flt_zoom_factor), size_bt.Height);
            // Sits left of Module Setup and 5 pixels below the Rev row.
            Bt_Trigger_Flash.Location = new Point(Bt_Module_Setup.Left - Bt_Trigger_Flash.Width, Bt_Read_FW.Bottom+5);
            Bt_Trigger_Flash.Click += new EventHandler(Bt_Trigger_Flash_Click);
        }
        
        /// <summary>
        /// Writes each flash-trigger record from the table XML to the module in order. Nothing
        /// happens unless the list exists and its first entry is non-empty.
        /// </summary>
        private void Bt_Trigger_Flash_Click(object sender, EventArgs e) {
            if (Cls_ReadTableXmlFile.StrArr_Flash_Trigger != null) {
                if (Cls_ReadTableXmlFile.StrArr_Flash_Trigger.Length != 0) {
                    if (Cls_ReadTableXmlFile.StrArr_Flash_Trigger[0] != null) {
                        if (Cls_ReadTableXmlFile.StrArr_Flash_Trigger[0] != "") {
                            string[] str_seps = { "---" };
                            string[] str_arr_FlashTrigger;
                            int ErrorCode = 0;
                            int i2c_addr, op_hash_code;
                            int Offset, Count, Data_type, Eol, Bit_end, Bit_width,i;
                            string Hex_WriteValues;


                            //Password Process
                            if (Bl_EN_PW) {
                                // The password is enabled once, using the address and frame of the
                                // first record, with the global overrides applied as for the
                                // writes.
                                str_arr_FlashTrigger = Cls_ReadTableXmlFile.StrArr_Flash_Trigger[0].Split(str_seps, StringSplitOptions.RemoveEmptyEntries);
                                i2c_addr = Convert.ToInt32(str_arr_FlashTrigger[0].Trim(), 16);
                                if (bl_use_global_i2c_addr)
                                    i2c_addr = I2C_Addr;
                                op_hash_code = Convert.ToInt32(str_arr_FlashTrigger[1].Trim(), 16);
                                if (bl_use_global_comm_frame)
                                    op_hash_code = Comm_Frame;
                                ErrorCode = Cls_edriver_security_dll.Edriver_Finisar_Password_EN(i2c_addr, op_hash_code, out ByteArr_Error, ByteArr_Error.Length);
                                //Error Code control
                                ErrorcodeControl("Load Password:", ErrorCode, ByteArr_Error);
                            } else {
                                // Without password mode, the code acts as if the password step had
                                // succeeded, so the writes still run.
                                ErrorCode = 1;
                            }

                            //Trigger Flash
                            if (ErrorCode == 1) {
                                for (i = 0; i < Cls_ReadTableXmlFile.StrArr_Flash_Trigger.Length; i++) {
                                    str_arr_FlashTrigger = Cls_ReadTableXmlFile.StrArr_Flash_Trigger[i].Split(str_seps, StringSplitOptions.RemoveEmptyEntries);
                                    i2c_addr = Convert.ToInt32(str_arr_FlashTrigger[0].Trim(), 16);
                                    if (bl_use_global_i2c_addr)
                                        i2c_addr = I2C_Addr;
                                    op_hash_code = Convert.ToInt32(str_arr_FlashTrigger[1].Trim(), 16);
                                    if (bl_use_global_comm_frame)
                                        op_hash_code = Comm_Frame;
                                    // Field order in a record: 0 address (hex), 1 frame (hex), 2
                                    // offset (hex), 3 data type, 4 count, 5 bit end, 6 bit width,
                                    // 7 eol and 8 the value in hex. Fields 3 to 7 are decimal.
                                    // Note that count comes after data type.
                                    Offset = Convert.ToInt32(str_arr_FlashTrigger[2].Trim(), 16);
                                    Count = Convert.ToInt32(str_arr_FlashTrigger[4].Trim());
                                    Data_type = Convert.ToInt32(str_arr_FlashTrigger[3].Trim());
                                    Bit_end = Convert.ToInt32(str_arr_FlashTrigger[5].Trim());
                                    Bit_width = Convert.ToInt32(str_arr_FlashTrigger[6].Trim());
                                    Eol = Convert.ToInt32(str_arr_FlashTrigger[7].Trim());
                                    // The buffer is the bit width rounded up to whole bytes. A
                                    // width of 12 gives 2 bytes and a width of 16 also gives 2.
                                    if (Bit_width % 8 == 0) {
                                        ByteArr_Write = new byte[Bit_width / 8];
                                    } else {
                                        ByteArr_Write = new byte[(Bit_width / 8) + 1];
                                    }
                                    // Short values are left-padded with zeros, and longer ones
                                    // keep only their leading hex digits. With a 2-byte buffer,
                                    // "5" becomes 00 05, and "12345" becomes 12 34.
                                    Hex_WriteValues = str_arr_FlashTrigger[8].Trim().PadLeft(ByteArr_Write.Length * 2, '0');
                                    for (int j = 0; j < ByteArr_Write.Length; j++) {
                                        ByteArr_Write[j] = Convert.ToByte(Convert.ToInt32(Hex_WriteValues.Substring(2 * j, 2), 16));
                                    }
                                    ErrorCode = Cls_edriver_mem_dll.Edriver_Mem_Write(i2c_addr, op_hash_code, Offset, Count, Data_type, Bit_end, Bit_width, Eol, ByteArr_Write, out ByteArr_Error, ByteArr_Error.Length);
                                    ErrorcodeControl("Write Data:", ErrorCode, ByteArr_Error);
                                    // The first failed write stops the loop, so later records are
                                    // not written and the done message is not shown.
                                    if (ErrorCode != 1) { break; }
                                }
                                if (ErrorCode == 1) {
                                    MessageBox.Show("Trigger Flash Done!", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                }
                            }
                        
                        }
                    }
                }
            }
            
           
        }

        /// <summary>
        /// Builds the address records for the three info boxes from eight parallel "---"-joined
        /// lists, where position k in every list describes item k. Item 0 goes to PN, item 1 to SN,
        /// and items from 2 on go to Rev. Str_Info_Attri is split but not placed in any record.
        /// </summary>
        private void HandleInfo()
        {
            string[] str_arr,str_arr1, str_arr2, str_arr3, str_arr4, str_arr5, str_arr6, str_arr7;
            int i;
            string[] str_seps = { "---" };

            str_arr = Str_Info_Name.Split(str_seps, StringSplitOptions.RemoveEmptyEntries);
            str_arr1 = Str_Info_Dev.Split(str_seps, StringSplitOptions.RemoveEmptyEntries);
            str_arr2 = Str_Info_Comm_Frame.Split(str_seps, StringSplitOptions.RemoveEmptyEntries);
            str_arr3 = Str_Info_Attri.Split(str_seps, StringSplitOptions.RemoveEmptyEntries);
            str_arr4 = Str_Info_Addr.Split(str_seps, StringSplitOptions.RemoveEmptyEntries);
            str_arr5 = Str_Info_Data_Format.Split(str_seps, StringSplitOptions.RemoveEmptyEntries);
            str_arr6 = Str_Info_Data_Length.Split(str_seps, StringSplitOptions.RemoveEmptyEntries);
            str_arr7 = Str_Info_Delay.Split(str_seps, StringSplitOptions.RemoveEmptyEntries);
            // The record layout is device---frame---address---format---length---delay. ReadInfo
            // and SetInfo read these fields as i2c address, frame, offset, data type, count and
            // eol.
            Tb_PN.Name = str_arr1[0] + str_seps[0]
                + str_arr2[0] + str_seps[0]
                + str_arr4[0] + str_seps[0]
                + str_arr5[0] + str_seps[0]
                + str_arr6[0] + str_seps[0]
                + str_arr7[0];
            Tb_SN.Name = str_arr1[1] + str_seps[0]
                + str_arr2[1] + str_seps[0]
                + str_arr4[1] + str_seps[0]
                + str_arr5[1] + str_seps[0]
                + str_arr6[1] + str_seps[0]
                + str_arr7[1];
            // With three or more names, each Rev item gets a seventh field, its name, and the
            // items are joined with '#'. With exactly three names, there is a single record with
            // no '#', so ReadInfo shows the plain text and SetInfo treats it as a normal,
            // non-alias record.
            if (str_arr.Length > 2)
            {
                for (i = 2; i < str_arr.Length; i++)
                {
                    // The loop appends to Tb_FW's current Name, so the result holds only the
                    // records built here if that Name starts empty.
                    Tb_FW.Name = Tb_FW.Name + str_arr1[i] + str_seps[0]
                        + str_arr2[i] + str_seps[0]
                        + str_arr4[i] + str_seps[0]
                        + str_arr5[i] + str_seps[0]
                        + str_arr6[i] + str_seps[0]
                        + str_arr7[i] + str_seps[0] + str_arr[i] + "#";
                }
                Tb_FW.Name = Tb_FW.Name.TrimEnd(new char[] { '#' });
            }
            else
            {
                // With two or fewer names, the Rev record still uses position 2, so the other
                // lists must have at least three entries.
                Tb_FW.Name = str_arr1[2] + str_seps[0]
                    + str_arr2[2] + str_seps[0]
                    + str_arr4[2] + str_seps[0]
                    + str_arr5[2] + str_seps[0]
                    + str_arr6[2] + str_seps[0]
                    + str_arr7[2];
            }
        }
        private void Bt_Read_FW_Click(object sender, EventArgs e)
        {
            // Clearing first means a failed read leaves the Rev box empty. For PN and SN, a failed
            // read keeps their old text.
            if (!string.IsNullOrEmpty(Tb_FW.Text))
            {
                Tb_FW.Text = string.Empty;
            }
            ReadInfo(Tb_FW);
        }

        private void Bt_Set_SN_Click(object sender, EventArgs e)
        {
            SetInfo(Tb_SN);
        }

        private void Bt_Read_SN_Click(object sender, EventArgs e)
        {
            ReadInfo(Tb_SN);
        }

        private void Bt_Set_PN_Click(object sender, EventArgs e)
        {
            SetInfo(Tb_PN);
        }

        private void Bt_Read_PN_Click(object sender, EventArgs e)
        {
            ReadInfo(Tb_PN);
        }

        /// <summary>
        /// Reads the text at the address fields stored in the TextBox Name (the same fields SetInfo
        /// writes) and shows it. An alias Name holds one '#'-joined record per item, each ending
        /// with its display name, and shows every item as "name: text".
        /// </summary>
        private void ReadInfo(TextBox tb)
        {
            // Records are read one after another until one fails. The loop stops at the failure,
            // and a multi-record read shows nothing unless every record succeeds.
            int ErrorCode = 0;
            string str_text = "";
            string[] str_seps = { "---" };
            string[] str_records = tb.Name.Trim().Split(new char[] { '#' });
            for (int r = 0; r < str_records.Length; r++)
            {
                string[] str_arr1 = str_records[r].Split(str_seps, StringSplitOptions.RemoveEmptyEntries);
                int i2c_addr = Convert.ToInt32(str_arr1[0].Trim(), 16);
                int op_hash_code = Convert.ToInt32(str_arr1[1].Trim(), 16);
                int offset = Convert.ToInt32(str_arr1[2].Trim(), 16);
                int data_type = Convert.ToInt32(str_arr1[3]);
                int count = Convert.ToInt32(str_arr1[4]);
                int eol = Convert.ToInt32(str_arr1[5]);
                if (bl_use_global_i2c_addr)
                    i2c_addr = I2C_Addr;
                if (bl_use_global_comm_frame)
                    op_hash_code = Comm_Frame;
                // The read length is count times data type in bytes. The bit end and bit width
                // cover the whole buffer: count 16 with type 1 gives 16 bytes, bit end 127 and
                // width 128.
                ByteArr_Read = new byte[count * data_type];
                ErrorCode = Cls_edriver_mem_dll.Edriver_Mem_Read(i2c_addr, op_hash_code, offset, count, data_type, (ByteArr_Read.Length * 8 - 1), ByteArr_Read.Length * 8, eol, out ByteArr_Read, ByteArr_Read.Length, out ByteArr_Error, ByteArr_Error.Length);
                ErrorcodeControl("Read Info ", ErrorCode, ByteArr_Error);
                if (ErrorCode != 1)
                {
                    break;
                }
                // In type 2 each character is the second byte of its pair, as SetInfo writes it.
                string data = "";
                // One character is taken per data-type group, using that group's last byte. Type 1
                // uses every byte, and type 2 uses bytes 1, 3, 5 and so on.
                for (int i = data_type - 1; i < ByteArr_Read.Length; i += data_type)
                {
                    data += Convert.ToChar(ByteArr_Read[i]);
                }
                // Padding spaces and NUL bytes at either end are dropped before the text is shown.
                data = data.Trim(new char[] { ' ', '\0' });
                if (str_records.Length > 1)
                    str_text += str_arr1[6].Trim() + ": " + data + "  ";
                else
                    str_text = data;
            }
            // bl_read_success and the box text reflect only the last result code, which is 1 only
            // when every record succeeded.
            bl_read_success = (ErrorCode == 1);
            if (ErrorCode == 1)
            {
                tb.Text = str_text.Trim();
            }
        }

        /// <summary>
        /// Writes the box's text to the address in its Name record. Names holding '#' (multi-item
        /// Rev) are skipped entirely. Empty text writes nothing and shows no message.
        /// </summary>
        private void SetInfo(TextBox tb)
        {
            int ErrorCode = 0;

            string[] str_arr1;
            string tb_name = tb.Name.Trim();
            string[] str_seps = { "---" };
            char[] trim_ch = { '#' };
            if (tb_name.Split(trim_ch).Length == 1)//For not Alias
            {
                str_arr1 = tb_name.Split(str_seps, StringSplitOptions.RemoveEmptyEntries);
                int i2c_addr = Convert.ToInt32(str_arr1[0].Trim(), 16);
                int op_hash_code = Convert.ToInt32(str_arr1[1].Trim(), 16);
                
                int offset = Convert.ToInt32(str_arr1[2].Trim(), 16);
                int data_type = Convert.ToInt32(str_arr1[3]);
                int count = Convert.ToInt32(str_arr1[4]);
                int eol = Convert.ToInt32(str_arr1[5]);
                string data = tb.Text.Trim();
                if (data != "")
                {
                    if (bl_use_global_i2c_addr)
                        i2c_addr = I2C_Addr;
                    if (bl_use_global_comm_frame)
                        op_hash_code = Comm_Frame;
                    // The buffer holds count times data-type bytes, so type 2 takes two bytes per
                    // character.
                    ByteArr_Write = new byte[count * data_type];//for Character,two bytes per char,Rest: one byte per char
                    // Type 1 needs exactly count characters. Any other length only shows the
                    // warning, and nothing is written.
                    if ((data_type == 1) && (data.Length != count))
                    {
                        MessageBox.Show("SN Text Length is " + data.Length + " bytes, should be " + count + "bytes defined in xml file.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    else
                    {

                        // Type 2 puts a space in the first byte of each pair and the character in
                        // the second. Unused pairs become two spaces, and characters beyond count
                        // are dropped.
                        if (data_type == 2)
                        {
                            for (int i = 0; i < ByteArr_Write.Length / 2; i++)
                            {
                                if (i < data.Length)
                                {
                                    ByteArr_Write[i * 2] = Convert.ToByte((int)' ');
                                    ByteArr_Write[i * 2 + 1] = Convert.ToByte(data[i]);
                                }
                                else
                                {
                                    ByteArr_Write[i * 2] = Convert.ToByte((int)' ');
                                    ByteArr_Write[i * 2 + 1] = Convert.ToByte((int)' ');
                                }
                            }
                        }
                        else
                        {
                            // Other types store one byte per character, pad with spaces up to the
                            // buffer length and drop any extra characters. A character above
                            // U+00FF makes Convert.ToByte throw.
                            for (int i = 0; i < ByteArr_Write.Length; i++)
                            {
                                if (i < data.Length)
                                    ByteArr_Write[i] = Convert.ToByte(data[i]);
                                else
                                    ByteArr_Write[i] = Convert.ToByte((int)' ');
                            }
                        }
                        // The password must be enabled before the write. A failure here skips the
                        // write, and the failure is reported through ErrorcodeControl.
                        if (Bl_EN_PW)
                        {
                            //Password enable
                            ErrorCode = Cls_edriver_security_dll.Edriver_Finisar_Password_EN(i2c_addr, op_hash_code, out ByteArr_Error, ByteArr_Error.Length);
                            //Error Code control
                            ErrorcodeControl("Load Password:", ErrorCode, ByteArr_Error);
                        }
                        else
                        {
                            ErrorCode = 1;
                        }


                        if (ErrorCode == 1)
                        {
                            // The bit end and bit width span the whole buffer, the same as in
                            // ReadInfo.
                            ErrorCode = Cls_edriver_mem_dll.Edriver_Mem_Write(i2c_addr, op_hash_code, offset, count, data_type, (ByteArr_Write.Length * 8 - 1), ByteArr_Write.Length * 8, eol, ByteArr_Write, out ByteArr_Error, ByteArr_Error.Length);
                            ErrorcodeControl("Set Info ", ErrorCode, ByteArr_Error);
                        }
                    }
                }
                if (ErrorCode == 1)
                {
                    MessageBox.Show("Set done!", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
        }

        /// <summary>
        /// Owner-draws each group tab: a white background, with an orange bar 3 pixels wide and a
        /// 1-pixel line on the left edge of the selected tab, and the name centered in the menu
        /// font.
        /// </summary>
        private void Tab_Table_Group_DrawItem(object sender, DrawItemEventArgs e)
        {
            StringFormat sf = new StringFormat();
            sf.LineAlignment = StringAlignment.Center;
            sf.Alignment = StringAlignment.Center;
            TabControl tc = (TabControl)sender;
            Brush bkground;
            bkground = new SolidBrush(Color.White);

            e.Graphics.FillRectangle(bkground, tc.GetTabRect(e.Index));
            if (e.Index == tc.SelectedIndex)
            {
                Rectangle r, rt = tc.GetTabRect(e.Index);
                Pen pen = new Pen(new SolidBrush(Color.FromArgb(255, 90, 20)), 1);
                r = new Rectangle(new Point(rt.X, tc.GetTabRect(e.Index).Y), new Size(3, tc.GetTabRect(e.Index).Height));
                e.Graphics.FillRectangle(new SolidBrush(Color.FromArgb(250, 180, 20)), r);
                e.Graphics.DrawLine(pen, new Point(tc.GetTabRect(e.Index).X, tc.GetTabRect(e.Index).Y), new Point(tc.GetTabRect(e.Index).X, tc.GetTabRect(e.Index).Y + tc.GetTabRect(e.Index).Height));
            }

            e.Graphics.DrawString(tc.TabPages[e.Index].Text, SystemInformation.MenuFont, new SolidBrush(Color.Black), e.Bounds, sf);
        }

        /// <summary>
        /// The clicked button's Name holds the part index as a decimal integer. The compare-buffer
        /// view is turned off before the part is cleared.
        /// </summary>
        private void Bt_Clear_Click(object sender, EventArgs e)
        {
            Doing("Clearing");
            bl_view_compare_buffer = false;
            Button bt = (Button)(sender);
            ClearPageData(Convert.ToInt32(bt.Name.Trim()));    
            Done();
        }
        /// <summary>
        /// Empties every cell of the part, but whitens only enabled cells, so cells greyed out by
        /// LoadActiveCells stay silver.
        /// </summary>
        private void ClearPageData(int index)
        {
            for (int i = 0; i < Tb_Data[index].GetLength(0); i++)
            {
                for (int j = 0; j < Tb_Data[index].GetLength(1); j++)
                {
                    Tb_Data[index][i, j].Text = "";
                    if (Tb_Data[index][i, j].Enabled)
                    {
                        Tb_Data[index][i, j].BackColor = Color.White;
                    }
                }
            }
            // The buffer is reset only when both tab controls have pages, because ResetBuffer is
            // given the currently selected group and table indices.
            if (Tab_Table_Group[index].TabPages.Count > 0 && Tab_Tables[index].TabPages.Count > 0)
            {
                ResetBuffer(index, Tab_Table_Group[index].SelectedIndex, Tab_Tables[index].SelectedIndex);
            }
        }

        

    }
}
