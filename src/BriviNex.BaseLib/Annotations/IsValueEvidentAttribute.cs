namespace BriviNex.BaseLib.Annotations;

/// <summary>
/// Indicates whether the value of the marked property is evident from its context, so that it need not be shown.
/// </summary>
[AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
[ComVisible(false)]
public sealed class IsValueEvidentAttribute : Attribute
{
	/// <summary>
	/// Constructor.
	/// </summary>
	/// <param name="isValueEvident">Whether the value is evident.</param>
	public IsValueEvidentAttribute(bool isValueEvident = true)
	{
		IsValueEvident = isValueEvident;
	}

	/// <summary>
	/// Whether the value is evident.
	/// </summary>
	public bool IsValueEvident { get; }
}
