/*
 * Contract class for IObjectTransformer, read by Code Contracts through ContractClassFor: each of
 * the four methods requires its argument to be non-null and ensures a non-null result, and these
 * conditions apply to every implementation of the interface.
 */
using System;
using System.Diagnostics.Contracts;

using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Data
{
    [ContractClassFor(typeof(IObjectTransformer))]
    internal abstract class IObjectTransformerContract : IObjectTransformer
    {
        #region IObjectTransformer Members
        public object TransformBackObject(object obj)
        {
            ContractUtils.RequiresNotNull(obj, "obj");
            ContractUtils.EnsuresNotNullResult<object>();
            // The default return exists only so the method compiles; this body never runs in place
            // of a real implementation.
            return default(object);
        }

        public object TransformObject(object obj)
        {
            ContractUtils.RequiresNotNull(obj, "obj");
            ContractUtils.EnsuresNotNullResult<object>();
            return default(object);
        }

        public Type TransformBackType(Type type)
        {
            ContractUtils.RequiresNotNull(type, "type");
            ContractUtils.EnsuresNotNullResult<Type>();
            return default(Type);
        }

        public Type TransformType(Type type)
        {
            ContractUtils.RequiresNotNull(type, "type");
            ContractUtils.EnsuresNotNullResult<Type>();
            return default(Type);
        }
        #endregion
    }
}
