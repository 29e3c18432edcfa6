using System;

namespace ObroVik.AddIns.Logging
{
    /// <summary>
    /// One logged line with the time it was logged.
    /// </summary>
    public class LogMessage
    {
        public LogMessage(DateTime dateTime, string text)
        {
            DateTime = dateTime;
            Text = text;
        }

        public DateTime DateTime { get; private set; }

        public string Text { get; private set; }
    }
}
