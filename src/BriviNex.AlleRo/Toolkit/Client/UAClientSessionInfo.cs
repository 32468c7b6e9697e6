using Opc.Ua;
using Opc.Ua.Client;
using UA = BriviNex.EasyOpc.UA;

using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.EasyOpc.UA.Stack;
using BriviNex.EasyOpc.UA.Toolkit.Sdk;
using BriviNex.EasyOpc.UA.Sdk.Extensions;

namespace BriviNex.EasyOpc.UA.Toolkit.Client;

/// <summary>
/// Contains debug or diagnostic information about the client session.
/// </summary>
/// <seealso cref="UAClientSessionBase.GetClientSessionInfo"/>
internal class UAClientSessionInfo : UAStackSessionInfo
{
    /// <summary>
    /// Creates the object with given property values.
    /// </summary>
    /// <param name="clientSession">The OPC client session this information refers to.</param>
    public UAClientSessionInfo([NotNull] UAClientSessionBase clientSession)
    {
        // Trivial assignments
        ClientSession = clientSession;
    }

    /// <summary>
    /// Creates the object with given property values.
    /// </summary>
    /// <param name="clientSession">The OPC client session this information refers to.</param>
    /// <param name="toolkitSession">The toolkit session it refers to.</param>
    public UAClientSessionInfo([NotNull] UAClientSessionBase clientSession, [NotNull] ToolkitSession toolkitSession)
        : this(Check.PassThroughNonNull(clientSession, nameof(clientSession)))
    {
        // Basic properties
        EndpointMaximumByteStringLength = toolkitSession.EndpointConfiguration?.MaxByteStringLength ?? 0;
        // The SDK sizes are widened to long, so the diagnostic values keep their full range.
        MaximumResponseMessageSize = (long)toolkitSession.MaxResponseMessageSize;
        MaximumRequestMessageSize = (long)toolkitSession.GetInternalMaxRequestMessageSize();
        TransportDataEncodingName = toolkitSession.DataTransportEncodingName;

        // Other SDK-сonfigured properties
        SdkAuthenticationToken = toolkitSession.AuthenticationToken;
        // The SDK session identity and nonce are copied as they are at construction time and do
        // not track later reconnects.
        SdkSessionId = toolkitSession.SessionId;
        ServerNonceFromCreateSession = toolkitSession.ServerNonceFromCreateSession;
    }

    /// <summary>
    /// The client session this information refers to.
    /// </summary>
    [NotNull]
    public UAClientSessionBase ClientSession { get; }

    /// <summary>
    /// Describes the endpoint of the OPC server.
    /// </summary>
    [NotNull]
    public UAEndpointDescriptor EndpointDescriptor => ClientSession.EndpointDescriptor;

    /// <summary>
    /// Null when the SDK session has no authentication token yet, for example before activation.
    /// </summary>
    [CanBeNull]
    public NodeId SdkAuthenticationToken { get; private set; }

    /// <summary>
    /// Null until the SDK session has been created on the server.
    /// </summary>
    [CanBeNull]
    public NodeId SdkSessionId { get; private set; }

    /// <summary>
    /// Null or empty when the server returned no nonce from CreateSession.
    /// </summary>
    [CanBeNull]
    public byte[] ServerNonceFromCreateSession { get; private set; }

    // Object Invariant
    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }
}
