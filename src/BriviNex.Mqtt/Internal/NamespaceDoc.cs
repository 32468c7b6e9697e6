namespace BriviNex.Mqtt.Internal;

/// <summary>
/// Namespace-level documentation.
/// </summary>
// ReSharper disable once UnusedType.Global, ClassNeverInstantiated.Global
internal class NamespaceDoc;
