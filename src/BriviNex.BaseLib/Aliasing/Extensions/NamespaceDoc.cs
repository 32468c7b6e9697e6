// ReSharper disable once CheckNamespace
namespace BriviNex.BaseLib.Aliasing.Extensions;

/// <content>
/// Provides documentation for this namespace.
/// </content>
internal class NamespaceDoc
{
}
