using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

using System.Collections;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Specialized.ComTypes;
using BriviNex.BaseLib.Collections.Specialized.Internal;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Collections.Specialized
{
	/// <summary>
	/// A collection of <see cref="Int32"/> elements.
	/// </summary>
	[CLSCompliant(true)]
	[ComVisible(true)]
	[Serializable]
	[Description("A collection of Int32 elements.")]
	[DisplayName("Int32 Collection")]
	[TypeConverter(typeof(Int32CollectionConverter))]
	[ClassInterface(ClassInterfaceType.None)]
	[ComDefaultInterface(typeof(_Int32Collection))]
	[Guid("71D3FE66-30DD-43C6-AE04-EAF0513FE3C6")]
	[Designable]
	[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib")]
	public sealed class Int32Collection : System.Collections.ObjectModel.Collection<int>, _Int32Collection
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="Int32Collection"/> class.
		/// </summary>
		public Int32Collection()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Int32Collection"/> class from a specified collection
		/// of <see cref="Int32"/> elements.
		/// </summary>
		/// <param name="items">
		/// Initial contents of the instance.
		/// </param>
		public Int32Collection([NotNull] IEnumerable<int> items)
		: base(Always.PassThroughNonNull(items).ToList())
		{
		}

		// ----------------------------------------------------------------------------------------------------------------------
		// Dedicated explicit member implementations
		// ----------------------------------------------------------------------------------------------------------------------

		void _Int32Collection.Add(object item)
		{
			// A null argument is rejected here because the unboxing cast below cannot take a null
			// reference. A boxed value of any type other than int still makes the cast throw.
			Always.RequiresNotNull(item, nameof(item));
			Add((int)item);
		}

		/// <summary>
		/// COM callers pass untyped values, so each of these members unboxes to int before calling
		/// the typed member of the base collection.
		/// </summary>
		bool _Int32Collection.Contains(object item)
		{
			Always.RequiresNotNull(item, nameof(item));
			return Contains((int)item);
		}

		/// <summary>
		/// Hands COM clients the non-generic enumerator over the same elements in the same order.
		/// </summary>
		IEnumerator _Int32Collection.GetEnumerator()
		{
			return GetEnumerator();
		}

		int _Int32Collection.IndexOf(object item)
		{
			Always.RequiresNotNull(item, nameof(item));
			return IndexOf((int)item);
		}

		/// <summary>
		/// Index checks come from the base collection; an index equal to Count appends.
		/// </summary>
		void _Int32Collection.Insert(int index, object item)
		{
			Always.RequiresNotNull(item, nameof(item));
			Insert(index, (int)item);
		}

		bool _Int32Collection.Remove(object item)
		{
			Always.RequiresNotNull(item, nameof(item));
			return Remove((int)item);
		}

		/// <summary>
		/// Exposes the runtime type through the COM interface, where the inherited GetType is not
		/// reachable.
		/// </summary>
		Type _Int32Collection.GetType() => GetType();
	}
}
