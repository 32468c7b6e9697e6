namespace BriviNex.EasyOpc.UA.OperationModel.ComTypes
{
	#region using directives

	using System;
	using System.Collections;
	using System.ComponentModel;
	using System.Diagnostics.CodeAnalysis;
	using System.Diagnostics.Contracts;
	using System.Runtime.InteropServices;
	using Annotations = JetBrains.Annotations;

	using BriviNex.BaseLib.Annotations;

	#endregion

	// ReSharper disable InconsistentNaming

	/// <summary>
	/// A dictionary of OPC-UA monitored item argument objects, keyed by monitored item handle.
	/// </summary>
	[ComVisible(true), CLSCompliant(false)]
	[Guid("C5A59EF9-A3FD-4153-9BA0-F8C73875FE3D")]
	[InterfaceKind(ComInterfaceKind.InterfaceIsIDispatch)]
	[Dictionary(typeof(int), typeof(EasyUAMonitoredItemArguments))]
	[SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
	[SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
	[SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
	[ContractClass(typeof(_EasyUAMonitoredItemArgumentsDictionaryContract))]
	[Description("A dictionary of OPC-UA monitored item argument objects, keyed by monitored item handle.")]
	public interface _EasyUAMonitoredItemArgumentsDictionary
	{
		#region _CommonDictionary methods

		/// <summary>
		/// Gets the element with the specified key.
		/// </summary>
		/// <param name="key"> The integer holding the key of the element to get. </param>
		[Annotations.NotNull]
		EasyUAMonitoredItemArguments this[int key] { [Description("Gets the element with the specified key.")] get; }

		/// <summary>
		/// Gets the number of elements actually contained in the collection.
		/// </summary>
		int Count { [Description("Gets the number of elements actually contained in the collection.")] get; }

		/// <summary>
		/// Returns an enumerator that iterates through a collection.
		/// </summary>
		/// <returns>
		/// An <see cref="T:System.Collections.IEnumerator" /> object that can be used to iterate
		/// through the collection.
		/// </returns>
		[Description("Returns an enumerator that iterates through a collection.")]
		[Annotations.NotNull]
		IEnumerator GetEnumerator();

		#endregion

		#region _Dictionary methods

		/// <summary>
		/// Adds an element with the provided key and value to the dictionary.
		/// </summary>
		/// <param name="key"> The integer holding the key. </param>
		/// <param name="item"> The value. </param>
		[Description("Adds an element with the provided key and value to the dictionary.")]
		void Add(int key, [Annotations.NotNull] Object item);

		/// <summary>
		/// Removes all elements from the collection.
		/// </summary>
		[Description("Removes all elements from the collection.")]
		void Clear();

		/// <summary>
		/// Determines whether the dictionary contains an element with the specified key.
		/// </summary>
		/// <param name="key"> The integer holding the key to locate in the dictionary. </param>
		[Description("Determines whether the dictionary contains an element with the specified key.")]
		bool ContainsKey(int key);

		/// <summary>
		/// Removes the element with the specified key from the collection.
		/// </summary>
		/// <param name="key"> The integer holding the key of the element to remove. </param>
		[Description("Removes the element with the specified key from the collection.")]
		bool Remove(int key);

		/// <summary>
		/// Gets the value associated with the specified key.
		/// </summary>
		/// <param name="key"> The integer holding the key of the value to get. </param>
		/// <param name="value">When this method returns, contains the value associated with the specified key,
		/// if the key is found; otherwise, contains a null reference. This parameter is passed uninitialized.</param>
		/// <returns>true if the dictionary contains an element with the specified key;
		/// otherwise, false.</returns>
		[Description("Gets the value associated with the specified key.")]
		[SuppressMessage("Microsoft.Design", "CA1007:UseGenericsWhereAppropriate")]
		bool TryGetValue(int key, [Annotations.CanBeNull] out Object value);
		#endregion
	}
}
