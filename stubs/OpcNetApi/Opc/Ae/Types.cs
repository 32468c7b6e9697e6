// Stand-in for the OPC Classic .NET API (not the real library): Alarms and Events data - event categories and
// attributes, conditions and sub-conditions, browse elements of the area space, event notifications,
// acknowledgements and the server status.
using System;
using System.Collections.Generic;

namespace Opc.Ae;

internal enum ServerState
{
    Unknown = 0,
    Running = 1,
    Failed = 2,
    NoConfig = 3,
    Suspended = 4,
    Test = 5,
    CommFault = 6,
}

[Serializable]
internal class ServerStatus : ICloneable
{
    public string VendorInfo { get; set; }

    public string ProductVersion { get; set; }

    public ServerState ServerState { get; set; }

    public string StatusInfo { get; set; }

    public DateTime StartTime { get; set; }

    public DateTime LastUpdateTime { get; set; }

    public DateTime CurrentTime { get; set; }

    public virtual object Clone() => MemberwiseClone();
}

[Serializable]
internal class Category
{
    public int ID { get; set; }

    public string Name { get; set; }

    public override string ToString() => Name;
}

[Serializable]
internal class Attribute
{
    public int ID { get; set; }

    public string Name { get; set; }

    public Type DataType { get; set; }

    public override string ToString() => Name;
}

[Serializable]
internal class AttributeValue : IResult
{
    public int ID { get; set; }

    public object Value { get; set; }

    public ResultID ResultID { get; set; }

    public string DiagnosticInfo { get; set; }
}

[Serializable]
internal class SubCondition : ICloneable
{
    public string Name { get; set; }

    public string Definition { get; set; }

    public int Severity { get; set; }

    public string Description { get; set; }

    public virtual object Clone() => MemberwiseClone();
}

/// <summary>The state of a condition instance at one source.</summary>
[Serializable]
internal class Condition : ICloneable
{
    /// <summary>A combination of <see cref="ConditionState"/> flags.</summary>
    public int State { get; set; }

    public SubCondition ActiveSubCondition { get; set; }

    public Opc.Da.Quality Quality { get; set; }

    public DateTime LastAckTime { get; set; }

    public DateTime SubCondLastActive { get; set; }

    public DateTime CondLastActive { get; set; }

    public DateTime CondLastInactive { get; set; }

    public string AcknowledgerID { get; set; }

    public string Comment { get; set; }

    public SubCondition[] SubConditions { get; set; } = new SubCondition[0];

    /// <summary>The values of the attributes asked for, in the order asked.</summary>
    public AttributeValue[] Attributes { get; set; } = new AttributeValue[0];

    public virtual object Clone() => MemberwiseClone();
}

/// <summary>Identifies the condition occurrence to acknowledge.</summary>
[Serializable]
internal class EventAcknowledgement
{
    public string SourceName { get; set; }

    public string ConditionName { get; set; }

    public DateTime ActiveTime { get; set; }

    public int Cookie { get; set; }
}

[Serializable]
internal class BrowseElement
{
    public string Name { get; set; }

    /// <summary>The fully qualified area or source name.</summary>
    public string QualifiedName { get; set; }

    public BrowseType NodeType { get; set; }

    public bool HasChildren { get; set; }

    public override string ToString() => QualifiedName;
}

internal interface IBrowsePosition : IDisposable
{
}

/// <summary>Where a browse left off; passed to BrowseNext.</summary>
[Serializable]
internal class BrowsePosition : IBrowsePosition
{
    internal BrowsePosition(BrowseElement[] remaining)
    {
        Remaining = remaining;
    }

    internal BrowseElement[] Remaining { get; private set; }

    public void Dispose()
    {
        Remaining = null;
    }
}

/// <summary>One event delivered to a subscription.</summary>
[Serializable]
internal class EventNotification : ICloneable
{
    /// <summary>The client handle of the subscription.</summary>
    public object ClientHandle { get; set; }

    public string SourceID { get; set; }

    public DateTime Time { get; set; }

    public string Message { get; set; }

    public EventType EventType { get; set; }

    public int EventCategory { get; set; }

    public int Severity { get; set; }

    public string ConditionName { get; set; }

    public string SubConditionName { get; set; }

    /// <summary>What changed (condition events): active 1, acknowledged 2, enabled 4, quality 8, severity 16, sub-condition 32, message 64, attribute 128.</summary>
    public int ChangeMask { get; set; }

    /// <summary>A combination of <see cref="ConditionState"/> flags (condition events).</summary>
    public int NewState { get; set; }

    public Opc.Da.Quality Quality { get; set; } = Opc.Da.Quality.Good;

    public bool AckRequired { get; set; }

    public DateTime ActiveTime { get; set; }

    public int Cookie { get; set; }

    /// <summary>Who caused a tracking event, or who acknowledged a condition.</summary>
    public string ActorID { get; set; }

    /// <summary>The values of the attributes the subscription selected for the event's category, in that order.</summary>
    public object[] Attributes { get; set; } = new object[0];

    public virtual object Clone() => MemberwiseClone();
}

/// <summary>Bits selecting what ModifyState changes.</summary>
[Flags]
internal enum StateMask
{
    Name = 0x0001,
    ClientHandle = 0x0002,
    Active = 0x0004,
    BufferTime = 0x0008,
    MaxSize = 0x0010,
    KeepAlive = 0x0020,
    All = 0xFFFF,
}

[Serializable]
internal class SubscriptionState : ICloneable
{
    public string Name { get; set; }

    public object ClientHandle { get; set; }

    public bool Active { get; set; } = true;

    /// <summary>Milliseconds the server collects events before sending them; 0 sends them at once.</summary>
    public int BufferTime { get; set; }

    /// <summary>The most events sent in one callback; 0 for no limit.</summary>
    public int MaxSize { get; set; }

    /// <summary>Milliseconds after which an empty callback is sent when nothing happened; 0 for none.</summary>
    public int KeepAlive { get; set; }

    public virtual object Clone() => MemberwiseClone();
}

/// <summary>Which events a subscription receives; empty lists mean no restriction.</summary>
[Serializable]
internal class SubscriptionFilters : ICloneable
{
    /// <summary>A combination of <see cref="EventType"/> flags.</summary>
    public int EventTypes { get; set; } = (int)EventType.All;

    public int HighSeverity { get; set; } = 1000;

    public int LowSeverity { get; set; } = 1;

    public List<int> Categories { get; set; } = new List<int>();

    /// <summary>Areas (wildcards allowed); an event passes if its source lies in one of them or below.</summary>
    public List<string> Areas { get; set; } = new List<string>();

    /// <summary>Sources (wildcards allowed).</summary>
    public List<string> Sources { get; set; } = new List<string>();

    public virtual object Clone()
    {
        var clone = (SubscriptionFilters)MemberwiseClone();
        clone.Categories = new List<int>(Categories ?? new List<int>());
        clone.Areas = new List<string>(Areas ?? new List<string>());
        clone.Sources = new List<string>(Sources ?? new List<string>());
        return clone;
    }
}
