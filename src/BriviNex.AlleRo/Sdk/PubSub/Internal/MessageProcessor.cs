/*
 * Base for message processors, giving subclasses a service message context built once per
 * instance. It also offers two static helpers that enrich a parsing exception with diagnostics:
 * the raw buffer and how far the stream had read into it, and the message origin with its
 * formatted publisher ID.
 */
using System;
using System.Diagnostics.Contracts;
using System.IO;
using JetBrains.Annotations;
using Opc.Ua;
using BriviNex.EasyOpc.UA.Sdk.Utilities;
using BriviNex.EasyOpc.UA.PubSub;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub.Internal
{
    [CLSCompliant(false)]
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public class MessageProcessor
    {
        protected static void AddBufferAndBytesConsumed([NotNull] Exception exception, [NotNull] byte[] buffer, [NotNull] Stream stream)
        {
            Always.RequiresNotNull(exception, nameof(exception));
            Always.RequiresNotNull(buffer, nameof(buffer));
            Always.RequiresNotNull(stream, nameof(stream));

            // The whole buffer is attached, while the detail below covers only the consumed part;
            // for a stream of length 40 read to Position 12, the detail reads "Bytes consumed (of
            // 40): " followed by the first 12 bytes of the buffer.
            exception.Data["Buffer"] = buffer;

            var bytesConsumedLength = stream.Position;
            exception.AddDetail($"Bytes consumed (of {stream.Length}): {buffer.LongTake(bytesConsumedLength).AsArray().ToString(format: ArrayFormattingParameters.OfByteHexLimitedTo100)}");
        }

        protected static void AddOriginAndPublisherId([NotNull] Exception exception, [NotNull] object origin,
            [CanBeNull] object publisherId)
        {
            Always.RequiresNotNull(exception, nameof(exception));
            Always.RequiresNotNull(origin, nameof(origin));
            // publisherId may be null; it is not checked here, only passed to the formatter.
            exception.AddDetail(
                $"Origin \"{origin}\", publisher ID {UAPubSubUtilities.FormatInternalPublisherId(publisherId)}.");
        }

        #region Protected properties

        [NotNull] protected ServiceMessageContext ServiceMessageContext { get; } = ServiceMessageContextUtilities.CreateDefaultBetter();

        #endregion
    }
}
