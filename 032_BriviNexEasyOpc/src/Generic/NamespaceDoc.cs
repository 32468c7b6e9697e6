namespace BriviNex.EasyOpc.Generic
{
    /// <summary>
    /// Provides generic, common definitions for the project.
    /// </summary>
    internal class NamespaceDoc
    {
    }
}
