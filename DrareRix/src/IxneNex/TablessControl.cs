using System.ComponentModel;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace IxneNex
{
    public class TablessControl : TabControl
    {
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// components is disposed only on the explicit Dispose path. When disposing is false, only
        /// the base class cleanup runs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        public TablessControl()
        {
            InitializeComponent();
            
        }
        /// <summary>
        /// The form swaps its pages by taking them out of the control. When the page that held the
        /// focus was the last one, the focus enters the empty control before its selection is
        /// updated, and there is no selected page to enter yet.
        /// </summary>
        protected override void OnEnter(System.EventArgs e)
        {
            if (SelectedIndex < TabCount)
            {
                base.OnEnter(e);
            }
        }

        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
        }
    }
}
