using ObroVik.AddIns.Templates;

namespace IxneNex.Localization
{
    /// <summary>
    /// The product's texts from the ui resources. xlSuite is the only product with texts of its
    /// own, so each product gets them.
    /// </summary>
    public static class LocalizationUtils
    {
        public static string notifyIconCloseHostBallonTipText
        {
            get { return ui.xlSuite_notifyIconCloseHostBallonTipText; }
        }

        public static string labelUpdateProcessComplete
        {
            get { return ui.xlSuite_labelUpdateProcessComplete; }
        }

        public static string GetFormCaption(Downloader_IxneNexProduct product)
        {
            return ui.xlSuiteFormCaption;
        }

        public static string GetDownloadingBallonMessage(Downloader_IxneNexProduct product)
        {
            return ui.downloadingBallonMessage;
        }

        public static string GetPrerequisitesInstalledTipText(Downloader_IxneNexProduct product)
        {
            return ui.PrerequisitesInstalledBallonTipText;
        }

        public static string GetPrerequisitesInstalledText(Downloader_IxneNexProduct product)
        {
            return ui.PrerequisitesInstalledBallonText;
        }
    }
}
