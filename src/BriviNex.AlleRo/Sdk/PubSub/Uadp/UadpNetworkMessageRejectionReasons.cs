namespace BriviNex.EasyOpc.UA.Sdk.PubSub.Uadp;

/// <summary>
/// Describes the reasons why a UADP network message can be rejected for processing,
/// using information from the UADP header of the network message.
/// </summary>
[Flags]
internal enum UadpNetworkMessageRejectionReasons
{
	/// <summary>
	/// No rejection has occurred.
	/// </summary>
	None = 0x00,

	/// <summary>
	/// Rejected because of the Origin.
	/// </summary>
	Origin = 0x01,

	/// <summary>
	/// Rejected because of the UADP version number mismatch.
	/// </summary>
	Version = 0x02,

	/// <summary>
	/// Rejected because of chunk reassembly has failed.
	/// </summary>
	Chunked = 0x04,

	/// <summary>
	/// Rejected because of the NetworkMessageType mismatch.
	/// </summary>
	NetworkMessageType = 0x08,

	/// <summary>
	/// Rejected because of the Publisher ID mismatch.
	/// </summary>
	PublisherId = 0x10,

	/// <summary>
	/// Rejected because of the DataSetClassId mismatch.
	/// </summary>
	DataSetClassId = 0x20,

	/// <summary>
	/// Rejected because of the WriterGroup is not requested.
	/// </summary>
	Group = 0x40,

	/// <summary>
	/// Rejected because of the DataSetWriterId list is not accepted.
	/// </summary>
	DataSetWriterIds = 0x80,

	/// <summary>
	/// Rejected because of promoted fields.
	/// </summary>
	PromotedFields = 0x0100,
	
	/// <summary>
	/// Not accepted based on the security header properties.
	/// </summary>
	Security = 0x0200,
}
