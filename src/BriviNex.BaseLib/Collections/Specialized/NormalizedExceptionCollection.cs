using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Collections.Specialized.ComTypes;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Collections.Specialized
{
	/// <summary>
	/// A collection of normalized exceptions.
	/// </summary>
	[CLSCompliant(true)]
	[ComVisible(true)]
	[Serializable]
	[Description("A collection of normalized exceptions.")]
	[DisplayName("Normalized Exception Collection")]
	[TypeConverter(typeof (CollectionConverter))]
	[ClassInterface(ClassInterfaceType.None)]
	[ComDefaultInterface(typeof (_NormalizedExceptionCollection))]
	[Guid("7EBFA1D4-6A6D-4F18-A63A-FDFEA0178B47")]
	[Designable]
	[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib")]
	[Instances("BriviNex.BaseLibFactory.Collections.Specialized.NormalizedExceptionCollectionInstances, BriviNex.BaseLibFactory")]
	public sealed class NormalizedExceptionCollection : ObservableCollection<NormalizedException>,
		_NormalizedExceptionCollection
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="NormalizedExceptionCollection"/> class.
		/// </summary>
		public NormalizedExceptionCollection()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="NormalizedExceptionCollection"/> class
		/// from a specified collection of <see cref="NormalizedException"/> objects.
		/// </summary>
		/// <param name="items">
		/// Collection to initialize the instance with.
		/// </param>
		public NormalizedExceptionCollection([NotNull] IEnumerable<NormalizedException> items)
			: base(Always.PassThroughNonNull(items))
		{
		}

		/// <summary>
		/// Determines whether two collections are equal by value.
		/// </summary>
		/// <param name="left">
		/// One collection.
		/// </param>
		/// <param name="right">
		/// The other collection
		/// </param>
		/// <returns>
		/// 	<b>true</b> if the two collections are equal by value, or if both <paramref name="left"/> and <paramref name="right"/> are null.
		/// 	<b>false</b> if only one of <paramref name="left"/> or <paramref name="right"/> is null,
		/// 	or if both are non-null references but they do not reference objects with close values.
		/// </returns>
		public static bool operator ==([CanBeNull] [ItemNotNull] NormalizedExceptionCollection left,
			[CanBeNull] [ItemNotNull] NormalizedExceptionCollection right)
		{
			// Each operand may be null. If it is not null, none of its elements may be null.
			Always.RequiresNullOrAllNotNull(left, nameof(left));
			Always.RequiresNullOrAllNotNull(right, nameof(right));

			// The static object.Equals treats two nulls as equal and one null as unequal.
			// Otherwise it calls the override below.
			return Equals(left, right);
		}

		/// <summary>
		/// Determines whether two collections are not equal by value.
		/// </summary>
		/// <param name="left">
		/// One collection.
		/// </param>
		/// <param name="right">
		/// The other collection
		/// </param>
		/// <returns>
		/// 	<b>true</b> if one of the arguments is null and the other is not null,
		/// 	or if both <paramref name="left"/> and <paramref name="right"/> are non-null references
		/// 	but they do not reference objects with close values.
		/// 	<b>false</b> if both <paramref name="left"/> and <paramref name="right"/> are null,
		/// 	or if both are non-null references and their values are close.
		/// </returns>
		public static bool operator !=([CanBeNull] [ItemNotNull] NormalizedExceptionCollection left,
			[CanBeNull] [ItemNotNull] NormalizedExceptionCollection right)
		{
			Always.RequiresNullOrAllNotNull(left, nameof(left));
			Always.RequiresNullOrAllNotNull(right, nameof(right));

			return !Equals(left, right);
		}

		/// <summary>
		/// Determines whether the specified object and the current object are of the same type and have the same value.
		/// </summary>
		/// <param name="obj">
		/// Object to compare to.
		/// </param>
		/// <returns>
		///	Returns <b>true</b> if the specified object and the current object have the same value.
		/// </returns>
		[MustUseReturnValue]
		public override bool Equals(object obj)
		{
			// The order of checks matters: null first, then the cheap same-reference case, then an
			// exact type match. Only then is the cast below guaranteed to succeed.
			if (obj is null)
				return false;
			if (ReferenceEquals(this, obj))
				return true;
			// An exact type comparison keeps equality symmetric. Since the class is sealed, a
			// subclass can never match.
			if (obj.GetType() != GetType())
				return false;
			// Calls the private typed overload, not this override, so there is no recursion.
			return Equals((NormalizedExceptionCollection)obj);
		}

		/// <summary>
		/// Returns the hash code of the current instance.
		/// </summary>
		/// <returns>
		/// Hash code of the current instance.
		/// </returns>
		[MustUseReturnValue]
		public override int GetHashCode()
		{
			// The hash is built from the elements, to agree with the sequence-based Equals.
			// Mutating the collection changes its hash, so it should not be changed while it is a
			// key in a hash table.
			return this.HashCodeOfElements();
		}

		/// <summary>
		/// Returns a <see cref="String"/> representation of the current object.
		/// </summary>
		/// <returns>
		/// <see cref="String"/> representation of the current object.
		/// </returns>
		[MustUseReturnValue]
		public override string ToString()
		{
			// Gives only the count. For example, three items give "3 normalized exception(s)".
			return $"{Count} normalized exception(s)";
		}

		// ----------------------------------------------------------------------------------------------------------------------
		// Dedicated explicit member implementations
		// ----------------------------------------------------------------------------------------------------------------------

		IEnumerator _NormalizedExceptionCollection.GetEnumerator()
		{
			return GetEnumerator();
		}

		/// <summary>
		/// A null is rejected before the reference cast. A null would pass that cast unnoticed and
		/// end up stored in the collection.
		/// </summary>
		void _NormalizedExceptionCollection.Add(object item)
		{
			Always.RequiresNotNull(item, nameof(item));
			Add((NormalizedException)item);
		}

		bool _NormalizedExceptionCollection.Contains(object item)
		{
			Always.RequiresNotNull(item, nameof(item));
			return Contains((NormalizedException)item);
		}

		int _NormalizedExceptionCollection.IndexOf(object item)
		{
			Always.RequiresNotNull(item, nameof(item));
			return IndexOf((NormalizedException)item);
		}

		void _NormalizedExceptionCollection.Insert(int index, object item)
		{
			Always.RequiresNotNull(item, nameof(item));
			Insert(index, (NormalizedException)item);
		}

		bool _NormalizedExceptionCollection.Remove(object item)
		{
			Always.RequiresNotNull(item, nameof(item));
			return Remove((NormalizedException)item);
		}

		Type _NormalizedExceptionCollection.GetType() => GetType();

		/// <summary>
		/// Forwards to the observable Move, so a single move change notification is raised.
		/// </summary>
		void _NormalizedExceptionCollection.Move(int oldIndex, int newIndex)
		{
			Move(oldIndex, newIndex);
		}

		/// <summary>
		/// Equality depends on order: the same exceptions in a different order are not equal. Each
		/// pair of elements is compared with the default comparer of the element type.
		/// </summary>
		private bool Equals([NotNull] [ItemNotNull] NormalizedExceptionCollection other)
		{
			return this.SequenceEqual(other);
		}
	}
}
