namespace BriviNex.BaseLib.Annotations;

/// <summary>
/// Indicates that the COM property ID (DISPID) of the marked member is not known, so COM clients must bind to it by name.
/// </summary>
[AttributeUsage(AttributeTargets.Property | AttributeTargets.Method, AllowMultiple = false)]
[ComVisible(false)]
public sealed class ComPropertyIdUnknownAttribute : Attribute
{
}
