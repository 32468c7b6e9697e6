using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Composition;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;
using CAS = System.Diagnostics.CodeAnalysis.SuppressMessageAttribute;

namespace BriviNex.BaseLib.Facets
{
    /// <summary>
    /// Facet provider that federates multiple facet providers.
    /// </summary>
    /// <typeparam name="TFacet">The type of the facet type.</typeparam>
    [CAS("Microsoft.Naming", "CA1710:IdentifiersShouldHaveCorrectSuffix")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [ComVisible(false)]
    public class CompositeFacetProvider<TFacet> : InterfaceCompositorBase<IFacetProvider<TFacet>>,
        IFacetProvider<TFacet>
            where TFacet : class
    {
        /// <summary>
        /// Gets the values of all facet GUIDs for an object.
        /// </summary>
        /// <param name="obj">The object whose facet GUIDs to get.</param>
        /// <returns>
        /// Set of facet GUIDs. No connection is established to get the information, which means that a set of all
        /// available facets is immediately returned without doing any round-trips (i.e. you need to take into
        /// account that even an empty set of facets could be returned)
        /// </returns>
        [CAS("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId="0#")]
        public ISet<Guid> GetFacetGuids(object obj)
        {
            ContractUtils.EnsuresNotNullResult<ISet<Guid>>();

            // Union of the sets from every non-null provider, so a GUID offered by several
            // providers appears once. With no providers the set is empty.
            return new
                HashSet<Guid>(Interfaces.Where(facetProvider => facetProvider != null).SelectMany(facetProvider => facetProvider.GetFacetGuids(obj)));
        }

        /// <summary>
        /// Retrieves facet object from facet types of an object.
        /// </summary>
        /// <param name="obj">Object to examine (typically a COM class).</param>
        /// <param name="facetGuid">The facet GUID.</param>
        /// <returns>
        /// The null reference if no facet is found; otherwise an object implementing <see cref="TFacet"/>.
        /// </returns>
        [CAS("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "0#")]
        public TFacet GetObjectFacet(object obj, Guid facetGuid)
        {
            // Providers are asked in order and the query stops at the first non-null facet.
            // Earlier providers take precedence, and later ones are not called after a hit.
            return Interfaces.Select(facetProvider => facetProvider.GetObjectFacet(obj, facetGuid)).
                 FirstOrDefault(objectFacet => objectFacet != null);
        }
    }
}
