namespace BriviNex.BaseLib.Extensions.FileProviders.IsolatedStorage;

/// <summary>
/// File providers for isolated storage.
/// </summary>
internal class NamespaceDoc
{
}
