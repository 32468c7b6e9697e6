// Stand-in for the OPC Classic .NET API (not the real library): the Alarms and Events client-side server object and
// subscription interface; calls are forwarded to the connected in-process A&E server.
using System;

namespace Opc.Ae;

internal interface ISubscription : IDisposable
{
    event EventChangedEventHandler EventChanged;

    SubscriptionState GetState();

    /// <summary>Changes the state fields selected by masks (a combination of <see cref="StateMask"/>).</summary>
    SubscriptionState ModifyState(int masks, SubscriptionState state);

    SubscriptionFilters GetFilters();

    void SetFilters(SubscriptionFilters filters);

    int[] GetReturnedAttributes(int eventCategory);

    void SelectReturnedAttributes(int eventCategory, int[] attributeIDs);

    /// <summary>Sends the current state of all conditions that are active or not acknowledged (with refresh set).</summary>
    void Refresh();

    void CancelRefresh();
}

internal interface IServer : Opc.IServer
{
    ServerStatus GetStatus();

    ISubscription CreateSubscription(SubscriptionState state);

    void CancelSubscription(ISubscription subscription);

    /// <summary>A combination of <see cref="FilterType"/> flags.</summary>
    int QueryAvailableFilters();

    Category[] QueryEventCategories(int eventType);

    string[] QueryConditionNames(int eventCategory);

    string[] QuerySubConditionNames(string conditionName);

    string[] QueryConditionNames(string sourceName);

    Attribute[] QueryEventAttributes(int eventCategory);

    Condition GetConditionState(string sourceName, string conditionName, int[] attributeIDs);

    ResultID[] AcknowledgeCondition(string acknowledgerID, string comment, EventAcknowledgement[] conditions);

    BrowseElement[] Browse(string areaID, BrowseType browseType, string browseFilter);

    BrowseElement[] Browse(string areaID, BrowseType browseType, string browseFilter, int maxElements, out IBrowsePosition position);

    BrowseElement[] BrowseNext(int maxElements, ref IBrowsePosition position);
}

internal class Server : Opc.Server, IServer
{
    public Server(IFactory factory, URL url) : base(factory, url)
    {
    }

    public SubscriptionCollection Subscriptions { get; } = new SubscriptionCollection();

    private IServer AeRemote => Remote as IServer ?? throw new ResultIDException(ResultID.E_NOTSUPPORTED, "The server is not an Alarms and Events server.");

    public override void Disconnect()
    {
        foreach (ISubscription subscription in Subscriptions.ToArray())
        {
            Subscriptions.Remove(subscription);
            subscription.Dispose();
        }
        base.Disconnect();
    }

    public ServerStatus GetStatus() => AeRemote.GetStatus();

    public ISubscription CreateSubscription(SubscriptionState state)
    {
        ISubscription subscription = AeRemote.CreateSubscription(state);
        if (subscription != null)
            Subscriptions.Add(subscription);
        return subscription;
    }

    public void CancelSubscription(ISubscription subscription)
    {
        if (subscription == null)
            throw new ArgumentNullException(nameof(subscription));
        Subscriptions.Remove(subscription);
        AeRemote.CancelSubscription(subscription);
    }

    public int QueryAvailableFilters() => AeRemote.QueryAvailableFilters();

    public Category[] QueryEventCategories(int eventType) => AeRemote.QueryEventCategories(eventType);

    public string[] QueryConditionNames(int eventCategory) => AeRemote.QueryConditionNames(eventCategory);

    public string[] QuerySubConditionNames(string conditionName) => AeRemote.QuerySubConditionNames(conditionName);

    public string[] QueryConditionNames(string sourceName) => AeRemote.QueryConditionNames(sourceName);

    public Attribute[] QueryEventAttributes(int eventCategory) => AeRemote.QueryEventAttributes(eventCategory);

    public Condition GetConditionState(string sourceName, string conditionName, int[] attributeIDs) =>
        AeRemote.GetConditionState(sourceName, conditionName, attributeIDs);

    public ResultID[] AcknowledgeCondition(string acknowledgerID, string comment, EventAcknowledgement[] conditions) =>
        AeRemote.AcknowledgeCondition(acknowledgerID, comment, conditions);

    public BrowseElement[] Browse(string areaID, BrowseType browseType, string browseFilter) =>
        AeRemote.Browse(areaID, browseType, browseFilter);

    public BrowseElement[] Browse(string areaID, BrowseType browseType, string browseFilter, int maxElements, out IBrowsePosition position) =>
        AeRemote.Browse(areaID, browseType, browseFilter, maxElements, out position);

    public BrowseElement[] BrowseNext(int maxElements, ref IBrowsePosition position) => AeRemote.BrowseNext(maxElements, ref position);
}

internal class SubscriptionCollection : StandIn.SyncList<ISubscription>
{
}
