/*
 * Delays showing a WinForms tooltip. Show stores the text, location and item, then starts a timer,
 * and the tooltip appears when the timer ticks. At that point it appears only if the predicate
 * still accepts the stored item. Every Show or Hide call first stops any pending timer and hides
 * the current tooltip, so only the latest request can fire.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Forms.Common
{
    // ReSharper disable once FlagArgument
    internal class ToolTipWithDelay : IDisposable
    {
        public ToolTipWithDelay([NotNull] ToolTip toolTip, [NotNull] Control parent, [NotNull] Predicate<object> test)
        {
            _toolTip = toolTip;
            _parent = parent;
            _test = test;
            _timer.Tick += _timer_Tick;
        }

        public int InitialToolTipDelay { get; set; }

        public int MaxToolTipDisplayTime { get; set; }

        private void _timer_Tick([NotNull] object sender, [NotNull] EventArgs e)
        {
            // Stopping the timer makes each Show produce at most one tick, so the delay fires once
            // rather than repeating.
            _timer.Stop();
            // The predicate checks the item when the delay ends, not when Show is called; if it
            // now fails, the request is dropped without showing anything.
            if (_test(_item))
            {
                // A value of zero or less selects the overload without a duration.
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

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        public void Show([CanBeNull][LocalizationRequired(true)] string text, Point location, [CanBeNull] object item)
        {
            this._timer.Stop();
            this._toolTip.Hide(this._parent);

            this._text = text;
            this._location = location;
            this._item = item;

            // Null text or a hidden parent leaves the request cancelled after the hide above; the
            // delay is in timer milliseconds.
            if ((this._text != null) && this._parent.Visible)
            {
                this._timer.Interval = this.InitialToolTipDelay;
                this._timer.Start();
            }
        }

        public void Hide()
        {
            this._timer.Stop();
            this._toolTip.Hide(this._parent);
        }

        protected virtual void Dispose(bool disposing)
        {
            // Only the owned timer is disposed; the ToolTip and parent are supplied by the caller
            // and left alone.
            if (disposing)
            {
                this._timer.Dispose();
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        [NotNull]
        private readonly Control _parent;

        [NotNull]
        private readonly Timer _timer = new Timer();

        [NotNull]
        private readonly ToolTip _toolTip;

        [CanBeNull]
        [LocalizationRequired(true)]
        private string _text;

        [CanBeNull]
        private object _item;

        private Point _location = Point.Empty;

        [NotNull]
        private readonly Predicate<object> _test;
    }
}
