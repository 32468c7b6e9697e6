using Opc.Ua;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub.Uadp;

/// <summary>
/// Specifies the interface for the callbacks that occur while the UADP message is generated.
/// </summary>
internal interface IUadpDataSetMessageDataGeneratorCallbacks
{
	/// <summary>
	/// Size configured for DataSet Message, in bytes.
	/// </summary>
	ushort ConfiguredSize
	{
		// Size in bytes held in a ushort, so the configured DataSetMessage size can be at most
		// 65535 bytes.
		get;
	}

	/// <summary>
	/// Queried by the generator when it determines the content of the DataSetMessage.
	/// </summary>
	UadpDataSetMessageContentMask DataSetMessageContentMask
	{
		// The mask selects which optional DataSetMessage header fields are written, so the same
		// value must also be known on the parsing side.
		get;
	}

	/// <summary>
	/// Offset to location of this fields in the Publisher data set.
	/// </summary>
	ushort DataSetOffset
	{
		// A ushort offset into the Publisher data set, ranging from 0 to 65535.
		get;
	}

	/// <summary>
	/// A unique identifier of the producer of a DataSet within a PubSub Connection.
	/// </summary>
	ushort DataSetWriterId
	{
		// Only unique within one PubSub connection, so it identifies a writer only together with
		// the publisher and the connection.
		get;
	}

	/// <summary>
	/// Sequence number of the NetworkMessage containing the first message of this DataSet.
	/// </summary>
	ushort NetworkMessageNumber
	{
		// A ushort, so the sequence number wraps after 65535.
		get;
	}
}
