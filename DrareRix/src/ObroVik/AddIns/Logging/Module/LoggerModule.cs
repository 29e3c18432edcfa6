using System;

namespace ObroVik.AddIns.Logging.Module
{
    /// <summary>
    /// Abstract public class LoggerModule.
    /// </summary>
    public abstract class LoggerModule
    {
        /// <summary>
        /// Gets the name.
        /// </summary>
        /// <value>The name.</value>
        public abstract string Name { get; }

        /// <summary>
        /// Befores the log.
        /// </summary>
        public virtual void BeforeLog()
        {
            
        }

        /// <summary>
        /// Afters the log.
        /// </summary>
        /// <param name="logMessage">The log message.</param>
        public virtual void AfterLog(LogMessage logMessage)
        {
            
        }

        /// <summary>
        /// Exceptions the log.
        /// </summary>
        /// <param name="exception">The exception.</param>
        public virtual void ExceptionLog(Exception exception)
        {

        }

        /// <summary>
        /// Initializes this instance.
        /// </summary>
        public virtual void Initialize()
        {

        }
    }
}
