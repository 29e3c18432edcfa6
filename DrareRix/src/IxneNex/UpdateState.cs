using ObroVik.AddIns.Templates;
using System.Windows.Forms;

namespace IxneNex
{
    /// <summary>
    /// Определяет класс UpdateState.
    /// </summary>
    public class UpdateState
    {
        /// <summary>
        /// Gets or sets the auto update form.
        /// </summary>
        /// <value>The auto update form.</value>
        public AutoUpdateForm AutoUpdateForm { get; set; }

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="UpdateState"/> class.
        /// </summary>
        public UpdateState()
        {
            // New states start in the UI download mode. InstallMode, IxneNexProduct and
            // DownloaderOperation keep their enum's zero value, and every string property stays
            // null until a caller sets it.
            this.DownloadMode = Downloader_DownloadMode.WithUi;
            // These two lines repeat the bool defaults. NeedOpenExcelAfterMsiInstalled is likewise
            // false until it is set.
            this.MsiSuccessCompleted = false;
            this.ConnectedToAddin = false;
        }
        #endregion

        /// <summary>
        /// Closes the progress form.
        /// </summary>
        public void CloseProgressForm()
        {
            // Does nothing when no form has been attached or AutoUpdateForm was set back to null,
            // so it can be called before the form exists.
            if (this.AutoUpdateForm != null)
            {
                // The reference is kept after closing, so a second call runs CloseDialog on the
                // same form again. Nothing in this class ever clears AutoUpdateForm.
                this.AutoUpdateForm.CloseDialog();
            }
        }
        /// <summary>
        /// Properties that returns True if need to open Excel after successfully install downloaded msi.
        /// </summary>
        /// <value><c>true</c> if [need open excel after MSI installed]; otherwise, <c>false</c>.</value>
        public bool NeedOpenExcelAfterMsiInstalled { get; set; }

        #region Properties
        /// <summary>
        /// Gets or sets the download file URL.
        /// </summary>
        /// <value>The download file URL.</value>
        public string downloadFileUrl { get; set; }
        /// <summary>
        /// Gets or sets the destination file.
        /// </summary>
        /// <value>The destination file.</value>
        public string destinationFile { get; set; }
        /// <summary>
        /// Gets or sets the destination prerequisite exe file.
        /// </summary>
        /// <value>The destination prerequisite exe file.</value>
        public string destinationPrerequisiteExeFile { get; set; }
        /// <summary>
        /// Gets or sets the destination prerequisite MSI file.
        /// </summary>
        /// <value>The destination prerequisite MSI file.</value>
        public string destinationPrerequisiteMsiFile { get; set; }
        /// <summary>
        /// Gets or sets the download mode.
        /// </summary>
        /// <value>The download mode.</value>
        public Downloader_DownloadMode DownloadMode { get; set; }
        /// <summary>
        /// Gets or sets the install mode.
        /// </summary>
        /// <value>The install mode.</value>
        public Downloader_InstallMode InstallMode { get; set; }
        /// <summary>
        /// Gets or sets the product being updated.
        /// </summary>
        /// <value>The product.</value>
        public Downloader_IxneNexProduct IxneNexProduct { get; set; }
        /// <summary>
        /// Gets or sets the downloader operation.
        /// </summary>
        /// <value>The downloader operation.</value>
        public Downloader_Operation DownloaderOperation { get; set; }
        /// <summary>
        /// Gets or sets the update info.
        /// </summary>
        /// <value>The update info.</value>
        public UpdateInfo UpdateInfo { get; set; }
        /// <summary>
        /// Gets or sets the auto update settings.
        /// </summary>
        /// <value>The auto update settings.</value>
        public AutoUpdateSettings AutoUpdateSettings { get; set; }
        /// <summary>
        /// Gets or sets the exception during download.
        /// </summary>
        /// <value>The exception during download.</value>
        public string ExceptionDuringDownload { get; set; }
        /// <summary>
        /// Gets or sets the new version available plain link message.
        /// </summary>
        /// <value>The new version available plain link message.</value>
        public string NewVersionAvailablePlainLinkMessage { get; set; }
        /// <summary>
        /// Gets or sets the new version available plain note message.
        /// </summary>
        /// <value>The new version available plain note message.</value>
        public string NewVersionAvailablePlainNoteMessage { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether [MSI success completed].
        /// </summary>
        /// <value><c>true</c> if [MSI success completed]; otherwise, <c>false</c>.</value>
        public bool MsiSuccessCompleted { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether [connected to addin].
        /// </summary>
        /// <value><c>true</c> if [connected to addin]; otherwise, <c>false</c>.</value>
        public bool ConnectedToAddin { get; set; }

        /// <summary>
        /// Gets or sets the addin settings file path.
        /// </summary>
        /// <value>The addin settings file path.</value>
        public string AddinSettingsFilePath { get; set; }
        #endregion
    }
}
