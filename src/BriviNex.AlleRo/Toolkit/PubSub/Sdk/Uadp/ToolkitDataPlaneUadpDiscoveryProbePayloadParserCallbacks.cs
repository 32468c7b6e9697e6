/*
 * Parser setting for UADP discovery probes: probe bodies are parsed only when not in capture mode.
 */
namespace BriviNex.EasyOpc.UA.Toolkit.PubSub.Sdk.Uadp;

internal class ToolkitDataPlaneUadpDiscoveryProbePayloadParserCallbacks : BriviNex.EasyOpc.UA.Sdk.PubSub.Uadp.IUadpDiscoveryProbePayloadParserCallbacks
{
    public ToolkitDataPlaneUadpDiscoveryProbePayloadParserCallbacks(bool captureMode)
    {
        this.ShouldParseBodies = !captureMode;
    }

    public bool ShouldParseBodies { get; }
}
