/*
 * Converts OPC UA extension objects into generic objects, and also provides a helper that decodes
 * or encodes against a data type system. Each item's encoding ID is first resolved to a data type
 * ID through the data type model provider. The batch is then passed to
 * ConvertExtensionObjectInfosToGenericData, and each result is paired with its data type ID.
 * Failures at any stage become per-item failed results instead of exceptions, so one bad item does
 * not stop the rest of the batch.
 */
using BriviNex.EasyOpc.UA.ComplexData.Internal;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.DataTypeModel;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.EasyOpc.UA.DataTypeModel;
using BriviNex.EasyOpc.UA.Engine;
using BriviNex.EasyOpc.UA.InformationModel;
using BriviNex.EasyOpc.UA.Plugins.ComplexData;
using BriviNex.EasyOpc.UA.Services;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BriviNex.EasyOpc.UA.ComplexData.Implementation;

internal partial class UAComplexDataConverter
{
    /// <summary>
    /// The four providers are read from the complex data object once, here, so reassigning those
    /// properties later does not affect this converter.
    /// </summary>
    public UAComplexDataConverter([NotNull] EasyUAComplexData complexData)
    {
        _complexData = complexData;
        _dataTypeDefinitionProvider = _complexData.DataTypeDefinitionProvider;
        _dataTypeDictionaryProvider = _complexData.DataTypeDictionaryProvider;
        _dataTypeModelProvider = _complexData.DataTypeModelProvider;
        _serverTables = _complexData.ServerTables;
    }

    [NotNull] private readonly EasyUAComplexData _complexData;

    [NotNull] private readonly IUADataTypeDefinitionProvider _dataTypeDefinitionProvider;

    [NotNull] private readonly IUADataTypeDictionaryProvider _dataTypeDictionaryProvider;

    [NotNull] private readonly IUADataTypeModelProvider _dataTypeModelProvider;

    [NotNull] private readonly IUAServerTables _serverTables;

    /// <summary>
    /// The three lookup results are checked in order and the first failure is returned, so a data
    /// type system failure takes precedence over dictionary or description failures. The function
    /// runs only when all three succeed, and it receives the dictionary ID and the description
    /// combined into one descriptor.
    /// </summary>
    [NotNull]
    private static ValueResult<TOutput> DecodeOrEncode<TInput, TOutput>(
        [NotNull] ValueResult<IUADataTypeSystem> dataTypeSystemResult,
        [NotNull] ValueResult<UAModelNodeDescriptor> dataTypeDictionaryIdResult,
        [NotNull] ValueResult dataTypeDescriptionResult,
        [CanBeNull] TInput input,
        [NotNull] Func<IUADataTypeSystem, UADataTypeDescriptor, TInput, ValueResult<TOutput>> decodeOrEncodeFunction)
    {
        if (!dataTypeSystemResult.Succeeded)
            return ValueResult.FromFailed<TOutput>(dataTypeSystemResult);
        if (!dataTypeDictionaryIdResult.Succeeded)
            return ValueResult.FromFailed<TOutput>(dataTypeDictionaryIdResult);
        if (!dataTypeDescriptionResult.Succeeded)
            return ValueResult.FromFailed<TOutput>(dataTypeDescriptionResult);

        IUADataTypeSystem dataTypeSystem = dataTypeSystemResult.Value;
        UAModelNodeDescriptor dataTypeDictionaryId = dataTypeDictionaryIdResult.Value;
        object dataTypeDescription = dataTypeDescriptionResult.Value;
        return decodeOrEncodeFunction(dataTypeSystem,
            new UADataTypeDescriptor(dataTypeDictionaryId, dataTypeDescription), input);
    }

    [ItemNotNull]
    [NotNull]
    public ValueResult<UAGenericObject>[]
        ConvertExtensionObjectInfosToGenericObjects(
            [ItemNotNull] [NotNull] IReadOnlyList<UAConvertExtensionObjectInfo> convertExtensionObjectInfoList,
            [NotNull] UAComplexDataParameters complexDataParameters)
    {
        // Items with a null encoding ID get a fixed failure and skip the lookup, while the rest
        // are resolved in one batch call. The array must match the input list index for index,
        // because the next step zips the two by position.
        ValueResult<UAModelNodeDescriptor>[] dataTypeIdResults =
        convertExtensionObjectInfoList.IfThenElse(
            info => info.ExtensionObject.DataTypeEncodingId.IsNull,
            list => list.Select(_ => ValueResult.Failure<UAModelNodeDescriptor>(new UAEngineException(10009,
                "Cannot convert complex data from an extension object with null data type encoding ID."))),
            list => _dataTypeModelProvider.GetDataTypeIdsFromDataTypeEncodingIds(list
                .Select(info => new UAModelNodeDescriptor(info.EndpointDescriptor, (UANodeDescriptor)info.ExtensionObject.DataTypeEncodingId)).ToList()));

        // Zip pairs items by position and stops at the shorter sequence. Items whose ID lookup
        // failed keep that failure and carry a null ID, which is never read because they skip
        // UAGenericObject construction. Successful items go to the generic data conversion, its
        // results are zipped back with their IDs, and each success is wrapped in a
        // UAGenericObject.
        return convertExtensionObjectInfoList.Zip(dataTypeIdResults,
                    (info, dataTypeIdResult) => (info, dataTypeIdResult)).ToList()
            .IfThenElse(tuple => !tuple.dataTypeIdResult.Succeeded,
                list => list.Select(tuple => (genericDataResult: ValueResult.FromFailed<GenericData>(tuple.dataTypeIdResult),
                    dataTypeId: (UAModelNodeDescriptor)null)),
                list =>
                    ConvertExtensionObjectInfosToGenericData(list.Select(tuple => (tuple.info, tuple.dataTypeIdResult.Value))
                        .ToList(), complexDataParameters)
                        .Zip(list.Select(tuple => tuple.dataTypeIdResult.Value),
                            (genericDataResult, dataTypeId) => (genericDataResult: genericDataResult, dataTypeId: dataTypeId)))
            .IfThenElse(tuple => !tuple.genericDataResult.Succeeded,
                list => list.Select(tuple => ValueResult.FromFailed<UAGenericObject>(tuple.genericDataResult)),
                list => list
                    .Select(tuple => ValueResult.Success(new UAGenericObject(tuple.genericDataResult.Value, tuple.dataTypeId)))
                    .ToList());
    }
}
