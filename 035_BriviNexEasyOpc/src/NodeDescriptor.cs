using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Browsing;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Parsing;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Xml;

namespace BriviNex.EasyOpc
{
    /// <summary>
    /// Contains information necessary to identify a node in OPC server address space.
    /// </summary>
    [KnownType(typeof(BrowsePath))]
    [SuppressMessage("BriviNex.Interoperability", "CX1417:" + "ComVisibilityFromInterface")]
    [Serializable]
    [CLSCompliant(true)]
    [ComVisible(false)]
    [Description("Contains information necessary to identify a node in OPC address space.")]
    [Designable]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidDataMemberTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidDataMemberTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public abstract class NodeDescriptor : Info, _NodeDescriptor, INotifyPropertyChanged
    {
        #region Constants

        // Default properties
        public const string DefaultAsString = "";
        // Null defaults mean "unknown". This differs from RootNodeId, where the empty string names
        // the root, so null and "" must not be merged.
        public const BrowsePath DefaultBrowsePath = null;
        public const string DefaultNodePath = null;
        protected const string DefaultNodeId = null;

        /// <summary>
        /// Id of the root node is an empty string in most servers.
        /// </summary>
        // ReSharper disable once UnusedMember.Local
        protected const string RootNodeId = "";

        #endregion

        #region Protected Constructors

        /// <summary>
        /// Creates an instance of the object, initialized with default property values.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected NodeDescriptor()
            : this(DefaultNodePath, DefaultNodeId, DefaultBrowsePath)
        {
        }

        /// <summary>
        /// Creates an instance of the object, initializing it with property values from
        /// another instance.
        /// </summary>
        /// <param name="nodeDescriptor">The instance to copy the property values from.
        /// </param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected NodeDescriptor([NotNull] NodeDescriptor nodeDescriptor)
            : this(nodeDescriptor.NodePath, nodeDescriptor.NodeId, nodeDescriptor.BrowsePath)
        {
            ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");
        }

        #endregion

        #region Protected Constructors used for Serialization

        /// <summary>
        /// This constructor is used for deserialization of persistent data.
        /// </summary>
        /// <param name="info">Serialization information.</param>
        /// <param name="context">Context information.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected NodeDescriptor([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            ContractUtils.RequiresNotNull(info, "info");
            _browsePath = (BrowsePath)info.GetValue("BrowsePath", typeof(BrowsePath));
            NodeId = info.GetString("NodeId");
            NodePath = info.GetString("NodePath");
        }

        #endregion

        #region Public Constructors

        /// <summary>
        /// Creates an instance of the object, initialized with the specified node ID and default values
        /// for other properties.
        /// </summary>
        /// <param name="nodeId">The node ID of the OPC server node.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected NodeDescriptor([NotNull] string nodeId)
            : this(DefaultNodePath, nodeId, DefaultBrowsePath)
        {
            // Unlike the two-argument constructor, this one rejects a null node ID.
            ContractUtils.RequiresNotNull(nodeId, "nodeId");
        }

        /// <summary>
        /// Creates an instance of the object, initialized with the specified node ID, browse path and default
        /// values for other properties.
        /// </summary>
        /// <param name="nodeId">The node ID of the OPC server node.</param>
        /// <param name="browsePath">The browse path to the OPC server node.
        /// Use <see cref="BrowsePath.Empty"/> to access the root node.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected NodeDescriptor([CanBeNull] string nodeId, [CanBeNull] BrowsePath browsePath)
            : this(DefaultNodePath, nodeId, browsePath)
        {
        }

        /// <summary>
        /// Creates an instance of the object, initialized with the specified parameter values.
        /// </summary>
        /// <param name="nodePath">The node path of the OPC Server node, to be used only with OPC XML.</param>
        /// <param name="nodeId">The node ID of the OPC server node.</param>
        /// <param name="browsePath">The browse path to the OPC server node.
        /// Use <see cref="BrowsePath.Empty"/> to access the root node.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected NodeDescriptor([CanBeNull] string nodePath, [CanBeNull] string nodeId,
            [CanBeNull] BrowsePath browsePath)
        {
            // Goes through the setters. The BrowsePath setter compares against the still-null
            // field, so a non-null browse path raises a change notification during construction.
            NodePath = nodePath;
            NodeId = nodeId;
            BrowsePath = browsePath;
        }

        #endregion

        #region Private Fields

        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private BrowsePath _browsePath;

        #endregion

        #region Public Operators

        // Equals(left, right) is the static object.Equals. It returns true when both are null or
        // the same reference, and otherwise calls the virtual Equals(object) of left, which also
        // checks the exact runtime type.
        public static bool operator ==([CanBeNull] NodeDescriptor left, [CanBeNull] NodeDescriptor right)
        {
            if (Equals(left, right))
            {
                return true;
            }

            if (Equals(left, null) || Equals(right, null))
            {
                return false;
            }

            // Reached only when both sides are non-null and Equals(object) said no. Overload
            // resolution picks the protected Equals(NodeDescriptor), which compares values without
            // the type check. So two descriptors of different derived types with the same
            // NodePath, NodeId and BrowsePath are == but not Equals.
            return left.Equals(right);
        }

        public static bool operator !=([CanBeNull] NodeDescriptor left, [CanBeNull] NodeDescriptor right)
        {
            // Defined through == so that both operators always give opposite results.
            return !(left == right);
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// The node descriptor in form of an argument string, i.e.
        /// a key=value pairs separated by semicolons.
        /// </summary>
        [DefaultValue("")]
        [Description("The node descriptor in form of an argument string, i.e. a key=value pairs separated by semicolons.")]
        [Browsable(false)]
        [XmlIgnore]
        public string ArgumentString
        {
            get
            {
                // The getter never returns null; with no values set it returns "".
                ContractUtils.EnsuresNotNullResult<string>();
                return MakeArgumentString(false);
            }
        }

        /// <summary>
        /// Gets or sets the browse path for the OPC node.
        /// </summary>
        [DataMember]
        [DefaultValue(DefaultBrowsePath)]
        [Description("Specifies the browse path for the OPC node.")]
        [RefreshProperties(RefreshProperties.All)]
        [ValidValue((string)null)]
        [ValidValues(typeof(BrowsePath))]
        [ValidValues("BriviNex.BaseLibFactory.Browsing.BrowsePathInstances, BriviNex.BaseLibFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [PropertyBehavior(true)]
        public BrowsePath BrowsePath
        {
            get { return _browsePath; }
            set
            {
                // Compared before the assignment, so setting a value that compares equal to the
                // current one raises no notification.
                var notify = (_browsePath != value);
                _browsePath = value;
                if (notify)
                {
                    OnPropertyChanged("BrowsePath");
                }
            }
        }

        /// <summary>
        /// Determines whether the node descriptor is null, i.e. specifies neither node ID nor the browse path.
        /// </summary>
        [Category("Classification")]
        [DefaultValue(true)]
        [Description("Determines whether the node descriptor is null, i.e. specifies neither node ID nor a browse path.")]
        [XmlIgnore]
        public bool IsNull
        {
            // An empty string counts as specified here. A descriptor with NodeId "" is not null,
            // although IsRoot is true for it.
            get { return (NodePath == null) && (NodeId == null) && (BrowsePath == null); }
        }

        /// <summary>
        /// Determines whether this object describes a root of the address space.
        /// </summary>
        [Category("Classification")]
        [DefaultValue(true)]
        [Description("Determines whether this object describes a root of the address space.")]
        [XmlIgnore]
        public bool IsRoot
        {
            // Null and empty are treated alike for the root test. A descriptor with everything
            // null is both IsNull and IsRoot.
            get
            {
                // References node path
                if (!string.IsNullOrEmpty(NodePath))
                {
                    return false;
                }

                // References node id
                if (!string.IsNullOrEmpty(NodeId))
                {
                    return false;
                }

                // References browse path
                var browsePath = BrowsePath;
                // No browse path at all also means the root, as long as NodePath and NodeId are
                // null or empty.
                return (browsePath == null) || browsePath.IsEmpty;
            }
        }

        /// <summary>
        /// Contains node ID. Empty string for the root, null reference if unknown.
        /// </summary>
        [DataMember]
        [DefaultValue(DefaultNodeId)]
        [Description("Contains node identifier (empty string for the root, null reference if unknown).")]
        [XmlIgnore]
        public string NodeId { get; protected set; }

        /// <summary>
        /// Contains node path. Empty string for the root, null reference if unknown.
        /// Only used with OPC XML.
        /// </summary>
        [DataMember]
        [DefaultValue(DefaultNodePath)]
        [Description("Contains node path (empty string for the root, null reference if unknown). Only used with OPC XML.")]
        [PropertyBehavior(true)]
        [ValidValue(DefaultNodePath)]
        [ValidValues(typeof(string))]
        [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        public string NodePath { get; set; }

        #endregion

        #region Public Methods

        /// <summary>
        /// Determines whether the specified Object is equal to the current node descriptor
        /// in a binary sense.
        /// </summary>
        /// <param name="obj">The object to compare with the current object. </param>
        public override bool Equals(object obj)
        {
            // Requires the exact same runtime type, so a derived instance never equals a
            // base-typed one even with identical values.
            if (Equals(obj, null) || (GetType() != obj.GetType()))
            {
                return false;
            }

            return Equals((NodeDescriptor) obj);
        }

        /// <summary>
        /// Returns a hash code that can be used in hashing algorithms and data structures.
        /// </summary>
        public override int GetHashCode()
        {
            // Combines the same three values that Equals compares, so equal descriptors always
            // hash alike. XOR is order-blind: NodePath "a" with NodeId "b" hashes the same as
            // NodePath "b" with NodeId "a". Null values contribute 0.
            var result =
                ((NodePath == null) ? 0 : NodePath.GetHashCode()) ^
                ((NodeId == null) ? 0 : NodeId.GetHashCode()) ^
                ((BrowsePath == null) ? 0 : BrowsePath.GetHashCode()) ^
                0;

            return result;
        }

        // informativeOnly is not used at this level. DisplayString passes true, while ToString and
        // ArgumentString pass false, so overrides can shorten the display text.
        [NotNull]
        public virtual string MakeArgumentString(bool informativeOnly)
        {
            ContractUtils.EnsuresNotNullResult<string>();

            var builder = new StringBuilder();
            // Keys come out in the fixed order NodePath, NodeId, BrowsePath, and null values are
            // left out. With everything null the result is "", which equals DefaultAsString.
            ArgumentUtilities.AppendIfNotNull(builder, "NodePath", NodePath);
            // Derived types can rename the NodeId key by overriding GetNodeIdArgumentName, without
            // changing the other keys.
            ArgumentUtilities.AppendIfNotNull(builder, GetNodeIdArgumentName(), NodeId);
            // The browse path is embedded as its own argument string under a single key.
            ArgumentUtilities.AppendIfNotNull(builder, "BrowsePath", (BrowsePath == null) ? null : BrowsePath.MakeArgumentString());
            return builder.ToString();
        }

        /// <summary>Determines whether the address matches the other address.</summary>
        [Description("Determines whether the node descriptor matches another node descriptor.")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public bool Match([NotNull] NodeDescriptor other)
        {
            ContractUtils.RequiresNotNull(other, "other");

            return false;
        }

        [NotNull]
        public override string ToString()
        {
            ContractUtils.EnsuresNotNullResult<string>();

            // Same text as ArgumentString, so the debugger view and string formatting show the
            // key=value form.
            return MakeArgumentString(false);
        }

        #endregion

        #region INotifyPropertyChanged Implementation

        // The event is not binary-serialized, so a deserialized or cloned-by-serialization
        // instance starts with no subscribers.
        [field: NonSerialized]
        [Browsable(false)]
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Methods Overriding Predefined Methods

        [System.Security.SecurityCritical]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
        {
            NoContract.RequiresNotNull(info, "info");

            // Base data is added first. The three key names below are the names under which these
            // values are stored in the binary form.
            base.GetObjectData(info, context);
            info.AddValue("BrowsePath", BrowsePath);
            info.AddValue("NodeId", NodeId);
            info.AddValue("NodePath", NodePath);
        }

        #endregion

        #region _NodeDescriptor Interface

        string _NodeDescriptor.DisplayString
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();

                // Passes true, unlike ToString, so derived types may produce a shorter display
                // form here.
                return MakeArgumentString(true);
            }
        }

        bool _NodeDescriptor.Match(object other)
        {
            // A non-null argument that is not a NodeDescriptor fails at this cast with
            // InvalidCastException. A null argument passes the cast and is rejected by Match.
            return Match((NodeDescriptor) other);
        }

        Type _NodeDescriptor.GetType()
        {
            // Returns the runtime type of the instance, so interface callers see the derived type
            // and not the abstract base.
            return base.GetType();
        }

        #endregion

        #region Protected Methods

        // The returned name must be non-null because it is used as a key in the argument string.
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        [NotNull]
        protected virtual string GetNodeIdArgumentName()
        {
            ContractUtils.EnsuresNotNullResult<string>();

            return "NodeId";
        }

        /// <summary>
        /// Determines whether the specified NodeDescriptor is equal to the current instance.
        /// </summary>
        /// <param name="nodeDescriptor">The object to compare with the current object. </param>
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected bool Equals([NotNull] NodeDescriptor nodeDescriptor)
        {
            ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");

            // Uses BrowsePath's own equality operator, so two distinct browse path objects count
            // as equal when that operator says so.
            return
                (NodePath == nodeDescriptor.NodePath) &&
                (NodeId == nodeDescriptor.NodeId) &&
                (BrowsePath == nodeDescriptor.BrowsePath);
        }

        protected void OnPropertyChanged([NotNull] string propertyName)
        {
            ContractUtils.RequiresNotNull(propertyName, "propertyName");
        }

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void ReadXmlElement(XmlReader reader)
        {
            // The base reads its own elements first because the writer places them before these.
            base.ReadXmlElement(reader);
            // Elements are read forward-only, so the order must match WriteXmlElement: NodePath,
            // NodeId, BrowsePath. An absent element yields null, matching the writer, which skips
            // null values. An empty string is written as an element and read back as "" rather
            // than null.
            NodePath = reader.ReadElementContentAsStringIfPresent("NodePath", XmlNs);
            NodeId = reader.ReadElementContentAsStringIfPresent("NodeId", XmlNs);
            BrowsePath = reader.DeserializeIfPresent<BrowsePath>("BrowsePath", XmlNs);
        }

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void WriteXmlElement(XmlWriter writer)
        {
            // Base elements are written first so that ReadXmlElement finds them in the same order.
            base.WriteXmlElement(writer);
            writer.WriteElementStringIfNotNull("NodePath", XmlNs, NodePath);
            writer.WriteElementStringIfNotNull("NodeId", XmlNs, NodeId);
            // A null browse path produces no element at all, which reads back as null.
            writer.SerializeIfNotNull("BrowsePath", XmlNs, BrowsePath);
        }

        #endregion

        #region Private Properties

        [NotNull]
        private string XmlNs
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();

                // The reader and the writer both use this one namespace, so a change here affects
                // both directions together.
                return EasyOpcClassicXml.Namespace;
            }
        }

        #endregion

        #region Code Contracts Boilerplate

#pragma warning disable 1591
        [UsedImplicitly]
        [ContractInvariantMethod]
        private void ObjectInvariant()
        {
        }
#pragma warning restore 1591

        #endregion


    }
}
