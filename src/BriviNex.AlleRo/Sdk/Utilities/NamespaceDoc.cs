namespace BriviNex.EasyOpc.UA.Sdk.Utilities;

/// <summary>
/// Utilities for working with the classes of the Integration SDK for .NET, not
/// <see cref="BriviNex.EasyOpc.UA"/>, and independent of it.
/// </summary>
internal class NamespaceDoc
{
}
