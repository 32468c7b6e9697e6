using System.Diagnostics;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.IO
{

#region Class EmptyTypeGetTypeService

/// <summary>
/// Provides a custom implementation of the <see cref="IGetTypeService"/> interface
/// that resolves a string with value "Empty" into a <b>null</b> type reference.
/// </summary>
/// <threadsafety static="true" instance="true" />
[CLSCompliant(true)]
[ComVisible(false)]
[ExceptionContractAnnotation(exceptionContractVerification: true)]
[ExceptionContractVerification(true)]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public class EmptyTypeGetTypeService : IGetTypeService
{

#region Construction

/// <summary>
/// Initializes a new instance.
/// </summary>
[ThrowsNothing]
private EmptyTypeGetTypeService()
{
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

    // Invariant-culture comparison. "empty" matches only when ignoreCase is true.
    if (typeName.Equals(EmptyTypeName, ignoreCase
        ? StringComparison.InvariantCultureIgnoreCase : StringComparison.InvariantCulture))
    {
        // A success with a null type means "resolved to no type". This is distinct from the null
        // return below, which means "not handled here".
        return ValueResult.Success<Type?>(null);
    }

    // Any other name is declined with null when not required, so composed services can still
    // resolve it.
    if (!mustFind)
    {
        return null; // may be an indication to try something else, such as an assembly-qualified name
    }

    // This is reached only when mustFind is true.
    return ValueResult.Failure<Type?>(new TypeLoadException(
        $"Type name \"{typeName}\" not found (only \"{EmptyTypeName}\" is recognized).")
        .SetErrorId("BriviNex.{BA372E3D}"));
}

#endregion // Implementation of IGetTypeService

/// <summary>
/// Returns the single instance of this type of the provider.
/// </summary>
[DebuggerBrowsable(DebuggerBrowsableState.Never)]
[NotNull]
public static readonly EmptyTypeGetTypeService Instance = new EmptyTypeGetTypeService();

/// <summary>
/// The name of the Empty type.
/// </summary>
public const string EmptyTypeName = "Empty";

} // public class EmptyTypeGetTypeService

#endregion // Class EmptyTypeGetTypeService

} // namespace BriviNex.BaseLib.IO
