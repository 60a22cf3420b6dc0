namespace Utility
{
    using System;
    using System.ComponentModel;
    using System.IO;
    using System.Windows.Forms;

    /// <summary>
    /// Holds the full paths of the folders and files used by the application.
    /// </summary>
    public sealed class GlobalPaths : PathGenerator
    {
        // Used to determine static constructor execution
        public static bool StaticConstructorExecuted = false;

        #region Declare constants

        // Files relating to the project
        public static readonly string AppStartupFullPath;
        /// <summary>
        /// This is the parent of the startup folder. The data folder is built from it, not from the
        /// startup folder itself. Static readonly fields can only be assigned in the static
        /// constructor, and each is set there in order from fields set before it. A path must
        /// therefore be assigned after every field its builder reads, or it will be built from
        /// null.
        /// </summary>
        public static readonly string AppStartupParentFullPath;
        public static readonly string DataFolderName;
        /// <summary>
        /// This is built from the startup parent path, the data folder name and the product name.
        /// Most folder and file paths below depend on it, so it must be assigned before the
        /// existence check and before them.
        /// </summary>
        public static readonly string DataFolderFullPath;
        /// <summary>
        /// This is based on the startup folder, not the data folder. The helper program paths below
        /// depend on it.
        /// </summary>
        public static readonly string MiscExeFolderFullPath;
        public static readonly string LogFolderName;
        /// <summary>
        /// This is based on the startup folder, not the data folder, so logs do not live with the
        /// data files. The edriver comm log, import and export logs and the streams run-completed
        /// file are all placed under it.
        /// </summary>
        public static readonly string LogFolderFullPath;
        public static readonly string MSAFolderName;
        public static readonly string MSAFolderFullPath;
        public static readonly string MSAIniFileName;
        public static readonly string MSAIniFileFullPath;
        public static readonly string MSAChecksumXmlFileFullPath;
        public static readonly string MSATableDataFolderFullPath;
        /// <summary>
        /// This is built without any folder argument, so it does not follow the data folder.
        /// </summary>
        public static readonly string NaviIniFilePath;
        public static readonly string ProductName;
        public static readonly string UnitTestFolderName;
        public static readonly string EdriverConfigFileName;
        /// <summary>
        /// Only the file name is passed in, so this path does not depend on the data folder or the
        /// startup folder.
        /// </summary>
        public static readonly string EdriverConfigFileFullPath;
        public static readonly string EdriverUserFileName;
        /// <summary>
        /// Like the config file, this is built from the file name alone.
        /// </summary>
        public static readonly string EdriverUserFileFullPath;
        public static readonly string ADCXmlFileName;
        public static readonly string ADCDataFolderName;
        public static readonly string ADCDataFolderFullPath;
        /// <summary>
        /// This sits inside the ADC data folder, so it must be assigned after
        /// ADCDataFolderFullPath.
        /// </summary>
        public static readonly string ADCXmlFileFullPath;
        public static readonly string ADCIniFileName;
        public static readonly string ADCIniFileFullPath;
        public static readonly string TxAlignmentXmlFileName;
        public static readonly string TxAlignmentXmlFileFullPath;
        public static readonly string RxAlignmentXmlFileName;
        public static readonly string RxAlignmentXmlFileFullPath;
        public static readonly string AlignmentFolderName;
        public static readonly string AlignmentFolderFullPath;
        public static readonly string TxAlignmentFolderName;
        public static readonly string TxAlignmentFolderFullPath;
        public static readonly string RxAlignmentFolderName;
        public static readonly string RxAlignmentFolderFullPath;
        public static readonly string AuthenticationDataFolderName;
        public static readonly string AuthenticationDataFolderFullPath;
        public static readonly string AuthenticationIniFileName;
        public static readonly string AuthenticationIniFileFullPath;
        public static readonly string BRCMDataFolderName;
        public static readonly string BRCMDataFolderFullPath;
        public static readonly string BRCM84790ROMFileName;
        /// <summary>
        /// This depends on the BRCM data folder path and on the ROM file name, and both must be
        /// assigned first.
        /// </summary>
        public static readonly string BRCM84790ROMFileFullPath;
        public static readonly string ClockRoutingDataFolderName;
        public static readonly string ClockRoutingDataFolderFullPath;
        public static readonly string ClockRoutingXmlFileName;
        public static readonly string ClockRoutingXmlFileFullPath;
        public static readonly string EdriverCommLogFileName;
        /// <summary>
        /// This goes under the log folder rather than the clock routing folder it is grouped with
        /// in the constructor.
        /// </summary>
        public static readonly string EdriverCommLogFileFullPath;
        public static readonly string GUIUpdateFolderName;
        public static readonly string GUIUpdateFolderFullPath;
        public static readonly string LibFolderName;
        /// <summary>
        /// Like the log folder, this is based on the startup folder rather than the data folder.
        /// </summary>
        public static readonly string LibFolderFullPath;
        public static readonly string MainFormDataFolderName;
        public static readonly string MainFormDataFolderFullPath;
        public static readonly string MainFormIniFileName;
        public static readonly string MainFormIniFileFullPath;
        public static readonly string FormatLibraryDataFolderName;
        public static readonly string FormatLibraryDataFolderFullPath;
        public static readonly string CustomizeFormulaXmlFileName;
        public static readonly string CustomizeFormulaXmlFileFullPath;
        public static readonly string DACDataFolderName;
        public static readonly string DACDataFolderFullPath;
        public static readonly string DACDataXmlFileName;
        public static readonly string DACDataXmlFileFullPath;
        public static readonly string DACDataIniFileName;
        public static readonly string DACDataIniFileFullPath;
        public static readonly string DeviceXmlFileFullPath;
        public static readonly string DeviceIniFileFullPath;
        public static readonly string SWireDeviceXmlFileFullPath;
        public static readonly string SWireDeviceIniFileFullPath;
        public static readonly string SWireCRCXmlFileFullPath;
        public static readonly string OOBCounterCsvFileFullPath;
        public static readonly string OOBCounterInfoXmlFileFullPath;
        public static readonly string OOBCounterModDomXmlFileFullPath;
        public static readonly string OOBCounterLaneDomXmlFileFullPath;
        public static readonly string OOBCounterLogFileFullPath;
        public static readonly string OOBCounterCfgtxtFileFullPath;
        public static readonly string EQMEyeContourXmlFileFullPath;
        public static readonly string EQMSimpleXmlFileFullPath;
        public static readonly string ErrorLogXmlFileFullPath;
        public static readonly string FCCTableDataFolderName;
        public static readonly string FCCTableDataFolderFullPath;
        public static readonly string FCCTableXmlFileFullPath;
        public static readonly string FCCInfoXmlFileFullPath;
        /// <summary>
        /// This is computed from the data folder only. It is set separately from
        /// GUIUpdateFolderFullPath, which is built from GUIUpdateFolderName.
        /// </summary>
        public static readonly string GUIUpdateDataFolderFullPath;
        public static readonly string GUIUpdateIniFileFullPath;
        public static readonly string FrontPageXmlFileFullPath;
        public static readonly string HCIUtilityIniFileFullPath;
        /// <summary>
        /// This goes under the log folder.
        /// </summary>
        public static readonly string ImportLogTxtFileFullPath;
        /// <summary>
        /// This goes under the log folder.
        /// </summary>
        public static readonly string ExportLogTxtFileFullPath;
        public static readonly string InternalTableDataFolderFullPath;
        public static readonly string InternalConfigIniFileFullPath;
        public static readonly string InternalTableXmlFileFullPath;
        public static readonly string InternalTableIniFileFullPath;
        public static readonly string InternalTableInfoXmlFileFullPath;
        public static readonly string InternalTableBootLoaderXmlFileFullPath;
        public static readonly string MapDefFilesDataFolderFullPath;
        public static readonly string ModuleSetupDataFolderFullPath;
        /// <summary>
        /// This is nested in the module setup data folder, which must be assigned first.
        /// </summary>
        public static readonly string TxtMemMapFolderFullPath;
        /// <summary>
        /// This is nested in the module setup data folder, which must be assigned first.
        /// </summary>
        public static readonly string CSVSetupFolderFullPath;
        public static readonly string ModuleSetupIniFileFullPath;
        public static readonly string ModuleSetupFilePathFullPath;
        public static readonly string ModuleTempVoltDisplayXmlFileFullPath;
        public static readonly string ParallelADCXmlFileFullPath;
        public static readonly string ParallelDACXmlFileFullPath;
        public static readonly string ParallelDeviceDataFolderFullPath;
        public static readonly string ParallelDeviceXmlFileFullPath;
        public static readonly string PIControlXmlFileFullPath;
        public static readonly string PRBSBERTXmlFileFullPath;
        public static readonly string PRBSParallelXmlFileFullPath;
        public static readonly string QTIASettingXmlFileFullPath;
        public static readonly string ScopeXmlFileFullPath;
        public static readonly string SimulationBackupDataFolderFullPath;
        /// <summary>
        /// This is nested in the simulation backup folder.
        /// </summary>
        public static readonly string SimulationMemFileFullPath;
        public static readonly string NavigationPaneDataFolderFullPath;
        public static readonly string ProductInfoXmlFileFullPath;
        public static readonly string ConfigUIDataFolderFullPath;
        /// <summary>
        /// This is nested in the config UI data folder.
        /// </summary>
        public static readonly string ConfigUILayoutDataFolderFullPath;
        public static readonly string ParallelProductTuningDataFolderFullPath;
        public static readonly string ProductTuningXmlFileFullPath;
        public static readonly string ProductTuningIniFileFullPath;
        /// <summary>
        /// This goes under the misc exe folder, as do the GUI update tool, calc and mem map viewer
        /// paths.
        /// </summary>
        public static readonly string StreamsExeFileFullPath;
        /// <summary>
        /// This goes under the log folder, even though the program it relates to lives in the misc
        /// exe folder.
        /// </summary>
        public static readonly string StreamsExeRunCompletedFileFullPath;
        public static readonly string GUIUpdateToolFileFullPath;
        public static readonly string CalcExeFileFullPath;
        public static readonly string MemMapViewerExeFileFullPath;
        /// <summary>
        /// This goes under the data folder, not the misc exe folder like the other helper programs.
        /// </summary>
        public static readonly string TopazEEPROMVerifyBatFileFullPath;
        public static readonly string TxCalibrationDataFolderFullPath;
        /// <summary>
        /// This is nested in the tx calibration data folder.
        /// </summary>
        public static readonly string TxCalibrationImportXmlFileFullPath;
        public static readonly string TxCalibrationXmlFileFullPath;
        public static readonly string UpdateRecordCSVFileFullPath;
        #endregion Declare constants

        /// <summary>
        /// Execute the static constructor explicitly
        /// </summary>
        public static void ExecuteStaticConstructor()
        {
            // Set indicator to true
            StaticConstructorExecuted = true;
        }

        /// <summary>
        /// This static constructor will run once per 
        /// instance of the program, and it initializes
        /// the static readonly fields.
        /// </summary>
        static GlobalPaths()
        {
            // Initialize to False
            StaticConstructorExecuted = false;

            // Generate the app startup path
            AppStartupFullPath = GetAppExeStartupFullPath();
            // Access the parent path
            AppStartupParentFullPath = GetAppExeParentPath();

            // Generate the data folder name
            DataFolderName = GetDataFolderName();
            // Generate the product name
            ProductName = GetProductName();
            // Generate the application data folder
            DataFolderFullPath = GetDataFolderFullPath(AppStartupParentFullPath, DataFolderName, ProductName);
            // Generate a filepath to the misc utility folder
            MiscExeFolderFullPath = GetMiscExeFolderFullPath(AppStartupFullPath);

            // If we are not in design time and the folder doesn't exist
            if (LicenseManager.UsageMode != LicenseUsageMode.Designtime)
            {
                // Check for the data folder existing
                if (Directory.Exists(DataFolderFullPath) == false)
                {
                    // Error message
                    const MessageBoxButtons Buttons = MessageBoxButtons.OKCancel;
                    // The full path goes into the message so the user can see exactly where the
                    // folder was expected. It is built from the install location and product name,
                    // not from any setting the user can see.
                    string message = string.Format(
                        "The data folder at {0} was not found, please verify and restart the application.",
                         DataFolderFullPath);
                    // With no format arguments, string.Format just returns the text unchanged.
                    string title = string.Format("Load Error");
                    
                    // Display an error message
                    DialogResult result = MessageBox.Show(message, title, Buttons);
                    // Only OK quits. Cancel lets start-up go on without the data folder. The paths
                    // below are plain strings and are still built, but any later read of a file
                    // under the data folder will find nothing there.
                    if (result == DialogResult.OK)
                    {
                        // This is true only when the calling thread is already running a Windows
                        // Forms message loop. That tells us which of the two exit routes can
                        // actually stop the program from here.
                        if (Application.MessageLoop)
                        {
                            // Application.Exit only asks the running message loop to close its
                            // forms and then returns. This constructor keeps running and still
                            // assigns every path below, so code that runs during shutdown may see
                            // all fields filled even though the data folder is missing.
                            Application.Exit();
                        }
                        else
                        {
                            // With no message loop running yet, Application.Exit would have
                            // nothing to shut down and this constructor would carry on.
                            // Environment.Exit ends the process here with exit code 1, so the rest
                            // of the fields are never filled.
                            Environment.Exit(1);
                        }
                    }
                }
            }

            // Generate the log folder name
            LogFolderName = GetLogFolderName();
            // Generate a filepath to the log folder
            LogFolderFullPath = GetLogFolderFullPath(AppStartupFullPath, LogFolderName);

            // Generate a filepath to the navi ini file path
            NaviIniFilePath = GetNaviFilePath();

            // Generate the msa folder name
            MSAFolderName = GetMSAFolderName();
            // Generate a filepath to the msa folder
            MSAFolderFullPath = GetMSAFolderFullPath(DataFolderFullPath, MSAFolderName);
            // Generate the msa Ini file name
            MSAIniFileName = GetMSAIniFileName();
            // Generate the msa ini file path
            MSAIniFileFullPath = GetMSAIniFileFullPath(MSAFolderFullPath, MSAIniFileName);
            // Generate the msa checksum xml file path
            MSAChecksumXmlFileFullPath = GetMSAChecksumXmlFileFullPath(MSAFolderFullPath);
            // Generate a filepath to the msa table data folder
            MSATableDataFolderFullPath = GetMSATableDataFolderFullPath(DataFolderFullPath);
            
            // Generate the unit test folder name
            UnitTestFolderName = GetUnitTestFolderName();
            // Generate the edriver config file name
            EdriverConfigFileName = GetEdriverConfigFileName();
            // Generate a filepath to the edriver config file
            EdriverConfigFileFullPath = GetEdriverConfigFileFullPath(EdriverConfigFileName);
            // Generate the edriver user file name
            EdriverUserFileName = GetEdriverUserFileName();
            // Generate a filepath to the edriver user file
            EdriverUserFileFullPath = GetEdriverUserFileFullPath(EdriverUserFileName);

            // Generate the ADC XML file name
            ADCXmlFileName = GetADCXmlFileName();
            // Generate the ADC data folder name
            ADCDataFolderName = GetADCDataFolderName();
            // Generate a filepath to the ADC data folder
            ADCDataFolderFullPath = GetADCDataFolderFullPath(DataFolderFullPath, ADCDataFolderName);
            // Generate a filepath to the data situated within the ADC folder
            ADCXmlFileFullPath = GetADCDataFileFullPath(ADCDataFolderFullPath, ADCXmlFileName);
            // Generate the ADC ini file name
            ADCIniFileName = GetADCIniFileName();
            // Generate a filepath to the ADC Ini file
            ADCIniFileFullPath = GetADCIniFileFullPath(ADCDataFolderFullPath, ADCIniFileName);

            // Generate the alignment folder name
            AlignmentFolderName = GetAlignmentFolderName();
            // Generate a filepath to the alignment folder
            AlignmentFolderFullPath = GetAlignmentFolderFullPath(DataFolderFullPath, AlignmentFolderName);
            // Generate the Tx alignment folder name
            TxAlignmentFolderName = GetTxAlignmentFolderName();
            // Generate a filepath to the Tx alignment folder
            TxAlignmentFolderFullPath = GetTxAlignmentFolderFullPath(AlignmentFolderFullPath, TxAlignmentFolderName);
            // Generate the Tx alignment xml file name
            TxAlignmentXmlFileName = GetTxAlignmentXmlFileName();
            // Generate a filepath to the Tx alignment xml file
            TxAlignmentXmlFileFullPath = GetTxAlignmentXmlFileFullPath(TxAlignmentFolderFullPath, TxAlignmentXmlFileName);
            // Generate the Rx alignment folder name
            RxAlignmentFolderName = GetRxAlignmentFolderName();
            // Generate a filepath to the Rx alignment folder
            RxAlignmentFolderFullPath = GetRxAlignmentFolderFullPath(AlignmentFolderFullPath, RxAlignmentFolderName);
            // Generate the Rx alignment xml file name
            RxAlignmentXmlFileName = GetRxAlignmentXmlFileName();
            // Generate a filepath to the Rx alignment xml file
            RxAlignmentXmlFileFullPath = GetRxAlignmentXmlFileFullPath(RxAlignmentFolderFullPath, RxAlignmentXmlFileName);

            // Generate the authentication data folder name
            AuthenticationDataFolderName = GetAuthenticationDataFolderName();
            // Generate a filepath to the authentication data folder
            AuthenticationDataFolderFullPath = GetAuthenticationDataFolderFullPath(DataFolderFullPath, AuthenticationDataFolderName);
            // Generate the authentication ini file name
            AuthenticationIniFileName = GetAuthenticationIniFileName();
            // Generate a filepath to the authentication ini file
            AuthenticationIniFileFullPath = GetAuthenticationIniFileFullPath(AuthenticationDataFolderFullPath, AuthenticationIniFileName);
            
            // Generate the BRCM data folder name
            BRCMDataFolderName = GetBRCMDataFolderName();
            // Generate a filepath to the BRCM data folder
            BRCMDataFolderFullPath = GetBRCMDataFolderFullPath(DataFolderFullPath, BRCMDataFolderName);
            // Generate the BRCM84790ROM file name
            BRCM84790ROMFileName = GetBRCM84790ROMFileName();
            // Generate a filepath to the BRCM 84790 ROM file
            BRCM84790ROMFileFullPath = GetBRCM84790ROMFileFullPath(BRCMDataFolderFullPath, BRCM84790ROMFileName);
            
            // Generate the clock routing data folder name
            ClockRoutingDataFolderName = GetClockRoutingDataFolderName();
            // Generate a filepath to the Clock Routing Data Folder
            ClockRoutingDataFolderFullPath = GetClockRoutingDataFolderFullPath(DataFolderFullPath, ClockRoutingDataFolderName);
            // Generate the clock routing xml filename
            ClockRoutingXmlFileName = GetClockRoutingXmlFileName();
            // Generate a filepath to the clock routing xml file
            ClockRoutingXmlFileFullPath = GetClockRoutingXmlFileFullPath(ClockRoutingDataFolderFullPath, ClockRoutingXmlFileName);
            // Generate the edriver comm log file name
            EdriverCommLogFileName = GetEdriverCommLogFileName();
            // Generate a filepath to the edriver comm log file
            EdriverCommLogFileFullPath = GetEdriverCommLogFileFullPath(LogFolderFullPath, EdriverCommLogFileName);

            // Generate the GUI update folder name
            GUIUpdateFolderName = GetGUIUpdateFolderName();
            // Generate a filepath to the GUI update folder
            GUIUpdateFolderFullPath = GetGUIUpdateFolderFullPath(DataFolderFullPath, GUIUpdateFolderName);

            // Generate the lib folder
            LibFolderName = GetLibFolderName();
            // Generate a filepath to the lib folder
            LibFolderFullPath = GetLibFolderFullPath(AppStartupFullPath, LibFolderName);

            // Generate the MainForm folder name
            MainFormDataFolderName = GetMainFormDataFolderName();
            // Generate the path to the main form data folder
            MainFormDataFolderFullPath = GetMainFormDataFolderFullPath(DataFolderFullPath, MainFormDataFolderName);
            // Generate the ini file name
            MainFormIniFileName = GetMainFormIniFileName();
            // Generate the path to the mainform ini file
            MainFormIniFileFullPath = GetMainFormIniFileFullPath(MainFormDataFolderFullPath, MainFormIniFileName);
            
            // Generate the format library data folder name
            FormatLibraryDataFolderName = GetFormatLibraryDataFolderName();
            // Generate the path to the format library data folder
            FormatLibraryDataFolderFullPath = GetFormatLibraryDataFolderFullPath(DataFolderFullPath, FormatLibraryDataFolderName);
            // Generate the name of the customize formula xml file
            CustomizeFormulaXmlFileName = GetCustomizeFormulaXmlFileName();
            // Generate the path to the Customize Formula xml file
            CustomizeFormulaXmlFileFullPath = GetCustomizeFormulaXmlFileFullPath(FormatLibraryDataFolderFullPath, CustomizeFormulaXmlFileName);

            // Generate the DAC data folder name
            DACDataFolderName = GetDACDataFolderName();
            // Generate a filepath to the DAC Data folder
            DACDataFolderFullPath = GetDACDataFolderFullPath(DataFolderFullPath, DACDataFolderName);
            // Generate the DAC data XML file name
            DACDataXmlFileName = GetDACDataXmlFileName();
            // Generate a filepath to the DAC data file
            DACDataXmlFileFullPath = GetDACDataXmlFileFullPath(DACDataFolderFullPath, DACDataXmlFileName);
            // Generate the DAC ini file name
            DACDataIniFileName = GetDACDataIniFileName();
            // Generate a filepath to the DAC ini file
            DACDataIniFileFullPath = GetDACDataIniFileFullPath(DACDataFolderFullPath, DACDataIniFileName);
            
            // Generate a filepath to the device xml file
            DeviceXmlFileFullPath = GetDeviceXmlFileFullPath(DataFolderFullPath);
            // Generate a filepath to the device ini file
            DeviceIniFileFullPath = GetDeviceIniFileFullPath(DataFolderFullPath);

            // Generate a filepath to the SWire device xml file
            SWireDeviceXmlFileFullPath = GetSWireDeviceXmlFileFullPath(DataFolderFullPath);
            // Generate a filepath to the SWire Device ini file
            SWireDeviceIniFileFullPath = GetSWireDeviceIniFileFullPath(DataFolderFullPath);
            // Generate a filepath to the SWire CRC file path
            SWireCRCXmlFileFullPath = GetSWireCRCXmlFileFullPath(DataFolderFullPath);
            
            // Generate a filepath to the OOB Counter csv file
            OOBCounterCsvFileFullPath = GetOOBCounterCsvFileFullPath(DataFolderFullPath);
            // Generate a filepath to the OOB Counter info xml filepath
            OOBCounterInfoXmlFileFullPath = GetOOBCounterInfoXmlFileFullPath(DataFolderFullPath);
            // Generate a filepath to the OOB Counter module domain xml file
            OOBCounterModDomXmlFileFullPath = GetOOBCounterModDomXmlFileFullPath(DataFolderFullPath);
            // Generate a filepath to the OOB Counter lane domain xml file
            OOBCounterLaneDomXmlFileFullPath = GetOOBCounterLaneDomXmlFileFullPath(DataFolderFullPath);
            // Generate a filepath to the OOB Counter log file
            OOBCounterLogFileFullPath = GetOOBCounterLogFileFullPath(DataFolderFullPath);
            // Generate a filepath to the OOB Counter Cfgtxt file
            OOBCounterCfgtxtFileFullPath = GetOOBCounterCfgtxtFileFullPath(DataFolderFullPath);
            
            // Generate a filepath to the EQM Eye Contour xml file
            EQMEyeContourXmlFileFullPath = GetEQMEyeContourXmlFileFullPath(DataFolderFullPath);
            // Generate a filepath to the EQM Simple xml file
            EQMSimpleXmlFileFullPath = GetEQMSimpleXmlFileFullPath(DataFolderFullPath);
            // Generate a filepath to the Error Log xml file
            ErrorLogXmlFileFullPath = GetErrorLogXmlFileFullPath(DataFolderFullPath);

            // Generate the FCC table data folder name
            FCCTableDataFolderName = GetFCCTableDataFolderName();
            // Generate the FCC table data folder path
            FCCTableDataFolderFullPath = GetFCCTableDataFolderFullPath(DataFolderFullPath, FCCTableDataFolderName);
            // Generate the FCC table xml file path
            FCCTableXmlFileFullPath = GetFCCTableXmlFileFullPath(FCCTableDataFolderFullPath);
            // Generate the FCC info xml file path
            FCCInfoXmlFileFullPath = GetFCCInfoXmlFileFullPath(FCCTableDataFolderFullPath);

            // Generate a filepath to the front page xml file
            FrontPageXmlFileFullPath = GetFrontPageXmlFileFullPath(DataFolderFullPath);

            // Generate a filepath to the GUI update data folder
            GUIUpdateDataFolderFullPath = GetGUIUpdateDataFolderFullPath(DataFolderFullPath);
            // Generate a filepath to the GUI update ini file
            GUIUpdateIniFileFullPath = GetGUIUpdateIniFileFullPath(GUIUpdateDataFolderFullPath);
            
            // Generate a filepath to the hci utility ini file
            HCIUtilityIniFileFullPath = GetHCIUtilityIniFileFullPath(DataFolderFullPath);
            
            // Generate a filepath to the import log txt file
            ImportLogTxtFileFullPath = GetImportLogTxtFileFullPath(LogFolderFullPath);

            // Generate a filepath to the export log txt file
            ExportLogTxtFileFullPath = GetExportLogTxtFileFullPath(LogFolderFullPath);
            // Generate a filepath to the internal table data folder
            InternalTableDataFolderFullPath = GetInternalTableDataFolderFullPath(DataFolderFullPath);
            // Generate a filepath to the internal config ini file
            InternalConfigIniFileFullPath = GetInternalConfigIniFileFullPath(InternalTableDataFolderFullPath);
            // Generate a filepath to the internal table xml file
            InternalTableXmlFileFullPath = GetInternalTableXmlFileFullPath(InternalTableDataFolderFullPath);
            // Generate a filepath to the internal table ini file
            InternalTableIniFileFullPath = GetInternalTableIniFileFullPath(InternalTableDataFolderFullPath);
            // Generate a filepath to the internal table info xml file
            InternalTableInfoXmlFileFullPath = GetInternalTableInfoXmlFileFullPath(InternalTableDataFolderFullPath);
            // Generate a filepath to the internal table boot loader xml file
            InternalTableBootLoaderXmlFileFullPath = GetInternalTableBootLoaderXmlFileFullPath(InternalTableDataFolderFullPath);
            // Generate a filepath to the map def files folder
            MapDefFilesDataFolderFullPath = GetMapDefFilesDataFolderFullPath(DataFolderFullPath);
            // Generate a filepath to the module setup data folder
            ModuleSetupDataFolderFullPath = GetModuleSetupDataFolderFullPath(DataFolderFullPath);
            // Generate a filepath to the map folder within ModuleSetup
            TxtMemMapFolderFullPath = GetTxtMemMapFolderFullPath(ModuleSetupDataFolderFullPath);
            // Generate a filepath to the csv setup folder within ModuleSetup
            CSVSetupFolderFullPath = GetCSVSetupFolderFullPath(ModuleSetupDataFolderFullPath);
            // Generate a filepath to the ModuleSetup ini file within Module setup
            ModuleSetupIniFileFullPath = GetModuleSetupIniFileFullPath(ModuleSetupDataFolderFullPath);
            // Generate a filepath to the module temp volt display file
            ModuleTempVoltDisplayXmlFileFullPath = GetModuleTempVoltDisplayXmlFileFullPath(DataFolderFullPath);
            // Generate a filepath to the ADC Parallel program xml file
            ParallelADCXmlFileFullPath = GetParallelADCXmlFileFullPath(DataFolderFullPath);
            // Generate a filepath to the DAC Parallel program xml file
            ParallelDACXmlFileFullPath = GetParallelDACXmlFileFullPath(DataFolderFullPath);
            // Generate a filepath to the parallel device data folder
            ParallelDeviceDataFolderFullPath = GetParallelDeviceDataFolderFullPath(DataFolderFullPath);
            // Generate a filepath to the parallel device xml file
            ParallelDeviceXmlFileFullPath = GetParallelDeviceXmlFileFullPath(ParallelDeviceDataFolderFullPath);
            // Generate a filepath to the PI Control xml file
            PIControlXmlFileFullPath = GetPIControlXmlFileFullPath(DataFolderFullPath);
            // Generate a filepath to the PRBS BERT xml file
            PRBSBERTXmlFileFullPath = GetPRBSBERTXmlFileFullPath(DataFolderFullPath);
            // Generate a filepath to the PRBS Parallel Xml file
            PRBSParallelXmlFileFullPath = GetPRBSParallelXmlFileFullPath(DataFolderFullPath);
            // Generate a filepath to the QTIASetting Xml file
            QTIASettingXmlFileFullPath = GetQTIASettingXmlFileFullPath(DataFolderFullPath);
            // Generate a filepath to the scope xml file
            ScopeXmlFileFullPath = GetScopeXmlFileFullPath(DataFolderFullPath);
            // Generate a filepath to the simulation backup folder
            SimulationBackupDataFolderFullPath = GetSimulationBackupDataFolderFullPath(DataFolderFullPath);
            // Generate a filepath to the simulation mem file
            SimulationMemFileFullPath = GetSimulationMemFileFullPath(SimulationBackupDataFolderFullPath);
            // Generate a filepath to the navigation pane data folder
            NavigationPaneDataFolderFullPath = GetNavigationPaneDataFolderFullPath(DataFolderFullPath);
            // Generate a filepath to the navigation pane product info xml file
            ProductInfoXmlFileFullPath = GetProductInfoXmlFileFullPath(NavigationPaneDataFolderFullPath);
            // Generate a filepath to the Config UI Data Folder
            ConfigUIDataFolderFullPath = GetConfigUIDataFolderFullPath(DataFolderFullPath);
            // Generate a filepath to the Config UI Layout Data folder
            ConfigUILayoutDataFolderFullPath = GetConfigUILayoutDataFolderFullPath(ConfigUIDataFolderFullPath);
            // Generate a filepath to the parallel product tuning data folder
            ParallelProductTuningDataFolderFullPath = GetParallelProductTuningDataFolderFullPath(DataFolderFullPath);
            // Generate a filepath to the product tuning xml file
            ProductTuningXmlFileFullPath = GetProductTuningXmlFileFullPath(ParallelProductTuningDataFolderFullPath);
            // Generate a filepath to the product tuning ini file
            ProductTuningIniFileFullPath = GetProductTuningIniFileFullPath(ParallelProductTuningDataFolderFullPath);
            // Generate the streams exe path
            StreamsExeFileFullPath = GetStreamsExeFileFullPath(MiscExeFolderFullPath);
            // Generate a filepath to the streams run completed file
            StreamsExeRunCompletedFileFullPath = GetStreamsExeRunCompletedFileFullPath(LogFolderFullPath);
            // Generate the gui update tool exe path
            GUIUpdateToolFileFullPath = GetGUIUpdateToolFileFullPath(MiscExeFolderFullPath);
            // Generate the calc exe path
            CalcExeFileFullPath = GetCalcExeFileFullPath(MiscExeFolderFullPath);
            // Generate the mem map viewer exe path
            MemMapViewerExeFileFullPath = GetMemMapViewerExeFileFullPath(MiscExeFolderFullPath);
            // Generate the topaz eeprom verify bat path
            TopazEEPROMVerifyBatFileFullPath = GetTopazEEPROMVerifyBatFileFullPath(DataFolderFullPath);
            // Generate the tx calibration data folder path
            TxCalibrationDataFolderFullPath = GetTxCalibrationDataFolderFullPath(DataFolderFullPath);
            // Generate the tx calibration import xml file path
            TxCalibrationImportXmlFileFullPath = GetImportXmlFileFullPath(TxCalibrationDataFolderFullPath);
            // Generate the tx calibration xml file path
            TxCalibrationXmlFileFullPath = GetTxCalibrationXmlFileFullPath(TxCalibrationDataFolderFullPath);
            // Generate the update record csv file path
            UpdateRecordCSVFileFullPath = GetUpdateRecordCSVFileFullPath(DataFolderFullPath);
        }
    }
}
