namespace BriviNex.BaseLib.Forms.Browsing.Parts
{
    /// <summary>
    /// Represents the function to provide as an argument of the callback method.
    /// </summary>
    internal enum BrowseNodesCallBackFunction
    {
        /// <summary>
        /// These members take implicit values 0 to 13 and must stay below ReCall. Per
        /// BrowseNodesCallBackMethod, values above ReCall mark re-entrant calls, so appending more
        /// than 86 members would change that meaning.
        /// </summary>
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
        /// Tree state after node was expanded.
        /// </summary>
        ReCall = 100
    }
}
