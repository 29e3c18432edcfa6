namespace IxneNex
{
    partial class AutoUpdateForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AutoUpdateForm));
            this.tabControl = new IxneNex.TablessControl();
            this.tabNewVersionAvailable = new System.Windows.Forms.TabPage();
            this.panNewVersionAvailable = new DevExpress.XtraEditors.PanelControl();
            this.panelTop = new DevExpress.XtraEditors.PanelControl();
            this.labelText = new DevExpress.XtraEditors.LabelControl();
            this.labelLearnMore = new DevExpress.XtraEditors.HyperlinkLabelControl();
            this.labelNote = new DevExpress.XtraEditors.HyperlinkLabelControl();
            this.labelTextLink = new DevExpress.XtraEditors.HyperlinkLabelControl();
            this.pictureBoxImage = new System.Windows.Forms.PictureBox();
            this.panelBottom = new DevExpress.XtraEditors.PanelControl();
            this.lineTop = new ObroVik.AddIns.Templates.CustomControls.LineControl();
            this.buttonLater = new DevExpress.XtraEditors.SimpleButton();
            this.buttonDownload = new DevExpress.XtraEditors.SimpleButton();
            this.buttonSkipThisVersion = new DevExpress.XtraEditors.SimpleButton();
            this.tabProgress = new System.Windows.Forms.TabPage();
            this.panProgress = new System.Windows.Forms.Panel();
            this.panelBottomProgress = new DevExpress.XtraEditors.PanelControl();
            this.lineTopProgress = new ObroVik.AddIns.Templates.CustomControls.LineControl();
            this.btnCancelDownload = new DevExpress.XtraEditors.SimpleButton();
            this.laProgress = new System.Windows.Forms.Label();
            this.progressBar = new IxneNex.Dialog.CustomControls.CustomProgressBar();
            this.tabComplete = new System.Windows.Forms.TabPage();
            this.panelCompleteText = new System.Windows.Forms.Panel();
            this.pictureBoxCloseExcel = new System.Windows.Forms.PictureBox();
            this.panelBottomComplete = new DevExpress.XtraEditors.PanelControl();
            this.checkEditOpenExcelAfterUpdating = new DevExpress.XtraEditors.CheckEdit();
            this.lineTopComplete = new ObroVik.AddIns.Templates.CustomControls.LineControl();
            this.btnOk = new DevExpress.XtraEditors.SimpleButton();
            this.laComplete = new System.Windows.Forms.Label();
            this.tabUpdateProcessComplete = new System.Windows.Forms.TabPage();
            this.pictureBoxUpdateProcessComplete = new System.Windows.Forms.PictureBox();
            this.laUpdateProcessComplete = new System.Windows.Forms.Label();
            this.panBottomUpdateProcessComplete = new DevExpress.XtraEditors.PanelControl();
            this.lineTopUpdateProcessComplete = new ObroVik.AddIns.Templates.CustomControls.LineControl();
            this.btnUpdateProcessCompleteOk = new DevExpress.XtraEditors.SimpleButton();
            this.tabNetFrameworkRequired = new System.Windows.Forms.TabPage();
            this.panNetFrameworkRequired = new System.Windows.Forms.Panel();
            this.labelNetFrameworkRequired = new DevExpress.XtraEditors.HyperlinkLabelControl();
            this.pictureBoxNetFrameworkRequired = new System.Windows.Forms.PictureBox();
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.lineControl1 = new ObroVik.AddIns.Templates.CustomControls.LineControl();
            this.buttonRetry = new DevExpress.XtraEditors.SimpleButton();
            this.tabPrerequisitesInstalled = new System.Windows.Forms.TabPage();
            this.panelBottomPrerequisites = new System.Windows.Forms.Panel();
            this.pictureBoxPrerequisites = new System.Windows.Forms.PictureBox();
            this.panelControl2 = new DevExpress.XtraEditors.PanelControl();
            this.lineTopPrerecqusites = new ObroVik.AddIns.Templates.CustomControls.LineControl();
            this.btnOkPrerequisites = new DevExpress.XtraEditors.SimpleButton();
            this.labelPrerequisites = new System.Windows.Forms.Label();
            this.notifyIcon = new System.Windows.Forms.NotifyIcon(this.components);
            this.cmsCancelWaiting = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.miCancelWaiting = new System.Windows.Forms.ToolStripMenuItem();
            this.timerCloseExcelMessage = new System.Windows.Forms.Timer(this.components);
            this.defaultLookAndFeel1 = new DevExpress.LookAndFeel.DefaultLookAndFeel(this.components);
            this.tabControl.SuspendLayout();
            this.tabNewVersionAvailable.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panNewVersionAvailable)).BeginInit();
            this.panNewVersionAvailable.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelTop)).BeginInit();
            this.panelTop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxImage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelBottom)).BeginInit();
            this.panelBottom.SuspendLayout();
            this.tabProgress.SuspendLayout();
            this.panProgress.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelBottomProgress)).BeginInit();
            this.panelBottomProgress.SuspendLayout();
            this.tabComplete.SuspendLayout();
            this.panelCompleteText.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxCloseExcel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelBottomComplete)).BeginInit();
            this.panelBottomComplete.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditOpenExcelAfterUpdating.Properties)).BeginInit();
            this.tabUpdateProcessComplete.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxUpdateProcessComplete)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panBottomUpdateProcessComplete)).BeginInit();
            this.panBottomUpdateProcessComplete.SuspendLayout();
            this.tabNetFrameworkRequired.SuspendLayout();
            this.panNetFrameworkRequired.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxNetFrameworkRequired)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            this.tabPrerequisitesInstalled.SuspendLayout();
            this.panelBottomPrerequisites.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxPrerequisites)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).BeginInit();
            this.panelControl2.SuspendLayout();
            this.cmsCancelWaiting.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl
            // 
            this.tabControl.Appearance = System.Windows.Forms.TabAppearance.FlatButtons;
            this.tabControl.Controls.Add(this.tabNewVersionAvailable);
            this.tabControl.Controls.Add(this.tabProgress);
            this.tabControl.Controls.Add(this.tabComplete);
            this.tabControl.Controls.Add(this.tabUpdateProcessComplete);
            this.tabControl.Controls.Add(this.tabNetFrameworkRequired);
            this.tabControl.Controls.Add(this.tabPrerequisitesInstalled);
            this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl.ItemSize = new System.Drawing.Size(0, 1);
            this.tabControl.Location = new System.Drawing.Point(0, 0);
            this.tabControl.Margin = new System.Windows.Forms.Padding(0);
            this.tabControl.Name = "tabControl";
            this.tabControl.Padding = new System.Drawing.Point(0, 0);
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new System.Drawing.Size(534, 193);
            this.tabControl.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
            this.tabControl.TabIndex = 3;
            // 
            // tabNewVersionAvailable
            // 
            this.tabNewVersionAvailable.Controls.Add(this.panNewVersionAvailable);
            this.tabNewVersionAvailable.Location = new System.Drawing.Point(4, 5);
            this.tabNewVersionAvailable.Margin = new System.Windows.Forms.Padding(0);
            this.tabNewVersionAvailable.Name = "tabNewVersionAvailable";
            this.tabNewVersionAvailable.Size = new System.Drawing.Size(526, 184);
            this.tabNewVersionAvailable.TabIndex = 2;
            this.tabNewVersionAvailable.Text = "tabPage1";
            this.tabNewVersionAvailable.UseVisualStyleBackColor = true;
            // 
            // panNewVersionAvailable
            // 
            this.panNewVersionAvailable.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.panNewVersionAvailable.Appearance.Options.UseBackColor = true;
            this.panNewVersionAvailable.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panNewVersionAvailable.Controls.Add(this.panelTop);
            this.panNewVersionAvailable.Controls.Add(this.panelBottom);
            this.panNewVersionAvailable.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panNewVersionAvailable.Location = new System.Drawing.Point(0, 0);
            this.panNewVersionAvailable.Margin = new System.Windows.Forms.Padding(0);
            this.panNewVersionAvailable.Name = "panNewVersionAvailable";
            this.panNewVersionAvailable.Size = new System.Drawing.Size(526, 184);
            this.panNewVersionAvailable.TabIndex = 0;
            // 
            // panelTop
            // 
            this.panelTop.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.panelTop.Appearance.Options.UseBackColor = true;
            this.panelTop.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelTop.Controls.Add(this.labelText);
            this.panelTop.Controls.Add(this.labelLearnMore);
            this.panelTop.Controls.Add(this.labelNote);
            this.panelTop.Controls.Add(this.labelTextLink);
            this.panelTop.Controls.Add(this.pictureBoxImage);
            this.panelTop.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelTop.Location = new System.Drawing.Point(0, 0);
            this.panelTop.LookAndFeel.SkinName = "Blue_buttons";
            this.panelTop.LookAndFeel.UseDefaultLookAndFeel = false;
            this.panelTop.LookAndFeel.UseWindowsXPTheme = true;
            this.panelTop.Margin = new System.Windows.Forms.Padding(0);
            this.panelTop.Name = "panelTop";
            this.panelTop.Size = new System.Drawing.Size(526, 136);
            this.panelTop.TabIndex = 3;
            // 
            // labelText
            // 
            this.labelText.Appearance.Font = new System.Drawing.Font("Segoe UI", 13F);
            this.labelText.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
            this.labelText.Location = new System.Drawing.Point(71, 25);
            this.labelText.Name = "labelText";
            this.labelText.Size = new System.Drawing.Size(452, 21);
            this.labelText.TabIndex = 16;
            this.labelText.Text = "A new major version of the add-in is available";
            // 
            // labelLearnMore
            // 
            this.labelLearnMore.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelLearnMore.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.labelLearnMore.Appearance.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.labelLearnMore.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.labelLearnMore.Appearance.TextOptions.Trimming = DevExpress.Utils.Trimming.Word;
            this.labelLearnMore.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.labelLearnMore.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.labelLearnMore.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelLearnMore.Cursor = System.Windows.Forms.Cursors.Hand;
            this.labelLearnMore.Location = new System.Drawing.Point(71, 46);
            this.labelLearnMore.Margin = new System.Windows.Forms.Padding(9, 0, 3, 0);
            this.labelLearnMore.Name = "labelLearnMore";
            this.labelLearnMore.Size = new System.Drawing.Size(452, 15);
            this.labelLearnMore.TabIndex = 15;
            this.labelLearnMore.Text = "A new major version of the add-in is available <href=https://www.vendor.example/downloads/excel-collection.php?r1=download-update&r2=xl-suite&r3=check-update>Learn more.</href>\r\n\r\n";
            this.labelLearnMore.HyperlinkClick += new DevExpress.Utils.HyperlinkClickEventHandler(this.labelTextLink_HyperlinkClick);
            // 
            // labelNote
            // 
            this.labelNote.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelNote.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.labelNote.Appearance.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.labelNote.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.labelNote.Appearance.TextOptions.Trimming = DevExpress.Utils.Trimming.Word;
            this.labelNote.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.labelNote.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.labelNote.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
            this.labelNote.Cursor = System.Windows.Forms.Cursors.Hand;
            this.labelNote.Location = new System.Drawing.Point(71, 58);
            this.labelNote.Margin = new System.Windows.Forms.Padding(9, 0, 3, 0);
            this.labelNote.Name = "labelNote";
            this.labelNote.Size = new System.Drawing.Size(450, 76);
            this.labelNote.TabIndex = 14;
            this.labelNote.Text = resources.GetString("labelNote.Text");
            this.labelNote.HyperlinkClick += new DevExpress.Utils.HyperlinkClickEventHandler(this.labelTextLink_HyperlinkClick);
            // 
            // labelTextLink
            // 
            this.labelTextLink.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelTextLink.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.labelTextLink.Appearance.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelTextLink.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.labelTextLink.Appearance.TextOptions.Trimming = DevExpress.Utils.Trimming.Word;
            this.labelTextLink.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.labelTextLink.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.labelTextLink.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelTextLink.Cursor = System.Windows.Forms.Cursors.Hand;
            this.labelTextLink.Location = new System.Drawing.Point(71, 25);
            this.labelTextLink.Margin = new System.Windows.Forms.Padding(9, 0, 3, 0);
            this.labelTextLink.Name = "labelTextLink";
            this.labelTextLink.Size = new System.Drawing.Size(452, 21);
            this.labelTextLink.TabIndex = 1;
            this.labelTextLink.Text = "A new major version of the add-in is available <href=https://www.vendor.example/downloads/excel-collection.php?r1=download-update&r2=xl-suite&r3=check-update>Learn more.</href>\r\n\r\n";
            this.labelTextLink.Visible = false;
            this.labelTextLink.HyperlinkClick += new DevExpress.Utils.HyperlinkClickEventHandler(this.labelTextLink_HyperlinkClick);
            // 
            // pictureBoxImage
            // 
            this.pictureBoxImage.Location = new System.Drawing.Point(21, 23);
            this.pictureBoxImage.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBoxImage.Name = "pictureBoxImage";
            this.pictureBoxImage.Size = new System.Drawing.Size(32, 32);
            this.pictureBoxImage.TabIndex = 0;
            this.pictureBoxImage.TabStop = false;
            // 
            // panelBottom
            // 
            this.panelBottom.Appearance.BackColor = System.Drawing.SystemColors.Control;
            this.panelBottom.Appearance.Options.UseBackColor = true;
            this.panelBottom.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelBottom.Controls.Add(this.lineTop);
            this.panelBottom.Controls.Add(this.buttonLater);
            this.panelBottom.Controls.Add(this.buttonDownload);
            this.panelBottom.Controls.Add(this.buttonSkipThisVersion);
            this.panelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelBottom.Location = new System.Drawing.Point(0, 136);
            this.panelBottom.LookAndFeel.UseDefaultLookAndFeel = false;
            this.panelBottom.LookAndFeel.UseWindowsXPTheme = true;
            this.panelBottom.Margin = new System.Windows.Forms.Padding(0);
            this.panelBottom.Name = "panelBottom";
            this.panelBottom.Size = new System.Drawing.Size(526, 48);
            this.panelBottom.TabIndex = 4;
            this.panelBottom.Paint += new System.Windows.Forms.PaintEventHandler(this.panelBottom_Paint);
            // 
            // lineTop
            // 
            this.lineTop.LineColor = System.Drawing.Color.FromArgb(221, 221, 221);
            this.lineTop.LineColor2 = System.Drawing.Color.FromArgb(221, 221, 221);
            this.lineTop.Location = new System.Drawing.Point(6, 1);
            this.lineTop.Name = "lineTop";
            this.lineTop.Size = new System.Drawing.Size(400, 1);
            this.lineTop.TabIndex = 4;
            this.lineTop.TabStop = false;
            // 
            // buttonLater
            // 
            this.buttonLater.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonLater.Appearance.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.buttonLater.Appearance.Options.UseFont = true;
            this.buttonLater.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonLater.Location = new System.Drawing.Point(399, 15);
            this.buttonLater.LookAndFeel.SkinName = "White_buttons";
            this.buttonLater.LookAndFeel.UseDefaultLookAndFeel = false;
            this.buttonLater.Name = "buttonLater";
            this.buttonLater.Size = new System.Drawing.Size(115, 24);
            this.buttonLater.TabIndex = 3;
            this.buttonLater.Text = "Later #";
            this.buttonLater.Click += new System.EventHandler(this.buttonLater_Click);
            // 
            // buttonDownload
            // 
            this.buttonDownload.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonDownload.Appearance.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.buttonDownload.Appearance.Options.UseFont = true;
            this.buttonDownload.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonDownload.Image = Images.icon_install_now;
            this.buttonDownload.ImageLocation = DevExpress.XtraEditors.ImageLocation.TopCenter;
            this.buttonDownload.ImageToTextAlignment = DevExpress.XtraEditors.ImageAlignToText.LeftCenter;
            this.buttonDownload.ImageToTextIndent = 8;
            this.buttonDownload.Location = new System.Drawing.Point(156, 15);
            this.buttonDownload.LookAndFeel.SkinName = "Blue_buttons";
            this.buttonDownload.LookAndFeel.UseDefaultLookAndFeel = false;
            this.buttonDownload.Name = "buttonDownload";
            this.buttonDownload.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.buttonDownload.Size = new System.Drawing.Size(110, 24);
            this.buttonDownload.TabIndex = 2;
            this.buttonDownload.Text = "Install now #";
            this.buttonDownload.Click += new System.EventHandler(this.buttonDownload_Click);
            // 
            // buttonSkipThisVersion
            // 
            this.buttonSkipThisVersion.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonSkipThisVersion.Location = new System.Drawing.Point(278, 15);
            this.buttonSkipThisVersion.LookAndFeel.SkinName = "White_buttons";
            this.buttonSkipThisVersion.LookAndFeel.UseDefaultLookAndFeel = false;
            this.buttonSkipThisVersion.Name = "buttonSkipThisVersion";
            this.buttonSkipThisVersion.Size = new System.Drawing.Size(115, 24);
            this.buttonSkipThisVersion.TabIndex = 1;
            this.buttonSkipThisVersion.Text = "Skip this version #";
            this.buttonSkipThisVersion.Click += new System.EventHandler(this.buttonSkipThisVersion_Click);
            // 
            // tabProgress
            // 
            this.tabProgress.BackColor = System.Drawing.SystemColors.Control;
            this.tabProgress.Controls.Add(this.panProgress);
            this.tabProgress.Location = new System.Drawing.Point(4, 5);
            this.tabProgress.Margin = new System.Windows.Forms.Padding(0);
            this.tabProgress.Name = "tabProgress";
            this.tabProgress.Size = new System.Drawing.Size(526, 184);
            this.tabProgress.TabIndex = 0;
            this.tabProgress.Text = "Progress";
            // 
            // panProgress
            // 
            this.panProgress.Controls.Add(this.panelBottomProgress);
            this.panProgress.Controls.Add(this.laProgress);
            this.panProgress.Controls.Add(this.progressBar);
            this.panProgress.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panProgress.Location = new System.Drawing.Point(0, 0);
            this.panProgress.Name = "panProgress";
            this.panProgress.Size = new System.Drawing.Size(526, 184);
            this.panProgress.TabIndex = 11;
            // 
            // panelBottomProgress
            // 
            this.panelBottomProgress.Appearance.BackColor = System.Drawing.SystemColors.Control;
            this.panelBottomProgress.Appearance.Options.UseBackColor = true;
            this.panelBottomProgress.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelBottomProgress.Controls.Add(this.lineTopProgress);
            this.panelBottomProgress.Controls.Add(this.btnCancelDownload);
            this.panelBottomProgress.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelBottomProgress.Location = new System.Drawing.Point(0, 136);
            this.panelBottomProgress.LookAndFeel.UseDefaultLookAndFeel = false;
            this.panelBottomProgress.LookAndFeel.UseWindowsXPTheme = true;
            this.panelBottomProgress.Margin = new System.Windows.Forms.Padding(0);
            this.panelBottomProgress.Name = "panelBottomProgress";
            this.panelBottomProgress.Size = new System.Drawing.Size(526, 48);
            this.panelBottomProgress.TabIndex = 14;
            // 
            // lineTopProgress
            // 
            this.lineTopProgress.LineColor = System.Drawing.Color.FromArgb(221, 221, 221);
            this.lineTopProgress.LineColor2 = System.Drawing.Color.FromArgb(221, 221, 221);
            this.lineTopProgress.Location = new System.Drawing.Point(6, 1);
            this.lineTopProgress.Name = "lineTopProgress";
            this.lineTopProgress.Size = new System.Drawing.Size(400, 1);
            this.lineTopProgress.TabIndex = 4;
            this.lineTopProgress.TabStop = false;
            // 
            // btnCancelDownload
            // 
            this.btnCancelDownload.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancelDownload.Appearance.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.btnCancelDownload.Appearance.Options.UseFont = true;
            this.btnCancelDownload.Location = new System.Drawing.Point(436, 15);
            this.btnCancelDownload.LookAndFeel.SkinName = "White_buttons";
            this.btnCancelDownload.LookAndFeel.UseDefaultLookAndFeel = false;
            this.btnCancelDownload.Name = "btnCancelDownload";
            this.btnCancelDownload.Size = new System.Drawing.Size(79, 24);
            this.btnCancelDownload.TabIndex = 1;
            this.btnCancelDownload.Text = "Cancel #";
            this.btnCancelDownload.Click += new System.EventHandler(this.btnCancelDownload_Click);
            // 
            // laProgress
            // 
            this.laProgress.AutoSize = true;
            this.laProgress.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.laProgress.Location = new System.Drawing.Point(27, 39);
            this.laProgress.Name = "laProgress";
            this.laProgress.Size = new System.Drawing.Size(99, 15);
            this.laProgress.TabIndex = 12;
            this.laProgress.Text = "14.16 of 28.41 MB";
            // 
            // progressBar
            // 
            this.progressBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.progressBar.BorderStyle = IxneNex.Dialog.CustomControls.ProgressBorderStyle.Default;
            this.progressBar.Location = new System.Drawing.Point(30, 59);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(463, 23);
            this.progressBar.TabIndex = 11;
            this.progressBar.Value = 50;
            // 
            // tabComplete
            // 
            this.tabComplete.BackColor = System.Drawing.SystemColors.Control;
            this.tabComplete.Controls.Add(this.panelCompleteText);
            this.tabComplete.Location = new System.Drawing.Point(4, 5);
            this.tabComplete.Margin = new System.Windows.Forms.Padding(0);
            this.tabComplete.Name = "tabComplete";
            this.tabComplete.Size = new System.Drawing.Size(526, 184);
            this.tabComplete.TabIndex = 1;
            this.tabComplete.Text = "Complete";
            // 
            // panelCompleteText
            // 
            this.panelCompleteText.BackColor = System.Drawing.SystemColors.Control;
            this.panelCompleteText.Controls.Add(this.pictureBoxCloseExcel);
            this.panelCompleteText.Controls.Add(this.panelBottomComplete);
            this.panelCompleteText.Controls.Add(this.laComplete);
            this.panelCompleteText.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelCompleteText.Location = new System.Drawing.Point(0, 0);
            this.panelCompleteText.Name = "panelCompleteText";
            this.panelCompleteText.Size = new System.Drawing.Size(526, 184);
            this.panelCompleteText.TabIndex = 5;
            // 
            // pictureBoxCloseExcel
            // 
            this.pictureBoxCloseExcel.Location = new System.Drawing.Point(21, 50);
            this.pictureBoxCloseExcel.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBoxCloseExcel.Name = "pictureBoxCloseExcel";
            this.pictureBoxCloseExcel.Size = new System.Drawing.Size(32, 32);
            this.pictureBoxCloseExcel.TabIndex = 10;
            this.pictureBoxCloseExcel.TabStop = false;
            // 
            // panelBottomComplete
            // 
            this.panelBottomComplete.Appearance.BackColor = System.Drawing.SystemColors.Control;
            this.panelBottomComplete.Appearance.Options.UseBackColor = true;
            this.panelBottomComplete.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelBottomComplete.Controls.Add(this.checkEditOpenExcelAfterUpdating);
            this.panelBottomComplete.Controls.Add(this.lineTopComplete);
            this.panelBottomComplete.Controls.Add(this.btnOk);
            this.panelBottomComplete.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelBottomComplete.Location = new System.Drawing.Point(0, 136);
            this.panelBottomComplete.LookAndFeel.UseDefaultLookAndFeel = false;
            this.panelBottomComplete.LookAndFeel.UseWindowsXPTheme = true;
            this.panelBottomComplete.Margin = new System.Windows.Forms.Padding(0);
            this.panelBottomComplete.Name = "panelBottomComplete";
            this.panelBottomComplete.Size = new System.Drawing.Size(526, 48);
            this.panelBottomComplete.TabIndex = 9;
            // 
            // checkEditOpenExcelAfterUpdating
            // 
            this.checkEditOpenExcelAfterUpdating.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.checkEditOpenExcelAfterUpdating.EditValue = true;
            this.checkEditOpenExcelAfterUpdating.Location = new System.Drawing.Point(20, 17);
            this.checkEditOpenExcelAfterUpdating.Name = "checkEditOpenExcelAfterUpdating";
            this.checkEditOpenExcelAfterUpdating.Properties.Appearance.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.checkEditOpenExcelAfterUpdating.Properties.Appearance.Options.UseFont = true;
            this.checkEditOpenExcelAfterUpdating.Properties.AutoWidth = true;
            this.checkEditOpenExcelAfterUpdating.Properties.Caption = "# Open Excel after updating";
            this.checkEditOpenExcelAfterUpdating.Properties.LookAndFeel.SkinName = "Blue_buttons";
            this.checkEditOpenExcelAfterUpdating.Size = new System.Drawing.Size(168, 19);
            this.checkEditOpenExcelAfterUpdating.TabIndex = 10;
            this.checkEditOpenExcelAfterUpdating.CheckedChanged += new System.EventHandler(this.checkEditOpenExcelAfterUpdating_CheckedChanged);
            // 
            // lineTopComplete
            // 
            this.lineTopComplete.LineColor = System.Drawing.Color.FromArgb(221, 221, 221);
            this.lineTopComplete.LineColor2 = System.Drawing.Color.FromArgb(221, 221, 221);
            this.lineTopComplete.Location = new System.Drawing.Point(6, 1);
            this.lineTopComplete.Name = "lineTopComplete";
            this.lineTopComplete.Size = new System.Drawing.Size(400, 1);
            this.lineTopComplete.TabIndex = 4;
            this.lineTopComplete.TabStop = false;
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOk.Appearance.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.btnOk.Appearance.Options.UseFont = true;
            this.btnOk.Location = new System.Drawing.Point(436, 15);
            this.btnOk.LookAndFeel.SkinName = "Blue_buttons";
            this.btnOk.LookAndFeel.UseDefaultLookAndFeel = false;
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(79, 24);
            this.btnOk.TabIndex = 2;
            this.btnOk.Text = "# OK";
            this.btnOk.Click += new System.EventHandler(this.btnComplete_Click);
            // 
            // laComplete
            // 
            this.laComplete.AutoSize = true;
            this.laComplete.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.laComplete.Location = new System.Drawing.Point(67, 59);
            this.laComplete.Name = "laComplete";
            this.laComplete.Size = new System.Drawing.Size(242, 15);
            this.laComplete.TabIndex = 6;
            this.laComplete.Text = "# Click OK and close Excel to run the update.";
            // 
            // tabUpdateProcessComplete
            // 
            this.tabUpdateProcessComplete.Controls.Add(this.pictureBoxUpdateProcessComplete);
            this.tabUpdateProcessComplete.Controls.Add(this.laUpdateProcessComplete);
            this.tabUpdateProcessComplete.Controls.Add(this.panBottomUpdateProcessComplete);
            this.tabUpdateProcessComplete.Location = new System.Drawing.Point(4, 5);
            this.tabUpdateProcessComplete.Name = "tabUpdateProcessComplete";
            this.tabUpdateProcessComplete.Size = new System.Drawing.Size(526, 184);
            this.tabUpdateProcessComplete.TabIndex = 3;
            this.tabUpdateProcessComplete.Text = "tabPage1";
            this.tabUpdateProcessComplete.UseVisualStyleBackColor = true;
            // 
            // pictureBoxUpdateProcessComplete
            // 
            this.pictureBoxUpdateProcessComplete.Location = new System.Drawing.Point(21, 50);
            this.pictureBoxUpdateProcessComplete.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBoxUpdateProcessComplete.Name = "pictureBoxUpdateProcessComplete";
            this.pictureBoxUpdateProcessComplete.Size = new System.Drawing.Size(32, 32);
            this.pictureBoxUpdateProcessComplete.TabIndex = 11;
            this.pictureBoxUpdateProcessComplete.TabStop = false;
            // 
            // laUpdateProcessComplete
            // 
            this.laUpdateProcessComplete.AutoSize = true;
            this.laUpdateProcessComplete.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.laUpdateProcessComplete.Location = new System.Drawing.Point(67, 59);
            this.laUpdateProcessComplete.Name = "laUpdateProcessComplete";
            this.laUpdateProcessComplete.Size = new System.Drawing.Size(115, 15);
            this.laUpdateProcessComplete.TabIndex = 6;
            this.laUpdateProcessComplete.Text = "Update complete ##";
            // 
            // panBottomUpdateProcessComplete
            // 
            this.panBottomUpdateProcessComplete.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.panBottomUpdateProcessComplete.Appearance.Options.UseBackColor = true;
            this.panBottomUpdateProcessComplete.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panBottomUpdateProcessComplete.Controls.Add(this.lineTopUpdateProcessComplete);
            this.panBottomUpdateProcessComplete.Controls.Add(this.btnUpdateProcessCompleteOk);
            this.panBottomUpdateProcessComplete.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panBottomUpdateProcessComplete.Location = new System.Drawing.Point(0, 136);
            this.panBottomUpdateProcessComplete.LookAndFeel.UseDefaultLookAndFeel = false;
            this.panBottomUpdateProcessComplete.LookAndFeel.UseWindowsXPTheme = true;
            this.panBottomUpdateProcessComplete.Margin = new System.Windows.Forms.Padding(0);
            this.panBottomUpdateProcessComplete.Name = "panBottomUpdateProcessComplete";
            this.panBottomUpdateProcessComplete.Size = new System.Drawing.Size(526, 48);
            this.panBottomUpdateProcessComplete.TabIndex = 5;
            // 
            // lineTopUpdateProcessComplete
            // 
            this.lineTopUpdateProcessComplete.LineColor = System.Drawing.Color.FromArgb(221, 221, 221);
            this.lineTopUpdateProcessComplete.LineColor2 = System.Drawing.Color.FromArgb(221, 221, 221);
            this.lineTopUpdateProcessComplete.Location = new System.Drawing.Point(6, 1);
            this.lineTopUpdateProcessComplete.Name = "lineTopUpdateProcessComplete";
            this.lineTopUpdateProcessComplete.Size = new System.Drawing.Size(400, 1);
            this.lineTopUpdateProcessComplete.TabIndex = 4;
            this.lineTopUpdateProcessComplete.TabStop = false;
            // 
            // btnUpdateProcessCompleteOk
            // 
            this.btnUpdateProcessCompleteOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnUpdateProcessCompleteOk.Appearance.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.btnUpdateProcessCompleteOk.Appearance.Options.UseFont = true;
            this.btnUpdateProcessCompleteOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnUpdateProcessCompleteOk.Location = new System.Drawing.Point(436, 15);
            this.btnUpdateProcessCompleteOk.LookAndFeel.SkinName = "Blue_buttons";
            this.btnUpdateProcessCompleteOk.LookAndFeel.UseDefaultLookAndFeel = false;
            this.btnUpdateProcessCompleteOk.Name = "btnUpdateProcessCompleteOk";
            this.btnUpdateProcessCompleteOk.Size = new System.Drawing.Size(79, 24);
            this.btnUpdateProcessCompleteOk.TabIndex = 2;
            this.btnUpdateProcessCompleteOk.Text = "OK ##";
            this.btnUpdateProcessCompleteOk.Click += new System.EventHandler(this.btnUpdateProcessCompleteOk_Click);
            // 
            // tabNetFrameworkRequired
            // 
            this.tabNetFrameworkRequired.Controls.Add(this.panNetFrameworkRequired);
            this.tabNetFrameworkRequired.Location = new System.Drawing.Point(4, 5);
            this.tabNetFrameworkRequired.Name = "tabNetFrameworkRequired";
            this.tabNetFrameworkRequired.Size = new System.Drawing.Size(526, 184);
            this.tabNetFrameworkRequired.TabIndex = 4;
            this.tabNetFrameworkRequired.Text = "tabNetFrameworkRequired";
            this.tabNetFrameworkRequired.UseVisualStyleBackColor = true;
            // 
            // panNetFrameworkRequired
            // 
            this.panNetFrameworkRequired.Controls.Add(this.labelNetFrameworkRequired);
            this.panNetFrameworkRequired.Controls.Add(this.pictureBoxNetFrameworkRequired);
            this.panNetFrameworkRequired.Controls.Add(this.panelControl1);
            this.panNetFrameworkRequired.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panNetFrameworkRequired.Location = new System.Drawing.Point(0, 0);
            this.panNetFrameworkRequired.Name = "panNetFrameworkRequired";
            this.panNetFrameworkRequired.Size = new System.Drawing.Size(526, 184);
            this.panNetFrameworkRequired.TabIndex = 12;
            // 
            // labelNetFrameworkRequired
            // 
            this.labelNetFrameworkRequired.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.labelNetFrameworkRequired.Appearance.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelNetFrameworkRequired.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.labelNetFrameworkRequired.Appearance.TextOptions.Trimming = DevExpress.Utils.Trimming.Word;
            this.labelNetFrameworkRequired.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.labelNetFrameworkRequired.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.labelNetFrameworkRequired.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelNetFrameworkRequired.Cursor = System.Windows.Forms.Cursors.Hand;
            this.labelNetFrameworkRequired.Location = new System.Drawing.Point(65, 49);
            this.labelNetFrameworkRequired.Margin = new System.Windows.Forms.Padding(9, 0, 3, 0);
            this.labelNetFrameworkRequired.Name = "labelNetFrameworkRequired";
            this.labelNetFrameworkRequired.Size = new System.Drawing.Size(447, 45);
            this.labelNetFrameworkRequired.TabIndex = 16;
            this.labelNetFrameworkRequired.Text = "To install the update you should install .NET Framework <br>please use <href=http://go.microsoft.com/fwlink/?linkid=182804>a link to download</href>.\r\nAfter install please click the Retry button.";
            this.labelNetFrameworkRequired.Visible = false;
            // 
            // pictureBoxNetFrameworkRequired
            // 
            this.pictureBoxNetFrameworkRequired.Location = new System.Drawing.Point(15, 47);
            this.pictureBoxNetFrameworkRequired.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBoxNetFrameworkRequired.Name = "pictureBoxNetFrameworkRequired";
            this.pictureBoxNetFrameworkRequired.Size = new System.Drawing.Size(32, 32);
            this.pictureBoxNetFrameworkRequired.TabIndex = 15;
            this.pictureBoxNetFrameworkRequired.TabStop = false;
            // 
            // panelControl1
            // 
            this.panelControl1.Appearance.BackColor = System.Drawing.SystemColors.Control;
            this.panelControl1.Appearance.Options.UseBackColor = true;
            this.panelControl1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControl1.Controls.Add(this.lineControl1);
            this.panelControl1.Controls.Add(this.buttonRetry);
            this.panelControl1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelControl1.Location = new System.Drawing.Point(0, 136);
            this.panelControl1.LookAndFeel.UseDefaultLookAndFeel = false;
            this.panelControl1.LookAndFeel.UseWindowsXPTheme = true;
            this.panelControl1.Margin = new System.Windows.Forms.Padding(0);
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Size = new System.Drawing.Size(526, 48);
            this.panelControl1.TabIndex = 14;
            // 
            // lineControl1
            // 
            this.lineControl1.LineColor = System.Drawing.Color.FromArgb(221, 221, 221);
            this.lineControl1.LineColor2 = System.Drawing.Color.FromArgb(221, 221, 221);
            this.lineControl1.Location = new System.Drawing.Point(6, 1);
            this.lineControl1.Name = "lineControl1";
            this.lineControl1.Size = new System.Drawing.Size(400, 1);
            this.lineControl1.TabIndex = 4;
            this.lineControl1.TabStop = false;
            // 
            // buttonRetry
            // 
            this.buttonRetry.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonRetry.Appearance.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.buttonRetry.Appearance.Options.UseFont = true;
            this.buttonRetry.Location = new System.Drawing.Point(436, 10);
            this.buttonRetry.LookAndFeel.SkinName = "White_buttons";
            this.buttonRetry.LookAndFeel.UseDefaultLookAndFeel = false;
            this.buttonRetry.Name = "buttonRetry";
            this.buttonRetry.Size = new System.Drawing.Size(79, 24);
            this.buttonRetry.TabIndex = 1;
            this.buttonRetry.Text = "Retry #";
            // 
            // tabPrerequisitesInstalled
            // 
            this.tabPrerequisitesInstalled.Controls.Add(this.panelBottomPrerequisites);
            this.tabPrerequisitesInstalled.Location = new System.Drawing.Point(4, 5);
            this.tabPrerequisitesInstalled.Name = "tabPrerequisitesInstalled";
            this.tabPrerequisitesInstalled.Size = new System.Drawing.Size(526, 184);
            this.tabPrerequisitesInstalled.TabIndex = 5;
            this.tabPrerequisitesInstalled.Text = "tabPage1";
            this.tabPrerequisitesInstalled.UseVisualStyleBackColor = true;
            // 
            // panelBottomPrerequisites
            // 
            this.panelBottomPrerequisites.Controls.Add(this.pictureBoxPrerequisites);
            this.panelBottomPrerequisites.Controls.Add(this.panelControl2);
            this.panelBottomPrerequisites.Controls.Add(this.labelPrerequisites);
            this.panelBottomPrerequisites.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelBottomPrerequisites.Location = new System.Drawing.Point(0, 0);
            this.panelBottomPrerequisites.Name = "panelBottomPrerequisites";
            this.panelBottomPrerequisites.Size = new System.Drawing.Size(526, 184);
            this.panelBottomPrerequisites.TabIndex = 12;
            // 
            // pictureBoxPrerequisites
            // 
            this.pictureBoxPrerequisites.Location = new System.Drawing.Point(21, 50);
            this.pictureBoxPrerequisites.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBoxPrerequisites.Name = "pictureBoxPrerequisites";
            this.pictureBoxPrerequisites.Size = new System.Drawing.Size(32, 32);
            this.pictureBoxPrerequisites.TabIndex = 15;
            this.pictureBoxPrerequisites.TabStop = false;
            // 
            // panelControl2
            // 
            this.panelControl2.Appearance.BackColor = System.Drawing.SystemColors.Control;
            this.panelControl2.Appearance.Options.UseBackColor = true;
            this.panelControl2.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControl2.Controls.Add(this.lineTopPrerecqusites);
            this.panelControl2.Controls.Add(this.btnOkPrerequisites);
            this.panelControl2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelControl2.Location = new System.Drawing.Point(0, 136);
            this.panelControl2.LookAndFeel.UseDefaultLookAndFeel = false;
            this.panelControl2.LookAndFeel.UseWindowsXPTheme = true;
            this.panelControl2.Margin = new System.Windows.Forms.Padding(0);
            this.panelControl2.Name = "panelControl2";
            this.panelControl2.Size = new System.Drawing.Size(526, 48);
            this.panelControl2.TabIndex = 14;
            // 
            // lineTopPrerecqusites
            // 
            this.lineTopPrerecqusites.LineColor = System.Drawing.Color.FromArgb(221, 221, 221);
            this.lineTopPrerecqusites.LineColor2 = System.Drawing.Color.FromArgb(221, 221, 221);
            this.lineTopPrerecqusites.Location = new System.Drawing.Point(6, 1);
            this.lineTopPrerecqusites.Name = "lineTopPrerecqusites";
            this.lineTopPrerecqusites.Size = new System.Drawing.Size(400, 1);
            this.lineTopPrerecqusites.TabIndex = 4;
            this.lineTopPrerecqusites.TabStop = false;
            // 
            // btnOkPrerequisites
            // 
            this.btnOkPrerequisites.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOkPrerequisites.Appearance.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.btnOkPrerequisites.Appearance.Options.UseFont = true;
            this.btnOkPrerequisites.Location = new System.Drawing.Point(436, 15);
            this.btnOkPrerequisites.LookAndFeel.SkinName = "White_buttons";
            this.btnOkPrerequisites.LookAndFeel.UseDefaultLookAndFeel = false;
            this.btnOkPrerequisites.Name = "btnOkPrerequisites";
            this.btnOkPrerequisites.Size = new System.Drawing.Size(79, 24);
            this.btnOkPrerequisites.TabIndex = 1;
            this.btnOkPrerequisites.Text = "OK #";
            this.btnOkPrerequisites.Click += new System.EventHandler(this.btnOkPrerequisites_Click);
            // 
            // labelPrerequisites
            // 
            this.labelPrerequisites.AutoSize = true;
            this.labelPrerequisites.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.labelPrerequisites.Location = new System.Drawing.Point(67, 59);
            this.labelPrerequisites.Name = "labelPrerequisites";
            this.labelPrerequisites.Size = new System.Drawing.Size(198, 15);
            this.labelPrerequisites.TabIndex = 12;
            this.labelPrerequisites.Text = "# Prerequisites installed. Please wait ";
            // 
            // notifyIcon
            // 
            this.notifyIcon.BalloonTipIcon = System.Windows.Forms.ToolTipIcon.Info;
            this.notifyIcon.Icon = ((System.Drawing.Icon)(resources.GetObject("notifyIcon.Icon")));
            this.notifyIcon.Text = "## Update will be installet after you close Excel";
            this.notifyIcon.BalloonTipClicked += new System.EventHandler(this.notifyIconCloseHost_BalloonTipClicked);
            this.notifyIcon.BalloonTipClosed += new System.EventHandler(this.notifyIcon_BalloonTipClosed);
            this.notifyIcon.BalloonTipShown += new System.EventHandler(this.notifyIcon_BalloonTipShown);
            this.notifyIcon.Click += new System.EventHandler(this.notifyIconCloseHost_Click);
            // 
            // cmsCancelWaiting
            // 
            this.cmsCancelWaiting.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miCancelWaiting});
            this.cmsCancelWaiting.Name = "cmsCancelWaiting";
            this.cmsCancelWaiting.Size = new System.Drawing.Size(111, 26);
            this.cmsCancelWaiting.Opening += new System.ComponentModel.CancelEventHandler(this.cmsCancelWaiting_Opening);
            // 
            // miCancelWaiting
            // 
            this.miCancelWaiting.Name = "miCancelWaiting";
            this.miCancelWaiting.Size = new System.Drawing.Size(110, 22);
            this.miCancelWaiting.Text = "Cancel";
            this.miCancelWaiting.Click += new System.EventHandler(this.miCancelWaiting_Click);
            // 
            // timerCloseExcelMessage
            // 
            this.timerCloseExcelMessage.Interval = 5000;
            this.timerCloseExcelMessage.Tick += new System.EventHandler(this.timerCloseExcel_Tick);
            // 
            // defaultLookAndFeel1
            // 
            this.defaultLookAndFeel1.LookAndFeel.SkinName = "Blue_buttons";
            // 
            // AutoUpdateForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(534, 193);
            this.Controls.Add(this.tabControl);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "AutoUpdateForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "AutoUpdateForm";
            this.Activated += new System.EventHandler(this.AutoUpdateForm_Activated);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.AutoUpdateForm_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.AutoUpdateForm_FormClosed);
            this.Load += new System.EventHandler(this.AutoUpdateForm_Load);
            this.tabControl.ResumeLayout(false);
            this.tabNewVersionAvailable.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panNewVersionAvailable)).EndInit();
            this.panNewVersionAvailable.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelTop)).EndInit();
            this.panelTop.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxImage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelBottom)).EndInit();
            this.panelBottom.ResumeLayout(false);
            this.tabProgress.ResumeLayout(false);
            this.panProgress.ResumeLayout(false);
            this.panProgress.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelBottomProgress)).EndInit();
            this.panelBottomProgress.ResumeLayout(false);
            this.tabComplete.ResumeLayout(false);
            this.panelCompleteText.ResumeLayout(false);
            this.panelCompleteText.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxCloseExcel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelBottomComplete)).EndInit();
            this.panelBottomComplete.ResumeLayout(false);
            this.panelBottomComplete.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditOpenExcelAfterUpdating.Properties)).EndInit();
            this.tabUpdateProcessComplete.ResumeLayout(false);
            this.tabUpdateProcessComplete.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxUpdateProcessComplete)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panBottomUpdateProcessComplete)).EndInit();
            this.panBottomUpdateProcessComplete.ResumeLayout(false);
            this.tabNetFrameworkRequired.ResumeLayout(false);
            this.panNetFrameworkRequired.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxNetFrameworkRequired)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            this.tabPrerequisitesInstalled.ResumeLayout(false);
            this.panelBottomPrerequisites.ResumeLayout(false);
            this.panelBottomPrerequisites.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxPrerequisites)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).EndInit();
            this.panelControl2.ResumeLayout(false);
            this.cmsCancelWaiting.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private IxneNex.TablessControl tabControl;
        private System.Windows.Forms.TabPage tabProgress;
        private System.Windows.Forms.TabPage tabComplete;
        private System.Windows.Forms.Panel panelCompleteText;
        private System.Windows.Forms.Label laComplete;
        private System.Windows.Forms.TabPage tabNewVersionAvailable;
        private DevExpress.XtraEditors.PanelControl panNewVersionAvailable;
        private DevExpress.XtraEditors.PanelControl panelTop;
        private DevExpress.XtraEditors.HyperlinkLabelControl labelTextLink;
        private System.Windows.Forms.PictureBox pictureBoxImage;
        private DevExpress.XtraEditors.PanelControl panelBottom;
        private DevExpress.XtraEditors.SimpleButton buttonLater;
        private DevExpress.XtraEditors.SimpleButton buttonDownload;
        private DevExpress.XtraEditors.SimpleButton buttonSkipThisVersion;
        private ObroVik.AddIns.Templates.CustomControls.LineControl lineTop;
        private System.Windows.Forms.Panel panProgress;
        private System.Windows.Forms.Label laProgress;
        private IxneNex.Dialog.CustomControls.CustomProgressBar progressBar;
        private System.Windows.Forms.NotifyIcon notifyIcon;
        public System.Windows.Forms.Timer timerCloseExcelMessage;
        private System.Windows.Forms.ContextMenuStrip cmsCancelWaiting;
        private System.Windows.Forms.ToolStripMenuItem miCancelWaiting;
        private System.Windows.Forms.TabPage tabUpdateProcessComplete;
        private System.Windows.Forms.Label laUpdateProcessComplete;
        private DevExpress.XtraEditors.PanelControl panBottomUpdateProcessComplete;
        private ObroVik.AddIns.Templates.CustomControls.LineControl lineTopUpdateProcessComplete;
        private DevExpress.XtraEditors.SimpleButton btnUpdateProcessCompleteOk;
        private DevExpress.XtraEditors.PanelControl panelBottomProgress;
        private ObroVik.AddIns.Templates.CustomControls.LineControl lineTopProgress;
        private DevExpress.XtraEditors.SimpleButton btnCancelDownload;
        private DevExpress.XtraEditors.PanelControl panelBottomComplete;
        private ObroVik.AddIns.Templates.CustomControls.LineControl lineTopComplete;
        private DevExpress.XtraEditors.SimpleButton btnOk;
        private DevExpress.XtraEditors.CheckEdit checkEditOpenExcelAfterUpdating;
        private DevExpress.LookAndFeel.DefaultLookAndFeel defaultLookAndFeel1;
        private System.Windows.Forms.TabPage tabNetFrameworkRequired;
        private System.Windows.Forms.Panel panNetFrameworkRequired;
        private DevExpress.XtraEditors.HyperlinkLabelControl labelNetFrameworkRequired;
        private System.Windows.Forms.PictureBox pictureBoxNetFrameworkRequired;
        private DevExpress.XtraEditors.PanelControl panelControl1;
        private ObroVik.AddIns.Templates.CustomControls.LineControl lineControl1;
        private DevExpress.XtraEditors.SimpleButton buttonRetry;
        private System.Windows.Forms.TabPage tabPrerequisitesInstalled;
        private System.Windows.Forms.Panel panelBottomPrerequisites;
        private DevExpress.XtraEditors.PanelControl panelControl2;
        private ObroVik.AddIns.Templates.CustomControls.LineControl lineTopPrerecqusites;
        private DevExpress.XtraEditors.SimpleButton btnOkPrerequisites;
        private System.Windows.Forms.Label labelPrerequisites;
        private System.Windows.Forms.PictureBox pictureBoxCloseExcel;
        private System.Windows.Forms.PictureBox pictureBoxUpdateProcessComplete;
        private System.Windows.Forms.PictureBox pictureBoxPrerequisites;
        private DevExpress.XtraEditors.HyperlinkLabelControl labelNote;
        private DevExpress.XtraEditors.HyperlinkLabelControl labelLearnMore;
        private DevExpress.XtraEditors.LabelControl labelText;
        private System.Windows.Forms.ContextMenu notifyIconContextMenu;
        private System.Windows.Forms.MenuItem menuItemExit;
    }
}
