namespace BriviNex.BaseLib.Communication;

/// <summary>
/// Placeholder for packages' namespace summaries.
/// </summary>
internal class NamespaceDoc
{
    // Constructors

    public NamespaceDoc()
    {
    }
}
