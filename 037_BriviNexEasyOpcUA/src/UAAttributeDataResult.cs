using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Globalization;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.Xml.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Data;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;

namespace BriviNex.EasyOpc.UA
{
    /// <summary>
    /// Represents the result of an operation that returns attribute data.
    /// </summary>
    [Serializable]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class UAAttributeDataResult : BriviNex.BaseLib.OperationResult
    {
        /// <summary>
        /// This is null when nothing was read, for example on error, and equality, hashing and
        /// formatting all allow for that.
        /// </summary>
        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private UAAttributeData _attributeData;

        /// <summary>
        /// Initializes a new object of the <see cref="UAAttributeDataResult"/> class.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UAAttributeDataResult()
        {
            // A default instance carries an empty data object rather than null.
            AttributeData = new UAAttributeData();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UAAttributeDataResult"/> class with error.
        /// </summary>
        /// <param name="state">
        /// An application-specified state object. The object will be returned unchanged as the <see cref="UAAttributeDataResult.State"/> property value.
        /// </param>
        /// <param name="exception">
        /// The <see cref="System.Exception"/> to be associated with the result object. The object will be
        /// returned unchanged as the <see cref="BriviNex.BaseLib.OperationResult.Exception"/> property value.
        /// </param>
        /// <param name="errorCode">
        /// Error code. If the error is represented by an exception, 0 can be passed, and the error code of the
        /// exception will be used as the <see cref="BriviNex.BaseLib.OperationResult.ErrorCode"/> property value.
        /// </param>
        public UAAttributeDataResult([CanBeNull] object state, [NotNull] System.Exception exception, int errorCode)
            : base(state, exception, errorCode)
        {
            // This error constructor never sets the attribute data, so AttributeData stays null.
            if (exception == null)
                throw new ArgumentNullException("exception");
            // The first term is always true here because the exception was checked above, so this
            // reduces to requiring a non-positive error code.
            Contract.Requires((exception == null) || (errorCode <= 0));
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UAAttributeDataResult"/> class with individual results.
        /// </summary>
        /// <param name="state">
        /// An application-specified state object. The object will be returned unchanged as the <see cref="UAAttributeDataResult.State"/> property value.
        /// </param>
        /// <param name="exception">
        /// The <see cref="System.Exception"/> to be associated with the result object. The object will be
        /// returned unchanged as the <see cref="BriviNex.BaseLib.OperationResult.Exception"/> property value.
        /// </param>
        /// <param name="errorCode">
        /// Error code.
        /// If the error is represented by an exception, 0 can be passed, and the error code of the
        /// exception will be used as the <see cref="BriviNex.BaseLib.OperationResult.ErrorCode"/> property value.
        /// </param>
        /// <param name="attributeData">
        /// List of values (objects containing value, quality and time stamp) read from the server.
        /// The object will be not copied internally. Therefore, it should not be used afterwards for other purposes,
        /// namely not be changed.
        /// </param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UAAttributeDataResult(
            [CanBeNull] object state,
            [CanBeNull] System.Exception exception,
            int errorCode,
            [CanBeNull] UAAttributeData attributeData)
            : base(state, exception, errorCode)
        {
            // This makes an exception and a positive error code mutually exclusive. For example,
            // an exception with error code 5 breaks the contract, while an exception with 0 or -3
            // is allowed.
            Contract.Requires((exception == null) || (errorCode <= 0));
            // Without an exception, a negative error code is not allowed, so a success result has
            // an error code of zero or more.
            Contract.Requires((exception != null) || (errorCode >= 0));
            // This may be null, and the setter runs the overridable check with it.
            AttributeData = attributeData;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UAAttributeDataResult"/> class with
        /// individual results, successful.
        /// </summary>
        /// <param name="state">
        /// An application-specified state object. The object will be returned unchanged as the <see cref="UAAttributeDataResult.State"/> property value.
        /// </param>
        /// <param name="attributeData">
        /// List of values (objects containing value, quality and time stamp) read from the server.
        /// The object will be not copied internally. Therefore, it should not be used afterwards for other purposes,
        /// namely not be changed.
        /// </param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UAAttributeDataResult([CanBeNull] object state, [NotNull] UAAttributeData attributeData)
            : base(state)
        {
            // The success constructor needs data so that StatusInfo can read its status code.
            if (attributeData == null)
                throw new ArgumentNullException("attributeData");
            AttributeData = attributeData;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UAAttributeDataResult"/> class,
        /// reading values from the specified instance of the <see cref="System.Runtime.Serialization.SerializationInfo"/> class.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected UAAttributeDataResult([NotNull] SerializationInfo info, StreamingContext context) : base(info, context)
        {
            if (info == null) throw new ArgumentNullException("info");

            // The key must match the name written in GetObjectData, or deserialization will not
            // find the stored data.
            AttributeData = info.GetObject<UAAttributeData>("AttributeData");
        }

        #region Equality Operators

        /// <summary>
        /// Implements the operator ==.
        /// </summary>
        public static bool operator ==([CanBeNull]UAAttributeDataResult left, [CanBeNull]UAAttributeDataResult right)
        {
            return Object.Equals(left, right);
        }

        /// <summary>
        /// Implements the operator !=.
        /// </summary>
        public static bool operator !=([CanBeNull]UAAttributeDataResult left, [CanBeNull]UAAttributeDataResult right)
        {
            return !Object.Equals(left, right);
        }

        #endregion

        /// <summary>
        /// Gets or sets the list of values associated with this object.
        /// </summary>
        /// <value>
        /// List of values (objects containing value, quality and time stamp) read from the server, or
        /// <b>null</b> if nothing has been read from the server (e.g. if there was an error during
        /// the operation).
        /// </value>
        [CanBeNull]
        public UAAttributeData AttributeData
        {
            get { return _attributeData; }
            set
            {
                // The virtual check runs before the field is assigned, so a derived class can
                // reject a value by throwing and the old value is kept.
                CheckAttributeData(value);
                _attributeData = value;
                // These asserts restate the constructor contracts on the error state; they run
                // only in debug builds.
                Debug.Assert((Exception == null) || (ErrorCode <= 0));
                Debug.Assert((Exception != null) || (ErrorCode >= 0));
            }
        }

        /// <summary>
        /// Gets the status information of this result.
        /// </summary>
        /// <value>
        /// Unknown status if there is an exception or no attribute data; otherwise, the status
        /// information of the status code of <see cref="AttributeData"/>.
        /// </value>
        [XmlIgnore]
        public StatusInfo StatusInfo
        {
            get
            {
                // When an exception is present the status is Unknown, whatever data is present.
                if (Exception != null)
                    return StatusInfo.Unknown;

                // Exception is null at this point; see if the status code checks out
                else if (AttributeData == null)
                    return StatusInfo.Unknown;
                else
                    return AttributeData.StatusCode.StatusInfo;
            }
        }

        /// <summary>
        /// Sets a <see cref="SerializationInfo"/> with all the data needed to serialize
        /// an instance of the current object.
        /// </summary>
        /// <param name="info"><see cref="SerializationInfo"/> to populate with data.</param>
        /// <param name="context">Destination for this serialization.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
        public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
        {
            if (info == null) throw new ArgumentNullException("info");

            // Base data is written first, in the same order the serialization constructor reads
            // it.
            base.GetObjectData(info, context);
            // A null value is stored as null and comes back as null on deserialization.
            info.AddValue("AttributeData", AttributeData);
        }

        /// <summary>
        /// Indicates whether the value of this object is equal to
        /// a specified object.
        /// </summary>
        /// <param name="obj">Object to test for equality with this object.</param>
        /// <returns>
        /// <b>True</b> if the value of the <i>obj</i> parameter equals the value of
        /// this object; otherwise, <b>false</b>.
        /// </returns>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            // Exact types must match, so base and derived result instances never compare equal.
            if (obj.GetType() != this.GetType())
                return false;
            return Equals((UAAttributeDataResult)obj);
        }

        /// <summary>
        /// Returns the hash code for this instance.
        /// </summary>
        /// <returns>
        /// A 32-bit signed integer hash code.
        /// </returns>
        public override int GetHashCode()
        {
            unchecked
            {
                int result = base.GetHashCode();
                // Null data hashes to 0, so it matches the null-tolerant Object.Equals comparison
                // used in Equals.
                result = (result * 397) ^ ((_attributeData != null) ? _attributeData.GetHashCode() : 0);
                return result;
            }
        }

        /// <summary>
        /// Returns a string representing the value of this instance.
        /// </summary>
        /// <returns>
        /// A string representation of the value of this instance.
        /// </returns>
        [JetBrains.Annotations.NotNull]
        public override string ToString()
        {
            string baseResult = base.ToString();

            // With no data, only the base text is returned, with no trailing separator.
            if (AttributeData == null)
                return baseResult;

            // This uses the current culture, so the same result can format differently from one
            // machine to another.
            return string.Format(CultureInfo.CurrentCulture, "{0}; {1}", baseResult, AttributeData);
        }

        /// <summary>
        /// Indicates whether the value of this <see cref="UAAttributeDataResult"/> object is equal to
        /// another <see cref="UAAttributeDataResult"/> object.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected bool Equals([NotNull] UAAttributeDataResult other)
        {
            if (other == null)
                throw new ArgumentNullException("other");
            return base.Equals(other)
                && Object.Equals(_attributeData, other._attributeData);
        }

        /// <summary>
        /// Checks the <see cref="AttributeData"/> for validity.
        /// </summary>
        /// <param name="attributeData"><see cref="AttributeData"/>.</param>
        protected virtual void CheckAttributeData([CanBeNull] UAAttributeData attributeData)
        {
        }
    }
}
