/*
 * Names the three looks a button can be set to: Default, Red and IxneNex, numbered 0 to 2.
 */
using System.Drawing.Drawing2D;
using System.Resources;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace IxneNex.Dialog.CustomControls
{
    /// <summary>
    /// Control type of buttons
    /// </summary>
    [ComVisible(false)]
    public enum ButtonStyles
    {
        Default,
        Red,
        IxneNex
    }
}
