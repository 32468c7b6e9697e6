// Stand-in for the OPC Classic .NET API (not the real library): one client's session with the in-process A&E server -
// area space browsing, category / condition / attribute queries, condition states and acknowledgements.
using System;
using System.Collections.Generic;
using System.Linq;
using Opc.Ae;

namespace Opc.StandIn;

internal class AeServerSession : ServerSession, Ae.IServer
{
    private readonly List<AeSubscription> _subscriptions = new List<AeSubscription>();
    private volatile bool _closed;

    internal AeServerSession(AeServer server)
    {
        Server = server;
    }

    public AeServer Server { get; }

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
        AeSubscription[] subscriptions;
        lock (_subscriptions)
        {
            subscriptions = _subscriptions.ToArray();
            _subscriptions.Clear();
        }
        foreach (AeSubscription subscription in subscriptions)
            subscription.Close();
    }

    protected override void OnDisposed()
    {
        Close();
        Server.Detach(this);
    }

    internal void Deliver(AeEvent ev)
    {
        AeSubscription[] subscriptions;
        lock (_subscriptions)
            subscriptions = _subscriptions.ToArray();
        foreach (AeSubscription subscription in subscriptions)
            subscription.Deliver(ev);
    }

    public Ae.ServerStatus GetStatus()
    {
        CheckUsable();
        return new Ae.ServerStatus
        {
            VendorInfo = "BriviNex in-process stand-in OPC A&E server",
            ProductVersion = typeof(AeServer).Assembly.GetName().Version.ToString(),
            ServerState = Server.State,
            StatusInfo = Server.State.ToString(),
            StartTime = Server.StartTime,
            LastUpdateTime = Server.LastUpdateTime,
            CurrentTime = DateTime.UtcNow,
        };
    }

    public Ae.ISubscription CreateSubscription(Ae.SubscriptionState state)
    {
        CheckUsable();
        if (state == null)
            throw new ArgumentNullException(nameof(state));
        var subscription = new AeSubscription(this, state);
        lock (_subscriptions)
            _subscriptions.Add(subscription);
        return subscription;
    }

    public void CancelSubscription(Ae.ISubscription subscription)
    {
        CheckUsable();
        bool removed;
        lock (_subscriptions)
            removed = subscription is AeSubscription own && _subscriptions.Remove(own);
        if (!removed)
            throw new ResultIDException(ResultID.E_INVALIDARG, "The subscription does not belong to this server.");
        ((AeSubscription)subscription).Close();
    }

    internal void Forget(AeSubscription subscription)
    {
        lock (_subscriptions)
            _subscriptions.Remove(subscription);
    }

    public int QueryAvailableFilters()
    {
        CheckUsable();
        return (int)(FilterType.Event | FilterType.Category | FilterType.Severity | FilterType.Area | FilterType.Source);
    }

    public Category[] QueryEventCategories(int eventType)
    {
        CheckUsable();
        return Server.Categories().Where(c => ((int)c.EventType & eventType) != 0)
            .Select(c => new Category { ID = c.ID, Name = c.Name }).ToArray();
    }

    public string[] QueryConditionNames(int eventCategory)
    {
        CheckUsable();
        AeCategory category = Server.FindCategory(eventCategory) ?? throw new ResultIDException(ResultID.E_INVALIDARG, "Unknown category.");
        return Server.Conditions().Where(c => c.Category == category).Select(c => c.Name)
            .Distinct(StringComparer.OrdinalIgnoreCase).ToArray();
    }

    public string[] QuerySubConditionNames(string conditionName)
    {
        CheckUsable();
        AeConditionInstance[] conditions = Server.Conditions()
            .Where(c => string.Equals(c.Name, conditionName, StringComparison.OrdinalIgnoreCase)).ToArray();
        if (conditions.Length == 0)
            throw new ResultIDException(ResultID.E_INVALIDARG, "Unknown condition.");
        return conditions.SelectMany(c => c.SubConditions).Select(s => s.Name).Distinct(StringComparer.OrdinalIgnoreCase).ToArray();
    }

    public string[] QueryConditionNames(string sourceName)
    {
        CheckUsable();
        if (!Server.IsSource(sourceName))
            throw new ResultIDException(ResultID.E_INVALIDARG, "Unknown source.");
        return Server.Conditions().Where(c => string.Equals(c.Source, sourceName, StringComparison.OrdinalIgnoreCase))
            .Select(c => c.Name).ToArray();
    }

    public Ae.Attribute[] QueryEventAttributes(int eventCategory)
    {
        CheckUsable();
        AeCategory category = Server.FindCategory(eventCategory) ?? throw new ResultIDException(ResultID.E_INVALIDARG, "Unknown category.");
        return category.Attributes.Select(a => new Ae.Attribute { ID = a.ID, Name = a.Name, DataType = a.DataType }).ToArray();
    }

    public Condition GetConditionState(string sourceName, string conditionName, int[] attributeIDs)
    {
        CheckUsable();
        AeConditionInstance condition = Server.FindCondition(sourceName, conditionName) ??
            throw new ResultIDException(ResultID.E_INVALIDARG, "Unknown condition " + sourceName + "/" + conditionName + ".");
        lock (Server.SyncRoot)
        {
            return new Condition
            {
                State = condition.State,
                ActiveSubCondition = (SubCondition)condition.ActiveSubCondition?.Clone(),
                Quality = condition.Quality,
                LastAckTime = condition.LastAckTime,
                SubCondLastActive = condition.SubCondLastActive,
                CondLastActive = condition.CondLastActive,
                CondLastInactive = condition.CondLastInactive,
                AcknowledgerID = condition.AcknowledgerID,
                Comment = condition.Comment,
                SubConditions = condition.SubConditions.Select(s => (SubCondition)s.Clone()).ToArray(),
                Attributes = (attributeIDs ?? new int[0]).Select(id => AttributeOf(condition, id)).ToArray(),
            };
        }
    }

    private static AttributeValue AttributeOf(AeConditionInstance condition, int id)
    {
        if (condition.Category.Attributes.All(a => a.ID != id))
            return new AttributeValue { ID = id, ResultID = ResultID.E_INVALIDARG };
        condition.AttributeValues.TryGetValue(id, out object value);
        return new AttributeValue { ID = id, Value = value, ResultID = ResultID.S_OK };
    }

    public ResultID[] AcknowledgeCondition(string acknowledgerID, string comment, EventAcknowledgement[] conditions)
    {
        CheckUsable();
        if (conditions == null)
            throw new ArgumentNullException(nameof(conditions));
        return conditions.Select(ack => Server.Acknowledge(acknowledgerID, comment, ack)).ToArray();
    }

    public Ae.BrowseElement[] Browse(string areaID, BrowseType browseType, string browseFilter)
    {
        return Browse(areaID, browseType, browseFilter, 0, out _);
    }

    public Ae.BrowseElement[] Browse(string areaID, BrowseType browseType, string browseFilter, int maxElements, out IBrowsePosition position)
    {
        CheckUsable();
        position = null;
        if (!Server.IsArea(areaID))
            throw new ResultIDException(ResultID.Ae.E_INVALIDBRANCHNAME, "Unknown area " + areaID + ".");
        Server.Children(areaID ?? "", out string[] areas, out string[] sources);
        Ae.BrowseElement[] elements = (browseType == BrowseType.Area ? areas : sources)
            .Where(name => Wildcard.Matches(AeServer.LastName(name), browseFilter))
            .Select(name => new Ae.BrowseElement
            {
                Name = AeServer.LastName(name),
                QualifiedName = name,
                NodeType = browseType,
                HasChildren = browseType == BrowseType.Area && HasChildren(name),
            })
            .ToArray();
        return Page(elements, maxElements, out position);
    }

    public Ae.BrowseElement[] BrowseNext(int maxElements, ref IBrowsePosition position)
    {
        CheckUsable();
        if (!(position is Ae.BrowsePosition own) || own.Remaining == null)
            throw new ResultIDException(ResultID.E_INVALIDARG, "The browse position is not valid.");
        Ae.BrowseElement[] page = Page(own.Remaining, maxElements, out IBrowsePosition next);
        position = next;
        return page;
    }

    private bool HasChildren(string area)
    {
        Server.Children(area, out string[] areas, out string[] sources);
        return areas.Length + sources.Length > 0;
    }

    private static Ae.BrowseElement[] Page(Ae.BrowseElement[] elements, int maxElements, out IBrowsePosition position)
    {
        if (maxElements <= 0 || elements.Length <= maxElements)
        {
            position = null;
            return elements;
        }
        position = new Ae.BrowsePosition(elements.Skip(maxElements).ToArray());
        return elements.Take(maxElements).ToArray();
    }
}
