/*
 * Filters and secures incoming UADP network messages for one dataset reader in its reader group.
 * The parser calls the Accept methods to decide whether a message's type, group, writer, security
 * level and promoted-field values match the reader's configuration. It calls the Should methods to
 * decide how much of the message to verify, decrypt and parse. A configured ID or version of zero
 * acts as a wildcard. Capture mode lets every message type through and ties signature checks and
 * decryption to the effective security mode. Keys come from the security-methods provider by
 * security group ID, and key resets go to the key-provider control.
 */
using Opc.Ua;

using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Security.KeyManagement.Internal;
using BriviNex.EasyOpc.UA.Engine;
using BriviNex.EasyOpc.UA.PubSub;
using BriviNex.EasyOpc.UA.Sdk;
using BriviNex.EasyOpc.UA.Sdk.Extensions;
using BriviNex.EasyOpc.UA.Sdk.PubSub.Uadp;
using BriviNex.BaseLib.Security.KeyManagement.Implementation;

namespace BriviNex.EasyOpc.UA.Toolkit.PubSub.Sdk.Uadp;

// ----------------------------------------------------------------------------

internal class ToolkitDataPlaneUadpNetworkMessageParserCallbacks : IUadpNetworkMessageParserCallbacks
{
    /// <summary>
    /// Resolves the chunking permission on first use, so the reader's property map is read at most
    /// once, on the first AcceptChunked call.
    /// </summary>
    [NotNull]
    private readonly Initialize<bool> _initializeAllowChunked;

    public ToolkitDataPlaneUadpNetworkMessageParserCallbacks([NotNull] DataTypeSchemaHeader dataTypeSchemaHeader,
        [NotNull] ReaderGroupDataType readerGroupData, [NotNull] DataSetReaderDataType dataSetReaderData,
        [NotNull] UadpDataSetReaderMessageDataType uadpDataSetReaderMessageData,
        [CanBeNull, ItemCanBeNull] KeyValuePairCollection promotedFieldsFilter,
        [NotNull] ISecurityMethodsProvider securityMethodsProvider, [NotNull] ISecurityKeyProviderControl securityKeyProviderControl,
        bool captureMode)
    {
        CaptureMode = captureMode;
        DataSetReaderData = dataSetReaderData;
        PromotedFieldsFilter = promotedFieldsFilter;
        ReaderGroupData = readerGroupData;
        SecurityKeyProviderControl = securityKeyProviderControl;
        SecurityMethodsProvider = securityMethodsProvider;
        UadpDataSetReaderMessageData = uadpDataSetReaderMessageData;

        // Built once from the reader's properties, with namespace indexes resolved against the
        // schema header's namespaces, then captured by the lazy initializer below.
        var dataSetReaderPropertyMap = PropertyMap.Create(dataSetReaderData.DataSetReaderProperties, dataTypeSchemaHeader.Namespaces);

        _initializeAllowChunked = new(() =>
        {
            const string propertyName = AllowChunkedPropertyName;
            // Chunked messages are accepted unless the reader's properties say otherwise.
            const bool defaultValue = true;

            return dataSetReaderPropertyMap.GetBooleanValueWithDefault("http://brivinex.com/OpcUA/PubSub", propertyName, defaultValue);
        });
    }

    public const string AllowChunkedPropertyName = "AllowChunked";

    /// <inheritdoc/>
    public bool AcceptChunked(byte networkMessageType)
    {
        // The message type is not consulted, so every type gets the same answer.
        return _initializeAllowChunked.Value;
    }

    /// <inheritdoc/>
    public bool AcceptDataSetWriterId(object? publisherId, ushort writerGroupId, ushort dataSetWriterId)
    {
        // Zero in the configuration accepts any writer. For example, a configured 5 accepts only
        // writer 5, while a configured 0 accepts both 5 and 7.
        return DataSetReaderData.DataSetWriterId == 0 || dataSetWriterId == DataSetReaderData.DataSetWriterId;
    }

    /// <inheritdoc/>
    public virtual bool AcceptGroup(object? publisherId, ushort writerGroupId, uint groupVersion, ushort networkMessageNumber)
    {
        // Each of the three checks is skipped when its configured value is zero. For example, with
        // WriterGroupId 0 and GroupVersion 3, a message from group 9 with version 3 passes, but
        // version 4 is rejected.
        if (DataSetReaderData.WriterGroupId != 0 && writerGroupId != DataSetReaderData.WriterGroupId)
            return false;

        if (UadpDataSetReaderMessageData.GroupVersion != 0 && groupVersion != UadpDataSetReaderMessageData.GroupVersion)
            return false;

        if (UadpDataSetReaderMessageData.NetworkMessageNumber != 0 && networkMessageNumber != UadpDataSetReaderMessageData.NetworkMessageNumber)
            return false;

        return true;
    }

    /// <inheritdoc/>
    public virtual bool AcceptNetworkMessageType(byte networkMessageType)
    {
        // Capture mode accepts every type, including types other than dataset and discovery
        // messages.
        if (CaptureMode)
            return true;

        switch (networkMessageType)
        {
            case UadpNetworkMessageType.DataSetMessage:
            case UadpNetworkMessageType.Discovery:
                return true;
            default:
                return false;
        }
    }

    /// <inheritdoc/>
    public virtual bool AcceptPromotedFields(object? publisherId, ushort writerGroupId, uint groupVersion,
        DataSetMetaDataType? dataSetMetaData, Dictionary<ushort, object?>? fieldValues)
    {
        // Without a filter or without decoded field values, there is nothing to compare, so the
        // message is accepted.
        if (PromotedFieldsFilter == null || fieldValues == null)
            return true;

        foreach (var pair in PromotedFieldsFilter)
        {
            var filterQualifiedName = pair.Key;
            // Only filter entries with namespace index 0 take part. Null keys and other namespaces
            // are ignored.
            if (filterQualifiedName != null && filterQualifiedName.NamespaceIndex == 0)
            {
                var filterName = filterQualifiedName.Name ?? string.Empty;

                // The filter name is first matched against the metadata field names, and the first
                // match wins. Failing that, it is parsed as an index by TryParseIndexFromName.
                var fieldIndex = -1;
                if (dataSetMetaData != null)
                {
                    for (var i = 0; i < dataSetMetaData.Fields!.Count; i++)
                    {
                        if (dataSetMetaData.Fields[i]?.Name == filterName)
                        {
                            fieldIndex = i;
                            break;
                        }
                    }
                }

                if (fieldIndex >= 0 || BriviNex.BaseLib.Text.IndexedNameUtilities.TryParseIndexFromName(filterName, out fieldIndex))
                {
                    // If the index is beyond the ushort range or the field has no decoded value,
                    // the whole check accepts at once and skips the remaining filter entries.
                    if (fieldIndex > ushort.MaxValue || !fieldValues.TryGetValue((ushort)fieldIndex, out var value))
                        return true;

                    // The static object.Equals treats two nulls as equal and otherwise compares by
                    // value through the boxed field's Equals. One mismatch rejects the message.
                    if (!Equals(value, pair.Value))
                        return false;
                }
            }
        }

        return true;
    }

    /// <inheritdoc/>
    public virtual bool AcceptSecurity(object? publisherId, bool signed, bool encrypted)
    {
        // Encrypted without signed maps to None. The comparison relies on MessageSecurityMode
        // ordering None < Sign < SignAndEncrypt. For example, with effective mode Sign, a
        // signed-only message gives Sign >= Sign and is accepted, while an unsigned one is
        // rejected.
        var securityModeOrdinal = signed ?
            (encrypted ? (int)MessageSecurityMode.SignAndEncrypt : (int)MessageSecurityMode.Sign) :
            (int)MessageSecurityMode.None;
        // Minimum mode as derived by GetEffectiveSecurityMode from the reader together with its
        // reader group.
        var minSecurityModeOrdinal = (int)DataSetReaderData.GetEffectiveSecurityMode(ReaderGroupData);
        return securityModeOrdinal >= minSecurityModeOrdinal;
    }

    /// <inheritdoc/>
    public virtual void ForceKeyReset(object? publisherId, ushort writerGroupId, ushort dataSetWriterId, bool state, uint securityTokenId)
    {
        var securityGroupId = DataSetReaderData.GetEffectiveSecurityGroupId(ReaderGroupData);
        // Without a security group ID there are no keys to reset, so the request is dropped.
        if (string.IsNullOrEmpty(securityGroupId))
            return;

        // The reset outcome is discarded, so a failed reset is not reported to the parser.
        _ = SecurityKeyProviderControl.ForceKeyReset(securityGroupId, state, securityTokenId).Succeeded;
    }

    /// <inheritdoc/>
    public virtual ValueResult<ReceiverSecurityMethods> ObtainReceiverSecurityMethods(object? origin,
        object? publisherId, ushort writerGroupId, ushort dataSetWriterId, uint securityTokenId)
    {
        var securityGroupId = DataSetReaderData.GetEffectiveSecurityGroupId(ReaderGroupData);
        var securityKeyServices = DataSetReaderData.GetEffectiveSecurityKeyServices(ReaderGroupData);
        // Reported as a failed result carrying an exception, not thrown, so the parser decides how
        // to handle the unreadable message.
        if (string.IsNullOrEmpty(securityGroupId))
        {
            var exception = new UAEngineException(25151,
                $"The received UADP network message (origin \"{origin}\", publisher ID {publisherId}, writer group ID {writerGroupId}, " +
                $"dataset writer ID {dataSetWriterId}) is signed or encrypted, but OPC UA PubSub security group ID is not configured in " +
                $"the dataset reader '{DataSetReaderData.Name}' or reader group '{ReaderGroupData.Name}'. " +
                $"The security group ID is needed to verify the message signatures and/or decrypt the message payload.");
            return ValueResult.Failure<ReceiverSecurityMethods>(exception);
        }

        var result = ObtainReceiverSecurityMethods(securityKeyServices, securityGroupId, securityTokenId);
        if (!result.Succeeded)
        {
            // Adds the publisher, writer group and dataset writer IDs to the failure so it can be
            // traced to the message's source.
            result.Exception.AddDetail(
                $"Publisher ID {UAPubSubUtilities.FormatInternalPublisherId(publisherId)}, writer group ID {writerGroupId}, dataset writer ID {dataSetWriterId}.");
        }
        return result;
    }

    /// <inheritdoc/>
    public bool ShouldDecryptData(object? publisherId, ushort writerGroupId, ushort dataSetWriterId)
    {
        // Outside capture mode, data is always decrypted. In capture mode it is decrypted only
        // when the effective mode is at least SignAndEncrypt.
        if (!CaptureMode)
            return true;

        return (int)(DataSetReaderData.GetEffectiveSecurityMode(ReaderGroupData)) >= (int)MessageSecurityMode.SignAndEncrypt;
    }

    /// <inheritdoc/>
    public bool ShouldParsePayload(object? publisherId, ushort writerGroupId, ushort dataSetWriterId)
    {
        // The payload is parsed for every writer.
        return true;
    }

    /// <inheritdoc/>
    public virtual bool ShouldParsePromotedFields(object? publisherId, ushort writerGroupId, uint groupVersion)
    {
        // Both branches return false, so the parser is told not to parse promoted fields in either
        // mode.
        if (CaptureMode)
            return false;

        return false;
    }

    /// <inheritdoc/>
    public bool ShouldVerifySignature(object? publisherId, ushort writerGroupId, ushort dataSetWriterId)
    {
        // Outside capture mode, signatures are always verified. In capture mode they are verified
        // only when the effective mode is at least Sign.
        if (!CaptureMode)
            return true;

        return (int)(DataSetReaderData.GetEffectiveSecurityMode(ReaderGroupData)) >= (int)MessageSecurityMode.Sign;
    }

    /// <summary>
    /// Looks up receiver methods from the provider by security group ID and the message's security
    /// token ID.
    /// </summary>
    [NotNull]
    private ValueResult<ReceiverSecurityMethods> ObtainReceiverSecurityMethods([ItemCanBeNull, NotNull] EndpointDescriptionCollection securityKeyServices,
        [NotNull] string securityGroupId, uint securityTokenId)
    {
        return SecurityMethodsProvider.ObtainReceiverSecurityMethods(securityGroupId, securityTokenId);
    }

    /// <inheritdoc />
    [MustUseReturnValue]
    public override string ToString()
    {
        // Identifies the callbacks as "reader group name, dataset reader name".
        return ReaderGroupData.Name + ", " + DataSetReaderData.Name;
    }

    /// <summary>
    /// When set, AcceptNetworkMessageType, ShouldDecryptData and ShouldVerifySignature relax their
    /// checks as described above.
    /// </summary>
    protected bool CaptureMode { get; }

    [NotNull]
    protected DataSetReaderDataType DataSetReaderData { get; }

    // Values can be null.
    [CanBeNull, ItemCanBeNull]
    protected KeyValuePairCollection? PromotedFieldsFilter { get; }

    [NotNull]
    protected ReaderGroupDataType ReaderGroupData { get; }

    [NotNull]
    protected ISecurityKeyProviderControl SecurityKeyProviderControl { get; }

    [NotNull]
    protected ISecurityMethodsProvider SecurityMethodsProvider { get; }

    [NotNull]
    protected UadpDataSetReaderMessageDataType UadpDataSetReaderMessageData { get; }
}

// ----------------------------------------------------------------------------
