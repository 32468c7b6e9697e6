/*
 * Parser settings for UADP discovery announcements: unknown message types are always allowed, and
 * bodies are parsed only when not in capture mode.
 */
using BriviNex.EasyOpc.UA.Sdk.PubSub.Uadp;

namespace BriviNex.EasyOpc.UA.Toolkit.PubSub.Sdk.Uadp;

internal class ToolkitDataPlaneUadpDiscoveryAnnouncementPayloadParserCallbacks : IUadpDiscoveryAnnouncementPayloadParserCallbacks
{
    public ToolkitDataPlaneUadpDiscoveryAnnouncementPayloadParserCallbacks(
        bool captureMode)
    {
        this.ShouldParseBodies = !captureMode;
    }

    public bool AllowUnknownMessageTypes => true;

    public bool ShouldParseBodies { get; }
}
