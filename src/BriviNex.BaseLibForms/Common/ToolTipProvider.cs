/*
 * Implements IPopupProvider<string> on top of a ToolTip. SetPopup assigns a control's text after
 * ConvertRtfToText. ShowPopup displays text from a callback below the given area, either at once
 * or after InitialDelay through a one-shot timer, and HidePopup hides it. After the ToolTip is
 * disposed, every call does nothing and a pending show is cancelled.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using BriviNex.BaseLib.Forms.Extensions;

using JetBrains.Annotations;

namespace BriviNex.BaseLib.Forms.Common
{
    internal class ToolTipProvider : IPopupProvider<string>
    {
        private bool _isDisposed;

        [NotNull]
        private readonly ToolTip _toolTip;

        [CanBeNull]
        private Timer _timer;

        public ToolTipProvider([NotNull] ToolTip toolTip)
        {
            _toolTip = toolTip;
            toolTip.Disposed += ToolTip_Disposed;
        }

        #region IPopupProvider implementation

        public void HidePopup(IControlArea controlArea)
        {
            if (_isDisposed)
                return;

            _toolTip.Hide(controlArea.Parent);
        }

        public void SetPopup(Control control, string text)
        {
            if (_isDisposed)
                return;

            _toolTip.SetToolTip(control, text.ConvertRtfToText());
        }

        /// <summary>
        /// The pointer X is captured now in Parent's client coordinates, and Y is the bottom of
        /// controlArea.Area.Union. dataProvider runs only when the text is shown, so a delayed show
        /// uses the text current at that moment. A new call cancels a pending one, so only the last
        /// request shows, for AutoPopDelay ms.
        /// </summary>
        public void ShowPopup(IControlArea controlArea, Func<string>? dataProvider)
        {
            if (_isDisposed)
                return;

            StopTimer();
            Point mousePl2Sc = controlArea.Parent.PointToClient(Cursor.Position);
            if (_toolTip.InitialDelay <= 0)
            {
                _toolTip.Show((dataProvider?.Invoke()).ConvertRtfToText(), controlArea.Parent,
                    mousePl2Sc.X, controlArea.Area.Union.Bottom, _toolTip.AutoPopDelay);
            }
            else
            {
                _timer = new Timer();
                _timer.Tick += (_, _) =>
                {
                    StopTimer();
                    _toolTip.Show((dataProvider?.Invoke()).ConvertRtfToText(), controlArea.Parent,
                        mousePl2Sc.X, controlArea.Area.Union.Bottom, _toolTip.AutoPopDelay);
                };
                _timer.Interval = _toolTip.InitialDelay;
                _timer.Start();
            }
        }

        /// <summary>
        /// The field is cleared before Stop and Dispose, so both the tick handler's own StopTimer
        /// call and a later ShowPopup see no pending timer.
        /// </summary>
        private void StopTimer()
        {
            var timer = _timer;
            if (timer is not null)
            {
                _timer = null;
                timer.Stop();
                timer.Dispose();
            }
        }

        private void ToolTip_Disposed([NotNull] object sender, [NotNull] EventArgs e)
        {
            _isDisposed = true;
            StopTimer();
        }

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        #endregion
    }
}
