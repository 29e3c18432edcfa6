/*
 * Holds process-wide settings and the text of a prompt asking the user to close Excel. Each string
 * comes in four variants with the suffixes En, De, Nl and Fr. Product and CultureName are writable
 * static fields, so every reader sees whatever value was last assigned. The other members are
 * compile-time constants that are copied into the code that uses them.
 */
using ObroVik.AddIns.Templates;

namespace IxneNex
{
    public class Consts
    {
        /// <summary>
        /// The product DrareRix works for, set by Program from its arguments; the pipe to the
        /// add-in is named after it.
        /// </summary>
        public static Downloader_IxneNexProduct Product = Downloader_IxneNexProduct.xlSuite;

        /// <summary>
        /// Defaults to US English. Because this is a static field rather than a const, it can be
        /// changed at run time, and the new value is shared across the process.
        /// </summary>
        public static string CultureName = "en-US";

        /// <summary>
        /// Interval of the close-Excel reminder: five minutes in milliseconds.
        /// </summary>
        public const int CloseExcelMessageTimeOut05min = 5 * 60 * 1000;

        /// <summary>
        /// The texts come in groups of four, one member per suffix, so adding a language means
        /// adding a member to every group.
        /// </summary>
        public const string DoYouWantOpenExcelEn = "Do you want to open Excel?";
        public const string DoYouWantOpenExcelDe = "Do you want to open Excel?";
        public const string DoYouWantOpenExcelNl = "Do you want to open Excel?";
        public const string DoYouWantOpenExcelFr = "Do you want to open Excel?";

        /// <summary>
        /// The two newlines leave a blank line between the statement and the request.
        /// </summary>
        public const string MessageEn = "Microsoft Excel is currently running on your machine.\n\nPlease close Excel to complete the update process.";
        public const string MessageDe = "Microsoft Excel is currently running on your machine.\n\nPlease close Excel to complete the update process.";
        public const string MessageNl = "Microsoft Excel is not steeds actief op uw machine.\n\nGelieve  Microsoft Excel af te sluiten zodat de update kan uitgevoerd worden.";
        public const string MessageFr = "Microsoft Excel est ouvert.\n\nVeuillez fermer Excel afin que la mise à jour puissse continuer.";

        public const string CheckBoxDe = "Close automatically";
        public const string CheckBoxFr = "Fermer automatiquement";
        public const string CheckBoxNl = "Sluit automatisch af";
        public const string CheckBoxEn = "Close automatically";

        public const string ButtonOKEn = "OK";
        public const string ButtonOKDe = "OK";
        public const string ButtonOKNl = "OK";
        public const string ButtonOKFr = "OK";

        public const string ButtonCancelEn = "Cancel";
        public const string ButtonCancelDe = "Cancel";
        public const string ButtonCancelNl = "Annuleer";
        public const string ButtonCancelFr = "Annuler";
    }
}
