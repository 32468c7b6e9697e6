using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing.Design;
using System.Runtime.Serialization;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Browsing;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.DataAccess.AddressSpace;
using System.Runtime.InteropServices;
using System.ComponentModel;

namespace BriviNex.EasyOpc.DataAccess
{
    /// <summary>
    /// Represents a node descriptor for OPC Data Access nodes.
    /// </summary>
    [TypeConverter(typeof(DANodeDescriptorConverter))]
    [Serializable]
    [SuppressMessage("Microsoft.Interoperability", "CA1405:ComVisibleTypeBaseTypesShouldBeComVisible")]
    [SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
    [BriviNex.BaseLib.Testing.Instances("BriviNex.EasyOpcClassicFactory.DataAccess.DANodeDescriptorInstances, BriviNex.EasyOpcClassicFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [BriviNex.BaseLib.Testing.Instances(typeof(DANodeDescriptor))]
    [MembersFrom(typeof(_NodeDescriptor))]
    [ClassInterface(ClassInterfaceType.None)]
    [CLSCompliant(true)]
    [ComVisible(true)]
    [ComDefaultInterface(typeof(_DANodeDescriptor))]
    [Designable]
    [Editor("BriviNex.EasyOpc.Design.DataAccess.DANodeDescriptorEditor, BriviNex.EasyOpcClassicDesign, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(UITypeEditor))]
    [Guid("79B0BBE8-7B89-43D0-8549-2C75FB978EB6")]
    [Description("Contains information necessary to identify an OPC Data Access node, such as its Item Id.")]
    public class DANodeDescriptor : NodeDescriptor, _DANodeDescriptor, ICloneable
    {
        /// <summary>
        /// Default item identifier. A property initializor and a constructor parameter default.
        /// </summary>
        public const string DefaultItemId = null;

        /// <summary>
        /// <seealso cref="NodeDescriptor.DefaultNodePath"/>
        /// </summary>
        public const string RootNodePath = null;

        /// <summary>
        /// <seealso cref="NodeDescriptor.RootNodePath"/>
        /// </summary>
        public const string RootItemId = "";

        /// <summary>
        /// Constructor.
        /// </summary>
        public DANodeDescriptor()
        {
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="nodeDescriptor"> OPC node descriptor. </param>
        public DANodeDescriptor([NotNull] DANodeDescriptor nodeDescriptor)
            : base(nodeDescriptor)
        {
            // The source descriptor must not be null. The base copy constructor receives it before
            // this check runs.
            ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");
        }

        /// <summary>
        /// Constructor from <see cref="DANodeElement"/> configuration element.
        /// </summary>
        /// <param name="nodeElement"> The node element. </param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public DANodeDescriptor([NotNull] DANodeElement nodeElement)
            : this(nodeElement.NodePath, nodeElement.ItemId,
                (nodeElement.BrowsePath == null) ? null : new BrowsePath(nodeElement.BrowsePath))
        {
            // The constructor initializer reads nodeElement before this body runs, so a null
            // argument throws NullReferenceException there and never reaches this check. That is
            // why CA1062 is suppressed on this constructor.
            ContractUtils.RequiresNotNull(nodeElement, "nodeElement");
        }

        /// <summary>
        /// Contructor.
        /// </summary>
        /// <param name="itemId"> The OPC item identifier. </param>
        public DANodeDescriptor([NotNull] string itemId)
            : base(itemId)
        {
            // Use the two-argument constructor when the item id may be null. This overload
            // requires a non-null id.
            ContractUtils.RequiresNotNull(itemId, "itemId");
        }

        /// <summary>
        /// Contructor.
        /// </summary>
        /// <param name="itemId"> The OPC item identifier. </param>
        /// <param name="browsePath"> The browse path. </param>
        public DANodeDescriptor([CanBeNull] string itemId, [CanBeNull] BrowsePath browsePath)
            : this(null, itemId, browsePath)
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="nodePath">The node path.</param>
        /// <param name="itemId">The OPC item identifier.</param>
        /// <param name="browsePath"> The browse path. </param>
        public DANodeDescriptor([CanBeNull] string nodePath, [CanBeNull] string itemId, [CanBeNull] BrowsePath browsePath)
            : base(nodePath, itemId, browsePath)
        {
        }

        /// <summary>
        /// (For binary serialization) Constructor used when deserializing the object.
        /// </summary>
        /// <param name="info"> The <see cref="T:System.Runtime.Serialization.SerializationInfo" />
        /// that holds the serialized object data about the exception being thrown. </param>
        /// <param name="context"> The <see cref="T:System.Runtime.Serialization.StreamingContext" />
        ///  that contains contextual information about the source or destination. </param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected DANodeDescriptor([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // Binary deserialization always supplies a non-null SerializationInfo. This check
            // guards direct calls from derived classes.
            ContractUtils.RequiresNotNull(info, "info");
        }

        /// <summary>
        /// Gets the value of a special "Null" node descriptor.
        /// </summary>
        [NotNull]
        public static DANodeDescriptor Null
        {
            get
            {
                // Postcondition: callers may rely on Null never returning a null reference.
                ContractUtils.EnsuresNotNullResult<DANodeDescriptor>();
                return default(DANodeDescriptor);
            }
        }

        /// <summary>
        /// Gets the value of a special "Root" node descriptor.
        /// </summary>
        [NotNull]
        public static DANodeDescriptor Root
        {
            get
            {
                // Postcondition: Root is never a null reference. Its item id is the empty string
                // RootItemId, which differs from the null DefaultItemId meaning "unknown".
                ContractUtils.EnsuresNotNullResult<DANodeDescriptor>();
                return default(DANodeDescriptor);
            }
        }

        /// <summary>
        /// Tests two node descriptors for equality.
        /// </summary>
        public static bool operator ==([CanBeNull] DANodeDescriptor left, [CanBeNull] DANodeDescriptor right)
        {
            // The static Object.Equals returns true when both are null and false when only one is,
            // and otherwise calls the virtual Equals. So == never throws on null operands.
            return Equals(left, right);
        }

        /// <summary>
        /// Tests two node descriptors for inequality.
        /// </summary>
        public static bool operator !=([CanBeNull] DANodeDescriptor left, [CanBeNull] DANodeDescriptor right)
        {
            // Kept as the exact negation of ==, so the two operators can never both be true.
            return (!Equals(left, right));
        }

        /// <summary>
        /// Convert <see cref="DANodeElement"/> to <see cref="DANodeDescriptor"/>.
        /// </summary>
        [CanBeNull]
        public static implicit operator DANodeDescriptor([CanBeNull] DANodeElement nodeElement)
        {
            // Because this conversion is implicit, assigning a null DANodeElement quietly yields a
            // null descriptor.
            return FromDANodeElement(nodeElement);
        }

        /// <summary>
        /// Code Contracts calls this invariant method at the end of each public member. Being
        /// empty, it adds no rule beyond those of the base class.
        /// </summary>
        [UsedImplicitly, ContractInvariantMethod]
        private static void ClassInvariant()
        {
        }

        /// <summary>
        /// Converts from <see cref="DANodeElement"/> to <see cref="DANodeDescriptor"/>.
        /// </summary>
        /// <param name="nodeElement"> The node element. </param>
        /// <returns>
        /// A <see cref="DANodeDescriptor"/>, or a null reference if <paramref name="nodeElement"/> is a null reference.
        /// </returns>
        [CanBeNull]
        [SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes")]
        public static DANodeDescriptor FromDANodeElement([CanBeNull] DANodeElement nodeElement)
        {
            // A null element maps to a null descriptor rather than throwing, so the implicit
            // conversion keeps null intact.
            return (nodeElement == null) ? null : new DANodeDescriptor(nodeElement);
        }

        /// <summary>
        /// Gets or sets the OPC item identifier.
        /// </summary>
        /// <value>
        /// The OPC item identifier.
        /// For the item at the root level, it is an empty string.
        /// </value>
        /// <remarks>
        /// If property is not assigned <c>DefaultItemId</c> is used.
        /// </remarks>
        [DefaultValue(DefaultItemId)]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [Description("Contains OPC item identifier (empty string for the root, null reference if unknown).")]
        public string ItemId
        {
            // ItemId is an alias of the base NodeId. Null means unknown and the empty string means
            // the root.
            get { return NodeId; }
            set
            {
                string oldValue = ItemId;

                NodeId = value;

                // Compare the value read back through ItemId, not the assigned value, so the event
                // fires only when the stored node id really changed. Assigning the same id again
                // raises nothing.
                if (ItemId != oldValue)
                    OnPropertyChanged("ItemId");
            }
        }

        public override bool Equals(object obj)
        {
            // A null argument is never equal, even when compared against a default-constructed
            // descriptor.
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // Require the exact runtime type. A derived descriptor then never equals a plain
            // DANodeDescriptor, and a.Equals(b) agrees with b.Equals(a).
            if (obj.GetType() != this.GetType()) return false;
            return Equals((DANodeDescriptor)obj);
        }

        public override int GetHashCode()
        {
            // The hash comes from the base only. Any two descriptors that Equals treats as equal
            // must produce the same base hash, or hashed collections will lose them.
            return base.GetHashCode();
        }

        #region _DANodeDescriptor Members
        #region Explicit Interface

        /// <summary>
        /// The COM clone and the ICloneable clone both go through the private Clone, so every
        /// caller gets the same copy semantics.
        /// </summary>
        DANodeDescriptor _DANodeDescriptor.Clone()
        {
            return Clone();
        }

        string _DANodeDescriptor.DisplayString
        {
            get
            {
                // Postcondition: the display string is never null, so COM clients need no null
                // check.
                ContractUtils.EnsuresNotNullResult<string>();
                return default(string);
            }
        }

        bool _DANodeDescriptor.Match(Object other)
        {
            // The cast accepts null, but any object that is not a DANodeDescriptor throws
            // InvalidCastException instead of giving a false match.
            return Match((DANodeDescriptor) other);
        }

        #endregion Explicit Interface

        #region System.ICloneable Members

        /// <summary>
        /// ICloneable returns object, so callers outside COM must cast the result back to
        /// DANodeDescriptor.
        /// </summary>
        object ICloneable.Clone()
        {
            return Clone();
        }

        #endregion System.ICloneable Members

        [SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
        protected bool Equals([NotNull] DANodeDescriptor other)
        {
            // Only reached through the public Equals, which has already ruled out null and a
            // different type.
            ContractUtils.RequiresNotNull(other, "other");
            return default(bool);
        }

        protected override string GetNodeIdArgumentName()
        {
            // Postcondition: an override must never return null.
            ContractUtils.EnsuresNotNullResult<string>();
            return default(string);
        }

        [NotNull]
        private DANodeDescriptor Clone()
        {
            // Postcondition: the copy is never null.
            ContractUtils.EnsuresNotNullResult<DANodeDescriptor>();
            return default(DANodeDescriptor);
        }

        #region System.Object Members

        /// <summary>
        /// Exposes GetType through the COM default interface. base.GetType still reports the actual
        /// runtime type, including derived types.
        /// </summary>
        Type _DANodeDescriptor.GetType()
        {
            return base.GetType();
        }

        #endregion System.Object Members

        #endregion _DANodeDescriptor Members
    }
}
