using System.Globalization;
using System.Net;

namespace ObroVik.AddIns.Templates
{
    /// <summary>
    /// None is the zero value, so an unset mode means neither UI nor silent download.
    /// </summary>
    public enum Downloader_DownloadMode
    {
        None,
        WithUi,
        NoUi
    }

    /// <summary>
    /// unknown is the zero value and keeps its lowercase name, since any code parsing names would
    /// depend on it.
    /// </summary>
    public enum Downloader_IxneNexProduct
    {
        unknown,
        xlSuite,
        olSuite
    }

    /// <summary>
    /// The numbers are explicit, so keep them if operations are stored or passed as integers. The
    /// values run from checking only to installing only.
    /// </summary>
    public enum Downloader_Operation
    {
        ONLY_CHECK_NEWVERSION = 0,
        CHECK_NEWVERSION_DOWNLOAD_INSTALL = 1,
        DOWNLOAD_INSTALL = 2,
        INSTALL = 3
    }

    /// <summary>
    /// Numbers are explicit and should stay fixed. Uninstall sits here beside the install styles,
    /// so a mode value does not always mean installing.
    /// </summary>
    public enum Downloader_InstallMode
    {
        Standard = 0,
        Passive = 1,
        Quiet = 2,
        OnlyCancel = 3,
        Uninstall = 4
    }

    /// <summary>
    /// Excel is the zero value, so an unset host means Excel.
    /// </summary>
    public enum Downloader_Host
    {
        Excel = 0,
        Outlook = 1,
        Word = 2
    }

    /// <summary>
    /// Interface for network  updates from main module to mainpage
    /// </summary>
    public interface INetworkUpdate
    {
        /// <summary>
        /// current version
        /// </summary>
        string CurrentVersion { get; }

        /// <summary>
        /// Search for MSI updates 
        /// </summary>
        /// <param name="proxy">Proxy server</param>
        /// <returns>message with search result</returns>
        string CheckForMSIUpdates(IWebProxy proxy);

        /// <summary>
        /// Launch update msi
        /// </summary>
        /// <param name="proxy">Proxy server</param>
        void LaunchMSIUpdates(IWebProxy proxy, string updateUrl);

        /// <summary>
        /// Get path of locale file for version_info.ini
        /// </summary>
        /// <returns>path of locale file</returns>
        string VersionInfoFilePath();

        /// <summary>
        /// Get path of locale file for version_additional_info.info
        /// </summary>
        /// <returns>path of locale file</returns>
        string VersionAdditionalInfoFilePath();

        /// <summary>
        /// Get product name
        /// </summary>
        string ProductName { get; }

        /// <summary>
        /// Check for updates at startup
        /// </summary>
        bool CheckForUpdatesAtStartup { get; set; }

        /// <summary>
        /// Downloders should be updated when Ok clicked
        /// </summary>
        bool UpdateWhenOkClicked { get;}

        /// <summary>
        /// Checker should be for release version
        /// </summary>
        bool CheckOnlyRelease { get; }

        /// <summary>
        /// Product code - corresponds to page name
        /// </summary>
        Downloader_IxneNexProduct ProductCode { get; }

        CultureInfo Culture { get; }
        /// <summary>
        /// Closes main dialog if it's opened
        /// </summary>
        void CloseHost();
    }
}
