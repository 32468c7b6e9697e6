namespace BriviNex.EasyOpc.AlarmsAndEvents.ComTypes
{
	using System.Collections;
	using System.Diagnostics.Contracts;
	using BriviNex.BaseLib.Collections.Specialized;

	#region _AEAttributeValueDictionary contract class

	/// <summary>
	///  Contract class for interface <see cref="_AEAttributeValueDictionary">_AEAttributeValueDictionary</see>.
	/// </summary>
	[ContractClassFor(typeof (_AEAttributeValueDictionary))]
	internal abstract class AEAttributeValueDictionaryContract : _AEAttributeValueDictionary
	{
		#region _AEAttributeValueDictionary

		/// <inheritdoc />
		public abstract int Count { get; }

		/// <inheritdoc />
		public abstract IEnumerator GetEnumerator();

		/// <inheritdoc />
		public abstract void Clear();

		/// <inheritdoc />
		public abstract bool ContainsKey(int key);

		/// <inheritdoc />
		public abstract bool Remove(int key);

		/// <inheritdoc />
		public abstract bool TryGetValue(int key, out object value);

		/// <inheritdoc />
		public abstract object this[int key] { get; }

		/// <summary>
		///  Adds a key and value to the dictionary.
		/// </summary>
		/// <param name="key">Attribute ID.</param>
		/// <param name="item">Attribute value.</param>
		public abstract void Add(int key, object item);

		#endregion
	}

	#endregion
}
