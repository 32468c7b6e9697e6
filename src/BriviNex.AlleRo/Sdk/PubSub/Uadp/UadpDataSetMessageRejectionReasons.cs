namespace BriviNex.EasyOpc.UA.Sdk.PubSub.Uadp;

/// <summary>
/// Describes the reasons why a UADP DataSet message can be rejected for processing,
/// using information from the UADP header of the DataSet message.
/// </summary>
[Flags]
internal enum UadpDataSetMessageRejectionReasons
{
	/// <summary>
	/// No rejection has occurred.
	/// </summary>
	None = 0x00,

	/// <summary>
	/// Rejected because of DataSetWriterId mismatch.
	/// </summary>
	DataSetWriterId = 0x01,

	/// <summary>
	/// Rejected because of IsValid flag.
	/// </summary>
	IsValid = 0x02,

	/// <summary>
	/// Rejected because of DataSetMessageType.
	/// </summary>
	DataSetMessageType = 0x04,

	/// <summary>
	/// Rejected because of SequenceNumber.
	/// </summary>
	SequenceNumber = 0x08,

	/// <summary>
	/// Rejected because of ordering.
	/// </summary>
	Ordering = 0x10,

	/// <summary>
	/// Rejected because of Status.
	/// </summary>
	Status = 0x20,

	/// <summary>
	/// Rejected because of configuration version.
	/// </summary>
	ConfigurationVersion = 0x40,
}
