using System.Linq;
using JetBrains.Annotations;
using Opc.Ua;

namespace BriviNex.EasyOpc.UA.Sdk.Extensions;

/// <summary>
/// A class providing extension methods for the <see cref="PublishedDataSetDataTypeCollection"/> type.
/// </summary>
internal static class PublishedDataSetDataTypeCollectionExtension
{
    #region Public Extension Methods

    /// <summary>
    /// Finds a <see cref="PublishedDataSetDataType"/> item of the provided array based on its <b>dataSetName</b>.
    /// </summary>
    /// <param name="publishedDataSetDataTypeCollection">Object to operate on.</param>
    /// <param name="dataSetName">The name of the data set.</param>
    /// <returns><b>PublishedDataSetDataType</b> object or <b>null</b>, if nothing has been found.</returns>
    [CanBeNull]
    public static PublishedDataSetDataType? Find(
        [NotNull, ItemCanBeNull] this PublishedDataSetDataTypeCollection publishedDataSetDataTypeCollection,
        [NotNull] string dataSetName
    )
    {
        // Matching is ordinal and case-sensitive; the first match wins if names are duplicated.
        return publishedDataSetDataTypeCollection.FirstOrDefault(data => data is not null && dataSetName.Equals(data.Name));
    }

    #endregion
}
