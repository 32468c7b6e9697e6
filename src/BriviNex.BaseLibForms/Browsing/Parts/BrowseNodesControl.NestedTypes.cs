/*
 * Declares the nested types of the partial browse-nodes control: static event keys, parameter
 * objects for callbacks and waits, and small enums and a delegate. Each class derived from
 * BrowseNodesCallBackParameters passes its base constructor a BrowseNodesCallBackFunction value
 * together with isActiveGuid and lineGuid. It stores the rest of its arguments in readonly fields,
 * so one object describes a single pending step. Every such class fixes the function value in its
 * own constructor except SetPathWaitForCallBackParameters, which takes it from the caller. Several
 * hold another BrowseNodesCallBackParameters, so one step can carry the parameters of another,
 * while the three classes ending in WaitParameters stand outside that base and pair a target with
 * an integer delay.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Security.Permissions;
using System.Threading;
using System.Windows.Forms;

using Microsoft.Extensions.DependencyInjection;

using JetBrains.Annotations;

using BriviNex.BaseLib.Browsing;
using BriviNex.BaseLib.Collections;
using BriviNex.BaseLib.Xml;

using BriviNex.BaseLib.Testing;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Forms.Browsing.Parts
{
    /// <summary>
    /// A control for browsing and selecting a node.
    /// </summary>
    internal partial class BrowseNodesControl : UserControl, IBrowseErrorPresentation, IBrowseNodesControl,
        IBrowseErrorsProducer, IBrowsePresentationHost, IServiceScope, IBrowseNodesControlCommunication
    {
        #region Event keys

        /// <summary>
        /// Each event key is a separate plain object instance, so keys are told apart by reference
        /// identity alone. Being static, one set of keys is shared by every instance of the
        /// control. This key has no summary of its own but follows the same pattern as those below.
        /// </summary>
        [NotNull]
        private static readonly object OkingKey = new object();

        /// <summary>
        /// The key for events.
        /// </summary>
        [NotNull]
        private static readonly object BrowseErrorsEventKey = new object();

        /// <summary>
        /// The key for events.
        /// </summary>
        [NotNull]
        private static readonly object SelectedNodePathsChangedKey = new object();

        /// <summary>
        /// The key for events.
        /// </summary>
        [NotNull]
        private static readonly object InformationNodePathChangedKey = new object();

        /// <summary>
        /// The key for events.
        /// </summary>
        [NotNull]
        private static readonly object CurrentPathChangedKey = new object();

        /// <summary>
        /// The key for events.
        /// </summary>
        [NotNull]
        private static readonly object DoubleClickOnSelectableNodeInTreeKey = new object();

        /// <summary>
        /// The key for events.
        /// </summary>
        [NotNull]
        private static readonly object DoubleClickOnSelectableNodeInListKey = new object();

        /// <summary>
        /// The key for events.
        /// </summary>
        [NotNull]
        private static readonly object IsActiveChangedKey = new object();

        /// <summary>
        /// The key for events.
        /// </summary>
        [NotNull]
        private static readonly object MinimumSizeChangedKey = new object();

        /// <summary>
        /// The key for events.
        /// </summary>
        [NotNull]
        private static readonly object BrowseNodeViewChangedKey = new object();

        #endregion

        #region Classes

        /// <summary>
        /// Parameters for a set-path step that waits for a callback. Unlike every other callback
        /// parameter class here, it receives its BrowseNodesCallBackFunction from the caller, so
        /// this one field layout can serve more than one function value. ErrorMessages defaults to
        /// null when the caller omits it.
        /// </summary>
        private class SetPathWaitForCallBackParameters : BrowseNodesCallBackParameters
        {
            /// <summary>
            /// Both the list and its items may be null, unlike the item-not-null lists held by the
            /// other classes in this file.
            /// </summary>
            [CanBeNull]
            [ItemCanBeNull]
            public readonly List<object> CurrentPathWithNull;
            public readonly BrowseTerminalNodePlace TerminalNodePlace;
            public readonly int Index;
            [CanBeNull]
            public readonly TreeNode Parent;
            /// <summary>
            /// A nested parameters object, possibly null, carried along with this set-path step.
            /// </summary>
            [CanBeNull]
            public readonly BrowseNodesCallBackParameters CallBackParameters;
            /// <summary>
            /// Annotated as never null; the array reference is stored as given, so later changes to
            /// its elements by the caller stay visible through this field.
            /// </summary>
            [NotNull]
            public readonly BrowseNodeUpdatePhases[] CallBackUpdatePhases;
            [CanBeNull]
            [ItemNotNull]
            public readonly List<string> ErrorMessages;
            /// <summary>
            /// Two separate flags, one for the parent nodes and one for the terminal node;
            /// AddNodePathContinueCallBackParameters carries the same pair.
            /// </summary>
            public readonly bool UseMatchNodeForParentNodes;
            public readonly bool UseMatchNodeForTerminalNode;

            // ReSharper disable once TooManyDependencies
            public SetPathWaitForCallBackParameters(BrowseNodesCallBackFunction function, Guid isActiveGuid, [NotNull] Guid lineGuid,
                [CanBeNull] [ItemCanBeNull] List<object> currentPathWithNull, bool useMatchNodeForParentNodes, bool useMatchNodeForTerminalNode,
                BrowseTerminalNodePlace terminalNodePlace, int index, [CanBeNull] TreeNode parent,
                [CanBeNull] BrowseNodesCallBackParameters callBackParameters, [NotNull] BrowseNodeUpdatePhases[] callBackUpdatePhases,
                [CanBeNull] [ItemNotNull] List<string> errorMessages = null)
                : base(function, isActiveGuid, lineGuid)
            {
                // Each argument is assigned to its matching readonly field, so the fields cannot
                // be reassigned after construction, though the lists and arrays they reference can
                // still be changed.
                CurrentPathWithNull = currentPathWithNull;
                UseMatchNodeForParentNodes = useMatchNodeForParentNodes;
                UseMatchNodeForTerminalNode = useMatchNodeForTerminalNode;
                TerminalNodePlace = terminalNodePlace;
                Index = index;
                Parent = parent;
                CallBackParameters = callBackParameters;
                CallBackUpdatePhases = callBackUpdatePhases;
                ErrorMessages = errorMessages;
            }
        }

        /// <summary>
        /// Fixes the function to ResetForm and records the reset options with an integer callback
        /// point chosen by the caller.
        /// </summary>
        private class ResetFormCallBackParameters : BrowseNodesCallBackParameters
        {
            public ResetFormCallBackParameters(BrowseNodesResetFormOptions resetFormOptions, int callBackPoint,
                Guid isActiveGuid, [NotNull] Guid lineGuid)
                : base(BrowseNodesCallBackFunction.ResetForm, isActiveGuid, lineGuid)
            {
                ResetFormOptions = resetFormOptions;
                CallBackPoint = callBackPoint;
            }

            public readonly BrowseNodesResetFormOptions ResetFormOptions;
            public readonly int CallBackPoint;
        }

        /// <summary>
        /// Fixes the function to AddNewNodeContinue and carries the tree node just created.
        /// </summary>
        private class AddNewNodeContinueCallBackParameters : BrowseNodesCallBackParameters
        {
            /// <summary>
            /// States the rule that NewNode is never null, in line with the NotNull annotation on
            /// the constructor argument.
            /// </summary>
            [UsedImplicitly]
            private void ObjectInvariant()
            {
                Assert.RequiresNotNull(NewNode);
            }

            public AddNewNodeContinueCallBackParameters([NotNull] TreeNode newNode, Guid isActiveGuid, [NotNull] Guid lineGuid)
                : base(BrowseNodesCallBackFunction.AddNewNodeContinue, isActiveGuid, lineGuid)
            {
                NewNode = newNode;
            }

            [NotNull]
            public readonly TreeNode NewNode;
        }

        /// <summary>
        /// Fixes the function to AddNewNode and carries the parent tree node, the type description
        /// with its kind, and optional creation data.
        /// </summary>
        private class AddNewNodeCallBackParameters : BrowseNodesCallBackParameters
        {
            /// <summary>
            /// States the rule that both ParentTreeNode and DescriptionKind are never null;
            /// CreationInfo is left out because it may be null.
            /// </summary>
            [UsedImplicitly]
            private void ObjectInvariant()
            {
                Assert.RequiresNotNull(ParentTreeNode);
                Assert.RequiresNotNull(DescriptionKind);
            }

            public AddNewNodeCallBackParameters([NotNull] TreeNode parentTreeNode, [NotNull] BrowseTypeDescriptionWithKind descriptionKind,
                [CanBeNull] object creationInfo, Guid isActiveGuid, [NotNull] Guid lineGuid)
                : base(BrowseNodesCallBackFunction.AddNewNode, isActiveGuid, lineGuid)
            {
                ParentTreeNode = parentTreeNode;
                DescriptionKind = descriptionKind;
                CreationInfo = creationInfo;
            }

            [NotNull]
            public readonly TreeNode ParentTreeNode;

            [NotNull]
            public readonly BrowseTypeDescriptionWithKind DescriptionKind;

            /// <summary>
            /// Typed as object and allowed to be null, so any value or none can be passed through.
            /// </summary>
            [CanBeNull]
            public readonly object CreationInfo;
        }

        /// <summary>
        /// Fixes the function to AddNodePathContinue and carries a set of node paths, the two match
        /// flags, how the nodes are added, optional filters and an integer index.
        /// </summary>
        private class AddNodePathContinueCallBackParameters : BrowseNodesCallBackParameters
        {
            public AddNodePathContinueCallBackParameters([CanBeNull] IEnumerable<IEnumerable<object>> nodePathsWithNull,
                bool useMatchNodeForParentNodes, bool useMatchNodeForTerminalNode,
                AddNodeVariety variety, [CanBeNull] [ElementsNotNull] Dictionary<IEnumerable<object>, object> filters, int index,
                Guid isActiveGuid, [NotNull] Guid lineGuid)
                : base(BrowseNodesCallBackFunction.AddNodePathContinue, isActiveGuid, lineGuid)
            {
                NodePathsWithNull = nodePathsWithNull;
                UseMatchNodeForParentNodes = useMatchNodeForParentNodes;
                UseMatchNodeForTerminalNode = useMatchNodeForTerminalNode;
                Variety = variety;
                Filters = filters;
                Index = index;
            }

            /// <summary>
            /// Stored as given; if the caller passes a lazily evaluated sequence, it is evaluated
            /// only when read and may be evaluated again on each read.
            /// </summary>
            [CanBeNull]
            public readonly IEnumerable<IEnumerable<object>> NodePathsWithNull;
            /// <summary>
            /// Holds one of the two AddNodeVariety values, ManuallyAdded or Selected.
            /// </summary>
            public readonly AddNodeVariety Variety;
            public readonly int Index;
            /// <summary>
            /// Keys are sequences; lookups depend on the comparer the dictionary was created with,
            /// and under the default comparer a key matches only the same sequence instance.
            /// </summary>
            [CanBeNull]
            [ElementsNotNull]
            public readonly Dictionary<IEnumerable<object>, object> Filters;
            public readonly bool UseMatchNodeForParentNodes;
            public readonly bool UseMatchNodeForTerminalNode;
        }

        /// <summary>
        /// Fixes the function to AddSubtree and carries a status link, the parent node, a list of
        /// tree nodes and an optional restriction to specific nodes.
        /// </summary>
        private class AddSubtreeCallBackParameters : BrowseNodesCallBackParameters
        {
            public AddSubtreeCallBackParameters([CanBeNull] object statusLink, [CanBeNull] TreeNode parentNode,
                [CanBeNull] [ItemNotNull] List<TreeNode> nodeToDo, [CanBeNull] [ItemNotNull] Collection<BrowseNodeWithParent> onlyThisNodes,
                Guid isActiveGuid, [NotNull] Guid lineGuid)
                : base(BrowseNodesCallBackFunction.AddSubtree, isActiveGuid, lineGuid)
            {
                StatusLink1 = statusLink;
                ParentNode = parentNode;
                NodeToDo = nodeToDo;
                OnlyThisNodes = onlyThisNodes;
            }

            /// <summary>
            /// Typed as object rather than StatusLink, so it can hold a StatusLink instance or any
            /// other value, or null.
            /// </summary>
            [CanBeNull]
            public readonly object StatusLink1;

            [CanBeNull]
            public readonly TreeNode ParentNode;

            [CanBeNull]
            [ItemNotNull]
            public readonly List<TreeNode> NodeToDo;

            /// <summary>
            /// May be null; when present its items are annotated as never null.
            /// </summary>
            [CanBeNull]
            [ItemNotNull]
            public readonly Collection<BrowseNodeWithParent> OnlyThisNodes;
        }

        /// <summary>
        /// Fixes the function to FocusNode and carries the parent tree node, the node with its
        /// parent, and an optional nested parameters object.
        /// </summary>
        private class FocusNodeCallFunctionParameters : BrowseNodesCallBackParameters
        {
            public FocusNodeCallFunctionParameters([CanBeNull] TreeNode parent, [CanBeNull] BrowseNodeWithParent node, [CanBeNull] BrowseNodesCallBackParameters callBackParameters, Guid isActiveGuid, [NotNull] Guid lineGuid)
                : base(BrowseNodesCallBackFunction.FocusNode, isActiveGuid, lineGuid)
            {
                Parent = parent;
                Node = node;
                CallBackParameters = callBackParameters;
            }

            [CanBeNull] public readonly TreeNode Parent;

            [CanBeNull]
            public readonly BrowseNodeWithParent Node;

            [CanBeNull]
            public readonly BrowseNodesCallBackParameters CallBackParameters;
        }

        /// <summary>
        /// Fixes the function to EndOfSetCurrentPath and carries the path together with an optional
        /// nested parameters object.
        /// </summary>
        private class EndOfSetCurrentPathCallBackParameters : BrowseNodesCallBackParameters
        {
            public EndOfSetCurrentPathCallBackParameters([CanBeNull] IEnumerable<object> currentPath, [CanBeNull] BrowseNodesCallBackParameters callBackParameters, Guid isActiveGuid, [NotNull] Guid lineGuid)
                : base(BrowseNodesCallBackFunction.EndOfSetCurrentPath, isActiveGuid, lineGuid)
            {
                CurrentPath = currentPath;
                CallBackParameters = callBackParameters;
            }

            [CanBeNull]
            public readonly IEnumerable<object> CurrentPath;

            [CanBeNull]
            public readonly BrowseNodesCallBackParameters CallBackParameters;
        }

        /// <summary>
        /// Wraps another parameters object under the ReCall function. It is the one class here
        /// whose nested parameters are required rather than optional.
        /// </summary>
        private class ReCallCallBackParameters : BrowseNodesCallBackParameters
        {
            /// <summary>
            /// States the rule that the wrapped CallBackParameters is never null.
            /// </summary>
            [UsedImplicitly]
            private void ObjectInvariant()
            {
                Assert.RequiresNotNull(CallBackParameters);
            }

            public ReCallCallBackParameters([NotNull] BrowseNodesCallBackParameters callBackParameters, Guid isActiveGuid, [NotNull] Guid lineGuid)
                : base(BrowseNodesCallBackFunction.ReCall, isActiveGuid, lineGuid)
            {
                CallBackParameters = callBackParameters;
            }

            [NotNull]
            public readonly BrowseNodesCallBackParameters CallBackParameters;
        }

        /// <summary>
        /// Fixes the function to RemoveUnusedImages and carries the list of image guids, which must
        /// not be null.
        /// </summary>
        private class RemoveUnusedImagesCallBackParameters : BrowseNodesCallBackParameters
        {
            [UsedImplicitly]
            private void ObjectInvariant()
            {
                Assert.RequiresNotNull(ImageGuidToRemove);
            }

            public RemoveUnusedImagesCallBackParameters([NotNull] List<Guid> imageGuidToRemove, Guid isActiveGuid, [NotNull] Guid lineGuid)
                : base(BrowseNodesCallBackFunction.RemoveUnusedImages, isActiveGuid, lineGuid)
            {
                ImageGuidToRemove = imageGuidToRemove;
            }

            [NotNull]
            public readonly List<Guid> ImageGuidToRemove;
        }

        /// <summary>
        /// Fixes the function to ExpandAll and carries a tree node, an integer count and an
        /// optional set of nodes.
        /// </summary>
        private class ExpandAllCallBackParameters : BrowseNodesCallBackParameters
        {
            public ExpandAllCallBackParameters([CanBeNull] TreeNode treeNode, int count, [CanBeNull] [ItemNotNull] HashSet<object> nodesToExpand, Guid isActiveGuid, [NotNull] Guid lineGuid)
                : base(BrowseNodesCallBackFunction.ExpandAll, isActiveGuid, lineGuid)
            {
                TreeNode = treeNode;
                Count = count;
                NodesToExpand = nodesToExpand;
            }

            [CanBeNull]
            public readonly TreeNode TreeNode;

            public readonly int Count;

            /// <summary>
            /// May be null; HashSet lookups use the element type's equality, which for plain
            /// objects means reference identity unless overridden.
            /// </summary>
            [CanBeNull]
            [ItemNotNull]
            public readonly HashSet<object> NodesToExpand;
        }

        /// <summary>
        /// Fixes the function to CollapseSublevel; the tree node may be null.
        /// </summary>
        private class CollapseSublevelCallBackParameters : BrowseNodesCallBackParameters
        {
            public CollapseSublevelCallBackParameters([CanBeNull] TreeNode treeNode, Guid isActiveGuid, [NotNull] Guid lineGuid)
                : base(BrowseNodesCallBackFunction.CollapseSublevel, isActiveGuid, lineGuid)
            {
                TreeNode = treeNode;
            }

            [CanBeNull]
            public readonly TreeNode TreeNode;
        }

        /// <summary>
        /// Fixes the function to DoAction and carries an action together with an object argument,
        /// possibly null, that fits its Action&lt;object&gt; signature.
        /// </summary>
        private class DoActionCallBackParameters : BrowseNodesCallBackParameters
        {
            /// <summary>
            /// States the rule that Action is never null; ActionParameters is left out because null
            /// is allowed.
            /// </summary>
            [UsedImplicitly]
            private void ObjectInvariant()
            {
                Assert.RequiresNotNull(Action);
            }

            public DoActionCallBackParameters([NotNull] Action<object> action, [CanBeNull] object actionParameters, Guid isActiveGuid, [NotNull] Guid lineGuid)
                : base(BrowseNodesCallBackFunction.DoAction, isActiveGuid, lineGuid)
            {
                Action = action;
                ActionParameters = actionParameters;
            }

            [NotNull]
            public readonly Action<object> Action;

            [CanBeNull]
            public readonly object ActionParameters;
        }

        /// <summary>
        /// Pairs a Thread with an integer delay. It does not derive from
        /// BrowseNodesCallBackParameters, so it carries no function value and no guids.
        /// </summary>
        private class ClearNodeInformationWaitParameters
        {
            [UsedImplicitly]
            private void ObjectInvariant()
            {
                // States the rule that Thread is never null.
                Assert.RequiresNotNull(Thread);
            }

            public ClearNodeInformationWaitParameters([NotNull] Thread thread, int delay)
            {
                Thread = thread;
                Delay = delay;
            }

            [NotNull]
            public readonly Thread Thread;

            public readonly int Delay;
        }

        /// <summary>
        /// One object bundling every argument of a child-browsing job, so the whole set can be
        /// handed on as a single value. With no base class, it stores IsActiveGuid in its own
        /// field.
        /// </summary>
        private class BrowseChildrenJob0Parameters
        {
            public BrowseChildrenJob0Parameters([CanBeNull] TreeNode treeNode, bool isExpand,
                [CanBeNull] BrowseNodeWithParent nodeWithParent, [CanBeNull] Guid[] updateGuid, bool listViewTreeNodeChanged,
                BrowseNodeKinds forceRefreshView, Guid isActiveGuid, bool refresh2017, bool? updateTreeNodeInTreeView,
                BrowseNodeInformationTypes informationTypesToUpdate,
                bool varBrowseBranches, bool varBrowseAny, bool varCallBrowseBranches,
                [CanBeNull] object varBranchesFilter, bool varBranchesFilterApplied, bool varCallBrowseLeaves,
                [CanBeNull] object varLeavesFilter, bool varLeavesFilterApplied,
                [CanBeNull] object varNode, int varNodeLevel, bool varFromNewCurrentPath, bool varIsNotBranch)
            {
                TreeNode = treeNode;
                IsExpand = isExpand;
                NodeWithParent = nodeWithParent;
                UpdateGuid = updateGuid;
                ListViewTreeNodeChanged = listViewTreeNodeChanged;
                ForceRefreshView = forceRefreshView;
                IsActiveGuid = isActiveGuid;
                Refresh2017 = refresh2017;
                InformationTypesToUpdate = informationTypesToUpdate;
                UpdateTreeNodeInTreeView = updateTreeNodeInTreeView;

                VarBrowseBranches = varBrowseBranches;
                VarBrowseAny = varBrowseAny;
                VarCallBrowseBranches = varCallBrowseBranches;
                VarBranchesFilter = varBranchesFilter;
                VarBranchesFilterApplied = varBranchesFilterApplied;
                VarCallBrowseLeaves = varCallBrowseLeaves;
                VarLeavesFilter = varLeavesFilter;
                VarLeavesFilterApplied = varLeavesFilterApplied;
                VarNode = varNode;
                VarNodeLevel = varNodeLevel;
                VarFromNewCurrentPath = varFromNewCurrentPath;
                VarIsNotBranch = varIsNotBranch;
            }

            [CanBeNull]
            public readonly TreeNode TreeNode;

            public readonly bool IsExpand;

            [CanBeNull]
            public readonly BrowseNodeWithParent NodeWithParent;

            /// <summary>
            /// May be null; the array reference is stored without copying.
            /// </summary>
            [CanBeNull]
            public readonly Guid[] UpdateGuid;

            public readonly bool ListViewTreeNodeChanged;

            public readonly BrowseNodeKinds ForceRefreshView;

            public readonly Guid IsActiveGuid;

            public readonly bool Refresh2017;

            public readonly BrowseNodeInformationTypes InformationTypesToUpdate;

            /// <summary>
            /// A nullable flag with three states: true, false, or null when no value was given.
            /// </summary>
            public readonly bool? UpdateTreeNodeInTreeView;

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

            public readonly bool VarIsNotBranch;
        }

        /// <summary>
        /// Pairs a status with the object it applies to. Its fields are writable, unlike the
        /// readonly fields of the other nested classes, and since it is a class every holder of the
        /// same instance sees those writes.
        /// </summary>
        private class StatusLink
        {
            #region Public properties

            public BrowseNodesControlStatus Status;

            /// <summary>
            /// A link to an object to which the <see cref="Status" /> applies.
            /// </summary>
            [CanBeNull]
            public object Link;

            #endregion
        }

        /// <summary>
        /// Pairs a StatusLink with an integer delay and does not derive from the callback base
        /// class.
        /// </summary>
        private class ShowStatusTextWaitParameters
        {
            [UsedImplicitly]
            private void ObjectInvariant()
            {
                Assert.RequiresNotNull(StatusLink);
            }

            /// <summary>
            /// Keeps a reference to the StatusLink instead of copying its values, so changes to
            /// Status or Link made after construction are seen through this object.
            /// </summary>
            public ShowStatusTextWaitParameters([NotNull] StatusLink statusLink, int delay)
            {
                StatusLink = statusLink;
                Delay = delay;
            }

            [NotNull]
            public readonly StatusLink StatusLink;

            public readonly int Delay;
        }

        /// <summary>
        /// Pairs a required item with an integer delay and an isActiveGuid; with no base class, it
        /// keeps the guid in its own field.
        /// </summary>
        private class ShowWorkingMessageWaitParameters
        {
            [UsedImplicitly]
            private void ObjectInvariant()
            {
                // States the rule that Item is never null.
                Assert.RequiresNotNull(Item);
            }

            public ShowWorkingMessageWaitParameters([NotNull] object item, int delay, Guid isActiveGuid)
            {
                Item = item;
                Delay = delay;
                IsActiveGuid = isActiveGuid;
            }

            [NotNull]
            public readonly object Item;

            public readonly int Delay;

            public readonly Guid IsActiveGuid;
        }

        #endregion


        #region Types


        // ReSharper disable once UnusedMember.Local
        private enum BrowseNodesControlPersistenceProperty
        {
            /// <summary>
            /// Members take implicit values from zero in declaration order, here alphabetical, so
            /// inserting or reordering a member changes the numbers of all members after it.
            /// </summary>
            ActionsAndLegendPaneSplitter,
            BranchFilterPaneSplitter,
            ErrorsPaneSplitter,
            FormInformationPaneSplitter,
            LeafFilterPaneSplitter,
            LegendPaneSplitter,
            ListPaneSplitter,
            NodeInformationPaneSplitter,
            NodesListViewView,
            SearchBoxSettings,
            SelectedBottomPaneSplitter,
            SelectedNodesListViewView,
            TreePaneSplitter,
            TurnActionsPaneOnOff,
            TurnErrorsPaneOnOff,
            TurnLegendPaneOnOff,
            TurnNodeInformationPaneOnOff,
            Version,
        }


        private enum AddNodeVariety
        {
            /// <summary>
            /// ManuallyAdded has the implicit value 0 and Selected has 1;
            /// AddNodePathContinueCallBackParameters.Variety stores one of them.
            /// </summary>
            ManuallyAdded,
            Selected,
        }


        private enum AddSubtreeIcons
        {
            /// <summary>
            /// Four members with implicit values 0 to 3 in the order shown.
            /// </summary>
            AddSubtreeArrow,
            AddSubtree,
            AddSubtreeArrowBellow,
            AddSubtreeBellow,
        }

        // ReSharper disable UnusedMember.Local
        private delegate void AddErrorDelegate([CanBeNull] BrowseNodeWithParent nodeWithParent,
            [CanBeNull] [ItemNotNull] BrowseErrorCollection messages, bool updateNodeError, Guid isActiveGuid);
        // ReSharper restore UnusedMember.Local

        #endregion
    }
}
