namespace BriviNex.BaseLib.Annotations;

/// <summary>
/// Records that the generator of the COM types could not generate code for the marked member, and why.
/// </summary>
[AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
[ComVisible(false)]
public sealed class GeneratedClassFailureAttribute : Attribute
{
	/// <summary>
	/// Constructor.
	/// </summary>
	/// <param name="message">Description of the failure.</param>
	public GeneratedClassFailureAttribute([NotNull] string message)
	{
		Message = message;
	}

	/// <summary>
	/// Description of the failure.
	/// </summary>
	[NotNull]
	public string Message { get; }
}
