namespace BriviNex.BaseLib.Navigation;

/// <summary>
/// The texts (messages) of the browse path classes.
/// </summary>
[ComVisible(false)]
internal static class Resource1
{
	/// <summary>Message for an attempt to append an invalid browse name.</summary>
	[NotNull]
	internal static string BrowsePath_AppendBrowseName_InvalidBrowseName =>
		"Attempt to append an invalid browse name (a null reference or an empty string) to a browse path.";

	/// <summary>Message for an attempt to escape an invalid browse name.</summary>
	[NotNull]
	internal static string BrowsePath_EscapeBrowseName_InvalidBrowseName =>
		"Attempt to escape an invalid browse name (a null reference or an empty string).";

	/// <summary>Message for an attempt to convert an object that is not a browse path.</summary>
	[NotNull]
	internal static string BrowsePathConverter_ConvertTo_NotABrowsePath =>
		"The value to be converted is not a browse path.";
}
