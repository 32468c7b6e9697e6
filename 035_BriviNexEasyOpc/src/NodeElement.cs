using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using System.Xml;
using System.Xml.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Browsing;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Xml;

namespace BriviNex.EasyOpc
{
    /// <summary>
    /// Contains information gathered about an OPC node (branch or leaf in OPC server's address space).
    /// </summary>
    [Serializable]
    [KnownType(typeof(BrowsePath))]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidDataMemberTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidDataMemberTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [ComVisible(false)]
    [SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
    [Description("Contains information gathered about an OPC node (branch or leaf in OPC server's address space).")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [Designable]
    public abstract partial class NodeElement : Info
    {
        // These constants are used for default property attributes and default parameter values.
        /// <summary>The default value of property <see cref="BrowsePath"/>.</summary>
        public const BrowsePath DefaultBrowsePath = null;
        /// <summary>The default value of property <see cref="HasChildren"/>.</summary>
        public const bool DefaultHasChildren = false;
        /// <summary>The default value of property <see cref="NodeId"/>.</summary>
        public const string DefaultNodeId = null;
        /// <summary>The default value of property <see cref="IsBranch"/>.</summary>
        public const bool DefaultIsBranch = false;
        /// <summary>The default value of property <see cref="IsLeaf"/>.</summary>
        public const bool DefaultIsLeaf = false;
        /// <summary>The default value of property <see cref="Name"/>.</summary>
        public const string DefaultName = "";
        /// <summary>The default value of property <see cref="NodePath"/>.</summary>
        public const string DefaultNodePath = null;

        // Only the Name setter writes this field, and that setter rejects null, so the field stays
        // non-null after construction.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string _name;

        /// <summary>
        /// Constructor with default input values.
        /// </summary>
        protected NodeElement()
            : this(
                DefaultName,
                DefaultBrowsePath,
                DefaultNodePath,
                DefaultNodeId,
                DefaultIsBranch,
                DefaultIsLeaf,
                DefaultHasChildren)
        {
        }

        /// <summary>
        /// Constructor for all the data values.
        /// </summary>
        /// <exception cref="ArgumentNullException">
        /// <para><paramref name="name"/> is <b>null</b>.</para>
        /// </exception>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected NodeElement(
            [NotNull] string name,
            [CanBeNull] BrowsePath browsePath,
            [CanBeNull] string nodePath,
            [CanBeNull] string nodeId,
            bool isBranch,
            bool isLeaf,
            bool hasChildren)
        {
            // Checked here as well as in the setter so the exception names the parameter "name"
            // rather than "value".
            ContractUtils.RequiresNotNull(name, nameof(name));
            // Name is the only member with a non-null rule. The other properties take any value,
            // including null.
            Name = name;
            BrowsePath = browsePath;
            NodePath = nodePath;
            NodeId = nodeId;
            IsBranch = isBranch;
            IsLeaf = isLeaf;
            HasChildren = hasChildren;
        }

        /// <summary>
        /// Deserialization constructor.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected NodeElement([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // The base constructor has already received info by this point, so a null info reaches
            // the base before this check.
            ContractUtils.RequiresNotNull(info, nameof(info));
            // A stream holding a null Name yields an empty string instead of failing the setter's
            // null check.
            Name = info.GetString("Name") ?? DefaultName;
            // The as cast leaves BrowsePath null when the stored value is null.
            BrowsePath = info.GetValue("BrowsePath", typeof(BrowsePath)) as BrowsePath;
            NodePath = info.GetString("NodePath");
            NodeId = info.GetString("NodeId");
            IsBranch = info.GetBoolean("IsBranch");
            IsLeaf = info.GetBoolean("IsLeaf");
            HasChildren = info.GetBoolean("HasChildren");
        }

        /// <summary>
        /// Indicates whether two instances are equal.
        /// </summary>
        /// <param name="nodeElement1">An instance to compare.</param>
        /// <param name="nodeElement2">An instance to compare.</param>
        /// <returns>
        /// <b>True</b> if the instances are equal; <b>false</b> otherwise.
        /// </returns>
        public static bool operator ==(
            [CanBeNull] NodeElement nodeElement1, [CanBeNull] NodeElement nodeElement2)
        {
            // Covers both operands being null, which counts as equal.
            if (ReferenceEquals(nodeElement1, nodeElement2))
                return true;

            // The casts to object make these null tests skip this operator; comparing the
            // parameters directly would recurse into it.
            if ((object)nodeElement1 == null || (object)nodeElement2 == null)
                return false;

            // Inside the class this call binds to the protected Equals(NodeElement), so no runtime
            // type check happens here, unlike Equals(object).
            return nodeElement1.Equals(nodeElement2);
        }

        /// <summary>
        /// Indicates whether two instances are not equal.
        /// </summary>
        /// <param name="nodeElement1">An instance to compare.</param>
        /// <param name="nodeElement2">An instance to compare.</param>
        /// <returns>
        /// <b>True</b> if the instances are not equal; <b>false</b> otherwise.
        /// </returns>
        public static bool operator !=(
            [CanBeNull] NodeElement nodeElement1, [CanBeNull] NodeElement nodeElement2)
        {
            // Defined through == so the two operators cannot disagree.
            return !(nodeElement1 == nodeElement2);
        }

        /// <summary>
        /// Returns a string representation of the <see cref="NodeElement"/> (its <see cref="ToString"/> method value).
        /// </summary>
        [return: CanBeNull]
        public static implicit operator string([CanBeNull] NodeElement nodeElement)
        {
            // A null element converts to a null string rather than throwing.
            if (nodeElement == null)
                return null;

            return nodeElement.ToString();
        }

        /// <summary>
        /// Breaks down a sequence of browse names to a sequence of <see cref="NodeElement"/> objects.
        /// </summary>
        /// <typeparam name="TElement">
        /// The class of expected node elements. This method can create element objects of this class.
        /// </typeparam>
        /// <param name="browseNames">A sequence of browse names to break down to path elements.</param>
        /// <returns>A sequence of node elements, one for each browse name.</returns>
        [NotNull]
        protected static IEnumerable<TElement> MakePathElements<TElement>([NotNull] IEnumerable<string> browseNames)
            where TElement : NodeElement, new()
        {
            // This is an iterator, so the null check and the contract only run when enumeration
            // starts, not when the method is called.
            ContractUtils.RequiresNotNull(browseNames, nameof(browseNames));
            ContractUtils.EnsuresNotNullResult<IEnumerable<TElement>>();

            // The running path grows by one name per iteration. Each element reflects only the
            // names seen so far.
            BrowsePath browsePath = new BrowsePath();

            foreach (string browseName in browseNames)
            {
                // A null name would also be rejected by the Name setter below.
                Contract.Assert(browseName != null);
                browsePath.AppendBrowseName(browseName);

                TElement element = new TElement();
                // Each element gets its own BrowsePath built from the running path. Assigning the
                // running path itself would give every element the same object, which keeps
                // growing with later names. For example, names "A", "B" yield element "A" with
                // path A, then element "B" with path A, B.
                element.BrowsePath = new BrowsePath(browsePath);
                // All three flags are set true whatever the position, so the last element is also
                // flagged as a branch with children.
                element.HasChildren = true;
                element.IsLeaf = true;
                element.IsBranch = true;
                element.Name = browseName;
                yield return element;
            }
        }

        [ContractInvariantMethod]
        [UsedImplicitly]
        private static void ClassInvariant()
        {
        }


        /// <summary>
        /// The browse path.
        /// </summary>
        [DefaultValue(DefaultBrowsePath)]
        [Description("Specifies the browse path for the OPC node.")]
        [RefreshProperties(RefreshProperties.All)]
        [PropertyBehavior(true)]
        [ValidValue(DefaultBrowsePath)]
        // ReSharper disable once RedundantNameQualifier
        [ValidValues(typeof(BriviNex.BaseLib.Browsing.BrowsePath))]
        [ValidValues("BriviNex.BaseLibFactory.Browsing.BrowsePathInstances, BriviNex.BaseLibFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [DataMember(EmitDefaultValue = false)]
        [CanBeNull]
        // ReSharper disable once UnusedAutoPropertyAccessor.Global
        public BrowsePath BrowsePath { get; set; }

        /// <summary>
        /// Indicates whether the OPC element (node) has children. In that case, it can be
        /// used for subsequent browse.
        /// </summary>
        [DefaultValue(DefaultHasChildren)]
        [Category("Classification")]
        [Description("The element has children and can be used for a subsequent browse.")]
        [RefreshProperties(RefreshProperties.All)]
        [PropertyBehavior(true)]
        [ValidValue(false)]
        [ValidValue(true)]
        public bool HasChildren { get; set; }

        /// <summary>
        /// Indicates whether the node is a branch, i.e. it is in the nature of a folder that can contain other nodes.
        /// </summary>
        [DefaultValue(DefaultIsBranch)]
        [Category("Classification")]
        [Description("The node is a branch (a \"folder\" the can contain other nodes).")]
        [RefreshProperties(RefreshProperties.All)]
        [PropertyBehavior(true)]
        [ValidValue(false)]
        [ValidValue(true)]
        public bool IsBranch { get; set; }

        /// <summary>
        /// Indicates whether the node is a leaf.
        /// </summary>
        [DefaultValue(DefaultIsLeaf)]
        [Category("Classification")]
        [Description("The element is a leaf.")]
        [RefreshProperties(RefreshProperties.All)]
        [PropertyBehavior(true)]
        [ValidValue(false)]
        [ValidValue(true)]
        public bool IsLeaf { get; set; }

        /// <summary>
        /// Determines whether this element describes a root of the address space.
        /// </summary>
        [DefaultValue(false)]
        [Category("Classification")]
        [Description("Determines whether this element describes a root of the address space.")]
        [XmlIgnore]
        public bool IsRoot => IsBranch && (string.IsNullOrEmpty(NodeId) && string.IsNullOrEmpty(NodePath) &&
            (BrowsePath == null || BrowsePath.IsEmpty));

        /// <summary>
        /// Gets or sets the name of the node. This is usually "friendly" part of the namespace.
        /// </summary>
        /// <exception cref="System.ArgumentNullException">
        /// <para>Value is <b>null</b>.</para>
        /// </exception>
        [DefaultValue(DefaultName)]
        [Description("Short user friendly portion of the namespace pointing to the element.")]
        [RefreshProperties(RefreshProperties.All)]
        [PropertyBehavior(true)]
        [ValidValues(typeof(string))]
        [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public string Name
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return _name;
            }
            set
            {
                // Throws ArgumentNullException on null, as the InvalidValue attribute expects.
                ContractUtils.RequiresNotNull(value, nameof(value));
                _name = value;
            }
        }


        /// <summary>
        /// The unique identifier for this node.
        /// </summary>
        [DefaultValue(DefaultNodeId)]
        [Description("The unique identifier for this node.")]
        [RefreshProperties(RefreshProperties.All)]
        [PropertyBehavior(true)]
        [ValidValue(DefaultNodeId)]
        [ValidValues(typeof(string))]
        [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [DataMember(EmitDefaultValue = false)]
        [CanBeNull]
        // ReSharper disable once UnusedAutoPropertyAccessor.Global
        public string NodeId { get; set; }

        /// <summary>
        /// The node path for this node. Only used with OPC XML.
        /// </summary>
        [DefaultValue(DefaultNodePath)]
        [Description("The node path for this node. Only used with OPC XML.")]
        [RefreshProperties(RefreshProperties.All)]
        [PropertyBehavior(true)]
        [ValidValue(DefaultNodePath)]
        [ValidValues(typeof(string))]
        [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [DataMember(EmitDefaultValue = false)]
        [CanBeNull]
        // ReSharper disable once UnusedAutoPropertyAccessor.Global
        public string NodePath { get; set; }

        /// <summary>
        /// This method determines equality of instances of this type. 
        /// </summary>
        /// <param name="obj">Reference object with which to compare.</param>
        /// <returns>
        /// <b>True</b> if the specified <see cref="System.Object"/> is equal to this instance; <b>false</b> otherwise.
        /// </returns>
        public override bool Equals(object obj)
        {
            // See http://blogs.msdn.com/b/ericlippert/archive/2011/02/28/guidelines-and-rules-for-gethashcode.aspx
            if ((obj == null) || (GetType() != obj.GetType()))
                return false;

            // The exact type match above makes this cast succeed. It also means a derived instance
            // never equals an instance of a different derived type, even with identical fields.
            NodeElement instance = (NodeElement)obj;
            return Equals(instance);
        }

        /// <summary>
        /// Returns the hash code for this instance.
        /// </summary>
        /// <returns>A 32-bit signed integer hash code.</returns>
        public override int GetHashCode()
        {
            // See http://blogs.msdn.com/b/ericlippert/archive/2011/02/28/guidelines-and-rules-for-gethashcode.aspx

            // NOTE: If this logic changes, i.e. which fields are taken into account, check all overrides of GetHashCode().
            return Name.GetHashCode() ^
                (BrowsePath?.GetHashCode() ?? 0) ^
                (NodePath?.GetHashCode() ?? 0) ^
                (NodeId?.GetHashCode() ?? 0) ^
                IsBranch.GetHashCode() ^
                IsLeaf.GetHashCode() ^
                HasChildren.GetHashCode();
        }

        /// <summary>
        /// Returns a string that represents the current item.
        /// </summary>
        /// <returns>
        /// A string that represents the current item.
        /// </returns>
        public override string ToString()
        {
            ContractUtils.EnsuresNotNullResult<string>();
            return GetNameOrNodeId();
        }

        /// <summary>
        /// Populates a <see cref="SerializationInfo"/> with the data needed to serialize the target object.
        /// </summary>
        [SecurityCritical]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override void GetObjectData(
            SerializationInfo info, StreamingContext context)
        {
            NoContract.RequiresNotNull(info, nameof(info));

            // Base data goes first, mirroring the deserialization constructor, which calls the
            // base before reading its own keys.
            base.GetObjectData(info, context);

            // These keys must match the strings read in the deserialization constructor exactly;
            // renaming one breaks existing streams.
            info.AddValue("Name", Name);
            info.AddValue("BrowsePath", BrowsePath);
            info.AddValue("NodePath", NodePath);
            info.AddValue("NodeId", NodeId);

            info.AddValue("IsBranch", IsBranch);
            info.AddValue("IsLeaf", IsLeaf);
            info.AddValue("HasChildren", HasChildren);
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        protected bool Equals([NotNull] NodeElement other)
        {
            ContractUtils.RequiresNotNull(other, nameof(other));
            // The cheap boolean comparisons run before the string and path comparisons.
            if (HasChildren != other.HasChildren)
                return false;
            if (IsBranch != other.IsBranch)
                return false;
            if (IsLeaf != other.IsLeaf)
                return false;
            // string.Equals is ordinal here and treats two nulls as equal, which NodePath and
            // NodeId rely on.
            if (!string.Equals(Name, other.Name))
                return false;
            if (BrowsePath != other.BrowsePath)
                return false;
            if (!string.Equals(NodePath, other.NodePath))
                return false;
            if (!string.Equals(NodeId, other.NodeId))
                return false;
            return true;
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        protected override void ReadXmlElement(XmlReader reader)
        {
            NoContract.RequiresNotNull(reader, nameof(reader));

            // Base elements are read first because the base writes them ahead of these.
            base.ReadXmlElement(reader);
            // The reads follow the same element order as WriteXmlElement. XmlReader is
            // forward-only, so reordering one side only breaks round-tripping.
            Name = reader.ReadElementContentAsStringWithDefault("Name", XmlNs, DefaultName);
            BrowsePath = reader.DeserializeIfPresent<BrowsePath>("BrowsePath", XmlNs);
            NodePath = reader.ReadElementContentAsStringIfPresent("NodePath", XmlNs);
            NodeId = reader.ReadElementContentAsStringIfPresent("NodeId", XmlNs);
            IsBranch = reader.ReadElementContentAsBooleanWithDefault(
                "IsBranch", XmlNs, DefaultIsBranch);
            IsLeaf = reader.ReadElementContentAsBooleanWithDefault(
                "IsLeaf", XmlNs, DefaultIsLeaf);
            HasChildren = reader.ReadElementContentAsBooleanWithDefault(
                "HasChildren", XmlNs, DefaultHasChildren);
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        protected override void WriteXmlElement(XmlWriter writer)
        {
            NoContract.RequiresNotNull(writer, nameof(writer));

            base.WriteXmlElement(writer);
            // Values equal to their default are not written. The reader supplies the same default
            // constants when an element is absent, so those constants must agree on both sides.
            // For example, an empty Name is omitted and read back as "".
            writer.WriteElementStringWithDefault("Name", XmlNs, Name, DefaultName);
            // Null members are omitted entirely and stay null on read.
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
                // Every element read and written by this class uses this one namespace, so
                // changing it breaks reading of previously written XML.
                return BriviNex.EasyOpc.AddressSpace.Xml.XmlConstants.DataXmlNs;
            }
        }

        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // Holds because every constructor assigns Name through the null-checking setter.
            Contract.Invariant(_name != null);
        }
    }
}
