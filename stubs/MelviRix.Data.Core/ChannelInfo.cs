// Stand-in for the host program's MelviRix.Data.Core library, which can't be had here.
namespace MelviRix.Data.Core
{
    /// <summary>
    /// Channel information of a tag
    /// </summary>
    public class ChannelInfo
    {
        /// <summary>Channel number</summary>
        public int no;
        /// <summary>Decimal places</summary>
        public int decimalPoint;
        /// <summary>Unit</summary>
        public string unit;
        /// <summary>Channel type</summary>
        public int type;
        /// <summary>Minimum display value</summary>
        public double min;
        /// <summary>Maximum display value</summary>
        public double max;
        /// <summary>Original minimum value</summary>
        public double origMin;
        /// <summary>Original maximum value</summary>
        public double origMax;
        /// <summary>Minimum of the range</summary>
        public double rangeMin;
        /// <summary>Maximum of the range</summary>
        public double rangeMax;
        /// <summary>Tag number</summary>
        public string tagNo;
        /// <summary>Tag comment</summary>
        public string tagComment;
    }
}
