/*
 * Reads memory tables from a connected module through the driver DLLs into a compare buffer, shows
 * that buffer in the grid text boxes, and calculates, writes and verifies checksums for the
 * checked checksum rows. ReadandSet expands a configuration string into tab page info strings and
 * passes each one to ReadData, which stores hex text in StrArr_Read_Compare_Buffer;
 * ViewCompareBuffer later copies the non-empty cells of the selected group and table into the
 * enabled text boxes. For checksums, Bt_Update_Click runs CalculateChecksum unless the mode is
 * Manual, then SetChecksum writes each checked value, reads it back and triggers a flash when the
 * final result is 1. Device address, frame, page and bit layout come from "---" separated fields
 * in control names or tab info strings, with I2C_Addr and Comm_Frame replacing them when the
 * global flags are set. ModuleSpecificTableAdjustment and GetTabIndexFromPageSelectByte translate
 * between the selected tab and the module's page select byte.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using TWControl;
using eDriver_IO;
using Module_Setup;
using Utility;
using Table_Mapping;

namespace MSA_Table_256Byte
{
    public partial class MSA_Table_256Byte : TWControl.TWControl
    {
        public static bool ignoreRightForm = false;
        public static string Str_Info_Name = "";
        public static string Str_Info_Dev = "";
        public static string Str_Info_Comm_Frame = "";
        public static string Str_Info_Attri = "";
        public static string Str_Info_Addr = "";
        public static string Str_Info_Data_Format = "";
        public static string Str_Info_Data_Length = "";
        public static string Str_Info_Delay = "";
        public static string Str_Checksum = "";

        /// <summary>
        /// Returns 0 when config is null, 1 without reading when the fifth character of config is
        /// '0', and otherwise the result of the last ReadData call made. For example, if the part
        /// after the first "---" is " T1, T2", it becomes the names "T1" and "T2", read as tables 0
        /// and 1. Config needs a second "---" segment when its fifth character is not '0'.
        /// </summary>
        private int ReadandSet(int part_num, int group_num, string config)
        {
            int int_Result = 0;

            string[] Split = { "---" };

            if (config != null)
            {
                if (config[4].ToString() != "0")
                {
                    config = config.Split(Split, StringSplitOptions.RemoveEmptyEntries)[1].Trim();
                    string[] p = config.Split(',');
                    string[] p1 = new string[p.Length];

                    for (int i = 0; i < p.Length; i++)
                    {
                        // Each name is replaced by its tab page info string before reading, so
                        // ReadData always receives the full "---" separated description.
                        p1[i] = GetTabpageInfo(p[i].Trim());
                    }

                    // Both branches read the entries in list order, pass each entry's position as
                    // the table index, and stop at the first result other than 1. That result
                    // becomes the return value.
                    if (int_row == 16)
                    {

                        for (int i = 0; i < p1.Length; i++)
                        {
                            int_Result = ReadData(part_num, group_num, i, p1[i]);
                            if (int_Result != 1)
                            {
                                break;
                            }
                        }
                    }
                    else
                    {
                        for (int i = 0; i < p1.Length; i++)
                        {
                            int_Result = ReadData(part_num, group_num, i, p1[i]);
                            if (int_Result != 1)
                            {
                                break;
                            }
                        }
                    }
                }
                else
                {
                    int_Result = 1;
                }
            }
            return int_Result;
        }

        /// <summary>
        /// Reads one table, described by its tab page info (name---dev---frame---addr---format---
        /// length---des---delay), into the compare buffer as "XX" strings at the cells of its
        /// address range. Returns the driver result, 1 when read.
        /// </summary>
        private int ReadData(int part, int group, int table, string tabInfo)
        {
            string[] filterStr = tabInfo.Split(new string[] { "---" }, StringSplitOptions.RemoveEmptyEntries);

            // The values from the info string are always parsed, so a malformed field throws even
            // when the global setting replaces it.
            int int_I2c_Addr = Convert.ToInt32(filterStr[1].Trim(), 16);
            if (bl_use_global_i2c_addr)
                int_I2c_Addr = I2C_Addr;
            int int_comm_Frame = Convert.ToInt32(filterStr[2].Trim(), 16);
            if (bl_use_global_comm_frame)
                int_comm_Frame = Comm_Frame;

            int int_start_bup = Convert.ToInt32(filterStr[3].Trim(), 16);
            // Field 5 is parsed as hex and gives the number of entries, while field 4 is decimal
            // and gives the bytes per entry. Example: "10" and "1" give 16 entries of one byte, a
            // 16-byte buffer and bit arguments 127 and 128.
            int int_cmd = Convert.ToInt32(filterStr[5].Trim(), 16);
            int int_data_cnt = Convert.ToInt32(filterStr[4].Trim());
            int int_port = Convert.ToInt32(filterStr[7].Trim());
            // The buffer is allocated only so that its length can be passed to the driver, which
            // returns the data through the out parameter.
            byte[] ByteArr_Data = new byte[int_cmd * int_data_cnt];

            int intRes = Cls_edriver_mem_dll.Edriver_Mem_Read(int_I2c_Addr, int_comm_Frame, int_start_bup, int_cmd, int_data_cnt,
                int_cmd * int_data_cnt * 8 - 1, int_cmd * int_data_cnt * 8, int_port, out ByteArr_Data, ByteArr_Data.Length, out ByteArr_Error, ByteArr_Error.Length);
            // ErrorcodeControl is called with every result, including success, before the data is
            // used.
            ErrorcodeControl("Read Data:", intRes, ByteArr_Error);

            if (intRes == 1)
            {
                // The cell index is the value of the last two hex characters of the address field.
                // For example, "0x80" gives 128, so 16 entries fill cells 128 to 143 of that
                // table.
                int addr = Convert.ToInt32(filterStr[3].Substring(filterStr[3].Length - 2, 2), 16);
                for (int i = 0; i < int_cmd; i++)
                {
                    string str = "";
                    for (int j = 0; j < int_data_cnt; j++)
                    {
                        // An entry's bytes are joined as uppercase hex pairs in buffer order. With
                        // two bytes per entry, 0x12 and 0x34 give "1234".
                        str += ByteArr_Data[i * int_data_cnt + j].ToString("X2");
                    }
                    StrArr_Read_Compare_Buffer[part, group][table, addr + i] = str;
                }
            }
            return intRes;
        }

        /// <summary>
        /// Clicks each read button in array order, then the FW, PN and SN reads. Each step runs
        /// only while bl_read_success is true, so nothing runs if the flag is already false on
        /// entry.
        /// </summary>
        public void RefreshTable()
        {
            // RB is the sender for the FW, PN and SN reads. After the loop it holds the last read
            // button, or this new Button if Bt_Read is empty.
            Button RB = new Button();
            EventArgs ee = new EventArgs();

            for (int i = 0; i < Bt_Read.Length; i++)
            {
                if (!bl_read_success)
                {
                    break;
                }
                RB = Bt_Read[i];
                Bt_Read_Click(RB, ee);
            }
            if (bl_read_success)
            {
                Bt_Read_FW_Click(RB, ee);
                if (bl_read_success)
                {
                    Bt_Read_PN_Click(RB, ee);
                    if (bl_read_success)
                    {
                        Bt_Read_SN_Click(RB, ee);
                    }
                }
            }
        }

        /// <summary>
        /// Copies the buffer of each page's selected group and table into its grid. Pages with no
        /// group or table selected, or with no buffer for the group, are skipped.
        /// bl_view_compare_buffer is cleared whether or not anything was shown.
        /// </summary>
        private void ViewCompareBuffer()
        {
            if (StrArr_Read_Compare_Buffer != null && Tb_Data != null)
            {
                for (int int_Page = 0; int_Page < Int_MSA_Table_Tab_Num; int_Page++)
                {
                    if (Tab_Table_Group[int_Page].SelectedIndex < 0 || Tab_Tables[int_Page].SelectedIndex < 0 || StrArr_Read_Compare_Buffer[int_Page, Tab_Table_Group[int_Page].SelectedIndex] == null)
                    {
                        continue;
                    }
                    // The loop variables int_row and int_column hide the fields of the same name.
                    // The buffer index uses the field this.int_column as the row width.
                    for (int int_row = 0; int_row < Tb_Data[int_Page].GetLength(0); int_row++)
                    {
                        for (int int_column = 0; int_column < Tb_Data[int_Page].GetLength(1); int_column++)
                        {
                            if (Tb_Data[int_Page][int_row, int_column].Enabled == true)
                            {
                                // The cell index is row times the field's column count plus the
                                // column. With 16 columns, row 2, column 3 maps to cell 35. Empty
                                // strings leave the text box unchanged, and only enabled boxes are
                                // touched.
                                if (StrArr_Read_Compare_Buffer[int_Page, Tab_Table_Group[int_Page].SelectedIndex][Tab_Tables[int_Page].SelectedIndex, int_row * this.int_column + int_column] != "")
                                {
                                    Tb_Data[int_Page][int_row, int_column].Text = StrArr_Read_Compare_Buffer[int_Page, Tab_Table_Group[int_Page].SelectedIndex][Tab_Tables[int_Page].SelectedIndex, int_row * this.int_column + int_column];
                                    Tb_Data[int_Page][int_row, int_column].BackColor = Color.White;
                                }
                            }
                        }
                    }
                }
            }

            bl_view_compare_buffer = false;
        }

        #region Control
        /// <summary>
        /// Resets checked rows only: the address boxes turn white, the checksum text is cleared
        /// with a Lavender background, and the pass or fail image is removed. Doing and Done
        /// bracket the work.
        /// </summary>
        private void Bt_Clear_Checksum_Click(object sender, EventArgs e)
        {
            Doing("Clearing");

            if (Chk_Checksum != null)
            {
                for (int i = 0; i < Chk_Checksum.Length; i++)
                {
                    if (Chk_Checksum[i].Checked == true)
                    {
                        Tb_Addr_Init[i].BackColor = Color.White;
                        Tb_Addr_End[i].BackColor = Color.White;
                        Tb_Addr_Checksum[i].BackColor = Color.White;
                        Tb_Checksum[i].Text = "";
                        Tb_Checksum[i].BackColor = Color.Lavender;
                        Pb_Checksum[i].Image = null;
                    }
                }
            }
            Done();
        }

        /// <summary>
        /// Copies the master box's state to each row box. Assigning Checked does not raise Click,
        /// so Chk_Checksum_Click does not run for these changes.
        /// </summary>
        private void Chk_Checksum_All_Click(object sender, EventArgs e)
        {
            if (Chk_Checksum != null)
            {
                for (int i = 0; i < Chk_Checksum.Length; i++)
                {
                    Chk_Checksum[i].Checked = Chk_Checksum_All.Checked;
                }
            }
        }

        private void Chk_Checksum_Click(object sender, EventArgs e)
        {
            int int_Count = 0;
            if (Chk_Checksum != null)
            {
                for (int i = 0; i < Chk_Checksum.Length; i++)
                {
                    if (Chk_Checksum[i].Checked == true)
                    {
                        int_Count++;
                    }
                }
                // The master box is checked when all rows are checked and unchecked when none are.
                // With only some rows checked, it keeps its previous state.
                if (int_Count == Chk_Checksum.Length)
                {
                    Chk_Checksum_All.Checked = true;
                }
                else if (int_Count == 0)
                {
                    Chk_Checksum_All.Checked = false;
                }
            }
            CheckBox C = (CheckBox)sender;
            // The tool tip shows the checkbox's Name, which carries the "---" separated
            // configuration of that row.
            tt.SetToolTip(C, C.Name);
        }

        private void Chk_Checksum_MouseLeave(object sender, EventArgs e)
        {
            CheckBox C = (CheckBox)sender;
            tt.SetToolTip(C, "");
        }

        private void Chk_Checksum_MouseHover(object sender, EventArgs e)
        {
            CheckBox C = (CheckBox)sender;
            tt.SetToolTip(C, C.Name);
        }
        #endregion

        /// <summary>
        /// In Manual mode the typed values are written as they stand. In other modes the values are
        /// recalculated first, and nothing is written unless CalculateChecksum returns 1, which
        /// also covers the case of no checked row.
        /// </summary>
        private void Bt_Update_Click(object sender, EventArgs e)
        {
            Doing("Setting");

            // SelectedItem must be set, otherwise ToString throws.
            if (Cmb_Checksum_Mode.SelectedItem.ToString() == "Manual")
            {
                ClearStatus();
                SetChecksum();
            }
            else
            {
                ClearStatus();
                if ((CalculateChecksum() == 1))
                {
                    SetChecksum();
                }
            }

            Done();
        }

        /// <summary>
        /// Bt_Calculate is enabled only while Manual mode is selected, as set in
        /// Cmb_Checksum_Mode_SelectionChangeCommitted.
        /// </summary>
        private void Bt_Calculate_Click(object sender, EventArgs e)
        {
            Doing("Calculating");
            ClearStatus();
            CalculateChecksum();
            Done();
        }

        private void Tb_Checksum_KeyPress(object sender, KeyPressEventArgs e)
        {
            string str_16 = "0123456789abcdefABCDEF";
            // Hex digits and Backspace pass through. Any other key, and Return, is swallowed by
            // setting Handled.
            if ((str_16.IndexOf(e.KeyChar.ToString()) < 0 && (e.KeyChar != (char)Keys.Back)) || (e.KeyChar == (char)Keys.Return))
            {
                TextBox T = (TextBox)sender;
                e.Handled = true;
                if (e.KeyChar == (char)Keys.Back)
                {
                    T.BackColor = Color.White;
                }
            }
        }

        /// <summary>
        /// Both branches clear the pass and fail images of checked rows, so a mode change never
        /// leaves an image from the previous mode.
        /// </summary>
        private void Cmb_Checksum_Mode_SelectionChangeCommitted(object sender, EventArgs e)
        {
            if (Cmb_Checksum_Mode.SelectedItem.ToString() == "Manual")
            {
                ClearStatus();
                Bt_Calculate.Enabled = true;
            }
            else
            {
                ClearStatus();
                Bt_Calculate.Enabled = false;
            }
        }

        /// <summary>
        /// Returns 1 when each checked row was calculated, and 0 when no row is checked, a row
        /// lacks an address, or the driver fails. Processing stops at the first failure.
        /// </summary>
        private int CalculateChecksum()
        {
            int int_Result = 0;

            if (Chk_Checksum != null)
            {
                for (int i = 0; i < Chk_Checksum.Length; i++)
                {
                    //Start calculate
                    if (Chk_Checksum[i].Checked == true)
                    {
                        // The checksum address must be filled in here even though only the start
                        // and end addresses go to the driver, so that a later SetChecksum has an
                        // address to write to.
                        if ((Tb_Addr_Init[i].Text.Trim() != "") && (Tb_Addr_End[i].Text.Trim() != "") && (Tb_Addr_Checksum[i].Text.Trim() != ""))
                        {

                            string[] Split = { "---" };
                            // The row's settings come from the Name of its checksum box. Field 1
                            // is the hex I2C address, field 2 the hex frame, and fields 6 and 7
                            // are decimal counts.
                            string[] str_config = Tb_Checksum[i].Name.Trim().Split(Split, StringSplitOptions.RemoveEmptyEntries);

                            int int_I2C_Addr = Convert.ToInt32(str_config[1].Trim(), 16);
                            if (bl_use_global_i2c_addr == true)
                            {
                                int_I2C_Addr = I2C_Addr;
                            }

                            int int_Comm_Frame = Convert.ToInt32(str_config[2].Trim(), 16);
                            if (bl_use_global_comm_frame == true)
                            {
                                int_Comm_Frame = Comm_Frame;
                            }

                            int int_Addr_Init = Convert.ToInt32(Tb_Addr_Init[i].Text.Trim(), 16);
                            int int_Addr_End = Convert.ToInt32(Tb_Addr_End[i].Text.Trim(), 16);
                            int int_Page_Select_Byte = Convert.ToInt32(str_config[6].Trim());
                            int int_Tab_Location = Convert.ToInt32(str_config[7].Trim());

                            // The result buffer size is the product of fields 6 and 7. Values of 1
                            // and 1 give a single byte, so a result of 0x5A becomes "5A".
                            byte[] Byte_Temp = new byte[int_Page_Select_Byte * int_Tab_Location];

                            int_Result = Cls_edriver_msa_dll.Edriver_MSA_Checksum_Cal(int_I2C_Addr, int_Comm_Frame, int_Addr_Init, int_Addr_End, int_Page_Select_Byte, out Byte_Temp, Byte_Temp.Length, out ByteArr_Error, ByteArr_Error.Length);

                            ErrorcodeControl("Calculate Checksum:", int_Result, ByteArr_Error);

                            if (int_Result != 1)
                            {
                                int_Result = 0;
                                break;
                            }

                            if (Byte_Temp != null)
                            {
                                string str_temp = "";
                                for (int k = 0; k < Byte_Temp.Length; k++)
                                {
                                    str_temp = str_temp + Byte_Temp[k].ToString("X2");
                                }
                                // An existing value is compared with the new one: a difference
                                // turns the box LightSalmon and a match turns it Lavender. An
                                // empty box keeps its color. The calculated text then replaces the
                                // old value in both cases.
                                if (Tb_Checksum[i].Text.Trim() != "")
                                {
                                    if (str_temp != Tb_Checksum[i].Text.Trim())
                                    {
                                        Tb_Checksum[i].BackColor = Color.LightSalmon;
                                    }
                                    else
                                    {
                                        Tb_Checksum[i].BackColor = Color.Lavender;
                                    }
                                }
                                Tb_Checksum[i].Text = str_temp;
                            }
                        }
                        else
                        {
                            int_Result = 0;
                            MessageBox.Show("Please input address !", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            break;
                        }
                    }
                }
            }
            return int_Result;
        }

        /// <summary>
        /// For each checked row, writes the typed checksum, reads it back and shows Pass or Fail. A
        /// write or password failure, or a row with missing values, stops the loop. A readback
        /// mismatch sets the result to 0 but lets later rows run.
        /// </summary>
        private void SetChecksum()
        {

            if (Chk_Checksum != null)
            {
                int int_Result = 0;
                for (int i = 0; i < Chk_Checksum.Length; i++)
                {
                    if (Chk_Checksum[i].Checked == true)
                    {
                        if ((Tb_Addr_Checksum[i].Text.Trim() != "") && (Tb_Checksum[i].Text.Trim() != ""))
                        {

                            string[] Split = { "---" };
                            string[] str_config = Tb_Checksum[i].Name.Trim().Split(Split, StringSplitOptions.RemoveEmptyEntries);

                            int int_I2C_Addr = Convert.ToInt32(str_config[1].Trim(), 16);
                            if (bl_use_global_i2c_addr == true)
                            {
                                int_I2C_Addr = I2C_Addr;
                            }

                            int int_Comm_Frame = Convert.ToInt32(str_config[2].Trim(), 16);
                            if (bl_use_global_comm_frame == true)
                            {
                                int_Comm_Frame = Comm_Frame;
                            }

                            int int_Addr_C = Convert.ToInt32(Tb_Addr_Checksum[i].Text.Trim(), 16);
                            int int_Page_Select_Byte = Convert.ToInt32(str_config[6].Trim());
                            int int_Tab_Location = Convert.ToInt32(str_config[7].Trim());

                            int Bit_Offset = Convert.ToInt32(str_config[8].Trim());
                            // The bit length is field 8 minus field 9 plus one, and field 8 also
                            // serves as the bit offset. For example, 7 and 0 give 8 bits and one
                            // byte, and 11 and 0 give 12 bits, rounded up to two bytes.
                            int Bit_Length = Convert.ToInt32(str_config[8].Trim()) - Convert.ToInt32(str_config[9].Trim()) + 1;
                            int Delay = Convert.ToInt32(str_config[10].Trim());

                            #region "the check sum reset"
                            byte[] Byte_Temp;
                            if (Bit_Length % 8 == 0)
                            {
                                Byte_Temp = new byte[(Bit_Length / 8)];
                            }
                            else
                            {
                                Byte_Temp = new byte[(Bit_Length / 8) + 1];
                            }

                            // Zero padding makes short input fill the buffer: "A" with one byte
                            // becomes "0A". Longer text is not cut, so only its leading pairs are
                            // written.
                            Tb_Checksum[i].Text = Tb_Checksum[i].Text.PadLeft(Byte_Temp.Length * 2, '0');
                            for (int j = 0; j < Byte_Temp.Length; j++)
                            {
                                // Hex pairs fill the buffer from the left, so "1234" gives byte 0
                                // = 0x12 and byte 1 = 0x34.
                                Byte_Temp[j] = Convert.ToByte(Convert.ToInt32(Tb_Checksum[i].Text.Trim().Substring(2 * j, 2), 16));
                            }
                            #endregion

                            // With Bl_EN_PW set, the password must load successfully before the
                            // write. Without it, the step counts as passed.
                            if (Bl_EN_PW == true)
                            {
                                int_Result = Cls_edriver_security_dll.Edriver_Finisar_Password_EN(int_I2C_Addr, int_Comm_Frame, out ByteArr_Error, ByteArr_Error.Length);
                                ErrorcodeControl("Load Password:", int_Result, ByteArr_Error);
                            }
                            else
                            {
                                int_Result = 1;
                            }

                            // The write uses the checksum address with the page and bit layout
                            // from the control's name, so the readback below must use the same
                            // arguments. It is sent only after the password step succeeded.
                            if (int_Result == 1)
                            {
                                int_Result = Cls_edriver_mem_dll.Edriver_Mem_Write(int_I2C_Addr, int_Comm_Frame, int_Addr_C, int_Tab_Location, int_Page_Select_Byte, Bit_Offset, Bit_Length, Delay, Byte_Temp, out ByteArr_Error, ByteArr_Error.Length);

                                ErrorcodeControl("Write Checksum:", int_Result, ByteArr_Error);
                            }

                            if (int_Result == 1)
                            {
                                // Gold marks a row whose write succeeded. The readback below then
                                // decides between the Pass and Fail image.
                                Tb_Checksum[i].BackColor = Color.Gold;

                                if (Bit_Length % 8 == 0)
                                {
                                    Byte_Temp = new byte[(Bit_Length / 8)];
                                }
                                else
                                {
                                    Byte_Temp = new byte[(Bit_Length / 8) + 1];
                                }

                                // The readback uses a fresh buffer of the same size and the same
                                // address, page and bit arguments as the write, so its hex text
                                // can be compared directly with the box text.
                                int_Result = Cls_edriver_mem_dll.Edriver_Mem_Read(int_I2C_Addr, int_Comm_Frame, int_Addr_C, int_Tab_Location, int_Page_Select_Byte, Bit_Offset, Bit_Length, Delay, out Byte_Temp, Byte_Temp.Length, out ByteArr_Error, ByteArr_Error.Length);

                                ErrorcodeControl("Read Checksum:", int_Result, ByteArr_Error);

                                if (int_Result == 1)
                                {
                                    string str_temp = "";
                                    for (int k = 0; k < Byte_Temp.Length; k++)
                                    {
                                        str_temp = str_temp + Byte_Temp[k].ToString("X2");
                                    }

                                    // The comparison is with the padded text, and it is
                                    // case-sensitive. Lowercase input typed into the box therefore
                                    // differs from the uppercase "X2" readback.
                                    if (str_temp == Tb_Checksum[i].Text.Trim())
                                    {
                                        Pb_Checksum[i].Image = Properties.Resources.Pass;
                                    }
                                    else
                                    {
                                        Pb_Checksum[i].Image = Properties.Resources.Fail;
                                        int_Result = 0;
                                        MessageBox.Show("Set Checksum failed!" + "\r\nSet data (" + Tb_Checksum[i].Text.Trim() + ") != Read data.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    }
                                }
                            }
                            else
                            {
                                Tb_Checksum[i].BackColor = Color.Lavender;
                                break;
                            }
                        }
                        else
                        {
                            MessageBox.Show("Please input address and value!", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            break;
                        }
                    }
                }
                // The flash is triggered when the result after the loop is 1. A mismatch sets 0,
                // but a later row that reaches the driver sets it back. A row with missing values
                // leaves the previous row's result in place.
                if (int_Result == 1)
                {
                    EventArgs ee = new EventArgs();
                    Bt_Trigger_Flash_Click(Bt_Trigger_Flash, ee);
                }
            }
        }


        /// <summary>
        /// Clears the images of checked rows only. It indexes Chk_Checksum with Pb_Checksum's
        /// positions, so Chk_Checksum needs at least as many entries.
        /// </summary>
        private void ClearStatus()
        {
            if (Pb_Checksum != null)
            {
                for (int i = 0; i < Pb_Checksum.Length; i++)
                {
                    if (Chk_Checksum[i].Checked == true)
                    {
                        Pb_Checksum[i].Image = null;
                    }
                }
            }
        }

        /// <summary>
        /// Writes the page select byte that matches the selected tab of page index so that later
        /// reads and writes reach that page. Tabs before the first paged tab, and other module
        /// types, write nothing.
        /// </summary>
        private void ModuleSpecificTableAdjustment(int index, bool isReadMode)
        {
            switch (this.connectedModule)
            {
                case Module.SFP_PLUS:
                case Module.SFP_PLUS_GENERIC:
                    // On SFP+ tabs, the A2h page select byte is set to the page of the tab, so the
                    // tab at SfpPlusA2h01TabIndex writes "01". The text is read as hex.
                    if (this.Tab_Tables[index].SelectedIndex >= this.SfpPlusA2h01TabIndex)
                    {
                        int a2h_byte = 0xA2;
                        // Example: one tab past SfpPlusA2h01TabIndex writes "02" to the A2h
                        // device.
                        this.WriteByteValue(a2h_byte, this.pageSelectByteIndex, string.Format("0{0}", this.Tab_Tables[index].SelectedIndex - this.SfpPlusA2h01TabIndex + 1));
                    };
                break;

                case Module.QSFP28:
                    // On QSFP28 tabs, the A0h page select byte is set to the page of the tab, so the
                    // tab at QSFP28Page00TabIndex writes "00".
                    if (this.Tab_Tables[index].SelectedIndex >= this.QSFP28Page00TabIndex)
                    {
                        int a0h_byte = 0xA0;
                        // Example: QSFP28Page00TabIndex + 3 writes "03" to the A0h device.
                        this.WriteByteValue(a0h_byte, this.pageSelectByteIndex, string.Format("0{0}", this.Tab_Tables[index].SelectedIndex - this.QSFP28Page00TabIndex));
                    };
                break;
            }
        }

        /// <summary>
        /// Writes byteValue, parsed as hex, as a single byte at init_addr using fixed frame, page
        /// and delay settings. Exceptions such as invalid hex are printed to the console and not
        /// passed on.
        /// </summary>
        private void WriteByteValue(int i2c_addr, int init_addr, string byteValue)
        {
            try
            {
                int comm_frame = 0x00,
                byte_per_page = 1,
                total_page_num = 1,
                total_page_select_byte_num = 7,
                total_page_tab_location = 8,
                delay = 0;

                ByteArr_Write = new byte[byte_per_page * total_page_num];

                for (int i = 0; i < ByteArr_Write.Length; i++)
                {
                    ByteArr_Write[i] = Convert.ToByte(Convert.ToInt32(byteValue, 16));
                }

                int int_Result = Cls_edriver_mem_dll.Edriver_Mem_Write(i2c_addr, comm_frame, init_addr,
                byte_per_page, total_page_num, total_page_select_byte_num, total_page_tab_location, delay, ByteArr_Write,
                out ByteArr_Error, ByteArr_Error.Length);

                ErrorcodeControl("Read Data:", int_Result, ByteArr_Error);
            }
            catch (Exception ee)
            {
                Console.WriteLine(ee.ToString());
            }
        }

        /// <summary>
        /// Reads one byte at pageSelectByteIndex with the same fixed settings as WriteByteValue and
        /// returns it as two uppercase hex digits, so 2 gives "02". The byte is formatted whatever
        /// the driver result is, and an exception returns an empty string.
        /// </summary>
        private string ReadPageSelectByteValue(int i2c_addr)
        {
            try
            {
                int comm_frame = 0x00,
                init_addr = this.pageSelectByteIndex,
                byte_per_page = 1,
                total_page_num = 1,
                total_page_select_byte_num = 7,
                total_page_tab_location = 8,
                delay = 0;

                ByteArr_Read = new byte[byte_per_page * total_page_num];

                int int_Result = Cls_edriver_mem_dll.Edriver_Mem_Read_NVR(i2c_addr, comm_frame, init_addr,
                byte_per_page, total_page_num, total_page_select_byte_num, total_page_tab_location, delay, out ByteArr_Read, ByteArr_Read.Length,
                out ByteArr_Error, ByteArr_Error.Length);

                ErrorcodeControl("Read Data:", int_Result, ByteArr_Error);

                return ByteArr_Read[0].ToString("X2");
            }
            catch (Exception ee)
            {
                Console.WriteLine(ee.ToString());
                return string.Empty;
            }
        }

        /// <summary>
        /// Maps a page select byte back to a tab index, as the inverse of
        /// ModuleSpecificTableAdjustment. Unknown values, including the empty string from a failed
        /// read, fall to the default, which is the first paged tab. Other module types get 0.
        /// </summary>
        private int GetTabIndexFromPageSelectByte(string byteValue)
        {
            if (this.connectedModule == Module.SFP_PLUS || this.connectedModule == Module.SFP_PLUS_GENERIC)
            {
                switch (byteValue)
                {
                    // On SFP+ both "00" and "01" map to the A2h page 1 tab, along with any value
                    // not listed.
                    case "00":
                    case "01":
                    default:
                        return this.SfpPlusA2h01TabIndex;
                    case "02":
                        return this.SfpPlusA2h02TabIndex;
                    case "03":
                        return this.SfpPlusA2h03HTabIndex;
                }
            }
            else if (this.connectedModule == Module.QSFP28)
            {
                switch (byteValue)
                {
                    case "00":
                    default:
                        return this.QSFP28Page00TabIndex;
                    case "01":
                        return this.QSFP28Page01TabIndex;
                    case "02":
                        return this.QSFP28Page02TabIndex;
                    case "03":
                        return this.QSFP28Page03TabIndex;
                }
            }

            return 0;
        }

        /// <summary>
        /// The hover handlers set a fixed tool tip text, and the matching MouseLeave handlers clear
        /// it with an empty string.
        /// </summary>
        private void Bt_Clear_MouseHover(object sender, EventArgs e)
        {
            Button B = (Button)sender;
            tt.SetToolTip(B, "Clear");
        }

        private void Bt_Read_MouseHover(object sender, EventArgs e)
        {
            Button B = (Button)sender;
            tt.SetToolTip(B, "Read");
        }

        private void Bt_Write_MouseHover(object sender, EventArgs e)
        {
            Button B = (Button)sender;
            tt.SetToolTip(B, "Write");
        }

        private void Bt_Read_PN_MouseHover(object sender, EventArgs e)
        {
            Button B = (Button)sender;
			tt.SetToolTip(B, "Read Vendor OUI");
        }

        private void Bt_Read_SN_MouseHover(object sender, EventArgs e)
        {
            Button B = (Button)sender;
            tt.SetToolTip(B, "Read Vendor PN");
        }

        private void Bt_View_Comp_Buf_MouseHover(object sender, EventArgs e)
        {
            Button B = (Button)sender;
            tt.SetToolTip(B, "View Compare buffer");
        }

        private void Bt_Set_Comp_Buf_MouseHover(object sender, EventArgs e)
        {
            Button B = (Button)sender;
            tt.SetToolTip(B, "Set As Compare Buffer");
        }

        private void Bt_Read_FW_MouseHover(object sender, EventArgs e)
        {
            Button B = (Button)sender;
            tt.SetToolTip(B, "Read Vendor Revision");
        }

        /// <summary>
        /// The Zoom tip uses the button's own Text, so it follows whatever caption the button shows
        /// at the moment of hovering.
        /// </summary>
        private void Bt_Zoom_MouseHover(object sender, EventArgs e)
        {
            Button B = (Button)sender;
            tt.SetToolTip(B, B.Text);
        }

        private void Bt_Module_Setup_MouseHover(object sender, EventArgs e)
        {
            Button B = (Button)sender;
            tt.SetToolTip(B, "Save data to file/ Load data to module");
        }

        /// <summary>
        /// Setting an empty string removes the tool tip for that button until the next hover.
        /// </summary>
        private void Bt_Clear_MouseLeave(object sender, EventArgs e)
        {
            Button B = (Button)sender;
            tt.SetToolTip(B, "");
        }

        private void Bt_Read_MouseLeave(object sender, EventArgs e)
        {
            Button B = (Button)sender;
            tt.SetToolTip(B, "");
        }

        private void Bt_Write_MouseLeave(object sender, EventArgs e)
        {
            Button B = (Button)sender;
            tt.SetToolTip(B, "");
        }

        private void Bt_Read_PN_MouseLeave(object sender, EventArgs e)
        {
            Button B = (Button)sender;
            tt.SetToolTip(B, "");
        }

        private void Bt_Read_SN_MouseLeave(object sender, EventArgs e)
        {
            Button B = (Button)sender;
            tt.SetToolTip(B, "");
        }

        private void Bt_View_Comp_Buf_MouseLeave(object sender, EventArgs e)
        {
            Button B = (Button)sender;
            tt.SetToolTip(B, "");
        }

        private void Bt_Set_Comp_Buf_MouseLeave(object sender, EventArgs e)
        {
            Button B = (Button)sender;
            tt.SetToolTip(B, "");
        }

        private void Bt_Read_FW_MouseLeave(object sender, EventArgs e)
        {
            Button B = (Button)sender;
            tt.SetToolTip(B, "");
        }

        private void Bt_Zoom_MouseLeave(object sender, EventArgs e)
        {
            Button B = (Button)sender;
            tt.SetToolTip(B, "");
        }

        private void Bt_Module_Setup_MouseLeave(object sender, EventArgs e)
        {
            Button B = (Button)sender;
            tt.SetToolTip(B, "");
        }

        /// <summary>
        /// 清除任何使用中的資源。
        /// </summary>
        /// <param name="disposing">如果應該處置 Managed 資源則為 true，否則為 false。</param>
        protected override void Dispose(bool disposing)
        {
            // The designer's components container is disposed only on an explicit dispose, and the
            // base class always runs afterwards.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 元件設計工具產生的程式碼

        /// <summary>
        /// Sets the control's name and scaling and attaches MSA_Table_256Byte_Load to the Load
        /// event. Layout is suspended so that the changes apply together.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // MSA_Table_256Byte
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Name = "MSA_Table_256Byte";
            this.Load += new System.EventHandler(this.MSA_Table_256Byte_Load);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
