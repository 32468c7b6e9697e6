using System.Runtime.InteropServices;

using JetBrains.Annotations;

using Opc.Ua;

using BriviNex.BaseLib.OperationModel;
using BriviNex.EasyOpc.UA.Sdk.PubSub;

namespace BriviNex.EasyOpc.UA.Toolkit.PubSub
{
    /// <summary>
    /// Intended for internal use only. Its declaration is public because there's a possibility of an
    /// application developer providing a custom implementation if needed.
    /// </summary>
    [CLSCompliant(false)]
    [ComVisible(false)]
    public interface ICaptureSink
    {
        /// <summary>
        /// Called for each captured message on a reader; all four arguments are always supplied,
        /// unlike in the error callback.
        /// </summary>
        void OnCapture([NotNull] PubSubConnectionDataType pubSubConnectionData,
            [NotNull] ReaderGroupDataType readerGroupData, [NotNull] DataSetReaderDataType dataSetReaderData,
            [NotNull] CaptureNotification captureNotification);

        /// <summary>
        /// The connection can be null when the error is not tied to one; the locators then identify
        /// where the error arose.
        /// </summary>
        void OnError([NotNull] OperationResult operationResult, [CanBeNull] PubSubConnectionDataType pubSubConnectionData, [NotNull] PubSubLocators pubSubLocators);
    }
}
