/*
 * Takes the addin key from the first argument, defaulting to UlitmateSuite, and loads its
 * statistics through Statistic.GetFromFileWhenDeinstall. It then opens a statistics URL built from
 * the product link, the activation flag, the version and the JSON. If a statistics file exists, it
 * is saved again with no addins and a new Start time. Any exception, such as one for an unknown
 * key, ends the program silently.
 */
using System;
using System.Diagnostics;
using AddIns.Templates.Statistic;

namespace MsgSpecialOfferNET {
    class Program {
        static void Main(string[] args) {
            try
            {
                Addin addin = Addin.UlitmateSuite;
                if (args.Length > 0)
                {
                    addin = Fabric.GetAddin(args[0]);
                }
                else
                {
                    addin = Addin.UlitmateSuite;
                }

                Statistic stat = Statistic.GetFromFileWhenDeinstall(addin);
                string json = stat.GetJSON();

                    // bool.ToString() gives "True" or "False", so ToLower makes the flag "true" or
                    // "false".
                    string url = string.Format(Localization.strings.UninstallLinkStatistic,
                        Localization.strings.xlsuiteLinkProduct,
                        stat.Activated.ToString().ToLower(),
                        stat.Version,
                        json);
                    // EscapeUriString percent-encodes characters in the JSON such as quotes,
                    // braces and spaces; a quote, for example, becomes %22.
                    url = Uri.EscapeUriString(url);
                    // Process.Start with a URL hands it to the shell's default handler.
                    Process.Start(url);

                    if (stat.ExistsStatisticFile)
                    {
                        Trace.WriteLine("@@@ Exists Statistic File");
                        stat.Addins.Clear();
                        stat.Start = DateTime.Now;
                        stat.Save();
                    }

                }
            catch { }
    }
}
}
