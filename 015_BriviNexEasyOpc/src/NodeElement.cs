using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel.DataAnnotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Navigation;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities;
using BriviNex.BaseLib.Xml.Extensions;
using BriviNex.EasyOpc.ComTypes;

// ReSharper disable once CheckNamespace

namespace BriviNex.EasyOpc
{
#pragma warning disable 1591 // Missing XML comment for publicly visible type or member

/// <summary>
/// Contains information gathered about an OPC node (a leaf or a branch) in the OPC server address space.
/// </summary>
/// <remarks>
/// This class is abstract, derived classes are for individual specifications, for example <see cref="DaNodeElement"/>
/// for Data Access, <see cref="AeNodeElement"/> and <see cref="HdaNodeElement"/>.
/// </remarks>
/// <seealso cref="BriviNex.BaseLib.Info "/>
[Serializable]
[ComVisible(false)]
[Description("Contains information gathered about an OPC node (branch or leaf in OPC server's address space).")]
[Designable]
[KnownType(typeof(BrowsePath))]
// ReSharper disable ExpressionIsAlwaysNull
#if TESTER_ATTRIBUTES
[Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=" + ThisAssembly.AssemblyVersion +
        ", Culture=neutral, PublicKeyToken=" + ThisAssembly.AssemblyKeyPublicKeyTokenString)]
[Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=" + ThisAssembly.AssemblyVersion +
        ", Culture=neutral, PublicKeyToken=" + ThisAssembly.AssemblyKeyPublicKeyTokenString)]
[Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=" + ThisAssembly.AssemblyVersion +
        ", Culture=neutral, PublicKeyToken=" + ThisAssembly.AssemblyKeyPublicKeyTokenString)]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=" + ThisAssembly.AssemblyVersion +
        ", Culture=neutral, PublicKeyToken=" + ThisAssembly.AssemblyKeyPublicKeyTokenString)]
[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=" + ThisAssembly.AssemblyVersion +
        ", Culture=neutral, PublicKeyToken=" + ThisAssembly.AssemblyKeyPublicKeyTokenString)]
[Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=" + ThisAssembly.AssemblyVersion +
        ", Culture=neutral, PublicKeyToken=" + ThisAssembly.AssemblyKeyPublicKeyTokenString)]
[Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=" + ThisAssembly.AssemblyVersion +
        ", Culture=neutral, PublicKeyToken=" + ThisAssembly.AssemblyKeyPublicKeyTokenString)]
[Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=" + ThisAssembly.AssemblyVersion +
        ", Culture=neutral, PublicKeyToken=" + ThisAssembly.AssemblyKeyPublicKeyTokenString)]
[Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=" + ThisAssembly.AssemblyVersion +
        ", Culture=neutral, PublicKeyToken=" + ThisAssembly.AssemblyKeyPublicKeyTokenString)]
[Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=" + ThisAssembly.AssemblyVersion +
        ", Culture=neutral, PublicKeyToken=" + ThisAssembly.AssemblyKeyPublicKeyTokenString)]
[Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=" + ThisAssembly.AssemblyVersion +
        ", Culture=neutral, PublicKeyToken=" + ThisAssembly.AssemblyKeyPublicKeyTokenString)]
[Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=" + ThisAssembly.AssemblyVersion +
        ", Culture=neutral, PublicKeyToken=" + ThisAssembly.AssemblyKeyPublicKeyTokenString)]
#endif
[TypeConverter(typeof(ExpandableObjectConverter))]
public abstract class NodeElement : Info, _NodeElement
    // ReSharper restore ExpressionIsAlwaysNull
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private string _name;

    /// <summary>
    /// Default value for the the <see cref="BrowsePath"/> property.
    /// </summary>
    public const BrowsePath DefaultBrowsePath = null;

    /// <summary>
    /// Default value for the the <see cref="HasChildren"/> property.
    /// </summary>
    public const bool DefaultHasChildren = false;

    /// <summary>
    /// Default value for the the <see cref="NodeId"/> property.
    /// </summary>
    public const string DefaultNodeId = null;

    /// <summary>
    /// Default value for the the <see cref="IsBranch"/> property.
    /// </summary>
    public const bool DefaultIsBranch = false;

    /// <summary>
    /// Default value for the the <see cref="IsLeaf"/> property.
    /// </summary>
    public const bool DefaultIsLeaf = false;

    /// <summary>
    /// Default value for the the <see cref="Name"/> property.
    /// </summary>
    public const string DefaultName = "";

    /// <summary>
    /// Default value for the the <see cref="NodePath"/> property.
    /// </summary>
    public const string DefaultNodePath = null;

    #region Constructors and destructor

    /// <summary>
    /// Default constructor.
    /// </summary>
    protected NodeElement()
        : this(DefaultName, DefaultBrowsePath, DefaultNodePath, DefaultNodeId, DefaultIsBranch, DefaultIsLeaf,
            DefaultHasChildren)
    {
    }

    /// <summary>
    /// Copy constructor.
    /// </summary>
    /// <param name="nodeElement">Object to get the values from.</param>
    /// <exception cref="ArgumentNullException"><paramref name="nodeElement"/> is a <b>null</b> reference.</exception>
    protected NodeElement([NotNull] NodeElement nodeElement)
        : this(Always.PassThroughNonNull(nodeElement, "nodeElement").Name,
            Always.PassThroughNonNull(nodeElement, "nodeElement").BrowsePath == null
                ? null
                : new BrowsePath(
                    Always.PassThroughNonNull(nodeElement, "nodeElement").BrowsePath),
            Always.PassThroughNonNull(nodeElement, "nodeElement").NodePath,
            Always.PassThroughNonNull(nodeElement, "nodeElement").NodeId,
            Always.PassThroughNonNull(nodeElement, "nodeElement").IsBranch,
            Always.PassThroughNonNull(nodeElement, "nodeElement").IsLeaf,
            Always.PassThroughNonNull(nodeElement, "nodeElement").HasChildren)
    {
    }

    /// <summary>
    /// Initializing constructor.
    /// </summary>
    /// <param name="name">Short user friendly portion of the namespace pointing to the element.</param>
    /// <param name="browsePath">The browse path for the OPC node.</param>
    /// <param name="nodePath">The node path for this node. Only used with OPC XML.</param>
    /// <param name="nodeId">The unique identifier for this node.</param>
    /// <param name="isBranch">Determines whether this element is a branch.</param>
    /// <param name="isLeaf">Determines whether this element is a leaf.</param>
    /// <param name="hasChildren">Determines whether this element has children and can be used for a subsequent 
    /// browse.</param>
    /// <exception cref="ArgumentNullException">At least one of the reference-type arguments is a <b>null</b> reference.</exception>
    protected NodeElement([NotNull] string name, [CanBeNull] BrowsePath browsePath, [CanBeNull] string nodePath,
        [CanBeNull] string nodeId,
        bool isBranch, bool isLeaf, bool hasChildren)
    {
        Always.RequiresNotNull(name, "name");
        _name = name;
        BrowsePath = browsePath;
        HasChildren = hasChildren;
        NodePath = nodePath;
        NodeId = nodeId;
        IsBranch = isBranch;
        IsLeaf = isLeaf;
    }

    /// <summary>
    /// Serialization constructor.
    /// </summary>
    /// <param name="info"><see cref="SerializationInfo "/> instance holding the serialized data.</param>
    /// <param name="context">Describes the context of the serialization.</param>
    /// <exception cref="ArgumentNullException"><paramref name="info"/> is a <b>null</b> reference.</exception>
    protected NodeElement([NotNull] SerializationInfo info, StreamingContext context)
        : base(Always.PassThroughNonNull(info, "info"), context)
    {
        Always.RequiresNotNull(info, "info");
        _name = info.GetStringNotNull("Name");
        BrowsePath = info.GetObject<BrowsePath>("BrowsePath");
        NodePath = info.GetString("NodePath");
        NodeId = info.GetString("NodeId");
        IsBranch = info.GetBoolean("IsBranch");
        IsLeaf = info.GetBoolean("IsLeaf");
        HasChildren = info.GetBoolean("HasChildren");
    }

    #endregion

    #region Operators

    /// <summary>
    /// Determines whether two specified <see cref="NodeElement "/> instances have the same value.
    /// </summary>
    /// <param name="nodeElement1">The first <see cref="NodeElement "/> instance or <b>null</b>.</param>
    /// <param name="nodeElement2">The second <see cref="NodeElement "/> instance  or <b>null</b>.</param>
    /// <returns><b>true</b> if the value of <paramref name="nodeElement1"/> is the same as the value of
    /// <paramref name="nodeElement2"/>; otherwise, <b>false</b>.</returns>
    public static bool operator ==([CanBeNull] NodeElement nodeElement1,
        [CanBeNull] NodeElement nodeElement2)
    {
        if (ReferenceEquals(nodeElement1, nodeElement2))
            return true;
        if (ReferenceEquals(nodeElement1, null) || ReferenceEquals(nodeElement2, null))
            return false;
        return nodeElement1.Equals(nodeElement2);
    }

    /// <summary>
    /// Determines whether two specified <see cref="NodeElement "/> instances have different values.
    /// </summary>
    /// <param name="nodeElement1">The first <see cref="NodeElement "/> instance or <b>null</b>.</param>
    /// <param name="nodeElement2">The second <see cref="NodeElement "/> instance  or <b>null</b>.</param>
    /// <returns><b>true</b> if the value of <paramref name="nodeElement1"/> is different from the value of
    /// <paramref name="nodeElement2"/>; otherwise, <b>false</b>.</returns>
    public static bool operator !=([CanBeNull] NodeElement nodeElement1,
        [CanBeNull] NodeElement nodeElement2)
    {
        return !(nodeElement1 == nodeElement2);
    }

    /// <summary>
    /// Implicitly converts the <see cref="NodeElement"/> to a <see cref="String "/> containing its string
    /// representation, as returned by <see cref="ToString"/>.
    /// </summary>
    /// <param name="nodeElement">A <see cref="NodeElement"/> instance.</param>
    /// <returns>The string representation of the <paramref name="nodeElement"/>, or <b>null</b> if
    /// <paramref name="nodeElement"/> is <b>null</b>.</returns>
    [CanBeNull]
    public static implicit operator string([CanBeNull] NodeElement nodeElement)
    {
        if (nodeElement == null)
            return null;
        return nodeElement.ToString();
    }

    #endregion

    #region Helpers

    [NotNull]
    protected static IEnumerable<TElement> MakePathElements<TElement>([NotNull] IEnumerable<string> browseNames)
        where TElement : NodeElement, new()
    {
        Always.RequiresNotNull(browseNames, "browseNames");
        var partialPath = new BrowsePath();
        foreach (var browseName in browseNames)
        {
            partialPath.AppendBrowseName(browseName);
            var result = new TElement()
            {
                BrowsePath = new BrowsePath(partialPath),
                HasChildren = true,
                IsLeaf = true,
                IsBranch = true,
                Name = browseName,
            };
            yield return result;
        }
    }

    #endregion

    /// <summary>
    /// Defines class invariant.
    /// </summary>
    [UsedImplicitly]
    private static void ClassInvariant()
    {
    }

    /// <summary>
    /// Defines object invariant.
    /// </summary>
    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }

    /// <summary>
    /// Determines whether the specified is equal to the current <see cref="Object "/>.
    /// </summary>
    /// <param name="obj">The <see cref="Object "/> to compare with the current <see cref="Object "/>.</param>
    /// <returns><b>true</b> if the specified <see cref="Object "/> is equal to the current <see cref="Object "/>;
    /// otherwise, <b>false</b>.</returns>
    public override bool Equals(object obj)
    {
        if (obj == null || GetType() != obj.GetType())
        {
            return false;
        }
        // ReSharper disable once PossibleInvalidCastException
        var other = (NodeElement) obj;
        return Equals(other);
    }

    /// <summary>
    /// Serves as a hash function for a particular type. <see cref="GetHashCode "/> is suitable for use in
    /// hashing algorithms and data structures like a hash table.
    /// </summary>
    /// <returns>A hash code for the current <see cref="Object "/>.</returns>
    public override int GetHashCode()
    {
        return Name.GetHashCode() ^
               (BrowsePath?.GetHashCode() ?? 0) ^
               (NodePath?.GetHashCode() ?? 0) ^
               (NodeId?.GetHashCode() ?? 0) ^
               IsBranch.GetHashCode() ^
               IsLeaf.GetHashCode() ^
               HasChildren.GetHashCode();
    }

    /// <summary>
    /// Returns a string that represents this instance, consisting of the name and the node ID.
    /// </summary>
    /// <returns>A string that represents this instance.</returns>
    public override string ToString()
    {
        return FormattableString.Invariant($"{Name} -> {NodeId}");
    }

    /// <summary>
    /// Sets the <see cref="SerializationInfo"/> object with the data needed when serializing the
    /// <see cref="NodeElement"/>, in addition to the attributes that were applied.
    /// </summary>
    /// <param name="info">Holds the serialized data.</param>
    /// <param name="context">Describes the source and destination of the serialized stream.</param>
    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        Always.RequiresNotNull(info, "info");

        base.GetObjectData(info, context);
        info.AddValue("Name", Name);
        info.AddValue("BrowsePath", BrowsePath);
        info.AddValue("NodePath", NodePath);
        info.AddValue("NodeId", NodeId);
        info.AddValue("IsBranch", IsBranch);
        info.AddValue("IsLeaf", IsLeaf);
        info.AddValue("HasChildren", HasChildren);
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    string _NodeElement.DisplayString
    {
        get => ToString();
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    string _NodeElement.Name
    {
        get => Name;
        set => Name = value ?? "";
    }

    Type _NodeElement.GetType()
    {
        return base.GetType();
    }

    protected bool Equals([NotNull] NodeElement other)
    {
        Always.RequiresNotNull(other, "other");
        return base.Equals(other) &&
               other.Name == Name &&
               other.BrowsePath == BrowsePath &&
               other.NodePath == NodePath &&
               other.NodeId == NodeId &&
               other.IsBranch == IsBranch &&
               other.IsLeaf == IsLeaf &&
               other.HasChildren == HasChildren;
    }

    /// <summary>
    /// Reads "child" elements of the serialized NodeElement and populates this instance with their contents.
    /// </summary>
    /// <param name="reader"><see cref="XmlReader"/> instance that is being used for reading.</param>
    /// <exception cref="ArgumentNullException"><paramref name="reader"/> is a <b>null</b> reference.</exception>
    protected override void ReadXmlElement(XmlReader reader)
    {
        Always.RequiresNotNull(reader, "reader");

        base.ReadXmlElement(reader);
        Name = reader.ReadElementContentAsStringWithDefault("Name", XmlNs, DefaultName);
        BrowsePath = reader.DeserializeIfPresent<BrowsePath>("BrowsePath", XmlNs);
        NodePath = reader.ReadElementContentAsStringIfPresent("NodePath", XmlNs);
        NodeId = reader.ReadElementContentAsStringIfPresent("NodeId", XmlNs);
        IsBranch = reader.ReadElementContentAsBooleanWithDefault("IsBranch", XmlNs, DefaultIsBranch);
        IsLeaf = reader.ReadElementContentAsBooleanWithDefault("IsLeaf", XmlNs, DefaultIsLeaf);
        HasChildren = reader.ReadElementContentAsBooleanWithDefault("HasChildren", XmlNs, DefaultHasChildren);
    }

    /// <summary>
    /// Writes "child" elements of the serialized NodeElement, reading their values from this instance.
    /// </summary>
    /// <param name="writer"><see cref="XmlWriter"/> instance that is being used for writing.</param>
    /// <exception cref="ArgumentNullException"><paramref name="writer"/> is a <b>null</b> reference.</exception>
    protected override void WriteXmlElement(XmlWriter writer)
    {
        Always.RequiresNotNull(writer, "writer");

        base.WriteXmlElement(writer);
        writer.WriteElementStringWithDefault("Name", XmlNs, Name, DefaultName);
        writer.SerializeIfNotNull("BrowsePath", XmlNs, BrowsePath);
        writer.WriteElementStringIfNotNull("NodePath", XmlNs, NodePath);
        writer.WriteElementStringIfNotNull("NodeId", XmlNs, NodeId);
        writer.WriteElementStringAsBooleanWithDefault("IsBranch", XmlNs, IsBranch, DefaultIsBranch);
        writer.WriteElementStringAsBooleanWithDefault("IsLeaf", XmlNs, IsLeaf, DefaultIsLeaf);
        writer.WriteElementStringAsBooleanWithDefault("HasChildren", XmlNs, HasChildren, DefaultHasChildren);
    }

    #region Properties

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private string XmlNs => this.DataContractStaticNamespace();

    /// <summary>
    /// Specifies the browse path for the OPC node.
    /// </summary>
    /// <devdoc>
    /// Hints-related attributes:
    /// * DisplayAttribute is there because the name of the property is different than in OpcItemFilter
    /// * DefaultValueAttribute is here only because following tools require it for usable grids, even though it is
    ///   never really used (this is serialized as a list, so it does not apply here):
    ///     - System.ComponentModel.PropertyGrid
    ///     - System.Drawing.Design.CollectionEditor
    /// * RefreshPropertiesAttribute is needed to refresh the whole OpcItemFilter in the grid
    /// </devdoc>
    [DataMember(EmitDefaultValue = false)]
    [Description("Specifies the browse path for the OPC node.")]
    [Display(AutoGenerateField = false, Order = 51, ShortName = "Browse Path")]
    [DisplayName("Browse Path")]
    [DefaultValue(DefaultBrowsePath)]
    [PropertyBehavior(true)]
    [RefreshProperties(RefreshProperties.All)]
#if TESTER_ATTRIBUTES
    [ValidValue(null)]
    [ValidValues("BriviNex.BaseLibFactory.Browsing.BrowsePathInstances, BriviNex.BaseLibFactory, Version=" +
                 ThisAssembly.AssemblyVersion +
                 ", Culture=neutral, PublicKeyToken=" + ThisAssembly.AssemblyKeyPublicKeyTokenString)]
    [ValidValues(typeof(BrowsePath))]
#endif
    [ColumnDisplay(RefinementRank = 2)]
    public BrowsePath BrowsePath { get; set; }

    /// <summary>
    /// Specifies whether the element has children and can be used for a subsequent browse.
    /// </summary>
    [Category("Classification")]
    [Description("The element has children and can be used for a subsequent browse.")]
    [Display(AutoGenerateField = false, Order = 53, ShortName = "Has Children")]
    [DisplayName("Has Children")]
    [DefaultValue(DefaultHasChildren)]
    [PropertyBehavior(true)]
    [RefreshProperties(RefreshProperties.All)]
#if TESTER_ATTRIBUTES
    [ValidValue(false)]
    [ValidValue(true)]
#endif
    [ColumnDisplay(RefinementRank = 1, MaximumWidth = 8)]
    public bool HasChildren { get; set; }

    /// <summary>
    /// Determines whether the node is a branch (a "folder" the can contain other nodes).
    /// </summary>
    [Category("Classification")]
    [Description("The node is a branch (a \"folder\" the can contain other nodes).")]
    [Display(AutoGenerateField = true, Order = 5, ShortName = "Is Branch")]
    [DisplayName("Is Branch")]
    [DefaultValue(DefaultIsBranch)]
    [PropertyBehavior(true)]
    [RefreshProperties(RefreshProperties.All)]
#if TESTER_ATTRIBUTES
    [ValidValue(false)]
    [ValidValue(true)]
#endif
    [ColumnDisplay(MaximumWidth = 6)]
    public bool IsBranch { get; set; }

    /// <summary>
    /// Determines whether the node is a leaf.
    /// </summary>
    [Category("Classification")]
    [Description("The element is a leaf.")]
    [Display(AutoGenerateField = true, Order = 4, ShortName = "Is Leaf")]
    [DisplayName("Is Leaf")]
    [DefaultValue(DefaultIsLeaf)]
    [PropertyBehavior(true)]
    [RefreshProperties(RefreshProperties.All)]
#if TESTER_ATTRIBUTES
    [ValidValue(false)]
    [ValidValue(true)]
#endif
    [ColumnDisplay(MaximumWidth = 6)]
    public bool IsLeaf { get; set; }

    /// <summary>
    /// Determines whether this element describes a root of the address space.
    /// </summary>
    [Category("Classification")]
    [DefaultValue(false)]
    [Description("Determines whether this element describes a root of the address space.")]
    [Display(AutoGenerateField = false, Order = 52, ShortName = "Is Root")]
    [DisplayName("Is Root")]
    [ColumnDisplay(RefinementRank = 1, MaximumWidth = 6)]
    [XmlIgnore]
    public bool IsRoot
    {
        get
        {
            return IsBranch &&
                   String.IsNullOrEmpty(NodeId) &&
                   String.IsNullOrEmpty(NodePath) &&
                   (BrowsePath == null || BrowsePath.IsEmpty);
        }
    }

    /// <summary>
    /// Short user friendly portion of the namespace pointing to the element.
    /// </summary>
    /// <exception cref="ArgumentNullException">Value for the property, when set, is a <b>null</b> reference.</exception>
    [DefaultValue(DefaultName)]
    [Description("Short user friendly portion of the namespace pointing to the element.")]
    [Display(AutoGenerateField = true, Order = 1, ShortName = "Name")]
    [DisplayName("Name")]
#if TESTER_ATTRIBUTES
    [InvalidValue(null, typeof (ArgumentNullException))]
#endif
    [NotNull]
    [PropertyBehavior(true)]
    [RefreshProperties(RefreshProperties.All)]
#if TESTER_ATTRIBUTES
    [ValidValues(typeof (string))]
    [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=" +
                 ThisAssembly.AssemblyVersion +
                 ", Culture=neutral, PublicKeyToken=" + ThisAssembly.AssemblyKeyPublicKeyTokenString)]
#endif
    public string Name
    {
        get { return _name; }
        set
        {
            Always.RequiresNotNull(value, "value");
            _name = value;
        }
    }

    /// <summary>
    /// Serializable form of the OPC node element's unique identifier.
    /// </summary>
    [CanBeNull]
    [DataMember(EmitDefaultValue = false)]
    [DefaultValue(DefaultNodeId)]
    [Description("The unique identifier for this node.")]
    [Display(AutoGenerateField = true, Order = 2, ShortName = "Node ID")]
    [DisplayName("Node ID")]
    [PropertyBehavior(true)]
    [RefreshProperties(RefreshProperties.All)]
#if TESTER_ATTRIBUTES
    [ValidValue(null)]
    [ValidValues(typeof (string))]
    [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=" +
                 ThisAssembly.AssemblyVersion +
                 ", Culture=neutral, PublicKeyToken=" + ThisAssembly.AssemblyKeyPublicKeyTokenString)]
#endif
    public string NodeId { get; set; }

    /// <summary>
    /// Serializable form of the OPC node element's node path.
    /// </summary>
    [CanBeNull]
    [DataMember(EmitDefaultValue = false)]
    [Description("The node path for this node. Only used with OPC XML.")]
    [DefaultValue(DefaultNodePath)]
    [Display(AutoGenerateField = true, Order = 3, ShortName = "Node Path")]
    [DisplayName("Node Path")]
    [PropertyBehavior(true)]
    [RefreshProperties(RefreshProperties.All)]
#if TESTER_ATTRIBUTES
    [ValidValue(null)]
    [ValidValues(typeof (string))]
    [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=" +
                 ThisAssembly.AssemblyVersion +
                 ", Culture=neutral, PublicKeyToken=" + ThisAssembly.AssemblyKeyPublicKeyTokenString)]
#endif
    public string NodePath { get; set; }

    #endregion
}
}
