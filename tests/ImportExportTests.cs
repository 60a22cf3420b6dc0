/*
 * Drives the Import and Export wizard as a user would. The constructor saves edriver_user.ini and
 * both logs, writes a known Log/sample.xml into bin, starts the main form and opens the tool from
 * the navigation pane's first menu. Each test then steps the wizard with Next, answers its dialogs
 * through Browse and its XML list through PickXml, and checks the copied files and logs. Dispose
 * closes both forms and puts every saved file back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Transceiver_Workbench_Customer;
using Utility;
using Xunit;
using static Workbench.Tests.MainFormTests;

namespace Workbench.Tests
{
    /// <summary>
    /// The Import and Export tool as the pane's File menu opens it, its folder and file dialogs answered as a user
    /// would, on folders made under the temp folder and files put into the exe folder (bin/), which each test
    /// takes back out (the logs too).
    /// </summary>
    public class ImportExportTests : IDisposable
    {
        static readonly string Bin = GlobalPaths.AppStartupFullPath;
        static readonly string Sample = Path.Combine(Bin, "Log", "sample.xml");
        /// <summary>
        /// A new folder name per instance, and xUnit makes a new instance for each test, so no two
        /// tests share it.
        /// </summary>
        readonly string temp = Path.Combine(Path.GetTempPath(), "ie" + Guid.NewGuid().ToString("N"));
        readonly string user = GlobalPaths.EdriverUserFileFullPath, userText;
        /// <summary>
        /// Log path to its bytes before the test, or null when the log did not exist, in which case
        /// Dispose deletes it.
        /// </summary>
        readonly Dictionary<string, byte[]> logs = new Dictionary<string, byte[]>();
        readonly MainForm f;
        readonly Form tool;
        readonly Import_Export.Import_Export ie;

        public ImportExportTests()
        {
            userText = File.ReadAllText(user);
            // Mirrors the bin layout that the product import copies into: edriver_user.ini at the
            // top and a Log folder beside it.
            Directory.CreateDirectory(Path.Combine(temp, "product", "Log"));
            Directory.CreateDirectory(Path.Combine(temp, "export"));
            f = Start();
            foreach (string log in new[] { GlobalPaths.ImportLogTxtFileFullPath, GlobalPaths.ExportLogTxtFileFullPath })
                logs[log] = File.Exists(log) ? File.ReadAllBytes(log) : null;
            // Known content: imports are expected to replace it and exports to copy it unchanged.
            File.WriteAllText(Sample, "<a>old</a>");
            Ui.Boxes(() => f.Tsb_L_R.PerformClick());
            var ms = Field<MenuStrip>(Field<NavigationPane>(f, "Np"), "Ms");
            // The first item of the pane's first menu opens the tool; Single below fails if it did
            // not open or opened twice.
            Ui.Boxes(() => ((ToolStripMenuItem)ms.Items[0]).DropDownItems[0].PerformClick());
            tool = Application.OpenForms.OfType<Import_Export_Tool.Form1>().Single();
            ie = (Import_Export.Import_Export)tool.Controls[0];
        }

        public void Dispose()
        {
            tool.Dispose();
            Stop(f);
            File.WriteAllText(user, userText);
            File.Delete(Sample);
            Directory.Delete(temp, true);
            foreach (var log in logs)
            {
                if (log.Value != null) File.WriteAllBytes(log.Key, log.Value);
                else File.Delete(log.Key);
            }
        }

        [Fact]
        public void SettingUpANewProductCopiesItsFilesLogsThemAndOffersTheRestart()
        {
            string product = Path.Combine(temp, "product");
            File.WriteAllText(Path.Combine(product, "edriver_user.ini"), userText + "# new product\r\n");
            File.WriteAllText(Path.Combine(product, "Log", "sample.xml"), "<a>product</a>");
            File.WriteAllText(Path.Combine(product, "Log", "notes.txt"), "");
            Next();
            Next();
            // After two Next clicks the Next button stays off until a source folder is chosen.
            Assert.False(Field<Button>(ie, "Bt_Next").Enabled);
            Browse("Bt_Browse_Import", product);
            // ImportButRestartLater declines the restart offered after a successful load and
            // confirms every other box, the warning included.
            var boxes = Next(ImportButRestartLater);

            Assert.Contains(boxes, b => b.StartsWith("Warning: Do you really want to do Import Action?"));
            Assert.Contains(boxes, b => b.Contains("Load succeed!"));
            Assert.EndsWith("# new product\r\n", File.ReadAllText(user));
            Assert.Equal("<a>product</a>", File.ReadAllText(Sample));
            // Only edriver_user.ini and the XML file come across: the text file in the product's
            // Log folder is left behind.
            Assert.False(File.Exists(Path.Combine(Bin, "Log", "notes.txt")));
            // The log is sorted before it is compared, so the order in which the import wrote its
            // lines does not matter.
            Assert.Equal(new[] { Path.Combine(Bin, "edriver_user.ini"), Sample }, File.ReadAllLines(GlobalPaths.ImportLogTxtFileFullPath).OrderBy(l => l));
        }

        [Fact]
        public void ImportingXmlFilesOverwritesTheSameNamedFilesOnly()
        {
            string xml = Path.Combine(temp, "sample.xml"), other = Path.Combine(temp, "ie_other.xml");
            File.WriteAllText(xml, "<a>new</a>");
            File.WriteAllText(other, "<a>other</a>");
            Next();
            // Index 1 of the import list picks the XML file import instead of the product setup
            // the other tests use.
            Field<ListBox>(ie, "Listb_Import_Func").SelectedIndex = 1;
            Next();
            // Two quoted names typed into the file name box select both files at once.
            Browse("Bt_Browse_Import", "\"" + xml + "\" \"" + other + "\"");
            Assert.Contains(Next(ImportButRestartLater), b => b.Contains("Load succeed!"));

            Assert.Equal("<a>new</a>", File.ReadAllText(Sample));
            // ie_other.xml has no namesake in bin, so it must not be copied anywhere under it.
            Assert.Empty(Directory.GetFiles(Bin, "ie_other.xml", SearchOption.AllDirectories));
        }

        [Fact]
        public void ExportingProductSettingsCopiesTheFilesAndLogsTheIniFiles()
        {
            string folder = Path.Combine(temp, "export");
            Field<RadioButton>(ie, "Rb_Export").Checked = true;
            Next();
            Next();
            Browse("Bt_Browse_Export_Export", folder);
            Assert.Equal(new[] { "Information: Export Done!" }, Next());

            Assert.Equal(userText, File.ReadAllText(Path.Combine(folder, "edriver_user.ini")));
            Assert.Equal("<a>old</a>", File.ReadAllText(Path.Combine(folder, "Log", "sample.xml")));
            var log = File.ReadAllLines(GlobalPaths.ExportLogTxtFileFullPath);
            Assert.Contains(Path.Combine(folder, "edriver_config.ini"), log);
            // The export log names the ini files only, not the XML files also copied.
            Assert.DoesNotContain(log, l => l.EndsWith(".xml"));
        }

        [Fact]
        public void ExportingXmlFilesChosenInTheListKeepsTheFolderOverBackAndNext()
        {
            string folder = Path.Combine(temp, "export");
            Field<RadioButton>(ie, "Rb_Export").Checked = true;
            Next();
            // Index 1 of the export list chooses XML files instead of the product settings.
            Field<ListBox>(ie, "Listb_Export_Func").SelectedIndex = 1;
            Next();
            PickXml("sample");
            Browse("Bt_Browse_Export_Export", folder);
            Field<Button>(ie, "Bt_Back").PerformClick();
            Next();
            Assert.Equal(folder, Field<TextBox>(ie, "Tb_Export_Export_Path").Text);
            Assert.Equal(new[] { "Information: Export Done!" }, Next());

            // GetFiles looks at the top folder only: the single chosen XML lands there, not under
            // Log as in the product export.
            Assert.Equal(new[] { Path.Combine(folder, "sample.xml") }, Directory.GetFiles(folder));
        }

        [Fact]
        public void AnEmptySelectionLeavesNothingToExportAndCancelClosesTheTool()
        {
            Field<RadioButton>(ie, "Rb_Export").Checked = true;
            Next();
            Field<ListBox>(ie, "Listb_Export_Func").SelectedIndex = 1;
            Next();
            Browse("Bt_Browse_Export_Export", Path.Combine(temp, "export"));
            PickXml();
            Assert.Equal("Select 0 Xml File", Field<Label>(ie, "Lb_Export_Selected_Xml").Text);
            Assert.False(Field<Button>(ie, "Bt_Next").Enabled);

            Field<Button>(ie, "Bt_Cancel").PerformClick();
            Assert.True(tool.IsDisposed);
        }

        /// <summary>
        /// Every box is answered OK unless a caller passes its own answer; the texts of all boxes
        /// are returned.
        /// </summary>
        List<string> Next(Func<string, DialogResult> answer = null) =>
            Ui.Boxes(() => Field<Button>(ie, "Bt_Next").PerformClick(), answer ?? (text => DialogResult.OK));

        static DialogResult ImportButRestartLater(string text) =>
            text.Contains("Load succeed!") ? DialogResult.Cancel : DialogResult.OK;

        /// <summary>
        /// Clicks a browse button and answers the dialog it shows: the folder browser by opening its tree down to
        /// the folder, the file dialog by typing the names.
        /// </summary>
        void Browse(string button, string answer)
        {
            // The click blocks inside the dialog's own message loop, which still runs this timer's
            // ticks on the UI thread, so each 50 ms tick looks for a visible dialog and answers
            // it.
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                foreach (Form d in Application.OpenForms.Cast<Form>().ToList())
                {
                    if (d.GetType().Name != "DialogForm" || !d.Visible) continue;
                    timer.Stop();
                    var tree = Find<TreeView>(d, c => c.GetType().Name == "FolderBrowserTreeView");
                    // A folder browser has a tree; the file dialog instead has an editable combo
                    // box for the name.
                    if (tree != null) tree.SelectedNode = Open(tree.Nodes, answer);
                    else Find<ComboBox>(d, c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = answer;
                    Find<Button>(d, c => c.Text == "OK" || c.Text == "Open").PerformClick();
                }
            };
            timer.Start();
            // The finally stops the timer even when the click throws, so no stray tick answers a
            // later test's dialog.
            try { Field<Button>(ie, button).PerformClick(); }
            finally { timer.Stop(); timer.Dispose(); }
        }

        /// <summary>
        /// Finds the node whose Tag equals path, expanding each node on the way. Example: for
        /// "/tmp/ieX/export" a node tagged "/" passes since "" + "/" prefixes any path, "/tmp/"
        /// passes as "/tmp/", and the node tagged "/tmp/ieX/export" is returned; tags holding "://"
        /// are always searched. Gives null when nothing matches.
        /// </summary>
        static TreeNode Open(TreeNodeCollection nodes, string path)
        {
            foreach (TreeNode node in nodes)
            {
                string tag = node.Tag.ToString();
                if (tag == path) return node;
                if (tag.Contains("://") || path.StartsWith(tag.TrimEnd('/') + "/"))
                {
                    node.Expand();
                    TreeNode found = Open(node.Nodes, path);
                    if (found != null) return found;
                }
            }
            return null;
        }

        /// <summary>Opens the XML list, checks the named files of the Log folder and clicks OK.</summary>
        void PickXml(params string[] names)
        {
            Field<Button>(ie, "Bt_Export_Select_Xml").PerformClick();
            var list = Application.OpenForms.OfType<Import_Export.XmlList>().Single();
            // Files are grouped under component nodes; only the Log node's files are set, checked
            // exactly when named.
            var component = Field<TreeView>(list, "Tv_Xml").Nodes.Cast<TreeNode>().Single(n => n.Text == "Log");
            foreach (TreeNode xml in component.Nodes) xml.Checked = names.Contains(xml.Text);
            Field<Button>(list, "Bt_OK").PerformClick();
            Assert.False(ie.bl_has_xmllist);
        }

        /// <summary>
        /// Depth first: each control, then its whole subtree, before its next sibling; null if none
        /// matches.
        /// </summary>
        static T Find<T>(Control parent, Func<T, bool> match) where T : Control
        {
            foreach (Control c in parent.Controls)
            {
                if (c is T t && match(t)) return t;
                T found = Find(c, match);
                if (found != null) return found;
            }
            return null;
        }
    }
}
