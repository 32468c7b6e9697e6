/*
 * Decodes a UADP discovery response payload whose layout is chosen by the response type byte from
 * the network message header. Type 1 yields publisher endpoints, type 2 metadata for one
 * DataSetWriter, and type 3 a writer group configuration with one status code per writer. Each
 * ends in a success result. An unknown type, a count mismatch or an expected decoding exception
 * ends in a failure result with code -1.
 */
using System;
using System.IO;

using JetBrains.Annotations;

using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Portable;
using BriviNex.EasyOpc.UA.Sdk.Utilities;

using Opc.Ua;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub.MessageMappings.Uadp
{
	internal class UadpDiscoveryResponsePayloadParser
	{
		[NotNull]
		public ValueResult<UadpDiscoveryResponseMessage> Parse(byte responseType, [NotNull] Stream stream)
		{
			var dataDecoder = new BinaryDecoder(stream, this.ServiceMessageContext);
			try
			{
				switch (responseType)
				{
					case 1:
						// Fields are read in wire order: the endpoint array first, then the status
						// code.
						var endpointDescriptions = (EndpointDescription[]) dataDecoder.ReadEncodeableArray(string.Empty, typeof (EndpointDescription));
						var statusCode = dataDecoder.ReadStatusCode(null);
						var result = ValueResult.Success((UadpDiscoveryResponseMessage) new UadpPublisherEndpointsMessage(
							(EndpointDescriptionCollection) endpointDescriptions,
							statusCode));
						return result;

					case 2:
						// Writer id, then the metadata structure, then the status code; changing
						// this order misreads the stream.
						var dataSetWriterId = dataDecoder.ReadUInt16(null);
						var dataSetMetadata = (DataSetMetaDataType) dataDecoder.ReadEncodeable(string.Empty, typeof (DataSetMetaDataType));
						statusCode = dataDecoder.ReadStatusCode(null);
						result = ValueResult.Success((UadpDiscoveryResponseMessage) new UadpDataSetMetaDataMessage(
							dataSetWriterId,
							dataSetMetadata,
							statusCode));
						return result;

					case 3:
						// A null array from the decoder becomes an empty collection, so the count
						// check never sees null; if both arrays are null, 0 equals 0 and the check
						// passes.
						var dataSetWriterIds = dataDecoder.ReadUInt16Array(null) ?? new UInt16Collection();
						var writerGroupDataType = (WriterGroupDataType) dataDecoder.ReadEncodeable(string.Empty, typeof (WriterGroupDataType));
						var statusCodes = dataDecoder.ReadStatusCodeArray(null) ?? new StatusCodeCollection();
						// The status code at each index belongs to the writer id at the same
						// index, so the counts must match; for example, 3 ids with 2 codes fails
						// without building a message.
						if (statusCodes.Count != dataSetWriterIds.Count)
						{
							return ValueResult.Failure<UadpDiscoveryResponseMessage>(
								new CustomException($"The size of the StatusCodes array ({statusCodes.Count}) does not match the size of the DataSetWriterIds array ({dataSetWriterIds.Count}) in UADP DataSetWriter configuration message."),
								-1);
						}
						result = ValueResult.Success((UadpDiscoveryResponseMessage)new UadpDataSetWriterConfigurationMessage(
							dataSetWriterIds,
							writerGroupDataType,
							statusCodes));
						return result;

					default:
						// For any other value, such as 0 or 4, nothing is read from the stream.
						result = ValueResult.Failure<UadpDiscoveryResponseMessage>(new CustomException($"Unknown response type ({responseType}) in UADP discovery response header."), -1);
						return result;
				}
			}
			catch (Exception exception)
			{
				// Expected decoding exceptions become a failure result with code -1; others are
				// rethrown.
				if (exception.IsExpectedException())
				{
					return ValueResult.Failure<UadpDiscoveryResponseMessage>(exception, -1);
				}

				throw;
			}
		}

		[NotNull]
		protected ServiceMessageContext ServiceMessageContext { get; } = new ServiceMessageContext();
	}
}
