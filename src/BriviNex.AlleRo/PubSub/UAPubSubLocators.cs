using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.UA.PubSub
{
    // ReSharper disable AssignNullToNotNullAttribute

    /// <summary>
    /// Contains PubSub locator information.
    /// </summary>
    [Serializable]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(ComTypes._UAPubSubLocators))]
    [Guid("3F9EC413-1A2E-4E0E-A8B3-1F283BB0029A")]
    [Description("Contains PubSub locator information.")]
    [Designable]
    [DisplayName("OPC UA PubSub Locators")]
    public class UAPubSubLocators : Info, ComTypes._UAPubSubLocators, IComparable<UAPubSubLocators>
    {
        /// <summary>
        /// This is thread-static, so each thread collects its own Satisfies mismatch annotations
        /// without locking. It is null unless a caller on that thread assigns a list.
        /// </summary>
        [ThreadStatic] [DebuggerBrowsable(DebuggerBrowsableState.Never)] [CanBeNull] [ItemNotNull]
        internal static System.Collections.Generic.List<string> SatisfiesAnnotationList;

        #region Private fields

        [DebuggerBrowsable(DebuggerBrowsableState.Never), NotNull] private string _dataSetWriterName = "";
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private int _dataSetWriterId;
        [DebuggerBrowsable(DebuggerBrowsableState.Never), NotNull] private UAPublisherId _publisherId = UAPublisherId.Null;
        [DebuggerBrowsable(DebuggerBrowsableState.Never), NotNull] private string _writerGroupName = "";



        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private int _writerGroupId;

        #endregion

        #region Public constructors

        /// <summary>
        /// Default constructor.
        /// </summary>
        public UAPubSubLocators()
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public UAPubSubLocators([NotNull] UAPublisherId publisherId)
            : this(publisherId.PassThroughNonNull(nameof(publisherId)), 0, 0)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        [Throws(typeof(ArgumentOutOfRangeException))]
        public UAPubSubLocators(
            [NotNull] UAPublisherId publisherId,
            [ValueLimits(0, 65535)] int writerGroupId,
            [ValueLimits(0, 65535)] int dataSetWriterId)
        {
            publisherId.RequiresNotNull(nameof(publisherId));
            // Both ids are limited to 0 through 65535, the range of an unsigned 16-bit value. The
            // same check appears in the property setters so the range holds however the value is
            // set.
            Always.Requires<ArgumentOutOfRangeException>(writerGroupId >= 0 && writerGroupId <= 65535,
                nameof(writerGroupId));
            Always.Requires<ArgumentOutOfRangeException>(dataSetWriterId >= 0 && dataSetWriterId <= 65535,
                nameof(dataSetWriterId));

            _dataSetWriterId = dataSetWriterId;
            _publisherId = publisherId;
            _writerGroupId = writerGroupId;
        }

        /// <summary>
        /// A copy constructor.
        /// </summary>
        public UAPubSubLocators([NotNull] UAPubSubLocators pubSubLocators)
            : base(pubSubLocators.PassThroughNonNull(nameof(pubSubLocators)))
        {
            _dataSetWriterId = pubSubLocators.DataSetWriterId;
            _dataSetWriterName = pubSubLocators.DataSetWriterName;
            // The publisher id is copied into a new object so the clone does not share it. The two
            // names are strings and the two ids are integers, so they can be assigned directly.
            _publisherId = new UAPublisherId(pubSubLocators.PublisherId);
            _writerGroupId = pubSubLocators.WriterGroupId;
            _writerGroupName = pubSubLocators.WriterGroupName;
        }

        /// <summary>
        /// A serialization constructor.
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        protected UAPubSubLocators(
            [NotNull] SerializationInfo info,
            StreamingContext context)
            : base(info.PassThroughNonNull(nameof(info)), context)
        {
            // The key names here must match those written in GetObjectData exactly. Renaming one
            // on either side breaks deserialization of existing data.
            _dataSetWriterId = info.GetInt32("DataSetWriterId");
            _dataSetWriterName = info.GetStringNotNull("DataSetWriterName");
            _publisherId = info.GetObjectNotNull<UAPublisherId>("PublisherId");
            _writerGroupId = info.GetInt32("WriterGroupId");
            _writerGroupName = info.GetStringNotNull("WriterGroupName");
        }

        #endregion

        #region Public static properties

        /// <summary>
        /// Returns a null instance of <see cref="UAPubSubLocators"/>, that is, an instance that
        /// does not specify anything.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never), NotNull]
        public static UAPubSubLocators Null => new UAPubSubLocators();

        #endregion

        #region Public operators

        /// <summary>
        /// Comparison operator: not equal.
        /// </summary>
        public static bool operator !=([CanBeNull] UAPubSubLocators left, [CanBeNull] UAPubSubLocators right)
        {
            return !Equals(left, right);
        }

        /// <summary>
        /// Comparison operator: less than.
        /// </summary>
        public static bool operator <([CanBeNull] UAPubSubLocators left, [CanBeNull] UAPubSubLocators right)
        {
            return System.Collections.Generic.Comparer<UAPubSubLocators>.Default.Compare(left, right) < 0;
        }

        /// <summary>
        /// Comparison operator: less than or equal to.
        /// </summary>
        public static bool operator <=([CanBeNull] UAPubSubLocators left, [CanBeNull] UAPubSubLocators right)
        {
            return System.Collections.Generic.Comparer<UAPubSubLocators>.Default.Compare(left, right) <= 0;
        }

        /// <summary>
        /// Comparison operator: equal.
        /// </summary>
        public static bool operator ==([CanBeNull] UAPubSubLocators left, [CanBeNull] UAPubSubLocators right)
        {
            return Equals(left, right);
        }

        /// <summary>
        /// Comparison operator: greater than.
        /// </summary>
        public static bool operator >([CanBeNull] UAPubSubLocators left, [CanBeNull] UAPubSubLocators right)
        {
            return System.Collections.Generic.Comparer<UAPubSubLocators>.Default.Compare(left, right) > 0;
        }

        /// <summary>
        /// Comparison operator: greater than or equal to.
        /// </summary>
        public static bool operator >=([CanBeNull] UAPubSubLocators left, [CanBeNull] UAPubSubLocators right)
        {
            return System.Collections.Generic.Comparer<UAPubSubLocators>.Default.Compare(left, right) >= 0;
        }


        #endregion

        #region IComparable implementation

        /// <summary>
        /// Compares the instance to another instance and returns an integer that indicates
        /// whether this instance precedes, follows, or appears in the same position in the
        /// sort order as the other object.
        /// </summary>
        public int CompareTo([CanBeNull] UAPubSubLocators other)
        {
            // A null argument sorts before every instance, so any instance compares greater than
            // null.
            if (other == null)
                return 1;
            int result;
            // Ordering goes publisher, then writer group id, then dataset writer id, then the two
            // names. The names are compared ordinally so the order does not depend on culture. The
            // keys cover the same fields as Equals, so CompareTo returning 0 agrees with equality
            // for these fields.
            if ((result = PublisherId.CompareTo(other.PublisherId)) != 0)
                return result;
            if ((result = WriterGroupId.CompareTo(other.WriterGroupId)) != 0)
                return result;
            if ((result = DataSetWriterId.CompareTo(other.DataSetWriterId)) != 0)
                return result;
            if ((result = string.Compare(WriterGroupName, other.WriterGroupName, StringComparison.Ordinal)) != 0)
                return result;
            if ((result = string.Compare(DataSetWriterName, other.DataSetWriterName, StringComparison.Ordinal)) != 0)
                return result;
            return 0;
        }
        #endregion

  

  

        #region Public properties

        /// <summary>
        /// Identifies the dataset writer.
        /// </summary>
        [Category("General")]
        [ValueLimits(0, 65535)]
        [IsValueEvident(true), PropertyBehavior(true)]
        [Description("Identifies the dataset writer.")]
        [DisplayName("Dataset Writer Id")]
        [DefaultValue(0)]
        public int DataSetWriterId
        {
            get { return _dataSetWriterId; }
            [Throws(typeof(ArgumentOutOfRangeException))] set
            {
                // This rejects values outside 0..65535 before storing, so the field never holds an
                // out-of-range id. For example, 65536 throws ArgumentOutOfRangeException.
                Always.Requires<ArgumentOutOfRangeException>(value >= 0 && value <= 65535, nameof(value));
                _dataSetWriterId = value;
            }
        }

        /// <summary>
        /// The name of the dataset writer.
        /// </summary>
        [Category("Advanced")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [IsValueEvident(true), PropertyBehavior(true)]
        [Description("The name of the dataset writer.")]
        [DisplayName("Dataset Writer Name")]
        [DefaultValue("")]
        [NotNull]
        public string DataSetWriterName
        {
            get { return _dataSetWriterName; }
            // Null is rejected, so the name is never null. An empty string stands for "no name",
            // as HasDataSetWriterName shows.
            set { _dataSetWriterName = value.PassThroughNonNull(nameof(value)); }
        }

        /// <summary>
        /// Determines whether the dataset writer Id is included in the dataset data.
        /// </summary>
        [Category("Classification")]
        [IsValueEvident(true)]
        [Description("Determines whether the dataset writer Id is included in the dataset data.")]
        [DisplayName("Has Dataset Writer Id")]
        [DefaultValue(false)]
        public bool HasDataSetWriterId => DataSetWriterId != 0;

        /// <summary>
        /// Determines whether the dataset writer name is included in the dataset data.
        /// </summary>
        [Category("Classification")]
        [IsValueEvident(true)]
        [Description("Determines whether the dataset writer name is included in the dataset data.")]
        [DisplayName("Has Dataset Writer Name")]
        [DefaultValue(false)]
        public bool HasDataSetWriterName => !string.IsNullOrEmpty(DataSetWriterName);

        /// <summary>
        /// Determines whether the publisher Id is included in the dataset data.
        /// </summary>
        [Category("Classification")]
        [IsValueEvident(true)]
        [Description("Determines whether the publisher Id is included in the dataset data.")]
        [DisplayName("Has Publisher Id")]
        [DefaultValue(false)]
        public bool HasPublisherId => !PublisherId.IsNull;

        /// <summary>
        /// Determines whether the writer group Id is included in the dataset data.
        /// </summary>
        [Category("Classification")]
        [IsValueEvident(true)]
        [Description("Determines whether the writer group Id is included in the dataset data.")]
        [DisplayName("Has Writer Group Id")]
        [DefaultValue(false)]
        public bool HasWriterGroupId => WriterGroupId != 0;

        /// <summary>
        /// Determines whether the writer group name is included in the dataset data.
        /// </summary>
        [Category("Classification")]
        [IsValueEvident(true)]
        [Description("Determines whether the writer group name is included in the dataset data.")]
        [DisplayName("Has Writer Group Name")]
        [DefaultValue(false)]
        public bool HasWriterGroupName => !string.IsNullOrEmpty(WriterGroupName);

        /// <summary>
        /// Identifies the publisher.
        /// </summary>
        [Category("General")]
        [IsValueEvident(true), PropertyBehavior(true)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [Description("Identifies the publisher.")]
        [DisplayName("Publisher Id")]
        public UAPublisherId PublisherId
        {
            get { return _publisherId; }
            // A missing publisher is represented by UAPublisherId.Null, not by a null reference,
            // so HasPublisherId and CompareTo can dereference the value without a null check.
            set { _publisherId = value.PassThroughNonNull(nameof(value)); }
        }

        /// <summary>
        /// Identifies the writer group.
        /// </summary>
        [Category("General")]
        [ValueLimits(0, 65535)]
        [IsValueEvident(true), PropertyBehavior(true)]
        [Description("Identifies the writer group.")]
        [DisplayName("Writer Group Id")]
        [DefaultValue(0)]
        public int WriterGroupId
        {
            get { return _writerGroupId; }
            [Throws(typeof(ArgumentOutOfRangeException))] set
            {
                Always.Requires<ArgumentOutOfRangeException>(value >= 0 && value <= 65535, nameof(value));
                _writerGroupId = value;
            }
        }

        /// <summary>
        /// The name of the writer group.
        /// </summary>
        [Category("Advanced")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [IsValueEvident(true), PropertyBehavior(true)]
        [Description("The name of the writer group.")]
        [DisplayName("Writer Group Name")]
        [DefaultValue("")]
        [NotNull]
        public string WriterGroupName
        {
            get { return _writerGroupName; }
            set { _writerGroupName = value.PassThroughNonNull(nameof(value)); }
        }
        #endregion



        #region Public methods

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <returns>true if the specified object is equal to the current object; otherwise, false.</returns>
        /// <param name="obj">The object to compare with the current object. </param>
        public override bool Equals(Object obj)
        {
            if (obj == null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            // Equality requires the exact runtime type, so a derived instance never equals a base
            // instance with the same fields. This keeps Equals symmetric.
            if (obj.GetType() != GetType())
                return false;
            return Equals((UAPubSubLocators) obj);
        }

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        /// <returns>A hash code for the current <see cref="T:System.Object"/>.</returns>
        public override int GetHashCode()
        {
            // Only the publisher and the two numeric ids are mixed in. The names are left out,
            // which still keeps equal instances at equal hashes, since Equals requires all of
            // these to match. The multiplier 397 is an odd prime, so shifting the previous value
            // spreads the bits. unchecked lets the products wrap instead of throwing on overflow.
            int hash = base.GetHashCode();
            unchecked
            {
                hash = (hash*397) ^ _dataSetWriterId;
                hash = (hash*397) ^ _publisherId.GetHashCode();
                hash = (hash*397) ^ _writerGroupId;
            }
            return hash;
        }

        /// <summary>
        /// Determines whether the current instance satisfies the specified descriptor of DataSet subscription in OPC UA Publish/Subscribe.
        /// </summary>
        public bool Satisfies([NotNull] UADataSetSubscriptionDescriptor dataSetSubscriptionDescriptor, [NotNull] string messageMappingName)
        {
            dataSetSubscriptionDescriptor.RequiresNotNull(nameof(dataSetSubscriptionDescriptor));
            // The filter must already be resolved. Matching against a descriptor that still needs
            // resolution would compare fields that are not yet filled in, so this is checked
            // before the filter is read.
            Always.Requires(!dataSetSubscriptionDescriptor.RequiresResolution, nameof(dataSetSubscriptionDescriptor) + "." + nameof(dataSetSubscriptionDescriptor.RequiresResolution));
            messageMappingName.RequiresNotNull(nameof(messageMappingName));

            // Shortcut
            var filter = dataSetSubscriptionDescriptor.Filter;

            // PublisherId
            if (filter.HasPublisherId)
            {
                // A filter that names a publisher never matches a locator without one. This
                // prevents a null publisher from comparing against the filter as if it were a
                // value.
                if (!HasPublisherId)
                    return false.AnnotateWithMemberName(SatisfiesAnnotationList, nameof(PublisherId));
                // JSON encodes the publisher identifier as a string, so a numeric publisher and a
                // string publisher with the same text must still match. They are therefore
                // compared by their string form whenever the transport might carry JSON or the
                // message mapping is named "Json". Otherwise they are compared as typed values, so
                // a numeric 5 and the string "5" differ.
                if (UAPubSubUtilities.TransportPossiblySubscribesToJson(dataSetSubscriptionDescriptor.ConnectionDescriptor.EffectiveTransportProfileUriString) || messageMappingName == "Json")
                {
                    if (PublisherId.ToStringPublisherId() != filter.PublisherId.ToStringPublisherId())
                        return false.AnnotateWithMemberName(SatisfiesAnnotationList, nameof(PublisherId));
                }
                else
                {
                    if (PublisherId != filter.PublisherId)
                        return false.AnnotateWithMemberName(SatisfiesAnnotationList, nameof(PublisherId));
                }
            }

            // WriterGroupId
            if (filter.WriterGroupDescriptor.WriterGroupId != 0)
            {
                // HasWriterGroupId only checks for a non-zero value. Once the filter value is
                // known to be non-zero, the equality test alone would give the same result, and
                // the presence test just names the reason for the mismatch.
                if ((!HasWriterGroupId) || (WriterGroupId != filter.WriterGroupDescriptor.WriterGroupId))
                    return false.AnnotateWithMemberName(SatisfiesAnnotationList, nameof(WriterGroupId));
            }

            // DataSetWriterId
            if (filter.DataSetWriterDescriptor.DataSetWriterId != 0)
            {
                if ((!HasDataSetWriterId) || (DataSetWriterId != filter.DataSetWriterDescriptor.DataSetWriterId))
                    return false.AnnotateWithMemberName(SatisfiesAnnotationList, nameof(DataSetWriterId));
            }

            // WriterGroupName
            if (!string.IsNullOrEmpty(filter.WriterGroupDescriptor.Name))
            {
                if ((!HasWriterGroupName) || (WriterGroupName != filter.WriterGroupDescriptor.Name))
                    return false.AnnotateWithMemberName(SatisfiesAnnotationList, nameof(WriterGroupName));
            }

            // DataSetWriterName
            if (!string.IsNullOrEmpty(filter.DataSetWriterDescriptor.Name))
            {
                if ((!HasDataSetWriterName) || (DataSetWriterName != filter.DataSetWriterDescriptor.Name))
                    return false.AnnotateWithMemberName(SatisfiesAnnotationList, nameof(DataSetWriterName));
            }

            // All five criteria are independent. Each failing branch records the member name in
            // the thread-local annotation list and returns false immediately, so only the first
            // mismatch is recorded.
            return true;
        }

        /// <summary>
        /// Returns <see cref="String"/> that represents the current instance.
        /// </summary>
        /// <returns><see cref="String"/> that represents the current instance.</returns>
        public override String ToString()
        {
            // Only the parts that are present are listed. For example, publisher 3 with writer
            // group 10 and no names gives "publisher=3, group=10". An instance where nothing is
            // set gives an empty string.
            var stringList = new System.Collections.Generic.List<string>();
            if (HasPublisherId)
                stringList.Add($"publisher={PublisherId}");
            if (HasWriterGroupId)
                stringList.Add($"group={WriterGroupId}");
            if (HasWriterGroupName)
                stringList.Add($"groupName={WriterGroupName}");
            if (HasDataSetWriterId)
                stringList.Add($"writer={DataSetWriterId}");
            if (HasDataSetWriterName)
                stringList.Add($"writerName={DataSetWriterName}");
            return string.Join(", ", stringList);
        }

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <returns>A new object that is a copy of this instance.</returns>
        public override Object Clone()
        {
            // Clone goes through the copy constructor, so the copy gets its own publisher id.
            return DeepClone();
        }
        #endregion

        #region ComTypes._UAPubSubLocators implementation

        /// <summary>
        /// This member is for internal use only.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string ComTypes._UAPubSubLocators.DisplayString => ToString();

        /// <summary>
        /// <see cref="UAPubSubLocators.DataSetWriterName"/>.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string ComTypes._UAPubSubLocators.DataSetWriterName
        {
            get { return DataSetWriterName; }
            // COM callers may pass null. It is mapped to an empty string, meaning "no name",
            // instead of reaching the setter, which would throw ArgumentNullException.
            set { DataSetWriterName = (value != null) ? value : ""; }
        }

        /// <summary>
        /// <see cref="UAPubSubLocators.WriterGroupName"/>.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string ComTypes._UAPubSubLocators.WriterGroupName
        {
            get { return WriterGroupName; }
            set { WriterGroupName = (value != null) ? value : ""; }
        }
        int ComTypes._UAPubSubLocators.CompareTo(object other)
        {
            // A non-null argument of another type throws InvalidCastException here. Null goes
            // through and compares as less than this instance.
            return CompareTo((UAPubSubLocators) other);
        }

        #endregion

        #region Protected and private methods

        /// <summary>
        /// Determines whether the specified <see cref="UAPubSubLocators"/> is equal to the current instance.
        /// </summary>
        /// <returns>true if the specified <see cref="UAPubSubLocators"/> is equal to the current instance; otherwise, false.</returns>
        /// <param name="other">The <see cref="UAPubSubLocators"/> to compare with the current instance. </param>
        protected bool Equals([NotNull] UAPubSubLocators other)
        {
            other.RequiresNotNull(nameof(other));
            // The base comparison runs first, so state held by Info also takes part in equality.
            // The names use ordinal string equality.
            return base.Equals(other)

                   && (_dataSetWriterName == other.DataSetWriterName)
                   && (_dataSetWriterId == other._dataSetWriterId)
                   && Equals(_publisherId, other._publisherId)
                   && (_writerGroupId == other._writerGroupId)
                   && (_writerGroupName == other.WriterGroupName)
                ;
        }

        /// <summary>
        /// Returns a deep clone of this instance (or actually, of its mutable parts).
        /// </summary>
        /// <returns>A copy of this instance.</returns>
        [NotNull]
        private UAPubSubLocators DeepClone()
        {
            return new UAPubSubLocators(this);
        }
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }
        #endregion

        #region Generated code

        private void ResetPublisherId()
        {
            _publisherId = UAPublisherId.Null;
        }

        private bool ShouldSerializePublisherId()
        {
            // The publisher is serialized by the designer only when it is set, which pairs with
            // ResetPublisherId restoring UAPublisherId.Null.
            return !(_publisherId.IsNull);
        }

        System.Type ComTypes._UAPubSubLocators.GetType()
        {
            return base.GetType();
        }

        /// <summary>
        /// Populates a <see cref="SerializationInfo"/> with the data that is needed to serialize the object.
        /// </summary>
        /// <param name="info">The <see cref="SerializationInfo"/> to populate with data.</param>
        /// <param name="context">The destination (see <see cref="StreamingContext"/>) for this serialization.</param>
        [Throws(typeof(ArgumentNullException))]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.RequiresNotNull(nameof(info));
            // The base state is written first, mirroring the serialization constructor, which
            // reads it through the base constructor before reading these five keys.
            base.GetObjectData(info, context);
            info.AddValue("DataSetWriterId", DataSetWriterId);
            info.AddValue("DataSetWriterName", DataSetWriterName);
            info.AddValue("PublisherId", PublisherId);
            info.AddValue("WriterGroupId", WriterGroupId);
            info.AddValue("WriterGroupName", WriterGroupName);
        }
        #endregion
    }
}
