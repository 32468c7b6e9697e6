using System;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Facets
{

/// <summary>
/// Provides methods extending the <see cref="IFacetProvider{TFacet}"/> interface.
/// </summary>
[ComVisible(false)]
[CLSCompliant(true)]
public static class IFacetProviderExtension
{

    ///<summary>
    /// Gets an instance of a facet to an instance of an object, using facet GUID specified as a string.
    ///</summary>
    ///<param name="facetProvider">
    /// The facet provider.
    ///</param>
    ///<param name="obj">The object.</param>
    ///<param name="facetGuidString">The GUID of a facet, in string format.</param>
    ///<param name="context">Arbitrary context.</param>
    ///<returns>
    /// An instance of a class implementing <typeparamref name="TFacet"/> that implements the requested facet on the
    /// given object instance, or <see langword="null" /> if no such facet is supported.
    ///</returns>
    ///<exception cref="ArgumentNullException">
    ///Thrown when either the <paramref name="facetProvider"/> argument or the <paramref name="obj"/> argument or the
    /// <paramref name="facetGuidString"/> argument is <see langword="null"/>.
    /// </exception>
    ///<exception cref="FormatException">
    /// Thrown when the <paramref name="facetGuidString"/> argument has invalid format for a GUID.
    /// </exception>
    ///<exception cref="OverflowException">
    /// Thrown when <paramref name="facetGuidString"/> contains a value that is out of range for a GUID.
    /// </exception>
    [CanBeNull]
    [Throws( typeof( ArgumentNullException ) )]
    [Throws( typeof( FormatException ) )]
    [Throws( typeof( OverflowException ) )]
    public static TFacet GetObjectFacet<TFacet>(
        [NotNull] this IFacetProvider<TFacet> facetProvider,
        [NotNull] object obj,
        [NotNull] string facetGuidString,
        [CanBeNull] object context )
        where TFacet : class
    {
        // All arguments are checked before parsing, so a null GUID string reports an argument null
        // error rather than a parse error.
        Always.RequiresNotNull( facetProvider, nameof( facetProvider ) );
        Always.RequiresNotNull( obj, nameof( obj ) );
        Always.RequiresNotNull( facetGuidString, nameof( facetGuidString ) );

        // A string that is not a GUID throws here, before the provider is asked.
        return facetProvider.GetObjectFacet( obj, new Guid( facetGuidString ), context );
    }
}

}
