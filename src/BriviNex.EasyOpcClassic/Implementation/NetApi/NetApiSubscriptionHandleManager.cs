/*
 * Allocates integer handles from a HandleManager<object> and maps them to subscription objects.
 * Allocation and assignment are separate steps: AllocateHandle reserves a number, AssignHandle or
 * AssignHandles binds it to a subscription, and FreeHandle unbinds it and returns the number.
 * Every access to the map happens under a lock on the map, and the snapshot method hands out a
 * copy so callers can enumerate without holding the lock.
 */
using System.Collections.Generic;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Identification;

namespace BriviNex.EasyOpc.Implementation.NetApi
{
    /// <summary>
    /// The network API subscription handle manager.
    /// </summary>
    internal class NetApiSubscriptionHandleManager<TNetApiSubscriptions>
        where TNetApiSubscriptions : class
    {
        // --------------------------------------------------------------------
        // Constructors
        // --------------------------------------------------------------------

        public NetApiSubscriptionHandleManager(int offset)
        {
            _handleManager = new HandleManager<object>(offset);
        }
    
        // --------------------------------------------------------------------
        // Public methods
        // --------------------------------------------------------------------

        public int AllocateHandle()
        {
            // The new handle is not yet in the map, so until it is assigned GetSubscription
            // returns null and IsKnownItemSubscriptionHandle returns false for it.
            return _handleManager.AllocateHandle(this);
        }

        /// <summary>
        /// The indexer overwrites any existing entry, so assigning an already mapped handle rebinds
        /// it to the new subscription.
        /// </summary>
        public void AssignHandle(int handle, [NotNull] TNetApiSubscriptions subscription)
        {
            lock (_assignedHandles)
                _assignedHandles[handle] = subscription;
        }

        /// <summary>
        /// The whole array is mapped under one lock, so readers see either none or all of these
        /// handles bound to the subscription.
        /// </summary>
        public void AssignHandles([NotNull] int[] handles, [NotNull] TNetApiSubscriptions subscription)
        {
            lock (_assignedHandles)
                foreach (int handle in handles)
                    _assignedHandles[handle] = subscription;
        }

        public void FreeHandle(int handle)
        {
            // A handle of 0 is ignored, so callers can free a handle field that was never
            // allocated without checking it first.
            if (handle == InvalidHandle)
                return;

            // Unassigning before freeing keeps the number mapped until it is released; in the
            // reverse order another thread could allocate and assign the same number, and this
            // removal would then delete its mapping.
            UnassignHandle(handle);
            _handleManager.FreeHandle(handle);
        }

        /// <summary>
        /// Gets the snapshot of the assigned handles.
        /// </summary>
        [NotNull, ElementsNotNull]
        public Dictionary<int, TNetApiSubscriptions> GetAssignedHandlesSnapshot()
        {
            // The copy is taken under the lock, so later assignments do not show up in it; the
            // subscription objects themselves are shared, not copied.
            lock (_assignedHandles)
                return new Dictionary<int, TNetApiSubscriptions>(_assignedHandles);
        }

        [CanBeNull]
        public TNetApiSubscriptions GetSubscription(int handle)
        {
            lock (_assignedHandles)
            {
                TNetApiSubscriptions subscription;
                if (_assignedHandles.TryGetValue(handle, out subscription))
                    return subscription;
            }
            // Reached for handles that were never assigned or were already unassigned.
            return null;
        }

        public bool IsKnownItemSubscriptionHandle(int handle)
        {
            lock (_assignedHandles)
                return _assignedHandles.ContainsKey(handle);
        }

        /// <summary>
        /// Unknown handles are skipped silently. The handles stay allocated, because only
        /// FreeHandle returns a number to the handle manager.
        /// </summary>
        public void UnassignHandles([NotNull] int[] handles)
        {
            lock (_assignedHandles)
                foreach (int handle in handles)
                    _assignedHandles.Remove(handle);
        }

        public void UnassignHandle(int handle)
        {
            lock (_assignedHandles)
                _assignedHandles.Remove(handle);
        }

        // --------------------------------------------------------------------
        // Class invariant
        // --------------------------------------------------------------------

        // ReSharper disable once UnusedMember.Local
        // ReSharper disable once UnusedParameter.Local
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        // --------------------------------------------------------------------
        // Public constants
        // --------------------------------------------------------------------

        /// <summary>
        /// Invalid handle.
        /// </summary>
        public const int InvalidHandle = 0;

        // --------------------------------------------------------------------
        // Private data
        // --------------------------------------------------------------------

        /// <summary>
        /// Manages allocation and usage of handles.
        /// </summary>
        [NotNull]
        private readonly HandleManager<object> _handleManager;

        /// <summary>
        /// Maps assigned handles to their corresponding subscriptions.
        /// </summary>
        [NotNull, ElementsNotNull]
        private readonly Dictionary<int, TNetApiSubscriptions> _assignedHandles = new Dictionary<int, TNetApiSubscriptions>();
    }
}
