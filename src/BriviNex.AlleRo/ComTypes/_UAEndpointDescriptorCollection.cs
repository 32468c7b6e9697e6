namespace BriviNex.EasyOpc.UA.ComTypes
{
	/// <summary>
	/// A collection of OPC UA endpoint descriptors.
	/// </summary>
	[System.CLSCompliant(false)]
	[System.Runtime.InteropServices.ComVisible(true)]
	[System.ComponentModel.Description("A collection of OPC UA endpoint descriptors.")]
	[System.Runtime.InteropServices.Guid("B62C28B1-A42F-400C-8C82-D6BE8EEE6455")]
	[System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
	[BriviNex.BaseLib.Annotations.Collection(typeof(UAEndpointDescriptor))]
	[BriviNex.BaseLib.Annotations.InterfaceKind(BriviNex.BaseLib.Annotations.ComInterfaceKind.ImplementableOnly, AllowWiderInputs = true)]
	public interface _UAEndpointDescriptorCollection
	{
		/// <summary>
		/// Returns a string that represents the current object.
		/// </summary>
		/// <returns>A string that represents the current object.</returns>
		[JetBrains.Annotations.NotNull]
		[System.ComponentModel.Description("Returns a string that represents the current object.")]
		// ReSharper disable once BuiltInTypeReferenceStyle
		string ToString();

		/// <summary>
		/// Determines whether the specified object is equal to the current object.
		/// </summary>
		/// <param name="obj"> Another object to compare to. </param>
		/// <returns> <c>True</c> if the specified object is equal to the current object; otherwise, <c>false</c>. </returns>
		[System.ComponentModel.Description("Determines whether the specified object is equal to the current object.")]
		bool Equals([JetBrains.Annotations.CanBeNull] object obj);

		/// <summary>
		/// Returns a hash code for the current object.
		/// </summary>
		/// <returns> A hash code for the current object. </returns>
		[System.ComponentModel.Description("Returns a hash code for the current object.")]
		int GetHashCode();

		/// <summary>
		/// Gets the System.Type of the current instance.
		/// </summary>
		/// <returns> The exact runtime type of the current instance. </returns>
		[JetBrains.Annotations.CanBeNull]
		[System.ComponentModel.Description("Gets the Type of the current instance.")]
		[BriviNex.BaseLib.Annotations.ThrowsNothing]
		new System.Type GetType();

		// ReSharper disable MemberHidesStaticFromOuterClass

		/// <summary>
		/// Gets or sets the element at the specified index.
		/// </summary>
		/// <param name="index">The zero-based index of the element to get or set.</param>
		/// <returns> The element at the specified index. </returns>
		/// <exception cref="System.ArgumentOutOfRangeException"> Index ; Argument is out of range.</exception>
		// ReSharper disable once InconsistentNaming
		[JetBrains.Annotations.NotNull]
		[BriviNex.BaseLib.Testing.InvalidValue(null, typeof(System.ArgumentNullException))]
		UAEndpointDescriptor this[int index]
		{
			// Null elements are rejected with ArgumentNullException, so reading by index never
			// returns null; an index outside 0 to Count-1 throws ArgumentOutOfRangeException.
			[System.ComponentModel.Description("Gets or sets the element at the specified index.")]
			get;
			// Replacing an element keeps Count unchanged.
			set;
		}
		// ReSharper restore MemberHidesStaticFromOuterClass

		/// <summary>
		/// Gets the number of elements actually contained in the collection.
		/// </summary>
		int Count
		{
			// Count is the number of elements actually stored, not a capacity; valid indexes are 0
			// to Count-1, so an empty collection accepts no index.
			[System.ComponentModel.Description("Gets the number of elements actually contained in the collection.")]
			get;
		}

		/// <summary>
		/// Returns an enumerator that iterates through a collection.
		/// </summary>
		/// <returns>An <see cref="System.Collections.IEnumerator"/> object that can be used to iterate through the collection.</returns>
		[JetBrains.Annotations.NotNull]
		[System.ComponentModel.Description("Returns an enumerator that iterates through a collection.")]
		System.Collections.IEnumerator GetEnumerator();

		// ReSharper disable InconsistentNaming

		/// <summary>
		/// Adds an object to the end of the collection.
		/// </summary>
		/// <param name="item">The object to be added to the end of the collection.</param>
		/// <exception cref="System.NotSupportedException"> The collection is read-only.-or- The collection has a fixed size. </exception>
		[System.ComponentModel.Description("Adds an object to the end of the collection.")]
		void Add([JetBrains.Annotations.NotNull] object item);
		// ReSharper restore InconsistentNaming

		/// <summary>
		/// Removes all elements from the collection.
		/// </summary>
		[System.ComponentModel.Description("Removes all elements from the collection.")]
		void Clear();

		/// <summary>
		/// Determines whether an element is in the collection.
		/// </summary>
		/// <param name="item">The item.</param>
		/// <returns>
		/// <c>true</c> if the item is found in the collection; otherwise, <c>false</c>.
		/// </returns>
		[System.ComponentModel.Description("Determines whether an element is in the collection.")]
		bool Contains([JetBrains.Annotations.NotNull] object item);

		/// <summary>
		/// Searches for the specified object and returns the zero-based index of the first occurrence within the entire collection.
		/// </summary>
		/// <param name="item">The object to locate in the collection. The value can be null for reference types.</param>
		/// <returns>The zero-based index of the first occurrence of <paramref name="item"/> within the entire collection, if found; otherwise, -1.</returns>
		[System.ComponentModel.Description("Searches for the specified object and returns the zero-based index of the first occurrence within the entire collection.")]
		int IndexOf([JetBrains.Annotations.NotNull] object item);

		// ReSharper disable InconsistentNaming

		/// <summary>
		/// Inserts an element into the collection at the specified index.
		/// </summary>
		/// <param name="index">The zero-based index at which item should be inserted.</param>
		/// <param name="item">The object to insert. The value can be null for reference types.</param>
		/// <exception cref="System.ArgumentOutOfRangeException">Index ; Argument is out of range.</exception>
		/// <exception cref="System.NotSupportedException"> The collection is read-only.-or- The collection has a fixed size. </exception>
		[System.ComponentModel.Description("Inserts an element into the collection at the specified index.")]
		void Insert(int index, [JetBrains.Annotations.NotNull] object item);
		// ReSharper restore InconsistentNaming

		/// <summary>
		/// Removes the first occurrence of a specific object from the collection.
		/// </summary>
		/// <param name="item">The object to remove from the collection. The value can be null for reference types.</param>
		/// <returns><c>true</c> if an element was removed from the collection; otherwise, <c>false</c>.</returns>
		/// <exception cref="System.NotSupportedException"> The collection is read-only.-or- The collection has a fixed size. </exception>
		[System.ComponentModel.Description("Removes the first occurrence of a specific object from the collection.")]
		bool Remove([JetBrains.Annotations.NotNull] object item);

		/// <summary>
		/// Removes the element at the specified index of the collection.
		/// </summary>
		/// <param name="index">The zero-based index of the element to remove from the collection.</param>
		/// <exception cref="System.ArgumentOutOfRangeException">Index ; Argument is out of range.</exception>
		/// <exception cref="System.NotSupportedException"> The collection is read-only.-or- The collection has a fixed size. </exception>
		[System.ComponentModel.Description("Removes the element at the specified index of the collection.")]
		void RemoveAt(int index);

		/// <summary>
		/// Creates a new object that is a copy of the current instance.
		/// </summary>
		/// <returns> A copy of this EasyOPC.UA.UAEndpointDescriptorCollection object. </returns>
		[JetBrains.Annotations.NotNull]
		[System.ComponentModel.Description("Creates a new object that is a copy of the current instance.")]
		object Clone();
	}
}
