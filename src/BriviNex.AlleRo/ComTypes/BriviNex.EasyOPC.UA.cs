#region Imported Types

using ArgumentException = System.ArgumentException;
using ArgumentNullException = System.ArgumentNullException;
using ArgumentOutOfRangeException = System.ArgumentOutOfRangeException;
using CLSCompliantAttribute = System.CLSCompliantAttribute;
using ComInterfaceType = System.Runtime.InteropServices.ComInterfaceType;
using ComVisibleAttribute = System.Runtime.InteropServices.ComVisibleAttribute;
using Description = System.ComponentModel.DescriptionAttribute;
using DispIdAttribute = System.Runtime.InteropServices.DispIdAttribute;
using Exception = System.Exception;
using GuidAttribute = System.Runtime.InteropServices.GuidAttribute;
using InterfaceTypeAttribute = System.Runtime.InteropServices.InterfaceTypeAttribute;
using Type = System.Type;

#endregion

namespace BriviNex.EasyOpc.UA.ComTypes
{
	#region _UAFieldResultDictionary Interface

	/// <summary>
	/// This is a dictionary where the key is an attribute field, and the value is a value result of that field.
	/// </summary>
	[ComVisible(true), Guid("30ECB8F5-C32F-40F0-BD69-397417BC354A")]
	[CLSCompliant(false)]
	[Description("This is a dictionary where the key is an attribute field, and the value is a value result of that field.")]
	[BaseLib.Annotations.DictionaryAttribute(typeof(object), typeof(object))]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[BaseLib.Annotations.InterfaceKindAttribute(BriviNex.BaseLib.Annotations.ComInterfaceKind.DefaultInterface)]
	public interface _UAFieldResultDictionary
	{
		/// <summary>
		/// Gets or sets the element with the specified key.
		/// </summary>
		/// <param name="key">
		/// The key of the element to get or set.
		/// </param>
		[JetBrains.Annotations.NotNull]
		BaseLib.OperationModel.ValueResult this[[JetBrains.Annotations.NotNull] object key]
		{
			// The getter returns a ValueResult and is annotated never to return null. The key must
			// not be null either. A missing key is handled by the indexer's own lookup rules; use
			// TryGetValue or ContainsKey to test first.
			[Description("Gets or sets the element with the specified key.")]
			get;
			// The setter takes the same non-null key. Assigning to an existing key replaces its
			// result instead of adding a duplicate, so Count stays the same.
			set;
		}

		/// <summary>
		/// Adds an element with the provided key and value to the dictionary.
		/// </summary>
		/// <param name="key">
		/// The key of the element to add.
		/// </param>
		/// <param name="item">
		/// The value of the element to add.
		/// </param>
		[Description("Adds an element with the provided key and value to the dictionary.")]
		void Add([JetBrains.Annotations.NotNull] object key, [JetBrains.Annotations.NotNull] object item);

		/// <summary>
		/// Removes all elements from the collection.
		/// </summary>
		[Description("Removes all elements from the collection.")]
		void Clear();

		/// <summary>
		/// Determines whether the dictionary contains an element with the specified key.
		/// </summary>
		/// <returns>
		/// true if the <see cref="T:System.Collections.Generic.IDictionary"></see> contains an element with the key; otherwise, false.
		/// </returns>
		/// <param name="key">
		/// The key to locate in the <see cref="T:System.Collections.Generic.IDictionary"></see>.
		/// </param>
		[Description("Determines whether the dictionary contains an element with the specified key.")]
		bool ContainsKey([JetBrains.Annotations.NotNull] object key);

		/// <summary>
		/// Gets the number of elements actually contained in the collection.
		/// </summary>
		int Count
		{
			// Counts the field and result pairs now stored. Clear brings this to 0, and Remove of
			// a missing key leaves it unchanged.
			[Description("Gets the number of elements actually contained in the collection.")]
			get;
		}

		/// <summary>
		/// Returns an enumerator that iterates through a collection.
		/// </summary>
		/// <returns>
		/// An <see cref="T:System.Collections.IEnumerator"></see> object that can be used to iterate through the collection.
		/// </returns>
		[Description("Returns an enumerator that iterates through a collection.")]
		[JetBrains.Annotations.NotNull]
		System.Collections.IEnumerator GetEnumerator();

		/// <summary>
		/// Removes the element with the specified key from the collection.
		/// </summary>
		/// <returns>
		/// true if the element is successfully removed; otherwise, false. This method also returns false if <i>key</i> was not found in the collection.
		/// </returns>
		/// <param name="key">
		/// The key of the object to remove.
		/// </param>
		[Description("Removes the element with the specified key from the collection.")]
		bool Remove([JetBrains.Annotations.NotNull] object key);

		/// <summary>
		/// Gets the value associated with the specified key.
		/// </summary>
		/// <returns>
		/// true if the object that implements <see cref="System.Collections.Generic.IDictionary"></see> contains an element with the specified key; otherwise, false.
		/// </returns>
		/// <param name="key">
		/// The key of the value to get.
		/// </param>
		/// <param name="value">
		/// When this method returns, contains the value associated with the specified key, if the key is found; otherwise, the default value for the type of the <i>value</i> parameter. 
		/// This parameter is passed uninitialized.
		/// </param>
		[Description("Gets the value associated with the specified key.")]
		bool TryGetValue([JetBrains.Annotations.NotNull] object key, [JetBrains.Annotations.CanBeNull] out object value);

		/// <summary>
		/// Determines whether the dictionary contains a specific value.
		/// </summary>
		/// <returns>
		/// true if the <i>value</i> parameter is found in the dictionary; otherwise, false.
		/// </returns>
		[Description("Determines whether the dictionary contains a specific value.")]
		bool ContainsValue([JetBrains.Annotations.CanBeNull] object value);

		#region Standard Members
		/// <summary>
		/// Returns a string that represents the current object.
		/// </summary>
		[JetBrains.Annotations.NotNull]
		[Description("Returns a string that represents the current object.")]
		new string ToString();

		/// <summary>
		/// Determines whether the specified object is equal to the current object.
		/// </summary>
		[Description("Determines whether the specified object is equal to the current object.")]
		new bool Equals([JetBrains.Annotations.CanBeNull] object obj);

		/// <summary>
		/// Returns a hash code for the current object.
		/// </summary>
		[Description("Returns a hash code for the current object.")]
		new int GetHashCode();

		/// <summary>
		/// Gets the Type of the current instance.
		/// </summary>
		[JetBrains.Annotations.CanBeNull]
		[Description("Gets the Type of the current instance.")]
		[BaseLib.Annotations.ThrowsNothingAttribute]
		new Type GetType();
		#endregion
	}

	#endregion

	#region _UAExtensionObject Interface

	/// <summary>
	/// An object used to wrap OPC UA complex data types.
	/// </summary>
	[ComVisible(true), Guid("F01EF350-CBBA-46B2-96FA-8590C6568C21")]
	[CLSCompliant(false)]
	[Description("An object used to wrap OPC UA complex data types.")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[BaseLib.Annotations.InterfaceKindAttribute(BriviNex.BaseLib.Annotations.ComInterfaceKind.DispatchInterface)]
	[BaseLib.Annotations.MembersFromAttribute(typeof(BriviNex.BaseLib.ComTypes._Info))]
	public interface _UAExtensionObject
	{
		/// <summary>
		/// Gets or sets the binary body of the extension object.
		/// </summary>
		/// <value>Binary body of the extension object.</value>
		[JetBrains.Annotations.CanBeNull]
		object BinaryBody
		{
			// May return null when the object carries no binary body. This is typed object rather
			// than byte[] so that late-bound clients can read it as a variant.
			[Description("The binary body of the extension object.")]
			get;
			// The property setter is marked as not VB6 compatible. VB6 clients must use
			// SetBinaryBody instead. That method, in turn, is not VBScript compatible, so each
			// client group has exactly one path for setting the binary body.
			[BaseLib.Annotations.VB6CompatibleAttribute(false)]
			set;
		}

		/// <summary>
		/// Sets the binary body of the extension object.
		/// </summary>
		[Description("Sets the binary body of the extension object.")]
		[BaseLib.Annotations.VBScriptCompatibleAttribute(false)]
		void SetBinaryBody([JetBrains.Annotations.CanBeNull] ref byte[] binaryBody);

		/// <summary>
		/// Gets or sets the body (embedded object) of the extension object.
		/// </summary>
		/// <value>Body(embedded object) of the extension object.</value>
		[JetBrains.Annotations.CanBeNull]
		object Body
		{
			// May be null when no embedded object is present. Which body form is in use is
			// reported by ExtensionObjectType.
			[Description("The body (embedded object) of the extension object.")]
			get;
			// Accepts null. SetBody exists alongside this setter for clients that cannot assign
			// object-typed properties, and both must store the same thing.
			set;
		}

		/// <summary>
		/// Sets the body (embedded object) of the extension object.
		/// </summary>
		[Description("Sets the body (embedded object) of the extension object.")]
		void SetBody([JetBrains.Annotations.CanBeNull] object body);

		/// <summary>
		/// Gets or sets the data type encoding node ID for the extension object.
		/// </summary>
		/// <value>Data type encoding node ID.</value>
		[JetBrains.Annotations.NotNull]
		EasyOpc.UA.AddressSpace.UANodeId DataTypeEncodingId
		{
			// Never null. This node ID tells the receiver how to decode the body, so it must match
			// the body form being set.
			[Description("The data type encoding node ID for the extension object.")]
			get;
			// Must be given a non-null node ID, because the getter promises one.
			set;
		}

		/// <summary>
		/// Gets the encoding to use when the deserializing/serializing the body.
		/// </summary>
		UAExtensionObjectType ExtensionObjectType
		{
			// Read-only. The encoding follows from which body was set (binary, XML or embedded
			// object), so it cannot be changed on its own.
			[Description("The encoding to use when the deserializing/serializing the body.")]
			get;
		}

		/// <summary>
		/// Gets or sets the XML body text of the extension object.
		/// </summary>
		/// <value>
		/// The XML body text of the extension object.
		/// </value>
		[JetBrains.Annotations.CanBeNull]
		string XmlBodyText
		{
			// May be null when the body is not in XML form.
			[Description("The XML body text of the extension object.")]
			get;
			// Accepts null. Setting this gives the object an XML body, which ExtensionObjectType
			// then reports.
			set;
		}

		#region Standard Members
		/// <summary>
		/// Returns a string that represents the current object.
		/// </summary>
		[JetBrains.Annotations.NotNull]
		[Description("Returns a string that represents the current object.")]
		new string ToString();

		/// <summary>
		/// Determines whether the specified object is equal to the current object.
		/// </summary>
		[Description("Determines whether the specified object is equal to the current object.")]
		new bool Equals([JetBrains.Annotations.CanBeNull] object obj);

		/// <summary>
		/// Returns a hash code for the current object.
		/// </summary>
		[Description("Returns a hash code for the current object.")]
		new int GetHashCode();

		/// <summary>
		/// Gets the Type of the current instance.
		/// </summary>
		[JetBrains.Annotations.CanBeNull]
		[Description("Gets the Type of the current instance.")]
		[BaseLib.Annotations.ThrowsNothingAttribute]
		new Type GetType();

		/// <summary>
		/// Gets the display string for the current object.
		/// </summary>
		[JetBrains.Annotations.CanBeNull]
		[DispId(0)]
		[BaseLib.Annotations.ImplementedThroughAttribute(typeof(object), "ToString")]
		string DisplayString
		{
			// DispId 0 makes this the default member for late-bound clients, so printing the
			// object in script shows this string. It is served through ToString, so the two must
			// always agree.
			[Description("The display string for the current object.")]
			get;
		}

		/// <summary>
		/// Creates a new object that is a copy of the current instance.
		/// </summary>
		[JetBrains.Annotations.NotNull]
		[Description("Creates a new object that is a copy of the current instance.")]
		object Clone();
		#endregion
	}

	#endregion

	#region _UAIndexRange Interface

	/// <summary>
	/// An index range. Determines a continuous span of elements for a single dimension of an array.
	/// </summary>
	[ComVisible(true), Guid("7EC9D06E-F36E-466E-9213-ADAFFC0B9789")]
	[CLSCompliant(false)]
	[Description("An index range. Determines a continuous span of elements for a single dimension of an array.")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[BaseLib.Annotations.InterfaceKindAttribute(BriviNex.BaseLib.Annotations.ComInterfaceKind.DispatchInterface)]
	[BaseLib.Annotations.MembersFromAttribute(typeof(BriviNex.BaseLib.ComTypes._Info))]
	public interface _UAIndexRange
	{
		/// <summary>
		/// Gets a value indicating whether the index range holds a single integer only.
		/// </summary>
		bool IsSingle
		{
			// True when the range names a single index, that is, when Minimum and Maximum are
			// equal and Span is 1. Read-only, because it follows from the two bounds rather than
			// being set on its own.
			[Description("Determines whether the index range holds a single integer only.")]
			get;
		}

		/// <summary>
		/// Gets or sets the maximum index included in the range (an upper bound).
		/// </summary>
		/// <exception cref="ArgumentOutOfRangeException">The property was set to a negative value.</exception>
		[BaseLib.Annotations.ValueLimits(0, int.MaxValue)]
		int Maximum
		{
			// Inclusive upper bound. The index at Maximum belongs to the range, which is why Span
			// adds one. Both bounds are limited to 0 and above, so a range can never start before
			// the first element.
			[Description("A maximum value of the range (i.e. an upper bound).")]
			get;
			// Setting a negative value throws ArgumentOutOfRangeException. Setting only one bound
			// at a time can pass through a state where the bounds are out of order, so use
			// SetRange when both change.
			[BaseLib.Annotations.Throws(typeof(ArgumentOutOfRangeException))]
			set;
		}

		/// <summary>
		/// Gets or sets the minimum index included in the range (a lower bound).
		/// </summary>
		/// <exception cref="ArgumentOutOfRangeException">The property was set to a negative value.</exception>
		[BaseLib.Annotations.ValueLimits(0, int.MaxValue)]
		int Minimum
		{
			// Inclusive lower bound, with the same 0 to int.MaxValue limits as Maximum. Index 0 is
			// a valid minimum, so a range of 0 to 0 selects the first element.
			[Description("A minimum value of the range (i.e. a lower bound).")]
			get;
			// Setting a negative value throws ArgumentOutOfRangeException. The setter is declared
			// to throw only that exception, so any ordering check against Maximum belongs to
			// SetRange, which also declares ArgumentException.
			[BaseLib.Annotations.Throws(typeof(ArgumentOutOfRangeException))]
			set;
		}

		/// <summary>
		/// Gets the number of elements specified by the range (Maximum - Minimum + 1).
		/// </summary>
		int Span
		{
			// Span is derived, never stored: Maximum - Minimum + 1. For example, Minimum 2 and
			// Maximum 5 give 4 elements (indexes 2, 3, 4 and 5). When Minimum equals Maximum, the
			// span is 1, which is the case IsSingle reports.
			[Description("The number of elements specified by the range (Maximum - Minimum + 1).")]
			get;
		}

		/// <summary>
		/// Modifies the minimum and maximum of the range at the same time.
		/// </summary>
		/// <exception cref="ArgumentException">The method was called with incorrect parameters.</exception>
		/// <exception cref="ArgumentOutOfRangeException">The method was called with a negative value.</exception>
		[Description("Modifies the minimum and maximum of the range at the same time.")]
		[BaseLib.Annotations.Throws(typeof(ArgumentException))]
		[BaseLib.Annotations.Throws(typeof(ArgumentOutOfRangeException))]
		void SetRange([BaseLib.Annotations.ValueLimits(0, int.MaxValue)] int minimum, [BaseLib.Annotations.ValueLimits(0, int.MaxValue)] int maximum);

		#region Standard Members
		/// <summary>
		/// Returns a string that represents the current object.
		/// </summary>
		[JetBrains.Annotations.NotNull]
		[Description("Returns a string that represents the current object.")]
		new string ToString();

		/// <summary>
		/// Determines whether the specified object is equal to the current object.
		/// </summary>
		[Description("Determines whether the specified object is equal to the current object.")]
		new bool Equals([JetBrains.Annotations.CanBeNull] object obj);

		/// <summary>
		/// Returns a hash code for the current object.
		/// </summary>
		[Description("Returns a hash code for the current object.")]
		new int GetHashCode();

		/// <summary>
		/// Gets the Type of the current instance.
		/// </summary>
		[JetBrains.Annotations.CanBeNull]
		[Description("Gets the Type of the current instance.")]
		[BaseLib.Annotations.ThrowsNothingAttribute]
		new Type GetType();

		/// <summary>
		/// Gets the display string for the current object.
		/// </summary>
		[JetBrains.Annotations.CanBeNull]
		[DispId(0)]
		[BaseLib.Annotations.ImplementedThroughAttribute(typeof(object), "ToString")]
		string DisplayString
		{
			// Default member through DispId 0, backed by ToString, so a script that prints a range
			// shows the same text as ToString.
			[Description("The display string for the current object.")]
			get;
		}

		/// <summary>
		/// Creates a new object that is a copy of the current instance.
		/// </summary>
		[JetBrains.Annotations.NotNull]
		[Description("Creates a new object that is a copy of the current instance.")]
		object Clone();
		#endregion
	}

	#endregion

	#region _UAIndexRangeList Interface

	/// <summary>
	/// List of index ranges. Can be used to identify the whole array, a single element of a structure or an array, or a single range of indexes for
	/// arrays.
	/// </summary>
	[ComVisible(true), CLSCompliant(false), Guid("1C890D25-D1FA-49EF-A5DB-077F9176324F")]
	[Description("List of index ranges. Can be used to identify the whole array, a single element of a structure or an array, or a single range of indexes for arrays.")]
	[BaseLib.Annotations.CollectionAttribute(typeof(UAIndexRange))]
	[BaseLib.Annotations.InterfaceKindAttribute(BriviNex.BaseLib.Annotations.ComInterfaceKind.Wrapper, AllowWiderInputs=true)]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface _UAIndexRangeList
	{
		/// <summary>
		/// Gets or sets the element at the specified index.
		/// </summary>
		[BriviNex.BaseLib.Testing.InvalidValue(null, typeof(ArgumentNullException))]
		[JetBrains.Annotations.NotNull]
		UAIndexRange this[int index]
		{
			// Elements are UAIndexRange objects and the getter never returns null. The collection
			// annotation names UAIndexRange as its element type, while the wider-input flag lets
			// Add and Insert take plain object.
			[Description("Gets or sets the element at the specified index.")]
			get;
			// Assigning null throws ArgumentNullException, as the InvalidValue test annotation
			// declares. The list never holds null elements, so the getter can promise a non-null
			// result.
			set;
		}

		/// <summary>
		/// Adds an object to the end of the collection.
		/// </summary>
		[Description("Adds an object to the end of the collection.")]
		void Add([JetBrains.Annotations.NotNull] object item);

		/// <summary>
		/// Removes all elements from the collection.
		/// </summary>
		[Description("Removes all elements from the collection.")]
		void Clear();

		/// <summary>
		/// Determines whether an element is in the collection.
		/// </summary>
		/// <returns>
		/// true if the <see cref="T:System.Collections.IList"></see> contains an element with the specified value; otherwise, false.
		/// </returns>
		[Description("Determines whether an element is in the collection.")]
		bool Contains([JetBrains.Annotations.NotNull] object item);

		/// <summary>
		/// Gets the number of elements actually contained in the collection.
		/// </summary>
		int Count
		{
			// The number of ranges in the list, which is one per dimension or structure level.
			// This is not the element count of the array; ArrayLength and LongArrayLength give
			// that.
			[Description("Gets the number of elements actually contained in the collection.")]
			get;
		}

		/// <summary>
		/// Returns an enumerator that iterates through a collection.
		/// </summary>
		/// <returns>
		/// An <see cref="T:System.Collections.IEnumerator"></see> object that can be used to iterate through the
		/// collection.
		/// </returns>
		[Description("Returns an enumerator that iterates through a collection.")]
		[JetBrains.Annotations.NotNull]
		System.Collections.IEnumerator GetEnumerator();

		/// <summary>
		/// Searches for the specified <i>object</i> and returns the zero-based index of the first occurrence
		/// within the entire collection.
		/// </summary>
		/// <returns>
		/// The zero-based index of the first occurrence of <i>value</i> within the entire collection, if found;
		/// otherwise, -1.
		/// </returns>
		[Description("Searches for the specified object and returns the zero-based index of the first occurrence within the entire collection.")]
		int IndexOf([JetBrains.Annotations.NotNull] object item);

		/// <summary>
		/// Inserts an element into the collection at the specified index.
		/// </summary>
		[Description("Inserts an element into the collection at the specified index.")]
		void Insert(int index, [JetBrains.Annotations.NotNull] object item);

		/// <summary>
		/// Removes the first occurrence of a specific object from the collection.
		/// </summary>
		/// <returns>
		/// true if <i>value</i> was successfully removed from the collection; otherwise, false.
		/// This method also returns false if <i>value</i> is not found in the original collection.
		/// </returns>
		[Description("Removes the first occurrence of a specific object from the collection.")]
		bool Remove([JetBrains.Annotations.NotNull] object item);

		/// <summary>
		/// Removes the element at the specified index of the collection.
		/// </summary>
		[Description("Removes the element at the specified index of the collection.")]
		void RemoveAt(int index);

		/// <summary>
		/// <b>Array</b> form. Gets a 32-bit integer that represents the total number of elements in all the dimensions of the
		/// array described by this index range list.
		/// </summary>
		/// <value>The array length.</value>
		int ArrayLength
		{
			// The total over all dimensions, so it can exceed int.MaxValue even when every single
			// span fits. For example, 1000 x 1000 x 3000 elements is 3,000,000,000, which is above
			// 2,147,483,647. Use LongArrayLength whenever the total may overflow 32 bits.
			[Description("A 32-bit integer that represents the total number of elements in all the dimensions of the array described by this index range list.")]
			get;
		}

		/// <summary>
		/// Gets the index range list expressed as a string that conforms with OPC-UA numeric range string specification.
		/// </summary>
		[JetBrains.Annotations.NotNull]
		string AsString
		{
			// The string must follow the OPC UA numeric range syntax, because it is handed to
			// servers as is. Never null, even for an empty list.
			[Description("The index range list expressed as a string that conforms with OPC-UA numeric range string specification.")]
			get;
		}

		/// <summary>
		/// <b>Array</b> form. Gets a 64-bit integer that represents the total number of elements in all the dimensions of the
		/// array described by this index range list.
		/// </summary>
		/// <value>
		/// A 64-bit integer that represents the total number of elements in all the dimensions of the array 
		/// described by this index range list.
		/// </value>
		[BaseLib.Annotations.VBScriptCompatibleAttribute(false)]
		long LongArrayLength
		{
			// This is the 64-bit form of ArrayLength. It is marked as not VBScript compatible, so
			// script clients see only the 32-bit ArrayLength. Keep both members, because removing
			// either one loses that client group.
			[Description("A 64-bit integer that represents the total number of elements in all the dimensions of the array described by this index range list.")]
			get;
		}

		/// <summary>
		/// Creates a new object that is a copy of the current instance.
		/// </summary>
		[Description("Creates a new object that is a copy of the current instance.")]
		[JetBrains.Annotations.NotNull]
		new object Clone();

		#region Standard Members
		/// <summary>
		/// Returns a string that represents the current object.
		/// </summary>
		[JetBrains.Annotations.NotNull]
		[Description("Returns a string that represents the current object.")]
		new string ToString();

		/// <summary>
		/// Determines whether the specified object is equal to the current object.
		/// </summary>
		[Description("Determines whether the specified object is equal to the current object.")]
		new bool Equals([JetBrains.Annotations.CanBeNull] object obj);

		/// <summary>
		/// Returns a hash code for the current object.
		/// </summary>
		[Description("Returns a hash code for the current object.")]
		new int GetHashCode();

		/// <summary>
		/// Gets the Type of the current instance.
		/// </summary>
		[JetBrains.Annotations.CanBeNull]
		[Description("Gets the Type of the current instance.")]
		[BaseLib.Annotations.ThrowsNothingAttribute]
		new Type GetType();
		#endregion
	}

	#endregion	

	#region _UAKeyValueDictionary Interface

	/// <summary>
	/// A dictionary where the key is an OPC UA qualified name, and the value can be any value valid in OPC UA.
	/// </summary>
	[ComVisible(true), Guid("DC5653A0-EC58-41F3-B719-73EB4A04A154")]
	[CLSCompliant(false)]
	[Description("A dictionary where the key is an OPC UA qualified name, and the value can be any value valid in OPC UA.")]
	[BaseLib.Annotations.DictionaryAttribute(typeof(object), typeof(object))]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[BaseLib.Annotations.InterfaceKindAttribute(BriviNex.BaseLib.Annotations.ComInterfaceKind.DefaultInterface)]
	public interface _UAKeyValueDictionary
	{
		/// <summary>
		/// Gets or sets the element with the specified key.
		/// </summary>
		/// <param name="key">
		/// The key of the element to get or set.
		/// </param>
		[JetBrains.Annotations.NotNull]
		object this[[JetBrains.Annotations.NotNull] object key]
		{
			// Keys must not be null. Values are typed object, so any OPC UA value can be stored,
			// but the indexer is annotated never to return null. Use TryGetValue when a value may
			// be absent.
			[Description("Gets or sets the element with the specified key.")]
			get;
			// Assigning to a key that already exists replaces its value. Add, by contrast, is the
			// call for entries that must be new.
			set;
		}

		/// <summary>
		/// Adds an element with the provided key and value to the dictionary.
		/// </summary>
		/// <param name="key">
		/// The key of the element to add.
		/// </param>
		/// <param name="item">
		/// The value of the element to add.
		/// </param>
		[Description("Adds an element with the provided key and value to the dictionary.")]
		void Add([JetBrains.Annotations.NotNull] object key, [JetBrains.Annotations.NotNull] object item);

		/// <summary>
		/// Removes all elements from the collection.
		/// </summary>
		[Description("Removes all elements from the collection.")]
		void Clear();

		/// <summary>
		/// Determines whether the dictionary contains an element with the specified key.
		/// </summary>
		/// <returns>
		/// true if the <see cref="T:System.Collections.Generic.IDictionary"></see> contains an element with the key; otherwise, false.
		/// </returns>
		/// <param name="key">
		/// The key to locate in the <see cref="T:System.Collections.Generic.IDictionary"></see>.
		/// </param>
		[Description("Determines whether the dictionary contains an element with the specified key.")]
		bool ContainsKey([JetBrains.Annotations.NotNull] object key);

		/// <summary>
		/// Gets the number of elements actually contained in the collection.
		/// </summary>
		int Count
		{
			// The number of key and value pairs now stored. This is 0 after Clear.
			[Description("Gets the number of elements actually contained in the collection.")]
			get;
		}

		/// <summary>
		/// Returns an enumerator that iterates through a collection.
		/// </summary>
		/// <returns>
		/// An <see cref="T:System.Collections.IEnumerator"></see> object that can be used to iterate through the collection.
		/// </returns>
		[Description("Returns an enumerator that iterates through a collection.")]
		[JetBrains.Annotations.NotNull]
		System.Collections.IEnumerator GetEnumerator();

		/// <summary>
		/// Removes the element with the specified key from the collection.
		/// </summary>
		/// <returns>
		/// true if the element is successfully removed; otherwise, false. This method also returns false if <i>key</i> was not found in the collection.
		/// </returns>
		/// <param name="key">
		/// The key of the object to remove.
		/// </param>
		[Description("Removes the element with the specified key from the collection.")]
		bool Remove([JetBrains.Annotations.NotNull] object key);

		/// <summary>
		/// Gets the value associated with the specified key.
		/// </summary>
		/// <returns>
		/// true if the object that implements <see cref="System.Collections.Generic.IDictionary"></see> contains an element with the specified key; otherwise, false.
		/// </returns>
		/// <param name="key">
		/// The key of the value to get.
		/// </param>
		/// <param name="value">
		/// When this method returns, contains the value associated with the specified key, if the key is found; otherwise, the default value for the type of the <i>value</i> parameter. 
		/// This parameter is passed uninitialized.
		/// </param>
		[Description("Gets the value associated with the specified key.")]
		bool TryGetValue([JetBrains.Annotations.NotNull] object key, [JetBrains.Annotations.CanBeNull] out object value);

		/// <summary>
		/// Creates a new object that is a copy of the current instance.
		/// </summary>
		/// <returns>
		/// A new object that is a copy of this instance.
		/// </returns>
		[Description("Creates a new object that is a copy of the current instance.")]
		[JetBrains.Annotations.NotNull]
		object Clone();

		/// <summary>
		/// Determines whether the dictionary contains a specific value.
		/// </summary>
		/// <returns>
		/// true if the <i>value</i> parameter is found in the dictionary; otherwise, false.
		/// </returns>
		[Description("Determines whether the dictionary contains a specific value.")]
		bool ContainsValue([JetBrains.Annotations.CanBeNull] object value);

		#region Standard Members
		/// <summary>
		/// Returns a string that represents the current object.
		/// </summary>
		[JetBrains.Annotations.NotNull]
		[Description("Returns a string that represents the current object.")]
		new string ToString();

		/// <summary>
		/// Determines whether the specified object is equal to the current object.
		/// </summary>
		[Description("Determines whether the specified object is equal to the current object.")]
		new bool Equals([JetBrains.Annotations.CanBeNull] object obj);

		/// <summary>
		/// Returns a hash code for the current object.
		/// </summary>
		[Description("Returns a hash code for the current object.")]
		new int GetHashCode();

		/// <summary>
		/// Gets the Type of the current instance.
		/// </summary>
		[JetBrains.Annotations.CanBeNull]
		[Description("Gets the Type of the current instance.")]
		[BaseLib.Annotations.ThrowsNothingAttribute]
		new Type GetType();
		#endregion
	}

	#endregion	

	#region _UAKeyValuePair Interface

	/// <summary>
	/// Provides an OPC UA key value pair.
	/// </summary>
	[ComVisible(true), Guid("AA44D00D-CA8A-4893-9046-ADAC86691C56")]
	[CLSCompliant(false)]
	[Description("Provides an OPC UA key value pair.")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[BaseLib.Annotations.InterfaceKindAttribute(BriviNex.BaseLib.Annotations.ComInterfaceKind.DispatchInterface)]
	[BaseLib.Annotations.MembersFromAttribute(typeof(BriviNex.BaseLib.ComTypes._Info))]
	public interface _UAKeyValuePair
	{
		/// <summary>
		/// Gets or sets the key.
		/// </summary>
		[JetBrains.Annotations.NotNull]
		EasyOpc.UA.AddressSpace.UAQualifiedName Key
		{
			// The key is an OPC UA qualified name and must never be null.
			[Description("The key of the value.")]
			get;
			// Must be given a non-null qualified name, because the getter promises one.
			set;
		}

		/// <summary>
		/// Gets or sets the value associated with the key.
		/// </summary>
		[JetBrains.Annotations.CanBeNull]
		object Value
		{
			// The value may be null, unlike the key.
			[Description("The value associated with the key.")]
			get;
			// Accepts null. SetValue is the method form of this setter for clients that cannot
			// assign object-typed properties.
			set;
		}

		/// <summary>
		/// Sets the value associated with the key.
		/// </summary>
		[Description("Sets the value associated with the key.")]
		void SetValue([JetBrains.Annotations.CanBeNull] object value);

		/// <summary>
		/// Creates a new object that is a copy of the current instance.
		/// </summary>
		[Description("Creates a new object that is a copy of the current instance.")]
		[JetBrains.Annotations.NotNull]
		object Clone();

		#region Standard Members
		/// <summary>
		/// Returns a string that represents the current object.
		/// </summary>
		[JetBrains.Annotations.NotNull]
		[Description("Returns a string that represents the current object.")]
		new string ToString();

		/// <summary>
		/// Determines whether the specified object is equal to the current object.
		/// </summary>
		[Description("Determines whether the specified object is equal to the current object.")]
		new bool Equals([JetBrains.Annotations.CanBeNull] object obj);

		/// <summary>
		/// Returns a hash code for the current object.
		/// </summary>
		[Description("Returns a hash code for the current object.")]
		new int GetHashCode();

		/// <summary>
		/// Gets the Type of the current instance.
		/// </summary>
		[JetBrains.Annotations.CanBeNull]
		[Description("Gets the Type of the current instance.")]
		[BaseLib.Annotations.ThrowsNothingAttribute]
		new Type GetType();

		/// <summary>
		/// Gets the display string for the current object.
		/// </summary>
		[JetBrains.Annotations.CanBeNull]
		[DispId(0)]
		[BaseLib.Annotations.ImplementedThroughAttribute(typeof(object), "ToString")]
		string DisplayString
		{
			// Default member through DispId 0, backed by ToString.
			[Description("The display string for the current object.")]
			get;
		}
		#endregion
	}
	#endregion	

	#region _UAMethodOutputException Interface

	/// <summary>
	/// The exception that is thrown when an OPC UA method result (output argument) is not valid.
	/// </summary>
	[ComVisible(true), Guid("98B7AE16-7B8E-4868-934A-B5BB38AD0485")]
	[CLSCompliant(false)]
	[Description("The exception that is thrown when an OPC UA method result (output argument) is not valid.")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[BaseLib.Annotations.InterfaceKindAttribute(BriviNex.BaseLib.Annotations.ComInterfaceKind.DispatchInterface)]
	[BaseLib.Annotations.MembersFromAttribute(typeof(_UAResultException))]
	public interface _UAMethodOutputException
	{
		/// <summary>
		/// Gets the method that provided the invalid result.
		/// </summary>
		[BriviNex.BaseLib.Testing.InvalidValue(null, typeof(ArgumentNullException))]
		[JetBrains.Annotations.NotNull]
		EasyOpc.UA.AddressSpace.UANodeId MethodNodeId
		{
			// Never null. The InvalidValue annotation records that constructing this exception
			// with a null node ID throws ArgumentNullException.
			[Description("Gets the method that provided the invalid result.")]
			get;
		}

		/// <summary>
		/// Gets the index of the argument that causes this exception.
		/// </summary>
		int ArgumentIndex
		{
			// The index of the output argument that failed the check. This is read-only, and it is
			// set when the exception is created.
			[Description("Gets the index of the argument that causes this exception.")]
			get;
		}

		#region Standard Members
		/// <summary>
		/// Returns a string that represents the current object.
		/// </summary>
		[JetBrains.Annotations.NotNull]
		[Description("Returns a string that represents the current object.")]
		new string ToString();

		/// <summary>
		/// Determines whether the specified object is equal to the current object.
		/// </summary>
		[Description("Determines whether the specified object is equal to the current object.")]
		new bool Equals([JetBrains.Annotations.CanBeNull] object obj);

		/// <summary>
		/// Returns a hash code for the current object.
		/// </summary>
		[Description("Returns a hash code for the current object.")]
		new int GetHashCode();

		/// <summary>
		/// Gets the Type of the current instance.
		/// </summary>
		[JetBrains.Annotations.CanBeNull]
		[Description("Gets the Type of the current instance.")]
		[BaseLib.Annotations.ThrowsNothingAttribute]
		new Type GetType();

		/// <summary>
		/// Gets the display string for the current object.
		/// </summary>
		[JetBrains.Annotations.CanBeNull]
		[DispId(0)]
		[BaseLib.Annotations.ImplementedThroughAttribute(typeof(object), "ToString")]
		string DisplayString
		{
			// Default member through DispId 0, backed by ToString, so scripts that print the
			// exception get its string form.
			[Description("The display string for the current object.")]
			get;
		}

		/// <summary>
		/// Gets a message that describes the current exception.
		/// </summary>
		[JetBrains.Annotations.CanBeNull]
		string Message
		{
			// May be null.
			[Description("Gets a message that describes the current exception.")]
			get;
		}

		/// <summary>
		/// Gets a string representation of the immediate frames on the call stack.
		/// </summary>
		[JetBrains.Annotations.CanBeNull]
		string StackTrace
		{
			// Null until the exception has been thrown.
			[Description("Gets a string representation of the immediate frames on the call stack.")]
			get;
		}

		/// <summary>
		/// Gets or sets a link to the help file associated with this exception.
		/// </summary>
		[JetBrains.Annotations.CanBeNull]
		string HelpLink
		{
			// May be null. This is one of only two writable members of the exception.
			[Description("Gets or sets a link to the help file associated with this exception.")]
			get;
			// Accepts null.
			set;
		}

		/// <summary>
		/// Gets or sets the name of the application or the object that causes the error.
		/// </summary>
		[JetBrains.Annotations.CanBeNull]
		string Source
		{
			// May be null.
			[Description("Gets or sets the name of the application or the object that causes the error.")]
			get;
			// Accepts null.
			set;
		}

		/// <summary>
		/// Gets the Exception instance that caused the current exception.
		/// </summary>
		[JetBrains.Annotations.CanBeNull]
		Exception InnerException
		{
			// Null when this exception was not caused by another one.
			[Description("Gets the Exception instance that caused the current exception.")]
			get;
		}

		/// <summary>
		/// Gets the method that throws the current exception.
		/// </summary>
		[JetBrains.Annotations.CanBeNull]
		System.Reflection.MethodBase TargetSite
		{
			// May be null, for example before the exception has been thrown.
			[Description("Gets the method that throws the current exception.")]
			get;
		}

		/// <summary>
		/// Returns the Exception that is the root cause of one or more subsequent exceptions.
		/// </summary>
		[JetBrains.Annotations.CanBeNull]
		[Description("Returns the Exception that is the root cause of one or more subsequent exceptions.")]
		new Exception GetBaseException();

		/// <summary>
		/// Sets the SerializationInfo with information about the exception.
		/// </summary>
		/// <exception cref="ArgumentNullException">The <i>info</i> parameter is a null reference (<b>Nothing</b> in Visual Basic).</exception>
		/// <exception cref="System.Runtime.Serialization.SerializationException">The class name is a null reference (<b>Nothing</b> in Visual Basic) or
		/// <see cref="P:Exception.HResult"></see> is zero (0).</exception>
		[Description("Sets the SerializationInfo with information about the exception.")]
		[BaseLib.Annotations.Throws(typeof(ArgumentNullException))]
		[BaseLib.Annotations.Throws(typeof(System.Runtime.Serialization.SerializationException))]
		[BaseLib.Annotations.VBScriptCompatibleAttribute(false)]
		void GetObjectData([JetBrains.Annotations.NotNull] System.Runtime.Serialization.SerializationInfo info,
			System.Runtime.Serialization.StreamingContext context);

		/// <summary>
		/// Gets a collection of key/value pairs that provide additional user-defined information about the exception.
		/// </summary>
		[JetBrains.Annotations.NotNull]
		[BaseLib.Annotations.ElementsCanBeNullAttribute]
		global::BriviNex.BaseLib.Collections.ComTypes._Dictionary Data
		{
			// The dictionary itself is never null, but its entries may hold null values, as
			// ElementsCanBeNull declares.
			[Description("Gets a collection of key/value pairs that provide additional user-defined information about the exception.")]
			get;
		}

		/// <summary>
		/// Gets HRESULT, a coded numerical value that is assigned to a specific exception.
		/// </summary>
		int HResult
		{
			// Exposed as read-only on this interface. Clients cannot change the HRESULT that they
			// see.
			[Description("Gets or sets HRESULT, a coded numerical value that is assigned to a specific exception.")]
			get;
		}
		#endregion
	}

	#endregion	

	#region _UAMonitoringParameters Interface

	/// <summary>
	/// Contains monitoring parameters (such as the sampling interval, and optional data change or event filter).
	/// </summary>
	[ComVisible(true), Guid("2037F99C-D57F-46B9-A7D1-6EFFCAA6A2C8")]
	[CLSCompliant(false)]
	[Description("Contains monitoring parameters (such as the sampling interval, and optional data change or event filter).")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[BaseLib.Annotations.InterfaceKindAttribute(BriviNex.BaseLib.Annotations.ComInterfaceKind.DispatchInterface)]
	[BaseLib.Annotations.MembersFromAttribute(typeof(BriviNex.BaseLib.ComTypes._Parameters))]
	public interface _UAMonitoringParameters
	{
		/// <summary>
		/// Gets or sets a symbolic name of the current parameter combination if it has a standard name. Empty otherwise.
		/// </summary>
		[JetBrains.Annotations.NotNull]
		string StandardName
		{
			// Never null. When the current parameter combination has no standard name, this
			// returns an empty string, and the getter is declared to throw nothing.
			[Description("A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.")]
			[BaseLib.Annotations.ThrowsNothingAttribute]
			get;
			// Accepts null, as the CanBeNull annotation on the setter allows. A name that is not
			// recognised as a standard name throws ArgumentException.
			[JetBrains.Annotations.CanBeNull]
			[BaseLib.Annotations.Throws(typeof(ArgumentException))]
			set;
		}

		/// <summary>
		/// Gets or sets the optional data change filter used by the MonitoredItem.
		/// </summary>
		[JetBrains.Annotations.CanBeNull]
		UADataChangeFilter DataChangeFilter
		{
			// Optional. Null means no data change filter is sent.
			[Description("Optional data change filter. Defines the conditions under which a data change notification should be reported.")]
			get;
			// Accepts null.
			set;
		}

		/// <summary>
		/// Gets or sets the value that specifies whether to discard the oldest notification when a new notification is to be queued into a full queue.
		/// </summary>
		bool DiscardOldest
		{
			// Applies only when the queue is full. True drops the oldest queued notification to
			// make room; false drops a newer one instead.
			[Description("Specifies whether to discard the oldest notification when a new notification is to be queued into a full queue.")]
			get;
			// Has an effect only when QueueSize lets notifications queue up.
			set;
		}

		/// <summary>
		/// Gets or sets name of the encoding that the Server should use when returning the value attribute of a variable.
		/// </summary>
		[JetBrains.Annotations.NotNull]
		EasyOpc.UA.AddressSpace.UAQualifiedName EncodingName
		{
			// Never null. This is a qualified name telling the server which encoding to return the
			// Value attribute in.
			[Description("Name of the encoding that the server should use when returning the Value attribute of a variable.")]
			get;
			// Null throws ArgumentNullException, which keeps the getter's non-null promise.
			[BaseLib.Annotations.Throws(typeof(ArgumentNullException))]
			set;
		}

		/// <summary>
		/// Gets or sets the event filter used by the MonitoredItem.
		/// </summary>
		[JetBrains.Annotations.CanBeNull]
		UAEventFilter EventFilter
		{
			// Optional. Null means no event filter is sent.
			[Description("Optional event filter. Defines the conditions under which an event notification should be reported.")]
			get;
			// Accepts null.
			set;
		}

		/// <summary>
		/// Gets or sets the filter used by the Server to determine if the MonitoredItem should generate a Notification.
		/// </summary>
		[JetBrains.Annotations.CanBeNull]
		object Filter
		{
			// A general-purpose filter slot typed object. It may be null.
			[Description("A filter used by the Server to determine if the MonitoredItem should generate a Notification.")]
			get;
			// Accepts null. SetFilter is the method form of this setter for clients that cannot
			// assign object-typed properties.
			set;
		}

		/// <summary>
		/// Sets the filter used by the Server to determine if the MonitoredItem should generate a Notification.
		/// </summary>
		[Description("Sets a filter used by the Server to determine if the MonitoredItem should generate a Notification.")]
		void SetFilter([JetBrains.Annotations.CanBeNull] object filter);

		/// <summary>
		/// Gets or sets the requested size for the MonitoredItem queue.
		/// </summary>
		/// <value>The queue size.</value>
		/// <exception cref="ArgumentOutOfRangeException"><i>value</i> is negative.</exception>
		[BaseLib.Annotations.ValueLimits(0, int.MaxValue)]
		int QueueSize
		{
			// The requested queue size, with 0 accepted as the lowest value. The value is a
			// request sent to the server.
			[Description("The requested size of the MonitoredItem queue.")]
			get;
			// A negative value throws ArgumentOutOfRangeException. Unlike SamplingInterval, -1 is
			// rejected here.
			[BaseLib.Annotations.Throws(typeof(ArgumentOutOfRangeException))]
			set;
		}

		/// <summary>
		/// Gets or sets the fastest rate at which the monitored items should be
		/// accessed and evaluated (in milliseconds).
		/// </summary>
		/// <value>The sampling interval.</value>
		/// <exception cref="ArgumentOutOfRangeException"><i>value</i> is out of range.</exception>
		[BaseLib.Annotations.ValueLimits(-1, int.MaxValue)]
		int SamplingInterval
		{
			// The lowest accepted sampling interval is -1, not 0 as on the other limited members
			// here, so a check copied from QueueSize or the index range bounds would wrongly
			// reject -1. Values below -1 throw ArgumentOutOfRangeException. The value is in
			// milliseconds, so 500 asks for evaluation at most twice per second.
			[Description("The fastest rate at which the monitored items should be accessed and evaluated (in milliseconds).")]
			get;
			// The setter enforces the -1 to int.MaxValue range and throws
			// ArgumentOutOfRangeException outside it, for example at -2. Keep the ValueLimits
			// annotation and the thrown exception in step, because clients are told the range
			// through both.
			[BaseLib.Annotations.Throws(typeof(ArgumentOutOfRangeException))]
			set;
		}

		/// <summary>
		/// Creates a new object that is a copy of the current instance.
		/// </summary>
		/// <returns>
		/// A new object that is a copy of this instance.
		/// </returns>
		[Description("Creates a new object that is a copy of the current instance.")]
		[JetBrains.Annotations.NotNull]
		new object Clone();

		#region Standard Members
		/// <summary>
		/// Returns a string that represents the current object.
		/// </summary>
		[JetBrains.Annotations.NotNull]
		[Description("Returns a string that represents the current object.")]
		new string ToString();

		/// <summary>
		/// Determines whether the specified object is equal to the current object.
		/// </summary>
		[Description("Determines whether the specified object is equal to the current object.")]
		new bool Equals([JetBrains.Annotations.CanBeNull] object obj);

		/// <summary>
		/// Returns a hash code for the current object.
		/// </summary>
		[Description("Returns a hash code for the current object.")]
		new int GetHashCode();

		/// <summary>
		/// Gets the Type of the current instance.
		/// </summary>
		[JetBrains.Annotations.CanBeNull]
		[Description("Gets the Type of the current instance.")]
		[BaseLib.Annotations.ThrowsNothingAttribute]
		new Type GetType();

		/// <summary>
		/// Gets the display string for the current object.
		/// </summary>
		[JetBrains.Annotations.CanBeNull]
		[DispId(0)]
		[BaseLib.Annotations.ImplementedThroughAttribute(typeof(object), "ToString")]
		string DisplayString
		{
			// Default member through DispId 0, backed by ToString.
			[Description("The display string for the current object.")]
			get;
		}
		#endregion
	}
	#endregion	
}
