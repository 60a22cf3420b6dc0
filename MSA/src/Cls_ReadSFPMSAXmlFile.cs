/*
 * Loads settings for the MSA screens from a text ini file and from SpreadsheetML workbooks, and
 * publishes them as static fields holding lists joined by delimiters. ReadXml picks a parser from
 * the file name, OpenFile loads the workbook and chooses one worksheet, the chosen Read_ method
 * walks that worksheet's rows into its own fields, and CloseFile drops the document. The XML
 * readers share the static document, worksheet list, row list, cursor element and sheet index. A
 * Read_ method therefore works only after a successful OpenFile and before CloseFile, and one read
 * must finish before another starts. Each Read_ method clears its output fields first, so a failed
 * open leaves earlier results in place while a parse replaces them.
 */
using System;
using System.Windows.Forms;
using System.Xml;
using System.IO;


namespace MSA
{
    /// <summary>
    /// Has no instance members; every field and method is static, so all callers share one set of
    /// results.
    /// </summary>
    class Cls_ReadSFPMSAXmlFile
    {
        /// <summary>
        /// The loaded workbook; each OpenFile replaces it and CloseFile sets it to null.
        /// </summary>
        static XmlDocument xmlDoc;
        /// <summary>
        /// Shared cursor element. OpenFile sets it to the root, then each Read_ method points it at
        /// the chosen worksheet and then at each row in turn, so after a read it holds only the
        /// last row visited.
        /// </summary>
        static XmlElement xe;
        /// <summary>
        /// Worksheet element under test while OpenFile scans the sheet names; CloseFile does not
        /// clear it.
        /// </summary>
        static XmlElement xe_temp;
        /// <summary>
        /// Root element of the loaded workbook.
        /// </summary>
        static XmlNode xnroot;
        /// <summary>
        /// All Worksheet elements of the workbook in document order; filetabindex is a position in
        /// this list.
        /// </summary>
        static XmlNodeList xnl;
        /// <summary>
        /// Child nodes of the chosen worksheet's first child, which every reader treats as the list
        /// of rows.
        /// </summary>
        static XmlNodeList xnl1;
        /// <summary>
        /// Position of the sheet to parse, chosen by OpenFile; stays 0 when no sheet name passes
        /// its filter.
        /// </summary>
        static int filetabindex = 0;

        public static int Int_DOM_Channel_Num = 0; /*DOM channel total number*/
        public static string Str_DOM_Name = ""; /*DOM item setting name*/
        public static string Str_DOM_Attrib = ""; /*DOM item setting attribute*/
        public static string Str_DOM_TH_Addr = ""; /*DOM item setting operation range address for R/W*/
        public static string Str_DOM_Val_Addr = ""; /*DOM read back value address*/
        public static string Str_DOM_Dev = ""; /*DOM item setting device*/
        public static string Str_DOM_Comm_Frame = ""; /*DOM item comm frame*/
        public static string Str_DOM_Range = ""; /*DOM item comm range*/

        public static string Str_Ctrl_FAWS_Item_Location = ""; /*Control FAWS item location*/
        public static string Str_Ctrl_FAWS_Title = ""; /*Control FAWS title item address*/
        public static string Str_Ctrl_FAWS_Item_Name = ""; /*Control FAWS item setting name*/
        public static string Str_Ctrl_FAWS_Item_Dev = ""; /*Control FAWS item device*/
        public static string Str_Ctrl_FAWS_Item_Comm_Frame = ""; /*Control FAWS item comm frame*/
        public static string Str_Ctrl_FAWS_Item_Addr = ""; /*Control FAWS item setting address*/
        public static string Str_Ctrl_FAWS_Item_Bit = ""; /*Control FAWS item setting bit*/
        public static string Str_Ctrl_FAWS_Item_Init_Value = ""; /*Control FAWS item setting init value*/
        public static string Str_Ctrl_FAWS_Item_Type = ""; /*Control FAWS item setting type*/
        public static string Str_Ctrl_FAWS_Item_Num = ""; /*Control FAWS item setting number*/
        public static string Str_Ctrl_FAWS_Item_Des_Multi = ""; /*Control FAWS item multi description*/
        
        /// <summary>
        /// Results of Read_Channel_Controls: the channel count from the setting row, and
        /// comma-joined lists that get one entry per data row, except the name list, which skips
        /// names already listed.
        /// </summary>
        public static int Int_Ch_Control_Channel_Num = 0;
        public static string Str_Ch_Control_Name  = "";
        public static string Str_Ch_Control_Addr  = "";
        public static string Str_Ch_Control_DataFormat  = "";
        public static string Str_Ch_Control_DataLength  = "";
        public static string Str_Ch_Control_MSB  = "";
        public static string Str_Ch_Control_LSB  = "";
        public static string Str_Ch_Control_Dev  = "";
        public static string Str_Ch_Control_Comm_Frame  = "";
        public static string Str_Ch_Control_Delay  = "";
        public static string Str_Ch_Control_NominalMin = "";
        public static string Str_Ch_Control_NominalMax = "";

        /// <summary>
        /// Results of Read_Rx_Control, laid out like the channel-control fields but without the
        /// nominal limits.
        /// </summary>
        public static int Int_Rx_Control_Channel_Num = 0;
        public static string Str_Rx_Control_Name = "";
        public static string Str_Rx_Control_Addr = "";
        public static string Str_Rx_Control_DataFormat = "";
        public static string Str_Rx_Control_DataLength = "";
        public static string Str_Rx_Control_MSB = "";
        public static string Str_Rx_Control_LSB = "";
        public static string Str_Rx_Control_Dev = "";
        public static string Str_Rx_Control_Comm_Frame = "";
        public static string Str_Rx_Control_Delay = "";

        /// <summary>
        /// Tuning results; Read_Tuning clears all four but fills only Str_Tuning.
        /// </summary>
        public static string Str_Implementation = "";
        public static string Str_Wavelength = "";
        public static string Str_Frequency = "";
        public static string Str_Tuning = "";

        /// <summary>
        /// Values that Read_MSA_Config_ini takes from the ini file by line position.
        /// </summary>
        public static string Str_MSA_Info = "";
        public static string Str_MSA_Component = "";
        public static string Str_MSA_Function = "";

        /// <summary>
        /// Reads the ini file by line position. The line at zero-based index 7 goes to
        /// Str_MSA_Info, index 9 goes to Str_MSA_Component, and every line after index 10 is joined
        /// with '#' into Str_MSA_Function. Returns 1 whenever the file exists, even if it is too
        /// short to fill every field. Returns 0 after an error box when the file does not exist.
        /// </summary>
        public static int Read_MSA_Config_ini()
        {
            // Cleared first, so a missing file or a short file leaves these empty rather than
            // holding values from an earlier call.
            Str_MSA_Info = "";
            Str_MSA_Component = "";
            Str_MSA_Function = "";
            String iniPath = Utility.GlobalPaths.MSAIniFileFullPath;
            String str = "";
            if (File.Exists(iniPath))
            {
                // File.Exists has already been checked, so OpenOrCreate opens the existing file;
                // access is read-only.
                FileStream fs = new FileStream(iniPath, FileMode.OpenOrCreate, FileAccess.Read);
                StreamReader iniReader = new StreamReader(fs);
                iniReader.BaseStream.Seek(0, SeekOrigin.Begin);
                // Zero-based count of lines read so far; it decides which field the current line
                // feeds.
                int index = 0;
                // Peek returns -1 at the end of the stream, so the loop stops after the last line,
                // even when that line is empty.
                while (iniReader.Peek() > -1)
                {
                    str = iniReader.ReadLine();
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
                        // The line at index 10 has just been read into str and is not stored.
                        // Collection starts with the next line and takes every remaining line, so
                        // lines "f1" and "f2" after it make the field "f1#f2#" before the trim.
                        while (iniReader.Peek() > -1)
                        {
                            Str_MSA_Function = Str_MSA_Function + iniReader.ReadLine() + "#";
                        }
                        // TrimEnd removes every trailing '#', so trailing empty lines also
                        // disappear: "f1#f2###" becomes "f1#f2".
                        Str_MSA_Function = Str_MSA_Function.TrimEnd('#');
                        // The inner loop has used up the reader, so the outer loop is left at
                        // once.
                        break;
                    }
                    index++;
                }
                // Closing the reader also closes the FileStream it wraps.
                iniReader.Close();
                return 1;
            }
            else
            {
                MessageBox.Show(iniPath + "can not be loaded,\r\nplease check if it does not exist or is used by other program.", "Load Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return 0;
            }
        }

        /// <summary>
        /// read DOM item
        /// </summary>
        public static int ReadXml(String name)
        {
            // The workbook is expected at the MSA folder as name plus ".xml". The same name
            // chooses the parser, so "Lane_Ctrl_FAWS" opens Lane_Ctrl_FAWS.xml and runs
            // Read_Lane_Ctrl_FAWS.
            String path = Path.Combine(Utility.GlobalPaths.MSAFolderFullPath, String.Format("{0}.xml", name));

            // The substring tests ignore case and run in this order, and the first match wins. A
            // name holding both "DOM" and "Rx" is parsed as DOM, and "Rx_Controls" goes to
            // Read_Channel_Controls, not Read_Rx_Control.
            if (name.IndexOf("DOM", StringComparison.OrdinalIgnoreCase) != -1)
            {
                if (OpenFile(path) == 1)
                {
                    Read_DOM();
                    CloseFile();
                    return 1;
                }
                // 0 means the workbook could not be loaded; OpenFile has already shown its
                // warning, and the output fields keep their previous values.
                return 0;
            }
            else if (name.IndexOf("Ctrl_FAWS", StringComparison.OrdinalIgnoreCase) != -1)
            {
                if (OpenFile(path) == 1)
                {
                    // Within the Ctrl_FAWS branch, "Lane" anywhere in the name (ignoring case)
                    // selects the lane reader, and any other name uses the HM reader.
                    if (name.IndexOf("Lane", StringComparison.OrdinalIgnoreCase) != -1)
                    {
                        Read_Lane_Ctrl_FAWS();
                    }
                    else
                    {
                        Read_HM_Ctrl_FAWS();
                    }
                    // Releases the shared document and row lists once the parser has filled its
                    // fields.
                    CloseFile();
                    return 1;
                }
                return 0;
            }
            else if (name.IndexOf("Controls", StringComparison.OrdinalIgnoreCase) != -1)
            {
                if (OpenFile(path) == 1)
                {
                    Read_Channel_Controls();
                    CloseFile();
                    return 1;
                }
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
                return 0;
            }
            else if (name.IndexOf("Wavelength", StringComparison.OrdinalIgnoreCase) != -1)
            {
                if (OpenFile(path) == 1)
                {
                    Read_Tuning();
                    CloseFile();
                    return 1;
                }
                return 0;
            }
            // A name matching none of the substrings returns 0 without opening a file or showing a
            // message.
            return 0;
        }

        /// <summary>
        /// Loads the workbook at path into the shared fields and chooses the worksheet to parse.
        /// Returns 1 on success. The whole body sits in a catch-all, so any failure to load or
        /// select shows a warning and returns 0.
        /// </summary>
        public static int OpenFile(String path)
        {
            try
            {
                xmlDoc = new XmlDocument(); //Xml document
                xmlDoc.Load(path); //load xml file
                // SpreadsheetML elements sit in a default namespace, so XPath needs a prefix bound
                // to it; an unprefixed "//Worksheet" would match nothing.
                XmlNamespaceManager ns = new XmlNamespaceManager(xmlDoc.NameTable);
                ns.AddNamespace("ns", "urn:schemas-microsoft-com:office:spreadsheet"); 
                xnroot = xmlDoc.DocumentElement;
                xe = (XmlElement)xnroot;
                // Selects every Worksheet element anywhere in the document, in document order.
                xnl = (XmlNodeList)xe.SelectNodes("//ns:Worksheet", ns);
                // Reset so that a file with no qualifying sheet falls back to the first worksheet
                // rather than to a position left by an earlier file.
                filetabindex = 0;
                for (int i = 0; i < xnl.Count; i++)
                {
                    xe_temp = (XmlElement)xnl.Item(i);
                    // GetAttribute matches the qualified name, so this finds the sheet name only
                    // when the file writes it with the ss prefix. Otherwise it returns an empty
                    // string, which passes the filter below.
                    String str = xe_temp.GetAttribute("ss:Name");
                    // The last worksheet whose name contains none of "Sheet" (any case), "GUI" and
                    // "DATABASE" (exact case) wins, because later matches overwrite earlier ones.
                    // Example: sheets "Sheet1", "DOM", "GUI", "DOM_ext" give index 3; sheets
                    // "Sheet1" and "GUI" leave it at 0.
                    if (str.IndexOf("Sheet", StringComparison.OrdinalIgnoreCase) == -1 && 
                        str.IndexOf("GUI") == -1 && 
                        str.IndexOf("DATABASE") == -1)
                    {
                        filetabindex = i;
                    }
                }
               
                ns = null;
                return 1;
            }
            catch
            {
                // Reached on any failure, such as a missing file, a file held by another program
                // or malformed XML. Callers must check for 0 before calling a Read_ method.
                MessageBox.Show(path + "can not be loaded,\r\nplease check if it does not exist or is used by other program.", "Load Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return 0;
            }
        }

        /// <summary>
        /// Drops the references to the loaded workbook. xe_temp and filetabindex keep their values,
        /// and the next OpenFile resets filetabindex. A Read_ method called after this throws
        /// NullReferenceException, because the worksheet list is null.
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
        /// Parses the DOM sheet into comma-joined lists, using the group index that each data row
        /// carries in column 4. An item is added once per distinct name: the name with its unit
        /// from column 2, attribute, device, comm frame, and four threshold addresses from columns
        /// 5 to 8. The range triple from columns 12 to 14 is added only when the index changes. The
        /// value address from column 9 is added for every row, so the lists can differ in length.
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
            Str_DOM_Range = "";
            // index is the group value of the current row, and lastindex is that of the previous
            // data row. lastindex starts at 0, so a first data row with index 0 counts as no
            // change and adds no range.
            int index = 0;
            int lastindex = 0;
            String str = ",";

            // Reads the sheet OpenFile chose; xnl is null unless OpenFile succeeded and CloseFile
            // has not yet run.
            XmlNode node_setting = (XmlNode)xnl.Item(filetabindex);//get sheet
            xe = (XmlElement)node_setting;
            String str_temp = xe.GetAttribute("ss:Name");
            // The worksheet's first child must be its Table element. Its children are the rows
            // plus any Column elements, which the Row name test below skips.
            xnl1 = xe.ChildNodes[0].ChildNodes;//get rows

            foreach (XmlNode node_item in xnl1)
            {
                if (node_item.Name == "Row")
                {
                    xe = (XmlElement)node_item;
                    // Cells are taken by position among the row's child nodes, so every column up
                    // to the last one read must be written as a Cell element. A row that skips
                    // empty cells with ss:Index shifts all later columns.
                    XmlNodeList xnl_cell = xe.ChildNodes; //get cells
                    int i = 0;
                    // The first row whose first cell is missing or empty ends the whole sheet, not
                    // just that row, so blank rows must not separate data rows. A first cell
                    // holding only spaces does not end it, because this test does not trim.
                    if (xnl_cell[i] == null || xnl_cell[i].InnerText == null || xnl_cell[i].InnerText == "")
                    {
                        break;
                    }
                    else if (xnl_cell[i].InnerText.Trim().Trim() == "setting")
                    {
                        // The setting row gives the channel count in column 4. int.Parse throws on
                        // a blank or non-numeric value, and a later setting row would overwrite
                        // the count.
                        Int_DOM_Channel_Num = int.Parse(xnl_cell[i + 4].InnerText.Trim());
                    }
                    else if (xnl_cell[i].InnerText.Trim().Trim() == "type")
                    {
                        //do nothing
                    }
                    else
                    {
                        // Convert.ToInt32 throws FormatException on an empty or non-numeric index
                        // cell. The exception leaves ReadXml with the fields partly filled.
                        index = System.Convert.ToInt32(xnl_cell[i + 4].InnerText.Trim());
                        // Example: rows with index 1, 1, 2 take the change branch for the first
                        // and third rows and this branch for the second.
                        if (lastindex == index)
                        {
                            // An item is added only if its name is not already an entry of the
                            // name list, ignoring case.
                            if (("," + Str_DOM_Name).IndexOf("," + xnl_cell[i + 1].InnerText.Trim().Trim() + "(", StringComparison.OrdinalIgnoreCase) == -1)
                            {
                                // Each name entry has the form "name(unit)", and the trailing "("
                                // lets the duplicate test match whole names: ",Vcc(" is not found
                                // in ",Vcc2(V),".
                                Str_DOM_Name = Str_DOM_Name + xnl_cell[i + 1].InnerText.Trim().Trim() + "(" + xnl_cell[i + 2].InnerText.Trim().Trim() + ")" + str;
                                Str_DOM_Attrib = Str_DOM_Attrib + xnl_cell[i + 3].InnerText.Trim() + str;
                                Str_DOM_Dev = Str_DOM_Dev + xnl_cell[i + 10].InnerText.Trim() + str;
                                Str_DOM_Comm_Frame = Str_DOM_Comm_Frame + xnl_cell[i + 11].InnerText.Trim() + str;
                                // Four threshold addresses per item, so name entry n pairs with
                                // entries 4n to 4n+3 here, counting from 0, as long as the final
                                // trim removes no blank values.
                                Str_DOM_TH_Addr = Str_DOM_TH_Addr + xnl_cell[i + 5].InnerText.Trim().Trim() + str +
                                              xnl_cell[i + 6].InnerText.Trim().Trim() + str +
                                              xnl_cell[i + 7].InnerText.Trim().Trim() + str +
                                              xnl_cell[i + 8].InnerText.Trim().Trim() + str;
                            }
                            // Added for every row, including rows whose name was already listed,
                            // so this list can be longer than the name list.
                            Str_DOM_Val_Addr = Str_DOM_Val_Addr + xnl_cell[i + 9].InnerText.Trim().Trim() + str;
                        }
                        else
                        {
                            // Does everything the other branch does, and also adds the range
                            // triple for a name not yet listed.
                            lastindex = index;
                            if (("," + Str_DOM_Name).IndexOf("," + xnl_cell[i + 1].InnerText.Trim().Trim() + "(", StringComparison.OrdinalIgnoreCase) == -1)
                            {
                                Str_DOM_Name = Str_DOM_Name + xnl_cell[i + 1].InnerText.Trim().Trim() + "(" + xnl_cell[i + 2].InnerText.Trim().Trim() + ")" + str;
                                Str_DOM_Attrib = Str_DOM_Attrib + xnl_cell[i + 3].InnerText.Trim() + str;
                                Str_DOM_Dev = Str_DOM_Dev + xnl_cell[i + 10].InnerText.Trim() + str;
                                Str_DOM_Comm_Frame = Str_DOM_Comm_Frame + xnl_cell[i + 11].InnerText.Trim() + str;
                                Str_DOM_TH_Addr = Str_DOM_TH_Addr + xnl_cell[i + 5].InnerText.Trim().Trim() + str +
                                              xnl_cell[i + 6].InnerText.Trim().Trim() + str +
                                              xnl_cell[i + 7].InnerText.Trim().Trim() + str +
                                              xnl_cell[i + 8].InnerText.Trim().Trim() + str;
                                // Three range values per added item, but only from the first row
                                // of an index group. A new name first seen in a later row of its
                                // group adds no triple, so this list can hold fewer triples than
                                // the name list holds entries.
                                Str_DOM_Range = Str_DOM_Range + xnl_cell[i + 12].InnerText.Trim() + str +
                                                xnl_cell[i + 13].InnerText.Trim() + str +
                                                xnl_cell[i + 14].InnerText.Trim() + str;
                            }
                            Str_DOM_Val_Addr = Str_DOM_Val_Addr + xnl_cell[i + 9].InnerText.Trim().Trim() + str;
                        }
                    }
                }
            }
            // TrimEnd removes every trailing comma, not just the last delimiter, so blank values
            // at the end of a list vanish: values "10" and "" give "10,," and then "10".
            Str_DOM_Name = Str_DOM_Name.TrimEnd(',');
            Str_DOM_Attrib = Str_DOM_Attrib.TrimEnd(',');
            Str_DOM_Dev = Str_DOM_Dev.TrimEnd(',');
            Str_DOM_Comm_Frame = Str_DOM_Comm_Frame.TrimEnd(',');
            Str_DOM_TH_Addr = Str_DOM_TH_Addr.TrimEnd(',');
            Str_DOM_Val_Addr = Str_DOM_Val_Addr.TrimEnd(',');
            Str_DOM_Range = Str_DOM_Range.TrimEnd(',');
        }

        /// <summary>
        /// Parses the HM control sheet into lists grouped by title rows. A row whose column 6 is
        /// exactly "ASSERT_TITLE" adds its column 1 text to the title list and starts a new group.
        /// Data rows within a group are joined by "---", and groups by "#". A later row of a group
        /// whose name in column 1 is "non" extends the previous item: its address, bit, type and
        /// init value are added after a comma.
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
            // index counts the title rows seen so far, and lastindex records the count at which
            // the current group started. Because lastindex starts at 1, data rows after the first
            // title join the first group without a leading '#', while data rows before any title
            // form a group of their own.
            int index = 0;
            int lastindex = 1;
            // '#' separates groups, '---' separates items within a group, and ',' separates the
            // sub-entries that "non" rows add to an item.
            String str = "#";//delimiter
            String str_second = "---";//delimiter
            String str_third = ",";//delimiter

            XmlNode node_setting = (XmlNode)xnl.Item(filetabindex);//get sheet
            xe = (XmlElement)node_setting;
            String str_temp = xe.GetAttribute("ss:Name");
            // Rows come from the first child of the chosen worksheet, and cells are read by
            // position, as in Read_DOM.
            xnl1 = xe.ChildNodes[0].ChildNodes;//get rows

            foreach (XmlNode node_item in xnl1)
            {
                if (node_item.Name == "Row")
                {
                    xe = (XmlElement)node_item;
                    XmlNodeList xnl_cell = xe.ChildNodes; //get cells
                    int i = 0;
                    // A first cell that is missing, empty or only spaces ends the whole parse.
                    // Header rows with "setting" or "location(row,column)" in the first cell are
                    // skipped after trimming.
                    if (xnl_cell[i] == null || xnl_cell[i].InnerText.Trim() == "" || xnl_cell[i].InnerText.Trim() == null)
                    {
                        break;
                    }
                    else if (xnl_cell[i].InnerText.Trim() == "setting" ||  xnl_cell[i].InnerText.Trim() == "location(row,column)")
                    { 
                        //do nothing 
                    }
                    else if (xnl_cell[i + 6].InnerText.Trim() == "ASSERT_TITLE")
                    {
                        // Reached when column 6 is exactly "ASSERT_TITLE". Column 6 must exist on
                        // every row past the header tests: for a missing cell the indexer returns
                        // null, and the test throws. Titles are joined with '#', so title n names
                        // group n when no data row comes before the first title.
                        Str_Ctrl_FAWS_Title = Str_Ctrl_FAWS_Title + xnl_cell[i + 1].InnerText.Trim() + str;
                        // After this increment the next data row sees lastindex != index and opens
                        // a new group.
                        index++;
                    }
                    else
                    {
                        // First data row of a group.
                        if (lastindex != index)//update lastindex->location is different
                        {
                            lastindex = index;

                            if (xnl_cell[i].InnerText.Trim() != "non")
                            {
                                // Before the group opens, the '---' left after the previous item
                                // is trimmed and a '#' at the very start is dropped. While the
                                // group is open the list reads like "loc1---loc2#loc3---".
                                Str_Ctrl_FAWS_Item_Location = Str_Ctrl_FAWS_Item_Location.TrimStart('#').TrimEnd('-').TrimEnd('-').TrimEnd('-');
                                Str_Ctrl_FAWS_Item_Location = Str_Ctrl_FAWS_Item_Location + str + xnl_cell[i].InnerText.Trim() + str_second;
                            }
                            // In a group's first row, a "non" name skips the name, multi
                            // description (column 9), number (column 8), device (column 2) and
                            // comm frame (column 3).
                            if (xnl_cell[i + 1].InnerText.Trim() != "non") //Name is not non -> update all charactar
                            {
                                
                                Str_Ctrl_FAWS_Item_Name = Str_Ctrl_FAWS_Item_Name.TrimStart('#').TrimEnd('-').TrimEnd('-').TrimEnd('-');
                                Str_Ctrl_FAWS_Item_Name = Str_Ctrl_FAWS_Item_Name + str + xnl_cell[i + 1].InnerText.Trim() + str_second;

                                Str_Ctrl_FAWS_Item_Des_Multi = Str_Ctrl_FAWS_Item_Des_Multi.TrimStart('#').TrimEnd('-').TrimEnd('-').TrimEnd('-');
                                Str_Ctrl_FAWS_Item_Des_Multi = Str_Ctrl_FAWS_Item_Des_Multi + str + xnl_cell[i + 9].InnerText.Trim() + str_second;

                                Str_Ctrl_FAWS_Item_Num = Str_Ctrl_FAWS_Item_Num.TrimStart('#').TrimEnd('-').TrimEnd('-').TrimEnd('-');
                                Str_Ctrl_FAWS_Item_Num = Str_Ctrl_FAWS_Item_Num + str + xnl_cell[i + 8].InnerText.Trim() + str_second;

                                Str_Ctrl_FAWS_Item_Dev = Str_Ctrl_FAWS_Item_Dev.TrimStart('#').TrimEnd('-').TrimEnd('-').TrimEnd('-');
                                Str_Ctrl_FAWS_Item_Dev = Str_Ctrl_FAWS_Item_Dev + str + xnl_cell[i + 2].InnerText.Trim() + str_second;

                                Str_Ctrl_FAWS_Item_Comm_Frame = Str_Ctrl_FAWS_Item_Comm_Frame.TrimStart('#').TrimEnd('-').TrimEnd('-').TrimEnd('-');
                                Str_Ctrl_FAWS_Item_Comm_Frame = Str_Ctrl_FAWS_Item_Comm_Frame + str + xnl_cell[i + 3].InnerText.Trim() + str_second;
                            }
                            if (xnl_cell[i + 1].InnerText.Trim() != "non") //Name is not non -> update all charactar
                            {
                                // Address, bit, type and init value put their delimiter before
                                // each value rather than after it. Rows of the first group
                                // therefore leave a leading '---'. It is trimmed here, with any
                                // leading '#', before '#' and the value open the new group.
                                Str_Ctrl_FAWS_Item_Addr = Str_Ctrl_FAWS_Item_Addr.TrimStart('#').TrimStart('-').TrimStart('-').TrimStart('-');
                                Str_Ctrl_FAWS_Item_Addr = Str_Ctrl_FAWS_Item_Addr + str + xnl_cell[i + 4].InnerText.Trim();

                                Str_Ctrl_FAWS_Item_Bit = Str_Ctrl_FAWS_Item_Bit.TrimStart('#').TrimStart('-').TrimStart('-').TrimStart('-');
                                Str_Ctrl_FAWS_Item_Bit = Str_Ctrl_FAWS_Item_Bit + str + xnl_cell[i + 5].InnerText.Trim();

                                Str_Ctrl_FAWS_Item_Type = Str_Ctrl_FAWS_Item_Type.TrimStart('#').TrimStart('-').TrimStart('-').TrimStart('-');
                                Str_Ctrl_FAWS_Item_Type = Str_Ctrl_FAWS_Item_Type + str + xnl_cell[i + 7].InnerText.Trim();

                                Str_Ctrl_FAWS_Item_Init_Value = Str_Ctrl_FAWS_Item_Init_Value.TrimStart('#').TrimStart('-').TrimStart('-').TrimStart('-');
                                // Column 6 is the init value on data rows and the title marker on
                                // title rows.
                                Str_Ctrl_FAWS_Item_Init_Value = Str_Ctrl_FAWS_Item_Init_Value + str + xnl_cell[i + 6].InnerText.Trim();
                            }
                            else //if name is non -> update dummy charactar
                            {
                                // A group whose first row is named "non" opens with "#---" and
                                // then the value, so the value sits after an empty first slot of
                                // the group.
                                Str_Ctrl_FAWS_Item_Addr = Str_Ctrl_FAWS_Item_Addr + str + str_second + xnl_cell[i + 4].InnerText.Trim();
                                Str_Ctrl_FAWS_Item_Bit = Str_Ctrl_FAWS_Item_Bit + str + str_second + xnl_cell[i + 5].InnerText.Trim();
                                Str_Ctrl_FAWS_Item_Type = Str_Ctrl_FAWS_Item_Type + str + str_second + xnl_cell[i + 7].InnerText.Trim();
                                Str_Ctrl_FAWS_Item_Init_Value = Str_Ctrl_FAWS_Item_Init_Value + str + str_second + xnl_cell[i + 6].InnerText.Trim();
                            }
                        }
                        else //if location is the same -> update dummy charactar
                        {
                            // Later rows of the same group. Here the location cell, not the name
                            // cell, decides whether location, number, device, comm frame and multi
                            // description are appended.
                            if (xnl_cell[i].InnerText.Trim() != "non")
                            {
                                Str_Ctrl_FAWS_Item_Location = Str_Ctrl_FAWS_Item_Location + xnl_cell[i].InnerText.Trim() + str_second;
                                Str_Ctrl_FAWS_Item_Num = Str_Ctrl_FAWS_Item_Num + xnl_cell[i + 8].InnerText.Trim() + str_second;
                                Str_Ctrl_FAWS_Item_Dev = Str_Ctrl_FAWS_Item_Dev + xnl_cell[i + 2].InnerText.Trim() + str_second;
                                Str_Ctrl_FAWS_Item_Comm_Frame = Str_Ctrl_FAWS_Item_Comm_Frame + xnl_cell[i + 3].InnerText.Trim() + str_second;
                                Str_Ctrl_FAWS_Item_Des_Multi = Str_Ctrl_FAWS_Item_Des_Multi + xnl_cell[i + 9].InnerText.Trim() + str_second;
                            }
                            if (xnl_cell[i + 1].InnerText.Trim() != "non")
                            {
                                Str_Ctrl_FAWS_Item_Name = Str_Ctrl_FAWS_Item_Name + xnl_cell[i + 1].InnerText.Trim() + str_second;
                            }
                            // A named row starts a new item with '---'. A "non" row extends the
                            // current item with ',', so item address "10" followed by a "non" row
                            // with "11" gives "10,11".
                            if (xnl_cell[i + 1].InnerText.Trim() != "non")
                            {
                                Str_Ctrl_FAWS_Item_Addr = Str_Ctrl_FAWS_Item_Addr + str_second + xnl_cell[i + 4].InnerText.Trim();
                                Str_Ctrl_FAWS_Item_Bit = Str_Ctrl_FAWS_Item_Bit + str_second + xnl_cell[i + 5].InnerText.Trim();
                                Str_Ctrl_FAWS_Item_Type = Str_Ctrl_FAWS_Item_Type + str_second + xnl_cell[i + 7].InnerText.Trim();
                                Str_Ctrl_FAWS_Item_Init_Value = Str_Ctrl_FAWS_Item_Init_Value + str_second + xnl_cell[i + 6].InnerText.Trim();
                            }
                            else
                            {
                                Str_Ctrl_FAWS_Item_Addr = Str_Ctrl_FAWS_Item_Addr + str_third + xnl_cell[i + 4].InnerText.Trim();
                                Str_Ctrl_FAWS_Item_Bit = Str_Ctrl_FAWS_Item_Bit + str_third + xnl_cell[i + 5].InnerText.Trim();
                                Str_Ctrl_FAWS_Item_Type = Str_Ctrl_FAWS_Item_Type + str_third + xnl_cell[i + 7].InnerText.Trim();
                                Str_Ctrl_FAWS_Item_Init_Value = Str_Ctrl_FAWS_Item_Init_Value + str_third + xnl_cell[i + 6].InnerText.Trim();
                            }
                        }
                    }
                }
            }
            // One TrimEnd('-') already removes every trailing dash, so the repeated calls change
            // nothing more. Together they remove the '---' after the last item, and also any dash
            // that ends the last value itself.
            Str_Ctrl_FAWS_Item_Location = Str_Ctrl_FAWS_Item_Location.TrimEnd('-').TrimEnd('-').TrimEnd('-');
            Str_Ctrl_FAWS_Title = Str_Ctrl_FAWS_Title.TrimEnd('#');
            Str_Ctrl_FAWS_Item_Name = Str_Ctrl_FAWS_Item_Name.TrimEnd('-').TrimEnd('-').TrimEnd('-');
            Str_Ctrl_FAWS_Item_Des_Multi = Str_Ctrl_FAWS_Item_Des_Multi.TrimEnd('-').TrimEnd('-').TrimEnd('-');
            Str_Ctrl_FAWS_Item_Dev = Str_Ctrl_FAWS_Item_Dev.TrimEnd('-').TrimEnd('-').TrimEnd('-');
            Str_Ctrl_FAWS_Item_Comm_Frame = Str_Ctrl_FAWS_Item_Comm_Frame.TrimEnd('-').TrimEnd('-').TrimEnd('-');
            Str_Ctrl_FAWS_Item_Addr = Str_Ctrl_FAWS_Item_Addr.TrimEnd('-').TrimEnd('-').TrimEnd('-');
            Str_Ctrl_FAWS_Item_Bit = Str_Ctrl_FAWS_Item_Bit.TrimEnd('-').TrimEnd('-').TrimEnd('-');
            Str_Ctrl_FAWS_Item_Init_Value = Str_Ctrl_FAWS_Item_Init_Value.TrimEnd('-').TrimEnd('-').TrimEnd('-');
            // Type puts its delimiters before each value, so only commas are trimmed from its end;
            // a blank value after a final ',' leaves nothing behind.
            Str_Ctrl_FAWS_Item_Type = Str_Ctrl_FAWS_Item_Type.TrimEnd(',');
            Str_Ctrl_FAWS_Item_Num = Str_Ctrl_FAWS_Item_Num.TrimEnd('-').TrimEnd('-').TrimEnd('-');
        }

        /// <summary>
        /// Works like Read_HM_Ctrl_FAWS except in two ways. Any row whose column 6 contains "TITLE"
        /// (exact case) is a title. A row named "Dummy" adds nothing to the address, bit, type and
        /// init value lists, except that as a group's first row it still opens the group there with
        /// '#'. Afterwards the type list is rewritten so that each item's values are split into
        /// runs, with "s," marking the start of every run after the first.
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
            // Counters and delimiters play the same roles as in Read_HM_Ctrl_FAWS.
            int index = 0;
            int lastindex = 1;
            String str = "#";//delimiter
            String str_second = "---";//delimiter
            String str_third = ",";//delimiter

            XmlNode node_setting = (XmlNode)xnl.Item(filetabindex);//get sheet
            xe = (XmlElement)node_setting;
            String str_temp = xe.GetAttribute("ss:Name");
            xnl1 = xe.ChildNodes[0].ChildNodes;//get rows

            foreach (XmlNode node_item in xnl1)
            {
                if (node_item.Name == "Row")
                {
                    xe = (XmlElement)node_item;
                    XmlNodeList xnl_cell = xe.ChildNodes; //get cells
                    int i = 0;
                    // A first cell that is missing, empty or only spaces ends the whole parse; the
                    // two header forms are skipped.
                    if (xnl_cell[i] == null || xnl_cell[i].InnerText.Trim() == "" || xnl_cell[i].InnerText.Trim() == null)
                    {
                        break;
                    }
                    else if (xnl_cell[i].InnerText.Trim() == "setting" || xnl_cell[i].InnerText.Trim() == "location(row,column)")
                    {
                        //do nothing 
                    }
                    else if (xnl_cell[i + 6].InnerText.Trim().IndexOf("TITLE") != -1)
                    {
                        // Reached when column 6 contains "TITLE" anywhere, so "ASSERT_TITLE" and
                        // any other value holding that text start a group.
                        Str_Ctrl_FAWS_Title = Str_Ctrl_FAWS_Title + xnl_cell[i + 1].InnerText.Trim() + str;
                        index++;
                    }
                    else
                    {
                        if (lastindex != index)//update lastindex->location is different
                        {
                            lastindex = index;

                            if (xnl_cell[i].InnerText.Trim() != "non")
                            {
                                Str_Ctrl_FAWS_Item_Location = Str_Ctrl_FAWS_Item_Location.TrimStart('#').TrimEnd('-').TrimEnd('-').TrimEnd('-');
                                Str_Ctrl_FAWS_Item_Location = Str_Ctrl_FAWS_Item_Location + str + xnl_cell[i].InnerText.Trim() + str_second;
                            }
                            if (xnl_cell[i + 1].InnerText.Trim() != "non") //Name is not non -> update all charactar
                            {
                                Str_Ctrl_FAWS_Item_Name = Str_Ctrl_FAWS_Item_Name.TrimStart('#').TrimEnd('-').TrimEnd('-').TrimEnd('-');
                                Str_Ctrl_FAWS_Item_Name = Str_Ctrl_FAWS_Item_Name + str + xnl_cell[i + 1].InnerText.Trim() + str_second;

                                Str_Ctrl_FAWS_Item_Des_Multi = Str_Ctrl_FAWS_Item_Des_Multi.TrimStart('#').TrimEnd('-').TrimEnd('-').TrimEnd('-');
                                Str_Ctrl_FAWS_Item_Des_Multi = Str_Ctrl_FAWS_Item_Des_Multi + str + xnl_cell[i + 9].InnerText.Trim() + str_second;

                                Str_Ctrl_FAWS_Item_Num = Str_Ctrl_FAWS_Item_Num.TrimStart('#').TrimEnd('-').TrimEnd('-').TrimEnd('-');
                                Str_Ctrl_FAWS_Item_Num = Str_Ctrl_FAWS_Item_Num + str + xnl_cell[i + 8].InnerText.Trim() + str_second;

                                Str_Ctrl_FAWS_Item_Dev = Str_Ctrl_FAWS_Item_Dev.TrimStart('#').TrimEnd('-').TrimEnd('-').TrimEnd('-');
                                Str_Ctrl_FAWS_Item_Dev = Str_Ctrl_FAWS_Item_Dev + str + xnl_cell[i + 2].InnerText.Trim() + str_second;

                                Str_Ctrl_FAWS_Item_Comm_Frame = Str_Ctrl_FAWS_Item_Comm_Frame.TrimStart('#').TrimEnd('-').TrimEnd('-').TrimEnd('-');
                                Str_Ctrl_FAWS_Item_Comm_Frame = Str_Ctrl_FAWS_Item_Comm_Frame + str + xnl_cell[i + 3].InnerText.Trim() + str_second;
                            }
                            // A "Dummy" row keeps its place in the name, location and related
                            // lists appended above. Example: group rows "Dummy" then "Tx" with
                            // address 20 give "#" and then "#---20" in the address list, so
                            // splitting that group on "---" with empty entries removed yields just
                            // "20".
                            if (xnl_cell[i + 1].InnerText.Trim() != "Dummy") //off each item update dummy value
                            {
                                if (xnl_cell[i + 1].InnerText.Trim() != "non") //Name is not non -> update all charactar
                                {
                                    Str_Ctrl_FAWS_Item_Addr = Str_Ctrl_FAWS_Item_Addr.TrimStart('#').TrimStart('-').TrimStart('-').TrimStart('-');
                                    Str_Ctrl_FAWS_Item_Addr = Str_Ctrl_FAWS_Item_Addr + str + xnl_cell[i + 4].InnerText.Trim();

                                    Str_Ctrl_FAWS_Item_Bit = Str_Ctrl_FAWS_Item_Bit.TrimStart('#').TrimStart('-').TrimStart('-').TrimStart('-');
                                    Str_Ctrl_FAWS_Item_Bit = Str_Ctrl_FAWS_Item_Bit + str + xnl_cell[i + 5].InnerText.Trim();

                                    Str_Ctrl_FAWS_Item_Type = Str_Ctrl_FAWS_Item_Type.TrimStart('#').TrimStart('-').TrimStart('-').TrimStart('-');
                                    Str_Ctrl_FAWS_Item_Type = Str_Ctrl_FAWS_Item_Type + str + xnl_cell[i + 7].InnerText.Trim();

                                    Str_Ctrl_FAWS_Item_Init_Value = Str_Ctrl_FAWS_Item_Init_Value.TrimStart('#').TrimStart('-').TrimStart('-').TrimStart('-');
                                    Str_Ctrl_FAWS_Item_Init_Value = Str_Ctrl_FAWS_Item_Init_Value + str + xnl_cell[i + 6].InnerText.Trim();
                                }
                                else //if name is non -> update dummy charactar
                                {
                                    Str_Ctrl_FAWS_Item_Addr = Str_Ctrl_FAWS_Item_Addr + str + str_second + xnl_cell[i + 4].InnerText.Trim();
                                    Str_Ctrl_FAWS_Item_Bit = Str_Ctrl_FAWS_Item_Bit + str + str_second + xnl_cell[i + 5].InnerText.Trim();
                                    Str_Ctrl_FAWS_Item_Type = Str_Ctrl_FAWS_Item_Type + str + str_second + xnl_cell[i + 7].InnerText.Trim();
                                    Str_Ctrl_FAWS_Item_Init_Value = Str_Ctrl_FAWS_Item_Init_Value + str + str_second + xnl_cell[i + 6].InnerText.Trim();
                                }
                            }
                            else
                            {
                                // The trims remove a leading '#' or '---' from the list, as in the
                                // named branch, before the bare '#' is added.
                                Str_Ctrl_FAWS_Item_Addr = Str_Ctrl_FAWS_Item_Addr.TrimStart('#').TrimStart('-').TrimStart('-').TrimStart('-') + str;
                                Str_Ctrl_FAWS_Item_Bit = Str_Ctrl_FAWS_Item_Bit.TrimStart('#').TrimStart('-').TrimStart('-').TrimStart('-') + str;
                                Str_Ctrl_FAWS_Item_Type = Str_Ctrl_FAWS_Item_Type.TrimStart('#').TrimStart('-').TrimStart('-').TrimStart('-') + str;
                                Str_Ctrl_FAWS_Item_Init_Value = Str_Ctrl_FAWS_Item_Init_Value.TrimStart('#').TrimStart('-').TrimStart('-').TrimStart('-') + str;
                            }
                        }
                        else //if location is the same -> update dummy charactar
                        {
                            if (xnl_cell[i].InnerText.Trim() != "non")
                            {
                                Str_Ctrl_FAWS_Item_Location = Str_Ctrl_FAWS_Item_Location + xnl_cell[i].InnerText.Trim() + str_second;
                                Str_Ctrl_FAWS_Item_Num = Str_Ctrl_FAWS_Item_Num + xnl_cell[i + 8].InnerText.Trim() + str_second;
                                Str_Ctrl_FAWS_Item_Dev = Str_Ctrl_FAWS_Item_Dev + xnl_cell[i + 2].InnerText.Trim() + str_second;
                                Str_Ctrl_FAWS_Item_Comm_Frame = Str_Ctrl_FAWS_Item_Comm_Frame + xnl_cell[i + 3].InnerText.Trim() + str_second;
                                Str_Ctrl_FAWS_Item_Des_Multi = Str_Ctrl_FAWS_Item_Des_Multi + xnl_cell[i + 9].InnerText.Trim() + str_second;
                            }
                            if (xnl_cell[i + 1].InnerText.Trim() != "non")
                            {
                                Str_Ctrl_FAWS_Item_Name = Str_Ctrl_FAWS_Item_Name + xnl_cell[i + 1].InnerText.Trim() + str_second;
                            }
                            // Later "Dummy" rows of a group add nothing to these four lists.
                            if (xnl_cell[i + 1].InnerText.Trim() != "Dummy") //off each item update dummy value
                            {
                                if (xnl_cell[i + 1].InnerText.Trim() != "non") //Name is not non -> update all charactar
                                {
                                    Str_Ctrl_FAWS_Item_Addr = Str_Ctrl_FAWS_Item_Addr + str_second + xnl_cell[i + 4].InnerText.Trim();
                                    Str_Ctrl_FAWS_Item_Bit = Str_Ctrl_FAWS_Item_Bit + str_second + xnl_cell[i + 5].InnerText.Trim();
                                    Str_Ctrl_FAWS_Item_Type = Str_Ctrl_FAWS_Item_Type + str_second + xnl_cell[i + 7].InnerText.Trim();
                                    Str_Ctrl_FAWS_Item_Init_Value = Str_Ctrl_FAWS_Item_Init_Value + str_second + xnl_cell[i + 6].InnerText.Trim();
                                }
                                else
                                {
                                    Str_Ctrl_FAWS_Item_Addr = Str_Ctrl_FAWS_Item_Addr + str_third + xnl_cell[i + 4].InnerText.Trim();
                                    Str_Ctrl_FAWS_Item_Bit = Str_Ctrl_FAWS_Item_Bit + str_third + xnl_cell[i + 5].InnerText.Trim();
                                    Str_Ctrl_FAWS_Item_Type = Str_Ctrl_FAWS_Item_Type + str_third + xnl_cell[i + 7].InnerText.Trim();
                                    Str_Ctrl_FAWS_Item_Init_Value = Str_Ctrl_FAWS_Item_Init_Value + str_third + xnl_cell[i + 6].InnerText.Trim();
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

            // Post-processing of the type list. The type, number and name lists are split into
            // groups on '#'. The number and name lists must have at least as many groups as the
            // type list, or the indexing below throws IndexOutOfRangeException.
            int j;
            String ret_init_data = "";
            String[] array_type_0 = { "---" };
            String[] Str_Ctrl_FAWS_Item_Type_0 = Str_Ctrl_FAWS_Item_Type.Split('#');
            String[] Str_Ctrl_FAWS_Item_Num_0 = Str_Ctrl_FAWS_Item_Num.Split('#');
            String[] Str_Ctrl_FAWS_Item_Name_0 = Str_Ctrl_FAWS_Item_Name.Split('#');
            for (int i = 0; i < Str_Ctrl_FAWS_Item_Type_0.Length; i++)
            {
                // Items are split on '---' with empty entries removed, so leading, trailing or
                // doubled delimiters produce no empty items. Only the type group is trimmed before
                // splitting.
                string[] str_type_temp = Str_Ctrl_FAWS_Item_Type_0[i].Trim().Split(array_type_0, StringSplitOptions.RemoveEmptyEntries);
                string[] str_num_temp = Str_Ctrl_FAWS_Item_Num_0[i].Split(array_type_0, StringSplitOptions.RemoveEmptyEntries);
                string[] str_name_temp = Str_Ctrl_FAWS_Item_Name_0[i].Split(array_type_0, StringSplitOptions.RemoveEmptyEntries);
                // n starts at 0 for each group and is passed by reference to
                // Cls_Utility.NextItemCount, along with the group's names and numbers, so its
                // value carries over between the group's items.
                int n = 0;
                for (j = 0; j < str_type_temp.Length; j++)
                {
                    string[] str_tdata_type_0 = str_type_temp[j].Split(',');
                    // The count returned sets how many values form one run. A count of 0 makes the
                    // modulo below throw DivideByZeroException.
                    int num_type_0 = Cls_Utility.NextItemCount(str_name_temp, str_num_temp, ref n);
                    string ret_data_0 = "";
                    // Example: values "1,2,3,4" with a count of 2 become "1,2,s,3,4". The "s,"
                    // added at k = 0 is removed on that same pass, and another is added before the
                    // value at k = 2. With a count of 1, every value after the first gets one:
                    // "5,6" becomes "5,s,6".
                    for (int k = 0; k < str_tdata_type_0.Length; ++k)
                    {
                        // k is 0 on the first pass, so an "s," prefix is added there too. It is
                        // removed again on the first pass only, further down.
                        if (k % num_type_0 == 0)
                        {
                            ret_data_0 = ret_data_0 + "s," + str_tdata_type_0[k] + ",";
                        }
                        else
                        {
                            ret_data_0 = ret_data_0 + str_tdata_type_0[k] + ",";
                        }
                        // Only the two characters of the "s," prefix are removed, so a first
                        // type value that begins with 's' is kept as it is.
                        if (k == 0)
                        {
                            ret_data_0 = ret_data_0.Substring(2).TrimStart(',');
                        }
                    }
                    // Each item keeps a trailing "---", and '#' follows each group. Groups
                    // "1,2,3,4" and "5", then "7", produce "1,2,s,3,4---5---#7---#" before the
                    // final trim.
                    ret_init_data = ret_init_data + ret_data_0.TrimEnd(',') + "---";
                }
                ret_init_data += str;
            }
            // TrimEnd removes only trailing '#' characters, so the result still ends with "---",
            // as in "1,2,s,3,4---5---#7---". A type group with no items adds a bare '#', so
            // trailing empty groups vanish and the group count can drop below that of the name
            // list.
            Str_Ctrl_FAWS_Item_Type = ret_init_data.TrimEnd('#');
        }

        /// <summary>
        /// Parses the channel-control sheet into comma-joined lists. The setting row gives the
        /// channel count in column 4. Each data row appends its address, data format, length, MSB,
        /// LSB, device, comm frame, delay and nominal limits (columns 3 to 12). Its name from
        /// column 1 is added only when not already listed. The group index in column 2 only decides
        /// which name test applies.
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
            // lastindex starts at 0, so a first data row with index 0 takes the repeat branch and
            // its case-insensitive name test.
            int index = 0;
            int lastindex = 0;
            String str = ",";
            XmlNode node_setting = (XmlNode)xnl.Item(filetabindex);//get sheet
            xe = (XmlElement)node_setting;
            xe.GetAttribute("ss:Name");
            // Rows come from the first child of the chosen worksheet, and cells are read by
            // position, as in Read_DOM.
            xnl1 = xe.ChildNodes[0].ChildNodes;//get rows

            foreach (XmlNode node_item in xnl1)
            {
                if (node_item.Name == "Row")
                {
                    xe = (XmlElement)node_item;
                    XmlNodeList xnl_cell = xe.ChildNodes; //get cells
                    int i = 0;
                    // A missing or empty first cell ends the whole parse; a first cell holding
                    // only spaces does not, since this test does not trim.
                    if (xnl_cell[i] == null || xnl_cell[i].InnerText == null || xnl_cell[i].InnerText == "")
                    {
                        break;
                    }
                    else if (xnl_cell[i].InnerText.Trim().Trim() == "setting")
                    {
                        // int.Parse throws on a blank or non-numeric channel count.
                        Int_Ch_Control_Channel_Num = int.Parse(xnl_cell[i + 4].InnerText.Trim());
                    }
                    else if (xnl_cell[i].InnerText.Trim().Trim() == "type")
                    {
                        //do nothing
                    }
                    else
                    {
                        // Convert.ToInt32 throws FormatException on an empty or non-numeric index
                        // cell, which stops the parse with the fields partly filled.
                        index = System.Convert.ToInt32(xnl_cell[i + 2].InnerText.Trim());
                        if (lastindex == index)
                        {
                            // When the index is unchanged, the name test ignores case. When the
                            // index changes (see below), the test is case-sensitive. In both cases
                            // it is a whole-entry test, and it only decides whether the name is
                            // added.
                            if (("," + Str_Ch_Control_Name).IndexOf("," + xnl_cell[i + 1].InnerText.Trim().Trim() + ",", StringComparison.OrdinalIgnoreCase) == -1)
                            {
                                // Example: with "TxPwr,Bias," already listed, a row named "bias"
                                // is not added here, because ",TxPwr,Bias," contains ",bias," when
                                // case is ignored.
                                Str_Ch_Control_Name = Str_Ch_Control_Name + xnl_cell[i + 1].InnerText.Trim().Trim() + str;
                            }
                            // The other columns are appended for every data row, even when the
                            // name is not, so these lists can hold more entries than the name
                            // list.
                            Str_Ch_Control_Addr = Str_Ch_Control_Addr + xnl_cell[i + 3].InnerText.Trim().Trim() + str;
                            Str_Ch_Control_DataFormat = Str_Ch_Control_DataFormat + xnl_cell[i + 4].InnerText.Trim().Trim() + str;
                            Str_Ch_Control_DataLength = Str_Ch_Control_DataLength + xnl_cell[i + 5].InnerText.Trim().Trim() + str;
                            Str_Ch_Control_MSB = Str_Ch_Control_MSB + xnl_cell[i + 6].InnerText.Trim().Trim() + str;
                            Str_Ch_Control_LSB = Str_Ch_Control_LSB + xnl_cell[i + 7].InnerText.Trim() + str;
                            Str_Ch_Control_Dev = Str_Ch_Control_Dev + xnl_cell[i + 8].InnerText.Trim() + str;
                            Str_Ch_Control_Comm_Frame = Str_Ch_Control_Comm_Frame + xnl_cell[i + 9].InnerText.Trim() + str;
                            Str_Ch_Control_Delay = Str_Ch_Control_Delay + xnl_cell[i + 10].InnerText.Trim() + str;
                            Str_Ch_Control_NominalMin = Str_Ch_Control_NominalMin + xnl_cell[i + 11].InnerText.Trim() + str;
                            Str_Ch_Control_NominalMax = Str_Ch_Control_NominalMax + xnl_cell[i + 12].InnerText.Trim() + str;
                        }
                        else
                        {
                            // Apart from updating lastindex and using a case-sensitive name test,
                            // this branch appends exactly the same columns as the branch above.
                            lastindex = index;
                            if (("," + Str_Ch_Control_Name).IndexOf("," + xnl_cell[i + 1].InnerText.Trim().Trim() + ",") == -1)
                            {
                                Str_Ch_Control_Name = Str_Ch_Control_Name + xnl_cell[i + 1].InnerText.Trim().Trim() + str;
                            }
                            Str_Ch_Control_Addr = Str_Ch_Control_Addr + xnl_cell[i + 3].InnerText.Trim().Trim() + str;
                            Str_Ch_Control_DataFormat = Str_Ch_Control_DataFormat + xnl_cell[i + 4].InnerText.Trim().Trim() + str;
                            Str_Ch_Control_DataLength = Str_Ch_Control_DataLength + xnl_cell[i + 5].InnerText.Trim().Trim() + str;
                            Str_Ch_Control_MSB = Str_Ch_Control_MSB + xnl_cell[i + 6].InnerText.Trim().Trim() + str;
                            Str_Ch_Control_LSB = Str_Ch_Control_LSB + xnl_cell[i + 7].InnerText.Trim() + str;
                            Str_Ch_Control_Dev = Str_Ch_Control_Dev + xnl_cell[i + 8].InnerText.Trim() + str;
                            Str_Ch_Control_Comm_Frame = Str_Ch_Control_Comm_Frame + xnl_cell[i + 9].InnerText.Trim() + str;
                            Str_Ch_Control_Delay = Str_Ch_Control_Delay + xnl_cell[i + 10].InnerText.Trim() + str;
                            Str_Ch_Control_NominalMin = Str_Ch_Control_NominalMin + xnl_cell[i + 11].InnerText.Trim() + str;
                            Str_Ch_Control_NominalMax = Str_Ch_Control_NominalMax + xnl_cell[i + 12].InnerText.Trim() + str;
                        }
                    }
                }
            }
            // TrimEnd removes every trailing comma, so blank values at the end of a list drop out
            // and its count can fall below the number of rows.
            Str_Ch_Control_Name = Str_Ch_Control_Name.TrimEnd(',');
            Str_Ch_Control_Addr = Str_Ch_Control_Addr.TrimEnd(',');
            Str_Ch_Control_DataFormat = Str_Ch_Control_DataFormat.TrimEnd(',');
            Str_Ch_Control_DataLength = Str_Ch_Control_DataLength.TrimEnd(',');
            Str_Ch_Control_MSB = Str_Ch_Control_MSB.TrimEnd(',');
            Str_Ch_Control_LSB = Str_Ch_Control_LSB.TrimEnd(',');
            Str_Ch_Control_Dev = Str_Ch_Control_Dev.TrimEnd(',');
            Str_Ch_Control_Comm_Frame = Str_Ch_Control_Comm_Frame.TrimEnd(',');
            Str_Ch_Control_Delay = Str_Ch_Control_Delay.TrimEnd(',');
            Str_Ch_Control_NominalMin = Str_Ch_Control_NominalMin.TrimEnd(',');
            Str_Ch_Control_NominalMax = Str_Ch_Control_NominalMax.TrimEnd(',');
        }

        /// <summary>
        /// Works the same way as Read_Channel_Controls, except that it has no NominalMin or
        /// NominalMax columns and both name tests are case-sensitive whole-entry tests.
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
            // Both branches below append the same columns with the same name test and differ only
            // in updating lastindex, so the index value has no effect on the results.
            int index = 0;
            int lastindex = 0;
            String str = ",";
            XmlNode node_setting = (XmlNode)xnl.Item(filetabindex);//get sheet
            xe = (XmlElement)node_setting;
            xe.GetAttribute("ss:Name");
            xnl1 = xe.ChildNodes[0].ChildNodes;//get rows

            foreach (XmlNode node_item in xnl1)
            {
                if (node_item.Name == "Row")
                {
                    xe = (XmlElement)node_item;
                    XmlNodeList xnl_cell = xe.ChildNodes; //get cells
                    int i = 0;
                    if (xnl_cell[i] == null || xnl_cell[i].InnerText == null || xnl_cell[i].InnerText == "")
                    {
                        break;
                    }
                    else if (xnl_cell[i].InnerText.Trim().Trim() == "setting")
                    {
                        // Channel count from column 4 of the setting row; int.Parse throws on a
                        // blank or non-numeric value.
                        Int_Rx_Control_Channel_Num = int.Parse(xnl_cell[i + 4].InnerText.Trim());
                    }
                    else if (xnl_cell[i].InnerText.Trim().Trim() == "type")
                    {
                        //do nothing
                    }
                    else
                    {
                        // The index in column 2 must still parse as an integer; a blank or
                        // non-numeric cell throws FormatException.
                        index = System.Convert.ToInt32(xnl_cell[i + 2].InnerText.Trim());
                        if (lastindex == index)
                        {
                            // Example: with "Gain,Los," listed, a row named "gain" is added,
                            // because the test is case-sensitive, while "Los" is not.
                            if (("," + Str_Rx_Control_Name).IndexOf("," + xnl_cell[i + 1].InnerText.Trim().Trim() + ",") == -1)
                            {
                                Str_Rx_Control_Name = Str_Rx_Control_Name + xnl_cell[i + 1].InnerText.Trim().Trim() + str;
                            }
                            // Columns 3 to 10 go in for every data row: address, data format,
                            // length, MSB, LSB, device, comm frame and delay.
                            Str_Rx_Control_Addr = Str_Rx_Control_Addr + xnl_cell[i + 3].InnerText.Trim().Trim() + str;
                            Str_Rx_Control_DataFormat = Str_Rx_Control_DataFormat + xnl_cell[i + 4].InnerText.Trim().Trim() + str;
                            Str_Rx_Control_DataLength = Str_Rx_Control_DataLength + xnl_cell[i + 5].InnerText.Trim().Trim() + str;
                            Str_Rx_Control_MSB = Str_Rx_Control_MSB + xnl_cell[i + 6].InnerText.Trim().Trim() + str;
                            Str_Rx_Control_LSB = Str_Rx_Control_LSB + xnl_cell[i + 7].InnerText.Trim() + str;
                            Str_Rx_Control_Dev = Str_Rx_Control_Dev + xnl_cell[i + 8].InnerText.Trim() + str;
                            Str_Rx_Control_Comm_Frame = Str_Rx_Control_Comm_Frame + xnl_cell[i + 9].InnerText.Trim() + str;
                            Str_Rx_Control_Delay = Str_Rx_Control_Delay + xnl_cell[i + 10].InnerText.Trim() + str;
                        }
                        else
                        {
                            lastindex = index;
                            if (("," + Str_Rx_Control_Name).IndexOf("," + xnl_cell[i + 1].InnerText.Trim().Trim() + ",") == -1)
                            {
                                Str_Rx_Control_Name = Str_Rx_Control_Name + xnl_cell[i + 1].InnerText.Trim().Trim() + str;
                            }
                            Str_Rx_Control_Addr = Str_Rx_Control_Addr + xnl_cell[i + 3].InnerText.Trim().Trim() + str;
                            Str_Rx_Control_DataFormat = Str_Rx_Control_DataFormat + xnl_cell[i + 4].InnerText.Trim().Trim() + str;
                            Str_Rx_Control_DataLength = Str_Rx_Control_DataLength + xnl_cell[i + 5].InnerText.Trim().Trim() + str;
                            Str_Rx_Control_MSB = Str_Rx_Control_MSB + xnl_cell[i + 6].InnerText.Trim().Trim() + str;
                            Str_Rx_Control_LSB = Str_Rx_Control_LSB + xnl_cell[i + 7].InnerText.Trim() + str;
                            Str_Rx_Control_Dev = Str_Rx_Control_Dev + xnl_cell[i + 8].InnerText.Trim() + str;
                            Str_Rx_Control_Comm_Frame = Str_Rx_Control_Comm_Frame + xnl_cell[i + 9].InnerText.Trim() + str;
                            Str_Rx_Control_Delay = Str_Rx_Control_Delay + xnl_cell[i + 10].InnerText.Trim() + str;
                        }
                    }
                }
            }
            // As in the other readers, all trailing commas are removed, so blank values at the end
            // of a list disappear.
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

        /// <summary>
        /// Reads the tuning sheet into Str_Tuning as records separated by '#', each built as
        /// "c0:c1,c2,c3" from the first four cells of a data row. For example, rows A,1,2,3 and
        /// B,4,5,6 give "A:1,2,3#B:4,5,6".
        /// </summary>
        public static void Read_Tuning()
        {
            Str_Implementation = "";
            Str_Wavelength = "";
            Str_Frequency = "";
            Str_Tuning = "";


            // Rows come from the first child of the sheet OpenFile chose, as in the other readers.
            XmlNode node_setting = (XmlNode)xnl.Item(filetabindex);//get sheet
            xe = (XmlElement)node_setting;
            xe.GetAttribute("ss:Name");
            xnl1 = xe.ChildNodes[0].ChildNodes;//get rows

            foreach (XmlNode node_item in xnl1)
            {
                if (node_item.Name == "Row")
                {
                    xe = (XmlElement)node_item;
                    XmlNodeList xnl_cell = xe.ChildNodes; //get cells
                    int i = 0;
                    // The first row whose first cell is missing or empty ends the parse. The
                    // header test that follows compares untrimmed text, so a "setting" or "name"
                    // cell with surrounding spaces is read as data.
                    if (xnl_cell[i] == null || xnl_cell[i].InnerText == null || xnl_cell[i].InnerText == "")
                    {
                        break;
                    }
                    else if (xnl_cell[i].InnerText == "setting" || xnl_cell[i].InnerText == "name")
                    {
                        //do nothing
                    }
                    else
                    {
                        // Cells are not trimmed here, unlike in the other readers. Each data row
                        // needs at least four cells, since for a missing one the indexer returns
                        // null and reading its text throws.
                        Str_Tuning = Str_Tuning + "#" + xnl_cell[i].InnerText + ":" + xnl_cell[i + 1].InnerText
                            + "," + xnl_cell[i + 2].InnerText + "," + xnl_cell[i + 3].InnerText;
                    }
                }
            }

            // Every record is prefixed with '#', so only the leading one is removed; TrimStart
            // would also remove '#' characters that begin the first record's text.
            Str_Tuning = Str_Tuning.TrimStart('#');
        }

    }
}
