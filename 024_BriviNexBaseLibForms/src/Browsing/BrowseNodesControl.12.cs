namespace BriviNex.BaseLib.Forms.Browsing
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using System.Threading;
    using System.Windows.Forms;

    using JetBrains.Annotations;

    using BriviNex.BaseLib;
    using BriviNex.BaseLib.Annotations;
    using BriviNex.BaseLib.Forms;
    using BriviNex.BaseLib.Testing;

    /// <summary>
    /// A user control that contains a tree view and allows browsing of a hierarchical structure.
    /// </summary>
    public partial class BrowseNodesControl : UserControl, IBrowseErrorPresentation, IBrowseNodesControl, IBrowseErrorsProducer
    {
        /// <summary>
        /// Each key is a distinct object, so keys are told apart by reference alone. Giving two
        /// events the same key, or using a value-typed key, would merge their handler lists.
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

        /// <summary>
        /// Finite states for the selected destination control.
        /// </summary>
        /// <completionlist cref="SelectedDestinationControl"/>
        private enum SelectedDestinationControl
        {
            /// <summary>
            /// None means no destination control has been chosen.
            /// </summary>
            None,
            TreeView,
            ListView,
            SelectedListView
        }

        /// <summary>
        /// Finite states for the AddNode.
        /// </summary>
        /// <completionlist cref="AddNodeVariety"/>
        private enum AddNodeVariety
        {
            ManuallyAdded,
            Selected,
            NodeWithBranchFilter,
            NodeWithLeafFilter
        }

        /// <summary>
        /// Finite states for the AddSubtreeImage.
        /// </summary>
        /// <completionlist cref="AddSubtreeIcons"/>
        private enum AddSubtreeIcons
        {
            AddSubtreeArrow,
            AddSubtree,
            AddSubtreeArrowBelow,
            AddSubtreeBelow
        }

        /// <summary>
        /// Calls AddError using the main thread.
        /// </summary>
        /// <param name="nodeWithParent">Node executing this method.</param>
        /// <param name="messages">Object of type BrowseErrorCollection</param>
        /// <param name="updateNodeError">According to the parameter, the same error might not be compared to new one.</param>
        private delegate void AddErrorDelegate([CanBeNull] BrowseNodeWithParent nodeWithParent, [CanBeNull] BrowseErrorCollection messages, bool updateNodeError, Guid isActiveGuid);

        /// <summary>
        /// Stores parameters for setting a path with callback.
        /// </summary>
        private class SetPathWaitForCallBackParameters : BrowseNodesCallBackParameters
        {
            /// <summary>
            /// A sequence that specifies the path to be set.
            /// </summary>
            [CanBeNull]
            public readonly List<object> CurrentPath;

            /// <summary>
            /// Shows which node from the Tuple needs to be added.
            /// </summary>
            public readonly BrowseTerminalNodePlace TerminalNodePlace;

            /// <summary>
            /// Node from the path to be set in this method.
            /// </summary>
            public readonly int Index;

            /// <summary>
            /// Node to be the parent, if tree node has not been added before.
            /// </summary>
            [CanBeNull]
            public readonly TreeNode Parent;

            /// <summary>
            /// Callback parameters defined by EnumNodesContinue.
            /// </summary>
            [CanBeNull]
            public readonly BrowseNodesCallBackParameters CallBackPrms;

            /// <summary>
            /// Error messages collected about SetCurrentPath failing.
            /// </summary>
            [CanBeNull]
            public readonly List<string> ErrorMessages;

            /// <summary>
            /// Function, isActiveGuid and lineGuid go to the base class. The other arguments are
            /// stored as given, and errorMessages defaults to null when not passed.
            /// </summary>
            public SetPathWaitForCallBackParameters(BrowseNodesCallBackFunction function, Guid isActiveGuid, Guid lineGuid, [CanBeNull] List<object> currentPath, BrowseTerminalNodePlace terminalNodePlace, int index, [CanBeNull] TreeNode parent, [CanBeNull] BrowseNodesCallBackParameters callBackPrms, [CanBeNull] List<string> errorMessages = null)
                : base(function, isActiveGuid, lineGuid)
            {
                CurrentPath = currentPath;
                TerminalNodePlace = terminalNodePlace;
                Index = index;
                Parent = parent;
                CallBackPrms = callBackPrms;
                ErrorMessages = errorMessages;
            }
        }

        /// <summary>
        /// Stores parameters for reseting the form after an exception.
        /// </summary>
        private class ResetFormCallBackParameters : BrowseNodesCallBackParameters
        {
            /// <summary>
            /// Which form fields should be reseted.
            /// </summary>
            public readonly BrowseNodesResetFormOptions ResetFormOptions;

            /// <summary>
            /// Shows out of which operation the method was called.
            /// </summary>
            public readonly int CallBackPoint;

            /// <summary>
            /// callBackPoint records which operation requested the reset. The function is always
            /// ResetForm.
            /// </summary>
            public ResetFormCallBackParameters(BrowseNodesResetFormOptions resetFormOptions, int callBackPoint, Guid isActiveGuid, Guid lineGuid)
                : base(BrowseNodesCallBackFunction.ResetForm, isActiveGuid, lineGuid)
            {
                ResetFormOptions = resetFormOptions;
                CallBackPoint = callBackPoint;
            }
        }

        /// <summary>
        /// Stores parameters for adding a new node.
        /// </summary>
        private class AddNewNodeContiueCallBackParameters : BrowseNodesCallBackParameters
        {
            /// <summary>
            /// Added new node.
            /// </summary>
            [NotNull]
            public readonly TreeNode NewNode;

            /// <summary>
            /// The function is always AddNewNodeContinue, and newNode must not be null.
            /// </summary>
            public AddNewNodeContiueCallBackParameters([NotNull] TreeNode newNode, Guid isActiveGuid, Guid lineGuid)
                : base(BrowseNodesCallBackFunction.AddNewNodeContinue, isActiveGuid, lineGuid)
            {
                NewNode = newNode;
            }
        }

        /// <summary>
        /// Stores parameters for continuing after queueing AddNodePath.
        /// </summary>
        private class AddNodePathContinueCallBackParameters : BrowseNodesCallBackParameters
        {
            /// <summary>
            /// Path to be added to the tree.
            /// </summary>
            [CanBeNull]
            public readonly IEnumerable<IEnumerable<object>> NodePaths;

            /// <summary>
            /// Kind of adding.
            /// </summary>
            public readonly AddNodeVariety Variety;

            /// <summary>
            /// Node from the path, which needs to be added.
            /// </summary>
            public readonly int Index;

            /// <summary>
            /// Filters from EnumNodesCallBack also use this method when they make EnumNodes recursive calls.
            /// </summary>
            [CanBeNull]
            public readonly Dictionary<IEnumerable<object>, object> Filters;

            /// <summary>
            /// index selects the node within the paths to continue from. Filters may be null when
            /// no filtering applies.
            /// </summary>
            public AddNodePathContinueCallBackParameters([CanBeNull] IEnumerable<IEnumerable<object>> nodePaths, AddNodeVariety variety, [CanBeNull] Dictionary<IEnumerable<object>, object> filters, int index, Guid isActiveGuid, Guid lineGuid)
                : base(BrowseNodesCallBackFunction.AddNodePathContinue, isActiveGuid, lineGuid)
            {
                NodePaths = nodePaths;
                Variety = variety;
                Filters = filters;
                Index = index;
            }
        }

        /// <summary>
        /// Stores parameters for queuing UpdateChildrenCall of a node.
        /// </summary>
        private class AddSubtreeCallBackParameters : BrowseNodesCallBackParameters
        {
            /// <summary>
            /// Shows a text to pass to ShowStatusText.
            /// </summary>
            [CanBeNull]
            public readonly object StatusLink1;

            /// <summary>
            /// Node to expand.
            /// </summary>
            [CanBeNull]
            public readonly TreeNode ParentNode;

            /// <summary>
            /// Nodes to do queue AddSubtree for.
            /// </summary>
            [CanBeNull]
            public readonly List<TreeNode> NodeToDo;

            /// <summary>
            /// Nodes to do expand on.
            /// </summary>
            [CanBeNull]
            public readonly Collection<BrowseNodeWithParent> OnlyThisNodes;

            /// <summary>
            /// The function is always AddSubtree. Every list argument may be null.
            /// </summary>
            public AddSubtreeCallBackParameters([CanBeNull] object statusLink, [CanBeNull] TreeNode parentNode, [CanBeNull] List<TreeNode> nodeToDo, [CanBeNull] Collection<BrowseNodeWithParent> onlyThisNodes, Guid isActiveGuid, Guid lineGuid)
                : base(BrowseNodesCallBackFunction.AddSubtree, isActiveGuid, lineGuid)
            {
                StatusLink1 = statusLink;
                ParentNode = parentNode;
                NodeToDo = nodeToDo;
                OnlyThisNodes = onlyThisNodes;
            }
        }

        /// <summary>
        /// Stores parameters for calling method FocusNode.
        /// </summary>
        private class FocusNodeCallFunctionParameters : BrowseNodesCallBackParameters
        {
            /// <summary>
            /// Node to focus.
            /// </summary>
            [CanBeNull]
            public readonly TreeNode Parent;

            /// <summary>
            /// Node to focus.
            /// </summary>
            [CanBeNull]
            public readonly BrowseNodeWithParent Node;

            /// <summary>
            /// Callback parameters to pass to the callback function.
            /// </summary>
            [CanBeNull]
            public readonly BrowseNodesCallBackParameters CallBackPrms;

            /// <summary>
            /// The function is always FocusNode. callBackPrms, if given, is carried along for the
            /// step that follows.
            /// </summary>
            public FocusNodeCallFunctionParameters([CanBeNull] TreeNode parent, [CanBeNull] BrowseNodeWithParent node, [CanBeNull] BrowseNodesCallBackParameters callBackPrms, Guid isActiveGuid, Guid lineGuid)
                : base(BrowseNodesCallBackFunction.FocusNode, isActiveGuid, lineGuid)
            {
                Parent = parent;
                Node = node;
                CallBackPrms = callBackPrms;
            }
        }

        /// <summary>
        /// Stores parameters for calling the method EndOfSetCurrentPath.
        /// </summary>
        private class EndOfSetCurrentPathCallBackParameters : BrowseNodesCallBackParameters
        {
            /// <summary>
            /// A sequence that specifies the path to be set.
            /// </summary>
            [CanBeNull]
            public readonly IEnumerable<object> CurrentPath;

            /// <summary>
            /// Callback parameters to pass to the callback function.
            /// </summary>
            [CanBeNull]
            public readonly BrowseNodesCallBackParameters CallBackPrms;

            /// <summary>
            /// The function is always EndOfSetCurrentPath.
            /// </summary>
            public EndOfSetCurrentPathCallBackParameters([CanBeNull] IEnumerable<object> currentPath, [CanBeNull] BrowseNodesCallBackParameters callBackPrms, Guid isActiveGuid, Guid lineGuid)
                : base(BrowseNodesCallBackFunction.EndOfSetCurrentPath, isActiveGuid, lineGuid)
            {
                CurrentPath = currentPath;
                CallBackPrms = callBackPrms;
            }
        }

        /// <summary>
        /// Stores parameters for calling a method again.
        /// </summary>
        private class ReCallCallBackParameters : BrowseNodesCallBackParameters
        {
            /// <summary>
            /// Callback parameters of the method to be called again.
            /// </summary>
            [NotNull]
            public readonly BrowseNodesCallBackParameters CallBackPrms;

            /// <summary>
            /// Wraps the parameters of another call so that call can be queued again. The wrapped
            /// parameters must not be null.
            /// </summary>
            public ReCallCallBackParameters([NotNull] BrowseNodesCallBackParameters callBackPrms, Guid isActiveGuid, Guid lineGuid)
                : base(BrowseNodesCallBackFunction.ReCall, isActiveGuid, lineGuid)
            {
                CallBackPrms = callBackPrms;
            }
        }

        /// <summary>
        /// Stores parameters for removing unused images.
        /// </summary>
        private class RemoveUnusedImagesCallBackParameters : BrowseNodesCallBackParameters
        {
            /// <summary>
            /// Guids to be removed.
            /// </summary>
            [NotNull]
            public readonly List<Guid> ImageGuidToRemove;

            /// <summary>
            /// The function is always RemoveUnusedImages, and the list of image guids must not be
            /// null.
            /// </summary>
            public RemoveUnusedImagesCallBackParameters([NotNull] List<Guid> imageGuidToRemove, Guid isActiveGuid, Guid lineGuid)
                : base(BrowseNodesCallBackFunction.RemoveUnusedImages, isActiveGuid, lineGuid)
            {
                ImageGuidToRemove = imageGuidToRemove;
            }
        }

        /// <summary>
        /// Stores parameters for expanding all nodes.
        /// </summary>
        private class ExpandAllCallBackParameters : BrowseNodesCallBackParameters
        {
            /// <summary>
            /// Node to expand.
            /// </summary>
            [CanBeNull]
            public readonly TreeNode TreeNode;

            /// <summary>
            /// Shows the maximum nodes to expand.
            /// </summary>
            public readonly int Count;

            /// <summary>
            /// count sets the maximum number of nodes to expand. The function is always ExpandAll.
            /// </summary>
            public ExpandAllCallBackParameters([CanBeNull] TreeNode treeNode, int count, Guid isActiveGuid, Guid lineGuid)
                : base(BrowseNodesCallBackFunction.ExpandAll, isActiveGuid, lineGuid)
            {
                TreeNode = treeNode;
                Count = count;
            }
        }

        /// <summary>
        /// Stores parameters for collapsing all nodes.
        /// </summary>
        private class CollapseSublevelCallBackParameters : BrowseNodesCallBackParameters
        {
            /// <summary>
            /// Node to collapse.
            /// </summary>
            [CanBeNull]
            public readonly TreeNode TreeNode;

            /// <summary>
            /// The function is always CollapseSublevel, and treeNode may be null.
            /// </summary>
            public CollapseSublevelCallBackParameters([CanBeNull] TreeNode treeNode, Guid isActiveGuid, Guid lineGuid)
                : base(BrowseNodesCallBackFunction.CollapseSublevel, isActiveGuid, lineGuid)
            {
                TreeNode = treeNode;
            }
        }

        /// <summary>
        /// Information continuing waiting after ClearNodeInformation.
        /// </summary>
        private class ClearNodeInformationWaitParameters
        {
            /// <summary>
            /// Running thread to abort if needed.
            /// </summary>
            [NotNull]
            public readonly Thread Thread;

            /// <summary>
            /// Time to wait in milliseconds.
            /// </summary>
            public readonly int Delay;

            /// <summary>
            /// Delay is in milliseconds, and the thread passed here must not be null.
            /// </summary>
            public ClearNodeInformationWaitParameters([NotNull] Thread thread, int delay)
            {
                Thread = thread;
                Delay = delay;
            }
        }

        private class BrowseChildrenJob0Parameters
        {
            /// <summary>
            /// Node to update.
            /// </summary>
            [CanBeNull]
            public readonly TreeNode TreeNode;

            /// <summary>
            /// Expand the node after update.
            /// </summary>
            public readonly bool IsExpand;

            /// <summary>
            /// Tree node and parent to update. Needs to be in the structure, but does not need to exist in the control.
            /// </summary>
            [CanBeNull]
            public readonly BrowseNodeWithParent NodeWithParent;

            /// <summary>
            /// Restricts always only one EnumNodes operation.
            /// </summary>
            [CanBeNull]
            public readonly Guid[] UpdateGuid;

            /// <summary>
            /// Should only update view of the selected node in the list view.
            /// </summary>
            public readonly bool ListViewTreeNodeChanged;

            /// <summary>
            /// Refresh view regardless of updating leaves.
            /// </summary>
            public readonly BrowseNodeKinds ForceRefreshView;

            /// <summary>
            /// Security pin for empty cache before queueing.
            /// </summary>
            public Guid IsActiveGuid;

            /// <summary>
            /// Unlike the other parameter classes, IsActiveGuid here is a writable field. It can be
            /// changed after construction, while all other values are fixed once set.
            /// </summary>
            public BrowseChildrenJob0Parameters([CanBeNull] TreeNode treeNode, bool isExpand, [CanBeNull] BrowseNodeWithParent nodeWithParent, [CanBeNull] Guid[] updateGuid, bool listViewTreeNodeChanged, BrowseNodeKinds forceRefreshView, Guid isActiveGuid)
            {
                TreeNode = treeNode;
                IsExpand = isExpand;
                NodeWithParent = nodeWithParent;
                UpdateGuid = updateGuid;
                ListViewTreeNodeChanged = listViewTreeNodeChanged;
                ForceRefreshView = forceRefreshView;
                IsActiveGuid = isActiveGuid;
            }
        }

        /// <summary>
        /// Couples a status value with an optional object the status refers to. Link is null when
        /// the status has nothing to point at.
        /// </summary>
        private class StatusLink
        {
            public BrowseNodesControlStatus Status;               // status text
            [CanBeNull]
            public object Link;                                   // what the status refers to as a link, if any
        }

        /// <summary>
        /// Information continuing waiting after ShowStatusText.
        /// </summary>
        private class ShowStatusTextWaitParameters
        {
            /// <summary>
            /// Text of a clickable link.
            /// </summary>
            [NotNull]
            public readonly StatusLink StatusLink;

            /// <summary>
            /// Time to wait in milliseconds.
            /// </summary>
            public readonly int Delay;

            /// <summary>
            /// Delay is in milliseconds, and statusLink must not be null.
            /// </summary>
            public ShowStatusTextWaitParameters([NotNull] StatusLink statusLink, int delay)
            {
                this.StatusLink = statusLink;
                Delay = delay;
            }
        }

        /// <summary>
        /// Information continuing waiting after ShowWorkingMessage.
        /// </summary>
        private class ShowWorkingMessageWaitParameters
        {
            /// <summary>
            /// Node, which ShowWorkingMessage added.
            /// </summary>
            [NotNull]
            public readonly object Item;

            /// <summary>
            /// Time to wait in milliseconds.
            /// </summary>
            public readonly int Delay;

            /// <summary>
            /// Pin to check if cache cleard before deletion working message.
            /// </summary>
            public readonly Guid IsActiveGuid;

            /// <summary>
            /// The item and isActiveGuid are kept together so the wait can later be matched against
            /// the pin it started under.
            /// </summary>
            public ShowWorkingMessageWaitParameters([NotNull] object item, int delay, Guid isActiveGuid)
            {
                Item = item;
                Delay = delay;
                IsActiveGuid = isActiveGuid;
            }
        }

        /// <summary>
        /// Associates a tree node with its node and parent information.
        /// </summary>
        private sealed class Pair<TNode, TNodeWithParent>
        {
            public readonly TNode node;
            public readonly TNodeWithParent nodeWithParent;

            public Pair(TNode node, TNodeWithParent nodeWithParent)
            {
                this.node = node;
                this.nodeWithParent = nodeWithParent;
            }
        }

        [UsedImplicitly]
        private static bool __ValidMember(object o)
        {
            return true;
        }

        [UsedImplicitly]
        private static bool __ControlTest(object o)
        {
            return true;
        }

        /// <summary>
        /// Pairs a tree node with the node-and-parent information looked up for it. This keeps the
        /// lookup to one call per node when the result is used by both a filter and a select step.
        /// </summary>
        [UsedImplicitly]
        private static Pair<TreeNode, BrowseNodeWithParent> __CreatePair(TreeNode node)
        {
            return new Pair<TreeNode, BrowseNodeWithParent>(node, BrowseNodeWithParent.GetNodeWithParent(node));
        }

        /// <summary>
        /// Keeps only pairs whose lookup found node-and-parent information. Tree nodes without it
        /// are dropped.
        /// </summary>
        [UsedImplicitly]
        private static bool __FilterNodes(Pair<TreeNode, BrowseNodeWithParent> c)
        {
            return !(c.nodeWithParent == null);
        }

        /// <summary>
        /// Returns the tree node from a pair, dropping the lookup result once filtering is done.
        /// </summary>
        [UsedImplicitly]
        private static TreeNode __Select(Pair<TreeNode, BrowseNodeWithParent> c)
        {
            return c.node;
        }

        [UsedImplicitly]
        private static bool __PredicateHasValue(object node)
        {
            return (node == null) || (node == BrowseNodeWithParent.NoValidNode);
        }

        /// <summary>
        /// Handles subitem drawing for the list view. IBrowseContent subitems are validated before
        /// the default drawing runs, so the painted text reflects their current content. A null
        /// args is ignored.
        /// </summary>
        [UsedImplicitly]
        private static void __UpdateDrawSubItemEvent(object sender, DrawListViewSubItemEventArgs args)
        {
            // Quit if no args
            if (args == null)
                return;

            // Validate subitem's content, if it implements IBrowseContent
            IBrowseContent browseContent = args.SubItem as IBrowseContent;
            if (browseContent != null)
                browseContent.ValidateContent();

            // Draw default
            args.DrawDefault = true;
        }

        /// <summary>
        /// Column headers are always drawn with the default look. A null args is ignored.
        /// </summary>
        [UsedImplicitly]
        private static void __UpdateDrawColumnHeaderEvent(object sender, DrawListViewColumnHeaderEventArgs args)
        {
            // Quit if no args
            if (args == null)
                return;

            // Draw default
            args.DrawDefault = true;
        }

        /// <summary>
        /// Handles the list view's item draw. In Details view it returns without setting
        /// DrawDefault, so drawing there is left to the column header and subitem handlers below.
        /// In every other view the item is drawn with the default look.
        /// </summary>
        [UsedImplicitly]
        private static void __UpdateDrawItemEvent(object sender, DrawListViewItemEventArgs args)
        {
            // Quit if not a listView
            ListView listView = sender as ListView;
            if (listView == null)
                return;

            // Quit if in details view mode or no args
            if (listView.View == View.Details || args == null)
                return;

            // Draw default
            args.DrawDefault = true;

            // For tile view mode only
            if (listView.View == View.Tile && args.Item != null)
            {
                foreach (object item in args.Item.SubItems)
                {
                    // Quit if this sub item does not implement IBrowseContent
                    IBrowseContent browseContent = item as IBrowseContent;
                    // Subitems that do not implement IBrowseContent are drawn as they are, without
                    // validation.
                    if (browseContent == null)
                        continue;

                    // Validate this subitem's content
                    browseContent.ValidateContent();
                }
            }
        }

        [UsedImplicitly]
        private static bool __IsValueNotNull1(object value)
        {
            return !(value == null);
        }

        [UsedImplicitly]
        private static bool __IsNotNull1(object v)
        {
            return !(v == null);
        }

        [UsedImplicitly]
        private static bool __IsPathValueNotNull1(IEnumerable<object> value)
        {
            return !(value == null);
        }

        [UsedImplicitly]
        private static bool __IsPathNotNull1(IEnumerable<object> v)
        {
            return !(v == null);
        }

        [UsedImplicitly]
        private static bool __IsPathValueNotNull2(IEnumerable<object> value)
        {
            return !(value == null);
        }

        [UsedImplicitly]
        private static bool __IsPathNotNull2(IEnumerable<object> v)
        {
            return !(v == null);
        }

        [UsedImplicitly]
        private static bool __IsValueNotNull2(object value)
        {
            return !(value == null);
        }

        [UsedImplicitly]
        private static bool __IsNotNull2(object v)
        {
            return !(v == null);
        }

        [UsedImplicitly]
        private static bool __IsValueNotNull3(object value)
        {
            return !(value == null);
        }

        [UsedImplicitly]
        private static bool __IsNotNull3(object v)
        {
            return !(v == null);
        }
    }
}
