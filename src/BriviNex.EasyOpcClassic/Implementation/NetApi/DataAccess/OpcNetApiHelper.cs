/*
 * Batches OPC DA item reads, item writes and property reads against one NetApiOpcDaServer, then
 * hands each result back to the argument it came from. Each batch method keeps only the arguments
 * that are not yet Done and builds the request in that order. It calls the server once and turns a
 * top-level problem, such as a null result array or a wrong result count, into an exception. That
 * exception then goes to every item's result. Results are matched to arguments by array position,
 * with ClientHandle set to that same index. The AreSameByPathName overloads compare item
 * identifiers by path and name only.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;

using JetBrains.Annotations;

using Opc;
using Opc.Da;

using BriviNex.BaseLib.Collections.Generic.Internal;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Portable;
using BriviNex.EasyOpc.Engine;
using BriviNex.BaseLib.Collections.Generic;

namespace BriviNex.EasyOpc.Implementation.NetApi.DataAccess
{
    internal
    static class OpcNetApiHelper
    {
        // ------------------------------------------------------------------
        // Read

        public static void ReadMultipleItemsFromOneServer([NotNull] NetApiOpcDaServer server,
            [ItemCanBeNull] [NotNull] NetApiItemArguments[] itemArguments, bool setExceptionIfNoGoodQuality, int operationErrorCode)
        {
            // In theory, not all of the argument items are necessarily for the same server. But we do this anyway.

            var engineArgumentsToRead = itemArguments.Where(itemArgument => itemArgument != null && !itemArgument.Done).ToArray();
            // If every argument is null or already Done, nothing is sent to the server.
            var length = engineArgumentsToRead.Length;
            if (length <= 0)
                return;

            // Each Item takes its ClientHandle from its index in engineArgumentsToRead, as an
            // invariant string. It also copies the requested type and max age from its argument.
            var items = new Item[length];
            for (var i = 0; i < length; i++)
            {
                var engineArgument = engineArgumentsToRead[i];
                items[i] = new Item((ItemIdentifier) engineArgument.ItemValue)
                {
                    ClientHandle = i.ToString(CultureInfo.InvariantCulture),
                    ReqType = engineArgument.ReqType,
                    MaxAge = engineArgument.ValueAge,
                    MaxAgeSpecified = engineArgument.ValueAgeSpecified,
                };
            }

            Exception exception;

            var itemValueResults = server.Read(items.ToArray(), out exception);

            // These checks run only when the server call itself raised no exception. For example,
            // if 3 items are sent and 2 results come back, the bad-count exception goes to all 3
            // items.
            if (exception == null)
            {
                // Top-level results check.
                if (itemValueResults == null)
                    exception = new CustomException(Resource1.OpcNetApiHelper_ReadMultipleItemsFromOneServer_NoResultsReturns_Text)
                        .SetErrorId("BriviNex.{D4A13625}");
                else if (itemValueResults.Length != length)
                    exception = new CustomException(Resource1.OpcNetApiHelper_ReadMultipleItemsFromOneServer_ReturnsBadCountOfItems_Text)
                        .SetErrorId("BriviNex.{E2B5D9B2}");
            }

            for (var i = 0; i < length; i++)
            {
                // When the results are null, every item gets a null result along with the
                // exception. Otherwise item i receives result i.
                engineArgumentsToRead[i].SetValueResult(itemValueResults?[i], setExceptionIfNoGoodQuality, exception, operationErrorCode);
            }
        }

        // ------------------------------------------------------------------
        // Write

        public static void WriteMultipleItemsFromOneServer([NotNull] NetApiOpcDaServer server,
            [ItemCanBeNull] [NotNull] NetApiItemArguments[] itemArguments, int operationErrorCode)
        {
            // In theory, not all of the argument items are necessarily for the same server. But we do this anyway.

            var engineArgumentsToWrite = itemArguments.Where(itemArgument => itemArgument != null && !itemArgument.Done).ToArray();
            // Arguments that are null or already Done are dropped. If none are left, no write is
            // sent.
            var length = engineArgumentsToWrite.Length;
            if (length <= 0)
                return;

            var itemValues = new ItemValue[length];
            for (var i = 0; i < length; i++)
            {
                // The argument's own ItemValue object is sent, so setting ClientHandle here
                // changes that object itself.
                itemValues[i] = engineArgumentsToWrite[i].ItemValue;
                itemValues[i].ClientHandle = i.ToString(CultureInfo.InvariantCulture);
            }

            Exception exception;
            var itemValueResults = server.Write(itemValues.ToArray(), out exception);

            if (exception == null)
            {
                // Top-level results check.
                if (itemValueResults == null)
                    exception = new CustomException(Resource1.OpcNetApiHelper_WriteMultipleItemsFromOneServer_NoResultsReturns_Text)
                        .SetErrorId("BriviNex.{AEB7F1B3}");
                else if (itemValueResults.Length != length)
                    exception = new CustomException(Resource1.OpcNetApiHelper_WriteMultipleItemsFromOneServer_ReturnsBadCountOfItems_Text)
                        .SetErrorId("BriviNex.{129D624A}");
            }

            for (var i = 0; i < length; i++)
            {
                // SetResult marks an item Done only when its write succeeded.
                engineArgumentsToWrite[i].SetResult(itemValueResults?[i], exception, operationErrorCode);
            }
        }

        // ------------------------------------------------------------------
        // Properties

        public static void GetMultiplePropertyValuesFromOneServer([NotNull] NetApiOpcDaServer server,
            [ItemNotNull] [NotNull] NetApiPropertyArguments[] propertyArguments, int operationErrorCode)
        {
            // Groups the arguments by item identifier, using OpcDaItemEqualityComparer, so several
            // properties of the same item share one entry and one request slot.
            var dictionary = new MultipleItemsForOneKeyDictionary<ItemIdentifier, NetApiPropertyArguments>(new OpcDaItemEqualityComparer());

            // Collects the union of all requested property IDs without duplicates, and every item
            // is asked for the whole list. For example, if item A wants P1 and item B wants P2,
            // both are asked for P1 and P2.
            var propertyIDs = new List<PropertyID>();
            foreach (var entry in propertyArguments)
            {
                if (!entry.Done)
                {
                    dictionary.Add(entry.ItemValue, entry);
                    var propertyID = entry.PropertyID;
                    if (!propertyIDs.Contains(propertyID))
                        propertyIDs.Add(propertyID);
                }
            }

            // n is the number of distinct items, not the number of property arguments.
            var n = dictionary.Count;
            // The assertion runs only in debug builds. With n equal to 0, the method returns at
            // the item count check below.
            Debug.Assert(n > 0);

            var itemIds = new List<ItemIdentifier>();
            for (var i = 0; i < n; i++)
            {
                // Index i here must match index i in the loop further down, because the server
                // returns one property collection per item in request order.
                var pair = dictionary.ElementAt(i);
                itemIds.Add(pair.Key);
            }

            if (itemIds.Count <= 0)
                return;

            Exception exception;
            var itemProperties = server.GetProperties(itemIds.ToArray(), propertyIDs.ToArray(), true, out exception);
            // The count is checked only when a result array came back. A null array is handled by
            // the failure branch below.
            if (exception == null)
                if (itemProperties != null && itemProperties.Length != n)
                    exception = new CustomException(Resource1.OpcNetApiHelper_GetProperties_ReturnsBadCountOfItems_Text)
                        .SetErrorId("BriviNex.{0BFE34AF}");

            // On failure, every argument not yet Done gets the exception, which may be null when
            // only the result array is missing.
            if (exception != null || itemProperties == null)
            {
                foreach (var nextPropertyArguments in propertyArguments)
                {
                    if (!nextPropertyArguments.Done)
                        nextPropertyArguments.SetResult(null, exception, operationErrorCode);
                }

                return;
            }

            for (var i = 0; i < n; i++)
            {
                var pair = dictionary.ElementAt(i);
                var multipleProperties = pair.Value;
                // The property collection for the i-th distinct item, shared by all the arguments
                // grouped under that item.
                var itemProperty = itemProperties[i];
                foreach (var property in multipleProperties)
                {
                    if (property.Done)
                        continue;
                    if (itemProperty != null)
                    {
                        var found = false;
                        // Searches that item's returned properties by ID. If none matches, the
                        // argument gets the collection's result, and counts as not returned when
                        // the collection's ResultID succeeded.
                        foreach (var nextItemProperty in itemProperty)
                        {
                            if (nextItemProperty.ID.Equals(property.PropertyID))
                            {
                                // We have the value, it can potentially be null (e.g. inside an array of property values)
                                property.SetValueResult(nextItemProperty, null, operationErrorCode);
                                // Stops at the first matching ID, so each argument is set at most
                                // once per item.
                                found = true;
                                break;
                            }
                        }

                        // Specified property was not returned.
                        if (!found)
                            property.SetResult(itemProperty, null, operationErrorCode, itemProperty.ResultID.Succeeded());
                    }
                    else
                    {
                        // Specified properties were not returned.
                        property.SetResult(null, null, operationErrorCode, true);
                    }
                }
            }
        }

        // ------------------------------------------------------------------
        // Helper methods

        [MustUseReturnValue]
        public static
        bool AreSameByPathName([CanBeNull] ItemIdentifier itemIdentifier, [LocalizationRequired(false)] [CanBeNull] string itemPath,
            [LocalizationRequired(false)] [CanBeNull] string itemName)
        {
            // A null identifier matches only when both the path and the name are null or empty.
            // Otherwise both strings must be equal under ordinal comparison, so a null path and an
            // empty path do not match.
            return itemIdentifier == null ? string.IsNullOrEmpty(itemPath) && string.IsNullOrEmpty(itemName) : string.Equals(itemIdentifier.ItemPath, itemPath) && string.Equals(itemIdentifier.ItemName, itemName);
        }

        [MustUseReturnValue]
        public static
        bool AreSameByPathName([CanBeNull] ItemIdentifier itemIdentifierA, [CanBeNull] ItemIdentifier itemIdentifierB)
        {
            // A null B matches only a null A. Otherwise A is compared with B's path and name, so a
            // null A matches a B whose path and name are both empty.
            return itemIdentifierB == null ? itemIdentifierA == null : AreSameByPathName(itemIdentifierA, itemIdentifierB.ItemPath, itemIdentifierB.ItemName);
        }
    }
}
