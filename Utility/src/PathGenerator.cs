/*
 * Builds the folder and file paths the application uses. It starts from the executable's folder
 * and that folder's parent, then joins on names read from application settings. The paths are
 * layered: the parent folder plus a data folder name plus a product code gives the data folder,
 * and the product code comes from the first line of edriver_config.ini. Callers must build each
 * level first and pass it into the builders for the next level down. Every method catches any
 * exception and returns the shared empty-string field, and an empty segment passed to a later
 * Path.Combine call simply drops out of the joined path. Nothing is cached: each call reads the
 * settings again, and GetProductName reads the file again.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Utility.Properties;

namespace Utility
{
    /// <summary>
    /// Every member is protected static, so the methods can only be reached from inside this class
    /// or from a type that derives from it. The class keeps no instance state, and a derived class
    /// calls these helpers by name without creating an object.
    /// </summary>
    public class PathGenerator
    {
        /// <summary>
        /// This is the value every catch block returns. Nothing in this class assigns it after the
        /// initializer, so any failure in any method comes back as an empty string, with no
        /// exception and no message.
        /// </summary>
        private static String exceptionStringToReturn = String.Empty;

        /// <summary>
        /// Returns the folder that holds the running executable. Most other full paths are built
        /// from this folder's parent, not from this folder. The library folder and the two ini
        /// files are the exceptions: they sit directly in this folder.
        /// </summary>
        protected static string GetAppExeStartupFullPath()
        {
            try
            {
                return Application.StartupPath;             //期望得到的路径例子:D:\Work\SVN\FPD_SerDes_v3\08_ApplicationSoftware\EDriver\Bin\Debug
            }
            catch (Exception e)
            {
                // If reading Application.StartupPath fails, the caller gets an empty string. A
                // caller that passes this on as a base folder ends up with a relative path, which
                // is resolved against the process working directory.
                return exceptionStringToReturn;
            }
        }

        /// <summary>
        /// Returns one level above the executable's folder. For example, C:\App\Bin\Debug gives
        /// C:\App\Bin. The data, log and misc folders are all built under this folder.
        /// </summary>
        protected static string GetAppExeParentPath()
        {
            try
            {
                // If the executable's folder is a drive root such as C:\, Directory.GetParent
                // returns null. Reading FullName then throws, and the catch below turns that into
                // an empty string.
                return Directory.GetParent(Application.StartupPath).FullName;  //期望得到的路径例子:D:\Work\SVN\FPD_SerDes_v3\08_ApplicationSoftware\EDriver\Bin
            }
            catch (Exception e)
            {
                return exceptionStringToReturn;
            }
        }

        /// <summary>
        /// Reads the product code that becomes the last segment of the data folder path. The code
        /// is taken from the first line of edriver_config.ini in the executable's folder. There are
        /// three outcomes: the code, an empty string after a warning box when the file is absent,
        /// or an empty string from the catch on any other failure.
        /// </summary>
        protected static string GetProductName()
        {
            string myString = "";
            string configFilePath;
            FileStream configIniFs;
            StreamReader configIniSr;
            String[] stringVersion;
            String[] str;
            try
            {
                // The file is looked up in Application.StartupPath, the same folder
                // GetEdriverConfigFileFullPath uses, so the working directory does not matter.
                configFilePath = Application.StartupPath + @"\edriver_config.ini";
                // The existence check is what separates the warning-box path from the silent catch
                // path. A file that exists but cannot be opened or parsed is reported only by the
                // empty return value.
                if (File.Exists(configFilePath))
                {
                    // The exists check has already passed, so OpenOrCreate opens the existing
                    // file. Read access means the file is never written.
                    configIniFs = new FileStream(configFilePath, FileMode.OpenOrCreate, FileAccess.Read);
                    configIniSr = new StreamReader(configIniFs);
                    configIniSr.BaseStream.Seek(0, SeekOrigin.Begin);
                    String line = "";
                    // Only the first line is read. On an empty file ReadLine returns null, so the
                    // Split on the next line throws and the method returns an empty string through
                    // the catch.
                    line = configIniSr.ReadLine();
                    // The split is on single spaces, so the token must be the third field.
                    // "Version:13060_DEV18" splits into one element, so index 2 throws and the
                    // result is empty. "Version  : 13060_DEV18", with two spaces, puts an empty
                    // entry at index 1, so index 2 becomes ":".
                    stringVersion = line.Split(' ');   //Version : 13060_DEV18 ——— > Version{0}:{1}{2}{3}_{4}
                    str = stringVersion[2].Split('_');     //13060_DEV18 ——— > 13060{0}DEV18
                    // Keeps the text before the first underscore, or the whole token if there is
                    // none. For example, "13060_DEV18" gives "13060", and "13060" gives "13060".
                    myString = str[0];
                    // Closing the StreamReader also closes the FileStream it wraps. The explicit
                    // FileStream Close that follows then has nothing left to release.
                    configIniSr.Close();
                    configIniFs.Close();
                    return myString;
                }
                else
                {
                    // MessageBox.Show is modal: the calling thread waits here until the user
                    // presses OK. Only after that does the method return an empty string. Every
                    // call made while the file is missing shows the box again.
                    MessageBox.Show(configFilePath + "can not be loaded,\r\nplease check if it does not exist or is used by other program.", "Load Error",
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return "";
                }
            }
            catch (Exception e)
            {
                // Catches parse errors as well as I/O errors, such as an index out of range, a
                // null line or access denied. A caller cannot tell these apart from the
                // missing-file case, because both yield an empty string.
                return exceptionStringToReturn;
            }
        }

        /// <summary>
        /// This is the first of many name getters. Each one returns a single setting value
        /// unchanged, and returns the empty field if Settings.Default cannot be read. The value is
        /// a bare folder name that the caller passes to the matching full-path builder.
        /// </summary>
        protected static string GetDataFolderName()
        {
            try
            {
                return Settings.Default.DataFolderName;
            }
            catch (Exception e)
            {
                return exceptionStringToReturn;
            }
        }

        /// <summary>
        /// Joins the parent folder with the misc setting. It is given the parent path as an
        /// argument, so the caller needs GetAppExeParentPath first. If that returned an empty
        /// string, the result is just the misc folder name, as a relative path.
        /// </summary>
        protected static string GetMiscExeFolderFullPath(string AppStartupParentPath)
        {
            try
            {
                return Path.Combine(AppStartupParentPath, Settings.Default.MiscExeFolderName);//期望得到的路径例子:D:\Work\SVN\FPD_SerDes_v3\08_ApplicationSoftware\EDriver\Bin\misc
            }
            catch (Exception e)
            {
                return exceptionStringToReturn;
            }
        }

        /// <summary>
        /// This three-part join is the root for most paths below. For example, parent C:\App\Bin,
        /// data name "data" and product "13060" give C:\App\Bin\data\13060. Path.Combine skips
        /// empty segments, so an empty product code from GetProductName yields C:\App\Bin\data with
        /// no product level. A null argument throws, and the catch returns an empty string.
        /// </summary>
        protected static string GetDataFolderFullPath(string AppStartupParentPath, string DataFolderName, string ProductName)
        {
            try
            {
                return Path.Combine(AppStartupParentPath, DataFolderName, ProductName);    //期望得到的路径例子:D:\Work\SVN\FPD_SerDes_v3\08_ApplicationSoftware\EDriver\Bin\data\13060
            }
            catch (Exception e)
            {
                return exceptionStringToReturn;
            }
        }
        /// <summary>
        /// Returns only the log folder name. The caller joins it to the parent folder through
        /// GetLogFolderFullPath.
        /// </summary>
        protected static string GetLogFolderName()
        {
            try
            {
                return Settings.Default.LogFolderName;
            }
            catch (Exception e)
            {
                return exceptionStringToReturn;
            }
        }
        /// <summary>
        /// The log folder sits beside the data folder under the parent, not inside the
        /// product-specific data folder. This means log files are shared across product codes.
        /// </summary>
        protected static string GetLogFolderFullPath(string AppStartupParentPath, string LogFolderName)
        {
            try
            {
                // If LogFolderName is rooted, such as an absolute path stored in settings,
                // Path.Combine discards the parent and returns LogFolderName unchanged.
                return Path.Combine(AppStartupParentPath, LogFolderName);
            }
            catch (Exception e)
            {
                return exceptionStringToReturn;
            }
        }
        /// <summary>
        /// Unlike its neighbours, this returns the setting as-is. It is not joined to any folder
        /// here, so a relative value stays relative to the working directory unless the caller
        /// combines it.
        /// </summary>
        protected static string GetNaviFilePath()
        {
            try
            {
                return Settings.Default.NaviIniFilePath;
            }
            catch (Exception e)
            {
                return exceptionStringToReturn;
            }
        }
        /// <summary>
        /// Returns the MSA folder name. The name is meant to be joined under the product data
        /// folder.
        /// </summary>
        protected static string GetMSAFolderName()
        {
            try
            {
                return Settings.Default.MSAFolderName;
            }
            catch (Exception e)
            {
                return exceptionStringToReturn;
            }
        }
        /// <summary>
        /// Produces data folder\MSA name. For example, C:\App\Bin\data\13060 and "msa" give
        /// C:\App\Bin\data\13060\msa. The result is the input for the MSA ini and checksum
        /// builders.
        /// </summary>
        protected static string GetMSAFolderFullPath(string DataFolderFullPath, string MSAFolderName)
        {
            try
            {
                return Path.Combine(DataFolderFullPath, MSAFolderName);
            }
            catch (Exception e)
            {
                return exceptionStringToReturn;
            }
        }

        /// <summary>
        /// Returns the MSA ini file name. The caller pairs it with the result of
        /// GetMSAFolderFullPath.
        /// </summary>
        protected static string GetMSAIniFileName()
        {
            try
            {
                return Settings.Default.MSAIniFileName;
            }
            catch (Exception e)
            {
                return exceptionStringToReturn;
            }
        }

        /// <summary>
        /// Joins the MSA folder with the ini file name. An empty MSAIniFileName makes Path.Combine
        /// return the folder path itself, not a file path.
        /// </summary>
        protected static string GetMSAIniFileFullPath(string MSAFolderFullPath, string MSAIniFileName)
        {
            try
            {
                return Path.Combine(MSAFolderFullPath, MSAIniFileName);
            }
            catch (Exception e)
            {
                return exceptionStringToReturn;
            }
        }

        /// <summary>
        /// Reads the checksum file name from settings itself, instead of taking it as a parameter.
        /// The only input needed is the MSA folder from GetMSAFolderFullPath.
        /// </summary>
        protected static string GetMSAChecksumXmlFileFullPath(string MSAFolderFullPath)
        {
            try
            {
                return Path.Combine(MSAFolderFullPath, Settings.Default.MSAChecksumFileName);
            }
            catch (Exception e)
            {
                return exceptionStringToReturn;
            }
        }

        /// <summary>
        /// Takes the data folder, not the MSA folder. The table folder is therefore a sibling of
        /// the MSA folder, unless the setting itself contains a subpath.
        /// </summary>
        protected static string GetMSATableDataFolderFullPath(string DataFolderFullPath)
        {
            try
            {
                return Path.Combine(DataFolderFullPath, Settings.Default.MSATableFolderName);
            }
            catch (Exception e)
            {
                return exceptionStringToReturn;
            }
        }

        /// <summary>
        /// Returns only a name. No builder in this class joins it to a folder, so the caller
        /// decides where it goes.
        /// </summary>
        protected static string GetUnitTestFolderName()
        {
            try
            {
                return Settings.Default.UnitTestFolderName;
            }
            catch (Exception e)
            {
                return exceptionStringToReturn;
            }
        }

        /// <summary>
        /// Returns the config ini file name. GetEdriverConfigFileFullPath joins it to the
        /// executable folder.
        /// </summary>
        protected static string GetEdriverConfigFileName()
        {
            try
            {
                return Settings.Default.EdriverConfigIniFileName;
            }
            catch (Exception e)
            {
                return exceptionStringToReturn;
            }
        }

        /// <summary>
        /// Uses the executable's folder, not its parent and not the working directory. This is the
        /// same file name GetProductName reads, and GetProductName looks in the same folder.
        /// </summary>
        protected static string GetEdriverConfigFileFullPath(string EdriverConfigFileName)
        {
            try
            {
                // The base is read here from Application.StartupPath, not passed in. If
                // EdriverConfigFileName is empty, the result is the executable folder itself. If
                // it is null, the catch returns an empty string.
                return Path.Combine(Application.StartupPath, EdriverConfigFileName);
            }
            catch (Exception e)
            {
                return exceptionStringToReturn;
            }
        }

        /// <summary>
        /// Returns the user ini file name. GetEdriverUserFileFullPath places it next to the
        /// executable.
        /// </summary>
        protected static string GetEdriverUserFileName()
        {
            try
            {
                return Settings.Default.EdriverUserIniFileName;
            }
            catch (Exception e)
            {
                return exceptionStringToReturn;
            }
        }

        protected static string GetEdriverUserFileFullPath(string EdriverUserFileName)
        {
            try
            {
                // This sits in the same folder as the config ini, the executable's own folder, not
                // the parent folder used for data. Two installs in different folders therefore
                // keep separate user files.
                return Path.Combine(Application.StartupPath, EdriverUserFileName);
            }
            catch (Exception e)
            {
                return exceptionStringToReturn;
            }
        }

        /// <summary>
        /// Returns the ADC XML file name. It is joined under the ADC data folder by
        /// GetADCDataFileFullPath.
        /// </summary>
        protected static string GetADCXmlFileName()
        {
            try
            {
                return Settings.Default.ADCXmlFileName;
            }
            catch (Exception e)
            {
                return exceptionStringToReturn;
            }
        }

        /// <summary>
        /// Returns the ADC folder name, which goes under the product data folder.
        /// </summary>
        protected static string GetADCDataFolderName()
        {
            try
            {
                return Settings.Default.ADCFolderName;
            }
            catch (Exception e)
            {
                return exceptionStringToReturn;
            }
        }

        /// <summary>
        /// This is the first level of the ADC chain, data folder\ADC name. The XML and ini builders
        /// below both expect this result.
        /// </summary>
        protected static string GetADCDataFolderFullPath(string DataFolderFullPath, string ADCDataFolderName)
        {
            try
            {
                return Path.Combine(DataFolderFullPath, ADCDataFolderName);
            }
            catch (Exception e)
            {
                return exceptionStringToReturn;
            }
        }

        /// <summary>
        /// Pairs GetADCDataFolderFullPath with GetADCXmlFileName. For example, ...\data\13060\adc
        /// and "adc.xml" give ...\data\13060\adc\adc.xml.
        /// </summary>
        protected static string GetADCDataFileFullPath(string ADCDataFolderFullPath, string ADCDXmlFileName)
        {
            try
            {
                return Path.Combine(ADCDataFolderFullPath, ADCDXmlFileName);
            }
            catch (Exception e)
            {
                return exceptionStringToReturn;
            }
        }

        /// <summary>
        /// Returns the ADC ini file name, which lives in the same folder as the ADC XML file.
        /// </summary>
        protected static string GetADCIniFileName()
        {
            try
            {
                return Settings.Default.ADCIniFileName;
            }
            catch (Exception e)
            {
                return exceptionStringToReturn;
            }
        }

        /// <summary>
        /// This is the same folder join as the ADC XML builder, with the ini name as the second
        /// part.
        /// </summary>
        protected static string GetADCIniFileFullPath(string ADCDataFolderFullPath, string ADCIniFileName)
        {
            try
            {
                return Path.Combine(ADCDataFolderFullPath, ADCIniFileName);
            }
            catch (Exception e)
            {
                return exceptionStringToReturn;
            }
        }

        /// <summary>
        /// Returns the alignment folder name. It is the top of a three-level chain: alignment
        /// folder, Tx or Rx subfolder, then XML file.
        /// </summary>
        protected static string GetAlignmentFolderName()
        {
            try
            {
                return Settings.Default.AlignmentFolderName;
            }
            catch (Exception e)
            {
                return exceptionStringToReturn;
            }
        }

        /// <summary>
        /// This is level one of the alignment chain. Both the Tx and Rx folder builders take this
        /// result as their base.
        /// </summary>
        protected static string GetAlignmentFolderFullPath(string DataFolderFullPath, string AlignmentFolderName)
        {
            try
            {
                return Path.Combine(DataFolderFullPath, AlignmentFolderName);
            }
            catch (Exception e)
            {
                return exceptionStringToReturn;
            }
        }

        /// <summary>
        /// Returns the Tx XML file name, which is joined at the third level of the alignment chain.
        /// </summary>
        protected static string GetTxAlignmentXmlFileName()
        {
            try
            {
                return Settings.Default.TxAlignmentXmlFileName;
            }
            catch (Exception e)
            {
                return exceptionStringToReturn;
            }
        }

        /// <summary>
        /// Returns the Tx subfolder name, which goes inside the alignment folder.
        /// </summary>
        protected static string GetTxAlignmentFolderName()
        {
            try
            {
                return Settings.Default.TxAlignmentFolderName;
            }
            catch (Exception e)
            {
                return exceptionStringToReturn;
            }
        }

        /// <summary>
        /// This is level two, alignment folder\Tx name. Passing the data folder here by mistake
        /// would place Tx one level too high, because the method cannot tell which folder it was
        /// given.
        /// </summary>
        protected static string GetTxAlignmentFolderFullPath(string AlignmentFolderFullPath, string TxAlignmentFolderName)
        {
            try
            {
                return Path.Combine(AlignmentFolderFullPath, TxAlignmentFolderName);
            }
            catch (Exception e)
            {
                return exceptionStringToReturn;
            }
        }

        /// <summary>
        /// This is level three. For example, ...\13060\align, "tx" and "tx.xml" give
        /// ...\13060\align\tx\tx.xml after the three calls in order.
        /// </summary>
        protected static string GetTxAlignmentXmlFileFullPath(string TxAlignmentFolderFullPath, string TxAlignmentXmlFileName)
        {
            try
            {
                return Path.Combine(TxAlignmentFolderFullPath, TxAlignmentXmlFileName);
            }
            catch (Exception e)
            {
                return exceptionStringToReturn;
            }
        }

        /// <summary>
        /// Returns the Rx XML file name. It mirrors the Tx getter and is used in the Rx branch of
        /// the alignment chain.
        /// </summary>
        protected static string GetRxAlignmentXmlFileName()
        {
            try
            {
                return Settings.Default.RxAlignmentXmlFileName;
            }
            catch (Exception e)
            {
                return exceptionStringToReturn;
            }
        }

        /// <summary>
        /// Returns the Rx subfolder name, which sits beside the Tx subfolder inside the alignment
        /// folder.
        /// </summary>
        protected static string GetRxAlignmentFolderName()
        {
            try
            {
                return Settings.Default.RxAlignmentFolderName;
            }
            catch (Exception e)
            {
                return exceptionStringToReturn;
            }
        }

        /// <summary>
        /// This is level two of the Rx branch. Its base is the same alignment folder that the Tx
        /// branch uses.
        /// </summary>
        protected static string GetRxAlignmentFolderFullPath(string AlignmentFolderFullPath, string RxAlignmentFolderName)
        {
            try
            {
                return Path.Combine(AlignmentFolderFullPath, RxAlignmentFolderName);
            }
            catch (Exception e)
            {
                return exceptionStringToReturn;
            }
        }

        /// <summary>
        /// This is level three of the Rx branch, Rx folder\Rx XML name.
        /// </summary>
        protected static string GetRxAlignmentXmlFileFullPath(string RxAlignmentFolderFullPath, string RxAlignmentXmlFileName)
        {
            try
            {
                return Path.Combine(RxAlignmentFolderFullPath, RxAlignmentXmlFileName);
            }
            catch (Exception e)
            {
                return exceptionStringToReturn;
            }
        }

        /// <summary>
        /// Returns the authentication folder name, which goes under the product data folder.
        /// </summary>
        protected static string GetAuthenticationDataFolderName()
        {
            try
            {
                return Settings.Default.AuthenticationDataFolderName;
            }
            catch (Exception e)
            {
                return exceptionStringToReturn;
            }
        }

        /// <summary>
        /// Joins the data folder with the authentication folder name. The result feeds
        /// GetAuthenticationIniFileFullPath.
        /// </summary>
        protected static string GetAuthenticationDataFolderFullPath(string DataFolderFullPath, string AuthenticationDataFolderName)
        {
            try
            {
                return Path.Combine(DataFolderFullPath, AuthenticationDataFolderName);
            }
            catch (Exception e)
            {
                return exceptionStringToReturn;
            }
        }

        /// <summary>
        /// Returns the authentication ini file name.
        /// </summary>
        protected static string GetAuthenticationIniFileName()
        {
            try
            {
                return Settings.Default.AuthenticationIniFileName;
            }
            catch (Exception e)
            {
                return exceptionStringToReturn;
            }
        }

        /// <summary>
        /// Joins the authentication folder with the ini name. If the folder argument is an empty
        /// string from an earlier failure, the result is just the ini name, which resolves against
        /// the working directory.
        /// </summary>
        protected static string GetAuthenticationIniFileFullPath(string AuthenticationDataFolderFullPath, string AuthenticationIniFileName)
        {
            try
            {
                return Path.Combine(AuthenticationDataFolderFullPath, AuthenticationIniFileName);
            }
            catch (Exception e)
            {
                return exceptionStringToReturn;
            }
        }

        /// <summary>
        /// Returns the BRCM folder name, which goes under the product data folder.
        /// </summary>
        protected static string GetBRCMDataFolderName()
        {
            try
            {
                return Settings.Default.BRCMDataFolderName;
            }
            catch (Exception e)
            {
                return exceptionStringToReturn;
            }
        }

        /// <summary>
        /// Joins the data folder with the BRCM name. The ROM file builder takes this result as its
        /// base.
        /// </summary>
        protected static string GetBRCMDataFolderFullPath(string DataFolderFullPath, string BRCMDataFolderName)
        {
            try
            {
                return Path.Combine(DataFolderFullPath, BRCMDataFolderName);
            }
            catch (Exception e)
            {
                return exceptionStringToReturn;
            }
        }

        /// <summary>
        /// Returns the ROM file name used by GetBRCM84790ROMFileFullPath.
        /// </summary>
        protected static string GetBRCM84790ROMFileName()
        {
            try
            {
                return Settings.Default.BRCM84790ROMFileName;
            }
            catch (Exception e)
            {
                return exceptionStringToReturn;
            }
        }

        /// <summary>
        /// This is the last step of the BRCM chain, BRCM folder\ROM file name.
        /// </summary>
        protected static string GetBRCM84790ROMFileFullPath(string BRCMDataFolderFullPath, string BRCM84790ROMFileName)
        {
            try
            {
                return Path.Combine(BRCMDataFolderFullPath, BRCM84790ROMFileName);
            }
            catch (Exception e)
            {
                return exceptionStringToReturn;
            }
        }

        /// <summary>
        /// Returns the clock routing folder name, which goes under the product data folder.
        /// </summary>
        protected static string GetClockRoutingDataFolderName()
        {
            try
            {
                return Settings.Default.ClockRoutingDataFolderName;
            }
            catch (Exception e)
            {
                return exceptionStringToReturn;
            }
        }

        /// <summary>
        /// Joins the data folder with the clock routing name. The result is the base for the clock
        /// routing XML file.
        /// </summary>
        protected static string GetClockRoutingDataFolderFullPath(string DataFolderFullPath, string ClockRoutingDataFolderName)
        {
            try
            {
                return Path.Combine(DataFolderFullPath, ClockRoutingDataFolderName);
            }
            catch (Exception e)
            {
                return exceptionStringToReturn;
            }
        }

        /// <summary>
        /// Returns the clock routing XML file name.
        /// </summary>
        protected static string GetClockRoutingXmlFileName()
        {
            try
            {
                return Settings.Default.ClockRoutingXmlFileName;
            }
            catch (Exception e)
            {
                return exceptionStringToReturn;
            }
        }

        /// <summary>
        /// This is the last step of the clock routing chain, clock routing folder\XML name.
        /// </summary>
        protected static string GetClockRoutingXmlFileFullPath(string ClockRoutingDataFolderFullPath, string ClockRoutingXmlFileName)
        {
            try
            {
                return Path.Combine(ClockRoutingDataFolderFullPath, ClockRoutingXmlFileName);
            }
            catch (Exception e)
            {
                return exceptionStringToReturn;
            }
        }

        /// <summary>
        /// Returns the communication log file name. Its full path is built under the log folder,
        /// not the data folder.
        /// </summary>
        protected static string GetEdriverCommLogFileName()
        {
            try
            {
                return Settings.Default.GetEdriverCommLogFileName;
            }
            catch (Exception e)
            {
                return exceptionStringToReturn;
            }
        }

        /// <summary>
        /// Expects the result of GetLogFolderFullPath. The log therefore lands beside the data
        /// folder under the parent, and is not tied to the product code.
        /// </summary>
        protected static string GetEdriverCommLogFileFullPath(string LogFolderFullPath, string EdriverCommLogFileName)
        {
            try
            {
                return Path.Combine(LogFolderFullPath, EdriverCommLogFileName);
            }
            catch (Exception e)
            {
                return exceptionStringToReturn;
            }
        }

        /// <summary>
        /// Returns the GUI update folder name. The same setting is read again inside
        /// GetGUIUpdateDataFolderFullPath.
        /// </summary>
        protected static string GetGUIUpdateFolderName()
        {
            try
            {
                return Settings.Default.GUIUpdateFolderName;
            }
            catch (Exception e)
            {
                return exceptionStringToReturn;
            }
        }

        /// <summary>
        /// Given GetGUIUpdateFolderName as the second argument, this returns the same path as
        /// GetGUIUpdateDataFolderFullPath(DataFolderFullPath). Changing the setting moves both.
        /// </summary>
        protected static string GetGUIUpdateFolderFullPath(string DataFolderFullPath, string GUIUpdateFolderName)
        {
            try
            {
                return Path.Combine(DataFolderFullPath, GUIUpdateFolderName);
            }
            catch (Exception e)
            {
                return exceptionStringToReturn;
            }
        }

        /// <summary>
        /// Returns the library folder name. Its builder uses the executable folder as the base.
        /// </summary>
        protected static string GetLibFolderName()
        {
            try
            {
                return Settings.Default.LibFolderName;
            }
            catch (Exception e)
            {
                return exceptionStringToReturn;
            }
        }

        /// <summary>
        /// The base here is the executable's own folder, such as C:\App\Bin\Debug, not its parent.
        /// The library folder therefore moves with the executable's build folder.
        /// </summary>
        protected static string GetLibFolderFullPath(string AppStartupFullPath, string LibFolderName)
        {
            try
            {
                return Path.Combine(AppStartupFullPath, LibFolderName);
            }
            catch (Exception e)
            {
                return exceptionStringToReturn;
            }
        }

        /// <summary>
        /// Returns the main form folder name, which goes under the product data folder.
        /// </summary>
        protected static string GetMainFormDataFolderName()
        {
            try
            {
                return Settings.Default.MainFormDataFolderName;
            }
            catch (Exception e)
            {
                return exceptionStringToReturn;
            }
        }

        /// <summary>
        /// Joins the data folder with the main form name. The result feeds
        /// GetMainFormIniFileFullPath.
        /// </summary>
        protected static string GetMainFormDataFolderFullPath(string DataFolderFullPath, string MainFormDataFolderName)
        {
            try
            {
                return Path.Combine(DataFolderFullPath, MainFormDataFolderName);
            }
            catch (Exception e)
            {
                return exceptionStringToReturn;
            }
        }

        /// <summary>
        /// Returns the main form ini file name.
        /// </summary>
        protected static string GetMainFormIniFileName()
        {
            try
            {
                return Settings.Default.GetMainFormIniFileName;
            }
            catch (Exception e)
            {
                return exceptionStringToReturn;
            }
        }

        /// <summary>
        /// This is the last step of the main form chain, main form folder\ini name.
        /// </summary>
        protected static string GetMainFormIniFileFullPath(string MainFormDataFolderFullPath, string MainFormIniFileName)
        {
            try
            {
                return Path.Combine(MainFormDataFolderFullPath, MainFormIniFileName);
            }
            catch (Exception e)
            {
                return exceptionStringToReturn;
            }
        }

        /// <summary>
        /// Returns the format library folder name. The custom formula XML file sits inside it.
        /// </summary>
        protected static string GetFormatLibraryDataFolderName()
        {
            try
            {
                return Settings.Default.FormatLibraryDataFolderName;
            }
            catch (Exception e)
            {
                return exceptionStringToReturn;
            }
        }


        /// <summary>
        /// Joins the data folder with the format library name. The result is the base for
        /// GetCustomizeFormulaXmlFileFullPath.
        /// </summary>
        protected static string GetFormatLibraryDataFolderFullPath(string DataFolderFullPath, string FormatLibraryDataFolderName)
        {
            try
            {
                return Path.Combine(DataFolderFullPath, FormatLibraryDataFolderName);
            }
            catch (Exception e)
            {
                return exceptionStringToReturn;
            }
        }

        /// <summary>
        /// Returns the formula XML file name.
        /// </summary>
        protected static string GetCustomizeFormulaXmlFileName()
        {
            try
            {
                return Settings.Default.CustomizeFormulaXmlFileName;
            }
            catch (Exception e)
            {
                return exceptionStringToReturn;
            }
        }

        /// <summary>
        /// This is the last step of the format library chain, format library folder\formula XML
        /// name.
        /// </summary>
        protected static string GetCustomizeFormulaXmlFileFullPath(string FormatLibraryDataFolderFullPath, string CustomizeFormulaXmlFileName)
        {
            try
            {
                return Path.Combine(FormatLibraryDataFolderFullPath, CustomizeFormulaXmlFileName);
            }
            catch (Exception e)
            {
                return exceptionStringToReturn;
            }
        }

        /// <summary>
        /// Returns the DAC folder name. Both an XML file and an ini file live inside it.
        /// </summary>
        protected static string GetDACDataFolderName()
        {
            try
            {
                return Settings.Default.DACDataFolderName;
            }
            catch (Exception e)
            {
                return exceptionStringToReturn;
            }
        }

        /// <summary>
        /// Joins the data folder with the DAC name. Both DAC file builders below take this result.
        /// </summary>
        protected static string GetDACDataFolderFullPath(string DataFolderFullPath, string DACDataFolderName)
        {
            try
            {
                return Path.Combine(DataFolderFullPath, DACDataFolderName);
            }
            catch (Exception e)
            {
                return exceptionStringToReturn;
            }
        }

        /// <summary>
        /// Returns the DAC XML file name.
        /// </summary>
        protected static string GetDACDataXmlFileName()
        {
            try
            {
                return Settings.Default.DACDataXmlFileName;
            }
            catch (Exception e)
            {
                return exceptionStringToReturn;
            }
        }

        /// <summary>
        /// Joins the DAC folder with the XML name. It shares its folder argument with the DAC ini
        /// builder.
        /// </summary>
        protected static string GetDACDataXmlFileFullPath(string DACDataFolderFullPath, string DACDataXmlFileName)
        {
            try
            {
                return Path.Combine(DACDataFolderFullPath, DACDataXmlFileName);
            }
            catch (Exception e)
            {
                return exceptionStringToReturn;
            }
        }

        /// <summary>
        /// Returns the DAC ini file name.
        /// </summary>
        protected static string GetDACDataIniFileName()
        {
            try
            {
                return Settings.Default.DACDataIniFileName;
            }
            catch (Exception e)
            {
                return exceptionStringToReturn;
            }
        }

        /// <summary>
        /// This is the same DAC folder as the XML builder, with the ini name joined instead.
        /// </summary>
        protected static string GetDACDataIniFileFullPath(string DACDataFolderFullPath, string DACDataIniFileName)
        {
            try
            {
                return Path.Combine(DACDataFolderFullPath, DACDataIniFileName);
            }
            catch (Exception e)
            {
                return exceptionStringToReturn;
            }
        }

        /// <summary>
        /// This and the builders up to the error log use a different pattern: they join the data
        /// folder with a setting read inside the method, with no separate folder step here. Any
        /// subfolder must already be part of the setting value.
        /// </summary>
        protected static string GetDeviceXmlFileFullPath(string DataFolderFullPath)
        {
            try
            {
                return Path.Combine(DataFolderFullPath, Settings.Default.DeviceXmlFilePath);
            }
            catch (Exception e)
            {
                return exceptionStringToReturn;
            }
        }

        /// <summary>
        /// This is the data folder joined with the device ini setting. A rooted setting value would
        /// replace the data folder entirely.
        /// </summary>
        protected static string GetDeviceIniFileFullPath(string DataFolderFullPath)
        {
            try
            {
                return Path.Combine(DataFolderFullPath, Settings.Default.DeviceIniFilePath);
            }
            catch (Exception e)
            {
                return exceptionStringToReturn;
            }
        }

        /// <summary>
        /// This is the data folder joined with the SWire device XML setting.
        /// </summary>
        protected static string GetSWireDeviceXmlFileFullPath(string DataFolderFullPath)
        {
            try
            {
                return Path.Combine(DataFolderFullPath, Settings.Default.SWireDeviceXmlFilePath);
            }
            catch (Exception e)
            {
                return exceptionStringToReturn;
            }
        }

        /// <summary>
        /// This is the data folder joined with the SWire device ini setting.
        /// </summary>
        protected static string GetSWireDeviceIniFileFullPath(string DataFolderFullPath)
        {
            try
            {
                return Path.Combine(DataFolderFullPath, Settings.Default.SWireDeviceIniFilePath);
            }
            catch (Exception e)
            {
                return exceptionStringToReturn;
            }
        }

        /// <summary>
        /// This is the data folder joined with the SWire CRC XML setting.
        /// </summary>
        protected static string GetSWireCRCXmlFileFullPath(string DataFolderFullPath)
        {
            try
            {
                return Path.Combine(DataFolderFullPath, Settings.Default.SWireCRCXmlFilePath);
            }
            catch (Exception e)
            {
                return exceptionStringToReturn;
            }
        }

        /// <summary>
        /// This is the data folder joined with the OOB counter CSV setting. The five OOB builders
        /// that follow use the same base.
        /// </summary>
        protected static string GetOOBCounterCsvFileFullPath(string DataFolderFullPath)
        {
            try
            {
                return Path.Combine(DataFolderFullPath, Settings.Default.OOBCounterCsvFilePath);
            }
            catch (Exception e)
            {
                return exceptionStringToReturn;
            }
        }

        /// <summary>
        /// This is the data folder joined with the OOB counter info XML setting.
        /// </summary>
        protected static string GetOOBCounterInfoXmlFileFullPath(string DataFolderFullPath)
        {
            try
            {
                return Path.Combine(DataFolderFullPath, Settings.Default.OOBCounterInfoXmlFilePath);
            }
            catch (Exception e)
            {
                return exceptionStringToReturn;
            }
        }

        /// <summary>
        /// This is the data folder joined with the OOB counter ModDom XML setting.
        /// </summary>
        protected static string GetOOBCounterModDomXmlFileFullPath(string DataFolderFullPath)
        {
            try
            {
                return Path.Combine(DataFolderFullPath, Settings.Default.OOBCounterModDomXmlFilePath);
            }
            catch (Exception e)
            {
                return exceptionStringToReturn;
            }
        }

        /// <summary>
        /// This is the data folder joined with the OOB counter LaneDom XML setting.
        /// </summary>
        protected static string GetOOBCounterLaneDomXmlFileFullPath(string DataFolderFullPath)
        {
            try
            {
                return Path.Combine(DataFolderFullPath, Settings.Default.OOBCounterLaneDomXmlFilePath);
            }
            catch (Exception e)
            {
                return exceptionStringToReturn;
            }
        }

        /// <summary>
        /// This log file is built under the data folder, not the log folder. It is therefore
        /// specific to the product code, unlike the communication log.
        /// </summary>
        protected static string GetOOBCounterLogFileFullPath(string DataFolderFullPath)
        {
            try
            {
                return Path.Combine(DataFolderFullPath, Settings.Default.OOBCounterLogFilePath);
            }
            catch (Exception e)
            {
                return exceptionStringToReturn;
            }
        }

        /// <summary>
        /// This is the data folder joined with the OOB counter Cfgtxt setting.
        /// </summary>
        protected static string GetOOBCounterCfgtxtFileFullPath(string DataFolderFullPath)
        {
            try
            {
                return Path.Combine(DataFolderFullPath, Settings.Default.OOBCounterCfgtxtFilePath);
            }
            catch (Exception e)
            {
                return exceptionStringToReturn;
            }
        }

        /// <summary>
        /// This is the data folder joined with the EQM eye contour XML setting.
        /// </summary>
        protected static string GetEQMEyeContourXmlFileFullPath(string DataFolderFullPath)
        {
            try
            {
                return Path.Combine(DataFolderFullPath, Settings.Default.EQMEyeContourXmlFilePath);
            }
            catch (Exception e)
            {
                return exceptionStringToReturn;
            }
        }

        /// <summary>
        /// This is the data folder joined with the EQM simple XML setting.
        /// </summary>
        protected static string GetEQMSimpleXmlFileFullPath(string DataFolderFullPath)
        {
            try
            {
                return Path.Combine(DataFolderFullPath, Settings.Default.EQMSimpleXmlFilePath);
            }
            catch (Exception e)
            {
                return exceptionStringToReturn;
            }
        }

        /// <summary>
        /// The error log XML file sits under the product data folder, not the shared log folder.
        /// </summary>
        protected static string GetErrorLogXmlFileFullPath(string DataFolderFullPath)
        {
            try
            {
                return Path.Combine(DataFolderFullPath, Settings.Default.ErrorLogXmlFilePath);
            }
            catch (Exception e)
            {
                return exceptionStringToReturn;
            }
        }

        /// <summary>
        /// Returns the FCC table folder name. It is paired with GetFCCTableDataFolderFullPath.
        /// </summary>
        protected static string GetFCCTableDataFolderName()
        {
            try
            {
                return Settings.Default.FCCTableDataFolderName;
            }
            catch (Exception e)
            {
                return exceptionStringToReturn;
            }
        }

        /// <summary>
        /// Joins the data folder with the FCC name. Both FCC XML builders below expect this result,
        /// not the data folder.
        /// </summary>
        protected static string GetFCCTableDataFolderFullPath(string DataFolderFullPath, string FCCTableDataFolderName)
        {
            try
            {
                return Path.Combine(DataFolderFullPath, FCCTableDataFolderName);
            }
            catch (Exception e)
            {
                return exceptionStringToReturn;
            }
        }

        /// <summary>
        /// Reads the FCC table XML setting itself. The setting is joined under the FCC folder from
        /// the previous builder.
        /// </summary>
        protected static string GetFCCTableXmlFileFullPath(string FCCTableDataFolderFullPath)
        {
            try
            {
                return Path.Combine(FCCTableDataFolderFullPath, Settings.Default.FCCTableXmlFilePath);
            }
            catch (Exception e)
            {
                return exceptionStringToReturn;
            }
        }

        /// <summary>
        /// This is the FCC folder joined with the FCC info XML setting. It shares the same base as
        /// the table XML file.
        /// </summary>
        protected static string GetFCCInfoXmlFileFullPath(string FCCTableDataFolderFullPath)
        {
            try
            {
                return Path.Combine(FCCTableDataFolderFullPath, Settings.Default.FCCInfoXmlFilePath);
            }
            catch (Exception e)
            {
                return exceptionStringToReturn;
            }
        }

        /// <summary>
        /// This is the data folder joined with the front page XML setting.
        /// </summary>
        protected static string GetFrontPageXmlFileFullPath(string DataFolderFullPath)
        {
            try
            {
                return Path.Combine(DataFolderFullPath, Settings.Default.FrontPageXmlFilePath);
            }
            catch (Exception e)
            {
                return exceptionStringToReturn;
            }
        }

        /// <summary>
        /// Reads the GUI update folder setting itself. It gives the same result as
        /// GetGUIUpdateFolderFullPath called with GetGUIUpdateFolderName.
        /// </summary>
        protected static string GetGUIUpdateDataFolderFullPath(string DataFolderFullPath)
        {
            try
            {
                return Path.Combine(DataFolderFullPath, Settings.Default.GUIUpdateFolderName);
            }
            catch (Exception e)
            {
                return exceptionStringToReturn;
            }
        }

        /// <summary>
        /// Expects the GUI update folder from either of the two builders, then joins on the ini
        /// file setting.
        /// </summary>
        protected static string GetGUIUpdateIniFileFullPath(string GUIUpdateDataFolderFullPath)
        {
            try
            {
                return Path.Combine(GUIUpdateDataFolderFullPath, Settings.Default.GUIUpdateIniFileName);
            }
            catch (Exception e)
            {
                return exceptionStringToReturn;
            }
        }

        /// <summary>
        /// This is the data folder joined with the HCI utility ini setting.
        /// </summary>
        protected static string GetHCIUtilityIniFileFullPath(string DataFolderFullPath)
        {
            try
            {
                return Path.Combine(DataFolderFullPath, Settings.Default.HCIUtilityIniFilePath);
            }
            catch (Exception e)
            {
                return exceptionStringToReturn;
            }
        }

        /// <summary>
        /// The import log goes under the log folder, so the caller passes the result of
        /// GetLogFolderFullPath.
        /// </summary>
        protected static string GetImportLogTxtFileFullPath(string LogFolderFullPath)
        {
            try
            {
                return Path.Combine(LogFolderFullPath, Settings.Default.ImportLogTxtFileName);
            }
            catch (Exception e)
            {
                return exceptionStringToReturn;
            }
        }

        /// <summary>
        /// The export log also goes under the log folder, next to the import log.
        /// </summary>
        protected static string GetExportLogTxtFileFullPath(string LogFolderFullPath)
        {
            try
            {
                return Path.Combine(LogFolderFullPath, Settings.Default.ExportLogTxtFileName);
            }
            catch (Exception e)
            {
                return exceptionStringToReturn;
            }
        }

        /// <summary>
        /// Returns the internal table folder under the data folder. The four file builders below
        /// take this result.
        /// </summary>
        protected static string GetInternalTableDataFolderFullPath(string DataFolderFullPath)
        {
            try
            {
                return Path.Combine(DataFolderFullPath, Settings.Default.InternalTableDataFolderName);
            }
            catch (Exception e)
            {
                return exceptionStringToReturn;
            }
        }

        protected static string GetInternalConfigIniFileFullPath(string InternalTableDataFolderFullPath)
        {
            try
            {
                // This is the internal config ini, inside the internal table folder.
                return Path.Combine(InternalTableDataFolderFullPath, Settings.Default.InternalConfigIniFileName);
            }
            catch (Exception e)
            {
                return exceptionStringToReturn;
            }
        }

        protected static string GetInternalTableXmlFileFullPath(string InternalTableDataFolderFullPath)
        {
            try
            {
                // This is the internal table XML, inside the same internal table folder.
                return Path.Combine(InternalTableDataFolderFullPath, Settings.Default.InternalTableXmlFileName);
            }
            catch (Exception e)
            {
                return exceptionStringToReturn;
            }
        }

        protected static string GetInternalTableIniFileFullPath(string InternalTableDataFolderFullPath)
        {
            try
            {
                // This is the internal table ini, inside the same folder as the internal table
                // XML.
                return Path.Combine(InternalTableDataFolderFullPath, Settings.Default.InternalTableIniFileName);
            }
            catch (Exception e)
            {
                return exceptionStringToReturn;
            }
        }

        protected static string GetInternalTableInfoXmlFileFullPath(string InternalTableDataFolderFullPath)
        {
            try
            {
                // This is the internal table info XML, inside the internal table folder.
                return Path.Combine(InternalTableDataFolderFullPath, Settings.Default.InternalTableInfoXmlFileName);
            }
            catch (Exception e)
            {
                return exceptionStringToReturn;
            }
        }

        protected static string GetInternalTableBootLoaderXmlFileFullPath(string InternalTableDataFolderFullPath)
        {
            try
            {
                // This is the internal table boot loader XML, inside the internal table folder.
                return Path.Combine(InternalTableDataFolderFullPath, Settings.Default.InternalTableBootLoaderXmlFileName);
            }
            catch (Exception e)
            {
                return exceptionStringToReturn;
            }
        }

        protected static string GetMapDefFilesDataFolderFullPath(string DataFolderFullPath)
        {
            try
            {
                // This is the data folder joined with the map definition folder setting. No file
                // builder for this folder exists in this class.
                return Path.Combine(DataFolderFullPath, Settings.Default.MapDefFilesDataFolderName);
            }
            catch (Exception e)
            {
                return exceptionStringToReturn;
            }
        }

        protected static string GetModuleSetupDataFolderFullPath(string DataFolderFullPath)
        {
            try
            {
                // Returns the module setup folder. It is the base for two subfolders and one ini
                // file.
                return Path.Combine(DataFolderFullPath, Settings.Default.ModuleSetupDataFolderName);
            }
            catch (Exception e)
            {
                return exceptionStringToReturn;
            }
        }

        protected static string GetTxtMemMapFolderFullPath(string ModuleSetupDataFolderFullPath)
        {
            try
            {
                // The text memory map folder is nested inside the module setup folder, one level
                // below the data folder.
                return Path.Combine(ModuleSetupDataFolderFullPath, Settings.Default.TxtMemMapFolderName);
            }
            catch (Exception e)
            {
                return exceptionStringToReturn;
            }
        }

        protected static string GetCSVSetupFolderFullPath(string ModuleSetupDataFolderFullPath)
        {
            try
            {
                // The CSV setup folder is a sibling of the text memory map folder inside the
                // module setup folder.
                return Path.Combine(ModuleSetupDataFolderFullPath, Settings.Default.CSVSetupFolderName);
            }
            catch (Exception e)
            {
                return exceptionStringToReturn;
            }
        }

        protected static string GetModuleSetupIniFileFullPath(string ModuleSetupDataFolderFullPath)
        {
            try
            {
                // The module setup ini sits directly in the module setup folder, not in either of
                // its subfolders.
                return Path.Combine(ModuleSetupDataFolderFullPath, Settings.Default.ModuleSetupIniFileName);
            }
            catch (Exception e)
            {
                return exceptionStringToReturn;
            }
        }

        protected static string GetModuleTempVoltDisplayXmlFileFullPath(string DataFolderFullPath)
        {
            try
            {
                // This is the data folder joined with the module temperature and voltage display
                // XML setting.
                return Path.Combine(DataFolderFullPath, Settings.Default.ModuleTempVoltDisplayXmlFilePath);
            }
            catch (Exception e)
            {
                return exceptionStringToReturn;
            }
        }

        protected static string GetParallelADCXmlFileFullPath(string DataFolderFullPath)
        {
            try
            {
                // This is the data folder joined with the parallel ADC XML setting. It is separate
                // from the ADC folder chain above.
                return Path.Combine(DataFolderFullPath, Settings.Default.ParallelADCXmlFilePath);
            }
            catch (Exception e)
            {
                return exceptionStringToReturn;
            }
        }

        protected static string GetParallelDACXmlFileFullPath(string DataFolderFullPath)
        {
            try
            {
                // This is the data folder joined with the parallel DAC XML setting. It is separate
                // from the DAC folder chain above.
                return Path.Combine(DataFolderFullPath, Settings.Default.ParallelDACXmlFilePath);
            }
            catch (Exception e)
            {
                return exceptionStringToReturn;
            }
        }

        protected static string GetParallelDeviceDataFolderFullPath(string DataFolderFullPath)
        {
            try
            {
                // Returns the parallel device folder under the data folder. This result is the
                // input for GetParallelDeviceXmlFileFullPath.
                return Path.Combine(DataFolderFullPath, Settings.Default.ParallelDeviceDataFolderName);
            }
            catch (Exception e)
            {
                return exceptionStringToReturn;
            }
        }

        protected static string GetParallelDeviceXmlFileFullPath(string ParallelDeviceDataFolderFullPath)
        {
            try
            {
                // This is the parallel device folder joined with the XML file setting.
                return Path.Combine(ParallelDeviceDataFolderFullPath, Settings.Default.ParallelDeviceXmlFileName);
            }
            catch (Exception e)
            {
                return exceptionStringToReturn;
            }
        }

        protected static string GetPIControlXmlFileFullPath(string DataFolderFullPath)
        {
            try
            {
                // This is the data folder joined with the PI control XML setting.
                return Path.Combine(DataFolderFullPath, Settings.Default.PIControlXmlFilePath);
            }
            catch (Exception e)
            {
                return exceptionStringToReturn;
            }
        }

        protected static string GetPRBSBERTXmlFileFullPath(string DataFolderFullPath)
        {
            try
            {
                // This is the data folder joined with the PRBS BERT XML setting.
                return Path.Combine(DataFolderFullPath, Settings.Default.PRBSBERTXmlFilePath);
            }
            catch (Exception e)
            {
                return exceptionStringToReturn;
            }
        }

        protected static string GetPRBSParallelXmlFileFullPath(string DataFolderFullPath)
        {
            try
            {
                // This is the data folder joined with the PRBS parallel XML setting.
                return Path.Combine(DataFolderFullPath, Settings.Default.PRBSParallelXmlFilePath);
            }
            catch (Exception e)
            {
                return exceptionStringToReturn;
            }
        }

        protected static string GetQTIASettingXmlFileFullPath(string DataFolderFullPath)
        {
            try
            {
                // This is the data folder joined with the QTIA setting XML setting.
                return Path.Combine(DataFolderFullPath, Settings.Default.QTIASettingXmlFilePath);
            }
            catch (Exception e)
            {
                return exceptionStringToReturn;
            }
        }

        protected static string GetScopeXmlFileFullPath(string DataFolderFullPath)
        {
            try
            {
                // This is the data folder joined with the scope XML setting.
                return Path.Combine(DataFolderFullPath, Settings.Default.ScopeXmlFilePath);
            }
            catch (Exception e)
            {
                return exceptionStringToReturn;
            }
        }

        protected static string GetSimulationBackupDataFolderFullPath(string DataFolderFullPath)
        {
            try
            {
                // Returns the simulation backup folder under the data folder. It is the base for
                // the simulation memory file.
                return Path.Combine(DataFolderFullPath, Settings.Default.SimulationBackupDataFolderName);
            }
            catch (Exception e)
            {
                return exceptionStringToReturn;
            }
        }

        protected static string GetSimulationMemFileFullPath(string SimulationBackupDataFolderFullPath)
        {
            try
            {
                // This is the simulation backup folder joined with the memory file name setting.
                return Path.Combine(SimulationBackupDataFolderFullPath, Settings.Default.SimulationMemFileName);
            }
            catch (Exception e)
            {
                return exceptionStringToReturn;
            }
        }

        protected static string GetNavigationPaneDataFolderFullPath(string DataFolderFullPath)
        {
            try
            {
                // Returns the navigation pane folder under the data folder. The product info XML
                // file sits inside it.
                return Path.Combine(DataFolderFullPath, Settings.Default.NavigationPaneDataFolderName);
            }
            catch (Exception e)
            {
                return exceptionStringToReturn;
            }
        }

        protected static string GetProductInfoXmlFileFullPath(string NavigationPaneDataFolderFullPath)
        {
            try
            {
                // This is the navigation pane folder joined with the product info XML setting.
                return Path.Combine(NavigationPaneDataFolderFullPath, Settings.Default.ProductInfoXmlFileName);
            }
            catch (Exception e)
            {
                return exceptionStringToReturn;
            }
        }

        protected static string GetConfigUIDataFolderFullPath(string DataFolderFullPath)
        {
            try
            {
                // Returns the config UI folder under the data folder. It is the base for the
                // layout subfolder.
                return Path.Combine(DataFolderFullPath, Settings.Default.ConfigUIDataFolderName);
            }
            catch (Exception e)
            {
                return exceptionStringToReturn;
            }
        }

        protected static string GetConfigUILayoutDataFolderFullPath(string ConfigUIDataFolderFullPath)
        {
            try
            {
                // The layout folder is nested one level inside the config UI folder.
                return Path.Combine(ConfigUIDataFolderFullPath, Settings.Default.ConfigUILayoutDataFolderName);
            }
            catch (Exception e)
            {
                return exceptionStringToReturn;
            }
        }

        protected static string GetParallelProductTuningDataFolderFullPath(string DataFolderFullPath)
        {
            try
            {
                // Returns the parallel product tuning folder under the data folder. Both tuning
                // file builders take this result.
                return Path.Combine(DataFolderFullPath, Settings.Default.ParallelProductTuningDataFolderName);
            }
            catch (Exception e)
            {
                return exceptionStringToReturn;
            }
        }

        protected static string GetProductTuningXmlFileFullPath(string ParallelProductTuningDataFolderFullPath)
        {
            try
            {
                // This is the tuning folder joined with the tuning XML setting.
                return Path.Combine(ParallelProductTuningDataFolderFullPath, Settings.Default.ProductTuningXmlFileName);
            }
            catch (Exception e)
            {
                return exceptionStringToReturn;
            }
        }

        protected static string GetProductTuningIniFileFullPath(string ParallelProductTuningDataFolderFullPath)
        {
            try
            {
                // This is the tuning folder joined with the tuning ini setting, alongside the
                // tuning XML file.
                return Path.Combine(ParallelProductTuningDataFolderFullPath, Settings.Default.ProductTuningIniFileName);
            }
            catch (Exception e)
            {
                return exceptionStringToReturn;
            }
        }

        protected static string GetStreamsExeFileFullPath(string MiscExeFolderFullPath)
        {
            try
            {
                // Expects the misc folder from GetMiscExeFolderFullPath, which sits under the
                // parent folder, not under the data folder.
                return Path.Combine(MiscExeFolderFullPath, Settings.Default.StreamsExeFileName);
            }
            catch (Exception e)
            {
                return exceptionStringToReturn;
            }
        }

        protected static string GetStreamsExeRunCompletedFileFullPath(string LogFolderFullPath)
        {
            try
            {
                // This file is placed in the log folder, not the misc folder that holds the
                // streams executable. Its caller therefore passes the log path.
                return Path.Combine(LogFolderFullPath, Settings.Default.StreamsExeRunCompletedFileName);
            }
            catch (Exception e)
            {
                return exceptionStringToReturn;
            }
        }

        protected static string GetGUIUpdateToolFileFullPath(string MiscExeFolderFullPath)
        {
            try
            {
                // This is the misc folder joined with the GUI update tool setting.
                return Path.Combine(MiscExeFolderFullPath, Settings.Default.GUIUpdateToolFileName);
            }
            catch (Exception e)
            {
                return exceptionStringToReturn;
            }
        }

        protected static string GetCalcExeFileFullPath(string MiscExeFolderFullPath)
        {
            try
            {
                // This is the misc folder joined with the calculator executable setting.
                return Path.Combine(MiscExeFolderFullPath, Settings.Default.CalcExeFileName);
            }
            catch (Exception e)
            {
                return exceptionStringToReturn;
            }
        }

        protected static string GetMemMapViewerExeFileFullPath(string MiscExeFolderFullPath)
        {
            try
            {
                // This is the misc folder joined with the memory map viewer executable setting.
                return Path.Combine(MiscExeFolderFullPath, Settings.Default.MemMapViewerExeFileName);
            }
            catch (Exception e)
            {
                return exceptionStringToReturn;
            }
        }

        protected static string GetTopazEEPROMVerifyBatFileFullPath(string DataFolderFullPath)
        {
            try
            {
                // This batch file is joined under the product data folder, not the misc executable
                // folder.
                return Path.Combine(DataFolderFullPath, Settings.Default.TopazEEPROMVerifyBatFilePath);
            }
            catch (Exception e)
            {
                return exceptionStringToReturn;
            }
        }

        protected static string GetTxCalibrationDataFolderFullPath(string DataFolderFullPath)
        {
            try
            {
                // Returns the Tx calibration folder under the data folder. The import XML and
                // calibration XML builders both use it.
                return Path.Combine(DataFolderFullPath, Settings.Default.TxCalibrationDataFolderName);
            }
            catch (Exception e)
            {
                return exceptionStringToReturn;
            }
        }

        protected static string GetImportXmlFileFullPath(string TxCalibrationDataFolderFullPath)
        {
            try
            {
                // The import XML sits inside the Tx calibration folder, not the log folder used by
                // the import text log.
                return Path.Combine(TxCalibrationDataFolderFullPath, Settings.Default.ImportXmlFileName);
            }
            catch (Exception e)
            {
                return exceptionStringToReturn;
            }
        }

        protected static string GetTxCalibrationXmlFileFullPath(string TxCalibrationDataFolderFullPath)
        {
            try
            {
                // This is the Tx calibration folder joined with the calibration XML setting.
                return Path.Combine(TxCalibrationDataFolderFullPath, Settings.Default.TxCalibrationXmlFileName);
            }
            catch (Exception e)
            {
                return exceptionStringToReturn;
            }
        }

        protected static string GetUpdateRecordCSVFileFullPath(string DataFolderFullPath)
        {
            try
            {
                // This is the data folder joined with the update record CSV setting. It is the
                // last data-folder path built here.
                return Path.Combine(DataFolderFullPath, Settings.Default.UpdateRecordCSVFilePath);
            }
            catch (Exception e)
            {
                return exceptionStringToReturn;
            }
        }
    }
}
