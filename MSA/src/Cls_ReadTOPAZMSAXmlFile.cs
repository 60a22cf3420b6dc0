/*
 * Reads a plain-text settings file and spreadsheet XML workbooks from configured folders into
 * public static strings, which callers read after each call. ReadXml picks a reader from the
 * requested name. OpenFile loads the workbook and picks one worksheet index, a Read_ method walks
 * that sheet's Row elements and joins cell text into delimited lists, and CloseFile then drops the
 * document. The readers get the loaded document and the chosen sheet index through private static
 * fields, so OpenFile must succeed before any Read_ method runs. DOM and Rx results are comma
 * lists; the Ctrl_FAWS results use "#" between groups and "---" between entries inside a group.
 */
using System;
using System.Xml;
using System.Windows.Forms;
using System.IO;
using Utility;

namespace MSA
{
    /// <summary>
    /// Every result is held in static fields, so each read replaces the last one and calls must not
    /// overlap.
    /// </summary>
    class Cls_ReadTOPAZMSAXmlFile
    {
        /// <summary>
        /// The loaded workbook. OpenFile replaces it and CloseFile clears it; the readers reach it
        /// only through xnl.
        /// </summary>
        private static XmlDocument xmlDoc;
        /// <summary>
        /// Scratch element reused throughout: the document root in OpenFile, then the chosen
        /// worksheet, then each row in turn inside the readers.
        /// </summary>
        private static XmlElement xe;
        /// <summary>
        /// Holds the worksheet being examined during OpenFile's sheet selection loop. CloseFile
        /// does not clear it.
        /// </summary>
        private static XmlElement xe_temp;
        private static XmlNode xnroot;
        /// <summary>
        /// All Worksheet elements of the loaded workbook, in document order; the readers index it
        /// with filetabindex.
        /// </summary>
        private static XmlNodeList xnl;
        /// <summary>
        /// Child nodes of the chosen worksheet's first child. The readers walk this list and keep
        /// only the Row elements.
        /// </summary>
        private static XmlNodeList xnl1;
        /// <summary>
        /// Index into xnl of the sheet the readers parse. OpenFile resets it to 0 before choosing,
        /// so an index left from an earlier workbook is not reused.
        /// </summary>
        private static int filetabindex = 0;
        /// <summary>
        /// Results of Read_DOM. The channel count comes from the "setting" row; each string is a
        /// comma-joined list built row by row and stripped of its trailing commas at the end.
        /// </summary>
        public static Int32 Int_DOM_Channel_Num = 0;
        public static string Str_DOM_Name = "";
        public static string Str_DOM_Attrib = "";
        public static string Str_DOM_TH_Addr = "";
        public static string Str_DOM_Val_Addr = "";
        public static string Str_DOM_Dev = "";
        public static string Str_DOM_Comm_Frame = "";


        /// <summary>
        /// Results of the two Ctrl_FAWS readers. Title is a "#"-joined list of title-row names. The
        /// other fields hold one "#"-separated group per title, with entries inside a group joined
        /// by "---". In Addr, Bit, Type and Init_Value, rows whose name is "non" are merged into
        /// the previous entry with ",".
        /// </summary>
        public static string Str_Ctrl_FAWS_Item_Location = "";
        public static string Str_Ctrl_FAWS_Title = "";
        public static string Str_Ctrl_FAWS_Item_Name = "";
        public static string Str_Ctrl_FAWS_Item_Dev = "";
        public static string Str_Ctrl_FAWS_Item_Comm_Frame = "";
        public static string Str_Ctrl_FAWS_Item_Addr = "";
        public static string Str_Ctrl_FAWS_Item_Bit = "";
        public static string Str_Ctrl_FAWS_Item_Init_Value = "";
        public static string Str_Ctrl_FAWS_Item_Type = "";
        public static string Str_Ctrl_FAWS_Item_Num = "";
        public static string Str_Ctrl_FAWS_Item_Des_Multi = "";


        /// <summary>
        /// Results of Read_Rx_Control. The channel count comes from the "setting" row, and every
        /// string is a comma-joined list with one entry per data row, except Name, which skips
        /// repeated names.
        /// </summary>
        public static Int32 Int_Rx_Control_Channel_Num = 0;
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
        /// Filled by Read_MSA_Config_ini from fixed line positions of the settings file; Function
        /// holds every remaining line joined by "#".
        /// </summary>
        public static string Str_MSA_Info = "";
        public static string Str_MSA_Component = "";
        public static string Str_MSA_Function = "";

        /// <summary>
        /// Returns 1 when the settings file exists and 0 otherwise. The three results are cleared
        /// first, so a missing file leaves them empty, and a file too short to reach a fixed
        /// position leaves that field empty while still returning 1.
        /// </summary>
        public static int Read_MSA_Config_ini()
        {
        	Str_MSA_Info = "";
        	Str_MSA_Component = "";
        	Str_MSA_Function = "";
            // The path comes from GlobalPaths and is not passed in, so every call reads the same
            // file.
            String Doc = GlobalPaths.MSAIniFileFullPath;
        	
        	if (File.Exists(Doc)) {
	            // Because of the File.Exists check above, OpenOrCreate only opens an existing file
	            // here.
	            FileStream file = new FileStream(Doc, FileMode.OpenOrCreate, FileAccess.Read);
	            StreamReader rdr = new StreamReader(file);
	            rdr.BaseStream.Seek(0, SeekOrigin.Begin);
	
	            int line_number = 0;
	            // Peek returns -1 only at end of stream, so an empty line inside the file does not
	            // stop the loop; it is read and counted like any other line.
	            while (rdr.Peek() > -1)
	            {
	                string text_line = rdr.ReadLine();
	
	                // Lines are counted from zero: line 7 is the info text, line 9 the component,
	                // and everything after line 10 is the function list.
	                if (line_number == 7)
	                {
	                    Str_MSA_Info = text_line;
	                }
	                else if (line_number == 9)
	                {
                        Str_MSA_Component = text_line;
	                }
	                else if (line_number == 10)
	                {
	                    // Line 10 is consumed by the ReadLine above and is not added, so the
	                    // function list starts at line 11; entries are joined with "#".
	                    while (rdr.Peek() > -1)
	                    {
	                        // Every remaining line becomes one entry, including empty ones; for
	                        // example lines "a", "", "b" give "a##b".
	                        Str_MSA_Function = Str_MSA_Function + rdr.ReadLine() + "#";
	                    }
	                    // Only trailing "#" characters are removed, so empty lines at the very end
	                    // add nothing: "a#b##" becomes "a#b", while an empty line in the middle
	                    // keeps its "##".
	                    Str_MSA_Function = Str_MSA_Function.TrimEnd('#');
	                    // The inner loop has already read to end of file, so the break ends the
	                    // outer loop instead of letting it Peek again.
	                    break;
	                }
	                line_number++;
	            }
	            // Closing the StreamReader also closes the FileStream it wraps, releasing the
	            // file.
	            rdr.Close();
            	return 1;
        	}
        	else
        	{
        		// The message is joined straight onto the path with no space between them.
        		MessageBox.Show ( Doc + "can not be loaded,\r\nplease check if it does not exist or is used by other program.", "Load Error", MessageBoxButtons.OK ,MessageBoxIcon.Error );
        		// Callers must treat 0 as "nothing loaded"; the three result fields are already
        		// empty at this point.
        		return 0;
        	}
        }

        /// <summary>
        /// Builds "&lt;folder&gt;/&lt;name&gt;.xml" and returns 1 only when the file opened and a
        /// reader ran; for example "Lane_Ctrl_FAWS" loads Lane_Ctrl_FAWS.xml and runs
        /// Read_Lane_Ctrl_FAWS. A name matching none of the three keys returns 0 without opening
        /// any file or touching any result field.
        /// </summary>
        public static int ReadXml(string name)
        {
        	// The name is used as given, so a name that already ends in ".xml" gets a second
        	// extension.
        	string FileName = System.IO.Path.Combine(GlobalPaths.MSAFolderFullPath, String.Format("{0}.xml", name));
        	// The file name decides which reader runs. The checks go in this order, so a name
        	// containing "DOM" always goes to the DOM reader, even if it also contains "Ctrl_FAWS"
        	// or "Rx".
        	if (name.IndexOf("DOM", StringComparison.OrdinalIgnoreCase) != -1 )//read DOM from DB
            {
        		
                // OpenFile shows its own message on failure, so this branch only returns 0 and the
                // previous results stay as they were.
                if (OpenFile(FileName) == 1)
                {
                	
                    // An exception thrown inside a reader is not caught here, so it reaches the
                    // caller and CloseFile is skipped; the parse state then stays until the next
                    // OpenFile replaces it.
                    Read_DOM();
                    CloseFile();
                    return 1;
                }
                else return 0;
            }
            else if (name.IndexOf("Ctrl_FAWS", StringComparison.OrdinalIgnoreCase) != -1)//read Ctrl_FAWS from DB
            {
            	
                if (OpenFile(FileName) == 1)
                { 
                	
                    // Ctrl_FAWS names containing "Lane" use the lane reader, which also skips
                    // "Dummy" rows and splits Type into groups.
                    if (name.IndexOf("Lane", StringComparison.OrdinalIgnoreCase) != -1)
                        Read_Lane_Ctrl_FAWS();
                    else
                        Read_HM_Ctrl_FAWS();

                    CloseFile();
                    return 1;
                }
                else return 0;
            }
            else if (name.IndexOf("Rx" ,StringComparison.OrdinalIgnoreCase)!= -1)//read Rx Control Maping from DB
            {
            	
                if (OpenFile(FileName) == 1)
                {
                    Read_Rx_Control();
                    CloseFile();
                    return 1;
                }
                else return 0;
            }
            else 
                return 0;
        }

        /// <summary>
        /// Returns 1 on success and 0 on failure. Any exception while loading is shown as a warning
        /// and swallowed.
        /// </summary>
        public static int OpenFile(string path)
        {
            try
            {
                // A new document is created on every call, so nothing from an earlier workbook is
                // carried into this load.
                xmlDoc = new XmlDocument();
                xmlDoc.Load(path);

                // XPath prefixes can only be used through a namespace manager built on the
                // document's own name table.
                XmlNamespaceManager nsMgr = new XmlNamespaceManager(xmlDoc.NameTable);
                // Worksheet elements are in the spreadsheet namespace, so the XPath needs this
                // prefix to find them.
                nsMgr.AddNamespace("ns", "urn:schemas-microsoft-com:office:spreadsheet");
                xnroot = xmlDoc.DocumentElement;
                xe = (XmlElement)xnroot;
                // The leading "//" searches the whole document, so worksheets are found at any
                // depth.
                xnl = xe.SelectNodes("//ns:Worksheet", nsMgr);

                // Reset before the loop so the index never carries over from the previous
                // workbook.
                filetabindex = 0;
                // The last worksheet whose name contains neither "Sheet" (ignoring case) nor "GUI"
                // or "DATABASE" (case-sensitive) is chosen; if none qualifies, index 0 is used.
                for (int index = 0; index < xnl.Count; index++)
                {
                    xe_temp = (XmlElement)xnl[index];
                    String tab_name = xe_temp.GetAttribute("ss:Name");
                    // GetAttribute with the qualified name "ss:Name" only matches if the file uses
                    // the "ss" prefix.
                    if ((tab_name.IndexOf("Sheet", StringComparison.OrdinalIgnoreCase) == -1)
                        && (tab_name.IndexOf("GUI") == -1)
                        && (tab_name.IndexOf("DATABASE") == -1))
                    {
                        // There is no break, so later qualifying sheets overwrite earlier ones;
                        // with sheets "Sheet1", "Data", "GUI", "Map" the index ends at 3, since
                        // "Data" at 1 is replaced by "Map".
                        filetabindex = index;
                    }
                }
                nsMgr = null;
                // A workbook is reported as loaded once the sheet scan finishes, whatever the
                // number of sheets found.
                return 1;
            }
            catch              
            {
                // Any exception from the load or the sheet scan ends up here, for example a
                // missing file or XML that does not parse.
                MessageBox.Show(path + "can not be loaded,\r\nplease check if it does not exist or is used by other program." 
                    , "Load Warning", MessageBoxButtons.OK,MessageBoxIcon.Warning);
                return 0;
            }
        }

        /// <summary>
        /// Clears the parse state between files; the result strings are kept.
        /// </summary>
        public static void CloseFile()
        {
            // filetabindex and xe_temp are not reset here; OpenFile sets the index again on the
            // next load.
            xnroot = null;
            xe = null;
            xnl = null;
            xnl1 = null;
            xmlDoc = null;
        }







        /// <summary>
        /// Parses the DOM sheet that OpenFile chose into comma lists, so it must run after a
        /// successful OpenFile. Each data row adds a value address. A row whose name is new also
        /// adds its name, attribute, device, frame and four threshold addresses. For example, rows
        /// named A, A, B give Name "A(x),B(y)", eight threshold addresses and three value
        /// addresses.
        /// </summary>
        public static void Read_DOM()
        {
            // All outputs are cleared first, so results never mix with those of an earlier DOM
            // sheet.
            Int_DOM_Channel_Num = 0;
            Str_DOM_Name = "";
            Str_DOM_Attrib = "";
            Str_DOM_TH_Addr = "";
            Str_DOM_Val_Addr = "";
            Str_DOM_Dev = "";
            Str_DOM_Comm_Frame = "";
            int rowno = 0;
            // oldrowno starts at 0, so a first data row whose group number is 0 takes the
            // same-group branch.
            int oldrowno = 0;
            string delimStr = ",";

            // xnl[filetabindex] is the sheet picked in OpenFile.
            XmlNode rootCol = xnl[filetabindex];
            xe = (XmlElement)rootCol;

            String name = xe.GetAttribute("ss:Name");
            // Assumes the first child of the worksheet is its table, whose children are the rows.
            xnl1 = xe.ChildNodes[0].ChildNodes;
            // XmlNode.Name is the qualified name, so only Row elements written without a prefix
            // match; other children of the table are passed over.
            foreach (XmlNode xn1 in xnl1)
            {
                if (xn1.Name == "Row")
                {
                    xe = (XmlElement)xn1;

                    // Cells are read by their position among the row's children, so a DOM data row
                    // must write out every cell up to column 11; a cell left out shifts all later
                    // columns one place left.
                    XmlNodeList xnll = xe.ChildNodes;
                    int i = 0;
                    //if no setting or comment
                    if (xnll[i] == null || xnll[i].InnerText == null || xnll[i].InnerText == "") break;
                    String stringtemp = xnll[i].InnerText.Trim().Trim();
                    if (stringtemp == "setting")
                    {
                        // The "setting" row holds the channel count in column 4; Int32.Parse
                        // throws FormatException on non-numeric text, and nothing catches it here.
                        Int_DOM_Channel_Num = Int32.Parse(xnll[i + 4].InnerText.Trim());
                    }
                    else if (stringtemp == "type")
                    { }
                    else
                    {
                        // Column 4 holds a group number; consecutive rows with the same number
                        // belong to one channel. Convert.ToInt32 returns 0 for null and throws on
                        // non-numeric text.
                        rowno = Convert.ToInt32(xnll[i + 4].InnerText.Trim());
                        // Both branches append the same fields; the only difference is that this
                        // one does not update oldrowno.
                        if (oldrowno == rowno)
                        {
                            // A name is added only once. The check matches whole entries ignoring
                            // case.
                            if (("," + Str_DOM_Name).IndexOf("," + xnll[i + 1].InnerText.Trim().Trim() + "(", StringComparison.OrdinalIgnoreCase) == -1)
                            {
                                // The name is stored as "name(column 2)", so the check above can
                                // search for ",name(" and match only a whole name; for example an
                                // existing "AB(1)" does not block a new "A".
                                Str_DOM_Name = Str_DOM_Name + xnll[i + 1].InnerText.Trim().Trim() + "(" + xnll[i + 2].InnerText.Trim().Trim() + ")" + delimStr;
                                Str_DOM_Attrib = Str_DOM_Attrib + xnll[i + 3].InnerText.Trim() + delimStr;
                                Str_DOM_Dev = Str_DOM_Dev + xnll[i + 10].InnerText.Trim() + delimStr;
                                Str_DOM_Comm_Frame = Str_DOM_Comm_Frame + xnll[i + 11].InnerText.Trim() + delimStr;
                                // Each new name adds four threshold addresses, taken from columns
                                // 5 to 8.
                                Str_DOM_TH_Addr = Str_DOM_TH_Addr
                                                + xnll[i + 5].InnerText.Trim().Trim() + delimStr
                                                + xnll[i + 6].InnerText.Trim().Trim() + delimStr
                                                + xnll[i + 7].InnerText.Trim().Trim() + delimStr
                                                + xnll[i + 8].InnerText.Trim().Trim() + delimStr;

                            }
                            // A value address is added for every row, even duplicates, so Val_Addr
                            // can hold more entries than Name.
                            Str_DOM_Val_Addr = Str_DOM_Val_Addr + xnll[i + 9].InnerText.Trim().Trim() + delimStr;
                        }
                        else
                        {
                            // The new group number is remembered, so the following rows with the
                            // same number take the first branch.
                            oldrowno = rowno;
                            if (("," + Str_DOM_Name).IndexOf("," + xnll[i + 1].InnerText.Trim().Trim() + "(", StringComparison.OrdinalIgnoreCase) == -1)
                            {
                                Str_DOM_Name = Str_DOM_Name + xnll[i + 1].InnerText.Trim().Trim() + "(" + xnll[i + 2].InnerText.Trim().Trim() + ")" + delimStr;
                                Str_DOM_Attrib = Str_DOM_Attrib + xnll[i + 3].InnerText.Trim() + delimStr;
                                Str_DOM_Dev = Str_DOM_Dev + xnll[i + 10].InnerText.Trim() + delimStr;
                                Str_DOM_Comm_Frame = Str_DOM_Comm_Frame + xnll[i + 11].InnerText.Trim() + delimStr;
                                Str_DOM_TH_Addr = Str_DOM_TH_Addr
                                                + xnll[i + 5].InnerText.Trim().Trim() + delimStr
                                                + xnll[i + 6].InnerText.Trim().Trim() + delimStr
                                                + xnll[i + 7].InnerText.Trim().Trim() + delimStr
                                                + xnll[i + 8].InnerText.Trim().Trim() + delimStr;
                            }
                            Str_DOM_Val_Addr = Str_DOM_Val_Addr + xnll[i + 9].InnerText.Trim().Trim() + delimStr;
                        }
                    }
                }
            }
            // Every value was written with a trailing comma, and TrimEnd removes all trailing
            // commas at once; a list whose last values are empty loses them too, so "a,," becomes
            // "a".
            Str_DOM_Name = Str_DOM_Name.TrimEnd(',');
            Str_DOM_Attrib = Str_DOM_Attrib.TrimEnd(',');
            Str_DOM_Dev = Str_DOM_Dev.TrimEnd(',');
            Str_DOM_Comm_Frame = Str_DOM_Comm_Frame.TrimEnd(',');
            Str_DOM_TH_Addr = Str_DOM_TH_Addr.TrimEnd(',');
            Str_DOM_Val_Addr = Str_DOM_Val_Addr.TrimEnd(',');
        }
        /// <summary>
        /// Parses the chosen sheet into the Ctrl_FAWS fields for names without "Lane". A row whose
        /// column 6 is exactly "ASSERT_TITLE" records its name as a title and starts a new group.
        /// The first item row after it opens the group with a "#" separator, and later item rows in
        /// the same group add entries joined by "---".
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
            // title_no counts the title rows seen so far; item_no holds the count at which the
            // current group was opened, so a mismatch marks the first item row of a new group.
            int title_no = 0;
            int item_no = 1;
            // "#" separates groups, "---" separates entries in a group, and "," merges a row whose
            // name is "non" into the previous entry.
            string delimStr = "#";
            string delimStr2 = "---";
            string delimStr3 = ",";

            XmlNode rootCol = xnl[filetabindex];
            xe = (XmlElement)rootCol;
            String name = xe.GetAttribute("ss:Name");
            xnl1 = xe.ChildNodes[0].ChildNodes;
            foreach (XmlNode xn1 in xnl1)
            {
                if (xn1.Name == "Row")
                {
                    xe = (XmlElement)xn1;

                    XmlNodeList xnll = xe.ChildNodes;
                    int i = 0;

                    // The null test never matches because Trim would already have thrown on null;
                    // a first cell that is blank or only whitespace ends the scan.
                    if (xnll[i] == null || xnll[i].InnerText.Trim() == "" || xnll[i].InnerText.Trim() == null) break; ;

                    // Data rows are read as: 0 location, 1 name, 2 device, 3 frame, 4 address, 5
                    // bit, 6 initial value, 7 type, 8 num, 9 description. Every data row therefore
                    // needs at least ten cells.
                    if (xnll[i].InnerText.Trim() == "setting")
                    { }
                    else if (xnll[i].InnerText.Trim() == "location(row,column)")
                    { }
                    else
                    {
                        // Title rows contribute only their column 1 text; none of their other
                        // columns are stored.
                        if (xnll[i + 6].InnerText.Trim() == "ASSERT_TITLE")
                        {
                            Str_Ctrl_FAWS_Title = Str_Ctrl_FAWS_Title + xnll[i + 1].InnerText.Trim() + delimStr;
                            title_no++;
                        }
                        else
                        {
                            // item_no starts at 1 and title_no at 0, so the first item row always
                            // opens a new group even when no title row comes before it; after that
                            // a new group starts only after a title row has raised title_no.
                            if (item_no != title_no)
                            {
                                item_no = title_no;
                                // "non" in the location column means this row adds nothing to
                                // Location.
                                if (xnll[i].InnerText.Trim() != "non")
                                {
                                    // Before a new group is appended, leading "#" and trailing
                                    // dashes are stripped, so the string never starts with "#" and
                                    // the previous group does not end with "---"; for example
                                    // "#a---" becomes "a" and then "a#b---".
                                    Str_Ctrl_FAWS_Item_Location = Str_Ctrl_FAWS_Item_Location.TrimStart('#').TrimEnd('-').TrimEnd('-').TrimEnd('-');
                                    Str_Ctrl_FAWS_Item_Location = Str_Ctrl_FAWS_Item_Location + delimStr + xnll[i].InnerText.Trim() + delimStr2;
                                }
                                // When the name is "non", the opening row adds nothing to Name,
                                // Des_Multi, Num, Dev or Comm_Frame.
                                if (xnll[i + 1].InnerText.Trim() != "non")
                                {
                                    Str_Ctrl_FAWS_Item_Name = Str_Ctrl_FAWS_Item_Name.TrimStart('#').TrimEnd('-').TrimEnd('-').TrimEnd('-');
                                    Str_Ctrl_FAWS_Item_Name = Str_Ctrl_FAWS_Item_Name + delimStr + xnll[i + 1].InnerText.Trim() + delimStr2;
                                    Str_Ctrl_FAWS_Item_Des_Multi = Str_Ctrl_FAWS_Item_Des_Multi.TrimStart('#').TrimEnd('-').TrimEnd('-').TrimEnd('-');
                                    Str_Ctrl_FAWS_Item_Des_Multi = Str_Ctrl_FAWS_Item_Des_Multi + delimStr + xnll[i + 9].InnerText.Trim() + delimStr2;
                                    Str_Ctrl_FAWS_Item_Num = Str_Ctrl_FAWS_Item_Num.TrimStart('#').TrimEnd('-').TrimEnd('-').TrimEnd('-');
                                    Str_Ctrl_FAWS_Item_Num = Str_Ctrl_FAWS_Item_Num + delimStr + xnll[i + 8].InnerText.Trim() + delimStr2;
                                    Str_Ctrl_FAWS_Item_Dev = Str_Ctrl_FAWS_Item_Dev.TrimStart('#').TrimEnd('-').TrimEnd('-').TrimEnd('-');
                                    Str_Ctrl_FAWS_Item_Dev = Str_Ctrl_FAWS_Item_Dev + delimStr + xnll[i + 2].InnerText.Trim() + delimStr2;
                                    Str_Ctrl_FAWS_Item_Comm_Frame = Str_Ctrl_FAWS_Item_Comm_Frame.TrimStart('#').TrimEnd('-').TrimEnd('-').TrimEnd('-');
                                    Str_Ctrl_FAWS_Item_Comm_Frame = Str_Ctrl_FAWS_Item_Comm_Frame + delimStr + xnll[i + 3].InnerText.Trim() + delimStr2;
                                }
                                // This test checks the name column again, not the location column,
                                // so Addr, Bit, Type and Init_Value follow the name's "non" flag
                                // while Location follows column 0.
                                if (xnll[i + 1].InnerText.Trim() != "non")
                                {
                                    // Addr, Bit, Type and Init_Value put the separator before each
                                    // value, so their leading dashes are trimmed instead of
                                    // trailing ones.
                                    Str_Ctrl_FAWS_Item_Addr = Str_Ctrl_FAWS_Item_Addr.TrimStart('#').TrimStart('-').TrimStart('-').TrimStart('-');
                                    // No separator follows the value here; the next row in the
                                    // group puts "---" before its own value, so a group reads
                                    // "a---b---c".
                                    Str_Ctrl_FAWS_Item_Addr = Str_Ctrl_FAWS_Item_Addr + delimStr + xnll[i + 4].InnerText.Trim();
                                    Str_Ctrl_FAWS_Item_Bit = Str_Ctrl_FAWS_Item_Bit.TrimStart('#').TrimStart('-').TrimStart('-').TrimStart('-');
                                    Str_Ctrl_FAWS_Item_Bit = Str_Ctrl_FAWS_Item_Bit + delimStr + xnll[i + 5].InnerText.Trim();
                                    Str_Ctrl_FAWS_Item_Type = Str_Ctrl_FAWS_Item_Type.TrimStart('#').TrimStart('-').TrimStart('-').TrimStart('-');
                                    Str_Ctrl_FAWS_Item_Type = Str_Ctrl_FAWS_Item_Type + delimStr + xnll[i + 7].InnerText.Trim();
                                    Str_Ctrl_FAWS_Item_Init_Value = Str_Ctrl_FAWS_Item_Init_Value.TrimStart('#').TrimStart('-').TrimStart('-').TrimStart('-');
                                    Str_Ctrl_FAWS_Item_Init_Value = Str_Ctrl_FAWS_Item_Init_Value + delimStr + xnll[i + 6].InnerText.Trim();
                                }
                                else
                                {
                                    // Here a new group starts as "#---value"; the leading dashes
                                    // of the first group are removed by the TrimStart on the next
                                    // new group, but the last group keeps them.
                                    Str_Ctrl_FAWS_Item_Addr = Str_Ctrl_FAWS_Item_Addr + delimStr + delimStr2 + xnll[i + 4].InnerText.Trim();
                                    Str_Ctrl_FAWS_Item_Bit = Str_Ctrl_FAWS_Item_Bit + delimStr + delimStr2 + xnll[i + 5].InnerText.Trim();
                                    Str_Ctrl_FAWS_Item_Type = Str_Ctrl_FAWS_Item_Type + delimStr + delimStr2 + xnll[i + 7].InnerText.Trim();
                                    Str_Ctrl_FAWS_Item_Init_Value = Str_Ctrl_FAWS_Item_Init_Value + delimStr + delimStr2 + xnll[i + 6].InnerText.Trim();

                                }
                            }
                            else
                            {
                                // Later rows of the group append their value followed by "---".
                                // That trailing "---" is removed when the next group opens or by
                                // the final trims.
                                if (xnll[i].InnerText.Trim() != "non")
                                {
                                    Str_Ctrl_FAWS_Item_Location = Str_Ctrl_FAWS_Item_Location + xnll[i].InnerText.Trim() + delimStr2;
                                    Str_Ctrl_FAWS_Item_Num = Str_Ctrl_FAWS_Item_Num + xnll[i + 8].InnerText.Trim() + delimStr2;
                                    Str_Ctrl_FAWS_Item_Dev = Str_Ctrl_FAWS_Item_Dev + xnll[i + 2].InnerText.Trim() + delimStr2;
                                    Str_Ctrl_FAWS_Item_Comm_Frame = Str_Ctrl_FAWS_Item_Comm_Frame + xnll[i + 3].InnerText.Trim() + delimStr2;
                                    Str_Ctrl_FAWS_Item_Des_Multi = Str_Ctrl_FAWS_Item_Des_Multi + xnll[i + 9].InnerText.Trim() + delimStr2;
                                }
                                if (xnll[i + 1].InnerText.Trim() != "non")
                                {
                                    Str_Ctrl_FAWS_Item_Name = Str_Ctrl_FAWS_Item_Name + xnll[i + 1].InnerText.Trim() + delimStr2;
                                }
                                if (xnll[i + 1].InnerText.Trim() != "non")
                                {
                                    // Here the separator goes before the value, matching the
                                    // opening row, which wrote none after its value.
                                    Str_Ctrl_FAWS_Item_Addr = Str_Ctrl_FAWS_Item_Addr + delimStr2 + xnll[i + 4].InnerText.Trim();
                                    Str_Ctrl_FAWS_Item_Bit = Str_Ctrl_FAWS_Item_Bit + delimStr2 + xnll[i + 5].InnerText.Trim();
                                    Str_Ctrl_FAWS_Item_Type = Str_Ctrl_FAWS_Item_Type + delimStr2 + xnll[i + 7].InnerText.Trim();
                                    Str_Ctrl_FAWS_Item_Init_Value = Str_Ctrl_FAWS_Item_Init_Value + delimStr2 + xnll[i + 6].InnerText.Trim();
                                }
                                else
                                {
                                    // A "non" name joins the value to the previous entry with ","
                                    // instead of "---", so several rows are merged into one entry;
                                    // for example "---5" then "6" gives "---5,6".
                                    Str_Ctrl_FAWS_Item_Addr = Str_Ctrl_FAWS_Item_Addr + delimStr3 + xnll[i + 4].InnerText.Trim();
                                    Str_Ctrl_FAWS_Item_Bit = Str_Ctrl_FAWS_Item_Bit + delimStr3 + xnll[i + 5].InnerText.Trim();
                                    Str_Ctrl_FAWS_Item_Type = Str_Ctrl_FAWS_Item_Type + delimStr3 + xnll[i + 7].InnerText.Trim();
                                    Str_Ctrl_FAWS_Item_Init_Value = Str_Ctrl_FAWS_Item_Init_Value + delimStr3 + xnll[i + 6].InnerText.Trim();
                                }
                            }
                        }
                    }
                }
            }
            // The final trims remove the trailing "---" left on the last group of the lists that
            // append separators after their values, and the trailing "#" left on Title.
            Str_Ctrl_FAWS_Item_Location = Str_Ctrl_FAWS_Item_Location.TrimEnd('-').TrimEnd('-').TrimEnd('-');
            Str_Ctrl_FAWS_Title = Str_Ctrl_FAWS_Title.TrimEnd('#');
            Str_Ctrl_FAWS_Item_Name = Str_Ctrl_FAWS_Item_Name.TrimEnd('-').TrimEnd('-').TrimEnd('-');
            Str_Ctrl_FAWS_Item_Des_Multi = Str_Ctrl_FAWS_Item_Des_Multi.TrimEnd('-').TrimEnd('-').TrimEnd('-');
            Str_Ctrl_FAWS_Item_Dev = Str_Ctrl_FAWS_Item_Dev.TrimEnd('-').TrimEnd('-').TrimEnd('-');
            Str_Ctrl_FAWS_Item_Comm_Frame = Str_Ctrl_FAWS_Item_Comm_Frame.TrimEnd('-').TrimEnd('-').TrimEnd('-');
            Str_Ctrl_FAWS_Item_Addr = Str_Ctrl_FAWS_Item_Addr.TrimEnd('-').TrimEnd('-').TrimEnd('-');
            Str_Ctrl_FAWS_Item_Bit = Str_Ctrl_FAWS_Item_Bit.TrimEnd('-').TrimEnd('-').TrimEnd('-');
            Str_Ctrl_FAWS_Item_Init_Value = Str_Ctrl_FAWS_Item_Init_Value.TrimEnd('-').TrimEnd('-').TrimEnd('-');
            // Type is trimmed of "," here, not "-", because a group can end with a comma-joined
            // run.
            Str_Ctrl_FAWS_Item_Type = Str_Ctrl_FAWS_Item_Type.TrimEnd(',');
            Str_Ctrl_FAWS_Item_Num = Str_Ctrl_FAWS_Item_Num.TrimEnd('-').TrimEnd('-').TrimEnd('-');
        }
        /// <summary>
        /// Builds the same Ctrl_FAWS fields as the HM reader, with two differences: Dummy-named
        /// rows are kept out of the four value lists, and Type is then rebuilt. In the rebuild,
        /// each comma-merged Type entry is cut into runs whose length comes from the matching Num
        /// and Name entries, and an "s" marker is placed between runs.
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
            // The counters and separators work as in Read_HM_Ctrl_FAWS.
            int title_no = 0;
            int item_no = 1;
            string delimStr = "#";
            string delimStr2 = "---";
            string delimStr3 = ",";

            XmlNode rootCol = xnl[filetabindex];
            xe = (XmlElement)rootCol;
            String name = xe.GetAttribute("ss:Name");
            xnl1 = xe.ChildNodes[0].ChildNodes;
            foreach (XmlNode xn1 in xnl1)
            {
                if (xn1.Name == "Row")
                {
                    xe = (XmlElement)xn1;

                    XmlNodeList xnll = xe.ChildNodes;
                    int i = 0;

                    // The same rule as the other readers: a blank first cell ends the scan of the
                    // sheet.
                    if (xnll[i] == null || xnll[i].InnerText.Trim() == "" || xnll[i].InnerText.Trim() == null) break;

                    if (xnll[i].InnerText.Trim() == "setting")
                    { }
                    else if (xnll[i].InnerText.Trim() == "location(row,column)")
                    { }
                    else
                    {
                        // Any column-6 value that contains "TITLE" starts a group here, while the
                        // HM reader needs an exact "ASSERT_TITLE".
                        if (xnll[i + 6].InnerText.Trim().IndexOf("TITLE") != -1)
                        {
                            Str_Ctrl_FAWS_Title = Str_Ctrl_FAWS_Title + xnll[i + 1].InnerText.Trim() + delimStr;
                            title_no++;
                        }
                        else
                        {
                            if (item_no != title_no)
                            {
                                item_no = title_no;
                                if (xnll[i].InnerText.Trim() != "non")
                                {
                                    Str_Ctrl_FAWS_Item_Location = Str_Ctrl_FAWS_Item_Location.TrimStart('#').TrimEnd('-').TrimEnd('-').TrimEnd('-');
                                    Str_Ctrl_FAWS_Item_Location = Str_Ctrl_FAWS_Item_Location + delimStr + xnll[i].InnerText.Trim() + delimStr2;
                                }
                                if (xnll[i + 1].InnerText.Trim() != "non")
                                {
                                    Str_Ctrl_FAWS_Item_Name = Str_Ctrl_FAWS_Item_Name.TrimStart('#').TrimEnd('-').TrimEnd('-').TrimEnd('-');
                                    Str_Ctrl_FAWS_Item_Name = Str_Ctrl_FAWS_Item_Name + delimStr + xnll[i + 1].InnerText.Trim() + delimStr2;
                                    Str_Ctrl_FAWS_Item_Des_Multi = Str_Ctrl_FAWS_Item_Des_Multi.TrimStart('#').TrimEnd('-').TrimEnd('-').TrimEnd('-');
                                    Str_Ctrl_FAWS_Item_Des_Multi = Str_Ctrl_FAWS_Item_Des_Multi + delimStr + xnll[i + 9].InnerText.Trim() + delimStr2;
                                    Str_Ctrl_FAWS_Item_Num = Str_Ctrl_FAWS_Item_Num.TrimStart('#').TrimEnd('-').TrimEnd('-').TrimEnd('-');
                                    Str_Ctrl_FAWS_Item_Num = Str_Ctrl_FAWS_Item_Num + delimStr + xnll[i + 8].InnerText.Trim() + delimStr2;
                                    Str_Ctrl_FAWS_Item_Dev = Str_Ctrl_FAWS_Item_Dev.TrimStart('#').TrimEnd('-').TrimEnd('-').TrimEnd('-');
                                    Str_Ctrl_FAWS_Item_Dev = Str_Ctrl_FAWS_Item_Dev + delimStr + xnll[i + 2].InnerText.Trim() + delimStr2;
                                    Str_Ctrl_FAWS_Item_Comm_Frame = Str_Ctrl_FAWS_Item_Comm_Frame.TrimStart('#').TrimEnd('-').TrimEnd('-').TrimEnd('-');
                                    Str_Ctrl_FAWS_Item_Comm_Frame = Str_Ctrl_FAWS_Item_Comm_Frame + delimStr + xnll[i + 3].InnerText.Trim() + delimStr2;
                                }
                                // Rows named "Dummy" add to Location, Name and the other per-row
                                // lists, but nothing to Addr, Bit, Type or Init_Value, so those
                                // lists get fewer entries than Name.
                                if (xnll[i + 1].InnerText.Trim() != "Dummy")
                                {
                                    if (xnll[i + 1].InnerText.Trim() != "non")
                                    {
                                        Str_Ctrl_FAWS_Item_Addr = Str_Ctrl_FAWS_Item_Addr.TrimStart('#').TrimStart('-').TrimStart('-').TrimStart('-');
                                        Str_Ctrl_FAWS_Item_Addr = Str_Ctrl_FAWS_Item_Addr + delimStr + xnll[i + 4].InnerText.Trim();
                                        Str_Ctrl_FAWS_Item_Bit = Str_Ctrl_FAWS_Item_Bit.TrimStart('#').TrimStart('-').TrimStart('-').TrimStart('-');
                                        Str_Ctrl_FAWS_Item_Bit = Str_Ctrl_FAWS_Item_Bit + delimStr + xnll[i + 5].InnerText.Trim();
                                        Str_Ctrl_FAWS_Item_Type = Str_Ctrl_FAWS_Item_Type.TrimStart('#').TrimStart('-').TrimStart('-').TrimStart('-');
                                        Str_Ctrl_FAWS_Item_Type = Str_Ctrl_FAWS_Item_Type + delimStr + xnll[i + 7].InnerText.Trim();
                                        Str_Ctrl_FAWS_Item_Init_Value = Str_Ctrl_FAWS_Item_Init_Value.TrimStart('#').TrimStart('-').TrimStart('-').TrimStart('-');
                                        Str_Ctrl_FAWS_Item_Init_Value = Str_Ctrl_FAWS_Item_Init_Value + delimStr + xnll[i + 6].InnerText.Trim();
                                    }
                                    else
                                    {
                                        Str_Ctrl_FAWS_Item_Addr = Str_Ctrl_FAWS_Item_Addr + delimStr + delimStr2 + xnll[i + 4].InnerText.Trim();
                                        Str_Ctrl_FAWS_Item_Bit = Str_Ctrl_FAWS_Item_Bit + delimStr + delimStr2 + xnll[i + 5].InnerText.Trim();
                                        Str_Ctrl_FAWS_Item_Type = Str_Ctrl_FAWS_Item_Type + delimStr + delimStr2 + xnll[i + 7].InnerText.Trim();
                                        Str_Ctrl_FAWS_Item_Init_Value = Str_Ctrl_FAWS_Item_Init_Value + delimStr + delimStr2 + xnll[i + 6].InnerText.Trim();

                                    }
                                }
                                else
                                {
                                    // A Dummy row that opens a group still writes the "#" group
                                    // separator into Addr, Bit, Type and Init_Value, so the group
                                    // count keeps rising with each title. For example, Addr
                                    // "a---b" becomes "a---b#", and the group's next row makes it
                                    // "a---b#---c".
                                    Str_Ctrl_FAWS_Item_Addr = Str_Ctrl_FAWS_Item_Addr.TrimStart('#').TrimStart('-').TrimStart('-').TrimStart('-') + delimStr;
                                    Str_Ctrl_FAWS_Item_Bit = Str_Ctrl_FAWS_Item_Bit.TrimStart('#').TrimStart('-').TrimStart('-').TrimStart('-') + delimStr;
                                    Str_Ctrl_FAWS_Item_Type = Str_Ctrl_FAWS_Item_Type.TrimStart('#').TrimStart('-').TrimStart('-').TrimStart('-') + delimStr;
                                    Str_Ctrl_FAWS_Item_Init_Value = Str_Ctrl_FAWS_Item_Init_Value.TrimStart('#').TrimStart('-').TrimStart('-').TrimStart('-') + delimStr;
                                }
                            }
                            else
                            {
                                if (xnll[i].InnerText.Trim() != "non")
                                {
                                    Str_Ctrl_FAWS_Item_Location = Str_Ctrl_FAWS_Item_Location + xnll[i].InnerText.Trim() + delimStr2;
                                    Str_Ctrl_FAWS_Item_Num = Str_Ctrl_FAWS_Item_Num + xnll[i + 8].InnerText.Trim() + delimStr2;
                                    Str_Ctrl_FAWS_Item_Dev = Str_Ctrl_FAWS_Item_Dev + xnll[i + 2].InnerText.Trim() + delimStr2;
                                    Str_Ctrl_FAWS_Item_Comm_Frame = Str_Ctrl_FAWS_Item_Comm_Frame + xnll[i + 3].InnerText.Trim() + delimStr2;
                                    Str_Ctrl_FAWS_Item_Des_Multi = Str_Ctrl_FAWS_Item_Des_Multi + xnll[i + 9].InnerText.Trim() + delimStr2;
                                }
                                if (xnll[i + 1].InnerText.Trim() != "non")
                                {
                                    Str_Ctrl_FAWS_Item_Name = Str_Ctrl_FAWS_Item_Name + xnll[i + 1].InnerText.Trim() + delimStr2;
                                }
                                // Dummy rows later in a group add nothing to the four value lists,
                                // while the Location, Name and other lists above still get their
                                // entries.
                                if (xnll[i + 1].InnerText.Trim() != "Dummy")
                                {
                                    if (xnll[i + 1].InnerText.Trim() != "non")
                                    {
                                        Str_Ctrl_FAWS_Item_Addr = Str_Ctrl_FAWS_Item_Addr + delimStr2 + xnll[i + 4].InnerText.Trim();
                                        Str_Ctrl_FAWS_Item_Bit = Str_Ctrl_FAWS_Item_Bit + delimStr2 + xnll[i + 5].InnerText.Trim();
                                        Str_Ctrl_FAWS_Item_Type = Str_Ctrl_FAWS_Item_Type + delimStr2 + xnll[i + 7].InnerText.Trim();
                                        Str_Ctrl_FAWS_Item_Init_Value = Str_Ctrl_FAWS_Item_Init_Value + delimStr2 + xnll[i + 6].InnerText.Trim();
                                    }
                                    else
                                    {
                                        Str_Ctrl_FAWS_Item_Addr = Str_Ctrl_FAWS_Item_Addr + delimStr3 + xnll[i + 4].InnerText.Trim();
                                        Str_Ctrl_FAWS_Item_Bit = Str_Ctrl_FAWS_Item_Bit + delimStr3 + xnll[i + 5].InnerText.Trim();
                                        Str_Ctrl_FAWS_Item_Type = Str_Ctrl_FAWS_Item_Type + delimStr3 + xnll[i + 7].InnerText.Trim();
                                        Str_Ctrl_FAWS_Item_Init_Value = Str_Ctrl_FAWS_Item_Init_Value + delimStr3 + xnll[i + 6].InnerText.Trim();
                                    }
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
            // The second pass rebuilds Type from the already trimmed fields; tempStr collects the
            // result group by group.
            string tempStr = "", tempStr1, tempStr2;
            // Splitting on the whole "---" needs the string array overload; a char split would cut
            // at every single dash.
            string[] trnsDelimStr = new string[] { delimStr2 };
            tempStr1 = Str_Ctrl_FAWS_Item_Type;
            tempStr2 = Str_Ctrl_FAWS_Item_Num;
            // Type groups are split on "#" and their entries on "---"; the "," joins added for
            // "non" rows become the values that get re-chunked below.
            string[] delimStr4 = tempStr1.Split('#');
            string[] delimStr5 = tempStr2.Split('#');
            // Name is split the same way, so the group's names can be passed to the count helper
            // together with its Num entries.
            string[] delimStr9 = Str_Ctrl_FAWS_Item_Name.Split('#');

            // This pass depends on Type and Num having the same "#" and "---" layout; if Num has
            // fewer groups or entries than Type, indexing delimStr5 or delimStr7 throws
            // IndexOutOfRangeException.
            for (int j = 0; j < delimStr4.Length; j++)
            {
                // RemoveEmptyEntries drops the empty piece left when a group starts with "---", as
                // a group opened by a "non" row does.
                string[] delimStr6 = delimStr4[j].Trim().Split(trnsDelimStr, StringSplitOptions.RemoveEmptyEntries);
                // RemoveEmptyEntries means an empty Num entry shifts later entries left, so Type
                // and Num entries can pair up wrongly.
                string[] delimStr7 = delimStr5[j].Split(trnsDelimStr, StringSplitOptions.RemoveEmptyEntries);
                string[] delimStr10 = delimStr9[j].Split(trnsDelimStr, StringSplitOptions.RemoveEmptyEntries);
                // n is passed by reference and reset to 0 for each group, so any change the helper
                // makes to it carries over between entries of the same group.
                int n = 0;

                for (int k = 0; k < delimStr6.Length; k++)
                {
                    // Each Type entry may hold several values that were merged with "," from "non"
                    // rows; they are split back out here.
                    string[] delimStr8 = delimStr6[k].Split(',');
                    // Each group's Num entry gives how many comma-separated Type values form one
                    // sub-group; for example Type "1,0,1,0" with Num 2 becomes "1,0,s,1,0", so an
                    // "s," marker is inserted before every second value after the first.
                    int interval = Cls_Utility.NextItemCount(delimStr10, delimStr7, ref n);
                    string tempStr3 = "";
                    // With interval 3 and values a, b, c, d, e the loop builds "a,b,c,s,d,e": an
                    // "s," goes before d, and the one before a is stripped on the first pass.
                    for (int l = 0; l < delimStr8.Length; l++)
                    {
                        // When interval is 1 a marker goes before every value; with interval 0 the
                        // modulo throws DivideByZeroException.
                        if (l % interval == 0)
                            tempStr3 = tempStr3 + "s," + delimStr8[l] + ",";
                        else
                            tempStr3 = tempStr3 + delimStr8[l] + ",";
                        // This strips the leading "s," that the first value of each group would
                        // otherwise carry; it runs on the first pass only.
                        if (l == 0) tempStr3 = tempStr3.TrimStart('s').TrimStart(',');

                    }
                    // Each rebuilt entry is followed by "---" and each group by "#", so the output
                    // keeps the input's group and entry layout.
                    tempStr = tempStr + (tempStr3.TrimEnd(','))+ "---";
                }
                tempStr += "#";
            }
            string t = tempStr;
            // Only the trailing "#" is removed here; the "---" after the last entry stays in the
            // result.
            Str_Ctrl_FAWS_Item_Type = t.TrimEnd('#');
        }
        /// <summary>
        /// Parses the chosen Rx sheet into comma lists. The "setting" row gives the channel count,
        /// and each data row adds columns 3 to 10 to the eight value lists whatever its group
        /// number. Data rows therefore need at least eleven cells.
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

            // oldrowno starts at 0, so a first data row with group number 0 takes the same-group
            // branch.
            int rowno = 0;
            int oldrowno = 0;
            string delimStr = ",";

            XmlNode rootCol = xnl[filetabindex];
            xe = (XmlElement)rootCol;

            String name = xe.GetAttribute("ss:Name");
            xnl1 = xe.ChildNodes[0].ChildNodes;

            foreach (XmlNode xn1 in xnl1)
            {
                if (xn1.Name == "Row")
                {
                    xe = (XmlElement)xn1;

                    XmlNodeList xnll = xe.ChildNodes;
                    int i = 0;
                    //if no setting or comment
                    if (xnll[i] == null || xnll[i].InnerText == null || xnll[i].InnerText == "") break;
                    String stringtemp = xnll[i].InnerText.Trim().Trim();
                    if (stringtemp == "setting")
                    {
                        // The channel count sits in column 4 of the setting row, as in the DOM
                        // sheet, even though the group numbers of data rows are read from column
                        // 2.
                        Int_Rx_Control_Channel_Num = Int32.Parse(xnll[i + 4].InnerText.Trim());
                    }
                    else if (stringtemp == "type")
                    { }
                    else
                    {
                        // The group number for Rx rows is in column 2, not column 4 as in the DOM
                        // sheet.
                        rowno = Convert.ToInt32(xnll[i + 2].InnerText.Trim());
                        if (oldrowno == rowno)
                        {
                            // This whole-entry check is case-sensitive, unlike the one in Read_DOM,
                            // and names are the only field that is deduplicated.
                            if (("," + Str_Rx_Control_Name).IndexOf("," + xnll[i + 1].InnerText.Trim().Trim() + ",") == -1)
                            {
                                // Names are stored plain and the check wraps them in commas, so an
                                // existing "AB" does not block "A": ",AB," does not contain ",A,".
                                Str_Rx_Control_Name = Str_Rx_Control_Name + xnll[i + 1].InnerText.Trim().Trim() + delimStr;
                            }
                            Str_Rx_Control_Addr = Str_Rx_Control_Addr + xnll[i + 3].InnerText.Trim().Trim() + delimStr;
                            Str_Rx_Control_DataFormat = Str_Rx_Control_DataFormat + xnll[i + 4].InnerText.Trim().Trim() + delimStr;
                            Str_Rx_Control_DataLength = Str_Rx_Control_DataLength + xnll[i + 5].InnerText.Trim().Trim() + delimStr;
                            Str_Rx_Control_MSB = Str_Rx_Control_MSB + xnll[i + 6].InnerText.Trim().Trim() + delimStr;
                            Str_Rx_Control_LSB = Str_Rx_Control_LSB + xnll[i + 7].InnerText.Trim() + delimStr;
                            Str_Rx_Control_Dev = Str_Rx_Control_Dev + xnll[i + 8].InnerText.Trim() + delimStr;
                            Str_Rx_Control_Comm_Frame = Str_Rx_Control_Comm_Frame + xnll[i + 9].InnerText.Trim() + delimStr;
                            Str_Rx_Control_Delay = Str_Rx_Control_Delay + xnll[i + 10].InnerText.Trim() + delimStr;
                        }
                        else
                        {
                            // The new group number is remembered, so the following rows with the
                            // same number take the first branch.
                            oldrowno = rowno;
                            if (("," + Str_Rx_Control_Name).IndexOf("," + xnll[i + 1].InnerText.Trim().Trim() + ",") == -1)
                            {
                                Str_Rx_Control_Name = Str_Rx_Control_Name + xnll[i + 1].InnerText.Trim().Trim() + delimStr;
                            }
                            Str_Rx_Control_Addr = Str_Rx_Control_Addr + xnll[i + 3].InnerText.Trim().Trim() + delimStr;
                            Str_Rx_Control_DataFormat = Str_Rx_Control_DataFormat + xnll[i + 4].InnerText.Trim().Trim() + delimStr;
                            Str_Rx_Control_DataLength = Str_Rx_Control_DataLength + xnll[i + 5].InnerText.Trim().Trim() + delimStr;
                            Str_Rx_Control_MSB = Str_Rx_Control_MSB + xnll[i + 6].InnerText.Trim().Trim() + delimStr;
                            Str_Rx_Control_LSB = Str_Rx_Control_LSB + xnll[i + 7].InnerText.Trim() + delimStr;
                            Str_Rx_Control_Dev = Str_Rx_Control_Dev + xnll[i + 8].InnerText.Trim() + delimStr;
                            Str_Rx_Control_Comm_Frame = Str_Rx_Control_Comm_Frame + xnll[i + 9].InnerText.Trim() + delimStr;
                            Str_Rx_Control_Delay = Str_Rx_Control_Delay + xnll[i + 10].InnerText.Trim() + delimStr;
                        }
                    }
                }
            }
            // Trailing commas are removed from every list, and a sheet with no data rows leaves
            // every list empty.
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
