/*
 * Converts between SDK custom data, generic data and extension objects as part of the partial
 * UAComplexDataConverter class. The public method wraps SDK custom data into a generic object. The
 * private batch methods take argument lists and return result arrays whose positions match the
 * inputs, so a failure stays on its own item. Extension objects are decoded in one of two ways: a
 * data type definition model that decodes each item in parallel, or a data type dictionary model
 * that first resolves encoding ids and then hands decode arguments to the shared
 * DecodeOrEncodeBodies routine.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using JetBrains.Annotations;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.DataTypeModel;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.ComplexData.Internal;
using BriviNex.EasyOpc.UA.DataTypeModel;
using BriviNex.EasyOpc.UA.DataTypeSchema;
using BriviNex.EasyOpc.UA.InformationModel;
using BriviNex.EasyOpc.UA.Toolkit;

#pragma warning disable CA2208 // Instantiate argument exceptions correctly

namespace BriviNex.EasyOpc.UA.ComplexData.Implementation;

internal partial class UAComplexDataConverter
{
    /// <summary>
    /// Fails when the custom data cannot be made into generic data; otherwise pairs the data with a
    /// descriptor whose node id is resolved from the type id against the custom data's own
    /// namespace table.
    /// </summary>
    [NotNull]
    public ValueResult<UAGenericObject> ConvertSdkCustomDataInfoToGenericObject(
        [NotNull] UAConvertSdkCustomDataInfo convertSdkCustomDataInfo,
        [NotNull] UAComplexDataParameters complexDataParameters)
    {
        // Read the data
        var customData = convertSdkCustomDataInfo.SdkCustomData;
        var expandedNodeId = customData.TypeId;
        var namespaceTable = customData.NamespaceTable;

        // Get generic data
        Exception exception = MakeGenericDataFromSdkCustomData(customData, out var genericData);
        // Returns before any node id is resolved, so a conversion failure never reaches
        // MakeNodeIdRelaxed.
        if (exception is not null) return ValueResult.Failure<UAGenericObject>(exception);

        // Construct Generic Object
        var nodeId = UAConverter.MakeNodeIdRelaxed(expandedNodeId, namespaceTable);
        // The descriptor is not tied to any endpoint, since only the SDK custom data is available
        // here.
        var modelNodeDescriptor = new UAModelNodeDescriptor(UAEndpointDescriptor.Null, nodeId);
        return ValueResult.Success(new UAGenericObject(genericData, modelNodeDescriptor));
    }

    // ===

    [ItemNotNull, NotNull]
    private ValueResult<UAExtensionObject>[] ConvertValidatedGenericData(
        [ItemNotNull, NotNull] IReadOnlyList<
            (UAConvertGenericObjectInfo ConvertGenericObjectInfo,
            UAModelNodeDescriptor ModelNodeDescriptor)> argumentsList)
    {
        // First get the encoder arguments from the conversion arguments
        var encodeBodyArgumentsPossibleResult = GetEncodeBodyArguments(argumentsList);

        // Next encode the bodies
        return argumentsList
            .Zip(encodeBodyArgumentsPossibleResult, (argument, encodeBodyArgumentsResult) => (argument, encodeBodyArgumentsResult))
            .ToList()
            .IfThenElse(
                tuple => !tuple.encodeBodyArgumentsResult.Succeeded,
                list => list
                    .Select(tuple => ValueResult.FromFailed<UAExtensionObject>(tuple.encodeBodyArgumentsResult)),
                list =>
                    ConvertValidatedGenericData(
                        list.Select(tuple => (tuple.encodeBodyArgumentsResult.Value,
                            tuple.argument.ModelNodeDescriptor)).ToList()));
    }

    // === ExtensionObject -> GenericDataInDataTypeModel

    [ItemNotNull, NotNull]
    private ValueResult<GenericData>[] ConvertExtensionObjectInfosToGenericDataInDataTypeDefinitionModel(
        [NotNull] IReadOnlyList<(
            (UAConvertExtensionObjectInfo convertExtensionObjectInfo, UAModelNodeDescriptor modelNodeDescriptor)
            , UADataTypeInfo bodyDataTypeInfo)> argumentsList)
    {
        //
        var count = argumentsList.Count;
        // Each parallel iteration writes only its own slot, so results keep the order of
        // argumentsList without locking.
        var results = new ValueResult<GenericData>[count];
        Parallel.For(0, count, i =>
        {
            var item = argumentsList[i];
            var convertExtensionObjectInfo = item.Item1.Item1;
            var body = convertExtensionObjectInfo.ExtensionObject.Body;

            // A missing body gives a successful null result and skips the data type system lookup.
            if (body is null)
            {
                results[i] = ValueResult.Success<GenericData>(null);
                return;
            }

            // Find the data type system
            var getDataTypeSystemResult = FindDataTypeSystem(
                convertExtensionObjectInfo.ExtensionObject.ExtensionObjectType);
            // A lookup failure is copied into this item's slot only; the other iterations carry
            // on.
            if (!getDataTypeSystemResult.Succeeded)
            {
                results[i] = ValueResult.FromFailed<GenericData>(getDataTypeSystemResult);
                return;
            }

            // Decoding uses the data type info paired with the item and the endpoint taken from
            // its model node descriptor.
            var system = getDataTypeSystemResult.Value;
            var endpointDescriptor = item.Item1.Item2.EndpointDescriptor;
            results[i] = system.DecodeInDataTypeDefinitionModel(item.Item2, body,
                endpointDescriptor, _serverTables, false);
        });
        return results;
    }

    /// <summary>
    /// Resolves the data type encoding NodeIds for the whole list in one call and pairs each result
    /// with its info by position. Items whose resolution failed become failed results. For the
    /// rest, a decode argument is built from the endpoint, the resolved id, the extension object
    /// type and the body.
    /// </summary>
    [ItemNotNull, NotNull]
    private ValueResult<GenericData>[] ConvertExtensionObjectInfosToGenericDataInDataTypeDictionaryModel(
        [NotNull] IReadOnlyList<(UAConvertExtensionObjectInfo convertExtensionObjectInfo, UAModelNodeDescriptor modelNodeDescriptor)> convertExtensionObjectArgumentsList,
        [NotNull] UAComplexDataParameters complexDataParameters)
    {
        // Extract the ConvertExtensionObjectInfos
        var convertExtensionObjectInfos = convertExtensionObjectArgumentsList
            .Select(tuple => tuple.convertExtensionObjectInfo).ToList();

        // Get the Data Type Encoding NodeIds from the ExtensionObjects
        var nodeIdPossibleResult = GetDataTypeEncodingIds(convertExtensionObjectInfos,
            complexDataParameters);

        // Make a convenience list
        var list = convertExtensionObjectInfos
            .Zip(nodeIdPossibleResult, (info, result) => (info, result)).ToList();

        // Handle errors or handle non-errors...
        return list.IfThenElse(
            tuple => !tuple.result.Succeeded,
            list => list.Select(tuple => ValueResult.FromFailed<GenericData>(tuple.result)),
            list =>// First get the decoder arguments from the conversion arguments
            {
                // The query is deferred until ToList runs, so Value is only read on results in the
                // branch given to successful items. DecodeOrEncodeBodies looks up each data type
                // system from the extension object type. A null body yields a successful null, as
                // in the definition model path.
                var decodeBodyArgumentsEnumerable = from tuple in list
                    select new UADecodeBodyArguments(tuple.info.EndpointDescriptor,
                        tuple.result.Value, tuple.info.ExtensionObject.ExtensionObjectType,
                        tuple.info.ExtensionObject.Body);

                // Next decode the Body
                return DecodeOrEncodeBodies<UADecodeBodyArguments, object?, GenericData>(
                    decodeBodyArgumentsEnumerable.ToList(),
                    arguments => FindDataTypeSystem(arguments.ExtensionObjectType),
                    arguments => arguments.Body,
                    (system, descriptor, input) =>
                        input is not null ? system.DecodeInDataTypeDictionaryModel(descriptor, input) : ValueResult.Success<GenericData>(null));
            }
        );
    }
}
