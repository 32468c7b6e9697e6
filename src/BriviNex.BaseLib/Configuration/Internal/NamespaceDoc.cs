namespace BriviNex.BaseLib.Configuration.Internal;

/// <summary>
/// Dynamic configuration.
/// </summary>
internal class NamespaceDoc
{
}
