using System.Diagnostics;
using JetBrains.Annotations;

using Opc.Ua;

using BriviNex.BaseLib.Text;
using BriviNex.EasyOpc.UA.Sdk;
using BriviNex.EasyOpc.UA.Sdk.PubSub.Uadp;

namespace BriviNex.EasyOpc.UA.Toolkit.PubSub.Sdk.Uadp;

/// <summary>
/// EasyOPC UA Toolkit implementation of <see cref="IUadpDiscoveryProbePayloadParserCallbacks"/>.
/// </summary>
[DebuggerDisplay("{" + nameof(ToString) + "(),nq}")]
[PublicAPI]
internal class ToolkitUadpDiscoveryProbePayloadParserCallbacks : IUadpDiscoveryProbePayloadParserCallbacks
{
    /// <summary>
    /// Initializes a new instance of the <see cref="ToolkitUadpDiscoveryProbePayloadParserCallbacks"/> class.
    /// </summary>
    /// <param name="captureMode">Operates in the capture mode (parsing of message bodies is suppressed).</param>
    public ToolkitUadpDiscoveryProbePayloadParserCallbacks(bool captureMode)
    {
        // This is the same rule as for announcements. In capture mode, probe bodies are not
        // parsed, and the flag cannot change after construction.
        ShouldParseBodies = !captureMode;
    }

    /// <inheritdoc/>
    public bool ShouldParseBodies { get; }
}
