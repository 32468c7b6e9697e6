/*
 * Shows hover popups for plain controls, tree nodes, list view items and registered control areas,
 * and closes them after configurable delays. Hover events and the public ShowPopup route a target
 * object through ShowPopup(object, bool), which resolves its screen area and data, waits on a
 * shared show timer and then builds a PopupWindow around the content from CreateContent. Leave and
 * move events route through OnLeaveCurrentParentArea and CloseCurrentPopup, which close the
 * current popup at once, later or not at all depending on where the cursor is. All popups are
 * tracked in _popups with per-popup close timers, and ClosePopup, Popup_Closed and Popup_Disposed
 * all end in AfterClosePopup, which releases event subscriptions and disposes the window. The
 * owning controls of shown targets are hooked so that hiding or destroying them closes their
 * popups.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal;
using BriviNex.BaseLib.ComponentModel.DataAnnotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;

namespace BriviNex.BaseLib.Forms.Common
{
    /// <summary>
    /// A popup control class.
    /// </summary>
    /// <typeparam name="TData">Type of data.</typeparam>
    [ComVisible(false), Designable, DisplayName("Popup Base"), ToolboxItem(false)]
    public abstract class PopupBase<TData>: Component
    {
        #region Private Types

        /// <summary>
        /// Per-popup state kept in _popups, so that close timers, the target object and the content
        /// event subscriptions can be found and released when that popup closes.
        /// </summary>
        private class PopupInfo
        {
            public ContentOptions Options { get; set; }
            /// <summary>
            /// Pending auto-pop or close-delay timer for this popup; ScheduleClosePopup creates a
            /// new one and CancelClosingPopup disposes it and sets it back to null.
            /// </summary>
            [CanBeNull] public Timer CloseTimer { get; set; }
            /// <summary>
            /// The tree node, list view item, control area or control the popup was shown for;
            /// FindByParent and CloseAllControlPopups match popups through it.
            /// </summary>
            [CanBeNull] public object ParentObject { get; set; }
            /// <summary>
            /// These two flags record which content events were subscribed in ShowPopup, so
            /// AfterClosePopup detaches only those.
            /// </summary>
            public bool CloseClickHooked { get; set; }
            public bool PinClickHooked { get; set; }
        }

        #endregion

        #region Constants

        /// <summary>
        /// All delays go into WinForms Timer.Interval and are in milliseconds: initial 500, reshow
        /// 500 / 5 = 100, auto-pop 500 * 10 = 5000, and CLOSE_RATIO 0 serves as the declared
        /// default of CloseDelay.
        /// </summary>
        private const int DEFAULT_DELAY = 500;
        private const int RESHOW_RATIO = 5;
        private const int AUTOPOP_RATIO = 10;
        private const int CLOSE_RATIO = 0;

        #endregion

        #region Fields

        /// <summary>
        /// Target of the current, unpinned popup; set when a popup is built and cleared when it
        /// closes or is pinned, so a target equal to it is not shown again.
        /// </summary>
        [CanBeNull]
        private object _currentParent;

        /// <summary>
        /// One timer is created lazily and reused for every delayed show, so at most one show is
        /// pending at a time.
        /// </summary>
        [CanBeNull]
        private Timer _showTimer;

        /// <summary>
        /// Target waiting for the show timer; its owning control stays hooked while it waits.
        /// </summary>
        [CanBeNull]
        private object _showTimerParent;

        /// <summary>
        /// The popup that leave handling and auto-pop act on; pinned popups stay in _popups but are
        /// detached from this field.
        /// </summary>
        [CanBeNull]
        private PopupWindow _currentPopup;

        /// <summary>
        /// Screen area of the target the pointer last left; a new target touching it gets
        /// ReshowDelay instead of InitialDelay.
        /// </summary>
        [CanBeNull]
        private RectangleCollection _lastControlAreaBeforeClose;

        /// <summary>
        /// Left at 0 by default, which closes the popup as soon as the pointer leaves both the
        /// target and the popup.
        /// </summary>
        private int _closeDelay;

        private bool _isDisposed;

        /// <summary>
        /// Control-to-data map filled by SetPopupData; a missing key reads back as null.
        /// </summary>
        [NotNull, ItemCanBeNull]
        private readonly Hashtable _data = new Hashtable();

        /// <summary>
        /// Tree and list views whose individual nodes or items show popups; membership also marks
        /// that their events are subscribed.
        /// </summary>
        [NotNull, ItemNotNull]
        private readonly HashSet<Control> _showItemData = new HashSet<Control>(ReferenceEqualityComparer<Control>.Default);

        /// <summary>
        /// Every open popup, pinned or not, keyed by reference.
        /// </summary>
        [NotNull, ElementsNotNull]
        private readonly Dictionary<PopupWindow, PopupInfo> _popups = new Dictionary<PopupWindow, PopupInfo>(ReferenceEqualityComparer<PopupWindow>.Default);

        /// <summary>
        /// Controls whose VisibleChanged and HandleDestroyed events are subscribed; the set keeps a
        /// control from being subscribed twice.
        /// </summary>
        [NotNull, ItemNotNull]
        private readonly HashSet<Control> _hookedControls = new HashSet<Control>(ReferenceEqualityComparer<Control>.Default);

        private int _initialDelay = DEFAULT_DELAY;

        private int _reshowDelay = DEFAULT_DELAY / RESHOW_RATIO;

        private int _autoPopDelay = DEFAULT_DELAY * AUTOPOP_RATIO;

        /// <summary>
        /// Data providers registered through ShowPopup(IControlArea, Func&lt;TData&gt;); TryGetData
        /// calls the provider each time a popup for that area is about to show.
        /// </summary>
        [NotNull, ElementsNotNull]
        private readonly Dictionary<IControlArea, Func<TData>> _controlAreas = new Dictionary<IControlArea, Func<TData>>(ReferenceEqualityComparer<IControlArea>.Default);

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Constructor.
        /// </summary>
        protected PopupBase()
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="container">Container to which this instance should be added.</param>
        protected PopupBase([NotNull] IContainer container)
        {
            Always.RequiresNotNull(container, nameof(container));
            container.Add(this);
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Determines whether the specified data mean that no popup should be shown.
        /// </summary>
        /// <param name="data">Data to be examined.</param>
        /// <returns>True if no popup should be shown for the data.</returns>
        protected abstract bool IsClosing([CanBeNull] TData data);

        /// <summary>
        /// Returns the popup data for the specified tree node.
        /// </summary>
        /// <param name="node">Tree node on which the popup should show.</param>
        /// <returns>Data associated with the tree node.</returns>
        [CanBeNull]
        protected abstract TData GetData([NotNull] TreeNode node);

        /// <summary>
        /// Returns the popup data for the specified list view item.
        /// </summary>
        /// <param name="item">List view item on which the popup should show.</param>
        /// <returns>Data associated with the list view item.</returns>
        [CanBeNull]
        protected abstract TData GetData([NotNull] ListViewItem item);

        /// <summary>
        /// Creates the control that is displayed inside the popup.
        /// </summary>
        /// <param name="data">Data to be displayed.</param>
        /// <returns>The content control.</returns>
        [NotNull]
        protected abstract Control CreateContent([CanBeNull] TData data);

        #endregion

        #region Public Methods

        /// <summary>
        /// Sets the popup data to be associated with the specified control. If no data are
        /// specified, the association is removed.
        /// </summary>
        /// <param name="control">Control on which the popup should show.</param>
        /// <param name="data">Data associated with the control.</param>
        public void SetPopupData([NotNull] Control control, [CanBeNull] TData data)
        {
            Always.RequiresNotNull(control, nameof(control));

            // Data that IsClosing rejects stands for "no popup", so the control is unsubscribed
            // from hover and leave and its entry dropped.
            if (IsClosing(data))
            {
                // Remove hooking
                if (_data.ContainsKey(control))
                {
                    control.MouseHover -= Control_MouseHover;
                    control.MouseLeave -= Control_MouseLeave;
                    _data.Remove(control);
                }
            }
            else
            {
                // Hook the user control ...
                if (!_data.ContainsKey(control))
                {
                    // Subscribing only when the control is not yet in _data keeps repeated calls
                    // from adding duplicate handlers; later calls just replace the stored data.
                    control.MouseHover += Control_MouseHover;
                    control.MouseLeave += Control_MouseLeave;
                    control.Disposed += Control_Disposed;
                }

                // ... and set the data
                _data[control] = data;
            }
        }

        /// <summary>
        /// Returns the popup data associated with the specified control.
        /// </summary>
        /// <param name="control">Control on which the popup should show.</param>
        /// <returns>Data associated with the control.</returns>
        [CanBeNull]
        public TData GetPopupData([NotNull] Control control)
        {
            Always.RequiresNotNull(control, nameof(control));

            // Returns whatever SetPopupData stored, or the Hashtable's null for a control that has
            // none.
            return (TData) _data[control];
        }

        /// <summary>
        /// Turns per-node popups on or off for a tree view; membership in _showItemData keeps
        /// repeated calls with the same flag from subscribing twice.
        /// </summary>
        public void SetShowNodeData([NotNull] TreeView treeView, bool showNodeData)
        {
            Always.RequiresNotNull(treeView, nameof(treeView));

            if (showNodeData)
            {
                if (!_showItemData.Contains(treeView))
                {
                    treeView.NodeMouseHover += TreeView_NodeMouseHover;
                    treeView.MouseLeave += TreeView_MouseLeave;
                    treeView.MouseMove += TreeView_MouseMove;
                    // The native tooltip style is set on the current window handle, so a recreated
                    // handle has to get it again through TreeView_HandleCreated.
                    treeView.HandleCreated += TreeView_HandleCreated;
                    _showItemData.Add(treeView);
                    // Sets the TVS_NOTOOLTIPS style so the tree's own node tooltips do not show
                    // alongside the popup.
                    ShowDefaultToolTips(treeView, false);
                }
            }
            else
            {
                if (_showItemData.Contains(treeView))
                {
                    _showItemData.Remove(treeView);
                    treeView.NodeMouseHover -= TreeView_NodeMouseHover;
                    treeView.MouseLeave -= TreeView_MouseLeave;
                    treeView.MouseMove -= TreeView_MouseMove;
                    treeView.HandleCreated -= TreeView_HandleCreated;
                    // Clears TVS_NOTOOLTIPS again, bringing back the tree's native node tooltips.
                    ShowDefaultToolTips(treeView, true);
                }
            }
        }

        public bool GetShowNodeData([NotNull] TreeView treeView)
        {
            Always.RequiresNotNull(treeView, nameof(treeView));

            return _showItemData.Contains(treeView);
        }

        /// <summary>
        /// Same as the tree view overload but for list view items; list views get no tooltip style
        /// change.
        /// </summary>
        public void SetShowNodeData([NotNull] ListView listView, bool showNodeData)
        {
            Always.RequiresNotNull(listView, nameof(listView));

            if (showNodeData)
            {
                if (!_showItemData.Contains(listView))
                {
                    listView.ItemMouseHover += ListView_ItemMouseHover;
                    listView.MouseLeave += ListView_MouseLeave;
                    listView.MouseMove += ListView_MouseMove;
                    _showItemData.Add(listView);
                }
            }
            else
            {
                if (_showItemData.Contains(listView))
                {
                    _showItemData.Remove(listView);
                    listView.ItemMouseHover -= ListView_ItemMouseHover;
                    listView.MouseLeave -= ListView_MouseLeave;
                    listView.MouseMove -= ListView_MouseMove;
                }
            }
        }

        public bool GetShowNodeData([NotNull] ListView listView)
        {
            Always.RequiresNotNull(listView, nameof(listView));

            return _showItemData.Contains(listView);
        }

        /// <summary>
        /// Registers or replaces the area's data provider and then takes the normal delayed path,
        /// so InitialDelay or ReshowDelay still applies.
        /// </summary>
        public void ShowPopup([NotNull] IControlArea controlArea, [NotNull] Func<TData> dataProvider)
        {
            Always.RequiresNotNull(controlArea, nameof(controlArea));
            Always.RequiresNotNull(dataProvider, nameof(dataProvider));

            _controlAreas[controlArea] = dataProvider;
            ShowPopup(controlArea, false);
        }

        /// <summary>
        /// Handled like the pointer leaving the area, so the popup may stay open for CloseDelay or
        /// while the cursor is over it.
        /// </summary>
        public void HidePopup([NotNull] IControlArea controlArea)
        {
            Always.RequiresNotNull(controlArea, nameof(controlArea));

            OnLeaveCurrentParentArea(controlArea);
        }

        /// <summary>
        /// Determines the length of time the pointer must remain stationary within a object
        /// region before the PopupWindow appears.
        /// </summary>
        [DefaultValue(DEFAULT_DELAY), Description("Determines the length of time the pointer must remain stationary within a " +
                                                  "object region before the PopupWindow appears.")]
        [DisplayName("Initial Delay")]
        public int InitialDelay
        {
            get => _initialDelay;
            set
            {
                // Zero is allowed and shows the popup at once on hover, since ShowPopup schedules
                // only for delays above zero.
                if (value < 0)
                    throw new ArgumentOutOfRangeException(nameof(value)).SetErrorId("BriviNex.{73E296EA}");
                _initialDelay = value;
            }
        }

        /// <summary>
        /// Determines the length of time it takes for subsequent PopupWindow to appears as the
        /// pointer moves from one object region to another.
        /// </summary>
        [DefaultValue(DEFAULT_DELAY / RESHOW_RATIO), Description("Determines the length of time it takes for " +
                                                                 "subsequent PopupWindow to appears as the pointer " + "moves from one object region to " + "another.")]
        [DisplayName("Reshow Delay"), UnitOfMeasure("ms")]
        public int ReshowDelay
        {
            get => _reshowDelay;
            set
            {
                // Zero shows a neighbouring target's popup at once; see the delay choice in
                // ShowPopup.
                if (value < 0)
                    throw new ArgumentOutOfRangeException(nameof(value)).SetErrorId("BriviNex.{24CE862F}");
                _reshowDelay = value;
            }
        }

        /// <summary>
        /// Determines the length of time the PopupWindow remains visible if the pointer is
        /// stationary inside a object region.
        /// </summary>
        [DefaultValue(DEFAULT_DELAY * AUTOPOP_RATIO), Description("Determines the length of time the PopupWindow remains " +
                                                                  "visible if the pointer is stationary inside a object " +
                                                                  "region.")]
        [DisplayName("Auto Pop Delay")]
        public int AutoPopDelay
        {
            get => _autoPopDelay;
            set
            {
                // Zero turns off automatic closing; the popup then closes only on leave, close
                // click, or when its control hides.
                if (value < 0)
                    throw new ArgumentOutOfRangeException(nameof(value)).SetErrorId("BriviNex.{70E9F426}");
                _autoPopDelay = value;
            }
        }

        /// <summary>
        /// Determines the length of time the PopupWindow remains visible if the pointer leaves a
        /// object region.
        /// </summary>
        [DefaultValue(CLOSE_RATIO), Description("Determines the length of time the PopupWindow remains visible if the " +
                                                "pointer leaves a object region.")]
        [DisplayName("Close Delay")]
        public int CloseDelay
        {
            get => _closeDelay;
            set
            {
                // Zero closes on leave without waiting, unless the cursor is still over the target
                // or the popup.
                if (value < 0)
                    throw new ArgumentOutOfRangeException(nameof(value)).SetErrorId("BriviNex.{502C7AE6}");
                _closeDelay = value;
            }
        }

        /// <summary>
        /// Specifies the maximum size of the PopupWindow.
        /// </summary>
        [DefaultValue(typeof(Size), "0, 0"), Description("Specifies the maximum size of the PopupWindow.")]
        [DisplayName("Maximum Size")]
        public Size MaximumSize { get; set; }

        /// <summary>
        /// Specifies the minimum size of the PopupWindow.
        /// </summary>
        [DefaultValue(typeof(Size), "0, 0"),
         Description("Specifies the minimum size of the PopupWindow.")]
        [DisplayName("Minimum Size")]
        public Size MinimumSize { get; set; }

        /// <summary>
        /// Releases the resources used by the component.
        /// </summary>
        /// <param name="disposing">True to release both managed and unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            // The _isDisposed flag keeps a second Dispose call from repeating the teardown.
            if (!_isDisposed && disposing)
            {
                // The show timer is stopped and disposed first so that no pending tick can build a
                // new popup during teardown.
                StopShowTimer();
                if (_showTimer != null)
                {
                    _showTimer.Tick -= _showTimer_Tick;
                    _showTimer.Dispose();
                    _showTimer = null;
                }

                // Closing all popups also releases their content subscriptions and disposes each
                // window.
                CloseAllPopups();

                // ToArray takes a copy because SetShowNodeData removes the view from _showItemData
                // while this loop runs.
                foreach (var control in _showItemData.ToArray())
                {
                    var treeView = control as TreeView;
                    if (treeView != null)
                    {
                        SetShowNodeData(treeView, false);
                        continue;
                    }

                    var listView = control as ListView;
                    if (listView != null)
                    {
                        SetShowNodeData(listView, false);
                        continue;
                    }
                }

                _showItemData.Clear();

                // Copied for the same reason; UnhookControl removes from _hookedControls.
                foreach (var control in _hookedControls.ToArray())
                    UnhookControl(control);
                _hookedControls.Clear();
            }

            // Set even when disposing is false, so a later managed call skips the teardown.
            _isDisposed = true;
            base.Dispose(disposing);
        }

        #endregion

        /// <summary>
        /// Sets or clears the TVS_NOTOOLTIPS window style bit; GWL_STYLE is the Win32 index of the
        /// style value in GetWindowLong and SetWindowLong.
        /// </summary>
        private static void ShowDefaultToolTips([NotNull] TreeView treeView, bool show)
        {
            // Without a handle there is no style to change; for views handed to SetShowNodeData,
            // TreeView_HandleCreated applies the style once a handle exists.
            if (!treeView.IsHandleCreated)
                return;
            const int GWL_STYLE = -16;
            uint style = NativeMethods.GetWindowLong(treeView.Handle, GWL_STYLE);
            const uint TVS_NOTOOLTIPS = 0x00000080;
            if (show)
                style &= ~TVS_NOTOOLTIPS;
            else
                style |= TVS_NOTOOLTIPS;
            NativeMethods.SetWindowLong(treeView.Handle, GWL_STYLE, style);
        }

        /// <summary>
        /// Runs for every new handle of a view with node popups enabled and turns its native
        /// tooltips off again.
        /// </summary>
        private void TreeView_HandleCreated([NotNull] object sender, [NotNull] EventArgs e)
        {
            var treeView = sender as TreeView;
            if (treeView != null)
                ShowDefaultToolTips(treeView, false);
        }

        /// <summary>
        /// Detaches this handler, drops the control's data and cancels a show pending for it or for
        /// anything it owns.
        /// </summary>
        private void Control_Disposed([NotNull] object sender, [NotNull] EventArgs e)
        {
            var control = sender as Control;
            if (control != null)
            {
                control.Disposed -= Control_Disposed;
                Remove(control);
            }
        }

        private void Control_MouseLeave([NotNull] object sender, [NotNull] EventArgs e)
        {
            OnLeaveCurrentParentArea(sender);
        }

        private void Control_MouseHover([NotNull] object sender, [NotNull] EventArgs e)
        {
            ShowPopup(sender, false);
        }

        private void TreeView_MouseLeave([NotNull] object sender, [NotNull] EventArgs e)
        {
            OnLeaveCurrentParentArea(sender);
        }

        /// <summary>
        /// NodeMouseHover fires only when a node is hovered and MouseLeave only when the pointer
        /// leaves the whole view, so moving between nodes is caught here by testing the cursor
        /// against the current and pending targets' screen areas.
        /// </summary>
        private void TreeView_MouseMove([NotNull] object sender, [NotNull] MouseEventArgs e)
        {
            if (_currentParent != null)
                if (!GetScreenArea(_currentParent).Contains(Cursor.Position))
                    OnLeaveCurrentParentArea(_currentParent);

            // A pending show for a node the cursor has already left is cancelled here, before its
            // timer fires.
            if (_showTimerParent != null)
                if (!GetScreenArea(_showTimerParent).Contains(Cursor.Position))
                    OnLeaveCurrentParentArea(_showTimerParent);
        }

        private void TreeView_NodeMouseHover([NotNull] object sender, [NotNull] TreeNodeMouseHoverEventArgs e)
        {
            ShowPopup(e.Node, false);
        }

        private void ListView_MouseLeave([NotNull] object sender, [NotNull] EventArgs e)
        {
            OnLeaveCurrentParentArea(sender);
        }

        /// <summary>
        /// Same check as TreeView_MouseMove, covering movement between items inside a list view.
        /// </summary>
        private void ListView_MouseMove([NotNull] object sender, [NotNull] MouseEventArgs e)
        {
            if (_currentParent != null)
                if (!GetScreenArea(_currentParent).Contains(Cursor.Position))
                    OnLeaveCurrentParentArea(_currentParent);

            if (_showTimerParent != null)
                if (!GetScreenArea(_showTimerParent).Contains(Cursor.Position))
                    OnLeaveCurrentParentArea(_showTimerParent);
        }

        private void ListView_ItemMouseHover([NotNull] object sender, [NotNull] ListViewItemMouseHoverEventArgs e)
        {
            ShowPopup(e.Item, false);
        }

        /// <summary>
        /// Resolves data in a fixed order: tree node, list view item, control area, then control.
        /// Only a registered area with a provider or a control whose stored value is a TData counts
        /// as found; anything else yields default and false.
        /// </summary>
        private bool TryGetData([CanBeNull] object parent, [CanBeNull] out TData data)
        {
            {
                var node = parent as TreeNode;
                if (node != null)
                {
                    data = GetData(node);
                    return true;
                }
            }

            {
                var item = parent as ListViewItem;
                if (item != null)
                {
                    data = GetData(item);
                    return true;
                }
            }

            {
                // An object that is an IControlArea stops here even when it is also a Control, so
                // it never falls back to _data.
                var controlArea = parent as IControlArea;
                if (controlArea != null)
                {
                    Func<TData> dataProvider;
                    if (_controlAreas.TryGetValue(controlArea, out dataProvider))
                    {
                        if (dataProvider != null)
                        {
                            data = dataProvider();
                            return true;
                        }
                    }

                    // An area with no registered provider has no data.
                    data = default(TData);
                    return false;
                }
            }

            {
                var control = parent as Control;
                if (control != null)
                {
                    // A missing key and a stored null both fail the "is TData" test, so a control
                    // whose data is null shows nothing.
                    var obj = _data[control];
                    if (obj is TData)
                    {
                        var typedData = (TData) obj;
                        data = typedData;
                        return true;
                    }
                }
            }

            data = default(TData);
            return false;
        }

        /// <summary>
        /// Maps the object to its owning control and to rectangles in that control's client
        /// coordinates, then converts them with RectangleToScreen. A node with no tree view, an
        /// item with no list view, an empty area or an unknown type gives an empty collection, and
        /// ShowPopup treats an empty area as "do not show".
        /// </summary>
        [NotNull]
        private static RectangleCollection GetScreenArea([CanBeNull] object obj)
        {
            Control control;
            RectangleCollection controlArea;
            var node = obj as TreeNode;
            if (node != null)
            {
                control = node.TreeView;
                controlArea = new RectangleCollection(node.Bounds);
            }
            else
            {
                var item = obj as ListViewItem;
                if (item != null)
                {
                    control = item.ListView;
                    controlArea = new RectangleCollection(item.Bounds);
                }
                else
                {
                    var reflectedPopupSource = obj as IControlArea;
                    if (reflectedPopupSource != null)
                    {
                        control = reflectedPopupSource.Parent;
                        controlArea = reflectedPopupSource.Area;
                    }
                    else
                    {
                        var tempControl = obj as Control;
                        if (tempControl != null)
                        {
                            control = tempControl;
                            controlArea = new RectangleCollection(tempControl.ClientRectangle);
                        }
                        else
                        {
                            // An object of none of the four handled types has no area.
                            return new RectangleCollection();
                        }
                    }
                }
            }
            // Conversion needs the owning control; without it, or with an empty area, the result
            // is empty.
            return control == null ? new RectangleCollection() : (!controlArea.IsEmpty ? RectangleCollection.Convert(controlArea, control.RectangleToScreen) : new RectangleCollection());
        }

        [CanBeNull]
        private static Form GetParentForm([NotNull] object obj)
        {
            return GetControl(obj)?.TopLevelControl as Form;
        }

        /// <summary>
        /// Walks up from the object's control to its root and returns that root only if it is a
        /// PopupWindow, meaning the target sits inside a popup's content.
        /// </summary>
        [CanBeNull]
        private static PopupWindow GetParentPopupWindow([NotNull] object obj)
        {
            for (Control control = GetControl(obj); control != null; control = control.Parent)
                if (control.Parent == null)
                    return control as PopupWindow;
            return null;
        }

        /// <summary>
        /// Called when a control is disposed; any show pending for the control or for a node, item
        /// or area it owns is cancelled.
        /// </summary>
        private void Remove([NotNull] Control control)
        {
            if (_data.Contains(control))
                _data.Remove(control);
            StopShowTimer(control);
        }

        /// <summary>
        /// Cancels the pending show only when its target is this object or is owned by it; for
        /// example, leaving a tree view cancels a pending show for one of its nodes, while a
        /// pending show elsewhere keeps running.
        /// </summary>
        private void StopShowTimer([NotNull] object parent)
        {
            if (_showTimer == null)
                return;
            if (_showTimerParent == null)
                return;
            if (_showTimerParent != parent && GetControl(_showTimerParent) != parent)
                return;
            StopShowTimer();
        }

        /// <summary>
        /// Core show path, reached directly from hover events with immediately false and from the
        /// show timer with immediately true. The tick path checks area and data again, since both
        /// can change during the delay.
        /// </summary>
        private void ShowPopup([NotNull] object parent, bool immediately)
        {
            var screenArea = GetScreenArea(parent);
            TData data;
            // The out variable is read later only when this test fails, and by then TryGetData has
            // returned true and set it.
            if (screenArea.IsEmpty || !TryGetData(parent, out data) || IsClosing(data))
            {
                // An unshowable target cancels whatever show is pending and closes the current
                // popup at once if it belongs to this target.
                StopShowTimer();
                if (_currentParent == parent)
                    if (_currentPopup != null)
                    {
                        ClosePopup(_currentPopup);
                    }
                return;
            }

            // Hover fires again while the pointer rests on the same target; returning keeps the
            // open popup instead of rebuilding it.
            if (_currentParent == parent)
                return;

            // Determine the delay
            if (!immediately)
            {
                // With defaults, a first hover waits 500 ms; once the pointer has left a target, a
                // new target whose area meets the slightly inflated last area waits only 100 ms,
                // so moving along neighbouring nodes feels quicker.
                var delay = _lastControlAreaBeforeClose == null || _lastControlAreaBeforeClose.IsEmpty || !screenArea.IntersectsWith(RectangleCollection.Inflate(_lastControlAreaBeforeClose, 1, 1, 1, 1)) ? _initialDelay : _reshowDelay;
                // A positive delay defers the rest to the show timer, which calls back with
                // immediately set to true.
                if (delay > 0)
                {
                    ScheduleShowPopup(delay, parent);
                    return;
                }
            }

            // The old current popup closes without delay, except when the new target lies inside
            // it, which allows a popup inside another popup's content.
            if (_currentPopup != null)
                if (_currentPopup != GetParentPopupWindow(parent))
                    CloseCurrentPopup(true);

            // A popup already open for this target, such as a pinned one, is not duplicated.
            if (FindByParent(parent) != null)
                return;

            // Set before the window is built so the owning control's hook and the later leave
            // checks refer to this target.
            _currentParent = parent;
            var content = CreateContent(data);
            content.CreateControl();
            var popupInfo = new PopupInfo();

            // Determine options
            var options = ContentOptions.All;
            // Content that does not implement IAdjustableContent gets every option in
            // ContentOptions.All.
            var adjustableContent = content as IAdjustableContent;
            if (adjustableContent != null)
                options = adjustableContent.ContentOptions;
            popupInfo.Options = options;

            // Hook PinClick event, if applicable.
            if (options.HasFlag(ContentOptions.Pinable) || options.HasFlag(ContentOptions.Unpinable))
            {
                // The pin event is subscribed only when the options allow pinning or unpinning and
                // the content supports it; PinClickHooked records it for AfterClosePopup.
                var pinableContent = content as IPinableContent;
                if (pinableContent != null)
                {
                    pinableContent.PinnedChanged += PinableContent_PinnedChanged;
                    popupInfo.PinClickHooked = true;
                }
            }

            // Hook CloseClick event, if applicable.
            if (options.HasFlag(ContentOptions.Closable))
            {
                // CloseClickHooked tells AfterClosePopup to detach this handler when the popup
                // goes.
                var closableContent = content as IClosableContent;
                if (closableContent != null)
                {
                    closableContent.CloseClicked += ClosableContent_CloseClicked;
                    popupInfo.CloseClickHooked = true;
                }
            }

            // Create and show the popup
            _currentPopup = new PopupWindow(content, GetParentForm(parent));
            // Size limits are copied when the popup is built, so changing these properties later
            // does not affect popups already open.
            _currentPopup.MaximumSize = MaximumSize;
            _currentPopup.MinimumSize = MinimumSize;
            // ReSharper disable once UseObjectOrCollectionInitializer
            if (options.HasFlag(ContentOptions.Movable))
                _currentPopup.Movable = true;
            // Closed, Disposed and Activated let the popup report user closing, outside disposal
            // and activation back to this component.
            _currentPopup.Closed += Popup_Closed;
            _currentPopup.Resizable = options.HasFlag(ContentOptions.Resizable);
            _currentPopup.Disposed += Popup_Disposed;
            _currentPopup.Activated += Popup_Activated;
            popupInfo.ParentObject = parent;
            _popups.Add(_currentPopup, popupInfo);
            // Hooking the owning control means that hiding it or destroying its handle closes its
            // popups.
            HookObject(_currentParent);

            // The anchor rectangle passed to Show has no width and starts at the cursor's x and
            // the area's top, with the area's height; for a node with screen bounds
            // (100,200,80,16) and the cursor at (130,205) it is (130,200,0,16).
            var bounds = screenArea.Union;
            var location = Cursor.Position;
            location.Y = bounds.Top;
            // The second argument asks for focus only when the content allows it.
            _currentPopup.Show(new Rectangle(location, new Size(0, bounds.Height)), options.HasFlag(ContentOptions.Focusable));

            // A positive AutoPopDelay starts the auto-close timer straight after showing.
            if (_autoPopDelay > 0)
                ScheduleClosePopup(_currentPopup, _autoPopDelay);
        }

        /// <summary>
        /// Activating a popup restarts its close countdown from the full interval.
        /// </summary>
        private void Popup_Activated([NotNull] object sender, [NotNull] EventArgs e)
        {
            var popup = sender as PopupWindow;
            if (popup != null)
                RestartClosingPopup(popup);
        }

        /// <summary>
        /// Covers a popup disposed from outside without Close having gone through this class.
        /// </summary>
        private void Popup_Disposed([NotNull] object sender, [NotNull] EventArgs e)
        {
            var popup = sender as PopupWindow;
            if (popup != null)
                AfterClosePopup(popup);
        }

        [CanBeNull]
        private PopupWindow FindByContent([NotNull] Control content)
        {
            foreach (var popup in _popups.Keys)
                if (popup.Content == content)
                    return popup;

            return null;
        }

        /// <summary>
        /// The sender is the content control, so the popup is found through its content.
        /// </summary>
        private void ClosableContent_CloseClicked([NotNull] object sender, [NotNull] EventArgs e)
        {
            var content = sender as Control;
            if (content != null)
            {
                var popup = FindByContent(content);
                if (popup != null)
                    ClosePopup(popup);
            }
        }

        /// <summary>
        /// Reached when the popup closes itself; Closed is detached first and the close timer
        /// cancelled, then the same cleanup as ClosePopup runs.
        /// </summary>
        private void Popup_Closed([NotNull] object sender, [NotNull] EventArgs e)
        {
            var popup = sender as PopupWindow;
            if (popup == null)
                return;

            popup.Closed -= Popup_Closed;
            CancelClosingPopup(popup);
            AfterClosePopup(popup);
        }

        /// <summary>
        /// Replaces any pending show with one for this target after the given delay.
        /// </summary>
        private void ScheduleShowPopup(int delay, [NotNull] object parent)
        {
            if (_showTimer == null)
            {
                _showTimer = new Timer();
                _showTimer.Tick += _showTimer_Tick;
            }
            else
            {
                // Stopping here also unhooks the previous pending target's control.
                StopShowTimer();
            }

            // The target's control is hooked while the show is pending.
            _showTimerParent = parent;
            HookObject(_showTimerParent);
            _showTimer.Interval = delay;
            _showTimer.Start();
        }

        /// <summary>
        /// The target is read before StopShowTimer clears it; stopping makes each scheduled show
        /// fire only once.
        /// </summary>
        private void _showTimer_Tick([NotNull] object sender, [NotNull] EventArgs e)
        {
            var parent = _showTimerParent;
            StopShowTimer();
            if (parent != null)
                ShowPopup(parent, true);
        }

        /// <summary>
        /// Pinning detaches the popup from the current slot so leave and hover no longer close it
        /// and the next hover can open a new popup; unpinning restarts auto-close when AutoPopDelay
        /// is positive.
        /// </summary>
        private void PinableContent_PinnedChanged([NotNull] object sender, [NotNull] EventArgs e)
        {
            // Only a ContentControlHost sender is handled here, since its Pinned value is read
            // below.
            var content = sender as ContentControlHost;
            if (content != null)
            {
                var popup = FindByContent(content);
                if (popup != null)
                {
                    if (content.Pinned)
                    {
                        CancelClosingPopup(popup);
                        if (popup == _currentPopup)
                        {
                            // Clearing both fields leaves the pinned popup open and tracked in
                            // _popups.
                            _currentPopup = null;
                            _currentParent = null;
                        }
                    }
                    else if (_autoPopDelay > 0)
                    {
                        ScheduleClosePopup(popup, _autoPopDelay);
                    }
                }
            }
        }

        /// <summary>
        /// Runs when the pointer leaves an object or HidePopup is called; it acts when there is no
        /// current target, when the object is the current target, or when it is the control that
        /// owns it, such as leaving a tree view whose node has the popup.
        /// </summary>
        private void OnLeaveCurrentParentArea([NotNull] object parent)
        {
            if ((_currentParent == null || _currentParent == parent || GetControl(_currentParent) == parent))
            {
                // The area is saved before closing so the next show can choose ReshowDelay.
                if (_currentParent != null)
                    _lastControlAreaBeforeClose = _currentParent == null ? null : GetScreenArea(_currentParent);

                // Cancels a pending show only for this object or for what it owns.
                StopShowTimer(parent);
                CloseCurrentPopup(false);
            }
        }

        /// <summary>
        /// Closes the current popup, now or after CloseDelay; with immediately false it stays open
        /// while the cursor is inside the union of the target's area and the popup's bounds, so the
        /// pointer can move from the target onto the popup.
        /// </summary>
        private void CloseCurrentPopup(bool immediately)
        {
            if (_currentPopup == null)
                return;

            // Determine the delay
            if (!immediately)
            {
                // With no current target the area is empty and only the popup's own bounds are
                // tested.
                var parentScreenArea = GetScreenArea(_currentParent);
                var r = (_currentPopup == null) ? Rectangle.Empty : (parentScreenArea.IsEmpty ? _currentPopup.Bounds : Rectangle.Union(parentScreenArea.Union, _currentPopup.Bounds));
                // Minus one marks "cursor still inside, keep open"; zero falls through to an
                // immediate close.
                var delay = r.Contains(Cursor.Position) ? -1 : _closeDelay;
                if (delay > 0)
                {
                    ScheduleClosePopup(_currentPopup, delay);
                    return;
                }

                if (delay < 0)
                    return;
            }

            ClosePopup(_currentPopup);
        }

        /// <summary>
        /// Cancels any pending show whatever its target, unhooks that target's control and clears
        /// it.
        /// </summary>
        private void StopShowTimer()
        {
            if (_showTimerParent != null)
                UnhookObject(_showTimerParent);
            _showTimerParent = null;
            if (_showTimer != null)
                _showTimer.Stop();
        }

        /// <summary>
        /// A new close timer replaces any earlier one for this popup; a popup no longer tracked in
        /// _popups is closed at once.
        /// </summary>
        private void ScheduleClosePopup([NotNull] PopupWindow popup, int delay)
        {
            var popupInfoOrNull = CancelClosingPopup(popup);
            if (popupInfoOrNull != null)
            {
                // A new timer per schedule; it is disposed on tick or when cancelled.
                var closeTimer = new Timer {Interval = delay};
                popupInfoOrNull.CloseTimer = closeTimer;
                closeTimer.Tick += CloseTimer_Tick;
                closeTimer.Start();
            }
            else
            {
                ClosePopup(popup);
            }
        }

        /// <summary>
        /// The timer fires once: it is stopped and disposed first, then matched by reference to its
        /// popup, which is closed.
        /// </summary>
        private void CloseTimer_Tick([NotNull] object sender, [NotNull] EventArgs e)
        {
            var timer = sender as Timer;
            if (timer == null)
                return;

            // Cleanup timer
            timer.Stop();
            timer.Tick -= CloseTimer_Tick;
            timer.Dispose();

            // Search for associated popup
            PopupWindow popup = null;
            PopupInfo popupInfo = null;
            // Linear search by timer reference, since PopupInfo holds no link back to its popup.
            foreach (var pair in _popups)
            {
                if (pair.Value.CloseTimer == timer)
                {
                    popup = pair.Key;
                    popupInfo = pair.Value;
                    break;
                }
            }

            if (popupInfo != null)
                popupInfo.CloseTimer = null;

            if (popup != null)
                ClosePopup(popup);
        }

        /// <summary>
        /// Stops and disposes the popup's close timer if one is running, and returns its PopupInfo;
        /// null means the popup is not tracked. ScheduleClosePopup also uses it as a lookup.
        /// </summary>
        [CanBeNull]
        private PopupInfo CancelClosingPopup([NotNull] PopupWindow popup)
        {
            PopupInfo popupInfoOrNull;
            if (_popups.TryGetValue(popup, out popupInfoOrNull))
            {
                var timer = popupInfoOrNull.CloseTimer;
                if (timer != null)
                {
                    timer.Stop();
                    timer.Tick -= CloseTimer_Tick;
                    timer.Dispose();
                    popupInfoOrNull.CloseTimer = null;
                }

                return popupInfoOrNull;
            }

            return null;
        }

        /// <summary>
        /// Stop followed by Start makes the WinForms timer count the full interval again.
        /// </summary>
        private void RestartClosingPopup([NotNull] PopupWindow popup)
        {
            PopupInfo popupInfoOrNull;
            if (_popups.TryGetValue(popup, out popupInfoOrNull))
            {
                var timer = popupInfoOrNull.CloseTimer;
                if (timer != null)
                {
                    timer.Stop();
                    timer.Start();
                }
            }
        }

        /// <summary>
        /// Closed is detached before Close so Popup_Closed does not run the cleanup a second time;
        /// AfterClosePopup is then called directly.
        /// </summary>
        private void ClosePopup([NotNull] PopupWindow popup)
        {
            CancelClosingPopup(popup);
            popup.Closed -= Popup_Closed;
            popup.Close();
            AfterClosePopup(popup);
        }

        /// <summary>
        /// Shared cleanup for every close path. A second call for the same popup finds no PopupInfo
        /// and only reaches the disposal check.
        /// </summary>
        private void AfterClosePopup([NotNull] PopupWindow popup)
        {
            // The current slot is cleared so the next hover on this target can show again.
            if (popup == _currentPopup)
            {
                _currentPopup = null;
                _currentParent = null;
            }

            PopupInfo popupInfoOrNull;
            if (_popups.TryGetValue(popup, out popupInfoOrNull))
            {
                // Disposed is detached before the Dispose call below, so Popup_Disposed does not
                // run this method again.
                popup.Disposed -= Popup_Disposed;
                popup.Activated -= Popup_Activated;
                if (popupInfoOrNull.ParentObject != null)
                    UnhookControlIfLast(popupInfoOrNull.ParentObject);
                _popups.Remove(popup);

                // Unhook pin click event if needed
                if (popupInfoOrNull.PinClickHooked)
                {
                    // Detached only if ShowPopup attached it, as recorded in PinClickHooked.
                    var pinableContent = popup.Content as IPinableContent;
                    if (pinableContent != null)
                        pinableContent.PinnedChanged -= PinableContent_PinnedChanged;
                }

                // Unhook closed click event if needed
                if (popupInfoOrNull.CloseClickHooked)
                {
                    var closableContent = popup.Content as IClosableContent;
                    if (closableContent != null)
                        closableContent.CloseClicked -= ClosableContent_CloseClicked;
                }
            }

            if (popup != null)
            {
                // Skips disposal when the popup is already disposed or being disposed, as when
                // this runs from Popup_Disposed.
                if (!popup.IsDisposed && !popup.Disposing)
                    popup.Dispose();
            }
        }

        /// <summary>
        /// Returns the open popup, pinned or not, whose target is this exact object.
        /// </summary>
        [CanBeNull]
        private PopupWindow FindByParent([NotNull] object parent)
        {
            foreach (var pair in _popups)
            {
                if (ReferenceEquals(pair.Value.ParentObject, parent))
                    return pair.Key;
            }

            return null;
        }

        /// <summary>
        /// Hooks the control that owns the object, if it has one.
        /// </summary>
        private void HookObject([NotNull] object obj)
        {
            HookControl(GetControl(obj));
        }

        private void HookControl([CanBeNull] Control control)
        {
            if (control == null)
                return;

            // A control is hooked at most once however many targets it owns.
            if (_hookedControls.Contains(control))
                return;

            _hookedControls.Add(control);
            control.VisibleChanged += Control_VisibleChanged;
            control.HandleDestroyed += Control_HandleDestroyed;
        }

        private void UnhookObject([NotNull] object obj)
        {
            Control control = GetControl(obj);
            if (control != null)
                UnhookControl(control);
        }

        private void UnhookControl([NotNull] Control control)
        {
            if (!_hookedControls.Contains(control))
                return;

            _hookedControls.Remove(control);
            control.VisibleChanged -= Control_VisibleChanged;
            control.HandleDestroyed -= Control_HandleDestroyed;
        }

        /// <summary>
        /// Owning control of a node, item, area or control; null for any other type or when the
        /// node or item is detached.
        /// </summary>
        [CanBeNull]
        private static Control GetControl([NotNull] object obj)
        {
            var node = obj as TreeNode;
            if (node != null)
                return node.TreeView;

            var item = obj as ListViewItem;
            if (item != null)
                return item.ListView;

            var controlArea = obj as IControlArea;
            if (controlArea != null)
                return controlArea.Parent;

            return obj as Control;
        }

        /// <summary>
        /// Leaves the hook in place when any tracked popup's target belongs to the same control.
        /// </summary>
        private void UnhookControlIfLast([NotNull] object obj)
        {
            var control = GetControl(obj);
            if (control == null)
                return;

            foreach (var popupOptions in _popups.Values)
            {
                var otherObject = popupOptions.ParentObject;
                if (otherObject != null && GetControl(otherObject) == control)
                    return;
            }

            UnhookControl(control);
        }

        private void Control_HandleDestroyed([NotNull] object sender, [NotNull] EventArgs e)
        {
            var control = sender as Control;
            if (control != null)
                OnControlDestroyed(control);
        }

        /// <summary>
        /// Hiding a control is handled the same way as destroying its handle.
        /// </summary>
        private void Control_VisibleChanged([NotNull] object sender, [NotNull] EventArgs e)
        {
            var control = sender as Control;
            if (control != null)
                if (!control.Visible)
                    OnControlDestroyed(control);
        }

        /// <summary>
        /// Unhooks the control and closes every popup whose target it owns, pinned ones included.
        /// </summary>
        private void OnControlDestroyed([NotNull] Control control)
        {
            UnhookControl(control);
            CloseAllControlPopups(control);
        }

        /// <summary>
        /// Popups are collected first and closed afterwards, since ClosePopup removes entries from
        /// _popups and would break enumeration.
        /// </summary>
        private void CloseAllControlPopups([NotNull] Control control)
        {
            var popupsToClose = new List<PopupWindow>();
            foreach (var pair in _popups)
            {
                var parent = pair.Value.ParentObject;
                var node = parent as TreeNode;
                if (node != null)
                {
                    if (ReferenceEquals(node.TreeView, control))
                    {
                        popupsToClose.Add(pair.Key);
                        continue;
                    }
                }

                // The list view test runs only when the target is not a tree node.
                var item = node == null ? parent as ListViewItem : null;
                if (item != null)
                {
                    if (ReferenceEquals(item.ListView, control))
                    {
                        popupsToClose.Add(pair.Key);
                        continue;
                    }
                }

                var controlArea = parent as IControlArea;
                if (controlArea != null)
                {
                    if (ReferenceEquals(controlArea.Parent, control))
                    {
                        popupsToClose.Add(pair.Key);
                        continue;
                    }
                }

                if (ReferenceEquals(parent, control))
                    popupsToClose.Add(pair.Key);
            }

            // Each popup gets the full ClosePopup cleanup.
            foreach (var popupToClose in popupsToClose)
                ClosePopup(popupToClose);
        }

        /// <summary>
        /// ToArray copies the keys because ClosePopup removes popups while the loop runs.
        /// </summary>
        private void CloseAllPopups()
        {
            foreach (var popup in _popups.Keys.ToArray())
                ClosePopup(popup);
            _popups.Clear();
        }

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }
    }
}
