using System.Linq;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.EasyOpc.UA.Internal;
using BriviNex.EasyOpc.UA.OperationModel;
using BriviNex.EasyOpc.UA.Utilities;
using BriviNex.EasyOpc.UA.Utilities.Internal;

// ReSharper disable AssignNullToNotNullAttribute

namespace BriviNex.EasyOpc.UA.Implementation;

/// <summary>
/// A <see cref="IEasyUAClient"/> that delegates its client operations to another <see cref="EasyUAClient"/> instance,
/// but converts values and event arguments.
/// </summary>
[Designable(false)]
internal abstract class DataConvertingEasyUAClient : DelegatingEasyUAClient
{
    /// <summary>
    /// Initializes a new instance of the <see cref="DataConvertingEasyUAClient"/> class.
    /// </summary>
    /// <param name="innerClient">
    /// The inner IEasyUAClient object to delegate inner client's operations to.
    /// </param>
    protected DataConvertingEasyUAClient([JetBrains.Annotations.NotNull] IEasyUAClient innerClient)
        : base(innerClient.PassThroughNonNull(nameof(innerClient)))
    {
    }


    [ItemNotNull, JetBrains.Annotations.NotNull]
    private static UAAttributeDataResult[] ConvertAttributeDataUsing(
        [ItemNotNull, JetBrains.Annotations.NotNull] IReadOnlyList<UAConvertInfo<UAAttributeData>> convertInfoList,
        [JetBrains.Annotations.NotNull] Func<IReadOnlyList<UAConvertValueInfo>, IReadOnlyList<ValueResult>> convertValuesFunction)
    {
        // Items without a value are wrapped as they are and never reach convertValuesFunction.
        // Only items with a value are batched into one call. IfThenElse is expected to merge both
        // branches back into input order, and the Zip pairs each result with its input only if
        // convertValuesFunction returns exactly one result per item, in order.
        return
            convertInfoList.IfThenElse(
                convertInfo => !convertInfo.DataValue.HasValue,
                list => list.Select(convertInfo =>
                    new UAAttributeDataResult(convertInfo.DataValue)),
                list =>
                    list.Zip(
                        convertValuesFunction(list.ToList().Select(convertInfo => new UAConvertValueInfo(convertInfo.EndpointDescriptor, convertInfo.NodeDescriptor, convertInfo.AttributeId, convertInfo.DataValue.Value)).ToList()),
                        (arguments, result) => CreateAttributeDataResult(arguments.DataValue, result)));
    }


    [JetBrains.Annotations.NotNull]
    private static UAAttributeDataResult CreateAttributeDataResult(
        [JetBrains.Annotations.NotNull] UAAttributeData attributeData,
        [JetBrains.Annotations.NotNull] ValueResult valueResult)
    {
        if (!valueResult.Succeeded)
        {
            // A failed conversion keeps the converter's State and Exception. The attribute data is
            // dropped from the result.
            return new UAAttributeDataResult(valueResult.State, valueResult.Exception);
        }

        var value = valueResult.Value;
        UAAttributeData resultAttributeData;
        // A reference check is enough here: if the converter returned the very same object, the
        // original attribute data is reused and no copy is made. Any other returned object, even
        // an equal value, produces a copy with only Value replaced.
        if (!ReferenceEquals(value, attributeData.Value))
        {
            resultAttributeData = new UAAttributeData(attributeData) { Value = value };
        }
        else
        {
            resultAttributeData = attributeData;
        }

        return new UAAttributeDataResult(resultAttributeData);
    }


    public override ValueArrayResult[] CallMultipleMethods(UACallArguments[] callArgumentsArray)
    {
        // Contract
        Always.RequiresAllNotNull(callArgumentsArray, nameof(callArgumentsArray));

        var length = callArgumentsArray.Length;

        // Convert "back" the input values.
        // Because each callArguments can have a different number of input arguments, we must flatten them into one array of convert infos,
        var convertInfos =
            callArgumentsArray.AsParallel().AsOrdered()
                .Select(arguments => arguments.InputArguments.Select(value =>
                    new UAConvertValueInfo(arguments.EndpointDescriptor, UANodeDescriptor.Null, UAAttributeId.Invalid, value))).SelectMany(infos => infos).ToList();
        var convertedBackInputValues = ConvertBackValues(convertInfos);

        // Process the results and construct array of arguments for the base method call.
        var results = new ValueArrayResult[length];
        var baseCallArgumentsList = new List<UACallArguments>();
        var resultIndexList = new List<int>();
        // The index starts at -1 because it is incremented before each use. It advances for every
        // input argument, including arguments of calls that end up failing, so it stays aligned
        // with convertInfos.
        var i = -1; // We will process the converted values flatly; this is the index for it
        for (var argumentsIndex = 0; argumentsIndex < length; argumentsIndex++)
        {
            var callArguments = callArgumentsArray[argumentsIndex];
            List<Exception> exceptionList = null;

            var argumentsCount = callArguments.InputArguments.Length;
            var baseCallArguments = new object[argumentsCount]; // Not set on failure

            for (var argumentIndex = 0; argumentIndex < argumentsCount; argumentIndex++)
            {
                // Get the result from the results for all values, increasing index also.
                i++;
                var resultValue = convertedBackInputValues[i];

                if (!resultValue.Succeeded)
                {
                    // If there are any errors, just store them and leave the rest of processing for later.
                    exceptionList ??= new List<Exception>();
                    exceptionList.Add(resultValue.Exception);
                }
                else
                    baseCallArguments[argumentIndex] = resultValue.Value;
            }

            // A call is dropped from the inner batch if any of its inputs failed conversion. All
            // failures for that call are reported together: SingleOrAggregate wraps more than one
            // exception into a single one.
            if (exceptionList is not null)
            {
                // In case of an exception, put an error to results, and do not add the item to the list for the internal call
                results[argumentsIndex] = new ValueArrayResult(callArguments.State, exceptionList.SingleOrAggregate());
            }
            else
            {
                // Add new item to the list for the internal call
                baseCallArgumentsList.Add(new UACallArguments(callArguments) {InputArguments = baseCallArguments});
                // resultIndexList maps each position in the inner batch back to its position in
                // callArgumentsArray. Base results come back in batch order, which skips failed
                // calls.
                resultIndexList.Add(argumentsIndex);
            }
        }

        // Call the base method
        var baseCallArgumentsArray = baseCallArgumentsList.ToArray();
        var baseValueArrayResults = base.CallMultipleMethods(baseCallArgumentsArray);

        // Now convert back the *output* parameters when the call succeeded.
        var convertValueInfoList = new List<UAConvertValueInfo>();
        var baseLength = baseCallArgumentsArray.Length;
        for (var baseArgumentsIndex = 0; baseArgumentsIndex < baseLength; baseArgumentsIndex++)
        {
            var baseValueArrayResult = baseValueArrayResults[baseArgumentsIndex];
            if (!baseValueArrayResult.Succeeded)
            {
                var argumentsIndex = resultIndexList[baseArgumentsIndex];
                results[argumentsIndex] = baseValueArrayResult;
            }
            else
            {
                var outputValues = baseValueArrayResult.ValueArray;
                // Only successful calls contribute output values. The second pass below must skip
                // exactly the same calls so that the flat index stays in step with
                // convertedValues.
                convertValueInfoList.AddRange(outputValues.Select(value => new UAConvertValueInfo(baseCallArgumentsArray[baseArgumentsIndex].EndpointDescriptor, UANodeDescriptor.Null, UAAttributeId.Invalid, value)));
            }
        }
        var convertedValues = ConvertValues(convertValueInfoList);

        // Process the converted output values.
        i = -1; // We will process the converted values flatly; this is the index for it
        for (var baseArgumentsIndex = 0; baseArgumentsIndex < baseLength; baseArgumentsIndex++)
        {
            var baseValueArrayResult = baseValueArrayResults[baseArgumentsIndex];
            if (!baseValueArrayResult.Succeeded)
                continue;

            var outputValueCount = baseValueArrayResult.ValueArray.Length;
            List<Exception> exceptionList = null;

            var outputValues = new object[outputValueCount];

            for (var graphIndex = 0; graphIndex < outputValueCount; graphIndex++)
            {
                // Get the result from the results for all values, increasing index also.
                i++;
                var resultValue = convertedValues[i];

                if (!resultValue.Succeeded)
                {
                    exceptionList ??= new List<Exception>();
                    exceptionList.Add(resultValue.Exception);
                }
                else
                    outputValues[graphIndex] = resultValue.Value;
            }

            var argumentsIndex = resultIndexList[baseArgumentsIndex];
            results[argumentsIndex] = exceptionList is not null
                ? new ValueArrayResult(baseValueArrayResult.State, exceptionList.SingleOrAggregate())
                : new ValueArrayResult(baseValueArrayResult.State, outputValues);
        }

        // Set the State of all results
        for (var argumentsIndex = 0; argumentsIndex < length; argumentsIndex++)
        {
            var resultArguments = callArgumentsArray[argumentsIndex];
            results[argumentsIndex].State = resultArguments.State;
        }

        // Done
        return results;
    }


    public override UAAttributeDataResult[] ReadMultiple(UAReadArguments[] readArgumentsArray)
    {
        // Contract
        Always.RequiresAllNotNull(readArgumentsArray, nameof(readArgumentsArray));

        var length = readArgumentsArray.Length;

        // Call underlying read
        var baseResults = base.ReadMultiple(readArgumentsArray);

        // Process the results
        var results = new UAAttributeDataResult[length];
        var convertInfoList = new List<UAConvertInfo<UAAttributeData>>();
        var resultIndexList = new List<int>();
        for (var i = 0; i < length; i++)
        {
            var arguments = readArgumentsArray[i];
            var dataResult = baseResults[i];

            // A failed read result is passed through unchanged. Only succeeded reads are queued
            // for conversion, and resultIndexList records where each converted result belongs.
            if (!dataResult.Succeeded)
            {
                results[i] = dataResult;
            }
            else
            {
                convertInfoList.Add(new UAConvertInfo<UAAttributeData>(arguments.EndpointDescriptor, arguments.NodeDescriptor, arguments.AttributeId, dataResult.AttributeData));
                resultIndexList.Add(i);
            }
        }

        var count = convertInfoList.Count;
        // When every read failed, the inner results are returned as they are. This skips the final
        // State reassignment below and relies on the inner client having already set State.
        if (count == 0)
        {
            return baseResults;
        }

        // Convert the un-converted values
        var convertedResults = ConvertAttributeData(convertInfoList);

        // Update the corresponding results
        var resultIndexArray = resultIndexList.ToArray();
        for (var i = 0; i < count; i++)
        {
            var result = convertedResults[i];
            var index = resultIndexArray[i];
            results[index] = result;
        }

        for (var i = 0; i < length; i++)
        {
            results[i].State = readArgumentsArray[i].State;
        }

        // Done
        return results;
    }


    public override UAWriteResult[] WriteMultiple(UAWriteArguments[] writeArgumentsArray)
    {
        // Contract
        Always.RequiresAllNotNull(writeArgumentsArray, nameof(writeArgumentsArray));

        var length = writeArgumentsArray.Length;

        // Convert "back" the input values
        var convertInfoList = writeArgumentsArray.Select(arguments => new UAConvertInfo<UAAttributeData>(arguments.EndpointDescriptor, arguments.NodeDescriptor, arguments.AttributeId, arguments.AttributeData)).ToList();
        var convertedBackResults = ConvertBackAttributeData(convertInfoList);

        // Process the results
        var results = new UAWriteResult[length];
        var baseWriteArgumentsList = new List<UAWriteArguments>();
        var resultIndexList = new List<int>();
        for (var i = 0; i < length; i++)
        {
            var arguments = writeArgumentsArray[i];
            var resultDataResult = convertedBackResults[i];

            // An item whose back-conversion failed is never written. Its error result is reported
            // in the item's own position.
            if (!resultDataResult.Succeeded)
            {
                results[i] = new UAWriteResult(arguments.State, resultDataResult.Exception);
            }
            else
            {
                // Set the arguments
                var attributeData = resultDataResult.AttributeData;
                baseWriteArgumentsList.Add(new UAWriteArguments(arguments) {AttributeData = attributeData});
                resultIndexList.Add(i);
            }
        }

        // Call internal write
        var baseCount = baseWriteArgumentsList.Count;
        // The inner write gets only the successfully converted items. Its results are mapped back
        // to their original positions through resultIndexArray.
        var baseResults = base.WriteMultiple(baseWriteArgumentsList.ToArray());

        // Update the results
        var resultIndexArray = resultIndexList.ToArray();
        for (var i = 0; i < baseCount; i++)
        {
            results[resultIndexArray[i]] = baseResults[i];
        }

        // Set the State of all results
        for (var i = 0; i < length; i++)
        {
            results[i].State = writeArgumentsArray[i].State;
        }

        // Done
        return results;
    }


    /// <summary>
    /// Gets a Boolean value indicating whether the <see cref="EasyUADataChangeNotificationEventArgs"/>
    /// other than the <see cref="EasyUADataChangeNotificationEventArgs.Arguments"/> property returned by
    /// the <see cref="TransformBackDataChangeNotificationEventArgsExceptArguments"/> method need to be transformed.
    /// </summary>
    protected override bool DoesTransformBackDataChangeNotificationEventArgsExceptArguments => true;


    /// <summary>
    /// Gets a Boolean value indicating whether the <see cref="EasyUAEventNotificationEventArgs"/>
    /// other than the <see cref="EasyUAEventNotificationEventArgs.Arguments"/> property returned by
    /// the <see cref="TransformBackEventNotificationEventArgsExceptArguments"/> method need to be transformed.
    /// </summary>
    protected override bool DoesTransformBackEventNotificationEventArgsExceptArguments => true;


    /// <summary>
    /// When overridden, returns a Boolean value indicating whether all elements in a given <see cref="Array"/>
    /// need conversion.
    /// </summary>
    /// <param name="array">
    /// The array object.
    /// </param>
    /// <param name="convertingBack">
    /// <c>true</c> if converting &quot;back&quot;, that is, to UA format from application format;
    /// <c>false</c> if converting to application format.
    /// </param>
    /// <returns>
    /// <b>true</b> if conversion needed, <b>false</b> if not.
    /// </returns>
    protected virtual bool ArrayNeedsElementConversion([ItemCanBeNull, JetBrains.Annotations.NotNull] Array array, bool convertingBack)
    {
        // By default every array is treated as needing per-element conversion. Derived classes can
        // return false to skip the element pass for an array.
        return true;
    }


    /// <summary>
    /// Converts several attribute data to the application format.
    /// </summary>
    /// <param name="convertInfoList">
    /// List of <see cref="UAConvertInfo"/> objects identifying the information:
    /// combinations of endpoint, node, and attribute, and also the data to be converted.
    /// </param>
    /// <returns>
    /// Array of <see cref="UAAttributeDataResult"/> structures corresponding to <paramref name="convertInfoList"/>.
    /// </returns>
    [ItemNotNull, JetBrains.Annotations.NotNull]
    protected virtual UAAttributeDataResult[] ConvertAttributeData(
        [ItemNotNull, JetBrains.Annotations.NotNull] IReadOnlyList<UAConvertInfo<UAAttributeData>> convertInfoList)
    {
        return ConvertAttributeDataUsing(convertInfoList, ConvertValues);
    }


    /// <summary>
    /// Converts several attribute data &quot;back&quot;, that is, to UA format from application format.
    /// </summary>
    /// <param name="convertInfoList">
    /// List of <see cref="UAConvertInfo"/> objects identifying the information:
    /// combinations of endpoint, node, and attribute, and also the data to be converted.
    /// </param>
    /// <returns>
    /// Array of <see cref="UAAttributeDataResult"/> structures corresponding to <paramref name="convertInfoList"/>.
    /// </returns>
    [ItemNotNull, JetBrains.Annotations.NotNull]
    protected virtual UAAttributeDataResult[] ConvertBackAttributeData(
        [ItemNotNull, JetBrains.Annotations.NotNull] IReadOnlyList<UAConvertInfo<UAAttributeData>> convertInfoList)
    {
        return ConvertAttributeDataUsing(convertInfoList, ConvertBackValues);
    }


    /// <summary>
    /// Converts (&quot;back&quot;) values read, or to be written, at elementary level
    /// (i.e., when array converted or elementary value converted/converted back).
    /// </summary>
    /// <param name="convertValueArgumentsList">
    /// The list of arguments.
    /// </param>
    /// <returns>
    /// Returns an array of converted-back values.
    /// </returns>
    [ItemNotNull, JetBrains.Annotations.NotNull]
    protected virtual ValueResult[] ConvertBackValueElements(
        [ItemNotNull, JetBrains.Annotations.NotNull] IReadOnlyList<UAConvertValueInfo> convertValueArgumentsList)
    {
        // The default back-conversion is the identity: each value comes back as a success,
        // unchanged.
        return convertValueArgumentsList.Select(arguments => ValueResult.Success(arguments.Value)).ToArray();
    }


    /// <summary>
    /// Converts (&quot;back&quot;) values read, or to be written.
    /// </summary>
    /// <param name="convertValueArgumentsList">
    /// The list of arguments.
    /// </param>
    /// <returns>
    /// Returns an array of converted-back values.
    /// </returns>
    [ItemNotNull, JetBrains.Annotations.NotNull]
    protected virtual ValueResult[] ConvertBackValues(
        [ItemNotNull, JetBrains.Annotations.NotNull] IReadOnlyList<UAConvertValueInfo> convertValueArgumentsList)
    {
        return ConvertValuesUsing(convertValueArgumentsList, ConvertBackValueElements, true);
    }


    /// <summary>
    /// Converts values read, or to be written, at elementary level
    /// (i.e., when array converted or elementary value converted/converted back).
    /// </summary>
    /// <param name="convertValueArgumentsList">
    /// The list of arguments.
    /// </param>
    /// <returns>
    /// Returns an array of converted values.
    /// </returns>
    [ItemNotNull, JetBrains.Annotations.NotNull]
    protected virtual ValueResult[] ConvertValueElements(
        [ItemNotNull, JetBrains.Annotations.NotNull] IReadOnlyList<UAConvertValueInfo> convertValueArgumentsList)
    {
        // The default conversion is the identity: each value comes back as a success, unchanged,
        // one result per input in the same order.
        return convertValueArgumentsList.Select(arguments => ValueResult.Success(arguments.Value)).ToArray();
    }


    /// <summary>
    /// Converts values read, or to be written.
    /// </summary>
    /// <param name="convertValueArgumentsList">
    /// The list of arguments.
    /// </param>
    /// <returns>
    /// Returns an array of converted values.
    /// </returns>
    [ItemNotNull, JetBrains.Annotations.NotNull]
    protected virtual ValueResult[] ConvertValues(
        [ItemNotNull, JetBrains.Annotations.NotNull] IReadOnlyList<UAConvertValueInfo> convertValueArgumentsList)
    {
        return ConvertValuesUsing(convertValueArgumentsList, ConvertValueElements, false);
    }


    /// <summary>
    /// Converts (&quot;back&quot;) values read, or to be written.
    /// </summary>
    /// <param name="convertValueArgumentsList">
    /// The list of arguments.
    /// </param>
    /// <param name="convertElementsFunction">
    /// The actual conversion function.
    /// </param>
    /// <param name="convertingBack">
    /// <c>true</c> if converting &quot;back&quot;, that is, to UA format from application format;
    /// <c>false</c> if converting to application format.
    /// </param>
    /// <returns>
    /// Returns an array of converted values.
    /// </returns>
    [ItemNotNull, JetBrains.Annotations.NotNull]
    protected ValueResult[] ConvertValuesUsing(
        [ItemNotNull, JetBrains.Annotations.NotNull] IReadOnlyList<UAConvertValueInfo> convertValueArgumentsList,
        [JetBrains.Annotations.NotNull] Func<IReadOnlyList<UAConvertValueInfo>, IReadOnlyList<ValueResult>> convertElementsFunction,
        bool convertingBack)
    {
        // Array handling is delegated to a shared utility, passing in this instance's array hooks.
        // The convertingBack flag is forwarded to those hooks.
        return UAInternalUtilities.ConvertValuesUsing(convertValueArgumentsList,
            convertElementsFunction,
            ArrayNeedsElementConversion, NewArrayElementType, convertingBack);
    }


    /// <summary>
    /// When overridden, creates a new array element type for a given array of objects, as needed for the conversion.
    /// </summary>
    /// <param name="oldArray">The array.</param>
    /// <param name="convertingBack">True to convert back.</param>
    /// <returns>A new array element type.</returns>
    [JetBrains.Annotations.NotNull]
    protected virtual Type NewArrayElementType([ItemCanBeNull, JetBrains.Annotations.NotNull] Array oldArray, bool convertingBack)
    {
        // This keeps the original element type. GetElementType returns null only for non-array
        // types, in which case object is used instead.
        return oldArray.GetType().GetElementType() ?? typeof(object);
    }


    /// <summary>
    /// Converts a <see cref="EasyUADataChangeNotificationEventArgs"/> to the resulting event arguments
    /// in the application format, except for its <see cref="EasyUAMonitoredItemArguments"/> property.
    /// </summary>
    /// <param name="dataChangeNotificationEventArgs">
    /// The event arguments to convert.
    /// </param>
    /// <returns>
    /// The converted event arguments; they must share the same <see cref="EasyUAMonitoredItemArguments"/> property.
    /// </returns>
    protected override EasyUADataChangeNotificationEventArgs TransformBackDataChangeNotificationEventArgsExceptArguments(
        EasyUADataChangeNotificationEventArgs dataChangeNotificationEventArgs)
    {
        // Check whether succeeded at all. 
        if (!dataChangeNotificationEventArgs.Succeeded)
        {
            // Failed notifications carry no data to convert and are passed through unchanged.
            return dataChangeNotificationEventArgs;
        }

        // We have the value; convert it back.
        var sourceAttributeData = dataChangeNotificationEventArgs.AttributeData;
        var arguments = dataChangeNotificationEventArgs.Arguments;

        var convertedAttributeDataResult = ConvertAttributeData(
            new[] {new UAConvertInfo<UAAttributeData>(arguments.EndpointDescriptor, arguments.NodeDescriptor, arguments.AttributeId, sourceAttributeData)})[0];
        // If conversion fails, the notification is rebuilt to carry the exception. It still shares
        // the same Arguments instance, as this method's contract requires.
        if (!convertedAttributeDataResult.Succeeded)
        {
            return new EasyUADataChangeNotificationEventArgs(arguments) {
                Exception = convertedAttributeDataResult.Exception
            };
        }
        else
        {
            return new EasyUADataChangeNotificationEventArgs(arguments) {
                AttributeData = convertedAttributeDataResult.AttributeData
            };
        }
    }


    /// <summary>
    /// Converts a <see cref="EasyUAEventNotificationEventArgs"/> to the resulting event arguments
    /// in the application format, except for its <see cref="EasyUAEventNotificationEventArgs.Arguments"/> property.
    /// </summary>
    /// <param name="eventNotificationEventArgs">
    /// The event arguments to convert.
    /// </param>
    /// <returns>
    /// The converted event arguments; they must share the same <see cref="EasyUAEventNotificationEventArgs.Arguments"/> property.
    /// </returns>
    protected override EasyUAEventNotificationEventArgs TransformBackEventNotificationEventArgsExceptArguments(
        EasyUAEventNotificationEventArgs eventNotificationEventArgs)
    {
        // Check whether succeeded at all. 
        if (!eventNotificationEventArgs.Succeeded)
        {
            return eventNotificationEventArgs;
        }

        // We have the value; convert it back.
        var sourceEventData = eventNotificationEventArgs.EventData;
        // With no event data there is nothing to convert, so the original args are passed through
        // as they are.
        if (sourceEventData is null)
        {
            return eventNotificationEventArgs;
        }
        var convertedEventData = new UAFieldResultDictionary();
        var convertInfoList = new List<UAConvertValueInfo>();
        // We cannot set an entry in dictionary while enumerating it: it might change the ordering of dictionary,
        // invalidating the current enumeration.
        var sourceFieldList = sourceEventData.FieldResults;
        var sourceCount = sourceFieldList.Count;
        var convertedFieldList = new KeyValuePair<UAAttributeField, object>[sourceCount];
        var sourceIndex = 0;
        // Failed fields go straight into the output dictionary, while succeeded fields are only
        // queued here and added after conversion. So the output order can differ from the source
        // order: all failed fields come first, then the converted ones in their original relative
        // order.
        foreach (var kvp in sourceFieldList)
        {
            var field = kvp.Key;
            var valueResult = kvp.Value;
            if (!valueResult.Succeeded)
            {
                convertedEventData.AddNew(field, valueResult);
            }
            else
            {
                convertInfoList.Add(new UAConvertValueInfo(eventNotificationEventArgs.Arguments.EndpointDescriptor, UANodeDescriptor.Null, field.Operand.AttributeId, valueResult.Value));
                // This slot holds the field and its original State. The State is put back onto the
                // converted ValueResult later, so per-field caller state survives the conversion.
                // sourceIndex counts only succeeded fields, so this array is filled densely from
                // index 0.
                convertedFieldList[sourceIndex] = new KeyValuePair<UAAttributeField, object>(field, valueResult.State);
                sourceIndex++;
            }
        }

        // If no more, convert none.
        if (convertInfoList.Count == 0)
        {
            return eventNotificationEventArgs;
        }
        // These are element-level conversions with no array handling, unlike ConvertValues. Each
        // result lines up with the same index in convertInfoList and in convertedFieldList.
        var valueResultList = ConvertValueElements(convertInfoList);
        sourceIndex = 0;
        // The loop is bounded by convertInfoList.Count, not sourceCount. Any trailing slots of
        // convertedFieldList left by failed fields are never read. For example, with 5 fields of
        // which 2 failed, only slots 0 to 2 are used.
        while (sourceIndex < convertInfoList.Count)
        {
            var valueResult = valueResultList[sourceIndex];
            var convertedFieldListEntry = convertedFieldList[sourceIndex];
            var field = convertedFieldListEntry.Key;
            convertedEventData.AddNew(field, new ValueResult(valueResult) { State = convertedFieldListEntry.Value });
            sourceIndex++;
        }

        // Done
        return new EasyUAEventNotificationEventArgs(eventNotificationEventArgs) {
            EventData = {
                FieldResults = convertedEventData
            }
        };
    }
}
