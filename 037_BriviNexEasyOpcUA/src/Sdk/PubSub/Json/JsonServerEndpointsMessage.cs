/*
 * Represents a JSON discovery message that lists a publisher's server endpoints as an optional
 * EndpointDescriptionCollection. As with the connection message, origin and publisher id must be
 * non-null, and no writer group name is passed to the base. PublisherId is redeclared with new as
 * non-null, which hides the base property instead of overriding it.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using Opc.Ua;

using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub.Json
{
    [CLSCompliant(false)]
    [ComVisible(false)]
    public class JsonServerEndpointsMessage : JsonDiscoveryMessage
    {
        public JsonServerEndpointsMessage(
            long tickReceivedOrGenerated, DateTimeOffset dateTimeOffsetReceivedOrGenerated,
            [NotNull] object origin, [NotNull] object publisherId,
            [CanBeNull] string messageId, [CanBeNull] string messageType, DateTime timestamp,
            [CanBeNull, ItemCanBeNull] EndpointDescriptionCollection endpoints, bool retain, bool compressed)
        : base(
            tickReceivedOrGenerated, dateTimeOffsetReceivedOrGenerated, origin.PassThroughNonNull(nameof(origin)),
            publisherId.PassThroughNonNull(nameof(publisherId)), null,
            messageId, messageType, timestamp, retain, compressed)
        {
            // The collection reference is stored as passed, not copied.
            Endpoints = endpoints;
        }

        [CanBeNull, ItemNotNull]
        public EndpointDescriptionCollection? Endpoints { get; }

        /// <summary>
        /// (Overrides <see cref="NetworkMessage.PublisherId"/>.)
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public new object PublisherId => base.PublisherId;

        /// <summary>
        /// Returns a human readable representation of this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="String"/> that contains a human readable representation of this instance.
        /// </returns>
        [MustUseReturnValue]
        public override string ToString()
        {
            // Only the endpoint count is reported: three endpoints give ", endpoints=3", an empty
            // collection gives ", endpoints=0", and null adds nothing.
            return
                base.ToString() +
                (Endpoints is null ? "" : $", endpoints={Endpoints.Count}");
        }
    }
}
