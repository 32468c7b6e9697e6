/*
 * Lists the Code Contracts rules for the _DAPropertyElementCollection interface. Unlike the node
 * element collection, its keys are plain objects and must not be null. The indexer, Contains and
 * Remove each require a non-null key, and Add requires a non-null item. The indexer also promises
 * a non-null DAPropertyElement, so a lookup never yields null.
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
	// Hint: K_PropertyElementCollection

	#region Contract binding for interface _DAPropertyElementCollection

	[ContractClassFor(typeof(_DAPropertyElementCollection))]
	abstract class DAPropertyElementCollectionContract : _DAPropertyElementCollection
	{
		public DAPropertyElement this[object key]
		{
			get
			{
				ContractUtils.RequiresNotNull(key, "key");
				ContractUtils.EnsuresNotNullResult<DAPropertyElement>();
				return default(DAPropertyElement);
			}
		}

		public abstract int Count { get; }

		public abstract IEnumerator GetEnumerator();

		public void Add(object item)
		{
			ContractUtils.RequiresNotNull(item, "item");
		}

		public abstract void Clear();

		public bool Contains(object key)
		{
			ContractUtils.RequiresNotNull(key, "key");
			return default(bool);
		}

		public bool Remove(object key)
		{
			ContractUtils.RequiresNotNull(key, "key");
			return default(bool);
		}
	}

	#endregion
}
