namespace BriviNex.BaseLib.Forms.Instrumentation
{
    /// <summary>
    /// For documentation purposes only.
    /// </summary>
    internal class NamespaceDoc
    {
    }
}
