/*
 * Exercises an update checker by running DrareRix against a stub update server and then reading
 * the settings file it writes in a fresh home folder. Each run gets six positional arguments:
 * operation, product, culture, installed version, feed URL and a trailing flag. The remaining
 * tests call Updater directly to check which version is picked, when the check returns false, and
 * how versions compare.
 */
using System;
using System.IO;
using System.Linq;
using ObroVik.AddIns.Templates;
using Xunit;

namespace Tests
{
    public class UpdateCheckTests
    {
        /// <summary>
        /// Shared limit passed to every RunDrareRix and WaitFor call in this class.
        /// </summary>
        private const int Wait = 30000;

        /// <summary>
        /// Example: Args(server, "ONLY_CHECK_NEWVERSION", "16.1.1") yields {
        /// "ONLY_CHECK_NEWVERSION", "xlSuite", "en-US", "16.1.1", server.Url +
        /// "version_addinfo.xml", "true" }.
        /// </summary>
        private static string[] Args(Stubs.UpdateServer server, string operation, string installedVersion, string feed = "version_addinfo.xml")
        {
            return new[] { operation, "xlSuite", "en-US", installedVersion, server.Url + feed, "true" };
        }

        [Fact]
        public void OnlyCheckRecordsTheNewestReleasedVersionInTheSettings()
        {
            string folder;
            Stubs.UpdateServer server = TestHost.StartUpdateServer(out folder);
            string home = TestHost.NewFolder();

            // NotNull only shows that the run returned output; the real checks are on the settings
            // file read afterwards.
            Assert.NotNull(TestHost.RunDrareRix(home, server.Url, null, Wait, Args(server, "ONLY_CHECK_NEWVERSION", "16.1.1")));

            AutoUpdateSettings settings = AutoUpdateSettings.FromFile(TestHost.SettingsFile(home));
            Assert.Equal("16.2.0", settings.LatestAvailableVersion);
            Assert.Equal("Ultimate Suite 16.2.0 is now available.", settings.LastVersionMessage.UserLinkMessage);
            Assert.Equal(server.Url + "Prerequisites/Prerequisites.msi", settings.LastVersionMessage.PrerequisitesSetup.MsiUrl);
            server.Stop();
        }

        /// <summary>
        /// Each case should stop anything being recorded: the installed version is already the
        /// newest release; the user chose to skip to 16.2.0; or the next check is deferred two days
        /// ahead.
        /// </summary>
        [Theory]
        [InlineData("16.2.0", "", 0)]
        [InlineData("16.1.1", "16.2.0", 0)]
        [InlineData("16.1.1", "", 2)]
        public void OnlyCheckRecordsNothingForTheSameVersionASkippedOneOrADeferredCheck(string installedVersion, string skipToThisVersion, int deferDays)
        {
            string folder;
            Stubs.UpdateServer server = TestHost.StartUpdateServer(out folder);
            string home = TestHost.NewFolder();
            // The settings are saved before the run so that the skip and defer values are in place
            // when DrareRix reads them.
            AutoUpdateSettings before = AutoUpdateSettings.FromFile(TestHost.SettingsFile(home));
            before.SkipToThisVersion = skipToThisVersion;
            before.NextCheckAfterThisDate = DateTime.Now.AddDays(deferDays);
            before.Save();

            Assert.NotNull(TestHost.RunDrareRix(home, server.Url, null, Wait, Args(server, "ONLY_CHECK_NEWVERSION", installedVersion)));

            // An empty LatestAvailableVersion means the check recorded nothing.
            Assert.Equal(string.Empty, AutoUpdateSettings.FromFile(TestHost.SettingsFile(home)).LatestAvailableVersion);
            server.Stop();
        }

        [Fact]
        public void TheOfferOpensAndDefersTheNextCheckWhichThenDoesNotAskTheFeed()
        {
            string folder;
            Stubs.UpdateServer server = TestHost.StartUpdateServer(out folder);
            string home = TestHost.NewFolder();
            string settingsFile = TestHost.SettingsFile(home);

            // The process is started rather than run because this operation stays open with an
            // offer, so the test polls until the settings show a next check later than now.
            using (var process = TestHost.StartDrareRix(home, server.Url, null, Args(server, "CHECK_NEWVERSION_DOWNLOAD_INSTALL", "16.1.1")))
            {
                Assert.True(TestHost.WaitFor(() => File.Exists(settingsFile) && AutoUpdateSettings.FromFile(settingsFile).IsNextCheckLaterNow(), Wait));
                // A process that is still running shows the offer is waiting and that the deferral
                // was written before any exit.
                Assert.False(process.HasExited);
                // Killing and then waiting for exit ensures the settings file is read only after
                // the process is gone.
                process.Kill();
                process.WaitForExit();
            }
            AutoUpdateSettings settings = AutoUpdateSettings.FromFile(settingsFile);
            Assert.Equal("16.2.0", settings.LatestAvailableVersion);
            // The next check should be about three days after the offer opened; the five-minute
            // window absorbs the time the test itself took.
            Assert.InRange(settings.NextCheckAfterThisDate, DateTime.Now.AddDays(3).AddMinutes(-5), DateTime.Now.AddDays(3));

            // Feed requests are counted before the second run, so an unchanged count afterwards
            // proves the deferred check never asked the feed.
            int feedRequests = server.Requests.Count(r => r.Contains("version_addinfo.xml"));
            Assert.NotNull(TestHost.RunDrareRix(home, server.Url, null, Wait, Args(server, "CHECK_NEWVERSION_DOWNLOAD_INSTALL", "16.1.1")));
            Assert.Equal(feedRequests, server.Requests.Count(r => r.Contains("version_addinfo.xml")));
            server.Stop();
        }

        [Fact]
        public void WithoutAConnectionDrareRixEndsAtOnceAndTouchesNothing()
        {
            string home = TestHost.NewFolder();

            // No stub server is started, so the arguments are written out in full against port 1
            // on loopback.
            string output = TestHost.RunDrareRix(home, "http://127.0.0.1:1/", null, Wait, "CHECK_NEWVERSION_DOWNLOAD_INSTALL", "xlSuite", "en-US", "16.1.1", "http://127.0.0.1:1/version_addinfo.xml", "true");

            Assert.Contains("There is no internet connection", output);
            Assert.False(File.Exists(TestHost.SettingsFile(home)));
        }

        /// <summary>
        /// The three cases are an unknown operation, an unknown product, and a call with the
        /// installed version and feed missing. Each must pass the internet check but stop before
        /// the named step.
        /// </summary>
        [Theory]
        [InlineData("BOGUS xlSuite", "DownloaderOperation")]
        [InlineData("ONLY_CHECK_NEWVERSION NoSuchProduct en-US 16.1.1", "DownloaderOperation")]
        [InlineData("ONLY_CHECK_NEWVERSION xlSuite en-US", "CheckForUpdates")]
        public void ABadOperationProductOrMissingArgumentEndsWithoutWork(string args, string stepNotReached)
        {
            string folder;
            Stubs.UpdateServer server = TestHost.StartUpdateServer(out folder);
            string home = TestHost.NewFolder();

            // Splitting on spaces turns each case into positional arguments; the last case yields
            // only three.
            string output = TestHost.RunDrareRix(home, server.Url, null, Wait, args.Split(' '));

            Assert.Contains("after CheckForInternetConnection", output);
            Assert.DoesNotContain(stepNotReached, output);
            Assert.False(File.Exists(TestHost.SettingsFile(home)));
            server.Stop();
        }

        [Theory]
        [InlineData(true, "16.2.0")]
        [InlineData(false, "16.3.0")]
        public void CheckForUpdatesPicksTheNewestVersionAboveTheInstalledOne(bool releaseOnly, string expected)
        {
            string folder;
            Stubs.UpdateServer server = TestHost.StartUpdateServer(out folder);
            UpdateInfo updateInfo;

            // releaseOnly true yields 16.2.0, while false yields 16.3.0. This shows the feed's
            // 16.3.0 entry is one that release-only mode leaves out.
            Assert.True(Updater.CheckForUpdates(out updateInfo, "16.1.1", server.Url + "version_addinfo.xml", releaseOnly));

            Assert.Equal(expected, updateInfo.Version);
            Assert.Equal("16.1.1", updateInfo.CurrentVersion);
            Assert.Equal(server.Url + "UltimateSuite-" + expected + ".msi", updateInfo.MsiUrl);
            Assert.Equal(server.Url + "whats-new.html", updateInfo.LastVersionMessage.UpdateLinkPage);
            server.Stop();
        }

        [Theory]
        [InlineData("version_addinfo.xml", "16.3.0")]
        [InlineData("malformed.xml", "16.1.1")]
        [InlineData("missing.xml", "16.1.1")]
        public void CheckForUpdatesIsFalseWithoutANewerVersionAMalformedFeedOrAnHttpError(string feed, string installedVersion)
        {
            string folder;
            Stubs.UpdateServer server = TestHost.StartUpdateServer(out folder);
            // The truncated XML is written into the server folder so the stub can serve it as the
            // malformed feed.
            File.WriteAllText(Path.Combine(folder, "malformed.xml"), "<application><product><version name=");
            UpdateInfo updateInfo;

            Assert.False(Updater.CheckForUpdates(out updateInfo, installedVersion, server.Url + feed, false));
            server.Stop();
        }

        [Fact]
        public void IsGreaterVersionComparesVersionsNumerically()
        {
            // Numeric comparison makes 16.10.0 greater because 10 > 9, although as text "16.1"
            // sorts before "16.9". Equal versions are not greater, and 16.1 is not greater than
            // 16.1.1.
            Assert.True(Updater.isGreaterVersion("16.10.0", "16.9.1"));
            Assert.False(Updater.isGreaterVersion("16.2.0", "16.2.0"));
            Assert.False(Updater.isGreaterVersion("16.1", "16.1.1"));
        }
    }
}
