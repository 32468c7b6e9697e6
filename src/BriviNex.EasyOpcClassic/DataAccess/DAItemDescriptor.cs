#region Using directives

using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing.Design;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using System.Security.Permissions;
using System.Xml;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComInterop;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Navigation;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Xml;
using BriviNex.EasyOpc.DataAccess.AddressSpace;
using BriviNex.EasyOpc.DataAccess.Internal;
using BriviNex.EasyOpc.DataAccess.Implementation;

#endregion

namespace BriviNex.EasyOpc.DataAccess
{
    /// <summary>
    /// Contains information necessary to identify an OPC item, such as its Item Id.
    /// </summary>
    [Serializable]
    [ClassInterface(ClassInterfaceType.None)]
    [CLSCompliant(true)]
    [ComDefaultInterface(typeof(ComTypes._DAItemDescriptor))]
    [ComVisible(true)]
    [DesignableAttribute]
    [Description("Contains information necessary to identify an OPC item, such as its Item Id.")]
    [Editor("BriviNex.EasyOpc.Design.DataAccess.DAItemDescriptorEditor, BriviNex.EasyOpcVSDesign, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(UITypeEditor))]
    [Guid("523E5903-C1E5-4637-AE1F-9F0A3A5328AD")]
    [Instances("BriviNex.EasyOpcFactory.DataAccess.DAItemDescriptorInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Instances(typeof(DAItemDescriptor))]
    [KnownType(typeof(VarType))]
    [MembersFrom(typeof(ComTypes._DANodeDescriptor))]
    [SuppressMessage("Microsoft.Interoperability", "CA1405:ComVisibleTypeBaseTypesShouldBeComVisible")]
    [SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
    [SuppressMessage("BriviNex.Design", "CX1004:MembersFromMustBePresent", MessageId = "BriviNex.EasyOpc.DataAccess._DANodeDescriptor.Clone")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [TypeConverter(typeof(DAItemDescriptorConverter))]
    public sealed class DAItemDescriptor : DANodeDescriptor,
        ComTypes._DAItemDescriptor
    {
        #region Constants

        /// <exclude/>
        public const string DefaultAccessPath = "";

        /// <exclude/>
        public const VarTypes DefaultRequestedDataType = VarTypes.Empty;

        #endregion

        #region Constructors

        /// <overloads>
        /// <summary>
        /// Initializes a new instance of the <see cref="DAItemDescriptor"/> class.
        /// </summary>
        /// </overloads>
        /// <summary>
        /// Initializes a new instance of the <see cref="DAItemDescriptor"/> class.
        /// </summary>
        /// <param name="itemId">Syntax-dependent identifier for the OPC item
        /// (also known as ItemID in OPC DA specifications).</param>
        /// <param name="requestedDataType">Specifies the data type requested.</param>
        /// <param name="accessPath">Specifies the access path for the OPC item.</param>
        public DAItemDescriptor(
            [NotNull] string itemId,
            [NotNull] VarType requestedDataType,
            [NotNull] string accessPath)
            : this(itemId, null, requestedDataType, accessPath)
        {
            // C# runs the chained constructor before this body, so by now the fields are already
            // assigned. These checks state this overload's stricter rules, such as a non-null item
            // ID, which the chained overload would accept as null.
            ContractUtils.RequiresNotNull(itemId, "itemId");
            DAUtilities.ValidateDataType(requestedDataType, "requestedDataType");
            ContractUtils.RequiresNotNull(accessPath, "accessPath");
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DAItemDescriptor"/> class.
        /// </summary>
        /// <param name="itemId">Syntax-dependent identifier for the OPC item
        /// (also known as ItemID in OPC DA specifications).</param>
        /// <param name="browsePath">Browse path containing position information that was used to select the OPC item
        /// from the server's address space.</param>
        /// <param name="requestedDataType">Specifies the data type requested.</param>
        /// <param name="accessPath">Specifies the access path for the OPC item.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public DAItemDescriptor(
            [CanBeNull] string itemId,
            [CanBeNull] BrowsePath browsePath,
            [NotNull] VarType requestedDataType,
            [NotNull] string accessPath)
            : this(null, itemId, browsePath, requestedDataType, accessPath)
        {
            ContractUtils.RequiresNotNull(accessPath, "accessPath");
            DAUtilities.ValidateDataType(requestedDataType, "requestedDataType");
            ContractUtils.RequiresNotNull(accessPath, "accessPath");
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DAItemDescriptor"/> class.
        /// </summary>
        /// <param name="nodePath">Node path containing position information that was used to select the OPC item
        /// from the server's address space.</param>
        /// <param name="itemId">Syntax-dependent identifier for the OPC item
        /// (also known as ItemID in OPC DA specifications).</param>
        /// <param name="browsePath">Browse path containing position information that was used to select the OPC item
        /// from the server's address space.</param>
        /// <param name="requestedDataType">Specifies the data type requested.</param>
        /// <param name="accessPath">Specifies the access path for the OPC item.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public DAItemDescriptor(
            [CanBeNull] string nodePath,
            [CanBeNull] string itemId,
            [CanBeNull] BrowsePath browsePath,
            [NotNull] VarType requestedDataType,
            [NotNull] string accessPath)
            : base(nodePath, itemId, browsePath)
        {
            ContractUtils.RequiresNotNull(accessPath, "accessPath");
            DAUtilities.ValidateDataType(requestedDataType, "requestedDataType");
            ContractUtils.RequiresNotNull(accessPath, "accessPath");

            // Assigning through the properties makes their setter checks apply. A null access path
            // or an invalid data type therefore throws here, before the object is usable.
            AccessPath = accessPath;
            RequestedDataType = requestedDataType;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DAItemDescriptor"/> class.
        /// </summary>
        /// <param name="itemId">Syntax-dependent identifier for the OPC item
        /// (also known as ItemID in OPC DA specifications).</param>
        /// <param name="requestedDataType">Specifies the data type requested.</param>
        public DAItemDescriptor(
            [NotNull] string itemId,
            [NotNull] VarType requestedDataType)
            : this(itemId, null, requestedDataType, DefaultAccessPath)
        {
            ContractUtils.RequiresNotNull(itemId, "itemId");
            DAUtilities.ValidateDataType(requestedDataType, "requestedDataType");
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DAItemDescriptor"/> class.
        /// </summary>
        /// <param name="itemId">Syntax-dependent identifier for the OPC item
        /// (also known as ItemID in OPC DA specifications).</param>
        /// <param name="browsePath">Browse path containing position information that was used to select the OPC item
        /// from the server's address space.</param>
        /// <param name="requestedDataType">Specifies the data type requested.</param>
        public DAItemDescriptor(
            [CanBeNull] string itemId,
            [CanBeNull] BrowsePath browsePath,
            [NotNull] VarType requestedDataType)
            : this(itemId, browsePath, requestedDataType, DefaultAccessPath)
        {
            DAUtilities.ValidateDataType(requestedDataType, "requestedDataType");
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DAItemDescriptor"/> class.
        /// </summary>
        /// <param name="itemId">Syntax-dependent identifier for the OPC item
        /// (also known as ItemID in OPC DA specifications).</param>
        public DAItemDescriptor(
            [NotNull] string itemId)
            : this(itemId, null, DefaultRequestedDataType, DefaultAccessPath)
        {
            ContractUtils.RequiresNotNull(itemId, "itemId");
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DAItemDescriptor"/> class.
        /// </summary>
        /// <param name="itemId">Syntax-dependent identifier for the OPC item
        /// (also known as ItemID in OPC DA specifications).</param>
        /// <param name="browsePath">Browse path containing position information that was used to select the OPC item
        /// from the server's address space.</param>
        public DAItemDescriptor(
            [CanBeNull] string itemId,
            [CanBeNull] BrowsePath browsePath)
            : this(itemId, browsePath, DefaultRequestedDataType, DefaultAccessPath)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DAItemDescriptor"/> class.
        /// </summary>
        public DAItemDescriptor()
            : this(null, null, DefaultRequestedDataType, DefaultAccessPath)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DAItemDescriptor"/> class from
        /// the given <see cref="DANodeElement"/>.
        /// </summary>
        /// <param name="nodeElement"><see cref="DANodeElement"/> to initialize the instance from.
        /// <br/><i>nodeElement.IsLeaf</i> is required to be <b>true</b>. </param>
        /// <param name="requestedDataType">Specifies the data type requested.</param>
        /// <param name="accessPath">Specifies the access path for the OPC item.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public DAItemDescriptor(
            [NotNull] DANodeElement nodeElement,
            [NotNull] VarType requestedDataType,
            [NotNull] string accessPath)
            : this(nodeElement.NodePath, nodeElement.ItemId, nodeElement.BrowsePath, requestedDataType, accessPath)
        {
            ContractUtils.RequiresNotNull(nodeElement, "nodeElement");
            // A branch (non-leaf) element is rejected here even though its fields were already
            // copied by the chained constructor.
            AllowLeafOnly(nodeElement);
            DAUtilities.ValidateDataType(requestedDataType, "requestedDataType");
            ContractUtils.RequiresNotNull(accessPath, "accessPath");
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DAItemDescriptor"/> class from
        /// the given <see cref="DANodeElement"/>.
        /// </summary>
        /// <param name="nodeElement"><see cref="DANodeElement"/> to initialize the instance from.
        /// <br/><i>nodeElement.IsLeaf</i> is required to be <b>true</b>. </param>
        /// <param name="requestedDataType">Specifies the data type requested.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public DAItemDescriptor(
            [NotNull] DANodeElement nodeElement,
            [NotNull] VarType requestedDataType)
            : this(nodeElement, requestedDataType, DefaultAccessPath)
        {
            ContractUtils.RequiresNotNull(nodeElement, "nodeElement");
            AllowLeafOnly(nodeElement);
            DAUtilities.ValidateDataType(requestedDataType, "requestedDataType");
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DAItemDescriptor"/> class from
        /// the given <see cref="DANodeElement"/>.
        /// </summary>
        /// <param name="nodeElement"><see cref="DANodeElement"/> to initialize the instance from.
        /// <br/><i>nodeElement.IsLeaf</i> is required to be <b>true</b>. </param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public DAItemDescriptor(
            [NotNull] DANodeElement nodeElement)
            : this(nodeElement, DefaultRequestedDataType)
        {
            ContractUtils.RequiresNotNull(nodeElement, "nodeElement");
            AllowLeafOnly(nodeElement);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DAItemDescriptor" /> class
        /// from another instance of this class.
        /// </summary>
        /// <param name="itemDescriptor">Item descriptor.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public DAItemDescriptor(
            [NotNull] DAItemDescriptor itemDescriptor)
            : this(itemDescriptor.NodePath, itemDescriptor.ItemId, itemDescriptor.BrowsePath,
                itemDescriptor.RequestedDataType, itemDescriptor.AccessPath)
        {
            // Validity of the source's data type is required, since it is copied directly into the
            // new instance.
            ContractUtils.RequiresNotNull(itemDescriptor, "itemDescriptor");
            Contract.Requires(DAUtilities.IsValidDataType(itemDescriptor.RequestedDataType));
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DAItemDescriptor"/> class from
        /// the given <see cref="DANodeDescriptor"/>.
        /// </summary>
        /// <param name="nodeDescriptor"><see cref="DANodeDescriptor"/> to initialize the instance from. </param>
        public DAItemDescriptor(
            [NotNull] DANodeDescriptor nodeDescriptor)
            : this(nodeDescriptor, DefaultRequestedDataType, DefaultAccessPath)
        {
            // The new descriptor takes only the node's identity; the requested data type and
            // access path start at their defaults.
            ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DAItemDescriptor"/> class.
        /// </summary>
        /// <param name="nodeDescriptor"><see cref="DANodeDescriptor"/> to initialize the instance from. </param>
        /// <param name="requestedDataType">Specifies the data type requested.</param>
        public DAItemDescriptor(
            [NotNull] DANodeDescriptor nodeDescriptor,
            [NotNull] VarType requestedDataType)
            : this(nodeDescriptor, requestedDataType, DefaultAccessPath)
        {
            ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");
            DAUtilities.ValidateDataType(requestedDataType, "requestedDataType");
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DAItemDescriptor"/> class.
        /// </summary>
        /// <param name="nodeDescriptor"><see cref="DANodeDescriptor"/> to initialize the instance from. </param>
        /// <param name="requestedDataType">Specifies the data type requested.</param>
        /// <param name="accessPath">Specifies the access path for the OPC item.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public DAItemDescriptor(
            [NotNull] DANodeDescriptor nodeDescriptor,
            [NotNull] VarType requestedDataType,
            [NotNull] string accessPath)
            : this(nodeDescriptor.NodePath, nodeDescriptor.ItemId, nodeDescriptor.BrowsePath,
                requestedDataType, accessPath)
        {
            ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");
            DAUtilities.ValidateDataType(requestedDataType, "requestedDataType");
            ContractUtils.RequiresNotNull(accessPath, "accessPath");
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DAItemDescriptor" /> class
        /// from deserialization data.
        /// </summary>
        /// <param name="info">Serialization information.</param>
        /// <param name="context">Streaming context.</param>
        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "context")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        private DAItemDescriptor(
            [NotNull] SerializationInfo info,
            StreamingContext context)
            : base(info, context)
        {
            ContractUtils.RequiresNotNull(info, "info");

            // The keys must match those written in GetObjectData, or deserialization throws for a
            // missing entry.
            AccessPath = info.GetString("AccessPath");
            // The value is deserialized as an object graph and cast back; it goes through the
            // validating setter like any other assignment.
            RequestedDataType = (VarType)info.GetValue("RequestedDataType", typeof(VarType));
        }

        #endregion

        #region Static

        /// <summary>
        /// Gets the null instance of the class.
        /// </summary>
        [NotNull]
        public static DAItemDescriptor Null => new DAItemDescriptor();

        #endregion

        #region Operator overloading

        // C# operator overloading

        /// <exclude/>
        // No JetBrains.Annotations - C# specific
        public static bool operator ==(
            [CanBeNull] DAItemDescriptor left,
            [CanBeNull] DAItemDescriptor right)
        {
            // This also returns true when both sides are null, so the next check only sees cases
            // where exactly one side is null.
            if (ReferenceEquals(left, right))
                return true;
            if (ReferenceEquals(left, null) || ReferenceEquals(right, null))
                return false;
            return left.Equals(right);
        }

        /// <exclude/>
        // No JetBrains.Annotations - C# specific
        public static bool operator !=(
            [CanBeNull] DAItemDescriptor left,
            [CanBeNull] DAItemDescriptor right)
        {
            // Defined through == so the two operators can never disagree.
            return !(left == right);
        }

        /// <exclude />
        [CanBeNull]
        public static implicit operator DAItemDescriptor([CanBeNull] string itemId)
        {
            // Lets a plain item ID string be used where a descriptor is expected; a null string
            // converts to null.
            return FromString(itemId);
        }

        /// <exclude/>
        [CanBeNull]
        public static implicit operator DAItemDescriptor([CanBeNull] DANodeElement nodeElement)
        {
            // A non-leaf element makes this conversion throw ArgumentException rather than return
            // null.
            return FromDANodeElement(nodeElement);
        }

        /// <overloads>
        /// <summary>
        /// Creates an <see cref="DAItemDescriptor"/> instance from the given
        /// object.
        /// </summary>
        /// </overloads>
        /// <summary>
        /// Creates an <see cref="DAItemDescriptor"/> instance from the given
        /// <see cref="DANodeDescriptor"/>.
        /// </summary>
        /// <param name="nodeDescriptor">Node descriptor to create the item descriptor from.
        /// <br/><br/>
        /// If <paramref name="nodeDescriptor"/> is <b>null</b>, the method returns <b>null</b>.</param>
        /// <returns>Resulting instance, or <b>null</b> if <paramref name="nodeDescriptor"/> is <b>null</b>.</returns>
        [CanBeNull]
        [SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes")]
        public static DAItemDescriptor FromDANodeDescriptor([CanBeNull] DANodeDescriptor nodeDescriptor)
        {
            // A null input yields null instead of throwing; the requested data type and access
            // path get their defaults.
            return (ReferenceEquals(nodeDescriptor, null)) ? null : new DAItemDescriptor(nodeDescriptor);
        }

        /// <summary>
        /// Creates an <see cref="DAItemDescriptor"/> instance from the given
        /// <see cref="DANodeElement"/>.
        /// </summary>
        /// <param name="nodeElement">Node element to create the item descriptor from.
        /// <br/><br/>
        /// If <paramref name="nodeElement"/> is <b>null</b>, the method returns <b>null</b>.</param>
        /// <returns>Resulting instance, or <b>null</b> if <paramref name="nodeElement"/> is <b>null</b>.</returns>
        [CanBeNull]
        [SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes")]
        public static DAItemDescriptor FromDANodeElement([CanBeNull] DANodeElement nodeElement)
        {
            // A null input yields null. A non-leaf element still throws ArgumentException from the
            // constructor.
            return (ReferenceEquals(nodeElement, null)) ? null : new DAItemDescriptor(nodeElement);
        }

        /// <summary>
        /// Creates an <see cref="DAItemDescriptor"/> instance from the given
        /// <see cref="System.String"/>
        /// representing an OPC item Id.
        /// </summary>
        /// <param name="itemId">OPC item ID to create the item descriptor from.
        /// <br/><br/>
        /// If <paramref name="itemId"/> is <b>null</b>, the static method returns <b>null</b>.</param>
        [CanBeNull]
        [SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes")]
        public static DAItemDescriptor FromString([CanBeNull] string itemId)
        {
            // A null ID yields null, but an empty string produces a descriptor with an empty item
            // ID.
            return (itemId is null) ? null : new DAItemDescriptor(itemId);
        }

        /// <exclude/>
        [ContractAbbreviator]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "0#")]
        [SuppressMessage("Microsoft.Performance", "CA1801:ReviewUnusedParameters")]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        private static void AllowLeafOnly(
            [NotNull] DANodeElement nodeElement)
        {
            ContractUtils.RequiresNotNull(nodeElement, "nodeElement");
            // Contract.Requires with a type argument throws ArgumentException when the element is
            // not a leaf; only leaf elements can describe an item.
            Contract.Requires<ArgumentException>(nodeElement.IsLeaf, Resource1.DAItemDescriptor_NodeElementIsNotleaf);
        }

        #endregion

        #region Public properties

        /// <summary>
        /// Gets or sets the requested access path.
        /// </summary>
        /// <value>
        /// The access path.
        /// </value>
        [DataMember]
        [DefaultValue(DefaultAccessPath)]
        [Description("Specifies the access path for the OPC item (rarely used).")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [ValidValues(typeof(string))]
        [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        public
            string AccessPath
                {
                [NotNull]
                    get
                    {
                    // The invariant keeps the backing field non-null, so this postcondition always
                    // holds.
                    Contract.Ensures(Contract.Result<string>() != null);

                    return _accessPath;
                }

                set
                {
                    // A null value throws and the stored path stays unchanged; use the empty
                    // string for the default.
                    ContractUtils.RequiresNotNull(value, "value");

                    _accessPath = value;
                }
            }

        /// <summary>
        /// Gets or sets the type of the requested data.
        /// </summary>
        /// <value>
        /// The type of the requested data.
        /// </value>
        /// <remarks>Use Empty for server's canonical data type.
        /// </remarks>
        [DataMember]
        [Description("Specifies the data type requested (use Empty for server's canonical data type).")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        public
            VarType RequestedDataType
                {
                get
                {
                    return _requestedDataType;
                }

                [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
                set
                {
                    // Holds because the validation below throws before a null can be stored.
                    Contract.Ensures(_requestedDataType != null);

                    // Validation runs before assignment, so a rejected value leaves the previous
                    // data type in place.
                    DAUtilities.ValidateDataType(value, "value");
                    _requestedDataType = value;
                }
            }

        #endregion

        #region Public methods

        /// <summary>
        /// Indicates whether this instance of <see cref="DAItemDescriptor" /> and another instance
        /// represent the same value.
        /// </summary>
        /// <param name="other">Another instance to compare with this instance.
        /// <br/><br/>
        /// If <paramref name="other" /> is <b>null</b>, result is always <b>false</b>.</param>
        /// <returns><b>true</b> if both hold the same value, <b>false</b> otherwise.</returns>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
        public bool Equals([CanBeNull] DAItemDescriptor other)
        {
            if (other is null)
                return false;

            // Equality covers the base identity plus the access path and data type, the same parts
            // that GetHashCode combines. Equal instances therefore hash alike. The string
            // comparison is ordinal and case-sensitive.
            bool result = base.Equals(other) &&
                (other.AccessPath == AccessPath) &&
                (other.RequestedDataType == RequestedDataType);

            return result;
        }

        /// <summary>
        /// Returns a value indicating whether the instance is equal to a specified object.
        /// </summary>
        /// <param name="obj">An object to compare with this instance.</param>
        /// <returns>
        /// <b>true</b> if <paramref name="obj" /> is an instance of
        /// <see cref="System.Type">DAItemDescriptor</see>
        /// and equals the value of this instance; otherwise, false.
        /// </returns>
        public override bool Equals(object obj)
        {
            // Comparing the runtime types means a plain DANodeDescriptor with the same item ID is
            // never equal to an item descriptor, even though the base parts match.
            if ((obj is null) || (GetType() != obj.GetType()))
                return false;

            return Equals((DAItemDescriptor)obj);
        }

        /// <summary>
        /// Returns the hash code for this instance.
        /// </summary>
        /// <returns>Hash code.</returns>
        public override int GetHashCode()
        {
            // The XOR combines the three hashes; XOR with zero leaves the value unchanged.
            // AccessPath is never null, so GetHashCode cannot throw on it.
            int result = base.GetHashCode() ^ AccessPath.GetHashCode() ^ RequestedDataType.GetHashCode() ^ 0;

            return result;
        }

        /// <summary>
        /// Returns the "argument" string.
        /// </summary>
        /// <param name="informativeOnly">Should the resulting string be
        /// identifying enough? For this class, ignored.</param>
        /// <returns>The "argument" string.</returns>
        protected override string MakeArgumentString(bool informativeOnly)
        {
            Contract.Ensures(Contract.Result<string>() != null);

            // The argument string is built positionally, so trailing parts may be dropped only
            // from the end. With both parts at their defaults, the result is just the base string.
            // With only the data type non-default, it is the base string, a comma and the type.
            // Once the access path differs from the default, the type must also be written, even
            // if it is the default, so that the access path stays in third position.
            string baseResult = base.MakeArgumentString(informativeOnly);
            string dataTypeCreateArgument = global::System.String.Format(global::System.Globalization.CultureInfo.InvariantCulture, @"{0}=""{1}""", "RequestedDataType", RequestedDataType);
            // Only an access path equal to the empty default lets the type and path be omitted;
            // any other value, even whitespace, forces all three parts.
            if (AccessPath == DefaultAccessPath) {
                if (RequestedDataType == DefaultRequestedDataType) {
                    return baseResult;
                }
                return baseResult + ", " + dataTypeCreateArgument;
            }
            return baseResult + ", " + dataTypeCreateArgument + ", " +
                global::System.String.Format(global::System.Globalization.CultureInfo.InvariantCulture, @"{0}=""{1}""", "AccessPath", AccessPath);
        }

        /// <summary>
        /// Creates and returns a copy of this instance.
        /// </summary>
        /// <returns>Resulting clone.</returns>
        public override object Clone()
        {
            return DeepClone();
        }

        /// <exclude/>
        [SecurityCritical]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "context")]
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#0")]
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#1")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // The base data is written first so that the base deserialization constructor, which
            // runs before this class's constructor, finds its own entries.
            NoContract.RequiresNotNull(info, "info");

            base.GetObjectData(info, context);

            // These key names are read back by the private deserialization constructor and must
            // stay in step with it.
            info.AddValue("AccessPath", AccessPath);
            info.AddValue("RequestedDataType", RequestedDataType);
        }

        #endregion

        #region Interface ComTypes._DAItemDescriptor

        // COM clients get the same text as ToString, so both sides show identical descriptions.
        string ComTypes._DAItemDescriptor.DisplayString => ToString();

        string ComTypes._DAItemDescriptor.AccessPath
        {
            get
            {
                return AccessPath;
            }

            set
            {
                // COM clients may pass null. It is mapped to the empty default so the setter's
                // non-null rule holds, and null and "" behave alike for COM callers.
                AccessPath = value ?? "";
            }
        }

        bool ComTypes._DAItemDescriptor.Match(object other)
        {
            // The cast throws InvalidCastException for any argument that is not a
            // DAItemDescriptor. A null argument passes through the cast as null.
            return Match((DAItemDescriptor)other);
        }

        DAItemDescriptor ComTypes._DAItemDescriptor.Clone()
        {
            return DeepClone();
        }

        #endregion

        #region Protected methods

        /// <exclude />
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void ReadXmlElement(XmlReader reader)
        {
            // Reading must follow the same element order as WriteXmlElement: the base elements
            // first, then AccessPath, then RequestedDataType. A missing element yields the default
            // value.
            base.ReadXmlElement(reader);
            AccessPath = reader.ReadElementContentAsStringWithDefault("AccessPath", XmlNs, DefaultAccessPath);
            RequestedDataType = reader.DeserializeWithDefault<VarType>("RequestedDataType", XmlNs, DefaultRequestedDataType);
        }

        /// <exclude />
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void WriteXmlElement(XmlWriter writer)
        {
            // The write order here defines the order ReadXmlElement expects; reorder both
            // together.
            base.WriteXmlElement(writer);
            writer.WriteElementStringWithDefault("AccessPath", XmlNs, AccessPath, DefaultAccessPath);
            writer.SerializeWithDefault("RequestedDataType", XmlNs, RequestedDataType, DefaultRequestedDataType);
        }

        /// <exclude />
        [NotNull]
        private string XmlNs
        {
            get
            {
                Contract.Ensures(Contract.Result<string>() != null);

                // Both XML read and write use this namespace, so the elements round-trip only with
                // the same value on each side.
                return ObjectUtilities.DataContractStaticNamespace(this);
            }
        }

        /// <exclude />
        [NotNull]
        private DAItemDescriptor DeepClone()
        {
            // MemberwiseClone copies every field by reference. The access path string can be
            // shared because strings are immutable, but the data type is replaced by its own
            // clone, so changing one copy's type never affects the other.
            Contract.Ensures(Contract.Result<DAItemDescriptor>() != null);

            // Perform shallow copy then replace reference types in it with their clones
            DAItemDescriptor result = (DAItemDescriptor)MemberwiseClone();

            // Note: The following lines are here even if the actual implementation does not clone BrowsePath property,
            // which is immutable.

            // Clone browse path
            if (!ReferenceEquals(result.BrowsePath, null))
                result.BrowsePath = (BrowsePath)result.BrowsePath.Clone();

            // Clone variant type
            result._requestedDataType = (VarType)RequestedDataType.Clone();

            // The result has the same node path, item ID, browse path, access path and data type
            // values as this instance, so it compares equal to it.
            return result;
        }

        #endregion

        #region ObjectInvariant

        /// <exclude />
        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // Every constructor and setter keeps both fields non-null; the COM setter maps null to
            // the empty string for the same reason.
            Contract.Invariant(_accessPath != null);
            Contract.Invariant(_requestedDataType != null);
        }

        #endregion

        #region Member fields

        /// <summary>
        /// Requested access path for the OPC item.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string _accessPath;

        /// <summary>
        /// Requested data type for the OPC item.
        /// </summary>
        [NotNull]
        private VarType _requestedDataType;

        #endregion

        #region ShouldSerialize and Reset methods

        /// <exclude />
        private void ResetRequestedDataType()
        {
            // Found by name through the component model, so a designer can reset the property to
            // its default. The name must match the property exactly.
            RequestedDataType = DefaultRequestedDataType;
        }

        /// <exclude />
        private bool ShouldSerializeRequestedDataType()
        {
            // Also found by name. It returns false at the default value, so designers and code
            // generators omit the property unless it was changed.
            return RequestedDataType != DefaultRequestedDataType;
        }

        #endregion

        #region Imported from EasyOPC 3.0

        Type ComTypes._DAItemDescriptor.GetType()
        {
            // The explicit interface member exposes the runtime type to COM clients; base.GetType
            // returns the actual DAItemDescriptor type.
            return base.GetType();
        }

        #endregion
    }
}
