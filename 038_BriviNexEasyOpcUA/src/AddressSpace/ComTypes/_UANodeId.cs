/*
 * Declares COM-visible, late-binding interfaces for a node identifier and for a list of node
 * identifiers. The identifier interface exposes one identity in several ways. The namespace can be
 * given by index or by URI string. A kind selector sits beside one typed property per kind
 * (numeric, string, GUID, GUID as text, opaque), with an untyped Identifier next to them.
 * Whole-text forms are ExpandedText, StandardName and Format. By their descriptions these are
 * alternative views of the same identifier. The list interface mirrors the node element list, with
 * index-based access and object-typed item arguments.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComTypes;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.UA.AddressSpace.ComTypes
{
	#region Interface _UANodeId

	// Only include the methods necessary for late-binding ("dispinterface" convention in IDL).
	// Do not include the methods for early binding ("interface" convention in IDL).
	[ComVisible(true)]
	[Guid("888C25BD-F172-47AC-81C6-4451F084C995")]
	[ContractClass(typeof(_UANodeIdContract))]

	[InterfaceKind(ComInterfaceKind.DispatchOnly)]
	[MembersFrom(typeof(_Info))]

	[CLSCompliant(false)]

	[Description("Stores an identifier for a node in a server's address space, together with a complete namespace URI.")]

	[SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
	[SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
	public interface _UANodeId
	{
		#region Properties

		[DispId(0)]
		[CanBeNull]
		string DisplayString { [Description("The display string for the current object.")] get; }

		/// <summary>
		/// The namespace can be chosen by this index or by NamespaceUriString; the description
		/// marks the index route as not recommended.
		/// </summary>
		int NamespaceIndex { [Description("Namespace index. Can be used to determine the namespace instead of namespace URI. Not recommended.")] get; set; }

		[NotNull, SuppressMessage("Microsoft.Design", "CA1056:UriPropertiesShouldNotBeStrings")]
		string NamespaceUriString { [Description("Namespace URI string. Determines the namespace of the node Id.")] get; [param: CanBeNull] set; }

		/// <summary>
		/// Selects which of the typed identifier properties below carries the value.
		/// </summary>
		UANodeIdType NodeIdType { [Description("Selects the type of the node Id.")] get; set; }

		/// <summary>
		/// Exposed to COM clients as a signed integer, as its description states.
		/// </summary>
		int NumericIdentifier { [Description("Numeric identifier value, expressed as signed integer.")] get; set; }

		[NotNull]
		string StringIdentifier { [Description("String identifier value.")] get; [param: CanBeNull] set; }

		/// <summary>
		/// The suppression names a VBScript compatibility rule for this Guid-typed property;
		/// GuidIdentifierString offers the same value as text.
		/// </summary>
		[SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility")]
		Guid GuidIdentifier { [Description("GUID identifier value (Globally Unique Identifier).")] get; set; }

		[NotNull]
		string GuidIdentifierString { [Description("GUID identifier value (Globally Unique Identifier), expressed as a string.")] get; [param: CanBeNull] set; }

		/// <summary>
		/// Untyped view of the identifier; null is allowed and corresponds to the "none" case in
		/// its description.
		/// </summary>
		[CanBeNull]
		object Identifier { [Description("Identifier value, either numeric, string, GUID, or opaque, or none.")] get; set; }

		/// <summary>
		/// Text form that also carries the namespace URI; the setter accepts null, while reads are
		/// declared never to return null.
		/// </summary>
		[NotNull]
		string ExpandedText { [Description("Expanded text of the node Id (also contains the namespace URI).")] get; [param: CanBeNull] set; }

		/// <summary>
		/// Empty for identifiers that are not standard nodes, per its description; the setter
		/// accepts null, while reads are declared non-null.
		/// </summary>
		[NotNull]
		string StandardName { [Description("A symbolic name of the node if the node Id is for one of the standard nodes. Empty otherwise.")] get; [param: CanBeNull] set; }

		/// <summary>
		/// Read-only; this tests the identifier value itself and is separate from the reference
		/// being null.
		/// </summary>
		bool IsNull { [Description("Determines whether the node Id is null.")] get; }

		/// <summary>
		/// Exposed as object[] for COM clients; the setter is marked not VB6-compatible and rejects
		/// null with ArgumentNullException, while SetOpaqueIdentifier offers a byte[] route.
		/// </summary>
		[SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays")]
		[InvalidValue(null, typeof(ArgumentNullException))]
		[NotNull]
		object[] OpaqueIdentifier { [Description("Opaque identifier value (in namespace specific format).")] get; [VB6Compatible(false)] set; }

		#endregion

		#region Methods

		[Description("Gets the Type of the current instance.")]
		[CanBeNull]
		[SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
		[SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "GetType")]
		Type GetType();

		[Description("Creates a new object that is a copy of the current instance.")]
		[NotNull]
		object Clone();

		/// <summary>
		/// The byte array is passed by reference and declared non-null; the method is marked not
		/// VBScript-compatible.
		/// </summary>
		[Description("Sets the opaque identifier value (in namespace specific format).")]
		[VBScriptCompatible(false), SuppressMessage("Microsoft.Design", "CA1045:DoNotPassTypesByReference", MessageId = "0#")]
		void SetOpaqueIdentifier([NotNull]ref byte[] opaqueIdentifier);

		/// <summary>
		/// The default namespace URI argument may be null; the formatted string is declared never
		/// to be null.
		/// </summary>
		[Description("Formats the qualified name object into a string.")]
		[NotNull, SuppressMessage("Microsoft.Design", "CA1054:UriParametersShouldNotBeStrings")]
		[SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames")]
		string Format([CanBeNull] string defaultNamespaceUriString);

		/// <summary>
		/// Typed object so that late-bound clients can pass any value; the argument is declared
		/// non-null.
		/// </summary>
		[Description("Determines whether the node Id matches another node Id.")]
		bool Match([NotNull] object other);

		#endregion
	}

	#endregion

	#region Interface _UANodeIdCollection

	// Only include the methods necessary for late-binding ("dispinterface" convention in IDL).
	// Do not include the methods for early binding ("interface" convention in IDL).
	[ComVisible(true)]
	[Guid("6334ED0F-0CD9-4580-9716-41447B458F85")]
	[ContractClass(typeof(_UANodeIdCollectionContract))]

	[InterfaceKind(ComInterfaceKind.DualIList, AllowWiderInputs = true)]
	[Collection(typeof(UANodeId))]

	[CLSCompliant(false)]

	[Description("A collection of node IDs.")]

	[SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
	[SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
	[SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
	public interface _UANodeIdCollection
	{
		#region Properties

		/// <summary>
		/// Access is by zero-based position; the setter rejects null, declared with
		/// ArgumentNullException.
		/// </summary>
		[NotNull]
		[InvalidValue(null, typeof(ArgumentNullException))]
		UANodeId this[int index] { [Description("Gets or sets the element at the specified index.")] get; set; }

		int Count { [Description("Gets the number of elements actually contained in the collection.")] get; }

		#endregion

		#region Methods

		[Description("Returns an enumerator that iterates through a collection.")]
		[NotNull]
		System.Collections.IEnumerator GetEnumerator();

		/// <summary>
		/// Item parameters are typed object, widened by AllowWiderInputs on the interface, and each
		/// is declared non-null.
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

		[Description("Removes the first occurrence of a specific object from the collection.")]
		bool Remove([NotNull] object item);

		[Description("Removes the element at the specified index of the collection.")]
		void RemoveAt(int index);

		#endregion
	}

	#endregion
}
