/*
 * Holds the settings an OPC UA PubSub subscriber uses to receive dataset messages: optional broker
 * transport parameters, optional JSON and UADP message-mapping parameters and a receive timeout,
 * on top of what the base communication parameters keep. The static UpdateFromElements fills an
 * existing instance from publisher-side configuration elements (writer group, dataset writer,
 * dataset metadata, whole configuration), using the effective transport profile URI to decide
 * which parameter objects to build and which to set to null. Computed collection properties gather
 * the current parameter objects, and equality and hashing are built on them. The XML read and
 * write overrides handle the same properties in the same order, and cloning goes through the copy
 * constructor, which clones each nested parameter object.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Serialization;

using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.ComponentModel.DataAnnotations;
using BriviNex.BaseLib.ComponentModel.Internal;
using BriviNex.BaseLib.ComTypes;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Time;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml;
using BriviNex.BaseLib.Xml.Extensions;
using BriviNex.EasyOpc.UA.Engine;
using BriviNex.EasyOpc.UA.PubSub.ComTypes;
using BriviNex.EasyOpc.UA.PubSub.Configuration;
using BriviNex.BaseLib.ComponentModel;

namespace BriviNex.EasyOpc.UA.PubSub
{
    /// <summary>
    /// Represents communication parameters for an OPC UA subscriber.
    /// </summary>
    [ComVisible(true)]
    [Guid("DC6EDA08-F378-4709-B4E9-E0743BB8E283")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(_UASubscriberCommunicationParameters))]
    [Description("Represents communication parameters for an OPC UA subscriber.")]
    [Designable]
    [DisplayName("OPC UA Subscriber Communication Parameters")]
    [ValueControl(
        "BriviNex.EasyOpc.UA.Forms.Internal.PubSub.UASubscriberCommunicationParametersControl, BriviNex.EasyOpcForms, "
        + "Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409",
        Export = true)]
    [ValueControl(
        "BriviNex.EasyOpc.UA.Forms.Internal.PubSub.UASubscriberCommunicationParametersExpertControl, BriviNex.EasyOpcForms, "
        + "Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409",
        Export = true, PageId = 1100)]
    [Serializable]
    public sealed class UASubscriberCommunicationParameters : UAPubSubCommunicationParameters, _UASubscriberCommunicationParameters
    {
        #region Construction

        /// <summary>
        /// Does nothing.
        /// </summary>
        public UASubscriberCommunicationParameters()
        {
        }

        /// <summary>
        /// Initializes the instance by cloning from an existing instance.
        /// </summary>
        /// <param name="subscriberCommunicationParameters">The existing instance to clone.</param>
        public UASubscriberCommunicationParameters([NotNull] UASubscriberCommunicationParameters subscriberCommunicationParameters)
            : base(Always.PassThroughNonNull(subscriberCommunicationParameters, nameof(subscriberCommunicationParameters)))
        {
            // Each nested parameter object is cloned rather than shared, so later edits to the
            // copy do not reach the source; the null-conditional keeps a null source property null
            // instead of falling back to the field initializer's fresh instance.
            BrokerDataSetReaderTransportParameters =
                subscriberCommunicationParameters.BrokerDataSetReaderTransportParameters?.TypedClone();
            JsonDataSetReaderMessageParameters = subscriberCommunicationParameters.JsonDataSetReaderMessageParameters?.TypedClone();
            // The timeout is a plain double and is copied by value; assigning through the property
            // reruns its range check, which a value taken from an existing instance already
            // passes.
            MessageReceiveTimeout = subscriberCommunicationParameters.MessageReceiveTimeout;
            UadpDataSetReaderMessageParameters = subscriberCommunicationParameters.UadpDataSetReaderMessageParameters?.TypedClone();
        }

        #endregion

        #region Public Static Properties

        /// <summary>
        /// Gets a default instance with all settable properties set to default values.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static UASubscriberCommunicationParameters Default
        {
            // A new instance is built on every read, so callers may change the returned object
            // without affecting later reads of Default.
            get
            {
                return new UASubscriberCommunicationParameters();
            }
        }

        #endregion

        #region Public Static Operators

        public static bool operator ==([CanBeNull] UASubscriberCommunicationParameters left,
            [CanBeNull] UASubscriberCommunicationParameters right)
        {
            // Inside this class the two-argument call resolves to the static object.Equals, which
            // returns true for the same reference or two nulls, false when exactly one side is
            // null, and otherwise calls the Equals override below.
            return Equals(left, right);
        }

        public static bool operator !=([CanBeNull] UASubscriberCommunicationParameters left,
            [CanBeNull] UASubscriberCommunicationParameters right)
        {
            // Defined as the exact negation of the equality operator, so the two always agree,
            // including when one or both operands are null.
            return !Equals(left, right);
        }

        #endregion

        #region Public Static Methods

        /// <summary>
        /// Overwrites parts of an existing instance with values taken from publisher-side
        /// configuration elements, and leaves the parts it does not touch as they were. The writer
        /// group supplies security and timing, the dataset writer supplies content masks and
        /// per-writer overrides, the metadata supplies the dataset class id, and the configuration
        /// element supplies fallback key services. Broker, UADP and JSON parameters are rebuilt
        /// from scratch; any of them can end up null depending on the transport profile URI.
        /// </summary>
        public static void UpdateFromElements(
            [NotNull] UASubscriberCommunicationParameters subscriberCommunicationParameters,
            [CanBeNull] UAEndpointDescriptor publisherEndpointDescriptor,
            [NotNull] string effectiveTransportProfileUriString,
            [CanBeNull] UADataSetMetaData dataSetMetaData,
            [CanBeNull] UAPubSubConfigurationElement pubSubConfigurationElement,
            [CanBeNull] UAWriterGroupElement writerGroupElement,
            [CanBeNull] UADataSetWriterElement dataSetWriterElement,
            double messageReceiveTimeoutIncrease,
            double messageReceiveTimeoutFactor)
        {
            Always.RequiresNotNull(subscriberCommunicationParameters, nameof(subscriberCommunicationParameters));
            Always.RequiresNotNull(effectiveTransportProfileUriString, nameof(effectiveTransportProfileUriString));
            // The increase is an absolute number of milliseconds and may not be negative; for
            // example, 0 adds nothing to the computed timeout.
            Always.Requires(0 <= messageReceiveTimeoutIncrease, nameof(messageReceiveTimeoutIncrease));
            // The factor scales the longer of the publishing interval and the keep-alive time, so
            // a value of at least 1 keeps the timeout from dropping below that interval.
            Always.Requires(1 <= messageReceiveTimeoutFactor, nameof(messageReceiveTimeoutFactor));
            // note that the "dataSetMetaData" can be null

            UAEndpointDescriptor securityKeyServiceTemplate = subscriberCommunicationParameters.SecurityKeyServiceTemplate;

            // A publisher endpoint is copied into the key-service template only when no template
            // has been set yet; a template that already exists is never replaced.
            if (publisherEndpointDescriptor != null && securityKeyServiceTemplate.IsNull)
            {
                securityKeyServiceTemplate = new UAEndpointDescriptor(publisherEndpointDescriptor);
                subscriberCommunicationParameters.SecurityKeyServiceTemplate = securityKeyServiceTemplate;
                UAEndpointDescriptor endpointDescriptor = securityKeyServiceTemplate;
                // The selection policy may be missing on the copied endpoint, and the next
                // statement reads through it, so one is created first.
                endpointDescriptor.EndpointSelectionPolicy ??= new UAEndpointSelectionPolicy();
                // The template copied from the publisher endpoint is limited to sign-and-encrypt
                // message security, whatever modes the publisher endpoint allowed.
                securityKeyServiceTemplate.EndpointSelectionPolicy.CommunicationProfile.MessageSecurityModes =
                    UAMessageSecurityModes.SecuritySignAndEncrypt;
            }

            if (dataSetWriterElement != null)
            {
                // Only the field content mask comes from the dataset writer here; its message and
                // transport parameters are mapped further down.
                subscriberCommunicationParameters.DataSetFieldContentMask = dataSetWriterElement.DataSetFieldContentMask;
            }

            if (writerGroupElement != null)
            {
                // Without a writer group, none of these five settings is changed, so
                // MessageReceiveTimeout keeps its previous value.
                subscriberCommunicationParameters.SecurityMode = writerGroupElement.SecurityMode;
                subscriberCommunicationParameters.SecurityGroupId = writerGroupElement.SecurityGroupId;
                subscriberCommunicationParameters.SecurityKeyServices = writerGroupElement.SecurityKeyServices.ToUAEndpointDescriptorCollection(true);
                subscriberCommunicationParameters.MaximumNetworkMessageSize = writerGroupElement.MaximumNetworkMessageSize;
                // Example: publishing interval 100, keep-alive time 1000, factor 1.5 and increase
                // 500 give max(100, 1000) × 1.5 + 500 = 2000 ms.
                subscriberCommunicationParameters.MessageReceiveTimeout = DetermineMessageReceiveTimeout(
                    writerGroupElement.PublishingInterval, writerGroupElement.KeepAliveTime,
                    messageReceiveTimeoutIncrease, messageReceiveTimeoutFactor);
            }

            // Setup transports

            UABrokerDataSetReaderTransportParameters brokerDataSetReaderTransportParameters = null;
            // A new broker reader object is built only for broker transports. For any other
            // transport the variable stays null, and the property is set to null below, which
            // removes any broker parameters the instance held before.
            if (UAPubSubUtilities.TransportIsBroker(effectiveTransportProfileUriString))
            {
                brokerDataSetReaderTransportParameters = new UABrokerDataSetReaderTransportParameters();

                UABrokerWriterGroupTransportParameters writerGroupTransportParameters =
                    writerGroupElement?.BrokerTransportParameters;
                // Values from the writer group are copied first so that the dataset writer block
                // below can override them one by one.
                if (writerGroupTransportParameters != null)
                {
                    brokerDataSetReaderTransportParameters.AuthenticationProfileUriString =
                        writerGroupTransportParameters.AuthenticationProfileUriString;
                    brokerDataSetReaderTransportParameters.QueueName = writerGroupTransportParameters.QueueName;
                    brokerDataSetReaderTransportParameters.ResourceUriString =
                        writerGroupTransportParameters.ResourceUriString;
                }

                // The 'as' cast yields null when the dataset writer is missing or carries a
                // different kind of transport parameters, and this block is then skipped.
                UABrokerDataSetWriterTransportParameters dataSetWriterTransportParameters =
                    dataSetWriterElement?.TransportParameters as UABrokerDataSetWriterTransportParameters;
                if (dataSetWriterTransportParameters != null)
                {
                    // The delivery guarantee is copied without any condition, while the three
                    // string settings below replace the writer group values only when non-empty.
                    // For example, a group queue "a" with an empty writer queue keeps "a".
                    brokerDataSetReaderTransportParameters.RequestedDeliveryGuarantee =
                        dataSetWriterTransportParameters.RequestedDeliveryGuarantee;
                    if (!string.IsNullOrEmpty(dataSetWriterTransportParameters.AuthenticationProfileUriString))
                    {
                        brokerDataSetReaderTransportParameters.AuthenticationProfileUriString =
                            dataSetWriterTransportParameters.AuthenticationProfileUriString;
                    }

                    if (!string.IsNullOrEmpty(dataSetWriterTransportParameters.ResourceUriString))
                    {
                        brokerDataSetReaderTransportParameters.ResourceUriString =
                            dataSetWriterTransportParameters.ResourceUriString;
                    }

                    if (!string.IsNullOrEmpty(dataSetWriterTransportParameters.QueueName))
                    {
                        brokerDataSetReaderTransportParameters.QueueName =
                            dataSetWriterTransportParameters.QueueName;
                    }

                    // The metadata queue name is copied even when it is null or empty, so it never
                    // keeps a value from the writer group.
                    brokerDataSetReaderTransportParameters.MetaDataQueueName =
                        dataSetWriterTransportParameters.MetaDataQueueName;
                }
            }

            // The property setter checks the exact runtime type, which a freshly built object or
            // null always passes.
            subscriberCommunicationParameters.BrokerDataSetReaderTransportParameters =
                brokerDataSetReaderTransportParameters;

            if (UAPubSubUtilities.TransportIsDatagram(effectiveTransportProfileUriString))
            {
                // not applicable
                UADatagramWriterGroupTransportParameters datagramWriterGroupTransportParameters
                    = writerGroupElement?.DatagramTransportParameters;
            }

            // Setup message mappings

            UAUadpDataSetReaderMessageParameters dataSetReaderUadpMessageParameters = null;
            // The UADP reader object is rebuilt whenever the transport may carry UADP; otherwise
            // it ends up null. JSON is tested on its own below, so both mappings may be set at
            // once.
            if (UAPubSubUtilities.TransportPossiblySubscribesToUadp(effectiveTransportProfileUriString))
            {
                dataSetReaderUadpMessageParameters = new UAUadpDataSetReaderMessageParameters();
                UAUadpWriterGroupMessageParameters writerGroupUadpMessageParameters =
                    writerGroupElement?.MessageParameters as UAUadpWriterGroupMessageParameters;
                if (writerGroupUadpMessageParameters != null)
                {
                    // ProvidesGroupVersion is compared to true, so both false and null give a
                    // group version of 0 rather than the publisher's value.
                    dataSetReaderUadpMessageParameters.GroupVersion = writerGroupElement.ProvidesGroupVersion == true
                        ? writerGroupUadpMessageParameters.GroupVersion
                        : 0;
                    // The network message mask is copied before the DataSetClassId test further
                    // down, which reads it. Without a UADP writer group the test sees the reader
                    // object's initial mask.
                    dataSetReaderUadpMessageParameters.NetworkMessageContentMask =
                        writerGroupUadpMessageParameters.NetworkMessageContentMask;
                }

                UAUadpDataSetWriterMessageParameters dataSetWriterUadpMessageParameters =
                    dataSetWriterElement?.MessageParameters as UAUadpDataSetWriterMessageParameters;
                if (dataSetWriterUadpMessageParameters != null)
                {
                    dataSetReaderUadpMessageParameters.DataSetMessageContentMask =
                        dataSetWriterUadpMessageParameters.DataSetMessageContentMask;
                    dataSetReaderUadpMessageParameters.DataSetOffset = dataSetWriterUadpMessageParameters.DataSetOffset;
                    // The writer's network message number is used only when the group's network
                    // message mask includes that field; otherwise it is 0, for example when the
                    // writer group is missing or uses JSON.
                    dataSetReaderUadpMessageParameters.NetworkMessageNumber =
                        (writerGroupUadpMessageParameters != null) &&
                        writerGroupUadpMessageParameters.NetworkMessageContentMask.HasFlag(
                            UAUadpNetworkMessageContentMask.NetworkMessageNumber)
                            ? dataSetWriterUadpMessageParameters.NetworkMessageNumber
                            : 0;
                }
                // The metadata class id is applied only when the network message mask just taken
                // from the writer group says DataSetClassId is present.
                if ((dataSetMetaData != null)
                    && dataSetReaderUadpMessageParameters.NetworkMessageContentMask.HasFlag(
                        UAUadpNetworkMessageContentMask.DataSetClassId))
                {
                    dataSetReaderUadpMessageParameters.DataSetClassId = dataSetMetaData.DataSetClassId;
                }

                if (writerGroupElement != null)
                {
                    // Copied for UADP readers only; the JSON reader object gets no publishing
                    // interval.
                    dataSetReaderUadpMessageParameters.PublishingInterval = writerGroupElement.PublishingInterval;
                }
            }

            subscriberCommunicationParameters.UadpDataSetReaderMessageParameters = dataSetReaderUadpMessageParameters;

            UAJsonDataSetReaderMessageParameters dataSetReaderJsonMessageParameters = null;
            // Built on the same pattern as the UADP block, but only the two content masks are
            // mapped.
            if (UAPubSubUtilities.TransportPossiblySubscribesToJson(effectiveTransportProfileUriString))
            {
                dataSetReaderJsonMessageParameters = new UAJsonDataSetReaderMessageParameters();
                UAJsonWriterGroupMessageParameters writerGroupJsonMessageParameters =
                    writerGroupElement?.MessageParameters as UAJsonWriterGroupMessageParameters;
                if (writerGroupJsonMessageParameters != null)
                {
                    dataSetReaderJsonMessageParameters.NetworkMessageContentMask =
                        writerGroupJsonMessageParameters.NetworkMessageContentMask;
                }

                UAJsonDataSetWriterMessageParameters dataSetWriterJsonMessageParameters =
                    dataSetWriterElement?.MessageParameters as UAJsonDataSetWriterMessageParameters;
                if (dataSetWriterJsonMessageParameters != null)
                {
                    dataSetReaderJsonMessageParameters.DataSetMessageContentMask =
                        dataSetWriterJsonMessageParameters.DataSetMessageContentMask;
                }
            }

            // Null when the transport cannot carry JSON, which also removes it from
            // DataSetReaderMessageParametersCollection.
            subscriberCommunicationParameters.JsonDataSetReaderMessageParameters = dataSetReaderJsonMessageParameters;

            // Peer subscriber must have security settings
            if (pubSubConfigurationElement != null && (writerGroupElement == null || writerGroupElement.SecurityKeyServices.Count == 0))
            {
                // Falls back to the configuration-wide key services only when the writer group
                // gave none. Key services that came from a non-empty writer group list at the
                // earlier step are kept.
                subscriberCommunicationParameters.SecurityKeyServices =
                    pubSubConfigurationElement.SecurityKeyServices.ToUAEndpointDescriptorCollection();
            }
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Takes the longer of the two publisher intervals, scales it by the factor and adds the
        /// fixed increase; the result becomes MessageReceiveTimeout.
        /// </summary>
        private static double DetermineMessageReceiveTimeout(
            double publishingInterval, double keepAliveTime,
            double messageReceiveTimeoutIncrease, double messageReceiveTimeoutFactor)
        {
            try
            {
                return Math.Max(publishingInterval, keepAliveTime) * messageReceiveTimeoutFactor + messageReceiveTimeoutIncrease;
            }
            catch (OverflowException)
            {
                return -1;
            }
        }


        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the optional broker specific transport mapping parameters configuration for dataset readers.
        /// </summary>
        [Category("Specialized")]
        [Description("Defines the broker specific transport mapping parameters for dataset writers.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [DisplayName("Broker Dataset Reader Transport Parameters")]
        [NullableData]
        [PropertyBehavior(true)]
        public UABrokerDataSetReaderTransportParameters BrokerDataSetReaderTransportParameters
        {
            get
            {
                return _brokerDataSetReaderTransportParameters;
            }
            set
            {
                // The check requires the exact class, so instances of derived classes are rejected
                // as well as other types; null is allowed and means no broker transport.
                Always.Requires(value == null || value.GetType() == typeof(UABrokerDataSetReaderTransportParameters),
                    nameof(value));
                _brokerDataSetReaderTransportParameters = value;
            }
        }

        /// <summary>
        /// Starts with a fresh default instance, so a newly built object has broker parameters
        /// until UpdateFromElements or a caller sets them to null.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [CanBeNull] private UABrokerDataSetReaderTransportParameters _brokerDataSetReaderTransportParameters =
            new UABrokerDataSetReaderTransportParameters();

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [Description("Gets a collection of dataset reader message parameters for all configured message mappings.")]
        [DisplayName("Dataset Reader Message Parameters Collection")]
        [NotNull]
        [ItemNotNull]
        public Collection<UADataSetReaderMessageParameters> DataSetReaderMessageParametersCollection
        {
            // Built anew on every read from the JSON and UADP properties, always in that order;
            // Equals compares these lists element by element, so the order matters.
            get
            {
                Collection<UADataSetReaderMessageParameters>
                    dataSetReaderMessageParametersCollection = new Collection<UADataSetReaderMessageParameters>();
                if (JsonDataSetReaderMessageParameters != null)
                {
                    dataSetReaderMessageParametersCollection.Add(JsonDataSetReaderMessageParameters);
                }

                if (UadpDataSetReaderMessageParameters != null)
                {
                    dataSetReaderMessageParametersCollection.Add(UadpDataSetReaderMessageParameters);
                }

                return dataSetReaderMessageParametersCollection;
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [Description("Gets a collection of dataset reader transport parameters for all configured transports.")]
        [DisplayName("Dataset Reader Transport Parameters Collection")]
        [NotNull]
        [ItemNotNull]
        public Collection<UADataSetReaderTransportParameters> DataSetReaderTransportParametersCollection
        {
            // Holds the broker parameters, or nothing when they are null; a new collection is
            // built on every read.
            get
            {
                Collection<UADataSetReaderTransportParameters>
                    dataSetReaderTransportParametersCollection = new Collection<UADataSetReaderTransportParameters>();
                if (BrokerDataSetReaderTransportParameters != null)
                {
                    dataSetReaderTransportParametersCollection.Add(BrokerDataSetReaderTransportParameters);
                }

                return dataSetReaderTransportParametersCollection;
            }
        }


        /// <summary>
        /// Gets or sets the optional JSON specific message mapping parameters for dataset readers.
        /// </summary>
        [Category("Specialized")]
        [Description("Defines JSON message mapping specific dataset reader parameters.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [DisplayName("JSON Dataset Reader Message Parameters")]
        [NullableData]
        [PropertyBehavior(true)]
        public UAJsonDataSetReaderMessageParameters JsonDataSetReaderMessageParameters
        {
            get
            {
                return _jsonDataSetReaderMessageParameters;
            }
            set
            {
                // Same exact-type rule as the broker setter: null means no JSON mapping.
                Always.Requires(value == null || value.GetType() == typeof(UAJsonDataSetReaderMessageParameters),
                    nameof(value));
                _jsonDataSetReaderMessageParameters = value;
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [CanBeNull] private UAJsonDataSetReaderMessageParameters _jsonDataSetReaderMessageParameters =
            new UAJsonDataSetReaderMessageParameters();

        /// <summary>
        /// The maximum acceptable time before a new dataset message is received. In milliseconds.
        /// </summary>
        [Category("Timing")]
        [DefaultValue(0d)]
        [Description(
            "The maximum acceptable time before a new dataset message is received. In milliseconds.")]
        [DisplayName("Message Receive Timeout")]
        [Editor(
            "BriviNex.BaseLib.Forms.Design.MillisecondsDoubleEditor, BriviNex.BaseLibForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409",
            "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        [MillisecondsEditorParameters(
            TimeUnitsCombination.DisplayAsMilliseconds,
            TimeUnits.Default,
            0d,
            2147483647d,
            0,
            -1)]
        [PropertyBehavior(true)]
        [UnitOfMeasure("ms")]
        public double MessageReceiveTimeout
        {
            get
            {
                return _messageReceiveTimeout;
            }
            set
            {
                // Allows -1 or any non-negative value; for example, -0.5 or -2 throw, while 0 and
                // -1 pass.
                Always.Requires(value == -1 || value >= 0, nameof(value));
                _messageReceiveTimeout = value;
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double _messageReceiveTimeout;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [Description("Gets a collection of reader group message parameters.")]
        [DisplayName("Reader Group Message Parameters Collection")]
        [NotNull]
        [ItemNotNull]
        public Collection<UAReaderGroupMessageParameters> ReaderGroupMessageParametersCollection
        {
            get
            {
                // Returns a new empty collection on every read, so these terms add the same fixed
                // amount to every hash code and always match in Equals.
                return new Collection<UAReaderGroupMessageParameters>();
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [Description("Gets a collection of reader group transport parameters.")]
        [DisplayName("Reader Group Transport Parameters Collection")]
        [NotNull]
        [ItemNotNull]
        public Collection<UAReaderGroupTransportParameters> ReaderGroupTransportParametersCollection
        {
            get
            {
                return new Collection<UAReaderGroupTransportParameters>();
            }
        }

        /// <summary>
        /// Gets or sets the optional UADP specific message mapping parameters for dataset readers.
        /// </summary>
        [Category("Specialized")]
        [Description("Defines UADP message mapping specific dataset reader parameters.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [DisplayName("UADP Dataset Reader Message Parameters")]
        [NullableData]
        [PropertyBehavior(true)]
        public UAUadpDataSetReaderMessageParameters UadpDataSetReaderMessageParameters
        {
            get
            {
                return _uadpDataSetReaderMessageParameters;
            }
            set
            {
                // Same exact-type rule as the other parameter setters: null means no UADP mapping.
                Always.Requires(value == null || value.GetType() == typeof(UAUadpDataSetReaderMessageParameters),
                    nameof(value));
                _uadpDataSetReaderMessageParameters = value;
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [CanBeNull] private UAUadpDataSetReaderMessageParameters _uadpDataSetReaderMessageParameters =
            new UAUadpDataSetReaderMessageParameters();
        #endregion

        #region Public Methods

        /// <summary>
        /// Returns true only for an object of exactly this runtime type whose members compare
        /// equal, so even instances of derived types are never equal to this one.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is null)
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            if (obj.GetType() != GetType())
            {
                return false;
            }

            // The type test above ensures this cast succeeds; the private overload then compares
            // the members.
            return Equals((UASubscriberCommunicationParameters)obj);
        }

        public override int GetHashCode()
        {
            // Mixes the base hash with a hash of each member Equals compares, multiplying by 397
            // before each XOR, so instances that Equals treats as equal get the same result when
            // the element hashes agree.
            return (((((((((base.GetHashCode() * 397) ^
                           DataSetReaderMessageParametersCollection.HashCodeOfElements()) * 397) ^
                       DataSetReaderTransportParametersCollection.HashCodeOfElements()) * 397) ^
                   MessageReceiveTimeout.GetHashCode()) * 397) ^
                   ReaderGroupMessageParametersCollection.HashCodeOfElements()) * 397) ^
                   ReaderGroupTransportParametersCollection.HashCodeOfElements();
        }

        public override string ToString()
        {
            string result = base.ToString();
            // Broker parameters are added to the text only when present and different from the
            // broker type's Default, so default settings do not clutter the output.
            if ((BrokerDataSetReaderTransportParameters != null) &&
                BrokerDataSetReaderTransportParameters != UABrokerDataSetReaderTransportParameters.Default)
            {
                result += $", {BrokerDataSetReaderTransportParameters}";
            }
            return result;
        }

        /// <summary>
        /// Returns a full copy made by the copy constructor, so nested parameter objects are cloned
        /// rather than shared.
        /// </summary>
        public override object Clone()
        {
            return DeepClone();
        }

        #endregion

        #region _UASubscriberCommunicationParameters Members

        /// <summary>
        /// The COM interface shows the same text as ToString.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _UASubscriberCommunicationParameters.DisplayString => ToString();


        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [IgnoreDataMember]
        string _UASubscriberCommunicationParameters.StandardName
        {
            get
            {
                // Forwards to the _Parameters implementation so both interfaces read and write one
                // shared name.
                return ((_Parameters)this).StandardName;
            }
            set
            {
                ((_Parameters)this).StandardName = value;
            }
        }

        /// <summary>
        /// Gives COM clients, which use this interface, access to the runtime type.
        /// </summary>
        Type _UASubscriberCommunicationParameters.GetType() => GetType();
        #endregion

        #region Protected Methods

        /// <summary>
        /// Base content is read first and then the four properties in the same order
        /// WriteXmlElement writes them, since the reader moves forward only. Each value goes
        /// through its property setter, so the exact-type and timeout range checks also apply to
        /// data read from XML.
        /// </summary>
        protected override void ReadXmlElement(XmlReader reader)
        {
            base.ReadXmlElement(reader);

            BrokerDataSetReaderTransportParameters = reader.DeserializeIfPresent<UABrokerDataSetReaderTransportParameters>(
                nameof(BrokerDataSetReaderTransportParameters), XmlNs);
            JsonDataSetReaderMessageParameters = reader.DeserializeIfPresent<UAJsonDataSetReaderMessageParameters>(
                nameof(JsonDataSetReaderMessageParameters), XmlNs);
            // The read default of 0 matches the write default below, so a timeout of 0 makes the
            // round trip.
            MessageReceiveTimeout = reader.ReadElementContentAsDoubleWithDefault(
                nameof(MessageReceiveTimeout), XmlNs, 0);
            UadpDataSetReaderMessageParameters = reader.DeserializeIfPresent<UAUadpDataSetReaderMessageParameters>(
                nameof(UadpDataSetReaderMessageParameters), XmlNs);
        }

        protected override void WriteXmlElement(XmlWriter writer)
        {
            base.WriteXmlElement(writer);

            // Null parameter objects are skipped rather than written as empty elements.
            writer.SerializeIfNotNull(nameof(BrokerDataSetReaderTransportParameters), XmlNs,
                BrokerDataSetReaderTransportParameters);
            writer.SerializeIfNotNull(nameof(JsonDataSetReaderMessageParameters), XmlNs,
                JsonDataSetReaderMessageParameters);
            writer.WriteElementStringAsDoubleWithDefault(
                nameof(MessageReceiveTimeout), XmlNs, MessageReceiveTimeout, 0);
            writer.SerializeIfNotNull(nameof(UadpDataSetReaderMessageParameters), XmlNs,
                UadpDataSetReaderMessageParameters);
        }


        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string XmlNs
        {
            get
            {
                // The same namespace is used when reading and writing, so both sides look for the
                // elements under one name.
                return ObjectUtilities.DataContractStaticNamespace<UASubscriberCommunicationParameters>(this);
            }
        }

        #endregion

        #region Private Methods

        [NotNull]
        private UASubscriberCommunicationParameters DeepClone()
        {
            // The only clone path; Clone and external copies both end up in the copy constructor.
            return new UASubscriberCommunicationParameters(this);
        }

        private bool Equals([NotNull] UASubscriberCommunicationParameters other)
        {
            // Compares the base first and then the same members GetHashCode mixes; the collection
            // comparisons cover the JSON, UADP and broker parameters through the computed
            // collections.
            return  base.Equals(other)
                    &&
                    DataSetReaderMessageParametersCollection.SequenceEqual(
                        other.DataSetReaderMessageParametersCollection)
                    &&
                    DataSetReaderTransportParametersCollection.SequenceEqual(
                        other.DataSetReaderTransportParametersCollection)
                    &&
                    MessageReceiveTimeout == other.MessageReceiveTimeout
                    &&
                    ReaderGroupMessageParametersCollection.SequenceEqual(other.ReaderGroupMessageParametersCollection)
                    &&
                    ReaderGroupTransportParametersCollection.SequenceEqual(
                        other.ReaderGroupTransportParametersCollection)
                ;
        }

        private void ResetBrokerDataSetReaderTransportParameters()
        {
            // Restores the value a new instance starts with, a fresh default object rather than
            // null.
            BrokerDataSetReaderTransportParameters = new UABrokerDataSetReaderTransportParameters();
        }

        private bool ShouldSerializeBrokerDataSetReaderTransportParameters()
        {
            // Follows the component-model ShouldSerialize naming pattern, which designers find by
            // reflection; the value is persisted only when it differs from a new default object.
            return BrokerDataSetReaderTransportParameters != new UABrokerDataSetReaderTransportParameters();
        }

        private void ResetJsonDataSetReaderMessageParameters()
        {
            JsonDataSetReaderMessageParameters = new UAJsonDataSetReaderMessageParameters();
        }

        private bool ShouldSerializeJsonDataSetReaderMessageParameters()
        {
            // Same rule as for the broker parameters: a value that matches a new default object is
            // not persisted.
            return JsonDataSetReaderMessageParameters != new UAJsonDataSetReaderMessageParameters();
        }

        private void ResetUadpDataSetReaderMessageParameters()
        {
            UadpDataSetReaderMessageParameters = new UAUadpDataSetReaderMessageParameters();
        }

        private bool ShouldSerializeUadpDataSetReaderMessageParameters()
        {
            // Same rule as for the broker parameters, applied to the UADP mapping.
            return UadpDataSetReaderMessageParameters != new UAUadpDataSetReaderMessageParameters();
        }

        private bool ShouldSerializeDataSetReaderMessageParametersCollection()
        {
            // The collection is computed from other properties, so designers are told never to
            // persist it.
            return false;
        }

        private bool ShouldSerializeDataSetReaderTransportParametersCollection()
        {
            // Computed from BrokerDataSetReaderTransportParameters, which is persisted on its own.
            return false;
        }

        private bool ShouldSerializeReaderGroupMessageParametersCollection()
        {
            // Always empty, so there is nothing to persist.
            return false;
        }

        private bool ShouldSerializeReaderGroupTransportParametersCollection()
        {
            // Always empty, like the reader group message collection, so it is never persisted.
            return false;
        }

        #endregion
    }
}
