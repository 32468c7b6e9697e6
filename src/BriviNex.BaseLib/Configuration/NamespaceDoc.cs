namespace BriviNex.BaseLib.Configuration
{
    /// <summary>
    /// This is a dummy class used for the namespace documentation.
    /// </summary>
    /// <internalLink name="BriviNex.BaseLib.Configuration.IDefaultInstanceSetter" />
    internal class NamespaceDoc
    {
    }
}
