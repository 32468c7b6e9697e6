/*
 * Adds behavior to the browse path element: factory methods, an implicit conversion from a
 * qualified name, the invariant that implied element types include subtypes, and the logic that
 * fills in an implied type's reference type. It also supplies COM interface forwarding, cloning,
 * binary and XML serialization, value equality and a readable string form. Both serializers write
 * the element type first. They write the reference type id and subtype flag only when the type
 * does not imply them, because reading back the element type restores those values. Equality and
 * hashing use the same four values, so equal elements hash alike.
 */
namespace BriviNex.EasyOpc.UA.AddressSpace
{
    #region Using Directives

    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.ComponentModel.Design.Serialization;
    using System.Diagnostics.CodeAnalysis;
    using System.Diagnostics.Contracts;
    using System.Runtime.Serialization;
    using System.Security;
    using System.Xml;

    using JetBrains.Annotations;

    using BriviNex.BaseLib;
    using BriviNex.BaseLib.Diagnostics.Contracts;
    using BriviNex.BaseLib.Testing;
    using BriviNex.BaseLib.Xml;
    using BriviNex.EasyOpc.UA.AddressSpace.Extensions;
    using BriviNex.EasyOpc.UA.Xml;

    #endregion

    public sealed partial class UABrowsePathElement
    {
        #region Public Constructors

        /// <summary>
        /// Creates object initialized to a convenience representation of a simple target by name.
        /// </summary>
        /// <returns>The created object.</returns>
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes")]
        public static UABrowsePathElement Create([NotNull] UANodeId referenceTypeId, bool isInverse, bool includeSubtypes, [NotNull] UAQualifiedName targetName)
        {
            ContractUtils.RequiresNotNull(referenceTypeId, "referenceTypeId");
            ContractUtils.RequiresNotNull(targetName, "targetName");
            ContractUtils.EnsuresNotNullResult<UABrowsePathElement>();

            // The element is always ForwardReference or InverseReference, even when the arguments
            // match an implied type. Example: HierarchicalReferences, not inverse, subtypes
            // included still yields a ForwardReference element.
            UABrowsePathElement result;
            result = new UABrowsePathElement(isInverse ? UABrowsePathElementType.InverseReference : UABrowsePathElementType.ForwardReference, targetName, referenceTypeId, includeSubtypes);
            return result;
        }

        /// <summary>
        /// Creates object initialized to a convenience representation of a simple target by name.
        /// </summary>
        /// <returns>The created object.</returns>
        [SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes")]
        [NotNull]
        public static UABrowsePathElement CreateSimple([NotNull] UAQualifiedName targetName)
        {
            ContractUtils.RequiresNotNull(targetName, "targetName");
            ContractUtils.EnsuresNotNullResult<UABrowsePathElement>();

            UABrowsePathElement result;
            // AnyHierarchical makes the constructor set the reference type to
            // HierarchicalReferences with subtypes included, so only the name has to be supplied.
            result = new UABrowsePathElement(UABrowsePathElementType.AnyHierarchical, targetName);
            return result;
        }

        /// <summary>
        /// Converts a browse path target name into convenience browse element representation.
        /// </summary>
        [CanBeNull]
        public static implicit operator UABrowsePathElement([CanBeNull] UAQualifiedName targetName)
        {
            // A null name maps to a null element instead of reaching the constructor, whose
            // contract rejects a null target name.
            if (targetName == null)
                return null;

            return new UABrowsePathElement(UABrowsePathElementType.AnyHierarchical, targetName);
        }
        #endregion

        #region Object Invariant

        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // The implied types must include subtypes. The IncludeSubtypes setter keeps this rule
            // by switching such an element to ForwardReference when subtypes are turned off.
            Contract.Invariant((_elementType != UABrowsePathElementType.AnyHierarchical) || _includeSubtypes);
            Contract.Invariant((_elementType != UABrowsePathElementType.AnyComponent) || _includeSubtypes);
            // The field initializer gives the reference type a value before any constructor body
            // runs, and OnDeserializingMethod sets one before deserialization.
            Contract.Invariant(_referenceTypeId != null);
        }
        #endregion

        #region Other Stuff

        /// <summary>
        /// Follows the System.ComponentModel ShouldSerialize pattern, so designers that honor it
        /// persist ReferenceTypeId only when it differs from DefaultReferenceTypeId.
        /// </summary>
        private bool ShouldSerializeReferenceTypeId()
        {
            return (this.ReferenceTypeId != DefaultReferenceTypeId);
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Fills in the values an implied type dictates; other types keep whatever reference type
        /// and subtype flag they already had. The new id equals the one the current type expects,
        /// so the ReferenceTypeId setter does not demote the element. Setting subtypes to true
        /// never demotes it either.
        /// </summary>
        private void PropagateElementType()
        {
            switch (_elementType)
            {
                case UABrowsePathElementType.AnyHierarchical:
                    ReferenceTypeId = UAReferenceTypeIds.HierarchicalReferences;
                    IncludeSubtypes = true;
                    break;

                case UABrowsePathElementType.AnyComponent:
                    ReferenceTypeId = UAReferenceTypeIds.Aggregates;
                    IncludeSubtypes = true;
                    break;
            }
        }

        /// <summary>
        /// Follows the designer Reset pattern. Because the value goes through the setter, an
        /// AnyHierarchical or AnyComponent element becomes ForwardReference unless the default id
        /// equals its implied id.
        /// </summary>
        private void ResetReferenceTypeId()
        {
            ReferenceTypeId = DefaultReferenceTypeId;
        }
        #endregion

        #region _UABrowsePathElement Members

        string _UABrowsePathElement.DisplayString
        {
            get { return this.ToString(); }
        }

        /// <summary>
        /// Forwards to the Format extension method, so COM callers get the same text as .NET
        /// callers.
        /// </summary>
        string _UABrowsePathElement.Format(string defaultNamespaceUriString)
        {
            return this.Format(defaultNamespaceUriString);
        }
        #endregion

        #region ICloneable Members

        /// <summary>
        /// Creates new instance and initializes its exact copy of data to this instance.
        /// </summary>
        /// <returns>
        /// A new instance with exact copy of the data.
        /// </returns>
        [NotNull]
        private UABrowsePathElement Clone()
        {
            ContractUtils.EnsuresNotNullResult<UABrowsePathElement>();

            UABrowsePathElement result;
            // The copy constructor rebuilds the element from the source's four values and
            // constructs new qualified name and node id objects for it.
            result = new UABrowsePathElement(this);
            return result;
        }

        /// <summary>
        /// ICloneable is implemented explicitly; the private typed Clone does the work.
        /// </summary>
        object ICloneable.Clone()
        {
            return Clone();
        }
        #endregion

        #region ISerializable Members

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        [SecurityCritical]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            NoContract.RequiresNotNull(info, "info");
            base.GetObjectData(info, context);
            info.AddValue("ElementType", this.ElementType);
            // Implied types skip ReferenceTypeId and IncludeSubtypes, since ElementType alone
            // determines them.
            if (ReferenceTypeImplied == false)
            {
                info.AddValue("ReferenceTypeId", this.ReferenceTypeId);
                info.AddValue("IncludeSubtypes", this.IncludeSubtypes);
            }
            info.AddValue("TargetName", this.TargetName);
        }
        #endregion

        #region XML Support - Content
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void ReadXmlElement(XmlReader reader)
        {
            base.ReadXmlElement(reader);
            // ElementType is read first because its value decides whether the reference type and
            // subtype elements follow. Setting it runs PropagateElementType when the value
            // changes.
            this.ElementType = reader.ReadElementContentAsEnumWithDefault<UABrowsePathElementType>("ElementType", XmlNs, UABrowsePathElementType.AnyHierarchical);
            if (ReferenceTypeImplied == false)
            {
                // These reads use the same default values that WriteXmlElement passes for the same
                // elements.
                this.ReferenceTypeId = reader.DeserializeWithDefault<UANodeId>("ReferenceTypeId", XmlNs, DefaultReferenceTypeId);
                this.IncludeSubtypes = reader.ReadElementContentAsBooleanWithDefault("IncludeSubtypes", XmlNs, true);
            }
            this.TargetName = reader.DeserializeWithDefault<UAQualifiedName>("TargetName", XmlNs, UAQualifiedName.Null);
        }

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void WriteXmlElement(XmlWriter writer)
        {
            base.WriteXmlElement(writer);
            // Writes in the order ReadXmlElement reads: element type, then the reference type and
            // subtype flag only for explicit types, then the target name.
            writer.WriteElementStringAsEnumWithDefault("ElementType", XmlNs, this.ElementType, UABrowsePathElementType.AnyHierarchical);
            if (ReferenceTypeImplied == false)
            {
                writer.SerializeWithDefault<UANodeId>("ReferenceTypeId", XmlNs, this.ReferenceTypeId, DefaultReferenceTypeId);
                writer.WriteElementStringAsBooleanWithDefault("IncludeSubtypes", XmlNs, this.IncludeSubtypes, true);
            }
            writer.SerializeWithDefault<UAQualifiedName>("TargetName", XmlNs, this.TargetName, UAQualifiedName.Null);
        }

        /// <summary>
        /// All content elements use the OPC UA XSD namespace URI constant from the OPC UA stack.
        /// </summary>
        [NotNull]
        private string XmlNs
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return Opc.Ua.Namespaces.OpcUaXsd;
            }
        }
        #endregion

        #region Equality Comparison Support

        System.Type _UABrowsePathElement.GetType()
        {
            return this.GetType();
        }

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        /// <returns>
        /// A hash code for the current <see cref="UABrowsePathElement"/>.
        /// </returns>
        public override int GetHashCode()
        {
            // Combines the same four values Equals compares by multiply-and-xor with 397, wrapping
            // in the default unchecked context. With component hashes t, r, s and element type e,
            // the result is ((((t*397)^r)*397)^s)*397^e.
            int result = TargetName.GetHashCode();
            result = (result * 397) ^ _referenceTypeId.GetHashCode();
            result = (result * 397) ^ _includeSubtypes.GetHashCode();
            result = (result * 397) ^ (int)_elementType;
            return result;
        }

        /// <summary>
        /// Indicates whether this instance and a specified object are equal.
        /// </summary>
        /// <returns>
        /// true if <paramref name="obj"/> and this instance are the same type and represent the same value; otherwise, false.
        /// </returns>
        /// <param name="obj">Another object to compare to. </param>
        /// <filterpriority>2</filterpriority>
        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            // Uses an exact runtime type comparison, so objects of any other type are rejected
            // before the cast.
            if (obj.GetType() != this.GetType())
                return false;
            return this.Equals((UABrowsePathElement) obj);
        }

        [Description("Determines whether this object is equal to the other.")]
        private bool Equals([NotNull] UABrowsePathElement other)
        {
            ContractUtils.RequiresNotNull(other, "other");

            // object.Equals handles a null on either side for the name and the id; the flag and
            // the element type are compared directly.
            return
                (object.Equals(this.TargetName, other.TargetName)) &&
                (object.Equals(this._referenceTypeId, other._referenceTypeId)) &&
                (this._includeSubtypes == other._includeSubtypes) &&
                (Equals(this._elementType, other._elementType));
        }

        /// <summary>
        /// Determines whether an object belongs to the same type and has the same internal data.
        /// </summary>
        /// <filterpriority>3</filterpriority>
        public static bool operator ==([CanBeNull] UABrowsePathElement left, [CanBeNull] UABrowsePathElement right)
        {
            // object.Equals treats two nulls as equal and a single null as unequal, then calls the
            // Equals override, so == compares values rather than references.
            return object.Equals(left, right);
        }

        /// <summary>
        /// Determines whether an object does not belong to the same type or has different internal data.
        /// </summary>
        /// <filterpriority>3</filterpriority>
        public static bool operator !=([CanBeNull] UABrowsePathElement left, [CanBeNull] UABrowsePathElement right)
        {
            return !object.Equals(left, right);
        }
        #endregion

        #region Deserialization Support
        [UsedImplicitly]
        [OnDeserializing]
        private void OnDeserializingMethod(StreamingContext context)
        {
            // Gives the fields the same defaults the constants and DefaultReferenceTypeId define
            // before deserialization populates the instance, so the non-null reference type
            // invariant holds meanwhile.
            _elementType = DefaultElementType;
            _includeSubtypes = DefaultIncludeSubtypes;
            _referenceTypeId = (UANodeId)"";
        }
        #endregion

        #region Type-specific
        [NotNull]
        public override string ToString()
        {
            ContractUtils.EnsuresNotNullResult<string>();

            string result;
            // Example: a ForwardReference element without subtypes prints 'Forward with no
            // subtypes', the reference type id, ' reference, ' and then the target name. An
            // AnyComponent element prints the invariant type name, a comma and the target.
            switch (this.ElementType)
            {
                case UABrowsePathElementType.AnyHierarchical:
                case UABrowsePathElementType.AnyComponent:
                    result = string.Concat(this.ElementType.ToStringInvariant(), ", ", this.TargetName);
                    break;

                case UABrowsePathElementType.Custom:
                    // Custom prints the subtype and inverse flags as invariant strings, then the
                    // reference type id, all in parentheses, followed by the name.
                    result = String.Concat("(", IncludeSubtypes.ToStringInvariant(), ", ", ReferenceIsInverse.ToStringInvariant(), ", ", ReferenceTypeId, ") ", TargetName);
                    break;

                default:
                    result = String.Concat(ReferenceIsInverse ? "Inverse" : "Forward", (IncludeSubtypes ? "" : " with no subtypes"), " ", ReferenceTypeId, " reference, ", TargetName);
                    break;
            }
            return result;
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// This is a plain auto-property with no setter logic, so unlike ReferenceTypeId and
        /// IncludeSubtypes, changing the name never changes ElementType.
        /// </summary>
        [DefaultValue(typeof(UAQualifiedName), "")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Description("The browse name of the target node.")]
        [SuppressMessage("BriviNex.Contracts", "CX5110:ImplementedPropertyNotNullRequiresEnsures")]
        [Category("General")]
        [DataMember]
        [BriviNex.BaseLib.Testing.ValidValues(typeof(UAQualifiedName))]
        [BriviNex.BaseLib.Testing.ValidValues("BriviNex.AlleRoFactory.AddressSpace.UAQualifiedNameInstances, BriviNex.AlleRoFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        public UAQualifiedName TargetName { get; set; }
        #endregion
    }
}
