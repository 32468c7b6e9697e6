// Stand-in for the OPC UA .NET stack (not the real library): system contexts (what a node sees of the caller),
// the type tree of the standard reference and data types, events and the event-filter evaluation.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;

namespace Opc.Ua
{
public class SystemContext : ISystemContext
{
    public SystemContext() { }
    public SystemContext(ITelemetryContext telemetry) { Telemetry = telemetry; }
    public SystemContext(IOperationContext context) { OperationContext = context; }
    public virtual object SystemHandle { get; set; }
    public virtual NodeId SessionId { get; set; }
    public virtual IUserIdentity UserIdentity { get; set; }
    public virtual IList<string> PreferredLocales { get; set; }
    public NamespaceTable NamespaceUris { get; set; } = new NamespaceTable();
    public StringTable ServerUris { get; set; } = new StringTable();
    public ITypeTable TypeTable { get; set; } = TypeTree.Standard;
    public IEncodeableFactory EncodeableFactory { get; set; } = global::Opc.Ua.EncodeableFactory.GlobalFactory;
    public ITelemetryContext Telemetry { get; set; }
    public IOperationContext OperationContext { get; set; }
    public object NodeIdFactory { get; set; }
}

/// <summary>The context of a session (client side and server side).</summary>
public class SessionSystemContext : SystemContext
{
    public SessionSystemContext() { }
    public SessionSystemContext(ITelemetryContext telemetry) : base(telemetry) { }
    public SessionSystemContext(IOperationContext context) : base(context) { }
    public override NodeId SessionId { get => base.SessionId ?? OperationContext?.SessionId; set => base.SessionId = value; }
    public override IUserIdentity UserIdentity { get => base.UserIdentity ?? OperationContext?.UserIdentity; set => base.UserIdentity = value; }
    public override IList<string> PreferredLocales { get => base.PreferredLocales ?? OperationContext?.PreferredLocales; set => base.PreferredLocales = value; }
}

/// <summary>A type hierarchy (reference types, data types, object and variable types) with sub-type checks.</summary>
public class TypeTree : ITypeTable
{
    private readonly Dictionary<NodeId, NodeId> m_superTypes = new Dictionary<NodeId, NodeId>();
    private readonly Dictionary<NodeId, QualifiedName> m_names = new Dictionary<NodeId, QualifiedName>();
    private readonly object m_lock = new object();

    public static readonly TypeTree Standard = CreateStandard();

    public bool IsKnown(ExpandedNodeId typeId) { lock (m_lock) return typeId != null && m_names.ContainsKey((NodeId)typeId); }
    public bool IsKnown(NodeId typeId) { lock (m_lock) return typeId != null && m_names.ContainsKey(typeId); }
    public NodeId FindSuperType(NodeId typeId) { lock (m_lock) return typeId != null && m_superTypes.TryGetValue(typeId, out var s) ? s : NodeId.Null; }
    public QualifiedName GetBrowseName(NodeId typeId) { lock (m_lock) return typeId != null && m_names.TryGetValue(typeId, out var n) ? n : QualifiedName.Null; }
    public bool IsTypeOf(NodeId subTypeId, NodeId superTypeId)
    {
        if (NodeId.IsNull(subTypeId) || NodeId.IsNull(superTypeId)) return false;
        var t = subTypeId;
        for (int guard = 0; guard < 64 && !NodeId.IsNull(t); guard++)
        {
            if (t == superTypeId) return true;
            t = FindSuperType(t);
        }
        return false;
    }
    public IList<NodeId> FindSubTypes(NodeId typeId)
    {
        lock (m_lock) return m_superTypes.Where(p => p.Value == typeId).Select(p => p.Key).ToList();
    }
    public void AddSubtype(NodeId subTypeId, NodeId superTypeId, QualifiedName browseName)
    {
        lock (m_lock)
        {
            if (!NodeId.IsNull(superTypeId)) m_superTypes[subTypeId] = superTypeId;
            m_names[subTypeId] = browseName ?? QualifiedName.Null;
        }
    }
    internal IEnumerable<KeyValuePair<NodeId, QualifiedName>> AllTypes { get { lock (m_lock) return m_names.ToList(); } }

    private static TypeTree CreateStandard()
    {
        var t = new TypeTree();
        void Add(uint id, uint super, string name) => t.AddSubtype(new NodeId(id), super == 0 ? NodeId.Null : new NodeId(super), new QualifiedName(name));
        // reference types
        Add(31, 0, "References"); Add(32, 31, "NonHierarchicalReferences"); Add(33, 31, "HierarchicalReferences"); Add(34, 33, "HasChild");
        Add(35, 33, "Organizes"); Add(36, 33, "HasEventSource"); Add(37, 32, "HasModellingRule"); Add(38, 32, "HasEncoding");
        Add(39, 32, "HasDescription"); Add(40, 32, "HasTypeDefinition"); Add(41, 32, "GeneratesEvent"); Add(44, 34, "Aggregates");
        Add(45, 34, "HasSubtype"); Add(46, 44, "HasProperty"); Add(47, 44, "HasComponent"); Add(48, 36, "HasNotifier");
        Add(49, 47, "HasOrderedComponent");
        // data types
        Add(24, 0, "BaseDataType"); Add(1, 24, "Boolean"); Add(26, 24, "Number"); Add(27, 26, "Integer"); Add(28, 27, "UInteger");
        Add(2, 27, "SByte"); Add(3, 28, "Byte"); Add(4, 27, "Int16"); Add(5, 28, "UInt16"); Add(6, 27, "Int32"); Add(7, 28, "UInt32");
        Add(8, 27, "Int64"); Add(9, 28, "UInt64"); Add(10, 26, "Float"); Add(11, 26, "Double"); Add(12, 24, "String"); Add(13, 24, "DateTime");
        Add(14, 24, "Guid"); Add(15, 24, "ByteString"); Add(16, 24, "XmlElement"); Add(17, 24, "NodeId"); Add(18, 24, "ExpandedNodeId");
        Add(19, 24, "StatusCode"); Add(20, 24, "QualifiedName"); Add(21, 24, "LocalizedText"); Add(22, 24, "Structure"); Add(23, 24, "DataValue");
        Add(25, 24, "DiagnosticInfo"); Add(29, 24, "Enumeration"); Add(290, 11, "Duration"); Add(294, 13, "UtcTime"); Add(295, 12, "LocaleId");
        Add(884, 22, "Range"); Add(887, 22, "EUInformation"); Add(296, 22, "Argument"); Add(7594, 22, "EnumValueType"); Add(852, 29, "ServerState");
        Add(862, 22, "ServerStatusDataType"); Add(338, 22, "BuildInfo"); Add(96, 22, "RolePermissionType"); Add(256, 12, "NumericRange");
        Add(289, 7, "Counter"); Add(291, 12, "NodeIdString"); Add(50, 22, "Decimal"); Add(121, 22, "DataTypeDefinition");
        // object types and event types
        Add(58, 0, "BaseObjectType"); Add(61, 58, "FolderType"); Add(2004, 58, "ServerType"); Add(2041, 58, "BaseEventType");
        Add(2052, 2041, "AuditEventType"); Add(2130, 2041, "SystemEventType"); Add(2132, 2041, "BaseModelChangeEventType");
        Add(2787, 2130, "RefreshStartEventType"); Add(2788, 2130, "RefreshEndEventType"); Add(2789, 2130, "RefreshRequiredEventType");
        Add(2782, 2041, "ConditionType"); Add(2830, 2782, "DialogConditionType"); Add(2881, 2782, "AcknowledgeableConditionType");
        Add(2915, 2881, "AlarmConditionType"); Add(11616, 58, "NamespaceMetadataType"); Add(11645, 61, "NamespacesType");
        Add(2013, 58, "ServerCapabilitiesType"); Add(11564, 58, "OperationLimitsType");
        Add(11575, 58, "FileType"); Add(13353, 61, "FileDirectoryType");
        // variable types
        Add(62, 0, "BaseVariableType"); Add(63, 62, "BaseDataVariableType"); Add(68, 62, "PropertyType"); Add(2138, 63, "ServerStatusType");
        Add(3051, 63, "BuildInfoType");
        return t;
    }
}

/// <summary>A context used while evaluating event filters.</summary>
public class FilterContext
{
    public FilterContext(NamespaceTable namespaceUris, ITypeTable typeTree) : this(namespaceUris, typeTree, (IList<string>)null) { }
    public FilterContext(NamespaceTable namespaceUris, ITypeTable typeTree, IList<string> preferredLocales)
    { NamespaceUris = namespaceUris; TypeTree = typeTree; PreferredLocales = preferredLocales; }
    public FilterContext(NamespaceTable namespaceUris, ITypeTable typeTree, IOperationContext context)
        : this(namespaceUris, typeTree, context?.PreferredLocales) { UserIdentity = context?.UserIdentity; }
    public NamespaceTable NamespaceUris { get; }
    public ITypeTable TypeTree { get; }
    public IList<string> PreferredLocales { get; }
    public IUserIdentity UserIdentity { get; }
}

/// <summary>An object that an event filter can be evaluated against (an event).</summary>
public interface IFilterTarget
{
    bool IsTypeOf(FilterContext context, NodeId typeDefinitionId);
    object GetAttributeValue(FilterContext context, NodeId typeDefinitionId, IList<QualifiedName> relativePath, uint attributeId, NumericRange indexRange);
}

/// <summary>An event instance: an object whose children hold the event fields.</summary>
public class BaseEventState : BaseObjectState, IFilterTarget
{
    public BaseEventState(NodeState parent) : base(parent)
    {
        TypeDefinitionId = ObjectTypeIds.BaseEventType;
        EventId = AddPropertyChild<byte[]>(BrowseNames.EventId, null);
        EventType = AddPropertyChild<NodeId>(BrowseNames.EventType, ObjectTypeIds.BaseEventType);
        SourceNode = AddPropertyChild<NodeId>(BrowseNames.SourceNode, NodeId.Null);
        SourceName = AddPropertyChild<string>(BrowseNames.SourceName, null);
        Time = AddPropertyChild(BrowseNames.Time, DateTime.MinValue);
        ReceiveTime = AddPropertyChild(BrowseNames.ReceiveTime, DateTime.MinValue);
        Message = AddPropertyChild<LocalizedText>(BrowseNames.Message, null);
        Severity = AddPropertyChild<ushort>(BrowseNames.Severity, 0);
    }
    public PropertyState<byte[]> EventId { get; }
    public PropertyState<NodeId> EventType { get; }
    public PropertyState<NodeId> SourceNode { get; }
    public PropertyState<string> SourceName { get; }
    public PropertyState<DateTime> Time { get; }
    public PropertyState<DateTime> ReceiveTime { get; }
    public PropertyState<LocalizedText> Message { get; }
    public PropertyState<ushort> Severity { get; }

    /// <summary>Fills the standard fields of a new event.</summary>
    public void Initialize(ISystemContext context, NodeState source, EventSeverity severity, LocalizedText message)
    {
        EventId.Value = Guid.NewGuid().ToByteArray();
        EventType.Value = TypeDefinitionId;
        if (source != null) { SourceNode.Value = source.NodeId; SourceName.Value = source.BrowseName?.Name; }
        Time.Value = DateTime.UtcNow;
        ReceiveTime.Value = Time.Value;
        Severity.Value = (ushort)severity;
        Message.Value = message;
    }

    /// <summary>Sets (or adds) a field child, for event types with more fields.</summary>
    public void SetChildValue(QualifiedName browseName, object value)
    {
        var child = FindChild(null, browseName) as BaseVariableState;
        if (child == null) { child = new PropertyState(this) { BrowseName = browseName, DisplayName = browseName.Name }; AddChild(child); }
        child.Value = value;
    }

    public virtual bool IsTypeOf(FilterContext context, NodeId typeDefinitionId)
    {
        var tree = context?.TypeTree as TypeTree ?? TypeTree.Standard;
        return NodeId.IsNull(typeDefinitionId) || tree.IsTypeOf(TypeDefinitionId, typeDefinitionId) || TypeDefinitionId == typeDefinitionId;
    }

    public virtual object GetAttributeValue(FilterContext context, NodeId typeDefinitionId, IList<QualifiedName> relativePath, uint attributeId, NumericRange indexRange)
    {
        if (!NodeId.IsNull(typeDefinitionId) && !IsTypeOf(context, typeDefinitionId)) return null;
        NodeState node = this;
        if (relativePath != null)
            foreach (var name in relativePath)
            {
                node = node.FindChild(null, name);
                if (node == null) return null;
            }
        if (attributeId == Attributes.NodeId && ReferenceEquals(node, this)) return NodeId.IsNull(NodeId) ? new NodeId(EventId.Value ?? Array.Empty<byte>()) : NodeId;
        var dv = new DataValue();
        var sr = node.ReadAttribute(null, attributeId, indexRange, null, dv);
        return ServiceResult.IsBad(sr) ? null : dv.Value;
    }
}

public enum EventSeverity { Max = 1000, High = 800, MediumHigh = 600, Medium = 500, MediumLow = 400, Low = 200, Min = 1 }

/// <summary>Evaluation of event filters: the where clause and the select clauses.</summary>
public static class EventFilterEvaluator
{
    public static bool Evaluate(ContentFilter filter, FilterContext context, IFilterTarget target)
    {
        if (filter?.Elements == null || filter.Elements.Count == 0) return true;
        return ToBool(EvaluateElement(filter, 0, context, target));
    }

    public static VariantCollection SelectFields(EventFilter filter, FilterContext context, IFilterTarget target)
    {
        var fields = new VariantCollection();
        if (filter?.SelectClauses == null) return fields;
        foreach (var clause in filter.SelectClauses)
        {
            var range = NumericRange.Null;
            if (!string.IsNullOrEmpty(clause.IndexRange)) NumericRange.Validate(clause.IndexRange, out range);
            var value = target.GetAttributeValue(context, clause.TypeDefinitionId, clause.BrowsePath, clause.AttributeId, range);
            fields.Add(new Variant(value));
        }
        return fields;
    }

    private static object EvaluateElement(ContentFilter filter, int index, FilterContext context, IFilterTarget target)
    {
        if (index < 0 || index >= filter.Elements.Count) return null;
        var element = filter.Elements[index];
        var operands = element.FilterOperands?.Select(o => o.Body).ToList() ?? new List<object>();
        object Op(int i) => i < operands.Count ? OperandValue(operands[i], filter, context, target) : null;
        switch (element.FilterOperator)
        {
            case FilterOperator.Equals: return Compare(Op(0), Op(1)) == 0;
            case FilterOperator.IsNull: return Op(0) == null;
            case FilterOperator.GreaterThan: return Compare(Op(0), Op(1)) > 0;
            case FilterOperator.LessThan: { var c = Compare(Op(0), Op(1)); return c != null && c < 0; }
            case FilterOperator.GreaterThanOrEqual: return Compare(Op(0), Op(1)) >= 0;
            case FilterOperator.LessThanOrEqual: { var c = Compare(Op(0), Op(1)); return c != null && c <= 0; }
            case FilterOperator.Like:
            {
                var text = Op(0)?.ToString(); var pattern = Op(1)?.ToString();
                if (text == null || pattern == null) return false;
                var regex = "^" + Regex.Escape(pattern).Replace("%", ".*").Replace("_", ".") + "$";
                return Regex.IsMatch(text, regex);
            }
            case FilterOperator.Not: return !ToBool(Op(0));
            case FilterOperator.Between: { var v = Op(0); return Compare(v, Op(1)) >= 0 && Compare(v, Op(2)) <= 0; }
            case FilterOperator.InList: { var v = Op(0); for (int i = 1; i < operands.Count; i++) if (Compare(v, Op(i)) == 0) return true; return false; }
            case FilterOperator.And: return ToBool(Op(0)) && ToBool(Op(1));
            case FilterOperator.Or: return ToBool(Op(0)) || ToBool(Op(1));
            case FilterOperator.OfType:
            {
                var typeId = Op(0) as NodeId ?? (Op(0) as ExpandedNodeId == null ? null : (NodeId)(ExpandedNodeId)Op(0));
                return typeId != null && target.IsTypeOf(context, typeId);
            }
            case FilterOperator.BitwiseAnd: return ToLong(Op(0)) & ToLong(Op(1));
            case FilterOperator.BitwiseOr: return ToLong(Op(0)) | ToLong(Op(1));
            case FilterOperator.Cast: return Op(0);
        }
        return null;
    }

    private static object OperandValue(object operand, ContentFilter filter, FilterContext context, IFilterTarget target)
    {
        switch (operand)
        {
            case LiteralOperand l: return l.Value.Value;
            case ElementOperand e: return EvaluateElement(filter, (int)e.Index, context, target);
            case SimpleAttributeOperand s:
            {
                var range = NumericRange.Null;
                if (!string.IsNullOrEmpty(s.IndexRange)) NumericRange.Validate(s.IndexRange, out range);
                return target.GetAttributeValue(context, s.TypeDefinitionId, s.BrowsePath, s.AttributeId, range);
            }
            case AttributeOperand a:
            {
                var path = a.BrowsePath?.Elements?.Select(el => el.TargetName).ToList();
                var range = NumericRange.Null;
                if (!string.IsNullOrEmpty(a.IndexRange)) NumericRange.Validate(a.IndexRange, out range);
                return target.GetAttributeValue(context, a.NodeId, path, a.AttributeId, range);
            }
        }
        return null;
    }

    private static bool ToBool(object value) => value is bool b ? b : value != null && !(value is bool) && ToLong(value) != 0;
    private static long ToLong(object value)
    {
        try { return value == null ? 0 : Convert.ToInt64(value, CultureInfo.InvariantCulture); } catch { return 0; }
    }
    private static int? Compare(object a, object b)
    {
        if (a == null || b == null) return a == null && b == null ? 0 : (int?)null;
        if (Utils.IsEqual(a, b)) return 0;
        if (IsNumber(a) && IsNumber(b))
        {
            double x = Convert.ToDouble(a, CultureInfo.InvariantCulture), y = Convert.ToDouble(b, CultureInfo.InvariantCulture);
            return x.CompareTo(y);
        }
        if (a is NodeId n1 && b is ExpandedNodeId e2) return n1 == (NodeId)e2 ? 0 : (int?)null;
        if (a is string s1 && b is string s2) return string.CompareOrdinal(s1, s2);
        if (a is DateTime d1 && b is DateTime d2) return d1.CompareTo(d2);
        if (a is LocalizedText l1 && b is string s3) return string.CompareOrdinal(l1.Text, s3);
        if (a is IComparable c && a.GetType() == b.GetType()) return c.CompareTo(b);
        return null;
    }
    private static bool IsNumber(object v) => v is sbyte || v is byte || v is short || v is ushort || v is int || v is uint || v is long || v is ulong || v is float || v is double || v is decimal;
}
}
