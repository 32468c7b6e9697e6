#region Using Directives

using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Globalization;
using System.Runtime.Serialization;
using System.Security.Permissions;

using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Contracts;

#endregion

namespace BriviNex.EasyOpc.UA
{
    /// <summary>
    /// Encapsulates arguments for a general attribute operation.
    /// </summary>
    [Serializable]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [Designable]
    public class UAAttributeArguments : UANodeArguments
    {
        #region Constants

        /// <summary>
        /// Default value of the <see cref="AttributeId"/> property.
        /// </summary>
        public const UAAttributeId DefaultAttributeId = UAAttributeId.Value;

        #endregion

        #region Construction

        /// <summary>
        /// Default constructor.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UAAttributeArguments()
        {
            // Both the attribute and the index range list get their defaults here, so a
            // default-constructed instance never holds a null IndexRangeList and so meets the
            // invariant that the designer and the hash code rely on.
            Construct();
        }

        /// <summary>
        /// Constructor BM.
        /// </summary>
        /// <param name="endpointDescriptor">Endpoint descriptor.</param>
        /// <param name="nodeDescriptor">Node descriptor.</param>
        ///
        public UAAttributeArguments([NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor) :

            this(endpointDescriptor, nodeDescriptor, DefaultAttributeId)

        {
            // These checks run only after the chained constructor has already checked the same
            // arguments, so a null descriptor is rejected there first and these lines repeat the
            // precondition for the contract tools.
            ContractUtils.RequiresNotNull(endpointDescriptor, "endpointDescriptor");
            ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");
            Contract.EndContractBlock();
        }

        /// <summary>
        /// Constructor BM.
        /// </summary>
        /// <param name="endpointDescriptor">Endpoint descriptor.</param>
        /// <param name="nodeDescriptor">Node descriptor.</param>
        /// <param name="attributeId">Attribute Id.</param>
        ///
        public UAAttributeArguments([NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor,
            UAAttributeId attributeId) :

            this(endpointDescriptor, nodeDescriptor, attributeId, UAIndexRangeList.Empty)

        {
            ContractUtils.RequiresNotNull(endpointDescriptor, "endpointDescriptor");
            ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");
            Contract.EndContractBlock();
        }

        /// <summary>
        /// Constructor BM.
        /// </summary>
        /// <param name="endpointDescriptor">Endpoint descriptor.</param>
        /// <param name="nodeDescriptor">Node descriptor.</param>
        /// <param name="attributeId">Attribute Id.</param>
        /// <param name="indexRangeList">Index range list.</param>
        ///
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        public UAAttributeArguments([NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor,
            UAAttributeId attributeId, [NotNull] UAIndexRangeList indexRangeList) : base(endpointDescriptor, nodeDescriptor)
        {
            // The base constructor runs before these checks, so a null descriptor reaches the base
            // first and this check only restates the precondition for this overload.
            ContractUtils.RequiresNotNull(endpointDescriptor, "endpointDescriptor");
            ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");
            ContractUtils.RequiresNotNull(indexRangeList, "indexRangeList");
            Contract.EndContractBlock();
            // The attribute is assigned explicitly here, unlike the nodeArguments and
            // operationArguments constructors, which take both values from Construct.
            AttributeId = attributeId;
            IndexRangeList = indexRangeList;
        }

        /// <summary>
        /// Constructor BM.
        /// </summary>
        /// <param name="endpointDescriptor">Endpoint descriptor.</param>
        /// <param name="nodeDescriptor">Node descriptor.</param>
        /// <param name="indexRangeList">Index range list.</param>
        ///
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UAAttributeArguments([NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor,
            [NotNull] UAIndexRangeList indexRangeList) : base(endpointDescriptor, nodeDescriptor)
        {
            ContractUtils.RequiresNotNull(endpointDescriptor, "endpointDescriptor");
            ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");
            ContractUtils.RequiresNotNull(indexRangeList, "indexRangeList");
            Contract.EndContractBlock();
            // With no attribute given, the Value attribute is used, the same default the designer
            // shows through DefaultValue.
            AttributeId = DefaultAttributeId;
            IndexRangeList = indexRangeList;
        }

        /// <summary>
        /// Constructor that takes a state parameter.
        /// </summary>
        /// <param name="endpointDescriptor">Endpoint descriptor.</param>
        /// <param name="nodeDescriptor">Node descriptor.</param>
        /// <param name="state">State object.</param>
        ///
        public UAAttributeArguments([CanBeNull] object state, [NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor) :
            this(state, endpointDescriptor, nodeDescriptor, DefaultAttributeId)
        {
            ContractUtils.RequiresNotNull(endpointDescriptor, "endpointDescriptor");
            ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");
            Contract.EndContractBlock();
        }

        /// <summary>
        /// Constructor that takes a state parameter.
        /// </summary>
        /// <param name="endpointDescriptor">Endpoint descriptor.</param>
        /// <param name="nodeDescriptor">Node descriptor.</param>
        /// <param name="state">State object.</param>
        /// <param name="attributeId">Attribute Id.</param>
        ///
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UAAttributeArguments([CanBeNull] object state, [NotNull] UAEndpointDescriptor endpointDescriptor,
            [NotNull] UANodeDescriptor nodeDescriptor, UAAttributeId attributeId) : base(state, endpointDescriptor, nodeDescriptor)
        {
            ContractUtils.RequiresNotNull(endpointDescriptor, "endpointDescriptor");
            ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");
            Contract.EndContractBlock();
            AttributeId = attributeId;
            // With no ranges given, the empty list stands in for null, so the hash code and
            // comparisons can use IndexRangeList without null checks.
            IndexRangeList = UAIndexRangeList.Empty;
        }

        /// <summary>
        /// Constructor that takes a state parameter.
        /// </summary>
        /// <param name="endpointDescriptor">Endpoint descriptor.</param>
        /// <param name="nodeDescriptor">Node descriptor.</param>
        /// <param name="state">State object.</param>
        /// <param name="attributeId">Attribute Id.</param>
        /// <param name="indexRangeList">Index range list.</param>
        ///
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        public UAAttributeArguments([CanBeNull] object state, [NotNull] UAEndpointDescriptor endpointDescriptor,
            [NotNull] UANodeDescriptor nodeDescriptor, UAAttributeId attributeId,
            [NotNull] UAIndexRangeList indexRangeList) : base(state, endpointDescriptor, nodeDescriptor)
        {
            ContractUtils.RequiresNotNull(endpointDescriptor, "endpointDescriptor");
            ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");
            ContractUtils.RequiresNotNull(indexRangeList, "indexRangeList");
            Contract.EndContractBlock();
            AttributeId = attributeId;
            IndexRangeList = indexRangeList;
        }

        /// <summary>
        /// Constructor that takes a state parameter.
        /// </summary>
        /// <param name="endpointDescriptor">Endpoint descriptor.</param>
        /// <param name="nodeDescriptor">Node descriptor.</param>
        /// <param name="state">State object.</param>
        /// <param name="indexRangeList">Index range list.</param>
        ///
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        public UAAttributeArguments([CanBeNull] object state, [NotNull] UAEndpointDescriptor endpointDescriptor,
            [NotNull] UANodeDescriptor nodeDescriptor, [NotNull] UAIndexRangeList indexRangeList) :
            base(state, endpointDescriptor, nodeDescriptor)
        {
            ContractUtils.RequiresNotNull(endpointDescriptor, "endpointDescriptor");
            ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");
            ContractUtils.RequiresNotNull(indexRangeList, "indexRangeList");
            Contract.EndContractBlock();
            AttributeId = DefaultAttributeId;
            IndexRangeList = indexRangeList;
        }

        /// <summary>
        /// Constructor that takes another "attribute" arguments object.
        /// </summary>
        /// <param name="attributeArguments">Attribute arguments to use.</param>
        ///
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UAAttributeArguments([NotNull] UAAttributeArguments attributeArguments) :
            base(attributeArguments)
        {
            // Both values are taken from the source as they are, so the copy shares the same
            // IndexRangeList instance, and a change made to that list through one object shows in
            // the other.
            ContractUtils.RequiresNotNull(attributeArguments, "attributeArguments");
            Contract.EndContractBlock();
            AttributeId = attributeArguments.AttributeId;
            IndexRangeList = attributeArguments.IndexRangeList;
        }

        /// <summary>
        /// Constructor that takes another arguments object.
        /// </summary>
        /// <param name="nodeArguments">Arguments object to use.</param>
        /// 
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UAAttributeArguments([NotNull] UANodeArguments nodeArguments) :
            base(nodeArguments)
        {
            ContractUtils.RequiresNotNull(nodeArguments, "nodeArguments");
            Contract.EndContractBlock();
            // The node-level data comes from the base copy, but the attribute settings are reset
            // to their defaults, because a plain node arguments object does not carry them.
            Construct();
        }

        /// <summary>
        /// Constructor that takes another arguments object and attribute Id.
        /// </summary>
        /// <param name="nodeArguments">Arguments object to use.</param>
        /// <param name="attributeId">Attribute Id.</param>
        /// 
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UAAttributeArguments([NotNull] UANodeArguments nodeArguments, UAAttributeId attributeId) :

            base(nodeArguments)
        {
            ContractUtils.RequiresNotNull(nodeArguments, "nodeArguments");
            Contract.EndContractBlock();
            AttributeId = attributeId;
            // An attribute given without ranges means the whole value, expressed as the empty
            // list.
            IndexRangeList = UAIndexRangeList.Empty;
        }

        /// <summary>
        /// Constructor that takes another arguments object, attribute Id, and index range list.
        /// </summary>
        /// <param name="nodeArguments">Arguments object to use.</param>
        /// <param name="attributeId">Attribute Id.</param>
        /// <param name="indexRangeList">Index range list.</param>
        /// 
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UAAttributeArguments([NotNull] UANodeArguments nodeArguments, UAAttributeId attributeId,
            [NotNull] UAIndexRangeList indexRangeList) :

            base(nodeArguments)
        {
            ContractUtils.RequiresNotNull(nodeArguments, "nodeArguments");
            ContractUtils.RequiresNotNull(indexRangeList, "indexRangeList");
            Contract.EndContractBlock();
            AttributeId = attributeId;
            IndexRangeList = indexRangeList;
        }

        /// <summary>
        /// Constructor that takes another arguments object.
        /// </summary>
        /// <param name="operationArguments">Arguments object to use.</param>
        /// 
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UAAttributeArguments([NotNull] OperationArguments operationArguments) :
            base(operationArguments)
        {
            ContractUtils.RequiresNotNull(operationArguments, "operationArguments");
            Contract.EndContractBlock();
            // Only the operation-level data comes from operationArguments, and the attribute
            // settings start at their defaults.
            Construct();
        }

        #endregion

        #region Public Operators

        /// <summary>
        /// Equals operator.
        /// </summary>
        /// <param name="left">Left operand.</param>
        /// <param name="right">Right operand.</param>
        /// <returns>Operator result.</returns>
        public static bool operator ==([CanBeNull] UAAttributeArguments left, [CanBeNull] UAAttributeArguments right)
        {
            // This calls static object.Equals, which returns true when both operands are null,
            // false when exactly one is null, and otherwise defers to the virtual Equals(object),
            // so a derived type's comparison rules apply.
            return Equals(left, right);
        }

        /// <summary>
        /// Not equals operator.
        /// </summary>
        /// <param name="left">Left operand.</param>
        /// <param name="right">Right operand.</param>
        /// <returns>Operator result.</returns>
        public static bool operator !=([CanBeNull] UAAttributeArguments left, [CanBeNull] UAAttributeArguments right)
        {
            // This negates the same static comparison, so == and != always give opposite results.
            return !Equals(left, right);
        }

        #endregion

        #region Private/Protected Construction

        /// <summary>
        /// Deserialization constructor.
        /// </summary>
        /// <param name="info">Serialization info.</param>
        /// <param name="context">Streaming context.</param>
        ///
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected UAAttributeArguments([NotNull] SerializationInfo info, StreamingContext context) :
            base(info, context)
        {
            ContractUtils.RequiresNotNull(info, "info");
            Contract.EndContractBlock();
            // The attribute is stored as its integer value and cast back here, so renumbering
            // UAAttributeId members would change what older serialized data turns into.
            AttributeId = (UAAttributeId) info.GetInt32("AttributeId");
            // No null fallback is applied here, so a stream that stored a null list yields a null
            // IndexRangeList and breaks the invariant.
            IndexRangeList = (UAIndexRangeList) info.GetValue("IndexRangeList", typeof(UAIndexRangeList));
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Attribute Id. Identifies an attribute of a node.
        /// </summary>
        [RefreshProperties(RefreshProperties.All)]
        [Category("Object")]
        [Description("Attribute Id. Identifies an attribute of a node.")]
        [DefaultValue(DefaultAttributeId)]
        public UAAttributeId AttributeId { get; set; }

        /// <summary>
        /// List of index ranges for individual array dimensions.
        /// </summary>
        [RefreshProperties(RefreshProperties.All)]
        [Category("Object")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly")]
        [Description("List of index ranges for individual array dimensions.")]
        [NotNull]
        public UAIndexRangeList IndexRangeList { get; set; }

        #endregion

        #region Object

        /// <summary>
        /// Determines whether the specified <see cref="System.Object" /> is equal to this instance.
        /// </summary>
        /// <param name="obj">The <see cref="System.Object" /> to compare with this instance.</param>
        /// <returns>
        /// <b>true</b> if the specified <see cref="System.Object" /> is equal to this instance;
        /// otherwise, <b>false</b>.
        /// </returns>
        public override bool Equals(object obj)
        {
            // A null argument is never equal to an instance.
            if (ReferenceEquals(null, obj))
            {
                return false;
            }
            if (ReferenceEquals(this, obj))
            {
                return true;
            }
            // Exact type matching keeps the comparison symmetric, so a base instance never equals
            // a derived one with the same base fields, even when called from the other side.
            if (obj.GetType() != GetType())
            {
                return false;
            }
            return Equals((UAAttributeArguments)obj);
        }

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>
        /// A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table.
        /// </returns>
        public override int GetHashCode()
        {
            // Multiplication by 397 may overflow, and unchecked lets it wrap instead of throwing
            // even in checked builds.
            unchecked
            {
                var result = base.GetHashCode();
                // Each field is folded in as result * 397 XOR field; for example, a base hash of 1
                // and an attribute value of 13 give 397 ^ 13 = 392.
                result = (result * 397) ^ (int)AttributeId;
                // Hashing the list requires a non-null IndexRangeList, which the invariant
                // promises.
                result = (result * 397) ^ IndexRangeList.GetHashCode();
                return result;
            }
        }

        /// <summary>
        /// Returns a string that represents this instance.
        /// </summary>
        /// <returns>A <see cref="string"/> that represents this instance.</returns>
        [NotNull]
        public override string ToString()
        {
            // Only the attribute is added to the base text, and the index ranges do not appear in
            // the result.
            return string.Format(CultureInfo.InvariantCulture, "{0}, {1}", base.ToString(), AttributeId);
        }

        #endregion

        #region ISerializable

        /// <summary>
        /// Serialization.
        /// </summary>
        /// <param name="info">Serialization info.</param>
        /// <param name="context">Streaming context.</param>
        ///
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
        public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
        {
            // The base fields are written first, under their own names, and the keys here must
            // match those read by the deserialization constructor.
            base.GetObjectData(info, context);
            info.AddValue("AttributeId", AttributeId);
            info.AddValue("IndexRangeList", IndexRangeList);
        }

        #endregion

        #region Implementation

        /// <summary>
        /// Determines whether the specified <see cref="UAAttributeArguments" /> is equal to this instance.
        /// </summary>
        /// <param name="other">Object to compare with.</param>
        /// <returns><b>true</b> if the specified object is equal to this instance; otherwise, <b>false</b>.</returns>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected bool Equals([NotNull] UAAttributeArguments other)
        {
            ContractUtils.RequiresNotNull(other, "other");
            Contract.EndContractBlock();
            // Equality compares the base fields, the attribute and the list's own Equals, which
            // matches the fields used in GetHashCode.
            return base.Equals(other) &&
                   (AttributeId == other.AttributeId) &&
                   Equals(IndexRangeList, other.IndexRangeList);
        }

        /// <summary>
        /// This sets the shared defaults, so the invariant holds for every constructor that has no
        /// explicit values.
        /// </summary>
        private void Construct()
        {
            AttributeId = DefaultAttributeId;
            IndexRangeList = UAIndexRangeList.Empty;
        }

        [UsedImplicitly]
        [ContractInvariantMethod]
        private void ObjectInvariant()
        {
            // The contract tools check this after every public member, so assigning null to
            // IndexRangeList violates it.
            Contract.Invariant(IndexRangeList != null);
        }
        #endregion
    }
}
