/*
 * Resolves OPC UA data type encoding nodes as extension methods over an IUADataTypeModelProvider.
 * The batch methods do the work. ResolveEncodingIdsFromModelNodeDescriptors first maps descriptors
 * to data type IDs. ResolveEncodingIdsFromDataTypeIds then fetches each data type's encoding
 * element collection, and the private helpers search each collection for the element whose browse
 * name equals the requested encoding name. A failure for an item at any stage is passed on as that
 * item's failed ValueResult. The single-item methods wrap their argument in a one-element array,
 * call the matching batch method and return its first result.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Portable;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.InformationModel;

namespace BriviNex.EasyOpc.UA.DataTypeModel.Extensions
{
    /// <summary>
    /// Extension methods for the <see cref="IUADataTypeModelProvider"/>.
    /// </summary>
    [ComVisible(false)]
    [PublicAPI]
    // ReSharper disable once RedundantExtensionMethodOfSameType
    public static class IUADataTypeModelProviderExtension
    {
        #region Private methods

        /// <summary>
        /// Resolves one encoding within one collection and builds the result descriptor on the
        /// given endpoint, so the encoding node is addressed on the same endpoint as the data type
        /// it came from.
        /// </summary>
        [NotNull]
        private static ValueResult<UAModelNodeDescriptor> ResolveEncodingIdFromEncodingNameElementCollection(
            [NotNull] UAEndpointDescriptor endpointDescriptor,
            [ItemNotNull, NotNull] UANodeElementCollection encodingNameElementCollection,
            [NotNull] UAQualifiedName encodingName)
        {
            // The match is exact equality on the qualified browse name. If several elements share
            // the name, the first one in collection order wins.
            var encodingNameElement = encodingNameElementCollection.FirstOrDefault(
                element => element.BrowseName == encodingName);
            // An empty collection or a missing name both end here as a failure, not as an
            // exception.
            if (encodingNameElement == null)
            {
                // The placeholders are out of argument order on purpose. {1} is the encoding name,
                // {0} the endpoint and {2} the element count, which shows how many candidates were
                // searched.
                return ValueResult.Failure<UAModelNodeDescriptor>(new CustomException(string.Format(
                    CultureInfo.CurrentCulture,
                    "Encoding name \"{1}\" not found in the element collection from endpoint \"{0}\""
                        + " ({2} elements present).",
                    endpointDescriptor, encodingName, encodingNameElementCollection.Count)
                ).SetErrorId("BriviNex.{03835D52}"));
            }

            // The result pairs the endpoint with the matched node element.
            return ValueResult.Success(
                new UAModelNodeDescriptor(endpointDescriptor, encodingNameElement));
        }

        /// <summary>
        /// Batch form of the resolver above. Item i of the output is resolved from endpoint i and
        /// collection i.
        /// </summary>
        [ItemNotNull, NotNull]
        private static ValueResult<UAModelNodeDescriptor>[] ResolveEncodingIdsFromEncodingNameElementCollections(
            [ItemNotNull, NotNull] IReadOnlyList<UAEndpointDescriptor> endpointDescriptorList,
            [ItemNotNull, NotNull] IReadOnlyList<UANodeElementCollection> encodingNameElementCollectionList,
            [NotNull] UAQualifiedName encodingName)
        {
            // Zip pairs the two lists by index and stops at the shorter one. Callers must pass
            // lists of equal length to get one result per data type.
            return endpointDescriptorList.Zip(encodingNameElementCollectionList,
                (descriptor, collection) =>
                    ResolveEncodingIdFromEncodingNameElementCollection(descriptor, collection, encodingName)
            ).ToArray();
        }
        #endregion

        /// <summary>
        /// Gets a data type ID from given data type encoding ID.
        /// </summary>
        [Description("Gets a data type ID from given data type encoding ID.")]
        [NotNull]
        public static ValueResult<UAModelNodeDescriptor> GetDataTypeIdFromDataTypeEncodingId(
            [NotNull] this IUADataTypeModelProvider dataTypeModelProvider,
            [NotNull] UAModelNodeDescriptor dataTypeEncodingId)
        {
            Always.RequiresNotNull(dataTypeModelProvider, nameof(dataTypeModelProvider));
            Always.RequiresNotNull(dataTypeEncodingId, nameof(dataTypeEncodingId));
            // Relies on the batch method returning one result per input in input order, so index 0
            // is the result for the only descriptor.
            return dataTypeModelProvider.GetDataTypeIdsFromDataTypeEncodingIds(new[] { dataTypeEncodingId })[0];
        }

        /// <summary>
        /// Gets a data type ID from given model node descriptor.
        /// </summary>
        [Description("Gets a data type ID from given model node descriptor.")]
        [NotNull]
        public static ValueResult<UAModelNodeDescriptor> GetDataTypeIdFromModelNodeDescriptor(
            [NotNull] this IUADataTypeModelProvider dataTypeModelProvider,
            [NotNull] UAModelNodeDescriptor modelNodeDescriptor)
        {
            Always.RequiresNotNull(dataTypeModelProvider, nameof(dataTypeModelProvider));
            Always.RequiresNotNull(modelNodeDescriptor, nameof(modelNodeDescriptor));
            // Same one-element wrapping as above. A failure for this descriptor comes back as the
            // failed result at index 0.
            return dataTypeModelProvider.GetDataTypeIdsFromModelNodeDescriptors(new[] { modelNodeDescriptor })[0];
        }

        /// <summary>
        /// Get an encoding node element collection from given data type ID.
        /// </summary>
        [Description("Get an encoding node element collection from given data type ID.")]
        [NotNull]
        public static ValueResult<UANodeElementCollection> GetEncodingNodeElementCollectionFromDataTypeId(
            [NotNull] this IUADataTypeModelProvider dataTypeModelProvider,
            [NotNull] UAModelNodeDescriptor dataTypeId)
        {
            Always.RequiresNotNull(dataTypeModelProvider, nameof(dataTypeModelProvider));
            Always.RequiresNotNull(dataTypeId, nameof(dataTypeId));
            // Index 0 holds either the encoding collection for this data type or the failure from
            // the provider.
            return dataTypeModelProvider.GetEncodingNodeElementCollectionsFromDataTypeIds(new[] { dataTypeId })[0];
        }

        /// <summary>
        /// Resolves an encoding ID from a given data type ID and an encoding name.
        /// </summary>
        [Description("Resolves an encoding ID from a given data type ID and an encoding name.")]
        [NotNull]
        public static ValueResult<UAModelNodeDescriptor> ResolveEncodingIdFromDataTypeId(
            [NotNull] this IUADataTypeModelProvider dataTypeModelProvider,
            [NotNull] UAModelNodeDescriptor dataTypeId,
            [NotNull] UAQualifiedName encodingName)
        {
            Always.RequiresNotNull(dataTypeModelProvider, nameof(dataTypeModelProvider));
            Always.RequiresNotNull(dataTypeId, nameof(dataTypeId));
            Always.RequiresNotNull(encodingName, nameof(encodingName));
            // Encoding name lookup failures and collection lookup failures both reach the caller
            // as a failed result at index 0.
            return dataTypeModelProvider.ResolveEncodingIdsFromDataTypeIds(new[] { dataTypeId }, encodingName)[0];
        }

        /// <summary>
        /// Resolves an encoding ID from given model node descriptor and an encoding name.
        /// </summary>
        [Description("Resolves an encoding ID from given model node descriptor and an encoding name.")]
        [NotNull]
        public static ValueResult<UAModelNodeDescriptor> ResolveEncodingIdFromModelNodeDescriptor(
            [NotNull] this IUADataTypeModelProvider dataTypeModelProvider,
            [NotNull] UAModelNodeDescriptor modelNodeDescriptor,
            [NotNull] UAQualifiedName encodingName)
        {
            Always.RequiresNotNull(dataTypeModelProvider, nameof(dataTypeModelProvider));
            Always.RequiresNotNull(modelNodeDescriptor, nameof(modelNodeDescriptor));
            Always.RequiresNotNull(encodingName, nameof(encodingName));
            // Goes through two batch stages: descriptor to data type ID, then data type ID to
            // encoding ID.
            return dataTypeModelProvider.ResolveEncodingIdsFromModelNodeDescriptors(new[] { modelNodeDescriptor }, encodingName)[0];
        }

        /// <summary>
        /// Resolves encoding IDs from given data type IDs and an encoding name.
        /// </summary>
        [Description("Resolves encoding IDs from given data type IDs and an encoding name.")]
        [ItemNotNull, NotNull]
        public static ValueResult<UAModelNodeDescriptor>[] ResolveEncodingIdsFromDataTypeIds(
            [NotNull] this IUADataTypeModelProvider dataTypeModelProvider,
            [ItemNotNull, NotNull] IReadOnlyList<UAModelNodeDescriptor> dataTypeIdList,
            [NotNull] UAQualifiedName encodingName)
        {
            Always.RequiresNotNull(dataTypeModelProvider, nameof(dataTypeModelProvider));
            // The list and each of its items are checked before any provider call, so a null entry
            // stops the whole batch.
            Always.RequiresAllNotNull(dataTypeIdList, nameof(dataTypeIdList));
            Always.RequiresNotNull(encodingName, nameof(encodingName));

            // Each data type ID is paired by index with its encoding collection result, and ToList
            // materializes the pairs so they are enumerated only once. The predicate singles out
            // pairs whose collection lookup failed; these become failed results that keep the
            // provider's failure. The remaining pairs are resolved by name using the endpoint of
            // the data type ID. For example, with IDs A and B where B's collection lookup fails, A
            // is searched for the encoding name and B yields B's original failure.
            return dataTypeIdList
                .Zip(
                    dataTypeModelProvider.GetEncodingNodeElementCollectionsFromDataTypeIds(dataTypeIdList),
                    Tuple.Create)
                .ToList()
                .IfThenElse(
                    tuple => !tuple.Item2.Succeeded,
                    tuples => tuples.Select(
                        tuple => ValueResult.FromFailed<UAModelNodeDescriptor>(tuple.Item2)),
                    tuples =>
                        ResolveEncodingIdsFromEncodingNameElementCollections(
                            tuples.Select(tuple => tuple.Item1.EndpointDescriptor).ToList(),
                            tuples.Select(tuple => tuple.Item2.Value).ToList(),
                            encodingName)
                );
        }

        /// <summary>
        /// Resolves encoding IDs from given model node descriptors and an encoding name.
        /// </summary>
        [Description("Resolves encoding IDs from given model node descriptors and an encoding name.")]
        [ItemNotNull, NotNull]
        public static ValueResult<UAModelNodeDescriptor>[] ResolveEncodingIdsFromModelNodeDescriptors(
            [NotNull] this IUADataTypeModelProvider dataTypeModelProvider,
            [ItemNotNull, NotNull] IReadOnlyList<UAModelNodeDescriptor> modelNodeDescriptorList,
            [NotNull] UAQualifiedName encodingName)
        {
            Always.RequiresNotNull(dataTypeModelProvider, nameof(dataTypeModelProvider));
            // Every descriptor must be non-null, because each one is forwarded to the provider.
            Always.RequiresAllNotNull(modelNodeDescriptorList, nameof(modelNodeDescriptorList));
            Always.RequiresNotNull(encodingName, nameof(encodingName));

            // A descriptor that cannot be mapped to a data type ID is turned into a failed
            // encoding result that keeps its original failure. The values of the successful
            // mappings go through ResolveEncodingIdsFromDataTypeIds, which can add its own
            // failures for missing collections or names.
            return dataTypeModelProvider.GetDataTypeIdsFromModelNodeDescriptors(modelNodeDescriptorList)
                .IfThenElse(
                    result => !result.Succeeded,
                    list => list.Select(ValueResult.FromFailed<UAModelNodeDescriptor>),
                    list => dataTypeModelProvider.ResolveEncodingIdsFromDataTypeIds(
                        list.Select(result => result.Value).ToList(), encodingName)
                );
        }
    }
}
