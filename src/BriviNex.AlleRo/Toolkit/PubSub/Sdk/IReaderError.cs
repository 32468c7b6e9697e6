using System.Runtime.InteropServices;

using JetBrains.Annotations;

using Opc.Ua;

using BriviNex.BaseLib.OperationModel;

namespace BriviNex.EasyOpc.UA.Toolkit.PubSub.Sdk
{
    /// <summary>
    /// Intended for internal use only. Its declaration is public because there's a possibility of an
    /// application developer providing a custom implementation if needed.
    /// </summary>
    [CLSCompliant(false)]
    [ComVisible(false)]
    public interface IReaderError
    {
        /// <summary>
        /// Clears the error state set by the error situation call for the same connection, group
        /// and reader.
        /// </summary>
        void ErrorResolved([NotNull] PubSubConnectionDataType pubSubConnectionData,
            [NotNull] ReaderGroupDataType readerGroupData, [NotNull] DataSetReaderDataType dataSetReaderData);

        /// <summary>
        /// Marks this reader as being in error until it is resolved.
        /// </summary>
        void ErrorSituation([NotNull] PubSubConnectionDataType pubSubConnectionData,
            [NotNull] ReaderGroupDataType readerGroupData, [NotNull] DataSetReaderDataType dataSetReaderData);

        /// <summary>
        /// Reports whether the reader is currently in error.
        /// </summary>
        bool InError([NotNull] PubSubConnectionDataType pubSubConnectionData, [NotNull] ReaderGroupDataType readerGroupData,
            [NotNull] DataSetReaderDataType dataSetReaderData);
    }
}
