/*
 * Declares the private nested types of BrowseNodesControl: static key objects, a delegate, small
 * enums and parameter holders whose fields are all fixed at construction, apart from two. Eleven
 * holders derive from BrowseNodesCallBackParameters; ten of them pass the base a fixed
 * BrowseNodesCallBackFunction value, so the class chosen decides the function tag, while
 * SetPathWaitForCallBackParameters takes the tag from its caller. Four of them carry another
 * BrowseNodesCallBackParameters in CallBackPrms, so one callback record can hold a further one.
 * The other helpers (wait parameters, BrowseChildrenJob0Parameters, StatusLink) do not derive from
 * that base and only bundle values.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Threading;
using System.Windows.Forms;

using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using O = System.Object;

#pragma warning disable 1587


namespace BriviNex.BaseLib.Forms.Browsing.Parts
{
#pragma warning restore 1587

internal partial class BrowseNodesControl : UserControl, IBrowseErrorPresentation, IBrowseNodesControl, IBrowseErrorsProducer, IBrowsePresentationHost
{

    /// <summary>
    /// Each static readonly field holds its own new object(), so the keys differ only by reference
    /// identity, and the same instances are shared by every BrowseNodesControl.
    /// </summary>
    [NotNull]
    private static readonly object OkingKey = new object();
    [NotNull]
    private static readonly object BrowseErrorsEventKey = new object();
    [NotNull]
    private static readonly object SelectedNodePathsChangedKey = new object();
    [NotNull]
    private static readonly object InformationNodePathChangedKey = new object();
    [NotNull]
    private static readonly object CurrentPathChangedKey = new object();
    [NotNull]
    private static readonly object DoubleClickOnSelectableNodeInTreeKey = new object();
    [NotNull]
    private static readonly object DoubleClickOnSelectableNodeInListKey = new object();
    [NotNull]
    private static readonly object IsActiveChangedKey = new object();
    [NotNull]
    private static readonly object MinimumSizeChangedKey = new object();

    // Private types
    private delegate void AddErrorDelegate([CanBeNull] BrowseNodeWithParent nodeWithParent, [CanBeNull] BrowseErrorCollection messages, bool updateNodeError, Guid isActiveGuid);

    /// <summary>
    /// Members are numbered explicitly from 0 to 3, so reordering them in source does not change
    /// their numeric values.
    /// </summary>
    private enum AddSubtreeIcons
    {
        AddSubtreeArrow = 0,
        AddSubtree = 1,
        AddSubtreeArrowBellow = 2,
        AddSubtreeBellow = 3
    }

    /// <summary>
    /// Recorded in AddNodePathContinueCallBackParameters.Variety to mark what kind of node a
    /// pending path addition stands for.
    /// </summary>
    private enum AddNodeVariety
    {
        ManuallyAdded = 0,
        Selected = 1,
        NodeWithBranchFilter = 2,
        NodeWithLeafFilter = 3
    }
    // Helper class
    private class SetPathWaitForCallBackParameters : BrowseNodesCallBackParameters
    {
        [CanBeNull]
        public readonly List<O> CurrentPath;
        /// <summary>
        /// Index is stored as given, without any range check.
        /// </summary>
        public readonly BrowseTerminalNodePlace TerminalNodePlace;
        public readonly int Index;
        [CanBeNull]
        public readonly TreeNode Parent;
        /// <summary>
        /// Holds a further callback parameter object to travel with this one; null means there is
        /// none.
        /// </summary>
        [CanBeNull]
        public readonly BrowseNodesCallBackParameters CallBackPrms;
        [CanBeNull]
        public readonly List<string> ErrorMessages;

        /// <summary>
        /// The function tag comes in as an argument here, unlike in the other base-derived holders
        /// in this file; errorMessages is null when the caller omits it.
        /// </summary>
        public SetPathWaitForCallBackParameters(BrowseNodesCallBackFunction function, Guid isActiveGuid, Guid lineGuid,
            [CanBeNull] List<O> currentPath, BrowseTerminalNodePlace terminalNodePlace, int index,
            [CanBeNull] TreeNode parent, [CanBeNull] BrowseNodesCallBackParameters callBackPrms,
            [CanBeNull] List<string> errorMessages = null
        )
            : base(function, isActiveGuid, lineGuid)
        {
            this.CurrentPath = currentPath;
            this.TerminalNodePlace = terminalNodePlace;
            this.Index = index;
            this.Parent = parent;
            this.CallBackPrms = callBackPrms;
            this.ErrorMessages = errorMessages;
        }
    }

    // Helper class
    private class ResetFormCallBackParameters : BrowseNodesCallBackParameters
    {
        public readonly BrowseNodesResetFormOptions ResetFormOptions;
        public readonly int CallBackPoint;

        /// <summary>
        /// The base is always tagged ResetForm; CallBackPoint is kept as a plain int with no range
        /// check.
        /// </summary>
        public ResetFormCallBackParameters(BrowseNodesResetFormOptions resetFormOptions, int callBackPoint, Guid isActiveGuid, Guid lineGuid)
            : base(BrowseNodesCallBackFunction.ResetForm, isActiveGuid, lineGuid)
        {
            this.ResetFormOptions = resetFormOptions;
            this.CallBackPoint = callBackPoint;
        }
    }

    // Helper class
    private class AddNewNodeContiueCallBackParameters : BrowseNodesCallBackParameters
    {
        [NotNull]
        public readonly TreeNode NewNode;

        /// <summary>
        /// newNode is passed to ContractUtils.RequiresNotNull before it is stored, the same
        /// condition the invariant below states.
        /// </summary>
        public AddNewNodeContiueCallBackParameters([NotNull] TreeNode newNode, Guid isActiveGuid, Guid lineGuid)
            : base(BrowseNodesCallBackFunction.AddNewNodeContinue, isActiveGuid, lineGuid)
        {
            ContractUtils.RequiresNotNull(newNode, nameof(newNode));

            this.NewNode = newNode;
        }

        /// <summary>
        /// Under Code Contracts this method declares that NewNode is non-null; the readonly field
        /// is checked in the constructor, so the condition holds from construction on.
        /// </summary>
        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            Contract.Invariant(this.NewNode != null);
        }
    }

    // Helper class
    private class AddNodePathContinueCallBackParameters : BrowseNodesCallBackParameters
    {
        [CanBeNull]
        public readonly IEnumerable<IEnumerable<O>> NodePaths;
        public readonly AddNodeVariety Variety;
        public readonly int Index;
        /// <summary>
        /// Keys are sequences, so unless the dictionary was built with a custom comparer, two
        /// sequences with equal contents are still different keys.
        /// </summary>
        [CanBeNull]
        public readonly Dictionary<IEnumerable<O>, Object> Filters;

        /// <summary>
        /// filters comes before index here, while the fields are assigned in the order NodePaths,
        /// Variety, Filters, Index.
        /// </summary>
        public AddNodePathContinueCallBackParameters(
            [CanBeNull] IEnumerable<IEnumerable<O>> nodePaths, AddNodeVariety variety,
            [CanBeNull] Dictionary<IEnumerable<O>, Object> filters, int index, Guid isActiveGuid, Guid lineGuid)
            : base(BrowseNodesCallBackFunction.AddNodePathContinue, isActiveGuid, lineGuid)
        {
            this.NodePaths = nodePaths;
            this.Variety = variety;
            this.Filters = filters;
            this.Index = index;
        }
    }

    // Helper class
    private class AddSubtreeCallBackParameters : BrowseNodesCallBackParameters
    {
        [CanBeNull]
        public readonly O StatusLink1;
        [CanBeNull]
        public readonly TreeNode ParentNode;
        [CanBeNull]
        public readonly List<TreeNode> NodeToDo;
        [CanBeNull]
        public readonly Collection<BrowseNodeWithParent> OnlyThisNodes;

        /// <summary>
        /// The argument statusLink is stored in the field StatusLink1; the base is always tagged
        /// AddSubtree.
        /// </summary>
        public AddSubtreeCallBackParameters([CanBeNull] O statusLink,
            [CanBeNull] TreeNode parentNode, [CanBeNull] List<TreeNode> nodeToDo, [CanBeNull] Collection<BrowseNodeWithParent> onlyThisNodes, Guid isActiveGuid, Guid lineGuid)
            : base(BrowseNodesCallBackFunction.AddSubtree, isActiveGuid, lineGuid)
        {
            this.StatusLink1 = statusLink;
            this.ParentNode = parentNode;
            this.NodeToDo = nodeToDo;
            this.OnlyThisNodes = onlyThisNodes;
        }
    }

    // Helper class
    private class FocusNodeCallFunctionParameters : BrowseNodesCallBackParameters
    {
        [CanBeNull]
        public readonly TreeNode Parent;
        [CanBeNull]
        public readonly BrowseNodeWithParent Node;
        [CanBeNull]
        public readonly BrowseNodesCallBackParameters CallBackPrms;

        /// <summary>
        /// Parent, Node and the nested CallBackPrms may each be null; the base is always tagged
        /// FocusNode.
        /// </summary>
        public FocusNodeCallFunctionParameters(
            [CanBeNull] TreeNode parent, [CanBeNull] BrowseNodeWithParent node,
            [CanBeNull] BrowseNodesCallBackParameters callBackPrms, Guid isActiveGuid, Guid lineGuid)
            : base(BrowseNodesCallBackFunction.FocusNode, isActiveGuid, lineGuid)
        {
            this.Parent = parent;
            this.Node = node;
            this.CallBackPrms = callBackPrms;
        }
    }

    // Helper class
    private class EndOfSetCurrentPathCallBackParameters : BrowseNodesCallBackParameters
    {
        [CanBeNull]
        public readonly IEnumerable<O> CurrentPath;
        [CanBeNull]
        public readonly BrowseNodesCallBackParameters CallBackPrms;

        /// <summary>
        /// The base is always tagged EndOfSetCurrentPath; CurrentPath is kept as an IEnumerable
        /// reference and is not enumerated or copied here.
        /// </summary>
        public EndOfSetCurrentPathCallBackParameters([CanBeNull] IEnumerable<O> currentPath,
            [CanBeNull] BrowseNodesCallBackParameters callBackPrms, Guid isActiveGuid, Guid lineGuid)
            : base(BrowseNodesCallBackFunction.EndOfSetCurrentPath, isActiveGuid, lineGuid)
        {
            this.CurrentPath = currentPath;
            this.CallBackPrms = callBackPrms;
        }
    }

    // Helper class
    private class ReCallCallBackParameters : BrowseNodesCallBackParameters
    {
        /// <summary>
        /// The wrapper carries its own isActiveGuid and lineGuid through the base, separate from
        /// the ones held inside CallBackPrms.
        /// </summary>
        [NotNull]
        public readonly BrowseNodesCallBackParameters CallBackPrms;

        /// <summary>
        /// The inner parameter object is checked for null before it is stored, as the invariant
        /// below requires.
        /// </summary>
        public ReCallCallBackParameters([NotNull] BrowseNodesCallBackParameters callBackPrms, Guid isActiveGuid, Guid lineGuid)
            : base(BrowseNodesCallBackFunction.ReCall, isActiveGuid, lineGuid)
        {
            ContractUtils.RequiresNotNull(callBackPrms, nameof(callBackPrms));

            this.CallBackPrms = callBackPrms;
        }

        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            Contract.Invariant(this.CallBackPrms != null);
        }
    }

    // Helper class
    private class RemoveUnusedImagesCallBackParameters : BrowseNodesCallBackParameters
    {
        [NotNull]
        public readonly List<Guid> ImageGuidToRemove;

        /// <summary>
        /// Only the list reference is stored, so later changes the caller makes to that list show
        /// through ImageGuidToRemove.
        /// </summary>
        public RemoveUnusedImagesCallBackParameters([NotNull] List<Guid> imageGuidToRemove, Guid isActiveGuid, Guid lineGuid)
            : base(BrowseNodesCallBackFunction.RemoveUnusedImages, isActiveGuid, lineGuid)
        {
            ContractUtils.RequiresNotNull(imageGuidToRemove, nameof(imageGuidToRemove));

            this.ImageGuidToRemove = imageGuidToRemove;
        }

        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            Contract.Invariant(this.ImageGuidToRemove != null);
        }
    }

    // Helper class
    private class ExpandAllCallBackParameters : BrowseNodesCallBackParameters
    {
        [CanBeNull]
        public readonly TreeNode TreeNode;
        /// <summary>
        /// Count is kept as given, with no range check; the base is always tagged ExpandAll.
        /// </summary>
        public readonly int Count;

        public ExpandAllCallBackParameters([CanBeNull] TreeNode treeNode, int count, Guid isActiveGuid, Guid lineGuid)
            : base(BrowseNodesCallBackFunction.ExpandAll, isActiveGuid, lineGuid)
        {
            this.TreeNode = treeNode;
            this.Count = count;
        }
    }

    // Helper class
    private class CollapseSublevelCallBackParameters : BrowseNodesCallBackParameters
    {
        [CanBeNull]
        public readonly TreeNode TreeNode;

        /// <summary>
        /// A null treeNode is accepted and stored; the base is always tagged CollapseSublevel.
        /// </summary>
        public CollapseSublevelCallBackParameters([CanBeNull] TreeNode treeNode, Guid isActiveGuid, Guid lineGuid)
            : base(BrowseNodesCallBackFunction.CollapseSublevel, isActiveGuid, lineGuid)
        {
            this.TreeNode = treeNode;
        }
    }

    // Helper class
    private class ClearNodeInformationWaitParameters
    {
        [NotNull]
        public readonly Thread Thread;
        public readonly int Delay;

        /// <summary>
        /// The thread is checked for null and stored by reference together with an unchecked Delay
        /// value.
        /// </summary>
        public ClearNodeInformationWaitParameters([NotNull] Thread thread, int delay)
        {
            ContractUtils.RequiresNotNull(thread, nameof(thread));

            this.Thread = thread;
            this.Delay = delay;
        }

        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            Contract.Invariant(this.Thread != null);
        }
    }

    // Helper class
    private class BrowseChildrenJob0Parameters
    {
        [CanBeNull]
        public readonly TreeNode TreeNode;
        public readonly bool IsExpand;
        [CanBeNull]
        public readonly BrowseNodeWithParent NodeWithParent;
        /// <summary>
        /// The array reference is stored as given, so changes to its elements made elsewhere show
        /// through here.
        /// </summary>
        [CanBeNull]
        public readonly Guid[] UpdateGuid;
        public readonly bool ListViewTreeNodeChanged;
        public readonly BrowseNodeKinds ForceRefreshView;
        /// <summary>
        /// This is the only field of the class that is not readonly, so it alone can be overwritten
        /// after construction.
        /// </summary>
        public Guid IsActiveGuid;

        public readonly bool VarBrowseBranches;
        public readonly bool VarBrowseAny;
        public readonly bool VarCallBrowseBranches;
        [CanBeNull]
        public readonly object VarBranchesFilter;
        public readonly bool VarBranchesFilterApplied;
        public readonly bool VarCallBrowseLeaves;
        [CanBeNull]
        public readonly object VarLeavesFilter;
        public readonly bool VarLeavesFilterApplied;
        [CanBeNull]
        public readonly object VarNode;
        public readonly int VarNodeLevel;
        public readonly bool VarFromNewCurrentPath;

        /// <summary>
        /// The eighteen arguments are copied one to one into same-named fields, with no checks; the
        /// Var-prefixed group follows the first seven.
        /// </summary>
        public BrowseChildrenJob0Parameters(
            [CanBeNull] TreeNode treeNode, bool isExpand, [CanBeNull] BrowseNodeWithParent nodeWithParent, [CanBeNull] Guid[] updateGuid,
            bool listViewTreeNodeChanged, BrowseNodeKinds forceRefreshView, Guid isActiveGuid,
            bool varBrowseBranches, bool varBrowseAny, bool varCallBrowseBranches, [CanBeNull] object varBranchesFilter, bool varBranchesFilterApplied,
            bool varCallBrowseLeaves, [CanBeNull] object varLeavesFilter, bool varLeavesFilterApplied, [CanBeNull] object varNode, int varNodeLevel,
            bool varFromNewCurrentPath
        )
        {
            this.TreeNode = treeNode;
            this.IsExpand = isExpand;
            this.NodeWithParent = nodeWithParent;
            this.UpdateGuid = updateGuid;
            this.ListViewTreeNodeChanged = listViewTreeNodeChanged;
            this.ForceRefreshView = forceRefreshView;
            this.IsActiveGuid = isActiveGuid;
            this.VarBrowseBranches = varBrowseBranches;
            this.VarBrowseAny = varBrowseAny;
            this.VarCallBrowseBranches = varCallBrowseBranches;
            this.VarBranchesFilter = varBranchesFilter;
            this.VarBranchesFilterApplied = varBranchesFilterApplied;
            this.VarCallBrowseLeaves = varCallBrowseLeaves;
            this.VarLeavesFilter = varLeavesFilter;
            this.VarLeavesFilterApplied = varLeavesFilterApplied;
            this.VarNode = varNode;
            this.VarNodeLevel = varNodeLevel;
            this.VarFromNewCurrentPath = varFromNewCurrentPath;
        }
    }

    // Helper class + enum
    private class StatusLink
    {
        /// <summary>
        /// Both fields are public and writable and there is no constructor, so a new StatusLink
        /// starts with Status at its default value and Link null.
        /// </summary>
        public BrowseNodesControlStatus Status;
        [CanBeNull]
        public O Link;
    }

    /// <summary>
    /// None is 0, which is also the value a field of this type holds before anything is assigned to
    /// it.
    /// </summary>
    private enum SelectedDestinationControl
    {
        None = 0,
        TreeView = 1,
        ListView = 2,
        SelectedListView = 3,
    }

    // Helper class
    private class ShowStatusTextWaitParameters
    {
        [NotNull]
        public readonly StatusLink StatusLink;
        public readonly int Delay;

        /// <summary>
        /// The StatusLink is kept by reference, so later writes to its Status and Link fields are
        /// seen through this parameter object.
        /// </summary>
        public ShowStatusTextWaitParameters([NotNull] StatusLink statusLink, int delay)
        {
            ContractUtils.RequiresNotNull(statusLink, nameof(statusLink));

            this.StatusLink = statusLink;
            this.Delay = delay;
        }

        /// <summary>
        /// Nothing in the code calls this method directly, so the attribute silences the
        /// uncalled-private-code warning, and UsedImplicitly marks it as used for JetBrains
        /// analysis.
        /// </summary>
        [ContractInvariantMethod]
        [UsedImplicitly]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        private void ObjectInvariant()
        {
            Contract.Invariant(this.StatusLink != null);
        }
    }

    private class ShowWorkingMessageWaitParameters
    {
        [NotNull]
        public readonly O Item;
        public readonly int Delay;
        /// <summary>
        /// Unlike the field of the same name in BrowseChildrenJob0Parameters, this IsActiveGuid is
        /// readonly.
        /// </summary>
        public readonly Guid IsActiveGuid;

        /// <summary>
        /// item must be non-null; delay and isActiveGuid are stored without any checks.
        /// </summary>
        public ShowWorkingMessageWaitParameters([NotNull] O item, int delay, Guid isActiveGuid)
        {
            ContractUtils.RequiresNotNull(item, nameof(item));

            this.Item = item;
            this.Delay = delay;
            this.IsActiveGuid = isActiveGuid;
        }

        [ContractInvariantMethod]
        [UsedImplicitly]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        private void ObjectInvariant()
        {
            Contract.Invariant(this.Item != null);
        }
    }
}

}
