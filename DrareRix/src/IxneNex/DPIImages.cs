/*
 * Picks the window's pictures at the size for the screen's DPI: each property hands its four
 * resources to Pick, which returns the largest size the DPI reaches.
 */
using System.Drawing;

namespace IxneNex
{
    /// <summary>
    /// The window's pictures in the size that fits the screen's DPI (96, 120, 144 or 192).
    /// </summary>
    public static class DPIImages
    {
        public static Bitmap Informer
        {
            get { return Pick(Images.informer_96, Images.informer_120, Images.informer_144, Images.informer_192); }
        }

        public static Bitmap Complete
        {
            get { return Pick(Images.complete_96, Images.complete_120, Images.complete_144, Images.complete_192); }
        }

        public static Bitmap GetBitmapFromIcon(Icon icon)
        {
            return icon.ToBitmap();
        }

        private static Bitmap Pick(Bitmap dpi96, Bitmap dpi120, Bitmap dpi144, Bitmap dpi192)
        {
            float dpi = DPIUtils.DPI;
            // The thresholds are lower bounds: 168 DPI gives the 144 picture, and anything under
            // 120 gives the 96 one.
            if (dpi >= 192)
                return dpi192;
            if (dpi >= 144)
                return dpi144;
            if (dpi >= 120)
                return dpi120;
            return dpi96;
        }
    }
}
