using Opc.Ua;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub.Uadp;

/// <summary>
/// Specifies the interface for the callbacks that occur while the UADP message is generated.
/// </summary>
internal interface IUadpDataSetMessageGeneratorCallbacks
{
	/// <summary>
	/// Whether the parser should allow the chunks to exceed MessageSize and WantedMessageSize from the ChunkMessage header,
	/// as it appears to be required by Section 7.2.4.5.5 in Part 14, 1.05. Also, it is not quite clear whether the reassembled NetworkMessage should respect it.
	/// </summary>
	bool AllowSizes
	{
		// When true, chunks may exceed the MessageSize and WantedMessageSize taken from the
		// ChunkMessage header, which relaxes the size check.
		get;
	}

	/// <summary>
	/// Ordering for DataSet messages provided by publisher.
	/// </summary>
	DataSetOrderingType DataSetOrdering
	{
		// The ordering chosen here decides the order in which DataSetMessages are placed in the
		// NetworkMessage.
		get;
	}

	/// <summary>
	/// KeepAlive interval in milliseconds.
	/// </summary>
	double KeepAlivePeriod
	{
		// Expressed in milliseconds as a double, so fractional periods are possible.
		get;
	}

	/// <summary>
	/// Maximum size of network message.
	/// </summary>
	uint MaxNetworkMessageSize
	{
		// Upper bound in bytes, held in a uint.
		get;
	}
}
