using BriviNex.BaseLib.Annotations;

namespace BriviNex.EasyOpc.UA.Implementation.NetSdk.PubSub;

/// <summary>
/// An internal class to provide namespace-level documentation.
/// </summary>
[InternalOnlyNamespace]
internal class NamespaceDoc;
