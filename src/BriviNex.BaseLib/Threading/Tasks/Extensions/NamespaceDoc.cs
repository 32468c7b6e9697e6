// ReSharper disable once CheckNamespace
namespace BriviNex.BaseLib.Threading.Tasks.Extensions;

/// <summary>
/// Namespace documentation class.
/// </summary>
internal class NamespaceDoc
{
}
