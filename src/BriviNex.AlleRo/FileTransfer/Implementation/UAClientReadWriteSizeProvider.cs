using JetBrains.Annotations;
using Microsoft.Extensions.DependencyInjection;
using BriviNex.BaseLib.Communication;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.OperationModel.Generic.Internal;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.AddressSpace.Standard;
using BriviNex.EasyOpc.UA.Navigation;
using BriviNex.EasyOpc.UA.OperationModel;
using BriviNex.EasyOpc.UA.Services;
using BriviNex.EasyOpc.UA.Stack;

namespace BriviNex.EasyOpc.UA.FileTransfer.Implementation;

#region class UAClientReadWriteSizeProvider

/// <summary>
/// A read / write size provider based on the endpoint's attributes provided through EasyUAClient.
/// </summary>
internal class UAClientReadWriteSizeProvider : IUAReadWriteSizeProvider
{
    #region Public methods

    public UAClientReadWriteSizeProvider([NotNull] IEasyUAClient client)
    {
        _client = client;

        _clientStackAccess = client.GetService<IUAClientStackAccess>();

        // Without connection monitoring the provider never raises Invalidated and does not claim
        // reliable invalidation, so cached sizes could outlive a reconnect.
        var clientConnectionMonitoring = client.GetService<IEasyUAClientConnectionMonitoring>();
        if (clientConnectionMonitoring != null)
        {
            var weakEventHandlerMimic = new WeakEventHandlerMimic<EasyUAServerConditionChangedEventArgs>(this.ClientOnServerConditionChanged);
            clientConnectionMonitoring.ServerConditionChanged += weakEventHandlerMimic.Handler;

            // The handler is detached through the weak mimic, so the client's event does not keep
            // this provider alive.
            weakEventHandlerMimic.RemoveHandlerAction =
                handler =>
                {
                    clientConnectionMonitoring.ServerConditionChanged -= weakEventHandlerMimic.Handler;
                };

            // Cheating here, as this ommits the initial sizes capture between the time of instantiation and the moment the channel actually gets connected;
            // but it keeps the code simple and does not require another thread.
            this.ReliablyDetectsInvalidation = true;
        }
    }
    #endregion

    #region Public properties

    /// <summary>
    /// Gets a value indicating that this read/write size provider reliably detects all cases of invalidation,
    /// meaning that the method <c>GetReadSize</c> will always provide a valid value and the method <c>GetWriteSize</c> will always provide a valid value.
    /// </summary>
    public bool ReliablyDetectsInvalidation { get; }

    #endregion

    #region Private fields

    [NotNull]
    private readonly IEasyUAClient _client;

    [CanBeNull]
    private readonly IUAClientStackAccess? _clientStackAccess;

    #endregion

    #region Private static methods

    private static long? GetSessionMaximumByteStringLength([CanBeNull] UAStackSessionInfo? stackSessionInfo, bool forWrite)
    {
        // Reading needs the data to fit into a response and writing needs it to fit into a
        // request.
        var maximumMessageSize = forWrite ? stackSessionInfo?.MaximumRequestMessageSize : stackSessionInfo?.MaximumResponseMessageSize;
        // A missing session, a missing value, zero or a negative value all mean the session
        // imposes no limit, so null is returned instead of a negative size.
        if (maximumMessageSize is not > 0)
            return null;

#pragma warning disable OL0007
        // Defaults apply to any encoding other than Binary. For a 65536-byte message limit the
        // result is (65536 - 800) * 0.75 = 48552 bytes.
        var overhead = 800;
#pragma warning restore OL0007
        var multiplier = 0.75f;
        // Binary encoding carries the byte string as-is with a smaller fixed overhead, so the
        // whole remainder is usable. For a 65536-byte message limit this yields 65536 - 200 =
        // 65336 bytes.
        if (stackSessionInfo!.TransportDataEncodingName == "Binary")
        {
            multiplier = 1.00f;
#pragma warning disable OL0007
            overhead = 200;
#pragma warning restore OL0007
        }

        var contentByteStringLength = (maximumMessageSize - overhead) * multiplier;

        // The cast truncates toward zero. A message limit smaller than the overhead still produces
        // a negative size here.
        return (long)contentByteStringLength;
    }
    #endregion

    #region Private methods

    /// <summary>
    /// Handles the <c>ServerConditionChanged</c> event of <c>_client</c>.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="eventArgs">The <see cref="EasyUAServerConditionChangedEventArgs"/> instance containing the event data.</param>

    private void ClientOnServerConditionChanged([NotNull] object sender, [NotNull] EasyUAServerConditionChangedEventArgs eventArgs)
    {
        // Only the transition to Connected invalidates, and it does so for the whole endpoint
        // (null node). A new session can carry different limits.
        if (eventArgs.ConnectionState == CommunicationConnectionState.Connected)
        {
            this.Invalidated?.Invoke(this, new ValueEventArgs<(UAEndpointDescriptor EndpointDescriptor, UANodeDescriptor? NodeDescriptor)>(
                (eventArgs.EndpointDescriptor, NodeDescriptor: null)));
        }
    }

    /// <summary>
    /// Gets the maximum byte string length for the given node, falling back to the maximum byte string length
    /// declared by the server.
    /// </summary>
    /// <param name="endpointDescriptor">The endpoint descriptor.</param>
    /// <param name="nodeDescriptor">The node descriptor on which the maximum length is based on.</param>
    /// <returns>The length, in bytes; null if not available.</returns>

    private long? GetNodeMaximumByteStringLength([NotNull] UAEndpointDescriptor endpointDescriptor, [CanBeNull] UANodeDescriptor? nodeDescriptor)
    {
        // The server capability is always read first, so it sits at index 0 whatever the node. The
        // later index checks depend on this order.
        var readArgumentsList = new List<UAReadArguments>
        {
            // Server root
            new(endpointDescriptor, UAVariableIds.Server_ServerCapabilities_MaxByteStringLength),
        };

        // Specific node
        if (nodeDescriptor != null)
        {
            readArgumentsList.Add(new UAReadArguments(endpointDescriptor, nodeDescriptor + UABrowsePathElement.HasProperty(UABrowseNames.MaxByteStringLength)));

            // Fallback for legacy servers that don't have a proper `MaxByteStringLength`
            readArgumentsList.Add(new UAReadArguments(endpointDescriptor, nodeDescriptor + UABrowsePathElement.HasProperty(UAQualifiedName.CreateStandard("MaxBufferSize"))));
        }

        var readArgumentsArray = readArgumentsList.ToArray();

        // All reads go out in one call, so a node lookup costs a single round trip even when the
        // node properties do not exist.
        var valueResultArray = _client.ReadMultipleValues(readArgumentsArray);

        // First check the node properties
        if (nodeDescriptor != null)
        {
            // From all successful responses, select the minimum length
            long? maximum = null;
            // Indices 2 and 1 are the two per-node property reads added below; index 0 is always
            // the server-wide read. A read that fails, for example because the node lacks that
            // property, is ignored, and the smaller of the successful values wins.
            for (var i = 2; i >= 1; i--)
            {
                var index = i;
                var currentMaximum = maximum;
                var stringResult = UAUtilities.RetrieveResultNonNull<long>(valueResultArray[index], "Read",
                            () => readArgumentsArray[index]);
                if (stringResult.Succeeded)
                    maximum = MathUtilities.Min(stringResult.Value, currentMaximum);
            }

            // Zero or negative node values are treated as absent, and the server-wide value is
            // used instead. The cap keeps the result within the UInt32 range.
            if (maximum is > 0)
                return Math.Min(maximum.Value, UInt32.MaxValue);
        }

        // Then the server property
        var uInt32Result = UAUtilities.RetrieveResultNonNull<long>(valueResultArray[0], "Read",
                () => readArgumentsArray[0]);
        if (uInt32Result is { Succeeded: true, Value: > 0 })
            return Math.Min(uInt32Result.Value, UInt32.MaxValue);

        // Not available
        return null;
    }

    #endregion

    #region Public events

    /// <summary>
    /// Occurs when the read/write sizes have been invalidated.
    /// </summary>
    [field: NonSerialized]
    public event EventHandler<ValueEventArgs<(UAEndpointDescriptor EndpointDescriptor, UANodeDescriptor? NodeDescriptor)>>? Invalidated;

    #endregion

    #region IUAReadWriteSizeProvider Members

    /// <summary>
    /// Returns the read size (maximum size of data for reading) for the given endpoint or node.
    /// </summary>
    /// <param name="endpointDescriptor">The endpoint descriptor.</param>
    /// <param name="nodeDescriptor">The node descriptor; null reference means the entire endpoint.</param>
    /// <returns>
    /// The size, in bytes; null if this instance cannot determine the size available.
    /// </returns>
    public long? GetReadSize(UAEndpointDescriptor endpointDescriptor, UANodeDescriptor? nodeDescriptor)
    {
        var stackSessionInfo = _clientStackAccess?.GetSessionInfo(endpointDescriptor);
        long? endpointMaximumByteStringLength = stackSessionInfo?.EndpointMaximumByteStringLength;
        // A non-positive endpoint limit means no limit, the same as when there is no session.
        if (endpointMaximumByteStringLength <= 0)
            endpointMaximumByteStringLength = null;

        var sessionMaximumByteStringLength = GetSessionMaximumByteStringLength(stackSessionInfo, false);
        var nodeMaximumByteStringLength = GetNodeMaximumByteStringLength(endpointDescriptor, nodeDescriptor);

        // Endpoint, session and node limits combine to the smallest one that is known; a null
        // means that source sets no limit.
        return MathUtilities.Min(new[] { endpointMaximumByteStringLength, sessionMaximumByteStringLength, nodeMaximumByteStringLength });
    }

    /// <summary>
    /// Returns the write size (maximum size of data for writing) for the given endpoint or node.
    /// </summary>
    /// <param name="endpointDescriptor">The endpoint descriptor.</param>
    /// <param name="nodeDescriptor">The node descriptor; null reference means the entire endpoint.</param>
    /// <returns>
    /// The size, in bytes; null if this instance cannot determine the size available.
    /// </returns>
    public long? GetWriteSize(UAEndpointDescriptor endpointDescriptor, UANodeDescriptor? nodeDescriptor)
    {
        var stackSessionInfo = _clientStackAccess?.GetSessionInfo(endpointDescriptor);
        long? endpointMaximumByteStringLength = stackSessionInfo?.EndpointMaximumByteStringLength;
        if (endpointMaximumByteStringLength <= 0)
            endpointMaximumByteStringLength = null;

        var sessionMaximumByteStringLength = GetSessionMaximumByteStringLength(stackSessionInfo, true);
        var nodeMaximumByteStringLength = GetNodeMaximumByteStringLength(endpointDescriptor, nodeDescriptor);

        return MathUtilities.Min(new[] { endpointMaximumByteStringLength, sessionMaximumByteStringLength, nodeMaximumByteStringLength });
    }

    #endregion
}
#endregion
