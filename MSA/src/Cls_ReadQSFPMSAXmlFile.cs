/*
 * Loads settings for the MSA screens from two sources: a plain-text ini file, read by line
 * position, and XML spreadsheet workbooks whose rows are flattened into delimited strings in
 * public static fields. ReadXml picks a reader from substrings of the workbook name. It then calls
 * OpenFile to load the document and choose a worksheet, runs one Read_* method over that sheet's
 * rows, and calls CloseFile. OpenFile and the readers share the document, the worksheet list and
 * the chosen sheet index through private static fields, so a reader works only between a
 * successful OpenFile and the next CloseFile. Each reader clears its own output fields before it
 * starts, so afterwards they hold only that read's results.
 */
using System;
using System.Xml;
using System.Windows.Forms;
using System.IO;
using Utility;


namespace MSA
{
    /// <summary>
    /// Every member is static, so all reads share one document and one sheet index. A second
    /// OpenFile before a reader finishes would replace what that reader is indexing.
    /// </summary>
    static class Cls_ReadQSFPMSAXmlFile
    {
        /// <summary>
        /// Position in xnl of the worksheet the Read_* methods parse. OpenFile sets it, and it
        /// stays 0 when no worksheet name passes OpenFile's filter.
        /// </summary>
        static int filetabindex = 0;

        /// <summary>
        /// Workbook loaded by OpenFile; CloseFile sets it back to null.
        /// </summary>
        private static XmlDocument xmlDoc;
        /// <summary>
        /// Starts as the root element in OpenFile. Each reader then reassigns it to the worksheet
        /// and to every row in turn, so after a read it holds the last row visited.
        /// </summary>
        private static XmlElement xe; 
        /// <summary>
        /// Worksheet element being tested by OpenFile's name filter; CloseFile does not clear it.
        /// </summary>
        private static XmlElement xe_temp; 
        private static XmlNode xnroot;
        /// <summary>
        /// All Worksheet elements of the loaded workbook, in document order. The readers index it
        /// with filetabindex, so it must be non-null when one of them runs.
        /// </summary>
        private static XmlNodeList xnl; 
        /// <summary>
        /// Children of the chosen worksheet's first child node. The readers walk these for Row
        /// elements and pass over any other element.
        /// </summary>
        private static XmlNodeList xnl1;

        //---DOM---
        public static int Int_DOM_Channel_Num;
        /// <summary>
        /// Comma-separated 'cell1(cell2)' entries from the DOM sheet, one for each distinct cell-1
        /// value.
        /// </summary>
        public static string Str_DOM_Name;
        /// <summary>
        /// Str_DOM_Attrib, Str_DOM_Dev and Str_DOM_Comm_Frame hold cells 3, 10 and 11. Each gets
        /// one entry per distinct name, in the same order as Str_DOM_Name.
        /// </summary>
        public static string Str_DOM_Attrib;
        /// <summary>
        /// Comma-separated list with four entries (cells 5 to 8) for each entry of Str_DOM_Name, in
        /// the same order.
        /// </summary>
        public static string Str_DOM_TH_Addr;
        /// <summary>
        /// Comma-separated cell-9 values with one entry per data row, so it can have more entries
        /// than Str_DOM_Name.
        /// </summary>
        public static string Str_DOM_Val_Addr;
        public static string Str_DOM_Dev;
        public static string Str_DOM_Comm_Frame;

        //---Ctrl_FAWS---
        public static string Str_Ctrl_FAWS_Item_Location;
        /// <summary>
        /// In every Ctrl_FAWS list, pages are separated by '#' and items within a page by '---'.
        /// Title holds cell 1 of each ASSERT_TITLE row.
        /// </summary>
        public static string Str_Ctrl_FAWS_Title;
        public static string Str_Ctrl_FAWS_Item_Name;
        public static string Str_Ctrl_FAWS_Item_Dev;
        public static string Str_Ctrl_FAWS_Item_Comm_Frame;
        /// <summary>
        /// Addr, Bit, Init_Value and Type come from cells 4, 5, 6 and 7. A row whose name cell is
        /// 'non' joins its value to the previous item with ',' instead of starting a new item.
        /// </summary>
        public static string Str_Ctrl_FAWS_Item_Addr;
        public static string Str_Ctrl_FAWS_Item_Bit;
        public static string Str_Ctrl_FAWS_Item_Init_Value;
        public static string Str_Ctrl_FAWS_Item_Type;
        /// <summary>
        /// Cell 8 of each item. The lane reader pairs it with Item_Name to size the groups it marks
        /// in Item_Type.
        /// </summary>
        public static string Str_Ctrl_FAWS_Item_Num;
        public static string Str_Ctrl_FAWS_Item_Des_Multi;

        //----Read_Rx_Control----
        public static int Int_Rx_Control_Channel_Num;
        /// <summary>
        /// Comma-separated Rx Control names, each distinct name once. The other Str_Rx_Control_*
        /// lists get one entry per data row.
        /// </summary>
        public static string Str_Rx_Control_Name;
        public static string Str_Rx_Control_Addr;
        public static string Str_Rx_Control_DataFormat;
        public static string Str_Rx_Control_DataLength;
        public static string Str_Rx_Control_MSB;
        public static string Str_Rx_Control_LSB;
        public static string Str_Rx_Control_Dev;
        public static string Str_Rx_Control_Comm_Frame;
        public static string Str_Rx_Control_Delay;

        //---MSA_Config.ini---
        public static string Str_MSA_Info = "";
        /// <summary>
        /// Filled by Read_MSA_Config_ini from fixed line positions of the ini file, and reset to
        /// empty at the start of each read.
        /// </summary>
        public static string Str_MSA_Component = "";
        public static string Str_MSA_Function = "";

        /// <summary>
        /// Reads the ini file by line position, not by key. The eighth line becomes Str_MSA_Info
        /// and the tenth Str_MSA_Component; the eleventh is passed over, and every later line is
        /// joined with '#' into Str_MSA_Function. Returns 1 when the file exists, and 0 after a
        /// message box when it does not.
        /// </summary>
        public static int Read_MSA_Config_ini()
        {
            // Cleared first, so a missing or short file leaves empty strings rather than values
            // from an earlier read.
            Str_MSA_Info = "";
            Str_MSA_Component = "";
            Str_MSA_Function = "";
            
			string path_read_ini = GlobalPaths.MSAIniFileFullPath;
            // A missing file is the only case that gets the message box and 0. An error while
            // opening or reading an existing file is not caught here and goes to the caller.
            if (File.Exists(path_read_ini))
            {
                FileStream fs;
                StreamReader sr;
                fs = new FileStream(path_read_ini, FileMode.OpenOrCreate, FileAccess.Read);
                sr = new StreamReader(fs);
                sr.BaseStream.Seek(0, SeekOrigin.Begin);
                //---read some infomation in ini file for Maintenance information display---
                int read_info_flag = 0;
                // Peek returns -1 at end of stream. A file of eleven lines or fewer therefore ends
                // here and leaves Str_MSA_Function empty.
                while (sr.Peek() > -1)
                { 
                    string temp = sr.ReadLine();
                    //---Read.ini_File_Location---
                    if (read_info_flag == 7)
                    {
                        Str_MSA_Info = temp;
                    }
                    //---Display_Component---
                    else if (read_info_flag == 9)
                    {
                        Str_MSA_Component = temp;
                    }
                    //---Display_Function---
                    else if (read_info_flag == 10)
                    {
                        // Consumes the rest of the file. For lines 'A' and 'B' after the eleventh,
                        // the result is 'A#B#', which the trim below turns into 'A#B'.
                        while (sr.Peek() > -1)
                        {
                            Str_MSA_Function = Str_MSA_Function + sr.ReadLine() + "#";
                        }
                        // TrimEnd removes every trailing '#', so empty last lines drop out too:
                        // 'A', 'B', '' gives 'A#B##' and then 'A#B'.
                        Str_MSA_Function = Str_MSA_Function.TrimEnd('#');
                        // The inner loop has already reached end of stream, so break leaves the
                        // outer loop and skips the increment.
                        break;
                    }
                    read_info_flag++;
                }
                sr.Close();
                fs.Close();
                return 1;
            }
            else
            {
                MessageBox.Show(path_read_ini + "can not be loaded,\r\nplease check if it does not exist or is used by other program.", "Load Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return 0;
            }
        }

        /// <summary>
        /// 读取XML
        /// </summary>
        /// <returns></returns>
        public static int ReadXml(string name)
        {
            // Picks a reader from case-insensitive substrings of name, tested in a fixed order:
            // 'DOM', then 'Ctrl_FAWS', then 'Rx'. A name that contains more than one, such as
            // 'DOM_Rx', goes to the first match. Returns 1 after a read, and 0 when the file
            // cannot be opened or no substring matches. In the no-match case the file is never
            // opened.
            string fileName = System.IO.Path.Combine(GlobalPaths.MSAFolderFullPath, string.Format("{0}.xml", name));
            {
                if (name.IndexOf("DOM", 0, StringComparison.OrdinalIgnoreCase) != -1)
                {
                    // The reader runs only after OpenFile returned 1, because it indexes the
                    // worksheet list and sheet index that OpenFile fills.
                    if (OpenFile(fileName) == 1)
                    {
                        Read_DOM();
                        CloseFile();
                        return 1;
                    }
                    else
                    {
                        return 0;
                    }
                }
                else if (name.IndexOf("Ctrl_FAWS", 0, StringComparison.OrdinalIgnoreCase) != -1)
                {
                    if (OpenFile(fileName) == 1)
                    {
                        // Any Ctrl_FAWS name that also contains 'Lane', in any case, uses the lane
                        // reader, which also handles 'Dummy' items. Every other Ctrl_FAWS name
                        // uses Read_HM_Ctrl_FAWS.
                        if (name.IndexOf("Lane", 0, StringComparison.OrdinalIgnoreCase) != -1)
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
                    else
                    {
                        return 0;
                    }
                }
                else if (name.IndexOf("Rx", 0, StringComparison.OrdinalIgnoreCase) != -1)
                {
                    // Checked last, so 'Rx' counts only when neither 'DOM' nor 'Ctrl_FAWS'
                    // appears. The match ignores case, so any other name containing 'rx' lands
                    // here.
                    if (OpenFile(fileName) == 1)
                    {
                        Read_Rx_Control();
                        CloseFile();
                        return 1;
                    }
                    else
                    {
                        return 0;
                    }
                }
                else
                {
                    // A name with none of the three substrings returns 0 with no message, unlike
                    // an open failure.
                    return 0;
                }
            }
        }

        /// <summary>
        /// 加载选择的XML表格档案
        /// </summary>
        /// <param name="path"></param>
        public static int OpenFile(string path)
        {
            // Loads the workbook and chooses which worksheet the readers will parse. Any exception
            // while loading or querying, such as a missing file or malformed XML, shows a message
            // box and returns 0; success returns 1.
            try
            {
                //create a XML document
                xmlDoc = new XmlDocument();
                //load spreadsheet data..according to sheet and workbook
                xmlDoc.Load(path);

                // The spreadsheet namespace is bound to the prefix 'ns' only for the XPath query
                // below. The readers later walk child nodes directly and do not use it.
                XmlNamespaceManager nsmgr = new XmlNamespaceManager(xmlDoc.NameTable);
                nsmgr.AddNamespace("ns", "urn:schemas-microsoft-com:office:spreadsheet");
                xnroot = xmlDoc.DocumentElement;
                xe = (XmlElement)xnroot;
                // '//ns:Worksheet' finds Worksheet elements at any depth in document order, so
                // positions in xnl follow the sheet order in the file.
                xnl = xe.SelectNodes("//ns:Worksheet", nsmgr);
                //第一个sheet可能是GUI或者不是从0开始
                filetabindex = 0;
                // The index is reset before the scan so a value from an earlier file does not
                // carry over. The last worksheet whose name contains none of 'Sheet' (any case),
                // 'GUI' or 'DATABASE' (exact case) wins. For sheets 'GUI', 'DOM', 'Sheet1' the
                // index ends at 1; when no sheet qualifies it stays 0, the first worksheet.
                for (int iii = 0; iii < xnl.Count; iii++)
                {
                    xe_temp = (XmlElement)xnl[iii];
                    // GetAttribute matches the qualified name, so the attribute must be written
                    // with the 'ss' prefix. A missing attribute gives an empty string, and an
                    // empty name passes the filter.
                    string temp = xe_temp.GetAttribute("ss:Name");
                    if ((temp.IndexOf("Sheet", 0, StringComparison.OrdinalIgnoreCase) == -1) && (temp.IndexOf("GUI") == -1) && (temp.IndexOf("DATABASE") == -1))
                    {
                        filetabindex = iii;
                    }
                }
                nsmgr = null;
                return 1;
            }
            catch
            {
                // Every exception type is caught here, so a parse error is reported the same way
                // as a missing file.
                System.Windows.Forms.MessageBox.Show(path + "can not be loaded,\r\nplease check if it does not exist or is used by other program.", "Load Warning", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                return 0;
            }
        }
        /// <summary>
        /// 关闭文档
        /// </summary>
        public static void CloseFile()
        {
            // Drops the shared document references, so a reader called after this throws on the
            // null xnl. filetabindex and xe_temp keep their values.
            xnroot = null;
            xe = null;
            xnl = null;
            xnl1 = null;
            xmlDoc = null;
        }
        /// <summary>
        /// 读取DOM
        /// </summary>
        /// <returns></returns>
        public static void Read_DOM()
        {
            // Flattens the selected DOM sheet into comma-separated strings. Rows are read in
            // order: a 'setting' row sets the channel count from cell 4, a 'type' row is passed
            // over, and every other row is a data row. Cells are counted by position among the
            // row's child nodes, so each data row needs cells 0 to 11 written out. On a shorter
            // row the indexer gives null and the InnerText access throws.
            Int_DOM_Channel_Num = 0;
            Str_DOM_Name = "";
            Str_DOM_Attrib = "";
            Str_DOM_TH_Addr = "";
            Str_DOM_Val_Addr = "";
            Str_DOM_Dev = "";
            Str_DOM_Comm_Frame = "";

            // text_len holds this row's cell 4 and extend_data the cell 4 of the previous data
            // row. A change only updates extend_data, because both branches below append the same
            // cells.
            int text_len = 0;
            int extend_data = 0;
            string split_word = ",";


            XmlNode xn = xnl[filetabindex];
            xe = (XmlElement)xn;  
            string tempstr = xe.GetAttribute("ss:Name");
            // Item(0) is taken as the worksheet's table; the Row elements walked below are among
            // its children.
            xnl1 = xe.ChildNodes.Item(0).ChildNodes;
            foreach (XmlNode xn1 in xnl1)
            {
                // Name is the qualified name, so only Row elements written without a prefix are
                // matched.
                if (xn1.Name == "Row")
                {
                     xe = (XmlElement)xn1;
                     XmlNodeList nls = xe.ChildNodes;    
                     int tempint = 0;
                     // The first row whose first cell is missing or empty ends the sheet. This is
                     // break, not continue, so rows after a blank row are never read.
                     if ((nls[tempint] == null) || (nls[tempint].InnerText == null) || (nls[tempint].InnerText == ""))
                     {
                         break;
                     }
                     string tempstr1 = nls[tempint].InnerText.Trim().Trim();
                     if (tempstr1 == "setting")
                     {
                         // int.Parse throws a FormatException when cell 4 is not an integer.
                         Int_DOM_Channel_Num = int.Parse(nls[tempint + 4].InnerText.Trim());
                     }
                     else if (tempstr1 == "type")
                     { }
                     else
                     {
                         // Convert.ToInt32 throws on an empty or non-numeric cell 4, so every data
                         // row needs a number there.
                         text_len = Convert.ToInt32(nls[tempint + 4].InnerText.Trim());
                         if (extend_data == text_len)
                         {
                             // A name is added only if it is not already a case-insensitive
                             // entry of the names collected so far. Rows that repeat a name
                             // therefore add only a Val_Addr entry.
                             if (("," + Str_DOM_Name).IndexOf("," + nls[tempint + 1].InnerText.Trim().Trim() + "(", 0, StringComparison.OrdinalIgnoreCase) == -1)
                             {
                                 // The leading ',' limits the match to whole entries. With
                                 // 'TxVcc(V)' collected, a new name 'Vcc' searches for ',Vcc(' in
                                 // ',TxVcc(V),', finds nothing, and is added. Each new name adds
                                 // one entry to Name, Attrib, Dev and Comm_Frame and four to
                                 // TH_Addr, which keeps those lists aligned.
                                 Str_DOM_Name = Str_DOM_Name + nls[tempint + 1].InnerText.Trim().Trim() + "(" + nls[tempint + 2].InnerText.Trim().Trim() + ")" + split_word;

                                 Str_DOM_Attrib = Str_DOM_Attrib + nls[tempint + 3].InnerText.Trim() + split_word;

                                 Str_DOM_Dev = Str_DOM_Dev + nls[tempint + 10].InnerText.Trim() + split_word;//device

                                 Str_DOM_Comm_Frame = Str_DOM_Comm_Frame + nls[tempint + 11].InnerText.Trim() + split_word;

                                 Str_DOM_TH_Addr = Str_DOM_TH_Addr + nls[tempint + 5].InnerText.Trim().Trim() + split_word +
                                                                     nls[tempint + 6].InnerText.Trim().Trim() + split_word +
                                                                     nls[tempint + 7].InnerText.Trim().Trim() + split_word +
                                                                     nls[tempint + 8].InnerText.Trim().Trim() + split_word;
                             }
                             // With data rows named A, A, B, this list ends with three entries
                             // while Name has two.
                             Str_DOM_Val_Addr = Str_DOM_Val_Addr + nls[tempint + 9].InnerText.Trim().Trim() + split_word;
                         }
                         else
                         {
                             // Records the new cell-4 value. The appends that follow match those
                             // of the branch above.
                             extend_data = text_len;
                             if (("," + Str_DOM_Name).IndexOf("," + nls[tempint + 1].InnerText.Trim().Trim() + "(", 0, StringComparison.OrdinalIgnoreCase) == -1)
                             {
                                 Str_DOM_Name = Str_DOM_Name + nls[tempint + 1].InnerText.Trim().Trim() + "(" + nls[tempint + 2].InnerText.Trim().Trim() + ")" + split_word;

                                 Str_DOM_Attrib = Str_DOM_Attrib + nls[tempint + 3].InnerText.Trim() + split_word;

                                 Str_DOM_Dev = Str_DOM_Dev + nls[tempint + 10].InnerText.Trim() + split_word;//device

                                 Str_DOM_Comm_Frame = Str_DOM_Comm_Frame + nls[tempint + 11].InnerText.Trim() + split_word;

                                 Str_DOM_TH_Addr = Str_DOM_TH_Addr + nls[tempint + 5].InnerText.Trim().Trim() + split_word +
                                                                     nls[tempint + 6].InnerText.Trim().Trim() + split_word +
                                                                     nls[tempint + 7].InnerText.Trim().Trim() + split_word +
                                                                     nls[tempint + 8].InnerText.Trim().Trim() + split_word;
                             }
                             Str_DOM_Val_Addr = Str_DOM_Val_Addr + nls[tempint + 9].InnerText.Trim().Trim() + split_word;
                         }
                     }     
                }
            }
            // TrimEnd removes every trailing comma, so an empty last value disappears along with
            // its separator: 'a,b,,' becomes 'a,b', and the list is one entry short.
            Str_DOM_Name = Str_DOM_Name.TrimEnd(',');
            Str_DOM_Attrib = Str_DOM_Attrib.TrimEnd(',');
            Str_DOM_Dev = Str_DOM_Dev.TrimEnd(',');
            Str_DOM_Comm_Frame = Str_DOM_Comm_Frame.TrimEnd(',');
            Str_DOM_TH_Addr = Str_DOM_TH_Addr.TrimEnd(',');
            Str_DOM_Val_Addr = Str_DOM_Val_Addr.TrimEnd(',');
        }
        /// <summary>
        /// 读取Ctrl_FAWS
        /// </summary>
        public static void Read_HM_Ctrl_FAWS()
        {
            // Flattens a Ctrl_FAWS sheet into page-grouped strings. Each row whose cell 6 is
            // ASSERT_TITLE opens a page, and the rows after it are items of that page. Rows run
            // until the first empty first cell, and 'setting' or 'location(row,column)' rows are
            // passed over. A row whose name is 'non' is not a new item: its cells 4 to 7 are
            // appended to the previous item with ','.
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


            // ini_PageNum counts the titles seen, and text_len is the page of the last item
            // written. text_len starts at 1, so the first page's items take the same-page branch
            // and get no '#' before them.
            int ini_PageNum = 0;
            int text_len = 1;
            string next_title = "#";
            string split_word = "---";
            string split_word1 = ",";


            XmlNode xn = xnl[filetabindex];
            xe = (XmlElement)xn;  
            string tempstr = xe.GetAttribute("ss:Name");
            xnl1 = xe.ChildNodes.Item(0).ChildNodes;
            foreach (XmlNode xn1 in xnl1)
            {
                if (xn1.Name == "Row")
                {
                     xe = (XmlElement)xn1;
                     XmlNodeList nls = xe.ChildNodes;
                     int tempint = 0;
                     if (nls[tempint] == null || nls[tempint].InnerText.Trim() == "" || nls[tempint].InnerText.Trim() == null)
                     {
                         break;
                     }
                     if ((nls[tempint].InnerText.Trim() == "setting") || (nls[tempint].InnerText.Trim() == "location(row,column)"))
                     { }
                     else
                     {
                         if (nls[tempint + 6].InnerText.Trim() == "ASSERT_TITLE")
                         {
                             Str_Ctrl_FAWS_Title = Str_Ctrl_FAWS_Title + nls[tempint + 1].InnerText.Trim() + next_title;
                             ini_PageNum++;
                         }
                         else
                         {
                             // Example: title P1, item A (address 10), a 'non' row (11), item B
                             // (12), title P2, item C (20). A, the 'non' row and B take this
                             // branch, giving Name 'A---B---' and Addr '---10,11---12'. C takes
                             // the branch below, and the final trims leave Name 'A---B#C' and Addr
                             // '10,11---12#20'.
                             if (text_len == ini_PageNum)
                             {
                                 // Here Location, Num, Dev, Comm_Frame and Des_Multi depend on
                                 // cell 0, while Name depends on cell 1.
                                 if (nls[tempint].InnerText.Trim() != "non")
                                 {
                                     Str_Ctrl_FAWS_Item_Location = Str_Ctrl_FAWS_Item_Location + nls[tempint].InnerText.Trim() + split_word;
                                     Str_Ctrl_FAWS_Item_Num = Str_Ctrl_FAWS_Item_Num + nls[tempint + 8].InnerText.Trim() + split_word;
                                     Str_Ctrl_FAWS_Item_Dev = Str_Ctrl_FAWS_Item_Dev + nls[tempint + 2].InnerText.Trim() + split_word;
                                     Str_Ctrl_FAWS_Item_Comm_Frame = Str_Ctrl_FAWS_Item_Comm_Frame + nls[tempint + 3].InnerText.Trim() + split_word;
                                     Str_Ctrl_FAWS_Item_Des_Multi = Str_Ctrl_FAWS_Item_Des_Multi + nls[tempint + 9].InnerText.Trim() + split_word;
                                 }

                                 if (nls[tempint + 1].InnerText.Trim() != "non")
                                 {
                                     Str_Ctrl_FAWS_Item_Name = Str_Ctrl_FAWS_Item_Name + nls[tempint + 1].InnerText.Trim() + split_word;
                                 }

                                 if (nls[tempint + 1].InnerText.Trim() != "non")
                                 {
                                     // In these four lists the separator goes before the value,
                                     // the reverse of the lists above.
                                     Str_Ctrl_FAWS_Item_Addr = Str_Ctrl_FAWS_Item_Addr + split_word + nls[tempint + 4].InnerText.Trim();
                                     Str_Ctrl_FAWS_Item_Bit = Str_Ctrl_FAWS_Item_Bit + split_word + nls[tempint + 5].InnerText.Trim();
                                     Str_Ctrl_FAWS_Item_Type = Str_Ctrl_FAWS_Item_Type + split_word + nls[tempint + 7].InnerText.Trim();
                                     Str_Ctrl_FAWS_Item_Init_Value = Str_Ctrl_FAWS_Item_Init_Value + split_word + nls[tempint + 6].InnerText.Trim();
                                 }
                                 else
                                 {
                                     Str_Ctrl_FAWS_Item_Addr = Str_Ctrl_FAWS_Item_Addr + split_word1 + nls[tempint + 4].InnerText.Trim();
                                     Str_Ctrl_FAWS_Item_Bit = Str_Ctrl_FAWS_Item_Bit + split_word1 + nls[tempint + 5].InnerText.Trim();
                                     Str_Ctrl_FAWS_Item_Type = Str_Ctrl_FAWS_Item_Type + split_word1 + nls[tempint + 7].InnerText.Trim();
                                     Str_Ctrl_FAWS_Item_Init_Value = Str_Ctrl_FAWS_Item_Init_Value + split_word1 + nls[tempint + 6].InnerText.Trim();
                                 }
                             }
                             else
                             {
                                 // First item after a new title: the page is recorded, and each
                                 // list gets '#' before this item.
                                 text_len = ini_PageNum;
                                 if (nls[tempint].InnerText.Trim() != "non")
                                 {
                                     // TrimEnd('-') removes every trailing '-', so the three calls
                                     // act as one and the previous page's closing '---' goes
                                     // before '#' is added. TrimStart('#') drops any '#' at the
                                     // very start of the list.
                                     Str_Ctrl_FAWS_Item_Location = Str_Ctrl_FAWS_Item_Location.TrimStart('#').TrimEnd('-').TrimEnd('-').TrimEnd('-');
                                     Str_Ctrl_FAWS_Item_Location = Str_Ctrl_FAWS_Item_Location + next_title + nls[tempint].InnerText.Trim() + split_word;
                                 }

                                 // In this branch Num, Dev and Comm_Frame depend on the name cell,
                                 // not on cell 0 as in the branch above.
                                 if (nls[tempint + 1].InnerText.Trim() != "non")
                                 {
                                     Str_Ctrl_FAWS_Item_Name = Str_Ctrl_FAWS_Item_Name.TrimStart('#').TrimEnd('-').TrimEnd('-').TrimEnd('-');
                                     Str_Ctrl_FAWS_Item_Name = Str_Ctrl_FAWS_Item_Name + next_title + nls[tempint + 1].InnerText.Trim() + split_word;

                                     Str_Ctrl_FAWS_Item_Des_Multi = Str_Ctrl_FAWS_Item_Des_Multi.TrimStart('#').TrimEnd('-').TrimEnd('-').TrimEnd('-');
                                     Str_Ctrl_FAWS_Item_Des_Multi = Str_Ctrl_FAWS_Item_Des_Multi + next_title + nls[tempint + 9].InnerText.Trim() + split_word;
                                 }
                                 if (nls[tempint + 1].InnerText.Trim() != "non")
                                 {
                                     Str_Ctrl_FAWS_Item_Num = Str_Ctrl_FAWS_Item_Num.TrimStart('#').TrimEnd('-').TrimEnd('-').TrimEnd('-');
                                     Str_Ctrl_FAWS_Item_Num = Str_Ctrl_FAWS_Item_Num + next_title + nls[tempint + 8].InnerText.Trim() + split_word;

                                     Str_Ctrl_FAWS_Item_Dev = Str_Ctrl_FAWS_Item_Dev.TrimStart('#').TrimEnd('-').TrimEnd('-').TrimEnd('-');
                                     Str_Ctrl_FAWS_Item_Dev = Str_Ctrl_FAWS_Item_Dev + next_title + nls[tempint + 2].InnerText.Trim() + split_word;

                                     Str_Ctrl_FAWS_Item_Comm_Frame = Str_Ctrl_FAWS_Item_Comm_Frame.TrimStart('#').TrimEnd('-').TrimEnd('-').TrimEnd('-');
                                     Str_Ctrl_FAWS_Item_Comm_Frame = Str_Ctrl_FAWS_Item_Comm_Frame + next_title + nls[tempint + 3].InnerText.Trim() + split_word;
                                 }

                                 if (nls[tempint + 1].InnerText.Trim() != "non")
                                 {
                                     // These lists start with '---' rather than end with it, so
                                     // TrimStart strips the first separator before the '#' is
                                     // appended.
                                     Str_Ctrl_FAWS_Item_Addr = Str_Ctrl_FAWS_Item_Addr.TrimStart('#').TrimStart('-').TrimStart('-').TrimStart('-');
                                     Str_Ctrl_FAWS_Item_Addr = Str_Ctrl_FAWS_Item_Addr + next_title + nls[tempint + 4].InnerText.Trim();

                                     Str_Ctrl_FAWS_Item_Bit = Str_Ctrl_FAWS_Item_Bit.TrimStart('#').TrimStart('-').TrimStart('-').TrimStart('-');
                                     Str_Ctrl_FAWS_Item_Bit = Str_Ctrl_FAWS_Item_Bit + next_title + nls[tempint + 5].InnerText.Trim();

                                     Str_Ctrl_FAWS_Item_Type = Str_Ctrl_FAWS_Item_Type.TrimStart('#').TrimStart('-').TrimStart('-').TrimStart('-');
                                     Str_Ctrl_FAWS_Item_Type = Str_Ctrl_FAWS_Item_Type + next_title + nls[tempint + 7].InnerText.Trim();

                                     Str_Ctrl_FAWS_Item_Init_Value = Str_Ctrl_FAWS_Item_Init_Value.TrimStart('#').TrimStart('-').TrimStart('-').TrimStart('-');
                                     Str_Ctrl_FAWS_Item_Init_Value = Str_Ctrl_FAWS_Item_Init_Value + next_title + nls[tempint + 6].InnerText.Trim();
                                 }
                                 else
                                 {
                                     // A page that opens with a 'non' row gets '#---' followed by
                                     // its value.
                                     Str_Ctrl_FAWS_Item_Addr = Str_Ctrl_FAWS_Item_Addr + next_title + split_word + nls[tempint + 4].InnerText.Trim();
                                     Str_Ctrl_FAWS_Item_Bit = Str_Ctrl_FAWS_Item_Bit + next_title + split_word + nls[tempint + 5].InnerText.Trim();
                                     Str_Ctrl_FAWS_Item_Type = Str_Ctrl_FAWS_Item_Type + next_title + split_word + nls[tempint + 7].InnerText.Trim();
                                     Str_Ctrl_FAWS_Item_Init_Value = Str_Ctrl_FAWS_Item_Init_Value + next_title + split_word + nls[tempint + 6].InnerText.Trim();
                                 }
                             }
                         }
                     }
                }
            }
            // The closing trims drop the last page's trailing separator. Addr, Bit, Type and
            // Init_Value lose their leading '---' only at a page change, so a single-page sheet
            // leaves them starting with '---'. Type is trimmed only of ','.
            Str_Ctrl_FAWS_Item_Location = Str_Ctrl_FAWS_Item_Location.TrimEnd('-').TrimEnd('-').TrimEnd('-');
            Str_Ctrl_FAWS_Title = Str_Ctrl_FAWS_Title.TrimEnd('#');
            Str_Ctrl_FAWS_Item_Name = Str_Ctrl_FAWS_Item_Name.TrimEnd('-').TrimEnd('-').TrimEnd('-');
            Str_Ctrl_FAWS_Item_Des_Multi = Str_Ctrl_FAWS_Item_Des_Multi.TrimEnd('-').TrimEnd('-').TrimEnd('-');
            Str_Ctrl_FAWS_Item_Dev = Str_Ctrl_FAWS_Item_Dev.TrimEnd('-').TrimEnd('-').TrimEnd('-');
            Str_Ctrl_FAWS_Item_Comm_Frame = Str_Ctrl_FAWS_Item_Comm_Frame.TrimEnd('-').TrimEnd('-').TrimEnd('-');
            Str_Ctrl_FAWS_Item_Addr = Str_Ctrl_FAWS_Item_Addr.TrimEnd('-').TrimEnd('-').TrimEnd('-');
            Str_Ctrl_FAWS_Item_Bit = Str_Ctrl_FAWS_Item_Bit.TrimEnd('-').TrimEnd('-').TrimEnd('-');
            Str_Ctrl_FAWS_Item_Init_Value = Str_Ctrl_FAWS_Item_Init_Value.TrimEnd('-').TrimEnd('-').TrimEnd('-');
            Str_Ctrl_FAWS_Item_Type = Str_Ctrl_FAWS_Item_Type.TrimEnd(',');
            Str_Ctrl_FAWS_Item_Num = Str_Ctrl_FAWS_Item_Num.TrimEnd('-').TrimEnd('-').TrimEnd('-');
        }
        /// <summary>
        /// 读取Lane Control FAWS
        /// </summary>
        /// <returns></returns>
        public static void Read_Lane_Ctrl_FAWS()
        {
            // Same row walk and string layout as Read_HM_Ctrl_FAWS, with two differences. A
            // 'Dummy' row adds to Location, Name and the other name-aligned lists, but not to
            // Addr, Bit, Type or Init_Value. After the walk, Item_Type is rewritten so that the
            // ',' lists inside each item carry 's,' markers between groups.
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

            int ini_PageNum = 0;
            int text_len = 1;
            string next_title = "#";
            string split_word = "---";
            string split_word1 = ",";

            XmlNode xn = xnl[filetabindex];
            xe = (XmlElement)xn;
            string tempstr = xe.GetAttribute("ss:Name");
            xnl1 = xe.ChildNodes.Item(0).ChildNodes;
            foreach (XmlNode xn1 in xnl1)
            {
                if (xn1.Name == "Row")
                {
                    xe = (XmlElement)xn1;
                    XmlNodeList nls = xe.ChildNodes;
                    int tempint = 0;
                    if (nls[tempint] == null || nls[tempint].InnerText.Trim() == "" || nls[tempint].InnerText.Trim() == null)
                    {
                        break;
                    }
                    if ((nls[tempint].InnerText.Trim() == "setting") || (nls[tempint].InnerText.Trim() == "location(row,column)"))
                    { }
                    else
                    {
                        if(nls[tempint + 6].InnerText.Trim() == "ASSERT_TITLE")
                        {
                            Str_Ctrl_FAWS_Title = Str_Ctrl_FAWS_Title + nls[tempint + 1].InnerText.Trim() + next_title;
                            ini_PageNum++;
                        }
                        else
                        {
                            if (text_len == ini_PageNum)
                            {
                                if (nls[tempint].InnerText.Trim() != "non") 
                                {
                                    Str_Ctrl_FAWS_Item_Location = Str_Ctrl_FAWS_Item_Location + nls[tempint].InnerText.Trim() + split_word;
                                    Str_Ctrl_FAWS_Item_Num = Str_Ctrl_FAWS_Item_Num + nls[tempint + 8].InnerText.Trim() + split_word;
                                    Str_Ctrl_FAWS_Item_Dev = Str_Ctrl_FAWS_Item_Dev + nls[tempint + 2].InnerText.Trim() + split_word;
                                    Str_Ctrl_FAWS_Item_Comm_Frame = Str_Ctrl_FAWS_Item_Comm_Frame + nls[tempint + 3].InnerText.Trim() + split_word;
                                    Str_Ctrl_FAWS_Item_Des_Multi = Str_Ctrl_FAWS_Item_Des_Multi + nls[tempint + 9].InnerText.Trim() + split_word;
                                }
                                if (nls[tempint + 1].InnerText.Trim() != "non")
                                {
                                    Str_Ctrl_FAWS_Item_Name = Str_Ctrl_FAWS_Item_Name + nls[tempint + 1].InnerText.Trim() + split_word;
                                }
                                // 'Dummy' rows keep their Name and Num entries but add no Addr,
                                // Bit, Type or Init_Value value, so those lists can have fewer
                                // items than Name.
                                if (nls[tempint + 1].InnerText.Trim() != "Dummy")
                                {
                                    if (nls[tempint + 1].InnerText.Trim() != "non")
                                    {
                                        Str_Ctrl_FAWS_Item_Addr = Str_Ctrl_FAWS_Item_Addr + split_word + nls[tempint + 4].InnerText.Trim();
                                        Str_Ctrl_FAWS_Item_Bit = Str_Ctrl_FAWS_Item_Bit + split_word + nls[tempint + 5].InnerText.Trim();
                                        Str_Ctrl_FAWS_Item_Type = Str_Ctrl_FAWS_Item_Type + split_word + nls[tempint + 7].InnerText.Trim();
                                        Str_Ctrl_FAWS_Item_Init_Value = Str_Ctrl_FAWS_Item_Init_Value + split_word + nls[tempint + 6].InnerText.Trim();
                                    }
                                    else
                                    {
                                        Str_Ctrl_FAWS_Item_Addr = Str_Ctrl_FAWS_Item_Addr + split_word1 + nls[tempint + 4].InnerText.Trim();
                                        Str_Ctrl_FAWS_Item_Bit = Str_Ctrl_FAWS_Item_Bit + split_word1 + nls[tempint + 5].InnerText.Trim();
                                        Str_Ctrl_FAWS_Item_Type = Str_Ctrl_FAWS_Item_Type + split_word1 + nls[tempint + 7].InnerText.Trim();
                                        Str_Ctrl_FAWS_Item_Init_Value = Str_Ctrl_FAWS_Item_Init_Value + split_word1 + nls[tempint + 6].InnerText.Trim();
                                    }
                                }
                            }
                            else
                            {
                                text_len = ini_PageNum;
                                if (nls[tempint].InnerText.Trim() != "non")
                                {
                                    Str_Ctrl_FAWS_Item_Location = Str_Ctrl_FAWS_Item_Location.TrimStart('#').TrimEnd('-').TrimEnd('-').TrimEnd('-');
                                    Str_Ctrl_FAWS_Item_Location = Str_Ctrl_FAWS_Item_Location + next_title + nls[tempint].InnerText.Trim() + split_word;
                                }
                                if (nls[tempint + 1].InnerText.Trim() != "non")
                                {
                                    Str_Ctrl_FAWS_Item_Name = Str_Ctrl_FAWS_Item_Name.TrimStart('#').TrimEnd('-').TrimEnd('-').TrimEnd('-');
                                    Str_Ctrl_FAWS_Item_Name = Str_Ctrl_FAWS_Item_Name + next_title + nls[tempint + 1].InnerText.Trim() + split_word;

                                    Str_Ctrl_FAWS_Item_Des_Multi = Str_Ctrl_FAWS_Item_Des_Multi.TrimStart('#').TrimEnd('-').TrimEnd('-').TrimEnd('-');
                                    Str_Ctrl_FAWS_Item_Des_Multi = Str_Ctrl_FAWS_Item_Des_Multi + next_title + nls[tempint + 9].InnerText.Trim() + split_word;
                                }
                                if (nls[tempint + 1].InnerText.Trim() != "non")
                                {
                                    Str_Ctrl_FAWS_Item_Num = Str_Ctrl_FAWS_Item_Num.TrimStart('#').TrimEnd('-').TrimEnd('-').TrimEnd('-');
                                    Str_Ctrl_FAWS_Item_Num = Str_Ctrl_FAWS_Item_Num + next_title + nls[tempint + 8].InnerText.Trim() + split_word;

                                    Str_Ctrl_FAWS_Item_Dev = Str_Ctrl_FAWS_Item_Dev.TrimStart('#').TrimEnd('-').TrimEnd('-').TrimEnd('-');
                                    Str_Ctrl_FAWS_Item_Dev = Str_Ctrl_FAWS_Item_Dev + next_title + nls[tempint + 2].InnerText.Trim() + split_word;

                                    Str_Ctrl_FAWS_Item_Comm_Frame = Str_Ctrl_FAWS_Item_Comm_Frame.TrimStart('#').TrimEnd('-').TrimEnd('-').TrimEnd('-');
                                    Str_Ctrl_FAWS_Item_Comm_Frame = Str_Ctrl_FAWS_Item_Comm_Frame + next_title + nls[tempint + 3].InnerText.Trim() + split_word;
                                }
                                if (nls[tempint + 1].InnerText.Trim() != "Dummy")
                                {
                                    if (nls[tempint + 1].InnerText.Trim() != "non")
                                    {
                                        Str_Ctrl_FAWS_Item_Addr = Str_Ctrl_FAWS_Item_Addr.TrimStart('#').TrimStart('-').TrimStart('-').TrimStart('-');
                                        Str_Ctrl_FAWS_Item_Addr = Str_Ctrl_FAWS_Item_Addr + next_title + nls[tempint + 4].InnerText.Trim();

                                        Str_Ctrl_FAWS_Item_Bit = Str_Ctrl_FAWS_Item_Bit.TrimStart('#').TrimStart('-').TrimStart('-').TrimStart('-');
                                        Str_Ctrl_FAWS_Item_Bit = Str_Ctrl_FAWS_Item_Bit + next_title + nls[tempint + 5].InnerText.Trim();

                                        Str_Ctrl_FAWS_Item_Type = Str_Ctrl_FAWS_Item_Type.TrimStart('#').TrimStart('-').TrimStart('-').TrimStart('-');
                                        Str_Ctrl_FAWS_Item_Type = Str_Ctrl_FAWS_Item_Type + next_title + nls[tempint + 7].InnerText.Trim();

                                        Str_Ctrl_FAWS_Item_Init_Value = Str_Ctrl_FAWS_Item_Init_Value.TrimStart('#').TrimStart('-').TrimStart('-').TrimStart('-');
                                        Str_Ctrl_FAWS_Item_Init_Value = Str_Ctrl_FAWS_Item_Init_Value + next_title + nls[tempint + 6].InnerText.Trim();
                                    }
                                    else
                                    {
                                        Str_Ctrl_FAWS_Item_Addr = Str_Ctrl_FAWS_Item_Addr + next_title + split_word + nls[tempint + 4].InnerText.Trim();
                                        Str_Ctrl_FAWS_Item_Bit = Str_Ctrl_FAWS_Item_Bit + next_title + split_word + nls[tempint + 5].InnerText.Trim();
                                        Str_Ctrl_FAWS_Item_Type = Str_Ctrl_FAWS_Item_Type + next_title + split_word + nls[tempint + 7].InnerText.Trim();
                                        Str_Ctrl_FAWS_Item_Init_Value = Str_Ctrl_FAWS_Item_Init_Value + next_title + split_word + nls[tempint + 6].InnerText.Trim();
                                    }
                                }
                                else
                                {
                                    // A 'Dummy' row that opens a page still writes the '#' page
                                    // separator, so these lists keep the same number of pages as
                                    // the others.
                                    Str_Ctrl_FAWS_Item_Addr = Str_Ctrl_FAWS_Item_Addr.TrimStart('#').TrimStart('-').TrimStart('-').TrimStart('-') + next_title;
                                    Str_Ctrl_FAWS_Item_Bit = Str_Ctrl_FAWS_Item_Bit.TrimStart('#').TrimStart('-').TrimStart('-').TrimStart('-') + next_title;
                                    Str_Ctrl_FAWS_Item_Type = Str_Ctrl_FAWS_Item_Type.TrimStart('#').TrimStart('-').TrimStart('-').TrimStart('-') + next_title;
                                    Str_Ctrl_FAWS_Item_Init_Value = Str_Ctrl_FAWS_Item_Init_Value.TrimStart('#').TrimStart('-').TrimStart('-').TrimStart('-') + next_title;
                                }
                            }
                        }
                    }
                }
            }
            Str_Ctrl_FAWS_Item_Location = Str_Ctrl_FAWS_Item_Location.TrimEnd('-').TrimEnd('-').TrimEnd('-');
            Str_Ctrl_FAWS_Title = Str_Ctrl_FAWS_Title.TrimEnd('#');
            Str_Ctrl_FAWS_Item_Name = Str_Ctrl_FAWS_Item_Name.TrimEnd('-').TrimEnd('-').TrimEnd('-');
            Str_Ctrl_FAWS_Item_Des_Multi = Str_Ctrl_FAWS_Item_Des_Multi.TrimEnd('-').TrimEnd('-').TrimEnd('-');
            Str_Ctrl_FAWS_Item_Dev = Str_Ctrl_FAWS_Item_Dev.TrimEnd('-').TrimEnd('-').TrimEnd('-');
            Str_Ctrl_FAWS_Item_Comm_Frame = Str_Ctrl_FAWS_Item_Comm_Frame.TrimEnd('-').TrimEnd('-').TrimEnd('-');
            Str_Ctrl_FAWS_Item_Addr = Str_Ctrl_FAWS_Item_Addr.TrimEnd('-').TrimEnd('-').TrimEnd('-');
            Str_Ctrl_FAWS_Item_Bit = Str_Ctrl_FAWS_Item_Bit.TrimEnd('-').TrimEnd('-').TrimEnd('-');
            Str_Ctrl_FAWS_Item_Init_Value = Str_Ctrl_FAWS_Item_Init_Value.TrimEnd('-').TrimEnd('-').TrimEnd('-');
            Str_Ctrl_FAWS_Item_Type = Str_Ctrl_FAWS_Item_Type.TrimEnd(',');
            Str_Ctrl_FAWS_Item_Num = Str_Ctrl_FAWS_Item_Num.TrimEnd('-').TrimEnd('-').TrimEnd('-');

            // Type, Num and Name are split into pages on '#'. Num and Name must give at least as
            // many pages as Type, or the indexing below throws.
            string str_result = "";
            string[] arr_split = { split_word };
            string[] arr_group_type = Str_Ctrl_FAWS_Item_Type.Split('#');
            string[] arr_group_num = Str_Ctrl_FAWS_Item_Num.Split('#');
            string[] arr_group_name = Str_Ctrl_FAWS_Item_Name.Split('#');
            for (int i = 0; i < arr_group_type.Length; i++)
            {
                // Splitting on '---' with empty entries removed also drops the leading '---' left
                // on a single-page list.
                string[] arr_item_type = arr_group_type[i].Trim().Split(arr_split, StringSplitOptions.RemoveEmptyEntries);
                // Splitting with RemoveEmptyEntries skips empty segments. Counts line up with the
                // names, so a "Dummy" name's count is passed over.
                string[] arr_item_num = arr_group_num[i].Split(arr_split, StringSplitOptions.RemoveEmptyEntries);
                string[] arr_item_name = arr_group_name[i].Split(arr_split, StringSplitOptions.RemoveEmptyEntries);
                // n is the cursor passed by reference to NextItemCount. It restarts at 0 for each
                // page and carries over between the items of that page.
                int n = 0;
                for (int j = 0; j < arr_item_type.Length; j++)
                {
                    string[] arr_type = arr_item_type[j].Split(',');           
                    // The group size must be nonzero, because k % 0 throws a
                    // DivideByZeroException.
                    int int_group_size = Cls_Utility.NextItemCount(arr_item_name, arr_item_num, ref n);
                    string str_marked = "";
                    for (int k = 0; k < arr_type.Length; k++)
                    {
                        // Every value whose position is a multiple of the group size gets 's,'
                        // before it. Example with group size 2 and 'a,b,c,d': 's,a,' becomes 'a,',
                        // then 'a,b,', 'a,b,s,c,', 'a,b,s,c,d,', and the trim gives 'a,b,s,c,d'.
                        if (k % int_group_size == 0)
                        {
                            str_marked = str_marked + "s," + arr_type[k] + ",";
                        }
                        else
                        {
                            str_marked = str_marked + arr_type[k] + ",";
                        }
                        // k 0 always takes the marked branch, so Substring(2) always removes
                        // exactly the first 's,' and leaves the first group unmarked.
                        if (k == 0) str_marked = str_marked.Substring(2);
                    }
                    // Each item is followed by '---' and each page by '#'. Only the final '#' is
                    // trimmed, so every page in the result ends in '---'.
                    str_result = str_result + str_marked.TrimEnd(',') + "---";
                }
                str_result = str_result + "#";
            }
            Str_Ctrl_FAWS_Item_Type = str_result.TrimEnd('#');
        }
        /// <summary>
        /// 读取Rx Control
        /// </summary>
        /// <returns></returns>
        public static void Read_Rx_Control()
        {
            // Flattens the Rx Control sheet as Read_DOM does, with a different cell layout. Cell 1
            // is the name and cell 2 the number compared between rows. Cells 3 to 10 give Addr,
            // DataFormat, DataLength, MSB, LSB, Dev, Comm_Frame and Delay, one entry per data row,
            // so each data row needs cells 0 to 10 written out.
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

            int text_len = 0;
            int extend_data = 0;
            string split_word = ",";


            XmlNode xn = xnl[filetabindex];
            xe = (XmlElement)xn;
            string tempstr = xe.GetAttribute("ss:Name");
            xnl1 = xe.ChildNodes.Item(0).ChildNodes;
            foreach (XmlNode xn1 in xnl1)
            {
                if (xn1.Name == "Row")
                {
                    xe = (XmlElement)xn1;
                    XmlNodeList nls = xe.ChildNodes;
                    int tempint = 0;
                    // As in Read_DOM, the first row with an empty first cell ends the walk.
                    if ((nls[tempint] == null) || (nls[tempint].InnerText == null) || (nls[tempint].InnerText == ""))
                    {
                        break;
                    }
                    string tempstr1 = nls[tempint].InnerText.Trim().Trim();
                    if (tempstr1 == "setting")
                    {
                        Int_Rx_Control_Channel_Num = int.Parse(nls[tempint + 4].InnerText.Trim());
                    }
                    else if (tempstr1 == "type")
                    { }
                    else 
                    {
                        // Convert.ToInt32 throws on an empty or non-numeric cell 2.
                        text_len = Convert.ToInt32(nls[tempint + 2].InnerText.Trim());
                        if (extend_data == text_len)
                        {
                            // A name is skipped when it is already an entry of the collected
                            // names. Every other list still gets one entry per row, so Name can be
                            // shorter than Addr.
                            if (("," + Str_Rx_Control_Name).IndexOf("," + nls[tempint + 1].InnerText.Trim().Trim() + ",", 0, StringComparison.OrdinalIgnoreCase) == -1)
                            {
                                // The whole entry ',name,' is matched, so 'Rx1' is not taken as a
                                // repeat of 'Rx10'.
                                Str_Rx_Control_Name = Str_Rx_Control_Name + nls[tempint + 1].InnerText.Trim().Trim() + split_word;
                            }
                            Str_Rx_Control_Addr = Str_Rx_Control_Addr + nls[tempint + 3].InnerText.Trim().Trim() + split_word;
                            Str_Rx_Control_DataFormat = Str_Rx_Control_DataFormat + nls[tempint + 4].InnerText.Trim().Trim() + split_word;
                            Str_Rx_Control_DataLength = Str_Rx_Control_DataLength + nls[tempint + 5].InnerText.Trim().Trim() + split_word;
                            Str_Rx_Control_MSB = Str_Rx_Control_MSB + nls[tempint + 6].InnerText.Trim().Trim() + split_word;
                            Str_Rx_Control_LSB = Str_Rx_Control_LSB + nls[tempint + 7].InnerText.Trim() + split_word;
                            Str_Rx_Control_Dev = Str_Rx_Control_Dev + nls[tempint + 8].InnerText.Trim() + split_word;
                            Str_Rx_Control_Comm_Frame = Str_Rx_Control_Comm_Frame + nls[tempint + 9].InnerText.Trim() + split_word;
                            Str_Rx_Control_Delay = Str_Rx_Control_Delay + nls[tempint + 10].InnerText.Trim() + split_word;
                        }
                        else
                        {
                            extend_data = text_len;
                            // This check calls IndexOf without a StringComparison, so it compares
                            // case-sensitively under the current culture, unlike the check in the
                            // branch above.
                            if(("," + Str_Rx_Control_Name).IndexOf("," + nls[tempint + 1].InnerText.Trim().Trim() + ",") == -1)
                            {
                                Str_Rx_Control_Name = Str_Rx_Control_Name + nls[tempint + 1].InnerText.Trim().Trim() + split_word;
                            }
                            Str_Rx_Control_Addr = Str_Rx_Control_Addr + nls[tempint + 3].InnerText.Trim().Trim() + split_word;
                            Str_Rx_Control_DataFormat = Str_Rx_Control_DataFormat + nls[tempint + 4].InnerText.Trim().Trim() + split_word;
                            Str_Rx_Control_DataLength = Str_Rx_Control_DataLength + nls[tempint + 5].InnerText.Trim().Trim() + split_word;
                            Str_Rx_Control_MSB = Str_Rx_Control_MSB + nls[tempint + 6].InnerText.Trim().Trim() + split_word;
                            Str_Rx_Control_LSB = Str_Rx_Control_LSB + nls[tempint + 7].InnerText.Trim() + split_word;
                            Str_Rx_Control_Dev = Str_Rx_Control_Dev + nls[tempint + 8].InnerText.Trim() + split_word;
                            Str_Rx_Control_Comm_Frame = Str_Rx_Control_Comm_Frame + nls[tempint + 9].InnerText.Trim() + split_word;
                            Str_Rx_Control_Delay = Str_Rx_Control_Delay + nls[tempint + 10].InnerText.Trim() + split_word;
                        }
                    }
                }
            }
            // As in Read_DOM, TrimEnd drops every trailing comma, including the one after an empty
            // last value.
            Str_Rx_Control_Name = Str_Rx_Control_Name.TrimEnd(',');
            Str_Rx_Control_Addr = Str_Rx_Control_Addr.TrimEnd(',');
            Str_Rx_Control_DataFormat = Str_Rx_Control_DataFormat.TrimEnd(',');
            Str_Rx_Control_DataLength = Str_Rx_Control_DataLength.TrimEnd(',');
            Str_Rx_Control_MSB = Str_Rx_Control_MSB.TrimEnd(',');
            Str_Rx_Control_LSB = Str_Rx_Control_LSB.TrimEnd(',');
            Str_Rx_Control_Dev = Str_Rx_Control_Dev.TrimEnd(',');
            Str_Rx_Control_Comm_Frame = Str_Rx_Control_Comm_Frame.TrimEnd(',');
            Str_Rx_Control_Delay = Str_Rx_Control_Delay.TrimEnd(',');
        }
    }
}
