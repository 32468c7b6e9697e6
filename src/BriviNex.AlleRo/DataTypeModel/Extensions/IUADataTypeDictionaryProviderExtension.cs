/*
 * Wraps the batch lookups of a data type dictionary provider so they can be used one ID at a time,
 * and resolves encoding IDs into data type descriptors. Each single-ID method checks its
 * arguments, puts the ID in a one-element array, calls the matching batch method and returns
 * element 0. Resolution runs in two stages: encoding IDs are mapped to description IDs, then each
 * description ID is looked up once for its dictionary ID and once for its description, and the two
 * results are joined into a UADataTypeDescriptor. Every step relies on element i of each result
 * array belonging to input i.
 */
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using System.Runtime.InteropServices;
using System.ComponentModel;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.EasyOpc.UA.InformationModel;
using Always = BriviNex.BaseLib.Diagnostics.Always;

namespace BriviNex.EasyOpc.UA.DataTypeModel.Extensions;

/// <summary>
/// Extends the operation of <see cref="IUADataTypeDictionaryProvider"/>.
/// </summary>
[ComVisible(false)]
public static class IUADataTypeDictionaryProviderExtension
{

    /// <summary>
    /// In DataTypeDictionary model, gets a data type description from given data type description ID.
    /// </summary>
    [Description("In DataTypeDictionary model, gets a data type description from given data type description ID.")]
    [NotNull]
    public static ValueResult GetDataTypeDescriptionFromDataTypeDescriptionId(
        [NotNull] this IUADataTypeDictionaryProvider dataTypeDictionaryProvider,
        [NotNull] UAModelNodeDescriptor dataTypeDescriptionId)
    {
        // Null checks come first, so a null reaches neither the provider's batch method nor the
        // one-element array.
        Always.RequiresNotNull(dataTypeDictionaryProvider, nameof(dataTypeDictionaryProvider));
        Always.RequiresNotNull(dataTypeDescriptionId, nameof(dataTypeDescriptionId));

        // Element 0 is the only result, since the array holds just dataTypeDescriptionId; this
        // depends on the batch method returning one result per input, in order.
        return dataTypeDictionaryProvider.GetDataTypeDescriptionsFromDataTypeDescriptionIds(new[] { dataTypeDescriptionId })[0];
    }

    /// <summary>
    /// In DataTypeDictionary model, gets a data type description ID from given data type encoding ID.
    /// </summary>
    [Description("In DataTypeDictionary model, gets a data type description ID from given data type encoding ID.")]
    [NotNull]
    public static ValueResult<UAModelNodeDescriptor> GetDataTypeDescriptionIdFromDataTypeEncodingId(
        [NotNull] this IUADataTypeDictionaryProvider dataTypeDictionaryProvider,
        [NotNull] UAModelNodeDescriptor dataTypeEncodingId)
    {
        Always.RequiresNotNull(dataTypeDictionaryProvider, nameof(dataTypeDictionaryProvider));
        Always.RequiresNotNull(dataTypeEncodingId, nameof(dataTypeEncodingId));

        // The same one-element pattern applies here: the encoding ID goes in alone, and its
        // ValueResult comes back at index 0.
        return dataTypeDictionaryProvider.GetDataTypeDescriptionIdsFromDataTypeEncodingIds(new[] { dataTypeEncodingId })[0];
    }

    /// <summary>
    /// Gets a data type dictionary from given data type dictionary ID.
    /// </summary>
    [Description("Gets a data type dictionary from given data type dictionary ID.")]
    [NotNull]
    public static ValueResult<byte[]> GetDataTypeDictionaryFromDataTypeDictionaryId(
        [NotNull] this IUADataTypeDictionaryProvider dataTypeDictionaryProvider,
        [NotNull] UAModelNodeDescriptor dataTypeDictionaryId)
    {
        Always.RequiresNotNull(dataTypeDictionaryProvider, nameof(dataTypeDictionaryProvider));
        Always.RequiresNotNull(dataTypeDictionaryId, nameof(dataTypeDictionaryId));

        // The dictionary arrives as raw bytes in a ValueResult<byte[]>; nothing is parsed here,
        // and the batch result at index 0 is returned as is.
        return dataTypeDictionaryProvider.GetDataTypeDictionariesFromDataTypeDictionaryIds(new[] { dataTypeDictionaryId })[0];
    }

    /// <summary>
    /// Gets a data type dictionary ID from given data type description ID.
    /// </summary>
    [Description("Gets a data type dictionary ID from given data type description ID.")]
    [NotNull]
    public static ValueResult<UAModelNodeDescriptor> GetDataTypeDictionaryIdFromDataTypeDescriptionId(
        [NotNull] this IUADataTypeDictionaryProvider dataTypeDictionaryProvider,
        [NotNull] UAModelNodeDescriptor dataTypeDescriptionId)
    {
        Always.RequiresNotNull(dataTypeDictionaryProvider, nameof(dataTypeDictionaryProvider));
        Always.RequiresNotNull(dataTypeDescriptionId, nameof(dataTypeDescriptionId));

        // Returns the dictionary ID that the batch method gives for the single description ID; the
        // private resolver below calls the same batch method for whole lists.
        return dataTypeDictionaryProvider.GetDataTypeDictionaryIdsFromDataTypeDescriptionIds(new[] { dataTypeDescriptionId })[0];
    }

    /// <summary>
    /// Resolves a data type descriptor from given data type encoding ID.
    ///   Uses <see cref="UADataTypeDescriptor"/>.
    /// </summary>
    [Description("Resolves a data type descriptor from given data type encoding ID.")]
    [NotNull]
    public static ValueResult<UADataTypeDescriptor> ResolveDataTypeDescriptorFromDataTypeEncodingId(
        [NotNull] this IUADataTypeDictionaryProvider dataTypeDictionaryProvider,
        [NotNull] UAModelNodeDescriptor dataTypeEncodingId)
    {
        Always.RequiresNotNull(dataTypeDictionaryProvider, nameof(dataTypeDictionaryProvider));
        Always.RequiresNotNull(dataTypeEncodingId, nameof(dataTypeEncodingId));

        // Goes through this class's batch resolver rather than a provider method, so one encoding
        // ID is resolved by the same two-stage path as a list, and its descriptor is element 0.
        return ResolveDataTypeDescriptorsFromDataTypeEncodingIds(dataTypeDictionaryProvider, new[] { dataTypeEncodingId })[0];
    }

    /// <summary>
    /// Resolves data type descriptors from given data type encoding IDs.
    /// </summary>
    [Description("Resolves data type descriptors from given data type encoding IDs.")]
    [ItemNotNull, NotNull]
    public static ValueResult<UADataTypeDescriptor>[] ResolveDataTypeDescriptorsFromDataTypeEncodingIds(
        [NotNull] this IUADataTypeDictionaryProvider dataTypeDictionaryProvider,
        [ItemNotNull, NotNull] IReadOnlyList<UAModelNodeDescriptor> dataTypeEncodingIdList)
    {
        Always.RequiresNotNull(dataTypeDictionaryProvider, nameof(dataTypeDictionaryProvider));
        // The IfThenElse call below tests each description ID result for failure. Failed results
        // are turned by ValueResult.FromFailed into failed descriptor results. The success branch
        // reads Value from each result it gets, so it depends on receiving only succeeded ones.
        // Example: encoding IDs [e1, e2] that yield description IDs [d1, d2] both succeed, so [d1,
        // d2] goes on to the private resolver.
        Always.RequiresAllNotNull(dataTypeEncodingIdList, nameof(dataTypeEncodingIdList));

        // Follow conditional path
        return dataTypeDictionaryProvider.GetDataTypeDescriptionIdsFromDataTypeEncodingIds(dataTypeEncodingIdList)
            .IfThenElse(
                result => !result.Succeeded,
                list => list.Select(ValueResult.FromFailed<UADataTypeDescriptor>),
                // Follow the success path
                list => ResolveDataTypeDescriptorsFromDataTypeDescriptionIds(dataTypeDictionaryProvider,
                    list.Select(result => result.Value).ToList()));
    }


    /// <summary>
    /// Resolves data type descriptors from given data description IDs.
    /// </summary>
    [ItemNotNull, NotNull]
    private static ValueResult<UADataTypeDescriptor>[] ResolveDataTypeDescriptorsFromDataTypeDescriptionIds(
        [NotNull] this IUADataTypeDictionaryProvider dataTypeDictionaryProvider,
        [ItemNotNull, NotNull] IReadOnlyList<UAModelNodeDescriptor> dataTypeDescriptionIdList)
    {
        // Both provider calls get the same description ID list, so Zip pairs element i of the
        // dictionary ID results with element i of the description results. ValueResult.Combine
        // then hands both values to the lambda that builds the descriptor. Example: [d1, d2]
        // yields dictionary IDs [D1, D2] and descriptions [x1, x2], giving descriptors (D1, x1)
        // and (D2, x2); if one batch returned fewer items, Zip would stop at the shorter length.
        return dataTypeDictionaryProvider.GetDataTypeDictionaryIdsFromDataTypeDescriptionIds(dataTypeDescriptionIdList)
            .Zip(dataTypeDictionaryProvider.GetDataTypeDescriptionsFromDataTypeDescriptionIds(
                dataTypeDescriptionIdList),
                (dataTypeDictionaryIdResult, dataTypeDescriptionResult) =>
                ValueResult.Combine(dataTypeDictionaryIdResult, dataTypeDescriptionResult,
                    (dataTypeDictionaryId, dataTypeDescription) => new UADataTypeDescriptor(
                        dataTypeDictionaryId, dataTypeDescription))).ToArray();
    }
}
