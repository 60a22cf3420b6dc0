/*
 * Exercises the MSA_Table_256Byte control on the MSA program's window through reflection: F reads
 * its fields by name, Click raises OnClick on any control, and Peek and Poke read and write the
 * module's bytes directly so the table can be checked against them. Each test opens the window
 * with Open, works on the first table set (index 0 of each control array), and in its finally
 * closes the window and puts back the module bytes it changed.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using eDriver_IO;
using Utility;
using Xunit;
using MT = TWControl.TWControl;

namespace Workbench.Tests
{
    /// <summary>
    /// MSA_Table_256Byte on the MSA Table tab of the window the MSA program's Program builds (QSFP28: Data/QSFP28/MSA holds
    /// its lower page and pages 00h-03h), against the device stand-in. The plug-in's own types are reached by
    /// reflection only: xunit reads the test signatures before Plugins.cs can resolve them from bin/Lib.
    /// </summary>
    public class MSATable256ByteTests
    {
        /// <summary>Selects the tab of an MSA program window that holds MSA_Table_256Byte and returns the table.</summary>
        internal static MT Table(Form form)
        {
            TabControl tabs = MsaTests.All<TabControl>(form).First();
            // The tab is picked by the type name of the control it holds, not by its title.
            tabs.SelectedTab = tabs.TabPages.Cast<TabPage>().Single(p => MsaTests.All<MT>(p).Any(c => c.GetType().Name == "MSA_Table_256Byte"));
            Application.DoEvents();
            return MsaTests.All<MT>(tabs.SelectedTab).Single(c => c.GetType().Name == "MSA_Table_256Byte");
        }

        /// <summary>Opens the MSA program's window (which runs without customer mode) and returns the table on its MSA Table tab.</summary>
        internal static MT Open()
        {
            MT.IsGUICustomerMode = false;
            Form form = MsaTests.MainWindow();
            // Opening the window must raise no box.
            Assert.Empty(Ui.Boxes(() => { form.Show(); Application.DoEvents(); }));
            return Table(form);
        }

        internal static void Close(MT mt) => mt.FindForm().Close();

        /// <summary>
        /// Finds the field whether public or not; a wrong name leaves GetField null and throws, and
        /// a wrong T fails the cast.
        /// </summary>
        internal static T F<T>(MT mt, string name) =>
            (T)mt.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(mt);

        /// <summary>
        /// Tb_Data holds one grid of text boxes per table set; a row holds 16 bytes and the column
        /// is the offset's low digit, so cell (8,0) is offset 0x80 and (9,0) is 0x90, as the tests
        /// below check against the module.
        /// </summary>
        static TextBox Cell(MT mt, int row, int col) => F<TextBox[][,]>(mt, "Tb_Data")[0][row, col];

        /// <summary>
        /// OnClick is protected, so it is invoked by reflection; the same call serves buttons,
        /// radio buttons and check boxes.
        /// </summary>
        static void Click(Control c) => c.GetType().GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(c, new object[] { EventArgs.Empty });

        static void ReadTab(MT mt, int tab)
        {
            // Tab_Tables holds one TabControl per table set; the page tab is chosen first so that
            // Read loads that page.
            F<TabControl[]>(mt, "Tab_Tables")[0].SelectedIndex = tab;
            Assert.Empty(Ui.Boxes(() => Click(F<Button[]>(mt, "Bt_Read")[0])));
        }

        static byte Peek(int dev, int addr)
        {
            // Reads one byte of device dev at addr straight from the module, past the table; 1 is
            // the success return.
            Assert.Equal(1, Cls_edriver_mem_dll.Edriver_Mem_Read(dev, 0, addr, 1, 1, 7, 8, 0, out byte[] data, 1, out byte[] err, 200));
            return data[0];
        }

        static void Poke(int dev, int addr, byte value) =>
            Assert.Equal(1, Cls_edriver_mem_dll.Edriver_Mem_Write(dev, 0, addr, 1, 1, 7, 8, 0, new[] { value }, out byte[] err, 200));

        [Fact]
        public void TablesInfoAndChecksumRowsLoadFromTheDataFiles()
        {
            var mt = Open();
            try
            {
                Assert.Equal(new[] { "Lower Page", "Page 00h", "Page 01h", "Page 02h", "Page 03h" },
                    F<TabControl[]>(mt, "Tab_Tables")[0].TabPages.Cast<TabPage>().Select(p => p.Text));
                Assert.Equal(new[] { "A0h Lower", "A0h Upper", "A2h Lower", "A2h Upper" }, F<CheckBox[]>(mt, "Chk_Checksum").Select(c => c.Text));
                Assert.False(Cell(mt, 8, 0).Enabled);
            }
            finally { Close(mt); }
        }

        [Fact]
        public void ReadShowsTheModuleBytesAndTheViewsSwitchBetweenHexAscAndDec()
        {
            var mt = Open();
            try
            {
                ReadTab(mt, 1);
                Assert.Equal("11", Cell(mt, 8, 0).Text);
                Assert.Equal("44", Cell(mt, 9, 4).Text);
                // The same byte 0x44 shows as the character D in ASC view and as 68 in DEC view,
                // and as 44 again after HEX.
                Click(F<RadioButton[]>(mt, "Rb_ASC")[0]);
                Assert.Equal("D", Cell(mt, 9, 4).Text);
                Click(F<RadioButton[]>(mt, "Rb_DEC")[0]);
                Assert.Equal("68", Cell(mt, 9, 4).Text);
                Click(F<RadioButton[]>(mt, "Rb_HEX")[0]);
                Assert.Equal("44", Cell(mt, 9, 4).Text);
            }
            finally { Close(mt); }
        }

        [Fact]
        public void WritePageAndWriteOneCellChangeTheModule()
        {
            var mt = Open();
            try
            {
                ReadTab(mt, 3);
                // Tab 3 is Page 02h, whose offset 0x80 is found at module address 0x0280 once
                // Write sends the page.
                Cell(mt, 8, 0).Text = "5A";
                Assert.Empty(Ui.Boxes(() => Click(F<Button[]>(mt, "Bt_Write")[0])));
                Assert.Equal(0x5A, Peek(0xA0, 0x0280));

                Cell(mt, 8, 1).Text = "44";
                MethodInfo enter = mt.GetType().GetMethod("Tb_Data_KeyPress", BindingFlags.Instance | BindingFlags.NonPublic);
                // Enter, passed to the private key handler, writes only that cell and marks it
                // gold.
                enter.Invoke(mt, new object[] { Cell(mt, 8, 1), new KeyPressEventArgs('\r') });
                Assert.Equal(0x44, Peek(0xA0, 0x0281));
                Assert.Equal(System.Drawing.Color.Gold, Cell(mt, 8, 1).BackColor);

                // In DEC view Enter writes nothing: the cell's "68" is not hex.
                ReadTab(mt, 3);
                Click(F<RadioButton[]>(mt, "Rb_DEC")[0]);
                Assert.Equal("68", Cell(mt, 8, 1).Text);
                Assert.Empty(Ui.Boxes(() => enter.Invoke(mt, new object[] { Cell(mt, 8, 1), new KeyPressEventArgs('\r') })));
                Assert.Equal(0x44, Peek(0xA0, 0x0281));
            }
            finally { Close(mt); Poke(0xA0, 0x0280, 0); Poke(0xA0, 0x0281, 0); Poke(0xA0, 0x7F, 0); }
        }

        [Fact]
        public void ClearBlanksThePageAndItsBuffer()
        {
            var mt = Open();
            try
            {
                ReadTab(mt, 1);
                // Clear must empty both the cells and the page's buffer: the HEX switch redraws
                // the cells, and they stay empty.
                Click(F<Button[]>(mt, "Bt_Clear")[0]);
                Assert.Equal("", Cell(mt, 8, 0).Text);
                Click(F<RadioButton[]>(mt, "Rb_HEX")[0]);
                Assert.Equal("", Cell(mt, 8, 0).Text);
            }
            finally { Close(mt); }
        }

        [Fact]
        public void CompareBufferIsSetFromTheModuleShownAndMarksChangedBytes()
        {
            var mt = Open();
            // Saved before any change so the finally can restore it.
            byte before = Peek(0xA0, 0x90);
            try
            {
                F<TabControl[]>(mt, "Tab_Tables")[0].SelectedIndex = 1;
                // Set Compare Buffer takes Page 00h straight from the module, with no Read on the
                // tab before it.
                Assert.Equal(new[] { "Information: Set Compare Buffer Done!" }, Ui.Boxes(() => Click(F<Button>(mt, "Bt_Set_Comp_Buf"))));
                Click(F<Button>(mt, "Bt_View_Comp_Buf"));
                Assert.Equal("11", Cell(mt, 8, 0).Text);

                // XOR with 0xFF flips every bit, so 0x90 now surely differs from the buffer.
                Poke(0xA0, 0x90, (byte)(before ^ 0xFF));
                Click(F<CheckBox>(mt, "Chk_Comp_Buf"));
                ReadTab(mt, 1);
                // With compare on, the changed byte at 0x90 (row 9) is marked LightSalmon, while
                // an unchanged one such as 0x80 stays white.
                Assert.Equal(System.Drawing.Color.LightSalmon, Cell(mt, 9, 0).BackColor);
                Assert.Equal(System.Drawing.Color.White, Cell(mt, 8, 0).BackColor);
            }
            finally { Close(mt); Poke(0xA0, 0x90, before); }
        }

        [Fact]
        public void PnSnAndRevReadTheModuleText()
        {
            var mt = Open();
            try
            {
                Assert.Empty(Ui.Boxes(() =>
                {
                    Click(F<Button>(mt, "Bt_Read_PN"));
                    Click(F<Button>(mt, "Bt_Read_SN"));
                    Click(F<Button>(mt, "Bt_Read_FW"));
                }));
                Assert.Equal("QSFP28-SR4-DEMO", F<TextBox>(mt, "Tb_PN").Text);
                Assert.Equal("DM24031500001", F<TextBox>(mt, "Tb_SN").Text);
                Assert.Equal("A0", F<TextBox>(mt, "Tb_FW").Text);
            }
            finally { Close(mt); }
        }

        [Fact]
        public void ChecksumCalculateAndSetGiveTheSumOfTheRange()
        {
            var mt = Open();
            byte before = Peek(0xA0, 0x3F);
            try
            {
                int sum = 0;
                // Sums bytes 0x00 to 0x3E of device A0h for the first range, "A0h Lower"; only the
                // low byte counts, so a sum of 0x1234 would show as "34".
                for (int a = 0; a <= 0x3E; a++) sum += Peek(0xA0, a);
                F<CheckBox[]>(mt, "Chk_Checksum")[0].Checked = true;
                Assert.Empty(Ui.Boxes(() => Click(F<Button>(mt, "Bt_Calculate"))));
                Assert.Equal((sum & 0xFF).ToString("X2"), F<TextBox[]>(mt, "Tb_Checksum")[0].Text);

                // Update writes that checksum into 0x3F, the byte after the range; the finally
                // puts the old value back.
                Assert.Empty(Ui.Boxes(() => Click(F<Button>(mt, "Bt_Update"))));
                Assert.Equal(sum & 0xFF, Peek(0xA0, 0x3F));
            }
            finally { Close(mt); Poke(0xA0, 0x3F, before); }
        }

        [Fact]
        public void TableMappingRewritesTheConfigAndTheTablesReload()
        {
            // The config is written back from this text in the finally.
            string ini = Path.Combine(GlobalPaths.MSAFolderFullPath, "MSA_Config.ini");
            string original = File.ReadAllText(ini);
            var mt = Open();
            try
            {
                Click(F<Button>(mt, "Bt_Config_Tables"));
                var tm = Application.OpenForms.Cast<Form>().Single(f => f.Name == "Table_Mapping");
                var grid = tm.Controls.OfType<DataGridView>().Single();
                // Hiding row 2, Page 01h, drops it from the tab list; clearing Load on row 3, Page
                // 02h, keeps its tab but changes its config line.
                grid.Rows[2].Cells["Show"].Value = false;
                grid.Rows[3].Cells["Load"].Value = false;
                tm.Controls.OfType<Button>().Single(b => b.Text == "Save").PerformClick();

                Assert.Contains("0:0:4---Lower Page,Page 00h,Page 02h,Page 03h", File.ReadAllText(ini));
                Assert.Contains("Page 02h---1---0", File.ReadAllText(ini));
                Assert.Equal(new[] { "Lower Page", "Page 00h", "Page 02h", "Page 03h" },
                    F<TabControl[]>(mt, "Tab_Tables")[0].TabPages.Cast<TabPage>().Select(p => p.Text));
            }
            finally { Close(mt); File.WriteAllText(ini, original); }
        }

        [Fact]
        public void ReadingAQsfp28PageSelectsThatPageFirst()
        {
            var mt = Open();
            try
            {
                // 0x7F is set to page 3 before Page 00h is read: the read must set it back to 0
                // and show Page 00h's byte at 0x80.
                Poke(0xA0, 0x7F, 3);
                ReadTab(mt, 1);
                Assert.Equal(0, Peek(0xA0, 0x7F));
                Assert.Equal("11", Cell(mt, 8, 0).Text);
            }
            finally { Close(mt); Poke(0xA0, 0x7F, 0); }
        }
    }
}
