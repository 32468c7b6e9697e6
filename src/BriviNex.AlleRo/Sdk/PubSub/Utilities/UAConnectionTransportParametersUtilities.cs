/*
 * Supplies the base AssignFrom step for connection transport parameters, which the datagram
 * connection utilities call first; its body copies no fields.
 */
using JetBrains.Annotations;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub.Utilities
{
	/// <summary>
	/// Contains utilities for class UAConnectionTransportParameters.
	/// </summary>
	internal static class UAConnectionTransportParametersUtilities
	{
		public static void AssignFrom(BriviNex.EasyOpc.UA.PubSub.Configuration.UAConnectionTransportParameters uaConnectionTransportParameters, Opc.Ua.ConnectionTransportDataType sdkConnectionTransportData)
		{
		}
	}
}
