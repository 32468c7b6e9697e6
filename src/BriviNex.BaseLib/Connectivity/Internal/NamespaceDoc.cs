namespace BriviNex.BaseLib.Connectivity.Internal
{
    /// <summary>
    /// This is a dummy class used for the namespace documentation.
    /// </summary>
    /// <externtalLink name="Browsing" href="/documentation/netframework/ug_conceptual/Browsing.htm" />
    /// <externtalLink name="Composition" href="/documentation/netframework/ug_conceptual/Composition.htm" />
    /// <externtalLink name="Connectivity Models" href="/documentation/netframework/ug_conceptual/ConnectivityModels.htm" />
    /// <internalLink name="BriviNex.BaseLib.Browsing.Extensions.IBrowseableExtension" />
    /// <internalLink name="BriviNex.BaseLib.Browsing.IBrowseable" />
    internal class NamespaceDoc
    {
    }
}
