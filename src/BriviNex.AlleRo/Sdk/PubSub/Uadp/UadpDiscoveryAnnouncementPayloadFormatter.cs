/*
 * Writes the message data of a UADP discovery announcement through an OPC UA BinaryEncoder: first
 * the announcement type byte and the sequence number, then the fields chosen by the message's
 * runtime subtype. The subtypes handled are dataset metadata, writer configuration, server
 * endpoints, application information and connection configuration, and a message of any other type
 * gets only the two common fields. Expected encoder exceptions are turned into a failure result
 * while others propagate, and the encoder is detached from the stream afterwards.
 */
using System;
using System.IO;
using JetBrains.Annotations;
using Opc.Ua;
using BriviNex.BaseLib.OperationModel;
using BriviNex.EasyOpc.UA.Sdk.Extensions;
using BriviNex.EasyOpc.UA.Sdk.Utilities;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub.Uadp;

internal class UadpDiscoveryAnnouncementPayloadFormatter : MessageFormatter
{
    [NotNull]
    public OperationResult Format([NotNull] UadpDiscoveryAnnouncementMessage uadpDiscoveryAnnouncementMessage, [NotNull] Stream stream)
    {
        var binaryEncoder = new BinaryEncoder(stream, ServiceMessageContext, false);

        try
        {
            {
                // MessageData
                binaryEncoder.WriteByte("AnnouncementType", uadpDiscoveryAnnouncementMessage.AnnouncementType);
                binaryEncoder.WriteUInt16("SequenceNumber", uadpDiscoveryAnnouncementMessage.SequenceNumber);

                // Each case writes its fields in a fixed order, and a reader must follow that
                // order because the binary encoding carries no field names.
                switch (uadpDiscoveryAnnouncementMessage)
                {
                    case UadpDataSetMetaDataAnnouncementMessage dataSetMetaDataAnnouncementMessage:
                        binaryEncoder.WriteUInt16("DataSetWriterId", dataSetMetaDataAnnouncementMessage.DataSetWriterId);
                        binaryEncoder.WriteEncodeable("MetaData", dataSetMetaDataAnnouncementMessage.MetaData, typeof(DataSetMetaDataType));
                        binaryEncoder.WriteStatusCode("statusCode", dataSetMetaDataAnnouncementMessage.StatusCode);
                        break;

                    case UadpDataSetWriterConfigurationAnnouncementMessage dataSetWriterConfigurationAnnouncementMessage:
                        var dataSetWriterIds = dataSetWriterConfigurationAnnouncementMessage.DataSetWriterIds;
                        var statusCodes = dataSetWriterConfigurationAnnouncementMessage.StatusCodes;

                        // The writer ids and status codes are written as separate arrays, with the
                        // writer group configuration between them.
                        binaryEncoder.WriteUInt16Array("DataSetWriterIds", dataSetWriterIds);
                        binaryEncoder.WriteEncodeable("DataSetWriterConfig", dataSetWriterConfigurationAnnouncementMessage.DataSetWriterConfig, typeof(WriterGroupDataType));
                        binaryEncoder.WriteStatusCodeArray("statusCodes", statusCodes);
                        break;

                    case UadpServerEndpointsAnnouncementMessage serverEndpointsAnnouncementMessage:
                        // A null Endpoints list is passed on as a null array instead of failing on
                        // ToArray.
                        binaryEncoder.WriteEncodeableArray("Endpoints", serverEndpointsAnnouncementMessage.Endpoints?.ToArray(), typeof(EndpointDescription));
                        binaryEncoder.WriteStatusCode("statusCode", serverEndpointsAnnouncementMessage.StatusCode);
                        break;

                    case UadpOpcUAApplicationInformationAnnouncementMessage uadpOpcUaApplicationInformationAnnouncementMessage:
                        // Write ApplicationInformationType as inline / non-extensible enumeration.
                        var applicationInformationType = uadpOpcUaApplicationInformationAnnouncementMessage.ApplicationInformationType;
                        binaryEncoder.WriteUInt16("ApplicationInformationType", applicationInformationType);

                        // Type 1 adds the application description and capabilities, and type 2
                        // adds the cyclic flag, the state and two times; any other value writes
                        // only the type number.
                        switch (applicationInformationType)
                        {
                            case 1:
                                binaryEncoder.WriteEncodeable("ApplicationDescription", uadpOpcUaApplicationInformationAnnouncementMessage.ApplicationDescription, typeof(ApplicationDescription));
                                binaryEncoder.WriteStringArray("Capabilities", uadpOpcUaApplicationInformationAnnouncementMessage.Capabilities);
                                break;
                        
                            case 2:
                                binaryEncoder.WriteBoolean("IsCyclic", uadpOpcUaApplicationInformationAnnouncementMessage.IsCyclic);
                                // Status is cast to Enum so that WriteEnumerated can encode it.
                                binaryEncoder.WriteEnumerated("PubSubState", (Enum)uadpOpcUaApplicationInformationAnnouncementMessage.Status);
                                binaryEncoder.WriteDateTime("NextReportTime", uadpOpcUaApplicationInformationAnnouncementMessage.NextReportTime);
                                binaryEncoder.WriteDateTime("Timestamp", uadpOpcUaApplicationInformationAnnouncementMessage.Timestamp);
                                break;
                        }
                        break;

                    case UadpPubSubConnectionConfigurationAnnouncementMessage uadpPubSubConnectionConfigurationAnnouncementMessage:
                        binaryEncoder.WriteEncodeableArray("PubSubConnections", uadpPubSubConnectionConfigurationAnnouncementMessage.PubSubConnections, typeof(PubSubConfigurationDataType));
                        break;
                }
                
            }

            return OperationResult.Success;
        }
        catch (Exception exception)
        {
            // A failure returned for an expected encoder exception leaves in the stream whatever
            // was written before the exception.
            if (BinaryEncoderUtilities.IsExpectedException(exception))
            {
                if (exception is ServiceResultException serviceResultException)
                    serviceResultException.ImproveMessage();
                return ValueResult.Failure(exception);
            }

            throw;
        }
        finally
        {
            binaryEncoder.Detach();
        }
    }
}
