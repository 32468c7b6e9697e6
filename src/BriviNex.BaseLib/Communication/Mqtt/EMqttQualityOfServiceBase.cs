namespace BriviNex.BaseLib.Communication.Mqtt;

/// <summary>
/// The MQTT quality of service levels.
/// </summary>
[ComVisible(false)]
[CLSCompliant(true)]
public enum EMqttQualityOfServiceBase : byte
{
	/// <summary>
	/// At most once delivery (QoS 0).
	/// </summary>
	[Description("At most once delivery.")]
	AtMostOnce = 0,

	/// <summary>
	/// At least once delivery (QoS 1).
	/// </summary>
	[Description("At least once delivery.")]
	AtLeastOnce = 1,

	/// <summary>
	/// Exactly once delivery (QoS 2).
	/// </summary>
	[Description("Exactly once delivery.")]
	ExactlyOnce = 2,
}
