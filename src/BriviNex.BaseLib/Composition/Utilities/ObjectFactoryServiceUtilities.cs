using System;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Utilities.Internal;

// ReSharper disable once CheckNamespace
namespace BriviNex.BaseLib.Composition.Utilities;

/// <summary>
/// Utility methods for object factory service instances.
/// </summary>
[ComVisible(false)]
[CLSCompliant(true)]
public static class ObjectFactoryServiceUtilities
{
    /// <summary>
    /// Instantiates an object of specified type.
    /// </summary>
    /// <param name="type"> The type. </param>
    /// <param name="objectFactoryService"> Object factory service module instance to get the object from, or null. </param>
    [NotNull]
    public static object Instantiate([NotNull] Type type, [CanBeNull] IObjectFactoryService objectFactoryService)
    {
        Always.RequiresNotNull(type, nameof(type));

        // The factory is used only when it is present and lists the type. Otherwise the fallback
        // creates the object directly, so passing null is valid.
        if ((objectFactoryService is not null) && objectFactoryService.Types.Contains(type))
            return objectFactoryService.CreateObject(type);

        return ObjectUtilities.Instantiate(type);
    }
}
