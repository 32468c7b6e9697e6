using System;
using System.CodeDom;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Security;
using System.Security.Permissions;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Contracts;

namespace BriviNex.EasyOpc.UA
{
    /// <summary>
    /// <strong>Not described.</strong>
    /// </summary>
    [Serializable]
    [Designable]
    public class UAWriteArguments : UAWriteArgumentsBase
    {
        /// <summary>
        /// Zero-parameter constructor.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UAWriteArguments()
        {
            // Construct gives AttributeData a fresh empty instance, which satisfies the invariant
            // that AttributeData is never null.
            Construct();
        }

        /// <summary>
        /// Constructor with the related operation arguments.
        /// </summary>
        /// <param name="operationArguments">Operation arguments to copy. Cannot be null</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UAWriteArguments([NotNull] BriviNex.BaseLib.OperationArguments operationArguments)
            : base(operationArguments)
        {
            // The base constructor runs before this check, so a null argument reaches the base
            // first.
            ContractUtils.RequiresNotNull(operationArguments, "operationArguments");
            Construct();
        }

        /// <summary>
        /// Constructor with the related attribute arguments.
        /// </summary>
        /// <param name="attributeArguments">Attribute arguments to copy. Cannot be null</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UAWriteArguments([NotNull] UAAttributeArguments attributeArguments)
            : base(attributeArguments)
        {
            // The check runs after the base constructor has already received the argument.
            ContractUtils.RequiresNotNull(attributeArguments, "attributeArguments");
            Construct();
        }

        /// <summary>
        /// Constructor with the related attribute arguments, with auxiliary data.
        /// </summary>
        /// <param name="attributeArguments">Attribute arguments to copy. Cannot be null</param>
        /// <param name="attributeData">Auxiliary data.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UAWriteArguments([NotNull] UAAttributeArguments attributeArguments, [NotNull] UAAttributeData attributeData)
            : base(attributeArguments)
        {
            // The attribute data must be non-null, and it is stored in AttributeData.
            ContractUtils.RequiresNotNull(attributeArguments, "attributeArguments");
            ContractUtils.RequiresNotNull(attributeData, "attributeData");
            AttributeData = attributeData;
        }

        /// <summary>
        /// Constructor with the related attribute arguments, with auxiliary data and value type.
        /// </summary>
        /// <param name="attributeArguments">Attribute arguments to copy. Cannot be null</param>
        /// <param name="attributeData">Auxiliary data.</param>
        /// <param name="valueType">Value type. Can be null.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UAWriteArguments([NotNull] UAAttributeArguments attributeArguments, [NotNull] UAAttributeData attributeData, [CanBeNull] Type valueType)
            : base(attributeArguments, valueType)
        {
            // The value type may be null and is not checked. Only the attribute arguments and the
            // attribute data are required.
            ContractUtils.RequiresNotNull(attributeArguments, "attributeArguments");
            ContractUtils.RequiresNotNull(attributeData, "attributeData");
            AttributeData = attributeData;
        }

        /// <summary>
        /// Constructor with the related endpoint descriptor and node descriptor.
        /// </summary>
        /// <param name="endpointDescriptor">Endpoint descriptor to copy attributes from. Cannot be null.</param>
        /// <param name="nodeDescriptor">Node descriptor to copy attributes from. Cannot be null.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UAWriteArguments([NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor)
            : base(endpointDescriptor, nodeDescriptor)
        {
            // Both descriptors are checked only after the base constructor has already used them.
            ContractUtils.RequiresNotNull(endpointDescriptor, "endpointDescriptor");
            ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");
            Construct();
        }

        /// <summary>
        /// Constructor with the related endpoint descriptor, node descriptor and auxiliary data.
        /// </summary>
        /// <param name="endpointDescriptor">Endpoint descriptor to copy attributes from. Cannot be null.</param>
        /// <param name="nodeDescriptor">Node descriptor to copy attributes from. Cannot be null.</param>
        /// <param name="attributeData">Auxiliary data. Cannot be null.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UAWriteArguments([NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor, [NotNull] UAAttributeData attributeData)
            : base(endpointDescriptor, nodeDescriptor)
        {
            // All three arguments are required. The attribute data is checked even though only the
            // descriptors are passed on to the base constructor.
            ContractUtils.RequiresNotNull(endpointDescriptor, "endpointDescriptor");
            ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");
            ContractUtils.RequiresNotNull(attributeData, "attributeData");
            AttributeData = attributeData;
        }

        /// <summary>
        /// Constructor with the related endpoint descriptor, node descriptor and auxiliary data.
        /// </summary>
        /// <param name="endpointDescriptor">Endpoint descriptor to copy attributes from. Cannot be null.</param>
        /// <param name="nodeDescriptor">Node descriptor to copy attributes from. Cannot be null.</param>
        /// <param name="attributeData">Auxiliary data. Cannot be null.</param>
        /// <param name="valueType">Value type. Can be null.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UAWriteArguments([NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor, [NotNull] UAAttributeData attributeData, [CanBeNull] Type valueType)
            : base(endpointDescriptor, nodeDescriptor, valueType)
        {
            // The value type goes to the base constructor unchecked, since null is allowed for it.
            ContractUtils.RequiresNotNull(endpointDescriptor, "endpointDescriptor");
            ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");
            ContractUtils.RequiresNotNull(attributeData, "attributeData");
            AttributeData = attributeData;
        }

        /// <summary>
        /// Constructor with the related endpoint descriptor, node descriptor and value type code.
        /// </summary>
        /// <param name="endpointDescriptor">Endpoint descriptor to copy attributes from. Cannot be null.</param>
        /// <param name="nodeDescriptor">Node descriptor to copy attributes from. Cannot be null.</param>
        /// <param name="attributeData">Auxiliary data. Cannot be null.</param>
        /// <param name="valueTypeCode">TypeCode for the type of value to be read.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UAWriteArguments([NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor, [NotNull] UAAttributeData attributeData, TypeCode valueTypeCode)
            : base(endpointDescriptor, nodeDescriptor, valueTypeCode)
        {
            // The type code is a value type, so it cannot be null and needs no check.
            ContractUtils.RequiresNotNull(endpointDescriptor, "endpointDescriptor");
            ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");
            ContractUtils.RequiresNotNull(attributeData, "attributeData");
            AttributeData = attributeData;
        }

        /// <summary>
        /// Constructor with the related data.
        /// </summary>
        /// <param name="endpointDescriptor">Endpoint descriptor to copy attributes from. Cannot be null.</param>
        /// <param name="nodeDescriptor">Node descriptor to copy attributes from. Cannot be null.</param>
        /// <param name="attributeData">Auxiliary data. Cannot be null.</param>
        /// <param name="attributeId">Id of the attribute whose value should be written.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UAWriteArguments([NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor, [NotNull] UAAttributeData attributeData, UAAttributeId attributeId)
            : base(endpointDescriptor, nodeDescriptor, attributeId)
        {
            // The attribute id is an enum-like value passed to the base constructor without any
            // range check here.
            ContractUtils.RequiresNotNull(endpointDescriptor, "endpointDescriptor");
            ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");
            ContractUtils.RequiresNotNull(attributeData, "attributeData");
            AttributeData = attributeData;
        }

        /// <summary>
        /// Constructor with the related data.
        /// </summary>
        /// <param name="endpointDescriptor">Endpoint descriptor to copy attributes from. Cannot be null.</param>
        /// <param name="nodeDescriptor">Node descriptor to copy attributes from. Cannot be null.</param>
        /// <param name="attributeData">Auxiliary data. Cannot be null.</param>
        /// <param name="attributeId">Id of the attribute whose value should be read.</param>
        /// <param name="indexRangeList">The index range to read. Cannot be null.</param>
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UAWriteArguments([NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor, [NotNull] UAAttributeData attributeData,
            UAAttributeId attributeId, [NotNull] UAIndexRangeList indexRangeList)
            : base(endpointDescriptor, nodeDescriptor, attributeId, indexRangeList)
        {
            // The index range list is required in addition to the descriptors and the attribute
            // data.
            ContractUtils.RequiresNotNull(endpointDescriptor, "endpointDescriptor");
            ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");
            ContractUtils.RequiresNotNull(attributeData, "attributeData");
            ContractUtils.RequiresNotNull(indexRangeList, "indexRangeList");
            AttributeData = attributeData;
        }

        /// <summary>
        /// Constructor with the related data.
        /// </summary>
        /// <param name="endpointDescriptor">Endpoint descriptor to copy attributes from. Cannot be null.</param>
        /// <param name="nodeDescriptor">Node descriptor to copy attributes from. Cannot be null.</param>
        /// <param name="attributeData">Auxiliary data. Cannot be null.</param>
        /// <param name="indexRangeList">The index range to read. Cannot be null.</param>
        /// <remarks>
        /// <para>The attribute Value is used.</para>
        /// </remarks>
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UAWriteArguments([NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor, [NotNull] UAAttributeData attributeData, [NotNull] UAIndexRangeList indexRangeList)
            : base(endpointDescriptor, nodeDescriptor, indexRangeList)
        {
            // With no attribute id given, the remarks state that the Value attribute is used. The
            // index range list must still be non-null.
            ContractUtils.RequiresNotNull(endpointDescriptor, "endpointDescriptor");
            ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");
            ContractUtils.RequiresNotNull(attributeData, "attributeData");
            ContractUtils.RequiresNotNull(indexRangeList, "indexRangeList");
            AttributeData = attributeData;
        }

        /// <summary>
        /// Constructor with the related node arguments.
        /// </summary>
        /// <param name="nodeArguments">Node arguments to copy. Cannot be null</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UAWriteArguments([NotNull] UANodeArguments nodeArguments)
            : base(nodeArguments)
        {
            // Only the node arguments are required for this constructor.
            ContractUtils.RequiresNotNull(nodeArguments, "nodeArguments");
            Construct();
        }

        /// <summary>
        /// Constructor with the related node arguments and auxiliary data.
        /// </summary>
        /// <param name="nodeArguments">Node arguments to copy. Cannot be null</param>
        /// <param name="attributeData">Auxiliary data. Cannot be null.</param>
        /// <param name="valueType">Value type. Can be null.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UAWriteArguments([NotNull] UANodeArguments nodeArguments, [NotNull] UAAttributeData attributeData, [CanBeNull] Type valueType)
            : base(nodeArguments, valueType)
        {
            // The value type may be null. The node arguments and the attribute data must not be.
            ContractUtils.RequiresNotNull(nodeArguments, "nodeArguments");
            ContractUtils.RequiresNotNull(attributeData, "attributeData");
            AttributeData = attributeData;
        }

        /// <summary>
        /// Value copy constructor.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UAWriteArguments([NotNull] UAWriteArguments writeArguments)
            : base(writeArguments)
        {
            // This copy constructor forwards the source to the base constructor, and the null
            // check runs only after that call.
            ContractUtils.RequiresNotNull(writeArguments, "writeArguments");
            AttributeData = writeArguments.AttributeData;
        }

        /// <summary>
        /// Constructor with the related data.
        /// </summary>
        /// <param name="endpointDescriptor">Endpoint descriptor to copy attributes from. Cannot be null.</param>
        /// <param name="nodeDescriptor">Node descriptor to copy attributes from. Cannot be null.</param>
        /// <param name="attributeData">Auxiliary data. Cannot be null.</param>
        /// <param name="indexRangeList">The index range to read. Cannot be null.</param>
        /// <param name="valueType">Value type. Can be null.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        public UAWriteArguments([NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor, [NotNull] UAAttributeData attributeData,
            [NotNull] UAIndexRangeList indexRangeList, [CanBeNull] Type valueType)
            : base(endpointDescriptor, nodeDescriptor, indexRangeList, valueType)
        {
            // All four reference arguments are required. The value type is the only argument that
            // may be null.
            ContractUtils.RequiresNotNull(endpointDescriptor, "endpointDescriptor");
            ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");
            ContractUtils.RequiresNotNull(attributeData, "attributeData");
            ContractUtils.RequiresNotNull(indexRangeList, "indexRangeList");
            AttributeData = attributeData;
        }

        /// <summary>
        /// The auxudiary UA data.
        /// </summary>
        [NotNull]
        public UAAttributeData AttributeData { get; set; }

        /// <summary>
        /// Constructor with the related data.
        /// </summary>
        /// <param name="nodeArguments">Node arguments to copy. Cannot be null</param>
        /// <param name="attributeData">Auxiliary data. Cannot be null.</param>
        /// <param name="attributeId">Id of the attribute whose value should be read.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UAWriteArguments([NotNull] UANodeArguments nodeArguments, [NotNull] UAAttributeData attributeData, UAAttributeId attributeId)
            : base(nodeArguments, attributeId)
        {
            // The attribute id is passed on to the base constructor together with the node
            // arguments.
            ContractUtils.RequiresNotNull(nodeArguments, "nodeArguments");
            ContractUtils.RequiresNotNull(attributeData, "attributeData");
            AttributeData = attributeData;
        }

        #region Comparison Operators

        /// <summary>
        /// These operators compare by value through Equals, so two null references are equal and a
        /// null compared with an instance is not.
        /// </summary>
        public static bool operator ==([CanBeNull] UAWriteArguments left, [CanBeNull] UAWriteArguments right) { return (Equals(left, right)); }
        public static bool operator !=([CanBeNull] UAWriteArguments left, [CanBeNull] UAWriteArguments right) { return (!Equals(left, right)); }

        #endregion

        #region Type-Specific Methods

        /// <summary>
        /// Returns true if the given object is equal to these operation arguments.
        /// Overridden to perform a value comparison.
        /// </summary>
        public override bool Equals(Object obj)
        {
            if (ReferenceEquals(null, obj))
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            // The exact runtime types must match, so an instance of a derived type never equals a
            // plain UAWriteArguments instance. This keeps Equals symmetric.
            if (obj.GetType() != GetType())
                return false;
            return Equals((UAWriteArguments) obj);
        }

        /// <summary>
        /// Serves as a hash function.
        /// Overridden for consistency with the override of Equals method.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                // GetHashCode is called on AttributeData without a null guard, so it relies on the
                // invariant that AttributeData is non-null. The unchecked block lets the
                // multiplication by 397 wrap on overflow.
                return (base.GetHashCode()*397) ^ AttributeData.GetHashCode();
            }
        }

        #endregion

        #region Private and Protected Methods

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected bool Equals([NotNull] UAWriteArguments other)
        {
            ContractUtils.RequiresNotNull(other, "other");
            // Both the base arguments and the attribute data must match. AttributeData is compared
            // through the static Equals, which dispatches to the instance Equals.
            return
                base.Equals(other) &&
                Equals(AttributeData, other.AttributeData);
        }

        private void Construct()
        {
            // Creating the attribute data here establishes the invariant that AttributeData is
            // never null for the constructors that receive no attribute data.
            AttributeData = new UAAttributeData();
        }

        #endregion

        #region Object Invariant

        /// <summary>
        /// Code Contracts discovers this method through the ContractInvariantMethod attribute and
        /// never calls it directly. UsedImplicitly keeps analyzers from reporting it as unused.
        /// </summary>
        [UsedImplicitly]
        [ContractInvariantMethod]
        private void ObjectInvariant()
        {
            // This invariant is checked after each public member when runtime contract checking is
            // enabled. It also covers the public AttributeData setter, so assigning null violates
            // it.
            Contract.Invariant(AttributeData != null);
        }

        #endregion
    }
}
