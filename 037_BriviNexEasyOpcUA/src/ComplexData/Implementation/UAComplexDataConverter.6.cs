/*
 * Converts batched OPC UA lookup results and SDK custom-data values into other shapes. The batch
 * helpers pair inputs with earlier per-item results by position using Zip, so the output is only
 * as long as the shorter list. A failed earlier result is passed on as a failure rather than
 * retried. The SDK converters turn arrays, enumerations and simple values into generic data, and
 * report failure by returning an exception instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.DataTypeModel;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.DataTypeModel;
using BriviNex.EasyOpc.UA.InformationModel;
using BriviNex.EasyOpc.UA.Plugins.ComplexData;
using BriviNex.EasyOpc.UA.Sdk;

namespace BriviNex.EasyOpc.UA.ComplexData.Implementation;

#region UAComplexDataConverter class

/// <summary>
/// Converts OPC UA complex data between internal UA.NET structures and generic model data format.
/// </summary>
internal partial class UAComplexDataConverter
{
    #region -- Private methods -------------------------------------------------

    /// <summary>
    /// Pairs each input with its dictionary-id result by position. Failed dictionary results are
    /// passed on as failures. Otherwise findDataTypeSystemFunction is called, and the resulting
    /// (system, descriptor) pairs are registered with _complexData through AddDataTypeDictionaries
    /// before only the system is returned.
    /// </summary>
    [ItemNotNull]
    [NotNull]
    private ValueResult<IUADataTypeSystem>[] GetDataTypeSystemResults<TArguments>(
        [ItemNotNull][NotNull] IReadOnlyList<ValueResult<UAModelNodeDescriptor>> dataTypeDictionaryIdResultList,
        [ItemNotNull][NotNull] IReadOnlyList<TArguments> inputList,
        [NotNull] Func<TArguments, ValueResult<IUADataTypeSystem>> findDataTypeSystemFunction) =>
        inputList.Zip(dataTypeDictionaryIdResultList, (input, dataTypeDictionaryResult) => (input, dataTypeDictionaryResult))
            .ToList().IfThenElse(
                tuple => !tuple.Item2.Succeeded,
                list => list.Select(tuple => ValueResult.FromFailed<IUADataTypeSystem>(tuple.Item2)), // Cascade of failures
                list => list.Select(tuple =>
                {
                    // The found system is kept together with the dictionary descriptor, so each
                    // pair can be registered as a unit before being reduced to the system alone.
                    var result = findDataTypeSystemFunction(tuple.Item1);
                    return result.Succeeded
                        ? ValueResult.Success(Tuple.Create(result.Value, tuple.Item2.Value))
                        : ValueResult.FromFailed<Tuple<IUADataTypeSystem, UAModelNodeDescriptor>>(result);
                }).ToList().Apply(results => { _complexData.AddDataTypeDictionaries(results); })
                .IfThenElse(
                    result => !result.Succeeded,
                    results => results.Select(ValueResult.FromFailed<IUADataTypeSystem>), // Failures
                    results => results.Select(result => ValueResult.Success(result.Value.Item1)) // Successes
                )
            )
            .ToArray();

    /// <summary>
    /// Fetches the encoding node element collections for every data type id in one provider call,
    /// then pairs each collection result with its convert info by position. Failed lookups become
    /// failed results; successful ones go to SelectEncodeBodyArguments.
    /// </summary>
    [ItemNotNull]
    [NotNull]
    private ValueResult<UAEncodeBodyArguments>[] GetEncodeBodyArguments(
        [NotNull] IReadOnlyList<ValueTuple<UAConvertGenericObjectInfo, UAModelNodeDescriptor>> argumentsList) =>
        // ReSharper disable PossibleNullReferenceException
        argumentsList.Select(tuple => tuple.Item1)
            .Zip(
                _dataTypeModelProvider.GetEncodingNodeElementCollectionsFromDataTypeIds(
                    argumentsList.Select(tuple => tuple.Item2).ToList()),
                (convertGenericObjectInfo, encodingNodeElementCollectionResult) =>
                    (convertGenericObjectInfo, encodingNodeElementCollectionResult)
            ).ToList()
            .IfThenElse(
                tuple => !tuple.Item2.Succeeded,
                list => list.Select(tuple => ValueResult.FromFailed<UAEncodeBodyArguments>(tuple.Item2)),
                list => list.Select(tuple =>
                    SelectEncodeBodyArguments(tuple.Item2.Value, tuple.Item1)
                )
            )
            .ToArray();
    // ReSharper restore PossibleNullReferenceException

    [CanBeNull]
    private Exception MakeGenericDataFromSdkArrayCustomData([NotNull] ArrayCustomData sdkArrayCustomData,
        [CanBeNull] out GenericData genericData) =>
        MakeGenericDataFromSdkArrayCustomData(sdkArrayCustomData, Array.Empty<int>(), out genericData);

    /// <summary>
    /// Walks the array one dimension per call, with indices holding the fixed leading positions.
    /// Each loop runs from the dimension's lower to its upper bound, so non-zero-based arrays work.
    /// For example, a 2×3 array yields a SequenceData of two SequenceData items, each holding three
    /// converted elements. The first failure stops the walk and is returned.
    /// </summary>
    [CanBeNull]
    private Exception MakeGenericDataFromSdkArrayCustomData([NotNull] ArrayCustomData sdkArrayCustomData,
        [NotNull] int[] indices, [CanBeNull] out GenericData genericData)
    {
        // Set first so that any early return leaves the output null.
        genericData = null;
        var dimension = indices.Length;
        // One slot longer than indices; the last slot is rewritten on each iteration.
        var newIndices = new int[dimension + 1];
        indices.CopyTo(newIndices, /*destinationIndex*/0);
        var array = sdkArrayCustomData.Array;
        var genericDataCollection = new GenericDataCollection();
        var lowerBound = array.GetLowerBound(dimension);
        var upperBound = array.GetUpperBound(dimension);
        for (var index = lowerBound; index <= upperBound; index++)
        {
            newIndices[dimension] = index;
            Exception exception;
            GenericData genericDataItem;
            // Once every dimension has an index, the element itself is converted instead of
            // recursing further.
            if (newIndices.Length == array.Rank)
            {
                exception = MakeGenericDataFromSdkCustomData((CustomData)array.GetValue(newIndices), out genericDataItem);
            }
            else
            {
                exception = MakeGenericDataFromSdkArrayCustomData(sdkArrayCustomData, newIndices, out genericDataItem);
            }
            // Items already collected are discarded, and genericData stays null.
            if (exception != null)
                return exception;
            genericDataCollection.Add(genericDataItem);
        }
        genericData = new SequenceData(genericDataCollection);
        return null;
    }

    /// <summary>
    /// The data type is left null and the value is cast to long; this conversion never reports an
    /// exception.
    /// </summary>
    [CanBeNull]
    private Exception MakeGenericDataFromSdkEnumCustomData([NotNull] EnumCustomData sdkEnumCustomData,
        [CanBeNull] out GenericData genericData)
    {
        EnumerationDataType dataType = null;
        genericData = new EnumerationData(dataType,
            (long)sdkEnumCustomData.Value);
        return null;
    }

    [CanBeNull]
    private Exception MakeGenericDataFromSdkSimpleCustomData([NotNull] SimpleCustomData sdkSimpleCustomData,
        [CanBeNull] out GenericData genericData)
    {
        // The data type is left null and the SDK value is wrapped as is, so this path always
        // returns null.
        PrimitiveDataType dataType = null;
        genericData = new PrimitiveData(dataType,
            sdkSimpleCustomData.Value);
        return null;
    }
    #endregion
}

#endregion
