namespace BriviNex.BaseLib.Diagnostics.Managed;

/// <summary>
///   Namespace documentation element. The framework adds documentation section
///   for a namespace that has a documentation element.
/// </summary>
/// <preliminary/>
// ReSharper disable once UnusedMember.Global
// ReSharper disable once ClassNeverInstantiated.Global
class NamespaceDoc
{
}
