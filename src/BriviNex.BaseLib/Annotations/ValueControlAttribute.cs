namespace BriviNex.BaseLib.Annotations;

/// <summary>
/// Names the control type that edits or shows the values of the marked type or member.
/// </summary>
[AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
[ComVisible(false)]
public sealed class ValueControlAttribute : Attribute
{
	/// <summary>
	/// Constructor.
	/// </summary>
	/// <param name="controlTypeName">The assembly-qualified name of the control type.</param>
	public ValueControlAttribute([NotNull] string controlTypeName)
	{
		ControlTypeName = controlTypeName;
	}

	/// <summary>
	/// The assembly-qualified name of the control type.
	/// </summary>
	[NotNull]
	public string ControlTypeName { get; }

	/// <summary>
	/// Whether the user can switch the control between read-only and read-write.
	/// </summary>
	public bool CanChangeReadWrite { get; set; }

	/// <summary>
	/// Whether the control starts read-write.
	/// </summary>
	public bool DefaultReadWrite { get; set; } = true;

	/// <summary>
	/// The path of the element that the control presents.
	/// </summary>
	[CanBeNull]
	public string ElementPath { get; set; }

	/// <summary>
	/// Whether the control is exported for use by other controls.
	/// </summary>
	public bool Export { get; set; }

	/// <summary>
	/// The page on which the control is placed.
	/// </summary>
	public int PageId { get; set; }
}
