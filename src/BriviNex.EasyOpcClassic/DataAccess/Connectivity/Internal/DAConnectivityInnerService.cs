// Base of the services that DAConnectivityCore offers (its nested services and DABrowsePointService), like
// UAConnectivityInnerService of the OPC UA client.
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.EasyOpc.DataAccess.Connectivity.Internal
{
    /// <summary>
    /// A service that works on behalf of a <see cref="DAConnectivityCore"/>.
    /// </summary>
    [ComVisible(false)]
    public abstract class DAConnectivityInnerService
    {
        protected DAConnectivityInnerService([NotNull] DAConnectivityCore connectivity)
        {
            Always.RequiresNotNull(connectivity, nameof(connectivity));
            Connectivity = connectivity;
        }

        /// <summary>
        /// The connectivity object the service works for.
        /// </summary>
        [NotNull]
        public DAConnectivityCore Connectivity { get; }
    }
}
