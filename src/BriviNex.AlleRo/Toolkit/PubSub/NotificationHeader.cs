using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using Opc.Ua;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.EasyOpc.UA.PubSub;
using BriviNex.EasyOpc.UA.Sdk.PubSub;

namespace BriviNex.EasyOpc.UA.Toolkit.PubSub
{
    /// <summary>
    /// Contains information about a notification, arrived or to be sent.
    /// </summary>
    [CLSCompliant(false)]
    [ComVisible(false)]
    public sealed class NotificationHeader : PubSubLocators
    {
        #region Construction

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="notificationHeader">An instance of <see cref="NotificationHeader"/> whose contents to copy.</param>
        /// <exception cref="ArgumentNullException"><paramref name="notificationHeader"/> is a <see langword="null" /> reference.</exception>
        public NotificationHeader([NotNull] NotificationHeader notificationHeader)
            : base(Always.PassThroughNonNull(notificationHeader, nameof(notificationHeader)))
        {
            // The base constructor has already copied the PubSub locators, so only the members
            // declared in this class are copied here; a member added to this class must also be
            // copied here or copies will silently drop it.
            this.Compressed = notificationHeader.Compressed;
            this.ConfigurationVersion = notificationHeader.ConfigurationVersion;
            this.DataSetClassId = notificationHeader.DataSetClassId;
            this.Encrypted = notificationHeader.Encrypted;
            this.GroupVersion = notificationHeader.GroupVersion;
            this.MessageMappingName = notificationHeader.MessageMappingName;
            // Origin, ConfigurationVersion and the strings are shared by reference with the source
            // header, not deep-copied.
            this.Origin = notificationHeader.Origin;
            this.Picoseconds = notificationHeader.Picoseconds;
            this.Retain = notificationHeader.Retain;
            this.Signed = notificationHeader.Signed;
            this.StatusCode = notificationHeader.StatusCode;
            this.Timestamp = notificationHeader.Timestamp;
            this.TransportMappingName = notificationHeader.TransportMappingName;
        }


        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="transportMappingName">Name of the transport mapping.</param>
        /// <param name="origin">The origin of the information.</param>
        /// <param name="messageMappingName">Name of the message mapping.</param>
        /// <param name="retain">The retain flag.</param>
        /// <param name="compressed">The compressed flag.</param>
        public NotificationHeader(
            [NotNull] string transportMappingName,
            [NotNull] object origin,
            [NotNull] string messageMappingName,
            bool retain,
            bool compressed
            )
            : this(
                Always.PassThroughNonNull(transportMappingName, nameof(transportMappingName)),
                Always.PassThroughNonNull(origin, nameof(origin)),
                Always.PassThroughNonNull(messageMappingName, nameof(messageMappingName)),
                null,
                Guid.Empty,
                false,
                false,
                retain,
                compressed)
        {
        }


        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="transportMappingName">Name of the transport mapping.</param>
        /// <param name="origin">The origin of the information.</param>
        /// <param name="messageMappingName">Name of the message mapping.</param>
        /// <param name="publisherId">Publisher identifier.</param>
        /// <param name="dataSetClassId">Class identifier for the data set type (metadata).</param>
        /// <param name="signed">The signed flag.</param>
        /// <param name="encrypted">The encrypted flag.</param>
        /// <param name="retain">The retain flag.</param>
        /// <param name="compressed">The compressed flag.</param>
        public NotificationHeader(
            [NotNull] string transportMappingName,
            [NotNull] object origin,
            [NotNull] string messageMappingName,
            [CanBeNull] object publisherId,
            Guid dataSetClassId,
            bool signed,
            bool encrypted,
            bool retain,
            bool compressed
            )
            : this(
                Always.PassThroughNonNull(transportMappingName, nameof(transportMappingName)),
                Always.PassThroughNonNull(origin, nameof(origin)),
                Always.PassThroughNonNull(messageMappingName, nameof(messageMappingName)),
                publisherId,
                dataSetClassId,
                0,
                null,
                0,
                0,
                null,
                DateTime.MinValue,
                0,
                0,
                new ConfigurationVersionDataType(),
                signed,
                encrypted,
                retain,
                compressed)
        {
        }


        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="transportMappingName">Name of the transport mapping.</param>
        /// <param name="origin">The origin of the information.</param>
        /// <param name="messageMappingName">Name of the message mapping.</param>
        /// <param name="publisherId">Publisher identifier.</param>
        /// <param name="dataSetClassId">Class identifier for the data set type (metadata).</param>
        /// <param name="writerGroupId">Writer group identifier.</param>
        /// <param name="writerGroupName">Name of the writer group.</param>
        /// <param name="groupVersion">Version of the group.</param>
        /// <param name="dataSetWriterId">The data set writer identifier.</param>
        /// <param name="dataSetWriterName">Name of the data set writer.</param>
        /// <param name="timestamp">The timestamp.</param>
        /// <param name="picoseconds">Sub-divides the timestamp into 10 picosecond units.</param>
        /// <param name="statusCode">The OPC status code.</param>
        /// <param name="configurationVersion">The configuration version of metadata
        /// (DataSetMetaData, PublishedData).</param>
        /// <param name="signed">The signed flag.</param>
        /// <param name="encrypted">The encrypted flag.</param>
        /// <param name="retain">The retain flag.</param>
        /// <param name="compressed">The compressed flag.</param>
        public NotificationHeader(
            [NotNull] string transportMappingName,
            [NotNull] object origin,
            [NotNull] string messageMappingName,
            [CanBeNull] object publisherId,
            Guid dataSetClassId,
            ushort writerGroupId,
            [CanBeNull] string writerGroupName,
            uint groupVersion,
            ushort dataSetWriterId,
            [CanBeNull] string dataSetWriterName,
            DateTime timestamp,
            ushort picoseconds,
            StatusCode statusCode,
            [NotNull] ConfigurationVersionDataType configurationVersion,
            bool signed,
            bool encrypted,
            bool retain,
            bool compressed
            )
            : base(publisherId, writerGroupId, writerGroupName, dataSetWriterId, dataSetWriterName)
        {
            // Checks are repeated here because callers may reach this constructor directly; the
            // shorter constructors check the same arguments before chaining in, so a null fails
            // with the same parameter name either way.
            Always.RequiresNotNull(transportMappingName, nameof(transportMappingName));
            Always.RequiresNotNull(origin, nameof(origin));
            Always.RequiresNotNull(messageMappingName, nameof(messageMappingName));
            // ConfigurationVersion is declared not null, so a caller with no version must pass an
            // empty ConfigurationVersionDataType, as the shorter constructor does, rather than
            // null.
            Always.RequiresNotNull(configurationVersion, nameof(configurationVersion));

            // Every property of this class is get-only, so this is the only place, besides the
            // copy constructor, where they can be set; the header is immutable once built.
            this.Compressed = compressed;
            this.ConfigurationVersion = configurationVersion;
            this.DataSetClassId = dataSetClassId;
            this.Encrypted = encrypted;
            this.GroupVersion = groupVersion;
            this.MessageMappingName = messageMappingName;
            this.Origin = origin;
            this.Picoseconds = picoseconds;
            this.Retain = retain;
            this.Signed = signed;
            // StatusCode is stored as given and may carry either a status code or a security mode
            // value, so nothing here validates it.
            this.StatusCode = statusCode;
            // Timestamp kind is not checked; the shorter constructors pass DateTime.MinValue to
            // mean "no timestamp", together with zero picoseconds.
            this.Timestamp = timestamp;
            this.TransportMappingName = transportMappingName;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Compressed flag.
        /// </summary>
        public bool Compressed { get; }


        /// <summary>
        /// Configuration version of metadata (DataSetMetaData, PublishedData) for the contained discovery
        /// messages.
        /// </summary>
        [NotNull]
        public ConfigurationVersionDataType ConfigurationVersion { get; }


        /// <summary>
        /// Class identifier for the data set type (metadata).
        /// </summary>
        public Guid DataSetClassId { get; }


        /// <summary>
        /// Encrypted flag.
        /// </summary>
        public bool Encrypted { get; }


        /// <summary>
        /// Version of the group.
        /// </summary>
        public uint GroupVersion { get; }


        /// <summary>
        /// Name of the message mapping.
        /// </summary>
        [NotNull]
        public string MessageMappingName { get; }


        /// <summary>
        /// The origin of the information.
        /// It is recommended to use <see cref="IPubSubMessageMapping.Origin"/> objects
        /// (or <see cref="Uri"/> objects) as the origin objects.
        /// </summary>
        [NotNull]
        public object Origin { get; }


        /// <summary>
        /// Sub-divides the timestamp into 10 picosecond units. Refines SourceTimestamp and ServerTimestamp resolution
        /// where applicable.
        /// </summary>
        public ushort Picoseconds { get; }


        /// <summary>
        /// Retain flag.
        /// </summary>
        public bool Retain { get; }


        /// <summary>
        /// The signed flag.
        /// </summary>
        public bool Signed { get; }

        /// <summary>
        /// 32-bit unsigned OPC status code OR the <c>SecurityMode</c> enumerated value from the
        /// <c>Opc.Ua.MessageSecurityMode</c> (UA 1.04.4 specification, Part 14, 7.2.2.2.2 table 38).
        /// </summary>
        public StatusCode StatusCode { get; }


        /// <summary>
        /// The timestamp of the data in the OPC UTC Time format. OPC UTC times are represented as a 64-bit unsigned integer
        /// representing the number of 100 nanosecond intervals since January 1, 1601 (UTC).
        /// </summary>
        public DateTime Timestamp { get; }


        /// <summary>
        /// Name of the transport mapping.
        /// </summary>
        [NotNull]
        public string TransportMappingName { get; }

        #endregion

        #region Internal Methods

        /// <summary>
        /// Creates a member-wise clone of this instance, but with PubSub locators from the specified instance.
        /// </summary>
        [NotNull]
        internal NotificationHeader MemberwiseCloneWith([NotNull] PubSubLocators pubSubLocators)
        {
            // MemberwiseClone is a shallow copy: the clone shares Origin, ConfigurationVersion and
            // all other reference members with this instance, and only the five locator members
            // below are replaced.
            var clone = (NotificationHeader) this.MemberwiseClone();
            // These assignments need setters on the locator members in PubSubLocators; they are
            // the only place here where a header changes after construction, and they touch only
            // the new clone, never this instance.
            clone.PublisherId = pubSubLocators.PublisherId;
            clone.WriterGroupId = pubSubLocators.WriterGroupId;
            clone.WriterGroupName = pubSubLocators.WriterGroupName;
            clone.DataSetWriterId = pubSubLocators.DataSetWriterId;
            clone.DataSetWriterName = pubSubLocators.DataSetWriterName;
            // If pubSubLocators is null this throws NullReferenceException at the first
            // assignment, not ArgumentNullException, because nothing checks it.
            return clone;
        }

        #endregion
    }
}
