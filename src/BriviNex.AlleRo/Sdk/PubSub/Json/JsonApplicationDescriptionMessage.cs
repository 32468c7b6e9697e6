/*
 * Holds a discovery message that carries an application description and a list of server
 * capabilities on top of the common discovery fields. The constructor passes origin and
 * publisherId through Always.PassThroughNonNull before they reach the base. ToString extends the
 * base text only when a description with a non-null application URI is present.
 */
using System.Diagnostics;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.ComponentModel.Design;
using BriviNex.BaseLib.Diagnostics;
using Opc.Ua;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub.Json
{
    /// <summary>
    /// Represents a parsed <c>ApplicationDescription</c> network message.
    /// </summary>
    [CLSCompliant(false)]
    [ComVisible(false)]
    public class JsonApplicationDescriptionMessage : JsonDiscoveryMessage
    {
        /// <summary>
        /// The writer group name is always null for this message kind. Unlike the base discovery
        /// message, publisherId must be non-null here.
        /// </summary>
        public JsonApplicationDescriptionMessage(long tickReceivedOrGenerated,
            DateTimeOffset dateTimeOffsetReceivedOrGenerated,
            [NotNull] object origin, [NotNull] object publisherId, [CanBeNull] string messageId,
            [CanBeNull] string messageType, DateTime timestamp,
            [CanBeNull] ApplicationDescription description,
            [CanBeNull, ItemCanBeNull] StringCollection serverCapabilities,
            bool retain, bool compressed)
            : base(tickReceivedOrGenerated: tickReceivedOrGenerated,
                dateTimeOffsetReceivedOrGenerated: dateTimeOffsetReceivedOrGenerated,
                origin: Always.PassThroughNonNull(origin), publisherId: Always.PassThroughNonNull(publisherId),
                writerGroupName: null, messageId, messageType, timestamp, retain, compressed)
        {
            Description = description;
            ServerCapabilities = serverCapabilities;
        }

        [CanBeNull]
        public ApplicationDescription Description { get; }

        /// <summary>
        /// Re-exposes the base publisher id as non-null, which the constructor's non-null check on
        /// publisherId supports. The attribute hides it from debugger views.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never), NotNull]
        public object PublisherId => base.PublisherId!;

        [CanBeNull]
        [ItemCanBeNull]
        public StringCollection ServerCapabilities { get; }

        [MustUseReturnValue]
        public override string ToString()
        {
            var applicationUri = this.Description?.ApplicationUri;
            // For example, with ApplicationUri "urn:a" the result is the base text followed by ",
            // applicationUri=urn:a". With no description or no URI, only the base text is
            // returned.
            return base.ToString() + (applicationUri == null ? "" : ", applicationUri=" + applicationUri);
        }
    }
}
