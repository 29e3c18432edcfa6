namespace ObroVik.AddIns.Logging.Formatters
{
    /// <summary>
    /// Formats a message as its time and text on one line.
    /// </summary>
    public class DefaultLoggerFormatter : ILoggerFormatter
    {
        public string ApplyFormat(LogMessage logMessage)
        {
            return string.Format("{0:yyyy-MM-dd HH:mm:ss}: {1}", logMessage.DateTime, logMessage.Text);
        }
    }
}
