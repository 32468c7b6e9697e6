namespace BriviNex.EasyOpc.UA.Sdk.PubSub.Uadp;

/// <summary>
/// The field encoding of a UADP DataSetMessage (bits 1 and 2 of DataSetFlags1, shifted down).
/// </summary>
internal enum FieldEncodingFlags : byte
{
	/// <summary>The fields are encoded as Variants.</summary>
	Variant = 0,

	/// <summary>The fields are encoded as raw data.</summary>
	RawData = 1,

	/// <summary>The fields are encoded as DataValues.</summary>
	DataValue = 2,
}
