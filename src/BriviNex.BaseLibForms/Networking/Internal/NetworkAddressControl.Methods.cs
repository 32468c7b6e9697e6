// ReSharper disable once CheckNamespace
namespace BriviNex.BaseLib.Forms.Networking.Internal
{

/// <summary>
/// It declares no members, so it adds only a type to this namespace.
/// </summary>
internal class NamespaceDoc
{
}

}
