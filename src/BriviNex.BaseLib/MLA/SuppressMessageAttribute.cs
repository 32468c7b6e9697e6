namespace BriviNex.BaseLib.MLA;

/// <summary>
/// Suppresses the report of a rule of a code analysis tool (such as Gendarme) on a code element.
/// </summary>
[AttributeUsage(AttributeTargets.All, AllowMultiple = true, Inherited = false)]
[ComVisible(false)]
public sealed class SuppressMessageAttribute : Attribute
{
	/// <summary>
	/// Initializes a new instance with the category and the identifier of the suppressed rule.
	/// </summary>
	/// <param name="category">The category of the rule.</param>
	/// <param name="checkId">The identifier of the rule.</param>
	public SuppressMessageAttribute([NotNull] string category, [NotNull] string checkId)
	{
		Category = category;
		CheckId = checkId;
	}

	/// <summary>
	/// The category of the rule.
	/// </summary>
	[NotNull]
	public string Category { get; }

	/// <summary>
	/// The identifier of the rule.
	/// </summary>
	[NotNull]
	public string CheckId { get; }

	/// <summary>
	/// The reason for the suppression.
	/// </summary>
	[CanBeNull]
	public string Justification { get; set; }
}
