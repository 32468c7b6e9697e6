using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Xml;
using Alba.CsConsoleFormat;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Collections.Generic.Utilities;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.ComponentModel.DataAnnotations;
using BriviNex.BaseLib.Console;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Formatting;
using BriviNex.BaseLib.Interaction;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.IO.Internal;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Reflection;
using BriviNex.BaseLib.Reflection.Extensions;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.CommandLine.Spectre.Console;
using Spectre.Console;
using Align = Alba.CsConsoleFormat.Align;
using Grid = Alba.CsConsoleFormat.Grid;

namespace BriviNex.CommandLine.Interaction
{

/// <summary>
/// Represents a generic interaction for producing a table of any kind.
/// </summary>
public abstract partial class GenericInteractionTableInteractionBase<TParameters> : GenericInteractionInteractionBase<TParameters>
	where TParameters : TableInteractionParameters, new()
{
	#region Protected instance properties

	/// <summary>
	/// Specifies horizontal line widths for data cell boundaries.
	/// </summary>
	protected virtual LineWidth[][] DataHorizontalLineWidthArray { get; } =
	{
		new[] { LineWidth.None, LineWidth.None, LineWidth.None },
		new[] { LineWidth.Single, LineWidth.None, LineWidth.Single },
	};

	/// <summary>
	/// Specifies horizontal line widths for header cell boundaries.
	/// </summary>
	protected virtual LineWidth[] HeaderHorizontalLineWidthArray { get; } =
		{ LineWidth.Wide, LineWidth.Single, LineWidth.Wide, LineWidth.None };

	#endregion

	#region Construction

	/// <summary>
	/// Initializes a new instance of the <see cref="GenericInteractionTableInteractionBase{TParameters}"/> class.
	/// </summary>
	/// <param name="genericInteraction">Generic interaction to use for input and output.</param>
	/// <param name="parameters">Format parameters to use.</param>
	protected GenericInteractionTableInteractionBase(IGenericInteraction genericInteraction, TParameters parameters)
			: base(Always.PassThroughNonNull(genericInteraction, nameof(genericInteraction)),
			Always.PassThroughNonNull(parameters, nameof(parameters)))
	{
		// The letters K, N, R, V and W set key width, element limit, refinement level, value width
		// and buffer width, and must match the cases in ProcessFormatElement.
		this.FormatParser.AddSpecifier("!K#");
		this.FormatParser.AddSpecifier("!N#");
		this.FormatParser.AddSpecifier("!R#");
		this.FormatParser.AddSpecifier("!V#");
		this.FormatParser.AddSpecifier("!W#");
	}

	#endregion

	#region Styles

	/// <summary>
	/// Returns alignment to use when displaying items of specified member.
	/// </summary>
	/// <param name="memberInfo">Metdata of the member of a type to get the alignment for</param>
	/// <returns>
	/// Text alignment type.
	/// </returns>
	protected static Align GetAlign(System.Reflection.MemberInfo memberInfo)
	{
		System.Type itemType = memberInfo.GetOutputDataType();
		return GetAlign(itemType);
	}

	/// <summary>
	/// Returns alignment to use when displaying items of specified type.
	/// </summary>
	/// <param name="type">Type of the items to get alignment for.</param>
	/// <returns>
	/// Text alignment type.
	/// </returns>
	protected static Align GetAlign(System.Type type)
	{
		if (type == null)
			return Align.Left;
		// Numeric types, with the extra flag passed as true, are right-aligned. Null and other
		// types are left-aligned.
		if (!type.IsNumeric(true))
			return Align.Left;
		return Align.Right;
	}

	/// <summary>
	/// Gets the <see cref="Style"/> to use when displaying caption data.
	/// </summary>
	protected virtual Style CaptionDataStyle =>
		new Style(
			foreground: Color.FromConsoleColor(ConsoleColor.Gray));

	/// <summary>
	/// Gets the padding of each table cell.
	/// </summary>
	protected virtual Thickness CellPadding => new Thickness(0, 0);

	/// <summary>
	/// Gets the text wrapping to use for data cells.
	/// </summary>
	protected virtual TextWrap DataTextWrap => TextWrap.WordWrap;

	/// <summary>
	/// Gets the vertical line width for data cell boundaries.
	/// </summary>
	protected virtual LineWidth DataVerticalLineWidth => LineWidth.Single;

	/// <summary>
	/// Gets the <see cref="Style"/> to use for failure caption.
	/// </summary>
	protected virtual Style FailureStyle =>
		new Style(
			foreground: Color.FromConsoleColor(ConsoleColor.Red),
			decoration: Decoration.Italic);

	/// <summary>
	/// Gets the grid style.
	/// </summary>
	protected virtual Style GridStyle =>
		new Style(
			foreground: Color.CadetBlue);

	/// <summary>
	/// Gets the grid line thickness.
	/// </summary>
	protected virtual LineThickness GridLineThickness => new LineThickness(LineWidth.Single, LineWidth.Wide);

	/// <summary>
	/// Gets the vertical line width for header cell boundaries.
	/// </summary>
	protected virtual LineWidth HeaderVerticalLineWidth => LineWidth.Single;

	/// <summary>
	/// Gets the text wrapping to use for header cells.
	/// </summary>
	protected virtual TextWrap HeaderTextWrap => TextWrap.WordWrap;

	/// <summary>
	/// Gets the <see cref="Style"/> to use when displaying key data.
	/// </summary>
	protected virtual Style KeyDataStyle =>
		new Style(
			foreground: Color.Yellow3);

	/// <summary>
	/// Gets the <see cref="Style"/> to use when displaying textual labels.
	/// </summary>
	protected virtual Style LabelStyle =>
		new Style(
			foreground: Color.FromConsoleColor(ConsoleColor.DarkYellow));

	/// <summary>
	/// Gets the <see cref="Style"/> to use for title.
	/// </summary>
	protected virtual Style TitleStyle =>
		new Style(
			foreground: Color.Yellow3);

	/// <summary>
	/// Gets the <see cref="Style"/> to use for units.
	/// </summary>
	protected virtual Style UnitStyle =>
		new Style(
			foreground: Color.Yellow3,
			decoration: Decoration.Dim | Decoration.Italic);

	/// <summary>
	/// Gets the <see cref="Style"/> to use when displaying value data.
	/// </summary>
	protected virtual Style ValueDataStyle =>
		new Style(
			foreground: Color.FromConsoleColor(ConsoleColor.Gray));

	#endregion

	#region Protected helper methods

	/// <summary>
	/// Returns true if the specified property shall be classified by its value by distinct colors.
	/// </summary>
	/// <param name="memberInfo">Member information.</param>
	/// <returns><c>true</c> if the items are true/false, enums, or when the
	/// column is categorized by attribute.</returns>
	protected virtual bool ClassifyByColors(System.Reflection.MemberInfo memberInfo)
	{
		// An explicit Categorized flag colours any column type. Otherwise only bool, bool? and
		// enum columns are coloured.
		if (this.GetAttribute<ColumnDisplayAttribute>(memberInfo)?.Categorized == true)
			return true;

		System.Type type = memberInfo.GetOutputDataType();
		if (type == null)
			return false;

		if ((type == typeof(bool)) || (type == typeof(bool?)))
			return true;

		if (type.IsEnum)
			return true;

		return false;
	}

	/// <summary>
	/// Creates a sequence of caption elements.
	/// </summary>
	/// <param name="tableInteractionContext">Table interaction context.</param>
	/// <param name="title">The title.</param>
	/// <param name="text">Text to append after the title.</param>
	protected IEnumerable<Element> CreateCaptionElements(TableInteractionContext tableInteractionContext,
		string title, string text)
	{
		Always.RequiresNotNull(tableInteractionContext, nameof(tableInteractionContext));
		Always.RequiresNotNull(title, nameof(title));
		Always.RequiresNotNull(text, nameof(text));

		string titleQualifications = this.GetTitleQualifications();
		// The separator is added only when there are qualifications, giving either "Title: text"
		// or "Title; quals: text".
		string sep = String.IsNullOrEmpty(titleQualifications) ? "" : "; ";

		var labelColors = tableInteractionContext.GetConsoleColors(this.LabelStyle);
		Span labelSpan = new Span(title + sep + titleQualifications + ": ")
		{
			Background = labelColors.Background,
			Color = labelColors.Foreground,
		};

		var captionDataColors = tableInteractionContext.GetConsoleColors(this.CaptionDataStyle);
		Span captionSpan = new Span(text)
		{
			Background = captionDataColors.Background,
			Color = captionDataColors.Foreground,
		};

		return new Span[] { labelSpan, captionSpan };
	}

	/// <summary>
	/// Creates a cell.
	/// </summary>
	/// <param name="children">Children of the cell.</param>
	protected Cell CreateCell(params object[] children)
	{
		Cell result = new Cell(children)
		{
			Align = Align.Left,
			Padding = this.CellPadding,
		};
		return result;
	}

	/// <summary>
	/// Creates a column.
	/// </summary>
	/// <param name="maximumColumnWidth">The maximum column width in characters. Maximum value (<see cref="Int32.MaxValue"/>)
	/// can be used to indicate there should be no maximum.</param>
	protected Column CreateColumn(int maximumColumnWidth)
	{
		// Int32.MaxValue means no limit and is passed through without adding padding. Otherwise
		// the sum is computed in long and clamped, so padding added to a large width cannot
		// overflow. For example, a width of 20 with padding 1 and 1 gives 22.
		int maxWidth = maximumColumnWidth == Int32.MaxValue ? Int32.MaxValue :
			(int)Math.Min(Int32.MaxValue, (long)this.CellPadding.Left + (long)maximumColumnWidth + this.CellPadding.Right);
		return new Column
		{
			MaxWidth = maxWidth,
		};
	}

	/// <summary>
	/// Creates a document.
	/// </summary>
	/// <param name="tableInteractionContext">Table interaction context.</param>
	/// <param name="title">The title.</param>
	/// <param name="captionText">Text to append after the title.</param>
	/// <param name="element">Element to add to the document as its child, or <c>null</c> to not add any element.</param>
	/// <returns>The document object.</returns>
	protected Document CreateDocument(TableInteractionContext tableInteractionContext,
		string title, string captionText, Element element)
	{
		Always.RequiresNotNull(tableInteractionContext, nameof(tableInteractionContext));

		return this.CreateDocument(tableInteractionContext, title, captionText, element, -1);
	}

	/// <summary>
	/// Creates a document.
	/// </summary>
	/// <param name="title">The title.</param>
	/// <param name="captionText">Text to append after the title.</param>
	/// <param name="element">Element to add to the document as its child, or <c>null</c> to not add any element.</param>
	/// <param name="truncatedAfter">If non-negative, adds a caption about element sequence truncated after the specified count.</param>
	/// <param name="tableInteractionContext">Table interaction context.</param>
	/// <returns>The document object.</returns>
	protected Document CreateDocument(TableInteractionContext tableInteractionContext,
		string title, string captionText, Element element, int truncatedAfter)
	{
		Document document = new Document(
			this.CreateCaptionElements(tableInteractionContext, title, captionText)
		);
		if (element != null)
			document.Children.Add(element);
		if (truncatedAfter >= 0)
			document.Children.AddRange(this.CreateTruncatedAfterElements(tableInteractionContext, truncatedAfter));
		return document;
	}

	/// <summary>
	/// Creates cells containing an error description.
	/// </summary>
	/// <param name="tableInteractionContext">Table interaction context.</param>
	/// <param name="exception">The exception object.</param>
	/// <param name="columnCount">The column count.</param>
	/// <returns>A sequence of elements containing error information.</returns>
	protected IEnumerable<Cell> CreateErrorCells(TableInteractionContext tableInteractionContext,
		Exception exception, int columnCount)
	{
		var failureColors = tableInteractionContext.GetConsoleColors(this.FailureStyle);
		Cell cell = new Cell(exception.Message)
		{
			Background = failureColors.Background,
			Color = failureColors.Foreground,
			ColumnSpan = columnCount,
		};
		return EnumerableUtilities.One(cell);
	}

	/// <summary>
	/// Creates elements denoting a failure in representing multiple items.
	/// </summary>
	/// <param name="tableInteractionContext">Table interaction context.</param>
	/// <returns>A sequence of elements to denote the failure.</returns>
	protected IEnumerable<Object> CreateFailureElements(TableInteractionContext tableInteractionContext)
	{
		var failureColors = tableInteractionContext.GetConsoleColors(this.FailureStyle);
		Span span = new Span("*")
		{
			Background = failureColors.Background,
			Color = failureColors.Foreground,
		};
		return EnumerableUtilities.One(span);
	}

	/// <summary>
	/// Creates a data cell.
	/// </summary>
	/// <param name="tableInteractionContext">Table interaction context.</param>
	/// <param name="isFirstSubRow">Whether this is the first sub-row or not.</param>
	/// <param name="isLastSubRow">Whether this is the last sub-row or not.</param>
	/// <param name="subRowCount">The sub-row count.</param>
	/// <param name="style">Console style of the data.</param>
	/// <param name="children">Children of the cell.</param>
	protected virtual Cell CreateDataCell(TableInteractionContext tableInteractionContext,
		bool isFirstSubRow, bool isLastSubRow, int subRowCount, Style style, params object[] children)
	{
		Always.RequiresNotNull(tableInteractionContext, nameof(tableInteractionContext));
		Always.RequiresNotNull(style, nameof(style));

		Cell cell = this.CreateCell(children);
		var consoleColors = tableInteractionContext.GetConsoleColors(style);
		cell.Background = consoleColors.Background;
		cell.Color = consoleColors.Foreground;

		// Data strokes index DataHorizontalLineWidthArray: the outer index is 1 for rows made of
		// several sub-rows and 0 otherwise; the inner one is 0 for the top of the first sub-row, 2
		// for the bottom of the last sub-row, and 1 between sub-rows.
		LineWidth[] horizontalLineWidths = this.DataHorizontalLineWidthArray[subRowCount > 1 ? 1 : 0];
		cell.Stroke = new LineThickness(this.DataVerticalLineWidth,
			horizontalLineWidths[isFirstSubRow ? 0 : 1],
			this.DataVerticalLineWidth,
			horizontalLineWidths[isLastSubRow ? 2 : 1]);
		cell.TextWrap = this.DataTextWrap;

		return cell;
	}

	/// <summary>
	/// Creates a header cell.
	/// </summary>
	/// <param name="tableInteractionContext">Table interaction context.</param>
	/// <param name="header">The header.</param>
	/// <param name="style">Console style of the header.</param>
	/// <param name="isFirstSubRow">Whether this is the first sub-row or not.</param>
	/// <param name="isLastSubRow">Whether this is the last sub-row or not.</param>
	/// <param name="shrinkRows">Whether sub rows in between the first and last shall be shrunk.</param>
	protected virtual Cell CreateHeaderCell(TableInteractionContext tableInteractionContext,
		string header, Style style, bool isFirstSubRow, bool isLastSubRow, bool shrinkRows)
	{
		Always.RequiresNotNull(style, nameof(style));

		Cell cell = this.CreateCell(header);
		var consoleColors = tableInteractionContext.GetConsoleColors(style);
		cell.Background = consoleColors.Background;
		cell.Color = consoleColors.Foreground;

		// Header strokes index HeaderHorizontalLineWidthArray: 0 is the top of the first sub-row,
		// 2 is the bottom of the last sub-row, 3 is used between sub-rows when rows are shrunk,
		// and 1 otherwise. The array must therefore hold at least four entries.
		cell.Stroke = new LineThickness(this.HeaderVerticalLineWidth,
			this.HeaderHorizontalLineWidthArray[isFirstSubRow ? 0 : (shrinkRows ? 3 : 1)],
			this.HeaderVerticalLineWidth,
			this.HeaderHorizontalLineWidthArray[isLastSubRow ? 2 : (shrinkRows ? 3 : 1)]);
		cell.TextWrap = this.HeaderTextWrap;

		return cell;
	}

	/// <summary>
	/// Creates a column for a row object.
	/// </summary>
	/// <param name="keyType">.NET Type of keys to create column for.</param>
	/// <remarks>
	/// Maximum width to use is provided by <see cref="TableInteractionParameters.MaximumKeyColumnWidth"/>.
	/// The Align is not set.
	/// </remarks>
	protected Column CreateKeyColumn(System.Type keyType)
	{
		return this.CreateColumn(this.Parameters.MaximumKeyColumnWidth);
	}

	/// <summary>
	/// Creates a cell for row header.
	/// </summary>
	/// <param name="tableInteractionContext">Table interaction context.</param>
	/// <param name="keyType">.NET Type of object used as key.</param>
	/// <param name="key">Key of the object.</param>
	/// <param name="rowSpan">The number of rows spanned by the cell.</param>
	/// <param name="isFirstSubRow">Whether this is the first sub-row or not.</param>
	/// <param name="isLastSubRow">Whether this is the last sub-row or not.</param>
	/// <param name="subRowCount">The sub-row count.</param>
	/// <param name="style">Console style of the data.</param>
	protected Cell CreateKeyDataCell(TableInteractionContext tableInteractionContext, System.Type keyType, object key,
		int rowSpan, bool isFirstSubRow, bool isLastSubRow, int subRowCount, Style style)
	{
		object keyObject;
		System.Collections.IEnumerable keyEnumerable = key as System.Collections.IEnumerable;
		// Non-trivial sequences used as keys are joined with commas, so a composite key shows as a
		// single text.
		if ((keyEnumerable != null) && (!keyEnumerable.GetType().IsTrivialSequence()))
		{
			keyObject = String.Join(",", keyEnumerable.Cast<object>());
		}
		else
		{
			keyObject = key;
		}
		Cell cell = this.CreateDataCell(tableInteractionContext, isFirstSubRow, isLastSubRow, subRowCount,
			style, keyObject);
		cell.Align = GetAlign(keyType);
		cell.RowSpan = rowSpan;
		return cell;
	}

	/// <summary>
	/// Creates a table grid.
	/// </summary>
	/// <param name="tableInteractionContext">Table interaction context.</param>
	/// <param name="columns">The columns.</param>
	/// <param name="headerCells">The header cells.</param>
	/// <returns>A <see cref="Grid"/> element.</returns>
	protected Grid CreateTableGrid(TableInteractionContext tableInteractionContext,
		IEnumerable<Column> columns, IEnumerable<Cell> headerCells)
	{
		Always.RequiresNotNull(tableInteractionContext, nameof(tableInteractionContext));
		Always.RequiresNotNull(columns, nameof(columns));
		Always.RequiresNotNull(headerCells, nameof(headerCells));

		var gridColors = tableInteractionContext.GetConsoleColors(this.GridStyle);

		Grid grid = new Grid
		{
			Background = gridColors.Background,
			Stroke = this.GridLineThickness,
			StrokeColor = gridColors.Foreground,
		};
		grid.Columns.AddRange(columns);
		grid.Children.AddRange(headerCells);
		return grid;
	}

	/// <summary>
	/// Returns a table grid created from specified sequence of items, formatted using specified methods.
	/// </summary>
	/// <param name="tableInteractionContext">Table interaction context.</param>
	/// <param name="columns">The columns to use.</param>
	/// <param name="headerCells">The header cells to use.</param>
	/// <param name="sequence">The sequence of items.</param>
	/// <param name="createDataCellsFunction">A delegate called for each item that shall produce cells
	/// that represent item data, to be shown in the table row.</param>
	/// <param name="createErrorDataCellsFunction">A delegate called for each failed sequence item, which shall produce
	/// cells that represent item error data, to be shown in the table row.</param>
	/// <returns>A tuple comprising the created table grid and truncation index, or <c>-1</c> if
	/// the sequence was not truncated.</returns>
	protected (Grid tableGrid, int truncatedAfter) CreateTableGrid<TObject>(
		TableInteractionContext tableInteractionContext,
		IEnumerable<Column> columns,
		IEnumerable<Cell> headerCells,
		IEnumerable<TObject> sequence,
		Func<TObject, IEnumerable<Cell>> createDataCellsFunction,
		Func<System.Exception, IEnumerable<Cell>> createErrorDataCellsFunction)
	{
		Always.RequiresNotNull(tableInteractionContext, nameof(tableInteractionContext));
		Always.RequiresNotNull(columns, nameof(columns));
		Always.RequiresNotNull(headerCells, nameof(headerCells));
		Always.RequiresNotNull(sequence, nameof(sequence));
		Always.RequiresNotNull(createDataCellsFunction, nameof(createDataCellsFunction));
		Always.RequiresNotNull(createErrorDataCellsFunction, nameof(createErrorDataCellsFunction));

		Grid tableGrid = CreateTableGrid(tableInteractionContext, columns, headerCells);
		ElementCollection<Element> children = tableGrid.Children;

		int maximumElements = this.Parameters.MaximumElements;
		int sequenceIndex = 0;
		int truncatedAfter = -1;

		foreach (ValueResult<TObject> item in sequence.SelectOnErrorValueResult())
		{
			// The check runs before a row is added, so exactly maximumElements rows are shown.
			// Truncation is only reported when a further item actually exists. A limit of 0
			// reports truncation at 0 when the sequence is not empty.
			if (sequenceIndex >= maximumElements)
			{
				truncatedAfter = maximumElements;
				break;
			}

			// A failing item ends the table after its error row, so items after the failure are
			// never enumerated.
			if (!item.Succeeded)
			{
				// Row producing the error
				children.AddRange(createErrorDataCellsFunction(item.Exception));
				break;
			}

			TObject value = item.Value;
			// Data row
			children.AddRange(createDataCellsFunction(value));
			sequenceIndex++;
		}

		return (tableGrid, truncatedAfter);
	}

	/// <summary>
	/// Returns truncated-after elements for sequence truncated after specified count.
	/// </summary>
	/// <param name="tableInteractionContext">Table interaction context.</param>
	/// <param name="truncatedAfter">Sequence was truncated after the specified count.</param>
	protected IEnumerable<Element> CreateTruncatedAfterElements(TableInteractionContext tableInteractionContext,
		int truncatedAfter)
	{
		Always.RequiresNotNull(tableInteractionContext, nameof(tableInteractionContext));
		Always.Requires<ArgumentOutOfRangeException>(truncatedAfter >= 0, nameof(truncatedAfter));

		var labelColors = tableInteractionContext.GetConsoleColors(this.LabelStyle);
		var captionDataColors = tableInteractionContext.GetConsoleColors(this.CaptionDataStyle);

		Span[] result =
		{
			new Span("Sequence truncated after ")
			{
				Background = labelColors.Background,
				Color = labelColors.Foreground,
			},
			new Span(truncatedAfter.ToString())
			{
				Background = captionDataColors.Background,
				Color = captionDataColors.Foreground,
			},
			new Span(" element(s). To change the limit, use the \"N<cardinal>\" format, or the MaximumElements parameter.")
			{
				Background = labelColors.Background,
				Color = labelColors.Foreground,
			},
		};

		return result;
	}

	/// <summary>
	/// Creates a value column of elements, to be displayed in table.
	/// </summary>
	/// <param name="memberInfos">The metadata objects describing the value column member to create column for.</param>
	/// <remarks>
	/// Maximum width to use is the greatest of the maximum widths of the members, as given by
	/// <see cref="GetMaximumWidth"/>. The Align property is not set.
	/// </remarks>
	protected Column CreateValueColumn(IEnumerable<System.Reflection.MemberInfo> memberInfos)
	{
		int maximumColumnWidth = memberInfos.Aggregate(0,
			(maximum, info) => Math.Max(this.GetMaximumWidth(info), maximum));
		return this.CreateColumn(maximumColumnWidth);
	}

	/// <summary>
	/// Returns a sequence of columns for displaying grouped value properties.
	/// </summary>
	/// <param name="memberInfoGroups">The metadata objects describing the value column member collections.</param>
	protected IEnumerable<Column> CreateValueColumns(IEnumerable<IEnumerable<System.Reflection.MemberInfo>> memberInfoGroups)
	{
		IReadOnlyList<IEnumerable<System.Reflection.MemberInfo>> memberInfoGroupList = memberInfoGroups.AsIReadOnlyList();

		// With no member groups, a single column for the whole value is created, matching the
		// single-cell layout used for that case.
		if (!memberInfoGroupList.Any())
			return new[] { this.CreateValueColumn() };
		return memberInfoGroupList.Select(this.CreateValueColumn);
	}
	
	/// <summary>
	/// Creates a cell for displaying data of a value column.
	/// </summary>
	/// <param name="tableInteractionContext">Table interaction context.</param>
	/// <param name="data">The data.</param>
	/// <param name="rowSpan">The number of rows spanned by the cell.</param>
	/// <param name="isFirstSubRow">Whether this is the first sub-row or not.</param>
	/// <param name="isLastSubRow">Whether this is the last sub-row or not.</param>
	/// <param name="subRowCount">The sub-row count.</param>
	protected Cell CreateValueDataCell(TableInteractionContext tableInteractionContext, object data,
		int rowSpan, bool isFirstSubRow, bool isLastSubRow, int subRowCount)
	{
		Always.RequiresNotNull(tableInteractionContext, nameof(tableInteractionContext));

		Cell cell = this.CreateValueDataCell(tableInteractionContext, data, this.ValueDataStyle, null,
			rowSpan, isFirstSubRow, isLastSubRow, subRowCount);
		cell.RowSpan = rowSpan;
		return cell;
	}

	/// <summary>
	/// Creates a cell for displaying data of a value column, using specified style and display format attribute,
	/// just using the value obtained from a member.
	/// </summary>
	/// <param name="tableInteractionContext">Table interaction context.</param>
	/// <param name="data">The data.</param>
	/// <param name="style">The table cell style.</param>
	/// <param name="displayFormatAttribute">The display format attribute.</param>
	/// <param name="rowSpan">The number of rows spanned by the cell.</param>
	/// <param name="isFirstSubRow">Whether this is the first sub-row or not.</param>
	/// <param name="isLastSubRow">Whether this is the last sub-row or not.</param>
	/// <param name="subRowCount">The sub-row count.</param>
	protected Cell CreateValueDataCell(TableInteractionContext tableInteractionContext, object data, Style style,
		DisplayFormatAttribute displayFormatAttribute,
		int rowSpan, bool isFirstSubRow, bool isLastSubRow, int subRowCount)
	{
		Cell cell = this.CreateDataCell(tableInteractionContext, isFirstSubRow, isLastSubRow, subRowCount,
			style, this.GetValueObject(data, displayFormatAttribute));
		cell.RowSpan = rowSpan;
		return cell;
	}

	/// <summary>
	/// Creates a cell for displaying data of a value column.
	/// </summary>
	/// <param name="tableInteractionContext">Table interaction context.</param>
	/// <param name="value">The source object.</param>
	/// <param name="memberInfo">Metadata of the member to display.</param>
	/// <param name="overridingStyle">Style of the cell, or <c>null</c> to use the style given by the member.</param>
	/// <param name="rowSpan">The number of rows spanned by the cell.</param>
	/// <param name="isFirstSubRow">Whether this is the first sub-row or not.</param>
	/// <param name="isLastSubRow">Whether this is the last sub-row or not.</param>
	/// <param name="subRowCount">The sub-row count.</param>
	protected Cell CreateValueDataCell(TableInteractionContext tableInteractionContext, Style overridingStyle,
		object value, System.Reflection.MemberInfo memberInfo,
		int rowSpan, bool isFirstSubRow, bool isLastSubRow, int subRowCount)
	{
		object data = null;
		// A null row object skips reading the member and shows an empty data cell. A member whose
		// read throws shows the failure marker in the plain value style.
		var exception = value == null ? null : memberInfo.TryGetValue(value, out data);
		Cell cell = exception == null
			? this.CreateValueDataCell(tableInteractionContext, overridingStyle, memberInfo, data,
				rowSpan, isFirstSubRow, isLastSubRow, subRowCount)
			: this.CreateDataCell(tableInteractionContext, isFirstSubRow, isLastSubRow, subRowCount,
				this.ValueDataStyle, this.CreateFailureElements(tableInteractionContext).ToArray());
		cell.RowSpan = rowSpan;
		return cell;
	}

	/// <summary>
	/// Creates a cell for displaying data of a value column.
	/// </summary>
	/// <param name="tableInteractionContext">Table interaction context.</param>
	/// <param name="memberInfo">Metadata of the member to display.</param>
	/// <param name="data">The data.</param>
	/// <param name="overridingStyle">Style of the cell, or <c>null</c> to use the style given by the member.</param>
	/// <param name="rowSpan">The number of rows spanned by the cell.</param>
	/// <param name="isFirstSubRow">Whether this is the first sub-row or not.</param>
	/// <param name="isLastSubRow">Whether this is the last sub-row or not.</param>
	/// <param name="subRowCount">The sub-row count.</param>
	protected Cell CreateValueDataCell(TableInteractionContext tableInteractionContext, Style overridingStyle,
		System.Reflection.MemberInfo memberInfo, object data,
		int rowSpan, bool isFirstSubRow, bool isLastSubRow, int subRowCount)
	{
		Always.RequiresNotNull(tableInteractionContext, nameof(tableInteractionContext));

		DisplayFormatAttribute displayFormatAttribute = this.GetAttribute<DisplayFormatAttribute>(memberInfo);
		Style style = overridingStyle ?? this.GetValueStyle(memberInfo, data);

		Cell cell = this.CreateValueDataCell(tableInteractionContext, data, style, displayFormatAttribute,
			rowSpan, isFirstSubRow, isLastSubRow, subRowCount);
		cell.Align = GetAlign(memberInfo);
		return cell;
	}

	/// <summary>
	/// Creates a sequence of cells for displaying a value.
	/// </summary>
	/// <param name="tableInteractionContext">Table interaction context.</param>
	/// <param name="overridingStyle">Style of the cell, or <c>null</c> to use the style given by the member.</param>
	/// <param name="value">The source object.</param>
	/// <remarks>
	/// If there are no value columns at all, a single cell for the whole value is returned.
	/// </remarks>
	/// <param name="memberInfoAndRowSpanArray">Two-dimensional array of members and their row span, for each column
	/// of cells returned.</param>
	protected IEnumerable<Cell> CreateValueDataCells(TableInteractionContext tableInteractionContext,
		Style overridingStyle,
		object value, (System.Reflection.MemberInfo, int)[,] memberInfoAndRowSpanArray)
	{
		Always.RequiresNotNull(tableInteractionContext, nameof(tableInteractionContext));

		int columnCount = memberInfoAndRowSpanArray.GetLength(1);
		int subRowCount = memberInfoAndRowSpanArray.GetLength(0);

		// With no value columns, the whole value fills one cell spanning every sub-row.
		if (columnCount == 0)
		{
			yield return this.CreateValueDataCell(tableInteractionContext, value, subRowCount, true, true, subRowCount);
			yield break;
		}

		for (int subRowIndex = 0; subRowIndex < subRowCount; subRowIndex++)
		{
			for (int columnIndex = 0; columnIndex < columnCount; columnIndex++)
			{
				var (memberInfo, rowSpan) = memberInfoAndRowSpanArray[subRowIndex, columnIndex];
				if (memberInfo != null)
				{
					yield return this.CreateValueDataCell(tableInteractionContext, overridingStyle, value, memberInfo,
						rowSpan, subRowIndex == 0, subRowIndex + rowSpan == subRowCount, subRowCount);
				}
			}
		}
	}

	/// <summary>
	/// Creates a value header cell.
	/// </summary>
	/// <param name="tableInteractionContext">Table interaction context.</param>
	/// <param name="rowSpan">The number of rows spanned by the cell.</param>
	/// <param name="isFirstSubRow">Whether this is the first sub-row or not.</param>
	/// <param name="isLastSubRow">Whether this is the last sub-row or not.</param>
	/// <param name="shrinkRows">Whether sub rows in between the first and last shall be shrunk.</param>
	protected Cell CreateValueTitleCell(TableInteractionContext tableInteractionContext,
		int rowSpan, bool isFirstSubRow, bool isLastSubRow, bool shrinkRows)
	{
		Always.RequiresNotNull(tableInteractionContext, nameof(tableInteractionContext));

		Cell cell = this.CreateHeaderCell(tableInteractionContext, "Value", this.TitleStyle,
			isFirstSubRow, isLastSubRow, shrinkRows);
		cell.RowSpan = rowSpan;
		return cell;
	}

	/// <summary>
	/// Creates a value header cell based on a member.
	/// </summary>
	/// <param name="tableInteractionContext">Table interaction context.</param>
	/// <param name="memberInfo">Metadata of the member to create header cell for.</param>
	/// <param name="rowSpan">The number of rows spanned by the cell.</param>
	/// <param name="isFirstSubRow">Whether this is the first sub-row or not.</param>
	/// <param name="isLastSubRow">Whether this is the last sub-row or not.</param>
	/// <param name="shrinkRows">Whether sub rows in between the first and last shall be shrunk.</param>
	protected Cell CreateValueTitleCell(TableInteractionContext tableInteractionContext,
		System.Reflection.MemberInfo memberInfo,
		int rowSpan, bool isFirstSubRow, bool isLastSubRow, bool shrinkRows)
	{
		Always.RequiresNotNull(tableInteractionContext, nameof(tableInteractionContext));

		Cell cell = this.CreateHeaderCell(tableInteractionContext, this.GetLabelText(memberInfo), this.TitleStyle,
			isFirstSubRow, isLastSubRow, shrinkRows);
		cell.Align = GetAlign(memberInfo);
		cell.RowSpan = rowSpan;
		return cell;
	}

	/// <summary>
	/// Creates a sequence of cells for value column title row.
	/// </summary>
	/// <param name="tableInteractionContext">Table interaction context.</param>
	/// <param name="memberInfoAndRowSpanArray">Two-dimensional array of members and their row span, for each column of cells returned.</param>
	/// <param name="isFirst">Whether this is the first sub-row or not.</param>
	/// <param name="isLast">Whether this is the last sub-row or not.</param>
	/// <param name="shrinkRows">Whether sub rows in between the first and last shall be shrunk.</param>
	protected IEnumerable<Cell> CreateValueTitleCells(TableInteractionContext tableInteractionContext,
		(System.Reflection.MemberInfo, int)[,] memberInfoAndRowSpanArray, bool isFirst, bool isLast, bool shrinkRows)
	{
		Always.RequiresNotNull(tableInteractionContext, nameof(tableInteractionContext));

		int columnCount = memberInfoAndRowSpanArray.GetLength(1);
		int subRowCount = memberInfoAndRowSpanArray.GetLength(0);

		if (columnCount == 0)
		{
			yield return this.CreateValueTitleCell(tableInteractionContext, subRowCount, isFirst, isLast, shrinkRows);
			yield break;
		}

		for (int subRowIndex = 0; subRowIndex < subRowCount; subRowIndex++)
		{
			for (int columnIndex = 0; columnIndex < columnCount; columnIndex++)
			{
				var (memberInfo, rowSpan) = memberInfoAndRowSpanArray[subRowIndex, columnIndex];
				if (memberInfo != null)
				{
					yield return this.CreateValueTitleCell(tableInteractionContext, memberInfo, rowSpan,
						isFirst && subRowIndex == 0, isLast && subRowIndex + rowSpan == subRowCount, shrinkRows);
				}
			}
		}
	}

	/// <summary>
	/// Formats the current object according to the specified format string.
	/// </summary>
	/// <returns>A string containing the formatted version of the current object.</returns>
	/// <param name="parameters">The parameter object formatting will be using.</param>
	protected override string FormatFormat(TParameters parameters)
	{
		// Only values that differ from a fresh parameter object are written, so the default
		// parameters produce an empty string. The letters K, N, R, V and W mirror the specifiers
		// registered in the constructor, so the result can be parsed back.
		var defaultParameters = new TParameters();
		string result = "";

		if (parameters.MaximumKeyColumnWidth != defaultParameters.MaximumKeyColumnWidth)
			result += FormattableString.Invariant($"K{parameters.MaximumKeyColumnWidth}");
		if (parameters.MaximumElements != defaultParameters.MaximumElements)
			result += FormattableString.Invariant($"N{parameters.MaximumElements}");
		if (parameters.MaximumRefinementLevel != defaultParameters.MaximumRefinementLevel)
			result += FormattableString.Invariant($"R{parameters.MaximumRefinementLevel}");
		if (parameters.MaximumValueColumnWidth != defaultParameters.MaximumValueColumnWidth)
			result += FormattableString.Invariant($"V{parameters.MaximumValueColumnWidth}");
		if (parameters.BufferWidth != defaultParameters.BufferWidth)
			result += FormattableString.Invariant($"W{parameters.BufferWidth}");

		return result;
	}

	/// <summary>
	/// Gets an attribute of the specified type, or <c>default</c> if such attribute does not exist.
	/// </summary>
	/// <param name="memberInfo">Member to get the attribute for.</param>
	/// <param name="attributeType">The type of attribute to get.</param>
	protected virtual Attribute GetAttribute(System.Reflection.MemberInfo memberInfo, System.Type attributeType)
	{
		// With member info representing member Data
		if (memberInfo == ExceptionUtilities.DataPropertyInfo)
		{
			if (attributeType == typeof(DisplayAttribute))
				return new DisplayAttribute
				{
					AutoGenerateField = false,
					ShortName = "Data",
				};
		}
		else
		// With member info representing member HelpLink
		if (memberInfo == ExceptionUtilities.HelpLinkPropertyInfo)
		{
			if (attributeType == typeof(DisplayAttribute))
				return new DisplayAttribute
				{
					AutoGenerateField = false,
					ShortName = "Help Link",
				};
		}
		else
		// With member info representing member HResult
		if (memberInfo == ExceptionUtilities.HResultPropertyInfo)
		{
			if (attributeType == typeof(DisplayAttribute))
				return new DisplayAttribute
				{
					AutoGenerateField = true,
					Order = 1,
					ShortName = "HResult",
				};
		}
		else
		// With member info representing member InnerException
		if (memberInfo == ExceptionUtilities.InnerExceptionPropertyInfo)
		{
			if (attributeType == typeof(DisplayAttribute))
				return new DisplayAttribute
				{
					AutoGenerateField = false,
					ShortName = "Inner Exception",
				};
		}
		else
		// With member info representing member Message
		if (memberInfo == ExceptionUtilities.MessagePropertyInfo)
		{
			if (attributeType == typeof(DisplayAttribute))
				return new DisplayAttribute
				{
					AutoGenerateField = true,
					Order = 3,
					ShortName = "Message",
				};
		}
		else
		// With member info representing member Source
		if (memberInfo == ExceptionUtilities.SourcePropertyInfo)
		{
			if (attributeType == typeof(DisplayAttribute))
				return new DisplayAttribute
				{
					AutoGenerateField = true,
					Order = 2,
					ShortName = "Source",
				};
		}
		else
		// With member info representing member StackTrace
		if (memberInfo == ExceptionUtilities.StackTracePropertyInfo)
		{
			if (attributeType == typeof(DisplayAttribute))
				return new DisplayAttribute
				{
					AutoGenerateField = false,
					ShortName = "Stack Trace",
				};
		}
		else
		// With member info representing member TargetSite
		if (memberInfo == ExceptionUtilities.TargetSiteTracePropertyInfo)
		{
			if (attributeType == typeof(DisplayAttribute))
				return new DisplayAttribute
				{
					AutoGenerateField = false,
					ShortName = "Target Site",
				};
		}

		return memberInfo.GetCustomAttribute(attributeType, true);
	}

	/// <summary>
	/// Gets an attribute of the specified type, or <c>default</c> if such attribute does not exist.
	/// </summary>
	/// <typeparam name="TAttribute">The type of attribute to get.</typeparam>
	/// <param name="memberInfo">Member to get the attribute for.</param>
	protected TAttribute GetAttribute<TAttribute>(System.Reflection.MemberInfo memberInfo)
		where TAttribute : System.Attribute
	{
		return (TAttribute) this.GetAttribute(memberInfo, typeof(TAttribute));
	}

	/// <summary>
	/// Returns the text of a label for a value column.
	/// </summary>
	/// <param name="memberInfo">The metadata objects describing the member to create column for.</param>
	protected string GetLabelText(System.Reflection.MemberInfo memberInfo)
	{
		return this.GetAttribute<DisplayAttribute>(memberInfo)?.GetShortName() ?? memberInfo.GetDisplayName();
	}

	/// <summary>
	/// Returns maximum width for a column
	/// </summary>
	/// <param name="memberInfo">The metadata object describing the member to create column for.</param>
	protected int GetMaximumWidth(System.Reflection.MemberInfo memberInfo)
	{
		int result = Int32.MaxValue;

		ColumnDisplayAttribute columnDisplayAttribute = this.GetAttribute<ColumnDisplayAttribute>(memberInfo);
		if (columnDisplayAttribute != null)
		{
			int? maximumWidth = columnDisplayAttribute.GetMaximumWidthInCharacters();
			if (maximumWidth.HasValue)
				result = maximumWidth.Value;
		}

		// Cap the maximum column width. Please note that this rule does not only apply to unspecified maximum,
		// it will also override maximum width explicitly greater that the parameter.
		result = Math.Max(1, Math.Min(result, this.Parameters.MaximumValueColumnWidth));

		return result;
	}

	/// <summary>
	/// Returns member info groups based on display order.
	/// </summary>
	/// <param name="memberInfos">Member info objects.</param>
	protected IReadOnlyList<IReadOnlyList<System.Reflection.MemberInfo>> GetMemberInfoGroupList(
		IEnumerable<System.Reflection.MemberInfo> memberInfos)
	{
		IEnumerable<IGrouping<int, System.Reflection.MemberInfo>> memberInfoGroupings =
			memberInfos.GroupBy(this.GetDisplayOrder);
		return this.GetMemberInfoGroups(memberInfoGroupings).ToList();
	}

	/// <summary>
	/// Gets the refinement rank of specified member info.
	/// </summary>
	/// <param name="memberInfo">The member information.</param>
	/// <returns>The refinement rank: <c>0</c> for most important metadata, <c>1</c> for lower-level
	/// though still important, <c>2</c> and greater for still lower.</returns>
	/// <remarks>
	/// If the rank cannot be determined from attributes, this method returns <see cref="Int32.MaxValue"/>.
	/// </remarks>
	protected int GetRefinementRank(System.Reflection.MemberInfo memberInfo)
	{
		var columnDisplayAttribute = this.GetAttribute<ColumnDisplayAttribute>(memberInfo);
		if (columnDisplayAttribute != null)
			return columnDisplayAttribute.RefinementRank;

		var displayAttribute = this.GetAttribute<DisplayAttribute>(memberInfo);
		if (displayAttribute != null)
		{
			// An unset or false AutoGenerateField ranks the member at MaxValue. That rank can only
			// be shown when the refinement level reaches the last distinct rank.
			bool? autoGenerateField = displayAttribute.GetAutoGenerateField();
			if (autoGenerateField == null)
				return Int32.MaxValue;
			if (!autoGenerateField.Value)
				return Int32.MaxValue;
			return 0;
		}

		// Browsable(false) hides the member. A member with Browsable(true) or with no attribute at
		// all gets rank 0.
		var browsableAttribute = this.GetAttribute<System.ComponentModel.BrowsableAttribute>(memberInfo);
		if (browsableAttribute != null)
		{
			if (!browsableAttribute.Browsable)
				return Int32.MaxValue;
		}

		return 0;
	}

	/// <summary>
	/// Returns text to append after the title.
	/// </summary>
	protected virtual string GetTitleQualifications()
	{
		return "";
	}

	/// <summary>
	/// Returns metadata objects describing the value column members to display, for specified value type.
	/// </summary>
	/// <param name="valueType">The .NET type of the value.</param>
	protected IEnumerable<System.Reflection.MemberInfo> GetValueColumnMemberInfos(System.Type valueType)
	{
		IList<System.Reflection.MemberInfo> rawMemberInfos;
		// We want this very special case to cover also nullable strings
		if (valueType == typeof(string))
			rawMemberInfos = new List<System.Reflection.MemberInfo>();
		else
		{
			// Indexers are excluded because they cannot be read without arguments.
			IEnumerable<System.Reflection.PropertyInfo> propertyInfos = valueType.GetProperties(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance).Where(info => info.CanRead && info.GetIndexParameters().Length==0);
			System.Reflection.FieldInfo[] fieldInfos = valueType.GetFields(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance);
			rawMemberInfos = propertyInfos.Concat<System.Reflection.MemberInfo>(fieldInfos).ToList();
		}

		// Get a complete, ordered, distinct sequence of refinement ranks
		List<int> refinementRanks = rawMemberInfos
			.Select(GetRefinementRank).OrderBy(i => i).Distinct().ToList();

		// The maximum rank to be taken into account
		int maximumRefinementRank = (this.Parameters.MaximumRefinementLevel >= refinementRanks.Count) ?
			Int32.MaxValue : refinementRanks[this.Parameters.MaximumRefinementLevel];

		// Filter and order
		return rawMemberInfos.Where(info => this.GetRefinementRank(info) <= maximumRefinementRank).
			OrderBy(this.GetColumnDisplayOrder).ToList();

	}

	/// <summary>
	/// Gets the data object to display
	/// </summary>
	/// <param name="data">The data.</param>
	/// <param name="displayFormatAttribute">The display format attribute.</param>
	protected object GetValueObject(object data, DisplayFormatAttribute displayFormatAttribute)
	{
		// Handle special conditions for null and default
		if (displayFormatAttribute != null)
		{
			// Under a display format attribute, DateTime.MinValue is treated like null and shows
			// NullDisplayText.
			if ((data == null) || ((data is DateTime) && ((DateTime)data == DateTime.MinValue)))
				return displayFormatAttribute.NullDisplayText;
		}

		// If there is display format specifier, use it to format the text
		if (!String.IsNullOrEmpty(displayFormatAttribute?.DataFormatString))
		{
			string outputText;
			if (StringUtilities.TryFormat(CultureInfo.CurrentCulture, displayFormatAttribute.DataFormatString, data, out outputText) == null)
			{
				data = outputText;
			}
			else
			{
				// A failed format returns null, so the cell shows nothing instead of the raw
				// value.
				return null; // Formatting error
			}
		}
		else
		{
			// No display format specifier found; try some pre-defined types
			Array array = data as Array;
			if (array != null)
			{
				// Arrays are shown densely, limited to three items, rather than by type name.
				return array.ToString(null, ArrayFormattingParameters.DenseAndLimitedTo3);
			}
			else
			{
				// XmlElement is special and we need to retrieve OuterXml
				XmlElement xmlElement = data as XmlElement;
				if (xmlElement != null)
					return xmlElement.OuterXml;
				// Any other value is reduced to its ToString text. Null stays null.
				data = data?.ToString();
			}
		}
		return data;
	}

	/// <summary>
	/// Returns style for a cell.
	/// </summary>
	/// <param name="memberInfo">The metadata objects describing the member to create column for.</param>
	/// <param name="data">The data.</param>
	/// <returns>Style of the cell, or <c>null</c> to use the base value data style.</returns>
	protected virtual Style GetValueStyle(System.Reflection.MemberInfo memberInfo, object data)
	{
		if (this.ClassifyByColors(memberInfo) && (data != null))
		{
			System.Type type = memberInfo.GetOutputDataType();
			Color color;
			// Both bool and bool? members map true to green and false to red. A boxed bool?
			// arrives as a plain bool, which is why the second branch also tests for bool.
			if ((type == typeof(bool)) && (data is bool))
			{
				bool datum = (bool)data;
				color = datum ? Color.Green : Color.Red;
			}
			else
			if ((type == typeof(bool?)) && (data is bool))
			{
				bool datum = (bool)data;
				color = datum ? Color.Green : Color.Red;
			}
			else
			{
				int colorCount = ColorUtilities.ClassificationColorArray.Length;
				int distinctNumber;
				// Enum values that convert to an int below the palette length use that number
				// directly, so small enum values get stable, distinct colours. Any other value
				// falls back to its hash code. The cast to uint before the modulo keeps a negative
				// hash from giving a negative index. For example, a hash of -1 becomes 4294967295,
				// and modulo 8 gives 7.
				int colorIndex = (int)((uint)
					((type != null) && type.IsEnum &&
					   (ConvertUtilities.TryToInt32(data, CultureInfo.InvariantCulture, out distinctNumber) == null) &&
					   (distinctNumber < colorCount)
						? distinctNumber
						: data.GetHashCode()) % colorCount);
				color = ColorUtilities.ClassificationColorArray[colorIndex];
			};
			return new Style(
				foreground: color);
		}

		return this.ValueDataStyle;
	}

	/// <summary>
	/// Makes the two-dimensional array of metadata of the value column members,
	/// and their row spans, based on grouped sequence of grouped column members.
	/// </summary>
	/// <param name="valueColumnMemberInfoGroupList">A nested read only list of member info objects describing
	/// the value column members to display.</param>
	protected (System.Reflection.MemberInfo, int)[,] MakeValueColumnMemberInfoAndRowSpanArray(
		IReadOnlyList<IReadOnlyList<System.Reflection.MemberInfo>> valueColumnMemberInfoGroupList)
	{
		int columnCount = valueColumnMemberInfoGroupList.Count;
		// The row count is the tallest group, where each member counts its sub-row span, or 1 if
		// it has none.
		int rowCount = valueColumnMemberInfoGroupList.Aggregate(0,
			(maximum, infos) => Math.Max(this.GetSubRowSpansCumulative(infos), maximum));

		// At least one row is kept, so the array is never zero rows high. The cell builders rely
		// on subRowCount being at least 1 when there are no value columns.
		rowCount = Math.Max(rowCount, 1);
		var result = new (System.Reflection.MemberInfo, int)[rowCount, columnCount];

		int columnIndex = 0;
		foreach (IReadOnlyList<System.Reflection.MemberInfo> memberInfos in valueColumnMemberInfoGroupList)
		{
			int subRowIndex = 0;
			for (int memberInfoIndex = 0; memberInfoIndex < memberInfos.Count; memberInfoIndex++)
			{
				System.Reflection.MemberInfo memberInfo = memberInfos[memberInfoIndex];
				// A member without a sub-row span takes one row. The last member of a group
				// instead takes all remaining rows, counted as rowCount minus its sub-row position. For
				// example, with rowCount 3 and a group of two unspanned members, the first gets
				// span 1 and the second gets span 2. This fill-down also holds when earlier
				// members span several rows.
				int rowSpan = this.GetSubRowSpan(memberInfo).Coalesce(0,
					memberInfoIndex == memberInfos.Count - 1 ? rowCount-subRowIndex : 1);
				result[subRowIndex, columnIndex] = (memberInfo, rowSpan);
				subRowIndex += rowSpan;
			}

			columnIndex++;
		}

		return result;
	}

	/// <summary>
	/// Parses the specified format string into the parameters.
	/// </summary>
	/// <param name="format">A format string to be parsed.</param>
	/// <remarks>This method may throw.</remarks>
	protected override TParameters ParseFormat(string format)
	{
		var result = new TParameters();
		// Only the first parse result is used. Unknown specifiers are ignored by
		// ProcessFormatElement.
		foreach (FormatElement element in this.FormatParser.Parse(format).First())
		{
			this.ProcessFormatElement(element, result);
		}
		return result;
	}

	/// <summary>
	/// Called when a format element was recognized or processed.
	/// </summary>
	/// <param name="formatElement">The format element being recognized.</param>
	/// <param name="parameters">The parameters, to be modified accordingly to the format element recognized.</param>
	protected virtual void ProcessFormatElement(FormatElement formatElement, TParameters parameters)
	{
		Always.RequiresNotNull(parameters, nameof(parameters));
		Always.RequiresNotNull(formatElement, nameof(formatElement));

		int? cardinal = formatElement.Cardinal;
		switch (formatElement.CustomSpecifier)
		{
			case "!K#":
				// These specifiers are registered with a cardinal, so a Value is expected to be
				// present here.
				parameters.MaximumKeyColumnWidth = cardinal.Value;
				break;
			case "!N#":
				parameters.MaximumElements = cardinal.Value;
				break;
			case "!R#":
				parameters.MaximumRefinementLevel = cardinal.Value;
				break;
			case "!V#":
				parameters.MaximumValueColumnWidth = cardinal.Value;
				break;
			case "!W#":
				parameters.BufferWidth = cardinal.Value;
				break;
			default:
				break;
		}
	}

	/// <summary>
	/// Renders the specified document.
	/// </summary>
	/// <param name="tableInteractionContext">Table interaction context.</param>
	/// <param name="serviceProvider">The service provider providing interaction services.</param>
	/// <param name="document">The document.</param>
	protected void RenderDocument(TableInteractionContext tableInteractionContext, IServiceProvider serviceProvider,
		Document document)
	{
		Always.RequiresNotNull(tableInteractionContext, nameof(tableInteractionContext));
		Always.RequiresNotNull(serviceProvider, nameof(serviceProvider));
		Always.RequiresNotNull(document, nameof(document));

		IRenderTarget renderTarget = null;
		try
		{
			int bufferWidth = this.Parameters.BufferWidth;
			// When output is redirected, plain text goes through the generic interaction, and a
			// buffer width of 0 becomes 132 columns.
			if (System.Console.IsOutputRedirected)
			{
				renderTarget = new TextRenderTarget(
					new GenericInteractionTextWriter(this.GenericInteraction, serviceProvider));
				// Weird but seems to be reasonable default
				if (bufferWidth == 0)
					bufferWidth = 132;
			}
			else
			{
				renderTarget = new SpectreConsoleRenderTarget(tableInteractionContext.SpectreStyleMapper);
				// On the console, a buffer width of 0 takes the current buffer width. One column
				// is then dropped, never going below 1, to avoid writing into the wrap position.
				if (bufferWidth == 0)
					bufferWidth = ConsoleUtilities.SafeGetBufferWidth();
				// Lose one character where wrapping would occur, to make sure we do not encounter some
				// strange issues where cursor position remains without moving the next time around.
				bufferWidth = Math.Max(bufferWidth - 1, 1);
			}
			// The height is unbounded, so the document is laid out at full length.
			Rect consoleRect = new Rect(0, 0, bufferWidth, Int32.MaxValue, true);

			var consoleBuffer = new ConsoleBuffer(consoleRect.Size.Width);
			ConsoleRenderer.RenderDocumentToBuffer(document, consoleBuffer, consoleRect);
			renderTarget.Render(consoleBuffer);
		}
		finally
		{
			(renderTarget as IDisposable)?.Dispose();
		}
	}

	private Column CreateValueColumn()
	{
		return this.CreateColumn(this.Parameters.MaximumValueColumnWidth);
	}

	private long GetColumnDisplayOrder(System.Reflection.MemberInfo memberInfo)
	{
		int rowOrder = this.GetDisplayOrder(memberInfo);
		int subRowOrder = this.GetSubRowOrder(memberInfo);
		// Packs display order into the high 32 bits and sub-row order into the low 32 bits, so
		// sorting by the result orders by display order first and by sub-row order within it. For
		// example, display order 2 and sub-row order 1 give 2 << 32 + 1 = 8589934593. A negative
		// sub-row order borrows from the high part, so it sorts just before its row's other
		// members.
		return (((long)rowOrder) << 32) + subRowOrder;
	}

	private int GetDisplayOrder(System.Reflection.MemberInfo memberInfo)
	{
		int? displayOrder = this.GetAttribute<DisplayAttribute>(memberInfo)?.GetOrder();
		return displayOrder ?? 0;
	}

	private IEnumerable<IReadOnlyList<System.Reflection.MemberInfo>> GetMemberInfoGroups(IEnumerable<IGrouping<int, System.Reflection.MemberInfo>> memberInfoGroupings)
	{
		return memberInfoGroupings.SelectMany(this.GetMemberInfoGroups);
	}

	private IEnumerable<IReadOnlyList<System.Reflection.MemberInfo>> GetMemberInfoGroups(IGrouping<int, System.Reflection.MemberInfo> memberInfoGrouping)
	{
		IEnumerable<IReadOnlyList<System.Reflection.MemberInfo>> first =
			memberInfoGrouping.Where(info => this.GetSubRowOrder(info) == 0).Select(info => new[] { info });
		List<System.Reflection.MemberInfo> other =
			memberInfoGrouping.Where(info => this.GetSubRowOrder(info) != 0).ToList();
		// Members with a non-zero sub-row order share one stacked column within their
		// display-order group. Members with sub-row order 0 each get a column of their own.
		if (other.Count != 0)
			return first.AppendOne(other);
		return first;
	}

	private int GetSubRowOrder(System.Reflection.MemberInfo memberInfo)
	{
		return this.GetAttribute<ColumnDisplayAttribute>(memberInfo)?.SubRowOrder ?? 0;
	}

	private int GetSubRowSpan(System.Reflection.MemberInfo memberInfo)
	{
		int? subRowSpan = this.GetAttribute<ColumnDisplayAttribute>(memberInfo)?.SubRowSpan;
		return subRowSpan ?? 0;
	}

	private int GetSubRowSpansCumulative(IEnumerable<System.Reflection.MemberInfo> group)
	{
		return group.Aggregate(0, (count, info) => count + this.GetSubRowSpan(info).Coalesce(0, 1));
	}

	#endregion
}

}
