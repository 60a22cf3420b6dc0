using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Utility;
using Xunit;

namespace Workbench.Tests
{
    /// <summary>
    /// The MSA program's SFP, SFP+ and SFP+ generic pages can't be built under Mono (their DOM_Bar field needs
    /// WPF), so the data they build from (Data/SFP, which the three products share) is read here as they read
    /// it: in an app domain started with the type's edriver_config.ini in bin/, through the program's own choice
    /// of page and Cls_ReadSFPMSAXmlFile on MSA.ini and on each workbook that a page's part names.
    /// </summary>
    public class SfpDataTests
    {
        static readonly Type Reader = typeof(MSA.MSA).Assembly.GetType("MSA.Cls_ReadSFPMSAXmlFile");

        static string Field(string name) => (string)Reader.GetField(name).GetValue(null);

        static void Call(string method, params object[] args) => Reader.GetMethod(method).Invoke(null, args);

        static string Name(string function) => function.Split(new[] { "---" }, StringSplitOptions.RemoveEmptyEntries)[0].Trim();

        /// <summary>In the type's domain: the page the program picks, then what that page reads (a file it can't read shows a box).</summary>
        static void ReadAsThePageDoes()
        {
            typeof(MSA.MSA).GetMethod("IdentifyConnectedModule", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(new MSA.MSA(), null);
            var module = MSA.MSA.connectedModule;
            var texts = new List<string> { module + " in " + Path.GetFileName(GlobalPaths.DataFolderFullPath) };
            texts.AddRange(Ui.Boxes(() =>
            {
                Call("Read_MSA_Config_ini");
                texts.Add(Field("Str_MSA_Info"));
                texts.Add(string.Join(",", Field("Str_MSA_Component").Split('#').Select(Name)));
                string[] functions = Field("Str_MSA_Function").Split('#');
                // The module part: DOM from its first entry, a Ctrl_FAWS group box from each Ctrl_FAWS entry.
                string[] mod = functions.Where(f => f.IndexOf("Mod", StringComparison.OrdinalIgnoreCase) != -1).ToArray();
                Call("ReadXml", Name(mod[0]));
                texts.Add(Field("Str_DOM_Name"));
                foreach (string f in mod.Where(f => Name(f).IndexOf("Ctrl_FAWS", StringComparison.OrdinalIgnoreCase) != -1))
                {
                    Call("ReadXml", Name(f));
                    texts.Add(Field("Str_Ctrl_FAWS_Title") + ": " + Field("Str_Ctrl_FAWS_Item_Name"));
                }
                // SFP+ generic also: channel controls from the first Channel_Controls entry, POH time from a "time" entry.
                if (module == TWControl.TWControl.Module.SFP_PLUS_GENERIC)
                {
                    Call("ReadXml", Name(functions.First(f => f.Contains("Channel_Controls"))));
                    texts.Add(Field("Str_Ch_Control_Name"));
                    texts.Add(Name(functions.First(f => f.ToLower().Contains("time"))));
                }
                // The MSA table (MSA_Table_256Byte, which reads its own files) from the first MSA entry.
                texts.Add(Name(functions.First(f => f.IndexOf("MSA", StringComparison.OrdinalIgnoreCase) != -1)));
            }));
            AppDomain.CurrentDomain.SetData("result", string.Join("|", texts));
        }

        [Fact]
        public void SfpPages_ReadEveryPartTheyBuildFromTheSharedSfpData()
        {
            string parts = "|SFP MSA---0,0|Module,Channel Controls,POH Time,MSA Table|Temp(C),Vcc(V),Tx_Bias(mA),Tx_Pwr(mW),Rx_Pwr(mW)" +
                "|Module Flags#Module Controls: Temp High Alarm---Tx Fault---Rx LOS#Soft Tx Disable";
            Assert.Equal("SFP in SFP" + parts + "|MSA_Table", MsaPagesTests.InProduct("SFP", null, body: ReadAsThePageDoes));
            Assert.Equal("SFP_PLUS in SFP" + parts + "|MSA_Table", MsaPagesTests.InProduct("SFP_PLUS", null, body: ReadAsThePageDoes));
            Assert.Equal("SFP_PLUS_GENERIC in SFP" + parts + "|Rate_Select|POH_Time|MSA_Table", MsaPagesTests.InProduct("SFP_PLUS_GENERIC", null, body: ReadAsThePageDoes));
        }
    }
}
