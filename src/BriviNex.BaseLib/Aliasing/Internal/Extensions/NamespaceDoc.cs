// ReSharper disable once CheckNamespace
namespace BriviNex.BaseLib.Aliasing.Internal.Extensions;

/// <content>
/// Provides documentation for this namespace.
/// </content>
internal class NamespaceDoc
{
}
