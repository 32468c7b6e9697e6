using BriviNex.EasyOpc.UA.PubSub.Services;
using BriviNex.BaseLib.Extensions.Internal;
using System;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub.Json
{
    /// <summary>
    /// Part of the implementation of the SDK.
    /// This class provides part of the application programming interface (API) for manipulation of JSON messages.
    /// <i>This is an advanced API.
    /// Comply with the System Architecture to use this API in an acceptable manner.</i>
    /// </summary>
    internal static class JsonDataSetMessageTypeExtension
    {
        #region Extension methods
        /// <summary>
        /// Each JSON message type maps to the capture type of the same name. Any other value throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public static UAPubSubCaptureTypes ToUAPubSubCaptureTypes(this JsonDataSetMessageType jsonDataSetMessageType)
        {
            switch (jsonDataSetMessageType)
            {
                case JsonDataSetMessageType.KeyFrame:
                    return UAPubSubCaptureTypes.DataSetKeyFrame;
                case JsonDataSetMessageType.DeltaFrame:
                    return UAPubSubCaptureTypes.DataSetDeltaFrame;
                case JsonDataSetMessageType.Event:
                    return UAPubSubCaptureTypes.DataSetEvent;
                case JsonDataSetMessageType.KeepAlive:
                    return UAPubSubCaptureTypes.DataSetKeepAlive;
                default:
                    throw new ArgumentOutOfRangeException(nameof(jsonDataSetMessageType), jsonDataSetMessageType, null).SetErrorId("BriviNex.{CF7AAF84}");
            }
        }
        #endregion
    }
}
