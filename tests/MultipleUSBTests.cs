using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using eDriver_IO;
using Utility;
using Xunit;
using static Workbench.Tests.MainFormTests;

namespace Workbench.Tests
{
    /// <summary>
    /// Two adapters on the device stand-in (bin/eui_adapters.ini); each test puts back one adapter,
    /// the first one selected, and no remembered choice.
    /// </summary>
    public class MultipleUSBTests : IDisposable
    {
        static readonly string Adapters = Path.Combine(GlobalPaths.AppStartupFullPath, "eui_adapters.ini");

        public MultipleUSBTests()
        {
            File.WriteAllText(Adapters, "1:EUI-USB:0000:0001:0100:EUI000001\n2:EUI-USB:0000:0001:0100:EUI000002\n");
            Settings()["PID"] = "";
            Settings()["SN"] = "";
        }

        public void Dispose()
        {
            File.Delete(Adapters);
            Cls_eui.Eui_Usb_Select_EN(0, out byte[] err, 200);
            Settings()["PID"] = "";
            Settings()["SN"] = "";
            Settings().Save();
        }

        static ApplicationSettingsBase Settings() =>
            (ApplicationSettingsBase)Assembly.LoadFrom(Path.Combine(GlobalPaths.LibFolderFullPath, "Multiple_USB.dll"))
                .GetType("Multiple_USB.Properties.Settings").GetProperty("Default").GetValue(null);

        static string Connection()
        {
            Assert.Equal(1, Cls_edriverdll.Edriver_Conn_Version(out byte[] data, 50, out byte[] err, 200));
            return new string(data.Where(b => b > 32).Select(b => (char)b).ToArray());
        }

        static TWControl.TWControl Show(Form host)
        {
            var mu = Plugins.Create<TWControl.TWControl>("Multiple_USB");
            host.Controls.Add(mu);
            Ui.Boxes(() => host.Show());
            return mu;
        }

        static void Check(TWControl.TWControl mu, int row)
        {
            var dgv = Field<DataGridView>(mu, "dgv");
            dgv.Rows[row].Cells[0].Value = true;
            // A click on the check box raises both of the grid's click events.
            foreach (string handler in new[] { "dgv_CellClick", "dgv_CellContentClick" })
            {
                mu.GetType().GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(mu, new object[] { dgv, new DataGridViewCellEventArgs(0, row) });
            }
        }

        static List<string> Press(TWControl.TWControl mu, string button) => Ui.Boxes(() => Field<Button>(mu, button).PerformClick());

        [Fact]
        public void TheChosenAdapterIsSetInTheDriverAndRememberedForTheNextStart()
        {
            using (var host = new Form())
            {
                var mu = Show(host);
                var dgv = Field<DataGridView>(mu, "dgv");
                Assert.Equal(new[] { "EUI-USB", "EUI-USB" }, dgv.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[3].Value));
                Assert.False(Field<Button>(mu, "bt_set").Enabled);

                Check(mu, 1);
                Assert.Contains("Serial Number.......... EUI000002", Field<Label>(mu, "lb_device_properties").Text);
                Assert.Empty(Press(mu, "bt_verify"));
                Assert.Empty(Press(mu, "bt_reset"));
                var set = new List<int>();
                mu.GetType().GetEvent("AddressIsSet").AddEventHandler(mu,
                    Delegate.CreateDelegate(mu.GetType().GetEvent("AddressIsSet").EventHandlerType, set, typeof(List<int>).GetMethod("Add")));
                Assert.Equal(new[] { ": Set Device, USB Index: 1" }, Press(mu, "bt_set"));
                Assert.Equal(new[] { 1 }, set);
                Assert.Equal("EUI-USB_v0100_EUI000002", Connection());
            }

            Cls_eui.Eui_Usb_Select_EN(0, out byte[] err, 200);
            Settings().Reload();
            using (var host = new Form())
            {
                var mu = Show(host);
                Assert.Equal(true, Field<DataGridView>(mu, "dgv").Rows[1].Cells[0].Value);
                Assert.Equal("EUI-USB_v0100_EUI000002", Connection());
            }
        }

        [Fact]
        public void VerifyingAnAdapterThatIsGoneReportsItAndRefreshListsWhatIsLeft()
        {
            using (var host = new Form())
            {
                var mu = Show(host);
                Check(mu, 1);
                File.WriteAllText(Adapters, "1:EUI-USB:0000:0001:0100:EUI000001\n");
                Assert.Equal(new[] { "Message: Verify Device:  USB device 1 is not connected\0  " }, Press(mu, "bt_verify"));

                Press(mu, "bt_refresh");
                Assert.Equal(1, Field<DataGridView>(mu, "dgv").RowCount);
                Assert.Equal("EUI-USB_v0100_EUI000001", Connection());
            }
        }

        [Fact]
        public void TheStartOffersTheToolAndItsAddressReachesTheMainWindow()
        {
            var boxes = new List<string>();
            var f = Start(boxes);
            try
            {
                Assert.Contains(boxes, b => b.Contains("Multiple USB Devices have been detected!"));
                var tool = Application.OpenForms.OfType<Multiple_USB_Tool.Form1>().Single();
                var mu = (TWControl.TWControl)tool.Controls[0];
                Check(mu, 1);
                Press(mu, "bt_set");
                Assert.Equal(1, Field<int>(f, "int_selected_address"));
                tool.Close();
            }
            finally { Stop(f); }
        }

        [Fact]
        public void ThePaneToolSetsTheAdapterAndPostsItToTheMsaWindow()
        {
            var f = Start();
            try
            {
                Ui.Boxes(() => f.Tsb_L_R.PerformClick());
                var ms = Field<MenuStrip>(Field<Transceiver_Workbench_Customer.NavigationPane>(f, "Np"), "Ms");
                Ui.Boxes(() => ((ToolStripMenuItem)ms.Items[1]).DropDownItems[0].PerformClick());
                var tool = Application.OpenForms.OfType<Multiple_USB_Tool.Form1>().Last();
                var mu = (TWControl.TWControl)tool.Controls[0];
                Check(mu, 1);
                Assert.Equal(new[] { ": Set Device, USB Index: 1" }, Press(mu, "bt_set"));
                Assert.Equal("EUI-USB_v0100_EUI000002", Connection());
                tool.Close();
            }
            finally { Stop(f); }
        }
    }
}
