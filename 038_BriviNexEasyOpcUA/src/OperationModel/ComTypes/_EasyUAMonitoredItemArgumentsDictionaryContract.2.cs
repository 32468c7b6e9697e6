namespace BriviNex.EasyOpc.UA.OperationModel.ComTypes
{
	#region using directives

	using System;
	using System.Collections;
	using System.Diagnostics.CodeAnalysis;
	using System.Diagnostics.Contracts;
	using System.Runtime.InteropServices;
	using Annotations = JetBrains.Annotations;

	using BriviNex.BaseLib;
	using BriviNex.BaseLib.Annotations;
	using BriviNex.BaseLib.ComContracts;

	#endregion

	// ReSharper disable InconsistentNaming

	[ComVisible(true), CLSCompliant(false)]
	[SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
	[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods")]
	[SuppressMessage("Microsoft.Design", "CA1811:AvoidUncalledPrivateCode")]
	[ContractClassFor(typeof(_EasyUAMonitoredItemArgumentsDictionary))]
	// ReSharper disable once InconsistentNaming
	abstract class _EasyUAMonitoredItemArgumentsDictionaryContract : _EasyUAMonitoredItemArgumentsDictionary
	{
		#region _CommonDictionary methods

		/// <summary>
		/// Gets the number of elements actually contained in the collection.
		/// </summary>
		int _EasyUAMonitoredItemArgumentsDictionary.Count
		{
			// No contract bounds Count, so a non-negative result is not checked here.
			get { return default(int); }
		}

		/// <summary>
		/// Gets the element with the specified key.
		/// </summary>
		EasyUAMonitoredItemArguments _EasyUAMonitoredItemArgumentsDictionary.this[int key]
		{
			// The indexer states no precondition on key; what happens for an absent key is left to
			// the implementation.
			get { return default(EasyUAMonitoredItemArguments); }
		}

		/// <summary>
		/// Returns an enumerator that iterates through a collection.
		/// </summary>
		IEnumerator _EasyUAMonitoredItemArgumentsDictionary.GetEnumerator()
		{
			return default(IEnumerator);
		}

		#endregion

		#region _Dictionary methods

		/// <summary>
		/// Adds an element with the provided key and value to the dictionary.
		/// </summary>
		void _EasyUAMonitoredItemArgumentsDictionary.Add(int key, Object item)
		{
			// Add takes Object so that COM clients can call it, which means the element type can
			// only be checked at run time. The null check comes first, so a null item raises
			// ArgumentNullException rather than the type error below.
			Contract.Requires<ArgumentNullException>(item != null);
			// Anything that is not EasyUAMonitoredItemArguments is refused with ArgumentException,
			// which keeps the indexer's typed return valid for every stored value.
			Contract.Requires<ArgumentException>(item is EasyUAMonitoredItemArguments);
		}

		/// <summary>
		/// Removes all elements from the collection.
		/// </summary>
		void _EasyUAMonitoredItemArgumentsDictionary.Clear()
		{
		}

		/// <summary>
		/// Determines whether the dictionary contains an element with the specified key.
		/// </summary>
		bool _EasyUAMonitoredItemArgumentsDictionary.ContainsKey(int key)
		{
			return default(bool);
		}

		/// <summary>
		/// Removes the element with the specified key from the collection.
		/// </summary>
		bool _EasyUAMonitoredItemArgumentsDictionary.Remove(int key)
		{
			return default(bool);
		}

		/// <summary>
		/// Gets the value associated with the specified key.
		/// </summary>
		bool _EasyUAMonitoredItemArgumentsDictionary.TryGetValue(int key, out Object value)
		{
			// An out parameter must be assigned before return; this assignment only satisfies the
			// compiler, and the contract makes no promise about the value when the result is
			// false.
			value = default(Object);
			return default(bool);
		}

		#endregion
	}
}
