/*
 * Converts between OPC UA extension objects and generic objects in batches, giving one result per
 * input item so that one bad item does not fail the rest. Each batch step uses IfThenElse to set
 * failed items aside and pass the remaining items to a single batch call, then continues with the
 * combined results. The Zip calls pair results with inputs by position, so each step relies on the
 * previous one keeping the input order and count. The data type services come from the complex
 * data object given to the constructor, and the decode and encode paths share their checks through
 * DecodeOrEncode.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using Opc.Ua;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.CryptographyModel;
using BriviNex.BaseLib.DataTypeModel;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.ReactiveModel;
using BriviNex.EasyOpc.UA.ComplexData.Design;
using BriviNex.EasyOpc.UA.DataTypeModel;
using BriviNex.EasyOpc.UA.Engine;
using BriviNex.EasyOpc.UA.InformationModel;
using BriviNex.EasyOpc.UA.ModelDesign;
using BriviNex.EasyOpc.UA.Plugins.ComplexData;
using BriviNex.EasyOpc.UA.Services;

namespace BriviNex.EasyOpc.UA.ComplexData.Implementation
{
    /// <summary>
    /// Contains factory methods for creating instances of <see cref="UAGenericObject"/>.
    /// </summary>
    internal partial class UAComplexDataConverter
    {
        [NotNull]
        private readonly EasyUAComplexData _complexData;
        /// <summary>
        /// The providers and server tables are read once from the complex data object in the
        /// constructor, so later changes to its properties do not reach this converter.
        /// </summary>
        [NotNull]
        private readonly IUADataTypeDefinitionProvider _dataTypeDefinitionProvider;
        [NotNull]
        private readonly IUADataTypeDictionaryProvider _dataTypeDictionaryProvider;
        [NotNull]
        private readonly IUADataTypeModelProvider _dataTypeModelProvider;
        [NotNull]
        private readonly IUAServerTables _serverTables;

        /// <summary>
        /// Constructor.
        /// </summary>
        public UAComplexDataConverter([NotNull] EasyUAComplexData complexData)
        {
            _complexData = complexData;
            _dataTypeDefinitionProvider = _complexData.DataTypeDefinitionProvider;
            _dataTypeDictionaryProvider = _complexData.DataTypeDictionaryProvider;
            _dataTypeModelProvider = _complexData.DataTypeModelProvider;
            _serverTables = _complexData.ServerTables;
        }

        /// <summary>
        /// Factors out the common boilerplate code for a decode or encode operation.
        /// </summary>
        /// <param name="dataTypeSystemResult">The result of a data type system query.</param>
        /// <param name="dataTypeDictionaryIdResult">The result of a data type dictionary ID query.</param>
        /// <param name="dataTypeDescriptionResult">The result of a data type type description query.</param>
        /// <param name="input">Input value to the operation.</param>
        /// <param name="decodeOrEncodeFunction">The <see cref="Func{T1,T2,T3,TResult}"/> to call in a
        /// situation when all preparations are validated successfully, and the operation itself needs to be executed.</param>
        /// <typeparam name="TInput">The type of the input.</typeparam>
        /// <typeparam name="TOutput">The type of the output.</typeparam>
        /// <returns>The result of the operation.</returns>
        [NotNull]
        private static ValueResult<TOutput> DecodeOrEncode<TInput, TOutput>(
            [NotNull] ValueResult<IUADataTypeSystem> dataTypeSystemResult,
            [NotNull] ValueResult<UAModelNodeDescriptor> dataTypeDictionaryIdResult,
            [NotNull] ValueResult dataTypeDescriptionResult,
            [CanBeNull] TInput input,
            [NotNull] Func<IUADataTypeSystem, UADataTypeDescriptor, TInput, ValueResult<TOutput>> decodeOrEncodeFunction)
        {
            // The three queries are checked in this order and the first failure is returned as is.
            // For example, if both the system and the description queries failed, only the system
            // query's error is reported.
            if (!dataTypeSystemResult.Succeeded)
                return ValueResult.FromFailed<TOutput>(dataTypeSystemResult);
            if (!dataTypeDictionaryIdResult.Succeeded)
                return ValueResult.FromFailed<TOutput>(dataTypeDictionaryIdResult);
            if (!dataTypeDescriptionResult.Succeeded)
                return ValueResult.FromFailed<TOutput>(dataTypeDescriptionResult);

            // Values are read only after all three results have succeeded.
            IUADataTypeSystem dataTypeSystem = dataTypeSystemResult.Value;
            UAModelNodeDescriptor dataTypeDictionaryId = dataTypeDictionaryIdResult.Value;
            object dataTypeDescription = dataTypeDescriptionResult.Value;

            // The dictionary ID and the description are combined into one descriptor, and the
            // delegate's result is returned unchanged.
            return decodeOrEncodeFunction(dataTypeSystem, new UADataTypeDescriptor(dataTypeDictionaryId, dataTypeDescription), input);
        }

        /// <summary>
        /// Works in three stages. First, items whose extension object has a null data type encoding
        /// ID fail with engine error 10009 without any query, and the rest are resolved to data
        /// type IDs in one provider call. For example, with three items where the second has a null
        /// encoding ID, the second fails and the first and third are looked up together. Second,
        /// resolution failures are carried forward with a null data type ID, and resolved items are
        /// converted to generic data in one batch. Third, each generic data result is wrapped.
        /// </summary>
        [ItemNotNull, NotNull]
        public ValueResult<UAGenericObject>[] ConvertExtensionObjectInfosToGenericObjects(
            [ItemNotNull, NotNull] IReadOnlyList<UAConvertExtensionObjectInfo> convertExtensionObjectInfoList,
            [NotNull] UAComplexDataParameters complexDataParameters)
        {
            // Get data type IDs for the extension objects: ValueResult<UAModelNodeDescriptor>
            var dataTypeIdResults = convertExtensionObjectInfoList.IfThenElse(
                pred: info => info.ExtensionObject.DataTypeEncodingId.IsNull,
                onTrue: list => list.Select(info => ValueResult.Failure<UAModelNodeDescriptor>(new UAEngineException(
                    10009,
                    "Cannot convert complex data from an extension object with null data type encoding ID."))),
                onFalse: list => _dataTypeModelProvider.GetDataTypeIdsFromDataTypeEncodingIds(
                    list.Select(info => new UAModelNodeDescriptor(info.EndpointDescriptor, (UANodeDescriptor)info.ExtensionObject.DataTypeEncodingId)).ToList()));

            // Do batch conversion for successfully resolved values ("partially" successful batch evaluation).
            var convertedDataResults = convertExtensionObjectInfoList.
                Zip(dataTypeIdResults, (info, dataTypeIdResult) => (info, dataTypeIdResult)).
                ToList().
                IfThenElse(
                    pred: tuple => !tuple.dataTypeIdResult.Succeeded,
                    onTrue: list => list.Select(tuple => (genericDataResult: ValueResult.FromFailed<GenericData>(tuple.dataTypeIdResult), dataTypeId: (UAModelNodeDescriptor)null)),
                    onFalse: list => ConvertExtensionObjectInfosToGenericData(
                            list.Select(tuple => (tuple.info, tuple.dataTypeIdResult.Value)).ToList(),
                            complexDataParameters).
                        Zip(list.Select(tuple => tuple.dataTypeIdResult.Value),
                            (genericDataResult, dataTypeId) => (genericDataResult, dataTypeId)));

            // A failed conversion becomes a failed generic object result with the same error. A
            // success is wrapped together with the data type ID it was resolved with in the first
            // stage.
            return convertedDataResults.IfThenElse(
                pred: tuple => !tuple.genericDataResult.Succeeded,
                onTrue: list => list.Select(tuple => ValueResult.FromFailed<UAGenericObject>(tuple.genericDataResult)),
                onFalse: list => list.
                    Select(tuple => ValueResult.Success(new UAGenericObject(tuple.genericDataResult.Value, tuple.dataTypeId))).
                    ToList());
        }

        /// <summary>
        /// Each item is validated first. Items that fail validation get failed extension object
        /// results, and the validated items are converted together by ConvertValidatedGenericData.
        /// </summary>
        [ItemNotNull, NotNull]
        public ValueResult<UAExtensionObject>[] ConvertGenericObjectInfosToExtensionObjects(
            [ItemNotNull, NotNull] IReadOnlyList<UAConvertGenericObjectInfo> convertGenericDataArgumentsList,
            [NotNull] UAComplexDataParameters complexDataParameters)
        {
            // ToList runs the lazy Select once, so each item is validated exactly once, even if
            // IfThenElse goes through the list more than once.
            return convertGenericDataArgumentsList.
                Select(ValidateGenericObjectInfo).
                ToList().
                IfThenElse(
                    pred: result => !result.Succeeded,
                    onTrue: list => list.Select(ValueResult.FromFailed<UAExtensionObject>),
                    onFalse: list => ConvertValidatedGenericData(list.Select(result => result.Value).ToList()));
        }
    }
}
