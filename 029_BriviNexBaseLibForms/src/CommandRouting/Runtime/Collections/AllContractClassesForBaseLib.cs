/*
 * Declares, through Code Contracts contract classes, that IDeepCopy and IEnumerableCollectionPair
 * implementations return non-null results; the contracts tooling applies these bodies to the
 * interface members, and only the postcondition calls carry meaning.
 */
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.CompilerServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Forms.CommandRouting.Runtime.Collections
{
    [ContractClassFor(typeof(IDeepCopy))]
    internal abstract class IDeepCopyContract : IDeepCopy
    {
        [NotNull]
        public object CreateDeepCopy()
        {
            // Every implementation of CreateDeepCopy must return a non-null copy.
            ContractUtils.EnsuresNotNullResult<object>();
            return default(object);
        }
    }

    [ContractClassFor(typeof(IEnumerableCollectionPair<>))]
    internal abstract class IEnumerableCollectionPairContract<T> : IEnumerableCollectionPair<T>
    {
        [NotNull]
        public IEnumerableCollection<INode<T>> Nodes
        {
            get
            {
                // Nodes must never return null.
                ContractUtils.EnsuresNotNullResult<IEnumerableCollection<INode<T>>>();
                return default(IEnumerableCollection<INode<T>>);
            }
        }

        [NotNull]
        public IEnumerableCollection<T> Values
        {
            get
            {
                // Values, like Nodes, must never return null.
                ContractUtils.EnsuresNotNullResult<IEnumerableCollection<T>>();
                return default(IEnumerableCollection<T>);
            }
        }
    }
}
