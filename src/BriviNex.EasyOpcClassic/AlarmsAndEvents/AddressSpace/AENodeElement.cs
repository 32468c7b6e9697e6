using System;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;

using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Navigation;
using BriviNex.BaseLib.Testing;

using BriviNex.EasyOpc.AlarmsAndEvents;
using BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace;
using BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace.ComTypes;

using XmlIgnoreAttribute = System.Xml.Serialization.XmlIgnoreAttribute;

namespace BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace
{
#region AENodeElement class

/// <summary>
/// Contains information gathered about an OPC node (area or source in OPC event server's area space).
/// </summary>
/// <include file='..\..\..\DocSupport\BriviNex.EasyOpcDS.AlarmsAndEvents.AddressSpace.xml' path='docs/class[@name="AENodeElement"]/correspondanceToOpc'/>
[Designable]
[CLSCompliant(true)]
[ComVisible(true)]
[ClassInterface(ClassInterfaceType.None)]
[Guid("2FC5F0C9-31B0-47FD-A75B-A06DF93F3327")]
[ComDefaultInterface(typeof(_AENodeElement))]
[Serializable]
[Description("Contains information gathered about an OPC node (area or source in OPC event server's area space).")]
[SuppressMessage("Microsoft.Interoperability", "CA1405:ComVisibleTypeBaseTypesShouldBeComVisible")]
[SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
[Instances("BriviNex.EasyOpcFactory.AlarmsAndEvents.AddressSpace.AENodeElementInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Instances(typeof(AENodeElement))]
[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[TypeConverter(typeof(ExpandableObjectConverter))]
public class AENodeElement : NodeElement, _AENodeElement
{
    #region Public constants

    /// <summary>
    /// The default value of the <see cref="IsArea"/> property.
    /// </summary>
    public const bool DefaultIsArea = false;

    /// <summary>
    /// The default value of the <see cref="IsBranch"/> property.
    /// </summary>
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public const bool DefaultIsBranch = false;

    /// <summary>
    /// The default value of the <see cref="IsLeaf"/> property.
    /// </summary>
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public const bool DefaultIsLeaf = false;

    /// <summary>
    /// The default value of the <see cref="IsSource"/> property.
    /// </summary>
    public const bool DefaultIsSource = false;

    /// <summary>
    /// The default value of the <see cref="NodeId"/> property.
    /// </summary>
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public const string DefaultNodeId = null;

    /// <summary>
    /// The default value of the <see cref="QualifiedName"/> property.
    /// </summary>
    public const string DefaultQualifiedName = "";

    #endregion
    #region Public constructors

    /// <summary>
    /// The constructor.
    /// </summary>
    public AENodeElement()
        : this("", null, DefaultQualifiedName, DefaultIsArea, DefaultIsSource, false)
    {
    }

    /// <summary>
    /// A copy constructor.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    public AENodeElement(
        [NotNull] AENodeElement nodeElement)
        : this(nodeElement.Name, nodeElement.BrowsePath, nodeElement.QualifiedName,
            nodeElement.IsArea, nodeElement.IsSource, nodeElement.HasChildren)
    {
        // Code contracts
        ContractUtils.RequiresNotNull(nodeElement, "nodeElement");
        // This check runs after the chained constructor has already read nodeElement's members. A
        // null argument therefore fails in the initializer before these contracts are reached.
        Contract.Requires(nodeElement.Name != null);
    }

    /// <summary>
    /// The constructor.
    /// </summary>
    public AENodeElement(
        [NotNull] string name,
        [CanBeNull] BrowsePath browsePath,
        [CanBeNull] string qualifiedName,
        bool isArea,
        bool isSource,
        bool hasChildren) :
        base(name, browsePath, null, qualifiedName, isArea, isSource, hasChildren)
    {
        // Code contracts
        ContractUtils.RequiresNotNull(name, "name");
    }

    #endregion

    /// <summary>
    /// Deserialization constructor. The base class restores all state, and this class adds no
    /// fields of its own.
    /// </summary>
    /// <summary>
    /// Initializes an element for the node a descriptor identifies (the starting position of an address space
    /// traversal): the same browse path and qualified name, named by the last browse name (or else the qualified
    /// name), taken as an area that may have children.
    /// </summary>
    /// <param name="nodeDescriptor">The node descriptor.</param>
    public AENodeElement([NotNull] AENodeDescriptor nodeDescriptor)
        : this(GetNameOf(nodeDescriptor), nodeDescriptor.BrowsePath, nodeDescriptor.QualifiedName ?? DefaultQualifiedName,
            true, false, true)
    {
    }

    [NotNull]
    private static string GetNameOf([NotNull] AENodeDescriptor nodeDescriptor)
    {
        if (nodeDescriptor is null)
            throw new ArgumentNullException(nameof(nodeDescriptor));
        BrowsePath browsePath = nodeDescriptor.BrowsePath;
        if (browsePath != null && browsePath.BrowseNames.Count > 0)
            return browsePath.BrowseNames[browsePath.BrowseNames.Count - 1];
        return nodeDescriptor.QualifiedName ?? "";
    }

    protected AENodeElement([NotNull] SerializationInfo info, StreamingContext context)
        : base(info, context)
    {
        // Code contracts
        ContractUtils.RequiresNotNull(info, "info");
    }

    #region Public properties

    /// <summary>
    /// A convenience instance that can be used to address the root of the hierarchy.
    /// </summary>
    [NotNull]
    public static AENodeElement Root
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<AENodeElement>();
            // Every read builds a new instance, so callers may change the returned root without
            // touching other callers. Two Root values compare equal but are never the same
            // reference.
            return new AENodeElement(name: "", browsePath: null, qualifiedName: "", isArea: true, isSource: false,
                hasChildren: true);
        }
    }

    /// <summary>
    /// The node is an event area (a "folder" the can contain other nodes).
    /// </summary>
    [Description("The node is an event area (a \"folder\" the can contain other nodes).")]
    [Category("Classification")]
    [RefreshProperties(RefreshProperties.All)]
    [DefaultValue(DefaultIsArea)]
    [ValidValue(false)]
    [ValidValue(true)]
    [XmlIgnore]
    [PropertyBehavior(true)]
    public bool IsArea
    {
        // IsArea is another name for the base IsBranch flag and keeps no state of its own.
        // Designers refresh all properties on change because IsBranch shows the same value.
        get { return IsBranch; }
        set { IsBranch = value; }
    }

    /// <summary>
    /// The node is an event area (a "folder" the can contain other nodes).
    /// </summary>
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [RefreshProperties(RefreshProperties.All)]
    [ValidValue(false)]
    [ValidValue(true)]
    [XmlIgnore]
    [PropertyBehavior(true)]
    public new bool IsBranch
    {
        get { return base.IsBranch; }
        set { base.IsBranch = value; }
    }

    /// <summary>
    /// The node is an event source that can provide OPC events.
    /// </summary>
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [RefreshProperties(RefreshProperties.All)]
    [ValidValue(false)]
    [ValidValue(true)]
    [XmlIgnore]
    [PropertyBehavior(true)]
    public new bool IsLeaf
    {
        get { return base.IsLeaf; }
        set { base.IsLeaf = value; }
    }

    /// <summary>
    /// The node is an event source that can provide OPC events.
    /// </summary>
    [Description("The node is an event source that can provide OPC events.")]
    [Category("Classification")]
    [RefreshProperties(RefreshProperties.All)]
    [DefaultValue(DefaultIsSource)]
    [ValidValue(false)]
    [ValidValue(true)]
    [XmlIgnore]
    [PropertyBehavior(true)]
    public bool IsSource
    {
        // IsSource is another name for the base IsLeaf flag, so the area/source classification
        // lives in the base class. The shown code does not stop both flags being true at once.
        get { return IsLeaf; }
        set { IsLeaf = value; }
    }

    /// <summary>
    /// Short user friendly portion of the namespace pointing to the element.
    /// </summary>
    [Description("Short user friendly portion of the namespace pointing to the element.")]
    [RefreshProperties(RefreshProperties.All)]
    [DefaultValue("")]
    [NotNull]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [ValidValues(typeof(string))]
    [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [PropertyBehavior(true)]
    public string Name
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<string>();
            return base.Name;
        }
        set
        {
            // A null name is rejected here. The COM path maps null to "" before it reaches this
            // setter.
            ContractUtils.RequiresNotNull(value, "value");
            base.Name = value;
        }
    }

    /// <summary>
    /// Extensible OPC node identification attributes.
    /// Used free-form by individual servers to accommodate for properties not
    /// directly modeled by <see cref="EasyOpc.AlarmsAndEvents.AddressSpace.NodeElement"/> class.
    /// </summary>
    [Browsable(false)]
    [CanBeNull]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    [RefreshProperties(RefreshProperties.All)]
    [DefaultValue("")]
    [ValidValue(null)]
    [ValidValues(typeof(string))]
    [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [DataMember(EmitDefaultValue = false)]
    [XmlIgnore]
    [PropertyBehavior(true)]
    public new string NodeId
    {
        // NodeId is the same stored value as QualifiedName, so changing either one changes both.
        get { return base.NodeId; }
        set { base.NodeId = value; }
    }

    /// <summary>
    /// A more computing-friendly name for this area or source.
    /// Use free-form by individual servers to accommodate for flexible namespace organizations.
    /// </summary>
    [Browsable(false)]
    [CanBeNull]
    [RefreshProperties(RefreshProperties.All)]
    [DefaultValue(null)]
    [ValidValue(null)]
    [ValidValues(typeof(string))]
    [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [DataMember(EmitDefaultValue = false)]
    [XmlIgnore]
    [PropertyBehavior(true)]
    public new string NodePath
    {
        get { return base.NodePath; }
        set { base.NodePath = value; }
    }

    /// <summary>
    /// The fully qualified name for this area or source.
    /// Used free-form by individual servers to accommodate for flexible namespace organizations.
    /// </summary>
    /// <include file='..\..\..\DocSupport\BriviNex.EasyOpcDS.AlarmsAndEvents.xml' path='docs/class[@name="AEAreaBrowser"]/AddressClarification/correspondanceToOpc/OpcAENamespace/QualifiedName/*'/>
    /// <include file='..\..\..\DocSupport\BriviNex.EasyOpcDS.AlarmsAndEvents.xml' path='docs/class[@name="AEAreaBrowser"]/AddressClarification/effectOfLocaleAndQualifiedName/*'/>
    [Description("The fully qualified name for this area or source.")]
    [RefreshProperties(RefreshProperties.All)]
    [DefaultValue(DefaultQualifiedName)]
    [ValidValue(null)]
    [ValidValues(typeof(BrowsePath))]
    [ValidValues("BriviNex.BaseLibFactory.Browsing.BrowsePathInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [DataMember(EmitDefaultValue = false)]
    [XmlIgnore]
    [PropertyBehavior(true)]
    public string QualifiedName
    {
        // QualifiedName has no storage of its own: it reads and writes the base NodeId, so setting
        // one changes the other. The constructors pass qualifiedName in the base slot that feeds
        // this value, and the default "" differs from DefaultNodeId, which is null.
        get { return base.NodeId; }
        set { base.NodeId = value; }
    }

    #endregion
    #region Public operators

    /// <summary>
    /// Determines whether two node elements are equal.
    /// </summary>
    public static bool operator ==([CanBeNull] AENodeElement nodeElement1, [CanBeNull] AENodeElement nodeElement2)
    {
        // Comparing by reference first makes two nulls, or one instance against itself, equal
        // without calling Equals. The casts to object stop this operator from calling itself.
        if ((object)nodeElement1 == (object)nodeElement2)
            return true;
        // After the reference check, exactly one side can be null, so they are not equal.
        if ((object)nodeElement1 == null || (object)nodeElement2 == null)
            return false;
        return nodeElement1.Equals(nodeElement2);
    }

    /// <summary>
    /// Determines whether two node elements are not equal.
    /// </summary>
    public static bool operator !=([CanBeNull] AENodeElement nodeElement1, [CanBeNull] AENodeElement nodeElement2)
    {
        return !(nodeElement1 == nodeElement2);
    }

    #endregion
    #region Public methods

    /// <summary>
    /// Determines whether the specified object is equal to the current object.
    /// </summary>
    public override bool Equals(object obj)
    {
        // ReSharper disable HeuristicUnreachableCode
        // ReSharper disable ExpressionIsAlwaysNull
        if (obj == null || GetType() != obj.GetType())
            return false; // obj is null, or is not of the correct type.
        // ReSharper restore ExpressionIsAlwaysNull
        var other = (AENodeElement)obj;
        // The argument is typed as AENodeElement, so this calls the private overload that compares
        // through the base class. It does not call this method again.
        return Equals(other); // Checking fine types
        // ReSharper restore HeuristicUnreachableCode
    }

    /// <summary>
    /// Serves as a hash function for a particular type. 
    /// </summary>
    public override int GetHashCode()
    {
        // The hash comes from the base class because equality also ends in the base class, so
        // equal elements keep equal hashes.
        return base.GetHashCode();
    }

    /// <include file='..\..\..\DocSupport\BriviNex.BaseLib.xml' path='docs/ICloneableClone/methodMain/*'/>
    public override object Clone()
    {
        // The copy goes through the copy constructor, so only the values that constructor passes
        // are carried over: name, browse path, qualified name, area and source flags, and
        // HasChildren. NodePath is not passed there.
        return DeepClone();
    }

    /// <include file='..\..\..\DocSupport\BriviNex.BaseLib.xml' path='docs/ISerializableGetObjectData/methodSpecializations/*'/>
    [SecurityCritical]
    [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#1")]
    [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#0")]
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
    [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
    public override void GetObjectData(
        [NotNull] SerializationInfo info, StreamingContext context)
    {
        // Code contracts
        NoContract.RequiresNotNull(info, "info");
        // This type has no extra fields, so the base class writes everything. The deserialization
        // constructor reads it back through the base class the same way.
        base.GetObjectData(info, context);
    }

    #endregion
    #region Private and protected methods

    /// <summary>
    /// COM clients get the same text as ToString.
    /// </summary>
    string _AENodeElement.DisplayString { get { return ToString(); } }
    /// <summary>
    /// A COM caller may pass null, for example from script. The setter turns it into "" so the
    /// non-null contract on Name holds instead of throwing.
    /// </summary>
    string _AENodeElement.Name { get { return Name; } set { Name = value ?? ""; } }

    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes")]
    [NotNull]
    public static IEnumerable<AENodeElement> MakePathElements(
        [NotNull] IEnumerable<string> browseNames)
    {
        ContractUtils.RequiresNotNull(browseNames, "browseNames");
        ContractUtils.EnsuresNotNullResult<IEnumerable<AENodeElement>>();
        // Each browse name becomes an area node that reports having children, with no browse path
        // and an empty qualified name. For example, {"Plant", "Line1"} gives two area elements
        // named "Plant" and "Line1". ToList runs the projection at once, so later changes to the
        // input sequence have no effect. A null item fails the name check in the constructor.
        return browseNames.Select(browseName => new AENodeElement(browseName, null, DefaultQualifiedName, true, false, true)).ToList();
    }

    /// <summary>
    /// Returns a deep clone of the object.
    /// </summary>
    [NotNull]
    private AENodeElement DeepClone()
    {
        ContractUtils.EnsuresNotNullResult<AENodeElement>();
        // The clone is a new AENodeElement built by the copy constructor, so its concrete type
        // stays the same.
        return new AENodeElement(this);
    }

    // A "candidate for public method" <see cref="System.Object.Equals(Object)"/>
    // C# does not acknowledge that the finer points of equality of derived types
    // matter (unless "new" operator is used).
    private bool Equals([NotNull] AENodeElement other)
    {
        // Code contracts
        ContractUtils.RequiresNotNull(other, "other");
        // The exact-type test in Equals(object) has already run, so this relies only on the base
        // class comparison.
        return base.Equals(other);
    }

    #endregion
    #region Private ObjectInvariant method

    [ContractInvariantMethod, UsedImplicitly]
    private static void ClassInvariant()
    {
    }

    // Defines the valid states of this object.
    [ContractInvariantMethod, UsedImplicitly]
    private void ObjectInvariant()
    {
    }

    #endregion
    #region _AENodeElement interface implementation

    /// <summary>
    /// This interface member forwards GetType to the base class so COM clients can read the runtime
    /// type.
    /// </summary>
    Type _AENodeElement.GetType()
    {
        return base.GetType();
    }

    #endregion
}

#endregion

} // namespace BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace
