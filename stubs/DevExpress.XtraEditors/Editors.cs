// Stand-in for DevExpress.XtraEditors: the panel, labels, hyperlink label, button and check box that
// DrareRix's window is built from, each a plain Windows Forms control doing its caller's work.
using System.ComponentModel;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;

namespace DevExpress.XtraEditors.Controls
{
    public enum BorderStyles
    {
        Default,
        NoBorder
    }
}

namespace DevExpress.XtraEditors
{
    public enum LabelAutoSizeMode
    {
        Default,
        None,
        Horizontal
    }

    public enum ImageLocation
    {
        Default,
        TopCenter
    }

    public enum ImageAlignToText
    {
        None,
        LeftCenter
    }

    public class PanelControl : Panel, ISupportInitialize
    {
        private DevExpress.XtraEditors.Controls.BorderStyles borderStyle;

        public PanelControl()
        {
            Appearance = new AppearanceObject();
            Appearance.Changed += (s, e) => Appearance.ApplyTo(this);
            LookAndFeel = new UserLookAndFeel();
        }

        public AppearanceObject Appearance { get; private set; }

        public UserLookAndFeel LookAndFeel { get; private set; }

        public new DevExpress.XtraEditors.Controls.BorderStyles BorderStyle
        {
            get { return borderStyle; }
            set
            {
                borderStyle = value;
                base.BorderStyle = value == DevExpress.XtraEditors.Controls.BorderStyles.NoBorder ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.FixedSingle;
            }
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    public class LabelControl : Label
    {
        private LabelAutoSizeMode autoSizeMode;

        public LabelControl()
        {
            Appearance = new AppearanceObject();
            Appearance.Changed += (s, e) => Appearance.ApplyTo(this);
        }

        public AppearanceObject Appearance { get; private set; }

        public LabelAutoSizeMode AutoSizeMode
        {
            get { return autoSizeMode; }
            set
            {
                autoSizeMode = value;
                AutoSize = value != LabelAutoSizeMode.None;
            }
        }
    }

    /// <summary>
    /// Shows text that holds &lt;href=URL&gt;caption&lt;/href&gt; (and &lt;br&gt;) as plain text with each
    /// caption a link, and raises HyperlinkClick with that link's URL.
    /// </summary>
    public class HyperlinkLabelControl : LinkLabel
    {
        private static readonly Regex Markup = new Regex(@"<href=([^>]*)>(.*?)</href>|<br>", RegexOptions.IgnoreCase | RegexOptions.Singleline);
        private LabelAutoSizeMode autoSizeMode;

        public HyperlinkLabelControl()
        {
            Appearance = new AppearanceObject();
            Appearance.Changed += (s, e) => Appearance.ApplyTo(this);
            LinkClicked += (s, e) =>
            {
                if (HyperlinkClick != null)
                {
                    HyperlinkClick(this, new HyperlinkClickEventArgs { Link = (string)e.Link.LinkData });
                }
            };
        }

        public event HyperlinkClickEventHandler HyperlinkClick;

        public AppearanceObject Appearance { get; private set; }

        public LabelAutoSizeMode AutoSizeMode
        {
            get { return autoSizeMode; }
            set
            {
                autoSizeMode = value;
                AutoSize = value != LabelAutoSizeMode.None;
            }
        }

        public override string Text
        {
            // Reading Text gives the plain text with the href and br tags taken out, unlike a
            // DevExpress label, whose Text returns the markup as it was set.
            get { return base.Text; }
            set
            {
                StringBuilder plain = new StringBuilder();
                int last = 0;
                System.Collections.Generic.List<LinkLabel.Link> links = new System.Collections.Generic.List<LinkLabel.Link>();
                string markup = value ?? string.Empty;
                foreach (Match match in Markup.Matches(markup))
                {
                    plain.Append(markup, last, match.Index - last);
                    if (match.Groups[1].Success)
                    {
                        links.Add(new LinkLabel.Link(plain.Length, match.Groups[2].Length, match.Groups[1].Value.Trim('"')));
                        plain.Append(match.Groups[2].Value);
                    }
                    else
                    {
                        plain.Append(System.Environment.NewLine);
                    }
                    last = match.Index + match.Length;
                }
                plain.Append(markup, last, markup.Length - last);

                base.Text = plain.ToString();
                Links.Clear();
                foreach (LinkLabel.Link link in links)
                {
                    Links.Add(link);
                }
            }
        }
    }

    public class SimpleButton : Button
    {
        private ImageAlignToText imageToTextAlignment;

        public SimpleButton()
        {
            Appearance = new AppearanceObject();
            Appearance.Changed += (s, e) => Appearance.ApplyTo(this);
            LookAndFeel = new UserLookAndFeel();
        }

        public AppearanceObject Appearance { get; private set; }

        public UserLookAndFeel LookAndFeel { get; private set; }

        /// <summary>
        /// ImageLocation and ImageToTextIndent are only stored here and do not place the image,
        /// unlike DevExpress, where they decide where the image goes and its gap from the text.
        /// </summary>
        public ImageLocation ImageLocation { get; set; }

        public int ImageToTextIndent { get; set; }

        public ImageAlignToText ImageToTextAlignment
        {
            get { return imageToTextAlignment; }
            set
            {
                imageToTextAlignment = value;
                TextImageRelation = value == ImageAlignToText.LeftCenter ? TextImageRelation.ImageBeforeText : TextImageRelation.Overlay;
            }
        }
    }
}

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemCheckEdit : ISupportInitialize
    {
        private readonly CheckEdit owner;

        public RepositoryItemCheckEdit(CheckEdit owner)
        {
            this.owner = owner;
            Appearance = new AppearanceObject();
            Appearance.Changed += (s, e) => Appearance.ApplyTo(owner);
            LookAndFeel = new UserLookAndFeel();
        }

        public AppearanceObject Appearance { get; private set; }

        public UserLookAndFeel LookAndFeel { get; private set; }

        public bool AutoWidth
        {
            get { return owner.AutoSize; }
            set { owner.AutoSize = value; }
        }

        public string Caption
        {
            get { return owner.Text; }
            set { owner.Text = value; }
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}

namespace DevExpress.XtraEditors
{
    /// <summary>
    /// A check box whose Checked and EditValue agree; CheckedChanged is raised by either.
    /// </summary>
    public class CheckEdit : CheckBox
    {
        public CheckEdit()
        {
            Properties = new Repository.RepositoryItemCheckEdit(this);
        }

        public Repository.RepositoryItemCheckEdit Properties { get; private set; }

        public object EditValue
        {
            get { return Checked; }
            set { Checked = System.Convert.ToBoolean(value); }
        }
    }
}
