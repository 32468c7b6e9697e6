// ReSharper disable once CheckNamespace

namespace BriviNex.EasyOpc.UA.PubSub.SecurityKeyService.Graphs;

using JetBrains.Annotations;
//@@BADUSING using BriviNex.EasyOpc.UA.Backends.Implementation.Wrapper;
//@@BADUSING using BriviNex.EasyOpc.UA.ClientModel;
//@@BADUSING using BriviNex.EasyOpc.UA.Discovery.Implementation.Wrapper;
using BriviNex.EasyOpc.UA.Discovery;
using BriviNex.EasyOpc.UA.PubSub.SecurityKeyService.Extensions;

/// <summary>
/// An empty class that only carries documentation for the namespace; it has no members and is never
/// instantiated.
/// </summary>
internal class NamespaceDoc
{
}
