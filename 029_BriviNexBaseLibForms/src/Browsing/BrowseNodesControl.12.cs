/*
 * Declares the private nested types that BrowseNodesControl uses internally: a delegate for adding
 * errors, static keys for its event handler list, three small enumerations and a set of mostly
 * read-only parameter objects. Most parameter classes derive from BrowseNodesCallBackParameters
 * and pass a BrowseNodesCallBackFunction value, an isActiveGuid and a lineGuid to its constructor,
 * so each object names the function it belongs to and carries the data that function needs.
 * Several of them hold another BrowseNodesCallBackParameters, so parameter objects can be nested.
 * The remaining classes pair a thread, status link or item with a Delay value, or bundle the
 * arguments for a child-browsing job.
 */
namespace BriviNex.BaseLib.Forms.Browsing
{
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using System.Runtime.InteropServices;
    using System.Threading;
    using System.Windows.Forms;
    using System.Collections.ObjectModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Diagnostics.Contracts;
    using System.Collections;

    using JetBrains.Annotations;

    using BriviNex.BaseLib;
    using BriviNex.BaseLib.Browsing;
    using BriviNex.BaseLib.Cells;
    using BriviNex.BaseLib.Constants;
    using BriviNex.BaseLib.ComponentModel;
    using BriviNex.BaseLib.Diagnostics.Contracts;
    using BriviNex.BaseLib.Presenting;
    using BriviNex.BaseLib.Properties;
    using BriviNex.BaseLib.Text;
    using BriviNex.BaseLib.Testing;
    using BriviNex.BaseLib.Threading;

    #endregion

    /// <summary>
    /// Windows Forms user control that browses nodes.
    /// </summary>
    public partial class BrowseNodesControl : UserControl, IBrowseErrorPresentation, IBrowseNodesControl, IBrowseErrorsProducer
    {
        #region Delegates

        /// <summary>
        /// Any method bound to this delegate must take a node, an error collection, a flag and a
        /// Guid in this order; the node and the messages may be null by their annotations.
        /// </summary>
        private delegate void AddErrorDelegate([CanBeNullAttribute] BrowseNodeWithParent nodeWithParent,
            [CanBeNullAttribute] BrowseErrorCollection messages, bool updateNodeError, Guid isActiveGuid);

        #endregion


        #region Constants

        // Separate static objects for events (note that this approach is also used by Control).
        // This way, the hashtable used to store the delegates in the Events collection contains always the same
        // number of elements, independent from which method the event is subscribed to.
        [NotNullAttribute]
        private static readonly object OkingKey = new object();

        /// <summary>
        /// Like OkingKey, this key works only through reference identity, so reusing one key object
        /// for two events would make them share a single handler chain.
        /// </summary>
        [NotNullAttribute]
        private static readonly object BrowseErrorsEventKey = new object();

        [NotNullAttribute]
        private static readonly object SelectedNodePathsChangedKey = new object();

        [NotNullAttribute]
        private static readonly object InformationNodePathChangedKey = new object();

        [NotNullAttribute]
        private static readonly object CurrentPathChangedKey = new object();

        [NotNullAttribute]
        private static readonly object DoubleClickOnSelectableNodeInTreeKey = new object();

        [NotNullAttribute]
        private static readonly object DoubleClickOnSelectableNodeInListKey = new object();

        [NotNullAttribute]
        private static readonly object IsActiveChangedKey = new object();

        [NotNullAttribute]
        private static readonly object MinimumSizeChangedKey = new object();

        #endregion


        #region Enumerations

        /// <summary>
        /// Without explicit values the members number from zero in declaration order:
        /// AddSubtreeArrow is 0, AddSubtree 1, AddSubtreeArrowBelow 2 and AddSubtreeBelow 3, so
        /// reordering them changes each underlying number.
        /// </summary>
        private enum AddSubtreeIcons
        {
            AddSubtreeArrow,
            AddSubtree,
            AddSubtreeArrowBelow,
            AddSubtreeBelow,
        }

        /// <summary>
        /// ManuallyAdded is the first member and so has the value 0, which is also what
        /// default(AddNodeVariety) and any unassigned field of this type read as.
        /// </summary>
        private enum AddNodeVariety
        {
            ManuallyAdded,
            Selected,
            NodeWithBranchFilter,
            NodeWithLeafFilter
        }

        /// <summary>
        /// None is 0, so a field of this type that is never assigned reads as None rather than as
        /// one of the three view controls.
        /// </summary>
        private enum SelectedDestinationControl
        {
            None,
            TreeView,
            ListView,
            SelectedListView
        }

        #endregion


        #region Parameter Classes

        /// <summary>
        /// Unlike the other callback parameter classes, this one takes its
        /// BrowseNodesCallBackFunction from the caller instead of fixing it, so one type can serve
        /// more than one function.
        /// </summary>
        private class SetPathWaitForCallBackParameters: BrowseNodesCallBackParameters
        {
            [CanBeNullAttribute]
            public readonly List<object> CurrentPath;

            public readonly BrowseTerminalNodePlace TerminalNodePlace;

            public readonly int Index;

            [CanBeNullAttribute]
            public readonly TreeNode Parent;

            /// <summary>
            /// Holds another callback parameter object, possibly null, so parameter objects can be
            /// nested inside this one.
            /// </summary>
            [CanBeNullAttribute]
            public readonly BrowseNodesCallBackParameters CallBackPrms;

            /// <summary>
            /// The constructor defaults errorMessages to null, so callers that omit it leave this
            /// field null rather than holding an empty list.
            /// </summary>
            [CanBeNullAttribute]
            public readonly List<string> ErrorMessages;

            public SetPathWaitForCallBackParameters(BrowseNodesCallBackFunction function, Guid isActiveGuid,
                Guid lineGuid, [CanBeNullAttribute] List<object> currentPath,
                BrowseTerminalNodePlace terminalNodePlace, int index, [CanBeNullAttribute] TreeNode parent,
                [CanBeNullAttribute] BrowseNodesCallBackParameters callBackPrms,
                [CanBeNullAttribute] List<string> errorMessages = null)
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
        /// Always created with BrowseNodesCallBackFunction.ResetForm; CallBackPoint is an int
        /// stored unchanged beside the reset options.
        /// </summary>
        private class ResetFormCallBackParameters: BrowseNodesCallBackParameters
        {
            public readonly BrowseNodesResetFormOptions ResetFormOptions;

            public readonly int CallBackPoint;

            public ResetFormCallBackParameters(BrowseNodesResetFormOptions resetFormOptions, int callBackPoint,
                Guid isActiveGuid, Guid lineGuid)
                : base(BrowseNodesCallBackFunction.ResetForm, isActiveGuid, lineGuid)
            {
                ResetFormOptions = resetFormOptions;
                CallBackPoint = callBackPoint;
            }
        }


        /// <summary>
        /// Always created with AddNewNodeContinue; its only field is a TreeNode that must not be
        /// null, backed by both the constructor check and the invariant below.
        /// </summary>
        private class AddNewNodeContiueCallBackParameters: BrowseNodesCallBackParameters
        {
            [NotNullAttribute]
            public readonly TreeNode NewNode;

            /// <summary>
            /// Read by the Code Contracts tooling rather than called directly, which is why it
            /// carries UsedImplicitly.
            /// </summary>
            [ContractInvariantMethod]
            [UsedImplicitly]
            private void ObjectInvariant()
            {
                Contract.Invariant(NewNode != null);
            }

            public AddNewNodeContiueCallBackParameters([NotNullAttribute] TreeNode newNode,
                Guid isActiveGuid, Guid lineGuid)
                : base(BrowseNodesCallBackFunction.AddNewNodeContinue, isActiveGuid, lineGuid)
            {
                // States the non-null precondition on newNode before it is stored, matching the
                // NotNull annotation and the invariant.
                ContractUtils.RequiresNotNull(newNode, "newNode");
                NewNode = newNode;
            }
        }


        /// <summary>
        /// Always created with AddNodePathContinue; the paths, the variety, the filter map and the
        /// index are stored as given, and the reference values may be null.
        /// </summary>
        private class AddNodePathContinueCallBackParameters : BrowseNodesCallBackParameters
        {
            [CanBeNullAttribute]
            public readonly IEnumerable<IEnumerable<object>> NodePaths;

            public readonly AddNodeVariety Variety;

            /// <summary>
            /// Keys are path sequences; with the default comparer a Dictionary matches
            /// IEnumerable&lt;object&gt; keys by reference, so a separate sequence with the same
            /// elements is a different key unless the supplied dictionary was built with another
            /// comparer.
            /// </summary>
            [CanBeNullAttribute]
            public readonly Dictionary<IEnumerable<object>, object> Filters;

            public readonly int Index;

            public AddNodePathContinueCallBackParameters([CanBeNullAttribute] IEnumerable<IEnumerable<object>> nodePaths,
                AddNodeVariety variety, [CanBeNullAttribute] Dictionary<IEnumerable<object>, object> filters,
                int index, Guid isActiveGuid, Guid lineGuid)
                : base(BrowseNodesCallBackFunction.AddNodePathContinue, isActiveGuid, lineGuid)
            {
                NodePaths = nodePaths;
                Variety = variety;
                Filters = filters;
                Index = index;
            }
        }


        /// <summary>
        /// Always created with AddSubtree; the statusLink argument is typed as object and kept in
        /// StatusLink1 as given.
        /// </summary>
        private class AddSubtreeCallBackParameters : BrowseNodesCallBackParameters
        {
            [CanBeNullAttribute]
            public readonly object StatusLink1;

            [CanBeNullAttribute]
            public readonly TreeNode ParentNode;

            /// <summary>
            /// The list is stored by reference, so later changes the caller makes to it are visible
            /// through this field.
            /// </summary>
            [CanBeNullAttribute]
            public readonly List<TreeNode> NodeToDo;

            [CanBeNullAttribute]
            public readonly Collection<BrowseNodeWithParent> OnlyThisNodes;

            public AddSubtreeCallBackParameters([CanBeNullAttribute] object statusLink, [CanBeNullAttribute] TreeNode parentNode,
                [CanBeNullAttribute] List<TreeNode> nodeToDo, [CanBeNullAttribute] Collection<BrowseNodeWithParent> onlyThisNodes,
                Guid isActiveGuid, Guid lineGuid)
                : base(BrowseNodesCallBackFunction.AddSubtree, isActiveGuid, lineGuid)
            {
                StatusLink1 = statusLink;
                ParentNode = parentNode;
                NodeToDo = nodeToDo;
                OnlyThisNodes = onlyThisNodes;
            }
        }


        /// <summary>
        /// Always created with FocusNode; carries a tree node, a browse node and a nested parameter
        /// object, any of which may be null.
        /// </summary>
        private class FocusNodeCallFunctionParameters: BrowseNodesCallBackParameters
        {
            [CanBeNullAttribute]
            public readonly TreeNode Parent;
            [CanBeNullAttribute]
            public readonly BrowseNodeWithParent Node;
            [CanBeNullAttribute]
            public readonly BrowseNodesCallBackParameters CallBackPrms;

            public FocusNodeCallFunctionParameters([CanBeNullAttribute] TreeNode parent, 
                [CanBeNullAttribute] BrowseNodeWithParent node, [CanBeNullAttribute] BrowseNodesCallBackParameters callBackPrms,
                Guid isActiveGuid, Guid lineGuid)
                : base(BrowseNodesCallBackFunction.FocusNode, isActiveGuid, lineGuid)
            {
                Parent = parent;
                Node = node;
                CallBackPrms = callBackPrms;
            }
        }


        /// <summary>
        /// Always created with EndOfSetCurrentPath; here the path is any IEnumerable&lt;object&gt;,
        /// whereas SetPathWaitForCallBackParameters holds a List&lt;object&gt;.
        /// </summary>
        private class EndOfSetCurrentPathCallBackParameters : BrowseNodesCallBackParameters
        {
            [CanBeNullAttribute]
            public readonly IEnumerable<object> CurrentPath;

            [CanBeNullAttribute]
            public readonly BrowseNodesCallBackParameters CallBackPrms;

            public EndOfSetCurrentPathCallBackParameters(
                [CanBeNullAttribute] IEnumerable<object> currentPath,
                [CanBeNullAttribute] BrowseNodesCallBackParameters callBackPrms,
                Guid isActiveGuid, Guid lineGuid)
                : base(BrowseNodesCallBackFunction.EndOfSetCurrentPath, isActiveGuid, lineGuid)
            {
                CurrentPath = currentPath;
                CallBackPrms = callBackPrms;
            }
        }


        /// <summary>
        /// Always created with ReCall; wraps exactly one other parameter object, which, unlike the
        /// nested objects in the other classes, must not be null.
        /// </summary>
        private class ReCallCallBackParameters : BrowseNodesCallBackParameters
        {
            [NotNullAttribute]
            public readonly BrowseNodesCallBackParameters CallBackPrms;

            [ContractInvariantMethod]
            [UsedImplicitly]
            private void ObjectInvariant()
            {
                Contract.Invariant(CallBackPrms != null);
            }

            public ReCallCallBackParameters([NotNullAttribute] BrowseNodesCallBackParameters callBackPrms,
                Guid isActiveGuid, Guid lineGuid)
                : base(BrowseNodesCallBackFunction.ReCall, isActiveGuid, lineGuid)
            {
                ContractUtils.RequiresNotNull(callBackPrms, "callBackPrms");
                CallBackPrms = callBackPrms;
            }
        }


        /// <summary>
        /// Always created with RemoveUnusedImages; the Guid list is required and stored by
        /// reference, so its contents can change after construction even though the field itself is
        /// readonly.
        /// </summary>
        private class RemoveUnusedImagesCallBackParameters: BrowseNodesCallBackParameters
        {
            [NotNullAttribute]
            public readonly List<Guid> ImageGuidToRemove;

            [ContractInvariantMethod]
            [UsedImplicitly]
            private void ObjectInvariant()
            {
                Contract.Invariant(ImageGuidToRemove != null);
            }

            public RemoveUnusedImagesCallBackParameters([NotNullAttribute] List<Guid> imageGuidToRemove,
                Guid isActiveGuid, Guid lineGuid)
                : base(BrowseNodesCallBackFunction.RemoveUnusedImages, isActiveGuid, lineGuid)
            {
                ContractUtils.RequiresNotNull(imageGuidToRemove, "imageGuidToRemove");
                ImageGuidToRemove = imageGuidToRemove;
            }
        }


        /// <summary>
        /// Always created with ExpandAll; pairs a tree node, which may be null, with an int count.
        /// </summary>
        private class ExpandAllCallBackParameters : BrowseNodesCallBackParameters
        {
            [CanBeNullAttribute]
            public readonly TreeNode TreeNode;

            public readonly int Count;

            public ExpandAllCallBackParameters([CanBeNullAttribute] TreeNode treeNode,
                int count, Guid isActiveGuid, Guid lineGuid)
                : base(BrowseNodesCallBackFunction.ExpandAll, isActiveGuid, lineGuid)
            {
                TreeNode = treeNode;
                Count = count;
            }
        }


        /// <summary>
        /// Always created with CollapseSublevel; it holds only a tree node, which may be null.
        /// </summary>
        private class CollapseSublevelCallBackParameters : BrowseNodesCallBackParameters
        {
            [CanBeNullAttribute]
            public readonly TreeNode TreeNode;

            public CollapseSublevelCallBackParameters([CanBeNullAttribute] TreeNode treeNode, Guid isActiveGuid, Guid lineGuid)
                : base(BrowseNodesCallBackFunction.CollapseSublevel, isActiveGuid, lineGuid)
            {
                TreeNode = treeNode;
            }
        }


        /// <summary>
        /// Not a callback parameter: pairs a required Thread with an int Delay and carries no
        /// isActiveGuid or lineGuid.
        /// </summary>
        private class ClearNodeInformationWaitParameters
        {
            [NotNullAttribute]
            public readonly Thread Thread;

            public readonly int Delay;

            [ContractInvariantMethod]
            [UsedImplicitly]
            private void ObjectInvariant()
            {
                Contract.Invariant(Thread != null);
            }

            public ClearNodeInformationWaitParameters([NotNullAttribute] Thread thread, int delay)
            {
                ContractUtils.RequiresNotNull(thread, "thread");
                Thread = thread;
                Delay = delay;
            }
        }


        /// <summary>
        /// Also outside the callback hierarchy; it carries its own IsActiveGuid, the only field
        /// here that is not readonly and so can be reassigned after construction.
        /// </summary>
        private class BrowseChildrenJob0Parameters
        {
            [CanBeNullAttribute]
            public readonly TreeNode TreeNode;
            public readonly bool IsExpand;

            [CanBeNullAttribute]
            public readonly BrowseNodeWithParent NodeWithParent;

            [CanBeNullAttribute]
            public readonly Guid[] UpdateGuid;
            public readonly bool ListViewTreeNodeChanged;
            public readonly BrowseNodeKinds ForceRefreshView;
            public Guid IsActiveGuid;

            public BrowseChildrenJob0Parameters([CanBeNullAttribute] TreeNode treeNode, bool isExpand, [CanBeNullAttribute] BrowseNodeWithParent nodeWithParent,
                [CanBeNullAttribute] Guid[] updateGuid, bool listViewTreeNodeChanged,
                BrowseNodeKinds forceRefreshView, Guid isActiveGuid)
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
        /// Both Status and Link are plain public fields, so any holder of the instance can change
        /// them in place, and ShowStatusTextWaitParameters keeps a reference to such an instance.
        /// </summary>
        private class StatusLink
        {
            public BrowseNodesControlStatus Status;

            [CanBeNullAttribute]
            public object Link;
        }


        /// <summary>
        /// Because StatusLink is a class, the stored reference sees any later change to its Status
        /// and Link, while Delay stays fixed at the constructed value.
        /// </summary>
        private class ShowStatusTextWaitParameters
        {
            [NotNullAttribute]
            public readonly StatusLink StatusLink;

            public readonly int Delay;

            /// <summary>
            /// The SuppressMessage entry silences the uncalled-private-code analysis warning, since
            /// only the contract tooling invokes this method.
            /// </summary>
            [ContractInvariantMethod]
            [UsedImplicitly]
            [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
            private void ObjectInvariant()
            {
                Contract.Invariant(StatusLink != null);
            }

            public ShowStatusTextWaitParameters([NotNullAttribute] StatusLink statusLink, int delay)
            {
                ContractUtils.RequiresNotNull(statusLink, "statusLink");
                StatusLink = statusLink;
                Delay = delay;
            }
        }


        /// <summary>
        /// Item is typed as object but must not be null; it is kept together with a Delay and the
        /// isActiveGuid passed at creation.
        /// </summary>
        private class ShowWorkingMessageWaitParameters
        {
            [NotNullAttribute]
            public readonly object Item;

            public readonly int Delay;

            public readonly Guid IsActiveGuid;

            [ContractInvariantMethod]
            [UsedImplicitly]
            [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
            private void ObjectInvariant()
            {
                Contract.Invariant(Item != null);
            }

            public ShowWorkingMessageWaitParameters([NotNullAttribute] object item, int delay, Guid isActiveGuid)
            {
                ContractUtils.RequiresNotNull(item, "item");
                Item = item;
                Delay = delay;
                IsActiveGuid = isActiveGuid;
            }

        }
        #endregion
    }
}
