namespace BriviNex.BaseLib.Implementation
{
    /// <summary>
    /// Internally used infrastructure.
    /// </summary>
    class NamespaceDoc
    {
    }
}
