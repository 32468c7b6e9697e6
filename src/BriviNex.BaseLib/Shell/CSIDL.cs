namespace BriviNex.BaseLib.Shell;

/// <summary>
/// Identifiers of the special folders of the shell (CSIDL values).
/// </summary>
[ComVisible(false)]
public enum CSIDL
{
	/// <summary>
	/// The desktop (the root of the shell namespace).
	/// </summary>
	CSIDL_DESKTOP = 0x0000,

	/// <summary>
	/// The network neighborhood: the computers that can be reached.
	/// </summary>
	CSIDL_NETWORK = 0x0012,
}
