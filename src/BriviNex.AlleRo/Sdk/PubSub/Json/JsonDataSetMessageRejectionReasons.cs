using System.Runtime.InteropServices;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub.Json;

/// <summary>
/// Describes the reasons why a DataSet message can be rejected for processing,
/// using information from the JSON structure of the DataSet message.
/// </summary>
[ComVisible(false)]
[Flags]
public enum JsonDataSetMessageRejectionReasons
{
	/// <summary>
	/// No rejection has occurred.
	/// </summary>
	None = 0x00,

	/// <summary>
	/// Rejected because of the DataSet index mismatch.
	/// </summary>
	DataSetIndex = 0x01,

	/// <summary>
	/// Rejected because of the DataSetWriterId mismatch.
	/// </summary>
	DataSetWriterId = 0x02,

	/// <summary>
	/// Rejected because of the DataSet message type mismatch.
	/// </summary>
	DataSetMessageType = 0x04,

	/// <summary>
	/// Rejected because of the MetaData version mismatch.
	/// </summary>
	MetaDataVersion = 0x08,

	/// <summary>
	/// Rejected because of the Status value mismatch.
	/// </summary>
	Status = 0x10,

	/// <summary>
	/// Rejected because of the DataSet writer name mismatch.
	/// </summary>
	DataSetWriterName = 0x20,

	/// <summary>
	/// Rejected because of the WriterGroup name mismatch.
	/// </summary>
	WriterGroupName = 0x40,
}
