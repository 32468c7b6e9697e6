using JetBrains.Annotations;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub.Uadp;

/// <summary>
/// Dummy UADP discovery probe payload parser callbacks.
/// </summary>
class DummyUadpDiscoveryProbePayloadParserCallbacks : IUadpDiscoveryProbePayloadParserCallbacks
{
    /// <summary>
    /// Initializes a new instance of the <see cref="DummyUadpDiscoveryProbePayloadParserCallbacks"/> class.
    /// </summary>
    protected DummyUadpDiscoveryProbePayloadParserCallbacks()
    {
    }

    /// <summary>
    /// Gets a value indicating whether the bodies should be parsed.
    /// </summary>
    public bool ShouldParseBodies => false;

    /// <summary>
    /// Gets the shared instance.
    /// </summary>
    [NotNull]
    public static readonly DummyUadpDiscoveryProbePayloadParserCallbacks Instance = new();
}
