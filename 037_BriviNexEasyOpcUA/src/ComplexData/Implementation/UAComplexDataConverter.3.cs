/*
 * Converts between OPC UA extension objects, SDK custom data and generic data objects.
 * Extension-object infos get their data type encoding ids looked up, then have their bodies
 * decoded through the data type system found for each extension object type. Generic objects go
 * the other way: encode-body arguments are built for them, then handed on for conversion to
 * extension objects. Per-item failures come back as failed results in the returned arrays.
 */
using System.Collections.Generic;
using System.Linq;

using BriviNex.BaseLib;
using BriviNex.BaseLib.DataTypeModel;
using BriviNex.BaseLib.Linq;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Extensions;

using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.DataTypeModel;
using BriviNex.EasyOpc.UA.InformationModel;
using BriviNex.EasyOpc.UA.Sdk;
using BriviNex.EasyOpc.UA.Toolkit;

namespace BriviNex.EasyOpc.UA.ComplexData.Implementation
{
    internal partial class UAComplexDataConverter
    {
        [ItemNotNull, NotNull]
        private ValueResult<GenericData>[] ConvertExtensionObjectInfosToGenericDataInDataTypeDictionaryModel(
            [NotNull] IReadOnlyList<(UAConvertExtensionObjectInfo, UAModelNodeDescriptor)> convertExtensionObjectArgumentsList,
            [NotNull] UAComplexDataParameters complexDataParameters)
        {
            // Only the conversion info of each tuple is used here; the model node descriptors are
            // not consulted.
            var infos = convertExtensionObjectArgumentsList.Select(tuple => tuple.Item1).ToList();
            // Zip pairs each info with its encoding-id lookup by position, so the two sequences
            // are expected to match in order and length.
            return infos
                .Zip(this.GetDataTypeEncodingIds(infos, complexDataParameters), (info, result) => (info, result))
                .ToList()
                .IfThenElse(
                    tuple => !tuple.Item2.Succeeded,
                    list => list.Select(tuple => ValueResult.FromFailed<GenericData>(tuple.Item2)),
                    list => this.DecodeOrEncodeBodies(
                        list.Select(tuple =>
                            new UADecodeBodyArguments(tuple.Item1.EndpointDescriptor, tuple.Item2.Value, tuple.Item1.ExtensionObject.ExtensionObjectType, tuple.Item1.ExtensionObject.Body)).ToList(),
                        arguments => FindDataTypeSystem(arguments.ExtensionObjectType),
                        arguments => arguments.Body,
                        (system, descriptor, input) => (input is not null) ? system.DecodeInDataTypeDictionaryModel(descriptor, input) : ValueResult.Success((GenericData)null)));
        }

        [NotNull]
        public ValueResult<UAGenericObject> ConvertSdkCustomDataInfoToGenericObject(
            [NotNull] UAConvertSdkCustomDataInfo convertSdkCustomDataInfo, [NotNull] UAComplexDataParameters complexDataParameters)
        {
            var customData = convertSdkCustomDataInfo.SdkCustomData;
            var sdkTypeId = customData.TypeId;
            var namespaceTable = customData.NamespaceTable;
            // A non-null exception means the custom data could not be read, and it is returned as
            // a failure.
            var exception = MakeGenericDataFromSdkCustomData(customData, out var genericData);
            if (exception is not null)
                return ValueResult.Failure<UAGenericObject>(exception);

            var nodeId = UAConverter.MakeNodeIdRelaxed(sdkTypeId, namespaceTable);
            // The descriptor carries the null endpoint, since custom data has no endpoint of its
            // own.
            var uaModelNodeDescriptor = new UAModelNodeDescriptor(UAEndpointDescriptor.Null, nodeId);
            return ValueResult.Success(new UAGenericObject(genericData, uaModelNodeDescriptor));
        }

        [ItemNotNull, NotNull]
        private ValueResult<UAExtensionObject>[] ConvertValidatedGenericData([NotNull] IReadOnlyList<(UAConvertGenericObjectInfo, UAModelNodeDescriptor)> argumentsList)
        {
            var encodeBodyArgumentsResults = this.GetEncodeBodyArguments(argumentsList);
            // Each argument is zipped with its encode-body result by position.
            return argumentsList
                .Zip(encodeBodyArgumentsResults, (argument, encodeBodyArgumentsResult) => (argument, encodeBodyArgumentsResult))
                .ToList()
                .IfThenElse(
                    tuple => !tuple.Item2.Succeeded,
                    list => list.Select(tuple => ValueResult.FromFailed<UAExtensionObject>(tuple.Item2)),
                    list => ConvertValidatedGenericData(list.Select(tuple => (tuple.Item2.Value, tuple.Item1.Item2)).ToList()));
        }
    }
}
