/*
 * Declares the Code Contracts object invariant: after each public member of the class returns, the
 * server cache, subscription map, its lock object, handle manager, client and both static scheme
 * tables must be non-null.
 */
using System.Diagnostics.Contracts;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.EasyOpc.Implementations.NetApi.DataAccess
{
    partial class NetApiEasyToOpcNetApi
    {
        // ReSharper disable UnusedMember.Local
        [ContractInvariantMethod, UsedImplicitly]
        private void ObjectInvariant()
        {
            Contract.Invariant(_opcServerCache != null);
            Contract.Invariant(_subscriptions != null);
            Contract.Invariant(_activeSubscriptionSetIdLock != null);
            Contract.Invariant(_subscriptionHandleManager != null);
            Contract.Invariant(_netApiEasyDaClient != null);
            Contract.Invariant(Schemes != null);
            Contract.Invariant(PatchSchemes != null);
        }
        // ReSharper restore UnusedMember.Local
    }
}
