/*
 * Tests Multiple_USB's adapter chooser as a plug-in and as the tool form opened at startup or from
 * NavigationPane's menu. xUnit makes a new instance per test, so the constructor and Dispose wrap
 * each test. The constructor saves and blanks the remembered PID/SN and writes a two-adapter
 * eui_adapters.ini. Dispose disposes the forms, deletes the ini, selects adapter index 0 again and
 * saves the saved PID/SN back. Tick clicks a grid row through DataGridView's mouse handlers, Rows
 * flattens the grid to text, and Served asks the driver which adapter it is serving.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using eDriver_IO;
using Xunit;

namespace Workbench.Tests
{
    /// <summary>
    /// Multiple_USB's adapter chooser on the device stand-in with two adapters (its eui_adapters.ini), as a plug-in
    /// and as the tool form NavigationPane's Tool menu opens. Each test puts back the stand-in's adapters
    /// and selection and the remembered PID/SN it found.
    /// </summary>
    public class MultipleUsbTests : IDisposable
    {
        static readonly string Ini = Path.Combine(Application.StartupPath, "eui_adapters.ini");
        /// <summary>
        /// One adapter per line; Served's "EUI-B_v0200_SNB" is built from the second line's EUI-B,
        /// 0200 and SNB fields.
        /// </summary>
        const string Two = "1:EUI-A:0483:5740:0200:SNA\n2:EUI-B:0483:5741:0200:SNB\n";

        /// <summary>
        /// The plug-in's own Settings.Default, loaded by reflection from Lib/, so the indexer reads
        /// and writes the settings the plug-in uses.
        /// </summary>
        readonly ApplicationSettingsBase settings = (ApplicationSettingsBase)Assembly.LoadFrom(Path.Combine(Utility.GlobalPaths.LibFolderFullPath, "Multiple_USB.dll"))
            .GetType("Multiple_USB.Properties.Settings").GetProperty("Default").GetValue(null);
        readonly object pid, sn;
        readonly List<Form> forms = new List<Form>();

        public MultipleUsbTests()
        {
            pid = settings["PID"];
            sn = settings["SN"];
            settings["PID"] = settings["SN"] = "";
            File.WriteAllText(Ini, Two);
        }

        public void Dispose()
        {
            forms.ForEach(f => f.Dispose());
            File.Delete(Ini);
            // Puts the driver's selection back to index 0 before the remembered values are saved.
            Cls_eui.Eui_Usb_Select_EN(0, out byte[] err, 200);
            settings["PID"] = pid;
            settings["SN"] = sn;
            settings.Save();
        }

        Control Open(Control c)
        {
            // A plug-in control is hosted in a new Form; every form is kept for Dispose, and
            // showing it must raise no message box.
            var form = c as Form ?? new Form { Controls = { c } };
            forms.Add(form);
            Assert.Empty(Ui.Boxes(() => { form.Show(); Application.DoEvents(); }));
            return form;
        }

        /// <summary>The tool window its opener showed, closed at the end.</summary>
        Form Tool()
        {
            // Single() throws unless exactly one tool window is open.
            forms.Add(Application.OpenForms.OfType<Multiple_USB_Tool.Form1>().Single());
            return forms.Last();
        }

        static T Find<T>(Control form, Func<T, bool> which = null) where T : Control =>
            All(form).OfType<T>().First(which ?? (c => true));

        static IEnumerable<Control> All(Control c) => c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(All(x)));

        static List<string> Click(Control form, string button) =>
            Ui.Boxes(() => Find<Button>(form, b => b.Text == button).PerformClick());

        /// <summary>Ticks a row's Select box as a click on it does.</summary>
        static void Tick(Control form, int row)
        {
            // Sends MouseDown, MouseUp and MouseClick in that order at the centre of column 0's
            // cell; the overload taking MouseEventArgs is named so the lookup is unambiguous. A
            // cell not displayed yields an empty rectangle and a click at 0,0.
            var dgv = Find<DataGridView>(form);
            var r = dgv.GetCellDisplayRectangle(0, row, false);
            var e = new MouseEventArgs(MouseButtons.Left, 1, r.X + r.Width / 2, r.Y + r.Height / 2, 0);
            foreach (var on in new[] { "OnMouseDown", "OnMouseUp", "OnMouseClick" })
                typeof(DataGridView).GetMethod(on, BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { typeof(MouseEventArgs) }, null).Invoke(dgv, new object[] { e });
        }

        static string Served()
        {
            Assert.Equal(1, Cls_edriverdll.Edriver_Conn_Version(out byte[] data, 50, out byte[] err, 200));
            // Up to 50 bytes come back; the trailing NUL padding is trimmed.
            return System.Text.Encoding.ASCII.GetString(data).TrimEnd('\0');
        }

        /// <summary>
        /// A null cell value becomes "", so an unticked Select box gives a leading "|", as in
        /// "|0|1|EUI-A".
        /// </summary>
        static string Rows(Control form) => string.Join(",", Find<DataGridView>(form).Rows.Cast<DataGridViewRow>()
            .Select(r => string.Join("|", r.Cells.Cast<DataGridViewCell>().Select(c => "" + c.Value))));

        [Fact]
        public void AnAdapterTickedAndSetIsTheOneEveryLibraryThenServes()
        {
            var mu = (Multiple_USB.Multiple_USB)Plugins.Create<TWControl.TWControl>("Multiple_USB");
            int set = -1;
            // Records the address the plug-in reports when Set succeeds.
            mu.AddressIsSet += a => set = a;
            Open(mu);
            Assert.Equal("|0|1|EUI-A,|1|2|EUI-B", Rows(mu));
            // Set stays disabled until a row is ticked.
            Assert.False(Find<Button>(mu, b => b.Text == "Set").Enabled);

            Tick(mu, 1);
            Assert.Contains("Serial Number.......... SNB", Find<Label>(mu, l => l.Text.Contains("Vendor ID")).Text);
            Assert.Empty(Click(mu, "Verify"));
            Assert.Empty(Click(mu, "Reset"));
            // Set shows one box, reports address 1 for the second row, and switches the driver to
            // EUI-B.
            Assert.Equal(new[] { ": Set Device, USB Index: 1" }, Click(mu, "Set"));
            Assert.Equal(1, set);
            Assert.Equal("EUI-B_v0200_SNB", Served());

            // A third adapter chosen, then unplugged: Refresh lists the two left.
            File.WriteAllText(Ini, Two + "3:EUI-C:0483:5742:0200:SNC\n");
            Click(mu, "Refresh");
            Tick(mu, 2);
            Click(mu, "Set");
            File.WriteAllText(Ini, Two);
            Click(mu, "Refresh");
            Assert.Equal("|0|1|EUI-A,|1|2|EUI-B", Rows(mu));
        }

        [Fact]
        public void WithTwoAdaptersTheStartOpensTheToolWhoseAddressReachesTheMainWindowAndIsChosenAgainNextStart()
        {
            var boxes = new List<string>();
            // The boxes list passed to Start is where the startup message texts are gathered.
            var f = MainFormTests.Start(boxes);
            try
            {
                Assert.Contains(boxes, b => b.StartsWith("Multiple USB Devices: Multiple USB Devices have been detected!"));
                var tool = Tool();
                Tick(tool, 1);
                Click(tool, "Set");
                Assert.Equal(1, MainFormTests.Field<int>(f, "int_selected_address"));
                tool.Close();
            }
            finally { MainFormTests.Stop(f); }

            // The next start: the drivers serve their first adapter until told otherwise.
            Cls_eui.Eui_Usb_Select_EN(0, out byte[] err, 200);
            // Reload rereads the saved PID/SN, so the next start sees what Set stored; it then
            // ticks EUI-B and selects it in the driver.
            settings.Reload();
            f = MainFormTests.Start();
            try
            {
                var tool = Tool();
                Assert.Equal("False|0|1|EUI-A,True|1|2|EUI-B", Rows(tool));
                Assert.Equal("EUI-B_v0200_SNB", Served());
            }
            finally { MainFormTests.Stop(f); }
        }

        [Fact]
        public void VerifyingAnUnpluggedAdapterInThePanesToolShowsTheDriverErrorAndRefreshTakesTheOneLeft()
        {
            // The ini is absent at startup and written only before Tsb_L_R is clicked.
            File.Delete(Ini);
            var f = MainFormTests.Start();
            try
            {
                File.WriteAllText(Ini, Two);
                Ui.Boxes(() => f.Tsb_L_R.PerformClick());
                // The tool is reached through the pane's Np field, its MenuStrip Ms, the second
                // menu and its first item.
                var menu = (ToolStripMenuItem)MainFormTests.Field<MenuStrip>(MainFormTests.Field<Control>(f, "Np"), "Ms").Items[1];
                Ui.Boxes(() => menu.DropDownItems[0].PerformClick());
                var tool = Tool();
                Tick(tool, 1);
                Click(tool, "Set");
                Assert.Equal("EUI-B_v0200_SNB", Served());
                // Cutting the ini to its first line leaves only EUI-A; Verify then shows the
                // driver error, and Refresh lists and serves EUI-A.
                File.WriteAllText(Ini, Two.Split('\n')[0]);

                Assert.StartsWith("Message: Verify Device:  USB device 1 is not connected", Assert.Single(Click(tool, "Verify")));
                Assert.Empty(Click(tool, "Refresh"));
                Assert.Equal("True|0|1|EUI-A", Rows(tool));
                Assert.Equal("EUI-A_v0200_SNA", Served());
            }
            finally { MainFormTests.Stop(f); }
        }
    }
}
