/*
 * Shared, stateless processor callbacks for discovery traffic, allowing a chunk reassembly
 * sequence-number difference of 1 instead of the data plane's fallback of 2. Callers use the
 * single Instance.
 */
using BriviNex.EasyOpc.UA.Sdk.PubSub.Uadp;

namespace BriviNex.EasyOpc.UA.Toolkit.PubSub.Sdk.Uadp;

// ----------------------------------------------------------------------------

internal class ToolkitDiscoveryUadpNetworkMessageProcessorCallbacks : IUadpNetworkMessageProcessorCallbacks
{
    protected ToolkitDiscoveryUadpNetworkMessageProcessorCallbacks()
    {
    }

    /// <inheritdoc/>
    public int MaximumChunkReassemblySequenceNumberDifference => 1;
    [NotNull]
    public static readonly ToolkitDiscoveryUadpNetworkMessageProcessorCallbacks Instance =
        new ToolkitDiscoveryUadpNetworkMessageProcessorCallbacks();
}

// ----------------------------------------------------------------------------
