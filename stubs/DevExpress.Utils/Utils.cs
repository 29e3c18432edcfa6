// Stand-in for DevExpress.Utils: the appearance settings and hyperlink event types that DrareRix's
// controls use. Appearance keeps what is set on it and tells its control when it changes.
using System;
using System.Drawing;

namespace DevExpress.Utils
{
    public enum HorzAlignment
    {
        Default,
        Near,
        Center,
        Far
    }

    public enum VertAlignment
    {
        Default,
        Top,
        Center,
        Bottom
    }

    public enum Trimming
    {
        Default,
        None,
        Character,
        Word
    }

    public enum WordWrap
    {
        Default,
        Wrap,
        NoWrap
    }

    public class HyperlinkClickEventArgs : EventArgs
    {
        public string Link { get; set; }
    }

    public delegate void HyperlinkClickEventHandler(object sender, HyperlinkClickEventArgs e);

    public class AppearanceOptions
    {
        public bool UseBackColor { get; set; }

        public bool UseFont { get; set; }
    }

    public class TextOptions
    {
        public HorzAlignment HAlignment { get; set; }

        public VertAlignment VAlignment { get; set; }

        public Trimming Trimming { get; set; }

        public WordWrap WordWrap { get; set; }
    }

    public class AppearanceObject
    {
        private Color backColor = Color.Empty;
        private Font font;

        public AppearanceObject()
        {
            Options = new AppearanceOptions();
            TextOptions = new TextOptions();
        }

        public event EventHandler Changed;

        public AppearanceOptions Options { get; private set; }

        public TextOptions TextOptions { get; private set; }

        public Color BackColor
        {
            get { return backColor; }
            set
            {
                // Setting BackColor here leaves Options.UseBackColor as it was, unlike DevExpress,
                // which turns that option on when the colour is set; ApplyTo goes by the colour
                // alone.
                backColor = value;
                OnChanged();
            }
        }

        public Font Font
        {
            get { return font; }
            set
            {
                // Likewise Options.UseFont is left unchanged here, while DevExpress sets it when
                // Font is assigned.
                font = value;
                OnChanged();
            }
        }

        private void OnChanged()
        {
            if (Changed != null)
            {
                Changed(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Hands the set font and back colour on to the control that shows them.
        /// </summary>
        public void ApplyTo(System.Windows.Forms.Control control)
        {
            if (font != null)
            {
                control.Font = font;
            }
            if (backColor != Color.Empty)
            {
                control.BackColor = backColor;
            }
        }
    }
}

namespace DevExpress.LookAndFeel
{
    public class UserLookAndFeel
    {
        public string SkinName { get; set; }

        public bool UseDefaultLookAndFeel { get; set; }

        public bool UseWindowsXPTheme { get; set; }
    }

    public class DefaultLookAndFeel : System.ComponentModel.Component
    {
        public DefaultLookAndFeel()
        {
            LookAndFeel = new UserLookAndFeel();
        }

        public DefaultLookAndFeel(System.ComponentModel.IContainer container)
            : this()
        {
            container.Add(this);
        }

        public UserLookAndFeel LookAndFeel { get; private set; }
    }
}

namespace DevExpress.Skins
{
    public class SkinManager
    {
        private static readonly SkinManager defaultManager = new SkinManager();
        private readonly System.Collections.Generic.List<System.Reflection.Assembly> assemblies = new System.Collections.Generic.List<System.Reflection.Assembly>();

        public static SkinManager Default
        {
            get { return defaultManager; }
        }

        public System.Collections.Generic.IList<System.Reflection.Assembly> RegisteredAssemblies
        {
            get { return assemblies; }
        }

        /// <summary>
        /// Only records the assembly, unlike DevExpress, which also registers the skins that
        /// assembly contains.
        /// </summary>
        public void RegisterAssembly(System.Reflection.Assembly assembly)
        {
            if (!assemblies.Contains(assembly))
            {
                assemblies.Add(assembly);
            }
        }
    }
}
