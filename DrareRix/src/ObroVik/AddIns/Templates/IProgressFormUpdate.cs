using System.Net;

namespace ObroVik.AddIns.Templates
{
    /// <summary>
    /// Interface for progress updates from main module to progress form
    /// </summary>
    public interface IProgressFormUpdate
    {
        /// <summary>
        /// Сloses an active progress form
        /// </summary>
        void CloseDialog();

        /// <summary>
        /// Changes progress hint text
        /// </summary>
        string HintText { set; get; }

        /// <summary>
        /// Changes progress title
        /// </summary>
        string Text { set; get; }

        /// <summary>
        /// Takes the current value together with its own maximum, for example 512 of 2048 bytes is
        /// a quarter.
        /// </summary>
        void SetProgressValue(int pValue, int maxValue);

        /// <summary>
        /// Webclient (uploader/downloader)
        /// </summary>
        WebClient Client { set; get; }

        /// <summary>
        /// Shows the progress form
        /// </summary>
        void Show();

    }
}
