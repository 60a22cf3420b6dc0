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
    /// 013 created through Cls_Interface.Create() as the hosts do, on a shown form, against the device stand-in.
    /// Data/QSFP28/MSA_Table holds the main program's tables (A0h/A2h lower and upper), Data/QSFP28/MSA the MSA
    /// program's (QSFP28 lower page and pages 00h-03h). The plug-in's own types are reached by reflection only: xunit
    /// reads the test signatures before Plugins.cs can resolve them from bin/Lib.
    /// </summary>
    public class MSATable256ByteTests
    {
        static MT Open(string source = null)
        {
            TWControl.TWControl.IsGUICustomerMode = false;
            var mt = Plugins.Create<MT>("MSA_Table_256Byte");
            if (source != null) Set(mt, "Str_Source_Path", source);
            var form = new Form { Width = 900, Height = 1000 };
            form.Controls.Add(mt);
            form.Show();
            Application.DoEvents();
            return mt;
        }

        static void Close(MT mt) => mt.FindForm().Close();

        static FieldInfo Field(MT mt, string name) => mt.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);

        static T F<T>(MT mt, string name) => (T)Field(mt, name).GetValue(mt);

        static void Set(MT mt, string name, object value) => Field(mt, name).SetValue(mt, value);

        static TextBox Cell(MT mt, int row, int col) => F<TextBox[][,]>(mt, "Tb_Data")[0][row, col];

        static void Click(Control c) => c.GetType().GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(c, new object[] { EventArgs.Empty });

        static void ReadTab(MT mt, int tab)
        {
            F<TabControl[]>(mt, "Tab_Tables")[0].SelectedIndex = tab;
            Assert.Empty(Ui.Boxes(() => Click(F<Button[]>(mt, "Bt_Read")[0])));
        }

        static byte Peek(int dev, int addr)
        {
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
                Assert.Equal(new[] { "A0h Lower", "A0h Upper", "A2h Lower", "A2h Upper" },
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
                Cell(mt, 8, 0).Text = "5A";
                Assert.Empty(Ui.Boxes(() => Click(F<Button[]>(mt, "Bt_Write")[0])));
                Assert.Equal(0x5A, Peek(0xA2, 0x80));

                Cell(mt, 8, 1).Text = "A5";
                mt.GetType().GetMethod("Tb_Data_KeyPress", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(mt, new object[] { Cell(mt, 8, 1), new KeyPressEventArgs('\r') });
                Assert.Equal(0xA5, Peek(0xA2, 0x81));
                Assert.Equal(System.Drawing.Color.Gold, Cell(mt, 8, 1).BackColor);
            }
            finally { Close(mt); Poke(0xA2, 0x80, 0); Poke(0xA2, 0x81, 0); }
        }

        [Fact]
        public void ClearBlanksThePageAndItsBuffer()
        {
            var mt = Open();
            try
            {
                ReadTab(mt, 1);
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
            byte before = Peek(0xA0, 0x90);
            try
            {
                F<TabControl[]>(mt, "Tab_Tables")[0].SelectedIndex = 1;
                Assert.Equal(new[] { "Information: Set Compare Buffer Done!" }, Ui.Boxes(() => Click(F<Button>(mt, "Bt_Set_Comp_Buf"))));
                Click(F<Button>(mt, "Bt_View_Comp_Buf"));
                Assert.Equal("11", Cell(mt, 8, 0).Text);

                Poke(0xA0, 0x90, (byte)(before ^ 0xFF));
                Click(F<CheckBox>(mt, "Chk_Comp_Buf"));
                ReadTab(mt, 1);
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
                for (int a = 0; a <= 0x3E; a++) sum += Peek(0xA0, a);
                F<CheckBox[]>(mt, "Chk_Checksum")[0].Checked = true;
                Assert.Empty(Ui.Boxes(() => Click(F<Button>(mt, "Bt_Calculate"))));
                Assert.Equal((sum & 0xFF).ToString("X2"), F<TextBox[]>(mt, "Tb_Checksum")[0].Text);

                Assert.Empty(Ui.Boxes(() => Click(F<Button>(mt, "Bt_Update"))));
                Assert.Equal(sum & 0xFF, Peek(0xA0, 0x3F));
            }
            finally { Close(mt); Poke(0xA0, 0x3F, before); }
        }

        [Fact]
        public void SetChecksumWithThePasswordRefusedWritesNothing()
        {
            var mt = Open();
            byte before = Peek(0xA0, 0x3F);
            try
            {
                mt.Bl_EN_PW = true;
                F<CheckBox[]>(mt, "Chk_Checksum")[0].Checked = true;
                Ui.Boxes(() => Click(F<Button>(mt, "Bt_Calculate")));
                var boxes = Ui.Boxes(() => Click(F<Button>(mt, "Bt_Update")));
                Assert.Single(boxes);
                Assert.StartsWith("Message: Load Password:", boxes[0]);
                Assert.Equal(before, Peek(0xA0, 0x3F));
            }
            finally { Close(mt); }
        }

        [Fact]
        public void SaveLoadEepromOpensTheMultiI2CSetupWithTheTablesAndRoundTrips()
        {
            var mt = Open();
            string file = Path.Combine(Path.GetTempPath(), "mt_" + Guid.NewGuid().ToString("N") + ".txt");
            File.WriteAllText(file, "");
            byte before = Peek(0xA2, 0x10);
            try
            {
                Click(F<Button>(mt, "Bt_Module_Setup"));
                var ms = Application.OpenForms.OfType<Module_Setup.MultiI2C_Module_Setup>().Single();
                Assert.Equal(new[] { "A0", "A0", "A2", "A2" }, ms.Str_Table_Dev);
                Assert.Equal(4, ms.StrArr_Table_Save_Load_Config.Length);

                ((TextBox)ms.Controls.Find("tb_savepath2", true)[0]).Text = file;
                Assert.Empty(Ui.Boxes(() => ((Button)ms.Controls.Find("bt_save_ok2", true)[0]).PerformClick()));
                Poke(0xA2, 0x10, (byte)(before ^ 0xFF));
                ((TextBox)ms.Controls.Find("tb_loadpath2", true)[0]).Text = file;
                Assert.Empty(Ui.Boxes(() => ((Button)ms.Controls.Find("bt_load_ok2", true)[0]).PerformClick()));
                Assert.Equal(before, Peek(0xA2, 0x10));
                ms.Close();
                Assert.True(F<Button>(mt, "Bt_Module_Setup").Enabled);
            }
            finally { Close(mt); Poke(0xA2, 0x10, before); File.Delete(file); }
        }

        [Fact]
        public void SaveLoadEepromOpensModuleSetupForTablesOnOneDevice()
        {
            var mt = Open(GlobalPaths.MSAFolderFullPath);
            try
            {
                Click(F<Button>(mt, "Bt_Module_Setup"));
                var ms = Application.OpenForms.OfType<Module_Setup.Module_Setup>().Single();
                Assert.Equal(0xA0, ms.Int_I2C_Addr);
                Assert.Equal(new[] { "0x0000", "0x0080", "0x0180", "0x0280", "0x0380" }, ms.Str_Table_Init_Addr);
                ms.Close();
            }
            finally { Close(mt); }
        }

        [Fact]
        public void TableMappingRewritesTheConfigAndTheTablesReload()
        {
            string ini = Path.Combine(GlobalPaths.MSATableDataFolderFullPath, "MSA_Config.ini");
            string original = File.ReadAllText(ini);
            var mt = Open();
            try
            {
                Click(F<Button>(mt, "Bt_Config_Tables"));
                var tm = Application.OpenForms.Cast<Form>().Single(f => f.Name == "Table_Mapping");
                var grid = tm.Controls.OfType<DataGridView>().Single();
                grid.Rows[2].Cells["Show"].Value = false;
                grid.Rows[3].Cells["Load"].Value = false;
                tm.Controls.OfType<Button>().Single(b => b.Text == "Save").PerformClick();

                Assert.Contains("0:0:3---A0h Lower,A0h Upper,A2h Upper", File.ReadAllText(ini));
                Assert.Contains("A2h Upper---1---0", File.ReadAllText(ini));
                Assert.Equal(new[] { "A0h Lower", "A0h Upper", "A2h Upper" },
                    F<TabControl[]>(mt, "Tab_Tables")[0].TabPages.Cast<TabPage>().Select(p => p.Text));
            }
            finally { Close(mt); File.WriteAllText(ini, original); }
        }

        [Fact]
        public void ReadingAQsfp28PageSelectsThatPageFirst()
        {
            var mt = Open(GlobalPaths.MSAFolderFullPath);
            Set(mt, "connectedModule", MT.Module.QSFP28);
            Set(mt, "QSFP28Page00TabIndex", 1); Set(mt, "QSFP28Page01TabIndex", 2); Set(mt, "QSFP28Page02TabIndex", 3); Set(mt, "QSFP28Page03TabIndex", 4);
            Set(mt, "pageSelectByteIndex", 0x7F);
            try
            {
                Poke(0xA0, 0x7F, 3);
                ReadTab(mt, 1);
                Assert.Equal(0, Peek(0xA0, 0x7F));
                Assert.Equal("11", Cell(mt, 8, 0).Text);
            }
            finally { Close(mt); Poke(0xA0, 0x7F, 0); }
        }

        /// <summary>The library's default parts as a public theme, which DockPanelSuite needs to show content.</summary>
        public class Theme : WeifenLuo.WinFormsUI.Docking.ThemeBase
        {
            public Theme()
            {
                var d = new WeifenLuo.WinFormsUI.Docking.DockPanel().Theme.Extender;
                Extender.AutoHideStripFactory = d.AutoHideStripFactory; Extender.AutoHideWindowFactory = d.AutoHideWindowFactory;
                Extender.DockIndicatorFactory = d.DockIndicatorFactory; Extender.DockOutlineFactory = d.DockOutlineFactory;
                Extender.DockPaneCaptionFactory = d.DockPaneCaptionFactory; Extender.DockPaneFactory = d.DockPaneFactory;
                Extender.DockPaneSplitterControlFactory = d.DockPaneSplitterControlFactory; Extender.DockPaneStripFactory = d.DockPaneStripFactory;
                Extender.DockWindowFactory = d.DockWindowFactory; Extender.FloatWindowFactory = d.FloatWindowFactory;
                Extender.PaneIndicatorFactory = d.PaneIndicatorFactory; Extender.PanelIndicatorFactory = d.PanelIndicatorFactory;
                Extender.WindowSplitterControlFactory = d.WindowSplitterControlFactory;
            }
        }

        [Fact]
        public void ZoomInFloatsAndEnlargesTheTableAndZoomOutDocksItBack()
        {
            TWControl.TWControl.IsGUICustomerMode = false;
            var main = new Form { Width = 1200, Height = 1000, IsMdiContainer = true };
            var panel = new WeifenLuo.WinFormsUI.Docking.DockPanel { Dock = DockStyle.Fill, Theme = new Theme() };
            main.Controls.Add(panel);
            main.Show();
            var content = new WeifenLuo.WinFormsUI.Docking.DockContent();
            var mt = Plugins.Create<MT>("MSA_Table_256Byte");
            mt.Name = "0,0";
            content.Controls.Add(mt);
            content.Show(panel, WeifenLuo.WinFormsUI.Docking.DockState.DockRight);
            Application.DoEvents();
            try
            {
                int width = mt.Width;
                Click(F<Button>(mt, "Bt_Zoom"));
                Assert.True(mt.Width > width);
                Assert.Equal(WeifenLuo.WinFormsUI.Docking.DockState.Float, content.DockState);
                Click(F<Button>(mt, "Bt_Zoom"));
                Assert.Equal(width, mt.Width);
                Assert.Equal(WeifenLuo.WinFormsUI.Docking.DockState.DockRight, content.DockState);
            }
            finally { main.Close(); }
        }
    }
}
