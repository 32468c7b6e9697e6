using ComponentModel = System.ComponentModel;
using BriviNex.BaseLib.ComponentModel.DataAnnotations;

namespace BriviNex.EasyOpc.UA.NodeSpace;

/// <summary>
/// Defines an interface used as a sink of attribute data in situations when an outgoing OPC UA subscription needs to be created in the server
/// in order to satisfy a discovered OPC UA client subscription.
/// Each instance is passed along with the <see cref="IUAGenericServerEvents.DataSubscriptionChanged"/> event.
/// The data obtained for the subscribed data variable are delivered by calling the
/// <see cref="BaseLib.ISink{TItem}.OnNext"/> method, as long as the subscription is kept alive.
/// </summary>
/// <remarks>
/// <para>
/// To inform a subscriber about an error condition on the publisher side, call the <see cref="BaseLib.ISink{TItem}.OnError"/> method.
/// </para>
/// <para>
/// To inform a subscriber that no more data will be made available on the publisher side, call the <see cref="BaseLib.ISink{TItem}.OnCompleted"/> method.
/// </para>
/// </remarks>
/// <seealso cref="BaseLib.ISink{TItem}"/>
/// <seealso cref="IUAGenericServerEvents.DataSubscriptionChanged"/>
[BaseLib.Annotations.ExceptionContractAnnotation(true)]
public interface IUADataSubscription : ICloneable, BaseLib.ISink<UAAttributeData>
{
	/// <summary>
	/// The rate at which the monitored item should be accessed and evaluated (in milliseconds).
	/// </summary>
	[ComponentModel.Description("The rate at which the monitored item should be accessed and evaluated (in milliseconds).")]
	[ComponentModel.DisplayName("Sampling Interval")]
	[BaseLib.Testing.PropertyBehavior(true)]
	[UnitOfMeasure("ms")]
	int SamplingInterval
	{
		// The getter never throws. The value is in milliseconds, and it changes only through
		// SetSamplingInterval, because the property itself has no setter.
		[BaseLib.Annotations.ThrowsNothing]
		get;
	}

	/// <summary>
	/// An arbitrary object associated with the data subscription.
	/// </summary>
	[JetBrains.Annotations.CanBeNull]
	[ComponentModel.DefaultValue(null)]
	[ComponentModel.Description("An arbitrary object associated with the data subscription.")]
	[ComponentModel.DisplayName("State")]
	[BaseLib.Testing.PropertyBehavior(true)]
	[BaseLib.Annotations.ThrowsNothing]
	object State
	{
		// This slot is free for the handler to use and defaults to null. The subscription only
		// holds what is stored here and does not interpret it.
		get;
		// The setter never throws, so any object, or null, may be stored.
		set;
	}

	/// <summary>
	/// Sets the sampling interval for the monitored item (in milliseconds).
	/// </summary>
	/// <param name="samplingInterval">The sampling interval to set.</param>
	/// <exception cref="ArgumentOutOfRangeException">
	/// The <paramref name="samplingInterval"/> has an invalid value.
	/// </exception>
	[BaseLib.Annotations.Throws(typeof(ArgumentOutOfRangeException))]
	void SetSamplingInterval([UnitOfMeasure("ms")][BaseLib.Annotations.ValueLimits(1, int.MaxValue)] int samplingInterval);

}
