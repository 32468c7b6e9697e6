namespace BriviNex.BaseLib.Composition
{
    /// <summary>
    /// Contains classes that support composition of objects from interface implementations.
    /// </summary>
    internal class NamespaceDoc
    {
    }
}
