namespace BriviNex.BaseLib.Configuration.Abstract.ComTypes
{
    /// <summary>
    /// Abstract base library: Configuration library: COM-visible interfaces and classes.
    /// </summary>
    internal class NamespaceDoc
    {
    }
}
