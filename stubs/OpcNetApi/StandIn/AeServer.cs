// Stand-in for the OPC Classic .NET API (not the real library): the in-process A&E server - an area space with
// sources, event categories with attributes, conditions with sub-conditions - and the per-client session that
// browses it, answers queries, reports condition states and takes acknowledgements. Events come from the API below
// (SetCondition, RaiseSimpleEvent, RaiseTrackingEvent) and from a small simulation (a tank level alarm, a pump
// fault and a periodic controller message).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Opc.Ae;
using Quality = Opc.Da.Quality;
using ChangeMask = OpcRcw.Ae.Constants;

namespace Opc.StandIn;

internal class AeCategory
{
    public int ID { get; set; }

    public string Name { get; set; }

    public EventType EventType { get; set; }

    public List<Ae.Attribute> Attributes { get; } = new List<Ae.Attribute>();
}

internal class AeConditionInstance
{
    public string Source { get; set; }

    public string Name { get; set; }

    public AeCategory Category { get; set; }

    public SubCondition[] SubConditions { get; set; }

    public bool Enabled { get; set; } = true;

    public bool Active { get; set; }

    public bool Acknowledged { get; set; } = true;

    public SubCondition ActiveSubCondition { get; set; }

    public string LastSubConditionName { get; set; }

    public int Severity { get; set; }

    public string Message { get; set; }

    public Quality Quality { get; set; } = Quality.Good;

    public DateTime ActiveTime { get; set; }

    public int Cookie { get; set; }

    public DateTime LastAckTime { get; set; }

    public DateTime SubCondLastActive { get; set; }

    public DateTime CondLastActive { get; set; }

    public DateTime CondLastInactive { get; set; }

    public string AcknowledgerID { get; set; }

    public string Comment { get; set; }

    public Dictionary<int, object> AttributeValues { get; } = new Dictionary<int, object>();

    public int State => (Enabled ? (int)ConditionState.Enabled : 0) | (Active ? (int)ConditionState.Active : 0) |
                        (Acknowledged ? (int)ConditionState.Acknowledged : 0);
}

/// <summary>An event as the server produced it, with the values of all attributes of its category.</summary>
internal class AeEvent
{
    public EventNotification Notification;
    public Dictionary<int, object> AttributeValues;
}

internal class AeServer
{
    private const char Separator = '.';

    private readonly object _lock = new object();
    private readonly List<AeServerSession> _sessions = new List<AeServerSession>();
    private readonly SortedDictionary<string, List<string>> _areas = new SortedDictionary<string, List<string>>(StringComparer.OrdinalIgnoreCase);
    private readonly SortedDictionary<string, string> _sources = new SortedDictionary<string, string>(StringComparer.OrdinalIgnoreCase);
    private readonly SortedDictionary<int, AeCategory> _categories = new SortedDictionary<int, AeCategory>();
    private readonly List<AeConditionInstance> _conditions = new List<AeConditionInstance>();
    private Timer _simulationTimer;
    private int _simulationTick;
    private int _simulating;
    private int _nextCookie;
    private volatile bool _running = true;

    public AeServer(string name)
    {
        Name = name;
        StartTime = DateTime.UtcNow;
        _areas[""] = new List<string>();
    }

    public string Name { get; }

    public DateTime StartTime { get; private set; }

    public ServerState State { get; set; } = ServerState.Running;

    public bool IsRunning => _running;

    internal object SyncRoot => _lock;

    internal DateTime LastUpdateTime { get; set; }

    /// <summary>Milliseconds between simulation steps; 0 stops the simulation. Applies from the next connect.</summary>
    public int SimulationPeriod { get; set; }

    // ---- configuration

    public void AddArea(string qualifiedName)
    {
        lock (_lock)
            EnsureArea(qualifiedName);
    }

    /// <summary>Adds a source in an area ("" for the root); returns its qualified name.</summary>
    public string AddSource(string area, string name)
    {
        lock (_lock)
        {
            EnsureArea(area ?? "");
            string qualified = string.IsNullOrEmpty(area) ? name : area + Separator + name;
            _sources[qualified] = area ?? "";
            if (!_areas[area ?? ""].Contains(qualified))
                _areas[area ?? ""].Add(qualified);
            return qualified;
        }
    }

    public AeCategory AddCategory(int id, string name, EventType eventType, params Ae.Attribute[] attributes)
    {
        lock (_lock)
        {
            var category = new AeCategory { ID = id, Name = name, EventType = eventType };
            category.Attributes.AddRange(attributes);
            _categories[id] = category;
            return category;
        }
    }

    public AeConditionInstance AddCondition(string source, string conditionName, int categoryId, params SubCondition[] subConditions)
    {
        lock (_lock)
        {
            if (!_sources.ContainsKey(source))
                throw new ArgumentException("Unknown source " + source + ".", nameof(source));
            if (!_categories.TryGetValue(categoryId, out AeCategory category) || category.EventType != EventType.Condition)
                throw new ArgumentException("No condition category " + categoryId + ".", nameof(categoryId));
            var condition = new AeConditionInstance
            {
                Source = source,
                Name = conditionName,
                Category = category,
                SubConditions = subConditions,
                Severity = subConditions.Length > 0 ? subConditions[0].Severity : 1,
            };
            _conditions.Add(condition);
            return condition;
        }
    }

    // ---- events

    /// <summary>
    /// Makes a condition active in the given sub-condition (null: inactive), and reports the change to the
    /// subscriptions. A newly active condition (or a new sub-condition) needs an acknowledgement.
    /// </summary>
    public void SetCondition(string source, string conditionName, string subConditionName, string message = null,
        IDictionary<int, object> attributeValues = null)
    {
        AeEvent ev;
        lock (_lock)
        {
            AeConditionInstance condition = FindCondition(source, conditionName) ??
                throw new ArgumentException("Unknown condition " + source + "/" + conditionName + ".");
            if (!condition.Enabled)
                return;
            DateTime now = DateTime.UtcNow;
            int changeMask = 0;
            if (attributeValues != null)
            {
                foreach (KeyValuePair<int, object> pair in attributeValues)
                    condition.AttributeValues[pair.Key] = pair.Value;
                changeMask |= ChangeMask.OPC_CHANGE_ATTRIBUTE;
            }

            if (subConditionName == null)
            {
                if (!condition.Active)
                {
                    if (changeMask == 0)
                        return;
                }
                else
                {
                    condition.Active = false;
                    condition.ActiveSubCondition = null;
                    condition.CondLastInactive = now;
                    condition.Message = message ?? condition.Name + " returned to normal";
                    changeMask |= ChangeMask.OPC_CHANGE_ACTIVE_STATE | ChangeMask.OPC_CHANGE_MESSAGE;
                }
            }
            else
            {
                SubCondition sub = condition.SubConditions.FirstOrDefault(s => string.Equals(s.Name, subConditionName, StringComparison.OrdinalIgnoreCase)) ??
                    throw new ArgumentException("Unknown sub-condition " + subConditionName + ".", nameof(subConditionName));
                if (condition.Active && condition.ActiveSubCondition?.Name == sub.Name)
                {
                    if (changeMask == 0)
                        return;
                }
                else
                {
                    if (!condition.Active)
                    {
                        changeMask |= ChangeMask.OPC_CHANGE_ACTIVE_STATE;
                        condition.CondLastActive = now;
                    }
                    condition.Active = true;
                    condition.ActiveSubCondition = sub;
                    condition.LastSubConditionName = sub.Name;
                    condition.SubCondLastActive = now;
                    condition.ActiveTime = now;
                    condition.Cookie = ++_nextCookie;
                    condition.Severity = sub.Severity;
                    condition.Message = message ?? condition.Name + " " + sub.Name + ": " + sub.Definition;
                    if (condition.Acknowledged)
                        changeMask |= ChangeMask.OPC_CHANGE_ACK_STATE;
                    condition.Acknowledged = false;
                    changeMask |= ChangeMask.OPC_CHANGE_SUBCONDITION | ChangeMask.OPC_CHANGE_SEVERITY | ChangeMask.OPC_CHANGE_MESSAGE;
                }
            }
            ev = ConditionEvent(condition, changeMask, null, now);
        }
        Publish(ev);
    }

    public void RaiseSimpleEvent(string source, int categoryId, int severity, string message, IDictionary<int, object> attributeValues = null)
    {
        Publish(PlainEvent(source, categoryId, EventType.Simple, severity, message, null, attributeValues));
    }

    public void RaiseTrackingEvent(string source, int categoryId, int severity, string message, string actorId,
        IDictionary<int, object> attributeValues = null)
    {
        Publish(PlainEvent(source, categoryId, EventType.Tracking, severity, message, actorId, attributeValues));
    }

    private AeEvent PlainEvent(string source, int categoryId, EventType type, int severity, string message, string actorId,
        IDictionary<int, object> attributeValues)
    {
        lock (_lock)
        {
            if (!_sources.ContainsKey(source))
                throw new ArgumentException("Unknown source " + source + ".", nameof(source));
            if (!_categories.TryGetValue(categoryId, out AeCategory category) || category.EventType != type)
                throw new ArgumentException("No " + type + " category " + categoryId + ".", nameof(categoryId));
            return new AeEvent
            {
                Notification = new EventNotification
                {
                    SourceID = source,
                    Time = DateTime.UtcNow,
                    Message = message,
                    EventType = type,
                    EventCategory = categoryId,
                    Severity = severity,
                    ActorID = actorId,
                },
                AttributeValues = attributeValues == null ? new Dictionary<int, object>() : new Dictionary<int, object>(attributeValues),
            };
        }
    }

    private static AeEvent ConditionEvent(AeConditionInstance condition, int changeMask, string actorId, DateTime time)
    {
        return new AeEvent
        {
            Notification = new EventNotification
            {
                SourceID = condition.Source,
                Time = time,
                Message = condition.Message,
                EventType = EventType.Condition,
                EventCategory = condition.Category.ID,
                Severity = condition.Severity,
                ConditionName = condition.Name,
                SubConditionName = condition.ActiveSubCondition?.Name ?? condition.LastSubConditionName ?? "",
                ChangeMask = changeMask,
                NewState = condition.State,
                Quality = condition.Quality,
                AckRequired = !condition.Acknowledged,
                ActiveTime = condition.ActiveTime,
                Cookie = condition.Cookie,
                ActorID = actorId,
            },
            AttributeValues = new Dictionary<int, object>(condition.AttributeValues),
        };
    }

    private void Publish(AeEvent ev)
    {
        AeServerSession[] sessions;
        lock (_sessions)
            sessions = _sessions.ToArray();
        LastUpdateTime = DateTime.UtcNow;
        foreach (AeServerSession session in sessions)
            session.Deliver(ev);
    }

    // ---- queries used by the sessions

    internal AeConditionInstance FindCondition(string source, string conditionName)
    {
        lock (_lock)
            return _conditions.FirstOrDefault(c => string.Equals(c.Source, source, StringComparison.OrdinalIgnoreCase) &&
                                                   string.Equals(c.Name, conditionName, StringComparison.OrdinalIgnoreCase));
    }

    internal AeCategory FindCategory(int id)
    {
        lock (_lock)
            return _categories.TryGetValue(id, out AeCategory category) ? category : null;
    }

    internal AeCategory[] Categories()
    {
        lock (_lock)
            return _categories.Values.ToArray();
    }

    internal AeConditionInstance[] Conditions()
    {
        lock (_lock)
            return _conditions.ToArray();
    }

    internal bool IsArea(string area)
    {
        lock (_lock)
            return _areas.ContainsKey(area ?? "");
    }

    internal bool IsSource(string source)
    {
        lock (_lock)
            return source != null && _sources.ContainsKey(source);
    }

    /// <summary>The child areas and the sources of an area.</summary>
    internal void Children(string area, out string[] areas, out string[] sources)
    {
        lock (_lock)
        {
            string prefix = string.IsNullOrEmpty(area) ? "" : area + Separator;
            areas = _areas.Keys.Where(a => a.Length > prefix.Length && a.StartsWith(prefix, StringComparison.OrdinalIgnoreCase) &&
                                           a.IndexOf(Separator, prefix.Length) < 0).ToArray();
            sources = _areas.TryGetValue(area ?? "", out List<string> list) ? list.ToArray() : new string[0];
        }
    }

    internal static string LastName(string qualifiedName)
    {
        int split = qualifiedName.LastIndexOf(Separator);
        return split < 0 ? qualifiedName : qualifiedName.Substring(split + 1);
    }

    /// <summary>The areas a source lies in, from its own area up to the top.</summary>
    internal IEnumerable<string> AreasOf(string source)
    {
        string area;
        lock (_lock)
            if (!_sources.TryGetValue(source ?? "", out area))
                yield break;
        while (!string.IsNullOrEmpty(area))
        {
            yield return area;
            int split = area.LastIndexOf(Separator);
            area = split < 0 ? "" : area.Substring(0, split);
        }
    }

    internal ResultID Acknowledge(string acknowledgerID, string comment, EventAcknowledgement ack)
    {
        AeEvent ev;
        lock (_lock)
        {
            AeConditionInstance condition = ack == null ? null : FindCondition(ack.SourceName, ack.ConditionName);
            if (condition == null)
                return ResultID.E_INVALIDARG;
            if (condition.Cookie != ack.Cookie || condition.ActiveTime != ack.ActiveTime.ToUniversalTime())
                return ResultID.Ae.E_INVALIDTIME;
            if (condition.Acknowledged)
                return ResultID.Ae.S_ALREADYACKED;
            DateTime now = DateTime.UtcNow;
            condition.Acknowledged = true;
            condition.LastAckTime = now;
            condition.AcknowledgerID = acknowledgerID;
            condition.Comment = comment;
            ev = ConditionEvent(condition, ChangeMask.OPC_CHANGE_ACK_STATE, acknowledgerID, now);
        }
        Publish(ev);
        return ResultID.S_OK;
    }

    // ---- sessions

    public AeServerSession Connect()
    {
        if (!_running)
            throw new ConnectFailedException(Name + " is shut down.", null);
        var session = new AeServerSession(this);
        lock (_sessions)
            _sessions.Add(session);
        lock (_lock)
        {
            if (_simulationTimer == null && SimulationPeriod > 0)
                _simulationTimer = new Timer(_ => Simulate(), null, SimulationPeriod, SimulationPeriod);
        }
        return session;
    }

    public void Shutdown(string reason)
    {
        _running = false;
        AeServerSession[] sessions;
        lock (_sessions)
        {
            sessions = _sessions.ToArray();
            _sessions.Clear();
        }
        foreach (AeServerSession session in sessions)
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

    internal void Detach(AeServerSession session)
    {
        lock (_sessions)
            _sessions.Remove(session);
    }

    private void EnsureArea(string qualifiedName)
    {
        string path = "";
        foreach (string name in (qualifiedName ?? "").Split(new[] { Separator }, StringSplitOptions.RemoveEmptyEntries))
        {
            path = path.Length == 0 ? name : path + Separator + name;
            if (!_areas.ContainsKey(path))
                _areas[path] = new List<string>();
        }
    }

    /// <summary>One simulation step: the level of Tank1 follows a 30-step wave through the HI and HIHI limits, Pump1
    /// faults for 20 steps out of 40, and the controller reports every 10 steps.</summary>
    private void Simulate()
    {
        if (!_running || Interlocked.Exchange(ref _simulating, 1) == 1)
            return;
        int tick = Interlocked.Increment(ref _simulationTick);
        try
        {
            if (FindCondition("Plant.Area1.Tank1", "LevelAlarm") != null)
            {
                double level = Math.Round(50 + 50 * Math.Sin(2 * Math.PI * tick / 30.0), 2);
                string sub = level > 95 ? "HIHI" : level > 80 ? "HI" : null;
                SetCondition("Plant.Area1.Tank1", "LevelAlarm", sub, null, new Dictionary<int, object> { [1] = level, [2] = sub == "HIHI" ? 95.0 : 80.0 });
            }
            if (FindCondition("Plant.Area1.Pump1", "Fault") != null)
                SetCondition("Plant.Area1.Pump1", "Fault", tick / 20 % 2 == 1 ? "Fault" : null);
            if (tick % 10 == 0 && IsSource("Plant.Controller") && FindCategory(3) != null)
                RaiseSimpleEvent("Plant.Controller", 3, 200, "Controller heartbeat " + tick, new Dictionary<int, object> { [3] = "Controller" });
        }
        catch (ArgumentException)
        {
            // the simulated parts were reconfigured
        }
        finally
        {
            _simulating = 0;
        }
    }

    /// <summary>
    /// The space a new stand-in A&amp;E server starts with: areas Plant, Plant.Area1 and Plant.Area2; a level alarm
    /// (HI, HIHI) on two tanks, a fault condition on a pump, a controller for simple events; categories Level and
    /// Discrete (condition), System Message (simple) and Operator Action (tracking).
    /// </summary>
    public static AeServer CreateDefault(string name)
    {
        var server = new AeServer(name) { SimulationPeriod = 1000 };
        server.AddCategory(1, "Level", EventType.Condition,
            new Ae.Attribute { ID = 1, Name = "CV", DataType = typeof(double) },
            new Ae.Attribute { ID = 2, Name = "Limit", DataType = typeof(double) });
        server.AddCategory(2, "Discrete", EventType.Condition,
            new Ae.Attribute { ID = 1, Name = "CV", DataType = typeof(bool) });
        server.AddCategory(3, "System Message", EventType.Simple,
            new Ae.Attribute { ID = 3, Name = "Node", DataType = typeof(string) });
        server.AddCategory(4, "Operator Action", EventType.Tracking,
            new Ae.Attribute { ID = 4, Name = "Old Value", DataType = typeof(string) },
            new Ae.Attribute { ID = 5, Name = "New Value", DataType = typeof(string) });

        server.AddArea("Plant.Area1");
        server.AddArea("Plant.Area2");
        server.AddSource("Plant", "Controller");
        foreach (string tank in new[] { server.AddSource("Plant.Area1", "Tank1"), server.AddSource("Plant.Area2", "Tank2") })
        {
            server.AddCondition(tank, "LevelAlarm", 1,
                new SubCondition { Name = "HI", Definition = "CV > 80", Severity = 500, Description = "Level high" },
                new SubCondition { Name = "HIHI", Definition = "CV > 95", Severity = 800, Description = "Level very high" });
        }
        server.AddCondition(server.AddSource("Plant.Area1", "Pump1"), "Fault", 2,
            new SubCondition { Name = "Fault", Definition = "CV = true", Severity = 700, Description = "Pump fault" });
        return server;
    }
}
