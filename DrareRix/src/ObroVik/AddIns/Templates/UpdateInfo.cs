/*
 * Holds one offered update: the constructors set the version, the MSI address and the offer's
 * texts, and the other properties are left for callers to set. LastVersionMessage is created once
 * and filled in place.
 */
using ObroVik.AddIns.Publish;

namespace ObroVik.AddIns.Templates
{
    /// <summary>
    /// What the feed offers: the newest version above the installed one, where to get it, and the
    /// message shown for it.
    /// </summary>
    public class UpdateInfo
    {
        public UpdateInfo()
        {
            // LoaderUrl starts empty rather than null; Version, MsiUrl and the other strings start
            // null.
            LoaderUrl = string.Empty;
            LastVersionMessage = new Message();
        }

        /// <summary>
        /// Chaining to this() creates the Message before any constructor fills it.
        /// </summary>
        public UpdateInfo(string version, string url)
            : this()
        {
            Version = version;
            MsiUrl = url;
        }

        /// <summary>
        /// The extra arguments go into the Message object, not onto UpdateInfo itself.
        /// </summary>
        public UpdateInfo(string version, string url, string userLinkMessage, string userNoteMessage, string updateLinkPage, string updateLinkFile, bool updateWhenOkClicked)
            : this(version, url)
        {
            LastVersionMessage.UserLinkMessage = userLinkMessage;
            LastVersionMessage.UserNoteMessage = userNoteMessage;
            LastVersionMessage.UpdateLinkPage = updateLinkPage;
            LastVersionMessage.UpdateLinkFile = updateLinkFile;
            LastVersionMessage.UpdateWhenOkClicked = updateWhenOkClicked;
        }

        public string Version { get; set; }

        public string CurrentVersion { get; set; }

        public string MsiUrl { get; set; }

        public string MsiPath { get; set; }

        public string LoaderUrl { get; set; }

        public string LoaderFileName { get; set; }

        /// <summary>
        /// The setter is private, so callers change the message's fields instead of replacing it.
        /// </summary>
        public Message LastVersionMessage { get; private set; }

        public IProgressFormUpdate ProgressDialog { get; set; }
    }
}
