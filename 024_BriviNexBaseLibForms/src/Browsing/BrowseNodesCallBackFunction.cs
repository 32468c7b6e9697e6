/*
 * Internal codes for each step a browse nodes callback can carry out. Values 0 to 13 run one after
 * another, while ReCall stands apart at 100.
 */
namespace BriviNex.BaseLib.Forms.Browsing
{
    internal enum BrowseNodesCallBackFunction
    {
        SetPathWaitForPath = 0,
        SetPathWaitForLeavesView = 1,
        SetPathWaitForPathUsePlace = 2,
        SetPathWaitForLeavesViewUsePlace = 3,
        ResetForm = 4,
        AddNewNodeContinue = 5,
        AddNodePath = 6,
        AddNodePathContinue = 7,
        AddSubtree = 8,
        FocusNode = 9,
        EndOfSetCurrentPath = 10,
        RemoveUnusedImages = 11,
        ExpandAll = 12,
        CollapseSublevel = 13,
        ReCall = 100,
    }
}
