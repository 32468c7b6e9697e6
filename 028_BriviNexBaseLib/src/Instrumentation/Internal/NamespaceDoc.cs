namespace BriviNex.BaseLib.Instrumentation.Internal
{
    /// <summary>
    /// Contains internal types for the instrumentation classes.
    /// </summary>
    internal class NamespaceDoc
    {
        // No content
    }
}
