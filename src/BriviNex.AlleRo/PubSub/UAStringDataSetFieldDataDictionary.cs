using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Text;
using BriviNex.EasyOpc.UA.PubSub.ComTypes;

namespace BriviNex.EasyOpc.UA.PubSub
{
	/// <summary>
	/// A dictionary of OPC UA dataset field data objects, keyed by the field name.
	/// </summary>
	[Description("A dictionary of OPC UA dataset field data objects, keyed by the field name.")]
	[DisplayName("OPC UA String Data Set Field Data Dictionary")]
	[ClassInterface(ClassInterfaceType.None)]
	[ComDefaultInterface(typeof(_UAStringDataSetFieldDataDictionary))]
	[Designable]
	[ElementsCanBeNull]
	[ComVisible(true)]
	[Guid("81F9F637-0BCA-4C66-B6F4-B57564F8C9CB")]
	[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[TypeConverter(typeof(ExpandableObjectConverter))]
	[Serializable]
	public sealed class UAStringDataSetFieldDataDictionary :
		Dictionary<string, UADataSetFieldData>,
		_UAStringDataSetFieldDataDictionary
	{
		#region Constructors

		/// <summary>
		/// Constructor.
		/// </summary>
		public UAStringDataSetFieldDataDictionary()
		{
		}

		/// <summary>
		/// A constructor that initializes based on a similar dictionary object.
		/// </summary>
		public UAStringDataSetFieldDataDictionary(
			[NotNull] [ElementsCanBeNull] IDictionary<string, UADataSetFieldData> dictionary)
			: base(Always.PassThroughNonNull(dictionary, nameof(dictionary)))
		{
		}

		/// <summary>
		/// A copy constructor.
		/// </summary>
		public UAStringDataSetFieldDataDictionary(
			[NotNull] UAStringDataSetFieldDataDictionary stringDataSetFieldDataDictionary)
		{
			// Values are cloned so that the copy and the source do not share field data instances.
			// Null values are copied through as null.
			Always.RequiresNotNull(stringDataSetFieldDataDictionary, nameof(stringDataSetFieldDataDictionary));
			// Keys are copied as they are, with no comparer passed to the new dictionary. The copy
			// therefore compares names with the default string equality, whatever comparer the
			// source used.
			stringDataSetFieldDataDictionary.ForAll(delegate(KeyValuePair<string, UADataSetFieldData> pair)
			{
				string fieldName = pair.Key;
				UADataSetFieldData dataSetFieldData = pair.Value;
				// Keys come from an existing dictionary, so Add cannot see a duplicate unless this
				// dictionary's default comparer merges names the source kept apart.
				Add(fieldName, dataSetFieldData?.TypedClone());
			});
		}

		#endregion

		#region Comparison Operators

		/// <summary>
		/// Returns a Boolean value indicating whether two given objects are equal.
		/// </summary>
		/// <param name="left">The first object to compare.</param>
		/// <param name="right">The second object to compare.</param>
		/// <returns>True if the objects are equal, false otherwise.</returns>
		public static bool operator ==([CanBeNull] UAStringDataSetFieldDataDictionary left,
			[CanBeNull] UAStringDataSetFieldDataDictionary right)
		{
			// Both sides being null counts as equal.
			if (ReferenceEquals(left, right)) return true;
			// Only one side can be null at this point, so Equals is never called on a null
			// reference.
			if ((ReferenceEquals(left, null)) || (ReferenceEquals(right, null))) return false;
			return left.Equals(right);
		}

		/// <summary>
		/// Returns a Boolean value indicating whether two given objects are not equal.
		/// </summary>
		/// <param name="left">The first object to compare.</param>
		/// <param name="right">The second object to compare.</param>
		/// <returns>True if the objects are not equal, false otherwise.</returns>
		public static bool operator !=([CanBeNull] UAStringDataSetFieldDataDictionary left,
			[CanBeNull] UAStringDataSetFieldDataDictionary right)
		{
			return !(left == right);
		}

		#endregion

		// --------------------------------------------------------------------

		/// <summary>
		/// Gets the empty instance.
		/// </summary>
		[NotNull]
		[ElementsNotNull]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public static UAStringDataSetFieldDataDictionary Empty => new UAStringDataSetFieldDataDictionary();

		/// <summary>
		/// Gets the field name comparer.
		/// </summary>
		/// <remarks>
		/// A comparer for field names that will treat field names that have the same "main" portion
		/// and just a different index as equal.
		/// </remarks>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull]
		public static readonly IComparer<string> FieldNameComparer = IndexedNameComparer.Default;

		/// <summary>
		/// Returns a Boolean value indicating whether this instance and another object are equal.
		/// </summary>
		/// <param name="obj">The other object.</param>
		/// <returns>True if the instances are equal, false otherwise.</returns>
		[MustUseReturnValue]
		public override bool Equals([CanBeNull] Object obj)
		{
			// Equality requires the exact same runtime type on both sides, which keeps the
			// comparison symmetric.
			if (obj == null || this.GetType() != obj.GetType()) return false;
			UAStringDataSetFieldDataDictionary other = (UAStringDataSetFieldDataDictionary)obj;
			// Content equality: the same field names mapped to equal field data, regardless of
			// insertion order.
			return IReadOnlyDictionaryExtension.ContentEquals(this, other);
		}

		/// <summary>
		/// Returns a hash code for this instance.
		/// </summary>
		/// <returns>
		/// The hash code for this instance.
		/// </returns>
		[MustUseReturnValue]
		public override int GetHashCode()
		{
			// XOR of order-independent element hashes keeps the hash consistent with content
			// equality.
			return
				Keys.HashCodeOfElements(false) ^
				Values.HashCodeOfElements(false);
		}

		/// <summary>
		/// Returns a string that represents this instance.
		/// </summary>
		/// <remarks>
		/// This method is meant to produce a friendly output suitable for debugging.
		/// The output format is not guaranteed to remain compatible between versions of the library.
		/// </remarks>
		/// <returns>
		/// A string that represents this instance.
		/// </returns>
		[MustUseReturnValue]
		public override String ToString()
		{
			// The output depends on the current culture and is for display only.
			return "OPC UA dataset field data: " + this.ToStringWithCount(CultureInfo.CurrentCulture, ArrayFormattingParameters.FirstElement);
		}

		#region _UAStringDataSetFieldDataDictionary Members

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		UADataSetFieldData _UAStringDataSetFieldDataDictionary.this[object key]
		{
			get
			{
				// A null key is rejected before the cast to string. The dictionary itself also
				// does not accept null keys.
				Always.RequiresNotNull(key, nameof(key));
				return this[(string)key];
			}
			set
			{
				Always.RequiresNotNull(key, nameof(key));
				// COM writes must supply a non-null value. Typed .NET callers can still store null
				// entries.
				Always.RequiresNotNull(value, nameof(value));
				this[(string)key] = value;
			}
		}

		void _UAStringDataSetFieldDataDictionary.Add(object key, object item)
		{
			Always.RequiresNotNull(key, nameof(key));
			Always.RequiresNotNull(item, nameof(item));
			// The casts throw InvalidCastException when a COM caller passes a key that is not a
			// string or an item of the wrong type.
			Add((string)key, (UADataSetFieldData)item);
		}

		bool _UAStringDataSetFieldDataDictionary.ContainsKey(object key)
		{
			Always.RequiresNotNull(key, nameof(key));
			return ContainsKey((string)key);
		}

		IEnumerator _UAStringDataSetFieldDataDictionary.GetEnumerator()
		{
			// Exposes the non-generic dictionary enumeration to COM through the wrapper.
			return new DictionaryEnumerator2(((IDictionary)this).GetEnumerator());
		}

		bool _UAStringDataSetFieldDataDictionary.Remove(object key)
		{
			Always.RequiresNotNull(key, nameof(key));
			return Remove((string)key);
		}

		bool _UAStringDataSetFieldDataDictionary.TryGetValue(object key, out object value)
		{
			Always.RequiresNotNull(key, nameof(key));
			// The lookup is typed first, then the result is boxed to object for the COM out
			// parameter.
			var returnValue = TryGetValue((string)key, out var typedValue);
			value = typedValue;
			return returnValue;
		}

		bool _UAStringDataSetFieldDataDictionary.ContainsValue(object value)
		{
			// Null is accepted here and matches null entries.
			return ContainsValue((UADataSetFieldData)value);
		}

		Type _UAStringDataSetFieldDataDictionary.GetType()
		{
			return this.GetType();
		}

		#endregion
	}
}
