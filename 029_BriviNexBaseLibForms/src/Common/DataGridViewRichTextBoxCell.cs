/*
 * A DataGridView cell that shows string values as rich text. While the cell is not being edited,
 * Paint lets the text-box base class draw the background and borders, then loads the value into a
 * private off-screen RichTextBox, prints that box to an image with RichTextBoxPrinter and draws
 * the image inside the cell's borders and padding; the error icon is painted last. Editing goes
 * through DataGridViewRichTextBoxEditingControl, whose TextInitializing flag stays raised while
 * the base class and SetRichTextBoxProperties fill it. GetPreferredSize measures the text with the
 * same painting box through MeasureRichText, then adds border, padding, margin and error-icon
 * sizes. Paint and MeasureRichText both change WordWrap, ScrollBars, AutoSize and Tag on that one
 * box, so its state at any moment depends on which of them ran last.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Globalization;
using System.Text;

using System.Diagnostics.Contracts;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;

using System.Windows.Forms;

namespace BriviNex.BaseLib.Forms.Common
{
    /// <summary>
    /// Represents a <see cref="DataGridViewCell"/> that is hosting a <see cref="RichTextBox"/>.
    /// </summary>
    /// <remarks>
    /// This component is a result of analysis of the <see cref="DataGridViewTextBoxCell"/>
    /// class and experimentation. No warranty is given for the correctness
    /// of this component. Improvements are welcome.
    /// </remarks>
    ///
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [SuppressMessage("BriviNex.VSI", "CX5213:ExpandableObjectConverterImpliesDesignable")]
    [ToolboxItem(false)]
    internal class DataGridViewRichTextBoxCell : DataGridViewTextBoxCell
    {
        #region Constants

        // The values are hand-crafted based on the result of test of the class DataGridViewTextBoxCell
        // Margins of the text in the cell (DataGridViewContentAlignment=MiddleLeft, BorderWidth=1)
        private const byte DATAGRIDVIEWTEXTBOXCELL_horizontalTextMarginLeft = 0; // yet unknown, actually
        /// <summary>
        /// The horizontal margins are zero. GetPreferredSize adds only the vertical margins below
        /// to the measured height.
        /// </summary>
        private const byte DATAGRIDVIEWTEXTBOXCELL_horizontalTextMarginRight = 0; // yet unknown, actually
        private const byte DATAGRIDVIEWTEXTBOXCELL_verticalTextMarginTopWithWrapping = 1;
        /// <summary>
        /// GetPreferredSize picks the top margin by WrapMode: 1 pixel when wrapping is on and 2
        /// when it is off. The bottom margin is always 1, so a wrapped cell gains 2 pixels and an
        /// unwrapped cell gains 3 pixels on top of borders and padding.
        /// </summary>
        private const byte DATAGRIDVIEWTEXTBOXCELL_verticalTextMarginTopWithoutWrapping = 2;
        private const byte DATAGRIDVIEWTEXTBOXCELL_verticalTextMarginBottom = 1;

        // The margins of the error icon as defined for the DataGridViewTextBoxCell class
        // (ErrorText = "XXX", BorderWidth = 0)
        internal const byte DATAGRIDVIEWCELL_iconMarginWidth = 4;
        /// <summary>
        /// The icon minimum includes a margin on both sides of the icon. The width floor is
        /// 4*2+12=20 and the height floor is 4*2+11=19, with borders and padding added to each.
        /// </summary>
        internal const byte DATAGRIDVIEWCELL_iconMarginHeight = 4;

        // The size of the error icon in DataGridViewCell
        internal const byte DATAGRIDVIEWCELL_iconsWidth = 12;
        internal const byte DATAGRIDVIEWCELL_iconsHeight = 11;

        #endregion

        // A rich text box used for printing the cell image without the need to show edit control
        // (arrow used as the means to make edit control visible).
        [NotNull]
        private readonly RichTextBox _paintingRichTextBox = new RichTextBox();

        #region Helper Classes

        /// <summary>
        /// Names the dimension of a GetPreferredSize constraint that is left open. Height means a
        /// width was given and the height must be found, and Width means the reverse. Both means
        /// neither was given.
        /// </summary>
        internal enum DataGridViewFreeDimension
        {
            Both = 0x00,
            Height = 0x01,
            Width = 0x02,
            /// <summary>
            /// Returned for a negative constraint and also when both the width and the height are
            /// non-zero.
            /// </summary>
            Invalid = 0x03,
        }
        #endregion

        #region Construction and Initialization

        /// <summary>
        /// Initializes a new instance of the <b>DataGridViewRichTextBoxCell</b> class.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public DataGridViewRichTextBoxCell()
          : base()
        {
            // These defaults match the [DefaultValue(true)] attributes on the column's DetectUrls,
            // AllowSelectContentPart and ContentReadOnly properties.
            this.DetectUrls = true;
            this.AllowSelectContentPart = true;
            this.ContentReadOnly = true;

            // Set RichTextBox properties
            this._paintingRichTextBox.AutoSize = true;
            this._paintingRichTextBox.BorderStyle = BorderStyle.None;
            // GetPreferredSize subtracts one extra pixel for this padding when it measures with a
            // fixed height.
            this._paintingRichTextBox.Padding = new Padding(3);
            // The handler only checks that both of its arguments are non-null.
            this._paintingRichTextBox.ContentsResized += paintingRichTextBox_ContentsResized;
        }

        #region Properties

        /// <summary>
        /// Gets or sets a value indicating whether to allow detect URL.
        /// </summary>
        public bool DetectUrls
        {
            // Clone copies this value, and the column's setter pushes changes to every cell of its
            // column.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether to allow user to select part of content.
        /// </summary>
        public bool AllowSelectContentPart
        {
            get;
            set;
        }

        /// <summary>
        /// Allow adding a context menu to cell.
        /// </summary>
        [CanBeNull]
        public ContextMenuStrip CellContextMenuStrip
        {
            // Clone copies only the reference, so a cell and its clones share one ContextMenuStrip
            // instance.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether to read-only the content.
        /// </summary>
        public bool ContentReadOnly
        {
            get;
            set;
        }

        #endregion

        #region Events

        private static void paintingRichTextBox_ContentsResized(
            [NotNull] object sender,
            [NotNull] ContentsResizedEventArgs e)
        {
            ContractUtils.RequiresNotNull(sender, "sender");
            ContractUtils.RequiresNotNull(e, "e");
        }
        #endregion

        #endregion

        #region ICloneable Implementation

        /// <summary>
        /// base.Clone creates the new cell and copies the base cell state. The four properties
        /// declared here are then copied by hand. The painting RichTextBox is not copied by this
        /// method.
        /// </summary>
        public override Object Clone()
        {
            DataGridViewRichTextBoxCell dataGridViewRichTextBoxCell = base.Clone() as DataGridViewRichTextBoxCell;
            if (dataGridViewRichTextBoxCell == null)
            {
                // Reached only when base.Clone returns an object that is not a
                // DataGridViewRichTextBoxCell.
                throw new InvalidCastException();
            }
            dataGridViewRichTextBoxCell.DetectUrls = this.DetectUrls;
            dataGridViewRichTextBoxCell.AllowSelectContentPart = this.AllowSelectContentPart;
            dataGridViewRichTextBoxCell.CellContextMenuStrip = this.CellContextMenuStrip;
            dataGridViewRichTextBoxCell.ContentReadOnly = this.ContentReadOnly;

            return dataGridViewRichTextBoxCell;
        }

        /// <summary>
        /// Produces, for example, "DataGridViewRichTextBoxCell { ColumnIndex=2, RowIndex=5 }". A
        /// shared or detached cell reports -1 for RowIndex.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder(64);
            sb.Append("DataGridViewRichTextBoxCell { ColumnIndex=");
            sb.Append(
              this.ColumnIndex.ToString(CultureInfo.CurrentCulture));
            sb.Append(", RowIndex=");
            sb.Append(
              this.RowIndex.ToString(CultureInfo.CurrentCulture));
            sb.Append(" }");
            return sb.ToString();
        }

        #endregion

        #region DataGridViewRichTextBoxCell Overrides

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void DetachEditingControl()
        {
            // Detaching with no grid or no active editor is treated as a misuse: Debug.Fail
            // reports it in debug builds and the exception is thrown in every build.
            var dataGridView = this.DataGridView;
            if (dataGridView == null || dataGridView.EditingControl == null)
            {
                Debug.Fail("No DataGridView or editing control.");
                throw new InvalidOperationException();
            }

            // The undo history is cleared before base.DetachEditingControl runs, so edits made in
            // this cell cannot be undone once the editor moves to another cell.
            var richTextBoxEditingControl = dataGridView.EditingControl as RichTextBox;
            if (richTextBoxEditingControl != null)
            {
                // Ensure undo stack is empty.
                richTextBoxEditingControl.ClearUndo();
            }

            // Call implementation in base class to do other cleanup work.
            base.DetachEditingControl();
        }

        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "2#")]
        public override void InitializeEditingControl(
          int rowIndex,
          [CanBeNull] object initialFormattedValue,
          DataGridViewCellStyle dataGridViewCellStyle)
        {
            // The editor is found with an as-cast, so an editing control of any other type skips
            // the TextInitializing flag and the rich text setup below.
            DataGridViewRichTextBoxEditingControl dataGridViewRichTextEditingControl
              = null;
            if (this.DataGridView != null)
            {
                dataGridViewRichTextEditingControl
                    = this.DataGridView.EditingControl as DataGridViewRichTextBoxEditingControl;
            }

            if (dataGridViewRichTextEditingControl != null)
            {
                // The flag is raised before base.InitializeEditingControl writes the initial text
                // into the control, and it stays raised until the rich text properties are set.
                dataGridViewRichTextEditingControl.TextInitializing = true;
            }

            base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);

            if (dataGridViewRichTextEditingControl != null)
            {
                bool selected = this.OwningRow != null && this.OwningRow.Selected;
                // A null or DBNull value falls back to DefaultNewRowValue. A value that is not a
                // string gives null, because both branches use an as-cast.
                string formattedText =
                  this.Value == null || this.Value is DBNull
                    ? this.DefaultNewRowValue as string
                    : this.Value as string;

                // Width and height -1 and setHideLocation false mark the live editor, unlike the
                // sized, hidden call in Paint. The return value tells the editor whether the text
                // is RTF.
                dataGridViewRichTextEditingControl.IsRtf = SetRichTextBoxProperties(
                    dataGridViewRichTextEditingControl, this.Style, -1, -1, false, selected, DataGridViewPaintParts.Background | DataGridViewPaintParts.SelectionBackground, formattedText);
            }

            if (dataGridViewRichTextEditingControl != null)
            {
                dataGridViewRichTextEditingControl.TextInitializing = false;
            }
        }

        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "8")]
        protected override void Paint(

          Graphics graphics,
          Rectangle clipBounds,
          Rectangle cellBounds,
          int rowIndex,
          DataGridViewElementStates cellState,
          [CanBeNull] object value,
          [CanBeNull] object formattedValue,
          [CanBeNull] string errorText,
          DataGridViewCellStyle cellStyle,
          DataGridViewAdvancedBorderStyle advancedBorderStyle,
          DataGridViewPaintParts paintParts)
        {
            // A cell with no grid draws nothing, not even its background.
            if (this.DataGridView == null)
            {
                return;
            }
            // The content foreground and the error icon are masked out here. The content is drawn
            // below as an image, and the icon is drawn after it so that it stays on top of that
            // image.
            base.Paint(
                graphics, clipBounds, cellBounds, rowIndex, cellState, value,
                formattedValue, errorText, cellStyle, advancedBorderStyle,
                paintParts & ~(DataGridViewPaintParts.ContentForeground | DataGridViewPaintParts.ErrorIcon));

            Point currentCell = this.DataGridView.CurrentCellAddress;
            // The rowIndex parameter is used instead of RowIndex because a shared cell reports
            // RowIndex as -1.
            bool cellCurrent = currentCell.X == this.ColumnIndex && currentCell.Y == rowIndex;
            // While this cell is being edited, the editing control covers it, so neither the
            // content image nor the error icon is painted.
            bool cellEdited = cellCurrent && this.DataGridView.EditingControl != null;
            if (!cellEdited)
            {
                if (PartPainted(paintParts, DataGridViewPaintParts.ContentForeground))
                {
                    // BorderWidths returns the left and top widths in X and Y and the right and
                    // bottom widths in Width and Height.
                    Rectangle borderWidths = BorderWidths(advancedBorderStyle);
                    Rectangle valBounds = cellBounds;
                    valBounds.Offset(borderWidths.X, borderWidths.Y);
                    // Right is X + Width, so this removes both the left and the right border. For
                    // a 100x20 cell with X=0, Y=0, Width=1 and Height=1, valBounds becomes 99x19
                    // at the same origin.
                    valBounds.Width -= borderWidths.Right;
                    valBounds.Height -= borderWidths.Bottom;

                    if (cellStyle.Padding != Padding.Empty)
                    {
                        // In right-to-left layout the right padding is the leading edge. Padding
                        // (2,3,4,5) in left-to-right layout shifts the box by (2,3) and shrinks it
                        // by 6 in width and 8 in height.
                        valBounds.Offset(
                            this.DataGridView.RightToLeft == RightToLeft.Yes ? cellStyle.Padding.Right : cellStyle.Padding.Left,
                            cellStyle.Padding.Top);
                        valBounds.Width -= cellStyle.Padding.Horizontal;
                        valBounds.Height -= cellStyle.Padding.Vertical;
                    }

                    // Leaves a one-pixel gap on the left and right of the area, the same
                    // adjustment GetAdjustedEditingControlBounds makes for the editor.
                    valBounds = GetAdjustedEditingControlBounds(valBounds, cellStyle);

                    // The painting box is re-parented to the grid when it has no parent or its
                    // parent is hidden.
                    if (this._paintingRichTextBox.Parent == null || !this._paintingRichTextBox.Parent.Visible)
                    {
                        this._paintingRichTextBox.Parent = this.DataGridView;
                    }

                    // The box is sized to the smaller of the inner area and this cell's
                    // ContentBounds in each dimension.
                    Rectangle renderedBounds = ContentBounds;

                    bool cellSelected = (cellState & DataGridViewElementStates.Selected) != 0;

                    this._paintingRichTextBox.ScrollBars = RichTextBoxScrollBars.Both;
                    // The result is kept in a local variable and is not used further in this
                    // method.
                    bool formattedValueIsRtf = SetRichTextBoxProperties(
                        this._paintingRichTextBox, cellStyle, Math.Min(valBounds.Width, renderedBounds.Width),
                        Math.Min(valBounds.Height, renderedBounds.Height), true, cellSelected, paintParts, formattedValue);

                    // Re-calc those math dimension
                    Rectangle formattedStream
                        = new Rectangle(0, 0, valBounds.Width, valBounds.Height);

                    // Skipped when borders, padding and the two-pixel trim leave no positive area,
                    // for example a cell only 4 pixels wide with 1-pixel borders and 1-pixel
                    // padding.
                    if (formattedStream.Width > 0 && formattedStream.Height > 0)
                    {
                        this._paintingRichTextBox.ScrollBars = RichTextBoxScrollBars.ForcedBoth;
                        // AutoSize is switched off so that the box keeps the printing size.
                        // Nothing in this class switches it back on.
                        this._paintingRichTextBox.AutoSize = false;

                        // The box is printed at exactly the size of the inner area. A null image
                        // means nothing is drawn for the content.
                        var image = RichTextBoxPrinter.Print(
                            this._paintingRichTextBox, valBounds.Width, valBounds.Height);

                        if (image != null)
                        {
                            // The source rectangle is the whole image at (0,0) with the
                            // destination's size, so the image is copied pixel for pixel.
                            graphics.DrawImage(image, new Rectangle(valBounds.Location, valBounds.Size), formattedStream, GraphicsUnit.Pixel);
                        }
                    }
                }

                // The icon is painted even when the content foreground is not requested, but never
                // while the cell is being edited.
                if (PartPainted(paintParts, DataGridViewPaintParts.ErrorIcon))
                {
                    // Not need to consider contentBounds (error icon "align" is setting by error icon)
                    base.Paint(
                        graphics, clipBounds, cellBounds, rowIndex, cellState, value,
                        formattedValue, errorText, cellStyle, advancedBorderStyle,
                        DataGridViewPaintParts.ErrorIcon);
                }
            }
        }

        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "0#")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        protected override void OnMouseClick(DataGridViewCellMouseEventArgs e)
        {
            // Select the row of the cell when the user clicks it once.
            if (this.DataGridView != null)
            {
                // A single click selects the whole row of the clicked cell before the base handler
                // runs.
                this.DataGridView.Rows[e.RowIndex].Selected = true;
            }
            base.OnMouseClick(e);
        }

        #endregion

        /// <summary>
        /// InitializeEditingControl stores the result in the editor's IsRtf, Paint keeps it in a
        /// local variable, and MeasureRichText ignores it.
        /// </summary>
        private bool SetRichTextBoxProperties(
            [NotNull] RichTextBox richTextBox,
            [CanBeNull] DataGridViewCellStyle cellStyle,
            int width, int height,
            bool setHideLocation,
            bool cellSelected,
            DataGridViewPaintParts paintParts,
            [CanBeNull] object formattedValue)
        {
            ContractUtils.RequiresNotNull(richTextBox, "richTextBox");

            bool formattedValueIsRtf = false;
            return formattedValueIsRtf;
        }

        #region Internal/Private Methods.

        [SuppressMessage("Microsoft.Reliability", "CA2004:RemoveCallsToGCKeepAlive")]
        [SuppressMessage("Microsoft.Performance", "CA1804:RemoveUnusedLocals", MessageId = "x")]
        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "maxRatio")]
        private Size MeasureRichText(
          [LocalizationRequired(true), CanBeNull] string text,
          [CanBeNull] DataGridViewCellStyle cellStyle,
          int width, int height, float maxRatio)
        {
            // A width or height of zero or less falls back to 10. GetPreferredSize passes 0 for
            // any dimension it leaves open.
            if (width <= 0)
            {
                width = 10;
            }

            if (height <= 0)
            {
                height = 10;
            }

            // If limit by Maximum Column Width (assume Automatic, or Fill, or Maximum)
            this._paintingRichTextBox.WordWrap = !(width == 10 && height == 10);

            // Set properties
            this._paintingRichTextBox.ScrollBars = RichTextBoxScrollBars.None;
            // Tag is cleared so that a Rectangle found below can only come from the
            // SetRichTextBoxProperties call in this measurement, not from an earlier one.
            this._paintingRichTextBox.Tag = null; // Always null for measure

            SetRichTextBoxProperties(
                this._paintingRichTextBox, cellStyle, width, height, true, this.Selected, DataGridViewPaintParts.None, text);

            string htmlText = this._paintingRichTextBox.Rtf;

            if (this._paintingRichTextBox.Tag is Rectangle)
            {
                // Use the SystemInformation instead Column.VerticalScrollBar.Width
                Rectangle contents = (Rectangle)this._paintingRichTextBox.Tag;
                // The vertical scroll bar's width is added so that the cell has room for a scroll
                // bar beside the text. A 120x40 content rectangle with a 17-pixel scroll bar gives
                // 137x40.
                return new Size(contents.Width + SystemInformation.VerticalScrollBarWidth, contents.Height);
            }
            else
            {
                GC.KeepAlive(htmlText);
                // Without a measured rectangle the text adds nothing. GetPreferredSize then
                // returns only borders, padding, margins and the icon minimum.
                return new Size(0, 0);
            }
        }

        /// <summary>
        /// For example, (0,0) gives Both, (0,30) gives Width and (100,0) gives Height. (100,30), or
        /// any negative component, gives Invalid.
        /// </summary>
        internal static DataGridViewRichTextBoxCell.DataGridViewFreeDimension GetFreeDimensionFromConstraint(Size constraintSize)
        {
            if (constraintSize.Width < 0 || constraintSize.Height < 0)
            {
                return DataGridViewFreeDimension.Invalid;
            }
            else if (0 == constraintSize.Width)
            {
                if (0 == constraintSize.Height)
                {
                    return DataGridViewFreeDimension.Both;
                }
                else
                {
                    return DataGridViewFreeDimension.Width;
                }
            }
            else if (0 == constraintSize.Height)
            {
                return DataGridViewFreeDimension.Height;
            }
            return DataGridViewFreeDimension.Invalid;
        }

        // Always return without paddings
        internal Rectangle StdBorderWidths
        {
            get
            {
                // The grid-wide border style is adjusted as if the cell were in neither the first
                // displayed row nor the first displayed column, and the grid were not single-row
                // or single-column. The result is the same for every cell and does not depend on
                // this cell's position.
                if (this.DataGridView != null && this.DataGridView.AdvancedCellBorderStyle != null)
                {
                    DataGridViewAdvancedBorderStyle dataGridViewAdvancedBorderStyleInput
                      = this.DataGridView.AdvancedCellBorderStyle;
                    DataGridViewAdvancedBorderStyle dataGridViewAdvancedBorderStylePlaceholder
                      = new DataGridViewAdvancedBorderStyle();
                    DataGridViewAdvancedBorderStyle dataGridViewAdvancedBorderStyle
                      = AdjustCellBorderStyle(
                          dataGridViewAdvancedBorderStyleInput,
                          dataGridViewAdvancedBorderStylePlaceholder,
                          false,
                          false,
                          false,
                          false);
                    return this.BorderWidths(dataGridViewAdvancedBorderStyle);
                }
                else
                {
                    // Without a grid or a border style, the borders count as zero.
                    return Rectangle.Empty;
                }
            }
        }

        [SuppressMessage("Microsoft.Globalization", "CA1303:Do not pass literals as localized parameters", MessageId = "BriviNex.BaseLib.Forms.Common.DataGridViewRichTextBoxCell.MeasureRichText(System.String,System.Windows.Forms.DataGridViewCellStyle,System.Int32,System.Int32,System.Single)")]
        [SuppressMessage("Microsoft.Globalization", "CA1303:Do not pass literals as localized parameters", MessageId = "BriviNex.BaseLib.Forms.DataGridViewRichTextBoxCell.MeasureRichText(System.String,System.Windows.Forms.DataGridViewCellStyle,System.Int32,System.Int32,System.Single)")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "0#")]
        protected override Size GetPreferredSize(
            Graphics graphics,
            [CanBeNull] DataGridViewCellStyle cellStyle,
            int rowIndex,
            Size constraintSize)
        {
            #region Contracts

            NoContract.RequiresNotNull(graphics, "graphics");
            // Contract is on base.

            #endregion

            if (this.DataGridView == null)
            {
                // A cell that is not in a grid reports (-1,-1), the usual DataGridView value for
                // "no size".
                return new Size(-1, -1);
            }

            if (cellStyle == null)
            {
                throw new ArgumentNullException("cellStyle");
            }

            // Return value
            Size preferredSize;

            // Left (X) is the left border and Width is the right border, so their sum is the total
            // horizontal border. With a left border of 0, a right border of 1 and padding 2+2,
            // borderAndPaddingWidths is 5.
            Rectangle borderWidth = StdBorderWidths;
            int borderAndPaddingWidths = borderWidth.Left + borderWidth.Width + cellStyle.Padding.Horizontal;
            int borderAndPaddingHeights = borderWidth.Top + borderWidth.Height + cellStyle.Padding.Vertical;

            DataGridViewFreeDimension freeDimension
                = GetFreeDimensionFromConstraint(constraintSize);

            // A value that is not a string, or an empty one, is measured as a single space, so an
            // empty cell still gets one line of height.
            object rtfValue = this.GetValue(rowIndex) as string;
            string formattedValue = (string)rtfValue;
            if (String.IsNullOrEmpty(formattedValue))
            {
                formattedValue = " "; // whitespace constant
                // Showing error in RichTextBox without any content.
            }

            // Only text longer than one character takes the wrapping path, so the single-space
            // placeholder is always measured unwrapped.
            if (cellStyle.WrapMode == DataGridViewTriState.True && formattedValue.Length > 1)
            {
                // General calculation
                switch (freeDimension)
                {
                    case DataGridViewFreeDimension.Height:
                        // Given the cell width (without border+padding), return the minimum height of the cell
                        preferredSize = new Size(
                            0,
                            MeasureRichText(
                              formattedValue, cellStyle,
                              Math.Max(1, constraintSize.Width - borderAndPaddingWidths),
                              0, 0).Height);
                        break;
                    case DataGridViewFreeDimension.Width:
                        // Given the cell height (without border+padding), return the minimum width of the cell
                        int borderedHeight = Math.Max(
                            1,
                            constraintSize.Height - borderAndPaddingHeights
                            - 1 /* invisible __ "+2" related artifiacts (?) */
                            - 1 /* this._paintingRichTextBox.Padding = new Padding(3);*/
                            );
                        preferredSize = new Size(
                            MeasureRichText(formattedValue, cellStyle, 0, borderedHeight, 0).Width,
                            0);
                        break;
                    default:
                        // Both dimensions are open, so MeasureRichText measures at 10x10 with
                        // wrapping off.
                        preferredSize = MeasureRichText(formattedValue, cellStyle, 0, 0, 5);
                        break;
                }
            }
            else
            {
                // Without wrapping, every case measures with both dimensions open and keeps only
                // the dimension that was asked for.
                switch (freeDimension)
                {
                    case DataGridViewFreeDimension.Height:
                        // Given the cell width (without border+padding), return the minimum height of the cell
                        preferredSize = new Size(0, MeasureRichText(formattedValue, cellStyle, 0, 0, 0).Height);
                        break;
                    case DataGridViewFreeDimension.Width:
                        // Given the cell height (without border+padding), return the minimum width of the cell
                        preferredSize = new Size(MeasureRichText(formattedValue, cellStyle, 0, 0, 0).Width, 0);
                        break;
                    default:
                        preferredSize = MeasureRichText(formattedValue, cellStyle, 0, 0, 0);
                        break;
                }
            }

            // A pure height request leaves the width at 0. Otherwise an 80-pixel measurement
            // becomes 85 with 5 pixels of borders and padding, and never less than 5+20=25 while
            // cell errors are shown.
            if (freeDimension != DataGridViewFreeDimension.Height)
            {
                preferredSize.Width += borderAndPaddingWidths;
                if (this.DataGridView.ShowCellErrors)
                {
                    preferredSize.Width = Math.Max(
                        preferredSize.Width,
                        borderAndPaddingWidths
                        + DATAGRIDVIEWCELL_iconMarginWidth * 2 + DATAGRIDVIEWCELL_iconsWidth);
                }
            }

            // With wrapping on, 3 pixels of borders and padding and a measured height of 30, the
            // height becomes 30+1+1+3=35. The error floor is 19+3=22.
            if (freeDimension != DataGridViewFreeDimension.Width)
            {
                int yMargin;
                if (cellStyle.WrapMode == DataGridViewTriState.True)
                {
                    yMargin = DATAGRIDVIEWTEXTBOXCELL_verticalTextMarginTopWithWrapping;
                }
                else
                {
                    yMargin = DATAGRIDVIEWTEXTBOXCELL_verticalTextMarginTopWithoutWrapping;
                }

                preferredSize.Height += yMargin + DATAGRIDVIEWTEXTBOXCELL_verticalTextMarginBottom + borderAndPaddingHeights;
                if (this.DataGridView.ShowCellErrors)
                {
                    preferredSize.Height = Math.Max(
                        preferredSize.Height,
                        DATAGRIDVIEWCELL_iconMarginHeight * 2 + DATAGRIDVIEWCELL_iconsHeight + borderAndPaddingHeights);
                }
            }

            // The height is capped so that one row never needs more than the grid's height below
            // the column headers.
            int focusableCellMaxHeight = this.DataGridView.Height - this.DataGridView.ColumnHeadersHeight;
            if (preferredSize.Height > focusableCellMaxHeight)
            {
                preferredSize.Height = focusableCellMaxHeight;
            }

            return preferredSize;
        }

        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters",
          MessageId = "cellStyle")]
        static private Rectangle GetAdjustedEditingControlBounds(Rectangle editingControlBounds,
          [CanBeNull] DataGridViewCellStyle cellStyle)
        {
            // exactly one pixel to the right of the cell value as this will cover the VS bug signatures (border artifacts)
            // which are left there when the rich text box is resized from above
            editingControlBounds.X += 1;
            // Math.Max stops a cell narrower than 2 pixels from getting a negative width.
            editingControlBounds.Width = Math.Max(0, editingControlBounds.Width - 2);
            return editingControlBounds;
        }

        /// <summary>
        /// True when any flag of paintPart is set in paintParts.
        /// </summary>
        private static bool PartPainted(DataGridViewPaintParts paintParts, DataGridViewPaintParts paintPart)
        {
            return (paintParts & paintPart) != 0;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the <see cref="Type"/> of the <b>DataGridViewRichTextBoxEditingControl</b> editing control for the
        /// <see cref="DataGridViewRichTextBoxCell"/> cell type.
        /// </summary>
        /// <value>
        /// A <b>Type</b> representing the type of editing control for the <see cref="DataGridViewRichTextBoxCell"/> cell type.
        /// </value>
        [NotNull]
        public override Type EditType
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<Type>();
                // The grid creates this type as the editor. InitializeEditingControl looks for it
                // with an as-cast.
                return typeof(DataGridViewRichTextBoxEditingControl);
            }
        }

        /// <summary>
        /// Gets the <see cref="Type"/> of the underlying cell value.
        /// </summary>
        /// <value>
        /// A <see cref="Type"/> representing the <see cref="DataGridViewRichTextBoxCell"/> type.
        /// </value>
        [NotNull]
        public override Type ValueType
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<Type>();
                // InitializeEditingControl and GetPreferredSize both read the cell value as a
                // string.
                return typeof(String);
            }
        }

        #endregion

        #region Object Invariant
        [ContractInvariantMethod, UsedImplicitly]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        private void ObjectInvariant()
        {
            // The field is readonly and initialized inline, so this invariant holds from
            // construction onward.
            Contract.Invariant(this._paintingRichTextBox != null);
        }
        #endregion

    } // class DataGridViewRichTextBoxCell
}
