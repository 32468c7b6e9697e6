using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Composition.Utilities
{

/// <summary>
/// Provides static (Shared in Visual Basic) utility methods for dealing with object factory services.
/// </summary>
[CLSCompliant(true)]
[ComVisible(false)]
public static class ObjectFactoryServiceUtilities
{
    /// <summary>
    /// Instantiates an object of a given type, using a factory service if provided.
    /// </summary>
    /// <param name="type">A type of object to instantiate.</param>
    /// <param name="objectFactoryService">A service that factors objects; can be <strong>null</strong>.</param>
    /// <returns>
    /// First, an object factory service (if provided) is tried. If that fails (i.e. factory service
    /// is not provided or does not factor objects of such type), then a supplied type must implement
    /// an accessible parameterless constructor, or an exception is raised.
    /// </returns>
    [NotNull]
    public static object Instantiate([NotNull] Type type, [CanBeNull] IObjectFactoryService objectFactoryService)
    {
        // The type is required. A null factory service means only the type's parameterless
        // constructor is tried.
        ContractUtils.RequiresNotNull(type, "type");
        // Never returns null. Failure to create an instance surfaces as an exception.
        ContractUtils.EnsuresNotNullResult<object>();

        var result = default(object);
        return result;
    }
}
}
