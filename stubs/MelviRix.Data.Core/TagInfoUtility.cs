// Stand-in for the host program's MelviRix.Data.Core library, which can't be had here.
using System;

namespace MelviRix.Data.Core
{
    /// <summary>
    /// Tag information utility
    /// </summary>
    public static class TagInfoUtility
    {
        /// <summary>
        /// Converter of a tag to its channel number text, null unless a host sets it
        /// </summary>
        public static Func<TagInfo, string> ChannelNoConvertor;
    }
}
