namespace BriviNex.EasyOpc.UA.AddressSpace.Parsing.Implementation
{
/// <summary>An enumeration of format error codes of <see cref="UAExpertUANodeIdParser.TryParse"/>.  </summary>
internal enum UAExpertUANodeIdFormatErrorCode
{
	/// <summary>
	/// None comes first so that default(UAExpertUANodeIdFormatErrorCode), which is 0, means no
	/// error. The members take implicit values 0 to 8, so reordering them changes those values.
	/// </summary>
	None,
	NotEnoughParts,
	NamespacePrefixMissing,
	InvalidNamespaceIndex,
	InvalidType,
	InvalidGuidIdentifier,
	InvalidNumericIdentifier,
	HexStringPrefixMissing,
	InvalidHexString

}  // enum UAExpertUANodeIdFormatErrorCode

}  // namespace BriviNex.EasyOpc.UA.AddressSpace.Parsing.Implementation
