using System;
using System.Text;
using Newtonsoft.Json;
using BriviNex.BaseLib.Collections.Generic.Utilities;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Text.Extensions;
using BriviNex.EasyOpc.UA.PubSub.OperationModel;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Utilities;
using BriviNex.BaseLib.Utilities.Internal;


namespace BriviNex.EasyOpc.UA.PubSub.Services.OperationModel;

/// <summary>
/// Holds parameters of captured PubSub (AlleRo).
/// </summary>
[System.Serializable]
[System.Runtime.InteropServices.ComVisible(false)]
[System.ComponentModel.DisplayName("OPC-UA PubSub Capture Event Arguments")]
public class UAPubSubCaptureEventArgs : EasyUAPubSubMessageEventArgs
{
	/// <summary>
	/// Holds arguments that were used to subscribe to the capture.
	/// </summary>
	[JetBrains.Annotations.NotNull]
	[System.ComponentModel.DisplayName("Arguments")]
	[System.ComponentModel.Description("Holds arguments that were used to subscribe to the capture.")]
	[BriviNex.BaseLib.Testing.InvalidValue(null, typeof(System.ArgumentNullException))]
	[BriviNex.BaseLib.Testing.PropertyBehavior(true)]
	public UAPubSubSubscribeCaptureArguments Arguments
	{
		[JetBrains.Annotations.Pure]
		get { return _arguments; }
		// Null is rejected here, so the getter never returns null.
		set { _arguments = BriviNex.BaseLib.Diagnostics.Always.PassThroughNonNull(value); }
	}


	/// <summary>
	/// The capture data, converted to the form appropriate for the message mapping used.
	/// </summary>
	[JetBrains.Annotations.CanBeNull]
	[System.ComponentModel.DefaultValue(null)]
	[System.ComponentModel.DisplayName("Capture Data")]
	[System.ComponentModel.Description("The capture data, converted to the form appropriate for the message mapping used.")]
	public object? CaptureData
	{
		get
		{
			// With no raw data there is nothing to convert, so the result is null whatever the
			// message mapping.
			if (RawCaptureData == null)
				return null;

			object? captureData = RawCaptureData;
			// Only the "Json" mapping is decoded as UTF-8 text; for any other mapping the raw byte
			// array is returned as it is.
			if (CaptureHeader.MessageMappingName == "Json")
				captureData = Encoding.UTF8.SafeGetString(RawCaptureData);

			return captureData;
		}
	}

	/// <summary>
	/// Contains header information of the received PubSub capture.
	/// </summary>
	[JetBrains.Annotations.NotNull]
	[System.ComponentModel.DisplayName("Capture Header")]
	[System.ComponentModel.Description("Contains header information of the received PubSub capture.")]
	[BriviNex.BaseLib.Testing.InvalidValue(null, typeof(System.ArgumentNullException))]
	[BriviNex.BaseLib.Testing.PropertyBehavior(true)]
	public UACaptureHeader CaptureHeader
	{
		// The header is kept in the base class's PubSubLocators. The cast holds because
		// ValidatePubSubLocators below accepts only a UACaptureHeader.
		get { return (UACaptureHeader)PubSubLocators; }
		set { PubSubLocators = BriviNex.BaseLib.Diagnostics.Always.PassThroughNonNull(value); }
	}

	/// <summary>
	/// The date and time when the capture was received. In UTC.
	/// </summary>
	[System.ComponentModel.DisplayName("Date&Time")]
	[System.ComponentModel.Description("The date and time when the capture was received. In UTC.")]
	[BriviNex.BaseLib.Testing.PropertyBehavior(true)]
	public DateTime DateTime
	{
		get { return _dateTime; }
		set
		{
			// Validated before the store, so an invalid time leaves the previous value unchanged.
			UAUtilities.ValidateTime(value);
			_dateTime = value;
		}
	}

	/// <summary>
	/// The date and time when the capture was received. In UTC, as double-precision floating-point number that contains an OLE Automation date.
	/// </summary>
	[System.ComponentModel.DisplayName("Date&Time Double")]
	[System.ComponentModel.Description("The date and time when the capture was received. In UTC, as double-precision floating-point number that contains an OLE Automation date.")]
	[BriviNex.BaseLib.Testing.PropertyBehavior(true)]
	public double DateTimeDouble
	{
		// OLE Automation date: whole days since 30 December 1899, with the time of day as the
		// fraction. For example, 2.5 is 1 January 1900 at noon.
		get { return this.DateTime.ToOADate(); }
		set { this.DateTime = System.DateTime.FromOADate(value); }
	}

	/// <summary>
	/// The date and time when the capture was received. In local time.
	/// </summary>
	[System.ComponentModel.DisplayName("Date&Time Local")]
	[System.ComponentModel.Description("The date and time when the capture was received. In local time.")]
	[BriviNex.BaseLib.Testing.PropertyBehavior(true)]
	public DateTime DateTimeLocal
	{
		// The "preserving limits" conversions keep values at the DateTime range limits from
		// overflowing when the time zone offset is applied.
		get { return DateTime.ToLocalTimePreservingLimits(); }
		set
		{
			UAUtilities.ValidateTimeLocal(value);
			// Only the UTC value is stored; the local form is always worked out from it.
			DateTime = value.ToUniversalTimePreservingLimits();
		}
	}

	/// <summary>
	/// The date and time when the capture was received. In local time, as double-precision floating-point number that contains an OLE Automation date.
	/// </summary>
	[System.ComponentModel.DisplayName("Date&Time Local Double")]
	[System.ComponentModel.Description("The date and time when the capture was received. In local time, as double-precision floating-point number that contains an OLE Automation date.")]
	[BriviNex.BaseLib.Testing.PropertyBehavior(true)]
	public double DateTimeLocalDouble
	{
		get { return this.DateTimeLocal.ToOADate(); }
		set { this.DateTimeLocal = System.DateTime.FromOADate(value); }
	}

	/// <summary>
	/// The original message data, as received from the transport.
	/// </summary>
	[JetBrains.Annotations.CanBeNull]
	[System.ComponentModel.DefaultValue(null)]
	[System.ComponentModel.DisplayName("Raw Capture Data")]
	[System.ComponentModel.Description("The original message data, as received from the transport.")]
	[BriviNex.BaseLib.Testing.PropertyBehavior(true)]
	public byte[]? RawCaptureData { get; set; }

	/// <summary>
	/// The system tick when the capture was received.
	/// </summary>
	[System.ComponentModel.DefaultValue(0L)]
	[System.ComponentModel.DisplayName("Tick")]
	[System.ComponentModel.Description("The system tick when the capture was received.")]
	[BriviNex.BaseLib.Testing.PropertyBehavior(true)]
	[BriviNex.BaseLib.Annotations.ValueLimits(0L, long.MaxValue)]
	public long Tick
	{
		get { return _tick; }
		[BriviNex.BaseLib.Annotations.Throws(typeof(System.ArgumentOutOfRangeException))]
		set
		{
			// Negative ticks are rejected, matching the ValueLimits range of 0 to long.MaxValue.
			BriviNex.BaseLib.Diagnostics.Always.Requires<System.ArgumentOutOfRangeException>(value >= 0);
			_tick = value;
		}
	}

	/// <summary>
	/// Copy constructor (deep copy).
	/// </summary>
	/// <param name="pubSubCaptureEventArgs">Source instance to copy.</param>
	/// <exception cref="ArgumentNullException">The value of <paramref name="pubSubCaptureEventArgs"/> cannot be null.</exception>
	[JetBrains.Annotations.NotNull]
	[BriviNex.BaseLib.Annotations.Throws(typeof(System.ArgumentNullException))]
	[BriviNex.BaseLib.Annotations.Throws(typeof(System.ArgumentException))]
	public UAPubSubCaptureEventArgs([JetBrains.Annotations.NotNull] UAPubSubCaptureEventArgs pubSubCaptureEventArgs)
		: base(BriviNex.BaseLib.Diagnostics.Always.PassThroughNonNull(pubSubCaptureEventArgs))
	{
		// The arguments are copied, so changing the copy's arguments does not affect the source.
		// The callback delegate inside is shared, not duplicated.
		this._arguments = new UAPubSubSubscribeCaptureArguments(pubSubCaptureEventArgs.Arguments);
		this._dateTime = pubSubCaptureEventArgs.DateTime;
		this._tick = pubSubCaptureEventArgs.Tick;
		this.RawCaptureData = (byte[]?)pubSubCaptureEventArgs.RawCaptureData?.Clone();
	}

	/// <summary>
	/// Deep copy.
	/// </summary>
	/// <returns>The cloned object.</returns>
	[JetBrains.Annotations.NotNull]
	[BriviNex.BaseLib.Annotations.ThrowsNothing]
	private UAPubSubCaptureEventArgs DeepClone() => new UAPubSubCaptureEventArgs(this);

	/// <summary>
	/// Determines whether the specified <see cref="Object"/> is equal to the current instance.
	/// </summary>
	/// <param name="obj">The <see cref="Object"/> to compare with the current instance.</param>
	/// <returns>
	/// True if the specified <see cref="Object"/> is equal to the current instance;
	/// otherwise, <c>false</c>.
	/// </returns>
	/// <seealso cref="M:System.Object.Equals(System.Object)"/>
	public override bool Equals(object? obj)
	{
		if (ReferenceEquals(null, obj))
			return false;

		if (ReferenceEquals(this, obj))
			return true;

		// Exact type comparison, so a derived instance never equals a base instance even when all
		// the fields match.
		if (obj.GetType() != GetType())
			return false;

		return (Equals((UAPubSubCaptureEventArgs)obj));
	}

	/// <summary>
	/// Returns a hash code for the current instance.
	/// </summary>
	/// <returns>
	/// A hash code for the current instance.
	/// </returns>
	/// <seealso cref="M:System.Object.GetHashCode"/>
	public override int GetHashCode()
	{
		unchecked
		{
			int hashCode = base.GetHashCode();
			// Only the base hash and the arguments are mixed in. Values equal under Equals still
			// get equal hashes, because Equals compares these fields too.
			hashCode = (hashCode * 397) ^ _arguments.GetHashCode();

			return hashCode;
		}
	}

	/// <summary>
	/// Returns a string that represents the current capture event information.
	/// </summary>
	/// <returns>
	/// A string that represents the current <see cref="UAPubSubCaptureEventArgs"/>.
	/// </returns>
	/// <seealso cref="M:System.Object.ToString"/>
	public override string ToString()
		=> (!Succeeded ? base.ToString() : CaptureHeader.ToString());

	/// <summary>
	/// Returns an independent and equal copy of this instance.
	/// </summary>
	/// <returns>
	/// An independent and equal copy of this instance.
	/// </returns>
	/// <seealso cref="M:System.ICloneable.Clone"/>
	public override object Clone() => DeepClone();

	/// <summary>
	/// Populates a <see cref="T:System.Runtime.Serialization.SerializationInfo"/> with the data needed to serialize the target object.
	/// </summary>
	/// <param name="info">The <see cref="T:System.Runtime.Serialization.SerializationInfo"/> to populate with data.</param>
	/// <param name="context">The destination (see <see cref="T:System.Runtime.Serialization.StreamingContext"/>) for this serialization.</param>
	/// <exception cref="T:System.ArgumentNullException">
	/// The <paramref name="info"/> parameter is a null reference (Nothing in Visual Basic).
	/// </exception>
	/// <seealso cref="M:System.Runtime.Serialization.ISerializable.GetObjectData"/>
	[BriviNex.BaseLib.Annotations.Throws(typeof(System.ArgumentNullException))]
	public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info,
		System.Runtime.Serialization.StreamingContext context)
	{
		BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(info);

		base.GetObjectData(info, context);
		info.AddValue("Arguments", _arguments);
		// Stored under the name "CaptureHeader", although it comes from the base class's
		// PubSubLocators.
		info.AddValue("CaptureHeader", PubSubLocators);
		info.AddValue("DateTime", _dateTime);
		info.AddValue("RawCaptureData", RawCaptureData);
		info.AddValue("Tick", _tick);
	}

	/// <summary>
	/// Method preceding all pubSub locators validation (for all public properties with pubSub locator).
	/// </summary>
	/// <param name="pubSubLocators">PubSub locators to validate.</param>
	/// <remarks>
	/// By default, invokes base implementation. Can be overridden by derived methods.
	/// </remarks>
	/// <exception cref="ArgumentNullException">The value of <paramref name="pubSubLocators"/> cannot be null.</exception>
	/// <exception cref="ArgumentException">The value of <paramref name="pubSubLocators"/> is not of the expected type.</exception>
	[BriviNex.BaseLib.Annotations.Throws(typeof(System.ArgumentNullException))]
	[BriviNex.BaseLib.Annotations.Throws(typeof(System.ArgumentException))]
	protected override void ValidatePubSubLocators(BriviNex.EasyOpc.UA.PubSub.OperationModel.UAPubSubLocators pubSubLocators)
	{
		BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(pubSubLocators);
		// Enforces that the base locators are always a capture header, which the CaptureHeader
		// getter relies on for its cast.
		BriviNex.BaseLib.Diagnostics.Always.Requires((pubSubLocators is UACaptureHeader));

		base.ValidatePubSubLocators(pubSubLocators);
	}

	/// <summary>
	/// Method returning object equality.
	/// </summary>
	/// <param name="other">Object to compare with (not null).</param>
	/// <returns>True if the current object and <paramref name="other"/> are equal.</returns>
	protected bool Equals([JetBrains.Annotations.NotNull] UAPubSubCaptureEventArgs other)
	{
		BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(other);

		return
			base.Equals(other) &&
			Equals(_arguments, other._arguments) &&
			_dateTime.Equals(other._dateTime) &&
			EnumerableUtilities.SequenceEqual(RawCaptureData, other.RawCaptureData) &&
			_tick == other._tick;
	}

	/// <summary>
	/// Sets <see cref="Arguments"/> to its default value.
	/// </summary>
	protected void ResetArguments()
		=> Arguments = UAPubSubSubscribeCaptureArguments.Default;

	/// <summary>
	/// Returns a Boolean value indicating whether the <see cref="Arguments"/> should be serialized.
	/// </summary>
	protected bool ShouldSerializeArguments()
		=> Arguments != UAPubSubSubscribeCaptureArguments.Default;

	/// <summary>
	/// Sets <see cref="CaptureHeader"/> to its default value.
	/// </summary>
	protected void ResetCaptureHeader()
		=> CaptureHeader = UACaptureHeader.Null;

	/// <summary>
	/// Returns a Boolean value indicating whether the <see cref="CaptureHeader"/> should be serialized.
	/// </summary>
	protected bool ShouldSerializeCaptureHeader()
		=> CaptureHeader != UACaptureHeader.Null;

	/// <summary>
	/// Sets <see cref="DateTime"/> to its default value.
	/// </summary>
	protected void ResetDateTime()
		=> DateTime = DateTimeUtilities.MinValueUtc;

	/// <summary>
	/// Returns a Boolean value indicating whether the <see cref="DateTime"/> should be serialized.
	/// </summary>
	protected bool ShouldSerializeDateTime()
		=> DateTime != DateTimeUtilities.MinValueUtc;

	/// <summary>
	/// Sets <see cref="DateTimeDouble"/> to its default value.
	/// </summary>
	protected void ResetDateTimeDouble()
		=> DateTime = DateTimeUtilities.MinValueUtc;

	/// <summary>
	/// Returns a Boolean value indicating whether the <see cref="DateTimeDouble"/> should be serialized.
	/// </summary>
	protected bool ShouldSerializeDateTimeDouble()
		=> DateTime != DateTimeUtilities.MinValueUtc;

	/// <summary>
	/// Sets <see cref="DateTimeLocal"/> to its default value.
	/// </summary>
	protected void ResetDateTimeLocal()
		=> DateTimeLocal = DateTimeUtilities.MinValueLocal;

	/// <summary>
	/// Returns a Boolean value indicating whether the <see cref="DateTimeLocal"/> should be serialized.
	/// </summary>
	protected bool ShouldSerializeDateTimeLocal()
		=> DateTimeLocal != DateTimeUtilities.MinValueLocal;

	/// <summary>
	/// Sets <see cref="DateTimeLocalDouble"/> to its default value.
	/// </summary>
	protected void ResetDateTimeLocalDouble()
		=> DateTimeLocal = DateTimeUtilities.MinValueLocal;

	/// <summary>
	/// Returns a Boolean value indicating whether the <see cref="DateTimeLocalDouble"/> should be serialized.
	/// </summary>
	protected bool ShouldSerializeDateTimeLocalDouble()
		=> DateTimeLocal != DateTimeUtilities.MinValueLocal;

	/// <summary>
	/// An operator implementing the <c>==</c> operation.
	/// </summary>
	/// <param name="left">Left-hand-side argument of the operation.</param>
	/// <param name="right">Right-hand-side argument of the operation.</param>
	/// <returns>True if <paramref name="left"/> equals <paramref name="right"/>, otherwise false.</returns>
	public static bool operator ==
	(
		[JetBrains.Annotations.CanBeNull] UAPubSubCaptureEventArgs? left,
		[JetBrains.Annotations.CanBeNull] UAPubSubCaptureEventArgs? right
	)
		=> Equals(left, right);

	/// <summary>
	/// An operator implementing the <c>!=</c> operation.
	/// </summary>
	/// <param name="left">Left-hand-side argument of the operation.</param>
	/// <param name="right">Right-hand-side argument of the operation.</param>
	/// <returns>True if <paramref name="left"/> does not equal <paramref name="right"/>, otherwise false.</returns>
	public static bool operator !=
	(
		[JetBrains.Annotations.CanBeNull] UAPubSubCaptureEventArgs? left,
		[JetBrains.Annotations.CanBeNull] UAPubSubCaptureEventArgs? right
	)
		=> !Equals(left, right);

	/// <summary>
	/// Kept for the UsedImplicitly annotation; it is found by name, and its body checks nothing.
	/// </summary>
	[JetBrains.Annotations.UsedImplicitly]
	private void ObjectInvariant()
	{
	}

	/// <summary>
	/// The constructor.
	/// </summary>
	/// <param name="tick">System tick at which the operation result was received.</param>	
	/// <param name="dateTime">Date and time at which the operation result was received.</param>
	/// <param name="operationResult">Operation result that originated this event.</param>
	/// <param name="subscribeCaptureArguments">Arguments of the PubSub subscribe capture.</param>
	/// <param name="resolvedDataSetSubscriptionDescriptor">Resolved DataSet Subscription Descriptor.</param>	
	/// <param name="captureHeader">Respective PubSub capture header.</param>
	/// <exception cref="ArgumentNullException">
	///   The value of <paramref name="operationResult"/>, <paramref name="subscribeCaptureArguments"/>, or <paramref name="captureHeader"/>, is <c>null</c>.
	/// </exception>
	/// <exception cref="ArgumentNullException">
	///   The value of <paramref name="dateTime"/> represents an invalid date and time.
	/// </exception>
	/// <exception cref="ArgumentOutOfRangeException">
	///   The value of <paramref name="tick"/> is out of range.
	/// </exception>
	[BriviNex.BaseLib.Annotations.Throws(typeof(System.ArgumentNullException))]
	[BriviNex.BaseLib.Annotations.Throws(typeof(System.ArgumentOutOfRangeException))]
	public UAPubSubCaptureEventArgs(long tick, System.DateTime dateTime,
		[JetBrains.Annotations.NotNull] OperationResult operationResult,
		[JetBrains.Annotations.NotNull] UAPubSubSubscribeCaptureArguments subscribeCaptureArguments,
		[JetBrains.Annotations.CanBeNull] UADataSetSubscriptionDescriptor? resolvedDataSetSubscriptionDescriptor,
		[JetBrains.Annotations.NotNull] UACaptureHeader captureHeader)
		: base(BriviNex.BaseLib.Diagnostics.Always.PassThroughNonNull(operationResult),
			resolvedDataSetSubscriptionDescriptor,
			BriviNex.BaseLib.Diagnostics.Always.PassThroughNonNull(captureHeader))
	{
		// Checked in the body, so these fail only after the base constructor has already checked
		// operationResult and captureHeader.
		BriviNex.BaseLib.Diagnostics.Always.Requires(tick >= 0);
		// An invalid time throws before any field is assigned.
		UAUtilities.ValidateTime(dateTime);
		BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(subscribeCaptureArguments);

		// Stored by reference, not copied; the sniffer hands in its own private copy of the
		// arguments.
		_arguments = subscribeCaptureArguments;
		_dateTime = dateTime;
		_tick = tick;
	}

	/// <summary>
	/// The backing store for the <see cref="Arguments"/> property.
	/// </summary>
	[JetBrains.Annotations.NotNull]
	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	private UAPubSubSubscribeCaptureArguments _arguments;

	/// <summary>
	/// The backing store for the <see cref="DateTime"/> property.
	/// </summary>
	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	private DateTime _dateTime;

	/// <summary>
	/// The backing store for the <see cref="Tick"/> property.
	/// </summary>
	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	private long _tick;

	/// <summary>
	/// The constructor. Internal implementation method providing a native AlleRo message capture event arguments object from .NET subscriber.
	/// </summary>
	/// <param name="tick">System tick  at which the capture was received.</param>
	/// <param name="dateTime">Date and time at which the capture was received.</param>
	/// <param name="operationResult">Operation result that originated this event.</param>
	/// <param name="captureSubscriptionEntry">Capture subscription entry.</param>
	/// <param name="captureHeader">Respective PubSub message capture header.</param>
	/// <exception cref="ArgumentNullException">
	///   The value of <paramref name="operationResult"/>, <paramref name="captureSubscriptionEntry"/> or <paramref name="captureHeader"/> is <c>null</c>.
	/// </exception>
	[BriviNex.BaseLib.Annotations.Throws(typeof(System.ArgumentNullException))]
	internal UAPubSubCaptureEventArgs(long tick, System.DateTime dateTime,
		[JetBrains.Annotations.NotNull] BaseLib.OperationModel.OperationResult operationResult,
		[JetBrains.Annotations.NotNull] BriviNex.EasyOpc.UA.Implementation.NetSdk.PubSub.UACaptureSubscriptionEntry captureSubscriptionEntry,
		[JetBrains.Annotations.NotNull] UACaptureHeader captureHeader)
		: this(tick, dateTime,
			BriviNex.BaseLib.Diagnostics.Check.PassThroughNonNull(operationResult),
			BriviNex.BaseLib.Diagnostics.Check.PassThroughNonNull(captureSubscriptionEntry).SubscribeCaptureArguments,
			BriviNex.BaseLib.Diagnostics.Check.PassThroughNonNull(captureSubscriptionEntry).ResolvedDataSetSubscriptionDescriptor,
			BriviNex.BaseLib.Diagnostics.Check.PassThroughNonNull(captureHeader))
	{
	}
}
