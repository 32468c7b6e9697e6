using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.EasyOpc.UA.PubSub.ComTypes;
using BriviNex.EasyOpc.UA.PubSub.Configuration;
using BriviNex.EasyOpc.UA.Toolkit.PubSub;


namespace BriviNex.EasyOpc.UA.PubSub
{

/// <summary>
/// Contains header information of the received dataset message.
/// </summary>
[ComDefaultInterface(typeof(_UADataSetHeader)), Guid("39CBB05F-52B1-4130-8EE6-08CF3C3370BE")]
[ClassInterface(ClassInterfaceType.None)]
[ComVisible(true)]
[CLSCompliant(true)]
[DisplayName("OPC UA DataSet Header")]
[Description("Contains header information of the received dataset message.")]
[Designable]
[ValueControl("BriviNex.EasyOpc.UA.Forms.PubSub.UADataSetHeaderControl, BriviNex.EasyOpcForms, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", DefaultReadWrite = false)]
// ReSharper disable once RedundantExtendsListEntry
[Serializable]
public class UADataSetHeader : UAPubSubHeader, _UADataSetHeader, IComparable<UADataSetHeader>
{
	#region Constructors

	/// <summary>
	/// Public constructor.
	/// </summary>
	/// <remarks>
	/// See <see cref="Null"/> for a convenient way to obtain a <b>null</b> instance.
	/// </remarks>
	public UADataSetHeader()
	{
	}

	/// <summary>
	/// Public copy constructor.
	/// </summary>
	public UADataSetHeader([NotNull] UADataSetHeader dataSetHeader)
		: base(Always.PassThroughNonNull(dataSetHeader, nameof(dataSetHeader)))
	{
	}

	/// <summary>
	/// Public constructor with a simplified parameter set
	/// </summary>
	/// <param name="publisherId">
	/// PublisherId of the <see cref="UAPublisherConnection">UAPublisherConnection</see> which is also of a <see cref="UADataSetReaderIdentifier">UADataSetReaderIdentifier</see>
	/// of the <see cref="UASubscriber">UASubscriber</see> which will be used for subscribing.
	/// </param>
	/// <param name="writerGroupId">
	/// <see cref="UAReaderGroup.WriterGroupId">WriterGroupId</see> of the <see cref="UAReaderGroup">UAReaderGroup</see> which is also of a <see cref="UADataSetReaderIdentifier">UADataSetReaderIdentifier</see>
	/// of the <see cref="UASubscriber">UASubscriber</see> which will be used for subscribing.
	/// </param>
	/// <param name="dataSetWriterId">
	/// <see cref="UADataSetReaderIdentifier.DataSetWriterId">DataSetWriterId</see>
	/// of the <see cref="UADataSetReaderIdentifier">UADataSetReaderIdentifier</see> of the <see cref="UASubscriber">UASubscriber</see> which will be used for subscribing.
	/// </param>
	[Throws(typeof(ArgumentOutOfRangeException))]
	public UADataSetHeader([NotNull] UAPublisherId publisherId, [ValueLimits(0, UInt16.MaxValue)] int writerGroupId, [ValueLimits(0, UInt16.MaxValue)] int dataSetWriterId)
		: this(Always.PassThroughNonNull(publisherId, nameof(publisherId)), writerGroupId, dataSetWriterId, Guid.Empty)
	{
		// These range checks run only after the chained constructor has already received the
		// values. A value of 65536 or -1 is rejected here, and 0 or 65535 is accepted.
		Always.Requires<ArgumentOutOfRangeException>((writerGroupId >= (int) 0) && (writerGroupId <= UInt16.MaxValue), "writerGroupId");
		Always.Requires<ArgumentOutOfRangeException>((dataSetWriterId >= (int) 0) && (dataSetWriterId <= UInt16.MaxValue), "dataSetWriterId");
	}

	/// <summary>
	/// Public constructor with a simplified parameter set
	/// </summary>
	/// <param name="publisherId">
	/// PublisherId of the <see cref="UAPublisherConnection">UAPublisherConnection</see> which is also of a <see cref="UADataSetReaderIdentifier">UADataSetReaderIdentifier</see>
	/// of the <see cref="UASubscriber">UASubscriber</see> which will be used for subscribing.
	/// </param>
	/// <param name="writerGroupId">
	/// <see cref="UAReaderGroup.WriterGroupId">WriterGroupId</see> of the <see cref="UAReaderGroup">UAReaderGroup</see> which is also of a <see cref="UADataSetReaderIdentifier">UADataSetReaderIdentifier</see>
	/// of the <see cref="UASubscriber">UASubscriber</see> which will be used for subscribing.
	/// </param>
	/// <param name="dataSetWriterId">
	/// <see cref="UADataSetReaderIdentifier.DataSetWriterId">DataSetWriterId</see>
	/// of the <see cref="UADataSetReaderIdentifier">UADataSetReaderIdentifier</see> of the <see cref="UASubscriber">UASubscriber</see> which will be used for subscribing.
	/// </param>
	/// <param name="dataSetClassId">
	/// <see cref="UADataSetReaderDataType.DataSetClassId"/> of the <see cref="UADataSetReaderDataType"/>
	/// which defines the subscribed dataset.
	/// </param>
	[Throws(typeof(ArgumentOutOfRangeException))]
	public UADataSetHeader([NotNull] UAPublisherId publisherId, [ValueLimits(0, UInt16.MaxValue)] int writerGroupId, [ValueLimits(0, UInt16.MaxValue)] int dataSetWriterId, Guid dataSetClassId)
		: this(Always.PassThroughNonNull(publisherId, nameof(publisherId)), writerGroupId, dataSetWriterId, dataSetClassId, UAConfigurationVersion.Null)
	{
		// Same 0..65535 check as the other overloads, applied after chaining with an empty
		// configuration version.
		Always.Requires<ArgumentOutOfRangeException>((writerGroupId >= (int) 0) && (writerGroupId <= UInt16.MaxValue), "writerGroupId");
		Always.Requires<ArgumentOutOfRangeException>((dataSetWriterId >= (int) 0) && (dataSetWriterId <= UInt16.MaxValue), "dataSetWriterId");
	}

	/// <summary>
	/// Public constructor with a simplified parameter set
	/// </summary>
	/// <param name="publisherId">
	/// PublisherId of the <see cref="UAPublisherConnection">UAPublisherConnection</see> which is also of a <see cref="UADataSetReaderIdentifier">UADataSetReaderIdentifier</see>
	/// of the <see cref="UASubscriber">UASubscriber</see> which will be used for subscribing.
	/// </param>
	/// <param name="writerGroupId">
	/// <see cref="UAReaderGroup.WriterGroupId">WriterGroupId</see> of the <see cref="UAReaderGroup">UAReaderGroup</see> which is also of a <see cref="UADataSetReaderIdentifier">UADataSetReaderIdentifier</see>
	/// of the <see cref="UASubscriber">UASubscriber</see> which will be used for subscribing.
	/// </param>
	/// <param name="dataSetWriterId">
	/// <see cref="UADataSetReaderIdentifier.DataSetWriterId">DataSetWriterId</see>
	/// of the <see cref="UADataSetReaderIdentifier">UADataSetReaderIdentifier</see> of the <see cref="UASubscriber">UASubscriber</see> which will be used for subscribing.
	/// </param>
	/// <param name="configurationVersion">
	/// <see cref="UADataSetMetaDataType.ConfigurationVersion">ConfigurationVersion</see>
	/// of the <see cref="UADataSetReaderDataType.DataSetMetaData">DataSetMetaData</see>
	/// of the <see cref="UADataSetReaderDataType"/> which defines the subscribed dataset.
	/// </param>
	[Throws(typeof(ArgumentOutOfRangeException))]
	public UADataSetHeader([NotNull] UAPublisherId publisherId, [ValueLimits(0, UInt16.MaxValue)] int writerGroupId, [ValueLimits(0, UInt16.MaxValue)] int dataSetWriterId, [NotNull] UAConfigurationVersion configurationVersion)
		: this(Always.PassThroughNonNull(publisherId, nameof(publisherId)), writerGroupId, dataSetWriterId, Guid.Empty, Always.PassThroughNonNull(configurationVersion, nameof(configurationVersion)))
	{
		// Same 0..65535 check, applied after chaining with an empty class id Guid.
		Always.Requires<ArgumentOutOfRangeException>((writerGroupId >= (int) 0) && (writerGroupId <= UInt16.MaxValue), "writerGroupId");
		Always.Requires<ArgumentOutOfRangeException>((dataSetWriterId >= (int) 0) && (dataSetWriterId <= UInt16.MaxValue), "dataSetWriterId");
	}

	/// <summary>
	/// Public constructor with a simplified parameter set
	/// </summary>
	/// <param name="publisherId">
	/// PublisherId of the <see cref="UAPublisherConnection">UAPublisherConnection</see> which is also of a <see cref="UADataSetReaderIdentifier">UADataSetReaderIdentifier</see>
	/// of the <see cref="UASubscriber">UASubscriber</see> which will be used for subscribing.
	/// </param>
	/// <param name="writerGroupId">
	/// <see cref="UAReaderGroup.WriterGroupId">WriterGroupId</see> of the <see cref="UAReaderGroup">UAReaderGroup</see> which is also of a <see cref="UADataSetReaderIdentifier">UADataSetReaderIdentifier</see>
	/// of the <see cref="UASubscriber">UASubscriber</see> which will be used for subscribing.
	/// </param>
	/// <param name="dataSetWriterId">
	/// <see cref="UADataSetReaderIdentifier.DataSetWriterId">DataSetWriterId</see>
	/// of the <see cref="UADataSetReaderIdentifier">UADataSetReaderIdentifier</see> of the <see cref="UASubscriber">UASubscriber</see> which will be used for subscribing.
	/// </param>
	/// <param name="dataSetClassId">
	/// <see cref="UADataSetReaderDataType.DataSetClassId"/> of the <see cref="UADataSetReaderDataType"/>
	/// which defines the subscribed dataset.
	/// </param>
	/// <param name="configurationVersion">
	/// <see cref="UADataSetMetaDataType.ConfigurationVersion">ConfigurationVersion</see>
	/// of the <see cref="UADataSetReaderDataType.DataSetMetaData">DataSetMetaData</see>
	/// of the <see cref="UADataSetReaderDataType"/> which defines the subscribed dataset.
	/// </param>
	[Throws(typeof(ArgumentOutOfRangeException))]
	public UADataSetHeader([NotNull] UAPublisherId publisherId, [ValueLimits(0, UInt16.MaxValue)] int writerGroupId, [ValueLimits(0, UInt16.MaxValue)] int dataSetWriterId, Guid dataSetClassId, [NotNull] UAConfigurationVersion configurationVersion)
		: base(Always.PassThroughNonNull(publisherId, nameof(publisherId)), writerGroupId, dataSetWriterId, dataSetClassId, Always.PassThroughNonNull(configurationVersion, nameof(configurationVersion)))
	{
		// The base constructor gets the raw ints first. These checks then throw
		// ArgumentOutOfRangeException before the instance can be used, so the 0..65535 rule holds
		// for every overload.
		Always.Requires<ArgumentOutOfRangeException>((writerGroupId >= (int) 0) && (writerGroupId <= UInt16.MaxValue), "writerGroupId");
		Always.Requires<ArgumentOutOfRangeException>((dataSetWriterId >= (int) 0) && (dataSetWriterId <= UInt16.MaxValue), "dataSetWriterId");
	}

	/// <summary>
	/// Public copy constructor.
	/// </summary>
	public UADataSetHeader([NotNull] UAPubSubHeader pubSubHeader)
		: base(Always.PassThroughNonNull(pubSubHeader, nameof(pubSubHeader)))
	{
	}

	/// <summary>
	/// Internal constructor.
	/// </summary>
	/// <remarks>
	/// This constructor is not visible externally to make sure that it is
	/// never exposed in a COM interface; the COM interface should be consistent
	/// for all configurations.
	/// </remarks>
	internal UADataSetHeader([NotNull] DataSetNotification sdkDataSetNotification)
		: base(Check.PassThroughNonNull(sdkDataSetNotification, nameof(sdkDataSetNotification)).NotificationHeader)
	{
	}

	#endregion

	#region Public Object

	/// <summary>
	/// Returns a new <b>null</b> instance.
	/// </summary>
	/// <remarks>
	/// See <see cref="UADataSetHeader()"/> for all constructors.
	/// </remarks>
	[NotNull, DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public static UADataSetHeader Null => new UADataSetHeader();

	#endregion

	#region object override

	/// <summary>
	/// Compares two instances for equality.
	/// The operand types are specified as well-typed instances of this class.
	/// </summary>
	/// <remarks>
	/// Equality means that all properties compare equal.
	/// </remarks>
	public static bool operator ==([CanBeNull] UADataSetHeader left, [CanBeNull] UADataSetHeader right)
	{
		// The static object.Equals returns true when both operands are null and false when only
		// one is. Otherwise it calls the virtual Equals(object) below.
		return Equals(left, right);
	}

	/// <summary>
	/// Compares two instances for inequality.
	/// The operand types are specified as well-typed instances of this class.
	/// </summary>
	/// <remarks>
	/// Inequality means that not all properties compare equal.
	/// </remarks>
	public static bool operator !=([CanBeNull] UADataSetHeader left, [CanBeNull] UADataSetHeader right)
	{
		// Defined as the exact negation of ==, so null handling matches the equality operator.
		return (Equals(left, right) == false);
	}

	/// <overloads>
	/// Compares two instances for equality.
	/// </overloads>
	/// <summary>
	/// Compares two instances for equality.
	/// </summary>
	/// <remarks>
	/// Equality means that all properties compare equal.
	/// The operand types are loosely specified as type <b>Object</b>.
	/// </remarks>
	public override bool Equals(object obj)
	{
		// A null argument must be rejected here, because the typed Equals it leads to requires a
		// non-null argument.
		if (obj == null)
			return (false);
		// Same reference short-circuits to true without comparing properties.
		if (ReferenceEquals(this, obj))
			return (true);
		// This requires an exact runtime type match. A derived instance never equals a plain
		// UADataSetHeader, even with identical properties, which keeps equality symmetric in both
		// directions.
		if (obj.GetType() != GetType())
			return (false);
		// The cast cannot fail, since the exact type was checked above.
		return (Equals((UADataSetHeader) obj));
	}

	/// <summary>
	/// Returns a hash code.
	/// </summary>
	public override int GetHashCode()
	{
		// The hash comes from the base class because equality is decided by base.Equals. Keep the
		// two in step so that equal headers always hash alike.
		return base.GetHashCode();
	}

	/// <summary>
	/// Returns an independent, deep copy of this instance.
	/// </summary>
	public override object Clone()
	{
		// Clone goes through DeepClone, so callers receive an independent instance typed as
		// object.
		return DeepClone();
	}

	#endregion

	#region IComparable<UADataSetHeader> Members

	/// <summary>
	/// Compares to another instance and returns an indication of their relative values.
	/// </summary>
	/// <remarks>
	/// Contrary to usual interface implementations, this one does not throw an
	/// exception when passed a <b>null</b> reference (where allowed by the type
	/// in general), but instead uses the logic defined by <see cref="IComparable.CompareTo"/>.
	/// </remarks>
	public int CompareTo([CanBeNull] UADataSetHeader other)
	{
		// Ordering is delegated to the base comparison, including its handling of a null argument.
		return base.CompareTo(other);
	}

	#endregion

	#region _UADataSetHeader Members

	/// <summary>
	/// Hidden from the debugger because it only repeats ToString.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	string _UADataSetHeader.DisplayString
	{
		// COM clients get the same text as ToString.
		get => this.ToString();
	}

	/// <summary>
	/// COM entry point for comparison, taking an untyped argument.
	/// </summary>
	int _UADataSetHeader.CompareTo(object other)
	{
		// A null argument casts to null and reaches the typed CompareTo. An object of any other
		// type throws InvalidCastException from the cast.
		return CompareTo((UADataSetHeader) other);
	}

	#endregion

	#region Protected Object

	/// <summary>
	/// Compares to another instance and return true if all properties of the other instance
	/// compare equal.
	/// </summary>
	protected bool Equals([NotNull] UADataSetHeader other)
	{
		// Only Equals(object) calls this in this class, and it has already excluded null. A
		// derived class calling it directly must do the same.
		Always.RequiresNotNull(other, "other");

		// Equality is entirely the base class's property comparison; this class adds no state of
		// its own to compare.
		return base.Equals(other);
	}

	#endregion

	#region Private Object

	[NotNull]
	private UADataSetHeader DeepClone()
	{
		// The copy is built with the UADataSetHeader copy constructor. The result is therefore
		// always exactly UADataSetHeader, even when this is a derived instance.
		var result = new UADataSetHeader(this);
		return (result);
	}

	#endregion

	#region _UADataSetHeader Members

	// ReSharper disable once RedundantNameQualifier
	System.Type _UADataSetHeader.GetType()
	{
		// GetType is not virtual, so this returns the actual runtime type of the instance. It
		// exposes that type through the COM interface.
		return (base.GetType());
	}

	#endregion
}

}
