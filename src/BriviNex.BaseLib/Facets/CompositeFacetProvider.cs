using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Composition;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Facets
{

/// <summary>
/// An object facet provider that combines several other facet providers.
/// </summary>
[ComVisible(false)]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public class CompositeFacetProvider<TFacet> : InterfaceCompositorBase<IFacetProvider<TFacet>>, IFacetProvider<TFacet>
    where TFacet : class
{

    /// <summary>
    /// Gets an instance of a facet to an instance of an object.
    /// </summary>
    /// <param name="obj">
    /// The object.
    /// </param>
    /// <param name="facetGuid">
    /// The GUID of a facet.
    /// </param>
    /// <param name="context">
    /// Arbitrary context.
    /// </param>
    /// <returns>
    /// An instance of a class implementing <typeparamref name="TFacet"/> that implements the requested facet on the
    /// given object instance, or <see langword="null" /> if no such facet is supported.
    /// </returns>
    /// <exception cref="T:System.ArgumentNullException">
    /// The <paramref name="obj"/> argument is a <see langword="null"/> reference (<see langword="Nothing" /> in
    /// Visual Basic).
    /// </exception>
    public TFacet GetObjectFacet( object obj, Guid facetGuid, object context )
    {
        Always.RequiresNotNull( obj, nameof( obj ) );

        // Providers are asked in order and the first non-null facet wins; the query is lazy, so
        // later providers are never called once one answers.
        return Interfaces.Select(
            facetProvider => facetProvider.GetObjectFacet( obj, facetGuid, context ) )
            .FirstOrDefault( objectFacet => objectFacet != null );
    }


    /// <summary>
    /// Gets global unique identifiers (GUIDs) of all facets implemented for an object.
    /// </summary>
    /// <param name="obj">
    /// The object.
    /// </param>
    /// <exception cref="T:System.ArgumentNullException">
    /// The <paramref name="obj"/> argument is a <see langword="null"/> reference (<see langword="Nothing" /> in
    /// Visual Basic).</exception>
    public ISet<Guid> GetFacetGuids( object obj )
    {
        Always.RequiresNotNull( obj, nameof( obj ) );

        // Every provider is asked; a GUID reported by several providers appears once in the
        // result.
        var facetGuids = new GuidSet();
        foreach ( var facetProvider in Interfaces )
            facetGuids.UnionWith( facetProvider.GetFacetGuids( obj ) );
        return facetGuids;
    }
}

}
