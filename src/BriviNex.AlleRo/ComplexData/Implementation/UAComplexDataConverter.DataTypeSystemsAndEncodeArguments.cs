/*
 * Converts batches of parallel inputs into per-item results for the complex data converter: data
 * type systems paired with their dictionary descriptors, and body-encoding arguments built from
 * data type encodings. Each batch pairs inputs with a parallel result list by position. Failed
 * upstream results become failed results of the new type. Further lookups run only on the items
 * that succeeded. Found data type systems are registered with their dictionary descriptors before
 * they are returned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.DataTypeModel;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.ComplexData.Internal;
using BriviNex.EasyOpc.UA.DataTypeModel;
using BriviNex.EasyOpc.UA.InformationModel;
using BriviNex.EasyOpc.UA.Plugins.ComplexData;
using BriviNex.EasyOpc.UA.Sdk;

namespace BriviNex.EasyOpc.UA.ComplexData.Implementation
{
    internal partial class UAComplexDataConverter
    {
        #region Private Methods

        /// <summary>
        /// Produces one data type system result per paired dictionary result and input; Zip stops
        /// at the shorter list, so extra entries in either list get no result.
        /// </summary>
        [ItemNotNull]
        [NotNull]
        private ValueResult<IUADataTypeSystem>[] GetDataTypeSystemResults<TArguments>(
            [NotNull] [ItemNotNull] IReadOnlyList<ValueResult<UAModelNodeDescriptor>> dataTypeDictionaryIdResultList,
            [NotNull] [ItemNotNull] IReadOnlyList<TArguments> inputList,
            [NotNull] Func<TArguments, ValueResult<IUADataTypeSystem>> findDataTypeSystemFunction)
        {
            return
                dataTypeDictionaryIdResultList
                .Zip(inputList, (dataTypeDictionaryResult, input) => (input, dataTypeDictionaryResult)).ToList()
                .IfThenElse(
                    tuple => !tuple.dataTypeDictionaryResult.Succeeded,
                    list => list.Select(
                        tuple => ValueResult.FromFailed<IUADataTypeSystem>(tuple.dataTypeDictionaryResult)),
                    list =>
                        list
                        .Select(
                            tuple =>
                            {
                                // The lookup runs only for inputs whose dictionary descriptor was
                                // obtained; a failed lookup is wrapped in the tuple result type so
                                // it can travel alongside the successes.
                                ValueResult<IUADataTypeSystem> findResult = findDataTypeSystemFunction(tuple.input);
                                // On success the system is paired with the dictionary descriptor.
                                // AddDataTypeDictionaries receives the whole list, failed entries
                                // included. Afterwards only the system (Item1) is kept.
                                return findResult.Succeeded
                                    ? ValueResult.Success(Tuple.Create(findResult.Value, tuple.dataTypeDictionaryResult.Value))
                                    : ValueResult.FromFailed<Tuple<IUADataTypeSystem, UAModelNodeDescriptor>>(findResult);
                            })
                        .ToList()
                        .Apply(results => _complexData.AddDataTypeDictionaries(results))
                        .IfThenElse(
                            result => !result.Succeeded,
                            results => results.Select(ValueResult.FromFailed<IUADataTypeSystem>),
                            results => results.Select(result => ValueResult.Success(result.Value.Item1)))
                )
                .ToArray();
        }

        /// <summary>
        /// Looks up encoding node collections once for the whole list of data type variable
        /// descriptors and zips them by position with the object infos; failed lookups become
        /// failed encode arguments, and successes go to SelectEncodeBodyArguments.
        /// </summary>
        [ItemNotNull]
        [NotNull]
        private ValueResult<UAEncodeBodyArguments>[] GetEncodeBodyArguments(
            [NotNull] IReadOnlyList<(UAConvertGenericObjectInfo convertGenericObjectInfo,
                UAModelNodeDescriptor dataTypeVariableNodeDescriptor)> argumentsList)
        {
            return
                argumentsList
                .Select(tuple => tuple.convertGenericObjectInfo)
                .Zip(
                    _dataTypeModelProvider.GetEncodingNodeElementCollectionsFromDataTypeIds(
                        argumentsList.Select(tuple => tuple.dataTypeVariableNodeDescriptor).ToList()),
                    (convertGenericObjectInfo, encodingNodeElementCollectionResult) =>
                        (convertGenericObjectInfo, encodingNodeElementCollectionResult)).ToList()
                .IfThenElse(
                    tuple => !tuple.encodingNodeElementCollectionResult.Succeeded,
                    list => list.Select(
                        tuple => ValueResult.FromFailed<UAEncodeBodyArguments>(tuple.encodingNodeElementCollectionResult)),
                    list => list.Select(
                        tuple => SelectEncodeBodyArguments(
                            tuple.encodingNodeElementCollectionResult.Value, tuple.convertGenericObjectInfo)))
                .ToArray();
        }

        /// <summary>
        /// Delegates to the overload that also takes an int array, passing an empty one; the
        /// returned exception, which may be null, reports failure, and genericData may be null.
        /// </summary>
        [CanBeNull]
        private Exception MakeGenericDataFromSdkArrayCustomData([NotNull] ArrayCustomData sdkArrayCustomData,
            [CanBeNull] out GenericData genericData)
        {
            return MakeGenericDataFromSdkArrayCustomData(sdkArrayCustomData, Array.Empty<int>(), out genericData);
        }
        #endregion
    }
}
