namespace BriviNex.BaseLib.Runtime.InteropServices;

/// <summary>
/// COM result codes (HRESULTs) that the error enhancement of the COM clients recognizes.
/// </summary>
/// <remarks>
/// The values are the signed 32-bit HRESULTs, so that <see cref="Exception.HResult"/> can be cast to this type.
/// </remarks>
[ComVisible(false)]
[SuppressMessage("ReSharper", "InconsistentNaming")]
public enum HRESULT
{
	/// <summary>No such interface supported.</summary>
	E_NOINTERFACE = unchecked((int)0x80004002),

	/// <summary>Class is not licensed for use.</summary>
	CLASS_E_NOTLICENSED = unchecked((int)0x80040112),

	/// <summary>The connection point cannot connect.</summary>
	CONNECT_E_CANNOTCONNECT = unchecked((int)0x80040202),

	/// <summary>Class not registered.</summary>
	REGDB_E_CLASSNOTREG = unchecked((int)0x80040154),

	/// <summary>Interface not registered.</summary>
	REGDB_E_IIDNOTREG = unchecked((int)0x80040155),

	/// <summary>Invalid class string (the ProgID is not registered).</summary>
	CO_E_CLASSSTRING = unchecked((int)0x800401F3),

	/// <summary>The RPC server is unavailable.</summary>
	RPC_S_SERVER_UNAVAILABLE = unchecked((int)0x800706BA),

	/// <summary>A security package specific error occurred.</summary>
	RPC_S_SEC_PKG_ERROR = unchecked((int)0x80070721),
}
