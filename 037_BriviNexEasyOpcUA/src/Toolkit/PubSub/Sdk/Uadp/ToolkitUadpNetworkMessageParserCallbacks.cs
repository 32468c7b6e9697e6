using System.Collections.Generic;
using System.Diagnostics;
using JetBrains.Annotations;

using Opc.Ua;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Security.KeyManagement.Internal;
using BriviNex.BaseLib.Text;
using BriviNex.EasyOpc.UA.Engine;
using BriviNex.EasyOpc.UA.Sdk;
using BriviNex.EasyOpc.UA.Sdk.Extensions;
using BriviNex.EasyOpc.UA.Sdk.PubSub;
using BriviNex.EasyOpc.UA.Sdk.PubSub.Uadp;

namespace BriviNex.EasyOpc.UA.Toolkit.PubSub.Sdk.Uadp;

/// <summary>
/// EasyOPC UA Toolkit implementation of <see cref="IUadpNetworkMessageParserCallbacks"/>.
/// </summary>
[DebuggerDisplay("{" + nameof(ToString) + "(),nq}")]
[PublicAPI]
internal class ToolkitUadpNetworkMessageParserCallbacks : IUadpNetworkMessageParserCallbacks
{
    /// <summary>
    /// Custom property 'AllowChunked' specifies whether chunked UADP network messages should be processed by
    /// reassembling them, or just simply skipped.
    /// </summary>
    public const string AllowChunkedPropertyName = "AllowChunked";

    /// <summary>
    /// Initializes a new instance of the <see cref="ToolkitUadpNetworkMessageParserCallbacks"/> class.
    /// </summary>
    /// <param name="dataTypeSchemaHeader"> Data type schema header.</param>
    /// <param name="readerGroupData">Reader group data.</param>
    /// <param name="dataSetReaderData">Dataset reader data.</param>
    /// <param name="uadpDataSetReaderMessageData">UADP dataset reader message data.</param>
    /// <param name="promotedFieldsFilter">Filter to determine what kind of promoted fields should be obtained
    /// from the network message.</param>
    /// <param name="securityMethodsProvider">Security methods provider.</param>
    /// <param name="securityKeyProviderControl">Security key provider control.</param>
    /// <param name="captureMode">Operates in the capture mode.</param>
    public ToolkitUadpNetworkMessageParserCallbacks([NotNull] DataTypeSchemaHeader dataTypeSchemaHeader,
        [NotNull] ReaderGroupDataType readerGroupData, [NotNull] DataSetReaderDataType dataSetReaderData,
        [NotNull] UadpDataSetReaderMessageDataType uadpDataSetReaderMessageData,
        [CanBeNull] [ElementsCanBeNull] KeyValuePairCollection promotedFieldsFilter,
        [NotNull] ISecurityMethodsProvider securityMethodsProvider,
        [NotNull] ISecurityKeyProviderControl securityKeyProviderControl, bool captureMode)
    {
        CaptureMode = captureMode;
        DataSetReaderData = dataSetReaderData;
        PromotedFieldsFilter = promotedFieldsFilter;
        ReaderGroupData = readerGroupData;
        SecurityKeyProviderControl = securityKeyProviderControl;
        SecurityMethodsProvider = securityMethodsProvider;
        UadpDataSetReaderMessageData = uadpDataSetReaderMessageData;

        var dataSetReaderPropertyMap = PropertyMap.Create(dataSetReaderData.DataSetReaderProperties,
            dataTypeSchemaHeader.Namespaces);
        // The property is read lazily on first use. A reader that does not set AllowChunked
        // reassembles chunks by default.
        _initializeAllowChunked = new Initialize<bool>(() =>
            dataSetReaderPropertyMap.GetBooleanValueWithDefault(PubSubNamespaceUri,
                AllowChunkedPropertyName, defaultValue: true));
    }

    /// <inheritdoc/>
    public bool AcceptChunked(byte networkMessageType)
    {
        return _initializeAllowChunked.Value;
    }

    /// <inheritdoc/>
    public bool AcceptDataSetWriterId(object publisherId, ushort writerGroupId, ushort dataSetWriterId)
    {
        // A configured writer ID of 0 acts as a wildcard that accepts any dataset writer.
        return (DataSetReaderData.DataSetWriterId == 0) || (dataSetWriterId == DataSetReaderData.DataSetWriterId);
    }


    /// <inheritdoc/>
    public virtual bool AcceptGroup(object publisherId, ushort writerGroupId, uint groupVersion,
        ushort networkMessageNumber)
    {
        // WriterGroupId
        if (DataSetReaderData.WriterGroupId != 0)
        {
            if (writerGroupId != DataSetReaderData.WriterGroupId)
                return false;
        }
        // GroupVersion
        if (UadpDataSetReaderMessageData.GroupVersion != 0)
        {
            if (groupVersion != UadpDataSetReaderMessageData.GroupVersion)
                return false;
        }
        // NetworkMessageNumber
        if (UadpDataSetReaderMessageData.NetworkMessageNumber != 0)
        {
            if (networkMessageNumber != UadpDataSetReaderMessageData.NetworkMessageNumber)
                return false;
        }
        return true;
    }

    /// <inheritdoc/>
    public virtual bool AcceptNetworkMessageType(byte networkMessageType)
    {
        // Only dataset and discovery messages are accepted; every other type is rejected.
        return networkMessageType switch
        {
            (byte)UadpNetworkMessageType.DataSetMessage => true,
            (byte)UadpNetworkMessageType.Discovery => true,
            _ => false,
        };
    }

    /// <inheritdoc/>
    public virtual bool AcceptPromotedFields(object publisherId, ushort writerGroupId, uint groupVersion,
        DataSetMetaDataType dataSetMetaData, Dictionary<ushort, object?>? fieldValues)
    {
        // Absence either of the filter or the results cannot clash.
        if ((PromotedFieldsFilter is null) || (fieldValues is null))
            return true;

        // Go over all ED-based filter items.
        foreach (var filterItem in PromotedFieldsFilter)
        {
            var filterItemKey = filterItem.Key;
            // Only keys in namespace 0 name fields; keys that are null or in another namespace are
            // ignored.
            if ((filterItemKey is not null) && (filterItemKey.NamespaceIndex == 0))
            {
                var fieldName = filterItemKey.Name ?? string.Empty;
                var fieldIndex = -1;
                // Figure out field index. We can use:
                // - an actual field name in the dataset meta-data;
                // - "Index<NN>" where NN is decimal and can have leading zeroes, e.g., "Index7" or "Index07";
                if (dataSetMetaData is not null)
                {
                    for (var fieldMetaDataIndex = 0; fieldMetaDataIndex < dataSetMetaData.Fields.Count;
                        fieldMetaDataIndex++)
                    {
                        if (dataSetMetaData.Fields[fieldMetaDataIndex]?.Name == fieldName)
                        {
                            fieldIndex = fieldMetaDataIndex;
                            break;
                        }
                    }
                }
                // A match on the metadata name wins. Otherwise an "Index<NN>" form is tried, so
                // "Index07" means field 7. A key that resolves neither way is skipped and never
                // rejects the message.
                if ((fieldIndex >= 0) || IndexedNameUtilities.TryParseIndexFromName(fieldName, out fieldIndex))
                {
                    // Check field index in range.
                    if ((fieldIndex > ushort.MaxValue) ||
                        !fieldValues.TryGetValue((ushort)fieldIndex, out var fieldValue))
                    {
                        // Leave the task of comparing against null (but present) value, and comparison against
                        // different type (e.g., string var. uint) to the filter processing stage.
                        return true;
                    }

                    // Equals is used so that values of different boxed types count as a mismatch,
                    // and only an exact value match lets the next filter item be checked.
                    if (!Equals(fieldValue, filterItem.Value))
                        // The field is present, but the value does not match the filter; we can ignore the
                        // promoted values altogether.
                        return false;
                }
            }
        }
        return true;
    }

    /// <inheritdoc/>
    public virtual bool AcceptSecurity(object publisherId, bool signed, bool encrypted)
    {
        // This maps the wrapping to a level: plain is 1, signed only is 2, and signed plus
        // encrypted is 3. Comparing it with the numeric security mode accepts any message that is
        // wrapped at least as strongly as required. For example, a signed message (2) passes a
        // Sign requirement but not SignAndEncrypt.
        var payloadWrapperLevel = signed ? (encrypted ? 3 : 2) : 1;
        var expectedSecurityMode = DataSetReaderData.GetEffectiveSecurityMode(ReaderGroupData);
        return payloadWrapperLevel >= (int)expectedSecurityMode;
    }

    /// <inheritdoc/>
    public virtual void ForceKeyReset(object publisherId, ushort writerGroupId, ushort dataSetWriterId,
        bool state, uint securityTokenId)
    {
        var securityGroupId = DataSetReaderData.GetEffectiveSecurityGroupId(ReaderGroupData);
        // Without a security group ID there is no key to reset, so the request is dropped. The
        // result of the reset is also discarded, so failures are never reported to the caller.
        if (securityGroupId.IsNullOrEmpty())
        {
            // No "succeeded" view of this anyway, we should just fail silently. It seems meaningless to go any
            // further, just to notify implementers of this interface (who are supposed to know the dataset reader
            // context) that there is a key reset condition.
            return;
        }
        _ = SecurityKeyProviderControl.ForceKeyReset(securityGroupId, state, securityTokenId).Succeeded;
    }

    /// <inheritdoc/>
    public virtual ValueResult<ReceiverSecurityMethods> ObtainReceiverSecurityMethods(object origin,
        object publisherId, ushort writerGroupId, ushort dataSetWriterId, uint securityTokenId)
    {
        var securityGroupId = DataSetReaderData.GetEffectiveSecurityGroupId(ReaderGroupData);
        var securityKeyServices = DataSetReaderData.GetEffectiveSecurityKeyServices(ReaderGroupData);
        // A signed or encrypted message cannot be verified without a group ID, so this fails with
        // a descriptive error instead of looking up keys.
        if (securityGroupId.IsNullOrEmpty())
        {
            // Unfortunately, we cannot know whether all messages were signed/encrypted.
            return ValueResult.Failure<ReceiverSecurityMethods>(new UAEngineException(25151,
                $"The received UADP network message (origin \"{origin}\", publisher ID {publisherId}, writer group ID {writerGroupId}, dataset writer ID {dataSetWriterId}) is signed or encrypted, but OPC UA PubSub security group ID is not configured in the dataset reader '{DataSetReaderData.Name}' or reader group '{ReaderGroupData.Name}'. " +
                $"The security group ID is needed to verify the message signatures and/or decrypt the message payload."));
        }
        var result = ObtainReceiverSecurityMethods(securityKeyServices, securityGroupId, securityTokenId);
        if (!result.Succeeded)
        {
            // Publisher and writer identifiers are added to the provider's error so the failing
            // stream can be told apart.
            result.Exception!.AddDetail($"Publisher ID {PubSubUtilities.FormatPublisherId(publisherId)}, writer group ID {writerGroupId}, dataset writer ID {dataSetWriterId}.");
        }
        return result;
    }

    /// <inheritdoc/>
    public bool ShouldDecryptData(object publisherId, ushort writerGroupId, ushort dataSetWriterId)
    {
        // Outside capture mode, decryption is always attempted. In capture mode it happens only
        // when the configured mode requires encryption, so messages can still be captured without
        // keys.
        if (!CaptureMode)
            return true;
        return DataSetReaderData.GetEffectiveSecurityMode(ReaderGroupData) >= MessageSecurityMode.SignAndEncrypt;
    }

    /// <inheritdoc/>
    public bool ShouldParsePayload(object publisherId, ushort writerGroupId, ushort dataSetWriterId)
    {
        return true;
    }

    /// <inheritdoc/>
    public virtual bool ShouldParsePromotedFields(object publisherId, ushort writerGroupId, uint groupVersion)
    {
        // Promoted fields are never parsed here, so AcceptPromotedFields only sees values when a
        // subclass overrides this.
        return false;
    }

    /// <inheritdoc/>
    public bool ShouldVerifySignature(object publisherId, ushort writerGroupId, ushort dataSetWriterId)
    {
        // This follows the same capture-mode rule as decryption, but with Sign as the threshold.
        if (!CaptureMode)
            return true;
        return DataSetReaderData.GetEffectiveSecurityMode(ReaderGroupData) >= MessageSecurityMode.Sign;
    }

    /// <inheritdoc/>
    public override string ToString()
    {
        return ReaderGroupData.Name + "/" + DataSetReaderData.Name;
    }

    /// <summary>
    /// Operates in the capture mode.
    /// </summary>
    /// <remarks>
    /// This actually means that the "effective" security mode will be ignored. This is needed so that capturing
    /// of disconnected messages from an OPC UA network (where all receivers do not, necessarily, have the appropriate
    /// key yet) can be done in a meaningful way.
    /// </remarks>
    protected bool CaptureMode { get; }

    /// <summary>The dataset reader corresponding to this context.</summary>
    [NotNull]
    protected DataSetReaderDataType DataSetReaderData { get; }

    /// <summary>
    /// Filter to determine what kind of promoted fields should be obtained from the network message.
    /// (KeyValuePairCollection of Key = target QualifiedName (NamespaceIndex = 0, Name = field name), Value = expected value.
    /// </summary>
    [CanBeNull]
    [ElementsCanBeNull]
    protected KeyValuePairCollection? PromotedFieldsFilter { get; }

    /// <summary>The reader group corresponding to this context.</summary>
    [NotNull]
    protected ReaderGroupDataType ReaderGroupData { get; }

    /// <summary>Security key provider control.</summary>
    [NotNull]
    protected ISecurityKeyProviderControl SecurityKeyProviderControl { get; }

    /// <summary>Security methods provider.</summary>
    [NotNull]
    protected ISecurityMethodsProvider SecurityMethodsProvider { get; }

    /// <summary>UADP dataset reader message data.</summary>
    [NotNull]
    protected UadpDataSetReaderMessageDataType UadpDataSetReaderMessageData { get; }

    [NotNull]
    private ValueResult<ReceiverSecurityMethods> ObtainReceiverSecurityMethods([ElementsCanBeNull] [NotNull] EndpointDescriptionCollection securityKeyServices,
        [NotNull] string securityGroupId, uint securityTokenId)
    {
        // GetSecurityMethods
        return SecurityMethodsProvider.ObtainReceiverSecurityMethods(securityGroupId, securityTokenId);
    }

    private const string PubSubNamespaceUri = "http://vendor.example/OpcUA/PubSub";

    [NotNull]
    private readonly Initialize<bool> _initializeAllowChunked;
}
