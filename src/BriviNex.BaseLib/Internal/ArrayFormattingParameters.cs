namespace BriviNex.BaseLib.Internal;

/// <summary>
/// Parameters that control how arrays and lists are formatted into strings.
/// </summary>
[ComVisible(false)]
public class ArrayFormattingParameters
{
	/// <summary>
	/// Initializes a new instance with no limits, separated by a comma and a space, with the dimensions included.
	/// </summary>
	public ArrayFormattingParameters()
	{
	}

	/// <summary>
	/// Initializes a new instance with the given limits.
	/// </summary>
	/// <param name="maximumTotalElements">The maximum number of elements formatted in total.</param>
	/// <param name="maximumSegmentElements">The maximum number of elements formatted in one dimension (segment).</param>
	/// <param name="maximumDimensions">The maximum number of nesting levels (dimensions) formatted.</param>
	public ArrayFormattingParameters(int maximumTotalElements, int maximumSegmentElements, int maximumDimensions)
	{
		MaximumTotalElements = maximumTotalElements;
		MaximumSegmentElements = maximumSegmentElements;
		MaximumDimensions = maximumDimensions;
	}

	/// <summary>
	/// Initializes a new instance that is a copy of the given parameters.
	/// </summary>
	/// <param name="arrayFormattingParameters">The parameters to copy.</param>
	public ArrayFormattingParameters([NotNull] ArrayFormattingParameters arrayFormattingParameters)
	{
		if (arrayFormattingParameters is null)
			throw new ArgumentNullException(nameof(arrayFormattingParameters));
		ElementFormat = arrayFormattingParameters.ElementFormat;
		ElementSeparator = arrayFormattingParameters.ElementSeparator;
		IncludeDimensions = arrayFormattingParameters.IncludeDimensions;
		MaximumDimensions = arrayFormattingParameters.MaximumDimensions;
		MaximumSegmentElements = arrayFormattingParameters.MaximumSegmentElements;
		MaximumTotalElements = arrayFormattingParameters.MaximumTotalElements;
		ShowEmptySequence = arrayFormattingParameters.ShowEmptySequence;
	}

	/// <summary>
	/// Dense formatting: elements separated by a comma only, without the dimensions.
	/// </summary>
	[NotNull]
	public static ArrayFormattingParameters Dense => new() { ElementSeparator = ",", IncludeDimensions = false };

	/// <summary>
	/// Dense formatting limited to 3 elements.
	/// </summary>
	[NotNull]
	public static ArrayFormattingParameters DenseAndLimitedTo3 => new(3, 3, int.MaxValue) { ElementSeparator = ",", IncludeDimensions = false };

	/// <summary>
	/// Formatting that shows the first element only (followed by an ellipsis if there are more).
	/// </summary>
	[NotNull]
	public static ArrayFormattingParameters FirstElement => new(1, 1, int.MaxValue) { IncludeDimensions = false };

	/// <summary>
	/// Formatting limited to 5 elements.
	/// </summary>
	[NotNull]
	public static ArrayFormattingParameters LimitedTo5 => new(5, 5, int.MaxValue);

	/// <summary>
	/// Formatting of bytes as two hexadecimal digits, dense and limited to 5 elements.
	/// </summary>
	[NotNull]
	public static ArrayFormattingParameters OfByteHexLimitedTo5 => new(5, 5, int.MaxValue) { ElementFormat = "X2", ElementSeparator = ",", IncludeDimensions = false };

	/// <summary>
	/// Formatting of bytes as two hexadecimal digits, dense and limited to 100 elements.
	/// </summary>
	[NotNull]
	public static ArrayFormattingParameters OfByteHexLimitedTo100 => new(100, 100, int.MaxValue) { ElementFormat = "X2", ElementSeparator = ",", IncludeDimensions = false };

	/// <summary>
	/// The format string for the elements, or <b>null</b> for the default format.
	/// </summary>
	[CanBeNull]
	public string ElementFormat { get; set; }

	/// <summary>
	/// The string placed between elements.
	/// </summary>
	[NotNull]
	public string ElementSeparator { get; set; } = ", ";

	/// <summary>
	/// Determines whether the dimensions (lengths) are included before the elements.
	/// </summary>
	public bool IncludeDimensions { get; set; } = true;

	/// <summary>
	/// The maximum number of nesting levels (dimensions) formatted; deeper levels collapse to an ellipsis.
	/// </summary>
	public int MaximumDimensions { get; set; } = int.MaxValue;

	/// <summary>
	/// The maximum number of elements formatted in one dimension (segment).
	/// </summary>
	public int MaximumSegmentElements { get; set; } = int.MaxValue;

	/// <summary>
	/// The maximum number of elements formatted in total.
	/// </summary>
	public int MaximumTotalElements { get; set; } = int.MaxValue;

	/// <summary>
	/// Determines whether an empty sequence is shown (as an empty pair of braces) rather than as nothing.
	/// </summary>
	public bool ShowEmptySequence { get; set; } = true;
}
