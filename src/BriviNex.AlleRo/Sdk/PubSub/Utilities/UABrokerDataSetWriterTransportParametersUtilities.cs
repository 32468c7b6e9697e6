/*
 * Copies a broker data set writer transport configuration from the OPC UA SDK type into the
 * matching UA parameters object. AssignFrom first lets the general writer utility copy the shared
 * settings, then sets the broker-specific ones. Null strings become empty strings, and every
 * negative metadata update time is collapsed to -1. CreateFrom only runs AssignFrom on a new
 * object and returns it.
 */
using JetBrains.Annotations;
using Opc.Ua;
using BriviNex.EasyOpc.UA.PubSub.Configuration;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub.Utilities;

////////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// <see cref="UABrokerDataSetWriterTransportParameters"/>-related utilities.
/// </summary>
internal static class UABrokerDataSetWriterTransportParametersUtilities
{
	////////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Assigns a <see cref="BrokerDataSetWriterTransportDataType"/> to a
	/// <see cref="UABrokerDataSetWriterTransportParameters"/>.
	/// </summary>
	public static void AssignFrom(
		[NotNull] UABrokerDataSetWriterTransportParameters uaBrokerDataSetWriterTransportParameters,
		[NotNull] BrokerDataSetWriterTransportDataType sdkBrokerDataSetWriterTransportData)
	{
		// The shared writer settings are copied before the broker-specific assignments that
		// follow.
		UADataSetWriterTransportParametersUtilities.AssignFrom(uaBrokerDataSetWriterTransportParameters,
			sdkBrokerDataSetWriterTransportData);

		// These comparisons work against the SDK assigning empty string for null values, just to be sure.
		uaBrokerDataSetWriterTransportParameters.AuthenticationProfileUriString = sdkBrokerDataSetWriterTransportData.AuthenticationProfileUri ?? string.Empty;
		uaBrokerDataSetWriterTransportParameters.MetaDataQueueName = sdkBrokerDataSetWriterTransportData.MetaDataQueueName ?? string.Empty;
		// Any negative value is normalised to -1, so both -5 and -0.5 become -1. Zero and positive
		// values such as 1000 pass through unchanged, and so does NaN, because NaN < 0 is false.
		uaBrokerDataSetWriterTransportParameters.MetaDataUpdateTime = sdkBrokerDataSetWriterTransportData.MetaDataUpdateTime < 0d ? -1d : sdkBrokerDataSetWriterTransportData.MetaDataUpdateTime;
		uaBrokerDataSetWriterTransportParameters.QueueName = sdkBrokerDataSetWriterTransportData.QueueName ?? string.Empty;
		// A plain enum cast maps the delivery guarantee by its numeric value, so a number with no
		// named member is carried over rather than rejected.
		uaBrokerDataSetWriterTransportParameters.RequestedDeliveryGuarantee = (UABrokerTransportQualityOfService)sdkBrokerDataSetWriterTransportData.RequestedDeliveryGuarantee;
		uaBrokerDataSetWriterTransportParameters.ResourceUriString = sdkBrokerDataSetWriterTransportData.ResourceUri ?? string.Empty;
	}

	////////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Creates a <see cref="UABrokerDataSetWriterTransportParameters"/> from a
	/// <see cref="BrokerDataSetWriterTransportDataType"/>.
	/// </summary>
	[NotNull]
	public static UABrokerDataSetWriterTransportParameters CreateFrom(
		[NotNull] BrokerDataSetWriterTransportDataType sdkBrokerDataSetWriterTransportData)
	{
		// The returned object carries the constructor defaults overwritten by whatever AssignFrom
		// sets.
		var result = new UABrokerDataSetWriterTransportParameters();
		AssignFrom(result, sdkBrokerDataSetWriterTransportData);
		return result;
	}
}
