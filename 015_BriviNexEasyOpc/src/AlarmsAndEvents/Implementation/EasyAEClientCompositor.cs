/*
 * Implements the Alarms&Events client interface over a set of member clients, each wrapped in a
 * HandleMappingEasyAEClient that shares one cookie manager. Calls that take a server descriptor go
 * to the first member whose supported technologies overlap the server's technology, or to a
 * fallback client when none does, and then to that client's wrapper. Calls that take a handle go
 * to whichever wrapper recognizes the handle. BrowseServers queries members in parallel and merges
 * the results. Notifications are pulled through a merger over the members, while pushed events
 * from the wrappers are raised again with the compositor as sender. AfterAdd and BeforeRemove keep
 * the wrapper dictionary and the merger in step with the member set.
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
using BriviNex.BaseLib.Collections.Generic;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.Composition;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Identification;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Threading;
using BriviNex.BaseLib.Threading.Extensions;
using BriviNex.BaseLib.Utilities;
using BriviNex.BaseLib.ValueDomains;
using BriviNex.EasyOpc.AlarmsAndEvents.OperationModel;
using BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace;
using BriviNex.EasyOpc.OperationModel;
using BriviNex.EasyOpc.AlarmsAndEvents.Engine;

namespace BriviNex.EasyOpc.AlarmsAndEvents.Implementation
{

/// <summary>
/// The class representing an Easy OPC Alarms&amp;Events client compositor.
/// </summary>
[ToolboxItem(false)]
[Tester(
    "BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
internal class EasyAEClientCompositor : InterfaceCompositorBase<IEasyAEClient>, IDisposable, IEasyAEClient, IServiceProvider
{
    /// <summary>
    /// One cookie manager is passed to every wrapper built in AddHandleMappingClient.
    /// </summary>
    [NotNull]
    private readonly CookieManager _cookieManager;
    /// <summary>
    /// Makes Dispose(bool) run its teardown only once.
    /// </summary>
    private bool _disposed;
    /// <summary>
    /// Pulls from every member in Interfaces; BeforeRemove takes a member out of it.
    /// </summary>
    [NotNull]
    private readonly PullMerger<IEasyAEClient, EasyAENotificationEventArgs> _notificationPullMerger;
    /// <summary>
    /// Holds the last value set, which the getter returns instead of asking the members; it is 0
    /// until first set.
    /// </summary>
    private int _pullNotificationQueueCapacity;

    /// <summary>
    /// Compares keys by reference, so two members that are equal by value still get separate
    /// wrappers. Besides the members, it also holds the fallback client's wrapper.
    /// </summary>
    [ElementsNotNull]
    [NotNull]
    private readonly Dictionary<IEasyAEClient, HandleMappingEasyAEClient> _handleMappingClientDictionary =
        new Dictionary<IEasyAEClient, HandleMappingEasyAEClient>(ReferenceEqualityComparer<IEasyAEClient>.Default);

    /// <summary>
    /// Held around the handle lookups in GetEventsSubscriptionArguments and
    /// IsKnownEventsSubscriptionHandle.
    /// </summary>
    [NotNull]
    private readonly object _synchronizeItemSubscriptions = new object();

    /// <summary>
    /// Receives server-descriptor calls when no member supports the server's technology.
    /// </summary>
    [NotNull]
    private readonly TechnologyUnsupportedEasyAEClient _technologyUnsupportedClient = new TechnologyUnsupportedEasyAEClient();

    public EasyAEClientCompositor()
    {
        // Created before any wrapper, because AddHandleMappingClient passes it to each one.
        _cookieManager = CookieManager.Create(974000000, true);

        _notificationPullMerger = new PullMerger<IEasyAEClient, EasyAENotificationEventArgs>(Interfaces,
            (client, count, timeout) => client.PullMultipleNotifications(count, timeout));
        // Wraps the fallback client here, so the dictionary lookup in FindClient also succeeds
        // when no member matches.
        AddHandleMappingClient(_technologyUnsupportedClient);
    }

    ~EasyAEClientCompositor()
    {
        // With false, the merger is not disposed; only the disposed flag is set.
        Dispose(false);
    }

    #region IDisposable Members

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    #endregion

    #region IServiceProvider Members

    [CanBeNull]
    object IServiceProvider.GetService([NotNull] Type serviceType)
    {
        // Requests for the client interface get the compositor itself rather than a member.
        if (serviceType == typeof(IEasyAEClient))
        {
            return this;
        }
        // Passes every other type to the overridable GetService, which returns null here.
        return GetService(serviceType);
    }

    #endregion

    #region IEasyAEClient Members

    public int PullNotificationQueueCapacity
    {
        get { return _pullNotificationQueueCapacity; }
        set
        {
            _pullNotificationQueueCapacity = value;
            // Only the members present at this moment receive the value.
            foreach (var client in Interfaces)
            {
                client.PullNotificationQueueCapacity = value;
            }
        }
    }

    /// <summary>
    /// ORs together the technologies of all members, giving None when there are no members.
    /// </summary>
    public OpcTechnologies SupportedTechnologies => Interfaces.Aggregate(OpcTechnologies.None,
        (current, client) => current | client.SupportedTechnologies);

    public EasyAEEventsSubscriptionArguments GetEventsSubscriptionArguments(int handle)
    {
        lock (_synchronizeItemSubscriptions)
        {
            // Throws ArgumentException through SelectClient when no wrapper knows the handle.
            return SelectClient(handle).GetEventsSubscriptionArguments(handle);
        }
    }

    public bool IsKnownEventsSubscriptionHandle(int handle)
    {
        lock (_synchronizeItemSubscriptions)
        {
            // True when at least one wrapper, including the fallback's, recognizes the handle.
            return FindClient(handle) != null;
        }
    }

    public AEConditionState GetConditionState(ServerDescriptor serverDescriptor, AENodeDescriptor sourceDescriptor, string conditionName, long[] attributes)
    {
        // Routed by the descriptor's technology to the wrapper of the matching member.
        return SelectClient(serverDescriptor).GetConditionState(serverDescriptor, sourceDescriptor, conditionName, attributes);
    }

    public void AcknowledgeCondition(ServerDescriptor serverDescriptor, AENodeDescriptor sourceDescriptor, string conditionName, DateTime activeTime, long cookie, string acknowledgerId, string comment)
    {
        SelectClient(serverDescriptor).AcknowledgeCondition(serverDescriptor, sourceDescriptor, conditionName, activeTime, cookie, acknowledgerId, comment);
    }
    
    /// <summary>
    /// Each requested technology bit is given to the first member, in Interfaces order, that
    /// supports it. Example: for a request of A|B, where member 1 supports A and member 2 supports
    /// A|B, member 1 is asked for A and member 2 only for B.
    /// </summary>
    public ServerElementCollection BrowseServers([ValueDomain(typeof(LocationValueDomain))] string location, OpcTechnologies technologies)
    {

        // Create a list of pairs of clients and technologies
        var requiredTechnologyClientPairs = new List<KeyValuePair<IEasyAEClient, OpcTechnologies>>();
        // For None, no pairs are built, and an empty collection is returned without error.
        if (technologies != OpcTechnologies.None)
        {
            foreach (var client in Interfaces)
            {
                var availableTechnologies = client.SupportedTechnologies & technologies;
                if (availableTechnologies != OpcTechnologies.None)
                {
                    requiredTechnologyClientPairs.Add(new KeyValuePair<IEasyAEClient, OpcTechnologies>(client, availableTechnologies));
                    // Technologies covered by this client need not be requested from the other clients.
                    technologies &= ~availableTechnologies;
                    // Stops scanning once every requested bit has a member.
                    if (technologies == OpcTechnologies.None)
                        break;
                }
            }
        }

        // Ask all helper clients in parallel
        var resultArray = Parallelism.Maximum.Select(
            requiredTechnologyClientPairs,
            pair =>
            {
                // Only OpcException becomes a failed result; other exception types are not caught
                // here.
                try
                {
                    var childServers = pair.Key.BrowseServers(location, pair.Value);
                    // A null exception marks this result as a success in the join step.
                    return new ValueResult<ServerElementCollection>(null, childServers);
                }
                catch (OpcException exception)
                {
                    // The inner exception is kept, or the exception itself when it has no inner
                    // exception, so the join step below records the pair as a failure.
                    var innerException = exception.InnerException ?? exception;
                    return new ValueResult<ServerElementCollection>(null, innerException);
                }
            });

        // Join results
        var servers = new ServerElementCollection();
        // Created only when the first failure appears.
        List<Exception> exceptions = null;
        foreach (var result in resultArray)
        {
            var exception = result.Exception;
            switch (exception)
            {
                case null:
                {
                    var resultServers = result.Value;
                    servers.AddRange(resultServers);
                    break;
                }
                default:
                    (exceptions ??= new List<Exception>()).Add(exception);
                    break;
            }
        }

        // If all operations have failed, raise an exception with the single or aggregated inner exception.
        if (exceptions != null)
        {
            // Throws only when every request failed. Example: with 3 pairs and 2 failures, the
            // servers from the one success are returned and the 2 errors are dropped.
            int requestCount = requiredTechnologyClientPairs.Count;
            if (exceptions.Count == requestCount)
                throw (new OpcException(
                            string.Format(CultureInfo.CurrentCulture, "Error browsing for servers in a composite OPC Alarms&Events client. All {0} operation(s) have failed. The inner exception contains details about the problem.", requestCount),
                            ExceptionUtilities.SingleOrAggregate(exceptions))).SetErrorId("{6B99F086}");

        }

        // Done
        return servers;

    }

    public AENodeElementCollection BrowseNodes(ServerDescriptor serverDescriptor, AENodeDescriptor parentNodeDescriptor, AEBrowseParameters browseParameters)
    {
        // Browsing is routed through the member chosen by technology, like the other
        // server-descriptor calls.
        return SelectClient(serverDescriptor).BrowseNodes(serverDescriptor, parentNodeDescriptor, browseParameters);
    }

    public AECategoryElementCollection QueryEventCategories(ServerDescriptor serverDescriptor, AEEventType eventTypes)
    {
        return SelectClient(serverDescriptor).QueryEventCategories(serverDescriptor, eventTypes);
    }
    
    public AEConditionElementCollection QuerySourceConditions(ServerDescriptor serverDescriptor, AENodeDescriptor sourceNodeDescriptor)
    {
        return SelectClient(serverDescriptor).QuerySourceConditions(serverDescriptor, sourceNodeDescriptor);
    }

    public int SubscribeEvents(EasyAEEventsSubscriptionArguments arguments)
    {
        // Later handle-based calls reach the same wrapper through its
        // IsKnownEventsSubscriptionHandle.
        return SelectClient(arguments.ServerDescriptor).SubscribeEvents(arguments);
    }

    public void ChangeEventSubscription(int handle, int notificationRate,
        AESubscriptionFilter filter, bool active)
    {
        // The rate is validated before the handle lookup, so a bad rate throws even for an unknown
        // handle.
        AEUtilities.ValidateNotificationRate(notificationRate, "notificationRate");
        SelectClient(handle).ChangeEventSubscription(handle, notificationRate, filter, active);
    }
    
    public void RefreshEventSubscription(int handle)
    {
        SelectClient(handle).RefreshEventSubscription(handle);
    }

    public void UnsubscribeEvents(int handle)
    {
        SelectClient(handle).UnsubscribeEvents(handle);
    }

    public void UnsubscribeAllEvents()
    {
        // Called on the members themselves rather than their wrappers, in parallel.
        Parallelism.Maximum.ForEach(Interfaces, client => client.UnsubscribeAllEvents());
    }

    public EasyAENotificationEventArgs[] PullMultipleNotifications(int maximumCount, int millisecondsTimeout)
    {
        // The merger decides how the count and timeout are shared among the members.
        return _notificationPullMerger.PullMultiple(maximumCount, millisecondsTimeout);
    }

    /// <summary>
    /// Raised by ServiceOnNotification for every wrapper's notification, with the compositor as
    /// sender.
    /// </summary>
    [field: NonSerialized]
    public event EasyAENotificationEventHandler Notification;

    /// <summary>
    /// Raised by ServiceOnEventingFailure, which forwards the wrappers' failures in the same way.
    /// </summary>
    [field: NonSerialized]
    public event FailureEventHandler EventingFailure;

    #endregion

    /// <summary>
    /// Gives each newly added member a wrapper, wired to the forwarding handlers.
    /// </summary>
    protected override void AfterAdd(IEasyAEClient service)
    {
        base.AfterAdd(service);
        AddHandleMappingClient(service);
    }

    /// <summary>
    /// Detaches the member's wrapper and takes the member out of the notification merger.
    /// </summary>
    protected override void BeforeRemove(IEasyAEClient service)
    {
        base.BeforeRemove(service);
        RemoveHandleMappingClient(service);

        // Notification pull merger
        _notificationPullMerger.RemoveClient(service);
    }

    /// <summary>
    /// Disposes the merger only when called from Dispose(); the disposed flag is set in both cases.
    /// </summary>
    protected virtual void Dispose(bool disposing)
    {
        if (_disposed)
            return;

        if (disposing)
        {
            _notificationPullMerger.Dispose();
        }

        _disposed = true;
    }

    /// <summary>
    /// Scans all wrappers, including the fallback's, returns the first that recognizes the handle,
    /// and returns null when none does.
    /// </summary>
    [CanBeNull]
    protected virtual IEasyAEClient FindClient(int handle) => _handleMappingClientDictionary.Values.FirstOrDefault(c => c.IsKnownEventsSubscriptionHandle(handle));

    [NotNull]
    protected virtual IEasyAEClient FindClient([NotNull] ServerDescriptor serverDescriptor, bool withHandleMapping)
    {
        var serverTechnology = serverDescriptor.Technology;
        // Takes the first overlapping member in Interfaces order, so the order in which members
        // were added decides ties.
        var client = Interfaces.FirstOrDefault(c => (c.SupportedTechnologies & serverTechnology) != 0);
        if (client == null)
        {
            client = _technologyUnsupportedClient;
        }
        if (withHandleMapping)
        {
            // Swaps the member for its wrapper; the dictionary indexer throws KeyNotFoundException
            // if none exists.
            client = _handleMappingClientDictionary[client];
        }
        return client;
    }


    [CanBeNull]
    protected virtual object GetService([NotNull] Type serviceType)
    {
        // Compositors for some specific services may need to override this.
        return null;
    }


    [NotNull]
    protected IEasyAEClient SelectClient(int handle)
    {
        var client = FindClient(handle);
        if (client == null)
        {
            // Turns a lookup miss into an ArgumentException that quotes the handle.
            throw new ArgumentException(string.Format(CultureInfo.CurrentCulture, "The handle value {0} does not belong to any OPC Alarms&Events client in the composite.", handle));
        }
        return client;
    }

    [NotNull]
    protected IEasyAEClient SelectClient([NotNull] ServerDescriptor serverDescriptor, bool withHandleMapping = true)
    {
        var client = FindClient(serverDescriptor, withHandleMapping);
        if (client == null)
        {
            throw new ArgumentException(string.Format(CultureInfo.CurrentCulture, "No OPC Alarms&Events client found in a composite for server descriptor \"{0}\".", serverDescriptor), nameof(serverDescriptor));
        }
        return client;
    }

    private void ServiceOnNotification([NotNull] object sender, [NotNull] EasyAENotificationEventArgs notificationEventArgs)
    {
        // The null-conditional call skips raising when there are no subscribers.
        Notification?.Invoke(this, notificationEventArgs);
    }

    private void ServiceOnEventingFailure([NotNull] object sender, [NotNull] FailureEventArgs failureEventArgs)
    {
        EventingFailure?.Invoke(this, failureEventArgs);
    }

    private void AddHandleMappingClient([NotNull] IEasyAEClient service)
    {
        // The wrapper shares the compositor's cookie manager, and its events are re-raised from
        // the compositor.
        var handleMappingClient = new HandleMappingEasyAEClient(_cookieManager, service);
        handleMappingClient.EventingFailure += ServiceOnEventingFailure;
        handleMappingClient.Notification += ServiceOnNotification;
        _handleMappingClientDictionary.AddNew(service, handleMappingClient);
    }

    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }

    private void RemoveHandleMappingClient([NotNull] IEasyAEClient service)
    {
        // The wrapper is fetched before removal so that the handlers can be detached from that
        // same instance.
        var handleMappingClient = _handleMappingClientDictionary[service];
        _handleMappingClientDictionary.RemoveExisting(service);
        handleMappingClient.EventingFailure -= ServiceOnEventingFailure;
        handleMappingClient.Notification -= ServiceOnNotification;
    }
}

} // namespace BriviNex.EasyOpc.AlarmsAndEvents.Implementation
