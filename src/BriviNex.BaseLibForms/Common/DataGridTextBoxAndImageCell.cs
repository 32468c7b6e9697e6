/*
 * Draws an image at the left edge of a text cell, vertically centred, and moves the text right by
 * the image's width through the cell's left padding. The image comes from the cell itself. When
 * the cell has none and sits in a DataGridViewTextBoxAndImageColumn, it comes from that column
 * instead. Setting Image updates the padding at once, and Paint lets the base draw background and
 * text before drawing the image on top.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Forms.Krypton.Toolkit;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.Common
{
    /// <summary>A subclass of the DataGridViewTextBoxCell that supports an associated image.</summary>
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class DataGridTextBoxAndImageCell : KryptonDataGridViewTextBoxCell
    {
        /// <summary>
        /// Override of the Clone function.
        /// </summary>
        /// <returns>Cloned Cell.</returns>
        public override object Clone()
        {
            // The cast relies on base.Clone returning an instance of this same type. The private
            // image fields are then copied by hand so the clone shows the same image, which is
            // shared by reference and not duplicated.
            var result = (DataGridTextBoxAndImageCell)base.Clone();
            result._imageValue = this._imageValue;
            result._imageSize = this._imageSize;
            return result;
        }

        /// <summary>Gets or sets the image associated with this cell.</summary>
        [CanBeNull]
        public Image Image
        {
            // Returns null when neither the cell nor a matching column has an image, and Paint
            // then draws nothing extra.
            get
            {
                // If the cell is not part of a DataGridView control yet,
                // use the instance of the Image set.
                if (this.OwningColumn == null || this.OwningDataGridViewTextBoxAndImageColumn == null)
                    return _imageValue;

                // If instance is non-null, use this instead of the default.
                return this._imageValue ?? this.OwningDataGridViewTextBoxAndImageColumn.Image;
            }
            set
            {
                // Assigning the same reference again does nothing, so the padding is not
                // recomputed.
                if (this._imageValue != value)
                {
                    this._imageValue = value;
                    if (this._imageValue != null)
                    {
                        this._imageSize = this._imageValue.Size;
                        var inheritedPadding = this.InheritedStyle.Padding;
                        // Only the left padding changes: it becomes the image width, so a 16x16
                        // image pushes the text 16 pixels right while top, right and bottom keep
                        // their inherited values. It is written to this cell's own Style, so it
                        // overrides the column's padding for this cell.
                        this.Style.Padding = new Padding(this._imageSize.Width,
                            inheritedPadding.Top, inheritedPadding.Right, inheritedPadding.Bottom);
                    }
                }
            }
        }

        /// <summary>Paints a cell.</summary>
        protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex,
            DataGridViewElementStates cellState, [CanBeNull] object value, [CanBeNull] object formattedValue,
            [CanBeNull] string errorText, DataGridViewCellStyle cellStyle,
            DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
        {
            Always.RequiresNotNull(graphics, nameof(graphics));
            Always.RequiresNotNull(cellStyle, nameof(cellStyle));
            Always.RequiresNotNull(advancedBorderStyle, nameof(advancedBorderStyle));

            // The base draws first so that the image lands on top of the background and text.
            base.Paint(graphics, clipBounds, cellBounds, rowIndex,
                cellState, value, formattedValue,
                errorText, cellStyle, advancedBorderStyle, paintParts);

            if (this.Image != null)
            {
                // The container saves the graphics state so that the clip set next is undone by
                // EndContainer and does not reach later cells.
                var oldClip = graphics.BeginContainer();
                graphics.SetClip(cellBounds);
                // Centres with integer division: a 22-pixel cell and a 16-pixel image give 11 - 8
                // = 3, so the image starts 3 pixels below the cell top. An image taller than the
                // cell gets a negative offset and is cut off by the clip.
                var adjustedY = cellBounds.Y + (cellBounds.Height / 2 - this.Image.Height / 2);
                cellBounds.Location = new Point(cellBounds.X, adjustedY);
                // The image is drawn at its own size at the cell's left edge, inside the strip the
                // left padding keeps free of text.
                graphics.DrawImageUnscaled(this.Image, cellBounds.Location);
                graphics.EndContainer(oldClip);
            }

        }

        #region Private and Protected Members

        [CanBeNull]
        private DataGridViewTextBoxAndImageColumn OwningDataGridViewTextBoxAndImageColumn
        {
            // Null when the cell has no column or belongs to a column of another type, which makes
            // the Image getter ignore the column.
            get { return this.OwningColumn as DataGridViewTextBoxAndImageColumn; }
        }

        [CanBeNull]
        private Image _imageValue;

        /// <summary>
        /// Size of the last non-null image set on this cell; it is kept beside the image and copied
        /// by Clone.
        /// </summary>
        private Size _imageSize;

        #endregion
    }
}
