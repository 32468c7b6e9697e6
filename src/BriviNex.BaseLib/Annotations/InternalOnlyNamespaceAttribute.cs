namespace BriviNex.BaseLib.Annotations;

/// <summary>
/// Marks a namespace documentation class of a namespace that is meant for internal use only.
/// </summary>
[AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
[ComVisible(false)]
public sealed class InternalOnlyNamespaceAttribute : Attribute
{
	/// <summary>
	/// Constructor.
	/// </summary>
	public InternalOnlyNamespaceAttribute(bool exported = false, bool supported = false, bool compliesWithNamespaceNaming = true, bool allowedInternal = true, bool allowedTests = true)
	{
		Exported = exported;
		Supported = supported;
	}

	/// <summary>
	/// Whether the namespace is exported.
	/// </summary>
	public bool Exported { get; }

	/// <summary>
	/// Whether the namespace is supported.
	/// </summary>
	public bool Supported { get; }
}
