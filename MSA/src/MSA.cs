/*
 * Hosts one product-specific MSA control, chosen from the product line of the eDriver config file,
 * and passes it the global I2C address and comm frame while relaying its progress events. At load,
 * SelectProduct builds that control and sets the static connectedModule. MSARefreshPage re-reads
 * the file and refreshes the control held in the static msaConn according to that kind. When the
 * user config enables test mode, MSA_UnitTest loads XML scenarios once and expands "[tag]" entries
 * from a hash file. It then writes each action through the driver, reads a byte back and appends
 * pass or fail rows to a results file.
 */
using System;
using System.IO;
using System.Drawing;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using TWControl;
using eDriver_IO;
using System.Linq;
using System.Xml.Serialization;

namespace MSA
{
    /// <summary>
    /// Form that owns the product control. Both change handlers cast every child in Controls to
    /// TWControl, so only TWControl instances may be added as children.
    /// </summary>
    public class MSA : TWControl.TWControl
    {
        #region Private Varibale

        /// <summary>
        /// Designer container; it stays null unless components are added, and Dispose releases it
        /// only when it is non-null.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Third space-separated token of the config file's first line, filled by both
        /// SelectProduct and IdentifyConnectedModule; it is stored but plays no part in choosing
        /// the product.
        /// </summary>
        public string Str_Product_Name = "";

        /// <summary>
        /// The product control added at load, shared statically. MSARefreshPage casts it to the
        /// class that matches connectedModule, so the two must describe the same product.
        /// </summary>
        public static TWControl.TWControl msaConn;

        /// <summary>
        /// Third token of the config file's second line; substring matches on it decide which
        /// product control is built. It keeps its last value when the file is missing on a later
        /// read.
        /// </summary>
        private string str_product = "";
        /// <summary>
        /// Kind of module in use, shared by all instances; it is left unchanged when the product
        /// text matches none of the known kinds.
        /// </summary>
        public static TWControl.TWControl.Module connectedModule;

        #endregion

        /// <summary>
        /// Double-buffered, user-painted control on white. The two subscriptions make later changes
        /// to this control's I2C address or comm frame flow down to the embedded product control.
        /// </summary>
        public MSA()
        {
            InitializeComponent();
            SetStyle(ControlStyles.UserPaint |
                    ControlStyles.ResizeRedraw |
                    ControlStyles.Selectable |
                    ControlStyles.SupportsTransparentBackColor |
                    ControlStyles.AllPaintingInWmPaint |
                    ControlStyles.OptimizedDoubleBuffer, true);
            this.BackColor = Color.White;
            I2CChanged += MSA_I2CChanged;
            CommFrameChanged += MSA_CommFrameChanged;
        }

        /// <summary>
        /// Pushes this control's comm frame to every child and sets each child's flag so it uses
        /// the global value instead of its own.
        /// </summary>
        void MSA_CommFrameChanged()
        {
            foreach (Control ctrl in Controls)
            {
                TWControl.TWControl msaCtrl = (TWControl.TWControl)ctrl;
                //change comm_frame to global comm_frame
                msaCtrl.bl_use_global_comm_frame = true;
                msaCtrl.Comm_Frame = this.Comm_Frame;
            }
        }

        /// <summary>
        /// Counterpart of the comm frame handler for the I2C address: every child is switched to
        /// the global address and receives this control's value.
        /// </summary>
        void MSA_I2CChanged()
        {
            foreach (Control ctrl in Controls)
            {
                TWControl.TWControl msaCtrl = (TWControl.TWControl)ctrl;
                //change i2c_address to global i2c_address
                msaCtrl.bl_use_global_i2c_addr = true;
                msaCtrl.I2C_Addr = this.I2C_Addr;
            }
        }

        /// <summary>
        /// Builds the product control, loads test data once, then, if a product matched, wires its
        /// progress events to this control, fills the client area with it, publishes it in msaConn
        /// and refreshes it. Test files are read even when no product matched.
        /// </summary>
        private void MSA_Load(object sender, EventArgs e)
        {
            TWControl.TWControl msa = SelectProduct();

            //Get Test Configuration
            MSA_UnitTest.ReadTestFiles();

            if (msa != null)
            {
                // Test mode is read after ReadTestFiles, because a failure there clears isTestMode
                // and this call then reports false.
                msa.IsGUITestMode = MSA_UnitTest.IsTestModeEnabled();
                msa.IsDoing += new TWControl.TWControl.DoingEvent(newcon_IsDoing);
                msa.IsDone += new TWControl.TWControl.DoneEvent(newcon_IsDone);
                msa.Dock = DockStyle.Fill;
                Controls.Add(msa);
                msaConn = msa;
                // msaConn must already be set here, since the refresh casts it and calls into it.
                MSARefreshPage();
            }
        }

        /// <summary>
        /// Relays the child's done event to this control's Done, so listeners on the host see it.
        /// </summary>
        void newcon_IsDone()
        {
            this.Done();
        }

        /// <summary>
        /// Relays the child's progress text to this control's Doing.
        /// </summary>
        void newcon_IsDoing(string text)
        {
            this.Doing(text);
        }

        /// <summary>
        /// Reads the config file and returns a new product control for the product text, enlarging
        /// the host for some products. Returns null when the file is missing, the product text is
        /// empty or no known name matches.
        /// </summary>
        TWControl.TWControl SelectProduct()
        {
            string file = Utility.GlobalPaths.EdriverConfigFileFullPath;

            // Only the first two lines are used, and each must hold at least three space-separated
            // tokens: for a line "a b c d" the value taken is "c". A line with fewer tokens
            // throws, and this method does not catch it.
            if (File.Exists(file))
            {
                FileStream rStrm = new FileStream(file, FileMode.OpenOrCreate, FileAccess.Read);
                StringBuilder s_buf = new StringBuilder();
                s_buf.Length = 0;
                StreamReader sr = new StreamReader(rStrm);
                sr.BaseStream.Seek(0, System.IO.SeekOrigin.Begin);

                int cnt_ = 0;
                string str_ = "";

                while (sr.Peek() > -1)
                {
                    str_ = sr.ReadLine();
                    string[] sub;
                    if (cnt_ == 0)
                    {
                        sub = str_.Split(' ');
                        Str_Product_Name = sub[2].Trim();
                    }
                    if (cnt_ == 1)
                    {
                        sub = str_.Split(' ');
                        str_product = sub[2].Trim();
                    }
                    cnt_++;
                }
                sr.Close();
                rStrm.Close();
            }

            // Order matters because names overlap: "QSFP28" also contains "QSFP" and "SFP", and
            // "SFP_PLUS_GENERIC" contains "SFP_PLUS", so longer names are tested first. For
            // example "qsfp28_x" takes the QSFP28 branch, not QSFP. Matching ignores case.
            if (str_product != "")
            {
                if (str_product.IndexOf("CFP", StringComparison.OrdinalIgnoreCase) != -1)
                {
                    CFP_MSA cfp = new CFP_MSA();
                    this.Size = new Size(850, 750);
                    connectedModule = TWControl.TWControl.Module.CFP;
                    return cfp;
                }
                else if (str_product.IndexOf("XFP", StringComparison.OrdinalIgnoreCase) != -1)
                {
                    XFP_MSA xfp = new XFP_MSA();
                    this.Size = new Size(850, 760);
                    connectedModule = TWControl.TWControl.Module.XFP;
                    return xfp;
                }
                else if (str_product.IndexOf("QSFP28", StringComparison.OrdinalIgnoreCase) != -1)
                {
                    QSFP28_MSA qsfp = new QSFP28_MSA();
                    this.Size = new Size(850, 760);
                    connectedModule = TWControl.TWControl.Module.QSFP28;
                    return qsfp;
                }
                else if (str_product.IndexOf("QSFP", StringComparison.OrdinalIgnoreCase) != -1)
                {
                    TOPAZ_MSA topaz = new TOPAZ_MSA();
                    this.Size = new Size(860, 775);
                    connectedModule = TWControl.TWControl.Module.QSFP;
                    return topaz;
                }
                else if (str_product.IndexOf("CXP", StringComparison.OrdinalIgnoreCase) != -1)
                {
                    CXP_MSA cxp = new CXP_MSA();
                    this.Size = new Size(850, 775);
                    connectedModule = TWControl.TWControl.Module.CXP;
                    return cxp;
                }
                else if ((str_product.IndexOf("SFP_PLUS_GENERIC", StringComparison.OrdinalIgnoreCase) != -1))
                {
                    SFP_PLUS_GENERIC_MSA plusgen = new SFP_PLUS_GENERIC_MSA();
                    connectedModule = TWControl.TWControl.Module.SFP_PLUS_GENERIC;
                    return plusgen;
                }
                else if (((str_product.IndexOf("SFP_PLUS", StringComparison.OrdinalIgnoreCase) != -1) || (str_product.IndexOf("SFP28", StringComparison.OrdinalIgnoreCase) != -1)))
                {
                    SFP_PLUS_MSA plus = new SFP_PLUS_MSA();
                    connectedModule = TWControl.TWControl.Module.SFP_PLUS;
                    return plus;
                }
                else if (str_product.IndexOf("SFP", StringComparison.OrdinalIgnoreCase) != -1)
                {
                    SFP_MSA sfp = new SFP_MSA();
                    connectedModule = TWControl.TWControl.Module.SFP;
                    return sfp;
                }
                else if (str_product.IndexOf("BOA", StringComparison.OrdinalIgnoreCase) != -1)
                {
                    BOA_MSA boa = new BOA_MSA();
                    return boa;
                }
            }
            return null;
        }

        /// <summary>
        /// Repeats SelectProduct's file read and name matching, with the same order and token
        /// rules, but only updates connectedModule and creates no control. It can therefore run
        /// after load without replacing the embedded control.
        /// </summary>
        private void IdentifyConnectedModule()
        {
            string file = Utility.GlobalPaths.EdriverConfigFileFullPath;

            if (File.Exists(file))
            {
                FileStream rStrm = new FileStream(file, FileMode.OpenOrCreate, FileAccess.Read);
                StringBuilder s_buf = new StringBuilder();
                s_buf.Length = 0;
                StreamReader sr = new StreamReader(rStrm);
                sr.BaseStream.Seek(0, System.IO.SeekOrigin.Begin);

                int cnt_ = 0;
                string str_ = "";

                while (sr.Peek() > -1)
                {
                    str_ = sr.ReadLine();
                    string[] sub;
                    if (cnt_ == 0)
                    {
                        sub = str_.Split(' ');
                        Str_Product_Name = sub[2].Trim();
                    }
                    if (cnt_ == 1)
                    {
                        sub = str_.Split(' ');
                        str_product = sub[2].Trim();
                    }
                    cnt_++;
                }
                sr.Close();
                rStrm.Close();
            }

            if (str_product != "")
            {
                if (str_product.IndexOf("CFP", StringComparison.OrdinalIgnoreCase) != -1)
                {
                    connectedModule = TWControl.TWControl.Module.CFP;
                }
                else if (str_product.IndexOf("XFP", StringComparison.OrdinalIgnoreCase) != -1)
                {
                    connectedModule = TWControl.TWControl.Module.XFP;
                }
                else if (str_product.IndexOf("QSFP28", StringComparison.OrdinalIgnoreCase) != -1)
                {
                    connectedModule = TWControl.TWControl.Module.QSFP28;
                }
                else if (str_product.IndexOf("QSFP", StringComparison.OrdinalIgnoreCase) != -1)
                {
                    connectedModule = TWControl.TWControl.Module.QSFP;
                }
                else if (str_product.IndexOf("CXP", StringComparison.OrdinalIgnoreCase) != -1)
                {
                    connectedModule = TWControl.TWControl.Module.CXP;
                }
                else if ((str_product.IndexOf("SFP_PLUS_GENERIC", StringComparison.OrdinalIgnoreCase) != -1))
                {
                    connectedModule = TWControl.TWControl.Module.SFP_PLUS_GENERIC;
                }
                else if (((str_product.IndexOf("SFP_PLUS", StringComparison.OrdinalIgnoreCase) != -1) || (str_product.IndexOf("SFP28", StringComparison.OrdinalIgnoreCase) != -1)))
                {
                    connectedModule = TWControl.TWControl.Module.SFP_PLUS;
                }
                else if (str_product.IndexOf("SFP", StringComparison.OrdinalIgnoreCase) != -1)
                {
                    connectedModule = TWControl.TWControl.Module.SFP;
                }
                else if (str_product.IndexOf("BOA", StringComparison.OrdinalIgnoreCase) != -1)
                {
                    connectedModule = TWControl.TWControl.Module.BOA;
                }
            }
        }

        /// <summary>
        /// Re-identifies the module, then refreshes QSFP28 through that control's own
        /// MSARefreshPage and returns its result. SFP_PLUS, SFP_PLUS_GENERIC and BOA are refreshed
        /// by invoking their refresh button handler with null arguments, returning 0. Other kinds
        /// log a message and return -1, as does any exception, such as msaConn being of a different
        /// class than the file now names.
        /// </summary>
        public int MSARefreshPage()
        {
            int ret = -1;

            try
            {
                // Re-reading here means an edit to the config file after load changes which cast
                // is attempted, while msaConn still holds the control built at load.
                this.IdentifyConnectedModule();

                switch (connectedModule)
                {
                    case TWControl.TWControl.Module.QSFP28:
                        QSFP28_MSA qConn = (QSFP28_MSA)msaConn;
                        ret = qConn.MSARefreshPage();
                        qConn.Refresh();
                        break;

                    case TWControl.TWControl.Module.SFP_PLUS:
                        SFP_PLUS_MSA spConn = (SFP_PLUS_MSA)msaConn;
                        spConn.Bt_Refresh_MSA_Click(null, null);
                        spConn.Refresh();
                        ret = 0;
                        break;

                    case TWControl.TWControl.Module.SFP_PLUS_GENERIC:
                        SFP_PLUS_GENERIC_MSA gpConn = (SFP_PLUS_GENERIC_MSA)msaConn;
                        gpConn.Bt_Refresh_MSA_Click(null, null);
                        gpConn.Refresh();
                        ret = 0;
                        break;

                    case TWControl.TWControl.Module.BOA:
                        BOA_MSA boConn = (BOA_MSA)msaConn;
                        boConn.Bt_Refresh_MSA_Click(null, null);
                        boConn.Refresh();
                        ret = 0;
                        break;

                    default:
                        Console.WriteLine("No MSARefreshPage() implementation for module of type {0}", connectedModule.ToString());
                        return ret;
                }
            }
            catch (Exception)
            {
                return -1;
            }
            return ret;
        }

        /// <summary>
        /// Releases designer components, then lets the base class dispose the control and its
        /// children.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// No autoscaling, scrolling enabled, and the Load event wired to MSA_Load, so product
        /// selection happens on first load rather than in the constructor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(842, 724);
            this.Name = "MSA";
            this.Text = "MSA";
            this.Load += new System.EventHandler(this.MSA_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }


    /// <summary>
    /// Test harness derived from the host control. ReadTestFiles, called from every host's Load,
    /// fills the static test data once, and UnitTest1 on an instance replays it through the driver
    /// and logs results.
    /// </summary>
    class MSA_UnitTest : MSA
    {
        #region Private Members

        /// <summary>
        /// Rows for one scenario: each key is {action, verify spec, value read} and each value is
        /// the pass flag. Array keys compare by reference, so every Add makes a new row even when
        /// the text repeats.
        /// </summary>
        Dictionary<string[], bool> UnitTestResults = new Dictionary<string[], bool>();

        /// <summary>
        /// Settling delay in milliseconds between writes and reads. It is parsed when an instance
        /// is created, so non-numeric config text makes construction throw.
        /// </summary>
        int testModeDelay = Int32.Parse(TWControl.TWControl.TestConfig.TestModeDelayMS);

        /// <summary>
        /// Results directory under the data folder; it is created on first write if absent.
        /// </summary>
        private string ResultsFolderPath = Path.Combine(Utility.GlobalPaths.DataFolderFullPath,string.Format(@"Unit Test\\Results"));

        #endregion

        #region Public Members

        /// <summary>
        /// Deserialized scenario list; it stays null if the data file is missing or fails to parse.
        /// </summary>
        public static Tests testScenarios;

        /// <summary>
        /// Scratch dictionary for the scenario being built. It is replaced by a new instance for
        /// each scenario, so the entries stored in TestCasesDictionary are not shared.
        /// </summary>
        private static Dictionary<string, string> TestCaseDictionary = new Dictionary<string, string>();
        /// <summary>
        /// Action-to-verify pairs per scenario, keyed by the scenario's position in the data file;
        /// a null scenario leaves a gap in the keys.
        /// </summary>
        public static Dictionary<int, Dictionary<string, string>> TestCasesDictionary = new Dictionary<int, Dictionary<string, string>>();

        #endregion

        #region Static Variables

        /// <summary>
        /// Starts true and is cleared by any load or parse failure. Once false, IsTestModeEnabled
        /// returns false without reading the user config for the rest of the process.
        /// </summary>
        static bool isTestMode = true;

        /// <summary>
        /// Set only after test mode is confirmed, so ReadTestFiles loads data at most once but
        /// tries again on a later load if test mode was off.
        /// </summary>
        static bool isFirstLoadComplete = false;

        #endregion

        #region Initialization Methods

        /// <summary>
        /// The first user config line containing "TESTMODE" decides: its text before the first '#'
        /// must contain "ENABLE". "TESTMODE ENABLE # note" gives true, while "# TESTMODE ENABLE"
        /// gives false because nothing precedes the '#'. Matching is case-sensitive; no such line,
        /// or an unreadable file, gives false.
        /// </summary>
        internal static bool IsTestModeEnabled()
        {
            try
            {
                if (!isTestMode)
                    return false;

                string userConfigFilePath = Utility.GlobalPaths.EdriverUserFileFullPath;

                string[] userConfigDatas = File.ReadAllLines(userConfigFilePath);

                foreach (string userConfig in userConfigDatas)
                {
                    if (userConfig.Contains("TESTMODE"))
                    {
                        return userConfig.Split('#')[0].Contains("ENABLE") ? true : false;
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
            }

            return false;
        }

        /// <summary>
        /// Loads in a fixed order: scenarios, then the tag hash, then one test case per scenario,
        /// because building a case resolves tags through the hash dictionary. Any exception
        /// disables test mode and logs the current index, which is still 0 if the failure came
        /// before the first scenario.
        /// </summary>
        internal static void ReadTestFiles()
        {
            int index = 0;
            try
            {
                if (isFirstLoadComplete)
                    return;

                if (!IsTestModeEnabled())
                    return;

                isFirstLoadComplete = true;

                ReadTestDataFile();

                ParseTestDataHash();

                foreach (Scenario scenario in testScenarios.Scenario)
                {
                    BuildTestCaseFromScenario(scenario, index);
                    index++;

                }
            }
            catch (Exception ex)
            {
                isTestMode = false;
                Console.WriteLine("Exception due to Scenario number {0} (zero-based)!!!", index);
                Console.WriteLine(ex.ToString());
            }
        }

        /// <summary>
        /// Reads the scenario XML named by the first entry of the comma-separated TestFileNames,
        /// from the TestDataPath folder under the unit-test folder; other listed names are ignored.
        /// A missing file turns test mode off, and a parse error is only logged.
        /// </summary>
        private static void ReadTestDataFile()
        {
            string testDataFile = Path.Combine(Utility.GlobalPaths.DataFolderFullPath, Utility.GlobalPaths.UnitTestFolderName, string.Format(@"{0}\{1}", TestConfig.TestDataPath, TestConfig.TestFileNames.Split(',')[0]));

            if (!File.Exists(testDataFile))
            {
                Console.WriteLine(string.Format(@"{0} was not found", testDataFile));
                isTestMode = false;
                return;
            }

            XmlSerializer serializer = new XmlSerializer(typeof(Tests));

            using (StreamReader reader = new StreamReader(testDataFile))
            {
                try
                {
                    testScenarios = (Tests)serializer.Deserialize(reader);
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.ToString());
                }
            }


        }

        private static Scenario ParseScenario(Scenario s)
        {
            if (s == null) return null;

            Scenario s_new = s;

            if (s.ActionElement != null)
            {
                if (s.ActionElement.Split(',').Length == 1)
                {
                    s_new.ActionElement = ReplaceWhiteSpacesWithCommas(s.ActionElement);
                    s_new.VerifyElement = ReplaceWhiteSpacesWithCommas(s.VerifyElement);
                }
            }
            return s_new;
        }

        private static string ReplaceWhiteSpacesWithCommas(string inputString)
        {
            // Null or empty input gives an empty string, never null.
            if (string.IsNullOrEmpty(inputString)) return string.Empty;

            // Runs of spaces or tabs, and commas with any blanks around them, separate fields; an
            // empty field between two commas is kept.
            // Example: "A0\t 02 " becomes "A0,02".
            string[] inputStringArr = System.Text.RegularExpressions.Regex.Split(inputString.Trim(), @"\s*,\s*|\s+");

            string s = string.Join(",", inputStringArr.Select(r => r.Trim()));

            return s;
        }

        /// <summary>
        /// True when the trimmed text begins with '[' and ends with ']', as in " [t1] ". A lone "["
        /// is not a tag because its last character is also '['.
        /// </summary>
        private static bool isTag(string inputString)
        {
            if (string.IsNullOrEmpty(inputString.Trim())) return false;
            if (Equals(inputString.Trim().First(), '[') && Equals(inputString.Trim().Last(), ']'))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Splits a scenario field into lines and returns one entry per non-blank line. Tags are
        /// kept, or resolved through the hash when useTagHash is set, and other lines become comma
        /// lists. Single-line input is returned as one entry even if blank; null or empty input
        /// returns null.
        /// </summary>
        private static string[] ParseNodeData(string inputString, bool useTagHash = false)
        {
            if (string.IsNullOrEmpty(inputString)) return null;

            string[] inputStringCommaSep = inputString.Split('\n');

            List<string> inputStringArr = new List<string>();

            string parsedData;

            // Single-line input: for example "A0 02 10" becomes the one entry "A0,02,10".
            if (inputStringCommaSep.Length == 1)
            {
                parsedData = string.Empty;

                if (isTag(inputString))
                {
                    parsedData = useTagHash ? ReplaceTagWithHashValue(inputString) : inputString;
                }
                else
                {
                    parsedData = ReplaceWhiteSpacesWithCommas(inputString);
                }

                inputStringArr.Add(parsedData);

                return inputStringArr.ToArray();
            }

            // Blank lines are skipped, so the entry count equals the number of non-blank lines,
            // which is what BuildTestCaseFromScenario pairs by position.
            foreach (string inputstring in inputStringCommaSep)
            {
                if (string.IsNullOrEmpty(inputstring) || string.IsNullOrWhiteSpace(inputstring.Trim()))
                {
                    continue;
                }

                parsedData = string.Empty;

                if (isTag(inputstring))
                {
                    parsedData = useTagHash ? ReplaceTagWithHashValue(inputstring) : inputstring;
                }
                else
                {
                    parsedData = ReplaceWhiteSpacesWithCommas(inputstring);
                }

                inputStringArr.Add(parsedData);
            }

            return inputStringArr.ToArray();
        }

        /// <summary>
        /// Pairs the four fields line by line: entry i maps "action element i,action value i" to
        /// "verify element i,verify value i". For example, action "A0 02 10" with value "1F,1" and
        /// verify "A0 02 10" with value "1F" give "A0,02,10,1F,1" mapped to "A0,02,10,1F". These
        /// are the five fields ModifyCheckbox reads and the four VerifyValue reads.
        /// </summary>
        private static void BuildTestCaseFromScenario(Scenario s, int index)
        {
            if (s == null) return;

            // Only element fields resolve tags; value fields are taken literally.
            string[] ActionKeys = ParseNodeData(s.ActionElement, true);
            string[] ActionValues = ParseNodeData(s.ActionValue);
            string[] VerifyKeys = ParseNodeData(s.VerifyElement, true);
            string[] VerifyValues = ParseNodeData(s.VerifyValue);

            TestCaseDictionary = new Dictionary<string, string>();

            // The action count drives the loop. A missing value or verify entry, or a repeated
            // action key, throws for that entry only; it is logged and skipped, so the first of
            // duplicate actions wins. A null ActionElement leaves ActionKeys null and throws out
            // to ReadTestFiles.
            for (int i = 0; i < ActionKeys.Length; i++)
            {
                try
                {
                    TestCaseDictionary.Add(ActionKeys[i] + "," + ActionValues[i], VerifyKeys[i] + "," + VerifyValues[i]);
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.ToString());
                }
            }
            // Adding the same index twice would throw; the once-only guard in ReadTestFiles keeps
            // this from running twice.
            TestCasesDictionary.Add(index, TestCaseDictionary);
        }
        #endregion

        #region TestDataHash implementation

        #region TestDataHash Class Variables

        /// <summary>
        /// Name of the hash file, taken from TestConfig when the hash is parsed.
        /// </summary>
        static string testDataHashFileName = string.Empty;

        /// <summary>
        /// Deserialized hash file; its KeyValuePairs text feeds TestDataHashDictionary.
        /// </summary>
        static TestDataHash testDataHash;

        /// <summary>
        /// Maps tag name to raw value and is filled once; values are turned into comma lists only
        /// when a tag is looked up.
        /// </summary>
        static Dictionary<string, string> TestDataHashDictionary = new Dictionary<string, string>();

        #endregion

        /// <summary>
        /// Loads the optional tag hash file from the same folder as the scenario file and fills the
        /// tag dictionary from it. An XML parse error is only logged, while errors while building
        /// the dictionary turn test mode off.
        /// </summary>
        static void ParseTestDataHash()
        {
            try
            {
                testDataHashFileName = TestConfig.TestDataHashFileName;

                // A missing hash file is not an error, but any "[name]" tag then fails to resolve.
                string testDataHashFile = Path.Combine(Utility.GlobalPaths.DataFolderFullPath, Utility.GlobalPaths.UnitTestFolderName, string.Format(@"{0}\{1}", TestConfig.TestDataPath, testDataHashFileName));

                if (!File.Exists(testDataHashFile))
                {
                    return;
                }

                XmlSerializer serializer = new XmlSerializer(typeof(TestDataHash));

                using (StreamReader reader = new StreamReader(testDataHashFile))
                {
                    try
                    {
                        testDataHash = (TestDataHash)serializer.Deserialize(reader);
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine(ex.ToString());
                    }
                }

                BuildTestDataHashDictionary();
            }
            catch (Exception ex)
            {
                isTestMode = false;
                Console.WriteLine(ex.ToString());
            }
        }

        /// <summary>
        /// Resolves "[name]" to the named hash value as a comma list: "[t1]" with entry t1 = "A0 02
        /// 10" gives "A0,02,10". Text that is not bracketed comes back trimmed. An empty name gives
        /// null, and a name missing from the dictionary gives null after the lookup failure is
        /// logged.
        /// </summary>
        static string ReplaceTagWithHashValue(string tagString)
        {
            if (string.IsNullOrEmpty(tagString)) return null;

            if (!Equals(tagString.Trim().First(), '[') || !Equals(tagString.Trim().Last(), ']'))
            {
                return tagString.Trim();
            }

            // The name is the text after the first '[' up to the next ']', trimmed, so "[ t1 ]"
            // looks up "t1".
            string tmp = tagString.Trim().Split('[')[1].Trim();

            string tag = tmp.Split(']')[0].Trim();

            if (string.IsNullOrEmpty(tag)) return null;

            try
            {
                string value = ReplaceWhiteSpacesWithCommas(TestDataHashDictionary[tag]);

                return value;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
                return null;
            }
        }

        /// <summary>
        /// Reads each non-blank bracketed line as "[key - value]": the key follows '[' up to the
        /// first '-', and the value runs from there to the second '-' or ']'. "[t1 - A0 02 10]"
        /// stores t1 as "A0 02 10", while "[t1 - a-b]" stores only "a". Unbracketed lines are
        /// ignored. A repeated key or a line without '-' throws, stops the remaining lines and
        /// disables test mode.
        /// </summary>
        static void BuildTestDataHashDictionary()
        {
            try
            {

                string[] keyValuePairArr = testDataHash.KeyValuePairs.Split('\n');

                string key = string.Empty;
                string value = string.Empty;
                string[] tmp;

                foreach (string keyValuePair in keyValuePairArr)
                {
                    if (string.IsNullOrEmpty(keyValuePair.Trim())) continue;

                    if (Equals(keyValuePair.Trim().First(), '[') && Equals(keyValuePair.Trim().Last(), ']'))
                    {
                        tmp = keyValuePair.Trim().Split('-');
                        key = tmp[0].Split('[')[1].Trim();
                        value = tmp[1].Split(']')[0].Trim();

                        TestDataHashDictionary.Add(key, value);
                    }
                }
            }
            catch (Exception ex)
            {
                isTestMode = false;
                Console.WriteLine(ex.ToString());
            }
        }

        #endregion

        #region UnitTestRun Methods
        /// <summary>
        /// For each loaded scenario: writes all its actions, waits testModeDelay milliseconds, then
        /// reads back and checks every entry. After each scenario, even an empty one, the control
        /// is refreshed, and a -1 from the refresh stops the remaining scenarios. An exception from
        /// a write ends the whole run and is only logged.
        /// </summary>
        internal void UnitTest1()
        {
            try
            {
                // The file name is fixed before the loop, so all scenarios of a run append to the
                // same file.
                string testResultsFile = Path.Combine(ResultsFolderPath, string.Format("TestResults_{0}.txt", GetTimeStamp()));

                foreach (int key in TestCasesDictionary.Keys)
                {
                    UnitTestResults = new Dictionary<string[], bool>();

                    Dictionary<string, string> test = TestCasesDictionary[key];

                    if (test.Keys.Count() > 0)
                    {
                        //User Actions
                        foreach (string action in test.Keys)
                        {
                            ModifyCheckbox(action);
                        }

                        //Allow enough settling time before user actions are finalized and test for verification
                        System.Threading.Thread.Sleep(testModeDelay);

                        foreach (string state in test.Keys)
                        {
                            string actualValue = string.Empty;
                            // Each entry is checked against its verify spec, not its action. The
                            // row keeps the action, the spec and the value read.
                            bool result = VerifyValue(test[state], out actualValue);

                            UnitTestResults.Add(new string[] { state, test[state], actualValue }, result);
                        }
                        WriteUnitTestResults(UnitTestResults, testResultsFile);
                    }

                    int ret = MSARefreshPage();
                    if (ret == -1) break;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
            }
        }

        private void ModifyCheckbox(string info)
        {
            // Fields are address, comm frame, register, value and write length; the first two and
            // the value are read as hex. The value is re-sent as "0x" followed by its hex digits,
            // for example "1f" becomes "0x1F", and the bytes are the ASCII characters of
            // "register,0x1F".
            string[] i2C_addr_str = info.Split(',');

            // A field that is not valid hex throws here; this method does not catch it, so
            // UnitTest1's handler ends the run.
            int i2c_addr = Convert.ToInt32(i2C_addr_str[0].Trim(), 16);
            int com_frame = Convert.ToInt32(i2C_addr_str[1].Trim(), 16);

            string str_hex = i2C_addr_str[2] + "," + string.Format("0x{0:X}", Convert.ToInt32(i2C_addr_str[3], 16));

            byte[] str_w_buf = new byte[str_hex.Length];

            for (int i = 0; i < str_w_buf.Length; i++)
            {
                str_w_buf[i] = Convert.ToByte(str_hex[i]);
            }

            // Write length is parsed as decimal, unlike the hex fields, so "10" means ten.
            int write_len = Convert.ToInt32(i2C_addr_str[4].Trim());

            Cls_edriver_msa_dll.Edriver_Msa_Set_Control_Alrm(i2c_addr, com_frame, 1, write_len, str_w_buf, out ByteArr_Error, ByteArr_Error.Length);
        }

        /// <summary>
        /// Reads one byte at the address, comm frame and register from the first three fields. Its
        /// two-digit uppercase hex text must equal the last field exactly: a byte of 31 reads as
        /// "1F", which matches "1F" but not "1f" or "01F". Any parse or read error yields false
        /// with an empty actual value.
        /// </summary>
        private bool VerifyValue(string info, out string actualValue)
        {
            try
            {
                string[] i2c_addr_tmp = info.Split(',');

                int i2C_addr = Convert.ToInt32(i2c_addr_tmp[0], 16);
                int comm_frame = Convert.ToInt32(i2c_addr_tmp[1], 16);
                int initAddrLow = Convert.ToInt32(i2c_addr_tmp[2], 16);

                string readValue = ReadValue(i2C_addr, comm_frame, initAddrLow);

                actualValue = readValue;

                return readValue.Equals(i2c_addr_tmp[i2c_addr_tmp.Length - 1]);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
                actualValue = string.Empty;
                return false;
            }
        }

        /// <summary>
        /// Reads a single byte from the NVR at init_addr_L, with the high address fixed at 0, and
        /// formats it as two uppercase hex digits: 10 gives "0A". An exception returns an empty
        /// string.
        /// </summary>
        private string ReadValue(int i2c_addr, int comm_frame, int init_addr_L)
        {
            try
            {
                int num_r_page = 1;
                int total_Read_Num = 1;
                int read_len = 7;
                int divisor = 8;
                int init_addr_H = 0;

                // The buffer holds num_r_page times total_Read_Num bytes, which is one here; only
                // the first byte is returned.
                byte[] read_buffer = new byte[num_r_page * total_Read_Num];

                Cls_edriver_mem_dll.Edriver_Mem_Read_NVR(i2c_addr, comm_frame, init_addr_L, num_r_page, total_Read_Num, read_len, divisor, init_addr_H, out read_buffer, read_buffer.Length, out ByteArr_Error, ByteArr_Error.Length);

                return read_buffer[0].ToString("X2");
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
                return string.Empty;
            }
        }
        #endregion

        #region UnitTestResults Methods

        /// <summary>
        /// Appends one block per scenario: a rule line and a header, then for each row the action,
        /// the verify spec, the expected value (the last comma field of the spec), the value read
        /// and the pass flag. The file is opened in append mode, so earlier blocks are kept.
        /// </summary>
        private void WriteUnitTestResults(Dictionary<string[], bool> results, string fileName)
        {
            if (!System.IO.Directory.Exists(ResultsFolderPath))
            {
                System.IO.Directory.CreateDirectory(ResultsFolderPath);
            }

            using (StreamWriter sw = new StreamWriter(fileName, true))
            {
                sw.WriteLine("---------------------------------------------------------------------");
                sw.WriteLine(string.Format("UserAction\t\tVerify\t\t\t\tResults\t\t\t\tPass?"));
                sw.Write(Environment.NewLine);

                // Keys and Values of one Dictionary enumerate in the same order, so index i pairs
                // each row with its own result.
                for (int i = 0; i < results.Count; i++)
                {
                    sw.Write(results.Keys.ToList()[i][0]);
                    sw.Write('\t');
                    sw.Write(results.Keys.ToList()[i][1]);
                    sw.Write('\t');
                    sw.Write("---");
                    sw.Write(string.Format(" Expected: {0}, Actual: {1} ", results.Keys.ToList()[i][1].Split(',').Last(), results.Keys.ToList()[i][2]));
                    sw.Write("---");
                    sw.Write('\t');
                    sw.Write(results.Values.ToList()[i].ToString());
                    sw.Write(Environment.NewLine);
                }

                sw.WriteLine("---------------------------------------------------------------------");

            }
        }

        #endregion

        /// <summary>
        /// Builds the results file suffix from the current local time down to milliseconds. Parts
        /// are not zero-padded, so 9 hours 5 minutes appears as 9_5, and names do not sort by time
        /// as plain text.
        /// </summary>
        private string GetTimeStamp()
        {
            return string.Format("{0}_{1}_{2}_{3}_{4}_{5}_{6}", DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second, DateTime.Now.Millisecond);
        }

    }

}
