namespace BriviNex.BaseLib.Annotations;

/// <summary>
/// Marks a property that holds a parameter object, and names the item that the parameter object is exposed as.
/// </summary>
[AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
[ComVisible(false)]
public sealed class ParameterPropertyAttribute : Attribute
{
	/// <summary>
	/// The name of the item that the parameter object is exposed as.
	/// </summary>
	[CanBeNull]
	public string Item { get; set; }
}
