using System;
using System.Collections.Generic;
using System.Diagnostics;

using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Identification;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.DataAccess.OperationModel;

#pragma warning disable 618

// ReSharper disable InconsistentlySynchronizedField

namespace BriviNex.EasyOpc.DataAccess.Implementation
{
    /// <summary>
    /// Hands out its own handles from a cookie manager and maps each one to the inner client's
    /// handle, so callers see handle values independent of the inner client.
    /// </summary>
    [Designable(false)]
    [InheritTesters(false)]
    // ReSharper disable once UnusedMember.Local
    internal class HandleMappingEasyDAClient : ForwardingEasyDAClient
    {
        #region Construction and Destruction

        /// <summary>
        /// Constructor, providing a cookie manager to be used.
        /// </summary>
        public HandleMappingEasyDAClient([NotNull] CookieManager cookieManager, [NotNull] IEasyDAClient innerClient)
            : base(Check.PassThroughNonNull(innerClient, nameof(innerClient)))
        {
            // Ownership of the cookie manager lies with the caller; it may be shared, so handles
            // already in this map are skipped when new ones are obtained.
            _cookieManager = cookieManager;
        }

        /// <summary>
        /// Constructor, creating a <see cref="CookieManager"/> object from the supplied arguments.
        /// </summary>
        /// <param name="offset">Mapped handles will start from the specified offset.</param>
        /// <param name="innerClient">Inner client.</param>
        public HandleMappingEasyDAClient(int offset, [NotNull] IEasyDAClient innerClient)
            : this(CookieManager.Create(offset, true), Check.PassThroughNonNull(innerClient, nameof(innerClient)))
        {
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// <para>Maps handles in <see cref="SubscribeMultipleItems"/> calls.</para>
        /// </summary>
        [NotNull]
        public int[] MappedSubscribeMultipleItems(
            [ElementsNotNull]
            [NotNull]
            Dictionary<int, EasyDAItemSubscriptionArguments> itemSubscriptionArgumentsDictionary)
        {
            // Handle the special case of zero items.
            if (itemSubscriptionArgumentsDictionary.Count == 0)
                return Array.Empty<int>();

            // Calls the base forwarding method, not this class's override, so the supplied keys
            // are used as handles instead of allocating new ones.
            var subscriptionHandles = base.SubscribeMultipleItems(
                System.Linq.Enumerable.ToArray(itemSubscriptionArgumentsDictionary.Values));

            // Keys and values of the same Dictionary, with no changes in between, enumerate in
            // matching order, so key i lines up with inner handle i.
            var clientSubscriptionHandles = System.Linq.Enumerable.ToArray(itemSubscriptionArgumentsDictionary.Keys);

            // Map the handles
            lock (_serialize)
            {
                var length = subscriptionHandles.Length;
                for (var index = 0; index < length; index++)
                {
                    var clientSubscriptionHandle = clientSubscriptionHandles[index];
                    // The indexer overwrites an existing key, so reusing a client handle replaces
                    // its earlier mapping.
                    _innerHandleDictionary[clientSubscriptionHandle] = subscriptionHandles[index];
                }
            }

            return clientSubscriptionHandles;
        }

        #endregion // Public Methods

        #region Overrides of ForwardingEasyDAClient

        /// <summary>
        /// <para>Maps the handle and obtains the item subscription arguments from the inner client.</para>
        /// </summary>
        [Pure]
        public override EasyDAItemSubscriptionArguments GetItemSubscriptionArguments(int handle)
        {
            int innerHandle;
            lock (_serialize)
            {
                // Only the lookup is locked; the inner call runs outside the lock so a slow inner
                // client does not block other mapping operations.
                innerHandle = GetInnerHandle(handle);
            }
            return base.GetItemSubscriptionArguments(innerHandle);
        }

        /// <summary>
        /// <para>Tests whether the specified handle is a known mapped item subscription handle.</para>
        /// </summary>
        [Pure]
        public override bool IsKnownItemSubscriptionHandle(int handle)
        {
            // Only handles in the local map count; an inner handle value passed directly is
            // unknown here.
            lock (_serialize)
                return _innerHandleDictionary.ContainsKey(handle);
        }

        /// <summary>
        /// <para>Obtains new handles first, and supplies them with the call to the <see cref="ForwardingEasyDAClient.SubscribeMultipleItems"/> method
        /// of the inner client.</para>
        /// </summary>
        public override int[] SubscribeMultipleItems(EasyDAItemSubscriptionArguments[] itemSubscriptionArgumentsArray)
        {
            var argumentsDictionary = new Dictionary<int, EasyDAItemSubscriptionArguments>(itemSubscriptionArgumentsArray.Length);
            foreach (var itemSubscriptionArguments in itemSubscriptionArgumentsArray)
            {
                var newHandle = ObtainNewHandle();
                // AddNew is used because ObtainNewHandle skips taken handles, so a duplicate here
                // would mean the cookie manager repeated a value within one batch.
                argumentsDictionary.AddNew(newHandle, itemSubscriptionArguments);
            }
            return MappedSubscribeMultipleItems(argumentsDictionary);
        }

        /// <summary>
        /// <para>Maps handles and supplies the inner entity with mapped handles.</para>
        /// </summary>
        public override void ChangeMultipleItemSubscriptions(
            DAHandleGroupArguments[] argumentsArray)
        {
            DAHandleGroupArguments[] virtualArgumentArray;
            lock (_serialize)
            {
                var count = argumentsArray.Length;
                virtualArgumentArray = new DAHandleGroupArguments[count];
                for (var index = 0; index < count; index++)
                {
                    var clientArguments = argumentsArray[index];
                    var subscriptionHandle = GetInnerHandle(clientArguments.Handle);
                    // Arguments are cloned, not modified, so the caller's objects keep the client
                    // handles they passed in.
                    var arguments = (DAHandleGroupArguments)clientArguments.Clone();
                    arguments.Handle = subscriptionHandle;
                    virtualArgumentArray[index] = arguments;
                }
            }
            // Any unknown handle throws while building the array, before the inner client is
            // called, so either the whole batch goes through or none does.
            base.ChangeMultipleItemSubscriptions(virtualArgumentArray);
        }

        /// <summary>
        /// Maps handles and supplies the inner object with mapped handles.
        /// </summary>
        public override void UnsubscribeMultipleItems(IEnumerable<int> handlesToUnsubscribe)
        {
            List<int> clientHandlesToUnsubscribe;
            List<int> virtualHandlesToUnsubscribe;
            lock (_serialize)
            {
                // ToList forces mapping inside the lock; a lazy Select would otherwise run
                // GetInnerHandle later, outside it.
                clientHandlesToUnsubscribe = System.Linq.Enumerable.ToList(handlesToUnsubscribe);
                virtualHandlesToUnsubscribe = System.Linq.Enumerable.ToList(
                    System.Linq.Enumerable.Select(clientHandlesToUnsubscribe, GetInnerHandle));
            }
            // Mappings for the removed handles are dropped from the local map once the inner
            // client has unsubscribed them.
            base.UnsubscribeMultipleItems(virtualHandlesToUnsubscribe);
            lock (_serialize)
                foreach (var clientHandle in clientHandlesToUnsubscribe)
                    _innerHandleDictionary.Remove(clientHandle);
        }

        /// <summary>
        /// <para>Performs additional housekeeping.</para>
        /// </summary>
        public override void UnsubscribeAllItems()
        {
            // The inner client is cleared first; the local map is cleared only if that succeeds.
            base.UnsubscribeAllItems();
            lock (_serialize)
                _innerHandleDictionary.Clear();
        }

        #endregion

        #region Protected Methods

        [NotNull]
        protected IEnumerable<int> GetItemSubscriptionHandles()
        {
            lock (_serialize)
                return _innerHandleDictionary.Keys;
        }

        protected virtual bool IsItemSubscriptionHandleTaken(int handle)
        {
            lock (_serialize)
                return _innerHandleDictionary.ContainsKey(handle);
        }

        protected int ObtainNewHandle()
        {
            // Handles still mapped are skipped, so a new handle never replaces a live
            // subscription's mapping.
            return _cookieManager.NextCookieValueThat(
                handle => !IsItemSubscriptionHandleTaken(handle));
        }

        /// <summary>
        /// Remaps the handle.
        /// </summary>
        /// <param name="oldHandle">The handle that needs to be replaced.</param>
        /// <param name="newHandle">The new handle that will replace it.</param>
        protected void RemapHandle(int oldHandle, int newHandle)
        {
            lock (_serialize)
            {
                // Throws if oldHandle is unknown, and AddNew fails if newHandle is already mapped;
                // in both cases the lock is released as the exception leaves.
                var innerHandle = _innerHandleDictionary[oldHandle];
                _innerHandleDictionary.RemoveExisting(oldHandle);
                _innerHandleDictionary.AddNew(newHandle, innerHandle);
            }
        }

        #endregion

        #region Private Methods

        private int GetInnerHandle(int handle)
        {
            // Callers must hold _serialize; this method does not lock by itself.
            if (!_innerHandleDictionary.TryGetValue(handle, out var innerHandle))
                throw new ArgumentException($"Item subscription handle {handle} is unknown in handle mapping OPC Data Access client.");
            return innerHandle;
        }

        #endregion

        #region Private Constants and Fields

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private readonly CookieManager _cookieManager;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private readonly Dictionary<int, int> _innerHandleDictionary = new();

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private readonly object _serialize = new();

        #endregion

        #region ObjectInvariant

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        #endregion
    }
}
