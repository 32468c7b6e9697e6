namespace BriviNex.EasyOpc.AlarmsAndEvents.ComTypes
{
	using System;
	using System.Collections;
	using System.Diagnostics.Contracts;
	using BriviNex.BaseLib.Collections.Specialized;
	using BriviNex.BaseLib.Diagnostics.Contracts;

	#region _AEAttributeSetDictionary contract class

	/// <summary>
	///  Contract class for interface <see cref="_AEAttributeSetDictionary">_AEAttributeSetDictionary</see>.
	/// </summary>
	[ContractClassFor(typeof (_AEAttributeSetDictionary))]
	internal abstract class AEAttributeSetDictionaryContract : _AEAttributeSetDictionary
	{
		#region _AEAttributeSetDictionary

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
		public Int32Collection this[int key]
		{
			get
			{
				// Postcondition: the indexer never returns null for an implementation. The default
				// return only satisfies the compiler, because contract class bodies do not run.
				ContractUtils.EnsuresNotNullResult<Int32Collection>();
				return default(Int32Collection);
			}
		}

		/// <summary>Adds a key and value to the dictionary.
		///  </summary>
		/// <param name="key">Attribute ID.</param>
		/// <param name="item">Collection of values for the attribute.</param>
		public void Add(int key, object item)
		{
			// Only the item is checked; any key value, including a negative one, passes.
			ContractUtils.RequiresNotNull(item, "item");
		}

		#endregion
	}

	#endregion
}
