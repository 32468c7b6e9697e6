namespace BriviNex.BaseLib.ComInterop;

/// <summary>
/// Rules of OLE Automation about VARTYPE codes.
/// </summary>
internal static class OleAutomation
{
	/// <summary>
	/// Determines whether the specified VARTYPE code can be the element type of a SAFEARRAY.
	/// </summary>
	/// <param name="numericalValue">The VARTYPE code.</param>
	/// <returns><b>true</b> if the code, with no flag bits, is one of the types a SAFEARRAY can hold; otherwise, <b>false</b>.</returns>
	public static bool IsValidInSafeArray(int numericalValue)
	{
		switch ((VarTypes)numericalValue)
		{
			case VarTypes.I1:
			case VarTypes.UI1:
			case VarTypes.I2:
			case VarTypes.UI2:
			case VarTypes.I4:
			case VarTypes.UI4:
			case VarTypes.Int:
			case VarTypes.UInt:
			case VarTypes.I8:
			case VarTypes.UI8:
			case VarTypes.R4:
			case VarTypes.R8:
			case VarTypes.Cy:
			case VarTypes.Date:
			case VarTypes.BStr:
			case VarTypes.Dispatch:
			case VarTypes.Error:
			case VarTypes.Bool:
			case VarTypes.Variant:
			case VarTypes.Unknown:
			case VarTypes.Decimal:
			case VarTypes.Record:
				return true;
			default:
				return false;
		}
	}
}
