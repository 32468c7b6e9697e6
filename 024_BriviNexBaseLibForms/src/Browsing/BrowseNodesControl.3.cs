/*
 * Holds the design-style and view properties, the staged reset routine, the start and stop
 * lifecycle, the public events, and the button, filter-grid and form-closing handlers of the
 * node-browsing user control. A reset runs in up to four ordered phases. Phases 1 and 2 can hand
 * work off to browsing through callback parameters that name the phase to resume at, so a later
 * ResetForm call with a higher callBackPoint skips the phases already done. Start and Stop drive
 * IsActive, either at once or once the window handle exists, and parent-form show and close events
 * can call them. Closing the parent form with OK checks either a typed node id or, through the
 * Oking event, the selected node paths, and either check can cancel the close.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security;
using System.Windows.Forms;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Testing;

#pragma warning disable 1574
#pragma warning disable 1584
#pragma warning disable 1587
#pragma warning disable 1591

namespace BriviNex.BaseLib.Forms.Browsing
{
    /// <summary>
    /// A user control that browses a tree of nodes and lists the child nodes of a selected node.
    /// Either begins working automatically if <see cref="P:BriviNex.BaseLib.Forms.Browsing.BrowseNodesControl.AutoStart"/>
    /// is set to <see langword="true"/> or can be started by
    /// <see cref="M:BriviNex.BaseLib.Forms.Browsing.BrowseNodesControl.Start"/> method.
    /// </summary>
    [Designable]
    [ToolboxItem(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.35.1173.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidDataMemberTester, BriviNex.UnitTestLib, Version=5.35.1173.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    [ComVisible(false)]
    [SuppressMessage("BriviNex.VSI", "CX5211:DesignableTypeBaseDesignable")]
    public partial class BrowseNodesControl: UserControl, IBrowseErrorPresentation,
        IBrowseNodesControl, IBrowseErrorsProducer
    {
        /// <summary>
        /// Maps one fixed combination of eight behaviour properties to a named style and back. The
        /// designer does not serialize it because the getter derives its value from those eight
        /// properties.
        /// </summary>
        [Description(@"Allow set style of control.")]
        [SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        public BrowseNodesControlDesignStyle DesignStyle
        {
            get
            {
                // The checks run in order and the first match wins. With every flag true and
                // RememberValuesAfterInactivated null, the result is OnlyOne.
                if (SetFormIconByBrowsePresentation && SetFormTitleByBrowsePresentation &&
                    LinkCancelButtonToForm && ShowButtons && HookFormClosing &&
                    RememberValuesAfterInactivated == null &&
                    AutoStart && StartAfterShowAndStopAfterClosing)
                    return BrowseNodesControlDesignStyle.OnlyOne;
                if (SetFormIconByBrowsePresentation && SetFormTitleByBrowsePresentation &&
                    LinkCancelButtonToForm && ShowButtons && HookFormClosing &&
                    RememberValuesAfterInactivated == null &&
                    AutoStart && StartAfterShowAndStopAfterClosing)
                    return BrowseNodesControlDesignStyle.Single;
                if (SetFormIconByBrowsePresentation && SetFormTitleByBrowsePresentation &&
                    LinkCancelButtonToForm && ShowButtons && HookFormClosing &&
                    RememberValuesAfterInactivated == null &&
                    AutoStart && StartAfterShowAndStopAfterClosing)
                    return BrowseNodesControlDesignStyle.Master;
                // Slave differs from the pattern above only in that LinkCancelButtonToForm and
                // ShowButtons are false.
                if (SetFormIconByBrowsePresentation && SetFormTitleByBrowsePresentation &&
                    !LinkCancelButtonToForm && !ShowButtons && HookFormClosing &&
                    RememberValuesAfterInactivated == null &&
                    AutoStart && StartAfterShowAndStopAfterClosing)
                    return BrowseNodesControlDesignStyle.Slave;
                // Any other combination, for example a non-null RememberValuesAfterInactivated or
                // AutoStart set to false, reads back as Customized.
                return BrowseNodesControlDesignStyle.Customized;
            }

            set
            {
                // Customized matches no case, so assigning it changes none of the eight
                // properties.
                switch (value)
                {
                    case BrowseNodesControlDesignStyle.OnlyOne:
                        SetFormIconByBrowsePresentation = true;
                        SetFormTitleByBrowsePresentation = true;
                        LinkCancelButtonToForm = true;
                        ShowButtons = true;
                        HookFormClosing = true;
                        RememberValuesAfterInactivated = null;
                        AutoStart = true;
                        StartAfterShowAndStopAfterClosing = true;
                        break;
                    case BrowseNodesControlDesignStyle.Single:
                        SetFormIconByBrowsePresentation = true;
                        SetFormTitleByBrowsePresentation = true;
                        LinkCancelButtonToForm = true;
                        ShowButtons = true;
                        HookFormClosing = true;
                        RememberValuesAfterInactivated = null;
                        AutoStart = true;
                        StartAfterShowAndStopAfterClosing = true;
                        break;
                    case BrowseNodesControlDesignStyle.Master:
                        SetFormIconByBrowsePresentation = true;
                        SetFormTitleByBrowsePresentation = true;
                        LinkCancelButtonToForm = true;
                        ShowButtons = true;
                        HookFormClosing = true;
                        RememberValuesAfterInactivated = null;
                        AutoStart = true;
                        StartAfterShowAndStopAfterClosing = true;
                        break;
                    // Slave turns off the cancel-button link and the buttons and sets everything
                    // else as the other styles do.
                    case BrowseNodesControlDesignStyle.Slave:
                        SetFormIconByBrowsePresentation = true;
                        SetFormTitleByBrowsePresentation = true;
                        LinkCancelButtonToForm = false;
                        ShowButtons = false;
                        HookFormClosing = true;
                        RememberValuesAfterInactivated = null;
                        AutoStart = true;
                        StartAfterShowAndStopAfterClosing = true;
                        break;
                }
            }
        }

        /// <summary>
        /// The getter reads the list view's current View. The setter applies a view only when the
        /// matching ListAllowView option permits it.
        /// </summary>
        [DefaultValue(View.Details)]
        [Description(@"Indicates how nodes are displayed in the list view.")]
        [ResetPropertyUsingDefaultValue(false)]
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        public View NodesListViewView
        {
            get { return nodesListView.View; }

            set
            {
                bool allow;
                // Values outside the five listed View members count as not allowed.
                switch (value)
                {
                    case View.Tile:
                        allow = _options.ListAllowViewTile;
                        break;
                    case View.LargeIcon:
                        allow = _options.ListAllowViewLargeIcon;
                        break;
                    case View.SmallIcon:
                        allow = _options.ListAllowViewSmallIcon;
                        break;
                    case View.List:
                        allow = _options.ListAllowViewList;
                        break;
                    case View.Details:
                        allow = _options.ListAllowViewDetails;
                        break;
                    default:
                        allow = false;
                        break;
                }

                if (allow)
                {
                    nodesListView.SetView(value);
                }
                else
                {
                    // A disallowed view throws instead of being ignored, and the list view keeps
                    // its previous view.
                    throw new InvalidOperationException();
                }
            }
        }

        /// <summary>
        /// Follows the same rule as NodesListViewView, but checks the SelectedListAllowView options
        /// and applies the view to the selected-nodes list.
        /// </summary>
        [DefaultValue(View.Details)]
        [Description(@"Indicates how nodes are displayed in the selected list view.")]
        [ResetPropertyUsingDefaultValue(false)]
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        public View SelectedNodesListViewView
        {
            get { return selectedNodesListView.View; }

            set
            {
                bool allow;
                switch (value)
                {
                    case View.Tile:
                        allow = _options.SelectedListAllowViewTile;
                        break;
                    case View.LargeIcon:
                        allow = _options.SelectedListAllowViewLargeIcon;
                        break;
                    case View.SmallIcon:
                        allow = _options.SelectedListAllowViewSmallIcon;
                        break;
                    case View.List:
                        allow = _options.SelectedListAllowViewList;
                        break;
                    case View.Details:
                        allow = _options.SelectedListAllowViewDetails;
                        break;
                    default:
                        allow = false;
                        break;
                }

                if (allow)
                {
                    selectedNodesListView.SetView(value);
                }
                else
                {
                    throw new InvalidOperationException();
                }
            }
        }

        /// <summary>
        /// Handlers are kept in the Events list under OkingKey. They are invoked only from
        /// BrowseNodesForm_FormClosing, when the form closes with OK in Selectable mode, and
        /// setting Cancel in their arguments keeps the form open.
        /// </summary>
        [Description(@"Occurs after click on OK button. Allows validation selected nodes before the form is closed. HookFormClosing property must be set.")]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_HookFormClosing")]
        public event EventHandler<BrowseValidationEventArgs> Oking
        {
            add    { Events.AddHandler(OkingKey, value); }
            remove { Events.RemoveHandler(OkingKey, value); }
        }


        /// <summary>
        /// Runs the reset in ordered phases, and callBackPoint names the first phase to run. For
        /// example, 0 runs everything and 2 skips phases 0 and 1. A phase that returns true ends
        /// this call, because its remaining work continues through a callback that carries the next
        /// phase number.
        /// </summary>
        private void ResetForm(BrowseNodesResetFormOptions resetFormOptions, int callBackPoint, Guid resetLineGuid)
        {
            // An inactive control is not reset at all, whichever phase is requested.
            if (!_isActive)
            {
                return;
            }

            // Example with callBackPoint 2: the first two comparisons fail, so phase 2 runs. If
            // phase 2 returns false, phase 3 follows in the same call.
            if (callBackPoint <= 0 && ResetFormPhase0(resetFormOptions))
            {
                return;
            }

            if (callBackPoint <= 1 && ResetFormPhase1(resetFormOptions, resetLineGuid))
            {
                return;
            }

            if (callBackPoint <= 2 && ResetFormPhase2(resetFormOptions, resetLineGuid))
            {
                return;
            }

            if (callBackPoint <= 3)
            {
                ResetFormPhase3(resetFormOptions);
            }
        }

        /// <summary>
        /// Clears view state and moves focus. It always returns false, so phase 1 follows directly.
        /// </summary>
        private bool ResetFormPhase0(BrowseNodesResetFormOptions resetFormOptions)
        {
            // Current-path events stay suppressed until phase 1 has rebuilt the cache root and
            // turns them back on.
            _raiseCurrentPathEvent = false;

            // Focus first goes to the cancel button, before the views may be cleared. It then
            // moves to the first pane that shows nodes.
            cancelButton.Select();

            // ClearCache empties the tree, both lists and the markers. It also drops the cached
            // selected tree node, so that field does not refer to a removed TreeNode.
            if ((resetFormOptions & BrowseNodesResetFormOptions.ClearCache) == BrowseNodesResetFormOptions.ClearCache)
            {
                nodesTreeView.Nodes.Clear();
                _selectedTreeNode = null;
                nodesListView.Clear();
                _markerManager.Reset();
                selectedNodesListView.Clear();
            }

            if (_showTreeNodeKinds != BrowseNodeKinds.None)
            {
                nodesTreeView.Select();
            }
            else if (_showListNodeKinds != BrowseNodeKinds.None)
            {
                nodesListView.Select();
            }
            else
            {
                selectedNodesListView.Select();
            }

            // Forgets any node id that was accepted at an earlier OK close.
            _selectedNodeId = null;

            return false;
        }

        /// <summary>
        /// Resets the status and, with ClearCache, the filter and cache state, then starts browsing
        /// from the root. It always returns true, so ResetForm stops here and continues later at
        /// phase 2.
        /// </summary>
        private bool ResetFormPhase1(BrowseNodesResetFormOptions resetFormOptions, Guid resetLineGuid)
        {
            _status = BrowseNodesControlStatus.None;
            _statusToDisplay = BrowseNodesControlStatus.None;
            // The status and the displayed status are cleared together, and the text is refreshed
            // so no old status stays visible.
            _statusLink.Clear();
            UpdateStatusText();

            if ((resetFormOptions & BrowseNodesResetFormOptions.ClearErrorMessages) ==
                BrowseNodesResetFormOptions.ClearErrorMessages)
            {
                ResetExceptions();
            }

            if ((resetFormOptions & BrowseNodesResetFormOptions.ClearCache) == BrowseNodesResetFormOptions.ClearCache)
            {
                // Index 0 is the flag set by branchesFilterPropertyGrid_PropertyValueChanged. Both
                // slots and their tree nodes are cleared together.
                _filterPropertyChanged[0] = false;
                _filterPropertyChanged[1] = false;
                _filterTreeNode[0] = null;
                _filterTreeNode[1] = null;
                _eventCurrentPath = Enumerable.Empty<object>();
                _eventCurrentPathPartially = true;
                // A new cache root replaces the old one, which discards every node cached before.
                // Later line GUIDs are issued by this new root.
                _cacheRoot = new BrowseNodeWithParent { IsCacheRoot = true, Kinds = BrowseNodeKinds.Branch, };
            }

            _raiseCurrentPathEvent = true;

            if ((resetFormOptions & BrowseNodesResetFormOptions.CollapseBranches) ==
                BrowseNodesResetFormOptions.CollapseBranches)
            {
                nodesTreeView.CollapseAll();
            }

            // The callback parameters carry phase 2 together with the current activation GUID and
            // reset-line GUID. They are registered on the root before BrowseChildrenFrom starts,
            // so the browse can continue the reset.
            _cacheRoot.SetCallBack(BrowseNodeKinds.All, Call,
                new ResetFormCallBackParameters(resetFormOptions, 2, _isActiveGuid, resetLineGuid));
            // Browses every node kind, starting from the root because the parent argument is null.
            BrowseChildrenFrom(null, BrowseNodeKinds.All, false, true, BrowseNodeKinds.All, true, false);

            return true;
        }

        /// <summary>
        /// Reapplies predefined filters, manually added paths and the current path. Each step's own
        /// active flag is copied from _isActive just before that step runs.
        /// </summary>
        private bool ResetFormPhase2(BrowseNodesResetFormOptions resetFormOptions, Guid resetLineGuid)
        {
            _isActiveForNodeFilters = _isActive;
            if ((resetFormOptions & BrowseNodesResetFormOptions.SetPredefinedFilters) ==
                BrowseNodesResetFormOptions.SetPredefinedFilters)
            {
                NodeFiltersChanged(BrowseNodeKinds.All);
            }

            _isActiveForManuallyAddedNodePaths = _isActive;
            if ((resetFormOptions & BrowseNodesResetFormOptions.AddManuallyAdded) ==
                BrowseNodesResetFormOptions.AddManuallyAdded)
            {
                ManuallyAddedChanged();
            }

            // Records the terminal node place before the current path is set. Phase 3 uses this
            // snapshot to choose where focus goes.
            _resetTerminalNodePlace = _terminalNodePlace;

            _isActiveForCurrentPath = _isActive;
            if ((resetFormOptions & BrowseNodesResetFormOptions.SetCurrentPath) ==
                BrowseNodesResetFormOptions.SetCurrentPath)
            {
                // Setting the current path can trigger more browsing, so it gets phase 3 as its
                // resume point and a fresh line GUID. Returning true ends this call, and phase 3
                // runs when that work continues.
                SetNewCurrentPath(true,
                    new ResetFormCallBackParameters(resetFormOptions, 3, _isActiveGuid, resetLineGuid),
                    GenerateNewLineGuid(ref _setCurrentPathLineGuid, BrowseNodesControlStatus.SettingCurrentPath));
                return true;
            }
            // Without SetCurrentPath, ResetForm moves on to phase 3 in the same call.
            return false;
        }

        /// <summary>
        /// The final phase syncs the tree selection, expands branches, restores or rechecks the
        /// selected nodes and sets focus. It always returns false.
        /// </summary>
        private bool ResetFormPhase3(BrowseNodesResetFormOptions resetFormOptions)
        {
            // When the tree's selection differs from the cached _selectedTreeNode, the
            // after-select logic runs so the cached node and the list match the tree.
            if (nodesTreeView.SelectedNode != _selectedTreeNode)
            {
                nodesTreeView_AfterSelectInternal(nodesTreeView.SelectedNode, false, false);
            }

            if ((resetFormOptions & BrowseNodesResetFormOptions.ExpandFirstLevel) ==
                BrowseNodesResetFormOptions.ExpandFirstLevel)
            {
                foreach (TreeNode treeNode in nodesTreeView.Nodes)
                {
                    treeNode.Expand();
                }
            }

            // Because && binds tighter than ||, this is true for ExpandLastLevelInCurrentPath on
            // its own. ExpandNodeOnMinimumLevelInCurrentPath counts only when the selected node
            // sits at _minimumLevel.
            if ((resetFormOptions & BrowseNodesResetFormOptions.ExpandLastLevelInCurrentPath) ==
                BrowseNodesResetFormOptions.ExpandLastLevelInCurrentPath ||
                (resetFormOptions & BrowseNodesResetFormOptions.ExpandNodeOnMinimumLevelInCurrentPath) ==
                    BrowseNodesResetFormOptions.ExpandNodeOnMinimumLevelInCurrentPath &&
                BrowseNodeWithParent.GetNodeLevel(_selectedTreeNode) == _minimumLevel)
            {
                // Nothing is expanded when no tree node is selected.
                if (_selectedTreeNode != null)
                {
                    _selectedTreeNode.Expand();
                }
            }

            if ((resetFormOptions & BrowseNodesResetFormOptions.ExpandAllBranches) ==
                BrowseNodesResetFormOptions.ExpandAllBranches)
            {
                // ExpandAllBranches is applied after the narrower expansions, so when it is
                // combined with them every branch ends up expanded.
                nodesTreeView.ExpandAll();
            }

            _isActiveForSelectedNodePaths = _isActive;
            if ((resetFormOptions & BrowseNodesResetFormOptions.SetSelectedNodes) ==
                BrowseNodesResetFormOptions.SetSelectedNodes)
            {
                // SetSelectedNodes reapplies the selected node paths. Otherwise the existing paths
                // are rechecked only when a recheck is requested and the cache was not cleared.
                SelectedNodesChanged();
            }
            else
            {
                if (_doReTestSelectedNodePaths &&
                    (resetFormOptions & BrowseNodesResetFormOptions.ClearCache) !=
                    BrowseNodesResetFormOptions.ClearCache)
                {
                    ReTestSelectedNodePaths();
                }
            }

            if ((resetFormOptions & BrowseNodesResetFormOptions.UnselectAllNodes) ==
                BrowseNodesResetFormOptions.UnselectAllNodes)
            {
                // Clears only the highlight in both lists. Nodes already chosen stay in the
                // selected-nodes list.
                nodesListView.SelectedItems.Clear();
                selectedNodesListView.SelectedItems.Clear();
            }

            if ((resetFormOptions & BrowseNodesResetFormOptions.SelectControlByFocusedNode) ==
                BrowseNodesResetFormOptions.SelectControlByFocusedNode)
            {
                // Uses the place captured in phase 2. When it is Nowhere, focus goes to the nodes
                // list; otherwise it goes to the selected-nodes list if that list is shown and the
                // tree shows no kinds, and to the tree in all other cases.
                if (_resetTerminalNodePlace == BrowsableNodePlaces.Nowhere)
                {
                    nodesListView.Select();
                }
                else
                {
                    if (_options.ShowSelectedNodesList && _showTreeNodeKinds == BrowseNodeKinds.None)
                    {
                        selectedNodesListView.Select();
                    }
                    else
                    {
                        nodesTreeView.Select();
                    }
                }
            }

            return false;
        }

        /// <summary>Starts browsing nodes in the control.</summary>
        public void Start()
        {
            // Before the window handle exists, activation is deferred. The flag is read by
            // BrowseNodesControl_HandleCreated, which then sets IsActive.
            if (IsHandleCreated)
            {
                IsActive = true;
            }
            else
            {
                _startAfterCreateHandle = true;
            }
        }

        /// <summary>Stops browsing nodes in the control.</summary>
        public void Stop()
        {
            // Sets IsActive to false with no handle check, so it also works before a handle has
            // been created.
            IsActive = false;
        }

        /// <summary>Event raised when there are any browse errors.</summary>
        [Description(@"Event raised when there are any browse errors.")]
        public event EventHandler<BrowseErrorsEventArgs> BrowseErrorsEvent
        {
            // As with the other events here, handlers are stored in the component's Events list
            // under their own key. The matching On method fetches the combined delegate and
            // invokes it only when a handler is registered.
            add    { Events.AddHandler(BrowseErrorsEventKey, value); }
            remove { Events.RemoveHandler(BrowseErrorsEventKey, value); }
        }

        private void OnBrowseErrorsEvent([NotNull] BrowseErrorsEventArgs e)
        {
            // The lookup yields null when no handler has been added, which is why the next line
            // checks for it.
            EventHandler<BrowseErrorsEventArgs> eventHandler =
                (EventHandler<BrowseErrorsEventArgs>)Events[BrowseErrorsEventKey];
            if (eventHandler != null)
                eventHandler(this, e);
        }

        /// <summary>Event raised when the value of the SelectedNodePaths property is changed on this control.</summary>
        [Description(@"Event raised when the value of the SelectedNodePaths property is changed on this control.")]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_SelectedNodePaths")]
        public event EventHandler<EventArgs> SelectedNodePathsChanged
        {
            add    { Events.AddHandler(SelectedNodePathsChangedKey, value); }
            remove { Events.RemoveHandler(SelectedNodePathsChangedKey, value); }
        }

        private void OnSelectedNodePathsChanged()
        {
            EventHandler<EventArgs> eventHandler =
                (EventHandler<EventArgs>)Events[SelectedNodePathsChangedKey];
            if (eventHandler != null)
                eventHandler(this, EventArgs.Empty);
        }

        /// <summary>Event raised when the information node is changed on this control.</summary>
        [Description(@"Event raised when the information node is changed on this control.")]
        public event EventHandler<BrowseNodePathEventArgs> InformationNodePathChanged
        {
            add    { Events.AddHandler(InformationNodePathChangedKey, value); }
            remove { Events.RemoveHandler(InformationNodePathChangedKey, value); }
        }

        private void OnInformationNodePathChanged([NotNull] BrowseNodePathEventArgs e)
        {
            // The active control is remembered before the handlers run. It is put back only if no
            // control is active afterwards, so a handler that moved focus to another child keeps
            // that choice.
            Control activeControl = ActiveControl;
            EventHandler<BrowseNodePathEventArgs> eventHandler =
                (EventHandler<BrowseNodePathEventArgs>)Events[InformationNodePathChangedKey];
            if (eventHandler != null)
                eventHandler(this, e);
            if (ActiveControl == null && activeControl != null)
                ActiveControl = activeControl;
        }

        /// <summary>Event raised when the value of the CurrentPath property is changed on this control.</summary>
        /// <value>Event raised when the value of the CurrentPath property is changed on this control.</value>
        [Description(@"Event raised when the value of the CurrentPath property is changed on this control.")]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_CurrentPath")]
        public event EventHandler<BrowseCurrentPathEventArgs> CurrentPathChanged
        {
            add    { Events.AddHandler(CurrentPathChangedKey, value); }
            remove { Events.RemoveHandler(CurrentPathChangedKey, value); }
        }

        private void OnCurrentPathChanged([NotNull] BrowseCurrentPathEventArgs e)
        {
            EventHandler<BrowseCurrentPathEventArgs> eventHandler =
                (EventHandler<BrowseCurrentPathEventArgs>)Events[CurrentPathChangedKey];
            if (eventHandler != null)
                eventHandler(this, e);
        }

        /// <summary>Occurs when the selectable node in tree is double-clicked.</summary>
        [Description(@"Occurs when the selectable node in tree is double-clicked.")]
        public event EventHandler<BrowseNodePathEventArgs> DoubleClickOnSelectableNodeInTree
        {
            add    { Events.AddHandler(DoubleClickOnSelectableNodeInTreeKey, value); }
            remove { Events.RemoveHandler(DoubleClickOnSelectableNodeInTreeKey, value); }
        }

        private void OnDoubleClickOnSelectableNodeInTree([NotNull] BrowseNodePathEventArgs e)
        {
            EventHandler<BrowseNodePathEventArgs> eventHandler =
                (EventHandler<BrowseNodePathEventArgs>)Events[DoubleClickOnSelectableNodeInTreeKey];
            if (eventHandler != null)
                eventHandler(this, e);
        }

        /// <summary>Occurs when the selectable node in list is double-clicked.</summary>
        [Description(@"Occurs when the selectable node in list is double-clicked.")]
        public event EventHandler<BrowseNodePathEventArgs> DoubleClickOnSelectableNodeInList
        {
            add    { Events.AddHandler(DoubleClickOnSelectableNodeInListKey, value); }
            remove { Events.RemoveHandler(DoubleClickOnSelectableNodeInListKey, value); }
        }

        private void OnDoubleClickOnSelectableNodeInList([NotNull] BrowseNodePathEventArgs e)
        {
            EventHandler<BrowseNodePathEventArgs> eventHandler =
                (EventHandler<BrowseNodePathEventArgs>)Events[DoubleClickOnSelectableNodeInListKey];
            if (eventHandler != null)
                eventHandler(this, e);
        }

        /// <summary>Event raised when the value of the IsActive property is changed on this control.</summary>
        [Description(@"Event raised when the value of the IsActive property is changed on this control.")]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_IsActive")]
        public event EventHandler<EventArgs> IsActiveChanged
        {
            add    { Events.AddHandler(IsActiveChangedKey, value); }
            remove { Events.RemoveHandler(IsActiveChangedKey, value); }
        }

        private void OnIsActiveChanged()
        {
            EventHandler<EventArgs> eventHandler =
                (EventHandler<EventArgs>)Events[IsActiveChangedKey];
            if (eventHandler != null)
                eventHandler(this, EventArgs.Empty);
        }

        /// <summary>Event raised when the value of the MinimumSize property is changed after redesign of controls on this control.</summary>
        [Description(@"Event raised when the value of the MinimumSize property is changed after redesign of controls on this control.")]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_MinimumSize")]
        public event EventHandler<EventArgs> MinimumSizeChanged
        {
            add { Events.AddHandler(MinimumSizeChangedKey, value); }
            remove { Events.RemoveHandler(MinimumSizeChangedKey, value); }
        }

        private void OnMinimumSizeChanged()
        {
            EventHandler<EventArgs> eventHandler =
                (EventHandler<EventArgs>)Events[MinimumSizeChangedKey];
            if (eventHandler != null)
                eventHandler(this, EventArgs.Empty);
        }

        /// <summary>
        /// The cache root writes a new GUID into the given field, and the status flag tied to that
        /// operation is cleared. The returned value is the one now in the field, as used by the
        /// SetCurrentPath call in phase 2.
        /// </summary>
        private Guid GenerateNewLineGuid(ref Guid lineGuid, BrowseNodesControlStatus statusPropertyToReset)
        {
            _cacheRoot.GenerateNewLineGuid(ref lineGuid);
            ResetStatusI(statusPropertyToReset);
            return lineGuid;
        }

        /// <summary>
        /// Variant for operations that can have several lines in flight. It starts from Guid.Empty,
        /// lets the cache root fill in a GUID and records it in the collection.
        /// </summary>
        private Guid GenerateNewLineGuid([NotNull] ICollection<Guid> lineGuids)
        {
            Guid lineGuid = Guid.Empty;
            _cacheRoot.GenerateNewLineGuid(ref lineGuid);
            lineGuids.Add(lineGuid);
            return lineGuid;
        }

        /// <summary>
        /// Resets the callbacks of every recorded line through the cache root, empties the list and
        /// clears the related status. The next operation therefore starts with no recorded lines.
        /// </summary>
        private void ResetLineGuids([NotNull] List<Guid> lineGuids, BrowseNodesControlStatus statusPropertyToReset)
        {
            _cacheRoot.ResetLinesCallBack(lineGuids, true);
            lineGuids.Clear();
            ResetStatusI(statusPropertyToReset);
        }

        private void ParentForm_VisibleChanged([NotNull] object sender, [NotNull] EventArgs e)
        {
            // Starts only when the flag is set and the parent form has become visible. Hiding the
            // form does not stop browsing.
            if (StartAfterShowAndStopAfterClosing && ParentForm != null && ParentForm.Visible)
            {
                Start();
            }
        }

        private void ParentForm_FormClosed([NotNull] object sender, [NotNull] FormClosedEventArgs e)
        {
            // Closing the parent form stops browsing only when StartAfterShowAndStopAfterClosing
            // is set.
            if (StartAfterShowAndStopAfterClosing)
            {
                Stop();
            }
        }

        private void BrowseNodesControl_HandleCreated(
            [NotNull] object sender, [NotNull] EventArgs e)
        {
            // Activates when AutoStart is set, or when Start was called before the handle existed.
            if (AutoStart || _startAfterCreateHandle)
            {
                IsActive = true;
            }
        }

        private void BrowseNodesControl_HandleDestroyed(
            [NotNull] object sender, [NotNull] EventArgs e)
        {
            // Destroying the handle always deactivates, whatever the start settings are.
            IsActive = false;
        }

        private void addButton_Click([NotNull] object sender, [NotNull] EventArgs e)
        {
            // Each add button's Tag holds the view it adds from, nodesListView or nodesTreeView.
            // The same Tag later decides where focus returns.
            Button onButton = sender as Button;
            if (onButton == null) return;

            AddButtonClickI(onButton);

            Control controlWithFocus = onButton.Tag as Control;
            if (controlWithFocus != null)
                ActiveControl = controlWithFocus;

            // The OK and add buttons are refreshed because the set of selected nodes may have
            // changed.
            UpdateOkButton();

            UpdateAddButtons(controlWithFocus, false);
        }

        /// <summary>
        /// Collects candidates from the view named by the button's Tag: every selected list item,
        /// or the tree's selected node. A node is kept only when its kinds overlap
        /// _allowedSelectedKinds and GetSelectable accepts it with the current browseable and
        /// selectable filter.
        /// </summary>
        private void AddButtonClickI([NotNull] Control button)
        {
            Collection<BrowseNodeWithParent> nodes = new Collection<BrowseNodeWithParent>();
            if (button.Tag == nodesListView)
            {
                foreach (ListViewItem listViewItem in nodesListView.SelectedItems)
                {
                    if (listViewItem != null)
                    {
                        BrowseNodeWithParent node = listViewItem.Tag as BrowseNodeWithParent;
                        // The bitwise test keeps a node when any of its kinds is allowed. For
                        // example, a Branch node passes when the allowed kinds are All, and no
                        // node passes when they are None.
                        if (node != null && (node.Kinds & _allowedSelectedKinds) != BrowseNodeKinds.None)
                        {
                            if (BrowseNodeWithParent.GetSelectable(_browseable, node, _allowedSelectedKinds,
                                _selectableFilter))
                            {
                                nodes.Add(node);
                            }
                        }
                    }
                }
            }
            else if (button.Tag == nodesTreeView)
            {
                if (nodesTreeView.SelectedNode != null)
                {
                    BrowseNodeWithParent node = nodesTreeView.SelectedNode.Tag as BrowseNodeWithParent;
                    if (node != null && (node.Kinds & _allowedSelectedKinds) != BrowseNodeKinds.None)
                    {
                        if (BrowseNodeWithParent.GetSelectable(_browseable, node, _allowedSelectedKinds,
                            _selectableFilter))
                        {
                            nodes.Add(node);
                        }
                    }
                }
            }

            // Nodes are flagged as selected before they are passed to UpdateItems for the
            // selected-nodes list.
            foreach (BrowseNodeWithParent node in nodes)
            {
                node.IsSelected = true;
            }

            UpdateItems(selectedNodesListView, null, nodes, BrowseNodesFormViews.Selected, _allowedSelectedKinds,
                false, false, true, _options.ShowNodePathInToolTip,
                _options.MaxErrorMessageCountInToolTipInSelectedNodesList);
        }

        /// <summary>
        /// First adds the picked nodes the same way the add button does, then adds their subtrees.
        /// </summary>
        private void addSubtreeButton_Click([NotNull] object sender, [NotNull] EventArgs e)
        {
            Button onButton = sender as Button;
            if (onButton == null) return;

            AddButtonClickI(onButton);

            if (onButton.Tag == nodesListView)
            {
                Collection<BrowseNodeWithParent> nodes = new Collection<BrowseNodeWithParent>();
                // With no selected list items, the focused item is used instead, and it is skipped
                // when it carries no node.
                if (nodesListView.SelectedItems.Count > 0)
                {
                    foreach (ListViewItem listViewItem in nodesListView.SelectedItems)
                    {
                        BrowseNodeWithParent node = BrowseNodeWithParent.GetNodeWithParent(listViewItem);
                        if (node != null)
                        {
                            nodes.Add(node);
                        }
                    }
                }
                else
                {
                    BrowseNodeWithParent node = BrowseNodeWithParent.GetNodeWithParent(nodesListView.FocusedItem);
                    if (node != null)
                    {
                        nodes.Add(node);
                    }
                }
                AddSubtree(_selectedTreeNode, nodes, false);
            }
            else if (onButton.Tag == nodesTreeView)
            {
                // From the tree, only the selected tree node is passed, with no separate node
                // list.
                AddSubtree(nodesTreeView.SelectedNode, null, false);
            }

            {
                // Focus returns to the view the button works on.
                Control controlWithFocus = onButton.Tag as Control;
                if (controlWithFocus != null)
                    ActiveControl = controlWithFocus;
            }
        }

        private void addNewNodeToolStripButton_Click([NotNull] object sender, [NotNull] EventArgs e)
        {
            // Adds a node of the type chosen in the combo box under the selected tree node. A
            // combo item of any other type is passed as null.
            AddNewNode(nodesTreeView.SelectedNode, addNewNodeTypeStripComboBox.SelectedItem as BrowseTypeDescriptionWithKind);
        }

        private void branchesFilterPropertyGrid_Enter([NotNull] object sender, [NotNull] EventArgs e)
        {
            // Entering the grid refreshes the filter buttons with focus set to true.
            UpdateBranchesFilterButtons(true);
        }

        private void branchesFilterPropertyGrid_Leave([NotNull] object sender, [NotNull] EventArgs e)
        {
            // Leaving the grid refreshes the filter buttons with focus set to false.
            UpdateBranchesFilterButtons(false);
        }

        private void branchesFilterPropertyGrid_PropertyValueChanged(
            [NotNull] object s, [NotNull] PropertyValueChangedEventArgs e)
        {
            // Marks the branches filter as edited. A ClearCache reset clears this flag again in
            // phase 1.
            _filterPropertyChanged[0] = true;
            UpdateBranchesFilterButtons(false);
        }

        [SecuritySafeCritical]
        private void branchesFilterPropertyGrid_SelectedObjectsChanged(
            [NotNull] object sender, [NotNull] EventArgs e)
        {
            // The grid is enabled only while it has an object to edit. Its view background follows
            // the nodes list when enabled and uses the grid's own back color otherwise.
            branchesFilterPropertyGrid.Enabled = branchesFilterPropertyGrid.SelectedObject == null ? false : true;
            branchesFilterPropertyGrid.ViewBackColor = branchesFilterPropertyGrid.Enabled ?
                nodesListView.BackColor : branchesFilterPropertyGrid.BackColor;
            UpdateBranchesFilterButtons(false);
        }

        private void BrowseNodesForm_FormClosing([NotNull] object sender, [NotNull] FormClosingEventArgs e)
        {
            // A close that another handler has already cancelled is left alone.
            if (e.Cancel)
            {
                return;
            }

            Form form = sender as Form;
            if (form == null)
            {
                return;
            }

            // Checks apply only when closing with OK, so any other dialog result closes without
            // them.
            if (form.DialogResult == DialogResult.OK)
            {
                if (_mode == BrowseNodesFormMode.NodeIdentification)
                {
                    // The message is shown and the close is cancelled, since the id cannot be
                    // validated without NodeIdentification.
                    if (NodeIdentification == null)
                    {
                        ShowMessage(null, BrowseNodesTextId.PropertyNotSet, "NodeIdentification");
                        e.Cancel = true;
                        return;
                    }
                    string invalidArgument;
                    // A null text cancels the close without showing a message.
                    if (nodeIdentificationTextBox.Text == null)
                    {
                        e.Cancel = true;
                    }
                    else if (!NodeIdentification.ValidateNodeId(nodeIdentificationTextBox.Text, out invalidArgument))
                    {
                        // The message names the node behind the cached selected tree node and the
                        // argument reported as invalid.
                        BrowseNodeWithParent node = BrowseNodeWithParent.GetNodeWithParent(_selectedTreeNode);
                        ShowMessage(node, BrowseNodesTextId.InvalidNodeId, invalidArgument);
                        e.Cancel = true;
                    }
                    else
                    {
                        // Only a validated id is stored. Phase 0 of a later reset clears it again.
                        _selectedNodeId = nodeIdentificationTextBox.Text;
                    }
                }

                // In Selectable mode, Oking handlers receive the current SelectedNodePaths with
                // Cancel set to false. Any handler that sets Cancel keeps the form open.
                if (_mode == BrowseNodesFormMode.Selectable)
                {
                    EventHandler<BrowseValidationEventArgs> eventHandler =
                        (EventHandler<BrowseValidationEventArgs>)Events[OkingKey];
                    if (eventHandler != null)
                    {
                        BrowseValidationEventArgs e2 = new BrowseValidationEventArgs(SelectedNodePaths) {Cancel = false};
                        eventHandler(this, e2);
                        if (e2.Cancel)
                        {
                            e.Cancel = true;
                        }
                    }
                }
            }
        }
    }
}

#pragma warning restore 1591
#pragma warning restore 1584
#pragma warning restore 1574
#pragma warning restore CS1591
