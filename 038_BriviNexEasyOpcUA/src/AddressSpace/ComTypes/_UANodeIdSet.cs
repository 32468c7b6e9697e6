/*
 * Declares the COM-visible dual interface for a set of node identifiers. Its members follow the
 * shape of a generic set: count and enumeration, add, remove and membership tests, in-place set
 * algebra, and set comparisons. Every element and other-set argument is typed object and declared
 * non-null. The AllowWiderInputs flag marks these arguments as wider than the node Id element
 * type.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComTypes;

namespace BriviNex.EasyOpc.UA.AddressSpace.ComTypes
{
	#region Interface _UANodeIdSet

	// Only include the methods necessary for late-binding ("dispinterface" convention in IDL).
	// Do not include the methods for early binding ("interface" convention in IDL).
	[ComVisible(true)]
	[Guid("6AAF2015-1F72-43F4-A301-7590BF3FA4A1")]
	[ContractClass(typeof(_UANodeIdSetContract))]

	[InterfaceKind(ComInterfaceKind.DualISet, AllowWiderInputs = true)]
	[Set(typeof(UANodeId))]

	[CLSCompliant(false)]

	[Description("Represents a set of OPC-UA node IDs.")]

	[SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
	[SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
	[SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
	public interface _UANodeIdSet
	{
		#region Properties

		int Count { [Description("Gets the number of elements that are contained in a set.")] get; }

		#endregion

		#region Methods

		/// <summary>
		/// Unlike the list interfaces' void Add, this returns a bool, following the set convention
		/// of reporting whether the element was added.
		/// </summary>
		[Description("Adds the specified element to a set.")]
		bool Add([NotNull] object item);

		[Description("Returns an enumerator that iterates through a set.")]
		[NotNull]
		IEnumerator GetEnumerator();

		[Description("Removes all elements from a set.")]
		void Clear();

		[Description("Determines whether a set contains the specified element.")]
		bool Contains([NotNull] object item);

		[Description("Removes the specified element from a set.")]
		bool Remove([NotNull] object item);

		/// <summary>
		/// UnionWith, IntersectWith, ExceptWith and SymmetricExceptWith modify the current set in
		/// place and return nothing; their argument is typed object and declared non-null.
		/// </summary>
		[Description("Modifies the current set to contain all elements that are present in itself, the specified set, or both.")]
		void UnionWith([NotNull] object other);

		[Description("Modifies the current set to contain only elements that are present in that object and in the specified set.")]
		void IntersectWith([NotNull] object other);

		[Description("Removes all elements in the specified set from the current set.")]
		void ExceptWith([NotNull] object other);

		[Description("Modifies the current set to contain only elements that are present either in that set or in the specified set, but not both.")]
		void SymmetricExceptWith([NotNull] object other);

		/// <summary>
		/// The proper subset and superset variants differ from these in excluding the case where
		/// both hold the same elements, which SetEquals tests.
		/// </summary>
		[Description("Determines whether a set is a subset of the specified set.")]
		bool IsSubsetOf([NotNull] object other);

		[Description("Determines whether a set is a superset of the specified set.")]
		bool IsSupersetOf([NotNull] object other);

		[Description("Determines whether a set is a proper superset of the specified set.")]
		bool IsProperSupersetOf([NotNull] object other);

		[Description("Determines whether a set is a proper subset of the specified set.")]
		bool IsProperSubsetOf([NotNull] object other);

		/// <summary>
		/// True when at least one element is in both sets; typed object like the other set
		/// arguments.
		/// </summary>
		[Description("Determines whether the current set and a specified set share common elements.")]
		bool Overlaps([NotNull] object other);

		[Description("Determines whether a set and the specified set contain the same elements.")]
		bool SetEquals([NotNull] object other);

		#endregion
	}

	#endregion
}
