using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Text;
using System.Xml;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.NodeSpace.Implementation;
using BriviNex.BaseLib.NodeSpace.Internal;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;


namespace BriviNex.BaseLib.NodeSpace
{

/// <summary>
/// Represents a node front-end.
/// </summary>
/// <remarks>
/// <note type="implementnotes">
/// The node front-end is a node where the <see cref="Node.Nodes">Nodes</see> property content is also represented
/// as native nodes at the node back-end. This is achieved by having the back-end node object (the <see cref="NodeBackEnd"/> property)
/// and the front-end node object (this class) synchronized using the node names.
/// </note>
/// </remarks>
[Serializable, CLSCompliant(true), ComVisible(false)]
[TypeConverter(typeof(NodeFrontEndConverter))]
[ToolboxItem(false)]
[Description("Represents a node front-end.")]
[DisplayName("Node Front End")]
[Instances("BriviNex.BaseLibFactory.NodeSpace.NodeFrontEndInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[ExceptionContractAnnotation(true)]
[InheritTesters(false)]
public class NodeFrontEnd : Node
{
    #region Construction

    /// <summary>Constructor.</summary>
    [ThrowsNothing]
    public NodeFrontEnd()
        : this("")
    {
    }

    /// <summary>Copy constructor.</summary>
    /// <exception cref="ArgumentNullException">The <paramref name="nodeFrontEnd" /> parameter is a null reference.</exception>
    [Throws(typeof(ArgumentNullException))]
    public NodeFrontEnd([NotNull] NodeFrontEnd nodeFrontEnd) : base(Always.PassThroughNonNull(nodeFrontEnd, nameof(nodeFrontEnd)))
    {
        // Subscribing here keeps the back-end in step with later changes to Nodes; nodes copied in
        // by the base constructor raise no event and reach the back-end only once NodeBackEnd is
        // set.
        Nodes.CollectionChanged += NodesOnCollectionChanged;
    }

    /// <summary>Constructor which initializes the node with the specified name.</summary>
    /// <param name="name">The <see cref="Node.Name" /> property of the node.</param>
    [Throws(typeof(ArgumentNullException))]
    public NodeFrontEnd([NotNull] string name) : base(Always.PassThroughNonNull(name, nameof(name)))
    {
        // Every constructed front-end listens to its own Nodes collection, so any add, remove,
        // replace or reset is mirrored on the back-end once one is attached.
        Nodes.CollectionChanged += NodesOnCollectionChanged;
    }

    /// <summary>Deserialization constructor.</summary>
    /// <param name="info">Contains the serialized information.</param>
    /// <param name="context">Contains the streaming context.</param>
    /// <exception cref="ArgumentNullException">The <paramref name="info" /> parameter is a null reference.</exception>
    /// <exception cref="SerializationException">A problem has occurred during deserialization of the object.</exception>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(SerializationException))]
    protected NodeFrontEnd([NotNull] SerializationInfo info, StreamingContext context) : base(Always.PassThroughNonNull(info, nameof(info)), context)
    {
        Nodes.CollectionChanged += NodesOnCollectionChanged;
    }

    #endregion

    #region Operators

    /// <summary>
    /// Determines whether the two specified objects are equal.
    /// </summary>
    [ThrowsNothing]
    public static bool operator ==([CanBeNull] NodeFrontEnd left, [CanBeNull] NodeFrontEnd right)
    {
        return Equals(left, right);
    }

    /// <summary>
    /// Determines whether the two specified objects are non-equal.
    /// </summary>
    [ThrowsNothing]
    public static bool operator !=([CanBeNull] NodeFrontEnd left, [CanBeNull] NodeFrontEnd right)
    {
        return !Equals(left, right);
    }

    #endregion

    #region Properties

    /// <summary>
    /// Gets or sets the node back-end.
    /// </summary>
    [PropertyBehavior(true)]
    [Browsable(false)]
    [DisplayName("Node Back-End")]
    [Display(AutoGenerateField = false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [CanBeNull]
    public INodeBackEnd NodeBackEnd
    {
        [Pure]
        [ThrowsNothing]
        get
        {
            return _nodeBackEnd;
        }
        [ThrowsNothing]
        set
        {
            // The old value is captured before assignment because OnNodeBackEndChange needs it to
            // detach the children from the previous back-end.
            INodeBackEnd originValue = _nodeBackEnd;
            _nodeBackEnd = value;
            // Assigning the same instance again is a no-op, so repeated assignment never clears
            // and rebuilds the back-end children.
            if (!ReferenceEquals(_nodeBackEnd, originValue))
                OnNodeBackEndChange(originValue);
        }
    }

    #endregion

    #region Overridden methods

    /// <summary>Determines whether the specified object is equal to the current instance.</summary>
    [ThrowsNothing]
    public override bool Equals(object obj)
    {
        if (obj == null)
            return false;
        if (ReferenceEquals(this, obj))
            return true;
        if (obj.GetType() != GetType())
            return false;
        return Equals((NodeFrontEnd)obj);
    }

    /// <summary>Serves as a hash function for a particular type.</summary>
    [ThrowsNothing]
    public override int GetHashCode()
    {
        return base.GetHashCode();
    }

    /// <summary>Clones this instance.</summary>
    [ThrowsNothing]
    public override object Clone()
    {
        return DeepClone();
    }

    /// <summary>Populates a <see cref="SerializationInfo" /> object with the data needed to serialize the target object.</summary>
    /// <param name="info">The object to be populated with serialization information.</param>
    /// <param name="context">The destination context of the serialization.</param>
    /// <exception cref="ArgumentNullException">The <paramref name="info" /> parameter is a null reference.</exception>
    /// <exception cref="SerializationException">A problem has occurred during serialization of the object.</exception>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(SerializationException))]
    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        Always.RequiresNotNull(info, nameof(info));
        base.GetObjectData(info, context);
    }

    #endregion

    #region Overridable protected methods

    /// <summary>Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged or managed resources.</summary>
    /// <param name="disposing">True to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
    [ThrowsNothing]
    protected override void Dispose(bool disposing)
    {
        if (!_disposed)
        {
            // Setting the property rather than the field runs OnNodeBackEndChange, which detaches
            // all children from the back-end before the object is marked disposed.
            NodeBackEnd = null;

            // Record that the object has been disposed already.
            _disposed = true;
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Determines whether the specified <see cref="NodeFrontEnd" /> is equal to the current <see cref="NodeFrontEnd" />. Determines whether two objects of the same
    /// run-time type are equal.
    /// </summary>
    /// <exception cref="ArgumentNullException">The <paramref name="other" /> parameter is a null reference.</exception>
    [Throws(typeof(ArgumentNullException))]
    protected bool Equals([NotNull] NodeFrontEnd other)
    {
        Always.RequiresNotNull(other, nameof(other));
        return base.Equals(other);
    }

    /// <summary>
    /// Called when <see cref="NodeBackEnd" /> changes.
    /// </summary>
    [ThrowsNothing]
    protected virtual void OnNodeBackEndChange([CanBeNull] INodeBackEnd oldValue)
    {
        // Failures are collected rather than thrown at once so one failing child does not stop the
        // rest from being mirrored; they are reported together at the end.
        List<Exception> exceptionList = null;

        // Detach
        if (oldValue != null)
        {
            try
            {
                // Failures while detaching from the old back-end are discarded, so a broken old
                // back-end cannot prevent attaching the new one.
                RemoveAllNodeBackEnds(oldValue);
            }
            catch (Exception)
            {
            }
        }

        // Attach
        if (NodeBackEnd != null)
        {
            try
            {
                // The new back-end is emptied first so its children end up exactly matching Nodes,
                // with no leftovers keyed by name.
                NodeBackEnd.RemoveAllNodes();
            }
            catch (Exception exception)
            {
                if (exceptionList == null)
                    exceptionList = new List<Exception>();
                exceptionList.Add(exception);
            }
            // attach is false because the property-change handlers are already attached to these
            // children; attaching again would subscribe them twice.
            OnNodesAddedInternal(Nodes, false, ref exceptionList);
        }

        if (exceptionList != null)
            ExceptionUtilities.CheckExceptions(exceptionList);
    }

    /// <summary>
    /// Raises the transition of the node to the locked state from any nonzero lock level state.
    /// </summary>
    [ThrowsNothing]
    protected override void OnFirstUnlock()
    {
        base.OnFirstUnlock();

        // While locked, removals are queued here instead of reaching the back-end; OnNodeAdded
        // takes a node back out of the list if it is re-added before unlock, so a remove followed
        // by an add under lock leaves the back-end untouched.
        _removedNodeList = new List<Node>();
    }

    /// <summary>
    /// Called when <see cref="Node.Lock()" /> is called to unset the read_only flag.
    /// </summary>
    [ThrowsNothing]
    protected override void OnLastUnlock()
    {
        base.OnLastUnlock();

        try
        {
            if (NodeBackEnd != null)
            {
                List<Exception> exceptionList = null;

                // Process removal
                foreach (NodeFrontEnd nodeFrontEnd in _removedNodeList)
                {
                    try
                    {
                        OnNodeRemoved(nodeFrontEnd, false);
                    }
                    catch (Exception exception)
                    {
                        if (exceptionList == null)
                            exceptionList = new List<Exception>();
                        exceptionList.Add(exception);
                    }
                }

                if (exceptionList != null)
                    ExceptionUtilities.CheckExceptions(exceptionList);
            }
        }
        finally
        {
            // The list is cleared even if a removal throws, so a later lock starts with an empty
            // queue.
            _removedNodeList = null;
        }
    }

    /// <summary>
    /// Reads in and deserializes a node element.
    /// </summary>
    /// <param name="reader">The <see cref="XmlReader" /> to read from.</param>
    /// <exception cref="ArgumentNullException">The <paramref name="reader" /> parameter is a null reference.</exception>
    /// <exception cref="ArgumentException">The expected node element was not found in the input XML.</exception>
    /// <exception cref="InvalidOperationException">Invalid node type.</exception>
    /// <exception cref="XmlException">An error occurred parsing the element.</exception>
    [Throws(typeof(ArgumentException))]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(InvalidOperationException))]
    [Throws(typeof(XmlException))]
    protected override void ReadXmlElement(XmlReader reader)
    {
        Always.RequiresNotNull(reader, nameof(reader));
        base.ReadXmlElement(reader);
    }

    /// <summary>
    /// Determines whether the specified node is equal to the current node. Determines whether two objects contain the same values, ignoring the reference
    /// identity.
    /// </summary>
    /// <exception cref="ArgumentNullException">The <paramref name="other" /> parameter is a null reference.</exception>
    [Throws(typeof(ArgumentNullException))]
    protected bool ValueEquals([NotNull] NodeFrontEnd other)
    {
        Always.RequiresNotNull(other, nameof(other));
        if (ReferenceEquals(other, this))
            return true;
        return base.ValueEquals(other);
    }

    /// <summary>
    /// Writes the element's attributes and child elements, if any, as a node element.
    /// </summary>
    /// <param name="writer">The <see cref="XmlWriter" /> stream to which the element is serialized.</param>
    /// <exception cref="ArgumentNullException">The <paramref name="writer" /> parameter is a null reference.</exception>
    /// <exception cref="EncoderFallbackException">The current encoding does not support the characters that need to be encoded.</exception>
    /// <exception cref="XmlException">An error occurred parsing the elements.</exception>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(EncoderFallbackException))]
    [Throws(typeof(XmlException))]
    protected override void WriteXmlElement(XmlWriter writer)
    {
        Always.RequiresNotNull(writer, nameof(writer));
        base.WriteXmlElement(writer);
    }

    #endregion

    #region Private methods

    [ThrowsNothing]
    private void AddNodeBackEnd([NotNull] NodeFrontEnd nodeFrontEnd)
    {
        // The back-end may return null to decline the node; then no link is recorded and the child
        // keeps no back-end.
        INodeBackEnd nodeBackEnd = NodeBackEnd.AddNode(nodeFrontEnd);
        if (nodeBackEnd == null)
            return;
        nodeFrontEnd.NodeBackEnd = nodeBackEnd;
        // This dictionary records which children currently have a back-end entry;
        // RemoveNodeBackEnd uses it to skip children that were never added.
        _nodeBackEndDictionary.AddNew(nodeFrontEnd, nodeBackEnd);
    }

    [ThrowsNothing]
    private void AttachNode([NotNull] Node newNode)
    {
        newNode.PropertyChanging += NodeOnPropertyChanging;
        newNode.PropertyChanged += NodeOnPropertyChanged;
    }

    [NotNull, ThrowsNothing]
    private NodeFrontEnd DeepClone()
    {
        return new NodeFrontEnd(this);
    }

    [ThrowsNothing]
    private void DetachAllNodes()
    {
        // Only children that were added to the back-end are in this dictionary, so children the
        // back-end declined keep their handlers.
        _nodeBackEndDictionary.Keys.ForAll(DetachNode);
    }

    [ThrowsNothing]
    private void DetachNode([NotNull] Node oldNode)
    {
        oldNode.PropertyChanging -= NodeOnPropertyChanging;
        oldNode.PropertyChanged -= NodeOnPropertyChanged;
    }

    [ThrowsNothing]
    private void NodeOnPropertyChanged([NotNull] object sender, [NotNull] PropertyChangedEventArgs propertyChangedEventArgs)
    {
        // A name change is handled as remove-under-old-name followed by add-under-new-name,
        // because the back-end matches children by name.
        var node = (Node)sender;
        // ### Node's Name property change can be a "newly added node" case.
        if (propertyChangedEventArgs.PropertyName == nameof(Name) && (NodeBackEnd != null))
        {
            AddNodeBackEnd((NodeFrontEnd)(object)node);
        }
    }

    [ThrowsNothing]
    private void NodeOnPropertyChanging([NotNull] object sender, [NotNull] PropertyChangingEventArgs propertyChangingEventArgs)
    {
        // This runs before the name changes, so RemoveNodeBackEnd still passes the old name to the
        // back-end.
        var node = (Node)sender;
        // ### Node's Name property change can be a "removed a node" case.
        if (propertyChangingEventArgs.PropertyName == nameof(Name) && (NodeBackEnd != null))
        {
            RemoveNodeBackEnd((NodeFrontEnd)(object)node);
        }
    }

    [ThrowsNothing]
    private void NodesOnCollectionChanged([NotNull] object sender, [NotNull] NotifyCollectionChangedEventArgs notifyCollectionChangedEventArgs)
    {
        NotifyCollectionChangedAction notifyCollectionChangedAction = notifyCollectionChangedEventArgs.Action;

        switch (notifyCollectionChangedAction)
        {
            case NotifyCollectionChangedAction.Add:
                // Add returns at once while the other cases break out; both just end the handler.
                IEnumerable<Node> newNodes = notifyCollectionChangedEventArgs.NewItems.Cast<Node>();
                OnNodesAdded(newNodes);
                return;

            case NotifyCollectionChangedAction.Remove:
                IEnumerable<Node> oldNodes = notifyCollectionChangedEventArgs.OldItems.Cast<Node>();
                OnNodesRemoved(oldNodes);
                break;

            case NotifyCollectionChangedAction.Replace:
                IEnumerable<Node> oldItems = notifyCollectionChangedEventArgs.OldItems.Cast<Node>();
                IEnumerable<Node> newItems = notifyCollectionChangedEventArgs.NewItems.Cast<Node>();
                OnNodesReplaced(oldItems, newItems);
                break;

            case NotifyCollectionChangedAction.Reset:
                OnNodesReset();
                break;

            default:
                // Any action not listed throws, so a new collection action cannot pass silently
                // without being mirrored.
                throw new ArgumentException("Invalid action", "notifyCollectionChangedEventArgs.Action").SetErrorId("BriviNex.{79C4069E}");

            // A move keeps the same children and names, so the back-end needs no change.
            case NotifyCollectionChangedAction.Move:
                break;
        }
    }

    [ThrowsNothing, UsedImplicitly]
    private void ObjectInvariant()
    {
    }

    [ThrowsNothing]
    private void OnAllNodesRemoved()
    {
        // First detach
        DetachAllNodes();

        // Then remove
        if (NodeBackEnd != null)
            RemoveAllNodeBackEnds(NodeBackEnd);
    }

    [ThrowsNothing]
    private void OnNodeAdded([NotNull] NodeFrontEnd newNodeFrontEnd, bool attach)
    {
        // First attach
        if (attach)
            AttachNode(newNodeFrontEnd);

        // Then add
        if (NodeBackEnd == null)
            return;
        // If the node was removed and re-added while locked, cancelling the queued removal is
        // enough, since its back-end entry still exists.
        if ((IsLocked) && (_removedNodeList.Remove(newNodeFrontEnd)))
            return;
        AddNodeBackEnd(newNodeFrontEnd);
    }

    [ThrowsNothing]
    private void OnNodesAdded([NotNull] IEnumerable<Node> newItems)
    {
        List<Exception> exceptionList = null;
        OnNodesAddedInternal(newItems, true, ref exceptionList);
        if (exceptionList != null)
            ExceptionUtilities.CheckExceptions(exceptionList);
    }

    [ThrowsNothing]
    private void OnNodesAddedInternal([NotNull] IEnumerable<Node> newItems, bool attach, [CanBeNull, ItemNotNull] ref List<Exception> exceptionList)
    {
        foreach (NodeFrontEnd newNodeFrontEnd in newItems)
        {
            try
            {
                OnNodeAdded(newNodeFrontEnd, attach);
            }
            catch (Exception exception)
            {
                if (exceptionList == null)
                    exceptionList = new List<Exception>();
                exceptionList.Add(exception);
            }
        }
    }

    [ThrowsNothing]
    private void OnNodeRemoved([NotNull] NodeFrontEnd oldNodeFrontEnd, bool detach)
    {
        // First detach
        if (detach)
            DetachNode(oldNodeFrontEnd);

        // Then remove
        if (NodeBackEnd == null)
            return;
        // While locked the removal is queued and replayed by OnLastUnlock.
        if (IsLocked)
            _removedNodeList.Add(oldNodeFrontEnd);
        else
            RemoveNodeBackEnd(oldNodeFrontEnd);
    }

    [ThrowsNothing]
    private void OnNodesRemoved([NotNull] IEnumerable<Node> oldItems)
    {
        List<Exception> exceptionList = null;
        OnNodesRemovedInternal(oldItems, true, ref exceptionList);
        if (exceptionList != null)
            ExceptionUtilities.CheckExceptions(exceptionList);
    }

    [ThrowsNothing]
    private void OnNodesRemovedInternal([NotNull] IEnumerable<Node> oldItems, bool detach, [CanBeNull, ItemNotNull] ref List<Exception> exceptionList)
    {
        foreach (NodeFrontEnd oldNodeFrontEnd in oldItems)
        {
            try
            {
                OnNodeRemoved(oldNodeFrontEnd, detach);
            }
            catch (Exception exception)
            {
                if (exceptionList == null)
                    exceptionList = new List<Exception>();
                exceptionList.Add(exception);
            }
        }
    }

    [ThrowsNothing]
    private void OnNodesReplaced([NotNull] IEnumerable<Node> oldItems, [NotNull] IEnumerable<Node> newItems)
    {
        List<Exception> exceptionList = null;
        OnNodesRemovedInternal(oldItems, true, ref exceptionList);
        OnNodesAddedInternal(newItems, true, ref exceptionList);
        if (exceptionList != null)
            ExceptionUtilities.CheckExceptions(exceptionList);
    }

    [ThrowsNothing]
    private void OnNodesReset()
    {
        List<Exception> exceptionList = null;
        try
        {
            // A reset carries no old items, so every tracked child is detached and removed, then
            // whatever Nodes now holds is added again.
            OnAllNodesRemoved();
        }
        catch (Exception exception)
        {
            if (exceptionList == null)
                exceptionList = new List<Exception>();
            exceptionList.Add(exception);
        }
        OnNodesAddedInternal(Nodes, true, ref exceptionList);
        if (exceptionList != null)
            ExceptionUtilities.CheckExceptions(exceptionList);
    }

    [ThrowsNothing]
    private void RemoveAllNodeBackEnds([NotNull] INodeBackEnd nodeBackEnd)
    {
        if (IsLocked)
        {
            // While locked the removals are only queued, so the dictionary and back-end keep their
            // entries until unlock.
            foreach (NodeFrontEnd nodeFrontEnd in _nodeBackEndDictionary.Keys)
                _removedNodeList.Add(nodeFrontEnd);
        }
        else
        {
            // Each child loses its own back-end link before the dictionary is cleared and the
            // back-end emptied in one call.
            foreach (NodeFrontEnd nodeFrontEnd in _nodeBackEndDictionary.Keys)
                nodeFrontEnd.NodeBackEnd = null;
            _nodeBackEndDictionary.Clear();
            nodeBackEnd.RemoveAllNodes();
        }
    }

    [ThrowsNothing]
    private void RemoveNodeBackEnd([NotNull] NodeFrontEnd nodeFrontEnd)
    {
        if (!_nodeBackEndDictionary.ContainsKey(nodeFrontEnd))
            return;
        try
        {
            // The back-end is addressed by node name, so this must run while the child still has
            // the name it was added under.
            NodeBackEnd.RemoveNode(nodeFrontEnd.Name);
        }
        finally
        {
            // The local link and dictionary entry are removed even if the back-end call throws, so
            // the two sides do not stay half-linked.
            _nodeBackEndDictionary.RemoveExisting(nodeFrontEnd);
            nodeFrontEnd.NodeBackEnd = null;
        }
    }

    #endregion

    #region Private fields

    private bool _disposed;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [CanBeNull]
    private INodeBackEnd _nodeBackEnd;
    [ElementsNotNull, NotNull]
    private readonly Dictionary<NodeFrontEnd, INodeBackEnd> _nodeBackEndDictionary = new Dictionary<NodeFrontEnd, INodeBackEnd>(ReferenceEqualityComparer<NodeFrontEnd>.Default);
    [CanBeNull, ItemNotNull]
    private List<Node> _removedNodeList;
    #endregion
}

}
