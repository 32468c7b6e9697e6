/*
 * Generator base that serializes a network message through a caller-supplied format function and
 * emits the resulting bytes, paired with the optional data set messages, to observers through the
 * inherited Emit. A failed format is reported through the callbacks object instead of being
 * emitted.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub
{
    // ReSharper disable once ClassWithVirtualMembersNeverInherited.Global
    /// <summary>
    /// Base class for implementing network message generators.
    /// </summary>
    [CLSCompliant(false)]
    [ComVisible(false)]
    [InheritTesters(false)]
    public class NetworkMessageGenerator : ObservableMessageGenerator<(byte[] MessageData, IEnumerable<DataSetMessage>? DataSetMessages)>
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public NetworkMessageGenerator([NotNull] INetworkMessageGeneratorCallbacks networkMessageGeneratorCallbacks)
        {
            Always.RequiresNotNull(networkMessageGeneratorCallbacks, nameof(networkMessageGeneratorCallbacks));
            NetworkMessageGeneratorCallbacks = networkMessageGeneratorCallbacks;
        }

        [NotNull]
        public INetworkMessageGeneratorCallbacks NetworkMessageGeneratorCallbacks { get; }

        protected void FormatAndEmit([NotNull] Func<Stream, OperationResult> formatFunction, [NotNull] object formatFailureSource,
            [CanBeNull] IEnumerable<DataSetMessage>? dataSetMessages)
        {
            Always.RequiresNotNull(formatFunction, nameof(formatFunction));
            Always.RequiresNotNull(formatFailureSource, nameof(formatFailureSource));

            byte[] messageData;
            using (var stream = new MemoryStream())
            {
                // The format function writes into a fresh in-memory stream and reports success or
                // failure through the returned OperationResult.
                OperationResult operationResult = formatFunction(stream);
                if (!operationResult.Succeeded)
                {
                    NetworkMessageGeneratorCallbacks.OnFormatFailure(this, formatFailureSource, operationResult);
                    // Returning here means observers receive nothing for this message; only the
                    // callbacks learn of the failure, together with formatFailureSource.
                    return;
                }
                // ToArray copies the stream's whole content regardless of its current position, so
                // the format function need not rewind.
                messageData = stream.ToArray();
            }

            Emit((MessageData: messageData, DataSetMessages: dataSetMessages));
        }
    }
}
