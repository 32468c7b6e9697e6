namespace BriviNex.Mqtt;

/// <summary>
/// Namespace-level documentation.
/// </summary>
// ReSharper disable once UnusedType.Global, ClassNeverInstantiated.Global
internal class NamespaceDoc;
