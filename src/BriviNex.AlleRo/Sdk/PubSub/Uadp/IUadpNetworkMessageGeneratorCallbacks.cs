using Opc.Ua;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub.Uadp;

/// <summary>
/// Specifies the interface for the callbacks that occur while the UADP message is generated.
/// </summary>
internal interface IUadpNetworkMessageGeneratorCallbacks
{
	/// <summary>
	/// Group version.
	/// </summary>
	uint GroupVersion
	{
		// A uint version of the WriterGroup; the parser checks this value in AcceptGroup.
		get;
	}

	/// <summary>
	/// Maximum size of network message.
	/// </summary>
	uint MaxNetworkMessageSize
	{
		// Byte limit on the size of a network message.
		get;
	}
	/// <summary>
	/// Minimum size of network message.
	/// </summary>
	uint MinNetworkMessageSize
	{
		// Byte lower bound; it should not exceed MaxNetworkMessageSize.
		get;
	}

	/// <summary>
	/// Queried by the generator when it determines the NetworkMessageContent properties to be used for generating the contents
	/// of the network message.
	/// </summary>
	UadpNetworkMessageContentMask NetworkMessageContentMask
	{
		// The mask selects which network message header fields are written, and the parser reads
		// them with the same mask.
		get;
	}

	/// <summary>
	/// Network message type.
	/// </summary>
	byte NetworkMessageType
	{
		// A byte, compared against the UadpNetworkMessageTypes values 0, 1 and 2.
		get;
	}

	/// <summary>
	/// Identifier of a WriterGroup.
	/// </summary>
	ushort WriterGroupId
	{
		// A ushort, so WriterGroup ids range from 0 to 65535.
		get;
	}
}
