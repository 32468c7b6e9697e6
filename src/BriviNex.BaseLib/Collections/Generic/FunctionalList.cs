using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Collections.Generic
{
/// <summary>
/// Static class that provides methods for construction of <see cref="FunctionalList&lt;T&gt;"/> instances.
/// </summary>
[ComVisible(false)]
[CLSCompliant(true)]
public static class FunctionalList
{

    /// <summary>
    /// The result shares tail rather than copying it; neither head nor tail may be null.
    /// </summary>
    [NotNull]
    public static FunctionalList<T> Construct<T>([NotNull] T head, [NotNull] FunctionalList<T> tail) {
        // Code contracts
        ContractUtils.RequiresNotNull(head, "head");
        ContractUtils.RequiresNotNull(tail, "tail");
        ContractUtils.EnsuresNotNullResult<FunctionalList<T>>();

        return new FunctionalList<T>(head, tail);
    }


    /// <summary>
    /// A non-null result is required by contract; EmptyListDictionary holds one empty list per
    /// element type.
    /// </summary>
    [NotNull]
    public static FunctionalList<T> Empty<T>() {
        // Code contracts
        ContractUtils.EnsuresNotNullResult<FunctionalList<T>>();

        // One empty list per element type, so that all lists of a type end in the same instance.
        lock (Serialize)
        {
            if (!EmptyListDictionary.TryGetValue(typeof(T), out object emptyList))
            {
                emptyList = new FunctionalList<T>();
                EmptyListDictionary.Add(typeof(T), emptyList);
            }
            return (FunctionalList<T>)emptyList;
        }
    }


    /// <summary>
    /// The single member must be non-null.
    /// </summary>
    [NotNull]
    public static FunctionalList<T> One<T>([NotNull] T member) {
        // Code contracts
        ContractUtils.RequiresNotNull(member, "member");
        ContractUtils.EnsuresNotNullResult<FunctionalList<T>>();

        return Construct(member, Empty<T>());
    }


    /// <summary>
    /// Both static fields are readonly initialised instances, so this invariant holds as soon as
    /// the type is initialised.
    /// </summary>
    [ContractInvariantMethod]
    [UsedImplicitly]
    private static void ClassInvariant() {
        // Must invariably create an identifiable empty list.
        Contract.Invariant(!ReferenceEquals(EmptyListDictionary, null));
        // For serialization to work.
        Contract.Invariant(!ReferenceEquals(Serialize, null));
    }


    /// <summary>
    /// A dictionary mapping type to empty list, ensuring unique empty list per type.
    /// </summary>
    [NotNull]
    private static readonly Dictionary<Type, object> EmptyListDictionary = new Dictionary<Type, object>();


    /// <summary>
    /// Static object to be used just as lock parameter to <see cref="ISerializable"/> implementation.
    /// </summary>
    [NotNull]
    private static readonly object Serialize = new object();

}
}
