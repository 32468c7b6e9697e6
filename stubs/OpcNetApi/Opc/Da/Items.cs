// Stand-in for the OPC Classic .NET API (not the real library): Data Access items, item values (value, quality,
// timestamp) and their per-item results.
using System;

namespace Opc.Da;

[Serializable]
internal class Item : ItemIdentifier
{
    public Item()
    {
    }

    public Item(ItemIdentifier item) : base(item)
    {
        if (item is Item other)
        {
            ReqType = other.ReqType;
            MaxAge = other.MaxAge;
            MaxAgeSpecified = other.MaxAgeSpecified;
            Active = other.Active;
            ActiveSpecified = other.ActiveSpecified;
            Deadband = other.Deadband;
            DeadbandSpecified = other.DeadbandSpecified;
            SamplingRate = other.SamplingRate;
            SamplingRateSpecified = other.SamplingRateSpecified;
            EnableBuffering = other.EnableBuffering;
            EnableBufferingSpecified = other.EnableBufferingSpecified;
        }
    }

    /// <summary>The type the client wants the value converted to; null for the item's own type.</summary>
    public Type ReqType { get; set; }

    /// <summary>The oldest cached value (milliseconds) a read accepts; 0 reads the device.</summary>
    public int MaxAge { get; set; }

    public bool MaxAgeSpecified { get; set; }

    public bool Active { get; set; } = true;

    public bool ActiveSpecified { get; set; }

    public float Deadband { get; set; }

    public bool DeadbandSpecified { get; set; }

    public int SamplingRate { get; set; }

    public bool SamplingRateSpecified { get; set; }

    public bool EnableBuffering { get; set; }

    public bool EnableBufferingSpecified { get; set; }
}

[Serializable]
internal class ItemResult : Item, IResult
{
    public ItemResult()
    {
    }

    public ItemResult(ItemIdentifier item) : base(item)
    {
    }

    public ItemResult(ItemIdentifier item, ResultID resultID) : base(item)
    {
        ResultID = resultID;
    }

    public ResultID ResultID { get; set; }

    public string DiagnosticInfo { get; set; }
}

[Serializable]
internal class ItemValue : ItemIdentifier
{
    public ItemValue()
    {
    }

    public ItemValue(string itemName) : base(itemName)
    {
    }

    public ItemValue(ItemIdentifier item) : base(item)
    {
        if (item is ItemValue other)
        {
            Value = other.Value;
            Quality = other.Quality;
            QualitySpecified = other.QualitySpecified;
            Timestamp = other.Timestamp;
            TimestampSpecified = other.TimestampSpecified;
        }
    }

    public object Value { get; set; }

    public Quality Quality { get; set; } = Quality.Bad;

    public bool QualitySpecified { get; set; }

    public DateTime Timestamp { get; set; } = DateTime.MinValue;

    public bool TimestampSpecified { get; set; }
}

[Serializable]
internal class ItemValueResult : ItemValue, IResult
{
    public ItemValueResult()
    {
    }

    public ItemValueResult(ItemIdentifier item) : base(item)
    {
    }

    public ItemValueResult(ItemIdentifier item, ResultID resultID) : base(item)
    {
        ResultID = resultID;
    }

    public ResultID ResultID { get; set; }

    public string DiagnosticInfo { get; set; }
}
