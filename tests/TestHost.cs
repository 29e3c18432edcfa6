/*
 * Shared helpers for tests that run one at a time, since they share environment variables, temp
 * folders and EXCEL processes. Paths come from the test binary's folder and the repository root
 * above it. The static constructor puts the msiexec and native folders first on PATH, so programs
 * started from here find those executables. StartUpdateServer serves a copy of the feed on the
 * server's own port, and StartDrareRix and RunDrareRix launch DrareRix.exe with its HOME, proxy
 * and msiexec log. OnUiThread sends work to one STA background thread that owns every window.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Paths, processes, the update-server stand-in with a feed, and one thread for all windows.
    /// </summary>
    internal static class TestHost
    {
        public static readonly string BinDir = Path.GetDirectoryName(new Uri(typeof(TestHost).Assembly.CodeBase).LocalPath);
        /// <summary>
        /// Static fields initialize in textual order, so BinDir must stay above this field for
        /// FindRepoRoot to read it.
        /// </summary>
        public static readonly string RepoRoot = FindRepoRoot();
        public static readonly string DrareRixExe = Path.Combine(BinDir, "DrareRix.exe");
        public static readonly string MsiexecDir = Path.Combine(RepoRoot, "stubs", "msiexec");
        public static readonly string NativeDir = Path.Combine(RepoRoot, "out", "native");

        /// <summary>
        /// Initializing this field starts the UI thread when the class is first used.
        /// </summary>
        private static readonly BlockingCollection<Action> uiQueue = StartUiThread();

        static TestHost()
        {
            // Entries are joined with ':', the PATH separator on Unix-like systems.
            Environment.SetEnvironmentVariable("PATH", MsiexecDir + ":" + NativeDir + ":" + Environment.GetEnvironmentVariable("PATH"));
        }

        public static string NewFolder()
        {
            // A "t" followed by the first eight hex digits of a new GUID. The folder is created
            // right away.
            string folder = Path.Combine(Path.GetTempPath(), "t" + Guid.NewGuid().ToString("N").Substring(0, 8));
            Directory.CreateDirectory(folder);
            return folder;
        }

        /// <summary>
        /// A folder served by the update-server stand-in: the sample feed (its URLs pointing at
        /// this server), the installers, and the prerequisite setup.
        /// </summary>
        public static Stubs.UpdateServer StartUpdateServer(out string folder)
        {
            folder = NewFolder();
            Stubs.UpdateServer server = new Stubs.UpdateServer(folder, 0);
            server.Start();
            string feed = Path.Combine(RepoRoot, "stubs", "UpdateServer", "feed");
            foreach (string file in Directory.GetFiles(feed, "*", SearchOption.AllDirectories))
            {
                // Strips the feed folder and its separator to keep the relative path, subfolders
                // included.
                string target = Path.Combine(folder, file.Substring(feed.Length + 1));
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                File.WriteAllText(target, File.ReadAllText(file).Replace("127.0.0.1:8765", "127.0.0.1:" + server.Port));
            }
            // File.Copy creates no folders, so the feed must already have files in Prerequisites.
            File.Copy(Path.Combine(RepoRoot, "stubs", "PrerequisiteSetup", "bin", "Debug", "net48", "PrerequisiteSetup.exe"), Path.Combine(folder, "Prerequisites", "PrerequisiteSetup.exe"));
            return server;
        }

        /// <summary>
        /// Starts DrareRix.exe as a user would, with HOME, the proxy and the msiexec log set for it.
        /// </summary>
        public static Process StartDrareRix(string home, string proxy, string msiexecLog, params string[] args)
        {
            // Each argument is wrapped in double quotes, so paths with spaces stay one argument.
            ProcessStartInfo startInfo = new ProcessStartInfo(DrareRixExe, string.Join(" ", args.Select(a => "\"" + a + "\"")));
            startInfo.UseShellExecute = false;
            startInfo.RedirectStandardOutput = true;
            // DrareRix's settings then live under this HOME, at the path SettingsFile builds. A
            // null log becomes an empty MSIEXEC_LOG.
            startInfo.EnvironmentVariables["HOME"] = home;
            startInfo.EnvironmentVariables["http_proxy"] = proxy;
            startInfo.EnvironmentVariables["no_proxy"] = "127.0.0.1";
            startInfo.EnvironmentVariables["MSIEXEC_LOG"] = msiexecLog ?? string.Empty;
            return Process.Start(startInfo);
        }

        /// <summary>
        /// Runs DrareRix.exe and returns its output, or null when it was still running after the
        /// wait (it is then ended).
        /// </summary>
        public static string RunDrareRix(string home, string proxy, string msiexecLog, int waitMs, params string[] args)
        {
            using (Process process = StartDrareRix(home, proxy, msiexecLog, args))
            {
                // Reading starts before the wait so that a full output pipe cannot stall the child
                // while this waits for it to exit.
                var output = process.StandardOutput.ReadToEndAsync();
                if (!process.WaitForExit(waitMs))
                {
                    process.Kill();
                    process.WaitForExit();
                    return null;
                }
                // Excel started again by DrareRix keeps the output open: take what came until then.
                return output.Wait(5000) ? output.Result : string.Empty;
            }
        }

        public static bool WaitFor(Func<bool> condition, int timeoutMs)
        {
            // The condition is checked before any sleep, so one that already holds returns true at
            // once. After that it is checked every 100 ms until timeoutMs has passed.
            Stopwatch watch = Stopwatch.StartNew();
            while (!condition())
            {
                if (watch.ElapsedMilliseconds > timeoutMs)
                {
                    return false;
                }
                Thread.Sleep(100);
            }
            return true;
        }

        public static void EndExcel()
        {
            // Every process named EXCEL is killed and waited for. With none running, this does
            // nothing.
            foreach (Process excel in Process.GetProcessesByName("EXCEL"))
            {
                excel.Kill();
                excel.WaitForExit();
            }
        }

        public static T Find<T>(Control root, string name) where T : Control
        {
            // Searches all nested controls. Single throws when the name matches none or more than
            // one, and the cast throws for a control of another type.
            return (T)root.Controls.Find(name, true).Single();
        }

        public static string SettingsFile(string home)
        {
            return Path.Combine(home, ".config", "ObroVik", "AutoUpdateSettings.xml");
        }

        /// <summary>
        /// Runs the action on the one thread that owns every window of the tests.
        /// </summary>
        public static void OnUiThread(Action action)
        {
            Exception error = null;
            using (ManualResetEventSlim done = new ManualResetEventSlim())
            {
                // The action runs inside try so that done is set even when it throws, and the
                // exception is kept for the caller.
                uiQueue.Add(() =>
                {
                    try
                    {
                        action();
                    }
                    catch (Exception ex)
                    {
                        error = ex;
                    }
                    done.Set();
                });
                // Blocks until the action has run. The using disposes the event only after that,
                // so Set never meets a disposed event.
                done.Wait();
            }
            if (error != null)
            {
                throw new Exception(error.Message, error);
            }
        }

        /// <summary>
        /// Pumps the window messages until the condition holds; false when it did not in time.
        /// </summary>
        public static bool PumpUntil(Func<bool> condition, int timeoutMs = 20000)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!condition())
            {
                if (watch.ElapsedMilliseconds > timeoutMs)
                {
                    return false;
                }
                // DoEvents pumps the calling thread's messages, so the UI thread's windows are
                // served only when this runs through OnUiThread.
                Application.DoEvents();
                Thread.Sleep(20);
            }
            return true;
        }

        private static BlockingCollection<Action> StartUiThread()
        {
            BlockingCollection<Action> queue = new BlockingCollection<Action>();
            Thread thread = new Thread(() =>
            {
                // The queue is never completed, so this loop waits for actions for the whole life
                // of the process. Being a background thread, it does not keep the process alive,
                // and STA is what Windows Forms windows need.
                foreach (Action action in queue.GetConsumingEnumerable())
                {
                    action();
                }
            });
            thread.IsBackground = true;
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            return queue;
        }

        private static string FindRepoRoot()
        {
            string dir = BinDir;
            // Walks up from BinDir until a folder holds DrareRix.sln. Past the root,
            // GetDirectoryName returns null and Path.Combine throws.
            while (!File.Exists(Path.Combine(dir, "DrareRix.sln")))
            {
                dir = Path.GetDirectoryName(dir);
            }
            return dir;
        }
    }
}
