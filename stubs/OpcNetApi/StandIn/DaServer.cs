// Stand-in for the OPC Classic .NET API (not the real library): the in-process DA server that the COM and XML-DA
// factories connect to, and the per-client session that serves reads, writes, browses, properties and
// subscriptions from its address space.
using System;
using System.Collections.Generic;
using System.Linq;
using Opc.Da;

namespace Opc.StandIn;

internal class DaServer
{
    private readonly List<DaServerSession> _sessions = new List<DaServerSession>();
    private volatile bool _running = true;

    public DaServer(string name, DaAddressSpace addressSpace)
    {
        Name = name;
        AddressSpace = addressSpace ?? DaAddressSpace.CreateDefault();
        StartTime = DateTime.UtcNow;
    }

    public string Name { get; }

    public DaAddressSpace AddressSpace { get; }

    public DateTime StartTime { get; private set; }

    /// <summary>The state GetStatus reports while the server runs.</summary>
    public serverState State { get; set; } = serverState.running;

    public string StatusInfo { get; set; }

    /// <summary>Smallest update rate (milliseconds) a subscription gets; faster requests are revised up to it.</summary>
    public int MinimumUpdateRate { get; set; } = 50;

    public bool IsRunning => _running;

    internal DateTime LastUpdateTime { get; set; }

    /// <summary>Opens a client session; fails while the server is shut down.</summary>
    public DaServerSession Connect()
    {
        if (!_running)
            throw new ConnectFailedException(Name + " is shut down.", null);
        var session = new DaServerSession(this);
        lock (_sessions)
            _sessions.Add(session);
        return session;
    }

    /// <summary>Tells every client that the server shuts down and refuses connections until <see cref="Start"/>.</summary>
    public void Shutdown(string reason)
    {
        _running = false;
        DaServerSession[] sessions;
        lock (_sessions)
        {
            sessions = _sessions.ToArray();
            _sessions.Clear();
        }
        foreach (DaServerSession session in sessions)
        {
            session.Close();
            session.NotifyShutdown(reason);
        }
    }

    public void Start()
    {
        StartTime = DateTime.UtcNow;
        _running = true;
    }

    internal void Detach(DaServerSession session)
    {
        lock (_sessions)
            _sessions.Remove(session);
    }
}

internal class DaServerSession : ServerSession, Da.IServer
{
    private readonly List<DaSubscription> _subscriptions = new List<DaSubscription>();
    private volatile bool _closed;
    private int _filters = (int)ResultFilter.All;

    internal DaServerSession(DaServer server)
    {
        Server = server;
    }

    public DaServer Server { get; }

    private DaAddressSpace Space => Server.AddressSpace;

    internal int Filters => _filters;

    protected override void CheckUsable()
    {
        if (Disposed)
            throw new ObjectDisposedException(GetType().FullName);
        if (_closed || !Server.IsRunning)
            throw new ResultIDException(ResultID.E_FAIL, Server.Name + " has shut down.");
    }

    internal void Close()
    {
        _closed = true;
        foreach (DaSubscription subscription in TakeSubscriptions())
            subscription.Close();
    }

    protected override void OnDisposed()
    {
        Close();
        Server.Detach(this);
    }

    public int GetResultFilters()
    {
        CheckUsable();
        return _filters;
    }

    public void SetResultFilters(int filters)
    {
        CheckUsable();
        _filters = filters & (int)ResultFilter.All;
    }

    public ServerStatus GetStatus()
    {
        CheckUsable();
        return new ServerStatus
        {
            VendorInfo = "BriviNex in-process stand-in OPC DA server",
            ProductVersion = typeof(DaServer).Assembly.GetName().Version.ToString(),
            ServerState = Server.State,
            StatusInfo = Server.StatusInfo ?? Server.State.ToString(),
            StartTime = Server.StartTime,
            LastUpdateTime = Server.LastUpdateTime,
            CurrentTime = DateTime.UtcNow,
        };
    }

    public ItemValueResult[] Read(Item[] items)
    {
        CheckUsable();
        if (items == null)
            throw new ArgumentNullException(nameof(items));
        return items.Select(item => ReadItem(item, item?.ReqType)).ToArray();
    }

    internal ItemValueResult ReadItem(ItemIdentifier item, Type reqType)
    {
        var result = new ItemValueResult(item);
        DaNode node = Space.FindItem(item?.ItemName);
        if (node == null)
            return Finish(result, ResultID.Da.E_UNKNOWN_ITEM_NAME);
        if ((node.AccessRights & accessRights.readable) == 0)
            return Finish(result, ResultID.Da.E_WRITEONLY);
        DaSample sample;
        try
        {
            sample = Space.Sample(node);
            result.Value = ValueConverter.Convert(sample.Value, reqType);
        }
        catch (ResultIDException e)
        {
            return Finish(result, e.Result);
        }
        result.Quality = sample.Quality;
        result.QualitySpecified = true;
        result.Timestamp = sample.Timestamp;
        result.TimestampSpecified = true;
        return Finish(result, ResultID.S_OK);
    }

    public IdentifiedResult[] Write(ItemValue[] values)
    {
        CheckUsable();
        if (values == null)
            throw new ArgumentNullException(nameof(values));
        return values.Select(WriteItem).ToArray();
    }

    internal IdentifiedResult WriteItem(ItemValue value)
    {
        var result = new IdentifiedResult(value);
        DaNode node = Space.FindItem(value?.ItemName);
        if (node == null)
            return Finish(result, ResultID.Da.E_UNKNOWN_ITEM_NAME);
        if ((node.AccessRights & accessRights.writable) == 0)
            return Finish(result, ResultID.Da.E_READONLY);
        try
        {
            Space.Write(node, value.Value, value.QualitySpecified ? value.Quality : (Quality?)null,
                value.TimestampSpecified ? value.Timestamp : (DateTime?)null);
        }
        catch (ResultIDException e)
        {
            return Finish(result, e.Result);
        }
        return Finish(result, ResultID.S_OK);
    }

    public Da.ISubscription CreateSubscription(SubscriptionState state)
    {
        CheckUsable();
        if (state == null)
            throw new ArgumentNullException(nameof(state));
        var subscription = new DaSubscription(this, state);
        lock (_subscriptions)
            _subscriptions.Add(subscription);
        return subscription;
    }

    public void CancelSubscription(Da.ISubscription subscription)
    {
        CheckUsable();
        bool removed;
        lock (_subscriptions)
            removed = subscription is DaSubscription own && _subscriptions.Remove(own);
        if (!removed)
            throw new ResultIDException(ResultID.Da.E_INVALIDHANDLE, "The subscription does not belong to this server.");
        ((DaSubscription)subscription).Close();
    }

    public BrowseElement[] Browse(ItemIdentifier itemID, BrowseFilters filters, out BrowsePosition position)
    {
        CheckUsable();
        position = null;
        filters ??= new BrowseFilters();
        DaNode parent = Space.FindNode(itemID?.ItemName);
        if (parent == null || parent.IsItem && !parent.HasChildren)
            throw new ResultIDException(ResultID.Da.E_UNKNOWN_ITEM_NAME, "Cannot browse " + itemID?.ItemName + ".");

        BrowseElement[] elements = Space.ChildrenOf(parent)
            .Where(node => Passes(node, filters))
            .Select(node => ToElement(node, filters))
            .ToArray();
        return Page(elements, new BrowsePosition(itemID, filters), out position);
    }

    public BrowseElement[] BrowseNext(ref BrowsePosition position)
    {
        CheckUsable();
        if (position?.Remaining == null)
            throw new ResultIDException(ResultID.Da.E_INVALIDCONTINUATIONPOINT);
        BrowseElement[] remaining = position.Remaining;
        BrowseElement[] page = Page(remaining, position, out BrowsePosition next);
        position = next;
        return page;
    }

    private static BrowseElement[] Page(BrowseElement[] elements, BrowsePosition position, out BrowsePosition next)
    {
        int max = position.Filters?.MaxElementsReturned ?? 0;
        if (max <= 0 || elements.Length <= max)
        {
            next = null;
            return elements;
        }
        position.Remaining = elements.Skip(max).ToArray();
        next = position;
        return elements.Take(max).ToArray();
    }

    private static bool Passes(DaNode node, BrowseFilters filters)
    {
        switch (filters.BrowseFilter)
        {
            case browseFilter.branch:
                if (!node.HasChildren)
                    return false;
                break;
            case browseFilter.item:
                if (!node.IsItem)
                    return false;
                break;
        }
        return Wildcard.Matches(node.Name, filters.ElementNameFilter);
    }

    private BrowseElement ToElement(DaNode node, BrowseFilters filters)
    {
        var element = new BrowseElement
        {
            Name = node.Name,
            ItemName = node.ItemId,
            ItemPath = null,
            IsItem = node.IsItem,
            HasChildren = node.HasChildren,
        };
        if (node.IsItem && (filters.ReturnAllProperties || filters.PropertyIDs != null && filters.PropertyIDs.Length > 0))
        {
            element.Properties = PropertiesOf(node, filters.ReturnAllProperties ? null : filters.PropertyIDs, filters.ReturnPropertyValues)
                .ToArray();
        }
        return element;
    }

    public ItemPropertyCollection[] GetProperties(ItemIdentifier[] itemIDs, PropertyID[] propertyIDs, bool returnValues)
    {
        CheckUsable();
        if (itemIDs == null)
            throw new ArgumentNullException(nameof(itemIDs));
        var results = new ItemPropertyCollection[itemIDs.Length];
        for (int i = 0; i < itemIDs.Length; i++)
        {
            var collection = new ItemPropertyCollection(itemIDs[i]);
            DaNode node = Space.FindItem(itemIDs[i]?.ItemName);
            if (node == null)
            {
                collection.ResultID = ResultID.Da.E_UNKNOWN_ITEM_NAME;
            }
            else
            {
                collection.ResultID = ResultID.S_OK;
                foreach (ItemProperty property in PropertiesOf(node, propertyIDs, returnValues))
                    collection.Add(property);
            }
            results[i] = collection;
        }
        return results;
    }

    public string[] BrowseAccessPath(ItemIdentifier itemID)
    {
        CheckUsable();
        if (Space.FindItem(itemID?.ItemName) == null)
            throw new ResultIDException(ResultID.Da.E_UNKNOWN_ITEM_NAME);
        // The stand-in's items have a single access path, the default one.
        return new string[0];
    }

    /// <summary>The properties of an item; all that apply when propertyIDs is null.</summary>
    private IEnumerable<ItemProperty> PropertiesOf(DaNode node, PropertyID[] propertyIDs, bool returnValues)
    {
        var available = new List<PropertyID>
        {
            Property.DATATYPE, Property.VALUE, Property.QUALITY, Property.TIMESTAMP, Property.ACCESSRIGHTS,
            Property.SCANRATE, Property.EUTYPE,
        };
        if (node.EUType == euType.enumerated)
            available.Add(Property.EUINFO);
        if (!string.IsNullOrEmpty(node.Description))
            available.Add(Property.DESCRIPTION);
        if (node.EUType == euType.analog)
            available.AddRange(new[] { Property.HIGHEU, Property.LOWEU });
        if (node.EngineeringUnits != null)
            available.Add(Property.ENGINEERINGUINITS);

        DaSample sample = returnValues ? Space.Sample(node) : default;
        foreach (PropertyID id in propertyIDs ?? available.ToArray())
        {
            var property = new ItemProperty { ID = id, ItemName = null, ItemPath = null };
            if (!available.Contains(id))
            {
                property.ResultID = ResultID.Da.E_INVALID_PID;
                yield return property;
                continue;
            }

            object value = PropertyValue(node, id, sample, out string description);
            property.Description = description;
            property.DataType = value?.GetType() ?? typeof(object);
            if (id == Property.DATATYPE)
                property.DataType = typeof(Type);
            if (returnValues)
            {
                if (id == Property.VALUE && (node.AccessRights & accessRights.readable) == 0)
                {
                    property.ResultID = ResultID.Da.E_WRITEONLY;
                    yield return property;
                    continue;
                }
                property.Value = value;
            }
            property.ResultID = ResultID.S_OK;
            yield return property;
        }
    }

    private static object PropertyValue(DaNode node, PropertyID id, DaSample sample, out string description)
    {
        if (id == Property.DATATYPE) { description = "Item Canonical DataType"; return node.DataType; }
        if (id == Property.VALUE) { description = "Item Value"; return sample.Value ?? DefaultOf(node.DataType); }
        if (id == Property.QUALITY) { description = "Item Quality"; return sample.Quality; }
        if (id == Property.TIMESTAMP) { description = "Item Timestamp"; return sample.Timestamp; }
        if (id == Property.ACCESSRIGHTS) { description = "Item Access Rights"; return node.AccessRights; }
        if (id == Property.SCANRATE) { description = "Server Scan Rate"; return node.ScanRate; }
        if (id == Property.EUTYPE) { description = "Item EU Type"; return node.EUType; }
        if (id == Property.EUINFO) { description = "Item EUInfo"; return node.EUInfo; }
        if (id == Property.DESCRIPTION) { description = "Item Description"; return node.Description; }
        if (id == Property.HIGHEU) { description = "High EU"; return node.HighEU; }
        if (id == Property.LOWEU) { description = "Low EU"; return node.LowEU; }
        if (id == Property.ENGINEERINGUINITS) { description = "EU Units"; return node.EngineeringUnits; }
        description = id.ToString();
        return null;
    }

    private static object DefaultOf(Type type) => type != null && type.IsValueType ? Activator.CreateInstance(type) : null;

    /// <summary>Sets the result code and applies the result filters to the optional fields of a result.</summary>
    internal TResult Finish<TResult>(TResult result, ResultID resultID) where TResult : ItemIdentifier, IResult
    {
        result.ResultID = resultID;
        if ((_filters & (int)ResultFilter.ItemName) == 0)
            result.ItemName = null;
        if ((_filters & (int)ResultFilter.ItemPath) == 0)
            result.ItemPath = null;
        if ((_filters & (int)ResultFilter.ClientHandle) == 0)
            result.ClientHandle = null;
        if ((_filters & (int)(ResultFilter.ErrorText | ResultFilter.DiagnosticInfo)) != 0 && resultID.Failed())
            result.DiagnosticInfo = ErrorTexts.Get(resultID);
        return result;
    }

    private DaSubscription[] TakeSubscriptions()
    {
        lock (_subscriptions)
        {
            DaSubscription[] all = _subscriptions.ToArray();
            _subscriptions.Clear();
            return all;
        }
    }
}
