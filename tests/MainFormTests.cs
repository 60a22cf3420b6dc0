/*
 * Drives the real main window through its startup, toolbar, tabs and navigation pane, and checks
 * what it shows and what it writes back to the ini, driver config, layout file and application
 * settings. Start builds and shows the form as the program does while Ui.Boxes collects the texts
 * of any message boxes, and Stop tears it down by disposal so nothing is saved. Tests that change
 * shared files or settings take a copy first and restore it in a finally block, so each test
 * leaves them as it found them. Private controls are reached by reflection through Field.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Transceiver_Workbench_Customer;
using Utility;
using Xunit;

namespace Workbench.Tests
{
    public class MainFormTests
    {
        /// <summary>Shows the main window as Program.Main does, answering its message boxes.</summary>
        internal static MainForm Start(List<string> boxes = null)
        {
            MainForm f = null;
            // DoEvents lets the messages queued by Show run, so the window's load work is done
            // before Start returns it.
            var texts = Ui.Boxes(() => { f = Program.CreateMainForm(); f.Show(); Application.DoEvents(); });
            // With no list given the box texts are dropped; with one, they are appended so the
            // caller can check what the start reported.
            boxes?.AddRange(texts);
            return f;
        }

        /// <summary>Ends the window without its close handler (which saves the ini, layout and settings).</summary>
        internal static void Stop(MainForm f)
        {
            // Dispose rather than Close, so the form's closing handler does not run; the pane is
            // disposed by hand through its private field Np.
            Field<NavigationPane>(f, "Np").Dispose();
            f.Dispose();
            // The customer mode its constructor set ends with it (Module_Setup's tests see the engineering parts).
            TWControl.TWControl.IsGUICustomerMode = false;
        }

        internal static T Field<T>(object o, string name)
        {
            // Public and NonPublic are both searched, so one helper reaches either kind of field;
            // a wrong name makes GetField return null and GetValue throw, and a wrong T throws an
            // InvalidCastException.
            return (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(o);
        }

        /// <summary>
        /// Single throws unless the toolbar holds exactly one combo box, so the missing-ini test
        /// checks the empty case with OfType instead.
        /// </summary>
        static ToolStripComboBox I2C(MainForm f) => f.Ts.Items.OfType<ToolStripComboBox>().Single();

        /// <summary>
        /// Items[button] finds the item by its Name and is null when there is none; the returned
        /// list holds the boxes the click raised, such as the already-opened notice.
        /// </summary>
        static List<string> Click(MainForm f, string button) =>
            Ui.Boxes(() => f.Ts_Navi.Items[button].PerformClick());

        [Fact]
        public void StartShowsProductAddressesAndNavigationButtons()
        {
            var f = Start();
            try
            {
                Assert.Equal("Transceiver Workbench™ Customer " + Application.ProductVersion + " QSFP28_DEMO", f.Text);
                // The addresses are hex text without a prefix: selecting "A2" is later seen by a
                // plug-in as 0xA2.
                Assert.Equal(new[] { "A0", "A1", "A2" }, I2C(f).Items.Cast<string>());
                Assert.Equal("A0", I2C(f).SelectedItem);
                Assert.Equal(Path.Combine(GlobalPaths.DataFolderFullPath, "Alignment", "RX_Alignment", "RX_Alignment.xml"), GlobalPaths.RxAlignmentXmlFileFullPath);
                foreach (string name in new[] { "MSA Table 256Byte", "Multiple USB", "Records Repeat", "Simulation Configuration" })
                {
                    Assert.NotNull(f.Ts_Navi.Items[name]);
                }
            }
            finally { Stop(f); }
        }

        [Fact]
        public void AMissingMainFormIniIsReportedAndTheStartGoesOn()
        {
            string ini = GlobalPaths.MainFormIniFileFullPath;
            // The ini is renamed away for the start and moved back in the outer finally, even when
            // Start or an assert throws.
            File.Move(ini, ini + ".bak");
            try
            {
                var boxes = new List<string>();
                var f = Start(boxes);
                try
                {
                    Assert.Contains(boxes, b => b.Contains("MainForm.ini") && b.Contains("can not be loaded"));
                    // Without the ini no address combo box is added to the toolbar, yet the title
                    // still ends with the module name.
                    Assert.Empty(f.Ts.Items.OfType<ToolStripComboBox>());
                    Assert.EndsWith("QSFP28_DEMO", f.Text);
                }
                finally { Stop(f); }
            }
            finally { File.Move(ini + ".bak", ini); }
        }

        [Fact]
        public void InitConfiguresTheDriverAndShowsTheAdapter()
        {
            var f = Start();
            try
            {
                Assert.Equal("EUI-USB_v0100_EUI000001", f.Tsl_Conn.Text);
                // Clearing the label first shows that Init writes the adapter name again, rather
                // than the start's text being left in place.
                f.Tsl_Conn.Text = "";
                Assert.Empty(Ui.Boxes(() => f.Tsb_Init.PerformClick()));
                Assert.Equal("EUI-USB_v0100_EUI000001", f.Tsl_Conn.Text);
                Assert.Equal(Color.White, f.Tsl_Conn.ForeColor);
            }
            finally { Stop(f); }
        }

        [Fact]
        public void ANavigationButtonOpensItsPlugInInATabOnce()
        {
            var f = Start();
            try
            {
                Click(f, "Simulation Configuration");
                var tab = f.dockPanel1.Contents.OfType<Form_TabDocked>().Single();
                Assert.Equal("Simulation Configuration", tab.DockHandler.TabText);
                Assert.IsType<Simulation_Configuration.Simulation_Configuration>(tab.Controls[0]);
                Assert.True(tab.Bl_BeShown);

                var boxes = Click(f, "Simulation Configuration");
                Assert.Contains(boxes, b => b.Contains("Simulation Configuration is already opened!"));
                // A second click on an open plug-in shows a box and adds no tab, so the dock panel
                // still holds exactly one content.
                Assert.Single(f.dockPanel1.Contents);
            }
            finally { Stop(f); }
        }

        [Fact]
        public void ChangingTheAddressReachesTheOpenTab()
        {
            var f = Start();
            try
            {
                Click(f, "Simulation Configuration");
                var tc = (TWControl.TWControl)f.dockPanel1.Contents.OfType<Form_TabDocked>().Single().Controls[0];
                Assert.Equal(0xA0, tc.I2C_Addr);
                // Setting SelectedItem raises the combo box's change event, which passes the new
                // address to the open plug-in: "A2" becomes 0xA2, that is 162.
                I2C(f).SelectedItem = "A2";
                Assert.Equal(0xA2, tc.I2C_Addr);
            }
            finally { Stop(f); }
        }

        [Fact]
        public void ClosingSavesTheLayoutAndTheNextStartRestoresTheTab()
        {
            string ini = GlobalPaths.MainFormIniFileFullPath, text = File.ReadAllText(ini);
            string layout = Path.Combine(GlobalPaths.LibFolderFullPath, Application.ProductName + ".config");
            var settings = (System.Configuration.ApplicationSettingsBase)typeof(MainForm).Assembly
                .GetType("Transceiver_Workbench_Customer.Properties.Settings").GetProperty("Default").GetValue(null);
            // The four settings the close handler writes are kept here and put back and saved in
            // the finally block.
            object saved = settings["form_configuration"], state = settings["mainformstate"], width = settings["mainform_width"], height = settings["mainform_height"];
            try
            {
                var f = Start();
                Click(f, "Simulation Configuration");
                I2C(f).SelectedItem = "A2";
                f.WindowState = FormWindowState.Normal;
                f.Size = new Size(900, 700);
                // Close, unlike Stop, runs the closing handler, which saves the dock layout, the
                // settings and the ini.
                Ui.Boxes(() => f.Close());
                Assert.True(File.Exists(layout));
                Assert.Equal("Simulation Configuration", settings["form_configuration"]);
                Assert.Equal("normal", settings["mainformstate"]);
                // 160 and 162 are the decimal values of A0 and A2, the first two numbers of the
                // saved entry.
                Assert.Contains("i2C---160:162:160", File.ReadAllText(ini));

                // The second start reads back what the first one's close saved: size, state and
                // the open tab.
                var g = Start();
                try
                {
                    Assert.Equal(new Size(900, 700), g.Size);
                    var tab = g.dockPanel1.Contents.OfType<Form_TabDocked>().Single();
                    Assert.Equal("Simulation Configuration", tab.Text);
                    Assert.IsType<Simulation_Configuration.Simulation_Configuration>(tab.Controls[0]);
                }
                finally { Stop(g); }
            }
            finally
            {
                File.WriteAllText(ini, text);
                File.Delete(layout);
                settings["form_configuration"] = saved;
                settings["mainformstate"] = state;
                settings["mainform_width"] = width;
                settings["mainform_height"] = height;
                // Save writes the restored values to disk, so later starts don't inherit the
                // test's window size or tab.
                settings.Save();
            }
        }

        [Fact]
        public void ThePaneShowsProductInfoAndVersions()
        {
            var f = Start();
            try
            {
                // Tsb_L_R toggles the pane: the first click shows it, the second at the end hides
                // it again.
                Ui.Boxes(() => f.Tsb_L_R.PerformClick());
                var np = Field<NavigationPane>(f, "Np");
                Assert.True(np.Visible);
                // Keyed by control Name; two controls with the same name would make ToDictionary
                // throw.
                var info = Field<GroupBox>(np, "Grb_Product_Info").Controls.Cast<Control>().ToDictionary(c => c.Name, c => c.Text);
                Assert.Equal("11", info["Identifier"]);
                Assert.Equal("240315", info["Date Code"]);
                Assert.Equal("35.500", info["Temperature"]);
                var versions = Field<GroupBox>(np, "Grb_TW_Version_Info").Controls.Cast<Control>().ToDictionary(c => c.Name, c => c.Text);
                Assert.Equal(Application.ProductVersion, versions["GUI Version"]);

                Ui.Boxes(() => f.Tsb_L_R.PerformClick());
                Assert.False(np.Visible);
            }
            finally { Stop(f); }
        }

        static List<string> ChooseHost(MainForm f, string name)
        {
            var np = Field<NavigationPane>(f, "Np");
            // The host selector is the third of the pane's setting combo boxes.
            var host = Field<ComboBox[]>(np, "Cmb_Setting")[2];
            host.SelectedItem = name;
            // The handler is invoked directly because setting SelectedItem from code does not
            // raise SelectionChangeCommitted, which WinForms raises only for user changes.
            return Ui.Boxes(() => np.GetType().GetMethod("Host_Connection_SelectionChangeCommitted", BindingFlags.Instance | BindingFlags.NonPublic)
                                             .Invoke(np, new object[] { host, EventArgs.Empty }));
        }

        [Fact]
        public void AHostWithoutAdapterFailsTheInitAndCanBeChangedBack()
        {
            // The driver config is copied before the host is changed and written back in the
            // finally block.
            string config = GlobalPaths.EdriverConfigFileFullPath, text = File.ReadAllText(config);
            var f = Start();
            try
            {
                Ui.Boxes(() => f.Tsb_L_R.PerformClick());
                var boxes = ChooseHost(f, "PARALLEL");
                Assert.Contains("HOST = PARALLEL", File.ReadAllText(config));
                Assert.Contains(boxes, b => b.Contains("Host PARALLEL: no such adapter is connected"));
                Assert.Equal("No Connection / Init Error", f.Tsl_Conn.Text);
                Assert.Equal(Color.Red, f.Tsl_Conn.ForeColor);
                // The first window is ended here so the next start reads the host back from the
                // config file.
                Stop(f);

                // The next start shows the file's host, and choosing EUI puts it back.
                f = Start();
                Ui.Boxes(() => f.Tsb_L_R.PerformClick());
                Assert.Equal("PARALLEL", Field<ComboBox[]>(Field<NavigationPane>(f, "Np"), "Cmb_Setting")[2].Text);
                ChooseHost(f, "EUI");
                Assert.Contains("HOST = EUI", File.ReadAllText(config));
                Assert.Equal("EUI-USB_v0100_EUI000001", f.Tsl_Conn.Text);
            }
            finally
            {
                Stop(f);
                File.WriteAllText(config, text);
            }
        }

        /// <summary>File's Import and Export and Tool's Multiple USB Tool are opened from this menu in their own tests.</summary>
        [Fact]
        public void ThePanesAboutMenuShowsTheProgramVersion()
        {
            var f = Start();
            try
            {
                Ui.Boxes(() => f.Tsb_L_R.PerformClick());
                // The About entry is found by its position, third in the pane's menu.
                Field<MenuStrip>(Field<NavigationPane>(f, "Np"), "Ms").Items[2].PerformClick();
                // Single fails if the click opened no About window or more than one.
                var about = Application.OpenForms.OfType<About>().Single();
                Assert.Equal("Version " + Application.ProductVersion, about.Controls["Lb_Version"].Text);
                about.Close();
            }
            finally { Stop(f); }
        }

        [Fact]
        public void ARestoredTabLeftUnshownIsFilledWhenItsPaneShowsIt()
        {
            string layout = Path.Combine(GlobalPaths.LibFolderFullPath, Application.ProductName + ".config");
            var settings = (System.Configuration.ApplicationSettingsBase)typeof(MainForm).Assembly
                .GetType("Transceiver_Workbench_Customer.Properties.Settings").GetProperty("Default").GetValue(null);
            object saved = settings["form_configuration"];
            var f = Start();
            Click(f, "Records Repeat");
            Click(f, "Multiple USB");
            // The layout is saved directly, without a close, and the settings below name both
            // tabs, comma-separated, in the order they were opened.
            f.dockPanel1.SaveAsXml(layout);
            Stop(f);
            // This change stays in memory only and is reset in the finally block without a Save.
            settings["form_configuration"] = "Records Repeat,Multiple USB";
            var g = Start();
            try
            {
                var tab = g.dockPanel1.Contents.OfType<Form_TabDocked>().Single(t => t.Text == "Records Repeat");
                // Of the two restored tabs only one is filled at start; "Records Repeat" stays
                // empty until it is shown.
                Assert.Empty(tab.Controls);
                // Activating the tab is what makes the main window load its plug-in into it.
                Ui.Boxes(() => tab.Activate());
                Assert.IsType<Records_Repeat.Records_Repeat>(Assert.Single(tab.Controls.Cast<Control>()));
            }
            finally
            {
                Stop(g);
                File.Delete(layout);
                settings["form_configuration"] = saved;
            }
        }

        [Fact]
        public void TheFirstTabLaysItsPlugInOutInsideTheWindow()
        {
            var f = Start();
            try
            {
                Click(f, "Multiple USB");
                var tc = f.dockPanel1.Contents.OfType<Form_TabDocked>().Single().Controls[0];
                // Counts the buttons whose bounds lie fully inside the plug-in's client area; all
                // four must, so the plug-in was sized to the tab.
                Assert.Equal(4, tc.Controls.OfType<Button>().Count(b => tc.ClientRectangle.Contains(b.Bounds)));
            }
            finally { Stop(f); }
        }
    }
}
