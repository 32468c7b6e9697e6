namespace BriviNex.BaseLib.Diagnostics.Managed;

/// <summary>
/// Contains classes for managed diagnostics.
/// </summary>
// ReSharper disable once UnusedType.Global
// ReSharper disable once ClassNeverInstantiated.Global
class NamespaceDoc
{
}
