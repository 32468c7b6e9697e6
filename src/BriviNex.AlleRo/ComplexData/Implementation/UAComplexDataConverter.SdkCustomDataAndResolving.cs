/*
 * Converts the SDK's custom data tree into generic data, and resolves the data type IDs, encoding
 * IDs and data type systems needed to decode or encode complex values. One dispatcher picks a
 * converter by the runtime type of the custom data. The array and structure converters call back
 * into it for each element or field, so nested values convert recursively, and the first error
 * from any inner call ends the whole conversion. Errors are returned as values (exceptions or
 * failed results) instead of being thrown. The resolving methods work on whole lists, with results
 * kept in the order of their inputs.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.DataTypeModel;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.ComplexData.Internal;
using BriviNex.EasyOpc.UA.DataTypeModel;
using BriviNex.EasyOpc.UA.Engine;
using BriviNex.EasyOpc.UA.InformationModel;
using BriviNex.EasyOpc.UA.Internal;
using BriviNex.EasyOpc.UA.Plugins.ComplexData;
using BriviNex.EasyOpc.UA.Sdk;

namespace BriviNex.EasyOpc.UA.ComplexData.Implementation;

internal partial class UAComplexDataConverter
{
    // auxiliaries
    #region
    [CanBeNull]
    private Exception MakeGenericDataFromSdkArrayCustomData([NotNull] ArrayCustomData sdkArrayCustomData, [NotNull] int[] indices, [CanBeNull] out GenericData genericData)
    {
        // Preset out values
        genericData = null;

        // initialization
        var rank = indices.Length;
        // The indices passed in fix the positions of the outer dimensions; this call walks
        // dimension number `rank`, and the extra slot in arrayIndices receives its index.
        var  array = sdkArrayCustomData.Array;
        var arrayIndices = new int[rank + 1];
        indices.CopyTo(arrayIndices, 0);
            
        // loop
        var dataElementCollection = new GenericDataCollection();
        // Uses each dimension's own lower and upper bounds, so arrays that are not zero-based also
        // work. For a 2×3 array started with no indices, this loop runs twice at rank 0 and
        // recurses each time. At rank 1 it reads three elements, giving a sequence of two
        // sequences of three.
        for (var index = array.GetLowerBound(rank); index <= array.GetUpperBound(rank); index++)
        {
            arrayIndices[rank] = index;
            // When arrayIndices names a position in every dimension, it addresses a single
            // element, which is converted directly; otherwise the next dimension is walked
            // recursively.
            var isLastRank = arrayIndices.Length == array.Rank;
            var exception = isLastRank
                ? MakeGenericDataFromSdkCustomData((CustomData) array.GetValue(arrayIndices), out var elementGenericData)
                : MakeGenericDataFromSdkArrayCustomData(sdkArrayCustomData, arrayIndices, out elementGenericData);
            // Stops at the first failing element; the partly filled collection is discarded and
            // genericData stays null.
            if (exception != null)
                return exception;
            dataElementCollection.Add(elementGenericData);
        }

        // Result
        genericData = new SequenceData(dataElementCollection);
        return null;
    }

    /// <summary>
    /// Wraps the enum value in EnumerationData with a null data type; nothing here can fail, so the
    /// returned exception is always null.
    /// </summary>
    [CanBeNull]
    private Exception MakeGenericDataFromSdkEnumCustomData([NotNull] EnumCustomData sdkEnumCustomData, [CanBeNull] out GenericData genericData)
    {
        EnumerationDataType enumerationDataType = null;
        genericData =
            new EnumerationData(
                enumerationDataType,
                sdkEnumCustomData.Value);
        return null;
    }

    /// <summary>
    /// Wraps the simple value in PrimitiveData with a null data type; the returned exception is
    /// always null.
    /// </summary>
    [CanBeNull]
    private Exception MakeGenericDataFromSdkSimpleCustomData([NotNull] SimpleCustomData sdkSimpleCustomData, [CanBeNull] out GenericData genericData)
    {
        PrimitiveDataType primitiveDataType = null;
        genericData = new PrimitiveData(primitiveDataType, sdkSimpleCustomData.Value);
        return null;
    }

    /// <summary>
    /// Converts each field of the structure through the dispatcher and gathers the results under
    /// their field names into StructuredData, whose data type is left null.
    /// </summary>
    [CanBeNull]
    private Exception MakeGenericDataFromSdkStructureCustomData([NotNull] StructureCustomData sdkStructureCustomData, [CanBeNull] out GenericData genericData)
    {
        // Preset out values
        genericData = null;

        // initialization
        StructuredDataType structuredDataType = null;
        var fieldDataDictionary = new FieldDataDictionary();

        // loop
        foreach (var fieldKeyValue in sdkStructureCustomData.FieldDictionary)
        {
            // decompose
            var fieldName = fieldKeyValue.Key;
            var fieldCustomData = fieldKeyValue.Value;

            // Convert item, add it
            var exception = MakeGenericDataFromSdkCustomData(fieldCustomData, out var fieldGenericData);
            // A failing field ends the conversion at once, and genericData keeps the null preset
            // above.
            if (exception != null)
                return exception;
            fieldDataDictionary.AddNew(fieldName, fieldGenericData);
        }

        // Result
        genericData = new StructuredData(structuredDataType, fieldDataDictionary);
        return null;
    }
    #endregion

    /// <summary>
    /// Chooses the converter from the runtime type of the custom data. Each converter returns null
    /// on success and an exception on failure, and sets genericData only on success.
    /// </summary>
    [CanBeNull]
    private Exception MakeGenericDataFromSdkCustomData([NotNull] CustomData sdkCustomData, [CanBeNull] out GenericData genericData)
    {
        switch (sdkCustomData)
        {
            case ArrayCustomData sdkArrayCustomData:
                return MakeGenericDataFromSdkArrayCustomData(sdkArrayCustomData, out genericData);
            case EnumCustomData sdkEnumCustomData:
                return MakeGenericDataFromSdkEnumCustomData(sdkEnumCustomData, out genericData);
            case SimpleCustomData sdkSimpleCustomData:
                return MakeGenericDataFromSdkSimpleCustomData(sdkSimpleCustomData, out genericData);
            case StructureCustomData sdkStructureCustomData:
                return MakeGenericDataFromSdkStructureCustomData(sdkStructureCustomData, out genericData);
            // An unrecognised subtype yields null data with no exception, so the caller sees
            // success and must cope with a null result.
            default:
                genericData = null;
                return null;
        }
    }

    // ----------------------------------------------------------------------------

    [ItemNotNull]
    [NotNull]
    private ValueResult<UANodeId>[] ResolveDataTypeEncodingIds([ItemNotNull][NotNull] IReadOnlyList<UAConvertExtensionObjectInfo> convertExtensionObjectArgumentsList)
    {
        // Step one resolves the data type of each node. If any resolution fails, every entry
        // becomes a failure. Otherwise all data type IDs go to the provider in one call to get
        // their encoding node collections.
        var encodingNodeElementCollectionResults =
            ResolveDataTypeIdsForDecode(convertExtensionObjectArgumentsList)
            // .If-any-fails-then-return-failures
            .IfThenElse(
                result => !result.Succeeded,
                list => list.Select(ValueResult.FromFailed<UANodeElementCollection>),
                list => _dataTypeModelProvider.GetEncodingNodeElementCollectionsFromDataTypeIds(list.Select(tuple => tuple.Value).ToList()));

        // Step two pairs each argument with its encoding collection by position. Any failed
        // collection again turns every entry into a failure. Otherwise the encoding ID is chosen
        // from the collection using the extension object's own encoding type.
        return
            convertExtensionObjectArgumentsList
            // .Create (IReadOnlyList) list of elements by combining these arrays with the convertArgumentsList (elements of which are being preserved)
            .Zip(encodingNodeElementCollectionResults,
                (argumentsList, resultArray) => Tuple.Create(argumentsList, resultArray))
            .ToList()
            // .If-any-fails-then-return-failures, otherwise find the data type encoding ID for each element
            .IfThenElse(
                tuple => !tuple.Item2.Succeeded,
                list => list.Select(tuple => ValueResult.FromFailed<UANodeId>(tuple.Item2)),
                list => list.Select(tuple => _complexData.FindDataTypeEncodingId(tuple.Item2.Value, tuple.Item1.ExtensionObject.ExtensionObjectType)));
    }

    /// <summary>
    /// Data type IDs can only be read from the Value attribute. If any entry asks for another
    /// attribute, every entry fails with error 10005, and each message names that entry's own
    /// attribute.
    /// </summary>
    [ItemNotNull]
    [NotNull]
    private ValueResult<UAModelNodeDescriptor>[] ResolveDataTypeIdsForDecode([ItemNotNull][NotNull] IReadOnlyList<UAConvertInfoBase> convertInfoList)
    {
        return
            convertInfoList
            // .if-all-attributes-are-Value-then-resolve
            .IfThenElse(
                info => info.AttributeId != UAAttributeId.Value,
                list =>
                    list.Select(
                        arguments => ValueResult.Failure<UAModelNodeDescriptor>(
                            new UAEngineException(
                                10005,
                                $"Data type ID can only be resolved for attribute 'Value', and not for '{arguments.AttributeId}'."))),
                _dataTypeModelProvider.GetDataTypeIdsFromModelNodeDescriptors);
    }

    /// <summary>
    /// An object that already has a data type ID needs no lookup. If any object has one set, each
    /// object's own ID is returned as a success. Only when all are null is the whole list resolved
    /// through the provider.
    /// </summary>
    [ItemNotNull]
    [NotNull]
    private ValueResult<UAModelNodeDescriptor>[] ResolveDataTypeIdsForEncode([ItemNotNull][NotNull] IReadOnlyList<UAConvertGenericObjectInfo> convertInfoList)
    {
        return
            convertInfoList
            // .if-all-data-type-IDs-are-null (unspecified) then-resolve
            .IfThenElse(
                info => !info.GenericObject.DataTypeId.IsNull,
                list => list.Select(info => ValueResult.Success<UAModelNodeDescriptor>(info.GenericObject.DataTypeId)),
                _dataTypeModelProvider.GetDataTypeIdsFromModelNodeDescriptors);
    }

    /// <summary>
    /// Picks the data type system for encoding by checking the encoding nodes in order and taking
    /// the first whose browse name the complex data layer recognises.
    /// </summary>
    [NotNull]
    private ValueResult<UAEncodeBodyArguments> SelectEncodeBodyArguments(
        [ItemNotNull][NotNull] UANodeElementCollection encodingNodeElementCollection,
        [NotNull] UAConvertGenericObjectInfo convertGenericObjectInfo)
    {
        IUADataTypeSystem foundDataTypeSystem = null;
        UANodeId encodingNodeId = null;
        // Because of the break, an earlier encoding node wins over later ones that also match.
        foreach (var element in encodingNodeElementCollection)
        {
            var dataTypeSystem = _complexData.FindDataTypeSystem(element.BrowseName);
            if (dataTypeSystem != null)
            {
                foundDataTypeSystem = dataTypeSystem;
                encodingNodeId = element.NodeId;
                break;
            }
        }
        if (foundDataTypeSystem == null)
        {
            // Quotes each browse name and passes the list through Ellipt(3, "...") to keep the
            // error message short; the count in the message still reflects the full collection.
            var elementNames =
                String.Join(", ",
                    encodingNodeElementCollection
                        .Select(element => String.Format(CultureInfo.CurrentCulture, @"""{0}""", element.BrowseName))
                        .Ellipt(3, "..."));

            // The format places the node at {1} and the endpoint at {0}, matching the argument
            // order below.
            return ValueResult.Failure<UAEncodeBodyArguments>(new UAEngineException(10006,
                String.Format(CultureInfo.CurrentCulture,
                    @"No data type system found for node ""{1}"" on endpoint ""{0}"". The {2} encoding name(s) were: {3}.",
                    convertGenericObjectInfo.EndpointDescriptor, convertGenericObjectInfo.NodeDescriptor, encodingNodeElementCollection.Count, elementNames)));
        }
        // On success the arguments carry the endpoint, the chosen encoding node ID, its data type
        // system and the object's generic data, ready for body encoding.
        var genericData = convertGenericObjectInfo.GenericObject.GenericData;
        return ValueResult.Success(new UAEncodeBodyArguments(convertGenericObjectInfo.EndpointDescriptor, encodingNodeId,
            foundDataTypeSystem, genericData));
    }

}
