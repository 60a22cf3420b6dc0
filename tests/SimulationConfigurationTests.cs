/*
 * Tests drive the Simulation_Configuration control, either hosted in a bare Form or docked in the
 * main window that Start opens. They check what its switch, Apply and back-to-default buttons do
 * to the user file, the main window's title and connection label, and the served
 * simulation_module.txt. Private controls and arrays are reached by reflection through Field.
 * Temperature reads one byte through the driver, so a test can tell which memory file is in
 * effect. Tests that change the user file restore its text in finally.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using eDriver_IO;
using Transceiver_Workbench_Customer;
using Utility;
using Xunit;
using static Workbench.Tests.MainFormTests;

namespace Workbench.Tests
{
    public class SimulationConfigurationTests
    {
        /// <summary>
        /// Served is the file in the startup folder; Backup is the default copy that the defaults
        /// button must reproduce.
        /// </summary>
        static readonly string Served = Path.Combine(GlobalPaths.AppStartupFullPath, "simulation_module.txt");
        static readonly string Backup = Path.Combine(GlobalPaths.SimulationBackupDataFolderFullPath, "simulation_module.txt");

        /// <summary>
        /// Shows the host inside Ui.Boxes, so a message box raised while the control loads is
        /// answered instead of blocking the test.
        /// </summary>
        static TWControl.TWControl Show(Form host)
        {
            var sc = Plugins.Create<TWControl.TWControl>("Simulation_Configuration");
            host.Controls.Add(sc);
            Ui.Boxes(() => host.Show());
            return sc;
        }

        /// <summary>
        /// PictureBox has no PerformClick, so the protected OnClick is invoked to raise Click as a
        /// user click would.
        /// </summary>
        static void ClickSwitch(TWControl.TWControl sc) =>
            typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(Field<PictureBox>(sc, "Pb_Switch"), new object[] { EventArgs.Empty });

        static byte Temperature()
        {
            // The driver call must return 1; the first byte read is the one byte that the browsed
            // copy changes, so it tells the default data (0x19) from the applied data (0x2A).
            Assert.Equal(1, Cls_edriver_mem_dll.Edriver_Mem_Read(0xA0, 0, 0x16, 1, 1, 7, 8, 0, out byte[] data, 1, out byte[] err, 200));
            return data[0];
        }

        [Fact]
        public void TheSwitchAndInitPutTheMainWindowInSimulationModeAndBack()
        {
            // The user file's text is kept so that finally can undo the SIMULATION line the switch
            // rewrites.
            string user = GlobalPaths.EdriverUserFileFullPath, text = File.ReadAllText(user);
            var f = Start();
            try
            {
                Ui.Boxes(() => f.Ts_Navi.Items["Simulation Configuration"].PerformClick());
                // The navigation click docks the panel in a Form_TabDocked, and Single also
                // asserts that exactly one such tab exists.
                var sc = (TWControl.TWControl)f.dockPanel1.Contents.OfType<Form_TabDocked>().Single().Controls[0];

                ClickSwitch(sc);
                // Each switch click flips the user file's second line between ENABLE and BYPASS,
                // and only Init makes the title and connection label follow it.
                Assert.Equal("SIMULATION= ENABLE", File.ReadAllLines(user)[1]);
                Ui.Boxes(() => f.Tsb_Init.PerformClick());
                Assert.EndsWith("QSFP28_DEMO ( Simulation Mode )", f.Text);
                Assert.Equal("Simulation_QSFP28", f.Tsl_Conn.Text);

                ClickSwitch(sc);
                Assert.Equal("SIMULATION= BYPASS", File.ReadAllLines(user)[1]);
                Ui.Boxes(() => f.Tsb_Init.PerformClick());
                Assert.EndsWith("QSFP28_DEMO", f.Text);
            }
            finally
            {
                Stop(f);
                File.WriteAllText(user, text);
            }
        }

        [Fact]
        public void ThePanelListsTheSimulationMemoryFiles()
        {
            using (var host = new Form())
            {
                var sc = Show(host);
                Assert.Equal("Module EEPROM", Field<Label[]>(sc, "Lb").Single().Text);
                Assert.Equal("simulation_module.txt", Field<TextBox[]>(sc, "Tb").Single().Text);
            }
        }

        [Fact]
        public void AppliedFileIsServedInSimulationModeAndDefaultsComeBack()
        {
            string user = GlobalPaths.EdriverUserFileFullPath, text = File.ReadAllText(user);
            // A GUID in the name keeps runs apart; the copy differs from the backup only where 19
            // becomes 2A.
            string browsed = Path.Combine(Path.GetTempPath(), "browsed_" + Guid.NewGuid().ToString("N") + ".txt");
            File.WriteAllText(browsed, File.ReadAllText(Backup).Replace("A0 0010: 00 00 00 00 00 00 19", "A0 0010: 00 00 00 00 00 00 2A"));
            try
            {
                using (var host = new Form())
                {
                    var sc = Show(host);
                    byte module = Temperature();
                    // What Browse leaves behind after the file dialog's OK.
                    Field<TextBox[]>(sc, "Tb")[0].Text = browsed;
                    Field<string[]>(sc, "str")[0] = "";
                    // Assert.Empty checks that Apply raised no message box at all.
                    Assert.Empty(Ui.Boxes(() => Field<Button>(sc, "Bt_Apply").PerformClick()));
                    Assert.Equal("New Setting Applied", Field<Label>(sc, "Lb_Status").Text);

                    ClickSwitch(sc);
                    Assert.Equal(0x2A, Temperature());

                    // The confirmation box gets the default OK answer, so the defaults are
                    // restored and the served file equals the backup again.
                    var boxes = Ui.Boxes(() => Field<Button>(sc, "Bt_Back_To_Default_File").PerformClick());
                    Assert.Equal(new[] { "Information: Do you really want to go back to default settings ?" }, boxes);
                    Assert.Equal("Default Setting Applied", Field<Label>(sc, "Lb_Status").Text);
                    Assert.Equal(File.ReadAllText(Backup), File.ReadAllText(Served));
                    Assert.Equal(0x19, Temperature());

                    // After the defaults, Apply still renames the browsed file to the listed name.
                    Field<string[]>(sc, "str")[0] = "";
                    Assert.Empty(Ui.Boxes(() => Field<Button>(sc, "Bt_Apply").PerformClick()));
                    Assert.Equal(0x2A, Temperature());

                    // This click returns to bypass, so the read must match the value taken before
                    // anything was applied.
                    ClickSwitch(sc);
                    Assert.Equal(module, Temperature());
                }
            }
            finally
            {
                // Restores the user file and removes both the served and the browsed files.
                File.WriteAllText(user, text);
                File.Delete(Served);
                File.Delete(browsed);
            }
        }
    }
}
