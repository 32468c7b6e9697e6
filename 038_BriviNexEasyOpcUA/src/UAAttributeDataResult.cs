using System;
using System.CodeDom;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Globalization;
using System.Security;
using System.Security.Permissions;
using System.Runtime.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Contracts;

namespace BriviNex.EasyOpc.UA
{
    /// <summary><strong>Not described.</strong></summary>
    /// <remarks>
    /// <para>
    /// <strong>Not described.</strong>
    /// </para>
    /// </remarks>
    [Serializable]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class UAAttributeDataResult : OperationResult
    {
        #region Construction and Destruction

        /// <summary>
        /// Zero-parameter constructor.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UAAttributeDataResult()
        {
            // The parameterless constructor starts with an empty attribute data object rather than
            // null, so ToString appends it and GetHashCode hashes it.
            AttributeData = new UAAttributeData();
        }

        /// <summary>
        /// Constructor for a failed operation.
        /// </summary>
        /// <param name="state">Asynchronous operation state. Can be null.</param>
        /// <param name="exception">Exception that occurred. Should never be null.</param>
        /// <param name="errorCode">Operation specific error code.</param>
        public UAAttributeDataResult([CanBeNull] object state, [NotNull] Exception exception, int errorCode)
            : 
            base(state, exception, errorCode)
        {
            ContractUtils.RequiresNotNull(exception, "exception");
            // The condition reads: when an exception is given, the error code must not be
            // positive. For example, an exception with code 5 fails this check, while codes 0 and
            // -3 pass.
            Contract.Requires((exception == null) || !(errorCode > 0));
        }

        /// <summary>
        /// Constructor with all fields.
        /// </summary>
        /// <param name="state">Asynchronous operation state. Can be null.</param>
        /// <param name="attributeData">Information about the attribute of the node. Can be null.</param>
        /// <param name="exception">Exception that occurred. Can be null.</param>
        /// <param name="errorCode">Operation specific error code.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UAAttributeDataResult([CanBeNull] object state, [CanBeNull] Exception exception, int errorCode, [CanBeNull] UAAttributeData attributeData)
            : 
            base(state, exception, errorCode)
        {
            // With an exception present, the error code must be zero or negative.
            Contract.Requires((exception == null) || !(errorCode > 0));
            // Without an exception, the error code must be zero or positive. Taken together with
            // the previous check, only code 0 is valid both with and without an exception.
            Contract.Requires((exception != null) || !(errorCode < 0));
            AttributeData = attributeData;
        }

        /// <summary>
        /// Constructor for a successful operation.
        /// </summary>
        /// <param name="state">Asynchronous operation state. Can be null.</param>
        /// <param name="attributeData">Information about the attribute of the node. Cannot be null.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UAAttributeDataResult([CanBeNull] object state, [NotNull] UAAttributeData attributeData)
            : 
            base(state)
        {
            ContractUtils.RequiresNotNull(attributeData, "attributeData");
            AttributeData = attributeData;
        }

        /// <summary>
        /// Serialization constructor.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected UAAttributeDataResult([NotNull] SerializationInfo info, StreamingContext context) :
            base(info, context)
        {
            // The base class has already read the serialized fields by the time this check runs.
            ContractUtils.RequiresNotNull(info, "info");
            AttributeData = (UAAttributeData)info.GetValue("AttributeData", typeof(UAAttributeData));
        }

        #endregion

        #region Properties

        /// <summary>
        /// Information about the attribute of the node.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [CanBeNull]
        private UAAttributeData _attributeData;

        /// <summary>
        /// Null is a valid value here, for example on a failed result. Callers must check for null
        /// before dereferencing it.
        /// </summary>
        [CanBeNull]
        public UAAttributeData AttributeData
        {
            get { return _attributeData; }
            private set { _attributeData = value; }
        }

        #endregion

        #region Comparison Operators

        /// <summary>
        /// These operators compare by value, going through the Equals override, so two null
        /// references compare equal.
        /// </summary>
        public static bool operator ==([CanBeNull] UAAttributeDataResult left, [CanBeNull] UAAttributeDataResult right) { return (Equals(left, right)); }
        public static bool operator !=([CanBeNull] UAAttributeDataResult left, [CanBeNull] UAAttributeDataResult right) { return (!Equals(left, right)); }

        #endregion

        #region Type-Specific Methods

        /// <summary>
        /// Populates the serialization info with the data of the current object.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
        public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            // The name "AttributeData" is the serialization key. Renaming it breaks
            // deserialization of streams written earlier.
            info.AddValue("AttributeData", AttributeData);
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Returns true if the given object is equal to this operation result.
        /// Overridden to perform a value comparison.
        /// </summary>
        public override bool Equals(Object obj)
        {
            if (ReferenceEquals(null, obj))
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            // The exact runtime types must match, so a derived result never equals a base-typed
            // result with the same fields. This keeps Equals symmetric.
            if (obj.GetType() != GetType())
                return false;
            return Equals((UAAttributeDataResult) obj);
        }

        /// <summary>
        /// Serves as a hash function.
        /// Overridden for consistency with the override of Equals method.
	   /// </summary>
        public override int GetHashCode()
        {
            // The multiplication by 397 may overflow. The unchecked block lets it wrap instead of
            // throwing when the build turns on overflow checking.
            unchecked
            {
                // A null attribute data contributes 0, so it hashes consistently with Equals,
                // which treats two nulls as equal.
                return (base.GetHashCode()*397) ^ (_attributeData != null ? _attributeData.GetHashCode() : 0);
            }
        }

        #endregion

        #region Private and Protected Methods

        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        [NotNull]
        public override string ToString()
        {
            var baseString = base.ToString();
            // When there is no attribute data, only the base text is returned, with no trailing
            // separator.
            if (AttributeData == null)
            {
                return baseString;
            }
            else
            {
                return string.Format(CultureInfo.CurrentCulture, "{0}; {1}", baseString, AttributeData);
            }
        }

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected bool Equals([NotNull] UAAttributeDataResult other)
        {
            ContractUtils.RequiresNotNull(other, "other");
            // Both the base fields and the attribute data must match. The static Equals treats two
            // nulls as equal and otherwise calls the instance Equals.
            return
                base.Equals(other) &&
                Equals(_attributeData, other._attributeData);
        }

        protected virtual void CheckAttributeData([CanBeNull] UAAttributeData attributeData) { }

        #endregion
    }
}
