// Parameters of RequestChunkingEasyDAClient (used by it and by DAOptimizerPluginParameters), like
// DAParameterRestrictingParameters. A chunk size of 0 means no limit (as the BaseLib chunking helpers take it).
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities;
using BriviNex.BaseLib.Xml.Extensions;

namespace BriviNex.EasyOpc.DataAccess.Optimization
{
/// <summary>
/// Contains parameters for OPC-DA request chunking client.
/// </summary>
[Designable]
[Serializable]
[ClassInterface(ClassInterfaceType.None)]
[ComVisible(false)]
[DisplayName("OPC-DA Request Chunking Parameters")]
[Description("Contains parameters for OPC-DA request chunking client.")]
[TypeConverter(typeof(ExpandableObjectConverter))]
[Instances(typeof(DARequestChunkingParameters))]
public class DARequestChunkingParameters : Parameters
{
    /// <summary>Default value of the <see cref="ChangeItemSubscriptionsChunkSize"/> property.</summary>
    public const int DefaultChangeItemSubscriptionsChunkSize = 0;

    /// <summary>Default value of the <see cref="GetPropertyValuesChunkSize"/> property.</summary>
    public const int DefaultGetPropertyValuesChunkSize = 0;

    /// <summary>Default value of the <see cref="ReadItemsChunkSize"/> property.</summary>
    public const int DefaultReadItemsChunkSize = 0;

    /// <summary>Default value of the <see cref="SubscribeItemsChunkSize"/> property.</summary>
    public const int DefaultSubscribeItemsChunkSize = 0;

    /// <summary>Default value of the <see cref="UnsubscribeItemsChunkSize"/> property.</summary>
    public const int DefaultUnsubscribeItemsChunkSize = 0;

    /// <summary>Default value of the <see cref="WriteItemsChunkSize"/> property.</summary>
    public const int DefaultWriteItemsChunkSize = 0;

    /// <summary>Default value of the <see cref="WriteItemValuesChunkSize"/> property.</summary>
    public const int DefaultWriteItemValuesChunkSize = 0;

    /// <summary>Default value of the <see cref="GroupByServer"/> property.</summary>
    public const bool DefaultGroupByServer = true;

    /// <summary>A new instance with default values.</summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    public static DARequestChunkingParameters Default => new DARequestChunkingParameters();

    /// <summary>Initializes a new instance with default values.</summary>
    public DARequestChunkingParameters()
    {
    }

    /// <summary>Initializes a new instance with values copied from another instance.</summary>
    public DARequestChunkingParameters([NotNull] DARequestChunkingParameters parameters)
        : base(Always.PassThroughNonNull(parameters, nameof(parameters)))
    {
        _changeItemSubscriptionsChunkSize = parameters.ChangeItemSubscriptionsChunkSize;
        _getPropertyValuesChunkSize = parameters.GetPropertyValuesChunkSize;
        _readItemsChunkSize = parameters.ReadItemsChunkSize;
        _subscribeItemsChunkSize = parameters.SubscribeItemsChunkSize;
        _unsubscribeItemsChunkSize = parameters.UnsubscribeItemsChunkSize;
        _writeItemsChunkSize = parameters.WriteItemsChunkSize;
        _writeItemValuesChunkSize = parameters.WriteItemValuesChunkSize;
        _groupByServer = parameters.GroupByServer;
    }

    /// <summary>Initializes a new instance from serialization data.</summary>
    protected DARequestChunkingParameters([NotNull] SerializationInfo info, StreamingContext context)
        : base(Always.PassThroughNonNull(info, nameof(info)), context)
    {
        ChangeItemSubscriptionsChunkSize = info.GetInt32("ChangeItemSubscriptionsChunkSize");
        GetPropertyValuesChunkSize = info.GetInt32("GetPropertyValuesChunkSize");
        ReadItemsChunkSize = info.GetInt32("ReadItemsChunkSize");
        SubscribeItemsChunkSize = info.GetInt32("SubscribeItemsChunkSize");
        UnsubscribeItemsChunkSize = info.GetInt32("UnsubscribeItemsChunkSize");
        WriteItemsChunkSize = info.GetInt32("WriteItemsChunkSize");
        WriteItemValuesChunkSize = info.GetInt32("WriteItemValuesChunkSize");
        GroupByServer = info.GetBoolean("GroupByServer");
    }

    public static bool operator ==([CanBeNull] DARequestChunkingParameters first, [CanBeNull] DARequestChunkingParameters second)
    {
        if (ReferenceEquals(first, second))
            return true;
        if (first is null || second is null)
            return false;
        return first.Equals(second);
    }

    public static bool operator !=([CanBeNull] DARequestChunkingParameters first, [CanBeNull] DARequestChunkingParameters second) => !(first == second);

    /// <summary>Maximum number of items in a chunk of a change item subscriptions request. 0 means no limit.</summary>
    [DataMember]
    [DefaultValue(DefaultChangeItemSubscriptionsChunkSize)]
    [PropertyBehavior(true)]
    [Description("Maximum number of items in a chunk of a change item subscriptions request. 0 means no limit.")]
    public int ChangeItemSubscriptionsChunkSize
    {
        get { return _changeItemSubscriptionsChunkSize; }
        set
        {
            Always.Requires<ArgumentOutOfRangeException>(value >= 0, nameof(value));
            _changeItemSubscriptionsChunkSize = value;
        }
    }

    /// <summary>Maximum number of items in a chunk of a get property values request. 0 means no limit.</summary>
    [DataMember]
    [DefaultValue(DefaultGetPropertyValuesChunkSize)]
    [PropertyBehavior(true)]
    [Description("Maximum number of items in a chunk of a get property values request. 0 means no limit.")]
    public int GetPropertyValuesChunkSize
    {
        get { return _getPropertyValuesChunkSize; }
        set
        {
            Always.Requires<ArgumentOutOfRangeException>(value >= 0, nameof(value));
            _getPropertyValuesChunkSize = value;
        }
    }

    /// <summary>Maximum number of items in a chunk of a read items request. 0 means no limit.</summary>
    [DataMember]
    [DefaultValue(DefaultReadItemsChunkSize)]
    [PropertyBehavior(true)]
    [Description("Maximum number of items in a chunk of a read items request. 0 means no limit.")]
    public int ReadItemsChunkSize
    {
        get { return _readItemsChunkSize; }
        set
        {
            Always.Requires<ArgumentOutOfRangeException>(value >= 0, nameof(value));
            _readItemsChunkSize = value;
        }
    }

    /// <summary>Maximum number of items in a chunk of a subscribe items request. 0 means no limit.</summary>
    [DataMember]
    [DefaultValue(DefaultSubscribeItemsChunkSize)]
    [PropertyBehavior(true)]
    [Description("Maximum number of items in a chunk of a subscribe items request. 0 means no limit.")]
    public int SubscribeItemsChunkSize
    {
        get { return _subscribeItemsChunkSize; }
        set
        {
            Always.Requires<ArgumentOutOfRangeException>(value >= 0, nameof(value));
            _subscribeItemsChunkSize = value;
        }
    }

    /// <summary>Maximum number of items in a chunk of an unsubscribe items request. 0 means no limit.</summary>
    [DataMember]
    [DefaultValue(DefaultUnsubscribeItemsChunkSize)]
    [PropertyBehavior(true)]
    [Description("Maximum number of items in a chunk of an unsubscribe items request. 0 means no limit.")]
    public int UnsubscribeItemsChunkSize
    {
        get { return _unsubscribeItemsChunkSize; }
        set
        {
            Always.Requires<ArgumentOutOfRangeException>(value >= 0, nameof(value));
            _unsubscribeItemsChunkSize = value;
        }
    }

    /// <summary>Maximum number of items in a chunk of a write items request. 0 means no limit.</summary>
    [DataMember]
    [DefaultValue(DefaultWriteItemsChunkSize)]
    [PropertyBehavior(true)]
    [Description("Maximum number of items in a chunk of a write items request. 0 means no limit.")]
    public int WriteItemsChunkSize
    {
        get { return _writeItemsChunkSize; }
        set
        {
            Always.Requires<ArgumentOutOfRangeException>(value >= 0, nameof(value));
            _writeItemsChunkSize = value;
        }
    }

    /// <summary>Maximum number of items in a chunk of a write item values request. 0 means no limit.</summary>
    [DataMember]
    [DefaultValue(DefaultWriteItemValuesChunkSize)]
    [PropertyBehavior(true)]
    [Description("Maximum number of items in a chunk of a write item values request. 0 means no limit.")]
    public int WriteItemValuesChunkSize
    {
        get { return _writeItemValuesChunkSize; }
        set
        {
            Always.Requires<ArgumentOutOfRangeException>(value >= 0, nameof(value));
            _writeItemValuesChunkSize = value;
        }
    }

    /// <summary>Determines whether the chunks are formed separately for each server.</summary>
    [DataMember]
    [DefaultValue(DefaultGroupByServer)]
    [PropertyBehavior(true)]
    [Description("Determines whether the chunks are formed separately for each server.")]
    public bool GroupByServer
    {
        get { return _groupByServer; }
        set
        {
            _groupByServer = value;
        }
    }

    public override bool Equals(object obj) => obj is DARequestChunkingParameters parameters && Equals(parameters);

    /// <summary>Determines whether this instance has the same values as the other one.</summary>
    public bool Equals([CanBeNull] DARequestChunkingParameters other)
    {
        if (other is null)
            return false;
        return base.Equals(other)
            && other.ChangeItemSubscriptionsChunkSize == ChangeItemSubscriptionsChunkSize
            && other.GetPropertyValuesChunkSize == GetPropertyValuesChunkSize
            && other.ReadItemsChunkSize == ReadItemsChunkSize
            && other.SubscribeItemsChunkSize == SubscribeItemsChunkSize
            && other.UnsubscribeItemsChunkSize == UnsubscribeItemsChunkSize
            && other.WriteItemsChunkSize == WriteItemsChunkSize
            && other.WriteItemValuesChunkSize == WriteItemValuesChunkSize
            && other.GroupByServer == GroupByServer;
    }

    public override int GetHashCode()
    {
        return 0
            ^ ChangeItemSubscriptionsChunkSize.GetHashCode()
            ^ GetPropertyValuesChunkSize.GetHashCode()
            ^ ReadItemsChunkSize.GetHashCode()
            ^ SubscribeItemsChunkSize.GetHashCode()
            ^ UnsubscribeItemsChunkSize.GetHashCode()
            ^ WriteItemsChunkSize.GetHashCode()
            ^ WriteItemValuesChunkSize.GetHashCode()
            ^ GroupByServer.GetHashCode();
    }

    public override object Clone() => new DARequestChunkingParameters(this);

    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        Always.RequiresNotNull(info, nameof(info));
        base.GetObjectData(info, context);
        info.AddValue("ChangeItemSubscriptionsChunkSize", ChangeItemSubscriptionsChunkSize);
        info.AddValue("GetPropertyValuesChunkSize", GetPropertyValuesChunkSize);
        info.AddValue("ReadItemsChunkSize", ReadItemsChunkSize);
        info.AddValue("SubscribeItemsChunkSize", SubscribeItemsChunkSize);
        info.AddValue("UnsubscribeItemsChunkSize", UnsubscribeItemsChunkSize);
        info.AddValue("WriteItemsChunkSize", WriteItemsChunkSize);
        info.AddValue("WriteItemValuesChunkSize", WriteItemValuesChunkSize);
        info.AddValue("GroupByServer", GroupByServer);
    }

    protected override void ReadXmlElement(XmlReader reader)
    {
        Always.RequiresNotNull(reader, nameof(reader));
        base.ReadXmlElement(reader);
        ChangeItemSubscriptionsChunkSize = reader.ReadElementContentAsIntWithDefault("ChangeItemSubscriptionsChunkSize", XmlNs, DefaultChangeItemSubscriptionsChunkSize);
        GetPropertyValuesChunkSize = reader.ReadElementContentAsIntWithDefault("GetPropertyValuesChunkSize", XmlNs, DefaultGetPropertyValuesChunkSize);
        ReadItemsChunkSize = reader.ReadElementContentAsIntWithDefault("ReadItemsChunkSize", XmlNs, DefaultReadItemsChunkSize);
        SubscribeItemsChunkSize = reader.ReadElementContentAsIntWithDefault("SubscribeItemsChunkSize", XmlNs, DefaultSubscribeItemsChunkSize);
        UnsubscribeItemsChunkSize = reader.ReadElementContentAsIntWithDefault("UnsubscribeItemsChunkSize", XmlNs, DefaultUnsubscribeItemsChunkSize);
        WriteItemsChunkSize = reader.ReadElementContentAsIntWithDefault("WriteItemsChunkSize", XmlNs, DefaultWriteItemsChunkSize);
        WriteItemValuesChunkSize = reader.ReadElementContentAsIntWithDefault("WriteItemValuesChunkSize", XmlNs, DefaultWriteItemValuesChunkSize);
        GroupByServer = reader.ReadElementContentAsBooleanWithDefault("GroupByServer", XmlNs, DefaultGroupByServer);
    }

    protected override void WriteXmlElement(XmlWriter writer)
    {
        Always.RequiresNotNull(writer, nameof(writer));
        base.WriteXmlElement(writer);
        writer.WriteElementStringAsIntWithDefault("ChangeItemSubscriptionsChunkSize", XmlNs, ChangeItemSubscriptionsChunkSize, DefaultChangeItemSubscriptionsChunkSize);
        writer.WriteElementStringAsIntWithDefault("GetPropertyValuesChunkSize", XmlNs, GetPropertyValuesChunkSize, DefaultGetPropertyValuesChunkSize);
        writer.WriteElementStringAsIntWithDefault("ReadItemsChunkSize", XmlNs, ReadItemsChunkSize, DefaultReadItemsChunkSize);
        writer.WriteElementStringAsIntWithDefault("SubscribeItemsChunkSize", XmlNs, SubscribeItemsChunkSize, DefaultSubscribeItemsChunkSize);
        writer.WriteElementStringAsIntWithDefault("UnsubscribeItemsChunkSize", XmlNs, UnsubscribeItemsChunkSize, DefaultUnsubscribeItemsChunkSize);
        writer.WriteElementStringAsIntWithDefault("WriteItemsChunkSize", XmlNs, WriteItemsChunkSize, DefaultWriteItemsChunkSize);
        writer.WriteElementStringAsIntWithDefault("WriteItemValuesChunkSize", XmlNs, WriteItemValuesChunkSize, DefaultWriteItemValuesChunkSize);
        writer.WriteElementStringAsBooleanWithDefault("GroupByServer", XmlNs, GroupByServer, DefaultGroupByServer);
    }

    [NotNull]
    private string XmlNs => ObjectUtilities.DataContractStaticNamespace<DARequestChunkingParameters>(this);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int _changeItemSubscriptionsChunkSize = DefaultChangeItemSubscriptionsChunkSize;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int _getPropertyValuesChunkSize = DefaultGetPropertyValuesChunkSize;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int _readItemsChunkSize = DefaultReadItemsChunkSize;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int _subscribeItemsChunkSize = DefaultSubscribeItemsChunkSize;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int _unsubscribeItemsChunkSize = DefaultUnsubscribeItemsChunkSize;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int _writeItemsChunkSize = DefaultWriteItemsChunkSize;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int _writeItemValuesChunkSize = DefaultWriteItemValuesChunkSize;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool _groupByServer = DefaultGroupByServer;

}
}
