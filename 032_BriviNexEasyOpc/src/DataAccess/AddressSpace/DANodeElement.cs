namespace BriviNex.EasyOpc.DataAccess.AddressSpace
{
#pragma warning disable 0659

    // ------------------------------------------------------------
    // .NET and BCL references
    // ------------------------------------------------------------

    #region Using directives

    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Diagnostics.Contracts;
    using System.Linq;
    using System.Runtime.InteropServices;
    using System.Runtime.Serialization;
    using System.Security;
    using System.Xml.Serialization;

    using JetBrains.Annotations;

    using BriviNex.BaseLib.Annotations;
    using BriviNex.BaseLib.Diagnostics.Contracts;
    using BriviNex.BaseLib.Navigation;
    using BriviNex.BaseLib.Testing;
    using BriviNex.BaseLib.Utilities;

    using BriviNex.EasyOpc.DataAccess.AddressSpace.ComTypes;

    #endregion

    /// <summary>
    /// Contains information gathered about an OPC node (branch or leaf in OPC-DA server's address space).
    /// </summary>
    /// <threadsafety static="true" instance="false"/>
    [SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
    [SuppressMessage("Microsoft.Interoperability", "CA1405:ComVisibleTypeBaseTypesShouldBeComVisible")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib")]
    [Designable]
    [CLSCompliant(true)]
    [Description("Contains information gathered about an OPC node (branch or leaf in OPC-DA server's address space).")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [Guid("AA433535-AA46-4B83-86FB-AD8848EA262A")]
    [Instances("BriviNex.EasyOpcFactory.DataAccess.AddressSpace.DANodeElementInstances, BriviNex.EasyOpcFactory")]
    [Instances(typeof(DANodeElement))]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(_DANodeElement))]
    [ComVisible(true)]
    [Serializable]
    public sealed class DANodeElement : NodeElement, _DANodeElement
    {
        /// <summary>
        /// Default value for the <see cref="NodeElement.NodeId"/> property.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public const string DefaultNodeId = null;

        /// <summary>
        /// Default value for the <see cref="ItemId"/> property.
        /// </summary>
        public const string DefaultItemId = null;

        /// <summary>
        /// Initializes a new instance of the <see cref="DANodeElement"/> class.
        /// </summary>
        public DANodeElement()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DANodeElement"/> class, by copying another instance.
        /// </summary>
        /// <remarks>
        /// This is a “shallow“ copy constructor.
        /// </remarks>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public DANodeElement([NotNull] DANodeElement nodeElement) :
            this(nodeElement.Name, nodeElement.BrowsePath, nodeElement.NodePath, nodeElement.ItemId, 
            nodeElement.IsBranch, nodeElement.IsLeaf, nodeElement.HasChildren)
        {
            // Runs after the chained constructor has already dereferenced nodeElement, so a null
            // argument fails there before this check.
            ContractUtils.RequiresNotNull(nodeElement, "nodeElement");
            // Name must not be null because the chained constructor requires a non-null name.
            Contract.Requires(nodeElement.Name != null);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DANodeElement"/> class.
        /// </summary>
        /// <param name="name">Short user friendly portion of the namespace pointing to the element.</param>
        /// <param name="browsePath">The full path to the entity.</param>
        /// <param name="nodePath">Path of this object in the namespace.</param>
        /// <param name="itemId">The unique identifier for this item.</param>
        /// <param name="isBranch">Specifies whether the entity is a branch.</param>
        /// <param name="isLeaf">Specifies whether the entity is a leaf.</param>
        /// <param name="hasChildren">Specifies whether the entity has child entities.</param>
        public DANodeElement([NotNull] string name, [CanBeNull] BrowsePath browsePath, [CanBeNull] string nodePath,
            [CanBeNull] string itemId, bool isBranch, bool isLeaf, bool hasChildren)
            : base(name, browsePath, nodePath, itemId, isBranch, isLeaf, hasChildren)
        {
            ContractUtils.RequiresNotNull(name, "name");
        }

        /// <summary>
        /// Deserialization constructor.
        /// </summary>
        private DANodeElement([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            ContractUtils.RequiresNotNull(info, "info");
        }

        /// <summary>
        /// The root <see cref="DANodeElement"/>.
        /// </summary>
        [NotNull]
        public static DANodeElement Root
        {
            get
            {
                // Every call returns a new instance, so two reads of Root are equal by value but
                // never the same reference.
                ContractUtils.EnsuresNotNullResult<DANodeElement>();

                // ! Clone because the obtained reference is modifiable.
                return (DANodeElement) NodeElement.Root.Clone();
            }
        }

        /// <summary>
        /// Returns true if the left operand is equal to the right operand, otherwise false.
        /// </summary>
        /// <param name="nodeElement1">The left operand.</param>
        /// <param name="nodeElement2">The right operand.</param>
        public static bool operator ==([CanBeNull] DANodeElement nodeElement1, [CanBeNull] DANodeElement nodeElement2)
        {
            // If both are null, or both are same instance, return true.
            if (ReferenceEquals(nodeElement1, nodeElement2))
                return true;

            // Casting to object forces reference comparison; using == on the typed operands would
            // call this operator again and recurse.
            if (((object)nodeElement1 == null) || ((object)nodeElement2 == null))
                return false;

            // Return true if the fields match.
            return nodeElement1.Equals(nodeElement2);
        }

        /// <summary>
        /// Returns true if the left operand is not equal to the right operand, otherwise false.
        /// </summary>
        /// <param name="nodeElement1">The left operand.</param>
        /// <param name="nodeElement2">The right operand.</param>
        public static bool operator !=([CanBeNull] DANodeElement nodeElement1, [CanBeNull] DANodeElement nodeElement2)
        {
            // Defined through == so both operators always agree, including when either side is
            // null.
            return !(nodeElement1 == nodeElement2);
        }

        /// <summary>
        /// Creates an enumerable of <see cref="DANodeElement"/>s that corresponds to the path specified by a list of browse names.
        /// </summary>
        /// <param name="browseNames">The browse name parts. </param>
        [NotNull]
        [SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes")]
        public static IEnumerable<DANodeElement> MakePathElements([NotNull] IEnumerable<string> browseNames)
        {
            ContractUtils.RequiresNotNull(browseNames, "browseNames");
            ContractUtils.EnsuresNotNullResult<IEnumerable<DANodeElement>>();

            // Evaluated lazily, so a new set of elements is built on each enumeration; each has
            // only a name, with no path or item id and all flags false.
            return browseNames.Select(browseName => new DANodeElement(browseName, null, null, null, 
                false, false, false));
        }

        [ContractInvariantMethod]
        [UsedImplicitly]
        private static void ClassInvariant()
        {
        }

        /// <summary>
        /// The unique identifier for this item.
        /// </summary>
        /// <remarks>
        /// This is a synonym to the <see cref="NodeElement.NodeId"/> property.
        /// </remarks>
        [DefaultValue(DefaultItemId)]
        [DataMember(EmitDefaultValue = false)]
        [Description("The unique identifier for this item.")]
        [XmlIgnore]
        [RefreshProperties(RefreshProperties.All)]
        [ValidValues(typeof(string))]
        [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory")]
        [ValidValue(DefaultItemId)]
        [PropertyBehavior(true)]
        public string ItemId
        {
            // ItemId and NodeId share one stored value; setting either changes both.
            get { return NodeId; }
            set { NodeId = value; }
        }

        /// <summary>
        /// This element is a “hint” leaf versus being a valid item.
        /// </summary>
        [Category("Classification")]
        [Description("This element is a “hint” leaf versus being a valid item.")]
        [DefaultValue(false)]
        [XmlIgnore]
        public bool IsHint
        {
            // A hint is a leaf whose item id and node path are both empty strings; a null value
            // does not count, so a leaf with a null item id is an item.
            get { return this.IsLeaf && StringUtilities.IsNonNullAndEmpty(this.ItemId) &&
                StringUtilities.IsNonNullAndEmpty(NodePath); }
        }

        /// <summary>
        /// This element is an item, i.e. it is a leaf but not a hint.
        /// </summary>
        [Category("Classification")]
        [Description("This element is an item, i.e. it is a leaf but not a hint.")]
        [DefaultValue(false)]
        [XmlIgnore]
        public bool IsItem
        {
            // A leaf is always either a hint or an item, never both.
            get { return IsLeaf && !IsHint; }
        }

        /// <summary>
        /// Short user friendly portion of the namespace pointing to the element.
        /// </summary>
        [Description("Short user friendly portion of the namespace pointing to the element.")]
        [DefaultValue("")]
        [ValidValues(typeof(string))]
        [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [RefreshProperties(RefreshProperties.All)]
        [PropertyBehavior(true)]
        [NotNull]
        public string Name
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();

                // The getter promises a non-null result, and the setter rejects null, so the name
                // is never null once set here.
                return base.Name;
            }
            set
            {
                ContractUtils.RequiresNotNull(value, "value");
                base.Name = value;
            }
        }

        /// <summary>
        /// The unique identifier for this item.
        /// </summary>
        /// <remarks>
        /// This is a synonym to the <see cref="ItemId"/> property.
        /// </remarks>
        [DataMember(EmitDefaultValue = false)]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [XmlIgnore]
        [RefreshProperties(RefreshProperties.All)]
        [ValidValues(typeof(string))]
        [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory")]
        [ValidValue(DefaultNodeId)]
        [PropertyBehavior(true)]
        [CanBeNull]
        public new string NodeId
        {
            // Redeclared only to attach serialization and designer attributes; the value is the
            // base property's.
            get { return base.NodeId; }
            set { base.NodeId = value; }
        }

        /// <inheritdoc/>
        public override bool Equals(object obj)
        {
            // The exact type must match, so a DANodeElement never equals an instance of any other
            // NodeElement type.
            if ((obj == null) || (this.GetType() != obj.GetType()))
                return false;
            var other = (DANodeElement)obj;
            // Resolves to the private typed overload, which compares the stored fields.
            return this.Equals(other);
        }

        /// <inheritdoc/>
        public override int GetHashCode()
        {
            // Base hashing is used, so elements that are equal by Equals may not hash alike.
            return base.GetHashCode();
        }

        /// <inheritdoc/>
        public override object Clone()
        {
            // Goes through the copy constructor, which copies references, so a BrowsePath object
            // is shared with the copy.
            return this.DeepClone();
        }

        /// <summary>
        /// Populates a <see cref="SerializationInfo"/> instance with the needed data to serialize the target object.
        /// </summary>
        /// <param name="info">The <see cref="SerializationInfo"/> to populate with data.</param>
        /// <param name="context">The source for this serialization.</param>
        [SecurityCritical]
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#0")]
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#1")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
        {
            NoContract.RequiresNotNull(info, "info");
            // All state is held by the base class; nothing more is added here.
            base.GetObjectData(info, context);
        }

        string _DANodeElement.DisplayString
        {
            get { return this.ToString(); }
        }

        string _DANodeElement.Name
        {
            get { return this.Name; }
            // COM clients may pass null, which is stored as an empty string so that the non-null
            // rule on Name holds.
            set { this.Name = value ?? ""; }
        }

        [NotNull]
        private DANodeElement DeepClone()
        {
            ContractUtils.EnsuresNotNullResult<DANodeElement>();
            return new DANodeElement(this);
        }

        private bool Equals([NotNull] DANodeElement other)
        {
            ContractUtils.RequiresNotNull(other, "other");
            // Every field that the copy constructor copies takes part here, so a copy always
            // equals its source.
            return EqualsHelpers.AreEqual(this.Name, other.Name) &&
                   EqualsHelpers.AreEqual(this.BrowsePath, other.BrowsePath) &&
                   EqualsHelpers.AreEqual(this.NodePath, other.NodePath) &&
                   EqualsHelpers.AreEqual(this.ItemId, other.ItemId) &&
                   EqualsHelpers.AreEqual(this.IsBranch, other.IsBranch) &&
                   EqualsHelpers.AreEqual(this.IsLeaf, other.IsLeaf) &&
                   EqualsHelpers.AreEqual(this.HasChildren, other.HasChildren);
        }

        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        Type _DANodeElement.GetType()
        {
            // Exposes the runtime type through the COM interface, which cannot reach
            // Object.GetType directly.
            return base.GetType();
        }
    }
}
