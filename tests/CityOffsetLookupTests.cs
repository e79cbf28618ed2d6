/*
 * Checks how a typed gravity value and a city index map to an offset, and how CMD packs that
 * offset into a packet high byte first.
 */
using Xunit;

namespace wgtTool.Tests
{
    public class CityOffsetLookupTests
    {
        [Fact]
        public void TypedGravityGivesTheCityOffset()
        {
            CityOffsetLookup city = new CityOffsetLookup();
            Assert.Equal(city.g_cityOffset(0), city.g_offset("9.7883"));    // Guangzhou
            Assert.Equal(city.g_cityOffset(3), city.g_offset("9.7946"));    // Shanghai
        }

        [Fact]
        public void OutOfRangeGravityOrCityGivesTheDefault()
        {
            CityOffsetLookup city = new CityOffsetLookup();
            // Gravities outside the table, here 9.69 and 9.86, and city indexes below 0 or past
            // the end all fall back to 883.
            Assert.Equal(883, city.g_offset("9.69"));
            Assert.Equal(883, city.g_offset("9.86"));
            Assert.Equal(946, city.g_cityOffset(3));
            Assert.Equal(883, city.g_cityOffset(-1));
            Assert.Equal(883, city.g_cityOffset(33));
        }

        [Fact]
        public void OffsetGoesOutHighByteFirstUpTo1500()
        {
            CMD cmd = new CMD();
            // 883 is 0x0373, so the user-offset frame ends 0x03 0x73 after code 0x47; 300 is
            // 0x012C under code 0x67.
            cmd.cmd_loadUserOffsetG(new CityOffsetLookup().g_offset("9.7883"));
            Assert.Equal(new byte[] { 0x05, 0x77, 0x47, 0x03, 0x73 }, CmdTests.sent(cmd));
            cmd.cmd_loadCorrectOffsetG(300);
            Assert.Equal(new byte[] { 0x05, 0x77, 0x67, 0x01, 0x2C }, CmdTests.sent(cmd));
            // Both loaders refuse 1501 and leave the buffer alone, so the frame for 300 is still
            // the one sent.
            cmd.cmd_loadCorrectOffsetG(1501);
            cmd.cmd_loadUserOffsetG(1501);
            Assert.Equal(new byte[] { 0x05, 0x77, 0x67, 0x01, 0x2C }, CmdTests.sent(cmd));
        }
    }
}
