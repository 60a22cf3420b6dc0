/*
 * Loads the MSA ini file by line position and reads SpreadsheetML (Excel XML) workbooks, turning
 * their rows into delimited strings kept in public static fields. ReadXml chooses a reader from
 * keywords in the file name. It calls OpenFile to parse the workbook and pick one worksheet, runs
 * the matching reader over that sheet's rows, then calls CloseFile to drop the document. The
 * readers depend on the xnl and filetabindex fields that OpenFile sets, so they only work between
 * an OpenFile that returned 1 and the next CloseFile. Each reader clears its own output fields,
 * appends one entry per qualifying row, and trims trailing delimiters at the end.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using Utility;

namespace MSA
{
    /// <summary>
    /// All parsing state is static and shared by every reader. Reads cannot overlap: a second
    /// OpenFile replaces the document and worksheet list that an earlier reader is still walking.
    /// </summary>
    internal static class Cls_ReadQSFP28MSAXmlFile
    {
        #region -- 静态字段 --
        // --- XML 处理 ---
        private static XmlDocument xmlDoc;
        /// <summary>
        /// Reusable element cursor. It first holds the root, then each reader reassigns it to the
        /// chosen worksheet and then to each row, so its value after any call is whatever row came
        /// last.
        /// </summary>
        private static XmlElement xe;
        /// <summary>
        /// Used only while OpenFile scans worksheet names.
        /// </summary>
        private static XmlElement xe_temp;
        private static XmlNode xnroot;
        /// <summary>
        /// Every ss:Worksheet element in the workbook, in document order; readers index it with
        /// filetabindex.
        /// </summary>
        private static XmlNodeList xnl;
        /// <summary>
        /// Child nodes of the chosen worksheet's first child element, which the readers walk
        /// looking for Row elements.
        /// </summary>
        private static XmlNodeList xnl1;
        /// <summary>
        /// Index into xnl of the worksheet the readers use. OpenFile resets it to 0 and CloseFile
        /// does not change it.
        /// </summary>
        private static int filetabindex = 0;

        // --- DOM 相关变量 ---
        public static int Int_DOM_Channel_Num;
        public static string Str_DOM_Name;
        public static string Str_DOM_Attrib;
        public static string Str_DOM_TH_Addr;
        public static string Str_DOM_Val_Addr;
        public static string Str_DOM_Dev;
        public static string Str_DOM_Comm_Frame;

        // --- Ctrl_FAWS 相关变量 ---
        public static string Str_Ctrl_FAWS_Item_Location;
        public static string Str_Ctrl_FAWS_Title;
        public static string Str_Ctrl_FAWS_Item_Name;
        public static string Str_Ctrl_FAWS_Item_Dev;
        public static string Str_Ctrl_FAWS_Item_Comm_Frame;
        public static string Str_Ctrl_FAWS_Item_Addr;
        public static string Str_Ctrl_FAWS_Item_Bit;
        public static string Str_Ctrl_FAWS_Item_Init_Value;
        public static string Str_Ctrl_FAWS_Item_Type;
        public static string Str_Ctrl_FAWS_Item_Num;
        public static string Str_Ctrl_FAWS_Item_Des_Multi;

        // --- 通道控制 (Channel Controls) 变量 ---
        public static int Int_Ch_Control_Channel_Num;
        public static string Str_Ch_Control_Name;
        public static string Str_Ch_Control_Addr;
        public static string Str_Ch_Control_DataFormat;
        public static string Str_Ch_Control_DataLength;
        public static string Str_Ch_Control_MSB;
        public static string Str_Ch_Control_LSB;
        public static string Str_Ch_Control_Dev;
        public static string Str_Ch_Control_Comm_Frame;
        public static string Str_Ch_Control_Delay;
        public static string Str_Ch_Control_NominalMin;
        public static string Str_Ch_Control_NominalMax;

        // --- Rx 控制 (Rx Controls) 变量 ---
        public static int Int_Rx_Control_Channel_Num;
        public static string Str_Rx_Control_Name;
        public static string Str_Rx_Control_Addr;
        public static string Str_Rx_Control_DataFormat;
        public static string Str_Rx_Control_DataLength;
        public static string Str_Rx_Control_MSB;
        public static string Str_Rx_Control_LSB;
        public static string Str_Rx_Control_Dev;
        public static string Str_Rx_Control_Comm_Frame;
        public static string Str_Rx_Control_Delay;

        // --- MSA Config ---
        public static string Str_MSA_Info = "";
        public static string Str_MSA_Component = "";
        public static string Str_MSA_Function = "";
        #endregion

        #region -- .ini 文件读取 --
        /// <summary>
        /// 读取 MSA.ini 配置文件
        /// </summary>
        public static int Read_MSA_Config_ini()
        {
            Str_MSA_Info = "";
            Str_MSA_Component = "";
            Str_MSA_Function = "";

            // 使用 Utility.GlobalPaths 获取路径
            string path = GlobalPaths.MSAIniFileFullPath;

            if (File.Exists(path))
            {
                FileStream fs = new FileStream(path, FileMode.OpenOrCreate, FileAccess.Read);
                StreamReader sr = new StreamReader(fs);
                sr.BaseStream.Seek(0, SeekOrigin.Begin);

                // lineIndex is zero-based, so index 7 is the eighth line of the file, index 9 the
                // tenth and index 10 the eleventh.
                int lineIndex = 0;
                while (sr.Peek() > -1)
                {
                    string lineStr = sr.ReadLine();
                    if (lineIndex == 7)
                    {
                        Str_MSA_Info = lineStr;
                    }
                    else if (lineIndex == 9)
                    {
                        Str_MSA_Component = lineStr;
                    }
                    else if (lineIndex == 10)
                    {
                        // The eleventh line itself (already in lineStr) is discarded; only the
                        // lines after it are collected. For remaining lines "A" and "B" the result
                        // is "A#B#", trimmed below to "A#B".
                        while (sr.Peek() > -1)
                        {
                            Str_MSA_Function = Str_MSA_Function + sr.ReadLine() + "#";
                        }
                        // TrimEnd removes every trailing '#', so trailing empty lines vanish too:
                        // lines "A" and "" give "A##" and then "A".
                        Str_MSA_Function = Str_MSA_Function.TrimEnd(new char[] { '#' });
                        // Everything after the eleventh line has been consumed, so the outer loop
                        // stops here.
                        break;
                    }
                    lineIndex++;
                }

                sr.Close();
                fs.Close();
                return 1;
            }
            else
            {
                MessageBox.Show(path + "can not be loaded,\r\nplease check if it does not exist or is used by other program.", "Load Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return 0;
            }
        }
        #endregion

        #region -- XML 读取主逻辑 --
        /// <summary>
        /// Builds the path as the MSA folder plus name plus ".xml" and returns 1 only when the file
        /// opened and a reader ran. The keyword tests run in a fixed order and the first match
        /// wins: a name containing both "DOM" and "Controls" goes to Read_DOM. A name like
        /// "Rx_Controls" reaches Read_Channel_Controls, because the "Controls" test comes before
        /// "Rx". All tests ignore case.
        /// </summary>
        public static int ReadXml(string name)
        {
            // 使用 Utility.GlobalPaths 拼接 XML 路径
            string xmlPath = Path.Combine(GlobalPaths.MSAFolderFullPath, string.Format("{0}.xml", name));

            if (name.IndexOf("DOM", StringComparison.OrdinalIgnoreCase) != -1)
            {
                if (OpenFile(xmlPath) == 1)
                {
                    Read_DOM();
                    CloseFile();
                    return 1;
                }
                return 0;
            }
            else if (name.IndexOf("Ctrl_FAWS", StringComparison.OrdinalIgnoreCase) != -1)
            {
                if (OpenFile(xmlPath) == 1)
                {
                    // Within FAWS files, a name that also contains "Lane" selects the lane reader,
                    // with its "Dummy" handling and type post-processing; every other FAWS name
                    // uses the HM reader.
                    if (name.IndexOf("Lane", StringComparison.OrdinalIgnoreCase) != -1)
                        Read_Lane_Ctrl_FAWS();
                    else
                        Read_HM_Ctrl_FAWS();
                    CloseFile();
                    return 1;
                }
                return 0;
            }
            else if (name.IndexOf("Controls", StringComparison.OrdinalIgnoreCase) != -1)
            {
                if (OpenFile(xmlPath) == 1)
                {
                    Read_Channel_Controls();
                    CloseFile();
                    return 1;
                }
                return 0;
            }
            else if (name.IndexOf("Rx", StringComparison.OrdinalIgnoreCase) != -1)
            {
                if (OpenFile(xmlPath) == 1)
                {
                    Read_Rx_Control();
                    CloseFile();
                    return 1;
                }
                return 0;
            }

            // A name matching no keyword returns 0 without opening a file or showing a message.
            return 0;
        }

        /// <summary>
        /// Parses the file, collects all Worksheet elements and picks the one the readers will use.
        /// Returns 1 on success. Returns 0 after a warning box for any exception, whether a missing
        /// file or malformed XML. On failure xmlDoc may already point at a new empty document, so
        /// readers must not run after a 0.
        /// </summary>
        public static int OpenFile(string path)
        {
            try
            {
                xmlDoc = new XmlDocument();
                // With no resolver set, XmlDocument does not fetch external DTDs or entities
                // referenced by the file.
                xmlDoc.XmlResolver = null;
                xmlDoc.Load(path);
                XmlNamespaceManager nsmgr = new XmlNamespaceManager(xmlDoc.NameTable);
                // The SpreadsheetML namespace; the XPath below needs the "ns" prefix bound to it,
                // because an unprefixed name in XPath matches only elements in no namespace.
                nsmgr.AddNamespace("ns", "urn:schemas-microsoft-com:office:spreadsheet");
                xnroot = xmlDoc.DocumentElement;
                xe = (XmlElement)xnroot;
                xnl = xe.SelectNodes("//ns:Worksheet", nsmgr);

                // Picks the last worksheet whose name contains none of "Sheet" (any case), "GUI"
                // or "DATABASE" (both case-sensitive). Example: sheets "GUI", "DOM_Table",
                // "Sheet1" give index 1. When no sheet qualifies, index 0 is used.
                filetabindex = 0;
                for (int i = 0; i < xnl.Count; i++)
                {
                    xe_temp = (XmlElement)xnl[i];
                    // The attribute is looked up by its qualified name, so it matches only where
                    // the file writes the prefix as "ss".
                    string sheetName = xe_temp.GetAttribute("ss:Name");
                    if (sheetName.IndexOf("Sheet", StringComparison.OrdinalIgnoreCase) == -1 &&
                        sheetName.IndexOf("GUI") == -1 &&
                        sheetName.IndexOf("DATABASE") == -1)
                    {
                        filetabindex = i;
                    }
                }

                nsmgr = null;
                return 1;
            }
            catch
            {
                MessageBox.Show(path + "can not be loaded,\r\nplease check if it does not exist or is used by other program.", "Load Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return 0;
            }
        }

        /// <summary>
        /// Drops the document and node lists. filetabindex and xe_temp keep their values until the
        /// next OpenFile.
        /// </summary>
        public static void CloseFile()
        {
            xnroot = null;
            xe = null;
            xnl = null;
            xnl1 = null;
            xmlDoc = null;
        }
        #endregion

        #region -- DOM --
        /// <summary>
        /// Needs OpenFile to have returned 1; otherwise xnl is null and the first index throws.
        /// Rows are read by cell position. Column 0 holds the row kind, 1 the name, 2 the text put
        /// in parentheses, 3 the attribute, 4 the grouping number, 5 to 8 the threshold addresses,
        /// 9 the value address, 10 the device and 11 the frame. A data row with fewer than twelve
        /// cells makes the XmlNodeList indexer return null, and the InnerText access throws.
        /// </summary>
        public static void Read_DOM()
        {
            Int_DOM_Channel_Num = 0;
            Str_DOM_Name = "";
            Str_DOM_Attrib = "";
            Str_DOM_TH_Addr = "";
            Str_DOM_Val_Addr = "";
            Str_DOM_Dev = "";
            Str_DOM_Comm_Frame = "";

            int mynumber = 0;
            int oldnumber = 0;
            string co = ",";

            XmlNode xn = xnl[filetabindex];
            xe = (XmlElement)xn;
            xe.GetAttribute("ss:Name");
            // Assumes the worksheet's first child is the element holding the rows. Only its
            // children named "Row" are processed; other children are passed over.
            xnl1 = xe.ChildNodes[0].ChildNodes;

            foreach (XmlNode xn1 in xnl1)
            {
                // Name is the qualified name, so this matches unprefixed Row elements only.
                if (xn1.Name == "Row")
                {
                    xe = (XmlElement)xn1;
                    XmlNodeList xnl11 = xe.ChildNodes;

                    // The first row with an empty first cell ends the whole scan, so any rows
                    // below a blank line are ignored.
                    if (xnl11[0] == null || xnl11[0].InnerText == null || xnl11[0].InnerText == "") break;

                    // The "setting" row carries the channel count in column 4. int.Parse throws on
                    // a non-numeric value, and a later "setting" row overwrites an earlier one.
                    if (xnl11[0].InnerText.Trim().Trim() == "setting")
                    {
                        Int_DOM_Channel_Num = int.Parse(xnl11[4].InnerText.Trim());
                    }
                    else if (xnl11[0].InnerText.Trim().Trim() != "type")
                    {
                        // Column 4 must be an integer or Convert.ToInt32 throws. Both branches
                        // below append the same values; the else branch only records the new
                        // number in oldnumber first.
                        mynumber = Convert.ToInt32(xnl11[4].InnerText.Trim());
                        if (oldnumber == mynumber)
                        {
                            // A name is added only if it is not already a case-insensitive
                            // entry of the accumulated list.
                            if (("," + Str_DOM_Name).IndexOf("," + xnl11[1].InnerText.Trim().Trim() + "(", StringComparison.OrdinalIgnoreCase) == -1)
                            {
                                Str_DOM_Name = Str_DOM_Name + xnl11[1].InnerText.Trim().Trim() + "(" + xnl11[2].InnerText.Trim().Trim() + ")" + co;
                                Str_DOM_Attrib = Str_DOM_Attrib + xnl11[3].InnerText.Trim() + co;
                                Str_DOM_Dev = Str_DOM_Dev + xnl11[10].InnerText.Trim() + co;
                                Str_DOM_Comm_Frame = Str_DOM_Comm_Frame + xnl11[11].InnerText.Trim() + co;
                                // Four threshold cells are appended per accepted name. For a name
                                // with thresholds a, b, c, d, the list grows by "a,b,c,d,", so
                                // entry k of Str_DOM_Name matches threshold entries 4k to 4k+3.
                                Str_DOM_TH_Addr = Str_DOM_TH_Addr + xnl11[5].InnerText.Trim().Trim() + co + xnl11[6].InnerText.Trim().Trim() + co + xnl11[7].InnerText.Trim().Trim() + co + xnl11[8].InnerText.Trim().Trim() + co;
                            }
                            // Unlike the fields above, the value address is appended for every
                            // data row, so a name repeated on three rows adds one name but three
                            // value addresses.
                            Str_DOM_Val_Addr = Str_DOM_Val_Addr + xnl11[9].InnerText.Trim().Trim() + co;
                        }
                        else
                        {
                            oldnumber = mynumber;
                            // The leading comma added on both sides anchors the match to the start
                            // of an entry, and the "(" anchors its end. For example, "Temp" is not
                            // rejected just because "RxTemp(…)" already exists.
                            if (("," + Str_DOM_Name).IndexOf("," + xnl11[1].InnerText.Trim().Trim() + "(", StringComparison.OrdinalIgnoreCase) == -1)
                            {
                                Str_DOM_Name = Str_DOM_Name + xnl11[1].InnerText.Trim().Trim() + "(" + xnl11[2].InnerText.Trim().Trim() + ")" + co;
                                Str_DOM_Attrib = Str_DOM_Attrib + xnl11[3].InnerText.Trim() + co;
                                Str_DOM_Dev = Str_DOM_Dev + xnl11[10].InnerText.Trim() + co;
                                Str_DOM_Comm_Frame = Str_DOM_Comm_Frame + xnl11[11].InnerText.Trim() + co;
                                Str_DOM_TH_Addr = Str_DOM_TH_Addr + xnl11[5].InnerText.Trim().Trim() + co + xnl11[6].InnerText.Trim().Trim() + co + xnl11[7].InnerText.Trim().Trim() + co + xnl11[8].InnerText.Trim().Trim() + co;
                            }
                            Str_DOM_Val_Addr = Str_DOM_Val_Addr + xnl11[9].InnerText.Trim().Trim() + co;
                        }
                    }
                }
            }
            // TrimEnd removes every trailing comma, so empty trailing cells also disappear. Value
            // addresses "0x60", "" become "0x60,," and then "0x60", leaving fewer entries than
            // rows.
            Str_DOM_Name = Str_DOM_Name.TrimEnd(new char[] { ',' });
            Str_DOM_Attrib = Str_DOM_Attrib.TrimEnd(new char[] { ',' });
            Str_DOM_Dev = Str_DOM_Dev.TrimEnd(new char[] { ',' });
            Str_DOM_Comm_Frame = Str_DOM_Comm_Frame.TrimEnd(new char[] { ',' });
            Str_DOM_TH_Addr = Str_DOM_TH_Addr.TrimEnd(new char[] { ',' });
            Str_DOM_Val_Addr = Str_DOM_Val_Addr.TrimEnd(new char[] { ',' });
        }
        #endregion

        #region -- Ctrl_FAWS --
        /// <summary>
        /// Builds grouped item strings from the chosen worksheet; it requires a successful
        /// OpenFile. Cell columns: 0 location, 1 name, 2 device, 3 frame, 4 address, 5 bit, 6
        /// initial value (or the title marker), 7 type, 8 number and 9 multi-description. The value
        /// "non" in column 0 or 1 means that cell adds no entry of its own.
        /// </summary>
        public static void Read_HM_Ctrl_FAWS()
        {
            Str_Ctrl_FAWS_Item_Location = "";
            Str_Ctrl_FAWS_Title = "";
            Str_Ctrl_FAWS_Item_Name = "";
            Str_Ctrl_FAWS_Item_Dev = "";
            Str_Ctrl_FAWS_Item_Comm_Frame = "";
            Str_Ctrl_FAWS_Item_Addr = "";
            Str_Ctrl_FAWS_Item_Bit = "";
            Str_Ctrl_FAWS_Item_Init_Value = "";
            Str_Ctrl_FAWS_Item_Type = "";
            Str_Ctrl_FAWS_Item_Num = "";
            Str_Ctrl_FAWS_Item_Des_Multi = "";

            // Starting the counters unequal decides the first group. Item rows before any title
            // start a '#'-prefixed group at once. When the sheet starts with a title, the counters
            // become equal (1 and 1), so that title's items are added in the continuing-group
            // branch, with no '#' in front.
            int titleNumber = 0;
            int lastTitleNumber = 1;

            XmlNode xn = xnl[filetabindex];
            xe = (XmlElement)xn;
            xe.GetAttribute("ss:Name");

            xnl1 = xe.ChildNodes[0].ChildNodes;

            foreach (XmlNode xn1 in xnl1)
            {
                if (xn1.Name == "Row")
                {
                    xe = (XmlElement)xn1;
                    XmlNodeList xnl11 = xe.ChildNodes;

                    // A blank first cell ends the scan; "setting" and header rows are passed over
                    // without changing any field.
                    if (xnl11[0] == null || xnl11[0].InnerText.Trim() == "" || xnl11[0].InnerText.Trim() == null) break;
                    if (xnl11[0].InnerText.Trim() == "setting" || xnl11[0].InnerText.Trim() == "location(row,column)") continue;

                    // A title row adds only its column-1 text. Two titles with no item rows
                    // between them add two Title entries but only one item group, so the group
                    // counts then differ.
                    if (xnl11[6].InnerText.Trim() == "ASSERT_TITLE")
                    {
                        Str_Ctrl_FAWS_Title = Str_Ctrl_FAWS_Title + xnl11[1].InnerText.Trim() + "#";
                        titleNumber++;
                    }
                    else
                    {
                        // The first item row after a new title starts a new '#' group. Before
                        // appending, the accumulated string loses its leading '#' and its trailing
                        // "---". For example, Location "L1---L2---" becomes "L1---L2#L3---".
                        if (lastTitleNumber != titleNumber)
                        {
                            lastTitleNumber = titleNumber;

                            if (xnl11[0].InnerText.Trim() != "non")
                            {
                                Str_Ctrl_FAWS_Item_Location = Str_Ctrl_FAWS_Item_Location.TrimStart(new char[] { '#' }).TrimEnd(new char[] { '-' }).TrimEnd(new char[] { '-' }).TrimEnd(new char[] { '-' });
                                Str_Ctrl_FAWS_Item_Location = Str_Ctrl_FAWS_Item_Location + "#" + xnl11[0].InnerText.Trim() + "---";
                            }

                            // In this branch the number, device, frame and multi-description
                            // fields follow the column-1 "non" test; in the continuing-group
                            // branch they follow the column-0 test.
                            if (xnl11[1].InnerText.Trim() != "non")
                            {
                                Str_Ctrl_FAWS_Item_Name = Str_Ctrl_FAWS_Item_Name.TrimStart(new char[] { '#' }).TrimEnd(new char[] { '-' }).TrimEnd(new char[] { '-' }).TrimEnd(new char[] { '-' });
                                Str_Ctrl_FAWS_Item_Name = Str_Ctrl_FAWS_Item_Name + "#" + xnl11[1].InnerText.Trim() + "---";

                                Str_Ctrl_FAWS_Item_Des_Multi = Str_Ctrl_FAWS_Item_Des_Multi.TrimStart(new char[] { '#' }).TrimEnd(new char[] { '-' }).TrimEnd(new char[] { '-' }).TrimEnd(new char[] { '-' });
                                Str_Ctrl_FAWS_Item_Des_Multi = Str_Ctrl_FAWS_Item_Des_Multi + "#" + xnl11[9].InnerText.Trim() + "---";

                                Str_Ctrl_FAWS_Item_Num = Str_Ctrl_FAWS_Item_Num.TrimStart(new char[] { '#' }).TrimEnd(new char[] { '-' }).TrimEnd(new char[] { '-' }).TrimEnd(new char[] { '-' });
                                Str_Ctrl_FAWS_Item_Num = Str_Ctrl_FAWS_Item_Num + "#" + xnl11[8].InnerText.Trim() + "---";

                                Str_Ctrl_FAWS_Item_Dev = Str_Ctrl_FAWS_Item_Dev.TrimStart(new char[] { '#' }).TrimEnd(new char[] { '-' }).TrimEnd(new char[] { '-' }).TrimEnd(new char[] { '-' });
                                Str_Ctrl_FAWS_Item_Dev = Str_Ctrl_FAWS_Item_Dev + "#" + xnl11[2].InnerText.Trim() + "---";

                                Str_Ctrl_FAWS_Item_Comm_Frame = Str_Ctrl_FAWS_Item_Comm_Frame.TrimStart(new char[] { '#' }).TrimEnd(new char[] { '-' }).TrimEnd(new char[] { '-' }).TrimEnd(new char[] { '-' });
                                Str_Ctrl_FAWS_Item_Comm_Frame = Str_Ctrl_FAWS_Item_Comm_Frame + "#" + xnl11[3].InnerText.Trim() + "---";
                            }

                            // Addr, Bit, Type and Init_Value put the separator before each value
                            // instead of after it. Starting a group strips a leading '#' and
                            // "---", so "---0x80---0x81" becomes "0x80---0x81#0x90". With a single
                            // title no group start ever runs, and the leading "---" stays in the
                            // final string.
                            if (xnl11[1].InnerText.Trim() != "non")
                            {
                                Str_Ctrl_FAWS_Item_Addr = Str_Ctrl_FAWS_Item_Addr.TrimStart(new char[] { '#' }).TrimStart(new char[] { '-' }).TrimStart(new char[] { '-' }).TrimStart(new char[] { '-' });
                                Str_Ctrl_FAWS_Item_Addr = Str_Ctrl_FAWS_Item_Addr + "#" + xnl11[4].InnerText.Trim();

                                Str_Ctrl_FAWS_Item_Bit = Str_Ctrl_FAWS_Item_Bit.TrimStart(new char[] { '#' }).TrimStart(new char[] { '-' }).TrimStart(new char[] { '-' }).TrimStart(new char[] { '-' });
                                Str_Ctrl_FAWS_Item_Bit = Str_Ctrl_FAWS_Item_Bit + "#" + xnl11[5].InnerText.Trim();

                                Str_Ctrl_FAWS_Item_Type = Str_Ctrl_FAWS_Item_Type.TrimStart(new char[] { '#' }).TrimStart(new char[] { '-' }).TrimStart(new char[] { '-' }).TrimStart(new char[] { '-' });
                                Str_Ctrl_FAWS_Item_Type = Str_Ctrl_FAWS_Item_Type + "#" + xnl11[7].InnerText.Trim();

                                Str_Ctrl_FAWS_Item_Init_Value = Str_Ctrl_FAWS_Item_Init_Value.TrimStart(new char[] { '#' }).TrimStart(new char[] { '-' }).TrimStart(new char[] { '-' }).TrimStart(new char[] { '-' });
                                Str_Ctrl_FAWS_Item_Init_Value = Str_Ctrl_FAWS_Item_Init_Value + "#" + xnl11[6].InnerText.Trim();
                            }
                            else
                            {
                                // A "non" name that starts a group still opens a '#' group, but
                                // its value is written as "---" plus the value, so that group
                                // begins with an empty item.
                                Str_Ctrl_FAWS_Item_Addr = Str_Ctrl_FAWS_Item_Addr + "#" + "---" + xnl11[4].InnerText.Trim();
                                Str_Ctrl_FAWS_Item_Bit = Str_Ctrl_FAWS_Item_Bit + "#" + "---" + xnl11[5].InnerText.Trim();
                                Str_Ctrl_FAWS_Item_Type = Str_Ctrl_FAWS_Item_Type + "#" + "---" + xnl11[7].InnerText.Trim();
                                Str_Ctrl_FAWS_Item_Init_Value = Str_Ctrl_FAWS_Item_Init_Value + "#" + "---" + xnl11[6].InnerText.Trim();
                            }
                        }
                        else
                        {
                            // Continuing-group rows append with "---" and no '#'.
                            if (xnl11[0].InnerText.Trim() != "non")
                            {
                                Str_Ctrl_FAWS_Item_Location = Str_Ctrl_FAWS_Item_Location + xnl11[0].InnerText.Trim() + "---";
                                Str_Ctrl_FAWS_Item_Num = Str_Ctrl_FAWS_Item_Num + xnl11[8].InnerText.Trim() + "---";
                                Str_Ctrl_FAWS_Item_Dev = Str_Ctrl_FAWS_Item_Dev + xnl11[2].InnerText.Trim() + "---";
                                Str_Ctrl_FAWS_Item_Comm_Frame = Str_Ctrl_FAWS_Item_Comm_Frame + xnl11[3].InnerText.Trim() + "---";
                                Str_Ctrl_FAWS_Item_Des_Multi = Str_Ctrl_FAWS_Item_Des_Multi + xnl11[9].InnerText.Trim() + "---";
                            }
                            if (xnl11[1].InnerText.Trim() != "non")
                            {
                                Str_Ctrl_FAWS_Item_Name = Str_Ctrl_FAWS_Item_Name + xnl11[1].InnerText.Trim() + "---";
                            }

                            if (xnl11[1].InnerText.Trim() != "non")
                            {
                                Str_Ctrl_FAWS_Item_Addr = Str_Ctrl_FAWS_Item_Addr + "---" + xnl11[4].InnerText.Trim();
                                Str_Ctrl_FAWS_Item_Bit = Str_Ctrl_FAWS_Item_Bit + "---" + xnl11[5].InnerText.Trim();
                                Str_Ctrl_FAWS_Item_Type = Str_Ctrl_FAWS_Item_Type + "---" + xnl11[7].InnerText.Trim();
                                Str_Ctrl_FAWS_Item_Init_Value = Str_Ctrl_FAWS_Item_Init_Value + "---" + xnl11[6].InnerText.Trim();
                            }
                            else
                            {
                                // A "non" name joins its values to the previous item with commas.
                                // Items "0x80" then a "non" row with "0x81" give "---0x80,0x81",
                                // that is one item holding two values.
                                Str_Ctrl_FAWS_Item_Addr = Str_Ctrl_FAWS_Item_Addr + "," + xnl11[4].InnerText.Trim();
                                Str_Ctrl_FAWS_Item_Bit = Str_Ctrl_FAWS_Item_Bit + "," + xnl11[5].InnerText.Trim();
                                Str_Ctrl_FAWS_Item_Type = Str_Ctrl_FAWS_Item_Type + "," + xnl11[7].InnerText.Trim();
                                Str_Ctrl_FAWS_Item_Init_Value = Str_Ctrl_FAWS_Item_Init_Value + "," + xnl11[6].InnerText.Trim();
                            }
                        }
                    }
                }
            }

            // TrimEnd('-') removes every trailing dash, so these strings end without the "---"
            // that followed the last item. Repeating the call has no further effect.
            Str_Ctrl_FAWS_Item_Location = Str_Ctrl_FAWS_Item_Location.TrimEnd(new char[] { '-' }).TrimEnd(new char[] { '-' }).TrimEnd(new char[] { '-' });
            Str_Ctrl_FAWS_Title = Str_Ctrl_FAWS_Title.TrimEnd(new char[] { '#' });
            Str_Ctrl_FAWS_Item_Name = Str_Ctrl_FAWS_Item_Name.TrimEnd(new char[] { '-' }).TrimEnd(new char[] { '-' }).TrimEnd(new char[] { '-' });
            Str_Ctrl_FAWS_Item_Des_Multi = Str_Ctrl_FAWS_Item_Des_Multi.TrimEnd(new char[] { '-' }).TrimEnd(new char[] { '-' }).TrimEnd(new char[] { '-' });
            Str_Ctrl_FAWS_Item_Dev = Str_Ctrl_FAWS_Item_Dev.TrimEnd(new char[] { '-' }).TrimEnd(new char[] { '-' }).TrimEnd(new char[] { '-' });
            Str_Ctrl_FAWS_Item_Comm_Frame = Str_Ctrl_FAWS_Item_Comm_Frame.TrimEnd(new char[] { '-' }).TrimEnd(new char[] { '-' }).TrimEnd(new char[] { '-' });
            Str_Ctrl_FAWS_Item_Addr = Str_Ctrl_FAWS_Item_Addr.TrimEnd(new char[] { '-' }).TrimEnd(new char[] { '-' }).TrimEnd(new char[] { '-' });
            Str_Ctrl_FAWS_Item_Bit = Str_Ctrl_FAWS_Item_Bit.TrimEnd(new char[] { '-' }).TrimEnd(new char[] { '-' }).TrimEnd(new char[] { '-' });
            Str_Ctrl_FAWS_Item_Init_Value = Str_Ctrl_FAWS_Item_Init_Value.TrimEnd(new char[] { '-' }).TrimEnd(new char[] { '-' }).TrimEnd(new char[] { '-' });
            // Type values are prefixed rather than suffixed, so only a trailing comma is trimmed
            // here.
            Str_Ctrl_FAWS_Item_Type = Str_Ctrl_FAWS_Item_Type.TrimEnd(new char[] { ',' });
            Str_Ctrl_FAWS_Item_Num = Str_Ctrl_FAWS_Item_Num.TrimEnd(new char[] { '-' }).TrimEnd(new char[] { '-' }).TrimEnd(new char[] { '-' });
        }

        /// <summary>
        /// Same row walk and column layout as Read_HM_Ctrl_FAWS, plus two differences. A name of
        /// "Dummy" adds entries to Name, Num and the column-0 fields but nothing to Addr, Bit, Type
        /// or Init_Value. After the walk, the Type string is rebuilt with "s" markers derived from
        /// the Num counts.
        /// </summary>
        public static void Read_Lane_Ctrl_FAWS()
        {
            Str_Ctrl_FAWS_Item_Location = "";
            Str_Ctrl_FAWS_Title = "";
            Str_Ctrl_FAWS_Item_Name = "";
            Str_Ctrl_FAWS_Item_Dev = "";
            Str_Ctrl_FAWS_Item_Comm_Frame = "";
            Str_Ctrl_FAWS_Item_Addr = "";
            Str_Ctrl_FAWS_Item_Bit = "";
            Str_Ctrl_FAWS_Item_Init_Value = "";
            Str_Ctrl_FAWS_Item_Type = "";
            Str_Ctrl_FAWS_Item_Num = "";
            Str_Ctrl_FAWS_Item_Des_Multi = "";

            int titleNumber = 0;
            int lastTitleNumber = 1;

            XmlNode xn = xnl[filetabindex];
            xe = (XmlElement)xn;
            xe.GetAttribute("ss:Name");

            xnl1 = xe.ChildNodes[0].ChildNodes;

            foreach (XmlNode xn1 in xnl1)
            {
                if (xn1.Name == "Row")
                {
                    xe = (XmlElement)xn1;
                    XmlNodeList xnl11 = xe.ChildNodes;

                    if (xnl11[0] == null || xnl11[0].InnerText.Trim() == "" || xnl11[0].InnerText.Trim() == null) break;
                    if (xnl11[0].InnerText.Trim() == "setting" || xnl11[0].InnerText.Trim() == "location(row,column)") continue;

                    if (xnl11[6].InnerText.Trim() == "ASSERT_TITLE")
                    {
                        Str_Ctrl_FAWS_Title = Str_Ctrl_FAWS_Title + xnl11[1].InnerText.Trim() + "#";
                        titleNumber++;
                    }
                    else
                    {
                        if (lastTitleNumber != titleNumber)
                        {
                            lastTitleNumber = titleNumber;

                            if (xnl11[0].InnerText.Trim() != "non")
                            {
                                Str_Ctrl_FAWS_Item_Location = Str_Ctrl_FAWS_Item_Location.TrimStart(new char[] { '#' }).TrimEnd(new char[] { '-' }).TrimEnd(new char[] { '-' }).TrimEnd(new char[] { '-' });
                                Str_Ctrl_FAWS_Item_Location = Str_Ctrl_FAWS_Item_Location + "#" + xnl11[0].InnerText.Trim() + "---";
                            }

                            if (xnl11[1].InnerText.Trim() != "non")
                            {
                                Str_Ctrl_FAWS_Item_Name = Str_Ctrl_FAWS_Item_Name.TrimStart(new char[] { '#' }).TrimEnd(new char[] { '-' }).TrimEnd(new char[] { '-' }).TrimEnd(new char[] { '-' });
                                Str_Ctrl_FAWS_Item_Name = Str_Ctrl_FAWS_Item_Name + "#" + xnl11[1].InnerText.Trim() + "---";

                                Str_Ctrl_FAWS_Item_Des_Multi = Str_Ctrl_FAWS_Item_Des_Multi.TrimStart(new char[] { '#' }).TrimEnd(new char[] { '-' }).TrimEnd(new char[] { '-' }).TrimEnd(new char[] { '-' });
                                Str_Ctrl_FAWS_Item_Des_Multi = Str_Ctrl_FAWS_Item_Des_Multi + "#" + xnl11[9].InnerText.Trim() + "---";

                                Str_Ctrl_FAWS_Item_Num = Str_Ctrl_FAWS_Item_Num.TrimStart(new char[] { '#' }).TrimEnd(new char[] { '-' }).TrimEnd(new char[] { '-' }).TrimEnd(new char[] { '-' });
                                Str_Ctrl_FAWS_Item_Num = Str_Ctrl_FAWS_Item_Num + "#" + xnl11[8].InnerText.Trim() + "---";

                                Str_Ctrl_FAWS_Item_Dev = Str_Ctrl_FAWS_Item_Dev.TrimStart(new char[] { '#' }).TrimEnd(new char[] { '-' }).TrimEnd(new char[] { '-' }).TrimEnd(new char[] { '-' });
                                Str_Ctrl_FAWS_Item_Dev = Str_Ctrl_FAWS_Item_Dev + "#" + xnl11[2].InnerText.Trim() + "---";

                                Str_Ctrl_FAWS_Item_Comm_Frame = Str_Ctrl_FAWS_Item_Comm_Frame.TrimStart(new char[] { '#' }).TrimEnd(new char[] { '-' }).TrimEnd(new char[] { '-' }).TrimEnd(new char[] { '-' });
                                Str_Ctrl_FAWS_Item_Comm_Frame = Str_Ctrl_FAWS_Item_Comm_Frame + "#" + xnl11[3].InnerText.Trim() + "---";
                            }

                            // A "Dummy" row that starts a group only opens an empty '#' group in
                            // the four address-side fields; its cells 4 to 7 are not read.
                            if (xnl11[1].InnerText.Trim() != "Dummy")
                            {
                                if (xnl11[1].InnerText.Trim() != "non")
                                {
                                    Str_Ctrl_FAWS_Item_Addr = Str_Ctrl_FAWS_Item_Addr.TrimStart(new char[] { '#' }).TrimStart(new char[] { '-' }).TrimStart(new char[] { '-' }).TrimStart(new char[] { '-' });
                                    Str_Ctrl_FAWS_Item_Addr = Str_Ctrl_FAWS_Item_Addr + "#" + xnl11[4].InnerText.Trim();

                                    Str_Ctrl_FAWS_Item_Bit = Str_Ctrl_FAWS_Item_Bit.TrimStart(new char[] { '#' }).TrimStart(new char[] { '-' }).TrimStart(new char[] { '-' }).TrimStart(new char[] { '-' });
                                    Str_Ctrl_FAWS_Item_Bit = Str_Ctrl_FAWS_Item_Bit + "#" + xnl11[5].InnerText.Trim();

                                    Str_Ctrl_FAWS_Item_Type = Str_Ctrl_FAWS_Item_Type.TrimStart(new char[] { '#' }).TrimStart(new char[] { '-' }).TrimStart(new char[] { '-' }).TrimStart(new char[] { '-' });
                                    Str_Ctrl_FAWS_Item_Type = Str_Ctrl_FAWS_Item_Type + "#" + xnl11[7].InnerText.Trim();

                                    Str_Ctrl_FAWS_Item_Init_Value = Str_Ctrl_FAWS_Item_Init_Value.TrimStart(new char[] { '#' }).TrimStart(new char[] { '-' }).TrimStart(new char[] { '-' }).TrimStart(new char[] { '-' });
                                    Str_Ctrl_FAWS_Item_Init_Value = Str_Ctrl_FAWS_Item_Init_Value + "#" + xnl11[6].InnerText.Trim();
                                }
                                else
                                {
                                    Str_Ctrl_FAWS_Item_Addr = Str_Ctrl_FAWS_Item_Addr + "#" + "---" + xnl11[4].InnerText.Trim();
                                    Str_Ctrl_FAWS_Item_Bit = Str_Ctrl_FAWS_Item_Bit + "#" + "---" + xnl11[5].InnerText.Trim();
                                    Str_Ctrl_FAWS_Item_Type = Str_Ctrl_FAWS_Item_Type + "#" + "---" + xnl11[7].InnerText.Trim();
                                    Str_Ctrl_FAWS_Item_Init_Value = Str_Ctrl_FAWS_Item_Init_Value + "#" + "---" + xnl11[6].InnerText.Trim();
                                }
                            }
                            else
                            {
                                // Only the leading '#' and dashes are stripped before the new '#'
                                // is added, so a dummy group start keeps the address fields' group
                                // count in step with the Name and Num groups.
                                Str_Ctrl_FAWS_Item_Addr = Str_Ctrl_FAWS_Item_Addr.TrimStart(new char[] { '#' }).TrimStart(new char[] { '-' }).TrimStart(new char[] { '-' }).TrimStart(new char[] { '-' }) + "#";
                                Str_Ctrl_FAWS_Item_Bit = Str_Ctrl_FAWS_Item_Bit.TrimStart(new char[] { '#' }).TrimStart(new char[] { '-' }).TrimStart(new char[] { '-' }).TrimStart(new char[] { '-' }) + "#";
                                Str_Ctrl_FAWS_Item_Type = Str_Ctrl_FAWS_Item_Type.TrimStart(new char[] { '#' }).TrimStart(new char[] { '-' }).TrimStart(new char[] { '-' }).TrimStart(new char[] { '-' }) + "#";
                                Str_Ctrl_FAWS_Item_Init_Value = Str_Ctrl_FAWS_Item_Init_Value.TrimStart(new char[] { '#' }).TrimStart(new char[] { '-' }).TrimStart(new char[] { '-' }).TrimStart(new char[] { '-' }) + "#";
                            }
                        }
                        else
                        {
                            if (xnl11[0].InnerText.Trim() != "non")
                            {
                                Str_Ctrl_FAWS_Item_Location = Str_Ctrl_FAWS_Item_Location + xnl11[0].InnerText.Trim() + "---";
                                Str_Ctrl_FAWS_Item_Num = Str_Ctrl_FAWS_Item_Num + xnl11[8].InnerText.Trim() + "---";
                                Str_Ctrl_FAWS_Item_Dev = Str_Ctrl_FAWS_Item_Dev + xnl11[2].InnerText.Trim() + "---";
                                Str_Ctrl_FAWS_Item_Comm_Frame = Str_Ctrl_FAWS_Item_Comm_Frame + xnl11[3].InnerText.Trim() + "---";
                                Str_Ctrl_FAWS_Item_Des_Multi = Str_Ctrl_FAWS_Item_Des_Multi + xnl11[9].InnerText.Trim() + "---";
                            }
                            if (xnl11[1].InnerText.Trim() != "non")
                            {
                                Str_Ctrl_FAWS_Item_Name = Str_Ctrl_FAWS_Item_Name + xnl11[1].InnerText.Trim() + "---";
                            }

                            // A "Dummy" row inside a group adds nothing here, so the Type item
                            // list has fewer entries than the Name list. The NextItemCount call
                            // below accounts for that.
                            if (xnl11[1].InnerText.Trim() != "Dummy")
                            {
                                if (xnl11[1].InnerText.Trim() != "non")
                                {
                                    Str_Ctrl_FAWS_Item_Addr = Str_Ctrl_FAWS_Item_Addr + "---" + xnl11[4].InnerText.Trim();
                                    Str_Ctrl_FAWS_Item_Bit = Str_Ctrl_FAWS_Item_Bit + "---" + xnl11[5].InnerText.Trim();
                                    Str_Ctrl_FAWS_Item_Type = Str_Ctrl_FAWS_Item_Type + "---" + xnl11[7].InnerText.Trim();
                                    Str_Ctrl_FAWS_Item_Init_Value = Str_Ctrl_FAWS_Item_Init_Value + "---" + xnl11[6].InnerText.Trim();
                                }
                                else
                                {
                                    Str_Ctrl_FAWS_Item_Addr = Str_Ctrl_FAWS_Item_Addr + "," + xnl11[4].InnerText.Trim();
                                    Str_Ctrl_FAWS_Item_Bit = Str_Ctrl_FAWS_Item_Bit + "," + xnl11[5].InnerText.Trim();
                                    Str_Ctrl_FAWS_Item_Type = Str_Ctrl_FAWS_Item_Type + "," + xnl11[7].InnerText.Trim();
                                    Str_Ctrl_FAWS_Item_Init_Value = Str_Ctrl_FAWS_Item_Init_Value + "," + xnl11[6].InnerText.Trim();
                                }
                            }
                        }
                    }
                }
            }

            Str_Ctrl_FAWS_Item_Location = Str_Ctrl_FAWS_Item_Location.TrimEnd(new char[] { '-' }).TrimEnd(new char[] { '-' }).TrimEnd(new char[] { '-' });
            Str_Ctrl_FAWS_Title = Str_Ctrl_FAWS_Title.TrimEnd(new char[] { '#' });
            Str_Ctrl_FAWS_Item_Name = Str_Ctrl_FAWS_Item_Name.TrimEnd(new char[] { '-' }).TrimEnd(new char[] { '-' }).TrimEnd(new char[] { '-' });
            Str_Ctrl_FAWS_Item_Des_Multi = Str_Ctrl_FAWS_Item_Des_Multi.TrimEnd(new char[] { '-' }).TrimEnd(new char[] { '-' }).TrimEnd(new char[] { '-' });
            Str_Ctrl_FAWS_Item_Dev = Str_Ctrl_FAWS_Item_Dev.TrimEnd(new char[] { '-' }).TrimEnd(new char[] { '-' }).TrimEnd(new char[] { '-' });
            Str_Ctrl_FAWS_Item_Comm_Frame = Str_Ctrl_FAWS_Item_Comm_Frame.TrimEnd(new char[] { '-' }).TrimEnd(new char[] { '-' }).TrimEnd(new char[] { '-' });
            Str_Ctrl_FAWS_Item_Addr = Str_Ctrl_FAWS_Item_Addr.TrimEnd(new char[] { '-' }).TrimEnd(new char[] { '-' }).TrimEnd(new char[] { '-' });
            Str_Ctrl_FAWS_Item_Bit = Str_Ctrl_FAWS_Item_Bit.TrimEnd(new char[] { '-' }).TrimEnd(new char[] { '-' }).TrimEnd(new char[] { '-' });
            Str_Ctrl_FAWS_Item_Init_Value = Str_Ctrl_FAWS_Item_Init_Value.TrimEnd(new char[] { '-' }).TrimEnd(new char[] { '-' }).TrimEnd(new char[] { '-' });
            Str_Ctrl_FAWS_Item_Type = Str_Ctrl_FAWS_Item_Type.TrimEnd(new char[] { ',' });
            Str_Ctrl_FAWS_Item_Num = Str_Ctrl_FAWS_Item_Num.TrimEnd(new char[] { '-' }).TrimEnd(new char[] { '-' }).TrimEnd(new char[] { '-' });

            // Rebuilds Str_Ctrl_FAWS_Item_Type group by group and item by item. Within each item,
            // an "s" entry is inserted before each run of count values after the first run.
            string s1 = "";
            {
                string[] separator = new string[] { "---" };
                // The three fields are split in parallel by group index. If Num or Name has fewer
                // '#' groups than Type, indexing them throws IndexOutOfRangeException.
                string[] typeGroups = Str_Ctrl_FAWS_Item_Type.Split(new char[] { '#' });
                string[] numGroups = Str_Ctrl_FAWS_Item_Num.Split(new char[] { '#' });
                string[] nameGroups = Str_Ctrl_FAWS_Item_Name.Split(new char[] { '#' });
                for (int groupIndex = 0; groupIndex < typeGroups.Length; groupIndex++)
                {
                    // RemoveEmptyEntries drops the empty pieces left by a leading "---" (a
                    // single-title sheet or a "non" group start), so item k here is the k-th real
                    // item.
                    string[] typeItems = typeGroups[groupIndex].Trim().Split(separator, StringSplitOptions.RemoveEmptyEntries);
                    string[] numItems = numGroups[groupIndex].Split(separator, StringSplitOptions.RemoveEmptyEntries);
                    string[] nameItems = nameGroups[groupIndex].Split(separator, StringSplitOptions.RemoveEmptyEntries);
                    // n is the cursor into this group's Name and Num items. It resets per group
                    // and is advanced by NextItemCount through the ref argument.
                    int n = 0;
                    for (int itemIndex = 0; itemIndex < typeItems.Length; itemIndex++)
                    {
                        string[] typeValues = typeItems[itemIndex].Split(new char[] { ',' });
                        // The count for each item comes from the Num group, skipping the counts of
                        // "Dummy" names, which have no type item. A
                        // count of zero throws DivideByZeroException at the modulo below. A
                        // missing or non-numeric Num entry throws before the loop starts.
                        int count = Cls_Utility.NextItemCount(nameItems, numItems, ref n);
                        // Example with values A, B, C, D and count 2. Pass 0 gives "s,A," trimmed
                        // to "A,", then "A,B,", then "A,B,s,C,", then "A,B,s,C,D,". The result is
                        // "A,B,s,C,D". With count 1, values A and B give "A,s,B".
                        string s2 = "";
                        for (int i = 0; i < typeValues.Length; i++)
                        {
                            if (i % count == 0)
                                s2 = s2 + "s," + typeValues[i] + ",";
                            else
                                s2 = s2 + typeValues[i] + ",";

                            // This strips only the marker and comma at the very start, so the
                            // first value never gets an "s" prefix. Markers later in the string
                            // stay. It runs on the first pass only, so a leading 's' of the first
                            // value itself is kept.
                            if (i == 0) s2 = s2.TrimStart(new char[] { 's' }).TrimStart(new char[] { ',' });
                        }
                        // Each rebuilt item is followed by "---" and each group by "#". Only the
                        // final '#' is trimmed, so every group, the last included, ends in "---".
                        s1 = s1 + s2.TrimEnd(new char[] { ',' }) + "---";
                    }
                    s1 = s1 + "#";
                }
                Str_Ctrl_FAWS_Item_Type = s1.TrimEnd(new char[] { '#' });
            }
        }
        #endregion

        #region -- Channel Controls --
        /// <summary>
        /// Needs a successful OpenFile. Column 0 holds the row kind, 1 the name, 2 the grouping
        /// number, 3 to 12 the address, data format, data length, MSB, LSB, device, frame, delay
        /// and nominal minimum and maximum. A data row with fewer than thirteen cells gets a null
        /// cell from the indexer and throws.
        /// </summary>
        public static void Read_Channel_Controls()
        {
            Int_Ch_Control_Channel_Num = 0;
            Str_Ch_Control_Name = "";
            Str_Ch_Control_LSB = "";
            Str_Ch_Control_Addr = "";
            Str_Ch_Control_DataFormat = "";
            Str_Ch_Control_DataLength = "";
            Str_Ch_Control_MSB = "";
            Str_Ch_Control_Dev = "";
            Str_Ch_Control_Comm_Frame = "";
            Str_Ch_Control_Delay = "";
            Str_Ch_Control_NominalMin = "";
            Str_Ch_Control_NominalMax = "";

            int mynumber = 0;
            int oldnumber = 0;
            string co = ",";

            XmlNode xn = xnl[filetabindex];
            xe = (XmlElement)xn;
            xe.GetAttribute("ss:Name");
            xnl1 = xe.ChildNodes[0].ChildNodes;
            foreach (XmlNode xn1 in xnl1)
            {
                if (xn1.Name == "Row")
                {
                    xe = (XmlElement)xn1;
                    XmlNodeList xnl11 = xe.ChildNodes;

                    // The first row with an empty first cell ends the scan.
                    if (xnl11[0] == null || xnl11[0].InnerText == null || xnl11[0].InnerText == "") break;

                    if (xnl11[0].InnerText.Trim().Trim() == "setting")
                    {
                        // The "setting" row takes the channel count from column 4, as in Read_DOM;
                        // int.Parse throws on non-numeric text.
                        Int_Ch_Control_Channel_Num = int.Parse(xnl11[4].InnerText.Trim());
                    }
                    else if (xnl11[0].InnerText.Trim().Trim() != "type")
                    {
                        // The grouping number comes from column 2 here, not column 4 as in
                        // Read_DOM. Both branches append the same values, and the else branch
                        // records the new number first.
                        mynumber = Convert.ToInt32(xnl11[2].InnerText.Trim());
                        if (oldnumber == mynumber)
                        {
                            // The comma on both sides matches only whole entries, so "TxDis" is
                            // not taken for "TxDisable". The list always ends with a comma before
                            // the final trim, which lets the last entry match too.
                            if (("," + Str_Ch_Control_Name).IndexOf("," + xnl11[1].InnerText.Trim().Trim() + ",", StringComparison.OrdinalIgnoreCase) == -1)
                            {
                                Str_Ch_Control_Name = Str_Ch_Control_Name + xnl11[1].InnerText.Trim().Trim() + co;
                            }
                            // Every data row adds to these lists even when its name was already
                            // present, so they can be longer than Str_Ch_Control_Name.
                            Str_Ch_Control_Addr = Str_Ch_Control_Addr + xnl11[3].InnerText.Trim().Trim() + co;
                            Str_Ch_Control_DataFormat = Str_Ch_Control_DataFormat + xnl11[4].InnerText.Trim().Trim() + co;
                            Str_Ch_Control_DataLength = Str_Ch_Control_DataLength + xnl11[5].InnerText.Trim().Trim() + co;
                            Str_Ch_Control_MSB = Str_Ch_Control_MSB + xnl11[6].InnerText.Trim().Trim() + co;
                            Str_Ch_Control_LSB = Str_Ch_Control_LSB + xnl11[7].InnerText.Trim() + co;
                            Str_Ch_Control_Dev = Str_Ch_Control_Dev + xnl11[8].InnerText.Trim() + co;
                            Str_Ch_Control_Comm_Frame = Str_Ch_Control_Comm_Frame + xnl11[9].InnerText.Trim() + co;
                            Str_Ch_Control_Delay = Str_Ch_Control_Delay + xnl11[10].InnerText.Trim() + co;
                            Str_Ch_Control_NominalMin = Str_Ch_Control_NominalMin + xnl11[11].InnerText.Trim() + co;
                            Str_Ch_Control_NominalMax = Str_Ch_Control_NominalMax + xnl11[12].InnerText.Trim() + co;
                        }
                        else
                        {
                            oldnumber = mynumber;
                            if (("," + Str_Ch_Control_Name).IndexOf("," + xnl11[1].InnerText.Trim().Trim() + ",") == -1)
                            {
                                Str_Ch_Control_Name = Str_Ch_Control_Name + xnl11[1].InnerText.Trim().Trim() + co;
                            }
                            Str_Ch_Control_Addr = Str_Ch_Control_Addr + xnl11[3].InnerText.Trim().Trim() + co;
                            Str_Ch_Control_DataFormat = Str_Ch_Control_DataFormat + xnl11[4].InnerText.Trim().Trim() + co;
                            Str_Ch_Control_DataLength = Str_Ch_Control_DataLength + xnl11[5].InnerText.Trim().Trim() + co;
                            Str_Ch_Control_MSB = Str_Ch_Control_MSB + xnl11[6].InnerText.Trim().Trim() + co;
                            Str_Ch_Control_LSB = Str_Ch_Control_LSB + xnl11[7].InnerText.Trim() + co;
                            Str_Ch_Control_Dev = Str_Ch_Control_Dev + xnl11[8].InnerText.Trim() + co;
                            Str_Ch_Control_Comm_Frame = Str_Ch_Control_Comm_Frame + xnl11[9].InnerText.Trim() + co;
                            Str_Ch_Control_Delay = Str_Ch_Control_Delay + xnl11[10].InnerText.Trim() + co;
                            Str_Ch_Control_NominalMin = Str_Ch_Control_NominalMin + xnl11[11].InnerText.Trim() + co;
                            Str_Ch_Control_NominalMax = Str_Ch_Control_NominalMax + xnl11[12].InnerText.Trim() + co;
                        }
                    }
                }
            }
            // Every trailing comma is removed, so trailing empty cells drop out of the counts.
            Str_Ch_Control_Name = Str_Ch_Control_Name.TrimEnd(new char[] { ',' });
            Str_Ch_Control_Addr = Str_Ch_Control_Addr.TrimEnd(new char[] { ',' });
            Str_Ch_Control_DataFormat = Str_Ch_Control_DataFormat.TrimEnd(new char[] { ',' });
            Str_Ch_Control_DataLength = Str_Ch_Control_DataLength.TrimEnd(new char[] { ',' });
            Str_Ch_Control_MSB = Str_Ch_Control_MSB.TrimEnd(new char[] { ',' });
            Str_Ch_Control_LSB = Str_Ch_Control_LSB.TrimEnd(new char[] { ',' });
            Str_Ch_Control_Dev = Str_Ch_Control_Dev.TrimEnd(new char[] { ',' });
            Str_Ch_Control_Comm_Frame = Str_Ch_Control_Comm_Frame.TrimEnd(new char[] { ',' });
            Str_Ch_Control_Delay = Str_Ch_Control_Delay.TrimEnd(new char[] { ',' });
            Str_Ch_Control_NominalMin = Str_Ch_Control_NominalMin.TrimEnd(new char[] { ',' });
            Str_Ch_Control_NominalMax = Str_Ch_Control_NominalMax.TrimEnd(new char[] { ',' });
        }
        #endregion

        #region -- Rx Control --
        /// <summary>
        /// Same row layout and rules as Read_Channel_Controls, through column 10 (delay), so data
        /// rows need at least eleven cells. It needs a successful OpenFile.
        /// </summary>
        public static void Read_Rx_Control()
        {
            Int_Rx_Control_Channel_Num = 0;
            Str_Rx_Control_Name = "";
            Str_Rx_Control_LSB = "";
            Str_Rx_Control_Addr = "";
            Str_Rx_Control_DataFormat = "";
            Str_Rx_Control_DataLength = "";
            Str_Rx_Control_MSB = "";
            Str_Rx_Control_Dev = "";
            Str_Rx_Control_Comm_Frame = "";
            Str_Rx_Control_Delay = "";

            int mynumber = 0;
            int oldnumber = 0;
            string co = ",";

            XmlNode xn = xnl[filetabindex];
            xe = (XmlElement)xn;
            xe.GetAttribute("ss:Name");
            xnl1 = xe.ChildNodes[0].ChildNodes;
            foreach (XmlNode xn1 in xnl1)
            {
                if (xn1.Name == "Row")
                {
                    xe = (XmlElement)xn1;
                    XmlNodeList xnl11 = xe.ChildNodes;

                    if (xnl11[0] == null || xnl11[0].InnerText == null || xnl11[0].InnerText == "") break;

                    if (xnl11[0].InnerText.Trim().Trim() == "setting")
                    {
                        Int_Rx_Control_Channel_Num = int.Parse(xnl11[4].InnerText.Trim());
                    }
                    else if (xnl11[0].InnerText.Trim().Trim() != "type")
                    {
                        // Column 2 must be an integer or Convert.ToInt32 throws; both branches
                        // append the same values.
                        mynumber = Convert.ToInt32(xnl11[2].InnerText.Trim());
                        if (oldnumber == mynumber)
                        {
                            // The comma on both sides matches only whole names, so an Rx name is
                            // added once while its other fields gain an entry on every row.
                            if (("," + Str_Rx_Control_Name).IndexOf("," + xnl11[1].InnerText.Trim().Trim() + ",", StringComparison.OrdinalIgnoreCase) == -1)
                            {
                                Str_Rx_Control_Name = Str_Rx_Control_Name + xnl11[1].InnerText.Trim().Trim() + co;
                            }
                            Str_Rx_Control_Addr = Str_Rx_Control_Addr + xnl11[3].InnerText.Trim().Trim() + co;
                            Str_Rx_Control_DataFormat = Str_Rx_Control_DataFormat + xnl11[4].InnerText.Trim().Trim() + co;
                            Str_Rx_Control_DataLength = Str_Rx_Control_DataLength + xnl11[5].InnerText.Trim().Trim() + co;
                            Str_Rx_Control_MSB = Str_Rx_Control_MSB + xnl11[6].InnerText.Trim().Trim() + co;
                            Str_Rx_Control_LSB = Str_Rx_Control_LSB + xnl11[7].InnerText.Trim() + co;
                            Str_Rx_Control_Dev = Str_Rx_Control_Dev + xnl11[8].InnerText.Trim() + co;
                            Str_Rx_Control_Comm_Frame = Str_Rx_Control_Comm_Frame + xnl11[9].InnerText.Trim() + co;
                            Str_Rx_Control_Delay = Str_Rx_Control_Delay + xnl11[10].InnerText.Trim() + co;
                        }
                        else
                        {
                            oldnumber = mynumber;
                            if (("," + Str_Rx_Control_Name).IndexOf("," + xnl11[1].InnerText.Trim().Trim() + ",") == -1)
                            {
                                Str_Rx_Control_Name = Str_Rx_Control_Name + xnl11[1].InnerText.Trim().Trim() + co;
                            }
                            Str_Rx_Control_Addr = Str_Rx_Control_Addr + xnl11[3].InnerText.Trim().Trim() + co;
                            Str_Rx_Control_DataFormat = Str_Rx_Control_DataFormat + xnl11[4].InnerText.Trim().Trim() + co;
                            Str_Rx_Control_DataLength = Str_Rx_Control_DataLength + xnl11[5].InnerText.Trim().Trim() + co;
                            Str_Rx_Control_MSB = Str_Rx_Control_MSB + xnl11[6].InnerText.Trim().Trim() + co;
                            Str_Rx_Control_LSB = Str_Rx_Control_LSB + xnl11[7].InnerText.Trim() + co;
                            Str_Rx_Control_Dev = Str_Rx_Control_Dev + xnl11[8].InnerText.Trim() + co;
                            Str_Rx_Control_Comm_Frame = Str_Rx_Control_Comm_Frame + xnl11[9].InnerText.Trim() + co;
                            Str_Rx_Control_Delay = Str_Rx_Control_Delay + xnl11[10].InnerText.Trim() + co;
                        }
                    }
                }
            }
            // TrimEnd removes all trailing commas, including those left by empty last cells.
            Str_Rx_Control_Name = Str_Rx_Control_Name.TrimEnd(new char[] { ',' });
            Str_Rx_Control_Addr = Str_Rx_Control_Addr.TrimEnd(new char[] { ',' });
            Str_Rx_Control_DataFormat = Str_Rx_Control_DataFormat.TrimEnd(new char[] { ',' });
            Str_Rx_Control_DataLength = Str_Rx_Control_DataLength.TrimEnd(new char[] { ',' });
            Str_Rx_Control_MSB = Str_Rx_Control_MSB.TrimEnd(new char[] { ',' });
            Str_Rx_Control_LSB = Str_Rx_Control_LSB.TrimEnd(new char[] { ',' });
            Str_Rx_Control_Dev = Str_Rx_Control_Dev.TrimEnd(new char[] { ',' });
            Str_Rx_Control_Comm_Frame = Str_Rx_Control_Comm_Frame.TrimEnd(new char[] { ',' });
            Str_Rx_Control_Delay = Str_Rx_Control_Delay.TrimEnd(new char[] { ',' });
        }
        #endregion
    }
}
