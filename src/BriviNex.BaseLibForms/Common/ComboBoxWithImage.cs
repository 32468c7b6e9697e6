/*
 * Turns an existing ComboBox into an owner-drawn list that shows an ImageList image to the left of
 * each item's text, plus a delayed tooltip for the selected item. The constructor hooks
 * MeasureItem, DrawItem and DropDownClosed, then switches the combo box to variable owner drawing.
 * MeasureItem sizes each row to the taller of text and image. DrawItem paints the image, the text
 * and, for a selected ComboBoxItem, asks ToolTipWithDelay to show its tooltip. The Test callback
 * tells that helper whether the dropdown is still open with the same item selected.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Forms.Common
{
    internal class ComboBoxWithImage : IDisposable
    {
        [NotNull]
        private readonly ComboBox _comboBox;
        [NotNull]
        private readonly ImageList _imageList;

        /// <summary>
        /// Stays null until SetToolTip receives a non-null ToolTip.
        /// </summary>
        [CanBeNull]
        private ToolTipWithDelay/*?*/  _toolTipWithDelay;

        public ComboBoxWithImage([NotNull] ComboBox comboBox, [NotNull] ImageList imageList)
        {
            this._comboBox = comboBox;
            this._imageList = imageList;

            comboBox.DrawItem += this.comboBox_DrawItem;
            comboBox.MeasureItem += this.comboBox_MeasureItem;
            comboBox.DropDownClosed += this.comboBox_DropDownClosed;
            // OwnerDrawVariable makes the combo box raise MeasureItem for each item, so rows can
            // differ in height.
            comboBox.DrawMode = DrawMode.OwnerDrawVariable;
        }

        /// <summary>
        /// Extra pixels added to every row height in comboBox_MeasureItem; the default is 0.
        /// </summary>
        public int VerticalItemPadding { get; set; }

        /// <summary>
        /// Sets a ToolTip component that will be used to service ToolTip popups of the inner ComboBox items.
        /// </summary>
        public void SetToolTip([CanBeNull] ToolTip/*?*/ toolTip)
        {
            // The previous helper is disposed before it is replaced, so two helpers never serve
            // the same combo box at once.
            if (this._toolTipWithDelay != null)
            {
                this._toolTipWithDelay.Dispose();
                this._toolTipWithDelay = null;
            }

            if (toolTip == null)
            {
                this._toolTipWithDelay = null;
                return;
            }

            // Test is passed in as the callback that reports whether the tooltip is still
            // relevant.
            this._toolTipWithDelay = new ToolTipWithDelay(toolTip, this._comboBox, this.Test);
            this._toolTipWithDelay.InitialToolTipDelay = 200;
        }

        /// <summary>
        /// Sums the heights of the first maxItems items, capped at the item count, then adds 4. For
        /// example, maxItems 5 with three 20-pixel items gives 64.
        /// </summary>
        public void SetDropDownHeight(int maxItems)
        {
            var maxItemsHeight = 0;
            for (var i = 0; i < maxItems && i < this._comboBox.Items.Count; i++)
            {
                maxItemsHeight += this._comboBox.GetItemHeight(i);
            }
            maxItemsHeight += 4;
            if (maxItemsHeight > 0)
                this._comboBox.DropDownHeight = maxItemsHeight;
        }

        /// <summary>
        /// Tooltips are only shown while items are drawn, so closing the list must hide any tooltip
        /// still open.
        /// </summary>
        private void comboBox_DropDownClosed([NotNull] object sender, [NotNull] EventArgs e)
        {
            if (this._toolTipWithDelay != null)
            {
                this._toolTipWithDelay.Hide();
            }
        }

        private void comboBox_MeasureItem(
            [NotNull] object sender, [NotNull] MeasureItemEventArgs e)
        {
            // Text comes from ToString, so a ComboBoxItem is measured by its Text and any other
            // object by its own ToString.
            var itemText = this._comboBox.Items[e.Index];
            var stringSize = e.Graphics.MeasureString(
                itemText.ToString(), this._comboBox.Font).ToSize();

            // Row height is the larger of text and image height plus padding. For example, text
            // 15, image 16 and padding 2 give 18.
            if (stringSize.Height > this._imageList.ImageSize.Height)
                e.ItemHeight = stringSize.Height + this.VerticalItemPadding;
            else
                e.ItemHeight = this._imageList.ImageSize.Height + this.VerticalItemPadding;

            // Width is image width plus text width, matching DrawItem, which starts the text right
            // after the image.
            e.ItemWidth = this._imageList.ImageSize.Width + stringSize.Width;
        }

        private void comboBox_DrawItem([NotNull] object sender, [NotNull] DrawItemEventArgs e)
        {
            // The pattern match both filters senders and gives the typed combo box used below.
            if (!(sender is ComboBox comboBox))
                return;

            e.DrawBackground();

            // Index -1 means there is no item to draw, so only the background and focus rectangle
            // are painted.
            if (e.Index != -1)
            {
                var itemText = comboBox.Items[e.Index];

                var item = itemText as ComboBoxItem;
                if (item != null)
                {
                    // A key lookup comes first, and ImageIndex is used when the key isn't in the
                    // list, since IndexOfKey then returns -1.
                    var index = this._imageList.Images.IndexOfKey(item.ImageKey);
                    if (index < 0)
                    {
                        index = item.ImageIndex;
                    }

                    // Centers the image vertically in the row. For example, Y 40, height 20 and
                    // image 16 give Y 42; Math.Max keeps the value at or above 0.
                    this._imageList.Draw(e.Graphics, e.Bounds.X,
                        Math.Max(e.Bounds.Y + (e.Bounds.Height - this._imageList.ImageSize.Height) / 2, 0),
                        this._imageList.ImageSize.Width, this._imageList.ImageSize.Height, index);
                }

                // Text is drawn at the row's top, offset by the image width even for plain objects
                // that have no image.
                using (var brush = new SolidBrush(e.ForeColor))
                {
                    e.Graphics.DrawString(itemText.ToString(), e.Font, brush,
                        e.Bounds.Left + this._imageList.ImageSize.Width, e.Bounds.Top);
                }

                if (item != null)
                {
                    // Selected ?
                    if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
                    {
                        // Show ToolTip

                        if (this._toolTipWithDelay != null)
                        {
                            // The current tooltip is hidden first, so the previous item's tooltip
                            // is gone before this item's is requested.
                            this._toolTipWithDelay.Hide();
                            // The tooltip is anchored at the bottom-right corner of the row, and
                            // the item object is passed along with it.
                            this._toolTipWithDelay.Show(item.ToolTipText,
                                new Point(e.Bounds.X + e.Bounds.Width, e.Bounds.Y + e.Bounds.Height),
                                itemText);
                        }
                    }
                }
            }
            e.DrawFocusRectangle();
        }

        /// <summary>
        /// Returns true only while the combo box is visible, dropped down, and its SelectedItem is
        /// the same object as the argument.
        /// </summary>
        private bool Test([CanBeNull] object /*?*/ o)
        {
            if (!this._comboBox.Visible)
                return false;

            if (!this._comboBox.DroppedDown)
                return false;

            return this._comboBox.SelectedItem == o;
        }

        /// <summary>
        /// Only the tooltip helper is released here, and only when called with disposing true.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this._toolTipWithDelay != null)
                {
                    this._toolTipWithDelay.Dispose();
                    this._toolTipWithDelay = null;
                }
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }
    }
}
