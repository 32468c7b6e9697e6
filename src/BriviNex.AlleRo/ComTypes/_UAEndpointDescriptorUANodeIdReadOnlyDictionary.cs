namespace BriviNex.EasyOpc.UA.ComTypes
{
	// ReSharper disable once InconsistentNaming
	/// <summary>
	/// This is a read-only dictionary where the key is an OPC UA endpoint descriptor, and the value is a an OPC UA node ID.
	/// </summary>
	[System.CLSCompliant(false)]
	[System.Runtime.InteropServices.ComVisible(true)]
	[System.ComponentModel.Description("This is a read-only dictionary where the key is an OPC UA endpoint descriptor, and the value is a an OPC UA node ID.")]
	[System.Runtime.InteropServices.Guid("49652E16-8921-4980-B090-A16B2B5AFD4F")]
	[System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
	[BriviNex.BaseLib.Annotations.Dictionary(typeof(object), typeof(object))]
	[BriviNex.BaseLib.Annotations.InterfaceKind(BriviNex.BaseLib.Annotations.ComInterfaceKind.ExportOnlyInternal)]
	// ReSharper disable once InconsistentNaming
	public interface _UAEndpointDescriptorUANodeIdReadOnlyDictionary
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

		// ReSharper disable once InconsistentNaming
		/// <summary>
		/// Gets the element with the specified key.
		/// </summary>
		/// <param name="key">The key of the element to get.</param>
		/// <returns>The element with the specified key.</returns>
		/// <exception cref="System.ArgumentNullException"> Key.</exception>
		/// <exception cref="System.Collections.Generic.KeyNotFoundException"> The property is retrieved and key does not exist in the collection.</exception>
		[JetBrains.Annotations.NotNull]
		BriviNex.EasyOpc.UA.AddressSpace.UANodeId this[[JetBrains.Annotations.NotNull] object key]
		{
			// ReSharper disable once InconsistentNaming
			[System.ComponentModel.Description("Gets the element with the specified key.")]
			get;
		}

		/// <summary>
		/// Gets the number of elements actually contained in the collection.
		/// </summary>
		int Count
		{
			// Read-only, so Count stays fixed for the life of the dictionary.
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

		/// <summary>
		/// Determines whether the dictionary contains an element with the specified key.
		/// </summary>
		/// <param name="key">The key to locate in the dictionary.</param>
		/// <returns><c>True</c> if the dictionary contains an element with the specified key; otherwise, <c>false</c>.</returns>
		/// <exception cref="System.ArgumentNullException">Key.</exception>
		[System.ComponentModel.Description("Determines whether the dictionary contains an element with the specified key.")]
		// ReSharper disable once InconsistentNaming
		bool ContainsKey([JetBrains.Annotations.NotNull] object key);

		/// <summary>
		/// Gets the value associated with the specified key.
		/// </summary>
		/// <param name="key">The key whose value to get.</param>
		/// <param name="value">When this method returns, contains the value associated with the specified key, if the key is found; otherwise, the default value for the type of the <paramref name="value" /> parameter.</param>
		/// <returns><c>True</c> if the dictionary contains an element with the specified key; otherwise, <c>false</c>.</returns>
		/// <exception cref="System.ArgumentNullException">Key.</exception>
		[System.ComponentModel.Description("Gets the value associated with the specified key.")]
		// ReSharper disable once InconsistentNaming
		// ReSharper disable once UnusedParameter.Global
		// ReSharper disable once UnusedParameter.Local
		// ReSharper disable once UnusedMethodReturnValue.Global
		bool TryGetValue([JetBrains.Annotations.NotNull] object key, [JetBrains.Annotations.CanBeNull] out object value);

		/// <summary>
		/// Determines whether the dictionary contains a specific value.
		/// </summary>
		/// <param name="value">The value to locate in the dictionary.</param>
		/// <returns> <c>True</c> if the dictionary contains an element with the specified value; otherwise, <c>false</c>.</returns>
		[System.ComponentModel.Description("Determines whether the dictionary contains a specific value.")]
		bool ContainsValue([JetBrains.Annotations.CanBeNull] object value);
	}
}
