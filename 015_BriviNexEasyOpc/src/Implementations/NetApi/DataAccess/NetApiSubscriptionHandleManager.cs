using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Identification;
using BriviNex.BaseLib.ObjectModel;
using BriviNex.BaseLib.Threading;

namespace BriviNex.EasyOpc.Implementations.NetApi.DataAccess
{
    /// <summary>
    /// Class that generates unique integer handles to be used for implementation of IAsyncIOCallback::OnDataChange
    /// and IAsyncIOCallback::OnReadComplete calls.
    /// </summary>
    /// <remarks>
    /// <para>
    /// OPC requires more to it than just uniqueness of the value: the range of the values used in implementation
    /// of IAsyncIOCallback::OnDataChange is disjoint with the range of the values used in implementation
    /// of IAsyncIOCallback::OnReadComplete calls. This class actually serves both purposes.
    /// </para>
    /// </remarks>
    internal class NetApiSubscriptionHandleManager
    {
        /// <summary>
        /// Zero is reserved as the value that never denotes an allocated handle.
        /// </summary>
        public const int InvalidHandle = 0;

        [JetBrains.Annotations.NotNull]
        private readonly HandleManager<object> _handleManager;

        [JetBrains.Annotations.NotNull]
        private readonly Dictionary<int, NetApiSubscription> _assignedHandles = new Dictionary<int, NetApiSubscription>();

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="offset">Value to start with.</param>
        public NetApiSubscriptionHandleManager(int offset)
        {
            // The offset sets where numbering starts, so two managers built with non-overlapping
            // offsets can give disjoint handle ranges.
            this._handleManager = new HandleManager<object>(offset);
        }

        /// <summary>
        /// Allocates a handle.
        /// </summary>
        public int AllocateHandle()
        {
            // Every handle is registered with this manager as its owner object; the subscription
            // is linked separately through AssignHandle.
            return this._handleManager.AllocateHandle(this);
        }

        /// <summary>
        /// Assigns given handle to a subscription.
        /// </summary>
        /// <param name="handle">Handle.</param>
        /// <param name="subscription">Subscription.</param>
        public void AssignHandle(int handle, [JetBrains.Annotations.NotNull] NetApiSubscription subscription)
        {
            // Overwrites an existing assignment instead of throwing, so reassigning a handle to
            // another subscription is allowed.
            lock (this._assignedHandles)
                if (this._assignedHandles.ContainsKey(handle))
                    this._assignedHandles[handle] = subscription;
                else
                    this._assignedHandles.Add(handle, subscription);
        }

        /// <summary>
        /// Assigns given range of handles.
        /// </summary>
        /// <param name="handles">Handles.</param>
        /// <param name="subscription">Subscription.</param>
        public void AssignHandles([JetBrains.Annotations.NotNull] int[] handles, [JetBrains.Annotations.NotNull] NetApiSubscription subscription)
        {
            // All handles are assigned under one lock, so readers see either none or all of the
            // batch.
            lock (this._assignedHandles)
                foreach (var handle in handles)
                    if (this._assignedHandles.ContainsKey(handle))
                        this._assignedHandles[handle] = subscription;
                    else
                        this._assignedHandles.Add(handle, subscription);
        }

        /// <summary>
        /// Frees the specified handle.
        /// </summary>
        /// <param name="handle">Handle.</param>
        public void FreeHandle(int handle)
        {
            // The handle is unassigned before it is released, so it cannot be reallocated while
            // still mapped to an old subscription.
            UnassignHandle(handle);
            this._handleManager.FreeHandle(handle);
        }

        /// <summary>
        /// Unassigns given range of handles.
        /// </summary>
        /// <param name="handles">Handles.</param>
        public void UnassignHandles([JetBrains.Annotations.NotNull] int[] handles)
        {
            // Handles are only unmapped here, not freed; they stay allocated in the underlying
            // manager.
            lock (this._assignedHandles)
                foreach (var handle in handles)
                    this._assignedHandles.Remove(handle);
        }

        /// <summary>
        /// Unsassigns the specified handle.
        /// </summary>
        /// <param name="handle">Handle.</param>
        public void UnassignHandle(int handle)
        {
            lock (this._assignedHandles)
                this._assignedHandles.Remove(handle);
        }

        /// <summary>
        /// Tests if the specified handle has been assigned to a subscription previously.
        /// </summary>
        /// <param name="handle">Handle to be tested.</param>
        public bool IsKnownItemSubscriptionHandle(int handle)
        {
            lock (this._assignedHandles)
                return this._assignedHandles.ContainsKey(handle);
        }

        /// <summary>
        /// Returns a dictionary that contains copies of values and keys in the _assignedHandles dictionary
        /// synchronized using lock.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public Dictionary<int, NetApiSubscription> GetAssignedHandlesSnapshot()
        {
            // A copy taken under the lock can be enumerated without holding it while other threads
            // assign or unassign.
            lock (this._assignedHandles)
                return new Dictionary<int, NetApiSubscription>(this._assignedHandles);
        }

        /// <summary>
        /// Object invariant.
        /// </summary>
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }
    }
}
