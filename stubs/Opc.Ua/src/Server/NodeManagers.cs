// Stand-in for the OPC UA .NET stack (not the real library): node managers. CustomNodeManager2 serves the nodes it
// holds (read, write, browse, call, monitored items); MasterNodeManager routes each operation to the manager that owns
// the node.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace Opc.Ua.Server
{
public interface INodeManagerFactory
{
    INodeManager Create(IServerInternal server, ApplicationConfiguration configuration);
    StringCollection NamespacesUris { get; }
}

public interface INodeManager
{
    IEnumerable<string> NamespaceUris { get; }
    void CreateAddressSpace(IDictionary<NodeId, IList<IReference>> externalReferences);
    void DeleteAddressSpace();
    object GetManagerHandle(NodeId nodeId);
    void AddReferences(IDictionary<NodeId, IList<IReference>> references);
    NodeState FindNode(NodeId nodeId);
    void Browse(OperationContext context, ref ContinuationPoint continuationPoint, IList<ReferenceDescription> references);
    void Read(OperationContext context, double maxAge, IList<ReadValueId> nodesToRead, IList<DataValue> values, IList<ServiceResult> errors);
    void Write(OperationContext context, IList<WriteValue> nodesToWrite, IList<ServiceResult> errors);
    void Call(OperationContext context, IList<CallMethodRequest> methodsToCall, IList<CallMethodResult> results, IList<ServiceResult> errors);
    void CreateMonitoredItems(OperationContext context, uint subscriptionId, double publishingInterval, TimestampsToReturn timestampsToReturn,
        IList<MonitoredItemCreateRequest> itemsToCreate, IList<ServiceResult> errors, IList<IMonitoredItem> monitoredItems, Func<uint> nextId);
    void ModifyMonitoredItems(OperationContext context, TimestampsToReturn timestampsToReturn, IList<IMonitoredItem> monitoredItems,
        IList<MonitoredItemModifyRequest> itemsToModify, IList<ServiceResult> errors);
    void DeleteMonitoredItems(OperationContext context, IList<IMonitoredItem> monitoredItems, IList<bool> processedItems, IList<ServiceResult> errors);
    void SetMonitoringMode(OperationContext context, MonitoringMode monitoringMode, IList<IMonitoredItem> monitoredItems, IList<bool> processedItems,
        IList<ServiceResult> errors);
}

public class NodeHandle
{
    public NodeHandle() { }
    public NodeHandle(NodeId nodeId, NodeState node) { NodeId = nodeId; Node = node; Validated = true; }
    public NodeId NodeId { get; set; }
    public NodeState Node { get; set; }
    public bool Validated { get; set; }
    public int Index { get; set; }
    public object ParsedNodeId { get; set; }
    public NodeId RootId { get; set; }
    public string ComponentPath { get; set; }
}

/// <summary>The state of a Browse that has more references to return.</summary>
public class ContinuationPoint : IDisposable
{
    public Guid Id { get; set; } = Guid.NewGuid();
    public INodeManager Manager { get; set; }
    public ViewDescription View { get; set; }
    public object NodeToBrowse { get; set; }
    public uint MaxResultsToReturn { get; set; }
    public BrowseDirection BrowseDirection { get; set; }
    public NodeId ReferenceTypeId { get; set; }
    public bool IncludeSubtypes { get; set; }
    public uint NodeClassMask { get; set; }
    public BrowseResultMask ResultMask { get; set; }
    public int Index { get; set; }
    public object Data { get; set; }
    public void Dispose() { }
}

public class CustomNodeManager2 : INodeManager, IDisposable
{
    private readonly ConcurrentDictionary<NodeId, NodeState> m_predefinedNodes = new ConcurrentDictionary<NodeId, NodeState>();
    private readonly Dictionary<NodeState, List<MonitoredItem>> m_monitoredNodes = new Dictionary<NodeState, List<MonitoredItem>>();
    private readonly ConcurrentDictionary<uint, IMonitoredItem> m_monitoredItems = new ConcurrentDictionary<uint, IMonitoredItem>();
    private string[] m_namespaceUris;
    private ushort[] m_namespaceIndexes;

    protected CustomNodeManager2(IServerInternal server, params string[] namespaceUris) : this(server, null, namespaceUris) { }

    protected CustomNodeManager2(IServerInternal server, ApplicationConfiguration configuration, params string[] namespaceUris)
    {
        Server = server ?? throw new ArgumentNullException(nameof(server));
        Configuration = configuration;
        SystemContext = server.DefaultSystemContext.Copy();
        SystemContext.NodeIdFactory = this;
        SetNamespaces(namespaceUris ?? Array.Empty<string>());
    }

    public IServerInternal Server { get; }
    public ApplicationConfiguration Configuration { get; }
    public ServerSystemContext SystemContext { get; }
    public object Lock { get; } = new object();
    public ushort NamespaceIndex => m_namespaceIndexes.Length > 0 ? m_namespaceIndexes[0] : (ushort)0;
    public IReadOnlyList<ushort> NamespaceIndexes => m_namespaceIndexes;
    public IEnumerable<string> NamespaceUris { get => m_namespaceUris; protected set => SetNamespaces(value?.ToArray() ?? Array.Empty<string>()); }
    protected ConcurrentDictionary<uint, IMonitoredItem> MonitoredItems => m_monitoredItems;
    protected ConcurrentDictionary<NodeId, NodeState> PredefinedNodes => m_predefinedNodes;

    protected void SetNamespaces(params string[] namespaceUris)
    {
        m_namespaceUris = namespaceUris;
        m_namespaceIndexes = namespaceUris.Select(u => Server.NamespaceUris.GetIndexOrAppend(u)).ToArray();
    }

    public virtual bool IsNodeIdInNamespace(NodeId nodeId) => nodeId != null && m_namespaceIndexes.Contains(nodeId.NamespaceIndex);

    public void Dispose() { Dispose(true); GC.SuppressFinalize(this); }
    protected virtual void Dispose(bool disposing) { }

    // ---- address space ----
    public virtual void CreateAddressSpace(IDictionary<NodeId, IList<IReference>> externalReferences)
    {
        lock (Lock) LoadPredefinedNodes(SystemContext, externalReferences);
    }

    protected virtual void LoadPredefinedNodes(ISystemContext context, IDictionary<NodeId, IList<IReference>> externalReferences) { }

    public virtual void DeleteAddressSpace()
    {
        lock (Lock) m_predefinedNodes.Clear();
    }

    /// <summary>Adds a reference from a node of another manager (as the Objects folder) to the external references.</summary>
    protected void AddExternalReference(NodeId sourceId, NodeId referenceTypeId, bool isInverse, NodeId targetId,
        IDictionary<NodeId, IList<IReference>> externalReferences)
    {
        if (!externalReferences.TryGetValue(sourceId, out var references))
            externalReferences[sourceId] = references = new List<IReference>();
        references.Add(new NodeStateReference(referenceTypeId, isInverse, targetId));
    }

    /// <summary>Adds a node (and its children) to the nodes this manager serves.</summary>
    protected virtual void AddPredefinedNode(ISystemContext context, NodeState node)
    {
        if (node == null) return;
        if (!NodeId.IsNull(node.NodeId)) m_predefinedNodes[node.NodeId] = node;
        var children = new List<BaseInstanceState>();
        node.GetChildren(context, children);
        foreach (var child in children)
        {
            if (child.Parent == null) child.Parent = node;
            AddPredefinedNode(context, child);
        }
        OnNodeAdded(node);
    }

    protected virtual void OnNodeAdded(NodeState node) { }

    protected virtual void RemovePredefinedNode(ISystemContext context, NodeState node, List<LocalReference> referencesToRemove)
    {
        if (node == null) return;
        m_predefinedNodes.TryRemove(node.NodeId, out _);
        var children = new List<BaseInstanceState>();
        node.GetChildren(context, children);
        foreach (var child in children) RemovePredefinedNode(context, child, referencesToRemove);
    }

    protected virtual bool DeleteNode(ServerSystemContext context, NodeId nodeId)
    {
        if (!m_predefinedNodes.TryGetValue(nodeId, out var node)) return false;
        RemovePredefinedNode(context, node, new List<LocalReference>());
        return true;
    }

    public NodeState FindPredefinedNode(NodeId nodeId, Type expectedType = null)
    {
        if (nodeId == null || !m_predefinedNodes.TryGetValue(nodeId, out var node)) return null;
        return expectedType == null || expectedType.IsInstanceOfType(node) ? node : null;
    }

    public T FindPredefinedNode<T>(NodeId nodeId) where T : NodeState => FindPredefinedNode(nodeId, typeof(T)) as T;

    public virtual NodeState FindNode(NodeId nodeId) => FindPredefinedNode(nodeId);

    public virtual object GetManagerHandle(NodeId nodeId)
    {
        if (!IsNodeIdInNamespace(nodeId)) return null;
        var node = FindPredefinedNode(nodeId);
        return node == null ? null : new NodeHandle(nodeId, node);
    }

    protected NodeHandle GetManagerHandle(ServerSystemContext context, NodeId nodeId, IDictionary<NodeId, NodeState> cache) => GetManagerHandle(nodeId) as NodeHandle;

    public virtual void AddReferences(IDictionary<NodeId, IList<IReference>> references)
    {
        lock (Lock)
        {
            foreach (var key in references.Keys.ToList())
            {
                var node = FindPredefinedNode(key);
                if (node == null) continue;
                node.AddReferences(references[key]);
                references.Remove(key);
            }
        }
    }

    // ---- permissions ----
    /// <summary>Checks explicit role permissions of a node against the roles granted to the caller (identities without roles pass).</summary>
    protected internal static ServiceResult ValidateRolePermissions(OperationContext context, NodeState node, PermissionType requested)
    {
        var permissions = node?.RolePermissions;
        if (permissions == null || permissions.Count == 0) return ServiceResult.Good;
        if (!(context?.UserIdentity is RoleBasedIdentity identity)) return ServiceResult.Good;
        uint granted = 0;
        foreach (var rp in permissions)
            if (!NodeId.IsNull(rp.RoleId) && identity.GrantedRoleIds.Contains(rp.RoleId)) granted |= rp.Permissions;
        return (granted & (uint)requested) == (uint)requested ? ServiceResult.Good : new ServiceResult(StatusCodes.BadUserAccessDenied);
    }

    // ---- browse ----
    public virtual void Browse(OperationContext context, ref ContinuationPoint continuationPoint, IList<ReferenceDescription> references)
    {
        var cp = continuationPoint ?? throw new ArgumentNullException(nameof(continuationPoint));
        var handle = cp.NodeToBrowse as NodeHandle;
        if (handle?.Node == null) throw new ServiceResultException(StatusCodes.BadNodeIdUnknown);
        var all = new List<IReference>();
        lock (Lock) handle.Node.GetReferences(SystemContext, all);
        var typeTree = Server.TypeTree;
        int position = 0, added = 0;
        foreach (var reference in all)
        {
            if (cp.BrowseDirection == BrowseDirection.Forward && reference.IsInverse) continue;
            if (cp.BrowseDirection == BrowseDirection.Inverse && !reference.IsInverse) continue;
            if (!NodeId.IsNull(cp.ReferenceTypeId) && reference.ReferenceTypeId != cp.ReferenceTypeId
                && !(cp.IncludeSubtypes && typeTree.IsTypeOf(reference.ReferenceTypeId, cp.ReferenceTypeId))) continue;
            var target = (reference as NodeStateReference)?.Target;
            var targetId = reference.TargetId;
            if (target == null && targetId != null && targetId.ServerIndex == 0)
                target = Server.NodeManager?.FindNodeInAddressSpace(ExpandedNodeId.ToNodeId(targetId, Server.NamespaceUris));
            if (cp.NodeClassMask != 0 && target != null && (cp.NodeClassMask & (uint)target.NodeClass) == 0) continue;
            if (position++ < cp.Index) continue;
            if (cp.MaxResultsToReturn > 0 && added >= cp.MaxResultsToReturn)
            {
                cp.Index = position - 1;
                return;
            }
            references.Add(MakeReferenceDescription(reference, target, cp.ResultMask));
            added++;
        }
        continuationPoint = null;
    }

    internal static ReferenceDescription MakeReferenceDescription(IReference reference, NodeState target, BrowseResultMask mask)
    {
        var description = new ReferenceDescription { NodeId = target != null ? new ExpandedNodeId(target.NodeId) : reference.TargetId };
        if ((mask & BrowseResultMask.ReferenceTypeId) != 0) description.ReferenceTypeId = reference.ReferenceTypeId;
        if ((mask & BrowseResultMask.IsForward) != 0) description.IsForward = !reference.IsInverse;
        if (target != null)
        {
            if ((mask & BrowseResultMask.BrowseName) != 0) description.BrowseName = target.BrowseName;
            if ((mask & BrowseResultMask.DisplayName) != 0) description.DisplayName = target.DisplayName;
            if ((mask & BrowseResultMask.NodeClass) != 0) description.NodeClass = target.NodeClass;
            if ((mask & BrowseResultMask.TypeDefinition) != 0 && target is BaseInstanceState instance && !NodeId.IsNull(instance.TypeDefinitionId))
                description.TypeDefinition = instance.TypeDefinitionId;
        }
        return description;
    }

    // ---- read / write ----
    public virtual void Read(OperationContext context, double maxAge, IList<ReadValueId> nodesToRead, IList<DataValue> values, IList<ServiceResult> errors)
    {
        var systemContext = SystemContext.Copy(context);
        for (int i = 0; i < nodesToRead.Count; i++)
        {
            var item = nodesToRead[i];
            if (item.Processed) continue;
            if (!(GetManagerHandle(item.NodeId) is NodeHandle handle)) continue;
            item.Processed = true;
            var value = new DataValue();
            values[i] = value;
            var permission = ValidateRolePermissions(context, handle.Node,
                item.AttributeId == Attributes.Value ? PermissionType.Read
                : item.AttributeId == Attributes.RolePermissions ? PermissionType.ReadRolePermissions : PermissionType.Browse);
            if (ServiceResult.IsBad(permission)) { errors[i] = permission; value.StatusCode = permission.StatusCode; continue; }
            if (ServiceResult.IsBad(NumericRange.Validate(item.IndexRange, out var range))) { errors[i] = StatusCodes.BadIndexRangeInvalid; continue; }
            ServiceResult result;
            lock (Lock) result = handle.Node.ReadAttribute(systemContext, item.AttributeId, range, item.DataEncoding, value);
            errors[i] = result;
        }
    }

    public virtual void Write(OperationContext context, IList<WriteValue> nodesToWrite, IList<ServiceResult> errors)
    {
        var systemContext = SystemContext.Copy(context);
        var nodesToValidate = new List<NodeHandle>();
        for (int i = 0; i < nodesToWrite.Count; i++)
        {
            var item = nodesToWrite[i];
            if (item.Processed) continue;
            if (!(GetManagerHandle(item.NodeId) is NodeHandle handle)) continue;
            item.Processed = true;
            handle.Index = i;
            nodesToValidate.Add(handle);
        }
        if (nodesToValidate.Count == 0) return;
        Write(systemContext, nodesToWrite, errors, nodesToValidate, null);
    }

    protected virtual void Write(ServerSystemContext context, IList<WriteValue> nodesToWrite, IList<ServiceResult> errors, List<NodeHandle> nodesToValidate,
        IDictionary<NodeId, NodeState> cache)
    {
        foreach (var handle in nodesToValidate)
        {
            var item = nodesToWrite[handle.Index];
            var permission = ValidateRolePermissions(context.OperationContext, handle.Node,
                item.AttributeId == Attributes.Value ? PermissionType.Write : PermissionType.WriteAttribute);
            if (ServiceResult.IsBad(permission)) { errors[handle.Index] = permission; continue; }
            if (ServiceResult.IsBad(NumericRange.Validate(item.IndexRange, out var range))) { errors[handle.Index] = StatusCodes.BadIndexRangeInvalid; continue; }
            var value = item.Value == null ? null : new DataValue(item.Value) { WrappedValue = new Variant(StandardServer.FromWireValue(item.Value.Value)) };
            ServiceResult result;
            lock (Lock)
            {
                result = handle.Node.WriteAttribute(context, item.AttributeId, range, value);
                if (ServiceResult.IsGood(result) || !ServiceResult.IsBad(result)) handle.Node.ClearChangeMasks(context, false);
            }
            errors[handle.Index] = result;
        }
    }

    // ---- call ----
    public virtual void Call(OperationContext context, IList<CallMethodRequest> methodsToCall, IList<CallMethodResult> results, IList<ServiceResult> errors)
    {
        var systemContext = SystemContext.Copy(context);
        for (int i = 0; i < methodsToCall.Count; i++)
        {
            var request = methodsToCall[i];
            if (request.Processed) continue;
            var handle = GetManagerHandle(request.MethodId) as NodeHandle ?? DeclaredMethodHandle(request.ObjectId, request.MethodId);
            if (handle == null) continue;
            request.Processed = true;
            var result = new CallMethodResult();
            results[i] = result;
            if (!(handle.Node is MethodState method)) { errors[i] = StatusCodes.BadMethodInvalid; continue; }
            var objectNode = Server.NodeManager.FindNodeInAddressSpace(request.ObjectId);
            if (objectNode == null) { errors[i] = StatusCodes.BadNodeIdUnknown; continue; }
            if (!IsMethodOf(objectNode, method)) { errors[i] = StatusCodes.BadMethodInvalid; continue; }
            var permission = ValidateRolePermissions(context, method, PermissionType.Call);
            if (ServiceResult.IsBad(permission)) { errors[i] = permission; continue; }
            var argumentErrors = new List<ServiceResult>();
            var outputs = new List<Variant>();
            ServiceResult error;
            try
            {
                var inputs = (request.InputArguments ?? new VariantCollection()).Select(v => new Variant(StandardServer.FromWireValue(v.Value))).ToList();
                lock (Lock) error = method.Call(systemContext, request.ObjectId, inputs, argumentErrors, outputs);
            }
            catch (ServiceResultException e) { error = e.Result; }
            catch (Exception e) { error = new ServiceResult(e, StatusCodes.BadInternalError); }
            result.StatusCode = error?.StatusCode ?? StatusCodes.Good;
            result.InputArgumentResults = new StatusCodeCollection(argumentErrors.Select(a => a?.StatusCode ?? StatusCodes.Good));
            result.InputArgumentDiagnosticInfos = new DiagnosticInfoCollection();
            result.OutputArguments = new VariantCollection(outputs.Select(v => new Variant(StandardServer.ToWireValue(v.Value))));
            errors[i] = error;
        }
    }

    /// <summary>A call may name the method by its declaration (the method of the object's type): the object's own method of that declaration is called.</summary>
    private NodeHandle DeclaredMethodHandle(NodeId objectId, NodeId methodDeclarationId)
    {
        if (!(GetManagerHandle(objectId) is NodeHandle objectHandle) || objectHandle.Node == null) return null;
        var children = new List<BaseInstanceState>();
        objectHandle.Node.GetChildren(SystemContext, children);
        var method = children.OfType<MethodState>().FirstOrDefault(m => m.MethodDeclarationId != null && m.MethodDeclarationId == methodDeclarationId);
        return method == null ? null : new NodeHandle(method.NodeId, method);
    }

    private bool IsMethodOf(NodeState objectNode, MethodState method)
    {
        if (ReferenceEquals(method.Parent, objectNode)) return true;
        var refs = new List<IReference>();
        objectNode.GetReferences(SystemContext, refs);
        return refs.Any(r => !r.IsInverse && r.TargetId == method.NodeId && Server.TypeTree.IsTypeOf(r.ReferenceTypeId, ReferenceTypeIds.HasComponent));
    }

    // ---- monitored items ----
    public virtual void CreateMonitoredItems(OperationContext context, uint subscriptionId, double publishingInterval, TimestampsToReturn timestampsToReturn,
        IList<MonitoredItemCreateRequest> itemsToCreate, IList<ServiceResult> errors, IList<IMonitoredItem> monitoredItems, Func<uint> nextId)
    {
        var systemContext = SystemContext.Copy(context);
        for (int i = 0; i < itemsToCreate.Count; i++)
        {
            var request = itemsToCreate[i];
            var itemToMonitor = request.ItemToMonitor;
            if (request.Processed) continue;
            if (!(GetManagerHandle(itemToMonitor.NodeId) is NodeHandle handle)) continue;
            request.Processed = true;
            errors[i] = CreateMonitoredItem(systemContext, handle, subscriptionId, publishingInterval, context.DiagnosticsMask, timestampsToReturn, request,
                nextId, out var item);
            monitoredItems[i] = item;
        }
    }

    protected virtual ServiceResult CreateMonitoredItem(ServerSystemContext context, NodeHandle handle, uint subscriptionId, double publishingInterval,
        DiagnosticsMasks diagnosticsMasks, TimestampsToReturn timestampsToReturn, MonitoredItemCreateRequest request, Func<uint> nextId, out IMonitoredItem monitoredItem)
    {
        monitoredItem = null;
        var itemToMonitor = request.ItemToMonitor;
        var parameters = request.RequestedParameters ?? new MonitoringParameters();
        var node = handle.Node;
        if (!Attributes.IsValid(itemToMonitor.AttributeId)) return StatusCodes.BadAttributeIdInvalid;
        if (ServiceResult.IsBad(NumericRange.Validate(itemToMonitor.IndexRange, out _))) return StatusCodes.BadIndexRangeInvalid;
        var filter = parameters.Filter?.Body as MonitoringFilter;
        if (parameters.Filter != null && parameters.Filter.Body != null && filter == null) return StatusCodes.BadMonitoredItemFilterInvalid;
        var subscriptionManager = Server.SubscriptionManager as SubscriptionManager;

        if (itemToMonitor.AttributeId == Attributes.EventNotifier)
        {
            if (!(node is BaseObjectState obj) || (obj.EventNotifier & EventNotifiers.SubscribeToEvents) == 0) return StatusCodes.BadNotSupported;
            if (filter != null && !(filter is EventFilter)) return StatusCodes.BadFilterNotAllowed;
            if (!QualifiedName.IsNull(itemToMonitor.DataEncoding)) return StatusCodes.BadDataEncodingInvalid;
            var eventFilter = filter as EventFilter ?? new EventFilter();
            uint queueSize = parameters.QueueSize == 0 ? (subscriptionManager?.MaxEventQueueSize ?? 1000) : Math.Min(parameters.QueueSize, subscriptionManager?.MaxEventQueueSize ?? 10000);
            var eventItem = new MonitoredItem(Server, this, handle, subscriptionId, nextId(), itemToMonitor, diagnosticsMasks, timestampsToReturn,
                request.MonitoringMode, parameters.ClientHandle, eventFilter, eventFilter, null, 0, queueSize, parameters.DiscardOldest, 0);
            lock (node.EventSinks) node.EventSinks.Add(eventItem);
            m_monitoredItems[eventItem.Id] = eventItem;
            monitoredItem = eventItem;
            return ServiceResult.Good;
        }

        if (filter != null && !(filter is DataChangeFilter)) return StatusCodes.BadFilterNotAllowed;
        var dataChangeFilter = filter as DataChangeFilter;
        var variable = node as BaseVariableState;
        if (itemToMonitor.AttributeId == Attributes.Value && variable == null) return StatusCodes.BadAttributeIdInvalid;
        if (dataChangeFilter != null && dataChangeFilter.DeadbandType != (uint)DeadbandType.None)
        {
            if (itemToMonitor.AttributeId != Attributes.Value) return StatusCodes.BadFilterNotAllowed;
            if (dataChangeFilter.DeadbandType > (uint)DeadbandType.Percent) return StatusCodes.BadDeadbandFilterInvalid;
            var builtIn = TypeInfo.GetBuiltInType(variable.DataType, Server.TypeTree);
            if (!TypeInfo.IsNumericType(builtIn) && builtIn != BuiltInType.Variant && builtIn != BuiltInType.Null && builtIn != BuiltInType.Number)
                return StatusCodes.BadFilterNotAllowed;
            if (dataChangeFilter.DeadbandType == (uint)DeadbandType.Percent) return StatusCodes.BadMonitoredItemFilterUnsupported;
        }
        if (!QualifiedName.IsNull(itemToMonitor.DataEncoding) && itemToMonitor.AttributeId != Attributes.Value) return StatusCodes.BadDataEncodingInvalid;

        double samplingInterval = parameters.SamplingInterval < 0 ? publishingInterval : parameters.SamplingInterval;
        if (variable != null && itemToMonitor.AttributeId == Attributes.Value && variable.MinimumSamplingInterval > samplingInterval)
            samplingInterval = variable.MinimumSamplingInterval;
        uint dataQueueSize = parameters.QueueSize == 0 ? 1 : Math.Min(parameters.QueueSize, subscriptionManager?.MaxNotificationQueueSize ?? 100);
        var item = new MonitoredItem(Server, this, handle, subscriptionId, nextId(), itemToMonitor, diagnosticsMasks, timestampsToReturn,
            request.MonitoringMode, parameters.ClientHandle, dataChangeFilter, dataChangeFilter, null, samplingInterval, dataQueueSize, parameters.DiscardOldest, 0);
        item.Session = context.OperationContext?.Session;

        // report the initial value.
        if (request.MonitoringMode != MonitoringMode.Disabled)
        {
            var value = new DataValue();
            ServiceResult error;
            lock (Lock) error = node.ReadAttribute(context, item.AttributeId, item.IndexRange, item.DataEncoding, value);
            if (ServiceResult.IsBad(error)) value = new DataValue(error.StatusCode);
            item.QueueValue(value, error, true);
        }

        lock (Lock)
        {
            if (!m_monitoredNodes.TryGetValue(node, out var list))
            {
                list = new List<MonitoredItem>();
                m_monitoredNodes[node] = list;
                node.OnStateChanged += OnMonitoredNodeChanged;
            }
            list.Add(item);
        }
        m_monitoredItems[item.Id] = item;
        monitoredItem = item;
        OnMonitoredItemCreated(context, handle, item);
        return ServiceResult.Good;
    }

    /// <summary>A node reported changes (ClearChangeMasks): its data-change items sample it again.</summary>
    protected virtual void OnMonitoredNodeChanged(ISystemContext context, NodeState node, NodeStateChangeMasks changes)
    {
        List<MonitoredItem> items;
        lock (Lock)
        {
            if (!m_monitoredNodes.TryGetValue(node, out var list)) return;
            items = list.ToList();
        }
        foreach (var item in items)
        {
            if (item.AttributeId == Attributes.Value ? (changes & NodeStateChangeMasks.Value) == 0 : (changes & NodeStateChangeMasks.NonValue) == 0) continue;
            if (item.MonitoringMode == MonitoringMode.Disabled) continue;
            var itemContext = SystemContext.Copy(new OperationContext(item));
            var value = new DataValue();
            ServiceResult error;
            lock (Lock) error = node.ReadAttribute(itemContext, item.AttributeId, item.IndexRange, item.DataEncoding, value);
            item.QueueValue(value, error);
        }
    }

    public virtual void ModifyMonitoredItems(OperationContext context, TimestampsToReturn timestampsToReturn, IList<IMonitoredItem> monitoredItems,
        IList<MonitoredItemModifyRequest> itemsToModify, IList<ServiceResult> errors)
    {
        var systemContext = SystemContext.Copy(context);
        for (int i = 0; i < itemsToModify.Count; i++)
        {
            var request = itemsToModify[i];
            if (request.Processed || !(monitoredItems[i] is MonitoredItem item) || item.NodeManager != this) continue;
            request.Processed = true;
            var parameters = request.RequestedParameters ?? new MonitoringParameters();
            var filter = parameters.Filter?.Body as MonitoringFilter;
            if (item.IsEventItem)
            {
                if (filter != null && !(filter is EventFilter)) { errors[i] = StatusCodes.BadFilterNotAllowed; continue; }
                var eventFilter = filter as EventFilter ?? item.EventFilter;
                errors[i] = item.ModifyAttributes((DiagnosticsMasks)item.DiagnosticsMasks, timestampsToReturn, parameters.ClientHandle, eventFilter, eventFilter,
                    null, 0, parameters.QueueSize == 0 ? item.QueueSize : parameters.QueueSize, parameters.DiscardOldest);
                continue;
            }
            if (filter != null && !(filter is DataChangeFilter)) { errors[i] = StatusCodes.BadFilterNotAllowed; continue; }
            var handle = item.ManagerHandle as NodeHandle;
            double samplingInterval = parameters.SamplingInterval < 0 ? item.SamplingInterval : parameters.SamplingInterval;
            if (handle?.Node is BaseVariableState variable && item.AttributeId == Attributes.Value && variable.MinimumSamplingInterval > samplingInterval)
                samplingInterval = variable.MinimumSamplingInterval;
            errors[i] = item.ModifyAttributes((DiagnosticsMasks)item.DiagnosticsMasks, timestampsToReturn, parameters.ClientHandle, filter, filter, null,
                samplingInterval, parameters.QueueSize == 0 ? 1 : parameters.QueueSize, parameters.DiscardOldest);
            if (handle != null) OnMonitoredItemModified(systemContext, handle, item);
        }
    }

    public virtual void DeleteMonitoredItems(OperationContext context, IList<IMonitoredItem> monitoredItems, IList<bool> processedItems, IList<ServiceResult> errors)
    {
        var systemContext = SystemContext.Copy(context);
        for (int i = 0; i < monitoredItems.Count; i++)
        {
            if (processedItems[i] || !(monitoredItems[i] is MonitoredItem item) || item.NodeManager != this) continue;
            processedItems[i] = true;
            m_monitoredItems.TryRemove(item.Id, out _);
            var handle = item.ManagerHandle as NodeHandle;
            var node = handle?.Node;
            if (node != null)
            {
                if (item.IsEventItem) { lock (node.EventSinks) node.EventSinks.Remove(item); }
                else
                {
                    lock (Lock)
                    {
                        if (m_monitoredNodes.TryGetValue(node, out var list))
                        {
                            list.Remove(item);
                            if (list.Count == 0) { m_monitoredNodes.Remove(node); node.OnStateChanged -= OnMonitoredNodeChanged; }
                        }
                    }
                    OnMonitoredItemDeleted(systemContext, handle, item);
                }
            }
            errors[i] = ServiceResult.Good;
        }
    }

    public virtual void SetMonitoringMode(OperationContext context, MonitoringMode monitoringMode, IList<IMonitoredItem> monitoredItems, IList<bool> processedItems,
        IList<ServiceResult> errors)
    {
        var systemContext = SystemContext.Copy(context);
        for (int i = 0; i < monitoredItems.Count; i++)
        {
            if (processedItems[i] || !(monitoredItems[i] is MonitoredItem item) || item.NodeManager != this) continue;
            processedItems[i] = true;
            var previous = item.SetMonitoringMode(monitoringMode);
            errors[i] = ServiceResult.Good;
            if (item.IsEventItem || !(item.ManagerHandle is NodeHandle handle)) continue;
            if (previous == MonitoringMode.Disabled && monitoringMode != MonitoringMode.Disabled)
            {
                var value = new DataValue();
                ServiceResult error;
                lock (Lock) error = handle.Node.ReadAttribute(systemContext, item.AttributeId, item.IndexRange, item.DataEncoding, value);
                item.QueueValue(value, error, true);
            }
            OnMonitoringModeChanged(systemContext, handle, item, previous, monitoringMode);
        }
    }

    protected virtual void OnMonitoredItemCreated(ServerSystemContext context, NodeHandle handle, ISampledDataChangeMonitoredItem monitoredItem) { }
    protected virtual void OnMonitoredItemModified(ServerSystemContext context, NodeHandle handle, ISampledDataChangeMonitoredItem monitoredItem) { }
    protected virtual void OnMonitoredItemDeleted(ServerSystemContext context, NodeHandle handle, ISampledDataChangeMonitoredItem monitoredItem) { }
    protected virtual void OnMonitoringModeChanged(ServerSystemContext context, NodeHandle handle, ISampledDataChangeMonitoredItem monitoredItem,
        MonitoringMode previousMode, MonitoringMode monitoringMode) { }
}

/// <summary>A reference from a node of one manager to a node of another.</summary>
public class LocalReference
{
    public LocalReference(NodeId sourceId, NodeId referenceTypeId, bool isInverse, NodeId targetId)
    { SourceId = sourceId; ReferenceTypeId = referenceTypeId; IsInverse = isInverse; TargetId = targetId; }
    public NodeId SourceId { get; }
    public NodeId ReferenceTypeId { get; }
    public bool IsInverse { get; }
    public NodeId TargetId { get; }
}

/// <summary>Routes operations to the node manager owning each node.</summary>
public class MasterNodeManager : IDisposable
{
    private readonly List<INodeManager> m_nodeManagers = new List<INodeManager>();

    public MasterNodeManager(IServerInternal server, ApplicationConfiguration configuration, string dynamicNamespaceUri, params INodeManager[] additionalManagers)
    {
        Server = server;
        DiagnosticsNodeManager = new ConfigurationNodeManager(server, configuration);
        m_nodeManagers.Add(DiagnosticsNodeManager);
        if (additionalManagers != null) m_nodeManagers.AddRange(additionalManagers.Where(m => m != null));
    }

    public IServerInternal Server { get; }
    public DiagnosticsNodeManager DiagnosticsNodeManager { get; }
    public ConfigurationNodeManager ConfigurationNodeManager => DiagnosticsNodeManager as ConfigurationNodeManager;
    public IReadOnlyList<INodeManager> NodeManagers => m_nodeManagers;

    public virtual void Startup()
    {
        var externalReferences = new Dictionary<NodeId, IList<IReference>>();
        foreach (var manager in m_nodeManagers) manager.CreateAddressSpace(externalReferences);
        foreach (var manager in m_nodeManagers)
        {
            if (externalReferences.Count == 0) break;
            manager.AddReferences(externalReferences);
        }
    }

    public virtual void Shutdown()
    {
        foreach (var manager in m_nodeManagers) { try { manager.DeleteAddressSpace(); } catch { } }
    }

    public void Dispose()
    {
        foreach (var manager in m_nodeManagers.OfType<IDisposable>()) { try { manager.Dispose(); } catch { } }
    }

    public object GetManagerHandle(NodeId nodeId, out INodeManager nodeManager)
    {
        nodeManager = null;
        if (NodeId.IsNull(nodeId)) return null;
        foreach (var manager in m_nodeManagers)
        {
            var handle = manager.GetManagerHandle(nodeId);
            if (handle != null) { nodeManager = manager; return handle; }
        }
        return null;
    }

    public NodeState FindNodeInAddressSpace(NodeId nodeId)
    {
        if (NodeId.IsNull(nodeId)) return null;
        foreach (var manager in m_nodeManagers)
        {
            var node = manager.FindNode(nodeId);
            if (node != null) return node;
        }
        return null;
    }

    public void Read(OperationContext context, double maxAge, TimestampsToReturn timestampsToReturn, IList<ReadValueId> nodesToRead,
        out DataValueCollection values, out DiagnosticInfoCollection diagnosticInfos)
    {
        if (maxAge < 0) throw new ServiceResultException(StatusCodes.BadMaxAgeInvalid);
        if (timestampsToReturn < TimestampsToReturn.Source || timestampsToReturn > TimestampsToReturn.Neither)
            throw new ServiceResultException(StatusCodes.BadTimestampsToReturnInvalid);
        values = new DataValueCollection(nodesToRead.Count);
        var errors = new List<ServiceResult>(nodesToRead.Count);
        for (int i = 0; i < nodesToRead.Count; i++)
        {
            values.Add(null); errors.Add(null);
            var item = nodesToRead[i];
            item.Processed = false;
            if (NodeId.IsNull(item.NodeId)) { item.Processed = true; errors[i] = StatusCodes.BadNodeIdInvalid; }
            else if (!Attributes.IsValid(item.AttributeId)) { item.Processed = true; errors[i] = StatusCodes.BadAttributeIdInvalid; }
        }
        foreach (var manager in m_nodeManagers) manager.Read(context, maxAge, nodesToRead, values, errors);
        var now = DateTime.UtcNow;
        for (int i = 0; i < nodesToRead.Count; i++)
        {
            var value = values[i] ?? new DataValue();
            if (!nodesToRead[i].Processed) errors[i] = StatusCodes.BadNodeIdUnknown;
            if (ServiceResult.IsBad(errors[i])) value = new DataValue(errors[i].StatusCode);
            else value.WrappedValue = new Variant(StandardServer.ToWireValue(value.Value));
            if (nodesToRead[i].AttributeId == Attributes.Value && (timestampsToReturn == TimestampsToReturn.Server || timestampsToReturn == TimestampsToReturn.Both))
                value.ServerTimestamp = now;
            else value.ServerTimestamp = DateTime.MinValue;
            if (nodesToRead[i].AttributeId != Attributes.Value || timestampsToReturn == TimestampsToReturn.Server || timestampsToReturn == TimestampsToReturn.Neither)
            { value.SourceTimestamp = DateTime.MinValue; value.SourcePicoseconds = 0; }
            values[i] = value;
        }
        diagnosticInfos = new DiagnosticInfoCollection();
    }

    public void Write(OperationContext context, IList<WriteValue> nodesToWrite, out StatusCodeCollection results, out DiagnosticInfoCollection diagnosticInfos)
    {
        var errors = new List<ServiceResult>(nodesToWrite.Count);
        for (int i = 0; i < nodesToWrite.Count; i++)
        {
            errors.Add(null);
            var item = nodesToWrite[i];
            item.Processed = false;
            if (NodeId.IsNull(item.NodeId)) { item.Processed = true; errors[i] = StatusCodes.BadNodeIdInvalid; }
            else if (!Attributes.IsValid(item.AttributeId)) { item.Processed = true; errors[i] = StatusCodes.BadAttributeIdInvalid; }
            else if (item.Value == null) { item.Processed = true; errors[i] = StatusCodes.BadTypeMismatch; }
        }
        foreach (var manager in m_nodeManagers) manager.Write(context, nodesToWrite, errors);
        results = new StatusCodeCollection();
        for (int i = 0; i < nodesToWrite.Count; i++)
            results.Add(!nodesToWrite[i].Processed ? StatusCodes.BadNodeIdUnknown : errors[i]?.StatusCode ?? StatusCodes.Good);
        diagnosticInfos = new DiagnosticInfoCollection();
    }

    public void Call(OperationContext context, IList<CallMethodRequest> methodsToCall, out CallMethodResultCollection results, out DiagnosticInfoCollection diagnosticInfos)
    {
        var list = new List<CallMethodResult>(methodsToCall.Count);
        var errors = new List<ServiceResult>(methodsToCall.Count);
        for (int i = 0; i < methodsToCall.Count; i++) { list.Add(null); errors.Add(null); methodsToCall[i].Processed = false; }
        foreach (var manager in m_nodeManagers) manager.Call(context, methodsToCall, list, errors);
        results = new CallMethodResultCollection();
        for (int i = 0; i < methodsToCall.Count; i++)
        {
            var r = list[i] ?? new CallMethodResult();
            if (!methodsToCall[i].Processed) r.StatusCode = StatusCodes.BadMethodInvalid;
            else if (errors[i] != null) r.StatusCode = errors[i].StatusCode;
            results.Add(r);
        }
        diagnosticInfos = new DiagnosticInfoCollection();
    }

    public void Browse(OperationContext context, ViewDescription view, uint maxReferencesPerNode, IList<BrowseDescription> nodesToBrowse,
        out BrowseResultCollection results, out DiagnosticInfoCollection diagnosticInfos)
    {
        results = new BrowseResultCollection();
        foreach (var description in nodesToBrowse)
        {
            var result = new BrowseResult();
            results.Add(result);
            try
            {
                if (view != null && !NodeId.IsNull(view.ViewId)) { result.StatusCode = StatusCodes.BadViewIdUnknown; continue; }
                if (description.BrowseDirection < BrowseDirection.Forward || description.BrowseDirection > BrowseDirection.Both)
                { result.StatusCode = StatusCodes.BadBrowseDirectionInvalid; continue; }
                if (!NodeId.IsNull(description.ReferenceTypeId) && !Server.TypeTree.IsKnown(description.ReferenceTypeId))
                { result.StatusCode = StatusCodes.BadReferenceTypeIdInvalid; continue; }
                var handle = GetManagerHandle(description.NodeId, out var manager);
                if (handle == null) { result.StatusCode = NodeId.IsNull(description.NodeId) ? StatusCodes.BadNodeIdInvalid : StatusCodes.BadNodeIdUnknown; continue; }
                var node = (handle as NodeHandle)?.Node;
                var permission = CustomNodeManager2.ValidateRolePermissions(context, node, PermissionType.Browse);
                if (ServiceResult.IsBad(permission)) { result.StatusCode = StatusCodes.BadUserAccessDenied; continue; }
                var cp = new ContinuationPoint
                {
                    Manager = manager, View = view, NodeToBrowse = handle, MaxResultsToReturn = maxReferencesPerNode,
                    BrowseDirection = description.BrowseDirection, ReferenceTypeId = description.ReferenceTypeId, IncludeSubtypes = description.IncludeSubtypes,
                    NodeClassMask = description.NodeClassMask, ResultMask = (BrowseResultMask)description.ResultMask, Index = 0
                };
                result.StatusCode = FetchReferences(context, cp, result);
            }
            catch (ServiceResultException e) { result.StatusCode = e.StatusCode; }
        }
        diagnosticInfos = new DiagnosticInfoCollection();
    }

    private StatusCode FetchReferences(OperationContext context, ContinuationPoint cp, BrowseResult result)
    {
        var references = new List<ReferenceDescription>();
        var manager = cp.Manager;
        manager.Browse(context, ref cp, references);
        result.References = new ReferenceDescriptionCollection(references);
        if (cp != null)
        {
            if (context.Session is Session session)
            {
                try { session.SaveContinuationPoint(cp); }
                catch (ServiceResultException e) { result.ContinuationPoint = null; return e.StatusCode; }
                result.ContinuationPoint = cp.Id.ToByteArray();
            }
        }
        return StatusCodes.Good;
    }

    public void BrowseNext(OperationContext context, bool releaseContinuationPoints, IList<byte[]> continuationPoints,
        out BrowseResultCollection results, out DiagnosticInfoCollection diagnosticInfos)
    {
        results = new BrowseResultCollection();
        var session = context.Session as Session;
        foreach (var bytes in continuationPoints)
        {
            var result = new BrowseResult();
            results.Add(result);
            var cp = session?.RestoreContinuationPoint(bytes);
            if (cp == null) { result.StatusCode = StatusCodes.BadContinuationPointInvalid; continue; }
            if (releaseContinuationPoints) { result.StatusCode = StatusCodes.Good; continue; }
            try { result.StatusCode = FetchReferences(context, cp, result); }
            catch (ServiceResultException e) { result.StatusCode = e.StatusCode; }
        }
        diagnosticInfos = new DiagnosticInfoCollection();
    }

    public void TranslateBrowsePathsToNodeIds(OperationContext context, IList<BrowsePath> browsePaths, out BrowsePathResultCollection results,
        out DiagnosticInfoCollection diagnosticInfos)
    {
        results = new BrowsePathResultCollection();
        foreach (var path in browsePaths)
        {
            var result = new BrowsePathResult();
            results.Add(result);
            var elements = path.RelativePath?.Elements ?? new RelativePathElementCollection();
            if (elements.Count == 0) { result.StatusCode = StatusCodes.BadNothingToDo; continue; }
            var start = FindNodeInAddressSpace(path.StartingNode);
            if (start == null) { result.StatusCode = NodeId.IsNull(path.StartingNode) ? StatusCodes.BadNodeIdInvalid : StatusCodes.BadNodeIdUnknown; continue; }
            var current = new List<NodeState> { start };
            bool invalid = false;
            for (int e = 0; e < elements.Count && current.Count > 0; e++)
            {
                var element = elements[e];
                if (QualifiedName.IsNull(element.TargetName) && e < elements.Count - 1) { invalid = true; break; }
                var next = new List<NodeState>();
                foreach (var node in current)
                {
                    var refs = new List<IReference>();
                    var owner = GetManagerHandle(node.NodeId, out var manager);
                    lock ((manager as CustomNodeManager2)?.Lock ?? new object()) node.GetReferences(Server.DefaultSystemContext, refs);
                    foreach (var r in refs)
                    {
                        if (r.IsInverse != element.IsInverse) continue;
                        if (!NodeId.IsNull(element.ReferenceTypeId) && r.ReferenceTypeId != element.ReferenceTypeId
                            && !(element.IncludeSubtypes && Server.TypeTree.IsTypeOf(r.ReferenceTypeId, element.ReferenceTypeId))) continue;
                        var target = (r as NodeStateReference)?.Target ?? FindNodeInAddressSpace(ExpandedNodeId.ToNodeId(r.TargetId, Server.NamespaceUris));
                        if (target == null) continue;
                        if (!QualifiedName.IsNull(element.TargetName) && target.BrowseName != element.TargetName) continue;
                        if (!next.Contains(target)) next.Add(target);
                    }
                }
                current = next;
            }
            if (invalid) { result.StatusCode = StatusCodes.BadBrowseNameInvalid; continue; }
            if (current.Count == 0) { result.StatusCode = StatusCodes.BadNoMatch; continue; }
            foreach (var target in current) result.Targets.Add(new BrowsePathTarget { TargetId = target.NodeId, RemainingPathIndex = uint.MaxValue });
            result.StatusCode = StatusCodes.Good;
        }
        diagnosticInfos = new DiagnosticInfoCollection();
    }

    public void CreateMonitoredItems(OperationContext context, uint subscriptionId, double publishingInterval, TimestampsToReturn timestampsToReturn,
        IList<MonitoredItemCreateRequest> itemsToCreate, IList<ServiceResult> errors, IList<IMonitoredItem> monitoredItems, Func<uint> nextId)
    {
        foreach (var item in itemsToCreate) item.Processed = false;
        for (int i = 0; i < itemsToCreate.Count; i++)
        {
            var request = itemsToCreate[i];
            if (request.ItemToMonitor == null || NodeId.IsNull(request.ItemToMonitor.NodeId)) { request.Processed = true; errors[i] = StatusCodes.BadNodeIdInvalid; }
            else if (!Attributes.IsValid(request.ItemToMonitor.AttributeId)) { request.Processed = true; errors[i] = StatusCodes.BadAttributeIdInvalid; }
            else if (request.MonitoringMode < MonitoringMode.Disabled || request.MonitoringMode > MonitoringMode.Reporting) { request.Processed = true; errors[i] = StatusCodes.BadMonitoringModeInvalid; }
        }
        foreach (var manager in m_nodeManagers)
            manager.CreateMonitoredItems(context, subscriptionId, publishingInterval, timestampsToReturn, itemsToCreate, errors, monitoredItems, nextId);
        for (int i = 0; i < itemsToCreate.Count; i++)
            if (!itemsToCreate[i].Processed) errors[i] = StatusCodes.BadNodeIdUnknown;
    }

    public void ModifyMonitoredItems(OperationContext context, TimestampsToReturn timestampsToReturn, IList<IMonitoredItem> monitoredItems,
        IList<MonitoredItemModifyRequest> itemsToModify, IList<ServiceResult> errors)
    {
        foreach (var manager in m_nodeManagers) manager.ModifyMonitoredItems(context, timestampsToReturn, monitoredItems, itemsToModify, errors);
    }

    public void DeleteMonitoredItems(OperationContext context, uint subscriptionId, IList<IMonitoredItem> itemsToDelete, IList<ServiceResult> errors)
    {
        var processed = itemsToDelete.Select(i => i == null).ToList();
        foreach (var manager in m_nodeManagers) manager.DeleteMonitoredItems(context, itemsToDelete, processed, errors);
    }

    public void SetMonitoringMode(OperationContext context, MonitoringMode monitoringMode, IList<IMonitoredItem> itemsToModify, IList<ServiceResult> errors)
    {
        var processed = itemsToModify.Select(i => i == null).ToList();
        foreach (var manager in m_nodeManagers) manager.SetMonitoringMode(context, monitoringMode, itemsToModify, processed, errors);
    }
}

}

namespace Opc.Ua
{
public partial class ReadValueId { public bool Processed { get; set; } public object Handle { get; set; } }
public partial class WriteValue { public bool Processed { get; set; } public object Handle { get; set; } }
public partial class CallMethodRequest { public bool Processed { get; set; } public object Handle { get; set; } }
public partial class MonitoredItemCreateRequest { public bool Processed { get; set; } }
public partial class MonitoredItemModifyRequest { public bool Processed { get; set; } }
public partial class BrowseDescription { public bool Processed { get; set; } public object Handle { get; set; } }
}
