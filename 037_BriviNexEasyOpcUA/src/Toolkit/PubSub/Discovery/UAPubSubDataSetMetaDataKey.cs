using System;
using JetBrains.Annotations;
using Opc.Ua;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.EasyOpc.UA.Sdk;

namespace BriviNex.EasyOpc.UA.Toolkit.PubSub.Discovery
{
    /// <summary>
    /// A key for configuration of a DataSet metadata watch.
    /// </summary>
    /// <seealso cref="BriviNex.BaseLib.Info" />
    [Designable(false)]
    internal class UAPubSubDataSetMetaDataKey : BaseLib.Info
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="UAPubSubDataSetMetaDataKey" /> class.
        /// </summary>
        /// <param name="pubSubConnectionData">The publish-subscribe connection data.</param>
        /// <param name="publisherId">The publisher identifier.</param>
        /// <param name="dataSetWriterId">The DataSet writer identifier.</param>
        /// <param name="dataSetWriterName">Name of the DataSet writer.</param>
        public UAPubSubDataSetMetaDataKey([NotNull] PubSubConnectionDataType pubSubConnectionData, [CanBeNull] object publisherId, ushort dataSetWriterId, [CanBeNull] string dataSetWriterName)
        {
            // Empty parts (0, null or an empty name, and a null publisher id) act as wildcards in
            // Match, but not in Equals.
            DataSetWriterId = dataSetWriterId;
            DataSetWriterName = dataSetWriterName;
            PublisherId = publisherId;
            PubSubConnectionData = pubSubConnectionData;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UAPubSubDataSetMetaDataKey" /> class.
        /// </summary>
        /// <param name="dataSetMetaDataKey">The DataSet metadata key.</param>
        public UAPubSubDataSetMetaDataKey([NotNull] UAPubSubDataSetMetaDataKey dataSetMetaDataKey)
        :
            this(
                Check.PassThroughNonNull(dataSetMetaDataKey, nameof(dataSetMetaDataKey)).PubSubConnectionData,
                Check.PassThroughNonNull(dataSetMetaDataKey, nameof(dataSetMetaDataKey)).PublisherId,
                Check.PassThroughNonNull(dataSetMetaDataKey, nameof(dataSetMetaDataKey)).DataSetWriterId,
                Check.PassThroughNonNull(dataSetMetaDataKey, nameof(dataSetMetaDataKey)).DataSetWriterName)
        {
        }

        /// <summary>
        /// Implements the operator ==.
        /// </summary>
        /// <param name="left">The left.</param>
        /// <param name="right">The right.</param>
        /// <returns>
        /// The result of the operator.
        /// </returns>
        public static bool operator ==([CanBeNull] UAPubSubDataSetMetaDataKey left, [CanBeNull] UAPubSubDataSetMetaDataKey right)
        {
            // Goes through object.Equals(left, right), so two nulls are equal and one null is
            // unequal.
            return Equals(left, right);
        }

        /// <summary>
        /// Implements the operator !=.
        /// </summary>
        /// <param name="left">The left.</param>
        /// <param name="right">The right.</param>
        /// <returns>
        /// The result of the operator.
        /// </returns>
        public static bool operator !=([CanBeNull] UAPubSubDataSetMetaDataKey left, [CanBeNull] UAPubSubDataSetMetaDataKey right)
        {
            return !Equals(left, right);
        }

        /// <summary>
        /// Gets the DataSet writer identifier.
        /// </summary>
        /// <value>
        /// The DataSet writer identifier.
        /// </value>
        public ushort DataSetWriterId { get; }

        /// <summary>
        /// Gets the name of the DataSet writer.
        /// </summary>
        /// <value>
        /// The name of the DataSet writer.
        /// </value>
        [CanBeNull]
        public string DataSetWriterName { get; }

        /// <summary>
        /// Gets the publisher identifier.
        /// </summary>
        [CanBeNull]
        public object PublisherId { get; }

        /// <summary>
        /// Gets the publish-subscribe connection data.
        /// </summary>
        /// <value>
        /// The publish-subscribe connection data.
        /// </value>
        [NotNull]
        public PubSubConnectionDataType PubSubConnectionData { get; }

        /// <inheritdoc />
        public override bool Equals(object obj)
        {
            // Requires the exact same runtime type, so a derived key never equals a base key.
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != GetType()) return false;
            return Equals((UAPubSubDataSetMetaDataKey)obj);
        }

        /// <inheritdoc />
        public override int GetHashCode()
        {
            // Overflow in the 397 multiply-xor chain is intended and wraps around.
            unchecked
            {
                // The base hash is folded in because Equals also needs the base class to be equal.
                var hashCode = base.GetHashCode();
                hashCode = (hashCode * 397) ^ DataSetWriterId.GetHashCode();
                hashCode = (hashCode * 397) ^ (DataSetWriterName != null ? DataSetWriterName.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (PublisherId?.GetHashCode() ?? 0);
                // The connection is hashed with the same connection-only comparer that Equals
                // uses, which keeps hashing consistent with equality.
                hashCode = (hashCode * 397) ^ PubSubConnectionDataTypeConnectionOnlyEqualityComparer.Default.GetHashCode(PubSubConnectionData);
                return hashCode;
            }
        }

        /// <summary>
        /// Determines whether the key passed as a parameter matches this one.
        /// </summary>
        /// <param name="dataSetMetaDataKey">The DataSet metadata key.</param>
        /// <returns>
        ///   <c>true</c> if the specified key matches; otherwise, <c>false</c>.
        /// </returns>
        public bool Match([NotNull] UAPubSubDataSetMetaDataKey dataSetMetaDataKey)
        {
            // Match is not symmetric: only this key's empty parts act as wildcards. For example, a
            // key with writer id 0 matches a key with writer id 7, but not the other way round.
            if (DataSetWriterId != 0 && DataSetWriterId != dataSetMetaDataKey.DataSetWriterId)
                return false;
            if (!string.IsNullOrEmpty(DataSetWriterName) && DataSetWriterName != dataSetMetaDataKey.DataSetWriterName)
                return false;
            // The publisher id is compared by value with Equals, so an id of type UInt16 and one
            // of type String never match.
            if (PublisherId != null && !PublisherId.Equals(dataSetMetaDataKey.PublisherId))
                return false;
            // The connection must always match, under the connection-only comparison; it has no
            // wildcard.
            if (!PubSubConnectionDataTypeConnectionOnlyEqualityComparer.Default.Equals(PubSubConnectionData, dataSetMetaDataKey.PubSubConnectionData))
                return false;
            return true;
        }

        /// <summary>
        /// Returns a <see cref="System.String" /> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String" /> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            return $"{PublisherId}, {DataSetWriterId}/{DataSetWriterName}, {PubSubConnectionData}";
        }

        /// <summary>
        /// Creates a deep clone (a copy) of this object.
        /// </summary>
        public override object Clone()
        {
            return DeepClone();
        }

        /// <summary>
        /// Determines whether the specified object is equal to this instance.
        /// </summary>
        /// <param name="other">The object to compare with this instance.</param>
        /// <returns><c>true</c> if the specified object is equal to this instance; otherwise, <c>false</c>.</returns>
        protected bool Equals([NotNull] UAPubSubDataSetMetaDataKey other)
        {
            // Writer names are compared exactly here, so null and an empty name are not equal,
            // even though Match treats both as wildcards.
            return base.Equals(other) && DataSetWriterId == other.DataSetWriterId
                && DataSetWriterName == other.DataSetWriterName
                && Equals(PublisherId, other.PublisherId)
                && PubSubConnectionDataTypeConnectionOnlyEqualityComparer.Default.Equals(PubSubConnectionData, other.PubSubConnectionData);
        }

        /// <summary>
        /// Creates a deep clone (a copy) of this object.
        /// </summary>
        /// <returns>The clone.</returns>
        [NotNull]
        private UAPubSubDataSetMetaDataKey DeepClone()
        {
            // Goes through the copy constructor. The connection data and publisher id are shared
            // by reference, not copied.
            return new UAPubSubDataSetMetaDataKey(this);
        }
    }
}
