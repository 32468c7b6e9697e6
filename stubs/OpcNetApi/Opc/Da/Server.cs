// Stand-in for the OPC Classic .NET API (not the real library): the Data Access client-side server object; it
// forwards reads, writes, browses, property queries and subscriptions to the connected in-process server.
namespace Opc.Da;

internal interface IServer : Opc.IServer
{
    int GetResultFilters();

    void SetResultFilters(int filters);

    ServerStatus GetStatus();

    ItemValueResult[] Read(Item[] items);

    IdentifiedResult[] Write(ItemValue[] values);

    ISubscription CreateSubscription(SubscriptionState state);

    void CancelSubscription(ISubscription subscription);

    BrowseElement[] Browse(ItemIdentifier itemID, BrowseFilters filters, out BrowsePosition position);

    BrowseElement[] BrowseNext(ref BrowsePosition position);

    ItemPropertyCollection[] GetProperties(ItemIdentifier[] itemIDs, PropertyID[] propertyIDs, bool returnValues);

    string[] BrowseAccessPath(ItemIdentifier itemID);
}

internal class Server : Opc.Server, IServer
{
    private int _filters = (int)ResultFilter.Minimal;

    public Server(IFactory factory, URL url) : base(factory, url)
    {
    }

    public SubscriptionCollection Subscriptions { get; } = new SubscriptionCollection();

    public int Filters => _filters;

    private IServer DaRemote => Remote as IServer ?? throw new ResultIDException(ResultID.E_NOTSUPPORTED, "The server is not a Data Access server.");

    public override void Connect(ConnectData connectData)
    {
        base.Connect(connectData);
        DaRemote.SetResultFilters(_filters);
    }

    public override void Disconnect()
    {
        foreach (ISubscription subscription in Subscriptions.ToArray())
        {
            Subscriptions.Remove(subscription);
            subscription.Dispose();
        }
        base.Disconnect();
    }

    public int GetResultFilters()
    {
        _filters = DaRemote.GetResultFilters();
        return _filters;
    }

    public void SetResultFilters(int filters)
    {
        DaRemote.SetResultFilters(filters);
        _filters = filters;
    }

    public ServerStatus GetStatus() => DaRemote.GetStatus();

    public ItemValueResult[] Read(Item[] items) => DaRemote.Read(items);

    public IdentifiedResult[] Write(ItemValue[] values) => DaRemote.Write(values);

    public ISubscription CreateSubscription(SubscriptionState state)
    {
        ISubscription subscription = DaRemote.CreateSubscription(state);
        if (subscription != null)
            Subscriptions.Add(subscription);
        return subscription;
    }

    public void CancelSubscription(ISubscription subscription)
    {
        if (subscription == null)
            throw new System.ArgumentNullException(nameof(subscription));
        Subscriptions.Remove(subscription);
        DaRemote.CancelSubscription(subscription);
    }

    public BrowseElement[] Browse(ItemIdentifier itemID, BrowseFilters filters, out BrowsePosition position) =>
        DaRemote.Browse(itemID, filters, out position);

    public BrowseElement[] BrowseNext(ref BrowsePosition position) => DaRemote.BrowseNext(ref position);

    public ItemPropertyCollection[] GetProperties(ItemIdentifier[] itemIDs, PropertyID[] propertyIDs, bool returnValues) =>
        DaRemote.GetProperties(itemIDs, propertyIDs, returnValues);

    public string[] BrowseAccessPath(ItemIdentifier itemID) => DaRemote.BrowseAccessPath(itemID);
}

/// <summary>Bits selecting which optional fields the server fills in results.</summary>
[System.Flags]
internal enum ResultFilter
{
    ItemName = 0x01,
    ItemPath = 0x02,
    ClientHandle = 0x04,
    ItemTime = 0x08,
    ErrorText = 0x10,
    DiagnosticInfo = 0x20,
    Minimal = ItemName | ClientHandle,
    All = 0x3F,
}
