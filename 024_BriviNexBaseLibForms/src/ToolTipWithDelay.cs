/*
 * Shows a tool tip on a control after a delay, using a WinForms timer as a one-shot. Show stores
 * the text, location and an item, hides any visible tip and restarts the timer. On tick, the
 * caller's predicate decides from the stored item whether the tip is still wanted. Hide cancels a
 * pending tip and hides the shown one.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Windows.Forms;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Forms
{
    internal class ToolTipWithDelay : IDisposable
    {
        /// <param name="test">
        /// Tests whether to show the tool tip after the delay.
        /// </param>
        public ToolTipWithDelay([NotNull] ToolTip toolTip, [NotNull] Control parent, [NotNull] Predicate<object> test)
        {
            _toolTip = toolTip;
            _parent = parent;
            _test = test;
            _timer.Tick += _timer_Tick;
        }

        public int InitialToolTipDelay { get; set; }

        /// <summary>
        /// Display time in milliseconds; zero or less keeps the tip up until it is hidden.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public int MaxToolTipDisplayTime { get; set; }

        [NotNull]
        private readonly Control _parent;
        [NotNull]
        private readonly ToolTip _toolTip;

        [CanBeNull, LocalizationRequired(true)]
        private string _text;
        [CanBeNull]
        private object _item;
        private Point _location = Point.Empty;

        [NotNull]
        private readonly Predicate<object> _test;

        [NotNull]
        private readonly Timer _timer = new Timer();

        private void _timer_Tick([NotNull] object sender, [NotNull] EventArgs e)
        {
            // Stopping first makes each Show produce at most one tick.
            _timer.Stop();
            if (_test(_item))
            {
                if (MaxToolTipDisplayTime > 0)
                {
                    _toolTip.Show(_text, _parent, _location, MaxToolTipDisplayTime);
                }
                else
                {
                    _toolTip.Show(_text, _parent, _location);
                }
            }
        }

        public void Show([CanBeNull, LocalizationRequired(true)] string text, Point location, [CanBeNull] object item)
        {
            _timer.Stop();
            _toolTip.Hide(_parent);
            _text = text;
            _location = location;
            _item = item;
            // Null text or a hidden parent schedules nothing, though the earlier tip was still
            // cancelled above. The interval must be at least 1, since the WinForms timer rejects
            // lower values.
            if (_text != null && _parent.Visible)
            {
                _timer.Interval = InitialToolTipDelay;
                _timer.Start();
            }
        }

        public void Hide()
        {
            _timer.Stop();
            _toolTip.Hide(_parent);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Only the timer is released; the ToolTip and parent belong to the caller.
                _timer.Dispose();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
