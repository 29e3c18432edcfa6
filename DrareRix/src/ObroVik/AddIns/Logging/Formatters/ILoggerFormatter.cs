/*
 * Contract for turning a LogMessage into its formatted text.
 */
namespace ObroVik.AddIns.Logging.Formatters {
  public interface ILoggerFormatter
  {
    string ApplyFormat(LogMessage logMessage);
  }
}
