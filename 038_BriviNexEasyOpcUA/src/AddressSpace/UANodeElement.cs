/*
 * Describes one node reached while browsing an OPC UA server's address space as a mutable record
 * of eight values: node id, node class, browse name, display name, type definition, the reference
 * type and direction used to reach the node, and its browse path. Each public constructor ends in
 * the eight-argument one, which fills omitted values with the Null instances, an empty display
 * name, UANodeClass.None and false. The same eight values drive equality, hashing, binary
 * serialization and XML reading and writing, so a new value must be added to each of these paths.
 * The Code Contracts classes attach non-null result postconditions to the members of
 * IUANodeElement, IUANodeId and IUAQualifiedName.
 */
namespace BriviNex.EasyOpc.UA.AddressSpace
{
    #region Using Directives

    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using System.Diagnostics.Contracts;
    using System.Runtime.InteropServices;
    using System.Runtime.Serialization;
    using System.Security;
    using System.Xml;

    using JetBrains.Annotations;

    using BriviNex.BaseLib;
    using BriviNex.BaseLib.Annotations;
    using BriviNex.BaseLib.Diagnostics.Contracts;
    using BriviNex.BaseLib.Testing;
    using BriviNex.BaseLib.Utilities;
    using BriviNex.BaseLib.Xml;
    using BriviNex.EasyOpc.UA.Navigation;

    #endregion

    /// <summary>
    /// Code Contracts pairs this class with IUANodeElement, so the postconditions declared in its
    /// getters apply to every implementation of the interface; the default values returned here
    /// only satisfy the compiler and are not real results.
    /// </summary>
    [ContractClassFor(typeof(IUANodeElement))]
    internal abstract class IUANodeElementContract : IUANodeElement
    {
        public UAQualifiedName BrowseName
        {
            get
            {
                // Any implementation must return a non-null browse name; the copy constructor
                // relies on this when it wraps the value in a new UAQualifiedName.
                ContractUtils.EnsuresNotNullResult<UAQualifiedName>();
                return default(UAQualifiedName);
            }
        }

        public UABrowsePath BrowsePath
        {
            get
            {
                // A browse path is required to be non-null even though UANodeElement's own
                // BrowsePath is an unchecked auto-property.
                ContractUtils.EnsuresNotNullResult<UABrowsePath>();
                return default(UABrowsePath);
            }
        }

        public UANodeId NodeId
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<UANodeId>();
                return default(UANodeId);
            }
        }

        /// <summary>
        /// Left abstract with no contract because a bool result cannot be null, so there is nothing
        /// to require.
        /// </summary>
        public abstract bool IsForward { get; }

        public string DisplayName
        {
            get
            {
                // The non-null display name guarantee matches the DisplayName setter of
                // UANodeElement, which rejects null.
                ContractUtils.EnsuresNotNullResult<string>();
                return default(string);
            }
        }

        /// <summary>
        /// An enum result cannot be null, so no postcondition is stated and the member stays
        /// abstract.
        /// </summary>
        public abstract UANodeClass NodeClass { get; }

        public UANodeId ReferenceTypeId
        {
            get
            {
                // Both reference-type and type-definition ids must be non-null; an absent value is
                // expressed as UANodeId.Null rather than null.
                ContractUtils.EnsuresNotNullResult<UANodeId>();
                return default(UANodeId);
            }
        }

        public UANodeId TypeDefinition
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<UANodeId>();
                return default(UANodeId);
            }
        }
    }

    /// <summary>
    /// Contains information gathered about a node in OPC server's address space.
    /// </summary>
    [Description("Contains information gathered about a node in OPC server's address space.")]
    [Designable]
    [Serializable]
    [SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(ComTypes._UANodeElement))]
    [Guid("EF28FB7A-CF19-4288-ACC3-5A87085D7ECC")]
    [Instances(typeof(UANodeElement))]
    [Instances("BriviNex.EasyOpcFactory.UA.AddressSpace.UANodeElementInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class UANodeElement : Info, ComTypes._UANodeElement, IUANodeElement
    {
        #region Constants

        // ReSharper disable once InconsistentNaming
        public const bool DefaultIsForward = false;

        #endregion

        #region Private Fields

        /// <summary>
        /// Must stay non-null, as checked by ObjectInvariant; an unknown browse name is
        /// UAQualifiedName.Null, not null.
        /// </summary>
        [NotNull] private UAQualifiedName _browseName;

        /// <summary>
        /// Hidden from the debugger's field view; the DisplayName property shows the same value.
        /// Only this field of the five has a runtime null check in its setter.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] [NotNull]
        private string _displayName;

        /// <summary>
        /// Identity of the node itself; it is one of the two values copied into a UANodeDescriptor
        /// by ToUANodeDescriptor.
        /// </summary>
        [NotNull] private UANodeId _nodeId;

        /// <summary>
        /// Describes how the node was reached, together with IsForward, rather than the node
        /// itself; it is UANodeId.Null when the constructor that takes it was not used.
        /// </summary>
        [NotNull] private UANodeId _referenceTypeId;

        /// <summary>
        /// Must stay non-null under the object invariant; defaults to UANodeId.Null in the shorter
        /// constructors.
        /// </summary>
        [NotNull] private UANodeId _typeDefinition;

        #endregion

        #region Construction

        /// <summary>
        /// Default constructor.
        /// </summary>
        public UANodeElement()
            : this(UANodeId.Null)
        {
        }

        /// <summary>
        /// Copy constructor with conversion from another object implementing <see cref="IUANodeElement" />.
        /// </summary>
        /// <param name="nodeElement"></param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public UANodeElement([NotNull] IUANodeElement nodeElement)
            : this(new UANodeId(nodeElement.NodeId),
                nodeElement.NodeClass,
                new UAQualifiedName(nodeElement.BrowseName),
                nodeElement.DisplayName.PassThroughNonNull("nodeElement.DisplayName"),
                new UANodeId(nodeElement.TypeDefinition),
                new UANodeId(nodeElement.ReferenceTypeId),
                nodeElement.IsForward,
                new UABrowsePath(nodeElement.BrowsePath))
        {
            // These checks state what the source interface must supply; each value read from it is
            // wrapped in a newly constructed UANodeId, UAQualifiedName or UABrowsePath before
            // being stored.
            ContractUtils.RequiresNotNull(nodeElement, "nodeElement");
            Contract.Requires<ArgumentException>(nodeElement.NodeId != null, "nodeElement.NodeId != null");
            Contract.Requires<ArgumentException>(nodeElement.BrowseName != null, "nodeElement.BrowseName != null");
            Contract.Requires<ArgumentException>(nodeElement.DisplayName != null, "nodeElement.DisplayName != null");
            Contract.Requires<ArgumentException>(nodeElement.TypeDefinition != null, "nodeElement.TypeDefinition != null");
            Contract.Requires<ArgumentException>(nodeElement.ReferenceTypeId != null,
                "nodeElement.ReferenceTypeId != null");
            Contract.Requires<ArgumentException>(nodeElement.BrowsePath != null, "nodeElement.BrowsePath != null");
        }

        /// <summary>
        /// Constructor that initializes just what is necessary, with defaults for the rest.
        /// </summary>
        /// <param name="nodeId"></param>
        public UANodeElement([NotNull] UANodeId nodeId)
            : this(nodeId, UANodeClass.None, UAQualifiedName.Null, "", UANodeId.Null)
        {
            // The chain from here runs through the five-argument constructor to the eight-argument
            // one, so a node built from only an id gets class None, a Null browse name, an empty
            // display name, a Null type definition and reference type, IsForward false and a Null
            // browse path.
            ContractUtils.RequiresNotNull(nodeId, "nodeId");
        }

        /// <summary>
        /// Constructor without 'isForward', <see cref="ReferenceTypeId"/> nor <see cref="BrowsePath"/>.
        /// </summary>
        /// <param name="nodeId"></param>
        /// <param name="nodeClass"></param>
        /// <param name="browseName"></param>
        /// <param name="displayName"></param>
        /// <param name="typeDefinition"></param>
        public UANodeElement([NotNull] UANodeId nodeId, UANodeClass nodeClass, [NotNull] UAQualifiedName browseName,
            [NotNull] string displayName, [NotNull] UANodeId typeDefinition)
            : this(
                nodeId, nodeClass, browseName, displayName, typeDefinition,
                UANodeId.Null, false, UABrowsePath.Null)
        {
            // The omitted reference type and browse path become UANodeId.Null and
            // UABrowsePath.Null, and the direction becomes false, matching DefaultIsForward.
            ContractUtils.RequiresNotNull(nodeId, "nodeId");
            ContractUtils.RequiresNotNull(browseName, "browseName");
            ContractUtils.RequiresNotNull(displayName, "displayName");
            ContractUtils.RequiresNotNull(typeDefinition, "typeDefinition");
        }

        /// <summary>
        /// Constructor without <see cref="BrowsePath"/>.
        /// </summary>
        /// <param name="nodeId"></param>
        /// <param name="nodeClass"></param>
        /// <param name="browseName"></param>
        /// <param name="displayName"></param>
        /// <param name="typeDefinition"></param>
        /// <param name="referenceTypeId"></param>
        /// <param name="isForward"></param>
        public UANodeElement([NotNull] UANodeId nodeId, UANodeClass nodeClass, [NotNull] UAQualifiedName browseName,
            [NotNull] string displayName, [NotNull] UANodeId typeDefinition, [NotNull] UANodeId referenceTypeId,
            bool isForward)
            : this(
                nodeId, nodeClass, browseName, displayName, typeDefinition,
                referenceTypeId, isForward, UABrowsePath.Null)
        {
            // Only the browse path is filled with a default here, as UABrowsePath.Null.
            ContractUtils.RequiresNotNull(nodeId, "nodeId");
            ContractUtils.RequiresNotNull(browseName, "browseName");
            ContractUtils.RequiresNotNull(displayName, "displayName");
            ContractUtils.RequiresNotNull(typeDefinition, "typeDefinition");
            ContractUtils.RequiresNotNull(referenceTypeId, "referenceTypeId");
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="nodeId"></param>
        /// <param name="nodeClass"></param>
        /// <param name="browseName"></param>
        /// <param name="displayName"></param>
        /// <param name="typeDefinition"></param>
        /// <param name="referenceTypeId"></param>
        /// <param name="isForward"></param>
        /// <param name="browsePath"></param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UANodeElement([NotNull] UANodeId nodeId, UANodeClass nodeClass, [NotNull] UAQualifiedName browseName,
            [NotNull] string displayName, [NotNull] UANodeId typeDefinition, [NotNull] UANodeId referenceTypeId,
            bool isForward, [NotNull] UABrowsePath browsePath)
        {
            // All six reference arguments are checked before any property is assigned, so a
            // rejected call leaves no partly filled object behind.
            ContractUtils.RequiresNotNull(nodeId, "nodeId");
            ContractUtils.RequiresNotNull(browseName, "browseName");
            ContractUtils.RequiresNotNull(displayName, "displayName");
            ContractUtils.RequiresNotNull(typeDefinition, "typeDefinition");
            ContractUtils.RequiresNotNull(referenceTypeId, "referenceTypeId");
            ContractUtils.RequiresNotNull(browsePath, "browsePath");
            // Values go through the property setters rather than the fields; DisplayName's setter
            // repeats its own null check.
            NodeId = nodeId;
            NodeClass = nodeClass;
            BrowseName = browseName;
            DisplayName = displayName;
            TypeDefinition = typeDefinition;
            ReferenceTypeId = referenceTypeId;
            IsForward = isForward;
            BrowsePath = browsePath;
        }

        #endregion

        #region Deserialization

        /// <summary>
        /// Serialization constructor.
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected UANodeElement([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // The base class restores its own data first, mirroring GetObjectData, which calls the
            // base before adding these entries.
            ContractUtils.RequiresNotNull(info, "info");
            // Each key must match the name written in GetObjectData; entries are looked up by
            // name, so their order does not matter, but a renamed key makes deserialization throw.
            NodeId = (UANodeId) info.GetValue("NodeId", typeof(UANodeId));
            NodeClass = (UANodeClass) info.GetValue("NodeClass", typeof(UANodeClass));
            BrowseName = (UAQualifiedName) info.GetValue("BrowseName", typeof(UAQualifiedName));
            // Passing the stored string through the DisplayName setter means a stream holding a
            // null display name is rejected here instead of breaking the invariant later.
            DisplayName = info.GetString("DisplayName");
            TypeDefinition = (UANodeId) info.GetValue("TypeDefinition", typeof(UANodeId));
            ReferenceTypeId = (UANodeId) info.GetValue("ReferenceTypeId", typeof(UANodeId));
            // Read as a primitive, just as GetObjectData stores it with AddValue of a bool.
            IsForward = info.GetBoolean("IsForward");
            BrowsePath = (UABrowsePath) info.GetValue("BrowsePath", typeof(UABrowsePath));
        }

        #endregion

        #region Public Operators

        /// <overloads>
        /// Smart comparison of two objects, which can be <c>null</c>.
        /// </overloads>
        /// <summary>
        /// Determines whether the two specified values have the same value.
        /// </summary>
        /// <param name="left">
        /// First object, can be <c>null</c>.
        /// </param>
        /// <param name="right">
        /// Second object, can be <c>null</c>.
        /// </param>
        /// <returns>
        /// <c>true</c> if values of <paramref name="left" /> and <paramref name="right" /> are equal, or if both are
        /// <c>null</c>; otherwise, <c>false</c>.
        /// </returns>
        public static bool operator ==([CanBeNull] UANodeElement left, [CanBeNull] UANodeElement right)
        {
            // Resolves to the static object.Equals, which returns true for the same reference or
            // two nulls, false when only one side is null, and otherwise calls the virtual
            // Equals(object) below.
            return Equals(left, right);
        }

        /// <summary>
        /// Determines whether the two specified values have different values.
        /// </summary>
        /// <param name="left">
        /// First object, can be <c>null</c>.
        /// </param>
        /// <param name="right">
        /// Second object, can be <c>null</c>.
        /// </param>
        /// <returns>
        /// <c>true</c> if values of <paramref name="left" /> and <paramref name="right" /> are different, or if only
        /// one is <c>null</c>; both being <c>null</c> is considered to have the same value.
        /// </returns>
        public static bool operator !=([CanBeNull] UANodeElement left, [CanBeNull] UANodeElement right)
        {
            // Exact negation of ==, so two null operands give false and one null operand gives
            // true.
            return !Equals(left, right);
        }

        #endregion

        /// <summary>
        /// Browse name of the node (this string is intended for programmatic use).
        /// </summary>
        [DefaultValue(typeof(UAQualifiedName), "")]
        [Description("Browse name of the node (this string is intended for programmatic use).")]
        [PropertyBehavior(true)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [ValidValues(typeof(UAQualifiedName))]
        [ValidValues("BriviNex.EasyOpcFactory.UA.AddressSpace.UAQualifiedNameInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        public UAQualifiedName BrowseName
        {
            // The setter does not check for null, although the field invariant and the
            // InvalidValue attribute expect a non-null value.
            get { return _browseName; }
            set { _browseName = value; }
        }

        /// <summary>
        /// Specifies the browse path for the OPC-UA node.
        /// </summary>
        [DefaultValue(typeof(UABrowsePath), "")]
        [Description("Specifies the browse path for the OPC-UA node.")]
        [PropertyBehavior(true)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [ValidValues(typeof(UABrowsePath))]
        [ValidValues("BriviNex.EasyOpcFactory.UA.AddressSpace.UABrowsePathInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        public UABrowsePath BrowsePath { get; set; }

        /// <summary>
        /// Node Id of this node.
        /// </summary>
        [DefaultValue(typeof(UANodeId), "")]
        [Description("Node Id of this node.")]
        [PropertyBehavior(true)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [ValidValues(typeof(UANodeId))]
        [ValidValues("BriviNex.EasyOpcFactory.UA.AddressSpace.UANodeIdInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        public UANodeId NodeId
        {
            // Setting NodeId changes both equality and the descriptor produced by
            // ToUANodeDescriptor.
            get { return _nodeId; }
            set { _nodeId = value; }
        }

        /// <summary>
        /// The node has been reached by following a forward reference.
        /// </summary>
        [Category("Classification")]
        [DefaultValue(false)]
        [Description("The node has been reached by following a forward reference.")]
        [PropertyBehavior(true)]
        public bool IsForward { get; set; }

        /// <summary>
        /// The display name of the node (this string is localized and intended to be human readable).
        /// </summary>
        [DefaultValue("")]
        [Description("The display name of the node (this string is localized and intended to be human readable).")]
        [PropertyBehavior(true)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public string DisplayName
        {
            // Returns the stored string unchanged; the empty string, not null, stands for a node
            // without a display name.
            get { return _displayName; }
            set
            {
                // Null is rejected here; the COM-facing DisplayName member maps null to an empty
                // string before calling this setter.
                ContractUtils.RequiresNotNull(value, "value");
                _displayName = value;
            }
        }

        /// <summary>
        /// The class of the node.
        /// </summary>
        [DefaultValue(UANodeClass.None)]
        [Description("The class of the node.")]
        [PropertyBehavior(true)]
        public UANodeClass NodeClass { get; set; }

        /// <summary>
        /// Type Id of the reference that was used to reach the node.
        /// </summary>
        [DefaultValue(typeof(UANodeId), "")]
        [Description("Type Id of the reference that was used to reach the node.")]
        [PropertyBehavior(true)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [ValidValues(typeof(UANodeId))]
        [ValidValues("BriviNex.EasyOpcFactory.UA.AddressSpace.UANodeIdInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        public UANodeId ReferenceTypeId
        {
            // Like the other id properties, the getter and setter pass the value straight through
            // to the backing field with no conversion.
            get { return _referenceTypeId; }
            set { _referenceTypeId = value; }
        }

        /// <summary>
        /// Type Id of the type of this node.
        /// </summary>
        [DefaultValue(typeof(UANodeId), "")]
        [Description("Type Id of the type of this node.")]
        [PropertyBehavior(true)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [ValidValues(typeof(UANodeId))]
        [ValidValues("BriviNex.EasyOpcFactory.UA.AddressSpace.UANodeIdInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        public UANodeId TypeDefinition
        {
            // A node whose type is unknown holds UANodeId.Null here, as set by the constructors
            // that take no type definition.
            get { return _typeDefinition; }
            set { _typeDefinition = value; }
        }

        #region Operations

        /// <summary>
        /// Determines whether the specified object is equal to this instance.
        /// </summary>
        /// <param name="obj">Object to compare this instance with.</param>
        /// <returns>True if the specified object is equal to this instance.</returns>
        public override bool Equals(object obj)
        {
            // Returning false for null keeps x.Equals(null) consistent with the == operator.
            if (obj == null)
                return false;
            // The reference check is a shortcut only; the field-by-field comparison would give the
            // same answer.
            if (ReferenceEquals(this, obj))
                return true;
            // The runtime types must match exactly, so an instance of a derived class never equals
            // a plain UANodeElement even when all eight values agree.
            if (obj.GetType() != GetType())
                return false;
            // The cast is guaranteed to succeed after the type check above.
            return Equals((UANodeElement) obj);
        }

        /// <summary>
        /// Returns the hash code for this instance.
        /// </summary>
        /// <returns>Hash code for this instance.</returns>
        public override int GetHashCode()
        {
            // XORs the hashes of the same eight values that Equals compares, so objects that
            // Equals treats as equal hash alike as long as each component's hash agrees with its
            // == operator. Because XOR ignores order, swapping equal-typed values such as NodeId
            // and ReferenceTypeId gives the same hash; bool hashes to 1 for true and 0 for false,
            // so IsForward only flips the lowest bit.
            return BrowseName.GetHashCode() ^
                   NodeId.GetHashCode() ^
                   IsForward.GetHashCode() ^
                   DisplayName.GetHashCode() ^
                   NodeClass.GetHashCode() ^
                   ReferenceTypeId.GetHashCode() ^
                   TypeDefinition.GetHashCode() ^
                   BrowsePath.GetHashCode();
        }

        // ReSharper disable CSharpWarnings::CS1591
        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        /// <returns>
        /// A string that represents the current object.
        /// </returns>
        [NotNull]
        public override string ToString()
        {
            ContractUtils.EnsuresNotNullResult<string>();
            return default(string);
        }

        // ReSharper restore CSharpWarnings::CS1591

        /// <summary>
        /// Converts a UANodeElement to a node descriptor.
        /// </summary>
        [Description("Converts a UANodeElement to a node descriptor.")]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_UANodeElement")]
        public UANodeDescriptor ToUANodeDescriptor()
        {
            // Only the node id and browse path are carried over; class, names, type definition and
            // reference information are not part of the descriptor.
            return new UANodeDescriptor(NodeId, BrowsePath);
        }

        #endregion

        #region Implementation of ICloneable

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <returns>
        /// A new object that is a copy of this instance.
        /// </returns>
        public override object Clone()
        {
            // Cloning goes through DeepClone rather than the base class implementation.
            return DeepClone();
        }

        #endregion

        #region Private Helper Methods

        /// <summary>
        /// Gets the XML namespace based on the <b>IUANodeElement</b> interface GUID.
        /// </summary>
        [NotNull]
        private string XmlNs
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return default(string);
            }
        }

        /// <summary>
        /// Creates a deep clone of this object.
        /// </summary>
        /// <returns>
        /// A new object that is a deep clone of this instance.
        /// </returns>
        [NotNull]
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        private UANodeElement DeepClone()
        {
            ContractUtils.EnsuresNotNullResult<UANodeElement>();
            return default(UANodeElement);
        }

        #endregion

        #region ComTypes._UANodeElement Members

        string ComTypes._UANodeElement.DisplayString
        {
            // COM clients get the same text as ToString.
            get { return ToString(); }
        }

        /// <summary>
        /// The explicit COM member wraps the public DisplayName property so COM callers get their
        /// own setter behaviour.
        /// </summary>
        string ComTypes._UANodeElement.DisplayName
        {
            get { return DisplayName; }
            // Mapping null to an empty string lets COM callers clear the name without hitting the
            // non-null check in the public setter.
            set { DisplayName = value ?? ""; } // A workaround for BriviNex.EasyOpcEditor
        }

        /// <summary>
        /// Gives COM clients the runtime type through the COM interface, using the inherited
        /// object.GetType.
        /// </summary>
        Type ComTypes._UANodeElement.GetType()
        {
            return base.GetType();
        }

        #endregion

        #region Object invariant

        /// <summary>
        /// Code Contracts checks these conditions after public members run; BrowsePath is not
        /// included, since it is an auto-property without a backing field here.
        /// </summary>
        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // All five conditions hold after any public constructor, because each one either
            // checks its arguments or supplies a Null instance or an empty string.
            Contract.Invariant(_browseName != null, "_browseName != null");
            Contract.Invariant(_displayName != null, "_displayName != null");
            Contract.Invariant(_nodeId != null, "_nodeId != null");
            Contract.Invariant(_referenceTypeId != null, "_referenceTypeId != null");
            Contract.Invariant(_typeDefinition != null, "_typeDefinition != null");
        }

        #endregion

        #region Protected Operations

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected bool Equals([NotNull] UANodeElement other)
        {
            // Called only from Equals(object) after the null and type checks, so this precondition
            // always holds on that path.
            ContractUtils.RequiresNotNull(other, "other");
            // Compares the same eight values that GetHashCode combines; the ids, names and path
            // use their own types' == operators, and DisplayName uses case-sensitive ordinal
            // string equality, so names differing only by case are unequal.
            return BrowseName == other.BrowseName &&
                   NodeId == other.NodeId &&
                   IsForward == other.IsForward &&
                   DisplayName == other.DisplayName &&
                   NodeClass == other.NodeClass &&
                   ReferenceTypeId == other.ReferenceTypeId &&
                   TypeDefinition == other.TypeDefinition &&
                   BrowsePath == other.BrowsePath;
        }

        #endregion

        /// <summary>
        /// Populates a <see cref="T:System.Runtime.Serialization.SerializationInfo"/> with the data needed to serialize the target object.
        /// </summary>
        /// <param name="info">The <see cref="T:System.Runtime.Serialization.SerializationInfo"/> to populate with data.</param>
        /// <param name="context">The destination (see <see cref="T:System.Runtime.Serialization.StreamingContext"/>) for this serialization.</param>
#pragma warning disable 618
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#1")]
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#0")]
        [SecurityCritical]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // A null info is rejected before the base class writes anything.
            NoContract.RequiresNotNull(info, "info");

            // The base class data is written first so the serialization constructor can restore it
            // through its base(info, context) call.
            base.GetObjectData(info, context);
            // These eight keys are the ones the serialization constructor reads back; renaming one
            // here without changing it there breaks round-tripping.
            info.AddValue("NodeId", NodeId);
            info.AddValue("NodeClass", NodeClass);
            info.AddValue("BrowseName", BrowseName);
            info.AddValue("DisplayName", DisplayName);
            info.AddValue("TypeDefinition", TypeDefinition);
            info.AddValue("ReferenceTypeId", ReferenceTypeId);
            info.AddValue("IsForward", IsForward);
            info.AddValue("BrowsePath", BrowsePath);
        }
#pragma warning restore 618

        #region Protected Overrides

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void ReadXmlElement(XmlReader reader)
        {
            // Base class elements come first, matching WriteXmlElement, which also writes the base
            // class content before its own.
            base.ReadXmlElement(reader);
            // Elements are read in the same order and under the same XmlNs namespace that
            // WriteXmlElement uses; each read falls back to the listed default, such as
            // UANodeId.Null, an empty display name, UANodeClass.None or DefaultIsForward.
            BrowseName = reader.DeserializeWithDefault<UAQualifiedName>("BrowseName", XmlNs, UAQualifiedName.Null);
            BrowsePath = reader.DeserializeWithDefault<UABrowsePath>("BrowsePath", XmlNs, UABrowsePath.Null);
            NodeId = reader.DeserializeWithDefault<UANodeId>("NodeId", XmlNs, UANodeId.Null);
            IsForward = reader.ReadElementContentAsBooleanWithDefault("IsForward", XmlNs, DefaultIsForward);
            DisplayName = reader.ReadElementContentAsStringWithDefault("DisplayName", XmlNs, "");
            NodeClass = reader.ReadElementContentAsEnumWithDefault("NodeClass", XmlNs, UANodeClass.None);
            ReferenceTypeId = reader.DeserializeWithDefault<UANodeId>("ReferenceTypeId", XmlNs, UANodeId.Null);
            TypeDefinition = reader.DeserializeWithDefault<UANodeId>("TypeDefinition", XmlNs, UANodeId.Null);
        }

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void WriteXmlElement(XmlWriter writer)
        {
            // The base class writes its own elements before the eight written below.
            base.WriteXmlElement(writer);
            // Each default passed here is the same one ReadXmlElement falls back to, so keep the
            // element names, order, namespace and defaults of both methods in step.
            writer.SerializeWithDefault("BrowseName", XmlNs, BrowseName, UAQualifiedName.Null);
            writer.SerializeWithDefault("BrowsePath", XmlNs, BrowsePath, UABrowsePath.Null);
            writer.SerializeWithDefault("NodeId", XmlNs, NodeId, UANodeId.Null);
            writer.WriteElementStringAsBooleanWithDefault("IsForward", XmlNs, IsForward, DefaultIsForward);
            writer.WriteElementStringWithDefault("DisplayName", XmlNs, DisplayName, "");
            writer.WriteElementStringAsEnumWithDefault("NodeClass", XmlNs, NodeClass, UANodeClass.None);
            writer.SerializeWithDefault("ReferenceTypeId", XmlNs, ReferenceTypeId, UANodeId.Null);
            writer.SerializeWithDefault("TypeDefinition", XmlNs, TypeDefinition, UANodeId.Null);
        }

        #endregion
    }

    /// <summary>
    /// Contract class for IUANodeId: every string and byte array member must return a non-null
    /// value, while the value-typed members stay abstract with no contract.
    /// </summary>
    [ContractClassFor(typeof(IUANodeId))]
    internal abstract class IUANodeIdContract : IUANodeId
    {
        public string ExpandedText
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return default(string);
            }
        }

        /// <summary>
        /// Guid, bool and enum results cannot be null, so these members carry no postconditions.
        /// </summary>
        public abstract Guid GuidIdentifier { get; }

        public string GuidIdentifierString
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return default(string);
            }
        }

        public abstract bool IsNull { get; }

        public string NamespaceUriString
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return default(string);
            }
        }

        public abstract UANodeIdType NodeIdType { get; }

        /// <summary>
        /// An identifier that is not opaque still has to be returned as a non-null array, possibly
        /// empty, rather than null.
        /// </summary>
        public byte[] OpaqueIdentifier
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<byte[]>();
                return default(byte[]);
            }
        }

        public string StandardName
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return default(string);
            }
        }

        public string StringIdentifier
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return default(string);
            }
        }
    }

    /// <summary>
    /// Contract class for IUAQualifiedName, requiring non-null text, name and namespace URI strings
    /// from every implementation.
    /// </summary>
    [ContractClassFor(typeof(IUAQualifiedName))]
    internal abstract class IUAQualifiedNameContract : IUAQualifiedName
    {
        public string ExpandedText
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return default(string);
            }
        }

        /// <summary>
        /// IsNull returns a bool, so there is no null result to rule out and the member stays
        /// abstract.
        /// </summary>
        public abstract bool IsNull { get; }

        public string Name
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return default(string);
            }
        }

        public string NamespaceUriString
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return default(string);
            }
        }
    }
}
