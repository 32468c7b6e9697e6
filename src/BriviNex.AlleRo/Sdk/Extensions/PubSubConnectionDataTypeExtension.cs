using System.Linq;
using JetBrains.Annotations;
using Opc.Ua;

namespace BriviNex.EasyOpc.UA.Sdk.Extensions;

/// <summary>
/// A class providing extension methods for the <see cref="PubSubConnectionDataType"/> type.
/// </summary>
internal static class PubSubConnectionDataTypeExtension
{
    #region Public Extension Methods

    /// <summary>
    /// Determines whether this <see cref="PubSubConnectionDataType"/> has data set readers, that is
    /// any <see cref="ReaderGroupDataType"/> has any <see cref="DataSetReaderDataType"/> objects.
    /// </summary>
    /// <param name="pubSubConnectionDataType"><see cref="PubSubConnectionDataType"/> object to operate on.</param>
    /// <returns><b>True</b> if there is any <see cref="DataSetReaderDataType"/> object; otherwise, <b>False</b>.</returns>
    public static bool HasDataSetReaders([NotNull] this PubSubConnectionDataType pubSubConnectionDataType)
    {
        // A null reader group in the collection would throw here; empty groups count as having no
        // readers.
        return pubSubConnectionDataType.ReaderGroups.Any(group => group.DataSetReaders.Count != 0);
    }

    /// <summary>
    /// Determines whether this <see cref="PubSubConnectionDataType"/> has data set writers, that is
    /// any <see cref="WriterGroupDataType"/> has any <see cref="DataSetWriterDataType"/> objects.
    /// </summary>
    /// <param name="pubSubConnectionDataType"><see cref="PubSubConnectionDataType"/> object to operate on.</param>
    /// <returns><b>True</b> if there is any <see cref="DataSetWriterDataType"/> object; otherwise, <b>False</b>.</returns>
    public static bool HasDataSetWriters([NotNull] this PubSubConnectionDataType pubSubConnectionDataType)
    {
        // A group with zero writers does not count, so a connection with only empty groups returns
        // false.
        return pubSubConnectionDataType.WriterGroups.Any(group => group.DataSetWriters.Count != 0);
    }

    /// <summary>
    /// Refreshes the header layout uris of PubSubConnection.
    /// </summary>
    /// <param name="pubSubConnectionDataType"><see cref="PubSubConnectionDataType"/> object to operate on.</param>
    /// <param name="force">if set to <b>True</b>, the current value will be overwritten even if it is not empty.</param>
    public static void RefreshHeaderLayoutUris(
        [NotNull] this PubSubConnectionDataType pubSubConnectionDataType, bool force)
    {
        // Only writer groups are refreshed; reader groups are left as they are.
        pubSubConnectionDataType.WriterGroups.ForEach(groupData =>
        {
            groupData.RefreshHeaderLayoutUri(force);
        });
    }

    #endregion
}
