namespace BriviNex.BaseLib.Forms.Globalization
{
    /// <summary>
    /// Namespace documentation helper class.
    /// </summary>
    internal class NamespaceDoc
    {
    }
}
