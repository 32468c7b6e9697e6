/*
 * Declares the COM-visible dictionary of subscribe-dataset argument objects, keyed by an int
 * handle and exposed to COM as a writable list. The indexer is typed with the concrete
 * EasyUASubscribeDataSetArguments class. Add, TryGetValue and ContainsValue pass values as object,
 * so automation clients can hand them over or receive them as variants. The Dictionary attribute
 * records int as the key type and the argument class as the value type.
 */
#pragma warning disable 1591 // Missing XML comment

namespace BriviNex.EasyOpc.UA.PubSub.OperationModel.ComTypes
{
	[System.CLSCompliant(false)]
	[System.Runtime.InteropServices.ComVisible(true)]
	[System.ComponentModel.Description(@"A dictionary of OPC-UA subscribe data set argument objects, keyed by data set handle.")]
	[BriviNex.BaseLib.Annotations.Dictionary(typeof(int), typeof(BriviNex.EasyOpc.UA.PubSub.OperationModel.EasyUASubscribeDataSetArguments))]
	[System.Runtime.InteropServices.Guid("14DE08AF-640B-46CE-A57C-FE2A4919E579")]
	[BriviNex.BaseLib.Annotations.InterfaceKind(BriviNex.BaseLib.Annotations.ComInterfaceKind.WritableList)]
	[System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
	public interface _EasyUASubscribeDataSetArgumentsDictionary
	{
		[JetBrains.Annotations.NotNull]
		[System.ComponentModel.Description(@"Returns a string that represents the current object.")]
		string ToString();

		[System.ComponentModel.Description(@"Determines whether the specified object is equal to the current object.")]
		bool Equals([JetBrains.Annotations.CanBeNull] object obj);

		[System.ComponentModel.Description(@"Returns a hash code for the current object.")]
		int GetHashCode();

		[JetBrains.Annotations.CanBeNull]
		[System.ComponentModel.Description(@"Gets the Type of the current instance.")]
		[BriviNex.BaseLib.Annotations.ThrowsNothing]
		System.Type GetType();

		/// <summary>
		/// Both get and set go through the int key, and the element is declared not-null in both
		/// directions.
		/// </summary>
		[JetBrains.Annotations.NotNull]
		BriviNex.EasyOpc.UA.PubSub.OperationModel.EasyUASubscribeDataSetArguments this[int key]
		{
			[System.ComponentModel.Description(@"Gets or sets the element with the specified key.")]
			get;
			set;
		}

		int Count
		{
			[System.ComponentModel.Description(@"Gets the number of elements actually contained in the collection.")]
			get;
		}

		/// <summary>
		/// This enumerator is non-generic, so COM clients can walk the entries with For Each-style
		/// iteration.
		/// </summary>
		[System.ComponentModel.Description("Returns an enumerator that iterates through a collection.")]
		[JetBrains.Annotations.NotNull]
		System.Collections.IEnumerator GetEnumerator();

		/// <summary>
		/// The item is typed object but declared not-null. The Dictionary attribute names
		/// EasyUASubscribeDataSetArguments as the value type expected here.
		/// </summary>
		[System.ComponentModel.Description(@"Adds an element with the provided key and value to the dictionary.")]
		void Add(int key, [JetBrains.Annotations.NotNull] object item);

		[System.ComponentModel.Description(@"Removes all elements from the collection.")]
		void Clear();

		[System.ComponentModel.Description(@"Determines whether the dictionary contains an element with the specified key.")]
		bool ContainsKey(int key);

		/// <summary>
		/// The bool result reports the outcome directly, so callers need no separate ContainsKey
		/// call beforehand.
		/// </summary>
		[System.ComponentModel.Description(@"Removes the element with the specified key from the collection.")]
		bool Remove(int key);

		/// <summary>
		/// The out value is typed object and may be null, so callers should test the bool result
		/// before using it.
		/// </summary>
		[System.ComponentModel.Description(@"Gets the value associated with the specified key.")]
		bool TryGetValue(int key, [JetBrains.Annotations.CanBeNull] out object value);

		[System.ComponentModel.Description(@"Determines whether the dictionary contains a specific value.")]
		bool ContainsValue([JetBrains.Annotations.CanBeNull] object value);
	}
}
