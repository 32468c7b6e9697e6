/*
 * Exposes several member Alarms&Events clients as one IEasyAEClient. Each member, plus a fallback
 * client for unsupported technologies, is wrapped in a HandleMappingEasyAEClient kept in a
 * dictionary keyed by the member. Calls that name a server go through the wrapper of the first
 * member whose technologies overlap the server's. Calls that name a handle go to whichever wrapper
 * reports knowing that handle. Server browsing instead runs in parallel on members chosen per
 * requested technology, and merges their results. AfterAdd and BeforeRemove keep the wrappers,
 * their event hookups and the notification merger in step with the member set.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Algorithms.Internal;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Collections.Generic.Internal;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Composition;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Identification;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Threading;
using BriviNex.BaseLib.Threading.Extensions;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.ValueDomains;
using BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace;
using BriviNex.EasyOpc.AlarmsAndEvents.Internal;
using BriviNex.EasyOpc.AlarmsAndEvents.OperationModel;
using BriviNex.EasyOpc.OperationModel;
using BriviNex.BaseLib.Algorithms;
// ReSharper disable CheckNamespace

namespace BriviNex.EasyOpc.AlarmsAndEvents.Implementation
{
    /// <remarks>
    /// This class implements the <see cref="IEasyAEClient"/> interface by delegating each operation to the
    /// composed client that supports the technology of the server involved.
    /// </remarks>
    /// <exclude/>
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [ToolboxItem(false)]
    internal class EasyAEClientCompositor : InterfaceCompositorBase<IEasyAEClient>, IEasyAEClient, IDisposable, IServiceProvider
    {
        // -----------------------------------------------------------------
        #region Constructors and destructor

        public EasyAEClientCompositor()
        {
            // All wrappers are built with this one cookie manager instance, so they draw on shared
            // state rather than each having their own.
            _cookieManager = CookieManager.Create(974000000, true);
            // The merger is handed the live member collection and pulls from each member's own
            // PullMultipleNotifications, not from the wrappers.
            _notificationPullMerger = new PullMerger<IEasyAEClient, EasyAENotificationEventArgs>(Interfaces,
                (client, count, timeout) => client.PullMultipleNotifications(count, timeout));
            // The fallback client is wrapped here and never passes through AfterAdd. FindClient
            // can substitute it and still find a dictionary entry when withHandleMapping is true.
            // It also takes part in handle lookups and UnsubscribeAllEvents.
            AddHandleMappingClient(_technologyUnsupportedClient);
        }


        // ------------------------------------------------------------------


        ~EasyAEClientCompositor()
        {
            // A finalizer run passes false, so the merger is left alone and only the disposed flag
            // is set.
            Dispose(false);
        }

        #endregion


        // -----------------------------------------------------------------
        #region Interface IDisposable Members

        public void Dispose()
        {
            // Explicit disposal disposes the merger, then suppresses the finalizer so cleanup does
            // not run a second time.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion


        // -----------------------------------------------------------------
        #region Interface IServiceProvider Members

        [CanBeNull]
        object IServiceProvider.GetService([NotNull] Type serviceType)
        {
            // Asking for IEasyAEClient returns the compositor itself; any other type goes to the
            // overridable GetService, which returns null in this class.
            if (serviceType == typeof(IEasyAEClient))
            {
                return this;
            }

            return GetService(serviceType);
        }

        #endregion


        // -----------------------------------------------------------------
        #region IEasyAEClient Members

        [ValueLimits(0, int.MaxValue)]
        public int PullNotificationQueueCapacity
        {
            get { return _pullNotificationQueueCapacity; }
            // The value is stored and copied to each member present at the time of the set. The
            // getter returns the stored value, which starts at 0, and does not read it back from
            // members.
            set
            {
                _pullNotificationQueueCapacity = value;
                foreach (IEasyAEClient client in Interfaces)
                {
                    client.PullNotificationQueueCapacity = value;
                }
            }
        }


        // ------------------------------------------------------------------


        public OpcTechnologies SupportedTechnologies
        {
            // ORs the flags of every member, starting from None, so an empty composite reports
            // None.
            get { return Interfaces.Aggregate(OpcTechnologies.None, (current, client) => current | client.SupportedTechnologies); }
        }


        // ------------------------------------------------------------------


        public EasyAEEventsSubscriptionArguments GetEventsSubscriptionArguments(int handle)
        {
            // Held so that handle lookups cannot interleave with subscribe or unsubscribe calls on
            // the same wrappers. SelectClient throws ArgumentException when no wrapper knows the
            // handle.
            lock (_synchronizeEventsSubscriptions)
            {
                return SelectClient(handle).GetEventsSubscriptionArguments(handle);
            }
        }


        // ------------------------------------------------------------------


        public bool IsKnownEventsSubscriptionHandle(int handle)
        {
            lock (_synchronizeEventsSubscriptions)
            {
                // True when any wrapper, the fallback's included, claims the handle; unlike
                // SelectClient this does not throw for an unknown handle.
                return FindClient(handle) != null;
            }
        }


        // ------------------------------------------------------------------


        public AEConditionState GetConditionState(ServerDescriptor serverDescriptor, AENodeDescriptor sourceDescriptor, string conditionName, long[] attributes)
        {
            // This call and the other server-based calls below are routed by the server's
            // technology through the chosen member's wrapper, and they take no lock.
            return SelectClient(serverDescriptor, true).GetConditionState(serverDescriptor, sourceDescriptor, conditionName, attributes);
        }


        // ------------------------------------------------------------------


        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ArgumentOutOfRangeException))]
        [Throws(typeof(OpcException))]
        public void AcknowledgeCondition(ServerDescriptor serverDescriptor, AENodeDescriptor sourceDescriptor, string conditionName, DateTime activeTime,
            [ValueLimits(0L, 4294967295L)] long cookie, string acknowledgerId, string comment)
        {
            SelectClient(serverDescriptor, true).AcknowledgeCondition(serverDescriptor, sourceDescriptor, conditionName, activeTime, cookie, acknowledgerId, comment);
        }


        // ------------------------------------------------------------------


        public ServerElementCollection BrowseServers([ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] string location, OpcTechnologies technologies)
        {
            // Xml is browsed only when it is requested alone. For example, a mask holding Xml plus
            // one other flag is reduced to that other flag before any member is chosen.
            if (technologies.HasFlag(OpcTechnologies.Xml) && technologies != OpcTechnologies.Xml)
            {
                technologies &= ~OpcTechnologies.Xml;
            }

            var clientTechnologiesList = new List<KeyValuePair<IEasyAEClient, OpcTechnologies>>();
            if (technologies != OpcTechnologies.None)
            {
                // Members are visited in collection order, and each member gets only the requested
                // technologies it supports that no earlier member claimed. Example: requested Y|Z,
                // member A supports X|Y, member B supports Y|Z, so A browses Y and B browses Z.
                foreach (IEasyAEClient client in Interfaces)
                {
                    OpcTechnologies clientTechnologies = client.SupportedTechnologies & technologies;
                    if (clientTechnologies == OpcTechnologies.None)
                    {
                        continue;
                    }

                    clientTechnologiesList.Add(new KeyValuePair<IEasyAEClient, OpcTechnologies>(client, clientTechnologies));
                    // Removing the claimed flags ensures that no technology is browsed by two
                    // members.
                    technologies &= ~clientTechnologies;
                    if (technologies == OpcTechnologies.None)
                    {
                        // Once every requested technology has an owner, later members are not
                        // visited. With None requested, the list stays empty and an empty
                        // collection is returned.
                        break;
                    }
                }
            }

            // Members are browsed in parallel. An OpcException becomes a per-client result
            // carrying its inner exception (or itself when it has none), so one failing member does
            // not abort the rest.
            ValueResult<ServerElementCollection>[] results = Parallelism.Maximum.Select(clientTechnologiesList, pair =>
            {
                try
                {
                    // Browsing calls the raw member, not its handle-mapping wrapper, with only the
                    // technologies assigned to it.
                    ServerElementCollection serverElementCollection = pair.Key.BrowseServers(location, pair.Value);
                    return new ValueResult<ServerElementCollection>(null, serverElementCollection);
                }
                catch (OpcException opcException)
                {
                    Exception innerException = opcException.InnerException ?? opcException;
                    return new ValueResult<ServerElementCollection>(null, innerException);
                }
            });

            // Server lists from successful members are concatenated in member order, and failures
            // are collected for the check below.
            var serverElements = new ServerElementCollection();
            List<Exception> exceptionList = null;
            foreach (ValueResult<ServerElementCollection> result in results)
            {
                Exception exception = result.Exception;
                if (exception != null)
                {
                    if (exceptionList == null)
                    {
                        exceptionList = new List<Exception>();
                    }
                    exceptionList.Add(exception);
                }
                else
                {
                    ServerElementCollection serverElementCollection = result.Value;
                    serverElements.AddRange(serverElementCollection);
                }
            }

            if (exceptionList != null)
            {
                int operationCount = clientTechnologiesList.Count;
                // Only when every member operation failed is an exception thrown. Example: two
                // members, one fails, so the other's servers are returned and the failure is not
                // reported.
                if (exceptionList.Count == operationCount)
                {
                    throw new OpcException(
                        string.Format(CultureInfo.CurrentCulture,
                            "Error browsing for servers in a composite OPC Alarms&Events client. All {0} operation(s) have failed. The inner exception contains details about the problem.",
                            operationCount),
                        ExceptionUtilities.SingleOrAggregate(exceptionList)).SetErrorId("BriviNex.{6B99F086}");
                }
            }

            return serverElements;
        }


        // ------------------------------------------------------------------


        public AENodeElementCollection BrowseNodes(ServerDescriptor serverDescriptor, AENodeDescriptor parentNodeDescriptor, AEBrowseParameters browseParameters)
        {
            return SelectClient(serverDescriptor, true).BrowseNodes(serverDescriptor, parentNodeDescriptor, browseParameters);
        }


        // ------------------------------------------------------------------


        public AECategoryElementCollection QueryEventCategories(ServerDescriptor serverDescriptor, AEEventType eventTypes)
        {
            return SelectClient(serverDescriptor, true).QueryEventCategories(serverDescriptor, eventTypes);
        }


        // ------------------------------------------------------------------


        public AEConditionElementCollection QuerySourceConditions(ServerDescriptor serverDescriptor, AENodeDescriptor sourceNodeDescriptor)
        {
            return SelectClient(serverDescriptor, true).QuerySourceConditions(serverDescriptor, sourceNodeDescriptor);
        }


        // ------------------------------------------------------------------


        public int SubscribeEvents(EasyAEEventsSubscriptionArguments arguments)
        {
            lock (_synchronizeEventsSubscriptions)
            {
                // Subscribing goes through the wrapper, so the returned handle is the one that
                // wrapper later recognises in IsKnownEventsSubscriptionHandle and the other
                // handle-based calls.
                return SelectClient(arguments.ServerDescriptor, true).SubscribeEvents(arguments);
            }
        }


        // ------------------------------------------------------------------


        public void ChangeEventSubscription(int handle, int notificationRate, AESubscriptionFilter filter, bool active)
        {
            // The rate is checked before taking the lock or resolving the handle, so an invalid
            // rate throws even for an unknown handle.
            AEUtilities.ValidateNotificationRate(notificationRate, nameof(notificationRate));

            lock (_synchronizeEventsSubscriptions)
            {
                SelectClient(handle).ChangeEventSubscription(handle, notificationRate, filter, active);
            }
        }


        // ------------------------------------------------------------------


        public void RefreshEventSubscription(int handle)
        {
            lock (_synchronizeEventsSubscriptions)
            {
                SelectClient(handle).RefreshEventSubscription(handle);
            }
        }


        // ------------------------------------------------------------------


        public void UnsubscribeEvents(int handle)
        {
            lock (_synchronizeEventsSubscriptions)
            {
                SelectClient(handle).UnsubscribeEvents(handle);
            }
        }


        // ------------------------------------------------------------------


        public void UnsubscribeAllEvents()
        {
            lock (_synchronizeEventsSubscriptions)
            {
                // Runs on every wrapper in parallel, the fallback included, while holding the
                // lock.
                Parallelism.Maximum.ForEach(_handleMappingClientDictionary.Values, client => client.UnsubscribeAllEvents());
            }
        }


        // ------------------------------------------------------------------


        [Throws(typeof(ArgumentOutOfRangeException))]
        public EasyAENotificationEventArgs[] PullMultipleNotifications([ValueLimits(1, int.MaxValue)] int maximumCount, [ValueLimits(-1, int.MaxValue)] int millisecondsTimeout)
        {
            // maximumCount is forwarded to the merger, which returns at most that many
            // notifications from one pull.
            return _notificationPullMerger.PullMultiple(maximumCount, millisecondsTimeout);
        }


        // ------------------------------------------------------------------


        [field: NonSerialized]
        public event FailureEventHandler EventingFailure;


        // ------------------------------------------------------------------


        [field: NonSerialized]
        public event EasyAENotificationEventHandler Notification;

        #endregion


        // -----------------------------------------------------------------
        #region Protected methods

        protected override void AfterAdd(IEasyAEClient service)
        {
            // The base bookkeeping runs first, then the new member gets its wrapper and event
            // hookups.
            base.AfterAdd(service);
            AddHandleMappingClient(service);
        }


        // ------------------------------------------------------------------


        protected override void BeforeRemove(IEasyAEClient service)
        {
            base.BeforeRemove(service);
            // The wrapper is unhooked and dropped, and the merger forgets the member, so a removed
            // member no longer feeds notifications or handle lookups.
            RemoveHandleMappingClient(service);
            _notificationPullMerger.RemoveClient(service);
        }


        // ------------------------------------------------------------------


        protected virtual void Dispose(bool disposing)
        {
            // Repeated calls do nothing after the first.
            if (_disposed)
            {
                return;
            }

            if (disposing)
            {
                // The merger is disposed only on an explicit Dispose, not from the finalizer.
                _notificationPullMerger.Dispose();
            }

            _disposed = true;
        }


        // ------------------------------------------------------------------


        [CanBeNull]
        protected virtual IEasyAEClient FindClient(int handle)
        {
            // Asks each wrapper in dictionary order and returns the first that claims the handle,
            // or null when none does.
            return _handleMappingClientDictionary.Values.FirstOrDefault(client => client.IsKnownEventsSubscriptionHandle(handle));
        }


        // ------------------------------------------------------------------


        [NotNull]
        protected virtual IEasyAEClient FindClient([NotNull] ServerDescriptor serverDescriptor, bool withHandleMapping)
        {
            OpcTechnologies serverTechnology = serverDescriptor.Technology;
            // The first member in collection order wins. Example: if two members both overlap the
            // server's technology, the later one is never used for that server.
            IEasyAEClient client = Interfaces.FirstOrDefault(c => (c.SupportedTechnologies & serverTechnology) != OpcTechnologies.None);
            if (client == null)
            {
                // With no matching member, the fallback client is used, so this method does not
                // return null.
                client = _technologyUnsupportedClient;
            }

            if (withHandleMapping)
            {
                // Swaps the chosen member for its wrapper; with false, the raw member is returned.
                client = _handleMappingClientDictionary[client];
            }

            return client;
        }


        // ------------------------------------------------------------------


        [CanBeNull]
        protected virtual object GetService([NotNull] Type serviceType)
        {
            return null;
        }


        // ------------------------------------------------------------------


        [NotNull]
        protected IEasyAEClient SelectClient(int handle)
        {
            // Wraps the nullable lookup and throws an ArgumentException that names the handle when
            // no client knows it.
            IEasyAEClient client = FindClient(handle);
            if (client == null)
            {
                throw new ArgumentException(
                    string.Format(CultureInfo.CurrentCulture, "The handle value {0} does not belong to any OPC Alarms&Events client in the composite.", handle))
                    .SetErrorId("BriviNex.{805A2153}");
            }

            return client;
        }


        // ------------------------------------------------------------------


        [NotNull]
        protected IEasyAEClient SelectClient([NotNull] ServerDescriptor serverDescriptor, bool withHandleMapping = true)
        {
            IEasyAEClient client = FindClient(serverDescriptor, withHandleMapping);
            if (client == null)
            {
                throw new ArgumentException(
                    string.Format(CultureInfo.CurrentCulture, "No OPC Alarms&Events client found in a composite for server descriptor \"{0}\".", serverDescriptor),
                    nameof(serverDescriptor)).SetErrorId("BriviNex.{B623807F}");
            }

            return client;
        }

        #endregion


        // -----------------------------------------------------------------
        #region Private methods

        private void ServiceOnNotification([NotNull] object sender, [NotNull] EasyAENotificationEventArgs notificationEventArgs)
        {
            // The wrapper's event is re-raised with the compositor as sender, so subscribers never
            // see the wrapper itself.
            Notification?.Invoke(this, notificationEventArgs);
        }


        // ------------------------------------------------------------------


        private void ServiceOnEventingFailure([NotNull] object sender, [NotNull] FailureEventArgs failureEventArgs)
        {
            EventingFailure?.Invoke(this, failureEventArgs);
        }


        // ------------------------------------------------------------------


        private void AddHandleMappingClient([NotNull] IEasyAEClient service)
        {
            // Each wrapper gets the shared cookie manager and has its events forwarded through the
            // compositor's own events.
            var handleMappingClient = new HandleMappingEasyAEClient(_cookieManager, service);
            handleMappingClient.EventingFailure += ServiceOnEventingFailure;
            handleMappingClient.Notification += ServiceOnNotification;
            // The dictionary compares by reference, so two equal but distinct member instances
            // each get their own wrapper.
            _handleMappingClientDictionary.AddNew(service, handleMappingClient);
        }


        // ------------------------------------------------------------------


        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }


        // ------------------------------------------------------------------


        private void RemoveHandleMappingClient([NotNull] IEasyAEClient service)
        {
            HandleMappingEasyAEClient handleMappingClient = _handleMappingClientDictionary[service];
            _handleMappingClientDictionary.RemoveExisting(service);
            // Unhooking stops a removed wrapper from raising events through the compositor.
            handleMappingClient.EventingFailure -= ServiceOnEventingFailure;
            handleMappingClient.Notification -= ServiceOnNotification;
        }

        #endregion


        // -----------------------------------------------------------------
        #region Private fields

        [NotNull]
        private readonly CookieManager _cookieManager;

        private bool _disposed;

        [NotNull]
        private readonly PullMerger<IEasyAEClient, EasyAENotificationEventArgs> _notificationPullMerger;

        /// <summary>
        /// Starts at 0 and changes only through the PullNotificationQueueCapacity setter.
        /// </summary>
        private int _pullNotificationQueueCapacity;

        /// <summary>
        /// Maps each member, and the fallback client, to its wrapper. Read by FindClient and
        /// UnsubscribeAllEvents, and changed by AddHandleMappingClient and
        /// RemoveHandleMappingClient.
        /// </summary>
        [ElementsNotNull]
        [NotNull]
        private readonly Dictionary<IEasyAEClient, HandleMappingEasyAEClient> _handleMappingClientDictionary =
            new Dictionary<IEasyAEClient, HandleMappingEasyAEClient>(ReferenceEqualityComparer<IEasyAEClient>.Default);

        /// <summary>
        /// Guards the handle-based and subscription operations only; browsing and condition calls
        /// run outside it.
        /// </summary>
        [NotNull]
        private readonly object _synchronizeEventsSubscriptions = new object();

        /// <summary>
        /// Stands in for any server whose technology no member supports.
        /// </summary>
        [NotNull]
        private readonly TechnologyUnsupportedEasyAEClient _technologyUnsupportedClient = new TechnologyUnsupportedEasyAEClient();

        #endregion
    }
}
