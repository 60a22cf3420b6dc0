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
    /// The Import and Export tool as the pane's File menu opens it, on folders made under the temp
    /// folder and files put into the exe folder (bin/), which each test takes back out.
    /// </summary>
    public class ImportExportTests : IDisposable
    {
        static readonly string Bin = GlobalPaths.AppStartupFullPath;
        static readonly string Sample = Path.Combine(Bin, "Log", "sample.xml");
        readonly string temp = Path.Combine(Path.GetTempPath(), "import_export_" + Guid.NewGuid().ToString("N"));
        readonly string user = GlobalPaths.EdriverUserFileFullPath, userText;
        readonly MainForm f;
        readonly Form tool;
        readonly Import_Export.Import_Export ie;

        public ImportExportTests()
        {
            userText = File.ReadAllText(user);
            Directory.CreateDirectory(Path.Combine(temp, "product", "Log"));
            File.WriteAllText(Sample, "<a>old</a>");
            f = Start();
            Ui.Boxes(() => f.Tsb_L_R.PerformClick());
            var ms = Field<MenuStrip>(Field<NavigationPane>(f, "Np"), "Ms");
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
            if (Directory.Exists(temp)) Directory.Delete(temp, true);
        }

        List<string> Next(Func<string, DialogResult> answer = null) =>
            Ui.Boxes(() => Field<Button>(ie, "Bt_Next").PerformClick(), answer ?? (text => DialogResult.OK));

        /// <summary>What a browse leaves behind after its dialog's OK: the path shown, the field set, Next enabled.</summary>
        void Browsed(string box, string field, object value, string shown)
        {
            Field<TextBox>(ie, box).Text = shown;
            ie.GetType().GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(ie, value);
            Field<Button>(ie, "Bt_Next").Enabled = true;
        }

        static DialogResult ImportButRestartLater(string text) =>
            text.Contains("Load succeed!") ? DialogResult.Cancel : DialogResult.OK;

        [Fact]
        public void SettingUpANewProductCopiesItsFilesLogsThemAndOffersTheRestart()
        {
            string product = Path.Combine(temp, "product");
            File.WriteAllText(Path.Combine(product, "edriver_user.ini"), userText + "# new product\r\n");
            File.WriteAllText(Path.Combine(product, "Log", "sample.xml"), "<a>product</a>");
            Next();
            Next();
            Assert.Equal("Import", Field<Button>(ie, "Bt_Next").Text);
            Browsed("Tb_Import_Path", "str_selected_import_folder_path", product, product);
            var boxes = Next(ImportButRestartLater);

            Assert.Contains(boxes, b => b.Contains("Load succeed!"));
            Assert.EndsWith("# new product\r\n", File.ReadAllText(user));
            Assert.Equal("<a>product</a>", File.ReadAllText(Sample));
            var log = File.ReadAllLines(GlobalPaths.ImportLogTxtFileFullPath);
            Assert.Contains(Path.Combine(Bin, "edriver_user.ini"), log);
            Assert.Contains(Sample, log);
        }

        [Fact]
        public void ImportingAnXmlFileOverwritesTheSameNamedFile()
        {
            string xml = Path.Combine(temp, "sample.xml");
            File.WriteAllText(xml, "<a>new</a>");
            Next();
            Field<ListBox>(ie, "Listb_Import_Func").SelectedIndex = 1;
            Next();
            Browsed("Tb_Import_Path", "strarr_selected_import_files_path", new[] { xml }, xml + ",");
            Next(ImportButRestartLater);
            Assert.Equal("<a>new</a>", File.ReadAllText(Sample));
        }

        [Fact]
        public void ExportingProductSettingsCopiesTheFilesAndLogsTheIniFiles()
        {
            string folder = Path.Combine(temp, "export");
            Field<RadioButton>(ie, "Rb_Export").Checked = true;
            Next();
            Next();
            Browsed("Tb_Export_Export_Path", "str_selected_export_folder_path1", folder, folder);
            Assert.Equal(new[] { "Information: Export Done!" }, Next());
            Assert.Equal(userText, File.ReadAllText(Path.Combine(folder, "edriver_user.ini")));
            Assert.True(File.Exists(Path.Combine(folder, "Log", "sample.xml")));
            Assert.Contains(Path.Combine(folder, "edriver_config.ini"), File.ReadAllLines(GlobalPaths.ExportLogTxtFileFullPath));
        }

        [Fact]
        public void ExportingXmlFilesChosenInTheListKeepsTheFolderChosenBefore()
        {
            string folder = Path.Combine(temp, "xml");
            Field<RadioButton>(ie, "Rb_Export").Checked = true;
            Next();
            Field<ListBox>(ie, "Listb_Export_Func").SelectedIndex = 1;
            Browsed("Tb_Export_Export_Path", "str_selected_export_folder_path1", folder, folder);
            Field<Button>(ie, "Bt_Export_Select_Xml").PerformClick();
            var list = Application.OpenForms.OfType<Import_Export.XmlList>().Single();
            var node = Field<TreeView>(list, "Tv_Xml").Nodes.Cast<TreeNode>().Single(n => n.Text == "Log");
            node.Nodes.Cast<TreeNode>().Single(n => n.Text == "sample").Checked = true;
            Field<Button>(list, "Bt_OK").PerformClick();
            Assert.Equal("Select 1 Xml File", Field<Label>(ie, "Lb_Export_Selected_Xml").Text);

            Next();
            Assert.Equal(folder, Field<TextBox>(ie, "Tb_Export_Export_Path").Text);
            Assert.Equal(new[] { "Information: Export Done!" }, Next());
            Assert.Equal("<a>old</a>", File.ReadAllText(Path.Combine(folder, "sample.xml")));
        }

        [Fact]
        public void AnEmptySelectionLeavesNothingToExportAndCancelClosesTheTool()
        {
            Field<RadioButton>(ie, "Rb_Export").Checked = true;
            Next();
            Field<ListBox>(ie, "Listb_Export_Func").SelectedIndex = 1;
            Next();
            Browsed("Tb_Export_Export_Path", "str_selected_export_folder_path1", temp, temp);
            Field<Button>(ie, "Bt_Export_Select_Xml").PerformClick();
            var list = Application.OpenForms.OfType<Import_Export.XmlList>().Single();
            Field<Button>(list, "Bt_OK").PerformClick();
            Assert.Equal("Select 0 Xml File", Field<Label>(ie, "Lb_Export_Selected_Xml").Text);
            Assert.False(Field<Button>(ie, "Bt_Next").Enabled);

            Field<Button>(ie, "Bt_Cancel").PerformClick();
            Assert.True(tool.IsDisposed);
        }
    }
}
