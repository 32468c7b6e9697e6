using Opc.Ua;
using BriviNex.BaseLib.NodeSpace;
using BriviNex.BaseLib.NodeSpace.Internal;
using BriviNex.EasyOpc.UA.NodeSpace.Implementation;
using BriviNex.EasyOpc.UA.OperationModel;
using BriviNex.EasyOpc.UA.Security.Subject;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Linq;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Graphs;
using BriviNex.BaseLib.Graphs.Internal;
using BriviNex.BaseLib.Testing;
using JetBrains.Annotations;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.Collections.Generic.Internal;
using BriviNex.BaseLib.Collections.ObjectModel;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.Implementation;
using Lib = BriviNex.BaseLib;

namespace BriviNex.EasyOpc.UA.NodeSpace
{

////////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>   An OPC-UA server node class (abstract; not to be instantiated). </summary>
////////////////////////////////////////////////////////////////////////////////////////////////////

[Serializable]
[ComVisible(false)]
[DefaultEvent("Read")]
[ToolboxItem(false)]
[DisplayName("OPC-UA Server Node")]
[Designable(true)]
[ExceptionContractAnnotation(true)]
public abstract class UAServerNode: NodeFrontEnd, ITreeTraversable<UAServerNode>, ITreeTraversable, IUAGenericServerEvents,
    IReadOnlyStartable, IUAGenericServerModel
{
    protected override IReadOnlyList<Type> ValidBranchTypeList { get; } = Array.Empty<Type>();

    protected override IReadOnlyList<Type> ValidLeafTypeList { get; } = Array.Empty<Type>();

////////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>   Default value for the <see cref="PermissionsInheritanceType"/> property. </summary>
////////////////////////////////////////////////////////////////////////////////////////////////////

public const UAPermissionsInheritanceType DefaultPermissionsInheritanceType =
    UAPermissionsInheritanceType.ParentNode;

////////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>   Default constructor. </summary>
////////////////////////////////////////////////////////////////////////////////////////////////////

[ThrowsNothing]
protected UAServerNode()
    : this("")
{
}

////////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>   Copy constructor. </summary>
/// <param name="serverNode">   The server node to copy. </param>
////////////////////////////////////////////////////////////////////////////////////////////////////

[Throws(typeof(ArgumentNullException))]
protected UAServerNode([NotNull] UAServerNode serverNode)
     : base(Lib.Diagnostics.Always.PassThroughNonNull(serverNode, nameof(serverNode)))
{
    // The field starts as the Empty instance, so the handler is attached to it first. The setter
    // at the next assignment then detaches it and attaches to the clone.
    PermissionAssignment.CollectionChanged += PermissionAssignmentOnCollectionChanged;

    HandleChildNodes = serverNode.HandleChildNodes;
    // A clone is assigned so the copy owns its own collection. Later edits on either node do not
    // affect the other.
    PermissionAssignment = serverNode.PermissionAssignment.TypedClone();
    PermissionsInheritanceType = serverNode.PermissionsInheritanceType;
    PropagateConversionError = serverNode.PropagateConversionError;
    PropagateDataSubscriptionChanged = serverNode.PropagateDataSubscriptionChanged;
    PropagateRead = serverNode.PropagateRead;
    PropagateSamplingIntervalChanged = serverNode.PropagateSamplingIntervalChanged;
    PropagateWrite = serverNode.PropagateWrite;
}

////////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>   Specific constructor. </summary>
/// <param name="name"> The name, to be assigned to the 'Name' property. </param>
////////////////////////////////////////////////////////////////////////////////////////////////////

[Throws(typeof(ArgumentNullException))]
protected UAServerNode([NotNull] string name)
    : base(Lib.Diagnostics.Always.PassThroughNonNull(name, nameof(name)))
{
    // The handler is attached to the initial Empty instance so that the first assignment through
    // the setter has a subscription to remove.
    PermissionAssignment.CollectionChanged += PermissionAssignmentOnCollectionChanged;
}

////////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>   Gets the kind (type) of this node. </summary>
/// <value> The kind (type) of this node. </value>
////////////////////////////////////////////////////////////////////////////////////////////////////

[Category("\tGeneral")]
[DefaultValue(UAServerNodeKind.None)]
[Description("Determines whether the node is a data variable, folder, or a root.")]
[Display(AutoGenerateField = true, ShortName = "Node\nKind")]
[DisplayName("Node Kind")]
[ThrowsNothing]
public abstract UAServerNodeKind NodeKind
{
    get;
}

////////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>   Equality operator. </summary>
/// <param name="left">     The left. </param>
/// <param name="right">    The right. </param>
/// <returns>   The result of the operation. </returns>
////////////////////////////////////////////////////////////////////////////////////////////////////

[ThrowsNothing]
public static bool operator ==([CanBeNull] UAServerNode left, [CanBeNull] UAServerNode right)
{
    // ReSharper disable once ArrangeStaticMemberQualifier
    return Equals(left, right);
}

////////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>   Inequality operator. </summary>
/// <param name="left">     The left. </param>
/// <param name="right">    The right. </param>
/// <returns>   The result of the operation. </returns>
////////////////////////////////////////////////////////////////////////////////////////////////////

[ThrowsNothing]
public static bool operator !=([CanBeNull] UAServerNode left, [CanBeNull] UAServerNode right)
{
    // ReSharper disable once ArrangeStaticMemberQualifier
    return !Equals(left, right);
}

////////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>   Implicit cast that converts the given <see cref="UAServerNode"/> to an <see cref="UANodeDescriptor"/>. </summary>
/// <param name="serverNode">   The node. </param>
/// <returns>
/// The equivalent OPC-UA server node descriptor to which this instance refers in the OPC-UA server.
/// </returns>
////////////////////////////////////////////////////////////////////////////////////////////////////

[ThrowsNothing]
[NotNull]
public static implicit operator UANodeDescriptor([NotNull] UAServerNode serverNode)
{
    // A null node throws ArgumentNullException here instead of yielding a descriptor.
    return Lib.Diagnostics.Always.PassThroughNonNull(serverNode, nameof(serverNode)).EffectiveNodeDescriptor;
}

////////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>   Gets the effective node descriptor by which this UA node is addressable in the server. </summary>
/// <value> The effective node descriptor by which this UA node is addressable in the server. </value>
////////////////////////////////////////////////////////////////////////////////////////////////////

[Category("General")]
[Description("The effective node descriptor by which this node is addressable in the OPC UA server.")]
[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
[DisplayName("Effective Node Descriptor")]
[NotNull]
[ThrowsNothing]
public UANodeDescriptor EffectiveNodeDescriptor
{
    get
    {
        // The lock keeps the back end from being swapped during descriptor creation.
        lock (_serialize)
        {
            // A node that is not attached to a back end reports the Null descriptor, and it is
            // then not serialized.
            return NodeBackEnd == null ? UANodeDescriptor.Null : NodeBackEnd.MakeNodeDescriptor();
        }
    }
}

[Browsable(false)]
[Category("Access Control")]
[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
[DisplayName("Effective Permission Assignment")]
[ElementsNotNull]
[NotNull]
public UAPermissionAssignment EffectivePermissionAssignment
{
    [ThrowsNothing]
    get
    {
        return _effectivePermissionAssignment;
    }

    [ThrowsNothing]
    private set
    {
        UAPermissionAssignment oldValue = _effectivePermissionAssignment;
        _effectivePermissionAssignment = value;
        // The change handler runs only when the newly calculated assignment differs by the !=
        // operator. This keeps an unchanged recalculation from cascading through the subtree.
        if (_effectivePermissionAssignment != oldValue)
            OnEffectivePermissionAssignmentChanged(oldValue);
    }
}

////////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>   Raised when the effective permission assignment of this node has changed. </summary>
////////////////////////////////////////////////////////////////////////////////////////////////////

[Description("Raised when the effective permission assignment of this node has changed.")]
[DisplayName("Effective Permission Assignment Changed")]
[field: NonSerialized]
public event EventHandler EffectivePermissionAssignmentChanged;

////////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>   Gets or setss the value indicating whether the events from child nodes are handled on this node as well. </summary>
/// <value> The value indicating whether the events from child nodes are handled on this node as well. </value>
////////////////////////////////////////////////////////////////////////////////////////////////////

[Category("Behavior")]
[DefaultValue(true)]
[Description("Determines whether the events from child nodes will be handled on this node as well (defaults to True).")]
[Display(AutoGenerateField = true, ShortName = "Handle\nChild\nNodes")]
[DisplayName("Handle Child Nodes")]
[PropertyBehavior(true)]
[ThrowsNothing]
public virtual bool HandleChildNodes { get; set; } = true;

[Browsable(false)]
[DisplayName("Is Branch")]
public override bool IsBranch => true;

[Browsable(false)]
[DisplayName("Is Leaf")]
public override bool IsLeaf => false;

[Browsable(false)]
[CanBeNull]
[DebuggerBrowsable(DebuggerBrowsableState.Never)]
[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
[Display(AutoGenerateField = false)]
[DisplayName("Parent Node")]
[IgnoreDataMember]
[ThrowsNothing]
public UAServerNode ParentNode
{
    get
    {
        // The cast assumes every parent of a server node is itself a server node. Any other parent
        // type throws InvalidCastException.
        return (UAServerNode) base.ParentNode;
    }
}

[Category("Access Control")]
[Description("Gets or sets the permission assignment for this node, which defines what permissions are assigned to specific roles.")]
[Display(AutoGenerateField = true, ShortName = "Permission\nAssignment")]
[DisplayName("Permission Assignment")]
[ElementsNotNull]
[InvalidValue(null, typeof(ArgumentNullException))]
[NotNull]
[PropertyBehavior(true)]
public UAPermissionAssignment PermissionAssignment
{
    [ThrowsNothing]
    get
    {
        return _permissionAssignment;
    }

    [Throws(typeof(ArgumentNullException))]
    set
    {
        Lib.Diagnostics.Always.RequiresAllNotNull(value, nameof(value));
        UAPermissionAssignment oldValue = _permissionAssignment;
        _permissionAssignment = value;
        // Only reference identity counts. Assigning the same instance again neither moves the
        // change subscription nor recalculates.
        if (!ReferenceEquals(value, oldValue))
            OnPermissionAssignmentChanged(oldValue);
    }
}

////////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>   Gets or sets how permissions are inherited for this OPC-UA server node. </summary>
/// <value> The permissions inheritance type. </value>
////////////////////////////////////////////////////////////////////////////////////////////////////

[Category("Access Control")]
[DefaultValue(UAPermissionsInheritanceType.ParentNode)]
[Description("Gets or sets how permissions are inherited for this node.")]
[Display(AutoGenerateField = true, ShortName = "Permissions\nInheritance\nType")]
[DisplayName("Permissions Inheritance Type")]
[PropertyBehavior(true)]
public UAPermissionsInheritanceType PermissionsInheritanceType
{
    [ThrowsNothing]
    get
    {
        return _permissionsInheritanceType;
    }
    [ThrowsNothing]
    set
    {
        _permissionsInheritanceType = value;
        UpdateEffectivePermissionAssignment();
    }
}

[Category("Behavior")]
[DefaultValue(true)]
[Description("Determines whether ConversionError events propagate to the parent node (defaults to True).")]
[Display(AutoGenerateField = true, ShortName = "Propagate\nConversion\nError")]
[DisplayName("Propagate Conversion Error")]
[PropertyBehavior(true)]
[ThrowsNothing]
public bool PropagateConversionError { get; set; } = true;

[Category("Behavior")]
[DefaultValue(true)]
[Description("Determines whether DataSubscriptionChanged events propagate to the parent node (defaults to True).")]
[Display(AutoGenerateField = true, ShortName = "Propagate\nData\nSubscription\nChanged")]
[DisplayName("Propagate Data Subscription Changed")]
[PropertyBehavior(true)]
[ThrowsNothing]
public bool PropagateDataSubscriptionChanged { get; set; } = true;

[Category("Behavior")]
[DefaultValue(true)]
[Description("Determines whether Read events propagate to the parent node (defaults to True).")]
[Display(AutoGenerateField = true, ShortName = "Propagate\nRead")]
[DisplayName("Propagate Read")]
[PropertyBehavior(true)]
[ThrowsNothing]
public bool PropagateRead { get; set; } = true;

[Category("Behavior")]
[DefaultValue(true)]
[Description("Determines whether SamplingIntervalChanged events propagate to the parent node (defaults to True).")]
[Display(AutoGenerateField = true, ShortName = "Propagate\nSampling\nInterval\nChanged")]
[DisplayName("Propagate Sampling Interval Changed")]
[PropertyBehavior(true)]
[ThrowsNothing]
public bool PropagateSamplingIntervalChanged { get; set; } = true;

[Category("Behavior")]
[DefaultValue(true)]
[Description("Determines whether Write events propagate to the parent node (defaults to True).")]
[Display(AutoGenerateField = true, ShortName = "Propagate\nWrite")]
[DisplayName("Propagate Write")]
[PropertyBehavior(true)]
[ThrowsNothing]
public bool PropagateWrite { get; set; } = true;

////////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>   Raised when data cannot be converted from Read, for Write, or in IUADataSubscription.OnNext. </summary>
////////////////////////////////////////////////////////////////////////////////////////////////////

[Category("Management")]
[Description("Raised when data cannot be converted from Read, for Write, or in IUADataSubscription.OnNext.")]
[DisplayName("Conversion Error")]
[field: NonSerialized]
public event UADataVariableConversionErrorEventHandler ConversionError;

////////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>   Raised when data subscription has been added, removed, or modified. </summary>
////////////////////////////////////////////////////////////////////////////////////////////////////

[Category("Management")]
[Description("Raised when data subscription has been added, removed, or modified.")]
[DisplayName("Data Subscription Changed")]
[field: NonSerialized]
public event UADataSubscriptionChangedEventHandler DataSubscriptionChanged;

////////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>   Indicates whether the given <see cref="object"/> value equals this node. </summary>
/// <param name="obj">  The object. </param>
/// <returns>   true if the object is considered as equivalent. </returns>
////////////////////////////////////////////////////////////////////////////////////////////////////

public override bool Equals(object obj)
{
    if (obj is null) return false;
    if (ReferenceEquals(this, obj)) return true;
    // Types must match exactly, so a subclass instance never equals a base instance even with
    // identical settings.
    if (obj.GetType() != GetType()) return false;
    return Equals((UAServerNode) obj);
}

////////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>   Serves as a hash function for this node. </summary>
/// <returns>   A hash code for the current node. </returns>
////////////////////////////////////////////////////////////////////////////////////////////////////

public override int GetHashCode()
{
    // The hash uses a subset of the fields compared in Equals. Equal nodes therefore still hash
    // equally.
    return HashCode.Combine(base.GetHashCode(), HandleChildNodes, PropagateConversionError, PropagateDataSubscriptionChanged,
        PropagateRead, PropagateSamplingIntervalChanged, PropagateWrite);
}

////////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>   Indicates the name, as if it is automatically generated. </summary>
/// <param name="nodeType"> Type of the node. </param>
/// <returns>   The generated name. </returns>
////////////////////////////////////////////////////////////////////////////////////////////////////

public override string GetNewNodeNameBase(Type nodeType)
{
    Lib.Diagnostics.Always.RequiresNotNull(nodeType, nameof(nodeType));

    // Data variables are tested first, so a type matching both checks gets the "DataVariable" base
    // name.
    if (typeof(UADataVariable).IsAssignableFrom(nodeType))
        return "DataVariable";
    if (typeof(UAFolder).IsAssignableFrom(nodeType))
        return "ParentNode";
    return base.GetNewNodeNameBase(nodeType);
}

////////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>   Gets a tree traverser for this node. </summary>
/// <returns>   The tree traverser. </returns>
////////////////////////////////////////////////////////////////////////////////////////////////////

[ThrowsNothing]
ITreeTraverser ITreeTraversable.GetTreeTraverser()
{
    return GetTreeTraverser();
}

////////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>   Gets a tree traverser for this node and its sub-nodes. </summary>
/// <returns>   The tree traverser. </returns>
////////////////////////////////////////////////////////////////////////////////////////////////////

[ThrowsNothing]
public ITreeTraverser<UAServerNode> GetTreeTraverser()
{
    // The traverser is built lazily. Child traversers are created from Nodes only when the
    // enumerator is walked, so they reflect the tree at that time.
    return new FunctionDefinedTreeTraverser<UAServerNode>(() =>
        (this, Nodes.Select(node => ((ITreeTraversable<UAServerNode>) node).GetTreeTraverser()).GetEnumerator()));
}

////////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>   Raised when the component is starting. </summary>
////////////////////////////////////////////////////////////////////////////////////////////////////

[Category("State")]
[Description("Raised when the component is starting.")]
[DisplayName("Starting")]
[field: NonSerialized]
public event EventHandler Starting;

////////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>   Raised when the component has stopped. </summary>
////////////////////////////////////////////////////////////////////////////////////////////////////

[Category("State")]
[Description("Raised when the component has stopped.")]
[DisplayName("Stopped")]
[field: NonSerialized]
public event EventHandler Stopped;

////////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>   Raised when the sampling interval of a data variable has changed. </summary>
////////////////////////////////////////////////////////////////////////////////////////////////////

[Category("Management")]
[Description("Raised when the sampling interval of a data variable has changed.")]
[DisplayName("Sampling Interval Changed")]
[field: NonSerialized]
public event UADataVariableProcessedEventHandler SamplingIntervalChanged;

[Browsable(false)]
[DefaultValue(false)]
[ThrowsNothing]
public bool IsStarted { get; private set; }

////////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>   Raised to supply the OPC UA write data. </summary>
////////////////////////////////////////////////////////////////////////////////////////////////////

[Category("Runtime")]
[Description("Raised to supply the OPC UA write data.")]
[DisplayName("Write")]
[field: NonSerialized]
public event UADataVariableWriteEventHandler Write;

////////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>   Raised to obtain the data for OPC UA read. </summary>
////////////////////////////////////////////////////////////////////////////////////////////////////

[Category("Runtime")]
[Description("Raised to obtain the data for OPC UA read.")]
[DisplayName("Read")]
[field: NonSerialized]
public event UADataVariableReadEventHandler Read;

////////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>   Raises the Conversion Error event. </summary>
/// <param name="e">    An <see cref="UADataVariableConversionErrorEventArgs"/> instance containing the event data. </param>
////////////////////////////////////////////////////////////////////////////////////////////////////

[Throws(typeof(ArgumentException))]
[Throws(typeof(ArgumentNullException))]
protected virtual void OnConversionError([NotNull] UADataVariableConversionErrorEventArgs e)
{
    Lib.Diagnostics.Always.RequiresNotNull(e, nameof(e));

    // With HandleChildNodes off, only events about this node itself reach local handlers. The
    // Raise method still forwards an unhandled event to the parent.
    if (!HandleChildNodes && !ReferenceEquals(e.DataVariable, this))
        return;

    UADataVariableConversionErrorEventHandler handler = ConversionError;
    // Each handler is invoked through the back end's component callback. With no back end or no
    // callback, the null-conditional chain skips the handler entirely.
    handler?.InvokeUntilHandled(e, (@delegate => NodeBackEnd?.ComponentCallback?.CallbackAction("ConversionError",
        () => ((UADataVariableConversionErrorEventHandler) @delegate)(this, e))));
}

////////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>   Raises the DataSubscription Changed event. </summary>
/// <param name="e">    The event data. </param>
////////////////////////////////////////////////////////////////////////////////////////////////////

[Throws(typeof(ArgumentException))]
[Throws(typeof(ArgumentNullException))]
protected virtual void OnDataSubscriptionChanged([NotNull] UADataSubscriptionChangedEventArgs e)
{
    Lib.Diagnostics.Always.RequiresNotNull(e, nameof(e));

    // Subscription changes are accepted only for readable variables. A non-readable one fails here
    // before any handler runs.
    Lib.Diagnostics.Always.Requires(e.DataVariable.IsReadable, $"{nameof(e.DataVariable)}.{nameof(e.DataVariable.IsReadable)}",
        "The OPC UA server data variable must be readable.");

    if (!HandleChildNodes && !ReferenceEquals(e.DataVariable, this))
        return;

    UADataSubscriptionChangedEventHandler handler = DataSubscriptionChanged;
    handler?.InvokeUntilHandled(e, delegate(Delegate @delegate)
    {
        NodeBackEnd?.ComponentCallback?.CallbackAction("DataSubscriptionChanged",
            () => ((UADataSubscriptionChangedEventHandler) @delegate)(this, e));
    });
}

////////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>   Raises the Read event. </summary>
/// <param name="e">    The event data. </param>
////////////////////////////////////////////////////////////////////////////////////////////////////

[Throws(typeof(ArgumentException))]
[Throws(typeof(ArgumentNullException))]
protected virtual void OnRead([NotNull] UADataVariableReadEventArgs e)
{
    Lib.Diagnostics.Always.RequiresNotNull(e, nameof(e));

    Lib.Diagnostics.Always.Requires(e.DataVariable.IsReadable, $"{nameof(e.DataVariable)}.{nameof(e.DataVariable.IsReadable)}",
        "The OPC UA server data variable must be readable.");

    if (!HandleChildNodes && !ReferenceEquals(e.DataVariable, this))
        return;

    UADataVariableReadEventHandler handler = Read;
    handler?.InvokeUntilHandled(e, (@delegate => NodeBackEnd?.ComponentCallback?.CallbackAction("Read",
        () => ((UADataVariableReadEventHandler) @delegate)(this, e))));
}

////////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>   Raises the Sampling Interval Changed event. </summary>
/// <param name="e">    An <see cref="UADataVariableProcessedEventArgs"/> instance containing the event data. </param>
////////////////////////////////////////////////////////////////////////////////////////////////////

[Throws(typeof(ArgumentException))]
[Throws(typeof(ArgumentNullException))]
protected virtual void OnSamplingIntervalChanged([NotNull] UADataVariableProcessedEventArgs e)
{
    Lib.Diagnostics.Always.RequiresNotNull(e, nameof(e));

    // Sampling interval changes also require a readable variable.
    Lib.Diagnostics.Always.Requires(e.DataVariable.IsReadable, $"{nameof(e.DataVariable)}.{nameof(e.DataVariable.IsReadable)}",
        "The OPC UA server data variable must be readable.");

    if (!HandleChildNodes && !ReferenceEquals(e.DataVariable, this))
        return;

    UADataVariableProcessedEventHandler handler = SamplingIntervalChanged;
    handler?.InvokeUntilHandled(e, (@delegate => NodeBackEnd?.ComponentCallback?.CallbackAction("SamplingIntervalChanged", 
        () => ((UADataVariableProcessedEventHandler) @delegate)(this, e))));
}

////////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>   Raises the Starting event. </summary>
/// <param name="e">    Event information. </param>
////////////////////////////////////////////////////////////////////////////////////////////////////

[Throws(typeof(ArgumentNullException))]
protected virtual void OnStarting([NotNull] EventArgs e)
{
    Lib.Diagnostics.Always.RequiresNotNull(e, nameof(e));

    EventHandler handler = Starting;
    // Starting uses InvokeAll rather than InvokeUntilHandled, because EventArgs carries no Handled
    // flag.
    handler?.InvokeAll(@delegate =>
        NodeBackEnd?.ComponentCallback?.CallbackAction("Starting", () => ((EventHandler) @delegate)(this, e)));
}

////////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>   Raises the Stopped event. </summary>
/// <param name="e">    Event information. </param>
////////////////////////////////////////////////////////////////////////////////////////////////////

[Throws(typeof(ArgumentNullException))]
protected virtual void OnStopped([NotNull] EventArgs e)
{
    Lib.Diagnostics.Always.RequiresNotNull(e, nameof(e));

    EventHandler handler = Stopped;
    handler?.InvokeAll(@delegate =>
        NodeBackEnd?.ComponentCallback?.CallbackAction("Stopped", () => ((EventHandler) @delegate)(this, e)));
}

////////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>   Raises the Write event. </summary>
/// <param name="e">    A <see cref="UADataVariableWriteEventArgs"/> instance containing the event data. </param>
////////////////////////////////////////////////////////////////////////////////////////////////////

[Throws(typeof(ArgumentException))]
[Throws(typeof(ArgumentNullException))]
protected virtual void OnWrite([NotNull] UADataVariableWriteEventArgs e)
{
    Lib.Diagnostics.Always.RequiresNotNull(e, nameof(e));

    // Write requires a writable variable, unlike the other data events, which check readability.
    Lib.Diagnostics.Always.Requires(e.DataVariable.IsWritable, $"{nameof(e.DataVariable)}.{nameof(e.DataVariable.IsWritable)}",
        "The OPC UA server data variable must be writable.");

    if (!HandleChildNodes && !ReferenceEquals(e.DataVariable, this))
        return;

    UADataVariableWriteEventHandler handler = Write;
    handler?.InvokeUntilHandled(e, (@delegate => NodeBackEnd?.ComponentCallback?.CallbackAction("Write",
        () => ((UADataVariableWriteEventHandler) @delegate)(this, e))));
}

////////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>   Called when the <see cref="NodeFrontEnd.NodeBackEnd"/> property changes. </summary>
/// <param name="oldValue"> The old value. </param>
////////////////////////////////////////////////////////////////////////////////////////////////////

protected override void OnNodeBackEndChange(INodeBackEnd oldValue)
{
    base.OnNodeBackEndChange(oldValue);
    // A different back end can change where inherited permissions come from, so the effective set
    // is rebuilt.
    UpdateEffectivePermissionAssignment();
}

////////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>   Called when the <see cref="EffectivePermissionAssignment"/> has changed.</summary>
/// <param name="oldValue"> The old value. </param>
////////////////////////////////////////////////////////////////////////////////////////////////////

[Throws(typeof(ArgumentNullException))]
protected virtual void OnEffectivePermissionAssignmentChanged([NotNull] UAPermissionAssignment oldValue)
{
    Lib.Diagnostics.Always.RequiresAllNotNull(oldValue, nameof(oldValue));
    // Every child recomputes its own effective assignment, because a child's inherited base can
    // come from this node. Each child's setter repeats this for its own children, so the whole
    // subtree is updated before this node's own event is raised.
    foreach (Node node in this)
    {
        (node as UAServerNode)?.UpdateEffectivePermissionAssignment();
    }
    EffectivePermissionAssignmentChanged?.Invoke(this, EventArgs.Empty);
}

////////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>   Starts this object. </summary>
////////////////////////////////////////////////////////////////////////////////////////////////////

void IUAGenericServerModel.RaiseStart()
{
    // Starting is raised while IsStarted is still false. A parent starts before its children.
    OnStarting(EventArgs.Empty);
    IsStarted = true;
    Nodes.ForAll(node => ((IUAGenericServerModel) node).RaiseStart());
}

////////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>   Stops this object. </summary>
////////////////////////////////////////////////////////////////////////////////////////////////////

void IUAGenericServerModel.RaiseStop()
{
    // Shutdown runs in reverse: children stop before the parent raises Stopped. IsStarted turns
    // false only after the Stopped handlers have run.
    Nodes.ForAll(node => ((IUAGenericServerModel) node).RaiseStop());
    OnStopped(EventArgs.Empty);
    IsStarted = false;
}

////////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>   Raises the Conversion Error event (low-level version without validation). </summary>
/// <param name="dataVariableConversionErrorEventArgs"> Event arguments. </param>
////////////////////////////////////////////////////////////////////////////////////////////////////

void IUAGenericServerModel.RaiseConversionError(UADataVariableConversionErrorEventArgs dataVariableConversionErrorEventArgs)
{
    OnConversionError(dataVariableConversionErrorEventArgs);
    // The event bubbles up one parent at a time. It stops at the first node that marks it Handled,
    // or at a node whose Propagate flag is false.
    if (!dataVariableConversionErrorEventArgs.Handled && PropagateConversionError)
        ParentGenericServerModel?.RaiseConversionError(dataVariableConversionErrorEventArgs);
}

////////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>   Raises the DataSubscription Changed event (low-level version without validation). </summary>
/// <param name="dataSubscriptionChangedEventArgs"> Event arguments. </param>
/// <returns>   Whether the event was handled (if it got handled, either in this node or in the parent node). </returns>
////////////////////////////////////////////////////////////////////////////////////////////////////

bool IUAGenericServerModel.RaiseDataSubscriptionChanged(UADataSubscriptionChangedEventArgs dataSubscriptionChangedEventArgs)
{
    OnDataSubscriptionChanged(dataSubscriptionChangedEventArgs);
    if (dataSubscriptionChangedEventArgs.Handled)
        return true;

    // This returns true only if this node or some ancestor handled the event. It returns false
    // when propagation is off here or there is no parent.
    return PropagateDataSubscriptionChanged && ParentGenericServerModel?.RaiseDataSubscriptionChanged(dataSubscriptionChangedEventArgs) == true;
}

////////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>   Raises the Read event. </summary>
/// <param name="dataVariableReadEventArgs">    Event arguments. </param>
////////////////////////////////////////////////////////////////////////////////////////////////////

void IUAGenericServerModel.RaiseRead(UADataVariableReadEventArgs dataVariableReadEventArgs)
{
    OnRead(dataVariableReadEventArgs);
    // When the event is unhandled and propagation is on, the same args instance goes to the
    // parent, so a handler higher up sees what lower nodes did to it.
    if (!dataVariableReadEventArgs.Handled && PropagateRead)
        ParentGenericServerModel?.RaiseRead(dataVariableReadEventArgs);
}

////////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>   Raises the SamplingIntervalChanged event (low-level version without validation). </summary>
/// <param name="dataVariableProcessedEventArgs">   Event arguments. </param>
////////////////////////////////////////////////////////////////////////////////////////////////////

void IUAGenericServerModel.RaiseSamplingIntervalChanged(UADataVariableProcessedEventArgs dataVariableProcessedEventArgs)
{
    OnSamplingIntervalChanged(dataVariableProcessedEventArgs);
    if (!dataVariableProcessedEventArgs.Handled && PropagateSamplingIntervalChanged)
        ParentGenericServerModel?.RaiseSamplingIntervalChanged(dataVariableProcessedEventArgs);
}

////////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>   Raises the WriteValues event (low-level version without validation). </summary>
/// <param name="dataVariableWriteEventArgs">   Event arguments. </param>
////////////////////////////////////////////////////////////////////////////////////////////////////

void IUAGenericServerModel.RaiseWrite(UADataVariableWriteEventArgs dataVariableWriteEventArgs)
{
    OnWrite(dataVariableWriteEventArgs);
    if (!dataVariableWriteEventArgs.Handled && PropagateWrite)
        ParentGenericServerModel?.RaiseWrite(dataVariableWriteEventArgs);
}

////////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>   Indicates whether the current object is equal to another object of the same type. </summary>
/// <param name="other">    other object. </param>
/// <returns>
/// true if the current object is equal to the <paramref name="other"/> parameter, false if not.
/// </returns>
////////////////////////////////////////////////////////////////////////////////////////////////////

[Throws(typeof(ArgumentNullException))]
protected bool Equals([NotNull] UAServerNode other)
{
    Lib.Diagnostics.Always.RequiresNotNull(other, nameof(other));

    // PermissionAssignment is compared with the == operator of its type, which decides whether
    // equal contents or only the same instance count.
    return base.Equals(other) &&
           HandleChildNodes == other.HandleChildNodes &&
           NodeKind == other.NodeKind &&
           PermissionAssignment == other.PermissionAssignment &&
           PermissionsInheritanceType == other.PermissionsInheritanceType &&
           PropagateConversionError == other.PropagateConversionError &&
           PropagateDataSubscriptionChanged == other.PropagateDataSubscriptionChanged &&
           PropagateRead == other.PropagateRead &&
           PropagateSamplingIntervalChanged == other.PropagateSamplingIntervalChanged &&
           PropagateWrite == other.PropagateWrite;
}

////////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>   Access to the <see cref="NodeBackEnd"/> property as UA server subtype. </summary>
/// <value> The UA server back-end. </value>
////////////////////////////////////////////////////////////////////////////////////////////////////

[Browsable(false)]
[CanBeNull]
[DebuggerBrowsable(DebuggerBrowsableState.Never)]
[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
[DisplayName("Node Back-End")]
[PropertyBehavior(true)]
internal UAServerNodeBackEnd NodeBackEnd
{
    [ThrowsNothing]
    get
    {
        return (UAServerNodeBackEnd) base.NodeBackEnd;
    }
    [ThrowsNothing]
    set
    {
        base.NodeBackEnd = value;
    }
}

[CanBeNull]
[DebuggerBrowsable(DebuggerBrowsableState.Never)]
[ThrowsNothing]
internal virtual IUAGenericServerModel ParentGenericServerModel => ParentNode;

////////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>   Updates the effective permission assignment of this node. </summary>
////////////////////////////////////////////////////////////////////////////////////////////////////

[ThrowsNothing]
internal void UpdateEffectivePermissionAssignment()
{
    // This runs under the node lock, and so do the child cascade and the change event.
    // CalculateEffectivePermissionAssignment locks the same object again, which works because
    // Monitor locks are re-entrant.
    lock(_serialize)
    {
        EffectivePermissionAssignment = CalculateEffectivePermissionAssignment();
    }
}

////////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>   Calculates the effective permission assignment. </summary>
/// <returns>   The calculated effective permission assignment. </returns>
////////////////////////////////////////////////////////////////////////////////////////////////////

[ThrowsNothing]
[ElementsNotNull]
[NotNull]
private UAPermissionAssignment CalculateEffectivePermissionAssignment()
{
    lock (_serialize)
    {
        // With no back end there is nothing to inherit from, so the node's own instance is
        // returned as is (the same reference, not a copy).
        if (NodeBackEnd == null)
            return PermissionAssignment;
        else
        {
            // A new instance is built on every recalculation, so callers never mutate the
            // inherited or own collection through the effective one.
            var effectivePermissionAssignment = new UAPermissionAssignment();
            UAPermissionAssignment parentPermissionAssignment =
                NodeBackEnd.GetBasePermissionAssignment(PermissionsInheritanceType);
            effectivePermissionAssignment.UnionWith(parentPermissionAssignment);
            // The inherited assignment is merged first and this node's own entries second. Own
            // entries add to what is inherited rather than replacing the inherited set.
            effectivePermissionAssignment.UnionWith(PermissionAssignment);
            return effectivePermissionAssignment;
        }
    }
}

////////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>   Object invariant method. </summary>
////////////////////////////////////////////////////////////////////////////////////////////////////

[UsedImplicitly]
[ThrowsNothing]
private void ObjectInvariant()
{
}

////////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>   Called when the PermissionAssignment property changes. </summary>
/// <param name="oldValue"> The old value. </param>
////////////////////////////////////////////////////////////////////////////////////////////////////

[ThrowsNothing]
private void OnPermissionAssignmentChanged([NotNull] UAPermissionAssignment oldValue)
{
    // The subscription follows the current collection. Without this, edits to the replaced
    // collection would still trigger recalculation, and edits to the new one would be missed.
    oldValue.CollectionChanged -= PermissionAssignmentOnCollectionChanged;
    PermissionAssignment.CollectionChanged += PermissionAssignmentOnCollectionChanged;
    UpdateEffectivePermissionAssignment();
}

////////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// Called when the PermissionAssignment.CollectionChanged event has occured.
/// </summary>
/// <param name="sender">   The caller. </param>
/// <param name="e">        Notify collection changed event information. </param>
////////////////////////////////////////////////////////////////////////////////////////////////////

[ThrowsNothing]
private void PermissionAssignmentOnCollectionChanged([NotNull] object sender, [NotNull] System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
{
    UpdateEffectivePermissionAssignment();
}

////////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>   Reset permission assignment. </summary>
////////////////////////////////////////////////////////////////////////////////////////////////////

[ThrowsNothing]
private void ResetPermissionAssignment()
{
    // This goes through the setter, so the change subscription moves and the effective assignment
    // is recalculated.
    PermissionAssignment = UAPermissionAssignment.Empty;
}

////////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>   Serialization support - asks whether the EffectiveNodeDescriptor property must be saved explicitly. </summary>
/// <returns>
/// true if the EffectiveNodeDescriptor property must save, false if the system can generate it.
/// </returns>
////////////////////////////////////////////////////////////////////////////////////////////////////

[ThrowsNothing]
private bool ShouldSerializeEffectiveNodeDescriptor()
{
    // Only a descriptor from an attached back end is worth saving.
    return !EffectiveNodeDescriptor.IsNull;
}

////////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>   Serialization support - asks whether the PermissionAssignment property must be saved explicitly. </summary>
/// <returns>
/// true if the PermissionAssignment property must save, false if the system can generate it.
/// </returns>
////////////////////////////////////////////////////////////////////////////////////////////////////

[ThrowsNothing]
private bool ShouldSerializePermissionAssignment()
{
    // An empty assignment is not saved, so nodes with no own permissions serialize without this
    // property.
    return PermissionAssignment.Count != 0;
}

[Throws(typeof(KeyNotFoundException))]
[Throws(typeof(ArgumentNullException))]
[Description("Indexer to get a sub-node by name.")]
[DisplayName("Item")]
[NotNull]
public UAServerNode this[[NotNull] string nodeName]
{
    get
    {
        Lib.Diagnostics.Always.RequiresNotNull(nodeName, nameof(nodeName));

        // The lookup key pairs the name with a bool. The true-keyed entry is tried first and wins
        // if both exist. If neither exists, KeyNotFoundException is thrown.
        if (Nodes.TryGetValue(new KeyValuePair<string, bool>(nodeName, true), out var node))
            return (UAServerNode) node;
        if (Nodes.TryGetValue(new KeyValuePair<string, bool>(nodeName, false), out node))
            return (UAServerNode) node;
        throw new KeyNotFoundException($"The node with the specified name (\"{nodeName}\") was not found.");
    }
}

////////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>   The effective permission assignment of this node. </summary>
////////////////////////////////////////////////////////////////////////////////////////////////////

[DebuggerBrowsable(DebuggerBrowsableState.Never)]
[ElementsNotNull]
[NotNull]
private UAPermissionAssignment _effectivePermissionAssignment = UAPermissionAssignment.Empty;

////////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>   The permission assignment for this node. </summary>
////////////////////////////////////////////////////////////////////////////////////////////////////

[DebuggerBrowsable(DebuggerBrowsableState.Never)]
[ElementsNotNull]
[NotNull]
private UAPermissionAssignment _permissionAssignment = UAPermissionAssignment.Empty;

////////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>   Indicates how permissions are inherited for this OPC-UA server node. </summary>
////////////////////////////////////////////////////////////////////////////////////////////////////

private UAPermissionsInheritanceType _permissionsInheritanceType = DefaultPermissionsInheritanceType;

////////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>   An object used for serialization purposes for this component. </summary>
////////////////////////////////////////////////////////////////////////////////////////////////////

[DebuggerBrowsable(DebuggerBrowsableState.Never)]
[NotNull]
private readonly object _serialize = new();
}

}
