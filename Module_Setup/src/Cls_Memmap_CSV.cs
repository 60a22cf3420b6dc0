using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;
using eDriver_IO;
using MapDef_MemMap_IO;

namespace CSV_IO
{
    /// <summary>
    /// Module setup file in CSV form: a header line, then one "container,field,value" row per
    /// memory-map item, the value as hex text ("0x" and two digits per byte, most significant
    /// first). Items are found in the memory map opened by Cls_ReadMemMapFile and read or written
    /// through Edriver_Mem_Read/Write at I2C_Addr and Comm_Frame.
    /// </summary>
    public class Cls_Memmap_CSV
    {
        private const string CSV_HEADER = "Container Name,Field Name,Value";

        /// <summary>
        /// One mapped row: its names and value, with the address, word size in bytes, length and
        /// bit range that AnalyseItem gave for it.
        /// </summary>
        private class MemItem
        {
            public string str_container;
            public string str_field;
            public string str_value;
            public int int_address;
            public int int_format;
            public int int_length;
            public int int_msb;
            public int int_lsb;
        }

        public bool Bl_Enable_Log = false;
        public bool bl_mapping_done = false;
        public string sMemMapFilePath = "";
        public ListBox lstb;
        public int I2C_Addr = 0xA0;
        public int Comm_Frame = 0;
        public List<string> Lst_Config;

        private List<MemItem> lst_items = new List<MemItem>();
        private byte[] ByteArr_Error = new byte[300];

        /// <summary>
        /// Reads a setup file and maps each row to its memory-map item. Returns 1 when every row
        /// is mapped, -1 when no memory map is loaded, the file can't be read or a row is missing
        /// from the memory map.
        /// </summary>
        public int ReadFile(string csv)
        {
            lst_items.Clear();

            if (sMemMapFilePath == null || sMemMapFilePath == "")
            {
                Log("Please load Memory Map file first then try again.", true);
                return -1;
            }

            string[] lines;
            try
            {
                lines = File.ReadAllLines(csv);
            }
            catch (Exception ex)
            {
                Log(csv + " can not be read: " + ex.Message, true);
                return -1;
            }

            int int_result = 1;
            // The first line is the header.
            for (int i = 1; i < lines.Length; i++)
            {
                if (lines[i].Trim() == "")
                {
                    continue;
                }
                string[] items = lines[i].Split(',');
                if (items.Length < 3)
                {
                    Log("Line " + (i + 1) + " has no value: " + lines[i], true);
                    int_result = -1;
                    continue;
                }
                MemItem item = MapItem(items[0].Trim(), items[1].Trim());
                if (item == null)
                {
                    int_result = -1;
                    continue;
                }
                item.str_value = items[2].Trim();
                lst_items.Add(item);
            }
            return int_result;
        }

        /// <summary>
        /// Writes the values read by ReadFile into the module. Returns 1 when all are written.
        /// </summary>
        public int LoadCSVSetUpFile()
        {
            foreach (MemItem item in lst_items)
            {
                byte[] ByteArr_Value = new byte[item.int_format * item.int_length];
                string str_value = item.str_value.ToLower().Replace("0x", "").PadLeft(2 * ByteArr_Value.Length, '0');
                // Takes the last two digits per byte, so any extra leading digits are dropped.
                str_value = str_value.Substring(str_value.Length - 2 * ByteArr_Value.Length);
                for (int i = 0; i < ByteArr_Value.Length; i++)
                {
                    ByteArr_Value[i] = Convert.ToByte(str_value.Substring(2 * i, 2), 16);
                }

                int int_result = Cls_edriver_mem_dll.Edriver_Mem_Write(I2C_Addr, Comm_Frame, item.int_address, item.int_length, item.int_format, item.int_msb, item.int_msb - item.int_lsb + 1, 0, ByteArr_Value, out ByteArr_Error, ByteArr_Error.Length);
                if (int_result != 1)
                {
                    Log("Write " + item.str_container + "." + item.str_field + " failed: " + ErrorMessage(), true);
                    return -1;
                }
                Log("Write " + item.str_container + "." + item.str_field + " = " + item.str_value, false);
            }
            return 1;
        }

        /// <summary>
        /// Refreshes Cls_ReadMemMapFile.Lst_MemMap. Returns "" or the memory map's complaint.
        /// </summary>
        public string ShowMemMapList()
        {
            return Cls_ReadMemMapFile.GetMemmapList();
        }

        /// <summary>
        /// Creates a setup file from the module: one row per Lst_Config item (a tab-joined memory
        /// map row), valued as the module holds it now. Returns 1 when all are written.
        /// </summary>
        public int SaveCSVSetupFile_Config(string csv)
        {
            List<MemItem> lst_config_items = new List<MemItem>();
            foreach (string str_config in Lst_Config)
            {
                string[] items = str_config.Split('\t');
                MemItem item = MapItem(items[0], items[1]);
                if (item == null)
                {
                    return -1;
                }
                lst_config_items.Add(item);
            }
            return WriteFile(csv, lst_config_items);
        }

        /// <summary>
        /// Reads the mapped items from the module and writes them with their new values to csv.
        /// Returns 1 when the file is written.
        /// </summary>
        public int SaveCSVSetupFile_Data(string csv)
        {
            return WriteFile(csv, lst_items);
        }

        private int WriteFile(string csv, List<MemItem> lst)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine(CSV_HEADER);
            foreach (MemItem item in lst)
            {
                byte[] ByteArr_Value;
                int int_result = Cls_edriver_mem_dll.Edriver_Mem_Read(I2C_Addr, Comm_Frame, item.int_address, item.int_length, item.int_format, item.int_msb, item.int_msb - item.int_lsb + 1, 0, out ByteArr_Value, item.int_format * item.int_length, out ByteArr_Error, ByteArr_Error.Length);
                if (int_result != 1)
                {
                    Log("Read " + item.str_container + "." + item.str_field + " failed: " + ErrorMessage(), true);
                    return -1;
                }
                item.str_value = "0x" + BitConverter.ToString(ByteArr_Value).Replace("-", "");
                sb.AppendLine(item.str_container + "," + item.str_field + "," + item.str_value);
                Log("Read " + item.str_container + "." + item.str_field + " = " + item.str_value, false);
            }

            try
            {
                File.WriteAllText(csv, sb.ToString());
            }
            catch (Exception ex)
            {
                Log(csv + " can not be written: " + ex.Message, true);
                return -1;
            }
            return 1;
        }

        /// <summary>
        /// Finds an item in the memory map. A BIT row is one word of its container's format,
        /// its length counting bits; a word row spans length words.
        /// </summary>
        private MemItem MapItem(string str_container, string str_field)
        {
            if (Cls_ReadMemMapFile.GetItemInfo(str_container, str_field) != 1)
            {
                Log(str_container + "," + str_field + " is not found in memory map.", true);
                return null;
            }
            Cls_ReadMemMapFile.AnalyseItem();

            MemItem item = new MemItem();
            item.str_container = str_container;
            item.str_field = str_field;
            item.int_address = Cls_ReadMemMapFile.int_address;
            item.int_format = Cls_ReadMemMapFile.int_data_format;
            item.int_msb = Cls_ReadMemMapFile.int_msb;
            item.int_lsb = Cls_ReadMemMapFile.int_lsb;
            bool bl_bit = Cls_ReadMemMapFile.str_info.Split('\t')[5].IndexOf("BIT", StringComparison.OrdinalIgnoreCase) != -1;
            item.int_length = bl_bit ? 1 : Cls_ReadMemMapFile.int_data_length;
            return item;
        }

        /// <summary>
        /// Errors always go to the list box; other lines only when Bl_Enable_Log is set.
        /// </summary>
        private void Log(string message, bool bl_error)
        {
            if (lstb != null && (bl_error || Bl_Enable_Log))
            {
                lstb.Items.Add(message);
                lstb.SelectedIndex = lstb.Items.Count - 1;
            }
        }

        private string ErrorMessage()
        {
            int int_end = Array.IndexOf(ByteArr_Error, (byte)0);
            return Encoding.ASCII.GetString(ByteArr_Error, 0, int_end < 0 ? ByteArr_Error.Length : int_end);
        }
    }
}
