// Plain stand-in for the Windows Phone UI layer (System.Windows): only the members that the SDK
// calls, no rendering.
using System.Collections.Generic;

namespace System.Windows
{
    public enum Visibility { Visible, Collapsed }

    public enum HorizontalAlignment { Left, Center, Right, Stretch }

    public enum VerticalAlignment { Top, Center, Bottom, Stretch }

    public class UIElement
    {
        public Visibility Visibility { get; set; }
    }

    /// <summary>
    /// The running app; the last one made is Current.
    /// </summary>
    public class Application
    {
        public Application()
        {
            Current = this;
        }

        public static Application Current { get; private set; }

        public UIElement RootVisual { get; set; }
    }
}

namespace System.Windows.Controls
{
    public class RowDefinition { }

    public class ColumnDefinition { }

    public class UserControl : UIElement
    {
        public UIElement Content { get; set; }
    }

    public class Grid : UIElement
    {
        public List<UIElement> Children { get; } = new List<UIElement>();
        public List<RowDefinition> RowDefinitions { get; } = new List<RowDefinition>();
        public List<ColumnDefinition> ColumnDefinitions { get; } = new List<ColumnDefinition>();
        public HorizontalAlignment HorizontalAlignment { get; set; }
        public VerticalAlignment VerticalAlignment { get; set; }
    }
}
