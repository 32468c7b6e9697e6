/*
 * Connects the PubSub engine's reader and writer sides to toolkit configuration objects and to the
 * sinks and sources that receive errors and metadata. The receive-timeout callbacks turn the
 * reader's configured timeout into whole milliseconds. They report timeouts to the transport's
 * reader-error handler and data sink, and hold back the sink report after a message was dropped
 * with an error, until the timeout clears. The generator callbacks expose publisher and writer
 * identity and pass formatting failures on to the configured sources. The metadata generator
 * callbacks build their observable lazily on first access. The parser callbacks filter incoming
 * messages by dataset class id, origin pattern and publisher id, while MqttMessageCustomProperties
 * reads MQTT message settings from "message-"-prefixed custom properties and supports deep cloning
 * and value equality.
 */
using Opc.Ua;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Utilities;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Reflection;

using BriviNex.EasyOpc.UA.Engine;
using BriviNex.EasyOpc.UA.Sdk;
using BriviNex.EasyOpc.UA.Sdk.PubSub;

using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;

namespace BriviNex.EasyOpc.UA.Toolkit.PubSub.Sdk
{
#region Callbacks

/// <summary>
/// Represents the callbacks for receiving of OPC UA dataset messages.
/// </summary>
[PublicAPI]
[ComVisible(false)]
[CLSCompliant(false)]
public class ToolkitMessageReceiveTimeoutCallbacks : IMessageReceiveTimeoutCallbacks
{
    #region Private Fields

    /// <summary>
    /// Starts true, is cleared by OnMessageDroppedWithError and is set again by
    /// OnMessageReceiveTimeoutCleared. It gates only the data sink report in
    /// OnMessageReceiveTimeout; the ReaderError notification is sent regardless.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool _reportMessageReceiveTimeout = true;

    #endregion

    #region Construction

    /// <summary>
    /// Constructor.
    /// </summary>
    public ToolkitMessageReceiveTimeoutCallbacks([NotNull] Transport transport, [NotNull] ReaderGroupDataType readerGroupData,
        [NotNull] DataSetReaderDataType dataSetReaderData, bool captureMode)
    {
        Always.RequiresNotNull(transport);
        Always.RequiresNotNull(readerGroupData);
        Always.RequiresNotNull(dataSetReaderData);

        DataSetReaderData = dataSetReaderData;
        ReaderGroupData = readerGroupData;
        Transport = transport;

        // In capture mode the timeout is switched off (-1), whatever the reader configuration
        // says.
        if (captureMode)
        {
            MessageReceiveTimeout = -1;
        }
        else
        {
            // The configured value is a double and is floored to whole milliseconds, e.g. 1500.7
            // becomes 1500.
            double messageReceiveTimeout = dataSetReaderData.MessageReceiveTimeout;
            // Zero or negative values mean no timeout (-1). Values at or above int.MaxValue also
            // map to -1, so the int cast cannot overflow.
            MessageReceiveTimeout = messageReceiveTimeout is <= 0 or >= int.MaxValue ? -1 : (int)Math.Floor(messageReceiveTimeout);
        }
    }

    #endregion

    #region IMessageReceiveTimeoutCallbacks Members

    /// <summary>
    /// Fixed at construction; -1 means that no receive timeout is monitored.
    /// </summary>
    public int MessageReceiveTimeout { get; }


    /// <summary>
    /// Only disables the next timeout report to the data sink; the arguments are validated but
    /// otherwise not used.
    /// </summary>
    public void OnMessageDroppedWithError(INetworkMessageProcessor networkMessageProcessor, OperationResult operationResult)
    {
        Always.RequiresNotNull(networkMessageProcessor);
        Always.RequiresNotNull(operationResult);

        _reportMessageReceiveTimeout = false;
    }


    /// <summary>
    /// messageInterval of -1 means nothing arrived within the timeout. Any other value is the
    /// interval of a message that arrived late. For example, 2300 with a 2000 ms timeout yields the
    /// "(2300 &gt;= 2000 milliseconds)" text and the BadCommunicationErrorTooFrequent subcode.
    /// </summary>
    public void OnMessageReceiveTimeout(INetworkMessageProcessor networkMessageProcessor, long messageInterval)
    {
        Always.RequiresNotNull(networkMessageProcessor);

        // Always raised, even while the data sink report is suppressed, so error-tracking state
        // stays in step with ErrorResolved.
        Transport.ReaderError?.ErrorSituation(Transport.PubSubConnectionData, ReaderGroupData, DataSetReaderData);

        // Read once into a local so that the null check and the OnError call use the same sink
        // instance.
        var dataSink = Transport.DataSink;
        if (dataSink != null && _reportMessageReceiveTimeout)
        {
            bool tooFrequent = (messageInterval != -1);
            string message = tooFrequent
                ? $"Dataset message received after the message receive timeout period ({messageInterval} >= {this.MessageReceiveTimeout} milliseconds)."
                : $"No dataset message received within message receive timeout period ({this.MessageReceiveTimeout} milliseconds).";
            var operationResult = OperationResult.Failure(
                new UAEngineException(tooFrequent ? (int)ResultCodeSubCode.BadCommunicationErrorTooFrequent : (int)ResultCodeSubCode.BadCommunicationError, message));
            // No locator is available for a timeout, so PubSubLocators.Null is passed.
            dataSink.OnError(operationResult, Transport.PubSubConnectionData, ReaderGroupData, DataSetReaderData, PubSubLocators.Null);
        }
    }


    /// <summary>
    /// Pairs with the ErrorSituation raised in OnMessageReceiveTimeout and re-enables data sink
    /// reporting for later timeouts.
    /// </summary>
    public void OnMessageReceiveTimeoutCleared(INetworkMessageProcessor networkMessageProcessor)
    {
        Always.RequiresNotNull(networkMessageProcessor);

        Transport.ReaderError?.ErrorResolved(Transport.PubSubConnectionData, ReaderGroupData, DataSetReaderData);

        _reportMessageReceiveTimeout = true;
    }

    #endregion

    #region Protected Properties

    /// <summary>
    /// These configuration objects are handed back unchanged to the error handlers and the data
    /// sink as context.
    /// </summary>
    [NotNull]
    protected DataSetReaderDataType DataSetReaderData { get; }

    [NotNull]
    protected ReaderGroupDataType ReaderGroupData { get; }

    [NotNull]
    protected Transport Transport { get; }

    #endregion
}

/// <summary>
/// Represents the callbacks for generation of OPC UA metadata messages.
/// </summary>
[PublicAPI]
[ComVisible(false)]
[CLSCompliant(false)]
public class ToolkitMetaDataMessageGeneratorCallbacks : IMetaDataMessageGeneratorCallbacks
{
    #region Construction

    /// <summary>
    /// Constructor.
    /// </summary>
    public ToolkitMetaDataMessageGeneratorCallbacks([NotNull] PubSubConnectionDataType pubSubConnectionData,
                                                    [NotNull] WriterGroupDataType writerGroupData,
                                                    [NotNull] DataSetWriterDataType dataSetWriterData,
                                                    [NotNull] IMetaDataSource metaDataSource)
    {
        Always.RequiresNotNull(pubSubConnectionData);
        Always.RequiresNotNull(writerGroupData);
        Always.RequiresNotNull(dataSetWriterData);
        Always.RequiresNotNull(metaDataSource);

        MetaDataSource = metaDataSource;
        DataSetWriterData = dataSetWriterData;
        PubSubConnectionData = pubSubConnectionData;
        WriterGroupData = writerGroupData;

        // Lazy defers the ObserveMetaData call until Observable is first read. With Lazy's default
        // thread-safe mode, CreateObservable runs at most once.
        _lazyObservable = new Lazy<IObservable<(StatusCode StatusCode, DataSetMetaDataType DataSetMetaData)>>(CreateObservable);
    }

    #endregion

    #region IMetaDataMessageGeneratorCallbacks Members

    public ushort DataSetWriterId => DataSetWriterData.DataSetWriterId;


    /// <summary>
    /// A null writer name is reported as an empty string.
    /// </summary>
    public string DataSetWriterName => DataSetWriterData.Name ?? "";


    public IObservable<(StatusCode StatusCode, DataSetMetaDataType DataSetMetaData)> Observable => _lazyObservable.Value;


    /// <summary>
    /// Unwraps the publisher id Variant of the connection; the result can be null when no publisher
    /// id is configured.
    /// </summary>
    public object PublisherId => PubSubConnectionData.PublisherId.Value;


    /// <summary>
    /// Virtual so a derived class can change how formatting failures are handled; the default
    /// forwards them to the metadata source.
    /// </summary>
    public virtual void OnFormatFailure(object source, OperationResult operationResult)
    {
        Always.RequiresNotNull(source);
        Always.RequiresNotNull(operationResult);

        ReportFormattingError(source, operationResult);
    }


    public string WriterGroupName => WriterGroupData.Name ?? "";

    #endregion

    #region Private Methods

    #region Miscellaneous Methods

    /// <summary>
    /// Passes the failure to the metadata source together with this writer's connection, group and
    /// dataset writer configuration.
    /// </summary>
    internal void ReportFormattingError([NotNull] object source, [NotNull] OperationResult operationResult)
    {
        MetaDataSource.OnError(operationResult, PubSubConnectionData, WriterGroupData, DataSetWriterData);
    }

    #endregion

    #region Observable Related Methods

    [NotNull]
    private IObservable<(StatusCode StatusCode, DataSetMetaDataType DataSetMetaData)> CreateObservable()
    {
        // Invoked only through _lazyObservable, so the metadata source is asked for one observable
        // per callbacks instance.
        return MetaDataSource.ObserveMetaData(PubSubConnectionData, WriterGroupData, DataSetWriterData);
    }

    #endregion

    #endregion

    #region Private Fields

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private readonly Lazy<IObservable<(StatusCode StatusCode, DataSetMetaDataType DataSetMetaData)>> _lazyObservable;

    #endregion

    #region Protected Properties

    [NotNull]
    protected DataSetWriterDataType DataSetWriterData { get; }
    [NotNull]
    protected IMetaDataSource MetaDataSource { get; }
    [NotNull]
    protected PubSubConnectionDataType PubSubConnectionData { get; }
    [NotNull]
    protected WriterGroupDataType WriterGroupData { get; }

    #endregion
}

/// <summary>
/// Represents the callbacks for generation of OPC UA dataset messages.
/// </summary>
[PublicAPI]
[ComVisible(false)]
[CLSCompliant(false)]
public class ToolkitNetworkMessageGeneratorCallbacks : INetworkMessageGeneratorCallbacks
{
    #region Construction

    /// <summary>
    /// Constructor.
    /// </summary>
    public ToolkitNetworkMessageGeneratorCallbacks([NotNull] PubSubConnectionDataType pubSubConnectionData,
                                                   [NotNull] WriterGroupDataType writerGroupData,
                                                   [CanBeNull] IDataSource dataSource,
                                                   [CanBeNull] IMetaDataSource metaDataSource)
    {
        // Data and metadata sources are optional; either may be null and is then skipped when
        // errors are reported.
        Always.RequiresNotNull(pubSubConnectionData);
        Always.RequiresNotNull(writerGroupData);

        DataSource = dataSource;
        MetaDataSource = metaDataSource;
        PubSubConnectionData = pubSubConnectionData;
        WriterGroupData = writerGroupData;
    }

    #endregion

    #region INetworkMessageGeneratorCallbacks Members

    public virtual object PublisherId => PubSubConnectionData.PublisherId.Value;
    /// <summary>
    /// Unlike the metadata generator callbacks, a null group name is returned as null, not as an
    /// empty string.
    /// </summary>
    public virtual string WriterGroupName => WriterGroupData.Name;

    public virtual void OnFormatFailure(NetworkMessageGenerator networkMessageGenerator, object source, OperationResult operationResult)
    {
        Always.RequiresNotNull(networkMessageGenerator);
        Always.RequiresNotNull(source);
        Always.RequiresNotNull(operationResult);

        ReportFormattingError(networkMessageGenerator, source, operationResult);
    }

    #endregion

    #region Protected Properties

    [CanBeNull]
    protected IDataSource DataSource { get; }
    [CanBeNull]
    protected IMetaDataSource MetaDataSource { get; }
    [NotNull]
    protected PubSubConnectionDataType PubSubConnectionData { get; }
    [NotNull]
    protected WriterGroupDataType WriterGroupData { get; }

    #endregion

    #region Private Methods

    /// <summary>
    /// Each source that is present gets the error. No dataset writer configuration is passed, as
    /// this object holds only connection and group data.
    /// </summary>
    private void ReportFormattingError([NotNull] object target, [NotNull] object source, [NotNull] OperationResult operationResult)
    {
        DataSource?.OnError(operationResult, PubSubConnectionData, WriterGroupData, dataSetWriterData: null);
        MetaDataSource?.OnError(operationResult, PubSubConnectionData, WriterGroupData, dataSetWriterData: null);
    }

    #endregion
}

/// <summary>
/// Represents the callbacks for processing of received OPC UA dataset messages.
/// </summary>
[PublicAPI]
[ComVisible(false)]
[CLSCompliant(false)]
public class ToolkitNetworkMessageParserCallbacks : INetworkMessageParserCallbacks
{
    #region Construction

    /// <summary>
    /// Constructor.
    /// </summary>
    public ToolkitNetworkMessageParserCallbacks([NotNull] DataTypeSchemaHeader dataTypeSchemaHeader,
                                                [NotNull] ReaderGroupDataType readerGroupData,
        [NotNull] DataSetReaderDataType dataSetReaderData)
    {
        Always.RequiresNotNull(dataTypeSchemaHeader);
        Always.RequiresNotNull(readerGroupData);
        Always.RequiresNotNull(dataSetReaderData);

        DataSetReaderData = dataSetReaderData;
        ReaderGroupData = readerGroupData;

        // Derived once from the reader configuration and schema header; it supplies the origin
        // pattern and the AssumeTopicTree setting used by the accept methods.
        this.ToolkitDataSetReaderDataCustomProperties = new ToolkitDataSetReaderDataCustomProperties(dataTypeSchemaHeader, dataSetReaderData);
    }

    #endregion

    #region object Overrides

    /// <summary>
    /// Returns a string that represents the current object.
    /// </summary>
    [MustUseReturnValue]
    public override string ToString()
    {
        // Identifies the reader as "group, reader", e.g. for diagnostics; either name may show
        // empty if null.
        return $"{ReaderGroupData.Name}, {DataSetReaderData.Name}";
    }

    #endregion

    #region INetworkMessageParserCallbacks Members

    public virtual bool AcceptDataSetClassId(object publisherId, Guid dataSetClassId)
    {
        // Missing metadata or an empty configured class id means no filter, so any dataset class
        // id is accepted. Otherwise the received id must match exactly.
        Guid configuredDataSetClassId = DataSetReaderData.DataSetMetaData?.DataSetClassId ?? Guid.Empty;
        return configuredDataSetClassId.IsEmpty() || dataSetClassId == configuredDataSetClassId;
    }


    public bool AcceptOrigin(object origin)
    {
        Always.RequiresNotNull(origin);

        // Without an origin pattern, every origin is accepted.
        if (string.IsNullOrEmpty(this.ToolkitDataSetReaderDataCustomProperties.OriginPattern))
            return true;

        // The origin is formatted with the invariant culture so that the text matched against the
        // pattern does not depend on the current culture.
        return origin.FormatToString(CultureInfo.InvariantCulture).MatchPattern(this.ToolkitDataSetReaderDataCustomProperties.OriginPattern);
    }


    public virtual bool AcceptPublisherId(object publisherId, bool wasCoercedToString)
    {
        // A reader without a configured publisher id accepts messages from any publisher.
        var configuredPublisherId = DataSetReaderData.PublisherId.Value;
        if (configuredPublisherId == null)
            return true;

        // wasCoercedToString is passed through so the comparison can account for a publisher id
        // that arrived as a string.
        if (NetworkMessageProcessor.PublisherIdsEqual(publisherId, configuredPublisherId, wasCoercedToString))
            return true;

        // With AssumeTopicTree, messages that carry no publisher id are still accepted, even
        // though a publisher id filter is configured.
        if (this.ToolkitDataSetReaderDataCustomProperties.AssumeTopicTree && (publisherId == null))
            return true;

        return false;
    }

    #endregion

    #region Protected Properties

    [NotNull]
    protected DataSetReaderDataType DataSetReaderData { get; }
    [NotNull]
    protected ReaderGroupDataType ReaderGroupData { get; }
    [NotNull]
    protected ToolkitDataSetReaderDataCustomProperties ToolkitDataSetReaderDataCustomProperties { get; }

    #endregion
}

#endregion
#region MqttMessageCustomProperties

/// <summary>
/// Reads and stores MQTT message custom properties out of the UA custom properties.
/// </summary>
[PublicAPI]
[ComVisible(false)]
[CLSCompliant(false)]
[Serializable]
[Designable(false)]
[DisplayName("MQTT Message Custom Properties")]
public sealed class MqttMessageCustomProperties : Info
{
    #region Public Constants

    /// <summary>
    /// Prepended to each MQTT property name to form the key looked up in the custom properties.
    /// </summary>
    public const string PropertyNamePrefix = "message-";

    #endregion

    #region Construction

    /// <summary>
    /// Constructor.
    /// </summary>
    public MqttMessageCustomProperties([NotNull] DataTypeSchemaHeader dataTypeSchemaHeader, [ItemCanBeNull, NotNull] KeyValuePairCollection keyValuePairCollection,
        bool defaultRetain)
    {
        Always.RequiresNotNull(dataTypeSchemaHeader);
        Always.RequiresNotNull(keyValuePairCollection);

        // The schema header's namespaces are supplied so that the property map can resolve the
        // keys in the collection.
        PropertyMap propertyMap = PropertyMap.Create(keyValuePairCollection, dataTypeSchemaHeader.Namespaces);

        // Absent keys leave the first three properties null. Retain instead falls back to
        // defaultRetain.
        CorrelationData = propertyMap.GetArrayOfByteValueOrNull(MqttMessageCustomPropertyNames.CorrelationData(PropertyNamePrefix));
        MessageExpiryInterval = propertyMap.GetUInt32ValueOrNull(MqttMessageCustomPropertyNames.MessageExpiryInterval(PropertyNamePrefix));
        ResponseTopic = propertyMap.GetStringValueOrNull(MqttMessageCustomPropertyNames.ResponseTopic(PropertyNamePrefix));
        Retain = propertyMap.GetBooleanValueWithDefault(MqttMessageCustomPropertyNames.Retain(PropertyNamePrefix), defaultRetain);
    }


    /// <summary>
    /// Copy constructor, implementing deep cloning.
    /// </summary>
    public MqttMessageCustomProperties([NotNull] MqttMessageCustomProperties mqttMessageCustomProperties)
        : base(Always.PassThroughNonNull(mqttMessageCustomProperties))
    {
        // The byte array is cloned so that the copy and the original do not share a buffer; the
        // other members are values or immutable strings.
        CorrelationData = (byte[])mqttMessageCustomProperties.CorrelationData?.Clone();
        MessageExpiryInterval = mqttMessageCustomProperties.MessageExpiryInterval;
        ResponseTopic = mqttMessageCustomProperties.ResponseTopic;
        Retain = mqttMessageCustomProperties.Retain;
    }

    #endregion

    #region Public Properties

    [CanBeNull]
    [DefaultValue(null)]
    [DisplayName("Correlation Data")]
    public byte[] CorrelationData { get; }

    /// <summary>
    /// Read as a UInt32 and stored as long?, which holds every uint value; null means the property
    /// was absent.
    /// </summary>
    [DefaultValue(null)]
    [DisplayName("Message Expiry Interval")]
    public long? MessageExpiryInterval { get; }

    [CanBeNull]
    [DefaultValue(null)]
    [DisplayName("Response Topic")]
    public string ResponseTopic { get; }

    [DefaultValue(false)]
    [DisplayName("Retain")]
    public bool Retain { get; }

    #endregion

    #region Public Static Methods

    /// <summary>
    /// Implements the operator ==.
    /// </summary>
    public static bool operator ==([CanBeNull] MqttMessageCustomProperties left, [CanBeNull] MqttMessageCustomProperties right)
    {
        // The static object.Equals handles null operands and otherwise calls the overridden
        // Equals.
        return Equals(left, right);
    }


    /// <summary>
    /// Implements the operator !=.
    /// </summary>
    public static bool operator !=([CanBeNull] MqttMessageCustomProperties left, [CanBeNull] MqttMessageCustomProperties right)
    {
        return !Equals(left, right);
    }

    #endregion

    #region Public Methods

    /// <summary>
    /// Clones the object performing a deep clone. Allows the usage of an instance of a derived class
    /// where an instance of a base class is expected ("virtual copy constructor").
    /// </summary>
    /// <returns>A deep clone of the object.</returns>
    public override object Clone()
    {
        return DeepClone();
    }

    #endregion

    #region Overridden Methods

    public override bool Equals(object obj)
    {
        // Reference equality is a shortcut; objects of any other type compare unequal.
        return ReferenceEquals(this, obj) || obj is MqttMessageCustomProperties other && Equals(other);
    }


    public override int GetHashCode()
    {
        // CorrelationData is left out of the hash, yet equal objects still hash alike because all
        // the fields that are hashed are also compared in Equals.
        return HashCode.Combine(base.GetHashCode(), MessageExpiryInterval, ResponseTopic, Retain);
    }

    #endregion

    #region Private Methods

    /// <summary>
    /// Performs a deep clone, in a way that does not use "virtual copy constructor" and is therefore
    /// safe to use in constructors.
    /// </summary>
    [NotNull]
    private MqttMessageCustomProperties DeepClone()
    {
        // Calls the copy constructor directly rather than a virtual method, so it can be used in
        // constructors.
        return new MqttMessageCustomProperties(this);
    }


    private bool Equals([NotNull] MqttMessageCustomProperties other)
    {
        // CorrelationData is compared by content with SequenceEqual rather than by reference, so
        // two separately cloned arrays with the same bytes count as equal.
        return base.Equals(other) &&
               EnumerableUtilities.SequenceEqual(CorrelationData, other.CorrelationData) &&
               MessageExpiryInterval == other.MessageExpiryInterval &&
               ResponseTopic == other.ResponseTopic &&
               Retain == other.Retain;
    }

    #endregion
}

#endregion
}
