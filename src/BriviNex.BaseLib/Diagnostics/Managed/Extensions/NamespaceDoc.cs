namespace BriviNex.BaseLib.Diagnostics.Managed.Extensions;

/// <summary>
/// Contains extension methods related to the <see cref="Diagnostics.Managed"/> namespace.
/// </summary>
// ReSharper disable once UnusedType.Global
// ReSharper disable once ClassNeverInstantiated.Global
class NamespaceDoc
{
}
