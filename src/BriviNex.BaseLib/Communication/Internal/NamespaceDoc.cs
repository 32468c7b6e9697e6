using System.Runtime.CompilerServices;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Communication.Internal
{

/// <summary>
/// The <see cref="Internal"/> namespace contains types that are visible in this assembly only or in friend assemblies.
/// (C#: <c>internal</c>, VB: <c>Friend</c>)
/// </summary>
/// <remarks>
/// These types are not part of the public API.
/// </remarks>
/// <exclude/>
class NamespaceDoc
{
}

} // namespace BriviNex.BaseLib.Communication.Internal
