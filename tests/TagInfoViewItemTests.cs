/*
 * Checks how TagInfoViewItem formats channel numbers: a number offset by 0x40000000 shows as "A"
 * plus the remainder, a plain number as "C" plus itself, and ChannelNo switches to the static
 * TagInfoUtility converter once one is assigned.
 */
using MelviRix.Data.Core;
using Xunit;

namespace MelviRix.Math.Tests
{
    public class TagInfoViewItemTests
    {
        private static TagInfoViewItem MakeItem(int channelNo)
        {
            // devChNo 7 differs from the channel number, so the converter test shows which field
            // was read.
            return new TagInfoViewItem(new TagInfo() { devChNo = 7, channelInfo = new ChannelInfo() { no = channelNo } });
        }

        [Fact]
        public void VariableNoNamesMathChannelsAAndMeasuredChannelsC()
        {
            Assert.Equal("A5", MakeItem(0x40000000 + 5).VariableNo);
            Assert.Equal("C12", MakeItem(12).VariableNo);
        }

        [Fact]
        public void ChannelNoUsesTheHostConverterWhenSet()
        {
            var item = MakeItem(12);
            Assert.Equal("12", item.ChannelNo);

            TagInfoUtility.ChannelNoConvertor = t => "CH-" + t.devChNo;
            try
            {
                Assert.Equal("CH-7", item.ChannelNo);
            }
            finally
            {
                // The converter is static, so clearing it keeps later tests on the default
                // formatting.
                TagInfoUtility.ChannelNoConvertor = null;
            }
        }
    }
}
