/*
 * Converts an SDK PublishedDataItemsDataType into a UAPublishedDataItemsElement. Each non-null
 * published variable is turned into a UAPublishedVariableData by UAPublishedVariableDataUtilities
 * and appended to PublishedVariables in the SDK order.
 */
using System.Collections.Generic;
using JetBrains.Annotations;
using Opc.Ua;
using BriviNex.EasyOpc.UA.PubSub.Configuration;
using BriviNex.EasyOpc.UA.Toolkit;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub.Utilities
{
    internal static class UAPublishedDataItemsElementUtilities
    {
        public static void AssignFrom([NotNull] UAPublishedDataItemsElement uaPublishedDataItemsElement,
            [NotNull] PublishedDataItemsDataType sdkPublishedDataItemsData, [NotNull] UAConverter converter)
        {
            // The collection is cast to List<PublishedVariableDataType> so List.ForEach can be
            // used, and the ?. makes a null collection add nothing. The cast relies on the SDK
            // collection being such a list.
            var sdkPublishedDataItemsArray = sdkPublishedDataItemsData.PublishedData;
            ((List<PublishedVariableDataType>) sdkPublishedDataItemsArray)?.ForEach(
                (PublishedVariableDataType sdkPublishedVariableData) =>
                {
                    // Null entries are skipped, so for example three SDK entries with one null
                    // give two published variables.
                    if (!(sdkPublishedVariableData is null))
                    {
                        uaPublishedDataItemsElement.PublishedVariables.Add(
                            UAPublishedVariableDataUtilities.CreateFrom(sdkPublishedVariableData, converter));
                    }
                });
        }

        /// <summary>
        /// Returns a new element filled by AssignFrom.
        /// </summary>
        [NotNull]
        public static UAPublishedDataItemsElement CreateFrom(
            [NotNull] PublishedDataItemsDataType sdkPublishedDataItemsData, [NotNull] UAConverter converter)
        {
            var uaPublishedDataItemsElement = new UAPublishedDataItemsElement();
            AssignFrom(uaPublishedDataItemsElement, sdkPublishedDataItemsData, converter);
            return uaPublishedDataItemsElement;
        }
    }
}
