/*
 * Contract class for the generic IFacetProvider interface. GetFacetGuids must receive a non-null
 * object and must return a non-null set of GUIDs.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;

using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Facets
{
    [ContractClassFor(typeof(IFacetProvider<>))]
    internal abstract class IFacetProviderContract<TFacet> : IFacetProvider<TFacet>
        where TFacet : class
    {
        #region IFacetProvider<TFacet> Members
        public ISet<Guid> GetFacetGuids(object obj)
        {
            ContractUtils.RequiresNotNull(obj, "obj");
            ContractUtils.EnsuresNotNullResult<ISet<Guid>>();
            return default(ISet<Guid>);
        }

        public TFacet GetObjectFacet(object obj, Guid facetGuid)
        {
            ContractUtils.RequiresNotNull(obj, "obj");
            // GetObjectFacet states no non-null condition on its result, so implementations may
            // return null.
            return default(TFacet);
        }
        #endregion
    }
}
