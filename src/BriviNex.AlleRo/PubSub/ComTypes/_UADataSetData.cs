#region Using Directives

using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.ComTypes;
using BriviNex.EasyOpc.UA.PubSub.Configuration;

#endregion

// ReSharper disable once CheckNamespace
namespace BriviNex.EasyOpc.UA.PubSub.ComTypes
{
    #region _UADataSetData Interface

    /// <summary>
    /// Contains data about the received dataset message.
    /// </summary>
    /// <seealso cref="IEasyUASubscriber.ReadDataSets">IEasyUASubscriber.ReadDataSets</seealso>
    /// <seealso cref="IEasyUASubscriber.ReadDataSetsFromFile">IEasyUASubscriber.ReadDataSetsFromFile</seealso>
    [CLSCompliant(false)]
    [ComVisible(true)]
    [Guid("C6BA7AC5-78F1-4C81-AD6E-0D0D53D4F352")]
    [InterfaceKind(ComInterfaceKind.ClassLike)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [MembersFrom(typeof(ComTypes._UADataSetHeader))]
    [Description("Contains data about the received dataset message.")]
    public interface _UADataSetData
    {
        //// Methods from Object -------------------------------------------------

        [NotNull]
        [Description("Returns a string that represents the current object.")]
        string ToString();

        /// <summary>
        /// Equality for COM callers goes through this member; it compares the dataset contents
        /// rather than object identity.
        /// </summary>
        [Description("Determines whether the specified object is equal to the current object.")]
        bool Equals([CanBeNull]object obj);

        /// <summary>
        /// The hash code should stay consistent with Equals and CompareTo, so that equal dataset
        /// data hashes alike.
        /// </summary>
        [Description("Returns a hash code for the current object.")]
        int GetHashCode();

        /// <summary>
        /// Declared again on the COM interface so that script clients can query the runtime type;
        /// the contract marks it as throwing nothing.
        /// </summary>
        [CanBeNull]
        [Description("Gets the Type of the current instance.")]
        [ThrowsNothing]
        Type GetType();

        //// Properties ----------------------------------------------------------

        #region Property DisplayString

        [CanBeNull]
        [DispId(0)]
        [ImplementedThrough(typeof(object), "ToString")]
        string DisplayString { [Description("The display string for the current object.")] get; }

        #endregion

        //// Methods -------------------------------------------------------------

        #region Method Clone

        [NotNull]
        [Description("Creates a new object that is a copy of the current instance.")]
        object Clone();

        #endregion

        //// ---------------------------------------------------------------------

        #region Property DataSetWriterId (Read/Write/Modify)

        /// <summary>
        /// Identifies the dataset writer.
        /// </summary>
        int DataSetWriterId { [Description("Identifies the dataset writer.")] get; set; }

        #endregion

        #region Property DataSetWriterName (Read/Write/Modify)

        /// <summary>
        /// The name of the dataset writer.
        /// </summary>
        [NotNull]
        string DataSetWriterName { [Description("The name of the dataset writer.")] get; [CanBeNull]set; }

        #endregion

        #region Property HasDataSetWriterId

        /// <summary>
        /// Determines whether the dataset writer Id is included in the dataset data.
        /// </summary>
        bool HasDataSetWriterId { [Description("Determines whether the dataset writer Id is included in the dataset data.")] get; }

        #endregion

        #region Property HasDataSetWriterName

        /// <summary>
        /// Determines whether the dataset writer name is included in the dataset data.
        /// </summary>
        bool HasDataSetWriterName { [Description("Determines whether the dataset writer name is included in the dataset data.")] get; }

        #endregion

        #region Property HasPublisherId

        /// <summary>
        /// Determines whether the publisher Id is included in the dataset data.
        /// </summary>
        bool HasPublisherId { [Description("Determines whether the publisher Id is included in the dataset data.")] get; }

        #endregion

        #region Property HasWriterGroupId

        /// <summary>
        /// Determines whether the writer group Id is included in the dataset data.
        /// </summary>
        bool HasWriterGroupId { [Description("Determines whether the writer group Id is included in the dataset data.")] get; }

        #endregion

        #region Property HasWriterGroupName

        /// <summary>
        /// Determines whether the writer group name is included in the dataset data.
        /// </summary>
        bool HasWriterGroupName { [Description("Determines whether the writer group name is included in the dataset data.")] get; }

        #endregion

        #region Property PublisherId

        /// <summary>
        /// Identifies the publisher.
        /// </summary>
        [NotNull]
        UAPublisherId PublisherId { [Description("Identifies the publisher.")] get; set; }

        #endregion

        #region Property WriterGroupId

        /// <summary>
        /// Identifies the writer group.
        /// </summary>
        int WriterGroupId { [Description("Identifies the writer group.")] get; set; }

        #endregion

        #region Property WriterGroupName

        /// <summary>
        /// The name of the writer group.
        /// </summary>
        [NotNull]
        string WriterGroupName { [Description("The name of the writer group.")] get; [CanBeNull]set; }

        #endregion

        /// <summary>
        /// Compares the current instance with another object of the same type and returns an integer that indicates whether
        /// the current instance precedes, follows, or occurs in the same position in the sort order as the other object.
        /// </summary>
        [Description("Compares the current instance with another object of the same type and returns an integer that indicates whether the current instance precedes, " +
            "follows, or occurs in the same position in the sort order as the other object.")]
        int CompareTo([CanBeNull]object other);

        #region Property Compressed (Read/Write)

        /// <summary>
        /// Determines whether the data is compressed.
        /// </summary>
        bool Compressed { [Description("Determines whether the data is compressed.")] get; set; }

        #endregion

        #region Property ConfigurationVersion (Read/Write)

        /// <summary>
        /// Version information about the configuration of the dataset metadata.
        /// </summary>
        [NotNull]
        UAConfigurationVersion ConfigurationVersion { [Description("Version information about the configuration of the dataset metadata.")] get; set; }

        #endregion

        #region Property DataSetClassId (Read/Write)

        /// <summary>
        /// The globally unique identifier of the class of the dataset.
        /// </summary>
        [VBScriptCompatible(false)]
        Guid DataSetClassId { [Description("The globally unique identifier of the class of the dataset.")] get; set; }

        #endregion

        #region Property DataSetClassIdString (Read/Write)

        /// <summary>
        /// The globally unique identifier of the class of the dataset, expressed as a string.
        /// </summary>
        [NotNull]
        string DataSetClassIdString { [Description("The globally unique identifier of the class of the dataset, expressed as a string.")] get; [CanBeNull]set; }

        #endregion

        #region Property Encrypted (Read/Write)

        /// <summary>
        /// Determines whether the data is encrypted.
        /// </summary>
        bool Encrypted { [Description("Determines whether the data is encrypted.")] get; set; }

        #endregion

        #region Property HasConfigurationVersion

        /// <summary>
        /// Determines whether there is a (non-null) configuration version in the dataset.
        /// </summary>
        bool HasConfigurationVersion { [Description("Determines whether there is a (non-null) configuration version in the dataset.")] get; }

        #endregion

        #region Property HasDataSetClassId

        /// <summary>
        /// Determines whether the dataset class Id is included in the dataset data.
        /// </summary>
        bool HasDataSetClassId { [Description("Determines whether the dataset class Id is included in the dataset data.")] get; }

        #endregion

        #region Property HasOrigin

        /// <summary>
        /// Determines whether dataset origin is present.
        /// </summary>
        bool HasOrigin { [Description("Determines whether dataset origin is present.")] get; }

        #endregion

        #region Property MessageMappingName (Read/Write)

        /// <summary>
        /// The name of the message mapping, if known.
        /// </summary>
        [NotNull]
        string MessageMappingName { [Description("The name of the message mapping, if known.")] get; [CanBeNull]set; }

        #endregion

        #region Property Origin (Read/Write)

        /// <summary>
        /// Indicates the origin of the dataset (the type and semantics depend on the transport used).
        /// </summary>
        [NotNull]
        object Origin { [Description("Indicates the origin of the dataset (the type and semantics depend on the transport used).")] get; set; }

        #endregion

        #region Property Retain (Read/Write)

        /// <summary>
        /// Determines whether the dataset message is retained by the server.
        /// </summary>
        bool Retain { [Description("Determines whether the dataset message is retained by the server.")] get; set; }

        #endregion

        #region Property Signed (Read/Write)

        /// <summary>
        /// Determines whether the data is signed.
        /// </summary>
        bool Signed { [Description("Determines whether the data is signed.")] get; set; }

        #endregion

        #region Property TransportMappingName (Read/Write)

        /// <summary>
        /// The name of the transport mapping, if known.
        /// </summary>
        [NotNull]
        string TransportMappingName { [Description("The name of the transport mapping, if known.")] get; [CanBeNull]set; }

        #endregion

        #region Method SetOrigin

        /// <summary>
        /// Sets the origin of the dataset (the type and semantics depend on the transport used).
        /// </summary>
        [Description("Sets the origin of the dataset (the type and semantics depend on the transport used).")]
        void SetOrigin([NotNull]object value);

        #endregion

        #region Property DataSetMetaData (Read/Write/Modify)

        /// <summary>
        /// Metadata for the subscribed dataset (optional).
        /// </summary>
        [CanBeNull]
        UADataSetMetaData DataSetMetaData { [Description("Metadata for the subscribed dataset (optional).")] get; set; }

        #endregion

        #region Property FieldDataDictionary (Read/Modify)

        /// <summary>
        /// Field data for each field in the dataset.
        /// </summary>
        [NotNull]
        [ElementsCanBeNull]
        UAStringDataSetFieldDataDictionary FieldDataDictionary { [Description("Field data for each field in the dataset.")] get; set; }

        #endregion

        #region Property FieldDataDictionaryById (Read/Modify)

        /// <summary>
        /// This dictionary is null when no metadata is available, because field Ids come only from
        /// the dataset metadata; callers must check for null before indexing.
        /// </summary>
        [CanBeNull]
        [ElementsCanBeNull]
        UAGuidDataSetFieldDataDictionary FieldDataDictionaryById
        {
            // The values in this dictionary can be null, the same as in FieldDataDictionary, which
            // is keyed by field name.
            [Description("Field data for each field in the dataset. Keyed by dataset field Id. Only when metadata is available.")]
            get;
            // Both dictionaries describe the same fields, so code that replaces one should keep it
            // consistent with the other.
            set;
        }

        #endregion

        #region Property HasDataSetMetaData

        /// <summary>
        /// Determines whether there is metadata for the subscribed dataset.
        /// </summary>
        bool HasDataSetMetaData { [Description("Determines whether there is metadata for the subscribed dataset.")] get; }

        #endregion

        #region Property HasTimestamp

        /// <summary>
        /// Determines whether there is a (non-default) timestamp in the dataset.
        /// </summary>
        bool HasTimestamp { [Description("Determines whether there is a (non-default) timestamp in the dataset.")] get; }

        #endregion

        #region Property IsData (Read/Write)

        /// <summary>
        /// Set when the fields represent variable data.
        /// </summary>
        bool IsData { [Description("Set when the fields represent variable data.")] get; set; }

        #endregion

        #region Property IsFull

        /// <summary>
        /// Determines whether all fields defined in the dataset metadata are present
        /// in the field data dictionary.
        /// </summary>
        bool IsFull { [Description("Determines whether all fields defined in the dataset metadata are present in the field data dictionary.")] get; }
        #endregion

        #region Property IsEvent (Read/Write)

        /// <summary>
        /// Set when the fields represent an event.
        /// </summary>
        bool IsEvent { [Description("Set when the fields represent an event.")] get; set; }

        #endregion

        #region Property Picoseconds (Read/Write)

        /// <summary>
        /// Specifies the number of picoseconds intervals which shall be added to
        /// the timestamp.
        /// </summary>
        [ValueLimits(0, 99999)]
        int Picoseconds
        {
            // The contract limits the value to the range 0 through 99999; the getter returns a
            // value inside that range.
            [Description("Specifies the number of picoseconds intervals which shall be added to the timestamp.")]
            get;
            // A value outside 0 through 99999 raises ArgumentOutOfRangeException, so the stored
            // value is never left outside the range.
            [Throws(typeof(ArgumentOutOfRangeException))]
            set;
        }

        #endregion

        #region Property StatusCode (Read/Write)

        /// <summary>
        /// Status information about the data in the dataset message.
        /// </summary>
        [NotNull]
        UAStatusCode StatusCode { [Description("Status information about the data in the dataset message.")] get; set; }

        #endregion

        #region Property Timestamp

        /// <summary>
        /// A timestamp describing when the data in the dataset message was obtained. In UTC.
        /// </summary>
        System.DateTime Timestamp { [Description("A timestamp describing when the data in the dataset message was obtained. In UTC.")] get; set; }

        #endregion

        #region Property TimestampDouble (Read/Write)

        /// <summary>
        /// A timestamp describing when the data in the dataset message was obtained.
        /// In UTC, as double-precision floating-point number that contains an OLE Automation date.
        /// </summary>
        double TimestampDouble
        {
            // This is the UTC Timestamp expressed as an OLE Automation date, a count of days since
            // 30 December 1899 with the time of day as a fraction; for example, noon on 1 January
            // 1900 is 2.5.
            [Description("A timestamp describing when the data in the dataset message was obtained. In UTC, as double-precision " +
                "floating-point number that contains an OLE Automation date.")]
            get;
            // Setting this value changes Timestamp and the local-time variants with it, because
            // all four present a single instant.
            set;
        }

        #endregion

        #region Property TimestampLocal

        /// <summary>
        /// A timestamp describing when the data in the dataset message was obtained.
        /// In local time.
        /// </summary>
        System.DateTime TimestampLocal { [Description("A timestamp describing when the data in the dataset message was obtained. In local time.")] get; set; }

        #endregion

        #region Property TimestampLocalDouble (Read/Write)

        /// <summary>
        /// A timestamp describing when the data in the dataset message was obtained.
        /// In local time, as double-precision floating-point number that contains an OLE Automation date.
        /// </summary>
        double TimestampLocalDouble
        {
            // This is TimestampLocal expressed as an OLE Automation date; it differs from
            // TimestampDouble by the local UTC offset in days, for example 2/24 ≈ 0.0833 for
            // UTC+2.
            [Description("A timestamp describing when the data in the dataset message was obtained. In local time, as double-precision " +
                "floating-point number that contains an OLE Automation date.")]
            get;
            // Because the conversion goes through local time, a setter called during a
            // daylight-saving change can land on an ambiguous or skipped hour.
            set;
        }

        #endregion

        //// Methods -------------------------------------------------------------

        #region Method GetDataSetTypeString

        /// <summary>
        /// Gets a string describing the type of the dataset (data or events).
        /// </summary>
        [NotNull]
        [Description("Gets a string describing the type of the dataset (data or events).")]
        string GetDataSetTypeString();

        #endregion
    }

    #endregion
}
