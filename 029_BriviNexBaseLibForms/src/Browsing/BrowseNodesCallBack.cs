/*
 * Names the callback steps of a browse form and gives their signature: an optional parameter
 * object plus a flag marking a repeated call.
 */
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Forms.Browsing;

internal enum BrowseNodesCallBackFunction
{
    SetPathWaitForPath,

    SetPathWaitForLeavesView,

    SetPathWaitForPathUsePlace,

    SetPathWaitForLeavesViewUsePlace,

    ResetForm,

    AddNewNodeContinue,

    AddNodePath,

    AddNodePathContinue,

    AddSubtree,

    FocusNode,

    EndOfSetCurrentPath,

    RemoveUnusedImages,

    ExpandAll,

    CollapseSublevel,

    /// <summary>
    /// Set to 100, apart from the other members, which run from 0 to 13.
    /// </summary>
    ReCall = 100,
}

/// <summary>
/// Delegate for <see cref="BrowseNodesForm.CallBack"/>.
/// </summary>
/// <param name="prms">Method parameters.</param>
/// <param name="isReCall">Following previous call.</param>
internal delegate void BrowseNodesCallBackMethod(
    [CanBeNull] BrowseNodesCallBackParameters prms, bool isReCall = false);
