/*
 * Serves as the network message processor's callbacks for one reader. It decides by origin whether
 * a message is accepted and forwards parse failures to the transport's data sink. When a capture
 * sink is given, it also turns each network or transport message into a capture notification with
 * a header that describes it. The origin filter comes from the reader's custom properties,
 * resolved with the transport's schema namespaces, under the name MessageOriginFilter with an
 * empty default.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;

using JetBrains.Annotations;
using Opc.Ua;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.OperationModel;
using BriviNex.EasyOpc.UA.Sdk;
using BriviNex.EasyOpc.UA.Sdk.PubSub;

namespace BriviNex.EasyOpc.UA.Toolkit.PubSub.Sdk
{
    [CLSCompliant(false)]
    [ComVisible(false)]
    public class ToolkitNetworkMessageProcessorCallbacks : INetworkMessageProcessorCallbacks, IParsingErrorCallback
    {
        #region Constructor

        /// <summary>
        /// Every argument except the capture sink is checked for null. The capture sink may be
        /// null, in which case nothing is captured.
        /// </summary>
        public ToolkitNetworkMessageProcessorCallbacks([NotNull] string messageMappingName,
            [NotNull] Transport transport, [NotNull] ReaderGroupDataType readerGroupData,
            [ElementsCanBeNull, NotNull] KeyValuePairCollection customProperties,
            [NotNull] DataSetReaderDataType dataSetReaderData, [CanBeNull] ICaptureSink captureSink, bool captureMode)
        {
            Always.RequiresNotNull(messageMappingName);
            Always.RequiresNotNull(transport);
            Always.RequiresNotNull(readerGroupData);
            Always.RequiresNotNull(customProperties);
            Always.RequiresNotNull(dataSetReaderData);

            this.CaptureMode = captureMode;
            this.CaptureSink = captureSink;
            this.MessageMappingName = messageMappingName;
            this.Transport = transport;
            this.ReaderGroupData = readerGroupData;
            this.DataSetReaderData = dataSetReaderData;

            var propertyMap = PropertyMap.Create(customProperties, transport.DataTypeSchemaHeader.Namespaces);
            // The property lookup is placed in a delegate handed to Initialize and is read through
            // MessageOriginFilter, rather than being read here in the constructor.
            _initializeMessageOriginFilter = new Initialize<string>(() =>
                propertyMap.GetStringValueWithDefault("http://brivinex.com/OpcUA/PubSub", MessageOriginFilterPropertyName,
                    String.Empty)
            );
        }

        #endregion Constructor

        #region IParsingErrorCallback methods

        /// <summary>
        /// Target and source are only checked for null. The failure result goes to the data sink
        /// together with the connection, reader group and reader, and is dropped when the transport
        /// has no data sink.
        /// </summary>
        public void OnParseFailure(object target, object source, OperationResult operationResult)
        {
            Always.RequiresNotNull(target);
            Always.RequiresNotNull(source);
            Always.RequiresNotNull(operationResult);

            this.Transport.DataSink?.OnError(operationResult, this.Transport.PubSubConnectionData, this.ReaderGroupData,
                this.DataSetReaderData);
        }

        #endregion IParsingErrorCallback methods

        #region INetworkMessageProcessorCallbacks methods

        public bool AllowMessageOrigin(object origin)
        {
            Always.RequiresNotNull(origin);

            // An empty filter, which is the default when the property is absent, admits every
            // origin.
            if (String.IsNullOrEmpty(this.MessageOriginFilter))
                return true;

            // Otherwise the origin's ToString() must equal the filter exactly, including case: a
            // filter of "A" rejects an origin that prints as "a" or "A ".
            return origin.ToString() == this.MessageOriginFilter;
        }

        public void OnNetworkMessage(NetworkMessage networkMessage)
        {
            Always.RequiresNotNull(networkMessage);

            var captureSink = this.CaptureSink;
            if (captureSink != null)
            {
                // The notification carries the message's own received-or-generated tick and time,
                // and its payload.
                var captureNotification = this.CreateCaptureNotification(networkMessage);
                captureSink.OnCapture(this.Transport.PubSubConnectionData, this.ReaderGroupData, this.DataSetReaderData, captureNotification);
            }
        }

        public void OnTransportMessage(long tickReceived, DateTimeOffset dateTimeOffsetReceived,
            (object origin, byte[] payload, bool signed, bool encrypted) transportMessage)
        {
            // A negative tick is rejected with ArgumentOutOfRangeException; the transport message
            // itself is not checked.
            Always.Requires<ArgumentOutOfRangeException>(tickReceived >= 0);

            var captureSink = this.CaptureSink;
            if (captureSink != null)
            {
                // Unlike a network message, a transport message takes its tick and time from the
                // arguments.
                var captureNotification = this.CreateCaptureNotification(tickReceived, dateTimeOffsetReceived, transportMessage);
                captureSink.OnCapture(this.Transport.PubSubConnectionData, this.ReaderGroupData, this.DataSetReaderData, captureNotification);
            }
        }

        #endregion INetworkMessageProcessorCallbacks methods

        #region Public properties

        /// <summary>
        /// Name under which the origin filter is looked up in the reader's custom properties.
        /// </summary>
        public const string MessageOriginFilterPropertyName = "MessageOriginFilter";

        #endregion Public properties

        #region Protected properties

        protected bool CaptureMode { get; }

        [CanBeNull]
        protected ICaptureSink CaptureSink { get; }

        [NotNull]
        protected DataSetReaderDataType DataSetReaderData { get; }

        [NotNull]
        protected string MessageMappingName { get; }

        [NotNull]
        protected string MessageOriginFilter => _initializeMessageOriginFilter.Value;

        [NotNull]
        protected ReaderGroupDataType ReaderGroupData { get; }

        [NotNull]
        protected Transport Transport { get; }

        #endregion Protected properties

        #region Private methods

        [NotNull]
        private CaptureNotification CreateCaptureNotification([NotNull] NetworkMessage networkMessage)
        {
            var notificationHeader = this.CreateNotificationHeader(networkMessage);

            return new CaptureNotification(networkMessage.TickReceivedOrGenerated, networkMessage.DateTimeOffsetReceivedOrGenerated,
                BriviNex.EasyOpc.UA.Sdk.PubSub.CaptureTypes.NetworkMessage, notificationHeader, networkMessage.Payload);
        }

        [NotNull]
        private CaptureNotification CreateCaptureNotification(long tickReceived, DateTimeOffset dateTimeOffsetReceived,
            (object origin, byte[] payload, bool signed, bool encrypted) transportMessage)
        {
            var notificationHeader = CreateNotificationHeader(transportMessage);

            return new CaptureNotification(tickReceived, dateTimeOffsetReceived,
                BriviNex.EasyOpc.UA.Sdk.PubSub.CaptureTypes.TransportMessage, notificationHeader, transportMessage.payload);
        }

        [NotNull]
        private NotificationHeader CreateNotificationHeader([NotNull] NetworkMessage networkMessage)
        {
            // Records the publisher, the data set class and the signed, encrypted, retain and
            // compressed flags, along with the transport and message mapping names and the origin.
            return new NotificationHeader(this.Transport.MappingName, networkMessage.Origin, this.MessageMappingName, networkMessage.PublisherId,
                networkMessage.DataSetClassId, networkMessage.Signed, networkMessage.Encrypted, networkMessage.Retain, networkMessage.Compressed);
        }

        [NotNull]
        private NotificationHeader CreateNotificationHeader(
            (object origin, byte[] payload, bool signed, bool encrypted) transportMessage)
        {
            // A transport message header carries only the mapping names, the origin and the signed
            // and encrypted flags.
            return new NotificationHeader(this.Transport.MappingName, transportMessage.origin, this.MessageMappingName, transportMessage.signed,
                transportMessage.encrypted);
        }

        #endregion Private methods

        #region Private fields

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private readonly Initialize<string> _initializeMessageOriginFilter;

        #endregion Private fields
    }
}
