using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Portable;
using BriviNex.EasyOpc.UA.Implementation;
using BriviNex.EasyOpc.UA.PubSub.OperationModel;
using BriviNex.EasyOpc.UA.Internal;

namespace BriviNex.EasyOpc.UA.PubSub.Implementation
{
/// <summary>
/// Abstract subscriber component with ability to convert dataset message data types.
/// </summary>
/// <typeparam name="TConversionContext">
/// The data type of the conversion context.
/// </typeparam>
[DesignableAttribute(false)]
[SuppressMessage("ReSharper", "UnusedTypeParameter")]
internal abstract class DataConvertingEasyUASubscriber<TConversionContext> : DelegatingEasyUASubscriber
    where TConversionContext : class
{
    #region Construction

    /// <summary>
    /// CTor.
    /// </summary>
    /// <param name="innerSubscriber">
    /// The inner subscriber.
    /// </param>
    protected DataConvertingEasyUASubscriber([NotNull] IEasyUASubscriber innerSubscriber)
        : base(Check.PassThroughNonNull(innerSubscriber, nameof(innerSubscriber)))
    {
    }

    #endregion

    #region Private Methods

    [NotNull]
    [ItemNotNull]
    private static ValueResult<UADataSetFieldData>[] ConvertDataSetFieldDataUsing([NotNull] TConversionContext conversionContext, [NotNull] [ItemNotNull] IReadOnlyList<UAConvertInfo<UADataSetFieldData>> convertInfoList, [NotNull] Func<TConversionContext, IReadOnlyList<UAConvertValueInfo>, IReadOnlyList<ValueResult>> convertValuesFunction)
    {
        // If the predicate holds for the list (fields without a value), each field passes through
        // unchanged as a success. Otherwise each value is unwrapped and the whole list is
        // converted in one call, and results are paired with inputs by position, so the function
        // must return one result per input in the same order.
        return convertInfoList.IfThenElse(
            convertInfo => !(convertInfo.DataValue.HasValue),
            list => list.Select(convertInfo => new ValueResult<UADataSetFieldData>(null, convertInfo.DataValue)),
            list => list.Zip(convertValuesFunction(conversionContext, list.Select(convertInfo => new UAConvertValueInfo(convertInfo.DataValue.Value)).ToList()), (arguments, result) =>
            {
                if (!result.Succeeded)
                {
                    // The failure keeps its state and exception, so the caller can report which
                    // field failed.
                    return new ValueResult<UADataSetFieldData>(result.State, result.Exception);
                }

                var resultValue = result.Value;

                var dataSetFieldData = arguments.DataValue;
                // A new field data object is built only when the converted value differs by
                // reference; an unchanged value keeps the original instance. Example: a value
                // returned as-is yields the same object, while a boxed value converted to a new
                // object yields a copy with that new value.
                var resultDataSetFieldData = resultValue != dataSetFieldData.Value ? new UADataSetFieldData(dataSetFieldData) { Value = resultValue } : dataSetFieldData;
                return new ValueResult<UADataSetFieldData>(null, resultDataSetFieldData);
            }));
    }

    #endregion

    #region Overridden Properties

    /// <summary>
    /// Gets a value indicating whether the transform back of the <see cref="EasyUADataSetMessageEventArgs"/>
    /// except for its Arguments property does something.
    /// </summary>
    protected override bool DoesTransformBackDataSetMessageEventArgsExceptArguments
    {
        // True makes the base class call the transform below for each dataset message.
        get { return true; }
    }

    #endregion

    #region Protected Methods

    /// <summary>
    /// Determines if an array needs an element-based conversion back. Default is that it always does.
    /// </summary>
    /// <param name="array">
    /// Array to convert.
    /// </param>
    /// <param name="convertingBack">
    /// Value indicating whether the object is being converted "back" or converted "forward".
    /// </param>
    /// <returns>
    /// <b>True</b> of the array needs an element-based conversion, <b>false</b> otherwise.
    /// </returns>
    protected virtual bool ArrayNeedsElementConversion([NotNull] [ItemCanBeNull] Array array, bool convertingBack)
    {
        // Default always converts arrays element by element; override to skip arrays that need no
        // element conversion.
        return true;
    }

    /// <summary>
    /// Converts a list of dataset field data.
    /// </summary>
    [NotNull]
    [ItemNotNull]
    protected virtual ValueResult<UADataSetFieldData>[] ConvertDataSetFieldData([NotNull] TConversionContext conversionContext, [NotNull] [ItemNotNull] IReadOnlyList<UAConvertInfo<UADataSetFieldData>> convertInfoList)
    {
        return ConvertDataSetFieldDataUsing(conversionContext, convertInfoList, ConvertValues);
    }

    /// <summary>
    /// Converts a list of value elements.
    /// </summary>
    [NotNull]
    [ItemNotNull]
    protected virtual ValueResult[] ConvertValueElements([NotNull] TConversionContext conversionContext, [NotNull] [ItemNotNull] IReadOnlyList<UAConvertValueInfo> convertValueArgumentsList)
    {
        // Default passes each element through unchanged as a success, one result per input in the
        // same order.
        return convertValueArgumentsList.Select(arguments => ValueResult.Success(arguments.Value)).ToArray();
    }

    /// <summary>
    /// Converts values using a recursive array element-by-element algorithm.
    /// </summary>
    [NotNull]
    [ItemNotNull]
    protected virtual ValueResult[] ConvertValues([NotNull] TConversionContext conversionContext, [NotNull] [ItemNotNull] IReadOnlyList<UAConvertValueInfo> convertValueArgumentsList)
    {
        return ConvertValuesUsing(conversionContext, convertValueArgumentsList, ConvertValueElements, false);
    }

    [NotNull]
    [ItemNotNull]
    protected ValueResult[] ConvertValuesUsing([NotNull] TConversionContext conversionContext, [NotNull] [ItemNotNull] IReadOnlyList<UAConvertValueInfo> convertValueArgumentsList, [NotNull] Func<TConversionContext, IReadOnlyList<UAConvertValueInfo>, IReadOnlyList<ValueResult>> convertElementsFunction, bool convertingBack)
    {
        // Element-level conversion and the array hooks are supplied as callbacks, so overriding
        // ArrayNeedsElementConversion or NewArrayElementType changes how arrays are walked, for
        // conversions in either direction.
        return UA.Utilities.Internal.UAInternalUtilities.ConvertValuesUsing(convertValueArgumentsList, list => convertElementsFunction(conversionContext, list), ArrayNeedsElementConversion, NewArrayElementType, convertingBack);
    }

    #endregion

    #region Virtual Methods

    /// <summary>
    /// Allows to create an object to be used as an "out" argument for all element-by-element conversions within a single instance of <see cref="UADataSetData"/> .
    /// Default implementation returns null.
    /// </summary>
    [CanBeNull]
    protected virtual TConversionContext CreateConversionContext([NotNull] UADataSetData dataSetData)
    {
        // A null context makes the transform return the message untouched, so a subclass must
        // return a non-null context for any conversion to happen.
        return default;
    }

    /// <summary>
    /// Determines of a new element type of an array. Default implementation keeps the same element type.
    /// </summary>
    /// <param name="oldArray">
    /// The old array, as it came from the converter before the current conversion rule is applied.
    /// Never null.
    /// </param>
    /// <param name="convertingBack">
    /// Value indicating whether the object is being converted "back" or converted "forward".
    /// </param>
    /// <returns>
    /// The new element type.
    /// </returns>
    [NotNull]
    protected virtual Type NewArrayElementType([NotNull] [ItemCanBeNull] Array oldArray, bool convertingBack)
    {
        // GetElementType returns null only for non-array types, so the object fallback covers that
        // case. For an int array it gives int.
        return oldArray.GetType().GetElementType() ?? typeof(object);
    }

    #endregion

    #region Overridden Methods

    #region TransformBackDataSetMessageEventArgsExceptArguments

    /// <summary>
    /// Transforms back an object.
    /// </summary>
    /// <param name="dataSetMessageEventArgs">
    /// The object to transform.
    /// </param>
    /// <returns>
    /// The transformed object.
    /// </returns>
    protected override EasyUADataSetMessageEventArgs TransformBackDataSetMessageEventArgsExceptArguments(EasyUADataSetMessageEventArgs dataSetMessageEventArgs)
    {
        // Check for early exit
        if (!(dataSetMessageEventArgs.Succeeded))
        {
            // There is no data set data to convert...
            return dataSetMessageEventArgs;
        }

        var dataSetData = dataSetMessageEventArgs.DataSetData;
        if (dataSetData is null)
        {
            // Data set data are not available
            return dataSetMessageEventArgs;
        }

        var conversionContext = CreateConversionContext(dataSetData);
        // With no context there is nothing to convert with, so the original arguments are returned
        // as they are.
        if (conversionContext is null)
        {
            return dataSetMessageEventArgs;
        }

        var fieldDataDictionary = dataSetData.FieldDataDictionary;
        var fieldDataDictionaryById = dataSetData.FieldDataDictionaryById;

        var resultFieldDataDictionary = new UAStringDataSetFieldDataDictionary();
        UAGuidDataSetFieldDataDictionary? resultFieldDataDictionaryById = null;

        // Non-null after the loops means a field failed. The key and data of that first failing
        // field are kept for the error message.
        OperationResult? operationResult = null;
        object? errorDataSetFieldKey = null;
        UADataSetFieldData? errorDataSetFieldData = null;

        if (fieldDataDictionaryById is null)
        {
            // Only the string-keyed dictionary is present

            // 1. Create list of UAConvertInfo out of UADataSetFieldData
            var convertInfoList = fieldDataDictionary.Values
                .Where(data => data != null)
                .Select(data => new UAConvertInfo<UADataSetFieldData>(data)).ToList();

            // 2. call virtual ConvertDataSetFieldData
            var convertValueInfoResultArray = ConvertDataSetFieldData(conversionContext, convertInfoList);

            // Results line up with the non-null values of the dictionary in enumeration order, so
            // this index advances only for non-null entries, in step with the filter used to build
            // the input list.
            int convertValueInfoResultIndex = 0;
            foreach (var kvp in fieldDataDictionary)
            {
                if (kvp.Value is null)
                    continue;

                var dataSetFieldKey = kvp.Key;
                // Results and keys are assumed to share order, as described for the index above.
                var convertedInfoResult = convertValueInfoResultArray[convertValueInfoResultIndex];
                if (convertedInfoResult.Succeeded)
                {
                    resultFieldDataDictionary[dataSetFieldKey] = convertedInfoResult.Value;
                }
                else
                {
                    // Capture the first error
                    operationResult = convertedInfoResult;
                    // Only the first failure is recorded; the break stops processing of later
                    // fields.
                    errorDataSetFieldKey = dataSetFieldKey;
                    errorDataSetFieldData = kvp.Value;
                    break;
                }

                // Reached only on success; a failure breaks out first, so the index never runs
                // past the result array.
                convertValueInfoResultIndex++;
            } // loop
        }
        else
        {
            // Both Id-based and string-keyed dictionaries are present

            // 1. Create list of UAConvertInfo out of distinct, unique UADataSetFieldData
            // gather up all UADataSetFieldData values from dictionaries
            // combine the data in both dictionaries, eliminate/filter null entries as well as duplicates
            var uniqueDataSetFieldDataValues = new HashSet<UADataSetFieldData>();
            // The HashSet removes duplicates, so a field data object present under both a string
            // key and a Guid key is converted once. Its equality comparison decides what counts as
            // a duplicate.
            uniqueDataSetFieldDataValues.AddRange(fieldDataDictionary.Values.Where(data => data != null));
            uniqueDataSetFieldDataValues.AddRange(fieldDataDictionaryById.Values.Where(data => data != null));

            // Convert the unique FieldDataDictionary/FieldDataDictionaryById values in a single call
            List<UAConvertInfo<UADataSetFieldData>> convertInfoList = uniqueDataSetFieldDataValues
                .Select(data => new UAConvertInfo<UADataSetFieldData>(data)).ToList();

            // 3. kick off the conversion here
            ValueResult<UADataSetFieldData>[] convertValueInfoResultArray = ConvertDataSetFieldData(conversionContext, convertInfoList);

            // 4. create mapping back to unique dataSetFieldDataValues to result items
            Dictionary<UADataSetFieldData, ValueResult<UADataSetFieldData>> dataSetFieldDataValueToResultDictionary = uniqueDataSetFieldDataValues
                .Zip(convertValueInfoResultArray, (data, result) => (data, result))
                .ToDictionary(tuple => tuple.data, tuple => tuple.result);

            // 5. Fill out the string-keyed dictionary for return, stop at the first error
            foreach (var kvp in fieldDataDictionary)
            {
                var dataSetFieldKey = kvp.Key;
                var dataSetFieldData = kvp.Value;
                if (dataSetFieldData != null)
                {
                    // The lookup cannot miss: every non-null value of either dictionary was added
                    // to the set that keys this mapping, so a field shared by both dictionaries
                    // reuses one conversion result.
                    ValueResult<UADataSetFieldData> result = dataSetFieldDataValueToResultDictionary[dataSetFieldData];
                    if (result.Succeeded)
                    {
                        resultFieldDataDictionary[dataSetFieldKey] = result.Value;
                    }
                    else
                    {
                        // Capture the first error
                        operationResult = result;
                        errorDataSetFieldKey = dataSetFieldKey;
                        errorDataSetFieldData = kvp.Value;
                        break;
                    }
                }
            } // string-keyed loop

            // Runs only when every string-keyed field converted; after the first failure the
            // Id-keyed dictionary is neither walked nor produced, so it stays null in the error
            // result.
            if (operationResult is null && fieldDataDictionaryById is not null)
            {
                resultFieldDataDictionaryById = new UAGuidDataSetFieldDataDictionary();
                foreach (var kvp in fieldDataDictionaryById)
                {
                    Guid dataSetFieldKey = kvp.Key;
                    var dataSetFieldData = kvp.Value;
                    if (dataSetFieldData != null)
                    {
                        var result = dataSetFieldDataValueToResultDictionary[dataSetFieldData];
                        if (result.Succeeded)
                        {
                            resultFieldDataDictionaryById[dataSetFieldKey] = result.Value;
                        }
                        else
                        {
                            // Capture the first error
                            operationResult = result;
                            // The key is a Guid here, so the error message shows the Guid rather
                            // than a field name.
                            errorDataSetFieldKey = dataSetFieldKey;
                            errorDataSetFieldData = kvp.Value;
                            break;
                        }
                    }
                } // IdDictionary loop
            }
        }

        // Create a "copy" of the EasyUADataSetMessageEventArgs object
        var resultEasyUADataSetMessageEventArgs = (EasyUADataSetMessageEventArgs)dataSetMessageEventArgs.MemberwiseClone();

        #region errors
        if (operationResult is not null)
        {
            // Return an error to the client
            Exception? exception = new CustomException(
                $"Dataset field '{errorDataSetFieldKey}' data conversion failed (value type name '{errorDataSetFieldData.ValueTypeName}').",
                operationResult.Exception).SetErrorId("BriviNex.{9B4BADED}");
            // The error is put on the clone; the original arguments object keeps its own exception
            // and diagnostics.
            resultEasyUADataSetMessageEventArgs.Exception = exception;
            resultEasyUADataSetMessageEventArgs.Diagnostics = operationResult.Diagnostics;

            // Fix the data set header
            resultEasyUADataSetMessageEventArgs.DataSetHeader = new UADataSetHeader(resultEasyUADataSetMessageEventArgs.DataSetData);

            // On error the field dictionaries are not replaced, so the clone still refers to the
            // same DataSetData with its unconverted fields.
            return resultEasyUADataSetMessageEventArgs;
        }
        #endregion

        // Prepare the final updates to resultFieldDataDictionary
        resultEasyUADataSetMessageEventArgs.DataSetData.FieldDataDictionary = resultFieldDataDictionary;
        // Null when the input had no Id-keyed dictionary, which keeps that state in the result.
        // MemberwiseClone is shallow, so DataSetData is the same instance as in the input
        // arguments, and these assignments also change what the input refers to.
        resultEasyUADataSetMessageEventArgs.DataSetData.FieldDataDictionaryById = resultFieldDataDictionaryById;

        return resultEasyUADataSetMessageEventArgs;
    }

    #endregion

    #endregion
}
}
