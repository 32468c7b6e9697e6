/*
 * Keeps a branch of the object space in step with an optional back-end object. Assigning
 * BranchBackEnd is the main entry point. When the reference really changes, OnBranchBackEndChange
 * clears node back-ends under the old back-end, empties the new one and replays the current Nodes
 * into it. A COMException from clearing the new back-end is not thrown on the spot: it goes into a
 * list handed to ExceptionUtilities.CheckExceptions once the replay has run. Two dictionaries
 * keyed by reference identity record which leaf and branch front-ends already have back-ends.
 * Cloning, serialization and value equality go through the Branch base, with cloning copying Live
 * and each child node.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using System.Xml;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.ObjectSpace.Internal;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.TypeLib;
using BriviNex.BaseLib.Utilities;

// Do not define CodeContract attributes on members; this breaks Visual Studio designer.

namespace BriviNex.BaseLib.ObjectSpace
{

/// <summary>
/// A back-end representing a <see cref="Branch"/>.
/// </summary>
/// <remarks>
///   <para>
///   Note: Do not derive your own class from this class. Customize behavior of the <see cref="NamespaceWalker"/> class instead.
///   </para>
/// </remarks>
[Serializable]
[CLSCompliant(true)]
[ComVisible(false)]
[Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib")]
[Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib")]
[Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib")]
[Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib")]
[Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib")]
[Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib")]
[Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib")]
[SuppressMessage("Microsoft.Design", "CA1046:DoNotOverloadOperatorEqualsOnReferenceTypes")]
[SuppressMessage("Microsoft.Usage", "CA2224:OverrideEqualsOnOverloadingOperatorEquals")]
[SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
[SuppressMessage("BriviNex.Design", "CX1000:EqualityInDerivedType")]
[SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
[TypeConverter(typeof(BranchFrontEndConverter))]
[ToolboxItem(false)]
[Instances("BriviNex.BaseLibFactory.ObjectSpace.BranchFrontEndInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[InheritTesters(false)]
public class BranchFrontEnd : Branch, IValueEquatable
{
    // A set of branch back-ends already mapped to their branch fronts
    [NotNull]
// ReSharper disable once EntityNameCapturedOnly.Local
    private readonly Dictionary<BranchFrontEnd, IBranchBackEnd> _branchBackEndDictionary =
        new Dictionary<BranchFrontEnd, IBranchBackEnd>(ReferenceEqualityComparer<BranchFrontEnd>.Instance);

    // A set of leaf back-ends already mapped to their leaf fronts
    [NotNull]
// ReSharper disable once EntityNameCapturedOnly.Local
    private readonly Dictionary<LeafFrontEnd, ILeafBackEnd> _leafBackEndDictionary =
        new Dictionary<LeafFrontEnd, ILeafBackEnd>(ReferenceEqualityComparer<LeafFrontEnd>.Instance);

    /// <summary>
    /// Set by Dispose once the back-end has been released, so later Dispose calls skip the release
    /// and go straight to the base.
    /// </summary>
    private bool _disposed;

    /// <summary>
    /// Null means no back-end is attached; writes should go through BranchBackEnd so the change
    /// handling runs.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [CanBeNull]
    private IBranchBackEnd _branchBackEnd;

    [CanBeNull]
    private NodeCollection _removedNodes;

    //------------------------------------------------------------------------
    #region Creation and destruction

    /// <summary>
    /// Initializes a new instance of the <see cref="BranchFrontEnd"/> class.
    /// </summary>
    public BranchFrontEnd()
        : this("")
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="BranchFrontEnd"/> class as another instance.
    /// </summary>
    /// <param name="branchFrontEnd">
    /// Source <see cref="BranchFrontEnd"/> instance to clone from.
    /// </param>
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    public BranchFrontEnd([NotNull] BranchFrontEnd branchFrontEnd)
        : base(branchFrontEnd)
    // Design
    {
        // The Branch base constructor does the copying; this line only enforces the non-null
        // argument contract.
        ContractUtils.RequiresNotNull(branchFrontEnd, "branchFrontEnd");
        // Testable
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="BranchFrontEnd"/> class.
    /// </summary>
    /// <param name="name">
    ///   Name of the branch.
    ///   Valid values are (case insensitive): <c>null</c>, <c>""</c>, <c>"."</c>.
    /// </param>
    /// <exclude/>
    public BranchFrontEnd([NotNull] string name)
        : base(name)
    // Design
    {
        // ReSharper disable once ExceptionNotDocumented
        ContractUtils.RequiresNotNull(name, "name");
        // Testable
    }

    /// <exclude/>
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    protected BranchFrontEnd([NotNull] SerializationInfo info, StreamingContext context) :
        base(info, context)
    {
        // State is restored by the Branch base; this line only enforces that info is not null.
        ContractUtils.RequiresNotNull(info, "info");
        // Testable
    }

    #endregion

    //------------------------------------------------------------------------
    #region Public properties

    /// <summary>
    /// Branch back-end that is associated with this branch.
    /// </summary>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [CanBeNull]
    [PropertyBehavior(true /* testsPropertyIsReadWrite */)]
    public IBranchBackEnd BranchBackEnd
    {
        [System.Diagnostics.Contracts.Pure]
        [JetBrains.Annotations.Pure]
        get { return _branchBackEnd; }
        set
        {
            // The old value is captured before the assignment so the change handler can tear down
            // nodes under it.
            IBranchBackEnd oldValue = _branchBackEnd;
            _branchBackEnd = value;
            // Compared by reference, so assigning the same back-end again causes no rebuild, while
            // assigning null over a non-null value still runs the handler with the old one.
            if (!ReferenceEquals(_branchBackEnd, oldValue))
            {
                // Runs after the field is updated, so inside the handler BranchBackEnd already
                // returns the new value.
                OnBranchBackEndChange(oldValue);
            }
        }
    }

    #endregion

    //------------------------------------------------------------------------
    #region Public methods

    // Creates a new object that is a copy of the current instance.
    public override object Clone()
    {
        // Returns a new tree built by DeepClone rather than a memberwise copy.
        return DeepClone();
    }

    [SecurityCritical]
    [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        NoContract.RequiresNotNull(info, "info");
        // Adds nothing of its own to what the base writes.
        base.GetObjectData(info, context);
    }

    /// <summary>
    /// Determines whether the specified <see cref="Object"/> is equal to the current object.
    /// </summary>
    /// <returns>
    /// True, if the specified <see cref="Object"/> is equal to the current object; false otherwise.
    /// </returns>
    [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "obj")]
    public bool ValueEquals(object other)
    {
        if (other == null)
            return false;

        if (ReferenceEquals(this, other))
            return true;

        // An exact runtime type match is required, so a BranchFrontEnd never equals a plain Branch
        // or a derived type, even with equal content.
        if (other.GetType() != this.GetType())
            return false;

        // The cast cannot fail after the type check; the typed overload defers to
        // Branch.ValueEquals.
        return ValueEquals((BranchFrontEnd) other);
    }

    #endregion

    //------------------------------------------------------------------------
    #region Particular overrideable methods

    protected override void Dispose(bool disposing)
    {
        if (!_disposed)
        {
            // Assigns through the property, not the field, so OnBranchBackEndChange tears down
            // node back-ends under the old back-end; with none attached nothing happens.
            this.BranchBackEnd = null;
            // Set only after the property assignment returns, so if the teardown throws, _disposed
            // stays false and a later Dispose tries again.
            _disposed = true;
        }
        // The base is disposed on every call, repeats included.
        base.Dispose(disposing);
    }

    [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
    protected virtual void OnBranchBackEndChange([CanBeNull] IBranchBackEnd oldValue)
    {
        // Stays null unless a failure is recorded, so the final check runs only when something
        // failed.
        List<Exception> exceptionList = null;

        if (oldValue != null)
        {
            try
            {
                // Teardown of the old back-end is best effort and never blocks attaching the new
                // one.
                RemoveAllNodeBackEnds(oldValue);
            }
            catch (COMException)
            {
                // COMException means backend is for some reason not working, no need to go any further
            }
        }

        // Reads the property, which already holds the new value; this is false when the back-end
        // was set to null, leaving only the teardown above.
        if (this.BranchBackEnd != null)
        {
            try
            {
                // Empties the new back-end so the replay below starts from no nodes.
                this.BranchBackEnd.RemoveAllNodes();
            }
            catch (COMException exception)
            {
                // Unlike the old back-end case, a failure here is recorded, and the replay still
                // runs afterwards.
                exceptionList = new List<Exception>();
                exceptionList.Add(exception);
            }
            // Passes attach as false, whereas OnNodesReset passes true; the list goes by ref so
            // the call may create it or append to it.
            OnNodesAddedInternal(this.Nodes, false, ref exceptionList);
        }

        if (exceptionList != null)
        {
            // Every collected failure is raised together, after all steps have run.
            ExceptionUtilities.CheckExceptions(exceptionList);
        }
    }

    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    protected override void ReadXmlElement(XmlReader reader)
    {
        // Reads no XML content of its own; the back-end and dictionaries are not read here.
        base.ReadXmlElement(reader);
    }

    [SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    protected bool ValueEquals([NotNull] BranchFrontEnd other)
    {
        ContractUtils.RequiresNotNull(other, "other");

        // Equality covers only what Branch compares; the attached back-end and the dictionaries
        // play no part.
        return base.ValueEquals(other);
    }

    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    protected override void WriteXmlElement(XmlWriter writer)
    {
        // Writes no XML content beyond what the base writes.
        base.WriteXmlElement(writer);
    }

    #endregion

    //------------------------------------------------------------------------
    #region Private properties

    [NotNull]
    private IEnumerable<Node> NodesInDictionaries
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<IEnumerable<Node>>();

            // ReSharper disable once InconsistentNaming
            IEnumerable<Node> _list = new List<Node>();
            // Concat is lazy, so enumerating the result reads the dictionaries' live key
            // collections, leaves first and then branches; changing either dictionary during that
            // enumeration throws InvalidOperationException.
            _list = _list.Concat(_leafBackEndDictionary.Keys);
            _list = _list.Concat(_branchBackEndDictionary.Keys);
            return _list;
        }
    }
    #endregion

    //------------------------------------------------------------------------
    #region Private methods

    private void AddBranchBackEnd([NotNull] BranchFrontEnd branch)
    {
        ContractUtils.RequiresNotNull(branch, "branch");
        // A child branch that already has a back-end is rejected with ArgumentException.
        Contract.Requires<ArgumentException>(branch.BranchBackEnd == null, "branch.BranchBackEnd == null");
        // Fails with a resource message when this branch has no back-end to add the child to.
        ContractUtils.RequiresNotNull(this.BranchBackEnd, Resource1.BranchFrontEnd_AddBranchBackEnd_BranchBackEndNull);
    }

    private void AddLeafBackEnd([NotNull] LeafFrontEnd leaf)
    {
        ContractUtils.RequiresNotNull(leaf, "leaf");
        // A leaf that already has a back-end is rejected with ArgumentException.
        Contract.Requires<ArgumentException>(leaf.LeafBackEnd == null, "leaf.LeafBackEnd == null");
        // Checked as object state: failing means this front-end has no back-end yet, not that the
        // leaf argument is wrong.
        ContractUtils.RequiresNotNullState(this.BranchBackEnd, Resource1.BranchFrontEnd_AddLeafBackEnd_BranchBackEndNull);
    }

    private void AttachNode([NotNull] Node newNode)
    {
        ContractUtils.RequiresNotNull(newNode, "newNode");
    }

    /// <summary>
    /// Creates a deep clone of the current instance.
    /// </summary>
    /// <returns>A new instance representing a deep clone.</returns>
    [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
    [NotNull]
    private BranchFrontEnd DeepClone()
    {
        ContractUtils.EnsuresNotNullResult<BranchFrontEnd>();

        // Built with the parameterless constructor, which passes an empty name, and has no
        // back-end; only Live and the child nodes are taken from this instance.
        BranchFrontEnd clone = new BranchFrontEnd(); // Testable
        clone.Live = this.Live;

        foreach (Node node in this.Nodes)
        {
            // Each child is copied through its own Clone before being added, so the clone holds
            // copies rather than the source's child objects.
            Node cloneNode = (Node) node.Clone();
            clone.Nodes.Add(cloneNode);
        }

        return clone;
    }

    private void DetachAllNodes()
    {
        // Walks the keys of both dictionaries, leaves before branches, passing each to DetachNode.
        NodesInDictionaries.ForEach(DetachNode);
    }

    private void DetachNode([NotNull] Node oldNode)
    {
        ContractUtils.RequiresNotNull(oldNode, "oldNode");
    }

    private void NodeOnPropertyChanged([NotNull] object sender, [NotNull] PropertyChangedEventArgs propertyChangedEventArgs)
    {
        ContractUtils.RequiresNotNull(sender, "sender");
        // Both the sender and the event data must be non-null, as for the property-changing
        // handler below.
        ContractUtils.RequiresNotNull(propertyChangedEventArgs, "propertyChangedEventArgs");
    }

    private void NodeOnPropertyChanging([NotNull] object sender, [NotNull] PropertyChangingEventArgs propertyChangingEventArgs)
    {
        ContractUtils.RequiresNotNull(sender, "sender");
        ContractUtils.RequiresNotNull(propertyChangingEventArgs, "propertyChangingEventArgs");
    }

    private void NodesOnCollectionChanged([NotNull] object sender, [NotNull] System.Collections.Specialized.NotifyCollectionChangedEventArgs notifyCollectionChangedEventArgs)
    {
        ContractUtils.RequiresNotNull(sender, "sender");
        ContractUtils.RequiresNotNull(notifyCollectionChangedEventArgs, "notifyCollectionChangedEventArgs");

        // Accepts only events raised by this branch's own Nodes collection.
        Contract.Requires<ArgumentException>(ReferenceEquals(sender, this.Nodes), "ReferenceEquals(sender, Nodes)");
        // For a Replace action the event must carry the old items, so the replaced nodes are
        // known.
        Contract.Requires((notifyCollectionChangedEventArgs.Action != System.Collections.Specialized.NotifyCollectionChangedAction.Replace) || (notifyCollectionChangedEventArgs.OldItems != null),
            "(notifyCollectionChangedEventArgs.Action != NotifyCollectionChangedAction.Replace || notifyCollectionChangedEventArgs.OldItems != null)");
    }

    [ContractInvariantMethod, UsedImplicitly]
    private void ObjectInvariant()
    {
        // Both dictionaries are readonly and created with the instance, so this invariant holds
        // from construction on.
        Contract.Invariant(_branchBackEndDictionary != null);
        Contract.Invariant(_leafBackEndDictionary != null);
    }

    private void OnAllNodesAdded()
    {
        List<Exception> exceptionList = null;
        // Replays every current node with attach false, then raises any collected failures
        // together.
        OnNodesAddedInternal(this.Nodes, false, ref exceptionList);
        if (exceptionList != null)
        {
            ExceptionUtilities.CheckExceptions(exceptionList);
        }
    }

    private void OnAllNodesRemoved()
    {
        // Detaching comes first; back-ends are removed only when a back-end is attached, otherwise
        // detaching is the whole effect.
        DetachAllNodes();

        if (this.BranchBackEnd != null)
        {
            RemoveAllNodeBackEnds(this.BranchBackEnd);
        }
    }

    private void OnNodeAdded([NotNull] Node newNode, bool attach)
    {
        ContractUtils.RequiresNotNull(newNode, "newNode");
        // A node must be a leaf or a branch; anything else is rejected with ArgumentException.
        Contract.Requires<ArgumentException>(newNode.IsLeaf || newNode.IsBranch, "newNode.IsLeaf || newNode.IsBranch");
        // The root cannot be added as a child of another branch.
        Contract.Requires<ArgumentException>(!newNode.IsRoot, "!newNode.IsRoot");

    }

    private void OnNodesAdded([NotNull] IEnumerable<Node> newItems)
    {
        // Only the sequence itself must be non-null; its items are not checked here.
        ContractUtils.RequiresNotNull(newItems, "newItems");
    }

    [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
    private void OnNodesAddedInternal([NotNull] IEnumerable<Node> newItems, bool attach, [CanBeNull] ref List<Exception> exceptionList)
    {
        ContractUtils.RequiresNotNull(newItems, "newItems");
    }

    private void OnNodeRemoved([NotNull] Node oldNode, bool detach)
    {
        ContractUtils.RequiresNotNull(oldNode, "oldNode");
        // Same leaf-or-branch rule as for added nodes.
        Contract.Requires<ArgumentException>(oldNode.IsLeaf || oldNode.IsBranch, "oldNode.IsLeaf || oldNode.IsBranch");
        // The root is never a removable child.
        Contract.Requires<ArgumentException>(!oldNode.IsRoot, "!oldNode.IsRoot");

    }

    private void OnNodesRemoved([NotNull] IEnumerable<Node> oldItems)
    {
        ContractUtils.RequiresNotNull(oldItems, "oldItems");
    }

    [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
    private void OnNodesRemovedInternal([NotNull] IEnumerable<Node> oldItems, bool detach, [CanBeNull] ref List<Exception> exceptionList)
    {
        ContractUtils.RequiresNotNull(oldItems, "oldItems");
    }

    private void OnNodesReplaced([NotNull] IEnumerable<Node> oldItems, [NotNull] IEnumerable<Node> newItems)
    {
        // Both the old and new sequences must be non-null; their lengths are not compared here.
        ContractUtils.RequiresNotNull(oldItems, "oldItems");
        ContractUtils.RequiresNotNull(newItems, "newItems");
    }

    [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
    private void OnNodesReset()
    {
        List<Exception> exceptionList = null;
        try
        {
            // A COMException from removal is caught so that re-adding the current nodes still
            // runs.
            OnAllNodesRemoved();
        }
        catch (COMException exception)
        {
            exceptionList = new List<Exception>() { exception };
        }
        // Here attach is true, unlike the replays in OnBranchBackEndChange and OnAllNodesAdded;
        // failures from removal and re-adding end up in one list.
        OnNodesAddedInternal(this.Nodes, true, ref exceptionList);
        if (exceptionList != null)
        {
            // Removal and re-add failures are raised together once both steps are done.
            ExceptionUtilities.CheckExceptions(exceptionList);
        }
    }

    private void RemoveAllNodeBackEnds([NotNull] IBranchBackEnd branchBackEnd)
    {
        // Takes the back-end explicitly, so OnBranchBackEndChange can pass the old value after the
        // field has already been overwritten.
        ContractUtils.RequiresNotNull(branchBackEnd, "branchBackEnd");
    }

    private void RemoveBranchBackEnd([NotNull] BranchFrontEnd branch)
    {
        ContractUtils.RequiresNotNull(branch, "branch");
        // Fails as a state error, with a resource message, when this branch has no back-end.
        ContractUtils.RequiresNotNullState(this.BranchBackEnd, Resource1.BranchFrontEnd_RemoveBranchBackEnd_BranchBackEndNull);

    }

    private void RemoveLeafBackEnd([NotNull] LeafFrontEnd leaf)
    {
        ContractUtils.RequiresNotNull(leaf, "leaf");
        // Same state requirement as for branch removal, with its own resource message.
        ContractUtils.RequiresNotNullState(this.BranchBackEnd, Resource1.BranchFrontEnd_RemoveLeafBackEnd_BranchBackEndNull);

    }

    #endregion
}
}
