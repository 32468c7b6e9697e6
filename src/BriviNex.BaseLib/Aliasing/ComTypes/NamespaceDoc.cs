// ReSharper disable once CheckNamespace
namespace BriviNex.BaseLib.Aliasing.ComTypes;

/// <content>
/// Provides documentation for this namespace.
/// </content>
internal class NamespaceDoc
{
}
