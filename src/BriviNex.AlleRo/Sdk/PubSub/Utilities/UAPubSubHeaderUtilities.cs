/*
 * Copies an SDK notification header into a UAPubSubHeader. The locator fields are filled first by
 * UAPubSubLocatorsUtilities from the same header. The configuration version is then converted, and
 * the flags and mapping names are copied one to one.
 */
using JetBrains.Annotations;
using BriviNex.EasyOpc.UA.PubSub;
using BriviNex.EasyOpc.UA.Toolkit.PubSub;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub.Utilities
{
    internal static class UAPubSubHeaderUtilities
    {
        public static void AssignFrom([NotNull] UAPubSubHeader uaPubSubHeader,
            [NotNull] NotificationHeader sdkNotificationHeader)
        {
            UAPubSubLocatorsUtilities.AssignFrom(uaPubSubHeader, sdkNotificationHeader);

            // Custom logic
            uaPubSubHeader.Compressed = sdkNotificationHeader.Compressed;
            // The configuration version is the only field here that goes through a converter;
            // every other field is assigned directly.
            uaPubSubHeader.ConfigurationVersion =
                UAConfigurationVersionUtilities.CreateFrom(sdkNotificationHeader.ConfigurationVersion);
            uaPubSubHeader.DataSetClassId = sdkNotificationHeader.DataSetClassId;
            uaPubSubHeader.Encrypted = sdkNotificationHeader.Encrypted;
            uaPubSubHeader.MessageMappingName = sdkNotificationHeader.MessageMappingName;
            uaPubSubHeader.Origin = sdkNotificationHeader.Origin;
            uaPubSubHeader.Retain = sdkNotificationHeader.Retain;
            uaPubSubHeader.Signed = sdkNotificationHeader.Signed;
            uaPubSubHeader.TransportMappingName = sdkNotificationHeader.TransportMappingName;
        }
    }
}
