namespace BriviNex.BaseLib.Composition
{
/// <summary>
/// Abstract base library: Interface composition.
/// </summary>
internal class NamespaceDoc
{
}
}
