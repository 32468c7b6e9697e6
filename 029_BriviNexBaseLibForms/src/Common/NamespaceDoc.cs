namespace BriviNex.BaseLib.Forms.Common
{
    /// <summary>
    /// This namespace contains types that may be used from more than one namespace (i.e. commonly used).
    /// </summary>
    internal class NamespaceDoc
    { }
}
