// Stand-in for the host program's MelviRix.Data.Core library, which can't be had here.
using System;

namespace MelviRix.Data.Core
{
    /// <summary>
    /// Data helper
    /// </summary>
    public static class DataHelper
    {
        /// <summary>
        /// Formatter of values, null unless a host sets it
        /// </summary>
        public static Func<double, string> ValueFormater;
    }
}
