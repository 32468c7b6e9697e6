// Base of the services that DAConnectivityCore offers, after UAConnectivityInnerService of the OPC UA client
// (written from its users, the nested services of DAConnectivityCore and DABrowsePointService).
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
