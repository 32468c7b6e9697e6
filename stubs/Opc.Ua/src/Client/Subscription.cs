// Stand-in for the OPC UA .NET stack (not the real library): the client Subscription and MonitoredItem. A subscription
// is created on the server through its session; items added to it are created, modified and deleted on the server by
// ApplyChanges; the session's publish loop hands each NotificationMessage to SaveMessageInCache, which raises the
// monitored items' Notification events. MonitoredItemStatus keeps the results of the server calls.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Opc.Ua.Client
{
public delegate void MonitoredItemNotificationEventHandler(MonitoredItem monitoredItem, MonitoredItemNotificationEventArgs e);
public delegate void SubscriptionStateChangedEventHandler(Subscription subscription, SubscriptionStateChangedEventArgs e);

public class MonitoredItemNotificationEventArgs : EventArgs
{
    public MonitoredItemNotificationEventArgs(IEncodeable notificationValue) { NotificationValue = notificationValue; }
    public IEncodeable NotificationValue { get; }
}

[Flags]
public enum SubscriptionChangeMask
{
    None = 0, Created = 1, Deleted = 2, Modified = 4, ItemsAdded = 8, ItemsRemoved = 16, ItemsCreated = 32, ItemsDeleted = 64, ItemsModified = 128, Transferred = 256
}

public class SubscriptionStateChangedEventArgs : EventArgs
{
    internal SubscriptionStateChangedEventArgs(SubscriptionChangeMask changeMask) { Status = changeMask; }
    public SubscriptionChangeMask Status { get; }
}

/// <summary>The state of a monitored item on the server, as the server's answers reported it.</summary>
public class MonitoredItemStatus
{
    public MonitoredItemStatus() { }
    public uint Id { get; private set; }
    public bool Created { get; private set; }
    public ServiceResult Error { get; private set; }
    public NodeId NodeId { get; private set; }
    public uint AttributeId { get; private set; }
    public string IndexRange { get; private set; }
    public QualifiedName DataEncoding { get; private set; }
    public MonitoringMode MonitoringMode { get; private set; }
    public uint ClientHandle { get; private set; }
    public double SamplingInterval { get; private set; }
    public MonitoringFilter Filter { get; private set; }
    public MonitoringFilterResult FilterResult { get; private set; }
    public uint QueueSize { get; private set; }
    public bool DiscardOldest { get; private set; }

    private void SetCreateResult(MonitoredItemCreateRequest request, MonitoredItemCreateResult result, ServiceResult error)
    {
        NodeId = request.ItemToMonitor.NodeId;
        AttributeId = request.ItemToMonitor.AttributeId;
        IndexRange = request.ItemToMonitor.IndexRange;
        DataEncoding = request.ItemToMonitor.DataEncoding;
        MonitoringMode = request.MonitoringMode;
        ClientHandle = request.RequestedParameters.ClientHandle;
        SamplingInterval = request.RequestedParameters.SamplingInterval;
        QueueSize = request.RequestedParameters.QueueSize;
        DiscardOldest = request.RequestedParameters.DiscardOldest;
        Filter = request.RequestedParameters.Filter?.Body as MonitoringFilter;
        Error = error;
        if (ServiceResult.IsGood(error))
        {
            Id = result.MonitoredItemId;
            SamplingInterval = result.RevisedSamplingInterval;
            QueueSize = result.RevisedQueueSize;
            FilterResult = result.FilterResult?.Body as MonitoringFilterResult;
            Created = true;
        }
    }

    private void SetModifyResult(MonitoredItemModifyRequest request, MonitoredItemModifyResult result, ServiceResult error)
    {
        Error = error;
        if (ServiceResult.IsGood(error))
        {
            ClientHandle = request.RequestedParameters.ClientHandle;
            SamplingInterval = result.RevisedSamplingInterval;
            QueueSize = result.RevisedQueueSize;
            DiscardOldest = request.RequestedParameters.DiscardOldest;
            Filter = request.RequestedParameters.Filter?.Body as MonitoringFilter;
            FilterResult = result.FilterResult?.Body as MonitoringFilterResult;
        }
    }

    private void SetDeleteResult(ServiceResult error)
    {
        Id = 0;
        Created = false;
        Error = ServiceResult.IsBad(error) && error.StatusCode != StatusCodes.BadMonitoredItemIdInvalid ? error : null;
    }

    internal void SetMonitoringModeResult(MonitoringMode mode, ServiceResult error)
    {
        if (ServiceResult.IsGood(error)) MonitoringMode = mode;
        Error = ServiceResult.IsBad(error) ? error : Error;
    }

    internal void SetError(ServiceResult error) => Error = error;
    internal void Reset() { Id = 0; Created = false; }

    internal void ApplyCreate(MonitoredItemCreateRequest request, MonitoredItemCreateResult result, ServiceResult error) => SetCreateResult(request, result, error);
    internal void ApplyModify(MonitoredItemModifyRequest request, MonitoredItemModifyResult result, ServiceResult error) => SetModifyResult(request, result, error);
    internal void ApplyDelete(ServiceResult error) => SetDeleteResult(error);
}

public class MonitoringFilterResult : IEncodeable
{
    public virtual ExpandedNodeId TypeId => new ExpandedNodeId(731u);
    public virtual ExpandedNodeId BinaryEncodingId => new ExpandedNodeId(733u);
    public virtual ExpandedNodeId XmlEncodingId => new ExpandedNodeId(732u);
    public virtual void Encode(IEncoder encoder) { }
    public virtual void Decode(IDecoder decoder) { }
    public virtual bool IsEqual(IEncodeable encodeable) => encodeable is MonitoringFilterResult;
}

/// <summary>A client monitored item.</summary>
public class MonitoredItem : ICloneable
{
    private static long s_globalClientHandle;
    private readonly object m_cache = new object();
    private readonly Queue<IEncodeable> m_values = new Queue<IEncodeable>();
    private NodeId m_startNodeId = NodeId.Null;
    private uint m_attributeId = Attributes.Value;
    private string m_indexRange;
    private QualifiedName m_encoding;
    private MonitoringMode m_monitoringMode = MonitoringMode.Reporting;
    private int m_samplingInterval = -1;
    private MonitoringFilter m_filter;
    private uint m_queueSize;
    private bool m_discardOldest = true;
    private string m_relativePath;

    private event MonitoredItemNotificationEventHandler m_Notification;

    public MonitoredItem() : this((uint)Interlocked.Increment(ref s_globalClientHandle)) { }
    public MonitoredItem(uint clientHandle)
    {
        ClientHandle = clientHandle;
        Status = new MonitoredItemStatus();
        AttributesModified = true;
        DisplayName = "MonitoredItem";
        CacheQueueSize = 1;
    }
    public MonitoredItem(MonitoredItem template) : this(template, false) { }
    public MonitoredItem(MonitoredItem template, bool copyEventHandlers) : this(template, copyEventHandlers, false) { }
    public MonitoredItem(MonitoredItem template, bool copyEventHandlers, bool copyClientHandle) : this()
    {
        if (template == null) return;
        var name = template.DisplayName ?? "MonitoredItem";
        DisplayName = name;
        m_startNodeId = template.m_startNodeId;
        m_relativePath = template.m_relativePath;
        m_attributeId = template.m_attributeId;
        m_indexRange = template.m_indexRange;
        m_encoding = template.m_encoding;
        m_monitoringMode = template.m_monitoringMode;
        m_samplingInterval = template.m_samplingInterval;
        m_filter = Utils.Clone(template.m_filter);
        m_queueSize = template.m_queueSize;
        m_discardOldest = template.m_discardOldest;
        NodeClass = template.NodeClass;
        CacheQueueSize = template.CacheQueueSize;
        Handle = template.Handle;
        if (copyEventHandlers) m_Notification = template.m_Notification;
        if (copyClientHandle) ClientHandle = template.ClientHandle;
        AttributesModified = true;
    }

    public string DisplayName { get; set; }
    public NodeId StartNodeId { get => m_startNodeId; set { m_startNodeId = value; AttributesModified = true; } }
    public string RelativePath { get => m_relativePath; set { m_relativePath = value; AttributesModified = true; } }
    public NodeClass NodeClass { get; set; } = NodeClass.Variable;
    public uint AttributeId { get => m_attributeId; set { m_attributeId = value; AttributesModified = true; } }
    public string IndexRange { get => m_indexRange; set { m_indexRange = value; AttributesModified = true; } }
    public QualifiedName Encoding { get => m_encoding; set { m_encoding = value; AttributesModified = true; } }
    public MonitoringMode MonitoringMode { get => m_monitoringMode; set { m_monitoringMode = value; AttributesModified = true; } }
    public int SamplingInterval { get => m_samplingInterval; set { m_samplingInterval = value; AttributesModified = true; } }
    public MonitoringFilter Filter { get => m_filter; set { m_filter = value; AttributesModified = true; } }
    public uint QueueSize { get => m_queueSize; set { m_queueSize = value; AttributesModified = true; } }
    public bool DiscardOldest { get => m_discardOldest; set { m_discardOldest = value; AttributesModified = true; } }
    public uint ClientHandle { get; private set; }
    public object Handle { get; set; }
    public Subscription Subscription { get; internal set; }
    public MonitoredItemStatus Status { get; private set; }
    public bool Created => Status.Created;
    public uint ServerId => Status.Id;
    public NodeId ResolvedNodeId => m_startNodeId;
    public bool AttributesModified { get; private set; }
    public int CacheQueueSize { get; set; }
    public IEncodeable LastValue { get; private set; }
    public NotificationMessage LastMessage { get; internal set; }

    public event MonitoredItemNotificationEventHandler Notification { add => m_Notification += value; remove => m_Notification -= value; }

    public IList<DataValue> DequeueValues()
    {
        lock (m_cache) { var r = m_values.OfType<MonitoredItemNotification>().Select(n => n.Value).ToList(); m_values.Clear(); return r; }
    }
    public IList<EventFieldList> DequeueEvents()
    {
        lock (m_cache) { var r = m_values.OfType<EventFieldList>().ToList(); m_values.Clear(); return r; }
    }

    /// <summary>Keeps a notification for this item and raises Notification.</summary>
    public void SaveValueInCache(IEncodeable newValue)
    {
        lock (m_cache)
        {
            LastValue = newValue;
            m_values.Enqueue(newValue);
            while (m_values.Count > Math.Max(1, CacheQueueSize)) m_values.Dequeue();
        }
        m_Notification?.Invoke(this, new MonitoredItemNotificationEventArgs(newValue));
    }

    internal MonitoredItemCreateRequest GetCreateRequest()
        => new MonitoredItemCreateRequest
        {
            ItemToMonitor = new ReadValueId { NodeId = m_startNodeId, AttributeId = m_attributeId, IndexRange = m_indexRange, DataEncoding = m_encoding ?? QualifiedName.Null },
            MonitoringMode = m_monitoringMode,
            RequestedParameters = GetParameters()
        };

    internal MonitoredItemModifyRequest GetModifyRequest()
        => new MonitoredItemModifyRequest { MonitoredItemId = Status.Id, RequestedParameters = GetParameters() };

    private MonitoringParameters GetParameters()
        => new MonitoringParameters
        {
            ClientHandle = ClientHandle, SamplingInterval = m_samplingInterval, QueueSize = m_queueSize, DiscardOldest = m_discardOldest,
            Filter = m_filter == null ? new ExtensionObject() : new ExtensionObject(m_filter)
        };

    internal void SetCreateResult(MonitoredItemCreateRequest request, MonitoredItemCreateResult result, ServiceResult error)
    {
        Status.ApplyCreate(request, result, error);
        if (ServiceResult.IsGood(error)) AttributesModified = false;
    }

    internal void SetModifyResult(MonitoredItemModifyRequest request, MonitoredItemModifyResult result, ServiceResult error)
    {
        Status.ApplyModify(request, result, error);
        if (ServiceResult.IsGood(error)) AttributesModified = false;
    }

    internal void SetDeleteResult(ServiceResult error) { Status.ApplyDelete(error); AttributesModified = true; }

    public void SetError(ServiceResult error) => Status.SetError(error);

    public object Clone() => new MonitoredItem(this, true, true);
    public MonitoredItem CloneMonitoredItem(bool copyEventHandlers, bool copyClientHandle) => new MonitoredItem(this, copyEventHandlers, copyClientHandle);
    public override string ToString() => DisplayName + " " + m_startNodeId;
}

/// <summary>A client subscription.</summary>
public class Subscription : IDisposable, ICloneable
{
    private readonly object m_lock = new object();
    private readonly Dictionary<uint, MonitoredItem> m_monitoredItems = new Dictionary<uint, MonitoredItem>();
    private readonly List<MonitoredItem> m_deletedItems = new List<MonitoredItem>();
    private Timer m_watchdog;
    private DateTime m_lastNotificationTime;
    private bool m_publishingStopped;
    private uint m_lastSequenceNumber;

    public Subscription() { DefaultItem = new MonitoredItem { DisplayName = "MonitoredItem", SamplingInterval = -1, MonitoringMode = MonitoringMode.Reporting, QueueSize = 0, DiscardOldest = true }; }
    public Subscription(Subscription template) : this(template, false) { }
    public Subscription(Subscription template, bool copyEventHandlers) : this()
    {
        if (template == null) return;
        DisplayName = template.DisplayName;
        PublishingInterval = template.PublishingInterval;
        KeepAliveCount = template.KeepAliveCount;
        LifetimeCount = template.LifetimeCount;
        MinLifetimeInterval = template.MinLifetimeInterval;
        MaxNotificationsPerPublish = template.MaxNotificationsPerPublish;
        PublishingEnabled = template.PublishingEnabled;
        Priority = template.Priority;
        TimestampsToReturn = template.TimestampsToReturn;
        MaxMessageCount = template.MaxMessageCount;
        DefaultItem = new MonitoredItem(template.DefaultItem, copyEventHandlers, false);
        Handle = template.Handle;
        if (copyEventHandlers)
        {
            StateChanged = template.StateChanged;
            PublishStatusChanged = template.PublishStatusChanged;
            FastDataChangeCallback = template.FastDataChangeCallback;
            FastEventCallback = template.FastEventCallback;
        }
        foreach (var item in template.MonitoredItems) AddItem(new MonitoredItem(item, copyEventHandlers, true));
    }

    public string DisplayName { get; set; } = "Subscription";
    public int PublishingInterval { get; set; }
    public uint KeepAliveCount { get; set; }
    public uint LifetimeCount { get; set; }
    public uint MinLifetimeInterval { get; set; }
    public uint MaxNotificationsPerPublish { get; set; }
    public bool PublishingEnabled { get; set; } = true;
    public byte Priority { get; set; }
    public TimestampsToReturn TimestampsToReturn { get; set; } = TimestampsToReturn.Both;
    public int MaxMessageCount { get; set; } = 10;
    public bool DisableMonitoredItemCache { get; set; }
    public MonitoredItem DefaultItem { get; set; }
    public object Handle { get; set; }
    public ISession Session { get; internal set; }
    public uint Id { get; private set; }
    public bool Created => Id != 0;
    public double CurrentPublishingInterval { get; private set; }
    public uint CurrentKeepAliveCount { get; private set; }
    public uint CurrentLifetimeCount { get; private set; }
    public bool CurrentPublishingEnabled { get; private set; }
    public byte CurrentPriority { get; private set; }
    public DateTime LastNotificationTime { get { lock (m_lock) return m_lastNotificationTime; } }
    public NotificationMessage LastNotification { get; private set; }
    public uint SequenceNumber => m_lastSequenceNumber;
    public bool PublishingStopped { get { lock (m_lock) return m_publishingStopped; } }
    public bool ChangesPending { get { lock (m_lock) return m_deletedItems.Count > 0 || m_monitoredItems.Values.Any(i => !i.Created || i.AttributesModified); } }
    public IEnumerable<MonitoredItem> MonitoredItems { get { lock (m_lock) return m_monitoredItems.Values.ToList(); } }
    public uint MonitoredItemCount { get { lock (m_lock) return (uint)m_monitoredItems.Count; } }

    public event SubscriptionStateChangedEventHandler StateChanged;
    public event EventHandler PublishStatusChanged;
    public Action<Subscription, DataChangeNotification, IList<string>> FastDataChangeCallback { get; set; }
    public Action<Subscription, EventNotificationList, IList<string>> FastEventCallback { get; set; }

    private Session RequireSession()
        => Session as Session ?? throw new ServiceResultException(StatusCodes.BadSessionIdInvalid, "The subscription is not attached to a session.");

    private void RaiseStateChanged(SubscriptionChangeMask mask)
    {
        try { StateChanged?.Invoke(this, new SubscriptionStateChangedEventArgs(mask)); } catch { }
    }

    // ---- subscription services ----
    public void Create() => CreateAsync().GetAwaiter().GetResult();

    public Task CreateAsync(CancellationToken ct = default)
    {
        if (Created) throw new ServiceResultException(StatusCodes.BadInvalidState, "Subscription has already been created.");
        var session = RequireSession();
        var keepAlive = KeepAliveCount == 0 ? 10u : KeepAliveCount;
        var lifetime = LifetimeCount;
        if (MinLifetimeInterval > 0 && PublishingInterval > 0 && lifetime * (uint)PublishingInterval < MinLifetimeInterval)
            lifetime = MinLifetimeInterval / (uint)PublishingInterval + 1;
        session.CreateSubscription(null, PublishingInterval, lifetime, keepAlive, MaxNotificationsPerPublish, PublishingEnabled, Priority,
            out var id, out var interval, out var revisedLifetime, out var revisedKeepAlive);
        lock (m_lock)
        {
            Id = id;
            CurrentPublishingInterval = interval;
            CurrentLifetimeCount = revisedLifetime;
            CurrentKeepAliveCount = revisedKeepAlive;
            CurrentPublishingEnabled = PublishingEnabled;
            CurrentPriority = Priority;
            m_lastNotificationTime = DateTime.UtcNow;
            m_publishingStopped = false;
        }
        StartWatchdog();
        session.StartPublishing();
        RaiseStateChanged(SubscriptionChangeMask.Created);
        CreateItems();
        return Task.CompletedTask;
    }

    public void Delete(bool silent)
    {
        if (!Created) return;
        StopWatchdog();
        try
        {
            RequireSession().DeleteSubscriptions(null, new UInt32Collection { Id }, out var results, out _);
            if (!silent && results.Count > 0 && StatusCode.IsBad(results[0])) throw new ServiceResultException(results[0].Code);
        }
        catch (Exception) when (silent) { }
        finally { SetDeleted(); }
    }

    public Task DeleteAsync(bool silent, CancellationToken ct = default) { Delete(silent); return Task.CompletedTask; }

    /// <summary>Marks the subscription and its items as no longer existing on the server.</summary>
    internal void SetDeleted()
    {
        StopWatchdog();
        bool was;
        lock (m_lock)
        {
            was = Id != 0;
            Id = 0;
            foreach (var item in m_monitoredItems.Values) item.SetDeleteResult(null);
            m_deletedItems.Clear();
        }
        if (was) RaiseStateChanged(SubscriptionChangeMask.Deleted);
    }

    public void Modify()
    {
        if (!Created) throw new ServiceResultException(StatusCodes.BadSubscriptionIdInvalid, "Subscription has not been created.");
        RequireSession().ModifySubscription(null, Id, PublishingInterval, LifetimeCount, KeepAliveCount == 0 ? 10u : KeepAliveCount, MaxNotificationsPerPublish,
            Priority, out var interval, out var lifetime, out var keepAlive);
        lock (m_lock)
        {
            CurrentPublishingInterval = interval; CurrentLifetimeCount = lifetime; CurrentKeepAliveCount = keepAlive; CurrentPriority = Priority;
        }
        StartWatchdog();
        RaiseStateChanged(SubscriptionChangeMask.Modified);
    }

    public Task ModifyAsync(CancellationToken ct = default) { Modify(); return Task.CompletedTask; }

    public void SetPublishingMode(bool enabled)
    {
        if (!Created) throw new ServiceResultException(StatusCodes.BadSubscriptionIdInvalid, "Subscription has not been created.");
        RequireSession().SetPublishingMode(null, enabled, new UInt32Collection { Id }, out var results, out _);
        if (results.Count > 0 && StatusCode.IsBad(results[0])) throw new ServiceResultException(results[0].Code);
        CurrentPublishingEnabled = enabled;
        RaiseStateChanged(SubscriptionChangeMask.Modified);
    }

    public Task SetPublishingModeAsync(bool enabled, CancellationToken ct = default) { SetPublishingMode(enabled); return Task.CompletedTask; }

    public bool ConditionRefresh()
    {
        if (!Created) return false;
        RequireSession().Call(null, new CallMethodRequestCollection
        {
            new CallMethodRequest { ObjectId = ObjectTypeIds.ConditionType, MethodId = MethodIds.ConditionType_ConditionRefresh, InputArguments = new VariantCollection { new Variant(Id) } }
        }, out var results, out _);
        return results.Count > 0 && StatusCode.IsGood(results[0].StatusCode);
    }

    // ---- items ----
    public void AddItem(MonitoredItem monitoredItem)
    {
        if (monitoredItem == null) throw new ArgumentNullException(nameof(monitoredItem));
        lock (m_lock)
        {
            if (m_monitoredItems.ContainsKey(monitoredItem.ClientHandle)) return;
            m_monitoredItems[monitoredItem.ClientHandle] = monitoredItem;
            monitoredItem.Subscription = this;
        }
        RaiseStateChanged(SubscriptionChangeMask.ItemsAdded);
    }

    public void AddItems(IEnumerable<MonitoredItem> monitoredItems) { foreach (var item in monitoredItems) AddItem(item); }

    public void RemoveItem(MonitoredItem monitoredItem)
    {
        if (monitoredItem == null) throw new ArgumentNullException(nameof(monitoredItem));
        lock (m_lock)
        {
            if (!m_monitoredItems.Remove(monitoredItem.ClientHandle)) return;
            monitoredItem.Subscription = null;
            if (monitoredItem.Created) m_deletedItems.Add(monitoredItem);
        }
        RaiseStateChanged(SubscriptionChangeMask.ItemsRemoved);
    }

    public void RemoveItems(IEnumerable<MonitoredItem> monitoredItems) { foreach (var item in monitoredItems.ToList()) RemoveItem(item); }

    public MonitoredItem FindItemByClientHandle(uint clientHandle) { lock (m_lock) return m_monitoredItems.TryGetValue(clientHandle, out var item) ? item : null; }

    /// <summary>Deletes removed items, modifies changed ones and creates new ones on the server.</summary>
    public void ApplyChanges()
    {
        DeleteItems();
        ModifyItems();
        CreateItems();
    }

    public Task ApplyChangesAsync(CancellationToken ct = default) { ApplyChanges(); return Task.CompletedTask; }

    public IList<MonitoredItem> CreateItems()
    {
        List<MonitoredItem> items;
        lock (m_lock) items = m_monitoredItems.Values.Where(i => !i.Created).ToList();
        if (items.Count == 0 || !Created) return items;
        var requests = new MonitoredItemCreateRequestCollection(items.Select(i => i.GetCreateRequest()));
        var header = RequireSession().CreateMonitoredItems(null, Id, TimestampsToReturn, requests, out var results, out var diagnostics);
        ClientBase.ValidateResponse(results, requests);
        for (int i = 0; i < items.Count; i++)
        {
            ServiceResult error = StatusCode.IsBad(results[i].StatusCode) ? ClientBase.GetResult(results[i].StatusCode, i, diagnostics, header) : null;
            items[i].SetCreateResult(requests[i], results[i], error);
        }
        RaiseStateChanged(SubscriptionChangeMask.ItemsCreated);
        return items;
    }

    public Task<IList<MonitoredItem>> CreateItemsAsync(CancellationToken ct = default) => Task.FromResult(CreateItems());

    public IList<MonitoredItem> ModifyItems()
    {
        List<MonitoredItem> items;
        lock (m_lock) items = m_monitoredItems.Values.Where(i => i.Created && i.AttributesModified).ToList();
        if (items.Count == 0 || !Created) return items;
        var requests = new MonitoredItemModifyRequestCollection(items.Select(i => i.GetModifyRequest()));
        var header = RequireSession().ModifyMonitoredItems(null, Id, TimestampsToReturn, requests, out var results, out var diagnostics);
        ClientBase.ValidateResponse(results, requests);
        for (int i = 0; i < items.Count; i++)
        {
            ServiceResult error = StatusCode.IsBad(results[i].StatusCode) ? ClientBase.GetResult(results[i].StatusCode, i, diagnostics, header) : null;
            items[i].SetModifyResult(requests[i], results[i], error);
        }
        foreach (var group in items.Where(i => i.Created && i.MonitoringMode != i.Status.MonitoringMode).GroupBy(i => i.MonitoringMode).ToList())
            SetMonitoringMode(group.Key, group.ToList());
        RaiseStateChanged(SubscriptionChangeMask.ItemsModified);
        return items;
    }

    public IList<MonitoredItem> DeleteItems()
    {
        List<MonitoredItem> items;
        lock (m_lock) { items = m_deletedItems.ToList(); m_deletedItems.Clear(); }
        if (items.Count == 0 || !Created) return items;
        var ids = new UInt32Collection(items.Select(i => i.Status.Id));
        var header = RequireSession().DeleteMonitoredItems(null, Id, ids, out var results, out var diagnostics);
        ClientBase.ValidateResponse(results, ids);
        for (int i = 0; i < items.Count; i++)
        {
            ServiceResult error = StatusCode.IsBad(results[i]) ? ClientBase.GetResult(results[i], i, diagnostics, header) : null;
            items[i].SetDeleteResult(error);
        }
        RaiseStateChanged(SubscriptionChangeMask.ItemsDeleted);
        return items;
    }

    public List<ServiceResult> SetMonitoringMode(MonitoringMode monitoringMode, IList<MonitoredItem> monitoredItems)
    {
        var items = monitoredItems.Where(i => i.Created).ToList();
        if (items.Count == 0) return null;
        var ids = new UInt32Collection(items.Select(i => i.Status.Id));
        var header = RequireSession().SetMonitoringMode(null, Id, monitoringMode, ids, out var results, out var diagnostics);
        ClientBase.ValidateResponse(results, ids);
        var errors = new List<ServiceResult>();
        for (int i = 0; i < items.Count; i++)
        {
            ServiceResult error = StatusCode.IsBad(results[i]) ? ClientBase.GetResult(results[i], i, diagnostics, header) : null;
            items[i].Status.SetMonitoringModeResult(monitoringMode, error);
            errors.Add(error);
        }
        return errors.Any(e => e != null) ? errors : null;
    }

    // ---- notifications ----
    /// <summary>Takes a NotificationMessage from the publish loop: notes the time and raises the items' notifications.</summary>
    public void SaveMessageInCache(IList<uint> availableSequenceNumbers, NotificationMessage message)
    {
        bool resumed;
        lock (m_lock)
        {
            m_lastNotificationTime = DateTime.UtcNow;
            resumed = m_publishingStopped;
            m_publishingStopped = false;
            if (message.NotificationData.Count > 0) { LastNotification = message; m_lastSequenceNumber = message.SequenceNumber; }
        }
        if (resumed) RaisePublishStatusChanged();
        foreach (var data in message.NotificationData)
        {
            switch (data?.Body)
            {
                case DataChangeNotification dataChange:
                    FastDataChangeCallback?.Invoke(this, dataChange, null);
                    foreach (var notification in dataChange.MonitoredItems)
                    {
                        var item = FindItemByClientHandle(notification.ClientHandle);
                        if (item == null) continue;
                        item.LastMessage = message;
                        item.SaveValueInCache(notification);
                    }
                    break;
                case EventNotificationList events:
                    FastEventCallback?.Invoke(this, events, null);
                    foreach (var fields in events.Events)
                    {
                        var item = FindItemByClientHandle(fields.ClientHandle);
                        if (item == null) continue;
                        item.LastMessage = message;
                        item.SaveValueInCache(fields);
                    }
                    break;
                case StatusChangeNotification statusChange:
                    if (StatusCode.IsBad(statusChange.Status)) SetDeleted();
                    break;
            }
        }
    }

    private void RaisePublishStatusChanged()
    {
        try { PublishStatusChanged?.Invoke(this, EventArgs.Empty); } catch { }
    }

    private double KeepAlivePeriod => CurrentPublishingInterval * (CurrentKeepAliveCount + 1) + 1000;

    private void StartWatchdog()
    {
        lock (m_lock)
        {
            m_watchdog?.Dispose();
            var period = (int)Math.Max(100, KeepAlivePeriod / 2);
            m_watchdog = new Timer(_ => CheckPublishing(), null, period, period);
        }
    }

    private void StopWatchdog()
    {
        lock (m_lock) { m_watchdog?.Dispose(); m_watchdog = null; }
    }

    private void CheckPublishing()
    {
        bool stopped;
        lock (m_lock)
        {
            if (!Created || m_publishingStopped) return;
            stopped = (DateTime.UtcNow - m_lastNotificationTime).TotalMilliseconds > KeepAlivePeriod;
            if (stopped) m_publishingStopped = true;
        }
        if (stopped) RaisePublishStatusChanged();
    }

    public void Dispose() { Dispose(true); GC.SuppressFinalize(this); }
    protected virtual void Dispose(bool disposing) { if (disposing) StopWatchdog(); }
    public virtual object Clone() => new Subscription(this, true);
    public override string ToString() => DisplayName + " " + Id;
}
}
