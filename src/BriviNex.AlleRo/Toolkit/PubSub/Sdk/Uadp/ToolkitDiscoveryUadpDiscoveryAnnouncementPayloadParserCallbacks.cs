/*
 * Shared, stateless callbacks that tell the discovery announcement payload parser to accept
 * unknown message types and to parse announcement bodies. The constructor is protected, so callers
 * outside subclasses use the single Instance.
 */
using BriviNex.EasyOpc.UA.Sdk.PubSub.Uadp;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Extensions.Internal;

namespace BriviNex.EasyOpc.UA.Toolkit.PubSub.Sdk.Uadp;

// ----------------------------------------------------------------------------

internal class ToolkitDiscoveryUadpDiscoveryAnnouncementPayloadParserCallbacks : IUadpDiscoveryAnnouncementPayloadParserCallbacks
{
    protected ToolkitDiscoveryUadpDiscoveryAnnouncementPayloadParserCallbacks()
    {
    }

    /// <inheritdoc/>
    public bool AllowUnknownMessageTypes => true;

    /// <inheritdoc/>
    public bool ShouldParseBodies => true;
    /// <summary>
    /// Single shared instance, safe to share because the class holds no state.
    /// </summary>
    [NotNull]
    public static readonly ToolkitDiscoveryUadpDiscoveryAnnouncementPayloadParserCallbacks Instance =
        new ToolkitDiscoveryUadpDiscoveryAnnouncementPayloadParserCallbacks();
}

// ----------------------------------------------------------------------------
