using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading.Tasks;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.DataTypeModel;
using BriviNex.EasyOpc.UA.DataTypeSchema;
using BriviNex.EasyOpc.UA.DataTypeModel;
using BriviNex.EasyOpc.UA.InformationModel;
using BriviNex.EasyOpc.UA.Services;

namespace BriviNex.EasyOpc.UA.ComplexData.Implementation
{
    internal partial class UAComplexDataConverter
    {
        #region Conversion of Factory Builtin SDK Custom Data Info to Generic Data

        /// <summary>
        /// Converts array of factory builtin SDK custom data info instances
        /// to array of generic object results.
        /// </summary>
        /// <param name="convertSdkCustomDataInfoList">List of SDK custom data info instances to be converted.</param>
        /// <param name="complexDataParameters">Data element subtype equal DataElementSubtype.GenericData.</param>
        /// <returns>Array of generic object results.</returns>
        [ItemNotNull, NotNull]
        public ValueResult<UAGenericObject>[] ConvertSdkCustomDataInfosToGenericObjects(
            [ItemNotNull, NotNull] IReadOnlyList<UAConvertSdkCustomDataInfo> convertSdkCustomDataInfoList,
            [NotNull] UAComplexDataParameters complexDataParameters)
        {
            // Produces one result per input, in input order, and an empty list gives an empty
            // array. Each conversion is independent, so one failing item does not stop the rest.
            return convertSdkCustomDataInfoList
                .Select(info => ConvertSdkCustomDataInfoToGenericObject(info, complexDataParameters))
                .ToArray();
        }

        #endregion // Conversion of Factory Builtin SDK Custom Data Info to Generic Data

        #region Conversion of Factory Builtin SDK Custom Data to Generic Data

        /// <summary>
        /// Converts array of extension object arguments instances.
        /// </summary>
        /// <param name="convertExtensionObjectArgumentsList">List of extension object arguments, and their data type descriptors.</param>
        /// <param name="complexDataParameters">Data element subtype equal DataElementSubtype.GenericData.</param>
        /// <returns>Array of generic data results.</returns>
        [ItemNotNull, NotNull]
        private ValueResult<GenericData>[] ConvertExtensionObjectInfosToGenericData(
            [NotNull] IReadOnlyList<(UAConvertExtensionObjectInfo, UAModelNodeDescriptor)> convertExtensionObjectArgumentsList,
            [NotNull] UAComplexDataParameters complexDataParameters)
        {
            // Get the data type infos
            var dataTypeInfoResultList = _dataTypeDefinitionProvider.GetDataTypeInfosFromDataTypeIds(
                convertExtensionObjectArgumentsList.Select(tuple => tuple.Item2).ToList(), false, false);

            // Zip pairs each input with the data type info at the same index, so the provider's
            // result list must match the input list in length and order; any extra items on either
            // side are dropped. Items whose lookup failed get that failure as their result. Items
            // that resolved to a null info are decoded in the older dictionary model, and the rest
            // in the definition model, each item keeping its own result.
            return convertExtensionObjectArgumentsList
                .Zip(dataTypeInfoResultList, (convertExtensionObjectArguments, dataTypeInfoResult) =>
                    (convertExtensionObjectArguments, dataTypeInfoResult))
                .ToList()
                .IfThenElse(
                    tuple => !tuple.dataTypeInfoResult.Succeeded,
                    list => list.Select(tuple =>
                      ValueResult.FromFailed<GenericData>(tuple.dataTypeInfoResult)),
                    list =>
                        list.IfThenElse(
                            tuple => tuple.dataTypeInfoResult.Value == null,
                            list2 => ConvertExtensionObjectInfosToGenericDataInDataTypeDictionaryModel(
                                list2.Select(tuple => tuple.convertExtensionObjectArguments).ToList(),
                                complexDataParameters),
                            list2 => ConvertExtensionObjectInfosToGenericDataInDataTypeDefinitionModel(
                                list2.Select(tuple => (tuple.convertExtensionObjectArguments, (tuple.dataTypeInfoResult.Value))).ToList()
                                )));
        }

        /// <summary>
        /// Converts array of extension object arguments instances, using data type definition model.
        /// </summary>
        /// <param name="argumentsList">List of extension object arguments, and their UA data type info.</param>
        /// <returns>Array of generic data results.</returns>
        [ItemNotNull, NotNull]
        private ValueResult<GenericData>[] ConvertExtensionObjectInfosToGenericDataInDataTypeDefinitionModel(
            [NotNull] IReadOnlyList<((UAConvertExtensionObjectInfo, UAModelNodeDescriptor), UADataTypeInfo)> argumentsList)
        {
            int count = argumentsList.Count;

            // Each slot is filled exactly once by the loop below, because every path in the body
            // assigns before it returns.
            ValueResult<GenericData>[] genericDataResultArray = new ValueResult<GenericData>[count];

            // Items are decoded in parallel, and each iteration writes only its own index, so the
            // result array keeps input order with no locking. Anything the decode touches, such as
            // the server tables, is shared across threads.
            Parallel.For(0, count, delegate(int i)
            {
                var item = argumentsList[i];
                
                var (argumentsItem, dataTypeInfo) = item;
                var (convertExtensionObjectInfo, modelNodeDescriptor) = argumentsItem;

                object body = convertExtensionObjectInfo.ExtensionObject.Body;
                if (body == null)
                {
                    // A null body is a success with a null value rather than a failure, and the
                    // data type system is never looked up for it.
                    genericDataResultArray[i] = ValueResult.Success<GenericData>(null);
                    return;
                }

                // Get the data type system.
                var dataTypeSystemResult = FindDataTypeSystem(convertExtensionObjectInfo.ExtensionObject.ExtensionObjectType);
                // If the data type system cannot be found, only this item fails, and the other
                // items still decode.
                if (!dataTypeSystemResult.Succeeded)
                {
                    // Return a failed result.
                    genericDataResultArray[i] = ValueResult.FromFailed<GenericData>(dataTypeSystemResult);
                    return;
                }
                // Get the value
                IUADataTypeSystem system = dataTypeSystemResult.Value;
                UAEndpointDescriptor endpointDescriptor = modelNodeDescriptor.EndpointDescriptor;
                // The endpoint comes from the model node descriptor of this item, so items from
                // different servers decode against their own endpoint.
                ValueResult<GenericData> genericDataResult = system.DecodeInDataTypeDefinitionModel(
                    dataTypeInfo, body, endpointDescriptor, _serverTables, false);
                genericDataResultArray[i] = genericDataResult;
            });

            return genericDataResultArray;
        }
        #endregion // Conversion of Factory Builtin SDK Custom Data to Generic Data
    }
}
