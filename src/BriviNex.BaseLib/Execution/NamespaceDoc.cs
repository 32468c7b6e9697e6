namespace BriviNex.BaseLib.Execution
{
    /// <summary>
    /// Namespace documentation stub class for Visual Studio.
    /// </summary>
    class NamespaceDoc
    {
    }
}
