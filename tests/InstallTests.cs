/*
 * Runs DrareRix.exe as its own process for the DOWNLOAD_INSTALL and INSTALL commands and checks
 * the results through the log the msiexec on PATH writes, one line of arguments per call. The
 * download tests first give DrareRix a fresh HOME whose settings come from an
 * ONLY_CHECK_NEWVERSION run against a local UpdateServer, then download from that server. The
 * install tests serve only the connectivity probe, and one of them keeps an EXCEL process alive to
 * show that the install waits for it. Tests that may leave Excel running end it in finally, so the
 * next test starts without one.
 */
using System.IO;
using Xunit;

namespace Tests
{
    /// <summary>
    /// DrareRix.exe's download and install operations, run as the add-in runs them.
    /// </summary>
    public class InstallTests
    {
        /// <summary>
        /// Milliseconds each DrareRix run may take. RunDrareRix returns null past this limit, so
        /// the Assert.NotNull around each run fails for a process that hung.
        /// </summary>
        private const int Wait = 30000;

        private static string[] Lines(string log)
        {
            // A log that was never created means msiexec never ran. It reads as an empty array, so
            // Assert.Empty can check it.
            return File.Exists(log) ? File.ReadAllLines(log) : new string[0];
        }

        /// <summary>
        /// The settings file an earlier ONLY_CHECK_NEWVERSION wrote, with the prerequisites' URLs.
        /// </summary>
        private static string HomeWithCheckedVersion(Stubs.UpdateServer server)
        {
            // Returns this HOME so that a later DOWNLOAD_INSTALL run reads the settings file
            // written here.
            string home = TestHost.NewFolder();
            Assert.NotNull(TestHost.RunDrareRix(home, server.Url, null, Wait, "ONLY_CHECK_NEWVERSION", "xlSuite", "en-US", "16.1.1", server.Url + "version_addinfo.xml", "true"));
            return home;
        }

        [Fact]
        public void DownloadInstallFetchesTheFilesInstallsAndEnds()
        {
            string folder;
            Stubs.UpdateServer server = TestHost.StartUpdateServer(out folder);
            string home = HomeWithCheckedVersion(server);
            string downloads = TestHost.NewFolder();
            string log = Path.Combine(downloads, "msiexec.log");
            try
            {
                Assert.NotNull(TestHost.RunDrareRix(home, server.Url, log, Wait, "DOWNLOAD_INSTALL", "xlSuite", "en-US", server.Url + "UltimateSuite-16.2.0.msi", downloads));

                string prerequisites = Path.Combine(Path.GetTempPath(), "xlSuiteDownloader", "Prerequisites");
                // Order matters here: the quiet /x of the prerequisites MSI from the shared temp
                // folder must come before the passive /i of the downloaded installer.
                Assert.Equal(new[]
                {
                    "/x " + Path.Combine(prerequisites, "Prerequisites.msi") + " /quiet",
                    "/i " + Path.Combine(downloads, "UltimateSuite-16.2.0.msi") + " /passive",
                }, Lines(log));
                Assert.True(File.Exists(Path.Combine(prerequisites, "PrerequisiteSetup.exe")));
            }
            finally
            {
                TestHost.EndExcel();
            }
            server.Stop();
        }

        [Fact]
        public void ADownloadAnsweredWith404RemovesThePartialFileAndEnds()
        {
            string folder;
            Stubs.UpdateServer server = TestHost.StartUpdateServer(out folder);
            string home = HomeWithCheckedVersion(server);
            string downloads = TestHost.NewFolder();
            string log = Path.Combine(downloads, "msiexec.log");

            // The server has no missing.msi, so the download fails. The file must be gone
            // afterwards and no msiexec line may be written.
            Assert.NotNull(TestHost.RunDrareRix(home, server.Url, log, Wait, "DOWNLOAD_INSTALL", "xlSuite", "en-US", server.Url + "missing.msi", downloads));

            Assert.False(File.Exists(Path.Combine(downloads, "missing.msi")));
            Assert.Empty(Lines(log));
            server.Stop();
        }

        [Fact]
        public void InstallRunsMsiexecAtOnceWithoutExcelAndEnds()
        {
            string home = TestHost.NewFolder();
            string log = Path.Combine(home, "msiexec.log");
            string msi = Path.Combine(home, "UltimateSuite.msi");
            File.WriteAllText(msi, "installer");
            try
            {
                // The Quiet argument turns the default install's /passive into /quiet. The proxy
                // points at an empty server, since only the probe needs an answer.
                Assert.NotNull(TestHost.RunDrareRix(home, "http://127.0.0.1:" + StartProbe() + "/", log, Wait, "INSTALL", "xlSuite", "en-US", msi, "Quiet"));

                Assert.Equal(new[] { "/i " + msi + " /quiet" }, Lines(log));
            }
            finally
            {
                TestHost.EndExcel();
            }
        }

        [Fact]
        public void InstallWaitsUntilExcelEnds()
        {
            string home = TestHost.NewFolder();
            string log = Path.Combine(home, "msiexec.log");
            string msi = Path.Combine(home, "UltimateSuite.msi");
            File.WriteAllText(msi, "installer");
            // Only the Process handle is disposed. The EXCEL process from the native folder keeps
            // running until EndExcel ends it.
            System.Diagnostics.Process.Start(Path.Combine(TestHost.NativeDir, "EXCEL")).Dispose();
            try
            {
                using (var process = TestHost.StartDrareRix(home, "http://127.0.0.1:" + StartProbe() + "/", log, "INSTALL", "xlSuite", "en-US", msi))
                {
                    // Still running after 5 s with nothing logged shows that DrareRix waits for
                    // Excel. Once Excel is ended, it must finish within Wait.
                    Assert.False(process.WaitForExit(5000));
                    Assert.Empty(Lines(log));

                    TestHost.EndExcel();

                    Assert.True(process.WaitForExit(Wait));
                    Assert.Equal(new[] { "/i " + msi + " /passive" }, Lines(log));
                }
            }
            finally
            {
                TestHost.EndExcel();
            }
        }

        /// <summary>
        /// An update server with nothing to serve, answering only the connectivity probe.
        /// </summary>
        private static int StartProbe()
        {
            Stubs.UpdateServer probe = new Stubs.UpdateServer(TestHost.NewFolder(), 0);
            probe.Start();
            return probe.Port;
        }
    }
}
