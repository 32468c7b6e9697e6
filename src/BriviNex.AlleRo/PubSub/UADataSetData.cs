using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml.Serialization;

using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel.Internal;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Runtime.InteropServices.Internal;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;

using BriviNex.EasyOpc.UA.PubSub.Configuration;
using BriviNex.BaseLib.ComponentModel;

namespace BriviNex.EasyOpc.UA.PubSub
{
    /// <summary>
    /// Contains data about the received dataset message.
    /// </summary>
    [Serializable]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(ComTypes._UADataSetData))]
    [ComVisible(true)]
    [Description("Contains data about the received dataset message.")]
    [Designable]
    [DisplayName("OPC UA DataSet Data")]
    [Guid("864F7486-7BA9-45DF-8904-413D0AB26EA4")]
    [ValueControl("BriviNex.EasyOpc.UA.Forms.PubSub.UADataSetDataControl, BriviNex.EasyOpcForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", DefaultReadWrite = false)]
    public class UADataSetData : UADataSetHeader,
        ComTypes._UADataSetData

    {
        #region Construction

        /// <summary>
        /// Default constructor.
        /// </summary>
        public UADataSetData()
            : this(UAPublisherId.Null, 0, 0,
                UAStringDataSetFieldDataDictionary.Empty, UAGuidDataSetFieldDataDictionary.Empty)

        {
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        public UADataSetData([NotNull] UADataSetData dataSetData)
            : this(Always.PassThroughNonNull(dataSetData, nameof(dataSetData)), true)

        {
        }

        /// <summary>
        /// Copy constructor (with deep cloning).
        /// </summary>
        public UADataSetData([NotNull] UADataSetData dataSetData, bool cloneDataSetMetaData)
            : base(Always.PassThroughNonNull(dataSetData, nameof(dataSetData)))

        {
            // When cloneDataSetMetaData is false, the copy shares the same metadata instance with
            // the source, and later changes to that metadata show through both objects.
            this.DataSetMetaData = cloneDataSetMetaData ? dataSetData.DataSetMetaData?.TypedClone() : dataSetData.DataSetMetaData;
            // The field dictionary is always rebuilt as a new dictionary here, so adding or
            // removing entries on the copy does not touch the source.
            this._fieldDataDictionary = new UAStringDataSetFieldDataDictionary(dataSetData.FieldDataDictionary);
            // A null by-id dictionary stays null in the copy instead of becoming empty, which
            // keeps Equals true between the copy and its source.
            if (dataSetData.FieldDataDictionaryById != null)
            {
                this.FieldDataDictionaryById = new UAGuidDataSetFieldDataDictionary(dataSetData.FieldDataDictionaryById);
            }
            this.IsData = dataSetData.IsData;
            this.IsEvent = dataSetData.IsEvent;
            this._picoseconds = dataSetData.Picoseconds;
            // The status code is also wrapped in a new instance rather than shared with the
            // source.
            this._statusCode = new UAStatusCode(dataSetData.StatusCode);
            this._timestamp = dataSetData.Timestamp;
        }

        /// <summary>
        /// General constructor.
        /// </summary>
        [Throws(typeof(ArgumentOutOfRangeException))]
        public UADataSetData([NotNull] UAPublisherId publisherId,
            [ValueLimits(0, 65535)]
            int writerGroupId,
            [ValueLimits(0, 65535)]
            int dataSetWriterId,
            [ElementsCanBeNull, NotNull]
            UAStringDataSetFieldDataDictionary fieldDataDictionary,
            [CanBeNull, ElementsCanBeNull]
            UAGuidDataSetFieldDataDictionary fieldDataDictionaryById)
            : this(Always.PassThroughNonNull(publisherId, nameof(publisherId)), writerGroupId, dataSetWriterId,
                Always.PassThroughNonNull(fieldDataDictionary, nameof(fieldDataDictionary)), fieldDataDictionaryById, Guid.Empty)

        {
            // This repeats the check done by the constructor this one chains to. That constructor
            // runs first, so this line is reached only when the values are already valid.
            Always.Requires<ArgumentOutOfRangeException>(writerGroupId >= 0 && writerGroupId <= 65535, nameof(writerGroupId));
            Always.Requires<ArgumentOutOfRangeException>(dataSetWriterId >= 0 && dataSetWriterId <= 65535, nameof(dataSetWriterId));
        }

        /// <summary>
        /// Constructor with data set metadata.
        /// </summary>
        [Throws(typeof(ArgumentOutOfRangeException))]
        public UADataSetData([NotNull] UAPublisherId publisherId,
            [ValueLimits(0, 65535)]
            int writerGroupId,
            [ValueLimits(0, 65535)]
            int dataSetWriterId,
            [NotNull][ElementsCanBeNull]
            UAStringDataSetFieldDataDictionary fieldDataDictionary,
            [CanBeNull][ElementsCanBeNull]
            UAGuidDataSetFieldDataDictionary fieldDataDictionaryById,
            Guid dataSetClassId)
            : this(Always.PassThroughNonNull(publisherId, nameof(publisherId)), writerGroupId, dataSetWriterId,
                Always.PassThroughNonNull(fieldDataDictionary, nameof(fieldDataDictionary)),
                fieldDataDictionaryById, dataSetClassId, Configuration.UAConfigurationVersion.Null)

        {
            Always.Requires<ArgumentOutOfRangeException>(writerGroupId >= 0 && writerGroupId <= 65535, nameof(writerGroupId));
            Always.Requires<ArgumentOutOfRangeException>(dataSetWriterId >= 0 && dataSetWriterId <= 65535, nameof(dataSetWriterId));
        }

        /// <summary>
        /// Constructor with data set configuration version.
        /// </summary>
        [Throws(typeof(ArgumentOutOfRangeException))]
        public UADataSetData([NotNull] UAPublisherId publisherId,
            [ValueLimits(0, 65535)]
            int writerGroupId,
            [ValueLimits(0, 65535)]
            int dataSetWriterId,
            [NotNull][ElementsCanBeNull]
            UAStringDataSetFieldDataDictionary fieldDataDictionary,
            [CanBeNull][ElementsCanBeNull]
            UAGuidDataSetFieldDataDictionary fieldDataDictionaryById,
            [NotNull]
            UAConfigurationVersion configurationVersion)
            : this(Always.PassThroughNonNull(publisherId, nameof(publisherId)), writerGroupId, dataSetWriterId,
                Always.PassThroughNonNull(fieldDataDictionary, nameof(fieldDataDictionary)),
                fieldDataDictionaryById, Guid.Empty, Always.PassThroughNonNull(configurationVersion, nameof(configurationVersion)))

        {
            Always.Requires<ArgumentOutOfRangeException>(writerGroupId >= 0 && writerGroupId <= 65535, nameof(writerGroupId));
            Always.Requires<ArgumentOutOfRangeException>(dataSetWriterId >= 0 && dataSetWriterId <= 65535, nameof(dataSetWriterId));
        }

        /// <summary>
        /// General constructor.
        /// </summary>
        [Throws(typeof(ArgumentOutOfRangeException))]
        public UADataSetData([NotNull] UAPublisherId publisherId,
            [ValueLimits(0, 65535)]
            int writerGroupId,
            [ValueLimits(0, 65535)]
            int dataSetWriterId,
            [NotNull][ElementsCanBeNull]
            UAStringDataSetFieldDataDictionary fieldDataDictionary,
            [CanBeNull][ElementsCanBeNull]
            UAGuidDataSetFieldDataDictionary fieldDataDictionaryById,
            Guid dataSetClassId,
            [NotNull]
            UAConfigurationVersion configurationVersion)
            : base(Always.PassThroughNonNull(publisherId, nameof(publisherId)), writerGroupId, dataSetWriterId, dataSetClassId,
                Always.PassThroughNonNull(configurationVersion, nameof(configurationVersion)))

        {
            Always.Requires<ArgumentOutOfRangeException>(writerGroupId >= 0 && writerGroupId <= 65535, nameof(writerGroupId));
            Always.Requires<ArgumentOutOfRangeException>(dataSetWriterId >= 0 && dataSetWriterId <= 65535, nameof(dataSetWriterId));
            Always.RequiresNotNull(fieldDataDictionary, nameof(fieldDataDictionary));

            // DataSetClassId is assigned again after the base constructor has been given the same
            // value.
            this.DataSetClassId = dataSetClassId;
            // Both dictionaries are stored by reference, not copied, so the caller keeps shared
            // access to them.
            this._fieldDataDictionary = fieldDataDictionary;
            this.FieldDataDictionaryById = fieldDataDictionaryById;
            // The status starts as a new default UAStatusCode, not DefaultStatusCode.
            // ShouldSerializeStatusCode decides whether this differs from the default.
            this._statusCode = new UAStatusCode();
        }

        #endregion

        #region Data

        /// <summary>
        /// Field data for each field in the dataset.
        /// </summary>
        [NotNull]
        [ElementsCanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private UAStringDataSetFieldDataDictionary _fieldDataDictionary;

        /// <summary>
        /// A timestamp describing when the data in the dataset message was obtained.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DateTime _timestamp = DefaultTimestamp;

        /// <summary>
        /// Specifies a number of picoseconds intervals.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _picoseconds;

        /// <summary>
        /// Status code.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private UAStatusCode _statusCode;

        /// <summary>
        /// Getter of <see cref="DefaultTimestamp"/>.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public static DateTime DefaultTimestamp
        {
            get { return DateTimeUtilities.MinValueUtc; }
        }

        /// <summary>
        /// Getter of <see cref="DefaultTimestampLocal"/>.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public static DateTime DefaultTimestampLocal
        {
            get { return DefaultTimestamp.ToLocalTime(); }
        }

        /// <summary>
        /// Gets a null (empty) value.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public static UADataSetData Null
        {
            // Each access builds a fresh instance, so callers can change the returned object
            // without affecting later reads of Null.
            get { return new UADataSetData(); }
        }

        /// <summary>
        /// An operator that returns a value indicating whether two objects are equal.
        /// </summary>
        public static bool operator ==([CanBeNull] UADataSetData left, [CanBeNull] UADataSetData right)
        {
            return System.Object.Equals(left, right);
        }

        /// <summary>
        /// An operator that returns a value indicating whether two objects are not equal.
        /// </summary>
        public static bool operator !=([CanBeNull] UADataSetData left, [CanBeNull] UADataSetData right)
        {
            return !System.Object.Equals(left, right);
        }

        /// <summary>
        /// Getter of <see cref="DefaultStatusCode"/>.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static UAStatusCode DefaultStatusCode
        {
#pragma warning disable 618
            get { return UADataValue.DefaultStatusCode; }
#pragma warning restore 618
        }

        #endregion

        #region Public properties

        /// <summary>
        /// Metadata for the subscribed dataset (optional).
        /// </summary>
        [DefaultValue(null)]
        [Category("Advanced")]
        [Description("Metadata for the subscribed dataset (optional).")]
        [DisplayName("Dataset Metadata")]
        [PropertyBehavior(hasDocumentation: true)]
        [NullableData]
        public UADataSetMetaData DataSetMetaData { get; set; }

        /// <summary>
        /// Field data for each field in the dataset.
        /// </summary>
        [Category("Data")]
        [Description("Field data for each field in the dataset.")]
        [DisplayName("Field Data Dictionary")]
        [PropertyBehavior(hasDocumentation: true)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public UAStringDataSetFieldDataDictionary FieldDataDictionary
        {
            get { return this._fieldDataDictionary; }
            set { this._fieldDataDictionary = Always.PassThroughNonNull(value, nameof(value)); }
        }

        /// <summary>
        /// A dictionary of available DataSetField objects in this DataSetMessage contained data, keyed by Guid..
        /// </summary>
        [DefaultValue(null)]
        [Category("Data")]
        [Description("Field data for each field in the dataset. Keyed by dataset field Id. Only when metadata is available.")]
        [DisplayName("Field Data Dictionary By Id")]
        [PropertyBehavior(hasDocumentation: true)]
        public UAGuidDataSetFieldDataDictionary FieldDataDictionaryById { get; set; }

        /// <summary>
        /// Determines whether there is metadata for the subscribed dataset.
        /// </summary>
        [DefaultValue(false)]
        [Category("Classification")]
        [Description("Determines whether there is metadata for the subscribed dataset.")]
        [DisplayName("Has Dataset Metadata")]
        [IsValueEvident]
        public bool HasDataSetMetaData
        {
            get { return this.DataSetMetaData != null; }
        }

        /// <summary>
        /// Determines whether there is a (non-default) timestamp in the dataset.
        /// </summary>
        [DefaultValue(false)]
        [Category("Classification")]
        [Description("Determines whether there is a (non-default) timestamp in the dataset.")]
        [DisplayName("Has Timestamp")]
        [IsValueEvident]
        public bool HasTimestamp
        {
            // A message whose timestamp is the default still counts as timestamped when
            // picoseconds are non-zero, matching the condition used by ToString.
            get { return this.ShouldSerializeTimestamp() || _picoseconds != 0; }
        }

        /// <summary>
        /// True if the dataset message contains data, i.e. represents data message published by the data set.
        /// </summary>
        /// <seealso cref="IsEvent"/>
        /// <seealso cref="GetDataSetTypeString"/>
        [DefaultValue(false)]
        [Category("Data")]
        [Description("Set when the fields represent variable data.")]
        [DisplayName("Is Data")]
        [IsValueEvident]
        [PropertyBehavior(hasDocumentation: true)]
        public bool IsData { get; set; }

        /// <summary>
        /// True if the dataset message contains event, i.e. represents event message published by the data set.
        /// </summary>
        /// <seealso cref="IsData"/>
        /// <seealso cref="GetDataSetTypeString"/>
        [DefaultValue(false)]
        [Category("Data")]
        [Description("Set when the fields represent an event.")]
        [DisplayName("Is Event")]
        [IsValueEvident]
        [PropertyBehavior(hasDocumentation: true)]
        public bool IsEvent { get; set; }

        /// <summary>
        /// Determines whether all fields defined in the dataset metadata are present in the field data dictionary.
        /// </summary>
        [DefaultValue(false)]
        [Description("Determines whether all fields defined in the dataset metadata are present in the field data dictionary.")]
        [DisplayName("Is Full")]
        public bool IsFull
        {
            get
            {
                var dataSetMetaData = this.DataSetMetaData;
                if (dataSetMetaData == null)
                {
                    return false;
                }

                // Fields are matched by name only. A field present with a null value still counts,
                // and metadata with no fields yields true.
                return dataSetMetaData.Fields.All(data => FieldDataDictionary.ContainsKey(data.Name));
            }
        }

        /// <summary>
        /// When present and non-zero, specifies a number of picoseconds that shall be added to the timestamp.
        /// </summary>
        [DefaultValue(0)]
        [Category("Data")]
        [Description("Specifies the number of picoseconds intervals which shall be added to the timestamp.")]
        [DisplayName("Picoseconds")]
        [IsValueEvident]
        [PropertyBehavior(hasDocumentation: true)]
        [ValueLimits(0, 99999)]
        public int Picoseconds
        {
            get { return this._picoseconds; }
            [Throws(typeof(ArgumentOutOfRangeException))]
            set
            {
                // Picoseconds is limited to 0 through 99999 inclusive, and anything outside that
                // range throws.
                Always.Requires<ArgumentOutOfRangeException>(value >= 0
                    && value <= 99999, "value");
                this._picoseconds = value;
            }
        }

        /// <summary>
        /// A status code containing the condition or quality information for the data in the dataset message.
        /// </summary>
        [Category("Data")]
        [Description("Status information about the data in the dataset message.")]
        [DisplayName("Status Code")]
        [IsValueEvident]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(hasDocumentation: true)]
        public UAStatusCode StatusCode
        {
            get { return this._statusCode; }
            set { this._statusCode = Always.PassThroughNonNull(value, nameof(value)); }
        }

        /// <summary>
        /// A timestamp describing when the data in the dataset message was obtained.
        /// The value is expressed as UTC.
        /// </summary>
        [Category("Data")]
        [Description("A timestamp describing when the data in the dataset message was obtained. In UTC.")]
        [DisplayName("Timestamp")]
        [IsValueEvident]
        [PropertyBehavior(hasDocumentation: true)]
        public DateTime Timestamp
        {
            get { return this._timestamp; }
            set
            {
                UAUtilities.ValidateTime(value, nameof(value));
                this._timestamp = value;
            }
        }

        /// <summary>
        /// A timestamp describing when the data in the dataset message was obtained, as OLE Automation date.
        /// The value is expressed as UTC.
        /// </summary>
        [Browsable(false)]
        [Description("A timestamp describing when the data in the dataset message was obtained. In UTC, as double-precision floating-point number that contains an OLE Automation date.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DisplayName("Timestamp Double")]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [IgnoreDataMember]
        [PropertyBehavior(hasDocumentation: true)]
        [RefreshProperties(RefreshProperties.All)]
        [XmlIgnore]
        public double TimestampDouble
        {
            // Converting through an OLE Automation date loses precision below the millisecond
            // range, so setting this property can change Timestamp slightly.
            get { return this.Timestamp.ToOADate(); }
            set { this.Timestamp = System.DateTime.SpecifyKind(System.DateTime.FromOADate(value), System.DateTimeKind.Utc); }
        }

        /// <summary>
        /// A timestamp describing when the data in the dataset message was obtained, in local time.
        /// </summary>
        [Category("Data")]
        [Description("A timestamp describing when the data in the dataset message was obtained. In local time.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
#pragma warning disable 618
        [DisplayName("Timestamp Local")]
#pragma warning restore 618
        [IgnoreDataMember]
        [PropertyBehavior(hasDocumentation: true)]
        [XmlIgnore]
        public DateTime TimestampLocal
        {
            get { return this.Timestamp.ToLocalTimePreservingLimits(); }
            set
            {
                UAUtilities.ValidateTimeLocal(value, nameof(value));
                // The local value is validated first and then stored as UTC, keeping Timestamp as
                // the single stored time.
                this.Timestamp = value.ToUniversalTimePreservingLimits();
            }
        }

        /// <summary>
        /// A timestamp describing when the data in the dataset message was obtained, as OLE Automation date, in local time.
        /// </summary>
        [Browsable(false)]
        [Description("A timestamp describing when the data in the dataset message was obtained. In local time, as double-precision floating-point number that contains an OLE Automation date.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
#pragma warning disable 618
        [DisplayName("Timestamp Local Double")]
#pragma warning restore 618
        [IgnoreDataMember]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [PropertyBehavior(hasDocumentation: true)]
        [RefreshProperties(RefreshProperties.All)]
        [XmlIgnore]
        public double TimestampLocalDouble
        {
            get { return this.TimestampLocal.ToOADate(); }
            set { this.TimestampLocal = System.DateTime.SpecifyKind(System.DateTime.FromOADate(value), System.DateTimeKind.Local); }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        public override bool Equals(object obj)
        {
            // The exact runtime type must match, so a derived instance never equals a base
            // instance even when all shared members agree.
            if (obj == null)
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            if (obj.GetType() != this.GetType())
            {
                return false;
            }

            return Equals((UADataSetData)obj);
        }

        /// <summary>
        /// Gets string describing the (combination) of data set types: "Data", "Event" or "Data/Event".
        /// </summary>
        public string GetDataSetTypeString()
        {
            var list = new List<string>();
            if (this.IsData)
            {
                list.Add("Data");
            }
            if (this.IsEvent)
            {
                list.Add("Event");
            }
            // The result is "" when neither flag is set, "Data/Event" when both are set, and
            // otherwise the single name.
            return string.Join("/", list);
        }

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        public override int GetHashCode()
        {
            // Only the base hash and the timestamp are mixed in, so equal objects always hash
            // equally. Objects that differ only in fields, status or picoseconds collide, which
            // stays correct but slows hashed lookups.
            unchecked
            {
                var result = base.GetHashCode();
                result = (result * 397) ^ this._timestamp.GetHashCode();
                return result;
            }
        }

        /// <summary>
        /// Determines whether this dataset data satisfies the specified dataset subscription descriptor.
        /// </summary>
        public bool Satisfies([NotNull] UADataSetSubscriptionDescriptor dataSetSubscriptionDescriptor,
            bool canBeDataMessage, bool canBeEventMessage, out bool isDataMessage, out bool isEventMessage)
        {
            // Preconditions
            Always.RequiresNotNull(dataSetSubscriptionDescriptor, nameof(dataSetSubscriptionDescriptor));
            Always.Requires(!dataSetSubscriptionDescriptor.RequiresResolution, "dataSetSubscriptionDescriptor.RequiresResolution");

            // Determine the filter
            var filter = dataSetSubscriptionDescriptor.Filter;

            // A message counts as data or event only when the caller says it can be that kind and
            // the filter allows that kind. If neither survives, the method returns false before
            // the descriptor itself is checked, and both out values are already set to false.
            isDataMessage = canBeDataMessage && filter.AllowDataMessages;
            isEventMessage = canBeEventMessage && filter.AllowEventMessages;

            if (!isDataMessage && !isEventMessage)
            {
                return false;
            }

            // The base header check runs after the kind check, so the out flags are set even when
            // the publisher, group or writer does not match.
            if (!this.Satisfies(dataSetSubscriptionDescriptor))
            {
                return false;
            }

            // Required field values
            foreach (var entry in filter.RequiredFieldValueDictionary)
            {
                var requiredFieldName = entry.Key;
                var requiredFieldValue = entry.Value;
                // A required field that is absent from the dictionary does not fail the match;
                // only a present field that is null, has a non-good status, or holds a different
                // value fails. An empty required-value dictionary therefore passes every message
                // that got this far.
                if (this.FieldDataDictionary.TryGetValue(requiredFieldName, out var fieldData))
                {
                    // The field data was found
                    if (fieldData == null)
                    {
                        // But it's null, so "Value" cannot be checked; resulting in a null value as well
                        // (in other words, this datagram does not satisfy)
                        return false.AnnotateWithMemberName(UAPubSubLocators.SatisfiesAnnotationList, nameof(FieldDataDictionary));
                    }

                    // Check the "Value" property.
                    if (!fieldData.HasGoodStatus)
                    {
                        return false.AnnotateWithMemberName(UAPubSubLocators.SatisfiesAnnotationList, nameof(FieldDataDictionary));
                    }

                    // Compare the values.
                    if (!System.Object.Equals(fieldData.Value, requiredFieldValue))
                    {
                        return false.AnnotateWithMemberName(UAPubSubLocators.SatisfiesAnnotationList, nameof(FieldDataDictionary));
                    }
                }
            }

            // Everything has been satisfied.
            return true;
        }

        /// <summary>
        /// Determines whether this dataset data satisfies the specified dataset subscription descriptor.
        /// </summary>
        public bool Satisfies([NotNull] UADataSetSubscriptionDescriptor dataSetSubscriptionDescriptor,
            bool canBeDataMessage, bool canBeEventMessage, out bool isDataMessage, out bool isEventMessage,
            [NotNull][ItemNotNull] out List<string> annotationList)
        {
            // Preconditions
            Always.RequiresStateNull(UAPubSubLocators.SatisfiesAnnotationList, nameof(UAPubSubLocators.SatisfiesAnnotationList));
            Always.RequiresNotNull(dataSetSubscriptionDescriptor, nameof(dataSetSubscriptionDescriptor));
            Always.Requires(!dataSetSubscriptionDescriptor.RequiresResolution, "dataSetSubscriptionDescriptor.RequiresResolution");

            annotationList = new List<string>();
            try
            {
                UAPubSubLocators.SatisfiesAnnotationList = annotationList;
                return Satisfies(dataSetSubscriptionDescriptor, canBeDataMessage, canBeEventMessage,
                    out isDataMessage, out isEventMessage);
            }
            finally
            {
                UAPubSubLocators.SatisfiesAnnotationList = null;
            }
        }

        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        public override string ToString()
        {
            var headerText = base.ToString();

            var fieldsText = $"fields: {this.FieldDataDictionary.Count}";
            if (this.HasDataSetMetaData)
            {
                fieldsText += ", metadata";
            }

            // The separator is added only when the header text is non-empty, so a blank header
            // does not leave a leading comma.
            var headerAndFieldsText = headerText;
            if (!string.IsNullOrEmpty(headerText))
            {
                headerAndFieldsText += ", ";
            }
            headerAndFieldsText += fieldsText;

            var timestampPrefix = "";
            // This compares against DateTime.MinValue rather than DefaultTimestamp. Both have the
            // same ticks, and DateTime equality ignores Kind, so the default timestamp with zero
            // picoseconds prints no timestamp prefix.
            if (this.Timestamp != DateTime.MinValue || this.Picoseconds != 0)
            {
                var timestampText = UAPubSubUtilities.FormatTimestampAndPicoseconds(this.Timestamp, this.Picoseconds);
                timestampPrefix += timestampText + "; ";
            }

            // The output order is timestamp, status, kind string, then the header text with the
            // field count and metadata flag. For example, with two fields and no metadata the tail
            // reads "fields: 2".
            return string.Concat(timestampPrefix, $"{this.StatusCode}; {this.GetDataSetTypeString()}; {headerAndFieldsText}");
        }

        #endregion

        #region Implementation of ICloneable

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        public override object Clone()
        {
            return this.DeepClone();
        }

        #endregion

        #region Implementation of _UADataSetData

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string ComTypes._UADataSetData.DisplayString
        {
            get { return ToString(); }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string ComTypes._UADataSetData.DataSetClassIdString
        {
            get { return DataSetClassIdString; }
            // A null coming from COM is turned into an empty string before it reaches the class id
            // setter.
            set { DataSetClassIdString = value ?? ""; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        DateTime ComTypes._UADataSetData.Timestamp
        {
            // The COM timestamp goes through an OA date round-trip helper, and incoming values are
            // tagged UTC here and Local below, before the validating setters run.
            get { return OADateRoundtrip.Give(Timestamp); }
            set { Timestamp = OADateRoundtrip.Take(value, DateTimeKind.Utc); }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        DateTime ComTypes._UADataSetData.TimestampLocal
        {
            get { return OADateRoundtrip.Give(TimestampLocal); }
            set { TimestampLocal = OADateRoundtrip.Take(value, DateTimeKind.Local); }
        }

        /// <summary>
        /// Compares the current object to another object.
        /// </summary>
        int ComTypes._UADataSetData.CompareTo(object other)
        {
            // Any non-null argument that is not a UADataSetData throws an invalid-cast exception
            // here.
            return CompareTo((UADataSetData)other);
        }

        System.Type ComTypes._UADataSetData.GetType()
        {
            return GetType();
        }

        #endregion

        #region Implementation of IEquatable<T>

        /// <summary>
        /// Determines whether the specified dataset data is equal to the current object.
        /// </summary>
        protected bool Equals([NotNull] UADataSetData other)
        {
            Always.RequiresNotNull(other, nameof(other));

            // Metadata is compared with its == operator, while the by-id dictionary uses
            // Object.Equals so that two null dictionaries compare equal.
            return base.Equals(other) && this.DataSetMetaData == other.DataSetMetaData
                && this._fieldDataDictionary.Equals(other._fieldDataDictionary)
                && Object.Equals(this.FieldDataDictionaryById, other.FieldDataDictionaryById)
                && this.IsData == other.IsData && this.IsEvent == other.IsEvent
                && this._picoseconds == other.Picoseconds && this._statusCode.Equals(other.StatusCode) && this._timestamp.Equals(other.Timestamp);
        }

        #endregion

        #region Private methods

        [NotNull]
        private UADataSetData DeepClone()
        {
            return new UADataSetData(this);
        }

        [UsedImplicitly]
        private void ObjectInvariant()
        {
            Debug.Assert(this._fieldDataDictionary != null);
        }

        /// <summary>
        /// Resets the <see cref="FieldDataDictionary"/> property, so that it again returns its default value.
        /// </summary>
        private void ResetFieldDataDictionary()
        {
            // Resetting clears the existing dictionary in place, so any other holder of the same
            // dictionary instance also sees it emptied.
            this.FieldDataDictionary.Clear();
        }

        /// <summary>
        /// Returns a value indicating whether the <see cref="FieldDataDictionary"/> property requires serialization.
        /// </summary>
        private bool ShouldSerializeFieldDataDictionary()
        {
            return this.FieldDataDictionary.Count != 0;
        }

        /// <summary>
        /// Resets the <see cref="StatusCode"/> property, so that it again returns its default value.
        /// </summary>
        private void ResetStatusCode()
        {
            this.StatusCode = DefaultStatusCode;
        }

        /// <summary>
        /// Returns a value indicating whether the <see cref="StatusCode"/> property requires serialization.
        /// </summary>
        private bool ShouldSerializeStatusCode()
        {
            return this.StatusCode != DefaultStatusCode;
        }

        /// <summary>
        /// Resets the <see cref="Timestamp"/> property, so that it again returns its default value.
        /// </summary>
        private void ResetTimestamp()
        {
            this.Timestamp = DefaultTimestamp;
        }

        /// <summary>
        /// Returns a value indicating whether the <see cref="Timestamp"/> property requires serialization.
        /// </summary>
        private bool ShouldSerializeTimestamp()
        {
            return this.Timestamp != DefaultTimestamp;
        }

        /// <summary>
        /// Resets the <see cref="TimestampDouble"/> property, so that it again returns its default value.
        /// </summary>
        private void ResetTimestampDouble()
        {
            this.Timestamp = DefaultTimestamp;
        }

        /// <summary>
        /// Returns a value indicating whether the <see cref="TimestampDouble"/> property requires serialization.
        /// </summary>
        private bool ShouldSerializeTimestampDouble()
        {
            return this.Timestamp != DefaultTimestamp;
        }

        /// <summary>
        /// Resets the <see cref="TimestampLocal"/> property, so that it again returns its default value.
        /// </summary>
        private void ResetTimestampLocal()
        {
            this.TimestampLocal = DefaultTimestampLocal;
        }

        /// <summary>
        /// Returns a value indicating whether the <see cref="TimestampLocal"/> property requires serialization.
        /// </summary>
        private bool ShouldSerializeTimestampLocal()
        {
            // This compares values after converting to local time, so it follows the same default
            // check as the UTC property.
            return this.TimestampLocal != DefaultTimestampLocal;
        }

        /// <summary>
        /// Resets the <see cref="TimestampLocalDouble"/> property, so that it again returns its default value.
        /// </summary>
        private void ResetTimestampLocalDouble()
        {
            this.TimestampLocal = DefaultTimestampLocal;
        }

        /// <summary>
        /// Returns a value indicating whether the <see cref="TimestampLocalDouble"/> property requires serialization.
        /// </summary>
        private bool ShouldSerializeTimestampLocalDouble()
        {
            return this.TimestampLocal != DefaultTimestampLocal;
        }

        #endregion
    }
}
