using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.OperationModel;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.DataTypeSchema;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Portable;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.EasyOpc.UA.InformationModel;
using BriviNex.BaseLib.Extensions.Internal;

namespace BriviNex.EasyOpc.UA.DataTypeModel.Implementation;
#region class UAHeaderDataTypeSchemaDataTypeModelProvider

/// <summary>
/// Data type model provider based on a header data type schema.
/// </summary>
internal class UAHeaderDataTypeSchemaDataTypeModelProvider
    : IUADataTypeModelProvider
{
    #region Private Fields

    [NotNull]
    private readonly UAHeaderDataTypeSchema _headerDataTypeSchema;

    /// <summary>
    /// Encoding Id maps to data type Id. It is built on first use, so construction does not scan
    /// the schema.
    /// </summary>
    [NotNull]
    private readonly Lazy<Dictionary<UANodeId, UANodeId>> _lazyDataTypeIdDictionary;

    /// <summary>
    /// Holds the schema's data type Ids. It lets an Id that already is a data type Id pass through.
    /// </summary>
    [NotNull]
    private readonly Lazy<HashSet<UANodeId>> _lazyDataTypeIdSet;

    #endregion
    #region Construction

    /// <summary>
    /// Initializes a new instance of the <see cref="UAHeaderDataTypeSchemaDataTypeModelProvider"/> class.
    /// </summary>
    public UAHeaderDataTypeSchemaDataTypeModelProvider([NotNull] UAHeaderDataTypeSchema headerDataTypeSchema)
    {
        _headerDataTypeSchema = headerDataTypeSchema;
        _lazyDataTypeIdDictionary = new Lazy<Dictionary<UANodeId, UANodeId>>(CreateDataTypeIdDictionary);
        _lazyDataTypeIdSet = new Lazy<HashSet<UANodeId>>(CreateDataTypeIdSet);
    }

    #endregion
    #region Private Properties

    [NotNull, ElementsNotNull]
    private Dictionary<UANodeId, UANodeId> DataTypeIdDictionary => _lazyDataTypeIdDictionary.Value;

    [NotNull, ItemNotNull]
    private HashSet<UANodeId> DataTypeIdSet => _lazyDataTypeIdSet.Value;

    /// <summary>
    /// Fixed at true, so the pass-through branch below is always taken when the Id is in the set.
    /// </summary>
    private bool Relaxed => true;

    #endregion
    #region Private Methods

    [NotNull, ElementsNotNull]
    private Dictionary<UANodeId, UANodeId> CreateDataTypeIdDictionary()
    {
        // Later descriptions with the same default encoding Id overwrite earlier ones, so the last
        // one wins.
        var dictionary = new Dictionary<UANodeId, UANodeId>();
        foreach (var description in _headerDataTypeSchema.StructureDescriptions)
        {
            UANodeId encodingId = description.StructureDefinition.DefaultEncodingId;
            // Structures without a default encoding are skipped. They can then be reached only
            // through the relaxed data type Id check.
            if (!encodingId.IsNull)
            {
                dictionary[encodingId] = description.DataTypeId;
            }
        }

        return dictionary;
    }

    [NotNull, ItemNotNull]
    private HashSet<UANodeId> CreateDataTypeIdSet()
    {
        // The set drops duplicate data type Ids. Structures without an encoding are still
        // included.
        return new HashSet<UANodeId>(_headerDataTypeSchema.StructureDescriptions.Select(
            description => description.DataTypeId));
    }

    [NotNull]
    private ValueResult<UAModelNodeDescriptor> GetDataTypeIdFromDataTypeEncodingId(
        [NotNull] UAModelNodeDescriptor dataTypeEncodingId)
    {
        UANodeId nodeId = dataTypeEncodingId.NodeDescriptor.NodeId;
        // The encoding map is checked first. A node Id found there is always translated, even if
        // it is also a data type Id.
        if (!DataTypeIdDictionary.TryGetValue(nodeId, out UANodeId dataTypeId))
        {
            // If the Id is not an encoding Id but is a known data type Id, it is returned
            // unchanged as its own data type.
            if (Relaxed && DataTypeIdSet.Contains(nodeId))
            {
                // The result has a null endpoint, so only the node Id carries meaning, not the
                // server it came from.
                return ValueResult.Success(new UAModelNodeDescriptor(
                    UAEndpointDescriptor.Null, (UANodeDescriptor)nodeId));
            }

            // The message includes both table sizes. For example, "encoding Ids: 0" shows that the
            // schema had no encoded structures.
            return ValueResult.Failure<UAModelNodeDescriptor>(
                new CustomException($"Data type Id not found for encoding Id: {nodeId} " +
                                    $"(available encoding Ids: {DataTypeIdDictionary.Count}, available data type Ids: {DataTypeIdSet.Count}).")
                    .SetErrorId("BriviNex.{C59F67D1}"));
        }

        return ValueResult.Success(new UAModelNodeDescriptor(
            UAEndpointDescriptor.Null, (UANodeDescriptor)dataTypeId));
    }

    #endregion
    #region IUADataTypeModelProvider Members

    /// <summary>
    /// Gets the collection of data type Ids given the collection of encoding Ids.
    /// </summary>
    /// <param name="dataTypeEncodingIdList">The collection of encoding Ids.</param>
    /// <returns>The collection of data type Ids.</returns>
    public ValueResult<UAModelNodeDescriptor>[] GetDataTypeIdsFromDataTypeEncodingIds(
        IReadOnlyList<UAModelNodeDescriptor> dataTypeEncodingIdList)
    {
        // Results keep input order, one per item. The dictionaries are built on the first call
        // that needs them.
        return dataTypeEncodingIdList.Select(GetDataTypeIdFromDataTypeEncodingId).ToArray();
    }

    /// <summary>
    /// Gets the collection of data type Ids given the collection of model node descriptors.
    /// </summary>
    /// <param name="modelNodeDescriptorList">The collection of model node descriptors.</param>
    /// <returns>The collection of data type Ids.</returns>
    public ValueResult<UAModelNodeDescriptor>[] GetDataTypeIdsFromModelNodeDescriptors(
        IReadOnlyList<UAModelNodeDescriptor> modelNodeDescriptorList)
    {
        // This is not supported here. It returns one failure per input, all sharing one new
        // exception.
        return ArrayUtilities.Repeat(
            ValueResult.Failure<UAModelNodeDescriptor>(new NotSupportedException()
                .SetErrorId("BriviNex.{1DC7C4BC}")),
            modelNodeDescriptorList.Count);
    }

    /// <summary>
    /// Gets the collection of encoding node element collections given the collection of data type Ids.
    /// </summary>
    /// <param name="dataTypeIdList">The collection of data type Ids.</param>
    /// <returns>The collection of encoding node element collections.</returns>
    public ValueResult<UANodeElementCollection>[] GetEncodingNodeElementCollectionsFromDataTypeIds(
        IReadOnlyList<UAModelNodeDescriptor> dataTypeIdList)
    {
        // Encoding element lookup is not supported. The output length still matches the input
        // count.
        return ArrayUtilities.Repeat(
            ValueResult.Failure<UANodeElementCollection>(new NotSupportedException()
                .SetErrorId("BriviNex.{18DA318B}")),
            dataTypeIdList.Count);
    }


    #endregion
}

#endregion
