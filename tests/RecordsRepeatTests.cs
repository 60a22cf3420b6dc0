/*
 * Tests Records_Repeat created through Plugins.Create and hosted in a Form, working on
 * module_memory.txt and a temp copy of the shipped records workbook. Click presses a button while
 * a timer fills or cancels any file dialog it opens and Ui.Boxes answers its message boxes. Loaded
 * chooses Repeat mode, browses to a file and loads its records. Each test restores
 * module_memory.txt's text and deletes its temp workbook.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using Records_Repeat;
using Utility;
using Xunit;

namespace Workbench.Tests
{
    /// <summary>
    /// Records_Repeat created through its Cls_Interface.Create() and hosted in a Form as the host's tab
    /// hosts it, run against the device stand-in with the shipped records workbook.
    /// </summary>
    public class RecordsRepeatTests
    {
        static readonly string Shipped = Path.Combine(GlobalPaths.DataFolderFullPath, "Records_Repeat", "Command_Records.xml");
        /// <summary>
        /// The module memory file in the test's base directory; its text is saved before a run and
        /// written back afterwards.
        /// </summary>
        static readonly string Memory = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "module_memory.txt");

        static TWControl.TWControl Open()
        {
            var rr = Plugins.Create<TWControl.TWControl>("Records_Repeat");
            // The form is sized to the control and shown so its handlers run as in the host's tab.
            var form = new Form { ClientSize = rr.Size };
            form.Controls.Add(rr);
            form.Show();
            return rr;
        }

        /// <summary>
        /// Searches all descendants by name and casts the first match; no match throws.
        /// </summary>
        static T Ctl<T>(Control c, string name) where T : Control => (T)c.Controls.Find(name, true)[0];

        static string[] Items(Control rr) => Ctl<ListBox>(rr, "ListB_Command").Items.Cast<object>().Select(o => o.ToString()).ToArray();

        /// <summary>Clicks a button, types path into any file dialog it shows (or cancels it when path is null) and answers its message boxes.</summary>
        static string Click(Control rr, string button, string path = null, DialogResult answer = DialogResult.OK)
        {
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                // ToList copies the open forms before clicking, since closing a dialog changes
                // Application.OpenForms. The timer's ticks run while the modal dialog pumps
                // messages.
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "DialogForm" && f.Visible).ToList())
                {
                    if (path == null) { f.Controls.OfType<Button>().First(b => b.Text == "Cancel").PerformClick(); continue; }
                    // The file-name box is the plain ComboBox with DropDown style; with path set,
                    // its text is filled and then Open or Save is pressed.
                    f.Controls.OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown && c.GetType() == typeof(ComboBox)).Text = path;
                    f.Controls.OfType<Button>().First(b => b.Text == "Open" || b.Text == "Save").PerformClick();
                }
            };
            timer.Start();
            // answer is the result given to message boxes; their texts are joined with newlines.
            try { return string.Join("\n", Ui.Boxes(() => Ctl<Button>(rr, button).PerformClick(), answer)); }
            finally { timer.Stop(); timer.Dispose(); }
        }

        static string Copy(string text = null)
        {
            // A fresh temp name from 8 hex digits of a new Guid, so tests never share a workbook.
            string path = Path.Combine(Path.GetTempPath(), "rr_" + Guid.NewGuid().ToString("N").Substring(0, 8) + ".xml");
            // With text null the shipped workbook is copied; "" gives an empty file.
            if (text == null) File.Copy(Shipped, path); else File.WriteAllText(path, text);
            return path;
        }

        static TWControl.TWControl Loaded(string file)
        {
            var rr = Open();
            Ctl<RadioButton>(rr, "Rb_Repeat").Checked = true;
            Click(rr, "Bt_Browse", file);
            // Browsing must leave the chosen path in Tb_Path before loading.
            Assert.Equal(file, Ctl<TextBox>(rr, "Tb_Path").Text);
            Click(rr, "Bt_Load_Records");
            return rr;
        }

        [Fact]
        public void RepeatRunsTheShippedRecordsOnTheModuleAndSavesWhatRan()
        {
            string file = Copy(), memory = File.ReadAllText(Memory);
            try
            {
                var rr = Loaded(file);
                // The shipped workbook holds four records; after Start the first three end Done,
                // and the fourth fails with a password box.
                Assert.Equal(4, Items(rr).Length);
                Assert.StartsWith("   0,DONE,NON,44454D4F", Items(rr)[0]);

                string boxes = Click(rr, "Bt_Start_Pause");
                string[] items = Items(rr);
                Assert.StartsWith("Done,   0,DONE,DONE,44454D4F", items[0]);
                Assert.StartsWith("Done,   1,", items[1]);
                Assert.StartsWith("Done,   2,DONE,DONE,12345678,12345678,", items[2]);
                Assert.StartsWith("Failed,   3,DONE,FAILED,DATA,DATA,", items[3]);
                Assert.Contains("Password not accepted", boxes);
                Assert.Contains("A0 0280: 12 34 56 78", File.ReadAllText(Memory));
                Assert.Equal("Start Repeat", Ctl<Button>(rr, "Bt_Start_Pause").Text);

                // Saving replaces the list with a single "Save Done!" line.
                Click(rr, "Bt_Save_Records");
                Assert.Equal(new[] { "Save Done!" }, Items(rr));
                XNamespace ss = "urn:schemas-microsoft-com:office:spreadsheet";
                // SpreadsheetML rows whose first cell is "&" are the value rows; cell 2 holds the
                // status and cell 4 the data, checked below.
                var rows = XDocument.Load(file).Descendants(ss + "Row").Select(r => r.Elements(ss + "Cell").Select(c => c.Value).ToArray()).Where(c => c[0] == "&").ToArray();
                Assert.Equal(new[] { "DONE", "DONE", "DONE", "FAILED" }, rows.Select(r => r[2]));
                Assert.Equal(new[] { "44454D4F204F50544943532020202020", "12345678", "12345678", "DATA" }, rows.Select(r => r[4]));
            }
            finally { File.WriteAllText(Memory, memory); File.Delete(file); }
        }

        [Fact]
        public void BreakpointPausesAfterItsStepAndResumeGoesOnFromThere()
        {
            string file = Copy(), memory = File.ReadAllText(Memory);
            try
            {
                var rr = Loaded(file);
                // Breakpoint 1 pauses after record 1: the button offers Resume and record 2 has
                // not run.
                Ctl<TextBox>(rr, "Tb_Breakpoint").Text = "1";
                Click(rr, "Bt_Start_Pause");
                Assert.Equal("Resume Repeat", Ctl<Button>(rr, "Bt_Start_Pause").Text);
                Assert.StartsWith("Done,   1,", Items(rr)[1]);
                Assert.StartsWith("   2,", Items(rr)[2]);

                Ctl<TextBox>(rr, "Tb_Breakpoint").Text = "";
                Ctl<TextBox>(rr, "Tb_Delay").Text = "100";
                // With the breakpoint cleared and a 100 ms delay, Start resumes at record 2 and is
                // still running, so the button reads Pause.
                Click(rr, "Bt_Start_Pause");
                Assert.StartsWith("Done,   2,", Items(rr)[2]);
                Assert.Equal("Pause Repeat", Ctl<Button>(rr, "Bt_Start_Pause").Text);
                Click(rr, "Bt_Stop");
                // Stop is followed by 400 ms of message pumping, after which record 3 must still
                // be unrun and the button back to Start.
                for (var t = DateTime.Now; DateTime.Now - t < TimeSpan.FromMilliseconds(400);) Application.DoEvents();
                Assert.StartsWith("   3,", Items(rr)[3]);
                Assert.Equal("Start Repeat", Ctl<Button>(rr, "Bt_Start_Pause").Text);
            }
            finally { File.WriteAllText(Memory, memory); File.Delete(file); }
        }

        [Fact]
        public void RecordSavesTheCommandsHandedToItAsAWorkbookThatLoadRecordsReadsBack()
        {
            string file = Copy("");
            try
            {
                var rr = (Records_Repeat.Records_Repeat)Open();
                // Answering Yes to the box for the empty file gets a Command_Records workbook
                // written into it.
                Click(rr, "Bt_Browse", file, DialogResult.Yes);
                Assert.Contains("Command_Records", File.ReadAllText(file));
                Click(rr, "Bt_Start_Pause");
                // While recording, the two commands handed to WriteCommand become list entries;
                // Move Up on index 1 puts the password command first before saving.
                rr.WriteCommand(Cls_Command_List.ConfigUI_Write_Command("MSA_Table", "Tx_Disable", 0xA0, 0, 0x56, 1, 1, 7, 8, 0, new byte[] { 0x0F }, "DONE"));
                rr.WriteCommand(Cls_Command_List.ConfigUI_PW("MSA_Table", "Password", 0xA0, 0, "FAILED"));
                Click(rr, "Bt_Stop");
                Ctl<ListBox>(rr, "ListB_Command").SelectedIndex = 1;
                Click(rr, "Bt_Move_Up");
                Click(rr, "Bt_Save_Records");
                Assert.Equal(new[] { "Save Done!" }, Items(rr));
                // Browse cancelled keeps the chosen file and what it holds.
                Click(rr, "Bt_Browse");
                Assert.Equal(file, Ctl<TextBox>(rr, "Tb_Path").Text);
                Assert.Contains("Tx_Disable", File.ReadAllText(file));
                rr.FindForm().Close();

                string[] items = Items(Loaded(file));
                Assert.Equal(2, items.Length);
                // Loading the saved file back gives two items in the moved order: the password
                // record first, then the write record with its fields in hex.
                Assert.StartsWith("   0,FAILED,NON,DATA,DATA,MSA_Table_PW,edriver_security_dll.dll,", items[0]);
                Assert.EndsWith(",Password,00A0,00000000", items[0]);
                Assert.Equal("   1,DONE,NON,0F,DATA,MSA_Table,edriver_mem_dll.dll,dll_edriver_mem_write,Tx_Disable,00A0,00000000,0056,01,01,07,08,00", items[1]);
            }
            finally { File.Delete(file); }
        }

        [Fact]
        public void AWorkbookWithAHeaderRowWithoutItsValueRowIsNotLoaded()
        {
            string text = File.ReadAllText(Shipped);
            int last = text.LastIndexOf("<Row");
            // Cuts out the last <Row> up to </Table>, leaving a header row with no value row;
            // loading must fail with both messages, an empty list and Start disabled.
            string file = Copy(text.Substring(0, last) + text.Substring(text.IndexOf("</Table>")));
            try
            {
                var rr = Open();
                Ctl<RadioButton>(rr, "Rb_Repeat").Checked = true;
                Click(rr, "Bt_Browse", file);
                string boxes = Click(rr, "Bt_Load_Records");
                Assert.Contains("Row Counts Wrong", boxes);
                Assert.Contains("Load Records Failed", boxes);
                Assert.Empty(Items(rr));
                Assert.False(Ctl<Button>(rr, "Bt_Start_Pause").Enabled);
            }
            finally { File.Delete(file); }
        }
    }
}
