using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml.Serialization;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic;
using BriviNex.BaseLib.Collections.Generic.Internal;
using BriviNex.BaseLib.Collections.Generic.Utilities;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.EasyOpc.UA.PubSub.ComTypes;
using BriviNex.EasyOpc.UA.PubSub.Configuration;

namespace BriviNex.EasyOpc.UA.PubSub
{
    /// <summary>
    /// Contains header information of the received PubSub message.
    /// </summary>
    [Designable]
    [DisplayName("OPC UA PubSub Header")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(ComTypes._UAPubSubHeader))]
    [ComVisible(true)]
    [Guid("C307BBEB-FA89-4BBD-9659-6C94B7A6B63F")]
    [Description("Contains header information of the received PubSub message.")]
    [Serializable()]
    public class UAPubSubHeader : UAPubSubLocators, ComTypes._UAPubSubHeader, IComparable<UAPubSubHeader>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private UAConfigurationVersion _configurationVersion = UAConfigurationVersion.Null;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string _messageMappingName = "";

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private object _origin = VoidObject.Instance;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string _transportMappingName = "";

        /// <summary>
        /// Gets the Null instance.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static UAPubSubHeader Null
        {
            // Each read builds a new instance, so changing the returned header never affects later
            // reads of Null.
            get { return new UAPubSubHeader(); }
        }

        /// <summary>
        /// Determines whether the data is compressed.
        /// </summary>
        [Category("Advanced")]
        [DefaultValue(false)]
        [Description("Determines whether the data is compressed.")]
        [DisplayName("Compressed")]
        [IsValueEvident(true)]
        [PropertyBehavior(true)]
        public bool Compressed { get; set; }

        /// <summary>
        /// Gets or sets the version information about the configuration of the dataset metadata.
        /// </summary>
        [Category("General")]
        [DisplayName("Configuration Version")]
        [Description("Version information about the configuration of the dataset metadata.")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        public UAConfigurationVersion ConfigurationVersion
        {
            get => _configurationVersion;
            // Null is refused; the empty state is UAConfigurationVersion.Null, which
            // HasConfigurationVersion reports as false.
            set => _configurationVersion = Always.PassThroughNonNull(value);
        }

        /// <summary>
        /// Gets the dataset class Id expressed as a string.
        /// </summary>
        [Category("General")]
        [DefaultValue("00000000-0000-0000-0000-000000000000")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DisplayName("Dataset Class Id String")]
        [Description("The globally unique identifier of the class of the dataset, expressed as a string.")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [IsValueEvident(true)]
        [NotNull]
        [PropertyBehavior(false)]
        [RefreshProperties(RefreshProperties.All)]
        [ValidValue("{00000000-0000-0000-0000-000000000000}")]
        [XmlIgnore]
        public string DataSetClassIdString
        {
            [Pure]
            get => DataSetClassId.ToString();
            // Guid.Parse accepts the usual GUID text forms, with or without braces; text that is
            // not a GUID throws FormatException and the Id stays as it was.
            set => DataSetClassId = Guid.Parse(Always.PassThroughNonNull(value));
        }

        /// <summary>
        /// Determines whether the data is encrypted.
        /// </summary>
        [Category("Advanced")]
        [DefaultValue(false)]
        [Description("Determines whether the data is encrypted.")]
        [DisplayName("Encrypted")]
        [PropertyBehavior(true)]
        public bool Encrypted { get; set; }

        /// <summary>
        /// Gets or sets the name of the message mapping, if known.
        /// </summary>
        [Category("Advanced")]
        [DefaultValue("")]
        [DisplayName("Message Mapping Name")]
        [Description("The name of the message mapping, if known.")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [PropertyBehavior(true)]
        public string MessageMappingName
        {
            get => _messageMappingName;
            set => _messageMappingName = Always.PassThroughNonNull(value);
        }

        /// <summary>
        /// Gets a value that determines whether there is a (non-null) configuration version in the dataset.
        /// </summary>
        [Category("Classification")]
        [DefaultValue(false)]
        [Description("Determines whether there is a (non-null) configuration version in the dataset.")]
        [DisplayName("Has Configuration Version")]
        [IsValueEvident(true)]
        public bool HasConfigurationVersion
        {
            get => !_configurationVersion.IsNull;
        }

        /// <summary>
        /// Gets a value that determines whether the dataset class Id is included in the dataset data.
        /// </summary>
        [Category("Classification")]
        [DefaultValue(false)]
        [Description("Determines whether the dataset class Id is included in the dataset data.")]
        [DisplayName("Has Dataset Class Id")]
        [IsValueEvident(true)]
        public bool HasDataSetClassId
        {
            // An all-zero Guid counts as "no class Id", so a header cannot tell an absent Id from
            // one that is present but zero.
            get => !DataSetClassId.IsEmpty();
        }

        /// <summary>
        /// Gets a value that determines whether dataset origin is present.
        /// </summary>
        [Category("Classification")]
        [DefaultValue(false)]
        [Description("Determines whether dataset origin is present.")]
        [DisplayName("Has Origin")]
        [IsValueEvident(true)]
        public bool HasOrigin
        {
            // VoidObject.Instance marks that there is no origin; null is not allowed, so this
            // instance is the only "absent" value.
            get => (Origin != VoidObject.Instance);
        }

        /// <summary>
        /// Gets or sets the globally unique identifier of the class of the dataset.
        /// </summary>
        [Category("General")]
        [Description("The globally unique identifier of the class of the dataset.")]
        [DisplayName("Dataset Class Id")]
        [IsValueEvident(true)]
        [PropertyBehavior(true)]
        [TypeConverter(typeof(GuidConverter))]
        public Guid DataSetClassId { get; set; }

        /// <summary>
        /// Gets or sets the origin of the dataset
        /// (the type depends on the transport mapping used).
        /// </summary>
        [Category("Advanced")]
        [DisplayName("Origin")]
        [Description("Indicates the origin of the dataset (the type and semantics depend on the transport used).")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [IsValueEvident(true)]
        [PropertyBehavior(true)]
        public object Origin
        {
            get => _origin;
            // Use ResetOrigin or assign VoidObject.Instance to clear the origin; null throws.
            set => _origin = Always.PassThroughNonNull(value);
        }

        /// <summary>
        /// Determines whether the dataset message is retained by the server.
        /// </summary>
        [Category("Advanced")]
        [DefaultValue(false)]
        [Description("Determines whether the dataset message is retained by the server.")]
        [DisplayName("Retain")]
        [IsValueEvident(true)]
        [PropertyBehavior(true)]
        public bool Retain { get; set; }

        /// <summary>
        /// Determines whether the data is signed.
        /// </summary>
        [Category("Advanced")]
        [DefaultValue(false)]
        [Description("Determines whether the data is signed.")]
        [DisplayName("Signed")]
        [PropertyBehavior(true)]
        public bool Signed { get; set; }

        /// <summary>
        /// Gets or sets the name of the transport mapping, if known.
        /// </summary>
        [Category("Advanced")]
        [DefaultValue("")]
        [DisplayName("Transport Mapping Name")]
        [Description("The name of the transport mapping, if known.")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [PropertyBehavior(true)]
        public string TransportMappingName
        {
            get => _transportMappingName;
            set => _transportMappingName = Always.PassThroughNonNull(value);
        }

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UAPubSubHeader"/> class.
        /// </summary>
        public UAPubSubHeader()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UAPubSubHeader" /> class with specified parameters.
        /// </summary>
        /// <param name="publisherId">The identifier of a publisher.</param>
        /// <param name="writerGroupId">The identifier of the writer group.</param>
        /// <param name="dataSetWriterId">The identifier of the dataset writer.</param>
        /// <param name="dataSetClassId">The globally unique identifier of the class of the dataset.</param>
        /// <param name="configurationVersion">The version information about the configuration of the dataset metadata.</param>
        /// <remarks>
        /// All parameters belong to a path that allows to locate the server node in the server's PubSub configuration.
        /// </remarks>
        public UAPubSubHeader([NotNull] UAPublisherId publisherId, int writerGroupId, int dataSetWriterId,
            Guid dataSetClassId, [NotNull] UAConfigurationVersion configurationVersion)
            : base(publisherId.PassThroughNonNull(nameof(publisherId)), writerGroupId, dataSetWriterId)
        {
            Always.RequiresNotNull(configurationVersion);

            // The argument was checked just above, so the field is set directly without going
            // through the property.
            _configurationVersion = configurationVersion;
            DataSetClassId = dataSetClassId;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UAPubSubHeader" /> class based on
        /// another <see cref="UAPubSubHeader"/>.
        /// </summary>
        /// <param name="pubSubHeader">A <see cref="UAPubSubHeader"/> object to initialize from.</param>
        public UAPubSubHeader([NotNull] UAPubSubHeader pubSubHeader)
            : base(pubSubHeader.PassThroughNonNull(nameof(pubSubHeader)))
        {
            // Copies the values of each field but not the objects behind them, so the copy shares
            // the same ConfigurationVersion and Origin instances as the source.
            Compressed = pubSubHeader.Compressed;
            _configurationVersion = pubSubHeader.ConfigurationVersion;
            DataSetClassId = pubSubHeader.DataSetClassId;
            Encrypted = pubSubHeader.Encrypted;
            _messageMappingName = pubSubHeader.MessageMappingName;
            _origin = pubSubHeader.Origin;
            Retain = pubSubHeader.Retain;
            Signed = pubSubHeader.Signed;
            TransportMappingName = pubSubHeader.TransportMappingName;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UAPubSubHeader" /> class
        /// based on a pub-sub locators object.
        /// </summary>
        /// <param name="pubSubLocators">A <see cref="T:BriviNex.EasyOpc.UA.PubSub.UAPubSubLocators" /> object to initialize from.</param>
        public UAPubSubHeader([NotNull] UAPubSubLocators pubSubLocators)
            : base(pubSubLocators.PassThroughNonNull(nameof(pubSubLocators)))
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UAPubSubHeader" /> class as described by
        /// the provided <see cref="SerializationInfo" /> and <see cref="StreamingContext" />.
        /// </summary>
        /// <param name="info">The <see cref="SerializationInfo" /> with the information about serialized data.</param>
        /// <param name="context">The <see cref="StreamingContext" /> with the contextual information about the source of destination.</param>
        [Throws(typeof(ArgumentNullException))]
        protected UAPubSubHeader([NotNull] SerializationInfo info, StreamingContext context)
            : base(info.PassThroughNonNull(nameof(info)), context)
        {
            Compressed = info.GetBoolean("Compressed");
            // The field names must match the keys written in GetObjectData; renaming a key on one
            // side breaks reading of data written on the other.
            _configurationVersion = info.GetObjectNotNull<UAConfigurationVersion>("ConfigurationVersion");
            DataSetClassId = info.GetObject<Guid>("DataSetClassId");
            Encrypted = info.GetBoolean("Encrypted");
            _messageMappingName = info.GetStringNotNull("MessageMappingName");
            // Assigned through the property, so a stored null origin is refused instead of ending
            // up in the field.
            Origin = info.GetObjectNotNull("Origin");
            Retain = info.GetBoolean("Retain");
            Signed = info.GetBoolean("Signed");
            _transportMappingName = info.GetStringNotNull("TransportMappingName");
        }

        /// <summary>
        /// Determines whether the specified object identifiers are not considered to be equal.
        /// </summary>
        /// <param name="left">The left object to compare.</param>
        /// <param name="right">The right object to compare.</param>
        /// <returns>True when the operands are not considered to be equal, false otherwise.</returns>
        public static bool operator !=([CanBeNull] UAPubSubHeader left, [CanBeNull] UAPubSubHeader right)
        {
            // Equals here is the static object.Equals, which handles null on either side and then
            // calls the overridden Equals(object).
            return !Equals(left, right);
        }

        /// <summary>
        /// Determines whether the first specified object identifiers is considered to be less than the second object identifier.
        /// </summary>
        /// <param name="left">The left object to compare.</param>
        /// <param name="right">The right object to compare.</param>
        /// <returns>True when the left operand is considered to be less than the right operand, false otherwise.</returns>
        public static bool operator <([CanBeNull] UAPubSubHeader left, [CanBeNull] UAPubSubHeader right)
        {
            // Comparer.Default puts null before any instance and calls CompareTo otherwise, so the
            // operators accept null operands.
            return Comparer<UAPubSubHeader>.Default.Compare(left, right) < 0;
        }

        /// <summary>
        /// Determines whether the first specified object identifiers is considered to be less or equal to than the second object identifier.
        /// </summary>
        /// <param name="left">The left object to compare.</param>
        /// <param name="right">The right object to compare.</param>
        /// <returns>True when the left operand is considered to be less than or equal to the right operand, false otherwise.</returns>
        public static bool operator <=([CanBeNull] UAPubSubHeader left, [CanBeNull] UAPubSubHeader right)
        {
            return Comparer<UAPubSubHeader>.Default.Compare(left, right) <= 0;
        }

        /// <summary>
        /// Determines whether the specified object identifiers are considered to be equal.
        /// </summary>
        /// <param name="left">The left object to compare.</param>
        /// <param name="right">The right object to compare.</param>
        /// <returns>True when the operands are considered to be equal, false otherwise.</returns>
        public static bool operator ==([CanBeNull] UAPubSubHeader left, [CanBeNull] UAPubSubHeader right)
        {
            return Equals(left, right);
        }

        /// <summary>
        /// Determines whether the first specified object identifiers is considered to be greater than the second object identifier.
        /// </summary>
        /// <param name="left">The left object to compare.</param>
        /// <param name="right">The right object to compare.</param>
        /// <returns>True when the left operand is considered to be greater than the right operand, false otherwise.</returns>
        public static bool operator >([CanBeNull] UAPubSubHeader left, [CanBeNull] UAPubSubHeader right)
        {
            return Comparer<UAPubSubHeader>.Default.Compare(left, right) > 0;
        }

        /// <summary>
        /// Determines whether the first specified object identifiers is considered to be greater or equal to than the second object identifier.
        /// </summary>
        /// <param name="left">The left object to compare.</param>
        /// <param name="right">The right object to compare.</param>
        /// <returns>
        /// True when the left operand is considered to be greater than or equal to the right argument, false otherwise.
        /// </returns>
        public static bool operator >=([CanBeNull] UAPubSubHeader left, [CanBeNull] UAPubSubHeader right)
        {
            return Comparer<UAPubSubHeader>.Default.Compare(left, right) >= 0;
        }

        /// <summary>
        /// Determines whether the specified object is equal to the current instance.
        /// </summary>
        /// <param name="obj">The object to compare with the current instance.</param>
        /// <returns>true if the specified <see cref="object" /> is equal to the current instance; otherwise, false.</returns>
        public override bool Equals(object? obj)
        {
            if (ReferenceEquals(null, obj))
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            if (obj.GetType() != GetType())
                return false;
            return Equals((UAPubSubHeader) obj);
        }

        /// <summary>
        /// Gets the hash code for this instance.
        /// </summary>
        /// <returns>A hash code for the current instance.</returns>
        public override int GetHashCode()
        {
            // Only the base locator hash and DataSetClassId feed the hash; Equals compares more
            // fields, so headers that differ only in flags, names or origin share a hash code,
            // which is allowed because equal headers still hash alike.
            return base.GetHashCode() * 397 ^ DataSetClassId.GetHashCode();
        }

        /// <summary>
        /// Returns a value that determines whether this pub-sub header satisfies the specified data set subscription descriptor.
        /// </summary>
        /// <param name="dataSetSubscriptionDescriptor">The data set subscription descriptor.</param>
        public bool Satisfies([NotNull] UADataSetSubscriptionDescriptor dataSetSubscriptionDescriptor)
        {
            Always.RequiresNotNull(dataSetSubscriptionDescriptor);
            // The descriptor must already be resolved; only the pre-resolved subscription data can
            // be matched against this header.
            Always.Requires(!dataSetSubscriptionDescriptor.RequiresResolution);

            // The overload that takes the message mapping name runs the checks shared with the
            // locator level; if it fails, no further check is made.
            if (!Satisfies(dataSetSubscriptionDescriptor, MessageMappingName))
                return false;

            var filter = dataSetSubscriptionDescriptor.Filter;

            var dataSetMetaData = dataSetSubscriptionDescriptor.DataSetMetaData;
            if (dataSetMetaData != null)
            {
                // The class Id check applies only when the metadata carries a class Id; without
                // metadata, or with an empty Id there, any class Id in this header passes.
                if (dataSetMetaData.HasDataSetClassId)
                {
                    // An empty class Id in this header cannot match a non-empty one in the
                    // metadata, so it fails here before the values are compared.
                    if (!HasDataSetClassId)
                        return false.AnnotateWithMemberName(SatisfiesAnnotationList, nameof(DataSetClassId));

                    if (DataSetClassId != dataSetMetaData.DataSetClassId)
                        return false.AnnotateWithMemberName(SatisfiesAnnotationList, nameof(DataSetClassId));
                }
            }

            // With no origin pattern in the filter, origin plays no part, and a header without an
            // origin still passes.
            if (filter.HasOriginPattern)
            {
                if (!HasOrigin)
                    return false.AnnotateWithMemberName(SatisfiesAnnotationList, nameof(Origin));

                // The origin is turned into text with the invariant culture, so the same origin
                // value gives the same pattern input on machines with different regional settings.
                if (!Origin.FormatToString(CultureInfo.InvariantCulture).MatchPattern(filter.OriginPattern))
                    return false.AnnotateWithMemberName(SatisfiesAnnotationList, nameof(Origin));
            }

            return true;
        }

        /// <summary>
        /// Sets the origin of the dataset. May be called through COM in circumstances where direct setting of a property is not possible.
        /// </summary>
        /// <param name="value">The origin of the dataset.</param>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void SetOrigin(object? value)
        {
            // Lets COM clients set the origin through a method; null is refused here as it is by
            // the property.
            Origin = value.PassThroughNonNull();
        }

        /// <summary>
        /// Returns a displayable string representation of this object.
        /// </summary>
        /// <returns>A displayable string representation of this object.</returns>
        public override string ToString()
        {
            // Start with the result of the base class
            var nonEmptyStrings = new List<string>();
            // Locator text comes first; each later part is added only when it differs from the
            // default, so a default header gives an empty string.
            String baseString = base.ToString();
            if (!String.IsNullOrEmpty(baseString))
                nonEmptyStrings.Add(baseString);

            if (HasDataSetClassId)
                nonEmptyStrings.Add($"class={DataSetClassId}");

            if (HasOrigin)
                nonEmptyStrings.Add($"origin={Origin}");

            if (Retain)
                nonEmptyStrings.Add("retain");

            if (!String.IsNullOrEmpty(MessageMappingName))
                nonEmptyStrings.Add("mapping=" + MessageMappingName);

            if (Signed)
                nonEmptyStrings.Add("signed");

            if (Encrypted)
                nonEmptyStrings.Add("encrypted");

            if (Compressed)
                nonEmptyStrings.Add("compressed");

            return String.Join(", ", nonEmptyStrings);
        }

        /// <summary>
        /// Creates a deep copy of this object.
        /// </summary>
        /// <returns>A deep copy of this object.</returns>
        public override object Clone()
        {
            // Clone goes through the copy constructor, so it always returns a plain UAPubSubHeader
            // even when called on a derived instance.
            return DeepClone();
        }

        [NotNull]
        private UAPubSubHeader DeepClone()
        {
            return new UAPubSubHeader(this);
        }

        /// <summary>
        /// Resets the configuration version to the default.
        /// </summary>
        private void ResetConfigurationVersion()
        {
            ConfigurationVersion = UAConfigurationVersion.Null;
        }

        /// <summary>
        /// Determines whether the value of the <see cref="ConfigurationVersion" /> property should be serialized (in a designer).
        /// </summary>
        /// <returns>True when the value of the <see cref="ConfigurationVersion" /> property should be serialized (in a designer), false otherwise.</returns>
        private bool ShouldSerializeConfigurationVersion()
        {
            // The designer skips this property while it still holds the Null version, matching
            // what ResetConfigurationVersion sets.
            return ConfigurationVersion != UAConfigurationVersion.Null;
        }

        /// <summary>
        /// Resets the dataset class Id to the default.
        /// </summary>
        private void ResetDataSetClassId()
        {
            DataSetClassId = Guid.Empty;
        }

        /// <summary>
        /// Determines whether the value of the <see cref="DataSetClassId" /> property should be serialized (in a designer).
        /// </summary>
        /// <returns>True when the value of the <see cref="DataSetClassId" /> property should be serialized (in a designer), false otherwise.</returns>
        private bool ShouldSerializeDataSetClassId()
        {
            return DataSetClassId != Guid.Empty;
        }

        /// <summary>
        /// Resets the origin to the default.
        /// </summary>
        private void ResetOrigin()
        {
            Origin = VoidObject.Instance;
        }

        /// <summary>
        /// Determines whether the value of the <see cref="Origin" /> property should be serialized (in a designer).
        /// </summary>
        /// <returns>True when the value of the <see cref="Origin" /> property should be serialized (in a designer), false otherwise.</returns>
        private bool ShouldSerializeOrigin()
        {
            return HasOrigin;
        }

        /// <summary>
        /// Compares this object to another one for sorting.
        /// </summary>
        /// <param name="other">An object to compare with the current instance.</param>
        /// <returns>A signed number indicating the relative value of this instance and the value parameter.</returns>
        public int CompareTo([CanBeNull] UAPubSubHeader other)
        {
            // A null argument sorts before any instance, so this header compares as greater than
            // null.
            if (null == other)
                return 1;

            // The order of the keys sets the sort order: locator fields from the base first, then
            // class Id, transport mapping, origin, retain, message mapping and the three security
            // flags last.
            int result = base.CompareTo(other);
            if (result != 0)
                return result;

            result = DataSetClassId.CompareTo(other.DataSetClassId);
            if (result != 0)
                return result;

            result = String.Compare(TransportMappingName, other.TransportMappingName, StringComparison.Ordinal);
            if (result != 0)
                return result;

            // Origin can be of any type, so the comparison goes through ObjectUtilities.Compare
            // instead of a typed CompareTo.
            result = ObjectUtilities.Compare(Origin, other.Origin);
            if (result != 0)
                return result;

            // Bool.CompareTo sorts false before true, so headers without the flag come first.
            result = Retain.CompareTo(other.Retain);
            if (result != 0)
                return result;

            result = String.Compare(MessageMappingName, other.MessageMappingName, StringComparison.Ordinal);
            if (result != 0)
                return result;

            result = Signed.CompareTo(other.Signed);
            if (result != 0)
                return result;

            result = Encrypted.CompareTo(other.Encrypted);
            if (result != 0)
                return result;

            result = Compressed.CompareTo(other.Compressed);
            if (result != 0)
                return result;

            // ConfigurationVersion is not a sort key, so two headers that differ only in it
            // compare as 0 here while Equals returns false.
            return 0;
        }

        /// <summary>
        /// Populates the provided <see cref="SerializationInfo" /> with the data needed to serialize the current <see cref="UAPubSubHeader" /> object.
        /// </summary>
        /// <param name="info">The target <see cref="SerializationInfo" /> to populate with data.</param>
        /// <param name="context">The destination (see <see cref="StreamingContext" />) for serialization.</param>
        [Throws(typeof(ArgumentNullException))]
        public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
        {
            Always.RequiresNotNull(info);

            base.GetObjectData(info, context);
            info.AddValue("Compressed", Compressed);
            info.AddValue("ConfigurationVersion", ConfigurationVersion);
            info.AddValue("DataSetClassId", DataSetClassId);
            info.AddValue("Encrypted", Encrypted);
            info.AddValue("MessageMappingName", MessageMappingName);
            info.AddValue("Origin", Origin);
            info.AddValue("Retain", Retain);
            info.AddValue("Signed", Signed);
            info.AddValue("TransportMappingName", TransportMappingName);
        }

        #region Implementation of ComTypes._UAPubSubHeader

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string ComTypes._UAPubSubHeader.DisplayString
        {
            get => ToString();
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string ComTypes._UAPubSubHeader.DataSetClassIdString
        {
            get => DataSetClassIdString;
            // COM callers may pass null; it is turned into an empty string, which Guid.Parse then
            // rejects with FormatException.
            set => DataSetClassIdString = (value ?? "");
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string ComTypes._UAPubSubHeader.DataSetWriterName
        {
            get => DataSetWriterName;
            // Null strings from COM become empty strings, because the managed setters refuse null.
            set => DataSetWriterName = (value ?? "");
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string ComTypes._UAPubSubHeader.MessageMappingName
        {
            get => MessageMappingName;
            set => MessageMappingName = (value ?? "");
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string ComTypes._UAPubSubHeader.TransportMappingName
        {
            get => TransportMappingName;
            set => TransportMappingName = (value ?? "");
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string ComTypes._UAPubSubHeader.WriterGroupName
        {
            get => WriterGroupName;
            set => WriterGroupName = (value ?? "");
        }

        int ComTypes._UAPubSubHeader.CompareTo(object other)
        {
            // An argument that is not a UAPubSubHeader throws InvalidCastException; a null
            // argument casts to null and sorts this header as greater.
            return CompareTo((UAPubSubHeader) other);
        }

        Type ComTypes._UAPubSubHeader.GetType()
        {
            // Gives COM clients the runtime type of the object, because System.Object.GetType is
            // not reachable through the COM interface.
            return this.GetType();
        }

        #endregion

        /// <summary>
        /// Returns a value that determines whether this object is equal to another one.
        /// </summary>
        /// <param name="other">An object to compare this object to.</param>
        /// <returns>True when the objects are considered to be equal, false otherwise.</returns>
        [Throws(typeof(ArgumentNullException))]
        protected bool Equals([NotNull] UAPubSubHeader other)
        {
            // Reached through Equals(object), which has already ruled out null, same reference and
            // a different runtime type, so the cast there cannot produce a header of another
            // class.
            Always.RequiresNotNull(other);

            // Equality covers every field that GetObjectData writes, so a header that goes through
            // serialization compares equal to the one it came from, provided each field's type
            // keeps its own equality across the round trip.
            return base.Equals(other)
                   && Compressed == other.Compressed
                   && Equals(_configurationVersion, other.ConfigurationVersion)
                   && DataSetClassId.Equals(other.DataSetClassId)
                   && Encrypted == other.Encrypted
                   && _messageMappingName == other.MessageMappingName
                   && _transportMappingName.Equals(other.TransportMappingName)
                   && _origin.Equals(other.Origin)
                   && Retain == other.Retain
                   && Signed == other.Signed;
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        internal static readonly IComparer<object> OriginComparer =
            new FunctionDefinedComparer<object>(ObjectUtilities.Compare);

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        internal IEnumerable<object> OriginPath
        {
            get
            {
                // A header without an origin yields an empty path, so TransportAndOriginPath then
                // holds only the transport mapping name.
                if (ObjectUtilities.IsVoidObject(Origin))
                    return Array.Empty<object>();

                // Simple rule - if the transport mapping name is "Mqtt" and the origin is a string,
                // expand "dataset/sub/writer" to "dataset", "sub", "writer".
                if (TransportMappingName == "Mqtt")
                {
                    // The split applies only when the origin is a string; any other origin type
                    // under Mqtt falls through to a path of one element.
                    string? formatted = Origin as string;
                    if (formatted != null)
                        return formatted.Split('/');
                }

                // For other transports the whole origin is one path element, for example a string
                // "a/b" under another mapping stays as one element "a/b".
                return EnumerableUtilities.One(Origin);
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        internal IEnumerable<object> TransportAndOriginPath
        {
            // The transport name always comes first, for example "Mqtt" with origin "ds/w" gives
            // "Mqtt", "ds", "w".
            get { return EnumerableUtilities.One<object>(TransportMappingName).Concat(OriginPath); }
        }
    }
}
