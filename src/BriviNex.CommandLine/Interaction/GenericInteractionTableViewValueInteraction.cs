/*
 * Shows one object as a nested console table of its properties, down to Parameters.MaximumDepth
 * levels. ViewValue puts a null or atomic value straight into the caption; otherwise it builds a
 * property forest traverser limited by TakeLevels and passes it to CreateStructuredCell. That cell
 * holds a type heading, the value's text and a two-column grid from CreateTableGrid, whose rows
 * come from CreateDataCells. CreateValueCell calls back into CreateStructuredCell for each
 * non-atomic value that has a child traverser, so the methods recurse one level per nested object.
 * The depth is also read from and written to format strings through the custom "!D#" specifier.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Alba.CsConsoleFormat;
using BriviNex.BaseLib.ComponentModel.Internal;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Formatting;
using BriviNex.BaseLib.Graphs.Internal;
using BriviNex.BaseLib.Interaction;
using BriviNex.BaseLib.Utilities.Internal;

namespace BriviNex.CommandLine.Interaction
{

#region Type GenericInteractionTableViewValueInteraction

public class GenericInteractionTableViewValueInteraction : GenericInteractionTableInteractionBase<TableViewValueInteractionParameters>,
    IViewValueInteraction, ICloneable
{
    #region Construction

    public GenericInteractionTableViewValueInteraction(IGenericInteraction genericInteraction) :
        this(genericInteraction, new TableViewValueInteractionParameters())
    {
    }

    /// <summary>
    /// Every construction, including copies and clones, registers the "!D#" specifier on
    /// FormatParser.
    /// </summary>
    public GenericInteractionTableViewValueInteraction(IGenericInteraction genericInteraction,
        TableViewValueInteractionParameters parameters) :
            base(Always.PassThroughNonNull(genericInteraction, nameof(genericInteraction)),
                Always.PassThroughNonNull(parameters, nameof(parameters)))
    {
        // Register custom format specifiers
        FormatParser.AddSpecifier("!D#");
    }

    public GenericInteractionTableViewValueInteraction(GenericInteractionTableViewValueInteraction genericInteractionTableViewValueInteraction) :
        this(Always.PassThroughNonNull(genericInteractionTableViewValueInteraction, nameof(genericInteractionTableViewValueInteraction)).GenericInteraction,
            new TableViewValueInteractionParameters(Always.PassThroughNonNull(genericInteractionTableViewValueInteraction, nameof(genericInteractionTableViewValueInteraction)).Parameters))
    {
    }

    #endregion

    #region Private and protected methods

    /// <summary>
    /// There are four header horizontal line widths: the first three are double and the last is
    /// none.
    /// </summary>
    protected override LineWidth[] HeaderHorizontalLineWidthArray { get; } =
        {LineWidth.Double, LineWidth.Double, LineWidth.Double, LineWidth.None};

    protected override Thickness CellPadding => new Thickness(0, 0);

    protected override LineWidth DataVerticalLineWidth => LineWidth.Single;

    protected override LineWidth HeaderVerticalLineWidth => LineWidth.Double;

    protected override TextWrap HeaderTextWrap => TextWrap.CharWrap;

    protected Column CreateNodeColumn(PropertyInfo nodeColumnPropertyInfo)
    {
        return CreateColumn(int.MaxValue);
    }

    /// <summary>
    /// Example: MaximumDepth 3 with a different default appends "D3" to whatever the base produced,
    /// while the default depth adds nothing.
    /// </summary>
    protected override string? FormatFormat(TableViewValueInteractionParameters parameters)
    {
        var defaultParameters = new TableViewValueInteractionParameters();
        var result = base.FormatFormat(parameters);
        // Append whatever base method did not handle.
        if (parameters.MaximumDepth != defaultParameters.MaximumDepth)
            result += FormattableString.Invariant($"D{parameters.MaximumDepth}");
        return result;
    }

    protected override string GetTitleQualifications()
    {
        // Int32.MaxValue stands for no depth limit and adds no qualification; a depth of 3 gives
        // "maximum depth 3".
        if (Parameters.MaximumDepth != Int32.MaxValue)
            return $"maximum depth {Parameters.MaximumDepth}";
        else
            return "";
    }

    protected override void ProcessFormatElement(FormatElement formatElement, TableViewValueInteractionParameters parameters)
    {
        Always.RequiresNotNull(parameters, nameof(parameters));
        Always.RequiresNotNull(formatElement, nameof(formatElement));

        var cardinal = formatElement.Cardinal;
        // Only the "!D#" element is handled here, and its cardinal becomes the new maximum depth;
        // every other element goes to the base implementation.
        if (formatElement.CustomSpecifier == "!D#")
        {
            parameters.MaximumDepth = cardinal!.Value;
        }
        else
        {
            base.ProcessFormatElement(formatElement, parameters);
        }
    }

    private IEnumerable<Column> CreateColumns()
    {
        // The two columns hold the property name and its value.
        return new[] {CreateColumn(int.MaxValue), CreateColumn(int.MaxValue)};
    }

    private IEnumerable<Cell> CreateDataCells(TableInteractionContext tableInteractionContext,
        string name, Exception? exception, object? value, IForestTraverser<PropertyGridTreeEntry>? childTraverser)
    {
        // The name cell spans one row and uses LabelStyle. A property whose read failed shows its
        // exception in place of the value.
        var nameCell = CreateKeyDataCell(tableInteractionContext, typeof(string), name, 1, true, true, 1, LabelStyle);

        var valueCell = exception == null ?
            CreateValueCell(tableInteractionContext, value, childTraverser) :
            CreateFailureCell(tableInteractionContext, exception);

        return new[] {nameCell, valueCell};
    }

    private Cell CreateFailureCell(TableInteractionContext tableInteractionContext, Exception exception)
    {
        var consoleStyle = tableInteractionContext.GetConsoleColors(FailureStyle);
        // Only the exception's type name is shown, in the console colors the context derives from
        // FailureStyle.
        return new Cell(exception.GetType()!.Name)
        {
            Background = consoleStyle.Background,
            Color = consoleStyle.Foreground
        };
    }

    private IEnumerable<Cell> CreateHeaderCells(object value)
    {
        // There are no header rows, so nested grids start directly with property rows.
        return Enumerable.Empty<Cell>();
    }

    private Cell CreateStructuredCell(TableInteractionContext tableInteractionContext, object value,
        IForestTraverser<PropertyGridTreeEntry>? childTraverser, bool isRoot)
    {
        // The type heading is black on dark green, and the value text from ToString is dark green,
        // falling back to an empty string when ToString returns null.
        var typeHeading = value.GetType().Name;
        var typeCell = CreateHeaderCell(tableInteractionContext, typeHeading, TitleStyle, true, false, false);
        typeCell.Background = ConsoleColor.DarkGreen;
        typeCell.Color = ConsoleColor.Black;

        var valueCell = CreateHeaderCell(tableInteractionContext, value.ToString() ?? "", TitleStyle, false, true, false);
        valueCell.Color = ConsoleColor.DarkGreen;

        // The nested grid's rows can again contain structured cells through CreateValueCell, which
        // is how deeper levels appear.
        var grid = CreateTableGrid(tableInteractionContext,
            value, childTraverser).grid;
        // Only the root cell gets an extra leading empty-string argument to CreateCell.
        if (!isRoot)
            return CreateCell(typeCell, valueCell, grid);
        else
            return CreateCell("", typeCell, valueCell, grid);
    }

    private (Grid grid, int headerRowCount) CreateTableGrid(TableInteractionContext tableInteractionContext,
        object value, IForestTraverser<PropertyGridTreeEntry>? propertyForestTraverser)
    {
        // Both arguments must be non-null. CreateValueCell calls in only with a non-null child
        // traverser, and ViewValue passes a freshly created one.
        Always.RequiresNotNull(value, nameof(value));
        Always.RequiresNotNull(propertyForestTraverser, nameof(propertyForestTraverser));

        // Header cells
        var headerCells = CreateHeaderCells(value);
        // Each tuple pairs a property entry with the traverser for its children. A failing row
        // becomes error cells spanning both columns.
        return CreateTableGrid(tableInteractionContext,
            CreateColumns(),
            headerCells,
            propertyForestTraverser.ToTupleEnumerable(),
            tuple => CreateDataCells(tableInteractionContext, tuple.Item1.Name, tuple.Item1.Exception, tuple.Item1.Value, tuple.Item2),
            exception => CreateErrorCells(tableInteractionContext, exception, 2));
    }

    private Cell CreateValueCell(TableInteractionContext tableInteractionContext, object? value,
        IForestTraverser<PropertyGridTreeEntry>? childTraverser)
    {
        // A structured cell needs a non-null, non-atomic value and a child traverser; in every
        // other case the value is drawn as a single plain cell in ValueDataStyle.
        if (value != null && !value.IsAtomic() && (childTraverser != null))
        {
            return CreateStructuredCell(tableInteractionContext, value, childTraverser, false);
        }
        else
        {
            return CreateDataCell(tableInteractionContext, true, true, 1, ValueDataStyle, value);
        }
    }

    private GenericInteractionTableViewValueInteraction DeepClone() =>
        new GenericInteractionTableViewValueInteraction(this);

    #endregion

    #region IViewValueInteraction Members

    public virtual object Clone()
    {
        return DeepClone();
    }

    public bool ViewValue(IServiceProvider serviceProvider, object? value, Type showType, String? title,
        bool allowCancel)
    {
        Always.RequiresNotNull(serviceProvider, nameof(serviceProvider));
        Always.RequiresNotNull(title, nameof(title));

        var captionText = "";

        Element? valueElement = null;
        var tableInteractionContext = new TableInteractionContext();
        // For a null or atomic value, the formatted value becomes the caption and no table element
        // is built.
        if ((value == null) || value.IsAtomic())
        {
            captionText = ObjectUtilities.FormatValue(value, null, null);
        }
        else
        {
            // TakeLevels bounds how many levels of properties the traverser yields to the
            // recursion through CreateStructuredCell.
            var mainTraverser = PropertyGridTreeEntry.GetForestTraversable(value).TakeLevels(Parameters.MaximumDepth);
            valueElement = CreateStructuredCell(tableInteractionContext,
                value, mainTraverser.GetForestTraverser(), true);
        }

        // Create document
        var document = CreateDocument(tableInteractionContext, title, captionText, valueElement);
        RenderDocument(tableInteractionContext, serviceProvider, document);

        // The method always returns true.
        return true;
    }

    #endregion
}

#endregion

}
