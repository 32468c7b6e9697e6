namespace BriviNex.BaseLib.Extensions.FileProviders
{
/// <summary>
/// Holds the documentation of the namespace.
/// </summary>
internal class NamespaceDoc
{
}
}
