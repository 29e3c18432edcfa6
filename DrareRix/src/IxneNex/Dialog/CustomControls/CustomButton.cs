/*
 * Draws a WinForms button by hand when its Style is not Default: a filled background, an optional
 * one-pixel border, a centered image, centered text and a focus rectangle. Every public property
 * setter stores its value and calls Invalidate, so each change repaints the button, including a
 * change made in the designer under the Custom category. Mouse enter and leave flip a private
 * hover flag. OnPaint then reads the private color properties, which combine Selected, Enabled,
 * the hover flag, Image and Style into the colors for the current frame. With the Default style,
 * OnPaint stops after the base painting.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace IxneNex.Dialog.CustomControls
{
    public class CustomButton : Button
    {
        #region Fields

        /// <summary>
        /// Default turns the custom drawing off entirely. Only Red and IxneNex get their own colors
        /// in the color properties; any other style takes the default branches of those switches.
        /// </summary>
        private ButtonStyles style = ButtonStyles.Default;
        [Description("Style")]
        [Category("Custom")]
        public ButtonStyles Style
        {
            get
            {
                return style;
            }
            set
            {
                style = value;
                Invalidate();
            }
        }

        /// <summary>
        /// When true, OnPaint replaces each image dimension with the value
        /// DPIUtils.GetSizeFromDpiInt returns for it before centering; when false, the image's own
        /// pixel size is used.
        /// </summary>
        private bool resizeForDPI = true;
        [Category("Custom")]
        [Description("Resize for DPI")]
        public bool ResizeForDPI
        {
            get
            {
                return resizeForDPI;
            }
            set
            {
                resizeForDPI = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Matters only when Image is set: an image button that is not Bordered gets a transparent
        /// border color, and OnPaint then skips the border.
        /// </summary>
        private bool bordered = false;
        [Description("Bordered")]
        [Category("Custom")]
        public bool Bordered
        {
            get
            {
                return bordered;
            }
            set
            {
                bordered = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Drawn centered whenever it is set, unless the hover flag is on and HighlitedImage is
        /// also set. A non-null Image also makes the resting background the parent's color and the
        /// hover background the image highlight color.
        /// </summary>
        private Image image = null;
        [Description("Image")]
        [Category("Custom")]
        public Image Image
        {
            get
            {
                return image;
            }
            set
            {
                image = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Replaces Image only while the pointer is over the button; without it, the normal Image
        /// stays in place on hover.
        /// </summary>
        private Image highlitedImage = null;
        [Description("Highlited Image")]
        [Category("Custom")]
        public Image HighlitedImage
        {
            get
            {
                return highlitedImage;
            }
            set
            {
                highlitedImage = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Takes priority over every other state in the background and text colors. In the border
        /// color, only an unbordered image or a disabled button overrides it.
        /// </summary>
        private bool selected = false;
        [Description("Selected")]
        [Category("Custom")]
        public bool Selected
        {
            get
            {
                return selected;
            }
            set
            {
                selected = value;
                Invalidate();
            }
        }

        #endregion

        #region Additional

        /// <summary>
        /// Hover state, set only by the mouse enter and leave overrides. The equality check means
        /// repeated events with no change cause no extra repaint.
        /// </summary>
        private bool _highlited = false;
        private bool highlited
        {
            get
            {
                return _highlited;
            }
            set
            {
                if (_highlited == value) return;
                _highlited = value;
                Invalidate();
            }
        }

        /// <summary>
        /// The order of the checks decides the result: Selected first, then disabled, then hover,
        /// then the resting state. A selected but disabled button is filled with the disabled
        /// border color, and an unselected disabled one blends into the parent's background. At
        /// rest, an image button also takes the parent's color, so only the image stands out.
        /// </summary>
        private Color backgroundColor
        {
            get
            {
                if (Selected)
                {
                    return this.Enabled ? Styles.ButtonBackgroundColorSelected : Styles.ButtonBorderColorDisabled;
                }
                if (!this.Enabled)
                {
                    return Parent.BackColor;
                }
                if (highlited)
                {
                    if (Image != null) return Styles.ButtonHighlitedColorImage;
                    switch (Style)
                    {
                        case ButtonStyles.Red: return Styles.ButtonHighlitedColorRed;
                        case ButtonStyles.IxneNex: return Styles.ButtonHighlitedColorIxneNex;
                        default: return Styles.ButtonHighlitedColorDefault;
                    }
                }
                if (Image != null) return Parent.BackColor;
                switch (Style)
                {
                    case ButtonStyles.Red: return Styles.ButtonBackgroundColorRed;
                    case ButtonStyles.IxneNex: return Styles.ButtonBackgroundColorIxneNex;
                    default: return Parent.BackColor;
                }
            }
        }

        /// <summary>
        /// Color.Transparent is the value OnPaint tests to skip the border. For an image-less Red
        /// or IxneNex button, the border equals the fill of that style in both the hover and the
        /// resting state. Other styles get a fixed default border color.
        /// </summary>
        private Color borderColor
        {
            get
            {
                if (Image != null && !Bordered) return Color.Transparent;
                if (!this.Enabled) return Styles.ButtonBorderColorDisabled;
                if (Selected) return Styles.ButtonBackgroundColorSelected;
                else switch (Style)
                {
                    case ButtonStyles.Red: return highlited ? Styles.ButtonHighlitedColorRed : Styles.ButtonBackgroundColorRed;
                    case ButtonStyles.IxneNex: return highlited ? Styles.ButtonHighlitedColorIxneNex : Styles.ButtonBackgroundColorIxneNex;
                    default: return Styles.ButtonBorderColorDefault;
                }
            }
        }

        /// <summary>
        /// Text color ignores hover. A selected button keeps the selected text color even when
        /// disabled, because Selected is checked before Enabled.
        /// </summary>
        private Color textColor
        {
            get
            {
                if (Selected) return Styles.ButtonFontColorSelected;
                if (!this.Enabled) return Styles.ButtonFontColorDisabled;
                switch (Style)
                {
                    case ButtonStyles.Red: return Styles.ButtonFontColorRed;
                    case ButtonStyles.IxneNex: return Styles.ButtonFontColorIxneNex;
                    default: return Styles.ButtonFontColorDefault;
                }
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// UserPaint hands all drawing to OnPaint, and AllPaintingInWmPaint drops the separate
        /// background-erase step. The double-buffer flags compose each frame off screen, which
        /// keeps the frequent hover repaints from flickering.
        /// </summary>
        public CustomButton()
        {
            SetStyle(
                ControlStyles.UserPaint | 
                ControlStyles.AllPaintingInWmPaint | 
                ControlStyles.DoubleBuffer | 
                ControlStyles.OptimizedDoubleBuffer, true);

            // Redraw when resized
            this.ResizeRedraw = true;

        }

        #endregion

        #region OnPaint

        /// <summary>
        /// Draws in a fixed order so that later layers sit on top: fill, border, image, text, focus
        /// rectangle. Each brush, pen and StringFormat is disposed right after its single use,
        /// since a repaint follows every hover change and resize.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            // A Default-style button keeps only what the base painting produced.
            if (Style == ButtonStyles.Default)
            {
                return;
            }

            var rect = this.DisplayRectangle;

            // Draw button
            SolidBrush brush = new SolidBrush(backgroundColor);
            e.Graphics.FillRectangle(brush, rect);
            if (brush != null)
            {
                brush.Dispose();
                brush = null;
            }

            if (borderColor != Color.Transparent)
            {

                // Draw border                
                SolidBrush penBrush = new SolidBrush(borderColor);                
                Pen pen = new Pen(penBrush, 1);

                // DrawRectangle with a one-pixel pen covers width + 1 by height + 1 pixels, so the
                // size is reduced by one to keep the right and bottom edges inside the control.
                // For example, a 100×40 button gets a 99×39 outline starting at (0, 0).
                Rectangle borderRect = new Rectangle(0, 0, rect.Width - 1, rect.Height - 1);
                e.Graphics.DrawRectangle(pen, borderRect);

                if (penBrush != null)
                {
                    penBrush.Dispose();
                }
                penBrush = null;

                if (pen != null)
                {
                    pen.Dispose();
                }
                pen = null;
            }

            // Draw image
            if (highlited && HighlitedImage != null)
            {
                if (HighlitedImage != null)
                {
                    // The hover image is used only while the hover flag is on; its size comes from
                    // the image itself, or from DPIUtils when ResizeForDPI is set.
                    var size = HighlitedImage.Size;
                    //resize image for DPI
                    if (ResizeForDPI)
                    {                    
                        size = new Size(DPIUtils.GetSizeFromDpiInt(HighlitedImage.Width), DPIUtils.GetSizeFromDpiInt(HighlitedImage.Height));
                    }

                    // Centers by halving the leftover space: on a 100×40 button, a 16×16 image
                    // lands at (42, 12). An image larger than the button gets a negative offset
                    // and is clipped on both sides.
                    Rectangle imageRect = new Rectangle(
                        (rect.Width - size.Width) / 2,
                        (rect.Height - size.Height) / 2,
                        size.Width, size.Height);
                    
                    if (this.Enabled)
                    {
                        e.Graphics.DrawImage(HighlitedImage, imageRect);
                    }
                    else
                    {
                        // A disabled button gets a grayed rendering of the image at the same
                        // top-left corner.
                        ControlPaint.DrawImageDisabled(e.Graphics, HighlitedImage, imageRect.X, imageRect.Y, Color.Transparent);
                    }
                }
            }
            else if (Image != null)
            {
                // Reached when the hover flag is off or no HighlitedImage is set.
                var size = Image.Size;
                //resize image for DPI
                if (ResizeForDPI)
                {                    
                    size = new Size(DPIUtils.GetSizeFromDpiInt(Image.Width), DPIUtils.GetSizeFromDpiInt(Image.Height));
                }

                Rectangle imageRect = new Rectangle(
                    (rect.Width - size.Width) / 2,
                    (rect.Height - size.Height) / 2,
                    size.Width, size.Height);

                if (this.Enabled)
                {
                    e.Graphics.DrawImage(Image, imageRect);                    
                }
                else
                {
                    ControlPaint.DrawImageDisabled(e.Graphics, Image, imageRect.X, imageRect.Y, Color.Transparent);
                }

            }

            // Draw text
            if (!string.IsNullOrEmpty(Text))
            {
                // Text is centered on both axes across the whole button and drawn over any image.
                // When it does not fit, it is trimmed at a word boundary.
                StringFormat stringFormat = new StringFormat();
                stringFormat.Alignment = StringAlignment.Center;
                stringFormat.LineAlignment = StringAlignment.Center;
                stringFormat.Trimming = StringTrimming.Word;

                var font = this.Font;

                var color = textColor;
                
                
                SolidBrush textBrush = new SolidBrush(color);

                Rectangle textRect = new Rectangle(0, 0, rect.Width, rect.Height);

                e.Graphics.DrawString(Text, font, textBrush, textRect, stringFormat);
                if (textBrush != null)
                {
                    textBrush.Dispose();
                }
                textBrush = null;
                if (stringFormat != null)
                {
                    stringFormat.Dispose();
                }
                stringFormat = null;
            }

            if (this.Focused)
            {
                // The focus rectangle is inset 2 pixels from the button's edges on each side.
                ControlPaint.DrawFocusRectangle(e.Graphics,
                    new Rectangle(rect.X + 2, rect.Y + 2, rect.Width - 4, rect.Height - 4));
            }
        }

        #endregion

        #region Mouse Events

        /// <summary>
        /// Calling the base first still raises MouseEnter for subscribers; setting the flag then
        /// triggers the repaint through its setter.
        /// </summary>
        protected override void OnMouseEnter(System.EventArgs e)
        {
            base.OnMouseEnter(e);
            highlited = true;
        }

        /// <summary>
        /// Clearing the flag restores the resting colors and the normal Image.
        /// </summary>
        protected override void OnMouseLeave(System.EventArgs e)
        {
            base.OnMouseLeave(e);
            highlited = false;
        }

        #endregion

    }
}
