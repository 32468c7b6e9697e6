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
using BriviNex.EasyOpc.UA.PubSub.ComTypes;

namespace BriviNex.EasyOpc.UA.PubSub
{
	/// <summary>
	/// A dictionary of OPC UA dataset field data objects, keyed by the dataset field Id (a GUID).
	/// </summary>
	[Description("A dictionary of OPC UA dataset field data objects, keyed by the dataset field Id (a GUID).")]
	[DisplayName("OPC UA GUID Data Set Field Data Dictionary")]
	[ClassInterface(ClassInterfaceType.None)]
	[ComDefaultInterface(typeof(_UAGuidDataSetFieldDataDictionary))]
	[Designable]
	[ElementsCanBeNull]
	[ComVisible(true)]
	[Guid("D218789D-DCAC-4B12-87BC-AEA9D574FDD2")]
	[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[TypeConverter(typeof(ExpandableObjectConverter))]
	[Serializable]
	public sealed class UAGuidDataSetFieldDataDictionary :
		Dictionary<System.Guid, UADataSetFieldData>,
		_UAGuidDataSetFieldDataDictionary
	{
		#region Constructors

		/// <summary>
		/// Constructor.
		/// </summary>
		public UAGuidDataSetFieldDataDictionary()
		{
		}

		/// <summary>
		/// A constructor that initializes based on a similar dictionary object.
		/// </summary>
		public UAGuidDataSetFieldDataDictionary(
			[NotNull] [ElementsCanBeNull] IDictionary<System.Guid, UADataSetFieldData> dictionary)
			: base(Always.PassThroughNonNull(dictionary, nameof(dictionary)))
		{
		}

		/// <summary>
		/// A copy constructor.
		/// </summary>
		public UAGuidDataSetFieldDataDictionary([NotNull] UAGuidDataSetFieldDataDictionary guidDataSetFieldDataDictionary)
		{
			// Each value is cloned rather than shared, so edits to an entry in the copy do not
			// reach the source dictionary. Null values are kept as null entries, not skipped.
			Always.RequiresNotNull(guidDataSetFieldDataDictionary, nameof(guidDataSetFieldDataDictionary));
			// The source is a dictionary, so its keys are already unique and the Add calls here
			// cannot throw for a duplicate key.
			guidDataSetFieldDataDictionary.ForAll(delegate(KeyValuePair<System.Guid, UADataSetFieldData> pair)
			{
				System.Guid dataSetFieldId = pair.Key;
				UADataSetFieldData dataSetFieldData = pair.Value;
				// TypedClone gives a copy with the static type UADataSetFieldData, so it can be
				// added without a cast.
				Add(dataSetFieldId, dataSetFieldData?.TypedClone());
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
		public static bool operator ==([CanBeNull] UAGuidDataSetFieldDataDictionary left,
			[CanBeNull] UAGuidDataSetFieldDataDictionary right)
		{
			// This also covers the case where both sides are null, which counts as equal.
			if (ReferenceEquals(left, right)) return true;
			// Only one side can be null at this point, so the result is false before Equals would
			// be called on a null reference.
			if ((ReferenceEquals(left, null)) || (ReferenceEquals(right, null))) return false;
			return left.Equals(right);
		}

		/// <summary>
		/// Returns a Boolean value indicating whether two given objects are not equal.
		/// </summary>
		/// <param name="left">The first object to compare.</param>
		/// <param name="right">The second object to compare.</param>
		/// <returns>True if the objects are not equal, false otherwise.</returns>
		public static bool operator !=([CanBeNull] UAGuidDataSetFieldDataDictionary left,
			[CanBeNull] UAGuidDataSetFieldDataDictionary right)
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
		public static UAGuidDataSetFieldDataDictionary Empty => new UAGuidDataSetFieldDataDictionary();

		/// <summary>
		/// Returns a Boolean value indicating whether this instance and another object are equal.
		/// </summary>
		/// <param name="obj">The other object.</param>
		/// <returns>True if the instances are equal, false otherwise.</returns>
		[MustUseReturnValue]
		public override bool Equals([CanBeNull] Object obj)
		{
			// Comparing exact runtime types keeps equality symmetric. Two instances are equal only
			// when both are this dictionary type and hold the same content.
			if (obj == null || this.GetType() != obj.GetType()) return false;
			UAGuidDataSetFieldDataDictionary other = (UAGuidDataSetFieldDataDictionary)obj;
			// The comparison works on keys and values, not on references. Two separate
			// dictionaries with the same field Ids and equal field data are equal.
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
			// Both key and value hashes are combined with XOR. Equal content gives the same hash
			// as long as HashCodeOfElements ignores order, which its false argument is taken to
			// select. For example, swapping the order in which the same pairs were added leaves
			// the hash unchanged.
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
			// The text is built with the current culture, so the output can differ between
			// machines and should not be parsed.
			return "OPC UA dataset field data: " + this.ToStringWithCount(CultureInfo.CurrentCulture, ArrayFormattingParameters.FirstElement);
		}

		#region _UAGuidDataSetFieldDataDictionary Members

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		UADataSetFieldData _UAGuidDataSetFieldDataDictionary.this[object key]
		{
			get
			{
				// A COM caller passes the key as an object. A null key is rejected here before the
				// cast to Guid, which would otherwise fail with a less clear exception.
				Always.RequiresNotNull(key, nameof(key));
				return this[(System.Guid)key];
			}
			set
			{
				Always.RequiresNotNull(key, nameof(key));
				// The COM setter refuses null values, even though the typed indexer and the copy
				// constructor accept null entries.
				Always.RequiresNotNull(value, nameof(value));
				this[(System.Guid)key] = value;
			}
		}

		void _UAGuidDataSetFieldDataDictionary.Add(object key, object item)
		{
			Always.RequiresNotNull(key, nameof(key));
			Always.RequiresNotNull(item, nameof(item));
			// The explicit casts throw InvalidCastException when a COM caller passes a key that is
			// not a Guid or an item that is not field data.
			Add((System.Guid)key, (UADataSetFieldData)item);
		}

		bool _UAGuidDataSetFieldDataDictionary.ContainsKey(object key)
		{
			Always.RequiresNotNull(key, nameof(key));
			return ContainsKey((System.Guid)key);
		}

		IEnumerator _UAGuidDataSetFieldDataDictionary.GetEnumerator()
		{
			// This wraps the non-generic IDictionary enumerator so that COM clients receive
			// entries they can enumerate.
			return new DictionaryEnumerator2(((IDictionary)this).GetEnumerator());
		}

		bool _UAGuidDataSetFieldDataDictionary.Remove(object key)
		{
			Always.RequiresNotNull(key, nameof(key));
			return Remove((System.Guid)key);
		}

		bool _UAGuidDataSetFieldDataDictionary.TryGetValue(object key, out object value)
		{
			Always.RequiresNotNull(key, nameof(key));
			// Typed lookup is done first and the result is then boxed into the object out
			// parameter that COM expects.
			var returnValue = TryGetValue((System.Guid)key, out var typedValue);
			value = typedValue;
			return returnValue;
		}

		bool _UAGuidDataSetFieldDataDictionary.ContainsValue(object value)
		{
			// A null value is allowed here and looks for a null entry, because values in this
			// dictionary may be null.
			return ContainsValue((UADataSetFieldData)value);
		}

		Type _UAGuidDataSetFieldDataDictionary.GetType()
		{
			return this.GetType();
		}

		#endregion
	}
}
