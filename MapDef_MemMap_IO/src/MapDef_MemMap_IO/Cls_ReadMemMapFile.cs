/*
 * Looks up rows of a tab-separated memory map text file, derives a register's address, length and
 * bit range, and lists its single-length rows. LoadMemMapFile opens the file into a shared static
 * reader; GetItemInfo rescans it from the start for the first row matching a container name, and
 * optionally a field name, leaving that row in str_info and a byte width in int_data_format.
 * AnalyseItem parses str_info and uses that width, so it must follow GetItemInfo. GetMemmapList
 * rescans the whole file on its own into Lst_MemMap. Column positions are fixed: 0 container, 1
 * field, 2 and 3 address bytes, 4 top bit, 5 type, 6 length.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace MapDef_MemMap_IO
{
    public static class Cls_ReadMemMapFile
    {
        #region Variables
        private static FileStream fs = null;

        private static StreamReader sreader = null;

        private static string str_read_line = "";

        private static int previous_row = 0;

        public static string str_info="";

        private static int int_file_opened = 0;//1 indicates open LoadMemMapFile

        public static int int_i2c_addr = 0;

        public static int int_comm_frame = 0;

        public static int int_address = 0;

        public static string str_address = "";

        /// <summary>
        /// Byte width taken from the type column by GetItemInfo: 4 when it contains "32", 2 for
        /// "16", otherwise 1; rows whose type contains "BIT" leave it unchanged.
        /// </summary>
        public static int int_data_format = 0; //transformed from String to Int32

        public static int int_data_length = 0;

        public static int int_msb = 0;

        public static int int_lsb = 0;

        public static string str_mfmt = "";

        public static string str_dfmt = "";

        public static List<int> lst_i2c_addr = null;

        public static List<string> Lst_MemMap = null;

        private static bool bl_find = false;

        #endregion

        #region LoadFile_Method
        /// <summary>
        /// Open MemMapFile via FileStream
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public static int LoadMemMapFile(string path)
        {
            // Returns 1 when opened, -1 when the path does not exist and -2 when opening throws;
            // an already open file is closed first, so only one is held.
            int int_out = 0;

            if (File.Exists(path) == true)
            {
                try
                {
                    if (fs != null)
                    {
                        CloseMemMapFile();
                    }
                    
                    fs = new System.IO.FileStream(path,System.IO.FileMode.OpenOrCreate,FileAccess.Read);
                    sreader = new StreamReader(fs);
                    int_out = 1;

                    int_file_opened = 1;
                }
                catch
                {
                    int_out = -2;
                }
            }
            else
            {
                int_out = -1;
            }

            return int_out;
        }

        /// <summary>
        /// Close MemMapFile
        /// </summary>
        /// <returns></returns>
        public static int CloseMemMapFile()
        {
            // Returns -1 when either Close throws, including a call before any file was opened;
            // int_file_opened then keeps its old value.
            int int_out = 0;

            try
            {
                sreader.Close();
                fs.Close();

                int_out = 1;

                int_file_opened = 0;
            }
            catch
            {
                int_out = -1;
            }

            return int_out;
        }
        #endregion

        #region ReadIB_Method

        /// <summary>
        /// Get fit item info.
        /// </summary>
        /// <param name="ContainerName"></param> Container name in the first column
        /// <param name="FieldName"></param> Field name in the second column
        /// <returns></returns>            
        public static int GetItemInfo(string ContainerName, string FieldName)
        {
            // Returns 1 when a row is found, otherwise 0, including when no file is open or
            // ContainerName is null or empty. Column 0 must equal ContainerName exactly and,
            // unless FieldName is "", column 1 must equal FieldName, both case-sensitive.
            int int_out = 0;

            bl_find = false;

            if (int_file_opened == 1 && ContainerName != "" && ContainerName != null)
            {
                sreader.BaseStream.Seek(0, SeekOrigin.Begin);
                sreader.DiscardBufferedData();

                int int_rowCount = 0;

                str_info = "";

                while (bl_find == false && sreader.Peek() > -1)
                {
                    // Only spaces are trimmed, so leading or trailing tabs keep their empty
                    // columns and the column indexes stay aligned.
                    str_read_line = sreader.ReadLine().Trim(' ');
                    int_rowCount++;

                    string[] strArr_tempTextAxis = str_read_line.Split('\t');

                    if (strArr_tempTextAxis[0] == ContainerName)//第一列的值应当符合
                    {
                        // The width is updated on every row of the container passed on the way to
                        // the match, not only the matched row. Any row whose column 0 matches
                        // needs at least six columns, or the index throws to the caller.
                        if (strArr_tempTextAxis[5].IndexOf("BIT") == -1)
                        {
                            if (strArr_tempTextAxis[5].IndexOf("32") != -1)
                            {
                                int_data_format = 4;
                            }
                            else if (strArr_tempTextAxis[5].IndexOf("16") != -1)
                            {
                                int_data_format = 2;
                            }
                            else
                            {
                                int_data_format = 1;
                            }
                        }

                        //第一次，或者为padding行
                        if (FieldName == "")
                        {
                            str_info = str_read_line;
                            previous_row = int_rowCount;

                            bl_find = true;
                            break;
                        }
                        else if (strArr_tempTextAxis[1] == FieldName)
                        {
                            str_info = str_read_line;
                            previous_row = int_rowCount;

                            bl_find = true;
                            break;
                        }
                    }
                }

                if (str_info != "")
                {
                    int_out = 1;
                }
            }

            return int_out;
        }

        public static void AnalyseItem()
        {
            // Parses the row GetItemInfo left in str_info; with an empty str_info no field
            // changes. Nothing is caught, so a short row or a non-numeric column throws to the
            // caller.
            string str = str_info;

            //110A	QSIZE	0	0	7	BIT	1
            if (str != "")
            {
                string[] items = str.Split('\t');
                int_comm_frame = 160;

                // Columns 2 and 3 are decimal byte values turned into two hex digits each and
                // joined: 17 and 10 give "11" and "0a", so int_address is 0x110A. A value above
                // 255 gives three digits and shifts the combined result.
                string str_upper = Convert.ToString(Convert.ToInt32(items[2]), 16).PadLeft(2, '0');
                string str_lower = Convert.ToString(Convert.ToInt32(items[3]), 16).PadLeft(2, '0');

                int_address = Convert.ToInt32(str_upper+str_lower, 16);

                int_data_length = Convert.ToInt32(items[6]);

                // For BIT rows column 4 is the top bit and column 6 the bit count: 7 and 1 give
                // msb 7 and lsb 7, while 7 and 4 would give lsb 4.
                if (items[5].IndexOf("BIT", StringComparison.OrdinalIgnoreCase) != -1)
                {
                    int_msb = Convert.ToInt32(items[4]);
                    int_lsb = Convert.ToInt32(items[4]) - Convert.ToInt32(items[6]) + 1;
                }
                else
                {
                    // Other rows span whole bytes from bit 0: length 2 with int_data_format 2
                    // gives msb 2 × 2 × 8 - 1 = 31.
                    int_msb = int_data_length * int_data_format * 8 - 1;
                    int_lsb = 0;
                }
            }
        }

        public static string GetMemmapList()
        {
            // Returns "" when the scan completes or no file is open, and a message naming the row
            // when a required column is empty; reading stops at that row, and rows collected
            // before it stay in Lst_MemMap.
            string str_out = "";

            if (Lst_MemMap != null)
            {
                // Clearing the old list before replacing it also empties any reference a caller
                // kept to it.
                Lst_MemMap.Clear();
            }

            Lst_MemMap = new List<string>();

            if (int_file_opened == 1)
            {
                sreader.BaseStream.Seek(0, SeekOrigin.Begin);
                sreader.DiscardBufferedData();
               
                //110A	QSIZE	0	0	7	BIT	1

                int rowCount = 0;

                while (sreader.Peek() > -1)
                {
                    string linestr = sreader.ReadLine().Trim(' ');


                    if (linestr.Trim() != "")
                    {
                        string[] items = linestr.Split('\t');

                        if (rowCount != 0)
                        {
                            // Data rows need columns 0, 2, 3, 5 and 6 filled and at least seven
                            // columns; only rows whose length is 1 are kept, rebuilt from their
                            // first seven columns, and a non-numeric length throws uncaught.
                            if (items[0] != "" && items[2] != "" && items[3] != "" && items[5] != "" && items[6] != "")
                            {
                                if (Convert.ToInt32(items[6]) == 1)
                                {
                                    Lst_MemMap.Add(items[0] + "\t" + items[1] + "\t" + items[2] + "\t" + items[3] + "\t" + items[4] + "\t" + items[5] + "\t" + items[6]);
                                }
                            }
                            else
                            {
                                str_out = "Please check if there is empty value in memory map : "+"\r\n" + "Container Name = " + items[0] + " , Field Name = " +items[1];
                                break;
                            }
                        }
                    }

                    // rowCount is only used to recognise the header. Blank lines do not increase
                    // it, so the first non-empty row is always taken as the header.
                    if (linestr.Trim() != "")
                    {
                        rowCount++;
                    }
                }
            }

            return str_out;
        }

        #endregion
    }
}
