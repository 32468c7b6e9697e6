/*
 * Hosts a ListView2 inside its own ToolStripDropDown through a ToolStripControlHost, so the list
 * can appear as a popup. Mouse moves hit-test the item under the pointer, can select it, and ask a
 * ToolTipWithDelay to show that item's tooltip text. A key press clears the mouse-action flag, so
 * later hover events stop moving the selection. Tooltip state (last item and last mouse position)
 * is cleared when the dropdown closes or visibility changes, but only hidden when the selection
 * changes. Instances come from CreatePopupListView; SetSize sizes the dropdown and the list
 * together, and Dispose releases the tooltip helper, dropdown and host.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using JetBrains.Annotations;

using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.Common
{
    /// <summary>
    /// List box that can be closed (hidden, actually) when it loses focus.
    /// </summary>
    [DisplayName("Popup List View")]
    [InheritTestersAttribute(false)]
    [TesterAttribute("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    internal class PopupListView : ListView2
    {
        #region Private Fields

        /// <summary>
        /// The item whose tooltip was last requested. Show is skipped while the pointer stays over
        /// this same item.
        /// </summary>
        [CanBeNull]
        private ListViewItem/*?*/ _lastItemWithToolTip;
        /// <summary>
        /// Set to true by mouse move or wheel and to false by a key press. It decides whether
        /// ItemMouseHover re-selects the item under the pointer.
        /// </summary>
        private bool _lastActionWasMouseMove;
        [CanBeNull]
        private ToolTipWithDelay/*?*/ _toolTipWithDelay;
        /// <summary>
        /// Point.Empty marks the position as reset; it is set when coordinates are negative or the
        /// tooltip is closed.
        /// </summary>
        private Point _lastMousePosition = Point.Empty;

        [CanBeNull]
        private readonly ToolStripControlHost _host;

        #endregion

        private PopupListView()
        {
            this.Popup = new ToolStripDropDown();
            this.Popup.Margin = Padding.Empty;
            // Padding of 2, 2, 2, 0 makes the dropdown 4 pixels wider and 2 taller than its
            // content, which is exactly the difference SetSize(Size) applies.
            this.Popup.Padding = new Padding(2, 2, 2, 0);

            // ReSharper disable DoNotCallOverridableMethodsInConstructor
            this._host = new ToolStripControlHost(this);
            // ReSharper restore DoNotCallOverridableMethodsInConstructor
            this._host.Margin = Padding.Empty;
            this._host.Padding = Padding.Empty;
            // Fill docking lets the host follow the dropdown's size.
            this._host.Dock = DockStyle.Fill;

            this.Popup.Items.Add(this._host);

            // None matches the DefaultValue declared on the re-declared BorderStyle property.
            this.BorderStyle = BorderStyle.None;

            this.MouseMove += this.PopupListView_MouseMove;
            this.ItemMouseHover += this.PopupListView_ItemMouseHover;
            this.VisibleChanged += this.PopupListView_VisibleChanged;
            this.SelectedIndexChanged += this.PopupListView_SelectedIndexChanged;
            this.KeyPress += this.PopupListView_KeyPress;
            this.MouseWheel += this.PopupListView_MouseWheel;

            // Closing the dropdown clears tooltip state, so the next mouse move starts fresh.
            this.Popup.Closing += this.Popup_Closing;
        }

        /// <summary>
        /// The constructor is private, so instances are created here, and Dock is set once
        /// construction is complete.
        /// </summary>
        public static void CreatePopupListView([NotNull] out PopupListView popupListView)
        {
            popupListView = new PopupListView();

            // ReSharper disable DoNotCallOverridableMethodsInConstructor
            popupListView.Dock = DockStyle.Fill;
            // ReSharper restore DoNotCallOverridableMethodsInConstructor
        }

        /// <summary>
        /// When true, moving the pointer onto an unselected item selects it and moves focus to it.
        /// </summary>
        [DefaultValue(false)]
        [Description("Gets or sets value indicating whether item below mouse is selected.")]
        [DisplayName("Auto-Select Item Below Mouse")]
        public bool AutoSelectItemBelowMouse { get; set; }

        [Description("Gets or sets the border style of the control.")]
        [DisplayName("Border Style")]
        [DefaultValue(BorderStyle.None)]
        [DispId(-504)]
        [Category("Appearance")]
        public new BorderStyle BorderStyle
        {
            // Re-declared only to give the designer None as the default; it reads and writes
            // base.BorderStyle unchanged.
            get { return base.BorderStyle; }
            set { base.BorderStyle = value; }
        }

        [NotNull]
        [Description("Parent drop down control.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public ToolStripDropDown Popup { get; }

        /// <summary>
        /// Sets a ToolTip component that will be used to service ToolTip popups of the inner ListView items.
        /// </summary>
        public void SetToolTip([CanBeNull] ToolTip/*?*/ toolTip)
        {
            // A null tooltip just drops the reference, so no tooltips are shown afterwards.
            if (toolTip == null)
            {
                this._toolTipWithDelay = null;
                return;
            }

            this._toolTipWithDelay = new ToolTipWithDelay(toolTip, this, this.Test);
            this._toolTipWithDelay.InitialToolTipDelay = 200;
        }

        /// <summary>
        /// Adds the Entire bounds heights of the first min(lines, item count) items, converts that
        /// client height to a control height, then adds the horizontal scroll bar height and 2. For
        /// example, three 17-pixel rows with no border and a 17-pixel scroll bar give 51 + 17 + 2 =
        /// 70. That size is applied to the dropdown and returned.
        /// </summary>
        public Size SetSize(int width, int lines)
        {
            var height = 0;
            var items = (lines < this.Items.Count ? lines : this.Items.Count);
            for (var i = 0; i < items; i++)
            {
                height += this.Items[i].GetBounds(ItemBoundsPortion.Entire).Height;
            }

            var size = new Size(
                width,
                this.SizeFromClientSize(new Size(width, height)).Height
                + SystemInformation.HorizontalScrollBarHeight + 2);
            this.SetSize(size);
            return size;
        }

        public void SetSize(Size size)
        {
            this.Popup.Size = size;
            // The list is made 4 narrower and 2 shorter than the dropdown to fit inside its
            // padding.
            this.Size = new Size(size.Width - 4, size.Height - 2);
        }

        private void Popup_Closing([NotNull] object sender, [NotNull] ToolStripDropDownClosingEventArgs e)
        {
            // ToolTip: Close tooltip
            this.CloseToolTip(false);
        }

        /// <summary>
        /// With onlyHide false, the last item and position are also forgotten, so the tooltip
        /// reappears even over the same item. With true they are kept, so the tooltip stays hidden
        /// until the pointer reaches another item.
        /// </summary>
        private void CloseToolTip(bool onlyHide)
        {
            if (!onlyHide)
            {
                this._lastMousePosition = Point.Empty;
                this._lastItemWithToolTip = null;
            }

            if (this._toolTipWithDelay != null)
            {
                this._toolTipWithDelay.Hide();
            }
        }

        private void PopupListView_KeyPress([NotNull] object sender, [NotNull] KeyPressEventArgs e)
        {
            // After keyboard input, hover events must not move the selection away from the item
            // chosen by key.
            this._lastActionWasMouseMove = false;
        }

        private void PopupListView_MouseWheel([NotNull] object sender, [NotNull] MouseEventArgs e)
        {
            // Scrolling counts as mouse activity, so the next hover re-selects under the stored
            // pointer position.
            this._lastActionWasMouseMove = true;
        }

        private void PopupListView_SelectedIndexChanged([NotNull] object sender, [NotNull] EventArgs e)
        {
            // ToolTip: Hide tooltip
            this.CloseToolTip(true);
        }

        private void PopupListView_VisibleChanged([NotNull] object sender, [NotNull] EventArgs e)
        {
            // ToolTip: Close tooltip
            this.CloseToolTip(false);
        }

        private void PopupListView_ItemMouseHover([NotNull] object sender, [NotNull] ListViewItemMouseHoverEventArgs e)
        {
            // Hover replays the last stored mouse position, because the list can scroll under a
            // still pointer.
            if (this._lastActionWasMouseMove)
            {
                this.SelectItemBelowMouse(sender as ListView, this._lastMousePosition.X, this._lastMousePosition.Y);
            }
        }

        private void PopupListView_MouseMove([NotNull] object sender, [NotNull] MouseEventArgs e)
        {
            this._lastActionWasMouseMove = true;
            this.SelectItemBelowMouse(sender as ListView, e.X, e.Y);
        }

        private void SelectItemBelowMouse([CanBeNull] ListView/*?*/ listView, int x, int y)
        {
            // Senders that are not a ListView are ignored.
            if (listView == null)
                return;

            // Negative coordinates reset the stored position instead of hit-testing.
            if (x < 0 || y < 0)
            {
                this._lastMousePosition = Point.Empty;
                return;
            }

            this._lastMousePosition = new Point(x, y);

            var info = listView.HitTest(x, y);

            if (info.Item != null)
            {
                // Only runs when the pointer enters a different item, so small moves within one
                // row do nothing.
                if (!ReferenceEquals(this._lastItemWithToolTip, info.Item))
                {
                    this._lastItemWithToolTip = info.Item;

                    // Not Selected: Select
                    if (this.AutoSelectItemBelowMouse && !this._lastItemWithToolTip.Selected)
                    {
                        // Clearing the selection first leaves a single selected item. The change
                        // raises SelectedIndexChanged, which hides the tooltip, so Show must come
                        // after this step.
                        listView.SelectedItems.Clear();
                        this._lastItemWithToolTip.Selected = true;
                        this._lastItemWithToolTip.Focused = true;
                    }

                    var lastItemBounds = this._lastItemWithToolTip.Bounds;

                    //Show new
                    if (this._toolTipWithDelay != null)
                    {
                        // The tooltip is anchored at the pointer's X and the bottom edge of the
                        // item.
                        this._toolTipWithDelay.Show(this._lastItemWithToolTip.ToolTipText,
                            new Point(x, lastItemBounds.Y + lastItemBounds.Height), this._lastItemWithToolTip);
                    }
                }
            }
            else
            {
                // Forgetting the item means re-entering it later shows its tooltip again.
                this._lastItemWithToolTip = null;

                if (this._toolTipWithDelay != null)
                {
                    this._toolTipWithDelay.Hide();
                }
            }
        }

        /// <summary>
        /// The tooltip helper is allowed to proceed only while the list is visible; the argument is
        /// ignored.
        /// </summary>
        private bool Test([CanBeNull] object /*?*/ o)
        {
            return this.Visible;
        }

        protected override void Dispose(bool disposing)
        {
            // The IsDisposed check makes repeated Dispose calls skip releasing the helper,
            // dropdown and host.
            if (disposing && !this.IsDisposed)
            {
                if (this._toolTipWithDelay != null)
                {
                    this._toolTipWithDelay.Dispose();
                    this._toolTipWithDelay = null;
                }

                if (!this.Popup.IsDisposed)
                {
                    this.Popup.Dispose();
                }

                var host = this._host;
                if (host != null)
                {
                    if (!host.IsDisposed)
                    {
                        this._host.Dispose();
                    }
                }
            }

            // The base is disposed last, after the helper, dropdown and host.
            base.Dispose(disposing);
        }

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }
    }
}
