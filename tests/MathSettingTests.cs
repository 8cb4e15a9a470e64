/*
 * Checks MathSetting from the outside: the defaults a new setting builds, and the effect of the
 * host's value formatter on decimal places. It also covers a save and load round trip through a
 * temporary file, the fallback to defaults when a file is missing or broken, and that Clone copies
 * deeply. Each test that writes a temporary file deletes it in a finally block, and the one that
 * sets the static formatter puts it back to null.
 */
using System.IO;
using MelviRix.Data.Core;
using Xunit;

// DataHelper.ValueFormater and TagInfoUtility.ChannelNoConvertor are static, so the tests run one by one.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MelviRix.Math.Tests
{
    public class MathSettingTests
    {
        [Fact]
        public void NewSettingHoldsTheDefaultTagsConstantsAndRange()
        {
            var setting = new MathSetting();

            Assert.Equal(100, setting.Tags.Count);
            Assert.Equal("TagA001", setting.Tags[0].tagInfo.tagNo);
            Assert.Equal("TagA100", setting.Tags[99].tagInfo.tagNo);
            // The hundredth tag is expected to carry the calculus bit of MathChValueType plus 100
            // as its channel number.
            Assert.Equal(0x40000000 + 100, setting.Tags[99].tagInfo.channelInfo.no);
            Assert.Equal(4, setting.Tags[0].tagInfo.channelInfo.decimalPoint);
            // Sixty-four constants, K1 to K64, are expected, each starting at 1.
            Assert.Equal(64, setting.Values.Count);
            Assert.Equal("K64", setting.Values[63].Name);
            Assert.All(setting.Values, v => Assert.Equal(1, v.Value));
            Assert.Equal(-1, setting.StartNo);
            Assert.Equal(-1, setting.EndNo);
        }

        [Fact]
        public void HostValueFormatterGivesSixDecimalPlaces()
        {
            // The test expects six decimal places once any formatter is set, instead of the
            // default four, on both the tag and its channel information.
            DataHelper.ValueFormater = v => v.ToString();
            try
            {
                var tagInfo = new MathSetting().Tags[0].tagInfo;
                Assert.Equal(6, tagInfo.decimalPoint);
                Assert.Equal(6, tagInfo.channelInfo.decimalPoint);
            }
            finally
            {
                // Reset so that later tests, which run one by one, see the formatter unset again.
                DataHelper.ValueFormater = null;
            }
        }

        [Fact]
        public void EditThroughViewItemSurvivesSaveAndLoad()
        {
            var setting = new MathSetting();
            // The edits go through the view item, so the round trip also checks that the item
            // writes into the TagConfig it wraps.
            var item = new MathTagInfoSettingViewItem(setting.Tags[2]);
            item.IsInUse = true;
            item.TagNo = "Flow";
            item.MathExpression = "A1*K1";
            item.DecimalPoint = 2;
            setting.Values[0].Value = 2.5;
            setting.StartNo = 10;
            string path = Path.GetTempFileName();
            try
            {
                Assert.True(setting.Save(path));
                Assert.True(MathSetting.Load(path, out MathSetting loaded));

                var tag = loaded.Tags[2];
                Assert.True(tag.IsWorkingTag());
                Assert.Equal("Flow", tag.tagInfo.tagNo);
                // TagNo is expected in both copies, the tag and its channel information.
                Assert.Equal("Flow", tag.tagInfo.channelInfo.tagNo);
                Assert.Equal("A1*K1", tag.expression);
                Assert.Equal(2, tag.tagInfo.decimalPoint);
                Assert.Equal(4, tag.alarmValues.Length);
                Assert.Equal(2.5, loaded.Values[0].Value);
                Assert.Equal(10, loaded.StartNo);
                // A tag left unused stays not working after the load.
                Assert.False(loaded.Tags[3].IsWorkingTag());
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void LoadOfMissingOrBrokenFileReturnsFalseWithDefaults()
        {
            string path = Path.GetTempFileName();
            try
            {
                // Cut-off file text makes Load return false, but it still hands back a full
                // default setting.
                File.WriteAllText(path, "{\"Tags\":[{");
                Assert.False(MathSetting.Load(path, out MathSetting broken));
                Assert.Equal(100, broken.Tags.Count);

                // Deleting the file turns the same path into the missing-file case. The second
                // Delete in the finally block does no harm, because File.Delete does not throw for
                // a missing file.
                File.Delete(path);
                Assert.False(MathSetting.Load(path, out MathSetting missing));
                Assert.Equal(64, missing.Values.Count);
                Assert.Equal(-1, missing.StartNo);
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void CloneIsDeep()
        {
            var setting = new MathSetting();
            setting.Tags[0].expression = "C1";

            // Edits on the copy must leave the original unchanged. This covers the expression, the
            // channel information nested inside its tag, and the constant values.
            MathSetting cloned = setting.Clone();
            cloned.Tags[0].expression = "C2";
            cloned.Tags[0].tagInfo.channelInfo.unit = "A";
            cloned.Values[0].Value = 3;

            Assert.Equal("C1", setting.Tags[0].expression);
            Assert.Equal("V", setting.Tags[0].tagInfo.channelInfo.unit);
            Assert.Equal(1, setting.Values[0].Value);
        }
    }
}
