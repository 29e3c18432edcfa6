using System;
using ObroVik.AddIns.Logging;
using ObroVik.AddIns.Logging.Handlers;

namespace ObroVik.AddIns
{
    /// <summary>
    /// Entry point of the add-ins' logging: each line goes to every handler registered with
    /// LoggerHandlerManager. The console handler is registered from the start.
    /// </summary>
    public static class Logger
    {
        private static readonly LogPublisher logPublisher = new LogPublisher();

        static Logger()
        {
            logPublisher.AddHandler(new ConsoleLoggerHandler());
        }

        public static ILoggerHandlerManager LoggerHandlerManager
        {
            get { return logPublisher; }
        }

        public static void Log(string message)
        {
            logPublisher.Publish(new LogMessage(DateTime.Now, message));
        }

        public static void Log(Exception exception)
        {
            Log(exception.ToString());
        }
    }
}
