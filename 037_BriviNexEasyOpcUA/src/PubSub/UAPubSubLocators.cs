// Re-enable some warnings, so that we see them in this class:
#pragma warning restore 1570, 1591, 1573, 1712

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Framework;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Testing.Internal;
using BriviNex.EasyOpc.Annotations;
using BriviNex.EasyOpc.UA.Toolkit.PubSub;
using BriviNex.EasyOpc.UA.Authorization;
using BriviNex.EasyOpc.UA.Discovery;
using BriviNex.EasyOpc.UA.Engine;
using BriviNex.EasyOpc.UA.OperationModel;
using BriviNex.EasyOpc.UA.PubSub.ComTypes;
using BriviNex.EasyOpc.UA.Runtime.OperationModel;
using BriviNex.EasyOpc.UA.Sdk.DataSetCodecs;
using BriviNex.EasyOpc.UA.Sdk.PubSub;

namespace BriviNex.EasyOpc.UA.PubSub
{
    /// <summary>
    /// Contains PubSub locator information.
    /// </summary>
    [ComVisible(true)]
    [Guid("3F9EC413-1A2E-4E0E-A8B3-1F283BB0029A")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(_UAPubSubLocators))]
    [Serializable]
    [Designable]
    [DisplayName("OPC UA PubSub Locators")]
    [Description("Contains PubSub locator information.")]
    public class UAPubSubLocators : Info, _UAPubSubLocators, IComparable<UAPubSubLocators>
    {
        #region Constructors

        /// -
        public UAPubSubLocators()
        // Pretty much everything is done by class/field initializers.
        {
        }

        /// -
        public UAPubSubLocators([NotNull] UAPublisherId publisherId)
            : this(publisherId: Always.PassThroughNonNull(publisherId, nameof(publisherId)), writerGroupId: 0, dataSetWriterId: 0)
        // Pretty much everything is done by constructor chaining.
        {
        }

        /// -
        [Throws(typeof(ArgumentOutOfRangeException))]
        public UAPubSubLocators([NotNull] UAPublisherId publisherId,
            [ValueLimits(0, 0xFFFF)] int writerGroupId,
            [ValueLimits(0, 0xFFFF)] int dataSetWriterId)
        {
            // An out-of-range id throws before any field is assigned, so a failed construction
            // never yields a half-filled object. The accepted range 0 to 0xFFFF (65535) is the
            // same one the WriterGroupId and DataSetWriterId setters enforce.
            Always.RequiresNotNull(publisherId, nameof(publisherId));
            // writerGroupId == 0 means that writer group number is not defined
            Always.Requires<ArgumentOutOfRangeException>(0 <= writerGroupId && writerGroupId <= 0xFFFF, nameof(writerGroupId));
            // dataSetWriterId == 0 means that dataset writer number is not defined
            Always.Requires<ArgumentOutOfRangeException>(0 <= dataSetWriterId && dataSetWriterId <= 0xFFFF, nameof(dataSetWriterId));

            // Both names are not set here and keep their field initializer value "", so
            // HasWriterGroupName and HasDataSetWriterName are false for an instance built by this
            // constructor.
            _publisherId = publisherId;
            _writerGroupId = writerGroupId;
            _dataSetWriterId = dataSetWriterId;
        }

        /// -
        public UAPubSubLocators([NotNull] UAPubSubLocators pubSubLocators)
            : base(Always.PassThroughNonNull(pubSubLocators, nameof(pubSubLocators)))
            // Pretty much everything is done by constructor chaining.
        {
            // The copy gets its own UAPublisherId built from the source's, instead of reusing the
            // same reference; the ids are value types and the strings are immutable, so they are
            // assigned directly. The base constructor copies whatever state Info holds.
            _dataSetWriterId = pubSubLocators.DataSetWriterId;
            _dataSetWriterName = pubSubLocators.DataSetWriterName;
            _publisherId = new UAPublisherId(pubSubLocators.PublisherId);
            _writerGroupId = pubSubLocators.WriterGroupId;
            _writerGroupName = pubSubLocators.WriterGroupName;
        }

        /// ------------------------------------------------------------------------------------------------------------------------
        /// <summary>Serialization support constructor.</summary>
        /// <param name="info">The SerializationInfo instance.</param>
        /// <param name="context">The StreamingContext instance.</param>
        [Throws(typeof(ArgumentNullException))]
        protected UAPubSubLocators([NotNull] SerializationInfo info, StreamingContext context)
            : base(Always.PassThroughNonNull(info, nameof(info)), context)
        {
            // The keys come from nameof of the properties and must match those written in
            // GetObjectData; renaming one of these properties changes its key, and data serialized
            // under the old name would then fail to load.
            _dataSetWriterId = info.GetInt32(nameof(DataSetWriterId));
            _dataSetWriterName = info.GetStringNotNull(nameof(DataSetWriterName));
            _publisherId = info.GetObjectNotNull<UAPublisherId>(nameof(PublisherId));
            _writerGroupId = info.GetInt32(nameof(WriterGroupId));
            _writerGroupName = info.GetStringNotNull(nameof(WriterGroupName));
        }

        /// <summary>
        /// Builds locators from a toolkit notification header. Null names become "" so the non-null
        /// string invariant holds, and a publisher id that IsValidInternalValue rejects becomes
        /// UAPublisherId.Null, which makes HasPublisherId false rather than throwing.
        /// </summary>
        internal UAPubSubLocators([NotNull] Toolkit.PubSub.NotificationHeader sdkNotificationHeader)
        {
            _dataSetWriterId = sdkNotificationHeader.DataSetWriterId;
            _dataSetWriterName = sdkNotificationHeader.DataSetWriterName ?? "";
            _publisherId = UAPublisherId.IsValidInternalValue(sdkNotificationHeader.PublisherId, true)
                ? UAPublisherId.FromInternalValue(sdkNotificationHeader.PublisherId, true) : UAPublisherId.Null;
            _writerGroupId = sdkNotificationHeader.WriterGroupId;
            _writerGroupName = sdkNotificationHeader.WriterGroupName ?? "";
        }

        /// <summary>
        /// Mirrors the notification-header constructor for the SDK locator type; the two must apply
        /// the same mapping, or locators for the same message would compare differently depending
        /// on their source.
        /// </summary>
        internal UAPubSubLocators([NotNull] Sdk.PubSub.PubSubLocators sdkPubSubLocators)
        {
            _dataSetWriterId = sdkPubSubLocators.DataSetWriterId;
            _dataSetWriterName = sdkPubSubLocators.DataSetWriterName ?? "";
            _publisherId = UAPublisherId.IsValidInternalValue(sdkPubSubLocators.PublisherId, true)
                ? UAPublisherId.FromInternalValue(sdkPubSubLocators.PublisherId, true) : UAPublisherId.Null;
            _writerGroupId = sdkPubSubLocators.WriterGroupId;
            _writerGroupName = sdkPubSubLocators.WriterGroupName ?? "";
        }

        #endregion // Constructors

        #region Creation

        /// <summary>
        /// Each access builds a new empty instance, so a caller that changes the result does not
        /// affect other users. Test for it with == or Equals, not by reference.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static UAPubSubLocators Null => new UAPubSubLocators();

        #endregion

        #region Fields

        /// <summary>
        /// The field defaults (ids 0, names "", publisher UAPublisherId.Null) are exactly the "not
        /// defined" values that the Has* properties test for, so a default-constructed object
        /// reports nothing as present.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _dataSetWriterId;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string _dataSetWriterName = "";
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private UAPublisherId _publisherId = UAPublisherId.Null;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string _writerGroupName = "";
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _writerGroupId;

        #endregion // Fields

        #region ThreadStatic fields

        /// <summary>
        /// Each thread has its own list, and it is null unless that thread sets it. Satisfies
        /// passes it to AnnotateWithMemberName together with the name of the member whose check
        /// failed.
        /// </summary>
        [CanBeNull]
        [ItemNotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ThreadStatic]
        internal static List<string> SatisfiesAnnotationList;

        #endregion // ThreadStatic fields

        #region Comparison operators

        /// -
        public static bool operator !=([CanBeNull] UAPubSubLocators left, [CanBeNull] UAPubSubLocators right)
        {
            // The static object.Equals handles nulls: it returns true for the same reference and
            // false when exactly one side is null; otherwise it calls the Equals(object) override
            // below.
            return !Equals(left, right);
        }

        /// -
        public static bool operator <([CanBeNull] UAPubSubLocators left, [CanBeNull] UAPubSubLocators right)
        {
            // Comparer<T>.Default sorts null before any instance and treats two nulls as equal,
            // and otherwise calls CompareTo. The relational operators therefore never throw on
            // null operands.
            return Comparer<UAPubSubLocators>.Default.Compare(left, right) < 0;
        }

        /// -
        public static bool operator <=([CanBeNull] UAPubSubLocators left, [CanBeNull] UAPubSubLocators right)
        {
            return Comparer<UAPubSubLocators>.Default.Compare(left, right) <= 0;
        }

        /// -
        public static bool operator ==([CanBeNull] UAPubSubLocators left, [CanBeNull] UAPubSubLocators right)
        {
            return Equals(left, right);
        }

        /// -
        public static bool operator >([CanBeNull] UAPubSubLocators left, [CanBeNull] UAPubSubLocators right)
        {
            return Comparer<UAPubSubLocators>.Default.Compare(left, right) > 0;
        }

        /// -
        public static bool operator >=([CanBeNull] UAPubSubLocators left, [CanBeNull] UAPubSubLocators right)
        {
            return Comparer<UAPubSubLocators>.Default.Compare(left, right) >= 0;
        }

        #endregion // Comparison operators

        #region Public properties

        /// <summary>Identifies the writer group.</summary>
        [Category("General")]
        [DisplayName("Writer Group Id")]
        [Description("Identifies the writer group.")]
        [DefaultValue(0)]
        [ValueLimits(0, 0xFFFF)]
        [IsValueEvident(true)]
        [PropertyBehavior(true)]
        public int WriterGroupId
        {
            // The setter enforces the same 0..0xFFFF range as the constructor; 0 is accepted and
            // makes HasWriterGroupId false.
            get { return _writerGroupId; }
            [Throws(typeof(ArgumentOutOfRangeException))]
            set { Always.Requires<ArgumentOutOfRangeException>(0 <= value && value <= 0xFFFF, nameof(value)); _writerGroupId = value; }
        }

        /// <summary>The name of the writer group.</summary>
        [Category("Advanced")]
        [DisplayName("Writer Group Name")]
        [Description("The name of the writer group.")]
        [DefaultValue("")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [IsValueEvident(true)]
        [NotNull]
        [PropertyBehavior(true)]
        public string WriterGroupName
        {
            get { return _writerGroupName; }
            // Null throws, but "" is accepted and means the name is absent, because
            // HasWriterGroupName tests for an empty string.
            set { _writerGroupName = Always.PassThroughNonNull(value, nameof(value)); }
        }

        /// <summary>Identifies the dataset writer.</summary>
        [Category("General")]
        [DisplayName("Dataset Writer Id")]
        [Description("Identifies the dataset writer.")]
        [DefaultValue(0)]
        [ValueLimits(0, 0xFFFF)]
        [IsValueEvident(true)]
        [PropertyBehavior(true)]
        public int DataSetWriterId
        {
            // Same rule as WriterGroupId: any value outside 0..0xFFFF throws, and 0 makes
            // HasDataSetWriterId false.
            get { return _dataSetWriterId; }
            [Throws(typeof(ArgumentOutOfRangeException))]
            set { Always.Requires<ArgumentOutOfRangeException>(0 <= value && value <= 0xFFFF, nameof(value)); _dataSetWriterId = value; }
        }

        /// <summary>The name of the dataset writer.</summary>
        [Category("Advanced")]
        [DisplayName("Dataset Writer Name")]
        [Description("The name of the dataset writer.")]
        [DefaultValue("")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [IsValueEvident(true)]
        [NotNull]
        [PropertyBehavior(true)]
        public string DataSetWriterName
        {
            // Null is rejected and "" means absent, as for WriterGroupName.
            get { return _dataSetWriterName; }
            set { _dataSetWriterName = Always.PassThroughNonNull(value, nameof(value)); }
        }

        /// <summary>Determines whether the writer group Id is included in the dataset data.</summary>
        [Category("Classification")]
        [DisplayName("Has Writer Group Id")]
        [Description("Determines whether the writer group Id is included in the dataset data.")]
        [DefaultValue(false)]
        [IsValueEvident(true)]
        public bool HasWriterGroupId => WriterGroupId != 0;

        /// <summary>Determines whether the writer group name is included in the dataset data.</summary>
        [Category("Classification")]
        [DisplayName("Has Writer Group Name")]
        [Description("Determines whether the writer group name is included in the dataset data.")]
        [DefaultValue(false)]
        [IsValueEvident(true)]
        public bool HasWriterGroupName => !string.IsNullOrEmpty(WriterGroupName);

        /// <summary>Determines whether the dataset writer Id is included in the dataset data.</summary>
        [Category("Classification")]
        [DisplayName("Has Dataset Writer Id")]
        [Description("Determines whether the dataset writer Id is included in the dataset data.")]
        [DefaultValue(false)]
        [IsValueEvident(true)]
        public bool HasDataSetWriterId => DataSetWriterId != 0;

        /// <summary>Determines whether the dataset writer name is included in the dataset data.</summary>
        [Category("Classification")]
        [DisplayName("Has Dataset Writer Name")]
        [Description("Determines whether the dataset writer name is included in the dataset data.")]
        [DefaultValue(false)]
        [IsValueEvident(true)]
        public bool HasDataSetWriterName => !string.IsNullOrEmpty(DataSetWriterName);

        /// <summary>Identifies the publisher.</summary>
        [Category("General")]
        [DisplayName("Publisher Id")]
        [Description("Identifies the publisher.")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [IsValueEvident(true)]
        [PropertyBehavior(true)]
        public UAPublisherId PublisherId
        {
            // To clear the publisher, assign UAPublisherId.Null; null itself is rejected by the
            // setter.
            get { return _publisherId; }
            set { _publisherId = Always.PassThroughNonNull(value, nameof(value)); }
        }

        /// <summary>Determines whether the publisher Id is included in the dataset data.</summary>
        [Category("Classification")]
        [DisplayName("Has Publisher Id")]
        [Description("Determines whether the publisher Id is included in the dataset data.")]
        [DefaultValue(false)]
        [IsValueEvident(true)]
        public bool HasPublisherId => !PublisherId.IsNull;

        #endregion // Public properties

        #region Overridden methods

        /// <summary>Determines whether the specified instance is considered equal to another instance.</summary>
        /// <param name="obj">The other instance to compare to.</param>
        /// <returns><c>true</c> if instances are considered equal; <c>false</c> otherwise.</returns>
        public override bool Equals(object obj)
        {
            // The exact-type test makes an instance of a derived class unequal to a base instance
            // with the same values, so equality stays symmetric.
            if (obj is null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            if (obj.GetType() != GetType())
                return false;
            return Equals((UAPubSubLocators)obj);
        }

        /// <summary>Returns a hash code for this instance. </summary>
        /// <returns>A 32-bit signed integer that is the hash code for this instance.</returns>
        public override int GetHashCode()
        {
            // Overflow wraps inside unchecked instead of throwing. The names are left out of the
            // hash, so locators that differ only by name collide, and Equals still tells them
            // apart. Equal objects share all hashed fields, so they get equal hashes.
            unchecked
            {
                int hashCode = base.GetHashCode();
                hashCode = (hashCode * 397) ^ _dataSetWriterId;
                hashCode = (hashCode * 397) ^ _publisherId.GetHashCode();
                hashCode = (hashCode * 397) ^ _writerGroupId;

                return hashCode;
            }
        }

        /// <summary>Reports a string that describes the value of the instance.</summary>
        /// <returns>The report string.</returns>
        public override string ToString()
        {
            // Only the parts that are present are listed. For example, with no publisher,
            // WriterGroupId 5 and DataSetWriterId 7 the result is "group=5, writer=7", and a
            // default instance gives "".
            var list = new List<string>();
            if (HasPublisherId)
                list.Add($"publisher={PublisherId}");
            if (HasWriterGroupId)
                list.Add($"group={WriterGroupId}");
            if (HasWriterGroupName)
                list.Add("groupName=" + WriterGroupName);
            if (HasDataSetWriterId)
                list.Add($"writer={DataSetWriterId}");
            if (HasDataSetWriterName)
                list.Add("writerName=" + DataSetWriterName);

            return string.Join(", ", list);
        }

        #endregion // Overridden methods

        #region ICloneable implementation

        /// <summary>Creates a clone of this instance.</summary>
        /// <returns>The clone.</returns>
        public override object Clone()
        {
            // Clone goes through DeepClone, which calls the copy constructor, so the clone has its
            // own publisher id object.
            return DeepClone();
        }

        #endregion // ICloneable implementation

        #region IComparable<> implementation

        /// <summary>Compares the current instance with another instance of the same type and returns an integer that indicates whether the current instance
        /// precedes, follows, or occurs in the same position in the sort order as the other instance.</summary>
        /// <param name="other">An instance to compare with the current instance.</param>
        /// <returns>
        /// A value that indicates the relative order of the objects being compared.
        /// The return value has the following meanings:
        /// <list type="bullet">
        /// <item><description>Less than zero: This object is less than the other parameter.</description></item>
        /// <item><description>Zero: This object is equal to other.</description></item>
        /// <item><description>Greater than zero: This object is greater than other.</description></item>
        /// </list>
        /// </returns>
        public int CompareTo([CanBeNull] UAPubSubLocators other)
        {
            // Fields are compared in this order: publisher, writer group id, dataset writer id,
            // writer group name, dataset writer name, and the first difference decides. Names use
            // ordinal comparison, so case matters. For example, equal publishers with group ids 1
            // and 2 give a negative result, whatever the names are.
            if (other is null)
                return 1;
            int result;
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

        #endregion IComparable<> implementation

        #region ISerializable implementation

        /// -
        [Throws(typeof(ArgumentNullException))]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // The base data is written first, then the same five keys that the serialization
            // constructor reads.
            Always.RequiresNotNull(info, nameof(info));

            base.GetObjectData(info, context);
            info.AddValue(nameof(DataSetWriterId), DataSetWriterId);
            info.AddValue(nameof(DataSetWriterName), DataSetWriterName);
            info.AddValue(nameof(PublisherId), PublisherId);
            info.AddValue(nameof(WriterGroupId), WriterGroupId);
            info.AddValue(nameof(WriterGroupName), WriterGroupName);
        }

        #endregion // ISerializable implementation

        #region _UAPubSubLocators implementation

        /// <summary>
        /// COM clients get the same text as ToString, including "" when nothing is present.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _UAPubSubLocators.DisplayString
        {
            get { return ToString(); }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _UAPubSubLocators.DataSetWriterName
        {
            get { return DataSetWriterName; }
            // Unlike the public property, the COM setter turns null into "" instead of throwing,
            // so COM callers can clear the name by passing null.
            set { DataSetWriterName = value ?? ""; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _UAPubSubLocators.WriterGroupName
        {
            get { return WriterGroupName; }
            // Same null-to-"" mapping as the COM DataSetWriterName setter.
            set { WriterGroupName = value ?? ""; }
        }

        /// <summary>
        /// The direct cast throws InvalidCastException for an argument of another type; null passes
        /// the cast and then compares as greater, returning 1.
        /// </summary>
        int _UAPubSubLocators.CompareTo(object other)
        {
            return CompareTo((UAPubSubLocators)other);
        }

        #endregion // _UAPubSubLocators implementation

        #region Other public methods

        /// <summary>Checks whether this instance is considered equal to another instance of the same type.</summary>
        /// <param name="other">The other instance to compare to.</param>
        /// <returns><c>true</c> if instances are considered equal; <c>false</c> otherwise.</returns>
        /// <seealso cref="Equals(object)"/>
        protected bool Equals([NotNull] UAPubSubLocators other)
        {
            // Compares both names (ordinal, case-sensitive), both ids and the publisher, plus the
            // base state. Calling it with null throws, so Equals(object) screens out null before
            // it gets here.
            Always.RequiresNotNull(other, nameof(other));

            return
                base.Equals(other) &&
                string.Equals(_dataSetWriterName, other.DataSetWriterName) &&
                _dataSetWriterId == other._dataSetWriterId &&
                _publisherId.Equals(other._publisherId) &&
                _writerGroupId == other._writerGroupId &&
                string.Equals(_writerGroupName, other.WriterGroupName);
        }

        #endregion // Other public methods

        #region Internal methods

        /// <summary>
        /// Only the criteria the filter sets are checked: a publisher, a non-zero id or a non-empty
        /// name. Unset criteria accept any value, and the checks run in the order publisher, group
        /// id, writer id, group name, writer name. The first mismatch returns false, annotated with
        /// that member. For example, a filter with WriterGroupId 3 rejects locators with
        /// WriterGroupId 0 even if everything else matches.
        /// </summary>
        internal bool Satisfies([NotNull] UADataSetSubscriptionDescriptor dataSetSubscriptionDescriptor, [NotNull] string messageMappingName)
        // Evaluates if given PubSubLocators configuration of the dataset subscription satisfies PubSubLocators of the received notification.
        // Method doesn't check for other conditions like connection protocol, dataset routing, message mapping, etc.
        {
            UASubscribeDataSetFilter filter = dataSetSubscriptionDescriptor.Filter;
            if (filter.HasPublisherId)
            {
                if (!HasPublisherId)
                {
                    return false.AnnotateWithMemberName(SatisfiesAnnotationList, nameof(PublisherId));
                }
                // When JSON may be subscribed, the publisher ids are compared by their
                // ToStringPublisherId text, so ids that format to the same string match; otherwise
                // UAPublisherId's != operator decides.
                if (UAPubSubUtilities.TransportPossiblySubscribesToJson(dataSetSubscriptionDescriptor.ConnectionDescriptor.EffectiveTransportProfileUriString) || messageMappingName == "Json")
                {
                    // Check if formatted strings are not equal if Json datasets was possibly subscribed
                    if (PublisherId.ToStringPublisherId() != filter.PublisherId.ToStringPublisherId())
                    {
                        return false.AnnotateWithMemberName(SatisfiesAnnotationList, nameof(PublisherId));
                    }

                }
                else
                {
                    // Check if publishers are not equal if Uadp datasets was possibly subscribed
                    if (PublisherId != filter.PublisherId)
                    {
                        return false.AnnotateWithMemberName(SatisfiesAnnotationList, nameof(PublisherId));
                    }

                }
            }
            // A locator without a writer group id (0) cannot satisfy a filter that names one, and
            // any other id must be equal.
            if (filter.WriterGroupDescriptor.WriterGroupId != 0)
            {
                if (!HasWriterGroupId || WriterGroupId != filter.WriterGroupDescriptor.WriterGroupId)
                {
                    return false.AnnotateWithMemberName(SatisfiesAnnotationList, nameof(WriterGroupId));
                }
            }
            // The same rule as for the writer group id, applied to the dataset writer id.
            if (filter.DataSetWriterDescriptor.DataSetWriterId != 0)
            {
                if (!HasDataSetWriterId || DataSetWriterId != filter.DataSetWriterDescriptor.DataSetWriterId)
                {
                    return false.AnnotateWithMemberName(SatisfiesAnnotationList, nameof(DataSetWriterId));
                }
            }
            // Name checks are exact and case-sensitive; a locator whose name is empty fails
            // whenever the filter gives a non-empty name.
            if (!string.IsNullOrEmpty(filter.WriterGroupDescriptor.Name))
            {
                if (!HasWriterGroupName || WriterGroupName != filter.WriterGroupDescriptor.Name)
                {
                    return false.AnnotateWithMemberName(SatisfiesAnnotationList, nameof(WriterGroupName));
                }
            }
            // The same rule as for the writer group name, applied to the dataset writer name.
            if (!string.IsNullOrEmpty(filter.DataSetWriterDescriptor.Name))
            {
                if (!HasDataSetWriterName || DataSetWriterName != filter.DataSetWriterDescriptor.Name)
                {
                    return false.AnnotateWithMemberName(SatisfiesAnnotationList, nameof(DataSetWriterName));
                }
            }

            // Every criterion the filter sets has matched; other conditions, such as the
            // connection protocol, are not checked here.
            return true;
        }

        #endregion // Internal methods

        #region Private methods

        [NotNull]
        private UAPubSubLocators DeepClone()
        {
            // The copy constructor builds a separate UAPublisherId, which is what makes this clone
            // deep rather than sharing the publisher object.
            return new UAPubSubLocators(this);
        }

        /// <summary>
        /// Contains no checks; the constructors and property setters do all the validation.
        /// </summary>
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        /// <summary>
        /// Follows the ResetX naming pattern that System.ComponentModel designers find by
        /// reflection; it restores the publisher to UAPublisherId.Null, because PublisherId has no
        /// DefaultValue attribute.
        /// </summary>
        private void ResetPublisherId()
        {
            _publisherId = UAPublisherId.Null;
        }

        /// <summary>
        /// Follows the ShouldSerializeX naming pattern for designers: the publisher id is persisted
        /// only when it is not UAPublisherId.Null.
        /// </summary>
        private bool ShouldSerializePublisherId()
        {
            return !_publisherId.IsNull;
        }

        #endregion // Private methods

        #region Explicitly defined interface members [must be placed last to be able to avoid ambiguity by IntelliSense](!)

        /// <summary>
        /// Returns the runtime type of the object, so COM clients can see a derived type.
        /// </summary>
        Type _UAPubSubLocators.GetType()
        {
            return base.GetType();
        }

        #endregion
    }
}
