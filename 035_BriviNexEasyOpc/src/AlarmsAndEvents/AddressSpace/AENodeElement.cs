#region Using directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace.Elements;
using System.Runtime.Serialization;
using System.Security;
using System.Security.Permissions;
using System.Xml.Serialization;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Browsing;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Serialization.Runtime;
using BriviNex.BaseLib.Testing;

#endregion

namespace BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace
{
    /// <summary>
    /// Represents a node in the server address space.
    /// </summary>
    [CLSCompliant(true)]
    [Serializable]
    [ComVisible(true)]
    [Guid("2FC5F0C9-31B0-47FD-A75B-A06DF93F3327")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(_AENodeElement))]
    [Description("Contains information gathered about an OPC node (area or source in OPC event server's area space).")]
    [SuppressMessage("Microsoft.Interoperability", "CA1405:ComVisibleTypeBaseTypesShouldBeComVisible")]
    [SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
    [Designable]
    [Instances(typeof(AENodeElement))]
    [Instances("BriviNex.EasyOpcClassicFactory.AlarmsAndEvents.AddressSpace.AENodeElementInstances, BriviNex.EasyOpcClassicFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public sealed partial class AENodeElement : NodeElement, _AENodeElement, ICloneable
    {
        #region Public constants

        /// <summary>
        /// Default value of the <see cref="IsArea"/> property.
        /// </summary>
        public const Boolean DefaultIsArea = false;

        /// <summary>
        /// Default value of the <see cref="IsBranch"/> property.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public const Boolean DefaultIsBranch = false;

        /// <summary>
        /// Default value of the <see cref="IsLeaf"/> property.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public const Boolean DefaultIsLeaf = false;

        /// <summary>
        /// Default value of the <see cref="IsSource"/> property.
        /// </summary>
        public const Boolean DefaultIsSource = false;

        /// <summary>
        /// Default value of the <see cref="NodeId"/> property.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public const String DefaultNodeId = null;

        /// <summary>
        /// Default value of the <see cref="QualifiedName"/> property.
        /// </summary>
        public const String DefaultQualifiedName = "";

        #endregion

        #region Constructors and destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="AENodeElement"/> class.
        /// </summary>
        public AENodeElement()
            : this("", null, DefaultQualifiedName, DefaultIsArea, DefaultIsSource, false)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AENodeElement"/> class.
        /// </summary>
        /// <param name="nodeElement">Instance of the <see cref="AENodeElement"/> class to copy from.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public AENodeElement([NotNull] AENodeElement nodeElement)
            : this(nodeElement.Name, nodeElement.BrowsePath, nodeElement.QualifiedName, nodeElement.IsArea, nodeElement.IsSource, nodeElement.HasChildren)
        {
            // This check runs only after the chained constructor has already read Name,
            // BrowsePath, QualifiedName, IsArea, IsSource and HasChildren from nodeElement.
            ContractUtils.RequiresNotNull(nodeElement, nameof(nodeElement));
            Contract.Requires(nodeElement.Name != null);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AENodeElement"/> class.
        /// </summary>
        /// <param name="name">
        /// User friendly name of the node.
        /// </param>
        /// <param name="browsePath">
        /// Browse path to the node. Namespace path pointing to the element from the server root (i.e. something that
        /// would be consistent with the enumeration of server area using OPC Address Space Browser). Can be null.
        /// </param>
        /// <param name="qualifiedName">
        /// The fully qualified name for this area or source. Can be null.
        /// </param>
        /// <param name="isArea">
        /// The node is an event area (a "branch" the can contain other nodes).
        /// </param>
        /// <param name="isSource">
        /// The node is an event source (a "leaf" that can provide OPC events).
        /// </param>
        /// <param name="hasChildren">
        /// If the node has child nodes.
        /// </param>
        public AENodeElement([NotNull] String name, [CanBeNull] BrowsePath browsePath, [CanBeNull] String qualifiedName, Boolean isArea, Boolean isSource, Boolean hasChildren)
            : base(name, browsePath, null, qualifiedName, isArea, isSource, hasChildren)
        {
            ContractUtils.RequiresNotNull(name, nameof(name));
        }

        /// <summary>
        /// Formatters call this constructor during deserialization. The base restores all state,
        /// because this class adds no serialized fields of its own.
        /// </summary>
        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        private AENodeElement([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            ContractUtils.RequiresNotNull(info, nameof(info));
        }

        #endregion

        #region Public static properties

        /// <summary>
        /// The root node of the area space.
        /// </summary>
        [NotNull]
        public static AENodeElement Root
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<AENodeElement>();

                // Each read creates a new instance, so two reads are never the same reference.
                // Compare them with == or Equals, which go by value.
                return new AENodeElement();
            }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Implements the operator ==.
        /// </summary>
        /// <param name="nodeElement1">Element 1.</param>
        /// <param name="nodeElement2">Element 2.</param>
        /// <returns>Result of the operation.</returns>
        public static Boolean operator ==([CanBeNull] AENodeElement nodeElement1, [CanBeNull] AENodeElement nodeElement2)
        {
            // If both are null, or both are same instance, return true.
            if (ReferenceEquals(nodeElement1, nodeElement2))
            {
                // This covers both operands being null and both being the same instance.
                return true;
            }

            // If one is null, but not both, return false.
            if ((nodeElement1 is null) || (nodeElement2 is null))
            {
                // Exactly one operand is null at this point, so Equals is never called with a null
                // argument.
                return false;
            }

            // Return true if the fields match.
            return nodeElement1.Equals(nodeElement2);
        }

        /// <summary>
        /// Implements the operator !=.
        /// </summary>
        /// <param name="nodeElement1">Element 1.</param>
        /// <param name="nodeElement2">Element 2.</param>
        /// <returns>Result of the operation.</returns>
        public static Boolean operator !=([CanBeNull] AENodeElement nodeElement1, [CanBeNull] AENodeElement nodeElement2)
        {
            // Defined through == so that null operands are handled in exactly the same way.
            return (!(nodeElement1 == nodeElement2));
        }

        [NotNull]
        [SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes")]
        public static IEnumerable<AENodeElement> MakePathElements([NotNull] IEnumerable<String> browseNames)
        {
            ContractUtils.RequiresNotNull(browseNames, nameof(browseNames));
            ContractUtils.EnsuresNotNullResult<IEnumerable<AENodeElement>>();

            // The list is filled eagerly, so browseNames is enumerated exactly once, during this
            // call.
            var list = new List<AENodeElement>();
            foreach (var browseName in browseNames)
            {
                // Each browse name becomes a separate element with default flags and the default
                // qualified name. Output order matches input order, and an empty input gives an
                // empty list. A null entry reaches the constructor's name requirement.
                list.Add(new AENodeElement(browseName, null, DefaultQualifiedName, DefaultIsArea, DefaultIsSource, false));
            }
            return list;
        }

        #endregion

        #region ObjectInvariant

        /// <summary>
        /// Invariant for the object state.
        /// </summary>
        [ContractInvariantMethod]
        [UsedImplicitly]
        private static void ClassInvariant()
        {
        }

        /// <summary>
        /// Invariant for the object state.
        /// </summary>
        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        #endregion

        /// <summary>
        /// The node is an event area (a "folder" the can contain other nodes).
        /// </summary>
        [ValidValue(true)]
        [ValidValue(false)]
        [PropertyBehavior(true)]
        [DefaultValue(DefaultIsArea)]
        [Category("Classification")]
        [RefreshProperties(RefreshProperties.All)]
        [Description("The node is an event area (a \"folder\" the can contain other nodes).")]
        [XmlIgnore]
        public Boolean IsArea
        {
            // IsArea is another name for IsBranch, and both end up in the same base flag.
            // RefreshProperties.All makes a designer redraw the alias as well when one of them is
            // changed.
            get { return this.IsBranch; }
            set { this.IsBranch = value; }
        }

        /// <summary>
        /// Determines whether the node is a branch. Same as <see cref="IsArea"/>.
        /// </summary>
        [Browsable(false)]
        [ValidValue(true)]
        [ValidValue(false)]
        [PropertyBehavior(true)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [RefreshProperties(RefreshProperties.All)]
        [XmlIgnore]
        public new Boolean IsBranch
        {
            get { return base.IsBranch; }
            set { base.IsBranch = value; }
        }

        /// <summary>
        /// Determines whether the node is a leaf. Same as <see cref="IsSource"/>.
        /// </summary>
        [Browsable(false)]
        [ValidValue(true)]
        [ValidValue(false)]
        [PropertyBehavior(true)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [RefreshProperties(RefreshProperties.All)]
        [XmlIgnore]
        public new Boolean IsLeaf
        {
            get { return base.IsLeaf; }
            set { base.IsLeaf = value; }
        }

        /// <summary>
        /// The node is an event source that can provide OPC events.
        /// </summary>
        [ValidValue(true)]
        [ValidValue(false)]
        [PropertyBehavior(true)]
        [DefaultValue(DefaultIsSource)]
        [Category("Classification")]
        [RefreshProperties(RefreshProperties.All)]
        [Description("The node is an event source that can provide OPC events.")]
        [XmlIgnore]
        public Boolean IsSource
        {
            // IsSource is another name for IsLeaf, and both end up in the same base flag. An
            // element can have IsArea and IsSource both true or both false, because nothing here
            // ties the two flags together.
            get { return this.IsLeaf; }
            set { this.IsLeaf = value; }
        }

        #region _AENodeElement Members

        /// <summary>
        /// User friendly name of the node.
        /// </summary>
        [NotNull]
        [ValidValues(typeof(String))]
        [DefaultValue("")]
        [InvalidValue((String)null, typeof(ArgumentNullException))]
        [Description("Short user friendly portion of the namespace pointing to the element.")]
        [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [RefreshProperties(RefreshProperties.All)]
        [PropertyBehavior(true)]
        public new String Name
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<String>();
                return base.Name;
            }
            // Null is rejected here. Empty strings are accepted, and an empty name is the default.
            set { ContractUtils.RequiresNotNull(value, nameof(value)); base.Name = value; }
        }

        String _AENodeElement.Name
        {
            get { return this.Name; }
            // COM clients may pass null. It is mapped to an empty name so that it never reaches
            // the non-null requirement of the public Name setter.
            set { this.Name = value ?? ""; }
        }

        /// <summary>
        /// A string that is customarily used to identify the node in a GUI display.
        /// </summary>
        String _AENodeElement.DisplayString
        {
            // The display text for COM clients is whatever ToString returns.
            get { return this.ToString(); }
        }

        /// <summary>
        /// Node ID of the address space element. Can be <c><b>null</b></c>.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DataMember(EmitDefaultValue = false)]
        [ValidValues(typeof(String))]
        [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [DefaultValue(DefaultNodeId)]
        [RefreshProperties(RefreshProperties.All)]
        [ValidValue((String)null)]
        [PropertyBehavior(true)]
        [XmlIgnore]
        [CanBeNull]
        public new String NodeId
        {
            get { return base.NodeId; }
            set { base.NodeId = value; }
        }

        /// <summary>
        /// Node path of the address space element. Can be <c><b>null</b></c>.
        /// </summary>
        [Browsable(false)]
        [DataMember(EmitDefaultValue = false)]
        [ValidValues(typeof(String))]
        [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [DefaultValue((String)null)]
        [RefreshProperties(RefreshProperties.All)]
        [ValidValue((String)null)]
        [PropertyBehavior(true)]
        [XmlIgnore]
        [CanBeNull]
        public new String NodePath
        {
            get { return base.NodePath; }
            set { base.NodePath = value; }
        }

        /// <summary>
        /// The fully qualified name for this area or source.
        /// </summary>
        [ValidValues(typeof(BrowsePath))]
        [DefaultValue(DefaultQualifiedName)]
        [ValidValue((String)null)]
        [Description("The fully qualified name for this area or source.")]
        [ValidValues("BriviNex.BaseLibFactory.Browsing.BrowsePathInstances, BriviNex.BaseLibFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [DataMember(EmitDefaultValue = false)]
        [RefreshProperties(RefreshProperties.All)]
        [PropertyBehavior(true)]
        [XmlIgnore]
        public String QualifiedName
        {
            // QualifiedName has no storage of its own. It reads and writes NodeId, so setting
            // either one changes both.
            get { return this.NodeId; }
            set { this.NodeId = value; }
        }

        #endregion

        #region Object overrides

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        /// <returns>
        /// A hash code for the current <see cref="T:System.Object"/>.
        /// </returns>
        public override Int32 GetHashCode()
        {
            // This delegates to the base, just as Equals delegates to base.Equals. If either one
            // is changed, the other must change with it, or hash-based collections will misbehave.
            return base.GetHashCode();
        }

        /// <summary>
        /// Unboxes the parameter into <see cref="AENodeElement"/>. Uses the <see cref="Equals(AENodeElement)"/> method to perform the comparison.
        /// </summary>
        /// <param name="obj">Object instance to compare with.</param>
        /// <returns><c>true</c> if the objects are equal; otherwise <c>false</c>.</returns>
        public override Boolean Equals(Object obj)
        {
            // The exact runtime type must match. A plain NodeElement, or an object of any other
            // type, never compares equal to an AENodeElement, even when its fields are the same.
            if ((obj is null) || (GetType() != obj.GetType()))
            {
                return false;
            }
            var other = (AENodeElement) obj;
            return this.Equals(other);
        }

        #endregion

        #region ICloneable Members

        Object ICloneable.Clone()
        {
            return this.Clone();
        }

        #endregion

        #region ISerializable Members

        /// <summary>
        /// Returns the data needed to serialize the current instance.
        /// </summary>
        /// <param name="info"><see cref="SerializationInfo"/> to populate with data.</param>
        /// <param name="context">Destination for this serialization.</param>
        [SecurityCritical]
        [SecurityPermission(SecurityAction.LinkDemand, SerializationFormatter = true)]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
        {
            NoContract.RequiresNotNull(info, nameof(info));
            // All state is written by the base. This class must not write extra entries unless the
            // serialization constructor also reads them.
            base.GetObjectData(info, context);
        }

        #endregion

        #region Private methods

        [NotNull]
        private AENodeElement Clone()
        {
            ContractUtils.EnsuresNotNullResult<AENodeElement>();

            // The clone is built by the copy constructor, so it carries only what that constructor
            // passes on: name, browse path, qualified name, area and source flags, and the
            // children flag.
            return new AENodeElement(this);
        }

        private Boolean Equals([NotNull] AENodeElement other)
        {
            ContractUtils.RequiresNotNull(other, nameof(other));
            // Equality is decided entirely by the base fields. This class has no state of its own
            // to compare.
            return base.Equals(other);
        }

        #endregion

        #region Type _AENodeElement Members

        /// <summary>
        /// The COM interface declares its own GetType. This member forwards it to the runtime type
        /// of the object.
        /// </summary>
        System.Type _AENodeElement.GetType()
        {
            return this.GetType();
        }

        #endregion
    }
}
