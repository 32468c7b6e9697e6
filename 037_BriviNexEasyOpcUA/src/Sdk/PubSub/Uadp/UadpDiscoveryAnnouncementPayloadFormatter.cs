/*
 * Writes a UADP discovery announcement. A common header (announcement type byte and 16-bit
 * sequence number) comes first, followed by fields chosen by the message's runtime type. Metadata,
 * writer configuration, server endpoints, application information and connection configuration
 * each have their own field sequence, written in a fixed order through the Opc.Ua binary encoder.
 * A message of any other type gets only the header and still succeeds. Expected encoder exceptions
 * come back as failed results, and any other exception is rethrown.
 */
using System;
using System.IO;
using JetBrains.Annotations;
using Opc.Ua;
using BriviNex.BaseLib.OperationModel;
using BriviNex.EasyOpc.UA.Sdk.Extensions;
using BriviNex.EasyOpc.UA.Sdk.Utilities;

#pragma warning disable 618  // Disable no-longer-used warnings, so that the obsolete code can compile
#pragma warning disable 414
#pragma warning disable 169

namespace BriviNex.EasyOpc.UA.Sdk.PubSub.Uadp
{
    /// <summary>
    /// Holds no state of its own; every call encodes one announcement onto the stream it is given.
    /// </summary>
    internal class UadpDiscoveryAnnouncementPayloadFormatter : MessageFormatter
    {
        [NotNull]
        public OperationResult Format([NotNull] UadpDiscoveryAnnouncementMessage uadpDiscoveryAnnouncementMessage,
            [NotNull] Stream stream)
        {
            var encoder = new BinaryEncoder(stream, ServiceMessageContext, false);
            try
            {
                // Every announcement kind starts with these two fields, so they are written before
                // the type switch.
                encoder.WriteByte("AnnouncementType", uadpDiscoveryAnnouncementMessage.AnnouncementType);
                encoder.WriteUInt16("SequenceNumber", uadpDiscoveryAnnouncementMessage.SequenceNumber);

                // The first matching case wins. A subclass that matches none of the cases writes
                // nothing beyond the header.
                switch (uadpDiscoveryAnnouncementMessage)
                {
                    case UadpDataSetMetaDataAnnouncementMessage metaDataMessage:
                        {
                            encoder.WriteUInt16("DataSetWriterId", metaDataMessage.DataSetWriterId);
                            // The metadata is written as the standard DataSetMetaDataType
                            // structure, followed by its status code.
                            encoder.WriteEncodeable("MetaData", metaDataMessage.MetaData, typeof(DataSetMetaDataType));
                            encoder.WriteStatusCode("statusCode", metaDataMessage.StatusCode);
                            break;
                        }
                    case UadpDataSetWriterConfigurationAnnouncementMessage dataSetWriterConfigurationMessage:
                        {
                            var dataSetWriterIds = dataSetWriterConfigurationMessage.DataSetWriterIds; // uint16Array, empty is valid!
                            var statusCodes = dataSetWriterConfigurationMessage.StatusCodes; // StatusCodeArray

                            encoder.WriteUInt16Array("DataSetWriterIds", dataSetWriterIds); // uint16Array, empty allowed
                            // The writer configuration is encoded as a WriterGroupDataType
                            // structure, placed between the writer id array and the status code
                            // array.
                            encoder.WriteEncodeable("DataSetWriterConfig", dataSetWriterConfigurationMessage.DataSetWriterConfig,
                                typeof(WriterGroupDataType));
                            encoder.WriteStatusCodeArray("statusCodes", statusCodes); // StatusCodeArray
                            break;
                        }
                    case UadpServerEndpointsAnnouncementMessage serverEndpointsAnnouncementMessage:
                        {
                            // The endpoint collection is converted to an array before encoding;
                            // when the collection is null, the null-conditional operator passes
                            // null on instead.
                            encoder.WriteEncodeableArray("Endpoints",
                                serverEndpointsAnnouncementMessage.Endpoints?.ToArray(),
                                typeof(EndpointDescription));
                            encoder.WriteStatusCode("statusCode", serverEndpointsAnnouncementMessage.StatusCode);
                            break;
                        }
                    case UadpOpcUAApplicationInformationAnnouncementMessage applicationInformationAnnouncementMessage:
                        {
                            var applicationInformationType = applicationInformationAnnouncementMessage.ApplicationInformationType;
                            encoder.WriteUInt16("ApplicationInformationType", applicationInformationType);
                            // Only types 1 and 2 have further fields; any other value writes just
                            // the type number.
                            switch (applicationInformationType)
                            {
                                case 1:  // OPCUAServerInfoType
                                    {
                                        encoder.WriteEncodeable("ApplicationDescription", applicationInformationAnnouncementMessage.ApplicationDescription,
                                            typeof(ApplicationDescription));
                                        encoder.WriteStringArray("Capabilities", applicationInformationAnnouncementMessage.Capabilities);
                                        break;
                                    }
                                case 2:  // UADPConnectionStatusType
                                    {
                                        encoder.WriteBoolean("IsCyclic", applicationInformationAnnouncementMessage.IsCyclic);
                                        // The connection state is passed to WriteEnumerated, which
                                        // the binary encoder writes as a 32-bit integer.
                                        encoder.WriteEnumerated("PubSubState", applicationInformationAnnouncementMessage.Status);
                                        encoder.WriteDateTime("NextReportTime", applicationInformationAnnouncementMessage.NextReportTime);
                                        encoder.WriteDateTime("Timestamp", applicationInformationAnnouncementMessage.Timestamp);
                                        break;
                                    }
                            }
                            break;
                        }
                    case UadpPubSubConnectionConfigurationAnnouncementMessage pubSubConnectionConfigurationAnnouncementMessage:
                        {
                            // Connection configurations are written as an array of
                            // PubSubConfigurationDataType structures.
                            encoder.WriteEncodeableArray("PubSubConnections",
                                pubSubConnectionConfigurationAnnouncementMessage.PubSubConnections,
                                typeof(PubSubConfigurationDataType));
                            break;
                        }
                }
                return OperationResult.Success;
            }
            catch (Exception exception)
            {
                // As in the other formatters, expected encoder exceptions become failure results,
                // and the encoder is detached on every exit path.
                if (BinaryEncoderUtilities.IsExpectedException(exception))
                {
                    (exception as ServiceResultException)?.ImproveMessage();  // Seems to be useful
                    return ValueResult.Failure(exception);
                }

                throw;
            }
            finally
            {
                encoder.Detach();
            }
        }
    }
}
