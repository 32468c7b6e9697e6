// ReSharper disable once RedundantUsingDirective - Used only within the CompatibilityWithPreviousImplementation
// ReSharper disable PartialTypeWithSinglePart
namespace BriviNex.BaseLib.Collections.Specialized.ComTypes
{
#if CONTRACTS_FULL
	using System.Diagnostics.Contracts;
#endif
	using System;
	using System.ComponentModel;
	using System.Collections;
	using System.Runtime.InteropServices;
	using BriviNex.BaseLib.Annotations;
	using JetBrains.Annotations;
	using System.Diagnostics.CodeAnalysis;

	// ReSharper disable RedundantNameQualifier

	///// <summary>
	///// A collection of string elements.
	///// </summary>
	[CLSCompliant(false)]
	[ComVisible(true)]
	[Guid("3F6FBA4F-B133-4487-92D7-20EF41C984EE")]
	[Description("A collection of string elements.")]
	[InterfaceKind(ComInterfaceKind.Collection, AllowWiderInputs=true)]
	[Collection(typeof(string))]
	[SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
	[SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
	[SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
#if CONTRACTS_FULL
	[ContractClass(typeof(_StringCollectionContract))]
#endif
	public interface _StringCollection
	{
		/// <summary>
		/// Gets or sets the element at the specified index.
		/// </summary>
		[NotNull]
		string this[int index] { [Description("Gets or sets the element at the specified index.")] get; [CanBeNull] set; }

		/// <summary>
		/// Gets the number of elements actually contained in the collection.
		/// </summary>
		int Count { [Description("Gets the number of elements actually contained in the collection.")] get; }

		/// <summary>	
		/// Returns an enumerator that iterates through a collection.
		/// </summary>
		[NotNull]
		[Description("Returns an enumerator that iterates through a collection.")]
		IEnumerator GetEnumerator();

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
		/// Searches for the specified object and returns the zero-based index of the first occurrence within the entire collection.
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
	}
}
