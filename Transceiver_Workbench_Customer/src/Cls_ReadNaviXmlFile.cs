using System;
using System.Windows.Forms;    //MessageBox.Show
using System.Xml;              //C# access xml file
using Utility;

namespace Transceiver_Workbench_Customer
{
    /// <summary>
    /// Reads the navigation pane's product info workbook (GlobalPaths.ProductInfoXmlFileFullPath,
    /// a spreadsheet export) into Str_Pro_Info. Each data row (Name, I2C address, comm frame,
    /// then the module info addresses, all hex) becomes one '#' entry
    /// "Name///A0---0///addr---addr---addr", the form NavigationPane.GetModuleInfo splits.
    /// </summary>
    class Cls_ReadNaviXmlFile
    {
        public static string Str_Pro_Info = "";

        /// <summary>
        /// Returns 1 when the workbook was read, 0 after a warning when it cannot be loaded.
        /// </summary>
        public static int ReadXml()
        {
            string path = GlobalPaths.ProductInfoXmlFileFullPath;
            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.XmlResolver = null;
                xmlDoc.Load(path);

                //<Workbook xmlns="urn:schemas-microsoft-com:office:spreadsheet" xmlns:ss="urn:schemas-microsoft-com:office:spreadsheet">
                XmlNamespaceManager xnm = new XmlNamespaceManager(xmlDoc.NameTable);
                xnm.AddNamespace("ns", "urn:schemas-microsoft-com:office:spreadsheet");
                XmlNodeList xnl = xmlDoc.DocumentElement.SelectNodes("//ns:Worksheet", xnm);  //extract all Worksheet

                Str_Pro_Info = "";
                // The first worksheet holds the table; its first child is the Table element.
                foreach (XmlNode xn1 in xnl[0].ChildNodes[0].ChildNodes)
                {
                    if (xn1.Name == "Row")
                    {
                        XmlNodeList xnl2 = xn1.ChildNodes;
                        // Reading stops at the first row with an empty first cell, and
                        // "setting" marks the header row.
                        if (xnl2.Count == 0 || xnl2[0].InnerText.Trim() == "") break;
                        if (xnl2[0].InnerText.Trim() != "setting")
                        {
                            string str_addr = "";
                            for (int i = 3; i < xnl2.Count; i++)
                            {
                                str_addr += xnl2[i].InnerText.Trim() + "---";
                            }
                            Str_Pro_Info += xnl2[0].InnerText.Trim() + "///" + xnl2[1].InnerText.Trim() + "---" + xnl2[2].InnerText.Trim()
                                            + "///" + str_addr.TrimEnd(new char[] { '-' }) + "#";
                        }
                    }
                }
                Str_Pro_Info = Str_Pro_Info.TrimEnd(new char[] { '#' });
                return 1;
            }
            catch
            {
                MessageBox.Show(path + "can not be loaded,\r\nplease check if it does not exist or is used by other program.",
                                "Load Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return 0;
            }
        }
    }
}
