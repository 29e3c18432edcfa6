/*
 * Holds one shared palette of the font and colors that dialog controls read for their normal,
 * disabled, error, warning, button, difference and tooltip states. All members are public static
 * fields, so any code can reassign them at run time. Several entries copy another entry rather
 * than define their own value.
 */
using System.Drawing;

namespace IxneNex.Dialog
{
    public static class Styles
    {
        /// <summary>
        /// Font is a reference type, so TooltipFont below refers to this same Font object.
        /// Assigning a new font to DefaultFont later leaves TooltipFont on the old one.
        /// </summary>
        public static Font DefaultFont = new System.Drawing.Font("Segoe UI", 9f);

        public static Color DefaultBackgroundColor = Color.FromArgb(250, 250, 250);
        public static Color DisabledBackgroundColor = Color.FromArgb(240, 240, 240);
        public static Color DisabledBorderColor = Color.FromArgb(212, 212, 212);
        public static Color DefaultBorderColor = Color.FromArgb(154, 156, 161);
        public static Color DefaultFontColor = Color.FromArgb(68, 68, 68);
        public static Color DisabledFontColor = Color.FromArgb(173, 173, 173);
        public static Color PlaceholderFontColor = Color.FromArgb(186, 186, 186);
        
        public static Color ErrorFontColor = Color.FromArgb(231, 76, 60);
        public static Color DisabledCheckBoxFontColor = Color.FromArgb(152,152,152);
        public static Color HighliteMenuColor = Color.FromArgb(237, 237, 237);

        /// <summary>
        /// Static field initializers run in textual order, so each copying entry must come after
        /// the field it reads. Otherwise it would get default(Color), which is Color.Empty. Color
        /// is a struct, so the value is copied once when the type initializes, and later changes to
        /// DisabledBorderColor don't reach this field.
        /// </summary>
        public static Color ButtonBorderColorDisabled = DisabledBorderColor;
        public static Color ButtonFontColorDisabled = DisabledFontColor;

        public static Color ButtonBackgroundColorDefault = DefaultBackgroundColor;
        public static Color ButtonHighlitedColorDefault = Color.White;
        public static Color ButtonBorderColorDefault = Color.FromArgb(158, 158, 158);
        public static Color ButtonFontColorDefault = DefaultFontColor;

        public static Color ButtonBackgroundColorRed = Color.FromArgb(226, 24, 54);
        public static Color ButtonHighlitedColorRed = Color.FromArgb(245, 50, 79);
        public static Color ButtonFontColorRed = Color.White;

        public static Color ButtonBackgroundColorIxneNex = Color.FromArgb(69, 130, 191);
        public static Color ButtonHighlitedColorIxneNex = Color.FromArgb(69, 130, 191);
        public static Color ButtonFontColorIxneNex = Color.White;
        
        public static Color ButtonBackgroundColorSelected = Color.FromArgb(68, 68, 68);
        public static Color ButtonFontColorSelected = Color.White;

        public static Color ButtonHighlitedColorImage = HighliteMenuColor;
        public static Color TextBoxBorderColorWarning = Color.FromArgb(255, 191, 39);
        public static Color TextBoxBorderColorError = Color.FromArgb(231, 76, 60);

        public static Color DifferenceBackColorEntered = Color.FromArgb(255, 213, 215);
        public static Color DifferenceBackColorValid = Color.FromArgb(255, 247, 160);

        /// <summary>
        /// This is the same object DefaultFont held when the type initialized.
        /// </summary>
        public static Font TooltipFont = DefaultFont;
        public static Color TootipBackgroundColor = Color.FromArgb(255, 255, 255);
        public static Color TootipFontColor = DefaultFontColor;
        public static Color TootipBorderColor = DefaultBorderColor;
    }
}
