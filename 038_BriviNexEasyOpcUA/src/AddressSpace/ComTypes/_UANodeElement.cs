/*
 * Declares the two COM-visible, late-binding interfaces for a node element and for a list of node
 * elements. Each member carries attributes that describe it to COM clients and to tooling. The
 * element interface exposes what was found out about one address-space node. That covers the
 * reference that reached it (its type and direction), its identity (node Id, class, browse name,
 * type definition), its display name and its browse path, plus copying and conversion to a node
 * descriptor. The list interface is index-based, and its mutating and searching members take plain
 * object arguments rather than the element type. Neither interface holds state; an implementing
 * class supplies it.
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
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.Navigation;

namespace BriviNex.EasyOpc.UA.AddressSpace.ComTypes
{
	#region Interface _UANodeElement

	// Only include the methods necessary for late-binding ("dispinterface" convention in IDL).
	// Do not include the methods for early binding ("interface" convention in IDL).
	[ComVisible(true)]
	[Guid("6D3A4DCC-A15C-43B6-9472-3BF8339144E9")]
	[ContractClass(typeof(_UANodeElementContract))]

	[InterfaceKind(ComInterfaceKind.DispatchOnly)]
	[MembersFrom(typeof(_Info))]

	[CLSCompliant(false)]

	[Description("Contains information gathered about a node in OPC server's address space.")]

	[SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
	[SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
	public interface _UANodeElement
	{
		#region Properties

		/// <summary>
		/// Dispatch Id 0 makes this the COM default member, so a late-bound client that reads or
		/// prints the object without naming a property gets this string; it is read-only and may be
		/// null.
		/// </summary>
		[DispId(0)]
		[CanBeNull]
		string DisplayString { [Description("The display string for the current object.")] get; }

		/// <summary>
		/// Null is declared an invalid value for this setter, tied to ArgumentNullException, and
		/// reads are declared never to return null; NodeId, BrowseName, BrowsePath and
		/// TypeDefinition follow the same rule.
		/// </summary>
		[NotNull]
		[InvalidValue(null, typeof(ArgumentNullException))]
		UANodeId ReferenceTypeId { [Description("Type Id of the reference that was used to reach the node.")] get; set; }

		/// <summary>
		/// True when the node was reached along a forward reference, false otherwise; together with
		/// ReferenceTypeId it describes the hop that led to this node.
		/// </summary>
		bool IsForward { [Description("The node has been reached by following a forward reference.")] get; set; }

		[NotNull]
		[InvalidValue(null, typeof(ArgumentNullException))]
		UANodeId NodeId { [Description("Node Id of this node.")] get; set; }

		UANodeClass NodeClass { [Description("The class of the node.")] get; set; }

		[NotNull]
		[InvalidValue(null, typeof(ArgumentNullException))]
		UAQualifiedName BrowseName { [Description("Browse name of the node (this string is intended for programmatic use).")] get; set; }

		/// <summary>
		/// Unlike the other reference-typed properties, this setter accepts null, while the getter
		/// is still declared never to return null.
		/// </summary>
		[NotNull]
		string DisplayName { [Description("The display name of the node (this string is localized and intended to be human readable).")] get; [param: CanBeNull] set; }

		[NotNull]
		[InvalidValue(null, typeof(ArgumentNullException))]
		UABrowsePath BrowsePath { [Description("Specifies the browse path for the OPC-UA node.")] get; set; }

		[NotNull]
		[InvalidValue(null, typeof(ArgumentNullException))]
		UANodeId TypeDefinition { [Description("Type Id of the type of this node.")] get; set; }

		#endregion

		#region Methods

		/// <summary>
		/// Redeclared on the interface so that late-bound clients can ask for the runtime type
		/// through dispatch; the result is declared as possibly null.
		/// </summary>
		[Description("Gets the Type of the current instance.")]
		[CanBeNull]
		[SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
		[SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "GetType")]
		Type GetType();

		[Description("Creates a new object that is a copy of the current instance.")]
		[NotNull]
		object Clone();

		/// <summary>
		/// The conversion runs from element to descriptor, and the result is declared never to be
		/// null.
		/// </summary>
		[Description("Converts a UANodeElement to a node descriptor.")]
		[NotNull]
		[SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_UANodeElement")]
		UANodeDescriptor ToUANodeDescriptor();

		#endregion
	}

	#endregion

	#region Interface _UANodeElementCollection

	// Only include the methods necessary for late-binding ("dispinterface" convention in IDL).
	// Do not include the methods for early binding ("interface" convention in IDL).
	[ComVisible(true)]
	[Guid("F0541F57-231E-4A80-83A2-23DA5BF73140")]
	[ContractClass(typeof(_UANodeElementCollectionContract))]

	[InterfaceKind(ComInterfaceKind.DualIList, AllowWiderInputs = true)]
	[Collection(typeof(UANodeElement))]

	[CLSCompliant(false)]

	[Description("A collection of OPC-UA node elements, keyed by their browse names.")]

	[SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
	[SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
	[SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
	public interface _UANodeElementCollection
	{
		#region Properties

		/// <summary>
		/// Access is by zero-based position; the setter rejects null, declared with
		/// ArgumentNullException, and reads are declared never to return null.
		/// </summary>
		[NotNull]
		[InvalidValue(null, typeof(ArgumentNullException))]
		UANodeElement this[int index] { [Description("Gets or sets the element at the specified index.")] get; set; }

		int Count { [Description("Gets the number of elements actually contained in the collection.")] get; }

		#endregion

		#region Methods

		[Description("Returns an enumerator that iterates through a collection.")]
		[NotNull]
		IEnumerator GetEnumerator();

		/// <summary>
		/// Item parameters are typed object so that late-bound callers can pass any variant; the
		/// AllowWiderInputs flag on the interface marks these inputs as wider than the element
		/// type, and each one is declared non-null.
		/// </summary>
		[Description("Adds an object to the end of the collection.")]
		void Add([NotNull] object item);

		[Description("Removes all elements from the collection.")]
		void Clear();

		[Description("Determines whether an element is in the collection.")]
		bool Contains([NotNull] object item);

		[Description("Searches for the specified object and returns the zero-based index of the first occurrence within the entire collection.")]
		int IndexOf([NotNull] object item);

		[Description("Inserts an element into the collection at the specified index.")]
		void Insert(int index, [NotNull] object item);

		/// <summary>
		/// The result reports whether an element was removed; only the first match goes, so later
		/// duplicates stay in the list.
		/// </summary>
		[Description("Removes the first occurrence of a specific object from the collection.")]
		bool Remove([NotNull] object item);

		[Description("Removes the element at the specified index of the collection.")]
		void RemoveAt(int index);

		#endregion
	}

	#endregion
}
