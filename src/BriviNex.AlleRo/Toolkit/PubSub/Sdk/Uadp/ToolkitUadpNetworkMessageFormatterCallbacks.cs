/*
 * Supplies writer-group security settings to the UADP network message formatter and obtains the
 * signing and encryption methods for sending. The signed and encrypted flags follow the group's
 * security mode by ordinal comparison. The security header is enabled for discovery messages
 * whatever the mode. Sender methods come from the security-methods provider, keyed by the group's
 * security group ID. A missing ID gives a failed result rather than a thrown exception. Key resets
 * are never forced.
 */
using Opc.Ua;

using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Security.KeyManagement.Internal;
using BriviNex.EasyOpc.UA.Engine;
using BriviNex.EasyOpc.UA.Sdk.PubSub.Uadp;

namespace BriviNex.EasyOpc.UA.Toolkit.PubSub.Sdk.Uadp;

// ----------------------------------------------------------------------------

internal class ToolkitUadpNetworkMessageFormatterCallbacks : IUadpNetworkMessageFormatterCallbacks
{
    public ToolkitUadpNetworkMessageFormatterCallbacks([NotNull] WriterGroupDataType writerGroupData,
        bool isForDiscoveryMessages, [NotNull] ISecurityMethodsProvider securityMethodsProvider)
    {
        IsForDiscoveryMessages = isForDiscoveryMessages;
        SecurityMethodsProvider = securityMethodsProvider;
        WriterGroupData = writerGroupData;
    }

    protected bool IsForDiscoveryMessages { get; }

    [NotNull]
    protected ISecurityMethodsProvider SecurityMethodsProvider { get; }

    [NotNull]
    protected WriterGroupDataType WriterGroupData { get; }

    /// <inheritdoc/>
    public virtual bool ForceKeyReset => false;

    /// <inheritdoc/>
    public virtual bool IsEncrypted => (int)WriterGroupData.SecurityMode >= (int)MessageSecurityMode.SignAndEncrypt;

    /// <inheritdoc/>
    public virtual bool IsSigned => (int)WriterGroupData.SecurityMode >= (int)MessageSecurityMode.Sign;

    /// <inheritdoc/>
    public virtual bool SecurityHeaderEnabled =>
        IsForDiscoveryMessages || WriterGroupData.SecurityMode != MessageSecurityMode.None;

    /// <inheritdoc/>
    public virtual ValueResult<SenderSecurityMethods> ObtainSenderSecurityMethods(long tick)
    {
        var securityGroupId = WriterGroupData.SecurityGroupId;
        var securityKeyServices = WriterGroupData.SecurityKeyServices;
        // Signing and encryption need a security group ID to locate keys. Without one, the failure
        // is returned for the formatter to handle.
        if (string.IsNullOrEmpty(securityGroupId))
        {
            var exception = new UAEngineException(26152,
                $"The UADP network message should be signed or encrypted before sending, but OPC UA PubSub security group ID is not configured in " +
                $"the the writer group '{WriterGroupData.Name}' with ID {WriterGroupData.WriterGroupId}. " +
                $"The security group ID is needed to sign messages and/or encrypt the message payload.");
            return ValueResult.Failure<SenderSecurityMethods>(exception);
        }

        return ObtainSenderSecurityMethods(securityKeyServices, securityGroupId, tick);
    }

    [NotNull]
    private ValueResult<SenderSecurityMethods> ObtainSenderSecurityMethods([ItemCanBeNull, NotNull] EndpointDescriptionCollection securityKeyServices,
        [NotNull] string securityGroupId, double tick)
    {
        // Keys are requested from the provider by security group ID and the caller's tick.
        return SecurityMethodsProvider.ObtainSenderSecurityMethods(securityGroupId, tick);
    }
}

// ----------------------------------------------------------------------------
