/*
 * Builds a UAPubSubConfigurationData from an SDK PubSubConfigurationDataType or its
 * PubSubConfiguration2DataType extension. Published data sets are converted first and filed under
 * folders chosen from each data set's folder path. Connections are converted next, inside
 * PerformWithSdkNamespaceUris, which supplies the namespace table that connection, writer group
 * and transport conversion take. The extended overload runs the base conversion and then adds the
 * default security key services. Null entries and unnamed data sets are skipped without any error.
 */
using JetBrains.Annotations;
using Opc.Ua;
using BriviNex.BaseLib.Collections.ObjectModel.Extensions;
using BriviNex.EasyOpc.UA.PubSub.Configuration;
using BriviNex.EasyOpc.UA.Toolkit;
using BriviNex.EasyOpc.UA.Toolkit.Client;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub.Utilities
{
    internal static class UAPubSubConfigurationDataUtilities
    {
        public static void AssignFrom([NotNull] UAPubSubConfigurationData pubSubConfigurationData,
            [NotNull] PubSubConfigurationDataType sdkPubSubConfigurationData, [NotNull] UAConverter converter)
        {
            // A null PublishedDataSets list adds no data sets and leaves the target's folders as
            // they were.
            if (sdkPubSubConfigurationData.PublishedDataSets is not null)
            {
                foreach (var dataSetData in sdkPubSubConfigurationData.PublishedDataSets)
                {
                    // A data set whose Name is null or empty is dropped, so it never shows up in
                    // any folder of the result.
                    if (dataSetData is not null && !string.IsNullOrEmpty(dataSetData.Name))
                    {
                        // The SDK DataSetFolder path is passed as is to pick the folder that
                        // receives the data set; the ! asserts the lookup gives a folder.
                        var folderData = UAPubSubConfigurationData.FindOrCreateDataSetFolder(
                            pubSubConfigurationData.PublishedDataSets,
                            dataSetData.DataSetFolder)!;
                        var publishedDataSetData = UAPublishedDataSetDataUtilities.CreateFrom(dataSetData, converter);
                        folderData.PublishedDataSets.WeakAdd(publishedDataSetData);
                    }
                }
            }

            // Connection conversion needs the SDK namespace URIs, so it runs inside this callback;
            // the lambda returns null because it yields no value of its own.
            converter.PerformWithSdkNamespaceUris((StringTable sdkNamespaceUris) =>
            {
                sdkPubSubConfigurationData.Connections
                    ?.ForEach(data =>
                    {
                        // Null connection entries are skipped, so the result can hold fewer
                        // connections than the SDK list.
                        if (data is not null)
                        {
                            pubSubConfigurationData.Connections.WeakAdd(
                                UAPubSubConnectionDataUtilities.CreateFrom(data, converter, sdkNamespaceUris));
                        }
                    });
                return null;
            });
            pubSubConfigurationData.Enabled = sdkPubSubConfigurationData.Enabled;
        }

        /// <summary>
        /// The cast in the first call makes overload resolution pick the base AssignFrom; without
        /// it this method would call itself. SecurityKeyServices is replaced only when the SDK list
        /// is non-null, so a null list keeps the target's current value.
        /// </summary>
        public static void AssignFrom([NotNull] UAPubSubConfigurationData uaPubSubConfigurationData,
            [NotNull] PubSubConfiguration2DataType sdkPubSubConfiguration2Data, [NotNull] UAConverter converter)
        {
            // Base class implementation first
            AssignFrom(uaPubSubConfigurationData, 
                (PubSubConfigurationDataType) sdkPubSubConfiguration2Data, converter);

            // Specialized functionality
            if (sdkPubSubConfiguration2Data.DefaultSecurityKeyServices is not null)
            uaPubSubConfigurationData.SecurityKeyServices =
                UADiscoverySession.MakeDiscoveryElementCollection(
                    sdkPubSubConfiguration2Data.DefaultSecurityKeyServices);
        }

        /// <summary>
        /// Used when the argument's static type is the base type, which means no default security
        /// key services are read even if the object is the extended type.
        /// </summary>
        [NotNull]
        public static UAPubSubConfigurationData CreateFrom(
            [NotNull] PubSubConfigurationDataType sdkPubSubConfigurationData, [NotNull] UAConverter converter)
        {
            var uaPubSubConfigurationData = new UAPubSubConfigurationData();
            AssignFrom(uaPubSubConfigurationData, sdkPubSubConfigurationData, converter);
            return uaPubSubConfigurationData;
        }

        /// <summary>
        /// Picked only when the argument is statically typed as PubSubConfiguration2DataType; the
        /// same object typed as the base goes to the other CreateFrom.
        /// </summary>
        [NotNull]
        public static UAPubSubConfigurationData CreateFrom(
            [NotNull] PubSubConfiguration2DataType sdkPubSubConfiguration2Data, [NotNull] UAConverter converter)
        {
            var uaPubSubConfigurationData = new UAPubSubConfigurationData();
            AssignFrom(uaPubSubConfigurationData, sdkPubSubConfiguration2Data, converter);
            return uaPubSubConfigurationData;
        }
    }
}
