/*
 * Sends OPC UA service requests as JSON over HTTP POST. MessageUtils encodes a request into HTTP
 * content, which is posted to the base URI plus a path. The response content is decoded back with
 * the same message context and is gzip-decompressed when the response says so. Requests always go
 * out uncompressed, because CompressRequests returns false.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using JetBrains.Annotations;
using Opc.Ua;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.EasyOpc.UA.Sdk.WebApi
{
    internal class DynamicWebApiClient : WebApiClient
    {
        public DynamicWebApiClient([NotNull] HttpClient httpClient, [NotNull] string baseRequestUriString)
            : base(Check.PassThroughNonNull(httpClient, nameof(httpClient)),
                Check.PassThroughNonNull(baseRequestUriString, nameof(baseRequestUriString)))
        {
        }

        private static bool IsResponseCompressed([NotNull] HttpContent httpContent)
        {
            // All Content-Encoding values are joined with commas, and the result must be exactly
            // gzip, ignoring case and outer spaces. So [gzip] gives true, while [gzip, br] becomes
            // gzip,br and gives false.
            if (httpContent.Headers.TryGetValues("Content-Encoding", out var contentEncodings) &&
                string.Join(",", contentEncodings).Trim().Equals("gzip", StringComparison.InvariantCultureIgnoreCase))
            {
                return true;
            }

            return false;
        }

        public override async Task<Opc.Ua.ReadResponse> Read(Opc.Ua.ReadRequest readRequest)
        {
            // Posts to the path read, relative to the base URI.
            return await PostAsync<Opc.Ua.ReadRequest, Opc.Ua.ReadResponse>("read", readRequest);
        }


        #region Private properties

        private bool CompressRequests
        {
            get { return false; }
        }

        #endregion

        #region Private methods

        [NotNull]
        private async Task<TMessage> Decode<TMessage>([NotNull] IServiceMessageContext sdkServiceMessageContext, [NotNull] HttpContent httpContent)
            where TMessage : IEncodeable
        {
            var content = await httpContent.ReadAsStreamAsync();
            // Passing the header's verdict as a known bool stops MessageUtils.Decode from
            // buffering the stream to sniff for gzip bytes.
            return (TMessage)await MessageUtils.Decode<TMessage>(sdkServiceMessageContext, content, IsResponseCompressed(httpContent));
        }

        [NotNull]
        private async Task<HttpContent> Encode<TMessage>([NotNull] IServiceMessageContext sdkServiceMessageContext,
            [NotNull] TMessage message) where TMessage : IEncodeable
        {
            var compressed = CompressRequests;
            var streamContent = new StreamContent(await MessageUtils.Encode(sdkServiceMessageContext, message, compressed));
            streamContent.Headers.Add("Content-Type", "application/json");
            // Content-Encoding is sent only when the body really is compressed, which keeps the
            // header and the body consistent.
            if(compressed)
                streamContent.Headers.Add("Content-Encoding", "gzip");
            return streamContent;
        }

        [NotNull]
        private async Task<HttpContent> PostAsync([NotNull] string path, [NotNull] HttpContent requestHttpContent)
        {
            // This is plain concatenation with no separator, so the base must end in a slash: base
            // api/ and path read give api/read.
            var requestUriString = BaseRequestUriString + path;
            var responseMessage = await HttpClient.PostAsync(requestUriString, requestHttpContent);
            // Any non-success status throws HttpRequestException, and the response body is then
            // not read.
            if (! responseMessage.IsSuccessStatusCode)
                throw new HttpRequestException("Unexpected error sending !!TODO: WebApi/*request.GetType().Name*/.", null);
            return responseMessage.Content;
        }


        [NotNull]
        private async Task<TResponseMessage> PostAsync<TRequestMessage, TResponseMessage>([NotNull] string path, [NotNull] TRequestMessage requestMessage)
            where TRequestMessage : IEncodeable
            where TResponseMessage : IEncodeable
        {
            // A fresh context is made for each call and shared by the encode and decode steps of
            // this one exchange.
            IServiceMessageContext serviceMessageContext = new ServiceMessageContext((ITelemetryContext)null);
            var requestHttpContent = await Encode(serviceMessageContext, requestMessage);
            var responseHttpContent = await PostAsync(path, requestHttpContent);
            return await Decode<TResponseMessage>(serviceMessageContext, responseHttpContent);
        }
        #endregion

    }
}
