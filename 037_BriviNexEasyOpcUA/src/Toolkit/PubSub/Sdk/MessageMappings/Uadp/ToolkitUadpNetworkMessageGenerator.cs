/*
 * Feeds the base UADP network message generator with header, size and security settings drawn from
 * a PubSub connection, one writer group and a security methods provider. Most values are read from
 * the configuration on each access. The minimum message size is worked out once, on first use,
 * from the connection address. Format failures from this generator and from its DataSet payload
 * generator both end in ReportFormattingError.
 */
using System;
using JetBrains.Annotations;
using Opc.Ua;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Utilities;
using BriviNex.EasyOpc.UA.Sdk.PubSub.Configuration;
using BriviNex.EasyOpc.UA.Sdk.PubSub.Security;

namespace BriviNex.EasyOpc.UA.Toolkit.PubSub.Sdk.MessageMappings.Uadp;

internal class ToolkitUadpNetworkMessageGenerator : BriviNex.EasyOpc.UA.Sdk.PubSub.MessageMappings.Uadp.UadpNetworkMessageGenerator
{
    #region Initialization

    public ToolkitUadpNetworkMessageGenerator(
        [NotNull] PubSubConnectionDataType pubSubConnectionData,
        [NotNull] WriterGroupDataType writerGroupData,
        [NotNull] ISecurityMethodsProvider securityMethodsProvider)
    {
        this.PubSubConnectionData = pubSubConnectionData;
        this.SecurityMethodsProvider = securityMethodsProvider;
        this.WriterGroupData = writerGroupData;
        // Deferred so that the address is resolved only when MinNetworkMessageSize is first read,
        // and then only once; later reads reuse the cached value.
        _lazyMinNetworkMessageSize = new Lazy<uint>(this.GetMinNetworkMessageSize);
    }

    #endregion

    #region Overridden members

    public override uint GroupVersion => WriterGroupMessageData.GroupVersion;
    public override uint MaxNetworkMessageSize => WriterGroupData.MaxNetworkMessageSize;
    public override uint MinNetworkMessageSize => _lazyMinNetworkMessageSize.Value;

    public override UadpNetworkMessageContentMask NetworkMessageContentMask =>
        (UadpNetworkMessageContentMask)WriterGroupMessageData.NetworkMessageContentMask;

    /// <summary>
    /// The publisher id is the raw value held in the connection's Variant, so its .NET type follows
    /// the configured value.
    /// </summary>
    public override object PublisherId => PubSubConnectionData.PublisherId.Value;

    [NotNull]
    public ISecurityMethodsProvider SecurityMethodsProvider { get; }

    public override ushort WriterGroupId => WriterGroupData.WriterGroupId;
    /// <summary>
    /// A key reset is never requested by this generator.
    /// </summary>
    public override bool ForceKeyReset => false;

    /// <summary>
    /// MessageSecurityMode values are ordered None, Sign, SignAndEncrypt. SignAndEncrypt therefore
    /// makes the group both signed and encrypted, and Sign makes it signed only.
    /// </summary>
    public override bool IsEncrypted => WriterGroupData.SecurityMode >= MessageSecurityMode.SignAndEncrypt;
    public override bool IsSigned => WriterGroupData.SecurityMode >= MessageSecurityMode.Sign;
    public override bool SecurityEnabled => WriterGroupData.SecurityMode != MessageSecurityMode.None;
    #endregion

    #region Private members

    [NotNull]
    protected PubSubConnectionDataType PubSubConnectionData { get; }

    [NotNull]
    protected WriterGroupDataType WriterGroupData { get; }

    [NotNull]
    protected UadpWriterGroupMessageDataType WriterGroupMessageData =>
        (UadpWriterGroupMessageDataType)WriterGroupData.MessageSettings?.Body
        ?? new UadpWriterGroupMessageDataType();

    protected override void OnFormatFailure(OperationResult operationResult)
    {
        base.OnFormatFailure(operationResult);
        this.ReportFormattingError(this, operationResult);
    }

    /// <summary>
    /// Called by this class's failure hook and by ToolkitUadpDataSetPayloadGenerator.
    /// </summary>
    internal void ReportFormattingError(
        [NotNull] object source,
        [NotNull] OperationResult operationResult)
    {
    }

    private uint GetMinNetworkMessageSize()
    {
        var networkAddressUriResolveResult = PubSubConfiguration.GetNetworkInterfaceAndUriStringFromNetworkAddress(
            PubSubConnectionData.Address,
            $"{nameof(PubSubConnectionDataType)}.{nameof(PubSubConnectionDataType.Address)}");

        // A resolved address whose URI string, Item2 of the result, has the opc.eth scheme under
        // the relaxed comparison sets the minimum to 46 bytes. A failed resolution or any other
        // scheme keeps the base value.
        return networkAddressUriResolveResult.Succeeded
            && UriUtilities.RelaxedHasScheme(networkAddressUriResolveResult.Value.Item2, "opc.eth")
            ? 46u
            : base.MinNetworkMessageSize;
    }

    [NotNull]
    private ValueResult<SenderSecurityMethods> ObtainSenderSecurityMethods(
        [NotNull] EndpointDescriptionCollection securityKeyServices,
        [NotNull] string securityGroupId,
        uint securityTokenId) =>
        this.SecurityMethodsProvider.ObtainSenderSecurityMethods(securityGroupId, securityTokenId);

    [NotNull]
    private readonly Lazy<uint> _lazyMinNetworkMessageSize;

    #endregion

}
