using System.Diagnostics;
using System.Linq;
using JetBrains.Annotations;
using Opc.Ua;
using BriviNex.EasyOpc.UA.PubSub.Configuration;


namespace BriviNex.EasyOpc.UA.Sdk.PubSub.Utilities;

/// <summary>
/// Contains utility functions related to the <see cref="UAUadpWriterGroupMessageParameters"/> class.
/// </summary>
internal static class UAUadpWriterGroupMessageParametersUtilities
{
    /// <summary>
    /// Assigns values from a SDK UADP writer group message data.
    /// </summary>
    /// <param name="uaUadpWriterGroupMessageParameters">UA UADP writer group message parameters.</param>
    /// <param name="uadpWriterGroupMessageData">UADP writer group message data.</param>
    public static void AssignFrom(
        [NotNull] UAUadpWriterGroupMessageParameters uaUadpWriterGroupMessageParameters,
        [NotNull] UadpWriterGroupMessageDataType uadpWriterGroupMessageData)
    {
        Debug.Assert(uaUadpWriterGroupMessageParameters is not null);
        Debug.Assert(uadpWriterGroupMessageData is not null);

        // Base writer group message fields are assigned before the UADP-specific ones.
        UAWriterGroupMessageParametersUtilities.AssignFrom(
            uaUadpWriterGroupMessageParameters, uadpWriterGroupMessageData);
        uaUadpWriterGroupMessageParameters.DataSetOrdering = (UADataSetOrdering)uadpWriterGroupMessageData.DataSetOrdering;
        // GroupVersion is widened to long, so every unsigned value fits.
        uaUadpWriterGroupMessageParameters.GroupVersion = (long) uadpWriterGroupMessageData.GroupVersion;
        uaUadpWriterGroupMessageParameters.NetworkMessageContentMask =
            (UAUadpNetworkMessageContentMask) (int) uadpWriterGroupMessageData.NetworkMessageContentMask;
        // Every negative publishing offset becomes -1.0, for example [-5, 2.5] gives [-1, 2.5]; a
        // null array gives an empty one.
        uaUadpWriterGroupMessageParameters.PublishingOffsets = uadpWriterGroupMessageData.PublishingOffset?
            .Select((d) => (d < 0) ? -1.0 : d).ToArray() ?? [];
        // A negative sampling offset is stored as -1.0, matching the publishing offsets.
        uaUadpWriterGroupMessageParameters.SamplingOffset = (uadpWriterGroupMessageData.SamplingOffset < 0)
            ? -1.0 : uadpWriterGroupMessageData.SamplingOffset;
    }

    /// <summary>
    /// Creates UA UADP writer group message parameters from a SDK UADP writer group message data.
    /// </summary>
    /// <param name="uadpWriterGroupMessageData">SDK UADP writer group message data.</param>
    [NotNull]
    public static UAUadpWriterGroupMessageParameters CreateFrom(
        [NotNull] UadpWriterGroupMessageDataType uadpWriterGroupMessageData)
    {
        var result = new UAUadpWriterGroupMessageParameters();
        AssignFrom(result, uadpWriterGroupMessageData);
        return result;
    }
}
