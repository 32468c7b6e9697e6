using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing.Design;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using System.Xml;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Browsing;
using BriviNex.BaseLib.ComInterop;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Xml;
using BriviNex.EasyOpc.DataAccess.AddressSpace;

namespace BriviNex.EasyOpc.DataAccess
{
    /// <summary>
    /// Contains information necessary to identify an OPC item,
    /// such as its Item Id.
    /// </summary>
    [Serializable]
    [ClassInterface(ClassInterfaceType.None)]
    [CLSCompliant(true)]
    [ComDefaultInterface(typeof(_DAItemDescriptor))]
    [ComVisible(true)]
    [Description("Contains information necessary to identify an OPC item, such as its Item Id.")]
    [Designable]
    [Editor("BriviNex.EasyOpc.Design.DataAccess.DAItemDescriptorEditor, BriviNex.EasyOpcClassicDesign, " +
            "Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(UITypeEditor))]
    [Guid("523E5903-C1E5-4637-AE1F-9F0A3A5328AD")]
    [InstancesAttribute("BriviNex.EasyOpcClassicFactory.DataAccess.DAItemDescriptorInstances, BriviNex.EasyOpcClassicFactory, " +
                        "Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [InstancesAttribute(typeof(DAItemDescriptor))]
    [KnownType(typeof(VarType))]
    [MembersFrom(typeof(_DANodeDescriptor))]
    [SuppressMessage("Microsoft.Interoperability", "CA1405:ComVisibleTypeBaseTypesShouldBeComVisible")]
    [SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
    [SuppressMessage("BriviNex.Design", "CX1004:MembersFromMustBePresent",
        MessageId = "BriviNex.EasyOpc.DataAccess._DANodeDescriptor.Clone")]
    [TypeConverter(typeof(DAItemDescriptorConverter))]
    public class DAItemDescriptor : DANodeDescriptor, _DAItemDescriptor, ICloneable
    {
        /// <summary>
        /// Represents the default value of the <see cref="AccessPath"/> property.
        /// </summary>
        public const string DefaultAccessPath = "";

        /// <summary>
        /// Represents the default value of the <see cref="RequestedDataType"/> property.
        /// </summary>
        public const VarTypes DefaultRequestedDataType = VarTypes.Empty;

        /// <summary>
        /// This holds the access path and is never null. Empty means no access path.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _accessPath;
        /// <summary>
        /// This holds the requested data type and is never null. Empty requests the server's
        /// canonical type.
        /// </summary>
        [NotNull]
        private VarType _requestedDataType;

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="DAItemDescriptor"/> object.
        /// </summary>
        /// <param name="itemId">
        /// Specifies the identifier for the OPC item (see <see cref="DANodeDescriptor.ItemId"/>).
        /// </param>
        /// <param name="requestedDataType">
        /// Specifies the <see cref="VarType"/> of the data of the OPC item requested (i.e. desired from the server),
        /// or <see cref="VarType.Empty"/> to request the server's "canonical data type."
        /// </param>
        /// <param name="accessPath">
        /// Specifies the access path for the OPC item (a rarely used property).
        /// </param>
        public DAItemDescriptor(
            [NotNull] string itemId,
            [NotNull] VarType requestedDataType,
            [NotNull] string accessPath)
            : this(itemId, (BrowsePath) null, requestedDataType, accessPath)
        {
            // Trivial argument validation takes place in the delegated-to constructor
            ContractUtils.RequiresNotNull(itemId, "itemId");
            // The checks in the delegated-to constructors run before this body, so these checks
            // repeat the same rules.
            DAUtilities.ValidateDataType(requestedDataType, "requestedDataType");
            ContractUtils.RequiresNotNull(accessPath, "accessPath");
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DAItemDescriptor"/> object.
        /// </summary>
        /// <param name="itemId">
        /// Specifies the item ID (see <see cref="DANodeDescriptor.ItemId"/>).
        /// </param>
        /// <param name="browsePath">
        /// Specifies the browse path, as an instance of the
        /// <see cref="BrowsePath"/> class.
        /// </param>
        /// <param name="requestedDataType">
        /// Specifies the <see cref="VarType"/> of the data of the OPC item requested (i.e. desired from the server),
        /// or <see cref="VarType.Empty"/> to request the server's "canonical data type."
        /// </param>
        /// <param name="accessPath">
        /// Specifies the access path for the OPC item (a rarely used property).
        /// </param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public DAItemDescriptor(
            [CanBeNull] string itemId,
            [CanBeNull] BrowsePath browsePath,
            [NotNull] VarType requestedDataType,
            [NotNull] string accessPath)
            : this(null, itemId, browsePath, requestedDataType, accessPath)
        {
            // Trivial argument validation takes place in the delegated-to constructor
            ContractUtils.RequiresNotNull(accessPath, "accessPath");
            DAUtilities.ValidateDataType(requestedDataType, "requestedDataType");
            ContractUtils.RequiresNotNull(accessPath, "accessPath");
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DAItemDescriptor"/> object.
        /// </summary>
        /// <param name="nodePath">
        /// Specifies the node path (see <see cref="DANodeDescriptor.NodePath"/>).
        /// </param>
        /// <param name="itemId">
        /// Specifies the item ID (see <see cref="DANodeDescriptor.ItemId"/>).
        /// </param>
        /// <param name="browsePath">
        /// Specifies the browse path, as an instance of the
        /// <see cref="BrowsePath"/> class.
        /// </param>
        /// <param name="requestedDataType">
        /// Specifies the <see cref="VarType"/> of the data of the OPC item requested (i.e. desired from the server),
        /// or <see cref="VarType.Empty"/> to request the server's "canonical data type."
        /// </param>
        /// <param name="accessPath">
        /// Specifies the access path for the OPC item (a rarely used property).
        /// </param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public DAItemDescriptor(
            [CanBeNull] string nodePath,
            [CanBeNull] string itemId,
            [CanBeNull] BrowsePath browsePath,
            [NotNull] VarType requestedDataType,
            [NotNull] string accessPath)
            : base(nodePath, itemId, browsePath)
        {
            // Trivial argument validation takes place in the delegated-to constructor
            ContractUtils.RequiresNotNull(accessPath, "accessPath");
            // The data type is rejected here, with an argument exception, unless it is a valid
            // data type for the server request.
            DAUtilities.ValidateDataType(requestedDataType, "requestedDataType");
            ContractUtils.RequiresNotNull(accessPath, "accessPath");
            // The fields are assigned only after the base constructor has finished. Anything
            // reached during base construction therefore sees them still unset.
            _accessPath = accessPath;
            _requestedDataType = requestedDataType;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DAItemDescriptor"/> object.
        /// </summary>
        /// <param name="itemId">
        /// Specifies the OPC item ID (see <see cref="DANodeDescriptor.ItemId"/>).
        /// </param>
        /// <param name="requestedDataType">
        /// Specifies the <see cref="VarType"/> of the data of the OPC item requested (i.e. desired from the server),
        /// or <see cref="VarType.Empty"/> to request the server's "canonical data type."
        /// </param>
        public DAItemDescriptor(
            [NotNull] string itemId,
            [NotNull] VarType requestedDataType)
            : this(itemId, (BrowsePath) null, requestedDataType, DefaultAccessPath)
        {
            // Trivial argument validation takes place in the delegated-to constructor
            ContractUtils.RequiresNotNull(itemId, "itemId");
            DAUtilities.ValidateDataType(requestedDataType, "requestedDataType");
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DAItemDescriptor"/> object.
        /// </summary>
        /// <param name="itemId">
        /// Specifies the item ID (see <see cref="DANodeDescriptor.ItemId"/>).
        /// </param>
        /// <param name="browsePath">
        /// Specifies the browse path, as an instance of the
        /// <see cref="BrowsePath"/> class.
        /// </param>
        /// <param name="requestedDataType">
        /// Specifies the <see cref="VarType"/> of the data of the OPC item requested (i.e. desired from the server),
        /// or <see cref="VarType.Empty"/> to request the server's "canonical data type."
        /// </param>
        public DAItemDescriptor(
            [CanBeNull] string itemId, [CanBeNull] BrowsePath browsePath,
            [NotNull] VarType requestedDataType)
            : this(itemId, browsePath, requestedDataType, DefaultAccessPath)
        {
            // Trivial argument validation takes place in the delegated-to constructor
            DAUtilities.ValidateDataType(requestedDataType, "requestedDataType");
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DAItemDescriptor"/> object.
        /// </summary>
        /// <param name="itemId">
        /// Specifies the item ID (see <see cref="DANodeDescriptor.ItemId"/>).
        /// </param>
        public DAItemDescriptor([NotNull] string itemId)
            : this(itemId, (BrowsePath) null, DefaultRequestedDataType, DefaultAccessPath)
        {
            // The item ID must be non-null here, even though the delegated-to constructor also
            // accepts null.
            ContractUtils.RequiresNotNull(itemId, "itemId");
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DAItemDescriptor"/> object.
        /// </summary>
        /// <param name="itemId">
        /// Specifies the item ID (see <see cref="DANodeDescriptor.ItemId"/>).
        /// </param>
        /// <param name="browsePath">
        /// Specifies the browse path, as an instance of the
        /// <see cref="BrowsePath"/> class.
        /// </param>
        public DAItemDescriptor([CanBeNull] string itemId, [CanBeNull] BrowsePath browsePath)
            : this(itemId, browsePath, DefaultRequestedDataType, DefaultAccessPath)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DAItemDescriptor"/> object.
        /// </summary>
        public DAItemDescriptor()
            : this(null, null, DefaultRequestedDataType, DefaultAccessPath)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DAItemDescriptor"/> object.
        /// </summary>
        /// <param name="nodeElement">
        /// Specifies the item or node element from which to construct this instance.
        /// </param>
        /// <param name="requestedDataType">
        /// Specifies the <see cref="VarType"/> of the data of the OPC item requested (i.e. desired from the server),
        /// or <see cref="VarType.Empty"/> to request the server's "canonical data type."
        /// </param>
        /// <param name="accessPath">
        /// Specifies the access path for the OPC item (a rarely used property).
        /// </param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public DAItemDescriptor([NotNull] DANodeElement nodeElement, [NotNull] VarType requestedDataType,
            [NotNull] string accessPath)
            : this(nodeElement.NodePath, nodeElement.ItemId, nodeElement.BrowsePath, requestedDataType, accessPath)
        {
            // Trivial argument validation takes place in the delegated-to constructor
            ContractUtils.RequiresNotNull(nodeElement, "nodeElement");
            // The leaf check applies to every constructor that builds from a DANodeElement,
            // including the overloads that delegate here.
            AllowLeafOnly(nodeElement);
            DAUtilities.ValidateDataType(requestedDataType, "requestedDataType");
            ContractUtils.RequiresNotNull(accessPath, "accessPath");
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DAItemDescriptor"/> object.
        /// </summary>
        /// <param name="nodeElement">
        /// Specifies the item or node element from which to construct this instance.
        /// </param>
        /// <param name="requestedDataType">
        /// Specifies the <see cref="VarType"/> of the data of the OPC item requested (i.e. desired from the server),
        /// or <see cref="VarType.Empty"/> to request the server's "canonical data type."
        /// </param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public DAItemDescriptor([NotNull] DANodeElement nodeElement, [NotNull] VarType requestedDataType)
            : this(nodeElement, requestedDataType, DefaultAccessPath)
        {
            // Trivial argument validation takes place in the delegated-to constructor
            ContractUtils.RequiresNotNull(nodeElement, "nodeElement");
            AllowLeafOnly(nodeElement);
            DAUtilities.ValidateDataType(requestedDataType, "requestedDataType");
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DAItemDescriptor"/> object.
        /// </summary>
        /// <param name="nodeElement">
        /// Specifies the item or node element from which to construct this instance.
        /// </param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public DAItemDescriptor([NotNull] DANodeElement nodeElement)
            : this(nodeElement, DefaultRequestedDataType)
        {
            // Trivial argument validation takes place in the delegated-to constructor
            ContractUtils.RequiresNotNull(nodeElement, "nodeElement");
            AllowLeafOnly(nodeElement);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DAItemDescriptor"/> object.
        /// </summary>
        /// <param name="itemDescriptor">
        /// Specifies the existing instance to be copied.
        /// </param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public DAItemDescriptor([NotNull] DAItemDescriptor itemDescriptor)
            : this(itemDescriptor.NodePath, itemDescriptor.ItemId, itemDescriptor.BrowsePath,
                itemDescriptor.RequestedDataType, itemDescriptor.AccessPath)
        {
            // Trivial argument validation takes place in the delegated-to constructor
            ContractUtils.RequiresNotNull(itemDescriptor, "itemDescriptor");
            // The source must already hold a valid data type. The copy keeps the same NodePath,
            // ItemId, BrowsePath, data type and access path.
            Contract.Requires(DAUtilities.IsValidDataType(itemDescriptor.RequestedDataType));
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DAItemDescriptor"/> object,
        /// from the specified instance of the <see cref="DANodeDescriptor"/> class.
        /// </summary>
        /// <param name="nodeDescriptor">
        /// Specifies an existing instance of the <see cref="DANodeDescriptor"/> class
        /// from which to construct this instance.
        /// </param>
        public DAItemDescriptor([NotNull] DANodeDescriptor nodeDescriptor)
            : this(nodeDescriptor, VarTypes.Empty, DefaultAccessPath)
        {
            // Trivial argument validation takes place in the delegated-to constructor
            ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DAItemDescriptor"/> object,
        /// from the specified instance of the <see cref="DANodeDescriptor"/> class.
        /// </summary>
        /// <param name="nodeDescriptor">
        /// Specifies an existing instance of the <see cref="DANodeDescriptor"/> class
        /// from which to construct this instance.
        /// </param>
        /// <param name="requestedDataType">
        /// Specifies the <see cref="VarType"/> of the data of the OPC item requested (i.e. desired from the server),
        /// or <see cref="VarType.Empty"/> to request the server's "canonical data type."
        /// </param>
        public DAItemDescriptor([NotNull] DANodeDescriptor nodeDescriptor, [NotNull] VarType requestedDataType)
            : this(nodeDescriptor, requestedDataType, DefaultAccessPath)
        {
            // Trivial argument validation takes place in the delegated-to constructor
            ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");
            DAUtilities.ValidateDataType(requestedDataType, "requestedDataType");
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DAItemDescriptor"/> object,
        /// from the specified instance of the <see cref="DANodeDescriptor"/> class.
        /// </summary>
        /// <param name="nodeDescriptor">
        /// Specifies an existing instance of the <see cref="DANodeDescriptor"/> class
        /// from which to construct this instance.
        /// </param>
        /// <param name="requestedDataType">
        /// Specifies the <see cref="VarType"/> of the data of the OPC item requested (i.e. desired from the server),
        /// or <see cref="VarType.Empty"/> to request the server's "canonical data type."
        /// </param>
        /// <param name="accessPath">
        /// Specifies the access path for the OPC item (a rarely used property).
        /// </param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public DAItemDescriptor([NotNull] DANodeDescriptor nodeDescriptor, [NotNull] VarType requestedDataType,
            [NotNull] string accessPath)
            : this(nodeDescriptor.NodePath, nodeDescriptor.ItemId, nodeDescriptor.BrowsePath, requestedDataType,
                accessPath)
        {
            // Trivial argument validation takes place in the delegated-to constructor
            ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");
            DAUtilities.ValidateDataType(requestedDataType, "requestedDataType");
            ContractUtils.RequiresNotNull(accessPath, "accessPath");
        }

        /// <summary>
        /// Initializes a new instance of the DAItemDescriptor class,
        /// from the serialized data.
        /// </summary>
        /// <param name="info">The <see cref="SerializationInfo"/>.</param>
        /// <param name="context">The <see cref="StreamingContext"/>.</param>
        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "context")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected DAItemDescriptor([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // The base serialization constructor restores the inherited fields; the fields of this class are restored here.
            ContractUtils.RequiresNotNull(info, "info");
            _accessPath = info.GetString("AccessPath");
            _requestedDataType = (VarType) info.GetValue("RequestedDataType", typeof(VarType));
        }

        #endregion

        /// <summary>
        /// Provides null value for the <see cref="DAItemDescriptor"/> type.
        /// Depending on your needs, you can initialize your variable or parameter with this field,
        /// instead of using the <b>null</b> value.
        /// This will help prevent accidental null-reference exceptions.
        /// </summary>
        [NotNull]
        public static DAItemDescriptor Null
        {
            // A fresh instance is built on every call, so changes made to one caller's object
            // never affect another. Compare it with == or Equals, not by reference.
            get
            {
                ContractUtils.EnsuresNotNullResult<DAItemDescriptor>();
                // This is an empty item descriptor: no node path, item ID or browse path, an Empty
                // data type and an empty access path.
                return new DAItemDescriptor();
            }
        }

        #region Operators

        /// <summary>
        /// Equality operator.
        /// </summary>
        /// <param name="left">First operand.</param>
        /// <param name="right">Second operand.</param>
        /// <returns>True if both operands are equal.</returns>
        public static bool operator ==([CanBeNull] DAItemDescriptor left, [CanBeNull] DAItemDescriptor right)
        {
            // ReferenceEquals covers both the same instance and both being null. The casts to
            // object below keep the null test from calling back into this operator and recursing.
            if (ReferenceEquals(left, right))
                return true;
            if ((object) left == null || (object) right == null)
                return false;
            return left.Equals((object) right);
        }

        /// <summary>
        /// Inequality operator.
        /// </summary>
        /// <param name="left">First operand.</param>
        /// <param name="right">Second operand.</param>
        /// <returns>True if operands are not equal.</returns>
        public static bool operator !=([CanBeNull] DAItemDescriptor left, [CanBeNull] DAItemDescriptor right)
        {
            // This is defined through == so that the two operators can never disagree.
            return !(left == right);
        }

        /// <summary>
        /// Implicit conversion operator from item ID string
        /// to an instance of the <see cref="DAItemDescriptor"/>.
        /// </summary>
        /// <param name="itemId">A string specifying the Item ID.</param>
        /// <returns>An instance of the <see cref="DAItemDescriptor"/> class.</returns>
        [CanBeNull]
        public static implicit operator DAItemDescriptor([CanBeNull] string itemId)
        {
            // A null string converts to null rather than to an empty descriptor.
            return FromString(itemId);
        }

        /// <summary>
        /// Implicit conversion operator, from an instance of the <see cref="DANodeElement"/> class
        /// to an instance of the <see cref="DAItemDescriptor"/>.
        /// </summary>
        /// <param name="nodeElement">An instance of the <see cref="DANodeElement"/> class.</param>
        /// <returns>An instance of the <see cref="DAItemDescriptor"/> class.</returns>
        [CanBeNull]
        public static implicit operator DAItemDescriptor([CanBeNull] DANodeElement nodeElement)
        {
            // A null element converts to null. A non-leaf element fails the leaf precondition.
            return FromDANodeElement(nodeElement);
        }

        #endregion

        #region Static methods

        /// <summary>
        /// Creates an instance of the <see cref="DAItemDescriptor"/> class
        /// from an instance of the <see cref="DANodeDescriptor"/> class.
        /// </summary>
        /// <param name="nodeDescriptor">
        /// An instance of the <see cref="DANodeDescriptor"/> class from which to create the
        /// new instance of the <see cref="DAItemDescriptor"/> class.
        /// </param>
        /// <returns>An instance of the <see cref="DAItemDescriptor"/> class.</returns>
        [SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes")]
        [CanBeNull]
        public static DAItemDescriptor FromDANodeDescriptor([CanBeNull] DANodeDescriptor nodeDescriptor)
        {
            // Null in gives null out. Otherwise the result has an Empty data type and an empty
            // access path.
            if (nodeDescriptor == null)
                return null;
            return new DAItemDescriptor(nodeDescriptor);
        }

        /// <summary>
        /// Creates an instance of the <see cref="DAItemDescriptor"/> class
        /// from an instance of the <see cref="DANodeElement"/> class.
        /// </summary>
        /// <param name="nodeElement">
        /// An instance of the <see cref="DANodeElement"/> class from which to create the
        /// new instance of the <see cref="DAItemDescriptor"/> class.
        /// </param>
        /// <returns>An instance of the <see cref="DAItemDescriptor"/> class.</returns>
        [SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes")]
        [CanBeNull]
        public static DAItemDescriptor FromDANodeElement([CanBeNull] DANodeElement nodeElement)
        {
            // The element must be a leaf. The result takes default data type and access path.
            if (nodeElement == null)
                return null;
            return new DAItemDescriptor(nodeElement);
        }

        /// <summary>
        /// Creates an instance of the <see cref="DAItemDescriptor"/> class
        /// from an Item ID string.
        /// </summary>
        /// <param name="itemId">
        /// A string specifying the Item ID.
        /// </param>
        /// <returns>An instance of the <see cref="DAItemDescriptor"/> class.</returns>
        [SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes")]
        [CanBeNull]
        public static DAItemDescriptor FromString([CanBeNull] string itemId)
        {
            // Null in gives null out. Any other string, including an empty one, becomes the item
            // ID with default data type and access path.
            if (itemId == null)
                return null;
            return new DAItemDescriptor(itemId);
        }

        #endregion

        #region Validation methods

        /// <summary>
        /// As a contract abbreviator, its Requires are inlined into each calling constructor as
        /// that constructor's own preconditions.
        /// </summary>
        [ContractAbbreviator]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        [SuppressMessage("Microsoft.Performance", "CA1801:ReviewUnusedParameters")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "0#")]
        private static void AllowLeafOnly([NotNull] DANodeElement nodeElement)
        {
            ContractUtils.RequiresNotNull(nodeElement, "nodeElement");
            // Only leaf elements denote items, so a branch element is refused with an
            // ArgumentException carrying a resource message.
            Contract.Requires<ArgumentException>(nodeElement.IsLeaf, Resource1.DAItemDescriptor_NodeElementIsNotleaf,
                "nodeElement.IsLeaf");
        }

        #endregion

        #region Public properties

        /// <summary>
        /// Gets or sets the access path for the OPC item (rarely used).
        /// </summary>
        /// <exception cref="ArgumentNullException">
        /// The <b>value</b> is null.
        /// </exception>
        [NotNull]
        [Description("Specifies the access path for the OPC item (rarely used).")]
        [DataMember]
        [DefaultValue(DefaultAccessPath)]
        [ValidValues(typeof (string))]
        [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, " +
                     "Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [PropertyBehavior(true)]
        [InvalidValue(null, typeof (ArgumentNullException))]
        [RefreshProperties(RefreshProperties.All)]
        public string AccessPath
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return _accessPath;
            }
            set
            {
                // Null is rejected here. Use DefaultAccessPath, the empty string, for "no access
                // path".
                ContractUtils.RequiresNotNull(value, "value");
                _accessPath = value;
            }
        }

        /// <summary>
        /// Gets or sets the data type requested.
        /// </summary>
        /// <exception cref="ArgumentNullException">
        /// The <b>value</b> is null.
        /// </exception>
        [DataMember]
        [Description("Specifies the data type requested (use Empty for server's canonical data type).")]
        [InvalidValue(null, typeof (ArgumentNullException))]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        public VarType RequestedDataType
        {
            get
            {
                // This is never null while the object invariant holds.
                return _requestedDataType;
            }
            [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
            set
            {
                ContractUtils.RequiresNotNull(value, "value");
                // The postcondition states that the stored data type is non-null after assignment.
                Contract.Ensures(_requestedDataType != null);
                _requestedDataType = value;
            }
        }

        #endregion

        #region Object overrides

        /// <summary>
        /// Determines whether this instance and another specified object have the same value.
        /// </summary>
        /// <param name="obj">
        /// Another object to compare to. 
        /// </param>
        /// <returns>
        /// True if the <b>obj</b> is an instance of <see cref="DAItemDescriptor"/>
        /// and equals the value of this instance; otherwise, false.
        /// </returns>
        public override bool Equals(object obj)
        {
            // The exact runtime types must match, so a derived instance never equals a base
            // instance. This keeps Equals symmetric across the hierarchy, and null always gives
            // false.
            if (obj == null || GetType() != obj.GetType())
                return false;
            return Equals((DAItemDescriptor) obj);
        }

        /// <summary>
        /// Returns the <see cref="object.GetHashCode"/> value for this instance.
        /// </summary>
        /// <returns>The <see cref="object.GetHashCode"/> value for this instance.</returns>
        public override int GetHashCode()
        {
            // The parts are combined with XOR, so the result does not depend on their order, and
            // the trailing "^ 0" leaves the value unchanged. Any field added to Equals should also
            // be folded in here so that equal descriptors keep equal hash codes.
            int result = base.GetHashCode() ^ AccessPath.GetHashCode() ^ RequestedDataType.GetHashCode() ^ 0;
            return result;
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Returns a string that represents this instance, in the form
        /// <a href="EasyOPC_ProgIDAndOPCItemIDSyntax.html">OPC syntax</a> of the
        /// item, as specified by <see cref="DANodeDescriptor.ItemId"/> and <see cref="DANodeDescriptor.BrowsePath"/>
        /// properties.
        /// </summary>
        /// <returns>A string that represents this object, in the OPC syntax.</returns>
        public override string MakeArgumentString(bool informativeOnly)
        {
            ContractUtils.EnsuresNotNullResult<string>();
            string result = base.MakeArgumentString(informativeOnly);
            // The argument string gains one comma-separated suffix per non-default part. For
            // example, item "A.B" with a non-Empty data type and access path "P" gives "A.B,<field
            // name of the type>,P". With both parts at their defaults, only the base string is
            // returned.
            if (RequestedDataType != VarTypes.Empty)
            {
                // GetDeclaredFieldName produces the declared field name of the VarTypes value, not
                // its number.
                result += "," + VarType.GetDeclaredFieldName(RequestedDataType.VarTypes);
            }
            // An empty access path is left out entirely, so no trailing comma is added.
            if (_accessPath.Length > 0)
            {
                result += "," + _accessPath;
            }
            return result;
        }

        /// <summary>
        /// The explicit ICloneable implementation returns object and forwards to the typed private
        /// Clone.
        /// </summary>
        object ICloneable.Clone()
        {
            return Clone();
        }

        /// <summary>
        /// Populates the supplied <see cref="SerializationInfo"/> with data needed to serialize
        /// the target object.
        /// </summary>
        /// <param name="info">The <see cref="SerializationInfo"/> to populate with data.</param>
        /// <param name="context">
        /// The destination to use for serialization. This value can be null.
        /// </param>
        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "context")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SecurityCritical]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            NoContract.RequiresNotNull(info, "info");
            // Base data is added first so that the inherited node fields are present in the same
            // SerializationInfo.
            base.GetObjectData(info, context);
            // These key names form part of the binary serialized form. Renaming them breaks data
            // written earlier.
            info.AddValue("AccessPath", AccessPath);
            info.AddValue("RequestedDataType", RequestedDataType);
        }

        #endregion

        #region _DAItemDescriptor Members

        string _DAItemDescriptor.DisplayString
        {
            // The display string is guaranteed non-null.
            [return: NotNull]
            get
            {
                // This ensures COM clients never receive a null display string.
                ContractUtils.EnsuresNotNullResult<string>();
                // The informative form of the argument string is used for display to COM clients.
                return MakeArgumentString(true);
            }
        }

        string _DAItemDescriptor.AccessPath
        {
            // The managed property's non-null guarantee carries over to COM reads.
            get { return AccessPath; }
            // COM callers can pass null. It is mapped to the empty default so that it does not
            // reach the AccessPath setter, which rejects null.
            set { AccessPath = value ?? ""; }
        }

        bool _DAItemDescriptor.Match(object other)
        {
            // A non-null argument that is not a DAItemDescriptor makes this cast throw
            // InvalidCastException. A null argument passes the cast as null.
            return Match((DAItemDescriptor) other);
        }

        /// <summary>
        /// The COM interface gets the typed copy through the same private Clone.
        /// </summary>
        DAItemDescriptor _DAItemDescriptor.Clone()
        {
            return Clone();
        }

        /// <summary>
        /// This exposes the runtime type to COM clients through the interface.
        /// </summary>
        Type _DAItemDescriptor.GetType()
        {
            return GetType();
        }

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
        protected bool Equals([NotNull] DAItemDescriptor itemDescriptor)
        {
            ContractUtils.RequiresNotNull(itemDescriptor, "itemDescriptor");
            // AccessPath is compared ordinally, so the comparison is case-sensitive and
            // culture-independent. The data type is compared by its VarTypes value rather than by
            // VarType object identity, and the node part is delegated to Match.
            bool result =
                Match(itemDescriptor) &&
                string.CompareOrdinal(AccessPath, itemDescriptor._accessPath) == 0 &&
                RequestedDataType.VarTypes == itemDescriptor.RequestedDataType.VarTypes;
            return result;
        }

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void ReadXmlElement(XmlReader reader)
        {
            base.ReadXmlElement(reader);
            // The reads must run in the same order as the writes in WriteXmlElement, after the
            // base fields, because the reader moves forward only. A missing element yields the
            // supplied default.
            AccessPath = reader.ReadElementContentAsStringWithDefault("AccessPath", XmlNs, DefaultAccessPath);
            // An absent RequestedDataType element becomes Empty, meaning the server's canonical
            // data type.
            RequestedDataType = reader.DeserializeWithDefault<VarType>("RequestedDataType", XmlNs,
                DefaultRequestedDataType);
        }

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void WriteXmlElement(XmlWriter writer)
        {
            base.WriteXmlElement(writer);
            // The defaults given here are the same ones ReadXmlElement uses, so a value equal to
            // its default comes back unchanged after a round trip. Keep the two in step.
            writer.WriteElementStringWithDefault("AccessPath", XmlNs, AccessPath, DefaultAccessPath);
            writer.SerializeWithDefault<VarType>("RequestedDataType", XmlNs, RequestedDataType, DefaultRequestedDataType);
        }

        #endregion

        #region Synthesized methods for designer support only (hidden)

        /// <summary>
        /// Resets the RequestedDataType property value.
        /// </summary>
        protected void ResetRequestedDataType()
        {
            // Resetting restores Empty, which asks the server for its canonical data type.
            RequestedDataType = DefaultRequestedDataType;
        }

        /// <summary>
        /// Determines whether the RequestedDataType property should be serialized.
        /// </summary>
        /// <returns>True if value is different than the default value; otherwise, false.</returns>
        protected bool ShouldSerializeRequestedDataType()
        {
            // This returns true for any data type other than Empty, so the designer writes only
            // non-default values.
            return RequestedDataType != DefaultRequestedDataType;
        }

        #endregion

        [NotNull]
        private string XmlNs
        {
            // The value is derived from the shared base namespace.
            get
            {
                // The namespace is never null, as the XML helpers require.
                ContractUtils.EnsuresNotNullResult<string>();
                // The namespace includes a fixed suffix. Changing it would stop previously written
                // XML from matching on read.
                return DAConstants.XmlNsBase + "DAItemDescriptor/2005-10-03";
            }
        }

        [NotNull]
        private DAItemDescriptor Clone()
        {
            ContractUtils.EnsuresNotNullResult<DAItemDescriptor>();
            // Cloning goes through the copy constructor, so any new field must also be copied
            // there to survive Clone.
            return new DAItemDescriptor(this);
        }

        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // Both fields are non-null after construction. MakeArgumentString, Equals and
            // GetHashCode dereference them without checks.
            Contract.Invariant(_accessPath != null);
            Contract.Invariant(_requestedDataType != null);
        }
    }
}
