namespace BriviNex.BaseLib.InformationResources
{
/// <summary>
/// Holds documentation for the namespace only.
/// </summary>
internal class NamespaceDoc
{
}
}
