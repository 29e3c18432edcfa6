using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.IO.Pipes;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;
using IxneNex;
using IxneNex.Dialog;
using IxneNex.Dialog.CustomControls;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.PipeWrapper;
using ObroVik.AddIns.Templates;
using ObroVik.AddIns.Templates.AutoUpdate;
using Xunit;

namespace Tests
{
    /// <summary>
    /// DrareRix's window driven in this process, as Program sets it up.
    /// </summary>
    public class FormTests
    {
        /// <summary>
        /// Type.GetField does not return private fields declared on a base class, so the loop
        /// climbs the base types until one declares the field. A name that no class declares runs
        /// past object to a null type and ends in a NullReferenceException; a field of another type
        /// fails the cast.
        /// </summary>
        private static T Field<T>(object target, string name)
        {
            Type type = target.GetType();
            while (type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic) == null)
            {
                type = type.BaseType;
            }
            return (T)type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
        }

        /// <summary>
        /// Calls a private event handler as a click would, with the target as sender and
        /// EventArgs.Empty. Unlike Field it does not climb base types, so a private handler must be
        /// declared on the object's own type.
        /// </summary>
        private static void Raise(object target, string handler)
        {
            target.GetType().GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(target, new object[] { target, EventArgs.Empty });
        }

        private static bool Shown(AutoUpdateForm form, string tab)
        {
            // The check looks at whether the tab page is attached to a parent, not at which tab is
            // selected.
            return Field<TabPage>(form, tab).Parent != null;
        }

        /// <summary>
        /// The state Program.DoCheckNewVersion builds from the feed of the update-server stand-in.
        /// </summary>
        private static UpdateState OfferState(Stubs.UpdateServer server)
        {
            // A fresh folder per call holds settings.xml and every destination file below, so
            // tests can find the settings file again from destinationFile's folder.
            string downloads = TestHost.NewFolder();
            AutoUpdateSettings settings = AutoUpdateSettings.FromFile(Path.Combine(downloads, "settings.xml"));
            UpdateInfo info;
            // The running version is given as 16.1.1, so the feed must offer a newer one for this
            // to return true; the tests then expect 16.2.0.
            Assert.True(Updater.CheckForUpdates(out info, "16.1.1", server.Url + "version_addinfo.xml", true, settings));
            // Written to the settings file before the state is built, as the window later reads
            // and updates these settings.
            settings.SaveLatestAvailableVersion(info);
            return new UpdateState
            {
                DownloaderOperation = Downloader_Operation.CHECK_NEWVERSION_DOWNLOAD_INSTALL,
                IxneNexProduct = Downloader_IxneNexProduct.xlSuite,
                downloadFileUrl = info.MsiUrl,
                destinationFile = Path.Combine(downloads, "UltimateSuite-16.2.0.msi"),
                destinationPrerequisiteExeFile = Path.Combine(downloads, "PrerequisiteSetup.exe"),
                destinationPrerequisiteMsiFile = Path.Combine(downloads, "Prerequisites.msi"),
                DownloadMode = Downloader_DownloadMode.WithUi,
                InstallMode = Downloader_InstallMode.Passive,
                UpdateInfo = info,
                AutoUpdateSettings = settings,
                NeedOpenExcelAfterMsiInstalled = true,
                NewVersionAvailablePlainLinkMessage = info.LastVersionMessage.UserLinkMessage,
            };
        }

        private static AutoUpdateForm ShowOffer(UpdateState state)
        {
            AutoUpdateForm form = new AutoUpdateForm(state);
            form.ShowNewVersionAvailable(state);
            // allowshowdisplay must be set before ShowForm: in the tray-icon test, which leaves it
            // unset, ShowForm keeps the window hidden.
            form.ShowNewVersionAvailableBalloon(false);
            form.allowshowdisplay = true;
            form.ShowForm();
            Assert.True(TestHost.PumpUntil(() => form.Visible));
            return form;
        }

        private static string MsiexecLog()
        {
            string log = Path.Combine(TestHost.NewFolder(), "msiexec.log");
            // Each later msiexec run in this process logs to the new file, one line of arguments
            // per run, as the assertions expect.
            Environment.SetEnvironmentVariable("MSIEXEC_LOG", log);
            return log;
        }

        private static string[] Lines(string log)
        {
            // No file means msiexec never ran, which Assert.Empty then checks as an empty array.
            return File.Exists(log) ? File.ReadAllLines(log) : new string[0];
        }

        private static void Close(AutoUpdateForm form)
        {
            form.DialogResult = DialogResult.Abort;
            form.Close();
            // Lets the messages posted by closing be handled before the test's UI callback
            // returns.
            Application.DoEvents();
        }

        [Fact]
        public void RemindMeLaterAndSkipThisVersionSaveTheSettingsAndHideToTheTray()
        {
            string folder;
            Stubs.UpdateServer server = TestHost.StartUpdateServer(out folder);
            TestHost.OnUiThread(() =>
            {
                UpdateState state = OfferState(server);
                string settingsFile = Path.Combine(Path.GetDirectoryName(state.destinationFile), "settings.xml");
                AutoUpdateForm form = ShowOffer(state);
                Assert.Equal("Ultimate Suite 16.2.0 is now available.", Field<Control>(form, "labelText").Text);
                // The offer's link caption is parsed by the hyperlink label, which keeps the href
                // value, quotes trimmed, as the first link's LinkData.
                Assert.Equal(server.Url + "whats-new.html", Field<LinkLabel>(form, "labelTextLink").Links[0].LinkData);

                TestHost.Find<Button>(form, "buttonLater").PerformClick();
                Assert.False(form.Visible);
                // Read back from the file, so this checks what was saved. The bounds allow five
                // minutes: a click two seconds before this line saves now plus three days less two
                // seconds, which lies inside.
                Assert.InRange(AutoUpdateSettings.FromFile(settingsFile).NextCheckAfterThisDate, DateTime.Now.AddDays(3).AddMinutes(-5), DateTime.Now.AddDays(3));

                // allowshowdisplay is still set from ShowOffer, so the hidden window can be shown
                // again for the second button.
                form.ShowForm();
                TestHost.Find<Button>(form, "buttonSkipThisVersion").PerformClick();
                Assert.False(form.Visible);
                // Skipping stores the offered version, so a later check can pass over it.
                Assert.Equal("16.2.0", AutoUpdateSettings.FromFile(settingsFile).SkipToThisVersion);
                Close(form);
            });
            server.Stop();
        }

        [Fact]
        public void DownloadRunsTheSetupsThenInstallsOnceExcelIsClosedAndReopensIt()
        {
            string folder;
            Stubs.UpdateServer server = TestHost.StartUpdateServer(out folder);
            string log = MsiexecLog();
            // With the EXCEL program running the window sees Excel as open, so the install has to
            // wait for it to end.
            Process.Start(Path.Combine(TestHost.NativeDir, "EXCEL")).Dispose();
            try
            {
                TestHost.OnUiThread(() =>
                {
                    UpdateState state = OfferState(server);
                    AutoUpdateForm form = ShowOffer(state);

                    TestHost.Find<Button>(form, "buttonDownload").PerformClick();

                    // The first msiexec run is the quiet uninstall of the prerequisite MSI, made
                    // before the product's installer; waiting for exactly one line makes sure the
                    // install itself has not started yet.
                    Assert.True(TestHost.PumpUntil(() => Shown(form, "tabComplete") && Lines(log).Length == 1));
                    Assert.Equal("/x " + state.destinationPrerequisiteMsiFile + " /quiet", Lines(log)[0]);
                    Assert.True(File.Exists(state.destinationPrerequisiteExeFile));
                    Assert.True(File.Exists(state.destinationFile));
                    // Ticked because the state asks for Excel to be reopened after the MSI is
                    // installed.
                    Assert.True(Field<CheckBox>(form, "checkEditOpenExcelAfterUpdating").Checked);

                    // Only once Excel has ended does the product MSI run, with /passive from the
                    // state's InstallMode.
                    TestHost.EndExcel();
                    Assert.True(TestHost.PumpUntil(() => Shown(form, "tabUpdateProcessComplete")));
                    Assert.Equal("/i " + state.destinationFile + " /passive", Lines(log)[1]);
                    Assert.True(state.MsiSuccessCompleted);
                    Assert.True(form.Visible);
                    // Excel running again shows the window reopened it after a successful install;
                    // the finally block ends that instance.
                    Assert.True(Downloader.ExcelExist());
                    Close(form);
                });
            }
            finally
            {
                // Ends Excel even when an assertion fails, so no EXCEL process is left for other
                // tests.
                TestHost.EndExcel();
            }
            server.Stop();
        }

        [Fact]
        public void CancelAsksYesOrNoWithNoAsTheDefault()
        {
            TestHost.OnUiThread(() =>
            {
                // The call btnCancelDownload_Click makes.
                adxMessageBoxForm question = adxMessageBoxForm.GetMessage(null,
                    IxneNex.Localization.messages.DoYouWantCancelDownloading,
                    IxneNex.Localization.LocalizationUtils.GetFormCaption(Downloader_IxneNexProduct.xlSuite),
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);

                Assert.False(question.Visible);
                Assert.Equal("Ixnenex Addin for Microsoft Excel", question.Text);
                Assert.Equal("Do you want to cancel downloading?", Field<Label>(question, "labelText").Text);
                // The Yes/No question uses the OK and Cancel buttons, which return Yes and No.
                Assert.Equal(DialogResult.Yes, Field<Button>(question, "buttonOK").DialogResult);
                Assert.Equal(DialogResult.No, Field<Button>(question, "buttonCancel").DialogResult);
                // Button2 as default makes the No button the accept button, so Enter answers No.
                Assert.Same(Field<Button>(question, "buttonCancel"), question.AcceptButton);
                question.Dispose();
            });
        }

        [Fact]
        public void AFailingPrerequisiteSetupBringsTheOfferBack()
        {
            string folder;
            Stubs.UpdateServer server = TestHost.StartUpdateServer(out folder);
            // Replaces the prerequisite setup on the server with text, so starting it fails after
            // the download.
            File.WriteAllText(Path.Combine(folder, "Prerequisites", "PrerequisiteSetup.exe"), "not a program");
            string log = MsiexecLog();
            TestHost.OnUiThread(() =>
            {
                UpdateState state = OfferState(server);
                AutoUpdateForm form = ShowOffer(state);

                TestHost.Find<Button>(form, "buttonDownload").PerformClick();

                // The product MSI is still downloaded, but the failed setup brings the offer tab
                // back on a visible window.
                Assert.True(TestHost.PumpUntil(() => File.Exists(state.destinationFile) && Shown(form, "tabNewVersionAvailable") && form.Visible));
                Assert.False(state.MsiSuccessCompleted);
                // Neither the prerequisite uninstall nor the product install was run.
                Assert.Empty(Lines(log));
                Close(form);
            });
            server.Stop();
        }

        [Fact]
        public void CancelInstallationAbortsTheWorkerWaitingForExcel()
        {
            string log = MsiexecLog();
            Process.Start(Path.Combine(TestHost.NativeDir, "EXCEL")).Dispose();
            try
            {
                TestHost.OnUiThread(() =>
                {
                    // A bare install state with no feed info: only what the wait-for-Excel worker
                    // and its install need.
                    UpdateState state = new UpdateState
                    {
                        DownloaderOperation = Downloader_Operation.INSTALL,
                        IxneNexProduct = Downloader_IxneNexProduct.xlSuite,
                        destinationFile = Path.Combine(TestHost.NewFolder(), "UltimateSuite.msi"),
                        InstallMode = Downloader_InstallMode.Passive,
                        AutoUpdateSettings = new AutoUpdateSettings(),
                    };
                    AutoUpdateForm form = new AutoUpdateForm(state);
                    // Starts the worker that waits for Excel to close before running the MSI;
                    // Downloader keeps it in a static field, checked below.
                    form.DoAsyncWaitCloseHostAndRunMsi();
                    Assert.NotNull(Downloader.AsyncWaitCloseHostAndRunMsiWorker);
                    // A condition that never holds, so this only lets time pass while the UI
                    // thread keeps handling messages and the worker waits.
                    TestHost.PumpUntil(() => false, 1500);

                    Raise(form, "btnCancelInstallation_Click");

                    // Cancelling clears the static worker and disposes the form.
                    Assert.Null(Downloader.AsyncWaitCloseHostAndRunMsiWorker);
                    Assert.True(form.IsDisposed);
                    TestHost.EndExcel();
                    // Were the worker still waiting, ending Excel would now let it run msiexec;
                    // the empty log shows it no longer does.
                    TestHost.PumpUntil(() => false, 1500);
                    Assert.Empty(Lines(log));
                });
            }
            finally
            {
                TestHost.EndExcel();
            }
        }

        /// <summary>
        /// Exposes the protected OnDoWork so the work runs on the calling thread, as it would on
        /// the pool thread RunWorkerAsync would take.
        /// </summary>
        private class DirectWorker : AbortableBackgroundWorker
        {
            public void DoWorkHere()
            {
                OnDoWork(new System.ComponentModel.DoWorkEventArgs(null));
            }
        }

        [Fact]
        public void AbortAfterTheWorkIsDoneLeavesItsThreadAlone()
        {
            DirectWorker worker = new DirectWorker();
            bool aborted = false;
            bool release = false;
            System.Threading.Thread thread = new System.Threading.Thread(() =>
            {
                // The work finishes on this thread before the loop below, so the later Abort comes
                // after the work is done.
                worker.DoWorkHere();
                try
                {
                    // The thread goes on with other work, as a pool thread does.
                    while (!System.Threading.Volatile.Read(ref release))
                    {
                    }
                }
                catch (System.Threading.ThreadAbortException)
                {
                    aborted = true;
                    // Cancels the abort so the thread ends normally and Join returns; only the
                    // flag records it.
                    System.Threading.Thread.ResetAbort();
                }
            });
            thread.Start();
            // Gives the thread time to finish the work and enter the loop before Abort is called.
            System.Threading.Thread.Sleep(500);

            worker.Abort();
            // Gives a wrongly aimed abort time to reach the spinning thread before it is released.
            System.Threading.Thread.Sleep(500);
            System.Threading.Volatile.Write(ref release, true);
            thread.Join();

            Assert.False(aborted);
        }

        [Fact]
        public void RunMsiPassesTheSwitchesOfEachInstallMode()
        {
            string log = MsiexecLog();

            // Enum.GetValues gives the modes in the order of their values, which the expected
            // lines follow, one per mode.
            foreach (Downloader_InstallMode mode in Enum.GetValues(typeof(Downloader_InstallMode)))
            {
                // The path holds a space on purpose; the expected lines show it is passed on
                // unquoted.
                Assert.True(Downloader.RunMSI("/tmp/a b.msi", mode, IntPtr.Zero));
            }

            // For example the Passive mode adds /passive to the /i install, as in the download
            // test, while the last mode uninstalls quietly with /x.
            Assert.Equal(new[] { "/i /tmp/a b.msi", "/i /tmp/a b.msi /passive", "/i /tmp/a b.msi /quiet", "/i /tmp/a b.msi /qb", "/x /tmp/a b.msi /quiet" }, Lines(log));
        }

        /// <summary>
        /// The product's pipe as the add-in serves it, once the window has connected to it.
        /// </summary>
        private static NamedPipeServerStream NewAddinPipe()
        {
            // Named after the product, with one instance only and asynchronous I/O so the
            // connection can be awaited as a task.
            NamedPipeServerStream addin = new NamedPipeServerStream("xlSuite", PipeDirection.InOut, 1, PipeTransmissionMode.Byte, PipeOptions.Asynchronous);
            Task connected = addin.WaitForConnectionAsync();
            // Pumping rather than blocking on the task keeps the window's messages handled while
            // it connects.
            Assert.True(TestHost.PumpUntil(() => connected.IsCompleted));
            return addin;
        }

        [Fact]
        public void TheAddinIsAnsweredAndCloseDownloaderClosesTheOffer()
        {
            string folder;
            Stubs.UpdateServer server = TestHost.StartUpdateServer(out folder);
            TestHost.OnUiThread(() =>
            {
                UpdateState state = OfferState(server);
                AutoUpdateForm form = ShowOffer(state);
                using (NamedPipeServerStream addin = NewAddinPipe())
                {
                    // Both directions carry the same message type, so one wrapper writes the
                    // add-in's commands and reads the window's answers.
                    var pipe = new PipeStreamWrapper<AutoUpdatePipeMessage, AutoUpdatePipeMessage>(addin);

                    pipe.WriteObject(new AutoUpdatePipeMessage { Command = AutoUpdatePipeCommand.AutoUpdateConnectionApproval });
                    // ReadObject blocks until the answer arrives, so it runs on a pool thread
                    // while the UI thread pumps.
                    Task<AutoUpdatePipeMessage> answer = Task.Run(() => pipe.ReadObject());
                    Assert.True(TestHost.PumpUntil(() => answer.IsCompleted));
                    Assert.Equal(AutoUpdatePipeCommand.NewVersionAvailable, answer.Result.Command);
                    // The approval answered with NewVersionAvailable also marks the state as
                    // connected to the add-in.
                    Assert.True(state.ConnectedToAddin);

                    Image before = Field<PictureBox>(form, "pictureBoxImage").Image;
                    pipe.WriteObject(new AutoUpdatePipeMessage { Command = AutoUpdatePipeCommand.NewVersionIco, DrareRixIcon = SystemIcons.Information, NewVersionIcon = SystemIcons.Information });
                    // Compared by reference: the icon message makes the window set a new image
                    // object.
                    Assert.True(TestHost.PumpUntil(() => Field<PictureBox>(form, "pictureBoxImage").Image != before));

                    pipe.WriteObject(new AutoUpdatePipeMessage { Command = AutoUpdatePipeCommand.CloseDownloader });
                    // CloseDownloader ends the window while the new-version offer is shown.
                    Assert.True(TestHost.PumpUntil(() => form.IsDisposed));
                }
            });
            server.Stop();
        }

        [Fact]
        public void CloseDownloaderLeavesTheFormOpenWhileAnotherTabIsShown()
        {
            string folder;
            Stubs.UpdateServer server = TestHost.StartUpdateServer(out folder);
            TestHost.OnUiThread(() =>
            {
                UpdateState state = OfferState(server);
                AutoUpdateForm form = ShowOffer(state);
                // With the progress tab shown, CloseDownloader from the add-in must not close the
                // window.
                form.ShowProgressTab();
                using (NamedPipeServerStream addin = NewAddinPipe())
                {
                    var pipe = new PipeStreamWrapper<AutoUpdatePipeMessage, AutoUpdatePipeMessage>(addin);

                    pipe.WriteObject(new AutoUpdatePipeMessage { Command = AutoUpdatePipeCommand.CloseDownloader });

                    // Gives the message two seconds to be read and handled before the form is
                    // checked.
                    TestHost.PumpUntil(() => false, 2000);
                    Assert.False(form.IsDisposed);
                    Assert.True(Shown(form, "tabProgress"));
                }
                Close(form);
            });
            server.Stop();
        }

        [Fact]
        public void ClickingTheTrayIconShowsTheWindowAndExitClosesIt()
        {
            string folder;
            Stubs.UpdateServer server = TestHost.StartUpdateServer(out folder);
            TestHost.OnUiThread(() =>
            {
                UpdateState state = OfferState(server);
                // Built without ShowOffer, so allowshowdisplay stays unset and ShowForm leaves the
                // window hidden.
                AutoUpdateForm form = new AutoUpdateForm(state);
                form.ShowNewVersionAvailable(state);
                form.ShowForm();
                Assert.False(form.Visible);

                // A click on the tray icon is what shows the window here.
                Raise(form, "notifyIconCloseHost_Click");
                Assert.True(TestHost.PumpUntil(() => form.Visible));

                // Exit disposes the window at once, without any pumping.
                Raise(form, "menuItemExit_Click");
                Assert.True(form.IsDisposed);
            });
            server.Stop();
        }

        private static DialogResult Answer(Func<DialogResult> show, string button)
        {
            // A Windows Forms timer ticks on the UI thread inside the modal loop of show, so it
            // must be started first: show does not return until a button closes the box.
            Timer timer = new Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                MessageBoxForm box = Application.OpenForms.OfType<MessageBoxForm>().FirstOrDefault(f => f.Visible);
                if (box != null)
                {
                    timer.Stop();
                    // The button is found by its text among the visible buttons in panelButtons;
                    // Single throws if none or several match.
                    box.Controls.Find("panelButtons", false).Single().Controls.OfType<Button>().Single(b => b.Visible && b.Text == button).PerformClick();
                }
            };
            timer.Start();
            DialogResult result = show();
            timer.Dispose();
            return result;
        }

        [Fact]
        public void MessageBoxShowReturnsThePressedButtonsResult()
        {
            TestHost.OnUiThread(() =>
            {
                // The Yes and No buttons are captioned OK and Cancel, yet return Yes and No.
                Assert.Equal(DialogResult.Yes, Answer(() => MessageBoxForm.Show("Continue?", "Updater", MessageBoxButtons.YesNo, MessageBoxForm.CloseButtonVisibility.Visible), "OK"));
                Assert.Equal(DialogResult.No, Answer(() => MessageBoxForm.Show("Continue?", "Updater", MessageBoxButtons.YesNo, MessageBoxForm.CloseButtonVisibility.Visible), "Cancel"));
            });
        }

        private class HoverButton : CustomButton
        {
            public void Hover()
            {
                // Calls the protected mouse-enter handler, so the hover state is reached without a
                // mouse.
                OnMouseEnter(EventArgs.Empty);
            }
        }

        [Fact]
        public void AHoveredButtonWithoutAHighlightImageKeepsItsImage()
        {
            TestHost.OnUiThread(() =>
            {
                Bitmap image = new Bitmap(10, 10);
                using (Graphics g = Graphics.FromImage(image))
                {
                    g.Clear(Color.Blue);
                }
                // Red style with no highlight image set; DPI resizing is off so the size stays as
                // given.
                HoverButton button = new HoverButton { Style = ButtonStyles.Red, ResizeForDPI = false, Image = image, Size = new Size(40, 40) };
                button.Hover();
                Bitmap drawn = new Bitmap(40, 40);
                button.DrawToBitmap(drawn, new Rectangle(0, 0, 40, 40));

                // The centre pixel is still the image's blue after hovering, so the hover did not
                // drop the image.
                Assert.Equal(Color.Blue.ToArgb(), drawn.GetPixel(20, 20).ToArgb());
            });
        }

        [Fact]
        public void YesNoCancelMapsItsButtonsFromLeftToRight()
        {
            // Captions for the three buttons from left to right, mapped in that order to Yes, No
            // and Cancel.
            string[] names = { "Save", "Discard", "Back" };
            Func<string, DialogResult> press = button => Answer(() => MessageBoxForm.Show(null, "Save changes?", "Updater", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, false, names, MessageBoxForm.CloseButtonVisibility.Visible), button);

            TestHost.OnUiThread(() =>
            {
                // press is only called here, inside OnUiThread, so each box is shown and answered
                // on the UI thread.
                Assert.Equal(DialogResult.Yes, press("Save"));
                Assert.Equal(DialogResult.No, press("Discard"));
                Assert.Equal(DialogResult.Cancel, press("Back"));
            });
        }
    }
}
