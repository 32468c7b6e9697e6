using JetBrains.Annotations;
using Opc.Ua;
using BriviNex.EasyOpc.UA.PubSub.Configuration;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub.Utilities;

////////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// <see cref="UABrokerConnectionTransportParameters"/>-related utilities.
/// </summary>
internal static class UABrokerConnectionTransportParametersUtilities
{
	////////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Assigns a <see cref="BrokerConnectionTransportDataType"/> to a <see cref="UABrokerConnectionTransportParameters"/>.
	/// </summary>
	public static void AssignFrom([NotNull] UABrokerConnectionTransportParameters uaBrokerConnectionTransportParameters,
		[NotNull] BrokerConnectionTransportDataType sdkBrokerConnectionTransportData,
		[NotNull] StringTable sdkNamespaceTable)
	{
		// The common connection settings are assigned first, and the broker-specific strings are
		// layered on top.
		UAConnectionTransportParametersUtilities.AssignFrom(uaBrokerConnectionTransportParameters, sdkBrokerConnectionTransportData);

		// These comparisons work against the SDK assigning empty string for null values, just to be sure.
		uaBrokerConnectionTransportParameters.AuthenticationProfileUriString = sdkBrokerConnectionTransportData.AuthenticationProfileUri ?? string.Empty;
		// A null URI from the SDK is stored as an empty string, so the UA parameters never hold
		// null here.
		uaBrokerConnectionTransportParameters.ResourceUriString = sdkBrokerConnectionTransportData.ResourceUri ?? string.Empty;
	}

	////////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Creates a <see cref="UABrokerConnectionTransportParameters"/> from a
	/// <see cref="BrokerConnectionTransportDataType"/>.
	/// </summary>
	[NotNull]
	public static UABrokerConnectionTransportParameters CreateFrom(
		[NotNull] BrokerConnectionTransportDataType sdkBrokerConnectionTransportData,
		[NotNull] StringTable sdkNamespaceTable)
	{
		var result = new UABrokerConnectionTransportParameters();
		// sdkNamespaceTable is passed on, but AssignFrom does not use it.
		AssignFrom(result, sdkBrokerConnectionTransportData, sdkNamespaceTable);
		return result;
	}
}
