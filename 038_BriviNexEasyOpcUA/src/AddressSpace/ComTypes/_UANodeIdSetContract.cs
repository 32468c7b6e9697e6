/*
 * Declares the contract of the node id set interface through a ContractClassFor pairing. The
 * membership methods Add, Contains and Remove require a non-null item. Every set-algebra method,
 * from UnionWith through SetEquals, requires a non-null other operand. GetEnumerator promises a
 * non-null enumerator. Count and Clear carry no condition and stay abstract.
 */
using System.Collections;
using System.Diagnostics.Contracts;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.EasyOpc.UA.AddressSpace.ComTypes
{
    /// <summary>
    /// Contract class for <see cref="_UANodeIdSet" />.
    /// </summary>
    [ContractClassFor(typeof(_UANodeIdSet))]
    internal abstract class _UANodeIdSetContract : _UANodeIdSet
    {
        #region Explicit interface implementation for _UANodeIdSet

        public abstract int Count { get; }
        public abstract void Clear();

        /// <summary>
        /// Unlike the collection contracts, Add here returns a bool; the contract constrains only
        /// the argument, not that result.
        /// </summary>
        public bool Add(object item)
        {
            ContractUtils.RequiresNotNull(item, nameof(item));
            return default(bool);
        }

        public bool Contains(object item)
        {
            ContractUtils.RequiresNotNull(item, nameof(item));
            return default(bool);
        }

        public bool Remove(object item)
        {
            ContractUtils.RequiresNotNull(item, nameof(item));
            return default(bool);
        }

        /// <summary>
        /// A non-null enumerator is promised even when the set is empty, so callers can iterate
        /// without a null check.
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            ContractUtils.EnsuresNotNullResult<IEnumerator>();
            return default(IEnumerator);
        }

        /// <summary>
        /// The operand is typed as object, so the contract checks only that it is present; which
        /// kinds of sets or sequences are accepted is left to implementations.
        /// </summary>
        public void UnionWith(object other)
        {
            ContractUtils.RequiresNotNull(other, nameof(other));
        }

        public void IntersectWith(object other)
        {
            ContractUtils.RequiresNotNull(other, nameof(other));
        }

        public void ExceptWith(object other)
        {
            ContractUtils.RequiresNotNull(other, nameof(other));
        }

        public void SymmetricExceptWith(object other)
        {
            ContractUtils.RequiresNotNull(other, nameof(other));
        }

        public bool IsSubsetOf(object other)
        {
            ContractUtils.RequiresNotNull(other, nameof(other));
            return default(bool);
        }

        public bool IsSupersetOf(object other)
        {
            ContractUtils.RequiresNotNull(other, nameof(other));
            return default(bool);
        }

        public bool IsProperSupersetOf(object other)
        {
            ContractUtils.RequiresNotNull(other, nameof(other));
            return default(bool);
        }

        public bool IsProperSubsetOf(object other)
        {
            ContractUtils.RequiresNotNull(other, nameof(other));
            return default(bool);
        }

        public bool Overlaps(object other)
        {
            ContractUtils.RequiresNotNull(other, nameof(other));
            return default(bool);
        }

        public bool SetEquals(object other)
        {
            ContractUtils.RequiresNotNull(other, nameof(other));
            return default(bool);
        }

        #endregion
    }
}
