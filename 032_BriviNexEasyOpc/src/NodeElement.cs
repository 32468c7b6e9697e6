using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
#pragma warning disable 1591
// ReSharper disable once RedundantUsingDirective
using System.Linq;
// ReSharper restore RedundantUsingDirective
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using System.Security.Permissions;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Navigation;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Xml;
using BriviNex.EasyOpc.ComTypes;

namespace BriviNex.EasyOpc
{
    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Contains information gathered about an OPC node.
    /// </summary>
    /// <remarks>
    /// The <see cref="NodeElement"/> class is the base class for describing any element (branch, leaf) in the server's name space.
    /// It is abstract; the concrete types of node elements that you will use depend on the data access specification
    /// you are working with.
    /// </remarks>
    ////////////////////////////////////////////////////////////////////////////////////////////////////

    [Serializable]
    [ComVisible(false)]
    [Description("Contains information gathered about an OPC node (branch or leaf in OPC server's address space).")]
    [DesignableAttribute]
    [KnownType(typeof(BrowsePath))]
    [SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public abstract class NodeElement : Info, _NodeElement
    {
        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // The name is never null; the constructor, the setter, both deserialization paths and
            // the COM setter all keep this rule.
            Contract.Invariant(_name != null);
        }

        [ContractInvariantMethod]
        [UsedImplicitly]
        private static void ClassInvariant()
        {
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string _name;

        #region Construction

        // These defaults are shared by the parameterless constructor, the DefaultValue attributes
        // and the XML read and write helpers, so changing one changes all of them together.
        public const string DefaultNodeId = null;
        public const BrowsePath DefaultBrowsePath = null;
        public const string DefaultNodePath = null;
        public const bool DefaultIsBranch = false;
        public const bool DefaultIsLeaf = false;
        public const bool DefaultHasChildren = false;
        // The default name is empty rather than null because Name must never be null.
        public const string DefaultName = "";

        ////////////////////////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Initializes a new instance of the <see cref="NodeElement"/> class.
        /// </summary>
        ////////////////////////////////////////////////////////////////////////////////////////////////////

        protected NodeElement()
            : this(DefaultName, DefaultBrowsePath, DefaultNodePath, DefaultNodeId, DefaultIsBranch, DefaultIsLeaf, DefaultHasChildren)
        {
        }

        ////////////////////////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Initializes a new instance of the <see cref="NodeElement"/> class.
        /// </summary>
        ////////////////////////////////////////////////////////////////////////////////////////////////////

        /// <param name="name">
        /// Short user friendly portion of the namespace pointing to the element.
        /// </param>
        /// <param name="browsePath">
        /// The browse path for the OPC node.
        /// </param>
        /// <param name="nodePath">
        /// The node path for the OPC node (not a branch). Used for OPC XML DA only.
        /// </param>
        /// <param name="nodeId">
        /// The node id for the OPC node.
        /// </param>
        /// <param name="isBranch">
        /// Whether the element is a branch (i.e. a "folder" that normally contains other nodes).
        /// </param>
        /// <param name="isLeaf">
        /// Whether the element is a leaf (i.e. a "file" that normally cannot contain other nodes).
        /// </param>
        /// <param name="hasChildren">
        /// Whether the element has children and can be used for a subsequent browse.
        /// </param>

        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected NodeElement([NotNull] string name, [CanBeNull] BrowsePath browsePath, [CanBeNull] string nodePath, [CanBeNull] string nodeId,
            bool isBranch, bool isLeaf, bool hasChildren)
        {
            // The check comes before any assignment so that a null name fails before the object
            // holds partial state.
            ContractUtils.RequiresNotNull(name, "name");
            // Properties rather than fields are assigned so that the setter checks run during
            // construction too.
            Name = name;
            BrowsePath = browsePath;
            NodePath = nodePath;
            NodeId = nodeId;
            IsBranch = isBranch;
            IsLeaf = isLeaf;
            HasChildren = hasChildren;
        }

        ////////////////////////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Initializes a new instance of the <see cref="NodeElement"/> class by deserializing.
        /// </summary>
        /// <param name="info">
        /// The serialization information.
        /// </param>
        /// <param name="context">
        /// The serialization context.
        /// </param>
        ////////////////////////////////////////////////////////////////////////////////////////////////////

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected NodeElement([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            ContractUtils.RequiresNotNull(info, "info");
            // A missing or null stored name falls back to the empty default so the non-null
            // invariant on the name still holds after deserialization.
            Name = info.GetString("Name") ?? DefaultName;
            // BrowsePath, NodePath and NodeId are read back as stored and may be null; the three
            // flags must be present in the stream because GetBoolean has no default.
            BrowsePath = (BrowsePath)info.GetValue("BrowsePath", typeof(BrowsePath));
            NodePath = info.GetString("NodePath");
            NodeId = info.GetString("NodeId");
            IsBranch = info.GetBoolean("IsBranch");
            IsLeaf = info.GetBoolean("IsLeaf");
            HasChildren = info.GetBoolean("HasChildren");
        }

        #endregion

        #region Operators

        ////////////////////////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Determines whether the specified left object is equal to the specified second object
        /// </summary>
        /// <param name="nodeElement1">
        /// The left one.
        /// </param>
        /// <param name="nodeElement2">
        /// The second.
        /// </param>
        /// <returns>
        /// true if left object is equal to the second one; otherwise, false.
        /// </returns>
        ////////////////////////////////////////////////////////////////////////////////////////////////////

        public static bool operator ==([CanBeNull] NodeElement nodeElement1, [CanBeNull] NodeElement nodeElement2)
        {
            // ReSharper disable once ArrangeStaticMemberQualifier
            if (ReferenceEquals(nodeElement1, nodeElement2))
                return true;
            // The object casts make these null tests compare references instead of calling this
            // operator again, which would recurse without end.
            if ((object) nodeElement1 == null || (object) nodeElement2 == null)
                return false;
            // Both sides are non-null here, so the comparison goes on to the virtual Equals, which
            // also checks the runtime type.
            return nodeElement1.Equals(nodeElement2);
        }

        ////////////////////////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Determines whether the specified left object is not equal to the specified second object
        /// </summary>
        /// <param name="nodeElement1">
        /// The left one.
        /// </param>
        /// <param name="nodeElement2">
        /// The second.
        /// </param>
        /// <returns>
        /// true if left object is not equal to the second one; otherwise, false.
        /// </returns>
        ////////////////////////////////////////////////////////////////////////////////////////////////////

        public static bool operator !=([CanBeNull] NodeElement nodeElement1, [CanBeNull] NodeElement nodeElement2)
        {
            // Defined through the equality operator so the two operators can never disagree.
            return !(nodeElement1 == nodeElement2);
        }

        ////////////////////////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Gets the Node's display string, or null if parameter is null.
        /// </summary>
        ////////////////////////////////////////////////////////////////////////////////////////////////////

        [CanBeNull]
        public static implicit operator string([CanBeNull] NodeElement nodeElement)
        {
            // A null element converts to a null string instead of throwing.
            if (nodeElement == null)
            {
                return null;
            }
            else
            {
                // Conversion to string gives the element name through ToString.
                return nodeElement.ToString();
            }
        }

        #endregion

        #region MakePathElements

        [NotNull]
        protected static IEnumerable<TElement> MakePathElements<TElement>([NotNull] IEnumerable<string> browseNames)
            where TElement : NodeElement, new()
        {
            ContractUtils.RequiresNotNull(browseNames, "browseNames");
            ContractUtils.EnsuresNotNullResult<IEnumerable<TElement>>();

            var browsePath = new BrowsePath();
            // The method is an iterator, so nothing runs, not even the argument check, until the
            // caller starts enumerating, and each enumeration rebuilds the path from empty; an
            // empty sequence yields no elements.
            foreach (var browseName in browseNames)
            {
                // A null browse name is rejected by assertion before it can reach the path.
                Contract.Assert(browseName != null);
                browsePath.AppendBrowseName(browseName);
                // The new() constraint lets this helper create the concrete subtype; every element
                // it yields is marked as branch, leaf and having children at once, and is named
                // after its own last browse name.
                var element = new TElement();
                // Each element gets its own copy of the path built so far, so later appends to the
                // shared builder do not change elements already yielded; for names "A", "B" the
                // first element keeps the path A and the second gets A then B.
                element.BrowsePath = new BrowsePath(browsePath);
                element.HasChildren = true;
                element.IsLeaf = true;
                element.IsBranch = true;
                element.Name = browseName;
                yield return element;
            }
        }

        #endregion

        #region XML serialization

        #region Class-specific fields

        #endregion

        #region Public properties

        ////////////////////////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Gets or sets the short user friendly portion of the namespace pointing to the element.
        /// </summary>
        ////////////////////////////////////////////////////////////////////////////////////////////////////

        [DefaultValue(DefaultName)]
        [Description("Short user friendly portion of the namespace pointing to the element.")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [ValidValues(typeof(string))]
        [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        public string Name
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return _name; 
            }
            set
            {
                // An empty string is accepted; only null is rejected.
                ContractUtils.RequiresNotNull(value, "value");
                _name = value; 
            }
        }

        ////////////////////////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Gets or sets the browse path for the OPC node.
        /// </summary>
        ////////////////////////////////////////////////////////////////////////////////////////////////////

        [DataMember(EmitDefaultValue = false)]
        [DefaultValue(DefaultBrowsePath)]
        [Description("Specifies the browse path for the OPC node.")]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [ValidValue(null)]
        [ValidValues("BriviNex.BaseLibFactory.Browsing.BrowsePathInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [ValidValues(typeof(BrowsePath))]
        public BrowsePath BrowsePath { get; set; }

        ////////////////////////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Gets or sets the node path for this node. 
        /// Only used with OPC XML.
        /// </summary>
        ////////////////////////////////////////////////////////////////////////////////////////////////////

        [CanBeNull]
        [DataMember(EmitDefaultValue = false)]
        [DefaultValue(DefaultNodePath)]
        [Description("The node path for this node. Only used with OPC XML.")]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [ValidValue(null)]
        [ValidValues(typeof(string))]
        [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        public string NodePath { get; set; }

        ////////////////////////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Gets or sets the unique identifier for this node.
        /// </summary>
        ////////////////////////////////////////////////////////////////////////////////////////////////////

        [CanBeNull]
        [DataMember(EmitDefaultValue = false)]
        [DefaultValue(DefaultNodeId)]
        [Description("The unique identifier for this node.")]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [ValidValue(null)]
        [ValidValues(typeof(string))]
        [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        public string NodeId { get; set; }

        ////////////////////////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Gets or sets a value indicating whether element has children, i.e. it is capable of being used for subsequent browse.
        /// </summary>
        ////////////////////////////////////////////////////////////////////////////////////////////////////

        [Category("Classification")]
        [DefaultValue(DefaultHasChildren)]
        [Description("The element has children and can be used for a subsequent browse.")]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [ValidValue(false)]
        [ValidValue(true)]
        public bool HasChildren { get; set; }

        ////////////////////////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Gets or sets a value indicating whether this element is a branch.
        /// </summary>
        ////////////////////////////////////////////////////////////////////////////////////////////////////

        [Category("Classification")]
        [DefaultValue(DefaultIsBranch)]
        [Description("The node is a branch (a \"folder\" the can contain other nodes).")]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [ValidValue(false)]
        [ValidValue(true)]
        public bool IsBranch { get; set; }

        ////////////////////////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Gets or sets a value indicating whether this element is a leaf.
        /// </summary>
        ////////////////////////////////////////////////////////////////////////////////////////////////////

        [Category("Classification")]
        [DefaultValue(DefaultIsLeaf)]
        [Description("The element is a leaf.")]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [ValidValue(false)]
        [ValidValue(true)]
        public bool IsLeaf { get; set; }

        ////////////////////////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Determines whether this instance is a root of the address space.
        /// </summary>
        ////////////////////////////////////////////////////////////////////////////////////////////////////

        [Category("Classification")]
        [DefaultValue(false)]
        [Description("Determines whether this element describes a root of the address space.")]
        [XmlIgnore]
        public bool IsRoot
        {
            // An element counts as a root only when it is a branch and has no node id, no node
            // path and no browse path or an empty one; the default instance is not a root because
            // IsBranch defaults to false.
            get { return IsBranch && string.IsNullOrEmpty(NodeId) && string.IsNullOrEmpty(NodePath) && (BrowsePath == null || BrowsePath.IsEmpty); }
        }

        #endregion

        #region Equals()

        ////////////////////////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <param name="obj">
        /// The object to compare with the current object.
        /// </param>
        /// <returns>
        /// true if the specified object is equal to the current object; otherwise, false.
        /// </returns>
        ////////////////////////////////////////////////////////////////////////////////////////////////////

        [SuppressMessage("Microsoft.Usage", "CA2231:OverloadOperatorEqualsOnOverridingValueTypeEquals")]
        public override bool Equals(object obj)
        {
            // Exact runtime type comparison keeps two different subclasses with equal base fields
            // from comparing equal, and keeps Equals symmetric across the hierarchy.
            if (obj == null || GetType() != obj.GetType())
            {
                return false;
            }

            var other = (NodeElement)obj;
            // The cast cannot fail because the runtime types were just found to be the same.
            return Equals(other);

        }

        ////////////////////////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <param name="other">
        /// The object to compare with the current object.
        /// </param>
        /// <returns>
        /// true if the specified object is equal to the current object; otherwise, false.
        /// </returns>
        ////////////////////////////////////////////////////////////////////////////////////////////////////

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        protected bool Equals([NotNull] NodeElement other)
        {
            ContractUtils.RequiresNotNull(other, "other");
            // Name is compared by value with the string operator; the static Equals calls treat
            // two nulls as equal and use the value equality of BrowsePath and the strings
            // otherwise.
            var result = ((Name == other.Name) &&
                Equals(BrowsePath, other.BrowsePath) &&
                Equals(NodeId, other.NodeId) &&
                Equals(NodePath, other.NodePath) &&
                (IsBranch == other.IsBranch) &&
                (IsLeaf == other.IsLeaf) &&
                (HasChildren == other.HasChildren));

            return result;
        }

        #endregion

        #region GetHashCode()

        ////////////////////////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Serves as a hash function for a particular type. 
        /// </summary>
        /// <returns>
        /// A hash code for the current object.
        /// </returns>
        ////////////////////////////////////////////////////////////////////////////////////////////////////

        public override int GetHashCode()
        {
            // The hash uses the same seven fields that Equals compares, so equal elements hash
            // alike; Name needs no null check because the invariant keeps it non-null, while the
            // optional fields contribute 0 when null.
            int result = (Name.GetHashCode() ^
                ((BrowsePath != null) ? BrowsePath.GetHashCode() : 0) ^
                ((NodePath != null) ? NodePath.GetHashCode() : 0) ^
                ((NodeId != null) ? NodeId.GetHashCode() : 0) ^
                IsBranch.GetHashCode() ^
                IsLeaf.GetHashCode() ^
                HasChildren.GetHashCode());
            return result;
        }

        #endregion

        #region ToString()

        ////////////////////////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        /// <returns>
        /// A string that represents the current object.
        /// </returns>
        ////////////////////////////////////////////////////////////////////////////////////////////////////

        public override string ToString()
        {
            ContractUtils.EnsuresNotNullResult<string>();
            // ToString returns the name, which is never null, so it can satisfy its non-null
            // result guarantee.
            return Name;
        }
        #endregion

        #region ISerializable methods
        #pragma warning disable 1591

        [SecurityCritical]
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            NoContract.RequiresNotNull(info, "info");
            // The base class writes its own values first, and the deserializing constructor calls
            // the base constructor first, so both sides see the same order; the keys here must
            // match the names read in that constructor.
            base.GetObjectData(info, context);
            info.AddValue("Name", Name);
            info.AddValue("BrowsePath", BrowsePath);
            info.AddValue("NodePath", NodePath);
            info.AddValue("NodeId", NodeId);
            info.AddValue("IsBranch", IsBranch);
            info.AddValue("IsLeaf", IsLeaf);
            info.AddValue("HasChildren", HasChildren);
        }
        #pragma warning restore 1591
        #endregion ISerializable methods

        #region IXmlSerializable methods
        #pragma warning disable 1591

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        protected override void ReadXmlElement(XmlReader reader)
        {
            NoContract.RequiresNotNull(reader, "reader");
            // Base elements are read before this class's elements, matching the order in
            // WriteXmlElement; the reader consumes the elements in sequence, so the two methods
            // must list them in the same order.
            base.ReadXmlElement(reader);
            // Elements that were left out on writing because they held the default are restored to
            // that default here, so omitted and default values round-trip to the same state.
            Name = reader.ReadElementContentAsStringWithDefault("Name", XmlNs, DefaultName);
            BrowsePath = reader.DeserializeIfPresent<BrowsePath>("BrowsePath", XmlNs);
            NodePath = reader.ReadElementContentAsStringIfPresent("NodePath", XmlNs);
            NodeId = reader.ReadElementContentAsStringIfPresent("NodeId", XmlNs);
            IsBranch = reader.ReadElementContentAsBooleanWithDefault("IsBranch", XmlNs, DefaultIsBranch);
            IsLeaf = reader.ReadElementContentAsBooleanWithDefault("IsLeaf", XmlNs, DefaultIsLeaf);
            HasChildren = reader.ReadElementContentAsBooleanWithDefault("HasChildren", XmlNs, DefaultHasChildren);
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        protected override void WriteXmlElement(XmlWriter writer)
        {
            NoContract.RequiresNotNull(writer, "writer");
            base.WriteXmlElement(writer);
            // Defaults and nulls are left out of the output to keep the XML short; the reading
            // side supplies the same defaults back.
            writer.WriteElementStringWithDefault("Name", XmlNs, Name, DefaultName);
            writer.SerializeIfNotNull("BrowsePath", XmlNs, BrowsePath);
            writer.WriteElementStringIfNotNull("NodePath", XmlNs, NodePath);
            writer.WriteElementStringIfNotNull("NodeId", XmlNs, NodeId);
            writer.WriteElementStringAsBooleanWithDefault("IsBranch", XmlNs, IsBranch, DefaultIsBranch);
            writer.WriteElementStringAsBooleanWithDefault("IsLeaf", XmlNs, IsLeaf, DefaultIsLeaf);
            writer.WriteElementStringAsBooleanWithDefault("HasChildren", XmlNs, HasChildren, DefaultHasChildren);
        }

        [NotNull]
        private string XmlNs
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                // The namespace depends on the runtime type, so each subclass reads and writes its
                // elements in its own namespace rather than this base class's.
                return XmlTypeName.Support.GetXmlNs(GetType()); 
            }
        }
        #pragma warning restore 1591
        #endregion IXmlSerializable methods

        #endregion XML serialization

        #region Query methods

        #endregion

        #region Update methods

        #endregion

        #region ICOM methods
        #pragma warning disable 1591

        string _NodeElement.DisplayString
        {
            // The COM display string is the same as ToString, which is the element name.
            get { return ToString(); }
        }

        string _NodeElement.Name
        {
            get { return Name; }
            // COM callers may pass null; it is turned into the empty default instead of failing
            // the non-null check in the Name setter.
            set { Name = value ?? ""; }
        }

        #pragma warning restore 1591
        #endregion
        
        #region Nested types
        #pragma warning disable 1591

        // This explicit implementation exposes the runtime type to COM callers through the
        // interface.
        Type _NodeElement.GetType()
        {
            return GetType();
        }
        #pragma warning restore 1591
        #endregion
    }
}
