/*
 * Adds custom item borders to a list view, and can hold back short-lived unselect events, by
 * listening to the control's window messages through a pre-listener and a post-listener. For
 * borders, a WM_PAINT opens a paint cycle. Custom-draw notifications inside that cycle make the
 * control also send post-paint stages. Items whose BorderColor is not empty are collected at item
 * post-paint and outlined once the outermost post-paint arrives. For selection, a key or mouse
 * press in a single-select list starts a suppression window. During it, unselect and
 * SelectedIndexChanged events are held. The post-listener of the same message then replays
 * whatever was held. Cleanup runs when the list view raises Disposed.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Windows.Forms;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Forms.Common
{
    /// <summary>
    /// Enhances a list view with custom item borders, and optionally with suppression of transient unselect events.
    /// </summary>
    [SuppressMessage("Microsoft.Usage", "CA2240:ImplementISerializableCorrectly")]
    internal class ListViewEnhancer
    {
        /// <summary>
        /// Notification message whose lParam is read as an NMHDR header and, for NM_CUSTOMDRAW
        /// codes, as an NMLVCUSTOMDRAW structure.
        /// </summary>
        private const int OCM_NOTIFY = 0x204E;

        [NotNull]
        private readonly ListView _listView;

        /// <summary>
        /// Whether to allow a workaround which adds a custom border color to a node.
        /// </summary>
        public bool BorderSupport { get; set; } = true;

        [CanBeNull]
        private WindowsMessagesListener _windowsMessagesListener;

        /// <summary>
        /// True only between the pre and post handling of a WM_PAINT; custom-draw notifications
        /// arriving outside that span are ignored.
        /// </summary>
        private bool _isInWmPaintEvent;
        /// <summary>
        /// Nesting depth of CDDS_PREPAINT stages inside one paint: raised in the pre-listener and
        /// lowered at CDDS_POSTPAINT in the post-listener, so 0 marks the outermost pass.
        /// </summary>
        private int _prePaintLevel;
        /// <summary>
        /// Set at every WM_PAINT and cleared once borders are drawn, so later custom-draw
        /// notifications in the same paint do no further work.
        /// </summary>
        private bool _shouldDoCustomDrawing;

        /// <summary>
        /// Items to outline at the final post-paint, compared by reference so each item object is
        /// held at most once whatever its equality rules.
        /// </summary>
        [NotNull]
        [ItemNotNull]
        private readonly HashSet<ListViewItem> _drawnItems =
            new HashSet<ListViewItem>(BaseLib.Collections.Generic.Internal.ReferenceEqualityComparer<ListViewItem>.Default);

        /// <summary>
        /// Borders are drawn only when this is true at the outermost post-paint: an item pre-paint
        /// was seen, or the list has no items.
        /// </summary>
        private bool _isAfterItemPaint;

        public ListViewEnhancer([NotNull] ListView listView)
        {
            _listView = listView;
            // Ties cleanup to the control's lifetime, so the message listener is released when the
            // list view goes away.
            _listView.Disposed += ListView_Disposed;
            _windowsMessagesListener = new WindowsMessagesListener(
                listView,
                WndProcPreListener,
                WndProcPostListener);
        }

        #region Obsolete functionality

        private bool _omitUnselectDuringSelectItemByMouseInItemSelectionChangedEvent;

        /// <summary>
        /// Whether to omit the <see cref="ItemSelectionChanged"/> event that indicate removal of selection
        /// during the selection process by mouse.
        /// </summary>
        public bool OmitUnselectDuringSelectItemByMouseInItemSelectionChangedEvent
        {
            get { return _omitUnselectDuringSelectItemByMouseInItemSelectionChangedEvent; }
            set
            {
                // Acting only on a real change keeps the two handlers from being attached twice or
                // detached when never attached.
                if (_omitUnselectDuringSelectItemByMouseInItemSelectionChangedEvent != value)
                {
                    _omitUnselectDuringSelectItemByMouseInItemSelectionChangedEvent = value;
                    if (_omitUnselectDuringSelectItemByMouseInItemSelectionChangedEvent)
                    {
                        _listView.ItemSelectionChanged += ListView_ItemSelectionChanged;
                        _listView.SelectedIndexChanged += ListView_SelectedIndexChanged;
                    }
                    else
                    {
                        _listView.ItemSelectionChanged -= ListView_ItemSelectionChanged;
                        _listView.SelectedIndexChanged -= ListView_SelectedIndexChanged;
                    }
                }
            }
        }

        private bool _omitItemSelectionChangedEvent;
        [CanBeNull]
        private ListViewItemSelectionChangedEventArgs _lastUnselectEvent;
        private bool _wasSelectedIndexChangedEvent;

        /// <summary>
        /// While suppression is active, the event is only recorded; the post-listener raises it
        /// after the originating message is processed.
        /// </summary>
        private void ListView_SelectedIndexChanged([NotNull] object sender, [NotNull] EventArgs e)
        {
            if (_omitItemSelectionChangedEvent)
            {
                _wasSelectedIndexChangedEvent = true;
            }
            else
            {
                _wasSelectedIndexChangedEvent = false;
                SelectedIndexChanged?.Invoke(sender, e);
            }
        }

        /// <summary>
        /// Example, single-select with item A selected and the user clicking item B: the mouse
        /// press starts suppression, the unselect of A is stored, then the select of B drops it,
        /// ends suppression and forwards only B. Clicking empty space gives no select, so the
        /// stored unselect of A is raised later by the post-listener.
        /// </summary>
        private void ListView_ItemSelectionChanged([NotNull] object sender, [NotNull] ListViewItemSelectionChangedEventArgs e)
        {
            if (_omitItemSelectionChangedEvent)
            {
                if (!e.IsSelected)
                {
                    // The next event is going to be the item selection, unless the user clicked into empty space in the list view.
                    _lastUnselectEvent = e;
                }
                else
                {
                    _lastUnselectEvent = null;
                    _omitItemSelectionChangedEvent = false;
                    ItemSelectionChanged?.Invoke(sender, e);
                }
            }
            else
            {
                ItemSelectionChanged?.Invoke(sender, e);
            }
        }

        /// <summary>
        /// For details, see <see cref="OmitUnselectDuringSelectItemByMouseInItemSelectionChangedEvent"/>.
        /// </summary>
        [field: NonSerialized]
        public event ListViewItemSelectionChangedEventHandler ItemSelectionChanged;

        /// <summary>
        /// For details, see <see cref="OmitUnselectDuringSelectItemByMouseInItemSelectionChangedEvent"/>.
        /// </summary>
        [field: NonSerialized]
        public event EventHandler SelectedIndexChanged;

        #endregion

        /// <summary>
        /// Releases the resources used by the object.
        /// </summary>
        protected virtual void Dispose()
        {
            // Workaround
            OmitUnselectDuringSelectItemByMouseInItemSelectionChangedEvent = false;

            // Setting the option to false above detaches the event handlers; the listener is then
            // disposed and nulled, so a second call does nothing more.
            if (_windowsMessagesListener != null)
            {
                _windowsMessagesListener.Dispose();
                _windowsMessagesListener = null;
            }
        }

        private void ListView_Disposed([NotNull] object sender, [NotNull] EventArgs e)
        {
            Dispose();
        }

        private bool WndProcPreListener(ref Message m, [CanBeNull] out object toPostListener)
        {
            if (BorderSupport)
            {
                switch (m.Msg)
                {
                    // Each WM_PAINT starts a fresh cycle: notifications are accepted again and the
                    // pre-paint nesting count restarts at 0.
                    case NativeMethods.WM_PAINT:
                        _isInWmPaintEvent = true;
                        _shouldDoCustomDrawing = true;
                        _prePaintLevel = 0;
                        break;

                    case OCM_NOTIFY:
                    {
                        // The header is read first to check the notification code before reading
                        // the larger list-view custom-draw structure.
                        object lParamObject = m.GetLParam(typeof(NativeMethods.NMHDR));
                        if (lParamObject is NativeMethods.NMHDR nmhdr)
                        {
                            if ((nmhdr.code == NativeMethods.NM_CUSTOMDRAW) && _isInWmPaintEvent && _shouldDoCustomDrawing)
                            {
                                object lParamObject2 = m.GetLParam(typeof(NativeMethods.NMLVCUSTOMDRAW));
                                if (lParamObject2 is NativeMethods.NMLVCUSTOMDRAW nmlvcustomdraw)
                                {
                                    switch (nmlvcustomdraw.nmcd.dwDrawStage)
                                    {
                                        case NativeMethods.CDDS_PREPAINT:
                                            // Only the outermost pre-paint discards items left
                                            // over from an earlier pass.
                                            if (_prePaintLevel == 0)
                                            {
                                                _drawnItems.Clear();
                                            }

                                            // With no items there is no item pre-paint stage, so
                                            // the flag is set here to let the final post-paint
                                            // still complete.
                                            _isAfterItemPaint = (_listView.Items.Count == 0);
                                            _prePaintLevel++;
                                            break;
                                        case NativeMethods.CDDS_ITEMPREPAINT:
                                            _isAfterItemPaint = true;
                                            break;
                                    }
                                }
                            }
                        }
                        break;
                    }
                }
            }

            toPostListener = null;

            if (OmitUnselectDuringSelectItemByMouseInItemSelectionChangedEvent)
            {
                if (!_listView.MultiSelect)
                {
                    switch (m.Msg)
                    {
                        // Keyboard and left-button presses are the inputs that start a suppression
                        // window.
                        case NativeMethods.WM_KEYDOWN:
                        case NativeMethods.WM_LBUTTONDOWN:
                        {
                            // Only the message that opens the window marks toPostListener, so a
                            // nested message cannot close a window it did not open.
                            if (!_omitItemSelectionChangedEvent)
                            {
                                _omitItemSelectionChangedEvent = true;
                                toPostListener = true;
                            }
                            break;
                        }
                    }
                }
            }

            return false;
        }

        private void WndProcPostListener(ref Message m, [CanBeNull] object toPostListener)
        {
            if (BorderSupport)
            {
                switch (m.Msg)
                {
                    case NativeMethods.WM_PAINT:
                        // Paint processing is over, so custom-draw notifications arriving from now
                        // on are skipped until the next WM_PAINT.
                        _isInWmPaintEvent = false;
                        break;

                    case OCM_NOTIFY:
                    {
                        object lParamObject = m.GetLParam(typeof(NativeMethods.NMHDR));
                        if (lParamObject is NativeMethods.NMHDR nmhdr)
                        {
                            if ((nmhdr.code == NativeMethods.NM_CUSTOMDRAW) && _isInWmPaintEvent && _shouldDoCustomDrawing)
                            {
                                object lParamObject2 = m.GetLParam(typeof(NativeMethods.NMLVCUSTOMDRAW));
                                if (lParamObject2 is NativeMethods.NMLVCUSTOMDRAW nmlvcustomdraw)
                                {
                                    switch (nmlvcustomdraw.nmcd.dwDrawStage)
                                    {
                                        case NativeMethods.CDDS_ITEMPREPAINT:
                                            // ORing into the result after base processing keeps
                                            // the flags the control already returned and adds a
                                            // request for the item post-paint stage.
                                            m.Result = (IntPtr)((int)m.Result | NativeMethods.CDRF_NOTIFYPOSTPAINT);
                                            return;

                                        case NativeMethods.CDDS_ITEMPOSTPAINT:
                                        {
                                            // dwItemSpec holds the item index; the range check
                                            // skips indexes outside the current Items collection.
                                            int index = ((IntPtr)nmlvcustomdraw.nmcd.dwItemSpec).ToInt32();
                                            if ((index >= 0) && (index < _listView.Items.Count))
                                            {
                                                if ((_listView.Items[index] is INodeProperties nodeProperties))
                                                {
                                                    // Only items that implement INodeProperties and have
                                                    // a non-empty border color are collected for
                                                    // outlining.
                                                    if (!nodeProperties.BorderColor.IsEmpty)
                                                    {
                                                        _drawnItems.Add(_listView.Items[index]);
                                                    }
                                                }
                                            }
                                            return;
                                        }
                                        case NativeMethods.CDDS_PREPAINT:
                                            // Clears the collection again and asks for the
                                            // control-level CDDS_POSTPAINT stage, where the
                                            // collected borders are drawn.
                                            _drawnItems.Clear();
                                            m.Result = (IntPtr)((int)m.Result | NativeMethods.CDRF_NOTIFYPOSTPAINT);
                                            return;

                                        case NativeMethods.CDDS_POSTPAINT:
                                            // Post-paint stages mirror pre-paint stages, so
                                            // reaching 0 means the outermost pass has finished and
                                            // every item stage has been seen.
                                            _prePaintLevel--;
                                            if (_prePaintLevel == 0 && _isAfterItemPaint)
                                            {
                                                // Cleared before drawing, so any custom draw
                                                // triggered later in this same WM_PAINT is ignored.
                                                _shouldDoCustomDrawing = false;

                                                // Draws straight onto the device context supplied
                                                // with the notification; the Graphics is disposed
                                                // once the borders are done.
                                                using (Graphics graphics = Graphics.FromHdc(nmlvcustomdraw.nmcd.hdc))
                                                {
                                                    foreach (ListViewItem item in _drawnItems)
                                                    {
                                                        if (item is INodeProperties nodeProperties)
                                                        {
                                                            var itemBounds = item.Bounds;
                                                            if (!itemBounds.IsEmpty)
                                                            {
                                                                if (!nodeProperties.BorderColor.IsEmpty)
                                                                {
                                                                    // Border
                                                                    using (var pen = new Pen(nodeProperties.BorderColor))
                                                                    {
                                                                        var borderRectangle =
                                                                            new Rectangle(itemBounds.Location, itemBounds.Size);
                                                                        // DrawRectangle covers one pixel more than Width and
                                                                        // Height. Bounds of 100×20 at (0,0) therefore become
                                                                        // 99×19, and the outline spans pixels 0–99 and 0–19,
                                                                        // inside the item.
                                                                        borderRectangle.Width--;
                                                                        borderRectangle.Height--;
                                                                        graphics.DrawRectangle(pen, borderRectangle);
                                                                    }

                                                                    // Focus rectangle
                                                                    if (_listView.Focused && item.Focused)
                                                                    {
                                                                        // The focus rectangle is drawn after the border so
                                                                        // it sits on top of it. A selected item uses the
                                                                        // highlight colors; otherwise the item's own colors
                                                                        // are used.
                                                                        if (item.Selected)
                                                                        {
                                                                            ControlPaint.DrawFocusRectangle(graphics, itemBounds,
                                                                                SystemColors.HighlightText,
                                                                                SystemColors.Highlight);
                                                                        }
                                                                        else
                                                                        {
                                                                            ControlPaint.DrawFocusRectangle(graphics, itemBounds,
                                                                                item.ForeColor, item.BackColor);
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                    // Empties the collection so the next paint cycle
                                                    // starts with no items.
                                                    _drawnItems.Clear();
                                                }
                                            }
                                            break;
                                    }
                                }
                            }
                        }
                        break;
                    }
                }
            }

            if (OmitUnselectDuringSelectItemByMouseInItemSelectionChangedEvent)
            {
                // Only the post-listener call for the message that opened the suppression window,
                // marked by boolean true, closes it.
                if (!_listView.MultiSelect && (toPostListener is bool boolToPost) && boolToPost)
                {
                    // The stored unselect is raised only if suppression is still on, meaning no
                    // select followed it, as when clicking empty space; otherwise the select
                    // already ended suppression and nothing is replayed.
                    var eventToRaise = _omitItemSelectionChangedEvent ? _lastUnselectEvent : null;
                    _omitItemSelectionChangedEvent = false;
                    _lastUnselectEvent = null;

                    if (eventToRaise != null)
                    {
                        ItemSelectionChanged?.Invoke(_listView, eventToRaise);
                    }

                    // Replays a SelectedIndexChanged that was recorded during suppression, and
                    // resets the flag so it is raised once.
                    if (_wasSelectedIndexChangedEvent)
                    {
                        _wasSelectedIndexChangedEvent = false;
                        SelectedIndexChanged?.Invoke(_listView, EventArgs.Empty);
                    }
                }
            }
        }

        [UsedImplicitly]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        private void ObjectInvariant()
        {
        }
    }
}
