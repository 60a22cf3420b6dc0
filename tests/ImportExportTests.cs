using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Utility;
using Xunit;

namespace Workbench.Tests
{
    /// <summary>
    /// The Import and Export tool (job T1) as the navigation pane opens it. Its targets are the exe folder's
    /// subfolders, so each test works on a component folder of its own there and on temporary folders, and
    /// puts the logs in Log/ back as it found them.
    /// </summary>
    public class ImportExportTests : IDisposable
    {
        readonly string str_tmp = Path.Combine(Path.GetTempPath(), "ie" + Guid.NewGuid().ToString("N"));
        readonly string str_name = "ie" + Guid.NewGuid().ToString("N");
        readonly string str_sub;
        readonly bool bl_log_made = !Directory.Exists(GlobalPaths.LogFolderFullPath);
        readonly Dictionary<string, byte[]> logs = new Dictionary<string, byte[]>();
        readonly Import_Export_Tool.Form1 frm;
        readonly Import_Export.Import_Export ie;
        int int_loads;

        public ImportExportTests()
        {
            str_sub = Path.Combine(Application.StartupPath, str_name);
            Directory.CreateDirectory(str_sub);
            Directory.CreateDirectory(Path.Combine(str_tmp, "out"));
            // The main program makes Log/ at its start.
            Directory.CreateDirectory(GlobalPaths.LogFolderFullPath);
            foreach (string log in new[] { GlobalPaths.ImportLogTxtFileFullPath, GlobalPaths.ExportLogTxtFileFullPath })
                logs[log] = File.Exists(log) ? File.ReadAllBytes(log) : null;

            // As NavigationPane.Menu_ImportExport_Click opens it.
            frm = new Import_Export_Tool.Form1();
            frm.Show();
            frm.TopMost = true;
            frm.LoadFolder += () => int_loads++;
            ie = (Import_Export.Import_Export)frm.Controls[0];
        }

        public void Dispose()
        {
            if (!frm.IsDisposed) frm.Close();
            Directory.Delete(str_sub, true);
            Directory.Delete(str_tmp, true);
            foreach (var log in logs)
            {
                if (log.Value != null) File.WriteAllBytes(log.Key, log.Value);
                else File.Delete(log.Key);
            }
            if (bl_log_made) Directory.Delete(GlobalPaths.LogFolderFullPath, true);
        }

        [Fact]
        public void SetUpNewProductCopiesTheFolderOverTheExeFolderAndOffersTheReload()
        {
            string src = Make(Path.Combine(str_tmp, "src", str_name), "Setting.ini", "Table.xml", "notes.txt");
            Make(Path.Combine(str_tmp, "src", "ieNoSuchFolder"), "Other.xml");
            File.WriteAllText(Path.Combine(str_sub, "Setting.ini"), "old");

            Click("Bt_Next");
            Click("Bt_Next");
            Assert.False(Get<Button>("Bt_Next").Enabled);
            Browse("Bt_Browse_Import", Path.GetDirectoryName(src));
            var boxes = Ui.Boxes(() => Click("Bt_Next"));

            Assert.Equal(new[] { "Warning: Do you really want to do Import Action? This will overwrite old files!\r\nClick 'OK' to continue, Click 'Cancel' to cancel." }, boxes);
            Assert.Equal("new Setting.ini", File.ReadAllText(Path.Combine(str_sub, "Setting.ini")));
            Assert.Equal("new Table.xml", File.ReadAllText(Path.Combine(str_sub, "Table.xml")));
            Assert.False(File.Exists(Path.Combine(str_sub, "notes.txt")));
            Assert.False(Directory.Exists(Path.Combine(Application.StartupPath, "ieNoSuchFolder")));
            var log = File.ReadAllLines(GlobalPaths.ImportLogTxtFileFullPath);
            Assert.Equal(2, log.Length);
            Assert.Contains(Path.Combine(str_sub, "Table.xml"), log);
            Assert.Equal(1, int_loads);
        }

        [Fact]
        public void ImportFileOverwritesTheSameNamedXmlOnly()
        {
            string src = Make(Path.Combine(str_tmp, "src"), str_name + "a.xml", str_name + "b.xml");
            File.WriteAllText(Path.Combine(str_sub, str_name + "a.xml"), "old");

            Click("Bt_Next");
            Get<ListBox>("Listb_Import_Func").SelectedIndex = 1;
            Click("Bt_Next");
            Browse("Bt_Browse_Import", "\"" + Path.Combine(src, str_name + "a.xml") + "\" \"" + Path.Combine(src, str_name + "b.xml") + "\"");
            Ui.Boxes(() => Click("Bt_Next"));

            Assert.Equal("new " + str_name + "a.xml", File.ReadAllText(Path.Combine(str_sub, str_name + "a.xml")));
            Assert.Empty(Directory.GetFiles(Application.StartupPath, str_name + "b.xml", SearchOption.AllDirectories));
            Assert.Equal(1, int_loads);
        }

        [Fact]
        public void ExportProductSettingCopiesTheExeFolderSettings()
        {
            Make(str_sub, "Setting.ini", "Table.xml", "notes.txt");
            string out_path = Path.Combine(str_tmp, "out");

            Get<RadioButton>("Rb_Export").Checked = true;
            Click("Bt_Next");
            Click("Bt_Next");
            Browse("Bt_Browse_Export_Export", out_path);
            var boxes = Ui.Boxes(() => Click("Bt_Next"));

            Assert.Equal(new[] { "Information: Export Done!" }, boxes);
            Assert.True(File.Exists(Path.Combine(out_path, "edriver_config.ini")));
            Assert.Equal("new Table.xml", File.ReadAllText(Path.Combine(out_path, str_name, "Table.xml")));
            Assert.False(File.Exists(Path.Combine(out_path, str_name, "notes.txt")));
            // The log lists the exported .ini files only.
            var log = File.ReadAllText(GlobalPaths.ExportLogTxtFileFullPath).Replace('\\', '/');
            Assert.Contains(Path.Combine(out_path, str_name, "Setting.ini"), log);
            Assert.DoesNotContain("Table.xml", log);
        }

        [Fact]
        public void ExportXmlFileCopiesTheFilesCheckedInTheList()
        {
            Make(str_sub, "Table.xml", "Map.xml");
            string out_path = Path.Combine(str_tmp, "out");

            Get<RadioButton>("Rb_Export").Checked = true;
            Click("Bt_Next");
            Get<ListBox>("Listb_Export_Func").SelectedIndex = 1;
            Click("Bt_Next");
            PickXml("Table");
            Browse("Bt_Browse_Export_Export", out_path);
            // Back and Next again keep the chosen folder and list.
            Click("Bt_Back");
            Click("Bt_Next");
            Assert.Equal(out_path, Get<TextBox>("Tb_Export_Export_Path").Text);
            var boxes = Ui.Boxes(() => Click("Bt_Next"));

            Assert.Equal(new[] { "Information: Export Done!" }, boxes);
            Assert.Equal(new[] { Path.Combine(out_path, "Table.xml") }, Directory.GetFiles(out_path));
        }

        [Fact]
        public void AnEmptyXmlListLeavesExportOffAndCancelClosesTheTool()
        {
            Make(str_sub, "Table.xml");

            Get<RadioButton>("Rb_Export").Checked = true;
            Click("Bt_Next");
            Get<ListBox>("Listb_Export_Func").SelectedIndex = 1;
            Click("Bt_Next");
            Browse("Bt_Browse_Export_Export", Path.Combine(str_tmp, "out"));
            PickXml();

            Assert.Equal("Select 0 Xml File", Get<Label>("Lb_Export_Selected_Xml").Text);
            Assert.False(Get<Button>("Bt_Next").Enabled);
            Click("Bt_Cancel");
            Assert.True(frm.IsDisposed);
        }

        string Make(string dir, params string[] names)
        {
            Directory.CreateDirectory(dir);
            foreach (string name in names) File.WriteAllText(Path.Combine(dir, name), "new " + name);
            return dir;
        }

        T Get<T>(string name)
        {
            return (T)typeof(Import_Export.Import_Export).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(ie);
        }

        void Click(string name)
        {
            Get<Button>(name).PerformClick();
        }

        /// <summary>
        /// Clicks a browse button and answers the dialog it shows as a user would: the folder browser by opening
        /// the tree down to the folder, the file dialog by typing the names.
        /// </summary>
        void Browse(string button, string answer)
        {
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                foreach (Form f in Forms())
                {
                    if (f.GetType().Name != "DialogForm" || !f.Visible) continue;
                    timer.Stop();
                    var tree = Find<TreeView>(f, c => c.GetType().Name == "FolderBrowserTreeView");
                    if (tree != null) tree.SelectedNode = Open(tree.Nodes, answer);
                    else Find<ComboBox>(f, c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = answer;
                    Find<Button>(f, c => c.Text == "OK" || c.Text == "Open").PerformClick();
                }
            };
            timer.Start();
            try { Click(button); }
            finally { timer.Stop(); timer.Dispose(); }
        }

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

        /// <summary>Opens the XmlList window, checks the named files of this test's component and clicks OK.</summary>
        void PickXml(params string[] names)
        {
            Click("Bt_Export_Select_Xml");
            Form list = Forms().OfType<Import_Export.XmlList>().Single();
            var tree = (TreeView)typeof(Import_Export.XmlList).GetField("Tv_Xml", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(list);
            foreach (TreeNode component in tree.Nodes)
                if (component.Text == str_name)
                    foreach (TreeNode xml in component.Nodes)
                        xml.Checked = Array.IndexOf(names, xml.Text) != -1;
            Find<Button>(list, c => c.Text == "OK").PerformClick();
            Assert.False(ie.bl_has_xmllist);
        }

        static List<Form> Forms() => Application.OpenForms.Cast<Form>().ToList();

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
