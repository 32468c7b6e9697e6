using JetBrains.Annotations;

namespace BriviNex.EasyOpc.UA.PubSub.Services.OperationModel;

/// <summary>
/// Provides information about a capture that has been received.
/// </summary>
/// <seealso cref="UAPubSubCaptureEventHandler"/>
partial class UAPubSubCaptureEventArgs
{
    /// <summary>
    /// Object invariant - use Code Contracts.
    /// </summary>
    [UsedImplicitly]
    private void ObjectInvariant()
    {
        // The same rules as the Arguments setter and the Tick setter, checked as an object
        // invariant.
        BriviNex.BaseLib.Invariant.Require(_arguments != null);
        BriviNex.BaseLib.Invariant.Require(_tick >= 0);
    }
}
