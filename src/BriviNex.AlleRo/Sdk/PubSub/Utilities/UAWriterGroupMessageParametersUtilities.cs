using JetBrains.Annotations;
using Opc.Ua;
using BriviNex.EasyOpc.UA.PubSub.Configuration;


namespace BriviNex.EasyOpc.UA.Sdk.PubSub.Utilities;

/// <summary>
/// Contains utility functions related to the <see cref="UAWriterGroupMessageParameters"/> class.
/// </summary>
internal static class UAWriterGroupMessageParametersUtilities
{
    /// <summary>
    /// Assigns values from a SDK writer group message data.
    /// </summary>
    /// <param name="uaWriterGroupMessageParameters">UAWriterGroupMessageParameters.</param>
    /// <param name="writerGroupMessageData">SDK writer group message data.</param>
    public static void AssignFrom(
        [NotNull] UAWriterGroupMessageParameters uaWriterGroupMessageParameters,
        [NotNull] WriterGroupMessageDataType writerGroupMessageData)
    {
    }
}
