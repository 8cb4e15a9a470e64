using System;
using System.Linq;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.IO;

using MelviRix.Log;
using MelviRix.Data.Core;

namespace MelviRix.Math
{
    /// <summary>
    /// Math calculation setting
    /// </summary>
    [DataContract]
    public class MathSetting
    {
        /// <summary>
        /// Tag settings
        /// </summary>
        [DataMember]
        public List<TagConfig> Tags { get; set; }

        /// <summary>
        /// Const values
        /// </summary>
        [DataMember]
        public List<Variable> Values { get; set; }

        /// <summary>
        /// Start result tag No
        /// </summary>
        [DataMember]
        public long StartNo { get; set; }

        /// <summary>
        /// End result tag No
        /// </summary>
        [DataMember]
        public long EndNo { get; set; }

        /// <summary>
        /// Constructor
        /// </summary>
        public MathSetting()
        {
            // There are always 100 default tags with index 0 to 99 and names TagA001 to TagA100.
            Tags = new List<TagConfig>();
            for (int i = 0; i < 100; i++)
            {
                TagConfig tagConfig = new TagConfig();
                tagConfig.tagInfo = MakeTagInfo(i);
                Tags.Add(tagConfig);
            }

            Values = new List<Variable>();
            for (int i = 0; i < 64; i++)
            {
                // There are 64 constants named K1 to K64, each with a value of 1 and an empty
                // comment.
                Values.Add(new Variable(string.Format("K{0}", i + 1), 1));
            }

            // A result range of -1 to -1 means that no result tag range has been set yet.
            StartNo = -1;
            EndNo = -1;
        }

        /// <summary>
        /// Save the date to file
        /// </summary>
        /// <param name="path">Path of file</param>
        /// <returns>True if saving success</returns>
        public bool Save(string path)
        {
            // The file is overwritten; failures are logged and returned as false.
            return JsonHelper.SaveJson(path, this);
        }

        /// <summary>
        /// Load data from file
        /// </summary>
        /// <param name="path">Path of file</param>
        /// <returns>True if loading success</returns>
        public static bool Load(string path, out MathSetting setting)
        {
            // On a missing or bad file, setting holds a new default MathSetting and the method
            // returns false.
            return JsonHelper.LoadJson(path, out setting);
        }

        /// <summary>
        /// Clone the data object
        /// </summary>
        /// <returns>Data object</returns>
        public MathSetting Clone()
        {
            string jsonStr = "";
            MathSetting cloned = null;
            // The copy is a deep copy through JSON. If serialising fails, cloned stays null; if
            // parsing fails, it is set back to null, so callers must check for null.
            if (JsonHelper.ObjectToJsonString(this, out jsonStr) && !JsonHelper.JsonStringToObject(jsonStr, out cloned))
            {
                cloned = null;
            }
            return cloned;
        }
        
        /// <summary>
        /// Make tag information
        /// </summary>
        /// <param name="tagIndex">Index of tag</param>
        /// <returns>Tag information</returns>
        private static TagInfo MakeTagInfo(int tagIndex)
        {
            var tagInfo = new TagInfo()
            {
                index = (short)(tagIndex),
                tagNo = string.Format("TagA{0:D3}", tagIndex + 1),
                tagComment = string.Format("TagCommentA{0:D3}", tagIndex + 1),
                decimalPoint = 4,
                dataType = 0x0404,
                devChNo = (int)MathChValueType.calculus + tagIndex + 1,
                devIndex = 0
            };

            tagInfo.channelInfo = new ChannelInfo()
            {
                no = (int)MathChValueType.calculus + tagIndex + 1,
                decimalPoint = 4,
                unit = "V",
                type = 0x0104,
                min = -100,
                max = 100,
                origMin = -100,
                origMax = 100,
                rangeMin = -100,
                rangeMax = 100,
                tagNo = string.Format("TagA{0:D3}", tagIndex + 1),
                tagComment = string.Format("TagCommentA{0:D3}", tagIndex + 1),
            };

            // if a value formatter is set, we set decimalPoint of tag and channel 6
            if (DataHelper.ValueFormater != null)
            {
                tagInfo.decimalPoint = 6;
                tagInfo.channelInfo.decimalPoint = 6;
            }

            return tagInfo;
        }
    }
}
