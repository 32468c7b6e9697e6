namespace BriviNex.EasyOpc.UA.Connectivity
{
    #region Using directives
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Diagnostics.Contracts;
    using System.Runtime.InteropServices;
    using System.Runtime.Serialization;
    using System.Xml;

    using BriviNex.BaseLib.Diagnostics.Contracts;
    using BriviNex.BaseLib.Runtime.Serialization;
    using BriviNex.BaseLib.Testing;
    using BriviNex.BaseLib.Xml;
    using BriviNex.EasyOpc.UA.Connectivity.Internal;
    #endregion

    /// <summary>
    /// Serializable object that describes attribute OPC UA point. Can be superset of attribute operation parameters,
    /// especially read attribute parameters.
    /// </summary>
    [Serializable]
    [CLSCompliant(true)]
    [ComVisible(false)]
    [DisplayName("OPC-UA Attribute Point")]
    [Instances("BriviNex.EasyOpcFactory.UA.Connectivity.UAAttributePointInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [System.Drawing.ToolboxBitmap(typeof(UAAttributePoint))]
    [TypeConverter(typeof(UAAttributePointTypeConverter))]
    public sealed class UAAttributePoint : UAPoint, IFormattable
    {
        /// <summary>
        /// Default attribute id value.
        /// </summary>
        public const UAAttributeId DefaultAttributeId = UAAttributeId.Value;

        /// <summary>
        /// Constructor.
        /// </summary>
        public UAAttributePoint()
            : this(UAEndpointDescriptor.Null, UANodeDescriptor.Null)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="endpointDescriptor"></param>
        /// <param name="nodeDescriptor"></param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public UAAttributePoint([JetBrains.Annotations.NotNull] UAEndpointDescriptor endpointDescriptor, [JetBrains.Annotations.NotNull] UANodeDescriptor nodeDescriptor)
            : this(endpointDescriptor, nodeDescriptor, UAAttributeId.Value)
        {
            // The chained constructor runs before this body, so these checks repeat ones already
            // made further down the chain. They state the contract of this overload for its own
            // callers.
            ContractUtils.RequiresNotNull(endpointDescriptor, "endpointDescriptor");
            ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="endpointDescriptor"></param>
        /// <param name="nodeDescriptor"></param>
        /// <param name="attributeId"></param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public UAAttributePoint([JetBrains.Annotations.NotNull] UAEndpointDescriptor endpointDescriptor, [JetBrains.Annotations.NotNull] UANodeDescriptor nodeDescriptor, UAAttributeId attributeId)
            : this(endpointDescriptor, nodeDescriptor, attributeId, DefaultIndexRangeList)
        {
            // The four-argument constructor has already checked both arguments by the time these
            // lines run.
            ContractUtils.RequiresNotNull(endpointDescriptor, "endpointDescriptor");
            ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="endpointDescriptor"></param>
        /// <param name="nodeDescriptor"></param>
        /// <param name="attributeId"></param>
        /// <param name="indexRangeList"></param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public UAAttributePoint([JetBrains.Annotations.NotNull] UAEndpointDescriptor endpointDescriptor, [JetBrains.Annotations.NotNull] UANodeDescriptor nodeDescriptor, UAAttributeId attributeId, [JetBrains.Annotations.NotNull] UAIndexRangeList indexRangeList)
            : base(endpointDescriptor)
        {
            // The base constructor has already stored endpointDescriptor at this point. Until the
            // assignments below, the fields hold the fresh defaults from their initializers, never
            // null.
            ContractUtils.RequiresNotNull(endpointDescriptor, "endpointDescriptor");
            ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");
            ContractUtils.RequiresNotNull(indexRangeList, "indexRangeList");
            // The arguments are stored as given. The copy constructor passes newly built instances
            // when a separate point is wanted.
            _nodeDescriptor = nodeDescriptor;
            _attributeId = attributeId;
            _indexRangeList = indexRangeList;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="attributePoint"></param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public UAAttributePoint([JetBrains.Annotations.NotNull] UAAttributePoint attributePoint)
            : this(
                new UAEndpointDescriptor(attributePoint.EndpointDescriptor),
                new UANodeDescriptor(attributePoint.NodeDescriptor),
                attributePoint.AttributeId,
                new UAIndexRangeList(attributePoint.IndexRangeList)
                )
        {
            // The chained call reads attributePoint's properties before this body runs. A null
            // argument therefore fails there with a NullReferenceException, and this check is not
            // reached.
            ContractUtils.RequiresNotNull(attributePoint, "attributePoint");
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        private UAAttributePoint([JetBrains.Annotations.NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // Constructor used by runtime serialization. Private is enough because the class is
            // sealed.
            ContractUtils.RequiresNotNull(info, "info");
            _nodeDescriptor = (UANodeDescriptor)info.GetValue("NodeDescriptor", typeof(UANodeDescriptor));
            _attributeId = (UAAttributeId)info.GetValue("AttributeId", typeof(UAAttributeId));
            _indexRangeList = (UAIndexRangeList)info.GetValue("IndexRangeList", typeof(UAIndexRangeList));
        }

        /// <summary>
        /// Describes the default index range list property value.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        public static UAIndexRangeList DefaultIndexRangeList
        {
            get
            {
                // Each read returns a new list, so points never share their default list.
                // ShouldSerializeIndexRangeList compares against a fresh instance every time.
                ContractUtils.EnsuresNotNullResult<UAIndexRangeList>();
                return new UAIndexRangeList();
            }
        }

        /// <summary>
        /// Describes the default node descriptor property value.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeDescriptor DefaultNodeDescriptor
        {
            get
            {
                // Each read returns a new descriptor, so no two points share a default node
                // descriptor.
                ContractUtils.EnsuresNotNullResult<UANodeDescriptor>();
                return new UANodeDescriptor();
            }
        }

        /// <summary>
        /// Determines whether two object instances are equal.  
        /// </summary>
        /// <param name="first">The first object to compare.</param>
        /// <param name="second">The second object to compare.</param>
        /// <returns>True if objects are equal, otherwise false.</returns>
        public static bool operator ==([JetBrains.Annotations.CanBeNull] UAAttributePoint first, [JetBrains.Annotations.CanBeNull] UAAttributePoint second)
        {
            // Checking ReferenceEquals first makes null == null true without touching either
            // operand.
            if (ReferenceEquals(first, second))
                return true;
            // Casting to object keeps these null tests from calling this operator again. One null
            // operand and one non-null operand give false.
            if ((object)first == null || (object)second == null)
                return false;
            // Binds to Equals(UAAttributePoint), which compares endpoint, node, attribute and
            // index ranges.
            return first.Equals(second);
        }

        /// <summary>
        /// Converts the attribute point to the arguments of an operation on the attribute (its endpoint and node
        /// descriptors, attribute and index ranges).
        /// </summary>
        /// <param name="attributePoint">The attribute point.</param>
        [JetBrains.Annotations.NotNull]
        public static explicit operator BriviNex.EasyOpc.UA.OperationModel.UAAttributeArguments([JetBrains.Annotations.NotNull] UAAttributePoint attributePoint)
        {
            if (attributePoint is null)
                throw new ArgumentNullException(nameof(attributePoint));
            return new BriviNex.EasyOpc.UA.OperationModel.UAAttributeArguments(attributePoint.EndpointDescriptor,
                attributePoint.NodeDescriptor, attributePoint.AttributeId, attributePoint.IndexRangeList);
        }

        /// <summary>
        /// Determines whether two object instances are not equal.  
        /// </summary>
        /// <param name="first">The first object to compare.</param>
        /// <param name="second">The second object to compare.</param>
        /// <returns>True if objects are not equal, otherwise false.</returns>
        public static bool operator !=([JetBrains.Annotations.CanBeNull] UAAttributePoint first, [JetBrains.Annotations.CanBeNull] UAAttributePoint second)
        {
            return !(first == second);
        }

        #region Designer-based serialization properties

        /// <summary>
        /// Gets or sets the OPC node descriptor.
        /// </summary>
        /// <exception cref="ArgumentNullException">Passed value is a null reference.</exception>
        [Description("Gets or sets the OPC node descriptor.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [System.ComponentModel.DataAnnotations.Display(AutoGenerateField = true, Order = 1002, ShortName = "Node Descriptor")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [JetBrains.Annotations.NotNull]
        [PropertyBehavior(true)]
        [ValidValues("BriviNex.EasyOpcFactory.UA.UANodeDescriptorInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [ValidValues(typeof(UANodeDescriptor))]
        public UANodeDescriptor NodeDescriptor
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<UANodeDescriptor>();
                return _nodeDescriptor;
            }
            set
            {
                // Null is rejected, so _nodeDescriptor stays non-null after every assignment.
                ContractUtils.RequiresNotNull(value, "value");
                _nodeDescriptor = value;
            }
        }

        /// <summary>
        /// Gets or sets the attribute id. Identifies an attribute of a node.
        /// </summary>
        [Description("Attribute Id. Identifies an attribute of a node.")]
        [DefaultValue(DefaultAttributeId)]
        [System.ComponentModel.DataAnnotations.Display(AutoGenerateField = true, Order = 1003, ShortName = "Attribute ID")]
        [PropertyBehavior(true)]
        [ValidValues(typeof(UAAttributeId))]
        public UAAttributeId AttributeId
        {
            get { return _attributeId; }
            // Any UAAttributeId value is accepted, including numbers that name no member of the
            // enum.
            set { _attributeId = value; }
        }

        /// <summary>
        /// Gets or sets the list with index ranges.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        [Category("Object")]
        [Description("List of index ranges for individual array dimensions.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly")]
        [RefreshProperties(RefreshProperties.All)]
        [System.ComponentModel.DataAnnotations.Display(AutoGenerateField = false, Order = 1004, ShortName = "Index Ranges")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [JetBrains.Annotations.NotNull]
        [PropertyBehavior(true)]
        [ValidValues("BriviNex.EasyOpcFactory.UA.UAIndexRangeListInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [ValidValues(typeof(UAIndexRangeList))]
        public UAIndexRangeList IndexRangeList
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<UAIndexRangeList>();
                return _indexRangeList;
            }
            set
            {
                // Same null rule as NodeDescriptor. RefreshProperties.All makes a property grid
                // re-read every property after this one changes.
                ContractUtils.RequiresNotNull(value, "value");
                _indexRangeList = value;
            }
        }

        #endregion


        #region Overrides of Object

        /// <summary>
        /// Determines whether the specified object is equal to the current instance.
        /// </summary>
        /// <param name="obj">The System.Object to compare with the current instance.</param>
        /// <returns>true if the specified System.Object is equal to the current instance; otherwise, false.</returns>
        public override bool Equals(object obj)
        {
            // This exact-type test matches the one in UAPoint.Equals. Because the class is sealed,
            // it only lets UAAttributePoint instances through.
            if (obj == null || GetType() != obj.GetType())
                return false;

            var other = (UAAttributePoint)obj;
            return Equals(other);
        }

        /// <summary>
        /// Determines whether the specified object is equal to the current instance.
        /// </summary>
        /// <param name="other">The System.Object to compare with the current instance.</param>
        /// <returns>true if the specified System.Object is equal to the current instance; otherwise, false.</returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
        public bool Equals([JetBrains.Annotations.CanBeNull] UAAttributePoint other)
        {
            // Uses the operator above, which casts to object for its null test, so this does not
            // recurse.
            if (other == null)
                return false;
            // base.Equals repeats the exact-type test and compares EndpointDescriptor. The other
            // three values are compared with their own types' == operators.
            return base.Equals(other)
                && other.NodeDescriptor == NodeDescriptor
                && other.AttributeId == AttributeId
                && other.IndexRangeList == IndexRangeList            ;
        }

        /// <summary>
        /// Gets a hash code for this instance.
        /// </summary>
        /// <returns>A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table.</returns>
        public override int GetHashCode()
        {
            // IndexRangeList is left out, so points that differ only in their ranges share a hash
            // code. Equal points still hash alike as long as each component's hash agrees with its
            // own equality.
            return base.GetHashCode() ^ NodeDescriptor.GetHashCode() ^ AttributeId.GetHashCode();
        }

        /// <summary>
        /// Returns text representation of the object.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // A null format gives the full form, with the endpoint in front.
            return ToString(null, null);
        }

        /// <summary>
        /// Returns a clone of the object.
        /// </summary>
        public override object Clone()
        {
            // Goes through the copy constructor, which builds new endpoint, node and range list
            // objects instead of sharing this point's.
            return DeepClone();
        }

        #endregion


        #region Implementation of IFormattable

        /// <summary>
        /// Returns text representation of the object.
        /// </summary>
        /// <returns></returns>
        public string ToString([JetBrains.Annotations.CanBeNull] string format, [JetBrains.Annotations.CanBeNull] IFormatProvider formatProvider)
        {
            // The attribute is shown only when it is not Value. With endpoint text E and node text
            // N, Value gives "E, N". Any other attribute A gives "E, N, A", where A is the enum
            // member name.
            string nodePartToString =
                AttributeId == UAAttributeId.Value ?
                    string.Format(formatProvider, "{0}", NodeDescriptor) :
                    string.Format(formatProvider, "{0}, {1}", NodeDescriptor, AttributeId);

            // Only the exact string "S" selects the short form without the endpoint. "s", null or
            // any other format gives the full form.
            if (format == "S")
                return nodePartToString;

            return string.Format(formatProvider, "{0}, {1}", EndpointDescriptor, nodePartToString);
        }

        #endregion


        #region Overrides of Info

        /// <summary>
        /// Populates a <c>SerializationInfo</c> with the data needed to serialize the target object.
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        [System.Security.SecurityCritical]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            NoContract.RequiresNotNull(info, "info");
            // The base writes its entries first. The three names below are the keys a reader of
            // this data has to use.
            base.GetObjectData(info, context);
            info.AddValue("NodeDescriptor", NodeDescriptor);
            info.AddValue("AttributeId", AttributeId);
            info.AddValue("IndexRangeList", IndexRangeList);
        }

        #endregion

        #region Implementation of IStringListSerializable

        /// <summary>
        /// Writes the object to a string list.
        /// </summary>
        /// <param name="stringList"></param>
        /// <param name="isLast"></param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public override void WriteStringList(IList<string> stringList, bool isLast)
        {
            // The string list form has no place for index ranges. A point with non-default ranges
            // therefore throws here instead of writing a list that drops them.
            if (ShouldSerializeIndexRangeList())
                throw new NotSupportedSerializationException();
            base.WriteStringList(stringList, isLast);
            // Trailing defaults are left out only in the last position. The node is still written
            // when a non-default attribute follows it, and it is then told it is not last.
            if (!isLast || NodeDescriptor != DefaultNodeDescriptor || AttributeId != DefaultAttributeId)
                NodeDescriptor.WriteStringList(stringList, isLast && AttributeId == DefaultAttributeId);
            // When this point is not last, a default attribute is written as an empty string so
            // that later entries keep their positions. Example: with isLast and every value at its
            // default, nothing is added. With isLast and a non-default attribute, the node (even a
            // default one) is written, followed by the attribute name.
            if (!isLast || AttributeId != DefaultAttributeId)
                stringList.Add(AttributeId != DefaultAttributeId ? AttributeId.ToString() : string.Empty);
        }

        /// <summary>
        /// Reads the object from an XML element.
        /// </summary>
        /// <param name="reader"></param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void ReadXmlElement(XmlReader reader)
        {
            // Elements are read in the order WriteXmlElement writes them: base first, then node,
            // attribute and index ranges. Keep the two methods in step.
            base.ReadXmlElement(reader);
            NodeDescriptor = reader.DeserializeWithDefault<UANodeDescriptor>("NodeDescriptor", XmlNs, DefaultNodeDescriptor);

            AttributeId = reader.ReadElementContentAsEnumWithDefault<UAAttributeId>("AttributeId", XmlNs, DefaultAttributeId);

            IndexRangeList = reader.DeserializeWithDefault<UAIndexRangeList>("IndexRangeList", XmlNs, DefaultIndexRangeList);
        }

        /// <summary>
        /// Writes object into an XML element.
        /// </summary>
        /// <param name="writer"></param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void WriteXmlElement(XmlWriter writer)
        {
            // Mirrors the order in ReadXmlElement. Each value is passed together with its default.
            base.WriteXmlElement(writer);

            writer.SerializeWithDefault("NodeDescriptor", XmlNs, NodeDescriptor, DefaultNodeDescriptor);
            writer.WriteElementStringAsEnumWithDefault("AttributeId", XmlNs, AttributeId, DefaultAttributeId);
            writer.SerializeWithDefault("IndexRangeList", XmlNs, IndexRangeList, DefaultIndexRangeList);
        }

        #endregion

        /// <summary>
        /// Gets the XML namespace.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        private string XmlNs
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return BriviNex.BaseLib.Utilities.Internal.ObjectUtilities.DataContractStaticNamespace(this);
            }
        }

        /// <summary>
        /// Returns a deep clone of the object.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        private UAAttributePoint DeepClone()
        {
            ContractUtils.EnsuresNotNullResult<UAAttributePoint>();
            return new UAAttributePoint(this);
        }

        #region Invariant

        /// <summary>
        /// Invariant contract.
        /// </summary>
        [ContractInvariantMethod]
        [JetBrains.Annotations.UsedImplicitly]
        private void ObjectInvariant()
        {
            // Both fields must stay non-null. The initializers, constructors and setters all keep
            // this rule.
            Contract.Invariant(_indexRangeList != null);
            Contract.Invariant(_nodeDescriptor != null);
        }

        #endregion


        #region Default value support

        /// <summary>
        /// Specifies to reset the property to its default value.
        /// </summary>
        private void ResetIndexRangeList()
        {
            // Designers and property grids find Reset and ShouldSerialize methods by name through
            // reflection, even when they are private. Renaming one silently turns off reset or
            // default detection for its property.
            IndexRangeList = DefaultIndexRangeList;
        }

        /// <summary>
        /// Specifies whether to serialize the property value (or considing it to be its default value).
        /// </summary>
        private bool ShouldSerializeIndexRangeList()
        {
            // WriteStringList also calls this to refuse non-default ranges. The comparison uses
            // the list type's != against a fresh default.
            return IndexRangeList != DefaultIndexRangeList;
        }

        /// <summary>
        /// Specifies to reset the property to its default value.
        /// </summary>
        private void ResetNodeDescriptor()
        {
            NodeDescriptor = DefaultNodeDescriptor;
        }

        /// <summary>
        /// Specifies whether to serialize the property value (or considing it to be its default value).
        /// </summary>
        private bool ShouldSerializeNodeDescriptor()
        {
            // Compares against a new default descriptor on every call.
            return NodeDescriptor != DefaultNodeDescriptor;
        }

        #endregion

        #region Private fields

        /// <summary>
        /// Field initializers run before any constructor body, including the base and serialization
        /// constructors, so these fields are never null, even while the base constructor runs.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private UAAttributeId _attributeId = DefaultAttributeId;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [JetBrains.Annotations.NotNull]
        private UAIndexRangeList _indexRangeList = DefaultIndexRangeList;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [JetBrains.Annotations.NotNull]
        private UANodeDescriptor _nodeDescriptor = DefaultNodeDescriptor;

        #endregion
    }
}
