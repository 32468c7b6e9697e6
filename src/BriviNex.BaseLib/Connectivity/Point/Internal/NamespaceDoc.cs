namespace BriviNex.BaseLib.Connectivity.Point.Internal
{

/// <summary>
/// Holds only the namespace summary text for generated documentation.
/// </summary>
class NamespaceDoc
{
    // This class is here only to get "namespace summary" printed:
    /// <summary>
    /// Implements internal classes used to support implementation of
    /// <b>BriviNex.BaseLib.Connectivity.Point</b> namespace.
    /// </summary>
    // ReSharper disable once UnusedType.Local
}

}
