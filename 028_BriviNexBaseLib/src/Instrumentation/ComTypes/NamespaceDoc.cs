namespace BriviNex.BaseLib.Instrumentation.ComTypes
{
    /// <summary>
    /// Contains COM-compatibility types for the instrumentation classes.
    /// </summary>
    internal class NamespaceDoc
    {
        // No content
    }
}
