using System.Resources;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace IxneNex.Dialog.CustomControls
{
    /// <summary>
    /// Types of progress bar border styles
    /// </summary>
    [ComVisible(false)]
    public enum ProgressBorderStyle
    {
        /// <summary>
        /// None is the zero value, so an unset style means no border.
        /// </summary>
        None,
        Default
    }
}
