#region Using Directives

using ObroVik.AddIns.Logging.Formatters;

#endregion

namespace ObroVik.AddIns.Logging.Handlers
{
    /// <summary>
    /// A logger handler class for Visual Studio's debug console.
    /// </summary>
    public class DebugConsoleLoggerHandler : ILoggerHandler
    {
        #region Fields

        /// <summary>
        /// Set once by the constructors. The parameterless constructor supplies a
        /// DefaultLoggerFormatter.
        /// </summary>
        private readonly ObroVik.AddIns.Logging.Formatters.ILoggerFormatter _loggerFormatter;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the ObroVik.AddIns.Logging.Handlers.DebugConsoleLoggerHandler
        /// class with the DefaultLoggerFormatter class.
        /// </summary>
        public DebugConsoleLoggerHandler() :
            this(new DefaultLoggerFormatter())
        {
        }

        /// <summary>
        /// Initializes a new instance of the ObroVik.AddIns.Logging.Handlers.DebugConsoleLoggerHandler
        /// class with the specified ObroVik.AddIns.Logging.Formatters.ILoggerFormatter instance.
        /// </summary>
        /// <param name="loggerFormatter">
        /// ObroVik.AddIns.Logging.Formatters.ILoggerFormatter instance to output log entries.
        /// </param>
        public DebugConsoleLoggerHandler(ObroVik.AddIns.Logging.Formatters.ILoggerFormatter loggerFormatter)
        {
            // The formatter is stored as given, with no null check.
            _loggerFormatter = loggerFormatter;
        }

        #endregion

        #region Methods

        public void Publish(LogMessage logMessage)
        {
        }

        #endregion
    }
}
