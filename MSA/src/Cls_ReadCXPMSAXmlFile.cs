/*
 * Loads MSA settings from a text file read by line position and from worksheet XML files, and
 * flattens each sheet's rows into delimiter-joined strings held in public static fields. ReadXml
 * picks a reader from substrings of the file name and runs OpenFile, then one Read_* method, then
 * CloseFile. OpenFile sets the shared document fields and filetabindex, which every reader uses to
 * find its sheet. The DOM and Rx readers build comma lists. The two control readers build
 * '#'-separated groups of "---"-separated items, and rows named "non" add their values to the
 * previous item with ','.
 */
using System;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using System.IO;
using TWControl;

namespace MSA
{
/// <summary>
/// Static, so every caller shares one set of document and result fields, and each read replaces
/// what the last read of the same kind stored.
/// </summary>
internal static class Cls_ReadCXPMSAXmlFile 
{
    public static int Read_MSA_Config_ini()
    {
        // Cleared first, so a missing or short file leaves empty strings rather than the previous
        // read's values.
        Str_MSA_Info = "";
        Str_MSA_Component = "";
        Str_MSA_Function = "";

        string path = Utility.GlobalPaths.MSAIniFileFullPath;
        if (File.Exists(path) == true)
        {
            // Exceptions from opening or reading the file are not caught here and leave the
            // method.
            FileStream fs = new FileStream(path, FileMode.OpenOrCreate, FileAccess.Read);
            StreamReader reader = new StreamReader(fs);
            reader.BaseStream.Seek(0, SeekOrigin.Begin);
            int nCount = 0;

            // Peek returns -1 at end of stream, so a file with fewer than eleven lines simply ends
            // the loop with the later fields still empty.
            while (reader.Peek() > -1)
            {
                string szTemp = reader.ReadLine();

                // nCount is the zero-based index of the line just read. Lines not matched here are
                // read and discarded.
                if (nCount == 7)
                {
                    Str_MSA_Info = szTemp;
                }
                else if (nCount == 9)
                {
                    Str_MSA_Component = szTemp;
                }
                else if (nCount == 10)
                {
                    while (reader.Peek() > -1)
                    {
                        Str_MSA_Function = Str_MSA_Function + reader.ReadLine() + "#";
                    }
                    // TrimEnd strips every trailing '#', so empty trailing lines leave no empty
                    // entries at the end. A last line that itself ends in '#' also loses those
                    // characters.
                    Str_MSA_Function = Str_MSA_Function.TrimEnd(new char[] { '#' });
                    break;
                }
                nCount++;
            }
            // Closing the reader also closes the FileStream under it.
            reader.Close();
            return 1;
        }
        else
        {
            MessageBox.Show(path + "can not be loaded,\r\nplease check if it does not exist or is used by other program.",
                "Load Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            return 0;
        }
    }

        /// <summary>
        /// Opens &lt;MSAFolderFullPath&gt;/&lt;name&gt;.xml and runs the reader chosen by
        /// substrings of name, tested in this order with case ignored: "DOM", then "Ctrl_FAWS",
        /// then "Rx". A name such as "Rx_DOM" therefore goes to Read_DOM. Returns 1 after a
        /// successful load and read, and 0 when the load fails or no substring matches. Exceptions
        /// from a reader are not caught, and CloseFile is then skipped. A null name throws at the
        /// first IndexOf.
        /// </summary>
        public static int ReadXml(string name)
        {
            string path = Path.Combine(Utility.GlobalPaths.MSAFolderFullPath, string.Format("{0}.xml", name));

                if (name.IndexOf("DOM", StringComparison.OrdinalIgnoreCase) != -1)
                {
                    if (OpenFile(path) == 1)
                    {
                        Read_DOM();
                        CloseFile();
                        return 1;
                    }
                    else return 0;
                }
                else if (name.IndexOf("Ctrl_FAWS", StringComparison.OrdinalIgnoreCase) != -1)
                {
                    if (OpenFile(path) == 1)
                    {
                        // Only tested once Ctrl_FAWS has matched. "Lane_Ctrl_FAWS" uses the lane
                        // reader, while "HM_Ctrl_FAWS" or any other name uses the HM reader.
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
                    else return 0;
                }
                else if (name.IndexOf("Rx", StringComparison.OrdinalIgnoreCase) != -1)
                {
                    if (OpenFile(path) == 1)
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
        /// Index into xnl of the worksheet every Read_* method reads. OpenFile sets it, and it
        /// stays 0 when no worksheet qualifies.
        /// </summary>
        private static int filetabindex = 0;

        /// <summary>
        /// Loads the XML into the shared document fields and selects all Worksheet elements into
        /// xnl. filetabindex is set to the last worksheet whose ss:Name contains none of "Sheet"
        /// (any case), "GUI" or "DATABASE" (case-sensitive). Example: sheets "Sheet1", "Rx_Ctrl",
        /// "GUI" give 1, and "DOM", "Rx" also give 1 because a later match replaces an earlier one.
        /// Returns 1 on success. Any exception shows a warning box and returns 0.
        /// </summary>
        public static int OpenFile(string path)
        {
            try
            {
                xmlDoc = new XmlDocument();//định nghĩa 1 new document mới
                // With no resolver, Load does not fetch external DTDs or entities that the file
                // refers to.
                xmlDoc.XmlResolver = null;
                xmlDoc.Load(path);//load xml file path
                XmlNamespaceManager xmlnsmanager = new XmlNamespaceManager(xmlDoc.NameTable);
                // Worksheet elements live in this spreadsheet namespace. "ns" is only the prefix
                // the XPath below uses for it, whatever prefix the file itself uses.
                xmlnsmanager.AddNamespace("ns", "urn:schemas-microsoft-com:office:spreadsheet");

                xnroot = xmlDoc.DocumentElement;//Gán nút của xml document vào nút xnroot
                xe = (XmlElement)xnroot;//đưa nút xnroot vào xe node

                // The // search finds Worksheet elements at any depth. If there are none, xnl is
                // empty, xnl[filetabindex] is null in the readers, and they throw
                // NullReferenceException.
                xnl = xe.SelectNodes("//ns:Worksheet", xmlnsmanager);//chọn nút
                // Reset here so that a file with no qualifying sheet does not reuse the previous
                // file's index.
                filetabindex = 0;
                for (int i = 0; i < xnl.Count; i++)
                {
                    xe_temp = (XmlElement)xnl[i];

                    // GetAttribute matches the qualified name, so the attribute is found only when
                    // the file writes it with the "ss" prefix. A missing attribute gives "", which
                    // passes all three tests below.
                    string temp = xe_temp.GetAttribute("ss:Name");
                    if ((temp.IndexOf("Sheet", StringComparison.OrdinalIgnoreCase) == -1)
                        && (temp.IndexOf("GUI") == -1)
                        && (temp.IndexOf("DATABASE") == -1))
                    {
                        filetabindex = i;
                    }
                }
                xmlnsmanager = null;
                return 1;
            }
            catch
            {
                MessageBox.Show(path + "can not be loaded,\r\nplease check if it does not exist or is used by other program.",
                    "Load Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return 0;
            }
        }

        /// <summary>
        /// Drops the references the readers work on. xe_temp and filetabindex are left as they are.
        /// A reader called after this fails on the null xnl, so OpenFile must come first again.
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
        /// Flattens the selected worksheet into comma lists, taking cells by zero-based child
        /// position. A row whose first cell is "setting" sets Int_DOM_Channel_Num from cell 4, and
        /// "type" rows are passed over. Every other row is a data row. For a data row with a new
        /// name, cells 1 and 2 are appended as "c1(c2)", along with the attribute (3), device (10),
        /// frame (11) and four threshold addresses (5–8). The value address (9) is appended for
        /// every data row. Requires a successful OpenFile.
        /// </summary>
        public static void Read_DOM()
        {
            Int_DOM_Channel_Num = 0;
            Str_DOM_Name = "";
            Str_DOM_Attrib = "";
            Str_DOM_TH_Addr = "";
            Str_DOM_Val_Addr = "";
            Str_DOM_Dev = ""; Str_DOM_Comm_Frame = "";
            int current_num_flag = 0;
            int past_num_flag = 0;
            string temp_delimit = ",";

            XmlNode info_setting_type = xnl[filetabindex];
            xe = (XmlElement)info_setting_type;
            string sheetname, temp_string = "";
            sheetname = xe.GetAttribute("ss:Name");
            // ChildNodes[0] is taken as the table that holds the rows. Rows are matched by the
            // qualified name "Row", so a row element written with a prefix is not read.
            xnl1 = xe.ChildNodes[0].ChildNodes;
            foreach (XmlNode xn1 in xnl1)
            {
                if (xn1.Name == "Row")
                {
                    xe = (XmlElement)xn1;
                    XmlNodeList xlist = xe.ChildNodes;
                    // i stays 0 and the braces below are a plain block, not a loop. Cell k is
                    // therefore xlist[k], and the break below leaves the foreach: the first row
                    // with an empty first cell ends the whole sheet.
                    int i = 0;
                    {
                        if ((xlist[i] == null) || (xlist[i].InnerText == null) || (xlist[i].InnerText == "")) break;

                        temp_string = xlist[i].InnerText.Trim().Trim();

                        if (temp_string == "setting")
                        {
                            // int.Parse throws FormatException if cell 4 is not a whole number. A
                            // later "setting" row overwrites the value.
                            Int_DOM_Channel_Num = int.Parse(xlist[i + 4].InnerText.Trim());
                        }
                        else if (temp_string == "type")
                        {
                            //Does't use now,embed in program code
                        }
                        else
                        {
                            // Data rows need at least twelve child nodes. A shorter row makes some
                            // xlist[k] null and throws NullReferenceException. Cell 4 must be a
                            // whole number, or Convert.ToInt32 throws FormatException.
                            current_num_flag = Convert.ToInt32(xlist[i + 4].InnerText.Trim());
                            // past_num_flag starts at 0 and is updated in the else branch whenever
                            // cell 4 differs from the previous data row's number.
                            if (past_num_flag == current_num_flag)
                            {
                                // Names are checked by exact match. A row whose name already
                                // appears as an entry in the list adds no name, attribute, device,
                                // frame or threshold entries.
                                if (("," + Str_DOM_Name).IndexOf("," + xlist[i + 1].InnerText.Trim().Trim() + "(",
                                    StringComparison.OrdinalIgnoreCase) == -1)
                                {
                                    // The lookup ignores case and compares the name only up to
                                    // "(". For example, with "Temp(C),Vcc(V)," already held, a row
                                    // named "vcc" counts as present whatever its cell 2 holds.
                                    Str_DOM_Name = Str_DOM_Name + xlist[i + 1].InnerText.Trim().Trim() + "(" +
                                        xlist[i + 2].InnerText.Trim().Trim() + ")" + temp_delimit;
                                    Str_DOM_Attrib = Str_DOM_Attrib + xlist[i + 3].InnerText.Trim() + temp_delimit;
                                    Str_DOM_Dev = Str_DOM_Dev + xlist[i + 10].InnerText.Trim() + temp_delimit;
                                    Str_DOM_Comm_Frame = Str_DOM_Comm_Frame + xlist[i + 11].InnerText.Trim() + temp_delimit;
                                    Str_DOM_TH_Addr = Str_DOM_TH_Addr +
                                        xlist[i + 5].InnerText.Trim().Trim() + temp_delimit +
                                        xlist[i + 6].InnerText.Trim().Trim() + temp_delimit +
                                        xlist[i + 7].InnerText.Trim().Trim() + temp_delimit +
                                        xlist[i + 8].InnerText.Trim().Trim() + temp_delimit;
                                }
                                // Appended for every data row, repeated names included. Two rows
                                // named Temp give one name entry, four threshold entries and two
                                // value-address entries.
                                Str_DOM_Val_Addr = Str_DOM_Val_Addr + xlist[i + 9].InnerText.Trim().Trim() + temp_delimit;
                            }
                            else
                            {
                                past_num_flag = current_num_flag;
                                if (("," + Str_DOM_Name).IndexOf("," + xlist[i + 1].InnerText.Trim().Trim() + "(",
                                    StringComparison.OrdinalIgnoreCase) == -1)
                                {
                                    Str_DOM_Name = Str_DOM_Name + xlist[i + 1].InnerText.Trim().Trim() + "(" +
                                        xlist[i + 2].InnerText.Trim().Trim() + ")" + temp_delimit;
                                    Str_DOM_Attrib = Str_DOM_Attrib + xlist[i + 3].InnerText.Trim() + temp_delimit;
                                    Str_DOM_Dev = Str_DOM_Dev + xlist[i + 10].InnerText.Trim() + temp_delimit;
                                    Str_DOM_Comm_Frame = Str_DOM_Comm_Frame + xlist[i + 11].InnerText.Trim() + temp_delimit;
                                    Str_DOM_TH_Addr = Str_DOM_TH_Addr +
                                        xlist[i + 5].InnerText.Trim().Trim() + temp_delimit +
                                        xlist[i + 6].InnerText.Trim().Trim() + temp_delimit +
                                        xlist[i + 7].InnerText.Trim().Trim() + temp_delimit +
                                        xlist[i + 8].InnerText.Trim().Trim() + temp_delimit;
                                }
                                Str_DOM_Val_Addr = Str_DOM_Val_Addr + xlist[i + 9].InnerText.Trim().Trim() + temp_delimit;                                
                            }
                        }
                    }
                }
            }
            // TrimEnd drops the final comma and also any empty entries at the end. For example,
            // device cells "D1" then "" build "D1,," and end as "D1", so the lists can end up with
            // different entry counts.
            Str_DOM_Name = Str_DOM_Name.TrimEnd(new char[] { ',' });
            Str_DOM_Attrib = Str_DOM_Attrib.TrimEnd(new char[] { ',' });
            Str_DOM_Dev = Str_DOM_Dev.TrimEnd(new char[] { ',' });
            Str_DOM_Comm_Frame = Str_DOM_Comm_Frame.TrimEnd(new char[] { ',' });
            Str_DOM_TH_Addr = Str_DOM_TH_Addr.TrimEnd(new char[] { ',' });
            Str_DOM_Val_Addr = Str_DOM_Val_Addr.TrimEnd(new char[] { ',' });
        }

        /// <summary>
        /// Builds grouped lists from the selected worksheet. A row whose cell 6 is exactly
        /// "ASSERT_TITLE" adds its name cell to Str_Ctrl_FAWS_Title and opens a new group for the
        /// rows after it. In the item lists '#' separates groups and "---" separates items. Cells
        /// by zero-based position: 0 location, 1 name, 2 device, 3 frame, 4 address, 5 bit, 6
        /// initial value, 7 type, 8 number, 9 multi description. Requires a successful OpenFile.
        /// </summary>
        public static void Read_HM_Ctrl_FAWS()
        {
            Str_Ctrl_FAWS_Item_Location = "";
            Str_Ctrl_FAWS_Title = ""; Str_Ctrl_FAWS_Item_Name = "";
            Str_Ctrl_FAWS_Item_Dev = ""; Str_Ctrl_FAWS_Item_Comm_Frame = "";
            Str_Ctrl_FAWS_Item_Addr = ""; Str_Ctrl_FAWS_Item_Bit = "";
            Str_Ctrl_FAWS_Item_Init_Value = "";
            Str_Ctrl_FAWS_Item_Type = "";
            Str_Ctrl_FAWS_Item_Num = "";
            Str_Ctrl_FAWS_Item_Des_Multi = "";
            // current_target counts title rows. past_target starts at 1, so rows after the first
            // title (count 1) take the continuation branch and the first group gets no leading
            // '#'. A data row before any title has 0 against 1 and is handled as a group start.
            int current_target = 0;
            int past_target = 1;
            string temp_delimit = "#";//#
            string delimit2 = "---";//---
            string temp_delimit3 = ",";
            XmlNode info_setting_type = xnl[filetabindex];
            xe = (XmlElement)info_setting_type;
            string sheetname, temp_string = "";
            sheetname = xe.GetAttribute("ss:Name");
            xnl1 = xe.ChildNodes[0].ChildNodes;
            foreach (XmlNode xn1 in xnl1)
            {
                if (xn1.Name == "Row")
                {
                    xe = (XmlElement)xn1;
                    XmlNodeList xlist = xe.ChildNodes;
                    int i = 0;
                    {
                        // As in Read_DOM, the break ends the whole sheet at the first row with an
                        // empty first cell, while continue skips only the current row. Rows need
                        // at least ten child nodes, or some xlist[k] is null and throws.
                        if (xlist[i] == null || xlist[i].InnerText.Trim() == "" || xlist[i].InnerText.Trim() == null)
                            break;//if blank line is present,exit loop
                        else if (xlist[i].InnerText.Trim() == "setting" ||
                            xlist[i].InnerText.Trim() == "location(row,column)")
                            continue;//Skip
                        else if (xlist[i + 6].InnerText.Trim() == "ASSERT_TITLE")
                        {
                            // Titles are joined with '#'. The final TrimEnd('#') removes the last
                            // one.
                            Str_Ctrl_FAWS_Title = Str_Ctrl_FAWS_Title + xlist[i + 1].InnerText.Trim() + temp_delimit;
                            current_target++;
                        }
                        else if (past_target != current_target)
                        {
                            // Group start. Each list is first trimmed of its trailing '-' (the
                            // last item's "---") and of any leading '#' left when an earlier group
                            // began on an empty list. It then gets '#', the new value and "---".
                            past_target = current_target;

                            if (xlist[i].InnerText.Trim() != "non")
                            {
                                Str_Ctrl_FAWS_Item_Location = Str_Ctrl_FAWS_Item_Location.TrimStart(new char[] { '#' }).TrimEnd(new char[] { '-' }).TrimEnd(new char[] { '-' }).TrimEnd(new char[] { '-' })
                                    + temp_delimit + xlist[i].InnerText.Trim() + delimit2;
                            }

                            // At a group start, Num, Dev, Frame and Des_Multi follow the name
                            // cell's "non" test. In the continuation branch below, they follow the
                            // location cell's test instead.
                            if (xlist[i + 1].InnerText.Trim() != "non")
                            {
                                Str_Ctrl_FAWS_Item_Name = Str_Ctrl_FAWS_Item_Name.TrimStart(new char[] { '#' }).TrimEnd(new char[] { '-' }).TrimEnd(new char[] { '-' }).TrimEnd(new char[] { '-' })
                                    + temp_delimit + xlist[i + 1].InnerText.Trim() + delimit2;
                                Str_Ctrl_FAWS_Item_Des_Multi = Str_Ctrl_FAWS_Item_Des_Multi.TrimStart(new char[] { '#' }).TrimEnd(new char[] { '-' }).TrimEnd(new char[] { '-' }).TrimEnd(new char[] { '-' })
                                    + temp_delimit + xlist[i + 9].InnerText.Trim() + delimit2;
                                Str_Ctrl_FAWS_Item_Num = Str_Ctrl_FAWS_Item_Num.TrimStart(new char[] { '#' }).TrimEnd(new char[] { '-' }).TrimEnd(new char[] { '-' }).TrimEnd(new char[] { '-' })
                                    + temp_delimit + xlist[i + 8].InnerText.Trim() + delimit2;
                                Str_Ctrl_FAWS_Item_Dev = Str_Ctrl_FAWS_Item_Dev.TrimStart(new char[] { '#' }).TrimEnd(new char[] { '-' }).TrimEnd(new char[] { '-' }).TrimEnd(new char[] { '-' })
                                   + temp_delimit + xlist[i + 2].InnerText.Trim() + delimit2;
                                Str_Ctrl_FAWS_Item_Comm_Frame = Str_Ctrl_FAWS_Item_Comm_Frame.TrimStart(new char[] { '#' }).TrimEnd(new char[] { '-' }).TrimEnd(new char[] { '-' }).TrimEnd(new char[] { '-' })
                                   + temp_delimit + xlist[i + 3].InnerText.Trim() + delimit2;
                            }
                            if (xlist[i + 1].InnerText.Trim() != "non")
                            {
                                // These lists put the separator before the value rather than after
                                // it, and their leading '#' and '-' are trimmed at each group
                                // start. Trace: title T1, then rows A (address 10) and B (20),
                                // give "---10---20". Title T2 and row C (30) then give
                                // "10---20#30". A row named "non" with 31 gives "10---20#30,31".
                                Str_Ctrl_FAWS_Item_Addr = Str_Ctrl_FAWS_Item_Addr.TrimStart(new char[] { '#' }).TrimStart(new char[] { '-' }).TrimStart(new char[] { '-' }).TrimStart(new char[] { '-' })
                                    + temp_delimit + xlist[i + 4].InnerText.Trim();
                                Str_Ctrl_FAWS_Item_Bit = Str_Ctrl_FAWS_Item_Bit.TrimStart(new char[] { '#' }).TrimStart(new char[] { '-' }).TrimStart(new char[] { '-' }).TrimStart(new char[] { '-' })
                                    + temp_delimit + xlist[i + 5].InnerText.Trim();
                                Str_Ctrl_FAWS_Item_Type = Str_Ctrl_FAWS_Item_Type.TrimStart(new char[] { '#' }).TrimStart(new char[] { '-' }).TrimStart(new char[] { '-' }).TrimStart(new char[] { '-' })
                                    + temp_delimit + xlist[i + 7].InnerText.Trim();
                                Str_Ctrl_FAWS_Item_Init_Value = Str_Ctrl_FAWS_Item_Init_Value.TrimStart(new char[] { '#' }).TrimStart(new char[] { '-' }).TrimStart(new char[] { '-' }).TrimStart(new char[] { '-' })
                                    + temp_delimit + xlist[i + 6].InnerText.Trim();
                            }
                            else
                            {
                                // A "non" row that opens a group gets "#---" before its value, so
                                // the value stands as its own item instead of being joined with
                                // ','.
                                Str_Ctrl_FAWS_Item_Addr = Str_Ctrl_FAWS_Item_Addr + temp_delimit + delimit2 + xlist[i + 4].InnerText.Trim();
                                Str_Ctrl_FAWS_Item_Bit = Str_Ctrl_FAWS_Item_Bit + temp_delimit + delimit2 + xlist[i + 5].InnerText.Trim();
                                Str_Ctrl_FAWS_Item_Type = Str_Ctrl_FAWS_Item_Type + temp_delimit + delimit2 + xlist[i + 7].InnerText.Trim();
                                Str_Ctrl_FAWS_Item_Init_Value = Str_Ctrl_FAWS_Item_Init_Value + temp_delimit + delimit2 + xlist[i + 6].InnerText.Trim();
                            }
                        }
                        else
                        {
                            // Continuation item: values are appended with "---" after them.
                            // Location, Num, Dev, Frame and Des_Multi are all skipped when the
                            // location cell is "non".
                            if (xlist[i].InnerText.Trim() != "non")
                            {
                                Str_Ctrl_FAWS_Item_Location = Str_Ctrl_FAWS_Item_Location +
                                    xlist[i].InnerText.Trim() + delimit2;

                                Str_Ctrl_FAWS_Item_Num = Str_Ctrl_FAWS_Item_Num + xlist[i + 8].InnerText.Trim() + delimit2;

                                Str_Ctrl_FAWS_Item_Dev = Str_Ctrl_FAWS_Item_Dev +
                                    xlist[i + 2].InnerText.Trim() + delimit2;
                                Str_Ctrl_FAWS_Item_Comm_Frame = Str_Ctrl_FAWS_Item_Comm_Frame +
                                    xlist[i + 3].InnerText.Trim() + delimit2;

                                Str_Ctrl_FAWS_Item_Des_Multi = Str_Ctrl_FAWS_Item_Des_Multi +
                                    xlist[i + 9].InnerText.Trim() + delimit2;
                            }

                            if (xlist[i + 1].InnerText.Trim() != "non")
                            {
                                Str_Ctrl_FAWS_Item_Name = Str_Ctrl_FAWS_Item_Name +
                                    xlist[i + 1].InnerText.Trim() + delimit2;
                            }

                            if (xlist[i + 1].InnerText.Trim() != "non")
                            {
                                Str_Ctrl_FAWS_Item_Addr = Str_Ctrl_FAWS_Item_Addr +
                                    delimit2 + xlist[i + 4].InnerText.Trim();
                                Str_Ctrl_FAWS_Item_Bit = Str_Ctrl_FAWS_Item_Bit +
                                    delimit2 + xlist[i + 5].InnerText.Trim();
                                Str_Ctrl_FAWS_Item_Type = Str_Ctrl_FAWS_Item_Type +
                                    delimit2 + xlist[i + 7].InnerText.Trim();
                                Str_Ctrl_FAWS_Item_Init_Value = Str_Ctrl_FAWS_Item_Init_Value +
                                    delimit2 + xlist[i + 6].InnerText.Trim();
                            }
                            else
                            {
                                // A row named "non" extends the previous item's comma-separated
                                // values. This is how one item carries several addresses, bits,
                                // types or initial values.
                                Str_Ctrl_FAWS_Item_Addr = Str_Ctrl_FAWS_Item_Addr +
                                   temp_delimit3 + xlist[i + 4].InnerText.Trim();
                                Str_Ctrl_FAWS_Item_Bit = Str_Ctrl_FAWS_Item_Bit +
                                    temp_delimit3 + xlist[i + 5].InnerText.Trim();
                                Str_Ctrl_FAWS_Item_Type = Str_Ctrl_FAWS_Item_Type +
                                    temp_delimit3 + xlist[i + 7].InnerText.Trim();
                                Str_Ctrl_FAWS_Item_Init_Value = Str_Ctrl_FAWS_Item_Init_Value +
                                    temp_delimit3 + xlist[i + 6].InnerText.Trim();
                            }
                        }
                    }
                }
            }
            // TrimEnd removes all trailing '-' in one call, so a last value that itself ends in
            // '-' loses those characters too.
            Str_Ctrl_FAWS_Item_Location = Str_Ctrl_FAWS_Item_Location.TrimEnd(new char[] { '-' }).TrimEnd(new char[] { '-' }).TrimEnd(new char[] { '-' });

            Str_Ctrl_FAWS_Title = Str_Ctrl_FAWS_Title.TrimEnd(new char[] { '#' });
            Str_Ctrl_FAWS_Item_Name = Str_Ctrl_FAWS_Item_Name.TrimEnd(new char[] { '-' }).TrimEnd(new char[] { '-' }).TrimEnd(new char[] { '-' });
            Str_Ctrl_FAWS_Item_Des_Multi = Str_Ctrl_FAWS_Item_Des_Multi.TrimEnd(new char[] { '-' }).TrimEnd(new char[] { '-' }).TrimEnd(new char[] { '-' });
            Str_Ctrl_FAWS_Item_Dev = Str_Ctrl_FAWS_Item_Dev.TrimEnd(new char[] { '-' }).TrimEnd(new char[] { '-' }).TrimEnd(new char[] { '-' });
            Str_Ctrl_FAWS_Item_Comm_Frame = Str_Ctrl_FAWS_Item_Comm_Frame.TrimEnd(new char[] { '-' }).TrimEnd(new char[] { '-' }).TrimEnd(new char[] { '-' });
            Str_Ctrl_FAWS_Item_Addr = Str_Ctrl_FAWS_Item_Addr.TrimEnd(new char[] { '-' }).TrimEnd(new char[] { '-' }).TrimEnd(new char[] { '-' });
            Str_Ctrl_FAWS_Item_Bit = Str_Ctrl_FAWS_Item_Bit.TrimEnd(new char[] { '-' }).TrimEnd(new char[] { '-' }).TrimEnd(new char[] { '-' });
            Str_Ctrl_FAWS_Item_Init_Value = Str_Ctrl_FAWS_Item_Init_Value.TrimEnd(new char[] { '-' }).TrimEnd(new char[] { '-' }).TrimEnd(new char[] { '-' });
            // The type list is trimmed only of commas. Its separators come before each value, so
            // no trailing "---" is left to remove.
            Str_Ctrl_FAWS_Item_Type = Str_Ctrl_FAWS_Item_Type.TrimEnd(new char[] { ',' });
            Str_Ctrl_FAWS_Item_Num = Str_Ctrl_FAWS_Item_Num.TrimEnd(new char[] { '-' }).TrimEnd(new char[] { '-' }).TrimEnd(new char[] { '-' });
        }

        /// <summary>
        /// Uses the same row rules and list layout as Read_HM_Ctrl_FAWS, except that a title row is
        /// any row whose cell 6 contains "TITLE" in any case. An item named "Dummy" keeps its name,
        /// number, device, frame and description entries but adds no address, bit, type or
        /// initial-value entry. After the rows are read, each type item's comma list is split into
        /// runs, with counts taken through Cls_Utility.NextItemCount from the number and name
        /// lists.
        /// </summary>
        public static void Read_Lane_Ctrl_FAWS()
        {
            Str_Ctrl_FAWS_Item_Location = "";
            Str_Ctrl_FAWS_Title = ""; Str_Ctrl_FAWS_Item_Name = "";
            Str_Ctrl_FAWS_Item_Dev = ""; Str_Ctrl_FAWS_Item_Comm_Frame = "";
            Str_Ctrl_FAWS_Item_Addr = ""; Str_Ctrl_FAWS_Item_Bit = "";
            Str_Ctrl_FAWS_Item_Init_Value = "";
            Str_Ctrl_FAWS_Item_Type = "";
            Str_Ctrl_FAWS_Item_Num = ""; 
            Str_Ctrl_FAWS_Item_Des_Multi = "";
            int current_target = 0;
            int past_target = 1;
            string temp_delimit = "#";//#
            string delimit2 = "---";//---
            string temp_delimit3 = ",";
            XmlNode info_setting_type = xnl[filetabindex];
            xe = (XmlElement)info_setting_type;
            string sheetname, temp_string = "";
            sheetname = xe.GetAttribute("ss:Name");
            xnl1 = xe.ChildNodes[0].ChildNodes;
            foreach (XmlNode xn1 in xnl1)
            {
                if (xn1.Name == "Row")
                {
                    xe = (XmlElement)xn1;
                    XmlNodeList xlist = xe.ChildNodes;
                    int i = 0;
                    {
                        if (xlist[i] == null || xlist[i].InnerText.Trim() == "" || xlist[i].InnerText.Trim() == null)
                            break;//if blank line is present,exit loop
                        else if (xlist[i].InnerText.Trim() == "setting" ||
                            xlist[i].InnerText.Trim() == "location(row,column)")
                            continue;//Skip
                        else if (xlist[i + 6].InnerText.Trim().IndexOf("TITLE", StringComparison.OrdinalIgnoreCase)!=-1)
                        {
                            Str_Ctrl_FAWS_Title = Str_Ctrl_FAWS_Title + xlist[i + 1].InnerText.Trim() + temp_delimit;
                            current_target++;
                        }
                        else if (past_target != current_target)
                        {
                            // Group-start handling matches Read_HM_Ctrl_FAWS, apart from the
                            // "Dummy" test below.
                            past_target = current_target;

                            if (xlist[i].InnerText.Trim() != "non")
                            {
                                Str_Ctrl_FAWS_Item_Location = Str_Ctrl_FAWS_Item_Location.TrimStart(new char[] { '#' }).TrimEnd(new char[] { '-' }).TrimEnd(new char[] { '-' }).TrimEnd(new char[] { '-' })
                                    + temp_delimit + xlist[i].InnerText.Trim() + delimit2;
                            }

                            if (xlist[i + 1].InnerText.Trim() != "non")
                            {
                                Str_Ctrl_FAWS_Item_Name = Str_Ctrl_FAWS_Item_Name.TrimStart(new char[] { '#' }).TrimEnd(new char[] { '-' }).TrimEnd(new char[] { '-' }).TrimEnd(new char[] { '-' })
                                    + temp_delimit + xlist[i + 1].InnerText.Trim() + delimit2;
                                Str_Ctrl_FAWS_Item_Des_Multi = Str_Ctrl_FAWS_Item_Des_Multi.TrimStart(new char[] { '#' }).TrimEnd(new char[] { '-' }).TrimEnd(new char[] { '-' }).TrimEnd(new char[] { '-' })
                                    + temp_delimit + xlist[i + 9].InnerText.Trim() + delimit2;
                                Str_Ctrl_FAWS_Item_Num = Str_Ctrl_FAWS_Item_Num.TrimStart(new char[] { '#' }).TrimEnd(new char[] { '-' }).TrimEnd(new char[] { '-' }).TrimEnd(new char[] { '-' })
                                    + temp_delimit + xlist[i + 8].InnerText.Trim() + delimit2;
                                Str_Ctrl_FAWS_Item_Dev = Str_Ctrl_FAWS_Item_Dev.TrimStart(new char[] { '#' }).TrimEnd(new char[] { '-' }).TrimEnd(new char[] { '-' }).TrimEnd(new char[] { '-' })
                                    + temp_delimit + xlist[i + 2].InnerText.Trim() + delimit2;
                                Str_Ctrl_FAWS_Item_Comm_Frame = Str_Ctrl_FAWS_Item_Comm_Frame.TrimStart(new char[] { '#' }).TrimEnd(new char[] { '-' }).TrimEnd(new char[] { '-' }).TrimEnd(new char[] { '-' })
                                    + temp_delimit + xlist[i + 3].InnerText.Trim() + delimit2;
                            }
                            if (xlist[i + 1].InnerText.Trim() != "Dummy")//這個item不顯示
                            {
                                if (xlist[i + 1].InnerText.Trim() != "non")
                                {
                                    Str_Ctrl_FAWS_Item_Addr = Str_Ctrl_FAWS_Item_Addr.TrimStart(new char[] { '#' }).TrimStart(new char[] { '-' }).TrimStart(new char[] { '-' }).TrimStart(new char[] { '-' })
                                        + temp_delimit + xlist[i + 4].InnerText.Trim();
                                    Str_Ctrl_FAWS_Item_Bit = Str_Ctrl_FAWS_Item_Bit.TrimStart(new char[] { '#' }).TrimStart(new char[] { '-' }).TrimStart(new char[] { '-' }).TrimStart(new char[] { '-' })
                                        + temp_delimit + xlist[i + 5].InnerText.Trim();
                                    Str_Ctrl_FAWS_Item_Type = Str_Ctrl_FAWS_Item_Type.TrimStart(new char[] { '#' }).TrimStart(new char[] { '-' }).TrimStart(new char[] { '-' }).TrimStart(new char[] { '-' })
                                        + temp_delimit + xlist[i + 7].InnerText.Trim();
                                    Str_Ctrl_FAWS_Item_Init_Value = Str_Ctrl_FAWS_Item_Init_Value.TrimStart(new char[] { '#' }).TrimStart(new char[] { '-' }).TrimStart(new char[] { '-' }).TrimStart(new char[] { '-' })
                                        + temp_delimit + xlist[i + 6].InnerText.Trim();
                                }
                                else
                                {
                                    Str_Ctrl_FAWS_Item_Addr = Str_Ctrl_FAWS_Item_Addr + temp_delimit + delimit2 + xlist[i + 4].InnerText.Trim();
                                    Str_Ctrl_FAWS_Item_Bit = Str_Ctrl_FAWS_Item_Bit + temp_delimit + delimit2 + xlist[i + 5].InnerText.Trim();
                                    Str_Ctrl_FAWS_Item_Type = Str_Ctrl_FAWS_Item_Type + temp_delimit + delimit2 + xlist[i + 7].InnerText.Trim();
                                    Str_Ctrl_FAWS_Item_Init_Value = Str_Ctrl_FAWS_Item_Init_Value + temp_delimit + delimit2 + xlist[i + 6].InnerText.Trim();
                                }
                            }
                            else
                            {
                                // A "Dummy" row that opens a group adds only the group's '#'. The
                                // group still starts in these lists but holds no entry for that
                                // item.
                                Str_Ctrl_FAWS_Item_Addr = Str_Ctrl_FAWS_Item_Addr.TrimStart(new char[] { '#' }).TrimStart(new char[] { '-' }).TrimStart(new char[] { '-' }).TrimStart(new char[] { '-' }) + temp_delimit;
                                Str_Ctrl_FAWS_Item_Bit = Str_Ctrl_FAWS_Item_Bit.TrimStart(new char[] { '#' }).TrimStart(new char[] { '-' }).TrimStart(new char[] { '-' }).TrimStart(new char[] { '-' }) + temp_delimit;
                                Str_Ctrl_FAWS_Item_Type = Str_Ctrl_FAWS_Item_Type.TrimStart(new char[] { '#' }).TrimStart(new char[] { '-' }).TrimStart(new char[] { '-' }).TrimStart(new char[] { '-' }) + temp_delimit;
                                Str_Ctrl_FAWS_Item_Init_Value = Str_Ctrl_FAWS_Item_Init_Value.TrimStart(new char[] { '#' }).TrimStart(new char[] { '-' }).TrimStart(new char[] { '-' }).TrimStart(new char[] { '-' }) + temp_delimit;
                            }
                        }
                        else
                        {
                            if (xlist[i].InnerText.Trim() != "non")
                            {
                                Str_Ctrl_FAWS_Item_Location = Str_Ctrl_FAWS_Item_Location + 
                                    xlist[i].InnerText.Trim() + delimit2;

                                Str_Ctrl_FAWS_Item_Num = Str_Ctrl_FAWS_Item_Num + xlist[i + 8].InnerText.Trim() + delimit2;

                                Str_Ctrl_FAWS_Item_Dev = Str_Ctrl_FAWS_Item_Dev + 
                                    xlist[i + 2].InnerText.Trim() + delimit2;
                                Str_Ctrl_FAWS_Item_Comm_Frame = Str_Ctrl_FAWS_Item_Comm_Frame +
                                    xlist[i + 3].InnerText.Trim() + delimit2;

                                Str_Ctrl_FAWS_Item_Des_Multi = Str_Ctrl_FAWS_Item_Des_Multi +
                                    xlist[i + 9].InnerText.Trim() + delimit2;
                            }

                            if (xlist[i + 1].InnerText.Trim() != "non")
                            {
                                Str_Ctrl_FAWS_Item_Name = Str_Ctrl_FAWS_Item_Name + 
                                    xlist[i + 1].InnerText.Trim() + delimit2;
                            }

                            // A "Dummy" row in the continuation branch adds nothing to these four
                            // lists. Its entries exist only in the location, name, number, device,
                            // frame and description lists.
                            if (xlist[i + 1].InnerText.Trim() != "Dummy")//這個item不顯示
                            {
                                if (xlist[i + 1].InnerText.Trim() != "non")
                                {
                                    Str_Ctrl_FAWS_Item_Addr = Str_Ctrl_FAWS_Item_Addr +
                                        delimit2 + xlist[i + 4].InnerText.Trim();
                                    Str_Ctrl_FAWS_Item_Bit = Str_Ctrl_FAWS_Item_Bit +
                                        delimit2 + xlist[i + 5].InnerText.Trim();
                                    Str_Ctrl_FAWS_Item_Type = Str_Ctrl_FAWS_Item_Type +
                                        delimit2 + xlist[i + 7].InnerText.Trim();
                                    Str_Ctrl_FAWS_Item_Init_Value = Str_Ctrl_FAWS_Item_Init_Value +
                                        delimit2 + xlist[i + 6].InnerText.Trim();
                                }
                                else
                                {
                                    Str_Ctrl_FAWS_Item_Addr = Str_Ctrl_FAWS_Item_Addr +
                                       temp_delimit3 + xlist[i + 4].InnerText.Trim();
                                    Str_Ctrl_FAWS_Item_Bit = Str_Ctrl_FAWS_Item_Bit +
                                        temp_delimit3 + xlist[i + 5].InnerText.Trim();
                                    Str_Ctrl_FAWS_Item_Type = Str_Ctrl_FAWS_Item_Type +
                                        temp_delimit3 + xlist[i + 7].InnerText.Trim();
                                    Str_Ctrl_FAWS_Item_Init_Value = Str_Ctrl_FAWS_Item_Init_Value +
                                        temp_delimit3 + xlist[i + 6].InnerText.Trim(); 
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

            //Fills enum item with data we had just read
            string[] arr_lane_FAWS_Item_Enum_Num = Str_Ctrl_FAWS_Item_Num.Split(new char[] { '#' });
            // Splitting by '#' gives one element per group. These are indexed in step with the
            // type groups below, so all three lists need at least as many groups as the type list.
            string[] arr_lane_FAWS_Item_Name = Str_Ctrl_FAWS_Item_Name.Split(new char[] { '#' });
            // The number list is paired with the names: each type item takes the next count that
            // is not a "Dummy" name's. A missing entry throws IndexOutOfRangeException.
            int enum_num;
            string[] arr_temp_type, arr_temp_num, temp_split, arr_temp_com;
            int count_index;
            string str_temp_com;

            string str_new_lane_FAWS_Item_Type, item_enum_combobox;
            item_enum_combobox = "";
            // The type groups drive the loop below. A group opened by a "Dummy" item has an empty
            // segment before its first "---". RemoveEmptyEntries drops that segment, so Dummy
            // items have no type element here.
            arr_temp_type = Str_Ctrl_FAWS_Item_Type.Split(new char[] { '#' });
            string[] delimit1 = { "---" };

            // One pass per '#' group of the type list. i also picks the matching number and name
            // groups.
            for (int i = 0; i < arr_temp_type.Length; i++)
            {
                temp_split = arr_temp_type[i].Trim().Split(delimit1, StringSplitOptions.RemoveEmptyEntries);
                arr_temp_num = arr_lane_FAWS_Item_Enum_Num[i].Split(delimit1, StringSplitOptions.RemoveEmptyEntries);
                string[] arr_temp_name = arr_lane_FAWS_Item_Name[i].Split(delimit1, StringSplitOptions.RemoveEmptyEntries);
                int n = 0;

                for (int j = 0; j < temp_split.Length; j++)
                {
                    arr_temp_com = temp_split[j].Split(new char[] { ',' });
                    // n is reset to 0 for each group and advanced by NextItemCount through ref
                    // across that group's items.
                    enum_num = Cls_Utility.NextItemCount(arr_temp_name, arr_temp_num, ref n);
                    str_temp_com = "";

                    // Each run of enum_num values after the first is prefixed with an "s" marker.
                    // Trace with enum_num 2 and "a,b,c,d": "a,", "a,b,", "a,b,s,c,", "a,b,s,c,d,",
                    // trimmed below to "a,b,s,c,d". An enum_num of 0 throws DivideByZeroException
                    // at the %.
                    for (count_index = 0; count_index < arr_temp_com.Length; count_index++)
                    {
                        if ((count_index % enum_num) == 0)
                        {
                            str_temp_com = str_temp_com + "s" + "," + arr_temp_com[count_index] + ",";
                        }
                        else
                        {
                            str_temp_com = str_temp_com + arr_temp_com[count_index] + ",";
                        }
                        
                        // Run on the first pass only, the trim removes the marker in front of the
                        // first run and nothing of the value itself.
                        if (count_index == 0) str_temp_com = str_temp_com.TrimStart(new char[] { 's' }).TrimStart(new char[]{','});
                    }
                    // Each item keeps a trailing "---" and each group a trailing '#'.
                    item_enum_combobox = item_enum_combobox + str_temp_com.TrimEnd(new char[] { ',' }) + "---";
                }
                item_enum_combobox += "#";
            }

            str_new_lane_FAWS_Item_Type = item_enum_combobox;

            // Only the last '#' is trimmed. Two groups holding "a,b,s,c,d" and "e" end as
            // "a,b,s,c,d---#e---", with each group's trailing "---" kept.
            Str_Ctrl_FAWS_Item_Type = str_new_lane_FAWS_Item_Type.TrimEnd(new char[] { '#' });
        }

        /// <summary>
        /// Flattens the selected worksheet into comma lists like Read_DOM. Cell 2 is the row
        /// number, and cells 3–10 (address, data format, data length, MSB, LSB, device, frame,
        /// delay) are appended for every data row. Only the name (cell 1) is added once per
        /// distinct name, so several register rows under one name give one name and several
        /// addresses. "setting" rows set Int_Rx_Control_Channel_Num from cell 4, and "type" rows
        /// are passed over.
        /// </summary>
        public static void Read_Rx_Control()
        {
            Int_Rx_Control_Channel_Num = 0;
            Str_Rx_Control_Name = "";
            Str_Rx_Control_LSB = "";
            Str_Rx_Control_Addr = "";
            Str_Rx_Control_DataFormat = ""; Str_Rx_Control_DataLength = "";
            Str_Rx_Control_MSB = ""; Str_Rx_Control_Dev = "";
            Str_Rx_Control_Comm_Frame = ""; Str_Rx_Control_Delay = "";
            int current_num_flag = 0;
            int past_num_flag = 0;
            string temp_delimit = ",";

            XmlNode info_setting_type = xnl[filetabindex];
            xe = (XmlElement)info_setting_type;
            string sheetname, temp_string = "";
            sheetname = xe.GetAttribute("ss:Name");
            xnl1 = xe.ChildNodes[0].ChildNodes;
            foreach (XmlNode xn1 in xnl1)
            {
                if (xn1.Name == "Row")
                {
                    xe = (XmlElement)xn1;
                    XmlNodeList xlist = xe.ChildNodes;
                    int i = 0;
                    {
                        // As in Read_DOM, the first row with an empty first cell ends the whole
                        // sheet. Data rows need at least eleven child nodes, or some xlist[k] is
                        // null and throws.
                        if ((xlist[i] == null) || (xlist[i].InnerText == null)||(xlist[i].InnerText == "")) break;

                        temp_string = xlist[i].InnerText.Trim().Trim();

                        if (temp_string == "setting")
                        {
                            Int_Rx_Control_Channel_Num = int.Parse(xlist[i + 4].InnerText.Trim());
                        }
                        else if (temp_string == "type")
                        {
 
                        }
                        else
                        {
                            // Convert.ToInt32 throws FormatException when cell 2 is not a whole
                            // number.
                            current_num_flag = Convert.ToInt32(xlist[i + 2].InnerText.Trim());
                            if (past_num_flag == current_num_flag)
                            {
                                // A name is added only once, tested by exact match. Every other
                                // column is appended for each row, so a repeated name with several
                                // register rows gives one name and several addresses.
                                if (("," + Str_Rx_Control_Name).IndexOf("," + xlist[i + 1].InnerText.Trim().Trim() + ",",
                                    StringComparison.OrdinalIgnoreCase) == -1)
                                {
                                    // The lookup ignores case and is bounded by commas on both
                                    // sides. With "RxA,RxB," held, "rxb" is found but "Rx" is not,
                                    // so "Rx" is added as a new name.
                                    Str_Rx_Control_Name = Str_Rx_Control_Name + xlist[i + 1].InnerText.Trim().Trim() + temp_delimit;
                                }
                                
                                Str_Rx_Control_Addr = Str_Rx_Control_Addr + xlist[i + 3].InnerText.Trim().Trim() + temp_delimit;
                                Str_Rx_Control_DataFormat = Str_Rx_Control_DataFormat + xlist[i + 4].InnerText.Trim().Trim() + temp_delimit;
                                Str_Rx_Control_DataLength = Str_Rx_Control_DataLength + xlist[i + 5].InnerText.Trim().Trim() + temp_delimit;
                                Str_Rx_Control_MSB = Str_Rx_Control_MSB + xlist[i + 6].InnerText.Trim().Trim() + temp_delimit;
                                Str_Rx_Control_LSB = Str_Rx_Control_LSB + xlist[i + 7].InnerText.Trim() + temp_delimit;
                                Str_Rx_Control_Dev = Str_Rx_Control_Dev + xlist[i + 8].InnerText.Trim() + temp_delimit;
                                Str_Rx_Control_Comm_Frame = Str_Rx_Control_Comm_Frame + xlist[i + 9].InnerText.Trim() + temp_delimit;
                                Str_Rx_Control_Delay = Str_Rx_Control_Delay + xlist[i + 10].InnerText.Trim() + temp_delimit;
                            }
                            else
                            {
                                past_num_flag = current_num_flag;
                                if (("," + Str_Rx_Control_Name).IndexOf("," + xlist[i + 1].InnerText.Trim().Trim() + ",",
                                    StringComparison.OrdinalIgnoreCase) == -1)
                                {
                                    Str_Rx_Control_Name = Str_Rx_Control_Name + xlist[i + 1].InnerText.Trim().Trim() + temp_delimit;
                                }

                                Str_Rx_Control_Addr = Str_Rx_Control_Addr + xlist[i + 3].InnerText.Trim().Trim() + temp_delimit;
                                Str_Rx_Control_DataFormat = Str_Rx_Control_DataFormat + xlist[i + 4].InnerText.Trim().Trim() + temp_delimit;
                                Str_Rx_Control_DataLength = Str_Rx_Control_DataLength + xlist[i + 5].InnerText.Trim().Trim() + temp_delimit;
                                Str_Rx_Control_MSB = Str_Rx_Control_MSB + xlist[i + 6].InnerText.Trim().Trim() + temp_delimit;
                                Str_Rx_Control_LSB = Str_Rx_Control_LSB + xlist[i + 7].InnerText.Trim() + temp_delimit;
                                Str_Rx_Control_Dev = Str_Rx_Control_Dev + xlist[i + 8].InnerText.Trim() + temp_delimit;
                                Str_Rx_Control_Comm_Frame = Str_Rx_Control_Comm_Frame + xlist[i + 9].InnerText.Trim() + temp_delimit;
                                Str_Rx_Control_Delay = Str_Rx_Control_Delay + xlist[i + 10].InnerText.Trim() + temp_delimit;
                            }
                        }
                    }
                }
            }
            
            // Trailing empty entries go with the last comma. Delays "5" then "" build "5,," and
            // end as "5", one entry short of the address list.
            Str_Rx_Control_Name = Str_Rx_Control_Name.TrimEnd(new char[] {','});
            Str_Rx_Control_Addr = Str_Rx_Control_Addr.TrimEnd(new char[] { ',' });
            Str_Rx_Control_DataFormat = Str_Rx_Control_DataFormat.TrimEnd(new char[] { ',' });
            Str_Rx_Control_DataLength = Str_Rx_Control_DataLength.TrimEnd(new char[] { ',' });
            Str_Rx_Control_MSB = Str_Rx_Control_MSB.TrimEnd(new char[] { ',' });
            Str_Rx_Control_LSB = Str_Rx_Control_LSB.TrimEnd(new char[] { ',' });
            Str_Rx_Control_Dev = Str_Rx_Control_Dev.TrimEnd(new char[] { ',' });
            Str_Rx_Control_Comm_Frame = Str_Rx_Control_Comm_Frame.TrimEnd(new char[] { ',' });
            Str_Rx_Control_Delay = Str_Rx_Control_Delay.TrimEnd(new char[] { ',' });
        }


        /// <summary>
        /// Parsing state set by OpenFile and read by the readers. xe is reused as a cursor, first
        /// for the sheet and then for each row in turn.
        /// </summary>
        private static XmlDocument xmlDoc;
        private static XmlElement xe;
        private static XmlElement xe_temp;
        private static XmlNode xnroot;
        private static XmlNodeList xnl;
        private static XmlNodeList xnl1;

        //DOM part
        public static int Int_DOM_Channel_Num;
        /// <summary>
        /// Outputs of Read_DOM, comma-separated and reset at the start of each call.
        /// </summary>
        public static string Str_DOM_Name, Str_DOM_Attrib;
        public static string Str_DOM_TH_Addr;
        public static string Str_DOM_Val_Addr;
        public static string Str_DOM_Dev, Str_DOM_Comm_Frame;

        //Control_FAWS part
        public static string Str_Ctrl_FAWS_Item_Location;
        /// <summary>
        /// Outputs shared by both control readers, so they hold whichever of the two ran last. Both
        /// readers reset them at the start.
        /// </summary>
        public static string Str_Ctrl_FAWS_Title, Str_Ctrl_FAWS_Item_Name;
        public static string Str_Ctrl_FAWS_Item_Dev, Str_Ctrl_FAWS_Item_Comm_Frame;
        public static string Str_Ctrl_FAWS_Item_Addr, Str_Ctrl_FAWS_Item_Bit;
        public static string Str_Ctrl_FAWS_Item_Init_Value;
        public static string Str_Ctrl_FAWS_Item_Type;
        public static string Str_Ctrl_FAWS_Item_Num;
        public static string Str_Ctrl_FAWS_Item_Des_Multi;

        //Rx Control part
        public static int Int_Rx_Control_Channel_Num;
        /// <summary>
        /// Outputs of Read_Rx_Control, comma-separated and reset at the start of each call.
        /// </summary>
        public static string Str_Rx_Control_Name;
        public static string Str_Rx_Control_Addr;
        public static string Str_Rx_Control_DataFormat;
        public static string Str_Rx_Control_DataLength;
        public static string Str_Rx_Control_MSB, Str_Rx_Control_LSB;
        public static string Str_Rx_Control_Dev, Str_Rx_Control_Comm_Frame;
        public static string Str_Rx_Control_Delay;

        //MSA tool part
        public static string Str_MSA_Info = "", Str_MSA_Component = "", Str_MSA_Function = "";
    }
    
}
