using System.Runtime.InteropServices;

namespace BriviNex.BaseLib.Office.Excel
{
	/// <summary>
	/// Specifies what serialization format is used.
	/// </summary>
	[ComVisible(false)]
	public enum SerializationFormat
	{
		/// <summary>
		/// No serialization format was specified.
		/// </summary>
		None,

		/// <summary>
		/// "Human readable" format - *friendly*.
		/// </summary>
		Friendly,

		/// <summary>
		/// XML serialization format.
		/// </summary>
		Xml
	}
}
