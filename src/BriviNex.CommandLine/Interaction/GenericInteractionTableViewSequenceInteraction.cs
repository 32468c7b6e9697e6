/*
 * Shows a sequence as a console table with one row per element. The elements are split into keys
 * and values, the value type's members become columns, and each row is colored by its value's
 * status. ViewSequence checks its arguments, splits the sequence and hands off to
 * InternalViewSequence, which creates one TableInteractionContext, builds the document with it and
 * renders it with that same context. CreateTableGrid derives a member-and-row-span array once and
 * shares it between the header cells, the data cells of every row and the width of the error
 * cells. A sequence whose count is zero produces a document without a grid.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Alba.CsConsoleFormat;
using BriviNex.BaseLib.Collections.Extensions;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Collections.Generic.Utilities;
using BriviNex.BaseLib.ComponentModel.DataAnnotations;
using BriviNex.BaseLib.Data;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Formatting;
using BriviNex.BaseLib.Interaction;
using BriviNex.BaseLib.Reflection.Extensions;

namespace BriviNex.CommandLine.Interaction
{

#region Type GenericInteractionTableViewSequenceInteraction

public class GenericInteractionTableViewSequenceInteraction : GenericInteractionTableInteractionBase<TableViewSequenceInteractionParameters>,
    IViewSequenceInteraction, ICloneable
{
    #region Construction

    public GenericInteractionTableViewSequenceInteraction(IGenericInteraction genericInteraction) :
        this(genericInteraction, new TableViewSequenceInteractionParameters())
    {
    }

    public GenericInteractionTableViewSequenceInteraction(IGenericInteraction genericInteraction,
        TableViewSequenceInteractionParameters parameters) :
        base(Always.PassThroughNonNull(genericInteraction, nameof(genericInteraction)),
            Always.PassThroughNonNull(parameters, nameof(parameters)))
    {
        // EMPTY
    }

    /// <summary>
    /// Copy constructor: the parameters are copied through the
    /// TableViewSequenceInteractionParameters copy constructor, while the IGenericInteraction
    /// reference is shared with the source instance.
    /// </summary>
    public GenericInteractionTableViewSequenceInteraction(GenericInteractionTableViewSequenceInteraction
        genericInteractionTableViewSequenceInteraction) :
        this(Always.PassThroughNonNull(genericInteractionTableViewSequenceInteraction,
                nameof(genericInteractionTableViewSequenceInteraction)).GenericInteraction,
            new TableViewSequenceInteractionParameters(Always.PassThroughNonNull(genericInteractionTableViewSequenceInteraction,
                nameof(genericInteractionTableViewSequenceInteraction)).Parameters))
    {
    }

    #endregion

    #region Private methods

    /// <summary>
    /// Status lookup order: a null value gives Unknown, then a StatusInfo property, then a
    /// bool Succeeded property. A value with neither counts as Normal, so it gets no special
    /// coloring.
    /// </summary>
    private static StatusInfo GetRowStatusInfo(Type valueType, object value)
    {
        if (value is null)
            return StatusInfo.Unknown;

        // The lookup counts as successful only when TryGetPropertyValue returns null and the
        // property holds a StatusInfo; otherwise it falls through to the Succeeded check.
        if ((valueType.TryGetPropertyValue(value, "StatusInfo", out var objectStatusInfo) == null) &&
            objectStatusInfo is StatusInfo statusInfo)
        {
            return statusInfo;
        }

        // Example: Succeeded == false gives Error, which CreateDataCells turns into a red italic
        // style.
        if ((valueType.TryGetPropertyValue(value, "Succeeded", out var objectSucceeded) == null) &&
            objectSucceeded is bool succeeded)
        {
            return succeeded ? StatusInfo.Normal : StatusInfo.Error;
        }

        return StatusInfo.Normal;
    }

    private IEnumerable<Column> CreateColumns(Type keyType, IEnumerable<IEnumerable<MemberInfo>> memberInfoGroups) =>
        CreateKeyColumn(keyType).One()
            .Concat(CreateValueColumns(memberInfoGroups));

    /// <summary>
    /// Builds one row, key cell first and then the value cells, all laid out from the shared
    /// member-info array so every row has the same shape as the header.
    /// </summary>
    private IEnumerable<Cell> CreateDataCells(TableInteractionContext tableInteractionContext,
        Type keyType, object? key, Type valueType, object? value,
        (MemberInfo memberInfo, int rowSpan)[,] memberInfoAndRowSpanArray)
    {
        // Number of member info rows
        var memberInfoRowCount = memberInfoAndRowSpanArray.GetLength(0);

        // Unknown is grey, Warning is yellow, Error is red and italic.
        var statusInfo = GetRowStatusInfo(valueType, value);
        // Normal maps to no value style (null), so value cells keep their normal styling. The
        // key cell then falls back to KeyDataStyle.
        var valueStyle = statusInfo switch
        {
            StatusInfo.Unknown => new global::Spectre.Console.Style(global::Spectre.Console.Color.Grey, null, null),
            StatusInfo.Warning => new global::Spectre.Console.Style(global::Spectre.Console.Color.Yellow, null, null),
            StatusInfo.Error => new global::Spectre.Console.Style(global::Spectre.Console.Color.Red, null, global::Spectre.Console.Decoration.Italic),
            _ => null
        };

        // Example: an Error row draws its key cell in red italic as well, while a Normal row uses
        // KeyDataStyle for the key and passes a null style to the value cells.
        var style = valueStyle ?? KeyDataStyle;

        // The member-info row count is passed twice for the key cell, matching the key title cell
        // in the header, which spans that many rows.
        return 
            CreateKeyDataCell(tableInteractionContext, keyType, key, memberInfoRowCount, true, true,
                memberInfoRowCount, style)
            .One()
            .Concat(CreateValueDataCells(tableInteractionContext, valueStyle, value, memberInfoAndRowSpanArray));
    }

    private Document CreateDocument(TableInteractionContext tableInteractionContext,
        Type keyType, IEnumerable keySequence, Type valueType, IEnumerable valueSequence, int countIfMaterialized,
        string? title, string captionText)
    {
        // Create table grid (only if we have at least one element - no point of having table without contents)
        Grid? grid;
        int headerRowCount;
        // Only a count of exactly zero skips the grid; any other value builds it, and the rows
        // then come from enumerating the key and value sequences.
        if (countIfMaterialized != 0)
        {
            (grid, headerRowCount) = CreateTableGrid(tableInteractionContext, keyType, keySequence, valueType, valueSequence);
        }
        else
        {
            // A null grid with a header row count of -1 tells the shared CreateDocument overload
            // that there is no table.
            grid = null;
            headerRowCount = -1;
        }

        // Create and return document
        return CreateDocument(tableInteractionContext, title, captionText, grid, headerRowCount);
    }

    /// <summary>
    /// The header holds the key title cell, the value title cells and, when available, one more row
    /// of unit cells in the same column order.
    /// </summary>
    private IEnumerable<Cell> CreateHeaderCells(TableInteractionContext tableInteractionContext,
        Type keyType, (MemberInfo memberInfo, int rowSpan)[,] memberInfoAndRowSpanArray)
    {
        // Number of member info rows
        var memberInfoRowCount = memberInfoAndRowSpanArray.GetLength(0);

        // Determine the unit headers, if available (key type first).
        // In the case when each column has single row (no hierarchical headers), try to use and show the unit header.
        IEnumerable<(string? unit, Type type)>? unitHeaderTuples = null;
        // Units are shown only when there is a single header row; with stacked member groups there
        // is no unit row.
        if (memberInfoRowCount == 1)
        {
            // The key type is prepended as a MemberInfo, so the key column's unit comes from an
            // attribute on the key type itself. Example: a key type plus three value members gives
            // four tuples. MemoizeAll is used because the tuples are enumerated twice, once by the
            // All check and once by the unit-cell Select.
            unitHeaderTuples = Enumerable.Range(0, memberInfoAndRowSpanArray.GetLength(1))
                .Select(i => memberInfoAndRowSpanArray[0, i].memberInfo)
                .PrependOne(keyType)
                .Select((MemberInfo info) => (unit: GetUnit(info) , type: info.GetOutputDataType()))
                .MemoizeAll();

            // If all items are null, reset to null so that we do not create anything empty.
            if (unitHeaderTuples.All(tuple => string.IsNullOrEmpty(tuple.unit)))
                unitHeaderTuples = null;
        }

        // Create the header for the key
        var cells = CreateKeyTitleCell(tableInteractionContext, keyType, memberInfoRowCount, true, unitHeaderTuples == null,
            unitHeaderTuples != null).One();

        // Create headers for each value dimension
        cells = cells.Concat(
            CreateValueTitleCells(tableInteractionContext, memberInfoAndRowSpanArray, true, unitHeaderTuples == null,
                unitHeaderTuples != null));

        // Append unit cells if possible/available.
        if (unitHeaderTuples != null)
        {
            // With a unit row, the title cells are created with isLast false and shrinkRows true,
            // and the unit cells with isLast true, so the unit cells form the last header row.
            var unitCells = unitHeaderTuples.Select(tuple =>
                CreateUnitCell(tableInteractionContext, tuple.unit, tuple.type, false, true, true));
            cells = cells.Concat(unitCells);
        }

        return cells;
    }

    private Cell CreateKeyTitleCell(TableInteractionContext tableInteractionContext, Type keyType,
            int rowSpan, bool isFirst, bool isLast, bool shrinkRows)
    {
        // The key column's title text is the literal "[]", and its alignment follows the key type.
        var cell = CreateHeaderCell(tableInteractionContext, "[]", TitleStyle, isFirst, isLast, shrinkRows);
        cell.Align = GetAlign(keyType);
        cell.RowSpan = rowSpan;
        return cell;
    }

    private (Grid grid, int headerRowCount) CreateTableGrid(TableInteractionContext tableInteractionContext,
        Type keyType, IEnumerable keySequence, Type valueType, IEnumerable valueSequence)
    {
        // The member infos are grouped and then laid out as a two-dimensional array of (member,
        // rowSpan). Dimension 0 is the number of header rows and dimension 1 is the number of
        // value columns.
        var memberInfoList = GetValueColumnMemberInfos(valueType).ToList();
        var memberInfoGroupList = GetMemberInfoGroupList(memberInfoList);
        var valueColumnMemberInfoAndRowSpanArray = MakeValueColumnMemberInfoAndRowSpanArray(memberInfoGroupList);
        var columns = CreateColumns(keyType, memberInfoGroupList);
        // Header
        var headerCells = CreateHeaderCells(tableInteractionContext, keyType, valueColumnMemberInfoAndRowSpanArray);
        // Zip pairs each key with its value and stops at the shorter sequence. A failure is
        // rendered as error cells spanning the key column plus every value column, for example 1 +
        // 3 = 4 for three value columns.
        return CreateTableGrid(tableInteractionContext,
            columns,
            headerCells,
            keySequence.Cast<object?>().Zip(valueSequence.Cast<object?>(), (key, value) => (key, value)),
            tuple => CreateDataCells(tableInteractionContext, keyType, tuple.Item1, valueType, tuple.Item2,
                valueColumnMemberInfoAndRowSpanArray),
            exception =>
                CreateErrorCells(tableInteractionContext, exception, 1 + valueColumnMemberInfoAndRowSpanArray.GetLength(1)));

    }

    private Cell CreateUnitCell(TableInteractionContext tableInteractionContext, string? unit, Type type,
        bool isFirst, bool isLast, bool shrinkRows)
    {
        // Example: the unit "ms" gives the invariant heading "[ms]", while a null unit gives an
        // empty heading so the column still gets a blank cell.
        var unitHeading = unit == null ? "" : FormattableString.Invariant($"[{unit}]");
        var headerCell = CreateHeaderCell(tableInteractionContext, unitHeading, UnitStyle, isFirst, isLast, shrinkRows);
        headerCell.Align = GetAlign(type);
        return headerCell;
    }

    /// <summary>
    /// Cloning goes through the copy constructor, so a clone's parameters can change without
    /// affecting this instance.
    /// </summary>
    private GenericInteractionTableViewSequenceInteraction DeepClone() =>
        new GenericInteractionTableViewSequenceInteraction(this);

    /// <summary>
    /// Returns null when the member has no UnitOfMeasureAttribute, and CreateHeaderCells treats
    /// that like an empty unit.
    /// </summary>
    private string? GetUnit(MemberInfo memberInfo) =>
        GetAttribute<UnitOfMeasureAttribute>(memberInfo)?.Unit;

    private void InternalViewSequence(IServiceProvider serviceProvider, Type keyType, IEnumerable keySequence,
        Type valueType, IEnumerable valueSequence, int countIfMaterialized, string title, string captionText)
    {
        // The same context object is passed to both document creation and RenderDocument.
        var tableInteractionContext = new TableInteractionContext();
        // Create document
        var document = CreateDocument(tableInteractionContext, keyType, keySequence, valueType, valueSequence,
            countIfMaterialized, title, captionText);
        RenderDocument(tableInteractionContext, serviceProvider, document);
    }

    #endregion

    #region IViewSequenceInteraction Members

    public virtual object Clone()
    {
        return DeepClone();
    }

    /// <inheritdoc cref="IViewSequenceInteraction.ViewSequence"/>
    public void ViewSequence(IServiceProvider serviceProvider, Type elementType, System.Collections.IEnumerable sequence,
        string title)
    {
        Always.RequiresNotNull(serviceProvider, nameof(serviceProvider));
        Always.RequiresNotNull(elementType, nameof(elementType));
        Always.RequiresNotNull(sequence, nameof(sequence));
        Always.RequiresNotNull(title, nameof(title));

        // The caption is taken from the whole sequence before it is split into keys and values.
        var captionText = sequence.DisplayText();
        // Splits the elements into parallel key and value sequences, together with their types,
        // based on elementType.
        sequence.GetKeyAndValueSequences(elementType, out var keySequence, out var keyType, out var valueSequence, out var valueType);

        InternalViewSequence(serviceProvider, keyType, keySequence, valueType, valueSequence, sequence.CountIfMaterialized(), title, captionText);
    }

    #endregion
}

#endregion

}
