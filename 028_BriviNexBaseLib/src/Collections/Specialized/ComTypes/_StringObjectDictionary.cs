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
	/// A dictionary of arbitrary objects, keyed by a string.
	///// </summary>
	[CLSCompliant(false)]
	[ComVisible(true)]
	[Guid("BD4B59CF-3F6C-4A6D-A225-A5B00D7F8FD1")]
	[Description("A dictionary of arbitrary objects, keyed by a string.")]
	[InterfaceKind(ComInterfaceKind.Dictionary)]
	[Dictionary(typeof(string), typeof(object))]
	[SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
	[SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
	[SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
#if CONTRACTS_FULL
	[ContractClass(typeof(_StringObjectDictionaryContract))]
#endif
	public interface _StringObjectDictionary
	{
		/// <summary>
		/// Gets the element with the specified key.
		/// </summary>
		[NotNull]
		object this[[CanBeNull] string key] { [Description("Gets the element with the specified key.")] get; }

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
		/// Adds an element with the provided key and value to the dictionary.
		/// </summary>
		[Description("Adds an element with the provided key and value to the dictionary.")]
		void Add([CanBeNull] string key, [NotNull] object item);

		/// <summary>
		/// Removes all elements from the collection.
		/// </summary>
		[Description("Removes all elements from the collection.")]
		void Clear();

		/// <summary>
		/// Determines whether the dictionary contains an element with the specified key.
		/// </summary>
		[Description("Determines whether the dictionary contains an element with the specified key.")]
		bool ContainsKey([CanBeNull] string key);

		/// <summary>
		/// Removes the element with the specified key from the collection.
		/// </summary>
		[Description("Removes the element with the specified key from the collection.")]
		bool Remove([CanBeNull] string key);

		/// <summary>
		/// Gets the value associated with the specified key.
		/// </summary>
		[Description("Gets the value associated with the specified key.")]
		[SuppressMessage("Microsoft.Design", "CA1007:UseGenericsWhereAppropriate")]
		bool TryGetValue([CanBeNull] string key, [CanBeNull] out object value);
	}
}
