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
        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
        }
    }
}
