/*
 * Shows a custom Windows Forms message box with an optional icon, checkbox, help link and up to
 * three buttons, and its title bar close button can be disabled. Every public Show overload fills
 * in defaults and reaches the thirteen-parameter Show, either directly or through the
 * seven-parameter owner overload. That method builds the form, lets Prepare size it and set the
 * captions, icon and button results, then shows it. Shown modally, it returns the pressed button's
 * DialogResult; shown modelessly in the taskbar, it returns None at once. In both cases the
 * checkbox state is then copied back to the caller's ref flag.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;
using System.Linq;
using IxneNex.Dialog.CustomControls;
using System.Globalization;

namespace IxneNex.Dialog
{
    public class MessageBoxForm : Form
    {
        /// <summary>
        /// Window class style bit ORed into CreateParams.ClassStyle when the close button is
        /// hidden; it is the Win32 CS_NOCLOSE style, which disables Close on the window menu and
        /// the title bar's close button.
        /// </summary>
        private const int CP_NOCLOSE_BUTTON = 0x200;
        /// <summary>
        /// Strip docked at the bottom that holds the checkbox and the buttons; Prepare reads its
        /// Height and Bottom to size the form.
        /// </summary>
        private System.Windows.Forms.Panel panelButtons;
        /// <summary>
        /// Rightmost button; the other buttons are positioned from its Location, and it starts as
        /// the form's CancelButton so Esc presses it.
        /// </summary>
        private CustomButton buttonCancel;
        /// <summary>
        /// Middle button and the initial AcceptButton; Prepare sets its DialogResult from the
        /// buttons value, and in taskbar mode its Click closes the form.
        /// </summary>
        private CustomButton buttonOK;
        private System.Windows.Forms.TableLayoutPanel panelImageAndText;
        private System.Windows.Forms.PictureBox pictureBoxImage;
        private System.Windows.Forms.Label labelText;
        /// <summary>
        /// Hidden unless Show gets a checkbox caption; its Checked state is copied back to the
        /// caller's ref flag.
        /// </summary>
        private CustomCheckBox checkBox;
        /// <summary>
        /// Hidden leftmost button, made visible only for YesNoCancel, where it returns Yes and
        /// shows the first entry of buttonNames.
        /// </summary>
        private CustomButton button3;
        /// <summary>
        /// Backing field of HelpLink; Prepare fills it when a non-empty help link is passed.
        /// </summary>
        private string _HelpLink;

        private System.Exception _InnerException;

        /// <summary>
        /// Disposes the components container, if one exists, before the base form releases its
        /// controls and handle.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Builds the layout from 96 DPI design values that AutoScaleMode.Dpi rescales: a 374×119
        /// client area, with the button strip docked at the bottom and the icon/text table above
        /// it. KeyPreview lets the form see F1 and F2 before the focused control does. Prepare
        /// later replaces the placeholder captions.
        /// </summary>
        private void InitializeComponent()
        {
            this.panelButtons = new System.Windows.Forms.Panel();
            this.button3 = new CustomButton();
            this.buttonOK = new CustomButton();
            this.buttonCancel = new CustomButton();
            this.checkBox = new CustomCheckBox();
            this.panelImageAndText = new System.Windows.Forms.TableLayoutPanel();
            this.pictureBoxImage = new System.Windows.Forms.PictureBox();
            this.labelText = new System.Windows.Forms.Label();
            this.panelButtons.SuspendLayout();
            this.panelImageAndText.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxImage)).BeginInit();
            this.SuspendLayout();
            //
            //panelButtons
            //
            this.panelButtons.BackColor = System.Drawing.Color.FromArgb(250, 250, 250);
            this.panelButtons.Controls.Add(this.button3);
            this.panelButtons.Controls.Add(this.buttonOK);
            this.panelButtons.Controls.Add(this.buttonCancel);
            this.panelButtons.Controls.Add(this.checkBox);
            this.panelButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelButtons.Location = new System.Drawing.Point(0, 59);
            this.panelButtons.Name = "panelButtons";
            this.panelButtons.Size = new System.Drawing.Size(374, 60);
            this.panelButtons.TabIndex = 0;
            //
            //button3
            //
            this.button3.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
            this.button3.Bordered = false;
            this.button3.Font = new System.Drawing.Font("Segoe UI", 9.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.button3.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.button3.HighlitedImage = null;
            this.button3.Image = null;
            this.button3.Location = new System.Drawing.Point(96, 20);
            this.button3.Name = "button3";
            this.button3.ResizeForDPI = true;
            this.button3.Selected = false;
            this.button3.Size = new System.Drawing.Size(78, 24);
            this.button3.Style = IxneNex.Dialog.CustomControls.ButtonStyles.Default;
            this.button3.TabIndex = 2;
            this.button3.Text = "YES";
            this.button3.UseVisualStyleBackColor = true;
            this.button3.Visible = false;
            //
            //buttonOK
            //
            this.buttonOK.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
            this.buttonOK.Bordered = false;
            this.buttonOK.Font = new System.Drawing.Font("Segoe UI", 9.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.buttonOK.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.buttonOK.HighlitedImage = null;
            this.buttonOK.Image = null;
            this.buttonOK.Location = new System.Drawing.Point(180, 20);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.ResizeForDPI = true;
            this.buttonOK.Selected = false;
            this.buttonOK.Size = new System.Drawing.Size(80, 24);
            this.buttonOK.Style = IxneNex.Dialog.CustomControls.ButtonStyles.Default;
            this.buttonOK.TabIndex = 0;
            this.buttonOK.Text = "Validate again";
            this.buttonOK.UseVisualStyleBackColor = true;
            //
            //buttonCancel
            //
            this.buttonCancel.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
            this.buttonCancel.Bordered = false;
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Font = new System.Drawing.Font("Segoe UI", 9.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.buttonCancel.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.buttonCancel.HighlitedImage = null;
            this.buttonCancel.Image = null;
            this.buttonCancel.Location = new System.Drawing.Point(264, 20);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.ResizeForDPI = true;
            this.buttonCancel.Selected = false;
            this.buttonCancel.Size = new System.Drawing.Size(78, 24);
            this.buttonCancel.Style = IxneNex.Dialog.CustomControls.ButtonStyles.Default;
            this.buttonCancel.TabIndex = 1;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            //
            //checkBox
            //
            this.checkBox.AutoSize = true;
            this.checkBox.Font = new System.Drawing.Font("Segoe UI", 9.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.checkBox.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.checkBox.Location = new System.Drawing.Point(23, 20);
            this.checkBox.Margin = new System.Windows.Forms.Padding(12, 3, 3, 3);
            this.checkBox.Name = "checkBox";
            this.checkBox.Padding = new System.Windows.Forms.Padding(6, 0, 0, 0);
            this.checkBox.Size = new System.Drawing.Size(136, 19);
            this.checkBox.TabIndex = 1;
            this.checkBox.Text = "Close automatically";
            this.checkBox.UseVisualStyleBackColor = true;
            //
            //panelImageAndText
            //
            this.panelImageAndText.Anchor = (System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.panelImageAndText.ColumnCount = 2;
            this.panelImageAndText.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.panelImageAndText.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.panelImageAndText.Controls.Add(this.pictureBoxImage, 0, 0);
            this.panelImageAndText.Controls.Add(this.labelText, 1, 0);
            this.panelImageAndText.Location = new System.Drawing.Point(20, 12);
            this.panelImageAndText.Name = "panelImageAndText";
            this.panelImageAndText.RowCount = 1;
            this.panelImageAndText.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.panelImageAndText.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20.0F));
            this.panelImageAndText.Size = new System.Drawing.Size(332, 36);
            this.panelImageAndText.TabIndex = 3;
            //
            //pictureBoxImage
            //
            this.pictureBoxImage.Anchor = (System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.pictureBoxImage.Location = new System.Drawing.Point(3, 3);
            this.pictureBoxImage.Name = "pictureBoxImage";
            this.pictureBoxImage.Size = new System.Drawing.Size(32, 30);
            this.pictureBoxImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBoxImage.TabIndex = 1;
            this.pictureBoxImage.TabStop = false;
            //
            //labelText
            //
            this.labelText.Anchor = (System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.labelText.Font = new System.Drawing.Font("Segoe UI", 9.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelText.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.labelText.Location = new System.Drawing.Point(41, 3);
            this.labelText.Margin = new System.Windows.Forms.Padding(3);
            this.labelText.Name = "labelText";
            this.labelText.Padding = new System.Windows.Forms.Padding(6, 0, 0, 0);
            this.labelText.Size = new System.Drawing.Size(288, 30);
            this.labelText.TabIndex = 0;
            this.labelText.Text = "Hello World!";
            this.labelText.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            //MessageBoxForm
            //
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96.0F, 96.0F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.FromArgb(250, 250, 250);
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(374, 119);
            this.Controls.Add(this.panelImageAndText);
            this.Controls.Add(this.panelButtons);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MessageBoxForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "MessageBoxForm";
            this.panelButtons.ResumeLayout(false);
            this.panelButtons.PerformLayout();
            this.panelImageAndText.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxImage)).EndInit();
            this.ResumeLayout(false);

        }

        #region Public Properties 
        /// <summary>
        /// Link kept for the help handlers; Prepare assigns it at the same time as it turns on the
        /// help button.
        /// </summary>
        public string HelpLink {
            get { return _HelpLink; }
            set { _HelpLink = value; }
        }

        public System.Exception InnerException {
            get { return _InnerException; }
            set { _InnerException = value; }
        }
        #endregion Public Properties 

        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// The Visible default is overwritten by the constructor before any window handle exists.
        /// </summary>
        private CloseButtonVisibility closeButton = CloseButtonVisibility.Visible;

        /// <summary>
        /// Stores closeButton before InitializeComponent, so the value is already in place whenever
        /// CreateParams is read to create the window handle.
        /// </summary>
        public MessageBoxForm(CloseButtonVisibility closeButton)
        {
            this.closeButton = closeButton;
            InitializeComponent();
        }


        /// <summary>
        /// Read by Windows Forms when the window handle is created; Hide adds CP_NOCLOSE_BUTTON to
        /// the class style, and Visible passes the base parameters through unchanged.
        /// </summary>
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams createParams = base.CreateParams;

                if (closeButton == CloseButtonVisibility.Hide)
                {
                    createParams.ClassStyle = createParams.ClassStyle | CP_NOCLOSE_BUTTON;
                }

                return createParams;
            }
        }

        #region enums
        /// <summary>
        /// Chooses whether the title bar close button stays usable (Visible) or is disabled through
        /// the window class style (Hide).
        /// </summary>
        public enum CloseButtonVisibility
        {
            Visible,
            Hide
        }
        #endregion enums

        #region MessageBox.Show() overloads
        /// <summary>
        /// Simplest form: a single OK button, no icon, no owner window and no red styling.
        /// </summary>
        public static DialogResult Show(
           string text,
           string caption,
           CloseButtonVisibility closeButton)
        {
            return Show(
                    null,
                    text,
                    caption,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.None,
                    false,
                    closeButton);
        }

        /// <summary>
        /// Lets the caller pick the button set; no owner, icon or red styling.
        /// </summary>
        public static DialogResult Show(
            string text,
            string caption,
            MessageBoxButtons buttons,
            CloseButtonVisibility closeButton)
        {
            return Show(
                    null,
                    text,
                    caption,
                    buttons,
                    MessageBoxIcon.None,
                    false,
                    closeButton);
        }
        
        /// <summary>
        /// OK-only box where useRedButton switches the OK button to the IxneNex style.
        /// </summary>
        public static DialogResult Show(
            string text,
            string caption,
            bool useRedButton,
            CloseButtonVisibility closeButton)
        {
            return Show(
                    null,
                    text,
                    caption,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.None,
                    useRedButton,
                    closeButton);
        }
        
        public static DialogResult Show(
            string text,
            string caption,
            MessageBoxButtons buttons,
            bool useRedButton,
            CloseButtonVisibility closeButton)
        {
            return Show(
                    null,
                    text,
                    caption,
                    buttons,
                    MessageBoxIcon.None,
                    useRedButton,
                    closeButton);
        }

        /// <summary>
        /// Passes buttonNames and helpLink on without an owner or icon; the names only take effect
        /// for YesNoCancel, and a non-empty helpLink turns on the help button.
        /// </summary>
        public static DialogResult Show(
            string text,
            string caption,
            MessageBoxButtons buttons,
            bool useRedButton,
            string[] buttonNames,
            string helpLink,
            CloseButtonVisibility closeButton)
        {
            return Show(
                    null,
                    text,
                    caption,
                    buttons,
                    MessageBoxIcon.None,
                    useRedButton,
                    buttonNames,
                    helpLink,
                    closeButton);
        }
        
        /// <summary>
        /// Hub for the text-only overloads: a null checkbox name hides the checkbox, an empty names
        /// array, no help link, and modal display. The local checkedValue only exists to fill the
        /// ref parameter, and its result is discarded.
        /// </summary>
        public static DialogResult Show(
            IWin32Window owner,
            string text,
            string caption,
            MessageBoxButtons buttons,
            MessageBoxIcon icon,
            bool useRedButton,
            CloseButtonVisibility closeButton)
        {
            bool checkedValue = false;

            return Show(
                owner,
                text, 
                caption,
                buttons,
                icon,
                useRedButton,
                null, ref checkedValue, new string[0], string.Empty, null, false, closeButton);
        }

        /// <summary>
        /// Same as the owner overload above, but forwards exception to the full Show.
        /// </summary>
        public static DialogResult Show(
           IWin32Window owner,
           string text,
           string caption,
           MessageBoxButtons buttons,
           MessageBoxIcon icon,
           bool useRedButton,
           System.Exception exception,
           CloseButtonVisibility closeButton)
        {
            bool checkedValue = false;

            return Show(
                owner,
                text,
                caption,
                buttons,
                icon,
                useRedButton,
                null, ref checkedValue, new string[0], string.Empty, exception, false, closeButton);
        }
        
        /// <summary>
        /// Adds buttonNames, which Prepare reads only for YesNoCancel, as indexes 0 to 2 from left
        /// to right; missing entries give empty captions.
        /// </summary>
        public static DialogResult Show(
            IWin32Window owner,
            string text,
            string caption,
            MessageBoxButtons buttons,
            MessageBoxIcon icon,
            bool useRedButton,
            string[] buttonNames,
            CloseButtonVisibility closeButton)
        {
            bool checkedValue = false;

            return Show(
                owner, 
                text, 
                caption,
                buttons,
                icon,
                useRedButton,
                null, ref checkedValue, buttonNames, string.Empty, null, false, closeButton);
        }

        public static DialogResult Show(
            IWin32Window owner,
            string text,
            string caption,
            MessageBoxButtons buttons,
            MessageBoxIcon icon,
            bool useRedButton,
            string[] buttonNames,
            string helpLink,
            CloseButtonVisibility closeButton)
        {
            bool checkedValue = false;

            return Show(
                owner,
                text,
                caption,
                buttons,
                icon,
                useRedButton,
                null, ref checkedValue, buttonNames, helpLink, null, false, closeButton);

        }

        /// <summary>
        /// Shows a checkbox captioned checkBoxName and pre-set from checkedValue, then writes its
        /// final state back into checkedValue; a null or empty name hides the checkbox.
        /// </summary>
        public static DialogResult Show(
            IWin32Window owner,
            string text,
            string caption,
            MessageBoxButtons buttons,
            MessageBoxIcon icon,
            bool useRedButton,
            string checkBoxName,
            ref bool checkedValue,
            CloseButtonVisibility closeButton)
        {
            return Show(
                owner,
                text,
                caption,
                buttons,
                icon,
                useRedButton,
                checkBoxName, ref checkedValue, new string[0], string.Empty, null, false, closeButton);
        }

        /// <summary>
        /// As above, but showTaskbar true shows the box modelessly in the taskbar, so the call
        /// returns DialogResult.None before the user answers.
        /// </summary>
        public static DialogResult Show(
            IWin32Window owner,
            string text,
            string caption,
            MessageBoxButtons buttons,
            MessageBoxIcon icon,
            bool useRedButton,
            string checkBoxName,
            ref bool checkedValue,
            bool showTaskbar,
            CloseButtonVisibility closeButton)
        {
            return Show(
                owner,
                text,
                caption,
                buttons,
                icon,
                useRedButton,
                checkBoxName, ref checkedValue, new string[0], string.Empty, null, showTaskbar, closeButton);
        }
        
        /// <summary>
        /// result only changes in the modal branch, so a taskbar box never reports which button was
        /// pressed.
        /// </summary>
        public static DialogResult Show(
            IWin32Window owner,
            string text,
            string caption,
            MessageBoxButtons buttons,
            MessageBoxIcon icon,
            bool useRedButton,
            string checkBoxName, ref bool checkedValue,
            string[] buttonNames,
            string helpLink,
            System.Exception exception,
            bool showTaskbar,
            CloseButtonVisibility closeButton)
        {
            DialogResult result = DialogResult.None;

            MessageBoxForm frm = new MessageBoxForm(closeButton);
            if (null != frm)
            {
                Prepare(frm, text, caption, buttons, icon, useRedButton, checkBoxName, checkedValue, buttonNames, helpLink);

                if (showTaskbar == true)
                {
                    // If the call WILL show in task bar, execution will continue, use ButtonOKClick event
                    // instead of setting the result values. Also, will return without user continuing.
                    frm.buttonOK.Click += new EventHandler(frm.onButtonOKClick);
                    frm.ShowInTaskbar = true;
                    frm.Show();
                }
                else
                {
                    System.Diagnostics.Trace.WriteLine("frm.ShowDialog");
                    // Blocks until the form closes, either through a button that carries a
                    // DialogResult or through Enter or Esc via AcceptButton and CancelButton; that
                    // result is returned.
                    result = frm.ShowDialog(owner);

                    // A form shown with ShowDialog is hidden rather than disposed when it closes,
                    // so it is released here explicitly.
                    frm.Dispose();
                }
            }

            // In taskbar mode this runs right after the form appears, so the flag receives the
            // value Prepare set rather than a user's choice.
            checkedValue = frm.checkBox.Checked;

            return result;
        }

        /// <summary>
        /// Sets the form up for Show and adxMessageBoxForm.GetMessage: its size for the text, the
        /// checkbox, caption, icon, the buttons' captions and results, and the help link.
        /// </summary>
        protected static void Prepare(
            MessageBoxForm frm,
            string text,
            string caption,
            MessageBoxButtons buttons,
            MessageBoxIcon icon,
            bool useRedButton,
            string checkBoxName, bool checkedValue,
            string[] buttonNames,
            string helpLink)
        {
            // Near and Center alignment with word trimming match the label's MiddleLeft layout, so
            // the measured height follows the way the label wraps the text.
            StringFormat drawFormat = new StringFormat();
            drawFormat.Alignment = StringAlignment.Near;
            drawFormat.LineAlignment = StringAlignment.Center;
            drawFormat.Trimming = StringTrimming.Word;

            var g = frm.CreateGraphics();
            // Measuring at labelText.Width wraps the text to the label's width, so sizef.Height
            // grows with each wrapped line.
            var sizef = g.MeasureString(text, frm.labelText.Font, frm.labelText.Width, drawFormat);
            drawFormat.Dispose(); drawFormat = null;
            g.Dispose(); g = null;

            // Example: a text height of 15.6 with panelImageAndText.Top 12 gives 16 + 1 + 48 = 65
            // pixels for the text area.
            int requiredHeight = Convert.ToInt32(sizef.Height) + 1 + frm.panelImageAndText.Top * 4; // dpi 1.0 = 35, dpi 2.0 65 - let it be 4 times top for Win10, also add one additional pixel
            // panelButtons is docked at the bottom, so its Bottom equals the client height and
            // delta is the title bar plus the borders; in the example the form height becomes 65 +
            // 60 + delta.
            int delta = frm.Height - frm.panelButtons.Bottom;
            frm.Height = requiredHeight + frm.panelButtons.Height + delta;

            // A null or empty caption hides the checkbox and leaves its Checked state unchanged.
            if (string.IsNullOrEmpty(checkBoxName))
                frm.checkBox.Visible = false;
            else
            {
                frm.checkBox.Text = checkBoxName;
                frm.checkBox.Visible = true;
                frm.checkBox.Checked = checkedValue;
            }

            frm.Text = caption;
            frm.labelText.Text = text;
            // Error, Stop, Warning and Information share these enum values and get the same system
            // icons; None hides the picture box.
            switch (icon)
            {
                case MessageBoxIcon.Hand:
                    frm.pictureBoxImage.Image = SystemIcons.Error.ToBitmap();
                    break;
                case MessageBoxIcon.Question:
                    frm.pictureBoxImage.Image = SystemIcons.Question.ToBitmap();
                    break;
                case MessageBoxIcon.Exclamation:
                    frm.pictureBoxImage.Image = SystemIcons.Warning.ToBitmap();
                    break;
                case MessageBoxIcon.Asterisk:
                    frm.pictureBoxImage.Image = SystemIcons.Information.ToBitmap();
                    break;
                default:
                    frm.pictureBoxImage.Visible = false;
                    break;
            }

            // buttonOK returns Yes and buttonCancel returns No, and the red style marks the Yes
            // button.
            if (buttons == MessageBoxButtons.YesNo)
            {
                frm.buttonOK.Text = getLocalizedButtonOK();
                frm.buttonCancel.Text = getLocalizedButtonCancel();
                frm.buttonOK.DialogResult = DialogResult.Yes;
                frm.buttonCancel.DialogResult = DialogResult.No;
                if (useRedButton)
                    frm.buttonOK.Style = ButtonStyles.IxneNex;
                frm.buttonOK.TabIndex = 0;
            }
            else if (buttons == MessageBoxButtons.OKCancel)
            {
                frm.buttonOK.Text = getLocalizedButtonOK();
                frm.buttonCancel.Text = getLocalizedButtonCancel();
                frm.buttonCancel.DialogResult = DialogResult.No;
                frm.buttonOK.DialogResult = DialogResult.Yes;
                if (useRedButton)
                    frm.buttonOK.Style = ButtonStyles.IxneNex;
                frm.buttonOK.TabIndex = 0;
            }
            else if (buttons == MessageBoxButtons.OK)
            {
                frm.buttonOK.Text = "OK";
                // Hides buttonCancel and moves buttonOK into its rightmost spot; because buttonOK
                // is also the CancelButton, Esc closes the box with Yes.
                frm.buttonCancel.Visible = false;
                frm.buttonOK.DialogResult = DialogResult.Yes;
                frm.buttonOK.Location = frm.buttonCancel.Location;
                frm.CancelButton = frm.buttonOK;
                if (useRedButton)
                    frm.buttonOK.Style = ButtonStyles.IxneNex;
                frm.buttonOK.TabIndex = 0;
            }
            else if (buttons == MessageBoxButtons.YesNoCancel)
            {
                // Widens the form to 440 logical pixels and lays out the three buttons from right
                // to left, starting at buttonCancel's current Left. buttonOK and button3 each grow
                // to fit their caption plus padding, never shrink below their design width, and
                // keep the gap buttonOK had from buttonCancel.
                frm.Width = DPIUtils.GetSizeFromDpiInt(440);
                frm.button3.Text = buttonNames.Count() >= 1 ? buttonNames[0] : string.Empty;
                frm.button3.Visible = true;
                frm.buttonOK.Text = buttonNames.Count() >= 2 ? buttonNames[1] : string.Empty;
                frm.buttonCancel.Text = buttonNames.Count() >= 3 ? buttonNames[2] : string.Empty;

                int width = TextRenderer.MeasureText(frm.buttonOK.Text, frm.buttonOK.Font).Width + DPIUtils.GetSizeFromDpiInt(24); // Padding
                if (width < frm.buttonOK.Width) width = frm.buttonOK.Width;
                // Example at the design positions: buttonCancel.Left 264 and buttonOK.Right 260
                // give a space of 4. If the padding stays 24, a caption measuring 90 makes
                // buttonOK 114 wide, at Left 264 - 4 - 114 = 146.
                int space = frm.buttonCancel.Left - frm.buttonOK.Right;
                frm.buttonOK.Size = new Size(width, frm.buttonOK.Height);
                frm.buttonOK.Left = frm.buttonCancel.Left - space - frm.buttonOK.Width;

                int width2 = TextRenderer.MeasureText(frm.button3.Text, frm.button3.Font).Width + DPIUtils.GetSizeFromDpiInt(24); // Padding
                if (width2 < frm.button3.Width) width2 = frm.button3.Width;
                frm.button3.Size = new Size(width2, frm.button3.Height);
                frm.button3.Left = frm.buttonOK.Left - space - frm.button3.Width;

                // From left to right the results are Yes, No and Cancel, so buttonNames[0] labels
                // the Yes button.
                frm.button3.DialogResult = DialogResult.Yes;
                frm.buttonOK.DialogResult = DialogResult.No;
                frm.buttonCancel.DialogResult = DialogResult.Cancel;
                
                if (useRedButton)
                    frm.button3.Style = ButtonStyles.IxneNex;

                frm.button3.TabIndex = 0;
            }

            // A help link turns on the title bar help button and F1/F2 handling; without one,
            // neither handler is attached.
            if (string.IsNullOrEmpty(helpLink) == false)
            {
                frm.HelpLink = helpLink;
                // The help button can appear only because InitializeComponent turns off both
                // MaximizeBox and MinimizeBox, which Windows Forms requires for HelpButton.
                frm.HelpButton = true;
                frm.HelpButtonClicked += new CancelEventHandler(frm.onHelpButtonClicked);
                frm.KeyDown += new KeyEventHandler(frm.onKeyDown);
            }
        }

        /// <summary>
        /// Makes the n-th button from the left, as MessageBoxDefaultButton counts them, the one
        /// that Enter presses and that has the focus.
        /// </summary>
        protected void SetDefaultButton(MessageBoxButtons buttons, MessageBoxDefaultButton defaultButton)
        {
            // Lists the visible buttons from left to right for the chosen set; YesNo, OKCancel and
            // any other value share the two-button order.
            CustomButton[] order = buttons == MessageBoxButtons.YesNoCancel ? new[] { button3, buttonOK, buttonCancel }
                : buttons == MessageBoxButtons.OK ? new[] { buttonOK }
                : new[] { buttonOK, buttonCancel };
            // MessageBoxDefaultButton values are 0, 0x100 and 0x200, so a right shift by 8 gives
            // 0, 1 or 2; the index is clamped to the last button, so Button3 with OK picks
            // buttonOK.
            CustomButton button = order[Math.Min((int)defaultButton >> 8, order.Length - 1)];
            // AcceptButton makes Enter press the button, and ActiveControl gives it the focus.
            AcceptButton = button;
            ActiveControl = button;
        }

        /// <summary>
        /// Matches the full Show overload parameter for parameter, including the ref flag, so that
        /// overload can be bound to it.
        /// </summary>
        private delegate DialogResult ShowActionHandler(
                IWin32Window owner,
                string text,
                string caption,
                MessageBoxButtons buttons,
                MessageBoxIcon icon,
                bool useRedButton,
                string checkBoxName, ref bool checkedValue,
                string[] buttonNames,
                string helpLink,
                System.Exception exception,
                bool showTaskbar,
                CloseButtonVisibility closeButton);

        #endregion

        // If the call WILL show in task bar, execution will continue, so use ButtonOKClick event
        // instead of setting the result values.
        private void onButtonOKClick(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Attached only when a help link is set; KeyPreview lets it see keys first, and setting
        /// Handled keeps the focused control from also processing F1 or F2.
        /// </summary>
        private void onKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F1)
            {
                e.Handled = true;
                openHelp();
            }
            else if (e.KeyCode == Keys.F2)
            {
                e.Handled = true;
                showDetails();
            }
        }

        private void onHelpButtonClicked(object sender, CancelEventArgs e)
        {
            // Cancelling keeps the form out of its default help mode, so a click on the help
            // button just runs openHelp.
            e.Cancel = true;
            openHelp();
        }

        private void openHelp()
        {

        }

        private void showDetails()
        {
        }

        private static bool invokeRequired = true;
        /// <summary>
        /// Picks the caption from the current culture: an exact LCID match first, then the neutral
        /// parent culture, so regional variants share their language's caption; any other culture
        /// gets the final default.
        /// </summary>
        private static string getLocalizedButtonOK()
        {
            CultureInfo cultureInfo = CultureInfo.CurrentCulture;

            if (cultureInfo.LCID == 1043)
                return "OK";           // nl-NL, Dutch (Netherlands)

            if (cultureInfo.LCID == 1031                                    // de-DE, German (Germany)
                || (cultureInfo.Parent != null && cultureInfo.Parent.LCID == 7)) // de, German
                return "OK";

            if (cultureInfo.LCID == 1036                                    // fr-FR, French (France)
                || (cultureInfo.Parent != null && cultureInfo.Parent.LCID == 12)) // fr, French
                return "OK";

            return "OK";
        }

        /// <summary>
        /// Uses the same lookup order as getLocalizedButtonOK, falling back to the English caption.
        /// </summary>
        private static string getLocalizedButtonCancel()
        {
            CultureInfo cultureInfo = CultureInfo.CurrentCulture;

            if (cultureInfo.LCID == 1043)
                return "Annuleer";     // nl-NL, Dutch (Netherlands)

            if (cultureInfo.LCID == 1031                                    // de-DE, German (Germany)
                || (cultureInfo.Parent != null && cultureInfo.Parent.LCID == 7)) // de, German
                return "Cancel";

            if (cultureInfo.LCID == 1036                                    // fr-FR, French (France)
                || (cultureInfo.Parent != null && cultureInfo.Parent.LCID == 12)) // fr, French
                return "Annuler";

            return "Cancel";
        }
    }
}
