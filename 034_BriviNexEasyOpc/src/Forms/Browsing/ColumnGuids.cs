using System;

namespace BriviNex.EasyOpc.Forms.Browsing
{

/// <summary>
/// Identifiers of browse columns.
/// </summary>

internal static class ColumnGuids
{
	/// <summary>
	/// A fixed identifier that must stay stable wherever this column is matched by Guid.
	/// </summary>
	public static readonly Guid DataType = new Guid("{6C0BAD97-15F7-4FB6-8189-1BDF0E1C6995}");

}  // ColumnGuids

}
