using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.ComponentModel.DataAnnotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities;
using DataAnnotations = System.ComponentModel.DataAnnotations;
using UnitOfMeasureAttribute = BriviNex.BaseLib.ComponentModel.DataAnnotations.UnitOfMeasureAttribute;

namespace BriviNex.EasyOpc.UA.PubSub.Configuration
{
    /// <summary>
    ///   Represents a writer group element in the PubSub configuration.
    /// </summary>
    [CLSCompliant(true)]
    [Serializable]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.ComDefaultInterface(typeof(ComTypes._UAWriterGroupElement))]
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.Guid("F041BA29-2F48-48AD-BA2C-9C130BCF3B74")]
    [Description("Represents a writer group element in the PubSub configuration.")]
    [Designable]
    [DisplayName("OPC UA Writer Group Element")]
    public class UAWriterGroupElement : UAPubSubGroupElement, ComTypes._UAWriterGroupElement
    {
        /// <summary>   The keep alive time.   </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double _keepAliveTime;
        
        /// <summary>   The publishing interval.   </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double _publishingInterval;

        /// <summary>   An identifier for the group.   </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _writerGroupId;

        /// <summary>   URI string of the header layout URI.   </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string _headerLayoutUriString = string.Empty;

        /// <summary>   List of locale ids for the dataset writers.   </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ItemNotNull]
        [NotNull]
        private StringCollection _localeIds = new StringCollection();

        /// <summary>
        ///   Initializes a new instance of the <see cref="UAWriterGroupElement"/> class without specifying the name.
        /// </summary>
        public UAWriterGroupElement()
        {
            // Nothing here (yet).
        }

        /// <summary>
        ///   Initializes a new instance of the <see cref="UAWriterGroupElement"/> class with the specified name.
        /// </summary>
        /// <param name="name"> The name. </param>
        public UAWriterGroupElement([NotNull] string name)
            : base(name.PassThroughNonNull(nameof(name)))
        {
        }
        
        /// <summary>
        ///   Initializes a new instance of the <see cref="UAWriterGroupElement"/> class with the specified
        ///   <paramref name="name"/> and <paramref name="writerGroupId"/>.
        /// </summary>
        /// <param name="name"> The name. </param>
        /// <param name="writerGroupId"> An identifier for the writer group. </param>
        [Throws(typeof(ArgumentOutOfRangeException))]
        public UAWriterGroupElement([NotNull] string name, [ValueLimits(0, ushort.MaxValue)] int writerGroupId)
            : this(name.PassThroughNonNull(nameof(name)))
        {
            Always.Requires<ArgumentOutOfRangeException>(writerGroupId >= 0 && writerGroupId <= ushort.MaxValue,
                $"{nameof(writerGroupId)}");

            _writerGroupId = writerGroupId;
        }

        /// <summary>
        ///   Initializes a new instance of the <see cref="UAWriterGroupElement"/> class from the specified
        ///   <paramref name="pubSubGroupElement"/>.
        /// </summary>
        /// <param name="pubSubGroupElement"> The pub sub group element. </param>
        public UAWriterGroupElement([NotNull] UAPubSubGroupElement pubSubGroupElement)
            : base(pubSubGroupElement.PassThroughNonNull(nameof(pubSubGroupElement)))
        {
            // Nothing here.
        }

        /// <summary>
        ///   Creates a new object that is a deep copy of the current instance.
        /// </summary>
        [NotNull]
        private UAWriterGroupElement DeepClone()
        {
            // Goes through the copy constructor for this type, so writer-group fields, locale ids
            // and cloned parameter objects are copied as well as the base group fields.
            return new UAWriterGroupElement(this);
        }

        /// <summary>
        ///   Creates a deep copy.
        /// </summary>
        /// <param name="writerGroupElement"> The writerGroupElement. </param>
        public UAWriterGroupElement([NotNull] UAWriterGroupElement writerGroupElement)
            : this((UAPubSubGroupElement) writerGroupElement.PassThroughNonNull(nameof(writerGroupElement)))
        {
            // Copy all our values.
            _keepAliveTime = writerGroupElement.KeepAliveTime;
            // A new collection is built so that later changes to the source's locale ids do not
            // show up in the copy, and the reverse.
            _localeIds = new StringCollection(writerGroupElement.LocaleIds);
            _headerLayoutUriString = writerGroupElement.HeaderLayoutUriString;
            // Message and transport parameters are cloned rather than shared, and a null stays
            // null, so editing the copy's parameters leaves the source alone.
            MessageParameters = writerGroupElement.MessageParameters?.TypedClone();
            Priority = writerGroupElement.Priority;
            _publishingInterval = writerGroupElement.PublishingInterval;
            TransportParameters = writerGroupElement.TransportParameters?.TypedClone();
            _writerGroupId = writerGroupElement.WriterGroupId;
        }

        /// <summary>   Gets the transport parameters as broker-specific writer group transport parameters.   </summary>
        /// <value>   The broker transport parameters.   </value>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DefaultValue(null)]
        [Description("Gets the transport parameters as broker-specific writer group transport parameters.")]
        [DisplayName("Broker Transport Parameters")]
        public UABrokerWriterGroupTransportParameters BrokerTransportParameters =>
            TransportParameters as UABrokerWriterGroupTransportParameters;

        /// <summary>   Gets the transport parameters as datagram-specific writer group transport parameters.   </summary>
        /// <value>   The datagram transport parameters.   </value>
        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DefaultValue(null)]
        [Description("Gets the transport parameters as datagram-specific writer group transport parameters.")]
        [DisplayName("Datagram Transport Parameters")]
        public UADatagramWriterGroupTransportParameters DatagramTransportParameters =>
            TransportParameters as UADatagramWriterGroupTransportParameters;
        
        /// <summary>   Defines the selection of a well-defined configuration for a subset of the PubSub communication parameters. A URI.   </summary>
        /// <value>   URI of the header layout.   </value>
        [CanBeNull]
        [ColumnDisplay(Categorized = true)]
        [DataAnnotations.Display(AutoGenerateField = true, Order = 305, ShortName = "Header Layout URI")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Description("Defines the selection of a well-defined configuration for a subset of the PubSub " +
            "communication parameters. A URI.")]
        [DisplayName("Header Layout URI")]
        [PropertyBehavior(false)]
        public Uri HeaderLayoutUri
        {
            get
            {
                // The stored string may not be a valid URI, so the getter goes through SafeCreate
                // instead of constructing a Uri, and the string stays the single source of truth.
                return UriUtilities.SafeCreate(_headerLayoutUriString);
            }
            set
            {
                // A null assignment is ignored and keeps the current string; to clear the layout,
                // set HeaderLayoutUriString to an empty string instead.
                if (value != null)
                    _headerLayoutUriString = value.OriginalString;
            }
        }

        /// <summary>   URI string of the header layout URI.   </summary>
        /// <value>   The header layout URI string.   </value>
        /// <exception cref="ArgumentNullException">   Thrown when one or more required arguments are null.  </exception>
        [DefaultValue("")]
        [DataAnnotations.Display(AutoGenerateField = false, Order = 306, ShortName = "Header Layout URI String")]
        [Description(
            "Defines the selection of a well-defined configuration for a subset of the PubSub communication " +
            "parameters. A URI string.")]
        [DisplayName("Header Layout URI String")]
        [PropertyBehavior(true)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public string HeaderLayoutUriString
        {
            get
            {
                return _headerLayoutUriString;
            }
            set
            {
                // The field is never null, so comparison, hashing and
                // ShouldSerializeHeaderLayoutUri can use it without null checks.
                Always.RequiresNotNull(value, nameof(value));
                _headerLayoutUriString = value;
            }
        }

        /// <summary>
        ///   Defines the time in milliseconds until the publisher sends a keep alive dataset message in the case
        ///   where no dataset message was sent in this period by a dataset writer.
        /// </summary>
        /// <value>
        ///   The keep alive time.
        /// </value>
        /// <exception cref="ArgumentOutOfRangeException">   Thrown when one or more arguments are outside the required range.  </exception>
        [ColumnDisplay(MaximumWidth = 10)]
        [DataAnnotations.Display(AutoGenerateField = true, Order = 303, ShortName = "Keep Alive Time")]
        [DefaultValue(0d)]
        [Description("Defines the time in milliseconds until the publisher sends a keep alive dataset message in " +
            "the case where no dataset message was sent in this period by a dataset writer.")]
        [DisplayName("Keep Alive Time")]
        [PropertyBehavior(true)]
        [UnitOfMeasure("ms")]
        [ValueLimits(0, double.MaxValue)]
        public double KeepAliveTime
        {
            get
            {
                return _keepAliveTime;
            }
            [Throws(typeof(ArgumentOutOfRangeException))]
            set
            {
                // Zero is accepted and is the default; there is no upper check beyond
                // double.MaxValue, and NaN fails this comparison and is rejected.
                Always.Requires<ArgumentOutOfRangeException>(value >= 0, "value");
                _keepAliveTime = value;
            }
        }

        /// <summary>   Locale Ids property.   </summary>
        /// <value>   The locale identifiers.   </value>
        /// <exception cref="ArgumentNullException">   Thrown when one or more required arguments are null.  </exception>
        [DataAnnotations.Display(AutoGenerateField = false, Order = 307, ShortName = "Locale Ids")]
        [Description("Defines a list of locale ids in priority order for localized strings for all dataset writers " +
            "in the writer group.")]
        [DisplayName("Locale Ids")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        public StringCollection LocaleIds
        {
            get
            {
                return _localeIds;
            }
            set
            {
                // Both a null collection and a collection holding a null item are rejected, which
                // keeps the field non-null with non-null items. The collection is stored as given,
                // not copied.
                _localeIds = value.PassThroughAllNonNull(nameof(value));
            }
        }

        /// <summary>   Network message mapping specific writer group parameters.   </summary>
        /// <value>   Message parameters   </value>
        [CanBeNull]
        [DataAnnotations.Display(AutoGenerateField = false, Order = 309, ShortName = "Message Parameters")]
        [DefaultValue(null)]
        [Description("Network message mapping specific writer group parameters.")]
        [DisplayName("Message Parameters")]
        [PropertyBehavior(true)]
        public UAWriterGroupMessageParameters MessageParameters { get; set; }

        /// <summary>   Determines whether the dataset messages need to include a dataset index.   </summary>
        /// <value>   True if needs dataset index, false if not.   </value>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DefaultValue(false)]
        [Description("Determines whether the dataset messages need to include a dataset index.")]
        [DisplayName("Needs DataSet Index")]
        public bool NeedsDataSetIndex
        {
            // True only when it is known that the dataset message header is not provided and that
            // multiple dataset messages are produced.
            get => ProvidesDataSetMessageHeader == false && ProducesSingleDataSetMessage == false;
        }

        /// <summary>
        ///   Defines the relative priority of the writer group to all other writer groups across all PubSub
        ///   connections of the publisher.
        /// </summary>
        /// <value>   The priority.   </value>
        [ColumnDisplay(MaximumWidth = 3)]
        [DataAnnotations.Display(AutoGenerateField = true, Order = 304, ShortName = "Priority")]
        [DefaultValue((byte) 0)]
        [Description("Defines the relative priority of the writer group to all other writer groups across all " +
            "PubSub connections of the publisher.")]
        [DisplayName("Priority")]
        [PropertyBehavior(true)]
        public byte Priority { get; set; }

        /// <summary>
        ///   Defines the interval in milliseconds for publishing network messages and the embedded dataset messages
        ///   created by the related dataset writers.
        /// </summary>
        /// <value>
        ///   Defines the interval in milliseconds for publishing network messages and the embedded dataset messages
        ///   created by the related dataset writers.
        /// </value>
        /// <exception cref="ArgumentOutOfRangeException">   Thrown when one or more arguments are outside the required range.  </exception>
        [ColumnDisplay(MaximumWidth = 10)]
        [DataAnnotations.Display(AutoGenerateField = true, Order = 302, ShortName = "Publishing Interval")]
        [DefaultValue(0d)]
        [Description("Defines the interval in milliseconds for publishing network messages and the embedded " +
            "dataset messages created by the related dataset writers.")]
        [DisplayName("Publishing Interval")]
        [PropertyBehavior(true)]
        [UnitOfMeasure("ms")]
        [ValueLimits(0, double.MaxValue)]
        public double PublishingInterval
        {
            get
            {
                return _publishingInterval;
            }
            [Throws(typeof(ArgumentOutOfRangeException))]
            set
            {
                Always.Requires<ArgumentOutOfRangeException>(value >= 0, "value");
                _publishingInterval = value;
            }
        }

        /// <summary>   Transport mapping specific writer group parameters.   </summary>
        /// <value>   The transport parameters.   </value>
        [CanBeNull]
        [DataAnnotations.Display(AutoGenerateField = false, Order = 308, ShortName = "Transport Parameters")]
        [DefaultValue(null)]
        [Description("Transport mapping specific writer group parameters.")]
        [DisplayName("Transport Parameters")]
        [PropertyBehavior(true)]
        public UAWriterGroupTransportParameters TransportParameters { get; set; }

        /// <summary>
        ///   An identifier for the writer group, unique across all writer groups for a publisher Id.
        /// </summary>
        /// <value>   The writer group identifier.   </value>
        /// <exception cref="ArgumentOutOfRangeException">   Thrown when one or more arguments are outside the required range.  </exception>
        [ColumnDisplay(MaximumWidth = 6)]
        [DataAnnotations.Display(AutoGenerateField = true, Order = 301, ShortName = "Writer Group Id")]
        [DefaultValue(0)]
        [Description("An identifier for the writer group and shall be unique across all writer groups for a " +
            "publisher Id.")]
        [DisplayName("Writer Group Id")]
        [PropertyBehavior(true)]
        [ValueLimits(0, ushort.MaxValue)]
        public int WriterGroupId
        {
            get
            {
                return _writerGroupId;
            }
            [Throws(typeof(ArgumentOutOfRangeException))]
            set
            {
                Always.Requires<ArgumentOutOfRangeException>(value >= 0 && value <= ushort.MaxValue, "value");
                _writerGroupId = value;
            }
        }

        /// <summary>   Returns true if this element allows providing dataset writer id.   </summary>
        /// <value>
        ///   True if allows providing dataset writer id, false if it does not or it cannot be determined.
        /// </value>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal bool? AllowsProvidingDataSetWriterId
        {
            // A null result means the message mapping is unknown, because MessageParameters is
            // null or of another type; callers must handle it apart from false.
            get =>
                MessageParameters switch
                {
                    UAJsonWriterGroupMessageParameters jsonGroupMessageParameters =>
                        jsonGroupMessageParameters.NetworkMessageContentMask.HasFlag(UAJsonNetworkMessageContentMask
                            .DataSetMessageHeader),
                    UAUadpWriterGroupMessageParameters _ => true,
                    _ => null
                };
        }

        /// <summary>   Returns true if this message allows providing dataset writer name.   </summary>
        /// <value>
        ///   True if allows providing dataset writer name, false if it does not or it cannot be determined.
        /// </value>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal bool? AllowsProvidingDataSetWriterName
        {
            get =>
                MessageParameters switch
                {
                    UAJsonWriterGroupMessageParameters jsonGroupMessageParameters =>
                        jsonGroupMessageParameters.NetworkMessageContentMask.HasFlag(UAJsonNetworkMessageContentMask
                            .DataSetMessageHeader),
                    UAUadpWriterGroupMessageParameters _ => true,
                    _ => null
                };
        }

        /// <summary>   Returns true if this message allows providing metadata version.   </summary>
        /// <value>
        ///   True if allows providing metadata version, false if it does not or it cannot be determined.
        /// </value>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal bool? AllowsProvidingMetaDataVersion
        {
            get =>
                MessageParameters switch
                {
                    UAJsonWriterGroupMessageParameters jsonGroupMessageParameters =>
                        jsonGroupMessageParameters.NetworkMessageContentMask.HasFlag(UAJsonNetworkMessageContentMask
                            .DataSetMessageHeader),
                    UAUadpWriterGroupMessageParameters _ => true,
                    _ => null
                };
        }

        /// <summary>   Produces a single dataset message?   </summary>
        /// <value>   True if produces single dataset message, false if not.   </value>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal bool? ProducesSingleDataSetMessage
        {
            // For UADP this is always false, so with a UADP mapping NeedsDataSetIndex is false
            // only because the dataset message header is always provided.
            get =>
                MessageParameters switch
                {
                    UAJsonWriterGroupMessageParameters jsonGroupMessageParameters =>
                        jsonGroupMessageParameters.NetworkMessageContentMask.HasFlag(UAJsonNetworkMessageContentMask
                            .SingleDataSetMessage),
                    UAUadpWriterGroupMessageParameters _ => false,
                    _ => null
                };
        }
        
        /// <summary>   Provides the dataset class id?   </summary>
        /// <value>   True if provides dataset class id, false if not.   </value>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal bool? ProvidesDataSetClassId
        {
            // For JSON, the class id counts only when the network message header is also enabled,
            // since the id is carried in that header.
            get =>
                MessageParameters switch
                {
                    UAJsonWriterGroupMessageParameters jsonGroupMessageParameters =>
                        jsonGroupMessageParameters.NetworkMessageContentMask.HasFlag(UAJsonNetworkMessageContentMask
                            .NetworkMessageHeader) &&
                        jsonGroupMessageParameters.NetworkMessageContentMask.HasFlag(UAJsonNetworkMessageContentMask
                            .DataSetClassId),
                    UAUadpWriterGroupMessageParameters uadpGroupMessageParameters =>
                        uadpGroupMessageParameters.NetworkMessageContentMask.HasFlag(UAUadpNetworkMessageContentMask
                            .DataSetClassId),
                    _ => null
                };
        }

        /// <summary>   Provides the Dataset Message Header?   </summary>
        /// <value>   True if provides the dataset message header, false if not.   </value>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal bool? ProvidesDataSetMessageHeader
        {
            // NeedsDataSetIndex compares this with false, so a null here, from an unknown mapping,
            // makes the index not needed.
            get =>
                MessageParameters switch
                {
                    UAJsonWriterGroupMessageParameters jsonGroupMessageParameters =>
                        jsonGroupMessageParameters.NetworkMessageContentMask.HasFlag(UAJsonNetworkMessageContentMask
                            .DataSetMessageHeader),
                    UAUadpWriterGroupMessageParameters _ => true,
                    _ => null
                };
        }
        
        /// <summary>   Provides the group version?   </summary>
        /// <value>   True if provides group version, false if not.   </value>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal bool? ProvidesGroupVersion
        {
            get =>
                MessageParameters switch
                {
                    UAJsonWriterGroupMessageParameters _ => false,
                    UAUadpWriterGroupMessageParameters uadpGroupMessageParameters =>
                        uadpGroupMessageParameters.NetworkMessageContentMask.HasFlag(UAUadpNetworkMessageContentMask
                            .GroupVersion),
                    _ => null
                };
        }

        /// <summary>   Provides the payload header?   </summary>
        /// <value>   True if provides payload header, false if not.   </value>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal bool? ProvidesPayloadHeader
        {
            get =>
                MessageParameters switch
                {
                    UAJsonWriterGroupMessageParameters _ => false,
                    UAUadpWriterGroupMessageParameters uadpGroupMessageParameters =>
                        uadpGroupMessageParameters.NetworkMessageContentMask.HasFlag(UAUadpNetworkMessageContentMask
                            .PayloadHeader),
                    _ => null
                };
        }

        /// <summary>   Provides the publisher id?   </summary>
        /// <value>   True if provides publisher id, false if not.   </value>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal bool? ProvidesPublisherId
        {
            // For JSON, the publisher id counts only when the network message header is also
            // enabled; for UADP the PublisherId flag alone decides.
            get =>
                MessageParameters switch
                {
                    UAJsonWriterGroupMessageParameters jsonGroupMessageParameters =>
                        jsonGroupMessageParameters.NetworkMessageContentMask.HasFlag(UAJsonNetworkMessageContentMask
                            .NetworkMessageHeader) &&
                        jsonGroupMessageParameters.NetworkMessageContentMask.HasFlag(UAJsonNetworkMessageContentMask
                            .PublisherId),
                    UAUadpWriterGroupMessageParameters uadpGroupMessageParameters =>
                        uadpGroupMessageParameters.NetworkMessageContentMask.HasFlag(UAUadpNetworkMessageContentMask
                            .PublisherId),
                    _ => null
                };
        }

        /// <summary>   Provides the writer group id?   </summary>
        /// <value>   True if provides writer group id, false if not.   </value>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal bool? ProvidesWriterGroupId
        {
            // For UADP, the writer group id needs both the group header flag and the WriterGroupId
            // flag; JSON mappings never carry it.
            get =>
                MessageParameters switch
                {
                    UAJsonWriterGroupMessageParameters _ => false,
                    UAUadpWriterGroupMessageParameters uadpGroupMessageParameters =>
                        uadpGroupMessageParameters.NetworkMessageContentMask.HasFlag(UAUadpNetworkMessageContentMask
                            .GroupHeader) &&
                        uadpGroupMessageParameters.NetworkMessageContentMask.HasFlag(UAUadpNetworkMessageContentMask
                            .WriterGroupId),
                    _ => null
                };
        }

        /// <summary>   Provides the writer group name?   </summary>
        /// <value>   True if provides writer group name, false if not.   </value>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal bool? ProvidesWriterGroupName
        {
            get =>
                MessageParameters switch
                {
                    UAJsonWriterGroupMessageParameters jsonGroupMessageParameters =>
                        jsonGroupMessageParameters.NetworkMessageContentMask.HasFlag(UAJsonNetworkMessageContentMask
                            .NetworkMessageHeader) &&
                        jsonGroupMessageParameters.NetworkMessageContentMask.HasFlag(UAJsonNetworkMessageContentMask
                            .WriterGroupName),
                    UAUadpWriterGroupMessageParameters _ => false,
                    _ => null
                };
        }
        
        /// <summary>   Resets the header layout URI.   </summary>
        private void ResetHeaderLayoutUri()
        {
            // Goes through the property setter, so the same non-null rule applies; an empty string
            // is the "not set" value.
            HeaderLayoutUriString = "";
        }

        /// <summary>   Should serialize header layout URI.   </summary>
        /// <returns>   True if it succeeds, false if it fails.   </returns>
        private bool ShouldSerializeHeaderLayoutUri()
        {
            // Serialized only when a layout string is present, so the empty default is left out.
            return !string.IsNullOrEmpty(HeaderLayoutUriString);
        }

        /// <summary>   Resets the locale ids.   </summary>
        private void ResetLocaleIds()
        {
            // Clears in place, so any code holding the same collection instance also sees it
            // emptied.
            LocaleIds.Clear();
        }

        /// <summary>   Should serialize locale ids.   </summary>
        /// <returns>   True if it succeeds, false if it fails.   </returns>
        private bool ShouldSerializeLocaleIds()
        {
            return LocaleIds.Count > 0;
        }
        
        /// <summary>   Unambiguous explicit interface member implementation.   </summary>
        /// <returns>
        ///   The <see cref="T:System.Type"/> of the current instance.
        /// </returns>
        Type ComTypes._UAWriterGroupElement.GetType()
        {
            return GetType();
        }

        /// <summary>   Properties to be displayed to users   </summary>
        /// <value>   The display string.   </value>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string ComTypes._UAWriterGroupElement.DisplayString
        {
            get => ToString();
        }

        /// <summary>   Gets or sets the unique name of this element.   </summary>
        /// <value>   The name.   </value>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string ComTypes._UAWriterGroupElement.Name
        {
            get => Name;
            // COM callers may pass null; it is mapped to an empty string here, not passed on to
            // the name setter.
            set => Name = value ?? "";
        }

        /// <summary>   Network message mapping specific writer group parameters.   </summary>
        /// <value>   Message parameters   </value>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        ComTypes._UAWriterGroupMessageParameters ComTypes._UAWriterGroupElement.MessageParameters
        {
            get => MessageParameters;
            // A direct cast, so a COM object that implements the interface but is not a
            // UAWriterGroupMessageParameters throws InvalidCastException; null passes through.
            set => MessageParameters = (UAWriterGroupMessageParameters) value;
        }

        /// <summary>   Transport mapping specific writer group parameters.   </summary>
        /// <value>   The transport parameters.   </value>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        ComTypes._UAWriterGroupTransportParameters ComTypes._UAWriterGroupElement.TransportParameters
        {
            get => TransportParameters;
            // A direct cast, so a COM object that implements the interface but is not a
            // UAWriterGroupTransportParameters throws InvalidCastException; null passes through.
            set => TransportParameters = (UAWriterGroupTransportParameters) value;
        }
        
        /// <summary>   Defines the selection of a well-defined configuration for a subset of the PubSub communication parameters. A URI string.   </summary>
        /// <value>   URI of the header layout.   </value>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string ComTypes._UAWriterGroupElement.HeaderLayoutUriString
        {
            get => HeaderLayoutUriString;
            // COM null is mapped to an empty string, so the strict setter's ArgumentNullException
            // never reaches COM clients.
            set => HeaderLayoutUriString = value ?? "";
        }

        /// <summary>   Checks equality with another instance.   </summary>
        /// <exception cref="ArgumentNullException">   Thrown when one or more required arguments are null.  </exception>
        /// <exception cref="NotSupportedException">
        ///   This class is mutable - so once it participates in equality or other comparison, it can no longer be
        ///   modified (because if the modification changed its hash code, then there would be a bug in any hash table
        ///   it is stored in).
        /// </exception>
        /// <param name="other"> The other instance with which to compare. </param>
        /// <returns>
        ///   True if this object is equal to the other instance, false if it is not.
        /// </returns>
        protected bool Equals([NotNull] UAWriterGroupElement other)
        {
            // Only the equality override below calls this, and only after its null and exact-type
            // checks.
            Always.RequiresNotNull(other, nameof(other));

            // Locale ids compare in order, so the same ids in a different order are not equal.
            // Doubles use Equals, so two NaN values would count as equal, but the setters reject
            // NaN.
            return
                base.Equals(other) &&
                string.Equals(_headerLayoutUriString, other._headerLayoutUriString) &&
                _keepAliveTime.Equals(other._keepAliveTime) &&
                _localeIds.SequenceEqual(other._localeIds) &&
                _publishingInterval.Equals(other._publishingInterval) &&
                _writerGroupId == other._writerGroupId &&
                Equals(MessageParameters, other.MessageParameters) &&
                Priority == other.Priority &&
                Equals(TransportParameters, other.TransportParameters);
        }
        
        /// <summary>   Gets the writer group element in OPC UA format.   </summary>
        /// <returns>   A UAWriterGroupDescriptor.   </returns>
        public UAWriterGroupDescriptor ToUAWriterGroupDescriptor()
        {
            return new UAWriterGroupDescriptor(this);
        }

        /// <summary>   Returns a value that indicates whether the current instance is equal to a specified object.   </summary>
        /// <param name="obj"> An object to compare with this instance. </param>
        /// <returns>
        ///   True if the current instance is equal to the <paramref name="obj"/> parameter; false if the value of
        ///   the <paramref name="obj"/> parameter is null or not the correct type.
        /// </returns>
        public override bool Equals(object obj)
        {
            if (obj == null) return false;
            if (ReferenceEquals(this, obj)) return true;
            // An exact type match is required, so a derived-type instance never equals a base-type
            // instance even when the shared fields match.
            if (obj.GetType() != GetType()) return false;
            return Equals((UAWriterGroupElement) obj);
        }

        /// <summary>   Gets a hash code for this instance. </summary>
        /// <returns>   A hash code for this instance.   </returns>
        public override int GetHashCode()
        {
            unchecked
            {
                // Only the header layout string and writer group id are mixed into the base hash.
                // Every field hashed is also compared in Equals, so equal instances get equal
                // hashes.
                var hashCode = base.GetHashCode();
                // 397 is an odd multiplier, so each step spreads earlier bits before XOR. Overflow
                // wraps because of the unchecked block.
                hashCode = (hashCode * 397) ^ _headerLayoutUriString.GetHashCode();
                hashCode = (hashCode * 397) ^ _writerGroupId;
                return hashCode;
            }
        }

        /// <summary>   Creates a new object that is a deep copy of the current instance.   </summary>
        /// <returns>   A deep copy of BriviNex.EasyOpc.UA.PubSub.Configuration.UAWriterGroupElement.   </returns>
        public override object Clone()
        {
            return DeepClone();
        }
    
        /// <summary>
        ///   Gives object's text representation, with formatting.
        /// </summary>
        /// <remarks>
        ///   This method overriddes its counterpart in <see cref="UAPubSubGroupElement"/>. 
        /// </remarks>
        public override string ToString(string format, IFormatProvider formatProvider)
        {
            // Adds the writer group id to the base text, for example ", WriterGroupId=5",
            // formatted with the given provider.
            return base.ToString(format, formatProvider) +
                ((FormattableString)$", WriterGroupId={WriterGroupId}").ToString(formatProvider);
        }

        /// <summary>   Invariant checking method   </summary>
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // Nothing here
        }

        /// <summary>   Equality operator. </summary>
        /// <param name="left">  The left. </param>
        /// <param name="right"> The right. </param>
        /// <returns>
        ///   The result of the operation
        /// </returns>
        public static bool operator ==([CanBeNull] UAWriterGroupElement left, [CanBeNull] UAWriterGroupElement right)
        {
            // Calls object.Equals, which handles null on either side and then calls the virtual
            // override, so two nulls are equal.
            return Equals(left, right);
        }

        /// <summary>   Inequality operator. </summary>
        /// <param name="left">  The left. </param>
        /// <param name="right"> The right. </param>
        /// <returns>
        ///   The result of the operation
        /// </returns>
        public static bool operator !=([CanBeNull] UAWriterGroupElement left, [CanBeNull] UAWriterGroupElement right)
        {
            return !Equals(left, right);
        }

        /// <summary>   Converts a writerGroupElement to a <see cref="UAWriterGroupDescriptor"/>.   </summary>
        /// <returns>
        ///   The <paramref name="writerGroupElement"/> as a <see cref="UAWriterGroupDescriptor"/>.
        /// </returns>
        [CanBeNull]
        [ContractAnnotation("null => null; notnull => notnull")]
        public static implicit operator UAWriterGroupDescriptor([CanBeNull] UAWriterGroupElement writerGroupElement)
        {
            // A null element converts to null rather than throwing.
            return writerGroupElement?.ToUAWriterGroupDescriptor();
        }
    }
}
