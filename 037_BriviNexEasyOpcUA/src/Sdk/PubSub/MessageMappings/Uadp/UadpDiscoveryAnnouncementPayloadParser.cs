/*
 * Decodes the body of a UADP discovery announcement into one of three message kinds, chosen by the
 * response type byte the caller passes in. Each call wraps the caller's stream in a new
 * BinaryDecoder that uses this instance's ServiceMessageContext, which every call shares. Failures
 * come back as failed results rather than exceptions: an unknown response type, mismatched array
 * sizes, or an exception that IsExpectedException accepts. Any other exception is rethrown.
 */
using JetBrains.Annotations;

using System;
using System.IO;
using Opc.Ua;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Portable;
using BriviNex.EasyOpc.UA.Sdk.Utilities;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub.MessageMappings.Uadp
{
    internal class UadpDiscoveryAnnouncementPayloadParser
    {
        [NotNull]
        public ValueResult<UadpDiscoveryAnnouncementMessage> Parse(byte responseType, [NotNull]  Stream stream)
        {
            // The decoder reads from the stream's current position, so the Read calls below must
            // run in the same order as the fields on the wire.
            var decoder = new BinaryDecoder(stream, ServiceMessageContext);
            try
            {
                switch (responseType)
                {
                    // Response type 1 is an array of endpoint descriptions followed by one status
                    // code.
                    case 1:
                        var endpointDescriptions = (EndpointDescription[])decoder.ReadEncodeableArray("", typeof(EndpointDescription));
                        StatusCode status1 = decoder.ReadStatusCode(null);
                        return ValueResult.Success<UadpDiscoveryAnnouncementMessage>(new UadpPublisherEndpointsMessage(endpointDescriptions, status1));
                    // Response type 2 is a writer id, its dataset metadata, then a status code.
                    case 2:
                        ushort dataSetWriterId1 = decoder.ReadUInt16(null);
                        DataSetMetaDataType dataSetMetaData = (DataSetMetaDataType)decoder.ReadEncodeable("", typeof(DataSetMetaDataType));
                        StatusCode status2 = decoder.ReadStatusCode(null);
                        return ValueResult.Success<UadpDiscoveryAnnouncementMessage>(new UadpDataSetMetaDataMessage(dataSetWriterId1, dataSetMetaData, status2));
                    case 3:
                        // A null array becomes an empty collection so the size check below can use
                        // Count; null ids with null statuses give 0 and 0 and pass.
                        UInt16Collection dataSetWriterIds = decoder.ReadUInt16Array(null) ?? new UInt16Collection();
                        WriterGroupDataType writerGroupConfiguration = (WriterGroupDataType)decoder.ReadEncodeable("", typeof(WriterGroupDataType));
                        StatusCodeCollection statuses = decoder.ReadStatusCodeArray(null) ?? new StatusCodeCollection();
                        // Each status pairs with the writer id at the same index, so three ids
                        // with two statuses fail.
                        if (statuses.Count != dataSetWriterIds.Count)
                        {
                            return ValueResult.Failure<UadpDiscoveryAnnouncementMessage>(
                                new CustomException(
                                    $"The size of the StatusCodes array ({statuses.Count}) does not match the size of the DataSetWriterIds array ({dataSetWriterIds.Count}) in UADP DataSetWriter configuration message."));
                        }
                        return ValueResult.Success<UadpDiscoveryAnnouncementMessage>(new UadpDataSetWriterConfigurationMessage(dataSetWriterIds, writerGroupConfiguration, statuses));
                    // Any other value, including 0, is rejected without reading the stream.
                    default:
                        return ValueResult.Failure<UadpDiscoveryAnnouncementMessage>(new CustomException(
                            $"Unknown response type ({responseType}) in UADP discovery announcement header."));
                }
            }
            catch (Exception exception)
            {
                // Exceptions that IsExpectedException does not accept propagate through the bare
                // throw, which keeps their stack trace.
                if (exception.IsExpectedException())
                {
                    // Running out of bytes mid-read means the payload is shorter than the fields
                    // it declares.
                    if (exception is EndOfStreamException)
                        exception.AddDetail("This may indicate a malformed UADP discovery announcement payload.");
                    return ValueResult.Failure<UadpDiscoveryAnnouncementMessage>(exception);
                }
                throw;
            }
        }

        /// <summary>
        /// Created once per parser instance and reused by every Parse call.
        /// </summary>
        [NotNull]
        protected ServiceMessageContext ServiceMessageContext { get; } = new ServiceMessageContext();
    }
}
