/*
 * Tests the MSA program's QSFP28 page in the current app domain, and holds the helpers
 * MsaPagesTests imports with using static. MainWindow builds the window through Program's
 * non-public CreateForm. Run shows it and returns the message-box texts Ui.Boxes gathered while
 * the check ran. Keeping snapshots module bytes and writes them back afterwards. Other module
 * types go through MsaPagesTests.InProduct with StartOtherType as the domain's body.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using eDriver_IO;
using Utility;
using Xunit;

namespace Workbench.Tests
{
    /// <summary>
    /// The MSA program through the window its Program.Main runs, on the device stand-in. The tests
    /// run for QSFP28 (bin/edriver_config.ini); another module type runs in its own app domain, started
    /// as the README's Run line says (its edriver_config.ini and module in bin/).
    /// </summary>
    public class MsaTests
    {
        /// <summary>
        /// CreateForm is found as a non-public static method and invoked with no arguments; its
        /// return is cast to Form.
        /// </summary>
        internal static Form MainWindow() =>
            (Form)typeof(MSA.MSA).Assembly.GetType("MSA.Program").GetMethod("CreateForm", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);

        /// <summary>
        /// Depth-first: each child comes before its own descendants, matches are taken at any
        /// depth, and c itself is never included, so First and Last pick by this order.
        /// </summary>
        internal static IEnumerable<T> All<T>(Control c) where T : Control =>
            c.Controls.Cast<Control>().SelectMany(x => (x is T t ? new[] { t } : new T[0]).Concat(All<T>(x)));

        /// <summary>
        /// The first button whose text matches exactly; First throws if there is none.
        /// </summary>
        internal static void Click(Control form, string text) => All<Button>(form).First(b => b.Text == text).PerformClick();

        static Label Cell(Control form, string text) => All<Label>(form).First(l => l.Text == text);

        internal static ctrl_alm.Ctrl_VALRERO_H_M_new Row(Control form, string name) =>
            All<ctrl_alm.Ctrl_VALRERO_H_M_new>(form).First(r => r.Description == name);

        static byte Read(int dev, int addr)
        {
            Assert.Equal(1, Cls_edriver_mem_dll.Edriver_Mem_Read(dev, 0, addr, 1, 1, 7, 8, 0, out byte[] data, 1, out byte[] err, 300));
            return data[0];
        }

        /// <summary>
        /// The two bit arguments are derived from the byte count: one byte gives 7, 8; two bytes
        /// give 15, 16.
        /// </summary>
        static void Write(int dev, int addr, params byte[] data) =>
            Assert.Equal(1, Cls_edriver_mem_dll.Edriver_Mem_Write(dev, 0, addr, 1, data.Length, data.Length * 8 - 1, data.Length * 8, 0, data, out byte[] err, 300));

        /// <summary>Opens the window, lets its page load (QSFP28 refreshes there), runs check and closes it.</summary>
        static List<string> Run(Action<Form> check)
        {
            Form form = MainWindow();
            try
            {
                return Ui.Boxes(() =>
                {
                    form.Show();
                    Application.DoEvents();
                    check(form);
                });
            }
            finally { form.Close(); form.Dispose(); }
        }

        /// <summary>Module bytes a test changes, put back afterwards.</summary>
        static void Keeping(int addr, int count, Action test)
        {
            // One read per byte from addr up to addr+count-1; finally writes them all back in one
            // call even when test throws.
            byte[] kept = Enumerable.Range(addr, count).Select(a => Read(0xA0, a)).ToArray();
            try { test(); }
            finally { Write(0xA0, addr, kept); }
        }

        [Fact]
        public void Start_ShowsTheWindowTitledMsaWithThePageOfTheModuleTypeReadFromTheModule()
        {
            // Run returns the texts of message boxes shown, so Assert.Empty requires that none
            // appeared.
            Assert.Empty(Run(form =>
            {
                Assert.Equal("MSA", form.Text);
                Assert.IsType<MSA.QSFP28_MSA>(All<MSA.MSA>(form).Single().Controls[0]);
                Assert.Equal(new[] { "DOM and Ctrl_FAWS", "MSA Table" }, All<TabControl>(form).First().TabPages.Cast<TabPage>().Select(t => t.Text));
                Cell(form, "35.500");
                Cell(form, "7.700");
            }));
        }

        /// <summary>Runs check in the window of a test's own app domain; what it returns or throws comes back as text.</summary>
        static void RunInDomain(Func<Form, string> check)
        {
            string result = null;
            try { Assert.Empty(Run(form => result = check(form))); }
            catch (Exception e) { result = e.ToString(); }
            AppDomain.CurrentDomain.SetData("result", result);
        }

        /// <summary>
        /// A static method, so the delegate InProduct hands to DoCallBack has no target object.
        /// </summary>
        static void StartOtherType() => RunInDomain(form =>
        {
            Click(form, "Refresh MSA Info");
            Cell(form, "35.500");
            return All<MSA.MSA>(form).Single().Controls[0].GetType().Name;
        });

        [Theory]
        [InlineData("QSFP", "TOPAZ_MSA")]
        [InlineData("XFP", "XFP_MSA")]
        [InlineData("CXP", "CXP_MSA")]
        public void Start_OtherModuleTypes_ShowTheirPagesAndRefreshFromTheirModule(string product, string page)
        {
            // check is null because body replaces RunCheck.
            Assert.Equal(page, MsaPagesTests.InProduct(product, null, body: StartOtherType));
        }

        [Fact]
        public void Refresh_ColoursValuesPastThresholdsAndShowsFlagBits()
        {
            // Nested Keeping restores the byte at 03h and the word at 16h; the written values are
            // expected to show as a coloured "80.000" cell and Tx LOS "0,1,0,0".
            Keeping(0x03, 1, () => Keeping(0x16, 2, () => Assert.Empty(Run(form =>
            {
                Write(0xA0, 0x03, 0x20);
                Write(0xA0, 0x16, 0x50, 0x00);
                Click(form, "Refresh MSA Info");
                Assert.Equal(Color.FromArgb(255, 138, 128), Cell(form, "80.000").BackColor);
                Assert.Equal("0,1,0,0", Row(form, "Tx LOS").Values);
                Assert.Equal("0,0,0,0", Row(form, "Rx LOS").Values);
            }))));
        }

        [Fact]
        public void AutoUpdate_ReadsTheModuleUntilStopped()
        {
            Keeping(0x16, 2, () => Assert.Empty(Run(form =>
            {
                Click(form, "Start Auto Update");
                Write(0xA0, 0x16, 0x24, 0x00);
                DateTime end = DateTime.Now.AddSeconds(10);
                while (!All<Label>(form).Any(l => l.Text == "36.000") && DateTime.Now < end) Application.DoEvents();
                Cell(form, "36.000");
                Click(form, "Stop Auto Update");
                // Last() relies on All's depth-first order ending at the auto update button.
                Assert.Equal("Start Auto Update", All<Button>(form).Last().Text);
            })));
        }

        [Fact]
        public void ControlCheckBox_WritesItsBitAndReadsItBack()
        {
            Keeping(0x56, 1, () => Assert.Empty(Run(form =>
            {
                Write(0xA0, 0x56, 0x00);
                // The ",2" box sets bit 2 of a cleared byte, giving 04h; writing 01h and
                // refreshing then shows 1 in the row's first value.
                var box = All<ctrl_alm.Ctrl_VALRERO_PictureBox>(Row(form, "Tx Disable")).First(b => b.IO_Info.EndsWith(",2"));
                typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(box, new object[] { EventArgs.Empty });
                Assert.Equal(0x04, Read(0xA0, 0x56));
                Write(0xA0, 0x56, 0x01);
                Click(form, "Refresh MSA Info");
                Assert.Equal("1,0,0,0", Row(form, "Tx Disable").Values);
            })));
        }

        [Fact]
        public void PageWithAMissingWorkbook_SaysSoAndBuildsAndRefreshesTheRest()
        {
            // The workbook is moved away for the whole test and back in finally; the window must
            // still build, leave out the Tx LOS row, refresh the rest, and show exactly one
            // warning box.
            string file = Path.Combine(GlobalPaths.MSAFolderFullPath, "Lanes_Ctrl_FAWS.xml");
            File.Move(file, file + ".away");
            try
            {
                var boxes = Run(form =>
                {
                    Assert.DoesNotContain(All<ctrl_alm.Ctrl_VALRERO_H_M_new>(form), r => r.Description == "Tx LOS");
                    Click(form, "Refresh MSA Info");
                    Cell(form, "7.700");
                });
                Assert.Equal("Load Warning: " + file + "can not be loaded,\r\nplease check if it does not exist or is used by other program.", boxes.Single());
            }
            finally { File.Move(file + ".away", file); }
        }
    }
}
