using System.Diagnostics;
using JetBrains.Annotations;
using Opc.Ua;
using BriviNex.BaseLib.Collections.ObjectModel.Extensions;
using BriviNex.EasyOpc.UA.PubSub.Configuration;
using BriviNex.EasyOpc.UA.Toolkit;


namespace BriviNex.EasyOpc.UA.Sdk.PubSub.Utilities;

/// <summary>
/// Contains utility functions related to the <see cref="UAWriterGroupData"/> class.
/// </summary>
internal static class UAWriterGroupDataUtilities
{
    /// <summary>
    /// Assigns values from a SDK writer group data type.
    /// </summary>
    /// <param name="uaWriterGroupData">UA writer group data.</param>
    /// <param name="sdkWriterGroupDataType">SDK writer group data type.</param>
    /// <param name="converter">Converter.</param>
    /// <param name="sdkNamespaceTable">SDK namespace table.</param>
    public static void AssignFrom(
        [NotNull] UAWriterGroupData uaWriterGroupData,
        [NotNull] WriterGroupDataType sdkWriterGroupDataType,
        [NotNull] UAConverter converter,
        [NotNull] StringTable sdkNamespaceTable)
    {
        Debug.Assert(uaWriterGroupData is not null);
        Debug.Assert(sdkWriterGroupDataType is not null);
        Debug.Assert(converter is not null);
        Debug.Assert(sdkNamespaceTable is not null);

        // Shared writer group element fields are assigned before the writers are added.
        UAWriterGroupElementUtilities.AssignFrom(uaWriterGroupData, sdkWriterGroupDataType, converter, sdkNamespaceTable);

        // A null writer list adds nothing, and null entries within it are skipped.
        sdkWriterGroupDataType.DataSetWriters?.ForEach(data =>
        {
            if (data is not null)
            {
                // Each writer is converted with the same converter and namespace table as the
                // group.
                uaWriterGroupData.DataSetWriters.WeakAdd(UADataSetWriterDataUtilities.CreateFrom(
                    data, converter, sdkNamespaceTable));
            }
        });
    }

    /// <summary>
    /// Creates UA writer group data from a SDK writer group data type.
    /// </summary>
    /// <param name="sdkWriterGroupDataType">SDK writer group data type.</param>
    /// <param name="converter">Converter.</param>
    /// <param name="sdkNamespaceTable">SDK namespace table.</param>
    [NotNull]
    public static UAWriterGroupData CreateFrom(
        [NotNull] WriterGroupDataType sdkWriterGroupDataType,
        [NotNull] UAConverter converter,
        [NotNull] StringTable sdkNamespaceTable)
    {
        // The new group starts empty, so its writers are exactly those converted from the SDK
        // data.
        var result = new UAWriterGroupData();
        AssignFrom(result, sdkWriterGroupDataType, converter, sdkNamespaceTable);
        return result;
    }
}
