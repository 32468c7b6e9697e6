namespace BriviNex.BaseLib.Formatting;

/// <summary>
/// Describes type of an element of a string format.
/// </summary>
[ComVisible(false)]
public enum FormatElementType
{
	/// <summary>
	/// A literal.
	/// </summary>
	Literal,

	/// <summary>
	/// A custom format.
	/// </summary>
	CustomFormat
}
