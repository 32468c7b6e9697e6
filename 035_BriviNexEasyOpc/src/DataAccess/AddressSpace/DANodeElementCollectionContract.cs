/*
 * Declares the Code Contracts rules for the _DANodeElementCollection interface, which the contract
 * tools attach to its implementations. Only Add carries a rule, that the item is not null.
 * Contains, Remove and the indexer state none, which fits DANodeElementCollection mapping a null
 * key to the empty string.
 */
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.CompilerServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Serialization;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Xml.Serialization;
using BriviNex.EasyOpc.DataAccess.Internal;

namespace BriviNex.EasyOpc.DataAccess.AddressSpace
{
	// Hint: K_NodeElementCollection

	#region Contract binding for interface _DANodeElementCollection

	[ContractClassFor(typeof(_DANodeElementCollection))]
	abstract class DANodeElementCollectionContract : _DANodeElementCollection
	{
		public abstract DANodeElement this[string key] { get; }

		public abstract int Count { get; }

		public abstract IEnumerator GetEnumerator();

		public void Add(object item)
		{
			ContractUtils.RequiresNotNull(item, "item");
		}

		public abstract void Clear();

		public abstract bool Contains(string key);

		public abstract bool Remove(string key);
	}

	#endregion
}
