/*
 * Shared, stateless parser callbacks for receiving discovery traffic. Only UADP discovery network
 * messages are accepted, while chunked messages and every dataset writer ID are rejected. Every
 * group, security combination and promoted-field set passes. Signatures are verified but payloads
 * are not decrypted, promoted fields are not parsed, and key reset requests are ignored. Callers
 * use the single Instance because the constructor is protected.
 */
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Security.KeyManagement.Internal;
using BriviNex.EasyOpc.UA.Sdk.PubSub.Uadp;
using BriviNex.BaseLib.Security.KeyManagement.Implementation;

namespace BriviNex.EasyOpc.UA.Toolkit.PubSub.Sdk.Uadp;

// ----------------------------------------------------------------------------

internal class ToolkitDiscoveryUadpNetworkMessageParserCallbacks : IUadpNetworkMessageParserCallbacks
{
    protected ToolkitDiscoveryUadpNetworkMessageParserCallbacks()
    {
    }

    /// <inheritdoc/>
    public bool AcceptChunked(byte networkMessageType)
    {
        // Discovery messages are currently not chunked
        return false;
    }

    /// <inheritdoc/>
    public bool AcceptDataSetWriterId(object? publisherId, ushort writerGroupId, ushort dataSetWriterId)
    {
        // Every dataset writer ID is rejected, so no dataset message passes writer filtering with
        // these callbacks.
        return false;
    }

    /// <inheritdoc/>
    public bool AcceptGroup(object? publisherId, ushort writerGroupId, uint groupVersion, ushort networkMessageNumber)
    {
        return true;
    }

    /// <inheritdoc/>
    public bool AcceptNetworkMessageType(byte networkMessageType)
    {
        // Dataset messages and every other type are rejected here, unlike the data-plane
        // callbacks.
        return networkMessageType == UadpNetworkMessageType.Discovery;
    }

    /// <inheritdoc/>
    public virtual bool AcceptPromotedFields(object? publisherId, ushort writerGroupId, uint groupVersion,
        Opc.Ua.DataSetMetaDataType? dataSetMetaData, Dictionary<ushort, object?>? fieldValues)
    {
        return true;
    }

    /// <inheritdoc/>
    public bool AcceptSecurity(object? publisherId, bool signed, bool encrypted)
    {
        // Unsigned, signed and encrypted discovery messages are all accepted.
        return true;
    }

    /// <inheritdoc/>
    public void ForceKeyReset(object? publisherId, ushort writerGroupId, ushort dataSetWriterId,
        bool state, uint securityTokenId)
    {
    }

    /// <inheritdoc/>
    public BriviNex.BaseLib.OperationModel.Generic.ValueResult<ReceiverSecurityMethods>
        ObtainReceiverSecurityMethods(object? origin, object? publisherId, ushort writerGroupId,
        ushort dataSetWriterId, uint securityTokenId)
    {
        throw new NotImplementedException().SetErrorId("BriviNex.{74BF3D27}");
    }

    /// <inheritdoc/>
    public bool ShouldDecryptData(object? publisherId, ushort writerGroupId, ushort dataSetWriterId)
    {
        // We do not decrypt discovery messages
        return false;
    }

    /// <inheritdoc/>
    public bool ShouldParsePayload(object? publisherId, ushort writerGroupId, ushort dataSetWriterId)
    {
        return true;
    }

    /// <inheritdoc/>
    public virtual bool ShouldParsePromotedFields(object? publisherId, ushort writerGroupId, uint groupVersion)
    {
        return false;
    }

    /// <inheritdoc/>
    public bool ShouldVerifySignature(object? publisherId, ushort writerGroupId, ushort dataSetWriterId)
    {
        // Signatures on discovery messages are checked even though their payloads are not
        // decrypted.
        return true;
    }
    /// <summary>
    /// Single shared instance. The class holds no state.
    /// </summary>
    [NotNull]
    public static readonly ToolkitDiscoveryUadpNetworkMessageParserCallbacks Instance =
        new ToolkitDiscoveryUadpNetworkMessageParserCallbacks();
}

// ----------------------------------------------------------------------------
