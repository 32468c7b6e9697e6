namespace BriviNex.BaseLib.Configuration;

/// <summary>
/// Dynamic configuration.
/// </summary>
internal class NamespaceDoc
{
}
