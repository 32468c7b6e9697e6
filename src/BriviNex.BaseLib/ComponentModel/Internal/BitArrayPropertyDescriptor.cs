/*
 * Exposes one bit of a BitArray as a bool PropertyDescriptor named by its index, so index 3 gives
 * "[3]". Reads and writes go directly to the shared BitArray and ignore the component argument,
 * and each write then raises ValueChanged for that component. False acts as the default value: a
 * set bit can be reset and should be serialized, and a clear bit can do neither.
 */
using System;
using System.Collections;
using System.ComponentModel;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.ComponentModel.Internal
{
	[Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	internal class BitArrayPropertyDescriptor : PropertyDescriptor
	{
		public BitArrayPropertyDescriptor([NotNull] BitArray bitArray, int index)
			: this(Check.PassThroughNonNull(bitArray), index, false)
		{
		}

		public BitArrayPropertyDescriptor([NotNull] BitArray bitArray, int index, bool readOnly)
			: base(FormattableString.Invariant($"[{index}]"), null)
		{
			BitArray = bitArray;
			Index = index;
			ReadOnly = readOnly;
		}

		[NotNull]
		public BitArray BitArray { get; }

		public int Index { get; }

		[NotNull]
		public override Type PropertyType
		{
			get => typeof(bool);
		}

		public bool ReadOnly { get; private set; }

		// PropertyDescriptor overrides

		public override bool CanResetValue(object component)
		{
			return Equals(GetValue(component), true);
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
			return Equals((BitArrayPropertyDescriptor)obj);
		}

		[MustUseReturnValue]
		public override int GetHashCode()
		{
			// Reviewed.

			return base.GetHashCode()
			       ^ BitArray.GetHashCode()
			       ^ Index.GetHashCode()
			       ^ ReadOnly.GetHashCode()
			       ^ 0;
		}

		public override object GetValue(object component)
		{
			// The index is not checked at construction, so BitArray throws
			// ArgumentOutOfRangeException here when it lies outside the array's length.
			return BitArray[Index];
		}

		public override bool IsReadOnly
		{
			get => ReadOnly;
		}

		public override void ResetValue(object component)
		{
			SetValue(component, false);
		}

		public override void SetValue([NotNull] object component, [CanBeNull] object value)
		{
			// A value that is not a bool is judged only by whether it is null: null clears the
			// bit, and any other object, even the string "false", sets it.
			BitArray[Index] = value is bool b ? b : (value != null);
			OnValueChanged(component, EventArgs.Empty);
		}

		public override bool ShouldSerializeValue(object component)
		{
			return BitArray[Index];
		}

		/// <summary>
		/// Equality needs the same BitArray instance, the same index and the same read-only flag.
		/// </summary>
		protected bool Equals([NotNull] BitArrayPropertyDescriptor other)
		{
			// Reviewed.

			return base.Equals(other)
			       && ReferenceEquals(BitArray, other.BitArray)
			       && Index.Equals(other.Index)
			       && ReadOnly == other.ReadOnly;
		}
	}
}
