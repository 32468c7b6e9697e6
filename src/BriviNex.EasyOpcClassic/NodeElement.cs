using System.ComponentModel;
using System.Diagnostics;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Xml;
using BriviNex.EasyOpc.ComTypes;
using BriviNex.BaseLib.Navigation;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel.DataAnnotations;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml.Extensions;

namespace BriviNex.EasyOpc;

/// <summary>
/// Contains information gathered about an OPC node (branch or leaf in OPC server's address space).
/// </summary>
[Serializable]
[ComVisible(false)]
[Description(
    "Contains information gathered about an OPC node (branch or leaf in OPC server's address space).")]
[Designable]
[BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[TypeConverter(typeof(ExpandableObjectConverter))]
[System.Runtime.Serialization.KnownType(typeof(BrowsePath))]
public abstract class NodeElement : BriviNex.BaseLib.Info, _NodeElement
{
    #region Public constants

    /// <summary>
    /// Default value of the <see cref="BrowsePath"/> property.
    /// </summary>
    public const BrowsePath? DefaultBrowsePath = null;

    /// <summary>
    /// Default value of the <see cref="HasChildren"/> property.
    /// </summary>
    public const bool DefaultHasChildren = false;

    /// <summary>
    /// Default value of the <see cref="NodeId"/> property.
    /// </summary>
    public const string? DefaultNodeId = null;

    /// <summary>
    /// Default value of the <see cref="IsBranch"/> property.
    /// </summary>
    public const bool DefaultIsBranch = false;

    /// <summary>
    /// Default value of the <see cref="IsLeaf"/> property.
    /// </summary>
    public const bool DefaultIsLeaf = false;

    /// <summary>
    /// Default value of the <see cref="Name"/> property.
    /// </summary>
    public const string DefaultName = "";

    /// <summary>
    /// Default value of the <see cref="NodePath"/> property.
    /// </summary>
    public const string? DefaultNodePath = null;

    #endregion

    #region Private fields

    // This field is never null: the constructors and the Name setter all reject null before
    // storing.
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private string _name;

    #endregion

    #region Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="NodeElement"/> class with default field values.
    /// </summary>
    protected NodeElement()
        : this(DefaultName, DefaultBrowsePath,
            DefaultNodePath, DefaultNodeId, DefaultIsBranch, DefaultIsLeaf, DefaultHasChildren)
    {
    }
    /// <summary>
    /// Initializes a new instance of the <see cref="NodeElement"/> class as a copy of an existing object.
    /// </summary>
    /// <param name="nodeElement">A <see cref="NodeElement"/> object that will provide
    /// initial values for this one.</param>
    protected NodeElement([NotNull] NodeElement nodeElement)
        : this(
            BriviNex.BaseLib.Diagnostics.Always.PassThroughNonNull(nodeElement, nameof(nodeElement)).Name,
            BriviNex.BaseLib.Diagnostics.Always.PassThroughNonNull(nodeElement, nameof(nodeElement)).BrowsePath == null ? null :
                new BrowsePath(BriviNex.BaseLib.Diagnostics.Always.PassThroughNonNull(nodeElement, nameof(nodeElement)).BrowsePath),
            BriviNex.BaseLib.Diagnostics.Always.PassThroughNonNull(nodeElement, nameof(nodeElement)).NodePath,
            BriviNex.BaseLib.Diagnostics.Always.PassThroughNonNull(nodeElement, nameof(nodeElement)).NodeId,
            BriviNex.BaseLib.Diagnostics.Always.PassThroughNonNull(nodeElement, nameof(nodeElement)).IsBranch,
            BriviNex.BaseLib.Diagnostics.Always.PassThroughNonNull(nodeElement, nameof(nodeElement)).IsLeaf,
            BriviNex.BaseLib.Diagnostics.Always.PassThroughNonNull(nodeElement, nameof(nodeElement)).HasChildren)
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="NodeElement"/> class with given field values.
    /// </summary>
    /// <param name="name">Name of the node.</param>
    /// <param name="browsePath"><see cref="BrowsePath"/> for the node.</param>
    /// <param name="nodePath">Node path for the node. Only used with OPC XML.</param>
    /// <param name="nodeId">Unique identifier for the node.</param>
    /// <param name="isBranch">A boolean value determining whether the node is a branch (a "folder" that can
    /// contain other nodes) or not.</param>
    /// <param name="isLeaf">A boolean value determining whether the node is a leaf or not.</param>
    /// <param name="hasChildren">A boolean value determining whether the node has children and can be used
    /// for a subsequent browse or not.</param>
    protected NodeElement([NotNull] string name, [CanBeNull] BrowsePath? browsePath, [CanBeNull] string? nodePath,
        [CanBeNull] string? nodeId, bool isBranch, bool isLeaf, bool hasChildren)
    {
        // Only name is required. BrowsePath, nodePath and nodeId may be null, and the flags are
        // taken as given without any consistency check between them.
        BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(name, nameof(name));

        // The field is set directly because name was just checked; the remaining properties have
        // no checks in their setters.
        _name = name;
        // The given BrowsePath instance is kept as is, not copied, so later changes the caller
        // makes to it show through this node. The copy constructor makes its own copy instead.
        BrowsePath = browsePath;
        HasChildren = hasChildren;
        NodePath = nodePath;
        NodeId = nodeId;
        IsBranch = isBranch;
        IsLeaf = isLeaf;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="NodeElement"/>
    /// class with serialized data.
    /// </summary>
    /// <param name="info">The object that holds the serialized object data.</param>
    /// <param name="context">The contextual information about the source or destination.</param>
    protected NodeElement([NotNull] System.Runtime.Serialization.SerializationInfo info,
        System.Runtime.Serialization.StreamingContext context)
        : base(BriviNex.BaseLib.Diagnostics.Always.PassThroughNonNull(info, "info"), context)
    {
        // The base call is already guarded by the pass-through check, so this check runs only
        // after the base has read its part.
        BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(info, nameof(info));

        // These key strings must stay identical to those written in GetObjectData; renaming one on
        // either side alone breaks reading of stored data.
        _name = info.GetStringNotNull("Name");
        // BrowsePath, NodePath and NodeId may come back null because GetObjectData writes them
        // even when unset.
        BrowsePath = info.GetObject<BrowsePath>("BrowsePath");
        NodePath = info.GetString("NodePath");
        NodeId = info.GetString("NodeId");
        IsBranch = info.GetBoolean("IsBranch");
        IsLeaf = info.GetBoolean("IsLeaf");
        HasChildren = info.GetBoolean("HasChildren");
    }

    #endregion

    #region Public operators

    /// <summary>
    /// Implements the == (equality, value comparison) operator.
    /// </summary>
    /// <param name="nodeElement1">The first <see cref="NodeElement"/> to compare.</param>
    /// <param name="nodeElement2">The second <see cref="NodeElement"/> to compare.</param>
    /// <returns>True if the objects are equal, false otherwise.</returns>
    /// <remarks>
    /// The comparison is done by value, not by reference.
    /// </remarks>
    public static bool operator ==([CanBeNull] NodeElement? nodeElement1, [CanBeNull] NodeElement? nodeElement2)
    {
        // This also covers both operands being null, which compare equal.
        if (ReferenceEquals(nodeElement1, nodeElement2))
        {
            return true;
        }

        if (nodeElement1 is null || nodeElement2 is null)
        {
            return false;
        }

        // This dispatches to the virtual Equals(object), so the exact-type rule applies to the
        // operators as well.
        return nodeElement1.Equals(nodeElement2);
    }

    /// <summary>
    /// Implements the != (inequality) operator.
    /// </summary>
    /// <param name="nodeElement1">The first <see cref="NodeElement"/> to compare.</param>
    /// <param name="nodeElement2">The second <see cref="NodeElement"/> to compare.</param>
    /// <returns>True if the objects are not equal, false otherwise.</returns>
    public static bool operator !=([CanBeNull] NodeElement? nodeElement1, [CanBeNull] NodeElement? nodeElement2)
    {
        // Defined through == so the two operators can never disagree.
        return !(nodeElement1 == nodeElement2);
    }

    /// <summary>
    /// Allows an implicit conversion of a <see cref="NodeElement"/> object to its
    /// <see cref="NodeId"/> property value.
    /// </summary>
    /// <param name="nodeElement">The <see cref="NodeElement"/> object to convert.</param>
    /// <returns>Contents of the <see cref="NodeId"/> property.</returns>
    [CanBeNull]
    [ContractAnnotation("null => null; notnull => notnull")]
    public static implicit operator string?([CanBeNull] NodeElement? nodeElement)
    {
        // A null element converts to null rather than throwing. The result is NodeId, not Name.
        return nodeElement?.NodeId;
    }

    #endregion

    #region Public methods

    /// <summary>
    /// Creates a 'path' consisting from nested <see cref="NodeElement" /> objects from given browse names.
    /// </summary>
    /// <typeparam name="TElement">
    /// Type of <see cref="NodeElement" /> that should be used to create partial paths.
    /// </typeparam>
    /// <param name="browseNames">The <see cref="IEnumerable{String}" /> of browse names from which to create a
    /// path.</param>
    /// <returns>
    /// An <see cref="IEnumerable{T}" /> of <see cref="NodeElement" />s representing the newly created path.
    /// </returns>
    /// <remarks>
    /// This is only usable for hierarchical browsing where all the names at one level are branches.
    /// </remarks>
    [NotNull]
    protected static IEnumerable<TElement> MakePathElements<TElement>(
        [NotNull] IEnumerable<string> browseNames)
        where TElement : NodeElement, new()
    {
        // This is an iterator method, so the null check and everything below run only when
        // enumeration starts, not when the method is called. An empty sequence yields no elements.
        BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(browseNames, nameof(browseNames));

        BrowsePath partialPath = new();

        foreach (string browseName in browseNames)
        {
            partialPath.AppendBrowseName(browseName);
            // Every generated element is marked as branch, leaf and having children at once, which
            // this path shape relies on. Name is the single browse name, not the accumulated path.
            var nodeElement = new TElement
            {
                BrowsePath = new BrowsePath(partialPath),
                HasChildren = true,
                IsLeaf = true,
                IsBranch = true,
                Name = browseName
            };
            yield return nodeElement;
        }
    }

    #endregion

    #region Private methods

    // Left empty and marked as used implicitly, so it is not reached through direct calls in this
    // class.
    [UsedImplicitly]
    private static void ClassInvariant()
    {
    }

    #endregion

    #region Public properties

    /// <summary>
    /// Specifies the browse path for the OPC node.
    /// </summary>
    [DataMember(EmitDefaultValue = false)]
    [Description("Specifies the browse path for the OPC node.")]
    [DefaultValue(null)]
    [ColumnDisplay(RefinementRank = 2)]
    [Display(AutoGenerateField = false, Order = 51, ShortName = "Browse Path")]
    [DisplayName("Browse Path")]
    [PropertyBehavior(true)]
    [RefreshProperties(RefreshProperties.All)]
    [ValidValue(null)]
    [ValidValues(typeof(BrowsePath))]
    [ValidValues(
        "BriviNex.BaseLibFactory.Browsing.BrowsePathInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public BrowsePath? BrowsePath { get; set; }

    /// <summary>
    /// The element has children and can be used for a subsequent browse.
    /// </summary>
    [Category("Classification")]
    [Description("The element has children and can be used for a subsequent browse.")]
    [DefaultValue(DefaultHasChildren)]
    [ColumnDisplay(MaximumWidth = 8, RefinementRank = 1)]
    [Display(AutoGenerateField = false, Order = 53, ShortName = "Has Children")]
    [DisplayName("Has Children")]
    [PropertyBehavior(true)]
    [RefreshProperties(RefreshProperties.All)]
    [ValidValue(false)]
    [ValidValue(true)]
    public bool HasChildren { get; set; }

    /// <summary>
    /// The node is a branch (a "folder" the can contain other nodes).
    /// </summary>
    [Category("Classification")]
    [Description("The node is a branch (a \"folder\" the can contain other nodes).")]
    [DefaultValue(DefaultIsBranch)]
    [ColumnDisplay(MaximumWidth = 6)]
    [Display(AutoGenerateField = true, Order = 5, ShortName = "Is Branch")]
    [DisplayName("Is Branch")]
    [PropertyBehavior(true)]
    [RefreshProperties(RefreshProperties.All)]
    [ValidValue(false)]
    [ValidValue(true)]
    public bool IsBranch { get; set; }

    /// <summary>
    /// The element is a leaf.
    /// </summary>
    [Category("Classification")]
    [Description("The element is a leaf.")]
    [DefaultValue(DefaultIsLeaf)]
    [ColumnDisplay(MaximumWidth = 6)]
    [Display(AutoGenerateField = true, Order = 4, ShortName = "Is Leaf")]
    [DisplayName("Is Leaf")]
    [PropertyBehavior(true)]
    [RefreshProperties(RefreshProperties.All)]
    [ValidValue(false)]
    [ValidValue(true)]
    public bool IsLeaf { get; set; }

    /// <summary>
    /// Determines whether this element describes a root of the address space.
    /// </summary>
    [Category("Classification")]
    [Description(
        "Determines whether this element describes a root of the address space.")]
    [DefaultValue(false)]
    [ColumnDisplay(MaximumWidth = 6, RefinementRank = 1)]
    [Display(AutoGenerateField = false, Order = 52, ShortName = "Is Root")]
    [DisplayName("Is Root")]
    [System.Xml.Serialization.XmlIgnore]
    public bool IsRoot
    {
        // This value is computed and not stored, so it is not written to any serialized form. A
        // root needs IsBranch set and no identifier at all. For example, a default-constructed
        // element has IsBranch false and is not a root; setting IsBranch to true makes it one.
        get
        {
            // Root element property could either be not set, or have an empty browse path structure.
            return IsBranch && string.IsNullOrEmpty(NodeId) && string.IsNullOrEmpty(NodePath) &&
                   (BrowsePath == null || BrowsePath.IsEmpty);
        }
    }

    /// <summary>
    /// Short user-friendly portion of the namespace pointing to the element.
    /// </summary>
    [Description("Short user-friendly portion of the namespace pointing to the element.")]
    [DefaultValue(DefaultName)]
    [Display(AutoGenerateField = true, Order = 1, ShortName = "Name")]
    [DisplayName("Name")]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    [PropertyBehavior(true)]
    [RefreshProperties(RefreshProperties.All)]
    [ValidValues(typeof(string))]
    [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public string Name
    {
        get
        {
            return _name;
        }
        set
        {
            // Null is rejected, but an empty string is allowed and is the default.
            BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(value, nameof(value));

            _name = value;
        }
    }

    /// <summary>
    /// The unique identifier for this node.
    /// </summary>
    [CanBeNull]
    [DataMember(EmitDefaultValue = false)]
    [Description(
        "The unique identifier for this node.")]
    [DefaultValue(DefaultNodeId)]
    [Display(AutoGenerateField = true, Order = 2, ShortName = "Node ID")]
    [DisplayName("Node ID")]
    [PropertyBehavior(true)]
    [RefreshProperties(RefreshProperties.All)]
    [ValidValue(null)]
    [ValidValues(typeof(string))]
    [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public string? NodeId { get; set; }

    /// <summary>
    /// The node path for this node. Only used with OPC XML.
    /// </summary>
    [CanBeNull]
    [DataMember(EmitDefaultValue = false)]
    [Description("The node path for this node. Only used with OPC XML.")]
    [DefaultValue(DefaultNodePath)]
    [Display(AutoGenerateField = true, Order = 3, ShortName = "Node Path")]
    [DisplayName("Node Path")]
    [PropertyBehavior(true)]
    [RefreshProperties(RefreshProperties.All)]
    [ValidValue(null)]
    [ValidValues(typeof(string))]
    [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public string? NodePath { get; set; }
    #endregion

    #region Public virtual methods

    /// <summary>
    /// Compares to another object and determines whether the other object is equal.
    /// </summary>
    /// <param name="obj">The <see cref="object"/> with which to compare this object to.</param>
    /// <returns>True if the parameter object is of the same type as this object, and are equal in
    /// values of their properties; false otherwise.</returns>
    /// <remarks>
    /// Two objects are considered equal if all their properties are of the same value.
    /// </remarks>
    public override bool Equals(object? obj)
    {
        // Everything is unequal to null.
        if (obj is null || GetType() != obj.GetType())
        {
            // The exact runtime type must match, so a derived instance never equals a base or
            // sibling instance with the same values. This keeps equality symmetric across the
            // hierarchy.
            return false;
        }

        var other = (NodeElement)obj;
        // The cast makes overload resolution pick the protected Equals(NodeElement); passing obj
        // uncast would call this method again and recurse without end.
        return Equals(other);
    }

    /// <summary>
    /// Serves as a hash function for a particular type.
    /// </summary>
    /// <returns>A hash code for the current <see cref="NodeElement"/> object.</returns>
    /// <remarks>Suitable for use in hashing algorithms and data structures like a hash table.
    /// The implementation uses all the properties for matching the object identity.</remarks>
    public override int GetHashCode()
    {
        // The hash uses the same fields as Equals, so equal objects always hash alike. All of them
        // are mutable, so changing one while the object sits in a hash set or dictionary key
        // strands it. The bool terms can cancel: IsBranch and IsLeaf both true give 1 ^ 1 = 0, the
        // same as both false. That only causes collisions, not wrong answers.
        return
            // ReSharper disable NonReadonlyMemberInGetHashCode
            Name.GetHashCode() ^
            (BrowsePath?.GetHashCode() ?? 0) ^
            (NodePath?.GetHashCode() ?? 0) ^
            (NodeId?.GetHashCode() ?? 0) ^
            IsBranch.GetHashCode() ^
            IsLeaf.GetHashCode() ^
            HasChildren.GetHashCode();
        // ReSharper restore NonReadonlyMemberInGetHashCode
    }

    /// <summary>
    /// Converts the value of this instance to a <see cref="System.String"/>.
    /// </summary>
    /// <returns>A <see cref="System.String"/> that represents this instance.</returns>
    public override string ToString()
    {
        // Invariant formatting keeps the text the same under any culture. A null NodeId renders as
        // nothing, for example "Tank -> ".
        return FormattableString.Invariant($"{Name} -> {NodeId}");
    }

    /// <summary>
    /// Gets the object data for serialization.
    /// </summary>
    /// <param name="info">The object that holds the serialized object data.</param>
    /// <param name="context">The contextual information about the source or destination.</param>
    /// <remarks>
    /// This method is for implementation of <see cref="System.Runtime.Serialization.ISerializable"/>
    /// interface only. Use ordinary copying instead if you need to make a complete (cloned) copy of an
    /// object.
    /// </remarks>
    public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info,
        System.Runtime.Serialization.StreamingContext context)
    {
        BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(info, nameof(info));

        // Base data is written first, matching the order the serialization constructor restores
        // it.
        base.GetObjectData(info, context);
        // These keys are the ones the serialization constructor reads back.
        info.AddValue("Name", Name);
        info.AddValue("BrowsePath", BrowsePath);
        info.AddValue("NodePath", NodePath);
        info.AddValue("NodeId", NodeId);
        info.AddValue("IsBranch", IsBranch);
        info.AddValue("IsLeaf", IsLeaf);
        info.AddValue("HasChildren", HasChildren);
    }

    #endregion

    #region Explicit implementations of _NodeElement
    // Hidden from the debugger because it only repeats ToString.
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    string _NodeElement.DisplayString
    {
        get
        {
            return ToString();
        }
    }

    // Hidden from the debugger because it mirrors the public Name property.
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    string _NodeElement.Name
    {
        get
        {
            return Name;
        }
        set
        {
            // The Name setter rejects null, so a null coming through the interface is stored as an
            // empty string rather than throwing.
            Name = value ?? "";
        }
    }

    // This returns the runtime type, which is the derived class rather than NodeElement.
    Type _NodeElement.GetType() =>
        GetType();
    #endregion

    #region Protected methods

    /// <summary>
    /// Compares to another object and whether the other object is equal to this object.
    /// </summary>
    /// <param name="other">The <see cref="NodeElement"/> with which to compare this object to.</param>
    /// <returns>True if the both objects are equal in values of their properties; false otherwise.</returns>
    /// <remarks>
    /// Two objects are considered equal if all their properties are of the same value.
    /// This method does not check whether the parameter object is of the same type as
    /// this object. More formally, you can call this method if and only if you know that
    /// this.GetType() == other.GetType() (for any value types) or if the object is not null
    /// (for reference types that can be compared in an inheritance-aware manner, such as Info).
    /// </remarks>
    protected bool Equals([NotNull] NodeElement other)
    {
        // Callers must pass a non-null object.
        BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(other, nameof(other));

        // base.Equals adds the fields held by Info, so two nodes with identical node fields can
        // still differ. Callers must pass a non-null object of the same runtime type, as
        // Equals(object) guarantees.
        return
            base.Equals(other) &&
            other.Name == Name &&
            other.BrowsePath == BrowsePath &&
            other.NodePath == NodePath &&
            other.NodeId == NodeId &&
            other.IsBranch == IsBranch &&
            other.IsLeaf == IsLeaf &&
            other.HasChildren == HasChildren;
    }
    #endregion

    #region Protected xml methods
    /// <summary>
    /// Reads the current <see cref="NodeElement"/> element from the XML reader,
    /// including its contents.
    /// </summary>
    /// <param name="reader">The XML reader.</param>
    protected override void ReadXmlElement(System.Xml.XmlReader reader)
    {
        BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(reader, nameof(reader));

        // The base reads its elements first, then these follow in exactly the order
        // WriteXmlElement emits them. The reader moves forward only, so both lists must be kept in
        // the same order.
        base.ReadXmlElement(reader);

        // Each default passed here must equal the one given to the matching writer call, so a
        // value left out as default reads back unchanged, for example an empty Name.
        Name = reader.ReadElementContentAsStringWithDefault(@"Name", XmlNs, @"");
        BrowsePath = reader.DeserializeIfPresent<BrowsePath>(@"BrowsePath", XmlNs);
        NodePath = reader.ReadElementContentAsStringIfPresent(@"NodePath", XmlNs);
        NodeId = reader.ReadElementContentAsStringIfPresent(@"NodeId", XmlNs);
        IsBranch = reader.ReadElementContentAsBooleanWithDefault(@"IsBranch", XmlNs, false);
        IsLeaf = reader.ReadElementContentAsBooleanWithDefault(@"IsLeaf", XmlNs, false);
        HasChildren = reader.ReadElementContentAsBooleanWithDefault(@"HasChildren", XmlNs, false);
    }

    /// <summary>
    /// Writes a <see cref="NodeElement"/> element with its contents to XML.
    /// </summary>
    /// <param name="writer">The XML writer.</param>
    protected override void WriteXmlElement(System.Xml.XmlWriter writer)
    {
        BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(writer, nameof(writer));

        // The base content is written before this class's elements, as ReadXmlElement expects.
        base.WriteXmlElement(writer);

        // Defaults and element order here must mirror ReadXmlElement.
        writer.WriteElementStringWithDefault(@"Name", XmlNs, Name, @"");
        writer.SerializeIfNotNull(@"BrowsePath", XmlNs, BrowsePath);
        writer.WriteElementStringIfNotNull(@"NodePath", XmlNs, NodePath);
        writer.WriteElementStringIfNotNull(@"NodeId", XmlNs, NodeId);
        writer.WriteElementStringAsBooleanWithDefault(@"IsBranch", XmlNs, IsBranch, false);
        writer.WriteElementStringAsBooleanWithDefault(@"IsLeaf", XmlNs, IsLeaf, false);
        writer.WriteElementStringAsBooleanWithDefault(@"HasChildren", XmlNs, HasChildren, false);
    }

    /// <summary>
    /// XML namespace
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private string XmlNs
    {
        // Reader and writer both take the namespace from here, so they always agree on it.
        get { return this.DataContractStaticNamespace(); }
    }
    #endregion

    // Left empty like ClassInvariant and marked the same way.
    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }
}
