using System.Runtime.InteropServices;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub.Json;

/// <summary>
/// Denotes the JSON content data type for the DataSetFields collection.
/// </summary>
[ComVisible(false)]
public enum JsonDataSetFieldContentType
{
	/// <summary>
	/// Variant.
	/// </summary>
	Variant = 0x00,
	/// <summary>
	/// DataValue.
	/// </summary>
	DataValue = 0x01,
	/// <summary>
	/// RawData.
	/// </summary>
	RawData = 0x02,

	/// <summary>
	/// Variant, flat top-level format.
	/// </summary>
	/// <remarks>OPC UA PubSub. Part 14: Specification version 1.05.04.</remarks>
	VariantFlatTopLevel = 0x03,
	/// <summary>
	/// DataValue, flat top-level format.
	/// </summary>
	/// <remarks>OPC UA PubSub. Part 14: Specification version 1.05.04.</remarks>
	DataValueFlatTopLevel = 0x04,
	/// <summary>
	/// Variant, flat top-level format, with enabled Part 14 fixes, enabled new representation for raw data metadata.
	/// </summary>
	/// <remarks>
	/// OPC UA PubSub. Part 14: Specification errata/issues 1.05.04.
	/// </remarks>
	VariantFlatTopLevelRawMode = 0x5,
	/// <summary>
	/// Variant with enabled Part 14 fixes, enabled new representation for raw data metadata.
	/// </summary>
	/// <remarks>
	/// OPC UA PubSub. Part 14: Specification errata/issues v1.05.05.
	/// </remarks>
	VariantRawMode = 0x6,
	/// <summary>
	/// DataValue, flat top-level format, with enabled Part 14 fixes, enabled new representation for raw data metadata.
	/// </summary>
	/// <remarks>
	/// OPC UA PubSub. Part 14: Specification errata/issues v1.05.05.
	/// </remarks>
	DataValueFlatTopLevelRawMode = 0x7,
	/// <summary>
	/// DataValue with enabled Part 14 fixes, enabled new representation for raw data metadata.
	/// </summary>
	/// <remarks>
	/// OPC UA PubSub. Part 14: Specification errata/issues v1.05.05.
	/// </remarks>
	DataValueRawMode = 0x8,
}
