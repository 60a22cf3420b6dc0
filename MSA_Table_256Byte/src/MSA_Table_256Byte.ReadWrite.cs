/*
 * Reads and writes device memory tables through the eDriver memory DLL and shows them as grids of
 * hex text boxes, one grid set per tab. Each table's tab page name holds "---"-separated fields
 * that every read and write parses: I2C address, comm frame, start address, bytes per cell, cell
 * count and port, at positions 1 to 5 and 7. A read fills StrArr_Read_Buffer for the selected
 * group and table, then ShowReadBuffer copies it into the enabled boxes. The format radio buttons
 * re-render that buffer, or the compare buffer, as hex, decimal or ASCII. Writes take their bytes
 * from the boxes' hex text.
 */
using eDriver_IO;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Windows.Forms;
using TWControl;
using WeifenLuo.WinFormsUI.Docking;
using System.Threading;
using System.Diagnostics;

namespace MSA_Table_256Byte
{
    public partial class MSA_Table_256Byte : TWControl.TWControl
    {
        /// <summary>
        /// Blanks every column of row table_index in the read buffer of one tab and group, so that
        /// table shows empty cells until it is read again; a buffer that was never allocated is
        /// skipped.
        /// </summary>
        private void ResetBuffer(int tab_num, int group_num, int table_index)
        {
            // Both branches clear the same cells, so bl_is_nvr does not change the result here.
            if (!bl_is_nvr)
            {
                if (StrArr_Read_Buffer[tab_num, group_num] != null)
                {
                    for (int i = 0; i < StrArr_Read_Buffer[tab_num, group_num].GetLength(1); i++)
                    {
                        StrArr_Read_Buffer[tab_num, group_num][table_index, i] = "";
                    }
                }
            }
            else
            {
                if (StrArr_Read_Buffer[tab_num, group_num] != null)
                {
                    for (int i = 0; i < StrArr_Read_Buffer[tab_num, group_num].GetLength(1); i++)
                    {
                        StrArr_Read_Buffer[tab_num, group_num][table_index, i] = "";
                    }
                }
            }
        }

        #region TABLE TW API Read & Write

        /// <summary>
        /// Writes the whole selected table of the tab whose number is the button's Name, between
        /// Doing and Done.
        /// </summary>
        private void Bt_Write_Click(object sender, EventArgs e)
        {
            Doing("Writing");

            Button Left_mc = (Button)sender;
            // Buttons are named with the bare tab index, so a Name that is not an integer makes
            // Convert.ToInt32 throw before anything is written.
            int tab_num = Convert.ToInt32(Left_mc.Name.Trim());

            ModuleSpecificTableAdjustment(tab_num, false);

            System.Threading.Thread.Sleep(100);

            // Only hex view writes: decimal and ASCII views hold converted text that WritePageData
            // cannot parse back as hex pairs.
            if (Rb_HEX[tab_num].Checked)
                WritePageData(tab_num);

            Done();
        }

        /// <summary>
        /// Text boxes are named "tab,row,column", and those three indices pick the table and cell
        /// that Enter writes.
        /// </summary>
        void Tb_Data_KeyPress(object sender, KeyPressEventArgs e)
        {
            string validCharacters = "0123456789abcdefABCDEF";

            // Hex digits fall through and are typed normally; any other key except backspace, and
            // Enter itself, enters the block below.
            if ((!validCharacters.Contains(e.KeyChar + "") && e.KeyChar != 8) || e.KeyChar == 13)
            {
                TextBox tb = (TextBox)sender;
                if (tb.Enabled)
                {
                    // Marking the key handled keeps the rejected character out of the box.
                    e.Handled = true;

                    string[] filter = new string[] { "---" };

                    // If the tab has no selected table page, there is no address data to write
                    // with, so the key is only swallowed.
                    TabPage selected_tab = Tab_Tables[Convert.ToInt32(tb.Name.Split(',')[0])].SelectedTab;
                    if (selected_tab == null)
                    {
                        return;
                    }
                    // Splitting on "---" with empty entries removed gives the field list; field 4
                    // is the byte count per cell.
                    string[] filterStr = selected_tab.Name.Split(filter, StringSplitOptions.RemoveEmptyEntries);

                    if (e.KeyChar == 13 && Rb_HEX[Convert.ToInt32(tb.Name.Split(',')[0])].Checked)
                    {
                        if (tb.Text != "")
                        {
                            // A cell must hold exactly two hex digits per byte, e.g. a 2-byte cell
                            // needs 4 characters; shorter text is not padded here, unlike
                            // WritePageData.
                            if (tb.Text.Length != Convert.ToInt32(filterStr[4]) * 2)
                                MessageBox.Show("Input should be" + Convert.ToInt32(filterStr[4]) + "byte!",
                                               "Warning",
                                               MessageBoxButtons.OK,
                                               MessageBoxIcon.Warning);
                            else
                            {
                                // WriteSingleData returns 1 only when the DLL write reports
                                // success, and only then is the cell marked gold as written.
                                if (WriteSingleData(Convert.ToInt32(tb.Name.Split(',')[0]),
                                    Convert.ToInt32(tb.Name.Split(',')[1]),
                                    Convert.ToInt32(tb.Name.Split(',')[2])) == 1)
                                {
                                    tb.BackColor = Color.Gold;
                                }
                            }
                        }
                        else
                        {
                            MessageBox.Show("Input is empty!",
                                            "Warning",
                                            MessageBoxButtons.OK,
                                            MessageBoxIcon.Asterisk,
                                            MessageBoxDefaultButton.Button1);
                        }
                    }
                    if (e.KeyChar == 8)
                        tb.BackColor = Color.White;
                }
            }
        }

        /// <summary>
        /// Sends all enabled cells of the selected table as one block write and returns the DLL
        /// result code, or 0 when the tab has no table pages.
        /// </summary>
        int WritePageData(int index)
        {
            int intRes = 0;

            if (Tab_Tables[index].TabCount > 0)
            {
                TabPage Tabpagdata = Tab_Tables[index].SelectedTab;

                string[] filter = new string[] { "---" };
                string[] filterStr = Tabpagdata.Name.Split(filter, StringSplitOptions.RemoveEmptyEntries);

                int int_I2c_Addr = Convert.ToInt32(filterStr[1].Trim(), 16);

                // The global I2C address and comm frame, when enabled, replace the per-table
                // values from the page name.
                if (bl_use_global_i2c_addr)
                    int_I2c_Addr = I2C_Addr;

                int int_comm_Frame = Convert.ToInt32(filterStr[2].Trim(), 16);

                if (bl_use_global_comm_frame)
                    int_comm_Frame = Comm_Frame;

                int int_cmd = Convert.ToInt32(filterStr[5], 16);
                int int_data_cnt = Convert.ToInt32(filterStr[4].Trim());
                int int_start_bup = Convert.ToInt32(filterStr[3], 16);
                // The bit range spans the whole block: with 16 cells of 2 bytes, 32 bytes are sent
                // and the bits are 255 and 256.
                int int_start_bit = int_cmd * int_data_cnt * 8 - 1;
                int int_end_bit = int_cmd * int_data_cnt * 8;
                int int_port = Convert.ToInt32(filterStr[7].Trim());
                ByteArr_Write = new byte[int_cmd * int_data_cnt];

                string strTextTemp = "";

                #region Write Data Process

                // Cells are collected row by row, left to right, so the byte order follows the
                // grid order of enabled boxes.
                for (int i = 0; i < Tb_Data[index].GetLength(0); i++)
                {
                    for (int j = 0; j < Tb_Data[index].GetLength(1); j++)
                    {
                        if (Tb_Data[index][i, j].Enabled == true)
                        {
                            // Short entries are left-padded with zeros and written back into the
                            // box, e.g. "A" in a 2-byte cell becomes "000A".
                            Tb_Data[index][i, j].Text = Tb_Data[index][i, j].Text.PadLeft(Convert.ToInt32(filterStr[4]) * 2, '0');
                            strTextTemp += Tb_Data[index][i, j].Text;
                        }
                    }
                }

                for (int i = 0; i < ByteArr_Write.Length; i++)
                {
                    // Every pair of hex characters becomes one byte; the enabled cells must supply
                    // at least two characters per byte of ByteArr_Write, or Substring throws.
                    ByteArr_Write[i] = Convert.ToByte(Convert.ToInt32(strTextTemp.Trim().Substring(2 * i, 2), 16));
                }


                // ByteArr_Error must already be allocated, because its Length is read as the
                // buffer size while the same field receives the DLL's error bytes.
                intRes = Cls_edriver_mem_dll.Edriver_Mem_Write(
                                                   int_I2c_Addr,
                                                   int_comm_Frame,
                                                    int_start_bup,
                                                   int_cmd,
                                                   int_data_cnt,
                                                   int_start_bit,
                                                   int_end_bit,
                                                   int_port,
                                                   ByteArr_Write,
                                                   out ByteArr_Error,
                                                   ByteArr_Error.Length);
                ErrorcodeControl("Write Data:", intRes, ByteArr_Error);

                #endregion
            }

            return intRes;
        }

        /// <summary>
        /// Writes one cell as a one-cell DLL write and returns the DLL result, or 0 when there are
        /// no tables or the cell's length is wrong.
        /// </summary>
        int WriteSingleData(int index, int row, int column)
        {
            int intRes = 0;

            if (Tab_Tables[index].TabCount > 0)
            {
                TabPage Tabpagdata = Tab_Tables[index].SelectedTab;

                string[] filter = new string[] { "---" };
                string[] filterStr = Tabpagdata.Name.Split(filter, StringSplitOptions.RemoveEmptyEntries);

                int int_I2c_Addr = Convert.ToInt32(filterStr[1].Trim(), 16);

                if (bl_use_global_i2c_addr)
                    int_I2c_Addr = I2C_Addr;


                int int_comm_Frame = Convert.ToInt32(filterStr[2].Trim(), 16);

                if (bl_use_global_comm_frame)
                    int_comm_Frame = Comm_Frame;

                // The cell address replaces the last two hex digits of the table start with the
                // row label's text, then adds the column: start "A000", row label "20", column 3
                // gives 0xA023.
                int int_start_bup = Convert.ToInt32(filterStr[3].Trim().Substring(0, filterStr[3].Trim().Length - 2).Trim() + Lb_Vertical[index, row].Text.Trim(), 16) + column;
                // One cell is written, so the block size and bit range cover only data_cnt bytes.
                int int_cmd = 1;
                int int_data_cnt = Convert.ToInt32(filterStr[4].Trim());
                int int_start_bit = int_cmd * int_data_cnt * 8 - 1;
                int int_end_bit = int_cmd * int_data_cnt * 8;
                int int_port = Convert.ToInt32(filterStr[7].Trim());
                ByteArr_Write = new byte[int_cmd * int_data_cnt];

                #region Data Process

                // The trimmed text must be exactly two hex characters per byte; an empty cell
                // fails here and gets the warning, not a zero-filled write.
                if (Tb_Data[index][row, column].Text.Trim().Length != Convert.ToInt32(filterStr[4]) * 2)
                {
                    MessageBox.Show("Input should be  " + Convert.ToInt32(filterStr[4]) + "  byte!",
                                          "Warning",
                                          MessageBoxButtons.OK,
                                          MessageBoxIcon.Exclamation);
                }
                else
                {
                    if (Tb_Data[index][row, column].Text.Trim() != "")
                    {
                        // Each hex pair of the cell becomes one byte, in the order typed.
                        for (int i = 0; i < ByteArr_Write.Length; i++)
                        {
                            ByteArr_Write[i] = Convert.ToByte(Convert.ToInt32(Tb_Data[index][row, column].Text.Trim().Substring(2 * i, 2), 16));
                        }

                        intRes = Cls_edriver_mem_dll.Edriver_Mem_Write(
                                                           int_I2c_Addr,
                                                           int_comm_Frame,
                                                           int_start_bup,
                                                           int_cmd,
                                                           int_data_cnt,
                                                           int_start_bit,
                                                           int_end_bit,
                                                           int_port,
                                                           ByteArr_Write,
                                                           out ByteArr_Error,
                                                           ByteArr_Error.Length);
                        ErrorcodeControl("Write Data:", intRes, ByteArr_Error);
                    }
                }

                #endregion
            }

            return intRes;
        }

        /// <summary>
        /// Reads the selected table of the button's tab, shows it in hex and records in
        /// bl_read_success whether the DLL returned 1.
        /// </summary>
        private void Bt_Read_Click(object sender, EventArgs e)
        {

            Doing("Reading");

            // A fresh read switches the view back to the read buffer, so the format buttons
            // convert live data and not the compare buffer.
            bl_view_compare_buffer = false;

            Button Left_mc = (Button)sender;
            int tab_num = Convert.ToInt32(Left_mc.Name.Trim());

            ModuleSpecificTableAdjustment(tab_num, true);

            System.Threading.Thread.Sleep(100);

            // Hex is selected because the read routines store and show hex strings in the boxes.
            Rb_HEX[tab_num].Checked = true;

            int intRes = 0;

            intRes = ReadPageData(tab_num);

            if (intRes == 1)
                bl_read_success = true;
            else
                bl_read_success = false;

            // After a read the cells are editable and uppercase, matching hex view.
            TextBoxEditable(tab_num, true);

            Done();

        }

        /// <summary>
        /// Reads the selected table into the read buffer and shows it; returns the DLL result code,
        /// or 0 when either tab control has no pages.
        /// </summary>
        int ReadPageData(int index)
        {
            int intRes = 0;

            // Both the table tabs and the group tabs need pages, because the buffer is indexed by
            // the selected group and table.
            if (Tab_Tables[index].TabCount > 0 && Tab_Table_Group[index].TabPages.Count > 0)
            {
                TabPage Tabpagdata = Tab_Tables[index].SelectedTab;

                string[] filter = new string[] { "---" };
                string[] filterStr = Tabpagdata.Name.Split(filter, StringSplitOptions.RemoveEmptyEntries);

                int int_I2c_Addr = Convert.ToInt32(filterStr[1].Trim(), 16);

                if (bl_use_global_i2c_addr)
                    int_I2c_Addr = I2C_Addr;

                int int_comm_Frame = Convert.ToInt32(filterStr[2].Trim(), 16);

                if (bl_use_global_comm_frame)
                    int_comm_Frame = Comm_Frame;

                int int_start_bup = Convert.ToInt32(filterStr[3].Trim(), 16);

                int int_cmd = Convert.ToInt32(filterStr[3].Trim(), 16);
                int int_cmd2 = Convert.ToInt32(filterStr[5].Trim(), 16);

                int int_data_cnt = Convert.ToInt32(filterStr[4].Trim());
                // Field 5 gives the cell count, so the byte count and bit range come from cells
                // times bytes per cell, as in WritePageData.
                int int_start_bit = int_cmd2 * int_data_cnt * 8 - 1;
                int int_end_bit = int_cmd2 * int_data_cnt * 8;
                int int_port = Convert.ToInt32(filterStr[7].Trim());
                ByteArr_Read = new Byte[int_cmd2 * int_data_cnt];

                // NVR and non-NVR tables use the same read call; only the way the bytes are loaded
                // below differs.
                intRes = Cls_edriver_mem_dll.Edriver_Mem_Read_NVR(
                                                   int_I2c_Addr,
                                                   int_comm_Frame,
                                                   int_start_bup,
                                                   int_cmd2,
                                                   int_data_cnt,
                                                   int_start_bit,
                                                   int_end_bit,
                                                   int_port,
                                                   out ByteArr_Read,
                                                   ByteArr_Read.Length,
                                                   out ByteArr_Error,
                                                   ByteArr_Error.Length);
                ErrorcodeControl("Read Data:", intRes, ByteArr_Error);

                if (intRes == 1)
                {
                    #region NVR
                    // Buffers are filled only on success, so a failed read leaves the shown values
                    // as they were.
                    if (!bl_is_nvr)
                        LoadDatatoTable(index, ByteArr_Read);
                    else
                        LoadNVRDatatoTable(index, ByteArr_Read);
                    #endregion
                }
            }

            return intRes;
        }

        /// <summary>
        /// Stores the read bytes as hex strings in the read buffer of the selected group and table,
        /// one cell per data-format byte count, from the cell of the table's start address on (the
        /// cells LoadActiveCells enabled), and shows them. With Compare on, a cell that differs
        /// from a set compare buffer is marked.
        /// </summary>
        private void LoadDatatoTable(int index, byte[] data)
        {
            string[] filterStr = Tab_Tables[index].SelectedTab.Name.Split(new string[] { "---" }, StringSplitOptions.RemoveEmptyEntries);
            // The last two hex digits of the start address give the first buffer slot, e.g. start
            // "A010" fills slots from 16 on.
            int addr = Convert.ToInt32(filterStr[3].Substring(filterStr[3].Length - 2, 2), 16);
            int cell_byte = Convert.ToInt32(filterStr[4].Trim());
            int group_index = Tab_Table_Group[index].SelectedIndex;
            int table_index = Tab_Tables[index].SelectedIndex;

            // Integer division drops a trailing partial cell: 33 bytes with 2-byte cells fill 16
            // cells.
            for (int i = 0; i < data.Length / cell_byte; i++)
            {
                string str = "";
                for (int j = 0; j < cell_byte; j++)
                {
                    str += data[i * cell_byte + j].ToString("X2");
                }
                // Slots run addr to addr plus the cell count minus one, which must stay inside the
                // table's column range of the buffer.
                StrArr_Read_Buffer[index, group_index][table_index, addr + i] = str;
            }
            ShowReadBuffer(index, group_index, table_index);
        }

        /// <summary>
        /// NVR tables hold words: each cell keeps the 4 hex characters of two bytes, the form
        /// ConvertFormat splits in its NVR branch.
        /// </summary>
        private void LoadNVRDatatoTable(int index, byte[] data)
        {
            string[] filterStr = Tab_Tables[index].SelectedTab.Name.Split(new string[] { "---" }, StringSplitOptions.RemoveEmptyEntries);
            int addr = Convert.ToInt32(filterStr[3].Substring(filterStr[3].Length - 2, 2), 16);
            int group_index = Tab_Table_Group[index].SelectedIndex;
            int table_index = Tab_Tables[index].SelectedIndex;

            // Bytes are taken in pairs, high byte first; an odd last byte is not stored.
            for (int i = 0; i < data.Length / 2; i++)
            {
                // Bytes 0x12 and 0x34 are stored as the cell text "1234".
                StrArr_Read_Buffer[index, group_index][table_index, addr + i] = data[2 * i].ToString("X2") + data[2 * i + 1].ToString("X2");
            }
            ShowReadBuffer(index, group_index, table_index);
        }

        /// <summary>
        /// Copies the buffered strings of one group and table into the enabled boxes and sets each
        /// box's background.
        /// </summary>
        private void ShowReadBuffer(int index, int group_index, int table_index)
        {
            for (int i = 0; i < Tb_Data[index].GetLength(0); i++)
            {
                for (int j = 0; j < Tb_Data[index].GetLength(1); j++)
                {
                    if (Tb_Data[index][i, j].Enabled)
                    {
                        // The buffer is flat per table, so row i, column j sits at i * int_column
                        // + j.
                        string str_read = StrArr_Read_Buffer[index, group_index][table_index, i * int_column + j];
                        string str_compare = StrArr_Read_Compare_Buffer[index, group_index][table_index, i * int_column + j];
                        Tb_Data[index][i, j].Text = str_read;
                        // Cells differ only when compare is open and the compare slot is
                        // non-empty, so an unset compare slot never marks a cell; all others,
                        // including gold written cells, return to white.
                        if (bl_open_compare_buffer && str_compare != "" && str_compare != str_read)
                            Tb_Data[index][i, j].BackColor = Color.LightSalmon;
                        else
                            Tb_Data[index][i, j].BackColor = Color.White;
                    }
                }
            }
        }

        /// <summary>
        /// Editable cells uppercase typed hex; read-only views keep normal casing so ASCII
        /// characters show as they are.
        /// </summary>
        private void TextBoxEditable(int index, bool value)
        {
            for (int i = 0; i < Tb_Data[index].GetLength(0); i++)
            {
                for (int j = 0; j < Tb_Data[index].GetLength(1); j++)
                {
                    Tb_Data[index][i, j].ReadOnly = !value;

                    if (!value)
                        Tb_Data[index][i, j].CharacterCasing = CharacterCasing.Normal;
                    else
                        Tb_Data[index][i, j].CharacterCasing = CharacterCasing.Upper;
                }
            }
        }

        #endregion

        #region TABLE Format

        /// <summary>
        /// Shows the selected table in decimal and locks the cells, since decimal text cannot be
        /// written back.
        /// </summary>
        private void Rb_DEC_Click(object sender, EventArgs e)
        {
            RadioButton rb = (RadioButton)sender;
            int tab_num = Convert.ToInt32(rb.Name.Trim());

            TextBoxEditable(tab_num, false);

            if (Tab_Tables[tab_num].TabCount > 0 && Tab_Table_Group[tab_num].TabPages.Count > 0)
            {
                // The compare buffer is shown while a compare view is active, otherwise the last
                // read.
                if (bl_view_compare_buffer)
                {
                    ConvertFormat(tab_num, StrArr_Read_Compare_Buffer, "D");
                }
                else
                {
                    ConvertFormat(tab_num, StrArr_Read_Buffer, "D");
                }
            }
        }

        /// <summary>
        /// Shows the selected table as ASCII characters and locks the cells.
        /// </summary>
        private void Rb_ASC_Click(object sender, EventArgs e)
        {
            RadioButton rb = (RadioButton)sender;
            int tab_num = Convert.ToInt32(rb.Name.Trim());

            TextBoxEditable(tab_num, false);

            if (Tab_Tables[tab_num].TabCount > 0 && Tab_Table_Group[tab_num].TabPages.Count > 0)
            {
                if (bl_view_compare_buffer)
                {
                    ConvertFormat(tab_num, StrArr_Read_Compare_Buffer, "A");
                }
                else
                {
                    ConvertFormat(tab_num, StrArr_Read_Buffer, "A");
                }
            }
        }

        /// <summary>
        /// Shows the selected table in hex again and unlocks the cells, the only view
        /// Bt_Write_Click writes from.
        /// </summary>
        private void Rb_HEX_Click(object sender, EventArgs e)
        {
            RadioButton rb = (RadioButton)sender;
            int tab_num = Convert.ToInt32(rb.Name.Trim());

            TextBoxEditable(tab_num, true);

            if (Tab_Tables[tab_num].TabCount > 0 && Tab_Table_Group[tab_num].TabPages.Count > 0)
            {
                if (bl_view_compare_buffer)
                {
                    ConvertFormat(tab_num, StrArr_Read_Compare_Buffer, "H");
                }
                else
                {
                    ConvertFormat(tab_num, StrArr_Read_Buffer, "H");
                }
            }
        }

        /// <summary>
        /// Builds display strings for every cell of the selected group and table in the chosen
        /// format, "H", "A" or "D", and hands them to the loader for the table kind; empty buffer
        /// slots stay empty.
        /// </summary>
        private void ConvertFormat(int index, string[,][,] data, string format)
        {
            #region NVR
            if (!bl_is_nvr)
            {
                string[] strTemp;

                // One string per cell, laid out in the same flat order as the buffer.
                strTemp = new string[int_row * int_column];
                for (int i = 0; i < strTemp.Length; i++)
                {
                    strTemp[i] = "";
                }

                switch (format)
                {
                    case "H":

                        for (int i = 0; i < strTemp.Length; i++)
                        {
                            // Hex view copies buffered text unchanged.
                            if (data[index, Tab_Table_Group[index].SelectedIndex][Tab_Tables[index].SelectedIndex, i] != "")
                            {
                                strTemp[i] = data[index, Tab_Table_Group[index].SelectedIndex][Tab_Tables[index].SelectedIndex, i];
                            }
                        }
                        break;

                    case "A":
                        for (int i = 0; i < strTemp.Length; i++)
                        {
                            if (data[index, Tab_Table_Group[index].SelectedIndex][Tab_Tables[index].SelectedIndex, i] != "")
                            {
                                // The cell's whole hex value becomes one character, e.g. "41"
                                // gives "A".
                                strTemp[i] = Convert.ToChar(Convert.ToInt32(data[index, Tab_Table_Group[index].SelectedIndex][Tab_Tables[index].SelectedIndex, i], 16)).ToString();
                            }
                        }
                        break;

                    case "D":
                        for (int i = 0; i < strTemp.Length; i++)
                        {
                            if (data[index, Tab_Table_Group[index].SelectedIndex][Tab_Tables[index].SelectedIndex, i] != "")
                            {
                                // The cell's hex value is shown in base 10, e.g. "00FF" gives
                                // "255".
                                strTemp[i] = Convert.ToInt32(data[index, Tab_Table_Group[index].SelectedIndex][Tab_Tables[index].SelectedIndex, i], 16).ToString();
                            }
                        }
                        break;
                }

                LoadFormatData(index, strTemp);
                #endregion
            }
            else
            {
                string[] strTemp;

                // NVR cells store a 4-character word, and this array keeps its two halves at
                // positions int_cell_byte * i and the next one.
                strTemp = new string[int_row * int_column * int_cell_byte];
                for (int i = 0; i < strTemp.Length; i++)
                {
                    strTemp[i] = "";
                }

                switch (format)
                {
                    case "H":

                        for (int i = 0; i < strTemp.Length / int_cell_byte; i++)
                        {
                            if (data[index, Tab_Table_Group[index].SelectedIndex][Tab_Tables[index].SelectedIndex, i] != "")
                            {
                                // The word "1234" is split into "12" and "34", which
                                // LoadFormatNVRData joins again.
                                strTemp[int_cell_byte * i + 0] = data[index, Tab_Table_Group[index].SelectedIndex][Tab_Tables[index].SelectedIndex, i].Substring(0, 2);
                                strTemp[int_cell_byte * i + 1] = data[index, Tab_Table_Group[index].SelectedIndex][Tab_Tables[index].SelectedIndex, i].Substring(2, 2);
                            }
                        }
                        break;

                    case "A":
                        for (int i = 0; i < strTemp.Length / int_cell_byte; i++)
                        {
                            if (data[index, Tab_Table_Group[index].SelectedIndex][Tab_Tables[index].SelectedIndex, i] != "")
                            {
                                strTemp[int_cell_byte * i + 0] = Convert.ToChar(Convert.ToInt32(data[index, Tab_Table_Group[index].SelectedIndex][Tab_Tables[index].SelectedIndex, i].Substring(0, 2), 16)).ToString();

                                // Zero bytes become empty text, so "4100" shows as "A".
                                if (strTemp[int_cell_byte * i + 0] == "\0")
                                    strTemp[int_cell_byte * i + 0] = "";
                                strTemp[int_cell_byte * i + 1] = Convert.ToChar(Convert.ToInt32(data[index, Tab_Table_Group[index].SelectedIndex][Tab_Tables[index].SelectedIndex, i].Substring(2, 2), 16)).ToString();

                                if (strTemp[int_cell_byte * i + 1] == "\0")
                                    strTemp[int_cell_byte * i + 1] = "";
                            }
                        }
                        break;

                    case "D":
                        for (int i = 0; i < strTemp.Length / int_cell_byte; i++)
                        {
                            if (data[index, Tab_Table_Group[index].SelectedIndex][Tab_Tables[index].SelectedIndex, i] != "")
                            {
                                // The word is shown in decimal padded to four digits, e.g. "01F4"
                                // gives "0500", stored as "05" and "00".
                                string t = Convert.ToInt32(data[index, Tab_Table_Group[index].SelectedIndex][Tab_Tables[index].SelectedIndex, i], 16).ToString().PadLeft(4, '0');
                                strTemp[int_cell_byte * i + 0] = t.Substring(0, 2);
                                strTemp[int_cell_byte * i + 1] = t.Substring(2, 2);
                            }
                        }
                        break;
                }

                LoadFormatNVRData(index, strTemp);


            }

        }

        /// <summary>
        /// Fills only enabled boxes, matching the cells the read and write paths use.
        /// </summary>
        private void LoadFormatData(int index, string[] data)
        {
            if (data != null)
            {
                for (int i = 0; i < Tb_Data[index].GetLength(0); i++)
                {
                    for (int j = 0; j < Tb_Data[index].GetLength(1); j++)
                    {
                        if (Tb_Data[index][i, j].Enabled)
                        {
                            Tb_Data[index][i, j].Text = data[i * int_column + j];
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Joins each cell's two parts and trims them, writing every box whether enabled or not.
        /// </summary>
        private void LoadFormatNVRData(int index, string[] data)
        {
            if (data != null)
            {
                for (int i = 0; i < Tb_Data[index].GetLength(0); i++)
                {
                    for (int j = 0; j < Tb_Data[index].GetLength(1); j++)
                    {
                        Tb_Data[index][i, j].Text = (data[i * int_column * int_cell_byte + j * int_cell_byte] + data[i * int_column * int_cell_byte + j * int_cell_byte + 1]).Trim();
                    }
                }
            }
        }
        #endregion

        #region ZoomIn & Zoom Out

        /// <summary>
        /// The button's own text records the current mode, so each click swaps between the two
        /// modes.
        /// </summary>
        private void Bt_Zoom_Click(object sender, EventArgs e)
        {
            if (Bt_Zoom.Text == "Zoom In")
            {
                ZoomInMode();

                Bt_Zoom.Text = "Zoom Out";
            }

            else
            {
                ZoomOutMode();

                Bt_Zoom.Text = "Zoom In";
            }

        }

        #region Zoom In
        /// <summary>
        /// Raised after the tables are enlarged and the dock window floated.
        /// </summary>
        public delegate void ZoomInEvent();
        public event ZoomInEvent ZoomIn;

        /// <summary>
        /// Enlarges the tables by 1.2, floats the hosting dock window and raises ZoomIn.
        /// </summary>
        private void ZoomInMode()
        {
            // The control's Name is read as "x,y" and kept as old_location.
            this.old_location = new Point(Convert.ToInt32(this.Name.Split(',')[0]), Convert.ToInt32(this.Name.Split(',')[1]));
            // The control is hidden while resizing and redocking, then shown again at the end.
            this.Hide();
            Zoom_Factor = Convert.ToSingle(1.2);

            ResizeTables(flt_zoom_factor);

            WeifenLuo.WinFormsUI.Docking.DockContent f = this.Parent as WeifenLuo.WinFormsUI.Docking.DockContent;

            if (f != null)
            {
                // Only floating and right docking are allowed, and the window is floated for the
                // larger view.
                f.DockAreas = DockAreas.Float | DockAreas.DockRight;
                f.DockState = DockState.Float;
            }



            // ZoomIn is raised only when a handler is attached.
            if (ZoomIn != null)
            {
                ZoomIn();
            }

            this.Show();
        }
        #endregion

        #region Zoom Out
        /// <summary>
        /// Raised after the tables return to normal size and the window docks right.
        /// </summary>
        public delegate void ZoomOutEvent();
        public event ZoomOutEvent ZoomOut;

        /// <summary>
        /// Returns the tables to scale 1, docks the hosting window on the right and raises ZoomOut.
        /// </summary>
        private void ZoomOutMode()
        {
            this.Hide();
            Zoom_Factor = Convert.ToSingle("1");

            ResizeTables(flt_zoom_factor);

            WeifenLuo.WinFormsUI.Docking.DockContent f = this.Parent as WeifenLuo.WinFormsUI.Docking.DockContent;

            if (f != null)
            {
                f.DockAreas = DockAreas.Float | DockAreas.DockRight;
                f.DockState = DockState.DockRight;
            }

            if (ZoomOut != null)
            {
                ZoomOut();
            }


            this.Show();
        }

        #endregion ZoomOutMode

        #endregion ZoomIn & Zoom Out
    }
}
