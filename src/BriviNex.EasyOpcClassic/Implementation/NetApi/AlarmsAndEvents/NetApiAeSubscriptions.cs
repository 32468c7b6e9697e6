/*
 * Manages alarms-and-events subscriptions on one OPC AE server for one subscription set. Client
 * event subscriptions (items keyed by handle) are grouped by their subscription parameters, each
 * group is attached to a matching server subscription that is reused or created, and server
 * notifications are turned into EasyAENotificationEventArgs for each item's callback. The public
 * ModifyItems and RefreshEvents only check state and pass work to AddTask; the queued workers run
 * under PrivateActionLock and queue failed items again after TopicRetrialDelay. Two base-class
 * maps hold the shared state: SubscribedObjectsByHandles and SubscribedObjectsBySubscription,
 * which is locked on itself around each update here. Events are gathered in a NetApiCacheEventArgs
 * and sent with one RaiseMessages call per operation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using Opc.Ae;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Collections.Generic;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Collections.Generic.Internal;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.OperationModel;
using BriviNex.EasyOpc.AlarmsAndEvents;
using BriviNex.EasyOpc.AlarmsAndEvents.OperationModel;
using BriviNex.EasyOpc.Implementation.NetApi.DataAccess;

namespace BriviNex.EasyOpc.Implementation.NetApi.AlarmsAndEvents
{
    /// <summary>
    /// Fills in the generic subscription base with the AE types: the server wrapper, the client's
    /// and the internal per-item arguments, the server subscription wrapper, and the notification
    /// event arguments and handler.
    /// </summary>
    internal class NetApiAeSubscriptions
        : NetApiSubscriptions<NetApiAeSubscriptions, NetApiOpcAeServer, EasyAEEventsSubscriptionArguments,
            NetApiAeEventsSubscriptionArguments, NetApiOpcAeSubscription, EasyAENotificationEventArgs
            , EasyAENotificationEventHandler>
    {
        /// <summary>
        /// Mask bit for changing the active state of a subscription.
        /// </summary>
        private const int ActiveStateMask = 4;

        /// <summary>
        /// Mask bit for changing the buffer time of a subscription.
        /// </summary>
        private const int BufferTimeStateMask = 8;

        /// <summary>
        /// Cache for <see cref="EventNotification"/> signalling that refresh operation is complete
        /// </summary>
        [NotNull]        
        private readonly EventNotification _completeMessageNotification = new EventNotification();

        /// <summary>
        /// Every dependency except subscriptionSetId goes through Check.PassThroughNonNull before
        /// it reaches the base constructor.
        /// </summary>
        public NetApiAeSubscriptions(Guid subscriptionSetId, [NotNull] ServerDescriptor serverDescriptor,
            [NotNull] INetApiEasyClientWithHandler<EasyAENotificationEventArgs, EasyAENotificationEventHandler>
                netApiEasyClient, [NotNull] NetApiSubscriptionHandleManager<NetApiAeSubscriptions> subscriptionHandleManager,
            [NotNull] NetApiOpcServerCache<NetApiOpcAeServer> opcServerCache, [NotNull] Action<INetApiSubscriptions> subscriptionCanceled)
            : base(subscriptionSetId, Check.PassThroughNonNull(serverDescriptor, "serverDescriptor"),
                Check.PassThroughNonNull(netApiEasyClient, "netApiEasyClient"),
                Check.PassThroughNonNull(subscriptionHandleManager, "subscriptionHandleManager"),
                Check.PassThroughNonNull(opcServerCache, "opcServerCache"),
                Check.PassThroughNonNull(subscriptionCanceled, "subscriptionCanceled"))
        {
        }              

        /// <summary>
        /// Modifies items
        /// </summary>         
        /// <param name="argumentsArray">
        /// An array of <see cref="NetApiAeEventsSubscriptionArguments"/> objects containing data about items which should be modified.</param>
        public void ModifyItems([ItemNotNull, NotNull] NetApiAeEventsSubscriptionArguments[] argumentsArray)
        {
            // These checks run without the lock so a disposed or canceled instance returns at
            // once; they are repeated inside the lock because either flag can change before the
            // lock is taken.
            if(Disposed) return;                        
            if(Canceled) return;                        

            // NetApiSubscriptionLock guards only the update of the stored client arguments; the
            // server-side work runs later in ModifyItems0 under PrivateActionLock.
            lock(NetApiSubscriptionLock)
            {
                if(Disposed) return;               
                if(Canceled) return;                 
            
                foreach(NetApiAeEventsSubscriptionArguments netApiOpcAeEventsArguments in argumentsArray)
                {
                    // First, to LastEasyItemSubscriptionArgumentsByHandles, to make sure we also get the correct values if an item is removed before modification is done.
                    // If an item is not in LastEasyItemSubscriptionArgumentsByHandles, it must have been removed because of error and the error notification 
                    //   is probably in the cache already.
                    EasyAEEventsSubscriptionArguments currentArguments;
                    // An unknown handle is skipped here, but its entry still goes to ModifyItems0,
                    // which looks the handle up again and ignores it there too.
                    if (LastEasyItemSubscriptionArgumentsByHandles.TryGetValue(netApiOpcAeEventsArguments.Handle, out currentArguments))
                    {
                        currentArguments.SubscriptionParameters.Active = netApiOpcAeEventsArguments.Arguments.SubscriptionParameters.Active;
                        // A new AESubscriptionFilter is built from the requested filter instead of
                        // storing the requested filter object itself.
                        currentArguments.SubscriptionParameters.Filter = new AESubscriptionFilter(netApiOpcAeEventsArguments.Arguments.SubscriptionParameters.Filter);
                        currentArguments.SubscriptionParameters.Active = netApiOpcAeEventsArguments.Arguments.SubscriptionParameters.Active;
                    }
                }
                // An empty array queues no work.
                if(argumentsArray.Any())
                {                    
                    // Update at server side
                    AddTask(() => ModifyItems0(argumentsArray), 0);
                }
            }
        }

        /// <summary>
        /// Refreshes events       
        /// </summary>      
        /// <param name="handles">Handles array of items which should be refreshed</param>
        public void RefreshEvents([NotNull] int[] handles)
        {
            if (Disposed) return;
            if (Canceled) return;
            
            lock (NetApiSubscriptionLock)
            {
                if (Disposed) return;
                if (Canceled) return;

                // Handles are not checked here; RefreshEvents0 resolves them later and drops
                // unknown ones.
                if (handles.Any())
                {
                    AddTask(() => RefreshEvents0(handles), 0);
                }
            }
        }
        
        /// <summary>
        /// Groups the items by NetApiAeSubscriptionGlobalParameters, built from each item's
        /// parameters, its RefreshWhenActive flag and the shared link BufferSize. Each group goes
        /// to AddItemsToNewSubscription. The itemsToAdd list serves as both input and retry list:
        /// it is emptied, then refilled with whatever each group list still holds after the add,
        /// and any leftover is queued again through AddTask after TopicRetrialDelay.
        /// </summary>
        protected override void AddObjects(IList<NetApiAeEventsSubscriptionArguments> itemsToAdd)
        {
            // Same two-step check as in ModifyItems: first without the lock, then again once
            // PrivateActionLock is held.
            if (Canceled || Disposed) return;

            lock(PrivateActionLock)
            {
                if (Canceled || Disposed) return;
             
                // Group by activity parameters
                MultipleItemsForOneKeyDictionary<NetApiAeSubscriptionGlobalParameters,
                    NetApiAeEventsSubscriptionArguments> storage =
                        new MultipleItemsForOneKeyDictionary<NetApiAeSubscriptionGlobalParameters,
                            NetApiAeEventsSubscriptionArguments>();

                // Remove invalid items
                for (int i = itemsToAdd.Count - 1; i >= 0; i--)
                {
                    // The loop walks backwards so that RemoveAt does not shift items that have not
                    // been visited yet.
                    NetApiAeEventsSubscriptionArguments opcItem = itemsToAdd[i];
                    // Invalid or permanently failed items leave the list here, so they are neither
                    // cached, grouped nor retried.
                    if (opcItem.IsInvalidOrPermanentError())
                    {
                        itemsToAdd.RemoveAt(i);
                    }
                    else
                    {
                        // add to cache
                        if (!SubscribedObjectsByHandles.ContainsKey(opcItem.Handle))
                        {
                            // Only the first object seen for a handle is cached. A later object
                            // with the same handle is still grouped and subscribed, but the map
                            // keeps the earlier one.
                            SubscribedObjectsByHandles.Add(opcItem.Handle, opcItem);
                        }
                        // Reset to None before grouping, so each item starts the add from a
                        // neutral state.
                        opcItem.SubscriptionState = NetApiItemSubscriptionState.None;
                        // Group by activity parameters
                        storage.Add(
                            new NetApiAeSubscriptionGlobalParameters(opcItem.Arguments.SubscriptionParameters,
                                opcItem.Arguments.RefreshWhenActive,
                                NetApiEasyAEClient.SharedParameters.LinkParameters.BufferSize),
                            opcItem);
                    }
                }
                // Cleared so that, after the loop below, the list holds only what each group list
                // still contains after AddItemsToNewSubscription.
                itemsToAdd.Clear();

                NetApiCacheEventArgs<EasyAENotificationEventArgs, EasyAENotificationEventHandler> eventArgs =
                    new NetApiCacheEventArgs<EasyAENotificationEventArgs, EasyAENotificationEventHandler>();
                // create new subscriptions and add items to subscriptions
                foreach (KeyValuePair<NetApiAeSubscriptionGlobalParameters, List<NetApiAeEventsSubscriptionArguments>>
                    pair in storage)
                {
                    List<NetApiAeEventsSubscriptionArguments> list = pair.Value;
                    // AddItemsToNewSubscription clears the group list once the subscription is set
                    // up. It refills the list with detached items if activation or refresh fails,
                    // and leaves the list unchanged if no subscription could be found or created.
                    // AddRange therefore collects exactly the items to retry.
                    AddItemsToNewSubscription(pair.Key, list, eventArgs);
                    itemsToAdd.AddRange(list);
                }
                // Success and error events for all groups are sent together, still under
                // PrivateActionLock.
                RaiseMessages(eventArgs);
            }
            // if some item has not been added, try again later
            if (itemsToAdd.Any())
            {   
                // The same list object is handed to the retry, which clears and refills it in
                // turn. This runs outside PrivateActionLock.
                AddTask(() => AddObjects(itemsToAdd), NetApiEasyClient.TopicRetrialDelay);
            }
        }        

        /// <summary>
        /// Returns true only when the server link is obtained, the server subscription (if there is
        /// one) is canceled, and the wrapper is disposed and removed from
        /// SubscribedObjectsBySubscription. On failure it returns false. This includes an exception
        /// thrown inside the try, which is caught and used like a returned one. In that case the
        /// exception goes to TryCheckException and to EventObjects for every item of the
        /// subscription for which IsSubscribed holds.
        /// </summary>
        protected override bool DestroySubscription(
            NetApiOpcAeSubscription subscription, bool canceling)          
        {            
            // Assigned by GetServer or by the catch on every path before it is read, so no initial
            // value is needed.
            Exception exception;
            try
           { 
                // A failure to get the link skips the cancel call and leads straight to the
                // failure path below.
                NetApiOpcServerLink<NetApiOpcAeServer> netApiOpcServerLink = GetServer(out exception);
                if (exception == null)
                {
                    // Resets the queue callback that AddItemsToNewSubscription set to
                    // Subscription_EventChanged, before the server cancel is requested.
                    subscription.NotificationQueue.ResetCallback();
                    // cancel subscription
                    ISubscription subscriptionObject = subscription.Subscription;
                    // When the wrapper has no server object, nothing is canceled on the server and
                    // only the local cleanup below runs.
                    if (subscriptionObject != null)
                    {
                        netApiOpcServerLink.Server.CancelSubscription(
                            subscriptionObject, subscription.NotificationQueue.Subscription_EventChanged, out exception);
                    }
                }
                // Disposal and removal happen only when both the link lookup and the cancel
                // succeeded. Otherwise the wrapper stays in the map, so its items can still be
                // found for the error report below.
                if (exception == null)
                {
                    // dispose if all succeeded
                    subscription.Subscription?.Dispose();
                                            
                    lock (SubscribedObjectsBySubscription)
                    {
                        SubscribedObjectsBySubscription.Remove(subscription);
                    }

                    // destroy successful
                    return true;
                }
            }            
            catch(Exception ex)
            {
                exception = ex;
            }
            
            // Reached only on failure, whether the exception was returned by a call or thrown and
            // caught above.
            INetApiEasyClientExtension.TryCheckException(NetApiEasyClient, exception);
            // destroy failed
            // report error for all affected items
            List<NetApiAeEventsSubscriptionArguments> eventsToEvent = new List<NetApiAeEventsSubscriptionArguments>();
            NetApiAeEventsSubscriptionArguments[] netApiAeEventsSubscriptionArguments = null;
            // The map lock is held only to copy the item list, so the items can be walked after
            // the lock is released.
            lock (SubscribedObjectsBySubscription)
            {
                List<NetApiAeEventsSubscriptionArguments> list;
                if (SubscribedObjectsBySubscription.TryGetValue(subscription, out list))
                {
                    netApiAeEventsSubscriptionArguments = list.ToArray();
                }
            }
            if (netApiAeEventsSubscriptionArguments != null)
            {
                foreach (NetApiAeEventsSubscriptionArguments opcEvents in netApiAeEventsSubscriptionArguments)
                {
                    // Only items for which IsSubscribed holds receive the error.
                    if (opcEvents.IsSubscribed())
                    {
                        eventsToEvent.Add(opcEvents);
                    }
                }
            }
            // Report error to event
            // subscription has been destroyed in previous steps
            // Event items
            EventObjects(eventsToEvent, exception, canceling);
            // failed            
            return false;
        }

        /// <summary>
        /// Reports errors for the given items. When commonException is set, every item gets that
        /// error and keeps its state. Without one, only items in PermanentErrorToEvent that hold an
        /// Exception are reported, and they move to PermanentError so the same error is sent once.
        /// The canceling flag lets this run while Canceled is set, which DestroySubscription uses
        /// during teardown.
        /// </summary>
        protected override void EventObjects(IList<NetApiAeEventsSubscriptionArguments> objectsToEvent,
            Exception commonException, bool canceling)
        {
            // && binds tighter than ||, so this reads (Canceled && !canceling) || Disposed. A
            // canceling call passes while Canceled is set; Disposed always stops the call.
            if (Canceled && !canceling || Disposed) return;            

            lock(PrivateActionLock)
            {
                if (Canceled && !canceling || Disposed) return;

                NetApiCacheEventArgs<EasyAENotificationEventArgs, EasyAENotificationEventHandler> eventArgs =
                    new NetApiCacheEventArgs<EasyAENotificationEventArgs, EasyAENotificationEventHandler>();
                // Items are visited from last to first, so their events enter the batch in reverse
                // list order.
                for (int i = objectsToEvent.Count - 1; i >= 0; i--)
                {
                    NetApiAeEventsSubscriptionArguments opcItem = objectsToEvent[i];
                    // While canceled, items are not put back into the handle map; otherwise an
                    // item missing from the map is added so later lookups find it.
                    if (!Canceled && !SubscribedObjectsByHandles.ContainsKey(opcItem.Handle))
                    {
                        SubscribedObjectsByHandles.Add(opcItem.Handle, opcItem);
                    }

                    // A common error takes precedence: the item's own stored exception and state
                    // are not looked at.
                    if (commonException != null)
                    {
                        RaiseMessage(opcItem, commonException, eventArgs);
                        continue;
                    }
                    // Both conditions are needed. An item in PermanentErrorToEvent without an
                    // Exception is skipped and keeps its state.
                    if (opcItem.Exception != null && opcItem.SubscriptionState == NetApiItemSubscriptionState.PermanentErrorToEvent)
                    {
                        RaiseMessage(opcItem, opcItem.Exception, eventArgs);
                        opcItem.SubscriptionState = NetApiItemSubscriptionState.PermanentError;
                    }
                }
                RaiseMessages(eventArgs);
            }
        }

        /// <summary>
        /// Reacts to server status events. A disconnect invalidates the subscriptions. A good
        /// status optionally restores them and then returns. A bad status that actually changed
        /// sends its StatusException to every item for which CanRaiseEvent holds. A bad status that
        /// did not change returns without any event, so the same error is not repeated for each
        /// status report.
        /// </summary>
        protected override void OnServerStatusChanged(object sender, NetApiOpcServerStatusEventArgs e)
        {
            // On disconnect item subscriptions get canceled or are not working
            if (e.ServerDisconnected)
            {
                // Checked before the status itself, so an event that reports both a disconnect and
                // a good status with RestoreSubscription first invalidates and then restores.
                InvalidateSubscriptions();
            }
            if (e.ServerStatus.IsOk)
            {
                if (e.RestoreSubscription)
                {
                    RestoreSubscriptions();
                }
                return;
            }
            // A repeated bad status stops here; only a change of status leads to per-item error
            // events.
            if (!e.ServerStatusChanged)
            {
                return;
            }            
            // Read before the Canceled/Disposed checks. The same exception instance goes to each
            // eligible item.
            Exception exception = e.ServerStatus.StatusException;

            if (Canceled || Disposed) return;            

            lock(PrivateActionLock)
            {
                if (Canceled || Disposed) return;

                NetApiCacheEventArgs<EasyAENotificationEventArgs, EasyAENotificationEventHandler> eventArgs =
                    new NetApiCacheEventArgs<EasyAENotificationEventArgs, EasyAENotificationEventHandler>();
                // The whole handle map is walked under PrivateActionLock, so every eligible item
                // gets the error in one batch.
                foreach (KeyValuePair<int, NetApiAeEventsSubscriptionArguments> pair in SubscribedObjectsByHandles)
                {                    
                    NetApiAeEventsSubscriptionArguments opcItem = pair.Value;
                    if (opcItem.CanRaiseEvent())
                    {                       
                        RaiseMessage(opcItem, exception, eventArgs);
                    }
                }
                RaiseMessages(eventArgs);
            }
        }

        /// <summary>
        /// Works on eventsListToRemove in place. Items that are not subscribed leave the list, and
        /// their handles are freed when freeHandleForSucceeded is true. Subscribed items are kept
        /// and marked WaitForRemove. Each kept item is then marked Removed, taken out of
        /// SubscribedObjectsBySubscription under the map lock, and has Subscription set to null,
        /// after which the list is cleared. No server call is made here.
        /// </summary>
        protected override void RemoveObjectsFromOneSubscription(
            NetApiOpcAeSubscription subscription,
            IList<NetApiAeEventsSubscriptionArguments> eventsListToRemove,
            bool freeHandleForSucceeded,
            NetApiCacheEventArgs<EasyAENotificationEventArgs, EasyAENotificationEventHandler> cacheEventsArgs)
        {
            // Returns before touching the list, so on this path the caller gets the list back
            // unchanged.
            if (Canceled || Disposed) return;
           
            // Remove not added and handle invalid items
            for (int i = eventsListToRemove.Count - 1; i >= 0; i--)
            {
                // The loop walks backwards so that RemoveAt does not skip items.
                NetApiAeEventsSubscriptionArguments opcEvents = eventsListToRemove[i];
                if (opcEvents.IsSubscribed())
                {
                    // WaitForRemove is an intermediate state; the second loop overwrites it with
                    // Removed after detaching the item.
                    opcEvents.SubscriptionState = NetApiItemSubscriptionState.WaitForRemove;
                    continue;
                }
                // Items that are not subscribed leave the list here and are not detached from any
                // subscription below.
                eventsListToRemove.RemoveAt(i);
                if (freeHandleForSucceeded)
                {                    
                    // The value returned by InvalidateHandle is passed to FreeHandle; after this,
                    // IsHandleValid is expected to fail for the item, and RaiseMessage skips such
                    // items.
                    int handle = opcEvents.InvalidateHandle();
                    FreeHandle(handle);               
                }
            }

            if (eventsListToRemove.Any())
            {
                foreach (NetApiAeEventsSubscriptionArguments opcItem in eventsListToRemove)
                {
                    opcItem.SubscriptionState = NetApiItemSubscriptionState.Removed;
                    // disassociate from subscription
                    NetApiOpcAeSubscription currentSubscription = opcItem.Subscription;
                    // An item without a subscription has no list entry to remove, but its
                    // Subscription is still set to null.
                    if (currentSubscription != null)
                    {
                        lock (SubscribedObjectsBySubscription)
                        {                            
                            // Removes only this item from the list mapped to its subscription.
                            SubscribedObjectsBySubscription.Remove(currentSubscription, opcItem);
                        }
                    }
                    opcItem.Subscription = null;                        
                }
                eventsListToRemove.Clear();                                                          
            }
        }
        

        /// <summary>
        /// Determines whether the specified object is equal to the current object. 
        /// </summary>
        /// <returns>
        /// true if the specified object is equal to the current object; otherwise, false. 
        /// </returns>
        /// <param name="obj">The object to compare with the current object. </param><filterpriority>2</filterpriority>
        [MustUseReturnValue]
        public override bool Equals([CanBeNull] object obj)
        {
            // The runtime type must match exactly, so an instance of a derived type never equals
            // an instance of this type. Equality itself is decided by the base Equals.
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != GetType()) return false;
            return Equals((NetApiAeSubscriptions) obj);
        }

        /// <summary>
        /// Serves as a hash function for a particular type. 
        /// </summary>
        /// <returns>
        /// A hash code for the current <see cref="T:System.Object"/>.
        /// </returns>
        /// <filterpriority>2</filterpriority>
        [MustUseReturnValue]
        public override int GetHashCode()
        {
            // Delegates to the base so that the hash code follows the same base-defined equality
            // as Equals.
            return base.GetHashCode();
        }

        protected bool Equals([NotNull] NetApiAeSubscriptions other)
        {
            // Compares through the base class only; this type adds no state of its own to
            // equality.
            return base.Equals(other);
        }

        /// <summary>
        /// Attaches one group of items that share parameters to a server subscription found or
        /// created by FindOrCreateSubscription. It sends each item a completion event, activates a
        /// subscription created inactive, connects the queue callback, and requests a refresh when
        /// the parameters ask for it. On success the list ends empty. If activation or refresh
        /// fails, every item of that subscription is detached, marked AddingErrorToEvent and put
        /// back in the list. If no subscription could be found or created, the list keeps its
        /// items. Items left in the list get an error event.
        /// </summary>
        private void AddItemsToNewSubscription(
            [NotNull] NetApiAeSubscriptionGlobalParameters subscriptionParameters,
            [NotNull]
            [ItemNotNull] IList<NetApiAeEventsSubscriptionArguments> itemsToAdd,
            [NotNull] NetApiCacheEventArgs<EasyAENotificationEventArgs, EasyAENotificationEventHandler> cacheEventArgs)
        {
            // A canceled or disposed instance leaves the list untouched, so the caller's AddRange
            // puts these items back for another try.
            if (Canceled || Disposed)
            {
                return;
            }

            // Every item restarts from None; the steps below set Active or one of the error
            // states.
            for (int i = itemsToAdd.Count - 1; i >= 0; i--)
            {
                itemsToAdd[i].SubscriptionState = NetApiItemSubscriptionState.None;
            }

            if (itemsToAdd.Any())
            {
                // Find subscription with the same properties or create new one
                NetApiOpcAeSubscription netOpcAeSubscription =
                    FindOrCreateSubscription(subscriptionParameters, out Exception exception,
                        out Exception parameterException);
                // Only exception is passed to TryCheckException. A filter conversion error in
                // parameterException is not.
                INetApiEasyClientExtension.TryCheckException(NetApiEasyClient, exception);
                // FindOrCreateSubscription returns null whenever it sets either exception, so
                // netOpcAeSubscription is used only inside this branch.
                if (exception == null && parameterException == null)
                {   // subscription is OK
                    
                    
                    foreach (NetApiAeEventsSubscriptionArguments netOpcAeEvents in itemsToAdd)
                    {
                        // Associate item with subscription
                        netOpcAeEvents.SubscriptionState = NetApiItemSubscriptionState.Active;
                        // An item that still points to another subscription is first removed from
                        // that subscription's list, so it is never listed under two subscriptions.
                        NetApiOpcAeSubscription subscription = netOpcAeEvents.Subscription;
                        if (subscription != null)
                        {
                            lock (SubscribedObjectsBySubscription)
                            {
                                SubscribedObjectsBySubscription.Remove(subscription, netOpcAeEvents);
                            }
                        }
                        netOpcAeEvents.Subscription = netOpcAeSubscription;
                        lock (SubscribedObjectsBySubscription)
                        {
                            SubscribedObjectsBySubscription.Add(netOpcAeSubscription, netOpcAeEvents);
                        }
                        // Passing the shared _completeMessageNotification makes RaiseMessage send
                        // an event that carries only the item's arguments, with no event data.
                        RaiseMessage(netOpcAeEvents, OperationResult.Success, _completeMessageNotification, false, false,
                            cacheEventArgs);
                    }
                    // Activate
                    if (netOpcAeSubscription.ActivateAfterCreate)
                    {
                        // FindOrCreateSubscription creates subscriptions inactive, and they are
                        // switched to active here only after the items are attached.
                        // ActivateAfterCreate is cleared only when the server accepts the change,
                        // so a later group that gets the same subscription tries again.
                        NetApiOpcServerLink<NetApiOpcAeServer> netApiOpcServerLink = GetServer(out exception);
                        if (exception == null)
                        {
                            netApiOpcServerLink.Server.Subscription_ModifyState(netOpcAeSubscription, 
                                ActiveStateMask, new SubscriptionState { Active = true }, out exception);
                            if (exception == null)
                            {
                                netOpcAeSubscription.ActivateAfterCreate = false;
                            }
                        }
                    }                    
                    // Routes this subscription's queued notifications to
                    // Subscription_EventChanged. It is set before Subscription_Refresh is
                    // requested below, and even when activation failed.
                    netOpcAeSubscription.NotificationQueue.SetCallback(Subscription_EventChanged);

                    // Refresh if required                     
                    if (exception == null && subscriptionParameters != null && subscriptionParameters.Active && subscriptionParameters.RefreshWhenActive)
                    {
                        // Refresh is requested only when activation did not fail and the group
                        // asked for both Active and RefreshWhenActive.
                        NetApiOpcServerLink<NetApiOpcAeServer> netApiOpcServerLink = GetServer(out exception);
                        if (exception == null)
                        {
                            netApiOpcServerLink.Server.Subscription_Refresh(netOpcAeSubscription, out exception);
                        }
                    }
                    // Cleared on the assumption of success; the failure branch right below refills
                    // it.
                    itemsToAdd.Clear();

                    // If failed, create new subscription
                    if (exception != null)
                    {                        
                        // All items listed under the subscription are taken back, including any
                        // that earlier groups attached. Each one is detached, marked
                        // AddingErrorToEvent and added to this list for the error report and the
                        // caller's retry.
                        lock (SubscribedObjectsBySubscription)
                        {
                            List<NetApiAeEventsSubscriptionArguments> subscriptionListFromDictionary;
                            if (SubscribedObjectsBySubscription.TryGetValue(netOpcAeSubscription, out
                                subscriptionListFromDictionary))
                            {
                                NetApiAeEventsSubscriptionArguments[] itemsAlreadyAdded = subscriptionListFromDictionary.ToArray();
                                foreach (NetApiAeEventsSubscriptionArguments item in itemsAlreadyAdded)
                                {
                                    item.Subscription = null;
                                    item.SubscriptionState = NetApiItemSubscriptionState.AddingErrorToEvent;
                                    SubscribedObjectsBySubscription.Remove(netOpcAeSubscription, item);
                                }
                                itemsToAdd.AddRange(itemsAlreadyAdded);
                            }
                        }
                    }
                }
                // if failed to add
                if (exception != null || parameterException != null)
                {
                    // With a parameter error the item is marked PermanentErrorToEvent and keeps
                    // that error in Exception. Otherwise it becomes AddingError, unless the branch
                    // above already marked it AddingErrorToEvent.
                    foreach (NetApiAeEventsSubscriptionArguments opcItem in itemsToAdd)
                    {
                        if (parameterException == null)
                        {
                            if (opcItem.SubscriptionState !=
                                NetApiItemSubscriptionState.AddingErrorToEvent)
                            {
                                opcItem.SubscriptionState = NetApiItemSubscriptionState.AddingError;
                            }
                        }
                        else
                        {                            
                            opcItem.SubscriptionState = NetApiItemSubscriptionState.PermanentErrorToEvent;
                            opcItem.Exception = parameterException;
                        }
                        RaiseMessage(opcItem, exception, cacheEventArgs);
                    }
                }
            }
        }

        /// <summary>
        /// Returns the first valid subscription in SubscribedObjectsBySubscription whose requested
        /// or server parameters match, or else creates one on the server. Creation converts the
        /// filter (a failure sets parameterException), converts the returned-attributes map, gets
        /// the server link, and creates the subscription inactive; a failure in either of the last
        /// two steps sets exception. Every failure returns null. A new subscription is added to the
        /// map under a null item before any real item joins it.
        /// </summary>
        [CanBeNull]
        private NetApiOpcAeSubscription FindOrCreateSubscription([NotNull] NetApiAeSubscriptionGlobalParameters requestedParameters,
            [CanBeNull] out Exception exception, [CanBeNull] out Exception parameterException)
        {   
            // Both outs are set first, so each early return leaves them defined and null unless a
            // step failed.
            exception = null;
            parameterException = null;
            // Find            
            lock (SubscribedObjectsBySubscription)
            {
                foreach (NetApiOpcAeSubscription subscription in SubscribedObjectsBySubscription.Keys)
                {
                    // Subscriptions that are not valid are skipped even when their parameters
                    // match, so a new server subscription is created for that group instead.
                    if (subscription.IsValid && subscription.ContainsRequestedOrServerParameters(requestedParameters))
                    {
                        return subscription;
                    }
                }
            }

            // Create
            // Convert parameters
            SubscriptionFilters filters = NetApiEasyToOpcNetApiAe.ToAeSubscriptionFilters(requestedParameters.Filter,
                out parameterException);
            // A filter that cannot be converted stops creation before any server call is made.
            if (parameterException != null)
            {
                return null;
            }
            // Keys and values are narrowed from long to int with ToInt and ToIntArray for the
            // server call. If two keys narrow to the same int, Dictionary.Add throws.
            Dictionary<int, int[]> dictionaryForCategories = new Dictionary<int, int[]>();
            foreach (KeyValuePair<long, long[]> pair in requestedParameters.ReturnedAttributesByCategory)
            {
                dictionaryForCategories.Add(NetApiEasyToOpcNetApi<NetApiOpcAeServer>.ToInt(pair.Key),
                    NetApiEasyToOpcNetApi<NetApiOpcAeServer>.ToIntArray(pair.Value));
            }            
            // Create on server
            NetApiOpcServerLink<NetApiOpcAeServer> netApiOpcServerLink = GetServer(out exception);
            // A failure to get the server link returns null with exception set and
            // parameterException null.
            if (exception != null)
            {
                return null;
            }
            // One Guid serves as the wrapper's SubscriptionId, the queue's id, the server
            // ClientHandle and the subscription Name. Subscription_EventChanged uses this id to
            // match a notification batch to its subscription.
            Guid subscriptionId = Guid.NewGuid();
            NetApiOpcAeEventNotificationsQueue notificationsQueue = new NetApiOpcAeEventNotificationsQueue(subscriptionId);                        
            // Active is always false at creation. The requested activity is kept in
            // activateAfterCreate and applied by AddItemsToNewSubscription after the items are
            // attached.
            SubscriptionState subscriptionState = new SubscriptionState
                {
                    Active = false,
                    MaxSize = requestedParameters.MaxSize,
                    BufferTime = requestedParameters.BufferTime,                    
                    ClientHandle = subscriptionId,
                    KeepAlive = requestedParameters.KeepAlive,
                    Name = subscriptionId.ToString()
                };
            bool activateAfterCreate = requestedParameters.Active;
            // The queue's handler is given to the server, so notifications reach the queue first
            // and are forwarded once AddItemsToNewSubscription sets the queue callback.
            ISubscription serverObject = netApiOpcServerLink.Server.CreateSubscription(
                subscriptionState, filters, dictionaryForCategories,
                notificationsQueue.Subscription_EventChanged, out exception);
            if (exception != null)
            {
                return null;
            }
            // Built from the state actually sent (Active false, the requested BufferTime). The
            // wrapper stores this next to a copy of requestedParameters, so both the requested and
            // the created values can be compared later.
            NetApiAeSubscriptionGlobalParameters parameters = new NetApiAeSubscriptionGlobalParameters(subscriptionState.Active, subscriptionState.BufferTime, requestedParameters.Filter, requestedParameters.ReturnedAttributesByCategory, requestedParameters.RefreshWhenActive, requestedParameters.MaxSize);
            NetApiOpcAeSubscription result = new NetApiOpcAeSubscription(subscriptionId, notificationsQueue,
                new NetApiAeSubscriptionGlobalParameters(requestedParameters), parameters, serverObject) {ActivateAfterCreate = activateAfterCreate};
            
            // Add to list
            lock (SubscribedObjectsBySubscription)
            {
                // The map lock is taken again for the insert; the search lock above was released
                // before the server call.
                SubscribedObjectsBySubscription.Add(result, (NetApiAeEventsSubscriptionArguments)null);
            }
            return result;
        }       

        /// <summary>
        /// Queued worker behind the public ModifyItems. For each known handle whose item is not
        /// invalid or permanently failed, an item that CanBeModified gets the requested parameters
        /// in ParametersToModified and is passed on to the private ModifyItems. An item still
        /// waiting to be added gets the parameters written straight into its arguments, so the
        /// pending add uses them. Unknown handles and other states are ignored.
        /// </summary>
        private void ModifyItems0([ItemNotNull, NotNull] IList<NetApiAeEventsSubscriptionArguments> argumentsArray)
        {
            if (Canceled || Disposed) return;

            lock (PrivateActionLock)
            {
                if (Canceled || Disposed) return;

                List<NetApiAeEventsSubscriptionArguments> itemsToModify = new List<NetApiAeEventsSubscriptionArguments>();
                foreach (NetApiAeEventsSubscriptionArguments netApiOpcAeEventsArguments in argumentsArray)
                {
                    if (SubscribedObjectsByHandles.TryGetValue(netApiOpcAeEventsArguments.Handle,
                        out NetApiAeEventsSubscriptionArguments subscribedItem))
                    {
                        if (!subscribedItem.IsInvalidOrPermanentError())
                        {
                            if (subscribedItem.CanBeModified())
                            {
                                subscribedItem.ParametersToModified =
                                    netApiOpcAeEventsArguments.Arguments.SubscriptionParameters;
                                itemsToModify.Add(subscribedItem);
                            }
                            else
                            {
                                if (subscribedItem.IsWaitingToAdd())
                                {
                                    subscribedItem.Arguments.SubscriptionParameters =
                                        netApiOpcAeEventsArguments.Arguments.SubscriptionParameters;
                                }
                            }
                        }
                    }
                }
                // Resolves to the private IList overload, not the public array one, because the
                // argument is a List.
                ModifyItems(itemsToModify);
            }
        }
        
        /// <summary>
        /// Applies ParametersToModified per server subscription. Items whose new parameters the
        /// subscription already matches stay on it when the batch does not hold every item of the
        /// subscription; all other items are detached and re-added through AddObjects. When the
        /// batch holds all the items and none match, the first parameter group stays and the
        /// subscription itself is changed to those parameters. The remaining groups are re-added.
        /// Groups that fail are retried after TopicRetrialDelay, and DestroyUnusedSubscriptions
        /// runs at the end of each pass.
        /// </summary>
        private void ModifyItems([NotNull] [ItemNotNull] IList<NetApiAeEventsSubscriptionArguments> itemsToModify)
        {
            if (Canceled || Disposed) return;
            
            lock (PrivateActionLock)
            {
                if (Canceled || Disposed) return;

                // Group by subscription
                MultipleItemsForOneKeyDictionary<NetApiOpcAeSubscription, NetApiAeEventsSubscriptionArguments> storage =
                    new MultipleItemsForOneKeyDictionary<NetApiOpcAeSubscription, NetApiAeEventsSubscriptionArguments>();
                for (int i = itemsToModify.Count - 1; i >= 0; i--)
                {
                    // Items without a valid handle, not in a modifiable state, without a
                    // subscription or without pending parameters are dropped, and are not retried.
                    NetApiAeEventsSubscriptionArguments opcItem = itemsToModify[i];
                    if (opcItem.IsHandleValid() && opcItem.CanBeModified() && opcItem.Subscription != null &&
                        opcItem.ParametersToModified != null)
                    {
                        storage.Add(opcItem.Subscription, opcItem);
                    }
                }
                // Cleared after grouping, so from here on the list collects only the items to
                // retry.
                itemsToModify.Clear();

                NetApiCacheEventArgs<EasyAENotificationEventArgs, EasyAENotificationEventHandler> cacheEventArgs =
                    new NetApiCacheEventArgs<EasyAENotificationEventArgs, EasyAENotificationEventHandler>();
                // Modify items
                foreach (KeyValuePair<NetApiOpcAeSubscription, List<NetApiAeEventsSubscriptionArguments>> storagePair in
                    storage)
                {
                    NetApiOpcAeSubscription subscription = storagePair.Key;
                    List<NetApiAeEventsSubscriptionArguments> items = storagePair.Value;
                    // Find different activity parameters to move them to newly created or found subscription
                    MultipleItemsForOneKeyDictionary<NetApiAeSubscriptionGlobalParameters,
                        NetApiAeEventsSubscriptionArguments> newStorage =
                        new MultipleItemsForOneKeyDictionary<NetApiAeSubscriptionGlobalParameters,
                            NetApiAeEventsSubscriptionArguments>();
                    bool createNew = false;
                    List<NetApiAeEventsSubscriptionArguments> notModifiedItems =
                        new List<NetApiAeEventsSubscriptionArguments>();
                    // Items are grouped by their new parameters so that each group can keep or
                    // leave this subscription as a unit.
                    for (int i = items.Count - 1; i >= 0; i--)
                    {
                        NetApiAeEventsSubscriptionArguments opcItem = items[i];
                        if (opcItem.ParametersToModified != null)
                        {
                            // RefreshWhenActive and MaxSize come from the subscription's server
                            // parameters, so only the values in ParametersToModified can make an
                            // item's parameters differ from the subscription's.
                            NetApiAeSubscriptionGlobalParameters param =
                                new NetApiAeSubscriptionGlobalParameters(opcItem.ParametersToModified,
                                    subscription.ServerParameters.RefreshWhenActive,
                                    subscription.ServerParameters.MaxSize);
                            // Items whose new parameters the subscription already matches need no
                            // server change.
                            if (subscription.ContainsRequestedOrServerParameters(param))
                                notModifiedItems.Add(opcItem);
                            else
                                newStorage.Add(param, opcItem);
                        }
                    }
                    // If some item was not modified, create or find new subscription
                    createNew = notModifiedItems.Count > 0;
                    // check if subscription has no other item than the modified ones                 
                    if (!createNew)
                    {
                        // Runs only when no item already matched. If the subscription also holds
                        // items outside this batch, it cannot be reconfigured for the batch
                        // without affecting those items.
                        lock (SubscribedObjectsBySubscription)
                        {
                            if (SubscribedObjectsBySubscription.TryGetValue(subscription,
                                out List<NetApiAeEventsSubscriptionArguments> existingItems))
                            {
                                if (existingItems.Any(subscriptionItem =>
                                    !items.Contains(subscriptionItem)))
                                    // if exists another not modified item
                                    createNew = true;
                            }
                        }
                    }
                    // itemsToMove ends up holding the items that remain on this subscription; all
                    // other items of the batch are detached and re-added below.
                    List<NetApiAeEventsSubscriptionArguments> itemsToMove =
                        new List<NetApiAeEventsSubscriptionArguments>();
                    NetApiAeSubscriptionGlobalParameters newSubscriptionGlobalParameters = null;
                    // When createNew is true, the matching items stay and
                    // newSubscriptionGlobalParameters stays null, so the subscription is not
                    // reconfigured.
                    if (createNew)
                    {
                        // subscription will be newly created
                        itemsToMove = notModifiedItems;
                    }
                    else if (newStorage.Any())
                    {
                        // else try to move item to existing subscription
                        newSubscriptionGlobalParameters = newStorage.ElementAt(0).Key;
                        // Only the first group keeps this subscription, in the dictionary's
                        // enumeration order. Every other group is detached and re-added.
                        itemsToMove = newStorage.ElementAt(0).Value;
                    }

                    // Move proper items to new subscription and modify others                                 
                    List<NetApiAeEventsSubscriptionArguments> itemsToRemove =
                        new List<NetApiAeEventsSubscriptionArguments>(items);
                    // itemsToRemove is every item of this batch except those that stay on the
                    // subscription.
                    itemsToRemove.RemoveRange(itemsToMove);
                    List<NetApiAeEventsSubscriptionArguments> itemsToAdd =
                        new List<NetApiAeEventsSubscriptionArguments>(itemsToRemove);
                    bool modifySubscription = true;
                    // Detaches the leaving items locally. freeHandleForSucceeded is false because
                    // these items keep their handles and are added again.
                    RemoveObjectsFromOneSubscription(subscription, itemsToRemove, false, cacheEventArgs);
                    // Items still in the list after the call are retried as a modification, are
                    // not re-added, and block any change to the subscription in this pass.
                    if (itemsToRemove.Any())
                    {
                        itemsToModify.AddRange(itemsToRemove);
                        itemsToAdd.RemoveRange(itemsToRemove);
                        modifySubscription = false;
                    }

                    // Add to new subscription                            
                    if (itemsToAdd.Any())
                    {
                        foreach (NetApiAeEventsSubscriptionArguments netApiAeEventsSubscriptionArguments in
                            itemsToAdd)
                        {
                            // Each leaving item is prepared before the add is queued; AddObjects
                            // then groups the items as in a fresh add.
                            netApiAeEventsSubscriptionArguments.PreparedToAdd();
                        }
                        AddTask(() => AddObjects(itemsToAdd), 0);
                    }
                    // modify existing subscription
                    if (modifySubscription)
                    {
                        bool canModify = true;
                        if (newSubscriptionGlobalParameters != null)
                        {
                            // Changes the server subscription to the first group's parameters. A
                            // false result keeps that group in itemsToMove, so it is retried.
                            canModify = ModifyItemsForOneSubscription(subscription, newSubscriptionGlobalParameters,
                                cacheEventArgs);
                        }
                        if (canModify)
                        {
                            // On success, or when no change was needed, nothing from this
                            // subscription is retried.
                            itemsToMove.Clear();
                        }
                        itemsToModify.AddRange(itemsToMove);
                    }
                }
                RaiseMessages(cacheEventArgs);
                if (itemsToModify.Any())
                {
                    // The retry calls this same overload with the list of items that failed in
                    // this pass.
                    AddTask(() => ModifyItems(itemsToModify), NetApiEasyClient.TopicRetrialDelay);
                }
                // Runs after every pass, once items may have left their subscriptions.
                DestroyUnusedSubscriptions();
            }
        }               
        /// <summary>
        /// Modifies subscription and items
        /// </summary>
        /// <param name="subscription">Subscription to be modified</param>
        /// <param name="parameters">New subscription parameters</param>
        /// <param name="cacheEventsArgs">Cache for the events to be raised</param>
        private bool ModifyItemsForOneSubscription([NotNull] NetApiOpcAeSubscription subscription,
            [NotNull] NetApiAeSubscriptionGlobalParameters parameters,
            [NotNull] NetApiCacheEventArgs<EasyAENotificationEventArgs, EasyAENotificationEventHandler> cacheEventsArgs)
        {
            // Compares the subscription's server parameters with the requested ones and builds a
            // state mask from the differences. A changed Active adds ActiveStateMask (4) and a
            // changed BufferTime adds BufferTimeStateMask (8), so both together give 12. A
            // different filter reference is converted to server filters. With no mask and no
            // filters, nothing is sent and true is returned. An error in any step reports to every
            // item and returns false.
            if (Canceled || Disposed) return false;
            
            List<NetApiAeEventsSubscriptionArguments> subscribedItemsList;
            // This read takes no lock. A subscription that is missing from the map is treated as
            // having no items, so only the server side is changed.
            if (!SubscribedObjectsBySubscription.TryGetValue(subscription, out subscribedItemsList))
            {
                subscribedItemsList = new List<NetApiAeEventsSubscriptionArguments>();
            }            

            bool stateChanged = false;
            bool bufferTimeChanged = false;
            SubscriptionState updateState = new SubscriptionState();
            int updateStateMask = 0;
            SubscriptionFilters filters = null;            

            // Example: server Active false, requested true, same BufferTime: the mask is 4, and
            // only updateState.Active is set.
            if (subscription.ServerParameters.Active != parameters.Active)
            {
                updateStateMask += ActiveStateMask;                
                updateState.Active = parameters.Active;
                stateChanged = true;
            }
            if (subscription.ServerParameters.BufferTime != parameters.BufferTime)
            {
                updateStateMask += BufferTimeStateMask;
                updateState.BufferTime = parameters.BufferTime;
                bufferTimeChanged = true;
            }
            Exception exception = null;
            // Filters are compared by reference. Conversion happens only when they differ, and a
            // conversion error skips all server calls, is reported to the items and returns false.
            if (subscription.ServerParameters.Filter != parameters.Filter)
            {
                filters = NetApiEasyToOpcNetApiAe.ToAeSubscriptionFilters(parameters.Filter, out exception);
            }
            if (exception == null)
            {                
                // Item arguments take the new values before any server call; the failure path
                // below may put the server values back.
                foreach (NetApiAeEventsSubscriptionArguments item in subscribedItemsList)
                {
                    parameters.SetToParameters(item.Arguments.SubscriptionParameters);
                }                                
                // Commit to server
                bool hasToRefresh = true;
                if (updateStateMask != 0 || filters != null)
                {
                    NetApiOpcServerLink<NetApiOpcAeServer> netApiOpcServerLink = GetServer(out exception);
                    if (exception == null)
                    {
                        if (updateStateMask != 0)
                        {
                            // changedAttributes holds what the server reports back. The requested
                            // state and the server-reported state are stored separately, and each
                            // takes the new value only for the fields that changed.
                            SubscriptionState changedAttributes =
                                netApiOpcServerLink.Server.Subscription_ModifyState(
                                    subscription, updateStateMask, updateState, out exception);
                            if (exception == null)
                            {
                                NetApiAeSubscriptionGlobalParameters oldParameters = subscription.ServerParameters;
                                subscription.SetNewParameters(
                                    new NetApiAeSubscriptionGlobalParameters(
                                        stateChanged ? updateState.Active : oldParameters.Active,
                                        bufferTimeChanged ? updateState.BufferTime : oldParameters.BufferTime,
                                        oldParameters.Filter, oldParameters.ReturnedAttributesByCategory,
                                        oldParameters.RefreshWhenActive, oldParameters.MaxSize),
                                    new NetApiAeSubscriptionGlobalParameters(
                                        stateChanged ? changedAttributes.Active : oldParameters.Active,
                                        bufferTimeChanged ? changedAttributes.BufferTime : oldParameters.BufferTime,
                                        oldParameters.Filter, oldParameters.ReturnedAttributesByCategory,
                                        oldParameters.RefreshWhenActive, oldParameters.MaxSize));
                            }
                        }
                        if (exception == null && filters != null)
                        {
                            // Filters are sent only after a successful state change, or when no
                            // state change was needed.
                            netApiOpcServerLink.Server.Subscription_SetFilters(subscription, filters, out exception);
                            if (exception == null)
                            {                            
                                NetApiAeSubscriptionGlobalParameters oldParameters = subscription.ServerParameters;
                                // The same object, parameters.Filter, is stored in both sets, so a
                                // later reference comparison with that filter finds no difference.
                                subscription.SetNewParameters(new NetApiAeSubscriptionGlobalParameters(
                                    oldParameters.Active, oldParameters.BufferTime, parameters.Filter, 
                                    oldParameters.ReturnedAttributesByCategory,
                                    oldParameters.RefreshWhenActive, oldParameters.MaxSize), 
                                    new NetApiAeSubscriptionGlobalParameters(
                                        oldParameters.Active, oldParameters.BufferTime, parameters.Filter, oldParameters.ReturnedAttributesByCategory,                                        
                                        oldParameters.RefreshWhenActive, oldParameters.MaxSize));
                            }
                        }
                        if (exception == null)
                        {
                            // Refresh if activated
                            NetApiAeSubscriptionGlobalParameters objectParameters = subscription.ServerParameters;
                            // Reads the parameters just updated, so a subscription that became
                            // active here is refreshed when it has RefreshWhenActive.
                            if (objectParameters != null && objectParameters.Active && objectParameters.RefreshWhenActive)
                            {
                                netApiOpcServerLink.Server.Subscription_Refresh(subscription, out exception);
                                // server will refresh after
                                hasToRefresh = false;
                            }
                        }
                    }
                }
                // TryCheckException receives the outcome of the server steps; the conversion-error
                // branch below does not call it.
                INetApiEasyClientExtension.TryCheckException(NetApiEasyClient, exception);
                // if state change failed
                if (exception != null)
                {
                    // If did not complete, report to all items
                    foreach (NetApiAeEventsSubscriptionArguments opcItem in subscribedItemsList)
                    {
                        // Items get the subscription's stored server parameters back unless
                        // Subscription_Refresh was already called, even if that call failed.
                        if (hasToRefresh)
                        {
                            subscription.ServerParameters.SetToParameters(opcItem.Arguments.SubscriptionParameters);
                        }
                        RaiseMessage(opcItem, exception, false, cacheEventsArgs);
                    }
                    return false;
                }
            }
            else
            {
                // The filter conversion failed. No server call was made and item arguments were
                // not changed; each item gets the conversion error.
                foreach (NetApiAeEventsSubscriptionArguments opcItem in subscribedItemsList)
                {
                    RaiseMessage(opcItem, exception, false, cacheEventsArgs);
                }
                return false;
            }
            return true;
        }

        /// <summary>
        /// Queued worker behind the public RefreshEvents. It resolves the handles to items and
        /// keeps those that are not invalid or permanently failed and for which CanBeRefreshed
        /// holds. It then passes them to the private RefreshEvents. Unknown handles are skipped.
        /// </summary>
        private void RefreshEvents0([NotNull] int[] handles)
        {
            if (Canceled || Disposed)
            {
                return;
            }
            lock (PrivateActionLock)
            {
                if (Canceled || Disposed)
                {
                    return;
                }

                List<NetApiAeEventsSubscriptionArguments> itemsToRefresh = new List<NetApiAeEventsSubscriptionArguments>();
                foreach (int handle in handles)
                {
                    if (SubscribedObjectsByHandles.TryGetValue(handle, out NetApiAeEventsSubscriptionArguments throwAway))
                    {
                        if (!throwAway.IsInvalidOrPermanentError() && throwAway.CanBeRefreshed())
                        {
                            itemsToRefresh.Add(throwAway);
                        }
                    }
                }

                // Resolves to the private IList overload, because a List does not match the public
                // int[] overload.
                RefreshEvents(itemsToRefresh);
            }
        }

        /// <summary>
        /// Groups the items by subscription, so each server subscription is refreshed once however
        /// many of its items are listed. If getting the server or the refresh fails, every item of
        /// that subscription gets the error and is kept for a retry after TopicRetrialDelay. Items
        /// with an invalid handle, no subscription, or for which CanBeRefreshed fails are dropped
        /// without retry.
        /// </summary>
        private void RefreshEvents([NotNull] [ItemNotNull] IList<NetApiAeEventsSubscriptionArguments> itemsToRefresh)
        {
            if (Canceled || Disposed)
            {
                return;
            }
            lock (PrivateActionLock)
            {
                if (Canceled || Disposed)
                {
                    return;
                }

                // Filter and put in a dictionary so that we get a dictionary with lists
                MultipleItemsForOneKeyDictionary<NetApiOpcAeSubscription, NetApiAeEventsSubscriptionArguments> storage =
                    new MultipleItemsForOneKeyDictionary<NetApiOpcAeSubscription, NetApiAeEventsSubscriptionArguments>();
                for (int i = itemsToRefresh.Count - 1; i >= 0; i--)
                {
                    NetApiAeEventsSubscriptionArguments opcItem = itemsToRefresh[i];
                    if (opcItem.IsHandleValid() && opcItem.CanBeRefreshed() && opcItem.Subscription != null)
                    {
                        storage.Add(opcItem.Subscription, opcItem);
                    }
                }
                // Cleared after grouping, so from here on the list holds only items whose refresh
                // failed.
                itemsToRefresh.Clear();

                NetApiCacheEventArgs<EasyAENotificationEventArgs, EasyAENotificationEventHandler> cacheEventArgs =
                    new NetApiCacheEventArgs<EasyAENotificationEventArgs, EasyAENotificationEventHandler>();
                // Refresh for particular subscription
                foreach (KeyValuePair<NetApiOpcAeSubscription, List<NetApiAeEventsSubscriptionArguments>> storagePair in
                    storage)
                {
                    NetApiOpcAeSubscription subscription = storagePair.Key;
                    List<NetApiAeEventsSubscriptionArguments> items = storagePair.Value;
                    // The server link is fetched again for each subscription, so one failure does
                    // not stop the refresh of the others.
                    NetApiOpcServerLink<NetApiOpcAeServer> netApiOpcServerLink = GetServer(out Exception exception);
                    if (exception == null)
                    {
                        netApiOpcServerLink.Server.Subscription_Refresh(subscription, out exception);
                    }
                    if (exception != null)
                    {
                        // The failed items are kept for the retry below.
                        itemsToRefresh.AddRange(items);
                        foreach (NetApiAeEventsSubscriptionArguments opcItem in items)
                        {
                            RaiseMessage(opcItem, exception, false, cacheEventArgs);
                        }
                    }
                }
                RaiseMessages(cacheEventArgs);
                if (itemsToRefresh.Any())
                {
                    AddTask(() => RefreshEvents(itemsToRefresh), NetApiEasyClient.TopicRetrialDelay);
                }
            }
        }        

        /// <summary>
        /// Adds the event to the batch when one is given; otherwise the client raises it at once.
        /// Every RaiseMessage overload in this class ends here, and the item's own Callback is
        /// passed along with the event.
        /// </summary>
        private void RaiseMessage([NotNull] NetApiAeEventsSubscriptionArguments opcEvents, [NotNull] EasyAENotificationEventArgs e,
            [CanBeNull] NetApiCacheEventArgs<EasyAENotificationEventArgs, EasyAENotificationEventHandler> cacheEventArgs)
        {            
            if (cacheEventArgs != null)
            {
                cacheEventArgs.Add(e, opcEvents.Arguments.Callback);
            }
            else
            {
                ((INetApiEasyClientWithHandler<EasyAENotificationEventArgs, EasyAENotificationEventHandler>)NetApiEasyClient)
                    .RaiseMessage(e, opcEvents.Arguments.Callback);
            }
        }

        /// <summary>
        /// Turns one result and notification into up to four events for the item, in this order. An
        /// error event is sent when the result failed. A plain event is sent when notification is
        /// the shared _completeMessageNotification. An event with AEEventData is sent for any other
        /// non-null notification. A RefreshComplete event is sent when refreshComplete is true.
        /// Nothing is raised for an item whose handle is no longer valid.
        /// </summary>
        private void RaiseMessage([NotNull] NetApiAeEventsSubscriptionArguments opcEvents, [NotNull] OperationResult operationResult, [CanBeNull] EventNotification notification, bool refresh, bool refreshComplete, [CanBeNull] NetApiCacheEventArgs<EasyAENotificationEventArgs, EasyAENotificationEventHandler> cacheEventArgs)
        {
            // Check opc events ID, Raising event after remove could cause hanging
            if (!opcEvents.IsHandleValid())
            {
                return;
            }
            if (!operationResult.Succeeded)
            {
                EasyAENotificationEventArgs eventArgs = new EasyAENotificationEventArgs(opcEvents.Arguments)
                {
                    Exception = operationResult.Exception,
                    Diagnostics = new ExceptionCollection(operationResult.Diagnostics)
                };
                RaiseMessage(opcEvents, eventArgs, cacheEventArgs);
            }
            bool refreshDone = false;
            if (ReferenceEquals(notification,_completeMessageNotification))
            {
                refreshDone = true;
                EasyAENotificationEventArgs eventArgs = new EasyAENotificationEventArgs(opcEvents.Arguments);                
                RaiseMessage(opcEvents, eventArgs, cacheEventArgs);
            }
            // Null strings from the server become empty strings, and both times pass through
            // ToUniversalTimeAndFixLimit1601. The NewState bits 1, 2 and 4 become the three state
            // flags in argument order; for example NewState 5 (1 + 4) makes the first and third
            // flags true and the second false. ReturnedAttributesByCategory is used to match the
            // notification's attribute values to the item's requested attributes.
            if(!refreshDone && notification != null)
            {                
                // Create event data structure
                AEEventData eventData = new AEEventData(notification.SourceID ?? "",
                    NetApiEasyToOpcNetApi<NetApiOpcAeServer>.ToUniversalTimeAndFixLimit1601(notification.Time), notification.Message ?? "",
                    NetApiEasyToOpcNetApiAe.ToAEEventType(notification.EventType), NetApiEasyToOpcNetApiAe.ToAECategoryId(notification.EventCategory),                    
                    notification.Severity,
                    NetApiEasyToOpcNetApiAe.ToAEAttributeValueDictionary(notification.EventCategory, opcEvents.Arguments.SubscriptionParameters.ReturnedAttributesByCategory, notification.Attributes),
                    notification.ConditionName ?? "", notification.SubConditionName ?? "",
                    (notification.NewState & 1) != 0, (notification.NewState & 2) != 0, (notification.NewState & 4) != 0,
                    NetApiEasyToOpcNetApiDa.ToDAQuality(notification.Quality),
                    notification.AckRequired, NetApiEasyToOpcNetApi<NetApiOpcAeServer>.ToUniversalTimeAndFixLimit1601(notification.ActiveTime),
                    NetApiEasyToOpcNetApi<NetApiOpcAeServer>.ToLong(notification.Cookie), notification.ActorID ?? "");
                // Create event arguments
                EasyAENotificationEventArgs eventArgs = new EasyAENotificationEventArgs(opcEvents.Arguments)
                {
                    Refresh = refresh,
                    EventData = eventData,
                    EnabledChanged = (notification.ChangeMask & 4) != 0,
                    ActiveChanged = (notification.ChangeMask & 1) != 0,
                    AcknowledgedChanged = (notification.ChangeMask & 2) != 0,
                    QualityChanged = (notification.ChangeMask & 8) != 0,
                    SeverityChanged = (notification.ChangeMask & 16) != 0,
                    SubconditionChanged = (notification.ChangeMask & 32) != 0,
                    MessageChanged = (notification.ChangeMask & 64) != 0,
                    AttributeChanged = (notification.ChangeMask & 128) != 0,
                    ChangeMask = NetApiEasyToOpcNetApi<NetApiOpcAeServer>.ToShort(notification.ChangeMask)
                };
                // The flags above test single ChangeMask bits: 1 active, 2 acknowledged, 4
                // enabled, 8 quality, 16 severity, 32 subcondition, 64 message, 128 attribute. For
                // example, ChangeMask 3 sets ActiveChanged and AcknowledgedChanged. The whole mask
                // is also passed on after ToShort.
                RaiseMessage(opcEvents, eventArgs, cacheEventArgs);
            }
            if (refreshComplete)
            {
                // refresh is copied as well, so the completion event carries the Refresh flag of
                // the batch it ends.
                EasyAENotificationEventArgs eventArgs =
                    new EasyAENotificationEventArgs(opcEvents.Arguments) {Refresh = refresh, RefreshComplete = refreshComplete};
                RaiseMessage(opcEvents, eventArgs, cacheEventArgs);
            }
        }

        /// <summary>
        /// Callback set on each subscription's notification queue. It finds the subscription whose
        /// SubscriptionId matches the batch, copies its item list under the map lock, and sends one
        /// event per notification to each item for which CanRaiseEvent holds. When LastRefresh is
        /// set, each item then also gets a closing RefreshComplete event. A null or empty
        /// notification list sends only that closing event, and only when LastRefresh is set. All
        /// events go out in one RaiseMessages call.
        /// </summary>
        private void Subscription_EventChanged([NotNull] NetApiOpcAeEventNotifications notifications)
        {
            NetApiAeEventsSubscriptionArguments[] items = null;
            lock (SubscribedObjectsBySubscription)
            {
                foreach (KeyValuePair<NetApiOpcAeSubscription, List<NetApiAeEventsSubscriptionArguments>> pair in
                    SubscribedObjectsBySubscription)
                {
                    if (pair.Key.SubscriptionId == notifications.SubscriptionId)
                    {
                        // The list is copied so it can be walked after the map lock is released.
                        items = pair.Value.ToArray();
                        // The scan stops at the first matching subscription; a batch with an
                        // unknown id leads to an empty RaiseMessages call.
                        break;
                    }
                }
            }
            NetApiCacheEventArgs<EasyAENotificationEventArgs, EasyAENotificationEventHandler> cacheEventArgs =
                new NetApiCacheEventArgs<EasyAENotificationEventArgs, EasyAENotificationEventHandler>();
            if (items != null)
            {
                foreach (NetApiAeEventsSubscriptionArguments opcItem in items)
                {
                    if (opcItem.CanRaiseEvent())
                    {
                        if (notifications.Notifications != null && notifications.Notifications.Any())
                        {
                            foreach (EventNotification notification in notifications.Notifications)
                            {
                                RaiseMessage(opcItem, OperationResult.Success, notification, notifications.Refresh, false, cacheEventArgs);
                            }
                            if (notifications.LastRefresh)
                            {
                                // Sent once per item after all its notifications. The null
                                // notification means that only the RefreshComplete event is
                                // produced.
                                RaiseMessage(opcItem, OperationResult.Success, null, notifications.Refresh, notifications.LastRefresh, cacheEventArgs);
                            }
                        }
                        else
                        {
                            // With no notifications and LastRefresh false, this call raises no
                            // event at all.
                            RaiseMessage(opcItem, OperationResult.Success, null, notifications.Refresh, notifications.LastRefresh, cacheEventArgs);
                        }
                    }
                }
            }
            RaiseMessages(cacheEventArgs);
        }
        
        private void RaiseMessage([NotNull] NetApiAeEventsSubscriptionArguments opcEvents, [CanBeNull] Exception exception, bool itemNotReturned,
            [CanBeNull] NetApiCacheEventArgs<EasyAENotificationEventArgs, EasyAENotificationEventHandler> cacheEventArgs)
        {
            // A null exception becomes OperationResult.Success and, with no notification and no
            // refresh-complete flag, produces no event. A non-null exception produces a single
            // error event.
            RaiseMessage(opcEvents, exception == null ? OperationResult.Success : new OperationResult(null, exception),
                null, false, false, cacheEventArgs);
        }

        private void RaiseMessage([NotNull] NetApiAeEventsSubscriptionArguments opcItem, [NotNull] Exception exception,
            [CanBeNull] NetApiCacheEventArgs<EasyAENotificationEventArgs, EasyAENotificationEventHandler> cacheEventArgs)
        {
            // Passes false for itemNotReturned and forwards to the overload above.
            RaiseMessage(opcItem, exception, false, cacheEventArgs);
        }
    }
}
