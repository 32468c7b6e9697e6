/*
 * Column counterpart of DataGridTextBoxAndImageCell. It installs that cell type as the template
 * and holds a default image that its cells fall back to when they have none of their own. Setting
 * the column's Image widens the left padding of DefaultCellStyle by the image width, so the text
 * in every cell clears the image. Clone carries the image across to the copy.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using JetBrains.Annotations;

using BriviNex.BaseLib.Forms.Krypton.Toolkit;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.Common
{
    /// <summary>A subclass of the DataGridViewTextBoxColumn that supports images.</summary>
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class DataGridViewTextBoxAndImageColumn : KryptonDataGridViewTextBoxColumn
    {
        /// <summary>Initializes a new instance.</summary>
        public DataGridViewTextBoxAndImageColumn()
        {
            // Each row added to this column gets a copy of this template, so its cells can draw
            // images and can read the column's Image.
            this.CellTemplate = new DataGridTextBoxAndImageCell();
        }

        /// <summary>Returns an exact copy of this column.</summary>
        /// <returns>A <see cref="DataGridViewTextBoxAndImageColumn"/> that represents an exact copy of this
        /// instance.</returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2232:MarkWindowsFormsEntryPointsWithStaThread", Justification = "The caller has control over STA thread.")]
        public override object Clone()
        {
            // Same pattern as the cell's Clone: base.Clone must return this type for the cast to
            // hold. The image fields are then copied by hand, and the image is shared, not
            // duplicated.
            var result = (DataGridViewTextBoxAndImageColumn)base.Clone();
            result._imageValue = this._imageValue;
            result._imageSize = this._imageSize;
            return result;
        }

        /// <summary>Gets or sets the image associated with this column.</summary>
        [CanBeNull]
        public Image Image
        {
            get
            {
                return this._imageValue;
            }
            set
            {
                // Compares by reference, so reassigning the same image skips the padding update.
                if (Image != value)
                {
                    this._imageValue = value;
                    if (this._imageValue != null)
                    {
                        this._imageSize = this._imageValue.Size;
                        var inheritedStyle = this.InheritedStyle;
                        // When no inherited style is available, the image is still stored but the
                        // padding stays as it is.
                        if (inheritedStyle != null)
                        {
                            var inheritedPadding = inheritedStyle.Padding;
                            // Writing to DefaultCellStyle sets the padding for all cells of the
                            // column. A cell's own Style still overrides it, as the cell's Image
                            // setter does.
                            DefaultCellStyle.Padding = new Padding(this._imageSize.Width,
                                inheritedPadding.Top, inheritedPadding.Right, inheritedPadding.Bottom);
                        }
                    }
                }
            }
        }

        #region Private and Protected Members

        /// <summary>Associated <see cref="DataGridTextBoxAndImageCell"/>, or <c>null</c> if none.</summary>
        [CanBeNull]
        private DataGridTextBoxAndImageCell DataGridTextBoxAndImageCellTemplate
        {
            // Null when the template has been replaced by a cell of another type.
            get { return this.CellTemplate as DataGridTextBoxAndImageCell; }
        }

        /// <summary>gets the image size</summary>
        internal Size ImageSize
        {
            // Size of the last non-null image set on the column; it stays Size.Empty until one is
            // set.
            get { return this._imageSize; }
        }

        [CanBeNull]
        private Image _imageValue;

        private Size _imageSize;

        #endregion
    }
}
