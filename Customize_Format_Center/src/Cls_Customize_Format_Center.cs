/*
 * Loads a SpreadsheetML (Excel XML) format library into static tables and converts between
 * four-digit hex codes and the text entries stored in it. ReadXml calls OpenFile, which loads the
 * document and records the worksheets to keep. It then calls Read_Customize_Format, which fills
 * one 256-row table per kept worksheet, and finally CloseFile, which drops the document.
 * FindFormatdata and FindHEXdata read only the shared static name list and tables, so they return
 * an empty string until ReadXml has succeeded.
 */
using System;
using System.Xml;
using System.Windows.Forms;
using Utility;
using System.Collections.Generic;
using System.Linq;

namespace Customize_Format_Center
{
    public class Cls_Customize_Format_Center
    {
        // the path of the format library is taken from GlobalPaths.CustomizeFormulaXmlFileFullPath
        static string path = GlobalPaths.CustomizeFormulaXmlFileFullPath;


        static XmlDocument xmlDoc;
        static XmlElement xe;
        static XmlElement xe_temp;
        static XmlNode xnroot;
        static XmlNodeList xnl;
        static XmlNodeList xnl1;
        /// <summary>
        /// Counts every worksheet, including skipped ones, so Read_Customize_Format can walk the
        /// whole node list and filter it again.
        /// </summary>
        static int int_all_tab_num = 0;

        public static int Int_Customize_Format_Tab_Num = 0;
        /// <summary>
        /// Kept worksheet names in document order; a name's position here is its index into the
        /// first dimension of LstArr_Customize_Format.
        /// </summary>
        public static List<string> Lst_Customize_Format_Name;
        /// <summary>
        /// Indexed [kept sheet][data row], each entry holding that row's cell texts after its first
        /// cell.
        /// </summary>
        public static List<string>[][] LstArr_Customize_Format;
        /// <summary>
        /// Returns 1 when the library loaded and was parsed, 0 when loading failed; on failure the
        /// tables are not rebuilt.
        /// </summary>
        public static int ReadXml()
        {
            if (OpenFile(path) == 1)
            {
                Read_Customize_Format(path);
                CloseFile();
                return 1;
            }
            return 0;
        }
        public static int OpenFile(string path)
        {
            try
            {
                xmlDoc = new XmlDocument();
                // Load throws on a missing, locked or malformed file, and the catch below turns
                // that into a warning and a return of 0.
                xmlDoc.Load(path);

                XmlNamespaceManager nsmgr = new XmlNamespaceManager(xmlDoc.NameTable);
                // The prefix must be bound because Worksheet elements sit in this namespace, and
                // an unprefixed XPath name would not match them.
                nsmgr.AddNamespace("ns", @"urn:schemas-microsoft-com:office:spreadsheet");
                xnroot = xmlDoc.DocumentElement;
                xe = (XmlElement)xnroot;

                xnl = xe.SelectNodes("//ns:Worksheet", nsmgr);
                Int_Customize_Format_Tab_Num = 0;
                int_all_tab_num = xnl.Count;
                Lst_Customize_Format_Name = new List<string>();
                for (int j = 0; j < xnl.Count; j++)
                {
                    xe_temp = (XmlElement)xnl[j];
                    string name = xe_temp.GetAttribute("ss:Name");
                    // A sheet is kept only if its name contains none of the three words. This test
                    // must match the one in Read_Customize_Format so positions line up: for sheets
                    // "Sheet1", "COLOR", "GUI_MAIN", only "COLOR" is kept, at index 0.
                    if (name.IndexOf("Sheet") == -1 && name.IndexOf("GUI") == -1 && name.IndexOf("DATABASE") == -1)
                    {
                        Int_Customize_Format_Tab_Num++;
                        Lst_Customize_Format_Name.Add(name);
                    }
                }
                nsmgr = null;
                return 1;
            }
            catch
            {
                MessageBox.Show(path + "can not be loaded,\r\nplease check if it does not exist or is used by other program.", "Load Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            return 0;
        }
        /// <summary>
        /// Only the document is released; the name list and tables stay filled for later lookups.
        /// </summary>
        public static void CloseFile()
        {
            if (xmlDoc != null)
            {
                xmlDoc = null;
            }
        }


        //Read_Customize_Format
        public static void Read_Customize_Format(string path)
        {
            // Each kept sheet gets 256 rows because a hex code's low byte, 0x00 to 0xFF, selects
            // the row.
            if (Int_Customize_Format_Tab_Num > 0)
            {
                LstArr_Customize_Format = new List<string>[Int_Customize_Format_Tab_Num][];
                for (int i = 0; i < Int_Customize_Format_Tab_Num; i++)
                {
                    LstArr_Customize_Format[i] = new List<string>[256];
                    for (int j = 0; j < 256; j++)
                    {
                        LstArr_Customize_Format[i][j] = new List<string>();
                    }
                }
            }

            // Advances only for kept sheets, so it equals that sheet's index in
            // Lst_Customize_Format_Name.
            int tab_num = 0;
            for (int i = 0; i < int_all_tab_num; i++)
            {
                XmlNode xNode1 = xnl[i];
                xe = (XmlElement)xNode1;
                int start_row = 0;
                string name_tmp = xe.GetAttribute("ss:Name");
                if (name_tmp.IndexOf("Sheet") == -1 && name_tmp.IndexOf("GUI") == -1 && name_tmp.IndexOf("DATABASE") == -1)
                {
                    // Rows are taken from the worksheet's first child element; any children of it
                    // that are not named Row are skipped.
                    xnl1 = xe.ChildNodes[0].ChildNodes;
                    foreach (XmlNode XNode2 in xnl1)
                    {
                        if (XNode2.Name == "Row")
                        {
                            xe = (XmlElement)XNode2;
                            XmlNodeList chdnode = xe.ChildNodes;
                            int col_num = 0;
                            // The first row with no cells or an empty first cell ends the whole sheet, and any
                            // rows after it are never read.
                            if (chdnode[col_num] == null || chdnode[col_num].InnerText == null || chdnode[col_num].InnerText == "")
                            {
                                break;
                            }
                            else
                            {
                                // Rows whose first cell is one of these labels are headers. They
                                // are skipped without using up a row index, and for any other row
                                // the first cell is treated as a label and not stored.
                                if (chdnode[col_num].InnerText != "setting" && chdnode[col_num].InnerText != "bit 7-0(left)\\ bit 15-8(top)")
                                {
                                    col_num++;
                                    // The indexer returns null past the last cell, which ends the
                                    // loop; an empty cell also ends the row early.
                                    for (; chdnode[col_num] != null; col_num++)
                                    {
                                        if (chdnode[col_num].InnerText == null || chdnode[col_num].InnerText == "")
                                        {
                                            break;
                                        }
                                        else
                                        {
                                            LstArr_Customize_Format[tab_num][start_row].Add(chdnode[col_num].InnerText.Trim());
                                        }
                                    }
                                    // Counts only stored rows, so data row numbering starts at 0
                                    // after any header rows.
                                    start_row++;
                                }
                            }
                        }
                    }
                    tab_num++;
                }
            }
        }
        /// <summary>
        /// Maps a code to its text. The code is padded or cut to four hex digits; the first two
        /// give the cell position and the last two the row. For example, "0102" gives cell 1 of row
        /// 2, the third spreadsheet cell of the third data row, and "5" becomes "0005", cell 0 of
        /// row 5. An unknown sheet name shows a warning, and an empty or missing entry yields an
        /// empty string.
        /// </summary>
        public static string FindFormatdata(string str_format_word, string str_hexdata)
        {
            int tab_num = 0;
            bool ok_flag = false;
            string str_outtmp = "";
            if (Lst_Customize_Format_Name != null)
            {
                for (int i = 0; i < Lst_Customize_Format_Name.Count; i++)
                {
                    if (Lst_Customize_Format_Name[i] == str_format_word)
                    {
                        tab_num = i;
                        ok_flag = true;
                        break;
                    }
                }
                if (ok_flag == true)
                {
                    //transer 4pcs hex data to 2pcs hex data
                    if (str_hexdata.Length < 4)
                    {
                        str_hexdata = str_hexdata.PadLeft(4, '0');
                    }
                    else if (str_hexdata.Length > 4)
                    {
                        str_hexdata = str_hexdata.Substring(0, 4);
                    }
                    int intindex = Convert.ToInt32(str_hexdata.Substring(0, 2), 16);
                    int format_row_index = Convert.ToInt32(str_hexdata.Substring(2, 2), 16);
                    // A cell position beyond the row's stored cells leaves the result empty
                    // instead of throwing.
                    if (intindex < LstArr_Customize_Format[tab_num][format_row_index].Count)
                    {
                        str_outtmp = LstArr_Customize_Format[tab_num][format_row_index][intindex];
                    }
                    if (str_outtmp == null)
                    {
                        str_outtmp = "";
                    }
                }
                else
                {
                    MessageBox.Show("Format : " + str_format_word + " is not defined in format library! Please check file :\r\n" + path, "Format Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            return str_outtmp;
        }

        /// <summary>
        /// Reverse lookup: every row and cell of the named sheet is scanned, and each match
        /// overwrites the previous one, so the last match in row-then-cell order wins.
        /// </summary>
        public static string FindHEXdata(string str_format_word, string str_formatdata)
        {
            int tab_num = 0;
            bool ok_flag = false;
            string str_outtmp = "";
            bool find_data_flag = false;
            int intindex = 0;
            int format_row_index = 0;
            if (Lst_Customize_Format_Name != null)
            {
                for (int i = 0; i < Lst_Customize_Format_Name.Count; i++)
                {
                    if (Lst_Customize_Format_Name[i] == str_format_word)
                    {
                        tab_num = i;
                        ok_flag = true;
                        break;
                    }
                }
                if (ok_flag == true)
                {
                    for (int j = 0; j < LstArr_Customize_Format[tab_num].Length; j++)
                    {
                        for (int i = 0; i < LstArr_Customize_Format[tab_num][j].Count; i++)
                        {
                            if (LstArr_Customize_Format[tab_num][j][i] == str_formatdata)
                            {
                                intindex = i;
                                format_row_index = j;
                                find_data_flag = true;
                            }
                        }
                    }
                    if (find_data_flag) // find index
                    {
                        // Builds the code as the cell position in hex followed by the row as two
                        // hex digits. Cell 1, row 2 gives "102", and cell 10, row 2 gives "A02",
                        // which FindFormatdata pads back to "0A02". Leading zeros are trimmed, so
                        // cell 0, row 5 gives "5", and cell 0, row 0 gives an empty string.
                        string str_outtmp_tmp = Convert.ToString(intindex, 16) + Convert.ToString(format_row_index, 16).PadLeft(2, '0');
                        str_outtmp = str_outtmp_tmp.TrimStart('0').ToUpper();
                    }
                    else
                    {
                        MessageBox.Show("Can't find matched HEX data in format library! Please check file :\r\n" + path, "Format Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
                else
                {
                    MessageBox.Show("Format : " + str_format_word + " is not defined in format library! Please check file :\r\n" + path, "Format Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            return str_outtmp;
        }
    }
}
