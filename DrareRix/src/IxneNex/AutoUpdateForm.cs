/*
 * Runs the downloader-side update window: it talks to the add-in over a named pipe, offers a new
 * version, downloads three files in a chain and hands installation to Downloader. The attached
 * page of tabControl is the form's state; each Show...Tab method detaches pages and attaches one,
 * and AutoUpdateForm_FormClosing reads those Parent values to decide between really closing and
 * hiding behind a tray balloon. Pipe commands, buttons and WebClient events all go through the
 * same Show and Hide methods, most of which marshal to the UI thread. WebClient holds the download
 * in flight and is cleared on completion or cancel, and allowshowdisplay keeps the window hidden
 * until something sets it.
 */
using System;
using System.Diagnostics;
using System.ComponentModel;
using System.Windows.Forms;
using System.Net.Cache;
using System.IO;
using System.Net;
using System.Collections.Generic;
using System.Timers;
using IxneNex.Localization;
using System.Drawing;
using ObroVik.AddIns;
using ObroVik.AddIns.Templates;


using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using IxneNex.Dialog;
using System.Diagnostics.CodeAnalysis;

using ObroVik.AddIns.PipeWrapper;
using IxneNex.Dialog.CustomControls;
using ObroVik.AddIns.Templates.AutoUpdate;
using System.Drawing.Drawing2D;
using Microsoft.WindowsAPICodePack.Taskbar;

namespace IxneNex
{

    public partial class AutoUpdateForm : Form
    {
        /// <summary>
        /// Pipe connection to the add-in, created in StartPipeClient; it is stopped and cleared
        /// either by the CloseDownloader command or in AutoUpdateForm_FormClosed, which checks for
        /// null first.
        /// </summary>
        NamedPipeClient<AutoUpdatePipeMessage> pipeClient;

        /// <summary>
        /// Computed once from the OS version; every TaskbarManager call in this form is guarded by
        /// it, so taskbar progress is skipped on versions below 6.1.
        /// </summary>
        private static bool taskbarSupported = Environment.OSVersion.Version >= new Version(6, 1);

        #region WinForm Init

        /// <summary>
        /// Builds the form hidden: allowshowdisplay is still false here, so nothing becomes visible
        /// until a pipe command or a tray click sets it.
        /// </summary>
        public AutoUpdateForm(IxneNex.UpdateState updateState)
        {
            Trace.WriteLine("@@@ AutoUpdateForm Constructor");
            // Registered before InitializeComponent, which assigns skin names such as Blue_buttons
            // and White_buttons to the controls it creates.
            DevExpress.Skins.SkinManager.Default.RegisterAssembly(typeof(DevExpress.UserSkins.ABSkin2015).Assembly);

            // Set before the controls exist; the setter also stores this form in the state object,
            // which onMsiDownloadFileCompleted later reaches through updateState.AutoUpdateForm.
            this.UpdateState = updateState;

            InitializeComponent();

            this.btnOk.BackColor = Styles.ButtonBackgroundColorIxneNex;
            this.btnOk.ForeColor = Styles.ButtonFontColorIxneNex;
            this.progressBar.ForeColor = Styles.ButtonBackgroundColorIxneNex;

            // The designer adds all six pages; detaching these five leaves only
            // tabNetFrameworkRequired attached until a Show...Tab method swaps in another page.
            this.tabPrerequisitesInstalled.Parent = null;
            this.tabUpdateProcessComplete.Parent = null;
            this.tabNewVersionAvailable.Parent = null;
            this.tabProgress.Parent = null;
            this.tabComplete.Parent = null;

            // The bar runs on a 0 to 100 scale so the download percentage can be assigned to Value
            // directly.
            this.progressBar.Maximum = 100;
            this.progressBar.Value = 0;

            // Replaces the designer's fixed skin name with the one DPIUtils selects.
            this.defaultLookAndFeel1.LookAndFeel.SkinName = DPIUtils.SkinName;

            // The designer declares notifyIconContextMenu and menuItemExit but never creates them,
            // so the tray menu is built here; its single Exit item closes the form as a user
            // abort.
            notifyIconContextMenu = new ContextMenu();
            this.menuItemExit = new MenuItem();
            notifyIconContextMenu.MenuItems.AddRange(new MenuItem[] { this.menuItemExit });
            this.menuItemExit.Index = 0;
            this.menuItemExit.Text = IxneNex.Localization.ui.notifyIconExit;
            this.menuItemExit.Click += new EventHandler(this.menuItemExit_Click);
            this.notifyIcon.ContextMenu = notifyIconContextMenu;

            // Started last, after every control and the tray menu exist, because incoming messages
            // touch pictureBoxImage, notifyIcon and the tab pages.
            StartPipeClient();
            return;
        }

        #endregion WinForm Init

        #region PIPE

        /// <summary>
        /// Creates the client named after Consts.Product, attaches the message handler and then
        /// starts it, so the handler is in place for the first message the server sends.
        /// </summary>
        public void StartPipeClient()
        {
            Trace.WriteLine("@@@ StartPipeClient");
            pipeClient = new NamedPipeClient<AutoUpdatePipeMessage>(Consts.Product.ToString());
            if (pipeClient != null)
            {
                Trace.WriteLine("@@@ StartPipeClient connected");
            }
            else {
                Trace.WriteLine("@@@ StartPipeClient not connected");
            }
            // Reacts to four commands; any other command is only traced.
            pipeClient.ServerMessage += ((conn, message) =>
            {
                Trace.WriteLine(string.Format("@@@ Server says: {0}", message.Command.ToString()));

                // Handshake: the add-in approves the connection, the form records it
                // (AutoUpdateForm_FormClosing reads this flag) and answers with
                // NewVersionAvailable.
                if (message.Command == AutoUpdatePipeCommand.AutoUpdateConnectionApproval)
                {
                    Trace.WriteLine("@@@ !!! Connected To Addin");
                    this.UpdateState.ConnectedToAddin = true;

                    // client -> Host
                    Trace.WriteLine("@@@ Client answer");
                    Trace.WriteLine(string.Format("@@@ DOWNLOADER Push NewVersionAvailable" + ""));
                    pipeClient.PushMessage(new AutoUpdatePipeMessage() { Command = AutoUpdatePipeCommand.NewVersionAvailable });
                }

                // Takes the product icon for the window and tray and a separate new-version image
                // for pictureBoxImage; each assignment has its own try, so a bad window image does
                // not stop the tray icon from being set.
                if (message.Command == AutoUpdatePipeCommand.NewVersionIco)
                {
                    Trace.WriteLine(string.Format("@@@ set icon"));
                    try
                    {
                        this.Icon = message.DrareRixIcon;
                        // Once this image is set, ShowNewVersionAvailable keeps it instead of
                        // falling back to DPIImages.Informer.
                        this.pictureBoxImage.Image = IxneNex.DPIImages.GetBitmapFromIcon(message.NewVersionIcon);
                    }
                    catch(Exception ex)
                    {
                        Trace.WriteLine(string.Format("@@@ set icon error " + ex.Message));
                    }
                    try
                    {
                        this.notifyIcon.Icon = message.DrareRixIcon;
                    }
                    catch (Exception ex)
                    {
                        Trace.WriteLine(string.Format("@@@ set notifyIcon error " + ex.Message));
                    }
                }

                // allowshowdisplay must be true before ShowForm, or SetVisibleCore turns the Show
                // call into false and the window stays hidden.
                if (message.Command == AutoUpdatePipeCommand.ShowDownloader)
                {
                    Trace.WriteLine(string.Format("@@@ Client get ActivateDownloaderForm"));
                    this.allowshowdisplay = true;
                    this.ShowForm();
                    ObroVik.AddIns.Templates.ForegroundWindow.ForceForegroundWindow(this.Handle);
                }

                // The add-in asks the downloader to quit; the pipe is stopped and ConnectedToAddin
                // cleared first, so later closing logic sees the form as disconnected.
                if (message.Command == AutoUpdatePipeCommand.CloseDownloader)
                {
                    Trace.WriteLine(string.Format("@@@ Downloader sreceive Close 1"));
                    this.pipeClient.Stop();
                    this.pipeClient = null;

                    Trace.WriteLine(string.Format("@@@ Downloader sreceive Close 2"));

                    this.UpdateState.ConnectedToAddin = false;
                    // True when the offer page is attached. Only then is the form closed; on any
                    // other page the update is under way and the handler returns leaving the form
                    // open.
                    bool tabsIsClosed =
                        this.tabNewVersionAvailable.Parent != null;

                    if (!tabsIsClosed)
                    {
                        Trace.WriteLine(string.Format("@@@ skip closing. Update will be run"));
                        return;
                    }
                    Trace.WriteLine(string.Format("@@@ close form"));
                    // Abort makes AutoUpdateForm_FormClosing treat this as a user close, so it
                    // cancels any download and lets the form really close instead of hiding.
                    this.DialogResult = DialogResult.Abort;
                    this.HideForm();

                    this.tabUpdateProcessComplete.Parent = null;
                    this.tabProgress.Parent = null;
                    this.tabComplete.Parent = null;
                    this.tabNewVersionAvailable.Parent = null;

                    this.Close();
                    return; // Host shutdown
                }
            });
            Trace.WriteLine(string.Format("@@@ pipeClient.Start()"));
            pipeClient.Start();
        }

        /// <summary>
        /// Handles the same four commands as the handler in StartPipeClient, written as a switch
        /// with the same closing rule; its ShowDownloader case does not force the window to the
        /// foreground afterwards.
        /// </summary>
        private void PipeClientOnServerMessage(NamedPipeConnection<AutoUpdatePipeMessage, AutoUpdatePipeMessage> connection, AutoUpdatePipeMessage message)
        {
            Trace.WriteLine(string.Format("@@@ Server says: {0}", message.Command.ToString()));

            switch (message.Command)
            {
                case AutoUpdatePipeCommand.AutoUpdateConnectionApproval:
                    Trace.WriteLine("@@@ !!! Connected To Addin");
                    this.UpdateState.ConnectedToAddin = true;

                    Trace.WriteLine("@@@ Client answer");
                    Trace.WriteLine(string.Format("@@@ DOWNLOADER Push NewVersionAvailable"));
                    pipeClient.PushMessage(new AutoUpdatePipeMessage() { Command = AutoUpdatePipeCommand.NewVersionAvailable });
                    break;

                case AutoUpdatePipeCommand.NewVersionIco:
                    Trace.WriteLine(string.Format("@@@ set icon"));
                    try
                    {
                        this.Icon = message.DrareRixIcon;
                        this.pictureBoxImage.Image = DPIImages.GetBitmapFromIcon(message.NewVersionIcon);
                    }
                    catch (Exception ex)
                    {
                        Trace.WriteLine(string.Format("@@@ set icon error " + ex.Message));
                    }
                    try
                    {
                        this.notifyIcon.Icon = message.DrareRixIcon;
                    }
                    catch (Exception ex)
                    {
                        Trace.WriteLine(string.Format("@@@ set notifyIcon error " + ex.Message));
                    }
                    break;

                case AutoUpdatePipeCommand.ShowDownloader:
                    Trace.WriteLine(string.Format("@@@ Client get ActivateDownloaderForm"));
                    this.allowshowdisplay = true;
                    this.ShowForm();
                    break;

                case AutoUpdatePipeCommand.CloseDownloader:
                    Trace.WriteLine(string.Format("@@@ Downloader sreceive Close 1"));
                    this.pipeClient.Stop();
                    this.pipeClient = null;
                    Trace.WriteLine(string.Format("@@@ Downloader sreceive Close 2"));

                    this.UpdateState.ConnectedToAddin = false;
                    // A detached offer page means the update is under way, so the form stays open
                    // and only the pipe is gone.
                    if (this.tabNewVersionAvailable.Parent == null)
                    {
                        Trace.WriteLine(string.Format("@@@ skip closing. Update will be run"));
                        return;
                    }

                    Trace.WriteLine(string.Format("@@@ close form"));
                    this.DialogResult = DialogResult.Abort;
                    this.HideForm();

                    this.tabUpdateProcessComplete.Parent = null;
                    this.tabProgress.Parent = null;
                    this.tabComplete.Parent = null;
                    this.tabNewVersionAvailable.Parent = null;

                    this.Close();
                    break;
            }
        }

        #endregion PIPE

        /// <summary>
        /// Tray menu Exit: Abort makes AutoUpdateForm_FormClosing abort the Downloader worker, stop
        /// the reminder timer and cancel any download before the form closes.
        /// </summary>
        private void menuItemExit_Click(Object sender, System.EventArgs e)
        {
            this.DialogResult = DialogResult.Abort;
            this.Close();
        }

        #region UpdateState

        private IxneNex.UpdateState _updateState;
        /// <summary>
        /// Setting a non-null state links it back to this form through AutoUpdateForm; setting null
        /// leaves the earlier state still pointing here.
        /// </summary>
        public IxneNex.UpdateState UpdateState
        {
            get { return _updateState; }
            set
            {
                _updateState = value;
                if (_updateState != null)
                {
                    _updateState.AutoUpdateForm = this;
                }
            }
        }

        /// <summary>
        /// Converts bytes to megabytes by dividing twice by 1024 and passes both values to
        /// ui.labelProgressText; for example 1572864 of 3145728 bytes gives 1.5 and 3.
        /// </summary>
        private string getProgressText(long bytesReceived, long totalBytesToReceive)
        {
            return string.Format(ui.labelProgressText,
                Convert.ToDouble(bytesReceived) / 1024 / 1024,
                Convert.ToDouble(totalBytesToReceive) / 1024 / 1024);
        }
        /// <summary>
        /// Delegate used to re-enter UpdateDownloadProgress on the UI thread with the same three
        /// arguments.
        /// </summary>
        private delegate void UpdateDownloadProgressCallback(long bytesReceived, long totalBytesToReceive, int progressPercentage);
        /// <summary>
        /// Called from the progress events of all three downloads; after marshalling it updates
        /// label, bar and taskbar only while the form is visible, so progress made while hidden is
        /// only traced.
        /// </summary>
        public void UpdateDownloadProgress(long bytesReceived, long totalBytesToReceive, int progressPercentage)
        {
            if (this.laProgress.InvokeRequired)
            {
                Trace.WriteLine("@@@ ################## UpdateDownloadProgress InvokeRequired");
                UpdateDownloadProgressCallback d = new UpdateDownloadProgressCallback(UpdateDownloadProgress);
                // The recursive call takes the else branch on the UI thread; Invoke waits until it
                // has finished.
                this.Invoke(d, new object[] { bytesReceived, totalBytesToReceive, progressPercentage });
               
            }
            else
            {
                try
                {
                    Trace.WriteLine( "@@@ " + getProgressText(bytesReceived, totalBytesToReceive));

                    if (this.Visible)
                    {
                        this.laProgress.Text = getProgressText(bytesReceived, totalBytesToReceive);

                        // Maximum is 100 (set in the constructor and ShowProgressTab), so the
                        // percentage is used as the bar value directly.
                        this.progressBar.Value = progressPercentage;

                        // Taskbar failures are caught on their own, so they cannot undo the label
                        // and bar updates already made above.
                        try
                        {
                            if (taskbarSupported)
                            {
                                TaskbarManager.Instance.SetProgressState(TaskbarProgressBarState.Normal);

                                TaskbarManager.Instance.SetProgressValue(progressPercentage, 100);
                            }
                        }
                        catch (Exception ex)
                        {
                            Trace.WriteLine("@@@ UpdateDownloadProgress SetProgressValue.error: " + ex.Message);
                        }

                    }
                }
                catch (Exception ex)
                {
                    Trace.WriteLine("@@@ UpdateDownloadProgress error: " + ex.Message);
                }
            }
        }

        #endregion UpdateState

        #region Notify Icon

        /// <summary>
        /// Shown while the download chain runs with the window hidden; it asks for 10000 ms, twice
        /// as long as the other balloons.
        /// </summary>
        public void ShowDownloadingBalloon()
        {
            string tipUpdateDownloading = LocalizationUtils.GetDownloadingBallonMessage(this.UpdateState.IxneNexProduct);
            Trace.WriteLine("@@@ ShowDownloadingBalloon " + tipUpdateDownloading);
            this.notifyIcon.BalloonTipTitle = LocalizationUtils.GetFormCaption(this.UpdateState.IxneNexProduct);
            this.notifyIcon.BalloonTipText = tipUpdateDownloading;

            // The tooltip gets the text cut by NotifyIconText, while the balloon shows it in full.
            this.notifyIcon.Text = NotifyIconText(tipUpdateDownloading);
            this.notifyIcon.Visible = true;
            this.notifyIcon.ShowBalloonTip(10000);
        }

        /// <summary>
        /// The tooltip always changes to the prerequisites text; showBallon only decides whether
        /// the balloon pops up, and both callers here pass false.
        /// </summary>
        public void ShowPrerequisitesInstalledBalloon(bool showBallon)
        {
            Trace.WriteLine("@@@ ShowPrerequisitesInstalledBalloon: showBallon " + showBallon.ToString());
            this.notifyIcon.BalloonTipTitle = LocalizationUtils.GetFormCaption(this.UpdateState.IxneNexProduct);
            this.notifyIcon.BalloonTipText = LocalizationUtils.GetPrerequisitesInstalledTipText(this.UpdateState.IxneNexProduct);

            this.notifyIcon.Text = NotifyIconText(LocalizationUtils.GetPrerequisitesInstalledText(this.UpdateState.IxneNexProduct));
            this.notifyIcon.Visible = true;
            if (showBallon)
            {
                this.notifyIcon.ShowBalloonTip(5000);
            }
        }

        /// <summary>
        /// Used with true both after the user cancels a download and when a close on the offer page
        /// is turned into hiding.
        /// </summary>
        public void ShowNewVersionAvailableBalloon(bool showBallon)
        {
            Trace.WriteLine("@@@ ShowNewVersionAvailableBalloon: " + this.UpdateState.NewVersionAvailablePlainLinkMessage + " showBallon " + showBallon.ToString());
            this.notifyIcon.BalloonTipTitle = LocalizationUtils.GetFormCaption(this.UpdateState.IxneNexProduct);
            this.notifyIcon.BalloonTipText = this.UpdateState.NewVersionAvailablePlainLinkMessage;

            this.notifyIcon.Text = NotifyIconText(this.UpdateState.NewVersionAvailablePlainLinkMessage);
            this.notifyIcon.Visible = true;
            if (showBallon)
            {
                this.notifyIcon.ShowBalloonTip(5000);
            }
        }

        /// <summary>
        /// May be called from outside the UI thread, in which case it re-enters itself through
        /// Invoke before touching notifyIcon.
        /// </summary>
        public void ShowCloseExcelBalloon()
        {
            Trace.WriteLine("@@@ ShowCloseExcelBalloon ");
            if (this.InvokeRequired)
            {
                Trace.WriteLine("@@@ ShowCloseExcelBalloon InvokeRequired ");
                this.Invoke(new Action( ShowCloseExcelBalloon));
            } else
            {
                string tipCloseExcelMessage = LocalizationUtils.notifyIconCloseHostBallonTipText;
                this.notifyIcon.BalloonTipTitle = LocalizationUtils.GetFormCaption(this.UpdateState.IxneNexProduct);
                this.notifyIcon.BalloonTipText = tipCloseExcelMessage;

                this.notifyIcon.Text = NotifyIconText(tipCloseExcelMessage);
                this.notifyIcon.Visible = true;
                this.notifyIcon.ShowBalloonTip(5000);
            }
        }

        /// <summary>
        /// A tray icon's text must stay under 64 characters, so longer texts are cut there.
        /// </summary>
        private static string NotifyIconText(string text)
        {
            // For example a 70-character text returns its first 63 characters, a 63-character text
            // is returned as is, and null stays null.
            return text != null && text.Length > 63 ? text.Substring(0, 63) : text;
        }

        /// <summary>
        /// Setting Visible goes through SetVisibleCore, so the window only appears if
        /// allowshowdisplay is already true.
        /// </summary>
        private void notifyIcon_BalloonTipClicked(object sender, EventArgs e)
        {
            Trace.WriteLine("@@@ notifyIcon_BalloonTipClicked ###");

            this.Visible = true;
            ObroVik.AddIns.Templates.ForegroundWindow.ForceForegroundWindow(this.Handle);
        }
        private void notifyIcon_Click(object sender, EventArgs e)
        {
            Trace.WriteLine("@@@ notifyIcon_Click");
        }
        #endregion Notify Icon

        #region Download

        /// <summary>
        /// Closes on the UI thread and then pumps pending window messages before returning.
        /// </summary>
        public void CloseDialog()
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new Action( CloseDialog));
            }
            else
            {
                this.Close();
                Application.DoEvents();
            }
       }

        /// <summary>
        /// Does nothing when no download is in flight. Clearing WebClient lets the Close that
        /// AutoUpdateForm_FormClosing posts go through on its second pass; the completion handler
        /// then sees e.Cancelled and deletes the partial file. Exceptions from CancelAsync are
        /// swallowed.
        /// </summary>
        public void CancelDownloading()
        {
            if (this.WebClient == null) return;
            
            try
            {
                this.WebClient.CancelAsync();
                this.WebClient = null;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Download in flight: each Download... method replaces it with a new client and each
        /// completion handler sets it back to null; the accessors only add tracing.
        /// </summary>
        private System.Net.WebClient _webClient; 
        public System.Net.WebClient WebClient {
            get { 
                if(_webClient == null) {
                    Trace.WriteLine( "@@@ _webClient == null");
                }
                return _webClient; 
            } 
            set { 
                if(value == null) {
                    
                    Trace.WriteLine("@@@ set webclient to null");
                } else {
                    Trace.WriteLine("@@@ set webClient");
                }
                _webClient = value; 
            } 
        }

        #endregion Download
       
        private void AutoUpdateForm_Load(object sender, EventArgs e)
        {
            Trace.WriteLine("@@@ AutoUpdateForm_Load");
        }

        /// <summary>
        /// Visibility gate read by SetVisibleCore; the ShowDownloader command and a tray-icon click
        /// set it.
        /// </summary>
        public bool allowshowdisplay;
        /// <summary>
        /// While allowshowdisplay is false every request becomes false, so Show() leaves the form
        /// hidden while Hide() still works; once it is true the requested value passes through.
        /// </summary>
        protected override void SetVisibleCore(bool value)
        {
            base.SetVisibleCore(allowshowdisplay ? value : allowshowdisplay);
        }

        /// <summary>
        /// Applies the start-up mode from UpdateState; the checks are separate ifs, so NoUi mode
        /// together with DOWNLOAD_INSTALL both hides the form and starts the download chain.
        /// </summary>
        public void InitVisibility()
        {
            Trace.WriteLine("@@@ InitVisibility");
         
            if (this.UpdateState != null)
            {
                this.Text = LocalizationUtils.GetFormCaption(this.UpdateState.IxneNexProduct);
            }

            if (this.UpdateState != null && this.UpdateState.DownloadMode == Downloader_DownloadMode.NoUi)
            {
                this.Hide();
                this.Visible = false;
            }

            if (this.UpdateState != null && this.UpdateState.DownloaderOperation == Downloader_Operation.DOWNLOAD_INSTALL)
            {
                // Starts the three-stage download chain straight away, without the offer page.
                DownloadPrerequisiteMsi();
            }

            if (this.UpdateState != null && this.UpdateState.DownloaderOperation == Downloader_Operation.CHECK_NEWVERSION_DOWNLOAD_INSTALL)
            {
                // ShowForm only makes the window visible if allowshowdisplay has already been set.
                ShowForm();
            }
            
            if (this.UpdateState != null && this.UpdateState.DownloaderOperation == Downloader_Operation.INSTALL)
            {
                this.Hide();
                this.Visible = false;
            }
        }

        #region RetyButtons

        /// <summary>
        /// Kept so each download completion handler can close this question box if the download
        /// ends while it is still open.
        /// </summary>
        private adxMessageBoxForm frmDoYouWantCancelDownloadingMessageHandle;

        /// <summary>
        /// Asks for confirmation with No as the default; ShowDialog blocks until answered. On Yes
        /// the form hides, the download is cancelled and the offer page and its balloon come back,
        /// so the install can be started again from the tray.
        /// </summary>
        private void btnCancelDownload_Click(object sender, EventArgs e)
        {
            frmDoYouWantCancelDownloadingMessageHandle = adxMessageBoxForm.GetMessage(this,
                                IxneNex.Localization.messages.DoYouWantCancelDownloading,
                                LocalizationUtils.GetFormCaption(this.UpdateState.IxneNexProduct),
                                MessageBoxButtons.YesNo,
                                MessageBoxIcon.Question,
                                MessageBoxDefaultButton.Button2
                                );
            var result = frmDoYouWantCancelDownloadingMessageHandle.ShowDialog();
            if (result == DialogResult.Yes)
            {
                HideForm();
                this.CancelDownloading();
                this.ShowNewVersionAvailableTab();
                this.ShowNewVersionAvailableBalloon(true);
            }
        }

        /// <summary>
        /// OK on the complete page: hides the window and, if Downloader.ExcelExist is true, starts
        /// the repeating reminder timer and shows the first reminder at once.
        /// </summary>
        private void btnComplete_Click(object sender, EventArgs e)
        {
            HideForm();
            if (Downloader.ExcelExist())
            {
                this.StartCloseExcelNotification();
                ShowCloseExcelBalloon();
            }
        }

        /// <summary>
        /// Aborts the Downloader worker before closing the form.
        /// </summary>
        private void btnCancelInstallation_Click(object sender, EventArgs e)
        {
            AbortAsyncDownloadCompleteForExcelWorker();
            this.Close();
        }

        #endregion RetyButtons

        /// <summary>
        /// Attaches the framework-required page and fills it; both placeholders of the localized
        /// message receive empty strings.
        /// </summary>
        public void ShowNetFrameworkRequired(UpdateState updateState)
        {
            ShowNetFrameworkRequiredTab();
            this.pictureBoxNetFrameworkRequired.Image = DPIImages.Informer;

            this.labelNetFrameworkRequired.Text = string.Format(IxneNex.Localization.messages.NetFrameworkRequired, string.Empty, string.Empty);
            this.buttonRetry.DialogResult = DialogResult.Retry;
            this.buttonRetry.Text = IxneNex.Localization.ui.buttonRetryNetRequired;
            this.buttonRetry.TabIndex = 1;
        }


        #region ShowTabs

        /// <summary>
        /// On the UI thread it sizes the divider line, fills the page, detaches the five other
        /// pages and attaches this one; the minimize box is turned off on this page.
        /// </summary>
        public void ShowPrerequisitesInstalledTab()
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new Action(ShowPrerequisitesInstalledTab));
            }
            else
            {
                // Width is the panel width less the left offset on both sides, e.g. 526 - 2 * 6 =
                // 514 with the designer sizes, so the line keeps equal margins.
                this.lineTopPrerecqusites.Width = this.panelBottomPrerequisites.Width - (this.lineTopPrerecqusites.Left * 2);
                this.pictureBoxPrerequisites.Image = DPIImages.Informer;
                this.labelPrerequisites.Text = IxneNex.Localization.ui.PrerequisitesInstalledBallonText;
                this.btnOkPrerequisites.DialogResult = DialogResult.OK;
                this.btnOkPrerequisites.Text = IxneNex.Localization.ui.buttonOK;

                this.tabNewVersionAvailable.Parent = null;
                this.tabUpdateProcessComplete.Parent = null;
                this.tabProgress.Parent = null;
                this.tabComplete.Parent = null;
                this.tabNetFrameworkRequired.Parent = null;

                this.tabPrerequisitesInstalled.Parent = this.tabControl;
                this.MinimizeBox = false;
            }
        }

        /// <summary>
        /// Same swap for the framework-required page, with the other five pages detached; unlike
        /// the prerequisites page it keeps the minimize box.
        /// </summary>
        public void ShowNetFrameworkRequiredTab()
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new Action(ShowNetFrameworkRequiredTab) );
            }
            else
            {
                this.tabPrerequisitesInstalled.Parent = null;
                this.tabNewVersionAvailable.Parent = null;
                this.tabUpdateProcessComplete.Parent = null;
                this.tabProgress.Parent = null;
                this.tabComplete.Parent = null;

                this.tabNetFrameworkRequired.Parent = this.tabControl;
                this.MinimizeBox = true;
            }
        }
        
        /// <summary>
        /// Fills the offer page from UpdateState.UpdateInfo.LastVersionMessage and picks one of two
        /// layouts by whether a user note exists; with a note, labelLearnMore is hidden because the
        /// note text already ends with the learn-more link.
        /// </summary>
        public void ShowNewVersionAvailable(UpdateState updateState)
        {
            Trace.WriteLine("@@@ ShowNewVersionAvailable");
            ShowNewVersionAvailableTab();

            bool userNoteExist = !String.IsNullOrEmpty(updateState.UpdateInfo.LastVersionMessage.UserNoteMessage);
            if (userNoteExist)
            {
                var AdditionalLearnMoreLink = string.Format(IxneNex.Localization.messages.AdditionalLearnMoreLink, updateState.UpdateInfo.LastVersionMessage.UpdateLinkPage);
                this.labelNote.Text = updateState.UpdateInfo.LastVersionMessage.UserNoteMessage + " " + AdditionalLearnMoreLink;
            }
            else
            {
                this.labelNote.Visible = false;
            }

            // Keeps an image delivered earlier by the NewVersionIco pipe command and only falls
            // back to the generic image when none came.
            if (pictureBoxImage.Image == null)
            {
                Trace.WriteLine("@@@ this.pictureBoxImage.Image = DPIUtils.Informer");
                this.pictureBoxImage.Image = DPIImages.Informer;
            };

            // The link points to the update page when UseLinkPageAsDefault is set, otherwise to
            // the file; labelTextLink is hidden by the designer, and labelText shows the same
            // message without the link.
            this.labelTextLink.Text = string.Format(IxneNex.Localization.messages.NewVersionAvailableShort,
                                                    updateState.UpdateInfo.LastVersionMessage.UseLinkPageAsDefault ? updateState.UpdateInfo.LastVersionMessage.UpdateLinkPage : updateState.UpdateInfo.LastVersionMessage.UpdateLinkFile,
                                                    updateState.UpdateInfo.LastVersionMessage.UserLinkMessage
                                                    );
            this.labelText.Text = updateState.UpdateInfo.LastVersionMessage.UserLinkMessage;
                                            
            this.labelLearnMore.Text = string.Format(IxneNex.Localization.messages.LabelLearnMore, 
                                                     updateState.UpdateInfo.LastVersionMessage.UpdateLinkPage
                                                    );


            // Same width rule as the other pages: 526 - 2 * 6 = 514 with the designer sizes.
            this.lineTop.Width = this.panelBottom.Width - (this.lineTop.Left * 2);
            if (userNoteExist)
            {
                // The note layout starts higher (14 and 17 against 19 and 21 without a note) to
                // leave room for labelNote at 49.
                this.pictureBoxImage.Location = new Point(DPIUtils.GetSizeFromDpiInt(21), DPIUtils.GetSizeFromDpiInt(14));
                this.labelTextLink.Location = new Point(DPIUtils.GetSizeFromDpiInt(72), DPIUtils.GetSizeFromDpiInt(17));
                this.labelText.Location = new Point(DPIUtils.GetSizeFromDpiInt(72), DPIUtils.GetSizeFromDpiInt(17));

                this.labelNote.Location = new Point(DPIUtils.GetSizeFromDpiInt(71), DPIUtils.GetSizeFromDpiInt(49));
                this.labelLearnMore.Visible = false;
            }
            else
            {
                this.pictureBoxImage.Location = new Point(DPIUtils.GetSizeFromDpiInt(21), DPIUtils.GetSizeFromDpiInt(19));
                this.labelTextLink.Location = new Point(DPIUtils.GetSizeFromDpiInt(72), DPIUtils.GetSizeFromDpiInt(21));
                this.labelText.Location = new Point(DPIUtils.GetSizeFromDpiInt(72), DPIUtils.GetSizeFromDpiInt(21));
                this.labelLearnMore.Location = new Point(DPIUtils.GetSizeFromDpiInt(72), DPIUtils.GetSizeFromDpiInt(55));
                this.labelLearnMore.Visible = true;
            }

            // These replace the designer's OK and Cancel results, so install, skip and later give
            // three distinct results: Yes, No and Retry.
            this.buttonDownload.DialogResult = DialogResult.Yes;
            this.buttonDownload.Text = IxneNex.Localization.ui.AutoUpdateMessageButtonDownload;
            this.buttonDownload.TabIndex = 1;
            
            this.buttonSkipThisVersion.DialogResult = DialogResult.No;
            this.buttonSkipThisVersion.Text = IxneNex.Localization.ui.AutoUpdateMessageButtonSkipThisVersion;
            this.buttonSkipThisVersion.TabIndex = 2;
            
            this.buttonLater.DialogResult = DialogResult.Retry;
            this.buttonLater.Text = IxneNex.Localization.ui.AutoUpdateMessageButtonRemindMeLater;
            this.buttonLater.TabIndex = 3;

            // Esc triggers Later and Enter triggers Install through the form's CancelButton and
            // AcceptButton.
            this.CancelButton = this.buttonLater;
            this.AcceptButton = this.buttonDownload;

            this.buttonSkipThisVersion.Visible = true;
            this.buttonDownload.Visible = true;
            this.buttonLater.Visible = true;
        }

        /// <summary>
        /// On the UI thread it attaches only the offer page and, when visible on a supported OS,
        /// resets taskbar progress to 0 of 100 so a cancelled download no longer shows progress
        /// there.
        /// </summary>
        public void ShowNewVersionAvailableTab()
        {
            Trace.WriteLine("@@@ ShowNewVersionAvailableTab");
            if (this.InvokeRequired)
            {
                this.Invoke(new Action(ShowNewVersionAvailableTab));
            }
            else
            {
                this.tabPrerequisitesInstalled.Parent = null;
                this.tabNetFrameworkRequired.Parent = null;
                this.tabUpdateProcessComplete.Parent = null;
                this.tabProgress.Parent = null;
                this.tabComplete.Parent = null;

                this.tabNewVersionAvailable.Parent = this.tabControl;
                this.MinimizeBox = true;

                if (this.Visible && taskbarSupported)
                {
                    TaskbarManager.Instance.SetProgressState(TaskbarProgressBarState.Normal);

                    TaskbarManager.Instance.SetProgressValue(0, 100);
                }
            }
        }

        /// <summary>
        /// Resets the bar to 0 of 100 and clears the label before attaching the page, so no earlier
        /// values remain when it appears; tabPrerequisitesInstalled is left as it is.
        /// </summary>
        public void ShowProgressTab()
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new Action(ShowProgressTab));
            }
            else
            {
                this.lineTopProgress.Width = this.panelBottomProgress.Width - (this.lineTopProgress.Left * 2);
                this.btnCancelDownload.Text = IxneNex.Localization.ui.buttonCancel;
                this.laProgress.Text = string.Empty;

                this.tabNetFrameworkRequired.Parent = null;
                this.tabUpdateProcessComplete.Parent = null;
                this.tabNewVersionAvailable.Parent = null;
                this.tabComplete.Parent = null;

                this.progressBar.Maximum = 100;
                this.progressBar.Value = 0;

                this.tabProgress.Parent = this.tabControl;
                this.MinimizeBox = true;
            }
        }

        /// <summary>
        /// Restores a minimized window, attaches the complete page and sets the check box from
        /// UpdateState.NeedOpenExcelAfterMsiInstalled; any CheckedChanged this raises writes the
        /// same value back to the state.
        /// </summary>
        public void ShowCompleteTab()
        {
            Trace.WriteLine("@@@ ShowCompleteTab");

            if (this.InvokeRequired)
            {
                this.Invoke(new Action(ShowCompleteTab) );
            }
            else
            {
                this.WindowState = FormWindowState.Normal;
                this.tabPrerequisitesInstalled.Parent = null;
                this.tabNetFrameworkRequired.Parent = null;
                this.tabUpdateProcessComplete.Parent = null;
                this.tabNewVersionAvailable.Parent = null;
                this.tabProgress.Parent = null;

                this.tabComplete.Parent = this.tabControl;

                this.pictureBoxCloseExcel.Image = DPIImages.Informer;
                laProgress.Text = string.Empty;
                this.checkEditOpenExcelAfterUpdating.Text = IxneNex.Localization.ui.checkEditOpenExcelAfterUpdating;

                this.lineTopComplete.Width = this.panelBottomComplete.Width - (this.lineTopComplete.Left * 2);
                this.btnOk.Text = IxneNex.Localization.ui.buttonOK;
                this.laComplete.Text = IxneNex.Localization.LocalizationUtils.notifyIconCloseHostBallonTipText;
                this.checkEditOpenExcelAfterUpdating.Checked = this.UpdateState.NeedOpenExcelAfterMsiInstalled;

                Trace.WriteLine( string.Format("@@@ ShowCompleteTab checkEditOpenExcelAfterUpdating = {0}", this.checkEditOpenExcelAfterUpdating.Checked));
                // Pumps pending window messages so the page changes are processed before
                // returning.
                Application.DoEvents();
            }
        }

        /// <summary>
        /// Final page after installation: fills texts and the completion image, disables minimize,
        /// attaches the page and sizes the divider line after attaching it.
        /// </summary>
        public void ShowUpdateProcessCompleteTab()
        {
            Trace.WriteLine("@@@ ShowUpdateProcessCompleteTab");
            if (this.InvokeRequired)
            {
                this.Invoke(new Action(ShowUpdateProcessCompleteTab));
            }
            else
            {

                this.btnUpdateProcessCompleteOk.Text = IxneNex.Localization.ui.buttonOK;
                this.laUpdateProcessComplete.Text = LocalizationUtils.labelUpdateProcessComplete;

                this.pictureBoxUpdateProcessComplete.Image = DPIImages.Complete;

                this.MinimizeBox = false;

                this.tabNetFrameworkRequired.Parent = null;
                this.tabNewVersionAvailable.Parent = null;
                this.tabComplete.Parent = null;
                this.tabProgress.Parent = null;

                this.tabUpdateProcessComplete.Parent = this.tabControl;
                this.lineTopUpdateProcessComplete.Width = this.panBottomUpdateProcessComplete.Width - (this.lineTopUpdateProcessComplete.Left * 2);
            }
        }
        /// <summary>
        /// Only swaps pages, without Invoke or contents, leaving tabNetFrameworkRequired and
        /// tabPrerequisitesInstalled as they are; as a plain WinForms control change it must run on
        /// the UI thread.
        /// </summary>
        public void _ShowCompleteTab()
        {
            this.tabUpdateProcessComplete.Parent = null;
            this.tabNewVersionAvailable.Parent = null;
            this.tabProgress.Parent = null;

            this.tabComplete.Parent = this.tabControl;
        }

        #region ShowUpdatePoints
        /// <summary>
        /// Sets the caption from the product before switching to the progress page.
        /// </summary>
        public void ShowProgress()
        {
            this.Text = LocalizationUtils.GetFormCaption(this.UpdateState.IxneNexProduct);
            ShowProgressTab();
        }

        #endregion ShowUpdatePoints
        #endregion ShowTabs
        /// <summary>
        /// Install now: the progress page is prepared, the form hides and the download chain runs
        /// with only the tray balloon showing; a tray click brings the progress page back through
        /// notifyIconCloseHost_Click.
        /// </summary>
        private void buttonDownload_Click(object sender, EventArgs e)
        {
            ShowProgress();
            HideForm();
            ShowDownloadingBalloon();

            DownloadPrerequisiteMsi();
        }

        /// <summary>
        /// Decides whether a close really closes. With DialogResult Abort (tray Exit, Cancel
        /// waiting, CloseDownloader), or when disconnected while the offer page is attached, it
        /// tears down the worker, timer and download and closes; otherwise the close is cancelled
        /// per attached page and the form hides with a matching balloon.
        /// </summary>
        private void AutoUpdateForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            bool closeByUser = DialogResult == DialogResult.Abort;
            Trace.WriteLine( string.Format("@@@ User close CloseReason={0} ConnectedToAddin={1} DialogResult={2} SelectedTab={3}" ,
                                                        e.CloseReason,
                                                        (this.UpdateState != null) ? Convert.ToString(this.UpdateState.ConnectedToAddin) : "UpdateState=null",
                                                        DialogResult,
                                                        tabControl.SelectedTab!=null ? tabControl.SelectedTab.Name: "SelectedTab = null"
                                                        )
                                                    );
            bool connected = this.UpdateState != null ? this.UpdateState.ConnectedToAddin : false;
            // True when the offer page is attached.
            bool tabNewVersionAvailableIsHidden = tabNewVersionAvailable.Parent != null;

            // For example, after CloseDownloader cleared ConnectedToAddin, closing from the offer
            // page counts as a user close; the same close while still connected only hides the
            // form.
            bool closedByUserIssue = closeByUser || (!connected && tabNewVersionAvailableIsHidden);

                if (closedByUserIssue)
            {
                Trace.WriteLine( "@@@ cancel downloading and close again");
                AbortAsyncDownloadCompleteForExcelWorker();
                StopCloseExcelNotification();

                // A running download is not left behind: the close is cancelled, the download
                // cancelled and Close posted again; CancelDownloading has cleared WebClient, so
                // the second pass skips this block and the form closes.
                if(WebClient!=null) {
                    CancelDownloading();
                    e.Cancel = true;
                    this.BeginInvoke(new MethodInvoker(Close));
                    return;
                }
            }
            else
            {
                // Each attached page cancels the close and hides the form with its own reminder;
                // the checks are separate ifs, so every attached page adds its action.
                if (tabNewVersionAvailable.Parent != null)
                {
                    Trace.WriteLine("@@@ tabNewVersionAvailable");
                    e.Cancel = true;
                    HideForm();
                    ShowNewVersionAvailableBalloon(true);
                }

                if (tabProgress.Parent != null)
                {
                    Trace.WriteLine("@@@ tabProgress");
                    e.Cancel = true;
                    HideForm();
                    ShowDownloadingBalloon();
                }

                // On the complete page, hiding also starts the host reminders when
                // Downloader.ExcelExist is true, the same as the OK button.
                if (tabComplete.Parent != null)
                {
                    Trace.WriteLine("@@@ tabComplete");
                    e.Cancel = true;
                    HideForm();
                    if (Downloader.ExcelExist())
                    {
                        this.StartCloseExcelNotification();
                        ShowCloseExcelBalloon();
                    }
                }

                if (tabPrerequisitesInstalled.Parent != null)
                {
                    Trace.WriteLine("@@@ tabPrerequisitesInstalled");
                    e.Cancel = true;
                    HideForm();
                    ShowPrerequisitesInstalledBalloon(false);
                }

                // Nothing here cancels the close, so unless another page is attached as well the
                // form really closes.
                if (tabUpdateProcessComplete.Parent != null)
                {
                    Trace.WriteLine("@@@ tabUpdateProcessComplete - Close form");
                }

                // The tray icon is made visible on every pass through this branch.
                this.notifyIcon.Visible = true;
            }
        }

        /// <summary>
        /// Records the offered version as the one to skip and saves the settings; if UpdateInfo or
        /// AutoUpdateSettings is missing nothing is saved and the form stays up.
        /// </summary>
        private void buttonSkipThisVersion_Click(object sender, EventArgs e)
        {
            if (this.UpdateState.UpdateInfo != null && this.UpdateState.AutoUpdateSettings != null)
            {
                this.UpdateState.AutoUpdateSettings.SkipToThisVersion = this.UpdateState.UpdateInfo.Version;
                this.UpdateState.AutoUpdateSettings.Save();
                HideForm();
            }
        }

        private void buttonLater_Click(object sender, EventArgs e)
        {
            if (this.UpdateState.UpdateInfo != null && this.UpdateState.AutoUpdateSettings != null)
            {
                // The wait is |SkipDays| days from now, so a stored -3 and a stored 3 both give
                // three days, and 0 makes the next check due at once.
                this.UpdateState.AutoUpdateSettings.NextCheckAfterThisDate = DateTime.Now.AddDays(Math.Abs(this.UpdateState.AutoUpdateSettings.SkipDays));
                this.UpdateState.AutoUpdateSettings.Save();
                HideForm();
            }
        }

        /// <summary>
        /// First stage of the chain, the prerequisites MSI. Each stage creates a fresh WebClient
        /// with caching off and a proxy chosen for its URL, deletes any stale target file, and
        /// passes UpdateState as user state so its completion handler reads it from e.UserState.
        /// </summary>
        public void DownloadPrerequisiteMsi()
        {
            Trace.WriteLine( "@@@ DownloadPrerequisiteMsi " );
            this.WebClient = new WebClient();
            this.WebClient.CachePolicy = new HttpRequestCachePolicy(HttpRequestCacheLevel.NoCacheNoStore);
            this.WebClient.Proxy = Updater.GetProxy(this.UpdateState.AutoUpdateSettings.LastVersionMessage.PrerequisitesSetup.MsiUrl);

            this.WebClient.DownloadProgressChanged += this.onPrerequisiteMsiDownloadProgressChanged;
            this.WebClient.DownloadFileCompleted += this.onPrerequisiteMsiDownloadFileCompleted;

            if (System.IO.File.Exists(this.UpdateState.destinationPrerequisiteMsiFile))
            {
                Trace.WriteLine("@@@ Delete " + this.UpdateState.destinationPrerequisiteMsiFile);
                System.IO.File.Delete(this.UpdateState.destinationPrerequisiteMsiFile);
            }

            // DownloadFileAsync returns at once; progress and completion arrive through the two
            // handlers attached above.
            WebClient.DownloadFileAsync(new System.Uri(this.UpdateState.AutoUpdateSettings.LastVersionMessage.PrerequisitesSetup.MsiUrl), this.UpdateState.destinationPrerequisiteMsiFile, this.UpdateState);
        }

        public void onPrerequisiteMsiDownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            Trace.WriteLine("@@@ onPrerequisiteMsiDownloadProgressChanged" + e.ProgressPercentage.ToString());
            this.UpdateDownloadProgress(e.BytesReceived, e.TotalBytesToReceive, e.ProgressPercentage);
        }

        /// <summary>
        /// Ends the first stage: closes any open cancel question, clears WebClient and on success
        /// starts DownloadPrerequisiteExe. Cancellation deletes the partial file and stops the
        /// chain; an error also records the message in ExceptionDuringDownload and exits the
        /// application.
        /// </summary>
        public void onPrerequisiteMsiDownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
        {
            Trace.WriteLine("@@@ Updater.onPrerequisiteMsiDownloadFileCompleted begin");
            UpdateState updateState = (UpdateState)e.UserState;
            try
            {
                if (this.frmDoYouWantCancelDownloadingMessageHandle != null)
                {
                    this.frmDoYouWantCancelDownloadingMessageHandle.Close();
                }
                this.WebClient = null;
                if (e.Cancelled)
                {
                    Trace.WriteLine("@@@ onPrerequisiteMsiDownloadFileCompleted cancelled");
                    if (System.IO.File.Exists(updateState.destinationPrerequisiteMsiFile))
                    {
                        System.IO.File.Delete(updateState.destinationPrerequisiteMsiFile);
                    }
                    return;
                }

                if (e.Error != null)
                {
                    if (System.IO.File.Exists(updateState.destinationPrerequisiteMsiFile))
                    {
                        System.IO.File.Delete(updateState.destinationPrerequisiteMsiFile);
                    }
                    updateState.ExceptionDuringDownload = e.Error.Message;

                    Trace.WriteLine("@@@  onPrerequisiteMsiDownloadFileCompleted error: " + e.Error.Message);
                    Application.Exit();
                    return;
                }
            }
            catch (Exception ex)
            {
                // If the cleanup itself throws, an error still exits and a cancellation still
                // stops, but a successful download falls through to the next stage.
                Trace.WriteLine("@@@  onPrerequisiteMsiDownloadFileCompleted exception = " + ex.Message);
                if (e.Error != null)
                {
                    Application.Exit();
                }
                if (e.Cancelled || e.Error != null)
                {
                    return;
                }
            }
            finally
            {
                Trace.WriteLine("@@@ Updater.onPrerequisiteMsiDownloadFileCompleted end");
            }

            // Reached only when the download was neither cancelled nor failed.
            DownloadPrerequisiteExe();
        }

        /// <summary>
        /// Second stage, same pattern for the prerequisites setup executable at
        /// PrerequisitesSetup.ExeUrl.
        /// </summary>
        public void DownloadPrerequisiteExe()
        {
            Trace.WriteLine("@@@ DownloadPrerequisiteExe ");
            this.WebClient = new WebClient();
            this.WebClient.CachePolicy = new HttpRequestCachePolicy(HttpRequestCacheLevel.NoCacheNoStore);
            this.WebClient.Proxy = Updater.GetProxy(this.UpdateState.AutoUpdateSettings.LastVersionMessage.PrerequisitesSetup.ExeUrl);

            this.WebClient.DownloadProgressChanged += this.onPrerequisiteExeDownloadProgressChanged;
            this.WebClient.DownloadFileCompleted += this.onPrerequisiteExeDownloadFileCompleted;

            if (System.IO.File.Exists(this.UpdateState.destinationPrerequisiteExeFile))
            {
                Trace.WriteLine("@@@ Delete " + this.UpdateState.destinationPrerequisiteExeFile);
                System.IO.File.Delete(this.UpdateState.destinationPrerequisiteExeFile);
            }

            WebClient.DownloadFileAsync(new System.Uri(this.UpdateState.AutoUpdateSettings.LastVersionMessage.PrerequisitesSetup.ExeUrl), this.UpdateState.destinationPrerequisiteExeFile, this.UpdateState);
        }

        public void onPrerequisiteExeDownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            Trace.WriteLine("@@@ onPrerequisiteExeDownloadProgressChanged" + e.ProgressPercentage.ToString());
            this.UpdateDownloadProgress(e.BytesReceived, e.TotalBytesToReceive, e.ProgressPercentage);
        }

        /// <summary>
        /// Same handling as the MSI stage for the executable; success moves on to DownloadMsi.
        /// </summary>
        public void onPrerequisiteExeDownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
        {
            Trace.WriteLine("@@@ Updater.onPrerequisiteExeDownloadFileCompleted begin");
            UpdateState updateState = (UpdateState)e.UserState;
            try
            {
                if (this.frmDoYouWantCancelDownloadingMessageHandle != null)
                {
                    this.frmDoYouWantCancelDownloadingMessageHandle.Close();
                }
                this.WebClient = null;
                if (e.Cancelled)
                {
                    Trace.WriteLine("@@@ onPrerequisiteExeDownloadFileCompleted cancelled");
                    if (System.IO.File.Exists(updateState.destinationPrerequisiteExeFile))
                    {
                        System.IO.File.Delete(updateState.destinationPrerequisiteExeFile);
                    }
                    return;
                }

                if (e.Error != null)
                {
                    if (System.IO.File.Exists(updateState.destinationPrerequisiteExeFile))
                    {
                        System.IO.File.Delete(updateState.destinationPrerequisiteExeFile);
                    }
                    updateState.ExceptionDuringDownload = e.Error.Message;

                    Trace.WriteLine("@@@  onPrerequisiteExeDownloadFileCompleted error: " + e.Error.Message);
                    Application.Exit();
                    return;
                }
            }
            catch (Exception ex)
            {
                // As in the first stage, a throw during cleanup still exits on error and stops on
                // cancel, otherwise the chain continues.
                Trace.WriteLine("@@@  onPrerequisiteExeDownloadFileCompleted exception = " + ex.Message);
                if (e.Error != null)
                {
                    Application.Exit();
                }
                if (e.Cancelled || e.Error != null)
                {
                    return;
                }
            }
            finally
            {
                Trace.WriteLine("@@@ Updater.onPrerequisiteMsiDownloadFileCompleted end");
            }

            // Reached only without cancellation or error.
            DownloadMsi();
        }

        /// <summary>
        /// Last stage: downloads the update package from UpdateState.downloadFileUrl to
        /// destinationFile.
        /// </summary>
        public void DownloadMsi()
        {
            Trace.WriteLine( "@@@ DownloadMsi ");
            this.WebClient = new WebClient();
            this.WebClient.CachePolicy = new HttpRequestCachePolicy(HttpRequestCacheLevel.NoCacheNoStore);
            this.WebClient.Proxy = Updater.GetProxy(this.UpdateState.downloadFileUrl);

            this.WebClient.DownloadProgressChanged += this.onMsiDownloadProgressChanged;
            this.WebClient.DownloadFileCompleted += this.onMsiDownloadFileCompleted;

            if (System.IO.File.Exists(this.UpdateState.destinationFile))
            {
                Trace.WriteLine("@@@ Delete " + this.UpdateState.destinationFile);
                System.IO.File.Delete(this.UpdateState.destinationFile);
            }

            WebClient.DownloadFileAsync(new System.Uri(this.UpdateState.downloadFileUrl), this.UpdateState.destinationFile, this.UpdateState);
        }

        public void onMsiDownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            Trace.WriteLine("@@@ onMsiDownloadProgressChanged" + e.ProgressPercentage.ToString());
            UpdateState updateState = (UpdateState)e.UserState;
            this.UpdateDownloadProgress(e.BytesReceived, e.TotalBytesToReceive, e.ProgressPercentage);

        }

        /// <summary>
        /// Ends the chain: handles cancel and error like the earlier stages while also writing to
        /// Log, then runs the prerequisites setup, calls Downloader.RunMSI on the prerequisites MSI
        /// in Uninstall mode, and for xlSuite shows the complete page and starts the Downloader
        /// worker.
        /// </summary>
        public void onMsiDownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
        {
            Trace.WriteLine( "@@@ Updater.onMsiDownloadFileCompleted begin");
            Log.Add("Updater.onMsiDownloadFileCompleted begin");
            UpdateState updateState = (UpdateState)e.UserState;
            try
            {
                if (this.frmDoYouWantCancelDownloadingMessageHandle != null)
                {
                    this.frmDoYouWantCancelDownloadingMessageHandle.Close();
                }
                this.WebClient = null;
                if (e.Cancelled)
                {
                    Trace.WriteLine( "@@@ onMsiDownloadFileCompleted cancelled");
                    Log.Add("  onMsiDownloadFileCompleted cancelled");
                    if (System.IO.File.Exists(updateState.destinationFile))
                    {
                        System.IO.File.Delete(updateState.destinationFile);
                    }
                    return;
                }

                if (e.Error != null)
                {
                    if (System.IO.File.Exists(updateState.destinationFile))
                    {
                        System.IO.File.Delete(updateState.destinationFile);
                    }
                    updateState.ExceptionDuringDownload = e.Error.Message;
                    Trace.WriteLine("@@@  onMsiDownloadFileCompleted error: " + e.Error.Message);
                    Log.Add("  onMsiDownloadFileCompleted error: " + e.Error.Message);
                    Application.Exit();
                    return;
                }
            }
            catch (Exception ex)
            {
                Log.Add("  onMsiDownloadFileCompleted exception = " + ex.Message);
                Trace.WriteLine( "@@@  onMsiDownloadFileCompleted exception = " + ex.Message);    
                if (e.Error != null)
                {
                    Application.Exit();
                }
                if (e.Cancelled || e.Error != null)
                {
                    return;
                }
            }
            finally
            {
                Log.Add("Updater.onMsiDownloadFileCompleted end");
                Trace.WriteLine( "@@@ Updater.onMsiDownloadFileCompleted end");
            }

            // The form hides and the prerequisites page is swapped in while hidden, with only the
            // tooltip changed, so the page is ready if the window is opened during setup.
            HideForm();
            ShowPrerequisitesInstalledTab();
            ShowPrerequisitesInstalledBalloon(false);

            // A false result is traced as the user cancelling the prerequisites setup: the offer
            // page comes back and ShowForm is called, which still depends on allowshowdisplay.
            updateState.MsiSuccessCompleted = Downloader.RunPrerequisiteSetup(updateState.destinationPrerequisiteExeFile);

            if (!updateState.MsiSuccessCompleted)
            {
                Trace.WriteLine("@@@ User cancel Prerequisites");
                updateState.AutoUpdateForm.ShowNewVersionAvailableTab();
                updateState.AutoUpdateForm.ShowForm();
                return;
            }


            Downloader.RunMSI(updateState.destinationPrerequisiteMsiFile, Downloader_InstallMode.Uninstall, this.Handle);


            // Only xlSuite has follow-up steps; for any other product the handler ends here with
            // the form hidden.
            switch (updateState.IxneNexProduct)
            {
                case Downloader_IxneNexProduct.xlSuite:
                    {
                        // When Downloader.ExcelExist is false the complete page is set but the
                        // form stays hidden before the worker starts; otherwise the page is shown
                        // with a reminder balloon and the same worker is started.
                        if (!Downloader.ExcelExist())
                        {
                            Trace.WriteLine("@@@ hide form");
                            updateState.AutoUpdateForm.ShowCompleteTab();
                            updateState.AutoUpdateForm.HideForm();
                            updateState.AutoUpdateForm.DoAsyncWaitCloseHostAndRunMsi();


                        }
                        else
                        {
                            Trace.WriteLine("@@@ ShowCompleteTab");
                            updateState.AutoUpdateForm.ShowCompleteTab();
                            updateState.AutoUpdateForm.ShowForm();

                            updateState.AutoUpdateForm.ShowCloseExcelBalloon();
                            Trace.WriteLine( "@@@ DoAsyncWaitCloseHostAndRunMsi");
                            updateState.AutoUpdateForm.DoAsyncWaitCloseHostAndRunMsi();
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Shared by labelLearnMore, labelNote and labelTextLink; it marks labelTextLink visited
        /// whichever label was clicked, then opens e.Link through the shell.
        /// </summary>
        private void labelTextLink_HyperlinkClick(object sender, HyperlinkClickEventArgs e)
        {
            labelTextLink.LinkVisited = true;
            Process.Start(e.Link);
        }

        private void btnOkPrerequisites_Click(object sender, EventArgs e)
        {
            // Only hides; the button's OK dialog result is set in ShowPrerequisitesInstalledTab.
            HideForm();
        }

        private void panelBottom_Paint(object sender, PaintEventArgs e)
        {

        }

        /// <summary>
        /// Shows the progress page with fixed sample values, 50 percent and a sample size text.
        /// </summary>
        private void button1_Click_1(object sender, EventArgs e)
        {
            ShowProgressTab();
            this.progressBar.Value = 50;
            this.laProgress.Text = "14.16 of 28.41 MB";
        }

        private void button2_Click(object sender, EventArgs e)
        {
            ShowCompleteTab();
        }

        private void button3_Click(object sender, EventArgs e)
        {
            ShowPrerequisitesInstalledTab();
        }

        private void button4_Click(object sender, EventArgs e)
        {
            ShowUpdateProcessCompleteTab();
        }

        /// <summary>
        /// Stops the pipe unless the CloseDownloader command already stopped it and cleared the
        /// field.
        /// </summary>
        private void AutoUpdateForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (this.pipeClient != null)
            {
                Trace.WriteLine("@@@ AutoUpdateForm_FormClosed Stop PipeClient");
                this.pipeClient.Stop();
                this.pipeClient = null;
            }
        }

        /// <summary>
        /// Writes the choice through to UpdateState at once; DoAsyncWaitCloseHostAndRunMsi copies
        /// it again before handing UpdateState to Downloader.
        /// </summary>
        private void checkEditOpenExcelAfterUpdating_CheckedChanged(object sender, EventArgs e)
        {
            this.UpdateState.NeedOpenExcelAfterMsiInstalled = this.checkEditOpenExcelAfterUpdating.Checked;
        }

        /// <summary>
        /// The interval from Consts replaces the designer's 5000 ms before the timer starts; each
        /// tick repeats the reminder while Downloader.ExcelExist is true.
        /// </summary>
        public void StartCloseExcelNotification()
        {
            Trace.WriteLine("@@@ StartCloseExcelNotification = = = = = = = = = 2");
            this.timerCloseExcelMessage.Interval = Consts.CloseExcelMessageTimeOut05min;
            this.timerCloseExcelMessage.Enabled = true;
            
            this.timerCloseExcelMessage.Start();
        }
        /// <summary>
        /// Called by ShowForm and on user-abort closes, so opening the window or quitting ends the
        /// reminders.
        /// </summary>
        public void StopCloseExcelNotification()
        {
            Trace.WriteLine("@@@ StopCloseExcelNotification");
            this.timerCloseExcelMessage.Stop();
            this.timerCloseExcelMessage.Enabled = false;
        }

        /// <summary>
        /// The timer stays enabled when the host is gone; such ticks just show nothing.
        /// </summary>
        private void timerCloseExcel_Tick(object sender, EventArgs e)
        {
            Trace.WriteLine("@@@ timerCloseExcel_Tick");
            if (Downloader.ExcelExist())
            {
                ShowCloseExcelBalloon();
            }
        }

        private void cmsCancelWaiting_Opening(object sender, CancelEventArgs e)
        {

        }

        /// <summary>
        /// Cancel waiting from the tray menu: Abort makes FormClosing abort the worker and cancel
        /// any download before the form closes; the timer is also stopped here.
        /// </summary>
        private void miCancelWaiting_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Abort;
            this.StopCloseExcelNotification();
            this.Close();
        }

        private void notifyIconCloseHost_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            
        }

        private void notifyIconCloseHost_BalloonTipClosed(object sender, EventArgs e)
        {
            
        }

       
        /// <summary>
        /// Wired to the balloon click; it does not set allowshowdisplay, so the window appears only
        /// if that flag is already true.
        /// </summary>
        private void notifyIconCloseHost_BalloonTipClicked(object sender, EventArgs e)
        {
            this.ShowForm();
        }

        /// <summary>
        /// OK rather than Abort, so FormClosing takes the hide-or-close branch, where the final
        /// page lets the close go through.
        /// </summary>
        private void btnUpdateProcessCompleteOk_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// Starts the Downloader wait-and-install worker at most once: if Downloader already holds
        /// a worker the call does nothing. For xlSuite the check box choice is copied into
        /// UpdateState first; other products start nothing.
        /// </summary>
        public void DoAsyncWaitCloseHostAndRunMsi()
        {
            Trace.WriteLine("@@@ DoAsyncWaitCloseHostAndRunMsi");
            if (Downloader.AsyncWaitCloseHostAndRunMsiWorker == null)
            {
                switch (this.UpdateState.IxneNexProduct)
                {
                    case Downloader_IxneNexProduct.xlSuite:
                        {
                            this.UpdateState.NeedOpenExcelAfterMsiInstalled = checkEditOpenExcelAfterUpdating.Checked;

                            Downloader.DoAsyncWaitCloseHostAndRunMsi(this.UpdateState);
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Forwards to Downloader; used on user-abort closes and by btnCancelInstallation_Click.
        /// </summary>
        public void AbortAsyncDownloadCompleteForExcelWorker()
        {
            Downloader.AbortAsyncDownloadCompleteForExcelWorker();
        }

        public void HideNotifyIcon()
        {
            this.notifyIcon.Visible = false;
        }
        /// <summary>
        /// Hides on the UI thread and always leaves the tray icon visible, which is the way back to
        /// the window.
        /// </summary>
        public void HideForm()
        {
            Trace.WriteLine(string.Format("@@@ HideForm"));
            if (this.InvokeRequired)
            {
                Trace.WriteLine(string.Format("@@@ HideForm Invoke"));
                this.Invoke(new Action(HideForm));
            }
            else
            {
                Trace.WriteLine(string.Format("@@@ Hide"));
                this.Hide();
                this.notifyIcon.Visible = true;
            }
        }

        /// <summary>
        /// On the UI thread it restores from minimized, stops the reminder timer and sets the
        /// caption only when allowshowdisplay is true; Show itself also depends on that flag
        /// through SetVisibleCore.
        /// </summary>
        public void ShowForm()
        {
            Trace.WriteLine("@@@ ShowForm");
            if (this.InvokeRequired)
            {
                Trace.WriteLine( "@@@ ShowForm Invoke");
                this.Invoke(new Action(ShowForm) );

            }
            else
            {
                this.notifyIcon.Visible = false;
                this.notifyIcon.Visible = true;

                this.StopCloseExcelNotification();
                if (this.WindowState == FormWindowState.Minimized)
                {
                    this.WindowState = FormWindowState.Normal;
                }
                if (this.UpdateState != null && this.allowshowdisplay)
                {
                    this.Text = LocalizationUtils.GetFormCaption(this.UpdateState.IxneNexProduct);
                }
                this.Show();
                ObroVik.AddIns.Templates.ForegroundWindow.SetForegroundWindow(this.Handle);
            }
        }

        /// <summary>
        /// Tray icon click: opens the visibility gate before ShowForm so the window can appear,
        /// then forces it to the front.
        /// </summary>
        private void notifyIconCloseHost_Click(object sender, EventArgs e)
        {
            Trace.WriteLine("@@@ notifyIconCloseHost_Click");
            this.allowshowdisplay = true;
            this.ShowForm();
            ObroVik.AddIns.Templates.ForegroundWindow.ForceForegroundWindow(this.Handle);
        }

        private void AutoUpdateForm_Activated(object sender, EventArgs e)
        {
            
        }

        private void button1_Click(object sender, EventArgs e)
        {
        }

        private void notifyIcon_BalloonTipClosed(object sender, EventArgs e)
        {
            
        }

        private void notifyIcon_BalloonTipShown(object sender, EventArgs e)
        {

        }
    }
}
