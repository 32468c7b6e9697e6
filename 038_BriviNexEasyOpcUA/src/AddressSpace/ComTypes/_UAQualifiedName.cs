/*
 * Declares COM-visible, late-binding interfaces for a namespace-qualified name and for a list of
 * such names. A qualified name pairs a namespace URI string with a name part, and ExpandedText and
 * Format give text forms of the whole name. The list interface mirrors the other address-space
 * lists, with index-based access and object-typed item arguments declared non-null. Neither
 * interface holds state of its own; implementing classes provide it.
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
	#region Interface _UAQualifiedName

	// Only include the methods necessary for late-binding ("dispinterface" convention in IDL).
	// Do not include the methods for early binding ("interface" convention in IDL).
	[ComVisible(true)]
	[Guid("C33E897C-F0F5-4ADD-B836-1904602FF0CF")]
	[ContractClass(typeof(_UAQualifiedNameContract))]

	[InterfaceKind(ComInterfaceKind.DispatchOnly)]
	[MembersFrom(typeof(_Info))]

	[CLSCompliant(false)]

	[Description("An OPC-UA name qualified by a namespace.")]

	[SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
	[SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
	public interface _UAQualifiedName
	{
		#region Properties

		/// <summary>
		/// Dispatch Id 0 makes this the default member for late-bound clients; it is read-only and
		/// may be null.
		/// </summary>
		[DispId(0)]
		[CanBeNull]
		string DisplayString { [Description("The display string for the current object.")] get; }

		/// <summary>
		/// Unlike the node Id, the namespace here is given only as a URI string, with no index
		/// property; the setter accepts null, while reads are declared non-null.
		/// </summary>
		[NotNull, SuppressMessage("Microsoft.Design", "CA1056:UriPropertiesShouldNotBeStrings")]
		string NamespaceUriString { [Description("Namespace URI string. Determines the namespace of the qualified name.")] get; [param: CanBeNull] set; }

		/// <summary>
		/// Holds the unqualified part of the name; the setter accepts null, while reads are
		/// declared never to return null.
		/// </summary>
		[NotNull]
		string Name { [Description("The name part of the qualified name (the part without namespace qualification).")] get; [param: CanBeNull] set; }

		/// <summary>
		/// Read-only; this tests the qualified name value and is separate from the reference being
		/// null.
		/// </summary>
		bool IsNull { [Description("Determines whether the OPC-UA qualified name is null.")] get; }

		/// <summary>
		/// Text form of the whole qualified name; settable, with the same null rule as the two
		/// parts.
		/// </summary>
		[NotNull]
		string ExpandedText { [Description("Expanded text of the qualified name.")] get; [param: CanBeNull] set; }

		#endregion

		#region Methods

		/// <summary>
		/// Redeclared so that late-bound clients can reach the runtime type through dispatch; the
		/// result may be null.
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
		/// The default namespace URI argument may be null; the formatted string is declared never
		/// to be null.
		/// </summary>
		[Description("Formats the qualified name object into a string.")]
		[NotNull, SuppressMessage("Microsoft.Design", "CA1054:UriParametersShouldNotBeStrings")]
		[SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames")]
		string Format([CanBeNull] string defaultNamespaceUriString);

		#endregion
	}

	#endregion

	#region Interface _UAQualifiedNameCollection

	// Only include the methods necessary for late-binding ("dispinterface" convention in IDL).
	// Do not include the methods for early binding ("interface" convention in IDL).
	[ComVisible(true)]
	[Guid("41932E02-2889-404A-B769-6557B74B6B87")]
	[ContractClass(typeof(_UAQualifiedNameCollectionContract))]

	[InterfaceKind(ComInterfaceKind.DualIList, AllowWiderInputs = true)]
	[Collection(typeof(UAQualifiedName))]

	[CLSCompliant(false)]

	[Description("A collection of qualified names.")]

	[SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
	[SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
	[SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
	public interface _UAQualifiedNameCollection
	{
		#region Properties

		/// <summary>
		/// Access is by zero-based position; the setter rejects null, declared with
		/// ArgumentNullException.
		/// </summary>
		[NotNull]
		[InvalidValue(null, typeof(ArgumentNullException))]
		UAQualifiedName this[int index] { [Description("Gets or sets the element at the specified index.")] get; set; }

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

		/// <summary>
		/// The result reports whether a name was removed; only the first match goes, so later
		/// duplicates remain.
		/// </summary>
		[Description("Removes the first occurrence of a specific object from the collection.")]
		bool Remove([NotNull] object item);

		[Description("Removes the element at the specified index of the collection.")]
		void RemoveAt(int index);

		#endregion
	}

	#endregion
}
