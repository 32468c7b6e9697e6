// Stand-in for the OPC UA .NET stack (not the real library): server-side subscriptions, monitored items (data-change
// filtering and queueing, event filtering) and the subscription manager that hands NotificationMessages to Publish calls.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Opc.Ua.Server
{
public delegate void SubscriptionEventHandler(ISubscription subscription, bool deleted);

public enum MonitoredItemTypeMask { DataChange = 1, Events = 2, AllEvents = 4 }

/// <summary>A monitored item as the node managers see it.</summary>
public interface IMonitoredItem
{
    uint Id { get; }
    uint SubscriptionId { get; }
    uint ClientHandle { get; }
    ISession Session { get; }
    INodeManager NodeManager { get; }
    object ManagerHandle { get; }
    int MonitoredItemType { get; }
    uint DiagnosticsMasks { get; }
    MonitoringMode MonitoringMode { get; }
    bool IsReadyToPublish { get; }
}

public interface IDataChangeMonitoredItem : IMonitoredItem
{
    void QueueValue(DataValue value, ServiceResult error);
}

public interface IDataChangeMonitoredItem2 : IDataChangeMonitoredItem
{
    uint AttributeId { get; }
    void QueueValue(DataValue value, ServiceResult error, bool ignoreFilters);
}

/// <summary>A data-change monitored item with its sampling settings.</summary>
public interface ISampledDataChangeMonitoredItem : IDataChangeMonitoredItem2
{
    NumericRange IndexRange { get; }
    QualifiedName DataEncoding { get; }
    double SamplingInterval { get; }
    TimestampsToReturn TimestampsToReturn { get; }
    bool DiscardOldest { get; }
    uint QueueSize { get; }
}

public interface IEventMonitoredItem : IMonitoredItem
{
    EventFilter EventFilter { get; }
    void QueueEvent(IFilterTarget instance);
}

/// <summary>A server monitored item: filters and queues values (data change) or event field lists (events).</summary>
public class MonitoredItem : ISampledDataChangeMonitoredItem, IEventMonitoredItem, IEventSink
{
    private readonly object m_lock = new object();
    private readonly LinkedList<DataValue> m_values = new LinkedList<DataValue>();
    private readonly LinkedList<EventFieldList> m_events = new LinkedList<EventFieldList>();
    private DataValue m_lastValue;
    private bool m_overflow;

    public MonitoredItem(IServerInternal server, INodeManager nodeManager, object managerHandle, uint subscriptionId, uint id, ReadValueId itemToMonitor,
        DiagnosticsMasks diagnosticsMasks, TimestampsToReturn timestampsToReturn, MonitoringMode monitoringMode, uint clientHandle,
        MonitoringFilter originalFilter, MonitoringFilter filterToUse, Range range, double samplingInterval, uint queueSize, bool discardOldest,
        double sourceSamplingInterval)
    {
        Server = server;
        NodeManager = nodeManager;
        ManagerHandle = managerHandle;
        SubscriptionId = subscriptionId;
        Id = id;
        NodeId = itemToMonitor.NodeId;
        AttributeId = itemToMonitor.AttributeId;
        NumericRange.Validate(itemToMonitor.IndexRange, out var indexRange);
        IndexRange = indexRange;
        DataEncoding = itemToMonitor.DataEncoding;
        DiagnosticsMasks = (uint)diagnosticsMasks;
        TimestampsToReturn = timestampsToReturn;
        MonitoringMode = monitoringMode;
        ClientHandle = clientHandle;
        OriginalFilter = originalFilter;
        Filter = filterToUse;
        Range = range;
        SamplingInterval = samplingInterval;
        QueueSize = Math.Max(1, queueSize);
        DiscardOldest = discardOldest;
        MonitoredItemType = attributeIdIsEvent(AttributeId) ? (int)MonitoredItemTypeMask.Events : (int)MonitoredItemTypeMask.DataChange;
        bool attributeIdIsEvent(uint a) => a == Attributes.EventNotifier;
    }

    public IServerInternal Server { get; }
    public INodeManager NodeManager { get; }
    public object ManagerHandle { get; }
    public uint SubscriptionId { get; }
    public uint Id { get; }
    public NodeId NodeId { get; }
    public uint AttributeId { get; }
    public NumericRange IndexRange { get; private set; }
    public QualifiedName DataEncoding { get; }
    public uint DiagnosticsMasks { get; private set; }
    public TimestampsToReturn TimestampsToReturn { get; private set; }
    public MonitoringMode MonitoringMode { get; private set; }
    public uint ClientHandle { get; private set; }
    public MonitoringFilter OriginalFilter { get; private set; }
    public MonitoringFilter Filter { get; private set; }
    public EventFilter EventFilter => Filter as EventFilter;
    public DataChangeFilter DataChangeFilter => Filter as DataChangeFilter;
    public Range Range { get; }
    public double SamplingInterval { get; private set; }
    public uint QueueSize { get; private set; }
    public bool DiscardOldest { get; private set; }
    public int MonitoredItemType { get; }
    public ISession Session { get; internal set; }
    internal Subscription Subscription { get; set; }
    public bool IsEventItem => MonitoredItemType == (int)MonitoredItemTypeMask.Events;
    public DataValue LastValue { get { lock (m_lock) return m_lastValue; } }

    public bool IsReadyToPublish
    {
        get { lock (m_lock) return MonitoringMode == MonitoringMode.Reporting && (m_values.Count > 0 || m_events.Count > 0); }
    }

    /// <summary>Changes the settings of the item (ModifyMonitoredItems).</summary>
    public ServiceResult ModifyAttributes(DiagnosticsMasks diagnosticsMasks, TimestampsToReturn timestampsToReturn, uint clientHandle,
        MonitoringFilter originalFilter, MonitoringFilter filterToUse, Range range, double samplingInterval, uint queueSize, bool discardOldest)
    {
        lock (m_lock)
        {
            DiagnosticsMasks = (uint)diagnosticsMasks;
            TimestampsToReturn = timestampsToReturn;
            ClientHandle = clientHandle;
            OriginalFilter = originalFilter;
            Filter = filterToUse;
            SamplingInterval = samplingInterval;
            QueueSize = Math.Max(1, queueSize);
            DiscardOldest = discardOldest;
            while (m_values.Count > QueueSize) m_values.RemoveFirst();
            while (m_events.Count > QueueSize) m_events.RemoveFirst();
        }
        return ServiceResult.Good;
    }

    /// <summary>Sets the monitoring mode and returns the previous one; disabling drops what is queued.</summary>
    public MonitoringMode SetMonitoringMode(MonitoringMode monitoringMode)
    {
        lock (m_lock)
        {
            var previous = MonitoringMode;
            MonitoringMode = monitoringMode;
            if (monitoringMode == MonitoringMode.Disabled) { m_values.Clear(); m_events.Clear(); m_lastValue = null; }
            return previous;
        }
    }

    public void QueueValue(DataValue value, ServiceResult error) => QueueValue(value, error, false);

    /// <summary>Queues a sampled value when it passes the data-change filter (or always, when filters are ignored).</summary>
    public void QueueValue(DataValue value, ServiceResult error, bool ignoreFilters)
    {
        if (IsEventItem) return;
        lock (m_lock)
        {
            if (MonitoringMode == MonitoringMode.Disabled) return;
            var copy = value == null ? new DataValue() : new DataValue(value) { WrappedValue = new Variant(StandardServer.ToWireValue(value.Value)) };
            if (ServiceResult.IsBad(error))
            {
                copy.WrappedValue = Variant.Null;
                copy.StatusCode = error.StatusCode;
            }
            if (copy.ServerTimestamp == DateTime.MinValue) copy.ServerTimestamp = DateTime.UtcNow;
            if (!ignoreFilters && m_lastValue != null && !HasChanged(m_lastValue, copy)) return;
            m_lastValue = copy;
            var queued = new DataValue(copy);
            switch (TimestampsToReturn)
            {
                case TimestampsToReturn.Source: queued.ServerTimestamp = DateTime.MinValue; queued.ServerPicoseconds = 0; break;
                case TimestampsToReturn.Server: queued.SourceTimestamp = DateTime.MinValue; queued.SourcePicoseconds = 0; break;
                case TimestampsToReturn.Neither: queued.ServerTimestamp = DateTime.MinValue; queued.SourceTimestamp = DateTime.MinValue; break;
            }
            if (m_values.Count >= QueueSize)
            {
                if (QueueSize == 1) m_values.Clear();
                else if (DiscardOldest) { m_values.RemoveFirst(); m_overflow = true; }
                else { m_values.RemoveLast(); m_overflow = true; }
            }
            m_values.AddLast(queued);
            if (m_overflow && QueueSize > 1)
            {
                var flagged = DiscardOldest ? m_values.First.Value : m_values.Last.Value;
                flagged.StatusCode = flagged.StatusCode.SetOverflow(true);
                m_overflow = false;
            }
        }
    }

    private bool HasChanged(DataValue last, DataValue value)
    {
        var filter = DataChangeFilter;
        var trigger = filter?.Trigger ?? DataChangeTrigger.StatusValue;
        if (last.StatusCode.Code != value.StatusCode.Code) return true;
        if (trigger == DataChangeTrigger.Status) return false;
        if (trigger == DataChangeTrigger.StatusValueTimestamp && last.SourceTimestamp != value.SourceTimestamp) return true;
        if (filter != null && filter.DeadbandType != (uint)DeadbandType.None)
        {
            double deadband = filter.DeadbandValue;
            if (filter.DeadbandType == (uint)DeadbandType.Percent)
                deadband = Range == null ? 0 : Math.Abs(Range.High - Range.Low) * filter.DeadbandValue / 100.0;
            return ExceedsDeadband(last.Value, value.Value, deadband);
        }
        return !Utils.IsEqual(last.Value, value.Value);
    }

    private static bool ExceedsDeadband(object a, object b, double deadband)
    {
        if (a is Array aa && b is Array ab)
        {
            if (aa.Length != ab.Length) return true;
            for (int i = 0; i < aa.Length; i++) if (ExceedsDeadband(aa.GetValue(i), ab.GetValue(i), deadband)) return true;
            return false;
        }
        try
        {
            double x = Convert.ToDouble(a, CultureInfo.InvariantCulture), y = Convert.ToDouble(b, CultureInfo.InvariantCulture);
            return Math.Abs(x - y) > deadband;
        }
        catch { return !Utils.IsEqual(a, b); }
    }

    void IEventSink.QueueEvent(IFilterTarget e) => QueueEvent(e);

    /// <summary>Queues the selected fields of an event that passes the where clause.</summary>
    public void QueueEvent(IFilterTarget instance)
    {
        if (!IsEventItem || instance == null) return;
        var context = new FilterContext(Server?.NamespaceUris, Server?.TypeTree, Session?.PreferredLocales);
        lock (m_lock)
        {
            if (MonitoringMode == MonitoringMode.Disabled) return;
            var filter = EventFilter ?? new EventFilter();
            if (!EventFilterEvaluator.Evaluate(filter.WhereClause, context, instance)) return;
            var fields = EventFilterEvaluator.SelectFields(filter, context, instance);
            for (int i = 0; i < fields.Count; i++) fields[i] = new Variant(StandardServer.ToWireValue(fields[i].Value));
            if (m_events.Count >= QueueSize)
            {
                if (DiscardOldest) m_events.RemoveFirst(); else m_events.RemoveLast();
            }
            m_events.AddLast(new EventFieldList { ClientHandle = ClientHandle, EventFields = fields });
        }
    }

    /// <summary>Hands the queued notifications to the subscription.</summary>
    internal void Publish(List<MonitoredItemNotification> dataChanges, List<EventFieldList> events)
    {
        lock (m_lock)
        {
            if (MonitoringMode != MonitoringMode.Reporting) return;
            foreach (var v in m_values) dataChanges.Add(new MonitoredItemNotification { ClientHandle = ClientHandle, Value = v });
            m_values.Clear();
            foreach (var e in m_events) { e.ClientHandle = ClientHandle; events.Add(e); }
            m_events.Clear();
        }
    }
}

public interface ISubscription
{
    uint Id { get; }
    NodeId SessionId { get; }
    ISession Session { get; }
    double PublishingInterval { get; }
    uint MaxKeepAliveCount { get; }
    uint LifetimeCount { get; }
    uint MaxNotificationsPerPublish { get; }
    byte Priority { get; }
    int MonitoredItemCount { get; }
}

/// <summary>A server subscription: collects the notifications of its monitored items each publishing interval.</summary>
public class Subscription : ISubscription, IDisposable
{
    private readonly IServerInternal m_server;
    private readonly object m_lock = new object();
    private readonly Dictionary<uint, MonitoredItem> m_monitoredItems = new Dictionary<uint, MonitoredItem>();
    private readonly LinkedList<NotificationMessage> m_sentMessages = new LinkedList<NotificationMessage>();
    private bool m_publishingEnabled;
    private double m_publishingInterval;
    private uint m_maxLifetimeCount;
    private uint m_maxKeepAliveCount;
    private uint m_maxNotificationsPerPublish;
    private byte m_priority;
    private readonly uint m_maxMessageCount;
    private uint m_sequenceNumber = 1;
    private uint m_keepAliveCounter;
    private uint m_lifetimeCounter;
    private Timer m_timer;
    private bool m_disposed;

    public Subscription(IServerInternal server, ISession session, uint subscriptionId, double publishingInterval, uint maxLifetimeCount,
        uint maxKeepAliveCount, uint maxNotificationsPerPublish, byte priority, bool publishingEnabled, uint maxMessageCount)
    {
        m_server = server;
        Session = session;
        Id = subscriptionId;
        m_publishingInterval = publishingInterval;
        m_maxLifetimeCount = maxLifetimeCount;
        m_maxKeepAliveCount = Math.Max(1, maxKeepAliveCount);
        m_maxNotificationsPerPublish = maxNotificationsPerPublish;
        m_priority = priority;
        m_publishingEnabled = publishingEnabled;
        m_maxMessageCount = Math.Max(1, maxMessageCount);
        m_keepAliveCounter = m_maxKeepAliveCount;
        CreatedAt = DateTime.UtcNow;
    }

    public uint Id { get; }
    public ISession Session { get; }
    public NodeId SessionId => Session?.Id;
    public double PublishingInterval => m_publishingInterval;
    public uint MaxKeepAliveCount => m_maxKeepAliveCount;
    public uint LifetimeCount => m_maxLifetimeCount;
    public uint MaxNotificationsPerPublish => m_maxNotificationsPerPublish;
    public byte Priority => m_priority;
    public DateTime CreatedAt { get; }
    public int MonitoredItemCount { get { lock (m_lock) return m_monitoredItems.Count; } }
    internal SubscriptionManager Manager { get; set; }
    internal IReadOnlyList<MonitoredItem> MonitoredItems { get { lock (m_lock) return m_monitoredItems.Values.ToList(); } }

    internal void Start()
    {
        lock (m_lock)
        {
            m_timer?.Dispose();
            var period = (int)Math.Max(1, m_publishingInterval);
            m_timer = new Timer(_ => PublishTimerExpired(), null, period, period);
        }
    }

    public void Dispose() { Dispose(true); GC.SuppressFinalize(this); }
    protected virtual void Dispose(bool disposing)
    {
        lock (m_lock) { m_disposed = true; m_timer?.Dispose(); m_timer = null; }
    }

    internal void Modify(double publishingInterval, uint lifetimeCount, uint keepAliveCount, uint maxNotificationsPerPublish, byte priority)
    {
        lock (m_lock)
        {
            m_publishingInterval = publishingInterval;
            m_maxLifetimeCount = lifetimeCount;
            m_maxKeepAliveCount = Math.Max(1, keepAliveCount);
            m_maxNotificationsPerPublish = maxNotificationsPerPublish;
            m_priority = priority;
        }
        Start();
    }

    internal void SetPublishingMode(bool publishingEnabled) { lock (m_lock) m_publishingEnabled = publishingEnabled; }

    internal void AddMonitoredItem(MonitoredItem item)
    {
        item.Session = Session;
        item.Subscription = this;
        lock (m_lock) m_monitoredItems[item.Id] = item;
    }
    internal MonitoredItem FindMonitoredItem(uint id) { lock (m_lock) return m_monitoredItems.TryGetValue(id, out var item) ? item : null; }
    internal bool RemoveMonitoredItem(uint id) { lock (m_lock) return m_monitoredItems.Remove(id); }

    internal StatusCode Acknowledge(uint sequenceNumber)
    {
        lock (m_lock)
        {
            for (var node = m_sentMessages.First; node != null; node = node.Next)
                if (node.Value.SequenceNumber == sequenceNumber) { m_sentMessages.Remove(node); return StatusCodes.Good; }
        }
        return StatusCodes.BadSequenceNumberUnknown;
    }

    internal UInt32Collection AvailableSequenceNumbers { get { lock (m_lock) return new UInt32Collection(m_sentMessages.Select(m => m.SequenceNumber)); } }

    internal NotificationMessage Republish(uint sequenceNumber)
    {
        lock (m_lock) return m_sentMessages.FirstOrDefault(m => m.SequenceNumber == sequenceNumber);
    }

    /// <summary>One publishing cycle: a message with the queued notifications, or a keep-alive when one is due.</summary>
    internal void PublishTimerExpired()
    {
        var messages = new List<NotificationMessage>();
        bool expired = false;
        // Asked before taking the subscription's lock: Publish holds the queue's lock while it takes this one.
        double idleFor = Manager?.PublishingIdleFor(Session) ?? 0;
        lock (m_lock)
        {
            if (m_disposed) return;
            if (Manager != null && idleFor > Math.Max(1, m_maxLifetimeCount) * m_publishingInterval)
            {
                if (++m_lifetimeCounter > 0) expired = true;
            }
            if (!expired)
            {
                var dataChanges = new List<MonitoredItemNotification>();
                var events = new List<EventFieldList>();
                if (m_publishingEnabled)
                    foreach (var item in m_monitoredItems.Values) item.Publish(dataChanges, events);
                if (dataChanges.Count > 0 || events.Count > 0)
                {
                    int max = m_maxNotificationsPerPublish == 0 ? int.MaxValue : (int)m_maxNotificationsPerPublish;
                    int d = 0, e = 0;
                    while (d < dataChanges.Count || e < events.Count)
                    {
                        var message = new NotificationMessage { SequenceNumber = NextSequenceNumber(), PublishTime = DateTime.UtcNow };
                        int room = max;
                        if (d < dataChanges.Count)
                        {
                            var chunk = dataChanges.Skip(d).Take(room).ToList(); d += chunk.Count; room -= chunk.Count;
                            message.NotificationData.Add(new ExtensionObject(new DataChangeNotification { MonitoredItems = new MonitoredItemNotificationCollection(chunk) }));
                        }
                        if (room > 0 && e < events.Count)
                        {
                            var chunk = events.Skip(e).Take(room).ToList(); e += chunk.Count;
                            message.NotificationData.Add(new ExtensionObject(new EventNotificationList { Events = new EventFieldListCollection(chunk) }));
                        }
                        m_sentMessages.AddLast(message);
                        while (m_sentMessages.Count > m_maxMessageCount) m_sentMessages.RemoveFirst();
                        messages.Add(message);
                    }
                    m_keepAliveCounter = 0;
                }
                else if (++m_keepAliveCounter >= m_maxKeepAliveCount)
                {
                    messages.Add(new NotificationMessage { SequenceNumber = m_sequenceNumber, PublishTime = DateTime.UtcNow });
                    m_keepAliveCounter = 0;
                }
            }
        }
        if (expired) { Manager?.ExpireSubscription(this); return; }
        foreach (var m in messages) Manager?.Enqueue(this, m);
    }

    private uint NextSequenceNumber()
    {
        var n = m_sequenceNumber++;
        if (m_sequenceNumber == 0) m_sequenceNumber = 1;
        return n;
    }

    /// <summary>Queues the status change that tells the client the subscription ended.</summary>
    internal NotificationMessage CreateStatusMessage(StatusCode status)
    {
        lock (m_lock)
        {
            var message = new NotificationMessage { SequenceNumber = NextSequenceNumber(), PublishTime = DateTime.UtcNow };
            message.NotificationData.Add(new ExtensionObject(new StatusChangeNotification { Status = status }));
            return message;
        }
    }
}

public interface ISubscriptionManager
{
    event SubscriptionEventHandler SubscriptionCreated;
    event SubscriptionEventHandler SubscriptionDeleted;
    void Startup();
    void Shutdown();
    IList<ISubscription> GetSubscriptions();
}

/// <summary>Owns the subscriptions of all sessions and answers their Publish calls.</summary>
public class SubscriptionManager : ISubscriptionManager, IDisposable
{
    private readonly IServerInternal m_server;
    private readonly ConcurrentDictionary<uint, ISubscription> m_subscriptions = new ConcurrentDictionary<uint, ISubscription>();
    private readonly uint m_maxMessageCount;
    private readonly double m_minPublishingInterval;
    private readonly double m_maxPublishingInterval;
    private readonly int m_maxSubscriptionCount;
    private readonly uint m_maxNotificationQueueSize;
    private readonly uint m_maxEventQueueSize;
    private long m_lastSubscriptionId;
    private long m_lastMonitoredItemId;
    private readonly ConcurrentDictionary<NodeId, PublishQueue> m_queues = new ConcurrentDictionary<NodeId, PublishQueue>();

    private sealed class PublishQueue
    {
        public readonly object Lock = new object();
        public readonly LinkedList<(Subscription Subscription, NotificationMessage Message)> Messages = new LinkedList<(Subscription, NotificationMessage)>();
        public readonly SemaphoreSlim Signal = new SemaphoreSlim(0);
        public DateTime LastActivity = DateTime.UtcNow;
        public int Waiting;
        public bool Closed;
    }

    public SubscriptionManager(IServerInternal server, ApplicationConfiguration configuration)
    {
        m_server = server ?? throw new ArgumentNullException(nameof(server));
        var sc = configuration?.ServerConfiguration;
        m_maxMessageCount = (uint)(sc?.MaxMessageQueueSize ?? 10);
        m_minPublishingInterval = sc?.MinPublishingInterval ?? 100;
        m_maxPublishingInterval = sc?.MaxPublishingInterval ?? 3600000;
        m_maxSubscriptionCount = sc?.MaxSubscriptionCount ?? 100;
        m_maxNotificationQueueSize = (uint)(sc?.MaxNotificationQueueSize ?? 100);
        m_maxEventQueueSize = (uint)(sc?.MaxEventQueueSize ?? 10000);
    }

    public event SubscriptionEventHandler SubscriptionCreated;
    public event SubscriptionEventHandler SubscriptionDeleted;

    public virtual void Startup() { }
    public virtual void Shutdown()
    {
        foreach (var s in m_subscriptions.Values.ToList()) DeleteSubscription(s);
        foreach (var q in m_queues.Values) { q.Closed = true; q.Signal.Release(1000); }
    }
    public void Dispose() => Shutdown();

    public IList<ISubscription> GetSubscriptions() => m_subscriptions.Values.ToList();

    protected virtual ISubscription CreateSubscription(OperationContext context, uint subscriptionId, double publishingInterval, uint lifetimeCount,
        uint keepAliveCount, uint maxNotificationsPerPublish, byte priority, bool publishingEnabled)
        => new Subscription(m_server, context.Session, subscriptionId, publishingInterval, lifetimeCount, keepAliveCount, maxNotificationsPerPublish,
            priority, publishingEnabled, m_maxMessageCount);

    private static Subscription AsServerSubscription(ISubscription subscription)
        => subscription as Subscription ?? throw new ServiceResultException(StatusCodes.BadInternalError, "Subscriptions must derive from Subscription.");

    internal Subscription GetSubscription(OperationContext context, uint subscriptionId)
    {
        if (!m_subscriptions.TryGetValue(subscriptionId, out var s) || s.SessionId != context.SessionId)
            throw new ServiceResultException(StatusCodes.BadSubscriptionIdInvalid);
        return AsServerSubscription(s);
    }

    private void Revise(double requestedPublishingInterval, uint requestedLifetimeCount, uint requestedMaxKeepAliveCount,
        out double interval, out uint lifetime, out uint keepAlive)
    {
        interval = double.IsNaN(requestedPublishingInterval) || requestedPublishingInterval < m_minPublishingInterval ? m_minPublishingInterval
            : Math.Min(requestedPublishingInterval, m_maxPublishingInterval);
        keepAlive = requestedMaxKeepAliveCount == 0 ? 10 : requestedMaxKeepAliveCount;
        if (keepAlive * interval > 3600000) keepAlive = (uint)Math.Max(1, 3600000 / interval);
        lifetime = Math.Max(requestedLifetimeCount, keepAlive * 3);
        if (lifetime * interval > 3600000 * 24.0) lifetime = (uint)Math.Max(keepAlive * 3, 3600000 * 24.0 / interval);
    }

    internal void CreateSubscription(OperationContext context, double requestedPublishingInterval, uint requestedLifetimeCount, uint requestedMaxKeepAliveCount,
        uint maxNotificationsPerPublish, bool publishingEnabled, byte priority, out uint subscriptionId, out double revisedPublishingInterval,
        out uint revisedLifetimeCount, out uint revisedMaxKeepAliveCount)
    {
        if (m_subscriptions.Count >= m_maxSubscriptionCount) throw new ServiceResultException(StatusCodes.BadTooManySubscriptions);
        Revise(requestedPublishingInterval, requestedLifetimeCount, requestedMaxKeepAliveCount, out revisedPublishingInterval, out revisedLifetimeCount,
            out revisedMaxKeepAliveCount);
        subscriptionId = (uint)Interlocked.Increment(ref m_lastSubscriptionId);
        var subscription = CreateSubscription(context, subscriptionId, revisedPublishingInterval, revisedLifetimeCount, revisedMaxKeepAliveCount,
            maxNotificationsPerPublish, priority, publishingEnabled);
        var s = AsServerSubscription(subscription);
        s.Manager = this;
        GetQueue(context.Session);
        m_subscriptions[subscriptionId] = subscription;
        s.Start();
        SubscriptionCreated?.Invoke(subscription, false);
    }

    internal void ModifySubscription(OperationContext context, uint subscriptionId, double requestedPublishingInterval, uint requestedLifetimeCount,
        uint requestedMaxKeepAliveCount, uint maxNotificationsPerPublish, byte priority, out double revisedPublishingInterval, out uint revisedLifetimeCount,
        out uint revisedMaxKeepAliveCount)
    {
        var s = GetSubscription(context, subscriptionId);
        Revise(requestedPublishingInterval, requestedLifetimeCount, requestedMaxKeepAliveCount, out revisedPublishingInterval, out revisedLifetimeCount,
            out revisedMaxKeepAliveCount);
        s.Modify(revisedPublishingInterval, revisedLifetimeCount, revisedMaxKeepAliveCount, maxNotificationsPerPublish, priority);
    }

    internal StatusCode SetPublishingMode(OperationContext context, uint subscriptionId, bool publishingEnabled)
    {
        if (!m_subscriptions.TryGetValue(subscriptionId, out var s) || s.SessionId != context.SessionId) return StatusCodes.BadSubscriptionIdInvalid;
        AsServerSubscription(s).SetPublishingMode(publishingEnabled);
        return StatusCodes.Good;
    }

    internal StatusCode DeleteSubscription(OperationContext context, uint subscriptionId)
    {
        if (!m_subscriptions.TryGetValue(subscriptionId, out var s) || s.SessionId != context.SessionId) return StatusCodes.BadSubscriptionIdInvalid;
        DeleteSubscription(s);
        return StatusCodes.Good;
    }

    private void DeleteSubscription(ISubscription subscription)
    {
        if (!m_subscriptions.TryRemove(subscription.Id, out _)) return;
        var s = subscription as Subscription;
        if (s != null)
        {
            s.Dispose();
            var items = s.MonitoredItems;
            if (items.Count > 0)
            {
                var context = new OperationContext(s.Session, DiagnosticsMasks.None);
                m_server.NodeManager?.DeleteMonitoredItems(context, s.Id, items.Cast<IMonitoredItem>().ToList(), new List<ServiceResult>(items.Select(_ => (ServiceResult)null)));
            }
            RemoveQueuedMessages(s);
        }
        SubscriptionDeleted?.Invoke(subscription, true);
    }

    internal void ExpireSubscription(Subscription subscription)
    {
        var status = subscription.CreateStatusMessage(StatusCodes.BadTimeout);
        DeleteSubscription(subscription);
        Enqueue(subscription, status);
    }

    internal void SessionClosing(ISession session, bool deleteSubscriptions)
    {
        if (deleteSubscriptions)
            foreach (var s in m_subscriptions.Values.Where(x => x.SessionId == session.Id).ToList()) DeleteSubscription(s);
        if (m_queues.TryRemove(session.Id, out var queue))
        {
            lock (queue.Lock) queue.Closed = true;
            queue.Signal.Release(Math.Max(1, queue.Waiting));
        }
    }

    internal bool HasSubscriptions(ISession session) => m_subscriptions.Values.Any(s => s.SessionId == session?.Id);

    internal uint NextMonitoredItemId() => (uint)Interlocked.Increment(ref m_lastMonitoredItemId);
    internal uint MaxNotificationQueueSize => m_maxNotificationQueueSize;
    internal uint MaxEventQueueSize => m_maxEventQueueSize;

    private PublishQueue GetQueue(ISession session) => m_queues.GetOrAdd(session.Id, _ => new PublishQueue());

    /// <summary>Milliseconds since the session last asked for notifications (0 while a Publish call waits).</summary>
    internal double PublishingIdleFor(ISession session)
    {
        if (session == null || !m_queues.TryGetValue(session.Id, out var q)) return 0;
        lock (q.Lock) return q.Waiting > 0 ? 0 : (DateTime.UtcNow - q.LastActivity).TotalMilliseconds;
    }

    internal void Enqueue(Subscription subscription, NotificationMessage message)
    {
        if (subscription.Session == null || !m_queues.TryGetValue(subscription.Session.Id, out var q)) return;
        lock (q.Lock)
        {
            // keep-alives are not piled up: one pending keep-alive per subscription is enough.
            if (message.NotificationData.Count == 0 && q.Messages.Any(m => m.Subscription == subscription && m.Message.NotificationData.Count == 0)) return;
            q.Messages.AddLast((subscription, message));
        }
        q.Signal.Release();
    }

    private void RemoveQueuedMessages(Subscription subscription)
    {
        if (subscription.Session == null || !m_queues.TryGetValue(subscription.Session.Id, out var q)) return;
        lock (q.Lock)
        {
            for (var node = q.Messages.First; node != null;)
            {
                var next = node.Next;
                if (node.Value.Subscription == subscription && node.Value.Message.NotificationData.Count == 0) q.Messages.Remove(node);
                node = next;
            }
        }
    }

    /// <summary>Answers a Publish call: acknowledges, then waits for the next message of any subscription of the session.</summary>
    internal PublishResponse Publish(OperationContext context, RequestHeader requestHeader, SubscriptionAcknowledgementCollection acknowledgements)
    {
        var session = context.Session;
        var results = new StatusCodeCollection();
        if (acknowledgements != null)
            foreach (var ack in acknowledgements)
            {
                if (m_subscriptions.TryGetValue(ack.SubscriptionId, out var s) && s.SessionId == session.Id) results.Add(AsServerSubscription(s).Acknowledge(ack.SequenceNumber));
                else results.Add(StatusCodes.BadSubscriptionIdInvalid);
            }
        var q = GetQueue(session);
        lock (q.Lock) { q.LastActivity = DateTime.UtcNow; q.Waiting++; }
        try
        {
            var timeout = requestHeader?.TimeoutHint > 0 ? (int)Math.Min(requestHeader.TimeoutHint, 30000u) : 30000;
            var deadline = DateTime.UtcNow.AddMilliseconds(timeout);
            while (true)
            {
                lock (q.Lock)
                {
                    if (q.Closed) throw new ServiceResultException(StatusCodes.BadSessionClosed);
                    if (q.Messages.Count > 0)
                    {
                        var (subscription, message) = q.Messages.First.Value;
                        q.Messages.RemoveFirst();
                        bool more = q.Messages.Any(m => m.Subscription == subscription);
                        return new PublishResponse
                        {
                            ResponseHeader = new ResponseHeader { Timestamp = DateTime.UtcNow, RequestHandle = requestHeader?.RequestHandle ?? 0 },
                            SubscriptionId = subscription.Id, AvailableSequenceNumbers = subscription.AvailableSequenceNumbers, MoreNotifications = more,
                            NotificationMessage = message, Results = results, DiagnosticInfos = new DiagnosticInfoCollection()
                        };
                    }
                    if (!HasSubscriptions(session)) throw new ServiceResultException(StatusCodes.BadNoSubscription);
                }
                var remaining = deadline - DateTime.UtcNow;
                if (remaining <= TimeSpan.Zero) throw new ServiceResultException(StatusCodes.BadTimeout);
                q.Signal.Wait(remaining < TimeSpan.FromMilliseconds(500) ? remaining : TimeSpan.FromMilliseconds(500));
            }
        }
        finally
        {
            lock (q.Lock) { q.Waiting--; q.LastActivity = DateTime.UtcNow; }
        }
    }

    internal NotificationMessage Republish(OperationContext context, uint subscriptionId, uint retransmitSequenceNumber)
    {
        var s = GetSubscription(context, subscriptionId);
        return s.Republish(retransmitSequenceNumber) ?? throw new ServiceResultException(StatusCodes.BadMessageNotAvailable);
    }

    /// <summary>Queues RefreshStart/RefreshEnd on the event items of a subscription (no conditions are held by this server).</summary>
    internal ServiceResult ConditionRefresh(OperationContext context, uint subscriptionId, uint monitoredItemId = 0)
    {
        if (!m_subscriptions.TryGetValue(subscriptionId, out var s) || s.SessionId != context.SessionId) return StatusCodes.BadSubscriptionIdInvalid;
        var items = AsServerSubscription(s).MonitoredItems.Where(i => i.IsEventItem && (monitoredItemId == 0 || i.Id == monitoredItemId)).ToList();
        if (monitoredItemId != 0 && items.Count == 0) return StatusCodes.BadMonitoredItemIdInvalid;
        var systemContext = m_server.DefaultSystemContext;
        foreach (var item in items)
        {
            var start = new BaseEventState(null) { TypeDefinitionId = ObjectTypeIds.RefreshStartEventType };
            start.Initialize(systemContext, null, EventSeverity.Low, null);
            item.QueueEvent(start);
            var end = new BaseEventState(null) { TypeDefinitionId = ObjectTypeIds.RefreshEndEventType };
            end.Initialize(systemContext, null, EventSeverity.Low, null);
            item.QueueEvent(end);
        }
        return ServiceResult.Good;
    }
}

/// <summary>Sets the overflow bit of a status code.</summary>
internal static class StatusCodeOverflowExtension
{
    public static StatusCode SetOverflow(this StatusCode code, bool overflow)
        => new StatusCode(overflow ? (code.Code & 0xFFFF0000u) | 0x480u | (code.Code & 0x3Fu) : code.Code & ~0x80u);
}
}
