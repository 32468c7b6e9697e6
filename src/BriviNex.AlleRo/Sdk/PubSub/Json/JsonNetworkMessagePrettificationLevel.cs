using System.ComponentModel;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel.Internal;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub.Json;

/// <summary>
/// Denotes the level of JSON prettification.
/// </summary>
[ComVisible(false)]
[DisplayName2("JSON Network Message Prettification Level")]
[Designable(true)]
public enum JsonNetworkMessagePrettificationLevel
{
	/// <summary>
	/// The JSON network message is not prettified.
	/// </summary>
	[Description("The JSON network message is not prettified.")]
	[DisplayName2("None")]
	None = 0x00,

	/// <summary>
	/// The message is prettified to the network message level.
	/// </summary>
	[Description("The message is prettified to the network message level.")]
	[DisplayName2("Network Message")]
	NetworkMessage = 0x01,

	/// <summary>
	/// The message is prettified to the network message data level.
	/// </summary>
	[Description("The message is prettified to the network message data level.")]
	[DisplayName2("Network Message Data")]
	NetworkMessageData = 0x02,

	/// <summary>
	/// The message is prettified to the dataset message level.
	/// </summary>
	[Description("The message is prettified to the dataset message level.")]
	[DisplayName2("DataSet Message")]
	DataSetMessage = 0x03,

	/// <summary>
	/// The message is prettified to the dataset message data level.
	/// </summary>
	[Description("The message is prettified to the dataset message data level.")]
	[DisplayName2("DataSet Message Data")]
	DataSetMessageData = 0x04,
}
