using JetBrains.Annotations;
using BriviNex.BaseLib.Connectivity.AddressSpace;
using BriviNex.BaseLib.Navigation.Internal;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.EasyOpc.UA.Connectivity.Internal;
using BriviNex.EasyOpc.UA.Navigation.Internal;

namespace BriviNex.EasyOpc.UA.Connectivity.Implementation
{
    /// <summary>
    /// OPC-UA address space service.
    /// </summary>
    internal class UAAddressSpaceService : UAConnectivityInnerService, IAddressSpaceService
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="connectivity">Connectivity providing this service.</param>
        public UAAddressSpaceService([NotNull] UAConnectivityCore connectivity)
            : base(Check.PassThroughNonNull(connectivity, "connectivity"))
        {
        }


        /// <summary>
        /// Create an address space navigable.
        /// </summary>
        /// <remarks>
        /// This method is used only when connecting to a navigator.
        /// </remarks>
        /// <returns>Address space navigable.</returns>
        public INavigable CreateAddressSpaceNavigable()
        {
            // Passes the GetClient method, not a client, so the navigable obtains the current
            // client each time it needs one.
            return new UAAddressSpaceNavigable(Connectivity.GetClient);
        }
    }
}
