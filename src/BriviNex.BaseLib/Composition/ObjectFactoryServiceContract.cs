using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Composition
{

/// <summary>
/// Contract class for <see cref="IObjectFactoryService"/> interface.
/// </summary>
[ContractClassFor(typeof(IObjectFactoryService))]
abstract class ObjectFactoryServiceContract : IObjectFactoryService
{
    #region IObjectFactoryService Members

    /// <summary>
    /// Returns a collection of object types that a factory creates.
    /// </summary>
    public IEnumerable<Type> Types
    {
        get
        {
            // Every IObjectFactoryService implementation must return a non-null Types sequence.
            ContractUtils.EnsuresNotNullResult<IEnumerable<Type>>();
            var result = default(IEnumerable<Type>);
            return result;
        }
    }

    /// <summary>
    /// Creates an instance of the specified object type.
    /// </summary>
    /// <param name="type">Type of an object to create</param>
    /// <returns>An instance of the specified object type.</returns>
    public object CreateObject(Type type)
    {
        // CreateObject requires a non-null type and must never return null. It fails by throwing
        // instead.
        ContractUtils.RequiresNotNull(type, "type");
        ContractUtils.EnsuresNotNullResult<object>();
        var result = default(object);
        return result;
    }

    #endregion
}
}
