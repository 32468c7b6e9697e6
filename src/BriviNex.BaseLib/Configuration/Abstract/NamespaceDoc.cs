namespace BriviNex.BaseLib.Configuration.Abstract
{
    /// <summary>
    /// Abstract base library: Configuration library.
    /// </summary>
    internal class NamespaceDoc
    {
    }
}
