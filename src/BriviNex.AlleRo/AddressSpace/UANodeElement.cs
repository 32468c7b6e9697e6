/*
 * Holds what is known about one node of an OPC-UA server's address space: its node ID, class,
 * browse name, display name and type definition, the reference type and direction by which it was
 * reached, and its browse path. Every public constructor chains into the eight-argument one, which
 * rejects nulls, and each reference-typed setter repeats that check. The same eight values travel
 * through binary serialization (GetObjectData and the protected constructor), XML persistence
 * (WriteXmlElement and ReadXmlElement) and cloning (the copy constructor), so adding a value means
 * updating all of these and Equals together. Equality compares every value plus the base class,
 * while hashing and NodesEqual use only NodeId.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.ComponentModel.DataAnnotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Runtime;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml.Extensions;
using BriviNex.EasyOpc.UA.Navigation;
namespace BriviNex.EasyOpc.UA.AddressSpace
{
    /// <summary>
    /// Contains information gathered about a node in OPC server's address space.
    /// </summary>
    [Serializable]
    [Description("Contains information gathered about a node in OPC server's address space.")]
    [Instances(typeof(UANodeElement))]
    [Instances("BriviNex.EasyOpcFactory.UA.AddressSpace.UANodeElementInstances, BriviNex.EasyOpcFactory, " + AssemblyRef.Version + ", " + AssemblyRef.Culture + ", " + AssemblyRef.PublicKeyToken)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, " + AssemblyRef.Version + ", " + AssemblyRef.Culture + ", " + AssemblyRef.PublicKeyToken)]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(ComTypes._UANodeElement))]
    [ComVisible(true)]
    [Guid("EF28FB7A-CF19-4288-ACC3-5A87085D7ECC")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [Designable, DisplayName("OPC-UA Node Element"), DefaultProperty("BrowseName")]
    public class UANodeElement : Info, ComTypes._UANodeElement, IUANodeElement
    {
        #region Public constants
        /// <summary>
        /// Matches the [DefaultValue(false)] on IsForward and the bool default that the
        /// five-argument constructor passes, so an element built without a reference direction is
        /// not marked forward and ToString shows it with "!".
        /// </summary>
        public const bool DefaultIsForward = false;
        #endregion

        #region Private fields

        /// <summary>
        /// Kept non-null by the constructors and the BrowseName setter; "no browse name" is
        /// UAQualifiedName.Null, not a null reference.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] [NotNull] private UAQualifiedName _browseName;
        /// <summary>
        /// Constructors that take no path store UABrowsePath.Null here, and the setter rejects
        /// null.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] [NotNull] private UABrowsePath _browsePath;
        /// <summary>
        /// An unknown display name is the empty string, which is also the [DefaultValue] and the
        /// XML default.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] [NotNull] private string _displayName;
        /// <summary>
        /// GetHashCode reads only this value, so changing NodeId on an element that sits in a
        /// hashed collection makes it unreachable there.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] [NotNull] private UANodeId _nodeId;
        /// <summary>
        /// Value type with no null guard; UANodeClass.None is the value used when the class is
        /// unknown.
        /// </summary>
        private UANodeClass _nodeClass;
        /// <summary>
        /// UANodeId.Null when the element was built without a reference type, as by the shorter
        /// constructors.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] [NotNull] private UANodeId _referenceTypeId;
        /// <summary>
        /// UANodeId.Null when no type definition was given, as by the single-argument constructor.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] [NotNull] private UANodeId _typeDefinition;

        #endregion

        #region Constructor (default)

        /// <summary>
        /// Constructor (default).
        /// </summary>
        [ThrowsNothing]
        public UANodeElement() :
            this(UANodeId.Null)
        {
        }

        #endregion

        #region Constructor (from another object)

        /// <summary>
        /// Constructor (from another object).
        /// </summary>
        /// <param name="nodeElement">Node element to copy.</param>
        [Throws(typeof(ArgumentNullException))]
        public UANodeElement([NotNull] IUANodeElement nodeElement)
            : this(new UANodeId(nodeElement.PassThroughNonNull(nameof(nodeElement)).NodeId),
                nodeElement.PassThroughNonNull(nameof(nodeElement)).NodeClass,
                new UAQualifiedName(nodeElement.PassThroughNonNull(nameof(nodeElement)).BrowseName),
                nodeElement.PassThroughNonNull(nameof(nodeElement)).DisplayName,
                new UANodeId(nodeElement.PassThroughNonNull(nameof(nodeElement)).TypeDefinition),
                new UANodeId(nodeElement.PassThroughNonNull(nameof(nodeElement)).ReferenceTypeId),
                nodeElement.PassThroughNonNull(nameof(nodeElement)).IsForward,
                new UABrowsePath(nodeElement.PassThroughNonNull(nameof(nodeElement)).BrowsePath))
        {
            // Checks each reference-typed property of the source and names a failing one as
            // nodeElement.X in the exception.
            nodeElement.NodeId.RequiresNotNull("nodeElement.NodeId");
            nodeElement.BrowseName.RequiresNotNull("nodeElement.BrowseName");
            nodeElement.DisplayName.RequiresNotNull("nodeElement.DisplayName");
            nodeElement.TypeDefinition.RequiresNotNull("nodeElement.TypeDefinition");
            nodeElement.ReferenceTypeId.RequiresNotNull("nodeElement.ReferenceTypeId");
            nodeElement.BrowsePath.RequiresNotNull("nodeElement.BrowsePath");
        }

        #endregion

        #region Constructor (shortened form)
        /// <summary>
        /// Constructor (shortened form).
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        public UANodeElement([NotNull] UANodeId nodeId)
            : this(nodeId.PassThroughNonNull(nameof(nodeId)), UANodeClass.None, UAQualifiedName.Null, "", UANodeId.Null)
        {
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor.
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(InvalidEnumArgumentException))]
        public UANodeElement([NotNull] UANodeId nodeId, UANodeClass nodeClass, [NotNull] UAQualifiedName browseName, [NotNull] string displayName, [NotNull] UANodeId typeDefinition)
            : this(nodeId.PassThroughNonNull(nameof(nodeId)),
                nodeClass,
                browseName.PassThroughNonNull(nameof(browseName)),
                displayName.PassThroughNonNull(nameof(displayName)),
                typeDefinition.PassThroughNonNull(nameof(typeDefinition)),
                UANodeId.Null,
                default,
                UABrowsePath.Null)
        {
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor.
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(InvalidEnumArgumentException))]
        public UANodeElement([NotNull] UANodeId nodeId, UANodeClass nodeClass, [NotNull] UAQualifiedName browseName, [NotNull] string displayName, [NotNull] UANodeId typeDefinition, [NotNull] UANodeId referenceTypeId, bool isForward)
            : this(nodeId.PassThroughNonNull(nameof(nodeId)),
                nodeClass,
                browseName.PassThroughNonNull(nameof(browseName)),
                displayName.PassThroughNonNull(nameof(displayName)),
                typeDefinition.PassThroughNonNull(nameof(typeDefinition)),
                referenceTypeId.PassThroughNonNull(nameof(referenceTypeId)),
                isForward,
                UABrowsePath.Null)
        {
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor.
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(InvalidEnumArgumentException))]
        public UANodeElement([NotNull] UANodeId nodeId, UANodeClass nodeClass, [NotNull] UAQualifiedName browseName, [NotNull] string displayName, [NotNull] UANodeId typeDefinition, [NotNull] UANodeId referenceTypeId, bool isForward, [NotNull] UABrowsePath browsePath)
        {
            // All reference arguments are checked before any field is set; nodeClass and isForward
            // are value types and need no check.
            nodeId.RequiresNotNull(nameof(nodeId));
            browseName.RequiresNotNull(nameof(browseName));
            displayName.RequiresNotNull(nameof(displayName));
            typeDefinition.RequiresNotNull(nameof(typeDefinition));
            referenceTypeId.RequiresNotNull(nameof(referenceTypeId));
            browsePath.RequiresNotNull(nameof(browsePath));

            // NodeId, BrowseName and ReferenceTypeId go straight to their fields while the others
            // go through setters; both routes store the same value because nulls were rejected
            // above.
            _nodeId = nodeId;
            NodeClass = nodeClass;
            _browseName = browseName;
            DisplayName = displayName;
            TypeDefinition = typeDefinition;
            _referenceTypeId = referenceTypeId;
            IsForward = isForward;
            BrowsePath = browsePath;
        }

        #endregion

        #region Constructor (deserialization)

        /// <summary>
        /// Constructor.
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(SerializationException))]
        protected UANodeElement([NotNull] SerializationInfo info, StreamingContext context)
            : base(info.PassThroughNonNull(nameof(info)), context)
        {
            // Each key must match the name GetObjectData uses; reads are by key, so their order
            // here does not matter.
            this._nodeId = info.GetObjectNotNull<UANodeId>("NodeId");
            // NodeClass and IsForward are value types and are the only values read without a
            // NotNull helper.
            NodeClass = info.GetObject<UANodeClass>("NodeClass");
            this._browseName = info.GetObjectNotNull<UAQualifiedName>("BrowseName");
            this._displayName = info.GetStringNotNull("DisplayName");
            this._typeDefinition = info.GetObjectNotNull<UANodeId>("TypeDefinition");
            this._referenceTypeId = info.GetObjectNotNull<UANodeId>("ReferenceTypeId");
            IsForward = info.GetBoolean("IsForward");
            this._browsePath = info.GetObjectNotNull<UABrowsePath>("BrowsePath");
        }

        #endregion

        #region Operators

        /// <summary>
        /// Equality operator.
        /// </summary>
        [ThrowsNothing]
        public static bool operator ==([CanBeNull] UANodeElement left, [CanBeNull] UANodeElement right)
        {
            // Object.Equals returns true for two nulls, false when only one side is null, and
            // otherwise calls the overridden Equals(object), so == compares all values rather than
            // references.
            return Object.Equals(left, right);
        }

        /// <summary>
        /// Inequality operator.
        /// </summary>
        [ThrowsNothing]
        public static bool operator !=([CanBeNull] UANodeElement left, [CanBeNull] UANodeElement right)
        {
            // Exact negation of ==, so both operators agree on null inputs.
            return !Object.Equals(left, right);
        }

        /// <summary>
        /// Explicit conversion operator.
        /// </summary>
        [ThrowsNothing]
        [CanBeNull, ContractAnnotation("null => null; notnull => notnull")]
        public static explicit operator UABrowsePath([CanBeNull] UANodeElement nodeElement)
        {
            // Null gives null; otherwise the element's own BrowsePath object is returned, not a
            // new one.
            return nodeElement?.BrowsePath;
        }

        /// <summary>
        /// Compares two nodes for equality and returns true or false.
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        public static bool NodesEqual([NotNull] UANodeElement first, [NotNull] UANodeElement second)
        {
            // Unlike == and Equals, only node IDs are compared, so two elements for the same node
            // reached through different references or with different display names count as equal
            // here.
            first.RequiresNotNull(nameof(first));
            second.RequiresNotNull(nameof(second));
            // Uses UANodeId's == operator on the two NodeId values.
            return first.NodeId == second.NodeId;
        }

        /// <summary>
        /// Explicit conversion operator.
        /// </summary>
        [ThrowsNothing]
        [CanBeNull, ContractAnnotation("null => null; notnull => notnull")]
        public static explicit operator UANodeId([CanBeNull] UANodeElement nodeElement)
        {
            // Null gives null; otherwise the element's own NodeId object is returned.
            return nodeElement?.NodeId;
        }

        /// <summary>
        /// Explicit conversion operator.
        /// </summary>
        [ThrowsNothing]
        [CanBeNull, ContractAnnotation("null => null; notnull => notnull")]
        public static explicit operator UAQualifiedName([CanBeNull] UANodeElement nodeElement)
        {
            // Null gives null; otherwise the element's own BrowseName object is returned.
            return nodeElement?.BrowseName;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Browse name of the node (this string is intended for programmatic use).
        /// </summary>
        [Description("Browse name of the node (this string is intended for programmatic use).")]
        [Display(AutoGenerateField = true, Order = 101, ShortName = "Browse\nName")]
        [DisplayName("Browse Name")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        [ValidValues(typeof(UAQualifiedName))]
        [ValidValues("BriviNex.EasyOpcFactory.UA.AddressSpace.UAQualifiedNameInstances, BriviNex.EasyOpcFactory, " + AssemblyRef.Version + ", " + AssemblyRef.Culture + ", " + AssemblyRef.PublicKeyToken)]
        public UAQualifiedName BrowseName
        {
            [ThrowsNothing]
            get
            {
                return this._browseName;
            }
            [Throws(typeof(ArgumentNullException))]
            set
            {
                // Use UAQualifiedName.Null, not null, to clear the browse name; ResetBrowseName
                // does exactly that.
                value.RequiresNotNull(nameof(value));
                this._browseName = value;
            }
        }

        /// <summary>
        /// OPC-UA browse path of the node.
        /// </summary>
        [Description("Specifies the browse path for the OPC-UA node.")]
        [Display(AutoGenerateField = false, Order = 108, ShortName = "Browse\nPath")]
        [DisplayName("Browse Path")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        [ValidValues(typeof(UABrowsePath))]
        [ValidValues("BriviNex.EasyOpcFactory.UA.AddressSpace.UABrowsePathInstances, BriviNex.EasyOpcFactory, " + AssemblyRef.Version + ", " + AssemblyRef.Culture + ", " + AssemblyRef.PublicKeyToken)]
        [ColumnDisplay(RefinementRank = 2)]
        public UABrowsePath BrowsePath
        {
            [ThrowsNothing]
            get
            {
                return this._browsePath;
            }
            [Throws(typeof(ArgumentNullException))]
            set
            {
                // Use UABrowsePath.Null to clear the path; ToUANodeDescriptor and the explicit
                // conversion pass this object on as is.
                value.RequiresNotNull(nameof(value));
                this._browsePath = value;
            }
        }

        /// <summary>
        /// NodeId of this node.
        /// </summary>
        [Description("Node Id of this node.")]
        [Display(AutoGenerateField = true, Order = 104, ShortName = "Node\nID")]
        [DisplayName("Node ID")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        [ValidValues(typeof(UANodeId))]
        [ValidValues("BriviNex.EasyOpcFactory.UA.AddressSpace.UANodeIdInstances, BriviNex.EasyOpcFactory, " + AssemblyRef.Version + ", " + AssemblyRef.Culture + ", " + AssemblyRef.PublicKeyToken)]
        public UANodeId NodeId
        {
            [ThrowsNothing]
            get
            {
                return this._nodeId;
            }
            [Throws(typeof(ArgumentNullException))]
            set
            {
                // Rejects null; because GetHashCode depends on this value, set it before the
                // element is added to a hashed collection.
                value.RequiresNotNull(nameof(value));
                this._nodeId = value;
            }
        }

        /// <summary>
        /// Gets or sets whether the node has been reached by following a forward reference.
        /// </summary>
        [Category("Classification")]
        [ColumnDisplay(MaximumWidth = 7)]
        [DefaultValue(false)]
        [Description("The node has been reached by following a forward reference.")]
        [Display(AutoGenerateField = false, Order = 103, ShortName = "Is\nForward")]
        [DisplayName("Is Forward")]
        [PropertyBehavior(true)]
        [ThrowsNothing]
        public bool IsForward { get; set; }

        /// <summary>
        /// Gets or sets the display name of the node.
        /// </summary>
        [ColumnDisplay(RefinementRank = 1)]
        [DefaultValue("")]
        [Description("The display name of the node (this string is localized and intended to be human readable).")]
        [Display(AutoGenerateField = false, Order = 107, ShortName = "Display\nName")]
        [DisplayName("Display Name")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        public string DisplayName
        {
            [ThrowsNothing]
            get
            {
                return this._displayName;
            }
            [Throws(typeof(ArgumentNullException))]
            set
            {
                // COM callers reach this setter through the explicit DisplayName member, which
                // first turns null into the empty string.
                value.RequiresNotNull(nameof(value));
                this._displayName = value;
            }
        }

        /// <summary>
        /// Gets or sets the class of the node.
        /// </summary>
        [DefaultValue(UANodeClass.None)]
        [Description("The class of the node.")]
        [Display(AutoGenerateField = true, Order = 105, ShortName = "Node\nClass")]
        [DisplayName("Node Class")]
        [PropertyBehavior(true)]
        public UANodeClass NodeClass
        {
            [ThrowsNothing]
            get
            {
                return this._nodeClass;
            }
            [Throws(typeof(InvalidEnumArgumentException))]
            set
            {
                this._nodeClass = value;
            }
        }

        /// <summary>
        /// NodeId of the reference type that was used to reach the node.
        /// </summary>
        [Description("Type Id of the reference that was used to reach the node.")]
        [Display(AutoGenerateField = true, Order = 102, ShortName = "Reference\nType ID")]
        [DisplayName("Reference Type ID")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        [ValidValues(typeof(UANodeId))]
        [ValidValues("BriviNex.EasyOpcFactory.UA.AddressSpace.UANodeIdInstances, BriviNex.EasyOpcFactory, " + AssemblyRef.Version + ", " + AssemblyRef.Culture + ", " + AssemblyRef.PublicKeyToken)]
        [ColumnDisplay(Categorized = true)]
        public UANodeId ReferenceTypeId
        {
            [ThrowsNothing]
            get
            {
                return this._referenceTypeId;
            }
            [Throws(typeof(ArgumentNullException))]
            set
            {
                // Rejects null; UANodeId.Null stands for no reference type and is what
                // ShouldSerializeReferenceTypeId treats as default.
                value.RequiresNotNull(nameof(value));
                this._referenceTypeId = value;
            }
        }

        /// <summary>
        /// NodeId of the type of this node.
        /// </summary>
        [Description("Type Id of the type of this node.")]
        [Display(AutoGenerateField = false, Order = 106, ShortName = "Type\nDefinition")]
        [DisplayName("Type Definition")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        [ValidValues(typeof(UANodeId))]
        [ValidValues("BriviNex.EasyOpcFactory.UA.AddressSpace.UANodeIdInstances, BriviNex.EasyOpcFactory, " + AssemblyRef.Version + ", " + AssemblyRef.Culture + ", " + AssemblyRef.PublicKeyToken)]
        [ColumnDisplay(RefinementRank = 1)]
        public UANodeId TypeDefinition
        {
            [ThrowsNothing]
            get
            {
                return this._typeDefinition;
            }
            [Throws(typeof(ArgumentNullException))]
            set
            {
                // Rejects null; UANodeId.Null is the default that ResetTypeDefinition restores.
                value.RequiresNotNull(nameof(value));
                this._typeDefinition = value;
            }
        }

        #endregion

        #region Object overrides
        /// <summary>
        /// Equals().
        /// </summary>
        [ThrowsNothing]
        public override bool Equals([CanBeNull]object obj)
        {
            // Null is never equal; the reference check below is a shortcut that skips the value
            // comparison.
            if (obj == null)
            {
                return false;
            }
            if (ReferenceEquals(this, obj))
            {
                return true;
            }
            // Runtime types must match exactly, so a subclass instance never equals a plain
            // UANodeElement even when all eight values agree.
            if (obj.GetType() != GetType())
            {
                return false;
            }
            // The cast cannot fail after the type check, and it selects the protected overload
            // rather than calling this method again.
            return this.Equals((UANodeElement) obj);
        }

        /// <summary>
        /// GetHashCode().
        /// </summary>
        [ThrowsNothing]
        public override int GetHashCode()
        {
            // Equal elements always have equal NodeIds, so hashing that one value keeps
            // GetHashCode consistent with Equals; elements that differ only in other values simply
            // share a hash.
            return NodeId.GetHashCode();
        }

        /// <summary>
        /// ToString().
        /// </summary>
        [ThrowsNothing]
        [NotNull]
        public override string ToString()
        {
            // Invariant formatting keeps the text independent of the current culture. For browse
            // name Foo, class None and IsForward false the result is "Foo -> " plus the node's
            // ExpandedText plus " (None) !"; when IsForward is true the text ends in a trailing
            // space instead of "!".
            return FormattableString.Invariant($"{BrowseName} -> {NodeId.ExpandedText} ({NodeClass}) {(IsForward ? "" : "!")}");
        }
        #endregion

        #region ToUANodeDescriptor()

        /// <summary>
        /// Convert to node descriptor.
        /// </summary>
        [ThrowsNothing]
        [Description("Converts a UANodeElement to a node descriptor.")]
        public UANodeDescriptor ToUANodeDescriptor()
        {
            // Only NodeId and BrowsePath carry over; class, names, type definition and reference
            // data are dropped.
            return new UANodeDescriptor(this.NodeId, this.BrowsePath);
        }

        #endregion

        #region ICloneable Members (and any implicitly implemented interfaces)

        /// <summary>
        /// Create a copy of this instance.
        /// </summary>
        [ThrowsNothing]
        public override object Clone()
        {
            // Goes through the copy constructor, which builds new UANodeId, UAQualifiedName and
            // UABrowsePath objects from this element's values; the display name string is shared,
            // which is harmless because strings are immutable.
            return DeepClone();
        }

        /// <summary>
        /// Create a copy of this instance.
        /// </summary>
        [NotNull]
        [ThrowsNothing]
        private UANodeElement DeepClone()
        {
            return new UANodeElement(this);
        }

        #endregion

        #region ISerializable Members

        /// <summary>
        /// Populates a <see cref="SerializationInfo" /> with the data needed to serialize the target object.
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(SerializationException))]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Base data is added first, and the keys written below must match those the protected
            // deserialization constructor reads.
            info.RequiresNotNull("info");

            base.GetObjectData(info, context);

            info.AddValue("NodeId", this.NodeId);
            info.AddValue("NodeClass", NodeClass);
            info.AddValue("BrowseName", this.BrowseName);
            info.AddValue("DisplayName", this.DisplayName);
            info.AddValue("TypeDefinition", this.TypeDefinition);
            info.AddValue("ReferenceTypeId", this.ReferenceTypeId);
            info.AddValue("IsForward", this.IsForward);
            info.AddValue("BrowsePath", this.BrowsePath);
        }
        #endregion

        #region ComTypes._UANodeElement members (explicitly implemented)

        /// <summary>
        /// COM clients get the same text as ToString through this member.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ThrowsNothing]
        string ComTypes._UANodeElement.DisplayString
        {
            get { return ToString(); }
        }

        /// <summary>
        /// Implemented explicitly so the COM setter can map null before calling the public
        /// property.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string ComTypes._UANodeElement.DisplayName
        {
            [ThrowsNothing]
            get { return this.DisplayName; }
            // A null from a COM client becomes the empty string, so it never reaches the null
            // check in the public setter.
            [Throws(typeof(ArgumentException))]
            set { this.DisplayName = value ?? ""; }
        }
        #endregion

        #region Protected methods

        /// <summary>
        /// Determines whether this instance and another specified object have the same value.
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        protected bool Equals([NotNull] UANodeElement other)
        {
            // Equals(object) only calls this with a non-null argument of the same runtime type.
            other.RequiresNotNull(nameof(other));
            // Base state is compared first, then all eight values; BrowsePath.Equals is called as
            // an instance method, which relies on BrowsePath never being null, and DisplayName is
            // compared with String.Equals, which is ordinal and case-sensitive.
            return base.Equals(other) && Object.Equals(BrowseName, other.BrowseName) && BrowsePath.Equals(other.BrowsePath) && Object.Equals(NodeId, other.NodeId) && IsForward.Equals(other.IsForward) && String.Equals(DisplayName, other.DisplayName) && NodeClass == other.NodeClass && Object.Equals(ReferenceTypeId, other.ReferenceTypeId) && Object.Equals(TypeDefinition, other.TypeDefinition);
        }
        #endregion

        #region Xml persistence (optional)
        /// <summary>
        /// Reads from the given XML reader.
        /// </summary>
        [Throws(typeof(ArgumentException))]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(InvalidOperationException))]
        [Throws(typeof(XmlException))]
        protected override void ReadXmlElement(XmlReader reader)
        {
            // Elements are read in the same order WriteXmlElement writes them, which a
            // forward-only XmlReader needs; each missing element falls back to the same default
            // value the writer is given.
            reader.RequiresNotNull(nameof(reader));

            base.ReadXmlElement(reader);

            // Assigning through the properties applies their null checks to whatever the reader
            // returns.
            BrowseName = reader.DeserializeWithDefault<UAQualifiedName>("BrowseName", XmlNs, UAQualifiedName.Null);
            BrowsePath = reader.DeserializeWithDefault<UABrowsePath>("BrowsePath", XmlNs, UABrowsePath.Null);
            NodeId = reader.DeserializeWithDefault<UANodeId>("NodeId", XmlNs, UANodeId.Null);
            IsForward = reader.ReadElementContentAsBooleanWithDefault("IsForward", XmlNs, default);
            // A missing DisplayName element becomes the empty string, matching the property's
            // [DefaultValue].
            DisplayName = reader.ReadElementContentAsStringWithDefault("DisplayName", XmlNs, "");
            NodeClass = reader.ReadElementContentAsEnumWithDefault("NodeClass", XmlNs, UANodeClass.None);
            ReferenceTypeId = reader.DeserializeWithDefault<UANodeId>("ReferenceTypeId", XmlNs, UANodeId.Null);
            TypeDefinition = reader.DeserializeWithDefault<UANodeId>("TypeDefinition", XmlNs, UANodeId.Null);
        }

        /// <summary>
        /// Writes to the given XML writer.
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(InvalidOperationException))]
        protected override void WriteXmlElement(XmlWriter writer)
        {
            // Base content goes first, then the eight elements in the order ReadXmlElement
            // expects; each call passes the same default as its reader counterpart, so reordering
            // one side without the other breaks round-tripping.
            writer.RequiresNotNull(nameof(writer));

            base.WriteXmlElement(writer);

            writer.SerializeWithDefault("BrowseName", XmlNs, BrowseName, UAQualifiedName.Null);
            writer.SerializeWithDefault("BrowsePath", XmlNs, BrowsePath, UABrowsePath.Null);
            writer.SerializeWithDefault("NodeId", XmlNs, NodeId, UANodeId.Null);
            writer.WriteElementStringAsBooleanWithDefault("IsForward", XmlNs, IsForward, default);
            writer.WriteElementStringWithDefault("DisplayName", XmlNs, DisplayName, "");
            writer.WriteElementStringAsEnumWithDefault("NodeClass", XmlNs, NodeClass, UANodeClass.None);
            writer.SerializeWithDefault("ReferenceTypeId", XmlNs, ReferenceTypeId, UANodeId.Null);
            writer.SerializeWithDefault("TypeDefinition", XmlNs, TypeDefinition, UANodeId.Null);
        }

        /// <summary>
        /// Namespace for every element written and read in this class, taken from the type through
        /// DataContractStaticNamespace so both directions use the same one.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string XmlNs
        {
            [ThrowsNothing]
            get { return this.DataContractStaticNamespace(); }
        }

        #endregion

        #region Private methods

        [ThrowsNothing]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        #endregion

        #region DefaultValue-handling members

        /// <summary>
        /// Reset and ShouldSerialize pairs follow the component-model naming convention that
        /// property grids and designers find by reflection: ShouldSerialize returns false while the
        /// value is its Null form, and Reset restores that form. DisplayName, IsForward and
        /// NodeClass rely on [DefaultValue] instead.
        /// </summary>
        [ThrowsNothing]
        private void ResetBrowseName() => BrowseName = UAQualifiedName.Null;

        [ThrowsNothing]
        private bool ShouldSerializeBrowseName() => !BrowseName.IsNull;

        [ThrowsNothing]
        private void ResetBrowsePath() => BrowsePath = UABrowsePath.Null;

        [ThrowsNothing]
        private bool ShouldSerializeBrowsePath() => !BrowsePath.IsNull;

        /// <summary>
        /// Resetting NodeId changes GetHashCode, so the same caution as for the NodeId setter
        /// applies.
        /// </summary>
        [ThrowsNothing]
        private void ResetNodeId() => NodeId = UANodeId.Null;

        [ThrowsNothing]
        private bool ShouldSerializeNodeId() => !NodeId.IsNull;

        /// <summary>
        /// ReferenceTypeId and TypeDefinition treat UANodeId.Null as their default, in the same way
        /// as NodeId above.
        /// </summary>
        [ThrowsNothing]
        private void ResetReferenceTypeId() => ReferenceTypeId = UANodeId.Null;

        [ThrowsNothing]
        private bool ShouldSerializeReferenceTypeId() => !ReferenceTypeId.IsNull;

        [ThrowsNothing]
        private void ResetTypeDefinition() => TypeDefinition = UANodeId.Null;

        [ThrowsNothing]
        private bool ShouldSerializeTypeDefinition() => !TypeDefinition.IsNull;

        #endregion

        #region _Type methods (explicit VT implementation)

        /// <summary>
        /// Explicit COM member; base.GetType() returns the runtime type, which for a subclass is
        /// the subclass rather than UANodeElement.
        /// </summary>
        Type ComTypes._UANodeElement.GetType()
        {
            return base.GetType();
        }

        #endregion
    }
}
