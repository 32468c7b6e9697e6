namespace BriviNex.BaseLib.Security;

/// <summary>
/// This namespace imbues classes with all sorts of Security-related functionality.
/// </summary>
internal class NamespaceDoc
{
    /// <summary>
    /// Holds only the namespace summary above; it has no members.
    /// </summary>
    public NamespaceDoc()
    {
    }
}
