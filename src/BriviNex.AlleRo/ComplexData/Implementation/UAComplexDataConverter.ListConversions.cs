/*
 * Batch conversions between UA complex-data forms, each taking a list of per-item requests and
 * returning one ValueResult per item. Generic objects are validated first and then converted to
 * extension objects, SDK custom-data infos are converted one by one, and extension-object infos
 * are resolved to data type info and then converted. The extension-object path uses the data type
 * info to choose between two conversion methods, depending on whether a definition came back. The
 * IfThenElse helper joins each step to the next: a per-item condition picks out failed items, and
 * failed items become failed results instead of going further.
 */
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.DataTypeModel;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.EasyOpc.UA.ComplexData.Internal;
using BriviNex.EasyOpc.UA.DataTypeModel;
using BriviNex.EasyOpc.UA.DataTypeSchema;
using BriviNex.EasyOpc.UA.InformationModel;

namespace BriviNex.EasyOpc.UA.ComplexData.Implementation
{
    #region Class UAComplexDataConverter
    internal partial class UAComplexDataConverter
    {
        [ItemNotNull]
        [NotNull]
        public ValueResult<UAExtensionObject>[] ConvertGenericObjectInfosToExtensionObjects(
            [ItemNotNull] [NotNull] IReadOnlyList<UAConvertGenericObjectInfo> convertGenericDataArgumentsList,
            [NotNull] UAComplexDataParameters complexDataParameters)
        {
            // Validation runs eagerly into a list, so every item is checked once before any
            // conversion starts.
            var validationResults = convertGenericDataArgumentsList.Select(ValidateGenericObjectInfo).ToList();

            // The first branch carries a failed validation into a failed UAExtensionObject result,
            // and the second unwraps the validated values and passes them together to
            // ConvertValidatedGenericData.
            return validationResults.IfThenElse(
                result => !result.Succeeded, // condition
                list => list.Select(ValueResult.FromFailed<UAExtensionObject>),
                list => ConvertValidatedGenericData(list.Select(result => result.Value).ToList()));
        }

        [ItemNotNull]
        [NotNull]
        public ValueResult<UAGenericObject>[] ConvertSdkCustomDataInfosToGenericObjects(
            [ItemNotNull] [NotNull] IReadOnlyList<UAConvertSdkCustomDataInfo> convertSdkCustomDataInfoList,
            [NotNull] UAComplexDataParameters complexDataParameters)
        {
            // Each item converts on its own with the shared parameters, so the output array keeps
            // the input order, one result per info.
            return convertSdkCustomDataInfoList.Select(info => ConvertSdkCustomDataInfoToGenericObject(info, complexDataParameters)).ToArray();
        }

        [ItemNotNull]
        [NotNull]
        private ValueResult<GenericData>[] ConvertExtensionObjectInfosToGenericData(
            [NotNull] IReadOnlyList<(UAConvertExtensionObjectInfo, UAModelNodeDescriptor)> convertExtensionObjectArgumentsList,
            [NotNull] UAComplexDataParameters complexDataParameters)
        {
            // Data type infos are fetched in one call for all node descriptors, in input order.
            var dataTypeDefinitionResults = _dataTypeDefinitionProvider.GetDataTypeInfosFromDataTypeIds(convertExtensionObjectArgumentsList.Select(tuple => tuple.Item2).ToList(), false, false);
            // Zip pairs each request with its data type result by position and stops at the
            // shorter sequence. Failed lookups become failed results. A successful lookup with a
            // null value goes to the dictionary-model conversion, and a non-null value goes with
            // its request to the definition-model conversion.
            return convertExtensionObjectArgumentsList.Zip(dataTypeDefinitionResults, (convertExtensionObjectArguments, dataTypeInfoResult) => (convertExtensionObjectArguments, dataTypeInfoResult)).ToList().IfThenElse(
                tuple => !tuple.dataTypeInfoResult.Succeeded, // condition
                list => list.Select(tuple => ValueResult.FromFailed<GenericData>(tuple.dataTypeInfoResult)),
                list => list.IfThenElse(
                    tuple => tuple.dataTypeInfoResult.Value is null,
                    dictionaryModelTuples => ConvertExtensionObjectInfosToGenericDataInDataTypeDictionaryModel(dictionaryModelTuples.Select(tuple => tuple.convertExtensionObjectArguments).ToList(), complexDataParameters),
                    definitionModelTuples => ConvertExtensionObjectInfosToGenericDataInDataTypeDefinitionModel(definitionModelTuples.Select(tuple => (tuple.convertExtensionObjectArguments, tuple.dataTypeInfoResult.Value)).ToList())));
        }
    }
    #endregion
}
