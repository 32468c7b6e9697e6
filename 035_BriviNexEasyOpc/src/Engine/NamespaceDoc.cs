namespace BriviNex.EasyOpc.Engine
{
    /// <summary>
    /// NamespaceDoc class is here just to document namespaces and assemblies where they are not easy to document in other way.
    /// </summary>
    /// <remarks>
    /// This class is just a placeholder; its raison d'être is carrying XML documentation for the namespace.
    /// </remarks>
    // ReSharper disable once ClassNeverInstantiated.Local
    class NamespaceDoc
    {
    }
}
