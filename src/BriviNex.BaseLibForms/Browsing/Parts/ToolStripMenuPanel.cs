/*
 * Makes a non-top-level ToolStripDropDownMenu behave as a panel that stays open and shows a
 * vertical menu embedded in a form. Two private items drive it: a hidden menu item whose cached
 * text size is forced so the preferred width follows the panel width, and a blank label shown
 * while no real items exist. Size, visibility and layout events keep the items' widths and the
 * submenu arrow inside the panel. Reflection reaches WinForms internals to auto-expand submenus on
 * hover, and selection is remembered by item text so it can be restored when focus returns.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.Browsing.Parts
{
    /// <summary>
    /// Panel simulating a tool strip menu.
    /// </summary>
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Designable]
    [DisplayName("Tool Strip Menu Panel")]
    [SuppressMessage("Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = AnalyzerResource.SuppressMessageJustificationReviewed)]
    [ToolboxItem(false)]
    public class ToolStripMenuPanel : ToolStripDropDownMenu
    {
        static ToolStripMenuPanel()
        {
            // Hooks the shared, non-public auto-expand timer once for the whole type; if any
            // reflected member is missing, the hook is skipped.
            MenuTimer = typeof(ToolStripMenuItem).GetProperty("MenuTimer", BindingFlags.NonPublic | BindingFlags.Static)?.GetValue(null);
            if (MenuTimer?.GetType().GetField("autoMenuExpandTimer", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(MenuTimer) is Timer timer)
                timer.Tick += AutoMenuExpandTimer_Tick;
        }

        public ToolStripMenuPanel()
        {
            // The panel is sized by its host, not by its items, and is not closed automatically
            // like a normal drop-down.
            AutoSize = false;
            TopLevel = false;
            AutoClose = false;
            LayoutStyle = ToolStripLayoutStyle.VerticalStackWithOverflow;
            SetMenuAutoExpand();
            // The event handlers are not hooked yet, so adding the internal items here raises no
            // handler work.
            Items.Add(_noItemsMenuItem);
            CalculateDeltaWidth();

            SizeChanged += ToolStripMenuPanel_SizeChanged;
            VisibleChanged += ToolStripMenuPanel_VisibleChanged;
            ItemClicked += ToolStripMenuPanel_ItemClicked;
            ItemAdded += ToolStripMenuPanel_ItemAdded;
            ItemRemoved += ToolStripMenuPanel_ItemRemoved;
            Leave += ToolStripMenuPanel_Leave;

            ToolTipEnhancer.AddTo(this);
        }

        /// <summary>
        /// Removes all items from the tool strip.
        /// </summary>
        public void Clear()
        {
            // Walks backwards so removing at index i leaves the lower indices valid; the width
            // item and placeholder stay, and ItemRemoved puts the placeholder back once only the
            // width item is left.
            for (var i = Items.Count - 1; i >= 0; i--)
            {
                ToolStripItem item = Items[i];
                if (!IsInternalMenuItem(item))
                    Items.RemoveAt(i);
            }
            SetItemsWidth();
        }

        public void RepairWidth()
        {
            SetItemsWidth();
        }

        [NotNull]
        private readonly ToolStripMenuItem _widthMenuItem = new ToolStripMenuItem(" ") {ShowShortcutKeys = false, Visible = false};

        [NotNull]
        private readonly ToolStripLabel _noItemsMenuItem = new ToolStripLabel(" ") {Visible = true};

        [CanBeNull]
        private static readonly object MenuTimer;

        /// <summary>
        /// Runs on every tick of the shared WinForms timer, after disabling it so it fires once per
        /// hover. It opens the hovered item's submenu only when that item sits in a
        /// ToolStripMenuPanel, is live, selected and enabled, and WinForms is not in menu mode,
        /// which is the usual state for a non-top-level panel.
        /// </summary>
        private static void AutoMenuExpandTimer_Tick([NotNull] object sender, [NotNull] EventArgs e)
        {
            ((Timer) sender).Enabled = false;
            if (MenuTimer?.GetType().GetProperty("CurrentItem", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(MenuTimer) is ToolStripMenuItem toolStripMenuItem)
            {
                if (!toolStripMenuItem.IsDisposed && toolStripMenuItem.Selected && toolStripMenuItem.Enabled)
                {
                    if (toolStripMenuItem.GetType().GetProperty("ParentInternal", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(toolStripMenuItem) is ToolStripMenuPanel)
                    {
                        Type t = typeof(ToolStripManager).GetNestedType("ModalMenuFilter", BindingFlags.NonPublic);
                        if (t?.GetProperty("InMenuMode", BindingFlags.NonPublic | BindingFlags.Static)?.GetValue(null) is bool inMenuMode)
                        {
                            if (inMenuMode == false && toolStripMenuItem.HasDropDownItems)
                                toolStripMenuItem.ShowDropDown();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Client point of the last WM_NCHITTEST, so repeated hit tests at the same spot do
        /// nothing.
        /// </summary>
        private Point _lastNCHITTestPoint = Point.Empty;

        [SuppressMessage("Microsoft.Usage", "CA2201:DoNotRaiseReservedExceptionTypes", Justification = "Microsoft API")]
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            // The placeholder is outside Items while real items exist, so both internal items are
            // disposed here directly.
            if (disposing)
            {
                _widthMenuItem.Dispose();
                _noItemsMenuItem.Dispose();
            }
        }

        private void ToolStripMenuPanel_ItemRemoved([NotNull] object sender, [NotNull] ToolStripItemEventArgs e)
        {
            if (IsInternalMenuItem(e.Item))
                return;

            // Count 1 with an internal item means only the width item remains, so the placeholder
            // is shown again.
            if (Items.Count == 1 && Items[0] != null && IsInternalMenuItem(Items[0]!))
                Items.Add(_noItemsMenuItem);

            // Undoes the DropDownOpened hook added in ItemAdded; items that are not drop-down
            // items are ignored.
            HookOpeningDropDownItems(e.Item as ToolStripDropDownItem, false);
        }

        private bool IsInternalMenuItem([NotNull] ToolStripItem item)
        {
            return ReferenceEquals(item, _widthMenuItem) || ReferenceEquals(item, _noItemsMenuItem);
        }

        private void ToolStripMenuPanel_ItemAdded([NotNull] object sender, [NotNull] ToolStripItemEventArgs e)
        {
            if (IsInternalMenuItem(e.Item))
                return;

            if (Items.Contains(_noItemsMenuItem))
                Items.Remove(_noItemsMenuItem);

            SetItemsWidth();

            HookOpeningDropDownItems(e.Item as ToolStripDropDownItem, true);
        }

        private void HookOpeningDropDownItems([CanBeNull] ToolStripDropDownItem toolStripDropDownItem, bool add)
        {
            if (toolStripDropDownItem == null)
                return;
            if (add)
                toolStripDropDownItem.DropDownOpened += ToolStripDropDownItem_DropDownOpened;
            else
                toolStripDropDownItem.DropDownOpened -= ToolStripDropDownItem_DropDownOpened;
        }

        private void ToolStripDropDownItem_DropDownOpened([NotNull] object sender, [NotNull] EventArgs e)
        {
            // Moves focus back to this panel when one of its submenus opens.
            Select();
        }

        private void SetMenuAutoExpand()
        {
            // Sets the internal flag that lets hovering expand submenus without a click first.
            typeof(ToolStrip).GetProperty("MenuAutoExpand", BindingFlags.NonPublic | BindingFlags.Instance)?.SetValue(this, true);
        }

        private void ToolStripMenuPanel_ItemClicked([NotNull] object sender, [NotNull] ToolStripItemClickedEventArgs e)
        {
            SaveSelectedItem();
        }

        public void SaveSelectedItem()
        {
            // Keeps the previous text when nothing is selected, so a click or leave with no
            // selection does not forget it.
            string? selectedItemText = GetSelectedItem()?.Text;
            if (selectedItemText != null)
                _lastSelectedItemText = selectedItemText;
        }

        private void ToolStripMenuPanel_VisibleChanged([NotNull] object sender, [NotNull] EventArgs e)
        {
            SetSpecifiedWidth(Width);
            SetItemsWidth();
        }

        private void SetItemsWidth()
        {
            // Width minus right padding; with Width 200 and Padding.Right 2 every item gets 198.
            int itemWidth = GetItemWidth(this);
            foreach (var item in Items)
            {
                SetWidth((ToolStripItem) item, itemWidth);
            }
        }

        private void ToolStripMenuPanel_SizeChanged([NotNull] object sender, [NotNull] EventArgs e)
        {
            SetSpecifiedWidth(Width);
            SetItemsWidth();
        }

        private void SetCachedTextSize(int width)
        {
            // Overwrites the text size WinForms cached for the width item, so its measured size
            // uses the given width instead of its text.
            FieldInfo? cachedTextSize = typeof(ToolStripItem).GetField("cachedTextSize", BindingFlags.NonPublic | BindingFlags.Instance);
            if (cachedTextSize != null)
            {
                var size = new Size(width, 0);
                cachedTextSize.SetValue(_widthMenuItem, size);
            }
        }

        private void SetSpecifiedWidth(int width)
        {
            // Converts the panel width into a text width for the width item; with a delta of 40
            // and a width of 200 the text width is 160, and any width at or below the delta gives
            // 0.
            int itemTextWidth = _deltaItemTextWidth > 0 && width > _deltaItemTextWidth
                ? width - _deltaItemTextWidth
                : 0;

            // Removing and re-adding makes the strip measure the item again with the new cached
            // size.
            Items.Remove(_widthMenuItem);
            SetCachedTextSize(itemTextWidth);
            Items.Add(_widthMenuItem);
        }

        private void CalculateDeltaWidth()
        {
            // Measures with a known 300 text width: whatever the preferred width holds beyond 300
            // is item overhead such as image margin and padding.
            const int itemTextWidth = 300;
            SetCachedTextSize(itemTextWidth);
            Items.Add(_widthMenuItem);
            _deltaItemTextWidth = PreferredSize.Width - itemTextWidth;
            SetSpecifiedWidth(Width);
        }

        private void ToolStripMenuPanel_Leave([NotNull] object sender, [NotNull] EventArgs e)
        {
            SaveSelectedItem();
        }

        [SuppressMessage("Microsoft.Security", "CA2113:SecureAsserts", Justification = AnalyzerResource.SuppressMessageJustificationReviewed)]
        [CanBeNull]
        private ToolStripItem? GetSelectedItem()
        {
            foreach (ToolStripItem toolStripItem in Items)
            {
                // Returns the first item that is both available and selected, or null.
                if (toolStripItem is {Available: true, Selected: true})
                    return toolStripItem;
            }
            return null;
        }

        private void RestoreSelectedItem()
        {
            // Selection is left alone if something is already selected. Otherwise the first
            // available, selectable item whose text matches the saved text is chosen; with no
            // saved text the first such item matches at once, and with no match the first
            // candidate is used.
            ToolStripItem? firstCandidate = null;
            if (GetSelectedItem() != null)
                return;

            foreach (ToolStripItem toolStripItem in Items)
            {
                if (toolStripItem is {Available: true, CanSelect: true})
                {
                    if (firstCandidate == null)
                        firstCandidate = toolStripItem;
                    if (_lastSelectedItemText == null || string.Equals(_lastSelectedItemText, toolStripItem.Text))
                    {
                        toolStripItem.Select();
                        return;
                    }
                }
            }

            firstCandidate?.Select();
        }

        public void SelectAnyItem()
        {
            // Only restores while focus is inside the panel, so calling it never steals focus.
            if (ContainsFocus)
                RestoreSelectedItem();
        }

        private static int GetItemWidth([NotNull] ToolStrip toolStrip)
        {
            return toolStrip.Width - toolStrip.Padding.Right;
        }

        private static void SetWidth([NotNull] ToolStripItem toolStripItem, int width)
        {
            // Labels, including the placeholder, keep their own width.
            if (toolStripItem is ToolStripLabel)
                return;

            // Writes the private bounds width directly so layout does not need to run again.
            FieldInfo? fieldInfo = typeof(ToolStripItem).GetField("bounds", BindingFlags.NonPublic | BindingFlags.Instance);
            if (fieldInfo != null)
            {
                object? fieldValue = fieldInfo.GetValue(toolStripItem);
                if (fieldValue is Rectangle rect)
                {
                    Rectangle newRect = rect;
                    newRect.Width = width;
                    fieldInfo.SetValue(toolStripItem, newRect);
                }
            }
        }

        protected override void OnLayout(LayoutEventArgs e)
        {
            Always.RequiresNotNull(e, nameof(e));

            base.OnLayout(e);
            if (IsDisposed)
                return;

            // The base layout places the submenu arrow and sizes items from the widest item; both
            // are clamped to the panel width here.
            FieldInfo? arrowRectangleField = typeof(ToolStripDropDownMenu).GetField("arrowRectangle", BindingFlags.NonPublic | BindingFlags.Instance);
            if ((arrowRectangleField?.GetValue(this) is Rectangle arrowRectangle))
            {
                int itemWidth = GetItemWidth(this);

                // Falls back to a right padding of 8 when the scaled arrow padding cannot be read.
                var arrowPadding = new Padding(0, 0, 8, 0);
                var arrowPaddingAsObject = typeof(ToolStripDropDownMenu)
                    .GetField("scaledArrowPadding", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(this);
                if (arrowPaddingAsObject is Padding specifiedArrowPadding)
                    arrowPadding = specifiedArrowPadding;

                // With itemWidth 200, an arrow 10 wide whose right edge is 215 and padding 8, 223
                // exceeds 200 and the arrow moves to X 182; a negative result is clamped to 0.
                if (arrowRectangle.Right + arrowPadding.Right > itemWidth)
                {
                    int arrowRectangleX = itemWidth - arrowRectangle.Width - arrowPadding.Right;
                    arrowRectangle.X = arrowRectangleX > 0 ? arrowRectangleX : 0;
                    // Update the rectangle.
                    arrowRectangleField.SetValue(this, arrowRectangle);
                }

                FieldInfo? maxItemSizeField = typeof(ToolStripDropDownMenu).GetField("maxItemSize", BindingFlags.NonPublic | BindingFlags.Instance);
                var maxItemSizeAsObject = maxItemSizeField?.GetValue(this);
                if ((maxItemSizeAsObject is Size))
                {
                    var maxItemSize = (Size) maxItemSizeAsObject;
                    if (maxItemSize.Width > itemWidth)
                    {
                        maxItemSize.Width = itemWidth;
                        // Update the size.
                        maxItemSizeField.SetValue(this, maxItemSize);
                    }
                }
            }
            // Base layout has just reset item bounds, so widths are applied again.
            SetItemsWidth();
        }

        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
            // WM_NCHITTEST is sent while the mouse moves over the window, with screen coordinates
            // packed in LParam.
            const int wmNCHitTest = 0x84;
            if (m.Msg == wmNCHitTest)
            {
                // Point(int) takes the low word as X and the high word as Y.
                var mousePoint = new Point((int) m.LParam.ToInt64());
                Point point1 = PointToClient(mousePoint);
                if (point1 != _lastNCHITTestPoint)
                {
                    _lastNCHITTestPoint = point1;
                    ToolStripItem item = GetItemAt(point1);
                    if (item != null)
                    {
                        foreach (var toolStripItem in Items)
                        {
                            // When the pointer is over an item, any other menu item's open submenu
                            // is hidden, so at most the hovered item's submenu stays open.
                            if (toolStripItem is ToolStripMenuItem subMenuItem && !ReferenceEquals(toolStripItem, item) && subMenuItem is {HasDropDownItems: true, DropDown: {Visible: true}})
                                subMenuItem.HideDropDown();
                        }
                    }
                }
            }
        }

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        /// <summary>
        /// Width the panel has beyond the width item's text, set once in CalculateDeltaWidth; while
        /// it is 0 the text width is 0.
        /// </summary>
        private int _deltaItemTextWidth;

        [CanBeNull]
        private string? _lastSelectedItemText;
    }
}
