/*
 * Fills the fields that PubSub groups share from an SDK PubSubGroupDataType. The component part
 * (name, group properties, Enabled) goes through UAPubSubComponentElementUtilities with the given
 * namespace table. The security mode, security group ID, security key services and maximum network
 * message size are then set directly or through small converters.
 */
using JetBrains.Annotations;
using Opc.Ua;
using BriviNex.EasyOpc.UA.Internal;
using BriviNex.EasyOpc.UA.PubSub.Configuration;
using BriviNex.EasyOpc.UA.Toolkit;
using BriviNex.EasyOpc.UA.Toolkit.Client;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub.Utilities
{
    internal static class UAPubSubGroupElementUtilities
    {
        public static void AssignFrom([NotNull] UAPubSubGroupElement uaPubSubGroupElement,
            [NotNull] PubSubGroupDataType sdkPubSubGroupDataType, [NotNull] UAConverter converter,
            [NotNull] StringTable sdkNamespaceTable)
        {
            // Copy content of sdkPubSubGroupDataType into uaPubSubGroupElement
            UAPubSubComponentElementUtilities.AssignFrom(uaPubSubGroupElement, sdkPubSubGroupDataType.Name,
                sdkPubSubGroupDataType.GroupProperties, converter, sdkNamespaceTable, sdkPubSubGroupDataType.Enabled);
            uaPubSubGroupElement.SecurityMode =
                UAMessageSecurityModesUtilities.FromSdkMessageSecurityMode(sdkPubSubGroupDataType.SecurityMode);
            // A null security group ID is stored as the empty string.
            uaPubSubGroupElement.SecurityGroupId = sdkPubSubGroupDataType.SecurityGroupId ?? string.Empty;
            // Security key services are replaced only when the SDK list is non-null; a null list
            // keeps the element's current value.
            if (sdkPubSubGroupDataType.SecurityKeyServices is not null)
                uaPubSubGroupElement.SecurityKeyServices =
                    UADiscoverySession.MakeDiscoveryElementCollection(sdkPubSubGroupDataType.SecurityKeyServices);
            // The size is copied without any range check.
            uaPubSubGroupElement.MaximumNetworkMessageSize = sdkPubSubGroupDataType.MaxNetworkMessageSize;
        }
    }
}
