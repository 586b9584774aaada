using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace torneTec.PlatformObjects.ECUDiagnostics2.Controls.FlashDialog.View
{
    /// <summary>
    /// Control used to measure the elapsed time.
    /// </summary>
    public class TimeProgressControl : Label
    {
        /// <summary>
        /// Shown at construction and again each time timing restarts.
        /// </summary>
        private const string InitialContent = "00:00:00";

        /// <summary>
        /// The property Running.
        /// </summary>
        public static readonly DependencyProperty RunningProperty = DependencyProperty.Register(
            "Running",
            typeof(bool),
            typeof(TimeProgressControl),
            new PropertyMetadata(false, OnRunningChanged));

        private readonly DispatcherTimer timer;
        private DateTime startTime;

        /// <summary>
        /// Initializes a new instance of the <see cref="TimeProgressControl"/> class.
        /// </summary>
        public TimeProgressControl()
        {
            Content = InitialContent;
            // A 100 ms tick keeps the shown second within a tenth of a second of the real elapsed
            // time. Content still changes only about once per second (see timer_Tick).
            timer = new DispatcherTimer
            {
                Interval = new TimeSpan(0, 0, 0, 0, 100)
            };
            timer.Tick += this.timer_Tick;
        }

        /// <summary>
        /// Gets or sets whether the time measurement is running.
        /// </summary>
        public bool Running
        {
            get
            {
                return (bool)GetValue(RunningProperty);
            }

            set
            {
                SetValue(RunningProperty, value);
            }
        }

        /// <summary>
        /// Starts/Stops the timer depending on the value of <see cref="RunningProperty"/>.
        /// </summary>
        /// <param name="d">The dependency object whose value of <see cref="RunningProperty"/> is changed.</param>
        /// <param name="e">The args for the change.</param>
        private static void OnRunningChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            TimeProgressControl control = d as TimeProgressControl;
            if (control != null)
            {
                var oldValue = (bool)e.OldValue;
                var newValue = (bool)e.NewValue;
                // Acts only on a real change, so an already running timer is not restarted and its
                // start time is not reset.
                if (oldValue != newValue)
                {
                    if (newValue)
                    {
                        // Timer shall be enabled
                        control.StartTimer();
                    }
                    else
                    {
                        // Timer shall be disabled
                        control.StopTimer();
                    }
                }
            }
        }

        /// <summary>
        /// Start the timer.
        /// </summary>
        private void StartTimer()
        {
            // Starting resets both the display and the start time. StopTimer leaves the last shown
            // value in place.
            Content = InitialContent;
            this.startTime = DateTime.Now;
            timer.Start();
        }

        /// <summary>
        /// Stops the timer.
        /// </summary>
        private void StopTimer()
        {
            timer.Stop();
        }

        /// <summary>
        /// Called when timer has ticked.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Arguments.</param>
        private void timer_Tick(object sender, EventArgs e)
        {
            try
            {
                var result = this.startTime - DateTime.Now;
                // hh is only the hours component (0-23), so 25 hours elapsed show as 01:00:00.
                string toShow = result.ToString("hh\\:mm\\:ss");
                // Skips the assignment when the text is unchanged, so nine of every ten ticks
                // leave Content untouched.
                if (Convert.ToString(Content) != toShow)
                {
                    Content = toShow;
                }
            }
            catch (Exception)
            {
                // The timer is stopped before rethrowing, so a failing tick does not repeat every
                // 100 ms.
                this.timer.Stop();
                throw;
            }
        }
    }
}
