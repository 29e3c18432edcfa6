/*
 * Draws a checkbox itself instead of using the standard painting. It fills the clipped area with
 * the parent's background colour. Then it draws the system check glyph at the left edge,
 * vertically centred, in a state chosen from Checked and Enabled. Next to the glyph it draws the
 * text in colours taken from Styles, and it adds a focus rectangle while the control has focus.
 */
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.InteropServices;

namespace IxneNex.Dialog.CustomControls
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public class CustomCheckBox : CheckBox
    {
        public CustomCheckBox() : base() 
        {
        }
        
        protected override void OnPaint(PaintEventArgs pevent)
        {
            // Filling with Parent.BackColor lets the control blend into its container. Parent must
            // be non-null when painting, or this line throws a NullReferenceException.
            SolidBrush background = new SolidBrush(Parent.BackColor);
            pevent.Graphics.FillRectangle(background, pevent.ClipRectangle);
            background.Dispose();
            background = null;

            // The glyph state depends on Checked and Enabled only. Checked is also true for the
            // indeterminate CheckState, so that state is drawn as checked.
            System.Windows.Forms.VisualStyles.CheckBoxState glyph = System.Windows.Forms.VisualStyles.CheckBoxState.UncheckedNormal;
            if (Checked == true)
            {
                if (Enabled == true)
                    glyph = System.Windows.Forms.VisualStyles.CheckBoxState.CheckedNormal;
                else
                    glyph = System.Windows.Forms.VisualStyles.CheckBoxState.CheckedDisabled;
            }
            else
            {
                if (Enabled == true)
                    glyph = System.Windows.Forms.VisualStyles.CheckBoxState.UncheckedNormal;
                else
                    glyph = System.Windows.Forms.VisualStyles.CheckBoxState.UncheckedDisabled;
            }

            Size glyphSize = CheckBoxRenderer.GetGlyphSize(pevent.Graphics, glyph);
            // Vertical centring uses integer division. For example, a Height of 17 with a 13-pixel
            // glyph gives y = (17 - 13) / 2 = 2.
            CheckBoxRenderer.DrawCheckBox(pevent.Graphics, new Point(0, (Height - glyphSize.Height) / 2), glyph);

            //Draw the string that's alongside the drawn checkbox
            if (!string.IsNullOrEmpty(Text))
            {
                StringFormat format = new StringFormat();
                format.Alignment = StringAlignment.Near;
                format.LineAlignment = StringAlignment.Center;
                format.Trimming = StringTrimming.Word;

                Font font = Font;
                Color fontColor = Styles.DefaultFontColor;
                if (!Enabled) fontColor = Styles.DisabledCheckBoxFontColor;

                SolidBrush fontBrush = new SolidBrush(fontColor);

                // The text starts two pixels to the right of the glyph. LineAlignment centres it
                // vertically, and word trimming cuts it at a word boundary when it does not fit.
                Rectangle stringRect = new Rectangle(glyphSize.Width + 2, 0, Width - glyphSize.Width, Height);
                pevent.Graphics.DrawString(Text, font, fontBrush, stringRect, format);
                if (fontBrush != null) fontBrush.Dispose();
                fontBrush = null;

                if (format != null) format.Dispose();
                format = null;
            }

            //Draw a focus rect if we are focused
            if (Focused)
                ControlPaint.DrawFocusRectangle(pevent.Graphics, new Rectangle(0, 1, Width - 1, Height - 2));
        }
    }
}
