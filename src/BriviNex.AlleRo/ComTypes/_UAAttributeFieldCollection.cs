/*
 * Declares the COM-visible collection contract for UAAttributeField elements, with access by
 * position, search by element and a lookup by operand. As an IUnknown-based interface, its vtable
 * follows declaration order, so members must not be reordered or inserted once clients are
 * compiled against it. The indexer is typed UAAttributeField, while Add, Contains, IndexOf, Insert
 * and Remove take object. A wrong element type passed to those methods therefore shows up at run
 * time rather than at compile time.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.UA.ComTypes
{
	#region Interface _UAAttributeFieldCollection

	/// <summary>
	/// A collection of attribute fields.
	/// </summary>
	[ComVisible(true)]
	[CLSCompliant(false)]
	[Description("A collection of attribute fields.")]
	[Guid("DB3969A7-EFA7-4DBF-B9BB-917C4E098064")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[InterfaceKind(ComInterfaceKind.Collection, AllowWiderInputs = true)]
	[Collection(typeof(UAAttributeField))]
	public interface _UAAttributeFieldCollection
	{
		[NotNull]
		[Description("Returns a string that represents the current object.")]
		string ToString();
	
		[Description("Determines whether the specified object is equal to the current object.")]
		bool Equals([CanBeNull] object obj);
	
		[Description("Returns a hash code for the current object.")]
		int GetHashCode();
		
		// "For applications using late binding, we recommend that System.Runtime.InteropServices.DispIdAttribute should
		// be explicitly applied to the get and set accessor methods of properties." http://msdn.microsoft.com/en-us/library/dd409393.aspx
		
		[CanBeNull]
		[Description("Gets the Type of the current instance.")]
		[ThrowsNothing]
		Type GetType();
	
		/// <summary>
		/// Elements are declared non-null, and assigning null through the setter is marked to throw
		/// ArgumentNullException.
		/// </summary>
		[InvalidValue(null, typeof(ArgumentNullException))]
		[NotNull]
		UAAttributeField this[int index]
		{
			[Description("Gets or sets the element at the specified index.")]
			get; set;
		}
	
		int Count
		{
			[Description("Gets the number of elements actually contained in the collection.")]
			get;
		}

		/// <summary>
		/// The non-generic IEnumerator returns each element as object, so callers cast it back to
		/// UAAttributeField.
		/// </summary>
		[Description("Returns an enumerator that iterates through a collection.")]
		[NotNull]
		IEnumerator GetEnumerator();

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
		/// The bool result lets callers tell a removal from an absent item without calling Contains
		/// first.
		/// </summary>
		[Description("Removes the first occurrence of a specific object from the collection.")]
		bool Remove([NotNull] object item);

		[Description("Removes the element at the specified index of the collection.")]
		void RemoveAt(int index);

		/// <summary>
		/// Contains is given a field, but this check is given an operand, so it finds a match even
		/// when the stored field is a different object holding that operand.
		/// </summary>
		[Description("Determines whether the collection contains an attribute field with the specified operand.")]
		bool ContainsOperand([NotNull] object operand);
	}

	#endregion
}
