/*
 * Turns field values and events supplied by a derived class into encoded UADP dataset message
 * bodies. Derived classes implement PullData and PullEvent and may override the header properties,
 * the formatter factories, ObtainDataSetMetaData and OnFormatFailure. PullMessages is the entry
 * point. When KeyFrameCount is non-zero it pulls one data sample under a lock and emits either a
 * key frame with every field or a delta frame with only the changed fields, chosen by a frame
 * counter and the previous sample. When KeyFrameCount is zero it lazily yields one event message
 * per pulled event, and each body is formatted into a memory stream by a lazily created formatter.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Portable;
using Opc.Ua;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub.MessageMappings.Uadp
{
    /// <summary>
    /// Creates UADP dataset messages.
    /// </summary>
    /// 
    internal abstract class UadpDataSetMessageGenerator
    {
        #region Private fields

        /// <summary>
        /// Position within the current key-frame cycle. It is 0 before the first data message, is
        /// set to 1 when a key frame is sent and is incremented on each delta pull; once it reaches
        /// KeyFrameCount, the next pull sends a key frame again. It is read and written only inside
        /// the lock in PullDataMessage.
        /// </summary>
        private uint _dataFramesIncludingKeyFrameInclusive;

        /// <summary>
        /// Held by PullDataMessage so that the frame counter and the previous sample are read and
        /// replaced together within one pull.
        /// </summary>
        [NotNull]
        private readonly object _synchronize = new object();

        /// <summary>
        /// Fields from the most recent successful PullData, and null until the first one. Delta
        /// frames are computed against it.
        /// </summary>
        [CanBeNull]
        private DataValue[] _lastDataFields;

        /// <summary>
        /// The four formatters are each created on first use through their virtual factory methods.
        /// </summary>
        [NotNull]
        private readonly System.Lazy<UadpDataDeltaFrameMessageFormatter> _lazyUadpDataDeltaFrameMessageFormatter;

        [NotNull]
        private readonly System.Lazy<UadpDataKeyFrameMessageFormatter> _lazyUadpDataKeyFrameMessageFormatter;

        [NotNull]
        private readonly System.Lazy<UadpEventMessageFormatter> _lazyUadpEventMessageFormatter;

        [NotNull]
        private readonly System.Lazy<UadpKeepAliveMessageFormatter> _lazyUadpKeepAliveMessageFormatter;

        #endregion

        #region Construction

        protected UadpDataSetMessageGenerator()
        {
            // Binding the factory methods as delegates defers the virtual calls until Value is
            // first read, so derived overrides do not run before the derived constructor has
            // executed. Lazy's default mode also runs each factory at most once, even under
            // concurrent first access.
            _lazyUadpDataDeltaFrameMessageFormatter =
                new System.Lazy<UadpDataDeltaFrameMessageFormatter>(CreateUadpDataDeltaFrameMessageFormatter);
            _lazyUadpDataKeyFrameMessageFormatter =
                new System.Lazy<UadpDataKeyFrameMessageFormatter>(CreateUadpDataKeyFrameMessageFormatter);
            _lazyUadpEventMessageFormatter =
                new System.Lazy<UadpEventMessageFormatter>(CreateUadpEventMessageFormatter);
            _lazyUadpKeepAliveMessageFormatter =
                new System.Lazy<UadpKeepAliveMessageFormatter>(CreateUadpKeepAliveMessageFormatter);
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Decides whether a field goes into a delta frame. A change of status code or of value
        /// (compared with Utils.IsEqual) counts, but timestamps are not compared, so a field whose
        /// only change is a new timestamp is left out.
        /// </summary>
        private static bool FieldValuesDiffer([NotNull] DataValue first, [NotNull] DataValue second)
        {
            return first.StatusCode != second.StatusCode || !Utils.IsEqual(first.Value, second.Value);
        }

        #endregion

        #region Properties

        /// <summary>
        /// "ConfigurationVersion" header field.
        /// </summary>
        [NotNull]
        public virtual ConfigurationVersionDataType ConfigurationVersionData => new ConfigurationVersionDataType();

        /// <summary>
        /// "ConfiguredSize" header field.
        /// </summary>
        public virtual ushort ConfiguredSize => 0;

        /// <summary>
        /// <see cref="DataSetMetaDataType.DataSetClassId"/> from <see cref="ObtainDataSetMetaData"/>.
        /// </summary>
        public System.Guid DataSetClassId
        {
            get
            {
                // When metadata cannot be obtained, the class id is reported as the empty GUID.
                // With the default ObtainDataSetMetaData this is always the case.
                if (!ObtainDataSetMetaData().Succeeded)
                {
                    return System.Guid.Empty;
                }

                // ObtainDataSetMetaData is called a second time here to read the value.
                return (System.Guid) ObtainDataSetMetaData().Value.DataSetClassId;
            }
        }

        /// <summary>
        /// The common ("base for all values returned") field <see cref="DataSetFieldContentMask"/>.
        /// </summary>
        [Pure]
        public virtual DataSetFieldContentMask DataSetFieldContentMask => default;

        /// <summary>
        /// "DataSetMessageContentMask" header field.
        /// </summary>
        public virtual UadpDataSetMessageContentMask DataSetMessageContentMask => default;

        /// <summary>
        /// "DataSetOffset" header field.
        /// </summary>
        public virtual ushort DataSetOffset => 0;

        /// <summary>
        /// "DataSetWriterId" header field.
        /// </summary>
        public virtual ushort DataSetWriterId => 0;

        /// <summary>
        /// Returns <c>true</c> if this instance supports pulling data messages
        /// (via <see cref="PullMessages"/>).
        /// </summary>
        /// <returns></returns>
        public bool IsData => (KeyFrameCount != 0u);

        /// <summary>
        /// Returns <c>true</c> if this instance supports pulling event messages
        /// (via <see cref="PullMessages"/>).
        /// </summary>
        /// <returns></returns>
        public bool IsEvent => (KeyFrameCount == 0u);

        /// <summary>
        /// For data messages, the key frame count.
        /// </summary>
        public virtual uint KeyFrameCount => 1u;

        /// <summary>
        /// "NetworkMessageNumber" header field.
        /// </summary>
        public virtual ushort NetworkMessageNumber => 0;

        #endregion

        #region Public methods

        /// <summary>
        /// Creates a keep-alive message.
        /// </summary>
        /// <returns></returns>
        [NotNull]
        public ValueResult<byte[]> CreateKeepAliveMessageData()
        {
            // Only ConfiguredSize is passed to the formatter, which writes into a fresh stream
            // whose bytes become the result.
            var uadpKeepAliveMessageFormatter = _lazyUadpKeepAliveMessageFormatter.Value;

            using var memoryStream = new MemoryStream();
            var operationResult = uadpKeepAliveMessageFormatter.Format(ConfiguredSize, memoryStream);
            // A formatting failure is reported to OnFormatFailure and returned as a failed result
            // rather than thrown.
            if (!operationResult.Succeeded)
            {
                OnFormatFailure(operationResult);
                return ValueResult.FromFailed<byte[]>(operationResult);
            }

            return ValueResult.Success(memoryStream.ToArray());
        }

        /// <summary>
        /// Gets collection of message data.
        /// </summary>
        /// <returns></returns>
        /// 
        [NotNull]
        public IEnumerable<(byte KeyFrame, System.DateTime TimeStamp, ushort PicoSeconds, StatusCode StatusCode, byte[] Data)>
            PullMessages()
        {
            // A non-zero KeyFrameCount selects the data path, which yields at most one message per
            // call; zero selects the event path.
            if (IsData)
            {
                var dataMessageResult = PullDataMessage();
                // Null means a delta frame had no changed fields, which is not an error, so
                // nothing is reported.
                if (dataMessageResult is null)
                {
                    return Enumerable.Empty<(byte KeyFrame, System.DateTime TimeStamp, ushort PicoSeconds, StatusCode
                        StatusCode, byte[] Data)>();
                }

                // A failed pull or format is reported through OnFormatFailure and yields an empty
                // sequence instead of an exception.
                if (!dataMessageResult.Succeeded)
                {
                    OnFormatFailure(dataMessageResult);
                    return Enumerable
                        .Empty<(byte KeyFrame, System.DateTime TimeStamp, ushort PicoSeconds, StatusCode StatusCode,
                            byte[] Data)>();
                }

                return new[] {dataMessageResult.Value};
            }

            if (IsEvent)
            {
                // Returned unevaluated: PullEvent runs only while the caller enumerates, and each
                // enumeration pulls afresh.
                return PullEventMessages();
            }

            return Enumerable.Empty<(byte KeyFrame, System.DateTime TimeStamp, ushort PicoSeconds, StatusCode StatusCode,
                byte[] Data)>();
        }

        #endregion

        #region Virtual methods

        /// <summary>
        /// Pulls data for a data message.
        /// </summary>
        [CanBeNull]
        protected abstract (System.DateTime TimeStamp, ushort PicoSeconds, StatusCode StatusCode, DataValue[] DataFields)?
            PullData();

        /// <summary>
        /// Pulls event for an event message.
        /// </summary>
        /// <returns></returns>
        [CanBeNull]
        protected abstract (System.DateTime TimeStamp, ushort PicoSeconds, StatusCode StatusCode, DataValue[] EventFields)?
            PullEvent();

        /// <summary>
        /// The factories are overridable so that a derived class can supply a customised formatter.
        /// Each one is invoked once, through its lazy field.
        /// </summary>
        [NotNull]
        protected virtual UadpDataDeltaFrameMessageFormatter CreateUadpDataDeltaFrameMessageFormatter()
        {
            return new UadpDataDeltaFrameMessageFormatter();
        }

        [NotNull]
        protected virtual UadpDataKeyFrameMessageFormatter CreateUadpDataKeyFrameMessageFormatter()
        {
            return new UadpDataKeyFrameMessageFormatter();
        }

        [NotNull]
        protected virtual UadpEventMessageFormatter CreateUadpEventMessageFormatter()
        {
            return new UadpEventMessageFormatter();
        }

        [NotNull]
        protected virtual UadpKeepAliveMessageFormatter CreateUadpKeepAliveMessageFormatter()
        {
            return new UadpKeepAliveMessageFormatter();
        }

        /// <summary>
        /// Passed as a delegate to both data formatters and read by DataSetClassId. The default
        /// always returns a failure, so derived classes override it to supply metadata.
        /// </summary>
        [NotNull]
        protected virtual ValueResult<DataSetMetaDataType> ObtainDataSetMetaData()
        {
            return ValueResult.Failure<DataSetMetaDataType>(
                new System.NotSupportedException(
                    "The default UADP dataset message generator does not support obtaining DataSetMetaData."));
        }

        /// <summary>
        /// Hook called with failed formatting or pulling results; it does nothing by default.
        /// </summary>
        protected virtual void OnFormatFailure([NotNull] OperationResult operationResult)
        {
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Builds a delta frame holding only the fields that differ from lastDataFields, keyed by
        /// field index. It returns null when nothing changed, and a failed result when there are
        /// too many fields or formatting fails.
        /// </summary>
        [CanBeNull]
        private ValueResult<byte[]>
            CreateDataDeltaFrameMessageData([NotNull] DataValue[] dataFields, [NotNull] DataValue[] lastDataFields)
        {
            // Number of data fields.
            var dataFieldCount = dataFields.Length;
            // Field indexes become ushort keys, so the count is capped at 65535. With that many
            // fields the highest index, 65534, still fits.
            var maxAllowedDataFieldCount = 65535;
            if (dataFieldCount > maxAllowedDataFieldCount)
            {
                return ValueResult.Failure<byte[]>(new CustomException(
                    $"The number of data fields ({dataFieldCount}) in the UADP dataset message generator exceeds the maximum ({maxAllowedDataFieldCount})."));
            }

            // Create an UADP dataset delta-frame message that contains all the fields that have changed.
            var fieldIndexToFieldMap = new Dictionary<ushort, DataValue>();
            for (var fieldIndex = 0;
                fieldIndex < dataFieldCount;
                fieldIndex++)
            {
                // An index past the end of the previous sample counts as changed. For example,
                // previous [A, B] and current [A, B', C] give the entries {1: B', 2: C}. Only
                // current indexes are scanned, so fields that disappear from the end are not
                // reported.
                if (fieldIndex >= lastDataFields.Length ||
                    FieldValuesDiffer(dataFields[fieldIndex], lastDataFields[fieldIndex]))
                {
                    fieldIndexToFieldMap.AddNew((ushort) fieldIndex, dataFields[fieldIndex]);
                }
            }

            if (fieldIndexToFieldMap.Count == 0)
            {
                return null; // Nothing to pull - was not an error.
            }

            // The message is built without metadata; the formatter receives ObtainDataSetMetaData
            // as a delegate alongside it.
            var messageData = new UadpDataDeltaFrameMessage(null, fieldIndexToFieldMap);

            // Format the message.
            var formatter =
                _lazyUadpDataDeltaFrameMessageFormatter
                    .Value;
            using var memoryStream = new MemoryStream();
            // The common field content mask applies to every field in the frame.
            var operationResult = formatter.Format(DataSetFieldContentMask, ObtainDataSetMetaData, messageData,
                memoryStream);
            if (!operationResult.Succeeded)
            {
                OnFormatFailure(operationResult);
                return ValueResult.FromFailed<byte[]>(operationResult);
            }

            return ValueResult.Success(memoryStream.ToArray());
        }

        /// <summary>
        /// A key frame carries every pulled field in order, whether or not it changed.
        /// </summary>
        [NotNull]
        private ValueResult<byte[]> CreateDataKeyFrameMessageData([NotNull] DataValue[] dataFields)
        {
            var messageData = new UadpDataKeyFrameMessage((DataSetMetaDataType) null, dataFields);

            // Format the message.
            var formatter = _lazyUadpDataKeyFrameMessageFormatter.Value;
            using var memoryStream = new MemoryStream();
            var operationResult =
                formatter.Format(DataSetFieldContentMask, ObtainDataSetMetaData, messageData, memoryStream);
            if (!operationResult.Succeeded)
            {
                OnFormatFailure(operationResult);
                return ValueResult.FromFailed<byte[]>(operationResult);
            }

            return ValueResult.Success(memoryStream.ToArray());
        }

        /// <summary>
        /// Unlike the data builders, this method does not call OnFormatFailure; PullEventMessages
        /// reports the failure itself.
        /// </summary>
        [NotNull]
        private ValueResult<byte[]> CreateEventMessageData([NotNull] DataValue[] eventFields)
        {
            var messageData = new UadpEventMessage(eventFields);

            // Format the message.
            var formatter = _lazyUadpEventMessageFormatter.Value;
            using var memoryStream = new MemoryStream();
            var operationResult = formatter.Format(messageData, memoryStream);
            if (!operationResult.Succeeded)
            {
                return ValueResult.FromFailed<byte[]>(operationResult);
            }

            return ValueResult.Success(memoryStream.ToArray());
        }

        /// <summary>
        /// Pulls one sample and chooses between a key frame and a delta frame. It returns null only
        /// when a delta frame would be empty.
        /// </summary>
        [CanBeNull]
        private ValueResult<(byte KeyFrame, System.DateTime TimeStamp, ushort PicoSeconds, StatusCode StatusCode, byte[] Data)>
            PullDataMessage()
        {
            lock (_synchronize)
            {
                // Captured before the field is replaced, so the delta compares against the
                // previous sample rather than the new one.
                var lastDataFields = _lastDataFields;  // Can be null.

                // Pull data for message from abstract level. 
                var pulledData = PullData();
                // When the derived class supplies no data, a failure is returned and the counter
                // and previous sample stay unchanged.
                if (!pulledData.HasValue)
                {
                    return ValueResult
                        .Failure<(byte KeyFrame, System.DateTime TimeStamp, ushort PicoSeconds, StatusCode StatusCode,
                            byte[] Data)>(
                            new CustomException(
                                "The UADP dataset message generator failed pulling data for a message."));
                }

                var dataFields = pulledData.Value.DataFields;

                // The new sample becomes the baseline for the next pull even if formatting below
                // fails or produces no message.
                _lastDataFields = dataFields;

                // The frame count to use before re-sending a KeyFrame again.
                var keyFrameCount = KeyFrameCount;

                // Check if time is to send a new KeyFrame again.
                if ((_dataFramesIncludingKeyFrameInclusive != 0u) &&
                    (_dataFramesIncludingKeyFrameInclusive < keyFrameCount))
                {
                    // Trace with KeyFrameCount 3: pull 1 sees counter 0, sends a key frame and
                    // sets it to 1. Pulls 2 and 3 see 1 and 2, send deltas and raise it to 3. Pull
                    // 4 sees 3, which is not below 3, and sends a key frame again. With
                    // KeyFrameCount 1, every pull is a key frame.
                    _dataFramesIncludingKeyFrameInclusive++;
                    var dataDeltaFrameMessageResult = CreateDataDeltaFrameMessageData(dataFields, lastDataFields);
                    // The counter has already been advanced, so an empty delta still uses up a
                    // slot in the cycle.
                    if (dataDeltaFrameMessageResult is null)
                    {
                        // No update contains.
                        return null;
                    }

                    if (!dataDeltaFrameMessageResult.Succeeded)
                    {
                        return ValueResult
                            .FromFailed<(byte KeyFrame, System.DateTime TimeStamp, ushort PicoSeconds, StatusCode
                                StatusCode, byte[] Data)>(dataDeltaFrameMessageResult);
                    }

                    // The first tuple element carries the UadpMessageType of the body, here
                    // DataDelta, along with the timing and status from the pulled sample.
                    return ValueResult.Success((
                        (byte) UadpMessageType.DataDelta, pulledData.Value.TimeStamp, pulledData.Value.PicoSeconds,
                        pulledData.Value.StatusCode, dataDeltaFrameMessageResult.Value));
                }
                else
                {
                    // Restarting at 1 counts this key frame as the first frame of the new cycle.
                    _dataFramesIncludingKeyFrameInclusive = 1u;

                    var dataKeyFrameMessageResult = CreateDataKeyFrameMessageData(dataFields);
                    if (!dataKeyFrameMessageResult.Succeeded)
                    {
                        return ValueResult
                            .FromFailed<(byte KeyFrame, System.DateTime TimeStamp, ushort PicoSeconds, StatusCode
                                StatusCode, byte[] Data)>(dataKeyFrameMessageResult);
                    }

                    return ValueResult.Success((
                        (byte) UadpMessageType.DataKeyFrame, pulledData.Value.TimeStamp, pulledData.Value.PicoSeconds,
                        pulledData.Value.StatusCode, dataKeyFrameMessageResult.Value));
                }
            }
        }

        /// <summary>
        /// Iterator that keeps pulling events until PullEvent returns null and formats each one
        /// into an Event message.
        /// </summary>
        [NotNull]
        private IEnumerable<(byte KeyFrame, System.DateTime TimeStamp, ushort PicoSeconds, StatusCode StatusCode, byte[] Data)>
            PullEventMessages()
        {
            for (;;)
            {
                var pulledEvent = PullEvent();
                if (!pulledEvent.HasValue)
                {
                    yield break;
                }

                var eventFields = pulledEvent.Value.EventFields;

                var eventMessageResult = CreateEventMessageData(eventFields);
                if (!eventMessageResult.Succeeded)
                {
                    // A formatting failure is reported and ends the sequence, so no further events
                    // are pulled.
                    OnFormatFailure(eventMessageResult);
                    yield break;
                }

                var eventData = eventMessageResult.Value;

                // Each event is yielded as soon as it is formatted, so the caller can stop early
                // without pulling more.
                yield return ((byte) UadpMessageType.Event, pulledEvent.Value.TimeStamp, pulledEvent.Value.PicoSeconds,
                    pulledEvent.Value.StatusCode, eventData);
            }
        }

        #endregion
    }
}
