/*
 * Batch conversion between generic data values and extension object bodies, one result per input
 * kept at the input's index, with failures carried as failed results rather than exceptions. The
 * two encode paths differ by data type model. The definition-model path encodes each item
 * independently in parallel. The dictionary-model path goes through DecodeOrEncodeBodies, which
 * maps each encoding node to its description ID, dictionary ID and descriptor through the
 * dictionary provider. It looks up the data type systems under the complex-data lock, then applies
 * a caller-supplied decode or encode function per item.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.ComplexData.Internal;
using BriviNex.EasyOpc.UA.DataTypeModel;
using BriviNex.EasyOpc.UA.DataTypeSchema;
using BriviNex.EasyOpc.UA.Engine;
using BriviNex.EasyOpc.UA.InformationModel;
using BriviNex.EasyOpc.UA.Plugins.ComplexData;
using BriviNex.EasyOpc.UA.Services;
using BriviNex.EasyOpc.UA.OperationModel;
using BriviNex.BaseLib.DataTypeModel;
using System.Globalization;
using System.Threading.Tasks;

namespace BriviNex.EasyOpc.UA.ComplexData.Implementation
// ReSharper restore CheckNamespace
{
    internal partial class UAComplexDataConverter
    {
        [NotNull]
        [ItemNotNull]
        private ValueResult<UAExtensionObject>[] ConvertValidatedGenericDataInDataTypeDefinitionModel([NotNull] IReadOnlyList<(UAEncodeBodyArguments arguments, UADataTypeInfo typeInfo)> argumentsList)
        {
            var count = argumentsList.Count;
            var extensionObjectResultArray = new ValueResult<UAExtensionObject>[count];

            // Each iteration writes only its own slot i, so the result array needs no locking and
            // keeps the order of argumentsList.
            Parallel.For(0, count, i =>
            {
                var (encodeBodyArguments, typeInfo) = argumentsList[i];

                // Encode in data type definition model
                var dataTypeSystem = encodeBodyArguments.DataTypeSystem;
                var endpointDescriptor = encodeBodyArguments.EndpointDescriptor;
                // The trailing false is passed unchanged to the data type system together with the
                // shared server tables.
                var valueResult =
                    dataTypeSystem.EncodeInDataTypeDefinitionModel(typeInfo, encodeBodyArguments.GenericData,
                        endpointDescriptor, _serverTables, false);

                // A success is wrapped with the node ID of the argument's node descriptor, which
                // is the encoding node; a failure keeps its error but changes the result type.
                extensionObjectResultArray[i] = valueResult.Succeeded
                    ? ValueResult.Success(new UAExtensionObject(encodeBodyArguments.NodeDescriptor.NodeId, valueResult.Value))
                    : ValueResult.FromFailed<UAExtensionObject>(valueResult);
            });

            return extensionObjectResultArray;
        }

        [NotNull]
        [ItemNotNull]
        private ValueResult<UAExtensionObject>[] ConvertValidatedGenericDataInDataTypeDictionaryModel([NotNull] IReadOnlyList<(UAEncodeBodyArguments arguments, UAModelNodeDescriptor dataTypeDictionaryId)> argumentsList)
        {
            // DecodeOrEncodeBodies returns one result per argument in input order, which is what
            // lets Zip pair each result back with its arguments; the tuple's dictionary ID element
            // is not used here.
            return argumentsList
                // Combine arguments with the encoding results
                .Zip(
                    DecodeOrEncodeBodies(
                        argumentsList
                            .Select(tuple => tuple.arguments)
                            .ToList(),
                        arguments => ValueResult.Success(arguments.DataTypeSystem),
                        arguments => arguments.GenericData,
                        (system, descriptor, input) =>
                        {
                            // Null generic data is not an error: it yields a successful null body,
                            // so the extension object is built with a null value.
                            if (input == null)
                                return ValueResult.Success<object>(null);
                            var encodeResult = system.EncodeInDataTypeDictionaryModel(descriptor, input);
                            return encodeResult.Succeeded
                                ? ValueResult.Success<object>(encodeResult.Value)
                                : ValueResult.FromFailed<object>(encodeResult);
                        }),
                    (arguments, valueResult) => (arguments: arguments.arguments, valueResult: valueResult))
                .ToList()
                .IfThenElse(
                    tuple => !tuple.valueResult.Succeeded,
                    tuples => tuples.Select(tuple =>
                        ValueResult.FromFailed<UAExtensionObject>(tuple.valueResult)),
                    tuples => tuples.Select(tuple =>
                        ValueResult.Success(new UAExtensionObject(tuple.arguments.NodeDescriptor.NodeId, tuple.valueResult.Value)))
                );
        }

        [NotNull]
        [ItemNotNull]
        private ValueResult<TOutput>[] DecodeOrEncodeBodies<TArguments, TInput, TOutput>(
            [NotNull] [ItemNotNull] IReadOnlyList<TArguments> argumentsList,
            [NotNull] Func<TArguments, ValueResult<IUADataTypeSystem>> findDataTypeSystemFunction,
            [NotNull] Func<TArguments, TInput> inputSelector,
            [NotNull] Func<IUADataTypeSystem, UADataTypeDescriptor, TInput, ValueResult<TOutput>>
                decodeOrEncodeFunction)
            where TArguments : UANodeArguments
        {
            // Each argument's endpoint and node descriptor together identify a data type encoding
            // node, which is the key for the first provider lookup.
            var dataTypeEncodingIdList = argumentsList
                .Select(arguments => new UAModelNodeDescriptor(arguments.EndpointDescriptor, arguments.NodeDescriptor))
                .ToList();
            var dataTypeDescriptionIdResultArray = _dataTypeDictionaryProvider
                .GetDataTypeDescriptionIdsFromDataTypeEncodingIds(dataTypeEncodingIdList);
            // Description-ID failures pass through unchanged, and only successful IDs are sent to
            // the provider. The index loop below relies on this array lining up with
            // argumentsList, so each element keeps its position.
            var dataTypeDictionaryIdResultArray = dataTypeDescriptionIdResultArray
                .IfThenElse(
                    result => !result.Succeeded,
                    list => list,
                    list => _dataTypeDictionaryProvider
                        .GetDataTypeDictionaryIdsFromDataTypeDescriptionIds(list
                            .Select(result => result.Value)
                            .ToList()
                        )
                );

            // The array stays null until the callback below runs; it is read right after the call,
            // so the code relies on the action having run by then.
            ValueResult<IUADataTypeSystem>[] dataTypeSystemResultArray = default;

            _complexData.PerformWithLockedDataTypeSystems(
                () =>
                {
                    // The lookup runs inside the lock so that the data type systems are looked up
                    // while they are locked.
                    dataTypeSystemResultArray =
                        GetDataTypeSystemResults(dataTypeDictionaryIdResultArray, argumentsList,
                            findDataTypeSystemFunction);
                });

            // Descriptors are resolved from the same description-ID results, so an item whose
            // description ID failed carries that same failure here as well.
            var descriptorResultArray = dataTypeDescriptionIdResultArray
                .IfThenElse(
                    result => !result.Succeeded,
                    list => list,
                    list => _dataTypeDictionaryProvider.GetDataTypeDescriptionsFromDataTypeDescriptionIds(list
                        .Select(result => result.Value)
                        .ToList()
                    )
                );

            var count = argumentsList.Count;
            var resultArray = new ValueResult<TOutput>[count];
            for (var i = 0; i < count; i++)
            {
                // Each index combines the system, dictionary ID and descriptor results with the
                // input selected from its own arguments. The selector runs sequentially, one call
                // per item.
                var result = DecodeOrEncode(dataTypeSystemResultArray[i], dataTypeDictionaryIdResultArray[i],
                    descriptorResultArray[i], inputSelector(argumentsList[i]), decodeOrEncodeFunction);
                resultArray[i] = result;
            }

            return resultArray;
        }

        [NotNull]
        private ValueResult<IUADataTypeSystem> FindDataTypeSystem(UAExtensionObjectType extensionObjectType)
        {
            // The lookup goes by extension object type. A null result becomes failure code 10003,
            // whose message is formatted with the current culture and names the type.
            var dataTypeSystem = _complexData.FindDataTypeSystem(extensionObjectType);
            if (dataTypeSystem == null)
                return ValueResult.Failure<IUADataTypeSystem>(
                    new UAEngineException(
                        10003,
                        string.Format(CultureInfo.CurrentCulture,
                            "No data type system is registered for the extension object type \"{0}\".",
                            extensionObjectType)
                    ));
            return ValueResult.Success(dataTypeSystem);
        }

        [NotNull]
        [ItemNotNull]
        private ValueResult<UANodeId>[] GetDataTypeEncodingIds(
            [NotNull] [ItemNotNull] IReadOnlyList<UAConvertExtensionObjectInfo> convertExtensionObjectArgumentsList,
            [NotNull] UAComplexDataParameters complexDataParameters
        )
        {
            // The decision is made per element. Objects that already carry an encoding ID get a
            // result built directly from that ID. The rest are resolved only when the parameters
            // ask for it; otherwise each of them fails with code 10004.
            return convertExtensionObjectArgumentsList
                .IfThenElse(
                    // First try without resolving the missing Data Type Encoding IDs
                    convertExtensionObjectArguments =>
                        !convertExtensionObjectArguments.ExtensionObject.DataTypeEncodingId.IsNull,
                    list => list.Select(convertExtensionObjectArguments =>
                        new ValueResult<UANodeId>(
                            null,
                            convertExtensionObjectArguments.ExtensionObject.DataTypeEncodingId
                        )),
                    // When all Data Type Encoding IDs are missing then, if requested, resolve the missing Data Type
                    // Encoding IDs
                    list => complexDataParameters.TryResolveMissingDataTypeEncodingIds
                        ? ResolveDataTypeEncodingIds(list)
                        : list.Select(_ =>
                            ValueResult.Failure<UANodeId>(
                                new UAEngineException(10004,
                                    "The extension object does not contain a data type encoding ID.")))
                );
        }
    }
}
