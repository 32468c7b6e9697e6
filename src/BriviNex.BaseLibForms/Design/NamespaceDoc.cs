namespace BriviNex.BaseLib.Forms.Design
{
    // This class only provides the summary documentation for the namespace.
    /// <summary>
    /// Provides UI Windows-Forms-based design-time features.
    /// </summary>
    internal class NamespaceDoc
    {
    }
}
