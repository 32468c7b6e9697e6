/*
 * Models one step of an OPC-UA browse path: which reference to follow (type id, direction, whether
 * subtypes count) and the browse name of the target node. ElementType drives the other fields: for
 * AnyHierarchical and AnyComponent, PropagateElementType forces the matching reference type id and
 * IncludeSubtypes true. Changing IncludeSubtypes or ReferenceTypeId away from those values demotes
 * the element to ForwardReference. Constructors, binary serialization, XML I/O and cloning all go
 * through this logic. They store the reference type id and subtype flag only when
 * ReferenceTypeImplied is false, and re-derive them otherwise.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using BriviNex.BaseLib.Xml;
using BriviNex.EasyOpc.UA.Navigation.Extensions;
using BriviNex.EasyOpc.UA.Navigation.Parsing;
using CanBeNullAttribute = JetBrains.Annotations.CanBeNullAttribute;
using NotNullAttribute = JetBrains.Annotations.NotNullAttribute;
using UsedImplicitlyAttribute = JetBrains.Annotations.UsedImplicitlyAttribute;

namespace BriviNex.EasyOpc.UA.Navigation
{
    /// <summary>
    /// Represents an element in the OPC-UA browse path.
    /// </summary>
    [Serializable]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
    [System.Runtime.InteropServices.ComDefaultInterface(typeof(ComTypes._UABrowsePathElement))]
    [System.CLSCompliant(true)]
    [BaseLib.Testing.Instances("BriviNex.EasyOpcFactory.UA.AddressSpace.UABrowsePathElementInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [global::System.Runtime.InteropServices.ComVisible(true)]
    [Guid("3CE3E988-805D-42AF-AC15-974D93E91240")]
    [System.ComponentModel.TypeConverter(typeof(Internal.UABrowsePathElementConverter))]
    [BaseLib.Annotations.Designable]
    [BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Description("Represents an element in the OPC-UA browse path.")]
    public sealed class UABrowsePathElement : BaseLib.Info, IUABrowsePathElement, ComTypes._UABrowsePathElement
    {
        #region Constructors

        /// <summary>
        /// Chains to the two-argument constructor, so a new element is AnyHierarchical with
        /// HierarchicalReferences, subtypes included, and a target name from UAQualifiedName's
        /// parameterless constructor.
        /// </summary>
        public UABrowsePathElement()
            : this(UABrowsePathElementType.AnyHierarchical, new AddressSpace.UAQualifiedName())
        {
        }

        /// <summary>
        /// Builds the element from the source's four values, passing freshly constructed
        /// UAQualifiedName and UANodeId objects instead of the source's own instances; the chained
        /// constructor then runs PropagateElementType as usual.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public UABrowsePathElement(
            [NotNull] UABrowsePathElement browsePathElement)
            : this(browsePathElement.ElementType, new AddressSpace.UAQualifiedName(browsePathElement.TargetName), new AddressSpace.UANodeId(browsePathElement.ReferenceTypeId), browsePathElement.IncludeSubtypes)
        {
            BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(browsePathElement, "browsePathElement");
            Contract.Requires(browsePathElement.TargetName != null);
        }

        /// <summary>
        /// Meant for element types whose reference type is implied. The id is passed as null and
        /// the subtype flag as false, and PropagateElementType in the main constructor replaces
        /// both with the values the element type requires.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UABrowsePathElement(
            UABrowsePathElementType elementType,
            [NotNull] AddressSpace.UAQualifiedName targetName)
            : this(elementType, targetName, null, false)
        {
            Contract.Requires<ArgumentException>(elementType.ReferenceTypeImplied(), "Element type must be either AnyHierarchical or AnyComponent with this constructor overload.", "elementType.ReferenceTypeImplied()");
            BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(targetName, "targetName");
        }

        /// <summary>
        /// Main constructor. referenceTypeId may be null only when ReferenceTypeImplied holds for
        /// elementType; then _referenceTypeId keeps its UANodeId.Null initializer until
        /// PropagateElementType sets it. For AnyHierarchical and AnyComponent, a passed id and flag
        /// are overwritten: (AnyComponent, name, X, false) yields ReferenceTypeId Aggregates and
        /// IncludeSubtypes true.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UABrowsePathElement(
            UABrowsePathElementType elementType,
            [NotNull] AddressSpace.UAQualifiedName targetName,
            [CanBeNull] AddressSpace.UANodeId referenceTypeId,
            bool includeSubtypes)
        {
            BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(targetName, "targetName");
            Contract.Requires<ArgumentNullException>(elementType.ReferenceTypeImplied() || (referenceTypeId != null), "referenceTypeId", "elementType.ReferenceTypeImplied() || (referenceTypeId != null)");
            // Fields are assigned directly, bypassing the property setters, so no demotion to
            // ForwardReference can happen before PropagateElementType runs.
            _elementType = elementType;
            _targetName = targetName;
            if (referenceTypeId != null)
                _referenceTypeId = referenceTypeId;
            _includeSubtypes = includeSubtypes;
            PropagateElementType();
        }

        /// <summary>
        /// Binary deserialization constructor, mirroring GetObjectData. ElementType is read and
        /// propagated first, so implied element types get their id and flag without those keys
        /// present. The other two keys are read only under the same condition under which they were
        /// written.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        private UABrowsePathElement(
            [NotNull] System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
            BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(info, "info");
            _elementType = (UABrowsePathElementType)info.GetValue("ElementType", typeof(UABrowsePathElementType));
            PropagateElementType();
            if (!ReferenceTypeImplied)
            {
                _referenceTypeId = (AddressSpace.UANodeId)info.GetValue("ReferenceTypeId", typeof(AddressSpace.UANodeId));
                _includeSubtypes = info.GetBoolean("IncludeSubtypes");
            }
            _targetName = (AddressSpace.UAQualifiedName)info.GetValue("TargetName", typeof(AddressSpace.UAQualifiedName));
        }

        #endregion

        #region Constants

        /// <summary>
        /// Same element type the parameterless constructor uses and that ReadXmlElement and
        /// WriteXmlElement pass as their default.
        /// </summary>
        public const UABrowsePathElementType DefaultElementType = UABrowsePathElementType.AnyHierarchical;
        /// <summary>
        /// Matches the flag PropagateElementType forces for implied element types and the XML
        /// read/write default.
        /// </summary>
        public const bool DefaultIncludeSubtypes = true;
        public const string DefaultAsString = "/";
        public const string ReservedCharacters = "/.<>:#!&";

        #endregion

        #region Public Static Properties

        /// <summary>
        /// Builds a new UANodeId from an empty string on every call, so callers never share one
        /// instance. It is the XML default for ReferenceTypeId and the value used by
        /// ResetReferenceTypeId and ShouldSerializeReferenceTypeId.
        /// </summary>
        [NotNull]
        public static AddressSpace.UANodeId DefaultReferenceTypeId
        {
            get 
            {
                BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<AddressSpace.UANodeId>();
                return new AddressSpace.UANodeId("");
            }
        }

        #endregion

        #region Public Static Operators

        /// <summary>
        /// Delegates to the static object.Equals: true when both are null, false when exactly one
        /// is, otherwise the Equals(object) override decides.
        /// </summary>
        public static bool operator ==(
            [CanBeNull] UABrowsePathElement left,
            [CanBeNull] UABrowsePathElement right)
        {
            return Equals(left, right);
        }

        public static bool operator !=(
            [CanBeNull] UABrowsePathElement left,
            [CanBeNull] UABrowsePathElement right)
        {
            return !Equals(left, right);
        }

        #endregion

        #region Public Static Methods

        /// <summary>
        /// Starts from the parameterless constructor's AnyHierarchical element, so the initializer
        /// order matters. Setting ReferenceTypeId first demotes the element to ForwardReference
        /// when the id is not HierarchicalReferences. ElementType then becomes ForwardReference or
        /// InverseReference, for which PropagateElementType changes nothing, so the later
        /// IncludeSubtypes value stays. Example: (id X, true, false, name) gives InverseReference,
        /// X, IncludeSubtypes false.
        /// </summary>
        [NotNull]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes")]
        public static UABrowsePathElement Create(
            [NotNull] AddressSpace.UANodeId referenceTypeId,
            bool isInverse,
            bool includeSubtypes,
            [NotNull] AddressSpace.UAQualifiedName targetName)
        {
            BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(referenceTypeId, "referenceTypeId");
            BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(targetName, "targetName");
            BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<UABrowsePathElement>();

            return new UABrowsePathElement
            {
                ReferenceTypeId = referenceTypeId,
                ElementType = isInverse ? UABrowsePathElementType.InverseReference : UABrowsePathElementType.ForwardReference,
                IncludeSubtypes = includeSubtypes,
                TargetName = targetName
            };
        }

        /// <summary>
        /// Returns the parameterless constructor's AnyHierarchical element with only the target
        /// name replaced; the reference type id and subtype flag are the ones PropagateElementType
        /// set.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes")]
        [NotNull]
        public static UABrowsePathElement CreateSimple([NotNull] AddressSpace.UAQualifiedName targetName)
        {
            BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(targetName, "targetName");
            BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<UABrowsePathElement>();

            return new UABrowsePathElement
            {
                TargetName = targetName
            };
        }

        #endregion

        #region Public Static Explicit Overloads

        /// <summary>
        /// A null name converts to a null element; any other name gives an AnyHierarchical element,
        /// like the one CreateSimple returns.
        /// </summary>
        [CanBeNull]
        public static implicit operator UABrowsePathElement([CanBeNull] AddressSpace.UAQualifiedName targetName)
        {
            return ((targetName == null) ? null : new UABrowsePathElement(UABrowsePathElementType.AnyHierarchical, targetName));
        }

        #endregion

        #region Public Properties

        [DefaultValue(true)]
        [Description("Determines whether this browse path element object is simple, i.e. specifies a forward, any hierarchical reference.")]
        public bool IsSimple
        {
            // Decided by the three fields, not by ElementType alone: subtypes included, forward
            // direction, and a reference type id that UANodeId.Match accepts against
            // HierarchicalReferences.
            [Pure]
            [JetBrains.Annotations.Pure]
            get { return IncludeSubtypes && !ReferenceIsInverse && ReferenceTypeId.Match(AddressSpace.UAReferenceTypeIds.HierarchicalReferences); }
        }

        #endregion

        #region Public Instance Overloads

        /// <summary>
        /// Equal only to an object of exactly this runtime type whose target name, reference type
        /// id, subtype flag and element type all match, as the private Equals overload checks.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            if (obj.GetType() != GetType())
                return false;
            return Equals((UABrowsePathElement)obj);
        }

        /// <summary>
        /// Combines the same four fields Equals compares, multiplying by 397 before each XOR;
        /// unchecked lets the multiplication wrap instead of throwing when overflow checking is
        /// enabled.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                int hashCode = TargetName.GetHashCode();
                hashCode = (hashCode * 397) ^ _referenceTypeId.GetHashCode();
                hashCode = (hashCode * 397) ^ _includeSubtypes.GetHashCode();
                hashCode = (hashCode * 397) ^ (int)_elementType;
                return hashCode;
            }
        }

        /// <summary>
        /// The text comes from UABrowsePathParser.Format; the COM DisplayString returns the same
        /// text.
        /// </summary>
        [NotNull]
        public override string ToString()
        {
            BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<string>();
            return new UABrowsePathParser().Format(this);
        }

        #endregion

        #region Public Properties

        [Category("General")]
        [DataMember]
        [DefaultValue(UABrowsePathElementType.AnyHierarchical)]
        [Description("The type of this OPC-UA browse path element.")]
        [RefreshProperties(RefreshProperties.All)]
        [BaseLib.Testing.PropertyBehavior(true)]
        public UABrowsePathElementType ElementType
        {
            [Pure]
            [JetBrains.Annotations.Pure]
            get { return _elementType; }
            set
            {
                // Setting the current value does nothing. Any other value runs
                // PropagateElementType: switching to AnyComponent resets ReferenceTypeId to
                // Aggregates and IncludeSubtypes to true, while switching to ForwardReference or
                // InverseReference keeps the existing id and flag.
                if (value == _elementType)
                    return;
                _elementType = value;
                PropagateElementType();
            }
        }

        [Category("General")]
        [DataMember]
        [DefaultValue(true)]
        [Description("Determines whether subtypes of the specified reference type should be followed.")]
        [RefreshProperties(RefreshProperties.All)]
        [BaseLib.Testing.PropertyBehavior(true)]
        [BaseLib.Testing.ValidValues("BriviNex.BaseLibFactory.BooleanInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        public bool IncludeSubtypes
        {
            [Pure]
            [JetBrains.Annotations.Pure]
            get { return _includeSubtypes; }
            set
            {
                if (value == _includeSubtypes)
                    return;
                _includeSubtypes = value;
                // Clearing the flag on AnyHierarchical or AnyComponent turns the element into
                // ForwardReference with the same id, keeping the invariant that those two kinds
                // include subtypes. For example, AnyComponent with Aggregates becomes
                // ForwardReference, Aggregates, false.
                switch (_elementType)
                {
                    case UABrowsePathElementType.AnyHierarchical:
                        {
                            if (!_includeSubtypes)
                                _elementType = UABrowsePathElementType.ForwardReference;
                            break;
                        }
                    case UABrowsePathElementType.AnyComponent:
                        {
                            if (!_includeSubtypes)
                                _elementType = UABrowsePathElementType.ForwardReference;
                            break;
                        }
                }
            }
        }

        [Category("Classification")]
        [DefaultValue(false)]
        [Description("Determines whether this browse path element object is configured.")]
        public bool IsConfigured
        {
            // True when neither ReferenceTypeId nor TargetName reports IsNull.
            [Pure]
            [JetBrains.Annotations.Pure]
            get { return !ReferenceTypeId.IsNull && !TargetName.IsNull; }
        }

        [Category("Classification")]
        [DefaultValue(true)]
        [Description("Determines whether this browse path element object is null.")]
        [Browsable(false)]
        public bool IsNull
        {
            [Pure]
            [JetBrains.Annotations.Pure]
            get { return (ElementType == UABrowsePathElementType.AnyHierarchical) && TargetName.IsNull; }
        }

        [DefaultValue(false)]
        [Description("Determines whether this browse path element should follow an inverse reference.")]
        public bool ReferenceIsInverse
        {
            [Pure]
            [JetBrains.Annotations.Pure]
            get { return ElementType.ReferenceIsInverse(); }
        }

        [DefaultValue(true)]
        [Description("Determines whether the reference type is implied in this browse path element.")]
        public bool ReferenceTypeImplied
        {
            [Pure]
            [JetBrains.Annotations.Pure]
            get { return ElementType.ReferenceTypeImplied(); }
        }

        [Category("General")]
        [DataMember]
        [Description("The type of reference to follow.")]
        [RefreshProperties(RefreshProperties.All)]
        [BaseLib.Testing.PropertyBehavior(true)]
        [BaseLib.Testing.InvalidValue(null, typeof(ArgumentNullException))]
        [BaseLib.Testing.ValidValues(typeof(AddressSpace.UANodeId))]
        [BaseLib.Testing.ValidValues("BriviNex.EasyOpcFactory.UA.AddressSpace.UANodeIdInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Contracts", "CX5110:ImplementedPropertyNotNullRequiresEnsures")]
        public AddressSpace.UANodeId ReferenceTypeId
        {
            [Pure]
            [JetBrains.Annotations.Pure]
            get { return _referenceTypeId; }
            set
            {
                if (value == _referenceTypeId)
                    return;
                _referenceTypeId = value;
                // On AnyHierarchical or AnyComponent, a new id other than the implied one
                // (HierarchicalReferences or Aggregates) demotes the element to ForwardReference.
                // PropagateElementType relies on this by assigning exactly those ids.
                switch (_elementType)
                {
                    case UABrowsePathElementType.AnyHierarchical:
                        {
                            if (_referenceTypeId != AddressSpace.UAReferenceTypeIds.HierarchicalReferences)
                                _elementType = UABrowsePathElementType.ForwardReference;
                            break;
                        }
                    case UABrowsePathElementType.AnyComponent:
                        {
                            if (_referenceTypeId != AddressSpace.UAReferenceTypeIds.Aggregates)
                                _elementType = UABrowsePathElementType.ForwardReference;
                            break;
                        }
                }
            }
        }

        [Category("General")]
        [DataMember]
        [DefaultValue(typeof(AddressSpace.UAQualifiedName), "")]
        [Description("The browse name of the target node.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [BaseLib.Testing.PropertyBehavior(true)]
        [BaseLib.Testing.InvalidValue(null, typeof(ArgumentNullException))]
        [BaseLib.Testing.ValidValues(typeof(AddressSpace.UAQualifiedName))]
        [BaseLib.Testing.ValidValues("BriviNex.EasyOpcFactory.UA.AddressSpace.UAQualifiedNameInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Contracts", "CX5110:ImplementedPropertyNotNullRequiresEnsures")]
        public AddressSpace.UAQualifiedName TargetName
        {
            [Pure]
            [JetBrains.Annotations.Pure]
            get { return _targetName; }
            // Assigned as given, with no effect on the element type or the other fields.
            set { _targetName = value; }
        }

        #endregion

        #region ComTypes._UABrowsePathElement implementation

        string ComTypes._UABrowsePathElement.DisplayString
        {
            // COM callers get the same text as ToString.
            get { return ToString(); }
        }

        string ComTypes._UABrowsePathElement.Format(string defaultNamespaceUriString)
        {
            // Explicit interface members cannot be reached through this, so the call resolves to a
            // Format method other than this implementation and does not recurse.
            return this.Format(defaultNamespaceUriString);
        }

        #endregion

        #region Overridable Implementation of Info

        public override object Clone()
        {
            // Returns the deep copy built by DeepClone.
            return DeepClone();
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#0")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#1")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [System.Security.SecurityCritical]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            BaseLib.Diagnostics.Contracts.NoContract.RequiresNotNull(info, "info");

            // Base data is written first, matching the base(info, context) call in the
            // deserialization constructor.
            base.GetObjectData(info, context);

            info.AddValue("ElementType", ElementType);
            // Written only when the reference type is not implied. The deserialization constructor
            // reads these keys under the same condition and otherwise re-derives them, so key
            // names and condition must change together.
            if (!ReferenceTypeImplied)
            {
                info.AddValue("ReferenceTypeId", ReferenceTypeId);
                info.AddValue("IncludeSubtypes", IncludeSubtypes);
            }
            info.AddValue("TargetName", TargetName);
        }

        #endregion

        #region XML I/O Support

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void ReadXmlElement(System.Xml.XmlReader reader)
        {
            base.ReadXmlElement(reader);
            // ElementType must be read first: its setter runs PropagateElementType, and the
            // resulting ReferenceTypeImplied decides whether the next two elements are read.
            // Elements are read in the order WriteXmlElement writes them. Each read gets the same
            // default WriteXmlElement passes: AnyHierarchical, DefaultReferenceTypeId, true,
            // UAQualifiedName.Null.
            ElementType = reader.ReadElementContentAsEnumWithDefault<UABrowsePathElementType>("ElementType", XmlNs, UABrowsePathElementType.AnyHierarchical);
            if (!ReferenceTypeImplied)
            {
                ReferenceTypeId = reader.DeserializeWithDefault<AddressSpace.UANodeId>("ReferenceTypeId", XmlNs, DefaultReferenceTypeId);
                IncludeSubtypes = reader.ReadElementContentAsBooleanWithDefault("IncludeSubtypes", XmlNs, true);
            }
            TargetName = reader.DeserializeWithDefault<AddressSpace.UAQualifiedName>("TargetName", XmlNs, AddressSpace.UAQualifiedName.Null);
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void WriteXmlElement(System.Xml.XmlWriter writer)
        {
            base.WriteXmlElement(writer);
            // Writes in the order ReadXmlElement reads, with the same defaults and the same
            // ReferenceTypeImplied condition for the middle two elements.
            writer.WriteElementStringAsEnumWithDefault("ElementType", XmlNs, ElementType, UABrowsePathElementType.AnyHierarchical);
            if (!ReferenceTypeImplied)
            {
                writer.SerializeWithDefault("ReferenceTypeId", XmlNs, ReferenceTypeId, DefaultReferenceTypeId);
                writer.WriteElementStringAsBooleanWithDefault("IncludeSubtypes", XmlNs, IncludeSubtypes, true);
            }
            writer.SerializeWithDefault("TargetName", XmlNs, TargetName, AddressSpace.UAQualifiedName.Null);
        }

        [NotNull]
        private string XmlNs
        {
            get
            {
                BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<string>();
                // Every element name written or read uses the XmlDefinitions.Xsi namespace.
                return BaseLib.Xml.XmlDefinitions.Xsi;
            }
        }

        #endregion

        #region Private Methods

        [NotNull]
        private UABrowsePathElement DeepClone()
        {
            BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<UABrowsePathElement>();
            // Goes through the main constructor with cloned target name and reference type id; for
            // AnyHierarchical and AnyComponent, PropagateElementType then assigns the implied id
            // in place of the clone.
            return new UABrowsePathElement(_elementType, (AddressSpace.UAQualifiedName)TargetName.Clone(), (AddressSpace.UANodeId)ReferenceTypeId.Clone(), _includeSubtypes);
        }

        [Description("Determines whether this object is equal to the other.")]
        private bool Equals([NotNull] UABrowsePathElement other)
        {
            BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(other, "other");
            // Target names and reference type ids are compared with the static object.Equals, so
            // two nulls count as equal; the subtype flag and element type are compared directly.
            return Equals(TargetName, other.TargetName) && Equals(_referenceTypeId, other._referenceTypeId) && _includeSubtypes.Equals(other._includeSubtypes) && _elementType == other._elementType;
        }

        [UsedImplicitly]
        [ContractInvariantMethod]
        private void ObjectInvariant()
        {
            // Invariants: AnyHierarchical and AnyComponent require IncludeSubtypes, which the
            // IncludeSubtypes setter preserves by demoting to ForwardReference, and the reference
            // type id must not be null.
            Contract.Invariant(((_elementType != UABrowsePathElementType.AnyHierarchical) || _includeSubtypes));
            Contract.Invariant((_elementType != UABrowsePathElementType.AnyComponent) || _includeSubtypes);
            Contract.Invariant(_referenceTypeId != null);
        }

        [OnDeserializing]
        [UsedImplicitly]
        private void OnDeserializingMethod(System.Runtime.Serialization.StreamingContext context)
        {
            // Sets AnyHierarchical, subtypes included and an empty-string reference type id before
            // any serialized values are applied, so the invariants hold for any value the stream
            // does not provide.
            _elementType = UABrowsePathElementType.AnyHierarchical;
            _includeSubtypes = true;
            _referenceTypeId = new AddressSpace.UANodeId("");
        }

        private void PropagateElementType()
        {
            // Only AnyHierarchical and AnyComponent change anything. The id is assigned before
            // IncludeSubtypes and both match the element type, so neither setter demotes the
            // element. Other element types keep their current id and flag.
            switch (_elementType)
            {
                case UABrowsePathElementType.AnyHierarchical:
                {
                    ReferenceTypeId = AddressSpace.UAReferenceTypeIds.HierarchicalReferences;
                    IncludeSubtypes = true;
                    break;
                }
                case UABrowsePathElementType.AnyComponent:
                {
                    ReferenceTypeId = AddressSpace.UAReferenceTypeIds.Aggregates;
                    IncludeSubtypes = true;
                    break;
                }
            }
        }

        private void ResetReferenceTypeId()
        {
            // Designer convention method found by name for ReferenceTypeId. On AnyHierarchical or
            // AnyComponent, assigning the default demotes the element to ForwardReference when the
            // default differs from the implied id.
            ReferenceTypeId = DefaultReferenceTypeId;
        }

        private bool ShouldSerializeReferenceTypeId()
        {
            // Reports that ReferenceTypeId needs serializing whenever it differs from a freshly
            // built DefaultReferenceTypeId.
            return (ReferenceTypeId != DefaultReferenceTypeId);
        }

        #endregion

        #region ComTypes._UABrowsePathElement Members

        /// <summary>
        /// Exposes the runtime type to COM clients through the interface's own GetType member.
        /// </summary>
        Type ComTypes._UABrowsePathElement.GetType() { return base.GetType(); }

        #endregion

        #region Private Fields

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private UABrowsePathElementType _elementType;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _includeSubtypes;
        [NotNull]
        private AddressSpace.UANodeId _referenceTypeId = AddressSpace.UANodeId.Null;

        /// <summary>
        /// No initializer; every constructor either assigns it or chains to one that does.
        /// </summary>
        private AddressSpace.UAQualifiedName _targetName;

        #endregion
    }
}
