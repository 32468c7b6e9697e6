/*
 * Builds the library's datagram connection transport parameters from the SDK datagram connection
 * record. CreateFrom makes a new object, and AssignFrom runs the base connection step before
 * converting the discovery address.
 */
using JetBrains.Annotations;
using BriviNex.EasyOpc.UA.Sdk.Utilities;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub.Utilities
{
	/// <summary>
	/// Contains utilities for class UADatagramConnectionTransportParameters.
	/// </summary>
	internal static class UADatagramConnectionTransportParametersUtilities
	{
		public static void AssignFrom(BriviNex.EasyOpc.UA.PubSub.Configuration.UADatagramConnectionTransportParameters uaDatagramConnectionTransportParameters, Opc.Ua.DatagramConnectionTransportDataType sdkDatagramConnectionTransportData, Opc.Ua.StringTable sdkNamespaceTable)
		{
			// The base step runs first, so the datagram-specific field is written after it.
			UAConnectionTransportParametersUtilities.AssignFrom(uaDatagramConnectionTransportParameters, sdkDatagramConnectionTransportData);
			// The discovery address arrives as an SDK extension object and is converted to a
			// network address by ExtensionObjectUtilities.
			uaDatagramConnectionTransportParameters.DiscoveryNetworkAddress = ExtensionObjectUtilities.ToNetworkAddressNotNull(sdkDatagramConnectionTransportData.DiscoveryAddress);
		}

		[NotNull]
		public static BriviNex.EasyOpc.UA.PubSub.Configuration.UADatagramConnectionTransportParameters CreateFrom(Opc.Ua.DatagramConnectionTransportDataType sdkDatagramConnectionTransportData, Opc.Ua.StringTable sdkNamespaceTable)
		{
			var uaDatagramConnectionTransportParameters = new BriviNex.EasyOpc.UA.PubSub.Configuration.UADatagramConnectionTransportParameters();
			AssignFrom(uaDatagramConnectionTransportParameters, sdkDatagramConnectionTransportData, sdkNamespaceTable);
			return uaDatagramConnectionTransportParameters;
		}
	}
}
