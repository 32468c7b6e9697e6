/*
 * Adds images and delayed per-item tool tips to a WinForms combo box by drawing its items itself.
 * The constructor hooks the box's measure, draw and drop-down-closed events. MeasureItem sizes
 * each row from its text and the image list's fixed image size, and DrawItem paints the image,
 * then the text. For the selected ComboBoxItem, DrawItem also asks the ToolTipWithDelay wrapper
 * from SetToolTip to show that item's tip, and the wrapper checks Test before showing it.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Windows.Forms;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Forms
{
    /// <summary>
    ///   Support for combo box with images.
    /// </summary>
    internal class ComboBoxWithImage : IDisposable
    {
        public ComboBoxWithImage([NotNull] ComboBox comboBox, [NotNull] ImageList imageList)
        {
            _comboBox = comboBox;
            _imageList = imageList;

            comboBox.DrawItem += comboBox_DrawItem;
            comboBox.MeasureItem += comboBox_MeasureItem;
            comboBox.DropDownClosed += comboBox_DropDownClosed;
            // Variable owner draw makes the box raise MeasureItem for each item, so the handlers
            // above only run once this mode is set.
            comboBox.DrawMode = DrawMode.OwnerDrawVariable;
        }

        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public int VerticalItemPadding { get; set; }

        /// <summary>
        /// Sets a tool tip object which is a source of the tool tip texts.
        /// </summary>
        public void SetToolTip([CanBeNull] ToolTip toolTip)
        {
            // The old wrapper is disposed first so its timer cannot still fire; the caller's
            // ToolTip itself is not disposed.
            if (_toolTipWithDelay != null)
            {
                _toolTipWithDelay.Dispose();
                _toolTipWithDelay = null;
            }
            if (toolTip == null)
            {
                _toolTipWithDelay = null;
            }
            else
            {
                _toolTipWithDelay = new ToolTipWithDelay(toolTip, _comboBox, Test);
                // Delay in milliseconds, so moving quickly through the list does not flash tips.
                _toolTipWithDelay.InitialToolTipDelay = 200;
            }
        }

        /// <summary>
        /// Sets the drop-down height so that a specified maximum number of items is displayed.
        /// </summary>
        public void SetDropDownHeight(int maxItems)
        {
            // Calculate the needed drop-down height
            var height = 0;
            // Counts whichever is smaller, maxItems or the item count; e.g. 3 items of height 18
            // with maxItems 5 give 54, then 58 after the border allowance.
            for (var i = 0; i < maxItems && i < _comboBox.Items.Count; i++)
                height += _comboBox.GetItemHeight(i);
            height += 4; // Perhaps required for borders
            if (height >= 1)
                _comboBox.DropDownHeight = height;
        }

        private void comboBox_DropDownClosed([NotNull] object sender, [NotNull] EventArgs e)
        {
            // Closing the list also cancels a tip still waiting on its delay.
            if (_toolTipWithDelay != null)
                _toolTipWithDelay.Hide();
        }

        private void comboBox_MeasureItem([NotNull] object sender, [NotNull] MeasureItemEventArgs e)
        {
            var item = _comboBox.Items[e.Index];
            var font = _comboBox.Font;
            // Height is the larger of text and image height plus VerticalItemPadding, e.g. text
            // 15, image 16, padding 2 gives 18.
            var stringSize = e.Graphics.MeasureString(item.ToString(), font).ToSize();
            // Determines height, including the image
            if (stringSize.Height > _imageList.ImageSize.Height)
            {
                e.ItemHeight = stringSize.Height + VerticalItemPadding;
            }
            else
            {
                e.ItemHeight = _imageList.ImageSize.Height + VerticalItemPadding;
            }
            // Determines width, including the image
            e.ItemWidth = _imageList.ImageSize.Width + stringSize.Width;
        }

        private void comboBox_DrawItem([NotNull] object sender, [NotNull] DrawItemEventArgs e)
        {
            if (sender is ComboBox comboBox)
            {
                e.DrawBackground();
                // Index -1 means there is no item, so only the background and focus rectangle are
                // drawn.
                if (e.Index != -1)
                {
                    // Draws the image and the text
                    var item = comboBox.Items[e.Index];

                    if (item is ComboBoxItem comboBoxItem)
                    {
                        // Lookup by key comes first, falling back to the item's ImageIndex when
                        // the key is absent.
                        var imageIndex = _imageList.Images.IndexOfKey(comboBoxItem.ImageKey);
                        if (imageIndex < 0)
                            imageIndex = comboBoxItem.ImageIndex;
                        _imageList.Draw(e.Graphics, e.Bounds.X, e.Bounds.Y, _imageList.ImageSize.Width,
                            _imageList.ImageSize.Height, imageIndex);
                    }
                    using (var brush = new SolidBrush(e.ForeColor))
                    {
                        // The text is offset by the image width even for items that are not
                        // ComboBoxItem.
                        e.Graphics.DrawString(item.ToString(), e.Font, brush,
                            e.Bounds.Left + _imageList.ImageSize.Width, e.Bounds.Top);
                    }
                    // Tool Tip
                    if (item is ComboBoxItem toolTip &&
                        (e.State & DrawItemState.Selected) == DrawItemState.Selected && _toolTipWithDelay != null)
                    {
                        _toolTipWithDelay.Hide();
                        // The tip is anchored at the bottom-right corner of this item's bounds.
                        _toolTipWithDelay.Show(toolTip.ToolTipText,
                            new Point(e.Bounds.X + e.Bounds.Width, e.Bounds.Y + e.Bounds.Height), item);
                    }
                }
                e.DrawFocusRectangle();
            }
        }

        /// <summary>
        /// After the delay, the tip shows only if the box is visible and its list is open. The
        /// selected item must also be the same object as when the tip was scheduled.
        /// </summary>
        private bool Test([CanBeNull] object o)
        {
            if (!_comboBox.Visible)
                return false;
            if (!_comboBox.DroppedDown)
                return false;
            if (_comboBox.SelectedItem != o)
                return false;
            return true;
        }

        [NotNull]
        private readonly ComboBox _comboBox;
        [NotNull]
        private readonly ImageList _imageList;
        [CanBeNull]
        private ToolTipWithDelay _toolTipWithDelay;

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_toolTipWithDelay != null)
                {
                    _toolTipWithDelay.Dispose();
                    _toolTipWithDelay = null;
                }
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
