// Stand-in for the host program's MelviRix.Log library, which can't be had here.
using System;
using System.IO;

namespace MelviRix.Log
{
    /// <summary>
    /// Writes log entries to a file in the temp folder
    /// </summary>
    public class LogWriter
    {
        /// <summary>
        /// The one writer of the process
        /// </summary>
        public static LogWriter Instance { get; } = new LogWriter();

        /// <summary>
        /// Path of the log file
        /// </summary>
        private readonly string logPath = Path.Combine(Path.GetTempPath(), "MelviRix.log");

        /// <summary>
        /// Append a dated line with the entry type to the log file
        /// </summary>
        /// <param name="type">Type of the entry</param>
        /// <param name="message">Message to log</param>
        public void WriteToLog(EventLogEntryType type, string message)
        {
            File.AppendAllText(logPath, string.Format("{0:yyyy-MM-dd HH:mm:ss} {1} {2}{3}", DateTime.Now, type, message, Environment.NewLine));
        }
    }
}
