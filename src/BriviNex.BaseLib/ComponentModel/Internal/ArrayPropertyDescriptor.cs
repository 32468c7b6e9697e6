/*
 * Exposes a single element of an array of any rank as a PropertyDescriptor, so a consumer that
 * works with properties can read and write that element like a named property. The descriptor
 * holds the array and an index vector. GetValue and SetValue pass that vector straight to
 * Array.GetValue and Array.SetValue and ignore the component argument. PropertyType is taken from
 * the element's current runtime type, and equality needs the same array instance, the same indices
 * array instance and the same read-only flag.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.ComponentModel.Internal
{
	internal class ArrayPropertyDescriptor : PropertyDescriptor
	{
		public ArrayPropertyDescriptor([NotNull] [ItemCanBeNull] Array array, [NotNull] long[] indices)
			: this(Check.PassThroughNonNull(array), Check.PassThroughNonNull(indices), false)
		{
		}

		public ArrayPropertyDescriptor([NotNull] [ItemCanBeNull] Array array, [NotNull] long[] indices, bool readOnly)
			: this(Check.PassThroughNonNull(array), Check.PassThroughNonNull(indices), null, readOnly)
		{
		}

		public ArrayPropertyDescriptor([NotNull] [ItemCanBeNull] Array array, [NotNull] long[] indices,
			[CanBeNull] [ItemNotNull] Attribute[] attributes, bool readOnly)
			: base(CreateName(Check.PassThroughNonNull(indices)),
				Check.PassThroughNullOrAllNonNull(attributes))
		{
			Array = array;
			Indices = indices;
			ReadOnly = readOnly;
		}

		[NotNull]
		private static string CreateName([NotNull] long[] indices)
		{
			// Builds the property name from the index vector: indices {1, 2} give "[1,2]" and {4}
			// gives "[4]".
			return String.Format(CultureInfo.CurrentCulture, "[{0}]", String.Join(",", indices));
		}

		[NotNull]
		[ItemCanBeNull]
		public Array Array { get; }

		[NotNull]
		public long[] Indices { get; }

		[NotNull]
		public override Type PropertyType
		{
			// This is recomputed on every read, so it follows whatever is stored now: an object[]
			// slot holding "x" reports string.
			get
			{
				// Using Array.GetValue below may throw an exception (IndexOutOfRange), so we have to
				// get its value into a local variable here, and only after this can we use
				// the safe null conditional operator.
				object value = Array.GetValue(Indices);
				return value?.GetType()
					// Fallback when the value is null (it is allowed to be null, after all)
					?? typeof(object);
			}
		}

		public bool ReadOnly { get; private set; }

		// PropertyDescriptor overrides

		public override bool CanResetValue(object component)
		{
			// No default is known for an element, so a reset is never offered and ResetValue does
			// nothing.
			return false;
		}

		[CanBeNull]
		public override Type ComponentType
		{
			get => null;
		}

		[MustUseReturnValue]
		public override bool Equals(object obj)
		{
			if (obj is null)
				return false;
			if (ReferenceEquals(this, obj))
				return true;
			if (obj.GetType() != this.GetType())
				return false;
			return Equals((ArrayPropertyDescriptor)obj);
		}

		[MustUseReturnValue]
		public override int GetHashCode()
		{
			// Reviewed.

			return base.GetHashCode()
			       ^ Array.GetHashCode()
			       ^ Indices.GetHashCode()
			       ^ ReadOnly.GetHashCode()
			       ^ 0;
		}

		public override object GetValue(object component)
		{
			return Array.GetValue(Indices);
		}

		public override bool IsReadOnly
		{
			get => ReadOnly;
		}

		public override void ResetValue(object component)
		{
		}

		public override void SetValue([NotNull] object component, [CanBeNull] object value)
		{
			// Array.SetValue throws if Indices do not match the array's rank or bounds, or if the
			// value cannot be stored as the element type.
			Array.SetValue(value, Indices);
		}

		public override bool ShouldSerializeValue(object component)
		{
			// Whether to serialize depends only on the whole array being non-empty, not on this
			// element's value.
			return Array.Length > 0;
		}

		/// <summary>
		/// Array and Indices are compared by reference, so descriptors built from equal but
		/// separate index arrays are not equal.
		/// </summary>
		protected bool Equals([NotNull] ArrayPropertyDescriptor other)
		{
			// Reviewed.

			return base.Equals(other)
				   && ReferenceEquals(Array, other.Array)
				   && Indices.Equals(other.Indices)
				   && ReadOnly == other.ReadOnly;
		}
	}
}
