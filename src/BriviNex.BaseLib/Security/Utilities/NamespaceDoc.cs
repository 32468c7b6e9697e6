namespace BriviNex.BaseLib.Security.Utilities;

/// <summary>
/// BriviNex.BaseLib.Security.Utilities namespace.
/// </summary>
// ReSharper disable All
internal class NamespaceDoc {}
// ReSharper restore All
