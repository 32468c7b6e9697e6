using System.Diagnostics;
using JetBrains.Annotations;

using Opc.Ua;

using BriviNex.BaseLib.Text;
using BriviNex.EasyOpc.UA.Sdk;
using BriviNex.EasyOpc.UA.Sdk.PubSub.Uadp;

namespace BriviNex.EasyOpc.UA.Toolkit.PubSub.Sdk.Uadp;

/// <summary>
/// EasyOPC UA Toolkit implementation of <see cref="IUadpDiscoveryAnnouncementPayloadParserCallbacks"/>.
/// </summary>
[DebuggerDisplay("{" + nameof(ToString) + "(),nq}")]
[PublicAPI]
internal class ToolkitUadpDiscoveryAnnouncementPayloadParserCallbacks : IUadpDiscoveryAnnouncementPayloadParserCallbacks
{
    /// <summary>
    /// Initializes a new instance of the <see cref="ToolkitUadpDiscoveryAnnouncementPayloadParserCallbacks"/> class.
    /// </summary>
    /// <param name="captureMode">Operates in the capture mode (parsing of message bodies is suppressed).</param>
    public ToolkitUadpDiscoveryAnnouncementPayloadParserCallbacks(bool captureMode)
    {
        // Capture mode only records messages, so the bodies are left unparsed; outside capture
        // mode they are always parsed. The value is fixed at construction and never changes
        // afterwards.
        ShouldParseBodies = !captureMode;
    }

    /// <inheritdoc/>
    public bool ShouldParseBodies { get; }
}
