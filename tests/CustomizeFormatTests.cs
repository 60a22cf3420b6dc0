/*
 * Checks that TWControl turns hex text into the "Identifier" names of the format library and back,
 * once Cls_Customize_Format_Center.ReadXml has loaded it, and that hex text of more than four
 * digits yields an empty string and a warning box instead of a name.
 */
using Customize_Format_Center;
using Xunit;

namespace Workbench.Tests
{
    public class CustomizeFormatTests
    {
        [Fact]
        public void HexConvertsBothWaysThroughTheShippedFormatLibrary()
        {
            Assert.Equal(1, Cls_Customize_Format_Center.ReadXml());
            var tc = new TWControl.TWControl();
            Assert.Equal("QSFP28", tc.HEXString_To_CustomizeFormatString("Identifier", "11"));
            Assert.Equal("SFP/SFP+/SFP28", tc.HEXBytes_To_CustomizeFormatString("Identifier", new byte[] { 0x00, 0x03 }, 1, 1));
            Assert.Equal("11", tc.CustomizeFormatString_To_HEXString("Identifier", "QSFP28"));
        }

        [Fact]
        public void MoreThanFourHexDigitsWarnsAndGivesNothing()
        {
            Cls_Customize_Format_Center.ReadXml();
            var tc = new TWControl.TWControl();
            string result = null;
            // Ui.Boxes returns the texts of the boxes shown while the call ran.
            var boxes = Ui.Boxes(() => result = tc.HEXString_To_CustomizeFormatString("Identifier", "10011"));
            Assert.Equal("", result);
            Assert.Contains(boxes, b => b.Contains("more than 4 bytes"));
        }
    }
}
