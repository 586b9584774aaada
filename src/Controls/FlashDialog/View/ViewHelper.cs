/*
 * Provides an attached boolean property that keeps a ScrollViewer scrolled to the bottom as its
 * content grows. Setting the property true hooks a ScrollChanged handler, and setting it false
 * unhooks it. On any other element the value is stored but has no effect.
 */
using System.Windows;
using System.Windows.Controls;

namespace torneTec.PlatformObjects.ECUDiagnostics2.Controls.FlashDialog.View
{
    public class ViewHelper : DependencyObject
    {
        public static readonly DependencyProperty AutoScrollToEndProperty = DependencyProperty.RegisterAttached(
            "AutoScrollToEnd",
            typeof(bool),
            typeof(ViewHelper),
            new PropertyMetadata(false, OnAutoScrollToEndChanged));

        public static bool GetAutoScrollViewer(DependencyObject obj)
        {
            return (bool)obj.GetValue(AutoScrollToEndProperty);
        }

        public static void SetAutoScrollViewer(DependencyObject obj, bool value)
        {
            obj.SetValue(AutoScrollToEndProperty, value);
        }

        /// <summary>
        /// Invoked when the <see cref="ScrollViewer.ScrollChanged"/> changes.
        /// It scrolls down to the end if the size is changed.
        /// </summary>
        /// <param name="sender">The scroll viewer.</param>
        /// <param name="e">The scroll args.</param>
        private static void OnAutoScrollToEnd(object sender, ScrollChangedEventArgs e)
        {
            // Changes that leave the content height unchanged are ignored. A user who scrolls up
            // while content is stable therefore stays where they are.
            if (e.ExtentHeightChange == 0)
            {
                return;
            }

            var scrollViewer = sender as ScrollViewer;
            // Example: content grows, ScrollableHeight becomes 120 and VerticalOffset is still
            // 100, so the view jumps to the end. If the offset already equals 120, nothing is
            // done.
            if (scrollViewer != null && scrollViewer.ScrollableHeight != e.VerticalOffset)
            {
                scrollViewer.ScrollToEnd();
            }
        }

        /// <summary>
        /// Event if <see cref="AutoScrollToEndProperty"/> was changed.
        /// </summary>
        /// <param name="d">The changed dependency object.</param>
        /// <param name="e">The args.</param>
        private static void OnAutoScrollToEndChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var scrollViewer = d as ScrollViewer;
            if (scrollViewer != null)
            {
                var newValue = (bool)e.NewValue;
                var oldValue = (bool)e.OldValue;
                // Acting only on a real change keeps the handler subscribed at most once per
                // viewer.
                if (newValue != oldValue)
                {
                    if (newValue)
                    {
                        scrollViewer.ScrollChanged += OnAutoScrollToEnd;
                    }
                    else
                    {
                        scrollViewer.ScrollChanged -= OnAutoScrollToEnd;
                    }
                }
            }
        }
    }
}
