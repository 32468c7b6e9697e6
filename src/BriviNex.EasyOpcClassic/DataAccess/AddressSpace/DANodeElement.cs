using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml.Serialization;

using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel.DataAnnotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Navigation;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities;
using BriviNex.EasyOpc.DataAccess.AddressSpace.ComTypes;

namespace BriviNex.EasyOpc.DataAccess.AddressSpace
{
/// <summary>
/// Contains information gathered about an OPC node (branch or leaf in OPC-DA server's address space).
/// </summary>
[Serializable]
[ClassInterface(ClassInterfaceType.None)]
[CLSCompliant(true)]
[ComDefaultInterface(typeof(_DANodeElement))]
[ComVisible(true)]
[DefaultProperty(nameof(Name))]
[Description("Contains information gathered about an OPC node (branch or leaf in OPC-DA server's address space).")]
[Designable]
[DisplayName("OPC-DA Node Element")]
[Guid("AA433535-AA46-4B83-86FB-AD8848EA262A")]
[Instances("BriviNex.EasyOpcFactory.DataAccess.AddressSpace.DANodeElementInstances, BriviNex.EasyOpcFactory, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Instances(typeof(DANodeElement))]
[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[TypeConverter(typeof(ExpandableObjectConverter))]
public class DANodeElement : NodeElement, _DANodeElement
{
    /// <summary>
    /// Default node ID (or item ID).
    /// </summary>
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public const string DefaultNodeId = null;
    /// <summary>
    /// DefaultItemId is null, matching DefaultNodeId, because the item ID and the node ID are the
    /// same stored value.
    /// </summary>
    public const string DefaultItemId = null;

    /// <summary>
    /// Initializes a new instance of the <see cref="DANodeElement" /> class.
    /// </summary>
    // This public parameterless constructor is needed for serialization/deserialization.
    public DANodeElement()
    {
    }

    /// <summary>
    /// The descriptor supplies the paths and the item ID; the name starts empty and the node is
    /// marked as neither branch nor leaf but as having children.
    /// </summary>
    public DANodeElement([NotNull] DANodeDescriptor nodeDescriptor)
        : this
        (
            "",
            Always.PassThroughNonNull(nodeDescriptor, nameof(nodeDescriptor)).BrowsePath,
            Always.PassThroughNonNull(nodeDescriptor, nameof(nodeDescriptor)).NodePath,
            Always.PassThroughNonNull(nodeDescriptor, nameof(nodeDescriptor)).ItemId,
            false, false, true
            )
    {
    }

    public DANodeElement([NotNull] DANodeElement nodeElement)
        : base(Always.PassThroughNonNull(nodeElement, nameof(nodeElement)))
    {
        // ItemId is assigned again after the base copy; it writes to the same NodeId the base
        // constructor has already set.
        ItemId = nodeElement.ItemId;
    }

    public DANodeElement(
        [NotNull] string name,
        [CanBeNull] BrowsePath browsePath,
        [CanBeNull] string nodePath, [CanBeNull] string itemId,
        bool isBranch, bool isLeaf, bool hasChildren) :
        base(
            Always.PassThroughNonNull(name, nameof(name)),
            browsePath,
            nodePath, itemId,
            isBranch, isLeaf, hasChildren)
    {
    }

    // In theory, it's possible to add additional serializable fields by the derived classes. In such a case, reimplement the GetObjectData code in the derived classes.
    protected DANodeElement([NotNull] SerializationInfo info, StreamingContext context)
        : base(Always.PassThroughNonNull(info, nameof(info)), context)
    {
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    public static DANodeElement Root
    {
        get
        {
            // A new instance is built on every call, so callers may change the returned root
            // without affecting the next one. The empty item ID together with the root browse path
            // marks the top of the tree.
            return new DANodeElement
                { NodePath = null, ItemId = "", BrowsePath = BrowsePath.Root, HasChildren = true, IsBranch = true };
        }
    }

    public static bool operator ==([CanBeNull] DANodeElement nodeElement1, [CanBeNull] DANodeElement nodeElement2)
    {
        if (ReferenceEquals(nodeElement1, nodeElement2))
        {
            return true;
        }

        if ((nodeElement1 is null) || (nodeElement2 is null))
        {
            return false;
        }

        return nodeElement1.Equals(nodeElement2);
    }

    public static bool operator !=([CanBeNull] DANodeElement nodeElement1, [CanBeNull] DANodeElement nodeElement2)
    {
        return !(nodeElement1 == nodeElement2);
    }

    /// <summary>
    /// Make node elements from the specified list of node names.
    /// </summary>
    /// <param name="browseNames">The list of node names.</param>
    /// <returns>The list of nodes.</returns>
    [NotNull]
    public static IEnumerable<DANodeElement> MakePathElements([NotNull] IEnumerable<string> browseNames)
    {
        Always.RequiresNotNull(browseNames, nameof(browseNames));

        return NodeElement.MakePathElements<DANodeElement>(browseNames);
    }

    [UsedImplicitly]
    private static void ClassInvariant()
    {
    }

    /// <summary>
    /// The unique identifier for this item.
    /// </summary>
    [DataMember(EmitDefaultValue = false)]
    [DefaultValue(null)]
    [Description("The unique identifier for this item.")]
    [Display(AutoGenerateField = true, Order = 2, ShortName = "Item ID")]
    [DisplayName("Item ID")]
    [PropertyBehavior(true)]
    [RefreshProperties(RefreshProperties.All)]
    [ValidValue(null)]
    [ValidValues(typeof(string))]
    [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [XmlIgnore]
    public string ItemId
    {
        // ItemId and NodeId are two names for the same stored value, so setting one also changes
        // the other.
        get { return NodeId; }
        set { NodeId = value; }
    }

    /// <summary>
    /// Gets a value indicating whether this node element is a “hint” leaf versus being a valid item.
    /// </summary>
    [Category("Classification")]
    [ColumnDisplay(MaximumWidth = 6)]
    [DefaultValue(false)]
    [Description("This element is a “hint” leaf versus being a valid item.")]
    [Display(AutoGenerateField = true, Order = 6, ShortName = "Is Hint")]
    [DisplayName("Is Hint")]
    [XmlIgnore]
    public bool IsHint => IsLeaf && string.IsNullOrEmpty(ItemId);

    /// <summary>
    /// Gets a value indicating whether this node element is an item, i.e. it is a leaf but not a hint.
    /// </summary>
    [Category("Classification")]
    [ColumnDisplay(MaximumWidth = 6)]
    [DefaultValue(false)]
    [Description("This element is an item, i.e. it is a leaf but not a hint.")]
    [Display(AutoGenerateField = true, Order = 5, ShortName = "Is Item")]
    [DisplayName("Is Item")]
    [XmlIgnore]
    public bool IsItem => IsLeaf && !IsHint;

    /// <summary>
    /// Gets or sets the node name.
    /// </summary>
    /// <value>The name.</value>
    /// <exception cref="ArgumentNullException">when the value being set is a null reference.</exception>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [DefaultValue("")]
    [Description("Short user friendly portion of the namespace pointing to the element.")]
    [Display(AutoGenerateField = true, Order = 1, ShortName = "Name")]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [PropertyBehavior(true)]
    [RefreshProperties(RefreshProperties.All)]
    [ValidValues(typeof(string))]
    [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [NotNull]
    public new string Name
    {
        get { return base.Name; }
        set
        {
            // Null is rejected here, while the COM setter below turns null into an empty string
            // instead of throwing.
            Always.RequiresNotNull(value, nameof(value));
            base.Name = value;
        }
    }

    /// <summary>
    /// The unique identifier for this element, to be passed to underlying APIs.
    /// </summary>
    [Browsable(false)]
    [CanBeNull]
    [ColumnDisplay(RefinementRank = 2)]
    [DataMember(EmitDefaultValue = false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Display(AutoGenerateField = false, ShortName = "Node ID")]
    [XmlIgnore]
    [EditorBrowsable(EditorBrowsableState.Never)]
    [PropertyBehavior(true)]
    [RefreshProperties(RefreshProperties.All)]
    [ValidValue(null)]
    [ValidValues(typeof(string))]
    [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public new string NodeId
    {
        get { return base.NodeId; }
        set { base.NodeId = value; }
    }

    /// <summary>
    /// Determines whether the specified <see cref="Object" /> is equal to this instance.
    /// </summary>
    /// <param name="obj">The <see cref="Object" /> to compare with this instance.</param>
    /// <returns>
    ///   <c>true</c> if the specified <see cref="Object" /> is equal to this instance; otherwise, <c>false</c>.
    /// </returns>
    public override bool Equals(object obj)
    {
        // The exact runtime type must match, so a derived element never equals a base element that
        // has the same fields.
        if ((obj is null) || GetType() != obj.GetType())
        {
            return false;
        }

        var other = (DANodeElement)obj;
        return Equals(other);
    }

    /// <summary>
    /// Returns a hash code for this instance.
    /// </summary>
    /// <returns>
    /// A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table.
    /// </returns>
    public override int GetHashCode()
    {
        // The hash is taken from the base class, in line with equality, which is also decided by
        // the base class.
        return base.GetHashCode();
    }

    /// <summary>
    /// Creates a new object that is a copy of the current instance.
    /// </summary>
    public override object Clone()
    {
        return DeepClone();
    }

    public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
    {
        Always.RequiresNotNull(info, nameof(info));

        // Only base state is written, because this class adds no serializable fields of its own.
        base.GetObjectData(info, context);
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    string _DANodeElement.DisplayString => ToString();
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    string _DANodeElement.Name { get => Name; set => Name = value ?? ""; }

    /// <summary>
    /// Creates a new <see cref="DANodeElement">
    /// DANodeElement</see> that is a copy of the current instance.
    /// </summary>
    /// <returns>
    /// A new <see cref="DANodeElement">DANodeElement</see> that is a copy of this instance.
    /// </returns>
    [NotNull]
    private DANodeElement DeepClone()
    {
        return new DANodeElement(this);
    }

    private bool Equals([NotNull] DANodeElement other)
    {
        return base.Equals(other);
    }

    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }

    Type _DANodeElement.GetType()
    {
        return base.GetType();
    }
}

}
