namespace BriviNex.EasyOpc.UA.OperationModel
{
    #region Using Directives

    using System;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Diagnostics.Contracts;
    using System.Runtime.InteropServices;
    using System.Runtime.Serialization;
    using System.Security;
    using System.Xml;
    using JetBrains.Annotations;
    using BriviNex.BaseLib.Diagnostics.Contracts;
    using BriviNex.EasyOpc.UA.OperationModel.ComTypes;
    using BriviNex.BaseLib.Testing;
    using BriviNex.BaseLib.Xml;

    #endregion

    /// <summary>
    /// Holds all arguments needed to write into an OPC-UA server.
    /// </summary>
    [Serializable]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(_UAWriteArguments))]
    [KnownType(typeof(UAStatusCode))]
    [Guid("EE40E760-E2BB-411D-9FA4-67588357354F")]
    [InstancesAttribute("BriviNex.EasyOpcFactory.UA.OperationModel.UAWriteArgumentsInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [TesterAttribute("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [ComVisible(true)]
    [CLSCompliant(true)]
    [Description("Holds all arguments needed to write into an OPC-UA server.")]
    [BriviNex.BaseLib.Annotations.Designable]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [SuppressMessage("Microsoft.Interoperability", "CA1405:ComVisibleTypeBaseTypesShouldBeComVisible")]
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    [SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
    public class UAWriteArguments : UAWriteArgumentsBase, _UAWriteArguments
    {
        #region Constructors

        /// <summary>
        /// Default constructor, initializes the object with default properties.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UAWriteArguments()
        {
            // Construct is virtual, so an override in a derived class runs before that class's own
            // constructor body. This is why CA2214 is suppressed on every constructor.
            Construct();
        }

        /// <summary>
        /// Constructor, initializes the object with specified operation arguments.
        /// </summary>
        /// <param name="operationArguments">Operation arguments.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UAWriteArguments([NotNull] BriviNex.BaseLib.OperationModel.OperationArguments operationArguments)
            : base(operationArguments)
        {
            // The base constructor has already run by the time this check executes. The base must
            // therefore cope with the argument itself, or fail on its own first.
            ContractUtils.RequiresNotNull(operationArguments, nameof(operationArguments));
        }

        /// <summary>
        /// Constructor, initializes the object with specified UA attribute arguments.
        /// </summary>
        /// <param name="attributeArguments">UA attribute arguments.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UAWriteArguments([NotNull] UAAttributeArguments attributeArguments)
            : base(attributeArguments)
        {
            ContractUtils.RequiresNotNull(attributeArguments, nameof(attributeArguments));
        }

        /// <summary>
        /// Constructor, initializes the object with specified UA attribute arguments and UA attribute data.
        /// </summary>
        /// <param name="attributeArguments">UA attribute arguments.</param>
        /// <param name="attributeData">UA attribute data.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UAWriteArguments([NotNull] UAAttributeArguments attributeArguments, [NotNull] UAAttributeData attributeData)
            : base(attributeArguments)
        {
            // attributeData is checked for null even though the base call does not receive it. A
            // null is rejected here rather than accepted silently.
            ContractUtils.RequiresNotNull(attributeArguments, nameof(attributeArguments));
            ContractUtils.RequiresNotNull(attributeData, nameof(attributeData));
            AttributeData = attributeData;
        }

        /// <summary>
        /// Constructor, initializes the object with specified UA attribute arguments and UA attribute data.
        /// </summary>
        /// <param name="attributeArguments">UA attribute arguments.</param>
        /// <param name="attributeData">UA attribute data.</param>
        /// <param name="valueType">Optional expected type of the attribute value. Default is <b>null</b>
        /// to indicate that type according to the actual value should be used.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UAWriteArguments([NotNull] UAAttributeArguments attributeArguments, [NotNull] UAAttributeData attributeData,
            [CanBeNull] Type valueType)
            : base(attributeArguments, valueType)
        {
            ContractUtils.RequiresNotNull(attributeArguments, nameof(attributeArguments));
            ContractUtils.RequiresNotNull(attributeData, nameof(attributeData));
            AttributeData = attributeData;
        }

        /// <summary>
        /// Constructor, initializes the object with specified UA endpoint descriptor and UA node descriptor.
        /// </summary>
        /// <param name="endpointDescriptor">UA endpoint descriptor.</param>
        /// <param name="nodeDescriptor">UA node descriptor.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UAWriteArguments([NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor)
            : base(endpointDescriptor, nodeDescriptor)
        {
            ContractUtils.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            ContractUtils.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
        }

        /// <summary>
        /// Constructor, initializes the object with specified UA endpoint descriptor, UA node descriptor and UA attribute data.
        /// </summary>
        /// <param name="endpointDescriptor">UA endpoint descriptor.</param>
        /// <param name="nodeDescriptor">UA node descriptor.</param>
        /// <param name="attributeData">UA attribute data.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UAWriteArguments([NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor,
            [NotNull] UAAttributeData attributeData)
            : base(endpointDescriptor, nodeDescriptor)
        {
            ContractUtils.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            ContractUtils.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
            ContractUtils.RequiresNotNull(attributeData, nameof(attributeData));
            AttributeData = attributeData;
        }

        /// <summary>
        /// Constructor, initializes the object with specified UA endpoint descriptor, UA node descriptor and UA attribute data.
        /// </summary>
        /// <param name="endpointDescriptor">UA endpoint descriptor.</param>
        /// <param name="nodeDescriptor">UA node descriptor.</param>
        /// <param name="attributeData">UA attribute data.</param>
        /// <param name="valueType">Optional expected type of the attribute value. Default is <b>null</b>
        /// to indicate that type according to the actual value should be used.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UAWriteArguments([NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor,
            [NotNull] UAAttributeData attributeData, [CanBeNull] Type valueType)
            : base(endpointDescriptor, nodeDescriptor, valueType)
        {
            ContractUtils.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            ContractUtils.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
            ContractUtils.RequiresNotNull(attributeData, nameof(attributeData));
            AttributeData = attributeData;
        }

        /// <summary>
        /// Constructor, initializes the object with specified UA endpoint descriptor, UA node descriptor, UA attribute data
        /// and value type.
        /// </summary>
        /// <param name="endpointDescriptor">UA endpoint descriptor.</param>
        /// <param name="nodeDescriptor">UA node descriptor.</param>
        /// <param name="attributeData">UA attribute data.</param>
        /// <param name="valueTypeCode">Type code of expected type of the attribute value.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UAWriteArguments([NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor,
            [NotNull] UAAttributeData attributeData, TypeCode valueTypeCode)
            : base(endpointDescriptor, nodeDescriptor, valueTypeCode)
        {
            ContractUtils.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            ContractUtils.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
            ContractUtils.RequiresNotNull(attributeData, nameof(attributeData));
            AttributeData = attributeData;
        }

        /// <summary>
        /// Constructor, initializes the object with specified UA endpoint descriptor, UA node descriptor, UA attribute data
        /// and UA attribute ID.
        /// </summary>
        /// <param name="endpointDescriptor">UA endpoint descriptor.</param>
        /// <param name="nodeDescriptor">UA node descriptor.</param>
        /// <param name="attributeData">UA attribute data.</param>
        /// <param name="attributeId">UA attribute ID.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UAWriteArguments([NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor,
            [NotNull] UAAttributeData attributeData, UAAttributeId attributeId)
            : base(endpointDescriptor, nodeDescriptor, attributeId)
        {
            ContractUtils.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            ContractUtils.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
            ContractUtils.RequiresNotNull(attributeData, nameof(attributeData));
            AttributeData = attributeData;
        }

        /// <summary>
        /// Constructor, initializes the object with specified UA endpoint descriptor, UA node descriptor, UA attribute data,
        /// UA attribute ID and a list of index ranges.
        /// </summary>
        /// <param name="endpointDescriptor">UA endpoint descriptor.</param>
        /// <param name="nodeDescriptor">UA node descriptor.</param>
        /// <param name="attributeData">UA attribute data.</param>
        /// <param name="attributeId">UA attribute ID.</param>
        /// <param name="indexRangeList">List of index ranges.</param>
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UAWriteArguments([NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor,
            [NotNull] UAAttributeData attributeData, UAAttributeId attributeId, [NotNull] UAIndexRangeList indexRangeList)
            : base(endpointDescriptor, nodeDescriptor, attributeId, indexRangeList)
        {
            ContractUtils.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            ContractUtils.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
            ContractUtils.RequiresNotNull(attributeData, nameof(attributeData));
            ContractUtils.RequiresNotNull(indexRangeList, nameof(indexRangeList));
            AttributeData = attributeData;
        }

        /// <summary>
        /// Constructor, initializes the object with specified UA endpoint descriptor, UA node descriptor, UA attribute data
        /// and a list of index ranges.
        /// </summary>
        /// <param name="endpointDescriptor">UA endpoint descriptor.</param>
        /// <param name="nodeDescriptor">UA node descriptor.</param>
        /// <param name="attributeData">UA attribute data.</param>
        /// <param name="indexRangeList">List of index ranges.</param>
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UAWriteArguments([NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor,
            [NotNull] UAAttributeData attributeData, [NotNull] UAIndexRangeList indexRangeList)
            : base(endpointDescriptor, nodeDescriptor, indexRangeList)
        {
            ContractUtils.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            ContractUtils.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
            ContractUtils.RequiresNotNull(attributeData, nameof(attributeData));
            ContractUtils.RequiresNotNull(indexRangeList, nameof(indexRangeList));
            AttributeData = attributeData;
        }

        /// <summary>
        /// Constructor, initializes the object with specified UA node arguments.
        /// </summary>
        /// <param name="nodeArguments">UA node arguments.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UAWriteArguments([NotNull] UANodeArguments nodeArguments)
            : base(nodeArguments)
        {
            ContractUtils.RequiresNotNull(nodeArguments, nameof(nodeArguments));
        }

        /// <summary>
        /// Constructor, initializes the object with specified UA node arguments and UA attribute data.
        /// </summary>
        /// <param name="nodeArguments">UA node arguments.</param>
        /// <param name="attributeData">UA attribute data.</param>
        /// <param name="valueType">Optional expected type of the attribute value. Default is <b>null</b>
        /// to indicate that type according to the actual value should be used.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UAWriteArguments([NotNull] UANodeArguments nodeArguments, [NotNull] UAAttributeData attributeData,
            [CanBeNull] Type valueType)
            : base(nodeArguments, valueType)
        {
            ContractUtils.RequiresNotNull(nodeArguments, nameof(nodeArguments));
            ContractUtils.RequiresNotNull(attributeData, nameof(attributeData));
            AttributeData = attributeData;
        }

        /// <summary>
        /// Copy constructor, initializes the object from a specified <see cref="UAWriteArguments"/> object.
        /// </summary>
        /// <param name="writeArguments">The <see cref="UAWriteArguments"/> to copy from.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UAWriteArguments([NotNull] UAWriteArguments writeArguments)
            : base(writeArguments)
        {
            // The base copy constructor runs before this check, so a null reaches the base first.
            ContractUtils.RequiresNotNull(writeArguments, nameof(writeArguments));
            AttributeData = writeArguments.AttributeData;
        }

        /// <summary>
        /// Constructor, initializes the object with specified UA endpoint descriptor, UA node descriptor, UA attribute data
        /// and a list of index ranges.
        /// </summary>
        /// <param name="endpointDescriptor">UA endpoint descriptor.</param>
        /// <param name="nodeDescriptor">UA node descriptor.</param>
        /// <param name="attributeData">UA attribute data.</param>
        /// <param name="indexRangeList">List of index ranges.</param>
        /// <param name="valueType">Optional expected type of the attribute value. Default is <b>null</b>
        /// to indicate that type according to the actual value should be used.</param>
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UAWriteArguments([NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor,
            [NotNull] UAAttributeData attributeData, [NotNull] UAIndexRangeList indexRangeList, [CanBeNull] Type valueType)
            : base(endpointDescriptor, nodeDescriptor, indexRangeList, valueType)
        {
            ContractUtils.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            ContractUtils.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
            ContractUtils.RequiresNotNull(attributeData, nameof(attributeData));
            ContractUtils.RequiresNotNull(indexRangeList, nameof(indexRangeList));
            AttributeData = attributeData;
        }

        /// <summary>
        /// Constructor, initializes the object with specified UA node arguments and UA attribute data
        /// and UA attribute ID.
        /// </summary>
        /// <param name="nodeArguments">UA node arguments.</param>
        /// <param name="attributeData">UA attribute data.</param>
        /// <param name="attributeId">UA attribute ID.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UAWriteArguments([NotNull] UANodeArguments nodeArguments, [NotNull] UAAttributeData attributeData,
            UAAttributeId attributeId)
            : base(nodeArguments, attributeId)
        {
            ContractUtils.RequiresNotNull(nodeArguments, nameof(nodeArguments));
            ContractUtils.RequiresNotNull(attributeData, nameof(attributeData));
            AttributeData = attributeData;
        }

        /// <summary>
        /// Constructor for deserialization.
        /// </summary>
        /// <param name="info">Serialization info.</param>
        /// <param name="context">Streaming context.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected UAWriteArguments([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // The base deserialization constructor reads the base entries before this body runs.
            // The order matches GetObjectData, which adds the base entries first.
            ContractUtils.RequiresNotNull(info, nameof(info));
            AttributeData = (UAAttributeData)info.GetValue("AttributeData", typeof(UAAttributeData));
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Default value of the <see cref="AttributeData"/> property.
        /// </summary>
        [NotNull]
        public static UAAttributeData DefaultAttributeData
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<UAAttributeData>();
                return null;
            }
        }

        /// <summary>
        /// Compares if the left object is the same as the right object.
        /// </summary>
        /// <returns>
        /// <b>true</b> if the left object is the same as the right object.
        /// </returns>
        /// <param name="left">The left object to compare.</param>
        /// <param name="right">The right object to compare.</param>
        public static bool operator ==([CanBeNull] UAWriteArguments left, [CanBeNull] UAWriteArguments right)
        {
            // The static object.Equals handles the cases where both sides are null, or only one
            // is, before calling the virtual Equals. Comparing two null references with ==
            // therefore gives true without dereferencing either side.
            return Equals(left, right);
        }

        /// <summary>
        /// Compares if the left object is different from the right object.
        /// </summary>
        /// <returns>
        /// <b>true</b> if the left object is different from the right object.
        /// </returns>
        /// <param name="left">The left object to compare.</param>
        /// <param name="right">The right object to compare.</param>
        public static bool operator !=([CanBeNull] UAWriteArguments left, [CanBeNull] UAWriteArguments right)
        {
            // This is defined as the exact negation of ==, so the two operators can never both be
            // true for the same pair.
            return !Equals(left, right);
        }

        /// <summary>
        /// This is the only state this class adds over the base. Equals, the hash, binary and XML
        /// serialization, Reset and ShouldSerialize all have to be kept in step with it.
        /// </summary>
        private UAAttributeData attributeData;

        /// <summary>
        /// The UA attribute data.
        /// </summary>
        [InvalidValueAttribute(null, typeof(ArgumentNullException))]
        [ValidValuesAttribute(typeof(UAAttributeData))]
        [ValidValuesAttribute("BriviNex.EasyOpcFactory.UA.UAAttributeDataInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [PropertyBehavior(true)]
        [Description("The value of an attribute, together with status code and timestamps.")]
        public UAAttributeData AttributeData
        {
            [System.Diagnostics.Contracts.Pure]
            [JetBrains.Annotations.Pure]
            get { return attributeData; }
            // The setter does no validation. The InvalidValue attribute above describes expected
            // behaviour to test tooling, but it does not enforce it here.
            set { attributeData = value; }
        }

        #endregion

        #region "Object" Overriden Methods

        /// <summary>
        /// Determines whether a specified instance of <see cref="UAWriteArguments"/> is
        /// equal to another specified <see cref="UAWriteArguments"/>.
        /// </summary>
        /// <param name="obj">The Object to compare.</param>
        /// <returns>
        /// <b>true</b> if <paramref name="obj"/> and this instance are
        /// the same type and represent the same value; otherwise, <b>false</b>.
        /// </returns>
        public override bool Equals(object obj)
        {
            // The null check must come before the type check, because obj.GetType() would throw on
            // a null reference.
            if (ReferenceEquals(null, obj))
                return false;
            // Returning early on the same reference skips the field-by-field comparison in the
            // base class and below.
            if (ReferenceEquals(this, obj))
                return true;
            // Equality requires the exact same runtime type, so a derived class instance never
            // equals a plain UAWriteArguments even when all shared fields match. This keeps Equals
            // symmetric across the hierarchy; with an "is" test, a.Equals(b) and b.Equals(a) could
            // disagree.
            if (obj.GetType() != GetType())
                return false;
            // The cast cannot fail here, because the type check above has already matched the
            // runtime types exactly.
            return Equals((UAWriteArguments)obj);
        }


        /// <summary>
        /// Calculates a hash code for the current instance.
        /// </summary>
        /// <returns>
        /// A 32-bit signed integer hash code.
        /// </returns>
        public override int GetHashCode()
        {
            // The multiply is unchecked so that it wraps on overflow instead of throwing in a
            // checked build. For example, a base hash of 10,000,000 times 397 is 3,970,000,000,
            // which exceeds int.MaxValue and wraps to a negative value. The result is then XORed
            // with the second hash. Any field added to Equals must also be mixed in here, or equal
            // objects could hash differently.
            return unchecked(base.GetHashCode() * 397) ^
                   (AttributeData?.GetHashCode() ?? 0);
        }

        #endregion

        #region Implementation of ICloneable

        /// <summary>
        /// Returns a deep clone of the object.
        /// </summary>
        /// <returns>The cloned object.</returns>
        public override object Clone()
        {
            // Clone delegates to DeepClone, so derived classes that override Clone keep one place
            // where copying is defined.
            return DeepClone();
        }

        #endregion

        #region Implementation of ISerializable

        /// <summary>
        /// Populates a <b>SerializationInfo</b> with the data needed to serialize the target object.
        /// </summary>
        /// <param name="info">The <b>SerializationInfo</b> to populate with data.</param>
        /// <param name="context">The destination (see <see cref="StreamingContext"/>) for this serialization.</param>
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#0")]
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#1")]
        [SecurityCritical]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // NoContract is used here because the method is SecurityCritical and overrides a base
            // contract, so the base's own precondition is the one that applies.
            NoContract.RequiresNotNull(info, nameof(info));

            // The base data must be added first. The deserialization constructor calls base(info,
            // context), which reads the base entries, and both sides must agree on the entry
            // names.
            base.GetObjectData(info, context);
            // The entry name "AttributeData" is the key that deserialization looks up. Renaming it
            // breaks reading of data that is already stored.
            info.AddValue("AttributeData", AttributeData);
        }

        #endregion

        #region Implementation of _UAWriteArguments

        /// <summary>
        /// COM clients cannot call the overridden ToString directly, so it is exposed through the
        /// interface as a property.
        /// </summary>
        string _UAWriteArguments.DisplayString
        {
            get { return ToString(); }
        }

        /// <summary>
        /// This forwards the COM interface call to the base implementation, so COM and .NET callers
        /// share one code path.
        /// </summary>
        void _UAWriteArguments.SetState(object state)
        {
            base.SetState(state);
        }

        string _UAWriteArguments.ValueTypeFullName
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();

                return null;
            }
            // The setter goes through the base interface's explicit member, because that member is
            // not reachable as an ordinary property on this class.
            set { ((_UAWriteArgumentsBase)this).ValueTypeFullName = value; }
        }

        #endregion

        #region IEquatable Support

        /// <summary>
        /// Determines whether one <see cref="UAWriteArguments"/> is equal to another <see cref="UAWriteArguments"/>.
        /// </summary>
        /// <returns>
        /// <b>true</b> if the two objects are equal, otherwise <b>false</b>.
        /// </returns>
        /// <param name="other">Another <see cref="UAWriteArguments"/>.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected bool Equals([NotNull] UAWriteArguments other)
        {
            ContractUtils.RequiresNotNull(other, "other");

            // The base fields are compared first, so a mismatch in the endpoint, node or other
            // base arguments short-circuits before AttributeData is touched.
            return
                base.Equals(other) &&
                Equals(AttributeData, other.AttributeData);
        }

        #endregion

        #region "Xml" Serialization

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void ReadXmlElement(XmlReader reader)
        {
            // The base elements are read before AttributeData, matching the order in
            // WriteXmlElement. XmlReader reads forward only, so the two methods must list the
            // elements in the same sequence.
            base.ReadXmlElement(reader);
            // When the element is absent, the default value is used. This pairs with
            // SerializeWithDefault, which can leave out an element that holds the default.
            AttributeData = reader.DeserializeWithDefault("AttributeData", XmlNs, DefaultAttributeData);
        }

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void WriteXmlElement(XmlWriter writer)
        {
            base.WriteXmlElement(writer);
            // The default is passed so that a value equal to it can be left out of the output.
            // ReadXmlElement restores such a value from the same default.
            writer.SerializeWithDefault("AttributeData", XmlNs, AttributeData, DefaultAttributeData);
        }

        /// <summary>
        /// This is a computed property rather than a cached field, so a new string is produced on
        /// every read and write call.
        /// </summary>
        [NotNull]
        private string XmlNs
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();

                // The namespace is derived from the type name "UAWriteArguments", not from
                // GetType(). Derived classes therefore still read and write this element under the
                // same namespace.
                return XmlTools.XmlNs("UAWriteArguments");
            }
        }

        #endregion

        #region Cloning

        [NotNull]
        private UAWriteArguments DeepClone()
        {
            ContractUtils.EnsuresNotNullResult<UAWriteArguments>();

            // Copying goes through the copy constructor, which calls base(writeArguments).
            // Whatever that chain copies decides how deep the clone is.
            return new UAWriteArguments(this);
        }

        #endregion

        #region ObjectInvariant

        /// <summary>
        /// The Code Contracts rewriter calls this method after each public member. It is
        /// intentionally empty, because AttributeData has no non-null invariant to check.
        /// </summary>
        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // AttributeData can be null.
        }

        #endregion

        #region Implementation (Property Resets)

        /// <summary>
        /// The Reset&lt;Property&gt; and ShouldSerialize&lt;Property&gt; pair is found by name
        /// through reflection by the component model. Designers use Reset for "Reset" and
        /// ShouldSerialize to decide whether to bold or persist the value. Renaming either method
        /// silently disconnects it.
        /// </summary>
        private void ResetAttributeData()
        {
            // Reset assigns the same default that XML reading uses, so a reset property and a
            // missing XML element end up in the same state.
            AttributeData = DefaultAttributeData;
        }

        #endregion

        #region Implementation (Property ShouldSerialize)

        /// <summary>
        /// This uses reference inequality on UAAttributeData rather than Equals. Only the exact
        /// default instance counts as "not changed".
        /// </summary>
        private bool ShouldSerializeAttributeData()
        {
            return (AttributeData != DefaultAttributeData);
        }

        #endregion

        #region Other Implementation

        /// <summary>
        /// GetType is exposed through the COM interface because Object.GetType is not visible to
        /// COM clients. base.GetType() still returns the runtime type of this instance, not the
        /// base type.
        /// </summary>
        System.Type _UAWriteArguments.GetType()
        {
            return base.GetType();
        }

        #endregion
    }
}
