using BriviNex.EasyOpc.UA.PubSub.OperationModel;

namespace BriviNex.EasyOpc.UA.PubSub.Services.OperationModel;

/// <summary>
/// Subscription parameters of the PubSub (EasyUAPubSub) - DataSet.
/// </summary>
[System.Serializable]
[System.Runtime.InteropServices.ComVisible(false)]
[System.ComponentModel.DisplayName("OPC-UA PubSub Subscribe Capture Arguments")]
public class UAPubSubSubscribeCaptureArguments : UASubscribeDataSetArguments
{
	/// <summary>
	/// A callback method to be invoked for each capture received.
	/// </summary>
	[JetBrains.Annotations.CanBeNull]
	[System.ComponentModel.DefaultValue(null)]
	[System.ComponentModel.DisplayName("Callback")]
	[System.ComponentModel.Description("A callback method to be invoked for each capture received.")]
	[BriviNex.BaseLib.Testing.PropertyBehavior(true)]
	[System.Xml.Serialization.XmlIgnore()]
	[BriviNex.BaseLib.Testing.ValidValue(null)]
	public UAPubSubCaptureEventHandler? Callback { get; set; }

	/// <summary>
	/// The types of captures (or their groupings) to subscribe to.
	/// </summary>
	[System.ComponentModel.DisplayName("Capture Types")]
	[System.ComponentModel.Description("The types of captures (or their groupings) to subscribe to.")]
	[BriviNex.BaseLib.Testing.PropertyBehavior(true)]
	[System.ComponentModel.DefaultValue(DefaultCaptureTypes)]
	public UAPubSubCaptureTypes CaptureTypes { get; set; }

	/// <summary>
	/// Default captures types.
	/// </summary>
	public const UAPubSubCaptureTypes DefaultCaptureTypes = UAPubSubCaptureTypes.All;

	/// <summary>
	/// The default constructor.
	/// </summary>
	public UAPubSubSubscribeCaptureArguments()
	{
		// Same as DefaultCaptureTypes, so a new instance matches the DefaultValue attribute and
		// Default.
		this.CaptureTypes = UAPubSubCaptureTypes.All;
	}

	/// <summary>
	/// Copy constructor (deep copy).
	/// </summary>
	/// <param name="subscribeCaptureArguments">Source instance to copy.</param>
	public UAPubSubSubscribeCaptureArguments([JetBrains.Annotations.NotNull] UAPubSubSubscribeCaptureArguments subscribeCaptureArguments)
		: base(BriviNex.BaseLib.Diagnostics.Always.PassThroughNonNull(subscribeCaptureArguments))
	{
		// The delegate is shared with the source, so both copies invoke the same callback targets.
		this.Callback = subscribeCaptureArguments.Callback;
		this.CaptureTypes = subscribeCaptureArguments.CaptureTypes;
	}

	/// <summary>
	/// The Alternate constructor.
	/// </summary>
	/// <param name="callback">The event handler with callback.</param>
	/// <param name="subscribeDataSetArguments">Arguments of the Subscribe to dataSet subscription.</param>
	public UAPubSubSubscribeCaptureArguments
	(
		[JetBrains.Annotations.CanBeNull] UAPubSubCaptureEventHandler? callback,
		[JetBrains.Annotations.NotNull] UASubscribeDataSetArguments subscribeDataSetArguments
	) : this(callback, BriviNex.BaseLib.Diagnostics.Always.PassThroughNonNull(subscribeDataSetArguments), UAPubSubCaptureTypes.All)
	{
	}

		/// <summary>
		/// The Alternate constructor.
		/// </summary>
		/// <param name="callback">The event handler with callback.</param>
		/// <param name="subscribeDataSetArguments">Arguments of the Subscribe to dataSet subscription.</param>
		/// <param name="captureTypes">Types of captures to subscribe to.</param>
		public UAPubSubSubscribeCaptureArguments
	(
			[JetBrains.Annotations.CanBeNull] UAPubSubCaptureEventHandler? callback,
			[JetBrains.Annotations.NotNull] UASubscribeDataSetArguments subscribeDataSetArguments,
			UAPubSubCaptureTypes captureTypes
		) : base(BriviNex.BaseLib.Diagnostics.Always.PassThroughNonNull(subscribeDataSetArguments))
	{
			// Callback may be null, in which case captures reach only the sniffer's Capture event.
			this.Callback = callback;
		this.CaptureTypes = captureTypes;
	}

	/// <summary>
	/// Alternative default instance of the object.
	/// </summary>
	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	[JetBrains.Annotations.NotNull]
	public static UAPubSubSubscribeCaptureArguments Default => new UAPubSubSubscribeCaptureArguments();

	/// <summary>
	/// Deep copy operation.
	/// </summary>
	/// <returns>The cloned object.</returns>
	[JetBrains.Annotations.NotNull]
	[BriviNex.BaseLib.Annotations.ThrowsNothing]
	private UAPubSubSubscribeCaptureArguments DeepClone() => new UAPubSubSubscribeCaptureArguments(this);

	/// <summary>
	/// Returns an independent and equal copy of this instance.
	/// </summary>
	/// <returns>
	/// An independent and equal copy of this instance.
	/// </returns>
	/// <seealso cref="M:System.ICloneable.Clone"/>
	public override object Clone() => DeepClone();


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
		{
			return false;
		}

		if (ReferenceEquals(this, obj))
		{
			return true;
		}

		if (obj.GetType() != GetType())
		{
			return false;
		}

		return (Equals((UAPubSubSubscribeCaptureArguments)obj));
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
			// The callback is left out of the hash but is part of Equals. This is allowed: objects
			// that compare equal still get equal hashes.
			hashCode = (hashCode * 397) ^ this.CaptureTypes.GetHashCode();
			return hashCode;
		}
	}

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
		// The delegate itself is not serialized; only an empty placeholder is written for it.
		info.AddValue("Callback", null, typeof(UAPubSubCaptureEventHandler));
		info.AddValue("CaptureTypes", CaptureTypes);
	}

	/// <summary>
	/// Method returning object equality.
	/// </summary>
	/// <param name="other">Object to compare with (not null).</param>
	/// <returns>True if the current object and <paramref name="other"/> are equal.</returns>
	protected bool Equals([JetBrains.Annotations.NotNull] UAPubSubSubscribeCaptureArguments other)
	{
		BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(other);

		return
			base.Equals(other) &&
			object.Equals(this.Callback, other.Callback) &&
			(CaptureTypes == other.CaptureTypes);
	}

	/// <summary>
	/// An operator implementing the <c>==</c> operation.
	/// </summary>
	/// <param name="left">Left-hand-side argument of the operation.</param>
	/// <param name="right">Right-hand-side argument of the operation.</param>
	/// <returns>True if <paramref name="left"/> equals <paramref name="right"/>, otherwise false.</returns>
	public static bool operator ==
	(
		[JetBrains.Annotations.CanBeNull] UAPubSubSubscribeCaptureArguments? left,
		[JetBrains.Annotations.CanBeNull] UAPubSubSubscribeCaptureArguments? right
	)
		=> object.Equals(left, right);

	/// <summary>
	/// An operator implementing the <c>!=</c> operation.
	/// </summary>
	/// <param name="left">Left-hand-side argument of the operation.</param>
	/// <param name="right">Right-hand-side argument of the operation.</param>
	/// <returns>True if <paramref name="left"/> does not equal <paramref name="right"/>, otherwise false.</returns>
	public static bool operator !=
	(
		[JetBrains.Annotations.CanBeNull] UAPubSubSubscribeCaptureArguments? left,
		[JetBrains.Annotations.CanBeNull] UAPubSubSubscribeCaptureArguments? right
	)
		=> !object.Equals(left, right);
}
