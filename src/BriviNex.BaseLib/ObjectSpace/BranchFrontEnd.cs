/*
 * Mirrors a tree of named child nodes into a back-end tree. When a back end is assigned, each
 * child with a non-empty name gets a matching back-end leaf or branch, and child branches then
 * fill their own back ends recursively. Events on the Nodes collection and on each child's Name
 * add or remove the matching back-end objects, and two reference-keyed dictionaries record each
 * pairing. While the branch is locked, removals are queued and replayed at the last unlock, so a
 * node removed and re-added under the lock leaves the back end untouched. COM exceptions are
 * gathered per operation and handed to ExceptionUtilities.CheckExceptions at the end, so one
 * failing node does not stop the others.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic;
using BriviNex.BaseLib.Collections.Generic.Internal;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.ObjectSpace.Implementation;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities;
using BriviNex.BaseLib.Utilities.Internal;

using JetBrains.Annotations;
using BriviNex.BaseLib.NodeSpace;

namespace BriviNex.BaseLib.ObjectSpace
{

// Branch node whose children are LeafFrontEnd or BranchFrontEnd nodes; with no back end, children
// are still hooked for renames, but no back-end calls are made.
[Serializable]
[CLSCompliant(true)]
[ComVisible(false)]
[DisplayName("Branch Front End")]
[InheritTesters(false)]
[Instances(@"BriviNex.BaseLibFactory.ObjectSpace.BranchFrontEndInstances, BriviNex.BaseLibFactory, Version=5.61.343.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester(@"BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.61.343.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester(@"BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.61.343.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester(@"BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.61.343.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester(@"BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.61.343.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester(@"BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.61.343.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester(@"BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.61.343.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester(@"BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.61.343.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester(@"BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.61.343.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[ToolboxItem(false)]
[TypeConverter(typeof(BranchFrontEndConverter))]
public class BranchFrontEnd: Branch, IValueEquatable
{
    // Makes Dispose detach the back end only on its first call, while base.Dispose still runs on
    // every call.
    private bool _disposed;

    // Non-null only from OnFirstUnlock until OnLastUnlock finishes. Removals made while IsLocked
    // are queued here, and a queued node that is added again is taken out of the list instead of
    // being rebuilt.
    [CanBeNull]
    [ElementsNotNull]
    private List<Node> _removedNodes;

    // A parent's AddBranchBackEnd writes this directly and skips OnBranchBackEndChange; every
    // other write goes through the BranchBackEnd setter.
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [CanBeNull]
    private IBranchBackEnd _branchBackEnd;

    // With an empty name, a parent creates no back-end branch for this node until it is renamed,
    // because AddBranchBackEnd returns early on empty names.
    public BranchFrontEnd()
        : this("")
    {
    }

    // ReSharper disable once NotNullMemberIsNotInitialized
    [ElementsNotNull]
    [NotNull]
    private readonly Dictionary<BranchFrontEnd, IBranchBackEnd> _branchBackEndDictionary = new Dictionary<BranchFrontEnd, IBranchBackEnd>(ReferenceEqualityComparer<BranchFrontEnd>.Default);

    // ReSharper disable once NotNullMemberIsNotInitialized
    [ElementsNotNull]
    [NotNull]
    private readonly Dictionary<LeafFrontEnd, ILeafBackEnd> _leafBackEndDictionary = new Dictionary<LeafFrontEnd, ILeafBackEnd>(ReferenceEqualityComparer<LeafFrontEnd>.Default);

    // Copy constructor used by DeepClone. The copy itself is made by the base Branch constructor,
    // and _branchBackEnd is not set here.
    public BranchFrontEnd([NotNull] BranchFrontEnd branchFrontEnd)
        : base(branchFrontEnd.PassThroughNonNull("branchFrontEnd"))
    {
    }

    // The CollectionChanged subscription is the route by which every later add, remove, replace
    // and reset of children reaches the back-end sync code.
    public BranchFrontEnd([NotNull] string name)
        : base(name.PassThroughNonNull("name"))
    {
        Nodes.CollectionChanged += NodesOnCollectionChanged;
    }

    // Present just to avoid warning CA1032
    protected BranchFrontEnd([NotNull] SerializationInfo info, StreamingContext context)
        : base(info.PassThroughNonNull("info"), context)
    {
    }

    // Assigning a different instance unmaps all children from the old back end and rebuilds them
    // under the new one; assigning null only unmaps.
    [Browsable(false)]
    [CanBeNull]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [PropertyBehavior(true)]
    public IBranchBackEnd BranchBackEnd
    {
        [Pure]
        get { return _branchBackEnd; }
        set
        {
            var oldValue = _branchBackEnd;
            // The field is stored before the change handler runs, so inside OnBranchBackEndChange
            // the property already returns the new back end and oldValue is the only handle on the
            // old one.
            _branchBackEnd = value;
            // The check compares references, so assigning the current back end again triggers no
            // rebuild.
            if (!ReferenceEquals(_branchBackEnd, oldValue))
            {
                OnBranchBackEndChange(oldValue);
            }
        }
    }

    // Returns a new instance built by the copy constructor.
    public override object Clone()
    {
        return DeepClone();
    }

    /// <exclude />
    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        info.RequiresNotNull("info");
        base.GetObjectData(info, context);
    }

    // Null gives false and the same instance gives true. Any difference in exact runtime type
    // gives false, so a subclass instance never equals a plain BranchFrontEnd; otherwise
    // Branch.ValueEquals decides.
    public bool ValueEquals(object other)
    {
        if (other == null)
        {
            return false;
        }
        if (ReferenceEquals(this, other))
        {
            return true;
        }
        // New additions in the inheritance hierarchy should change the following type compatibility test
        if (other.GetType() != GetType())
        {
            return false;
        }
        return ValueEquals((BranchFrontEnd) other);
    }

    // Assigning null through the setter runs OnBranchBackEndChange, which unmaps the children
    // under the old back end.
    protected override void Dispose(bool disposing)
    {
        if (!_disposed)
        {
            // This should shut down all the back end objects too
            BranchBackEnd = null;
            _disposed = true;
        }
        base.Dispose(disposing);
    }

    // Runs in two phases. First it unmaps every child from the old back end, and COM errors there
    // are dropped. Then it empties the new back end and adds each current child to it. attach is
    // false because the children got their rename handlers when they entered Nodes.
    protected virtual void OnBranchBackEndChange([CanBeNull] IBranchBackEnd oldValue)
    {
        List<Exception> exceptionList = null;

        if (oldValue != null)
        {
            try
            {
                // Break the connection for old back-end objects
                RemoveAllNodeBackEnds(oldValue);
            }
            // ReSharper disable once EmptyGeneralCatchClause
            catch (COMException)
            {
                // We cannot do anything with it
            }
        }

        // Now, add all nodes to the new back-end
        if (BranchBackEnd != null)
        {
            // Erase all back-end nodes
            try
            {
                // Emptied first so that the new back end holds only what the rebuild below adds. A
                // COM failure here is recorded, but the rebuild still runs.
                BranchBackEnd.RemoveAllNodes();
            }
            catch (COMException comException)
            {
                (exceptionList ?? (exceptionList = new List<Exception>())).Add(comException);
            }
            // ...and build from scratch
            OnNodesAddedInternal(Nodes, false, ref exceptionList);
        }

        if (exceptionList != null)
        {
            ExceptionUtilities.CheckExceptions(exceptionList);
        }
    }

    // Starts a fresh queue after the base bookkeeping; from now until OnLastUnlock, removals are
    // queued instead of being sent to the back end.
    protected override void OnFirstUnlock()
    {
        // ReSharper disable once ExceptionNotDocumented
        base.OnFirstUnlock();

        _removedNodes = new List<Node>();
    }

    // Replays each queued removal with detach false, so only back-end objects are touched and
    // event handlers stay as they are. Nodes re-added during the lock were already taken out of
    // the queue by OnNodeAdded, so only lasting removals reach the back end. The finally drops the
    // queue even if a replay error propagates.
    protected override void OnLastUnlock()
    {
        // ReSharper disable once ExceptionNotDocumented
        base.OnLastUnlock();

        try
        {
            if (BranchBackEnd != null)
            {
                List<Exception> exceptionList = null;

                foreach (Node node in _removedNodes)
                {
                    try
                    {
                        OnNodeRemoved(node, false);
                    }
                    catch (COMException comException)
                    {
                        (exceptionList ?? (exceptionList = new List<Exception>())).Add(comException);
                    }
                }

                if (exceptionList != null)
                {
                    ExceptionUtilities.CheckExceptions(exceptionList);
                }
            }
        }
        finally
        {
            // Immediately remove the removed nodes list
            _removedNodes = null;
        }
    }

    // Only checks the argument; the reading is done by the base class.
    protected override void ReadXmlElement(XmlReader reader)
    {
        reader.RequiresNotNull("reader");
        base.ReadXmlElement(reader);
    }

    // Checks the argument, then short-circuits on the same instance; all other comparison is left
    // to Branch.ValueEquals.
    protected bool ValueEquals([NotNull] BranchFrontEnd other)
    {
        other.RequiresNotNull("other");
        if (ReferenceEquals(other, this))
        {
            return true;
        }
        return base.ValueEquals(other);
    }

    protected override void WriteXmlElement(XmlWriter writer)
    {
        writer.RequiresNotNull("writer");
        base.WriteXmlElement(writer);
    }

    /// <summary>
    ///   Returns all nodes, combining contents for leaf and branch dictionaries.
    /// </summary>
    [NotNull]
    private IEnumerable<Node> NodesInDictionaries
    {
        // Lists leaves first, then branches. Nodes with empty names never appear here, because
        // both Add methods return before mapping them.
        get
        {
            return _leafBackEndDictionary.Keys.Cast<Node>().Concat(_branchBackEndDictionary.Keys);
        }
    }

    // Creates a back-end branch named after the child, maps the child to it, then has the child
    // fill it from its own Nodes, so a subtree is built top-down. Example: adding branch "A" that
    // holds leaf "x" calls AddBranch("A") here, then AddLeaf("x") on the returned object inside
    // the child. An empty name makes no back-end call; the child is mapped later, when a rename
    // fires NodeOnPropertyChanged.
    private void AddBranchBackEnd([NotNull] BranchFrontEnd branch)
    {
        string name = branch.Name;
        // ReSharper disable once AssignNullToNotNullAttribute
        if (String.IsNullOrEmpty(name))
        {
            return;
        }
        IBranchBackEnd branchBackEnd = BranchBackEnd.AddBranch(name);
        // The field is set directly, not through the setter, so the child's nodes are built once,
        // by the recursive build below.
        // ReSharper disable once AssignmentToNonVolatileField
        branch._branchBackEnd = branchBackEnd;
        // ReSharper disable once PossibleNullReferenceException
        _branchBackEndDictionary.AddNew(branch, branchBackEnd);

        // Recursive build
        branch.OnAllNodesAdded();
    }

    // Same pattern as AddBranchBackEnd but with no recursion. The leaf's back end is set through
    // its property, so LeafFrontEnd.OnLeafBackEndChange runs.
    private void AddLeafBackEnd([NotNull] LeafFrontEnd leaf)
    {
        string name = leaf.Name;
        // ReSharper disable once AssignNullToNotNullAttribute
        if (String.IsNullOrEmpty(name))
        {
            return;
        }
        ILeafBackEnd leafBackEnd = BranchBackEnd.AddLeaf(name);
        // ReSharper disable once AssignmentToNonVolatileField
        leaf.LeafBackEnd = leafBackEnd;
        // ReSharper disable once PossibleNullReferenceException
        _leafBackEndDictionary.AddNew(leaf, leafBackEnd);
    }

    // A rename is handled in two steps: the Changing event removes the back-end object under the
    // old name, and the Changed event adds one under the new name.
    private void AttachNode([NotNull] Node newNode)
    {
        newNode.PropertyChanging += NodeOnPropertyChanging;
        newNode.PropertyChanged += NodeOnPropertyChanged;
    }

    [NotNull]
    private BranchFrontEnd DeepClone()
    {
        return new BranchFrontEnd(this);
    }

    // Walks the nodes mapped in the two dictionaries, not the Nodes collection.
    private void DetachAllNodes()
    {
        NodesInDictionaries.ForAll(DetachNode);
    }

    private void DetachNode([NotNull] Node oldNode)
    {
        // ReSharper disable once DelegateSubtraction
        oldNode.PropertyChanging -= NodeOnPropertyChanging;
        // ReSharper disable once DelegateSubtraction
        oldNode.PropertyChanged -= NodeOnPropertyChanged;
    }

    // Re-maps the renamed child under its new name after NodeOnPropertyChanging has removed the
    // old mapping. A rename to an empty string returns inside the Add method and leaves the child
    // unmapped. Other property names are ignored.
    private void NodeOnPropertyChanged([NotNull] object sender, [NotNull] PropertyChangedEventArgs propertyChangedEventArgs)
    {
        Node node = (Node) sender;

        switch (propertyChangedEventArgs.PropertyName)
        {
           case nameof(Node.Name):

                if (BranchBackEnd != null)
                {
                    if (node.IsLeaf)
                    {
                        AddLeafBackEnd((LeafFrontEnd) node);
                    }
                    else
                    {
                        AddBranchBackEnd((BranchFrontEnd) node);
                    }
                }

                break;
        }
    }

    // Runs before the new name is stored, so the Remove method passes the old name to the back
    // end. A child that was never mapped returns early at the dictionary check.
    private void NodeOnPropertyChanging([NotNull] object sender, [NotNull] PropertyChangingEventArgs propertyChangingEventArgs)
    {
        Node node = (Node) sender;

        switch (propertyChangingEventArgs.PropertyName)
        {
           case nameof(Node.Name):

                if (BranchBackEnd != null)
                {
                    if (node.IsLeaf)
                    {
                        RemoveLeafBackEnd((LeafFrontEnd) node);
                    }
                    else
                    {
                        RemoveBranchBackEnd((BranchFrontEnd) node);
                    }
                }

                break;
        }
    }

    // Add and Remove attach or detach handlers and sync the back end. Replace runs both, in that
    // order. Reset tears everything down and rebuilds from the current Nodes. Move is ignored,
    // because the back-end calls here take only names and no positions.
    private void NodesOnCollectionChanged([NotNull] object sender, [NotNull] NotifyCollectionChangedEventArgs notifyCollectionChangedEventArgs)
    {
        switch (notifyCollectionChangedEventArgs.Action)
        {
            case NotifyCollectionChangedAction.Add:

                var newNodes = notifyCollectionChangedEventArgs.NewItems.Cast<Node>();
                OnNodesAdded(newNodes);
                break;

            case NotifyCollectionChangedAction.Remove:

                var oldNodes = notifyCollectionChangedEventArgs.OldItems.Cast<Node>();
                OnNodesRemoved(oldNodes);
                break;

            case NotifyCollectionChangedAction.Replace:

                var oldItems = notifyCollectionChangedEventArgs.OldItems.Cast<Node>();
                var newItems = notifyCollectionChangedEventArgs.NewItems.Cast<Node>();
                OnNodesReplaced(oldItems, newItems);
                break;

            case NotifyCollectionChangedAction.Reset:
                OnNodesReset();
                break;

            default:
                // Reached only for an Action value that none of the cases above handles.
                throw new ArgumentException(@"Invalid action", "notifyCollectionChangedEventArgs.Action");

            case NotifyCollectionChangedAction.Move:
                // Just ignore
                break;
        }
    }

    [UsedImplicitly]
    [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Object invariant")]
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "Object invariant")]
    private void ObjectInvariant()
    {
    }

    // Called on a child branch right after its parent has set its back end directly. It only
    // creates back-end objects for the child's existing nodes and does not attach handlers again.
    private void OnAllNodesAdded()
    {
        List<Exception> exceptionList = null;
        OnNodesAddedInternal(Nodes, false, ref exceptionList);
        if (exceptionList != null)
        {
            ExceptionUtilities.CheckExceptions(exceptionList);
        }
    }

    // Handlers are removed before unmapping. After a Reset, the dictionaries, not Nodes, still
    // hold the former children.
    private void OnAllNodesRemoved()
    {
        DetachAllNodes();
        if (BranchBackEnd != null)
        {
            RemoveAllNodeBackEnds(BranchBackEnd);
        }
    }

    // Handlers are attached before the back-end check, so renames are tracked whether or not a
    // back end exists. A node that is neither leaf nor branch gets no back-end object.
    private void OnNodeAdded([NotNull] Node newNode, bool attach)
    {
        if (attach)
        {
            AttachNode(newNode);
        }
        if (BranchBackEnd == null)
        {
            return;
        }
        // ReSharper disable once PossibleNullReferenceException
        if (IsLocked && _removedNodes.Remove(newNode))
        {
            // The node was just changed in a simulated transaction; no back-end changes needed
            return;
        }
        if (newNode.IsLeaf)
        {
            var leaf = (LeafFrontEnd) newNode;
            AddLeafBackEnd(leaf);
        }
        else if (newNode.IsBranch)
        {
            var branch = (BranchFrontEnd) newNode;
            AddBranchBackEnd(branch);
        }
    }

    private void OnNodesAdded([NotNull] IEnumerable<Node> newItems)
    {
        List<Exception> exceptionList = null;
        OnNodesAddedInternal(newItems, true, ref exceptionList);
        if (exceptionList != null)
        {
            ExceptionUtilities.CheckExceptions(exceptionList);
        }
    }

    // Each node gets its own try, so one COM failure does not skip the rest. The list is created
    // on the first failure only, so a null list means every call succeeded; other exception types
    // propagate at once.
    private void OnNodesAddedInternal([NotNull] IEnumerable<Node> newItems, bool attach, [CanBeNull] [ElementsNotNull] ref List<Exception> exceptionList)
    {
        foreach (var newNode in newItems)
        {
            try
            {
                OnNodeAdded(newNode, attach);
            }
            catch (COMException comException)
            {
                (exceptionList ?? (exceptionList = new List<Exception>())).Add(comException);
            }
        }
    }

    // While locked, the node is queued and the back end is left alone. If the same node comes back
    // before OnLastUnlock, OnNodeAdded cancels the queued entry. Example: removing leaf "x" and
    // adding it again under one lock makes neither a RemoveLeaf nor an AddLeaf call.
    private void OnNodeRemoved([NotNull] Node oldNode, bool detach)
    {
        if (detach)
        {
            DetachNode(oldNode);
        }
        if (BranchBackEnd == null)
        {
            return;
        }
        // ReSharper disable once PossibleNullReferenceException
        if (IsLocked)
        {
            // A transaction is in effect; save the node for possible re-creation inside OnLastUnlock
            _removedNodes.Add(oldNode);
            return;
        }
        if (oldNode.IsLeaf)
        {
            RemoveLeafBackEnd((LeafFrontEnd) oldNode);
        }
        else if (oldNode.IsBranch)
        {
            RemoveBranchBackEnd((BranchFrontEnd) oldNode);
        }
    }

    private void OnNodesRemoved([NotNull] IEnumerable<Node> oldItems)
    {
        List<Exception> exceptionList = null;
        OnNodesRemovedInternal(oldItems, true, ref exceptionList);
        if (exceptionList != null)
        {
            ExceptionUtilities.CheckExceptions(exceptionList);
        }
    }

    private void OnNodesRemovedInternal([NotNull] IEnumerable<Node> oldItems, bool detach, [CanBeNull] [ElementsNotNull] ref List<Exception> exceptionList)
    {
        foreach (var oldNode in oldItems)
        {
            try
            {
                OnNodeRemoved(oldNode, detach);
            }
            catch (COMException comException)
            {
                (exceptionList ?? (exceptionList = new List<Exception>())).Add(comException);
            }
        }
    }

    // Removal runs before addition, so the old name is released on the back end before a new node,
    // possibly with the same name, is added. Failures from both passes go into one list.
    private void OnNodesReplaced([NotNull] IEnumerable<Node> oldItems, [NotNull] IEnumerable<Node> newItems)
    {
        List<Exception> exceptionList = null;
        OnNodesRemovedInternal(oldItems, true, ref exceptionList);
        OnNodesAddedInternal(newItems, true, ref exceptionList);
        if (exceptionList != null)
        {
            ExceptionUtilities.CheckExceptions(exceptionList);
        }
    }

    // A COM failure during teardown starts the list, and the rebuild still runs, attaching every
    // node now in Nodes.
    private void OnNodesReset()
    {
        List<Exception> exceptionList = null;

        try
        {
            OnAllNodesRemoved();
        }
        catch (COMException comException)
        {
            exceptionList = new List<Exception> {comException};
        }
        OnNodesAddedInternal(Nodes, true, ref exceptionList);
        if (exceptionList != null)
        {
            ExceptionUtilities.CheckExceptions(exceptionList);
        }
    }

    // Takes the back end as a parameter because, when called from OnBranchBackEndChange, the
    // property already points at the new one. When unlocked, it nulls each mapped child's back
    // end; for a branch this runs its own OnBranchBackEndChange and unmaps its subtree. It then
    // clears both dictionaries and empties the given back end. When locked, it only queues the
    // mapped nodes and leaves the dictionaries and back end until OnLastUnlock.
    private void RemoveAllNodeBackEnds([NotNull] IBranchBackEnd branchBackEnd)
    {
        if (IsLocked)
        {
            // A transaction is in effect; save all nodes for possible merge inside OnLastUnlock
            foreach (Node node in NodesInDictionaries)
            {
                _removedNodes.Add(node);
            }
            return;
        }
        // ReSharper disable once PossibleNullReferenceException
        foreach (BranchFrontEnd branch in _branchBackEndDictionary.Keys)
        {
            // ReSharper disable once AssignmentToNonVolatileField
            branch.BranchBackEnd = null;
        }
        _branchBackEndDictionary.Clear();
        foreach (LeafFrontEnd leaf in _leafBackEndDictionary.Keys)
        {
            // ReSharper disable once AssignmentToNonVolatileField
            leaf.LeafBackEnd = null;
        }
        _leafBackEndDictionary.Clear();
        // Assumption - the back end is a BranchBackEnd too!
        // ReSharper disable once ExceptionNotDocumented
        branchBackEnd.RemoveAllNodes();
    }

    // The dictionary check skips children that were never mapped, such as ones with empty names.
    // Clearing the child's back end in the finally goes through its setter, which unmaps the
    // child's own subtree as well.
    private void RemoveBranchBackEnd([NotNull] BranchFrontEnd branch)
    {
        // Simple algorithm unless the branch did not have a non-empty name...
        if (!_branchBackEndDictionary.ContainsKey(branch))
        {
            return;
        }
        try
        {
            // ReSharper disable once AssignNullToNotNullAttribute
            BranchBackEnd.RemoveBranch(branch.Name);
        }
        finally
        {
            // ensure that, even when there's an exception, we will disconnect
            _branchBackEndDictionary.RemoveExisting(branch);
            // ReSharper disable once AssignmentToNonVolatileField
            branch.BranchBackEnd = null;
        }
    }

    // Same scheme as RemoveBranchBackEnd. The name sent to RemoveLeaf is the one the leaf was
    // mapped under, because NodeOnPropertyChanging runs before a rename is stored.
    private void RemoveLeafBackEnd([NotNull] LeafFrontEnd leaf)
    {
        // Simple algorithm unless the leaf did not have a non-empty name...
        if (!_leafBackEndDictionary.ContainsKey(leaf))
        {
            return;
        }

        try
        {
            // ReSharper disable once AssignNullToNotNullAttribute
            BranchBackEnd.RemoveLeaf(leaf.Name);
        }
        finally
        {
            // ensure that, even when there's an exception, we will disconnect
            _leafBackEndDictionary.RemoveExisting(leaf);
            // ReSharper disable once AssignmentToNonVolatileField
            leaf.LeafBackEnd = null;
        }
    }
}

} // namespace BriviNex.BaseLib.ObjectSpace
