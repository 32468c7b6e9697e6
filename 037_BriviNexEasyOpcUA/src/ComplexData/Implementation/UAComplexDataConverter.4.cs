/*
 * Turns generic data into UA extension objects, producing one success-or-failure result per input.
 * The overload taking generic object info first resolves data type IDs and passes the resolved
 * entries to the descriptor-based overload. That overload looks up data type info and sends each
 * entry down one of two encoders. Entries whose info is present are encoded with the data type
 * definition model. Entries with no info go to the data type dictionary model instead.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.EasyOpc.UA.DataTypeSchema;
using BriviNex.EasyOpc.UA.InformationModel;

// ReSharper disable once CheckNamespace
namespace BriviNex.EasyOpc.UA.ComplexData.Implementation
{
    internal partial class UAComplexDataConverter
    {
        [ItemNotNull]
        [NotNull]
        private ValueResult<UAExtensionObject>[] ConvertValidatedGenericData([NotNull] IReadOnlyList<(UAEncodeBodyArguments, UAModelNodeDescriptor)> argumentsList)
        {
            // The two false flags are passed as they stand. Zip pairs lookups with inputs by
            // position and stops at the shorter sequence, so exactly one result per descriptor is
            // expected.
            ValueResult<UADataTypeInfo>[] dataTypeInfoResults = _dataTypeDefinitionProvider.GetDataTypeInfosFromDataTypeIds(
                (from tuple in argumentsList select tuple.Item2).ToList(), false, false);

            // A failed lookup becomes a failed extension-object result that carries the lookup's
            // failure, so no encoding is attempted for it.
            return argumentsList.Zip(dataTypeInfoResults, (arguments, dataTypeInfoResult) => (arguments, dataTypeInfoResult))
                .ToList()
                .IfThenElse(
                    tuple => !tuple.Item2.Succeeded,
                    list => list.Select(tuple => ValueResult.FromFailed<UAExtensionObject>(tuple.Item2)),
                    list => list.IfThenElse(
                        tuple => tuple.Item2.Value is null,
                        list2 => ConvertValidatedGenericDataInDataTypeDictionaryModel(list2.Select(tuple => tuple.Item1).ToList()),
                        list2 => ConvertValidatedGenericDataInDataTypeDefinitionModel(list2.Select(tuple => (tuple.Item1.Item1, tuple.Item2.Value)).ToList())));
        }

        [ItemNotNullAttribute]
        [NotNull]
        private ValueResult<UAExtensionObject>[] ConvertValidatedGenericData(
            [ItemNotNull][NotNull] IReadOnlyList<UAConvertGenericObjectInfo> convertGenericObjectInfoList)
        {
            // Each input gets its own ID resolution result, which is zipped back by position in
            // the same way as the lookups above.
            var dataTypeIdResults = ResolveDataTypeIdsForEncode(convertGenericObjectInfoList);

            return convertGenericObjectInfoList.Zip(dataTypeIdResults, (convertGenericObjectInfo, dataTypeIdResult) => (convertGenericObjectInfo, dataTypeIdResult))
                .ToList()
                .IfThenElse(
                    tuple => !tuple.Item2.Succeeded,
                    list => list.Select(tuple => ValueResult.FromFailed<UAExtensionObject>(tuple.Item2)),
                    list => ConvertValidatedGenericData(list.Select(tuple => (tuple.Item1, tuple.Item2.Value)).ToList()));
        }

        [ItemNotNull]
        [NotNull]
        private ValueResult<UAExtensionObject>[] ConvertValidatedGenericDataInDataTypeDefinitionModel(
            [NotNull] IReadOnlyList<(UAEncodeBodyArguments, UADataTypeInfo)> argumentsList)
        {
            var argumentsCount = argumentsList.Count;
            var extensionObjectResults = new ValueResult<UAExtensionObject>[argumentsCount];
            // Each iteration writes only its own slot, so no locking is needed and results keep
            // the input order.
            Parallel.For(0, argumentsCount, i =>
            {
                var (arguments, dataTypeInfo) = argumentsList[i];
                var dataTypeSystem = arguments.DataTypeSystem;
                var endpointDescriptor = arguments.EndpointDescriptor;
                var result = dataTypeSystem.EncodeInDataTypeDefinitionModel(dataTypeInfo, arguments.GenericData,
                    endpointDescriptor, _serverTables, false);
                // On success, the encoded body is wrapped together with the argument's node
                // descriptor. On failure, the encoder's failure is carried over.
                extensionObjectResults[i] = result.Succeeded
                    ? ValueResult.Success(new UAExtensionObject(arguments.NodeDescriptor, result.Value))
                    : ValueResult.FromFailed<UAExtensionObject>(result);
            });

            return extensionObjectResults;
        }
    }
}
