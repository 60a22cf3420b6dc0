/*
 * Loads an XML spreadsheet in the SpreadsheetML namespace from a path supplied by
 * Utility.GlobalPaths, picks one worksheet, and turns its rows into lookup tables and a
 * BootLoader_Enable record held in public static fields. ReadXml drives the sequence: OpenFile
 * loads the document and records the chosen worksheet index, Read_Info walks that sheet's Row
 * elements and dispatches on each row's first cell, and CloseFile drops the document references.
 * The private static XML fields carry state between these calls, so Read_Info works only after a
 * successful OpenFile and before CloseFile. The dictionaries are never cleared here, so their
 * entries accumulate across reads.
 */
using System;
using System.Windows.Forms;
using System.Xml;
using System.Collections.Generic;

namespace Module_Setup
{
    class Cls_ReadBootLoaderXmlFile
    {
        /*
         * 0: fail
         * 1: ok
         * 
         * -1: default
         */
        private enum Result
        {
            SUCCESS = 1,
            FAIL = 0,
            DEFAULT = -1
        }

        /// <summary>
        /// Document state shared by OpenFile, Read_Info and CloseFile; xnl holds every Worksheet
        /// element, and bootloader_ws_index selects which one Read_Info reads.
        /// </summary>
        private static XmlDocument xmlDoc;
        private static XmlElement xe;
        private static XmlElement xe_temp;
        private static XmlNode xnroot;
        private static XmlNodeList xnl;
        private static XmlNodeList xnl1;

        /// <summary>
        /// Index into xnl of the worksheet that Read_Info parses; OpenFile resets it to 0 before
        /// each search, so index 0 is used when no sheet name qualifies.
        /// </summary>
        private static int bootloader_ws_index = 0;

        /// <summary>
        /// Outputs of Read_Info. Each dictionary maps a row's name cell to "device,frame,delay":
        /// for example, cells 0x50, 0x01 and 10 give "0x50,0x01,10". bl_en holds the parsed ENABLE
        /// row.
        /// </summary>
        public static BootLoader_Enable bl_en = new BootLoader_Enable();
        public static Dictionary<string, string> image_ht = new Dictionary<string, string>();
        public static Dictionary<string, string> config_ht = new Dictionary<string, string>();
        public static Dictionary<string, string> info_ht = new Dictionary<string, string>();

        /// <summary>
        /// Scratch values for the row being parsed; Read_Info resets them all to empty first, so
        /// after a read they reflect the last row that set them.
        /// </summary>
        public static string Str_Info_Type;
        public static string Str_Info_Name;
        public static string Str_Info_Dev;
        public static string Str_Info_Comm_Frame;
        public static string Str_Info_Attri;
        public static string Str_Info_Addr;
        public static string Str_Info_Data_Format;
        public static string Str_Info_Data_Length;
        public static string Str_Info_Delay;

        /// <summary>
        /// Returns 1 after reading the sheet and 0 when OpenFile fails; an exception thrown while
        /// parsing rows is not caught here, so it reaches the caller and CloseFile does not run.
        /// </summary>
        public static int ReadXml()
        {
            string str = "";

            str = Utility.GlobalPaths.InternalTableBootLoaderXmlFileFullPath;

            if (OpenFile(str) == (int)Result.SUCCESS)
            {
                Read_Info();
                CloseFile();

                return (int)Result.SUCCESS;
            }

            return (int)Result.FAIL;
        }

        public static int OpenFile(string path)
        {
            int result = (int)Result.DEFAULT;

            try
            {
                xmlDoc = new XmlDocument();
                // A null resolver keeps Load from fetching external DTDs or entities that the file
                // references.
                xmlDoc.XmlResolver = null;
                xmlDoc.Load(path);
                XmlNamespaceManager xnm = new XmlNamespaceManager(xmlDoc.NameTable);
                // Worksheet elements live in the SpreadsheetML namespace, so the XPath needs a
                // prefix bound to it; an unprefixed //Worksheet would match nothing.
                xnm.AddNamespace("ns", "urn:schemas-microsoft-com:office:spreadsheet");

                xnroot = xmlDoc.DocumentElement;
                xe = (XmlElement)xnroot;
                xnl = xe.SelectNodes("//ns:Worksheet", xnm);

                //find BootLoader worksheet
                bootloader_ws_index = 0;
                // Picks the last worksheet whose name contains none of Sheet, GUI or DATABASE,
                // using case-sensitive matching. For example, sheets Sheet1, BOOT and GUI_Main
                // give index 1.
                for (int i = 0; i < xnl.Count; i++)
                {                    
                    xe_temp = (XmlElement)xnl[i];
                    // The attribute is looked up by its qualified name, so a missing ss:Name
                    // yields an empty string, which contains none of the excluded words and
                    // therefore qualifies.
                    string temp = xe_temp.GetAttribute("ss:Name");
                    if ((temp.IndexOf("Sheet") == -1) &&
                        (temp.IndexOf("GUI") == -1) &&
                        (temp.IndexOf("DATABASE") == -1))
                    {
                        bootloader_ws_index = i;
                    }                        
                }

                xnm = null;

                result = (int)Result.SUCCESS;
            }
            catch
            {
                // Any failure in loading or selecting nodes lands here; the user is warned and
                // FAIL is returned, so DEFAULT never leaves this method.
                result = (int)Result.FAIL;
                MessageBox.Show(path + "can not be loaded," + "\r\n" 
                    + "please check if it does not exist or is used by other program.", "Load Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            return result;
        }

        /// <summary>
        /// Drops the document references after a read, so Read_Info must not be called again until
        /// OpenFile succeeds.
        /// </summary>
        public static void CloseFile()
        {
            xnroot = null;
            xe = null;
            xnl = null;
            xnl1 = null;
            xmlDoc = null;
        }

        public static void Read_Info()
        {
            Str_Info_Type = "";
            Str_Info_Name = "";
            Str_Info_Dev = "";
            Str_Info_Comm_Frame = "";
            Str_Info_Attri = "";
            Str_Info_Addr = "";
            Str_Info_Data_Format = "";
            Str_Info_Data_Length = "";
            Str_Info_Delay = "";

            // Takes the worksheet's first child as the table holding the rows; children that are
            // not Row elements, such as column definitions, are skipped by the name test below.
            XmlNode xn = xnl[bootloader_ws_index];
            xe = (XmlElement)xn;
            xnl1 = xe.ChildNodes[0].ChildNodes;  // "Rows"

            foreach (XmlNode xn1 in xnl1)
            {
                if (xn1.Name == "Row")
                {
                    xe = (XmlElement)xn1;
                    XmlNodeList xnl2 = xe.ChildNodes;
                    int i = 0;

                    // Trailing empty cells are omitted from the file, so the row is padded in
                    // memory with empty cells up to the nine cells read below.
                    while (xnl2.Count < 9)
                    {
                        xe.AppendChild(xmlDoc.CreateElement("Cell", xe.NamespaceURI));
                    }

                    // A row whose first cell is empty ends the whole scan, not just this row, so
                    // no row after it is read.
                    if (xnl2[i].InnerText == null || xnl2[i].InnerText == "")
                    {
                        break;
                    }

                    switch (xnl2[i].InnerText.Trim())
                    {
                        // Header rows are recognised by their first cell and contribute nothing.
                        case "setting":
                        case "type":
                            break;
                                                                    
                        case "UPDATE":

                            Str_Info_Name = xnl2[i + 1].InnerText.Trim();
                            Str_Info_Dev = xnl2[i + 2].InnerText.Trim();                            
                            Str_Info_Comm_Frame = xnl2[i + 3].InnerText.Trim();                            
                            // The delay is read from the ninth cell, which the padding above
                            // always provides.
                            Str_Info_Delay = xnl2[i + 8].InnerText.Trim();

                            // For duplicate names the first entry is kept; because the
                            // dictionaries persist across calls, entries from an earlier ReadXml
                            // also win over later ones.
                            if (image_ht.ContainsKey(Str_Info_Name) == false)
                            {
                                image_ht.Add(Str_Info_Name, Str_Info_Dev + "," + Str_Info_Comm_Frame + "," + Str_Info_Delay);
                            }

                            if (config_ht.ContainsKey(Str_Info_Name) == false)
                            {
                                config_ht.Add(Str_Info_Name, Str_Info_Dev + "," + Str_Info_Comm_Frame + "," + Str_Info_Delay);
                            }

                            break;

                        case "UPDATE_IMAGE":

                            Str_Info_Name = xnl2[i + 1].InnerText.Trim();
                            Str_Info_Dev = xnl2[i + 2].InnerText.Trim();
                            Str_Info_Comm_Frame = xnl2[i + 3].InnerText.Trim();
                            Str_Info_Delay = xnl2[i + 8].InnerText.Trim();

                            if (image_ht.ContainsKey(Str_Info_Name) == false)
                            {
                                image_ht.Add(Str_Info_Name, Str_Info_Dev + "," + Str_Info_Comm_Frame + "," + Str_Info_Delay);
                            }

                            break;

                        case "UPDATE_CONFIG":

                            Str_Info_Name = xnl2[i + 1].InnerText.Trim();
                            Str_Info_Dev = xnl2[i + 2].InnerText.Trim();
                            Str_Info_Comm_Frame = xnl2[i + 3].InnerText.Trim();
                            Str_Info_Delay = xnl2[i + 8].InnerText.Trim();
                                                        
                            if (config_ht.ContainsKey(Str_Info_Name) == false)
                            {
                                config_ht.Add(Str_Info_Name, Str_Info_Dev + "," + Str_Info_Comm_Frame + "," + Str_Info_Delay);
                            }

                            break;

                        case "INFO":

                            Str_Info_Name = xnl2[i + 1].InnerText.Trim();
                            Str_Info_Dev = xnl2[i + 2].InnerText.Trim();
                            Str_Info_Comm_Frame = xnl2[i + 3].InnerText.Trim();
                            Str_Info_Delay = xnl2[i + 8].InnerText.Trim();
                                                                                    
                            if (info_ht.ContainsKey(Str_Info_Name) == false)
                            {
                                info_ht.Add(Str_Info_Name, Str_Info_Dev + "," + Str_Info_Comm_Frame + "," + Str_Info_Delay);
                            }

                            break;
                            
                        case "ENABLE":

                            Str_Info_Name = xnl2[i + 1].InnerText.Trim();
                            Str_Info_Dev = xnl2[i + 2].InnerText.Trim();
                            Str_Info_Comm_Frame = xnl2[i + 3].InnerText.Trim();
                            Str_Info_Delay = xnl2[i + 8].InnerText.Trim();

                            // A fresh object is created for each ENABLE row, so the last ENABLE
                            // row in the sheet is the one kept.
                            bl_en = new BootLoader_Enable();
                            // Substring(2) drops the first two characters, expecting a 0x prefix,
                            // before hex parsing: "0x1A" gives 26. A value shorter than two
                            // characters, or text that is not hex, throws.
                            bl_en.DevAddr = Convert.ToInt32(xnl2[i + 2].InnerText.Trim().Substring(2), 16);
                            bl_en.ComFrame = Convert.ToInt32(xnl2[i + 3].InnerText.Trim().Substring(2), 16);
                            bl_en.MemAddr = Convert.ToInt32(xnl2[i + 4].InnerText.Trim().Substring(2), 16);
                            bl_en.DataFormat = Convert.ToInt32(xnl2[i + 5].InnerText.Trim());
                            bl_en.DataLength = Convert.ToInt32(xnl2[i + 6].InnerText.Trim());
                            
                            int x = Convert.ToInt32(xnl2[i + 7].InnerText.Trim().Substring(2), 16);
                            // y is the payload size in bytes. The loop writes the low four bytes
                            // of x in little-endian order and zero-fills the rest. Example: x =
                            // 0x12345678, format 2 and length 3 give y = 6 and the bytes 78 56 34
                            // 12 00 00. When y is under 4, the higher bytes of x are dropped.
                            int y = bl_en.DataFormat * bl_en.DataLength;
                            byte [] z = new byte [y];

                            for (int j = 0; j < y; j ++ )
                            {
                                z[j] = (byte)(j < 4 ? (x >> j * 8) & 0xff : 0);                                
                            }

                            bl_en.DataValue = z;        
                                         
                            // The delay is parsed as decimal, unlike the hex address and frame
                            // cells.
                            bl_en.Delay = Convert.ToInt32(xnl2[i + 8].InnerText.Trim());
                            break;

                        default:

                            // Rows with an unrecognised first cell update the scratch fields but
                            // are stored in no table.
                            Str_Info_Name = xnl2[i + 1].InnerText.Trim();
                            Str_Info_Dev = xnl2[i + 2].InnerText.Trim();
                            Str_Info_Comm_Frame = xnl2[i + 3].InnerText.Trim();
                            Str_Info_Delay = xnl2[i + 8].InnerText.Trim();
                            break;
                    }
                }
            }
        }
    }
}
