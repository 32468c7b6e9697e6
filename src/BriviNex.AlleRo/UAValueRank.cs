namespace BriviNex.EasyOpc.UA;

/// <summary>
/// The values of the ValueRank attribute of OPC UA variables that have a meaning of their own (the positive values
/// above <see cref="OneDimension"/> give the number of dimensions).
/// </summary>
internal static class UAValueRank
{
	/// <summary>The value is a scalar or a one dimensional array.</summary>
	public const int ScalarOrOneDimension = -3;

	/// <summary>The value can be a scalar or an array with any number of dimensions.</summary>
	public const int Any = -2;

	/// <summary>The value is a scalar.</summary>
	public const int Scalar = -1;

	/// <summary>The value is an array with one or more dimensions.</summary>
	public const int OneOrMoreDimensions = 0;

	/// <summary>The value is an array with one dimension.</summary>
	public const int OneDimension = 1;
}
