using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using eDriver_IO;
using Utility;
using Xunit;
using Panel = global::Simulation_Configuration.Simulation_Configuration;

namespace Workbench.Tests
{
    /// <summary>
    /// 016's panel created as the host creates it, against the device stand-in, which serves the files
    /// that simulation_mem.ini names (beside the exe) while edriver_user.ini says SIMULATION= ENABLE.
    /// </summary>
    public class SimulationConfigurationTests : IDisposable
    {
        static readonly string ServedFile = Path.Combine(Application.StartupPath, "simulation_memory.txt");
        static readonly string ShippedFile = Path.Combine(GlobalPaths.SimulationBackupDataFolderFullPath, "simulation_memory.txt");
        readonly string user = File.ReadAllText(GlobalPaths.EdriverUserFileFullPath);
        readonly string list = File.ReadAllText(GlobalPaths.SimulationMemFileFullPath);
        readonly byte[] served = File.Exists(ServedFile) ? File.ReadAllBytes(ServedFile) : null;
        readonly Form host = new Form();
        int modeSets;

        public void Dispose()
        {
            host.Close();
            File.WriteAllText(GlobalPaths.EdriverUserFileFullPath, user);
            File.WriteAllText(GlobalPaths.SimulationMemFileFullPath, list);
            if (served != null) File.WriteAllBytes(ServedFile, served);
            else File.Delete(ServedFile);
        }

        TWControl.TWControl Open()
        {
            var sc = Plugins.Create<TWControl.TWControl>("Simulation_Configuration");
            CountModeSets(sc);
            host.Controls.Add(sc);
            host.Show();
            return sc;
        }

        /// <summary>Typed access only once Create has loaded the plug-in from Lib/.</summary>
        void CountModeSets(TWControl.TWControl sc) => ((Panel)sc).ModeSet += () => modeSets++;

        static T Ctl<T>(Control c, string name) where T : Control => (T)c.Controls.Find(name, true)[0];

        static void ClickSwitch(Control sc) =>
            typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(sc.Controls.Find("Grb_Top", true)[0].Controls.OfType<PictureBox>().First(), new object[] { EventArgs.Empty });

        static byte Read(int addr)
        {
            Assert.Equal(1, Cls_edriver_mem_dll.Edriver_Mem_Read(0xA0, 0, addr, 1, 1, 7, 8, 0, out byte[] data, 1, out byte[] err, 300));
            return data[0];
        }

        [Fact]
        public void DefaultsThenABrowsedFileAreServedWhileSimulationIsOn()
        {
            File.WriteAllText(ServedFile, "A0 0094: 11\n");
            var sc = Open();
            var boxes = Ui.Boxes(() => Ctl<Button>(sc, "Bt_Back_To_Default_File").PerformClick());
            Assert.Equal(new[] { "Information: Do you really want to go back to default settings ?" }, boxes);
            Assert.Equal(File.ReadAllText(ShippedFile), File.ReadAllText(ServedFile));
            Assert.Equal(list, File.ReadAllText(GlobalPaths.SimulationMemFileFullPath));

            byte module = Read(0x94);
            string browsed = Path.Combine(Path.GetTempPath(), "sim_" + Guid.NewGuid().ToString("N").Substring(0, 8) + ".txt");
            File.WriteAllText(browsed, "A0 0094: 5A\n");
            try
            {
                ModuleSetupTests.Choose(() => Ctl<Button>(sc, "0").PerformClick(), browsed);
                Assert.Empty(Ui.Boxes(() => Ctl<Button>(sc, "Bt_Apply").PerformClick()));
                Assert.Equal("A0 0094: 5A\n", File.ReadAllText(ServedFile));

                ClickSwitch(sc);
                Assert.Contains("SIMULATION= ENABLE", File.ReadAllText(GlobalPaths.EdriverUserFileFullPath));
                Assert.Equal(0x5A, Read(0x94));

                ClickSwitch(sc);
                Assert.Contains("SIMULATION= BYPASS", File.ReadAllText(GlobalPaths.EdriverUserFileFullPath));
                Assert.Equal(module, Read(0x94));
                Assert.Equal(4, modeSets);
            }
            finally { File.Delete(browsed); }
        }

        [Fact]
        public void OnlyTheCountedFilesOfALongerListAreShownAndServed()
        {
            File.WriteAllText(GlobalPaths.SimulationMemFileFullPath,
                "MEMORY_MAP_NUM = 1\n!Module Memory:\nMEMORY_MAP_NAME = simulation_memory.txt\nMEMORY_MAP_NAME = missing.txt\n");
            File.WriteAllText(ServedFile, "A0 0094: 5A\n");
            var sc = Open();
            Assert.Single(Ctl<GroupBox>(sc, "Grb_File").Controls.OfType<TextBox>());
            ClickSwitch(sc);
            Assert.Equal(0x5A, Read(0x94));
        }
    }
}
