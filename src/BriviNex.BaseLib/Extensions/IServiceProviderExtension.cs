using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Extensions
{

/// <summary>
/// Provides methods extending the <see cref="IServiceProvider"/> interface.
/// </summary>
[ComVisible(false)]
public static class IServiceProviderExtension
{

    /// <summary>
    /// Gets the service object of the specified type, given by type name.
    /// </summary>
    /// <param name="serviceProvider">The service provider.</param>
    /// <param name="serviceTypeName">The name of the type of service object to retrieve.</param>
    /// <exception cref="System.ArgumentNullException">
    /// Thrown when either the <paramref name="serviceProvider"/> argument or the <paramref name="serviceTypeName"/>
    /// argument is <see langword="null"/>.
    ///</exception>
    ///<exception cref="System.ArgumentException">
    /// Thrown when the <paramref name="serviceTypeName"/> argument is an empty string (""), contains invalid
    /// characters, or is otherwise invalid.
    ///</exception>
    ///<exception cref="System.TypeLoadException">
    /// Thrown when the class with the specified name could not be found.
    ///</exception>
    [CanBeNull]
    [Description( "Gets the service object of the specified type, given by type name." )]
    public static object GetServiceByName(
        [NotNull] this IServiceProvider serviceProvider, [NotNull] string serviceTypeName )
    {
        Always.RequiresNotNull( serviceProvider, nameof( serviceProvider ) );
        Always.RequiresNotNull( serviceTypeName, nameof( serviceTypeName ) );

        // Passing true makes an unknown type name throw instead of asking the provider for a null
        // type.
        var serviceType = Type.GetType( serviceTypeName, true );
        // The provider may still return null when it does not offer the service.
        return serviceProvider.GetService( serviceType );
    }


    /// <summary>
    /// Determines whether the service provider provides a service object of the specified type.
    /// </summary>
    /// <param name="serviceProvider">The service provider.</param>
    /// <param name="serviceType">The type of service object to look for.</param>
    public static bool HasService(
        [NotNull] this IServiceProvider serviceProvider, [NotNull] Type serviceType )
    {
        Always.RequiresNotNull( serviceProvider, nameof( serviceProvider ) );
        Always.RequiresNotNull( serviceType, nameof( serviceType ) );

        // A service registered with a null value counts as absent.
        return serviceProvider.GetService( serviceType ) != null;
    }
}

}
