using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.AlarmsAndEvents
{
#pragma warning disable 0108
    /// <summary>
    /// Contains information necessary to identify an OPC Alarms&Events node (area or source), such as its QualifiedName.
    /// </summary>
    [Serializable]
    [CLSCompliant(true)]
    [ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(_AENodeDescriptor))]
    [ComVisible(true)]
    [Guid("D52FD6BE-64C8-4F81-802C-18F1AE4E3EB7")]
    [InstancesAttribute("BriviNex.EasyOpcClassicFactory.AlarmsAndEvents.AENodeDescriptorInstances, BriviNex.EasyOpcClassicFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [InstancesAttribute(typeof(AENodeDescriptor))]
    [DesignableAttribute]
    [System.ComponentModel.Editor("BriviNex.EasyOpc.Design.AlarmsAndEvents.AENodeDescriptorEditor, BriviNex.EasyOpcClassicDesign, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(System.Drawing.Design.UITypeEditor))]
    [MembersFromAttribute(typeof(_NodeDescriptor))]
    [TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Interoperability", "CA1405:ComVisibleTypeBaseTypesShouldBeComVisible")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_QualifiedName")]
    [System.ComponentModel.Description("Contains information necessary to identify an OPC Alarms&Events node (area or source), such as its QualifiedName.")]
    public class AENodeDescriptor: NodeDescriptor, _AENodeDescriptor, ICloneable
    {
        #region Default values

        /// <summary>
        /// Default value for the OPC qualified name.
        /// See the <see cref="QualifiedName"/> for a more detailed description.
        /// </summary>
        public const string DefaultQualifiedName = null;
        /// <summary>
        /// OPC qualified name of the root area.
        /// </summary>
        public const string RootQualifiedName = "";
        #endregion
        #region Constructors

        /// <summary>
        /// Default constructor.
        /// </summary>
        public AENodeDescriptor()
        {
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="nodeDescriptor"> Instance to copy. </param>
        public AENodeDescriptor([NotNull] AENodeDescriptor nodeDescriptor) : base(nodeDescriptor)
        {
            // The base copy runs first, and the null check follows it.
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull((object) nodeDescriptor, "nodeDescriptor");
        }

        /// <summary>
        /// Constructor initializing a new instance from OPC Alarms&Events node element.
        /// </summary>
        /// <param name="nodeElement">OPC Alarms&Events node element. </param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public AENodeDescriptor([NotNull] BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace.AENodeElement nodeElement) : this(nodeElement.QualifiedName, nodeElement.BrowsePath)
        {
            // The node's qualified name and browse path are passed on to the name-and-path
            // constructor, and either of them may be null there.
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull((object) nodeElement, "nodeElement");
        }

        /// <summary>
        /// String-based constructor.
        /// </summary>
        /// <param name="qualifiedName">OPC qualified name of the node.</param>
        public AENodeDescriptor([NotNull] String qualifiedName) : base(qualifiedName)
        {
            // A null name is rejected here. Use the name-and-path constructor when the name is
            // unknown.
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull((object) qualifiedName, "qualifiedName");
        }

        /// <summary>
        /// String-and-browsePath constructor.
        /// </summary>
        /// <param name="qualifiedName">OPC qualified name of the node.</param>
        /// <param name="browsePath">A browse path to the node found through browsing the OPC server.</param>
        public AENodeDescriptor([CanBeNull] String qualifiedName, [CanBeNull] BriviNex.BaseLib.Browsing.BrowsePath browsePath)
        : base(qualifiedName, browsePath)
        {
        }
        #endregion
        #region *** Deserialization constructor ***

        // Deserialization:

        /// <summary>
        /// Deserialization constructor.
        /// </summary>
        /// <param name="info">Serialization information object.</param>
        /// <param name="context">Streaming context.</param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected AENodeDescriptor([NotNull] System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
        {
            // The base class restores the fields from the serialized data. This class adds no
            // fields, so nothing more is read here.
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull((object)info, "info");
        }

        #endregion
        #region Public properties

        /// <summary>
        /// Contains OPC qualified name (empty string for the root, null reference if unknown).
        /// </summary>
        [PropertyBehavior(isTestable: true)]
        [System.ComponentModel.Description("Contains OPC qualified name (empty string for the root, null reference if unknown).")]
        [System.ComponentModel.DefaultValue(DefaultQualifiedName)]
        [System.ComponentModel.RefreshProperties(RefreshProperties.All)]
        public String QualifiedName
        {
            // QualifiedName is only another name for NodeId and has no storage of its own. An
            // empty string means the root area and null means unknown, so the two must not be
            // treated as the same.
            get { return NodeId; }
            set { NodeId = value; }
        }
        #endregion
        #region Static members

        /// <summary>
        /// The AE root-level node descriptor.
        /// </summary>
        [NotNull]
        public static AENodeDescriptor Root
        {
            get
            {
                BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<AENodeDescriptor>();
                // A new instance is built on every call, so changing the returned object never
                // affects later callers of Root. Compare results with == or Equals, not by
                // reference.
                return new AENodeDescriptor(RootQualifiedName);
            }
        }
        #endregion
        #region Operators

        /// <summary>
        /// Determines whether two instances are equal.
        /// </summary>
        /// <param name="left">First instance to compare. </param>
        /// <param name="right">Second instance to compare. </param>
        /// <returns>
        /// true if both instances are equal; false otherwise.
        /// </returns>
        public static bool operator ==([CanBeNull] AENodeDescriptor left, [CanBeNull] AENodeDescriptor right)
        {
            // Object.Equals returns true when both sides are null and false when only one is. Only
            // when both are non-null does it call the virtual Equals, so the operators never throw
            // on null operands.
            return Object.Equals(left, right);
        }

        /// <summary>
        /// Determines whether two instances are not equal.
        /// </summary>
        /// <param name="left">First instance to compare. </param>
        /// <param name="right">Second instance to compare. </param>
        /// <returns>
        /// true if both instances are not equal; false otherwise.
        /// </returns>
        public static bool operator !=([CanBeNull] AENodeDescriptor left, [CanBeNull] AENodeDescriptor right)
        {
            // This is defined through the same Object.Equals call so that != always gives the
            // exact opposite of ==.
            return !Object.Equals(left, right);
        }

        /// <summary>
        /// Converts an OPC Alarms&Events node element to a node descriptor.
        /// </summary>
        /// <param name="nodeElement">OPC Alarms&Events node element. </param>
        [CanBeNull]
        public static implicit operator AENodeDescriptor([CanBeNull] BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace.AENodeElement nodeElement)
        {
            // This conversion follows the same null-in, null-out rule as FromAENodeElement.
            return FromAENodeElement(nodeElement);
        }

        /// <summary>
        /// Converts a OPC qualified name to a node descriptor.
        /// </summary>
        /// <param name="qualifiedName">OPC qualified name of the node.</param>
        [CanBeNull]
        public static implicit operator AENodeDescriptor([CanBeNull] String qualifiedName)
        {
            // This conversion follows the same null-in, null-out rule as FromString, so ""
            // converts to the root and null stays null.
            return FromString(qualifiedName);
        }
        #endregion
        #region FromXxx - Public methods converting objects to AENodeDescriptor

        /// <summary>
        /// Creates a new <see cref="AENodeDescriptor"/> from OPC Alarms&Events node element.
        /// </summary>
        /// <param name="nodeElement">OPC Alarms&Events node element. </param>
        [CanBeNull]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes")]
        public static AENodeDescriptor FromAENodeElement([CanBeNull] BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace.AENodeElement nodeElement)
        {
            // A null element gives null, which lets the implicit conversion accept null without
            // throwing.
            if (nodeElement != null)
                return new AENodeDescriptor(nodeElement);
            return null;
        }

        /// <summary>
        /// Creates a new <see cref="AENodeDescriptor"/> from OPC qualified name.
        /// </summary>
        /// <param name="qualifiedName">OPC qualified name of the node.</param>
        [CanBeNull]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes")]
        public static AENodeDescriptor FromString([CanBeNull] String qualifiedName)
        {
            // A null name gives null, not the root. Only an empty string produces a descriptor
            // equal to Root, so the implicit conversion from a null string also yields null.
            if (qualifiedName != null)
                return new AENodeDescriptor(qualifiedName);
            return null;
        }
        #endregion
    #region *** System.Object overrides ***

    /// <summary>
    /// Determines whether two object instances are equal.
    /// </summary>
    /// <param name="obj"> Other object to compare to. </param>
    /// <returns>
    /// true if the specified object is equal to the current object; otherwise, false.
    /// </returns>
    public override bool Equals(Object obj)
    {
        if (ReferenceEquals(null, obj)) return false;
        if (ReferenceEquals(this, obj)) return true;
        // Equality requires the exact same runtime type, so an instance of a derived class never
        // equals an AENodeDescriptor even with the same qualified name and browse path. This keeps
        // Equals symmetric in both directions.
        if (obj.GetType() != this.GetType()) return false;
        return Equals((AENodeDescriptor) obj);
    }

    /// <summary>
    /// Hash function.
    /// </summary>
    /// <returns>
    /// Hash code for this instance.
    /// </returns>
    public override int GetHashCode()
    {
      // The hash comes from the base class, matching Equals, which also defers to base equality.
      // Instances that are equal therefore hash alike.
      return base.GetHashCode();
    }

    #endregion
    #region *** ICloneable implementation ***

        // ICloneable and the COM interface both route to the single private Clone, so every caller
        // gets the same kind of copy.
        Object ICloneable.Clone()
        {
            return Clone();
        }
        #endregion
        #region *** _AENodeDescriptor implementation ***

        // This is the COM-facing clone, which returns the typed descriptor rather than Object.
        AENodeDescriptor _AENodeDescriptor.Clone()
        {
            return Clone();
        }

        String _AENodeDescriptor.DisplayString
        {
            get
            {
                BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<String>();
                // The COM interface promises a non-null display string, and this contract call
                // states that promise.
                return DisplayString;
            }
        }

        Boolean _AENodeDescriptor.Match(Object other)
        {
            // The cast throws InvalidCastException for any object that is not an AENodeDescriptor.
            // A null argument passes the cast and reaches Match as null.
            return Match((AENodeDescriptor) other);
        }        
        #endregion
        #region Non-public members

        /// <summary>
        /// Tests for equality between two objects.
        /// </summary>
        /// <param name="other">Instance to compare with.</param>
        /// <returns>True if the objects are equal; false otherwise.</returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
        protected bool Equals([NotNull] AENodeDescriptor other)
        {
            // Callers reach this only with a non-null argument of the exact type, after the checks
            // in Equals(Object).
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull((object)other, "other");
            // Only the state held by the base descriptor decides equality, because this class adds
            // no fields of its own.
            return base.Equals(other);
        }

        /// <summary>
        /// Names the <see cref="NodeDescriptor.NodeId"/> as "QualifiedName".
        /// </summary>
        protected override String GetNodeIdArgumentName()
        {
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<String>();
            // The base class uses this name when it reports the node identifier, so messages say
            // "QualifiedName" rather than the generic NodeId.
            return "QualifiedName";
        }
        #endregion
        #region Private members
 
        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <returns>
        /// A new object that is a copy of this instance.
        /// </returns>
        [System.ComponentModel.Description("Creates a new object that is a copy of the current instance.")]    
        [NotNull]
        AENodeDescriptor Clone()
        {
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<AENodeDescriptor>();
            // Cloning goes through the copy constructor, so a clone carries the same qualified
            // name and browse path as the original.
            return new AENodeDescriptor(this);
        }
        #endregion
        #region ObjectBase implementation

        // This maps the COM interface's GetType onto the runtime type of the instance.
        System.Type _AENodeDescriptor.GetType()
        {
            return this.GetType();
        }
        #endregion
    }
}
