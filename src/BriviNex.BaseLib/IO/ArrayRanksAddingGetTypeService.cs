using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Utilities.Internal;

namespace BriviNex.BaseLib.IO
{

#region Class ArrayRanksAddingGetTypeService

/// <summary>
/// Provides a custom implementation of the <see cref="IGetTypeService"/> interface that resolves array type names,
/// by resolving the element type with an inner service and adding the array ranks to it.
/// </summary>
[CLSCompliant(true)]
[ComVisible(false)]
[ExceptionContractAnnotation(exceptionContractVerification: true)]
[ExceptionContractVerification(true)]
public class ArrayRanksAddingGetTypeService : IGetTypeService
{

#region Construction

/// <summary>
/// Initializes a new instance.
/// </summary>
/// <param name="innerGetTypeService"> The inner type-returning service . </param>
[Throws(typeof(ArgumentNullException))]
public ArrayRanksAddingGetTypeService([NotNull] IGetTypeService? innerGetTypeService)
{
    Always.RequiresNotNull(innerGetTypeService, nameof(innerGetTypeService));

    _innerGetTypeService = innerGetTypeService;
}

#endregion // Construction

#region Implementation of IGetTypeService

/// <summary>
/// Returns the .NET type designated by the given type name.
/// </summary>
/// <param name="typeName">
/// The type name. May incorporate information about assembly, see the table above for details.
/// </param>
/// <param name="mustFind"> Whether the method should fail if the type was not found. </param>
/// <param name="ignoreCase"> Whether to ignore case when locating the type. </param>
/// <param name="abbreviations">
/// Whether the method recognizes abbreviations for common .Net Framework types (string, object, etc.).
/// </param>
/// <returns>
/// A value result object with one of two states:
/// <list type="bullet">
/// <item><description>
/// <b>Success</b>: Type resolution succeeded,
/// the <see cref="Type"/> is stored in its <see cref="ValueResult{T}.Value"/> property.
/// </description></item>
/// <item><description>
/// <b>Failure</b>: Type resolution failed, the exception is stored in its <see cref="Result.Exception"/> property.
/// </description></item>
/// </list>
/// Note that generally, return value <b>null</b> is possible (when the type was not found and the
/// <paramref name="mustFind"/> parameter is <b>false</b>).
/// </returns>
[Throws(typeof(ArgumentNullException))]
public ValueResult<Type?>? GetType([NotNull] string typeName, bool mustFind, bool ignoreCase, bool abbreviations)
{
    Always.RequiresNotNull(typeName, nameof(typeName));

    // The name is split at the first '['. For "Int32[,][]", the element name is "Int32" and the
    // rank suffix is "[,][]".
    int index = typeName.IndexOf('[');
    if (index == -1)
    {
        // Names without any bracket are passed through unchanged, including the null result.
        return _innerGetTypeService.GetType(typeName, mustFind, ignoreCase, abbreviations);
    }

    // Having the left square bracket that indicates a multidimensional array, we must also have a right square bracket
    // at the end.
    if (typeName[typeName.Length - 1] != ']')
    {
        // Only the last character is checked here. For example, "Int32[" fails here, while
        // malformed content inside the brackets is left to the rank parser.
        return ValueResult.Failure<Type?>(new FormatException(
            $"In type name \"{typeName}\", a closing square bracket ']' is missing.")
            .SetErrorId("BriviNex.{543C08B0}"));
    }

    // We will be invoking the inner service on the array type's element type.
    string elementTypeName = typeName.Mid(0, index);

    // Try to parse the rank specifiers.
    Exception? exception = ArrayUtilities.TryParseRankSpecifiers(
        typeName.Mid(index, typeName.Length - index), out List<int> rankList);
    // Parsing happens before the element lookup, so a bad suffix fails without consulting the
    // inner service.
    if (exception != null)
    {
        return ValueResult.Failure<Type?>(exception);
    }

    // Try to resolve the element type name.
    var getTypeResult = _innerGetTypeService.GetType(elementTypeName, mustFind, ignoreCase, abbreviations);
    if (getTypeResult is null)
    {
        // A null from the inner service is returned as null whatever mustFind is.
        return null; // may be an indication to try something else, such as an assembly-qualified name
    }

    if (!getTypeResult.Succeeded)
    {
        // The inner failure is passed on unchanged, keeping its exception.
        return getTypeResult;
    }

    // Create array types.
    Type? elementType = getTypeResult.Value;
    // An inner service may succeed with a null type, as "Empty" does. So "Empty[]" fails here
    // rather than producing an array.
    if (elementType is null)
    {
        return ValueResult.Failure<Type?>(new ArgumentException("Arrays of empty type are not allowed.")
            .SetErrorId("BriviNex.{3810326A}"));
    }
    Type workType = elementType;
    // Ranks are applied in list order, each wrapping the type built so far. The first failing rank
    // aborts the whole result.
    foreach (int rank in rankList)
    {
        exception = TypeUtilities.TryMakeVectorOrMultidimensionalArrayType(workType, rank,
            out Type resultArrayType);
        if (exception != null)
        {
            return ValueResult.Failure<Type?>(exception);
        }

        workType = resultArrayType;
    }

    return ValueResult.Success(workType);
}

#endregion // Implementation of IGetTypeService

/// <summary>
/// The inner type-returning service.
/// </summary>
[NotNull]
private readonly IGetTypeService? _innerGetTypeService;

} // public class ArrayRanksAddingGetTypeService

#endregion // Class ArrayRanksAddingGetTypeService

} // namespace BriviNex.BaseLib.IO
