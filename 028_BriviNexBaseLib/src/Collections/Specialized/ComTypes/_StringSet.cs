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
	/// Represents a set of string values.
	///// </summary>
	[CLSCompliant(false)]
	[ComVisible(true)]
	[Guid("17102801-9710-47F5-AB5B-B58238F791D0")]
	[Description("Represents a set of string values.")]
	[InterfaceKind(ComInterfaceKind.Set, AllowWiderInputs = true)]
	[Set(typeof(string))]
	[SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
	[SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
	[SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
#if CONTRACTS_FULL
	[ContractClass(typeof(_StringSetContract))]
#endif
	public interface _StringSet
	{
		/// <summary>
		/// Gets the number of elements that are contained in a set.
		/// </summary>
		int Count { [Description("Gets the number of elements that are contained in a set.")] get; }

		/// <summary>
		/// Adds the specified element to a set.
		/// </summary>
		[Description("Adds the specified element to a set.")]
		bool Add([CanBeNull] string item);

		/// <summary>
		/// Returns an enumerator that iterates through a set.
		/// </summary>
		[NotNull]
		[Description("Returns an enumerator that iterates through a set.")]
		IEnumerator GetEnumerator();

		/// <summary>
		/// Removes all elements from a set.
		/// </summary>
		[Description("Removes all elements from a set.")]
		void Clear();

		/// <summary>
		/// Determines whether a set contains the specified element.
		/// </summary>
		[Description("Determines whether a set contains the specified element.")]
		bool Contains([CanBeNull] string item);

		/// <summary>
		/// Removes the specified element from a set.
		/// </summary>
		[Description("Removes the specified element from a set.")]
		bool Remove([CanBeNull] string item);

		/// <summary>
		/// Modifies the current set to contain all elements that are present in itself, the specified set, or both.
		/// </summary>
		[Description("Modifies the current set to contain all elements that are present in itself, the specified set, or both.")]
		void UnionWith([NotNull] object other);

		/// <summary>
		/// Modifies the current set to contain only elements that are present in that object and in the specified set.
		/// </summary>
		[Description("Modifies the current set to contain only elements that are present in that object and in the specified set.")]
		void IntersectWith([NotNull] object other);

		/// <summary>
		/// Removes all elements in the specified set from the current set.
		/// </summary>
		[Description("Removes all elements in the specified set from the current set.")]
		void ExceptWith([NotNull] object other);

		/// <summary>
		/// Modifies the current set to contain only elements that are present either in that set or in the specified set, but not both.
		/// </summary>
		[Description("Modifies the current set to contain only elements that are present either in that set or in the specified set, but not both.")]
		void SymmetricExceptWith([NotNull] object other);

		/// <summary>
		/// Determines whether a set is a subset of the specified set.
		/// </summary>
		[Description("Determines whether a set is a subset of the specified set.")]
		bool IsSubsetOf([NotNull] object other);

		/// <summary>
		/// Determines whether a set is a superset of the specified set.
		/// </summary>
		[Description("Determines whether a set is a superset of the specified set.")]
		bool IsSupersetOf([NotNull] object other);

		/// <summary>
		/// Determines whether a set is a proper superset of the specified set.
		/// </summary>
		[Description("Determines whether a set is a proper superset of the specified set.")]
		bool IsProperSupersetOf([NotNull] object other);

		/// <summary>
		/// Determines whether a set is a proper subset of the specified set.
		/// </summary>
		[Description("Determines whether a set is a proper subset of the specified set.")]
		bool IsProperSubsetOf([NotNull] object other);

		/// <summary>
		/// Determines whether the current set and a specified set share common elements.
		/// </summary>
		[Description("Determines whether the current set and a specified set share common elements.")]
		bool Overlaps([NotNull] object other);

		/// <summary>
		/// Determines whether a set and the specified set contain the same elements.
		/// </summary>
		[Description("Determines whether a set and the specified set contain the same elements.")]
		bool SetEquals([NotNull] object other);
	}
}
