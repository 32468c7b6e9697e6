// Stand-in for the OPC UA .NET stack (not the real library): the in-memory node model a server holds
// (NodeState and its object/variable/method/property kinds), with attribute read/write, children and references.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Opc.Ua
{
public delegate ServiceResult NodeAttributeEventHandler<T>(ISystemContext context, NodeState node, ref T value);
public delegate ServiceResult NodeValueEventHandler(ISystemContext context, NodeState node, NumericRange indexRange, QualifiedName dataEncoding,
    ref object value, ref StatusCode statusCode, ref DateTime timestamp);
public delegate ServiceResult NodeValueSimpleEventHandler(ISystemContext context, NodeState node, ref object value);
public delegate void NodeStateChangedHandler(ISystemContext context, NodeState node, NodeStateChangeMasks changes);
public delegate ServiceResult GenericMethodCalledEventHandler(ISystemContext context, MethodState method, IList<object> inputArguments, IList<object> outputArguments);
public delegate ServiceResult GenericMethodCalledEventHandler2(ISystemContext context, MethodState method, NodeId objectId, IList<object> inputArguments, IList<object> outputArguments);

[Flags] public enum NodeStateChangeMasks { None = 0, Children = 1, References = 2, Value = 4, NonValue = 8, Deleted = 16 }

[Flags]
public enum AttributeWriteMask : uint
{
    None = 0, AccessLevel = 1, ArrayDimensions = 2, BrowseName = 4, ContainsNoLoops = 8, DataType = 16, Description = 32, DisplayName = 64,
    EventNotifier = 128, Executable = 256, Historizing = 512, InverseName = 1024, IsAbstract = 2048, MinimumSamplingInterval = 4096,
    NodeClass = 8192, NodeId = 16384, Symmetric = 32768, UserAccessLevel = 65536, UserExecutable = 131072, UserWriteMask = 262144,
    ValueRank = 524288, WriteMask = 1048576, ValueForVariableType = 2097152, DataTypeDefinition = 4194304, RolePermissions = 8388608,
    AccessRestrictions = 16777216, AccessLevelEx = 33554432
}

[Flags]
public enum PermissionType : uint
{
    None = 0, Browse = 1, ReadRolePermissions = 2, WriteAttribute = 4, WriteRolePermissions = 8, WriteHistorizing = 16, Read = 32, Write = 64,
    ReadHistory = 128, InsertHistory = 256, ModifyHistory = 512, DeleteHistory = 1024, ReceiveEvents = 2048, Call = 4096, AddReference = 8192,
    RemoveReference = 16384, DeleteNode = 32768, AddNode = 65536
}

/// <summary>A reference from a node to another node.</summary>
public interface IReference
{
    NodeId ReferenceTypeId { get; }
    bool IsInverse { get; }
    ExpandedNodeId TargetId { get; }
}

public class NodeStateReference : IReference
{
    public NodeStateReference(NodeId referenceTypeId, bool isInverse, ExpandedNodeId targetId)
    { ReferenceTypeId = referenceTypeId; IsInverse = isInverse; TargetId = targetId; }
    public NodeStateReference(NodeId referenceTypeId, bool isInverse, NodeState target)
    { ReferenceTypeId = referenceTypeId; IsInverse = isInverse; Target = target; TargetId = target?.NodeId; }
    public NodeId ReferenceTypeId { get; }
    public bool IsInverse { get; }
    public ExpandedNodeId TargetId { get; }
    public NodeState Target { get; }
    public override string ToString() => (IsInverse ? "<-" : "->") + ReferenceTypeId + " " + TargetId;
}

/// <summary>Base of every node a server holds in memory.</summary>
public abstract class NodeState : IDisposable, IFormattable, ICloneable
{
    private readonly List<BaseInstanceState> m_children = new List<BaseInstanceState>();
    private readonly List<IReference> m_references = new List<IReference>();

    protected NodeState(NodeClass nodeClass) { NodeClass = nodeClass; }

    public NodeId NodeId { get; set; } = NodeId.Null;
    public NodeClass NodeClass { get; protected set; }
    public QualifiedName BrowseName { get; set; } = QualifiedName.Null;
    public LocalizedText DisplayName { get; set; }
    public LocalizedText Description { get; set; }
    public AttributeWriteMask WriteMask { get; set; }
    public AttributeWriteMask UserWriteMask { get; set; }
    public RolePermissionTypeCollection RolePermissions { get; set; }
    public RolePermissionTypeCollection UserRolePermissions { get; set; }
    public ushort AccessRestrictions { get; set; }
    public string SymbolicName { get; set; }
    public object Handle { get; set; }
    public NodeStateChangeMasks ChangeMasks { get; set; }
    public NodeStateChangedHandler OnStateChanged;
    public NodeAttributeEventHandler<RolePermissionTypeCollection> OnReadRolePermissions;
    public NodeAttributeEventHandler<RolePermissionTypeCollection> OnReadUserRolePermissions;
    public NodeAttributeEventHandler<LocalizedText> OnReadDisplayName;
    public NodeAttributeEventHandler<LocalizedText> OnReadDescription;

    /// <summary>Monitored items (event kind) attached to this node by a server; events reported here reach them.</summary>
    internal readonly List<IEventSink> EventSinks = new List<IEventSink>();
    internal NodeState EventParentNotifier { get; set; }

    public virtual bool AreEventsMonitored => EventSinks.Count > 0;

    public virtual object Clone() => MemberwiseClone();
    public void Dispose() { Dispose(true); GC.SuppressFinalize(this); }
    protected virtual void Dispose(bool disposing) { }
    public override string ToString() => ToString(null, null);
    public string ToString(string format, IFormatProvider formatProvider) => DisplayName?.Text ?? BrowseName?.Name ?? NodeId?.ToString() ?? GetType().Name;

    // ---- children and references ----
    public void AddChild(BaseInstanceState child)
    {
        if (child == null) return;
        lock (m_children)
        {
            if (!m_children.Contains(child)) m_children.Add(child);
        }
        if (child.Parent == null) child.Parent = this;
        ChangeMasks |= NodeStateChangeMasks.Children;
    }
    public void RemoveChild(BaseInstanceState child)
    {
        lock (m_children) m_children.Remove(child);
        ChangeMasks |= NodeStateChangeMasks.Children;
    }
    public virtual void GetChildren(ISystemContext context, IList<BaseInstanceState> children)
    {
        lock (m_children) foreach (var c in m_children) children.Add(c);
    }
    public BaseInstanceState FindChild(ISystemContext context, QualifiedName browseName)
    {
        lock (m_children) return m_children.FirstOrDefault(c => c.BrowseName == browseName);
    }
    public void AddReference(NodeId referenceTypeId, bool isInverse, ExpandedNodeId targetId)
    {
        lock (m_references)
        {
            if (m_references.Any(r => r.ReferenceTypeId == referenceTypeId && r.IsInverse == isInverse && r.TargetId == targetId)) return;
            m_references.Add(new NodeStateReference(referenceTypeId, isInverse, targetId));
        }
        ChangeMasks |= NodeStateChangeMasks.References;
    }
    public void AddReferences(IList<IReference> references)
    {
        if (references == null) return;
        foreach (var r in references) AddReference(r.ReferenceTypeId, r.IsInverse, r.TargetId);
    }
    public bool RemoveReference(NodeId referenceTypeId, bool isInverse, ExpandedNodeId targetId)
    {
        lock (m_references) return m_references.RemoveAll(r => r.ReferenceTypeId == referenceTypeId && r.IsInverse == isInverse && r.TargetId == targetId) > 0;
    }
    public bool ReferenceExists(NodeId referenceTypeId, bool isInverse, ExpandedNodeId targetId)
    {
        lock (m_references) return m_references.Any(r => r.ReferenceTypeId == referenceTypeId && r.IsInverse == isInverse && r.TargetId == targetId);
    }

    /// <summary>All references of the node: the explicit ones, the type definition, the children and the parent link.</summary>
    public virtual void GetReferences(ISystemContext context, IList<IReference> references)
    {
        lock (m_references) foreach (var r in m_references) references.Add(r);
        lock (m_children)
        {
            foreach (var child in m_children)
                if (!NodeId.IsNull(child.NodeId))
                    references.Add(new NodeStateReference(child.ReferenceTypeId ?? ReferenceTypeIds.HasComponent, false, child));
        }
    }

    // ---- attributes ----
    public virtual ServiceResult ReadAttribute(ISystemContext context, uint attributeId, NumericRange indexRange, QualifiedName dataEncoding, DataValue value)
    {
        if (value == null) throw new ArgumentNullException(nameof(value));
        object result = null;
        StatusCode statusCode = StatusCodes.Good;
        DateTime sourceTimestamp = DateTime.MinValue;
        ServiceResult error;
        if (attributeId == Attributes.Value)
        {
            error = ReadValueAttribute(context, indexRange, dataEncoding, ref result, ref statusCode, ref sourceTimestamp);
        }
        else
        {
            if (!indexRange.IsNull && attributeId != Attributes.ArrayDimensions) return StatusCodes.BadIndexRangeInvalid;
            if (!QualifiedName.IsNull(dataEncoding)) return StatusCodes.BadDataEncodingInvalid;
            error = ReadNonValueAttribute(context, attributeId, ref result);
        }
        if (ServiceResult.IsBad(error))
        {
            value.Value = null;
            value.StatusCode = error.StatusCode;
            return error;
        }
        value.Value = result;
        value.StatusCode = statusCode;
        value.SourceTimestamp = sourceTimestamp;
        return error ?? ServiceResult.Good;
    }

    protected virtual ServiceResult ReadValueAttribute(ISystemContext context, NumericRange indexRange, QualifiedName dataEncoding,
        ref object value, ref StatusCode statusCode, ref DateTime sourceTimestamp) => StatusCodes.BadAttributeIdInvalid;

    protected virtual ServiceResult ReadNonValueAttribute(ISystemContext context, uint attributeId, ref object value)
    {
        ServiceResult result = ServiceResult.Good;
        switch (attributeId)
        {
            case Attributes.NodeId: value = NodeId; break;
            case Attributes.NodeClass: value = (int)NodeClass; break;
            case Attributes.BrowseName: value = BrowseName; break;
            case Attributes.DisplayName:
            {
                var text = DisplayName;
                if (OnReadDisplayName != null) result = OnReadDisplayName(context, this, ref text);
                value = text; break;
            }
            case Attributes.Description:
            {
                var text = Description;
                if (OnReadDescription != null) result = OnReadDescription(context, this, ref text);
                value = text; break;
            }
            case Attributes.WriteMask: value = (uint)WriteMask; break;
            case Attributes.UserWriteMask: value = (uint)(WriteMask & UserWriteMask); break;
            case Attributes.RolePermissions:
            {
                var rp = RolePermissions;
                if (OnReadRolePermissions != null) result = OnReadRolePermissions(context, this, ref rp);
                if (rp == null && ServiceResult.IsGood(result)) return StatusCodes.BadAttributeIdInvalid;
                value = rp?.Select(r => new ExtensionObject(r)).ToArray(); break;
            }
            case Attributes.UserRolePermissions:
            {
                var rp = UserRolePermissions;
                if (OnReadUserRolePermissions != null) result = OnReadUserRolePermissions(context, this, ref rp);
                if (ServiceResult.IsBad(result)) return result;
                if (rp == null) return StatusCodes.BadAttributeIdInvalid;
                value = rp.Select(r => new ExtensionObject(r)).ToArray(); break;
            }
            case Attributes.AccessRestrictions: value = AccessRestrictions; break;
            default: return StatusCodes.BadAttributeIdInvalid;
        }
        return result;
    }

    public virtual ServiceResult WriteAttribute(ISystemContext context, uint attributeId, NumericRange indexRange, DataValue value)
    {
        if (value == null) return StatusCodes.BadTypeMismatch;
        if (attributeId == Attributes.Value)
            return WriteValueAttribute(context, indexRange, value.Value, value.StatusCode, value.SourceTimestamp);
        if (!indexRange.IsNull) return StatusCodes.BadIndexRangeInvalid;
        if (value.StatusCode != StatusCodes.Good || value.SourceTimestamp != DateTime.MinValue || value.ServerTimestamp != DateTime.MinValue)
            return StatusCodes.BadWriteNotSupported;
        var mask = AttributeToWriteMask(attributeId);
        if (mask == AttributeWriteMask.None || (WriteMask & mask) == 0) return StatusCodes.BadNotWritable;
        if ((UserWriteMask & mask) == 0) return StatusCodes.BadUserAccessDenied;
        var result = WriteNonValueAttribute(context, attributeId, value.Value);
        if (ServiceResult.IsGood(result)) ChangeMasks |= NodeStateChangeMasks.NonValue;
        return result;
    }

    protected virtual ServiceResult WriteValueAttribute(ISystemContext context, NumericRange indexRange, object value, StatusCode statusCode, DateTime sourceTimestamp)
        => StatusCodes.BadAttributeIdInvalid;

    protected virtual ServiceResult WriteNonValueAttribute(ISystemContext context, uint attributeId, object value)
    {
        switch (attributeId)
        {
            case Attributes.BrowseName: if (!(value is QualifiedName q)) return StatusCodes.BadTypeMismatch; BrowseName = q; return ServiceResult.Good;
            case Attributes.DisplayName: if (!(value is LocalizedText d)) return StatusCodes.BadTypeMismatch; DisplayName = d; return ServiceResult.Good;
            case Attributes.Description: if (!(value is LocalizedText t)) return StatusCodes.BadTypeMismatch; Description = t; return ServiceResult.Good;
            case Attributes.WriteMask: if (!(value is uint w)) return StatusCodes.BadTypeMismatch; WriteMask = (AttributeWriteMask)w; return ServiceResult.Good;
            case Attributes.UserWriteMask: if (!(value is uint u)) return StatusCodes.BadTypeMismatch; UserWriteMask = (AttributeWriteMask)u; return ServiceResult.Good;
        }
        return StatusCodes.BadAttributeIdInvalid;
    }

    protected static AttributeWriteMask AttributeToWriteMask(uint attributeId)
    {
        switch (attributeId)
        {
            case Attributes.AccessLevel: return AttributeWriteMask.AccessLevel;
            case Attributes.ArrayDimensions: return AttributeWriteMask.ArrayDimensions;
            case Attributes.BrowseName: return AttributeWriteMask.BrowseName;
            case Attributes.DataType: return AttributeWriteMask.DataType;
            case Attributes.Description: return AttributeWriteMask.Description;
            case Attributes.DisplayName: return AttributeWriteMask.DisplayName;
            case Attributes.EventNotifier: return AttributeWriteMask.EventNotifier;
            case Attributes.Executable: return AttributeWriteMask.Executable;
            case Attributes.Historizing: return AttributeWriteMask.Historizing;
            case Attributes.MinimumSamplingInterval: return AttributeWriteMask.MinimumSamplingInterval;
            case Attributes.UserAccessLevel: return AttributeWriteMask.UserAccessLevel;
            case Attributes.UserExecutable: return AttributeWriteMask.UserExecutable;
            case Attributes.UserWriteMask: return AttributeWriteMask.UserWriteMask;
            case Attributes.ValueRank: return AttributeWriteMask.ValueRank;
            case Attributes.WriteMask: return AttributeWriteMask.WriteMask;
            case Attributes.RolePermissions: return AttributeWriteMask.RolePermissions;
            case Attributes.AccessRestrictions: return AttributeWriteMask.AccessRestrictions;
        }
        return AttributeWriteMask.None;
    }

    /// <summary>Reports the accumulated changes (to monitored items) and clears them.</summary>
    public virtual void ClearChangeMasks(ISystemContext context, bool includeChildren)
    {
        if (includeChildren)
        {
            var children = new List<BaseInstanceState>();
            GetChildren(context, children);
            foreach (var child in children) child.ClearChangeMasks(context, true);
        }
        var changes = ChangeMasks;
        ChangeMasks = NodeStateChangeMasks.None;
        if (changes != NodeStateChangeMasks.None) OnStateChanged?.Invoke(context, this, changes);
    }

    /// <summary>Reports an event raised on (or below) this node: it reaches the event monitored items of this node and of its notifier parents.</summary>
    public virtual void ReportEvent(ISystemContext context, IFilterTarget e)
    {
        IEventSink[] sinks;
        lock (EventSinks) sinks = EventSinks.ToArray();
        foreach (var sink in sinks) sink.QueueEvent(e);
        var parent = EventParentNotifier ?? (this as BaseInstanceState)?.Parent;
        if (parent != null && !ReferenceEquals(parent, this)) parent.ReportEvent(context, e);
    }
}

/// <summary>Something that receives reported events (an event monitored item).</summary>
internal interface IEventSink { void QueueEvent(IFilterTarget e); }

public abstract class BaseInstanceState : NodeState
{
    protected BaseInstanceState(NodeClass nodeClass, NodeState parent) : base(nodeClass) { Parent = parent; }
    public NodeState Parent { get; set; }
    public NodeId ReferenceTypeId { get; set; } = ReferenceTypeIds.HasComponent;
    public NodeId TypeDefinitionId { get; set; } = NodeId.Null;
    public NodeId ModellingRuleId { get; set; } = NodeId.Null;
    public override void GetReferences(ISystemContext context, IList<IReference> references)
    {
        base.GetReferences(context, references);
        if (!NodeId.IsNull(TypeDefinitionId)) references.Add(new NodeStateReference(ReferenceTypeIds.HasTypeDefinition, false, TypeDefinitionId));
        if (Parent != null && !NodeId.IsNull(Parent.NodeId))
            references.Add(new NodeStateReference(ReferenceTypeId ?? ReferenceTypeIds.HasComponent, true, Parent));
    }
    /// <summary>Adds a child property with the given name and value.</summary>
    protected PropertyState<T> AddPropertyChild<T>(string name, T value)
    {
        var p = new PropertyState<T>(this) { BrowseName = new QualifiedName(name), DisplayName = new LocalizedText(name), Value = value,
            ReferenceTypeId = ReferenceTypeIds.HasProperty, TypeDefinitionId = VariableTypeIds.PropertyType };
        AddChild(p);
        return p;
    }
}

public class BaseObjectState : BaseInstanceState
{
    public BaseObjectState(NodeState parent) : base(NodeClass.Object, parent) { TypeDefinitionId = ObjectTypeIds.BaseObjectType; }
    public byte EventNotifier { get; set; }
    protected override ServiceResult ReadNonValueAttribute(ISystemContext context, uint attributeId, ref object value)
    {
        if (attributeId == Attributes.EventNotifier) { value = EventNotifier; return ServiceResult.Good; }
        return base.ReadNonValueAttribute(context, attributeId, ref value);
    }
    protected override ServiceResult WriteNonValueAttribute(ISystemContext context, uint attributeId, object value)
    {
        if (attributeId == Attributes.EventNotifier) { if (!(value is byte b)) return StatusCodes.BadTypeMismatch; EventNotifier = b; return ServiceResult.Good; }
        return base.WriteNonValueAttribute(context, attributeId, value);
    }
}

public class FolderState : BaseObjectState
{
    public FolderState(NodeState parent) : base(parent) { TypeDefinitionId = ObjectTypeIds.FolderType; ReferenceTypeId = ReferenceTypeIds.Organizes; }
}

public abstract class BaseVariableState : BaseInstanceState
{
    private object m_value;
    private StatusCode m_statusCode = StatusCodes.BadWaitingForInitialData;
    private DateTime m_timestamp;

    protected BaseVariableState(NodeState parent) : base(NodeClass.Variable, parent) { }

    public object Value
    {
        get => m_value;
        set { m_value = value is Variant v ? v.Value : value; if (m_statusCode == StatusCodes.BadWaitingForInitialData) m_statusCode = StatusCodes.Good; ChangeMasks |= NodeStateChangeMasks.Value; }
    }
    public Variant WrappedValue { get => new Variant(m_value); set { m_value = value.Value; ChangeMasks |= NodeStateChangeMasks.Value; } }
    public StatusCode StatusCode { get => m_statusCode; set { m_statusCode = value; ChangeMasks |= NodeStateChangeMasks.Value; } }
    public DateTime Timestamp { get => m_timestamp; set { m_timestamp = value; ChangeMasks |= NodeStateChangeMasks.Value; } }
    public NodeId DataType { get; set; } = DataTypeIds.BaseDataType;
    public int ValueRank { get; set; } = ValueRanks.Any;
    public ReadOnlyList<uint> ArrayDimensions { get; set; }
    public byte AccessLevel { get; set; } = AccessLevels.CurrentRead;
    public byte UserAccessLevel { get; set; } = AccessLevels.CurrentRead;
    public uint AccessLevelEx { get; set; }
    public double MinimumSamplingInterval { get; set; }
    public bool Historizing { get; set; }
    public VariableCopyPolicy CopyPolicy { get; set; } = VariableCopyPolicy.CopyOnRead;
    public bool IsValueType { get; set; }

    public NodeValueEventHandler OnReadValue;
    public NodeValueEventHandler OnWriteValue;
    public NodeValueSimpleEventHandler OnSimpleReadValue;
    public NodeValueSimpleEventHandler OnSimpleWriteValue;
    public NodeAttributeEventHandler<byte> OnReadUserAccessLevel;
    public NodeAttributeEventHandler<byte> OnReadAccessLevel;

    /// <summary>Applies an index range and checks the data encoding of a value read from a variable.</summary>
    public static ServiceResult ApplyIndexRangeAndDataEncoding(ISystemContext context, NumericRange indexRange, QualifiedName dataEncoding, ref object value)
    {
        if (!indexRange.IsNull)
        {
            var code = indexRange.ApplyRange(ref value);
            if (StatusCode.IsBad(code)) return code;
        }
        if (!QualifiedName.IsNull(dataEncoding))
        {
            if (dataEncoding.Name != "Default Binary" && dataEncoding.Name != "Default XML" && dataEncoding.Name != "Default JSON")
                return StatusCodes.BadDataEncodingInvalid;
            if (!(value is ExtensionObject) && !(value is IEncodeable) && !(value is ExtensionObject[]) && !(value is IEncodeable[]))
                return StatusCodes.BadDataEncodingInvalid;
        }
        return ServiceResult.Good;
    }

    protected override ServiceResult ReadValueAttribute(ISystemContext context, NumericRange indexRange, QualifiedName dataEncoding,
        ref object value, ref StatusCode statusCode, ref DateTime sourceTimestamp)
    {
        byte accessLevel = AccessLevel;
        if (OnReadAccessLevel != null) OnReadAccessLevel(context, this, ref accessLevel);
        if ((accessLevel & AccessLevels.CurrentRead) == 0) return StatusCodes.BadNotReadable;
        byte userAccessLevel = UserAccessLevel;
        if (OnReadUserAccessLevel != null) OnReadUserAccessLevel(context, this, ref userAccessLevel);
        if ((userAccessLevel & AccessLevels.CurrentRead) == 0) return StatusCodes.BadUserAccessDenied;

        value = m_value;
        statusCode = m_statusCode;
        sourceTimestamp = m_timestamp;
        ServiceResult result = ServiceResult.Good;
        if (OnReadValue != null)
        {
            result = OnReadValue(context, this, indexRange, dataEncoding, ref value, ref statusCode, ref sourceTimestamp);
            // the handler has applied the index range and encoding itself.
            return result ?? ServiceResult.Good;
        }
        if (OnSimpleReadValue != null)
        {
            result = OnSimpleReadValue(context, this, ref value);
            if (ServiceResult.IsBad(result)) return result;
        }
        if (value == null && StatusCode.IsGood(statusCode) && !indexRange.IsNull) return StatusCodes.BadIndexRangeNoData;
        result = ApplyIndexRangeAndDataEncoding(context, indexRange, dataEncoding, ref value);
        if (ServiceResult.IsBad(result)) return result;
        if (CopyPolicy == VariableCopyPolicy.CopyOnRead || CopyPolicy == VariableCopyPolicy.Always) value = Utils.Clone(value);
        return ServiceResult.Good;
    }

    protected override ServiceResult WriteValueAttribute(ISystemContext context, NumericRange indexRange, object value, StatusCode statusCode, DateTime sourceTimestamp)
    {
        if ((AccessLevel & AccessLevels.CurrentWrite) == 0) return StatusCodes.BadNotWritable;
        if ((UserAccessLevel & AccessLevels.CurrentWrite) == 0) return StatusCodes.BadUserAccessDenied;
        if (statusCode != StatusCodes.Good && (AccessLevel & AccessLevels.StatusWrite) == 0) return StatusCodes.BadWriteNotSupported;
        if (sourceTimestamp != DateTime.MinValue && (AccessLevel & AccessLevels.TimestampWrite) == 0) return StatusCodes.BadWriteNotSupported;
        if (sourceTimestamp == DateTime.MinValue) sourceTimestamp = DateTime.UtcNow;

        if (OnWriteValue != null)
        {
            var result = OnWriteValue(context, this, indexRange, null, ref value, ref statusCode, ref sourceTimestamp);
            if (ServiceResult.IsBad(result)) return result;
            if (indexRange.IsNull)
            {
                m_value = value; m_statusCode = statusCode; m_timestamp = sourceTimestamp;
                ChangeMasks |= NodeStateChangeMasks.Value;
            }
            return result ?? ServiceResult.Good;
        }

        if (!indexRange.IsNull)
        {
            object target = Utils.Clone(m_value);
            var code = indexRange.UpdateRange(ref target, value);
            if (StatusCode.IsBad(code)) return code;
            value = target;
        }
        var typeInfo = TypeInfo.IsInstanceOfDataType(value, DataType, ValueRank, context?.NamespaceUris, context?.TypeTable);
        if (typeInfo == null || typeInfo.Equals(TypeInfo.Unknown))
        {
            if (!(value == null && NodeId.IsNull(DataType))) return StatusCodes.BadTypeMismatch;
        }
        if (OnSimpleWriteValue != null)
        {
            var result = OnSimpleWriteValue(context, this, ref value);
            if (ServiceResult.IsBad(result)) return result;
        }
        if (CopyPolicy == VariableCopyPolicy.CopyOnWrite || CopyPolicy == VariableCopyPolicy.Always) value = Utils.Clone(value);
        m_value = value;
        m_statusCode = statusCode;
        m_timestamp = sourceTimestamp;
        ChangeMasks |= NodeStateChangeMasks.Value;
        return ServiceResult.Good;
    }

    protected override ServiceResult ReadNonValueAttribute(ISystemContext context, uint attributeId, ref object value)
    {
        switch (attributeId)
        {
            case Attributes.DataType: value = DataType; return ServiceResult.Good;
            case Attributes.ValueRank: value = ValueRank; return ServiceResult.Good;
            case Attributes.ArrayDimensions:
                if (ArrayDimensions == null || ArrayDimensions.Count == 0) { if (ValueRank <= 0) return StatusCodes.BadAttributeIdInvalid; value = new uint[ValueRank]; }
                else value = ArrayDimensions.ToArray();
                return ServiceResult.Good;
            case Attributes.AccessLevel:
            {
                byte accessLevel = AccessLevel;
                if (OnReadAccessLevel != null) OnReadAccessLevel(context, this, ref accessLevel);
                value = accessLevel; return ServiceResult.Good;
            }
            case Attributes.UserAccessLevel:
            {
                byte userAccessLevel = UserAccessLevel;
                ServiceResult result = ServiceResult.Good;
                if (OnReadUserAccessLevel != null) result = OnReadUserAccessLevel(context, this, ref userAccessLevel);
                if (ServiceResult.IsBad(result)) return result;
                value = (byte)(userAccessLevel & AccessLevel); return ServiceResult.Good;
            }
            case Attributes.AccessLevelEx: value = AccessLevelEx | AccessLevel; return ServiceResult.Good;
            case Attributes.MinimumSamplingInterval: value = MinimumSamplingInterval; return ServiceResult.Good;
            case Attributes.Historizing: value = Historizing; return ServiceResult.Good;
        }
        return base.ReadNonValueAttribute(context, attributeId, ref value);
    }

    protected override ServiceResult WriteNonValueAttribute(ISystemContext context, uint attributeId, object value)
    {
        switch (attributeId)
        {
            case Attributes.AccessLevel: if (!(value is byte a)) return StatusCodes.BadTypeMismatch; AccessLevel = a; return ServiceResult.Good;
            case Attributes.UserAccessLevel: if (!(value is byte u)) return StatusCodes.BadTypeMismatch; UserAccessLevel = u; return ServiceResult.Good;
            case Attributes.MinimumSamplingInterval: if (!(value is double d)) return StatusCodes.BadTypeMismatch; MinimumSamplingInterval = d; return ServiceResult.Good;
            case Attributes.Historizing: if (!(value is bool h)) return StatusCodes.BadTypeMismatch; Historizing = h; return ServiceResult.Good;
            case Attributes.ValueRank: if (!(value is int r)) return StatusCodes.BadTypeMismatch; ValueRank = r; return ServiceResult.Good;
            case Attributes.DataType: if (!(value is NodeId t)) return StatusCodes.BadTypeMismatch; DataType = t; return ServiceResult.Good;
        }
        return base.WriteNonValueAttribute(context, attributeId, value);
    }
}

public class BaseDataVariableState : BaseVariableState
{
    public BaseDataVariableState(NodeState parent) : base(parent) { TypeDefinitionId = VariableTypeIds.BaseDataVariableType; }
}

public class BaseDataVariableState<T> : BaseDataVariableState
{
    public BaseDataVariableState(NodeState parent) : base(parent) { }
    public new T Value { get => base.Value is T t ? t : default; set => base.Value = value; }
}

public class PropertyState : BaseVariableState
{
    public PropertyState(NodeState parent) : base(parent) { TypeDefinitionId = VariableTypeIds.PropertyType; ReferenceTypeId = ReferenceTypeIds.HasProperty; }
}

public class PropertyState<T> : PropertyState
{
    public PropertyState(NodeState parent) : base(parent)
    {
        var typeInfo = TypeInfo.Construct(typeof(T).IsArray ? Array.CreateInstance(typeof(T).GetElementType(), 0) : default(T));
        DataType = TypeInfo.GetDataTypeId(typeof(T).IsArray ? typeof(T).GetElementType() : typeof(T));
        if (typeof(T) == typeof(object)) DataType = DataTypeIds.BaseDataType;
        ValueRank = typeof(T).IsArray && typeof(T) != typeof(byte[]) ? ValueRanks.OneDimension : ValueRanks.Scalar;
        if (typeof(IEncodeable).IsAssignableFrom(typeof(T).IsArray ? typeof(T).GetElementType() : typeof(T))) DataType = DataTypeIds.Structure;
        _ = typeInfo;
    }
    public new T Value { get => base.Value is T t ? t : default; set => base.Value = value; }
}

public class MethodState : BaseInstanceState
{
    public MethodState(NodeState parent) : base(NodeClass.Method, parent) { }
    public bool Executable { get; set; } = true;
    public bool UserExecutable { get; set; } = true;
    public NodeId MethodDeclarationId { get; set; }
    public PropertyState<Argument[]> InputArguments { get; set; }
    public PropertyState<Argument[]> OutputArguments { get; set; }
    public GenericMethodCalledEventHandler OnCallMethod;
    public GenericMethodCalledEventHandler2 OnCallMethod2;

    public override void GetChildren(ISystemContext context, IList<BaseInstanceState> children)
    {
        base.GetChildren(context, children);
        if (InputArguments != null && !children.Contains(InputArguments)) children.Add(InputArguments);
        if (OutputArguments != null && !children.Contains(OutputArguments)) children.Add(OutputArguments);
    }

    protected override ServiceResult ReadNonValueAttribute(ISystemContext context, uint attributeId, ref object value)
    {
        if (attributeId == Attributes.Executable) { value = Executable; return ServiceResult.Good; }
        if (attributeId == Attributes.UserExecutable) { value = Executable && UserExecutable; return ServiceResult.Good; }
        return base.ReadNonValueAttribute(context, attributeId, ref value);
    }

    /// <summary>Calls the method: checks the input arguments against the declared ones and runs the handler.</summary>
    public virtual ServiceResult Call(ISystemContext context, NodeId objectId, IList<Variant> inputArguments, IList<ServiceResult> argumentErrors, IList<Variant> outputArguments)
    {
        if (!Executable) return StatusCodes.BadNotExecutable;
        if (!UserExecutable) return StatusCodes.BadUserAccessDenied;
        var declared = InputArguments?.Value ?? Array.Empty<Argument>();
        if (inputArguments.Count < declared.Length) return StatusCodes.BadArgumentsMissing;
        if (inputArguments.Count > declared.Length) return StatusCodes.BadTooManyArguments;
        var inputs = new List<object>();
        bool anyBad = false;
        for (int i = 0; i < inputArguments.Count; i++)
        {
            var value = inputArguments[i].Value;
            var ok = TypeInfo.IsInstanceOfDataType(value, declared[i].DataType, declared[i].ValueRank, context?.NamespaceUris, context?.TypeTable);
            ServiceResult error = ok == null ? new ServiceResult(StatusCodes.BadTypeMismatch) : ServiceResult.Good;
            if (ServiceResult.IsBad(error)) anyBad = true;
            argumentErrors.Add(error);
            inputs.Add(value);
        }
        if (anyBad) return StatusCodes.BadInvalidArgument;
        argumentErrors.Clear();
        var declaredOut = OutputArguments?.Value ?? Array.Empty<Argument>();
        var outputs = new List<object>(declaredOut.Select(a => TypeInfo.GetDefaultValue(TypeInfo.GetBuiltInType(a.DataType))));
        ServiceResult result;
        if (OnCallMethod2 != null) result = OnCallMethod2(context, this, objectId, inputs, outputs);
        else if (OnCallMethod != null) result = OnCallMethod(context, this, inputs, outputs);
        else return StatusCodes.BadNotImplemented;
        foreach (var o in outputs) outputArguments.Add(new Variant(o));
        return result ?? ServiceResult.Good;
    }
}

/// <summary>The node describing one namespace of the server (under Server/Namespaces).</summary>
public class NamespaceMetadataState : BaseObjectState
{
    public NamespaceMetadataState(NodeState parent) : base(parent) { TypeDefinitionId = ObjectTypeIds.NamespaceMetadataType; }
    public PropertyState<string> NamespaceUri { get; set; }
    public PropertyState<string> NamespaceVersion { get; set; }
    public PropertyState<DateTime> NamespacePublicationDate { get; set; }
    public PropertyState<bool> IsNamespaceSubset { get; set; }
    public PropertyState<RolePermissionType[]> DefaultRolePermissions { get; set; }
    public PropertyState<RolePermissionType[]> DefaultUserRolePermissions { get; set; }
    public PropertyState<ushort> DefaultAccessRestrictions { get; set; }
    public PropertyState<ConfigurationVersionDataType> ConfigurationVersion { get; set; }
    public PropertyState<string> ModelVersion { get; set; }
    public BaseObjectState NamespaceFile { get; set; }

    public override void GetChildren(ISystemContext context, IList<BaseInstanceState> children)
    {
        base.GetChildren(context, children);
        foreach (BaseInstanceState c in new BaseInstanceState[] { NamespaceUri, NamespaceVersion, NamespacePublicationDate, IsNamespaceSubset,
                     DefaultRolePermissions, DefaultUserRolePermissions, DefaultAccessRestrictions, ConfigurationVersion, ModelVersion, NamespaceFile })
            if (c != null && !children.Contains(c)) children.Add(c);
    }
    public override void GetReferences(ISystemContext context, IList<IReference> references)
    {
        base.GetReferences(context, references);
        var children = new List<BaseInstanceState>();
        GetChildren(context, children);
        var explicitChildren = new List<BaseInstanceState>();
        base.GetChildren(context, explicitChildren);
        foreach (var c in children.Except(explicitChildren))
            if (!NodeId.IsNull(c.NodeId)) references.Add(new NodeStateReference(c.ReferenceTypeId, false, c));
    }
}

/// <summary>A read-only list wrapper (the stack's ReadOnlyList).</summary>
public class ReadOnlyList<T> : IList<T>, IReadOnlyList<T>
{
    private readonly IList<T> m_list;
    public ReadOnlyList(IList<T> list) { m_list = list ?? new List<T>(); }
    public ReadOnlyList(IEnumerable<T> list) { m_list = list?.ToList() ?? new List<T>(); }
    public ReadOnlyList(IList<T> list, bool makeCopy) { m_list = makeCopy ? new List<T>(list ?? Array.Empty<T>()) : (list ?? new List<T>()); }
    public T this[int index] { get => m_list[index]; set => throw new NotSupportedException(); }
    public int Count => m_list.Count;
    public bool IsReadOnly => true;
    public void Add(T item) => throw new NotSupportedException();
    public void Clear() => throw new NotSupportedException();
    public bool Contains(T item) => m_list.Contains(item);
    public void CopyTo(T[] array, int arrayIndex) => m_list.CopyTo(array, arrayIndex);
    public IEnumerator<T> GetEnumerator() => m_list.GetEnumerator();
    public int IndexOf(T item) => m_list.IndexOf(item);
    public void Insert(int index, T item) => throw new NotSupportedException();
    public bool Remove(T item) => throw new NotSupportedException();
    public void RemoveAt(int index) => throw new NotSupportedException();
    IEnumerator IEnumerable.GetEnumerator() => m_list.GetEnumerator();
    public T[] ToArray() => m_list.ToArray();
    public static implicit operator ReadOnlyList<T>(T[] values) => values == null ? null : new ReadOnlyList<T>(values);
}
}
