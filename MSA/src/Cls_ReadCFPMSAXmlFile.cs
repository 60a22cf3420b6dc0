/*
 * Reads configuration for the MSA screens from a line-based ini text file and from spreadsheet XML
 * workbooks, and publishes the results as public static strings and ints that other code reads
 * after a call. ReadXml picks a parser from substrings of the file name. OpenFile loads the
 * workbook into private static fields and chooses which worksheet to read, each Read_ method walks
 * that worksheet's rows and rebuilds its own output fields, and CloseFile drops the document.
 * Because the parse state is static and shared, these calls must run in that order and one at a
 * time. Lists are packed into delimited strings: commas in the DOM lists, and '#' between groups
 * and "---" between items in the control lists.
 */
using System;
using System.IO;
using System.Windows.Forms;

using System.Xml;

using Utility;

namespace MSA
{
   /// <summary>
   /// All members are static, so there is one set of results per process; a second read of the same
   /// kind overwrites the fields the first one filled.
   /// </summary>
   internal static class Cls_ReadCFPMSAXmlFile
    {
        /// <summary>
        /// Parse state shared by OpenFile, the Read_ methods and CloseFile: OpenFile sets xnl to
        /// the workbook's Worksheet elements and uses xe_temp while checking them, and each reader
        /// sets xnl1 to the rows of the chosen sheet.
        /// </summary>
        private static XmlDocument xmlDoc;
        /// <summary>
        /// Used as scratch: it holds the root in OpenFile, then the chosen worksheet, then each row
        /// in turn inside the readers.
        /// </summary>
        private static XmlElement xe;
        private static XmlElement xe_temp;
        private static XmlNode xnroot;
        private static XmlNodeList xnl;
        private static XmlNodeList xnl1;
        /// <summary>
        /// Filled by Read_DOM: the channel count and comma-separated lists, where each Name entry
        /// has the form "text1(text2)" built from columns 1 and 2 of a row.
        /// </summary>
        public static int Int_DOM_Channel_Num;
        public static string Str_DOM_Name;
        public static string Str_DOM_Attrib;
        public static string Str_DOM_TH_Addr;
        public static string Str_DOM_Val_Addr;
        public static string Str_DOM_Dev;
        public static string Str_DOM_Comm_Frame;
        /// <summary>
        /// Filled by Read_HM_Ctrl_FAWS or Read_Lane_Ctrl_FAWS; consumers split them first by '#'
        /// into the groups opened by ASSERT_TITLE rows and then by "---" into the items of each
        /// group.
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
        /// Filled by Read_PRBS.
        /// </summary>
        public static int Int_PRBS_Lane;
        public static string Str_Pattern;
        public static string Str_EN;
        public static string Str_ERRC;
        public static string Str_BitCount;
        /// <summary>
        /// Filled by Read_MSA_Config_ini from fixed line positions in the ini file.
        /// </summary>
        public static string Str_MSA_Info = "";
        public static string Str_MSA_Component = "";
        public static string Str_MSA_Function = "";

      

        /// <summary>
        /// Returns 1 when the file exists and was read, and 0 after an error box when it does not.
        /// The three outputs are cleared first, so a file shorter than the expected positions
        /// leaves the missing values empty and still returns 1.
        /// </summary>
        public static int Read_MSA_Config_ini()
        {
            Str_MSA_Info = "";
            Str_MSA_Component = "";
            Str_MSA_Function = "";

            // The path comes from the shared GlobalPaths settings, so this reads whatever file
            // those settings name at call time.
            String filePath = Utility.GlobalPaths.MSAIniFileFullPath;            
            if (File.Exists(filePath))
            {
                FileStream _Stream = new FileStream(filePath, FileMode.OpenOrCreate, FileAccess.Read);
                StreamReader sr = new StreamReader(_Stream);
                sr.BaseStream.Seek(0, SeekOrigin.Begin);
                // i counts lines from zero: index 7, the eighth line, becomes Str_MSA_Info and
                // index 9 becomes Str_MSA_Component; index 8 is read and ignored.
                int i = 0;
                while (sr.Peek() > -1)
                {
                    string str = sr.ReadLine();
                    if (i == 7)
                    {
                        Str_MSA_Info = str;                        
                    }
                    if (i == 9)
                    {
                        Str_MSA_Component = str;
                    }
                    // At index 10 the line already in str is not stored. The inner loop then
                    // consumes every remaining line from index 11 on and joins them with '#', and
                    // break ends the outer loop because the reader is at the end of the file.
                    // Example: remaining lines "A" and "B" give "A#B".
                    if (i == 10)
                    {
                        while (sr.Peek() > -1)
                        {
                            Str_MSA_Function = Str_MSA_Function + sr.ReadLine() + "#";                            
                        }
                        // TrimEnd removes every trailing '#', so blank final lines add nothing:
                        // "A", "B", "" build "A#B#", which becomes "A#B". With no lines after
                        // index 10 the result stays empty.
                        Str_MSA_Function = Str_MSA_Function.TrimEnd('#');
                        break;
                    }                    
                    i++;
                }
                // Closing the reader also closes the FileStream under it.
                sr.Close();
                return 1;
            }
            else
            {
                MessageBox.Show(filePath + "can not be loaded,\r\nplease check if it does not exist or is used by other program.", "Load Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return 0;
            }
        }

        /// <summary>
        /// Builds the path as MSAFolderFullPath plus name + ".xml" and returns 1 only when the file
        /// loaded and a reader ran. The substring tests run in this order and are case-sensitive,
        /// so a name that contains both "DOM" and "PRBS" is read as DOM. A name that matches none
        /// of them returns 0 without a message, while a load failure returns 0 after OpenFile's
        /// warning box.
        /// </summary>
        public static int ReadXml(string name)
        {
            string path = Path.Combine(Utility.GlobalPaths.MSAFolderFullPath, String.Format("{0}.xml",name));
            if (name.IndexOf("DOM") != -1)
            {
                if (OpenFile(path) == 1)
                {
                    Read_DOM();
                    // CloseFile runs after the reader returns, so the reader works on the document
                    // that OpenFile has just loaded.
                    CloseFile();
                    return 1;
                }
                else
                {
                    return 0;
                }
            }
            else if (name.IndexOf("Ctrl_FAWS") != -1)
            {
                if (OpenFile(path) == 1)
                {
                    // Names that contain "Lane" or "Host" use the reader that handles "Dummy" rows
                    // and rebuilds the type list; every other Ctrl_FAWS name uses
                    // Read_HM_Ctrl_FAWS.
                    if (name.IndexOf("Lane") != -1 || name.IndexOf("Host")!=-1)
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
            else if (name.IndexOf("PRBS") != -1)
            {
                if (OpenFile(path) == 1)
                {
                    Read_PRBS();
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
                return 0;
            }
        }

        /// <summary>
        /// Index into xnl of the worksheet the Read_ methods parse; it stays 0 when no sheet
        /// qualifies.
        /// </summary>
        private static int filetabindex = 0;
        /// <summary>
        /// Loads the workbook into the static fields for the Read_ methods and returns 1; any
        /// exception during loading or selection returns 0 after a warning box. The caller must
        /// call CloseFile afterwards to release the document.
        /// </summary>
        public static int OpenFile(String path)
        {
            try
            {
                xmlDoc = new XmlDocument();
                // With no resolver set, Load does not fetch external resources that the file
                // references, such as a DTD.
                xmlDoc.XmlResolver = null;
                xmlDoc.Load(path);
                // The XPath prefix "ns" is bound to the spreadsheet namespace, so "//ns:Worksheet"
                // matches Worksheet elements at any depth, and only those in that namespace.
                XmlNamespaceManager ns = new XmlNamespaceManager(xmlDoc.NameTable);
                ns.AddNamespace("ns", "urn:schemas-microsoft-com:office:spreadsheet");

                xnroot = xmlDoc.DocumentElement;
                xe = (XmlElement)xnroot;
                xnl = xe.SelectNodes("//ns:Worksheet", ns);

                // Reset on every load so that the previous workbook's choice does not carry over.
                filetabindex = 0;
                // Picks the last worksheet whose ss:Name contains none of "Sheet", "GUI" or
                // "DATABASE", with a case-sensitive match. Example: sheets "Sheet1", "DOM_A",
                // "GUI", "DOM_B" give index 3, while a workbook with only "Sheet1" and "GUI"
                // leaves index 0.
                for (int i = 0; i < xnl.Count; i++)
                {
                    xe_temp = (XmlElement)(xnl[i]);
                    // GetAttribute matches on the qualified name "ss:Name", so the file must use
                    // the ss prefix for this attribute; otherwise the name comes back empty and
                    // the sheet qualifies.
                    string name = xe_temp.GetAttribute("ss:Name");
                    if ((name.IndexOf("Sheet") == -1) && (name.IndexOf("GUI") == -1) && (name.IndexOf("DATABASE") == -1))
                    {
                        filetabindex = i;
                    }
                }

                ns = null;
                return 1;
            }
            catch
            {
                MessageBox.Show(path + "can not be loaded,\r\nplease check if it does not exist or is used by other program.", "Load Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return 0;
            }
        }

        /// <summary>
        /// Releases the document and the node lists; xe_temp and filetabindex keep their values
        /// until the next OpenFile.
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
        /// Fills the Str_DOM_ lists from the chosen sheet's rows. Cells are taken by their position
        /// among a row's children, so each data row must write out all twelve cells (indexes 0 to
        /// 11); a row that leaves cells out would shift every later column. The loop stops at the
        /// first row whose first cell is missing or empty, so rows after such a gap are ignored.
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
            int temppages = 0;
            int temppages1 = 0;
            string NewLine = ",";
            XmlNode xnf;
            // Requires a successful OpenFile and at least one worksheet. The sheet's first child
            // is taken as its table, and that table's children as the rows.
            xnf = xnl[filetabindex];
            xe = (XmlElement)xnf;
            string filename = xe.GetAttribute("ss:Name");
            xnl1 = xe.ChildNodes[0].ChildNodes;
            foreach (XmlNode xn1 in xnl1)
            {
                // Only Row elements are handled; the table's other children are skipped.
                if (xn1.Name == "Row")
                {
                    xe = (XmlElement)xn1;
                    XmlNodeList xnl2 = xe.ChildNodes;
                    int i = 0;
                    if (null == xnl2[i] || null == xnl2[i].InnerText || "" == xnl2[i].InnerText)
                    {                         
                        break;
                    }                    
                    else
                    {
                        string temp = xnl2[i].InnerText.Trim().Trim();
                        // A "setting" row supplies the channel count from column 4 through
                        // Int32.Parse, which throws on text that is not an integer. A "type" row
                        // is a header row and adds nothing.
                        if (temp == "setting")
                        {
                            Int_DOM_Channel_Num = Int32.Parse(xnl2[i + 4].InnerText.Trim());
                        }
                        else if(temp == "type")
                        {
                        }                                                                                                                                      
                        else
                        {                                                        
                            // Column 4 holds a page number, and Convert.ToInt32 throws on text
                            // that is not a number. Both branches below append the same fields;
                            // the else branch only records the new page number in temppages1, so
                            // the lists come out in row order either way.
                            temppages = Convert.ToInt32(xnl2[i + 4].InnerText.Trim());
                            if (temppages1 == temppages)
                            {
                                // The name test is a case-insensitive match on whole entries of the
                                // list. A repeated name adds no name, attribute, device, frame or
                                // thresholds.
                                if (("," + Str_DOM_Name).IndexOf("," + xnl2[i + 1].InnerText.Trim().Trim() + "(", StringComparison.OrdinalIgnoreCase) == -1)
                                {
                                    Str_DOM_Name = Str_DOM_Name + xnl2[i + 1].InnerText.Trim().Trim() + "(" + xnl2[i + 2].InnerText.Trim().Trim() + ")" + NewLine;
                                    Str_DOM_Attrib = Str_DOM_Attrib + xnl2[i + 3].InnerText.Trim() + NewLine;
                                    Str_DOM_Dev = Str_DOM_Dev + xnl2[i + 10].InnerText.Trim() + NewLine;
                                    Str_DOM_Comm_Frame = Str_DOM_Comm_Frame + xnl2[i + 11].InnerText.Trim() + NewLine;
                                    // Each new name adds four threshold addresses, from columns 5
                                    // to 8, so TH_Addr holds four entries for every Name entry:
                                    // two names give eight.
                                    Str_DOM_TH_Addr = Str_DOM_TH_Addr + xnl2[i + 5].InnerText.Trim().Trim() + NewLine
                                                               + xnl2[i + 6].InnerText.Trim().Trim() + NewLine
                                                               + xnl2[i + 7].InnerText.Trim().Trim() + NewLine
                                                               + xnl2[i + 8].InnerText.Trim().Trim() + NewLine;                                                                                                                                                                               
                                }

                                 // The value address from column 9 is added for every row,
                                 // repeated names included, so Val_Addr can hold more entries than
                                 // Name. Example: rows "Vcc" on page 1 and "vcc" on page 2 give
                                 // one Name entry but two Val_Addr entries.
                                 Str_DOM_Val_Addr = Str_DOM_Val_Addr + xnl2[i + 9].InnerText.Trim().Trim() + NewLine;                                
                            }
                            else
                            {
                                temppages1 = temppages;
                                // Worked case: with Str_DOM_Name at "Temp(a),Vcc(b),", the search
                                // for ",vcc(" in ",Temp(a),Vcc(b)," succeeds when case is ignored,
                                // so a later "vcc" row counts as a repeat.
                                if (("," + Str_DOM_Name).IndexOf("," + xnl2[i + 1].InnerText.Trim().Trim() + "(", StringComparison.OrdinalIgnoreCase) == -1)
                                {
                                    Str_DOM_Name = Str_DOM_Name + xnl2[i + 1].InnerText.Trim().Trim() + "(" + xnl2[i + 2].InnerText.Trim().Trim() + ")" + NewLine;
                                    Str_DOM_Attrib = Str_DOM_Attrib + xnl2[i + 3].InnerText.Trim() + NewLine;
                                    Str_DOM_Dev = Str_DOM_Dev + xnl2[i + 10].InnerText.Trim() + NewLine;
                                    Str_DOM_Comm_Frame = Str_DOM_Comm_Frame + xnl2[i + 11].InnerText.Trim() + NewLine;
                                    Str_DOM_TH_Addr = Str_DOM_TH_Addr + xnl2[i + 5].InnerText.Trim().Trim() + NewLine
                                                               + xnl2[i + 6].InnerText.Trim().Trim() + NewLine
                                                               + xnl2[i + 7].InnerText.Trim().Trim() + NewLine
                                                               + xnl2[i + 8].InnerText.Trim().Trim() + NewLine;                                                                                                                                                                               

                                }

                                Str_DOM_Val_Addr = Str_DOM_Val_Addr + xnl2[i + 9].InnerText.Trim().Trim() + NewLine;



                            }
                        }
                    }
                }
            }
            // TrimEnd removes every trailing comma, so an empty value in the last entry is dropped
            // as well: a Dev list "x,," becomes "x", one entry shorter than Name.
            Str_DOM_Name = Str_DOM_Name.TrimEnd(',');
            Str_DOM_Attrib = Str_DOM_Attrib.TrimEnd(',');
            Str_DOM_Dev = Str_DOM_Dev.TrimEnd(',');
            Str_DOM_Comm_Frame = Str_DOM_Comm_Frame.TrimEnd(',');
            Str_DOM_TH_Addr = Str_DOM_TH_Addr.TrimEnd(',');
            Str_DOM_Val_Addr = Str_DOM_Val_Addr.TrimEnd(',');
        }

        /// <summary>
        /// Builds the Str_Ctrl_FAWS_ lists from the chosen sheet. Each ASSERT_TITLE row adds its
        /// column 1 text to the title list and opens a new group, and the rows after it become that
        /// group's items. Column 0 feeds Location, 1 Name, 2 Dev, 3 Comm_Frame, 4 Addr, 5 Bit, 6
        /// Init_Value, 7 Type, 8 Num and 9 Des_Multi. A row whose name is "non" joins its address,
        /// bit, type and initial value to the previous item with commas rather than starting a new
        /// item.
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
            // temppages counts the titles seen, and temppages1 is that count when the current
            // group began. Starting temppages1 at 1 means the items after the first title
            // (temppages 1) continue the empty lists instead of opening a group, so the first
            // group gets no leading '#'. Items that come before any title open a group at once,
            // because 0 differs from 1.
            int temppages = 0;
            int temppages1 = 1;
            // '#' separates groups, "---" separates items within a group, and ',' joins the cells
            // of a "non" row to the item before it.
            string NewLine = "#";
            string FindStr = "---";
            string NewLine1 = ",";
            XmlNode xnf;
            xnf = xnl[filetabindex];
            xe = (XmlElement)xnf;
            string filename = xe.GetAttribute("ss:Name");
            xnl1 = xe.ChildNodes[0].ChildNodes;
            foreach (XmlNode xn1 in xnl1)
            {
                if (xn1.Name == "Row")
                {
                    xe = (XmlElement)xn1;
                    XmlNodeList xnl2 = xe.ChildNodes;
                    int i = 0;
                    // Stops at the first row whose first cell is missing or blank after trimming.
                    if (null == xnl2[i] || (xnl2[i].InnerText.Trim() == "") || (null == xnl2[i].InnerText.Trim()))
                    {
                        break;                       
                    }
                   
                    // The "setting" and "location(row,column)" rows are header rows and add
                    // nothing.
                    if (xnl2[i].InnerText.Trim() != "setting" && xnl2[i].InnerText.Trim() != "location(row,column)")
                    {
                        
                        // Column 6 holding "ASSERT_TITLE" marks a title row rather than an item
                        // row.
                        if (xnl2[i + 6].InnerText.Trim() == "ASSERT_TITLE")                        
                        {
                            Str_Ctrl_FAWS_Title = Str_Ctrl_FAWS_Title + xnl2[i + 1].InnerText.Trim() + NewLine;
                            temppages++;
                        }
                        else
                        {
                            // Opening a new group: each list has its trailing "---" trimmed and
                            // any leading '#' dropped, and then "#" + value + "---" is appended.
                            // TrimEnd('-') removes every trailing '-', so the three calls act as
                            // one. Example: Location "r1---r2---" becomes "r1---r2#r3---".
                            if (temppages1 != temppages)
                            {
                                temppages1 = temppages;
                                if (xnl2[i].InnerText.Trim() != "non")
                                {
                                    Str_Ctrl_FAWS_Item_Location = Str_Ctrl_FAWS_Item_Location.TrimStart('#').TrimEnd(FindStr[0]).TrimEnd(FindStr[1]).TrimEnd(FindStr[2]);
                                    Str_Ctrl_FAWS_Item_Location = Str_Ctrl_FAWS_Item_Location + NewLine + xnl2[i].InnerText.Trim() + FindStr;
                                }
                                // Name, description, count, device and frame open the new group
                                // only when the name cell is not "non", whereas Location tests
                                // column 0 instead.
                                if (xnl2[i+1].InnerText.Trim() != "non")
                                {
                                    Str_Ctrl_FAWS_Item_Name = Str_Ctrl_FAWS_Item_Name.TrimStart('#').TrimEnd(FindStr[0]).TrimEnd(FindStr[1]).TrimEnd(FindStr[2]);
                                    Str_Ctrl_FAWS_Item_Name = Str_Ctrl_FAWS_Item_Name + NewLine + xnl2[i + 1].InnerText.Trim() + FindStr;

                                    Str_Ctrl_FAWS_Item_Des_Multi = Str_Ctrl_FAWS_Item_Des_Multi.TrimStart('#').TrimEnd(FindStr[0]).TrimEnd(FindStr[1]).TrimEnd(FindStr[2]);
                                    Str_Ctrl_FAWS_Item_Des_Multi = Str_Ctrl_FAWS_Item_Des_Multi + NewLine + xnl2[i+9].InnerText.Trim() + FindStr;


                                    Str_Ctrl_FAWS_Item_Num = Str_Ctrl_FAWS_Item_Num.TrimStart('#').TrimEnd(FindStr[0]).TrimEnd(FindStr[1]).TrimEnd(FindStr[2]);
                                    Str_Ctrl_FAWS_Item_Num = Str_Ctrl_FAWS_Item_Num + NewLine + xnl2[i+8].InnerText.Trim() + FindStr;

                                    Str_Ctrl_FAWS_Item_Dev = Str_Ctrl_FAWS_Item_Dev.TrimStart('#').TrimEnd(FindStr[0]).TrimEnd(FindStr[1]).TrimEnd(FindStr[2]);
                                    Str_Ctrl_FAWS_Item_Dev = Str_Ctrl_FAWS_Item_Dev + NewLine + xnl2[i + 2].InnerText.Trim() + FindStr;

                                    Str_Ctrl_FAWS_Item_Comm_Frame = Str_Ctrl_FAWS_Item_Comm_Frame.TrimStart('#').TrimEnd(FindStr[0]).TrimEnd(FindStr[1]).TrimEnd(FindStr[2]);
                                    Str_Ctrl_FAWS_Item_Comm_Frame = Str_Ctrl_FAWS_Item_Comm_Frame + NewLine + xnl2[i + 3].InnerText.Trim() + FindStr;
                                }

                                // Address, bit, type and initial value put the separator before
                                // the value rather than after it. Opening a group strips leading
                                // '#' and '-' from the whole list and then adds "#" + value.
                                // Example: "---a1---a2" becomes "a1---a2#a3". With only one group
                                // the leading "---" stays, because only a later group start strips
                                // it.
                                if (xnl2[i + 1].InnerText.Trim() != "non")
                                {
                                    Str_Ctrl_FAWS_Item_Addr = Str_Ctrl_FAWS_Item_Addr.TrimStart('#').TrimStart(FindStr[0]).TrimStart(FindStr[1]).TrimStart(FindStr[2]);
                                    Str_Ctrl_FAWS_Item_Addr = Str_Ctrl_FAWS_Item_Addr + NewLine + xnl2[i + 4].InnerText.Trim();

                                    Str_Ctrl_FAWS_Item_Bit = Str_Ctrl_FAWS_Item_Bit.TrimStart('#').TrimStart(FindStr[0]).TrimStart(FindStr[1]).TrimStart(FindStr[2]);
                                    Str_Ctrl_FAWS_Item_Bit = Str_Ctrl_FAWS_Item_Bit + NewLine + xnl2[i + 5].InnerText.Trim();

                                    Str_Ctrl_FAWS_Item_Type = Str_Ctrl_FAWS_Item_Type.TrimStart('#').TrimStart(FindStr[0]).TrimStart(FindStr[1]).TrimStart(FindStr[2]);
                                    Str_Ctrl_FAWS_Item_Type = Str_Ctrl_FAWS_Item_Type + NewLine + xnl2[i + 7].InnerText.Trim();

                                    Str_Ctrl_FAWS_Item_Init_Value = Str_Ctrl_FAWS_Item_Init_Value.TrimStart('#').TrimStart(FindStr[0]).TrimStart(FindStr[1]).TrimStart(FindStr[2]);
                                    Str_Ctrl_FAWS_Item_Init_Value = Str_Ctrl_FAWS_Item_Init_Value + NewLine + xnl2[i + 6].InnerText.Trim();
                                }
                                else
                                {
                                    // A "non" row that opens a group adds "#---" + value, with no
                                    // stripping.
                                    Str_Ctrl_FAWS_Item_Addr = Str_Ctrl_FAWS_Item_Addr + NewLine + FindStr + xnl2[i + 4].InnerText.Trim();
                                    Str_Ctrl_FAWS_Item_Bit = Str_Ctrl_FAWS_Item_Bit + NewLine + FindStr + xnl2[i + 5].InnerText.Trim();
                                    Str_Ctrl_FAWS_Item_Type = Str_Ctrl_FAWS_Item_Type + NewLine + FindStr + xnl2[i + 7].InnerText.Trim();
                                    Str_Ctrl_FAWS_Item_Init_Value = Str_Ctrl_FAWS_Item_Init_Value + NewLine + FindStr + xnl2[i + 6].InnerText.Trim();
                                }
                            }
                            else
                            {
                                // In a continuing group, location, count, device, frame and
                                // description are appended when column 0 is not "non", and the
                                // name when column 1 is not "non"; each value is followed by
                                // "---".
                                if (xnl2[i].InnerText.Trim() != "non")
                                {
                                    Str_Ctrl_FAWS_Item_Location = Str_Ctrl_FAWS_Item_Location + xnl2[i].InnerText.Trim() + FindStr;
                                    Str_Ctrl_FAWS_Item_Num = Str_Ctrl_FAWS_Item_Num + xnl2[i+8].InnerText.Trim() + FindStr;
                                    Str_Ctrl_FAWS_Item_Dev = Str_Ctrl_FAWS_Item_Dev + xnl2[i + 2].InnerText.Trim() + FindStr;
                                    Str_Ctrl_FAWS_Item_Comm_Frame = Str_Ctrl_FAWS_Item_Comm_Frame + xnl2[i + 3].InnerText.Trim() + FindStr;
                                    Str_Ctrl_FAWS_Item_Des_Multi = Str_Ctrl_FAWS_Item_Des_Multi + xnl2[i + 9].InnerText.Trim() + FindStr;
                                }

                                if (xnl2[i + 1].InnerText.Trim() != "non")
                                {
                                    Str_Ctrl_FAWS_Item_Name = Str_Ctrl_FAWS_Item_Name + xnl2[i + 1].InnerText.Trim() + FindStr;

                                }

                                // For a named item, the address, bit, type and initial value get
                                // "---" + value, which starts a new item. For a "non" row they get
                                // "," + value, which extends the current item. Example: item
                                // address "a1" followed by a "non" row holding "a2" gives "a1,a2".
                                if (xnl2[i + 1].InnerText.Trim() != "non")
                                {
                                    Str_Ctrl_FAWS_Item_Addr = Str_Ctrl_FAWS_Item_Addr + FindStr + xnl2[i + 4].InnerText.Trim();
                                    Str_Ctrl_FAWS_Item_Bit = Str_Ctrl_FAWS_Item_Bit + FindStr + xnl2[i + 5].InnerText.Trim();
                                    Str_Ctrl_FAWS_Item_Type = Str_Ctrl_FAWS_Item_Type + FindStr + xnl2[i + 7].InnerText.Trim();
                                    Str_Ctrl_FAWS_Item_Init_Value = Str_Ctrl_FAWS_Item_Init_Value + FindStr + xnl2[i + 6].InnerText.Trim();
                                }
                                else
                                {
                                    Str_Ctrl_FAWS_Item_Addr = Str_Ctrl_FAWS_Item_Addr + NewLine1 + xnl2[i + 4].InnerText.Trim();
                                    Str_Ctrl_FAWS_Item_Bit = Str_Ctrl_FAWS_Item_Bit + NewLine1 + xnl2[i + 5].InnerText.Trim();
                                    Str_Ctrl_FAWS_Item_Type = Str_Ctrl_FAWS_Item_Type + NewLine1 + xnl2[i + 7].InnerText.Trim();
                                    Str_Ctrl_FAWS_Item_Init_Value = Str_Ctrl_FAWS_Item_Init_Value + NewLine1 + xnl2[i + 6].InnerText.Trim();
                                }

                            }

                        }

                    }
                }
            }
            // The final trims remove trailing '-' from the item lists and trailing '#' from the
            // titles; Type is trimmed of trailing commas only.
            Str_Ctrl_FAWS_Item_Location = Str_Ctrl_FAWS_Item_Location.TrimEnd(FindStr[0]).TrimEnd(FindStr[1]).TrimEnd(FindStr[2]);
            Str_Ctrl_FAWS_Title = Str_Ctrl_FAWS_Title.TrimEnd(NewLine[0]);
            Str_Ctrl_FAWS_Item_Name= Str_Ctrl_FAWS_Item_Name.TrimEnd(FindStr[0]).TrimEnd(FindStr[1]).TrimEnd(FindStr[2]);
            Str_Ctrl_FAWS_Item_Des_Multi = Str_Ctrl_FAWS_Item_Des_Multi.TrimEnd(FindStr[0]).TrimEnd(FindStr[1]).TrimEnd(FindStr[2]);
            Str_Ctrl_FAWS_Item_Dev = Str_Ctrl_FAWS_Item_Dev.TrimEnd('-').TrimEnd('-').TrimEnd('-');
            Str_Ctrl_FAWS_Item_Comm_Frame = Str_Ctrl_FAWS_Item_Comm_Frame.TrimEnd('-').TrimEnd('-').TrimEnd('-');
            Str_Ctrl_FAWS_Item_Addr = Str_Ctrl_FAWS_Item_Addr.TrimEnd('-').TrimEnd('-').TrimEnd('-');
            Str_Ctrl_FAWS_Item_Bit = Str_Ctrl_FAWS_Item_Bit.TrimEnd('-').TrimEnd('-').TrimEnd('-');
            Str_Ctrl_FAWS_Item_Init_Value = Str_Ctrl_FAWS_Item_Init_Value.TrimEnd('-').TrimEnd('-').TrimEnd('-');
            Str_Ctrl_FAWS_Item_Type = Str_Ctrl_FAWS_Item_Type.TrimEnd(',');
            Str_Ctrl_FAWS_Item_Num = Str_Ctrl_FAWS_Item_Num.TrimEnd('-').TrimEnd('-').TrimEnd('-');            

        }

        /// <summary>
        /// Uses the same row layout and grouping as Read_HM_Ctrl_FAWS, with two differences. Rows
        /// named "Dummy" add nothing to the address, bit, type and initial value lists. After all
        /// rows are read, the type list is rebuilt so that each item's comma list is marked into
        /// runs whose lengths come from Str_Ctrl_FAWS_Item_Num.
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
            int temppages = 0;
            int temppages1 = 1;
            string NewLine = "#";
            string FindStr = "---";
            string NewLine1 = ",";
            XmlNode xnf;
            xnf = xnl[filetabindex];
            xe = (XmlElement)xnf;
            string filename = xe.GetAttribute("ss:Name");
            xnl1 = xe.ChildNodes[0].ChildNodes;
            foreach (XmlNode xn1 in xnl1)
            {
                if (xn1.Name == "Row")
                {
                    xe = (XmlElement)xn1;
                    XmlNodeList xnl2 = xe.ChildNodes;
                    int i = 0;
                    if (null == xnl2[i] || (xnl2[i].InnerText.Trim() == "") || (null == xnl2[i].InnerText.Trim()))
                    {
                        break;
                    }                    
                    if (xnl2[i].InnerText.Trim() != "setting" && xnl2[i].InnerText.Trim() != "location(row,column)")
                    {
                        
                        if (xnl2[i + 6].InnerText.Trim() == "ASSERT_TITLE")
                        {
                            Str_Ctrl_FAWS_Title = Str_Ctrl_FAWS_Title + xnl2[i + 1].InnerText.Trim() + NewLine;
                            temppages++;
                        }
                        else
                        {
                            if (temppages1 != temppages)
                            {
                                temppages1 = temppages;
                                if (xnl2[i].InnerText.Trim() != "non")
                                {
                                    Str_Ctrl_FAWS_Item_Location = Str_Ctrl_FAWS_Item_Location.TrimStart('#').TrimEnd(FindStr[0]).TrimEnd(FindStr[1]).TrimEnd(FindStr[2]);
                                    Str_Ctrl_FAWS_Item_Location = Str_Ctrl_FAWS_Item_Location + NewLine + xnl2[i].InnerText.Trim() + FindStr;
                                }
                                if (xnl2[i + 1].InnerText.Trim() != "non")
                                {
                                    Str_Ctrl_FAWS_Item_Name = Str_Ctrl_FAWS_Item_Name.TrimStart('#').TrimEnd(FindStr[0]).TrimEnd(FindStr[1]).TrimEnd(FindStr[2]);
                                    Str_Ctrl_FAWS_Item_Name = Str_Ctrl_FAWS_Item_Name + NewLine + xnl2[i + 1].InnerText.Trim() + FindStr;
                                    Str_Ctrl_FAWS_Item_Des_Multi = Str_Ctrl_FAWS_Item_Des_Multi.TrimStart('#').TrimEnd(FindStr[0]).TrimEnd(FindStr[1]).TrimEnd(FindStr[2]);
                                    Str_Ctrl_FAWS_Item_Des_Multi = Str_Ctrl_FAWS_Item_Des_Multi + NewLine + xnl2[i + 9].InnerText.Trim() + FindStr;
                                    Str_Ctrl_FAWS_Item_Num = Str_Ctrl_FAWS_Item_Num.TrimStart('#').TrimEnd(FindStr[0]).TrimEnd(FindStr[1]).TrimEnd(FindStr[2]);
                                    Str_Ctrl_FAWS_Item_Num = Str_Ctrl_FAWS_Item_Num + NewLine + xnl2[i + 8].InnerText.Trim() + FindStr;
                                    Str_Ctrl_FAWS_Item_Dev = Str_Ctrl_FAWS_Item_Dev.TrimStart('#').TrimEnd(FindStr[0]).TrimEnd(FindStr[1]).TrimEnd(FindStr[2]);
                                    Str_Ctrl_FAWS_Item_Dev = Str_Ctrl_FAWS_Item_Dev + NewLine + xnl2[i + 2].InnerText.Trim() + FindStr;
                                    Str_Ctrl_FAWS_Item_Comm_Frame = Str_Ctrl_FAWS_Item_Comm_Frame.TrimStart('#').TrimEnd(FindStr[0]).TrimEnd(FindStr[1]).TrimEnd(FindStr[2]);
                                    Str_Ctrl_FAWS_Item_Comm_Frame = Str_Ctrl_FAWS_Item_Comm_Frame + NewLine + xnl2[i + 3].InnerText.Trim() + FindStr;
                                }
                                // A "Dummy" item still gets its name, count and other per-item
                                // entries, but no address, bit, type or initial value item; the
                                // rebuild below uses the name list to skip its count.
                                if (xnl2[i + 1].InnerText.Trim() != "Dummy")
                                {
                                    if (xnl2[i + 1].InnerText.Trim() != "non")
                                    {
                                        Str_Ctrl_FAWS_Item_Addr = Str_Ctrl_FAWS_Item_Addr.TrimStart('#').TrimStart(FindStr[0]).TrimStart(FindStr[1]).TrimStart(FindStr[2]);
                                        Str_Ctrl_FAWS_Item_Addr = Str_Ctrl_FAWS_Item_Addr + NewLine + xnl2[i + 4].InnerText.Trim();
                                        Str_Ctrl_FAWS_Item_Bit = Str_Ctrl_FAWS_Item_Bit.TrimStart('#').TrimStart(FindStr[0]).TrimStart(FindStr[1]).TrimStart(FindStr[2]);
                                        Str_Ctrl_FAWS_Item_Bit = Str_Ctrl_FAWS_Item_Bit + NewLine + xnl2[i + 5].InnerText.Trim();
                                        Str_Ctrl_FAWS_Item_Type = Str_Ctrl_FAWS_Item_Type.TrimStart('#').TrimStart(FindStr[0]).TrimStart(FindStr[1]).TrimStart(FindStr[2]);
                                        Str_Ctrl_FAWS_Item_Type = Str_Ctrl_FAWS_Item_Type + NewLine + xnl2[i + 7].InnerText.Trim();
                                        Str_Ctrl_FAWS_Item_Init_Value = Str_Ctrl_FAWS_Item_Init_Value.TrimStart('#').TrimStart(FindStr[0]).TrimStart(FindStr[1]).TrimStart(FindStr[2]);
                                        Str_Ctrl_FAWS_Item_Init_Value = Str_Ctrl_FAWS_Item_Init_Value + NewLine + xnl2[i + 6].InnerText.Trim();
                                    }
                                    else
                                    {
                                        Str_Ctrl_FAWS_Item_Addr = Str_Ctrl_FAWS_Item_Addr + NewLine + FindStr + xnl2[i + 4].InnerText.Trim();
                                        Str_Ctrl_FAWS_Item_Bit = Str_Ctrl_FAWS_Item_Bit + NewLine + FindStr + xnl2[i + 5].InnerText.Trim();
                                        Str_Ctrl_FAWS_Item_Type = Str_Ctrl_FAWS_Item_Type + NewLine + FindStr + xnl2[i + 7].InnerText.Trim();
                                        Str_Ctrl_FAWS_Item_Init_Value = Str_Ctrl_FAWS_Item_Init_Value + NewLine + FindStr + xnl2[i + 6].InnerText.Trim();
                                    }
                                }
                                else
                                {
                                    // A "Dummy" row that opens a group still strips and closes
                                    // these four lists with '#', so they gain a group here just as
                                    // the name list does.
                                    Str_Ctrl_FAWS_Item_Addr = Str_Ctrl_FAWS_Item_Addr.TrimStart('#').TrimStart(FindStr[0]).TrimStart(FindStr[1]).TrimStart(FindStr[2]) + NewLine;
                                    Str_Ctrl_FAWS_Item_Bit = Str_Ctrl_FAWS_Item_Bit.TrimStart('#').TrimStart(FindStr[0]).TrimStart(FindStr[1]).TrimStart(FindStr[2]) + NewLine;
                                    Str_Ctrl_FAWS_Item_Type = Str_Ctrl_FAWS_Item_Type.TrimStart('#').TrimStart(FindStr[0]).TrimStart(FindStr[1]).TrimStart(FindStr[2]) + NewLine;
                                    Str_Ctrl_FAWS_Item_Init_Value = Str_Ctrl_FAWS_Item_Init_Value.TrimStart('#').TrimStart(FindStr[0]).TrimStart(FindStr[1]).TrimStart(FindStr[2]) + NewLine;
                                }
                            }
                            else
                            {
                                if (xnl2[i].InnerText.Trim() != "non")
                                {
                                    Str_Ctrl_FAWS_Item_Location = Str_Ctrl_FAWS_Item_Location + xnl2[i].InnerText.Trim() + FindStr;
                                    Str_Ctrl_FAWS_Item_Num = Str_Ctrl_FAWS_Item_Num + xnl2[i + 8].InnerText.Trim() + FindStr;
                                    Str_Ctrl_FAWS_Item_Dev = Str_Ctrl_FAWS_Item_Dev + xnl2[i + 2].InnerText.Trim() + FindStr;
                                    Str_Ctrl_FAWS_Item_Comm_Frame = Str_Ctrl_FAWS_Item_Comm_Frame + xnl2[i + 3].InnerText.Trim() + FindStr;
                                    Str_Ctrl_FAWS_Item_Des_Multi = Str_Ctrl_FAWS_Item_Des_Multi + xnl2[i + 9].InnerText.Trim() + FindStr;
                                }

                                if (xnl2[i + 1].InnerText.Trim() != "non")
                                {
                                    Str_Ctrl_FAWS_Item_Name = Str_Ctrl_FAWS_Item_Name + xnl2[i + 1].InnerText.Trim() + FindStr;

                                }
                                // In a continuing group, a "Dummy" row appends nothing to these
                                // four lists.
                                if (xnl2[i + 1].InnerText.Trim() != "Dummy")
                                {
                                    if (xnl2[i + 1].InnerText.Trim() != "non")
                                    {
                                        Str_Ctrl_FAWS_Item_Addr = Str_Ctrl_FAWS_Item_Addr + FindStr + xnl2[i + 4].InnerText.Trim();
                                        Str_Ctrl_FAWS_Item_Bit = Str_Ctrl_FAWS_Item_Bit + FindStr + xnl2[i + 5].InnerText.Trim();
                                        Str_Ctrl_FAWS_Item_Type = Str_Ctrl_FAWS_Item_Type + FindStr + xnl2[i + 7].InnerText.Trim();
                                        Str_Ctrl_FAWS_Item_Init_Value = Str_Ctrl_FAWS_Item_Init_Value + FindStr + xnl2[i + 6].InnerText.Trim();
                                    }
                                    else
                                    {
                                        Str_Ctrl_FAWS_Item_Addr = Str_Ctrl_FAWS_Item_Addr + NewLine1 + xnl2[i + 4].InnerText.Trim();
                                        Str_Ctrl_FAWS_Item_Bit = Str_Ctrl_FAWS_Item_Bit + NewLine1 + xnl2[i + 5].InnerText.Trim();
                                        Str_Ctrl_FAWS_Item_Type = Str_Ctrl_FAWS_Item_Type + NewLine1 + xnl2[i + 7].InnerText.Trim();
                                        Str_Ctrl_FAWS_Item_Init_Value = Str_Ctrl_FAWS_Item_Init_Value + NewLine1 + xnl2[i + 6].InnerText.Trim();
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // Trailing '-' is removed from every item list and trailing '#' from the titles,
            // before the type list is rebuilt from these results.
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
            // Collects the rebuilt type list group by group.
            string lines = "";
            {
                string[] SplitLine_space = new string[] { "---" };                
                // Despite the names, strNumList holds the type values and strtypeList holds the
                // counts. The two lists are matched by group index; within a group each type item
                // takes the next count that does not belong to a "Dummy" name.
                string[] strNumList = Str_Ctrl_FAWS_Item_Type.Split('#');
                string[] strtypeList = Str_Ctrl_FAWS_Item_Num.Split('#');
                // The name list, matched the same way, marks the "Dummy" counts to skip.
                string[] strNameList = Str_Ctrl_FAWS_Item_Name.Split('#');

                // Group i is read from the type, count and name lists together, so the count and
                // name lists must have at least as many groups as the type list.
                for (int i = 0; i < strNumList.Length; i++)
                {
                    // RemoveEmptyEntries drops the empty pieces left by a leading or trailing
                    // "---".
                    string[] strNumvalueList = strNumList[i].Trim().Split(SplitLine_space, StringSplitOptions.RemoveEmptyEntries);
                    string[] strtypevalueList = strtypeList[i].Split(SplitLine_space, StringSplitOptions.RemoveEmptyEntries);
                    string[] strNamevalueList = strNameList[i].Split(SplitLine_space, StringSplitOptions.RemoveEmptyEntries);
                    // n is the running position in this group's count list, and NextItemCount
                    // advances it through the ref argument.
                    int n = 0;

                    for (int k = 0; k < strNumvalueList.Length; k++)
                    {
                        string[] strList = strNumvalueList[k].Split(',');
                        // temp_int must not be zero, because j % temp_int throws
                        // DivideByZeroException for a zero count.
                        int temp_int = Cls_Utility.NextItemCount(strNamevalueList, strtypevalueList, ref n);
                        string tempstr = "";

                        // Inserts "s" before each value whose position is a multiple of the count,
                        // except the first value. Example: values a,b,c,d with count 2 give
                        // "a,b,s,c,d", and with count 1 they give "a,s,b,s,c,s,d".
                        for (int j = 0; j < strList.Length; j++)
                        {
                            if (j % temp_int == 0)
                            {
                                tempstr = tempstr + "s," + strList[j] + ",";
                            }
                            else
                            {
                                tempstr = tempstr + strList[j] + ",";
                            }
                            // Strips the "s," that was added before the very first value. It runs
                            // on the first pass only, so a first value that begins with 's' is kept.
                            if (j == 0) tempstr = tempstr.TrimStart('s').TrimStart(',');

                        }
                        // Each rebuilt item, including the last one in a group, is followed by
                        // "---", and each group is followed by "#".
                        lines = lines + tempstr.TrimEnd(',') + "---";
                    }
                    lines = lines + "#";
                }
                // Only the final '#' is removed, so each group keeps its trailing "---". Example:
                // "a,b,s,c,d---#e---#" becomes "a,b,s,c,d---#e---".
                Str_Ctrl_FAWS_Item_Type = lines.TrimEnd('#');
            }
        }



        /// <summary>
        /// Fills the PRBS fields by matching each row's first cell exactly against keywords; unlike
        /// the other readers, it does not trim that cell. Rows consumed by the look-ahead loops
        /// under "pattern" and "Error Count" are still visited by the outer loop afterwards and
        /// matched against the keywords in their turn.
        /// </summary>
        public static void Read_PRBS()
        {
            Int_PRBS_Lane = 0;
            Str_Pattern = "";
            Str_EN = "";
            Str_ERRC = "";
            Str_BitCount = "";

            
            XmlNode xnf;
            xnf = xnl[filetabindex];
            xe = (XmlElement)xnf;
            string filename = xe.GetAttribute("ss:Name");
            xnl1 = xe.ChildNodes[0].ChildNodes;
            XmlNode xn1;
            foreach (XmlNode xn in xnl1)
            {
                if (xn.Name == "Row")
                {
                    xe = (XmlElement)xn;
                    XmlNodeList xnl2 = xe.ChildNodes;

                    int i = 0;
                    // Stops at the first row whose first cell is missing or has empty text; a cell
                    // that holds only spaces does not stop it.
                    if (null == xnl2[i] || null == xnl2[i].InnerText || "" == xnl2[i].InnerText)
                    {                        
                        break;
                    }
                    // Each "type" row adds columns 1 to 3 as one entry ended by '-'. Example: rows
                    // "type,1,0,1" and "type,0,1,1" give "1,0,1-0,1,1-", which is trimmed at the
                    // end to "1,0,1-0,1,1".
                    if (xnl2[i].InnerText == "type")
                    {
                        Str_EN = Str_EN + xnl2[i + 1].InnerText.Trim() + "," +xnl2[i+2].InnerText.Trim()+","+xnl2[i+3].InnerText.Trim()+ "-";
                    }
                    else if (xnl2[i].InnerText == "pattern")
                    {
                        // A pattern entry is "col2,col3-col4", followed by the first cell of each
                        // later row up to the next "pattern" or "PRBS BIT Count" row, and then
                        // '|'. Example: a pattern row holding x, y, z, followed by rows "A" and
                        // "B", gives "x,y-z,A,B|". Such a stopping row must follow, because
                        // NextSibling returns null after the last row and the next ChildNodes
                        // access then throws.
                        Str_Pattern = Str_Pattern + xnl2[i + 2].InnerText + "," + xnl2[i + 3].InnerText + "-";
                        Str_Pattern = Str_Pattern + xnl2[i + 4].InnerText + ",";

                        xn1 = xn.NextSibling;
                        while ((xn1.ChildNodes[0].InnerText != "pattern") && (xn1.ChildNodes[0].InnerText != "PRBS BIT Count"))
                        {
                            Str_Pattern = Str_Pattern + xn1.ChildNodes[0].InnerText + ",";
                            xn1 = xn1.NextSibling;
                        }
                        Str_Pattern = Str_Pattern.TrimEnd(',') + "|";
                    }
                    else if (xnl2[i].InnerText == "PRBS BIT Count")
                    {
                        // A later "PRBS BIT Count" row replaces an earlier value, and a later
                        // "Lane Number" row does the same for the lane count parsed with
                        // Int32.Parse.
                        Str_BitCount = xnl2[i + 1].InnerText.Trim();
                    }
                    else if (xnl2[i].InnerText == "Lane Number")
                    {
                        Int_PRBS_Lane = Int32.Parse(xnl2[i + 1].InnerText);
                    }
                    else if (xnl2[i].InnerText == "Error Count")
                    {
                        // Error Count takes column 2 of its own row and then column 1 of each
                        // following row, up to a row whose first cell is "BER Calculation"; that
                        // row must exist for the same reason as above. Example: "Error Count,_,e0"
                        // followed by rows "_,e1" and "_,e2" gives "e0,e1,e2".
                        Str_ERRC = Str_ERRC + xnl2[i + 2].InnerText.Trim() + ",";
                        xn1 = xn.NextSibling;
                        while (xn1.ChildNodes[0].InnerText != "BER Calculation")
                        {
                            Str_ERRC = Str_ERRC + xn1.ChildNodes[1].InnerText + ",";
                            xn1 = xn1.NextSibling;
                        }
                    }
                }
            }
            // Removes the trailing separators: '|' from Pattern, '-' from both ends of EN and ','
            // from ERRC.
            Str_Pattern = Str_Pattern.TrimEnd('|');
            Str_EN = Str_EN.Trim('-');
            Str_ERRC = Str_ERRC.TrimEnd(',');
        }
    }
}
