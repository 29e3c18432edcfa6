/*
 * Checks for, downloads and installs updates distributed as MSI packages. Main makes the process
 * DPI-aware, registers a DevExpress skin and exits quietly without an internet connection. It then
 * reads positional arguments: args[0] is the operation, args[1] the product and args[2] the
 * culture. Each operation's handler re-reads the same array, loads AutoUpdateSettings and fills an
 * UpdateState. Except on the check-only path, the handler passes that state to an AutoUpdateForm
 * run through Application.Run. Exceptions that reach Main's try block are only traced, so a bad
 * argument ends the process without any message to the user.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using IxneNex;
using IxneNex.Dialog.CustomControls;
using IxneNex.Localization;

using DevExpress.UserSkins;
using DevExpress.Skins;
using DevExpress.Utils;

using ObroVik.AddIns;
using System.Runtime.InteropServices;
using ObroVik.AddIns.Templates;
using Microsoft.WindowsAPICodePack.Taskbar;
using System.Diagnostics;

namespace IxneNex
{
    class Program
    {
        /// <summary>
        /// P/Invoke into user32, called before any window exists so that Windows does not
        /// bitmap-stretch the forms on high-DPI displays.
        /// </summary>
        [DllImport("user32.dll")]
        private static extern bool SetProcessDPIAware();


        /// <summary>
        /// Prints a numbered list of parameter descriptions to the console, then blocks on ReadLine
        /// until a line is entered.
        /// </summary>
        private static void DisplayInfo()
        {
            Console.WriteLine("[0] - msi URL to download");
            Console.WriteLine("[1] - download folder ((default)System Temp Path)");
            Console.WriteLine("[2] - download mode ((default)WithUi: with progress, NoUi: without user interface)");
            Console.WriteLine("[3] - install mode (Standard, Passive, Quiet, (default)OnlyCancel)");
            Console.WriteLine("[4] - Host ((default)Excel, Outlook)");
            Console.WriteLine("[5] - Form Caption");
            Console.WriteLine("[6] - Complete Text");
            Console.ReadLine();
        }

        [STAThread]
        static void Main(string[] args)
        {
            // Registered first, so that exceptions escaping the try block below, or thrown on
            // other threads, are still traced before the process terminates.
            AppDomain.CurrentDomain.UnhandledException += 
                new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);

            Logger.Log("SetProcessDPIAware");
            // SetProcessDPIAware exists only from Windows Vista on (major version 6), so older
            // systems skip the call.
            if (Environment.OSVersion.Version.Major >= 6)
            {
                SetProcessDPIAware();
            }
            Trace.WriteLine("@@@ Main");
            try
            {
                Trace.WriteLine("@@@ Main.RegisterAssembly ABSkin2015");
                Logger.Log("Main.RegisterAssembly ABSkin2015");
                // Makes the skins in the ABSkin2015 assembly available to DevExpress controls
                // before any form is created.
                SkinManager.Default.RegisterAssembly(typeof(ABSkin2015).Assembly);


                Logger.Log("EnableVisualStyles");
                Application.EnableVisualStyles();
                Logger.Log("SetCompatibleTextRenderingDefault");
                // Both calls must come before the first window is created;
                // SetCompatibleTextRenderingDefault throws once a window exists.
                Application.SetCompatibleTextRenderingDefault(false);

                Logger.Log("before CheckForInternetConnection");
                // Without a connection, every mode stops here, including INSTALL, which only runs
                // a file already on disk.
                if (!Updater.CheckForInternetConnection())
                {
                    Trace.WriteLine("@@@ DrareRix. There is no internet connection.");
                    Logger.Log("DrareRix: There is no internet connection.");
                    return;
                }
                Logger.Log("after CheckForInternetConnection");

                // Product and operation share the same threshold: with fewer than two arguments
                // both fall back, so a lone first argument is ignored. With no arguments at all,
                // the run uses xlSuite, CHECK_NEWVERSION_DOWNLOAD_INSTALL and en-US.
                var str_PRODUCT = args.Count() >= 2
                                      ? args[1]
                                      : Convert.ToString(Downloader_IxneNexProduct.xlSuite);
                // Enum.Parse is case-sensitive here and throws on an unknown name, which the catch
                // below only traces. The operation name is upper-cased before parsing, so
                // "install" still parses as INSTALL, but the product name must match exactly.
                Consts.Product
                    = (Downloader_IxneNexProduct)
                      Enum.Parse(typeof(Downloader_IxneNexProduct), str_PRODUCT);


                Downloader_Operation mode = (args.Count() >= 2)
                                                ? (Downloader_Operation)
                                                  Enum.Parse(typeof(Downloader_Operation), args[0].ToUpper())
                                                : Downloader_Operation.CHECK_NEWVERSION_DOWNLOAD_INSTALL;

                // The third argument is stored as the culture name whatever the operation.
                string cultureName = args.Count() >= 3 ? args[2] : "en-US";

                Consts.CultureName = cultureName;
                Logger.Log("DownloaderOperation: " + mode.ToString());

                // Any operation other than these four does nothing, and Main returns.
                switch (mode)
                {
                    case Downloader_Operation.ONLY_CHECK_NEWVERSION:
                        {
                            DoOnlyCheckNewVersion(args);
                        }
                        break;
                    case Downloader_Operation.CHECK_NEWVERSION_DOWNLOAD_INSTALL:
                        {
                            DoCheckNewVersion(args);
                        }
                        break;
                    case Downloader_Operation.DOWNLOAD_INSTALL:
                        {
                            DoDownloadAndInstall(args);
                        }
                        break;
                    case Downloader_Operation.INSTALL:
                        {
                            DoInstall(args);
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                // Only the message is kept, without the stack trace, and Main then returns
                // normally.
                Trace.WriteLine("@@@ Main.Error: " + ex.Message);
            }
            }

        private static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            // When ExceptionObject is an Exception, ToString includes its type, message and stack
            // trace.
            Trace.WriteLine("@@@ !!! UnhandledException " + e.ExceptionObject.ToString());
        }

        /// <summary>
        /// Requires at least six arguments: args[3] must parse as a Version, args[4] is the
        /// version-file location and args[5] a Boolean string. With fewer arguments, the index
        /// throws and Main's catch ends the run. No form is shown on this path.
        /// </summary>
        private static void DoOnlyCheckNewVersion(string[] args)
        {
            Logger.Log("DoOnlyCheckNewVersion");
            // Loads the settings from the default location, whereas DoCheckNewVersion accepts a
            // settings path in args[6].
            AutoUpdateSettings autoUpdateSettings = AutoUpdateSettings.FromFile();

            var str_PRODUCT = args.Count() >= 2
                                  ? args[1]
                                  : Convert.ToString(Downloader_IxneNexProduct.xlSuite);

            var str_Version = args.Count() >= 3 ? args[2] : null;

            Version persistAppVersion = new Version(args[3]);
            string versionFileUrlPath = args[4];
            bool activeSyncEveryTime = Convert.ToBoolean(args[5]);

            UpdateInfo updateInfo;
            bool hasUpdates = Updater.CheckForUpdates(out updateInfo, persistAppVersion.ToString(), versionFileUrlPath,
                                                      activeSyncEveryTime, autoUpdateSettings);
            // Postponed or skipped versions return before any settings change made here.
            if (!hasUpdates || autoUpdateSettings.IsNextCheckLaterNow())
                return;

            if (autoUpdateSettings.IsSkippedVersion(updateInfo.Version))
                return;

            // A found, unskipped version clears the postponement and any skip marker, then the
            // settings are passed to SaveLatestAvailableVersion along with the update.
            autoUpdateSettings.NextCheckAfterThisDate = DateTime.Now;
            autoUpdateSettings.SkipToThisVersion = string.Empty;
            autoUpdateSettings.SaveLatestAvailableVersion(updateInfo);
        }

        /// <summary>
        /// Interactive check. Every argument after the first has a default (version 16.1.1, a fixed
        /// version-file URL, sync every time, the default settings path), so it runs even with no
        /// arguments. A form is shown only when CheckForUpdates reports an update.
        /// </summary>
        private static void DoCheckNewVersion(string[] args)
        {
            Logger.Log("DoCheckNewVersion");
            foreach (var s in args)
            {
                Logger.Log("arg: " + s);
            }
            Trace.WriteLine("@@@ DoCheckNewVersion");
            UpdateInfo updateInfo;
            var str_PRODUCT = args.Count() >= 2
                                  ? args[1]
                                  : Convert.ToString(Downloader_IxneNexProduct.xlSuite);

            var str_Version = args.Count() >= 3 ? args[2] : null;

            Version persistAppVersion = args.Count() >= 4 ? new Version(args[3]) : new Version("16.1.1");
            string versionFileUrlPath = args.Count() >= 5
                                            ? args[4]
                                            : "https://updates.example/autoupdate/excel-ultimate-suite/version_addinfo.xml";
            bool activeSyncEveryTime = args.Count() >= 6 ? Convert.ToBoolean(args[5]) : true;
            string addinSettingsFilePath = args.Count() >= 7
                                               ? args[6]
                                               : AutoUpdateSettings.GetSettingsFilePath();
            Trace.WriteLine("@@@ addinSettingsFilePath: " + addinSettingsFilePath);

            Logger.Log("AutoUpdateSettings.FromFile " + addinSettingsFilePath);
            AutoUpdateSettings autoUpdateSettings = AutoUpdateSettings.FromFile(addinSettingsFilePath);

            // Checked before contacting the server, so a postponed check makes no network request.
            if (autoUpdateSettings.IsNextCheckLaterNow())
                return;

            Logger.Log("Updater.CheckForUpdates");
            bool hasUpdates = Updater.CheckForUpdates(out updateInfo, persistAppVersion.ToString(), versionFileUrlPath,
                                                      activeSyncEveryTime, autoUpdateSettings);
            if (hasUpdates)
            {
                Logger.Log("CheckForUpdates true");
                // The same settings object was passed to CheckForUpdates, so both conditions are
                // read again after the call, before the latest version is saved.
                if (!autoUpdateSettings.IsNextCheckLaterNow() && !autoUpdateSettings.IsSkippedVersion(updateInfo.Version))
                {
                    Logger.Log("before SaveLatestAvailableVersion");
                    autoUpdateSettings.SaveLatestAvailableVersion(updateInfo);
                    Logger.Log("after SaveLatestAvailableVersion");
                }

                // Local paths take the file-name part of each URL. For example, an MSI URL ending
                // in /setup.msi is stored as setup.msi in the product's updater temp folder.
                var downloadFileName = Path.GetFileName(updateInfo.MsiUrl);
                var theProduct = (Downloader_IxneNexProduct)
                      Enum.Parse(typeof(Downloader_IxneNexProduct), str_PRODUCT);
                var downloadPath = Updater.GetUpdaterTempPath(theProduct);
                var destinationFile = Path.Combine(downloadPath, downloadFileName);

                string prerequisiteExeTempPath = Updater.GetPrerequisitesSetupTempPath(theProduct);
                // The prerequisite setup EXE and MSI go to a separate product-specific folder,
                // named the same way from the URLs in LastVersionMessage.PrerequisitesSetup.
                string destinationPrerequisiteSetupExe = Path.Combine(prerequisiteExeTempPath, Path.GetFileName(updateInfo.LastVersionMessage.PrerequisitesSetup.ExeUrl));
                string destinationPrerequisiteSetupMsi = Path.Combine(prerequisiteExeTempPath, Path.GetFileName(updateInfo.LastVersionMessage.PrerequisitesSetup.MsiUrl));

                // WithUi and Passive are fixed on this path rather than read from the arguments.
                var tag = new UpdateState
                              {
                                  DownloaderOperation = Downloader_Operation.CHECK_NEWVERSION_DOWNLOAD_INSTALL,
                                  IxneNexProduct = theProduct,
                                  downloadFileUrl = updateInfo.MsiUrl,
                                  destinationFile = destinationFile,
                                  destinationPrerequisiteExeFile = destinationPrerequisiteSetupExe,
                                  destinationPrerequisiteMsiFile = destinationPrerequisiteSetupMsi,
                                  DownloadMode = Downloader_DownloadMode.WithUi,
                                  InstallMode = Downloader_InstallMode.Passive,
                                  UpdateInfo = updateInfo,
                                  AutoUpdateSettings = autoUpdateSettings,
                                  NeedOpenExcelAfterMsiInstalled = true,
                                  NewVersionAvailablePlainLinkMessage = updateInfo.LastVersionMessage.UserLinkMessage,
                                  NewVersionAvailablePlainNoteMessage = updateInfo.LastVersionMessage.UserNoteMessage,
                                  AddinSettingsFilePath = addinSettingsFilePath,
                              };
                Logger.Log("new AutoUpdateForm");
                var autoUpdateForm = new AutoUpdateForm(tag);
                Logger.Log("new ShowNewVersionAvailable");
                autoUpdateForm.ShowNewVersionAvailable(tag);
                Logger.Log("ShowNewVersionAvailableBalloon");
                autoUpdateForm.ShowNewVersionAvailableBalloon(false);
                // The form is shown in both branches; they differ in the allowshowdisplay value,
                // and only the non-postponed, non-skipped case forces the window to the
                // foreground.
                if (autoUpdateSettings.IsNextCheckLaterNow() || autoUpdateSettings.IsSkippedVersion(updateInfo.Version))
                {
                    Trace.WriteLine("@@@ IsNextCheckLaterNow IsSkippedVersion");
                    autoUpdateForm.allowshowdisplay = false;
                    autoUpdateForm.ShowForm();
                }
                else
                {
                    autoUpdateForm.allowshowdisplay = true;
                    autoUpdateForm.ShowForm();

                    ForegroundWindow.ForceForegroundWindow(autoUpdateForm.Handle);

                }

                // Pushes the next check SkipDays days ahead whenever an update was found. Math.Abs
                // turns a negative setting into a forward offset, so SkipDays of -3 and of 3 both
                // give now + 3 days. The settings are saved before Application.Run, which blocks
                // until the form closes.
                autoUpdateSettings.NextCheckAfterThisDate = DateTime.Now.AddDays(Math.Abs(autoUpdateSettings.SkipDays));
                autoUpdateSettings.Save();

                Trace.WriteLine("@@@ Application.Run(autoUpdateForm); ");
                Logger.Log("Application.Run(autoUpdateForm);");
                Application.Run(autoUpdateForm);

            }
        }

        /// <summary>
        /// Requires args[3], the installer URL. args[4] to args[6] default to the product's updater
        /// temp folder, WithUi and Passive. The mode names must match the enum members exactly,
        /// since they are parsed without any case change.
        /// </summary>
        private static void DoDownloadAndInstall(string[] args)
        {
            Logger.Log("DoDownloadAndInstall");
            Downloader_Operation mode = (Downloader_Operation)
                                        Enum.Parse(typeof(Downloader_Operation), args[0].ToUpper());

            var str_PRODUCT = args.Count() >= 2
                                  ? args[1]
                                  : Convert.ToString(Downloader_IxneNexProduct.xlSuite);
            var str_Version = args.Count() >= 3 ? args[2] : null;
            var str_URL2Download = args[3];
            var product = (Downloader_IxneNexProduct)
                          Enum.Parse(typeof(Downloader_IxneNexProduct), str_PRODUCT);
            var str_Download_Folder = args.Count() >= 5 ? args[4] : Updater.GetUpdaterTempPath(product);
            var str_Download_Mode = args.Count() >= 6
                                        ? args[5]
                                        : Convert.ToString(Downloader_DownloadMode.WithUi);
            var str_Install_Mode = args.Count() >= 7
                                       ? args[6]
                                       : Convert.ToString(Downloader_InstallMode.Passive);


            AutoUpdateSettings autoUpdateSettings = AutoUpdateSettings.FromFile();

            string downloadFileName = Path.GetFileName(str_URL2Download);
            // Path.GetFileName returns null only for a null input.
            if (downloadFileName == null)
            {
                Log.Add("Unknown file. " + str_URL2Download);
                Trace.WriteLine("Unknown file. " + str_URL2Download);
                return;
            }
            var destinationFile = Path.Combine(str_Download_Folder, downloadFileName);

            // The prerequisite file paths come from LastVersionMessage in the loaded settings
            // rather than from the arguments.
            var tag = new UpdateState
                          {
                              DownloaderOperation = Downloader_Operation.DOWNLOAD_INSTALL,
                              downloadFileUrl = str_URL2Download,
                              destinationFile = destinationFile,
                              destinationPrerequisiteExeFile = Path.Combine(Updater.GetPrerequisitesSetupTempPath(product), Path.GetFileName(autoUpdateSettings.LastVersionMessage.PrerequisitesSetup.ExeUrl)),
                              destinationPrerequisiteMsiFile = Path.Combine(Updater.GetPrerequisitesSetupTempPath(product), Path.GetFileName(autoUpdateSettings.LastVersionMessage.PrerequisitesSetup.MsiUrl)),
                              DownloadMode = (Downloader_DownloadMode)
                                             Enum.Parse(typeof(Downloader_DownloadMode), str_Download_Mode),
                              InstallMode = (Downloader_InstallMode)
                                            Enum.Parse(typeof(Downloader_InstallMode), str_Install_Mode),
                              IxneNexProduct = (Downloader_IxneNexProduct)
                                                Enum.Parse(typeof(Downloader_IxneNexProduct), str_PRODUCT),
                              AutoUpdateSettings = autoUpdateSettings,
                              NeedOpenExcelAfterMsiInstalled = true
                          };

            // The form is switched to its progress view before it is shown, and Application.Run
            // keeps the process alive until the form closes.
            var autoUpdateForm = new AutoUpdateForm(tag);
            autoUpdateForm.ShowProgress();

            autoUpdateForm.ShowForm();
            autoUpdateForm.InitVisibility();

            Application.Run(autoUpdateForm);
        }

        /// <summary>
        /// Runs an installer file that is already on disk: args[3] is its path, and args[4] is the
        /// install mode, defaulting to Passive. DownloadMode None and an empty URL leave nothing to
        /// download.
        /// </summary>
        private static void DoInstall(string[] args)
        {
            Logger.Log("DoInstall");
            Downloader_Operation mode = (Downloader_Operation)
                                        Enum.Parse(typeof(Downloader_Operation), args[0].ToUpper());

            var str_PRODUCT = args.Count() >= 2
                                  ? args[1]
                                  : Convert.ToString(Downloader_IxneNexProduct.xlSuite);
            var str_Version = args.Count() >= 3 ? args[2] : null;
            var str_InstalledFile = args[3];
            var str_Install_Mode = args.Count() >= 5
                                       ? args[4]
                                       : Convert.ToString(Downloader_InstallMode.Passive);

            AutoUpdateSettings autoUpdateSettings = AutoUpdateSettings.FromFile();
            UpdateState updateState = new UpdateState()
            {
                DownloaderOperation = mode,
                downloadFileUrl = string.Empty,
                destinationFile = str_InstalledFile,
                DownloadMode = Downloader_DownloadMode.None,
                InstallMode = (Downloader_InstallMode)Enum.Parse(typeof(Downloader_InstallMode), str_Install_Mode),
                IxneNexProduct = (Downloader_IxneNexProduct)Enum.Parse(typeof(Downloader_IxneNexProduct), str_PRODUCT),
                AutoUpdateSettings = autoUpdateSettings,
                NeedOpenExcelAfterMsiInstalled = true,
            };

            // The form is created but kept hidden; its caption is still set from the product.
            AutoUpdateForm autoUpdateForm = new AutoUpdateForm(updateState);

            autoUpdateForm.Text = Localization.LocalizationUtils.GetFormCaption(updateState.IxneNexProduct);
            autoUpdateForm.Visible = false;
            autoUpdateForm.Hide();

            // Only xlSuite has a branch here.
            switch (updateState.IxneNexProduct)
            {
                case Downloader_IxneNexProduct.xlSuite:
                    {
                        // When Downloader.ExcelVisibleExist is false, the form stays hidden; a
                        // close notification starts if Downloader.ExcelExist is true. Otherwise
                        // the form opens on its completion tab. In both cases the form then waits
                        // asynchronously for the host to close before running the MSI.
                        if (!Downloader.ExcelVisibleExist())
                        {
                            updateState.AutoUpdateForm.HideForm();
                       
                            if (Downloader.ExcelExist())
                            {
                                updateState.AutoUpdateForm.StartCloseExcelNotification();
                            }
                            updateState.AutoUpdateForm.DoAsyncWaitCloseHostAndRunMsi();
                        }
                        else
                        {
                            updateState.AutoUpdateForm.ShowCompleteTab();
                            updateState.AutoUpdateForm.ShowForm();
                            updateState.AutoUpdateForm.DoAsyncWaitCloseHostAndRunMsi();

                        }
                    }
                    break;
            }

            // Application.Run with no form keeps the message loop alive for the asynchronous wait;
            // the loop ends only when Application.Exit or ExitThread is called.
            Application.Run();
        }



    }
}
