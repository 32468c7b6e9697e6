// ReSharper disable once CheckNamespace

namespace BriviNex.EasyOpc.UA.PubSub.SecurityKeyService.Graphs;

using JetBrains.Annotations;
using BriviNex.EasyOpc.UA.Discovery;
using BriviNex.EasyOpc.UA.PubSub.SecurityKeyService.Extensions;

/// <summary>
/// Has no members, fields or methods; it holds no state and defines no behavior of its own.
/// </summary>
internal class NamespaceDoc
{
}
