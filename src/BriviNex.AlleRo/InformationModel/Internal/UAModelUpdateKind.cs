using System.Runtime.InteropServices;

namespace BriviNex.EasyOpc.UA.InformationModel.Internal;

/// <summary>
/// Represents a notification by the engine whether a model changed or went totally offline.
/// </summary>
[ComVisible(false)]
public enum UAModelUpdateKind
{
    /// <summary>
    /// Update is not feasible, model is shutting down.
    /// </summary>
    Unfeasible,

    /// <summary>
    /// Model is updated by a model change.
    /// </summary>
    ModelChange,

    /// <summary>
    /// Model has gone offline.
    /// </summary>
    ModelOffline
}
