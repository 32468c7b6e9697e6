using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Text;
using System.Threading;
using System.Xml;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Graphs;
using BriviNex.BaseLib.Graphs.Internal;
using BriviNex.BaseLib.Runtime.Serialization;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Widgets;
using BriviNex.BaseLib.Xml.Extensions;

namespace BriviNex.BaseLib.NodeSpace;

/// <summary>
/// Represents a node in the node space.
/// </summary>
/// <remarks>
/// <para>
/// The node is a virtual component in a node space.
/// </para>
/// <para>
/// In OPC UA, OPC DA 3.00 and OPC XML-DA, the node is analogous to the <em>browse element</em>.
/// </para>
/// <para>
/// There are two types of nodes: <em>Leaf</em> node represents a single virtual component, and
/// <em>Branch</em> node is a container for other nodes.
/// </para>
/// <para>
/// The <c>Node</c> class is not intended to be used directly; it implements the basic properties and
/// functionality that are common to the derived node classes, e.g. for browsing and browse filtering.
/// </para>
/// </remarks>
/// <threadsafety static="true" instance="true" />
/// <seealso cref="NodeCollection"/>
[Description("Implements a node in the node space.")]
[Serializable]
[DisplayName("Node")]
[ToolboxItem(false)]
[DesignTimeVisible(false)]
[PropertyTab("System.Windows.Forms.Design.EventsTab, System.Windows.Forms, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089", PropertyTabScope.Component)]
[CLSCompliant(true)]
[ComVisible(false)]
[Designable]
[ExceptionContractAnnotation(true)]
[Instances("BriviNex.BaseLibFactory.NodeSpace.NodeInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[InheritTesters(false)]
[Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public class Node: Widget, IEnumerable<Node>, INode, INotifyPropertyChanged, INotifyPropertyChanging, ITreeTraversable<Node>, ITreeTraversable
{
    #region Private Fields

    // This counts nested Lock calls and is changed only through Interlocked so that concurrent
    // Lock and Unlock calls stay consistent. It is not part of equality, hashing, copying or
    // serialization.
    private int _lockCount;
    // The name is never null. The constructors and the Name setter reject null, and
    // ObjectInvariant asserts it.
    [JetBrains.Annotations.NotNull]
    private string _name;
    // The collection is created once per instance, owned by this node as parent, and never
    // replaced after construction. Clear and ResetNodes empty it in place.
    [JetBrains.Annotations.NotNull]
    [JetBrains.Annotations.ItemNotNull]
    private readonly NodeCollection _nodes;

    #endregion

    #region Public Static Operators

    /// <summary>
    /// Tests whether two node instances are equal.
    /// </summary>
    /// <param name="left">
    /// The first instance to compare.
    /// </param>
    /// <param name="right">
    /// The second instance to compare.
    /// </param>
    /// <returns>
    /// <c>True</c> if the two node instances are equal; <c>false</c> otherwise.
    /// </returns>
    [ThrowsNothing]
    public static bool operator ==([JetBrains.Annotations.CanBeNull] Node left,
        [JetBrains.Annotations.CanBeNull] Node right)
    {
        // This goes through the static object.Equals, which handles null on either side before
        // calling the overridden Equals. Two nulls compare equal, and null never equals an
        // instance.
        return Equals(left, right);
    }

    /// <summary>
    /// Tests whether two node instances are different.
    /// </summary>
    /// <param name="left">
    /// The first instance to compare.
    /// </param>
    /// <param name="right">
    /// The second instance to compare.
    /// </param>
    /// <returns>
    /// <c>True</c> if the two node instances are different; <c>false</c> otherwise.
    /// </returns>
    [ThrowsNothing]
    public static bool operator !=([JetBrains.Annotations.CanBeNull] Node left,
        [JetBrains.Annotations.CanBeNull] Node right)
    {
        // This is defined as the exact negation of the equality operator, so the two operators
        // never disagree.
        return !Equals(left, right);
    }

    #endregion

    #region Construction

    /// <summary>
    /// Initializes a new instance of the <see cref="Node"/> class.
    /// </summary>
    [ThrowsNothing]
    public Node()
    : this("")
    {
    }
    /// <summary>
    /// Initializes a new instance of the <see cref="Node"/> class.
    /// </summary>
    /// <param name="name">
    /// The name.
    /// </param>
    [Throws(typeof(ArgumentNullException))]
    public Node([JetBrains.Annotations.NotNull] string name)
    {
        // Check parameters
        Always.RequiresNotNull(name, nameof(name));

        // Store parameters
        _name = name;

        // Do initialization
        _nodes = CreateNodes();
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="Node"/> class.
    /// </summary>
    /// <param name="info">
    /// The information.
    /// </param>
    /// <param name="context">
    /// The context.
    /// </param>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(SerializationException))]
    protected Node([JetBrains.Annotations.NotNull] SerializationInfo info, StreamingContext context)
    : base(Always.PassThroughNonNull(info, nameof(info)), context)
    {
        // The key names match those written by GetObjectData, so renaming Name, Nodes or State
        // breaks reading of previously serialized data.
        _name = info.GetStringNotNull(nameof(Name));
        // The child collection comes back from the stream instead of being built by CreateNodes.
        _nodes = info.GetObjectNotNull<NodeCollection>(nameof(Nodes));
        // State may be null. Unlike the name and children, it is read without a non-null
        // requirement.
        State = info.GetObject(nameof(State));
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="Node"/> class.
    /// </summary>
    /// <param name="node">
    /// The node to copy values from.
    /// </param>
    /// <remarks>
    /// The copy constructor implements a deep copy functionality.
    /// </remarks>
    [Throws(typeof(ArgumentNullException))]
    protected internal Node([JetBrains.Annotations.NotNull] Node node)
    : base(Always.PassThroughNonNull(node, nameof(node)))
    {
        // Strings are immutable, so sharing the reference is enough here.
        _name = node.Name;
        // The child collection is cloned rather than shared, so that adding or removing children
        // on the copy leaves the source untouched. This is what makes the copy constructor deep.
        _nodes = node.Nodes.TypedClone();
        // State is assigned by reference. The copy and the source refer to the same state object.
        State = node.State;
    }

    #endregion

    #region Public Properties

    /// <summary>
    /// Gets the collection of sub-nodes.
    /// </summary>
    /// <value>
    /// The collection of sub-nodes.
    /// </value>
    /// <remarks>
    /// <para>
    /// In a OPC UA DA or OPC XML DA address space (or other container of virtual components), the sub-nodes can
    /// either all be <em>leaf</em> nodes or all be <em>branch</em> nodes.
    /// </para>
    /// </remarks>
    [Category("	General")]
    [Description("A collection of sub-nodes (leaves and branches) under this node (branch).")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content), DisplayName("Nodes")]
    [ThrowsNothing]
    public NodeCollection Nodes => _nodes;

    /// <summary>
    /// Gets the parent node of the node or <c>null</c> if the node has no parent.
    /// </summary>
    /// <value>
    /// The parent node or <c>null</c> if the node has no parent.
    /// </value>
    /// <remarks>
    /// <para>
    /// The <see cref="ParentNode"/> property makes it easy to navigate the tree structure in both directions
    /// (downwards and upwards).
    /// </para>
    /// </remarks>
    /// <seealso cref="NodeCollection.Parent"/>
    [Browsable(false)]
    [Display(AutoGenerateField = false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [DisplayName("Parent Node")]
    [JetBrains.Annotations.CanBeNull]
    [IgnoreDataMember]
    [ThrowsNothing]
    public Node ParentNode
    {
        // The parent link is not serialized (IgnoreDataMember), so a node read from a stream
        // starts without a parent until it is placed in a collection.
        get;
        // Only this assembly can set the parent, which keeps the link under the control of the
        // collection that holds the node.
        internal set;
    }


    #endregion

    #region Public Methods

    /// <summary>
    /// Adds a node.
    /// </summary>
    /// <param name="node">
    /// The node to add to the node collection.
    /// </param>
    /// <exception cref="ArgumentNullException">
    /// <paramref name="node"/> is a null reference.
    /// </exception>
    /// <exception cref="ArgumentException">
    /// A node with the given name is already contained in the node collection.
    /// -or-
    /// Adding a nested copy of this instance is not allowed.
    /// -or-
    /// Type <c>Node </c>cannot be added to a node whose <see cref="IsBranch"/> property is <c>false</c>.
    /// -or-
    /// Type <c>Node </c>cannot be added to a node whose <see cref="IsLeaf"/> property is <c>false</c>.
    /// </exception>
    [Throws(typeof(ArgumentException))]
    [Throws(typeof(ArgumentNullException))]
    public void Add([JetBrains.Annotations.NotNull] Node node)
    {
        // Check parameters
        Always.RequiresNotNull(node, nameof(node));

        // Delegate functionality and return
        Nodes.Add(node);
    }

    /// <summary>
    /// Removes all sub-nodes from the node.
    /// </summary>
    [ThrowsNothing]
    public void Clear()
    {
        // Delegate functionality and return
        Nodes.Clear();
    }

    /// <summary>
    /// Tests whether the node is equal to another object.
    /// </summary>
    /// <param name="obj">
    /// The object to test against this instance.
    /// </param>
    /// <returns>
    /// <c>True</c> if <paramref name="obj"/> is equal to this instance; <c>false</c>
    /// otherwise.
    /// </returns>
    [ThrowsNothing]
    [JetBrains.Annotations.MustUseReturnValue]
    public override bool Equals(object obj)
    {
        // A null argument is never equal, which keeps the operators consistent with comparisons
        // against null.
        if (obj is null)
            return false;
        // The same instance is equal to itself without comparing children, which also avoids
        // walking the subtree.
        if (ReferenceEquals(this, obj))
            return true;
        // Exact runtime types must match, so a derived node never equals a base Node with the same
        // name. This keeps equality symmetric across the hierarchy.
        if (obj.GetType() != GetType())
            return false;
        // The cast is safe because the types were just shown to be identical.
        return Equals((Node)obj);
    }

    /// <summary>
    /// Gets a hash code of the structure.
    /// </summary>
    /// <returns>
    /// A hash code for the current structure.
    /// </returns>
    [ThrowsNothing]
    [JetBrains.Annotations.MustUseReturnValue]
    public override int GetHashCode()
    {
        // (Note that we do not consider the per-instance dynamic _lockCount variable.)
        return _name.GetHashCode() * 397 ^ (State != null ? State.GetHashCode() : 0);
    }

    /// <summary>
    /// Gets base name that should be used for a new child node of given <paramref name="nodeType"/>.
    /// </summary>
    /// <param name="nodeType">
    /// The node type of the new node.
    /// </param>
    /// <returns>
    /// The base name for a new node; or <c>null</c> if the default behavior should apply.
    /// </returns>
    /// <remarks>
    /// <para>
    /// This method is intended to be overridden by a derived class. It then makes it possible for the derived class
    /// to provide meaningful names for newly added child nodes.
    /// </para>
    /// <para>
    /// This method, which is not a property, is intended to provide means for giving a hint of an appropriate name
    /// for a new child node. It is provided in the <c>Node</c> base class so that it is easy to access by
    /// components that do not know the exact derived node type. The hint may later be used to construct an
    /// editable browsable property of the node instance, which can then be queried to get the actual name.
    /// </para>
    /// </remarks>
    [Throws(typeof(ArgumentNullException))]
    [JetBrains.Annotations.CanBeNull]
    public virtual string GetNewNodeNameBase([JetBrains.Annotations.NotNull] Type nodeType)
    {
        // Check parameters
        Always.RequiresNotNull(nodeType, nameof(nodeType));

        // Base name
        // Null string means "use the default behavior".
        return null;
    }

    /// <summary>
    /// Prevents any modification to the node while allowing multiple clients to examine it.
    /// </summary>
    /// <remarks>
    /// <para>
    /// This method increments the <see cref="Lock"/> count by one. If it is called the first time, the
    /// <see cref="OnFirstUnlock"/> method is called.
    /// </para>
    /// <para>
    /// If an implementation does not override the <see cref="OnFirstUnlock"/> method, this method does not
    /// actually do anything. If this is the case, derived classes should not call this method.
    /// </para>
    /// </remarks>
    [ThrowsNothing]
    public void Lock()
    {
        if (Interlocked.Increment(ref _lockCount) == 1)
            OnFirstUnlock();
    }

    /// <summary>
    /// Removes a sub-node.
    /// </summary>
    /// <param name="node">
    /// The sub-node to remove from the node collection.
    /// </param>
    /// <returns>
    /// <c>True</c> if the node was successfully removed from the collection; otherwise,
    /// <c>false</c>. This method also returns <c>false</c> if the item has not been found in the
    /// collection.
    /// </returns>
    /// <exception cref="ArgumentNullException">
    /// <paramref name="node"/> is a null reference.
    /// </exception>
    [Throws(typeof(ArgumentNullException))]
    public bool Remove([JetBrains.Annotations.NotNull] Node node)
    {
        // Check parameters
        Always.RequiresNotNull(node, nameof(node));

        // Delegate functionality and return
        return Nodes.Remove(node);
    }

    /// <summary>
    /// Returns a string representation of the node, intended for humans.
    /// </summary>
    /// <returns>
    /// A string representing the node for human users.
    /// </returns>
    [ThrowsNothing]
    [JetBrains.Annotations.MustUseReturnValue]
    public override string ToString()
    {
        // The display text follows DeclarationString, so derived classes that override it change
        // ToString as well.
        return DeclarationString;
    }

    /// <summary>
    /// Enables modification to the node by releasing the prevention from any modification.
    /// </summary>
    /// <exception cref="InvalidOperationException">
    /// Current lock count is zero.
    /// </exception>
    /// <remarks>
    /// <para>
    /// This method decrements the <see cref="Lock"/> count by one. If that counter has reached zero,
    /// the <see cref="OnLastUnlock"/> method is called.
    /// </para>
    /// <para>
    /// If an implementation does not override the <see cref="OnLastUnlock"/> method, this method does not
    /// actually do anything. If this is the case, derived classes should not call this method.
    /// </para>
    /// </remarks>
    [Throws(typeof(InvalidOperationException))]
    public void Unlock()
    {
        // Decrementing first and checking afterwards keeps the operation atomic against concurrent
        // Lock and Unlock calls.
        int lockCount = Interlocked.Decrement(ref _lockCount);
        // A negative count means there was no matching Lock call.
        if (lockCount < 0)
        {
            // The decrement is undone before throwing so that the count returns to zero instead of
            // staying negative. Later Lock and Unlock calls then still pair correctly.
            Interlocked.Increment(ref _lockCount);
            // The error id identifies this unbalanced-unlock case.
            throw new InvalidOperationException("Cannot unlock a node that is not locked.")
                .SetErrorId("BriviNex.{C6B10BC0}");
        }
        // The hook runs only on the transition to zero. With nested locks, for example Lock, Lock,
        // Unlock, Unlock, it fires on the second Unlock only.
        if (lockCount == 0)
            OnLastUnlock();
    }

    #endregion

    #region Implementation of ICloneable

    /// <summary>
    /// Creates a new object that is a copy of the current instance.
    /// </summary>
    /// <returns>
    /// A new object that is a copy of this instance.
    /// </returns>
    /// <remarks>
    /// <para>
    /// This method implements a deep copy operation and throws no exceptions.
    /// </para>
    /// </remarks>
    [ThrowsNothing]
    public override object Clone()
    {
        // Cloning goes through the copy constructor, so children are copied as well and the clone
        // shares no child collection with this node.
        return DeepClone();
    }

    #endregion

    #region Protected Properties

    /// <summary>
    /// Gets a collection of types that can be used as children of a node that is a <see cref="IsBranch"/> instance.
    /// </summary>
    /// <value>
    /// A collection of types that can be used as children of a node that is a <see cref="IsBranch"/> instance.
    /// </value>
    [JetBrains.Annotations.NotNull]
    [JetBrains.Annotations.ItemNotNull]
    [ThrowsNothing]
    protected internal virtual IReadOnlyList<Type> ValidBranchTypeList { get; } = new[] { typeof(Node), };

    /// <summary>
    /// Gets a collection of types that can be used as children of a node that is a <see cref="IsLeaf"/> instance.
    /// </summary>
    /// <value>
    /// A collection of types that can be used as children of a node that is a <see cref="IsLeaf"/> instance.
    /// </value>
    [JetBrains.Annotations.NotNull]
    [JetBrains.Annotations.ItemNotNull]
    [ThrowsNothing]
    protected internal virtual IReadOnlyList<Type> ValidLeafTypeList { get; } = new[] { typeof(Node), };

    #endregion

    #region Public Properties

    /// <summary>
    /// Gets a basic representation of declaration of the current node.
    /// </summary>
    /// <value>
    /// The declaration string.
    /// </value>
    [Browsable(false)]
    [Display(AutoGenerateField = false)]
    [DefaultValue("")]
    [DisplayName("Declaration String")]
    public virtual string DeclarationString
    {
        // By default the declaration is just the name, so an empty name gives an empty
        // declaration, matching DefaultValue("").
        [JetBrains.Annotations.Pure]
        [ThrowsNothing]
        get { return Name; }
    }

    /// <summary>
    /// Gets a value indicating whether the node represents a branch.
    /// </summary>
    /// <value>
    /// <c>true</c> if the node represents a branch; otherwise, <c>false</c>.
    /// </value>
    /// <remarks>
    /// <para>
    /// The base <c>Node</c> implementation just returns <c>false</c>.
    /// </para>
    /// </remarks>
    [Browsable(false)]
    [Category("	General")]
    [Display(AutoGenerateField = true, ShortName = "Is\nBranch")]
    [DefaultValue(false)]
    [DisplayName("Is Branch")]
    public virtual bool IsBranch
    {
        // The base class is neither a branch nor a leaf. Derived classes decide which child types
        // the collection accepts via these flags.
        [JetBrains.Annotations.Pure]
        [ThrowsNothing]
        get { return false; }
    }

    /// <summary>
    /// Gets a value indicating whether the node represents a leaf.
    /// </summary>
    /// <value>
    /// <c>true</c> if the node represents is a leaf; otherwise, <c>false</c>.
    /// </value>
    /// <remarks>
    /// <para>
    /// The base <c>Node</c> implementation just returns <c>false</c>.
    /// </para>
    /// </remarks>
    [Browsable(false)]
    [Category("	General")]
    [Display(AutoGenerateField = true, ShortName = "Is\nLeaf")]
    [DefaultValue(false)]
    [DisplayName("Is Leaf")]
    public virtual bool IsLeaf
    {
        // Like IsBranch, this is false in the base class and is meant to be overridden.
        [JetBrains.Annotations.Pure]
        [ThrowsNothing]
        get { return false; }
    }

    /// <summary>
    /// Gets a value indicating whether the node is a root.
    /// </summary>
    /// <value>
    /// <c>true</c> if the current node is a root; otherwise, <c>false</c>.
    /// </value>
    /// <remarks>
    /// <para>
    /// The base <c>Node</c> implementation just returns <c>false</c>.
    /// </para>
    /// </remarks>
    [Browsable(false)]
    [Category("	General")]
    [Display(AutoGenerateField = true, ShortName = "Is\nRoot")]
    [DefaultValue(false)]
    [DisplayName("Is Root")]
    public virtual bool IsRoot
    {
        // A base Node never reports itself as a root, even when ParentNode is null.
        [JetBrains.Annotations.Pure]
        [ThrowsNothing]
        get { return false; }
    }

    /// <summary>
    /// Gets or sets the name of the node.
    /// </summary>
    /// <value>
    /// The name of the node.
    /// </value>
    /// <remarks>
    /// <para>
    /// The name of the node, e.g. in a virtual address space, must be unique among the sibling nodes
    /// that are contained within another node of this type.
    /// </para>
    /// <para>
    /// The name can be changed even while the node is already inserted to a <see cref="Nodes"/>
    /// collection of its parent; and similarly, the node can be moved between node collections, possibly
    /// while preserving the old name (if there is no name clash).
    /// </para>
    /// <para>
    /// Getting the value of this property returns the name of the component of a virtual address space
    /// or other type of virtual component container. Alternatively, if there is no such underlying component
    /// (e.g. in the case of an array item), getting the value of this property returns the display name
    /// of the component.
    /// </para>
    /// </remarks>
    [Category("	General")]
    [Description("The name of this node in the node space.")]
    [PropertyBehavior(true)]
    [DisplayName("Name")]
    [DefaultValue("")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [InvalidValue(null, typeof(ArgumentNullException))]
    public virtual string Name
    {
        // The getter never returns null, because every path that stores _name rejects null.
        [JetBrains.Annotations.Pure]
        [ThrowsNothing]
        get { return _name; }
        // Assigning the current value raises no events. PropertyChanging fires before the store
        // and PropertyChanged after it, so handlers of the first still see the old name.
        [Throws(typeof(ArgumentNullException))]
        set
        {
            // Check parameter
            Always.RequiresNotNull(value, nameof(value));

            // Check whether value has been changed
            if (value == _name)
                return;

            // Call events
            PropertyChanging?.Invoke(this, new PropertyChangingEventArgs("Name"));

            // Store parameter
            _name = value;

            // Call events
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Name"));

            // Done
            return;
        }
    }

    /// <summary>
    /// Gets or sets the state of the node.
    /// </summary>
    /// <value>
    /// The state of the node.
    /// </value>
    /// <remarks>
    /// <para>
    /// The state of a node can be used for any purpose, as long as the intended usage is well-defined and supported
    /// by the client program.
    /// </para>
    /// </remarks>
    [Category("	General")]
    [DefaultValue(null)]
    [Description("An arbitrary object associated with the node.")]
    [DisplayName("State")]
    [PropertyBehavior(true)]
    [ThrowsNothing]
    public object State { get; set; }

    #endregion

    #region Implementation of IEnumerable

    /// <summary>
    /// Returns an enumerator that enumerates all subnodes of the node.
    /// </summary>
    /// <returns>
    /// An enumerator object that can be used to enumerate all subnodes of the node.
    /// </returns>
    /// <remarks>
    /// <para>
    /// The enumeration provided by the method is only one level deep: Only subnodes of the present node are
    /// enumerated, without treating any subnodes as branch nodes.
    /// </para>
    /// </remarks>
    [ThrowsNothing]
    public IEnumerator<Node> GetEnumerator()
    {
        // Enumeration covers direct children only. Use GetTreeTraverser to walk the whole subtree.
        return Nodes.GetEnumerator();
    }

    /// <summary>
    /// Returns an enumerator that iterates through a collection.
    /// </summary>
    /// <returns>
    /// An <see cref="IEnumerator"/> object that can be used to iterate through the collection.
    /// </returns>
    [ThrowsNothing]
    IEnumerator IEnumerable.GetEnumerator()
    {
        // The non-generic enumerator forwards to the typed one, so both yield the same children in
        // the same order.
        return GetEnumerator();
    }

    #endregion

    #region Implementation of ITreeTraversable

    /// <summary>
    /// Gets a traverser that allows to traverse the tree starting at the current node.
    /// </summary>
    /// <returns>
    /// The traverser.
    /// </returns>
    ITreeTraverser ITreeTraversable.GetTreeTraverser()
    {
        // The explicit interface member forwards to the typed traverser so that both interfaces
        // walk the same tree.
        return GetTreeTraverser();
    }

    /// <summary>
    /// Gets a traverser that allows to traverse the tree starting at the current node.
    /// </summary>
    /// <returns>
    /// The traverser.
    /// </returns>
    public ITreeTraverser<Node> GetTreeTraverser()
    {
        // The factory lambda defers reading Nodes until the traverser asks for this level. Each
        // child builds its own traverser in turn, so the walk is depth-first from this node
        // downwards.
        return new FunctionDefinedTreeTraverser<Node>(() => ValueTuple.Create<Node, IEnumerator<ITreeTraverser<Node>>>(
            this,
            Nodes.Select(node => node.GetTreeTraverser()).GetEnumerator()));
    }

    #endregion

    #region Implementation of INotifyPropertyChanged

    /// <summary>
    /// Occurs when a property value changes.
    /// </summary>
    /// <remarks>
    /// <para>
    /// To support serialization, the backing field of the event is not serialized.
    /// </para>
    /// </remarks>
    [field: NonSerialized]
    [Browsable(false)]
    public event PropertyChangedEventHandler PropertyChanged;

    #endregion

    #region Implementation of INotifyPropertyChanging

    /// <summary>
    /// Occurs when a property value is changing.
    /// </summary>
    /// <remarks>
    /// <para>
    /// To support serialization, the backing field of the event is not serialized.
    /// </para>
    /// </remarks>
    [field: NonSerialized]
    [Browsable(false)]
    public event PropertyChangingEventHandler PropertyChanging;

    #endregion

    #region Protected Methods

    /// <summary>
    /// Serializes the object data.
    /// </summary>
    /// <param name="info">
    /// The information.
    /// </param>
    /// <param name="context">
    /// The context.
    /// </param>
    /// <exception cref="ArgumentNullException">
    /// <paramref name="info"/> is a null reference.
    /// </exception>
    /// <exception cref="SerializationException">
    /// An error has occurred during serialization, such as if an object in the graph parameter is not marked as
    /// serializable.
    /// </exception>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(SerializationException))]
    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        // Check arguments
        Always.RequiresNotNull(info, nameof(info));

        // Base
        base.GetObjectData(info, context);

        // Store
        info.AddValue(nameof(Name), _name);
        // The collection is written under the same key the serialization constructor reads, so the
        // two must stay in step.
        info.AddValue(nameof(Nodes), Nodes);
        // A null State is written as null and read back as null.
        info.AddValue(nameof(State), State);
    }
    /// <summary>
    /// Gets a value indicating whether a nonzero number of lock calls were issued without affecting previous
    /// <c>Unlock</c> calls.
    /// </summary>
    /// <value>
    /// <c>True</c> if a nonzero number of <see cref="Lock"/> calls were issued without affecting previous
    /// <see cref="Unlock"/> calls, otherwise <c>false</c>.
    /// </value>
    [ThrowsNothing]
    protected bool IsLocked => _lockCount >= 1;

    /// <summary>
    /// Tests whether the node is equal to another node.
    /// </summary>
    /// <param name="other">
    /// The node to test against this instance.
    /// </param>
    /// <returns>
    /// <c>True</c> if <paramref name="other"/> is equal to this instance; <c>false</c>
    /// otherwise.
    /// </returns>
    /// <exception cref="ArgumentNullException">
    /// <paramref name="other"/> is a null reference.
    /// </exception>
    [Throws(typeof(ArgumentNullException))]
    protected bool Equals([JetBrains.Annotations.NotNull] Node other)
    {
        // Check parameters
        Always.RequiresNotNull(other, nameof(other));

        // Details
        return _name == other._name
            && _nodes.SequenceEqual(other._nodes)
            && ReferenceEquals(ParentNode, other.ParentNode)
            && State == other.State;
    }

    /// <summary>
    /// Reads the element part of the XML representation. The reader is assumed to be on the element start tag.
    /// </summary>
    /// <param name="reader">
    /// The reader.
    /// </param>
    /// <exception cref="ArgumentException">
    /// <paramref name="reader"/> doesn’t support streaming.
    /// </exception>
    /// <exception cref="ArgumentNullException">
    /// <paramref name="reader"/> is a null reference.
    /// </exception>
    /// <exception cref="InvalidOperationException">
    /// The current node is not a start element tag.
    /// -or-
    /// The element tag cannot be read from strings.
    /// </exception>
    /// <exception cref="XmlException">
    /// An error occurred parsing the XML.
    /// </exception>
    [Throws(typeof(ArgumentException))]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(InvalidOperationException))]
    [Throws(typeof(XmlException))]
    protected override void ReadXmlElement([JetBrains.Annotations.NotNull] XmlReader reader)
    {
        // Check parameters
        Always.RequiresNotNull(reader, nameof(reader));

        // Base
        base.ReadXmlElement(reader);

        // Read properties
        _name = reader.ReadElementStringNonNull(nameof(Name), XmlNs);

        // Children
        throw new NotImplementedException()
            .SetErrorId("BriviNex.{B1AB2BAF}");
    }

    /// <summary>
    /// Determines whether the current object is equal to another object of the same type.
    /// </summary>
    /// <param name="other">
    /// An object to compare with this object.
    /// </param>
    /// <returns>
    /// <c>True</c> if the current object is equal to the <paramref name="other"/> parameter; otherwise,
    /// <c>false</c>.
    /// </returns>
    /// <exception cref="ArgumentNullException">
    /// <paramref name="other"/> is a null reference.
    /// </exception>
    [Throws(typeof(ArgumentNullException))]
    protected bool ValueEquals([JetBrains.Annotations.NotNull] Node other)
    {
        // Check parameters
        Always.RequiresNotNull(other, nameof(other));

        // Check reference equality
        if (ReferenceEquals(other, this))
            return true;

        // Base class
        if (!base.ValueEquals(other))
            return false;

        // Details
        return _name.Equals(other._name)
            && Nodes.SequenceEqual(other.Nodes, ValueEqualityComparer<Node>.Default);

        // (Note that we do not compare the ParentNode.)
    }
    /// <summary>
    /// Writes the element part of the XML representation. The writer is assumed to be on the element start tag.
    /// </summary>
    /// <param name="writer">
    /// The writer.
    /// </param>
    /// <exception cref="ArgumentNullException">
    /// <paramref name="writer"/> is a null reference.
    /// </exception>
    /// <exception cref="EncoderFallbackException">
    /// A fallback occurred
    /// -and-
    /// a fallback exception was specified.
    /// </exception>
    /// <exception cref="XmlException">
    /// An invalid XML string has been produced.
    /// </exception>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(EncoderFallbackException))]
    [Throws(typeof(XmlException))]
    protected override void WriteXmlElement([JetBrains.Annotations.NotNull] XmlWriter writer)
    {
        // Check parameters
        Always.RequiresNotNull(writer, nameof(writer));

        // Base
        base.WriteXmlElement(writer);

        // Properties
        writer.WriteElementString(nameof(Name), XmlNs, _name);

        throw new NotImplementedException()
            .SetErrorId("BriviNex.{FC1FBF5B}");
    }

    /// <summary>
    /// Called when a nonzero number of lock calls have been made without affecting previous <c>Unlock</c> calls.
    /// For exception safety, derived classes should override this method instead of the <c>Lock</c> methods.
    /// </summary>
    /// <remarks>
    /// <para>
    /// This method, if not overridden, does not have any effect at all.
    /// </para>
    /// <para>
    /// This method should be idepotent.
    /// </para>
    /// </remarks>
    [ThrowsNothing]
    protected virtual void OnFirstUnlock()
    {
    }

    /// <summary>
    /// Called when the lock count has been decremented to zero by the <see cref="Unlock"/> method. For exception
    /// safety, derived classes should override this method instead of the <c>Unlock</c> methods.
    /// </summary>
    /// <remarks>
    /// <para>
    /// This method, if not overridden, does not have any effect at all.
    /// </para>
    /// <para>
    /// This method should be idepotent.
    /// </para>
    /// </remarks>
    [ThrowsNothing]
    protected virtual void OnLastUnlock()
    {
    }

    #endregion
    #region Private Properties

    // The XML element namespace is derived from the runtime object, so derived node types write
    // their elements in their own data contract namespace.
    [ThrowsNothing]
    [JetBrains.Annotations.NotNull]
    private string XmlNs => ObjectUtilities.DataContractStaticNamespace(this);

    #endregion

    #region Private Methods

    // The new collection is given this node as its parent, so nodes added to it can be linked back
    // through ParentNode.
    [JetBrains.Annotations.NotNull]
    [JetBrains.Annotations.ItemNotNull]
    [ThrowsNothing]
    private NodeCollection CreateNodes()
    {
        return new NodeCollection(this);
    }

    // The result is typed as Node. Clone returns it as object to satisfy the overridden signature.
    [JetBrains.Annotations.NotNull]
    [ThrowsNothing]
    private Node DeepClone()
    {
        return new Node(this);
    }

    // This is not called in the shown code and is marked as used implicitly. It states the rules
    // every public member must preserve.
    [ThrowsNothing]
    [JetBrains.Annotations.UsedImplicitly]
    private void ObjectInvariant()
    {
        // The name is never null after construction, whichever constructor was used.
        Debug.Assert(_name is not null);
        // The child collection is always present, possibly empty.
        Debug.Assert(_nodes is not null);
    }

    // This follows the Reset naming pattern that designers use to restore Nodes to its default,
    // which is an empty collection.
    [ThrowsNothing]
    private void ResetNodes()
    {
        // The collection is emptied in place rather than replaced, because _nodes is readonly and
        // owned by this node.
        _nodes.Clear();
    }

    // This follows the ShouldSerialize naming pattern that designers use to decide whether to
    // persist Nodes.
    [ThrowsNothing]
    private bool ShouldSerializeNodes()
    {
        // An empty collection is the default state and is not persisted. Any child at all makes
        // Nodes worth serializing.
        return _nodes.Count != 0;
    }

    #endregion
}
