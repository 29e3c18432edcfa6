/*
 * Holds SMTP server connection settings given once to the constructor. The private setters leave
 * them read-only to other code after that.
 */
namespace ObroVik.AddIns.Logging.Module {
  public class SmtpServerConfiguration
  {
    #region Properties

    public string UserName { get; private set; }

    public string Password { get; private set; }

    public string Host { get; private set; }

    public int Port { get; private set; }

    #endregion

    #region Constructors

    public SmtpServerConfiguration(string userName, string password, string host, int port)
    {
      UserName = userName;
      Password = password;
      Host = host;
      Port = port;
    }

    #endregion
  }
}
