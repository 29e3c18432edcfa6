/*
 * Contract for a destination that a LogMessage is published to.
 */
namespace ObroVik.AddIns.Logging {
  public interface ILoggerHandler
  {
    void Publish(LogMessage logMessage);
  }
}
