using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.Templates;

namespace IxneNex
{
    /// <summary>
    /// Runs what was downloaded: the prerequisite setup and Windows Installer, once Excel is
    /// closed, and starts Excel again afterwards when asked to.
    /// </summary>
    public static class Downloader
    {
        private const string ExcelProcessName = "EXCEL";
        private const int ExcelPollInterval = 1000;

        /// <summary>
        /// The worker now waiting for Excel to close; null when none.
        /// </summary>
        public static AbortableBackgroundWorker AsyncWaitCloseHostAndRunMsiWorker { get; private set; }

        public static bool ExcelExist()
        {
            return Process.GetProcessesByName(ExcelProcessName).Length > 0;
        }

        public static bool ExcelVisibleExist()
        {
            return Process.GetProcessesByName(ExcelProcessName).Any(process => process.MainWindowHandle != IntPtr.Zero);
        }

        /// <summary>
        /// Runs the setup and waits for it; true when it ended with exit code 0.
        /// </summary>
        public static bool RunPrerequisiteSetup(string exePath)
        {
            Trace.WriteLine("@@@ RunPrerequisiteSetup " + exePath);
            return RunAndWait(new ProcessStartInfo(exePath));
        }

        /// <summary>
        /// The msiexec command line for the file and mode: /x for Uninstall, /i otherwise, and
        /// the user-interface switch of the mode.
        /// </summary>
        private static string GetMsiArguments(string msiPath, Downloader_InstallMode installMode)
        {
            string action = installMode == Downloader_InstallMode.Uninstall ? "/x" : "/i";
            string ui;
            switch (installMode)
            {
                case Downloader_InstallMode.Passive:
                    ui = " /passive";
                    break;
                case Downloader_InstallMode.Quiet:
                case Downloader_InstallMode.Uninstall:
                    ui = " /quiet";
                    break;
                case Downloader_InstallMode.OnlyCancel:
                    ui = " /qb";
                    break;
                default:
                    ui = string.Empty;
                    break;
            }
            return string.Format("{0} \"{1}\"{2}", action, msiPath, ui);
        }

        /// <summary>
        /// Runs msiexec on the file and waits for it; true when it ended with exit code 0.
        /// </summary>
        public static bool RunMSI(string msiPath, Downloader_InstallMode installMode, IntPtr ownerHandle)
        {
            Trace.WriteLine("@@@ RunMSI " + msiPath + " " + installMode);
            return RunAndWait(new ProcessStartInfo("msiexec.exe", GetMsiArguments(msiPath, installMode)) { UseShellExecute = false });
        }

        private static bool RunAndWait(ProcessStartInfo startInfo)
        {
            try
            {
                using (Process process = Process.Start(startInfo))
                {
                    process.WaitForExit();
                    return process.ExitCode == 0;
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine("@@@ " + startInfo.FileName + " error: " + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// In a worker: waits until no Excel runs, installs the downloaded MSI, starts Excel again
        /// when asked, then shows "Update complete". The process ends once that is closed, or at
        /// once when the window may not be shown or the wait was aborted.
        /// </summary>
        public static void DoAsyncWaitCloseHostAndRunMsi(UpdateState updateState)
        {
            AbortableBackgroundWorker worker = new AbortableBackgroundWorker();
            worker.WorkerSupportsCancellation = true;
            worker.DoWork += (sender, e) =>
            {
                while (ExcelExist() && !worker.CancellationPending)
                {
                    Thread.Sleep(ExcelPollInterval);
                }
                if (worker.CancellationPending)
                {
                    e.Cancel = true;
                    return;
                }
                updateState.MsiSuccessCompleted = RunMSI(updateState.destinationFile, updateState.InstallMode, IntPtr.Zero);
                if (updateState.NeedOpenExcelAfterMsiInstalled)
                {
                    StartExcel();
                }
            };
            worker.RunWorkerCompleted += (sender, e) =>
            {
                if (AsyncWaitCloseHostAndRunMsiWorker == worker)
                {
                    AsyncWaitCloseHostAndRunMsiWorker = null;
                }
                AutoUpdateForm form = updateState.AutoUpdateForm;
                if (e.Cancelled || form == null || form.IsDisposed)
                {
                    Application.Exit();
                    return;
                }
                form.ShowUpdateProcessCompleteTab();
                form.ShowForm();
                if (form.Visible)
                {
                    form.FormClosed += (o, args) => Application.Exit();
                }
                else
                {
                    Application.Exit();
                }
            };
            AsyncWaitCloseHostAndRunMsiWorker = worker;
            worker.RunWorkerAsync();
        }

        public static void AbortAsyncDownloadCompleteForExcelWorker()
        {
            AbortableBackgroundWorker worker = AsyncWaitCloseHostAndRunMsiWorker;
            if (worker != null)
            {
                AsyncWaitCloseHostAndRunMsiWorker = null;
                worker.CancelAsync();
                worker.Abort();
            }
        }

        private static void StartExcel()
        {
            try
            {
                Process.Start(new ProcessStartInfo(ExcelProcessName) { UseShellExecute = true });
            }
            catch (Exception ex)
            {
                Trace.WriteLine("@@@ StartExcel error: " + ex.Message);
            }
        }
    }
}
