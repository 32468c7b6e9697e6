/*
 * Shows a grid cell's string value as rich text. Paint loads the value into a hidden RichTextBox
 * parented to the grid, renders that box to a bitmap with RichTextBoxPrinter and draws the bitmap
 * into the cell's content area. GetPreferredSize measures with the same box: MeasureRichText sets
 * its size and text, and the ContentsResized handler stores the content rectangle in the box's
 * Tag, which is read back as the size. InitializeEditingControl fills the
 * DataGridViewRichTextBoxEditingControl through the same property-setting method. The box is
 * disposed when the cell leaves a grid and built again when it joins one; without Win32 windows,
 * painting and measuring use TextRenderer instead.
 */
using System;
using System.Drawing;
using JetBrains.Annotations;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Testing;
using System.Windows.Forms;
using BriviNex.BaseLib.Forms.Extensions;

namespace BriviNex.BaseLib.Forms.Common
{
	[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[System.ComponentModel.ToolboxItem(false)]
	internal class DataGridViewRichTextBoxCell : DataGridViewTextBoxCell
	{
		private const byte DATAGRIDVIEWTEXTBOXCELL_horizontalTextMarginLeft = 0;
		private const byte DATAGRIDVIEWTEXTBOXCELL_horizontalTextMarginRight = 0;
		/// <summary>
		/// GetPreferredSize adds the wrapping top margin (1) and the bottom margin (1) to the
		/// measured height; with wrapping off it uses a local top margin of 2 instead.
		/// </summary>
		private const byte DATAGRIDVIEWTEXTBOXCELL_verticalTextMarginTopWithWrapping = 1;
		private const byte DATAGRIDVIEWTEXTBOXCELL_verticalTextMarginTopWithoutWrapping = 2;
		private const byte DATAGRIDVIEWTEXTBOXCELL_verticalTextMarginBottom = 1;

		/// <summary>
		/// GetPreferredSize keeps room for the error icon: a width of at least 4 * 2 + 12 = 20 and
		/// a height of at least 4 * 2 + 11 = 19, each plus the border and padding space.
		/// </summary>
		internal const byte DATAGRIDVIEWCELL_iconMarginWidth = 4;
		internal const byte DATAGRIDVIEWCELL_iconMarginHeight = 4;
		internal const byte DATAGRIDVIEWCELL_iconsWidth = 12;
		internal const byte DATAGRIDVIEWCELL_iconsHeight = 11;

		/// <summary>
		/// One box per cell, shared by Paint and MeasureRichText, so its size, text, colours,
		/// scroll bars and Tag change on every call; Tag holds the last content rectangle reported
		/// by ContentsResized.
		/// </summary>
		[NotNull] private RichTextBox _paintingRichTextBox = new RichTextBox();

		/// <summary>
		/// Tells which dimension of a constraint size is free (given as 0); Invalid covers negative
		/// sizes and sizes with both dimensions non-zero.
		/// </summary>
		internal enum DataGridViewFreeDimension
		{
			Both = 0,
			Height,
			Width,
			Invalid,
		}

		public DataGridViewRichTextBoxCell()
			: base()
		{
			// The column constructor overwrites DetectUrls and AllowSelectContentPart on its
			// template cell with its own arguments.
			this.DetectUrls = true;
			this.AllowSelectContentPart = true;
			this.ContentReadOnly = true;

			SetUpPaintingRichTextBox();
		}

		/// <summary>
		/// Applies the fixed settings of the painting box, for a new cell and for a box made again
		/// after the cell was taken out of a grid.
		/// </summary>
		private void SetUpPaintingRichTextBox()
		{
			this._paintingRichTextBox.AutoSize = true;
			this._paintingRichTextBox.BorderStyle = BorderStyle.None;
			this._paintingRichTextBox.Padding = new Padding(3);
			// The handler writes the new content rectangle into the box's Tag, which is the only
			// way MeasureRichText gets a measured size.
			this._paintingRichTextBox.ContentsResized += paintingRichTextBox_ContentsResized;
		}

		protected override void OnDataGridViewChanged()
		{
			base.OnDataGridViewChanged();
			// A cell taken out of a grid drops its handler and disposes the box, so no window
			// stays alive for a detached cell.
			if (this.DataGridView == null)
			{
				this._paintingRichTextBox.ContentsResized -= paintingRichTextBox_ContentsResized;
				this._paintingRichTextBox.Dispose();
			}
			else if (this._paintingRichTextBox.IsDisposed)
			{
				// A disposed control can't be used again, so a cell that joins a grid after
				// leaving one gets a fresh box with the same fixed settings.
				this._paintingRichTextBox = new RichTextBox();
				SetUpPaintingRichTextBox();
			}
		}

		/// <summary>
		/// Plain stored values; Clone copies them and the column pushes its settings into each of
		/// its cells.
		/// </summary>
		public bool DetectUrls { get; set; }
		public bool AllowSelectContentPart { get; set; }

		[CanBeNull]
		public ContextMenuStrip CellContextMenuStrip { get; set; }
		public bool ContentReadOnly { get; set; }

		/// <summary>
		/// Static, so it works on whichever box raised the event; MeasureRichText clears Tag before
		/// loading text, so a null Tag afterwards means no resize was reported.
		/// </summary>
		private static void paintingRichTextBox_ContentsResized([NotNull] object sender, [NotNull] ContentsResizedEventArgs e)
		{
			RichTextBox typedSender = sender as RichTextBox;
			if (typedSender != null)
				typedSender.Tag = e.NewRectangle;
		}

		public override object Clone()
		{
			// base.Clone creates a new cell of the same type, whose constructor gives it its own
			// painting box; the four settings are then copied, and the context menu is shared by
			// reference.
			DataGridViewRichTextBoxCell destinationCell = base.Clone() as DataGridViewRichTextBoxCell;
			// ReSharper disable once EventExceptionNotDocumented
			if (destinationCell == null) throw new InvalidCastException();
			destinationCell.DetectUrls = this.DetectUrls;
			destinationCell.AllowSelectContentPart = this.AllowSelectContentPart;
			destinationCell.CellContextMenuStrip = this.CellContextMenuStrip;
			destinationCell.ContentReadOnly = this.ContentReadOnly;
			return destinationCell;
		}

		[MustUseReturnValue]
		public override String ToString()
		{
			// Gives for example "DataGridViewRichTextBoxCell { ColumnIndex=2, RowIndex=5 }".
			var stringBuilder = new System.Text.StringBuilder(64);
			stringBuilder.Append("DataGridViewRichTextBoxCell { ColumnIndex=");
			stringBuilder.Append(this.ColumnIndex.ToString(System.Globalization.CultureInfo.CurrentCulture));
			stringBuilder.Append(", RowIndex=");
			stringBuilder.Append(this.RowIndex.ToString(System.Globalization.CultureInfo.CurrentCulture));
			stringBuilder.Append(" }");
			return stringBuilder.ToString();
		}

		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		public override void DetachEditingControl()
		{
			// Throws when there is no grid or no editing control; otherwise clears the RichTextBox
			// undo buffer before the base detaches it, so the next cell edited with the reused
			// control starts with no undo history.
			var dataGridView = this.DataGridView;
			if ((dataGridView == null) || (dataGridView.EditingControl == null))
				throw new InvalidOperationException().SetErrorId("BriviNex.{FF5FF3D5}");
			var editingControl = dataGridView.EditingControl as RichTextBox;
			editingControl?.ClearUndo();
			base.DetachEditingControl();
		}

		public override void InitializeEditingControl(int rowIndex, [CanBeNull] object initialFormattedValue,
			DataGridViewCellStyle dataGridViewCellStyle)
		{
			// TextInitializing stays true through the base initialization and the text load, and
			// is cleared only after both.
			var editingControl = this.DataGridView?.EditingControl as DataGridViewRichTextBoxEditingControl;
			if (editingControl != null)
				editingControl.TextInitializing = true;
			base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);
			if (editingControl != null)
			{
				// Width and height of -1 leave the control's size alone and false keeps its
				// location; a null or DBNull value falls back to DefaultNewRowValue, and IsRtf
				// receives the result of UpdateText.
				editingControl.IsRtf = this.SetRichTextBoxProperties(editingControl, this.Style, -1, -1, false,
					this.OwningRow?.Selected ?? false,
					DataGridViewPaintParts.Background | DataGridViewPaintParts.SelectionBackground,
					(this.Value == null) || (this.Value is DBNull) ? this.DefaultNewRowValue as String : this.Value as String
				);
			}
			if (editingControl != null)
				editingControl.TextInitializing = false;
		}

		protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex,
			DataGridViewElementStates cellState, [CanBeNull] object value, [CanBeNull] object formattedValue, [CanBeNull] String errorText,
			DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts
			)
		{
			// A cell outside a grid draws nothing.
			if (this.DataGridView == null)
			{
				return;
			}
			// Under Mono EM_FORMATRANGE draws nothing, and sizing the painting box (a child of the
			// grid) lays out and so repaints the grid without end: the cell draws its text itself.
			if (!NativeMethods.HasWin32Windows)
			{
				base.Paint(graphics, clipBounds, cellBounds, rowIndex, cellState, value, formattedValue, errorText, cellStyle,
					advancedBorderStyle, paintParts & ~DataGridViewPaintParts.ContentForeground);
				// The text rectangle is inset by the style padding and one more pixel each way,
				// and uses the selection fore colour when the cell is selected.
				if (PartPainted(paintParts, DataGridViewPaintParts.ContentForeground))
					TextRenderer.DrawText(graphics, formattedValue as String, cellStyle.Font,
						new Rectangle(cellBounds.X + cellStyle.Padding.Left, cellBounds.Y + cellStyle.Padding.Top,
							cellBounds.Width - cellStyle.Padding.Horizontal - 1, cellBounds.Height - cellStyle.Padding.Vertical - 1),
						(cellState & DataGridViewElementStates.Selected) != 0 ? cellStyle.SelectionForeColor : cellStyle.ForeColor,
						TextFormatFlags.WordBreak | TextFormatFlags.EndEllipsis);
				return;
			}
			// The base draws everything but the content, which the printed rich text replaces
			// below.
			base.Paint(graphics, clipBounds, cellBounds, rowIndex, cellState, value, formattedValue, errorText, cellStyle,
				advancedBorderStyle, paintParts & ~(DataGridViewPaintParts.ContentBackground | DataGridViewPaintParts.ContentForeground)
			);

			Point point = this.DataGridView.CurrentCellAddress;
			// The content and error icon are skipped for the current cell while it is being
			// edited, since the editing control shows it.
			if (!(((point.X == this.ColumnIndex) && (point.Y == rowIndex)) && (this.DataGridView.EditingControl != null)))
			{
				if (PartPainted(paintParts, DataGridViewPaintParts.ContentForeground))
				{
					// BorderWidths holds left and top in X and Y and right and bottom in Width and
					// Height; bounds (10,5,100,20) with borders 0,0,1,1 become (10,5,99,19).
					Rectangle rectangle = this.BorderWidths(advancedBorderStyle);
					Rectangle rectangle2 = cellBounds;
					rectangle2.Offset(rectangle.X, rectangle.Y);
					rectangle2.Width -= rectangle.Right;
					rectangle2.Height -= rectangle.Bottom;
					if (cellStyle.Padding != Padding.Empty)
					{
						// With right-to-left layout the right padding becomes the leading offset.
						rectangle2.Offset(
							(this.DataGridView.RightToLeft == RightToLeft.Yes) ? cellStyle.Padding.Right : cellStyle.Padding.Left,
							cellStyle.Padding.Top
						);
						rectangle2.Width -= cellStyle.Padding.Horizontal;
						rectangle2.Height -= cellStyle.Padding.Vertical;
					}

					// Narrows the area by one pixel on each side, never below zero width.
					rectangle2 = GetAdjustedEditingControlBounds(rectangle2, cellStyle);
					
					// The box is given the grid as parent when it has none or its parent is
					// hidden.
					if (this._paintingRichTextBox.Parent == null || !this._paintingRichTextBox.Parent.Visible)
						this._paintingRichTextBox.Parent = this.DataGridView;

					Rectangle realContentBounds = this.ContentBounds;
					bool cellSelected = (cellState & DataGridViewElementStates.Selected) != 0;
					// Width and height are the smaller of the padded area and ContentBounds; the
					// true argument moves the box to (0, 10000), below any normal grid height.
					this._paintingRichTextBox.ScrollBars = RichTextBoxScrollBars.Both;
					SetRichTextBoxProperties(this._paintingRichTextBox, cellStyle, Math.Min(rectangle2.Width, realContentBounds.Width),
						Math.Min(rectangle2.Height, realContentBounds.Height), true, cellSelected, paintParts, formattedValue
					);

					var printingRectangle = new Rectangle(0, 0, rectangle2.Width, rectangle2.Height);
					// An area of zero or negative size prints nothing.
					if (printingRectangle.Width > 0 && printingRectangle.Height > 0)
					{
						this._paintingRichTextBox.ScrollBars = RichTextBoxScrollBars.ForcedBoth;
						this._paintingRichTextBox.AutoSize = false;
						// Print may return null, in which case nothing is drawn; otherwise the
						// bitmap is copied 1:1 from its top-left corner into the content area.
						var print = RichTextBoxPrinter.Print(this._paintingRichTextBox, rectangle2.Width, rectangle2.Height);
						if (print != null)
							graphics.DrawImage(print, new Rectangle(rectangle2.Location, rectangle2.Size), printingRectangle,
								GraphicsUnit.Pixel
							);
					}
				}
				// The error icon is painted again after the content so it sits on top of the rich
				// text.
				if (PartPainted(paintParts, DataGridViewPaintParts.ErrorIcon))
				{
					base.Paint(graphics, clipBounds, cellBounds, rowIndex, cellState, value, formattedValue, errorText, cellStyle,
						advancedBorderStyle, DataGridViewPaintParts.ErrorIcon
					);
				}
			}
		}

		protected override void OnMouseClick(DataGridViewCellMouseEventArgs e)
		{
			// ReSharper disable once EventExceptionNotDocumented
			DataGridView dataGridView = this.DataGridView;
			// Any click on the cell selects its whole row before base handling.
			if (dataGridView?.Rows[e.RowIndex] != null)
				dataGridView.Rows[e.RowIndex].Selected = true;

			base.OnMouseClick(e);
		}

		/// <summary>
		/// Loads a cell style and text into a RichTextBox and returns UpdateText's result. The font
		/// goes to the given box, but the colours are written to the painting box and only when the
		/// Background part is requested, so MeasureRichText, which passes None, leaves the colours
		/// alone. A width or height of -1 is left unchanged.
		/// </summary>
		private bool SetRichTextBoxProperties([NotNull] RichTextBox richTextBox, [CanBeNull] DataGridViewCellStyle cellStyle,	int width, int height,
			bool setHideLocation, bool cellSelected, DataGridViewPaintParts paintParts, [CanBeNull] object formattedValue
		)
		{
			if ((cellStyle != null) && (cellStyle.Font != null))
				richTextBox.Font = cellStyle.Font;

			Color empty;
			Color foreColor;
			if (cellStyle != null)
			{
				// Selection colours apply only when the SelectionBackground part is requested and
				// the cell is selected.
				if (PartPainted(paintParts, DataGridViewPaintParts.SelectionBackground) && cellSelected)
				{
					empty = cellStyle.SelectionBackColor;
					foreColor = cellStyle.SelectionForeColor;
				}
				else
				{
					empty = cellStyle.BackColor;
					foreColor = cellStyle.ForeColor;
				}
			}
			else
			{
				empty = Color.Empty;
				foreColor = Color.Empty;
			}

			if (PartPainted(paintParts, DataGridViewPaintParts.Background))
			{
				// RichTextBox rejects transparent back colours, so any alpha is raised to opaque:
				// an ARGB of (128, 255, 0, 0) becomes (255, 255, 0, 0).
				if (empty.A < Byte.MaxValue)
					empty = Color.FromArgb(Byte.MaxValue, empty);

				if (empty == Color.Empty)
				{
					this._paintingRichTextBox.ResetBackColor();
				}
				else
				{
					this._paintingRichTextBox.BackColor = empty;
				}

				if (foreColor == Color.Empty)
				{
					this._paintingRichTextBox.ResetForeColor();
				}
				else
				{
					this._paintingRichTextBox.ForeColor = foreColor;
				}
			}

			if (width > -1)
				richTextBox.Width = width;

			if (height > -1)
				richTextBox.Height = height;

			// ReSharper disable once EventExceptionNotDocumented
			if (this.DataGridView != null)
				richTextBox.RightToLeft = this.DataGridView.RightToLeft;
			if (setHideLocation)
			{
				// Keeps a box parented to the grid out of sight while it is used for painting or
				// measuring.
				richTextBox.Location = new Point(0, 10000);
			}
			return richTextBox.UpdateText(formattedValue as String);
		}

		/// <summary>
		/// Returns the text's content size as reported by ContentsResized, plus the vertical scroll
		/// bar width, or 0 x 0 when no resize was reported. For example, a content rectangle of 120
		/// x 17 with a 17-pixel scroll bar gives 137 x 17.
		/// </summary>
		private Size MeasureRichText([LocalizationRequired(true)][CanBeNull] String text, [CanBeNull] DataGridViewCellStyle cellStyle,
			int width, int height, float maxRatio
		)
		{
			// Under Mono a RichTextBox never raises ContentsResized: the text is measured as Paint
			// draws it there.
			if (!NativeMethods.HasWin32Windows)
				return TextRenderer.MeasureText(text, cellStyle?.Font);

			// A width or height of zero or less becomes 10; when both are 10, word wrap is turned
			// off, so the measured width is that of unwrapped lines.
			if (width <= 0)
				width = 10;

			if (height <= 0)
				height = 10;

			this._paintingRichTextBox.WordWrap = (width != 10) || (height != 10);
			this._paintingRichTextBox.ScrollBars = RichTextBoxScrollBars.None;
			this._paintingRichTextBox.Tag = null;
			SetRichTextBoxProperties(this._paintingRichTextBox, cellStyle, width, height, true, this.Selected,
				DataGridViewPaintParts.None, text
			);

			String richText = this._paintingRichTextBox.Rtf;

			object o = this._paintingRichTextBox.Tag;
			if (o is Rectangle)
			{
				var realContentBounds = (Rectangle) o;
				return new Size(realContentBounds.Width + SystemInformation.VerticalScrollBarWidth, realContentBounds.Height);
			}
			else
			{
				GC.KeepAlive(richText);
				return new Size(0, 0);
			}
		}

		/// <summary>
		/// Examples: (0,0) gives Both, (0,30) gives Width, (200,0) gives Height, (200,30) gives
		/// Invalid, and any negative value gives Invalid.
		/// </summary>
		internal static DataGridViewFreeDimension GetFreeDimensionFromConstraint(Size constraintSize)
		{
			if (constraintSize.Width < 0)
				return DataGridViewFreeDimension.Invalid;

			if (constraintSize.Height < 0)
				return DataGridViewFreeDimension.Invalid;

			if (constraintSize.Width == 0)
			{
				if (constraintSize.Height == 0)
					return DataGridViewFreeDimension.Both;
				return DataGridViewFreeDimension.Width;
			}
			if (constraintSize.Height == 0)
				return DataGridViewFreeDimension.Height;
			return DataGridViewFreeDimension.Invalid;
		}

		/// <summary>
		/// Border widths of a cell under the grid's advanced border style, adjusted as for a cell
		/// not in the first row or column; empty when there is no grid.
		/// </summary>
		internal Rectangle StdBorderWidths
		{
			get
			{
				// ReSharper disable once EventExceptionNotDocumented
				DataGridView dataGridView = this.DataGridView;
				if ((dataGridView != null) && (dataGridView.AdvancedCellBorderStyle != null))
				{
					var emptyAdvancedBorderStyle = new DataGridViewAdvancedBorderStyle();
					// ReSharper disable once EventExceptionNotDocumented
					DataGridViewAdvancedBorderStyle dataGridViewAdvancedBorderStyle = this.AdjustCellBorderStyle(
						this.DataGridView.AdvancedCellBorderStyle, emptyAdvancedBorderStyle, false, false, false, false
					);
					return this.BorderWidths(dataGridViewAdvancedBorderStyle);
				}
				return Rectangle.Empty;
			}
		}

		/// <summary>
		/// Returns -1 x -1 outside a grid. An empty value is measured as one space, and the
		/// wrapping branch needs more than one character. Example: no wrapping, both dimensions
		/// free, borders 0,0,1,1, no padding and a measured 137 x 17 give 138 wide and 17 + 2 + 1 +
		/// 1 = 21 high. The error icon minima (21 and 20) don't change this, and the height is then
		/// capped.
		/// </summary>
		protected override Size GetPreferredSize(Graphics graphics, [CanBeNull] DataGridViewCellStyle cellStyle, int rowIndex, Size constraintSize)
		{
			if (this.DataGridView == null)
			{
				return new Size(-1, -1);
			}
			if (cellStyle == null)
			{
				throw new ArgumentNullException("cellStyle").SetErrorId("BriviNex.{8FED3F31}");
			}
// ReSharper disable once EventExceptionNotDocumented
			Size result;
			var stdBorderWidths = this.StdBorderWidths;
			int xHorizontalEmptySpaces = stdBorderWidths.Left + stdBorderWidths.Width + cellStyle.Padding.Horizontal;
			int yVerticalEmptySpaces = stdBorderWidths.Top + stdBorderWidths.Height + cellStyle.Padding.Vertical;
			DataGridViewFreeDimension freeDimensionFromConstraint = GetFreeDimensionFromConstraint(constraintSize);
			var str = this.GetValue(rowIndex) as String;
			if (String.IsNullOrEmpty(str))
			{
				str = " ";
			}
			if ((cellStyle.WrapMode == DataGridViewTriState.True) && (str.Length > 1))
			{
				if (freeDimensionFromConstraint == DataGridViewFreeDimension.Height)
				{
					// With only the width fixed, the text is wrapped to that width minus border
					// and padding space; a constraint width of 200 with 10 pixels of space
					// measures at 190.
					result = new Size(0, this.MeasureRichText(str, cellStyle, Math.Max(1, constraintSize.Width - xHorizontalEmptySpaces), 0, 0.0f).Height);
				}
				else if (freeDimensionFromConstraint == DataGridViewFreeDimension.Width)
				{
					// With only the height fixed, the measuring height also drops one pixel and
					// the bottom margin, never below 1.
					result = new Size(this.MeasureRichText(str, cellStyle, 0, Math.Max(1, constraintSize.Height - yVerticalEmptySpaces - 1 - DATAGRIDVIEWTEXTBOXCELL_verticalTextMarginBottom), 0.0f).Width, 0);
				}
				else
				{
					result = this.MeasureRichText(str, cellStyle, 0, 0, 5.0f);
				}
			}
			else if (freeDimensionFromConstraint == DataGridViewFreeDimension.Height)
			{
				result = new Size(0, this.MeasureRichText(str, cellStyle, 0, 0, 0.0f).Height);
			}
			else if (freeDimensionFromConstraint == DataGridViewFreeDimension.Width)
			{
				result = new Size(this.MeasureRichText(str, cellStyle, 0, 0, 0.0f).Width, 0);
			}
			else
			{
				result = this.MeasureRichText(str, cellStyle, 0, 0, 0.0f);
			}
			// Adjust for padding, borders, and error icon
			if (freeDimensionFromConstraint != DataGridViewFreeDimension.Height)
			{
				result.Width += xHorizontalEmptySpaces;
				if (this.DataGridView.ShowCellErrors)
				{
					result.Width = Math.Max(result.Width, xHorizontalEmptySpaces + DATAGRIDVIEWCELL_iconMarginWidth * 2 + DATAGRIDVIEWCELL_iconsWidth);
				}
			}
			if (freeDimensionFromConstraint != DataGridViewFreeDimension.Width)
			{
				const int verticalTextMarginTop = 2;
				int def = (cellStyle.WrapMode == DataGridViewTriState.True) ? DATAGRIDVIEWTEXTBOXCELL_verticalTextMarginTopWithWrapping : verticalTextMarginTop;
				result.Height += def + DATAGRIDVIEWTEXTBOXCELL_verticalTextMarginBottom + yVerticalEmptySpaces;
				if (this.DataGridView.ShowCellErrors)
				{
					result.Height = Math.Max(result.Height, yVerticalEmptySpaces + DATAGRIDVIEWCELL_iconMarginHeight * 2 + DATAGRIDVIEWCELL_iconsHeight);
				}
			}
			// The height is capped at the grid's height minus its column header height.
			var maximumHeight = this.DataGridView.Height - this.DataGridView.ColumnHeadersHeight;
			if (result.Height > maximumHeight)
			{
				result.Height = maximumHeight;
			}
			return result;
		}

		/// <summary>
		/// Shifts the area right one pixel and takes two pixels off the width, not below zero; the
		/// cell style is not used.
		/// </summary>
		private static Rectangle GetAdjustedEditingControlBounds(Rectangle editingControlBounds,
			[CanBeNull] DataGridViewCellStyle cellStyle
		)
		{
			editingControlBounds.X += 1;
			editingControlBounds.Width = Math.Max(0, editingControlBounds.Width - 2);
			return editingControlBounds;
		}

		/// <summary>
		///   Test whether a special part should be painted.
		/// </summary>
		private static bool PartPainted(DataGridViewPaintParts paintParts, DataGridViewPaintParts paintPart)
		{
			return (paintParts & paintPart) != 0;
		}

		public override Type EditType
		{
			// The grid creates or reuses a control of this type to edit the cell.
			get { return typeof (DataGridViewRichTextBoxEditingControl); }
		}

		[NotNull]
		public override Type ValueType
		{
			get { return typeof (string); }
		}

		/// <summary>
		///   Used for static code analysis.
		/// </summary>
		[UsedImplicitly]
		private void ObjectInvariant()
		{
		}
	}
}
