using System;

using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing.Design;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

using BaseLib = BriviNex.BaseLib;
using BriviNex.BaseLib.Diagnostics.Contracts;

using JetBrains.Annotations;

using ComTypes = BriviNex.EasyOpc.DataAccess.ComTypes;

namespace BriviNex.EasyOpc.DataAccess
{
    /// <summary>
    /// Identification of an OPC Data Access address space node.
    /// </summary>
    /// <remarks>
    /// <para>
    /// Objects of this class are used, for example, in the <see cref="DAAddressSpaceElementBrowser"/> class.
    /// </para>
    /// </remarks>
    [Serializable]
    [ClassInterface(ClassInterfaceType.None)]
    [CLSCompliant(true)]
    [ComDefaultInterface(typeof(ComTypes._DANodeDescriptor))]
    [ComVisible(true)]
    [Description("Contains information necessary to identify an OPC Data Access node, such as its Item Id.")]
    [BriviNex.BaseLib.Annotations.Designable]
    [Editor("BriviNex.EasyOpc.Design.DataAccess.DANodeDescriptorEditor, BriviNex.EasyOpcVSDesign, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(UITypeEditor))]
    [System.Runtime.InteropServices.Guid("79B0BBE8-7B89-43D0-8549-2C75FB978EB6")]
    [BriviNex.BaseLib.Testing.Instances("BriviNex.EasyOpcFactory.DataAccess.DANodeDescriptorInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [BriviNex.BaseLib.Testing.Instances(typeof(DANodeDescriptor))]
    [BriviNex.BaseLib.Annotations.MembersFrom(typeof(BriviNex.EasyOpc.ComTypes._NodeDescriptor))]
    [SuppressMessage("Microsoft.Interoperability", "CA1405:ComVisibleTypeBaseTypesShouldBeComVisible")]
    [SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
    [BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [TypeConverter(typeof(Internal.DANodeDescriptorConverter))]
    public class DANodeDescriptor: NodeDescriptor, ComTypes._DANodeDescriptor
    {
        //
        // Constants
        //

        /// <summary>
        /// Default value for the <see cref="ItemId"/> property.
        /// </summary>
        public const string DefaultItemId = null;

        /// <summary>
        /// Item Id of the root node.
        /// </summary>
        public const string RootItemId = "";

        /// <summary>
        /// Node Path of the root node.
        /// </summary>
        public const string RootNodePath = null;


        //
        // Constructors
        //

        /// <summary>
        /// Initializes a new instance of the <see cref="DANodeDescriptor"/> class.
        /// </summary>
        public DANodeDescriptor()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DANodeDescriptor"/> class.
        /// </summary>
        /// <param name="nodeDescriptor">
        /// Other object to copy from.
        /// </param>
        public DANodeDescriptor([NotNull] DANodeDescriptor nodeDescriptor)
            : base(nodeDescriptor)
        {
            // The base constructor runs before this check, so it receives nodeDescriptor before
            // the null test here is reached.
            ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DANodeDescriptor"/> class.
        /// </summary>
        /// <param name="nodeElement">
        /// <see cref="AddressSpace.DANodeElement"/> object to copy from.
        /// </param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public DANodeDescriptor([NotNull] AddressSpace.DANodeElement nodeElement)
            : this(nodeElement.NodePath, nodeElement.ItemId,
                nodeElement.BrowsePath == null ? null : new BaseLib.Navigation.BrowsePath(nodeElement.BrowsePath))
        {
            // The constructor initializer has already dereferenced nodeElement by this point, so a
            // null argument fails in the initializer before this check runs.
            ContractUtils.RequiresNotNull(nodeElement, "nodeElement");
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DANodeDescriptor"/> class based on Item Id.
        /// </summary>
        /// <param name="itemId">
        /// Item Id of the node. OPC item ids correspond to OPC DA leaf nodes.
        /// </param>
        public DANodeDescriptor([NotNull] string itemId)
            : base(itemId)
        {
            // An empty string passes this check and denotes the root node; only null is rejected.
            ContractUtils.RequiresNotNull(itemId, "itemId");
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DANodeDescriptor"/> class based on Item Id and browse path.
        /// </summary>
        /// <param name="itemId">
        /// Item Id of the node. OPC item ids correspond to OPC DA leaf nodes.
        /// </param>
        /// <param name="browsePath">
        /// Browse path that was used to get to the node.
        /// </param>
        public DANodeDescriptor([CanBeNull] string itemId, [CanBeNull] BaseLib.Navigation.BrowsePath browsePath)
            : this(null, itemId, browsePath)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DANodeDescriptor"/> class based on identification of the node,
        /// as well as browse path used to discover it.
        /// </summary>
        /// <param name="nodePath">
        /// Node path of the node. A convention is to use the backslash ("\") as the path delimiter, but if you pass
        /// null (Nothing in Visual Basic .NET), this class will infer the delimiter based on the type of the tree it
        /// belongs to.
        /// </param>
        /// <param name="itemId">
        /// Item Id of the node. OPC item ids correspond to OPC DA leaf nodes.
        /// </param>
        /// <param name="browsePath">
        /// Browse path that was used to get to the node.
        /// </param>
        public DANodeDescriptor([CanBeNull] string nodePath, [CanBeNull] string itemId,
            [CanBeNull] BaseLib.Navigation.BrowsePath browsePath)
            : base(nodePath, itemId, browsePath)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DANodeDescriptor"/> class based on prescribed
        /// serialization information.
        /// </summary>
        /// <param name="info">
        /// Serialization information to use for serialization.
        /// </param>
        /// <param name="context">
        /// Streaming context to use for serialization.
        ///</param>
        /// <seealso cref="DANodeDescriptor()"/>
        /// <seealso cref="DANodeDescriptor(string)"/>
        /// <seealso cref="DANodeDescriptor(string, BaseLib.Navigation.BrowsePath)"/>
        /// <seealso cref="DANodeDescriptor(string, string, BaseLib.Navigation.BrowsePath)"/>
        /// <seealso href="@UserManual_CSharp#SerializingEasyOpcObjects"/>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected DANodeDescriptor([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // The base deserialization constructor has already run with info when this check
            // executes.
            ContractUtils.RequiresNotNull(info, "info");
        }


        //
        // Properties
        //

        /// <summary>
        /// Gets a <see cref="DANodeDescriptor"/> that denotes a null node  (<see cref="ItemId"/> has the
        /// value of <see cref="DefaultItemId"/>).
        /// </summary>
        /// <seealso cref="IsNull"/>
        [NotNull]
        public static DANodeDescriptor Null
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<DANodeDescriptor>();
                // A new instance is returned on every call, so a caller that changes the result
                // cannot alter what later callers receive; its ItemId holds DefaultItemId, which
                // is null.
                return new DANodeDescriptor();
            }
        }


        /// <summary>
        /// Gets a <see cref="DANodeDescriptor"/> that denotes the root node. For OPC DA, it is a node that has
        /// an empty-string Item ID and null as Node Path.
        /// </summary>
        [NotNull]
        public static DANodeDescriptor Root
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<DANodeDescriptor>();
                // Like Null, this builds a fresh object on each call. The root is identified by an
                // empty-string Item Id rather than null, which keeps it distinct from a null node.
                return new DANodeDescriptor(RootItemId);
            }
        }

        /// <summary>
        /// Equality operator.
        /// </summary>
        /// <param name="left">
        /// The object to compare on the left of the equality operator.
        /// </param>
        /// <param name="right">
        /// The object to compare on the right of the equality operator.
        /// </param>
        /// <returns>
        /// True if objects are equal, false otherwise.
        /// </returns>
        public static bool operator ==([CanBeNull] DANodeDescriptor left, [CanBeNull] DANodeDescriptor right)
        {
            // Calls the static object.Equals, which returns true for two null references and false
            // when only one side is null before it reaches the overridden Equals, so the operator
            // accepts null on either side.
            return Equals(left, right);
        }

        /// <summary>
        /// Inequality operator.
        /// </summary>
        /// <param name="left">
        /// The object to compare on the left of the equality operator.
        /// </param>
        /// <param name="right">
        /// The object to compare on the right of the equality operator.
        /// </param>
        /// <returns>
        /// True if objects are not equal, false otherwise.
        /// </returns>
        public static bool operator !=([CanBeNull] DANodeDescriptor left, [CanBeNull] DANodeDescriptor right)
        {
            return !Equals(left, right);
        }

        /// <summary>
        /// Implicitly converts an OPC .NET API address space node element to a node descriptor.
        /// </summary>
        /// <param name="nodeElement">
        /// The OPC .NET API address space node element to convert.
        /// </param>
        /// <returns>
        /// The converted node descriptor.
        /// </returns>
        [CanBeNull]
        public static implicit operator DANodeDescriptor([CanBeNull] AddressSpace.DANodeElement nodeElement)
        {
            // An implicit conversion that can yield null; callers assigning an element to a
            // descriptor variable must be ready for a null result.
            return FromDANodeElement(nodeElement);
        }


        //
        // Code Contracts
        //

        [ContractInvariantMethod]
        [UsedImplicitly]
        private static void ClassInvariant()
        {
        }


        /// <summary>
        /// Converts an OPC .NET API address space node element to an instance of the <see cref="DANodeDescriptor"/>
        /// class. If the argument is null, null is returned.
        /// </summary>
        /// <param name="nodeElement"><see cref="AddressSpace.DANodeElement"/> object to copy from, or null.</param>
        /// <returns>The converted node descriptor object.</returns>
        [CanBeNull]
        [SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes")]
        public static DANodeDescriptor FromDANodeElement([CanBeNull] AddressSpace.DANodeElement nodeElement)
        {
            // Null input gives null output instead of throwing, which the implicit conversion
            // relies on so that a null element converts to a null descriptor.
            return nodeElement == null ? null : new DANodeDescriptor(nodeElement);
        }

        /// <summary>
        /// Gets or sets OPC item identifier (empty string for the root, null reference if unknown).
        /// </summary>
        [DefaultValue(DefaultItemId)]
        [Description("Contains OPC item identifier (empty string for the root, null reference if unknown).")]
        [BriviNex.BaseLib.Testing.PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        public string ItemId
        {
            get { return NodeId; }
            set
            {
                // The old value is read back through ItemId after the assignment rather than
                // compared with value, so a notification fires only when the stored NodeId
                // actually differs, which keeps assigning the same value from raising a change
                // event.
                string oldValue = ItemId;
                NodeId = value;
                // Both sides are strings, so this compares by content; null and empty string count
                // as different values, so switching between the unknown state and the root state
                // does raise the notification.
                if (ItemId != oldValue)
                    OnPropertyChanged(nameof(ItemId));
            }
        }

        /// <summary>
        /// Determines whether the given <see cref="Object">Object</see> is equal to the current
        /// <see cref="NodeDescriptor"/>.
        /// </summary>
        /// <param name="obj">The <see cref="NodeDescriptor"/> to compare with the current <see cref="NodeDescriptor"/>.</param>
        /// <returns>True if the given <see cref="NodeDescriptor">Object</see> is equal to the current
        /// <see cref="NodeDescriptor"/>; false otherwise.</returns>
        public override bool Equals(object obj)
        {
            // A null argument yields false here rather than reaching the protected overload, which
            // rejects null.
            if (obj == null) return false;
            if (ReferenceEquals(this, obj)) return true;
            // Exact run-time types must match, so an instance of a derived class never equals a
            // plain DANodeDescriptor even with the same node data; this keeps Equals symmetric
            // whichever object it is called on.
            if (obj.GetType() != GetType()) return false;
            // By this point obj is non-null and of this exact type, which satisfies the non-null
            // requirement of the protected overload.
            return Equals((DANodeDescriptor) obj);
        }

        /// <summary>
        /// Serves as the default hash function.
        /// </summary>
        /// <returns>A hash code for the current object.</returns>
        public override int GetHashCode()
        {
            // Equality is delegated to the base class, so the hash code must come from the same
            // base state to keep equal objects hashing equally.
            return base.GetHashCode();
        }


        //
        // Methods - COM wrappers
        //

        DANodeDescriptor ComTypes._DANodeDescriptor.Clone()
        {
            // COM clients receive a typed copy, whereas the public Clone returns object; both go
            // through the same copy constructor.
            return DeepClone();
        }

        string ComTypes._DANodeDescriptor.DisplayString
        {
            // COM clients get the same text as ToString, so any change to ToString changes what
            // they see here.
            get { return ToString(); }
        }

        bool ComTypes._DANodeDescriptor.Match(object other)
        {
            // The argument is cast directly, so a COM caller passing an object of another type
            // gets an invalid cast error rather than a false result.
            return Match((DANodeDescriptor) other);
        }

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <returns>
        /// A new object that is a copy of this instance.
        /// </returns>
        public override object Clone()
        {
            return DeepClone();
        }

        /// <summary>
        /// Determines whether the specified <see cref="NodeDescriptor"/> is equal to the current
        /// <see cref="NodeDescriptor"/>.
        /// </summary>
        /// <param name="other">The <see cref="NodeDescriptor"/> to compare with the current <see cref="NodeDescriptor"/>.</param>
        [SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
        protected bool Equals([NotNull] DANodeDescriptor other)
        {
            ContractUtils.RequiresNotNull(other, "other");
            // The comparison is based entirely on the base class state, since this class adds no
            // fields of its own.
            return base.Equals(other);
        }

        /// <summary>
        /// Gets the method argument name that should be passed to various errors wherever
        /// NodeId is an argument.
        /// </summary>
        protected override string GetNodeIdArgumentName()
        {
            ContractUtils.EnsuresNotNullResult<string>();
            // Errors about the node id report the argument name "itemId", which matches the
            // parameter name used by the constructors here.
            return "itemId";
        }


        //
        // Internal methods
        //

        [NotNull]
        private DANodeDescriptor DeepClone()
        {
            ContractUtils.EnsuresNotNullResult<DANodeDescriptor>();
            // The copy constructor supplies a new instance each time, so the clone never shares
            // the same object reference as the original.
            return new DANodeDescriptor(this);
        }

        Type ComTypes._DANodeDescriptor.GetType()
        {
            // The explicit interface member hides nothing from .NET callers; it exposes the
            // run-time type to COM clients through the interface.
            return base.GetType();
        }
    }
}
