using System.ComponentModel;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.ComponentModel.Internal;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub.Json;

/// <summary>
/// Denotes the type of a DataSetMessage.
/// </summary>
/// <remarks>
/// <para>The type identifiers must match exactly to the names defined in Part 14.</para>
/// <para>Comparison with these values should always be case insensitive.</para>
/// </remarks>
[ComVisible(false)]
public enum JsonDataSetMessageType
{
	/// <summary>
	/// Key frame message type. A key frame DataSetMessage includes values for all fields of the DataSet.
	/// </summary>
	[Description("Key frame message type. A key frame DataSetMessage includes values for all fields of the DataSet.")]
	[DisplayName2("Key Frame")]
	KeyFrame = 0x00,

	/// <summary>
	/// Delta frame message type. A delta frame DataSetMessage only contains the subset that changed since the previous DataSetMessage.
	/// </summary>
	[Description("Delta frame message type. A delta frame DataSetMessage only contains the subset that changed since the previous DataSetMessage.")]
	[DisplayName2("Delta Frame")]
	DeltaFrame = 0x01,

	/// <summary>
	/// Event message type. A DataSet is collected from a list of Event fields.
	/// </summary>
	[Description("Event message type. A DataSet is collected from a list of Event fields.")]
	[DisplayName2("Event")]
	Event = 0x02,

	/// <summary>
	/// Keep-alive message type. When no DataSetMessages are sent for a configured time period, a keep alive DataSetMessage is sent to signal the Subscribers that the Publisher is still alive.
	/// Keep-alive messages are DataSetMessages without any Payload field.
	/// </summary>
	[Description("Keep-alive message type. When no DataSetMessages are sent for a configured time period, a keep alive DataSetMessage is sent to signal the Subscribers that the Publisher is still alive. Keep-alive messages are DataSetMessages without any Payload field.")]
	[DisplayName2("Keep-alive")]
	KeepAlive = 0x03,
}
