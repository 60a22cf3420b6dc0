/*
 * Tests the forms that MSA_Table_256Byte's setup and firmware buttons open: EEPROM text save and
 * load, the two-device setup, a bootloader run from an Intel HEX file, a CSV setup built from a
 * memory map, the firmware image query and a missing bootloader XML. With opens the MSA window,
 * opens the form and closes both whatever the test does. Read and Write reach the module directly
 * to set bytes before a step and check them after it, and some tests restore those bytes in a
 * finally.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using eDriver_IO;
using Utility;
using Xunit;
using MT = TWControl.TWControl;

namespace Workbench.Tests
{
    /// <summary>
    /// Module_Setup's forms opened from the buttons of MSA_Table_256Byte on the MSA program's table tab (its Bt_Module_Setup_Click and Bt_FwImage_Control_Click),
    /// run against the device stand-in.
    /// </summary>
    public class ModuleSetupTests
    {
        /// <summary>The form of type T that the table's button opens.</summary>
        static T Opened<T>(MT mt, string button) where T : Form
        {
            MSATable256ByteTests.F<Button>(mt, button).PerformClick();
            // Single fails unless exactly one such form is open after the click.
            return Application.OpenForms.OfType<T>().Single();
        }

        /// <summary>Opens the MSA program's window, opens T from its table's button, runs test on it and closes both.</summary>
        static void With<T>(string button, Action<T> test) where T : Form
        {
            var mt = MSATable256ByteTests.Open();
            T form = null;
            // form is set inside the try, so if the form fails to open only the window is closed.
            try { test(form = Opened<T>(mt, button)); }
            finally { form?.Close(); MSATable256ByteTests.Close(mt); }
        }

        /// <summary>
        /// Searches all nested controls; an absent name throws on [0].
        /// </summary>
        static T Ctl<T>(Control form, string name) where T : Control => (T)form.Controls.Find(name, true)[0];

        static void Click(Control form, string name) => Ctl<Button>(form, name).PerformClick();

        static byte Read(int dev, int addr)
        {
            Assert.Equal(1, Cls_edriver_mem_dll.Edriver_Mem_Read(dev, 0, addr, 1, 1, 7, 8, 0, out byte[] data, 1, out byte[] err, 300));
            return data[0];
        }

        /// <summary>
        /// The length-derived arguments follow the data: two bytes give 2, 15 and 16.
        /// </summary>
        static void Write(int dev, int addr, params byte[] data) =>
            Assert.Equal(1, Cls_edriver_mem_dll.Edriver_Mem_Write(dev, 0, addr, 1, data.Length, data.Length * 8 - 1, data.Length * 8, 0, data, out byte[] err, 300));

        /// <summary>Types path into the file dialog that open shows and presses its Open/Save button.</summary>
        static void Choose(Action open, string path)
        {
            // A 50 ms timer, ticking while the dialog's loop runs, types the path into the plain
            // ComboBox among the dialog's own controls and presses Open or Save.
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                {
                    if (f.GetType().Name != "DialogForm" || !f.Visible) continue;
                    timer.Stop();
                    // The exact type check passes over combo box subclasses among the dialog's
                    // controls.
                    f.Controls.OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown && c.GetType() == typeof(ComboBox)).Text = path;
                    f.Controls.OfType<Button>().First(b => b.Text == "Open" || b.Text == "Save").PerformClick();
                }
            };
            timer.Start();
            try { open(); }
            finally { timer.Stop(); timer.Dispose(); }
        }

        static string Temp(string name)
        {
            // A unique name in the temp folder, created empty; each caller deletes it.
            string path = Path.Combine(Path.GetTempPath(), "ms_" + Guid.NewGuid().ToString("N").Substring(0, 8) + "_" + name);
            File.WriteAllText(path, "");
            return path;
        }

        [Fact]
        public void SaveEepromWritesTheTablesToTextAndLoadWritesThemBack()
        {
            string file = Temp("eeprom.txt");
            try
            {
                With<Module_Setup.Module_Setup>("Bt_Module_Setup", ms =>
                {
                    byte before = Read(0xA0, 0x94);
                    // The paths are set on the form's fields, not through a dialog.
                    ms.savepath = file;
                    Assert.Empty(Ui.Boxes(() => Click(ms, "bt_save_ok")));
                    Assert.NotEqual(0, new FileInfo(file).Length);

                    // Inverting 0x94 makes sure the load has something to put back.
                    Write(0xA0, 0x94, (byte)(before ^ 0xFF));
                    ms.loadpath = file;
                    Assert.Empty(Ui.Boxes(() => Click(ms, "bt_load_ok")));
                    Assert.Equal(before, Read(0xA0, 0x94));
                });
            }
            finally { File.Delete(file); }
        }

        /// <summary>CXP's tables are on two devices (A0h and A8h), so its table opens the multi-I2C setup.</summary>
        [Fact]
        public void MultiI2CSaveAndLoadUseTheSecondDeviceForItsTables()
        {
            // InProduct opens the CXP product's window and returns what the lambda returns; the
            // byte read after the load must be the saved 0x5A.
            Assert.Equal("5A", MsaPagesTests.InProduct("CXP", form =>
            {
                var ms = Opened<Module_Setup.MultiI2C_Module_Setup>(MSATable256ByteTests.Table(form), "Bt_Module_Setup");
                string file = Temp("a8.txt");
                Write(0xA8, 0x10, 0x5A);
                // The controls ending in 2 serve the second device, A8h.
                Ctl<TextBox>(ms, "tb_savepath2").Text = file;
                Click(ms, "bt_save_ok2");
                // Zeroed between save and load, so only the load can bring back 0x5A.
                Write(0xA8, 0x10, 0x00);
                Ctl<TextBox>(ms, "tb_loadpath2").Text = file;
                Click(ms, "bt_load_ok2");
                ms.Close();
                File.Delete(file);
                return Read(0xA8, 0x10).ToString("X2");
            }));
        }

        /// <summary>Runs the bootloader group's Load with IMAGE_A/CONFIG_A on an Intel HEX file of the given text, answering its boxes.</summary>
        static List<string> Bootload(Module_Setup.Module_Setup ms, string text)
        {
            string hex = Temp("image.hex");
            File.WriteAllText(hex, text);
            try
            {
                Ctl<ComboBox>(ms, "cmbbox_image").SelectedItem = "IMAGE_A";
                // Once IMAGE_A is picked, the data combo must show CONFIG_A.
                Assert.Equal("CONFIG_A", Ctl<ComboBox>(ms, "cmbbox_data").SelectedItem);
                // The path goes into both the field and the text box.
                ms.bl_load_path = hex;
                Ctl<TextBox>(ms, "tb_load_path_bl").Text = hex;
                var load = Ctl<Button>(ms, "btn_load_ok_bl");
                // The run's boxes show on its own thread; under the pointer they would start Mono's shared hover timer
                // there, which the main thread's next mouse motion then stops with that thread gone.
                Cursor.Position = new System.Drawing.Point(Screen.PrimaryScreen.Bounds.Right - 1, Screen.PrimaryScreen.Bounds.Bottom - 1);
                return Ui.Boxes(() =>
                {
                    load.PerformClick();
                    DateTime end = DateTime.Now.AddSeconds(20);
                    // The run ends when the load button is enabled again; messages are pumped
                    // meanwhile so its boxes get answered, for 20 seconds at most.
                    while (!load.Enabled && DateTime.Now < end) { Application.DoEvents(); System.Threading.Thread.Sleep(20); }
                });
            }
            finally { File.Delete(hex); }
        }

        [Fact]
        public void BootloaderRunsEnableInfoAndUpdatesFromAHexFile()
        {
            With<Module_Setup.Module_Setup>("Bt_Module_Setup", ms =>
            {
                // Intel HEX: 4 bytes at 0x0200, then the end record.
                const string hex = ":04020000DEADBEEFC2\r\n:00000001FF\r\n";
                Assert.StartsWith("Message: Bootloader processes complete successfully!", Assert.Single(Bootload(ms, hex)));
                // The next run shows what the module reports after the first: bootloader mode and the flash it wrote.
                // It starts once the first run's progress worker has seen the end (it looks every 300 ms).
                for (DateTime idle = DateTime.Now.AddSeconds(1); DateTime.Now < idle;) Application.DoEvents();
                Assert.Single(Bootload(ms, hex));
                // Rows as name=value, with the NUL padding cut from the values.
                Assert.Equal("Mode=Bootloader,Flash Bytes=16,Flash Sum=0338", string.Join(",", Ctl<DataGridView>(ms, "dataGridView_BL_Info").Rows
                    .Cast<DataGridViewRow>().Select(r => r.Cells[0].Value + "=" + r.Cells[1].Value.ToString().TrimEnd('\0'))));
            });
        }

        [Fact]
        public void BootloaderStopsAtAHexFileWithABadChecksumAndSaysWhy()
        {
            // The file differs from the good one only in the last byte of its first record, so
            // that record's check fails.
            With<Module_Setup.Module_Setup>("Bt_Module_Setup", ms =>
                Assert.StartsWith("Message: Bootloader: Loading image file process failed! IMAGE_A line 1: bad record or checksum",
                    Assert.Single(Bootload(ms, ":04020000DEADBEEFC3\r\n:00000001FF\r\n"))));
        }

        [Fact]
        public void CsvSetupCreatedFromTheModuleLoadsBackIntoIt()
        {
            string csv = Path.Combine(Path.GetTempPath(), "ms_" + Guid.NewGuid().ToString("N").Substring(0, 8) + "_setup.csv");
            // Byte 86 is saved so the finally can restore it.
            byte txDisable = Read(0xA0, 86);
            try
            {
                With<Module_Setup.Module_Setup>("Bt_Module_Setup", ms =>
                {
                    // The memory map is chosen through the file dialog.
                    Choose(() => Click(ms, "Bt_MemMap_Browse"), Path.Combine(GlobalPaths.TxtMemMapFolderFullPath, "QSFP28_MemMap.txt"));
                    Click(ms, "bt_save_csv_config");
                    var pick = Application.OpenForms.OfType<Module_Setup.Show_Memmap>().Single();
                    var list = Ctl<CheckedListBox>(pick, "Clb_Items");
                    for (int i = 0; i < list.Items.Count; i++)
                    {
                        string row = (string)list.Items[i];
                        // Only the Tx_Disable and Temp_High_Alarm rows are checked; a row begins
                        // with its name and a tab.
                        list.SetItemChecked(i, row.StartsWith("Tx_Disable\t") || row.StartsWith("Temp_High_Alarm\t"));
                    }
                    Click(pick, "Bt_OK");

                    Write(0xA0, 86, 0x05);
                    Write(0xA0, 0x0380, 0x4B, 0x00);
                    // Every box during the save browse is answered Yes.
                    Ui.Boxes(() => Choose(() => Click(ms, "bt_save_csv_browse"), csv), DialogResult.Yes);
                    Click(ms, "bt_save_csv_ok");
                    string[] lines = File.ReadAllLines(csv);
                    // A chosen item gives its own row and one per sub-field: 0x05 at byte 86
                    // yields Tx1_Disable 0x01, and the two bytes at 0x0380 give 0x4B00.
                    Assert.Contains("Tx_Disable,Tx_Disable,0x05", lines);
                    Assert.Contains("Tx_Disable,Tx1_Disable,0x01", lines);
                    Assert.Contains("Temp_High_Alarm,Temp_High_Alarm,0x4B00", lines);

                    // Both are cleared so the load has to write them back.
                    Write(0xA0, 86, 0x00);
                    Write(0xA0, 0x0380, 0x00, 0x00);
                    Choose(() => Click(ms, "bt_load_csv_browse"), csv);
                    Click(ms, "bt_load_csv_ok");
                    // The form reports success in listBox1.
                    Assert.Contains("Load Set Up File Succeeds !", Ctl<ListBox>(ms, "listBox1").Items.Cast<object>());
                    Assert.Equal(0x05, Read(0xA0, 86));
                    Assert.Equal(0x4B, Read(0xA0, 0x0380));
                });
            }
            finally { File.Delete(csv); Write(0xA0, 86, txDisable); }
        }

        [Fact]
        public void FirmwareImageQueryReportsTheModuleRegisters()
        {
            // CDB reply registers: status "completed", image B running, image A bad and image B valid.
            Write(0xA0, 0x7F80, 0x40);
            Write(0xA0, 0x7F83, 0x40, 0x21);
            With<Module_Setup.Firmware_Image_Control_CDB>("Bt_FwImage_Control", fic =>
            {
                // The query must raise no box and show the state read from those registers.
                Assert.Empty(Ui.Boxes(() => Click(fic, "Bt_query")));
                Assert.Equal("Image Present is Bad\n", Ctl<TextBox>(fic, "tb_image_A_status").Text);
                Assert.Equal("Valid Image Present\n", Ctl<TextBox>(fic, "tb_image_B_status").Text);
                Assert.Contains("Status Code: 0x1(completed)", Ctl<RichTextBox>(fic, "rtb_reply_code").Text);
            });
        }

        [Fact]
        public void MissingBootLoaderXmlWarnsAndTheFormStillOpens()
        {
            // Backslashes become slashes so File.Move finds the file; it is moved aside here and
            // moved back in the finally.
            string xml = GlobalPaths.InternalTableBootLoaderXmlFileFullPath.Replace('\\', '/');
            File.Move(xml, xml + ".away");
            var mt = MSATable256ByteTests.Open();
            Module_Setup.Module_Setup ms = null;
            try
            {
                var boxes = Ui.Boxes(() => ms = Opened<Module_Setup.Module_Setup>(mt, "Bt_Module_Setup"));
                // Opening shows a load warning that the file can not be loaded, yet the form still
                // opens.
                Assert.Contains(boxes, b => b.StartsWith("Load Warning") && b.Contains("can not be loaded"));
                Assert.True(ms.Visible);
            }
            finally { ms?.Close(); MSATable256ByteTests.Close(mt); File.Move(xml + ".away", xml); }
        }
    }
}
