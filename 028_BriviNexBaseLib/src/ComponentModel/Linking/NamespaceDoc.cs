namespace BriviNex.BaseLib.ComponentModel.Linking
{
    /// <summary>
    /// Documents the namespace.
    /// </summary>
    internal class NamespaceDoc
    {
    }
}
