namespace BriviNex.BaseLib.Forms.Common.Extensions
{
    /// <summary>
    /// A class that serves exclusively for providing the namespace documentation comments.
    /// </summary>
    internal class NamespaceDoc
    {
    }
}
