/*
 * Draws a flat progress bar itself instead of using the system control. Each property setter
 * stores its value and calls Invalidate. OnPaint then fills a ForeColor strip whose width is Value
 * over Maximum, and outlines the client area when BorderStyle is Default. Value is clamped against
 * whatever Maximum is in force when Value is set.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace IxneNex.Dialog.CustomControls
{
    /// <summary>
    /// A flat progress bar drawn in ForeColor, with a border for ProgressBorderStyle.Default.
    /// </summary>
    public class CustomProgressBar : Control
    {
        private int value;
        private int maximum = 100;
        private ProgressBorderStyle borderStyle = ProgressBorderStyle.Default;

        public CustomProgressBar()
        {
            // UserPaint hands all drawing to OnPaint. Double buffering stops flicker on frequent
            // Invalidate calls. ResizeRedraw repaints on resize, since the fill width depends on
            // the width.
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
        }

        public ProgressBorderStyle BorderStyle
        {
            get { return borderStyle; }
            set
            {
                borderStyle = value;
                Invalidate();
            }
        }

        public int Maximum
        {
            get { return maximum; }
            set
            {
                maximum = value;
                Invalidate();
            }
        }

        public int Value
        {
            get { return value; }
            set
            {
                // Clamps to 0..maximum: 150 with maximum 100 stores 100, and -5 stores 0.
                this.value = Math.Max(0, Math.Min(value, maximum));
                Invalidate();
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Rectangle bounds = ClientRectangle;
            // A zero or negative maximum skips the fill, which also avoids dividing by zero below.
            if (maximum > 0)
            {
                using (Brush brush = new SolidBrush(ForeColor))
                {
                    // Multiplies before dividing so integer math keeps precision: width 200, value
                    // 30, maximum 100 gives 6000 / 100 = 60 pixels.
                    e.Graphics.FillRectangle(brush, 0, 0, bounds.Width * value / maximum, bounds.Height);
                }
            }
            if (borderStyle == ProgressBorderStyle.Default)
            {
                using (Pen pen = new Pen(Styles.DefaultBorderColor))
                {
                    // Subtracting one keeps the outline inside the client area, because
                    // DrawRectangle puts its right and bottom edges at x+width and y+height.
                    e.Graphics.DrawRectangle(pen, 0, 0, bounds.Width - 1, bounds.Height - 1);
                }
            }
        }
    }
}
