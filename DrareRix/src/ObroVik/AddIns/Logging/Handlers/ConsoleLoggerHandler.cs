using System;
using ObroVik.AddIns.Logging.Formatters;

namespace ObroVik.AddIns.Logging.Handlers
{
    /// <summary>
    /// public class ConsoleLoggerHandler.
    /// </summary>
    public class ConsoleLoggerHandler : ILoggerHandler
    {
        private readonly ILoggerFormatter _loggerFormatter;

        /// <summary>
        /// Initializes a new instance of the <see cref="ConsoleLoggerHandler"/> class.
        /// </summary>
        public ConsoleLoggerHandler()
            : this(new DefaultLoggerFormatter())
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ConsoleLoggerHandler"/> class.
        /// </summary>
        /// <param name="loggerFormatter">The logger formatter.</param>
        public ConsoleLoggerHandler(ILoggerFormatter loggerFormatter)
        {
            // A null formatter is stored without a check and fails only later, in Publish, with a
            // NullReferenceException.
            _loggerFormatter = loggerFormatter;
        }

        /// <summary>
        /// Publishes the specified log message.
        /// </summary>
        /// <param name="logMessage">The log message.</param>
        public void Publish(LogMessage logMessage)
        {
            // Writes one line per message. In a Windows Forms process with no console attached,
            // this output is discarded unless standard output is redirected.
            Console.WriteLine(_loggerFormatter.ApplyFormat(logMessage));
        }
    }
}
