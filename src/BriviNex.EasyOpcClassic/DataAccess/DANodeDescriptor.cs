using System;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Xml.Extensions;

namespace BriviNex.EasyOpc.DataAccess
{
    /// <summary>
    /// Contains information necessary to identify an OPC Data Access node, such as its Item Id. 
    /// </summary>
    [Serializable]
    [System.Runtime.InteropServices.ClassInterface(ClassInterfaceType.None)]
    [CLSCompliant(true)]
    [System.Runtime.InteropServices.ComDefaultInterface(typeof(ComTypes._DANodeDescriptor))]
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.ComponentModel.Description("Contains information necessary to identify an OPC Data Access node, such as its Item Id.")]
    [BriviNex.BaseLib.Annotations.Designable]
    [System.ComponentModel.DisplayName(@"OPC-DA Node Descriptor")]
    [System.ComponentModel.Editor(
        "BriviNex.EasyOpc.DataAccess.Forms.Design.DANodeDescriptorEditor, BriviNex.EasyOpcForms, " +
            @"Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409",
    "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
    [System.Runtime.InteropServices.Guid("79B0BBE8-7B89-43D0-8549-2C75FB978EB6")]
    [BriviNex.BaseLib.Testing.Instances("BriviNex.EasyOpcFactory.DataAccess.DANodeDescriptorInstances, " +
        @"BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [BriviNex.BaseLib.Testing.Instances(typeof(DANodeDescriptor))]
    [BriviNex.BaseLib.Annotations.MembersFrom(typeof(BriviNex.EasyOpc.ComTypes._NodeDescriptor))]
    [BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, " +
        @"Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [System.ComponentModel.TypeConverter(typeof(BriviNex.EasyOpc.DataAccess.Implementation.DANodeDescriptorConverter))]
    public class
        DANodeDescriptor :
        NodeDescriptor,
        BriviNex.EasyOpc.DataAccess.ComTypes._DANodeDescriptor
    {
        #region Constants

        /// <summary>
        /// Default value for the Item Id.
        /// </summary>
        // ReSharper disable once CommentTypo
        public const string DefaultItemId = null;

        /// <summary>
        /// Item identifier of the root node.
        /// </summary>
        public const string RootItemId = "";

        /// <summary>
        /// Node path of the root node.
        /// </summary>
        public const string RootNodePath = null;

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="DANodeDescriptor"/> class.
        /// </summary>
        [BriviNex.BaseLib.Annotations.ThrowsNothing]
        public DANodeDescriptor()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DANodeDescriptor"/> class with
        /// property values copied from another instance.
        /// </summary>
        [BriviNex.BaseLib.Annotations.Throws(typeof(System.ArgumentNullException))]
        public DANodeDescriptor([JetBrains.Annotations.NotNull] DANodeDescriptor nodeDescriptor)
            : base(BriviNex.BaseLib.Diagnostics.Always.PassThroughNonNull(nodeDescriptor, nameof(nodeDescriptor)))
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DANodeDescriptor"/> class with
        /// property values given by an OPC Data Access node element.
        /// </summary>
        [BriviNex.BaseLib.Annotations.Throws(typeof(System.ArgumentNullException))]
        public DANodeDescriptor([JetBrains.Annotations.NotNull] BriviNex.EasyOpc.DataAccess.AddressSpace.DANodeElement nodeElement)
            : this(
                BriviNex.BaseLib.Diagnostics.Always.PassThroughNonNull(nodeElement, nameof(nodeElement)).NodePath,
                BriviNex.BaseLib.Diagnostics.Always.PassThroughNonNull(nodeElement, nameof(nodeElement)).ItemId,
                BriviNex.BaseLib.Diagnostics.Always.PassThroughNonNull(nodeElement, nameof(nodeElement)).BrowsePath == null ?
                null :
                new BriviNex.BaseLib.Navigation.BrowsePath(
                    BriviNex.BaseLib.Diagnostics.Always.PassThroughNonNull(nodeElement, nameof(nodeElement)).BrowsePath))

        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DANodeDescriptor"/> class with
        /// property values given by an Item Id.
        /// </summary>
        [BriviNex.BaseLib.Annotations.Throws(typeof(System.ArgumentNullException))]
        public DANodeDescriptor([JetBrains.Annotations.NotNull] string itemId)
            : base(BriviNex.BaseLib.Diagnostics.Always.PassThroughNonNull(itemId, nameof(itemId)))
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DANodeDescriptor"/> class with
        /// property values given by an Item Id and a browse path.
        /// </summary>
        [BriviNex.BaseLib.Annotations.ThrowsNothing]
        public DANodeDescriptor([JetBrains.Annotations.CanBeNull] string itemId, [JetBrains.Annotations.CanBeNull] BriviNex.BaseLib.Navigation.BrowsePath browsePath)
            : this(null, itemId, browsePath)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DANodeDescriptor"/> class with
        /// property values given by a node path, an Item Id and a browse path.
        /// </summary>
        [BriviNex.BaseLib.Annotations.ThrowsNothing]
        public DANodeDescriptor([JetBrains.Annotations.CanBeNull] string nodePath, [JetBrains.Annotations.CanBeNull] string itemId,
            [JetBrains.Annotations.CanBeNull] BriviNex.BaseLib.Navigation.BrowsePath browsePath)
            : base(nodePath, itemId, browsePath)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DANodeDescriptor"/> class with serialized data.
        /// </summary>
        [BriviNex.BaseLib.Annotations.Throws(typeof(System.ArgumentNullException))]
        [BriviNex.BaseLib.Annotations.Throws(typeof(System.Runtime.Serialization.SerializationException))]
        // ReSharper disable once UnusedMember.Local
        protected DANodeDescriptor(
            [JetBrains.Annotations.NotNull] System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext context)
            : base(BriviNex.BaseLib.Diagnostics.Always.PassThroughNonNull(info, nameof(info)), context)
        {
            // The base call has already checked info through PassThroughNonNull, so this repeats
            // that check.
            BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(info, nameof(info));
        }

        /// <summary>
        /// Gets the null instance.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [JetBrains.Annotations.NotNull]
        public static DANodeDescriptor Null
        {
            // A new default instance is built on every get, so changes to one result never reach
            // another.
            [BriviNex.BaseLib.Annotations.ThrowsNothing]
            get { return new DANodeDescriptor(); }
        }

        /// <summary>
        /// Gets the instance for the root node.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [JetBrains.Annotations.NotNull]
        public static DANodeDescriptor Root
        {
            // This getter never throws.
            [BriviNex.BaseLib.Annotations.ThrowsNothing]
            get
            {
                // Root is the empty-string Item Id with the root browse path and no node path.
                // Null, by contrast, leaves the Item Id at DefaultItemId (null). A new instance is
                // built on every get, so callers may change the result without affecting later
                // reads.
                return new DANodeDescriptor
                {
                    NodePath = null,
                    ItemId = RootItemId,
                    BrowsePath = BriviNex.BaseLib.Navigation.BrowsePath.Root
                };
            }
        }

        #region Equality Operators

        /// <summary>
        /// Indicates whether two instances are equal.
        /// </summary>
        /// <returns>
        /// Returns <see langword="true"/> if the values of its operands are equal,
        /// <see langword="false"/> otherwise.
        /// </returns>
        [BriviNex.BaseLib.Annotations.ThrowsNothing]
        public static bool
            operator ==(
                [JetBrains.Annotations.CanBeNull] DANodeDescriptor left, [JetBrains.Annotations.CanBeNull] DANodeDescriptor right)
        {
            // Object.Equals handles null on either side (both null are equal, one null is not)
            // before it calls the overridden Equals, so neither operand is dereferenced here.
            return System.Object.Equals(left, right);
        }

        /// <summary>
        /// Indicates whether two instances are not equal.
        /// </summary>
        /// <returns>
        /// Returns <see langword="true"/> if the values of its operands are not equal,
        /// <see langword="false"/> otherwise.
        /// </returns>
        [BriviNex.BaseLib.Annotations.ThrowsNothing]
        public static bool
            operator !=(
                [JetBrains.Annotations.CanBeNull] DANodeDescriptor left, [JetBrains.Annotations.CanBeNull] DANodeDescriptor right)
        {
            // This is the exact negation of the == operator, so the two operators never disagree.
            return !System.Object.Equals(left, right);
        }

        #endregion

        #region Conversion Operators

        /// <summary>
        /// Implicitly converts a node element to an instance.
        /// </summary>
        [JetBrains.Annotations.CanBeNull]
        [JetBrains.Annotations.ContractAnnotation("null => null; notnull => notnull")]
        public static implicit operator DANodeDescriptor(
            [JetBrains.Annotations.CanBeNull] BriviNex.EasyOpc.DataAccess.AddressSpace.DANodeElement nodeElement)
        {
            // A null node element converts to null, so the conversion never throws on null.
            return FromDANodeElement(nodeElement);
        }

        /// <summary>
        /// Implicitly converts an Item Id to an instance.
        /// </summary>
        [JetBrains.Annotations.CanBeNull]
        [JetBrains.Annotations.ContractAnnotation("null => null; notnull => notnull")]
        [BriviNex.BaseLib.Annotations.ThrowsNothing]
        public static implicit operator DANodeDescriptor(
            [JetBrains.Annotations.CanBeNull] string itemId)
        {
            // A null string converts to a null descriptor, not to one with a null Item Id.
            return FromString(itemId);
        }

        #endregion

        #region Creation Methods

        /// <summary>
        /// Creates an instance from an OPC Data Access node element, returning null if the argument is null.
        /// </summary>
        /// <param name="nodeElement">
        /// A <see cref="BriviNex.EasyOpc.DataAccess.AddressSpace.DANodeElement"/> instance, or null reference.
        /// </param>
        /// <returns>
        /// An instance of <see cref="DANodeDescriptor"/> with properties copied from parameter,
        /// or null reference if the parameter was null.
        /// </returns>
        [JetBrains.Annotations.CanBeNull]
        [JetBrains.Annotations.ContractAnnotation("null => null; notnull => notnull")]
        [BriviNex.BaseLib.Annotations.ThrowsNothing]
        public static DANodeDescriptor FromDANodeElement(
            [JetBrains.Annotations.CanBeNull] BriviNex.EasyOpc.DataAccess.AddressSpace.DANodeElement nodeElement)
        {
            // A null node element maps to a null result, not to Null or Root, so the implicit
            // conversion from a node element keeps a null reference as null.
            return (nodeElement == null ? null : new DANodeDescriptor(nodeElement));
        }

        /// <summary>
        /// Creates an instance from an Item Id, returning null if the argument is null.
        /// </summary>
        /// <param name="itemId">
        /// The Item Id.
        /// </param>
        /// <returns>
        /// An instance of <see cref="DANodeDescriptor"/> with <c>ItemId</c> property set to the parameter,
        /// or null reference if the parameter was null.
        /// </returns>
        [JetBrains.Annotations.CanBeNull]
        [JetBrains.Annotations.ContractAnnotation("null => null; notnull => notnull")]
        public static DANodeDescriptor FromString([JetBrains.Annotations.CanBeNull] string itemId)
        {
            // A null Item Id gives a null result. The empty string gives a descriptor whose Item
            // Id is RootItemId, that is, the root node.
            return (itemId == null ? null : new DANodeDescriptor(itemId));
        }

        #endregion

        #region Class Invariant

        /// <summary>
        /// Establishes the class invariant.
        /// </summary>
        [BriviNex.BaseLib.Annotations.ThrowsNothing]
        [JetBrains.Annotations.UsedImplicitly]
        private static void ClassInvariant()
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// <i>Deprecated.</i>
        /// Gets or sets the node descriptor of a node (OPC address space object) where the Browse Path relative
        /// to which the node is given.
        /// </summary>
        /// <exception cref="BriviNex.BaseLib.ArgumentStateInconsistentException">
        /// The node path and this node descriptor's Browse Path combination is inconsistent (and the
        /// <i>antecessor</i> of this node descriptor would be computed as a result).
        /// </exception>
        /// <remarks>
        /// Use of this property should be avoided. Please see the description of <see cref="NodeDescriptor.BrowsePathStartingNodeDescriptor"/>.
        /// </remarks>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [BriviNex.BaseLib.Testing.PropertyBehavior(true)]
        public new DANodeDescriptor BrowsePathStartingNodeDescriptor
        {
            // The cast is valid only while the base property holds a DANodeDescriptor or null. A
            // different NodeDescriptor subtype stored there would throw InvalidCastException.
            [BriviNex.BaseLib.Annotations.ThrowsNothing]
            get { return (DANodeDescriptor)base.BrowsePathStartingNodeDescriptor; }
            // This setter only accepts DANodeDescriptor, so values written through this class keep
            // the getter's cast valid.
            [BriviNex.BaseLib.Annotations.ThrowsNothing]
            set { base.BrowsePathStartingNodeDescriptor = value; }
        }

        /// <summary>
        /// Gets or sets the Item Id.
        /// </summary>
        /// <value>
        /// The Item Id.
        /// </value>
        /// <remarks>
        /// This property contains the whole Item ID. For backward compatibility reasons, the Item ID can be
        /// built from the <see cref="NodePath"/> and from the OPC-DA specific part of the Item Id.
        /// This property supports both cases. Therefore, if an instance has node path set, this property
        /// is equivalent to concatenating the node path with the OPC-DA specific part of the Item Id. If the
        /// node path is not set, then this property is equal to the OPC-DA specific part.
        /// </remarks>
        [System.ComponentModel.DefaultValue(DefaultItemId)]
        [System.ComponentModel.Description("Contains OPC item identifier (empty string for the root, null reference if unknown).")]
        [System.ComponentModel.DisplayName(@"Item ID")]
        [JetBrains.Annotations.CanBeNull]
        [BriviNex.BaseLib.Testing.PropertyBehavior(true)]
        [System.ComponentModel.RefreshProperties(System.ComponentModel.RefreshProperties.All)]
        public string ItemId
        {
            // The Item Id is stored as the base NodeId, so the two always hold the same value.
            [BriviNex.BaseLib.Annotations.ThrowsNothing]
            get { return NodeId; }
            // This setter never throws.
            [BriviNex.BaseLib.Annotations.ThrowsNothing]
            set
            {
                // Comparing before and after lets a set to the same value raise no change event.
                // The getter is read again after the assignment, so the test follows what NodeId
                // stores rather than the raw argument.
                var previousValue = ItemId;
                NodeId = value;
                if (ItemId != previousValue)
                    OnPropertyChanged(nameof(ItemId));
            }
        }

        #endregion

        #region Instance Methods

        /// <overload>
        /// Tests whether two objects are equal in value.
        /// </overload>
        /// <summary>
        /// Determines whether this instance and a specified object are equal in value
        /// (deriving from the the <see cref="M:System.Object.Equals(System.Object)"/> method
        /// of the <see cref="T:System.Object"/> class).
        /// </summary>
        /// <param name="obj">
        /// Another object to compare to.
        /// </param>
        /// <returns>
        /// Returns <see langword="true"/> if the value of the <paramref name="obj"/> parameter is equal
        /// to the value of this instance; <see langword="false"/> otherwise.
        /// </returns>
        /// <remarks>
        /// <para>
        /// If the <paramref name="obj"/> parameter is a <see cref="DANodeDescriptor"/>, it is considered
        /// equal if its properties have the same values as the properties of this instance.
        /// </para>
        /// </remarks>
        [BriviNex.BaseLib.Annotations.ThrowsNothing]
        public override bool Equals([JetBrains.Annotations.CanBeNull] object obj)
        {
            // Object.Equals calls this only with a non-null argument, but a direct call can pass
            // null, which is not equal to an instance.
            if (obj == null)
                return false;
            // A reference match skips the property comparison.
            if (ReferenceEquals(this, obj))
                return true;
            // The exact runtime types must match, so an instance of a subclass never equals a
            // DANodeDescriptor with the same property values, and the comparison stays symmetric.
            if (obj.GetType() != GetType())
                return false;
            // The cast is valid because of the type check above. This goes to the protected
            // overload, which defers to the base comparison.
            return Equals((DANodeDescriptor) obj);
        }

        /// <summary>
        /// Computes an equivalent node descriptor that is flattened.
        /// </summary>
        [System.ComponentModel.Description("Computes an equivalent node descriptor that is flattened.")]
        [BriviNex.BaseLib.Annotations.ThrowsNothing]
        public DANodeDescriptor Flatten()
        {
            // The generic base Flatten is given this type so the result comes back as a
            // DANodeDescriptor.
            return Flatten<DANodeDescriptor>();
        }

        /// <summary>
        /// Returns the hash code for this instance.
        /// Derives from <see cref="M:System.Object.GetHashCode"/> method of the <see cref="T:System.Object"/> class.
        /// </summary>
        /// <returns>
        /// A 32-bit signed integer hash code.
        /// </returns>
        [BriviNex.BaseLib.Annotations.ThrowsNothing]
        public override int GetHashCode()
        {
            // This uses the same base state that Equals compares, so equal instances always hash
            // alike.
            return base.GetHashCode();
        }

        #endregion

        #region Explicit Interface Implementations

        /// <summary>
        /// Gets the display string.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [BriviNex.BaseLib.Annotations.ThrowsNothing]
        string ComTypes._DANodeDescriptor.DisplayString
        {
            // The COM display string is the same as the ToString text.
            get { return ToString(); }
        }

        /// <summary>
        /// Gets or sets the alias name.
        /// </summary>
        /// <value>
        /// The alias name.
        /// </value>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        string ComTypes._DANodeDescriptor.AliasName
        {
            get { return AliasName; }
            // A null alias from a COM client is stored as the empty string, so this interface
            // never hands a null alias to the AliasName property.
            set { AliasName = value ?? ""; }
        }

        /// <summary>
        /// Gets or sets the Item Id.
        /// </summary>
        /// <value>
        /// The Item Id.
        /// </value>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [BriviNex.BaseLib.Annotations.ThrowsNothing]
        string ComTypes._DANodeDescriptor.ItemId
        {
            get { return ItemId; }
            // A null from a COM client becomes the empty string, which is RootItemId, so assigning
            // null through this interface addresses the root node instead of clearing the Item Id
            // to DefaultItemId.
            set { ItemId = value ?? ""; }
        }

        /// <overload>
        /// Creates a clone of this instance.
        /// </overload>
        /// <summary>
        /// Creates a clone of this instance.
        /// </summary>
        /// <returns>
        /// The copy of this instance.
        /// </returns>
        [BriviNex.BaseLib.Annotations.ThrowsNothing]
        DANodeDescriptor ComTypes._DANodeDescriptor.Clone()
        {
            // This shares DeepClone with ICloneable.Clone.
            return DeepClone();
        }

        /// <overload>
        /// Tests whether two objects are equal in value.
        /// </overload>
        /// <summary>
        /// Determines whether this instance and a specified object are equal in value.
        /// </summary>
        /// <param name="other">
        /// Another object to compare to.
        /// </param>
        /// <returns>
        /// Returns <see langword="true"/> if the value of the <paramref name="other"/> parameter is equal
        /// to the value of this instance; <see langword="false"/> otherwise.
        /// </returns>
        // ReSharper disable once UnusedMember.Local
        [BriviNex.BaseLib.Annotations.ThrowsNothing]
        bool ComTypes._DANodeDescriptor.Match(object other)
        {
            // A null argument is rejected before the cast, so it does not quietly become a null
            // descriptor.
            BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(other, nameof(other));

            // The cast throws InvalidCastException if a COM client passes an object that is not a
            // DANodeDescriptor. Match then applies the base comparison rules.
            return Match((DANodeDescriptor) other);
        }


        /// <summary>
        /// Creates a copy of this instance, deriving from the <see cref="M:System.ICloneable.Clone"/> method
        /// of the <see cref="T:System.ICloneable"/> interface.
        /// </summary>
        [BriviNex.BaseLib.Annotations.ThrowsNothing]
        public override object Clone()
        {
            // This returns a new instance and never this one.
            return DeepClone();
        }

        /// <summary>
        /// Deserializes the node descriptor if present in <see cref="System.Xml.XmlReader"/>.
        /// </summary>
        protected override NodeDescriptor DeserializeNodeDescriptorIfPresent(System.Xml.XmlReader xmlReader,
            string elementName, string defaultNamespace)
        {
            // All three arguments are checked before the reader is touched.
            BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(xmlReader, nameof(xmlReader));
            BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(elementName, nameof(elementName));
            BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(defaultNamespace, nameof(defaultNamespace));

            // The element is read as a DANodeDescriptor, so nested descriptors keep this type
            // after deserialization.
            return xmlReader.DeserializeIfPresent<DANodeDescriptor>(elementName, defaultNamespace);
        }


        /// <summary>
        /// Determines whether this instance and a specified node descriptor are equal in value
        /// (deriving from the the <see cref="M:System.Object.Equals(System.Object)"/> method
        /// of the <see cref="T:System.Object"/> class).
        /// </summary>
        /// <param name="other">
        /// Another node descriptor to compare to.
        /// </param>
        /// <returns>
        /// Returns <see langword="true"/> if the value of the <paramref name="other"/> parameter is equal
        /// to the value of this instance; <see langword="false"/> otherwise.
        /// </returns>
        /// <remarks>
        /// <para>
        /// The node descriptor is considered equal if its properties have the same values as the properties of this instance.
        /// </para>
        /// <para>
        /// There are special considerations when comparing nodes with or without access path, please see
        /// <see cref="NodeDescriptor.Match"/>.
        /// </para>
        /// </remarks>
        [BriviNex.BaseLib.Annotations.Throws(typeof(ArgumentNullException))]
        protected bool Equals([JetBrains.Annotations.NotNull] DANodeDescriptor other)
        {
            // Unlike Equals(object), this overload throws on null.
            BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(other, nameof(other));

            // Only the base class properties are compared. This class adds no state of its own to
            // compare.
            return base.Equals(other);
        }

        // Reports the node id's public name to the base class.
        [BriviNex.BaseLib.Annotations.ThrowsNothing]
        protected override string GetNodeIdArgumentName()
        {
            // The base class uses this name in argument errors about the node id, so messages
            // refer to ItemId, the public name of that id.
            return nameof(ItemId);
        }


        /// <summary>
        /// Serializes the node descriptor if not null.
        /// </summary>
        protected override void SerializeNodeDescriptorIfNotNull(System.Xml.XmlWriter xmlWriter, string elementName, string defaultNamespace,
            NodeDescriptor nodeDescriptor)
        {
            // All three arguments are checked before any XML is written.
            BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(xmlWriter, nameof(xmlWriter));
            BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(elementName, nameof(elementName));
            BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(defaultNamespace, nameof(defaultNamespace));

            // The cast throws if a descriptor of another type is passed. A null reference passes
            // the cast, and SerializeIfNotNull then writes nothing for it.
            xmlWriter.SerializeIfNotNull(elementName, defaultNamespace, (DANodeDescriptor) nodeDescriptor);
        }

        // Produces an independent copy of this instance.
        [JetBrains.Annotations.NotNull]
        [BriviNex.BaseLib.Annotations.ThrowsNothing]
        private DANodeDescriptor DeepClone()
        {
            // This uses the copy constructor, so clones from both the COM interface and ICloneable
            // come out the same way.
            return new DANodeDescriptor(this);
        }

        // Exposes the runtime type to COM clients, which cannot call Object.GetType directly.
        System.Type ComTypes._DANodeDescriptor.GetType()
        {
            return GetType();
        }


        #endregion
    }
}
