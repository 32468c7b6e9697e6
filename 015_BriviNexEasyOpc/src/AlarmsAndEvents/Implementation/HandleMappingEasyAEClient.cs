/*
 * Gives callers handles of its own for event subscriptions, and keeps a dictionary from each of
 * those handles to the handle the inner client returned. Every handle-taking call is translated
 * through that dictionary before it is forwarded to the base class. New handles come from the
 * cookie manager, which is asked for a value that is not already a key in the dictionary. Reads
 * and writes of the dictionary, and the forwarded calls that rely on a mapping, run under one lock
 * object.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Identification;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.AlarmsAndEvents.OperationModel;

namespace BriviNex.EasyOpc.AlarmsAndEvents.Implementation
{
    /// <remarks>
    /// Not intended for general use.
    /// </remarks>
    [Designable(false)]
    [InheritTesters(false)]
    internal class HandleMappingEasyAEClient : ForwardingEasyAEClient
    {
        /// <summary>
        /// Creates an instance.
        /// </summary>
        public HandleMappingEasyAEClient([NotNull] CookieManager cookieManager, [NotNull] IEasyAEClient innerClient)
            : base(Check.PassThroughNonNull(innerClient, nameof(innerClient)))
        {
            _cookieManager = cookieManager;
        }

        /// <summary>
        /// Creates an instance.
        /// </summary>
        public HandleMappingEasyAEClient(int offset, [NotNull] IEasyAEClient innerClient)
            : this(CookieManager.Create(offset, true), Check.PassThroughNonNull(innerClient, nameof(innerClient)))
        {
        }

        /// <summary>
        /// Mapped version of the SubscribeEvents method.
        /// </summary>
        public int MappedSubscribeEvents(int handle, [NotNull] EasyAEEventsSubscriptionArguments arguments)
        {
            // The inner subscribe and the storing of the mapping happen under the same lock, so no
            // other thread can see the handle before its mapping exists; if the inner call throws,
            // nothing is stored.
            lock (_serialize)
            {
                int innerHandle = base.SubscribeEvents(arguments);
                // Indexer assignment overwrites an existing entry, so passing a handle that is
                // already mapped replaces its inner handle, and the earlier inner subscription is
                // not touched here.
                _innerHandleDictionary[handle] = innerHandle;
            }
            return handle;
        }

        public override void ChangeEventSubscription(int handle, int notificationRate, AESubscriptionFilter filter,
            bool active)
        {
            lock (_serialize)
            {
                // The handle is translated before the base validates notificationRate, so an
                // unknown handle raises the ArgumentException from GetInnerHandle even when the
                // rate is also invalid.
                int innerHandle = GetInnerHandle(handle);
                base.ChangeEventSubscription(innerHandle, notificationRate, filter, active);
            }
        }

        public override EasyAEEventsSubscriptionArguments GetEventsSubscriptionArguments(int handle)
        {
            lock (_serialize)
            {
                int innerHandle = GetInnerHandle(handle);
                return base.GetEventsSubscriptionArguments(innerHandle);
            }
        }

        public override bool IsKnownEventsSubscriptionHandle(int handle)
        {
            lock (_serialize)
            {
                // Answers from the local dictionary alone and does not ask the inner client, so
                // only handles mapped by this instance count as known.
                return _innerHandleDictionary.ContainsKey(handle);
            }
        }

        public override void RefreshEventSubscription(int handle)
        {
            lock (_serialize)
            {
                int innerHandle = GetInnerHandle(handle);
                base.RefreshEventSubscription(innerHandle);
            }
        }

        public override int SubscribeEvents(EasyAEEventsSubscriptionArguments arguments)
        {
            int handle = ObtainNewHandle();
            return MappedSubscribeEvents(handle, arguments);
        }

        public override void UnsubscribeAllEvents()
        {
            // The inner client is unsubscribed first, and the mappings are cleared only after that
            // call returns, so if it throws they stay in place.
            base.UnsubscribeAllEvents();

            lock (_serialize)
            {
                _innerHandleDictionary.Clear();
            }
        }

        public override void UnsubscribeEvents(int handle)
        {
            lock (_serialize)
            {
                int innerHandle = GetInnerHandle(handle);
                base.UnsubscribeEvents(innerHandle);
                // The mapping is removed only after the inner unsubscribe returns, so an inner
                // call that throws leaves the handle still known and usable.
                _innerHandleDictionary.Remove(handle);
            }
        }

        /// <summary>
        /// Returns a value indicating whether the event subscription handle is already taken by this instance.
        /// </summary>
        protected virtual bool IsEventSubscriptionHandleTaken(int handle)
        {
            lock (_serialize)
            {
                return _innerHandleDictionary.ContainsKey(handle);
            }
        }

        /// <summary>
        /// Obtains a new handle.
        /// </summary>
        protected int ObtainNewHandle()
        {
            // The predicate rejects any value that is already a key, so a handle still in use is
            // never handed out again; each test takes the lock on its own.
            return _cookieManager.NextCookieValueThat((h) => !IsEventSubscriptionHandleTaken(h));
        }

        private int GetInnerHandle(int handle)
        {
            // Callers hold the lock when they call this; a handle that was never mapped or was
            // already unsubscribed throws ArgumentException instead of reaching the inner client.
            if (!_innerHandleDictionary.TryGetValue(handle, out int innerHandle))
                throw new ArgumentException("Event subscription handle is invalid in handle remapper for OPC Alarms&Events.");
            return innerHandle;
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private readonly CookieManager _cookieManager;
        /// <summary>
        /// Keys are the handles given to callers, and values are the inner client's handles for the
        /// same subscriptions.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private readonly Dictionary<int, int> _innerHandleDictionary = new Dictionary<int, int>();
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private readonly object _serialize = new object();

        #region ObjectInvariant

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        #endregion

    }
}
