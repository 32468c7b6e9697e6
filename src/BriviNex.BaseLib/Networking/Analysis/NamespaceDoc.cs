using JetBrains.Annotations;

namespace BriviNex.BaseLib.Networking.Analysis;

/// <summary>
/// Provides general .NET API support for network-related functionalities.
/// </summary>
[UsedImplicitly]
internal class NamespaceDoc;
