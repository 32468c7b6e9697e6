using System;
using System.ComponentModel;
using System.Diagnostics.Contracts;
using System.Runtime.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Contracts;

namespace BriviNex.EasyOpc.UA
{
    #region Exported enums

    #endregion

    #region Exported classes

    /// <summary>
    /// Contains arguments for a Read method in the AlleRo.
    /// </summary>
    [Serializable]
    [Designable]
    public class UAReadArguments : UAAttributeArguments
    {
        #region Construction

        /// <summary>
        /// Constructor.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UAReadArguments()
        {
            // Gives ReadParameters its non-null default; the invariant below requires that.
            Construct();
        }

        /// <summary>
        /// Constructor with a specified operation arguments.
        /// </summary>
        /// <param name="operationArguments">Object to initialize base with.</param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UAReadArguments([NotNull] OperationArguments operationArguments)
            : base(operationArguments)
        {
            // Only the operation-level members come from the argument.
            ContractUtils.RequiresNotNull(operationArguments, nameof(operationArguments));
            Construct();
        }

        /// <summary>
        /// Constructor with specified attribute arguments.
        /// </summary>
        /// <param name="attributeArguments">Object to initialize base with.</param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UAReadArguments([NotNull] UAAttributeArguments attributeArguments)
            : base(attributeArguments)
        {
            // Endpoint, node and attribute data come from the argument.
            ContractUtils.RequiresNotNull(attributeArguments, nameof(attributeArguments));
            Construct();
        }

        /// <summary>
        /// Constructor with an initialization of all members.
        /// </summary>
        /// <param name="attributeArguments">Instance to initialize the base with.</param>
        /// <param name="readParameters">Instance with initialization value for the <see cref="ReadParameters"/></param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UAReadArguments([NotNull] UAAttributeArguments attributeArguments, [NotNull] UAReadParameters readParameters)
            : base(attributeArguments)
        {
            // Both arguments must be non-null; readParameters replaces any base value.
            ContractUtils.RequiresNotNull(attributeArguments, nameof(attributeArguments));
            ContractUtils.RequiresNotNull(readParameters, nameof(readParameters));
            // The instance passed in is assigned directly rather than copied here.
            ReadParameters = readParameters;
        }

        /// <summary>
        /// Constructor with specified read arguments.
        /// </summary>
        /// <param name="readArguments">Object to initialize base with.</param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UAReadArguments([NotNull] UAReadArguments readArguments)
            : base(readArguments)
        {
            // Copies through the base chain.
            ContractUtils.RequiresNotNull(readArguments, nameof(readArguments));
            ReadParameters = new UAReadParameters(readArguments.ReadParameters);
        }

        /// <summary>
        /// Convenience constructor with descriptors for OPC-UA endpoint and node.
        /// </summary>
        /// <param name="endpointDescriptor">OPC-UA endpoint descriptor to set base
        /// <see cref="UAArguments.EndpointDescriptor"/> with.</param>
        /// <param name="nodeDescriptor">OPC-UA node descriptor to set base <see cref="UAAttributeArguments.NodeDescriptor"/> with.</param>
        public UAReadArguments([NotNull] UAEndpointDescriptor endpointDescriptor,
            [NotNull] UANodeDescriptor nodeDescriptor)
            : this(endpointDescriptor, nodeDescriptor, UAAttributeId.Value)
        {
            // Chains with UAAttributeId.Value as the attribute to read.
            ContractUtils.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            ContractUtils.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
        }

        /// <summary>
        /// Convenience constructor with descriptors for OPC-UA endpoint and node.
        /// </summary>
        /// <param name="endpointDescriptor">OPC-UA endpoint descriptor to set base
        /// <see cref="UAArguments.EndpointDescriptor"/> with.</param>
        /// <param name="nodeDescriptor">OPC-UA node descriptor to set base <see cref="UAAttributeArguments.NodeDescriptor"/> with.</param>
        /// <param name="attributeId">The attribute to read.</param>
        public UAReadArguments([NotNull] UAEndpointDescriptor endpointDescriptor,
            [NotNull] UANodeDescriptor nodeDescriptor, UAAttributeId attributeId)
            : this(endpointDescriptor, nodeDescriptor, attributeId, new UAReadParameters())
        {
            // Chains with a fresh UAReadParameters so each instance has its own parameters object.
            ContractUtils.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            ContractUtils.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
        }

        /// <summary>
        /// Convenience constructor with descriptors for OPC-UA endpoint and node.
        /// </summary>
        /// <param name="endpointDescriptor">OPC-UA endpoint descriptor to set base
        /// <see cref="UAArguments.EndpointDescriptor"/> with.</param>
        /// <param name="nodeDescriptor">OPC-UA node descriptor to set base <see cref="UAAttributeArguments.NodeDescriptor"/> with.</param>
        /// <param name="attributeId">The attribute to read.</param>
        /// <param name="indexRangeList">Initialization value for the <see cref="UAAttributeArguments.IndexRangeList"/> property.</param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        public UAReadArguments([NotNull] UAEndpointDescriptor endpointDescriptor,
            [NotNull] UANodeDescriptor nodeDescriptor, UAAttributeId attributeId,
            [NotNull] UAIndexRangeList indexRangeList)
            : this(endpointDescriptor, nodeDescriptor, attributeId, indexRangeList, new UAReadParameters())
        {
            // The index range list must be non-null; read parameters default to a new instance.
            ContractUtils.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            ContractUtils.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
            ContractUtils.RequiresNotNull(indexRangeList, nameof(indexRangeList));
        }

        /// <summary>
        /// Convenience constructor with descriptors for OPC-UA endpoint and node.
        /// </summary>
        /// <param name="endpointDescriptor">OPC-UA endpoint descriptor to set base
        /// <see cref="UAArguments.EndpointDescriptor"/> with.</param>
        /// <param name="nodeDescriptor">OPC-UA node descriptor to set base <see cref="UAAttributeArguments.NodeDescriptor"/> with.</param>
        /// <param name="attributeId">The attribute to read.</param>
        /// <param name="readParameters">Initialization value for the <see cref="ReadParameters"/> property.</param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UAReadArguments([NotNull] UAEndpointDescriptor endpointDescriptor,
            [NotNull] UANodeDescriptor nodeDescriptor, UAAttributeId attributeId,
            [NotNull] UAReadParameters readParameters)
            : base(endpointDescriptor, nodeDescriptor, attributeId)
        {
            // The attribute id is a value type, so it needs no null check.
            ContractUtils.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            ContractUtils.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
            ContractUtils.RequiresNotNull(readParameters, nameof(readParameters));
            // Assigned after the base has set the endpoint, node and attribute.
            ReadParameters = readParameters;
        }

        /// <summary>
        /// Convenience constructor with descriptors for OPC-UA endpoint and node.
        /// </summary>
        /// <param name="endpointDescriptor">OPC-UA endpoint descriptor to set base
        /// <see cref="UAArguments.EndpointDescriptor"/> with.</param>
        /// <param name="nodeDescriptor">OPC-UA node descriptor to set base <see cref="UAAttributeArguments.NodeDescriptor"/> with.</param>
        /// <param name="attributeId">The attribute to read.</param>
        /// <param name="indexRangeList">Initialization value for the <see cref="UAAttributeArguments.IndexRangeList"/> property.</param>
        /// <param name="readParameters">Initialization value for the <see cref="ReadParameters"/> property.</param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UAReadArguments([NotNull] UAEndpointDescriptor endpointDescriptor,
            [NotNull] UANodeDescriptor nodeDescriptor, UAAttributeId attributeId,
            [NotNull] UAIndexRangeList indexRangeList, [NotNull] UAReadParameters readParameters)
            : base(endpointDescriptor, nodeDescriptor, attributeId, indexRangeList)
        {
            // All three reference arguments must be non-null before ReadParameters is assigned.
            ContractUtils.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            ContractUtils.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
            ContractUtils.RequiresNotNull(readParameters, nameof(readParameters));
            ContractUtils.RequiresNotNull(indexRangeList, nameof(indexRangeList));
            // The instance passed in is assigned as given.
            ReadParameters = readParameters;
        }

        /// <summary>
        /// Constructor with specified node arguments.
        /// </summary>
        /// <param name="nodeArguments">Object to initialize base with.</param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UAReadArguments([NotNull] UANodeArguments nodeArguments)
            : base(nodeArguments)
        {
            // Only node-level members come from the argument.
            ContractUtils.RequiresNotNull(nodeArguments, nameof(nodeArguments));
            Construct();
        }

        /// <summary>
        /// Constructor with an initialization of node arguments.
        /// </summary>
        /// <param name="nodeArguments">Instance to initialize the base with.</param>
        /// <param name="attributeId">The attribute to read.</param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UAReadArguments([NotNull] UANodeArguments nodeArguments, UAAttributeId attributeId)
            : base(nodeArguments, attributeId)
        {
            // Node members come from the argument; the attribute is given explicitly.
            ContractUtils.RequiresNotNull(nodeArguments, nameof(nodeArguments));
            Construct();
        }

        #endregion

        #region Operators

        /// <summary>Indicates whether two instances are equal.</summary>
        /// <param name="left">The first instance.</param>
        /// <param name="right">The second instance.</param>
        /// <returns>true if the two instances are equal, false otherwise.</returns>
        public static bool operator ==([CanBeNull] UAReadArguments left, [CanBeNull] UAReadArguments right)
        {
            // Null-aware; it dispatches to the virtual Equals when both sides are non-null.
            return Equals(left, right);
        }

        /// <summary>Indicates whether two instances are not equal.</summary>
        /// <param name="left">The first instance.</param>
        /// <param name="right">The second instance.</param>
        /// <returns>true if the two instances are not equal, false otherwise.</returns>
        public static bool operator !=([CanBeNull] UAReadArguments left, [CanBeNull] UAReadArguments right)
        {
            // Negation of ==.
            return !Equals(left, right);
        }

        #endregion

        #region Public methods

        #region Public properties, indexers

        /// <summary>
        /// Gets or sets the value of ReadParameters property.
        /// </summary>
        /// <value>Member of the OPC-UA read operation parameters.</value>
        [NotNull, Description("Contains parameters for OPC-UA read operations, such as the maximum age of the value.")]
        public UAReadParameters ReadParameters { get; [param: NotNull] set; }

        #endregion

        #region Public methods. Standard methods

        /// <summary>
        /// Determines whether the specified <see cref="Object" /> is equal to this instance.
        /// </summary>
        /// <param name="obj">The <see cref="Object" /> to be compared.</param>
        /// <returns>
        /// <c>true</c> if the specified <see cref="Object" /> is equal to this instance; otherwise, <c>false</c>.
        /// </returns>
        public override bool Equals(object obj)
        {
            // Null is never equal to an instance.
            if (ReferenceEquals(null, obj))
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            // An exact type match is required, so derived types compare as unequal.
            if (obj.GetType() != GetType())
                return false;
            // Safe cast, because the type was checked above.
            return Equals((UAReadArguments) obj);
        }

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        /// <returns>
        /// A hash code for the current <see cref="Object" />.
        /// </returns>
        public override int GetHashCode()
        {
            // Combines the base hash with the ReadParameters hash as base*397 XOR readHash.
            // Example: base 2 and readHash 5 give 794 ^ 5 = 799. ReadParameters must not be null
            // here.
            return base.GetHashCode()*397 ^ ReadParameters.GetHashCode();
        }

        /// <summary>Indicates whether the current object is equal to another object of the same type.</summary>
        /// <param name="other">The object to compare with the current object.</param>
        /// <returns>true if the current object is equal to the other parameter; otherwise, false.</returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected bool Equals([NotNull] UAReadArguments other)
        {
            // Reached from Equals(object) only after the null and type checks.
            ContractUtils.RequiresNotNull(other, nameof(other));
            // The comparison covers the base members and the read parameters.
            return base.Equals(other) && Equals(ReadParameters, other.ReadParameters);
        }

        #endregion

        #region Public methods. ISerializable Members

        #endregion

        #endregion

        #region Private and protected methods

        /// <summary>
        /// Called from the constructors that receive no read parameters.
        /// </summary>
        private void Construct()
        {
            // A fresh instance, so two arguments objects never share one read-parameters object
            // through this path.
            ReadParameters = new UAReadParameters();
        }

        /// <summary>
        /// Found by the Code Contracts rewriter through the attribute, not by a direct call.
        /// </summary>
        [UsedImplicitly]
        [ContractInvariantMethod]
        private void ObjectInvariant()
        {
            // ReadParameters must stay non-null after every public member.
            Contract.Invariant(ReadParameters != null);
        }

        #endregion
    }

    #endregion
}
