using System.Runtime.InteropServices;

namespace BriviNex.BaseLib.Licensing;

/// <summary>
/// The types of license data fields (the values of <see cref="LicenseDataFieldDefinition.Type"/>). The codes are
/// those of the registry value types.
/// </summary>
[ComVisible(false)]
public static class LicenseDataFieldDefinitionTypes
{
	/// <summary>
	/// A zero-terminated string of 2-byte characters (REG_SZ).
	/// </summary>
	public const uint String = 0x00000001;

	/// <summary>
	/// A 32-bit number (REG_DWORD).
	/// </summary>
	public const uint DWord = 0x00000004;

	/// <summary>
	/// A sequence of zero-terminated strings, terminated by an empty string (REG_MULTI_SZ).
	/// </summary>
	public const uint MultiString = 0x00000007;

	/// <summary>
	/// A 64-bit number (REG_QWORD).
	/// </summary>
	public const uint QWord = 0x0000000B;
}
