/*
 * Abstract base for services bound to one UAConnectivityCore. The constructor checks the
 * connectivity with Always.RequiresNotNull, stores it, and derived classes read it through
 * Connectivity.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Text;
using BriviNex.EasyOpc.UA.Utilities;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.EasyOpc.UA.Connectivity.Internal
{
    /// <summary>
    /// ComVisible(false) hides this public type from COM.
    /// </summary>
    [ComVisible(false)]
    public abstract class UAConnectivityInnerService
    {
        protected UAConnectivityInnerService([NotNull] UAConnectivityCore connectivity)
        {
            Always.RequiresNotNull(connectivity, "connectivity");

            Connectivity = connectivity;
        }

        [NotNull]
        public UAConnectivityCore Connectivity { get; }

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }
    }
}
