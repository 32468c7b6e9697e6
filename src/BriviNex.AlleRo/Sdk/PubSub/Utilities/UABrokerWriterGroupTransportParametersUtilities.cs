/*
 * Converts an SDK broker writer-group transport record into the library's broker transport
 * parameters object. CreateFrom builds a new object and runs AssignFrom on it. AssignFrom first
 * applies the shared writer-group transport step, then copies the broker-specific fields.
 */
using BriviNex.EasyOpc.UA.PubSub.Configuration;
using JetBrains.Annotations;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub.Utilities
{
	/// <summary>
	/// Contains utilities for class UABrokerWriterGroupTransportParameters.
	/// </summary>
	internal static class UABrokerWriterGroupTransportParametersUtilities
	{
		public static void AssignFrom(BriviNex.EasyOpc.UA.PubSub.Configuration.UABrokerWriterGroupTransportParameters uaBrokerWriterGroupTransportParameters, Opc.Ua.BrokerWriterGroupTransportDataType brokerWriterGroupTransportData)
		{
			UAWriterGroupTransportParametersUtilities.AssignFrom(uaBrokerWriterGroupTransportParameters, brokerWriterGroupTransportData);
			// Null SDK strings become empty strings, so this method never writes null into these
			// string properties; QueueName and ResourceUri follow the same rule.
			uaBrokerWriterGroupTransportParameters.AuthenticationProfileUriString = brokerWriterGroupTransportData.AuthenticationProfileUri ?? string.Empty;
			uaBrokerWriterGroupTransportParameters.QueueName = brokerWriterGroupTransportData.QueueName ?? string.Empty;
			// The delivery guarantee is converted by its numeric enum value.
			uaBrokerWriterGroupTransportParameters.RequestedDeliveryGuarantee = (UABrokerTransportQualityOfService)brokerWriterGroupTransportData.RequestedDeliveryGuarantee;
			uaBrokerWriterGroupTransportParameters.ResourceUriString = brokerWriterGroupTransportData.ResourceUri ?? string.Empty;
		}

		[NotNull]
		public static BriviNex.EasyOpc.UA.PubSub.Configuration.UABrokerWriterGroupTransportParameters CreateFrom(Opc.Ua.BrokerWriterGroupTransportDataType brokerWriterGroupTransportData)
		{
			var uaBrokerWriterGroupTransportParameters = new BriviNex.EasyOpc.UA.PubSub.Configuration.UABrokerWriterGroupTransportParameters();
			AssignFrom(uaBrokerWriterGroupTransportParameters, brokerWriterGroupTransportData);
			return uaBrokerWriterGroupTransportParameters;
		}
	}
}
