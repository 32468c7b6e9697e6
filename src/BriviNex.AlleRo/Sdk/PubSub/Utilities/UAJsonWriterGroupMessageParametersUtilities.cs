/*
 * Converts an SDK JSON writer group message setting into a UAJsonWriterGroupMessageParameters.
 * CreateFrom makes an empty object and passes it to AssignFrom. AssignFrom fills the fields shared
 * by all writer groups through UAWriterGroupMessageParametersUtilities, then sets the JSON network
 * message content mask.
 */
using JetBrains.Annotations;
using Opc.Ua;
using BriviNex.EasyOpc.UA.PubSub.Configuration;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub.Utilities
{
    internal static class UAJsonWriterGroupMessageParametersUtilities
    {
        public static void AssignFrom([NotNull] UAJsonWriterGroupMessageParameters uaJsonWriterGroupMessageParameters,
            [NotNull] JsonWriterGroupMessageDataType jsonWriterGroupMessageData)
        {
            UAWriterGroupMessageParametersUtilities.AssignFrom(uaJsonWriterGroupMessageParameters,
                jsonWriterGroupMessageData);
            // The mask is cast numerically, so each SDK flag bit lands on the bit with the same
            // value in UAJsonNetworkMessageContentMask.
            uaJsonWriterGroupMessageParameters.NetworkMessageContentMask =
                (UAJsonNetworkMessageContentMask) jsonWriterGroupMessageData.NetworkMessageContentMask;
        }

        [NotNull]
        public static UAJsonWriterGroupMessageParameters CreateFrom(
            [NotNull] JsonWriterGroupMessageDataType jsonWriterGroupMessageData)
        {
            var jsonWriterGroupMessageParameters = new UAJsonWriterGroupMessageParameters();
            AssignFrom(jsonWriterGroupMessageParameters, jsonWriterGroupMessageData);
            return jsonWriterGroupMessageParameters;
        }
    }
}
