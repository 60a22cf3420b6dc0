/*
 * Loads configuration for the MSA tool from a line-based ini file and from Excel 2003 XML
 * spreadsheets, and publishes the results as public static strings that other code reads after a
 * call. ReadXml picks a reader from substrings of the file name, calls OpenFile to load the
 * document and choose a worksheet, runs the matching Read_* method, then calls CloseFile. Each
 * reader walks the chosen sheet's rows by fixed cell positions and builds delimited lists (",",
 * "#" between groups, "---" between items). All readers share the static XmlDocument, worksheet
 * list and sheet index, so a Read_* call only works after a successful OpenFile and before
 * CloseFile.
 */
using System;
using System.IO;
using System.Windows.Forms;

using System.Xml;  // Uses MS XML Parse to Parse Excel 2003 XML Data
using Utility;

namespace MSA
{
    static class Cls_ReadBOAMSAXmlFile
    {
        /// <summary>
        /// Shared parse state: OpenFile fills xmlDoc, xnroot and xnl, the readers reuse xe and xnl1
        /// as scratch while walking rows, and CloseFile nulls them all except xe_temp.
        /// </summary>
        static XmlDocument xmlDoc;
        static XmlElement xe;
        static XmlElement xe_temp;
        static XmlNode xnroot;
        static XmlNodeList xnl, xnl1;
        /// <summary>
        /// Index into xnl of the worksheet the readers process; OpenFile resets it to 0 before
        /// choosing a sheet.
        /// </summary>
        static int filetabindex = 0;

        /// <summary>
        /// Filled only by Read_MSA_Config_ini; each is reset to "" at the start of every call, so a
        /// failed or short read leaves them empty rather than stale.
        /// </summary>
        public static string Str_MSA_Info = "";
        public static string Str_MSA_Component = "";
        public static string Str_MSA_Function = "";
        public static int Read_MSA_Config_ini()
        {
            Str_MSA_Info = "";
            Str_MSA_Component = "";
            Str_MSA_Function = "";

            string fileName = GlobalPaths.MSAIniFileFullPath;

            if (System.IO.File.Exists(fileName))
            {
                // The File.Exists check runs first, so OpenOrCreate only opens here; an exception
                // while opening, such as a locked file, is not caught and propagates to the
                // caller.
                System.IO.FileStream fileStream = new System.IO.FileStream(fileName, System.IO.FileMode.OpenOrCreate, System.IO.FileAccess.Read);
                System.IO.StreamReader streamReader = new System.IO.StreamReader(fileStream);
                streamReader.BaseStream.Seek(0, System.IO.SeekOrigin.Begin);
                // Counts lines already read, starting at 0, so i == 7 is the eighth line of the
                // file.
                int i = 0;

                while (streamReader.Peek() > -1)
                {
                    //first,read the line
                    string line = streamReader.ReadLine();
                    if (i == 7)
                    {
                        Str_MSA_Info = line;
                    }
                    else if (i == 9)
                    {
                        Str_MSA_Component = line;
                    }
                    else if (i == 10)
                    {
                        // The line at index 10 was already consumed by the ReadLine above and is
                        // not used; this inner loop drains the rest of the file, and the break
                        // below ends the outer loop.
                        while (streamReader.Peek() > -1)
                        {
                            Str_MSA_Function = Str_MSA_Function + streamReader.ReadLine() + "#";
                        }
                        // TrimEnd removes every trailing "#", so trailing blank lines vanish too:
                        // lines "a", "b", "" give "a#b##" and then "a#b".
                        Str_MSA_Function = Str_MSA_Function.TrimEnd('#');
                        break;
                    }
                    i++;
                }
                streamReader.Close();

                return 1;
            }
            else
            {
                // Only reached when the file is absent; the message does not distinguish other
                // failures, which throw from the open above instead.
                MessageBox.Show(fileName + "can not be loaded,\r\nplease check if it does not exist or is used by other program.", "Load Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return 0;
            }
        }

        /// <summary>
        /// Dispatches on substrings of name in a fixed order, so a name that contains both "DOM"
        /// and "Rx" is read as DOM. Returns 1 when a reader ran, and 0 when no substring matches or
        /// OpenFile fails; a reader that throws skips CloseFile.
        /// </summary>
        public static int ReadXml(string name)
        {
            // The file is always looked up as "<name>.xml" in the MSA folder; name must not
            // already carry the extension.
            string path = Path.Combine(GlobalPaths.MSAFolderFullPath, $"{name}.xml");
            //foreach Xml datatype
            if (name.IndexOf("DOM", StringComparison.OrdinalIgnoreCase) != -1)
            {
                if (OpenFile(path) == 1)
                {
                    Read_DOM();
                    CloseFile();
                    return 1;
                }
                else
                    return 0;
            }
            else if (name.IndexOf("Ctrl_FAWS", StringComparison.OrdinalIgnoreCase) != -1)
            {
                // Within FAWS names, "Lane" (any case) selects the lane reader, which also
                // rebuilds the type list; every other FAWS name uses the host/media reader.
                if (OpenFile(path) == 1)
                {
                    //single control FAWS
                    if (name.IndexOf("Lane", StringComparison.OrdinalIgnoreCase) != -1)
                        Read_Lane_Ctrl_FAWS();
                    //Host & Media FAWS
                    else
                        Read_HM_Ctrl_FAWS();
                    CloseFile();
                    return 1;
                }
                else
                    return 0; ;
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
                    return 0;
            }
            else if (name.IndexOf("Rx", StringComparison.OrdinalIgnoreCase) != -1)
            {
                if (OpenFile(path) == 1)
                {
                    Read_Rx_Control();
                    CloseFile();
                    return 1;
                }
                else
                    return 0;
            }
            else
                return 0;
        }

        /// <summary>
        /// Loads the XML file, collects its Worksheet elements into xnl and sets filetabindex. Any
        /// exception from loading, selecting or casting is caught, shown as a warning and reported
        /// as 0; on success it returns 1 and the Read_* methods may run.
        /// </summary>
        public static int OpenFile(string path)
        {
            try
            {
                xmlDoc = new XmlDocument();
                xmlDoc.Load(path);
                XmlNamespaceManager xNSM = new XmlNamespaceManager(xmlDoc.NameTable);
                // Binds the prefix "ns" to the Excel 2003 spreadsheet namespace so the XPath below
                // can match the namespaced Worksheet elements.
                xNSM.AddNamespace("ns", "urn:schemas-microsoft-com:office:spreadsheet");
                xnroot = xmlDoc.DocumentElement;
                xe = (XmlElement)xnroot;
                xnl = xe.SelectNodes("//ns:Worksheet", xNSM);

                //Determine the index of Table which needs to handle
                filetabindex = 0;
                // The loop does not break, so the last qualifying worksheet wins. A sheet
                // qualifies when its name contains none of "Sheet" (any case), "GUI" or "DATABASE"
                // (both case-sensitive). Example: sheets "GUI", "DOM_A", "Sheet1" give index 1; if
                // none qualifies the index stays 0.
                for (int i = 0; i < xnl.Count; i++)
                {
                    xe_temp = (XmlElement)xnl[i];
                    // GetAttribute looks the attribute up by its qualified name, so this relies on
                    // the file using the "ss" prefix; a differently prefixed name returns "" and
                    // counts as qualifying.
                    string sheetName = xe_temp.GetAttribute("ss:Name");
                    if (sheetName.IndexOf("Sheet", StringComparison.OrdinalIgnoreCase) == -1
                        && sheetName.IndexOf("GUI") == -1
                        && sheetName.IndexOf("DATABASE") == -1)
                    {
                        filetabindex = i;
                    }
                }
                xNSM = null;
                return 1;
            }
            catch
            {
                MessageBox.Show(path + "can not be loaded,\r\nplease check if it does not exist or is used by other program.", "Load Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return 0;
            }
        }

        /// <summary>
        /// Drops the document and node lists; after this, xnl is null and any Read_* call throws
        /// NullReferenceException until OpenFile runs again.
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
        /// Results of Read_DOM, each a comma-separated list. Name, Attrib, Dev and Comm_Frame have
        /// one entry per distinct name, TH_Addr four per distinct name, and Val_Addr one per data
        /// row.
        /// </summary>
        public static int Int_DOM_Channel_Num;
        public static string Str_DOM_Name;
        public static string Str_DOM_Attrib;
        public static string Str_DOM_TH_Addr;
        //----------------------------
        public static string Str_DOM_Val_Addr;
        //----------------------------
        public static string Str_DOM_Dev;
        public static string Str_DOM_Comm_Frame;

        /// <summary>
        /// Walks the rows of the chosen sheet: a "setting" row gives the channel count, a "type"
        /// row is skipped, and every other row is a data row whose cells 1 to 11 feed the lists. It
        /// expects at least twelve cells per data row, since XmlNodeList returns null past its end
        /// and the following InnerText throws NullReferenceException.
        /// </summary>
        public static void Read_DOM()
        {
            Int_DOM_Channel_Num = 0;
            Str_DOM_Name = "";
            Str_DOM_Attrib = "";
            Str_DOM_TH_Addr = "";
            //----------------------------
            Str_DOM_Val_Addr = "";
            //----------------------------
            Str_DOM_Dev = "";
            Str_DOM_Comm_Frame = "";

            int i = 0, j = 0;
            string symbol = ",";

            //Take a xml datatype out from xnl(use's file had included several xml datatypes)
            XmlNode xn = xnl[filetabindex];
            xe = (XmlElement)xn;
            string sheetName = xe.GetAttribute("ss:Name");
            // Takes the children of the worksheet's first child node, whose Row elements are
            // processed; other node kinds in that list are skipped by the name check below.
            xnl1 = xe.ChildNodes[0].ChildNodes;

            foreach (XmlNode xn1 in xnl1)
            {
                //ignore element sheet
                if (xn1.Name == "Row")
                {
                    xe = (XmlElement)xn1;
                    XmlNodeList xnl2 = xe.ChildNodes;

                    int temp = 0;
                    // A row with a missing or empty first cell ends reading completely, so any
                    // rows below a blank row are ignored.
                    if (xnl2[temp] == null || xnl2[temp].InnerText == null || xnl2[temp].InnerText == "")
                        break;
                    string type = xnl2[temp].InnerText.Trim().Trim();

                    if (type == "setting")
                    {
                        // int.Parse throws FormatException when cell 4 of the setting row is not
                        // an integer.
                        Int_DOM_Channel_Num = int.Parse(xnl2[temp + 4].InnerText.Trim());
                    }
                    else if (type == "type")
                    {

                    }
                    else
                    {
                        // Cell 4 holds a number that j tracks across rows; both branches below
                        // append the same fields, and the else branch also stores the new number
                        // in j. Non-numeric text throws FormatException.
                        i = Convert.ToInt32(xnl2[temp + 4].InnerText.Trim());
                        if (j == i)//[DB2] column & [DB+n] column
                        {
                            // A name is added only if it is not already an entry of the list,
                            // ignoring case. The value address is
                            // still added for every row.
                            if ((symbol + Str_DOM_Name).IndexOf(symbol + xnl2[temp + 1].InnerText.Trim().Trim() + "(", StringComparison.OrdinalIgnoreCase) == -1)
                            {
                                // The duplicate test matches ",name(" against ",list", so only the
                                // part before "(" counts. Example: with the list "Temp(C)," a row
                                // named "temp" with unit "F" searches ",temp(" and finds it, so
                                // nothing is added to Name, Attrib, Dev, Comm_Frame or TH_Addr.
                                Str_DOM_Name += xnl2[temp + 1].InnerText.Trim().Trim() + "(" + xnl2[temp + 2].InnerText.Trim().Trim() + ")" + symbol;
                                Str_DOM_Attrib += xnl2[temp + 3].InnerText.Trim() + symbol;
                                Str_DOM_Dev += xnl2[temp + 10].InnerText.Trim() + symbol;
                                Str_DOM_Comm_Frame += xnl2[temp + 11].InnerText.Trim() + symbol;
                                // Cells 5 to 8 are appended together, so TH_Addr holds four
                                // entries per accepted name: two names give eight entries, in name
                                // order.
                                Str_DOM_TH_Addr += xnl2[temp + 5].InnerText.Trim().Trim() + symbol +
                                                   xnl2[temp + 6].InnerText.Trim().Trim() + symbol +
                                                   xnl2[temp + 7].InnerText.Trim().Trim() + symbol +
                                                   xnl2[temp + 8].InnerText.Trim().Trim() + symbol;
                            }

                            // Example: three rows where the third repeats the first name give two
                            // Name entries but three Val_Addr entries.
                            Str_DOM_Val_Addr += xnl2[temp + 9].InnerText.Trim().Trim() + symbol; //only read val address

                        }
                        else
                        {
                            j = i;
                            if ((symbol + Str_DOM_Name).IndexOf(symbol + xnl2[temp + 1].InnerText.Trim().Trim() + "(", StringComparison.OrdinalIgnoreCase) == -1)
                            {
                                Str_DOM_Name += xnl2[temp + 1].InnerText.Trim().Trim() + "(" + xnl2[temp + 2].InnerText.Trim().Trim() + ")" + symbol;
                                Str_DOM_Attrib += xnl2[temp + 3].InnerText.Trim() + symbol;
                                Str_DOM_Dev += xnl2[temp + 10].InnerText.Trim() + symbol;
                                Str_DOM_Comm_Frame += xnl2[temp + 11].InnerText.Trim() + symbol;
                                Str_DOM_TH_Addr += xnl2[temp + 5].InnerText.Trim().Trim() + symbol +
                                                   xnl2[temp + 6].InnerText.Trim().Trim() + symbol +
                                                   xnl2[temp + 7].InnerText.Trim().Trim() + symbol +
                                                   xnl2[temp + 8].InnerText.Trim().Trim() + symbol;
                            }
                            Str_DOM_Val_Addr += xnl2[temp + 9].InnerText.Trim().Trim() + symbol; //only read val address
                        }
                    }
                }
            }
            // TrimEnd removes every trailing comma, so an empty value in the last entry also
            // disappears and that list splits into one fewer element.
            Str_DOM_Name = Str_DOM_Name.TrimEnd(',');
            Str_DOM_Attrib = Str_DOM_Attrib.TrimEnd(',');
            Str_DOM_Dev = Str_DOM_Dev.TrimEnd(',');
            Str_DOM_Comm_Frame = Str_DOM_Comm_Frame.TrimEnd(',');
            Str_DOM_TH_Addr = Str_DOM_TH_Addr.TrimEnd(',');
            Str_DOM_Val_Addr = Str_DOM_Val_Addr.TrimEnd(',');
        }

        /// <summary>
        /// Results shared by both FAWS readers. Groups are separated by "#" and items within a
        /// group by "---". Names in cell 1 equal to "non" continue the previous item, adding their
        /// address, bit, type and initial value after a ",".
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
        /// Reads a host/media FAWS sheet. Title rows start a new group, and the following data rows
        /// fill the item lists of that group. Cell positions: 0 location, 1 name, 2 dev, 3 frame, 4
        /// address, 5 bit, 6 initial value or title marker, 7 type, 8 number, 9 description.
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
            // i counts title rows and j records the title count at which the current group
            // started. j begins at 1 so that the first data row, even without a preceding title,
            // starts a group.
            int i = 0, j = 1;
            string seperate1 = "#", seperate2 = "---", symbol = ",";

            //Take a xml datatype out from xnl(use's file had included several xml datatypes)
            XmlNode xn = xnl[filetabindex];
            xe = (XmlElement)xn;
            string SheetName = xe.GetAttribute("ss:Name");
            xnl1 = xe.ChildNodes[0].ChildNodes;

            foreach (XmlNode xn1 in xnl1)
            {
                //ignore element sheet
                if (xn1.Name == "Row")
                {
                    xe = (XmlElement)xn1;
                    XmlNodeList xnl1 = xe.ChildNodes;

                    int temp = 0;
                    // Reading stops at the first row whose first cell is missing or blank. Every
                    // row that reaches the cell 6 test needs at least seven cells, and data rows
                    // need ten.
                    if (xnl1[temp] == null || xnl1[temp].InnerText.Trim() == "" || xnl1[temp].InnerText.Trim() == null)
                        break;

                    if (xnl1[temp].InnerText.Trim() == "setting") continue;     //Earlier row[0][0] is setting, so we find setting and skip it. don't worry that backup
                    if (xnl1[temp].InnerText.Trim() == "location(row,column)") continue; //row[0][0] is location

                    // A title row adds only its cell 1 text to the "#"-separated title list and
                    // opens the next group; none of its other cells are stored.
                    if (xnl1[temp + 6].InnerText.Trim() == "ASSERT_TITLE")
                    {
                        Str_Ctrl_FAWS_Title += xnl1[temp + 1].InnerText.Trim() + seperate1;
                        i++;
                    }
                    else if (j != i)
                    {
                        // First data row of a group: each list first drops a leading "#" and the
                        // "---" left after the previous group's last item, then opens the new
                        // group with "#".
                        j = i;
                        if (xnl1[temp].InnerText.Trim() != "non")
                        {
                            Str_Ctrl_FAWS_Item_Location = Str_Ctrl_FAWS_Item_Location.TrimStart('#').TrimEnd('-').TrimEnd('-').TrimEnd('-');
                            // Example: title, rows L1 and L2, title, row L3 give "#L1---L2---",
                            // then "L1---L2#L3---", and after the final trim "L1---L2#L3".
                            Str_Ctrl_FAWS_Item_Location += seperate1 + xnl1[temp].InnerText.Trim() + seperate2;
                        }

                        if (xnl1[temp + 1].InnerText.Trim() != "non")
                        {
                            Str_Ctrl_FAWS_Item_Name = Str_Ctrl_FAWS_Item_Name.TrimStart('#').TrimEnd('-').TrimEnd('-').TrimEnd('-');
                            Str_Ctrl_FAWS_Item_Name += seperate1 + xnl1[temp + 1].InnerText.Trim() + seperate2;
                            Str_Ctrl_FAWS_Item_Des_Multi = Str_Ctrl_FAWS_Item_Des_Multi.TrimStart('#').TrimEnd('-').TrimEnd('-').TrimEnd('-');
                            Str_Ctrl_FAWS_Item_Des_Multi += seperate1 + xnl1[temp + 9].InnerText.Trim() + seperate2;

                            Str_Ctrl_FAWS_Item_Num = Str_Ctrl_FAWS_Item_Num.TrimStart('#').TrimEnd('-').TrimEnd('-').TrimEnd('-');
                            Str_Ctrl_FAWS_Item_Num += seperate1 + xnl1[temp + 8].InnerText.Trim() + seperate2;


                            Str_Ctrl_FAWS_Item_Dev = Str_Ctrl_FAWS_Item_Dev.TrimStart('#').TrimEnd('-').TrimEnd('-').TrimEnd('-');
                            Str_Ctrl_FAWS_Item_Dev += seperate1 + xnl1[temp + 2].InnerText.Trim() + seperate2;
                            Str_Ctrl_FAWS_Item_Comm_Frame = Str_Ctrl_FAWS_Item_Comm_Frame.TrimStart('#').TrimEnd('-').TrimEnd('-').TrimEnd('-');
                            Str_Ctrl_FAWS_Item_Comm_Frame += seperate1 + xnl1[temp + 3].InnerText.Trim() + seperate2;
                        }
                        if (xnl1[temp + 1].InnerText.Trim() != "non")
                        {
                            // The trims on these four lists are taken from the front, removing the
                            // "#" that opened the first group. Their entries carry no trailing
                            // "---", since later items are prefixed with it.
                            Str_Ctrl_FAWS_Item_Addr = Str_Ctrl_FAWS_Item_Addr.TrimStart('#').TrimStart('-').TrimStart('-').TrimStart('-');
                            Str_Ctrl_FAWS_Item_Addr += seperate1 + xnl1[temp + 4].InnerText.Trim();
                            Str_Ctrl_FAWS_Item_Bit = Str_Ctrl_FAWS_Item_Bit.TrimStart('#').TrimStart('-').TrimStart('-').TrimStart('-');
                            Str_Ctrl_FAWS_Item_Bit += seperate1 + xnl1[temp + 5].InnerText.Trim();
                            Str_Ctrl_FAWS_Item_Type = Str_Ctrl_FAWS_Item_Type.TrimStart('#').TrimStart('-').TrimStart('-').TrimStart('-');
                            Str_Ctrl_FAWS_Item_Type += seperate1 + xnl1[temp + 7].InnerText.Trim();
                            Str_Ctrl_FAWS_Item_Init_Value = Str_Ctrl_FAWS_Item_Init_Value.TrimStart('#').TrimStart('-').TrimStart('-').TrimStart('-');
                            Str_Ctrl_FAWS_Item_Init_Value += seperate1 + xnl1[temp + 6].InnerText.Trim();
                        }
                        else
                        {
                            // A "non" name on a group's first row still opens the group with
                            // "#---" plus the value, giving that group an empty leading item.
                            Str_Ctrl_FAWS_Item_Addr += seperate1 + seperate2 + xnl1[temp + 4].InnerText.Trim();
                            Str_Ctrl_FAWS_Item_Bit += seperate1 + seperate2 + xnl1[temp + 5].InnerText.Trim();
                            Str_Ctrl_FAWS_Item_Type += seperate1 + seperate2 + xnl1[temp + 7].InnerText.Trim();
                            Str_Ctrl_FAWS_Item_Init_Value += seperate1 + seperate2 + xnl1[temp + 6].InnerText.Trim();

                        }
                    }
                    else//[DB2] column & [DB+n] column
                    {
                        // Later rows of the same group append to the open group with no "#".
                        if (xnl1[temp].InnerText.Trim() != "non")
                        {
                            Str_Ctrl_FAWS_Item_Location += xnl1[temp].InnerText.Trim() + seperate2;
                            Str_Ctrl_FAWS_Item_Num += xnl1[temp + 8].InnerText.Trim() + seperate2;
                            Str_Ctrl_FAWS_Item_Dev += xnl1[temp + 2].InnerText.Trim() + seperate2;
                            Str_Ctrl_FAWS_Item_Comm_Frame += xnl1[temp + 3].InnerText.Trim() + seperate2;
                            Str_Ctrl_FAWS_Item_Des_Multi += xnl1[temp + 9].InnerText.Trim() + seperate2;
                        }

                        if (xnl1[temp + 1].InnerText.Trim() != "non")
                        {
                            Str_Ctrl_FAWS_Item_Name += xnl1[temp + 1].InnerText.Trim() + seperate2;
                        }

                        if (xnl1[temp + 1].InnerText.Trim() != "non")
                        {
                            // A new named item in the open group is separated by "---"; the
                            // address, bit, type and initial value lists use the same separator as
                            // the name list.
                            Str_Ctrl_FAWS_Item_Addr += seperate2 + xnl1[temp + 4].InnerText.Trim();
                            Str_Ctrl_FAWS_Item_Bit += seperate2 + xnl1[temp + 5].InnerText.Trim();
                            Str_Ctrl_FAWS_Item_Type += seperate2 + xnl1[temp + 7].InnerText.Trim();
                            Str_Ctrl_FAWS_Item_Init_Value += seperate2 + xnl1[temp + 6].InnerText.Trim();
                        }
                        else
                        {
                            // Continuation row: its values join the previous item with ",".
                            // Example: item A with address 10 followed by a "non" row with address
                            // 11 gives "10,11".
                            Str_Ctrl_FAWS_Item_Addr += symbol + xnl1[temp + 4].InnerText.Trim();
                            Str_Ctrl_FAWS_Item_Bit += symbol + xnl1[temp + 5].InnerText.Trim();
                            Str_Ctrl_FAWS_Item_Type += symbol + xnl1[temp + 7].InnerText.Trim();
                            Str_Ctrl_FAWS_Item_Init_Value += symbol + xnl1[temp + 6].InnerText.Trim();
                        }
                    }
                }
            }

            // These TrimEnd calls remove every trailing "-", closing the last item; only the
            // leading "#" that no later group removed is left.
            Str_Ctrl_FAWS_Item_Location = Str_Ctrl_FAWS_Item_Location.TrimEnd('-').TrimEnd('-').TrimEnd('-');
            Str_Ctrl_FAWS_Title = Str_Ctrl_FAWS_Title.TrimEnd('#');
            Str_Ctrl_FAWS_Item_Name = Str_Ctrl_FAWS_Item_Name.TrimEnd('-').TrimEnd('-').TrimEnd('-');
            Str_Ctrl_FAWS_Item_Des_Multi = Str_Ctrl_FAWS_Item_Des_Multi.TrimEnd('-').TrimEnd('-').TrimEnd('-');
            Str_Ctrl_FAWS_Item_Dev = Str_Ctrl_FAWS_Item_Dev.TrimEnd('-').TrimEnd('-').TrimEnd('-');
            Str_Ctrl_FAWS_Item_Comm_Frame = Str_Ctrl_FAWS_Item_Comm_Frame.TrimEnd('-').TrimEnd('-').TrimEnd('-');
            Str_Ctrl_FAWS_Item_Addr = Str_Ctrl_FAWS_Item_Addr.TrimEnd('-').TrimEnd('-').TrimEnd('-');
            Str_Ctrl_FAWS_Item_Bit = Str_Ctrl_FAWS_Item_Bit.TrimEnd('-').TrimEnd('-').TrimEnd('-');
            Str_Ctrl_FAWS_Item_Init_Value = Str_Ctrl_FAWS_Item_Init_Value.TrimEnd('-').TrimEnd('-').TrimEnd('-');
            // The type list is only stripped of trailing commas, so its trailing "-" characters,
            // if any, remain.
            Str_Ctrl_FAWS_Item_Type = Str_Ctrl_FAWS_Item_Type.TrimEnd(',');
            Str_Ctrl_FAWS_Item_Num = Str_Ctrl_FAWS_Item_Num.TrimEnd('-').TrimEnd('-').TrimEnd('-');
        }

        /// <summary>
        /// Same row layout and group logic as Read_HM_Ctrl_FAWS, with three differences: a title is
        /// any row whose cell 6 contains "TITLE" in any case, a name of "Dummy" adds nothing to the
        /// address, bit, type and initial value lists, and the type list is reformatted at the end.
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
            int i = 0, j = 1;
            string seperate1 = "#", seperate2 = "---", symbol = ",";

            //Take a xml datatype out from xnl(use's file had included several xml datatypes)
            XmlNode xn = xnl[filetabindex];
            xe = (XmlElement)xn;
            string SheetName = xe.GetAttribute("ss:Name");
            xnl1 = xe.ChildNodes[0].ChildNodes;

            foreach (XmlNode xn1 in xnl1)
            {
                //ignore element sheet
                if (xn1.Name == "Row")
                {
                    xe = (XmlElement)xn1;
                    XmlNodeList xnl1 = xe.ChildNodes;

                    int temp = 0;
                    if (xnl1[temp] == null || xnl1[temp].InnerText.Trim() == "" || xnl1[temp].InnerText.Trim() == null)
                        break;

                    if (xnl1[temp].InnerText.Trim() == "setting") continue;     //Earlier row[0][0] is setting, so we find setting and skip it. don't worry that backup
                    if (xnl1[temp].InnerText.Trim() == "location(row,column)") continue; //row[0][0] is location

                    // Matches "TITLE" anywhere in cell 6, ignoring case, where the host/media
                    // reader requires "ASSERT_TITLE" exactly.
                    if (xnl1[temp + 6].InnerText.Trim().IndexOf("TITLE", StringComparison.OrdinalIgnoreCase) != -1)
                    {
                        Str_Ctrl_FAWS_Title += xnl1[temp + 1].InnerText.Trim() + seperate1;
                        i++;
                    }
                    else if (j != i)
                    {
                        j = i;
                        if (xnl1[temp].InnerText.Trim() != "non")
                        {
                            Str_Ctrl_FAWS_Item_Location = Str_Ctrl_FAWS_Item_Location.TrimStart('#').TrimEnd('-').TrimEnd('-').TrimEnd('-');
                            Str_Ctrl_FAWS_Item_Location += seperate1 + xnl1[temp].InnerText.Trim() + seperate2;
                        }

                        if (xnl1[temp + 1].InnerText.Trim() != "non")
                        {
                            Str_Ctrl_FAWS_Item_Name = Str_Ctrl_FAWS_Item_Name.TrimStart('#').TrimEnd('-').TrimEnd('-').TrimEnd('-');
                            Str_Ctrl_FAWS_Item_Name += seperate1 + xnl1[temp + 1].InnerText.Trim() + seperate2;
                            Str_Ctrl_FAWS_Item_Des_Multi = Str_Ctrl_FAWS_Item_Des_Multi.TrimStart('#').TrimEnd('-').TrimEnd('-').TrimEnd('-');
                            Str_Ctrl_FAWS_Item_Des_Multi += seperate1 + xnl1[temp + 9].InnerText.Trim() + seperate2;

                            Str_Ctrl_FAWS_Item_Num = Str_Ctrl_FAWS_Item_Num.TrimStart('#').TrimEnd('-').TrimEnd('-').TrimEnd('-');
                            Str_Ctrl_FAWS_Item_Num += seperate1 + xnl1[temp + 8].InnerText.Trim() + seperate2;


                            Str_Ctrl_FAWS_Item_Dev = Str_Ctrl_FAWS_Item_Dev.TrimStart('#').TrimEnd('-').TrimEnd('-').TrimEnd('-');
                            Str_Ctrl_FAWS_Item_Dev += seperate1 + xnl1[temp + 2].InnerText.Trim() + seperate2;
                            Str_Ctrl_FAWS_Item_Comm_Frame = Str_Ctrl_FAWS_Item_Comm_Frame.TrimStart('#').TrimEnd('-').TrimEnd('-').TrimEnd('-');
                            Str_Ctrl_FAWS_Item_Comm_Frame += seperate1 + xnl1[temp + 3].InnerText.Trim() + seperate2;
                        }
                        // "Dummy" is tested before "non". A Dummy name is still added to the name,
                        // number, dev, frame and description lists above, since it is not "non".
                        if (xnl1[temp + 1].InnerText.Trim() != "Dummy")
                        {
                            if (xnl1[temp + 1].InnerText.Trim() != "non")
                            {
                                Str_Ctrl_FAWS_Item_Addr = Str_Ctrl_FAWS_Item_Addr.TrimStart('#').TrimStart('-').TrimStart('-').TrimStart('-');
                                Str_Ctrl_FAWS_Item_Addr += seperate1 + xnl1[temp + 4].InnerText.Trim();
                                Str_Ctrl_FAWS_Item_Bit = Str_Ctrl_FAWS_Item_Bit.TrimStart('#').TrimStart('-').TrimStart('-').TrimStart('-');
                                Str_Ctrl_FAWS_Item_Bit += seperate1 + xnl1[temp + 5].InnerText.Trim();
                                Str_Ctrl_FAWS_Item_Type = Str_Ctrl_FAWS_Item_Type.TrimStart('#').TrimStart('-').TrimStart('-').TrimStart('-');
                                Str_Ctrl_FAWS_Item_Type += seperate1 + xnl1[temp + 7].InnerText.Trim();
                                Str_Ctrl_FAWS_Item_Init_Value = Str_Ctrl_FAWS_Item_Init_Value.TrimStart('#').TrimStart('-').TrimStart('-').TrimStart('-');
                                Str_Ctrl_FAWS_Item_Init_Value += seperate1 + xnl1[temp + 6].InnerText.Trim();
                            }
                            else
                            {
                                Str_Ctrl_FAWS_Item_Addr += seperate1 + seperate2 + xnl1[temp + 4].InnerText.Trim();
                                Str_Ctrl_FAWS_Item_Bit += seperate1 + seperate2 + xnl1[temp + 5].InnerText.Trim();
                                Str_Ctrl_FAWS_Item_Type += seperate1 + seperate2 + xnl1[temp + 7].InnerText.Trim();
                                Str_Ctrl_FAWS_Item_Init_Value += seperate1 + seperate2 + xnl1[temp + 6].InnerText.Trim();

                            }
                        }
                        else
                        {
                            // A Dummy first row opens the group in the four value lists with a
                            // bare "#", so the group starts with no value.
                            Str_Ctrl_FAWS_Item_Addr = Str_Ctrl_FAWS_Item_Addr.TrimStart('#').TrimStart('-').TrimStart('-').TrimStart('-') + seperate1;
                            Str_Ctrl_FAWS_Item_Bit = Str_Ctrl_FAWS_Item_Bit.TrimStart('#').TrimStart('-').TrimStart('-').TrimStart('-') + seperate1;
                            Str_Ctrl_FAWS_Item_Type = Str_Ctrl_FAWS_Item_Type.TrimStart('#').TrimStart('-').TrimStart('-').TrimStart('-') + seperate1;
                            Str_Ctrl_FAWS_Item_Init_Value = Str_Ctrl_FAWS_Item_Init_Value.TrimStart('#').TrimStart('-').TrimStart('-').TrimStart('-') + seperate1;
                        }
                    }
                    else//[DB2] column & [DB+n] column
                    {
                        if (xnl1[temp].InnerText.Trim() != "non")
                        {
                            Str_Ctrl_FAWS_Item_Location += xnl1[temp].InnerText.Trim() + seperate2;
                            Str_Ctrl_FAWS_Item_Num += xnl1[temp + 8].InnerText.Trim() + seperate2;
                            Str_Ctrl_FAWS_Item_Dev += xnl1[temp + 2].InnerText.Trim() + seperate2;
                            Str_Ctrl_FAWS_Item_Comm_Frame += xnl1[temp + 3].InnerText.Trim() + seperate2;
                            Str_Ctrl_FAWS_Item_Des_Multi += xnl1[temp + 9].InnerText.Trim() + seperate2;
                        }

                        if (xnl1[temp + 1].InnerText.Trim() != "non")
                        {
                            Str_Ctrl_FAWS_Item_Name += xnl1[temp + 1].InnerText.Trim() + seperate2;
                        }
                        // Within a group, a Dummy row adds nothing to these four lists, so they
                        // hold fewer items than the name list.
                        if (xnl1[temp + 1].InnerText.Trim() != "Dummy")//Dummy block
                        {
                            if (xnl1[temp + 1].InnerText.Trim() != "non")
                            {
                                Str_Ctrl_FAWS_Item_Addr += seperate2 + xnl1[temp + 4].InnerText.Trim();
                                Str_Ctrl_FAWS_Item_Bit += seperate2 + xnl1[temp + 5].InnerText.Trim();
                                Str_Ctrl_FAWS_Item_Type += seperate2 + xnl1[temp + 7].InnerText.Trim();
                                Str_Ctrl_FAWS_Item_Init_Value += seperate2 + xnl1[temp + 6].InnerText.Trim();
                            }
                            else
                            {
                                Str_Ctrl_FAWS_Item_Addr += symbol + xnl1[temp + 4].InnerText.Trim();
                                Str_Ctrl_FAWS_Item_Bit += symbol + xnl1[temp + 5].InnerText.Trim();
                                Str_Ctrl_FAWS_Item_Type += symbol + xnl1[temp + 7].InnerText.Trim();
                                Str_Ctrl_FAWS_Item_Init_Value += symbol + xnl1[temp + 6].InnerText.Trim();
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

            //use for split addr and bit in each item
            string file_addr = "", file_type, file_num;
            // Reformats the type list group by group. The list is split on "#" in step with the
            // number and name lists, so all three must have the same group count or the indexing
            // below throws IndexOutOfRangeException.
            file_type = Str_Ctrl_FAWS_Item_Type;
            file_num = Str_Ctrl_FAWS_Item_Num;
            string seperate3 = "---";
            string[] cell_type = file_type.Split('#');
            string[] cell_num = file_num.Split('#');
            string[] cell_name = Str_Ctrl_FAWS_Item_Name.Split('#');
            //split addr and bit by -- in each item, then split data by ,
            for (int i1 = 0; i1 < cell_type.Length; i1++)
            {
                // RemoveEmptyEntries drops the empty pieces, so the empty leading group produced
                // by a leftover "#" adds no items, only a "#" to the result.
                string[] str_file_type = cell_type[i1].Trim().Split(new string[] { seperate3 }, StringSplitOptions.RemoveEmptyEntries);
                // Num is split like Type and paired with the names: each Type item takes the next
                // count that is not a "Dummy" name's; a shorter Num list throws IndexOutOfRangeException.
                string[] str_file_num = cell_num[i1].Split(new string[] { seperate3 }, StringSplitOptions.RemoveEmptyEntries);
                string[] str_file_name = cell_name[i1].Split(new string[] { seperate3 }, StringSplitOptions.RemoveEmptyEntries);
                // n is reset for each group and passed by ref, so successive items of the group
                // advance through that group's number and name entries.
                int n = 0;

                for (int j1 = 0; j1 < str_file_type.Length; j1++)
                {
                    string[] temp1 = str_file_type[j1].Split(',');
                    int row_num = Cls_Utility.NextItemCount(str_file_name, str_file_num, ref n);
                    string temp = "";

                    for (int k1 = 0; k1 < temp1.Length; k1++)
                    {
                        // A row count of 0 from NextItemCount would make this modulo throw
                        // DivideByZeroException.
                        if (k1 % row_num == 0)
                        {
                            temp += "s," + temp1[k1] + ",";
                        }
                        else
                        {
                            temp += temp1[k1] + ",";
                        }
                    }
                    // This runs once at the end: it strips the leading "s,"
                    // added when k1 is 0, so only the first group of an item loses its marker.
                    // Example: values "1,2,3,4" with a row count of 2 give "1,2,s,3,4", each
                    // later group of row_num values being preceded by "s,".
                    temp = temp.TrimStart('s').TrimStart(',');
                    file_addr += temp.TrimEnd(',') + seperate3;
                }

                // A "#" after each group keeps the group layout; the last one is removed below.
                file_addr += '#';
            }
            // After the lane reader, Str_Ctrl_FAWS_Item_Type holds the marked form ("1,2,s,3,4"),
            // while the host/media reader leaves it without markers.
            Str_Ctrl_FAWS_Item_Type = file_addr.TrimEnd('#');

        }

        /// <summary>
        /// Results of Read_PRBS: the lane count, "|"-separated pattern blocks, "-"-separated enable
        /// triples, a comma list of error-count entries and one bit-count string.
        /// </summary>
        public static int Int_PRBS_Lane;
        public static string Str_Pattern;
        public static string Str_EN;
        public static string Str_ERRC;
        public static string Str_BitCount;
        /// <summary>
        /// Classifies each row by the exact, untrimmed text of its first cell and stops at the
        /// first row with a missing or empty first cell. "pattern" and "Error Count" rows also pull
        /// values from the rows that follow them.
        /// </summary>
        public static void Read_PRBS()
        {
            Int_PRBS_Lane = 0;
            Str_Pattern = "";
            Str_EN = "";
            Str_ERRC = "";
            Str_BitCount = "";

            //Take a xml datatype out from xnl(use's file had included several xml datatypes)
            XmlNode xn = xnl[filetabindex];
            xe = (XmlElement)xn;
            string SheetName = xe.GetAttribute("ss:Name");
            xnl1 = xe.ChildNodes[0].ChildNodes;

            foreach (XmlNode xn1 in xnl1)
            {
                //ignore element sheet
                if (xn1.Name == "Row")
                {
                    xe = (XmlElement)xn1;
                    XmlNodeList xnl2 = xe.ChildNodes;

                    int temp = 0;
                    if (xnl2[temp] == null || xnl2[temp].InnerText == null || xnl2[temp].InnerText == "")
                        break;
                    if (xnl2[temp].InnerText == "type")
                    {
                        // Each "type" row adds cells 1 to 3 as one triple; the final Trim('-')
                        // removes the separator at both ends. Example: rows a,b,c and d,e,f give
                        // "a,b,c-d,e,f".
                        Str_EN += xnl2[temp + 1].InnerText.Trim() + "," + xnl2[temp + 2].InnerText.Trim() + "," + xnl2[temp + 3].InnerText.Trim() + "-";
                    }
                    else if (xnl2[temp].InnerText == "pattern")
                    {
                        // A pattern block has the form "c2,c3-c4," followed by the first cell of
                        // each following row. Example: cells x,y,z and two value rows v1, v2 give
                        // "x,y-z,v1,v2|".
                        Str_Pattern += xnl2[temp + 2].InnerText + "," + xnl2[temp + 3].InnerText + "-";
                        Str_Pattern += xnl2[temp + 4].InnerText + ",";
                        XmlNode xn2 = xn1.NextSibling;
                        // Follows NextSibling until a "pattern" or "PRBS BIT Count" row; without
                        // one, xn2 becomes null and this throws NullReferenceException. The outer
                        // foreach later visits the same rows, and adds from them only if their
                        // first cell matches a keyword.
                        while (xn2.ChildNodes[0].InnerText != "pattern" && xn2.ChildNodes[0].InnerText != "PRBS BIT Count")
                        {
                            Str_Pattern += xn2.ChildNodes[0].InnerText + ",";
                            xn2 = xn2.NextSibling;
                        }
                        Str_Pattern = Str_Pattern.TrimEnd(',') + "|";
                    }
                    else if (xnl2[temp].InnerText == "PRBS BIT Count")
                    {
                        Str_BitCount = xnl2[temp + 1].InnerText.Trim();
                    }
                    else if (xnl2[temp].InnerText == "Lane Number")
                    {
                        // Not wrapped in a try: non-numeric text in cell 1 throws FormatException
                        // and the file is left open.
                        Int_PRBS_Lane = int.Parse(xnl2[temp + 1].InnerText);
                    }
                    else if (xnl2[temp].InnerText == "Error Count")
                    {
                        // Adds cell 2 of this row, then the second cell of each following row up
                        // to the "BER Calculation" row, which must exist or xn2 becomes null and
                        // throws.
                        Str_ERRC += xnl2[temp + 2].InnerText.Trim() + ",";
                        XmlNode xn2 = xn1.NextSibling;
                        while (xn2.ChildNodes[0].InnerText != "BER Calculation")
                        {
                            Str_ERRC += xn2.ChildNodes[1].InnerText + ",";
                            xn2 = xn2.NextSibling;
                        }
                    }
                    else if (xnl2[temp].InnerText == "BER Calculation")
                    {

                    }
                }
            }
            // The error list is trimmed only at the end and the pattern list only of its last "|",
            // so empty values there are lost.
            Str_Pattern = Str_Pattern.TrimEnd('|');
            Str_EN = Str_EN.Trim('-');
            Str_ERRC = Str_ERRC.TrimEnd(',');
        }

        /// <summary>
        /// Results of Read_Rx_Control, each a comma-separated list; the name list holds distinct
        /// names, and every other list holds one entry per data row.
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
        /// <summary>
        /// Same row walk as Read_DOM: a blank first cell stops reading, "setting" gives the channel
        /// count from cell 4, "type" rows are skipped, and data rows read cells 1 to 10, so each
        /// needs at least eleven cells.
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

            int i = 0, j = 0;
            string symbol = ",";

            //Take a xml datatype out from xnl(use's file had included several xml datatypes)
            XmlNode xn = xnl[filetabindex];
            xe = (XmlElement)xn;
            string sheetName = xe.GetAttribute("ss:Name");
            xnl1 = xe.ChildNodes[0].ChildNodes;

            foreach (XmlNode xn1 in xnl1)
            {
                //ignore element sheet
                if (xn1.Name == "Row")
                {
                    xe = (XmlElement)xn1;
                    XmlNodeList xnl2 = xe.ChildNodes;

                    int temp = 0;
                    if (xnl2[temp] == null || xnl2[temp].InnerText == null || xnl2[temp].InnerText == "")
                        break;
                    string type = xnl2[temp].InnerText.Trim().Trim();

                    if (type == "setting")
                    {
                        Int_Rx_Control_Channel_Num = int.Parse(xnl2[temp + 4].InnerText.Trim());
                    }
                    else if (type == "type")
                    {

                    }
                    else
                    {
                        // Here the number tracked in j comes from cell 2, not cell 4 as in
                        // Read_DOM; non-numeric text throws FormatException.
                        i = Convert.ToInt32(xnl2[temp + 2].InnerText.Trim());
                        if (j == i)//[DB2] column & [DB+n] column
                        {
                            // A name already an entry of the list is not added again,
                            // but every row still adds its address, format, length, MSB, LSB, dev,
                            // frame and delay entries. The name list can therefore be shorter than
                            // these lists.
                            if (("," + Str_Rx_Control_Name).IndexOf("," + xnl2[temp + 1].InnerText.Trim().Trim() + ",", StringComparison.OrdinalIgnoreCase) == -1)
                            {
                                // The match wraps the name in commas on both sides, so only a
                                // whole entry matches. Example: with the list "A,B," a row named
                                // "b" searches ",b," in ",A,B," and finds it, while "AB" would
                                // still be added.
                                Str_Rx_Control_Name += xnl2[temp + 1].InnerText.Trim().Trim() + symbol;

                            }
                            Str_Rx_Control_Addr += xnl2[temp + 3].InnerText.Trim().Trim() + symbol;   //only read val address
                            Str_Rx_Control_DataFormat += xnl2[temp + 4].InnerText.Trim().Trim() + symbol;
                            Str_Rx_Control_DataLength += xnl2[temp + 5].InnerText.Trim().Trim() + symbol;
                            Str_Rx_Control_MSB += xnl2[temp + 6].InnerText.Trim().Trim() + symbol;
                            Str_Rx_Control_LSB += xnl2[temp + 7].InnerText.Trim() + symbol;
                            Str_Rx_Control_Dev += xnl2[temp + 8].InnerText.Trim() + symbol;
                            Str_Rx_Control_Comm_Frame += xnl2[temp + 9].InnerText.Trim() + symbol;
                            Str_Rx_Control_Delay += xnl2[temp + 10].InnerText.Trim() + symbol;
                        }
                        else
                        {
                            j = i;
                            if (("," + Str_Rx_Control_Name).IndexOf("," + xnl2[temp + 1].InnerText.Trim().Trim() + ",", StringComparison.OrdinalIgnoreCase) == -1)
                            {
                                Str_Rx_Control_Name += xnl2[temp + 1].InnerText.Trim().Trim() + symbol;
                            }
                            Str_Rx_Control_Addr += xnl2[temp + 3].InnerText.Trim().Trim() + symbol;   //only read val address
                            Str_Rx_Control_DataFormat += xnl2[temp + 4].InnerText.Trim().Trim() + symbol;
                            Str_Rx_Control_DataLength += xnl2[temp + 5].InnerText.Trim().Trim() + symbol;
                            Str_Rx_Control_MSB += xnl2[temp + 6].InnerText.Trim().Trim() + symbol;
                            Str_Rx_Control_LSB += xnl2[temp + 7].InnerText.Trim() + symbol;
                            Str_Rx_Control_Dev += xnl2[temp + 8].InnerText.Trim() + symbol;
                            Str_Rx_Control_Comm_Frame += xnl2[temp + 9].InnerText.Trim() + symbol;
                            Str_Rx_Control_Delay += xnl2[temp + 10].InnerText.Trim() + symbol;
                        }
                    }
                }
            }
            // TrimEnd removes every trailing comma, so an empty value in the last row also
            // disappears from that list.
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
