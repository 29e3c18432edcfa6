/*
 * Paints itself entirely in OnPaint. Changing either color invalidates the control, and
 * ResizeRedraw repaints it on every resize, so the two halves follow its height.
 */
using System.Drawing;
using System.Windows.Forms;

namespace ObroVik.AddIns.Templates.CustomControls
{
    /// <summary>
    /// A separator line across the control: its top half in LineColor, its bottom half in
    /// LineColor2.
    /// </summary>
    public class LineControl : Control
    {
        private Color lineColor = Color.Gray;
        private Color lineColor2 = Color.White;

        public LineControl()
        {
            // UserPaint with AllPaintingInWmPaint skips the background erase, so the two fills are
            // all that gets drawn.
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint, true);
        }

        public Color LineColor
        {
            get { return lineColor; }
            set
            {
                lineColor = value;
                Invalidate();
            }
        }

        public Color LineColor2
        {
            get { return lineColor2; }
            set
            {
                lineColor2 = value;
                Invalidate();
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // Rounding up gives the odd row to the top: a height of 3 gives a top of 2 and a
            // bottom of 1, and a height of 2 gives one each.
            int half = (Height + 1) / 2;
            using (Brush top = new SolidBrush(lineColor))
            using (Brush bottom = new SolidBrush(lineColor2))
            {
                e.Graphics.FillRectangle(top, 0, 0, Width, half);
                e.Graphics.FillRectangle(bottom, 0, half, Width, Height - half);
            }
        }
    }
}
