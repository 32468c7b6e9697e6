namespace BriviNex.BaseLib.Security.User;

/// <summary>
/// BriviNex.BaseLib.Security.User namespace.
/// </summary>
// ReSharper disable All
internal class NamespaceDoc {}
// ReSharper restore All
