using JetBrains.Annotations;

namespace BriviNex.BaseLib.Licensing;

/// <summary>
/// Texts used by the licensing classes.
/// </summary>
internal static class Resource1
{
	/// <summary>
	/// Message for a license data field definition created without a name.
	/// </summary>
	[NotNull]
	public static string DataFieldDefinition_DataFieldDefinition_Name_must_be_neither_null_nor_empty_ =>
		"Name must be neither null nor empty.";

	/// <summary>
	/// Message for a license data field size (as stored with the historical bug) of zero.
	/// </summary>
	[NotNull]
	public static string DataFieldDefinition_SetSizeWithBug_sizeWithBug_must_be_non_zero_ =>
		"sizeWithBug must be non-zero.";
}
