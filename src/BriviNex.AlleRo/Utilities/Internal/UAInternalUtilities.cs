/*
 * Static helpers for OPC UA client operations that convert server-returned values and operation
 * results to requested types and report null or unconvertible values as UAResultException
 * instances. TryConvertValueTo is the single conversion point that the throwing, result-returning
 * and non-null variants all build on. CreateNullResultException supplies the null-result error,
 * calling the operation-arguments delegate only when it builds that error. ConvertValuesUsing
 * batch-converts values, splitting arrays into per-element conversions through a caller-supplied
 * function and reassembling them. The remaining members classify exceptions by status code, detect
 * complex data, and map standard node ids, browse names, protocol, encoding and URI strings to the
 * public static members of their providing types, using named-value tables that are created from
 * factory methods and read through properties.
 */
namespace BriviNex.EasyOpc.UA.Utilities.Internal;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BaseLib.Collections.Generic.Internal.Extensions;
using BaseLib.Diagnostics;
using BaseLib.Extensions.Internal;
using BaseLib.Identification;
using BaseLib.Internal;
using BaseLib.Utilities.Internal;
using EasyOpc.UA.ComplexData;
using EasyOpc.UA.OperationModel;

using Annotations = BaseLib.Annotations;
using OperationModel = BaseLib.OperationModel;

[ComVisible(false)]
public static class UAInternalUtilities
{
    /// <summary>
    /// Holds CreateStandardDataEncodingNamedValues as its factory; the named values are read
    /// through StandardDataEncodingNamedValues.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    [NotNull]
    internal static readonly Initialize<INamedValues>
        InitializeStandardDataEncodingNameNamedValues = new(CreateStandardDataEncodingNamedValues);

    /// <summary>
    /// Its factory reads StandardNodeIdNamedValuesDictionary, which in turn depends on
    /// StandardNodeIdProvidingTypeDictionary, a field initialized later in textual order, so the
    /// factory must not run while the static fields are still being initialized.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    [NotNull]
    internal static readonly Initialize<INamedValues>
        InitializeStandardNodeIdNamedValues = new(CreateStandardNodeIdNamedValues);

    /// <summary>
    /// Its factory enumerates StandardNodeIdProvidingTypeDictionary, which is declared below this
    /// field; C# runs static initializers in textual order, so the factory must only run after type
    /// initialization has finished.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    [NotNull]
    internal static readonly Initialize<Dictionary<string, PropertyOrFieldNamedValues>>
        InitializeStandardNodeIdNamedValuesDictionary = new(CreateStandardNodeIdNamedValuesDictionary);

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    [NotNull]
    internal static readonly Initialize<INamedValues>
        InitializeStandardProtocolNameNamedValues = new(CreateStandardProtocolNamedValues);

    /// <summary>
    /// Typed as PropertyOrFieldNamedValues rather than INamedValues because
    /// FindStandardQualifiedNameMemberInfo needs its ProvidingType.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    [NotNull]
    internal static readonly Initialize<PropertyOrFieldNamedValues>
        InitializeStandardQualifiedNameNamedValues = new(CreateStandardQualifiedNameNamedValues);

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    [NotNull]
    internal static readonly Initialize<INamedValues>
        InitializeStandardSecurityPolicyUriStringNamedValues = new(CreateStandardSecurityPolicyUriStringValues);

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    [NotNull]
    internal static readonly Initialize<INamedValues>
        InitializeStandardTransportProfileUriStringNamedValues =
            new(CreateStandardTransportProfileUriStringValues);


    /// <summary>
    /// Maps a category key to the type whose public static fields or properties hold the standard
    /// node ids of that category; CreateStandardNodeIdNamedValuesDictionary builds one named-value
    /// table per entry, keyed the same way.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    [Annotations.ElementsNotNull]
    [NotNull]
    internal static readonly Dictionary<string, Type>
        StandardNodeIdProvidingTypeDictionary = new()
        {
            ["DataTypes"] = typeof(AddressSpace.Standard.UADataTypeIds),
            ["Gds.Methods"] = typeof(Gds.AddressSpace.UAGdsMethodIds),
            ["Gds.Objects"] = typeof(Gds.AddressSpace.UAGdsObjectIds),
            ["Methods"] = typeof(AddressSpace.Standard.UAMethodIds),
            ["Objects"] = typeof(AddressSpace.Standard.UAObjectIds),
            ["ObjectTypes"] = typeof(AddressSpace.Standard.UAObjectTypeIds),
            ["ReferenceTypes"] = typeof(AddressSpace.Standard.UAReferenceTypeIds),
            ["Variables"] = typeof(AddressSpace.Standard.UAVariableIds),
            ["VariableTypes"] = typeof(AddressSpace.Standard.UAVariableTypeIds),
        };

    /// <summary>
    /// URL schemes returned by GetStandardSchemes, which hands out this same array instance on
    /// every call.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    [ItemNotNull]
    [NotNull]
    internal static readonly string[] StandardSchemes =
    {
        "http",
        "https",
        "nosecurityhttp",
        "opc.http",
        "opc.https",
        "opc.tcp",
        "opc.wss",
        "net.pipe",
        "net.tcp",
    };

    /// <summary>
    /// Formats dimensions in brackets, leaving a zero dimension blank: [3, 0, 5] becomes "[3,,5]",
    /// and an empty array gives an empty string with no brackets.
    /// </summary>
    [NotNull]
    [Annotations.ThrowsNothing]
    internal static string ArrayDimensionsToString([NotNull] int[] arrayDimensions)
    {
        if (arrayDimensions.Length == 0)
            return string.Empty;
        return '[' + string.Join(",", arrayDimensions.Select(dim => dim != 0 ? dim.ToString() : string.Empty)) + ']';
    }

    /// <summary>
    /// Decides from the array's declared element type only, not from its elements, so an object[]
    /// counts as complex even if every element is a plain number.
    /// </summary>
    [Annotations.ThrowsNothing]
    public static bool ArrayContainsComplexData(
        [ItemCanBeNull]
        [NotNull]
        Array array,
        bool decoded)
    {
        Always.RequiresNotNull(array);
        Type elementType = array.GetType().GetElementType();
        // GetElementType yields null only when the runtime type has no element type; treated as
        // holding no complex data.
        if (elementType is null)
            return false;
        // Primitive element types and strings have a TypeCode other than Object and can never hold
        // complex data.
        if (TypeCodeUtilities.FromType(elementType) != TypeCode.Object)
            return false;
        // An object[] may hold anything, so it is reported as complex without inspecting its
        // elements.
        if (elementType == typeof(object))
            return true;
        return IsComplexDataObjectType(elementType, decoded);
    }

    /// <summary>
    /// Throws only for a null value; the arguments delegate is invoked only then, so callers pay
    /// nothing to describe the operation on the normal path.
    /// </summary>
    [Annotations.Throws(typeof(UAException))]
    public static void CheckNotNull(
        [CanBeNull]
        object value,
        [NotNull]
        string operationName,
        [NotNull]
        Func<OperationModel.OperationArguments> getOperationArgumentsFunction)
    {
        Always.RequiresNotNull(operationName);
        Always.RequiresNotNull(getOperationArgumentsFunction);

        if (value is null)
            throw UAException.Create(CreateNullResultException(operationName, getOperationArgumentsFunction));
    }

    /// <summary>
    /// Result-returning form of ConvertValueToNonNull: a null value and a failed conversion both
    /// become failed results instead of exceptions.
    /// </summary>
    [NotNull]
    [Annotations.ThrowsNothing]
    public static OperationModel.Generic.ValueResult<TValue> ConvertToNonNull<TValue>(
        [CanBeNull]
        object value,
        [NotNull]
        string operationName,
        [NotNull]
        Func<OperationModel.OperationArguments> getOperationArgumentsFunction
    )
    {
        Always.RequiresNotNull(operationName);
        Always.RequiresNotNull(getOperationArgumentsFunction);

        if (value is null)
            return OperationModel.ValueResult.Failure<TValue>(
                CreateNullResultException(operationName, getOperationArgumentsFunction));
        // When value's type already matches, TryChangeType is still called; the success result
        // casts whatever it produced to TValue.
        Exception? exception = TryConvertValueTo(value, typeof(TValue), out object? convertedValue);
        if (exception is not null)
            return OperationModel.ValueResult.Failure<TValue>(exception);
        return OperationModel.ValueResult.Success((TValue)convertedValue);
    }

    /// <summary>
    /// Returns the given instance unchanged when its value is null or already of exactly the
    /// requested type; a subclass instance still goes through conversion, while a null value passes
    /// through untouched, unlike in ConvertValueResultToNonNull.
    /// </summary>
    [NotNull]
    [Annotations.ThrowsNothing]
    public static OperationModel.ValueResult ConvertValueResultTo(
        [NotNull]
        OperationModel.ValueResult valueResult,
        [NotNull]
        Type type)
    {
        Always.RequiresNotNull(valueResult);
        Always.RequiresNotNull(type);

        object? value = valueResult.Value;
        if (value is null || value.GetType() == type)
            return valueResult;
        Exception? exception = TryConvertValueTo(value, type, out object? convertedValue);
        if (exception is not null)
            return OperationModel.ValueResult.Failure(exception);
        return OperationModel.ValueResult.Success(convertedValue);
    }

    /// <summary>
    /// An instance that is already ValueResult&lt;TValue&gt; is returned as is; anything else is
    /// converted through the non-generic overload and wrapped in a new generic result.
    /// </summary>
    [NotNull]
    [Annotations.ThrowsNothing]
    public static OperationModel.Generic.ValueResult<TValue> ConvertValueResultTo<TValue>(
        [NotNull]
        OperationModel.ValueResult valueResult)
    {
        Always.RequiresNotNull(valueResult);

        if (valueResult is OperationModel.Generic.ValueResult<TValue> typedValueResult)
            return typedValueResult;
        return new OperationModel.Generic.ValueResult<TValue>(
            ConvertValueResultTo(valueResult, typeof(TValue)));
    }

    /// <summary>
    /// Checks run in this order: an existing failure is carried over unchanged, a non-null value is
    /// converted, and only a successful null value becomes the null-result error naming the
    /// operation.
    /// </summary>
    [NotNull]
    [Annotations.ThrowsNothing]
    public static OperationModel.Generic.ValueResult<TValue> ConvertValueResultToNonNull<TValue>(
        [NotNull]
        OperationModel.ValueResult valueResult,
        [NotNull]
        string operationName,
        [NotNull]
        Func<OperationModel.OperationArguments> getOperationArgumentsFunction
    )
    {
        Always.RequiresNotNull(valueResult);
        Always.RequiresNotNull(operationName);
        Always.RequiresNotNull(getOperationArgumentsFunction);

        if (!valueResult.Succeeded)
            return OperationModel.ValueResult.FromFailed<TValue>(valueResult);
        if (valueResult.Value is not null)
            return ConvertValueResultTo<TValue>(valueResult);

        return
            OperationModel.ValueResult.Failure<TValue>(
                CreateNullResultException(operationName, getOperationArgumentsFunction));
    }

    /// <summary>
    /// Converts every argument in one call to convertElementsFunction and returns one result per
    /// argument, in the same order. Arguments whose value is an array that
    /// arrayNeedsElementConversionFunction selects are split into one conversion per element and
    /// reassembled into a new array of the type chosen by newArrayElementTypeFunction.
    /// convertElementsFunction must return results positionally aligned with its input, at least
    /// one per input item.
    /// </summary>
    [ItemNotNull]
    [NotNull]
    [Annotations.ThrowsNothing]
    public static OperationModel.ValueResult[] ConvertValuesUsing(
        [NotNull]
        [ItemNotNull]
        IReadOnlyList<UA.Internal.UAConvertValueInfo> convertValueArgumentsList,
        [NotNull]
        Func<
            IReadOnlyList<UA.Internal.UAConvertValueInfo>,
            IReadOnlyList<OperationModel.ValueResult>
        > convertElementsFunction,
        [NotNull]
        Func<Array, bool, bool> arrayNeedsElementConversionFunction,
        [NotNull]
        Func<Array, bool, Type> newArrayElementTypeFunction,
        bool convertingBack
    )
    {
        Always.RequiresAllNotNull(convertValueArgumentsList, nameof(convertValueArgumentsList));
        Always.RequiresNotNull(convertElementsFunction);
        Always.RequiresNotNull(arrayNeedsElementConversionFunction);
        Always.RequiresNotNull(newArrayElementTypeFunction);

        // Deferred LINQ: this sequence is enumerated again by ToList below and by the foreach, so
        // arrayNeedsElementConversionFunction must answer the same way for the same array each
        // time, or the tuples and taskResultList stop lining up.
        var elementArgumentsTupleEnumerable = convertValueArgumentsList
            .SelectMany((info, i) =>
            {
                switch (info.Value)
                {
                    case Array array when arrayNeedsElementConversionFunction(array, convertingBack):
                        // Produces one tuple per element index vector, so a 2×3 array at argument
                        // 1 gives six tuples (1, [0,0]) through (1, [1,2]); a multi-dimensional
                        // array is walked with long index arrays.
                        return array.LongSequenceOfIndices().Select(indices => Tuple.Create(i, indices));
                    default:
                        // A null index array marks an argument that is converted as a whole.
                        return new[] {Tuple.Create(i, (long[]?)null)};
                }
            });

        // In case no argument is an array that requires element conversion, use convertValueArgumentsList as it is.
        if (convertValueArgumentsList.All(info =>
                info.Value is not Array array || !arrayNeedsElementConversionFunction(array, convertingBack)))
        {
            // Fast path: the caller's list is handed over unchanged and the function's results are
            // returned one to one.
            return convertElementsFunction(convertValueArgumentsList).ToArray();
        }

        // Prepare the list of element conversions
        var elementConversionInfos = elementArgumentsTupleEnumerable
            .Select(
                tuple => SelectElementConversionInfo(convertValueArgumentsList, tuple))
            .ToList();
        // One batch call covers every element of every array plus every whole argument, in tuple
        // order.
        var taskResultList = convertElementsFunction(elementConversionInfos);

        // Populate convertedValueResults
        int valueArgumentsCount = convertValueArgumentsList.Count;
        var convertedValueResults = new OperationModel.ValueResult[valueArgumentsCount];
        // Variable 'i' keeps track of where in taskResultList we are.
        int i = 0;
        // For each argument we do a sequence of one or more conversions - "getting elements, convert them, set them back".
        foreach (var tuple in elementArgumentsTupleEnumerable)
        {
            int argIndex = tuple.Item1;
            long[]? elementIndices = tuple.Item2;
            var taskResult = taskResultList[i++];

            if (elementIndices is null)
            {
                // Pass through directly
                convertedValueResults[argIndex] = taskResult;
                continue;
            }

            // A null slot means this is the first element seen for the argument, so the
            // destination array is created and the slot is marked successful before any element
            // result is examined.
            var existingConvertedValueResult = convertedValueResults[argIndex];
            Array? convertedArray;
            if (existingConvertedValueResult is null)
            {
                var oldValue = (Array)convertValueArgumentsList[argIndex].Value!;
                convertedArray = NewArrayWithConvertedElements(oldValue);
                convertedValueResults[argIndex] =
                    OperationModel.ValueResult.Success(convertedArray);
            }
            else if (existingConvertedValueResult.Succeeded)
            {
                convertedArray = (Array)existingConvertedValueResult.Value!;
            }
            else
            {
                continue;
            }

            // One failed element replaces the whole argument's result with that element's failure;
            // with a three-element array whose second element fails, the result is the second
            // element's failure and the third element is not stored.
            if (!taskResult.Succeeded)
            {
                convertedValueResults[argIndex] = taskResult;
                continue;
            }

            // Stores the converted element at the same indices it was read from, so the new array
            // keeps the old shape.
            convertedArray.SetValue(taskResult.Value, elementIndices);
        }

        // Since conversions with element conversions create item in the list only upon their
        // first element, we have to finalize.
        for (int convertValueArgsIndex = 0; convertValueArgsIndex < valueArgumentsCount; convertValueArgsIndex++)
        {
            if (convertedValueResults[convertValueArgsIndex] is not null)
                continue;
            var oldValue = (Array)convertValueArgumentsList[convertValueArgsIndex].Value!;
            var convertedArray = NewArrayWithConvertedElements(oldValue);
            convertedValueResults[convertValueArgsIndex] =
                OperationModel.ValueResult.Success(convertedArray);
        }

        return convertedValueResults;

        #region Local templates

        // Takes the new element type from newArrayElementTypeFunction with the same convertingBack
        // flag that selected the array, and builds the array from the old one as a template.
        [NotNull]
        Array NewArrayWithConvertedElements(Array oldArray)
        {
            var newElementType = newArrayElementTypeFunction(oldArray, convertingBack);
            return oldArray.CreateNewFromTemplate(newElementType);
        }

        #endregion
    }

    /// <summary>
    /// Throwing form of TryConvertValueTo: the returned exception is wrapped by UAException.Create,
    /// and a null value is only rejected if TryChangeType cannot give the target type a null.
    /// </summary>
    [CanBeNull]
    [Annotations.Throws(typeof(UAException))]
    public static object? ConvertValueTo(
        [CanBeNull]
        object value,
        [NotNull]
        Type type)
    {
        Always.RequiresNotNull(type);

        var exception = TryConvertValueTo(value, type, out object? convertedValue);
        if (exception is not null)
            throw UAException.Create(exception);
        return convertedValue;
    }

    [CanBeNull]
    [Annotations.Throws(typeof(UAException))]
    public static TValue? ConvertValueTo<TValue>(
        [CanBeNull]
        object value)
    {
        return (TValue?)ConvertValueTo(value, typeof(TValue));
    }

    /// <summary>
    /// Nulls are caught before conversion, so they raise the null-result error naming the operation
    /// rather than a conversion error.
    /// </summary>
    [NotNull]
    [Annotations.Throws(typeof(UAException))]
    public static TValue ConvertValueToNonNull<TValue>(
        [CanBeNull]
        object value,
        [NotNull]
        string operationName,
        [NotNull]
        Func<OperationModel.OperationArguments> getOperationArgumentsFunction
    )
    {
        Always.RequiresNotNull(operationName);
        Always.RequiresNotNull(getOperationArgumentsFunction);

        CheckNotNull(value, operationName, getOperationArgumentsFunction);
        return ConvertValueTo<TValue>(value)!;
    }

    /// <summary>
    /// Searches each category's named values; the first table that knows the node id decides the
    /// answer, with a public static field preferred over a property of the same name.
    /// </summary>
    [CanBeNull]
    [Annotations.ThrowsNothing]
    public static MemberInfo? FindStandardNodeIdMemberInfo(
        [NotNull]
        AddressSpace.UANodeId nodeId)
    {
        Always.RequiresNotNull(nodeId);

        foreach (var pair in StandardNodeIdNamedValuesDictionary)
        {
            var namedValues = pair.Value;
            if (!namedValues.FindName(nodeId, out string? name))
                continue;
            var memberInfo = (MemberInfo?)namedValues.ProvidingType.GetField(
                name!,
                BindingFlags.Public | BindingFlags.Static);
            memberInfo ??= namedValues.ProvidingType.GetProperty(
                name!,
                BindingFlags.Public | BindingFlags.Static);
            // Returns here even when neither member is found, without trying the remaining
            // categories.
            return memberInfo;
        }

        return null;
    }

    /// <summary>
    /// Same lookup as FindStandardQualifiedNameMemberInfo's node-id counterpart, but against the
    /// single browse-name table, with a normalized qualified-name comparison.
    /// </summary>
    [CanBeNull]
    [Annotations.ThrowsNothing]
    public static MemberInfo? FindStandardQualifiedNameMemberInfo(
        [NotNull]
        AddressSpace.UAQualifiedName qualifiedName)
    {
        Always.RequiresNotNull(qualifiedName);

        var namedValues = InitializeStandardQualifiedNameNamedValues.Value;
        if (!namedValues.FindName(qualifiedName, out string? name))
            return null;
        var memberInfo = (MemberInfo?)namedValues.ProvidingType.GetField(
            name!,
            BindingFlags.Public | BindingFlags.Static);
        memberInfo ??= namedValues.ProvidingType.GetProperty(
            name!,
            BindingFlags.Public | BindingFlags.Static);
        return memberInfo;
    }

    /// <summary>
    /// Yields "mode:policy:encoding" strings. A policy other than the two special cases gives
    /// "Sign:P:Binary" and "SignAndEncrypt:P:Binary", the empty policy and "Https" give nothing,
    /// and "None" gives "None:None:Binary" and "None:None:XML".
    /// </summary>
    [NotNull]
    [Annotations.ThrowsNothing]
    public static IEnumerable<string> GetStandardCommunicationProfileSpecifiers()
    {
        foreach (string securityPolicyDisplayName in UAUtilities.GetStandardSecurityPolicyDisplayNames())
        {
            // The lists are rebuilt for each policy because the "None" case adds to the encoding
            // list, which must not leak into the next policy.
            List<string> messageSecurityModeDisplayNameList = new(new[] {"Sign", "SignAndEncrypt"});
            List<string> dataEncodingNameList = new(new[] {"Binary"});
            switch (securityPolicyDisplayName)
            {
                case "":
                case "Https":
                    messageSecurityModeDisplayNameList = new();
                    break;
                case "None":
                    messageSecurityModeDisplayNameList = new(new[] {"None"});
                    dataEncodingNameList.Add("XML");
                    break;
            }

            foreach (string messageSecurityModeDisplayName in messageSecurityModeDisplayNameList)
            {
                foreach (string dataEncodingName in dataEncodingNameList)
                {
                    yield return FormattableString.Invariant(
                        $"{messageSecurityModeDisplayName}:{securityPolicyDisplayName}:{dataEncodingName}");
                }
            }
        }
    }

    [NotNull]
    [Annotations.ThrowsNothing]
    public static IEnumerable<string> GetStandardSchemes()
    {
        return StandardSchemes;
    }

    /// <summary>
    /// Looks only at the exception itself, not its inner exceptions, and compares just the code
    /// bits of a status code exception or of a service exception's service result.
    /// </summary>
    [Annotations.ThrowsNothing]
    public static bool HasStatusCode(
        [NotNull]
        Exception exception,
        UACodeBits codeBits)
    {
        Always.RequiresNotNull(exception);

        switch (exception)
        {
            case UAStatusCodeException uaStatusCodeException when uaStatusCodeException.StatusCode.CodeBits == codeBits:
            case UAServiceException uaServiceException when uaServiceException.ServiceResult.StatusCode.CodeBits == codeBits:
                return true;
        }

        return false;
    }

    /// <summary>
    /// Walks the whole inner exception chain and stops at the first service exception whose result
    /// is BadEncodingLimitsExceeded; status code exceptions are never matched here.
    /// </summary>
    [Annotations.ThrowsNothing]
    public static bool IndicatesExceededLimit(
        [NotNull]
        Exception exception)
    {
        Always.RequiresNotNull(exception);

        do
        {
            if (exception is UAServiceException uaServiceException &&
                (UACodeBits)uaServiceException.ServiceResult == UACodeBits.BadEncodingLimitsExceeded)
                return true;
            exception = exception.InnerException;
        }
        while (exception != null);

        return false;
    }

    /// <summary>
    /// Top-level check only; a status code exception matches just the two node-id codes, while a
    /// service exception also matches BadNoMatch and BadBrowseNameInvalid.
    /// </summary>
    [Annotations.ThrowsNothing]
    public static bool IndicatesNonexistentNode(
        [NotNull]
        this Exception exception)
    {
        Always.RequiresNotNull(exception);

        switch (exception)
        {
            case UAStatusCodeException uaStatusCodeException when uaStatusCodeException.StatusCode.CodeBits ==
                                                                  UACodeBits.BadNodeIdInvalid ||
                                                                  uaStatusCodeException.StatusCode.CodeBits ==
                                                                  UACodeBits.BadNodeIdUnknown:
            case UAServiceException uaServiceException when
                (UACodeBits)uaServiceException.ServiceResult == UACodeBits.BadNodeIdInvalid ||
                (UACodeBits)uaServiceException.ServiceResult == UACodeBits.BadNodeIdUnknown ||
                (UACodeBits)uaServiceException.ServiceResult == UACodeBits.BadNoMatch ||
                (UACodeBits)uaServiceException.ServiceResult == UACodeBits.BadBrowseNameInvalid:
                return true;
        }

        return false;
    }

    /// <summary>
    /// A successful result never indicates a nonexistent node; a failed one is expected to carry a
    /// non-null Exception.
    /// </summary>
    [Annotations.ThrowsNothing]
    public static bool IndicatesNonexistentNode(
        [NotNull]
        OperationModel.OperationResult operationResult)
    {
        Always.RequiresNotNull(operationResult);

        return !operationResult.Succeeded && IndicatesNonexistentNode(operationResult.Exception!);
    }

    /// <summary>
    /// Decoded complex data means UAGenericObject or a subclass; encoded means UAExtensionObject or
    /// a subclass.
    /// </summary>
    [Annotations.ThrowsNothing]
    public static bool IsComplexDataObjectType(
        [NotNull]
        Type objectType,
        bool decoded)
    {
        return Always.PassThroughNonNull(objectType)
            .IsSameOrSubclassOf(decoded ? typeof(UAGenericObject) : (Type)typeof(UAExtensionObject));
    }

    /// <summary>
    /// Null is never complex data; arrays are judged by element type through
    /// ArrayContainsComplexData, all other values by their runtime type.
    /// </summary>
    [Annotations.ThrowsNothing]
    public static bool IsComplexDataValue(
        [CanBeNull]
        object? value,
        bool decoded)
    {
        if (value is null)
            return false;
        if (value is Array array)
            return ArrayContainsComplexData(array, decoded);
        return IsComplexDataObjectType(value.GetType(), decoded);
    }

    [Annotations.ThrowsNothing]
    public static bool IsEncodedOrDecodedComplexDataValue(
        [CanBeNull]
        object? value)
    {
        return IsComplexDataValue(value, false) || IsComplexDataValue(value, true);
    }

    /// <summary>
    /// Compares ordinally ignoring case, so "binary" matches a standard name "Binary".
    /// </summary>
    [Annotations.ThrowsNothing]
    public static bool IsStandardDataEncodingName(
        [NotNull]
        string dataEncodingName)
    {
        Always.RequiresNotNull(dataEncodingName); // To save the calling code from checking nulls
        return UAUtilities.GetStandardDataEncodingNames().Any(name =>
            string.Compare(name, dataEncodingName, StringComparison.OrdinalIgnoreCase) == 0);
    }

    [Annotations.ThrowsNothing]
    public static bool IsStandardProtocolName(
        [NotNull]
        string protocolName)
    {
        Always.RequiresNotNull(protocolName); // To save the calling code from checking nulls
        return UAUtilities.GetStandardProtocolNames().Any(name =>
            string.Compare(name, protocolName, StringComparison.OrdinalIgnoreCase) == 0);
    }

    /// <summary>
    /// Uses string equality, which is ordinal and case-sensitive, unlike the name checks above.
    /// </summary>
    [Annotations.ThrowsNothing]
    public static bool IsStandardSecurityPolicyUriString(
        [NotNull]
        string securityPolicyUriString)
    {
        Always.RequiresNotNull(securityPolicyUriString); // To save the calling code from checking nulls

        return UAUtilities.GetStandardSecurityPolicyUriStrings().Any(uriString =>
            uriString == securityPolicyUriString);
    }

    [Annotations.ThrowsNothing]
    public static bool IsStandardTransportProfileUriString(
        [NotNull]
        string transportProfileUriString)
    {
        Always.RequiresNotNull(transportProfileUriString); // To save the calling code from checking nulls

        return UAUtilities.GetStandardTransportProfileUriStrings().Any(uriString =>
            uriString == transportProfileUriString);
    }

    /// <summary>
    /// Zero is the only invalid id; every other uint value is accepted.
    /// </summary>
    [MustUseReturnValue]
    [Pure]
    [Annotations.ThrowsNothing]
    [CLSCompliant(false)]
    public static bool IsValidIntegerId(
        uint integerId)
    {
        return integerId != 0u;
    }

    /// <summary>
    /// Compares exact element types: going forward only UAExtensionObject[] maps to UAGenericObject
    /// elements and going back only UAGenericObject[] maps to UAExtensionObject, while every other
    /// array, subclasses included, gets object elements.
    /// </summary>
    [NotNull]
    [Annotations.ThrowsNothing]
    public static Type NewArrayElementTypeWithComplexData(
        [ItemCanBeNull]
        [NotNull]
        Array oldArray,
        bool convertingBack)
    {
        Always.RequiresNotNull(oldArray);

        var oldElementType = oldArray.GetType().GetElementType();
        Type newElementType;
        if (!convertingBack)
        {
            newElementType = oldElementType == typeof(UAExtensionObject)
                ? typeof(UAGenericObject)
                : typeof(object);
        }
        else
        {
            newElementType = oldElementType == typeof(UAGenericObject) ? typeof(UAExtensionObject) : typeof(object);
        }

        return newElementType;
    }

    /// <summary>
    /// Returns null on success with convertedValue set by TryChangeType; on failure wraps
    /// TryChangeType's exception in a UAResultException whose message names the source type, or
    /// states that the source was null.
    /// </summary>
    [CanBeNull]
    [Annotations.ThrowsNothing]
    public static Exception? TryConvertValueTo(
        [CanBeNull]
        object? value,
        [NotNull]
        Type type,
        [CanBeNull]
        out object? convertedValue)
    {
        Always.RequiresNotNull(type);

        var exception = ObjectUtilities.TryChangeType(value, type, out convertedValue);
        if (exception is null)
            return null;

        if (value is not null)
        {
            return new UAResultException(
                    $"The OPC UA server has returned a '{value.GetType()}' result, but this operation requires a '{type}' value, and the conversion is not possible.",
                    exception)
                .SetErrorId("BriviNex.{F0B364E9}");
        }

        return new UAResultException(
                $"The OPC UA server has returned a null result, but this operation requires a '{type}' value, and the conversion is not possible.",
                exception)
            .SetErrorId("BriviNex.{9EDD4F21}");
    }

    /// <summary>
    /// Checks conversion failure first, then rejects a converted value that is null, so a value
    /// that converts to null yields the null-result error naming the operation.
    /// </summary>
    [CanBeNull]
    [Annotations.ThrowsNothing]
    public static Exception? TryConvertValueToNotNull(
        [CanBeNull]
        object? value,
        [NotNull]
        Type type,
        [NotNull]
        string operationName,
        [NotNull]
        Func<OperationModel.OperationArguments> getOperationArgumentsFunction,
        [CanBeNull]
        out object? convertedValue)
    {
        Always.RequiresNotNull(type);
        Always.RequiresNotNull(operationName);
        Always.RequiresNotNull(getOperationArgumentsFunction);

        Exception? convertException = TryConvertValueTo(value, type, out convertedValue);
        if (convertException is not null)
            return convertException;
        if (convertedValue is null)
            return CreateNullResultException(operationName, getOperationArgumentsFunction);
        return null;
    }

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    [NotNull]
    [Annotations.ThrowsNothing]
    internal static INamedValues StandardDataEncodingNamedValues
    {
        get { return InitializeStandardDataEncodingNameNamedValues.Value; }
    }

    /// <summary>
    /// Shared by FindStandardNodeIdMemberInfo and CreateStandardNodeIdNamedValues, so both see the
    /// same per-category tables.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    [Annotations.ElementsNotNull]
    [NotNull]
    [Annotations.ThrowsNothing]
    internal static Dictionary<string, PropertyOrFieldNamedValues> StandardNodeIdNamedValuesDictionary
    {
        get
        {
            return InitializeStandardNodeIdNamedValuesDictionary.Value;
        }
    }

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    [NotNull]
    [Annotations.ThrowsNothing]
    internal static INamedValues StandardProtocolNamedValues
    {
        get { return InitializeStandardProtocolNameNamedValues.Value; }
    }

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    [NotNull]
    [Annotations.ThrowsNothing]
    internal static INamedValues StandardSecurityPolicyUriStringNamedValues
    {
        get { return InitializeStandardSecurityPolicyUriStringNamedValues.Value; }
    }

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    [NotNull]
    [Annotations.ThrowsNothing]
    internal static INamedValues StandardTransportProfileUriStringNamedValues
    {
        get { return InitializeStandardTransportProfileUriStringNamedValues.Value; }
    }

    /// <summary>
    /// Empty body, so calling it checks nothing.
    /// </summary>
    [Annotations.ThrowsNothing]
    [UsedImplicitly]
    internal static void ClassInvariant()
    {
    }


    /// <summary>
    /// Invokes the arguments delegate on every call and embeds the result in the message through
    /// string interpolation.
    /// </summary>
    [NotNull]
    [Annotations.ThrowsNothing]
    internal static Exception CreateNullResultException(
        [NotNull]
        string operationName,
        [NotNull]
        Func<OperationModel.OperationArguments> getOperationArgumentsFunction)
    {
        var operationArguments = getOperationArgumentsFunction();
        return
            new UAResultException(
                    $"The OPC UA server has returned a null result, but this operation requires a non-null value. Operation name: '{operationName}', arguments: {operationArguments}.")
                .SetErrorId("BriviNex.{AD81D405}");
    }

    /// <summary>
    /// Like the other string-valued factories below, it builds a PropertyOrFieldNamedValues over
    /// the type whose public static members hold the standard strings.
    /// </summary>
    [NotNull]
    [Annotations.ThrowsNothing]
    internal static INamedValues CreateStandardDataEncodingNamedValues()
    {
        return new PropertyOrFieldNamedValues(null, typeof(Engine.UADataEncodingNames), typeof(string), true, false);
    }

    /// <summary>
    /// Combines the per-category tables under their category keys; node ids are compared with the
    /// normalized node-id comparer, cast to compare plain objects.
    /// </summary>
    [NotNull]
    [Annotations.ThrowsNothing]
    internal static INamedValues CreateStandardNodeIdNamedValues()
    {
        var namedValues = new CompositeNamedValues(
            AddressSpace.Implementation.UANormalizedNodeIdEqualityComparer.Default.Cast<AddressSpace.UANodeId,
                object>());
        foreach (var pair in StandardNodeIdNamedValuesDictionary)
        {
            namedValues.NameProviderDictionary.AddNew(pair.Key, pair.Value);
        }

        return namedValues;
    }

    /// <summary>
    /// One table per entry of StandardNodeIdProvidingTypeDictionary, each matching UANodeId values
    /// with the normalized comparer; the keys come from a dictionary, so AddNew never meets a
    /// duplicate.
    /// </summary>
    [Annotations.ElementsNotNull]
    [NotNull]
    [Annotations.ThrowsNothing]
    internal static Dictionary<string, PropertyOrFieldNamedValues> CreateStandardNodeIdNamedValuesDictionary()
    {
        var result = new Dictionary<string, PropertyOrFieldNamedValues>();

        foreach (var pair in StandardNodeIdProvidingTypeDictionary)
        {
            result.AddNew(pair.Key, new PropertyOrFieldNamedValues(null, pair.Value, typeof(AddressSpace.UANodeId),
                AddressSpace.Implementation.UANormalizedNodeIdEqualityComparer.Default.Cast<AddressSpace.UANodeId,
                    object>()));
        }

        return result;
    }

    [NotNull]
    [Annotations.ThrowsNothing]
    internal static INamedValues CreateStandardProtocolNamedValues()
    {
        return new PropertyOrFieldNamedValues(null, typeof(Engine.UAProtocolNames), typeof(string), true, false);
    }

    [NotNull]
    [Annotations.ThrowsNothing]
    internal static PropertyOrFieldNamedValues CreateStandardQualifiedNameNamedValues()
    {
        return new PropertyOrFieldNamedValues(null,
            typeof(AddressSpace.Standard.UABrowseNames),
            typeof(AddressSpace.UAQualifiedName),
            AddressSpace.Implementation.UANormalizedQualifiedNameEqualityComparer.Default.Cast<
                AddressSpace.UAQualifiedName, object>());
    }

    [NotNull]
    [Annotations.ThrowsNothing]
    internal static INamedValues CreateStandardSecurityPolicyUriStringValues()
    {
        return new PropertyOrFieldNamedValues(null, typeof(Engine.UASecurityPolicyUriStrings), typeof(string), true, false);
    }

    [NotNull]
    [Annotations.ThrowsNothing]
    internal static INamedValues CreateStandardTransportProfileUriStringValues()
    {
        return new PropertyOrFieldNamedValues(null, typeof(Engine.UATransportProfileUriStrings), typeof(string), true, false);
    }

    /// <summary>
    /// A tuple with null indices returns the original argument unchanged; otherwise a new info
    /// copies endpoint, node and attribute id and takes as value the array element at the tuple's
    /// indices.
    /// </summary>
    [NotNull]
    [Annotations.ThrowsNothing]
    internal static UA.Internal.UAConvertValueInfo SelectElementConversionInfo(
        [NotNull]
        IReadOnlyList<UA.Internal.UAConvertValueInfo> list,
        Tuple<int, long[]?> tuple)
    {
        var convertValueArguments = list[tuple.Item1];
        if (tuple.Item2 is null) // Pass through
            return convertValueArguments;
        return new(
            convertValueArguments.EndpointDescriptor,
            convertValueArguments.NodeDescriptor,
            convertValueArguments.AttributeId,
            ((Array)convertValueArguments.Value!).GetValue(tuple.Item2)!);
    }
}
