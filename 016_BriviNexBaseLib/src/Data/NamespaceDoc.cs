namespace BriviNex.BaseLib.Data
{
    /// <summary>
    /// Provides types for working with complex data.
    /// </summary>

    class NamespaceDoc
    {
    }
}
