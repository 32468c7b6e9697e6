using System.Reflection;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Abstract;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Composition;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.IO
{

#region Class GetTypeServiceCompositor

/// <summary>
/// Provides a custom implementation of the <see cref="IGetTypeService"/> that is composed of several other
/// objects that implement that interface.
/// </summary>
/// <remarks>
/// <para>
/// This service is useful if you have a number of other services that each of them are able to resolve
/// a portion of type names. This may be the case especially when it is desired that some of the services
/// require custom patters (such as when resolving "AssemblyQualifiedMethod" attributes in ClrObject).
/// </para>
/// <para>
/// Steps performed in the resolution logic:
/// <list type="number">
/// <item><description>
/// All the interface implementation objects are asked to provide type reference for the type name.</description></item>
/// <item><description>
/// Any failures from any of the objects cause whole service failure.
/// </description></item>
/// <item><description>
/// If all of the services that provided a type reference provide exactly the same type reference, it is returned
/// as-is. If all of the services say they do not attempt to resolve the type by returning a <b>null</b>,
/// <b>null</b> is returned, or a failure when the type must be found.
/// </description></item>
/// <item><description>
/// If any two services return a different type reference for the same type name, an exception is signaled
/// that there is a type name ambiguity.
/// </description></item>
/// </list>
/// </para>
/// </remarks>
/// <threadsafety static="true" instance="true" />
[CLSCompliant(true)]
[ComVisible(false)]
[ExceptionContractAnnotation(exceptionContractVerification: true)]
[ExceptionContractVerification(true)]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public class GetTypeServiceCompositor : InterfaceCompositorBase<IGetTypeService>, IGetTypeService
{

#region Construction

/// <summary>
/// Initializes a new instance.
/// </summary>
[ThrowsNothing]
public GetTypeServiceCompositor()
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

    Wrapper<Type?>? singleTypeWrapper = null;
    // Every service is asked even after a match, so that two services giving different answers are
    // detected.
    foreach (IGetTypeService getTypeService in Interfaces)
    {
        // Members are always called with mustFind false so that an unknown name yields null rather
        // than failure. The caller's mustFind is applied only after all services have answered.
        var getTypeResult = getTypeService.GetType(typeName, mustFind: false, ignoreCase, abbreviations);
        if (getTypeResult != null) // can be null if the type can only be resolved by the other services
        {
            if (!getTypeResult.Succeeded)
            {
                // The first failure ends the loop. The remaining services are not asked.
                return ValueResult.Failure<Type?>(getTypeResult.Exception!);
            }

            var type = getTypeResult.Value;
            // This monstrosity here is to account for the possibility that type is a null reference.
            if (singleTypeWrapper is null)
            {
                // Records the first answer even when it is a null type. A null wrapper means no
                // service has answered yet.
                singleTypeWrapper = Wrapper.Create(type);
            }
            else
            {
                // Type objects are compared by reference. For example, one service answering null
                // for "Empty" and another answering a real type counts as ambiguous.
                if (type != singleTypeWrapper.Wrapped)
                {
                    return ValueResult.Failure<Type?>(new AmbiguousMatchException(
                        $"More than one type matching type name \"{typeName}\" in composite service.")
                        .SetErrorId("BriviNex.{5FE511BA}"));
                }
            }
        }
    }

    // If we have some type wrapped, return it now.
    if (singleTypeWrapper != null)
    {
        // This may be a success with a null type when every answering service agreed on null.
        return ValueResult.Success(singleTypeWrapper.Wrapped);
    }

    if (!mustFind)
    {
        // This is also the result when the compositor holds no services at all.
        return null; // may be an indication to try something else, such as an assembly-qualified name
    }

    // Nobody found anything and mustFind is true.
    return ValueResult.Failure<Type?>(new TypeLoadException(
        $"Type name \"{typeName}\" not found in composite service.")
        .SetErrorId("BriviNex.{57D8E2AA}"));
}

#endregion // Implementation of IGetTypeService
}

#endregion // Class GetTypeServiceCompositor

} // namespace BriviNex.BaseLib.IO
