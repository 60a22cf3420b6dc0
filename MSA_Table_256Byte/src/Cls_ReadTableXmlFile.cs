/*
 * Loads table settings for one tab from an ini file and from spreadsheet-XML workbooks into public
 * static strings, which callers read after a load returns 1. OpenFile parses a workbook into
 * shared static fields and picks one worksheet, a Read_ method flattens that sheet's rows, and
 * CloseFile drops the document. ReadXml, ReadXml2 and ReadChecksum run that open, read, close
 * sequence for the table, info and checksum files. In the XML results each column becomes one
 * string with rows joined by "---", and multi-row records are joined by '#'. All loads share one
 * set of static fields, so two loads must not interleave.
 */
using System;
using System.IO;
using System.Windows.Forms;    //MessageBox.Show
using System.Xml;              //C# access xml file

namespace MSA_Table_256Byte
{
    public class Cls_ReadTableXmlFile
    {
        /// <summary>
        /// Set by OpenFile and reused by the Read_ methods (xe and xnl1 are overwritten while rows
        /// are walked); CloseFile sets these back to null.
        /// </summary>
        static XmlDocument xmlDoc;
        static XmlElement xe;
        static XmlElement xe_temp;

        static XmlNode xnroot;
        static XmlNodeList xnl;
        static XmlNodeList xnl1;

        /// <summary>
        /// Index into xnl of the worksheet OpenFile chose; it is 0 when no sheet name qualifies and
        /// is left unchanged by CloseFile.
        /// </summary>
        static int filetabindex = 0;


        /// <summary>
        /// Filled by Read_MSA_Table, one column per field with rows joined by "---"; the two Config
        /// fields are instead filled by Read_Table_Config_ini with lines joined by '#'.
        /// </summary>
        public static string Str_Table_Dev;                     //msa_table xml
        public static string Str_Table_Comm_Frame;
        public static string Str_Table_Addr;
        public static string Str_Table_Data_Format;
        public static string Str_Table_Data_Length;
        public static string Str_Table_Name;
        public static string Str_Table_Description;
        public static string Str_Table_Delay;
        public static string Str_Table_Config;
        public static string Str_Table_Save_Load_Config;

        /// <summary>
        /// Filled by Read_Info in the same "---" joined, one-column-per-field form, with
        /// Str_Info_Name holding the first cell of each row.
        /// </summary>
        public static string Str_Info_Name;                     //msa_table xml
        public static string Str_Info_Dev;
        public static string Str_Info_Comm_Frame;
        public static string Str_Info_Attri;
        public static string Str_Info_Addr;
        public static string Str_Info_Data_Format;
        public static string Str_Info_Data_Length;
        public static string Str_Info_Delay;

        /// <summary>
        /// Filled by Read_Checksum: one array entry per "flash" row, and '#' separated "checksum"
        /// rows in Str_Checksum.
        /// </summary>
        public static string[] StrArr_Flash_Trigger;             //msa_checksum xml
        public static string Str_Checksum;                       //msa_checksum xml

        /// <summary>
        /// Read flash table config from ini
        /// </summary>
        /// <param name="path">path of Flash tab ini</param>
        /// <param name="name">Tab name of Flash</param>
        public static int Read_Table_Config_ini(string path, string name)
        {
            //Table config
            Str_Table_Config = "";
            // Both results start empty, so a missing section header leaves its string "" while the
            // method still returns 1.
            Str_Table_Save_Load_Config = "";

            // For example path "C:\cfg" and name "Flash" give "C:\cfg\Flash_Config.ini".
            string filename = path + "\\" + name + "_Config.ini";
            // Returns 1 when the file exists and was read; otherwise shows a warning box and
            // returns 0 with both strings left empty.
            if (File.Exists(filename))
            {
                FileStream fs = new FileStream(filename, FileMode.OpenOrCreate, FileAccess.Read);
                StreamReader sr = new StreamReader(fs);
                sr.BaseStream.Seek(0, SeekOrigin.Begin);

                //Read line until Table config
                string Line;
                // Scans until a trimmed line equals the header exactly, then reads that section's
                // body.
                while (sr.Peek() > -1)
                {
                    Line = sr.ReadLine().Trim();
                    if (Line == "//Table Config(Part:Group:Table Name)")
                    {
                        #region Read Table Config
                        string m;
                        while (sr.Peek() > -1)
                        {
                            // Blank lines are skipped; every other trimmed line is appended
                            // followed by '#'.
                            m = sr.ReadLine().Trim();
                            if (m != "")
                            {
                                // Any line beginning with '/' ends the section, so the next header
                                // or a comment line stops collection.
                                if (m[0].ToString() == "/")
                                    break;
                                else
                                    Str_Table_Config += m + "#";
                            }
                        }

                        // Removes the trailing '#': lines "A:B:C" and "D:E:F" give "A:B:C#D:E:F".
                        // All trailing '#' go, so one ending the last line is lost as well.
                        Str_Table_Config = Str_Table_Config.TrimEnd(new char[] { '#' });
                        // Only the first matching header is read.
                        break;
                        #endregion
                    }
                }

                //Read line until Save/Load Config
                sr = new StreamReader(fs);
                // Seeks the underlying stream back to the start so the second header is found
                // whether it appears before or after the first.
                sr.BaseStream.Seek(0, SeekOrigin.Begin);
                while (sr.Peek() > -1)
                {
                    Line = sr.ReadLine().Trim();
                    if (Line == "//Save/Load Config(Table---Save---Load)")
                    {
                        #region Read Save/Load Config
                        string n;
                        while (sr.Peek() > -1)
                        {
                            n = sr.ReadLine().Trim();
                            if (n != "")
                            {
                                if (n[0].ToString() == "/")
                                    break;
                                else
                                    Str_Table_Save_Load_Config += n + "#";
                            }
                        }

                        Str_Table_Save_Load_Config = Str_Table_Save_Load_Config.TrimEnd(new char[] { '#' });
                        break;
                        #endregion
                    }
                }
                sr.Close();
                fs.Close();

                return 1;
            }
            else
            {
                MessageBox.Show(filename + "can not be loaded,\r\nplease check if it does not exist or is used by other program.",
                                "Load Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return 0;
            }
        }

        /// <summary>
        /// Opens path\name_Table.xml and fills the Str_Table_ fields; returns 1 on success, 0 after
        /// OpenFile's warning. An empty path is passed to OpenFile unchanged and name is not used.
        /// </summary>
        public static int ReadXml(string path, string name)
        {
            if (path != "") 
            {
                path = path + "\\" + name + "_Table.xml";
            }

            if (OpenFile(path) == 1)
            {
                Read_MSA_Table();
                CloseFile();
                return 1;
            }
            else return 0;
        }

        /// <summary>
        /// Same as ReadXml for path\name_Info.xml and the Str_Info_ fields, except the file name is
        /// appended even when path is empty.
        /// </summary>
        public static int ReadXml2(string path, string name)
        {
            path = path + "\\" + name + "_Info.xml";

            if (OpenFile(path) == 1)
            {
                Read_Info();
                CloseFile();
                return 1;
            }
            else return 0;
        }
        /// <summary>
        /// Reads the checksum workbook from Utility.GlobalPaths.MSAChecksumXmlFileFullPath; a
        /// missing file returns 0 with no message, while a file that fails to parse gets OpenFile's
        /// warning.
        /// </summary>
        public static int ReadChecksum(string name)
        {
            string file_checksum = "";
           
            file_checksum = Utility.GlobalPaths.MSAChecksumXmlFileFullPath;
            
            if (File.Exists(file_checksum))
            {
                if (OpenFile(file_checksum) == 1)
                {
                    Read_Checksum();
                    CloseFile();
                    return 1;
                }
                else return 0;
            }
            else return 0;
        }

        /// <summary>
        /// Loads the workbook into the shared fields and sets filetabindex; returns 1 on success,
        /// or 0 after showing a warning when any exception is thrown.
        /// </summary>
        public static int OpenFile(string path)
        {
            int result = 0;
            #region OpenFile
            try
            {
                xmlDoc = new XmlDocument();
                // With no resolver, external DTDs and entities referenced by the file are not
                // fetched.
                xmlDoc.XmlResolver = null;
                xmlDoc.Load(path);

                //Get "Worksheet" in XML File
                XmlNamespaceManager xnm = new XmlNamespaceManager(xmlDoc.NameTable);
                //<Workbook xmlns="urn:schemas-microsoft-com:office:spreadsheet" xmlns:ss="urn:schemas-microsoft-com:office:spreadsheet">
                xnm.AddNamespace("ns", "urn:schemas-microsoft-com:office:spreadsheet");

                // XPath cannot match elements in a default namespace without a prefix, so the
                // spreadsheet namespace is bound to "ns" for the query below.
                xnroot = xmlDoc.DocumentElement;       //Workbook
                xe = (XmlElement)xnroot;
                // "//" collects every Worksheet element in document order, at any depth.
                xnl = xe.SelectNodes("//ns:Worksheet", xnm);  //extract all Worksheet

                // Reset before the scan so a previous file's choice cannot carry over.
                filetabindex = 0;
                // The last sheet whose name contains none of "Sheet", "GUI" or "DATABASE" wins;
                // for sheets "Sheet1", "Flash", "GUI" the index is 1. The checks are
                // case-sensitive.
                for (int i = 0; i < xnl.Count; i++)
                {
                    xe_temp = (XmlElement)xnl[i];
                    // GetAttribute matches the qualified name, so the attribute must be written
                    // with the ss prefix or the name reads as "".
                    string name = xe_temp.GetAttribute("ss:Name");
                    if (name.IndexOf("Sheet") == -1 && name.IndexOf("GUI") == -1 && name.IndexOf("DATABASE") == -1)
                    {
                        filetabindex = i;
                    }
                }

                xnm = null;
                result = 1;
            }
            catch
            {
                // A missing file, malformed XML or failed cast all land here; fields assigned
                // before the failure keep their new values.
                result = 0;
                MessageBox.Show(path + "can not be loaded,\r\nplease check if it does not exist or is used by other program.",
                                "Load Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            #endregion
            return result;
        }
        /// <summary>
        /// Returns the trimmed text of the cell at index, or "" when the row has fewer children,
        /// since the XmlNodeList indexer yields null past its end.
        /// </summary>
        private static string CellText(XmlNodeList cells, int index)
        {
            XmlNode cell = cells[index];
            return cell == null ? "" : cell.InnerText.Trim();
        }
        /// <summary>
        /// Must follow each Read_ call; xe_temp and filetabindex are not reset here.
        /// </summary>
        public static void CloseFile()
        {
            xnroot = null;
            xe = null;
            xnl = null;
            xnl1 = null;
            xmlDoc = null;
        }

        /// <summary>
        /// Needs a successful OpenFile first; if the workbook has no Worksheet, xnl[filetabindex]
        /// is null and the next lines throw.
        /// </summary>
        public static void Read_MSA_Table()
        {
            Str_Table_Dev = "";
            Str_Table_Comm_Frame = "";
            Str_Table_Addr = "";
            Str_Table_Data_Format = "";
            Str_Table_Data_Length = "";
            Str_Table_Name = "";
            Str_Table_Description = "";
            Str_Table_Delay = "";
            // Column separator; the final one is stripped after the loop.
            string str = "---";

            // Reads the sheet OpenFile selected.
            XmlNode xn = (XmlNode)xnl[filetabindex];  //Table sheet 
            xe = (XmlElement)xn;
            string Table_Name = xe.GetAttribute("ss:Name");

            // The worksheet's first child is taken as the table element; only its Row children are
            // used, so Column and other elements are passed over.
            xnl1 = xe.ChildNodes[0].ChildNodes;

            foreach (XmlNode xn1 in xnl1)
            {
                if (xn1.Name == "Row")
                {
                    xe = (XmlElement)xn1;
                    XmlNodeList xnl2 = xe.ChildNodes;

                    int j = 0;
                    // Reading stops at the first row with no cells or an empty first cell, so later
                    // rows are ignored.
                    if (xnl2[j] == null || xnl2[j].InnerText == null || xnl2[j].InnerText == "") break;
                    string Temp = xnl2[j].InnerText.Trim().Trim();
                    // Header rows whose first cell is "setting" or "index" are skipped; in data
                    // rows the first cell is not stored.
                    if (Temp != "setting" && Temp != "index")
                    {
                        // A sparse row (a skipped empty cell) shifts the columns; missing
                        // trailing cells are read as empty.
                        Str_Table_Dev = Str_Table_Dev + CellText(xnl2, j + 1) + str;
                        Str_Table_Comm_Frame = Str_Table_Comm_Frame + CellText(xnl2, j + 2) + str;
                        Str_Table_Addr = Str_Table_Addr + CellText(xnl2, j + 3) + str;
                        Str_Table_Data_Length = Str_Table_Data_Length + CellText(xnl2, j + 4) + str;
                        Str_Table_Data_Format = Str_Table_Data_Format + CellText(xnl2, j + 5) + str;
                        Str_Table_Name = Str_Table_Name + CellText(xnl2, j + 6) + str;
                        Str_Table_Description = Str_Table_Description + CellText(xnl2, j + 7) + str;
                        Str_Table_Delay = Str_Table_Delay + CellText(xnl2, j + 8) + str;
                    }
                }
            }

            //trim right   '---'
            Str_Table_Dev = Str_Table_Dev.TrimEnd(new char[] { '-' });
            // TrimEnd strips every trailing '-' in one call, which removes the last "---" but also
            // any '-' ending the last value: "A---B---" becomes "A---B", and "A------" (empty last
            // row) becomes "A", so the empty entry disappears.
            Str_Table_Dev = Str_Table_Dev.TrimEnd(new char[] { '-' });
            Str_Table_Dev = Str_Table_Dev.TrimEnd(new char[] { '-' });

            Str_Table_Comm_Frame = Str_Table_Comm_Frame.TrimEnd(new char[] { '-' });
            Str_Table_Comm_Frame = Str_Table_Comm_Frame.TrimEnd(new char[] { '-' });
            Str_Table_Comm_Frame = Str_Table_Comm_Frame.TrimEnd(new char[] { '-' });

            Str_Table_Addr = Str_Table_Addr.TrimEnd(new char[] { '-' });
            Str_Table_Addr = Str_Table_Addr.TrimEnd(new char[] { '-' });
            Str_Table_Addr = Str_Table_Addr.TrimEnd(new char[] { '-' });

            Str_Table_Data_Format = Str_Table_Data_Format.TrimEnd(new char[] { '-' });
            Str_Table_Data_Format = Str_Table_Data_Format.TrimEnd(new char[] { '-' });
            Str_Table_Data_Format = Str_Table_Data_Format.TrimEnd(new char[] { '-' });

            Str_Table_Data_Length = Str_Table_Data_Length.TrimEnd(new char[] { '-' });
            Str_Table_Data_Length = Str_Table_Data_Length.TrimEnd(new char[] { '-' });
            Str_Table_Data_Length = Str_Table_Data_Length.TrimEnd(new char[] { '-' });

            Str_Table_Name = Str_Table_Name.TrimEnd(new char[] { '-' });
            Str_Table_Name = Str_Table_Name.TrimEnd(new char[] { '-' });
            Str_Table_Name = Str_Table_Name.TrimEnd(new char[] { '-' });

            Str_Table_Description = Str_Table_Description.TrimEnd(new char[] { '-' });
            Str_Table_Description = Str_Table_Description.TrimEnd(new char[] { '-' });
            Str_Table_Description = Str_Table_Description.TrimEnd(new char[] { '-' });

            Str_Table_Delay = Str_Table_Delay.TrimEnd(new char[] { '-' });
            Str_Table_Delay = Str_Table_Delay.TrimEnd(new char[] { '-' });
            Str_Table_Delay = Str_Table_Delay.TrimEnd(new char[] { '-' });
        }
        /// <summary>
        /// Same flow and precondition as Read_MSA_Table, but header rows start with "setting" or
        /// "type", and the first cell is kept as Str_Info_Name.
        /// </summary>
        public static void Read_Info()
        {
            Str_Info_Name = "";
            Str_Info_Dev = "";
            Str_Info_Comm_Frame = "";
            Str_Info_Attri = "";
            Str_Info_Addr = "";
            Str_Info_Data_Format = "";
            Str_Info_Data_Length = "";
            Str_Info_Delay = "";
            string str = "---";

            // Uses the sheet index chosen when the info workbook was opened.
            XmlNode xn = (XmlNode)xnl[filetabindex];  //Info sheet
            xe = (XmlElement)xn;
            xnl1 = xe.ChildNodes[0].ChildNodes;

            foreach (XmlNode xn1 in xnl1)
            {
                if (xn1.Name == "Row")
                {
                    xe = (XmlElement)xn1;
                    XmlNodeList xnl2 = xe.ChildNodes;

                    int j = 0;
                    if (xnl2[j] == null || xnl2[j].InnerText == null || xnl2[j].InnerText == "") break;
                    string Temp = xnl2[j].InnerText.Trim().Trim();
                    // Rows starting with "type" are headers here instead of "index".
                    if (Temp != "setting" && Temp != "type")
                    {
                        // Missing trailing cells are read as empty.
                        Str_Info_Name = Str_Info_Name + xnl2[j].InnerText.Trim() + str;
                        Str_Info_Dev = Str_Info_Dev + CellText(xnl2, j + 1) + str;
                        Str_Info_Comm_Frame = Str_Info_Comm_Frame + CellText(xnl2, j + 2) + str;
                        Str_Info_Attri = Str_Info_Attri + CellText(xnl2, j + 3) + str;
                        Str_Info_Addr = Str_Info_Addr + CellText(xnl2, j + 4) + str;
                        Str_Info_Data_Format = Str_Info_Data_Format + CellText(xnl2, j + 5) + str;
                        Str_Info_Data_Length = Str_Info_Data_Length + CellText(xnl2, j + 6) + str;
                        Str_Info_Delay = Str_Info_Delay + CellText(xnl2, j + 7) + str;
                    }
                }
            }

            //trim right   '---'
            Str_Info_Name = Str_Info_Name.TrimEnd(new char[] { '-' });
            // Same trailing '-' stripping as in Read_MSA_Table, with the same loss of empty or '-'
            // ending last values.
            Str_Info_Name = Str_Info_Name.TrimEnd(new char[] { '-' });
            Str_Info_Name = Str_Info_Name.TrimEnd(new char[] { '-' });

            Str_Info_Dev = Str_Info_Dev.TrimEnd(new char[] { '-' });
            Str_Info_Dev = Str_Info_Dev.TrimEnd(new char[] { '-' });
            Str_Info_Dev = Str_Info_Dev.TrimEnd(new char[] { '-' });

            Str_Info_Comm_Frame = Str_Info_Comm_Frame.TrimEnd(new char[] { '-' });
            Str_Info_Comm_Frame = Str_Info_Comm_Frame.TrimEnd(new char[] { '-' });
            Str_Info_Comm_Frame = Str_Info_Comm_Frame.TrimEnd(new char[] { '-' });

            Str_Info_Attri = Str_Info_Attri.TrimEnd(new char[] { '-' });
            Str_Info_Attri = Str_Info_Attri.TrimEnd(new char[] { '-' });
            Str_Info_Attri = Str_Info_Attri.TrimEnd(new char[] { '-' });

            Str_Info_Addr = Str_Info_Addr.TrimEnd(new char[] { '-' });
            Str_Info_Addr = Str_Info_Addr.TrimEnd(new char[] { '-' });
            Str_Info_Addr = Str_Info_Addr.TrimEnd(new char[] { '-' });

            Str_Info_Data_Format = Str_Info_Data_Format.TrimEnd(new char[] { '-' });
            Str_Info_Data_Format = Str_Info_Data_Format.TrimEnd(new char[] { '-' });
            Str_Info_Data_Format = Str_Info_Data_Format.TrimEnd(new char[] { '-' });

            Str_Info_Data_Length = Str_Info_Data_Length.TrimEnd(new char[] { '-' });
            Str_Info_Data_Length = Str_Info_Data_Length.TrimEnd(new char[] { '-' });
            Str_Info_Data_Length = Str_Info_Data_Length.TrimEnd(new char[] { '-' });

            Str_Info_Delay = Str_Info_Delay.TrimEnd(new char[] { '-' });
            Str_Info_Delay = Str_Info_Delay.TrimEnd(new char[] { '-' });
            Str_Info_Delay = Str_Info_Delay.TrimEnd(new char[] { '-' });
        }
        /// <summary>
        /// Needs a successful OpenFile of the checksum workbook; rows are sorted by first cell into
        /// "checksum" records and "flash" records.
        /// </summary>
        public static void Read_Checksum()
        {
            Str_Checksum = "";
            // Cleared first so the array only ever reflects the current file.
            StrArr_Flash_Trigger = null;
            string checksum_str = "";

            string str = "---";

            // Reads the sheet OpenFile selected in the checksum workbook.
            XmlNode xn = (XmlNode)xnl[filetabindex];  //Checksum sheet 
            xe = (XmlElement)xn;
            xnl1 = xe.ChildNodes[0].ChildNodes;

            foreach (XmlNode xn1 in xnl1)
            {
                if (xn1.Name == "Row")
                {
                    xe = (XmlElement)xn1;
                    XmlNodeList xnl2 = xe.ChildNodes;

                    int j = 0;
                    // An empty first cell ends the scan, so rows below a gap are never read.
                    if (xnl2[j] == null || xnl2[j].InnerText == null || xnl2[j].InnerText == "") break;

                    string Temp = xnl2[j].InnerText.Trim().Trim();
                    // "setting" and "type" header rows are skipped; other first-cell values that
                    // are neither "checksum" nor contain "flash" are ignored.
                    if (Temp != "setting" && Temp != "type")
                    {
                        // Exact, case-sensitive match; a "flash" substring test follows, so first
                        // cells such as "flash1" or "flash_trigger" also count.
                        if (Temp == "checksum")      
                        {
                            // Uses fixed cells 2–12 (cell 1 is the row index and is not stored);
                            // missing trailing cells are read as empty. Each checksum row is prefixed with '#', so several
                            // rows end up '#'-separated once the leading '#' is trimmed.
                            Str_Checksum = Str_Checksum + "#" +  // "#Name---Dev---Comm_Frame---Start_Addr---End_Addr---Checksum_Addr---Data_Format---Data_Length---Bit_MSB---Bit_LSB---Delay"
                                                         CellText(xnl2, 2) + str +
                                                         CellText(xnl2, 3) + str +
                                                         CellText(xnl2, 4) + str +
                                                         CellText(xnl2, 5) + str +
                                                         CellText(xnl2, 6) + str +
                                                         CellText(xnl2, 7) + str +
                                                         CellText(xnl2, 8) + str +
                                                         CellText(xnl2, 9) + str +
                                                         CellText(xnl2, 10) + str +
                                                         CellText(xnl2, 11) + str +
                                                         CellText(xnl2, 12);
                        }
                        else if (Temp.IndexOf("flash") != -1)       
                        {
                            // Takes cells 1–9; missing trailing cells are read as empty. Each row ends
                            // with '#' so it becomes one entry after the split.
                            checksum_str = checksum_str + CellText(xnl2, j + 1) + str +
                                                          CellText(xnl2, j + 2) + str +
                                                          CellText(xnl2, j + 3) + str +
                                                          CellText(xnl2, j + 4) + str +
                                                          CellText(xnl2, j + 5) + str +
                                                          CellText(xnl2, j + 6) + str +
                                                          CellText(xnl2, j + 7) + str +
                                                          CellText(xnl2, j + 8) + str +
                                                          CellText(xnl2, j + 9) + "#";
                        }
                    }
                }
            }

            // Removes the '#' after the last flash row before splitting; with no flash rows the
            // string stays "" and Split returns a single "" entry.
            checksum_str = checksum_str.TrimEnd(new char[] { '#' });
            StrArr_Flash_Trigger = checksum_str.Split(new char[] { '#' });
            // Drops the '#' before the first record: two rows give "X---...#Y---...".
            Str_Checksum = Str_Checksum.TrimStart(new char[] { '#' });
        }
    }
}
