using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using Interop = System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.AddressSpace;
using System.ComponentModel;
using System.Diagnostics.Contracts;

namespace BriviNex.EasyOpc.UA.Navigation.ComTypes
{
	/// <summary>
	/// A collection of browse path elements.
	/// </summary>
	[ComVisible(true)]
	[Description("A collection of browse path elements.")]
	[Guid("3EEAC651-8E16-46E2-A07B-ADE95F8EC36F")]
	[InterfaceKind(ComInterfaceKind.Collection, AllowWiderInputs = true)]
	[SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
	[SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
	[SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
	[CLSCompliant(false)]
	[Collection(typeof(UABrowsePathElement))]
	[ContractClass(typeof(_UABrowsePathElementCollectionContract))]
	public interface _UABrowsePathElementCollection
	{
		/// <summary>
		/// Gets or sets the element at the specified index.
		/// </summary>
		[InvalidValue(null, typeof(ArgumentNullException))]
		[NotNull]
		UABrowsePathElement this[int index]
		{
			// The setter rejects null with ArgumentNullException, and the getter never returns
			// null, so callers can index without a null check.
			[Description("Gets or sets the element at the specified index.")]
			get;
			// Assigning replaces the element at that index in place; the count does not change.
			set;
		}

		/// <summary>
		/// Gets the number of elements actually contained in the collection.
		/// </summary>
		int Count
		{
			// Count is the number of elements actually held, so valid indexes run from zero to
			// Count minus one.
			[Description("Gets the number of elements actually contained in the collection.")]
			get;
		}

		/// <summary>
		/// Returns an enumerator that iterates through a collection.
		/// </summary>
		[Description("Returns an enumerator that iterates through a collection.")]
		[NotNull]
		System.Collections.IEnumerator GetEnumerator();

		/// <summary>
		/// Adds an object to the end of the collection.
		/// </summary>
		[Description("Adds an object to the end of the collection.")]
		void Add([NotNull] object item);

		/// <summary>
		/// Removes all elements from the collection.
		/// </summary>
		[Description("Removes all elements from the collection.")]
		void Clear();

		/// <summary>
		/// Determines whether an element is in the collection.
		/// </summary>
		[Description("Determines whether an element is in the collection.")]
		bool Contains([NotNull] object item);

		/// <summary>
		/// Searches for the specified object and returns the zero-based index of
		/// the first occurrence within the entire collection.
		/// </summary>
		[Description("Searches for the specified object and returns the zero-based index of the first occurrence within the entire collection.")]
		int IndexOf([NotNull] object item);

		/// <summary>
		/// Inserts an element into the collection at the specified index.
		/// </summary>
		[Description("Inserts an element into the collection at the specified index.")]
		void Insert(int index, [NotNull] object item);

		/// <summary>
		/// Removes the first occurrence of a specific object from the collection.
		/// </summary>
		[Description("Removes the first occurrence of a specific object from the collection.")]
		bool Remove([NotNull] object item);

		/// <summary>
		/// Removes the element at the specified index of the collection.
		/// </summary>
		[Description("Removes the element at the specified index of the collection.")]
		void RemoveAt(int index);

		/// <summary>
		/// Determines whether the relative browse path is simple,
		/// i.e. consists only of elements that specify a forward, any hierarchical reference.
		/// </summary>
		bool IsSimple
		{
			// A path is simple only when every element uses a forward, any hierarchical reference;
			// an empty collection has no element that breaks this rule.
			[Description("Determines whether the relative browse path is simple, i.e. consists only of elements that specify a forward, any hierarchical reference.")]
			get;
		}

		/// <summary>
		/// Determines the longest common prefix of the current OPC-UA browse path element collection
		/// and a given OPC-UA browse path element collection.
		/// </summary>
		[Description("Determines the longest common prefix of the current OPC-UA browse path element collection and a given OPC-UA browse path element collection.")]
		[NotNull]
		UABrowsePathElementCollection CommonPrefix([NotNull] object collection2);

		/// <summary>
		/// Determines length of the longest common prefix of the current OPC-UA browse path element collection
		/// and a given OPC-UA browse path element collection.
		/// </summary>
		[Description("Determines length of the longest common prefix of the current OPC-UA browse path element collection and a given OPC-UA browse path element collection.")]
		int CommonPrefixLength([NotNull] object collection2);

		/// <summary>
		/// Formats the browse path element into a string.
		/// </summary>
		[Description("Formats the browse path element into a string.")]
		[NotNull]
		[SuppressMessage("Microsoft.Design", "CA1054:UriParametersShouldNotBeStrings")]
		[SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames")]
		string Format([CanBeNull] String defaultNamespaceUriString);

		/// <summary>
		/// Determines whether a given OPC-UA browse path element collection
		/// is a prefix of the current browse path element collection.
		/// </summary>
		[Description("Determines whether a given OPC-UA browse path element collection is a prefix of the current browse path element collection.")]
		bool IsPrefix([NotNull] object prefix);

		/// <summary>
		/// Converts the current relative path to a sequence of qualified names.
		/// </summary>
		[NotNull]
		[Description("Converts the current relative path to a sequence of qualified names.")]
		UAQualifiedNameCollection ToUAQualifiedNameCollection();
	}

}
