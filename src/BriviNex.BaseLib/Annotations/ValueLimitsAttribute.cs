namespace BriviNex.BaseLib.Annotations;

/// <summary>
/// Specifies the inclusive limits of the values that the marked parameter, property or field can take.
/// </summary>
[AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
[ComVisible(false)]
public sealed class ValueLimitsAttribute : Attribute
{
	/// <summary>
	/// Constructor.
	/// </summary>
	/// <param name="minimum">The lowest value allowed.</param>
	/// <param name="maximum">The highest value allowed, or null when there is no upper limit.</param>
	public ValueLimitsAttribute(object minimum, object maximum = null)
	{
		Minimum = minimum;
		Maximum = maximum;
	}

	/// <summary>
	/// The lowest value allowed.
	/// </summary>
	public object Minimum { get; }

	/// <summary>
	/// The highest value allowed, or null when there is no upper limit.
	/// </summary>
	public object Maximum { get; }
}
