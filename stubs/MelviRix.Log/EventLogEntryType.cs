// Stand-in for the host program's MelviRix.Log library, which can't be had here.
namespace MelviRix.Log
{
    /// <summary>
    /// Type of a log entry
    /// </summary>
    public enum EventLogEntryType
    {
        /// <summary>
        /// An error
        /// </summary>
        Error = 1,
    }
}
