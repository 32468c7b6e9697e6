using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.DataAccess.Utilities;

#pragma warning disable 1591 // Missing XML comment for publicly visible type or member

namespace BriviNex.EasyOpc.DataAccess.Generic
{

/// <summary>
/// Data value + timestamp + quality.
/// </summary>
[TypeConverter(typeof(ExpandableObjectConverter))]
[ComVisible(false)]
[Serializable]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[DisplayName("OPC-DA VTQ (Value-Timestamp-Quality)")]
public sealed class DAVtq<TValue>
	: BriviNex.EasyOpc.DataAccess.DAVtq
{
	/// <summary>
	/// Constructor that allows setting all relevant properties.
	/// </summary>
	/// <param name="value">
	/// The value.
	/// </param>
	/// <param name="timestamp">
	/// The timestamp.
	/// </param>
	/// <param name="quality">
	/// The quality.
	/// </param>
	public DAVtq([CanBeNull] TValue value, DateTime timestamp, [NotNull] DAQuality quality)
			:
				base(value, timestamp, Always.PassThroughNonNull(quality, nameof(quality)))
	{
		// The timestamp is checked after the base constructor has already stored it, so an invalid
		// time throws during construction.
		DAUtilities.ValidateTime(timestamp, nameof(timestamp));
	}


	/// <summary>
	/// Constructor that allows setting the value and the timestamp.
	/// </summary>
	/// <param name="value">
	/// The value.
	/// </param>
	/// <param name="timestamp">
	/// The timestamp.
	/// </param>
	public DAVtq([CanBeNull] TValue value, DateTime timestamp)
			:
				base(value, timestamp)
	{
		DAUtilities.ValidateTime(timestamp, nameof(timestamp));
	}


	/// <summary>
	/// Constructor that allows setting the value and the quality.
	/// </summary>
	/// <param name="value">
	/// The value.
	/// </param>
	/// <param name="quality">
	/// The quality.
	/// </param>
	public DAVtq([CanBeNull] TValue value, [NotNull] DAQuality quality)
			:
				base(value, Always.PassThroughNonNull(quality, nameof(quality)))
	{
	}


	/// <summary>
	/// Constructor that allows setting the value.
	/// </summary>
	/// <param name="value">
	/// The value.
	/// </param>
	public DAVtq([CanBeNull] TValue value)
			:
				base(value)
	{
	}


	/// <summary>
	/// Copy constructor.
	/// </summary>
	/// <param name="vtq">
	/// A DAVtq{T} structure to copy.
	/// </param>
	public DAVtq([NotNull] DAVtq<TValue> vtq)
			:
				base(Always.PassThroughNonNull(vtq, nameof(vtq)))
	{
	}


	/// <summary>
	/// Default constructor.
	/// </summary>
	public DAVtq()
	{
	}


	/// <summary>
	/// Serialization constructor.
	/// </summary>
	/// <param name="info">
	/// The serialization info.
	/// </param>
	/// <param name="context">
	/// The streaming context.
	/// </param>
	private DAVtq([NotNull] SerializationInfo info, StreamingContext context)
			:
				base(Check.PassThroughNonNull(info, nameof(info)), context)
	{
	}


	/// <summary>
	/// Initializing copy constructor. Copies the content of the non-generic <see cref="DAVtq" />.
	/// </summary>
	internal DAVtq([NotNull] DAVtq vtq)
			:
				base(Check.PassThroughNonNull(vtq, nameof(vtq)).Value,
				Check.PassThroughNonNull(vtq, nameof(vtq)).Timestamp, Check.PassThroughNonNull(vtq, nameof(vtq)).Quality)
	{
	}


	/// <summary>
	/// Gets the null DAVtq{T}.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	public static DAVtq<TValue> Null
	{
		get
		{
			// A new empty VTQ is returned on each call, so no shared instance can be changed by
			// callers.
			return new DAVtq<TValue>();
		}
	}


	/// <summary>
	/// Converts a non-generic DAVtq to a generic DAVtq{T}.
	/// </summary>
	/// <param name="vtq">
	/// The non-generic DAVtq.
	/// </param>
	/// <returns>
	/// The generic DAVtq{T}.
	/// </returns>
	[CanBeNull]
	public static DAVtq<TValue> FromDAVtq([CanBeNull] DAVtq vtq)
	{
		// A null input is allowed and gives null. A non-null VTQ whose value does not fit TValue
		// throws an ArgumentException instead of producing a mistyped copy.
		Always.Requires<ArgumentException>(vtq == null || DAVtqUtilities.IsValid<TValue>(vtq));

		if (vtq != null)
			return new DAVtq<TValue>(vtq);
		else
			return null;
	}


	/// <summary>
	/// Gets or sets the data value.
	/// </summary>
	/// <value>
	/// The data value, can be <see langword="null"/>.
	/// </value>
	/// <exception cref="System.ArgumentException">
	/// Incompatible type (the Write operation will thrown an error anyway; this is just an early check).
	/// </exception>
	[CanBeNull]
	[Description("Gets or sets the data value.")]
	[DisplayName("Typed Value")]
	[PropertyBehavior(true)]
	public TValue TypedValue
	{
		get
		{
			// A null value reads as default(TValue), so for value types a missing value and a zero
			// value look the same here.
			if (Value != null)
				return (TValue)Value;
			return default(TValue);
		}
		set
		{
			Value = value;
		}
	}


	/// <summary>
	/// Clones this object.
	/// </summary>
	/// <returns>
	/// The clone.
	/// </returns>
	/// <seealso cref="ICloneable.Clone()" />
	public override object Clone()
	{
		return DeepClone();
	}


	/// <summary>
	/// Checks the value prior to being set.
	/// </summary>
	/// <param name="value">The value to check.</param>
	/// <exception cref="System.ArgumentException">
	/// The value to set is not compatible with the type parameter.
	/// </exception>
	protected override void ValidateValue(object value)
	{
		// Base
		base.ValidateValue(value);

		// Special check
		if (value != null && !(value is TValue))
		{
			// Null is allowed through, so a VTQ can hold no value whatever TValue is.
			throw new ArgumentException(Resource1.DAVtq_CheckValue_IncompatibleType, nameof(value));
		}
	}


	// ------------------------------------------------------------------
	// Private instance methods and properties
	// ------------------------------------------------------------------


	// This method is usually public, here it's private as there is the ResetValue method inherited.
	private void ResetTypedValue()
	{
		this.TypedValue = default;
	}


	private bool ShouldSerializeTypedValue()
	{
		// Designer serialization omits values equal to default(TValue), for example false for
		// bool.
		return !object.Equals(this.TypedValue, default(TValue));
	}


	/// <summary>
	/// Deep-clones this object.
	/// </summary>
	/// <returns>
	/// The deep clone.
	/// </returns>
	[NotNull]
	private DAVtq<TValue> DeepClone()
	{
		// The copy constructor copies through the base class, so the clone is again a
		// DAVtq<TValue>.
		return new DAVtq<TValue>(this);
	}
} // class DAVtq
} // namespace BriviNex.EasyOpc.DataAccess.Generic
