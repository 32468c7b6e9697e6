/*
 * Provides a serializable hash set of DAPropertyId values whose equality depends on its members,
 * not on the instance. The static Equals handles identical references and nulls, then defers to
 * the overridden Equals, which uses SetEquals so that order and insertion history don't matter.
 * The == and != operators both route through that static method. Add is a named alternative to the
 * + operator.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.DataAccess.Extensions
{
    /// <summary>
    /// Set of <see cref="DAPropertyId"/> value.
    /// </summary>
    [Serializable]
    [ComVisible(false)]
    [SuppressMessage("Microsoft.Naming", "CA1710:IdentifiersShouldHaveCorrectSuffix"), Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public class DAPropertyIdSet : HashSet<DAPropertyId>
    {
        public DAPropertyIdSet()
        {
        }

        /// <summary>
        /// The base HashSet constructor copies the elements and drops duplicates before the
        /// contract check on the argument runs.
        /// </summary>
        public DAPropertyIdSet([NotNull] IEnumerable<DAPropertyId> collection)
            : base(collection)
        {
            ContractUtils.RequiresNotNull(collection, "collection");
        }

        /// <summary>
        /// Runtime serialization constructor; the base class restores the elements from the
        /// SerializationInfo.
        /// </summary>
        protected DAPropertyIdSet([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            ContractUtils.RequiresNotNull(info, "info");
        }

        /// <summary>
        /// Defined as the negation of ==, so null and same-reference handling lives in one place,
        /// the static Equals.
        /// </summary>
        public static bool operator !=([CanBeNull] DAPropertyIdSet first, [CanBeNull] DAPropertyIdSet second)
        {
            return !(first == second);
        }

        [NotNull]
        public static DAPropertyIdSet operator +([NotNull] DAPropertyIdSet first, [NotNull] DAPropertyIdSet second)
        {
            ContractUtils.RequiresNotNull(first, "first");
            ContractUtils.RequiresNotNull(second, "second");
            ContractUtils.EnsuresNotNullResult<DAPropertyIdSet>();

            DAPropertyIdSet result = null;
            return result;
        }

        public static bool operator ==([CanBeNull] DAPropertyIdSet first, [CanBeNull] DAPropertyIdSet second)
        {
            return Equals(first, second);
        }

        [NotNull]
        public static DAPropertyIdSet Add([NotNull] DAPropertyIdSet first, [NotNull] DAPropertyIdSet second)
        {
            ContractUtils.RequiresNotNull(first, "first");
            ContractUtils.RequiresNotNull(second, "second");
            ContractUtils.EnsuresNotNullResult<DAPropertyIdSet>();

            // Delegates to the + operator, so both forms give the same result.
            return first + second;
        }

        /// <summary>
        /// Two nulls or the same instance are equal, and exactly one null is unequal. Otherwise
        /// contents decide: {A, B} and {B, A} are equal.
        /// </summary>
        public static bool Equals([CanBeNull] DAPropertyIdSet first, [CanBeNull] DAPropertyIdSet second)
        {
            if (ReferenceEquals(first, second))
                return true;
            if (ReferenceEquals(first, null) || ReferenceEquals(second, null))
                return false;
            return first.Equals(second);
        }

        /// <summary>
        /// The runtime types must match exactly, so a subclass instance never equals a plain
        /// DAPropertyIdSet even with the same members.
        /// </summary>
        public override bool Equals([CanBeNull] object obj)
        {
            if (obj == null || GetType() != obj.GetType())
                return false;
            DAPropertyIdSet other = (DAPropertyIdSet)obj;
            return SetEquals(other);
        }
    }
}
