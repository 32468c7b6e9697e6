namespace BriviNex.BaseLib.Formatting;

/// <summary>
/// Describes an error of a format's format.
/// </summary>
[ComVisible(false)]
public enum FormatFormatErrorCode
{
	/// <summary>
	/// No error.
	/// </summary>
	None = 0,

	/// <summary>
	/// Empty format.
	/// </summary>
	EmptyFormat,

	/// <summary>
	/// Section separator was expected but not found.
	/// </summary>
	SectionSeparatorExpected,

	/// <summary>
	/// An incomplete character escape sequence.
	/// </summary>
	IncompleteCharacterEscape,

	/// <summary>
	/// An incomplete literal string.
	/// </summary>
	IncompleteLiteralString,

	/// <summary>
	/// A parameter is not closed.
	/// </summary>
	ParameterNotClosed,

	/// <summary>
	/// Literals not allowed.
	/// </summary>
	LiteralsNotAllowed,

	/// <summary>
	/// Mandatory cardinal missing.
	/// </summary>
	MandatoryCardinalMissing,

	/// <summary>
	/// Conversion can occur only once inside the format.
	/// </summary>
	SingleOccurrenceOnly
}
