using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Collections.Generic
{
/// <summary>
/// Represents a dictionary / hash table which can hold multiple values for a single key.
/// In the implementation, this is a Dictionary of Lists.
/// </summary>
/// <typeparam name="TKey">
/// Type of the key (e.g. a string).
/// </typeparam>
/// <typeparam name="TValue">
/// Type of the value. Note that you can set this type to the same type as the
/// <typeparam name="TKey"></typeparam>
/// type (e.g. to a string).
/// </typeparam>
[Serializable]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[ComVisible(false)]
public class MultipleItemsForOneKeyDictionary<TKey, TValue> : Dictionary<TKey, List<TValue>> {

    /// <summary>
    /// Each key maps to a List of values; a key is present only as long as its list exists.
    /// </summary>
    public MultipleItemsForOneKeyDictionary() {
    }

    /// <summary>
    /// Unlike Dictionary, a null comparer is rejected here instead of falling back to the default
    /// comparer.
    /// </summary>
    public MultipleItemsForOneKeyDictionary([NotNull] IEqualityComparer<TKey> comparer) :
        base(comparer) {
        // Code contracts
        ContractUtils.RequiresNotNull(comparer, "comparer");
    }


    #region Public Methods

    /// <summary>
    /// A null value is permitted, but a null key is not.
    /// </summary>
    public void Add([NotNull] TKey key, [CanBeNull] TValue value) {
        // Code contracts
        ContractUtils.RequiresNotNull(key, "key");

        // The list of a key is created with its first value; a null value only registers the key (with an
        // empty list), as the subscription stores of the OPC Classic clients use it.
        if (!TryGetValue(key, out List<TValue> values))
        {
            values = new List<TValue>();
            base.Add(key, values);
        }
        if (value != null)
            values.Add(value);
    }

    /// <summary>
    /// Both key and value must be non-null.
    /// </summary>
    public void Remove([NotNull] TKey key, [NotNull] TValue value) {
        // Code contracts
        ContractUtils.RequiresNotNull(key, "key");
        ContractUtils.RequiresNotNull(value, "value");

        if (!TryGetValue(key, out List<TValue> values))
            return;
        values.Remove(value);
        // The key goes with its last value.
        if (values.Count == 0)
            base.Remove(key);
    }

    #endregion


    #region Constructors

    /// <summary>
    /// Deserialization constructor needed by the Serializable attribute; Dictionary restores its
    /// contents from info.
    /// </summary>
    protected MultipleItemsForOneKeyDictionary([NotNull] SerializationInfo info, StreamingContext context) :
        base(info, context) {
        // Code contracts
        ContractUtils.RequiresNotNull(info, "info");
    }
    #endregion
}
}
