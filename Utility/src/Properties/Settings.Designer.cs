namespace Utility.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "10.0.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Log")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string LogFolderName {
            get {
                return ((string)(this["LogFolderName"]));
            }
            set {
                this["LogFolderName"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Navigation_Pane\\Navi.ini")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string NaviIniFilePath {
            get {
                return ((string)(this["NaviIniFilePath"]));
            }
            set {
                this["NaviIniFilePath"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("MSA")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string MSAFolderName {
            get {
                return ((string)(this["MSAFolderName"]));
            }
            set {
                this["MSAFolderName"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("MSA.ini")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string MSAIniFileName {
            get {
                return ((string)(this["MSAIniFileName"]));
            }
            set {
                this["MSAIniFileName"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Checksum.xml")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string MSAChecksumFileName {
            get {
                return ((string)(this["MSAChecksumFileName"]));
            }
            set {
                this["MSAChecksumFileName"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("MSA_Table")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string MSATableFolderName {
            get {
                return ((string)(this["MSATableFolderName"]));
            }
            set {
                this["MSATableFolderName"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Unit Test")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string UnitTestFolderName {
            get {
                return ((string)(this["UnitTestFolderName"]));
            }
            set {
                this["UnitTestFolderName"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("edriver_config.ini")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string EdriverConfigIniFileName {
            get {
                return ((string)(this["EdriverConfigIniFileName"]));
            }
            set {
                this["EdriverConfigIniFileName"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("edriver_user.ini")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string EdriverUserIniFileName {
            get {
                return ((string)(this["EdriverUserIniFileName"]));
            }
            set {
                this["EdriverUserIniFileName"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("BOA")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string ProductName {
            get {
                return ((string)(this["ProductName"]));
            }
            set {
                this["ProductName"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Data")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string DataFolderName {
            get {
                return ((string)(this["DataFolderName"]));
            }
            set {
                this["DataFolderName"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("ADC.xml")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string ADCXmlFileName {
            get {
                return ((string)(this["ADCXmlFileName"]));
            }
            set {
                this["ADCXmlFileName"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("ADC")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string ADCFolderName {
            get {
                return ((string)(this["ADCFolderName"]));
            }
            set {
                this["ADCFolderName"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("ADC.ini")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string ADCIniFileName {
            get {
                return ((string)(this["ADCIniFileName"]));
            }
            set {
                this["ADCIniFileName"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Alignment")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string AlignmentFolderName {
            get {
                return ((string)(this["AlignmentFolderName"]));
            }
            set {
                this["AlignmentFolderName"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("TX_Alignment.xml")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string TxAlignmentXmlFileName {
            get {
                return ((string)(this["TxAlignmentXmlFileName"]));
            }
            set {
                this["TxAlignmentXmlFileName"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("TX_Alignment")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string TxAlignmentFolderName {
            get {
                return ((string)(this["TxAlignmentFolderName"]));
            }
            set {
                this["TxAlignmentFolderName"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("RX_Alignment.xml")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string RxAlignmentXmlFileName {
            get {
                return ((string)(this["RxAlignmentXmlFileName"]));
            }
            set {
                this["RxAlignmentXmlFileName"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("RX_Alignment")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string RxAlignmentFolderName {
            get {
                return ((string)(this["RxAlignmentFolderName"]));
            }
            set {
                this["RxAlignmentFolderName"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Authentication")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string AuthenticationDataFolderName {
            get {
                return ((string)(this["AuthenticationDataFolderName"]));
            }
            set {
                this["AuthenticationDataFolderName"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Authent_Setting.ini")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string AuthenticationIniFileName {
            get {
                return ((string)(this["AuthenticationIniFileName"]));
            }
            set {
                this["AuthenticationIniFileName"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("BRCM")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string BRCMDataFolderName {
            get {
                return ((string)(this["BRCMDataFolderName"]));
            }
            set {
                this["BRCMDataFolderName"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("BCM84790_93_D00A.rom")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string BRCM84790ROMFileName {
            get {
                return ((string)(this["BRCM84790ROMFileName"]));
            }
            set {
                this["BRCM84790ROMFileName"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Clock_routing")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string ClockRoutingDataFolderName {
            get {
                return ((string)(this["ClockRoutingDataFolderName"]));
            }
            set {
                this["ClockRoutingDataFolderName"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Clock_routing.xml")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string ClockRoutingXmlFileName {
            get {
                return ((string)(this["ClockRoutingXmlFileName"]));
            }
            set {
                this["ClockRoutingXmlFileName"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("log_edriver_communication.csv")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string GetEdriverCommLogFileName {
            get {
                return ((string)(this["GetEdriverCommLogFileName"]));
            }
            set {
                this["GetEdriverCommLogFileName"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("GUI_Update")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string GUIUpdateFolderName {
            get {
                return ((string)(this["GUIUpdateFolderName"]));
            }
            set {
                this["GUIUpdateFolderName"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Lib")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string LibFolderName {
            get {
                return ((string)(this["LibFolderName"]));
            }
            set {
                this["LibFolderName"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("MainForm")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string MainFormDataFolderName {
            get {
                return ((string)(this["MainFormDataFolderName"]));
            }
            set {
                this["MainFormDataFolderName"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("MainForm.ini")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string GetMainFormIniFileName {
            get {
                return ((string)(this["GetMainFormIniFileName"]));
            }
            set {
                this["GetMainFormIniFileName"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Format_Library")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string FormatLibraryDataFolderName {
            get {
                return ((string)(this["FormatLibraryDataFolderName"]));
            }
            set {
                this["FormatLibraryDataFolderName"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Customize_Formula.xml")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string CustomizeFormulaXmlFileName {
            get {
                return ((string)(this["CustomizeFormulaXmlFileName"]));
            }
            set {
                this["CustomizeFormulaXmlFileName"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("DAC")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string DACDataFolderName {
            get {
                return ((string)(this["DACDataFolderName"]));
            }
            set {
                this["DACDataFolderName"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("DAC.xml")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string DACDataXmlFileName {
            get {
                return ((string)(this["DACDataXmlFileName"]));
            }
            set {
                this["DACDataXmlFileName"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("DAC.ini")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string DACDataIniFileName {
            get {
                return ((string)(this["DACDataIniFileName"]));
            }
            set {
                this["DACDataIniFileName"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Device\\Device.xml")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string DeviceXmlFilePath {
            get {
                return ((string)(this["DeviceXmlFilePath"]));
            }
            set {
                this["DeviceXmlFilePath"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Device\\Device.ini")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string DeviceIniFilePath {
            get {
                return ((string)(this["DeviceIniFilePath"]));
            }
            set {
                this["DeviceIniFilePath"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("EQM_Eye_Contour\\EQM_Eye_Contour.xml")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string EQMEyeContourXmlFilePath {
            get {
                return ((string)(this["EQMEyeContourXmlFilePath"]));
            }
            set {
                this["EQMEyeContourXmlFilePath"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("EQM_Simple\\EQM_Simple.xml")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string EQMSimpleXmlFilePath {
            get {
                return ((string)(this["EQMSimpleXmlFilePath"]));
            }
            set {
                this["EQMSimpleXmlFilePath"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Error_Log\\Error_Log.xml")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string ErrorLogXmlFilePath {
            get {
                return ((string)(this["ErrorLogXmlFilePath"]));
            }
            set {
                this["ErrorLogXmlFilePath"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("FCC_Table")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string FCCTableDataFolderName {
            get {
                return ((string)(this["FCCTableDataFolderName"]));
            }
            set {
                this["FCCTableDataFolderName"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("FCC_Table.xml")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string FCCTableXmlFilePath {
            get {
                return ((string)(this["FCCTableXmlFilePath"]));
            }
            set {
                this["FCCTableXmlFilePath"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("FCC_Info.xml")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string FCCInfoXmlFilePath {
            get {
                return ((string)(this["FCCInfoXmlFilePath"]));
            }
            set {
                this["FCCInfoXmlFilePath"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Front_Page\\Front_Page.xml")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string FrontPageXmlFilePath {
            get {
                return ((string)(this["FrontPageXmlFilePath"]));
            }
            set {
                this["FrontPageXmlFilePath"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("GUI_Update.ini")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string GUIUpdateIniFileName {
            get {
                return ((string)(this["GUIUpdateIniFileName"]));
            }
            set {
                this["GUIUpdateIniFileName"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("HCI_Utility\\HCI_Utility.ini")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string HCIUtilityIniFilePath {
            get {
                return ((string)(this["HCIUtilityIniFilePath"]));
            }
            set {
                this["HCIUtilityIniFilePath"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("import_log.txt")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string ImportLogTxtFileName {
            get {
                return ((string)(this["ImportLogTxtFileName"]));
            }
            set {
                this["ImportLogTxtFileName"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("export_log.txt")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string ExportLogTxtFileName {
            get {
                return ((string)(this["ExportLogTxtFileName"]));
            }
            set {
                this["ExportLogTxtFileName"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Internal_Table")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string InternalTableDataFolderName {
            get {
                return ((string)(this["InternalTableDataFolderName"]));
            }
            set {
                this["InternalTableDataFolderName"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Internal_Config.ini")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string InternalConfigIniFileName {
            get {
                return ((string)(this["InternalConfigIniFileName"]));
            }
            set {
                this["InternalConfigIniFileName"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Internal_Table.xml")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string InternalTableXmlFileName {
            get {
                return ((string)(this["InternalTableXmlFileName"]));
            }
            set {
                this["InternalTableXmlFileName"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Internal_Table.ini")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string InternalTableIniFileName {
            get {
                return ((string)(this["InternalTableIniFileName"]));
            }
            set {
                this["InternalTableIniFileName"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Internal_Info.xml")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string InternalTableInfoXmlFileName {
            get {
                return ((string)(this["InternalTableInfoXmlFileName"]));
            }
            set {
                this["InternalTableInfoXmlFileName"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("BootLoader.xml")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string InternalTableBootLoaderXmlFileName {
            get {
                return ((string)(this["InternalTableBootLoaderXmlFileName"]));
            }
            set {
                this["InternalTableBootLoaderXmlFileName"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("MapDefFiles")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string MapDefFilesDataFolderName {
            get {
                return ((string)(this["MapDefFilesDataFolderName"]));
            }
            set {
                this["MapDefFilesDataFolderName"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Module_Setup")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string ModuleSetupDataFolderName {
            get {
                return ((string)(this["ModuleSetupDataFolderName"]));
            }
            set {
                this["ModuleSetupDataFolderName"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Txt_MemMap")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string TxtMemMapFolderName {
            get {
                return ((string)(this["TxtMemMapFolderName"]));
            }
            set {
                this["TxtMemMapFolderName"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("CSV_Setup")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string CSVSetupFolderName {
            get {
                return ((string)(this["CSVSetupFolderName"]));
            }
            set {
                this["CSVSetupFolderName"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Module_Setup.ini")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string ModuleSetupIniFileName {
            get {
                return ((string)(this["ModuleSetupIniFileName"]));
            }
            set {
                this["ModuleSetupIniFileName"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Module_TempVolt_Display\\Module_TempVolt_Display.xml")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string ModuleTempVoltDisplayXmlFilePath {
            get {
                return ((string)(this["ModuleTempVoltDisplayXmlFilePath"]));
            }
            set {
                this["ModuleTempVoltDisplayXmlFilePath"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Parallel_ADC\\Parallel_ADC.xml")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string ParallelADCXmlFilePath {
            get {
                return ((string)(this["ParallelADCXmlFilePath"]));
            }
            set {
                this["ParallelADCXmlFilePath"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Parallel_DAC\\Parallel_DAC.xml")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string ParallelDACXmlFilePath {
            get {
                return ((string)(this["ParallelDACXmlFilePath"]));
            }
            set {
                this["ParallelDACXmlFilePath"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Parallel_Device")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string ParallelDeviceDataFolderName {
            get {
                return ((string)(this["ParallelDeviceDataFolderName"]));
            }
            set {
                this["ParallelDeviceDataFolderName"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Parallel_Device.xml")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string ParallelDeviceXmlFileName {
            get {
                return ((string)(this["ParallelDeviceXmlFileName"]));
            }
            set {
                this["ParallelDeviceXmlFileName"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("PI_Control\\PI_Control.xml")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string PIControlXmlFilePath {
            get {
                return ((string)(this["PIControlXmlFilePath"]));
            }
            set {
                this["PIControlXmlFilePath"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("PRBS_BERT\\PRBS_BERT.xml")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string PRBSBERTXmlFilePath {
            get {
                return ((string)(this["PRBSBERTXmlFilePath"]));
            }
            set {
                this["PRBSBERTXmlFilePath"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("PRBS_Parallel\\PRBS_Parallel.xml")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string PRBSParallelXmlFilePath {
            get {
                return ((string)(this["PRBSParallelXmlFilePath"]));
            }
            set {
                this["PRBSParallelXmlFilePath"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("QTIA_Setting\\QTIA_Setting.xml")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string QTIASettingXmlFilePath {
            get {
                return ((string)(this["QTIASettingXmlFilePath"]));
            }
            set {
                this["QTIASettingXmlFilePath"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Scope\\Scope.xml")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string ScopeXmlFilePath {
            get {
                return ((string)(this["ScopeXmlFilePath"]));
            }
            set {
                this["ScopeXmlFilePath"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Simulation_Backup")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string SimulationBackupDataFolderName {
            get {
                return ((string)(this["SimulationBackupDataFolderName"]));
            }
            set {
                this["SimulationBackupDataFolderName"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("simulation_mem.ini")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string SimulationMemFileName {
            get {
                return ((string)(this["SimulationMemFileName"]));
            }
            set {
                this["SimulationMemFileName"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Navigation_Pane")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string NavigationPaneDataFolderName {
            get {
                return ((string)(this["NavigationPaneDataFolderName"]));
            }
            set {
                this["NavigationPaneDataFolderName"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Product_Info.xml")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string ProductInfoXmlFileName {
            get {
                return ((string)(this["ProductInfoXmlFileName"]));
            }
            set {
                this["ProductInfoXmlFileName"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Config_UI")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string ConfigUIDataFolderName {
            get {
                return ((string)(this["ConfigUIDataFolderName"]));
            }
            set {
                this["ConfigUIDataFolderName"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Layout")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string ConfigUILayoutDataFolderName {
            get {
                return ((string)(this["ConfigUILayoutDataFolderName"]));
            }
            set {
                this["ConfigUILayoutDataFolderName"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Parallel_Product_Tuning")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string ParallelProductTuningDataFolderName {
            get {
                return ((string)(this["ParallelProductTuningDataFolderName"]));
            }
            set {
                this["ParallelProductTuningDataFolderName"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Product_Tuning.xml")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string ProductTuningXmlFileName {
            get {
                return ((string)(this["ProductTuningXmlFileName"]));
            }
            set {
                this["ProductTuningXmlFileName"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Product_Tuning.ini")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string ProductTuningIniFileName {
            get {
                return ((string)(this["ProductTuningIniFileName"]));
            }
            set {
                this["ProductTuningIniFileName"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Topaz_EEPROM\\Topaz_EEPROM_Verify.bat")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string TopazEEPROMVerifyBatFilePath {
            get {
                return ((string)(this["TopazEEPROMVerifyBatFilePath"]));
            }
            set {
                this["TopazEEPROMVerifyBatFilePath"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Tx_Calibration")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string TxCalibrationDataFolderName {
            get {
                return ((string)(this["TxCalibrationDataFolderName"]));
            }
            set {
                this["TxCalibrationDataFolderName"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Import.xml")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string ImportXmlFileName {
            get {
                return ((string)(this["ImportXmlFileName"]));
            }
            set {
                this["ImportXmlFileName"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Tx_Calibration.xml")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string TxCalibrationXmlFileName {
            get {
                return ((string)(this["TxCalibrationXmlFileName"]));
            }
            set {
                this["TxCalibrationXmlFileName"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Update_Tool\\Update_Record.csv")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string UpdateRecordCSVFilePath {
            get {
                return ((string)(this["UpdateRecordCSVFilePath"]));
            }
            set {
                this["UpdateRecordCSVFilePath"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Exe")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string MiscExeFolderName {
            get {
                return ((string)(this["MiscExeFolderName"]));
            }
            set {
                this["MiscExeFolderName"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("streams.exe")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string StreamsExeFileName {
            get {
                return ((string)(this["StreamsExeFileName"]));
            }
            set {
                this["StreamsExeFileName"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("GUI_Update_Tool.exe")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string GUIUpdateToolFileName {
            get {
                return ((string)(this["GUIUpdateToolFileName"]));
            }
            set {
                this["GUIUpdateToolFileName"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("calc.exe")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string CalcExeFileName {
            get {
                return ((string)(this["CalcExeFileName"]));
            }
            set {
                this["CalcExeFileName"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("MemMapViewer.exe")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string MemMapViewerExeFileName {
            get {
                return ((string)(this["MemMapViewerExeFileName"]));
            }
            set {
                this["MemMapViewerExeFileName"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("done")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string StreamsExeRunCompletedFileName {
            get {
                return ((string)(this["StreamsExeRunCompletedFileName"]));
            }
            set {
                this["StreamsExeRunCompletedFileName"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Parallel_Product_Tuning\\ADC.ini")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string ParallelProductTuningADCPath {
            get {
                return ((string)(this["ParallelProductTuningADCPath"]));
            }
            set {
                this["ParallelProductTuningADCPath"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("File_Path.ini")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string ModuleSetupFilePathName {
            get {
                return ((string)(this["ModuleSetupFilePathName"]));
            }
            set {
                this["ModuleSetupFilePathName"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("SWire_Device.xml")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string SWireDeviceXmlFilePath {
            get {
                return ((string)(this["SWireDeviceXmlFilePath"]));
            }
            set {
                this["SWireDeviceXmlFilePath"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("SWire_Device.ini")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string SWireDeviceIniFilePath {
            get {
                return ((string)(this["SWireDeviceIniFilePath"]));
            }
            set {
                this["SWireDeviceIniFilePath"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("CRC.xml")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string SWireCRCXmlFilePath {
            get {
                return ((string)(this["SWireCRCXmlFilePath"]));
            }
            set {
                this["SWireCRCXmlFilePath"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Module_DOM.xml")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string OOBCounterModDomXmlFilePath {
            get {
                return ((string)(this["OOBCounterModDomXmlFilePath"]));
            }
            set {
                this["OOBCounterModDomXmlFilePath"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("LogFile.txt")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string OOBCounterLogFilePath {
            get {
                return ((string)(this["OOBCounterLogFilePath"]));
            }
            set {
                this["OOBCounterLogFilePath"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Internal_Info.xml")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string OOBCounterInfoXmlFilePath {
            get {
                return ((string)(this["OOBCounterInfoXmlFilePath"]));
            }
            set {
                this["OOBCounterInfoXmlFilePath"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("OOBCounter.csv")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string OOBCounterCsvFilePath {
            get {
                return ((string)(this["OOBCounterCsvFilePath"]));
            }
            set {
                this["OOBCounterCsvFilePath"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("OOBConfig.txt")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string OOBCounterCfgtxtFilePath {
            get {
                return ((string)(this["OOBCounterCfgtxtFilePath"]));
            }
            set {
                this["OOBCounterCfgtxtFilePath"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Lanes_DOM.xml")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string OOBCounterLaneDomXmlFilePath {
            get {
                return ((string)(this["OOBCounterLaneDomXmlFilePath"]));
            }
            set {
                this["OOBCounterLaneDomXmlFilePath"] = value;
            }
        }
    }
}
