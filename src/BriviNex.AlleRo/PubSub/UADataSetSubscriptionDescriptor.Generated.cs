/*
 * Holds what a subscriber needs to receive one dataset: a connection descriptor, communication
 * parameters, a message filter, an optional published dataset name with metadata, a resolver
 * descriptor, topic tree settings and an alias name. Every constructor ends in the six-argument
 * one, which checks and stores the part references; the copy constructor then adds the alias,
 * topic tree flag and prefix head, which that constructor does not take. Derived read-only
 * properties combine the stored parts to infer timeouts, security mode and topic tree use, and to
 * sort the descriptor into physical, logical or needing resolution; those results gate Logicalize
 * and Physicalize. Setting a new non-empty alias resets every other setting to its default. XML
 * reading and writing go through the same fields in one fixed order.
 */
using System;
using System.Diagnostics;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Cryptography;
using System.Threading;
using System.Xml;

using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Aliasing;
using BriviNex.BaseLib.Aliasing.Internal;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.ComponentModel.DataAnnotations;
using BriviNex.BaseLib.ComponentModel.Internal;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Drawing;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Networking;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml;
using BriviNex.BaseLib.Xml.Extensions;

using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.Engine;
using BriviNex.EasyOpc.UA.Engine.Internal;
using BriviNex.EasyOpc.UA.Extensions;
using BriviNex.EasyOpc.UA.Internal;
using BriviNex.EasyOpc.UA.Internal.Extensions;
using BriviNex.EasyOpc.UA.PubSub.Configuration;
using BriviNex.EasyOpc.UA.PubSub.Engine;
using BriviNex.EasyOpc.UA.PubSub.Engine.Internal;
using BriviNex.EasyOpc.UA.PubSub.Extensions;
using BriviNex.EasyOpc.UA.PubSub.Internal;

namespace BriviNex.EasyOpc.UA.PubSub
{
    /// <summary>
    /// Contains information needed to subscribe to a dataset.
    /// </summary>
    [Serializable]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(ComTypes._UADataSetSubscriptionDescriptor))]
    [ComVisible(true)]
    [ValueControl("BriviNex.EasyOpc.UA.Forms.Internal.PubSub.UADataSetSubscriptionDescriptorPhysicalControl, BriviNex.EasyOpcForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", Export = true, PageId = 200)]
    [ValueControl("BriviNex.EasyOpc.UA.Forms.Internal.PubSub.UASubscriberCommunicationParametersControl, BriviNex.EasyOpcForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", ElementPath = "CommunicationParameters", Export = true, PageId = 210)]
    [ValueControl("BriviNex.EasyOpc.UA.Forms.Internal.PubSub.UADataSetSubscriptionDescriptorLogicalControl, BriviNex.EasyOpcForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", Export = true, PageId = 220)]
    [ValueControl("BriviNex.EasyOpc.UA.Forms.Internal.PubSub.UADataSetSubscriptionDescriptorAdvancedControl, BriviNex.EasyOpcForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", Export = true, PageId = 900)]
    [Description("Contains information needed to subscribe to a dataset.")]
    [DisplayName("OPC UA DataSet Subscription Descriptor")]
    [Designable]
    [Designer("BriviNex.EasyOpc.UA.Forms.Design.UADataSetSubscriptionDescriptorDesigner, BriviNex.EasyOpcForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Guid("377752BF-B7E1-48BC-ABD3-F3E652C673C5")]
    [TypeConverter(typeof(Implementation.UADataSetSubscriptionDescriptorConverter))]
    public sealed class UADataSetSubscriptionDescriptor : Info, ComTypes._UADataSetSubscriptionDescriptor, BriviNex.BaseLib.Aliasing.ComTypes._Aliasable, IAliasable, IFormattable
    {
        /// <summary>
        /// The default head of the prefix used in topic name construction.
        /// </summary>
        public const string DefaultTopicPrefixHead = "opcua";

        /// <summary>
        /// Message receive timeout inferred for broker transports. In milliseconds.
        /// </summary>
        public const double InferredBrokerMessageReceiveTimeout = 10000d;

        /// <summary>
        /// Message receive timeout inferred for datagram transports. In milliseconds.
        /// </summary>
        public const double InferredDatagramMessageReceiveTimeout = 3000d;

        // Starts empty, which means not aliased. The copy constructor writes this field directly,
        // so copying an aliased descriptor does not run the alias reset.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string _aliasName = string.Empty;

        // This field and the next four non-null fields are assigned only by the six-argument
        // constructor or by their property setters, and each of those paths rejects null.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private UASubscriberCommunicationParameters _communicationParameters;

        // Compared by Equals and mixed into the hash code. UpdateFromElements and Logicalize edit
        // the object behind this reference in place.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private UAPubSubConnectionDescriptor _connectionDescriptor;

        // Compared by Equals and mixed into the hash code. UpdateFromElements, Logicalize and
        // Physicalize act on the object behind this reference rather than replacing it.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private UASubscribeDataSetFilter _filter;

        // Empty means no published dataset. HasPublishedDataSet, IsStrictlyPhysical,
        // RequiresResolution and the ToString fallback label all key on that.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string _publishedDataSetName;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private UAPubSubResolverDescriptor _resolverDescriptor;

        // Starts at the default head. The copy constructor, the TopicPrefixHead setter and XML
        // reading overwrite it.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string _topicPrefixHead = DefaultTopicPrefixHead;

        /// <summary>
        /// Reasonable parameterless constructor.
        /// </summary>
        public UADataSetSubscriptionDescriptor()
            : this(
                UAPubSubConnectionDescriptor.Null,
                UASubscribeDataSetFilter.Default)
        {
        }

        /// <summary>
        /// Creates an instance of this class using the physical parameters specified.
        /// </summary>
        public UADataSetSubscriptionDescriptor([NotNull] string publishedDataSetName)
            : this(
                UAPubSubConnectionDescriptor.Null,
                UASubscribeDataSetFilter.Default,
                Always.PassThroughNonNull(publishedDataSetName, nameof(publishedDataSetName)),
                dataSetMetaData: null)
        {
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        public UADataSetSubscriptionDescriptor([NotNull] UADataSetSubscriptionDescriptor dataSetSubscriptionDescriptor)
            : this(
                new UAPubSubConnectionDescriptor(
                    Always.PassThroughNonNull(dataSetSubscriptionDescriptor, nameof(dataSetSubscriptionDescriptor))
                        .ConnectionDescriptor),
                Always.PassThroughNonNull(dataSetSubscriptionDescriptor, nameof(dataSetSubscriptionDescriptor))
                    .CommunicationParameters.TypedClone(),
                new UASubscribeDataSetFilter(
                    Always.PassThroughNonNull(dataSetSubscriptionDescriptor, nameof(dataSetSubscriptionDescriptor))
                        .Filter),
                Always.PassThroughNonNull(dataSetSubscriptionDescriptor, nameof(dataSetSubscriptionDescriptor))
                    .PublishedDataSetName,
                (Always.PassThroughNonNull(dataSetSubscriptionDescriptor, nameof(dataSetSubscriptionDescriptor))
                    .DataSetMetaData == null)
                    ? null
                    : new UADataSetMetaData(dataSetSubscriptionDescriptor.DataSetMetaData),
                new UAPubSubResolverDescriptor(
                    Always.PassThroughNonNull(dataSetSubscriptionDescriptor, nameof(dataSetSubscriptionDescriptor))
                        .ResolverDescriptor))
        {
            // These three values are set after the chained call because no chained constructor
            // accepts them. The alias goes into the field rather than through the AliasName
            // setter, because the setter would call OnAlias and reset every part that was just
            // copied. The chained call already rebuilt the parts: copy constructors for
            // connection, filter, metadata (only when present) and resolver, and TypedClone for
            // the communication parameters.
            this._aliasName = dataSetSubscriptionDescriptor.AliasName;
            // Copied as the explicit flag, not the effective one, so the copy re-derives
            // EffectiveAssumeTopicTree from its own parts.
            this.AssumeTopicTree = dataSetSubscriptionDescriptor.AssumeTopicTree;
            this._topicPrefixHead = dataSetSubscriptionDescriptor.TopicPrefixHead;
        }

        /// <summary>
        /// Creates an instance of this class using the physical parameters specified.
        /// </summary>
        public UADataSetSubscriptionDescriptor([NotNull] UAPubSubConnectionDescriptor connectionDescriptor)
            : this(
                Always.PassThroughNonNull(connectionDescriptor, nameof(connectionDescriptor)),
                UASubscribeDataSetFilter.Default)
        {
        }

        /// <summary>
        /// Creates an instance of this class using the physical parameters specified.
        /// </summary>
        public UADataSetSubscriptionDescriptor(
            [NotNull] UAPubSubConnectionDescriptor connectionDescriptor,
            [NotNull] UAPublisherId publisherId,
            [NotNull] string writerGroupName,
            [NotNull] string dataSetWriterName)
            : this(Always.PassThroughNonNull(connectionDescriptor, nameof(connectionDescriptor)))
        {
            // The connection descriptor was checked by the chained call. These three values feed
            // the filter built below.
            Always.RequiresNotNull(publisherId, nameof(publisherId));
            Always.RequiresNotNull(writerGroupName, nameof(writerGroupName));
            Always.RequiresNotNull(dataSetWriterName, nameof(dataSetWriterName));

            // This form turns the topic tree flag on. It replaces the default filter, set by the
            // chained constructor, with one built from the three identifiers.
            this.AssumeTopicTree = true;
            // This assigns the field, not the Filter property, which is safe here because the new
            // filter cannot be null.
            this._filter = new UASubscribeDataSetFilter(publisherId, writerGroupName, dataSetWriterName);
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public UADataSetSubscriptionDescriptor(
            [NotNull] UAPubSubConnectionDescriptor connectionDescriptor,
            [NotNull] UASubscriberCommunicationParameters communicationParameters,
            [NotNull] UASubscribeDataSetFilter filter)
            : this(
                Always.PassThroughNonNull(connectionDescriptor, nameof(connectionDescriptor)),
                Always.PassThroughNonNull(communicationParameters, nameof(communicationParameters)),
                Always.PassThroughNonNull(filter, nameof(filter)),
                string.Empty,
                dataSetMetaData: null)
        {
        }

        /// <summary>
        /// Creates an instance of this class using the physical parameters specified.
        /// </summary>
        public UADataSetSubscriptionDescriptor(
            [NotNull] UAPubSubConnectionDescriptor connectionDescriptor,
            [NotNull] UASubscribeDataSetFilter filter)
            : this(
                Always.PassThroughNonNull(connectionDescriptor, nameof(connectionDescriptor)),
                Always.PassThroughNonNull(filter, nameof(filter)),
                string.Empty,
                dataSetMetaData: null)
        {
        }

        /// <summary>
        /// Creates an instance of this class using the physical parameters specified.
        /// </summary>
        public UADataSetSubscriptionDescriptor(
            [NotNull] UAPubSubConnectionDescriptor connectionDescriptor,
            [NotNull] UASubscribeDataSetFilter filter,
            [NotNull] string publishedDataSetName,
            [CanBeNull] UADataSetMetaData dataSetMetaData)
            : this(
                Always.PassThroughNonNull(connectionDescriptor, nameof(connectionDescriptor)),
                UASubscriberCommunicationParameters.Default,
                Always.PassThroughNonNull(filter, nameof(filter)),
                Always.PassThroughNonNull(publishedDataSetName, nameof(publishedDataSetName)),
                dataSetMetaData)
        {
        }

        /// <summary>
        /// Creates an instance of this class using the physical parameters specified.
        /// </summary>
        public UADataSetSubscriptionDescriptor(
            [NotNull] UAPubSubConnectionDescriptor connectionDescriptor,
            [NotNull] UASubscribeDataSetFilter filter,
            [CanBeNull] UADataSetMetaData dataSetMetaData)
            : this(
                Always.PassThroughNonNull(connectionDescriptor, nameof(connectionDescriptor)),
                UASubscriberCommunicationParameters.Default,
                Always.PassThroughNonNull(filter, nameof(filter)),
                string.Empty,
                dataSetMetaData)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public UADataSetSubscriptionDescriptor(
            [NotNull] UAPubSubConnectionDescriptor connectionDescriptor,
            [NotNull] UASubscriberCommunicationParameters communicationParameters,
            [NotNull] UASubscribeDataSetFilter filter,
            [NotNull] string publishedDataSetName,
            [CanBeNull] UADataSetMetaData dataSetMetaData)
            : this(
                Always.PassThroughNonNull(connectionDescriptor, nameof(connectionDescriptor)),
                Always.PassThroughNonNull(communicationParameters, nameof(communicationParameters)),
                Always.PassThroughNonNull(filter, nameof(filter)),
                Always.PassThroughNonNull(publishedDataSetName, nameof(publishedDataSetName)),
                dataSetMetaData,
                new UAPubSubResolverDescriptor())
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public UADataSetSubscriptionDescriptor(
            [NotNull] UAPubSubConnectionDescriptor connectionDescriptor,
            [NotNull] UASubscriberCommunicationParameters communicationParameters,
            [NotNull] UASubscribeDataSetFilter filter,
            [NotNull] string publishedDataSetName,
            [CanBeNull] UADataSetMetaData dataSetMetaData,
            [NotNull] UAPubSubResolverDescriptor resolverDescriptor)
        {
            // Metadata is the only nullable input. Every other reference is checked again here,
            // even when a chained constructor already checked it, because this constructor can
            // also be called directly.
            Always.RequiresNotNull(connectionDescriptor, nameof(connectionDescriptor));
            Always.RequiresNotNull(communicationParameters, nameof(communicationParameters));
            Always.RequiresNotNull(filter, nameof(filter));
            Always.RequiresNotNull(publishedDataSetName, nameof(publishedDataSetName));
            Always.RequiresNotNull(resolverDescriptor, nameof(resolverDescriptor));

            // The passed objects are stored as given, without copying. A caller that keeps a
            // reference to one of them can still change this descriptor through it.
            this._communicationParameters = communicationParameters;
            this._connectionDescriptor = connectionDescriptor;
            // Metadata goes through its auto-property, which has no null check, so null is stored
            // as it is and means no metadata.
            this.DataSetMetaData = dataSetMetaData;
            this._filter = filter;
            this._publishedDataSetName = publishedDataSetName;
            this._resolverDescriptor = resolverDescriptor;
        }

        /// <summary>
        /// Gets the null ("empty") value of the class.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static UADataSetSubscriptionDescriptor Null
        {
            // Builds a fresh default instance on each access, so changing the returned object
            // never affects later callers. IsNull compares against a default built the same way.
            get { return new UADataSetSubscriptionDescriptor(); }
        }

        /// <summary>
        /// Operator equals.
        /// </summary>
        public static bool operator ==(
            [CanBeNull] UADataSetSubscriptionDescriptor left, [CanBeNull] UADataSetSubscriptionDescriptor right)
        {
            // This uses the static object.Equals. Two null references are equal, and exactly one
            // null is not equal. Otherwise the overridden Equals compares the two descriptors
            // field by field.
            return Equals(left, right);
        }

        /// <summary>
        /// Operator not equals.
        /// </summary>
        public static bool operator !=(
            [CanBeNull] UADataSetSubscriptionDescriptor left, [CanBeNull] UADataSetSubscriptionDescriptor right)
        {
            // Written as the negation of the same static comparison, so == and != can never both
            // be true.
            return !Equals(left, right);
        }

        /// <summary>
        /// Updates the specified dataset subscription descriptor by specified configuration elements.
        /// </summary>
        public static void UpdateFromElements(
            [NotNull] UADataSetSubscriptionDescriptor dataSetSubscriptionDescriptor,
            [CanBeNull] UAPubSubConnectionElement pubSubConnectionElement)
        {
            // The descriptor itself is required. A null element is allowed and leaves the
            // descriptor unchanged.
            Always.RequiresNotNull(dataSetSubscriptionDescriptor, nameof(dataSetSubscriptionDescriptor));

            // Quit if the parameter is null.
            if (pubSubConnectionElement == null) return;

            // Note that we never touch the security parameters here; resolvers should not know about that.

            // Copy connection descriptor stuff we need to patch.
            UAPubSubConnectionDescriptor connectionDescriptor = dataSetSubscriptionDescriptor.ConnectionDescriptor;

            // Custom properties
            connectionDescriptor.CustomPropertyValueDictionary.UpdateRange(
                pubSubConnectionElement.CustomPropertyValueDictionary.RestrictScope(
                    UAKeyValueDictionaryExtension.Scope.PublishedData));

            // Network address
            string interfaceName = connectionDescriptor.NetworkAddress.InterfaceName;
            // ConnectionDescriptor returns the stored object, so every change in this method edits
            // the descriptor in place. The element's address is cloned before its interface name
            // is overwritten, so the element itself is left as it was.
            NetworkAddress networkAddress = pubSubConnectionElement.NetworkAddress.TypedClone();
            networkAddress.InterfaceName = interfaceName; // Set back the original value to prevent losing
            InternalPatchNetworkAddress(networkAddress);
            // The patched clone replaces the whole address. Nothing from the descriptor's earlier
            // address survives except the interface name restored above.
            connectionDescriptor.NetworkAddress = networkAddress;

            // Transport profile URI
            connectionDescriptor.TransportProfileUriString = UAPubSubTransportProfileUriStrings.ToSubscribeProfileUriString(pubSubConnectionElement.TransportProfileUriString);

            // Connection transport parameters
            connectionDescriptor.ConnectionTransportParameters = pubSubConnectionElement.TransportParameters?.TypedClone();

            // Copy filter stuff we need to patch.
            var publisherId = new UAPublisherId(pubSubConnectionElement.PublisherId);
            // Only the publisher identifier of the existing filter object is replaced; the filter
            // object itself is not swapped.
            dataSetSubscriptionDescriptor.Filter.PublisherId = publisherId;
        }

        private static void InternalPatchNetworkAddress([NotNull] NetworkAddress networkAddress)
        {
        }

        /// <summary>
        /// Determines whether the dataset subscription descriptor allows resolution.
        /// </summary>
        [Category("Classification")]
        [Description("Determines whether the dataset subscription descriptor allows resolution.")]
        [DefaultValue(false)]
        [DisplayName("Allows Resolution")]
        public bool AllowsResolution
        {
            // True when a published dataset name is set or the connection descriptor has a name.
            // Logicalize refuses to run without this unless it is forced.
            get { return HasPublishedDataSet || ConnectionDescriptor.HasName; }
        }

        /// <summary>
        /// Determines whether the (standard) topic tree will forcibly be used.
        /// </summary>
        [Category("Topic Tree")]
        [Description("Determines whether the (standard) topic tree will forcibly be used.")]
        [DefaultValue(false)]
        [DisplayName("Assume Topic Tree")]
        [PropertyBehavior(true)]
        public bool AssumeTopicTree { get; set; }

        /// <summary>
        /// The communication parameters to be used by the subscriber.
        /// </summary>
        [Category("General")]
        [Description("The communication parameters to be used by the subscriber.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [DisplayName("Communication Parameters")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        public UASubscriberCommunicationParameters CommunicationParameters
        {
            get { return this._communicationParameters; }
            // Null is rejected, so code that reads these parts can skip null checks. XML reading
            // assigns through these same setters and is held to the same rule.
            set { this._communicationParameters = Always.PassThroughNonNull(value, nameof(value)); }
        }

        /// <summary>
        /// Specifies a PubSub connection, using physical parameters, or logical name.
        /// </summary>
        [Category("General")]
        [Description("Specifies a PubSub connection, using physical parameters, or logical name.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [DisplayName("Connection Descriptor")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        public UAPubSubConnectionDescriptor ConnectionDescriptor
        {
            [Pure]
            get { return this._connectionDescriptor; }
            // Null is rejected here. A connection that is present but empty is represented by the
            // null connection descriptor object, not by a null reference.
            set { this._connectionDescriptor = Always.PassThroughNonNull(value, nameof(value)); }
        }

        /// <summary>
        /// An optional metadata for the subscribed dataset.
        /// </summary>
        [Category("Advanced")]
        [Description("An optional metadata for the subscribed dataset.")]
        [DisplayName("Dataset Metadata")]
        [DefaultValue(null)]
        [NullableData]
        [PropertyBehavior(true)]
        public UADataSetMetaData DataSetMetaData { get; set; }

        /// <summary>
        /// Determines whether the (standard) topic tree will effectively be used.
        /// </summary>
        [Category("[Derived]")]
        [Description("Determines whether the (standard) topic tree will effectively be used.")]
        [DefaultValue(false)]
        [DisplayName("Effective Assume Topic Tree")]
        public bool EffectiveAssumeTopicTree
        {
            [Pure]
            get
            {
                // Worked cases: an explicit true flag gives true at once. A transport that does
                // not use a topic tree gives false. A topic tree transport gives true unless the
                // broker reader parameters name a queue.
                if (this.AssumeTopicTree)
                    return true;

                // Past the explicit flag, a transport without a topic tree always gives false, so
                // queue settings matter only for topic tree transports.
                if (!UAPubSubUtilities.TransportUsesTopicTree(ConnectionDescriptor.EffectiveTransportProfileUriString))
                    return false;

                // Queue names live in the broker reader parameters, which may be absent from the
                // communication parameters.
                UABrokerDataSetReaderTransportParameters brokerDsrTransportParameters =
                    CommunicationParameters.BrokerDataSetReaderTransportParameters;
                // The null-conditional turns missing broker parameters into null, and null != true
                // is true. Absent parameters therefore count as no queue and keep the topic tree
                // on.
                return (brokerDsrTransportParameters?.HasAnyQueueName != true);
            }
        }

        /// <summary>
        /// The effective message receive timeout being used by this descriptor. In milliseconds.
        /// </summary>
        [Category("[Derived]")]
        [Description("The effective message receive timeout being used by this descriptor. In milliseconds.")]
        [DisplayName("Effective Message Receive Timeout")]
        [DefaultValue(0d)]
        [UnitOfMeasure("ms")]
        public double EffectiveMessageReceiveTimeout
        {
            get
            {
                // Zero in the parameters means not set. Example: a 0 on a datagram transport
                // yields 3000, and a 0 on a broker transport yields 10000. An explicit 500 stays
                // 500 whatever the transport. A 0 on any other transport stays 0.
                return
                    (CommunicationParameters.MessageReceiveTimeout != 0)
                        ? CommunicationParameters.MessageReceiveTimeout
                        : InferredMessageReceiveTimeout;
            }
        }

        /// <summary>
        /// The effective security mode being used by this descriptor.
        /// </summary>
        [Category("[Derived]")]
        [Description("The effective security mode being used by this descriptor.")]
        [DisplayName("Effective Security Mode")]
        [DefaultValue(UAMessageSecurityModes.SecurityNone)]
        public UAMessageSecurityModes EffectiveSecurityMode
        {
            get
            {
                // None in the parameters means "not set" here, so it falls back to the
                // inferred mode. An explicit SecurityNone therefore overrides an inferred
                // SecuritySign.
                return (CommunicationParameters.SecurityMode != UAMessageSecurityModes.None)
                    ? CommunicationParameters.SecurityMode
                    : this.InferredSecurityMode;
            }
        }

        /// <summary>
        /// Specifies how the incoming PubSub messages should be filtered before being delivered to the application.
        /// </summary>
        [Category("General")]
        [Description("Specifies how the incoming PubSub messages should be filtered before being delivered to the application.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [DisplayName("Filter")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        public UASubscribeDataSetFilter Filter
        {
            [Pure]
            get { return this._filter; }
            set { this._filter = Always.PassThroughNonNull(value, nameof(value)); }
        }

        /// <summary>
        /// Determines whether the filter is strictly physical.
        /// </summary>
        [Category("Classification")]
        [Description("Determines whether the filter is strictly physical.")]
        [DefaultValue(true)]
        [DisplayName("Filter Is Strictly Physical")]
        public bool FilterIsStrictlyPhysical
        {
            // The filter is judged with the effective transport profile and topic tree flag. The
            // answer can therefore change when the connection's transport or the queue settings
            // change, even though the filter itself stays the same.
            get { return Filter.IsStrictlyPhysical(ConnectionDescriptor.EffectiveTransportProfileUriString, EffectiveAssumeTopicTree); }
        }

        /// <summary>
        /// Determines whether the filter requires resolution.
        /// </summary>
        [Category("Classification")]
        [Description("Determines whether the filter requires resolution.")]
        [DefaultValue(false)]
        [DisplayName("Filter Requires Resolution")]
        public bool FilterRequiresResolution
        {
            // Uses the same transport and topic tree inputs as FilterIsStrictlyPhysical.
            // RequiresResolution consumes this value.
            get { return Filter.RequiresResolution(ConnectionDescriptor.EffectiveTransportProfileUriString, EffectiveAssumeTopicTree); }
        }

        /// <summary>
        /// Determines whether PubSub connection is specified in the descriptor.
        /// </summary>
        [Category("Classification")]
        [Description("Determines whether PubSub connection is specified in the descriptor.")]
        [DefaultValue(false)]
        [DisplayName("Has Connection Descriptor")]
        [IsValueEvident(true)]
        public bool HasConnectionDescriptor
        {
            // Relies on the connection descriptor's own notion of null rather than a reference
            // check, since the field is never a null reference.
            get { return !ConnectionDescriptor.IsNull; }
        }

        /// <summary>
        /// Determines whether dataset metadata is specified in the descriptor.
        /// </summary>
        [Category("Classification")]
        [Description("Determines whether dataset metadata is specified in the descriptor.")]
        [DefaultValue(false)]
        [DisplayName("Has Dataset Metadata")]
        [IsValueEvident(true)]
        public bool HasDataSetMetaData
        {
            // Metadata is the only part allowed to be null, so a null reference is the marker for
            // absent metadata.
            get { return DataSetMetaData != null; }
        }

        /// <summary>
        /// Determines whether a published dataset is specified in the descriptor.
        /// </summary>
        [Category("Classification")]
        [Description("Determines whether a published dataset is specified in the descriptor.")]
        [DefaultValue(false)]
        [DisplayName("Has Published Dataset")]
        [IsValueEvident(true)]
        public bool HasPublishedDataSet
        {
            // An empty name counts the same as no published dataset.
            get { return !string.IsNullOrEmpty(PublishedDataSetName); }
        }

        /// <summary>
        /// Message receive timeout inferred from the effective transport profile URI. In milliseconds.
        /// </summary>
        [Category("[Derived]")]
        [Description("Message receive timeout inferred from the effective transport profile URI. In milliseconds.")]
        [DisplayName("Inferred Message Receive Timeout")]
        [DefaultValue(0d)]
        [UnitOfMeasure("ms")]
        public double InferredMessageReceiveTimeout
        {
            get
            {
                // The profile is read once and used for both tests below.
                string transportProfileUriString = ConnectionDescriptor.EffectiveTransportProfileUriString;
                // Datagram is tested before broker, so a profile that both tests accept gets the
                // datagram value.
                if (UAPubSubUtilities.TransportIsDatagram(transportProfileUriString))
                    return InferredDatagramMessageReceiveTimeout;
                if (UAPubSubUtilities.TransportIsBroker(transportProfileUriString))
                    return InferredBrokerMessageReceiveTimeout;
                // Any other transport returns 0, which leaves EffectiveMessageReceiveTimeout at 0
                // when no timeout is configured either.
                return 0;
            }
        }

        /// <summary>
        /// Security mode inferred from the communication parameters.
        /// </summary>
        [Category("[Derived]")]
        [Description("Security mode inferred from the communication parameters.")]
        [DisplayName("Inferred Security Mode")]
        [DefaultValue(UAMessageSecurityModes.SecurityNone)]
        public UAMessageSecurityModes InferredSecurityMode
        {
            get
            {
                // Sign is inferred only when a security group id is set and at least one key
                // service or a non-null key service template exists. Example: a group id set, no
                // services and a null template gives SecurityNone; adding one key service gives
                // SecuritySign.
                return String.IsNullOrEmpty(CommunicationParameters.SecurityGroupId)
                    || ((CommunicationParameters.SecurityKeyServices.Count == 0) &&
                                     CommunicationParameters.SecurityKeyServiceTemplate.IsNull)
                    ? UAMessageSecurityModes.SecurityNone
                    : UAMessageSecurityModes.SecuritySign;
            }
        }

        /// <summary>
        /// Determines whether the current object is a null dataset subscription descriptor.
        /// </summary>
        [Category("Classification")]
        [Description("Determines whether the current object is a null dataset subscription descriptor.")]
        [DefaultValue(true)]
        [DisplayName("Is Null")]
        public bool IsNull
        {
            // Compares the whole state against a freshly built default descriptor. Any change to a
            // field that Equals checks, including the alias or the topic prefix head, makes this
            // false.
            get { return Equals(new UADataSetSubscriptionDescriptor()); }
        }

        /// <summary>
        /// Determines whether this dataset subscription descriptor is strictly physical.
        /// </summary>
        [Category("Classification")]
        [Description("Determines whether this dataset subscription descriptor is strictly physical.")]
        [DefaultValue(true)]
        [DisplayName("Is Strictly Physical")]
        public bool IsStrictlyPhysical
        {
            get
            {
                // All three conditions must hold. The connection and the filter must each be
                // physical for the effective transport and topic tree setting, and no published
                // dataset name may be set.
                return
                    ConnectionDescriptor.IsStrictlyPhysical(
                        ConnectionDescriptor.EffectiveTransportProfileUriString,
                        EffectiveAssumeTopicTree)
                        &&
                        FilterIsStrictlyPhysical
                        && !HasPublishedDataSet;
            }
        }

        /// <summary>
        /// An optional name of the published dataset.
        /// </summary>
        [Category("General")]
        [Description("An optional name of the published dataset.")]
        [DisplayName("Published Dataset Name")]
        [DefaultValue("")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [PropertyBehavior(true)]
        public string PublishedDataSetName
        {
            get { return this._publishedDataSetName; }
            // Null is rejected. An empty string clears the name.
            set { this._publishedDataSetName = Always.PassThroughNonNull(value, nameof(value)); }
        }

        /// <summary>
        /// Determines whether a resolution is required for this descriptor.
        /// </summary>
        [Category("Classification")]
        [Description("Determines whether a resolution is required for this descriptor.")]
        [DefaultValue(false)]
        [DisplayName("Requires Resolution")]
        public bool RequiresResolution
        {
            get
            {
                // No resolution is needed only when all of these hold: the descriptor passes the
                // emptiness test, neither the connection nor the filter needs resolution, and a
                // named dataset comes with metadata. Example: a null connection with dataset name
                // "X" gives true. The same name on a non-null connection with metadata gives
                // false, provided the connection and filter need nothing. Physicalize checks this
                // value.
                return
                    !((
                        !ConnectionDescriptor.IsNull
                        || !HasPublishedDataSet) // Cannot subscribe to completely empty descriptor
                    && !ConnectionDescriptor.SelfRequiresResolution(EffectiveAssumeTopicTree)
                    && !FilterRequiresResolution
                    && (!HasPublishedDataSet || HasDataSetMetaData));
            }
        }

        /// <summary>
        /// Describes the PubSub resolver to be used for resolving the logical information in the dataset subscription descriptor.
        /// </summary>
        [Category("General")]
        [Description("Describes the PubSub resolver to be used for resolving the logical information in the dataset subscription descriptor.")]
        [DisplayName("Resolver Descriptor")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        public UAPubSubResolverDescriptor ResolverDescriptor
        {
            get { return this._resolverDescriptor; }
            set { this._resolverDescriptor = Always.PassThroughNonNull(value, nameof(value)); }
        }

        /// <summary>
        /// Prefixes used in topic name construction.
        /// </summary>
        [Category("Advanced")]
        [Description("Prefixes used in topic name construction.")]
        [DisplayName("Topic Prefixes")]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ItemNotNull]
        [NotNull]
        public string[] TopicPrefixes
        {
            // A new one-element array is built from the head on each read, so writes to the
            // returned array are lost. ShouldSerializeTopicPrefixes keeps this property out of
            // designer serialization.
            get { return new[] {TopicPrefixHead}; }
        }

        /// <summary>
        /// The head of the prefix used in topic name construction.
        /// </summary>
        [Category("Topic Tree")]
        [Description("The head of the prefix used in topic name construction.")]
        [DisplayName("Topic Prefix Head")]
        [DefaultValue(DefaultTopicPrefixHead)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [PropertyBehavior(true)]
        public string TopicPrefixHead
        {
            get { return this._topicPrefixHead; }
            // Null is rejected. The COM setter turns null into an empty string before it reaches
            // this setter.
            set { this._topicPrefixHead = Always.PassThroughNonNull(value, nameof(value)); }
        }

        /// <summary>
        /// Determines whether the current object is equal to the parameter specified.
        /// </summary>
        /// <param name="obj">The parameter to compare with.</param>
        /// <returns><c>true</c> if both objects are equal; otherwise <c>false</c>.</returns>
        public override bool Equals(object obj)
        {
            // Null is never equal, and the same reference always is. Any other object goes on to
            // the type test and the field comparison.
            if (ReferenceEquals(null, obj))
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            var other = obj as UADataSetSubscriptionDescriptor;
            // The class is sealed, so the cast succeeds only for this exact type. Any other type
            // gives false.
            return (other != null) && Equals(other);
        }

        /// <summary>
        /// Returns the hash code of the current object.
        /// </summary>
        /// <returns>Current value.</returns>
        public override int GetHashCode()
        {
            // Hashes only the base state, connection, filter, alias and prefix head. These are a
            // subset of the fields Equals compares, so equal descriptors still hash alike. Each
            // step multiplies by 397 and then XORs; multiplication binds tighter than XOR.
            return
                (((((base.GetHashCode() * 397) ^ this._connectionDescriptor.GetHashCode()) * 397 ^ this._filter.GetHashCode()) * 397 ^
                     this._aliasName.GetHashCode()) * 397) ^ this._topicPrefixHead.GetHashCode();
        }

        /// <summary>
        /// Converts physical information to logical, removing the physical information from the descriptor.
        /// Requires that the descriptor allows resolution, unless the force argument overrides this check.
        /// </summary>
        /// <param name="force">Determines whether to force conversion even if resolution check fails.</param>
        [Throws(typeof(InvalidOperationException))]
        public void Logicalize(bool force)
        {
            // With force false this fails unless AllowsResolution holds, and the method is
            // declared to throw InvalidOperationException in that case.
            Always.RequiresState(force || AllowsResolution);

            // The interface name is read before the address is replaced, then written onto the new
            // null address. Logicalizing therefore keeps the chosen local interface while it drops
            // the physical address and transport profile.
            string interfaceName = ConnectionDescriptor.NetworkAddress.InterfaceName;
            ConnectionDescriptor.NetworkAddress = ResourceAddress.Null;
            ConnectionDescriptor.TransportProfileUriString = "";
            ConnectionDescriptor.NetworkAddress.InterfaceName = interfaceName;
            // The communication parameters return to their defaults, the filter drops its own
            // physical parts, and the metadata is cleared. The published dataset name, the
            // resolver descriptor, the alias and the topic settings are left as they were.
            ResetCommunicationParameters();
            Filter.Logicalize();
            DataSetMetaData = null;
        }

        /// <summary>
        /// Creates a shallow copy of the object. Instead of the <c>Clone</c> method returning <c>Object</c>,
        /// this method returns an instance of the same class.
        /// </summary>
        /// <returns>Shallow copy of the object.</returns>
        [NotNull]
        public new UADataSetSubscriptionDescriptor MemberwiseClone()
        {
            // A shallow copy: it shares the connection, filter, communication parameters, metadata
            // and resolver objects with this one, so editing a part through either descriptor
            // affects both. Clone goes through the copy constructor instead.
            return (UADataSetSubscriptionDescriptor) base.MemberwiseClone();
        }

        /// <summary>
        /// Converts logical information to physical, including the logical information from the descriptor.
        /// Requires that the descriptor is not requiring resolution
        /// </summary>
        /// <param name="force">Determines whether to force conversion even if descriptor is requiring resolution.</param>
        [Throws(typeof(InvalidOperationException))]
        public void Physicalize(bool force)
        {
            // Unless forced, this refuses when RequiresResolution is true.
            Always.RequiresState(force || !RequiresResolution);

            // The transport profile is read once, and the same value goes to both the connection
            // and the filter. The topic tree flag is recomputed for each call.
            string transportProfileUriString = ConnectionDescriptor.EffectiveTransportProfileUriString;
            ConnectionDescriptor.Physicalize(transportProfileUriString, EffectiveAssumeTopicTree, force);
            Filter.Physicalize(transportProfileUriString, EffectiveAssumeTopicTree, force);
            // The published dataset name is cleared last, after the connection and the filter have
            // been converted.
            PublishedDataSetName = string.Empty;
        }

        /// <summary>
        /// Creates and returns a string representation of the current value.
        /// </summary>
        /// <returns>String representation of the current value.</returns>
        public override string ToString()
        {
            // Both short overloads pass into the two-argument form, which does all the formatting,
            // including the alias intercept.
            return ToString(null, null);
        }

        /// <summary>
        /// Creates and returns a string representation of the current value.
        /// </summary>
        [NotNull]
        public string ToString([CanBeNull] string format)
        {
            return ToString(format, null);
        }

        /// <summary>
        /// When non-empty, specifies the name of the alias that will be used in place of this object.
        /// </summary>
        [Category("General")]
        [Description(
            "When non-empty, specifies the name of the alias that will be used in place of this object."
        )]
        [DisplayName("Alias Name")]
        [DefaultValue("")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [IsValueEvident(true)]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        public string AliasName
        {
            get { return this._aliasName; }
            set
            {
                // Null is rejected before any state changes.
                Always.RequiresNotNull(value, nameof(value));

                // Cases: "" to "A" runs OnAlias. "A" to "A" does nothing. "A" to "B" runs OnAlias
                // again. "A" to "" runs OnUnalias. "" to "" does nothing.
                string oldAliasName = this._aliasName;
                // The field is updated before either callback runs, so the callbacks already see
                // the new name.
                this._aliasName = value;

                // On unalias
                if (string.IsNullOrEmpty(value))
                {
                    if (!string.IsNullOrEmpty(oldAliasName))
                        OnUnalias();
                    return;
                }

                // On alias
                if (value != oldAliasName)
                    OnAlias(value);
            }
        }

        /// <summary>
        /// Determines whether this object is aliased.
        /// </summary>
        [Category("Classification")]
        [Description("Determines whether this object is aliased.")]
        [DisplayName("Is Aliased")]
        [DefaultValue(false)]
        [IsValueEvident(true)]
        public bool IsAliased
        {
            // An empty alias means not aliased.
            get { return !string.IsNullOrEmpty(this._aliasName); }
        }

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <returns>A new object that is a copy of this instance.</returns>
        public override object Clone()
        {
            // Returns a deep copy made through the copy constructor, unlike MemberwiseClone, which
            // shares the parts.
            return DeepClone();
        }

        /// <summary>
        /// Creates and returns a string representation of the current value.
        /// </summary>
        [NotNull]
        public string ToString([CanBeNull] string format, [CanBeNull] IFormatProvider formatProvider)
        {
            // Aliasing intercept
            if (IsAliased) return AliasingUtilities.FormatAlias(AliasName);

            // Parts are collected in a fixed order and joined with "; ". Example: empty connection
            // text, no queue, prefix head "plant", no offset or class id, and a null resolver give
            // "prefixes=plant; " followed by the filter's text.
            var components = new List<string>();

            string connection = ConnectionDescriptor.ToString(format, formatProvider);
            // Empty connection text is skipped, so no empty segment appears.
            if (!string.IsNullOrEmpty(connection))
                components.Add(connection);

            // Missing broker parameters yield a null queue, which is handled like an empty name.
            string queue = CommunicationParameters.BrokerDataSetReaderTransportParameters?.QueueName;

            // A queue name takes the place of the prefix part: when a queue is set, the prefixes
            // are not printed.
            if (string.IsNullOrEmpty(queue))
            {
                // Prefixes are printed only when they differ from the default. The default head
                // alone adds nothing.
                if (TopicPrefixes.Length >= 2 || TopicPrefixHead != DefaultTopicPrefixHead)
                    components.Add(((FormattableString)$"prefixes={string.Join("/", TopicPrefixes)}")
                        .ToString(formatProvider));
            }
            else
            {
                // Casting the interpolated string to FormattableString lets the given provider
                // format the embedded values.
                components.Add(((FormattableString)$"queue={queue}").ToString(formatProvider));
            }

            // Missing UADP reader parameters count as offset 0.
            int offset = CommunicationParameters.UadpDataSetReaderMessageParameters?.DataSetOffset ?? 0;
            // The offset is printed only when it is non-zero and the filter has no dataset writer
            // id.
            if (!Filter.DataSetWriterDescriptor.HasDataSetWriterId && (offset != 0))
                components.Add(((FormattableString)$"offset={offset}").ToString(formatProvider));

            // Only the first four characters of the class id text are shown, followed by an
            // ellipsis; text beginning "1a2b" prints "class=1a2b...".
            if (HasDataSetMetaData && DataSetMetaData.HasDataSetClassId)
            {
                components.Add(
                    ((FormattableString)$"class={DataSetMetaData.DataSetClassId.ToString().Left(4)}...")
                        .ToString(formatProvider));
            }

            // The dataset name is a fallback label. It appears only when nothing was added above.
            if ((components.Count == 0) && !string.IsNullOrEmpty(PublishedDataSetName))
            {
                components.Add(((FormattableString)$"dataset={PublishedDataSetName}")
                    .ToString(formatProvider));
            }

            // The filter text is added in every case, even when it is empty, so the list always
            // has at least one part.
            components.Add(Filter.ToString(format, formatProvider));

            // The resolver kind is appended only when the resolver descriptor is not null.
            if (!ResolverDescriptor.IsNull)
                components.Add(((FormattableString)$"resolver={ResolverDescriptor.ResolverKind}").ToString(formatProvider));

            // With a single part, the result is just that part, with no separator.
            return string.Join("; ", components);
        }

        // COM callers may pass null. It is turned into an empty string because the managed setters
        // reject null; the other COM string setters below do the same.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string BriviNex.BaseLib.Aliasing.ComTypes._Aliasable.AliasName
        {
            get { return AliasName; }
            set { AliasName = value ?? ""; }
        }

        // The COM display text is the default ToString, so an aliased descriptor shows only its
        // alias.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string ComTypes._UADataSetSubscriptionDescriptor.DisplayString
        {
            get { return ToString(); }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string ComTypes._UADataSetSubscriptionDescriptor.AliasName
        {
            get { return AliasName; }
            set { AliasName = value ?? ""; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string ComTypes._UADataSetSubscriptionDescriptor.PublishedDataSetName
        {
            get { return PublishedDataSetName; }
            set { PublishedDataSetName = value ?? ""; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string ComTypes._UADataSetSubscriptionDescriptor.TopicPrefixHead
        {
            get { return TopicPrefixHead; }
            set { TopicPrefixHead = value ?? ""; }
        }

        /// <summary>
        /// Reads known elements from the internal element of a XML document.
        /// </summary>
        protected override void ReadXmlElement(XmlReader reader)
        {
            // Base elements come first, as in WriteXmlElement. The elements below are read in the
            // order they are written, so keep both methods in step when adding a field.
            base.ReadXmlElement(reader);

            // The alias must be read first. A non-empty alias triggers OnAlias, which resets the
            // other settings, and the reads that follow then restore them from the document.
            AliasName = reader.ReadElementContentAsStringWithDefault("AliasName", XmlNs, "");
            this.AssumeTopicTree = reader.ReadElementContentAsBooleanWithDefault("AssumeTopicTree", XmlNs, false);
            CommunicationParameters = reader.DeserializeWithDefault(
                "CommunicationParameters", XmlNs, UASubscriberCommunicationParameters.Default);
            ConnectionDescriptor = reader.DeserializeWithDefault(
                "ConnectionDescriptor", XmlNs, UAPubSubConnectionDescriptor.Null);
            // Matches SerializeIfNotNull in WriteXmlElement. This is the only part read without a
            // default value.
            DataSetMetaData = reader.DeserializeIfPresent<UADataSetMetaData>(
                "DataSetMetaData", XmlNs);
            Filter = reader.DeserializeWithDefault(
                "Filter", XmlNs, UASubscribeDataSetFilter.Default);
            PublishedDataSetName = reader.ReadElementContentAsStringWithDefault(
                "PublishedDataSetName", XmlNs, "");
            ResolverDescriptor = reader.DeserializeWithDefault(
                "ResolverDescriptor", XmlNs, UAPubSubResolverDescriptor.Null);
            // The element is named TopicPrefix, not TopicPrefixHead, and WriteXmlElement uses the
            // same name.
            TopicPrefixHead = reader.ReadElementContentAsStringWithDefault(
                "TopicPrefix", XmlNs, DefaultTopicPrefixHead);
        }

        /// <summary>
        /// Writes known elements to the internal element of a XML document.
        /// </summary>
        protected override void WriteXmlElement(XmlWriter writer)
        {
            // The element order here must match ReadXmlElement exactly.
            base.WriteXmlElement(writer);

            // Each value is passed with a default, and ReadXmlElement supplies defaults for the
            // same elements, so the defaults in both methods have to agree.
            writer.WriteElementStringWithDefault("AliasName", XmlNs, AliasName, "");
            writer.WriteElementStringAsBooleanWithDefault("AssumeTopicTree", XmlNs, this.AssumeTopicTree, false);
            writer.SerializeWithDefault(
                "CommunicationParameters", XmlNs, CommunicationParameters, UASubscriberCommunicationParameters.Default);
            writer.SerializeWithDefault(
                "ConnectionDescriptor", XmlNs, ConnectionDescriptor, UAPubSubConnectionDescriptor.Null);
            writer.SerializeIfNotNull(
                "DataSetMetaData", XmlNs, DataSetMetaData);
            writer.SerializeWithDefault(
                "Filter", XmlNs, Filter, UASubscribeDataSetFilter.Default);
            writer.WriteElementStringWithDefault(
                "PublishedDataSetName", XmlNs, PublishedDataSetName, "");
            writer.SerializeWithDefault(
                "ResolverDescriptor", XmlNs, ResolverDescriptor, UAPubSubResolverDescriptor.Null);
            writer.WriteElementStringWithDefault(
                "TopicPrefix", XmlNs, TopicPrefixHead, DefaultTopicPrefixHead);
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string XmlNs
        {
            get
            {
                // The namespace comes from the data contract of this type and is shared by every
                // element read and written here.
                return
                    ObjectUtilities.DataContractStaticNamespace<UADataSetSubscriptionDescriptor>(this);
            }
        }

        [NotNull]
        private UADataSetSubscriptionDescriptor DeepClone()
        {
            // Builds new connection, filter, metadata and resolver objects and clones the
            // communication parameters, so the copy can be edited without touching this
            // descriptor.
            return new UADataSetSubscriptionDescriptor(this);
        }

        private bool Equals([NotNull] UADataSetSubscriptionDescriptor other)
        {
            // base.Equals runs first, and then each field is compared. The static object.Equals
            // handles the communication parameters and the nullable metadata. Fields that are
            // never null call Equals on the field directly.
            return
                base.Equals(other)
                && (this._aliasName == other.AliasName)
                && this.AssumeTopicTree == other.AssumeTopicTree
                && Equals(this.CommunicationParameters, other.CommunicationParameters)
                && this._connectionDescriptor.Equals(other._connectionDescriptor)
                && this._filter.Equals(other._filter)
                && string.Equals(this._publishedDataSetName, other._publishedDataSetName)
                && Equals(this.DataSetMetaData, other.DataSetMetaData)
                && this._resolverDescriptor.Equals(other._resolverDescriptor)
                && (this._topicPrefixHead == other.TopicPrefixHead);
        }

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        private void OnAlias([NotNull] string aliasName)
        {
            // Giving the descriptor an alias puts every other setting back to its default: the
            // topic flag to false, the connection and resolver to their null values, an empty
            // dataset name, no metadata and the default prefix head.
            this.AssumeTopicTree = false;
            ResetCommunicationParameters();
            ResetConnectionDescriptor();
            ResetFilter();
            PublishedDataSetName = string.Empty;
            DataSetMetaData = null;
            ResetResolverDescriptor();
            TopicPrefixHead = DefaultTopicPrefixHead;
        }

        private void OnUnalias()
        {
        }

        // Specific reset methods follow.

        private void ResetCommunicationParameters()
        {
            // The Reset and ShouldSerialize methods follow the component model naming pattern and
            // are found by reflection for the property of the same name. Reset restores the
            // default, and ShouldSerialize reports whether the value differs from it.
            CommunicationParameters = UASubscriberCommunicationParameters.Default;
        }

        // Uses the inequality operator defined by the parameter type against its shared default,
        // so designers write the value only after it has been changed.
        private bool ShouldSerializeCommunicationParameters()
        {
            return (CommunicationParameters != UASubscriberCommunicationParameters.Default);
        }

        private void ResetConnectionDescriptor()
        {
            ConnectionDescriptor = UAPubSubConnectionDescriptor.Null;
        }

        private bool ShouldSerializeConnectionDescriptor()
        {
            return (ConnectionDescriptor != UAPubSubConnectionDescriptor.Null);
        }

        private void ResetFilter()
        {
            Filter = UASubscribeDataSetFilter.Default;
        }

        private bool ShouldSerializeFilter()
        {
            return (Filter != UASubscribeDataSetFilter.Default);
        }

        private void ResetResolverDescriptor()
        {
            ResolverDescriptor = UAPubSubResolverDescriptor.Null;
        }

        private bool ShouldSerializeResolverDescriptor()
        {
            return (ResolverDescriptor != UAPubSubResolverDescriptor.Null);
        }

        //===================
        // Hidden
        //===================

        private bool ShouldSerializeTopicPrefixes()
        {
            // Always false, because the prefixes array is derived from the head, which is
            // serialized on its own.
            return false;
        }

        // COM exposes GetType through this interface member. It returns the runtime type through
        // the base implementation.
        System.Type ComTypes._UADataSetSubscriptionDescriptor.GetType()
        {
            return base.GetType();
        }
    }
}
