using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using JetBrains.Annotations;
using Opc.Ua;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.EasyOpc.UA.PubSub;
using BriviNex.EasyOpc.UA.Sdk.Utilities;
// ReSharper disable unused member.Local

namespace BriviNex.EasyOpc.UA.Sdk.PubSub
{
    /// <summary>
    /// Parsing of PubSub (Publisher Subscriber) UA messages.
    /// </summary>
    public partial class MessageParser
    {
        /// <summary>
        /// Adds details about an exception, based on values extracted from a received message.
        /// </summary>
        /// <param name="exception">The exception.</param>
        /// <param name="tickReceived">Tick at which the data were received (<see cref="Environment.TickCount"/>).</param>
        /// <param name="dateTimeOffsetReceived">Date and time with which the data were received.</param>
        /// <param name="origin">The origin of the message, e.g. the <see cref="DatagramTypeSubscriber"/> object.</param>
        /// <returns>
        /// A <see cref="Exception"/> object.
        /// </returns>
        [NotNull]
        protected static Exception AddMessageDetails([NotNull] Exception exception, long tickReceived,
            DateTimeOffset dateTimeOffsetReceived, [NotNull] object origin)
        {
            Always.RequiresNotNull(exception, nameof(exception));
            Always.RequiresNotNull(origin, nameof(origin));
            return AddMessageDetails(exception, tickReceived, dateTimeOffsetReceived, origin, null, null, -1L);
        }

        /// <summary>
        /// Adds details about an exception, based on values extracted from a received message.
        /// </summary>
        /// <param name="exception">The exception.</param>
        /// <param name="tickReceived">Tick at which the data were received (<see cref="Environment.TickCount"/>).</param>
        /// <param name="dateTimeOffsetReceived">Date and time with which the data were received.</param>
        /// <param name="origin">The origin of the message, e.g. the <see cref="DatagramTypeSubscriber"/> object.</param>
        /// <param name="fieldName">Field name.</param>
        /// <param name="fieldPath">Field path.</param>
        /// <param name="fieldPosition">Field position.</param>
        /// <returns>
        /// A <see cref="Exception"/> object.
        /// </returns>
        [NotNull]
        protected static Exception AddMessageDetails([NotNull] Exception exception, long tickReceived,
            DateTimeOffset dateTimeOffsetReceived, [NotNull] object origin, [CanBeNull] string fieldName,
            [CanBeNull] [ItemCanBeNull] IReadOnlyList<string> fieldPath, long fieldPosition)
        {
            Always.RequiresNotNull(exception, nameof(exception));
            Always.RequiresNotNull(origin, nameof(origin));
            var detail =
                $"Received at tick {tickReceived}, time {dateTimeOffsetReceived}, message originating from " +
                $"\"{origin}\" ({origin.GetType().Name}).";
            if (fieldPath == null)
            {
                if (!string.IsNullOrEmpty(fieldName))
                {
                    detail += " Field name: '" + fieldName + "'.";
                }
            }
            else
            {
                var fieldPathString = string.Join("->", fieldPath.Select(s => "'" + s + "'"));
                detail += " Field path: " + fieldPathString + ".";
            }

            if (fieldPosition != -1L)
            {
                detail += $" Field position: {fieldPosition}.";
            }

            return exception.AddDetail(detail);
        }

        /// <summary>
        /// Adds details about an exception, based on values extracted from a received message.
        /// </summary>
        /// <param name="exception">The exception.</param>
        /// <param name="tickReceived">Tick at which the data were received (<see cref="Environment.TickCount"/>).</param>
        /// <param name="dateTimeOffsetReceived">Date and time with which the data were received.</param>
        /// <param name="origin">The origin of the message, e.g. the <see cref="DatagramTypeSubscriber"/> object.</param>
        /// <param name="messageId">Message ID.</param>
        /// <param name="publisherId">Publisher ID.</param>
        /// <param name="dataSetClassId">Dataset class ID.</param>
        /// <returns>
        /// A <see cref="Exception"/> object.
        /// </returns>
        [NotNull]
        protected static Exception AddMessageDetails([NotNull] Exception exception, long tickReceived,
            DateTimeOffset dateTimeOffsetReceived, [NotNull] object origin, [NotNull] string messageId,
            [CanBeNull] object publisherId, Guid dataSetClassId)
        {
            Always.RequiresNotNull(exception, nameof(exception));
            Always.RequiresNotNull(origin, nameof(origin));
            Always.RequiresNotNull(messageId, nameof(messageId));
            return AddMessageDetails(exception, tickReceived, dateTimeOffsetReceived, origin)
                .AddDetail(
                    $"Message ID \"{messageId}\", publisher ID {UAPubSubUtilities.FormatInternalPublisherId(publisherId)}, dataset class ID {dataSetClassId}.");
        }

        /// <summary>
        /// Adds details about an exception, based on values extracted from a received message.
        /// </summary>
        /// <param name="exception">The exception.</param>
        /// <param name="tickReceived">Tick at which the data were received (<see cref="Environment.TickCount"/>).</param>
        /// <param name="dateTimeOffsetReceived">Date and time with which the data were received.</param>
        /// <param name="origin">The origin of the message, e.g. the <see cref="DatagramTypeSubscriber"/> object.</param>
        /// <param name="messageId">Message ID.</param>
        /// <param name="publisherId">Publisher ID.</param>
        /// <param name="dataSetClassId">Dataset class ID.</param>
        /// <param name="dataSetWriterId">Data Set Writer ID.</param>
        /// <param name="sequenceNumber">Sequence number (if supported by the transport kind, or <c>-1</c>).</param>
        /// <returns>
        /// A <see cref="Exception"/> object.
        /// </returns>
        [NotNull]
        protected static Exception AddMessageDetails([NotNull] Exception exception, long tickReceived,
            DateTimeOffset dateTimeOffsetReceived, [NotNull] object origin, [NotNull] string messageId,
            [CanBeNull] object publisherId, Guid dataSetClassId, ushort dataSetWriterId, long sequenceNumber)
        {
            Always.RequiresNotNull(exception, nameof(exception));
            Always.RequiresNotNull(origin, nameof(origin));
            Always.RequiresNotNull(messageId, nameof(messageId));
            var formattedSequenceNumber =
                sequenceNumber == -1L ? "None" : sequenceNumber.ToString(CultureInfo.InvariantCulture);
            return AddMessageDetails(exception, tickReceived, dateTimeOffsetReceived, origin, messageId, publisherId,
                    dataSetClassId)
                .AddDetail($"Dataset writer ID {dataSetWriterId}, sequence number {formattedSequenceNumber}.");
        }

        /// <summary>
        /// Adds details about an exception, based on values extracted from a received message.
        /// </summary>
        /// <param name="exception">The exception.</param>
        /// <param name="tickReceived">Tick at which the data were received (<see cref="Environment.TickCount"/>).</param>
        /// <param name="dateTimeOffsetReceived">Date and time with which the data were received.</param>
        /// <param name="origin">The origin of the message, e.g. the <see cref="DatagramTypeSubscriber"/> object.</param>
        /// <param name="publisherId">Publisher ID.</param>
        /// <param name="writerGroupId">Writer group ID.</param>
        /// <param name="sequenceNumber">Sequence number.</param>
        /// <returns>
        /// A <see cref="Exception"/> object.
        /// </returns>
        [NotNull]
        protected static Exception AddMessageDetails([NotNull] Exception exception, long tickReceived,
            DateTimeOffset dateTimeOffsetReceived, [NotNull] object origin, [CanBeNull] object publisherId,
            ushort writerGroupId, ushort sequenceNumber)
        {
            Always.RequiresNotNull(exception, nameof(exception));
            Always.RequiresNotNull(origin, nameof(origin));
            return AddMessageDetails(exception, tickReceived, dateTimeOffsetReceived, origin)
                .AddDetail(
                    $"Publisher ID {UAPubSubUtilities.FormatInternalPublisherId(publisherId)}, writer group ID {writerGroupId}, sequence number {sequenceNumber}.");
        }

        /// <summary>
        /// Adds details about an exception, based on values extracted from a received message.
        /// </summary>
        /// <param name="exception">The exception.</param>
        /// <param name="tickReceived">Tick at which the data were received (<see cref="Environment.TickCount"/>).</param>
        /// <param name="dateTimeOffsetReceived">Date and time with which the data were received.</param>
        /// <param name="origin">The origin of the message, e.g. the <see cref="DatagramTypeSubscriber"/> object.</param>
        /// <param name="publisherId">Publisher ID.</param>
        /// <param name="writerGroupId">Writer group ID.</param>
        /// <param name="sequenceNumber">Sequence number.</param>
        /// <param name="dataSetWriterId">Data Set Writer ID.</param>
        /// <param name="securityTokenId">Security token ID.</param>
        /// <returns>
        /// A <see cref="Exception"/> object.
        /// </returns>
        [NotNull]
        protected static Exception AddMessageDetails([NotNull] Exception exception, long tickReceived,
            DateTimeOffset dateTimeOffsetReceived, [NotNull] object origin, [CanBeNull] object publisherId,
            ushort writerGroupId, ushort sequenceNumber, ushort dataSetWriterId, uint securityTokenId)
        {
            Always.RequiresNotNull(exception, nameof(exception));
            Always.RequiresNotNull(origin, nameof(origin));
            return AddMessageDetails(exception, tickReceived, dateTimeOffsetReceived, origin, publisherId, writerGroupId,
                    sequenceNumber)
                .AddDetail($"Dataset writer ID {dataSetWriterId}, security token ID {securityTokenId}.");
        }

        /// <summary>
        /// Adjusts a field <see cref="DataValue"/> based on dataset-level information.
        /// </summary>
        /// <param name="variant">The variant containing <see cref="DataValue"/> or <see cref="StatusCode"/>..</param>
        /// <param name="dataSetStatusCode">The status code from the dataset.</param>
        /// <param name="dataSetTimestamp">The timestamp from the dataset.</param>
        /// <param name="dataSetPicoseconds">The picoseconds from the dataset.</param>
        /// <returns>A <see cref="DataValue"/> object.</returns>
        /// <remarks>
        /// * When the field does not carry a <see cref="DataValue"/>, one is crafted, with its source timestamp and picoseconds set to the dataset-level ones.
        /// * If the field value did not also contain a (bad) status code, the status code is set to the dataset-level status code.
        ///   This would normally be the case if the dataset level had <see cref="Opc.Ua.DataSetFieldContentMask.StatusCode"/>.
        ///   Otherwise, the dataset-level stats code is <see cref="StatusCode.Good"/> and would not override what is in the field value.
        /// * We need to check the status code at the end. If there is one, we will set the value to <c>null</c>.
        ///   This would not be done per the PubSub specification, so the client would receive the value anyway.
        ///   However, named fields that have an error have their value specified as <see cref="StatusCode"/>, as a variant.
        ///   The highest-level API would show it as (<c>Null, BadDataLost, ...</c>).
        ///   This code removes the "<c>Null</c>" part in such cases, to be cleaner.
        /// </remarks>
        [NotNull]
        protected static DataValue FieldVariantToDataValue(Variant variant, StatusCode dataSetStatusCode,
            DateTime dataSetTimestamp, ushort dataSetPicoseconds)
        {
            DataValue result;

            var value = variant.Value;
            if (value is StatusCode statusCode)
            {
                // In cases where we receive status code instead of value, there is no value, and we have to craft a DataValue.
                result = new DataValue(statusCode)
                {
                    SourceTimestamp = dataSetTimestamp,
                    SourcePicoseconds = dataSetPicoseconds,
                };
            }
            else if (value is DataValue dataValue)
            {
                result = dataValue;
                result.StatusCode = StatusCodeUtilities.WorsePreferringFirst(result.StatusCode, dataSetStatusCode);
            }
            else
            {
                result = new DataValue(variant)
                {
                    SourceTimestamp = dataSetTimestamp,
                    SourcePicoseconds = dataSetPicoseconds,
                    StatusCode = dataSetStatusCode,
                };
            }

            if (StatusCode.IsBad(result.StatusCode))
            {
                result.Value = null;
            }

            return result;
        }
    }
}
