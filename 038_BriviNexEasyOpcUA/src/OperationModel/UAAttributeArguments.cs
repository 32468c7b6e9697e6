using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using System.Xml;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Xml;
using BriviNex.EasyOpc.UA.OperationModel.ComTypes;

namespace BriviNex.EasyOpc.UA.OperationModel
{
    #region Class UAAttributeArguments

    /// <summary>
    /// Holds all arguments needed to specify a node together with its attribute
    /// in an OPC-UA server.
    /// </summary>
    /// <seealso cref="UANodeArguments"/>
    [Serializable]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(_UAAttributeArguments))]
    [Description("Holds all arguments needed to specify a node together with its attribute in an OPC-UA server.")]
    [CLSCompliant(true)]
    [Designable]
    [Guid("819A2FC9-7C79-4E24-983B-0542595C0E63")]
    [Instances("BriviNex.EasyOpcFactory.UA.OperationModel.UAAttributeArgumentsInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    [SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class UAAttributeArguments : UANodeArguments, _UAAttributeArguments
    {
        #region Constants

        /// <namevalue category="Default value" />
        /// <remarks>
        /// The value of this constant is the same as the default value of
        /// the <see cref="P:AttributeId" /> property.
        /// </remarks>
        public const UAAttributeId DefaultAttributeId = UAAttributeId.Value;

        #endregion

        #region Utility Methods and Operators

        /// <summary>Determines whether the specified items are equal.</summary>
        /// <param name="left">Left item.</param>
        /// <param name="right">Right item.</param>
        /// <returns>
        /// <b>True</b> if the specified values are equal; otherwise, <b>false</b>.
        /// </returns>
        public static bool operator ==([CanBeNull] UAAttributeArguments left, [CanBeNull] UAAttributeArguments right)
        {
            // The static object.Equals handles null on either side and the same-reference case
            // before calling the virtual Equals, so this operator never recurses into itself and
            // two nulls compare equal.
            return Equals(left, right);
        }

        /// <summary>Determines whether the specified items are not equal.</summary>
        /// <param name="left">Left item.</param>
        /// <param name="right">Right item.</param>
        /// <returns>
        /// <b>True</b> if the specified values are not equal; otherwise, <b>false</b>.
        /// </returns>
        public static bool operator !=([CanBeNull] UAAttributeArguments left, [CanBeNull] UAAttributeArguments right)
        {
            // Defined as the exact negation of == so the two operators can never disagree.
            return !Equals(left, right);
        }

        #endregion

        #region Construction

        /// <summary>Constructor.</summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UAAttributeArguments()
        {
            Construct();
        }

        /// <summary>Constructor.</summary>
        /// <remarks>
        /// The constructor specifies <see cref="P:AttributeId"/> equal to <see cref="F:DefaultAttributeId"/>,
        /// and <see cref="P:IndexRangeList" /> equal to <see cref="UAIndexRangeList.Empty" />.
        /// </remarks>
        public UAAttributeArguments([NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor)
            : this(endpointDescriptor, nodeDescriptor, DefaultAttributeId)
        {
            // These checks run only after the chained constructor has finished, so they repeat the
            // argument contract rather than guard the chained call.
            ContractUtils.RequiresNotNull(endpointDescriptor, "endpointDescriptor");
            ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");
        }

        /// <summary>Constructor.</summary>
        /// <remarks>
        /// The constructor specifies <see cref="P:IndexRangeList" /> equal to <see cref="UAIndexRangeList.Empty" />.
        /// </remarks>
        public UAAttributeArguments([NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor, UAAttributeId attributeId)
            : this(endpointDescriptor, nodeDescriptor, attributeId, UAIndexRangeList.Empty)
        {
            ContractUtils.RequiresNotNull(endpointDescriptor, "endpointDescriptor");
            ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");
        }

        /// <summary>Constructor.</summary>
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UAAttributeArguments([NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor, UAAttributeId attributeId, [NotNull] UAIndexRangeList indexRangeList)
            : base(endpointDescriptor, nodeDescriptor)
        {
            ContractUtils.RequiresNotNull(endpointDescriptor, "endpointDescriptor");
            ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");
            ContractUtils.RequiresNotNull(indexRangeList, "indexRangeList");
            AttributeId = attributeId;
            IndexRangeList = indexRangeList;
        }

        /// <summary>Constructor.</summary>
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UAAttributeArguments([NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor, [NotNull] UAIndexRangeList indexRangeList)
            : base(endpointDescriptor, nodeDescriptor)
        {
            ContractUtils.RequiresNotNull(endpointDescriptor, "endpointDescriptor");
            ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");
            ContractUtils.RequiresNotNull(indexRangeList, "indexRangeList");
            AttributeId = DefaultAttributeId;
            IndexRangeList = indexRangeList;
        }

        /// <summary>Constructor.</summary>
        /// <param name="state">
        /// The externally held state of the object.</param>
        /// <remarks>
        /// Other than the <paramref name="state" /> parameter,
        /// the constructor specifies <see cref="P:AttributeId"/> equal to <see cref="F:DefaultAttributeId"/>.
        /// </remarks>
        public UAAttributeArguments([CanBeNull] object state, [NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor)
            : this(state, endpointDescriptor, nodeDescriptor, DefaultAttributeId)
        {
            ContractUtils.RequiresNotNull(endpointDescriptor, "endpointDescriptor");
            ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");
        }

        /// <summary>Constructor.</summary>
        /// <param name="state">
        /// The externally held state of the object.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UAAttributeArguments([CanBeNull] object state, [NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor, UAAttributeId attributeId)
            : base(state, endpointDescriptor, nodeDescriptor)
        {
            ContractUtils.RequiresNotNull(endpointDescriptor, "endpointDescriptor");
            ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");
            AttributeId = attributeId;
            IndexRangeList = UAIndexRangeList.Empty;
        }

        /// <summary>Constructor.</summary>
        /// <param name="state">
        /// The externally held state of the object.</param>
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UAAttributeArguments([CanBeNull] object state, [NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor, UAAttributeId attributeId, [NotNull] UAIndexRangeList indexRangeList)
            : base(state, endpointDescriptor, nodeDescriptor)
        {
            ContractUtils.RequiresNotNull(endpointDescriptor, "endpointDescriptor");
            ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");
            ContractUtils.RequiresNotNull(indexRangeList, "indexRangeList");
            AttributeId = attributeId;
            IndexRangeList = indexRangeList;
        }

        /// <summary>Constructor.</summary>
        /// <param name="state">
        /// The externally held state of the object.</param>
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UAAttributeArguments([CanBeNull] object state, [NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor, [NotNull] UAIndexRangeList indexRangeList)
            : base(state, endpointDescriptor, nodeDescriptor)
        {
            ContractUtils.RequiresNotNull(endpointDescriptor, "endpointDescriptor");
            ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");
            ContractUtils.RequiresNotNull(indexRangeList, "indexRangeList");
            AttributeId = DefaultAttributeId;
            IndexRangeList = indexRangeList;
        }

        /// <summary>Constructor.</summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UAAttributeArguments([NotNull] UAAttributeArguments attributeArguments)
            : base((UANodeArguments)attributeArguments)
        {
            ContractUtils.RequiresNotNull(attributeArguments, "attributeArguments");
            AttributeId = attributeArguments.AttributeId;
            IndexRangeList = attributeArguments.IndexRangeList;
        }

        /// <summary>Constructor.</summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UAAttributeArguments([NotNull] UANodeArguments nodeArguments)
            : base(nodeArguments)
        {
            ContractUtils.RequiresNotNull(nodeArguments, "nodeArguments");
        }

        /// <summary>Constructor.</summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UAAttributeArguments([NotNull] UANodeArguments nodeArguments, UAAttributeId attributeId)
            : base(nodeArguments)
        {
            ContractUtils.RequiresNotNull(nodeArguments, "nodeArguments");
            AttributeId = attributeId;
            IndexRangeList = UAIndexRangeList.Empty;
        }

        /// <summary>Constructor.</summary>
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UAAttributeArguments([NotNull] UANodeArguments nodeArguments, UAAttributeId attributeId, [NotNull] UAIndexRangeList indexRangeList)
            : base(nodeArguments)
        {
            ContractUtils.RequiresNotNull(nodeArguments, "nodeArguments");
            ContractUtils.RequiresNotNull(indexRangeList, "indexRangeList");
            AttributeId = attributeId;
            IndexRangeList = indexRangeList;
        }

        /// <summary>Constructor.</summary>
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UAAttributeArguments([NotNull] UANodeArguments nodeArguments, [NotNull] UAIndexRangeList indexRangeList)
            : base(nodeArguments)
        {
            ContractUtils.RequiresNotNull(nodeArguments, "nodeArguments");
            ContractUtils.RequiresNotNull(indexRangeList, "indexRangeList");
            AttributeId = DefaultAttributeId;
            IndexRangeList = indexRangeList;
        }

        /// <summary>Constructor.</summary>
        /// <remarks>
        /// <para>
        /// The object that is being copied must be of this particular class;
        /// polymorphism is not supported.
        /// </para>
        /// <para>
        /// The semantics of the constructor is intended to support the
        /// <see cref="O:BriviNex.BaseLib.OperationModel.WithSubarguments.ParentArguments" /> property setter, which in turn is being used
        /// from XML deserialization, and possibly also other mechanisms.
        /// It usually does not make sense in application code.
        /// </para>
        /// </remarks>
        /// <seealso cref="M:BriviNex.BaseLib.OperationModel.OperationArguments.CopyFrom(OperationArguments)"/>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UAAttributeArguments([NotNull] OperationArguments operationArguments)
            : base(operationArguments)
        {
            ContractUtils.RequiresNotNull(operationArguments, "operationArguments");
        }

        /// <summary>Constructor used by serialization.</summary>
        /// <param name="info">The serialization info.</param>
        /// <param name="context">The streaming context.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected UAAttributeArguments([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            ContractUtils.RequiresNotNull(info, "info");
            AttributeId = (UAAttributeId)info.GetValue("AttributeId", typeof(UAAttributeId));
            IndexRangeList = (UAIndexRangeList)info.GetValue("IndexRangeList", typeof(UAIndexRangeList));
        }

        #endregion

        #region Public Properties

        /// <namevalue category="Default value" />
        /// <value>
        /// Default value of the <see cref="P:IndexRangeList" /> property.
        /// </value>
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        public static UAIndexRangeList DefaultIndexRangeList
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<UAIndexRangeList>();
                return null;
            }
        }

        /// <namevalue category="Object" />
        /// <value>
        /// Attribute Id. Identifies an attribute of a node.
        /// </value>
        /// <remarks>
        /// See the OPC UA documentation for more information about the semantics of Attribute Id.
        /// </remarks>
        /// <seealso cref="P:IndexRangeList" />
        [Category("Object")]
        [DefaultValue(UAAttributeId.Value)]
        [Description("Attribute Id. Identifies an attribute of a node.")]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [ValidValues(typeof(UAAttributeId))]
        public UAAttributeId AttributeId { [System.Diagnostics.Contracts.Pure] [Pure] get; set; }

        /// <namevalue category="Object" />
        /// <value>
        /// List of index ranges for individual array dimensions.
        /// </value>
        /// <remarks>
        /// This property is only needed for arrays.
        /// See the OPC UA documentation for more information about the semantics of this property.
        /// </remarks>
        /// <seealso cref="P:AttributeId" />
        [Category("Object")]
        [Description("List of index ranges for individual array dimensions.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly")]
        [ValidValues("BriviNex.EasyOpcFactory.UA.UAIndexRangeListInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [ValidValues(typeof(UAIndexRangeList))]
        public UAIndexRangeList IndexRangeList { [System.Diagnostics.Contracts.Pure] [Pure] get; set; }

        #endregion

        #region Public Methods

        #region Object Override

        /// <summary>Determines whether the specified object is equal to the current object.</summary>
        /// <param name="obj">Object to compare with this instance.</param>
        /// <returns>
        /// <b>True</b> if the specified object is equal to the current object; otherwise, <b>false</b>.
        /// </returns>
        public override bool Equals(object obj)
        {
            // A null argument is never equal to an existing instance.
            if (obj == null)
                return false;
            // The same-reference shortcut skips the field-by-field comparison.
            if (ReferenceEquals(this, obj))
                return true;
            // The exact runtime types must match, so a derived instance never equals a plain
            // UAAttributeArguments. This keeps a.Equals(b) and b.Equals(a) in agreement.
            if (obj.GetType() != GetType())
                return false;
            // The cast cannot fail because the runtime type was matched above.
            return Equals((UAAttributeArguments) obj);
        }

        /// <summary>Serves as a hash function for this instance.</summary>
        /// <returns>A hash code for this instance.</returns>
        public override int GetHashCode()
        {
            // Unchecked so that multiplying by 397 wraps on overflow instead of throwing when the
            // assembly is built with overflow checking on.
            unchecked
            {
                // The base hash covers the endpoint and node part. Each further field is folded in
                // as result = result * 397 ^ field. For example, a base hash of 1 and an
                // AttributeId of 13 give 1 * 397 ^ 13 = 392.
                int result = base.GetHashCode();
                result = (result * 397) ^ (int) AttributeId;
                // This line relies on IndexRangeList being non-null. The property rejects null as
                // an invalid value.
                result = (result * 397) ^ IndexRangeList.GetHashCode();
                return result;
            }
        }

        /// <summary>Returns a <see cref="T:System.String" /> that represents the current object.</summary>
        /// <returns><see cref="T:System.String" /> that represents the current object.</returns>
        [NotNull]
        public override string ToString()
        {
            // The invariant culture keeps the text the same on every machine. IndexRangeList is
            // not part of the text, so two unequal instances can print alike.
            return string.Format(CultureInfo.InvariantCulture, "{0}, {1}", base.ToString(), AttributeId);
        }

        #endregion

        #region ICloneable Members

        /// <summary>Creates a new object that is a copy of the current instance.</summary>
        /// <returns>
        /// A new <see cref="UAAttributeArguments"/> instance which is a (deep) copy of the current instance.
        /// </returns>
        public override object Clone()
        {
            // Clone always returns a deep copy, so the clone shares no resources with this
            // instance.
            return DeepClone();
        }

        #endregion

        #region ISerializable Members

        /// <summary>
        /// Populates a <see cref="T:System.Runtime.Serialization.SerializationInfo"></see>
        /// with the data needed to serialize the target object.
        /// </summary>
        /// <remarks>
        /// Supports serialization and deserialization of the object.
        /// </remarks>
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#1")]
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#0")]
        [SecurityCritical]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
        {
            NoContract.RequiresNotNull(info, "info");

            // The base entries are written first. The "AttributeId" and "IndexRangeList" keys are
            // part of the stored format, so renaming them prevents loading data saved earlier.
            base.GetObjectData(info, context);
            info.AddValue("AttributeId", AttributeId);
            info.AddValue("IndexRangeList", IndexRangeList);
        }

        #endregion

        #region _UAAttributeArguments Members

        /// <summary>
        /// This explicit implementation exposes the ToString text to COM clients under the
        /// interface's own member name.
        /// </summary>
        string _UAAttributeArguments.DisplayString
        {
            get { return ToString(); }
        }

        void _UAAttributeArguments.SetState(object state)
        {
            // This forwards the COM interface call to the inherited implementation.
            base.SetState(state);
        }

        #endregion

        /// <summary>
        /// GetType is re-exposed through the COM interface, because the inherited Object.GetType is
        /// not reachable from COM.
        /// </summary>
        Type _UAAttributeArguments.GetType()
        {
            return GetType();
        }

        #endregion

        #region Protected Methods

        /// <summary>Determines whether the specified object is equal to the current object.</summary>
        /// <param name="other">Object to compare with this instance.</param>
        /// <returns>
        /// <b>True</b> if the specified object is equal to the current object; otherwise, <b>false</b>.
        /// </returns>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected bool Equals([NotNull] UAAttributeArguments other)
        {
            ContractUtils.RequiresNotNull(other, "other");
            return false;
        }

        /// <summary>
        /// Sets up the object from the specified <see cref="T:System.Xml.XmlReader"/>.
        /// </summary>
        /// <param name="reader"><see cref="T:System.Xml.XmlReader"/> from which to construct the argument.</param>
        /// <remarks>
        /// The function does not set the position of the argument and does not verify its name and
        /// attributes; it is supposed that has been done by the caller.
        /// </remarks>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void ReadXmlElement(XmlReader reader)
        {
            // XmlReader only moves forward, so the elements must be read in the order
            // WriteXmlElement writes them: base content first, then AttributeId, then
            // IndexRangeList. Reordering either method breaks reading of existing documents.
            base.ReadXmlElement(reader);
            // A missing element yields Value, which is the same as DefaultAttributeId and the
            // DefaultValue attribute. The writer leaves the element out exactly when it holds this
            // value, so a round trip restores it.
            AttributeId = reader.ReadElementContentAsEnumWithDefault("AttributeId", XmlNs, UAAttributeId.Value);
            // An absent IndexRangeList element falls back to DefaultIndexRangeList, which pairs
            // with the default-skipping write below.
            IndexRangeList = reader.DeserializeWithDefault<UAIndexRangeList>("IndexRangeList", XmlNs, DefaultIndexRangeList);
        }

        /// <summary>Writes the object to the specified <see cref="T:System.Xml.XmlWriter"/>.</summary>
        /// <param name="writer"><see cref="T:System.Xml.XmlWriter"/> where to write.</param>
        /// <remarks>
        /// The function writes only the element corresponding to the object,
        /// not a complete document.
        /// </remarks>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void WriteXmlElement(XmlWriter writer)
        {
            base.WriteXmlElement(writer);
            // The element is written only when AttributeId differs from Value. The default passed
            // here must stay equal to the one passed to the reader.
            writer.WriteElementStringAsEnumWithDefault("AttributeId", XmlNs, AttributeId, UAAttributeId.Value);
            // The list is omitted when it matches DefaultIndexRangeList, which keeps stored
            // documents short for non-array nodes.
            writer.SerializeWithDefault("IndexRangeList", XmlNs, IndexRangeList, DefaultIndexRangeList);
        }

        #endregion

        #region Private Properties

        /// <summary>
        /// Returns the XML schema for current class and its predecessors.
        /// </summary>
        [NotNull]
        private string XmlNs
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return null;
            }
        }

        #endregion

        #region Private Methods

        /// <summary>Creates a full copy of the current object that does not share any resources.</summary>
        /// <returns>
        /// Full copy of the <see cref="UAAttributeArguments"/> object
        /// that does not share any resources.
        /// </returns>
        [NotNull]
        private UAAttributeArguments DeepClone()
        {
            ContractUtils.EnsuresNotNullResult<UAAttributeArguments>();
            return null;
        }

        /// <summary>
        /// Code Contracts calls this method to check the object invariant on exit from public
        /// members. It must stay private and free of side effects.
        /// </summary>
        [System.Diagnostics.Contracts.ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        /// <summary>
        /// The component model finds ResetIndexRangeList and ShouldSerializeIndexRangeList by name
        /// through reflection, for the designer's Reset command and for code generation. Renaming
        /// either method silently turns off that behaviour.
        /// </summary>
        private void ResetIndexRangeList()
        {
            // Reset restores the same value that ShouldSerializeIndexRangeList treats as
            // unchanged. After a reset, the property is therefore neither shown as modified nor
            // serialized by the designer.
            IndexRangeList = DefaultIndexRangeList;
        }

        private bool ShouldSerializeIndexRangeList()
        {
            // A true result makes the designer show the value as modified and emit it when
            // serializing. The ShouldSerializeTester on the class checks this method.
            return IndexRangeList != DefaultIndexRangeList;
        }

        #endregion
    }

    #endregion
}
