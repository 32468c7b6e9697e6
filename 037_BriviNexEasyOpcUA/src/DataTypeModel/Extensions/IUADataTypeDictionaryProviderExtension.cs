/*
 * Adds single-ID convenience forms of the batch lookups on a data type dictionary provider, plus a
 * chained resolution from encoding IDs to data type descriptors. Each single-ID method checks its
 * arguments, wraps the ID in a one-element array, calls the matching batch method and returns
 * entry 0. Resolution first maps encoding IDs to description IDs. For the successful ones, it then
 * fetches both the dictionary IDs and the descriptions in two separate batch calls and pairs them
 * by position into descriptors.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.OperationModel;
using System.ComponentModel;
using BriviNex.EasyOpc.UA.DataTypeSchema; 
using BriviNex.EasyOpc.UA.InformationModel;
using BriviNex.BaseLib.OperationModel.Generic;

namespace BriviNex.EasyOpc.UA.DataTypeModel.Extensions
{
    [ComVisible(false)]
    public static class IUADataTypeDictionaryProviderExtension
    {
        [Description(@"In DataTypeDictionary model, gets a data type description from given data type description ID.")]
        [NotNull]
        public static ValueResult GetDataTypeDescriptionFromDataTypeDescriptionId
            ([NotNull] this IUADataTypeDictionaryProvider dataTypeDictionaryProvider, [NotNull] UAModelNodeDescriptor dataTypeDescriptionId)
        {
            Always.RequiresNotNull(dataTypeDictionaryProvider, nameof(dataTypeDictionaryProvider));
            Always.RequiresNotNull(dataTypeDescriptionId, nameof(dataTypeDescriptionId));

            // Entry 0 is the result for the single description ID sent in the one-element batch.
            return dataTypeDictionaryProvider.GetDataTypeDescriptionsFromDataTypeDescriptionIds(
                new[] {dataTypeDescriptionId})[0];
        }

        [Description(@"In DataTypeDictionary model, gets a data type description ID from given data type encoding ID.")]
        [NotNull]
        public static ValueResult<UAModelNodeDescriptor> GetDataTypeDescriptionIdFromDataTypeEncodingId
            ([NotNull] this IUADataTypeDictionaryProvider dataTypeDictionaryProvider, [NotNull] UAModelNodeDescriptor dataTypeEncodingId)
        {
            Always.RequiresNotNull(dataTypeDictionaryProvider, nameof(dataTypeDictionaryProvider));
            Always.RequiresNotNull(dataTypeEncodingId, nameof(dataTypeEncodingId));

            // Same one-element batch pattern; the result's value is the description ID that the
            // encoding ID points to.
            return dataTypeDictionaryProvider.GetDataTypeDescriptionIdsFromDataTypeEncodingIds(
                new[] {dataTypeEncodingId})[0];
        }

        [Description(@"Gets a data type dictionary from given data type dictionary ID.")]
        [NotNull]
        public static ValueResult<byte[]> GetDataTypeDictionaryFromDataTypeDictionaryId
            ([NotNull] this IUADataTypeDictionaryProvider dataTypeDictionaryProvider, [NotNull] UAModelNodeDescriptor dataTypeDictionaryId)
        {
            Always.RequiresNotNull(dataTypeDictionaryProvider, nameof(dataTypeDictionaryProvider));
            Always.RequiresNotNull(dataTypeDictionaryId, nameof(dataTypeDictionaryId));

            // The dictionary comes back as a raw byte array inside the result; no parsing happens
            // here.
            return dataTypeDictionaryProvider.GetDataTypeDictionariesFromDataTypeDictionaryIds(
                new[] {dataTypeDictionaryId})[0];
        }

        [Description(@"Gets a data type dictionary ID from given data type description ID.")]
        [NotNull]
        public static ValueResult<UAModelNodeDescriptor> GetDataTypeDictionaryIdFromDataTypeDescriptionId
            ([NotNull] this IUADataTypeDictionaryProvider dataTypeDictionaryProvider, [NotNull] UAModelNodeDescriptor dataTypeDescriptionId)
        {
            Always.RequiresNotNull(dataTypeDictionaryProvider, nameof(dataTypeDictionaryProvider));
            Always.RequiresNotNull(dataTypeDescriptionId, nameof(dataTypeDescriptionId));

            // Entry 0 holds the ID of the dictionary that contains the given description.
            return dataTypeDictionaryProvider.GetDataTypeDictionaryIdsFromDataTypeDescriptionIds(
                new[] {dataTypeDescriptionId})[0];
        }

        [Description("Resolves a data type descriptor from given data type encoding ID.")]
        [NotNull]
        public static ValueResult<UADataTypeDescriptor> ResolveDataTypeDescriptorFromDataTypeEncodingId
            ([NotNull] this IUADataTypeDictionaryProvider dataTypeDictionaryProvider, [NotNull] UAModelNodeDescriptor dataTypeEncodingId)
        {
            Always.RequiresNotNull(dataTypeDictionaryProvider, nameof(dataTypeDictionaryProvider));
            Always.RequiresNotNull(dataTypeEncodingId, nameof(dataTypeEncodingId));

            // Goes through the public batch resolver below, so a single ID gets the same failure
            // handling as a list.
            return dataTypeDictionaryProvider.ResolveDataTypeDescriptorsFromDataTypeEncodingIds(
                new[] {dataTypeEncodingId})[0];
        }

        [Description("Resolves data type descriptors from given data type encoding IDs.")]
        [ItemNotNull]
        [NotNull]
        public static ValueResult<UADataTypeDescriptor>[] ResolveDataTypeDescriptorsFromDataTypeEncodingIds
            ([NotNull] this IUADataTypeDictionaryProvider dataTypeDictionaryProvider, [ItemNotNull] [NotNull] IReadOnlyList<UAModelNodeDescriptor> dataTypeEncodingIdList)
        {
            Always.RequiresNotNull(dataTypeDictionaryProvider, nameof(dataTypeDictionaryProvider));
            // Besides rejecting a null list, this also checks each element, so a null ID fails
            // here before any provider call.
            Always.RequiresAllNotNull(dataTypeEncodingIdList, nameof(dataTypeEncodingIdList));

            // Step one of the chain: one batch call maps every encoding ID to a description ID
            // result.
            var dataTypeDescriptionIdResultList = dataTypeDictionaryProvider.GetDataTypeDescriptionIdsFromDataTypeEncodingIds(dataTypeEncodingIdList);

            // The predicate picks out the failed lookups. The first projection turns each of them
            // into a failed descriptor result through ValueResult.FromFailed. The second
            // projection sends the Values of the remaining results to the private resolver in one
            // batch, so failed entries never reach it.
            return dataTypeDescriptionIdResultList.IfThenElse(
                result => !result.Succeeded,
                list => list.Select(ValueResult.FromFailed<UADataTypeDescriptor>),
                list => dataTypeDictionaryProvider.ResolveDataTypeDescriptorsFromDataTypeDescriptionIds(
                    list.Select(result => result.Value).ToList()));
        }

        /// <summary>
        /// Takes description IDs that are already known and builds a descriptor for each one from
        /// its dictionary ID and its description.
        /// </summary>
        [ItemNotNull]
        [NotNull]
        private static ValueResult<UADataTypeDescriptor>[] ResolveDataTypeDescriptorsFromDataTypeDescriptionIds
            ([NotNull] this IUADataTypeDictionaryProvider dataTypeDictionaryProvider, [ItemNotNull] [NotNull] IReadOnlyList<UAModelNodeDescriptor> dataTypeDescriptionIdList)
        {
            // Two batch queries use the same ID list, so entry i of each result list refers to the
            // same description ID.
            var dataTypeDictionaryIdResultList = dataTypeDictionaryProvider.GetDataTypeDictionaryIdsFromDataTypeDescriptionIds(dataTypeDescriptionIdList);
            var dataTypeDescriptionResultList = dataTypeDictionaryProvider.GetDataTypeDescriptionsFromDataTypeDescriptionIds(dataTypeDescriptionIdList);

            // Zip pairs the two lists by index and stops at the shorter one. For every pair,
            // ValueResult.Combine builds a UADataTypeDescriptor from the dictionary ID and the
            // description. For example, an ID whose dictionary lookup succeeded but whose
            // description lookup did not still yields one entry, and Combine decides that entry's
            // outcome.
            return dataTypeDictionaryIdResultList
                .Zip(dataTypeDescriptionResultList, (dataTypeDictionaryIdResult, dataTypeDescriptionResult) =>
                    ValueResult.Combine(dataTypeDictionaryIdResult, dataTypeDescriptionResult,
                        (dataTypeDictionaryId, dataTypeDescription) => new UADataTypeDescriptor(dataTypeDictionaryId,
                            dataTypeDescription))).ToArray();
        }

    }
}
