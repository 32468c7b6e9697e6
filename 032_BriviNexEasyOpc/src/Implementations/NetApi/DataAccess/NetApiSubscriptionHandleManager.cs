using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using JetBrains.Annotations;
using Opc;
using Opc.Da;

using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Identification;

namespace BriviNex.EasyOpc.Implementations.NetApi.DataAccess
{
    /// <summary>
    /// Manages handles for <see cref="NetApiSubscription"/> client handle and
    /// <see cref="NetApiDaItemExtendedResult"/> client handle.
    /// The manager is also used to find whether a client handle is already known to the NetApi.
    /// Used internally by <see cref="NetApiDataAccessClient"/>.
    /// </summary>
    internal class NetApiSubscriptionHandleManager
    {
        /// <summary>
        /// A value representing invalid handle.
        /// This value can be used by predicate voting to cancel its decision.
        /// </summary>
        public const int InvalidHandle = 0;

        /// <summary>
        /// Handle manager.
        /// </summary>
        [NotNull]
        private readonly HandleManager<object> _handleManager;

        /// <summary>
        /// Map: assigned client handle --> NetApi object it is assigned to.
        /// </summary>
        [NotNull]
        private readonly Dictionary<int, NetApiSubscription> _assignedHandles = new Dictionary<int, NetApiSubscription>();

        /// <summary>
        /// Initializes a new instance of the <see cref="NetApiSubscriptionHandleManager"/> class.
        /// </summary>
        /// <param name="offset">The offset to be applied to the handle value (if non-zero value).
        /// <para>It is caller's responsibility to ensure that the offsets for all handle managers in the application are unique.
        /// When using multiple instances of <see cref="NetApiSubscriptionHandleManager"/>,
        /// a simple trick is to give each instance a distinct value (in 100s or 1000s or whatever).</para>
        /// <para>The offset enables better distinguishing of messages in trace output.</para></param>
        public NetApiSubscriptionHandleManager(int offset)
        {
            // The offset is passed straight to the underlying handle manager; keeping offsets
            // distinct across instances is up to the caller, since nothing here checks it.
            _handleManager = new HandleManager<object>(offset);
        }

        /// <summary>
        /// Allocates a new handle.
        /// </summary>
        public int AllocateHandle()
        {
            // This manager is registered as the owner of every handle it allocates; allocation
            // alone does not make the handle known, so AssignHandle or AssignHandles must follow.
            return _handleManager.AllocateHandle(this);
        }

        /// <summary>
        /// Assigns a handle to an object.
        /// </summary>
        /// <param name="handle">The handle.</param>
        /// <param name="subscription">The subscription.</param>
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public void AssignHandle(int handle, [NotNull] NetApiSubscription subscription)
        {
            subscription.RequiresNotNull(nameof(subscription));
            lock (_assignedHandles)
            {
                // Dictionary.Add throws if the handle is already assigned, so a handle cannot be
                // owned by two subscriptions at once.
                _assignedHandles.Add(handle, subscription);
            }
        }

        /// <summary>
        /// Assigns multiple handles to an object.
        /// </summary>
        /// <param name="handles">The handles.</param>
        /// <param name="subscription">The subscription.</param>
        public void AssignHandles([NotNull] int[] handles, [NotNull] NetApiSubscription subscription)
        {
            handles.RequiresNotNull(nameof(handles));
            subscription.RequiresNotNull(nameof(subscription));
            // The whole batch is added under one lock, so readers never see a partial batch. A
            // duplicate handle throws partway, though, and leaves the handles before it assigned.
            lock (_assignedHandles)
            {
                foreach (int handle in handles)
                {
                    _assignedHandles.Add(handle, subscription);
                }
            }
        }

        /// <summary>
        /// Unassigns multiple handles.
        /// </summary>
        /// <param name="handles">The handles.</param>
        public void UnassignHandles([NotNull] int[] handles)
        {
            handles.RequiresNotNull(nameof(handles));
            lock (_assignedHandles)
            {
                foreach (int handle in handles)
                {
                    // Remove returns false on a handle that is not assigned, so unassigning twice
                    // or unassigning an unknown handle is harmless.
                    _assignedHandles.Remove(handle);
                }
            }
        }

        /// <summary>
        /// Unassigns single handle.
        /// </summary>
        /// <param name="handle">The handle.</param>
        public void UnassignHandle(int handle)
        {
            lock (_assignedHandles)
            {
                _assignedHandles.Remove(handle);
            }
        }

        /// <summary>
        /// Tells whether the item subscription handle is already known to the NetApi.
        /// </summary>
        /// <param name="handle">The handle.</param>
        /// <returns>Returns true if the item subscription handle is already known.</returns>
        public bool IsKnownItemSubscriptionHandle(int handle)
        {
            lock (_assignedHandles)
            {
                // A handle counts as known only while it is assigned, not merely from being
                // allocated.
                return _assignedHandles.ContainsKey(handle);
            }
        }

        /// <summary>
        /// Returns a snapshot of all assigned handles with their associated NetApi objects.
        /// </summary>
        /// <returns>Returns the snapshot, as a <see cref="Dictionary{TKey, TValue}"/> object.</returns>
        [NotNull]
        public Dictionary<int, NetApiSubscription> GetAssignedHandlesSnapshot()
        {
            ContractUtils.EnsuresNotNullResult<Dictionary<int, NetApiSubscription>>();
            lock (_assignedHandles)
            {
                // The copy is made under the lock, so callers can iterate it without holding the
                // lock while other threads assign or unassign handles.
                return new Dictionary<int, NetApiSubscription>(_assignedHandles);
            }
        }

        #region Code Contracts

        /// <summary>
        /// Code Contracts calls this method to check these invariants after public methods run.
        /// </summary>
        [ContractInvariantMethod, UsedImplicitly]
        private void ObjectInvariant()
        {
            Contract.Invariant(_handleManager != null);
            Contract.Invariant(_assignedHandles != null);
        }

        #endregion
    }
}
