// Stand-in for the host program's MelviRix.Data.Core library, which can't be had here.
using System;

namespace MelviRix.Data.Core
{
    /// <summary>
    /// Tag information
    /// </summary>
    public class TagInfo : ICloneable
    {
        /// <summary>Index of the tag</summary>
        public short index;
        /// <summary>Tag number</summary>
        public string tagNo;
        /// <summary>Tag comment</summary>
        public string tagComment;
        /// <summary>Decimal places</summary>
        public short decimalPoint;
        /// <summary>Data type</summary>
        public int dataType;
        /// <summary>Device channel number</summary>
        public int devChNo;
        /// <summary>Device index</summary>
        public int devIndex;
        /// <summary>Channel information</summary>
        public ChannelInfo channelInfo;

        /// <summary>
        /// Copy the tag together with its own copy of the channel information
        /// </summary>
        /// <returns>The copy</returns>
        public object Clone()
        {
            TagInfo copy = (TagInfo)MemberwiseClone();
            copy.channelInfo = new ChannelInfo()
            {
                no = channelInfo.no,
                decimalPoint = channelInfo.decimalPoint,
                unit = channelInfo.unit,
                type = channelInfo.type,
                min = channelInfo.min,
                max = channelInfo.max,
                origMin = channelInfo.origMin,
                origMax = channelInfo.origMax,
                rangeMin = channelInfo.rangeMin,
                rangeMax = channelInfo.rangeMax,
                tagNo = channelInfo.tagNo,
                tagComment = channelInfo.tagComment,
            };
            return copy;
        }
    }
}
