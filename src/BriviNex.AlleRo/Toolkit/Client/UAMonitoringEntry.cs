/*
 * Turns one monitored-item request (node, attribute, index ranges, monitoring parameters) into
 * settings on an OPC UA SDK MonitoredItem. Callers run SetupSdkMonitoredItem once for a new SDK
 * item and UpdateSdkMonitoredItem whenever parameters change. Data-change filters map directly to
 * SDK filters. Event filters become SDK select clauses and a where clause: the where-clause
 * element graph is flattened depth-first into one array, and then reordered so that element
 * references point forward. Type-definition node IDs for operands are not set during conversion;
 * operations queued on the update context fill them in later through completion callbacks, and all
 * conversion errors are collected on that same context.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Collections.Generic;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Collections.Generic.Internal;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Portable;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.AlarmsAndConditions;
using BriviNex.EasyOpc.UA.Engine;
using BriviNex.EasyOpc.UA.Filtering;
using BriviNex.EasyOpc.UA.Sdk.Utilities;
using BriviNex.EasyOpc.UA.Toolkit.ClientServer;
using Opc.Ua;
using Opc.Ua.Client;

namespace BriviNex.EasyOpc.UA.Toolkit.Client
{

#region Enclosing Type

/// <summary>
/// Represents a monitoring entry within a monitoring operation.
/// </summary>
internal class UAMonitoringEntry {
#region Public Instance Constructors

/// <summary>
/// Creates an instance of the class as a copy of given instance.
/// </summary>
/// <param name="monitoringEntry">Monitoring entry to copy.</param>
public UAMonitoringEntry([NotNull] UAMonitoringEntry monitoringEntry) : this
(
new UANodeDescriptor(Check.PassThroughNonNull(monitoringEntry, nameof(monitoringEntry)).NodeDescriptor),
Check.PassThroughNonNull(monitoringEntry, nameof(monitoringEntry)).AttributeId,
new UAIndexRangeList(Check.PassThroughNonNull(monitoringEntry, nameof(monitoringEntry)).IndexRangeList),
new UAMonitoringParameters(Check.PassThroughNonNull(monitoringEntry, nameof(monitoringEntry))
    .MonitoringParameters),
Check.PassThroughNonNull(monitoringEntry, nameof(monitoringEntry)).AutoConditionRefresh,
Check.PassThroughNonNull(monitoringEntry, nameof(monitoringEntry)).IsWeak
)
{
}

/// <summary>
/// Designated constructor; the other two constructors delegate here. Arguments are stored as given,
/// with no null checks, so callers must validate them. The lazy effective filter depends on
/// MonitoringParameters, so it is created last, after the parameters field is set.
/// </summary>
public UAMonitoringEntry(
    [NotNull] UANodeDescriptor nodeDescriptor,
    UAAttributeId attributeId,
    [ItemNotNull] [NotNull] UAIndexRangeList indexRangeList,
    [NotNull] UAMonitoringParameters monitoringParameters,
    bool autoConditionRefresh,
    bool isWeak
)
{
    // The copy constructor passes a newly constructed descriptor, index range list and parameters
    // object, so those arguments are never the same objects as the source entry's.
    NodeDescriptor = nodeDescriptor;
    AttributeId = attributeId;
    IndexRangeList = indexRangeList;
    _monitoringParameters = monitoringParameters;
    AutoConditionRefresh = autoConditionRefresh;
    IsWeak = isWeak;
    // The effective event filter is built on first access and then cached until
    // MonitoringParameters is replaced.
    _lazyEffectiveEventFilter = new Lazy<UAEventFilter>(CreateEffectiveEventFilter);
}

/// <summary>
/// Creates an instance of the class.
/// </summary>
public UAMonitoringEntry(
    [NotNull] UANodeDescriptor nodeDescriptor,
    [NotNull] UAMonitoringParameters monitoringParameters)
    : this(
        Check.PassThroughNonNull(nodeDescriptor, nameof(nodeDescriptor)),
        UAAttributeId.Value,
        UAIndexRangeList.Empty,
        Check.PassThroughNonNull(monitoringParameters, nameof(monitoringParameters)),
        false,
        false)
{
}

#endregion  // Public Instance Constructors

#region Private Static Methods

/// <summary>
/// Checks a flattened element list. Every element must be non-null and have a non-null operand
/// collection, and every operand must pass IsValidSdkFilterOperand. With mustBeOrdered false, each
/// operand is checked against index 0, so element operands must only stay in range and avoid
/// referencing the root.
/// </summary>
[MustUseReturnValue]
[Pure]
private static bool AreValidSdkElements([ItemCanBeNull][NotNull] ContentFilterElementCollection sdkElements,
    bool mustBeOrdered)
{
    int sdkElementsCount = sdkElements.Count;
    for (int sdkElementsIndex = 0; sdkElementsIndex < sdkElementsCount; sdkElementsIndex++)
    {
        ContentFilterElement sdkElement = sdkElements[sdkElementsIndex];
        if (sdkElement is null)
            return false;
        ExtensionObjectCollection sdkFilterOperands = sdkElement.FilterOperands;
        if (sdkFilterOperands is null)
            return false;
        foreach (ExtensionObject extensionObject in sdkFilterOperands)
        {
            if (extensionObject is null)
                return false;
            // Example: with 3 elements and mustBeOrdered true, element 1 may reference only
            // element 2. With mustBeOrdered false, element 1 may reference element 1 or element 2.
            if (!IsValidSdkFilterOperand(extensionObject, sdkElementsCount, mustBeOrdered ? sdkElementsIndex : 0))
                return false;
        }
    }

    return true;
}

/// <summary>
/// Converts an attribute operand for a where clause. If the relative path fails to resolve, the
/// exception is recorded and null is returned, which makes the whole where clause fail.
/// </summary>
[CanBeNull]
private static FilterOperand ConvertAttributeOperand([NotNull] UAAttributeOperand attributeOperand,
    [NotNull] UAConverter converter, [NotNull] UAUpdateContextItem updateContextItem)
{
    Exception exception = converter.ResolveRelativePath(attributeOperand.RelativePath, out RelativePath sdkRelativePath);
    if (exception is not null)
    {
        updateContextItem.AddException(exception);
        return null;
    }

    // Construct the SDK AttributeOperand instance
    var sdkAttributeOperand = new AttributeOperand
    {
        BrowsePath = sdkRelativePath,
        AttributeId = (uint)attributeOperand.AttributeId,
        IndexRange = IndexRangeUtilities.FromUAIndexRangeList(attributeOperand.IndexRangeList),
        Alias = attributeOperand.AliasName
    };

    // Resolve the type definition node ID to be recorded to the element, and ultimately supplied with the Publish call,
    // at some later point.
    var resolveNodeDescriptorOperation = new UAResolveNodeDescriptorOperation(
        attributeOperand.TypeId, valueResult =>
            OnCompleteResolveWhereClauseOperand(valueResult, sdkAttributeOperand, updateContextItem)
    );

    // The returned operand has no NodeId yet. If the queued resolution later fails, the error is
    // recorded on the context, but the operand stays in the filter without a NodeId.
    updateContextItem.AddOperation(resolveNodeDescriptorOperation);
    return sdkAttributeOperand;
}

/// <summary>
/// Turns a nested filter element into an ElementOperand that holds the element's index in the flat
/// array. An element reached a second time through another branch reuses its stored index and is
/// not produced again.
/// </summary>
[CanBeNull]
private static FilterOperand ConvertElementOperand([NotNull] UAContentFilterElement contentFilterElement,
    [NotNull] UAConverter converter,
    [ItemNotNull][NotNull] ISet<UAContentFilterElement> parentElements,
    [NotNull] UAUpdateContextItem updateContextItem,
    [NotNull] IDictionary<UAContentFilterElement, int> filterOperandIndexDictionary,
    [ItemCanBeNull][NotNull] ContentFilterElementCollection sdkUnorderedElements)
{
    // parentElements holds only the elements on the current recursion path, compared by reference.
    // An element that reaches itself through its own operands is rejected.
    if (parentElements.Contains(contentFilterElement))
    {
        // This is a cycle
        updateContextItem.AddException(InternalError("A cycle in OPC-UA content filter."));
        return null;
    }

    if (!filterOperandIndexDictionary.TryGetValue(contentFilterElement, out int index))
    {
        // The index is reserved as the current count because the recursive call below appends this
        // element at exactly that position. Example: with 3 elements already present, the child
        // gets index 3 and its own children get 4 and up.
        index = sdkUnorderedElements.Count;
        filterOperandIndexDictionary.AddNew(contentFilterElement, index);
        if (!ProduceSdkElements(contentFilterElement, converter, parentElements, updateContextItem,
            filterOperandIndexDictionary, sdkUnorderedElements))
        {
            return null;
        }
    }

    return new ElementOperand((uint) index);
}

/// <summary>
/// Dispatches on the operand's runtime type. Every branch returns null on failure after recording
/// an exception on the update context, and the caller then abandons the where clause.
/// </summary>
[CanBeNull]
private static FilterOperand ConvertFilterOperand(
    [NotNull] UAFilterOperand filterOperand,
    [NotNull] UAConverter converter,
    [ItemNotNull][NotNull] ISet<UAContentFilterElement> parentElements,
    [NotNull] UAUpdateContextItem updateContextItem,
    [NotNull] IDictionary<UAContentFilterElement, int> filterOperandIndexDictionary,
    [ItemCanBeNull][NotNull] ContentFilterElementCollection sdkUnorderedElements)
{
    // ReSharper disable once SwitchStatementMissingSomeCases
    switch (filterOperand)
    {
        case UALiteralOperand literalOperand:
            return ConvertLiteralOperand(literalOperand, converter, updateContextItem);

        case UASimpleAttributeOperand simpleAttributeOperand:
            return ConvertSimpleAttributeOperand(simpleAttributeOperand, converter, updateContextItem);

        // UASimpleAttributeOperand is matched before UAAttributeOperand. This order matters if the
        // former derives from the latter, since a switch uses the first matching case.
        case UAAttributeOperand attributeOperand:
            return ConvertAttributeOperand(attributeOperand, converter, updateContextItem);

        case UAContentFilterElement contentFilterElement:
            return ConvertElementOperand(contentFilterElement, converter, parentElements,
                updateContextItem, filterOperandIndexDictionary, sdkUnorderedElements);

        default:
            updateContextItem.AddException(InternalError(
                $"Unrecognized OPC-UA filter operand of type \"{filterOperand.GetType()}\"."));
            return null;
    }
}

/// <summary>
/// Converts in two steps: first to the operand's declared value type, then to an SDK value with no
/// forced built-in type. The SDK LiteralOperand constructor can throw, so that step is wrapped as
/// well. Any failure is recorded and returns null.
/// </summary>
[CanBeNull]
private static FilterOperand ConvertLiteralOperand([NotNull] UALiteralOperand literalOperand,
    [NotNull] UAConverter converter, [NotNull] UAUpdateContextItem updateContextItem)
{
    // Convert value to the desired type
    Exception exception = UAClientServerEngine.ConvertValue(literalOperand.Value, literalOperand.ValueType,
        out object convertedValue);
    if (exception is not null)
    {
        updateContextItem.AddException(exception);
        return null;
    }

    // Convert value to the SDK type
    exception = converter.ConvertValueToSdk(convertedValue, UABuiltInType.Null, out object sdkValue, out _);
    if (exception is not null)
    {
        updateContextItem.AddException(exception);
        return null;
    }

    LiteralOperand sdkLiteralOperand;
    try
    {
        sdkLiteralOperand = new LiteralOperand(sdkValue);
    }
    catch (Exception exception2)
    {
        updateContextItem.AddException(exception2);
        return null;
    }

    return sdkLiteralOperand;
}

/// <summary>
/// Where-clause variant of the simple-attribute conversion. Only a browse-path failure stops it
/// here; a failure to resolve the type ID later is only recorded on the context.
/// </summary>
[CanBeNull]
private static FilterOperand ConvertSimpleAttributeOperand(
    [NotNull] UASimpleAttributeOperand simpleAttributeOperand,
    [NotNull] UAConverter converter, [NotNull] UAUpdateContextItem updateContextItem)
{
    // Resolve browse path
    Exception exception = converter.ResolveQualifiedNameCollection(simpleAttributeOperand.QualifiedNames,
        out QualifiedNameCollection sdkQualifiedNameCollection);

    if (exception is not null)
    {
        updateContextItem.AddException(exception);
        return null;
    }

    // Construct the SDK SimpleAttributeOperand instance
    var sdkSimpleAttributeOperand = new SimpleAttributeOperand
        (null, sdkQualifiedNameCollection)
    {
        AttributeId = (uint)simpleAttributeOperand.AttributeId,
        IndexRange = IndexRangeUtilities.FromUAIndexRangeList(simpleAttributeOperand.IndexRangeList),
    };

    // Resolve the type definition node ID to be recorded to the element, and ultimately supplied with the Publish call,
    // at some later point.
    var resolveNodeDescriptorOperation = new UAResolveNodeDescriptorOperation(
        simpleAttributeOperand.TypeId, valueResult =>
            OnCompleteResolveWhereClauseOperand(valueResult, sdkSimpleAttributeOperand, updateContextItem)
    );

    updateContextItem.AddOperation(resolveNodeDescriptorOperation);
    return sdkSimpleAttributeOperand;
}

/// <summary>
/// Copies trigger, deadband type and deadband value by numeric cast, so the toolkit enums must
/// share the SDK enums' numeric values.
/// </summary>
[NotNull]
private static DataChangeFilter GetSdkDataChangeFilter([NotNull] UADataChangeFilter dataChangeFilter)
{
    var sdkDataChangeFilter = new DataChangeFilter
    {
        Trigger = (DataChangeTrigger)dataChangeFilter.Trigger,
        DeadbandType = (uint) dataChangeFilter.DeadbandType,
        DeadbandValue = dataChangeFilter.DeadbandValue
    };
    return sdkDataChangeFilter;
}

/// <summary>
/// Builds the SDK event filter. Select-clause results are stored on the monitored item before the
/// where clause is attempted, so they stay set even when this method returns null because the where
/// clause failed.
/// </summary>
[CanBeNull]
private static EventFilter GetSdkEventFilter([NotNull] UAEventFilter eventFilter,
    [NotNull] UAClientMonitoredItemBase monitoredItem,
    [NotNull] UAConverter converter, [NotNull] UAUpdateContextItem updateContextItem)
{
    SimpleAttributeOperandCollection sdkSimpleAttributeOperandCollection = GetSdkSelectClauses(
        eventFilter.SelectClauses, converter, updateContextItem, out OperationResult[] operationResultArray);
    monitoredItem.SelectClauseResultArray = operationResultArray;

    ContentFilter sdkContentFilter = MakeSdkWhereClause(eventFilter.WhereClause, converter, updateContextItem);
    if (sdkContentFilter is null)
        return null;

    var sdkEventFilter = new EventFilter
    {
        SelectClauses = sdkSimpleAttributeOperandCollection,
        WhereClause = sdkContentFilter
    };
    return sdkEventFilter;
}

/// <summary>
/// The result array has one slot per requested clause, filled in the order of the requested
/// clauses.
/// </summary>
[ItemNotNull]
[NotNull]
private static SimpleAttributeOperandCollection GetSdkSelectClauses(
    [ItemNotNull] [NotNull] IList<UAAttributeField> selectClauseList,
    [NotNull] UAConverter converter, [NotNull] UAUpdateContextItem updateContextItem,
    [ItemNotNull][NotNull] out OperationResult[] selectClausesResultArray)
{
    // Clauses that fail to convert still get a result slot but add no operand. After a failure,
    // positions in the returned collection no longer line up with positions in the result array.
    var count = selectClauseList.Count;
    selectClausesResultArray = new OperationResult[count];

    var sdkSimpleOperandCollection = new SimpleAttributeOperandCollection();

    var index = 0;
    foreach (UAAttributeField selectClause in selectClauseList)
    {
        SimpleAttributeOperand sdkSimpleAttributeOperand = GetSdkSimpleAttributeOperand(
            selectClause, converter, sdkSimpleOperandCollection, updateContextItem,
            out OperationResult selectClauseResult);
        selectClausesResultArray[index++] = selectClauseResult;
        if (sdkSimpleAttributeOperand is not null)
        {
            sdkSimpleOperandCollection.Add(sdkSimpleAttributeOperand);
        }
    }

    return sdkSimpleOperandCollection;
}

/// <summary>
/// Converts one select clause. The result is created immediately and carries any browse-path error;
/// a later type-resolution failure is written into the same result by the completion callback.
/// </summary>
[CanBeNull]
private static SimpleAttributeOperand GetSdkSimpleAttributeOperand([NotNull] UAAttributeField attributeField,
    [NotNull] UAConverter converter,
    [ItemCanBeNull][NotNull] SimpleAttributeOperandCollection sdkSelectClauses,
    [NotNull] UAUpdateContextItem updateContextItem,
    [NotNull] out OperationResult selectClauseResult)
{
    UASimpleAttributeOperand operand = attributeField.Operand;

    // Resolve browse path
    Exception exception = converter.ResolveQualifiedNameCollection(operand.QualifiedNames,
        out QualifiedNameCollection sdkQualifiedNameCollection);
    selectClauseResult = new OperationResult(attributeField.State, exception);
    if (exception is not null)
    {
        return null;
    }

    // Construct the SDK SimpleAttributeOperand instance
    var sdkSimpleAttributeOperand = new SimpleAttributeOperand
        (null, sdkQualifiedNameCollection)
    {
        AttributeId = (uint)operand.AttributeId,
        IndexRange = IndexRangeUtilities.FromUAIndexRangeList(operand.IndexRangeList),
    };

    // Out parameters cannot be captured by a lambda, so the result is copied to a local for the
    // completion callback.
    OperationResult result = selectClauseResult;

    // Resolve the type definition node ID to be recorded to the element, and ultimately supplied with the Publish call,
    // at some later point.
    var resolveNodeDescriptorOperation = new UAResolveNodeDescriptorOperation(
        attributeField.Operand.TypeId,
        valueResult => OnCompleteResolveSelectClauseOperand(valueResult, sdkSimpleAttributeOperand, sdkSelectClauses,
            result)
    );

    updateContextItem.AddOperation(resolveNodeDescriptorOperation);
    return sdkSimpleAttributeOperand;
}

/// <summary>
/// Builds an error for unexpected converter states. The message is formatted with the current
/// culture and tagged with a fixed error ID.
/// </summary>
[NotNull]
private static Exception InternalError([LocalizationRequired(true)][NotNull] string text)
{
    return new CustomException(
        string.Format(CultureInfo.CurrentCulture, "Internal error in monitoring entry: {0}", text))
        .SetErrorId("BriviNex.{C2D9EF8E}");
}

/// <summary>
/// An element counts as ordered when every ElementOperand it holds points to a strictly higher
/// index. Literal and attribute operands do not affect this.
/// </summary>
private static bool IsSdkContentFilterElementOrdered(int index,
    [NotNull] ContentFilterElement sdkContentFilterElement)
{
    foreach (ExtensionObject extensionObject in sdkContentFilterElement.FilterOperands)
    {
        // ReSharper disable once SwitchStatementMissingSomeCases
        // ReSharper disable once SwitchStatementHandlesSomeKnownEnumValuesWithDefault
        switch (extensionObject.Body)
        {
            case ElementOperand elementOperand:
                if (elementOperand.Index <= index)
                {
                    return false;
                }
                break;
        }
    }

    return true;
}

/// <summary>
/// Element operands must be below elementCount and above elementIndex. Example: with 4 elements and
/// elementIndex 1, index 2 or 3 passes, while 0, 1 or 4 fails. Any operand body of another type
/// fails.
/// </summary>
[MustUseReturnValue]
[Pure]
private static bool IsValidSdkFilterOperand([NotNull] ExtensionObject sdkFilterOperand, int elementCount,
    int elementIndex)
{
    switch (sdkFilterOperand.Body)
    {
        case ElementOperand elementOperand:
            uint index = elementOperand.Index;
            if (index >= elementCount)
                return false;
            if (index <= elementIndex)
                return false;
            return true;

        case SimpleAttributeOperand:
            return true;

        case AttributeOperand:
            return true;

        case LiteralOperand:
            return true;

        default:
            return false;
    }
}

/// <summary>
/// Maps each toolkit operator to the SDK operator of the same name. For an unknown value the out
/// parameter gets -1 only because it must be assigned; callers check the returned exception first.
/// </summary>
[CanBeNull]
private static Exception MakeSdkFilterOperator(UAFilterOperator filterOperator,
    out FilterOperator sdkFilterOperator)
{
    switch (filterOperator)
    {
        case UAFilterOperator.Like:
            sdkFilterOperator = FilterOperator.Like;
            return null;
        case UAFilterOperator.LessThanOrEqual:
            sdkFilterOperator = FilterOperator.LessThanOrEqual;
            return null;
        case UAFilterOperator.GreaterThanOrEqual:
            sdkFilterOperator = FilterOperator.GreaterThanOrEqual;
            return null;
        case UAFilterOperator.InList:
            sdkFilterOperator = FilterOperator.InList;
            return null;
        case UAFilterOperator.Equals:
            sdkFilterOperator = FilterOperator.Equals;
            return null;
        case UAFilterOperator.GreaterThan:
            sdkFilterOperator = FilterOperator.GreaterThan;
            return null;
        case UAFilterOperator.LessThan:
            sdkFilterOperator = FilterOperator.LessThan;
            return null;
        case UAFilterOperator.OfType:
            sdkFilterOperator = FilterOperator.OfType;
            return null;
        case UAFilterOperator.Not:
            sdkFilterOperator = FilterOperator.Not;
            return null;
        case UAFilterOperator.RelatedTo:
            sdkFilterOperator = FilterOperator.RelatedTo;
            return null;
        case UAFilterOperator.Between:
            sdkFilterOperator = FilterOperator.Between;
            return null;
        case UAFilterOperator.And:
            sdkFilterOperator = FilterOperator.And;
            return null;
        case UAFilterOperator.Or:
            sdkFilterOperator = FilterOperator.Or;
            return null;
        case UAFilterOperator.BitwiseOr:
            sdkFilterOperator = FilterOperator.BitwiseOr;
            return null;
        case UAFilterOperator.BitwiseAnd:
            sdkFilterOperator = FilterOperator.BitwiseAnd;
            return null;
        case UAFilterOperator.Cast:
            sdkFilterOperator = FilterOperator.Cast;
            return null;
        case UAFilterOperator.InView:
            sdkFilterOperator = FilterOperator.InView;
            return null;
        case UAFilterOperator.IsNull:
            sdkFilterOperator = FilterOperator.IsNull;
            return null;
        default:
            sdkFilterOperator = (FilterOperator)(-1);
            return InternalError($"Unrecognized OPC-UA filter operator ({filterOperator})");
    }
}

/// <summary>
/// Wraps the produced elements in an SDK ContentFilter. A null where clause yields a filter with an
/// empty element list, and null is returned only when conversion failed.
/// </summary>
[CanBeNull]
private static ContentFilter MakeSdkWhereClause([CanBeNull] UAContentFilterElement whereClause,
    [NotNull] UAConverter converter,
    [NotNull] UAUpdateContextItem updateContextItem)
{
    // Construct the ContentFilter, including elements (recursively).
    var sdkContentFilter = new ContentFilter();
    ContentFilterElementCollection sdkElements = ProduceSdkElements(whereClause, converter, updateContextItem);
    if (sdkElements is null)
        return null;
    sdkContentFilter.Elements = sdkElements;
    return sdkContentFilter;
}

/// <summary>
/// Completion callback for a select clause. On success it stamps the resolved type definition onto
/// the operand. On failure it removes the operand from the collection that goes to the server and
/// records the error on this clause's result. Diagnostics are appended in both cases.
/// </summary>
private static void OnCompleteResolveSelectClauseOperand(
    [NotNull] ValueResult<NodeId> valueResult,
    [NotNull] SimpleAttributeOperand sdkSimpleAttributeOperand,
    [ItemCanBeNull][NotNull] SimpleAttributeOperandCollection sdkSelectClauses,
    [NotNull] OperationResult selectClauseResult)
{
    if (valueResult.Exception is null)
    {
        NodeId nodeId = valueResult.Value;
        sdkSimpleAttributeOperand.TypeDefinitionId = nodeId;
    }
    else
    {
        // Remove the no-longer-existing type definition from the publishing request
        sdkSelectClauses.Remove(sdkSimpleAttributeOperand);

        // Remember the error
        selectClauseResult.Exception = valueResult.Exception;
    }

    // Save the extra diagnostics to the result
    selectClauseResult.Diagnostics.AddRange(valueResult.Diagnostics);
}

/// <summary>
/// Completion callback for where-clause attribute operands. On success the resolved ID becomes the
/// operand's NodeId.
/// </summary>
private static void OnCompleteResolveWhereClauseOperand(
    [NotNull] ValueResult<NodeId> valueResult,
    [NotNull] AttributeOperand sdkAttributeOperand,
    [NotNull] UAUpdateContextItem updateContextItem)
{
    if (valueResult.Exception is null)
    {
        NodeId nodeId = valueResult.Value;
        sdkAttributeOperand.NodeId = nodeId;
    }
    else
    {
        // Remember the error
        updateContextItem.AddException(valueResult.Exception);
    }
}

/// <summary>
/// Completion callback for where-clause simple operands. On success the resolved ID becomes
/// TypeDefinitionId. On failure the error goes to the update context and the operand stays in the
/// filter without it.
/// </summary>
private static void OnCompleteResolveWhereClauseOperand(
    [NotNull] ValueResult<NodeId> valueResult,
    [NotNull] SimpleAttributeOperand sdkSimpleAttributeOperand,
    [NotNull] UAUpdateContextItem updateContextItem)
{
    if (valueResult.Exception is null)
    {
        NodeId nodeId = valueResult.Value;
        sdkSimpleAttributeOperand.TypeDefinitionId = nodeId;
    }
    else
    {
        // Remember the error
        updateContextItem.AddException(valueResult.Exception);
    }
}

/// <summary>
/// Moves elements left one slot at a time until each element references only higher indices.
/// Position 0, the root, is never moved, because the swap partner is always index - 1 with index at
/// least 2. Example: [root, A, C, B] where B references 2. At index 3, B is unordered and is
/// swapped with C, giving [root, A, B, C]. References are renumbered: root's 3 becomes 2, and A's
/// and B's 2 become 3.
/// </summary>
private static void OrderSdkContentFilterElementCollection(
    [ItemCanBeNull][NotNull] ContentFilterElementCollection sdkElements)
{
    // This method applies the Bubblesort algorithm.
    // It starts out from the end because that's where unprocessed elements are.

    for (int unorderedCount = sdkElements.Count - 1; unorderedCount >= 2; unorderedCount--)
    {
        var swapped = false;
        for (int index = unorderedCount; index >= 2; index--)
        {
            ContentFilterElement element = sdkElements[index];
            if (!IsSdkContentFilterElementOrdered(index, element))
            {
                SwapSdkContentFilterElements(sdkElements, index, index - 1, unorderedCount + 1);
                swapped = true;
            }
        }

        // A pass with no swaps means every checked element is already ordered, so the sort stops
        // early.
        if (!swapped)
            break;
    }
}

/// <summary>
/// Entry point for flattening a where clause. It creates the per-call cycle set and the index map,
/// runs the recursive producer and then orders the result. A null where clause gives an empty
/// collection.
/// </summary>
[CanBeNull]
[ItemNotNull]
private static ContentFilterElementCollection ProduceSdkElements(
    [CanBeNull] UAContentFilterElement contentFilterElement,
    [NotNull] UAConverter converter,
    [NotNull] UAUpdateContextItem updateContextItem)
{
    var sdkOrderedElements = new ContentFilterElementCollection();
    if (contentFilterElement is not null)
    {
        // Cycle detection compares by reference, while the index map below uses the elements'
        // default equality to share indices among repeated elements.
        var parentElements =
            new HashSet<UAContentFilterElement>(ReferenceEqualityComparer<UAContentFilterElement>.Default);
        var filterOperandIndexDictionary = new Dictionary<UAContentFilterElement, int>();

        if (!ProduceSdkElements(contentFilterElement, converter, parentElements, updateContextItem,
            filterOperandIndexDictionary, sdkOrderedElements))
        {
            return null;
        }

        OrderSdkContentFilterElementCollection(sdkOrderedElements);
    }

    return sdkOrderedElements;
}

/// <summary>
/// Appends the SDK element first, then converts its operands, so a parent always comes before the
/// children it first reaches (depth-first preorder). It returns false on the first failed operator
/// or operand; the partly built collection is then discarded by the caller.
/// </summary>
private static bool ProduceSdkElements([NotNull] UAContentFilterElement contentFilterElement,
    [NotNull] UAConverter converter, [ItemNotNull][NotNull] ISet<UAContentFilterElement> parentElements,
    [NotNull] UAUpdateContextItem updateContextItem,
    [NotNull] IDictionary<UAContentFilterElement, int> elementIndexDictionary,
    [ItemCanBeNull][NotNull] ContentFilterElementCollection sdkUnorderedElements)
{
    Exception exception = MakeSdkFilterOperator(contentFilterElement.FilterOperator, out FilterOperator sdkOperator);
    if (exception is not null)
    {
        updateContextItem.AddException(exception);
        return false;
    }

    var sdkElement = new ContentFilterElement
    {
        FilterOperator = sdkOperator
    };
    sdkUnorderedElements.Add(sdkElement);
    ExtensionObjectCollection sdkFilterOperands = sdkElement.FilterOperands;

    // The element is on the recursion path only while its operands are converted. An element
    // reached again later from a sibling branch is therefore not treated as a cycle.
    parentElements.AddNew(contentFilterElement);
    {
        foreach (UAFilterOperand filterOperand in contentFilterElement.FilterOperands)
        {
            FilterOperand sdkFilterOperand = ConvertFilterOperand(filterOperand, converter, parentElements,
                updateContextItem, elementIndexDictionary, sdkUnorderedElements);
            if (sdkFilterOperand is null)
            {
                return false;
            }

            var sdkExtensionObject = new ExtensionObject(sdkFilterOperand);
            sdkFilterOperands.Add(sdkExtensionObject);
        }
    }
    parentElements.RemoveExisting(contentFilterElement);

    return true;
}

/// <summary>
/// Swaps two elements and then renumbers every ElementOperand in the first unorderedCount elements
/// that points to either position, so references still name the same logical elements. Equal
/// indices are a no-op.
/// </summary>
private static void SwapSdkContentFilterElements([ItemCanBeNull][NotNull] ContentFilterElementCollection sdkElements,
    int index1, int index2, int unorderedCount)
{
    if (index1 == index2)
        return;

    // Swap items in the collection
    ContentFilterElement element1 = sdkElements[index1];
    ContentFilterElement element2 = sdkElements[index2];

    sdkElements[index1] = element2;
    sdkElements[index2] = element1;

    // Replace all index references to those two indices by new ones
    for (int unorderedElementIndex = 0; unorderedElementIndex < unorderedCount; unorderedElementIndex++)
    {
        ContentFilterElement unorderedElement = sdkElements[unorderedElementIndex];
        foreach (ExtensionObject filterOperand in unorderedElement.FilterOperands)
        {
            // ReSharper disable once SwitchStatementMissingSomeCases
            // ReSharper disable once SwitchStatementHandlesSomeKnownEnumValuesWithDefault
            switch (filterOperand.Body)
            {
                case ElementOperand elementOperand:
                    if (elementOperand.Index == index1)
                    {
                        elementOperand.Index = (uint)index2;
                    }
                    else if (elementOperand.Index == index2)
                    {
                        elementOperand.Index = (uint)index1;
                    }
                    break;
            }
        }
    }
}

#endregion  // Private Static Methods

#region Public Instance Properties

/// <summary>
/// Attribute to be monitored (for non-event monitoring).
/// </summary>
public UAAttributeId AttributeId { get; }

/// <summary>
/// When true, the effective event filter also selects the EventType field.
/// </summary>
public bool AutoConditionRefresh { get; }

/// <summary>
/// Null when the parameters have no event filter. It is computed once per parameters object, and
/// Lazy's default mode runs the factory once even under concurrent first access.
/// </summary>
[CanBeNull]
public UAEventFilter EffectiveEventFilter => _lazyEffectiveEventFilter.Value;

/// <summary>
/// An optional array of unsigned integers identifying the indexes of elements in the OPC UA Array that are monitored.
/// </summary>
[JetBrains.Annotations.NotNull]
[ItemNotNull]
[InvalidValue(null, typeof(ArgumentNullException))]
public UAIndexRangeList IndexRangeList { get; }

/// <summary>
/// Monitoring parameters of the monitored item.
/// </summary>
[NotNull]
[InvalidValue(null, typeof(ArgumentNullException))]
public UAMonitoringParameters MonitoringParameters
{
    [Pure] get => _monitoringParameters;
    set
    {
        // The lazy filter is recreated after each assignment, so the next read of
        // EffectiveEventFilter reflects the new parameters.
        _monitoringParameters = Check.PassThroughNonNull(value, nameof(value));
        _lazyEffectiveEventFilter = new Lazy<UAEventFilter>(CreateEffectiveEventFilter);
    }
}

/// <summary>
/// Only stored and copied by this class.
/// </summary>
public bool IsWeak { get; }

/// <summary>
/// Node descriptor of the node to be monitored.
/// </summary>
[NotNull]
[InvalidValue(null, typeof(ArgumentNullException))]
public UANodeDescriptor NodeDescriptor { get; }

#endregion  // Public Instance Properties

#region Internal Instance Methods

/// <summary>
/// Sets the properties that are fixed for the item's lifetime (attribute, index range, and
/// reporting mode) and then applies the changeable settings through UpdateSdkMonitoredItem.
/// </summary>
internal void SetupSdkMonitoredItem(
    [NotNull] UAClientMonitoredItemBase monitoredItem,
    [NotNull] UAClientSession clientSession,
    [NotNull] UAUpdateContextItem updateContextItem,
    [NotNull] MonitoredItem sdkMonitoredItem)
{
    sdkMonitoredItem.AttributeId = (uint)AttributeId;
    sdkMonitoredItem.IndexRange = IndexRangeUtilities.FromUAIndexRangeList(IndexRangeList);
    sdkMonitoredItem.MonitoringMode = MonitoringMode.Reporting;

    UpdateSdkMonitoredItem(monitoredItem, clientSession, updateContextItem, sdkMonitoredItem);
}

/// <summary>
/// Applies sampling, queue, filter and encoding settings from the current MonitoringParameters.
/// When the session has no converter, it returns without touching the SDK item.
/// </summary>
internal void UpdateSdkMonitoredItem(
    [NotNull] UAClientMonitoredItemBase monitoredItem,
    [NotNull] UAClientSession clientSession,
    [NotNull] UAUpdateContextItem updateContextItem,
    [NotNull] MonitoredItem sdkMonitoredItem)
{
    UAClientSessionConverter converter = clientSession.Converter;
    if (converter is null)
        return;

    int minimumSamplingInterval = clientSession.GetMinimumSamplingInterval();

    // The requested interval is raised to the session minimum. Example: a request of 100 with a
    // minimum of 250 gives 250, and 500 stays 500.
    int samplingInterval = MonitoringParameters.SamplingInterval;
    if (samplingInterval < minimumSamplingInterval)
        samplingInterval = minimumSamplingInterval;

    sdkMonitoredItem.SamplingInterval = samplingInterval;
    // The unchecked cast keeps the bit pattern, so a negative size becomes a large unsigned value;
    // for example, -1 becomes 4294967295.
    sdkMonitoredItem.QueueSize = unchecked((uint)MonitoringParameters.QueueSize);
    sdkMonitoredItem.DiscardOldest = MonitoringParameters.DiscardOldest;
    // A null filter is assigned as well, which clears any earlier filter on the SDK item.
    MonitoringFilter sdkMonitoringFilter =
        MakeSdkMonitoringFilter(monitoredItem, converter, updateContextItem);
    sdkMonitoredItem.Filter = sdkMonitoringFilter;

    // Set the encoding
    Exception exception = clientSession.ResolveEncodingName(MonitoringParameters.EncodingName,
        out QualifiedName resolvedEncodingName);
    // An encoding error is recorded but does not stop the update; the encoding falls back to
    // QualifiedName.Null when nothing was resolved.
    if (exception is not null)
        updateContextItem.AddException(exception);
    sdkMonitoredItem.Encoding = resolvedEncodingName ?? QualifiedName.Null;
}

/// <summary>
/// Returns null when no filter is set. When both are set, a data-change filter wins over an event
/// filter. Any other filter type is reported as an engine error and gives null.
/// </summary>
[CanBeNull]
protected virtual MonitoringFilter MakeSdkMonitoringFilter([NotNull] UAClientMonitoredItemBase monitoredItem,
    [NotNull] UAConverter converter, [NotNull] UAUpdateContextItem updateContextItem)
{
    var monitoringParametersFilter = MonitoringParameters.Filter;
    if (monitoringParametersFilter is null)
    {
        return null;
    }
    // ReSharper disable once ConvertIfStatementToSwitchStatement
    if (MonitoringParameters.DataChangeFilter is { } dataChangeFilter)
    {
        return GetSdkDataChangeFilter(dataChangeFilter);
    }
    // The effective filter is passed rather than the raw one, so an added EventType select clause
    // reaches the server.
    if (MonitoringParameters.EventFilter is not null)
        return GetSdkEventFilter(EffectiveEventFilter, monitoredItem, converter, updateContextItem);

    // The filter's runtime type is passed as the error argument.
    updateContextItem.AddException(UAEngineException.Create(8405, null,
        monitoringParametersFilter.GetType()));
    return null;
}

/// <summary>
/// Factory for the lazy effective filter. Without AutoConditionRefresh, the configured filter is
/// returned as is. With it, a new filter keeps the same where clause and uses a new select
/// collection built from the original clauses. EventType is appended when it is missing, and
/// nothing is added when it is already present.
/// </summary>
[CanBeNull]
private UAEventFilter CreateEffectiveEventFilter()
{
    UAEventFilter eventFilter = MonitoringParameters.EventFilter;
    if (eventFilter is null)
        return null;

    UAEventFilter effectiveEventFilter = eventFilter;
    if (AutoConditionRefresh)
    {
        UASimpleAttributeOperand[] mandatorySelectClauses =
            {
                UABaseEventObject.Operands.EventType
            };

        var reducedCollection = new UAAttributeFieldCollection(eventFilter.SelectClauses);
        foreach (UASimpleAttributeOperand mandatorySelectClause in mandatorySelectClauses)
        {
            if (!reducedCollection.ContainsOperand(mandatorySelectClause))
                reducedCollection.Add(mandatorySelectClause);
        }

        effectiveEventFilter = new UAEventFilter(eventFilter.WhereClause, reducedCollection);
    }
    return effectiveEventFilter;
}

#endregion  // Internal Instance Methods

#region Fields

/// <summary>
/// Replaced, never reset, whenever MonitoringParameters is assigned, so it always matches the
/// current parameters.
/// </summary>
[NotNull] private Lazy<UAEventFilter> _lazyEffectiveEventFilter;
[NotNull] private UAMonitoringParameters _monitoringParameters;

#endregion  // Fields

#region Object Invariant

/// <summary>
/// Invoked by tooling rather than by code in this class. Debug.Assert is compiled only into builds
/// that define DEBUG.
/// </summary>
[UsedImplicitly]
private void ObjectInvariant()
{
    Debug.Assert(_lazyEffectiveEventFilter is not null);
    Debug.Assert(_monitoringParameters is not null);
}

#endregion  // Object Invariant
}

#endregion  // Enclosing Type

}
