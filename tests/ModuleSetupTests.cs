using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using eDriver_IO;
using Utility;
using Xunit;

namespace Workbench.Tests
{
    /// <summary>
    /// 010's forms opened as 013's MSA table opens them (MSA_Table_256Byte.7.cs:369-500), run against the
    /// device stand-in.
    /// </summary>
    public class ModuleSetupTests
    {
        static readonly string[] Names = { "---" };

        /// <summary>The MSA program, which opens these forms with all their groups, runs without customer mode.</summary>
        public ModuleSetupTests() => TWControl.TWControl.IsGUICustomerMode = false;

        /// <summary>What 013 hands Module_Setup for a QSFP28 table on one device: lower page and upper page 00.</summary>
        static Module_Setup.Module_Setup OpenModuleSetup()
        {
            var ms = new Module_Setup.Module_Setup();
            ms.Str_Table_Dev = "0xA0---0xA0".Split(Names, StringSplitOptions.RemoveEmptyEntries);
            ms.Int_I2C_Addr = Convert.ToInt32(ms.Str_Table_Dev[0].Trim(), 16);
            ms.Int_Comm_Frame = Convert.ToInt32("0x00", 16);
            ms.Str_Table_Init_Addr = "0x0000---0x0080".Split(Names, StringSplitOptions.RemoveEmptyEntries);
            ms.Str_Table_Data_Format = "1---1".Split(Names, StringSplitOptions.RemoveEmptyEntries);
            ms.Str_Table_Data_Length = "0x80---0x80".Split(Names, StringSplitOptions.RemoveEmptyEntries);
            ms.StrArr_Table_Save_Load_Config = "Lower Page---1---1#Upper Page 00---1---1".Split('#');
            ms.IsMSATable = true;
            ms.Show();
            return ms;
        }

        static T Ctl<T>(Control form, string name) where T : Control => (T)form.Controls.Find(name, true)[0];

        static void Click(Control form, string name) => Ctl<Button>(form, name).PerformClick();

        static byte Read(int dev, int addr)
        {
            Assert.Equal(1, Cls_edriver_mem_dll.Edriver_Mem_Read(dev, 0, addr, 1, 1, 7, 8, 0, out byte[] data, 1, out byte[] err, 300));
            return data[0];
        }

        static void Write(int dev, int addr, params byte[] data) =>
            Assert.Equal(1, Cls_edriver_mem_dll.Edriver_Mem_Write(dev, 0, addr, 1, data.Length, data.Length * 8 - 1, data.Length * 8, 0, data, out byte[] err, 300));

        /// <summary>Types path into the file dialog that open shows and presses its Open/Save button.</summary>
        static void Choose(Action open, string path)
        {
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                {
                    if (f.GetType().Name != "DialogForm" || !f.Visible) continue;
                    timer.Stop();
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
            string path = Path.Combine(Path.GetTempPath(), "ms_" + Guid.NewGuid().ToString("N").Substring(0, 8) + "_" + name);
            File.WriteAllText(path, "");
            return path;
        }

        [Fact]
        public void SaveEepromWritesTheTablesToTextAndLoadWritesThemBack()
        {
            var ms = OpenModuleSetup();
            string file = Temp("eeprom.txt");
            try
            {
                byte before = Read(0xA0, 0x94);
                ms.savepath = file;
                Assert.Empty(Ui.Boxes(() => Click(ms, "bt_save_ok")));
                Assert.NotEqual(0, new FileInfo(file).Length);

                Write(0xA0, 0x94, (byte)(before ^ 0xFF));
                ms.loadpath = file;
                Assert.Empty(Ui.Boxes(() => Click(ms, "bt_load_ok")));
                Assert.Equal(before, Read(0xA0, 0x94));
            }
            finally { ms.Close(); File.Delete(file); }
        }

        [Fact]
        public void MultiI2CSaveAndLoadUseTheSecondDeviceForItsTables()
        {
            var ms = new Module_Setup.MultiI2C_Module_Setup();
            ms.Str_Table_Dev = "0xA0---0xA2".Split(Names, StringSplitOptions.RemoveEmptyEntries);
            ms.Str_Table_Init_Addr = "0x0000---0x0000".Split(Names, StringSplitOptions.RemoveEmptyEntries);
            ms.Str_Table_Data_Format = "1---1".Split(Names, StringSplitOptions.RemoveEmptyEntries);
            ms.Str_Table_Data_Length = "0x80---0x80".Split(Names, StringSplitOptions.RemoveEmptyEntries);
            ms.Bl_Can_Load = true;
            ms.IsMSATable = true;
            ms.Show();
            string file = Temp("a2.txt");
            try
            {
                byte before = Read(0xA2, 0x10);
                Ctl<TextBox>(ms, "tb_savepath2").Text = file;
                Assert.Empty(Ui.Boxes(() => Click(ms, "bt_save_ok2")));

                Write(0xA2, 0x10, (byte)(before ^ 0xFF));
                Ctl<TextBox>(ms, "tb_loadpath2").Text = file;
                Assert.Empty(Ui.Boxes(() => Click(ms, "bt_load_ok2")));
                Assert.Equal(before, Read(0xA2, 0x10));
            }
            finally { ms.Close(); File.Delete(file); }
        }

        /// <summary>Runs the bootloader group's Load with IMAGE_A/CONFIG_A on an Intel HEX file of the given text, answering its boxes.</summary>
        static List<string> Bootload(Module_Setup.Module_Setup ms, string text)
        {
            string hex = Temp("image.hex");
            File.WriteAllText(hex, text);
            try
            {
                Ctl<ComboBox>(ms, "cmbbox_image").SelectedItem = "IMAGE_A";
                Assert.Equal("CONFIG_A", Ctl<ComboBox>(ms, "cmbbox_data").SelectedItem);
                ms.bl_load_path = hex;
                Ctl<TextBox>(ms, "tb_load_path_bl").Text = hex;
                var load = Ctl<Button>(ms, "btn_load_ok_bl");
                return Ui.Boxes(() =>
                {
                    load.PerformClick();
                    DateTime end = DateTime.Now.AddSeconds(20);
                    while (!load.Enabled && DateTime.Now < end) { Application.DoEvents(); System.Threading.Thread.Sleep(20); }
                });
            }
            finally { File.Delete(hex); }
        }

        [Fact]
        public void BootloaderRunsEnableInfoAndUpdatesFromAHexFile()
        {
            var ms = OpenModuleSetup();
            try
            {
                // Intel HEX: 4 bytes at 0x0200, then the end record.
                var boxes = Bootload(ms, ":04020000DEADBEEFC2\r\n:00000001FF\r\n");
                Assert.Contains(boxes, b => b.Contains("Bootloader processes complete successfully!"));
                Assert.NotEqual(0, Ctl<DataGridView>(ms, "dataGridView_BL_Info").Rows.Count);
                // The stand-in keeps the flash behind device A0 as device 1A0.
                Assert.Equal(0xEF, Read(0x1A0, 0x0203));
            }
            finally { ms.Close(); }
        }

        [Fact]
        public void BootloaderStopsAtAHexFileWithABadChecksumAndSaysWhy()
        {
            var ms = OpenModuleSetup();
            try
            {
                var boxes = Bootload(ms, ":04020000DEADBEEFC3\r\n:00000001FF\r\n");
                Assert.StartsWith("Message: Bootloader: Loading image file process failed! IMAGE_A line 1: bad record or checksum", Assert.Single(boxes));
            }
            finally { ms.Close(); }
        }

        [Fact]
        public void CsvSetupCreatedFromTheModuleLoadsBackIntoIt()
        {
            var ms = OpenModuleSetup();
            string csv = Path.Combine(Path.GetTempPath(), "ms_" + Guid.NewGuid().ToString("N").Substring(0, 8) + "_setup.csv");
            byte txDisable = Read(0xA0, 86);
            try
            {
                Choose(() => Click(ms, "Bt_MemMap_Browse"), Path.Combine(GlobalPaths.TxtMemMapFolderFullPath, "QSFP28_MemMap.txt"));
                Click(ms, "bt_save_csv_config");
                var pick = Application.OpenForms.OfType<Module_Setup.Show_Memmap>().Single();
                var list = Ctl<CheckedListBox>(pick, "Clb_Items");
                for (int i = 0; i < list.Items.Count; i++)
                {
                    string row = (string)list.Items[i];
                    list.SetItemChecked(i, row.StartsWith("Tx_Disable\t") || row.StartsWith("Temp_High_Alarm\t"));
                }
                Click(pick, "Bt_OK");

                Write(0xA0, 86, 0x05);
                Write(0xA0, 0x0380, 0x4B, 0x00);
                Ui.Boxes(() => Choose(() => Click(ms, "bt_save_csv_browse"), csv), DialogResult.Yes);
                Click(ms, "bt_save_csv_ok");
                string[] lines = File.ReadAllLines(csv);
                Assert.Contains("Tx_Disable,Tx_Disable,0x05", lines);
                Assert.Contains("Tx_Disable,Tx1_Disable,0x01", lines);
                Assert.Contains("Temp_High_Alarm,Temp_High_Alarm,0x4B00", lines);

                Write(0xA0, 86, 0x00);
                Write(0xA0, 0x0380, 0x00, 0x00);
                Choose(() => Click(ms, "bt_load_csv_browse"), csv);
                Click(ms, "bt_load_csv_ok");
                Assert.Contains("Load Set Up File Succeeds !", Ctl<ListBox>(ms, "listBox1").Items.Cast<object>());
                Assert.Equal(0x05, Read(0xA0, 86));
                Assert.Equal(0x4B, Read(0xA0, 0x0380));
            }
            finally { ms.Close(); File.Delete(csv); Write(0xA0, 86, txDisable); }
        }

        [Fact]
        public void FirmwareImageQueryReportsTheModuleRegisters()
        {
            // CDB reply registers: status "completed", image B running, image A bad and image B valid.
            Write(0xA0, 0x7F80, 0x40);
            Write(0xA0, 0x7F83, 0x40, 0x21);
            var fic = new Module_Setup.Firmware_Image_Control_CDB();
            fic.Show();
            try
            {
                Assert.Empty(Ui.Boxes(() => Click(fic, "Bt_query")));
                Assert.Equal("Image Present is Bad\n", Ctl<TextBox>(fic, "tb_image_A_status").Text);
                Assert.Equal("Valid Image Present\n", Ctl<TextBox>(fic, "tb_image_B_status").Text);
                Assert.Contains("Status Code: 0x1(completed)", Ctl<RichTextBox>(fic, "rtb_reply_code").Text);
            }
            finally { fic.Close(); }
        }

        [Fact]
        public void MissingBootLoaderXmlWarnsAndTheFormStillOpens()
        {
            string xml = GlobalPaths.InternalTableBootLoaderXmlFileFullPath.Replace('\\', '/');
            File.Move(xml, xml + ".away");
            Module_Setup.Module_Setup ms = null;
            try
            {
                var boxes = Ui.Boxes(() => ms = OpenModuleSetup());
                Assert.Contains(boxes, b => b.StartsWith("Load Warning") && b.Contains("can not be loaded"));
                Assert.True(ms.Visible);
            }
            finally { ms?.Close(); File.Move(xml + ".away", xml); }
        }
    }
}
