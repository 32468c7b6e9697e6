using JetBrains.Annotations;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub.Uadp;

/// <summary>
/// Specifies the interface for the callbacks that occur while the UADP UadpDataSetPayload is processed.
/// </summary>
internal interface IUadpDataSetPayloadProcessorCallbacks
{
	/// <summary>
	/// Offset to location of this fields in the Publisher data set.
	/// </summary>
	ushort DataSetOffset
	{
		// Same ushort range as DataSetOffset on the generator side, 0 to 65535.
		get;
	}

	/// <summary>
	/// A unique identifier of the producer of a DataSet within a PubSub Connection.
	/// </summary>
	ushort DataSetWriterId
	{
		// Shares its ushort range with the writer id on the generator side, so values from 0 to
		// 65535 are possible.
		get;
	}

	/// <summary>
	/// Number of the latest to arrive DataSet Messages to process, before we start processing the oldest onethat arrived, regardless of whether it is in order or not.
	/// </summary>
	int ReorderingAreaSize
	{
		// Once this many newer messages are queued, the oldest is processed whether or not it
		// arrived in order; for example, with 4 the fifth arrival releases the oldest waiting
		// message.
		get;
	}

	/// <summary>
	/// Number of sequence numbers, when reached or exceeded, will lead to a reset of the sequence.
	/// </summary>
	int SequenceRestartThreshold
	{
		// Once the gap between sequence numbers reaches or exceeds this value, the sequence is
		// reset rather than the message being treated as out of order; for example, with 100 a
		// jump from 10 to 110 restarts the sequence.
		get;
	}

	/// <summary>
	/// Called when there is a DataSetMessage with an unknown type.
	/// </summary>
	/// <param name="tick">Tick count at which the reception started.</param>
	/// <param name="dateTimeOffset">Date and time at which the reception started.</param>
	/// <param name="dataSetPayloadProcessor">Underlying data set payload processor object.</param>
	/// <param name="dataSetMessageType">DataSet message type.</param>
	/// <param name="publisherId">Publisher identifier.</param>
	/// <param name="writerGroupId">WriterGroup identifier.</param>
	/// <param name="dataSetWriterId">DataSet writer identifier.</param>
	void OnUnknownDataSetMessageType(long tick, DateTimeOffset dateTimeOffset, [NotNull] UadpDataSetPayloadProcessor dataSetPayloadProcessor, byte dataSetMessageType, [CanBeNull] object publisherId, ushort writerGroupId, ushort dataSetWriterId);

	/// <summary>
	/// Called by the parser when a network message (or some of its contents) was not parsed.
	/// </summary>
	/// <param name="uadpNetworkMessage">Underlying UadpNetworkMessage object that could not be parsed.</param>
	void OnUnparsedMessage([NotNull] UadpNetworkMessage uadpNetworkMessage);
}
