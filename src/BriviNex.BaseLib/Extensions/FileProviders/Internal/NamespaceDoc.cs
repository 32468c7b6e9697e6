namespace BriviNex.BaseLib.Extensions.FileProviders.Internal;

/// <summary>
/// Extensions to the <i>Microsoft.Extensions.FileProviders</i> namespace.
/// </summary>
internal class NamespaceDoc
{
}
