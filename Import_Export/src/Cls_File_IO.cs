/*
 * Copies XML and INI configuration files between a settings tree of component subfolders and
 * another folder, and lists the XML files that each component holds. GetXmlFileList fills the
 * three public static arrays, which stay index-aligned per component for callers to read. Import
 * and export each come in two forms. One copies the whole tree and records copied paths in a log
 * file under Utility.GlobalPaths; the other copies a chosen list of XML files. ImportXmlFile
 * relies on FindMatchPath, which hands back its result through the static str_filepath and
 * bl_find_filepath fields instead of a return value. Every public copy method returns 1 on
 * success, or 0 after showing a warning box for a caught exception.
 */
using System;
using System.Windows.Forms;
using System.IO;


namespace Import_Export
{
    class Cls_File_IO
    {

        /// <summary>
        /// Component folder names, one per component, in the same order as the outer index of the
        /// two jagged arrays below.
        /// </summary>
        public static string[] StrArr_ComponentList;
        /// <summary>
        /// XML file names without extension, grouped per component; a component with no XML file
        /// gets a one-element array holding "" rather than an empty array.
        /// </summary>
        public static string[][] StrArr_XmlList;
        /// <summary>
        /// Full paths that match StrArr_XmlList element for element.
        /// </summary>
        public static string[][] StrArr_XmlPathList;

        /// <summary>
        /// Result of FindMatchPath: the full path of the matched file, or "" when the search found
        /// nothing; ImportProductSetting also writes it.
        /// </summary>
        private static string str_filepath = "";
        /// <summary>
        /// Set true by FindMatchPath on a hit so that enclosing recursive calls stop; callers reset
        /// it to false after using str_filepath.
        /// </summary>
        private static bool bl_find_filepath = false;

        /// <summary>
        /// Builds the lists in two passes. First it joins names into strings, with ',' between the
        /// items of a component and '&amp;' closing each component's group; then it splits those
        /// strings back into the arrays. For example, component A holding a.xml and b.xml, then
        /// component B holding none, give xml_list "a,b&amp;&amp;". That is trimmed to "a,b&amp;"
        /// and split into "a,b" and "", so StrArr_XmlList becomes {{"a","b"},{""}}. Only the direct
        /// children of each component are scanned.
        /// </summary>
        public static void GetXmlFileList(string path)
        {
            int i_count = 0, i, j;
            string xml_path_list = "", xml_list = "";
            string component_list = "";

            // Ensures a trailing separator so that path plus a folder name below forms a child
            // path.
            if (path[path.Length - 1] != Path.DirectorySeparatorChar)
                path += Path.DirectorySeparatorChar;

            string[] directories = Directory.GetFileSystemEntries(path);

            foreach (string element in directories)
            {
                // Components are the direct subfolders, except .svn entries and the exact names
                // config_backup, eDriver_backup, file, icon and support_dll.
                if (Path.GetFileName(element).IndexOf(".svn") == -1 && Directory.Exists(element) && Path.GetFileName(element) != "config_backup" && Path.GetFileName(element) != "eDriver_backup" && Path.GetFileName(element) != "file" && Path.GetFileName(element) != "icon" && Path.GetFileName(element) != "support_dll")
                {
                    i_count++;
                    component_list += Path.GetFileName(element) + ",";

                    string[] tmp = Directory.GetFileSystemEntries(path + Path.GetFileName(element));
                    foreach (string child in tmp)
                    {
                        // IndexOf matches ".xml" anywhere in the extension, so an extension that
                        // only starts with .xml also passes.
                        if (Path.GetExtension(child).IndexOf(".xml") != -1)
                        {
                            xml_path_list += Path.GetFullPath(child) + ",";
                            xml_list += Path.GetFileNameWithoutExtension(child) + ",";
                        }
                    }

                    // TrimEnd drops the trailing ',' of this group only, because earlier groups
                    // already end in '&'.
                    xml_path_list = xml_path_list.TrimEnd(',') + "&";
                    xml_list = xml_list.TrimEnd(',') + "&";
                }
            }

            // Only the '&' that closes the last group goes, so the empty groups of last components
            // without XML files stay and tmpArr keeps one group per component.
            if (i_count > 0)
            {
                xml_path_list = xml_path_list.Remove(xml_path_list.Length - 1);
                xml_list = xml_list.Remove(xml_list.Length - 1);
            }
            // tmpArr3 therefore has exactly i_count names; when i_count is 0 the loop below does
            // not run.
            component_list = component_list.TrimEnd(',');

            StrArr_ComponentList = new string[i_count];
            StrArr_XmlPathList = new string[i_count][];
            StrArr_XmlList = new string[i_count][];

            string[] tmpArr = xml_path_list.Split('&');
            string[] tmpArr2 = xml_list.Split('&');
            string[] tmpArr3 = component_list.Split(',');

            // Index i lines up a component name with its groups in tmpArr and tmpArr2, since all
            // three strings were appended in the same loop pass.
            for (i = 0; i < i_count; i++)
            {
                //component list
            
                StrArr_ComponentList[i] = tmpArr3[i].Trim() ;

                string[] tmpArr_2 = tmpArr[i].Split(',');
                string[] tmpArr2_2 = tmpArr2[i].Split(',');
                StrArr_XmlPathList[i] = new string[tmpArr_2.Length];
                StrArr_XmlList[i] = new string[tmpArr2_2.Length];

                for (j = 0; j < tmpArr_2.Length; j++)
                {
                    StrArr_XmlPathList[i][j] = tmpArr_2[j].Trim();
                    StrArr_XmlList[i][j] = tmpArr2_2[j].Trim();
                }

            }
        }

        /// <summary>
        /// Import Product Setting Page
        /// </summary>
        /// <param name="srcPath">the srouce configure path, which read cad's Import configure.</param>
        /// <param name="aimPath">the destination path,the path which save result</param>
        /// <param name="log_flag">weather save the file which
        /// already read in the file "./file/import.txt", true-new，false-add.</param>
        /// <returns></returns>
        public static int ImportProductSetting(string srcPath, string aimPath, bool log_flag)
        {
            // Mirrors the source tree onto the destination: .xml and .ini files are copied,
            // overwriting, into the matching destination folder, and each destination path is
            // appended to the import log. Subfolders are handled by recursion, but a recursive
            // call copies nothing unless that subfolder already exists under the destination, so
            // no new folders are created. A failure inside a recursive call is reported there, and
            // the parent goes on with its remaining entries.
            int ret = 0;

            // With log_flag true the log starts empty; recursive calls pass false, so every level
            // appends to the same log.
            string file_path = Utility.GlobalPaths.ImportLogTxtFileFullPath;
            if (log_flag && File.Exists(file_path))
                File.Delete(file_path);


            // OpenOrCreate plus the seek to the end appends after any existing log contents.
            FileStream file_Open = new FileStream(file_path, FileMode.OpenOrCreate, FileAccess.ReadWrite);
            file_Open.Seek(0, SeekOrigin.End);
            StreamWriter sw = new StreamWriter(file_Open);
            StreamReader sr = new StreamReader(file_Open);

            try
            {
                if (aimPath[aimPath.Length - 1] != Path.DirectorySeparatorChar)
                {
                    aimPath += Path.DirectorySeparatorChar;
                }

                if (Directory.Exists(aimPath))
                {
                    string[] directories = Directory.GetFileSystemEntries(srcPath);
                    foreach (string element in directories)
                    {
                        if (Path.GetFileName(element).IndexOf(".svn") == -1)
                        {
                            if (Directory.Exists(element))
                            {
                                // The log is closed before recursing because the recursive call
                                // opens the same file; it is reopened and moved to the end
                                // afterwards so that this level's later lines follow the child's
                                // lines.
                                sw.Close();
                                file_Open.Close();

                                ImportProductSetting(element, aimPath + Path.GetFileName(element), false);

                                file_Open = new FileStream(file_path, FileMode.OpenOrCreate, FileAccess.ReadWrite);
                                file_Open.Seek(0, SeekOrigin.End);
                                sw = new StreamWriter(file_Open);
                            }
                            else
                            {
                                if (Path.GetExtension(element) == ".xml" || Path.GetExtension(element) == ".ini")
                                {
                                    str_filepath = aimPath + Path.GetFileName(element);

                                    if (str_filepath != "")
                                    {
                                        bl_find_filepath = false;
                                        // The third argument lets the copy overwrite an existing
                                        // destination file.
                                        File.Copy(element, str_filepath,true);
                                        sw.WriteLine(str_filepath);
                                    }
                                }
                            }
                        }
                    }

                }
                sw.Close();
                file_Open.Close();
                // Also reached when the destination folder does not exist, in which case nothing
                // is copied and 1 is still returned.
                ret = 1;
            }
            catch (Exception e)
            {
                sw.Close();
                file_Open.Close();
                ret = 0;
                MessageBox.Show("Import Failed ! \r\n" + e.Message.ToString(), "Copy Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            return ret;
        }

        /// <summary>
        /// Build new path for the exict file
        /// </summary>
        /// <param name="filename"></param>
        /// <param name="srcPath"></param>
        /// <returns></returns>
        private static void FindMatchPath(string filename, string srcPath)
        {
            // Depth-first search under srcPath for the first file whose name equals filename
            // exactly (ordinal, case-sensitive). The result goes to str_filepath, or "" when there
            // is no hit. Folders whose name contains backup or Backup are not searched, nor are
            // folders named file, icon or support_dll. When several files share the name, the one
            // found first depends on the order in which GetFileSystemEntries returns entries.
            if (srcPath[srcPath.Length - 1] != Path.DirectorySeparatorChar)
            {
                srcPath += Path.DirectorySeparatorChar;
            }
            string[] directories = Directory.GetFileSystemEntries(srcPath);
            foreach (string element in directories)
            {
                if (Path.GetFileName(element).IndexOf(".svn") == -1)
                {
                        if (Directory.Exists(element))
                        {
                            if (Path.GetFileName(element).IndexOf("backup") == -1 && Path.GetFileName(element).IndexOf("Backup") == -1 && Path.GetFileName(element) != "file" && Path.GetFileName(element) != "icon" && Path.GetFileName(element) != "support_dll")
                            {
                                FindMatchPath(filename, srcPath + Path.GetFileName(element));
                                // A hit anywhere below stops this level as well, so the flag
                                // carries the hit up through every enclosing call.
                                if (bl_find_filepath == true)
                                {
                                    break;
                                }
                            }
                        }
                        else if (Path.GetFileName(element) == filename)
                        {
                            //Get the easched match file path
                            str_filepath = Path.GetFullPath(element);
                            bl_find_filepath = true;
                            break;
                        }
                        else
                        {
                            // Each non-matching file clears the flag, so a full pass without a hit
                            // ends with the flag false, given that it was false on entry.
                            bl_find_filepath = false;
                        }
                }
              
            }
            // Clears any str_filepath left over from earlier, so callers see "" after a miss.
            if (bl_find_filepath == false)
            {
                str_filepath = "";
            }
        }

        public static int ImportXmlFile(string[] srcPath, string aimPath)
        {
            // Replaces files already present under aimPath. Each source .xml is matched by file
            // name anywhere in the destination tree through FindMatchPath and copied over that
            // match. A source with no match is skipped, so this method never adds new files. It
            // returns 1 even when aimPath does not exist or srcPath is null and nothing is copied;
            // an exception stops the remaining files.
            int ret = 0;
          
            try
            {
                if (aimPath[aimPath.Length - 1] != Path.DirectorySeparatorChar)
                {
                    aimPath += Path.DirectorySeparatorChar;
                }

                if (Directory.Exists(aimPath) && srcPath != null)
                {
                    for (int i = 0; i < srcPath.Length; i++)
                    {
                        if (Path.GetFileName(srcPath[i]).IndexOf(".svn") == -1)
                        {
                            if (Path.GetExtension(srcPath[i]) == ".xml")
                            {
                                //得到xml的名称
                                string[] srcPathName = srcPath[i].Split(Path.DirectorySeparatorChar);
                                // The last segment after splitting on the platform separator is
                                // the file name, e.g. "C:\cfg\A\a.xml" gives "a.xml" on Windows.
                                string fileName = srcPathName[srcPath[i].Split(Path.DirectorySeparatorChar).Length-1];
                                FindMatchPath(fileName,aimPath);

                                if (str_filepath != "")
                                {
                                    // Resets the shared flag so that the next FindMatchPath call
                                    // starts from false.
                                    bl_find_filepath = false;
                                    File.Copy(srcPath[i], str_filepath, true);
                                }
                            }
                        }
                    }
                }
                ret = 1;
            }
            catch (Exception e)
            {
                ret = 0;
                MessageBox.Show("Import Failed ! \r\n" + e.Message.ToString(), "Copy Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            return ret;
        }

       
        ///<summary>
        /// 复制文件夹
        ///</summary>
        ///<param name="srcPath">要复制文件夹</param>
        ///<param name="aimPath">目标文件夹</param>
        ///<returns></returns>
        public static int ExportProductSetting(string srcPath, string aimPath)
        {
            // Copies the settings tree two levels deep. The .xml and .ini files directly in
            // srcPath go to aimPath, and those one folder down go to the same-named folder under
            // aimPath; deeper folders are not visited. The export log is rebuilt from empty on
            // each call.
            int ret = 0;

            string file_path = Utility.GlobalPaths.ExportLogTxtFileFullPath;
            // Unlike ImportProductSetting, the log is always deleted first, so it holds only this
            // run.
            if (File.Exists(file_path))
                File.Delete(file_path);

            FileStream file_Open = new FileStream(file_path, FileMode.OpenOrCreate, FileAccess.ReadWrite);
            StreamWriter sw = new StreamWriter(file_Open);
            try
            {
                if (srcPath[srcPath.Length - 1] != Path.DirectorySeparatorChar)
                {
                    srcPath += Path.DirectorySeparatorChar;
                }
                if (aimPath[aimPath.Length - 1] != Path.DirectorySeparatorChar)
                {
                    aimPath += Path.DirectorySeparatorChar;
                }
                if (!Directory.Exists(aimPath))
                {
                    Directory.CreateDirectory(aimPath);
                }
                
                string[] directories = Directory.GetFileSystemEntries(srcPath);
                foreach (string element in directories)
                {
                    if (Path.GetFileName(element).IndexOf(".svn") == -1)
                    {
                        if (Directory.Exists(element))   //it is folder,just create it for now path
                        {
                            // Created before the filter below runs, so excluded folders such as
                            // file or icon still appear, empty, at the destination.
                            Directory.CreateDirectory(aimPath + Path.GetFileName(element) );
                            

                            // Unlike the exact names in GetXmlFileList, any folder whose name
                            // contains "backup" in any letter case is skipped here.
                            if (Path.GetFileName(element).IndexOf("backup", StringComparison.OrdinalIgnoreCase) == -1 &&  Path.GetFileName(element) != "file" && Path.GetFileName(element) != "icon" && Path.GetFileName(element) != "support_dll")
                            {
                                string[] tmp = Directory.GetFileSystemEntries(srcPath + Path.GetFileName(element));
                                foreach (string child in tmp)
                                {
                                    if (Path.GetFileName(child).IndexOf(".svn") == -1)
                                    {

                                        if (Path.GetExtension(child) == ".xml" || Path.GetExtension(child) == ".ini")
                                        {
                                            File.Copy(child, aimPath + Path.GetFileName(element) + "\\" + Path.GetFileName(child), true);
                                        }
                                        // The .xml files are copied but not logged; only .ini
                                        // destination paths go to the log.
                                        if (Path.GetExtension(child) == ".ini")
                                            sw.WriteLine(aimPath + Path.GetFileName(element) + "\\" + Path.GetFileName(child));

                                    }
                                }
                            }
                        }
                        else
                        {
                            if (Path.GetFileName(element).IndexOf(".svn") == -1)
                            {

                                if (Path.GetExtension(element) == ".xml" || Path.GetExtension(element) == ".ini")
                                {
                                    File.Copy(element, aimPath + Path.GetFileName(element), true);
                                }
                                if (Path.GetExtension(element) == ".ini")
                                    sw.WriteLine(aimPath + Path.GetFileName(element));
                            }
                        }
                    }
                }

                sw.Close();
                file_Open.Close();
                ret = 1;
            }
            catch (Exception e)
            {
                sw.Close();
                file_Open.Close();
                ret = 0;
                MessageBox.Show(" Export Failed ! \r\n" + e.Message.ToString(), "Copy Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            return ret;
        }

        public static int ExportXmlFile(string[] srcPath, string aimPath)
        {
            // Copies each listed .xml directly into aimPath, creating that folder if needed, and
            // keeps only the file name. The source folder structure is therefore dropped, and two
            // sources with the same name leave only the later one. A null srcPath copies nothing
            // and still returns 1.
            int ret = 0;

            try
            {
                if (aimPath[aimPath.Length - 1] != Path.DirectorySeparatorChar)
                {
                    aimPath += Path.DirectorySeparatorChar;
                }
                
                if (!Directory.Exists(aimPath))
                {
                    Directory.CreateDirectory(aimPath);
                }
                
                if ( srcPath != null)
                {
                    for(int i=0 ; i < srcPath.Length; i++)
                    {
                        if ( Path.GetFileName(srcPath[i]).IndexOf(".svn") == -1)
                        {
                            // An exact, case-sensitive extension comparison, unlike the substring
                            // test in GetXmlFileList.
                            if (Path.GetExtension(srcPath[i]) == ".xml" )
                            {
                                File.Copy(srcPath[i], aimPath + Path.GetFileName(srcPath[i]), true);
                            }
                        }
                    }
                }
                ret = 1;
            }
            catch (Exception e)
            {
                ret = 0;
                MessageBox.Show("Export Xml File Failed ! \r\n" + e.Message.ToString(), "Copy Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            return ret;
        }
    }
}
