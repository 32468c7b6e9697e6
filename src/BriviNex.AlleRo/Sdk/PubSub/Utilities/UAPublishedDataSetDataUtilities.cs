/*
 * Converts an SDK PublishedDataSetDataType into a UAPublishedDataSetData. The name and metadata
 * are set first; the class ID and configuration version are then read from the converted metadata,
 * not from separate SDK fields. The source body selects a data items element or an events element.
 * Extension fields are converted inside PerformWithSdkNamespaceUris, and the folder path is copied
 * last.
 */
using JetBrains.Annotations;
using Opc.Ua;
using BriviNex.BaseLib.Collections.ObjectModel;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.EasyOpc.UA.PubSub.Configuration;
using BriviNex.EasyOpc.UA.Toolkit;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub.Utilities
{
    internal static class UAPublishedDataSetDataUtilities
    {
        public static void AssignFrom([NotNull] UAPublishedDataSetData uaPublishedDataSetData,
            [NotNull] PublishedDataSetDataType sdkPublishedDataSetData, [NotNull] UAConverter converter)
        {
            // Copy content of sdkPublishedDataSetData into uaPublishedDataSetData
            uaPublishedDataSetData.Name = sdkPublishedDataSetData.Name ?? "";
            // Null metadata becomes an empty UADataSetMetaData, so the next two lines always have
            // an object to read from.
            uaPublishedDataSetData.DataSetMetaData = sdkPublishedDataSetData.DataSetMetaData is null
                ? new UADataSetMetaData()
                : UADataSetMetaDataUtilities.CreateFrom(sdkPublishedDataSetData.DataSetMetaData);
            // This must stay after the metadata assignment; moved above it, this line and the next
            // would read the target's previous metadata.
            uaPublishedDataSetData.DataSetClassId = uaPublishedDataSetData.DataSetMetaData.DataSetClassId;
            uaPublishedDataSetData.ConfigurationVersion = uaPublishedDataSetData.DataSetMetaData.ConfigurationVersion;
            var sourceBody = sdkPublishedDataSetData.DataSetSource?.Body;
            // Unlike the two known cases, a missing source or any other body type clears
            // DataSetSourceElement to null.
            switch (sourceBody)
            {
                case PublishedDataItemsDataType sdkPublishedDataItems:
                    uaPublishedDataSetData.DataSetSourceElement =
                        UAPublishedDataItemsElementUtilities.CreateFrom(sdkPublishedDataItems, converter);
                    break;
                case PublishedEventsDataType sdkPublishedEvents:
                    uaPublishedDataSetData.DataSetSourceElement =
                        UAPublishedEventsElementUtilities.CreateFrom(sdkPublishedEvents, converter);
                    break;
                default:
                    uaPublishedDataSetData.DataSetSourceElement = null;
                    break;
            }

            // Extension fields need the SDK namespace URIs, so they are converted inside this
            // callback. The callback writes into the target's existing
            // ExtensionFieldValueDictionary and returns null, having no value of its own.
            converter.PerformWithSdkNamespaceUris((sdkNamespaceUris) =>
            {
                converter.ConvertSdkKeyValuePairCollectionRelaxed(sdkPublishedDataSetData.ExtensionFields,
                    sdkNamespaceUris, uaPublishedDataSetData.ExtensionFieldValueDictionary);
                return null;
            });
            // A null folder path gives an empty collection. Null names inside the path become
            // empty strings, so {"A", null} turns into {"A", ""} and keeps a depth of two.
            uaPublishedDataSetData.DataSetFolderPath = sdkPublishedDataSetData.DataSetFolder is null
                ? new BriviNex.BaseLib.Collections.Specialized.StringCollection()
                : new BriviNex.BaseLib.Collections.Specialized.StringCollection(System.Linq.Enumerable.Select(sdkPublishedDataSetData.DataSetFolder,
                    s => s ?? string.Empty));
        }

        /// <summary>
        /// Returns a new data set filled by AssignFrom.
        /// </summary>
        [NotNull]
        public static UAPublishedDataSetData CreateFrom([NotNull] PublishedDataSetDataType sdkPublishedDataSetData,
            [NotNull] UAConverter converter)
        {
            var uaPublishedDataSetData = new UAPublishedDataSetData();
            AssignFrom(uaPublishedDataSetData, sdkPublishedDataSetData, converter);
            return uaPublishedDataSetData;
        }
    }
}
