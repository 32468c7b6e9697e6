// Stand-in for the OPC Classic .NET API (not the real library): DA subscriptions (groups of items whose changes the
// server reports on the DataChanged callback), their state and the server status.
using System;

namespace Opc.Da;

internal interface ISubscription : IDisposable
{
    event DataChangedEventHandler DataChanged;

    SubscriptionState GetState();

    /// <summary>Changes the state fields selected by masks (a combination of <see cref="StateMask"/>).</summary>
    SubscriptionState ModifyState(int masks, SubscriptionState state);

    ItemResult[] AddItems(Item[] items);

    /// <summary>Changes the item fields selected by masks (a combination of <see cref="StateMask"/>).</summary>
    ItemResult[] ModifyItems(int masks, Item[] items);

    IdentifiedResult[] RemoveItems(ItemIdentifier[] items);
}

/// <summary>Bits selecting what ModifyState and ModifyItems change.</summary>
[Flags]
internal enum StateMask
{
    Name = 0x0001,
    ClientHandle = 0x0002,
    Locale = 0x0004,
    Active = 0x0008,
    UpdateRate = 0x0010,
    KeepAlive = 0x0020,
    ReqType = 0x0040,
    Deadband = 0x0080,
    SamplingRate = 0x0100,
    EnableBuffering = 0x0200,
    All = 0xFFFF,
}

[Serializable]
internal class SubscriptionState : ICloneable
{
    public string Name { get; set; }

    public object ClientHandle { get; set; }

    public object ServerHandle { get; set; }

    public string Locale { get; set; }

    public bool Active { get; set; } = true;

    /// <summary>Milliseconds between checks for changed values.</summary>
    public int UpdateRate { get; set; }

    /// <summary>Milliseconds after which an update without changes is sent; 0 for none.</summary>
    public int KeepAlive { get; set; }

    /// <summary>Percent of the EU range an analog value must move to count as changed.</summary>
    public float Deadband { get; set; }

    public virtual object Clone() => MemberwiseClone();
}

internal class SubscriptionCollection : StandIn.SyncList<ISubscription>
{
}

[Serializable]
internal class ServerStatus : ICloneable
{
    public string VendorInfo { get; set; }

    public string ProductVersion { get; set; }

    public serverState ServerState { get; set; }

    public string StatusInfo { get; set; }

    public DateTime StartTime { get; set; }

    public DateTime LastUpdateTime { get; set; }

    public DateTime CurrentTime { get; set; }

    public virtual object Clone() => MemberwiseClone();
}
