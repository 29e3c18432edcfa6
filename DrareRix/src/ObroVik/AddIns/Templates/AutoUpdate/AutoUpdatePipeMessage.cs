using System;
using System.Drawing;

namespace ObroVik.AddIns.Templates.AutoUpdate
{
    /// <summary>
    /// What DrareRix and the add-in say to each other over the product's pipe.
    /// </summary>
    public enum AutoUpdatePipeCommand
    {
        AutoUpdateConnectionApproval,
        NewVersionAvailable,
        NewVersionIco,
        ShowDownloader,
        CloseDownloader
    }

    [Serializable]
    public class AutoUpdatePipeMessage
    {
        public AutoUpdatePipeCommand Command { get; set; }

        /// <summary>
        /// With NewVersionIco: the icon of DrareRix's window and tray icon.
        /// </summary>
        public Icon DrareRixIcon { get; set; }

        /// <summary>
        /// With NewVersionIco: the picture of the offer.
        /// </summary>
        public Icon NewVersionIcon { get; set; }
    }
}
