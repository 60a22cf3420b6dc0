/*
 * Reads a mapdef text file as plain lines to find the attribute list of one register, then splits
 * that list into address, size, device and bit-field values. The calls run in order:
 * LoadMapDefFile opens the file into a shared static reader, GetItemInfo resets the search state
 * and calls LookUp, which scans from the start of the file and follows 'inherits' lines
 * recursively one dotted name segment at a time, and AnalyseItem parses the braces text LookUp
 * left in str_info. All state lives in static fields, so one file and one lookup are active at a
 * time. Callers set Bl_CPU_Addr and lst_i2c_addr before AnalyseItem and read its results from the
 * public fields afterwards.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace MapDef_MemMap_IO
{
    public static class Cls_ReadMapDefFile
    {
        #region Variables

        /// <summary>
        /// Chooses how AnalyseItem formats str_address: true keeps the plain four-digit hex
        /// address, false converts it with ChangeAddressFromCPUToPageOffset.
        /// </summary>
        public static bool Bl_CPU_Addr = false;

        private static FileStream fs = null;

        private static StreamReader sreader = null;

        private static string str_read_line = "";

        public static string str_info = "";

        /// <summary>
        /// Index into strarr_entrynames of the segment being resolved; LookUp raises it by one each
        /// time it follows an 'inherits' line.
        /// </summary>
        private static int int_times = 0;

        private static string[] strarr_entrynames = null;

        /// <summary>
        /// Comma-terminated list of file line numbers already used in the current lookup, for
        /// example "3,7,", so a recursive LookUp does not match the same line twice.
        /// </summary>
        private static string str_linenumber_list = "";

        private static int int_file_opened = 0; //1 indicates open LoadMapDefFile 

        public static int int_i2c_addr = 0;

        public static int int_address = 0;

        public static string str_address = "";

        public static int int_data_length = 0;

        public static int int_msb = 0;

        public static int int_lsb = 0;

        public static string str_mfmt = "";

        public static string str_dfmt = "";

        /// <summary>
        /// Device address table indexed by the number in a 'dev' or 'devnum' item; while it is null
        /// or empty, int_i2c_addr stays -1 and AnalyseItem returns 0.
        /// </summary>
        public static List<int> lst_i2c_addr = null;

        private static bool bl_find = false;

        #endregion

        #region LoadFile_Method
            /// <summary>
            /// Open MapDefFile via FileStream
            /// </summary>
            /// <param name="path"></param>
            /// <returns></returns>
            public static int LoadMapDefFile(string path)
            {
                // Returns 1 once the reader is open, -1 when the path does not exist, and 0 when
                // opening throws, because the empty catch leaves int_out at its initial value.
                int int_out = 0;

                if (File.Exists(path) == true)
                {
                    try
                    {
                        // An earlier file is closed first, so the shared fields hold only one open
                        // mapdef file at a time.
                        if (fs != null)
                        {
                            CloseMapDefFile();
                        }
                        
                        fs = new System.IO.FileStream(path,System.IO.FileMode.OpenOrCreate,FileAccess.Read);
                        sreader = new StreamReader(fs);
                        int_out = 1;

                        // GetItemInfo checks this flag; it is set only after both the stream and
                        // the reader exist.
                        int_file_opened = 1;
                    }
                    catch
                    {
                    }
                }
                else
                {
                    int_out = -1;
                }

                return int_out;
            }

            /// <summary>
            /// Close MapDefFile
            /// </summary>
            /// <returns></returns>
            public static int CloseMapDefFile()
            {
                // Returns 1 after closing reader and stream, or -1 if either Close throws, which
                // includes a call before any file was opened, when sreader is null; on -1
                // int_file_opened keeps its old value.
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
            /// Call Lookup to get fit item info.
            /// </summary>
            /// <param name="TopName"></param> Top name in the mapdef file
            /// <param name="EntryName"></param> Parameter register name
            /// <returns></returns>            
            public static int GetItemInfo(string TopName, string EntryName)
            {
                // Returns 1 when LookUp leaves a nonempty str_info, otherwise 0, including when no
                // file is open or either name is null or empty. EntryName is split on '.', so
                // "a.b.c" gives three segments that LookUp resolves one after another.
                int int_out = 0;

                if (int_file_opened == 1 && TopName != "" && TopName != null && EntryName != "" && EntryName != null)
                {
                    strarr_entrynames = EntryName.Split('.');

                    sreader.BaseStream.Seek(0, SeekOrigin.Begin);

                    // Every lookup field is reset because LookUp and its recursive calls share
                    // them; stale numbers left in str_linenumber_list would make lines be skipped.
                    str_read_line = "";
                    str_info = "";
                    int_times = 0;
                    str_linenumber_list = "";
                    bl_find = false;

                    LookUp(TopName);

                    if (str_info != "")
                    {
                        int_out = 1;
                    }
                }

                return int_out;
            }

            /// <summary>
            /// Called by GetItemInfo, better left this be.
            /// </summary>
            /// <param name="name1"></param>
            /// <returns></returns> Return str_info, by several "{xxx}"
            public static string LookUp(string name1)
            {
                // Each call, recursive ones included, rescans from the start of the file;
                // DiscardBufferedData is needed after the Seek or the reader would keep returning
                // text it had already buffered from the old position.
                sreader.BaseStream.Seek(0, SeekOrigin.Begin);
                sreader.DiscardBufferedData();

                // line_count restarts at 1 in every call, so the same number means the same file
                // line in every recursion level and str_linenumber_list can mark lines file-wide.
                int line_count = 0;
                //line_count is used to check the content which has been search in each time.

                bl_find = false;

                while (bl_find == false && sreader.Peek() > -1)
                {
                    str_read_line = sreader.ReadLine().Trim();
                    line_count++;

                    if (str_read_line.IndexOf(name1, StringComparison.OrdinalIgnoreCase) != -1 && ("," + str_linenumber_list).IndexOf("," + (line_count).ToString() + ",") == -1)
                    {
                        str_linenumber_list = str_linenumber_list + (line_count).ToString() + ",";

                        // The keywords are matched case-sensitively. A keyword line starts a block
                        // whose following lines are searched for the current segment; any other
                        // candidate line is taken directly as the result further down.
                        if (str_read_line.IndexOf("inherits") != -1 || str_read_line.IndexOf("mapdef") != -1 || str_read_line.IndexOf("mdtop") != -1)
                        {
                            // int_times only grows while it is below the last segment index, so
                            // this test holds for every lookup started through GetItemInfo.
                            if (int_times <= strarr_entrynames.Length - 1)
                            {
                                while (sreader.Peek() > -1)
                                {
                                    
                                    str_read_line = sreader.ReadLine().Trim();
                                    line_count++;
                                    // Lines are split on single spaces, so token positions assume
                                    // exactly one space between fields.
                                    string[] linearr_temp = str_read_line.Split(' ');
                                    //if there are only one parameter in MapDef, but it would match case Names.Lenght>1, so there should has this condition()

                                    if (int_times == strarr_entrynames.Length - 1)
                                    {
                                        // On the last segment the match is a line whose first
                                        // token contains "entry", which also matches "subentry",
                                        // and whose fifth token contains the segment name,
                                        // ignoring case. Such a line needs at least five
                                        // space-separated tokens, or the index throws out of
                                        // LookUp uncaught.
                                        if (linearr_temp[0].IndexOf("entry", StringComparison.OrdinalIgnoreCase) != -1 && linearr_temp[4].IndexOf(strarr_entrynames[int_times], StringComparison.OrdinalIgnoreCase) != -1) // if Subentry's parameters length is not bigger than EntryName.length, it maybe match subentry's name,so need to judge with name.lenght.
                                        {
                                            str_linenumber_list = str_linenumber_list + (line_count).ToString() + ",";

                                            // The result is the text after the first '{' with the
                                            // closing '}' and outer spaces removed, so a line
                                            // ending in "{ad=1A,size=1}" gives "ad=1A,size=1"; a
                                            // line with no '{' throws here.
                                            name1 = str_read_line.Split('{')[1].TrimEnd('}').Trim();
                                            str_info = name1;

                                            bl_find = true;
                                            break;
                                        }
                                    }
                                    else
                                    {
                                        if (int_times < strarr_entrynames.Length - 1)//name.length must not set at 0;
                                        {
                                            // Rebuilds the unresolved tail of the dotted name: for
                                            // "a.b.c" with int_times 1 it gives "b.c", so a
                                            // subentry line naming the whole remaining path ends
                                            // the search at once.
                                            string longentry_name = "";
                                            for (int test = int_times; test < strarr_entrynames.Length; test++)
                                            {
                                                longentry_name = longentry_name + strarr_entrynames[test] + ".";
                                            }
                                            longentry_name = longentry_name.TrimEnd('.');
                                            if (linearr_temp[0].IndexOf("subentry", StringComparison.OrdinalIgnoreCase) != -1 && linearr_temp[1].IndexOf(longentry_name, StringComparison.OrdinalIgnoreCase) != -1)
                                            {
                                                str_linenumber_list = str_linenumber_list + (line_count).ToString() + ",";

                                                name1 = str_read_line.Split('{')[1].TrimEnd('}').Trim();
                                                str_info = name1;

                                                bl_find = true;
                                                break;
                                            }

                                            // Otherwise an 'inherits' line whose second token
                                            // contains the current segment names the next
                                            // definition: its braces text becomes the name to
                                            // find, the segment index advances, and the recursive
                                            // call rescans the file and sets str_info and bl_find
                                            // itself.
                                            if (linearr_temp[0].IndexOf("inherits", StringComparison.OrdinalIgnoreCase) != -1 && linearr_temp[1].IndexOf(strarr_entrynames[int_times], StringComparison.OrdinalIgnoreCase) != -1)// if subentry's parameters length is not bigger than EntryName.length, it maybe match subentry's name,so need to judge with name.lenght.
                                            {
                                                str_linenumber_list = str_linenumber_list + (line_count).ToString() + ",";

                                                name1 = str_read_line.Split('{')[1].TrimEnd('}').Trim();
                                                int_times++;
                                                LookUp(name1);
                                                // After the recursion returns, this level stops
                                                // scanning: this break and the one after the inner
                                                // loop end both loops, and the method returns
                                                // whatever str_info the recursion left, which may be
                                                // empty.
                                                break;
                                            }
                                        }
                                    }

                                    if (bl_find == true)
                                    {
                                        break;
                                    }
                                    else if (sreader.Peek() > -1)
                                    {
                                        continue;
                                    }
                                    break;
                                }

                                // Once a keyword block has been searched the outer loop ends,
                                // match or not, so later lines containing name1 are not tried.
                                break;
                            }
                        }

                        // Reached only for a candidate line with none of the keywords; its braces
                        // text becomes the result.
                        str_info = str_read_line.Split('{')[1].TrimEnd('}').Trim();

                        bl_find = true;
                        break;
                    }
                }

                // Returns the shared str_info rather than a local value, so the result is the one
                // set by the deepest call that found a match, or the empty string GetItemInfo
                // reset it to.
                return str_info;
            }

            public static int AnalyseItem()
            {
                // Returns 1 only when str_info is nonempty, every item parses, and a device
                // address, a register address, its formatted text and a size were all set;
                // otherwise 0. Items are comma-separated key=value pairs whose keys are compared
                // exactly after trimming; unknown keys are ignored.
                int int_out = 1;
                int index2 = 0;
                int index1 = 0;
                string str = str_info;

                if (str != "")
                {
                    string[] items = str.Split(',');

                    // Outputs are reset to -1 or empty first so the final check can tell which
                    // required items were missing from this str_info.
                    int_i2c_addr = -1;
                    int_address = -1;
                    str_address = "";
                    int_data_length = -1;
                    int_msb = -1;
                    int_lsb = -1;
                    str_mfmt = "";
                    str_dfmt = "";

                    for (int i = 0; i < items.Length; i++)
                    {
                        // Any exception from a parse or a list index ends the loop with 0, leaving
                        // the fields set by earlier items in place.
                        try
                        {
                            switch (items[i].Split('=')[0].Trim())
                            {

                                case "ad":
                                    {
                                        // The value is parsed as hex; values of 80000000 or more
                                        // wrap to a negative int and are clamped to 0.
                                        int_address = Convert.ToInt32(items[i].Split('=')[1].Trim(), 16);

                                        if (int_address < 0)
                                        {
                                            int_address = 0;
                                        }

                                        // The lowercase hex text is padded to four digits and
                                        // split into high and low bytes: 1A5 gives "01a5", index1
                                        // 0x01 and index2 0xA5. A longer address keeps only its
                                        // first four digits in index1 and index2, while the CPU
                                        // form below shows every digit.
                                        string str_addr = Convert.ToString(int_address, 16).PadLeft(4, '0');

                                        index1 = Convert.ToInt32(str_addr.Substring(0, 2), 16);
                                        index2 = Convert.ToInt32(str_addr.Substring(2, 2), 16);

                                        if (Bl_CPU_Addr == true)
                                        {
                                            str_address = "0x" + str_addr;
                                        }
                                        else
                                        {
                                            str_address = "0x" + ChangeAddressFromCPUToPageOffset(index1, index2);
                                        }
                                    }
                                    break;

                                case "size":
                                    {
                                        int_data_length = Convert.ToInt32(items[i].Split('=')[1].Trim());
                                    }
                                    break;

                                case "dev":
                                    {
                                        if (lst_i2c_addr != null)
                                        {
                                            if (lst_i2c_addr.Count > 0)
                                            {
                                                // The value is a decimal index into lst_i2c_addr; an
                                                // index outside the list throws and AnalyseItem
                                                // returns 0. 'devnum' below is handled the same way.
                                                int_i2c_addr = lst_i2c_addr[Convert.ToInt32(items[i].Split('=')[1].Trim())];
                                            }
                                        }
                                    }
                                    break;

                                case "devnum":
                                    {
                                        if (lst_i2c_addr != null)
                                        {
                                            if (lst_i2c_addr.Count > 0)
                                            {
                                                int_i2c_addr = lst_i2c_addr[Convert.ToInt32(items[i].Split('=')[1].Trim())];
                                            }
                                        }
                                    }
                                    break;

                                case "mfmt":
                                    {
                                        str_mfmt = items[i].Split('=')[1].Trim();
                                    }
                                    break;

                                case "dfmt":
                                    {
                                        str_dfmt = items[i].Split('=')[1].Trim();
                                        // GetBitMask reads str_mfmt, so msb and lsb are set only
                                        // when the mfmt item comes before dfmt; otherwise they
                                        // stay -1, which the final check does not reject.
                                        GetBitMask();
                                    }
                                    break;
                            }
                        }
                        catch 
                        {
                            int_out = 0;
                            break;
                        }
                    }
                    // msb, lsb, mfmt and dfmt are optional; only these four values decide success.
                    if (int_i2c_addr < 0 || int_address < 0 || str_address == "" || int_data_length < 0)
                    {
                        int_out = 0;
                    }
                }
                else
                {
                    int_out = 0;
                }

                return int_out;
            }
            
            #region Get BitMask
            private static void GetBitMask()
            {
                // Sets msb and lsb only when both formats are known. A range such as "(7:4)" gives
                // msb 7 and lsb 4; "(0)" or any form without ':' takes a single bit from the hex
                // mask instead, so mask "80" is 128, log2 is 7, and msb = lsb = 7. The logarithm
                // is rounded to the nearest integer, and a mask of 0 gives negative infinity,
                // which Convert.ToInt32 rejects with an exception that AnalyseItem catches.
                if (str_dfmt != "" && str_mfmt != "")
                {
                    if (str_dfmt == "(0)")
                    {
                        int_msb = Convert.ToInt32(Math.Log(Convert.ToDouble(Convert.ToInt32(str_mfmt, 16)), 2));
                        int_lsb = int_msb;
                    }
                    else
                    {
                        if (str_dfmt.IndexOf(':') != -1)
                        {
                            int_msb = Convert.ToInt32(str_dfmt.Split(':')[0].TrimStart('('));
                            int_lsb = Convert.ToInt32(str_dfmt.Split(':')[1].TrimEnd(')'));
                        }
                        else
                        {
                            int_msb = Convert.ToInt32(Math.Log(Convert.ToDouble(Convert.ToInt32(str_mfmt, 16)), 2));
                            int_lsb = int_msb;
                        }
                    }
                }                   
            }
            #endregion

            #region ChangeAddress

            private static string ChangeAddressFromCPUToPageOffset(int index1, int index2)
            {
                // index1 is the address's high byte and index2 its low byte; page and offset are
                // the low byte's high and low hex digits.
                string str = "";

                int page = Convert.ToInt32(Convert.ToString(index2, 16).PadLeft(2, '0').Substring(0, 1), 16);
                int offset = Convert.ToInt32(Convert.ToString(index2, 16).PadLeft(2, '0').Substring(1, 1), 16);

                // With a zero high byte the result is just "00" plus the low byte in lowercase
                // hex.
                if (index1 == 0)
                {
                    str = "00" + Convert.ToString(index2, 16).PadLeft(2, '0');
                }
                else
                {
                    // Otherwise the high part is 2 × index1 + page / 8 and the low part is 0x80
                    // plus the lower seven bits of index2. For 0x01A5: page 10, offset 5, high 2 +
                    // 1 = 3, low (8 + 2) × 16 + 5 = 0xA5, giving "03A5"; 0x0123 gives "02A3". A
                    // high byte of 0x80 or more yields three hex digits on the left.
                    str = Convert.ToString(2 * index1 + page / 8, 16).PadLeft(2, '0').ToUpper() + Convert.ToString((8 + page % 8) * 16 + offset, 16).PadRight(2, '0').ToUpper();
                }

                return str;
            }

            #endregion
            
        #endregion
    }
}
