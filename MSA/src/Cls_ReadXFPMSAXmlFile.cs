/*
 * Loads configuration for the MSA code from two kinds of source: a plain-text ini file, whose
 * values sit at fixed line positions, and Excel 2003 SpreadsheetML workbooks, whose rows are
 * flattened into delimited strings kept in public static fields. ReadXml picks a reader from words
 * in the file name. It calls OpenFile to parse the workbook and choose a worksheet index, runs one
 * Read_* method on that worksheet, and then calls CloseFile to drop the document references. All
 * state is static and shared: OpenFile sets xnl and filetabindex, and the Read_* methods read
 * them, so those methods need a successful OpenFile first. Each reader resets only its own output
 * fields, so results of other kinds keep their last values.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Xml;
using Utility;
namespace MSA
{
    /// <summary>
    /// Every member is static, so there is one set of parsed results per process, and callers read
    /// them straight from the public fields after ReadXml or Read_MSA_Config_ini returns.
    /// </summary>
    class Cls_ReadXFPMSAXmlFile
    {
        /// <summary>
        /// The parsed workbook. It is set by OpenFile and set back to null by CloseFile, so it is
        /// only usable between those two calls.
        /// </summary>
        static XmlDocument xmlDoc;
        static XmlElement xe;
        /// <summary>
        /// Used only while OpenFile scans worksheet names. CloseFile does not clear it.
        /// </summary>
        static XmlElement xe_temp;
        static XmlNode xnroot;
        /// <summary>
        /// xnl holds every ns:Worksheet element found by OpenFile, and the Read_* methods index it
        /// with filetabindex. xnl1 holds the child nodes of the chosen worksheet's first child, and
        /// the readers walk its Row elements.
        /// </summary>
        static XmlNodeList xnl;
        static XmlNodeList xnl1;
        /// <summary>
        /// Position in xnl of the worksheet to read, chosen by OpenFile. It stays 0 when no
        /// worksheet name qualifies, and CloseFile leaves it unchanged.
        /// </summary>
        static int filetabindex = 0;

        /// <summary>
        /// Results of Read_DOM. Every string is a comma-joined list; see Read_DOM for which cells
        /// feed each list and why the lists can differ in length.
        /// </summary>
        public static int Int_DOM_Channel_Num;
        public static string Str_DOM_Name;
        public static string Str_DOM_Attrib;
        public static string Str_DOM_TH_Addr;
        public static string Str_DOM_Val_Addr;
        public static string Str_DOM_Dev;
        public static string Str_DOM_Comm_Frame;

        /// <summary>
        /// Results of Read_MSA_Config_ini. Each call resets them to empty before reading, so a
        /// short file leaves the missing values empty rather than stale.
        /// </summary>
        public static string Str_MSA_Info = "";
        public static string Str_MSA_Component = "";
        public static string Str_MSA_Function = "";

        /// <summary>
        /// Results of Read_HM_Ctrl_FAWS or Read_Lane_Ctrl_FAWS, whichever ran last. In these lists
        /// '#' separates the groups opened by title rows and "---" separates items within a group;
        /// Title is a '#'-joined list of the title texts.
        /// </summary>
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

        /// <summary>
        /// Results of Read_Rx_Control. Every string is a comma-joined list built one worksheet row
        /// at a time; Name is deduplicated and the rest are not.
        /// </summary>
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

        public static int Read_MSA_Config_ini()
        {
            Str_MSA_Info = "";
            Str_MSA_Component = "";
            Str_MSA_Function = "";
            string file = GlobalPaths.MSAIniFileFullPath;

            if (File.Exists(file))
            {
                // Opening and reading are not inside a try, so an I/O exception, for example from
                // a locked file, goes to the caller. The message box below is shown only when
                // File.Exists is false.
                FileStream fs = new FileStream(file, FileMode.OpenOrCreate, FileAccess.Read);
                StreamReader sr = new StreamReader(fs);
                sr.BaseStream.Seek(0, SeekOrigin.Begin);
                int index = 0;
                // Peek returns -1 once the end of the stream is reached, which ends the loop for
                // files shorter than 11 lines.
                while (sr.Peek() > -1)
                {
                    string str = sr.ReadLine();
                    // index counts the lines already read, so it is the zero-based position of
                    // str.
                    if (index == 7)
                    {
                        Str_MSA_Info = str;
                    }
                    else if (index == 9)
                    {
                        Str_MSA_Component = str;
                    }
                    else if (index == 10)
                    {
                        // At index 10 the line just read in str is dropped. This inner loop takes
                        // the rest of the file, so function lines start at index 11. A blank line
                        // still adds a '#', which gives an empty entry.
                        while (sr.Peek() > -1)
                        {
                            Str_MSA_Function = Str_MSA_Function + sr.ReadLine() + "#";
                        }
                        // TrimEnd removes every trailing '#'. Trailing blank lines therefore leave
                        // no empty entries, and a '#' at the very end of the last line is removed
                        // as well.
                        Str_MSA_Function = Str_MSA_Function.TrimEnd(new char[] { '#' });
                        // The stream has been read to its end, so the outer loop is left at once.
                        break;
                    }
                    index++;
                }
                // Closing the StreamReader also closes the FileStream under it.
                sr.Close();
                return 1;
            }

            // Reached only when the file does not exist.
            System.Windows.Forms.MessageBox.Show(file + "can not be loaded,\r\nplease check if it does not exist or is used by other program.",
                        "Load Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            return 0;
        }


        // Opens the XML document, loads the children, and then closes the document.
        public static int ReadXml(string name)
        {
            // The file name is the given name plus ".xml" in the MSA folder; for example, name
            // "Rx_Control" gives MSAFolderFullPath\Rx_Control.xml.
            string xmlFullPath = System.IO.Path.Combine(GlobalPaths.MSAFolderFullPath, string.Format("{0}.xml", name));
            // The keywords are tested in the order DOM, Ctrl_FAWS, Rx, ignoring case, and the
            // first match wins. A name that contains both "DOM" and "Rx" is therefore read as DOM.
            if (name.IndexOf("DOM", StringComparison.OrdinalIgnoreCase) != -1)
            {
                // On failure OpenFile has already shown its own warning, so only 0 is returned
                // here.
                if (OpenFile(xmlFullPath) == 1)
                {
                    Read_DOM();
                    CloseFile();
                    return 1;
                }
                return 0;
            }

            if (name.IndexOf("Ctrl_FAWS", StringComparison.OrdinalIgnoreCase) != -1)
            {
                if (OpenFile(xmlFullPath) == 1)
                {
                    // "Lane" anywhere in the name, in any case, selects the Lane reader; any other
                    // Ctrl_FAWS name uses the HM reader.
                    if (name.IndexOf("Lane", StringComparison.OrdinalIgnoreCase) != -1)
                    {
                        Read_Lane_Ctrl_FAWS();
                    }
                    else
                    {
                        Read_HM_Ctrl_FAWS();
                    }
                    CloseFile();
                    return 1;
                }
                return 0;
            }

            if (name.IndexOf("Rx", StringComparison.OrdinalIgnoreCase) != -1)
            {
                if (OpenFile(xmlFullPath) == 1)
                {
                    Read_Rx_Control();
                    CloseFile();
                    return 1;
                }
                return 0;
            }

            // A name with none of the keywords returns 0 without opening a file or showing a
            // message.
            return 0;
        }

        /// <summary>
        /// Parses the workbook into xmlDoc, collects its worksheets into xnl, and sets filetabindex
        /// for the Read_* methods. Returns 1 on success. Any exception instead shows a warning and
        /// returns 0.
        /// </summary>
        public static int OpenFile(string path)
        {
            try
            {
                xmlDoc = new XmlDocument();
                // With no resolver, external resources that the file refers to, such as DTDs or
                // external entities, are not fetched while loading.
                xmlDoc.XmlResolver = null;
                // Load the XML file.
                xmlDoc.Load(path);
                XmlNamespaceManager
                 manager = new XmlNamespaceManager(xmlDoc.NameTable);
                // Binds the prefix "ns" to the SpreadsheetML namespace for the XPath query below.
                // The prefixes written in the file itself are not affected.
                manager.AddNamespace("ns", "urn:schemas-microsoft-com:office:spreadsheet");

                // Extract node values.
                xnroot = xmlDoc.DocumentElement;
                xe = (XmlElement)xnroot;
                // "//" finds Worksheet elements at any depth, in document order, so tabindex below
                // is their order in the workbook.
                xnl = xe.SelectNodes("//ns:Worksheet", manager);
                // Reset before the scan so that a choice from a previously opened file does not
                // carry over.
                filetabindex = 0;

                // The scan keeps the last worksheet whose name has no "Sheet" in any case and no
                // "GUI" or "DATABASE" in exact case. Example: worksheets GUI, Config, Data, Sheet1
                // give filetabindex 2. If none qualifies, the value stays 0, even when worksheet 0
                // itself is excluded.
                for (int tabindex = 0; tabindex < xnl.Count; tabindex++)
                {
                    xe_temp = (XmlElement)xnl[tabindex];
                    // GetAttribute with "ss:Name" matches the qualified name as written in the
                    // file. A worksheet without such an attribute yields "", which contains none
                    // of the excluded words, so that worksheet qualifies.
                    string tab_name = xe_temp.GetAttribute("ss:Name");
                    if ((tab_name.IndexOf("Sheet", StringComparison.OrdinalIgnoreCase) == -1)
                        )
                    {
                        bool isMatch = false;
                        // These two tests are case-sensitive, so a worksheet named "gui" or
                        // "Database" still qualifies.
                        if (tab_name.IndexOf("GUI") != -1)
                            isMatch = true;
                        if (tab_name.IndexOf("DATABASE") != -1)
                            isMatch = true;
                        if (!isMatch)
                        {
 
                            filetabindex = tabindex;
                           
                        }
                    }
                }
                manager = null;
                return 1;
            }
            catch
            {

                // Any exception thrown by Load or by the scan ends here, for example a missing
                // file, malformed XML, or a Worksheet node that cannot be cast to XmlElement. The
                // caller then skips reading.
                System.Windows.Forms.MessageBox.Show(path + "can not be loaded,\r\nplease check if it does not exist or is used by other program.",
                      "Load Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return 0;
            }
        }

        /// <summary>
        /// Drops the document and node-list references. filetabindex, xe_temp and all the public
        /// result strings keep their values, so results stay readable after closing.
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
        /// Flattens the chosen worksheet into the Str_DOM_* lists. Column use: cell 0 is the row
        /// kind, cell 1 the name, cell 2 the text put in parentheses after the name, cell 3 the
        /// attribute, cell 4 the channel count on the "setting" row and a group number on data
        /// rows, cells 5 to 8 the threshold addresses, cell 9 the value address, cell 10 the
        /// device, and cell 11 the frame.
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
            int Int_Rxcontrol_Index_temp = 0;
            string Str_split=",";
            // xnl is null unless OpenFile succeeded and CloseFile has not run since, so this
            // method must be called between the two.
            XmlNode xn = xnl[filetabindex];
            xe = (XmlElement)xn;
            string tabname = xe.GetAttribute("ss:Name");
            // The first child of the worksheet is taken as the row container. Only its children
            // named "Row" are read; other nodes are passed over.
            xnl1 = xe.ChildNodes[0].ChildNodes;
            

            // Cells are addressed by their position among the Row's child nodes. Every data row
            // therefore needs all twelve cells present and in order: a missing cell shifts later
            // columns, or gives a null node that throws.
            foreach (XmlNode xn1 in xnl1)
            {
                if (xn1.Name == "Row")
                {
                    xe = (XmlElement)xn1;
                    XmlNodeList xnl2 = xe.ChildNodes;
                    int index = 0;
                    // A Row with no children or with an empty first cell ends the whole scan
                    // (break, not continue), so rows after the first blank row are never read.
                    if (xnl2[index] == null || xnl2[index].InnerText == null || xnl2[index].InnerText == "")
                    {
                        break;
                    }
                    string cell0 = xnl2[index].InnerText.Trim().Trim();
                    switch (cell0)
                    {
                        case "setting":
                            // int.Parse throws FormatException if cell 4 of the setting row is not
                            // an integer; the exception is not caught here or in ReadXml.
                            Int_DOM_Channel_Num = int.Parse(xnl2[index + 4].InnerText.Trim());
                            break;
                        case "type":
                            // In a switch inside foreach, continue moves on to the next row, so
                            // "type" header rows add nothing.
                            continue;
                        default:
                            // Convert.ToInt32 throws on a non-numeric group number. Both branches
                            // below append the same cells; the else branch also records the new
                            // group number, which is read only by the comparison here.
                            int Int_Rxcontrol_Index1 = System.Convert.ToInt32(xnl2[index + 4].InnerText.Trim());
                            if (Int_Rxcontrol_Index_temp == Int_Rxcontrol_Index1)
                            {

                                // A name is added only if it is not already an entry of the name
                                // list, ignoring case. Attribute, device, frame
                                // and threshold addresses follow the same rule, so they stay
                                // aligned with the names.
                                if (("," + Str_DOM_Name).IndexOf("," + xnl2[index + 1].InnerText.Trim().Trim() + "(", StringComparison.OrdinalIgnoreCase) == -1)
                                {

                                    // Each name entry has the form name(cell 2), for example
                                    // "Temp(C)". Each new name adds four entries to TH_Addr, so
                                    // TH_Addr holds four entries per Name entry, in the same
                                    // order.
                                    Str_DOM_Name = Str_DOM_Name + xnl2[index + 1].InnerText.Trim().Trim() + "(" + xnl2[index + 2].InnerText.Trim().Trim() + ")" + Str_split;
                                    Str_DOM_Attrib = Str_DOM_Attrib + xnl2[index + 3].InnerText.Trim() + Str_split; ;
                                    Str_DOM_Dev = Str_DOM_Dev + xnl2[index + 10].InnerText.Trim() + Str_split; ;
                                    Str_DOM_Comm_Frame = Str_DOM_Comm_Frame + xnl2[index + 11].InnerText.Trim() + Str_split; ;
                                    Str_DOM_TH_Addr = Str_DOM_TH_Addr + xnl2[index + 5].InnerText.Trim().Trim() + Str_split + xnl2[index + 6].InnerText.Trim().Trim() + Str_split
                                        + xnl2[index + 7].InnerText.Trim().Trim() + Str_split + xnl2[index + 8].InnerText.Trim().Trim() + Str_split;
                                }

                                // Val_Addr grows on every data row, duplicate names included.
                                // Example: rows named "Temp" and then "temp" give one Name entry,
                                // four TH_Addr entries and two Val_Addr entries.
                                Str_DOM_Val_Addr = Str_DOM_Val_Addr + xnl2[index + 9].InnerText.Trim().Trim() + Str_split;
                            }

                            else
                            {

                                Int_Rxcontrol_Index_temp = Int_Rxcontrol_Index1;

                                // The same case-insensitive test as in the branch above, so a name
                                // repeated across groups is still added only once.
                                if (("," + Str_DOM_Name).IndexOf("," + xnl2[index + 1].InnerText.Trim().Trim() + "(", StringComparison.OrdinalIgnoreCase) == -1)
                                {
                                    Str_DOM_Name = Str_DOM_Name + xnl2[index + 1].InnerText.Trim().Trim() + "(" + xnl2[index + 2].InnerText.Trim().Trim() + ")" + Str_split;
                                    Str_DOM_Attrib = Str_DOM_Attrib + xnl2[index + 3].InnerText.Trim() + Str_split; ;
                                    Str_DOM_Dev = Str_DOM_Dev + xnl2[index + 10].InnerText.Trim() + Str_split; ;
                                    Str_DOM_Comm_Frame = Str_DOM_Comm_Frame + xnl2[index + 11].InnerText.Trim() + Str_split; ;
                                    Str_DOM_TH_Addr = Str_DOM_TH_Addr + xnl2[index + 5].InnerText.Trim().Trim() + Str_split + xnl2[index + 6].InnerText.Trim().Trim() + Str_split
                                        + xnl2[index + 7].InnerText.Trim().Trim() + Str_split + xnl2[index + 8].InnerText.Trim().Trim() + Str_split;
                                }

                                Str_DOM_Val_Addr = Str_DOM_Val_Addr + xnl2[index + 9].InnerText.Trim().Trim() + Str_split;
                            }
                            break;

                    }


                }
            }

            // TrimEnd removes every trailing comma. If the last values in a list are empty, they
            // vanish too, and that list ends up shorter.
            Str_DOM_Name = Str_DOM_Name.TrimEnd(new char[] { ',' });
            Str_DOM_Attrib = Str_DOM_Attrib.TrimEnd(new char[] { ',' });
            Str_DOM_Dev = Str_DOM_Dev.TrimEnd(new char[] { ',' });
            Str_DOM_Comm_Frame = Str_DOM_Comm_Frame.TrimEnd(new char[] { ',' });
            Str_DOM_TH_Addr = Str_DOM_TH_Addr.TrimEnd(new char[] { ',' });
            Str_DOM_Val_Addr = Str_DOM_Val_Addr.TrimEnd(new char[] { ',' });
        }

        /// <summary>
        /// Flattens the chosen worksheet into the Str_Ctrl_FAWS_* lists. Column use: 0 location, 1
        /// name, 2 device, 3 frame, 4 address, 5 bit, 6 initial value (or "ASSERT_TITLE" on title
        /// rows), 7 type, 8 number, 9 description. Each title row opens a group; groups are joined
        /// by '#' and items by "---". A row whose name is "non" adds its address, bit, type and
        /// initial value to the previous item after a ','.
        /// </summary>
        public static void Read_HM_Ctrl_FAWS()
        {
            Str_Ctrl_FAWS_Item_Location="";
            Str_Ctrl_FAWS_Title="";
            Str_Ctrl_FAWS_Item_Name = "";
            Str_Ctrl_FAWS_Item_Dev = "";
            Str_Ctrl_FAWS_Item_Comm_Frame = "";
            Str_Ctrl_FAWS_Item_Addr = "";
            Str_Ctrl_FAWS_Item_Bit = "";
            Str_Ctrl_FAWS_Item_Init_Value = "";
            Str_Ctrl_FAWS_Item_Type = "";
            Str_Ctrl_FAWS_Item_Num = "";
            Str_Ctrl_FAWS_Item_Des_Multi = "";

            // Int_ItemNo_temp counts the title rows seen, and indexNum holds that count as of the
            // last group start, so a mismatch marks the first item row after a new title. Because
            // indexNum starts at 1, the items under a first-row title go through the continuation
            // branch and that group gets no '#' before it. Item rows placed before any title start
            // a group at once.
            int Int_ItemNo_temp = 0;
            int indexNum = 1;
            string delimStr1 = "#";
            string delimStr2 = "---";
            string Str_split=",";

            XmlNode xn = xnl[filetabindex];
            xe = (XmlElement)xn;
            string tabname = xe.GetAttribute("ss:Name");
            xnl1 = xe.ChildNodes[0].ChildNodes;

            foreach (XmlNode xn1 in xnl1)
            {
                if (xn1.Name == "Row")
                {
                    xe = (XmlElement)xn1;
                    XmlNodeList xnl2 = xe.ChildNodes;
                    int index = 0;
                    if (xnl2[index] == null || xnl2[index].InnerText.Trim() == "" || xnl2[index].InnerText.Trim() == null)
                    {
                        break;
                    }
                    // Header rows are skipped without ending the scan.
                    if (xnl2[index].InnerText.Trim() == "setting" || xnl2[index].InnerText.Trim() == "location(row,column)")
                    {
                        continue;
                    }

                    // Exact match on cell 6. The title text comes from cell 1, and the counter
                    // change makes the next item row start a new group.
                    if (xnl2[index + 6].InnerText.Trim() == "ASSERT_TITLE")
                    {
                        Str_Ctrl_FAWS_Title = Str_Ctrl_FAWS_Title + xnl2[index + 1].InnerText.Trim() + delimStr1;
                        Int_ItemNo_temp++;
                    }
                    else
                    {
                        // First item row of a new group: each list gets a '#' before its first
                        // value.
                        if (indexNum != Int_ItemNo_temp)
                        {
                            indexNum = Int_ItemNo_temp;
                            if (xnl2[index].InnerText.Trim() != "non")
                            {
                                // Before the '#' is added, a leading '#' is stripped (left over
                                // when the first group started on an empty list), along with the
                                // previous group's trailing "---". TrimEnd removes every trailing
                                // '-', so a location that itself ends in '-' loses it as well.
                                Str_Ctrl_FAWS_Item_Location = Str_Ctrl_FAWS_Item_Location.TrimStart(new char[] { '#' }).TrimEnd(new char[] { '-' }).TrimEnd(new char[] { '-' }).TrimEnd(new char[] { '-' });

                                Str_Ctrl_FAWS_Item_Location = Str_Ctrl_FAWS_Item_Location + delimStr1 + xnl2[index].InnerText.Trim() + delimStr2;


                            }
                            // At a group start, Name, Des_Multi, Num, Dev and Comm_Frame depend on
                            // the name cell. In continuation rows, Num, Dev, Comm_Frame and
                            // Des_Multi depend on the location cell instead.
                            if ((xnl2[index + 1].InnerText.Trim() != "non"))
                            {
                                Str_Ctrl_FAWS_Item_Name = Str_Ctrl_FAWS_Item_Name.TrimStart(new char[] { '#' }).TrimEnd(new char[] { '-' }).TrimEnd(new char[] { '-' }).TrimEnd(new char[] { '-' });
                                Str_Ctrl_FAWS_Item_Name = Str_Ctrl_FAWS_Item_Name + delimStr1 + xnl2[index + 1].InnerText.Trim() + delimStr2;

                                Str_Ctrl_FAWS_Item_Des_Multi = Str_Ctrl_FAWS_Item_Des_Multi.TrimStart(new char[] { '#' }).TrimEnd(new char[] { '-' }).TrimEnd(new char[] { '-' }).TrimEnd(new char[] { '-' });
                                Str_Ctrl_FAWS_Item_Des_Multi = Str_Ctrl_FAWS_Item_Des_Multi + delimStr1 + xnl2[index + 9].InnerText.Trim() + delimStr2;

                                Str_Ctrl_FAWS_Item_Num = Str_Ctrl_FAWS_Item_Num.TrimStart(new char[] { '#' }).TrimEnd(new char[] { '-' }).TrimEnd(new char[] { '-' }).TrimEnd(new char[] { '-' });
                                Str_Ctrl_FAWS_Item_Num = Str_Ctrl_FAWS_Item_Num + delimStr1 + xnl2[index + 8].InnerText.Trim() + delimStr2;

                                Str_Ctrl_FAWS_Item_Dev = Str_Ctrl_FAWS_Item_Dev.TrimStart(new char[] { '#' }).TrimEnd(new char[] { '-' }).TrimEnd(new char[] { '-' }).TrimEnd(new char[] { '-' });
                                Str_Ctrl_FAWS_Item_Dev = Str_Ctrl_FAWS_Item_Dev + delimStr1 + xnl2[index + 2].InnerText.Trim() + delimStr2;

                                Str_Ctrl_FAWS_Item_Comm_Frame= Str_Ctrl_FAWS_Item_Comm_Frame.TrimStart(new char[] { '#' }).TrimEnd(new char[] { '-' }).TrimEnd(new char[] { '-' }).TrimEnd(new char[] { '-' });
                                Str_Ctrl_FAWS_Item_Comm_Frame = Str_Ctrl_FAWS_Item_Comm_Frame + delimStr1 + xnl2[index + 3].InnerText.Trim() + delimStr2;

                            }

                           
                            if ((xnl2[index + 1].InnerText.Trim() != "non"))
                            {


                                // TrimStart removes the leading "---" that continuation rows leave
                                // when they append to an empty list. For example, "---10,11---12"
                                // becomes "10,11---12" before "#20" is appended.
                                Str_Ctrl_FAWS_Item_Addr = Str_Ctrl_FAWS_Item_Addr.TrimStart(new char[] { '#' }).TrimStart(new char[] { '-' }).TrimStart(new char[] { '-' }).TrimStart(new char[] { '-' });
                                Str_Ctrl_FAWS_Item_Addr = Str_Ctrl_FAWS_Item_Addr + delimStr1 + xnl2[index + 4].InnerText.Trim();

                                Str_Ctrl_FAWS_Item_Bit = Str_Ctrl_FAWS_Item_Bit.TrimStart(new char[] { '#' }).TrimStart(new char[] { '-' }).TrimStart(new char[] { '-' }).TrimStart(new char[] { '-' });
                                Str_Ctrl_FAWS_Item_Bit = Str_Ctrl_FAWS_Item_Bit + delimStr1 + xnl2[index + 5].InnerText.Trim();

                                Str_Ctrl_FAWS_Item_Type = Str_Ctrl_FAWS_Item_Type.TrimStart(new char[] { '#' }).TrimStart(new char[] { '-' }).TrimStart(new char[] { '-' }).TrimStart(new char[] { '-' });
                                Str_Ctrl_FAWS_Item_Type = Str_Ctrl_FAWS_Item_Type + delimStr1 + xnl2[index + 7].InnerText.Trim();

                                Str_Ctrl_FAWS_Item_Init_Value = Str_Ctrl_FAWS_Item_Init_Value.TrimStart(new char[] { '#' }).TrimStart(new char[] { '-' }).TrimStart(new char[] { '-' }).TrimStart(new char[] { '-' });
                                Str_Ctrl_FAWS_Item_Init_Value = Str_Ctrl_FAWS_Item_Init_Value + delimStr1 + xnl2[index + 6].InnerText.Trim();

                            }
                            else
                            {

                                // A "non" row that opens a group gives "#---value"; splitting by
                                // '#' and then "---" turns that value into the group's first item.
                                Str_Ctrl_FAWS_Item_Addr = Str_Ctrl_FAWS_Item_Addr + delimStr1 + delimStr2 + xnl2[index + 4].InnerText.Trim();
                                Str_Ctrl_FAWS_Item_Bit = Str_Ctrl_FAWS_Item_Bit + delimStr1 + delimStr2 + xnl2[index + 5].InnerText.Trim();

                                Str_Ctrl_FAWS_Item_Type = Str_Ctrl_FAWS_Item_Type + delimStr1 + delimStr2 + xnl2[index + 7].InnerText.Trim();
                                Str_Ctrl_FAWS_Item_Init_Value = Str_Ctrl_FAWS_Item_Init_Value + delimStr1 + delimStr2 + xnl2[index + 6].InnerText.Trim();
                            }

                        }
                        else
                        {
                            // Continuation row within the current group: values are appended with
                            // a trailing "---", and no '#' is added.
                            if (xnl2[index].InnerText.Trim() != "non")
                            {
                                Str_Ctrl_FAWS_Item_Location = Str_Ctrl_FAWS_Item_Location + xnl2[index].InnerText.Trim() + delimStr2;

                                Str_Ctrl_FAWS_Item_Num = Str_Ctrl_FAWS_Item_Num + xnl2[index + 8].InnerText.Trim() + delimStr2;
                                Str_Ctrl_FAWS_Item_Dev = Str_Ctrl_FAWS_Item_Dev + xnl2[index + 2].InnerText.Trim() + delimStr2;
                                Str_Ctrl_FAWS_Item_Comm_Frame = Str_Ctrl_FAWS_Item_Comm_Frame + xnl2[index + 3].InnerText.Trim() + delimStr2;
                                Str_Ctrl_FAWS_Item_Des_Multi = Str_Ctrl_FAWS_Item_Des_Multi + xnl2[index + 9].InnerText.Trim() + delimStr2;

                                

                                
                            }

                            if ((xnl2[index + 1].InnerText.Trim() != "non"))
                            {
                                Str_Ctrl_FAWS_Item_Name = Str_Ctrl_FAWS_Item_Name + xnl2[index + 1].InnerText.Trim() + delimStr2;
                            }

                            if ((xnl2[index + 1].InnerText.Trim() != "non"))
                            {
                                Str_Ctrl_FAWS_Item_Addr = Str_Ctrl_FAWS_Item_Addr + delimStr2 + xnl2[index + 4].InnerText.Trim();
                                Str_Ctrl_FAWS_Item_Bit = Str_Ctrl_FAWS_Item_Bit + delimStr2 + xnl2[index + 5].InnerText.Trim();

                                Str_Ctrl_FAWS_Item_Type = Str_Ctrl_FAWS_Item_Type + delimStr2 + xnl2[index + 7].InnerText.Trim();
                                Str_Ctrl_FAWS_Item_Init_Value = Str_Ctrl_FAWS_Item_Init_Value + delimStr2 + xnl2[index + 6].InnerText.Trim();
                            }
                            else
                            {

                                // A "non"-named row joins its values to the previous item with
                                // ',', so one item can carry several addresses, bits, types and
                                // initial values.
                                Str_Ctrl_FAWS_Item_Addr = Str_Ctrl_FAWS_Item_Addr + Str_split + xnl2[index + 4].InnerText.Trim();
                                Str_Ctrl_FAWS_Item_Bit = Str_Ctrl_FAWS_Item_Bit + Str_split + xnl2[index + 5].InnerText.Trim();

                                Str_Ctrl_FAWS_Item_Type = Str_Ctrl_FAWS_Item_Type + Str_split + xnl2[index + 7].InnerText.Trim();
                                Str_Ctrl_FAWS_Item_Init_Value = Str_Ctrl_FAWS_Item_Init_Value + Str_split + xnl2[index + 6].InnerText.Trim();
                            }

                        }
                    }
                }
            }
            // Worked example: rows T1 (title), A at 1,1 with address 10, a "non" row with address
            // 11, B at 1,2 with address 12, T2 (title), and C at 2,1 with address 20. The result
            // is Title "T1#T2", Location "1,1---1,2#2,1", Name "A---B#C" and Addr "10,11---12#20".
            Str_Ctrl_FAWS_Item_Location = Str_Ctrl_FAWS_Item_Location.TrimEnd(new char[] { '-' }).TrimEnd(new char[] { '-' }).TrimEnd(new char[] { '-' });

            Str_Ctrl_FAWS_Title=Str_Ctrl_FAWS_Title.TrimEnd(new char[] { '#' });
            Str_Ctrl_FAWS_Item_Name = Str_Ctrl_FAWS_Item_Name.TrimEnd(new char[] { '-' }).TrimEnd(new char[] { '-' }).TrimEnd(new char[] { '-' });
            Str_Ctrl_FAWS_Item_Des_Multi = Str_Ctrl_FAWS_Item_Des_Multi.TrimEnd(new char[] { '-' }).TrimEnd(new char[] { '-' }).TrimEnd(new char[] { '-' });
            Str_Ctrl_FAWS_Item_Dev = Str_Ctrl_FAWS_Item_Dev.TrimEnd(new char[] { '-' }).TrimEnd(new char[] { '-' }).TrimEnd(new char[] { '-' });
            Str_Ctrl_FAWS_Item_Comm_Frame = Str_Ctrl_FAWS_Item_Comm_Frame.TrimEnd(new char[] { '-' }).TrimEnd(new char[] { '-' }).TrimEnd(new char[] { '-' });
            // Addr, Bit, Init_Value and Type never end with an appended "---". Here the trims only
            // remove a '-' or ',' that ends the last value itself.
            Str_Ctrl_FAWS_Item_Addr = Str_Ctrl_FAWS_Item_Addr.TrimEnd(new char[] { '-' }).TrimEnd(new char[] { '-' }).TrimEnd(new char[] { '-' });
            Str_Ctrl_FAWS_Item_Bit = Str_Ctrl_FAWS_Item_Bit.TrimEnd(new char[] { '-' }).TrimEnd(new char[] { '-' }).TrimEnd(new char[] { '-' });
            Str_Ctrl_FAWS_Item_Init_Value = Str_Ctrl_FAWS_Item_Init_Value.TrimEnd(new char[] { '-' }).TrimEnd(new char[] { '-' }).TrimEnd(new char[] { '-' });
            Str_Ctrl_FAWS_Item_Type = Str_Ctrl_FAWS_Item_Type.TrimEnd(new char[] { ',' });
            Str_Ctrl_FAWS_Item_Num = Str_Ctrl_FAWS_Item_Num.TrimEnd(new char[] { '-' }).TrimEnd(new char[] { '-' }).TrimEnd(new char[] { '-' });
        }

        /// <summary>
        /// Builds the same lists as Read_HM_Ctrl_FAWS from the same column layout, with three
        /// differences. Title rows are found by cell 6 containing "TITLE". Rows named "Dummy" add
        /// no address, bit, type or initial value. At the end the Type list is rebuilt with "s,"
        /// pack markers.
        /// </summary>
        public static void Read_Lane_Ctrl_FAWS()
        {
            Str_Ctrl_FAWS_Item_Location="";
            Str_Ctrl_FAWS_Title="";
            Str_Ctrl_FAWS_Item_Name = "";
            Str_Ctrl_FAWS_Item_Dev = "";
            Str_Ctrl_FAWS_Item_Comm_Frame = "";
            Str_Ctrl_FAWS_Item_Addr = "";
            Str_Ctrl_FAWS_Item_Bit = "";
            Str_Ctrl_FAWS_Item_Init_Value = "";
            Str_Ctrl_FAWS_Item_Type = "";
            Str_Ctrl_FAWS_Item_Num = "";
            Str_Ctrl_FAWS_Item_Des_Multi = "";
            int Int_ItemNo_temp = 0;
            int indexNum = 1;
            string delimStr1 = "#";
            string delimStr2 = "---";
            string Str_split=",";

            XmlNode xn = xnl[filetabindex];
            xe = (XmlElement)xn;
            string tabname = xe.GetAttribute("ss:Name");
            xnl1 = xe.ChildNodes[0].ChildNodes;

            foreach (XmlNode xn1 in xnl1)
            {
                if (xn1.Name == "Row")
                {
                    xe = (XmlElement)xn1;
                    XmlNodeList xnl2 = xe.ChildNodes;
                    int index = 0;
                    if (xnl2[index] == null || xnl2[index].InnerText.Trim() == "" || xnl2[index].InnerText.Trim() == null)
                    {
                        break;
                    }

                    if (xnl2[index].InnerText.Trim() == "setting" || xnl2[index].InnerText.Trim() == "location(row,column)")
                    {
                        continue;
                    }

                    // A case-sensitive substring test, so "ASSERT_TITLE" and any other cell 6 text
                    // containing "TITLE" opens a group.
                    if (xnl2[index + 6].InnerText.Trim().IndexOf("TITLE") != -1)
                    {
                        Str_Ctrl_FAWS_Title = Str_Ctrl_FAWS_Title + xnl2[index + 1].InnerText.Trim() + delimStr1;
                        Int_ItemNo_temp++;
                    }
                    else
                    {
                        if (indexNum != Int_ItemNo_temp)
                        {
                            indexNum = Int_ItemNo_temp;
                            if (xnl2[index].InnerText.Trim() != "non")
                            {
                                Str_Ctrl_FAWS_Item_Location = Str_Ctrl_FAWS_Item_Location.TrimStart(new char[] { '#' }).TrimEnd(new char[] { '-' }).TrimEnd(new char[] { '-' }).TrimEnd(new char[] { '-' });

                                Str_Ctrl_FAWS_Item_Location = Str_Ctrl_FAWS_Item_Location + delimStr1 + xnl2[index].InnerText.Trim() + delimStr2;


                            }
                            if ((xnl2[index + 1].InnerText.Trim() != "non"))
                            {
                                Str_Ctrl_FAWS_Item_Name = Str_Ctrl_FAWS_Item_Name.TrimStart(new char[] { '#' }).TrimEnd(new char[] { '-' }).TrimEnd(new char[] { '-' }).TrimEnd(new char[] { '-' });
                                Str_Ctrl_FAWS_Item_Name = Str_Ctrl_FAWS_Item_Name + delimStr1 + xnl2[index + 1].InnerText.Trim() + delimStr2;

                                Str_Ctrl_FAWS_Item_Des_Multi = Str_Ctrl_FAWS_Item_Des_Multi.TrimStart(new char[] { '#' }).TrimEnd(new char[] { '-' }).TrimEnd(new char[] { '-' }).TrimEnd(new char[] { '-' });
                                Str_Ctrl_FAWS_Item_Des_Multi = Str_Ctrl_FAWS_Item_Des_Multi + delimStr1 + xnl2[index + 9].InnerText.Trim() + delimStr2;

                                Str_Ctrl_FAWS_Item_Num = Str_Ctrl_FAWS_Item_Num.TrimStart(new char[] { '#' }).TrimEnd(new char[] { '-' }).TrimEnd(new char[] { '-' }).TrimEnd(new char[] { '-' });
                                Str_Ctrl_FAWS_Item_Num = Str_Ctrl_FAWS_Item_Num + delimStr1 + xnl2[index + 8].InnerText.Trim() + delimStr2;

                                Str_Ctrl_FAWS_Item_Dev = Str_Ctrl_FAWS_Item_Dev.TrimStart(new char[] { '#' }).TrimEnd(new char[] { '-' }).TrimEnd(new char[] { '-' }).TrimEnd(new char[] { '-' });
                                Str_Ctrl_FAWS_Item_Dev = Str_Ctrl_FAWS_Item_Dev + delimStr1 + xnl2[index + 2].InnerText.Trim() + delimStr2;

                                Str_Ctrl_FAWS_Item_Comm_Frame = Str_Ctrl_FAWS_Item_Comm_Frame.TrimStart(new char[] { '#' }).TrimEnd(new char[] { '-' }).TrimEnd(new char[] { '-' }).TrimEnd(new char[] { '-' });
                                Str_Ctrl_FAWS_Item_Comm_Frame = Str_Ctrl_FAWS_Item_Comm_Frame + delimStr1 + xnl2[index + 3].InnerText.Trim() + delimStr2;

                            }


                            // A "Dummy" name adds nothing to Addr, Bit, Type or Init_Value; at a
                            // group start those lists still get their '#' (else below).
                            if ((xnl2[index + 1].InnerText.Trim() != "Dummy"))
                            {
                                // Same handling as Read_HM_Ctrl_FAWS: a named row opens the item
                                // with '#', and a "non" row opens it with "#---".
                                if ((xnl2[index + 1].InnerText.Trim() != "non"))
                                {


                                    Str_Ctrl_FAWS_Item_Addr = Str_Ctrl_FAWS_Item_Addr.TrimStart(new char[] { '#' }).TrimStart(new char[] { '-' }).TrimStart(new char[] { '-' }).TrimStart(new char[] { '-' });
                                    Str_Ctrl_FAWS_Item_Addr = Str_Ctrl_FAWS_Item_Addr + delimStr1 + xnl2[index + 4].InnerText.Trim();

                                    Str_Ctrl_FAWS_Item_Bit = Str_Ctrl_FAWS_Item_Bit.TrimStart(new char[] { '#' }).TrimStart(new char[] { '-' }).TrimStart(new char[] { '-' }).TrimStart(new char[] { '-' });
                                    Str_Ctrl_FAWS_Item_Bit = Str_Ctrl_FAWS_Item_Bit + delimStr1 + xnl2[index + 5].InnerText.Trim();

                                    Str_Ctrl_FAWS_Item_Type = Str_Ctrl_FAWS_Item_Type.TrimStart(new char[] { '#' }).TrimStart(new char[] { '-' }).TrimStart(new char[] { '-' }).TrimStart(new char[] { '-' });
                                    Str_Ctrl_FAWS_Item_Type = Str_Ctrl_FAWS_Item_Type + delimStr1 + xnl2[index + 7].InnerText.Trim();

                                    Str_Ctrl_FAWS_Item_Init_Value = Str_Ctrl_FAWS_Item_Init_Value.TrimStart(new char[] { '#' }).TrimStart(new char[] { '-' }).TrimStart(new char[] { '-' }).TrimStart(new char[] { '-' });
                                    Str_Ctrl_FAWS_Item_Init_Value = Str_Ctrl_FAWS_Item_Init_Value + delimStr1 + xnl2[index + 6].InnerText.Trim();

                                }
                                else
                                {

                                    Str_Ctrl_FAWS_Item_Addr = Str_Ctrl_FAWS_Item_Addr + delimStr1 + delimStr2 + xnl2[index + 4].InnerText.Trim();
                                    Str_Ctrl_FAWS_Item_Bit = Str_Ctrl_FAWS_Item_Bit + delimStr1 + delimStr2 + xnl2[index + 5].InnerText.Trim();

                                    Str_Ctrl_FAWS_Item_Type = Str_Ctrl_FAWS_Item_Type + delimStr1 + delimStr2 + xnl2[index + 7].InnerText.Trim();
                                    Str_Ctrl_FAWS_Item_Init_Value = Str_Ctrl_FAWS_Item_Init_Value + delimStr1 + delimStr2 + xnl2[index + 6].InnerText.Trim();
                                }
                            }
                            else
                            {
                                // After a Dummy group start these lists end in a bare '#'. A
                                // following named row then appends "---value", which gives
                                // "#---value", and the empty item is dropped later by
                                // RemoveEmptyEntries.
                                Str_Ctrl_FAWS_Item_Addr = Str_Ctrl_FAWS_Item_Addr.TrimStart(new char[] { '#' }).TrimStart(new char[] { '-' }).TrimStart(new char[] { '-' }).TrimStart(new char[] { '-' }) + delimStr1;
                                Str_Ctrl_FAWS_Item_Bit = Str_Ctrl_FAWS_Item_Bit.TrimStart(new char[] { '#' }).TrimStart(new char[] { '-' }).TrimStart(new char[] { '-' }).TrimStart(new char[] { '-' }) + delimStr1;
                                Str_Ctrl_FAWS_Item_Type = Str_Ctrl_FAWS_Item_Type.TrimStart(new char[] { '#' }).TrimStart(new char[] { '-' }).TrimStart(new char[] { '-' }).TrimStart(new char[] { '-' }) + delimStr1;
                                Str_Ctrl_FAWS_Item_Init_Value = Str_Ctrl_FAWS_Item_Init_Value.TrimStart(new char[] { '#' }).TrimStart(new char[] { '-' }).TrimStart(new char[] { '-' }).TrimStart(new char[] { '-' }) + delimStr1;
                            }

                        }
                        else
                        {
                            if (xnl2[index].InnerText.Trim() != "non")
                            {
                                Str_Ctrl_FAWS_Item_Location = Str_Ctrl_FAWS_Item_Location + xnl2[index].InnerText.Trim() + delimStr2;

                                Str_Ctrl_FAWS_Item_Num = Str_Ctrl_FAWS_Item_Num + xnl2[index + 8].InnerText.Trim() + delimStr2;
                                Str_Ctrl_FAWS_Item_Dev = Str_Ctrl_FAWS_Item_Dev + xnl2[index + 2].InnerText.Trim() + delimStr2;
                                Str_Ctrl_FAWS_Item_Comm_Frame = Str_Ctrl_FAWS_Item_Comm_Frame + xnl2[index + 3].InnerText.Trim() + delimStr2;
                                Str_Ctrl_FAWS_Item_Des_Multi = Str_Ctrl_FAWS_Item_Des_Multi + xnl2[index + 9].InnerText.Trim() + delimStr2;



                            }

                            if ((xnl2[index + 1].InnerText.Trim() != "non"))
                            {
                                Str_Ctrl_FAWS_Item_Name = Str_Ctrl_FAWS_Item_Name + xnl2[index + 1].InnerText.Trim() + delimStr2;
                            }

                            // A Dummy continuation row skips these four lists, yet Name, and the
                            // lists keyed on location, still receive an entry. Name can therefore
                            // hold more items than Type, so the lists cannot be matched item for
                            // item.
                            if ((xnl2[index + 1].InnerText.Trim() != "Dummy"))
                            {
                                if ((xnl2[index + 1].InnerText.Trim() != "non"))
                                {
                                    Str_Ctrl_FAWS_Item_Addr = Str_Ctrl_FAWS_Item_Addr + delimStr2 + xnl2[index + 4].InnerText.Trim();
                                    Str_Ctrl_FAWS_Item_Bit = Str_Ctrl_FAWS_Item_Bit + delimStr2 + xnl2[index + 5].InnerText.Trim();

                                    Str_Ctrl_FAWS_Item_Type = Str_Ctrl_FAWS_Item_Type + delimStr2 + xnl2[index + 7].InnerText.Trim();
                                    Str_Ctrl_FAWS_Item_Init_Value = Str_Ctrl_FAWS_Item_Init_Value + delimStr2 + xnl2[index + 6].InnerText.Trim();
                                }
                                else
                                {

                                    Str_Ctrl_FAWS_Item_Addr = Str_Ctrl_FAWS_Item_Addr + Str_split + xnl2[index + 4].InnerText.Trim();
                                    Str_Ctrl_FAWS_Item_Bit = Str_Ctrl_FAWS_Item_Bit + Str_split + xnl2[index + 5].InnerText.Trim();

                                    Str_Ctrl_FAWS_Item_Type = Str_Ctrl_FAWS_Item_Type + Str_split + xnl2[index + 7].InnerText.Trim();
                                    Str_Ctrl_FAWS_Item_Init_Value = Str_Ctrl_FAWS_Item_Init_Value + Str_split + xnl2[index + 6].InnerText.Trim();
                                }
                            }

                        }
                    }
                }
            }
            // Same final trimming as Read_HM_Ctrl_FAWS. Type is trimmed only of trailing commas
            // before being rebuilt below.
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

            // Rebuilds Str_Ctrl_FAWS_Item_Type group by group and item by item, placing an "s,"
            // marker before every PackedNum-th type value after the first. Name and Num are read
            // so that each pack size can be found.
            string Item_Type_New = "";
            {
                string[] Delimiters1 = { "---" };
                // Num and Name are indexed with Type's group count, so each needs at least as many
                // '#' groups as Type, or str2[i] or str7[i] throws IndexOutOfRangeException.
                string[] str1 = Str_Ctrl_FAWS_Item_Type.Split(new char[] { '#' });
                string[] str2 = Str_Ctrl_FAWS_Item_Num.Split(new char[] { '#' });
                string[] str7 = Str_Ctrl_FAWS_Item_Name.Split(new char[] { '#' });

                for (int i = 0; i < str1.Length; i++)
                {
                    // RemoveEmptyEntries drops the empty item before "---" in a group that starts
                    // "#---value", and the empty pieces next to doubled separators.
                    string[] str3 = str1[i].Trim().Split(Delimiters1, StringSplitOptions.RemoveEmptyEntries);
                    string[] str4 = str2[i].Split(Delimiters1, StringSplitOptions.RemoveEmptyEntries);
                    string[] str8 = str7[i].Split(Delimiters1, StringSplitOptions.RemoveEmptyEntries);
                    // n is reset for each group and passed by ref, so the changes NextItemCount
                    // makes carry from one item to the next within the same group.
                    int n = 0;
                    for (int j = 0; j < str3.Length; j++)
                    {
                        // The item's type values: the first comes from its named row, and the rest
                        // from "non" rows joined with ','.
                        string[] str5 = (str3[j].Split(new char[] { ',' }));
                        // PackedNum must not be 0, since k % PackedNum would throw
                        // DivideByZeroException.
                        int PackedNum = Cls_Utility.NextItemCount(str8, str4, ref n);
                        string str6 = ""; // header
                        for (int k = 0; k < str5.Length; k++)
                        {
                            // Example: types a,b,c,d with PackedNum 2 give "a,b,s,c,d". With
                            // PackedNum 1 they give "a,s,b,s,c,s,d". Any PackedNum of 4 or more
                            // gives "a,b,c,d" unchanged.
                            if (k % PackedNum == 0)
                                str6 = str6 + "s," + str5[k] + ",";
                            else
                                str6 = str6 + str5[k] + ",";
                            // Run only after the first step, this strips the "s," placed before
                            // the first type and nothing of the type itself.
                            if (k == 0)
                                str6 = str6.TrimStart(new char[]{'s'}).TrimStart(new char[] { ',' });
                        }
                        // Each item is followed by "---" and each group by '#'. Only the final '#'
                        // is trimmed, so every item keeps its "---": groups a,b,s,c,d and x, then
                        // y, give "a,b,s,c,d---x---#y---".
                        Item_Type_New = Item_Type_New + str6.TrimEnd(new char[] { ',' }) + "---";
                    }
                    Item_Type_New += "#";
                }
                Str_Ctrl_FAWS_Item_Type = Item_Type_New.TrimEnd(new char[] { '#' });
            }
        }

        /// <summary>
        /// Flattens the chosen worksheet into the Str_Rx_Control_* lists. Column use: 0 row kind, 1
        /// name, 2 group number, 3 address, 4 data format (or the channel count on the "setting"
        /// row), 5 data length, 6 MSB, 7 LSB, 8 device, 9 frame, 10 delay. Row scanning, the
        /// blank-row stop and the header skip work as in Read_DOM.
        /// </summary>
        public static void Read_Rx_Control()
        {
            Int_Rx_Control_Channel_Num = 0;
            Str_Rx_Control_Name = "";
            Str_Rx_Control_LSB="";
            Str_Rx_Control_Addr= "";
            Str_Rx_Control_DataFormat="";
            Str_Rx_Control_DataLength="";
            Str_Rx_Control_MSB="";
            Str_Rx_Control_Dev="";
            Str_Rx_Control_Comm_Frame="";
            Str_Rx_Control_Delay="";
            int Int_Rxcontrol_Index_temp = 0;
            string Str_split=",";
            // xnl must have been filled by a successful OpenFile that CloseFile has not yet
            // undone.
            XmlNode xn = xnl[filetabindex];
            xe = (XmlElement)xn;
            string tabname = xe.GetAttribute("ss:Name");
            xnl1 = xe.ChildNodes[0].ChildNodes;


            foreach (XmlNode xn1 in xnl1)
            {
                if (xn1.Name == "Row")
                {
                    xe = (XmlElement)xn1;
                    XmlNodeList xnl2 = xe.ChildNodes;
                    int index = 0;
                    if (xnl2[index] == null || xnl2[index].InnerText == null || xnl2[index].InnerText == "")
                    {
                        break;
                    }
                    string cell0 = xnl2[index].InnerText.Trim().Trim();
                    switch (cell0)
                    {
                        case "setting":
                            // On the setting row cell 4 holds the channel count, and int.Parse
                            // throws FormatException on anything that is not an integer.
                            Int_Rx_Control_Channel_Num = int.Parse(xnl2[index + 4].InnerText.Trim());
                            break;
                        case "type":
                            continue;
                        default:
                            // Here the group number is in cell 2, not cell 4 as in Read_DOM; a
                            // non-numeric value throws.
                            int Int_Rxcontrol_Index1 = System.Convert.ToInt32(xnl2[index + 2].InnerText.Trim());
                            if (Int_Rxcontrol_Index_temp == Int_Rxcontrol_Index1)
                            {
                                // This dedupe is a case-sensitive whole-entry test, so the name list
                                // can be shorter than the per-row lists below, which grow by one
                                // entry per row.
                                if (("," + Str_Rx_Control_Name).IndexOf("," + xnl2[index + 1].InnerText.Trim().Trim() + ",") == -1)
                                {
                                    Str_Rx_Control_Name = Str_Rx_Control_Name + xnl2[index + 1].InnerText.Trim().Trim() + Str_split;
                                }
                                Str_Rx_Control_Addr = Str_Rx_Control_Addr + xnl2[index + 3].InnerText.Trim().Trim() + Str_split;
                                Str_Rx_Control_DataFormat = Str_Rx_Control_DataFormat + xnl2[index + 4].InnerText.Trim().Trim() + Str_split;
                                Str_Rx_Control_DataLength = Str_Rx_Control_DataLength + xnl2[index + 5].InnerText.Trim().Trim() + Str_split;
                                Str_Rx_Control_MSB = Str_Rx_Control_MSB + xnl2[index + 6].InnerText.Trim().Trim() + Str_split;
                                Str_Rx_Control_LSB = Str_Rx_Control_LSB + xnl2[index + 7].InnerText.Trim() + Str_split; 
                                Str_Rx_Control_Dev = Str_Rx_Control_Dev + xnl2[index + 8].InnerText.Trim()  + Str_split; 
                                Str_Rx_Control_Comm_Frame = Str_Rx_Control_Comm_Frame + xnl2[index + 9].InnerText.Trim()  + Str_split; 
                                Str_Rx_Control_Delay = Str_Rx_Control_Delay + xnl2[index + 10].InnerText.Trim()  + Str_split; 
                            }
                            else
                            {
                                // Only the stored group number differs between the two branches;
                                // the lists are filled the same way, one entry per data row.
                                Int_Rxcontrol_Index_temp = Int_Rxcontrol_Index1;

                                if (("," + Str_Rx_Control_Name).IndexOf("," + xnl2[index + 1].InnerText.Trim().Trim() + ",") == -1)
                                {
                                    Str_Rx_Control_Name = Str_Rx_Control_Name + xnl2[index + 1].InnerText.Trim().Trim() + Str_split;
                                }
                                Str_Rx_Control_Addr = Str_Rx_Control_Addr + xnl2[index + 3].InnerText.Trim().Trim() + Str_split;
                                Str_Rx_Control_DataFormat = Str_Rx_Control_DataFormat + xnl2[index + 4].InnerText.Trim().Trim() + Str_split;
                                Str_Rx_Control_DataLength = Str_Rx_Control_DataLength + xnl2[index + 5].InnerText.Trim().Trim() + Str_split;
                                Str_Rx_Control_MSB = Str_Rx_Control_MSB + xnl2[index + 6].InnerText.Trim().Trim() + Str_split;
                                Str_Rx_Control_LSB = Str_Rx_Control_LSB + xnl2[index + 7].InnerText.Trim() + Str_split; 
                                Str_Rx_Control_Dev = Str_Rx_Control_Dev + xnl2[index + 8].InnerText.Trim()  + Str_split; 
                                Str_Rx_Control_Comm_Frame = Str_Rx_Control_Comm_Frame + xnl2[index + 9].InnerText.Trim()  + Str_split; 
                                Str_Rx_Control_Delay = Str_Rx_Control_Delay + xnl2[index + 10].InnerText.Trim()  + Str_split; 
                            }
                            break;

                    }


                }
            }

            // TrimEnd removes every trailing comma, so if the last values are empty those lists
            // come out shorter than the others.
            Str_Rx_Control_Name = Str_Rx_Control_Name.TrimEnd(new char[] { ',' });
            Str_Rx_Control_Addr = Str_Rx_Control_Addr .TrimEnd(new char[] { ',' });
            Str_Rx_Control_DataFormat = Str_Rx_Control_DataFormat .TrimEnd(new char[] { ',' });
            Str_Rx_Control_DataLength = Str_Rx_Control_DataLength .TrimEnd(new char[] { ',' });
            Str_Rx_Control_MSB = Str_Rx_Control_MSB .TrimEnd(new char[] { ',' });
            Str_Rx_Control_LSB = Str_Rx_Control_LSB .TrimEnd(new char[] { ',' }); 
            Str_Rx_Control_Dev = Str_Rx_Control_Dev .TrimEnd(new char[] { ',' }); 
            Str_Rx_Control_Comm_Frame = Str_Rx_Control_Comm_Frame .TrimEnd(new char[] { ',' });  
            Str_Rx_Control_Delay = Str_Rx_Control_Delay .TrimEnd(new char[] { ',' });  
        
        }
    }
}
