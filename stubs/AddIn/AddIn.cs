// Stand-in for the Excel add-in that hosts DrareRix: it makes the add-in's calls to Updater (one
// command each, handing in its own INetworkUpdate where a call takes one), and it serves the
// product's pipe as the add-in does, sending the commands named on its command line and printing
// what DrareRix answers.
//   AddIn pipe <product> <command>...             e.g. AddIn pipe xlSuite AutoUpdateConnectionApproval NewVersionIco
//   AddIn check|check-thread|check-to-file|check-to-file-thread <product> <culture> <version> <feedUrl> <releaseOnly>
//   AddIn install|install-thread <product> <culture> <msiPath>
//   AddIn download-install|download-install-thread|adx-update-start <product> <culture> <msiUrl>
using System;
using System.Drawing;
using System.Globalization;
using System.IO.Pipes;
using System.Net;
using System.Threading;
using ObroVik.AddIns.PipeWrapper;
using ObroVik.AddIns.Templates;
using ObroVik.AddIns.Templates.AutoUpdate;

namespace Stubs
{
    public static class AddIn
    {
        private const int WorkerWait = 5000;

        public static void Main(string[] args)
        {
            if (args[0] == "pipe")
            {
                ServePipe(args);
                return;
            }

            Downloader_IxneNexProduct product = (Downloader_IxneNexProduct)Enum.Parse(typeof(Downloader_IxneNexProduct), args[1]);
            CultureInfo culture = new CultureInfo(args[2]);
            switch (args[0])
            {
                case "check":
                    Updater.RunDrareRixForCheckNewVersion(product, culture, args[3], args[4], bool.Parse(args[5]));
                    break;
                case "check-thread":
                    Updater.AnotheThread_RunDrareRixForCheckNewVersion(product, culture, args[3], args[4], bool.Parse(args[5]));
                    break;
                case "check-to-file":
                    Updater.RunDrareRixForCheckNewVersionToUpdateFile(product, culture, args[3], args[4], bool.Parse(args[5]));
                    break;
                case "check-to-file-thread":
                    Updater.AnotheThread_RunDrareRixForCheckNewVersionToUpdateFile(product, culture, args[3], args[4], bool.Parse(args[5]));
                    break;
                case "install":
                    Updater.RunDrareRixForInstall(Downloader_Operation.INSTALL, product, culture, args[3]);
                    break;
                case "install-thread":
                    Updater.AnotheThread_RunDrareRixForInstall(Downloader_Operation.INSTALL, product, culture, args[3]);
                    break;
                case "download-install":
                    Updater.RunDrareRixForDownloadAndInstall(product, culture.Name, args[3], Updater.GetUpdaterTempPath(product), "WithUi", "OnlyCancel");
                    break;
                case "download-install-thread":
                    Updater.AnotheThread_RunDrareRixForDownloadAndInstall(new NetworkUpdate(product, culture), new UpdateInfo(null, args[3]) { LoaderUrl = args[3] });
                    break;
                case "adx-update-start":
                    Updater.AnotheThread_AdxUpdateStart(new NetworkUpdate(product, culture), new UpdateInfo(null, args[3]) { LoaderUrl = args[3] });
                    break;
            }
            if (args[0].EndsWith("-thread") || args[0] == "adx-update-start")
            {
                Thread.Sleep(WorkerWait);
            }
        }

        private static void ServePipe(string[] args)
        {
            using (NamedPipeServerStream stream = new NamedPipeServerStream(args[1], PipeDirection.InOut, 1, PipeTransmissionMode.Byte, PipeOptions.Asynchronous))
            {
                Console.WriteLine("Waiting for DrareRix on pipe " + args[1]);
                stream.WaitForConnection();
                PipeStreamWrapper<AutoUpdatePipeMessage, AutoUpdatePipeMessage> pipe = new PipeStreamWrapper<AutoUpdatePipeMessage, AutoUpdatePipeMessage>(stream);
                new Thread(() =>
                {
                    AutoUpdatePipeMessage answer;
                    while ((answer = pipe.ReadObject()) != null)
                    {
                        Console.WriteLine("DrareRix says: " + answer.Command);
                    }
                }) { IsBackground = true }.Start();

                for (int i = 2; i < args.Length; i++)
                {
                    AutoUpdatePipeCommand command = (AutoUpdatePipeCommand)Enum.Parse(typeof(AutoUpdatePipeCommand), args[i]);
                    AutoUpdatePipeMessage message = new AutoUpdatePipeMessage { Command = command };
                    if (command == AutoUpdatePipeCommand.NewVersionIco)
                    {
                        message.DrareRixIcon = SystemIcons.Information;
                        message.NewVersionIcon = SystemIcons.Information;
                    }
                    Console.WriteLine("Add-in says: " + command);
                    pipe.WriteObject(message);
                    Thread.Sleep(1000);
                }
                Thread.Sleep(1000);
            }
        }

        /// <summary>
        /// The add-in's side of the update: what Updater asks of its host.
        /// </summary>
        private class NetworkUpdate : INetworkUpdate
        {
            public NetworkUpdate(Downloader_IxneNexProduct product, CultureInfo culture)
            {
                ProductCode = product;
                Culture = culture;
            }

            public string CurrentVersion
            {
                get { return "16.1.1"; }
            }

            public string ProductName
            {
                get { return ProductCode.ToString(); }
            }

            public bool CheckForUpdatesAtStartup { get; set; }

            public bool UpdateWhenOkClicked
            {
                get { return false; }
            }

            public bool CheckOnlyRelease
            {
                get { return true; }
            }

            public Downloader_IxneNexProduct ProductCode { get; private set; }

            public CultureInfo Culture { get; private set; }

            public string CheckForMSIUpdates(IWebProxy proxy)
            {
                return string.Empty;
            }

            public void LaunchMSIUpdates(IWebProxy proxy, string updateUrl)
            {
                Console.WriteLine("LaunchMSIUpdates " + updateUrl);
            }

            public string VersionInfoFilePath()
            {
                return "http://127.0.0.1/version_info.xml";
            }

            public string VersionAdditionalInfoFilePath()
            {
                return "http://127.0.0.1/version_addinfo.xml";
            }

            public void CloseHost()
            {
                Console.WriteLine("CloseHost");
            }
        }
    }
}
