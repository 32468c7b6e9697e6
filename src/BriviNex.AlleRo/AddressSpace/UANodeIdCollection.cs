/*
 * Holds an ordered, index-addressable list of UANodeId values and exposes it to COM through the
 * _UANodeIdCollection interface. The explicit interface members take untyped object arguments,
 * check them for null, cast them to UANodeId and hand them to the inherited Collection<UANodeId>
 * members. Ordering, duplicates and index rules are therefore those of Collection<T>.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.AddressSpace.ComTypes;

namespace BriviNex.EasyOpc.UA.AddressSpace
{
	/// <summary>
	/// A collection of node IDs.
	/// </summary>
	[Serializable]
	[ClassInterface(ClassInterfaceType.None)]
	[ComDefaultInterface(typeof(_UANodeIdCollection))]
	[ComVisible(true)]
	[Description("A collection of node IDs.")]
	[Designable]
	[DisplayName("OPC-UA Node ID Collection")]
	[Guid("A8FC28A7-BE89-474F-8476-1DC15C56D356")]
	[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public sealed class UANodeIdCollection : Collection<UANodeId>, _UANodeIdCollection
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		public UANodeIdCollection()
		{
		}

		/// <summary>
		/// Overloaded constructor.
		/// </summary>
		/// <param name="items">The sequence of items for initializing the collection.</param>
		public UANodeIdCollection([NotNull] IEnumerable<UANodeId> items)
			: base(Always.PassThroughNonNull(items, nameof(items)).ToList())
		{
		}

		/// <summary>
		/// An empty collection.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull]
		[ItemNotNull]
		public static UANodeIdCollection Empty => new UANodeIdCollection();

		/// <summary>
		/// Returns a <see cref="System.String">String</see> that represents the current
		/// <see cref="System.Object">Object</see>.
		/// </summary>
		/// <returns>A <see cref="System.String">String</see> that represents the current
		/// <see cref="System.Object">Object</see>.</returns>
		[MustUseReturnValue]
		public override string ToString()
		{
			// Adds a fixed label in front of the count-based text from ToStringWithCount; the
			// current culture is used, so the text can differ between locales.
			return "OPC UA node Ids: " +
				this.ToStringWithCount(CultureInfo.CurrentCulture, ArrayFormattingParameters.FirstElement);
		}

		#region Explicitly implemented interface members

		/// <summary>
		/// An argument that is not a UANodeId fails at the cast with InvalidCastException; a valid
		/// item is appended after the last element.
		/// </summary>
		void _UANodeIdCollection.Add(object item)
		{
			Always.RequiresNotNull(item, nameof(item));

			Add((UANodeId) item);
		}

		/// <summary>
		/// Matching uses the default equality of UANodeId through the inherited list, not reference
		/// identity unless UANodeId defines it so.
		/// </summary>
		bool _UANodeIdCollection.Contains(object item)
		{
			Always.RequiresNotNull(item, nameof(item));

			return Contains((UANodeId) item);
		}

		IEnumerator _UANodeIdCollection.GetEnumerator()
		{
			return GetEnumerator();
		}

		/// <summary>
		/// Returns the index of the first equal element, or -1 when none matches.
		/// </summary>
		int _UANodeIdCollection.IndexOf(object item)
		{
			Always.RequiresNotNull(item, nameof(item));

			return IndexOf((UANodeId) item);
		}

		/// <summary>
		/// The index must lie from 0 to Count inclusive; Count appends, and any other value makes
		/// the inherited Insert throw ArgumentOutOfRangeException.
		/// </summary>
		void _UANodeIdCollection.Insert(int index, object item)
		{
			Always.RequiresNotNull(item, nameof(item));

			Insert(index, (UANodeId) item);
		}

		/// <summary>
		/// Only the first equal occurrence is removed; returns false and changes nothing when there
		/// is no match.
		/// </summary>
		bool _UANodeIdCollection.Remove(object item)
		{
			Always.RequiresNotNull(item, nameof(item));

			return Remove((UANodeId) item);
		}

		/// <summary>
		/// Returns the runtime type through the COM interface, which cannot reach Object.GetType
		/// directly.
		/// </summary>
		Type _UANodeIdCollection.GetType()
		{
			return GetType();
		}

		#endregion
	}
}
