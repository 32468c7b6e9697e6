using System;
using JetBrains.Annotations;
using BriviNex.BaseLib.Connectivity.AddressSpace;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Navigation.Internal;
using BriviNex.EasyOpc.UA.Navigation.Internal;

namespace BriviNex.EasyOpc.UA.Connectivity.Internal
{

using BaseLib.Connectivity;

/// <summary>
/// OPC-UA connectivity Address space service.
/// </summary>
internal class UAAddressSpaceService : InnerService, IAddressSpaceService
{
    /// <summary>
    /// Constructor.
    /// </summary>
    public UAAddressSpaceService([NotNull] UAConnectivity connectivity)
        : base(Check.PassThroughNonNull(connectivity, nameof(connectivity)))
    {
    }

    /// <summary>
    /// Creates an address space navigable (a virtual collection implemented as an address space).
    /// </summary>
    public INavigable CreateAddressSpaceNavigable()
    {
        // The navigable gets a delegate, not a client, so each use calls GetClient on the
        // connectivity rather than fixing one client instance now.
        Func<IEasyUAClient> getClient = this.Connectivity.GetClient;
        return new UAAddressSpaceNavigable(getClient);
    }
}

} // namespace BriviNex.EasyOpc.UA.Connectivity.Internal
