using System.Reflection;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Reflection.Extensions;

namespace BriviNex.BaseLib.IO
{

#region Class AssemblyGetTypeService

/// <summary>
/// Provides a custom implementation of the <see cref="IGetTypeService"/> interface that tries to find a type in an assembly.
/// </summary>
[CLSCompliant(true)]
[ComVisible(false)]
[ExceptionContractAnnotation(exceptionContractVerification: true)]
[ExceptionContractVerification(true)]
public class AssemblyGetTypeService : IGetTypeService
{

#region Construction

/// <summary>
/// Initializes a new instance.
/// </summary>
/// <param name="assembly"> The assembly in which to search for types. </param>
[Throws(typeof(ArgumentNullException))]
public AssemblyGetTypeService([NotNull] Assembly? assembly)
{
    Always.RequiresNotNull(assembly, nameof(assembly));

    _assembly = assembly;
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

    // mustFind and ignoreCase are passed through. The abbreviations flag is not used by this
    // lookup.
    Exception? exception = _assembly.TryGetType(typeName, mustFind, ignoreCase, out Type? type);
    if (exception != null)
    {
        // Any exception from the lookup becomes a failure result rather than being thrown.
        return ValueResult.Failure<Type?>(exception);
    }

    if (type is null)
    {
        // A missing type without an exception gives null rather than failure. A compositor can
        // then let other services answer.
        return null; // may be an indication to try something else, such as an assembly-qualified name
    }

    // On this path the type is non-null, so this service never succeeds with a null type.
    return ValueResult.Success(type);
}

#endregion // Implementation of IGetTypeService

/// <summary>
/// The assembly in which to search for types.
/// </summary>
[NotNull]
private readonly Assembly? _assembly;

} // public class AssemblyGetTypeService

#endregion // Class AssemblyGetTypeService

} // namespace BriviNex.BaseLib.IO
