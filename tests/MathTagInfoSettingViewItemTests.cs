/*
 * Checks how MathTagInfoSettingViewItem edits the TagConfig it wraps. It covers the shown channel
 * number, the clamping of Min against Max, the cleaning and cutting of the tag number, unit and
 * comment, and decimal places written to both copies of the tag. It also checks text setters that
 * ignore input that does not parse. xUnit builds a new class instance for each test, so each test
 * starts from the third tag of a new MathSetting.
 */
using MelviRix.Data.Core;
using Xunit;

namespace MelviRix.Math.Tests
{
    public class MathTagInfoSettingViewItemTests
    {
        private readonly TagConfig config = new MathSetting().Tags[2];

        [Fact]
        public void NoShowsTheMathChannelNumber()
        {
            // The third tag, index 2, shows as A3.
            Assert.Equal("A3", new MathTagInfoSettingViewItem(config).No);
        }

        [Fact]
        public void MinAndMaxStayOneStepApart()
        {
            var item = new MathTagInfoSettingViewItem(config);
            item.DecimalPoint = 2;

            // With two decimal places one step is 0.01. A Min of 150 lies above the Max of 100, so
            // Min is pulled down to 100 - 0.01 = 99.99.
            item.Min = 150;
            Assert.Equal(99.99, item.Min, 10);
            Assert.Equal(100, item.Max);

            // A Max below Min is pushed up to Min plus one step: 99.99 + 0.01 gives 100.
            item.Max = -5;
            Assert.Equal(100.00, item.Max, 10);
            Assert.Equal(99.99, item.Min, 10);

            // Values that keep Min below Max are taken as given.
            item.Min = -20;
            item.Max = 30;
            Assert.Equal(-20, item.Min);
            Assert.Equal(30, item.Max);

            // At 1e20 one step of 0.01 is lost to rounding: Min and Max end equal.
            item.Max = 1e20;
            item.Min = 1e20;
            item.Max = 1e20;
            Assert.Equal(1e20, item.Min);
            Assert.Equal(1e20, item.Max);
        }

        [Fact]
        public void TagNoDropsForbiddenCharactersAndIsCutInBothCopies()
        {
            var item = new MathTagInfoSettingViewItem(config);

            // The quote, the semicolon and the wide character are dropped, leaving
            // TagNo_0123456789ABCDEF, which is then cut to 16 characters.
            item.TagNo = "T'a;g\u65e5No_0123456789ABCDEF";

            Assert.Equal("TagNo_0123456789", item.TagNo);
            Assert.Equal("TagNo_0123456789", config.tagInfo.channelInfo.tagNo);
        }

        [Fact]
        public void UnitAndTagCommentAreCutByWidthWithDoubleWidthCountingTwo()
        {
            var item = new MathTagInfoSettingViewItem(config);

            // The semicolon is dropped. a, b and the two double-width characters fill a width of 6
            // (1+1+2+2), so c no longer fits.
            item.Unit = "a;b\u65e5\u65e5c";
            Assert.Equal("ab\u65e5\u65e5", item.Unit);

            // Seventeen double-width characters are cut to sixteen, a width of 32, and the same
            // text lands in the channel information.
            item.TagComment = new string('\u6e29', 17);
            Assert.Equal(new string('\u6e29', 16), item.TagComment);
            Assert.Equal(item.TagComment, config.tagInfo.channelInfo.tagComment);
        }

        [Fact]
        public void DecimalPointWritesBothCopiesAndReformatsDisplay()
        {
            var item = new MathTagInfoSettingViewItem(config);
            item.Min = -1.23456;

            // One decimal place re-rounds the display of -1.23456 to -1.2.
            item.DecimalPoint = 1;

            Assert.Equal(1, config.tagInfo.decimalPoint);
            Assert.Equal(1, config.tagInfo.channelInfo.decimalPoint);
            Assert.Equal("-1.2", item.MinDisp);
        }

        [Fact]
        public void TextThatDoesNotParseKeepsTheOldValue()
        {
            var item = new MathTagInfoSettingViewItem(config);
            item.DecimalPoint = 2;

            // 12.5 parses and shows with two decimal places. abc and x1 do not parse, so Max keeps
            // 12.5 and the first alarm value keeps 0.
            item.MaxDisp = "12.5";
            item.MaxDisp = "abc";
            item.AlarmValueDisp01 = "x1";

            Assert.Equal("12.50", item.MaxDisp);
            Assert.Equal(0, item.AlarmValue01);
        }
    }
}
