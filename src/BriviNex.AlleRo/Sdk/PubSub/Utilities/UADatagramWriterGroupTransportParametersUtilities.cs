/*
 * Builds datagram writer-group transport parameters from either SDK datagram transport record,
 * with overloads for the plain type and its Transport2 variant. The Transport2 path reuses the
 * plain path and then adds the address. Callers get that address only when their argument's static
 * type is Transport2.
 */
using JetBrains.Annotations;
using BriviNex.EasyOpc.UA.Sdk.Utilities;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub.Utilities
{
	/// <summary>
	/// Contains utilities for class UADatagramWriterGroupTransportParameters.
	/// </summary>
	internal static class UADatagramWriterGroupTransportParametersUtilities
	{
		public static void AssignFrom(BriviNex.EasyOpc.UA.PubSub.Configuration.UADatagramWriterGroupTransportParameters uaDatagramWriterGroupTransportParameters, Opc.Ua.DatagramWriterGroupTransportDataType datagramWriterGroupTransportData)
		{
			UAWriterGroupTransportParametersUtilities.AssignFrom(uaDatagramWriterGroupTransportParameters, datagramWriterGroupTransportData);
			uaDatagramWriterGroupTransportParameters.MessageRepeatCount = datagramWriterGroupTransportData.MessageRepeatCount;
			// Negative delays are clamped to zero: -5 becomes 0 and 2.5 stays 2.5.
			uaDatagramWriterGroupTransportParameters.MessageRepeatDelay = System.Math.Max(datagramWriterGroupTransportData.MessageRepeatDelay, 0d);
		}

		public static void AssignFrom(BriviNex.EasyOpc.UA.PubSub.Configuration.UADatagramWriterGroupTransportParameters uaDatagramWriterGroupTransportParameters, Opc.Ua.DatagramWriterGroupTransport2DataType datagramWriterGroupTransport2Data)
		{
			// The cast selects the base-type overload; without it, overload resolution would
			// choose this same method and recurse without end.
			AssignFrom(uaDatagramWriterGroupTransportParameters, (Opc.Ua.DatagramWriterGroupTransportDataType)datagramWriterGroupTransport2Data);
			uaDatagramWriterGroupTransportParameters.Address = ExtensionObjectUtilities.ToNetworkAddressNotNull(datagramWriterGroupTransport2Data.Address);
		}

		[NotNull]
		public static BriviNex.EasyOpc.UA.PubSub.Configuration.UADatagramWriterGroupTransportParameters CreateFrom(Opc.Ua.DatagramWriterGroupTransportDataType datagramWriterGroupTransportData)
		{
			var uaDatagramWriterGroupTransportParameters = new BriviNex.EasyOpc.UA.PubSub.Configuration.UADatagramWriterGroupTransportParameters();
			AssignFrom(uaDatagramWriterGroupTransportParameters, datagramWriterGroupTransportData);
			return uaDatagramWriterGroupTransportParameters;
		}

		/// <summary>
		/// The overload is chosen at compile time, so a Transport2 object held in a base-typed
		/// variable goes to the other CreateFrom and gets no Address.
		/// </summary>
		[NotNull]
		public static BriviNex.EasyOpc.UA.PubSub.Configuration.UADatagramWriterGroupTransportParameters CreateFrom(Opc.Ua.DatagramWriterGroupTransport2DataType datagramWriterGroupTransport2Data)
		{
			var uaDatagramWriterGroupTransportParameters = new BriviNex.EasyOpc.UA.PubSub.Configuration.UADatagramWriterGroupTransportParameters();
			AssignFrom(uaDatagramWriterGroupTransportParameters, datagramWriterGroupTransport2Data);
			return uaDatagramWriterGroupTransportParameters;
		}
	}
}
