using System.Runtime.InteropServices;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub.Json;

/// <summary>
/// Describes the reasons why a JSON message can be rejected for processing,
/// using information from the JSON structure of the message.
/// </summary>
[ComVisible(false)]
[Flags]
public enum JsonMessageRejectionReasons
{
	/// <summary>
	/// No rejection has occurred.
	/// </summary>
	None = 0x00,

	/// <summary>
	/// Rejected because of Origin. Mostly for Discovery messages, which are sent to us from somewhere, but may not be for us.
	/// </summary>
	/// <remarks>We currently do not have such a concept as "recipient" for JSON messages.</remarks>
	Origin = 0x01,

	/// <summary>
	/// Rejected because of the message type mismatch.
	/// </summary>
	MessageType = 0x02,

	/// <summary>
	/// Rejected because of the PublisherId mismatch.
	/// </summary>
	PublisherId = 0x04,

	/// <summary>
	/// Rejected because of the DataSetClassId mismatch.
	/// </summary>
	DataSetClassId = 0x08,
}
