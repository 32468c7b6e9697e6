namespace BriviNex.EasyOpc.UA.Sdk.PubSub.Uadp;

/// <summary>
/// Specifies the interface for the callbacks that occur while the UADP UadpNetworkmessage is reassembled from chunks.
/// </summary>
internal interface IUadpNetworkMessageProcessorCallbacks
{
	/// <summary>
	/// Maximum difference between the sequence number of the first chunk and the current chunk, which is considered acceptable.
	/// </summary>
	int MaximumChunkReassemblySequenceNumberDifference
	{
		// A chunk whose sequence number is further than this from the first chunk's is not
		// accepted for reassembly; for example, with 10 a first chunk at 5 accepts chunks up to
		// 15.
		get;
	}
}
