namespace BriviNex.BaseLib.Extensions.Caching.Memory
{

/// <summary>
/// Contains extensions for <c><see cref="Microsoft.Extensions.Caching.Memory"/></c> and typed caches.
/// </summary>
internal class NamespaceDoc
{
}
} // namespace
