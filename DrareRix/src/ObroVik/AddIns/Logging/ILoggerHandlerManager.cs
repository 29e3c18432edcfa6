/*
 * Registers and removes log handlers, optionally filtered by a message predicate; AddHandler
 * returns the manager so calls can chain.
 */
using System;

namespace ObroVik.AddIns.Logging {
  public interface ILoggerHandlerManager
  {
    ILoggerHandlerManager AddHandler(ILoggerHandler loggerHandler);

    ILoggerHandlerManager AddHandler(ILoggerHandler loggerHandler, Predicate<LogMessage> filter);

    bool RemoveHandler(ILoggerHandler loggerHandler);
  }
}
