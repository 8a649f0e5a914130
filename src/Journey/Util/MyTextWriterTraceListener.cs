using System;
using System.Diagnostics;
using System.Linq;

namespace Journey.Util
{
    /// <inheritdoc />
    /// <summary>
    ///     Creates a file that contains logged events with a warning level or higher
    /// </summary>
    internal class MyTextWriterTraceListener : TextWriterTraceListener
    {
        // Set the filter in the constructor to only log listed events
        public MyTextWriterTraceListener()
            : base($"Journey_{DateTime.Now:yyyy-MM-dd_HH-mm-ss}.log")
        {
            // Only Warning, Error and Critical events pass the filter. The log file name carries
            // the start time, and the file lies in the current directory.
            Filter = new EventTypeFilter(SourceLevels.Warning);
        }

        // Override the write to timestamp the event
        public override void Write(string message)
        {
            string datestamp;
            // Only the stamp is written, plus the second space-separated word of the text when
            // there is one. This override does not write the text itself.
            var filename = message.Split(' ').ToList().ElementAtOrDefault(1);
            if (filename == null)
                datestamp = $"{DateTime.Now:yyyy-MM-dd HH:mm:ss}: ";
            else
                datestamp = $"{DateTime.Now:yyyy-MM-dd HH:mm:ss},{filename} ";
            Writer.Write(datestamp);
        }
    }
}
