/*
 * Identifies a database engine; values start at 1, so the default 0 matches no member.
 */
namespace ObroVik.AddIns.Logging.Module.Database
{
  public enum DatabaseType
  {
    MsSql = 1,
    Oracle = 2,
    MySql = 3
  }
}
