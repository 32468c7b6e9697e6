using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.AddressSpace.ComTypes;

namespace BriviNex.EasyOpc.UA.AddressSpace
{
	/// <summary>
	/// A collection of OPC-UA node elements, keyed by their browse names.
	/// </summary>
	[Serializable]
	[ClassInterface(ClassInterfaceType.None)]
	[ComDefaultInterface(typeof(_UANodeElementCollection))]
	[ComVisible(true)]
	[Description("A collection of OPC-UA node elements, keyed by their browse names.")]
	[Designable]
	[DisplayName("OPC-UA Node Element Collection")]
	[Guid("F10BE69C-6077-4A5C-A76E-EBD079098D6F")]
	[Instances("BriviNex.EasyOpcFactory.UA.AddressSpace.UANodeElementCollectionInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public sealed class UANodeElementCollection : Collection<UANodeElement>, _UANodeElementCollection, ICloneable
	{
		/// <summary>
		/// Identifier of an error condition that results when the collection is expected to have
		/// exactly one element but it has more.
		/// </summary>
		public const string AmbiguousMatchErrorId = "BriviNex.{01024EE8}";

		/// <summary>
		/// Identifier of an error condition that results when the collection is expected to have
		/// exactly one element but it has none.
		/// </summary>
		public const string NoMatchErrorId = "BriviNex.{F41BAD31}";

		/// <summary>
		/// Constructor.
		/// </summary>
		public UANodeElementCollection()
		{
		}

		/// <summary>
		/// Overloaded constructor.
		/// </summary>
		/// <param name="items">The sequence of items for initializing the collection.</param>
		public UANodeElementCollection([NotNull] IEnumerable<UANodeElement> items)
			: base(Always.PassThroughNonNull(items, nameof(items)).ToList())
		{
		}

		/// <summary>
		/// Overloaded constructor.
		/// </summary>
		/// <param name="nodeElementCollection">Collection to copy all items from.</param>
		public UANodeElementCollection(
			[ItemNotNull][NotNull] UANodeElementCollection nodeElementCollection)
			: this(Always.PassThroughAllNonNull(nodeElementCollection, nameof(nodeElementCollection)).Select(
				element => new UANodeElement(element)))
		{
		}

		/// <summary>
		/// Equality operator.
		/// </summary>
		/// <param name="left">Left object to compare.</param>
		/// <param name="right">Right object to compare.</param>
		/// <returns><b>True</b> if the values of its operands are equal, <b>false</b> otherwise.</returns>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods",
			MessageId = "0#", Justification = "That's the way we like it.")]
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods",
			MessageId = "1#", Justification = "That's the way we like it.")]
		public static bool operator ==([ItemNotNull][CanBeNull] UANodeElementCollection left,
			[ItemNotNull][CanBeNull] UANodeElementCollection right)
		{
			// Both operands are checked before the reference test, so a collection holding a null
			// element throws even when compared with itself.
			Always.RequiresNullOrAllNotNull(left, nameof(left));
			Always.RequiresNullOrAllNotNull(right, nameof(right));

			// Two nulls, or the same instance, are equal without walking the elements.
			if (ReferenceEquals(left, right))
				return true;
			// Exactly one side is null here, since the both-null case already returned true.
			if (left is null || right is null)
				return false;
			// Value equality: defers to Equals, which compares element by element in order.
			return left.Equals(right);
		}

		/// <summary>
		/// Inequality operator.
		/// </summary>
		/// <param name="left">Left object to compare.</param>
		/// <param name="right">Right object to compare.</param>
		/// <returns><b>True</b> if the values of its operands are not equal, <b>false</b> otherwise.</returns>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods",
			MessageId = "0#", Justification = "That's the way we like it.")]
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods",
			MessageId = "1#", Justification = "That's the way we like it.")]
		public static bool operator !=([ItemNotNull][CanBeNull] UANodeElementCollection left,
			[ItemNotNull][CanBeNull] UANodeElementCollection right)
		{
			// Checked here as well as in ==, so a collection with a null element fails with the
			// parameter name of this operator.
			Always.RequiresNullOrAllNotNull(left, nameof(left));
			Always.RequiresNullOrAllNotNull(right, nameof(right));

			// Defined as the negation of == so the two operators can never disagree.
			return !(left == right);
		}

		/// <summary>
		/// An empty collection.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull]
		[ItemNotNull]
		public static UANodeElementCollection Empty => new UANodeElementCollection();

		/// <summary>
		/// Determines whether the specified System.Object is equal to the current System.Object.
		/// </summary>
		/// <param name="obj">The <see cref="System.Object">Object</see> to compare with the
		/// current <see cref="System.Object">Object</see>.</param>
		/// <returns><b>True</b> if the specified <see cref="System.Object">Object</see> is equal to
		/// the current <see cref="System.Object">Object</see>; otherwise, <b>false</b>.</returns>
		[MustUseReturnValue]
		public override bool Equals([CanBeNull] object obj)
		{
			// The exact runtime type must match; the class is sealed, so this only rejects other
			// types, never subclasses.
			if (obj is null || GetType() != obj.GetType()) return false;
			UANodeElementCollection objTyped = (UANodeElementCollection) obj;
			// Order matters: the same elements in a different order are not equal, and neither are
			// collections of different length.
			return this.SequenceEqual(objTyped);
		}

		/// <summary>
		/// Returns a hash code for the current <see cref="System.Object">Object</see>.
		/// </summary>
		/// <returns>A hash code for the current <see cref="System.Object">Object</see>.</returns>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("ReSharper", "HeuristicUnreachableCode")]
		[MustUseReturnValue]
		public override int GetHashCode()
		{
			// Built from the elements so that collections equal under Equals give the same hash;
			// changing the contents changes the hash, so an instance used as a dictionary key must
			// not be modified.
			return this.HashCodeOfElements();
		}

		/// <summary>
		/// Expects the collection to contain only one item; returns the item as result,
		/// or an error.
		/// </summary>
		/// <param name="state">The object to be passed through to the resulting value.</param>
		// ReSharper disable once RedundantNameQualifier
		[MustUseReturnValue]
		[NotNull]
		[Pure]
		public BaseLib.OperationModel.Generic.ValueResult<UANodeElement> SingleResult([CanBeNull] object state = null)
		{
			// Count is read once so the checks and the message in the ambiguous case all use the
			// same value.
			int count = Count;
			// An empty browse result is reported through the result with NoMatchErrorId rather
			// than thrown, so callers can tell it apart from the ambiguous case.
			if (count == 0)
				return new BaseLib.OperationModel.Generic.ValueResult<UANodeElement>(state,
					new UAResultException("No nodes returned when browsing the OPC-UA server for a single node (no match).").SetErrorId(NoMatchErrorId));
			// For example, three elements give "More than one node (3 nodes)" with
			// AmbiguousMatchErrorId; no element is picked in this case.
			if(count > 1)
				return new BaseLib.OperationModel.Generic.ValueResult<UANodeElement>(state,
					new UAResultException($"More than one node ({count} nodes) returned when browsing the OPC-UA server for a single node (ambiguous match).").SetErrorId(AmbiguousMatchErrorId));
			// Count is exactly 1 here, so index 0 is the only element.
			UANodeElement element = this[0];
			return new BaseLib.OperationModel.Generic.ValueResult<UANodeElement>(state, element);
		}

		/// <summary>
		/// Returns a <see cref="System.String">String</see> that represents the current
		/// <see cref="System.Object">Object</see>.
		/// </summary>
		/// <returns>A String that represents the current <see cref="System.Object">Object</see>.</returns>
		[MustUseReturnValue]
		public override string ToString()
		{
			// FirstElement formatting keeps the text short for large browse results.
			return "OPC UA node elements: " +
				this.ToStringWithCount(CultureInfo.CurrentCulture, ArrayFormattingParameters.FirstElement);
		}

		/// <summary>
		/// Returns a clone of the current instance as <see cref="System.Object"/>.
		/// </summary>
		/// <returns>A new object that is a clone of the object being cloned.</returns>
		/// <remarks>
		/// The current method performs a deep clone, i.e., all properties that can potentially reference
		/// another object, are cloned as well.
		/// </remarks>
		public object Clone()
		{
			// Deep: every element is copied through the UANodeElement copy constructor, so editing
			// the clone leaves this instance unchanged.
			return DeepClone();
		}

		#region Explicitly implemented interface members

		// COM clients pass untyped objects. A null is rejected with its parameter name, and a
		// value of another type fails at the cast with InvalidCastException.
		void _UANodeElementCollection.Add(object item)
		{
			Always.RequiresNotNull(item, nameof(item));

			Add((UANodeElement) item);
		}

		bool _UANodeElementCollection.Contains(object item)
		{
			Always.RequiresNotNull(item, nameof(item));

			return Contains((UANodeElement) item);
		}

		// Exposes the non-generic enumerator for COM enumeration.
		IEnumerator _UANodeElementCollection.GetEnumerator()
		{
			return GetEnumerator();
		}

		int _UANodeElementCollection.IndexOf(object item)
		{
			Always.RequiresNotNull(item, nameof(item));

			return IndexOf((UANodeElement) item);
		}

		void _UANodeElementCollection.Insert(int index, object item)
		{
			Always.RequiresNotNull(item, nameof(item));

			Insert(index, (UANodeElement) item);
		}

		bool _UANodeElementCollection.Remove(object item)
		{
			Always.RequiresNotNull(item, nameof(item));

			return Remove((UANodeElement) item);
		}

		// The COM interface declares its own GetType, so it is forwarded to the runtime type.
		Type _UANodeElementCollection.GetType()
		{
			return GetType();
		}

		#endregion

		/// <summary>
		/// Returns a <see cref="UANodeIdCollection"/>.
		/// </summary>
		[MustUseReturnValue]
		[NotNull]
		[ItemNotNull]
		[Pure]
		internal UANodeIdCollection ToUANodeIdCollection()
		{
			// A new collection holding the NodeId of each element, in the same order; the ids
			// themselves are not copied.
			return new UANodeIdCollection(this.Select(element => element.NodeId));
		}

		// Goes through the copy constructor, which rejects null elements and copies each one.
		[NotNull]
		[ItemNotNull]
		private UANodeElementCollection DeepClone()
		{
			return new UANodeElementCollection(this);
		}

		// Left empty and marked UsedImplicitly so that tools which look for it find it by name.
		[UsedImplicitly]
		private void ObjectInvariant()
		{
		}
	}
}
