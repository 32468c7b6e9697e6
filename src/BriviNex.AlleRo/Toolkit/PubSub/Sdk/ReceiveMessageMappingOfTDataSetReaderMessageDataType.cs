/*
 * Binds the receive side of a message mapping to one concrete reader message-settings type,
 * `TDataSetReaderMessageDataType`. Each public `IReceiveMessageMapping` entry point checks its
 * arguments and requires an attached transport, meaning `TransportStarted` has run and
 * `TransportStopping` has not. It then pulls the typed settings out of the dataset reader's
 * `MessageSettings` and hands them to the matching abstract protected overload that a subclass
 * implements. Settings are found either directly as the body or inside a
 * `MultiValuedDataSetReaderMessageDataType` container. Extraction problems come back as a failed
 * `ValueResult` rather than an exception.
 */
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using Opc.Ua;
using BriviNex.BaseLib.Collections.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Portable;
using BriviNex.EasyOpc.UA.Sdk;
using BriviNex.EasyOpc.UA.Sdk.PubSub;
using BriviNex.EasyOpc.UA.Sdk.PubSub.DataTypes;
using BriviNex.BaseLib.Timing;
using BriviNex.EasyOpc.UA.Sdk.Utilities;

namespace BriviNex.EasyOpc.UA.Toolkit.PubSub.Sdk;

/// <summary>
/// Base implementation of the receive message mapping.
/// </summary>
/// <typeparam name="TDataSetReaderMessageDataType"></typeparam>
[CLSCompliant(false)]
[ComVisible(false)]
public abstract class ReceiveMessageMapping<TDataSetReaderMessageDataType> : ReceiveMessageMapping, IReceiveMessageMapping
    where TDataSetReaderMessageDataType : DataSetReaderMessageDataType
{
    /// <summary>
    /// Constructor.
    /// </summary>
    protected ReceiveMessageMapping([NotNull] ITiming timing, [NotNull] ISystemClock systemClock)
        : base(Always.PassThroughNonNull(timing, nameof(timing)), Always.PassThroughNonNull(systemClock, nameof(systemClock)))
    {
    }

    #region Abstract methods

    /// <summary>
    /// Creates a data-plane network message processor (optionally used for audit purposes only).
    /// Implementations should override the expected type parameter of "dataSetReaderMessageData"
    /// </summary>
    /// <param name="readerGroupData"></param>
    /// <param name="dataSetReaderData"></param>
    /// <param name="dataSetReaderMessageData"></param>
    /// <param name="promotedFieldsFilter"></param>
    /// <param name="captureMode"></param>
    /// <returns>The network message processor.</returns>
    [NotNull]
    protected abstract ValueResult<INetworkMessageProcessor> CreateDataPlaneNetworkMessageProcessor(
        [NotNull] ReaderGroupDataType readerGroupData, [NotNull] DataSetReaderDataType dataSetReaderData,
        [NotNull] TDataSetReaderMessageDataType dataSetReaderMessageData,
        [CanBeNull, ItemCanBeNull] KeyValuePairCollection? promotedFieldsFilter, bool captureMode);

    /// <summary>
    /// Creates a discovery network message processor.
    /// Implementations should override the expected type parameter of "dataSetReaderMessageData"
    /// </summary>
    /// <param name="readerGroupData"></param>
    /// <param name="dataSetReaderData"></param>
    /// <param name="dataSetReaderMessageData"></param>
    /// <returns>The network message processor.</returns>
    [NotNull]
    protected abstract ValueResult<INetworkMessageProcessor> CreateDiscoveryNetworkMessageProcessor(
        [NotNull] ReaderGroupDataType readerGroupData, [NotNull] DataSetReaderDataType dataSetReaderData,
        [NotNull] TDataSetReaderMessageDataType dataSetReaderMessageData);

    #endregion

    #region Private methods

    /// <summary>
    /// Extracts the dataset reader message data.
    /// </summary>
    /// <param name="dataSetReaderData"></param>
    /// <returns></returns>
    [NotNull]
    private static ValueResult<TDataSetReaderMessageDataType> GetDataSetReaderMessageData(
        [NotNull] DataSetReaderDataType dataSetReaderData)
    {
        // Each branch below either assigns this variable or returns a failure, so it is always set
        // when the method reaches the final return.
        TDataSetReaderMessageDataType messageData;
        // The null-conditional means a null `MessageSettings` fails this pattern and takes the
        // else branch, as does any body that is not the multi-valued container.
        if (dataSetReaderData.MessageSettings?.Body is MultiValuedDataSetReaderMessageDataType multiValuedMessageData)
        {
            // Traditional subscriptions use the MultiValuedDataSetReaderMessageDataType container.
            if (multiValuedMessageData is TDataSetReaderMessageDataType typedSubscriptionMessageData)
            {
                // When the container object is itself an instance of the requested type, it is
                // used whole instead of being searched for a matching element.
                messageData = typedSubscriptionMessageData;
            }
            else
            {
                // General multi-valued subscription settings. Extract the settings for this publish and subscribe transport.
                TDataSetReaderMessageDataType? typedSubscriptionMessageData2 =
                    multiValuedMessageData.ElementList.FirstOfTypeOrDefault<TDataSetReaderMessageDataType>();
                // A null here means the container gave no element usable as this mapping's
                // settings type, so a processor cannot be built.
                if (typedSubscriptionMessageData2 is null)
                {
                    // The message reports the element count so a mismatch can be diagnosed. For
                    // example, a container holding 2 elements, neither of the expected type, fails
                    // with "There are 2 element message settings."
                    return ValueResult.Failure<TDataSetReaderMessageDataType>(
                        new CustomException(
                            $"The multi-valued message settings in dataset reader data '{dataSetReaderData.Name}' does not contain settings of the expected type, \"{typeof(TDataSetReaderMessageDataType)}\". There are {multiValuedMessageData.ElementList.Count} element message settings.")
                        .SetErrorId("BriviNex.{E6A4BC47}"));
                }

                // The element taken from the container becomes the settings for this mapping.
                messageData = typedSubscriptionMessageData2;
            }
        }
        else
        {
            // "Simple single-valued settings" use ExtensionObject directly as a body.
            ValueResult<TDataSetReaderMessageDataType> messageDataResult =
                dataSetReaderData.MessageSettings.GetBodyNotNull<TDataSetReaderMessageDataType>(
                    "DataSetReaderDataType.MessageSettings");
            // The failure is rewrapped into the same result type, keeping its error, so callers
            // only ever test `Succeeded`.
            if (!messageDataResult.Succeeded)
                return ValueResult.FromFailed<TDataSetReaderMessageDataType>(messageDataResult);
            // Only read after the success check, so the value is the extracted settings object.
            messageData = messageDataResult.Value;
        }

        // All three successful paths converge here with the typed settings.
        return ValueResult.Success(messageData);
    }

    #endregion

    #region IReceiveMessageMapping implementation

    /// <inheritdoc />
    public virtual bool AcceptInputContentType(string inputContentType)
    {
        // A null content type still violates the precondition even though every non-null value is
        // accepted.
        Always.RequiresNotNull(inputContentType, nameof(inputContentType));
        // By default any content type is accepted; a subclass overrides this to filter.
        return true;
    }

    /// <inheritdoc />
    public virtual bool AcceptInputEncodingName(string inputEncodingName)
    {
        // Same contract as the content-type check: null is rejected, anything else passes.
        Always.RequiresNotNull(inputEncodingName, nameof(inputEncodingName));
        // By default any encoding name is accepted; a subclass overrides this to filter.
        return true;
    }

    /// <inheritdoc />
    public virtual ValueResult<INetworkMessageProcessor> CreateDataPlaneNetworkMessageProcessor(
        ReaderGroupDataType readerGroupData, DataSetReaderDataType dataSetReaderData,
        KeyValuePairCollection? promotedFieldsFilter, bool captureMode)
    {
        Always.RequiresNotNull(readerGroupData, nameof(readerGroupData));
        Always.RequiresNotNull(dataSetReaderData, nameof(dataSetReaderData));
        // A processor may only be created while a transport is attached, i.e. between
        // `TransportStarted` and `TransportStopping` of `MessageMapping`.
        Always.RequiresStateNotNull(Transport, nameof(Transport));

        // The typed settings are extracted before delegating, so the abstract overload never
        // receives the untyped `DataSetReaderDataType` settings.
        ValueResult<TDataSetReaderMessageDataType> messageDataResult = GetDataSetReaderMessageData(dataSetReaderData);
        if (!messageDataResult.Succeeded)
        {
            // Extraction errors are returned as a failed processor result, not thrown.
            return ValueResult.FromFailed<INetworkMessageProcessor>(messageDataResult);
        }
        var messageData = messageDataResult.Value;

        // The filter and capture flag pass through unchanged; only the settings argument is
        // narrowed to the mapping's type.
        return CreateDataPlaneNetworkMessageProcessor(readerGroupData, dataSetReaderData, messageData,
            promotedFieldsFilter, captureMode);
    }

    /// <inheritdoc />
    public virtual ValueResult<INetworkMessageProcessor> CreateDiscoveryNetworkMessageProcessor(ReaderGroupDataType readerGroupData,
        DataSetReaderDataType dataSetReaderData)
    {
        Always.RequiresNotNull(readerGroupData, nameof(readerGroupData));
        Always.RequiresNotNull(dataSetReaderData, nameof(dataSetReaderData));
        // Same transport precondition as the data-plane path.
        Always.RequiresStateNotNull(Transport, nameof(Transport));

        // Same settings extraction as the data-plane path, so both processors see identical typed
        // settings.
        ValueResult<TDataSetReaderMessageDataType> messageDataResult = GetDataSetReaderMessageData(dataSetReaderData);
        if (!messageDataResult.Succeeded)
        {
            // The failure is propagated as a processor result with the extraction error.
            return ValueResult.FromFailed<INetworkMessageProcessor>(messageDataResult);
        }
        var messageData = messageDataResult.Value;
        
        // The discovery overload takes no promoted-fields filter or capture mode.
        return CreateDiscoveryNetworkMessageProcessor(readerGroupData, dataSetReaderData,
            messageData);
    }

    #endregion
}
