#region Using directives

using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;

using JetBrains.Annotations;

using BriviNex.BaseLib.Forms.Extensions;
using BriviNex.BaseLib.Testing;

#endregion

namespace BriviNex.BaseLib.Forms
{
    /// <summary>
    /// Represents a cell that displays a rich text box control in a <see cref="DataGridView"/> control.
    /// </summary>
    [SuppressMessage("BriviNex.VSI", "CX5213:ExpandableObjectConverterImpliesDesignable")]
    [ComVisible(false)]
    [ToolboxItem(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.35.1173.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public class DataGridViewRichTextBoxCell : DataGridViewTextBoxCell
    {
        /// <summary>
        /// Text and icon margins used when computing the preferred size. The icon values give the
        /// minimum room for the error icon.
        /// </summary>
        private const byte DATAGRIDVIEWTEXTBOXCELL_horizontalTextMarginLeft = 0;
        private const byte DATAGRIDVIEWTEXTBOXCELL_horizontalTextMarginRight = 0;
        private const byte DATAGRIDVIEWTEXTBOXCELL_verticalTextMarginTopWithWrapping = 1;
        private const byte DATAGRIDVIEWTEXTBOXCELL_verticalTextMarginTopWithoutWrapping = 2;
        private const byte DATAGRIDVIEWTEXTBOXCELL_verticalTextMarginBottom = 1;
        internal const byte DATAGRIDVIEWCELL_iconMarginWidth = 4;
        internal const byte DATAGRIDVIEWCELL_iconMarginHeight = 4;
        internal const byte DATAGRIDVIEWCELL_iconsWidth = 12;
        internal const byte DATAGRIDVIEWCELL_iconsHeight = 11;

        /// <summary>
        /// Which dimensions of a preferred-size constraint are free to grow. Invalid means neither
        /// is free, and it is also returned for negative input.
        /// </summary>
        internal enum DataGridViewFreeDimension { Both, Height, Width, Invalid };

        // Rich text box control painting properties
        [NotNull]
        private readonly RichTextBox _paintingRichTextBox = new RichTextBox();

        /// <summary>
        /// Initializes a new instance of the <see cref="DataGridViewRichTextBoxCell"/> class.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public DataGridViewRichTextBoxCell()
            : base()
        {
            // The cell defaults are URL detection on, partial selection allowed and read-only
            // content, matching the column's DefaultValue attributes.
            this.DetectUrls = true;
            this.AllowSelectContentPart = true;
            this.ContentReadOnly = true;

            // The painting box is never shown in place. It is only laid out and printed to an
            // image in Paint and sized in MeasureRichText.
            _paintingRichTextBox.AutoSize = true;
            _paintingRichTextBox.BorderStyle = BorderStyle.None;
            _paintingRichTextBox.Padding = new System.Windows.Forms.Padding(3);

            // The painting box is shared by painting and measuring for this cell. This handler is
            // how MeasureRichText learns the size of the laid out content.
            _paintingRichTextBox.ContentsResized += paintingRichTextBox_ContentsResized;
        }

        /// <summary>
        /// Gets or sets if URLs are detected and treated as links.
        /// </summary>
        /// <value>
        /// <b>true</b> if URLs are detected and treated as links.
        /// </value>
        public bool DetectUrls { get; set; }

        /// <summary>
        /// Gets or sets if allow selected the content is part of the cell.
        /// </summary>
        /// <value>
        /// <b>true</b> if allow selected the content is part of the cell.
        /// </value>
        public bool AllowSelectContentPart { get; set; }

        /// <summary>
        /// Gets or sets default the <see cref="ContextMenuStrip"/> for the cell.
        /// </summary>
        /// <value>
        /// The <see cref="ContextMenuStrip"/> to show when the user right-clicks the cell.
        /// </value>
        [CanBeNull]
        public ContextMenuStrip CellContextMenuStrip { get; set; }

        /// <summary>
        /// Gets or sets a value indicating that the content
        /// of the <see cref="RichTextBox"/> control is changeable or read-only.
        /// </summary>
        /// <value>
        /// <b>true</b> if the content of the <see cref="RichTextBox"/>
        /// control is read-only; otherwise, <b>false</b>. The default is true.
        /// </value>
        public bool ContentReadOnly { get; set; }

        /// <summary>
        /// Stores the content rectangle reported by the box in its Tag, where MeasureRichText reads
        /// it back. Only senders that are rich text boxes are handled.
        /// </summary>
        private static void paintingRichTextBox_ContentsResized([NotNull] object sender, [NotNull] ContentsResizedEventArgs e)
        {
            RichTextBox richTextBox = sender as RichTextBox;
            if (richTextBox != null)
            {
                // Get the content size
                richTextBox.Tag = e.NewRectangle;
            }
        }

        /// <summary>
        /// Creates an exact copy of this cell.
        /// </summary>
        /// <returns>
        /// An <see cref="System.Object"/> that represents the cloned
        /// <see cref="DataGridViewRichTextBoxCell"/>.
        /// </returns>
        /// <exception cref="System.InvalidCastException">
        /// If the protected method <see cref="DataGridViewCell.Clone"/> does not return an object
        /// that can be cast to this type of object.
        /// </exception>
        public override Object Clone()
        {
            // base.Clone builds the copy through the runtime type, so a null from the cast means
            // that type does not derive from this cell. Throwing here stops a half-built copy from
            // being returned.
            DataGridViewRichTextBoxCell richTextBoxCell = base.Clone() as DataGridViewRichTextBoxCell;
            if (richTextBoxCell == null)
                throw new InvalidCastException();
            // Copy properties
            richTextBoxCell.DetectUrls = this.DetectUrls;
            richTextBoxCell.AllowSelectContentPart = this.AllowSelectContentPart;
            // The context menu is shared by reference, so the clone and the original show the same
            // menu instance.
            richTextBoxCell.CellContextMenuStrip = this.CellContextMenuStrip;
            richTextBoxCell.ContentReadOnly = this.ContentReadOnly;
            return richTextBoxCell;
        }

        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        /// <returns>
        /// A string that represents the current object.
        /// </returns>
        public override string ToString()
        {
            StringBuilder builder = new StringBuilder(64);
            builder.Append("DataGridViewRichTextBoxCell { ColumnIndex=");
            builder.Append(this.ColumnIndex.ToString(System.Globalization.CultureInfo.CurrentCulture));
            builder.Append(", RowIndex=");
            builder.Append(this.RowIndex.ToString(System.Globalization.CultureInfo.CurrentCulture));
            builder.Append(" }");
            return builder.ToString();
        }

        /// <summary>
        /// Removes the cell's editing control from the <see cref="DataGridView"/>.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void DetachEditingControl()
        {
            // Detaching with no grid or no editing control is treated as a caller error, as in the
            // base cell.
            DataGridView dataGridView = this.DataGridView;
            if (dataGridView == null || dataGridView.EditingControl == null)
                throw new InvalidOperationException();

            // Set control properties
            RichTextBox richTextBox = dataGridView.EditingControl as RichTextBox;
            // The undo history is cleared before the control is handed back to the grid, so edits
            // from this cell cannot be undone into the next cell that reuses the control.
            if (richTextBox != null)
                richTextBox.ClearUndo();

            // Call the base DetachEditingControl
            base.DetachEditingControl();
        }

        /// <summary>
        /// When overridden in a derived class, attaches and initializes a hosted control in a
        /// <see cref="DataGridView"/> for cell editing.
        /// </summary>
        /// <param name="rowIndex">
        /// The index of the row being edited.
        /// </param>
        /// <param name="initialFormattedValue">
        /// <see cref="System.Object"/> that represents the formatted value of the cell when editing is
        /// started.
        /// </param>
        /// <param name="dataGridViewCellStyle">
        /// The <see cref="DataGridViewCellStyle"/> in effect for the cell.
        /// </param>
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "2#")]
        public override void InitializeEditingControl(int rowIndex, [CanBeNull] object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle)
        {
            DataGridViewRichTextBoxEditingControl editingControl =
                this.DataGridView == null ? null : this.DataGridView.EditingControl as DataGridViewRichTextBoxEditingControl;

            // TextInitializing stays true while the base class and the property setup push text
            // into the control, and is reset only after both are done. The editing control can
            // then tell setup text apart from user edits.
            if (editingControl != null)
                editingControl.TextInitializing = true;
            base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);

            if (editingControl != null)
            {
                // Set properties
                editingControl.IsRtf = SetRichTextBoxProperties(editingControl, this.Style, -1, -1, false, this.OwningRow != null && this.OwningRow.Selected,
                                                                DataGridViewPaintParts.Background | DataGridViewPaintParts.SelectionBackground,
                                                                this.Value == null || this.Value is System.DBNull ? this.DefaultNewRowValue as string : this.Value as string);
            }
            if (editingControl != null)
                editingControl.TextInitializing = false;
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "8")]
        protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex, DataGridViewElementStates cellState,
            [CanBeNull] object value, [CanBeNull] object formattedValue, [CanBeNull] string errorText, DataGridViewCellStyle cellStyle,
            DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
        {
            if (this.DataGridView == null)
                return;

            // Paint cell parts without the content
            base.Paint(graphics, clipBounds, cellBounds, rowIndex, cellState,
                value, formattedValue, errorText, cellStyle, advancedBorderStyle,
                paintParts & ~(DataGridViewPaintParts.ContentForeground | DataGridViewPaintParts.ErrorIcon));

            // If the cell is in editing mode, there is nothing else to paint
            Point currentCell = this.DataGridView.CurrentCellAddress;
            bool cellCurrent = currentCell.X == this.ColumnIndex && currentCell.Y == rowIndex;
            // While this cell is being edited, the hosted control covers it, so only the base
            // parts are painted.
            bool cellEdited = cellCurrent && this.DataGridView.EditingControl != null;
            if (!cellEdited)
            {
                // Paint the content of the cell
                if (PartPainted(paintParts, DataGridViewPaintParts.ContentForeground))
                {
                    // Remove the borders from the cellBounds
                    Rectangle borderWidths = this.BorderWidths(advancedBorderStyle);
                    Rectangle cellContentBounds = cellBounds;
                    cellContentBounds.Offset(borderWidths.X, borderWidths.Y);
                    cellContentBounds.Width -= borderWidths.Right;
                    cellContentBounds.Height -= borderWidths.Bottom;

                    // Adjust cell content bounds
                    if (cellStyle.Padding != Padding.Empty)
                    {
                        if (this.DataGridView.RightToLeft == RightToLeft.Yes)
                        {
                            // In right to left layout the right padding is the leading edge, so it
                            // becomes the x offset.
                            cellContentBounds.Offset(cellStyle.Padding.Right, cellStyle.Padding.Top);
                        }
                        else
                        {
                            cellContentBounds.Offset(cellStyle.Padding.Left, cellStyle.Padding.Top);
                        }
                        cellContentBounds.Width -= cellStyle.Padding.Horizontal;
                        cellContentBounds.Height -= cellStyle.Padding.Vertical;
                    }

                    // Insets the content by one pixel on each side horizontally, matching the
                    // bounds used for the editing control so the text does not shift when editing
                    // starts.
                    cellContentBounds = GetAdjustedEditingControlBounds(cellContentBounds, cellStyle);

                    // Set temp parent
                    if (_paintingRichTextBox.Parent == null || !_paintingRichTextBox.Parent.Visible)
                        _paintingRichTextBox.Parent = this.DataGridView;

                    // Set properties
                    Rectangle contentBounds = this.ContentBounds;
                    bool cellSelected = (cellState & DataGridViewElementStates.Selected) != DataGridViewElementStates.None;
                    _paintingRichTextBox.ScrollBars = RichTextBoxScrollBars.Both;
                    // The size is capped by ContentBounds as well as the cell content area, so the
                    // box is never laid out larger than either.
                    SetRichTextBoxProperties(_paintingRichTextBox, cellStyle,
                        Math.Min(cellContentBounds.Width, contentBounds.Width), Math.Min(cellContentBounds.Height, contentBounds.Height),
                        true, cellSelected, paintParts, formattedValue);

                    // Get text block
                    Rectangle textBlockBounds = new Rectangle(0, 0, cellContentBounds.Width, cellContentBounds.Height);

                    // Paint the content
                    if (textBlockBounds.Width > 0 && textBlockBounds.Height > 0)
                    {
                        // Forced scroll bars and fixed size keep the printed layout the same width
                        // as the area it is drawn into.
                        _paintingRichTextBox.ScrollBars = RichTextBoxScrollBars.ForcedBoth;
                        _paintingRichTextBox.AutoSize = false;

                        // Print
                        using (Image displayData = RichTextBoxPrinter.Print(_paintingRichTextBox, cellContentBounds.Width, cellContentBounds.Height))
                        {
                            if (displayData != null)
                                graphics.DrawImage(displayData, new Rectangle(cellContentBounds.Location, cellContentBounds.Size), textBlockBounds, GraphicsUnit.Pixel);
                        }
                    }
                }

                // Paint the error icon
                if (PartPainted(paintParts, DataGridViewPaintParts.ErrorIcon))
                {
                    base.Paint(graphics, clipBounds, cellBounds, rowIndex, cellState, value, formattedValue, errorText, cellStyle, advancedBorderStyle,
                               DataGridViewPaintParts.ErrorIcon);
                }
            }
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "0#")]
        protected override void OnMouseClick(DataGridViewCellMouseEventArgs e)
        {
            // Cell click - select row
            if (this.DataGridView != null)
                this.DataGridView.Rows[e.RowIndex].Selected = true;
            base.OnMouseClick(e);
        }

        /// <summary>
        /// Returns what UpdateText reports for the text, which InitializeEditingControl stores as
        /// IsRtf. Colors use the selection colors only when the selection background is painted and
        /// the cell is selected.
        /// </summary>
        private bool SetRichTextBoxProperties([NotNull] RichTextBox richTextBox, [CanBeNull] DataGridViewCellStyle cellStyle,
             int width, int height, bool setHideLocation, bool cellSelected, DataGridViewPaintParts paintParts, [CanBeNull] object formattedValue)
        {
            // Set cell font
            if (cellStyle != null && cellStyle.Font != null)
                richTextBox.Font = cellStyle.Font;

            // Set cell color
            Color foreColor = Color.Empty, backColor = Color.Empty;
            if (cellStyle != null)
            {
                if (PartPainted(paintParts, DataGridViewPaintParts.SelectionBackground) && cellSelected)
                {
                    backColor = cellStyle.SelectionBackColor;
                    foreColor = cellStyle.SelectionForeColor;
                }
                else
                {
                    backColor = cellStyle.BackColor;
                    foreColor = cellStyle.ForeColor;
                }
            }

            // Set Background color
            if (PartPainted(paintParts, DataGridViewPaintParts.Background))
            {
                // No color opacity
                if (backColor.A < 255)
                    backColor = Color.FromArgb(255, backColor);

                // Set Background color
                if (backColor == Color.Empty)
                    _paintingRichTextBox.ResetBackColor();
                else
                    _paintingRichTextBox.BackColor = backColor;

                // Set Foreground color
                if (foreColor == Color.Empty)
                    _paintingRichTextBox.ResetForeColor();
                else
                    _paintingRichTextBox.ForeColor = foreColor;
            }

            // Width
            if (width > -1)
                richTextBox.Width = width;

            // Height
            if (height > -1)
                richTextBox.Height = height;
            // Paint
            if (this.DataGridView != null)
                richTextBox.RightToLeft = this.DataGridView.RightToLeft;
            // Force the location to hide the code line
            if (setHideLocation)
                richTextBox.Location = new Point(0, 10000);

            // Text
            return richTextBox.UpdateText(formattedValue as string);
        }

        [SuppressMessage("Microsoft.Performance", "CA1804:RemoveUnusedLocals", MessageId = "x")]
        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "maxRatio")]
        [SuppressMessage("Microsoft.Reliability", "CA2004:RemoveCallsToGCKeepAlive")]
        private Size MeasureRichText([CanBeNull] [LocalizationRequired(true)] string text, [CanBeNull] DataGridViewCellStyle cellStyle,
            int width, int height, float maxRatio)
        {
            // Zero or negative sizes mean unlimited. They become 10 pixels, and the check below
            // uses that value to tell that both sizes are unlimited.
            if (width <= 0)
                width = 10;
            if (height <= 0)
                height = 10;
            // Word wrap is off only when both sizes fell back to the 10 pixel placeholder, so a
            // fully unconstrained measure lays the text out on one line per paragraph and the
            // reported width is the natural text width.
            _paintingRichTextBox.WordWrap = width != 10 || height != 10;
            _paintingRichTextBox.ScrollBars = RichTextBoxScrollBars.None;
            // The tag is cleared so a rectangle left over from an earlier measure is never taken
            // as this one; only a ContentsResized raised during this call refills it.
            _paintingRichTextBox.Tag = null;
            SetRichTextBoxProperties(_paintingRichTextBox, cellStyle, width, height, true, Selected, DataGridViewPaintParts.None, text);

            // Must update content bound size
            string __ = _paintingRichTextBox.Rtf;
            if (_paintingRichTextBox.Tag is Rectangle)
            {
                Rectangle cellSection = (Rectangle) _paintingRichTextBox.Tag;
                // The vertical scroll bar width is added to the content width so the text still
                // fits when the box shows a scroll bar. For example a 120 pixel wide content
                // rectangle with a 17 pixel scroll bar gives a preferred width of 137.
                return new Size(cellSection.Width + System.Windows.Forms.SystemInformation.VerticalScrollBarWidth, cellSection.Height);
            }
            GC.KeepAlive(__);
            // An empty size is returned when no resize event arrived, so the caller then adds only
            // borders, padding and margins.
            return Size.Empty;
        }

        /// <summary>
        /// Gets a value indicating what dimension is unconstrained by the given constraint.
        /// </summary>
        /// <param name="constraintSize">The constraint Size.</param>
        /// <returns>FreeDimension.Height is only height is unconstrained.
        /// FreeDimension.Width if only width is uncontrained.
        /// FreeDimension.Both if both are unconstrained.
        /// FreeDimension.Invalid if neither are unconstrained.</returns>
        internal static DataGridViewFreeDimension GetFreeDimensionFromConstraint(Size constraintSize)
        {
            // Follows the grid's rule that 0 in a constraint dimension means free. Any negative
            // value, or both dimensions fixed, gives Invalid.
            if (constraintSize.Width < 0)
                return DataGridViewFreeDimension.Invalid;
            if (constraintSize.Height < 0)
                return DataGridViewFreeDimension.Invalid;
            if (constraintSize.Width == 0)
            {
                if (constraintSize.Height == 0)
                    return DataGridViewFreeDimension.Both;
                else
                    return DataGridViewFreeDimension.Width;
            }
            else
            {
                if (constraintSize.Height == 0)
                    return DataGridViewFreeDimension.Height;
                else
                    return DataGridViewFreeDimension.Invalid;
            }
        }

        /// <summary>
        /// Gets the standard border width information when the cell has an empty DataGridViewAdvancedBorderStyle
        /// </summary>
        /// <returns>
        /// The standard border width information in a Rectangle with the Y property holding the cell border
        /// top width, the X property the cell border left width, the Width property the cell border bottom width
        /// and the Height property the cell border right width.
        /// </returns>
        internal Rectangle StdBorderWidths
        {
            get
            {
                if (this.DataGridView != null)
                {
                    if (this.DataGridView.AdvancedCellBorderStyle != null)
                    {
                        // Synthesize the standard cell borders
                        DataGridViewAdvancedBorderStyle original = new DataGridViewAdvancedBorderStyle();
                        // The grid's own advanced border style is adjusted as if the cell had no
                        // neighbors on any side. The result is the border of a lone cell, so
                        // sizing does not depend on which cells sit next to it.
                        DataGridViewAdvancedBorderStyle standard = this.AdjustCellBorderStyle(
                            this.DataGridView.AdvancedCellBorderStyle, original, false, false, false, false);
                        return this.BorderWidths(standard);
                    }
                }
                return Rectangle.Empty;
            }
        }

        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "0#")]
        [SuppressMessage("Microsoft.Globalization", "CA1303:Do not pass literals as localized parameters", MessageId = "BriviNex.BaseLib.Forms.DataGridViewRichTextBoxCell.MeasureRichText(System.String,System.Windows.Forms.DataGridViewCellStyle,System.Int32,System.Int32,System.Single)")]
        protected override Size GetPreferredSize(Graphics graphics, [CanBeNull] DataGridViewCellStyle cellStyle, int rowIndex, Size constraintSize)
        {
            Size preferredSize;

            // Returning -1,-1 with no grid matches the base cell's result for an unattached cell.
            if (this.DataGridView == null)
                return new Size(-1, -1);
            if (cellStyle == null)
                throw new ArgumentNullException(nameof(cellStyle));

            // Retrieve the cell's borders. We want to use the standard borders, not the ones put on by adjoining cells.
            Rectangle borderWidths = this.StdBorderWidths;
            int horizontalBorderAndPadding =
                borderWidths.Left + borderWidths.Width + cellStyle.Padding.Horizontal;
            int verticalBorderAndPadding =
                borderWidths.Top + borderWidths.Height + cellStyle.Padding.Vertical;
            DataGridViewRichTextBoxCell.DataGridViewFreeDimension freeDimension =
                 GetFreeDimensionFromConstraint(constraintSize);

            // A value that is not a string is measured like empty text. Empty text is measured as
            // one space, so an empty cell still gets the height of one line.
            object value = this.Value as string;
            string valueStr = (string)value;
            if (string.IsNullOrEmpty(valueStr))
                valueStr = " "; // Only one whitespace to get measure.

            // Wrapping only matters for text longer than one character. Otherwise every case
            // measures without limits.
            if (cellStyle.WrapMode == DataGridViewTriState.True && valueStr.Length > 1)
            {
                switch (freeDimension)
                {
                    case DataGridViewRichTextBoxCell.DataGridViewFreeDimension.Width:
                        Size textSize = this.MeasureRichText(valueStr, cellStyle,
                                                           0, //     unlimited width
                                                           Math.Max(1, constraintSize.Height - verticalBorderAndPadding - 1 - 1),
                                                     // cell height minus borders and padding
                                                     // minus margins
                                                           0);     // max ratio
                        preferredSize = new Size(textSize.Width, 0);
                        break;
                    case DataGridViewRichTextBoxCell.DataGridViewFreeDimension.Height:
                        // Only the free dimension of the measured size is kept. The fixed one is
                        // left at 0, as the grid expects.
                        preferredSize = new Size(0,
                                                 this.MeasureRichText(valueStr, cellStyle,
                                                                     Math.Max(1, constraintSize.Width - horizontalBorderAndPadding),
                                                           // cell width minus borders and padding
                                                                  0, //     unlimited height
                                                                  0).Height); // Max ratio
                        break;
                    default:
                        preferredSize = this.MeasureRichText(valueStr, cellStyle,
                                                                 0, //     unlimited width
                                                                 0, //     unlimited height
                                                                 5); // Max ratio
                        break;
                }
            }
            else
            {
                switch (freeDimension)
                {
                    case DataGridViewRichTextBoxCell.DataGridViewFreeDimension.Width:
                        Size textSize = this.MeasureRichText(valueStr, cellStyle, 0, 0, 0);
                        preferredSize = new Size(textSize.Width, 0);
                        break;
                    case DataGridViewRichTextBoxCell.DataGridViewFreeDimension.Height:
                        preferredSize = new Size(0, this.MeasureRichText(valueStr, cellStyle, 0, 0, 0).Height);
                        break;
                    default:
                        preferredSize = this.MeasureRichText(valueStr, cellStyle, 0, 0, 0);
                        break;
                }
            }
            if (freeDimension != DataGridViewRichTextBoxCell.DataGridViewFreeDimension.Height)
            {
                preferredSize.Width += horizontalBorderAndPadding;
                // Making sure 'preferredSize.Width' includes the width of the error icon if it is large enough
                if (this.DataGridView.ShowCellErrors)
                {
                    // The width is kept at least large enough for the error icon and its margins
                    // on both sides. For example 4 pixels of borders and padding give at least 4 +
                    // 4*2 + 12 = 24.
                    preferredSize.Width = Math.Max(preferredSize.Width,
                                                   horizontalBorderAndPadding + DATAGRIDVIEWCELL_iconMarginWidth * 2 + DATAGRIDVIEWCELL_iconsWidth);
                }
            }
            if (freeDimension != DataGridViewRichTextBoxCell.DataGridViewFreeDimension.Width)
            {
                // With wrapping the top text margin is 1 pixel, without it 2. The bottom margin of
                // 1 and the borders and padding are added in both cases.
                int extraHeight = cellStyle.WrapMode == DataGridViewTriState.True ? DATAGRIDVIEWTEXTBOXCELL_verticalTextMarginTopWithWrapping : DATAGRIDVIEWTEXTBOXCELL_verticalTextMarginTopWithoutWrapping;
                preferredSize.Height += extraHeight + DATAGRIDVIEWTEXTBOXCELL_verticalTextMarginBottom + verticalBorderAndPadding;
                // Making sure 'preferredSize.Height' includes the height of the error icon if it is large enough
                if (this.DataGridView.ShowCellErrors)
                {
                    preferredSize.Height = Math.Max(preferredSize.Height,
                                                    verticalBorderAndPadding + DATAGRIDVIEWCELL_iconMarginHeight * 2 + DATAGRIDVIEWCELL_iconsHeight);
                }
            }

            // The height is capped at the grid's height minus the column header height, so one row
            // can never grow taller than the grid's client area.
            int maxPreferredHeight = this.DataGridView.Height - this.DataGridView.ColumnHeadersHeight;
            if (preferredSize.Height > maxPreferredHeight)
                preferredSize.Height = maxPreferredHeight;

            return preferredSize;
        }

        // Utility functions are below

        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "cellStyle")]
        private static Rectangle GetAdjustedEditingControlBounds(Rectangle editingControlBounds, [CanBeNull] DataGridViewCellStyle cellStyle)
        {
            // Shrinks the bounds by one pixel on each side horizontally, never to a negative
            // width. The style is not used.
            editingControlBounds.X += 1;
            editingControlBounds.Width = Math.Max(0, editingControlBounds.Width - 2);
            return editingControlBounds;
        }

        private static bool PartPainted(DataGridViewPaintParts paintParts, DataGridViewPaintParts paintPart)
        {
            return (paintParts & paintPart) != 0;
        }

        /// <summary>
        /// Gets the type of the hosted editing control.
        /// </summary>
        /// <value>
        /// The <b>Type</b> representing the type of the hosted editing control.
        /// </value>
        [NotNull]
        public override Type EditType
        {
            get
            {
                return typeof(DataGridViewRichTextBoxEditingControl);
            }
        }

        /// <summary>
        /// Gets the type of the cell's <see cref="DataGridViewCell.Value"/>.
        /// </summary>
        /// <value>
        /// The <see cref="Type"/> representing the value type.
        /// </value>
        [NotNull]
        public override Type ValueType
        {
            get
            {
                return typeof(string);
            }
        }
    }
}
