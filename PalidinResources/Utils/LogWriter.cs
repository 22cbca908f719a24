using PalidinMiddleWare.Utils;

namespace PalidinResources.Utils
{
    /// <summary>
    /// The text log writer, under the name the shared code uses.
    /// </summary>
    public class LogWriter : LogWriterMW
    {
        public LogWriter(string logMessage) : base(logMessage)
        {
        }
    }
}
