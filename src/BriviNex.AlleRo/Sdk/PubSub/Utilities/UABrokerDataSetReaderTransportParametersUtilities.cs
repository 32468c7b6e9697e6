/*
 * Copies a broker data set reader transport configuration from the OPC UA SDK type into the
 * matching UA parameters object. AssignFrom first hands the settings shared by all reader
 * transports to the general reader utility, then sets the broker-specific ones. CreateFrom only
 * runs AssignFrom on a fresh object. No string property is left null, because a null SDK value
 * becomes an empty string.
 */
using JetBrains.Annotations;
using Opc.Ua;
using BriviNex.EasyOpc.UA.PubSub.Configuration;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub.Utilities;

////////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// <see cref="UABrokerDataSetReaderTransportParameters"/>-related utilities.
/// </summary>
internal static class UABrokerDataSetReaderTransportParametersUtilities
{
	////////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Assigns a <see cref="BrokerDataSetReaderTransportDataType"/> to a
	/// <see cref="UABrokerDataSetReaderTransportParameters"/>.
	/// </summary>
	public static void AssignFrom(
		[NotNull] UABrokerDataSetReaderTransportParameters uaBrokerDataSetReaderTransportParameters,
		[NotNull] BrokerDataSetReaderTransportDataType sdkBrokerDataSetReaderTransportData)
	{
		// The general reader settings are copied first, so the broker assignments below always run
		// after this call.
		UADataSetReaderTransportParametersUtilities.AssignFrom(uaBrokerDataSetReaderTransportParameters,
			sdkBrokerDataSetReaderTransportData);

		// These comparisons work against the SDK assigning empty string for null values, just to be sure.
		uaBrokerDataSetReaderTransportParameters.AuthenticationProfileUriString = sdkBrokerDataSetReaderTransportData.AuthenticationProfileUri ?? string.Empty;
		// For example, a null metadata queue name from the SDK is stored as an empty string, and a
		// non-null name is kept as is.
		uaBrokerDataSetReaderTransportParameters.MetaDataQueueName = sdkBrokerDataSetReaderTransportData.MetaDataQueueName ?? string.Empty;
		uaBrokerDataSetReaderTransportParameters.QueueName = sdkBrokerDataSetReaderTransportData.QueueName ?? string.Empty;
		// The delivery guarantee is converted by a plain numeric enum cast. The cast depends on
		// both enums sharing values, and an unmatched number is carried over unchanged rather than
		// rejected.
		uaBrokerDataSetReaderTransportParameters.RequestedDeliveryGuarantee = (UABrokerTransportQualityOfService)sdkBrokerDataSetReaderTransportData.RequestedDeliveryGuarantee;
		uaBrokerDataSetReaderTransportParameters.ResourceUriString = sdkBrokerDataSetReaderTransportData.ResourceUri ?? string.Empty;
	}

	////////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Creates a <see cref="UABrokerDataSetReaderTransportParameters"/> from a
	/// <see cref="BrokerDataSetReaderTransportDataType"/>.
	/// </summary>
	[NotNull]
	public static UABrokerDataSetReaderTransportParameters CreateFrom(
		[NotNull] BrokerDataSetReaderTransportDataType sdkBrokerDataSetReaderTransportData)
	{
		// The result holds the constructor defaults with everything AssignFrom sets applied on
		// top.
		var result = new UABrokerDataSetReaderTransportParameters();
		AssignFrom(result, sdkBrokerDataSetReaderTransportData);
		return result;
	}
}
