/*
 * Calls the add-in library inside the test process. Updater copies DrareRix.exe to a temp folder
 * and starts the copy to check the feed, and the result lands in the settings file. Templates and
 * the Publish types build version messages from a template and read them back from XML with their
 * parent links restored. Logger passes messages to the registered handlers and to the console.
 * Tests that touch process-wide state (environment variables, Console streams, the static handler
 * list) put it back in finally.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using ObroVik.AddIns;
using ObroVik.AddIns.Logging;
using ObroVik.AddIns.Publish;
using ObroVik.AddIns.Templates;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The add-ins' library compiled into DrareRix.exe: Updater's starts, Publish, Logging.
    /// </summary>
    public class LibraryTests
    {
        [Fact]
        public void UpdaterCopiesDrareRixToTheTempFolderAndTheCopyChecksTheFeed()
        {
            string folder;
            Stubs.UpdateServer server = TestHost.StartUpdateServer(out folder);
            string config = Path.Combine(TestHost.NewFolder(), ".config");
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", config);
            Environment.SetEnvironmentVariable("http_proxy", server.Url);
            Environment.SetEnvironmentVariable("no_proxy", "127.0.0.1");
            try
            {
                string copy = Updater.CopyDownloaderToTempDir(TestHost.DrareRixExe, Downloader_IxneNexProduct.xlSuite);
                // The copy goes to a product-named folder under the system temp path.
                // DOWNLOAD_INSTALL uses the same folder to hold its Prerequisites.
                Assert.Equal(Path.Combine(Path.GetTempPath(), "xlSuiteDownloader", "DrareRix.exe"), copy);
                Assert.Equal(9, Directory.GetFiles(Path.GetDirectoryName(copy), "*.*").Length);
                AutoUpdateSettings settings = AutoUpdateSettings.FromFile();
                Assert.StartsWith(config, AutoUpdateSettings.GetSettingsFilePath());
                // Storing the copy's path first lets the final assert show that the check run kept
                // it.
                settings.DrareRixPath = copy;
                settings.Save();

                // The check happens in the started copy, so the test polls the settings file for
                // up to 30 s until 16.2.0 appears.
                Updater.RunDrareRixForCheckNewVersionToUpdateFile(Downloader_IxneNexProduct.xlSuite, new CultureInfo("en-US"), "16.1.1", server.Url + "version_addinfo.xml", true);

                Assert.True(TestHost.WaitFor(() => AutoUpdateSettings.FromFile().LatestAvailableVersion == "16.2.0", 30000));
                Assert.Equal(copy, AutoUpdateSettings.FromFile().DrareRixPath);
            }
            finally
            {
                Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", null);
                Environment.SetEnvironmentVariable("http_proxy", null);
                server.Stop();
            }
        }

        [Fact]
        public void ATemplateMessageBuildsTheVersionAndTheFeedReadsBackWithItsParents()
        {
            Templates templates = new Templates();
            templates.FillTemplates();
            Message template = templates.GetMessageByAddinCode("xl-suite");
            Assert.Equal("Ultimate Suite {0} is now available.", template.UserLinkMessage);
            Assert.Contains("addin=xl-suite&", template.UpdateLinkFile);

            VersionAdditionalInfo feed = new VersionAdditionalInfo();
            // The constructor fills the message from the template, with 16.2.0 in place of {0}. It
            // also hands the setup and prerequisite MSI URLs to the message's PrerequisitesSetup.
            ObroVik.AddIns.Publish.Version version = new ObroVik.AddIns.Publish.Version(feed.Product, "16.2.0", "http://h/loader.exe", "http://h/suite.msi", "http://h/setup.exe", "http://h/pre.msi", "loader.exe", "suite.msi", "/out/suite.zip", template);
            feed.Product.Versions.Add(version);
            Assert.Equal("Ultimate Suite 16.2.0 is now available.", version.Message.UserLinkMessage);
            Assert.Equal("http://h/suite.msi", version.MsiUrl);
            Assert.Equal("http://h/setup.exe", version.Message.PrerequisitesSetup.ExeUrl);
            Assert.Equal("http://h/pre.msi", version.Message.PrerequisitesSetup.MsiUrl);

            string path = Path.Combine(TestHost.NewFolder(), "version_addinfo.xml");
            feed.SaveToFile(path, true);
            VersionAdditionalInfo back = VersionAdditionalInfo.GetFromFile(path);
            // The two Assert.Same checks below rely on this call. It links each read Version to
            // its Product and each Message to its Version.
            ObroVik.AddIns.Publish.ReadWriteSerializeHelper.CheckForDeserializationCallbacks(back);

            ObroVik.AddIns.Publish.Version read = back.Product.Versions[0];
            Assert.Equal("16.2.0", read.Name);
            Assert.Same(back.Product, read.Parent);
            Assert.Same(read, read.Message.ParentVersion);
            Assert.Equal("Ultimate Suite 16.2.0 is now available.", read.Message.UserLinkMessage);
        }

        [Fact]
        public void UpdateByTemplateFormatsOnlyTextsWithOnePlaceholder()
        {
            Message template = new Message { UserLinkMessage = "{0} replaces {1}", UserNoteMessage = "Since {0}", UpdateLinkFile = "http://h/{0}" };
            ObroVik.AddIns.Publish.Version version = new ObroVik.AddIns.Publish.Version(new Product(), "16.2.0", "", "", "", "", "", "", "/out/suite.zip", template);

            Assert.Equal("{0} replaces {1}", version.Message.UserLinkMessage);
            Assert.Equal("Since 16.2.0", version.Message.UserNoteMessage);
            Assert.Equal("http://h/suite.zip", version.Message.UpdateLinkFile);
        }

        [Fact]
        public void AnUnknownAddinCodeIsAddedSavedAndWaitsForEnter()
        {
            Templates templates = new Templates();
            templates.FillTemplates();
            string path = Path.Combine(TestHost.NewFolder(), "templates.xml");
            // The path must be set before the lookup, because the new template for an unknown code
            // is saved there.
            templates.SetFilePath(path);
            TextReader input = Console.In;
            TextWriter output = Console.Out;
            StringWriter console = new StringWriter();
            // One empty line lets the Press Enter prompt return instead of blocking the test.
            Console.SetIn(new StringReader(Environment.NewLine));
            Console.SetOut(console);
            try
            {
                Message message = templates.GetMessageByAddinCode("xl-new-tool");

                Assert.Equal("xl-new-tool", message.AddinCode);
            }
            finally
            {
                Console.SetIn(input);
                Console.SetOut(output);
            }
            Assert.Contains("Press Enter", console.ToString());
            Assert.Contains("addincode=\"xl-new-tool\"", File.ReadAllText(path));
        }

        [Fact]
        public void PublishGetFromFileRefusesAMissingFile()
        {
            Assert.Throws<FileNotFoundException>(() => ObroVik.AddIns.Publish.ReadWriteSerializeHelper.GetFromFile(Path.Combine(TestHost.NewFolder(), "none.xml"), typeof(Templates)));
        }

        /// <summary>
        /// Keeps the Text of each published message in order, so the test can read what Logger
        /// passed on.
        /// </summary>
        private class Recorder : ILoggerHandler
        {
            public readonly List<string> Lines = new List<string>();

            public void Publish(LogMessage logMessage)
            {
                Lines.Add(logMessage.Text);
            }
        }

        [Fact]
        public void LoggerReachesTheRegisteredHandlersAndPrintsToTheConsole()
        {
            Recorder recorder = new Recorder();
            TextWriter output = Console.Out;
            StringWriter console = new StringWriter();
            Console.SetOut(console);
            // The handler list is static, so the Recorder is removed in finally to keep it out of
            // other tests.
            Logger.LoggerHandlerManager.AddHandler(recorder);
            try
            {
                Logger.Log("checking for updates");
                // For an exception, the recorded text only needs to contain its message. The
                // console output must contain ': ' followed by the logged text.
                Logger.Log(new InvalidOperationException("feed unreachable"));
            }
            finally
            {
                Logger.LoggerHandlerManager.RemoveHandler(recorder);
                Console.SetOut(output);
            }

            Assert.Equal("checking for updates", recorder.Lines[0]);
            Assert.Contains("feed unreachable", recorder.Lines[1]);
            Assert.Contains(": checking for updates", console.ToString());
        }
    }
}
