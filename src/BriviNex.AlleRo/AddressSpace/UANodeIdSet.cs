/*
 * Keeps a hash set of UANodeId values, so each distinct id is held once, judged by UANodeId's own
 * equality, and exposes the set to COM through _UANodeIdSet. The public constructor builds a new
 * UANodeId from each input id instead of storing the given instances. The explicit interface
 * members accept object arguments, check them for null, cast them and forward to the inherited
 * HashSet<UANodeId> operations. Members that combine or compare sets cast their argument to
 * UANodeIdSet, not to any sequence of ids.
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
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.AddressSpace.ComTypes;

namespace BriviNex.EasyOpc.UA.AddressSpace
{
	/// <summary>
	/// Represents a set of OPC-UA node IDs.
	/// </summary>
	[Serializable]
	[ClassInterface(ClassInterfaceType.None)]
	[ComDefaultInterface(typeof(_UANodeIdSet))]
	[ComVisible(true)]
	[Description("Represents a set of OPC-UA node IDs.")]
	[Designable]
	[DisplayName("OPC-UA Node ID Set")]
	[Editor("BriviNex.EasyOpc.UA.Forms.Design.UANodeIdSetEditor, BriviNex.EasyOpcForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
	[Guid("0A007C33-D273-44D2-8EEA-FB4A77B26ACB")]
	[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public sealed class UANodeIdSet : HashSet<UANodeId>, _UANodeIdSet
	{
		/// <summary>
		/// Overloaded constructor.
		/// </summary>
		public UANodeIdSet()
		{
		}

		/// <summary>
		/// Overloaded constructor.
		/// </summary>
		/// <exception cref="T:System.ArgumentNullException">
		/// <paramref name="collection"/> is null.
		/// </exception>
		[Throws(typeof(ArgumentNullException))]
		public UANodeIdSet([NotNull] IEnumerable<UANodeId> collection)
			: base(Always.PassThroughNonNull(collection, nameof(collection)).Select(id => new UANodeId(id)))
		{
		}

		/// <summary>
		/// Used by runtime deserialization; HashSet keeps the info and restores the elements later
		/// in its OnDeserialization step.
		/// </summary>
		private UANodeIdSet([NotNull] SerializationInfo info, StreamingContext context)
			: base(Check.PassThroughNonNull(info, nameof(info)), context)
		{
		}

		/// <summary>
		/// An empty collection.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull]
		[ItemNotNull]
		public static UANodeIdSet Empty => new UANodeIdSet();

		/// <summary>
		/// Returns false and leaves the set unchanged when an equal id is already present.
		/// </summary>
		bool _UANodeIdSet.Add(object item)
		{
			Always.RequiresNotNull(item, nameof(item));

			return Add((UANodeId) item);
		}

		bool _UANodeIdSet.Contains(object item)
		{
			Always.RequiresNotNull(item, nameof(item));

			return Contains((UANodeId) item);
		}

		/// <summary>
		/// The other object must be a UANodeIdSet; any other sequence of ids, such as a
		/// UANodeIdCollection, throws InvalidCastException at the cast. Passing this same set
		/// empties it.
		/// </summary>
		void _UANodeIdSet.ExceptWith(object other)
		{
			Always.RequiresNotNull(other, nameof(other));

			ExceptWith((UANodeIdSet) other);
		}

		IEnumerator _UANodeIdSet.GetEnumerator()
		{
			return GetEnumerator();
		}

		Type _UANodeIdSet.GetType()
		{
			return GetType();
		}

		/// <summary>
		/// Keeps only the ids also found in the other set: {a, b, c} intersected with {b, d} leaves
		/// {b}.
		/// </summary>
		void _UANodeIdSet.IntersectWith(object other)
		{
			Always.RequiresNotNull(other, nameof(other));

			IntersectWith((UANodeIdSet) other);
		}

		/// <summary>
		/// True only when every id here is in the other set and the other set has more: {a} against
		/// {a, b} is true, {a, b} against {a, b} is false.
		/// </summary>
		bool _UANodeIdSet.IsProperSubsetOf(object other)
		{
			Always.RequiresNotNull(other, nameof(other));

			return IsProperSubsetOf((UANodeIdSet) other);
		}

		/// <summary>
		/// The mirror of IsProperSubsetOf: {a, b} against {a} is true, against {a, b} false.
		/// </summary>
		bool _UANodeIdSet.IsProperSupersetOf(object other)
		{
			Always.RequiresNotNull(other, nameof(other));

			return IsProperSupersetOf((UANodeIdSet) other);
		}

		/// <summary>
		/// Unlike the proper form, equal sets count: {a, b} against {a, b} is true.
		/// </summary>
		bool _UANodeIdSet.IsSubsetOf(object other)
		{
			Always.RequiresNotNull(other, nameof(other));

			return IsSubsetOf((UANodeIdSet) other);
		}

		bool _UANodeIdSet.IsSupersetOf(object other)
		{
			Always.RequiresNotNull(other, nameof(other));

			return IsSupersetOf((UANodeIdSet) other);
		}

		/// <summary>
		/// True as soon as one id is found in both sets.
		/// </summary>
		bool _UANodeIdSet.Overlaps(object other)
		{
			Always.RequiresNotNull(other, nameof(other));

			return Overlaps((UANodeIdSet) other);
		}

		bool _UANodeIdSet.Remove(object item)
		{
			Always.RequiresNotNull(item, nameof(item));

			return Remove((UANodeId) item);
		}

		/// <summary>
		/// Order plays no part; {a, b} and {b, a} are equal.
		/// </summary>
		bool _UANodeIdSet.SetEquals(object other)
		{
			Always.RequiresNotNull(other, nameof(other));

			return SetEquals((UANodeIdSet) other);
		}

		/// <summary>
		/// Keeps the ids found in just one of the two sets: {a, b} with {b, c} becomes {a, c}.
		/// </summary>
		void _UANodeIdSet.SymmetricExceptWith(object other)
		{
			Always.RequiresNotNull(other, nameof(other));

			SymmetricExceptWith((UANodeIdSet) other);
		}

		/// <summary>
		/// Shrinks the internal storage to the current count; the contents do not change.
		/// </summary>
		void _UANodeIdSet.TrimExcess()
		{
			TrimExcess();
		}

		/// <summary>
		/// Adds the ids of the other set; ids already present are skipped.
		/// </summary>
		void _UANodeIdSet.UnionWith(object other)
		{
			Always.RequiresNotNull(other, nameof(other));

			UnionWith((UANodeIdSet) other);
		}

		/// <summary>
		/// Determines whether the <see cref="UANodeIdSet"/> contains an element something that equals
		/// to a given UA node ID value, whereas retrieving the actual value.
		/// </summary>
		/// <param name="equalValue">UA node ID value to search for.</param>
		/// <param name="actualValue">If neither false nor exception was returned, the actual value
		/// contained in the list.</param>
		/// <returns>
		/// If found, true; otherwise, false.
		/// </returns>
		/// <exception cref="T:System.ArgumentNullException">
		/// <paramref name="equalValue"/> is null.
		/// </exception>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods",
			MessageId = "0#", Justification = "That's the way we like it.")]
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes", Justification = "Required, cannot redefine explicitly implemented interface methods.")]
		bool _UANodeIdSet.TryGetValue(object equalValue, out object actualValue)
		{
			Always.RequiresNotNull(equalValue, nameof(equalValue));

			// The stored id returned may be a different instance from equalValue that only
			// compares equal to it.
			bool result = TryGetValue((UANodeId) equalValue, out UANodeId objActualValue);
			// When nothing matches, HashSet yields default, so the COM caller receives null.
			actualValue = objActualValue;
			return result;
		}
	}
}
