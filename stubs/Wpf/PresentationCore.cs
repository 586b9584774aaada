// Stand-in for WPF's PresentationCore under Mono, which has none: the element base, brushes and clipboard that the flash
// dialog and its model touch. Nothing is rendered; an element keeps its visibility, a brush its colour.
namespace System.Windows
{
    /// <summary>The system clipboard, through the one of Windows Forms (which Mono has).</summary>
    public static class Clipboard
    {
        public static void SetText(string text)
        {
            if (text.Length == 0)
            {
                Forms.Clipboard.Clear();
            }
            else
            {
                Forms.Clipboard.SetText(text);
            }
        }
    }

    /// <summary>An element; knows whether it is shown.</summary>
    public class UIElement : DependencyObject
    {
        public bool IsVisible { get; internal set; }
    }
}

namespace System.Windows.Media
{
    /// <summary>An sRGB colour.</summary>
    public struct Color
    {
        public byte A { get; private set; }

        public byte R { get; private set; }

        public byte G { get; private set; }

        public byte B { get; private set; }

        public static Color FromRgb(byte r, byte g, byte b) => new Color { A = 255, R = r, G = g, B = b };

        public override string ToString() => $"#{A:X2}{R:X2}{G:X2}{B:X2}";
    }

    public abstract class Brush
    {
    }

    /// <summary>A brush of one colour.</summary>
    public sealed class SolidColorBrush : Brush
    {
        public SolidColorBrush(Color color) => Color = color;

        public Color Color { get; }

        public override string ToString() => Color.ToString();
    }
}
