/*
 * A hash set of UAQualifiedName that also serves callers of the _UAQualifiedNameSet interface,
 * whose members take and return plain objects. Each of those members checks its argument for null,
 * casts it to UAQualifiedName or UAQualifiedNameSet, and forwards to the inherited HashSet member
 * of the same name, so both views share one set of elements. The collection constructor does not
 * store the caller's instances; it adds a new UAQualifiedName built from each one.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.AddressSpace.ComTypes;

namespace BriviNex.EasyOpc.UA.AddressSpace
{
    /// <summary>
    /// Represents a set of OPC-UA qualified names.
    /// </summary>
    [Serializable]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Editor("BriviNex.EasyOpc.UA.Forms.Design.UAQualifiedNameSetEditor, BriviNex.EasyOpcForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409",
        "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
    [ComVisible(true), ClassInterface(ClassInterfaceType.None), ComDefaultInterface(typeof(_UAQualifiedNameSet)),
     Guid("5E1FBBF6-EA18-408D-A4D4-F4458F7ED4CB"), DisplayName("OPC-UA Qualified Name Set")]
    [Description("Represents a set of OPC-UA qualified names.")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [Designable]
    public sealed class UAQualifiedNameSet : HashSet<UAQualifiedName>, _UAQualifiedNameSet
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public UAQualifiedNameSet()
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="collection">The collection.</param>
        /// <exception cref="System.ArgumentNullException"><i>collection</i> is <b>null</b>.</exception>
        [Throws(typeof(ArgumentNullException))]
        public UAQualifiedNameSet([NotNull] IEnumerable<UAQualifiedName> collection)
            // ReSharper disable arguments
            : base(Always.PassThroughNonNull(collection, nameof(collection)).Select(name => new UAQualifiedName(name)))
            // ReSharper restore arguments
        {
        }

        /// <summary>
        /// Builds a new set on each read, so a caller that adds to the result changes no other
        /// caller's set.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never), NotNull, ItemNotNull]
        public static UAQualifiedNameSet Empty => new UAQualifiedNameSet();


        /// <summary>
        /// Returns the string representation of this object.
        /// </summary>
        [MustUseReturnValue]
        public override string ToString() => $"{Count} element(s)";

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="info">The serialization information.</param>
        /// <param name="context">The context.</param>
        private UAQualifiedNameSet([NotNull] SerializationInfo info, StreamingContext context)
            : base(Check.PassThroughNonNull(info, nameof(info)), context)
        {
        }

        /// <summary>
        /// The cast below throws InvalidCastException when item is not a UAQualifiedName. The
        /// result is false when an equal element is already present, and the set is left unchanged.
        /// </summary>
        bool _UAQualifiedNameSet.Add(object item)
        {
            Always.RequiresNotNull(item, nameof(item));

            return Add((UAQualifiedName) item);
        }

        /// <summary>
        /// Which stored element counts as equal is decided by UAQualifiedName's own Equals and
        /// GetHashCode, since the set uses the default comparer.
        /// </summary>
        bool _UAQualifiedNameSet.Contains(object item)
        {
            Always.RequiresNotNull(item, nameof(item));

            return Contains((UAQualifiedName) item);
        }

        /// <summary>
        /// Although HashSet accepts any IEnumerable here, this member requires a
        /// UAQualifiedNameSet; an array or list of names fails the cast below.
        /// </summary>
        void _UAQualifiedNameSet.ExceptWith(object other)
        {
            Always.RequiresNotNull(other, nameof(other));

            ExceptWith((UAQualifiedNameSet) other);
        }

        /// <summary>
        /// The struct enumerator of HashSet is boxed into an IEnumerator so that callers of the
        /// interface can walk the elements.
        /// </summary>
        IEnumerator _UAQualifiedNameSet.GetEnumerator() => GetEnumerator();

        /// <summary>
        /// Keeps only those elements that also occur in other; an empty other leaves this set
        /// empty.
        /// </summary>
        void _UAQualifiedNameSet.IntersectWith(object other)
        {
            Always.RequiresNotNull(other, nameof(other));

            IntersectWith((UAQualifiedNameSet) other);
        }

        /// <summary>
        /// Proper means strictly smaller: two sets with the same elements give true for IsSubsetOf
        /// and false here.
        /// </summary>
        bool _UAQualifiedNameSet.IsProperSubsetOf(object other)
        {
            Always.RequiresNotNull(other, nameof(other));

            return IsProperSubsetOf((UAQualifiedNameSet) other);
        }

        /// <summary>
        /// Like the proper subset check, true only when this set holds every element of other plus
        /// at least one more.
        /// </summary>
        bool _UAQualifiedNameSet.IsProperSupersetOf(object other)
        {
            Always.RequiresNotNull(other, nameof(other));

            return IsProperSupersetOf((UAQualifiedNameSet) other);
        }

        bool _UAQualifiedNameSet.IsSubsetOf(object other)
        {
            Always.RequiresNotNull(other, nameof(other));

            return IsSubsetOf((UAQualifiedNameSet) other);
        }

        bool _UAQualifiedNameSet.IsSupersetOf(object other)
        {
            Always.RequiresNotNull(other, nameof(other));

            return IsSupersetOf((UAQualifiedNameSet) other);
        }

        bool _UAQualifiedNameSet.Overlaps(object other)
        {
            Always.RequiresNotNull(other, nameof(other));

            return Overlaps((UAQualifiedNameSet) other);
        }

        /// <summary>
        /// Removing a name that is not present returns false and is not an error.
        /// </summary>
        bool _UAQualifiedNameSet.Remove(object item)
        {
            Always.RequiresNotNull(item, nameof(item));

            return Remove((UAQualifiedName) item);
        }

        /// <summary>
        /// Element order and the order of adding play no part; only membership is compared.
        /// </summary>
        bool _UAQualifiedNameSet.SetEquals(object other)
        {
            Always.RequiresNotNull(other, nameof(other));

            return SetEquals((UAQualifiedNameSet) other);
        }

        /// <summary>
        /// Afterwards the set holds the elements found in exactly one of the two sets; for {a, b}
        /// and {b, c} that is {a, c}.
        /// </summary>
        void _UAQualifiedNameSet.SymmetricExceptWith(object other)
        {
            Always.RequiresNotNull(other, nameof(other));

            SymmetricExceptWith((UAQualifiedNameSet) other);
        }

        void _UAQualifiedNameSet.UnionWith(object other)
        {
            Always.RequiresNotNull(other, nameof(other));

            UnionWith((UAQualifiedNameSet) other);
        }

        /// <summary>
        /// The value returned in actualValue is the element stored in the set, which may be a
        /// different instance from equalValue even though the two compare equal.
        /// </summary>
        bool _UAQualifiedNameSet.TryGetValue(object equalValue, out object actualValue)
        {
            Always.RequiresNotNull(equalValue, nameof(equalValue));

            bool result = TryGetValue((UAQualifiedName) equalValue, out UAQualifiedName actualValueTyped);
            // When nothing matches, TryGetValue leaves actualValueTyped at its default of null, so
            // actualValue becomes null as well.
            actualValue = actualValueTyped;
            return result;
        }

        Type _UAQualifiedNameSet.GetType() => GetType();
        /// <summary>
        /// Shrinks the internal storage to fit the current count; the elements themselves are left
        /// unchanged.
        /// </summary>
        void _UAQualifiedNameSet.TrimExcess() => TrimExcess();
    }
}
