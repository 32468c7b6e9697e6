/*
 * Copies an OPC UA SDK writer group configuration onto a UA writer group element. AssignFrom first
 * hands the shared group fields to UAPubSubGroupElementUtilities, then fills the
 * writer-group-specific ones. Along the way it clamps negative times to zero, turns nulls into
 * empty values, and picks the message and transport parameter converters by the runtime type of
 * each extension object body. CreateFrom runs AssignFrom on a new element.
 */
using System.Diagnostics;
using System.Linq;
using JetBrains.Annotations;
using Opc.Ua;
using BriviNex.EasyOpc.UA.PubSub.Configuration;
using BriviNex.EasyOpc.UA.Toolkit;


namespace BriviNex.EasyOpc.UA.Sdk.PubSub.Utilities;

/// <summary>
/// Contains utility functions related to the <see cref="UAWriterGroupElement"/> class.
/// </summary>
internal static class UAWriterGroupElementUtilities
{
    /// <summary>
    /// Assigns values from a SDK writer group data type.
    /// </summary>
    /// <param name="uaWriterGroupElement">UAWriterGroupElement.</param>
    /// <param name="sdkWriterGroupData">SDK writer group data.</param>
    /// <param name="converter">Converter.</param>
    /// <param name="sdkNamespaceTable">SDK namespace table.</param>
    public static void AssignFrom(
        [NotNull] UAWriterGroupElement uaWriterGroupElement,
        [NotNull] WriterGroupDataType sdkWriterGroupData,
        [NotNull] UAConverter converter,
        [NotNull] StringTable sdkNamespaceTable)
    {
        Debug.Assert(uaWriterGroupElement is not null);
        Debug.Assert(sdkWriterGroupData is not null);
        Debug.Assert(converter is not null);
        Debug.Assert(sdkNamespaceTable is not null);

        UAPubSubGroupElementUtilities.AssignFrom(uaWriterGroupElement, sdkWriterGroupData, converter, sdkNamespaceTable);
        // Negative keep-alive times are clamped, so -5 becomes 0 while 1000 stays 1000.
        uaWriterGroupElement.KeepAliveTime = Math.Max(sdkWriterGroupData.KeepAliveTime, 0);
        // A null list becomes empty, and null entries become empty strings, so ["en", null] maps
        // to ["en", ""].
        uaWriterGroupElement.LocaleIds = (sdkWriterGroupData.LocaleIds is null)
            ? ([])
            : new(sdkWriterGroupData.LocaleIds.Select(s => s ?? string.Empty));
        uaWriterGroupElement.HeaderLayoutUriString = sdkWriterGroupData.HeaderLayoutUri ?? string.Empty;

        // Body is null when MessageSettings is null. The switch has no default, so for a null or
        // unrecognised body MessageParameters keeps its previous value.
        var body = sdkWriterGroupData.MessageSettings?.Body;
        switch (body)
        {
            case JsonWriterGroupMessageDataType jsonWriterGroupMessageData:
                uaWriterGroupElement.MessageParameters = UAJsonWriterGroupMessageParametersUtilities.CreateFrom(jsonWriterGroupMessageData);
                break;
            case UadpWriterGroupMessageDataType uadpWriterGroupMessageData:
                uaWriterGroupElement.MessageParameters = UAUadpWriterGroupMessageParametersUtilities.CreateFrom(uadpWriterGroupMessageData);
                break;
        }

        uaWriterGroupElement.Priority = sdkWriterGroupData.Priority;
        // Negative publishing intervals are clamped to 0, the same as the keep-alive time.
        uaWriterGroupElement.PublishingInterval = Math.Max(sdkWriterGroupData.PublishingInterval, 0);

        // The same variable is reused for the transport body; as above, an unmatched or null body
        // leaves TransportParameters unchanged.
        body = sdkWriterGroupData.TransportSettings?.Body;
        switch (body)
        {
            case BrokerWriterGroupTransportDataType brokerWriterGroupTransportData:
                uaWriterGroupElement.TransportParameters = UABrokerWriterGroupTransportParametersUtilities.CreateFrom(brokerWriterGroupTransportData);
                break;
            // DatagramWriterGroupTransport2DataType is the subtype of
            // DatagramWriterGroupTransportDataType, so it is tested first to reach its own
            // CreateFrom overload.
            case DatagramWriterGroupTransport2DataType datagramWriterGroupTransportData2:
                uaWriterGroupElement.TransportParameters = UADatagramWriterGroupTransportParametersUtilities.CreateFrom(datagramWriterGroupTransportData2);
                break;
            case DatagramWriterGroupTransportDataType datagramWriterGroupTransportData:
                uaWriterGroupElement.TransportParameters = UADatagramWriterGroupTransportParametersUtilities.CreateFrom(datagramWriterGroupTransportData);
                break;
        }

        uaWriterGroupElement.WriterGroupId = (int) sdkWriterGroupData.WriterGroupId;
    }

    /// <summary>
    /// Creates UA writer group element from a SDK writer group data type.
    /// </summary>
    /// <param name="sdkWriterGroupData">SDK writer group data.</param>
    /// <param name="converter">Converter.</param>
    /// <param name="sdkNamespaceTable">SDK namespace table.</param>
    [NotNull]
    public static UAWriterGroupElement CreateFrom(
        [NotNull] WriterGroupDataType sdkWriterGroupData,
        [NotNull] UAConverter converter,
        [NotNull] StringTable sdkNamespaceTable)
    {
        // Properties that AssignFrom skips, such as MessageParameters for an unmatched body, keep
        // the new element's defaults.
        var result = new UAWriterGroupElement();
        AssignFrom(result, sdkWriterGroupData, converter, sdkNamespaceTable);
        return result;
    }
}
