// Stand-in for WPF's PresentationFramework under Mono, which has none: the window, the control types of the flash
// dialog's named elements and the system brushes. Nothing is rendered: a window keeps whether it is shown and its owner.
using System.Windows.Media;

namespace System.Windows
{
    public class FrameworkElement : UIElement
    {
        public object DataContext { get; set; }
    }

    /// <summary>A top-level window. Not rendered, so nobody can answer it: <see cref="ShowDialog"/> shows it and returns.</summary>
    public class Window : Controls.ContentControl
    {
        internal IntPtr Owner { get; set; }

        public void Show() => IsVisible = true;

        public void Hide() => IsVisible = false;

        /// <summary>Shows the window; returns at once without a result, as nobody can close a window that is not drawn.</summary>
        public bool? ShowDialog()
        {
            Show();
            return null;
        }

        public void Close()
        {
            IsVisible = false;
            OnClosed(EventArgs.Empty);
        }

        protected virtual void OnClosed(EventArgs e)
        {
        }
    }

    /// <summary>The application; loads no XAML, as building the element tree is the renderer's work.</summary>
    public class Application
    {
        public static void LoadComponent(object component, Uri resourceLocator)
        {
        }
    }

    /// <summary>Brushes of the system colours, taken from the platform's colour scheme.</summary>
    public static class SystemColors
    {
        public static SolidColorBrush ControlTextBrush { get; } = Of(Drawing.SystemColors.ControlText);

        public static SolidColorBrush GrayTextBrush { get; } = Of(Drawing.SystemColors.GrayText);

        private static SolidColorBrush Of(Drawing.Color color) => new SolidColorBrush(Color.FromRgb(color.R, color.G, color.B));
    }
}

namespace System.Windows.Interop
{
    /// <summary>Gives a window's owner window handle.</summary>
    public sealed class WindowInteropHelper
    {
        private readonly Window window;

        public WindowInteropHelper(Window window) => this.window = window;

        public IntPtr Owner
        {
            get => window.Owner;
            set => window.Owner = value;
        }
    }
}

namespace System.Windows.Markup
{
    /// <summary>Wires the events of elements made from a style or template.</summary>
    public interface IStyleConnector
    {
        void Connect(int connectionId, object target);
    }
}

namespace System.Windows.Controls
{
    public class Control : FrameworkElement
    {
    }

    public class ContentControl : Control
    {
    }

    public class Grid : FrameworkElement
    {
    }

    public class Label : ContentControl
    {
    }

    public class TabItem : ContentControl
    {
    }

    public class CheckBox : Primitives.ButtonBase
    {
    }

    public class Button : Primitives.ButtonBase
    {
    }

    public class DataGrid : Control
    {
    }

    public class ProgressBar : Control
    {
    }
}

namespace System.Windows.Controls.Primitives
{
    public abstract class ButtonBase : ContentControl
    {
    }
}
