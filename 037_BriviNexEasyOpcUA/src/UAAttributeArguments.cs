using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing.Design;
using System.Globalization;
using System.Runtime.Serialization;
using System.Security.Permissions;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;

namespace BriviNex.EasyOpc.UA
{
    /// <summary>
    /// Arguments of a UA operation that accesses an attribute of a UA node.
    /// </summary>
    [Serializable]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [Designable]
    public class UAAttributeArguments : UANodeArguments
    {
        #region Constants and Fields

        /// <summary>
        /// Default attribute identifier.
        /// </summary>
        public const UAAttributeId DefaultAttributeId = UAAttributeId.Value;

        #endregion

        #region Public Constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UAAttributeArguments()
        {
            // Sets the value attribute and an empty index range list, so the list is never null,
            // which the property setter requires.
            Construct();
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="endpointDescriptor">Designates the UA endpoint.</param>
        /// <param name="nodeDescriptor">Describes the UA node.</param>
        public UAAttributeArguments(UAEndpointDescriptor endpointDescriptor, UANodeDescriptor nodeDescriptor)
            : this(endpointDescriptor, nodeDescriptor, DefaultAttributeId)
        {
            Contract.Requires<ArgumentNullException>(endpointDescriptor != null, "endpointDescriptor");
            Contract.Requires<ArgumentNullException>(nodeDescriptor != null, "nodeDescriptor");
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="endpointDescriptor">Designates the UA endpoint.</param>
        /// <param name="nodeDescriptor">Describes the UA node.</param>
        /// <param name="attributeId">Attribute identifier. Identifies an attribute of a node.</param>
        /// <param name="indexRangeList">List of index ranges for individual array dimensions.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        public UAAttributeArguments(UAEndpointDescriptor endpointDescriptor, UANodeDescriptor nodeDescriptor,
            UAAttributeId attributeId, UAIndexRangeList indexRangeList)
            : base(endpointDescriptor, nodeDescriptor)
        {
            Contract.Requires<ArgumentNullException>(endpointDescriptor != null, "endpointDescriptor");
            Contract.Requires<ArgumentNullException>(nodeDescriptor != null, "nodeDescriptor");
            Contract.Requires<ArgumentNullException>(indexRangeList != null, "indexRangeList");

            AttributeId = attributeId;
            IndexRangeList = indexRangeList;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="endpointDescriptor">Designates the UA endpoint.</param>
        /// <param name="nodeDescriptor">Describes the UA node.</param>
        /// <param name="indexRangeList">List of index ranges for individual array dimensions.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        public UAAttributeArguments(UAEndpointDescriptor endpointDescriptor, UANodeDescriptor nodeDescriptor,
            UAIndexRangeList indexRangeList)
            : base(endpointDescriptor, nodeDescriptor)
        {
            Contract.Requires<ArgumentNullException>(endpointDescriptor != null, "endpointDescriptor");
            Contract.Requires<ArgumentNullException>(nodeDescriptor != null, "nodeDescriptor");
            Contract.Requires<ArgumentNullException>(indexRangeList != null, "indexRangeList");

            AttributeId = DefaultAttributeId;
            IndexRangeList = indexRangeList;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="state">The user-defined state associated with an operation.</param>
        /// <param name="endpointDescriptor">Designates the UA endpoint.</param>
        /// <param name="nodeDescriptor">Describes the UA node.</param>
        public UAAttributeArguments(object state, UAEndpointDescriptor endpointDescriptor, UANodeDescriptor nodeDescriptor)
            : this(state, endpointDescriptor, nodeDescriptor, DefaultAttributeId)
        {
            Contract.Requires<ArgumentNullException>(endpointDescriptor != null, "endpointDescriptor");
            Contract.Requires<ArgumentNullException>(nodeDescriptor != null, "nodeDescriptor");
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="state">The user-defined state associated with an operation.</param>
        /// <param name="endpointDescriptor">Designates the UA endpoint.</param>
        /// <param name="nodeDescriptor">Describes the UA node.</param>
        /// <param name="attributeId">Attribute identifier. Identifies an attribute of a node.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UAAttributeArguments(object state, UAEndpointDescriptor endpointDescriptor, UANodeDescriptor nodeDescriptor, UAAttributeId attributeId)
            : base(state, endpointDescriptor, nodeDescriptor)
        {
            Contract.Requires<ArgumentNullException>(endpointDescriptor != null, "endpointDescriptor");
            Contract.Requires<ArgumentNullException>(nodeDescriptor != null, "nodeDescriptor");

            AttributeId = attributeId;
            IndexRangeList = UAIndexRangeList.Empty;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="state">The user-defined state associated with an operation.</param>
        /// <param name="endpointDescriptor">Designates the UA endpoint.</param>
        /// <param name="nodeDescriptor">Describes the UA node.</param>
        /// <param name="attributeId">Attribute identifier. Identifies an attribute of a node.</param>
        /// <param name="indexRangeList">List of index ranges for individual array dimensions.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        public UAAttributeArguments(object state, UAEndpointDescriptor endpointDescriptor, UANodeDescriptor nodeDescriptor,
            UAAttributeId attributeId, UAIndexRangeList indexRangeList)
            : base(state, endpointDescriptor, nodeDescriptor)
        {
            Contract.Requires<ArgumentNullException>(endpointDescriptor != null, "endpointDescriptor");
            Contract.Requires<ArgumentNullException>(nodeDescriptor != null, "nodeDescriptor");
            Contract.Requires<ArgumentNullException>(indexRangeList != null, "indexRangeList");

            AttributeId = attributeId;
            IndexRangeList = indexRangeList;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="state">The user-defined state associated with an operation.</param>
        /// <param name="endpointDescriptor">Designates the UA endpoint.</param>
        /// <param name="nodeDescriptor">Describes the UA node.</param>
        /// <param name="indexRangeList">List of index ranges for individual array dimensions.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        public UAAttributeArguments(object state, UAEndpointDescriptor endpointDescriptor, UANodeDescriptor nodeDescriptor,
            UAIndexRangeList indexRangeList)
            : base(state, endpointDescriptor, nodeDescriptor)
        {
            Contract.Requires<ArgumentNullException>(endpointDescriptor != null, "endpointDescriptor");
            Contract.Requires<ArgumentNullException>(nodeDescriptor != null, "nodeDescriptor");
            Contract.Requires<ArgumentNullException>(indexRangeList != null, "indexRangeList");

            AttributeId = DefaultAttributeId;
            IndexRangeList = indexRangeList;
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="attributeArguments">Another instance of the object to copy from.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public UAAttributeArguments(UAAttributeArguments attributeArguments)
            : base(attributeArguments)
        {
            // The index range list is copied into a new instance, so later edits to either
            // object's list do not reach the other. The attribute identifier is a value type and
            // is copied directly.
            Contract.Requires<ArgumentNullException>(attributeArguments != null, "attributeArguments");

            AttributeId = attributeArguments.AttributeId;
            IndexRangeList = new UAIndexRangeList(attributeArguments.IndexRangeList);
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="nodeArguments">Another instance of the object to copy from.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UAAttributeArguments(UANodeArguments nodeArguments)
            : base(nodeArguments)
        {
            // Only the endpoint, node and state come from the source; the attribute identifier and
            // index range list return to their defaults.
            Contract.Requires<ArgumentNullException>(nodeArguments != null, "nodeArguments");

            Construct();
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="nodeArguments">Another instance of the object to copy from.</param>
        /// <param name="attributeId">Attribute identifier. Identifies an attribute of a node.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UAAttributeArguments(UANodeArguments nodeArguments, UAAttributeId attributeId)
            : base(nodeArguments)
        {
            Contract.Requires<ArgumentNullException>(nodeArguments != null, "nodeArguments");

            // The node is taken from the source; the index range list starts empty because none is
            // given.
            AttributeId = attributeId;
            IndexRangeList = UAIndexRangeList.Empty;
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="nodeArguments">Another instance of the object to copy from.</param>
        /// <param name="attributeId">Attribute identifier. Identifies an attribute of a node.</param>
        /// <param name="indexRangeList">List of index ranges for individual array dimensions.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        public UAAttributeArguments(UANodeArguments nodeArguments, UAAttributeId attributeId, UAIndexRangeList indexRangeList)
            : base(nodeArguments)
        {
            Contract.Requires<ArgumentNullException>(nodeArguments != null, "nodeArguments");
            Contract.Requires<ArgumentNullException>(indexRangeList != null, "indexRangeList");

            AttributeId = attributeId;
            // The given list is stored as is, not copied, so later changes the caller makes to it
            // show up in this object.
            IndexRangeList = indexRangeList;
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="operationArguments">Another instance of the object to copy from.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UAAttributeArguments(OperationArguments operationArguments)
            : base(operationArguments)
        {
            // Only what the operation arguments carry is taken; the attribute identifier and index
            // range list get their defaults.
            Contract.Requires<ArgumentNullException>(operationArguments != null, "operationArguments");

            Construct();
        }

        #endregion

        #region Public Operators

        /// <summary>
        /// Checks two instances for equality.
        /// </summary>
        /// <param name="left">The object on the left-hand side of the equality operator.</param>
        /// <param name="right">The object on the right-hand side of the equality operator.</param>
        /// <returns>True if the objects are equal, false otherwise.</returns>
        public static bool operator ==(UAAttributeArguments left, UAAttributeArguments right)
        {
            // Static Equals handles null on either side, so two null operands compare equal and
            // one null compares unequal, with no NullReferenceException.
            return Equals(left, right);
        }

        /// <summary>
        /// Checks two instances for inequality.
        /// </summary>
        /// <param name="left">The object on the left-hand side of the inequality operator.</param>
        /// <param name="right">The object on the right-hand side of the inequality operator.</param>
        /// <returns>True if the objects are not equal, false otherwise.</returns>
        public static bool operator !=(UAAttributeArguments left, UAAttributeArguments right)
        {
            return !Equals(left, right);
        }

        #endregion

        #region Protected Constructors

        /// <summary>
        /// Deserialization constructor.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected UAAttributeArguments(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            Contract.Requires<ArgumentNullException>(info != null, "info");

            // These keys must stay identical to the ones written in GetObjectData, or previously
            // serialized data will no longer load.
            AttributeId = info.GetObject<UAAttributeId>("AttributeId");
            // The value is read with GetObjectNotNull so that the non-null rule on IndexRangeList
            // also holds after deserialization.
            IndexRangeList = info.GetObjectNotNull<UAIndexRangeList>("IndexRangeList");
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Attribute identifier. Identifies an attribute of a node.
        /// </summary>
        [Category("Object")]
        [Description("Attribute Id. Identifies an attribute of a node.")]
        [DefaultValue(UAAttributeId.Value)]
        [RefreshProperties(RefreshProperties.All)]
        public UAAttributeId AttributeId { get; set; }

        /// <summary>
        /// List of index ranges for individual array dimensions.
        /// </summary>
        [Category("Object")]
        [Description("List of index ranges for individual array dimensions.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [NotNull]
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly")]
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        [RefreshProperties(RefreshProperties.All)]
        public UAIndexRangeList IndexRangeList
        {
            get
            {
                return m_indexRangeList;
            }
            set
            {
                // The list must never be null, because GetHashCode and Equals call members on it
                // without checking.
                Contract.Requires(value != null);

                m_indexRangeList = value;
            }
        }

        #endregion

        #region Object Overrides

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        /// <returns>A hash code for the current <see cref="T:System.Object"/>.</returns>
        public override int GetHashCode()
        {
            unchecked
            {
                int result = base.GetHashCode();
                // The unchecked block lets the multiply wrap around instead of throwing on
                // overflow. For example, with a base hash of 2 and an attribute code of 13: 2 *
                // 397 = 794, and 794 ^ 13 = 791.
                result = (result * 397) ^ (int)AttributeId;
                // The fields hashed here are the same ones Equals compares, so equal objects
                // always produce equal hash codes.
                result = (result * 397) ^ IndexRangeList.GetHashCode();
                return result;
            }
        }

        /// <summary>
        /// Determines whether the specified <see cref="T:System.Object"/> is equal to the current <see cref="T:System.Object"/>.
        /// </summary>
        /// <returns>
        /// true if the specified <see cref="T:System.Object"/> is equal to the current <see cref="T:System.Object"/>; otherwise, false.
        /// </returns>
        /// <param name="obj">The <see cref="T:System.Object"/> to compare with the current <see cref="T:System.Object"/>.</param>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            // An exact type match is required, so this object never equals a derived-type instance
            // with the same fields, for example monitored item arguments. This keeps Equals
            // symmetric across the class hierarchy.
            if (obj.GetType() != GetType())
                return false;
            return Equals((UAAttributeArguments)obj);
        }

        /// <summary>
        /// Converts the fields of the object to a human-readable string.
        /// </summary>
        /// <returns>String that represents the fields.</returns>
        [NotNull]
        public override string ToString()
        {
            // The index range list is left out, so two instances that differ only in index ranges
            // print the same text.
            return string.Format(CultureInfo.InvariantCulture, "{0}, {1}", base.ToString(), AttributeId);
        }

        /// <summary>
        /// Populates a <see cref="T:System.Runtime.Serialization.SerializationInfo"/> with the data needed to serialize the target object.
        /// </summary>
        /// <param name="info">The <see cref="T:System.Runtime.Serialization.SerializationInfo"/> to populate with data.</param><param name="context">The destination (see <see cref="T:System.Runtime.Serialization.StreamingContext"/>) for this serialization.</param><exception cref="T:System.Security.SecurityException">The caller does not have the required permission.</exception>
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            Contract.Requires<ArgumentNullException>(info != null, "info");

            // The base data is written first, and the deserialization constructor reads its fields
            // only after the base constructor has run. Both sides must use the same key names.
            base.GetObjectData(info, context);
            info.AddValue("AttributeId", AttributeId);
            info.AddValue("IndexRangeList", IndexRangeList);
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Checks whether the object is equal to another instance of the object.
        /// </summary>
        /// <param name="other">Another instance of the object to compare with.</param>
        /// <returns>True if the instances are equal; false otherwise.</returns>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected bool Equals(UAAttributeArguments other)
        {
            Contract.Requires<ArgumentNullException>(other != null, "other");

            // The list is compared with its own Equals, not by reference. The copy constructor
            // creates a new list, so a copy only equals its source if that Equals compares
            // contents.
            return (base.Equals(other) && AttributeId == other.AttributeId && IndexRangeList.Equals(other.IndexRangeList));
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Constructor that assigns fields to their default values.
        /// </summary>
        private void Construct()
        {
            // This method is private, so a derived class's own Construct does not replace it; both
            // run, with this one running first.
            AttributeId = DefaultAttributeId;
            IndexRangeList = UAIndexRangeList.Empty;
        }

        #endregion

        #region Private Fields

        private UAIndexRangeList m_indexRangeList;

        #endregion
    }
}
