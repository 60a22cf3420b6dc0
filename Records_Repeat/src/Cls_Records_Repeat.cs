/*
 * Keeps one XML Spreadsheet 2003 workbook open in static fields and reads and writes recorded
 * command rows on its Command_Records worksheet. OpenFile must run first: it loads the file, finds
 * that sheet or appends and saves an empty one, and stores its position in int_tab_index.
 * WriteDownCommand appends a "#" title row and an "&" command row in memory only, and ReadCommand
 * reads such pairs back into StrArr_Title and StrArr_Command. WriteDownRepeatData fills the status
 * and data cells of every second row and saves. Close saves and drops the document.
 */
using System;
using System.Xml;
using System.IO;
using System.Windows.Forms;

namespace Records_Repeat
{
    class Cls_Records_Repeat
    {
        //用於操作Records錄製功能，記錄命令、狀態、描述
        private static XmlDocument XmlDoc_File;
        /// <summary>
        /// Reused as a scratch pointer by each method that touches the workbook, so its value after
        /// one call means nothing to the next.
        /// </summary>
        private static XmlElement XmlEle;
        /// <summary>
        /// All Worksheet elements in document order, selected when the file is opened;
        /// int_tab_index indexes into this list.
        /// </summary>
        private static XmlNodeList XmlNL_WorkSheet;

        //記錄在Excel檔案中的工作表，位子——Cls_Records_Repeat.StrArr_Title是到Record/ Cls_Records_Repeat.StrArr_Command是到Record
        public static string[] StrArr_Title;
        /// <summary>
        /// Filled only by ReadCommand, with one comma-joined string per row in file order, paired
        /// by index with StrArr_Title.
        /// </summary>
        public static string[] StrArr_Command;

        //目前開啟的工作表位子
        private static int int_tab_index = 0;

        public Cls_Records_Repeat()
        {
        }

        /// <summary>
        /// 開啟存放記錄的Excel檔案，並檢查是否有遺失的工作表
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public static int OpenFile(string path)
        {
            try
            {
                XmlDoc_File = new XmlDocument();
                // A null XmlResolver makes Load skip fetching any external DTD or entity the file
                // refers to.
                XmlDoc_File.XmlResolver = null;
                XmlDoc_File.Load(path);

                XmlNamespaceManager XmlNSMgr_nsManager = new XmlNamespaceManager(XmlDoc_File.NameTable);
                // The spreadsheet namespace needs a prefix for XPath, since //Worksheet alone
                // would match only elements in no namespace.
                XmlNSMgr_nsManager.AddNamespace("ns", "urn:schemas-microsoft-com:office:spreadsheet");

                XmlEle = XmlDoc_File.DocumentElement;
                XmlNL_WorkSheet = XmlEle.SelectNodes("//ns:Worksheet", XmlNSMgr_nsManager);

                bool bl_tabTemp = false;
                for (int i = 0; i < XmlNL_WorkSheet.Count; i++)
                {
                    XmlEle = (XmlElement)XmlNL_WorkSheet[i];
                    // GetAttribute with one argument matches the qualified name, so this looks for
                    // the literal ss prefix; the first sheet so named wins.
                    string Attri_Name = XmlEle.GetAttribute("ss:Name");
                    if (Attri_Name == "Command_Records")
                    {
                        int_tab_index = i;
                        bl_tabTemp = true;
                        break;
                    }
                }

                // The missing sheet is built as Worksheet, Table and one empty Row, with
                // ExpandedColumnCount and ExpandedRowCount both 1. WriteDownCommand later reads
                // those two attributes by position and treats a row count of 1 as this placeholder
                // row.
                if (!bl_tabTemp)
                {
                    XmlEle = XmlDoc_File.DocumentElement;
                    XmlElement XE_tab = XmlDoc_File.CreateElement("Worksheet", "urn:schemas-microsoft-com:office:spreadsheet");
                    XE_tab.SetAttribute("Name", "urn:schemas-microsoft-com:office:spreadsheet", "Command_Records");
                    XE_tab.SetAttribute("xmlns", "urn:schemas-microsoft-com:office:spreadsheet");
                    XmlElement XE_rowTable = XmlDoc_File.CreateElement("Table", "urn:schemas-microsoft-com:office:spreadsheet");
                    XE_rowTable.SetAttribute("ExpandedColumnCount", "urn:schemas-microsoft-com:office:spreadsheet", "1");
                    XE_rowTable.SetAttribute("ExpandedRowCount", "urn:schemas-microsoft-com:office:spreadsheet", "1");
                    XE_rowTable.SetAttribute("FullColumns", "urn:schemas-microsoft-com:office:excel", "1");
                    XE_rowTable.SetAttribute("FullRows", "urn:schemas-microsoft-com:office:excel", "1");
                    XE_rowTable.SetAttribute("DefaultRowHeight", "urn:schemas-microsoft-com:office:spreadsheet", "15");
                    XmlElement XE_row = XmlDoc_File.CreateElement("Row", "urn:schemas-microsoft-com:office:spreadsheet");
                    XE_row.SetAttribute("AutoFitHeight", "urn:schemas-microsoft-com:office:spreadsheet", "0");
                    XE_row.SetAttribute("xmlns", "urn:schemas-microsoft-com:office:spreadsheet");
                    XE_rowTable.AppendChild(XE_row);
                    XE_tab.AppendChild(XE_rowTable);
                    XmlEle.AppendChild(XE_tab);
                    // The file is saved and reloaded, and the sheet list is reselected from the
                    // stored file. The new sheet was appended as the root's last child, so it is
                    // the last Worksheet and its index is Count - 1.
                    XmlDoc_File.Save(path);
                    XmlDoc_File = null;

                    XmlDoc_File = new XmlDocument();
                    XmlDoc_File.XmlResolver = null;
                    XmlDoc_File.Load(path);

                    XmlNSMgr_nsManager = new XmlNamespaceManager(XmlDoc_File.NameTable);
                    XmlNSMgr_nsManager.AddNamespace("ns", "urn:schemas-microsoft-com:office:spreadsheet");

                    XmlEle = XmlDoc_File.DocumentElement;
                    XmlNL_WorkSheet = XmlEle.SelectNodes("//ns:Worksheet", XmlNSMgr_nsManager);
                    int_tab_index = XmlNL_WorkSheet.Count - 1;
                }
                XmlNSMgr_nsManager = null;
                return 1;
            }
            catch (Exception ex)
            {
                // Any load or save error shows a message and returns 0; 1 means the sheet is
                // located and ready.
                MessageBox.Show("Open Failed!\r\n" + ex.Message, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return 0;
            }
        }

        /// <summary>
        /// 將命令與結果寫到開啟的Excel檔案中
        /// </summary>
        /// <param name="path"></param>
        /// <param name="title"></param>
        /// <param name="info"></param>
        /// <returns></returns>
        public static int WriteDownCommand(string path, string[] title, string[] info)
        {
            try
            {
                // Attributes[0] and [1] are read by position as the column and row counts, which
                // relies on the order OpenFile writes them in.
                XmlEle = (XmlElement)XmlNL_WorkSheet[int_tab_index];
                XmlNode XN_table = XmlEle.ChildNodes[0];
                int myCol = System.Convert.ToInt32(XN_table.Attributes[0].Value.ToString());
                int myRow = System.Convert.ToInt32(XN_table.Attributes[1].Value.ToString());
                //列動態增加
                if (myCol < (title.Length + 1))
                {
                    // One extra column holds the # or & marker, e.g. 16 titles need 17 columns.
                    // The count only grows and never shrinks.
                    myCol = title.Length + 1;
                }
                //行動態增加
                if (myRow == 1)
                {
                    // A row count of exactly 1 is taken as OpenFile's placeholder row, which is
                    // removed so the sheet starts at 0 rows. From then on each call adds two rows:
                    // 1 becomes 2, then 4.
                    myRow = 0;
                    XmlElement XE_row_del = (XmlElement)XN_table.ChildNodes[0];
                    XN_table.RemoveChild(XE_row_del);
                }
                // The title row is a marker cell # followed by one String cell per trimmed title.
                XmlElement XE_row = XmlDoc_File.CreateElement("Row", "urn:schemas-microsoft-com:office:spreadsheet");
                XE_row.SetAttribute("AutoFitHeight", "urn:schemas-microsoft-com:office:spreadsheet", "0");
                XE_row.SetAttribute("xmlns", "urn:schemas-microsoft-com:office:spreadsheet");
                XmlElement XE_cell = XmlDoc_File.CreateElement("Cell", "urn:schemas-microsoft-com:office:spreadsheet");
                XmlElement XE_data = XmlDoc_File.CreateElement("Data", "urn:schemas-microsoft-com:office:spreadsheet");
                XE_data.SetAttribute("Type", "urn:schemas-microsoft-com:office:spreadsheet", "String");
                XE_data.InnerText = "#";
                XE_cell.AppendChild(XE_data);
                XE_row.AppendChild(XE_cell);
                for (int i = 0; i < title.Length; i++)
                {
                    XE_cell = XmlDoc_File.CreateElement("Cell", "urn:schemas-microsoft-com:office:spreadsheet");
                    XE_data = XmlDoc_File.CreateElement("Data", "urn:schemas-microsoft-com:office:spreadsheet");
                    XE_data.SetAttribute("Type", "urn:schemas-microsoft-com:office:spreadsheet", "String");
                    XE_data.InnerText = title[i].Trim();
                    XE_cell.AppendChild(XE_data);
                    XE_row.AppendChild(XE_cell);
                }
                XN_table.AppendChild(XE_row);
                myRow += 1;

                // The command row is a marker & followed by one String cell per trimmed info
                // value, so cell i+1 holds info[i], which WriteDownRepeatData relies on.
                XE_row = XmlDoc_File.CreateElement("Row", "urn:schemas-microsoft-com:office:spreadsheet");
                XE_row.SetAttribute("AutoFitHeight", "urn:schemas-microsoft-com:office:spreadsheet", "0");
                XE_row.SetAttribute("xmlns", "urn:schemas-microsoft-com:office:spreadsheet");
                XE_cell = XmlDoc_File.CreateElement("Cell", "urn:schemas-microsoft-com:office:spreadsheet");
                XE_data = XmlDoc_File.CreateElement("Data", "urn:schemas-microsoft-com:office:spreadsheet");
                XE_data.SetAttribute("Type", "urn:schemas-microsoft-com:office:spreadsheet", "String");
                XE_data.InnerText = "&";
                XE_cell.AppendChild(XE_data);
                XE_row.AppendChild(XE_cell);
                for (int i = 0; i < info.Length; i++)
                {
                    XE_cell = XmlDoc_File.CreateElement("Cell", "urn:schemas-microsoft-com:office:spreadsheet");
                    XE_data = XmlDoc_File.CreateElement("Data", "urn:schemas-microsoft-com:office:spreadsheet");
                    XE_data.SetAttribute("Type", "urn:schemas-microsoft-com:office:spreadsheet", "String");
                    XE_data.InnerText = info[i].Trim();
                    XE_cell.AppendChild(XE_data);
                    XE_row.AppendChild(XE_cell);
                }
                XN_table.AppendChild(XE_row);
                myRow += 1;
                // Stores the updated counts back on the Table. Nothing is saved here; the rows
                // reach disk only through WriteDownRepeatData or Close.
                XmlEle.ChildNodes[0].Attributes[0].Value = myCol.ToString();
                XmlEle.ChildNodes[0].Attributes[1].Value = myRow.ToString();
                return 1;
            }
            catch (Exception ex)
            {
                MessageBox.Show("Write Failed!\r\n" + ex.Message, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return 0;
            }
        }

        /// <summary>
        /// 將取得的Repeat值寫到開啟的Excel檔案中
        /// </summary>
        /// <param name="path"></param>
        /// <param name="status"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        public static int WriteDownRepeatData(string path, string[] status, string[] data)
        {
            XmlNode XN_Node;
            XmlNodeList XNL_List;
            int int_rowCount;
            int int_rowID;
            XmlNodeList XN_List;
            XmlElement XE_Ele;

            try
            {
                XmlEle = (XmlElement)XmlNL_WorkSheet[int_tab_index];
                XN_Node = XmlEle.ChildNodes[0];
                XNL_List = XN_Node.ChildNodes;

                int_rowCount = Convert.ToInt32(XN_Node.Attributes[1].Value.ToString());

                // An odd row count means the title and command rows do not pair up, so nothing is
                // written.
                if ((int_rowCount % 2) == 0)
                {
                    int_rowID = 0;
                    foreach (XmlNode node in XNL_List)
                    {
                        if (node.Name == "Row")
                        {
                            XmlEle = (XmlElement)node;
                            XN_List = XmlEle.ChildNodes;
                            // Rows are counted from 0 among Row children only, so odd counts are
                            // the & command rows and int_rowID / 2 is the pair number; e.g. row 3
                            // is pair 1. Cell 0 is the marker, so cell 2 holds info[1]
                            // (Repeat_Status) and cell 4 holds info[3] (Repeat_Data).
                            if ((int_rowID % 2) == 1)
                            {
                                // status and data need one entry per pair. A shorter array throws
                                // IndexOutOfRangeException, which the catch reports, and earlier
                                // pairs stay changed in memory but unsaved.
                                XE_Ele = (XmlElement)XN_List[2];
                                XE_Ele.FirstChild.InnerText = status[int_rowID / 2].Trim();
                                XE_Ele = (XmlElement)XN_List[4];
                                XE_Ele.FirstChild.InnerText = data[int_rowID / 2].Trim();
                            }
                            int_rowID += 1;
                        }
                    }
                    // The save happens only after every pair has been filled.
                    XmlDoc_File.Save(path);
                    return 1;
                }
                else
                {
                    MessageBox.Show("Row Counts Wrong\r\nPlease Check the File you select! ", "File format Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return 0;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Write Failed!\r\n" + ex.Message, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return 0;
            }
        }

        /// <summary>
        /// 從開啟的Excel檔案中讀取記錄的命令：每個"#"列是標題，其後的"&amp;"列是命令
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public static int ReadCommand(string path)
        {
            try
            {
                XmlEle = (XmlElement)XmlNL_WorkSheet[int_tab_index];
                System.Collections.Generic.List<string> title = new System.Collections.Generic.List<string>();
                System.Collections.Generic.List<string> command = new System.Collections.Generic.List<string>();
                // Only Row children with at least one cell are read, and rows whose first cell is
                // neither # nor & are skipped.
                foreach (XmlNode node in XmlEle.ChildNodes[0].ChildNodes)
                {
                    if (node.Name == "Row" && node.ChildNodes.Count > 0)
                    {
                        // Cell 0 is the "#" or "&" marker; the other cells are joined with ','
                        // as the ConfigUI_* builders wrote them.
                        string str_row = "";
                        for (int i = 1; i < node.ChildNodes.Count; i++)
                        {
                            str_row += node.ChildNodes[i].InnerText.Trim() + ",";
                        }
                        str_row = str_row.TrimEnd(',');
                        if (node.ChildNodes[0].InnerText.Trim() == "#")
                        {
                            title.Add(str_row);
                        }
                        else if (node.ChildNodes[0].InnerText.Trim() == "&")
                        {
                            command.Add(str_row);
                        }
                    }
                }

                // Each title row needs a command row. On a mismatch, StrArr_Title and
                // StrArr_Command keep their previous contents.
                if (title.Count != command.Count)
                {
                    MessageBox.Show("Row Counts Wrong\r\nPlease Check the File you select! ", "File format Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return 0;
                }
                StrArr_Title = title.ToArray();
                StrArr_Command = command.ToArray();
                return 1;
            }
            catch (Exception ex)
            {
                MessageBox.Show("Read Failed!\r\n" + ex.Message, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return 0;
            }
        }

        /// <summary>
        /// Saves the in-memory workbook, including rows added by WriteDownCommand, and drops it, so
        /// OpenFile must run again before any other call. Does nothing when no file is open.
        /// </summary>
        public static void Close(string path)
        {
            if (XmlDoc_File != null)
            {
                XmlDoc_File.Save(path);
                XmlDoc_File = null;
            }
        }
    }
}
