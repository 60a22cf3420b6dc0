/*
 * Checks that TWControl converts between raw bytes and MSA strings through the driver in both
 * directions, and that an out-of-range value yields null and a Convert error box.
 */
using Xunit;

namespace Workbench.Tests
{
    public class TWControlMsaFormatTests
    {
        [Fact]
        public void MsaFormatsConvertBothWaysThroughTheDriver()
        {
            var tc = new TWControl.TWControl();
            // Two bytes are read from index 1: 0x23 gives 35, and 0x80/256 gives 0.5, so the
            // result is 35.500.
            Assert.Equal("35.500", tc.HEXBytes_To_MSAFormatString("MSA_TEMP", new byte[] { 0x00, 0x23, 0x80 }, 1, 2));
            Assert.Equal(new byte[] { 0x80, 0xE8 }, tc.MSAFormatString_To_HEXBytes("MSA_VCC", "3.3", 2));
        }

        [Fact]
        public void AValueTheFormatCannotHoldShowsTheDriverErrorAndGivesNothing()
        {
            var tc = new TWControl.TWControl();
            byte[] result = new byte[0];
            var boxes = Ui.Boxes(() => result = tc.MSAFormatString_To_HEXBytes("MSA_VCC", "9.9", 2));
            Assert.Null(result);
            Assert.Contains(boxes, b => b.Contains("Convert") && b.Contains("out of range for MSA_VCC"));
        }
    }
}
