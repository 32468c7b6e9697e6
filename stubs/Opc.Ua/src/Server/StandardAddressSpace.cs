// Stand-in for the OPC UA .NET stack (not the real library): the namespace-0 part of a server's address space
// (Root/Objects/Types/Views, the type hierarchy, the Server object with status, capabilities and Namespaces), served by
// the diagnostics/configuration node manager.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace Opc.Ua
{
/// <summary>A type node (object, variable, data or reference type).</summary>
public class BaseTypeState : NodeState
{
    public BaseTypeState(NodeClass nodeClass) : base(nodeClass) { }
    public NodeId SuperTypeId { get; set; }
    public bool IsAbstract { get; set; }
    public override void GetReferences(ISystemContext context, IList<IReference> references)
    {
        base.GetReferences(context, references);
        if (!NodeId.IsNull(SuperTypeId)) references.Add(new NodeStateReference(ReferenceTypeIds.HasSubtype, true, SuperTypeId));
    }
    protected override ServiceResult ReadNonValueAttribute(ISystemContext context, uint attributeId, ref object value)
    {
        if (attributeId == Attributes.IsAbstract) { value = IsAbstract; return ServiceResult.Good; }
        return base.ReadNonValueAttribute(context, attributeId, ref value);
    }
}

public class BaseObjectTypeState : BaseTypeState { public BaseObjectTypeState() : base(NodeClass.ObjectType) { } }

public class BaseVariableTypeState : BaseTypeState
{
    public BaseVariableTypeState() : base(NodeClass.VariableType) { }
    public NodeId DataType { get; set; } = DataTypeIds.BaseDataType;
    public int ValueRank { get; set; } = ValueRanks.Any;
    protected override ServiceResult ReadNonValueAttribute(ISystemContext context, uint attributeId, ref object value)
    {
        if (attributeId == Attributes.DataType) { value = DataType; return ServiceResult.Good; }
        if (attributeId == Attributes.ValueRank) { value = ValueRank; return ServiceResult.Good; }
        return base.ReadNonValueAttribute(context, attributeId, ref value);
    }
}

public class DataTypeState : BaseTypeState { public DataTypeState() : base(NodeClass.DataType) { } }

public class ReferenceTypeState : BaseTypeState
{
    public ReferenceTypeState() : base(NodeClass.ReferenceType) { }
    public LocalizedText InverseName { get; set; }
    public bool Symmetric { get; set; }
    protected override ServiceResult ReadNonValueAttribute(ISystemContext context, uint attributeId, ref object value)
    {
        if (attributeId == Attributes.InverseName) { value = InverseName; return ServiceResult.Good; }
        if (attributeId == Attributes.Symmetric) { value = Symmetric; return ServiceResult.Good; }
        return base.ReadNonValueAttribute(context, attributeId, ref value);
    }
}
}

namespace Opc.Ua.Server
{
/// <summary>Serves namespace 0: the standard folders, the type hierarchy and the Server object.</summary>
public class DiagnosticsNodeManager : CustomNodeManager2
{
    private Timer m_statusTimer;
    private BaseVariableState m_currentTime;
    private BaseVariableState m_state;
    private BaseObjectState m_namespaces;

    public DiagnosticsNodeManager(IServerInternal server, ApplicationConfiguration configuration) : base(server, configuration, Namespaces.OpcUa) { }

    public override bool IsNodeIdInNamespace(NodeId nodeId) => nodeId != null && nodeId.NamespaceIndex == 0;

    protected override void LoadPredefinedNodes(ISystemContext context, IDictionary<NodeId, IList<IReference>> externalReferences)
    {
        var root = Folder(null, ObjectIds.RootFolder, "Root");
        var objects = Folder(root, ObjectIds.ObjectsFolder, BrowseNames.Objects);
        var types = Folder(root, ObjectIds.TypesFolder, "Types");
        Folder(root, ObjectIds.ViewsFolder, "Views");
        var folders = new Dictionary<NodeClass, FolderState>
        {
            [NodeClass.ObjectType] = Folder(types, ObjectIds.ObjectTypesFolder, "ObjectTypes"),
            [NodeClass.VariableType] = Folder(types, ObjectIds.VariableTypesFolder, "VariableTypes"),
            [NodeClass.DataType] = Folder(types, ObjectIds.DataTypesFolder, "DataTypes"),
            [NodeClass.ReferenceType] = Folder(types, ObjectIds.ReferenceTypesFolder, "ReferenceTypes"),
        };
        Folder(types, ObjectIds.EventTypesFolder, "EventTypes").AddReference(ReferenceTypeIds.Organizes, false, ObjectTypeIds.BaseEventType);
        AddPredefinedNode(context, root);
        AddTypeNodes(context, folders);
        AddServerObject(context, objects);
        m_statusTimer = new Timer(_ => UpdateServerStatus(), null, 1000, 1000);
    }

    private static FolderState Folder(NodeState parent, NodeId nodeId, string name)
    {
        var folder = new FolderState(parent) { NodeId = nodeId, BrowseName = new QualifiedName(name), DisplayName = new LocalizedText(name) };
        if (parent == null) folder.ReferenceTypeId = ReferenceTypeIds.Organizes;
        parent?.AddChild(folder);
        return folder;
    }

    private void AddTypeNodes(ISystemContext context, Dictionary<NodeClass, FolderState> folders)
    {
        var tree = Server.TypeTree;
        foreach (var pair in tree.AllTypes)
        {
            var id = pair.Key;
            var root = id;
            for (int guard = 0; guard < 32 && !NodeId.IsNull(tree.FindSuperType(root)); guard++) root = tree.FindSuperType(root);
            BaseTypeState node;
            var rootId = root.NumericIdentifier;
            if (rootId == 31) node = new ReferenceTypeState { InverseName = new LocalizedText(InverseNameOf(pair.Value.Name)) };
            else if (rootId == 24) node = new DataTypeState();
            else if (rootId == 62) node = new BaseVariableTypeState();
            else node = new BaseObjectTypeState();
            node.NodeId = id;
            node.BrowseName = pair.Value;
            node.DisplayName = new LocalizedText(pair.Value.Name);
            node.SuperTypeId = tree.FindSuperType(id);
            node.IsAbstract = rootId == id.NumericIdentifier || id.NumericIdentifier == 26 || id.NumericIdentifier == 27 || id.NumericIdentifier == 28
                || id.NumericIdentifier == 29 || id.NumericIdentifier == 22 || id.NumericIdentifier == 33 || id.NumericIdentifier == 32;
            foreach (var sub in tree.FindSubTypes(id)) node.AddReference(ReferenceTypeIds.HasSubtype, false, sub);
            if (NodeId.IsNull(node.SuperTypeId) && folders.TryGetValue(node.NodeClass, out var folder))
            {
                folder.AddReference(ReferenceTypeIds.Organizes, false, node.NodeId);
                node.AddReference(ReferenceTypeIds.Organizes, true, folder.NodeId);
            }
            AddPredefinedNode(context, node);
        }
        // ConditionType offers ConditionRefresh/ConditionRefresh2 (called with the ConditionType as object).
        var conditionType = FindPredefinedNode(ObjectTypeIds.ConditionType);
        if (conditionType != null)
        {
            var subscriptionId = MethodStates.Argument("SubscriptionId", DataTypeIds.UInt32);
            AddPredefinedNode(context, MethodStates.Add(conditionType, "ConditionRefresh", null, new[] { subscriptionId }, null,
                (ctx, inputs, outputs) => ConditionRefresh(ctx, (uint)inputs[0], 0), MethodIds.ConditionType_ConditionRefresh));
            var monitoredItemId = MethodStates.Argument("MonitoredItemId", DataTypeIds.UInt32);
            AddPredefinedNode(context, MethodStates.Add(conditionType, "ConditionRefresh2", null, new[] { subscriptionId, monitoredItemId }, null,
                (ctx, inputs, outputs) => ConditionRefresh(ctx, (uint)inputs[0], (uint)inputs[1]), MethodIds.ConditionType_ConditionRefresh2));
        }
    }

    private static string InverseNameOf(string name)
    {
        switch (name)
        {
            case "Organizes": return "OrganizedBy";
            case "HasComponent": return "ComponentOf";
            case "HasProperty": return "PropertyOf";
            case "HasSubtype": return "SubtypeOf";
            case "HasTypeDefinition": return "TypeDefinitionOf";
            case "HasNotifier": return "NotifierOf";
            case "HasEventSource": return "EventSourceOf";
            default: return name + "Of";
        }
    }

    private ServiceResult ConditionRefresh(ISystemContext context, uint subscriptionId, uint monitoredItemId)
    {
        var operationContext = (context as ServerSystemContext)?.OperationContext;
        var manager = Server.SubscriptionManager as SubscriptionManager;
        if (manager == null || operationContext == null) return StatusCodes.BadInvalidState;
        return manager.ConditionRefresh(operationContext, subscriptionId, monitoredItemId);
    }

    private BaseVariableState Variable(NodeState parent, NodeId id, string name, NodeId dataType, int valueRank, object value, bool property = false)
    {
        BaseVariableState v = property ? (BaseVariableState)new PropertyState(parent) : new BaseDataVariableState(parent);
        v.NodeId = id; v.BrowseName = new QualifiedName(name); v.DisplayName = new LocalizedText(name);
        v.DataType = dataType; v.ValueRank = valueRank; v.Value = value; v.StatusCode = StatusCodes.Good; v.Timestamp = DateTime.UtcNow;
        v.AccessLevel = AccessLevels.CurrentRead; v.UserAccessLevel = AccessLevels.CurrentRead;
        v.ReferenceTypeId = property ? ReferenceTypeIds.HasProperty : ReferenceTypeIds.HasComponent;
        parent.AddChild(v);
        return v;
    }

    private void AddServerObject(ISystemContext context, NodeState objects)
    {
        var server = new BaseObjectState(objects)
        {
            NodeId = ObjectIds.Server, BrowseName = new QualifiedName(BrowseNames.Server), DisplayName = new LocalizedText(BrowseNames.Server),
            TypeDefinitionId = ObjectTypeIds.ServerType, ReferenceTypeId = ReferenceTypeIds.Organizes, EventNotifier = EventNotifiers.SubscribeToEvents
        };
        objects.AddChild(server);
        var serverArray = new PropertyState<string[]>(server) { NodeId = VariableIds.Server_ServerArray, BrowseName = new QualifiedName("ServerArray"),
            DisplayName = new LocalizedText("ServerArray"), MinimumSamplingInterval = 1000 };
        serverArray.OnSimpleReadValue = (ISystemContext c, NodeState n, ref object value) => { value = Server.ServerUris.ToArray(); return ServiceResult.Good; };
        server.AddChild(serverArray);
        var namespaceArray = new PropertyState<string[]>(server) { NodeId = VariableIds.Server_NamespaceArray, BrowseName = new QualifiedName(BrowseNames.NamespaceArray),
            DisplayName = new LocalizedText(BrowseNames.NamespaceArray), MinimumSamplingInterval = 1000 };
        namespaceArray.OnSimpleReadValue = (ISystemContext c, NodeState n, ref object value) => { value = Server.NamespaceUris.ToArray(); return ServiceResult.Good; };
        server.AddChild(namespaceArray);

        var status = Server.ServerStatus;
        var serverStatus = Variable(server, VariableIds.Server_ServerStatus, "ServerStatus", new NodeId(862u), ValueRanks.Scalar, status);
        serverStatus.TypeDefinitionId = VariableTypeIds.ServerStatusType;
        serverStatus.OnSimpleReadValue = (ISystemContext c, NodeState n, ref object value) =>
        {
            status.CurrentTime = DateTime.UtcNow;
            value = status.Clone();
            return ServiceResult.Good;
        };
        Variable(serverStatus, VariableIds.Server_ServerStatus_StartTime, "StartTime", DataTypeIds.UtcTime, ValueRanks.Scalar, status.StartTime);
        m_currentTime = Variable(serverStatus, VariableIds.Server_ServerStatus_CurrentTime, "CurrentTime", DataTypeIds.UtcTime, ValueRanks.Scalar, DateTime.UtcNow);
        m_state = Variable(serverStatus, VariableIds.Server_ServerStatus_State, "State", new NodeId(852u), ValueRanks.Scalar, (int)status.State);
        m_state.OnSimpleReadValue = (ISystemContext c, NodeState n, ref object value) => { value = (int)Server.ServerStatus.State; return ServiceResult.Good; };
        var buildInfo = Variable(serverStatus, VariableIds.Server_ServerStatus_BuildInfo, "BuildInfo", new NodeId(338u), ValueRanks.Scalar, status.BuildInfo);
        var bi = status.BuildInfo;
        Variable(buildInfo, VariableIds.Server_ServerStatus_BuildInfo_ProductUri, "ProductUri", DataTypeIds.String, ValueRanks.Scalar, bi.ProductUri);
        Variable(buildInfo, VariableIds.Server_ServerStatus_BuildInfo_ManufacturerName, "ManufacturerName", DataTypeIds.String, ValueRanks.Scalar, bi.ManufacturerName);
        Variable(buildInfo, VariableIds.Server_ServerStatus_BuildInfo_ProductName, "ProductName", DataTypeIds.String, ValueRanks.Scalar, bi.ProductName);
        Variable(buildInfo, VariableIds.Server_ServerStatus_BuildInfo_SoftwareVersion, "SoftwareVersion", DataTypeIds.String, ValueRanks.Scalar, bi.SoftwareVersion);
        Variable(buildInfo, VariableIds.Server_ServerStatus_BuildInfo_BuildNumber, "BuildNumber", DataTypeIds.String, ValueRanks.Scalar, bi.BuildNumber);
        Variable(buildInfo, VariableIds.Server_ServerStatus_BuildInfo_BuildDate, "BuildDate", DataTypeIds.UtcTime, ValueRanks.Scalar, bi.BuildDate);
        Variable(serverStatus, VariableIds.Server_ServerStatus_SecondsTillShutdown, "SecondsTillShutdown", DataTypeIds.UInt32, ValueRanks.Scalar, 0u);
        Variable(serverStatus, VariableIds.Server_ServerStatus_ShutdownReason, "ShutdownReason", DataTypeIds.LocalizedText, ValueRanks.Scalar, new LocalizedText(""));
        Variable(server, VariableIds.Server_ServiceLevel, "ServiceLevel", DataTypeIds.Byte, ValueRanks.Scalar, (byte)255, true);
        Variable(server, VariableIds.Server_Auditing, "Auditing", DataTypeIds.Boolean, ValueRanks.Scalar, false, true);

        var capabilities = new BaseObjectState(server) { NodeId = ObjectIds.Server_ServerCapabilities, BrowseName = new QualifiedName("ServerCapabilities"),
            DisplayName = new LocalizedText("ServerCapabilities"), TypeDefinitionId = ObjectTypeIds.ServerCapabilitiesType };
        server.AddChild(capabilities);
        Variable(capabilities, VariableIds.Server_ServerCapabilities_ServerProfileArray, "ServerProfileArray", DataTypeIds.String, ValueRanks.OneDimension,
            new[] { "http://opcfoundation.org/UA-Profile/Server/StandardUA2017" }, true);
        Variable(capabilities, VariableIds.Server_ServerCapabilities_LocaleIdArray, "LocaleIdArray", DataTypeIds.LocaleId, ValueRanks.OneDimension, new[] { "en-US" }, true);
        Variable(capabilities, VariableIds.Server_ServerCapabilities_MinSupportedSampleRate, "MinSupportedSampleRate", DataTypeIds.Duration, ValueRanks.Scalar, 0.0, true);
        Variable(capabilities, VariableIds.Server_ServerCapabilities_MaxBrowseContinuationPoints, "MaxBrowseContinuationPoints", DataTypeIds.UInt16, ValueRanks.Scalar,
            (ushort)(Configuration?.ServerConfiguration?.MaxBrowseContinuationPoints ?? 10), true);
        var limits = new BaseObjectState(capabilities) { NodeId = ObjectIds.Server_ServerCapabilities_OperationLimits, BrowseName = new QualifiedName("OperationLimits"),
            DisplayName = new LocalizedText("OperationLimits"), TypeDefinitionId = ObjectTypeIds.OperationLimitsType };
        capabilities.AddChild(limits);
        foreach (var (id, name) in new[]
                 {
                     (VariableIds.Server_ServerCapabilities_OperationLimits_MaxNodesPerRead, "MaxNodesPerRead"),
                     (VariableIds.Server_ServerCapabilities_OperationLimits_MaxNodesPerWrite, "MaxNodesPerWrite"),
                     (VariableIds.Server_ServerCapabilities_OperationLimits_MaxNodesPerMethodCall, "MaxNodesPerMethodCall"),
                     (VariableIds.Server_ServerCapabilities_OperationLimits_MaxNodesPerBrowse, "MaxNodesPerBrowse"),
                     (VariableIds.Server_ServerCapabilities_OperationLimits_MaxNodesPerRegisterNodes, "MaxNodesPerRegisterNodes"),
                     (VariableIds.Server_ServerCapabilities_OperationLimits_MaxNodesPerTranslateBrowsePathsToNodeIds, "MaxNodesPerTranslateBrowsePathsToNodeIds"),
                     (VariableIds.Server_ServerCapabilities_OperationLimits_MaxNodesPerNodeManagement, "MaxNodesPerNodeManagement"),
                     (VariableIds.Server_ServerCapabilities_OperationLimits_MaxMonitoredItemsPerCall, "MaxMonitoredItemsPerCall"),
                 })
            Variable(limits, id, name, DataTypeIds.UInt32, ValueRanks.Scalar, 0u, true);

        m_namespaces = new BaseObjectState(server) { NodeId = ObjectIds.Server_Namespaces, BrowseName = new QualifiedName("Namespaces"),
            DisplayName = new LocalizedText("Namespaces"), TypeDefinitionId = ObjectTypeIds.NamespacesType };
        server.AddChild(m_namespaces);
        AddPredefinedNode(context, server);
    }

    private void UpdateServerStatus()
    {
        try
        {
            lock (Lock)
            {
                if (m_currentTime == null) return;
                m_currentTime.Value = DateTime.UtcNow;
                m_currentTime.Timestamp = DateTime.UtcNow;
                m_currentTime.ClearChangeMasks(SystemContext, false);
            }
        }
        catch { }
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing) { m_statusTimer?.Dispose(); m_statusTimer = null; }
        base.Dispose(disposing);
    }

    public override void DeleteAddressSpace()
    {
        m_statusTimer?.Dispose();
        m_statusTimer = null;
        base.DeleteAddressSpace();
    }

    internal BaseObjectState NamespacesFolder => m_namespaces;

    /// <summary>Adds a node built outside (e.g. by the application) under a parent of this manager.</summary>
    public void AddNode(ISystemContext context, NodeState parent, BaseInstanceState node)
    {
        lock (Lock)
        {
            parent?.AddChild(node);
            AddPredefinedNode(context ?? SystemContext, node);
        }
    }
}

/// <summary>The namespace-0 manager with the configuration parts (namespace metadata).</summary>
public class ConfigurationNodeManager : DiagnosticsNodeManager
{
    private uint m_nextId = 0x7FFF0000;
    public ConfigurationNodeManager(IServerInternal server, ApplicationConfiguration configuration) : base(server, configuration) { }

    /// <summary>Finds or creates the metadata node of a namespace under Server/Namespaces.</summary>
    public NamespaceMetadataState CreateNamespaceMetadataState(string namespaceUri)
    {
        lock (Lock)
        {
            var folder = NamespacesFolder;
            var existing = new List<BaseInstanceState>();
            folder?.GetChildren(SystemContext, existing);
            var found = existing.OfType<NamespaceMetadataState>().FirstOrDefault(n => n.NamespaceUri?.Value == namespaceUri);
            if (found != null) return found;
            var state = new NamespaceMetadataState(folder)
            {
                NodeId = new NodeId(m_nextId++), BrowseName = new QualifiedName(namespaceUri), DisplayName = new LocalizedText(namespaceUri),
                ReferenceTypeId = ReferenceTypeIds.HasComponent
            };
            PropertyState<T> P<T>(string name, T value)
            {
                var p = new PropertyState<T>(state) { NodeId = new NodeId(m_nextId++), BrowseName = new QualifiedName(name), DisplayName = new LocalizedText(name),
                    Value = value, AccessLevel = AccessLevels.CurrentRead, UserAccessLevel = AccessLevels.CurrentRead };
                return p;
            }
            state.NamespaceUri = P("NamespaceUri", namespaceUri);
            state.NamespaceVersion = P<string>("NamespaceVersion", null);
            state.NamespacePublicationDate = P("NamespacePublicationDate", DateTime.MinValue);
            state.IsNamespaceSubset = P("IsNamespaceSubset", false);
            state.DefaultRolePermissions = P<RolePermissionType[]>("DefaultRolePermissions", null);
            state.DefaultUserRolePermissions = P<RolePermissionType[]>("DefaultUserRolePermissions", null);
            state.DefaultAccessRestrictions = P<ushort>("DefaultAccessRestrictions", 0);
            state.ConfigurationVersion = P<ConfigurationVersionDataType>("ConfigurationVersion", null);
            state.ModelVersion = P<string>("ModelVersion", null);
            folder?.AddChild(state);
            AddPredefinedNode(SystemContext, state);
            return state;
        }
    }
}
}
