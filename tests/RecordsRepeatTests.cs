using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using eDriver_IO;
using Utility;
using Xunit;
using static Workbench.Tests.MainFormTests;

namespace Workbench.Tests
{
    /// <summary>
    /// The Records Repeat plug-in through its Cls_Interface.Create() on the device stand-in, with the
    /// shipped records workbook copied to the temp folder (a save writes into the workbook).
    /// </summary>
    public class RecordsRepeatTests : IDisposable
    {
        static readonly string Shipped = Path.Combine(GlobalPaths.DataFolderFullPath, "Records_Repeat", "Command_Records.xml");
        readonly string temp = Path.Combine(Path.GetTempPath(), "records_repeat_test");
        readonly byte vendorByte = Read(0xE0);
        readonly Form host = new Form();
        readonly TWControl.TWControl rr;

        public RecordsRepeatTests()
        {
            Directory.CreateDirectory(temp);
            rr = Plugins.Create<TWControl.TWControl>("Records_Repeat");
            host.Controls.Add(rr);
            Ui.Boxes(() => host.Show());
        }

        public void Dispose()
        {
            host.Dispose();
            Assert.Equal(1, Cls_edriver_mem_dll.Edriver_Mem_Write(0xA0, 0, 0xE0, 1, 1, 7, 8, 0, new[] { vendorByte }, out byte[] err, 200));
            Directory.Delete(temp, true);
        }

        static byte Read(int addr)
        {
            Assert.Equal(1, Cls_edriver_mem_dll.Edriver_Mem_Read(0xA0, 0, addr, 1, 1, 7, 8, 0, out byte[] data, 1, out byte[] err, 200));
            return data[0];
        }

        T Ctl<T>(string name) => Field<T>(rr, name);
        List<string> Press(string button) => Ui.Boxes(() => Ctl<Button>(button).PerformClick());
        List<string> Items() => Ctl<ListBox>("ListB_Command").Items.Cast<object>().Select(i => i.ToString()).ToList();

        /// <summary>What Browse leaves behind after its file dialog's OK in repeat mode.</summary>
        string BrowsedForRepeat(string file)
        {
            Ctl<RadioButton>("Rb_Repeat").Checked = true;
            rr.GetType().GetField("str_repeat_file_path", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(rr, file);
            Ctl<TextBox>("Tb_Path").Text = file;
            Ctl<GroupBox>("Grb_Control").Enabled = true;
            return file;
        }

        string LoadShipped()
        {
            string file = Path.Combine(temp, "Command_Records.xml");
            File.Copy(Shipped, file);
            BrowsedForRepeat(file);
            Assert.Contains(Press("Bt_Load_Records"), b => b.Contains("Data is not saved"));
            return file;
        }

        [Fact]
        public void RepeatRunsTheShippedCommandsAndSavesWhatRan()
        {
            string file = LoadShipped();
            Assert.Equal(3, Items().Count);
            Assert.Contains("dll_edriver_mem_read", Items()[1]);

            var boxes = Press("Bt_Start_Pause");
            Assert.Equal(0xA5, Read(0xE0));
            Assert.StartsWith("Done,   0,", Items()[0]);
            Assert.StartsWith("Done,   1,", Items()[1]);
            Assert.Contains("44454D4F204F50544943532020202020", Items()[1]);
            Assert.StartsWith("Failed,   2,", Items()[2]);
            Assert.Contains(boxes, b => b.Contains("Password") && b.Contains("Password not accepted"));
            Assert.Equal("Start Repeat", Ctl<Button>("Bt_Start_Pause").Text);

            Press("Bt_Save_Records");
            Assert.Equal(new[] { "Save Done!" }, Items());
            var doc = new XmlDocument();
            doc.Load(file);
            var values = doc.GetElementsByTagName("Row").Cast<XmlNode>().Where(r => r.ChildNodes[0].InnerText == "&").ToList();
            Assert.Equal(new[] { "DONE", "DONE", "FAILED" }, values.Select(r => r.ChildNodes[2].InnerText));
            Assert.Equal("44454D4F204F50544943532020202020", values[1].ChildNodes[4].InnerText);
        }

        [Fact]
        public void TheBreakpointPausesResumeGoesOnAndPauseAndStopHoldATimedRun()
        {
            LoadShipped();
            Ctl<TextBox>("Tb_Breakpoint").Text = "1";
            Press("Bt_Start_Pause");
            Assert.Equal("Resume Repeat", Ctl<Button>("Bt_Start_Pause").Text);
            Assert.StartsWith("Done,   1,", Items()[1]);
            Assert.StartsWith("   2,", Items()[2]);

            var boxes = Press("Bt_Start_Pause");
            Assert.StartsWith("Failed,   2,", Items()[2]);
            Assert.Contains(boxes, b => b.Contains("Password not accepted"));
            Assert.Equal("Start Repeat", Ctl<Button>("Bt_Start_Pause").Text);

            Ctl<TextBox>("Tb_Breakpoint").Text = "";
            Ctl<TextBox>("Tb_Delay").Text = "300";
            Press("Bt_Start_Pause");
            Assert.Equal("Pause Repeat", Ctl<Button>("Bt_Start_Pause").Text);
            Press("Bt_Start_Pause");
            Assert.Equal("Resume Repeat", Ctl<Button>("Bt_Start_Pause").Text);
            DateTime end = DateTime.Now.AddMilliseconds(800);
            while (DateTime.Now < end) { Application.DoEvents(); }
            Assert.Equal(0, Ctl<ListBox>("ListB_Command").SelectedIndex);
            Press("Bt_Stop");
            Assert.Equal("Start Repeat", Ctl<Button>("Bt_Start_Pause").Text);
            Assert.True(Ctl<Button>("Bt_Save_Records").Enabled);
        }

        [Fact]
        public void ARecordSessionSavesTheCommandsHandedToItAndLoadReadsThemBack()
        {
            string file = Path.Combine(temp, "record.xml");
            // What Browse does after its save dialog: the template, the path, the controls.
            rr.GetType().GetMethod("WriteXmlInfo", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(rr, new object[] { file });
            rr.GetType().GetField("str_record_file_path", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(rr, file);
            Ctl<TextBox>("Tb_Path").Text = file;
            Ctl<GroupBox>("Grb_Control").Enabled = true;

            var list = Assembly.LoadFrom(Path.Combine(GlobalPaths.LibFolderFullPath, "Records_Repeat.dll")).GetType("Records_Repeat.Cls_Command_List");
            var write = rr.GetType().GetMethod("WriteCommand");
            Press("Bt_Start_Pause");
            write.Invoke(rr, new[] { list.GetMethod("ConfigUI_Read_Command").Invoke(null, new object[] { "MSA_Table", "Identifier", 0xA0, 0, 0x80, 1, 1, 7, 8, 0, new byte[] { 0x11 }, "DONE" }) });
            write.Invoke(rr, new[] { list.GetMethod("ConfigUI_Write_Command").Invoke(null, new object[] { "MSA_Table", "Vendor_Specific", 0xA0, 0, 0xE0, 1, 1, 7, 8, 0, new byte[] { 0x5A }, "DONE" }) });
            Press("Bt_Start_Pause");
            Assert.Equal("Resume Record", Ctl<Button>("Bt_Start_Pause").Text);
            Press("Bt_Start_Pause");
            write.Invoke(rr, new[] { list.GetMethod("ConfigUI_PW").Invoke(null, new object[] { "MSA_Table", "Password", 0xA0, 0, "FAILED" }) });
            Press("Bt_Stop");

            Ctl<ListBox>("ListB_Command").SelectedIndex = 1;
            Press("Bt_Move_Down");
            Ctl<ListBox>("ListB_Command").SelectedIndex = 0;
            Press("Bt_Delete");
            Assert.Equal(2, Items().Count);
            Assert.StartsWith("   2,FAILED,NON,DATA,DATA,MSA_Table_PW", Items()[0]);
            Assert.StartsWith("   1,DONE,NON,5A", Items()[1]);
            Assert.Empty(Press("Bt_Save_Records"));
            Assert.Equal(new[] { "Save Done!" }, Items());

            BrowsedForRepeat(file);
            Press("Bt_Load_Records");
            Assert.Equal(2, Items().Count);
            Assert.StartsWith("   0,FAILED,NON,DATA,DATA,MSA_Table_PW,edriver_security_dll.dll", Items()[0]);
            Assert.StartsWith("   1,DONE,NON,5A,DATA,MSA_Table,edriver_mem_dll.dll,dll_edriver_mem_write", Items()[1]);
        }

        [Fact]
        public void AWorkbookWithAHeaderRowWithoutItsValuesIsRefused()
        {
            string file = Path.Combine(temp, "malformed.xml");
            File.WriteAllText(file, File.ReadAllText(Shipped).Replace("<Row><Cell><Data ss:Type=\"String\">&amp;</Data></Cell><Cell><Data ss:Type=\"String\">DONE</Data></Cell><Cell><Data ss:Type=\"String\">NON</Data></Cell><Cell><Data ss:Type=\"String\">A5", "<Row><Cell><Data ss:Type=\"String\">A5"));
            BrowsedForRepeat(file);
            var boxes = Press("Bt_Load_Records");
            Assert.Contains(boxes, b => b.Contains("Row Counts Wrong"));
            Assert.Contains(boxes, b => b.Contains("Load Records Failed"));
            Assert.Empty(Items());
        }
    }
}
