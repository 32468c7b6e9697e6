namespace BriviNex.BaseLib.Connectivity.AddressSpace
{
    /// <summary>
    /// This is a dummy class used for the namespace documentation.
    /// </summary>
    /// <externtalLink name="Composition" href="/documentation/netframework/ug_conceptual/Composition.htm" />
    /// <externtalLink name="Connectivity Models" href="/documentation/netframework/ug_conceptual/ConnectivityModels.htm" />
    /// <externtalLink name="Navigation and Browsing" href="/documentation/netframework/ug_conceptual/NavigationAndBrowsing.htm" />
    /// <internalLink name="BriviNex.BaseLib.Configuration.IDefaultInstanceSetter" />
    /// <internalLink name="BriviNex.BaseLib.Connectivity.AddressSpace.IAddressSpaceService" />
    /// <internalLink name="BriviNex.BaseLib.Navigation.Extensions.ISelectableByIdentityExtension" />
    /// <internalLink name="BriviNex.BaseLib.Navigation.ISelectableByIdentity" />
    internal class NamespaceDoc
    {
    }
}
