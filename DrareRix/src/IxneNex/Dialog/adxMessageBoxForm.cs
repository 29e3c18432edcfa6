using System.Windows.Forms;

namespace IxneNex.Dialog
{
    /// <summary>
    /// The MessageBoxForm dialog handed back unshown, so that its caller can show it and close it
    /// later itself.
    /// </summary>
    public class adxMessageBoxForm : MessageBoxForm
    {
        public adxMessageBoxForm()
            : base(CloseButtonVisibility.Visible)
        {
        }

        public static adxMessageBoxForm GetMessage(
            IWin32Window owner,
            string text,
            string caption,
            MessageBoxButtons buttons,
            MessageBoxIcon icon,
            MessageBoxDefaultButton defaultButton)
        {
            adxMessageBoxForm frm = new adxMessageBoxForm();
            Prepare(frm, text, caption, buttons, icon, false, null, false, new string[0], string.Empty);
            frm.SetDefaultButton(buttons, defaultButton);
            frm.Owner = owner as Form;
            return frm;
        }
    }
}
