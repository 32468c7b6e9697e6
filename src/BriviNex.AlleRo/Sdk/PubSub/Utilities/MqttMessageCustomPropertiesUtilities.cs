/*
 * Builds MQTT message custom properties from a UA key/value collection by looking each property up
 * in a map keyed by qualified names. The names in the map are resolved against the namespaces of
 * the data type schema header. Correlation data, message expiry interval and response topic come
 * out null when their entry is absent, while Retain falls back to the caller's default.
 */
using JetBrains.Annotations;
using Opc.Ua;
using BriviNex.EasyOpc.UA.PubSub.Configuration;
using BriviNex.EasyOpc.UA.Sdk.Utilities;
using BriviNex.EasyOpc.UA.Toolkit.PubSub.Sdk;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub.Utilities;

////////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// MqttMessageCustomProperties-related utilities.
/// </summary>
internal static class MqttMessageCustomPropertiesUtilities
{
	////////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Creates <see cref="MqttMessageCustomProperties"/> from UA structures.
	/// </summary>
	[NotNull]
	public static MqttMessageCustomProperties CreateFrom([NotNull] DataTypeSchemaHeader dataTypeSchemaHeader,
		[ItemCanBeNull] [NotNull] KeyValuePairCollection keyValuePairCollection, bool defaultRetain)
	{
		// The header's Namespaces are read here, so a null header fails before any property is
		// looked up.
		var propertyMap = PropertyMap.Create(keyValuePairCollection, dataTypeSchemaHeader.Namespaces);
		// Each key is a portable qualified name built from a property name with the "message-"
		// prefix. Only Retain uses a with-default getter, so a missing Retain entry yields
		// defaultRetain instead of null.
		return new MqttMessageCustomProperties()
		{
			CorrelationData = propertyMap.GetArrayOfByteValueOrNull(
				PortableQualifiedNameUtilities.FromUAQualifiedName(MqttMessageCustomPropertyNames.CorrelationData("message-"))),
			MessageExpiryInterval = propertyMap.GetUInt32ValueOrNull(
				PortableQualifiedNameUtilities.FromUAQualifiedName(MqttMessageCustomPropertyNames.MessageExpiryInterval("message-"))),
			ResponseTopic = propertyMap.GetStringValueOrNull(
				PortableQualifiedNameUtilities.FromUAQualifiedName(MqttMessageCustomPropertyNames.ResponseTopic("message-"))),
			Retain = propertyMap.GetBooleanValueWithDefault(
				PortableQualifiedNameUtilities.FromUAQualifiedName(MqttMessageCustomPropertyNames.Retain("message-")),
				defaultRetain),
		};
	}
}
