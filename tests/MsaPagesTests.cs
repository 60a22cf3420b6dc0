/*
 * Drives the MSA window for the CFP, BOA and QSFP28 products, each inside a fresh app domain
 * prepared by InProduct. InProduct swaps the product's config and module files into bin/ and then
 * hands a check lambda to the new domain under the key "check". RunCheck, or a given body, runs
 * the window there and leaves its text under "result". InProduct returns that text after restoring
 * bin/, so each test ends in one Assert.Equal. Checks find controls with MsaTests' All, Click and
 * Row, and read module registers back through Cls_edriver_mem_dll to confirm what the page wrote.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using eDriver_IO;
using Utility;
using Xunit;
using static Workbench.Tests.MsaTests;

namespace Workbench.Tests
{
    /// <summary>
    /// The MSA program's CFP and BOA pages and its GUI self-test, through the window Program.Main runs, on the
    /// device stand-in. Each runs in its own app domain with bin/ set up for its product as the README's Run
    /// line says (as MsaTests does for the other module types).
    /// </summary>
    public class MsaPagesTests
    {
        /// <summary>
        /// Looks up a non-public instance method by name on the control's runtime type and calls it
        /// with EventArgs.Empty, so a handler such as OnClick or OnSelectionChangeCommitted runs as
        /// if the user had acted on the control.
        /// </summary>
        static void Raise(Control c, string handler) =>
            c.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(c, new object[] { EventArgs.Empty });

        static byte Read(int addr)
        {
            // Reads one byte from device 0xA0 with the same 1, 7, 8 arguments MsaTests.Write
            // derives for a one-byte length; any driver return other than 1 fails the test before
            // data is touched.
            Assert.Equal(1, Cls_edriver_mem_dll.Edriver_Mem_Read(0xA0, 0, addr, 1, 1, 7, 8, 0, out byte[] data, 1, out byte[] err, 300));
            return data[0];
        }

        /// <summary>A 16-bit register of an MDIO module (CFP), high byte first.</summary>
        static string Word(int addr)
        {
            // The 2, 15, 16 arguments follow the same length, length*8-1, length*8 pattern for two
            // bytes; data[0] is formatted first, so bytes 0x4B, 0x00 come back as "4B00".
            Assert.Equal(1, Cls_edriver_mem_dll.Edriver_Mem_Read(0xA0, 0, addr, 1, 2, 15, 16, 0, out byte[] data, 2, out byte[] err, 300));
            return data[0].ToString("X2") + data[1].ToString("X2");
        }

        /// <summary>
        /// In a new app domain with bin/ set up for product (its edriver_config.ini and module, user settings
        /// with user_ini's text when given), opens the window Main builds, runs check on it and returns what
        /// check returned, or what it threw, with the message boxes shown; or runs body there instead and
        /// returns the text it leaves in the domain's "result". bin/ is put back afterwards.
        /// </summary>
        internal static string InProduct(string product, Func<Form, string> check, string user_ini = null, CrossAppDomainDelegate body = null)
        {
            // bin is the running test's folder; data is the product's folder under Data next to
            // it.
            string bin = Application.StartupPath, data = Path.Combine(GlobalPaths.AppStartupParentFullPath, "Data", product);
            string[] files = { "edriver_config.ini", "module_memory.txt", "edriver_user.ini" };
            // Every one of the three files must already exist in bin/, since each is backed up as
            // .kept before anything changes; the finally block restores from these copies whatever
            // fails later.
            foreach (string f in files) File.Copy(Path.Combine(bin, f), Path.Combine(bin, f + ".kept"), true);
            AppDomain domain = null;
            try
            {
                // Only the config and module file come from the product folder, and only those it
                // has; a missing one leaves bin's current file in place.
                foreach (string f in files.Take(2).Where(f => File.Exists(Path.Combine(data, f))))
                    File.Copy(Path.Combine(data, f), Path.Combine(bin, f), true);
                // With user_ini null, bin's edriver_user.ini is used unchanged.
                if (user_ini != null) File.WriteAllText(Path.Combine(bin, files[2]), user_ini);
                // The new domain reuses the current setup information, so it loads from the same
                // base directory as the test run.
                domain = AppDomain.CreateDomain(product, null, AppDomain.CurrentDomain.SetupInformation);
                domain.SetData("check", check);
                // A given body replaces RunCheck entirely and check goes unused; the body must
                // store "result" itself, or GetData returns null.
                domain.DoCallBack(body ?? RunCheck);
                // The result is read out before the finally block unloads the domain.
                return (string)domain.GetData("result");
            }
            finally
            {
                // The domain is unloaded first, then each file is restored from its .kept copy and
                // the copies deleted; this runs even when setup or the callback threw.
                if (domain != null) AppDomain.Unload(domain);
                foreach (string f in files) File.Copy(Path.Combine(bin, f + ".kept"), Path.Combine(bin, f), true);
                foreach (string f in files) File.Delete(Path.Combine(bin, f + ".kept"));
            }
        }

        /// <summary>
        /// Runs inside the new domain: builds the window, shows it, pumps messages and calls check
        /// while Ui.Boxes gathers message-box texts. The returned text is check's result followed
        /// by each box, joined with "|". An exception becomes its ToString(). The form is closed
        /// and disposed in every case.
        /// </summary>
        static void RunCheck()
        {
            var check = (Func<Form, string>)AppDomain.CurrentDomain.GetData("check");
            var form = MainWindow();
            string result = null;
            try
            {
                var boxes = Ui.Boxes(() =>
                {
                    form.Show();
                    Application.DoEvents();
                    result = check(form);
                });
                // A check returning "05" with one box "Message: Test completed!" gives
                // "05|Message: Test completed!"; an empty result gives a leading "|".
                result = string.Join("|", new[] { result }.Concat(boxes));
            }
            catch (Exception e) { result = e.ToString(); }
            finally { form.Close(); form.Dispose(); }
            AppDomain.CurrentDomain.SetData("result", result);
        }

        [Fact]
        public void CfpPage_ShowsModuleHostLaneAndNetworkLanePartsAndRefreshesThem()
        {
            // The expected text is the page's type name, the three tab captions, a temperature
            // label on the first tab, a label on the second tab, and one row description from each
            // tab.
            Assert.Equal("CFP_MSA,Module,NetWork Lane,MSA Table,35.500,0.7943,Host Loopback,Tx Disable", InProduct("CFP", form =>
            {
                Click(form, "Refresh MSA Info");
                TabControl tab = All<TabControl>(form).First();
                // Controls[0] of the single MSA control is the product page, whose type name leads
                // the list.
                var texts = new[] { All<MSA.MSA>(form).Single().Controls[0].GetType().Name }.Concat(tab.TabPages.Cast<TabPage>().Select(t => t.Text)).ToList();
                texts.Add(All<Label>(tab.TabPages[0]).First(l => l.Text == "35.500").Text);
                // The second tab is selected before the second refresh, and its label is looked up
                // only after that refresh.
                tab.SelectedIndex = 1;
                Click(form, "Refresh MSA Info");
                texts.Add(All<Label>(tab.TabPages[1]).First(l => l.Text == "0.7943").Text);
                texts.Add(Row(tab.TabPages[0], "Host Loopback").Description);
                texts.Add(Row(tab.TabPages[1], "Tx Disable").Description);
                return string.Join(",", texts);
            }));
        }

        /// <summary>The 128-word table's part 1 (Module VR 1 at A000h): read, edit a word, write the page, then
        /// type the next register's word and press Enter (one register written, its neighbours kept).</summary>
        static TabPage CfpTable(Form form)
        {
            TabControl tab = All<TabControl>(form).First();
            // Index 2 is the third tab, "MSA Table" in the page test's caption list; DoEvents lets
            // the selection change be handled before the caller searches the page.
            tab.SelectedIndex = 2;
            Application.DoEvents();
            return tab.SelectedTab;
        }

        [Fact]
        public void CfpTable_ReadsAndWritesTheModuleWords()
        {
            // "4B00" is the word read into the grid; then A000h holds 5000 from the page Write,
            // A001h holds 1234 from Enter, and A002h keeps 0000.
            Assert.Equal("4B00,5000,1234,0000", InProduct("CFP", form =>
            {
                TabPage table = CfpTable(form);
                All<Button>(table).First(b => b.Text == "Read" && b.Name == "1").PerformClick();
                TextBox cell = All<TextBox>(table).First(t => t.Name == "1,0,0");
                string read = cell.Text;
                cell.Text = "5000";
                All<Button>(table).First(b => b.Text == "Write" && b.Name == "1").PerformClick();
                TextBox next = All<TextBox>(table).First(t => t.Name == "1,0,1");
                next.Text = "1234";
                // Calls Control.OnKeyPress with '\r', so the text box's KeyPress handlers run as
                // for the Enter key.
                typeof(Control).GetMethod("OnKeyPress", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(next, new object[] { new KeyPressEventArgs('\r') });
                return read + "," + Word(0xA000) + "," + Word(0xA001) + "," + Word(0xA002);
            }));
        }

        [Fact]
        public void CfpTable_FailedRead_SaysWhyAndLeavesTheGridAsItWas()
        {
            // The check returns the first cell's text, which must be empty once NULs and trailing
            // whitespace are stripped, followed by the single box naming the missing file.
            Assert.Equal("|Message: Read Data: No module: module_memory.txt not found", InProduct("CFP", form =>
            {
                TabPage table = CfpTable(form);
                string module = Path.Combine(Application.StartupPath, "module_memory.txt");
                // The module file is away only around the Read click and moved back in finally, so
                // the bin/ restore still finds it.
                File.Move(module, module + ".away");
                try { All<Button>(table).First(b => b.Text == "Read" && b.Name == "1").PerformClick(); }
                finally { File.Move(module + ".away", module); }
                return All<TextBox>(table).First(t => t.Name == "1,0,0").Text;
            }).Replace("\0", "").TrimEnd());
        }

        [Fact]
        public void BoaPage_RefreshesAndItsCheckBoxWritesItsBitAndReadsItBack()
        {
            // Clicking the box whose IO_Info ends in ",1" sets only the byte's bit 1, giving 02 at
            // 56h and a 1 in the row's second value; the module file is restored by InProduct, so
            // no byte is put back here.
            Assert.Equal("BOA_MSA,35.500,02,0,1,0,0", InProduct("BOA", form =>
            {
                Click(form, "Refresh MSA Info");
                string temp = All<Label>(form).First(l => l.Text == "35.500").Text;
                var row = Row(form, "Tx Disable");
                Raise(All<ctrl_alm.Ctrl_VALRERO_PictureBox>(row).First(b => b.IO_Info.EndsWith(",1")), "OnClick");
                return All<MSA.MSA>(form).Single().Controls[0].GetType().Name + "," + temp + "," + Read(0x56).ToString("X2") + "," + row.Values;
            }));
        }

        [Fact]
        public void BoaAutoUpdate_ReadsTheModuleUntilStopped()
        {
            // The check starts auto update with a click that returns only once updating stops.
            // Meanwhile the timer's ticks are handled inside that loop: the first writes the word
            // at 16h, and later ticks wait for "36.000" and click again to stop.
            Assert.Equal("36.000,Start Auto Update", InProduct("BOA", form =>
            {
                Button button = All<Button>(form).First(b => b.Text == "Start Auto Update");
                string seen = null;
                var timer = new Timer { Interval = 50 };
                timer.Tick += (s, e) =>
                {
                    // seen is null before the write, "" after it, and "36.000" once the label
                    // showed the new value.
                    if (seen == null)
                    {
                        Assert.Equal(1, Cls_edriver_mem_dll.Edriver_Mem_Write(0xA0, 0, 0x16, 1, 2, 15, 16, 0, new byte[] { 0x24, 0x00 }, out byte[] err, 300));
                        seen = "";
                    }
                    else if (All<Label>(form).Any(l => l.Text == "36.000"))
                    {
                        seen = "36.000";
                        button.PerformClick();
                    }
                };
                // Should the loop never let the window take a click, this ends it after 15 s.
                var done = new System.Threading.ManualResetEvent(false);
                new System.Threading.Thread(() => { if (!done.WaitOne(15000)) button.Text = "Start Auto Update"; }).Start();
                timer.Start();
                button.PerformClick();
                done.Set();
                timer.Stop();
                return seen + "," + button.Text;
            }));
        }

        [Fact]
        public void BoaPrbs_SetsPatternEnablesAndReadsCountersAndBer()
        {
            // Selecting index 3 in Cmb_Tx_Gen is expected to put 03 at 482h; the rightmost check
            // box and Read then fill the counter and BER boxes.
            Assert.Equal("03,02,0,12,0,3,0.00E+00,1.20E-08,0.00E+00,3.00E-09,1000000000", InProduct("BOA", form =>
            {
                DOM.PRBS prbs = All<DOM.PRBS>(form).Single();
                ComboBox tx = All<ComboBox>(prbs).Single(c => c.Name == "Cmb_Tx_Gen");
                tx.SelectedIndex = 3;
                Raise(tx, "OnSelectionChangeCommitted");
                Raise(All<CheckBox>(prbs).OrderBy(c => c.Left).Last(), "OnClick");
                Click(prbs, "Read");
                // Only non-empty boxes are listed; ordering by the bool puts Tb_PBC after every
                // other box, which are ordered by top and then left.
                var boxes = All<TextBox>(prbs).Where(t => t.Text != "").OrderBy(t => t.Name == "Tb_PBC").ThenBy(t => t.Top).ThenBy(t => t.Left);
                return Read(0x482).ToString("X2") + "," + Read(0x480).ToString("X2") + "," + string.Join(",", boxes.Select(t => t.Text));
            }));
        }

        [Fact]
        public void BoaRxPreEmphasis_ReadsAndWritesItsRegisters()
        {
            Assert.Equal("2,1,4,3,51", InProduct("BOA", form =>
            {
                // Sorting by top then left fixes the cells' screen order, so the first four are
                // the read values "2,1,4,3".
                var cells = All<DOM.newComboBox>(form).OrderBy(c => c.Top).ThenBy(c => c.Left).ToList();
                string read = string.Join(",", cells.Take(4).Select(c => c.Text));
                cells[0].SelectedIndex = 5;
                Raise(cells[0], "OnSelectionChangeCommitted");
                return read + "," + Read(0x3EC).ToString("X2");
            }));
        }

        [Fact]
        public void SelfTest_RunsTheScenarioAndWritesItsResults()
        {
            // The self-test writes its log under Data/Unit Test/Results; the folder is deleted in
            // finally, and Single() needs exactly one file there.
            string results = Path.Combine(GlobalPaths.DataFolderFullPath, "Unit Test", "Results");
            // TESTMODE is enabled only in the text handed to InProduct, so bin's edriver_user.ini
            // is restored afterwards; if that exact text is absent, the settings pass through
            // unchanged.
            string user = File.ReadAllText(Path.Combine(Application.StartupPath, "edriver_user.ini")).Replace("TESTMODE= DISABLE", "TESTMODE= ENABLE");
            try
            {
                Assert.Equal("05|Message: Test completed!", InProduct("QSFP28", form =>
                {
                    // The byte at 56h is written back after the test so the module is unchanged
                    // for the log checks and later tests.
                    byte kept = Read(0x56);
                    Click(form, "Test MSA Info");
                    string tx_disable = Read(0x56).ToString("X2");
                    Assert.Equal(1, Cls_edriver_mem_dll.Edriver_Mem_Write(0xA0, 0, 0x56, 1, 1, 7, 8, 0, new[] { kept }, out byte[] err, 300));
                    return tx_disable;
                }, user));
                string[] lines = File.ReadAllLines(Directory.GetFiles(results).Single());
                Assert.Equal(new[] { "A0,00,56,0,1\tA0,00,56,05\t--- Expected: 05, Actual: 05 ---\tTrue", "A0,00,56,2,1\tA0,00,56,05\t--- Expected: 05, Actual: 05 ---\tTrue" },
                    lines.Where(l => l.StartsWith("A0")));
            }
            finally { if (Directory.Exists(results)) Directory.Delete(results, true); }
        }
    }
}
