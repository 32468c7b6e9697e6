using JetBrains.Annotations;
using BriviNex.EasyOpc.UA.Engine;
using BriviNex.EasyOpc.UA.Sdk.Extensions;
using BriviNex.EasyOpc.UA.Stack;

namespace BriviNex.EasyOpc.UA.Toolkit.ClientServer
{
    /// <summary>
    /// Information about the client session, normally used by the UA stack.
    /// </summary>
    internal class UAClientSessionInfo : UAStackSessionInfo
    {
        /// <summary />
        public UAClientSessionInfo(
            [NotNull] UAClientSessionBase clientSession)
        {
            // All values are copied from the SDK session at construction, so this object is a
            // snapshot and later changes to that session are not reflected.
            var sessionRecord = clientSession.GetSessionRecord();
            var sdkSession = sessionRecord.SdkSession;

            // Without an endpoint configuration the limit is reported as 0.
            EndpointMaximumByteStringLength = sdkSession.EndpointConfiguration?.MaxByteStringLength ?? 0;
            MaximumResponseMessageSize = sdkSession.MaxResponseMessageSize;
            MaximumRequestMessageSize = sdkSession.GetInternalMaxRequestMessageSize();

            TransportDataEncodingName = sdkSession.DataTransportEncodingName;

            ClientSession = clientSession;
            // The authentication token and session id together identify the SDK session; the
            // server nonce is the one from session creation.
            SdkAuthenticationToken = sdkSession.AuthenticationToken;
            SdkSessionId = sdkSession.SessionId;
            ServerNonceFromCreateSession = sdkSession.ServerNonceFromCreateSession;
        }

        /// <summary>
        /// The client session.
        /// </summary>
        [NotNull]
        public UAClientSessionBase ClientSession { get; }

        /// <summary />
        [NotNull]
        public UAEndpointDescriptor EndpointDescriptor => ClientSession.EndpointDescriptor;

        /// <summary>
        /// Authentication token part of the SDK session identification.
        /// </summary>
        [CanBeNull]
        public Opc.Ua.NodeId SdkAuthenticationToken { get; private set; }

        /// <summary>
        /// Session Id part of the SDK session identification.
        /// </summary>
        [CanBeNull]
        public Opc.Ua.NodeId SdkSessionId { get; private set; }

        /// <summary>
        /// Last Server Nonce assigned by the SDK when creating the session.
        /// </summary>
        [CanBeNull]
        public byte[] ServerNonceFromCreateSession { get; private set; }


        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }
    } // UAClientSessionInfo
} // BriviNex.EasyOpc.UA.Toolkit.ClientServer
