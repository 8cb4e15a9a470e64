// Stand-in for the host program's MelviRix.Data.Core library, which can't be had here.
namespace MelviRix.Data.Core
{
    /// <summary>
    /// Setting of a calculated tag
    /// </summary>
    public class TagConfig
    {
        /// <summary>Tag information</summary>
        public TagInfo tagInfo;
        /// <summary>Whether the tag is in use</summary>
        public bool isInUse;
        /// <summary>Math expression</summary>
        public string expression = "";
        /// <summary>Alarm types of the four alarm slots</summary>
        public short[] alarmTypes = new short[4];
        /// <summary>Alarm values of the four alarm slots</summary>
        public double[] alarmValues = new double[4];

        /// <summary>
        /// Whether the tag is in use and holds an expression
        /// </summary>
        /// <returns>True if the tag is calculated</returns>
        public bool IsWorkingTag()
        {
            return isInUse && !string.IsNullOrEmpty(expression);
        }
    }
}
