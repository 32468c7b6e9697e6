using System.Diagnostics;
using JetBrains.Annotations;
using Opc.Ua;
using BriviNex.EasyOpc.UA.PubSub.Configuration;


namespace BriviNex.EasyOpc.UA.Sdk.PubSub.Utilities;

/// <summary>
/// Contains utility functions related to the <see cref="UAUadpDataSetWriterMessageParameters"/> class.
/// </summary>
internal static class UAUadpDataSetWriterMessageParametersUtilities
{
    /// <summary>
    /// Assigns values from a SDK UADP data set writer message data.
    /// </summary>
    /// <param name="uaUadpDataSetWriterMessageParameters">UAUadpDataSetWriterMessageParameters.</param>
    /// <param name="sdkUadpDataSetWriterMessageData">SDK UADP data set writer message data.</param>
    public static void AssignFrom(
        [NotNull] UAUadpDataSetWriterMessageParameters uaUadpDataSetWriterMessageParameters,
        [NotNull] UadpDataSetWriterMessageDataType sdkUadpDataSetWriterMessageData)
    {
        Debug.Assert(uaUadpDataSetWriterMessageParameters is not null);
        Debug.Assert(sdkUadpDataSetWriterMessageData is not null);

        // The base writer message fields are assigned first; the UADP-specific fields below come
        // after them.
        UADataSetWriterMessageParametersUtilities.AssignFrom(
            uaUadpDataSetWriterMessageParameters, sdkUadpDataSetWriterMessageData);
        // The unsigned SDK sizes and offsets are cast to the library's int properties.
        uaUadpDataSetWriterMessageParameters.ConfiguredSize = (int) sdkUadpDataSetWriterMessageData.ConfiguredSize;
        // The mask is converted through int, so its bits carry over unchanged into the library's
        // flags type.
        uaUadpDataSetWriterMessageParameters.DataSetMessageContentMask =
            (UAUadpDataSetMessageContentMask) (int) sdkUadpDataSetWriterMessageData.DataSetMessageContentMask;
        uaUadpDataSetWriterMessageParameters.DataSetOffset = (int) sdkUadpDataSetWriterMessageData.DataSetOffset;
        // Network message number is copied like the offset fields above.
        uaUadpDataSetWriterMessageParameters.NetworkMessageNumber = (int) sdkUadpDataSetWriterMessageData.NetworkMessageNumber;
    }

    /// <summary>
    /// Creates UA UADP data set writer message parameters from an SDK UADP data set writer message data.
    /// </summary>
    /// <param name="sdkUadpDataSetWriterMessageData">SDK UADP data set writer message data.</param>
    [NotNull]
    public static UAUadpDataSetWriterMessageParameters CreateFrom(
        [NotNull] UadpDataSetWriterMessageDataType sdkUadpDataSetWriterMessageData)
    {
        // The result comes from AssignFrom, so creation and assignment cannot drift apart.
        var result = new UAUadpDataSetWriterMessageParameters();
        AssignFrom(result, sdkUadpDataSetWriterMessageData);
        return result;
    }
}
