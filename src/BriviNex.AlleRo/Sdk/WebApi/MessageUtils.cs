/*
 * Converts OPC UA service messages to and from JSON streams, which may be gzip-compressed and may
 * be wrapped in an envelope holding a service id and a body. Decode accepts a known compression
 * flag; when none is given, it buffers the input and checks for the gzip magic bytes. Encode
 * writes JSON into a memory stream and compresses it on request. Compress and Decompress return
 * memory streams rewound to position 0, ready for reading.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Threading.Tasks;
using JetBrains.Annotations;
using Opc.Ua;
using Opc.Ua2;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.EasyOpc.UA.Sdk.WebApi
{
    internal static class MessageUtils
    {
        [NotNull]
        public static async Task<IEncodeable> Decode<TMessage>(
            [NotNull] IServiceMessageContext serviceMessageContext,
            [NotNull] Stream stream, bool? compressed = null, bool envelopeExpected = false)
            where TMessage : IEncodeable
        {
            var jsonStream = stream;
            // With no flag, the whole input is copied to memory so the first two bytes can be
            // inspected and the position rewound; 0x1f 0x8b is the gzip header. If the first byte
            // differs, the second is not read, and the position is reset to 0 in both branches.
            if (!compressed.HasValue)
            {
                jsonStream = new MemoryStream();
                await stream.CopyToAsync(jsonStream);
                jsonStream.Position = 0;
                if (jsonStream.ReadByte() == 0x1f && jsonStream.ReadByte() == 0x8b)
                {
                    jsonStream.Position = 0;
                    jsonStream = await Decompress(jsonStream);
                }
                else
                    jsonStream.Position = 0;
            }
            else
            {
                if (compressed.Value)
                    jsonStream = await Decompress(stream);
            }
            using var reader = new StreamReader(jsonStream);

            var readAllText = await reader.ReadToEndAsync();
            using var decoder = new JsonDecoder3(readAllText, serviceMessageContext);
            decoder.UpdateNamespaceTable = true;
            var serviceMessageEnvelope = new ServiceMessageEnvelope();
            // In envelope mode the message type comes from ServiceId through the context's
            // factory, falling back to TMessage when the id is unknown. So the returned body may
            // be of a different type than TMessage.
            if (envelopeExpected)
            {
                serviceMessageEnvelope.ServiceId = decoder.ReadExpandedNodeId("ServiceId");
                serviceMessageEnvelope.LocaleIds = decoder.ReadStringArray("LocaleIds");
                var systemType = serviceMessageContext.Factory.GetSystemType(serviceMessageEnvelope.ServiceId) ?? typeof(TMessage);
                serviceMessageEnvelope.Body = decoder.ReadEncodeable("Body", systemType);
                return serviceMessageEnvelope.Body;
            }

            // Without an envelope, TMessage is created through its public parameterless
            // constructor and fills itself from the decoder.
            var message = Activator.CreateInstance(typeof(TMessage)) as IEncodeable;
            message.Decode(decoder);
            return message;
        }

        [NotNull]
        public static async Task<MemoryStream> Encode<TMessage>(
            [NotNull] IServiceMessageContext serviceMessageContext,
            [NotNull] TMessage message, bool compress = false, bool withEnvelope = false)
            where TMessage : IEncodeable
        {
            var encoderStream = new MemoryStream();
            using (var encoder = new JsonEncoder2(serviceMessageContext, default(JsonEncodingType), false,
                       encoderStream, true, 1024))
            {
                if (withEnvelope)
                {
                    encoder.WriteExpandedNodeId("ServiceId", message.TypeId);
                    encoder.WriteEncodeable("Body", message, null);
                }
                else
                {
                    message.Encode(encoder);
                }

                encoder.Close();
                // Rewinding here makes the returned stream, or the input to Compress, readable
                // from its start.
                encoderStream.Position = 0;
            }

            if (compress)
            {
                return await Compress(encoderStream);
            }

            return encoderStream;
        }

        [NotNull]
        [Throws(typeof(IOException))]
        [Throws(typeof(InvalidDataException))]
        private static async Task<MemoryStream> Compress([NotNull] Stream stream)
        {
            var memoryStream = new MemoryStream();
            // leaveOpen true keeps memoryStream usable after the gzip stream closes, and closing
            // it writes the final gzip block before the rewind.
            using var gzipStream = new GZipStream(memoryStream, CompressionMode.Compress, true);
            await stream.CopyToAsync(gzipStream);
            gzipStream.Close();
            memoryStream.Position = 0;
            return memoryStream;
        }

        [NotNull]
        [Throws(typeof(IOException))]
        [Throws(typeof(InvalidDataException))]
        private static async Task<MemoryStream> Decompress([NotNull] Stream stream)
        {
            // Without leaveOpen, disposing the gzip stream at method end also disposes the input
            // stream; decompression starts at the input's current position.
            using var gzipStream = new GZipStream(stream, CompressionMode.Decompress);
            var memoryStream = new MemoryStream();
            await gzipStream.CopyToAsync(memoryStream);
            memoryStream.Position = 0;
            return memoryStream;
        }
    }
}
