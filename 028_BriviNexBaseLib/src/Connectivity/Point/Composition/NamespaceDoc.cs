namespace BriviNex.BaseLib.Connectivity.Point.Composition
{
    /// <summary>
    /// A class that is here just to hold the XML documentation summary for the namespace.
    /// </summary>
    class NamespaceDoc
    {
    }
}
