/*
 * Sends each log message out to the registered handlers: AddHandler stores a handler with its
 * filter, which accepts everything when none is given, and Publish calls each handler whose filter
 * passes. Every access to the shared list takes its lock.
 */
using System;
using System.Collections.Generic;

namespace ObroVik.AddIns.Logging
{
    /// <summary>
    /// Keeps the registered handlers and hands each message to those whose filter accepts it.
    /// </summary>
    public class LogPublisher : ILoggerHandlerManager
    {
        private readonly List<KeyValuePair<ILoggerHandler, Predicate<LogMessage>>> handlers = new List<KeyValuePair<ILoggerHandler, Predicate<LogMessage>>>();

        public ILoggerHandlerManager AddHandler(ILoggerHandler loggerHandler)
        {
            return AddHandler(loggerHandler, message => true);
        }

        public ILoggerHandlerManager AddHandler(ILoggerHandler loggerHandler, Predicate<LogMessage> filter)
        {
            lock (handlers)
            {
                handlers.Add(new KeyValuePair<ILoggerHandler, Predicate<LogMessage>>(loggerHandler, filter));
            }
            return this;
        }

        public bool RemoveHandler(ILoggerHandler loggerHandler)
        {
            lock (handlers)
            {
                // A handler added twice has two entries, and both are removed.
                return handlers.RemoveAll(item => item.Key == loggerHandler) > 0;
            }
        }

        public void Publish(LogMessage logMessage)
        {
            KeyValuePair<ILoggerHandler, Predicate<LogMessage>>[] current;
            lock (handlers)
            {
                // Copying under the lock lets the handlers run without holding it, and lets them
                // add or remove handlers while the loop runs.
                current = handlers.ToArray();
            }
            foreach (var handler in current)
            {
                if (handler.Value(logMessage))
                {
                    handler.Key.Publish(logMessage);
                }
            }
        }
    }
}
