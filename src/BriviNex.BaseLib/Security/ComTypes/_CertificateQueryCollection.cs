using System;
using System.Collections;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.BaseLib.Security.ComTypes;

/// <summary>
/// A collection of certificate queries.
/// </summary>
[ComVisible(true)]
[Guid("9DEC581E-A976-4946-AB05-BF95F41304BC")]
[CLSCompliant(false)]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[Collection(typeof(CertificateQuery))]
[InterfaceKind(ComInterfaceKind.Collection, AllowWiderInputs = true)]
[Description("A collection of certificate queries.")]
public interface _CertificateQueryCollection
{
#pragma warning disable 1591

	[Description("Returns a string that represents the current object.")]
	[NotNull]
	string ToString();

	[Description("Determines whether the specified object is equal to the current object.")]
	bool Equals([CanBeNull] object obj);

	[Description("Returns a hash code for the current object.")]
	int GetHashCode();

	[ThrowsNothing]
	[Description("Gets the Type of the current instance.")]
	[CanBeNull]
	Type GetType();

	[NotNull]
	[Testing.InvalidValue(null, typeof(ArgumentException))]
	CertificateQuery this[int index] { [Description("Gets or sets the element at the specified index.")] get; set; }

	int Count { [Description("Gets the number of elements actually contained in the collection.")] get; }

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

	[Description("Removes the first occurrence of a specific object from the collection.")]
	bool Remove([NotNull] object item);

	[Description("Removes the element at the specified index of the collection.")]
	void RemoveAt(int index);

#pragma warning restore 1591
}
