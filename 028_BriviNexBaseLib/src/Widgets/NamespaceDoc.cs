namespace BriviNex.BaseLib.Widgets
{
    // Namespace documentation, for Sandcastle
    // ReSharper disable once InconsistentNaming
    internal class NamespaceDoc   // Hide in documentation
    {
    }
}
