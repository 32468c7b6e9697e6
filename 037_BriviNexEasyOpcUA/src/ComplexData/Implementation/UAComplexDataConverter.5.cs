/*
 * Encodes and decodes batches of complex-data node bodies by resolving, for each item, its data
 * type description, data type dictionary and data type system, and then applying a caller-supplied
 * encode or decode function. ConvertValidatedGenericDataInDataTypeDictionaryModel passes generic
 * data through DecodeOrEncodeBodies and wraps each encoded body in a UAExtensionObject. Results
 * stay index-aligned with the input list, so each output position belongs to the argument at the
 * same position. FindDataTypeSystem and GetDataTypeEncodingIds turn a missing data type system or
 * a missing encoding ID into a failed result carrying an engine error code.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.DataTypeModel;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.DataTypeModel;
using BriviNex.EasyOpc.UA.Engine;
using BriviNex.EasyOpc.UA.InformationModel;
using BriviNex.EasyOpc.UA.OperationModel;

namespace BriviNex.EasyOpc.UA.ComplexData.Implementation;

internal partial class UAComplexDataConverter
{
    /// <summary>
    /// Encodes each argument's GenericData in the data type dictionary model and pairs the outcome
    /// with its argument through Zip. A failed result is turned into a failed UAExtensionObject
    /// result. A successful one becomes an extension object whose type ID is the argument's node
    /// descriptor cast to UANodeId.
    /// </summary>
    [ItemNotNull]
    [NotNull]
    private BriviNex.BaseLib.OperationModel.Generic.ValueResult<UAExtensionObject>[] ConvertValidatedGenericDataInDataTypeDictionaryModel(
        [NotNull] IReadOnlyList<(UAEncodeBodyArguments arguments, UAModelNodeDescriptor modelNodeDescriptor)> argumentsList)
    {
        return argumentsList
            .Zip(
                DecodeOrEncodeBodies<UAEncodeBodyArguments, GenericData, object>(
                    argumentsList.Select(tuple => tuple.arguments).ToList(),
                    // ReSharper disable once SuggestBaseTypeForParameter
                    argument => ValueResult.Success<IUADataTypeSystem>(argument.DataTypeSystem),
                    // ReSharper disable once SuggestBaseTypeForParameter
                    argument => argument.GenericData,
                    (system, descriptor, input) =>
                    {
                        // A null input counts as success with a null body, and the data type
                        // system is not called for it.
                        if (input == null)
                            return ValueResult.Success<object>(null);
                        // The encoder's typed result is re-wrapped as an object result, so
                        // DecodeOrEncodeBodies can treat encoding and decoding through the same
                        // TOutput.
                        var valueResult = system.EncodeInDataTypeDictionaryModel(descriptor, input);
                        return valueResult.Succeeded
                            ? ValueResult.Success<object>(valueResult.Value)
                            : ValueResult.FromFailed<object>(valueResult);
                    }),
                (arguments, valueResult) => (arguments: arguments.arguments, valueResult))
            .ToList()
            .IfThenElse(
                // ReSharper disable once SimplifyLinqExpression
                tuple => !tuple.valueResult.Succeeded,
#pragma warning disable MA0110
                tuples => tuples.Select(tuple => ValueResult.FromFailed<UAExtensionObject>(tuple.valueResult)),
#pragma warning restore MA0110
#pragma warning disable MA0110
                tuples => tuples.Select(tuple => ValueResult.Success<UAExtensionObject>(
                    new UAExtensionObject((UANodeId)tuple.arguments.NodeDescriptor, tuple.valueResult.Value))));
#pragma warning restore MA0110
    }

    /// <summary>
    /// Runs a lookup pipeline over all arguments at once: data type description IDs, then
    /// dictionary IDs, then data type systems, then descriptions. It then calls DecodeOrEncode for
    /// each index with that index's results from every stage.
    /// </summary>
    [ItemNotNull]
    [NotNull]
    private ValueResult<TOutput>[] DecodeOrEncodeBodies<
        TArguments,
        TInput,
        TOutput
    >(
        [NotNull] [ItemNotNull] IReadOnlyList<TArguments> argumentsList,
        [NotNull] Func<TArguments, ValueResult<IUADataTypeSystem>> findDataTypeSystemFunction,
        [NotNull] Func<TArguments, TInput> inputSelector,
        [NotNull] Func<IUADataTypeSystem, UADataTypeDescriptor, TInput, ValueResult<TOutput>> decodeOrEncodeFunction)
        where TArguments : UANodeArguments
    {
        var modelNodeDescriptors = argumentsList
            .Select(arguments => new UAModelNodeDescriptor(arguments.EndpointDescriptor, arguments.NodeDescriptor))
            .ToList();
        // Each argument's endpoint and node descriptor are treated as a data type encoding ID and
        // mapped to its data type description ID.
        var dataTypeDescriptorResults = _dataTypeDictionaryProvider.GetDataTypeDescriptionIdsFromDataTypeEncodingIds(modelNodeDescriptors);
        // The predicate selects the failed description ID results, which the first branch passes
        // on unchanged. Only the remaining IDs are sent on to look up their dictionary IDs.
        var dataTypeDictionaryIdResultArray = dataTypeDescriptorResults
#pragma warning disable MA0110
            .IfThenElse(
                result => !result.Succeeded,
                list => list,
                list => _dataTypeDictionaryProvider.GetDataTypeDictionaryIdsFromDataTypeDescriptionIds(
                    list.Select(result => result.Value).ToList()));
#pragma warning restore MA0110
        // Assigned inside the callback and read after PerformWithLockedDataTypeSystems returns, so
        // the code relies on the callback having run by then.
        ValueResult<IUADataTypeSystem>[] dataTypeSystemResultArray = null;
        _complexData.PerformWithLockedDataTypeSystems(
            () =>
            {
                dataTypeSystemResultArray = GetDataTypeSystemResults(
                    dataTypeDictionaryIdResultArray,
                    argumentsList,
                    findDataTypeSystemFunction);
            });
        // Descriptions are fetched only for description IDs that resolved; failed results pass
        // through in their place.
        var dataTypeDescriptorResultArray = dataTypeDescriptorResults
            .IfThenElse<ValueResult<UAModelNodeDescriptor>, ValueResult>(
                result => !result.Succeeded,
                list => list,
#pragma warning disable MA0110
                list => _dataTypeDictionaryProvider.GetDataTypeDescriptionsFromDataTypeDescriptionIds(
                    list.Select(result => result.Value).ToList()));
#pragma warning restore MA0110
        var argumentsCount = argumentsList.Count;
        var results = new ValueResult<TOutput>[argumentsCount];
        // The indexing assumes every stage array has one entry per argument, in argument order.
        for (var index = 0; index < argumentsCount; index++)
        {
            var result = DecodeOrEncode(
                dataTypeSystemResultArray[index],
                dataTypeDictionaryIdResultArray[index],
                dataTypeDescriptorResultArray[index],
                inputSelector(argumentsList[index]),
                decodeOrEncodeFunction);
            results[index] = result;
        }
        return results;
    }

    [NotNull]
    private ValueResult<IUADataTypeSystem> FindDataTypeSystem(UAExtensionObjectType extensionObjectType)
    {
        // A null lookup result means no system is registered for this extension object type,
        // reported as engine error 10003.
        var dataTypeSystem = _complexData.FindDataTypeSystem(extensionObjectType);
#pragma warning disable S109
        if (dataTypeSystem == null)
#pragma warning restore S109
            return ValueResult.Failure<IUADataTypeSystem>(
                new UAEngineException(
                    10003,
                    $"No data type system is registered for the extension object type \"{extensionObjectType}\"."));

        return BriviNex.BaseLib.OperationModel.ValueResult.Success(dataTypeSystem);
    }

    [ItemNotNull]
    [NotNull]
    private ValueResult<UANodeId>[] GetDataTypeEncodingIds(
        [ItemNotNull] [NotNull] IReadOnlyList<UAConvertExtensionObjectInfo> convertExtensionObjectArgumentsList,
        [NotNull] UAComplexDataParameters complexDataParameters)
    {
        // Extension objects that already carry an encoding ID yield it directly; those with a null
        // ID take the second branch.
        return convertExtensionObjectArgumentsList
            .IfThenElse(
                convertExtensionObjectArguments => !convertExtensionObjectArguments.ExtensionObject.DataTypeEncodingId.IsNull,
#pragma warning disable MA0110
                list => list.Select(convertExtensionObjectArguments =>
                    new ValueResult<UANodeId>(null, convertExtensionObjectArguments.ExtensionObject.DataTypeEncodingId))!,
#pragma warning restore MA0110
#pragma warning disable MA0110
                list =>
#pragma warning restore MA0110
                {
                    // With TryResolveMissingDataTypeEncodingIds set, the missing IDs are resolved.
                    // Otherwise each one fails with engine error 10004.
                    return complexDataParameters.TryResolveMissingDataTypeEncodingIds
#pragma warning disable MA0110
                        ? ResolveDataTypeEncodingIds(list)
#pragma warning restore MA0110
#pragma warning disable MA0110
                        : list.Select(
                            _ => ValueResult.Failure<UANodeId>(
                                new UAEngineException(
                                    10004,
                                    "The extension object does not contain a data type encoding ID.")))!;
#pragma warning restore MA0110
                });
    }
}
